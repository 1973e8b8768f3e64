/*
 * Two background styles: TRANSPARENT is 0 and OPAQUE is 1.
 */
namespace MDrawProLib
{
	public enum C_BackStyle
	{
		TRANSPARENT = 0,
		OPAQUE = 1,
	}
}
