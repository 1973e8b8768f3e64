using System.Data;
using System.Data.Common;
using DALRINOR.Common.DB.PCL;

namespace VELVATEC.Roadsoft.Sign.PCL.OM
{
    /// <summary>Crew and work authorization lists.</summary>
    public interface ICrewListDAL : IDAL
    {
        DataTable GetWorkAuthorizationListByMaxDate();
        DataTable GetInspectionCrewByMaxDate();
        DataTable GetMaintenanceCrewByMaxDate();
    }

    /// <summary>Support inspections and the condition and obstruction weights.</summary>
    public interface IInspectionDAL : IDAL
    {
        void Delete(Inspection inspection, DbTransaction transaction);
        DataTable GetInspections(int supportID);
        DataTable GetOldestFirst(int supportID, DbTransaction transaction);
        DataTable GetInspection(int inspectionID);
        DataTable GetLastInspection(int supportID);
        short PriorityConvert(Condition condition, byte signType);
        short PriorityConvert(Obstruction obstruction, byte signType);
        short PriorityConvert(short conditionOrObstruction, byte signType);
        short PriorityConvert(short conditionOrObstruction, byte signType, DbTransaction transaction);
        void Save(Inspection inspection, DbTransaction transaction);
        void SetPriorities(int inspectionId, int? conditionPriority, int? obstrutionPriority, DbTransaction transaction);
    }

    /// <summary>Maintenance done on a support or its signs.</summary>
    public interface IMaintenanceDAL : IDAL
    {
        void Delete(Maintenance maintenance);
        DataTable GetMaintenanceItemsDT(int supportID);
        DataTable GetMaintenanceItemDT(int maintID);
        void Save(Maintenance maintenance);
    }

    /// <summary>Retroreflectivity blanket groups.</summary>
    public interface IRetroBlanketGroupDAL : IDAL
    {
        void Delete(int retroBlanketGroupID);
        DataTable GetRetroBlanketGroup(int retroBlanketGroupID);
        DataTable GetRetroBlanketGroups();
        int? SignsAssigned(int retroBlanketGroupID);
        void Save(RetroBlanketGroup retroBlanketGroup);
    }

    /// <summary>Retroreflectivity control groups.</summary>
    public interface IRetroControlGroupDAL : IDAL
    {
        void Delete(int retroControlGroupID);
        DataTable GetRetroControlGroup(int retroControlGroupID);
        DataTable GetRetroControlGroups();
        int? SignsAssigned(int retroControlGroupID);
        void Save(RetroControlGroup retroControlGroup);
    }

    /// <summary>Measured retroreflectivity readings.</summary>
    public interface IRetroMeasurementDAL : IDAL
    {
        DataTable GetRetroMeasurement(int retroID);
        void Save(RetroMeasurement retroMeasurement);
    }

    /// <summary>Sheeting products.</summary>
    public interface IRetroProductDAL : IDAL
    {
        DataTable GetRetroProducts();
        DataTable GetRetroProduct(short retroProductID);
        void Save(RetroProduct retroProduct);
    }

    /// <summary>Visual retroreflectivity assessments.</summary>
    public interface IRetroVisualDAL : IDAL
    {
        DataTable GetRetroVisual(int retroVisualID);
        void Save(RetroVisual retroVisual);
    }

    /// <summary>Signs on a support.</summary>
    public interface ISignDAL : IDAL
    {
        void Delete(int signID, int supportID);
        void Archive(int signID, int supportID);
        DataTable GetCategoryWeight(int supportID, int signID);
        DataTable GetLastInspectionID(int supportID, int signID, DbTransaction transaction);
        DataTable GetSign(int signID, int supportID);
        DataTable GetSigns(int supportID);
        void UnArchive(int signID, int supportID);
        void UpdateLastInspectionID(int inspectionID, int supportID, int signID, DbTransaction transaction);
        void Reorder(int supportID, int ordering = 0, int? signID = null);
    }

    /// <summary>Per-sign condition ratings within an inspection.</summary>
    public interface ISignConditionDAL : IDAL
    {
        DataTable GetSignCondition(int inspectionID, int supportID, int signID);
        DataTable GetSignConditions(int inspectionID);
        void Save(SignCondition signCondition, DbTransaction transaction);
    }

    /// <summary>Sign defaults by level, sign type and MUTCD code.</summary>
    public interface ISignDefaultDAL : IDAL
    {
        void Delete(SignDefaultHierarchy level, SignType signType, MUTCD mutcd);
        DataTable GetSignDefault(SignType signType, MUTCD mutcd);
        void Save(SignDefaultHierarchy level, SignType signType, MUTCD mutcd, bool useDefaults, SignDefault signDefault);
    }

    /// <summary>The full sign record.</summary>
    public interface ISignDetailsDAL : IDAL
    {
        void Save(SignDetails signDetails);
    }

    /// <summary>The generic (user-defined) fields of a sign.</summary>
    public interface ISignGenericFieldsDAL : IDAL
    {
        DataTable GetGenericFields(int SignID, int SupportID);
        void Save(SignGenericFields SignGenerics);
    }

    /// <summary>The generic (user-defined) fields of a support.</summary>
    public interface ISuppGenericFieldsDAL : IDAL
    {
        DataTable GetGenericFields(int SupportID);
        void Save(SuppGenericFields SuppGenerics);
    }

    /// <summary>The sign library (MUTCD codes with their images).</summary>
    public interface ISignLibraryDAL : IDAL
    {
        DataTable GetLibraryItems(string signType, string searchString, int limitRecords);
        DataTable GetLibraryImageItems();
    }
}
