using DALRINOR.Common.DB.PCL;
using DALRINOR.Common.WinForms.BindingLists;

namespace VELVATEC.Roadsoft.Shared.OM
{
	/// <summary>
	/// Stores framework changes. Insert returns the stored change with its new ID.
	/// </summary>
	public interface IFWChangeDAL : IDAL
	{
		FWChange Insert(FWChange fwChange);
		SortableBindingList<FWChange> RetrieveList();
		void Update(FWChange fwChange);
		void Delete(FWChange fwChange);
	}

	/// <summary>
	/// Stores the contacts of framework changes. Retrieve falls back to the user's own record.
	/// </summary>
	public interface IFWChangeContactInfoDAL : IDAL
	{
		FWChangeContactInfo Retrieve(int contactInfoID);
		SortableBindingList<FWChangeContactInfo> RetrieveList();
		void Save(FWChangeContactInfo fwChangeContactInfo);
		void Delete(FWChangeContactInfo fwChangeContactInfo);
	}
}
