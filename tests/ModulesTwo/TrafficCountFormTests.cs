using System;
using System.Data;
using System.Data.Common;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DALRINOR.Roadsoft.Shared.PCL;
using Tests.SharedModels;
using VELVATEC.Roadsoft.Core;
using VELVATEC.Roadsoft.TrafficCount;
using Xunit;

namespace Tests.ModulesTwo
{
	public class TrafficCountFormTests
	{
		// The AADT list opens with no station current: its grid holds only the designer's check
		// column and no rows, and a user without write rights in the module gets every button off.
		[Fact]
		public void AADTListOpensEmptyWithNoStation()
		{
			CoreProvisions.VELVATECRoadsoftMapAssembly = typeof(VELVATEC.Roadsoft.Map.PluginManager).Assembly;
			SharedDAL.OM = new DALRINOR.Roadsoft.Shared.TSQL.PCL.DAL(new ScriptedProvider(), null);
			CoreUtils.GlobalUserInfo = new RSUserInfo(1, "tester", "", false, "", "", null);
			var manager = new StationDataManager(null, null);
			var form = (AADTForm)Activator.CreateInstance(typeof(AADTForm), BindingFlags.Instance | BindingFlags.NonPublic, null,
				new object[] { null, manager }, null);
			using (form)
			{
				form.Show();
				var grid = (DataGridView)form.Controls.Find("_AADTGridView", true)[0];
				Assert.Null(grid.DataSource);
				Assert.Equal("checkColumn", Assert.Single(grid.Columns.Cast<DataGridViewColumn>()).Name);
				Assert.Equal(0, grid.Rows.Count);
				Assert.All(new[] { "_Add", "_Edit", "_Delete", "_Calc" }, name => Assert.False(form.Controls.Find(name, true)[0].Enabled));
				form.Close();
			}
		}

		// The hourly readings of the 3 year storage export, as the storage query returns them.
		private static DataTable StorageRows(params object[][] rows)
		{
			var table = new DataTable();
			table.Columns.Add("UserStationID", typeof(string));
			table.Columns.Add("StationPRNo", typeof(int));
			table.Columns.Add("StationMP", typeof(string));
			table.Columns.Add("TrafficCount", typeof(int));
			table.Columns.Add("CountDate", typeof(DateTime));
			table.Columns.Add("DayOfWk", typeof(int));
			table.Columns.Add("Direction", typeof(string));
			table.Columns.Add("LaneOfTravel", typeof(string));
			table.Columns.Add("CountHour", typeof(string));
			table.Columns.Add("hr15", typeof(int));
			table.Columns.Add("interval", typeof(string));
			foreach (var row in rows)
				table.Rows.Add("S" + row[0], 100, row[0], row[3], DateTime.Parse((string)row[1]), 4, "1", "0", row[2], 1, "1 Hour");
			return table;
		}

		// Builds the storage file of the export form on the scripted database and returns the commands it sent.
		private static DbCommand[] ExportStorage(DataTable rows)
		{
			CoreProvisions.VELVATECRoadsoftMapAssembly = typeof(VELVATEC.Roadsoft.Map.PluginManager).Assembly;
			var db = new ScriptedProvider();
			CoreUtils.GlobalUserInfo = new RSUserInfo(1, "tester", "", false, "", "", new ScriptedLogin(db));
			var county = new DataTable();
			county.Columns.Add("CoCode", typeof(int));
			county.Rows.Add(33);
			db.AnswerFor = sql => sql.Contains("TCOUNT_HPMS_GetStorageData") ? rows : sql.Contains("zlkFW_FIPS") ? county : new DataTable();
			string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
			Directory.CreateDirectory(folder);
			try
			{
				using (var form = new ExportHPMSForm("Owner", "20", 26033, FWJurisdictionType.County))
				{
					typeof(ExportHPMSForm).GetField("_Path", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(form, folder);
					typeof(ExportHPMSForm).GetMethod("CreateStorageFile", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(form, null);
				}
			}
			finally
			{
				Directory.Delete(folder, true);
			}
			return db.Commands.ToArray();
		}

		// Two stations on one route counted on the same day are stored as two blocks, each with its own
		// milepoint and readings, rather than one block where the second station overwrites the first.
		[Fact]
		public void HPMSStorageStartsABlockForEachStationOnARoute()
		{
			var commands = ExportStorage(StorageRows(
				new object[] { "1.500", "2024-05-01", "0100", 10 },
				new object[] { "1.500", "2024-05-01", "0200", 11 },
				new object[] { "1.500", "2024-05-01", "0300", 12 },
				new object[] { "2.250", "2024-05-01", "0100", 40 },
				new object[] { "2.250", "2024-05-01", "0200", 41 }));

			var inserts = commands.Where(c => c.CommandText.Contains("TCOUNT_HPMS_StorageInsert")).ToArray();
			Assert.Equal(new object[] { "1500", "2250" }, inserts.Select(c => c.Parameters["@PR_MP"].Value));
			Assert.Equal(new object[] { 10, 40 }, inserts.Select(c => c.Parameters["@Cnt4"].Value));
			Assert.Equal(new object[] { 12, 0 }, inserts.Select(c => c.Parameters["@Cnt12"].Value));
		}

		// A station whose readings start with a midnight reading and run over three days gets the hours
		// of all its blocks: 1 on the day before, 2 on the first day and 1 on the next.
		[Fact]
		public void HPMSStorageAddsTheHoursOfEveryBlockAfterAMidnightStart()
		{
			var commands = ExportStorage(StorageRows(
				new object[] { "1.500", "2024-05-01", "0000", 5 },
				new object[] { "1.500", "2024-05-01", "0100", 10 },
				new object[] { "1.500", "2024-05-01", "0200", 11 },
				new object[] { "1.500", "2024-05-02", "0100", 12 }));

			Assert.Equal(3, commands.Count(c => c.CommandText.Contains("TCOUNT_HPMS_StorageInsert")));
			var total = Assert.Single(commands.Where(c => c.CommandText.Contains("TotHrsInBlk=@Total")));
			Assert.Equal(4, total.Parameters["@Total"].Value);
		}
	}
}
