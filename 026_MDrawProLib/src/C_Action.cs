/*
 * Editing and image actions as consecutive integer codes from 0 to 14. The explicit values fix
 * each code, so reordering the members changes nothing.
 */
namespace MDrawProLib
{
	public enum C_Action
	{
		// Editing
		ACT_GROUP = 0,
		ACT_UNGROUP = 1,
		ACT_SENDBACK = 2,
		ACT_MOVEFRONT = 3,
		ACT_ONEDOWN = 4,
		ACT_ONEUP = 5,
		ACT_FLIPHORZ = 6,
		ACT_FLIPVERT = 7,
		ACT_ROTATELEFT = 8,
		ACT_ROTATERIGHT = 9,
		// Image
		ACT_IMAGEINSERT = 10,
		ACT_IMAGECOPY = 11,
		ACT_IMAGEPICTURE = 12,
		ACT_IMAGESWAP = 13,
		ACT_DUPLICATE = 14,
	}
}
