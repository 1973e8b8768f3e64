/*
 * Handler signature taking the sender and a key-up event argument object.
 */
namespace AxMDrawProLib
{
	public delegate void _DMDrawProEvents_KeyUpEventHandler (object sender, _DMDrawProEvents_KeyUpEvent e);
}
