/*
 * Handler signature taking the sender and a key-down event argument object.
 */
namespace AxMDrawProLib
{
	public delegate void _DMDrawProEvents_KeyDownEventHandler (object sender, _DMDrawProEvents_KeyDownEvent e);
}
