/*
 * Scrolling option bits. SCR_BOTH is 0x3, the union of SCR_RIGHT and SCR_MIDDLE.
 */
namespace MDrawProLib
{
	// PROP VIEW_MOUSESCROLLING
	public enum C_MouseScrolling
	{
		SCR_NONE = 0x0,
		SCR_RIGHT = 0x1,
		SCR_MIDDLE = 0x2,
		SCR_BOTH = 0x3,
		SCR_SWITCH = 0x4,
		SCR_LEFT = 0x8,
		SCR_LSWITCH = 0x10,
		SCR_WHEEL = 0x20,
		SCR_WHEELZOOM = 0x40,
	}
}
