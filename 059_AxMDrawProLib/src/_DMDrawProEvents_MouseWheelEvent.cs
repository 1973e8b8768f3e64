/*
 * Carries button, shift, wheel delta and x, y for a wheel event; changes that handlers make to
 * these fields are not copied back.
 */
namespace AxMDrawProLib
{
	public class _DMDrawProEvents_MouseWheelEvent
	{
		public short button;
		public short shift;
		public short delta;
		public int x;
		public int y;

		public _DMDrawProEvents_MouseWheelEvent (short button, short shift, short delta, int x, int y)
		{
			this.button = button;
			this.shift = shift;
			this.delta = delta;
			this.x = x;
			this.y = y;
		}
	}
}
