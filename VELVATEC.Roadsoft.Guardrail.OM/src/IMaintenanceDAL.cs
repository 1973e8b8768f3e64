using System.Data;
using DALRINOR.Entity.Core;

namespace VELVATEC.Roadsoft.Guardrail.OM
{
    /// <summary>
    /// Data access of a guardrail's maintenance records.
    /// </summary>
    public interface IMaintenanceDAL : IAssetActivityDAL<Maintenance>
    {
        DataTable GetMaintenance(int id, int grailID);

        DataTable GetMaintenanceList(int grailID);

        void Save(Maintenance maint);

        void Delete(Maintenance maintenance);

        void Create(Maintenance maintenance);
    }
}
