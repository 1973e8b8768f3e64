namespace MDrawProLib
{
	// Export options for Export flags and properties
	public enum C_ExportOptions
	{
		/// <summary>
		/// Bit flags; EXOPT_DEFAULT sets none of them.
		/// </summary>
		EXOPT_DEFAULT = 0,
		EXOPT_CLIPPING = 0x1,
		EXOPT_EXPORTRECT = 0x2,
		EXOPT_USETYPE = 0x4,
		EXOPT_USEZOOM = 0x8,
		EXOPT_TRANSPARENT = 0x10,
		EXOPT_PIXELS = 0x20,
		EXOPT_PRINTING = 0x40,
		EXOPT_BITMAP = 0x80,
		EXOPT_VISIBLE = 0x100,
	}
}
