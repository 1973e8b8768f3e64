/*
 * Node pairing two dqq references with an OqV, chained through Next and marked by Visited.
 */
namespace Internal
{
	internal class ContourLink
	{
		public ContourLink()
		{
			mbd.rbKt();
		}
		#region public
		public Internal.dqq First;
		public Internal.dqq Second;
		public ContourLink Next;
		public Internal.OqV Contour;
		public bool Visited;
		#endregion
	}
}
