/*
 * Handler signature taking the sender and a mouse-move event argument object.
 */
namespace AxMDrawProLib
{
	public delegate void _DMDrawProEvents_MouseMoveEventHandler (object sender, _DMDrawProEvents_MouseMoveEvent e);
}
