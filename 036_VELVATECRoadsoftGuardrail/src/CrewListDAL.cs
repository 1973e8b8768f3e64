/*
 * Returns crew lists as DataTables. One parameterless stored procedure serves inspections and
 * another serves maintenance, each run through DALUtils with the connection provider given to the
 * constructor.
 */
using DALRINOR.Common.DB;
using DALRINOR.Common.DB.PCL;
using DALRINOR.Entity.Storage;
using System.Data;

namespace VELVATEC.Roadsoft.Guardrail
{
    using VELVATEC.Roadsoft.Guardrail.OM;

    public class CrewListDAL : DALBase, ICrewListDAL
    {
        public CrewListDAL(IDBConnectionProvider connectionProvider)
            : base(connectionProvider) { }

        #region Methods

        public DataTable GetInspectionCrewByMaxDate()
        {
            return Common.DB.DALUtils.Procs.GetDataTable(ConnectionProvider, true, "GRAILInspection_ListCrew");
        }

        public DataTable GetMaintenanceCrewByMaxDate()
        {
            return Common.DB.DALUtils.Procs.GetDataTable(ConnectionProvider, true, "GRAILMaintenance_ListCrew");
        }

        #endregion
    }
}
