/*
 * Deletes a guardrail and reads location data, either for one guardrail by its ID or for those
 * matching a @PRNo value. Each method is one stored procedure call, and each DataTable is returned
 * unchanged.
 */
using System.Data;
using DALRINOR.Common.DB;
using DALRINOR.Common.DB.PCL;
using DALRINOR.Entity.Storage;

namespace VELVATEC.Roadsoft.Guardrail
{
    using VELVATEC.Roadsoft.Guardrail.OM;

    public class GuardrailLocationDAL : DALBase, IGuardrailLocationDAL
    {
        public GuardrailLocationDAL(IDBConnectionProvider connectionProvider)
            : base(connectionProvider) { }

        #region Methods

        /// <summary>
        /// Only the guardrail ID is sent, and this method does nothing besides that one call.
        /// </summary>
        public void Delete(int grailID)
        {
            // execute our sproc
            Common.DB.DALUtils.Procs.ExecuteNonQuery(ConnectionProvider, false, "GRAIL_Delete",
                "@GrailID", grailID);
        }

        public DataTable GetGuardrailLocationsOnPR(int prno)
        {
            return Common.DB.DALUtils.Procs.GetDataTable(ConnectionProvider, true, "GRAIL_GetGuardrailLocationsOnPR",
                "@PRNo", prno);
        }

        /// <summary>
        /// retrieves a guardrail location
        /// </summary>
        /// <param name="grailID">the id of the guardrail</param>
        /// <returns>the data</returns>
        public DataTable GetGuardrailLocation(int grailID)
        {
            return Common.DB.DALUtils.Procs.GetDataTable(ConnectionProvider, true, "GRAIL_GetGuardrailLocation",
                "@GrailID", grailID);
        }
        #endregion
    }
}
