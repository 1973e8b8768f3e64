using System.Data;
using DALRINOR.Common.DB;
using DALRINOR.Common.DB.PCL;
using DALRINOR.Entity.Storage;

namespace VELVATEC.Roadsoft.Guardrail
{
    using VELVATEC.Roadsoft.Guardrail.OM;

    /// <summary>
    /// Reads and writes the four generic fields attached to one guardrail.
    /// </summary>
    public class GenericFieldsDAL : DALBase, IGenericFieldsDAL
    {
        public GenericFieldsDAL(IDBConnectionProvider connectionProvider)
            : base(connectionProvider) { }

        #region Methods

        /// <summary>
        /// retrieves all generic fields for a given guardrail
        /// </summary>
        /// <param name="grailID">the id of the guardrail</param>
        /// <returns>the data</returns>
        public DataTable GetGenericFields(int grailID)
        {
            return Common.DB.DALUtils.Procs.GetDataTable(ConnectionProvider, true, "GRAILGenericFields_Get",
                "@GrailID", grailID);
        }

        #region Save

        /// <summary>
        /// save the generic fields of a guardrail
        /// </summary>
        /// <param name="guardrailID">the id of the guardrail</param>
        /// <param name="generics">the generic fields to save</param>
        public void Save(int guardrailID, GenericFields generics)
        {
            // Only the lookup IDs are sent, so each of Generic1 to Generic4 must be set; a null
            // one throws before the procedure runs.
            object[] parmArray = new object[] 
            { 
                "@GrailID", guardrailID,
                "@Generic1", generics.Generic1.ID,
                "@Generic2", generics.Generic2.ID,
                "@Generic3", generics.Generic3.ID,
                "@Generic4", generics.Generic4.ID,
            };

            // execute our sproc
            Common.DB.DALUtils.Procs.ExecuteNonQuery(ConnectionProvider, "dbo.GRAILGenericFields_Save", parmArray);
        }

        #endregion

        #endregion
    }
}
