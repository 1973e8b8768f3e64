using System.Data;

namespace VELVATEC.Roadsoft.TrafficSignal.OM
{
    /// <summary>
    /// Data access of the assets of a work order.
    /// </summary>
    public interface IWorkOrderAssetDAL
    {
        DataTable GetWorkOrderAssets(int workOrderID, int locationID);
    }
}
