using DALRINOR.Roadsoft.Shared.PCL;

namespace VELVATEC.Roadsoft.Shared.OM
{
	/// <summary>
	/// A point located along the framework: the PR and milepoint it is at, the framework point (PtID) it is
	/// measured from with the distance from it, and the framework segment (with its milepoints) that holds it.
	/// </summary>
	public class ReferencedPoint
	{
		/// <summary>The PtID of a point that is not measured from a framework point.</summary>
		public const string NULL_PTID = null;

		public ReferencedPoint(int referencedShapeUID, PR pr, SideOfStreetOffset side, string ptID, decimal referenceMiles,
		                       decimal milepoint, int fwSegID, int originalFWSegID, decimal bmp, decimal emp)
			: this(referencedShapeUID, pr, ptID, referenceMiles, milepoint, fwSegID, originalFWSegID, bmp, emp)
		{
			Side = side;
		}

		/// <summary>A point whose segment milepoints are not given (zero), as the modules build it from a stored location.</summary>
		public ReferencedPoint(int referencedShapeUID, PR pr, SideOfStreetOffset side, string ptID, decimal referenceMiles,
		                       decimal milepoint, int fwSegID, int originalFWSegID)
			: this(referencedShapeUID, pr, side, ptID, referenceMiles, milepoint, fwSegID, originalFWSegID, 0m, 0m)
		{
		}

		public ReferencedPoint(int referencedShapeUID, PR pr, string ptID, decimal referenceMiles, decimal milepoint, int fwSegID,
		                       int originalFWSegID, decimal bmp, decimal emp)
		{
			ReferencedShapeUID = referencedShapeUID;
			PR = pr;
			PtID = ptID;
			ReferenceMiles = referenceMiles;
			Milepoint = milepoint;
			FWSegID = fwSegID;
			OriginalFWSegID = originalFWSegID;
			BMP = bmp;
			EMP = emp;
		}

		/// <summary>UID of the shape that stands at this point (-1 where none yet).</summary>
		public int ReferencedShapeUID { get; set; }
		public PR PR { get; private set; }
		public SideOfStreetOffset Side { get; set; }
		public string PtID { get; set; }
		/// <summary>Distance from PtID; negative where it is measured back from the segment's end.</summary>
		public decimal ReferenceMiles { get; set; }
		/// <summary>ReferenceMiles in feet.</summary>
		public decimal ReferencedFeet => ReferenceMiles * 5280;
		public decimal Milepoint { get; set; }
		public int FWSegID { get; private set; }
		public int OriginalFWSegID { get; private set; }
		public decimal BMP { get; private set; }
		public decimal EMP { get; private set; }

		public override string ToString()
		{
			return string.Format("PR {0} MP {1} ({2} {3:+0.000;-0.000}) FWSeg {4}", (int)PR, Milepoint, PtID, ReferenceMiles, FWSegID);
		}
	}
}
