/*
 * Carries x, y and a state that is copied back to the caller after handlers run.
 */
namespace AxMDrawProLib
{
	public class _DMDrawProEvents_OnHotSpotEvent
	{
		public int x;
		public int y;
		public short state;

		public _DMDrawProEvents_OnHotSpotEvent (int x, int y, short state)
		{
			this.x = x;
			this.y = y;
			this.state = state;
		}
	}
}
