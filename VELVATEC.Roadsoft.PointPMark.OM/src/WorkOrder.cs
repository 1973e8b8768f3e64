using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using DALRINOR.Common.Extensions.PCL;

namespace VELVATEC.Roadsoft.PointPMark.OM
{
    /// <summary>
    /// One work order of a point marking (PMarkPointWorkOrder_Update).
    /// </summary>
    public class WorkOrder : PointMarkActivity
    {
        /// <summary>
        /// GetWorkOrders assigns these backing fields directly, so loading from rows never goes
        /// through SetField.
        /// </summary>
        private int _ID;
        private int _PointMarkID;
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


        /// <summary>
        /// Setters go through SetField, so whatever handling it does applies to edits, not to
        /// loading.
        /// </summary>
        public int ID { get { return _ID; } set { SetField(ref _ID, value, nameof(ID)); } }
        public int PointMarkID { get { return _PointMarkID; } set { SetField(ref _PointMarkID, value, nameof(PointMarkID)); } }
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

        /// <summary>
        /// All work orders of the point marking pointMarkID, in the order PMarkPointWorkOrder_List returns them.
        /// The rows carry the fields under the names PMarkPointWorkOrder_Update takes them (as the guardrail
        /// module's work order list reads them).
        /// </summary>
        public static IList<WorkOrder> GetWorkOrders(int pointMarkID)
        {
            // An empty table gives an empty list, never null.
            var list = new List<WorkOrder>();
            // The DataTable is disposed when the loop ends, and each WorkOrder keeps only the
            // values read from its row.
            using (DataTable dt = DAL.OMDAL.WorkOrder.GetWorkOrders(pointMarkID))
            {
                foreach (DataRow row in dt.Rows)
                {
                    // PointMarkID comes from the argument, not from a column. Status and Priority
                    // are cast from short with no range check, so an unknown stored value becomes
                    // an unnamed enum value. Priority is read from the column woPriority.
                    list.Add(new WorkOrder
                    {
                        _ID = row["ID"].ToValueOrDefault<int>(),
                        _PointMarkID = pointMarkID,
                        _UserWorkOrderID = row["UserWorkOrderID"].ToValueOrDefault<string>(),
                        _Activity = Lookups.ActivityLookup.GetByID(row["Activity"].ToValueOrDefault<int>()),
                        _Status = (StatusWorkOrder)row["Status"].ToValueOrDefault<short>(),
                        _Priority = (PriorityWorkOrder)row["woPriority"].ToValueOrDefault<short>(),
                        _DateEntered = row["EnteredDate"].ToValueOrDefault<DateTime>(),
                        _DateCompleted = row["ComplDate"].ToValueOrDefault<DateTime>(),
                        _DescriptionShort = row["ShortDesc"].ToValueOrDefault<string>(),
                        _Description = row["Description"].ToValueOrDefault<string>(),
                        _AuthorizedBy = row["WorkAuthBy"].ToValueOrDefault<string>(),
                        _AssignedTo = row["AssignedTo"].ToValueOrDefault<string>(),
                        _Comments = row["WorkerComments"].ToValueOrDefault<string>()
                    });
                }
            }
            return list;
        }

        /// <summary>The work order id among the point marking's work orders, or null.</summary>
        public static WorkOrder GetWorkOrder(int id, int pointMarkID)
        {
            // Each call runs the full list query and searches it in memory. With a duplicate ID
            // the first row wins, and with no match the result is null. Calling this in a loop
            // costs one query per call.
            return GetWorkOrders(pointMarkID).FirstOrDefault(w => w.ID == id);
        }

        protected override void Save()
        {
            // Hands the whole object to the DAL; nothing is checked here first.
            DAL.OMDAL.WorkOrder.Save(this);
        }
    }
}
