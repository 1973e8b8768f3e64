/*
 * Fetches crash location rows as DataTables through two stored procedures: one returns all crashes
 * on a PR number, with animal crashes included or left out by a flag, and the other returns a
 * single crash ID. Both use the connection provider given to the constructor.
 */
using System.Data;
using System.Data.SqlTypes;
using DALRINOR.Common.DB.PCL;
using VELVATEC.Roadsoft.Crash.OM;
using VELVATEC.Roadsoft.Shared.Utils;
using VELVATEC.Common.DB;

namespace VELVATEC.Roadsoft.Crash
{
	public class CrashLocationDAL : DALBase, ICrashLocationDAL
	{
		public CrashLocationDAL(IDBConnectionProvider connectionProvider) : base(connectionProvider) {}

		public DataTable GetCrashLocationsOnPR(int prno, bool includeAnimalCrashes)
		{
			return DALUtils.Procs.GetDataTable(ConnectionProvider, true, "CRASH_GetCrashLocationsOnPR"
				,"@PRNo", prno
				,"@IncludeAnimalCrashes", includeAnimalCrashes
			);
		}

        public DataTable GetCrashLocation(int crashID)
        {
            return DALUtils.Procs.GetDataTable(ConnectionProvider, true, "CRASH_GetCrashLocation",
				"@CrashID", crashID);
        }
    }
}
