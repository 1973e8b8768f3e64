/*
 * Reads crew and work-authorization lookup data. Each public method runs one parameterless stored
 * procedure through Procs.GetDataTable on the inherited ConnectionProvider and returns the
 * resulting DataTable unchanged.
 */
#region

using System.Data;
using DALRINOR.Common.DB.PCL;
using VELVATEC.Common.DB.DALUtils;
using VELVATEC.Roadsoft.Sign.PCL.OM;

#endregion

namespace VELVATEC.Roadsoft.Sign
{
    public class CrewListDAL : DALBase, ICrewListDAL
    {
        public CrewListDAL(IDBConnectionProvider connectionProvider)
            : base(connectionProvider)
        {
        }

        public DataTable GetWorkAuthorizationListByMaxDate()
        {
            return Procs.GetDataTable(ConnectionProvider, true, "SIGN_Maint_Get_WorkAuthorizationByMaxDate");
        }

        public DataTable GetInspectionCrewByMaxDate()
        {
            // Inspection crews and maintenance crews come from separate procedures, and the
            // callers choose between them.
            return Procs.GetDataTable(ConnectionProvider, true, "SIGN_Inspection_Get_CrewByMaxDate");
        }

        public DataTable GetMaintenanceCrewByMaxDate()
        {
            return Procs.GetDataTable(ConnectionProvider, true, "SIGN_Maint_Get_CrewByMaxDate");
        }
    }
}
