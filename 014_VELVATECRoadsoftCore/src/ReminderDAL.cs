/*
 * Reads and writes reminders and their linked assets in the dbo.Reminder and dbo.Reminder_Assets
 * tables through the Inline helper and the connection provider handed to the base class. Each
 * operation runs one of the parameterised SQL texts, and the returned DataTable is turned row by
 * row into Reminder or ReminderAsset objects by the private populate helpers. Reminder lists are
 * limited to those created by the current global user. Deleting a reminder clears its asset rows
 * before the reminder row itself.
 */
using System;
using System.Collections.Generic;
using System.Data;
using DALRINOR.Common.DB.PCL;
using DALRINOR.Common.DB.PCL.DALUtils;
using DALRINOR.Common.PCL;
using DALRINOR.Common.Extensions.PCL;
using DALRINOR.Common.WinForms.BindingLists;
using VELVATEC.Roadsoft.Shared.OM;

namespace VELVATEC.Roadsoft.Core {
    public class ReminderDAL : DALBase, IReminderDAL {

        /// <summary>
        /// Returns the earliest scheduled reminder first, and only rows whose CreatedBy equals the
        /// user name that RetrieveList binds.
        /// </summary>
        public const string _RETRIEVELIST = @"SELECT ID, CreatedBy, CreatedDate, ScheduledDate, Description FROM dbo.Reminder 
                                            WHERE CreatedBy=@UserName
                                            ORDER BY ScheduledDate;";

        public const string _RETRIEVEASSETLIST = @"SELECT ID, ReminderID, AssetID, LayerTypeID, PRNo, MP FROM dbo.Reminder_Assets 
                                            WHERE ReminderID=@ReminderID";

        /// <summary>
        /// The trailing SELECT returns the identity this INSERT generated in the same scope, which
        /// Insert reads back as the new reminder ID.
        /// </summary>
        private const string _INSERT = @"INSERT INTO dbo.Reminder ( CreatedBy, CreatedDate, ScheduledDate, Description)
                                          VALUES (@CreatedBy, @CreatedDate, @ScheduledDate, @Description);
                                       SELECT SCOPE_IDENTITY() AS [ID]";

        private const string _UPDATE = @"UPDATE dbo.Reminder SET CreatedBy=@CreatedBy, CreatedDate=@CreatedDate, ScheduledDate=@ScheduledDate, 
                                          Description=@Description
                                       WHERE ID=@ID;";

        public ReminderDAL(IDBConnectionProvider connectionProvider) : base (connectionProvider) {}

        private List<ReminderAsset> PopulateAssetList(DataTable table) {
            List<ReminderAsset> assets = new List<ReminderAsset>();
            foreach (DataRow row in table.Rows) {
                ReminderAsset reminderAsset = PopulateReminderAssets(row);
                assets.Add(reminderAsset);
            }
            return assets;
        }
        private SortableBindingList<Reminder> PopulateList(DataTable table) {
            SortableBindingList<Reminder> list = new SortableBindingList<Reminder>();

            foreach (DataRow row in table.Rows) {
                Reminder item = PopulateReminder(row);
                list.Add(item);
            }
            return list;
        }

        /// <summary>
        /// Each column is read as text and parsed back into its type, so a value that does not
        /// parse throws here rather than yielding a default.
        /// </summary>
        private Reminder PopulateReminder(DataRow row) {

            int ID = int.Parse(row["ID"].ToSafeString());
            string createdBy = row["CreatedBy"].ToSafeString();
            DateTime createdDate = DateTime.Parse(row["CreatedDate"].ToSafeString());
            string description = row["Description"].ToSafeString();
            DateTime scheduledDate = DateTime.Parse(row["ScheduledDate"].ToSafeString());

            return new Reminder(ID, createdBy, createdDate, scheduledDate, description);
        }
        private ReminderAsset PopulateReminderAssets(DataRow row) {

            int ID = int.Parse(row["ID"].ToSafeString());
            int reminderID = int.Parse(row["ReminderID"].ToSafeString());
            int assetID = int.Parse(row["AssetID"].ToSafeString());
            int layerTypeID = int.Parse(row["LayerTypeID"].ToSafeString());
            int PRNo = int.Parse(row["PRNo"].ToSafeString());
            decimal MP = decimal.Parse(row["MP"].ToSafeString());


            return new ReminderAsset(ID,reminderID, assetID, layerTypeID, PRNo, MP);
        }
        #region IReminderDAL Members

        public Reminder Insert(Reminder Reminder) {
            // CreatedDate is sent as text to the second, while ScheduledDate is sent with only its
            // day part, so any time of day on ScheduledDate is not passed to the database.
            int reminderID = int.Parse(Inline.GetScalar(ConnectionProvider, _INSERT,
               "@CreatedDate", string.Format("{0:yyyy-MM-dd HH:mm:ss}", Reminder.CreatedDate),
               "@CreatedBy", Reminder.CreatedBy,
               "@ScheduledDate", string.Format("{0:yyyy-MM-dd}", Reminder.ScheduledDate),
               "@Description", Reminder.Description
               ).ToString());
            // The argument is not modified; the returned copy carries the database ID, for example
            // 42 when the scalar query yields 42.
            return new Reminder(reminderID, Reminder.CreatedBy, Reminder.CreatedDate, Reminder.ScheduledDate, Reminder.Description);
        }

        public List<ReminderAsset> RetrieveAssetList(int reminderID) {
            var table = Inline.GetDataTable(ConnectionProvider,_RETRIEVEASSETLIST, "@ReminderID", reminderID);
  
            return PopulateAssetList(table);
        }

        public SortableBindingList<Reminder> RetrieveList() {
            // The filter value is read from CoreUtils.GlobalUserInfo at call time, so the result
            // depends on which user is set there when this runs.
            var table = Inline.GetDataTable(ConnectionProvider,_RETRIEVELIST, "@UserName", CoreUtils.GlobalUserInfo.UserName);

            return PopulateList(table);
        }
        public void Update(Reminder Reminder) {
            // Unlike Insert, the dates go in as DateTime values rather than formatted text, and
            // every column of the row whose ID matches is overwritten.
            Inline.ExecuteNonQuery(ConnectionProvider, _UPDATE,
                "@ID", Reminder.ID,
                "@CreatedDate", Reminder.CreatedDate,
                "@CreatedBy", Reminder.CreatedBy,
                "@ScheduledDate", Reminder.ScheduledDate,
                "@Description", Reminder.Description
                );

        }
        public void Delete(Reminder Reminder) {
            // Asset rows are removed first so that none are left pointing at a reminder that no
            // longer exists; the two deletes run as separate calls.
            Inline.ExecuteNonQuery(ConnectionProvider, @"DELETE FROM dbo.Reminder_Assets WHERE ReminderID=@ID;",
                "@ID", Reminder.ID
                );

            Inline.ExecuteNonQuery(ConnectionProvider, @"DELETE FROM dbo.Reminder WHERE ID=@ID;",
                "@ID", Reminder.ID
                );

        }
        #endregion
    }
}
