/*
 * Reads a single boolean flag column from an entity's own row. LDCDataCycleState.IsNew calls IsNew
 * here.
 */
using DALRINOR.Common.Extensions.PCL;
using DALRINOR.Common.DB.PCL;

namespace DALRINOR.Roadsoft.Shared.PCL.EntityMirroring
{
    internal static class LDCDBSetExtensions
    {
        private static bool SelectColumn(this  IDBSet dbSet, string column, IEntityModel baseModel)
        {
            // The table comes from the set's TableKey, and the row is matched by the model's ID
            // bound to @ID.
            string sql = "SELECT " + column + " FROM " + dbSet.EntityInitializer.TableKey + " WHERE ID=@ID";

            // The scalar result goes through ToBool.
            return DALUtils.Inline.GetScalar(dbSet.DBContext.ConnectionProvider, sql, "@ID", baseModel.ID).ToBool();
        }

        public static bool IsUpdated(this IDBSet dbSet, IEntityModel baseModel)
        {
            return dbSet.SelectColumn("IsUpdated", baseModel);
        }

        public static bool IsNew(this IDBSet dbSet, IEntityModel baseModel)
        {
            return dbSet.SelectColumn("IsNew", baseModel);
        }
    }
}
