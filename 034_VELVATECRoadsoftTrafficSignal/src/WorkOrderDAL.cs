/*
 * Reads and saves signal work orders through stored procedures: one work order by ID, all work
 * orders for a location, and an update that takes every field of a WorkOrder object. The class has
 * no access modifier, so it is internal to its assembly.
 */
using DALRINOR.Common.DB.PCL;

using VELVATEC.Roadsoft.TrafficSignal.OM;
using System.Data.SqlClient;
using VELVATEC.Common.DB.DALUtils;
using System.Data;

namespace VELVATEC.Roadsoft.TrafficSignal
{
    class WorkOrderDAL : DALBase , IWorkOrderDAL 
    {
        #region  ---- Constructors ----

        public WorkOrderDAL(IDBConnectionProvider connectionProvider)
            : base(connectionProvider)
        {
        }

        #endregion

        public DataTable GetWorkOrder(int id)
        {
            return Procs.GetDataTable(this.ConnectionProvider, true, "SIGNAL_WorkOrder_Select", "@ID", id);
        }

        public DataTable GetWorkOrders(int locationID)
        {
            return Procs.GetDataTable(this.ConnectionProvider, true, "SIGNAL_WorkOrder_List", "@LocationID", locationID);
        }


        public void Save(WorkOrder workOrder)
        {
            // insert the parameters for the stored procedure.
            Procs.ExecuteNonQuery(this.ConnectionProvider, true, "SIGNAL_WorkOrder_Update",
                "@ID", workOrder.ID,
                "@SignalID", workOrder.SignalID,
                "@Status", workOrder.Status,
                "@woPriority", workOrder.Priority,
                "@EnteredDate", workOrder.DateEntered,
                "@ComplDate", workOrder.DateCompleted,
                "@ShortDesc", workOrder.DescriptionShort,
                "@Description", workOrder.Description,
                "@WorkAuthBy", workOrder.AuthorizedBy,
                "@AssignedTo", workOrder.AssignedTo,
                "@WorkerComments", workOrder.Comments,
                "@UserWorkOrderID", workOrder.UserWorkOrderID
			);
        }
    }
}
