namespace VELVATEC.Roadsoft.Shared.OM
{
	public partial class FrameworkSegment
	{
		/// <summary>The framework segment's ID (its FWSegID), by the name the linear marking module gives it.</summary>
		public int ID => FWSegID;

		/// <summary>The PR the segment runs along (number and name).</summary>
		public DALRINOR.Roadsoft.Shared.PCL.PR PR => new DALRINOR.Roadsoft.Shared.PCL.PR(PRNo, PRName);
	}
}
