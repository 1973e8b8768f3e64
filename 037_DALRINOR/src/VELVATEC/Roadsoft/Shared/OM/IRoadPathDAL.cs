using System.Data;

namespace VELVATEC.Roadsoft.Shared.OM
{
	/// <summary>
	/// Data access for the paths a user picks a location on.
	/// </summary>
	public interface IRoadPathDAL
	{
		/// <summary>
		/// The intersections along the path, one row each with the columns PRNo, PtID, MP and IntName.
		/// </summary>
		DataTable GetIntersections(RoadPath path);
	}
}
