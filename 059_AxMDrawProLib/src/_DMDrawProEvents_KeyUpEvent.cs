/*
 * Carries key code and shift; only keyCode is copied back after handlers.
 */
namespace AxMDrawProLib
{
	public class _DMDrawProEvents_KeyUpEvent
	{
		public short keyCode;
		public short shift;

		public _DMDrawProEvents_KeyUpEvent (short keyCode, short shift)
		{
			this.keyCode = keyCode;
			this.shift = shift;
		}
	}
}
