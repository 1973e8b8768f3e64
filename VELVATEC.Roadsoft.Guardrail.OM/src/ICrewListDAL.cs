using System.Data;

namespace VELVATEC.Roadsoft.Guardrail.OM
{
    /// <summary>
    /// Data access of the inspection and maintenance crews.
    /// </summary>
    public interface ICrewListDAL
    {
        DataTable GetInspectionCrewByMaxDate();

        DataTable GetMaintenanceCrewByMaxDate();
    }
}
