/*
 * Two repaint codes: PAINT_NORMAL is 0 and PAINT_BUFFERED is 1.
 */
namespace MDrawProLib
{
	// Repaint mode
	public enum C_Repaint
	{
		PAINT_NORMAL = 0,
		PAINT_BUFFERED = 1,
	}
}
