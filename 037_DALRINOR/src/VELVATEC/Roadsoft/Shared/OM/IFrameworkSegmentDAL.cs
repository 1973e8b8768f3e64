using DALRINOR.Common.DB.PCL;
using DALRINOR.Common.WinForms.BindingLists;
using DALRINOR.Roadsoft.Shared.PCL;

namespace VELVATEC.Roadsoft.Shared.OM
{
	/// <summary>
	/// Reads framework segments with their begin and end points: one by ID, all, those of a PR, or the first.
	/// </summary>
	public interface IFrameworkSegmentDAL : IDAL
	{
		FrameworkSegment Retrieve(IFrameworkSegment seg);
		SortableBindingList<FrameworkSegment> Retrieve();
		SortableBindingList<FrameworkSegment> Retrieve(PR prno);
		FrameworkSegment Retrieve(int fwSegID);
		FrameworkSegment First();
	}
}
