/*
 * Carries the keyAscii value, which handlers may overwrite for return.
 */
namespace AxMDrawProLib
{
	public class _DMDrawProEvents_KeyPressEvent
	{
		public short keyAscii;

		public _DMDrawProEvents_KeyPressEvent (short keyAscii)
		{
			this.keyAscii = keyAscii;
		}
	}
}
