/*
 * Handler signature taking the sender and a change event argument object.
 */
namespace AxMDrawProLib
{
	public delegate void _DMDrawProEvents_ChangeEventHandler (object sender, _DMDrawProEvents_ChangeEvent e);
}
