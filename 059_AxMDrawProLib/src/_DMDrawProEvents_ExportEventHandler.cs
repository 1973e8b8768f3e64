/*
 * Handler signature taking the sender and an export event argument object.
 */
namespace AxMDrawProLib
{
	public delegate void _DMDrawProEvents_ExportEventHandler (object sender, _DMDrawProEvents_ExportEvent e);
}
