using System;
using System.Data;
using DALRINOR.Common.DB.PCL;
using DALRINOR.Entity.Core;

namespace VELVATEC.Roadsoft.Culvert.OM.PCL
{
    /// <summary>
    /// Inspection and maintenance DALs also implement IAssetActivityDAL; the rating, work order and
    /// waterway DALs do not.
    /// </summary>
    public interface IInspectionDAL : IDAL, IAssetActivityDAL<Inspection>
    {
        bool CheckDuplicateInspectionDate(Inspection inspection);
        void Delete(Inspection inspection);
        DataTable GetInspection(int culvertID, int inspectionID);
        DataTable GetInspections(int culvertID);
        MaterialType GetCulvertMaterialType(int culvertID);
        void Save(Inspection inspection);
    }

    public interface IMaintenanceDAL : IDAL, IAssetActivityDAL<Maintenance>
    {
        void Delete(Maintenance maintenance);
        DataTable GetMaintenanceItems(int culvertID);
        DataTable GetMaintenanceItem(int culvertID, int maintID);
        void Save(Maintenance maintenance);
    }

    public interface IRatingDAL : IDAL
    {
        void Delete(Rating rating);
        DataTable GetRatings(int culvertID);
        DataTable GetRating(int culvertID, int ratingID);
        void Save(Rating rating);
    }

    public interface IWorkOrderDAL : IDAL
    {
        void Delete(WorkOrder workOrder);
        /// <summary>
        /// The order differs here: work order ID first, then culvert ID.
        /// </summary>
        DataTable GetWorkOrder(int id, int culvertID);
        DataTable GetWorkOrders(int culvertID);
        void Save(WorkOrder workOrder);
    }

    public interface IWaterwayDAL : IDAL
    {
        /// <summary>
        /// Waterway IDs are short, not int, and Save returns one of the same width.
        /// </summary>
        void Delete(short id);
        bool InUse(short id);
        bool IsDuplicate(string name, short id);
        DataTable GetWaterways();
        short Save(Waterway waterway);
    }
}
