using DALRINOR.Common.DB.PCL;
using System.Data;
using VELVATEC.Roadsoft.Sign.PCL.OM;

namespace VELVATEC.Roadsoft.Sign
{
    using VELVATEC.Common.DB.DALUtils;

    /// <summary>
    /// Asset Sign DAL
    /// </summary>
    class SignGenericFieldsDAL : DALBase, ISignGenericFieldsDAL
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SignGenericFieldsDAL"/> class.
        /// </summary>
        /// <param name="connectionProvider"> Database connection provider </param>
        public SignGenericFieldsDAL(IDBConnectionProvider connectionProvider)
            : base(connectionProvider)
        {
        }

        /// <summary>
        /// Returns generic fields
        /// </summary>
        /// <param name="SignID">Sign ID</param>
        /// <param name="SupportID">Support ID</param>
        /// <returns></returns>
        public DataTable GetGenericFields(int SignID, int SupportID)
        {
            // Runs the get procedure with both IDs and returns its rows as a table; the true
            // argument is passed through to the helper unchanged.
            return Procs.GetDataTable(this.ConnectionProvider, true, "SIGN_GenericFields_Get",
                "@SignID", SignID, "@SupportID", SupportID);
        }

        /// <summary>
        /// saves sign generic values
        /// </summary>
        /// <param name="SignGenerics">Sign generic value container object</param>
        public void Save(SignGenericFields SignGenerics)
        {
            // Parameters alternate name then value, so each name must stay directly before its
            // value. Each generic field is saved by its ID, so Generic1 to Generic4 must all be
            // set before saving.
            var inParams = new object[]
                               {
                                   "@SignID", SignGenerics.SignID,
                                   "@SupportID",SignGenerics.SupportID,
                                   "@Generic1",SignGenerics.Generic1.ID,
                                   "@Generic2",SignGenerics.Generic2.ID,
                                   "@Generic3",SignGenerics.Generic3.ID,
                                   "@Generic4",SignGenerics.Generic4.ID,
                               };

            // Calls the save procedure with the sign and support IDs and the four generic IDs, and
            // returns nothing.
            Procs.ExecuteNonQuery(this.ConnectionProvider, "dbo.SIGN_GenericFields_Save", inParams);
        }
    }
}
