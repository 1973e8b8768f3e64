using DALRINOR.Common.DB.PCL;

using VELVATEC.Roadsoft.TrafficSignal.OM;
using System.Data.SqlClient;
using VELVATEC.Common.DB.DALUtils;
using System.Data;

namespace VELVATEC.Roadsoft.TrafficSignal
{
    /// <summary>
    /// Data access for inspection crew lookups, run through stored procedures on the connection
    /// supplied by the caller.
    /// </summary>
    public class CrewListDAL : DALBase, ICrewListDAL
    {
        #region  ---- Constructors ----

        /// <summary>
        /// The connection provider is held by the base class and used for every call this class
        /// makes.
        /// </summary>
        public CrewListDAL(IDBConnectionProvider connectionProvider)
            : base(connectionProvider)
        {
        }

        #endregion

        /// <summary>
        /// Gets the record in the Signal_Inspection table with the most recent date.  
        /// It is assuemd to be the latest inspection crew.
        /// </summary>
        /// <returns></returns>
        public DataTable GetInspectionCrewByMaxDate()
        {
            // return the record with the latest date.
            return Procs.GetDataTable(this.ConnectionProvider, AlwaysUseFullDB: true,
                         storedProcName: "SIGNAL_Inspection_ListCrew");
        }
    }
}
