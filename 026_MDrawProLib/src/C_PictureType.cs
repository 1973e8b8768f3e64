namespace MDrawProLib
{
	// Types und options for Clipboard copy and paste and PROP_CLIPPICTURETYPE
	public enum C_PictureType
	{
		/// <summary>
		/// Values 5 to 9, 11 and 12 are unassigned.
		/// </summary>
		PICTYPE_DEFAULT = 0,
		PICTYPE_BITMAP = 1,
		PICTYPE_METAFILE = 2,
		PICTYPE_ICON = 3,
		PICTYPE_ENHMETAFILE = 4,
		PICTYPE_INTERNAL = 10,
		PICTYPE_DXFFILE = 13,
	}
}
