using DALRINOR.Common.DB.PCL;

namespace VELVATEC.Roadsoft.Guardrail.OM
{
    /// <summary>
    /// Groups the data access of every guardrail entity behind one connection provider.
    /// </summary>
    public interface IGuardrailOMDataAccessLayer : IDAL
    {
        IBeamDAL Beam { get; }
        IPostDAL Post { get; }
        IBlockDAL Block { get; }
        ICrewListDAL CrewList { get; }
        IGenericFieldsDAL GenericFields { get; }
        IGuardrailDAL Guardrail { get; }
        IGuardrailLocationDAL GuardrailLocation { get; }
        IInspectionDAL Inspection { get; }
        IMaintenanceDAL Maintenance { get; }
        IMaterialDAL Material { get; }
        IWorkOrderDAL WorkOrder { get; }

        /// <summary>
        /// Whether the data comes from a mobile store rather than the main database.
        /// </summary>
        bool IsMobile { get; }
    }
}
