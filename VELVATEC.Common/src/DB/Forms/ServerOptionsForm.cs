using System.Data;
using System.Windows.Forms;
using DALRINOR.Common.DB.PCL.DALUtils;

namespace VELVATEC.Common.DB
{
    /// <summary>
    /// Shows the options of a SQL Server: its version, default data, log and backup folders, and the configuration
    /// values it runs with (sys.configurations).
    /// </summary>
    public class ServerOptionsForm : DatabaseFormBase
    {
        private readonly DataGridView _Grid = new DataGridView { Dock = DockStyle.Fill, ReadOnly = true, AllowUserToAddRows = false, Height = 160 };

        public ServerOptionsForm()
            : base("Server Options", "Show Options", null, false)
        {
            AddRow("Options:", _Grid, null);
            Layout.SetColumnSpan(_Grid, 2);
            AddLog();
        }

        /// <summary>
        /// Where the base class would list databases, this form shows the options instead.
        /// </summary>
        protected override void ListDatabases() => DoAction();

        protected override void DoAction()
        {
            // Each SERVERPROPERTY value is cast to nvarchar so the columns come back as text.
            DataRow info = Inline.GetDataRow(ServerLogin,
                "SELECT CAST(SERVERPROPERTY('ProductVersion') AS nvarchar(128)) AS Version, CAST(SERVERPROPERTY('Edition') AS nvarchar(128)) AS Edition, " +
                "CAST(SERVERPROPERTY('InstanceDefaultDataPath') AS nvarchar(4000)) AS DataPath, CAST(SERVERPROPERTY('InstanceDefaultLogPath') AS nvarchar(4000)) AS LogPath, " +
                "CAST(SERVERPROPERTY('InstanceDefaultBackupPath') AS nvarchar(4000)) AS BackupPath");
            Log($"{Server}: SQL Server {info["Version"]} ({info["Edition"]}); data {info["DataPath"]}, log {info["LogPath"]}, backups {info["BackupPath"]}");
            // value_in_use is the value the server runs with, not one configured but not yet
            // applied.
            _Grid.DataSource = Inline.GetDataTable(ServerLogin, "SELECT name, value_in_use, description FROM sys.configurations ORDER BY name");
        }
    }
}
