using DALRINOR.Common.DB.PCL;

namespace VELVATEC.Roadsoft.Sign.PCL.OM
{
    /// <summary>
    /// The sign module's data access, one part per table family.
    /// </summary>
    public interface ISignOMDataAccessLayer : IDAL
    {
        /// <summary>
        /// There is one property per table family. The Retro classes call members of these names
        /// through DAL.OMDAL, for example DAL.OMDAL.RetroProduct, so renaming a property breaks
        /// those calls.
        /// </summary>
        ICrewListDAL CrewList { get; }
        IInspectionDAL Inspection { get; }
        IMaintenanceDAL Maintenance { get; }
        IMUTCDDAL MUTCD { get; }
        IRetroBlanketGroupDAL RetroBlanketGroup { get; }
        IRetroControlGroupDAL RetroControlGroup { get; }
        IRetroMeasurementDAL RetroMeasurement { get; }
        IRetroProductDAL RetroProduct { get; }
        IRetroVisualDAL RetroVisual { get; }
        ISignDAL Sign { get; }
        ISignConditionDAL SignCondition { get; }
        ISignDefaultDAL SignDefault { get; }
        ISignDetailsDAL SignDetails { get; }
        ISignLibraryDAL SignLibrary { get; }
        ISignLibraryItemDAL SignLibraryItem { get; }
        ISignRetroDAL SignRetro { get; }
        ISupportDAL Support { get; }
        ISupportDefaultDAL SupportDefault { get; }
        ISupportDetailsDAL SupportDetails { get; }
        IWorkOrderDAL WorkOrder { get; }
        IWorkOrderAssetDAL WorkOrderAsset { get; }
    }
}
