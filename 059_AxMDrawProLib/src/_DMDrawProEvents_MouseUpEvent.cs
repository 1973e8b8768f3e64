/*
 * Carries button, shift and x, y for mouse-up; fields are public and mutable, but none are copied
 * back.
 */
namespace AxMDrawProLib
{
	public class _DMDrawProEvents_MouseUpEvent
	{
		public short button;
		public short shift;
		public int x;
		public int y;

		public _DMDrawProEvents_MouseUpEvent (short button, short shift, int x, int y)
		{
			this.button = button;
			this.shift = shift;
			this.x = x;
			this.y = y;
		}
	}
}
