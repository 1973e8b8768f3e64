/*
 * Carries the x and y coordinates reported with a hit-object event.
 */
namespace AxMDrawProLib
{
	public class _DMDrawProEvents_HitObjectEvent
	{
		public int x;
		public int y;

		public _DMDrawProEvents_HitObjectEvent (int x, int y)
		{
			this.x = x;
			this.y = y;
		}
	}
}
