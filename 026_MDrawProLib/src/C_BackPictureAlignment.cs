/*
 * Codes 0 to 8 go column by column, so a value is column times three plus row (center-bottom is
 * 1*3+2=5). Stretch and tile follow as 9 and 10.
 */
namespace MDrawProLib
{
	public enum C_BackPictureAlignment
	{
		BPALG_LEFTTOP = 0,
		BPALG_LEFTMIDDLE = 1,
		BPALG_LEFTBOTTOM = 2,
		BPALG_CENTERTOP = 3,
		BPALG_CENTERMIDDLE = 4,
		BPALG_CENTERBOTTOM = 5,
		BPALG_RIGHTTOP = 6,
		BPALG_RIGHTMIDDLE = 7,
		BPALG_RIGHTBOTTOM = 8,
		BPALG_STRETCH = 9,
		BPALG_TILE = 10,
	}
}
