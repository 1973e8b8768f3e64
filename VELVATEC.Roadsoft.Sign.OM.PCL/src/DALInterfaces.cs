using System.Data;
using System.Data.Common;
using DALRINOR.Common.DB.PCL;

namespace VELVATEC.Roadsoft.Sign.PCL.OM
{
    /// <summary>Crew and work authorization lists.</summary>
    public interface ICrewListDAL : IDAL
    {
        /// <summary>
        /// None of the three lists takes a filter argument.
        /// </summary>
        DataTable GetWorkAuthorizationListByMaxDate();
        DataTable GetInspectionCrewByMaxDate();
        DataTable GetMaintenanceCrewByMaxDate();
    }

    /// <summary>Support inspections and the condition and obstruction weights.</summary>
    public interface IInspectionDAL : IDAL
    {
        /// <summary>
        /// Delete, GetOldestFirst, Save and SetPriorities take the caller's DbTransaction. The
        /// caller owns it and decides whether to commit or roll back.
        /// </summary>
        void Delete(Inspection inspection, DbTransaction transaction);
        DataTable GetInspections(int supportID);
        DataTable GetOldestFirst(int supportID, DbTransaction transaction);
        DataTable GetInspection(int inspectionID);
        DataTable GetLastInspection(int supportID);
        /// <summary>
        /// The Condition and Obstruction overloads sit beside a raw short overload. The transaction
        /// overload lets the conversion run inside an open transaction.
        /// </summary>
        short PriorityConvert(Condition condition, byte signType);
        short PriorityConvert(Obstruction obstruction, byte signType);
        short PriorityConvert(short conditionOrObstruction, byte signType);
        short PriorityConvert(short conditionOrObstruction, byte signType, DbTransaction transaction);
        void Save(Inspection inspection, DbTransaction transaction);
        /// <summary>
        /// Either priority may be passed as null, and both are int, while PriorityConvert returns
        /// short.
        /// </summary>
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
        /// <summary>
        /// May return null; the group classes treat null the same as no signs.
        /// </summary>
        int? SignsAssigned(int retroBlanketGroupID);
        void Save(RetroBlanketGroup retroBlanketGroup);
    }

    /// <summary>Retroreflectivity control groups.</summary>
    public interface IRetroControlGroupDAL : IDAL
    {
        void Delete(int retroControlGroupID);
        DataTable GetRetroControlGroup(int retroControlGroupID);
        DataTable GetRetroControlGroups();
        /// <summary>
        /// The group classes handle null here the same way as for blanket groups.
        /// </summary>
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
        /// <summary>
        /// Product ids are short, matching RetroProduct.ID.
        /// </summary>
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
        /// <summary>
        /// Every member here takes the supportID beside the signID.
        /// </summary>
        void Delete(int signID, int supportID);
        void Archive(int signID, int supportID);
        DataTable GetCategoryWeight(int supportID, int signID);
        DataTable GetLastInspectionID(int supportID, int signID, DbTransaction transaction);
        DataTable GetSign(int signID, int supportID);
        DataTable GetSigns(int supportID);
        void UnArchive(int signID, int supportID);
        void UpdateLastInspectionID(int inspectionID, int supportID, int signID, DbTransaction transaction);
        /// <summary>
        /// Callers that omit ordering and signID pass 0 and null.
        /// </summary>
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
        /// <summary>
        /// Delete and Save take a hierarchy level, but GetSignDefault does not.
        /// </summary>
        void Delete(SignDefaultHierarchy level, SignType signType, MUTCD mutcd);
        DataTable GetSignDefault(SignType signType, MUTCD mutcd);
        /// <summary>
        /// useDefaults is passed alongside the values themselves.
        /// </summary>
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
        /// <summary>
        /// Parameter names here are capitalised. Renaming them breaks any caller that uses named
        /// arguments.
        /// </summary>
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
        /// <summary>
        /// signType is a string here, while ISignDefaultDAL takes a SignType.
        /// </summary>
        DataTable GetLibraryItems(string signType, string searchString, int limitRecords);
        DataTable GetLibraryImageItems();
    }
}

namespace VELVATEC.Roadsoft.Sign.PCL.OM
{
    /// <summary>The library codes and the priorities that follow from them.</summary>
    public interface ISignLibraryItemDAL : IDAL
    {
        /// <summary>
        /// Most members are keyed by the MUTCD code string. GetMaxFunctionalCategory, GetSupportIDs
        /// and UpdateSupportPriority link codes to supports.
        /// </summary>
        int CountOfSignsUsingCode(string mutcd);
        void Delete(string mutcd);
        short GetMaxFunctionalCategory(int supportID);
        DataTable GetSignLibraryItem(string mutcd);
        DataTable GetSupportIDs(string mutcd);
        bool MutcdExists(string mutcd);
        /// <summary>
        /// The image travels as raw bytes beside the item.
        /// </summary>
        void Save(SignLibraryItem signLibraryItem, byte[] imageBytes);
        void UpdateNightPriority(string mutcd);
        void UpdateSignPriority(string mutcd);
        /// <summary>
        /// Takes a short, the type that GetMaxFunctionalCategory returns.
        /// </summary>
        void UpdateSupportPriority(int supportID, short maxFunctionalCategory);
    }

    /// <summary>The retroreflectivity management of a sign.</summary>
    public interface ISignRetroDAL : IDAL
    {
        DataTable GetSignRetro(int supportID, int signID);
        void Save(SignRetro signRetro);
    }

    /// <summary>The default values of new supports.</summary>
    public interface ISupportDefaultDAL : IDAL
    {
        DataTable GetSupportDefault();
        void Save(SupportDefault supportDefault);
    }

    /// <summary>The support record.</summary>
    public interface ISupportDetailsDAL : IDAL
    {
        DataTable GetSupportDetails(int supportID);
        void Save(SupportDetails supportDetails);
        void UpdateForNewSign(int supportID);
    }

    /// <summary>Supports.</summary>
    public interface ISupportDAL : IDAL
    {
        void ReorderSigns(int supportID);
        void Delete(int supportID);
        void Archive(int supportID);
        DataTable GetLastInspectionID(int supportID, DbTransaction transaction);
        /// <summary>
        /// This member is named GetMaxFunctionCategory, while ISignLibraryItemDAL uses
        /// GetMaxFunctionalCategory. Both names stand as they are.
        /// </summary>
        short GetMaxFunctionCategory(int supportID);
        DataTable GetSupport(int supportID);
        DataTable GetSupports(int prno);
        void UnArchive(int supportID);
        void UpdateLastInspectionID(int inspectionID, int supportID, DbTransaction transaction);
    }

    /// <summary>Work orders.</summary>
    public interface IWorkOrderDAL : IDAL
    {
        /// <summary>
        /// Create returns an int, while Save returns nothing.
        /// </summary>
        int Create(WorkOrder w);
        /// <summary>
        /// The type is fully qualified because this file does not import
        /// System.Collections.Generic.
        /// </summary>
        void CreateAssets(System.Collections.Generic.IList<WorkOrderAsset> workOrderAssets, int id, int supportID);
        void Delete(WorkOrder workOrder);
        DataTable GetActiveWorkOrders();
        DataTable GetWorkOrder(int id);
        /// <summary>
        /// Work orders are listed per support, while GetWorkOrder takes only the work order id.
        /// </summary>
        DataTable GetWorkOrders(int supportID);
        void Save(WorkOrder workOrder);
    }

    /// <summary>The supports and signs of work orders.</summary>
    public interface IWorkOrderAssetDAL : IDAL
    {
        DataTable GetPotentialWorkOrderAssets(int supportID);
        /// <summary>
        /// Assets are read for a work order and a support together.
        /// </summary>
        DataTable GetWorkOrderAssets(int workOrderID, int supportID);
    }
}
