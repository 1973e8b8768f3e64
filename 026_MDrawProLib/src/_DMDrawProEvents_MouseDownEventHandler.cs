/*
 * Handler signature matching _DMDrawProEvents.MouseDown. ComVisible(false) keeps the delegate out
 * of COM exposure, and TypeLibType 16 is the FHidden flag, as on each of these event delegates.
 */
namespace MDrawProLib
{
	[System.Runtime.InteropServices.ComVisible(false)]
	[System.Runtime.InteropServices.TypeLibType((short)16)]
	public delegate void _DMDrawProEvents_MouseDownEventHandler(
		[System.Runtime.InteropServices.In()] short Button,
		[System.Runtime.InteropServices.In()] short Shift,
		[System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.ComAliasName("StdType.OLE_XPOS_PIXELS")] int X,
		[System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.ComAliasName("StdType.OLE_YPOS_PIXELS")] int Y);
}
