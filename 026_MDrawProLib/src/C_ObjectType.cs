namespace MDrawProLib
{
	// Constants for type field of FIM file
	public enum C_ObjectType
	{
		/// <summary>
		/// Values are stored as the type field of the file, so existing numbers must not be
		/// renumbered; gaps at 17, 18 and 20 stay unused.
		/// </summary>
		OT_CONTAINER = 0,   // internally used only
		OT_LINE = 1,
		OT_RECTANGLE = 2,
		OT_ROUNDRECT = 3,
		OT_ELLIPSE = 4,
		OT_ARC = 5,
		OT_PIE = 6,
		OT_CHORD = 7,
		OT_POLYLINE = 8,
		OT_POLYGON = 9,
		OT_TEXT = 10,
		OT_BITMAP = 11,
		OT_IMAGE = 12,
		OT_PICTURE = 13,
		OT_BEZIER = 14,
		OT_POLYPOLYGON = 15,
		OT_SOLIDPICTURE = 16,
		OT_FLOODFILL = 19,
		OT_LINK = 21,
		OT_DIMLINE = 22,
	}
}
