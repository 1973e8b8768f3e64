using System;
using System.Collections.Generic;
using System.Data;
using DALRINOR.Common.Extensions.PCL;

namespace VELVATEC.Roadsoft.Culvert.OM.PCL
{
    /// <summary>
    /// One work order of a culvert (CulvertWorkOrder_Update).
    /// </summary>
    public class WorkOrder : CulvertModelBase
    {
        /// <summary>
        /// Backing fields. FromRow fills them directly, so loading a row never goes through the
        /// property setters or their SetField calls.
        /// </summary>
        private int _ID;
        private int _CulvertID;
        private ActivityLookupValue _Activity;
        private StatusWorkOrder _Status;
        private PriorityWorkOrder _Priority;
        private DateTime _DateEntered;
        private DateTime _DateCompleted;
        private string _DescriptionShort;
        private string _Description;
        private string _AuthorizedBy;
        private string _AssignedTo;
        private string _Comments;
        private string _UserWorkOrderID;

        public int ID { get { return _ID; } set { SetField(ref _ID, value, nameof(ID)); } }
        public int CulvertID { get { return _CulvertID; } set { SetField(ref _CulvertID, value, nameof(CulvertID)); } }
        public ActivityLookupValue Activity { get { return _Activity; } set { SetField(ref _Activity, value, nameof(Activity)); } }
        public StatusWorkOrder Status { get { return _Status; } set { SetField(ref _Status, value, nameof(Status)); } }
        public PriorityWorkOrder Priority { get { return _Priority; } set { SetField(ref _Priority, value, nameof(Priority)); } }
        public DateTime DateEntered { get { return _DateEntered; } set { SetField(ref _DateEntered, value, nameof(DateEntered)); } }
        public DateTime DateCompleted { get { return _DateCompleted; } set { SetField(ref _DateCompleted, value, nameof(DateCompleted)); } }
        public string DescriptionShort { get { return _DescriptionShort; } set { SetField(ref _DescriptionShort, value, nameof(DescriptionShort)); } }
        public string Description { get { return _Description; } set { SetField(ref _Description, value, nameof(Description)); } }
        public string AuthorizedBy { get { return _AuthorizedBy; } set { SetField(ref _AuthorizedBy, value, nameof(AuthorizedBy)); } }
        public string AssignedTo { get { return _AssignedTo; } set { SetField(ref _AssignedTo, value, nameof(AssignedTo)); } }
        public string Comments { get { return _Comments; } set { SetField(ref _Comments, value, nameof(Comments)); } }
        public string UserWorkOrderID { get { return _UserWorkOrderID; } set { SetField(ref _UserWorkOrderID, value, nameof(UserWorkOrderID)); } }

        /// <summary>The work order with this ID of the culvert, or null when there is none.</summary>
        public static WorkOrder GetWorkOrder(int id, int culvertID)
        {
            // The table is disposed once its rows are copied into work orders, so nothing returned
            // refers to it.
            using (DataTable dt = DAL.OMDAL.WorkOrder.GetWorkOrder(id, culvertID))
            {
                // No row gives null. With more than one row, only the first is used.
                return dt.Rows.Count == 0 ? null : FromRow(dt.Rows[0]);
            }
        }

        /// <summary>The work orders of the culvert.</summary>
        public static List<WorkOrder> GetWorkOrders(int culvertID)
        {
            // A culvert without work orders gives an empty list, never null.
            var list = new List<WorkOrder>();
            using (DataTable dt = DAL.OMDAL.WorkOrder.GetWorkOrders(culvertID))
            {
                foreach (DataRow row in dt.Rows)
                    list.Add(FromRow(row));
            }
            return list;
        }

        /// <summary>
        /// A work order from a row of CulvertWorkOrder_Select (columns named as the parameters of
        /// CulvertWorkOrder_Update, ComplDate and Status as the dashboard reads CULV_WorkOrder).
        /// </summary>
        private static WorkOrder FromRow(DataRow row)
        {
            // Only the lookup key of Activity is read, and its text stays empty. The int casts to
            // StatusWorkOrder and PriorityWorkOrder accept any stored number, whether or not it is
            // a defined member.
            return new WorkOrder
            {
                _ID = row["ID"].ToValueOrDefault<int>(),
                _CulvertID = row["CulvertID"].ToValueOrDefault<int>(),
                _Activity = new ActivityLookupValue(row["Activity"].ToValueOrDefault<int>(), string.Empty),
                _Status = (StatusWorkOrder)row["Status"].ToValueOrDefault<int>(),
                _Priority = (PriorityWorkOrder)row["woPriority"].ToValueOrDefault<int>(),
                _DateEntered = row["EnteredDate"].ToValueOrDefault<DateTime>(),
                _DateCompleted = row["ComplDate"].ToValueOrDefault<DateTime>(),
                _DescriptionShort = row["ShortDesc"].ToValueOrDefault<string>(),
                _Description = row["Description"].ToValueOrDefault<string>(),
                _AuthorizedBy = row["WorkAuthBy"].ToValueOrDefault<string>(),
                _AssignedTo = row["AssignedTo"].ToValueOrDefault<string>(),
                _Comments = row["WorkerComments"].ToValueOrDefault<string>(),
                _UserWorkOrderID = row["UserWorkOrderID"].ToValueOrDefault<string>()
            };
        }

        /// <summary>
        /// Writes the work order through the data layer, then marks it unchanged. If the write
        /// throws, DataChanged keeps its previous value.
        /// </summary>
        public void Save()
        {
            DAL.OMDAL.WorkOrder.Save(this);
            DataChanged = false;
        }

        /// <summary>Stores the edits made since BeginEdit.</summary>
        public void EndEdit()
        {
            // Ending an edit saves at once; no separate commit step follows.
            Save();
        }

        public void Delete()
        {
            // Removes the stored work order; this object keeps its ID and field values.
            DAL.OMDAL.WorkOrder.Delete(this);
        }
    }
}
