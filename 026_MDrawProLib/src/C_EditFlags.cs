/*
 * Single-bit edit flags from 0x0001 to 0x0800, combined with bitwise OR. No member equals zero, so
 * an empty mask has no name.
 */
namespace MDrawProLib
{
	// Constants for PROP_EDITFLAGS
	public enum C_EditFlags
	{
		EFLG_SELECT = 0x0001,
		EFLG_SELSHIFT = 0x0002,
		EFLG_SELGROUP = 0x0004,
		EFLG_DRAWSCEL = 0x0008,
		EFLG_MOVE = 0x0010,
		EFLG_RESIZE = 0x0020,
		EFLG_OPEN = 0x0040,
		EFLG_KEEPRATIO = 0x0080,
		EFLG_KEEPOBJECT = 0x0100,
		EFLG_EDITSHAPE = 0x0200,
		EFLG_DONTSCROLL = 0x0400,
		EFLG_POLYFREEHAND = 0x0800,
	}
}
