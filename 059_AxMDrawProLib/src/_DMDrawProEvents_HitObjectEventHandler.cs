/*
 * Handler signature taking the sender and a hit-object event argument object.
 */
namespace AxMDrawProLib
{
	public delegate void _DMDrawProEvents_HitObjectEventHandler (object sender, _DMDrawProEvents_HitObjectEvent e);
}
