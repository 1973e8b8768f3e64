/*
 * Lazily creates and caches shared objects. These are the SQL connection info built from saved
 * settings, a server-level copy of its credentials, the local app data folder, the backup/restore
 * plugin, and the release version. Edits to the cached connection info are written back into
 * settings, and Program's settings handler then saves them after a delay.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DALRINOR.Entity.Storage.TSQL;
using System.ComponentModel;
using DALRINOR.Common.PCL;
using DALRINOR.Common.PCL.Security;
using DALRINOR.Common.Extensions;

namespace VELVATEC.Roadsoft.DBManager
{
	static class Utils
	{
		private static SqlDBConnectionInfo _MasterConnectionInfo;
		public static SqlDBConnectionInfo ConnectionInfo
		{
			get
			{
				if (_MasterConnectionInfo == null)
				{
					// The stored password is encrypted with the username as an input, so it is
					// decrypted here with the same username.
					_MasterConnectionInfo = new SqlDBConnectionInfo(Properties.Settings.Default.Server, Properties.Settings.Default.Database, Properties.Settings.Default.User,
																	Security.ReversableDecrypt(Properties.Settings.Default.User, Properties.Settings.Default.UserPassword));

					// An empty or null username selects Windows authentication instead of SQL
					// credentials.
					_MasterConnectionInfo.UseWindowsAuthentication = string.IsNullOrEmpty(_MasterConnectionInfo.Username);

					// save changes to server, database, username, and password (not wantonly from all propertychanged events)
					_MasterConnectionInfo.PropertyChanged += _MasterConnectionInfo_PropertyChanged;
				}

				return _MasterConnectionInfo;
			}
		}

		public static SqlServerConnectionInfo ServerConnectionInfo
		{
			// Returns a new instance on every access, built from the server name only, with the
			// credentials copied over. Changes to it are not written to settings, because it has
			// no PropertyChanged subscription.
			get { var connInf = new SqlServerConnectionInfo(ConnectionInfo.Server); connInf.CopyCredentials(ConnectionInfo); return connInf; }
		}

		/// <summary>
		/// Any property change on the connection info re-syncs server, database, user and password
		/// into settings. Each value is compared first, because every assignment raises the
		/// settings PropertyChanged event and schedules a save.
		/// </summary>
		static void _MasterConnectionInfo_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			if (Properties.Settings.Default.Server != _MasterConnectionInfo.Server)
			{
				Properties.Settings.Default.Server = _MasterConnectionInfo.Server;
			}
			if (Properties.Settings.Default.Database != _MasterConnectionInfo.Database)
			{
				Properties.Settings.Default.Database = _MasterConnectionInfo.Database;
			}
			if (Properties.Settings.Default.User != _MasterConnectionInfo.Username)
			{
				Properties.Settings.Default.User = _MasterConnectionInfo.Username;
			}

			// Without a username the stored password becomes empty, which matches the Windows
			// authentication case in ConnectionInfo.
			string encryptedUserPassword = string.Empty;
			if (!string.IsNullOrEmpty(Properties.Settings.Default.User))
			{
				encryptedUserPassword = Security.ReversableEncrypt(Properties.Settings.Default.User, _MasterConnectionInfo.Password);
			}

			if (Properties.Settings.Default.UserPassword != encryptedUserPassword)
			{
				Properties.Settings.Default.UserPassword = encryptedUserPassword;
			}
		}

        /// <summary>
        /// Utility function to obtain and cache the local app data path with the executable's app name appended
        /// </summary>
        private static string _LocalAppDataPath;
        public static string LocalAppDataPath
        {
            get
            {
                // Computed on first access, and the directory is created then too, so callers can
                // write files into it right away.
                if (string.IsNullOrEmpty(_LocalAppDataPath))
                {
                    string localAppData = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);

                    string company = "VELVATEC";
                    string progName = "DBManager";

                    // Ends in a separator, so callers append a file name directly, as in
                    // LocalAppData\VELVATEC\DBManager\UnhandledExceptions.txt.
                    _LocalAppDataPath = Path.Combine(localAppData, company) + @"\" + progName + @"\";
                    if (!Directory.Exists(_LocalAppDataPath))
                    {
                        Directory.CreateDirectory(_LocalAppDataPath);
                    }
                }
                return _LocalAppDataPath;
            }
        }

        private static Roadsoft.Core.RSDBBackupRestorePlugin _Plugin;
        public static Roadsoft.Core.RSDBBackupRestorePlugin BackupRestorePlugin
        {
            get
            {
                // Created on first use, and that single instance is shared afterwards.
                if (_Plugin == null)
                {
                    _Plugin = new Roadsoft.Core.RSDBBackupRestorePlugin();
                }

                return _Plugin;
            }
        }

		private static Version _ReleaseVersion;
		internal static Version ReleaseVersion
		{
			get
			{
				if (_ReleaseVersion == null)
				{
					// Program reads this during startup, so a missing attribute throws before the
					// main form opens, and the unhandled-exception handler sees it.
					var rv = Assembly.GetEntryAssembly().GetAttribute<ApplicationReleaseVersionAttribute>();
					if (rv == null)
					{
						throw new Exception("No ReleaseVersionAttribute found!?");
					}

					_ReleaseVersion = rv.Version;
				}

				return _ReleaseVersion;
			}
		}
	}
}
