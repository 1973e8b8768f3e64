/*
 * Reads and updates guardrail work orders through stored procedures. LoadActivities runs
 * GetWorkOrders and maps each row into a WorkOrder, resolving the Activity column through
 * Lookups.ActivityLookup. Save writes one WorkOrder back as name/value parameters. The class is
 * internal, so other assemblies see it only as IWorkOrderDAL. Delete, Create and
 * GetActiveWorkOrders throw NotSupportedException.
 */
using System;
using System.Collections.Generic;
using System.Data;
using DALRINOR.Common.DB;
using DALRINOR.Common.DB.PCL;
using DALRINOR.Entity.Core;
using DALRINOR.Entity.Storage;

namespace VELVATEC.Roadsoft.Guardrail
{
    using VELVATEC.Roadsoft.Guardrail.OM;

    /// <summary>
    /// DAL for guardrail work orders
    /// </summary>
    internal class WorkOrderDAL : DALBase, IWorkOrderDAL
    {
        #region Constructors

        public WorkOrderDAL(IDBConnectionProvider connectionProvider)
            : base(connectionProvider) { }

        #endregion

        #region IWorkOrderDAL Members

        public void Delete(WorkOrder workOrder)
        {
            throw new NotSupportedException();
        }

        public DataTable GetWorkOrder(int id, int grailID)
        {
            return Common.DB.DALUtils.Procs.GetDataTable(ConnectionProvider, true, "GRAILWorkOrder_Select",
                "@ID", id, "@GuardrailID", grailID);
        }

        public DataTable GetWorkOrders(int grailID)
        {
            return Common.DB.DALUtils.Procs.GetDataTable(ConnectionProvider, true, "GRAILWorkOrder_List",
                "@GuardrailID", grailID);
        }

        public void Save(WorkOrder workOrder)
        {
            // Activity is sent as its ID, so it must be non-null before the call.
            Common.DB.DALUtils.Procs.ExecuteNonQuery(ConnectionProvider, true, "GRAILWorkOrder_Update",
                "@ID", workOrder.ID,
                "@GuardrailID", workOrder.GuardrailID,
                "@Activity", workOrder.Activity.ID,
                "@Status", workOrder.Status,
                "@woPriority", workOrder.Priority,
                "@EnteredDate", workOrder.DateEntered,
                "@ComplDate", workOrder.DateCompleted,
                "@ShortDesc", workOrder.DescriptionShort,
                "@Description", workOrder.Description,
                "@WorkAuthBy", workOrder.AuthorizedBy,
                "@AssignedTo", workOrder.AssignedTo,
                "@WorkerComments", workOrder.Comments,
                "@UserWorkOrderID", workOrder.UserWorkOrderID);
        }

        public System.Collections.ObjectModel.ObservableCollection<WorkOrder> LoadActivities(int assetID)
        {
            DataTable dtWODetails = GetWorkOrders(assetID);

            System.Collections.ObjectModel.ObservableCollection<WorkOrder> list =
                new System.Collections.ObjectModel.ObservableCollection<WorkOrder>();

            foreach (DataRow dr in dtWODetails.Rows)
            {
                int id = (int)dr["ID"];
                string userID = dr["UserWorkOrderID"].ToString();
                // Both dates are unboxed directly, so a DBNull EnteredDate or ComplDate throws
                // InvalidCastException; Status and woPriority must likewise be stored as short.
                DateTime dateEntered = (DateTime)dr["EnteredDate"];
                DateTime dateCompleted = (DateTime)dr["ComplDate"];
                short status = (short)dr["Status"];
                short priority = (short)dr["woPriority"];
                string shortDesc = dr["ShortDesc"].ToString();
                string longDesc = dr["Description"].ToString();
                string authBy = dr["WorkAuthBy"].ToString();
                string assignedTo = dr["AssignedTo"].ToString();
                string comments = dr["WorkerComments"].ToString();
                // Unlike the TryParse calls in the maintenance and inspection loaders, byte.Parse
                // throws. "12" gives 12, but an empty, non-numeric or above-255 Activity raises
                // FormatException or OverflowException and ends the whole load.
                ActivityLookupValue lk = Lookups.ActivityLookup.GetByID((int)byte.Parse(dr["Activity"].ToString()));
                // IsUpdated is optional in the result set; without that column every WorkOrder
                // gets false.
                bool isUpdated = false;
                if (dr.Table.Columns.Contains("IsUpdated"))
                {
                    isUpdated = (bool)dr["IsUpdated"];
                }
                // Arguments are positional and must follow the WorkOrder constructor's order, with
                // userID before the activity lookup.
                list.Add(new WorkOrder(id, assetID, userID, lk, dateEntered, dateCompleted, status, priority, shortDesc,
                    longDesc, authBy, assignedTo, comments, isUpdated));
            }

            return list;
        }

        /// <summary>
        /// subAssetID is ignored; the result matches the single-argument overload.
        /// </summary>
        public System.Collections.ObjectModel.ObservableCollection<WorkOrder> LoadActivities(int assetID, int subAssetID)
        {
            return LoadActivities(assetID);
        }
        /// <summary>
        /// Throws instead of returning an empty sequence, so callers cannot enumerate active work
        /// orders through this class.
        /// </summary>
        public IEnumerable<WorkOrder> GetActiveWorkOrders()
        {
            throw new NotSupportedException();
        }

        public void Create(WorkOrder workOrder)
        {
            throw new NotSupportedException();
        }

        #endregion
    }
}
