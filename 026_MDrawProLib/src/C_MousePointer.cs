/*
 * Pointer codes run from 0 to 12 and then from 15 to 20. No member has the value 13 or 14.
 */
namespace MDrawProLib
{
	// Constants for Mouse Pointer in VB
	public enum C_MousePointer
	{
		MPTR_DEFAULT = 0,
		MPTR_ARROW = 1,
		MPTR_CROSS = 2,
		MPTR_HBEAM = 3, // internal only
		MPTR_ICON = 4,
		MPTR_SIZE = 5,
		MPTR_SIZENESW = 6,
		MPTR_SIZENS = 7,
		MPTR_SIZENWSE = 8,
		MPTR_SIZEWE = 9,
		MPTR_UPARROW = 10,
		MPTR_HOURGLASS = 11,
		MPTR_NODROP = 12,
		MPTR_USER = 15,
		MPTR_MOVE = 16,
		MPTR_SCROLL = 17,
		MPTR_HOTSPOT = 18,
		MPTR_DRAWPEN = 19,
		MPTR_EDSTART = 20,
		/// <summary>
		/// Sits far above the 0 to 20 range, apart from every other code.
		/// </summary>
		MPTR_ROTATEOBJ = 53,
	}
}
