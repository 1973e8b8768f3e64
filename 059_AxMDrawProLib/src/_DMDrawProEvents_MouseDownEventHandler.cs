/*
 * Handler signature taking the sender and a mouse-down event argument object.
 */
namespace AxMDrawProLib
{
	public delegate void _DMDrawProEvents_MouseDownEventHandler (object sender, _DMDrawProEvents_MouseDownEvent e);
}
