using System.Collections.Generic;
using DALRINOR.Common.DB.PCL;
using DALRINOR.Common.WinForms.BindingLists;

namespace VELVATEC.Roadsoft.Shared.OM
{
	/// <summary>
	/// Stores reminders. Insert returns the stored reminder with its new ID.
	/// </summary>
	public interface IReminderDAL : IDAL
	{
		Reminder Insert(Reminder reminder);
		List<ReminderAsset> RetrieveAssetList(int reminderID);
		SortableBindingList<Reminder> RetrieveList();
		void Update(Reminder reminder);
		void Delete(Reminder reminder);
	}
}
