using System.Data.Common;
using DALRINOR.Common.DB.PCL.DALUtils;

namespace VELVATEC.Common.DB
{
    public static partial class CommonDBUtils
    {
        /// <summary>Drops the stored procedure (or function) of that name in the transaction, when it exists.</summary>
        public static void DropStoredProcedure(this DbTransaction transaction, string procedureName) =>
            Inline.ExecuteNonQuery(transaction, DropSql, "@Name", procedureName, "@Kind", System.DBNull.Value);
    }
}
