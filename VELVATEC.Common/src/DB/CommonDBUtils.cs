using System.Data.Common;
using DALRINOR.Common.DB.PCL;
using DALRINOR.Common.DB.PCL.DALUtils;

namespace VELVATEC.Common.DB
{
    /// <summary>
    /// Schema helpers for SQL Server databases: whether a table, function or stored procedure exists, the
    /// script of one, and dropping one. Names may carry their schema ("[roadsoft].[DBVersionInfo]"); they go
    /// to the server as parameters.
    /// </summary>
    public static partial class CommonDBUtils
    {
        private const string ExistsSql = "SELECT CASE WHEN OBJECT_ID(@Name) IS NOT NULL AND OBJECTPROPERTY(OBJECT_ID(@Name), @Property) = 1 THEN 1 ELSE 0 END";

        /// <summary>Drops the procedure or function of that name; @Kind, when given, limits it to one of them.</summary>
        private const string DropSql = "DECLARE @id int = OBJECT_ID(@Name); " +
            "DECLARE @objectKind nvarchar(20) = CASE WHEN OBJECTPROPERTY(@id, 'IsProcedure') = 1 THEN N'PROCEDURE' WHEN OBJECTPROPERTY(@id, 'IsFunction') = 1 THEN N'FUNCTION' END; " +
            "IF @objectKind IS NOT NULL AND (@Kind IS NULL OR @Kind = @objectKind) BEGIN " +
            "DECLARE @sql nvarchar(max) = N'DROP ' + @objectKind + N' ' + QUOTENAME(OBJECT_SCHEMA_NAME(@id)) + N'.' + QUOTENAME(OBJECT_NAME(@id)); " +
            "EXEC (@sql); END";

        private const string ScriptSql = "SELECT OBJECT_DEFINITION(OBJECT_ID(@Name))";

        private const string HasRowsSql = "DECLARE @id int = OBJECT_ID(@Name, N'U'); DECLARE @has bit = 0; " +
            "IF @id IS NOT NULL BEGIN " +
            "DECLARE @sql nvarchar(max) = N'SELECT @has = CASE WHEN EXISTS (SELECT 1 FROM ' + QUOTENAME(OBJECT_SCHEMA_NAME(@id)) + N'.' + QUOTENAME(OBJECT_NAME(@id)) + N') THEN 1 ELSE 0 END'; " +
            "EXEC sp_executesql @sql, N'@has bit OUTPUT', @has OUTPUT; END " +
            "SELECT @has";

        private const string DropTableSql = "DECLARE @id int = OBJECT_ID(@Name, N'U'); " +
            "IF @id IS NOT NULL BEGIN " +
            "DECLARE @sql nvarchar(max) = N'DROP TABLE ' + QUOTENAME(OBJECT_SCHEMA_NAME(@id)) + N'.' + QUOTENAME(OBJECT_NAME(@id)); " +
            "EXEC (@sql); END";

        private const string FieldsSql = "SELECT STUFF((SELECT N',' + QUOTENAME(name) FROM sys.columns " +
            "WHERE object_id = OBJECT_ID(@Name) AND is_computed = 0 AND (@WithoutIdentity = 0 OR is_identity = 0) " +
            "ORDER BY column_id FOR XML PATH(''), TYPE).value('.', 'nvarchar(max)'), 1, 1, N'')";

        /// <summary>The SQL helpers (DALUtils.Inline) under the name some callers use.</summary>
        public abstract class DAL : DALRINOR.Common.DB.PCL.DALUtils.Inline
        {
        }

        public static bool TableExists(IDBConnectionProvider connectionInfo, string tableName) =>
            System.Convert.ToInt32(Inline.GetScalar(connectionInfo, ExistsSql, "@Name", tableName, "@Property", "IsUserTable")) == 1;

        public static bool ViewExists(IDBConnectionProvider connectionInfo, string viewName) =>
            System.Convert.ToInt32(Inline.GetScalar(connectionInfo, ExistsSql, "@Name", viewName, "@Property", "IsView")) == 1;

        /// <summary>Whether a temporary table ("#Name") exists for the session of this connection.</summary>
        public static bool TempTableExists(this DbConnection connection, string tableName) =>
            Inline.GetScalar(connection, "SELECT OBJECT_ID(N'tempdb..' + @Name, N'U')", "@Name", tableName) is int;

        /// <summary>Whether the table holds any row; false when there is no such table.</summary>
        public static bool TableHasRows(string tableName, IDBConnectionProvider connectionInfo) =>
            System.Convert.ToBoolean(Inline.GetScalar(connectionInfo, HasRowsSql, "@Name", tableName));

        public static bool TableHasRows(string tableName, DbTransaction transaction) =>
            System.Convert.ToBoolean(Inline.GetScalar(transaction, HasRowsSql, "@Name", tableName));

        /// <summary>Drops the table when it exists.</summary>
        public static void DropTable(DbTransaction transaction, string tableName) =>
            Inline.ExecuteNonQuery(transaction, DropTableSql, "@Name", tableName);

        /// <summary>
        /// The table's columns as a list for INSERT ... SELECT: "[ID],[Guid],[A]" in column order, computed columns
        /// left out; withoutIdentity also leaves out the identity column (for an insert without IDENTITY_INSERT).
        /// </summary>
        public static string GetCSVTableFields(DbTransaction transaction, string tableName, bool withoutIdentity = false) =>
            Inline.GetScalar(transaction, FieldsSql, "@Name", tableName, "@WithoutIdentity", withoutIdentity) as string ?? string.Empty;

        public static bool TableExists(DbTransaction transaction, string tableName) => Exists(transaction, tableName, "IsUserTable");

        /// <summary>Asks on the command's connection and transaction; the command itself is left as it is.</summary>
        public static bool TableExists(DbCommand command, string tableName) => Exists(command, tableName, "IsUserTable");

        public static bool FunctionExists(DbTransaction transaction, string functionName) => Exists(transaction, functionName, "IsFunction");

        public static bool FunctionExists(DbCommand command, string functionName) => Exists(command, functionName, "IsFunction");

        public static bool StoredProcedureExists(DbTransaction transaction, string procedureName) => Exists(transaction, procedureName, "IsProcedure");

        public static bool StoredProcedureExists(DbCommand command, string procedureName) => Exists(command, procedureName, "IsProcedure");

        public static void DropFunction(DbTransaction transaction, string functionName) =>
            Inline.ExecuteNonQuery(transaction, DropSql, "@Name", functionName, "@Kind", "FUNCTION");

        /// <summary>
        /// Drops a stored procedure; a function's name drops the function (DBVersionInfo hands the GetMinAppVersion
        /// function here when it is outdated, so that it is created anew).
        /// </summary>
        public static void DropStoredProcedure(IDBConnectionProvider connectionInfo, string procedureName) =>
            Inline.ExecuteNonQuery(connectionInfo, DropSql, "@Name", procedureName, "@Kind", System.DBNull.Value);

        /// <summary>The CREATE script of a stored procedure; empty when there is none.</summary>
        public static string GetProcedureScript(IDBConnectionProvider connectionInfo, string procedureName) => Script(connectionInfo, procedureName);

        /// <summary>The CREATE script of a function; empty when there is none.</summary>
        public static string GetFunctionScript(IDBConnectionProvider connectionInfo, string functionName) => Script(connectionInfo, functionName);

        private static string Script(IDBConnectionProvider connectionInfo, string name) =>
            Inline.GetScalar(connectionInfo, ScriptSql, "@Name", name) as string ?? string.Empty;

        private static bool Exists(DbTransaction transaction, string name, string property) =>
            System.Convert.ToInt32(Inline.GetScalar(transaction, ExistsSql, "@Name", name, "@Property", property)) == 1;

        private static bool Exists(DbCommand command, string name, string property)
        {
            using (DbCommand ask = command.Connection.CreateCommand())
            {
                ask.Transaction = command.Transaction;
                ask.CommandText = ExistsSql;
                AddParameter(ask, "@Name", name);
                AddParameter(ask, "@Property", property);
                return System.Convert.ToInt32(ask.ExecuteScalar()) == 1;
            }
        }

        private static void AddParameter(DbCommand command, string name, object value)
        {
            DbParameter parameter = command.CreateParameter();
            parameter.ParameterName = name;
            parameter.Value = value;
            command.Parameters.Add(parameter);
        }
    }
}
