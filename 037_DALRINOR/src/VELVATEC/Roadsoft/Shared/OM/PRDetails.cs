using System.Collections.Generic;
using DALRINOR.Common.DB.PCL;
using DALRINOR.Roadsoft.Shared.PCL;

namespace VELVATEC.Roadsoft.Shared.OM
{
	/// <summary>
	/// A PR with its beginning and ending milepoints and the PRs that cross it, as a traveler shows them.
	/// </summary>
	public class PRDetails : PR
	{
		public PRDetails(int prno, string name)
			: base(prno, name)
		{
			IntersectingPRs = new List<IntersectingPR>();
		}

		/// <summary>Beginning milepoint of the PR.</summary>
		public decimal BMP { get; set; }

		/// <summary>Ending milepoint of the PR.</summary>
		public decimal EMP { get; set; }

		/// <summary>The PRs that cross this one, each at its milepoint on this PR.</summary>
		public List<IntersectingPR> IntersectingPRs { get; set; }
	}

	/// <summary>
	/// A PR that crosses another at the given milepoint of the other.
	/// </summary>
	public class IntersectingPR
	{
		public IntersectingPR(int prNo, string name, decimal milepoint)
		{
			PRNo = prNo;
			Name = name;
			Milepoint = milepoint;
		}

		public int PRNo { get; private set; }
		public string Name { get; private set; }
		public decimal Milepoint { get; private set; }
	}

	/// <summary>
	/// Reads a PR's milepoints and the PRs that cross it.
	/// </summary>
	public interface IPRDetailsDAL : IDAL
	{
		/// <summary>Sets details' BMP and EMP and returns the PRs that cross it.</summary>
		List<IntersectingPR> GetIntersectingPRs(PRDetails details);
	}
}
