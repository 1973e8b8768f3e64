using System.Data;
using System.Windows.Forms;
using DALRINOR.Common.DB.PCL;
using DALRINOR.Common.DB.PCL.DALUtils;

namespace VELVATEC.Common.DB
{
    public static partial class CommonDBUtils
    {
        private const string UserTablesSql = "SELECT QUOTENAME(SCHEMA_NAME(schema_id)) + N'.' + QUOTENAME(name) FROM sys.tables WHERE is_ms_shipped = 0";

        /// <summary>
        /// Rebuilds every index of each user table of the database (after a bulk load); the host form
        /// shows the wait cursor meanwhile.
        /// </summary>
        public static void RebuildDatabaseIndexes(IDBConnectionProvider connectionInfo, Control hostForm)
        {
            Cursor previous = hostForm == null ? null : hostForm.Cursor;
            if (hostForm != null) hostForm.Cursor = Cursors.WaitCursor;
            try
            {
                using (DataTable tables = Inline.GetDataTable(connectionInfo, UserTablesSql))
                {
                    foreach (DataRow row in tables.Rows)
                    {
                        // The name comes from sys.tables, quoted; ALTER INDEX takes no parameter for it.
                        Inline.ExecuteNonQuery(connectionInfo, "ALTER INDEX ALL ON " + (string)row[0] + " REBUILD", 0);
                    }
                }
            }
            finally
            {
                if (hostForm != null) hostForm.Cursor = previous;
            }
        }
    }
}
