/*
 * Handler signature taking the sender and a mouse-up event argument object.
 */
namespace AxMDrawProLib
{
	public delegate void _DMDrawProEvents_MouseUpEventHandler (object sender, _DMDrawProEvents_MouseUpEvent e);
}
