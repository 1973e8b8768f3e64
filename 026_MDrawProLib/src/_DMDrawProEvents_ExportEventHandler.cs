/*
 * Handler signature matching _DMDrawProEvents.Export, with ObjNum input only and State passed by
 * reference in and out.
 */
namespace MDrawProLib
{
	[System.Runtime.InteropServices.ComVisible(false)]
	[System.Runtime.InteropServices.TypeLibType((short)16)]
	public delegate void _DMDrawProEvents_ExportEventHandler(
		[System.Runtime.InteropServices.In()] int ObjNum,
		[System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.Out()] ref short State);
}
