using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Linq;
using DALRINOR.Common.PCL.Security;
using Tests.ModulesTwo;
using Tests.SharedModels;
using VELVATEC.Roadsoft.Core;
using Xunit;

namespace Tests.RoadsoftCore
{
	public class StartChecksTests
	{
		private static object Parameter(DbCommand command, string name) =>
			command.Parameters.Contains(name) ? command.Parameters[name].Value : null;

		// The scripted database: the tables that hold rows, and the framework's file list.
		private static ScriptedProvider Database(params string[] tablesWithRows)
		{
			var files = new DataTable();
			files.Columns.Add("Index", typeof(byte));
			files.Columns.Add("FileName", typeof(string));
			files.Columns.Add("RoadsoftTableName", typeof(string));
			files.Columns.Add("Optional", typeof(bool));
			files.Columns.Add("Migration", typeof(bool));
			files.Columns.Add("RSLayerID", typeof(short));
			files.Columns.Add("ZipFile", typeof(string));
			files.Rows.Add((byte)1, "FW_FWSegMst.txt", "dbo.FW_FWSegMst", false, false, (short)0, "");
			files.Rows.Add((byte)2, "zlkROAD_Surface.txt", "dbo.zlkROAD_Surface", false, false, (short)0, "");
			files.Rows.Add((byte)3, "zlkROAD_Lanes.txt", "dbo.zlkROAD_Lanes", true, false, (short)0, "");
			files.Rows.Add((byte)4, "FWSeg.shp", "RSUser.TTK_FWSeg", false, false, (short)1, "Basemap.zip");
			files.Rows.Add((byte)5, "FW_AliasPR.txt", "dbo.FW_AliasPR", false, false, (short)0, "");

			CoreProvisions.VELVATECRoadsoftMapAssembly = typeof(VELVATEC.Roadsoft.Map.PluginManager).Assembly;
			var db = new ScriptedProvider();
			db.AnswerFor = sql => sql == "FW_DistributionFileInfoList" ? files : null;
			db.ScalarFor = command => Parameter(command, "@Name") is string table ? (object)tablesWithRows.Contains(table) : null;
			CoreUtils.GlobalUserInfo = new RSUserInfo(1, "tester", "", true, "", "", new ScriptedLogin(db));
			return db;
		}

		// A database that holds its framework passes the map's first start check, and of the base framework tables
		// (required files with a table, no shapes) only the empty lookup table is listed for loading.
		[Fact]
		public void FrameworkPresentListsOnlyTheEmptyBaseTables()
		{
			Database("dbo.FW_VersionInfo", "dbo.FW_FWSegMst");

			Assert.True(CoreDBUtils.RSDBHasValidFramework());
			Assert.Equal(new List<string> { "dbo.zlkROAD_Surface" }, CoreDBUtils.GetMissingRSDBBaseLookupTableNames(CoreUtils.GlobalUserInfo.ConnectionInfo));
		}

		// A database whose licence row or road network is missing has no framework: the map goes on to load it.
		[Fact]
		public void FrameworkMissingFailsTheCheck()
		{
			Database("dbo.FW_FWSegMst");
			Assert.False(CoreDBUtils.RSDBHasValidFramework());

			Database("dbo.FW_VersionInfo");
			Assert.False(CoreDBUtils.RSDBHasValidFramework());
		}

		// Under the password rules a new password needs 8 characters, standard Windows characters and must not be
		// one the user set within the year (asked by its hash); without the rules any passes.
		[Fact]
		public void PasswordRulesRefuseShortOddAndReusedPasswords()
		{
			string usedHash = Security.CreateHashString("tester", "UsedBefore1");
			var db = Database();
			db.ScalarFor = command => command.CommandText.Contains("UserPasswordHistory") ? (object)(usedHash.Equals(Parameter(command, "@Password")) ? 1 : 0) : null;
			var user = (RSUserInfo)CoreUtils.GlobalUserInfo;
			string reason;

			Assert.True(user.ValidateNewCredential("tester", "x", out reason));

			user.PasswordRulesEnabled = true;
			Assert.False(user.ValidateNewCredential("tester", "Short1", out reason));
			Assert.Contains("8 characters", reason);
			Assert.False(user.ValidateNewCredential("tester", "Paßwort123", out reason));
			Assert.Contains("standard Windows characters", reason);
			Assert.False(user.ValidateNewCredential("tester", "UsedBefore1", out reason));
			Assert.Contains("reused", reason);
			Assert.True(user.ValidateNewCredential("tester", "Fresh Pass 1", out reason));
			Assert.Null(reason);
		}

		// Turning the rules on stores the database's setting, which the login reads back; a new password is then
		// kept for the age rules by its hash, never as typed.
		[Fact]
		public void PasswordRulesSettingAndHistoryAreStored()
		{
			var db = Database();
			var user = (RSUserInfo)CoreUtils.GlobalUserInfo;

			user.TogglePasswordRules();

			Assert.True(user.PasswordRulesEnabled);
			DbCommand change = db.Commands.Single(c => c.CommandText == "SETTINGS_ChangeGlobalSetting");
			Assert.Equal(RSUserInfo.PasswordRulesSettingKey, Parameter(change, "@newKey"));
			Assert.Equal(1, Parameter(change, "@newValue"));

			db.ScalarFor = command => RSUserInfo.PasswordRulesSettingKey.Equals(Parameter(command, "@newKey")) ? "1" : null;
			Assert.True(RSUserInfo.ReadPasswordRulesEnabled(user.ConnectionInfo));

			PasswordAgeValidator.StoreNewPassword(user.ConnectionInfo, "tester", "Fresh Pass 1");
			DbCommand store = db.Commands.Last();
			Assert.Contains("INSERT INTO dbo.UserPasswordHistory", store.CommandText);
			Assert.Equal(Security.CreateHashString("tester", "Fresh Pass 1"), Parameter(store, "@Password"));
			Assert.DoesNotContain(store.Parameters.Cast<DbParameter>(), p => "Fresh Pass 1".Equals(p.Value));
		}
	}
}
