namespace VELVATEC.Roadsoft.Shared.OM
{
	/// <summary>
	/// What names a framework segment: its ID.
	/// </summary>
	public interface IFrameworkSegment
	{
		int FWSegID { get; }
	}

	/// <summary>
	/// A framework segment: the PR it runs along, its begin and end points (PtID) with their milepoints, the
	/// PR's name, the segment's shape UID and the two framework points it joins.
	/// </summary>
	public partial class FrameworkSegment : IFrameworkSegment
	{
		public FrameworkSegment(int fwSegID, int prNo, string bpt, string ept, decimal bmp, decimal emp, string prName, int uid,
		                        FrameworkPoint beginPoint, FrameworkPoint endPoint)
		{
			FWSegID = fwSegID;
			PRNo = prNo;
			BPT = bpt;
			EPT = ept;
			BMP = bmp;
			EMP = emp;
			PRName = prName;
			UID = uid;
			BeginPoint = beginPoint;
			EndPoint = endPoint;
		}

		public int FWSegID { get; private set; }
		public int PRNo { get; private set; }
		public string BPT { get; private set; }
		public string EPT { get; private set; }
		public decimal BMP { get; private set; }
		public decimal EMP { get; private set; }
		public string PRName { get; private set; }
		public int UID { get; private set; }
		public FrameworkPoint BeginPoint { get; private set; }
		public FrameworkPoint EndPoint { get; private set; }

		public override string ToString()
		{
			return string.Format("{0} ({1} {2:0.000} - {3} {4:0.000})", PRName, BPT, BMP, EPT, EMP);
		}

		/// <summary>All framework segments, through the shared data access (DALShared.OMDAL).</summary>
		public static DALRINOR.Common.WinForms.BindingLists.SortableBindingList<FrameworkSegment> Retrieve() => DALShared.OMDAL.FrameworkSegment.Retrieve();

		/// <summary>The framework segment with the ID, through the shared data access (DALShared.OMDAL).</summary>
		public static FrameworkSegment Retrieve(int fwSegID) => DALShared.OMDAL.FrameworkSegment.Retrieve(fwSegID);
	}

	/// <summary>
	/// A framework point (an intersection on a PR): its PR, PtID, point type, grade separation, milepoint and name.
	/// </summary>
	public class FrameworkPoint
	{
		public FrameworkPoint(int prNo, string ptID, int ptType, int gs, decimal mp, string name)
		{
			PRNo = prNo;
			PtID = ptID;
			PtType = ptType;
			GS = gs;
			MP = mp;
			Name = name;
		}

		public int PRNo { get; private set; }
		public string PtID { get; private set; }
		public int PtType { get; private set; }
		public int GS { get; private set; }
		public decimal MP { get; private set; }
		public string Name { get; private set; }
	}
}
