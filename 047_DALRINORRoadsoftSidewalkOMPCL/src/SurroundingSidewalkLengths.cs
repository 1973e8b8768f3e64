/*
 * Holds a sidewalk together with up to five neighbouring sidewalks: the ones before and after it,
 * the one across from it, and the ones before and after that.
 */
using DALRINOR.Roadsoft.Shared.PCL;

namespace DALRINOR.Roadsoft.Sidewalk.OM.PCL
{
	public class SurroundingSidewalkLengths
	{
		/// <summary>
		/// Every neighbour is optional and stays null when not passed. All six values are fixed at
		/// construction.
		/// </summary>
		public SurroundingSidewalkLengths(SidewalkListItem currentSidewalk, SidewalkListItem currentBefore = null, SidewalkListItem currentAfter = null, SidewalkListItem across = null, SidewalkListItem acrossbefore = null, SidewalkListItem acrossafter = null)
		{
			CurrentSidewalk = currentSidewalk;
			CurrentBefore = currentBefore;
			CurrentAfter = currentAfter;
			Across = across;
			AcrossBefore = acrossbefore;
			AcrossAfter = acrossafter;

		}
		public SidewalkListItem CurrentBefore { get; }
		public SidewalkListItem CurrentAfter { get; }
		public SidewalkListItem Across { get; }
		public SidewalkListItem AcrossBefore { get; }
		public SidewalkListItem AcrossAfter { get; }

		public SidewalkListItem CurrentSidewalk { get; }
	}
}
