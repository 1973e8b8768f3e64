/*
 * Edit mode codes. ED_EDIT and ED_SELECT share the value 11, and ED_DIMLINE jumps to 22.
 */
namespace MDrawProLib
{
	public enum C_EditMode
	{
		ED_VIEW = 0,
		ED_LINE = 1,
		ED_RECT = 2,
		ED_ROUND = 3,
		ED_ELLIPSE = 4,
		ED_ARC = 5,
		ED_PIE = 6,
		ED_CHORD = 7,
		ED_POLYLINE = 8,
		ED_POLYGON = 9,
		ED_TEXT = 10,
		ED_EDIT = 11,
		ED_SELECT = 11,
		ED_IMAGE = 12,
		ED_ROTATE = 13,
		ED_DIMLINE = 22,
	}
}
