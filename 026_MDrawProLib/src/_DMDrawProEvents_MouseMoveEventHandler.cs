/*
 * Handler signature matching _DMDrawProEvents.MouseMove. Button and Shift are shorts and X and Y
 * carry the OLE pixel-position aliases; all four are input only.
 */
namespace MDrawProLib
{
	[System.Runtime.InteropServices.ComVisible(false)]
	[System.Runtime.InteropServices.TypeLibType((short)16)]
	public delegate void _DMDrawProEvents_MouseMoveEventHandler(
		[System.Runtime.InteropServices.In()] short Button,
		[System.Runtime.InteropServices.In()] short Shift,
		[System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.ComAliasName("StdType.OLE_XPOS_PIXELS")] int X,
		[System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.ComAliasName("StdType.OLE_YPOS_PIXELS")] int Y);
}
