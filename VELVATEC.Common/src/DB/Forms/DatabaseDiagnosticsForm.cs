using System.Data;
using DALRINOR.Common.DB.PCL.DALUtils;
using DALRINOR.Entity.Storage.TSQL;

namespace VELVATEC.Common.DB
{
    /// <summary>
    /// Checks the program's own database: the server's version, the database's state and files, and a consistency
    /// check (DBCC CHECKDB). It starts from the program's login and, once the check ran, hands any change of server,
    /// database or login back to it.
    /// </summary>
    public class DatabaseDiagnosticsForm : DatabaseFormBase
    {
        private readonly SqlServerConnectionInfo _ConnectionInfo;

        public DatabaseDiagnosticsForm(SqlServerConnectionInfo connectionInfo)
            : base("Database Diagnostics", "Run Diagnostics", null)
        {
            _ConnectionInfo = connectionInfo;
            AddLog();
            SetLogin(connectionInfo);
        }

        protected override void DoAction()
        {
            SqlDBConnectionInfo db = DatabaseLogin;
            SqlServerConnectionInfo server = ServerLogin;
            Log(Inline.GetScalar(server, "SELECT @@VERSION").ToString());
            DataRow state = Inline.GetDataRow(server,
                "SELECT state_desc, recovery_model_desc, compatibility_level FROM sys.databases WHERE name = @Database", "@Database", db.Database);
            if (state == null)
            {
                Log($"There is no database {db.Database} on {db.Server}.");
                return;
            }

            Log($"{db.Database}: {state["state_desc"]}, recovery {state["recovery_model_desc"]}, compatibility level {state["compatibility_level"]}");
            foreach (DataRow file in Inline.GetDataTable(db, "SELECT name, type_desc, size / 128 AS SizeMB, physical_name FROM sys.database_files").Rows)
            {
                Log($"  {file["name"]} ({file["type_desc"]}): {file["SizeMB"]} MB, {file["physical_name"]}");
            }

            Inline.ExecuteNonQuery(server, "DECLARE @sql nvarchar(max) = N'DBCC CHECKDB (' + QUOTENAME(@Database) + N') WITH NO_INFOMSGS'; EXEC (@sql);", 0, "@Database", db.Database);
            Log("DBCC CHECKDB found no errors.");

            _ConnectionInfo.Server = db.Server;
            _ConnectionInfo.Database = db.Database;
            _ConnectionInfo.CopyCredentials(db);
        }
    }
}
