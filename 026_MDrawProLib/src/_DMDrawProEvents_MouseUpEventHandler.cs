/*
 * Handler signature matching _DMDrawProEvents.MouseUp. Its four input-only parameters have the
 * same types, order and pixel aliases as MouseDown and MouseMove.
 */
namespace MDrawProLib
{
	[System.Runtime.InteropServices.ComVisible(false)]
	[System.Runtime.InteropServices.TypeLibType((short)16)]
	public delegate void _DMDrawProEvents_MouseUpEventHandler(
		[System.Runtime.InteropServices.In()] short Button,
		[System.Runtime.InteropServices.In()] short Shift,
		[System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.ComAliasName("StdType.OLE_XPOS_PIXELS")] int X,
		[System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.ComAliasName("StdType.OLE_YPOS_PIXELS")] int Y);
}
