using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Windows.Forms;
using DALRINOR.Common.DB.PCL.DALUtils;
using DALRINOR.Entity.Storage.TSQL;

namespace VELVATEC.Common.DB
{
    /// <summary>
    /// Restores a backup file (on the server) into a database, after the program's plugin accepts the backup's
    /// description. The files of the restored database go to the server's default data and log folders. On success
    /// the given connection holds the server, database and login of the restored database.
    /// </summary>
    public class DatabaseRestoreForm : DatabaseFormBase
    {
        private readonly SqlDBConnectionInfo _ConnectionInfo;
        private readonly DBBackupRestorePlugin _Plugin;
        private readonly bool _AllowReplace;
        private readonly TextBox _FileBox = new TextBox { Dock = DockStyle.Fill };

        /// <param name="allowReplace">Whether the restore may overwrite a database of that name.</param>
        public DatabaseRestoreForm(SqlDBConnectionInfo connectionInfo, DBBackupRestorePlugin plugin, bool allowReplace)
            : base("Restore Database", "Restore", null)
        {
            _ConnectionInfo = connectionInfo;
            _Plugin = plugin;
            _AllowReplace = allowReplace;
            AddRow("Backup file (on the server):", _FileBox, null);
            AddLog();
            DatabaseName = plugin.DefaultDatabaseName;
        }

        protected override void DoAction()
        {
            SqlDBConnectionInfo db = DatabaseLogin;
            SqlServerConnectionInfo server = ServerLogin;
            string file = _FileBox.Text.Trim();

            // HEADERONLY only reads the backup's header. Without a header row the plugin still
            // decides, on an empty description.
            DataRow header = Inline.GetDataRow(server, "RESTORE HEADERONLY FROM DISK = @File", "@File", file);
            string description = header == null ? string.Empty : header["BackupDescription"].ToString();
            // Nothing is restored when the plugin refuses.
            if (!_Plugin.BackupOkToRestore(description, this))
            {
                Log("The restore was cancelled.");
                return;
            }

            var args = new List<object> { "@Database", db.Database, "@File", file };
            // RECOVERY brings the database online. Without REPLACE the server refuses to restore
            // over an existing database.
            string sql = "RESTORE DATABASE @Database FROM DISK = @File WITH RECOVERY";
            if (_AllowReplace)
            {
                sql += ", REPLACE";
            }

            DataRow folders = Inline.GetDataRow(server, "SELECT CAST(SERVERPROPERTY('InstanceDefaultDataPath') AS nvarchar(4000)) AS DataPath, CAST(SERVERPROPERTY('InstanceDefaultLogPath') AS nvarchar(4000)) AS LogPath");
            // The MOVE clauses are added only when the server reports a default data folder;
            // otherwise each file goes back to the path the backup recorded.
            if (folders != null && !(folders["DataPath"] is System.DBNull))
            {
                int i = 0;
                foreach (DataRow file1 in Inline.GetDataTable(server, "RESTORE FILELISTONLY FROM DISK = @File", "@File", file).Rows)
                {
                    // Only type "L" is a log file; every other file goes to the data folder as
                    // .mdf.
                    bool isLog = file1["Type"].ToString() == "L";
                    string folder = (isLog ? folders["LogPath"] : folders["DataPath"]).ToString();
                    // For example, database Roads with logical file Roads_log becomes
                    // <LogPath>\Roads_Roads_log.ldf. The prefix keeps a restore under a new name
                    // from reusing the original's files.
                    string target = Path.Combine(folder, db.Database + "_" + file1["LogicalName"] + (isLog ? ".ldf" : ".mdf"));
                    // Each file gets its own numbered parameter pair: @Logical0/@Physical0,
                    // @Logical1/@Physical1, and so on.
                    sql += $", MOVE @Logical{i} TO @Physical{i}";
                    args.AddRange(new object[] { "@Logical" + i, file1["LogicalName"].ToString(), "@Physical" + i, target });
                    i++;
                }
            }

            Inline.ExecuteNonQuery(server, sql, 0, args.ToArray());
            Log($"{file} was restored into {db.Database}.");

            // The caller's connection changes only after the restore returned without error.
            _ConnectionInfo.Server = db.Server;
            _ConnectionInfo.Database = db.Database;
            _ConnectionInfo.CopyCredentials(db);
            DialogResult = DialogResult.OK;
        }
    }
}
