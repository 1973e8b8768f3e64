/*
 * Reads and saves work orders of a point marking through the stored procedures
 * PMarkPointWorkOrder_Select, PMarkPointWorkOrder_List and PMarkPointWorkOrder_Update. All calls
 * go through VELVATEC.Common.DB.DALUtils.Procs with the provider from DALBase. Parameters are
 * alternating names and values: the reads pack them into an explicit object array, while Save
 * passes them as separate arguments.
 */
using DALRINOR.Common.DB.PCL;
using DALRINOR.Entity.Core;
using System;
using System.Collections.ObjectModel;
using System.Data;
using VELVATEC.Common.DB;
using VELVATEC.Roadsoft.PointPMark.OM;

namespace VELVATEC.Roadsoft.PointPMark
{
    public class WorkOrderDAL : DALBase, IWorkOrderDAL
    {
        public WorkOrderDAL(IDBConnectionProvider connectionProvider)
            : base(connectionProvider)
        {
        }

        public void Delete(VELVATEC.Roadsoft.PointPMark.OM.WorkOrder workOrder)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Passes both the work order ID and the marking ID to the select procedure and returns its
        /// result set as a table.
        /// </summary>
        public DataTable GetWorkOrder(int id, int pointMarkID)
        {
            return DALUtils.Procs.GetDataTable(this.ConnectionProvider, true, "PMarkPointWorkOrder_Select", new object[] { "@ID", id, "@PointMarkID", pointMarkID });
        }

        public System.Data.DataTable GetWorkOrders(int pointMarkID)
        {
            // Returns the procedure's rows for one marking as a table.
            return DALUtils.Procs.GetDataTable(this.ConnectionProvider, true, "PMarkPointWorkOrder_List", new object[] { "@PointMarkID", pointMarkID });
        }

        public void Save(VELVATEC.Roadsoft.PointPMark.OM.WorkOrder workOrder)
        {
            // The names here are the procedure's own, not the property names. Priority goes as
            // @woPriority, DateCompleted as @ComplDate, DescriptionShort as @ShortDesc,
            // AuthorizedBy as @WorkAuthBy and Comments as @WorkerComments. Activity is sent as its
            // ID, so it must not be null.
            DALUtils.Procs.ExecuteNonQuery(this.ConnectionProvider, true, "PMarkPointWorkOrder_Update",
                                            "@ID", workOrder.ID,
                                            "@PointMarkID", workOrder.PointMarkID,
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
                                            "@UserWorkOrderID", workOrder.UserWorkOrderID
                                            );
        }

        #region IAssetActivityDAL<WorkOrder> Members

        public ObservableCollection<VELVATEC.Roadsoft.PointPMark.OM.WorkOrder> LoadActivities(int assetID)
        {
            throw new NotImplementedException();
        }

        public ObservableCollection<VELVATEC.Roadsoft.PointPMark.OM.WorkOrder> LoadActivities(int assetID, int subAssetID)
        {
            throw new NotImplementedException();
        }

        #endregion

        #region IWorkOrderDAL Members


        public DataTable GetActiveWorkOrders()
        {
            throw new NotImplementedException();
        }

        #endregion

        #region IAssetActivityDAL<WorkOrder> Members


        public int Create(VELVATEC.Roadsoft.PointPMark.OM.WorkOrder workOrder)
        {
            throw new NotImplementedException();
        }

        #endregion
    }
}
