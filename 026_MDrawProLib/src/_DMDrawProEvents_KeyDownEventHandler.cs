/*
 * Handler signature matching _DMDrawProEvents.KeyDown. KeyCode is by reference so a handler can
 * change it; Shift is input only.
 */
namespace MDrawProLib
{
	[System.Runtime.InteropServices.ComVisible(false)]
	[System.Runtime.InteropServices.TypeLibType((short)16)]
	public delegate void _DMDrawProEvents_KeyDownEventHandler(
		[System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.Out()] ref short KeyCode,
		[System.Runtime.InteropServices.In()] short Shift);
}
