using System.Data;

namespace VELVATEC.Roadsoft.TrafficSignal.OM
{
    /// <summary>
    /// Data access of the work orders of a signal location.
    /// </summary>
    public interface IWorkOrderDAL
    {
        DataTable GetWorkOrder(int id);

        DataTable GetWorkOrders(int locationID);

        void Save(WorkOrder workOrder);
    }
}
