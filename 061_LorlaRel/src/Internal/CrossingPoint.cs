/*
 * Plain record of a point with entry and visited flags.
 */
using LorlaRel.RENNORIX;

namespace Internal
{
	internal class CrossingPoint
	{
		public CrossingPoint()
		{
			mbd.rbKt();
		}
		#region public
		public LorlaRel.RENNORIX.DRAROVEL_Point Point;
		public bool IsEntry;
		public bool IsVisited;
		#endregion
	}
}
