using System.Windows.Forms;
using DALRINOR.Common.DB.PCL.DALUtils;
using DALRINOR.Entity.Storage.TSQL;

namespace VELVATEC.Common.DB
{
    /// <summary>
    /// Backs up one of the program's databases to a file on the server, named and described by the program's plugin.
    /// A file name without folder goes to the server's default backup folder.
    /// </summary>
    public class DatabaseBackupForm : DatabaseFormBase
    {
        private readonly DBBackupRestorePlugin _Plugin;
        private readonly TextBox _FileBox = new TextBox { Dock = DockStyle.Fill };

        public DatabaseBackupForm(DBBackupRestorePlugin plugin)
            : base("Backup Database", "Backup", plugin.IsValidDB)
        {
            _Plugin = plugin;
            AddRow("Backup file (on the server):", _FileBox, null);
            AddLog();
        }

        protected override void DoAction()
        {
            SqlDBConnectionInfo db = DatabaseLogin;
            if (string.IsNullOrEmpty(_FileBox.Text.Trim()))
            {
                _FileBox.Text = _Plugin.DefaultBackupFilename(db);
            }

            Inline.ExecuteNonQuery(ServerLogin,
                "BACKUP DATABASE @Database TO DISK = @File WITH INIT, NAME = @Name, DESCRIPTION = @Description", 0,
                "@Database", db.Database, "@File", _FileBox.Text.Trim(), "@Name", _Plugin.BackupName(db), "@Description", _Plugin.DatabaseDescription(db));
            Log($"{db.Database} was backed up to {_FileBox.Text.Trim()}.");
        }
    }
}
