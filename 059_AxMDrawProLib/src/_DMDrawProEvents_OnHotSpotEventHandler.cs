/*
 * Handler signature taking the sender and a hot-spot event argument object.
 */
namespace AxMDrawProLib
{
	public delegate void _DMDrawProEvents_OnHotSpotEventHandler (object sender, _DMDrawProEvents_OnHotSpotEvent e);
}
