using System.Collections.ObjectModel;
using System.Data;
using DALRINOR.Common.DB.PCL;
using DALRINOR.Entity.Core;

namespace VELVATEC.Roadsoft.PointPMark.OM
{
    /// <summary>
    /// Groups the data access objects of the point marking entities behind one connection provider.
    /// </summary>
    public interface IPointMarkOMDataAccessLayer : IDAL
    {
        IPointMarkDAL PointMark { get; }
        IPointMarkLocationDAL PointMarkLocation { get; }
        IMaintenanceDAL Maintenance { get; }
        IWorkOrderDAL WorkOrder { get; }
        /// <summary>Tells callers whether the data comes from a mobile store rather than the main database.</summary>
        bool IsMobile { get; }
    }

    public interface IPointMarkDAL : IDAL
    {
        DataTable GetPointMark(int pmarkID);
        void Save(PointMark pointMark);
    }

    public interface IPointMarkLocationDAL : IDAL
    {
        void Delete(int pointMarkID);
        DataTable GetPointMarkLocation(int pointMarkID);
        DataTable GetPointMarkLocations(int prno);
    }

    public interface IMaintenanceDAL : IDAL, IAssetActivityDAL<Maintenance>
    {
        void Delete(Maintenance maintenance);
        DataTable GetMaintenance(int id);
        DataTable GetMaintenanceList(int pmarkID);
        void Save(Maintenance maint);
        void Create(Maintenance maintenance);
    }

    public interface IWorkOrderDAL : IDAL, IAssetActivityDAL<WorkOrder>
    {
        void Delete(WorkOrder workOrder);
        DataTable GetWorkOrder(int id, int pointMarkID);
        DataTable GetWorkOrders(int pointMarkID);
        void Save(WorkOrder workOrder);
        DataTable GetActiveWorkOrders();
        int Create(WorkOrder workOrder);
    }
}
