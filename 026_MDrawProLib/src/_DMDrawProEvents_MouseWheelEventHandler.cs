/*
 * Handler signature matching _DMDrawProEvents.MouseWheel: the MouseDown parameters plus a short
 * Delta inserted after Shift. Positional arguments from the event must keep that order.
 */
namespace MDrawProLib
{
	[System.Runtime.InteropServices.ComVisible(false)]
	[System.Runtime.InteropServices.TypeLibType((short)16)]
	public delegate void _DMDrawProEvents_MouseWheelEventHandler(
		[System.Runtime.InteropServices.In()] short Button,
		[System.Runtime.InteropServices.In()] short Shift,
		[System.Runtime.InteropServices.In()] short Delta,
		[System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.ComAliasName("StdType.OLE_XPOS_PIXELS")] int X,
		[System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.ComAliasName("StdType.OLE_YPOS_PIXELS")] int Y);
}
