/*
 * Parameterless handler signature matching the _DMDrawProEvents.DblClick event.
 */
namespace MDrawProLib
{
	[System.Runtime.InteropServices.ComVisible(false)]
	[System.Runtime.InteropServices.TypeLibType((short)16)]
	public delegate void _DMDrawProEvents_DblClickEventHandler();
}
