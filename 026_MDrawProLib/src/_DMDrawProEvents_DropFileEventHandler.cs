/*
 * Handler signature matching _DMDrawProEvents.DropFile. FName arrives as a BSTR-marshaled string,
 * and FIndex is passed by reference so the handler's assignment returns to the caller.
 */
namespace MDrawProLib
{
	[System.Runtime.InteropServices.ComVisible(false)]
	[System.Runtime.InteropServices.TypeLibType((short)16)]
	public delegate void _DMDrawProEvents_DropFileEventHandler(
		[System.Runtime.InteropServices.In()] int X,
		[System.Runtime.InteropServices.In()] int Y,
		[System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string FName,
		[System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.Out()] ref short FIndex);
}
