using System.Collections.Generic;
using System.Data;
using DALRINOR.Entity.Core;

namespace VELVATEC.Roadsoft.Guardrail.OM
{
    /// <summary>
    /// Data access of a guardrail's work orders.
    /// </summary>
    public interface IWorkOrderDAL : IAssetActivityDAL<WorkOrder>
    {
        void Delete(WorkOrder workOrder);

        /// <summary>
        /// Returns raw rows. WorkOrder.GetWorkOrder instead filters the typed list that
        /// LoadActivities gives.
        /// </summary>
        DataTable GetWorkOrder(int id, int grailID);

        DataTable GetWorkOrders(int grailID);

        void Save(WorkOrder workOrder);

        /// <summary>
        /// This read takes no guardrail ID, unlike the other reads here.
        /// </summary>
        IEnumerable<WorkOrder> GetActiveWorkOrders();

        void Create(WorkOrder workOrder);
    }
}
