/*
 * Handler signature taking the sender and a key-press event argument object.
 */
namespace AxMDrawProLib
{
	public delegate void _DMDrawProEvents_KeyPressEventHandler (object sender, _DMDrawProEvents_KeyPressEvent e);
}
