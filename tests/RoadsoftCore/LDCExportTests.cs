using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using DALRINOR.Common.DB.PCL.DALUtils;
using DALRINOR.Entity.Storage.SQLite;
using DALRINOR.Roadsoft.Shared.PCL;
using ICSharpCode.SharpZipLib.Zip;
using Tests.SharedModels;
using VELVATEC.Roadsoft.Shared;
using Xunit;

namespace Tests.RoadsoftCore
{
	public class LDCExportTests
	{
		// The culvert module (ID 3 in the module list).
		private static readonly RoadsoftModuleType Culvert = new RoadsoftModuleType { ID = 3, Name = "Culvert" };

		/// <summary>
		/// A Roadsoft database whose culvert export list names two tables; the culverts answer with two rows, one
		/// marked new by the collector.
		/// </summary>
		private static ScriptedProvider CulvertServer()
		{
			var list = new DataTable();
			list.Columns.Add("TableName", typeof(string));
			list.Rows.Add("dbo.CULVERT");
			list.Rows.Add("dbo.CULV_Maint");
			var culverts = new DataTable();
			culverts.Columns.Add("ID", typeof(int));
			culverts.Columns.Add("Shape", typeof(short));
			culverts.Columns.Add("IsNew", typeof(bool));
			culverts.Rows.Add(7, (short)2, false);
			culverts.Rows.Add(9, (short)3, true);
			var maintenance = new DataTable();
			maintenance.Columns.Add("ID", typeof(int));
			maintenance.Columns.Add("CulvertID", typeof(int));
			maintenance.Rows.Add(1, 7);
			return new ScriptedProvider
			{
				AnswerFor = sql => sql.Contains("zlk_ImportExport_Culvert") ? list
					: sql.Contains("CULV_Maint") ? maintenance.Copy()
					: sql.Contains("CULVERT") ? (sql.Contains("1 = 0") ? culverts.Clone() : culverts.Copy())
					: new DataTable()
			};
		}

		private static SQLiteConnectionInfo ExportCulverts(ScriptedProvider server)
		{
			Assert.True(LDCUtils.CreateLDCDatabase("Test_" + Guid.NewGuid().ToString("N"), server, null, false, LDCUtils.MobileCollectionMode.Off,
				true, 0, "", false, true, out var lite));
			LDCUtils.CreateCommonTables(lite);
			LDCUtils.CreateModuleDBTables(lite, Culvert);
			LDCUtils.CreateModuleDBViews(lite, Culvert);
			using (var conn = server.CreateConnection())
			{
				conn.Open();
				Assert.True(LDCUtils.PopulateModuleTables(lite, conn, Culvert, true));
			}
			LDCUtils.CreateModuleDBIndexes(lite, Culvert);
			LDCUtils.CreateCommonViews(lite);
			return lite;
		}

		// The export: the database file is made, the module's listed tables are made with the Roadsoft columns and
		// filled with the rows read (the first table through the network filter), and each is listed with its data
		// type.
		[Fact]
		public void ExportCopiesAModulesTablesIntoTheDataCollectorDatabase()
		{
			var server = CulvertServer();
			var lite = ExportCulverts(server);
			try
			{
				Assert.True(File.Exists(lite.FilePath));
				Assert.Contains(server.Commands, c => c.CommandText == "SELECT * FROM [dbo].[CULVERT] WHERE [ID] IN (SELECT [ID] FROM #Filter)");
				var culverts = Inline.GetDataTable(lite, "SELECT [ID], [Shape], [IsNew] FROM [dbo.CULVERT] ORDER BY [ID]");
				Assert.Equal(new[] { 7L, 9L }, culverts.Rows.Cast<DataRow>().Select(r => Convert.ToInt64(r["ID"])));
				Assert.Equal(3L, Convert.ToInt64(culverts.Rows[1]["Shape"]));
				Assert.Equal(1L, Convert.ToInt64(Inline.GetScalar(lite, "SELECT COUNT(*) FROM [dbo.CULV_Maint] WHERE [CulvertID] = 7")));
				var listed = Inline.GetDataTable(lite, "SELECT [DataType], [TableName] FROM [" + LDCTable.ExportTablesName + "] ORDER BY [TableOrder]");
				Assert.Equal(new[] { "Culvert:dbo.CULVERT", "Culvert:dbo.CULV_Maint" }, listed.Rows.Cast<DataRow>().Select(r => r[0] + ":" + r[1]));
			}
			finally
			{
				File.Delete(lite.FilePath);
			}
		}

		// The statistics of the upload: a module is present, counted by its first table, with the rows the
		// collector marked new.
		[Fact]
		public void StatisticsCountTheModulesOfTheDataCollectorDatabase()
		{
			var lite = ExportCulverts(CulvertServer());
			try
			{
				var stats = new DBStatisticsViewModel(lite).Stats;
				Assert.True(stats.IsCulvertDataPresent);
				Assert.Equal(2, stats.CulvertCount);
				Assert.Equal(1, stats.CulvertsAdded);
				Assert.False(stats.IsSignDataPresent);
			}
			finally
			{
				File.Delete(lite.FilePath);
			}
		}

		// An LDC-to-Roadsoft file is the database coming back, zipped with the collector's GPS logs: its data and
		// logs are found and the logs are written out; a file without logs has none.
		[Fact]
		public void LDCToRoadsoftFileHoldsTheDatabaseAndGPSLogs()
		{
			string folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
			Directory.CreateDirectory(Path.Combine(folder, "in", "Logs"));
			try
			{
				File.WriteAllText(Path.Combine(folder, "in", "LDCtoRS_Test.ldcdb"), "db");
				File.WriteAllText(Path.Combine(folder, "in", "Logs", "track1.log"), "$GPRMC");
				string withLogs = Path.Combine(folder, "LDCtoRS_Test.ldc2rs");
				new FastZip().CreateZip(withLogs, Path.Combine(folder, "in"), true, null);
				File.Delete(Path.Combine(folder, "in", "Logs", "track1.log"));
				string withoutLogs = Path.Combine(folder, "LDCtoRS_NoLogs.ldc2rs");
				new FastZip().CreateZip(withoutLogs, Path.Combine(folder, "in"), true, null);

				Assert.True(LDCUtils.LDCExportContainsData(withLogs));
				Assert.True(LDCUtils.LDCExportContainsGPSLogs(withLogs));
				Assert.False(LDCUtils.LDCExportContainsGPSLogs(withoutLogs));
				Assert.False(LDCUtils.LDCExportContainsData(null));

				string logs = Path.Combine(folder, "logs");
				Directory.CreateDirectory(logs);
				LDCUtils.ExtractLDCExportGPSLogs(withLogs, logs);
				Assert.Equal("$GPRMC", File.ReadAllText(Path.Combine(logs, "track1.log")));
			}
			finally
			{
				Directory.Delete(folder, true);
			}
		}
	}
}
