using System.Data;
using DALRINOR.Common.DB.PCL;
using VELVATEC.Roadsoft.Sign.PCL.OM;

namespace VELVATEC.Roadsoft.Sign
{
    using VELVATEC.Common.DB.DALUtils;

    /// <summary>
    /// Asset Sign DAL
    /// </summary>
    class SuppGenericFieldsDAL : DALBase, ISuppGenericFieldsDAL
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SuppGenericFieldsDAL"/> class.
        /// </summary>
        /// <param name="connectionProvider"> Database connection provider </param>
        public SuppGenericFieldsDAL(IDBConnectionProvider connectionProvider)
            : base(connectionProvider)
        {
        }

        /// <summary>
        /// Returns generic fields
        /// </summary>
        /// <param name="SupportID">Support ID</param>
        /// <returns></returns>
        public DataTable GetGenericFields(int SupportID)
        {
            // Only the support ID is passed here, unlike the sign lookup, which also takes a sign
            // ID.
            return Procs.GetDataTable(this.ConnectionProvider, true, "SIGN_SuppGenericFields_Get",
                "@SupportID", SupportID);
        }

        /// <summary>
        /// saves sign generic values
        /// </summary>
        /// <param name="SuppGenerics">Support generic value container object</param>
        public void Save(SuppGenericFields SuppGenerics)
        {
            // Name and value pairs in order; there is no sign ID here, only the support ID and the
            // four generic field IDs.
            var inParams = new object[]
                               {
                                   "@SupportID",SuppGenerics.SupportID,
                                   "@Generic1",SuppGenerics.Generic1.ID,
                                   "@Generic2",SuppGenerics.Generic2.ID,
                                   "@Generic3",SuppGenerics.Generic3.ID,
                                   "@Generic4",SuppGenerics.Generic4.ID,
                               };

            // Writes the four support generic values through the save procedure; nothing is
            // returned to the caller.
            Procs.ExecuteNonQuery(this.ConnectionProvider, "dbo.SIGN_SuppGenericFields_Save", inParams);
        }
    }
}
