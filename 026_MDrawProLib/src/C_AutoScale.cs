/*
 * Four scaling codes numbered 0 to 3, with SCALE_NONE as 0.
 */
namespace MDrawProLib
{
	public enum C_AutoScale
	{
		SCALE_NONE = 0,
		SCALE_RESIZE = 1,
		SCALE_FIT = 2,
		SCALE_ORIG = 3,
	}
}
