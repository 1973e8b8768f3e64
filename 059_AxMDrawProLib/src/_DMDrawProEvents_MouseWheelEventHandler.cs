/*
 * Handler signature taking the sender and a mouse-wheel event argument object.
 */
namespace AxMDrawProLib
{
	public delegate void _DMDrawProEvents_MouseWheelEventHandler (object sender, _DMDrawProEvents_MouseWheelEvent e);
}
