/*
 * Handler signature taking the sender and a drop-file event argument object.
 */
namespace AxMDrawProLib
{
	public delegate void _DMDrawProEvents_DropFileEventHandler (object sender, _DMDrawProEvents_DropFileEvent e);
}
