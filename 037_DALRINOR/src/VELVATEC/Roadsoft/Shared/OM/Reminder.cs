using System;
using System.Collections.Generic;
using System.ComponentModel;
using DALRINOR.Common.WinForms.BindingLists;

namespace VELVATEC.Roadsoft.Shared.OM
{
	/// <summary>
	/// A note that a user schedules for a date (a row of dbo.Reminder), with the assets it is about.
	/// It is stored through DALShared.OMDAL.
	/// </summary>
	public class Reminder
	{
		/// <summary>The ID of a reminder that has not been stored yet.</summary>
		public const int NULL_ID = -1;

		private List<ReminderAsset> _ReminderAssets;

		/// <summary>
		/// A new, not yet stored reminder of the given user, created now and scheduled for today.
		/// </summary>
		public Reminder(string createdBy)
			: this(NULL_ID, createdBy, DateTime.Now, DateTime.Today, String.Empty) { }

		public Reminder(int id, string createdBy, DateTime createdDate, DateTime scheduledDate, string description)
		{
			ID = id;
			CreatedBy = createdBy;
			CreatedDate = createdDate;
			ScheduledDate = scheduledDate;
			Description = description;
		}

		public int ID { get; private set; }
		[DisplayName("Created By")]
		public string CreatedBy { get; set; }
		[DisplayName("Created Date")]
		public DateTime CreatedDate { get; set; }
		[DisplayName("Scheduled Date")]
		public DateTime ScheduledDate { get; set; }
		public string Description { get; set; }

		/// <summary>
		/// The assets of a stored reminder, read from the database on first use; none for a new one.
		/// </summary>
		public List<ReminderAsset> ReminderAssets
		{
			get
			{
				if (_ReminderAssets == null)
					_ReminderAssets = ID < 1 ? new List<ReminderAsset>() : DALShared.OMDAL.Reminder.RetrieveAssetList(ID);
				return _ReminderAssets;
			}
		}

		/// <summary>
		/// Stores a new reminder (it takes the ID the database gives it) or updates a stored one.
		/// </summary>
		public void Save()
		{
			if (ID < 1)
				ID = DALShared.OMDAL.Reminder.Insert(this).ID;
			else
				DALShared.OMDAL.Reminder.Update(this);
		}

		/// <summary>Deletes the reminder and its assets from the database.</summary>
		public void Delete()
		{
			DALShared.OMDAL.Reminder.Delete(this);
		}

		/// <summary>The reminders of the signed-in user, earliest scheduled first.</summary>
		public static SortableBindingList<Reminder> GetList()
		{
			return DALShared.OMDAL.Reminder.RetrieveList();
		}
	}

	/// <summary>
	/// An asset that a reminder is about (a row of dbo.Reminder_Assets): its layer type and ID, or its
	/// PR and milepoint.
	/// </summary>
	public class ReminderAsset
	{
		public ReminderAsset(int id, int reminderID, int assetID, int layerTypeID, int prNo, decimal mp)
		{
			ID = id;
			ReminderID = reminderID;
			AssetID = assetID;
			LayerTypeID = layerTypeID;
			PRNo = prNo;
			MP = mp;
		}

		public int ID { get; private set; }
		public int ReminderID { get; private set; }
		public int AssetID { get; private set; }
		public int LayerTypeID { get; private set; }
		public int PRNo { get; private set; }
		public decimal MP { get; private set; }
	}
}
