/*
 * Lists the assets tied to one work order at one signal location through a single stored procedure
 * call, using the connection provider given to the constructor.
 */
using DALRINOR.Common.DB.PCL;

using VELVATEC.Roadsoft.TrafficSignal.OM;
using System.Data.SqlClient;
using VELVATEC.Common.DB.DALUtils;
using System.Data;

namespace VELVATEC.Roadsoft.TrafficSignal
{
    public class WorkOrderAssetDAL : DALBase, IWorkOrderAssetDAL
    {
        #region  ---- Constructors ----

        public WorkOrderAssetDAL(IDBConnectionProvider connectionProvider)
            : base(connectionProvider)
        {
        }

        #endregion

        public DataTable GetWorkOrderAssets(int workOrderID, int locationID)
        {
            // Sends @LocationID before @WorkOrderID, each as a name/value pair.
            return Procs.GetDataTable(this.ConnectionProvider, true, "SIGNAL_WorkOrderListAssets",
                "@LocationID", locationID,
                "@WorkOrderID", workOrderID);
        }
    }
}
