using System.Data;
using System.Data.Common;
using DALRINOR.Common.DB.PCL;

namespace VELVATEC.Common.DB.DALUtils
{
    /// <summary>
    /// Stored procedures run by name through DAL, as the traffic-count module calls them.
    /// </summary>
    public static partial class DAL
    {
        /// <summary>The shape a procedure's results are read into; both give every result set as a table of the data set.</summary>
        public enum StoredProcedureReturnType
        {
            DataSet,
            TableArray
        }

        /// <summary>The rows the stored procedure returns; args are name/value pairs.</summary>
        public static DataTable GetDataTable(IDBConnectionProvider provider, string procedureName, params object[] args) =>
            Procs.GetDataTable(provider, procedureName, args);

        /// <summary>Every result set of the stored procedure, in order (Table, Table1, ...); args are name/value pairs.</summary>
        public static DataSet GetDataSet(IDBConnectionProvider provider, string procedureName, StoredProcedureReturnType returnType, params object[] args) =>
            GetDataSet(provider, procedureName, returnType, DALRINOR.Common.DB.PCL.DALUtils.Inline.DefaultTimeout, args);

        /// <summary>
        /// As above, with the command timeout in seconds (no file tells what this number is; read as the timeout).
        /// </summary>
        public static DataSet GetDataSet(IDBConnectionProvider provider, string procedureName, StoredProcedureReturnType returnType, int timeout, params object[] args)
        {
            using (DbConnection connection = provider.CreateConnection())
            using (DbDataReader reader = Procs.GetDataReader(connection, procedureName, timeout, args))
            {
                var set = new DataSet();
                while (!reader.IsClosed)
                {
                    var table = new DataTable(set.Tables.Count == 0 ? "Table" : "Table" + set.Tables.Count);
                    table.Load(reader);
                    set.Tables.Add(table);
                }

                return set;
            }
        }
    }
}
