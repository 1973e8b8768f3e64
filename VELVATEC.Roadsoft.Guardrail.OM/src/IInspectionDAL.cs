using System.Data;
using DALRINOR.Entity.Core;

namespace VELVATEC.Roadsoft.Guardrail.OM
{
    /// <summary>
    /// Data access of a guardrail's inspections.
    /// </summary>
    public interface IInspectionDAL : IAssetActivityDAL<Inspection>
    {
        /// <summary>
        /// Returns raw rows. Inspection.GetInspection instead picks from the typed list that
        /// LoadActivities gives.
        /// </summary>
        DataTable GetInspection(int id, int grailID);

        DataTable GetInspections(int grailID);

        void Save(Inspection inspection);

        void Delete(Inspection inspection);

        void Create(Inspection inspection);
    }
}
