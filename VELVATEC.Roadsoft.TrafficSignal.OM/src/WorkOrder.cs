using System;
using System.Collections.Generic;
using System.Data;
using DALRINOR.Common.Extensions.PCL;

namespace VELVATEC.Roadsoft.TrafficSignal.OM
{
    /// <summary>
    /// A work order on a signal (SIGNAL_WorkOrder).
    /// </summary>
    public class WorkOrder
    {
        /// <summary>
        /// Holds the snapshot from BeginEdit. It is null whenever no edit is open.
        /// </summary>
        private WorkOrder _Backup;

        public int ID { get; set; }
        public int SignalID { get; set; }
        public string UserWorkOrderID { get; set; } = "";
        /// <summary>
        /// Stored as the enum's integer code (see the enums below).
        /// </summary>
        public StatusWorkOrder Status { get; set; }
        public PriorityWorkOrder Priority { get; set; }
        public DateTime DateEntered { get; set; }
        public DateTime DateCompleted { get; set; }
        public string DescriptionShort { get; set; } = "";
        public string Description { get; set; } = "";
        public string AuthorizedBy { get; set; } = "";
        public string AssignedTo { get; set; } = "";
        public string Comments { get; set; } = "";

        /// <summary>The signals and activities the work order applies to (SIGNAL_WorkOrderListAssets).</summary>
        public List<WorkOrderAsset> WorkOrderAssets { get; set; } = new List<WorkOrderAsset>();

        /// <summary>The work order with the given ID (SIGNAL_WorkOrder_Select: the columns SIGNAL_WorkOrder_Update saves) and its assets at the location.</summary>
        public static WorkOrder GetWorkOrder(int id, int locationID)
        {
            using (DataTable dt = DAL.OMDAL.WorkOrder.GetWorkOrder(id))
            {
                if (dt.Rows.Count == 0)
                {
                    return null;
                }
                WorkOrder workOrder = FromRow(dt.Rows[0]);
                // The assets are filtered by location as well. The same order read with another
                // location ID gets a different list.
                workOrder.WorkOrderAssets = WorkOrderAsset.GetWorkOrderAssets(workOrder.ID, locationID);
                return workOrder;
            }
        }

        /// <summary>The work orders of a signal location (SIGNAL_WorkOrder_List), each with its assets.</summary>
        public static List<WorkOrder> GetWorkOrders(int locationID)
        {
            var list = new List<WorkOrder>();
            using (DataTable dt = DAL.OMDAL.WorkOrder.GetWorkOrders(locationID))
            {
                foreach (DataRow row in dt.Rows)
                {
                    WorkOrder workOrder = FromRow(row);
                    // This makes one extra query per work order, so 20 orders take 21 queries.
                    workOrder.WorkOrderAssets = WorkOrderAsset.GetWorkOrderAssets(workOrder.ID, locationID);
                    list.Add(workOrder);
                }
            }
            return list;
        }

        private static WorkOrder FromRow(DataRow row)
        {
            // Column names differ from the property names (woPriority, EnteredDate, ComplDate,
            // ShortDesc, WorkAuthBy, WorkerComments). The casts are unchecked, so a code outside
            // an enum stays as a bare number.
            return new WorkOrder
            {
                ID = row["ID"].ToValueOrDefault<int>(),
                SignalID = row["SignalID"].ToValueOrDefault<int>(),
                Status = (StatusWorkOrder)row["Status"].ToValueOrDefault<int>(),
                Priority = (PriorityWorkOrder)row["woPriority"].ToValueOrDefault<int>(),
                DateEntered = row["EnteredDate"].ToValueOrDefault<DateTime>(),
                DateCompleted = row["ComplDate"].ToValueOrDefault<DateTime>(),
                DescriptionShort = row["ShortDesc"].ToValueOrDefault<string>() ?? "",
                Description = row["Description"].ToValueOrDefault<string>() ?? "",
                AuthorizedBy = row["WorkAuthBy"].ToValueOrDefault<string>() ?? "",
                AssignedTo = row["AssignedTo"].ToValueOrDefault<string>() ?? "",
                Comments = row["WorkerComments"].ToValueOrDefault<string>() ?? "",
                UserWorkOrderID = row["UserWorkOrderID"].ToValueOrDefault<string>() ?? ""
            };
        }

        public void BeginEdit()
        {
            // The clone is shallow, so the backup shares the WorkOrderAssets list. CancelEdit
            // leaves that list alone, and asset changes survive a cancel.
            _Backup = (WorkOrder)MemberwiseClone();
        }

        public void CancelEdit()
        {
            // Calling this without BeginEdit, or twice, does nothing. ID, SignalID and
            // WorkOrderAssets are never restored.
            if (_Backup != null)
            {
                Status = _Backup.Status;
                Priority = _Backup.Priority;
                DateEntered = _Backup.DateEntered;
                DateCompleted = _Backup.DateCompleted;
                DescriptionShort = _Backup.DescriptionShort;
                Description = _Backup.Description;
                AuthorizedBy = _Backup.AuthorizedBy;
                AssignedTo = _Backup.AssignedTo;
                Comments = _Backup.Comments;
                UserWorkOrderID = _Backup.UserWorkOrderID;
                _Backup = null;
            }
        }

        /// <summary>Ends the edit and saves the work order.</summary>
        public void EndEdit()
        {
            // The backup is dropped before saving. If Save throws, the edit can no longer be
            // cancelled.
            _Backup = null;
            DAL.OMDAL.WorkOrder.Save(this);
        }
    }

    /// <summary>
    /// One signal (or, with SignalID 0, the location) a work order applies to, with the activity
    /// (the columns SIGNAL_WorkOrderAssetInsert saves).
    /// </summary>
    public class WorkOrderAsset
    {
        public int WorkOrderID { get; set; }
        public int LocationID { get; set; }
        public int SignalID { get; set; }
        public string SignalDescr { get; set; } = "";
        public ActivityLookupValue Activity { get; set; }

        public static List<WorkOrderAsset> GetWorkOrderAssets(int workOrderID, int locationID)
        {
            var list = new List<WorkOrderAsset>();
            // WorkOrderID and LocationID come from the arguments, not from the row.
            using (DataTable dt = DAL.OMDAL.WorkOrderAsset.GetWorkOrderAssets(workOrderID, locationID))
            {
                foreach (DataRow row in dt.Rows)
                {
                    // SignalDescr is read only when the result has that column. Otherwise it is
                    // "".
                    list.Add(new WorkOrderAsset
                    {
                        WorkOrderID = workOrderID,
                        LocationID = locationID,
                        SignalID = row["SignalID"].ToValueOrDefault<int>(),
                        // SignalDescr: the name the forms give the signal's description (chosen column name).
                        SignalDescr = dt.Columns.Contains("SignalDescr") ? row["SignalDescr"].ToValueOrDefault<string>() ?? "" : "",
                        Activity = Lookups.ActivityLookup.GetByID(row["Activity"].ToValueOrDefault<int>())
                    });
                }
            }
            return list;
        }
    }

    /// <summary>Status of a signal work order (the culvert module's codes).</summary>
    public enum StatusWorkOrder
    {
        /// <summary>
        /// Codes follow declaration order: Open 0, OnHold 1, Completed 2. Reordering the members
        /// changes what is saved.
        /// </summary>
        Open,
        /// <summary>
        /// The Description attribute gives the display text, since the name has no space.
        /// </summary>
        [System.ComponentModel.Description("On Hold")]
        OnHold,
        Completed
    }

    /// <summary>Priority of a signal work order (the culvert module's codes).</summary>
    public enum PriorityWorkOrder
    {
        /// <summary>
        /// Codes are Normal 0, Urgent 1, High 2, Low 3. The numeric order does not follow urgency,
        /// so sorting by value does not rank priority.
        /// </summary>
        Normal,
        Urgent,
        High,
        Low
    }

    /// <summary>The inspectors of the latest inspection (SIGNAL_Inspection_ListCrew).</summary>
    public class CrewList
    {
        public CrewList()
        {
            // The read happens in the constructor. Null or empty names are skipped, but duplicates
            // are kept.
            using (DataTable dt = DAL.OMDAL.CrewList.GetInspectionCrewByMaxDate())
            {
                foreach (DataRow row in dt.Rows)
                {
                    string inspectors = row["Inspectors"].ToValueOrDefault<string>();
                    if (!string.IsNullOrEmpty(inspectors))
                    {
                        InspectionCrew.Add(inspectors);
                    }
                }
            }
        }

        /// <summary>
        /// Filled once at construction. A later inspection is only seen by a new CrewList.
        /// </summary>
        public List<string> InspectionCrew { get; } = new List<string>();
    }
}
