/*
 * Handler signature matching _DMDrawProEvents.OnHotSpot. X and Y are inputs, and State is passed
 * by reference so the handler's value flows back.
 */
namespace MDrawProLib
{
	[System.Runtime.InteropServices.ComVisible(false)]
	[System.Runtime.InteropServices.TypeLibType((short)16)]
	public delegate void _DMDrawProEvents_OnHotSpotEventHandler(
		[System.Runtime.InteropServices.In()] int X,
		[System.Runtime.InteropServices.In()] int Y,
		[System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.Out()] ref short State);
}
