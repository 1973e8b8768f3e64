/*
 * Handler signature matching _DMDrawProEvents.Change and its single ChangeType argument.
 */
namespace MDrawProLib
{
	[System.Runtime.InteropServices.ComVisible(false)]
	[System.Runtime.InteropServices.TypeLibType((short)16)]
	public delegate void _DMDrawProEvents_ChangeEventHandler([System.Runtime.InteropServices.In()] short ChangeType);
}
