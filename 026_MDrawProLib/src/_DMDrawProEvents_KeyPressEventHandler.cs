/*
 * Handler signature matching _DMDrawProEvents.KeyPress, with KeyAscii passed by reference in and
 * out.
 */
namespace MDrawProLib
{
	[System.Runtime.InteropServices.ComVisible(false)]
	[System.Runtime.InteropServices.TypeLibType((short)16)]
	public delegate void _DMDrawProEvents_KeyPressEventHandler(
		[System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.Out()] ref short KeyAscii);
}
