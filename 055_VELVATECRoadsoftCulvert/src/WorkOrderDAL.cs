/*
 * Reads culvert work orders as DataTables and writes changes back through stored procedures, using
 * the connection provider passed to the constructor. Only reading one or all work orders for a
 * culvert and updating an existing work order are implemented. Delete, Create, both LoadActivities
 * overloads and GetActiveWorkOrders throw NotSupportedException. Save always calls the update
 * procedure, so it does not add new work orders.
 */
using System;
using System.Collections.ObjectModel;
using System.Data;
using DALRINOR.Common.DB.PCL;
using DALRINOR.Entity.Core;
using VELVATEC.Common.DB.DALUtils;
using VELVATEC.Roadsoft.Culvert.OM.PCL;

namespace VELVATEC.Roadsoft.Culvert
{
    /// <summary>
    /// Data Access Layer for the WorkOrder Class
    /// </summary>
    public class WorkOrderDAL : DALBase, IWorkOrderDAL, IAssetActivityDAL<WorkOrder>
    {
        public WorkOrderDAL(IDBConnectionProvider connectionProvider)
            : base(connectionProvider)
        { }

        public void Delete(WorkOrder workOrder)
        {
            // Work orders cannot be deleted through this class; any call throws.
            throw new NotSupportedException();
        }

        public DataTable GetWorkOrder(int id, int culvertID)
        {
            // A single work order is looked up by its own ID together with the ID of the culvert
            // it belongs to.
            return Procs.GetDataTable(ConnectionProvider, true, "CulvertWorkOrder_Select",
                "@ID", id,
                "@CulvertID", culvertID);
        }

        public DataTable GetWorkOrders(int culvertID)
        {
            return Procs.GetDataTable(ConnectionProvider, true, "CulvertWorkOrder_List", "@CulvertID", culvertID);
        }

        public void Save(WorkOrder workOrder)
        {
            // Every editable field is sent in one update call. The activity goes by its ID, so
            // Activity must be set, or a NullReferenceException is thrown before the procedure
            // runs.
            Procs.ExecuteNonQuery(ConnectionProvider, true, "CulvertWorkOrder_Update",
                "@ID", workOrder.ID,
                "@CulvertID", workOrder.CulvertID,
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

        #region IAssetActivityDAL
        public ObservableCollection<WorkOrder> LoadActivities(int assetID)
        {
            throw new NotSupportedException();
        }

        public ObservableCollection<WorkOrder> LoadActivities(int assetID, int subAssetID)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Unlike the other readers here, this one takes no culvert ID; it is not implemented.
        /// </summary>
        public DataTable GetActiveWorkOrders()
        {
            throw new NotSupportedException();
        }

        public int Create(WorkOrder workOrder)
        {
            throw new NotSupportedException();
        }
        #endregion
    }
}
