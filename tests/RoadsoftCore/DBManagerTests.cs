using System;
using DALRINOR.Common.PCL.Security;
using DALRINOR.Entity.Storage.TSQL;
using VELVATEC.Roadsoft.Core;
using Xunit;
using DBManagerUtils = VELVATEC.Roadsoft.DBManager.Utils;
using DBManagerSettings = VELVATEC.Roadsoft.DBManager.Properties.Settings;

namespace Tests.RoadsoftCore
{
	public class DBManagerTests
	{
		[Fact]
		public void ServerLoginIsBuiltFromTheSettingsAndChangesGoBackToThem()
		{
			// Default is shared by the whole process, and this test writes into it.
			var settings = DBManagerSettings.Default;
			settings.Server = @"dbhost\ROADS";
			settings.Database = "Roadsoft";
			settings.User = "rsadmin";
			// The password is kept encrypted under the user name; ServerConnectionInfo must
			// decrypt it.
			settings.UserPassword = Security.ReversableEncrypt("rsadmin", "secret");

			SqlServerConnectionInfo server = DBManagerUtils.ServerConnectionInfo;
			Assert.Equal(@"dbhost\ROADS", server.Server);
			// The server login leaves Database empty, so it connects to the server alone.
			Assert.Equal("", server.Database);
			Assert.Equal("rsadmin", server.Username);
			Assert.Equal("secret", server.Password);
			Assert.False(server.UseWindowsAuthentication);

			// A password set on ConnectionInfo is written back to the settings, encrypted again.
			DBManagerUtils.ConnectionInfo.Password = "changed";
			Assert.Equal("changed", Security.ReversableDecrypt("rsadmin", settings.UserPassword));
		}

		[Fact]
		public void BackupNamesFallBackWhenTheServerCantBeReached()
		{
			// Nothing listens on port 1 of this machine, so the version lookups fail at once.
			var db = new SqlDBConnectionInfo("localhost,1", "Roadsoft", "rsuser", "x");
			var plugin = new RSDBBackupRestorePlugin();

			// When the version lookup fails, the file name falls back to the database name and
			// today's date.
			Assert.Equal("Roadsoft_" + DateTime.Now.ToString("yyyy-MM-dd") + ".bak", plugin.DefaultBackupFilename(db));
			Assert.Equal("Roadsoft Database Backup", plugin.BackupName(db));
			Assert.False(plugin.IsValidDB(db.ADONETConnectionString));
		}
	}
}
