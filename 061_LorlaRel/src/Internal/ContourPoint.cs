/*
 * Plain record of a point with flags for lying inside or on an edge.
 */
using LorlaRel.RENNORIX;

namespace Internal
{
	internal class ContourPoint
	{
		public ContourPoint()
		{
			mbd.rbKt();
		}
		#region public
		public LorlaRel.RENNORIX.DRAROVEL_Point Point;
		public bool IsInside;
		public bool IsOnEdge;
		#endregion
	}
}
