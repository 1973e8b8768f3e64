using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using DALRINOR.Roadsoft.Shared.PCL;
using Tests.SharedModels;
using VELVATEC.Roadsoft.Core;
using Xunit;
using PropertyGrid = VisualHint.SmartPropertyGrid.PropertyGrid;

namespace Tests.ModulesTwo
{
	/// <summary>Lists, forms and rules whose values are read from the modules' code tables.</summary>
	public class CodeTableTests
	{
		/// <summary>A code table of one value, named after the table the query reads.</summary>
		private static DataTable CodeTable(string sql)
		{
			var table = new DataTable();
			table.Columns.Add("Code", typeof(int));
			table.Columns.Add("Abbreviation", typeof(string));
			table.Columns.Add("Description", typeof(string));
			string name = sql.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries).SkipWhile(word => word != "FROM").Skip(1).First();
			table.Rows.Add(1, "X", name);
			return table;
		}

		private static ScriptedProvider Database()
		{
			CoreProvisions.VELVATECRoadsoftMapAssembly = typeof(VELVATEC.Roadsoft.Map.PluginManager).Assembly;
			var db = new ScriptedProvider { AnswerFor = sql => sql.Contains(" zlk") ? CodeTable(sql) : new DataTable() };
			SharedDAL.OM = new DALRINOR.Roadsoft.Shared.TSQL.PCL.DAL(db, null);
			CoreUtils.GlobalUserInfo = new RSUserInfo(1, "tester", "", false, "", "", new ScriptedLogin(db));
			return db;
		}

		private static string[] Offered(Control form, string row) =>
			((PropertyGrid)form.Controls.Find("_SmartPropertyGrid", true)[0]).AllProperties().First(p => p.DisplayName == row).Value.GetDisplayedValues();

		// The user's driveway defaults put their drive type and culvert (its type and end structures)
		// onto a driveway, taken from the module's code tables by their codes.
		[Fact]
		public void DrivewayDefaultsTakeTheirValuesFromTheCodeTables()
		{
			Database();
			VELVATEC.Roadsoft.Driveway.OM.Lookups.RefreshLookups();
			var defaults = new VELVATEC.Roadsoft.Driveway.DrivewayDefaultSettings
			{
				SurfaceType = VELVATEC.Roadsoft.Driveway.OM.DrivewaySurfaceTypeLookupValue.UndefinedValue,
				DriveTypeID = 1,
				CulvertTypeID = 1,
				EntranceID = 1,
				ExitID = 1
			};
			var driveway = new VELVATEC.Roadsoft.Driveway.OM.Driveway(12, 1.5m, 0.1m, "A", 7, 1, false, 0m, 0m);

			defaults.Apply(driveway);

			Assert.Equal("zlkDW_DriveType", driveway.DriveType.Description);
			Assert.Equal("zlkDW_CulvertType", driveway.culvert.Type.Description);
			Assert.Equal("zlkDW_EndStructure", driveway.culvert.EntranceStructure.Description);
		}

		// A point marking's maintenance list names each work by its work type of the module's code table.
		[Fact]
		public void PointMarkMaintenanceNamesItsWorkTypes()
		{
			ScriptedProvider db = Database();
			var works = new DataTable();
			works.Columns.Add("ID", typeof(int));
			works.Columns.Add("WorkDate", typeof(DateTime));
			works.Columns.Add("Crew", typeof(string));
			works.Columns.Add("WorkType", typeof(byte));
			works.Columns.Add("Memo", typeof(string));
			works.Rows.Add(8, new DateTime(2024, 5, 1), "Crew 2", (byte)1, "");
			db.AnswerFor = sql => sql.Contains("zlkPMARK_WorkType") ? CodeTable(sql) : works;
			VELVATEC.Roadsoft.PointPMark.OM.Lookups.RefreshLookups();

			var maintenance = new VELVATEC.Roadsoft.PointPMark.MaintenanceDAL(db).LoadActivities(5).Single();

			Assert.Equal("zlkPMARK_WorkType", maintenance.WorkType.Description);
		}

		// A stream crossing survey's crossing page offers the outlet types of the module's code table.
		[Fact]
		public void SurveyCrossingOffersTheOutletTypes()
		{
			Database();
			VELVATEC.Roadsoft.Culvert.OM.PCL.DAL.OMDAL = (VELVATEC.Roadsoft.Culvert.CulvertSQLServerDataAccessLayer)Activator.CreateInstance(
				typeof(VELVATEC.Roadsoft.Culvert.CulvertSQLServerDataAccessLayer), System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance,
				null, new object[] { CoreUtils.GlobalUserInfo.ConnectionInfo }, null);
			VELVATEC.Roadsoft.Culvert.OM.PCL.Lookups.RefreshLookups();
			var type = typeof(VELVATEC.Roadsoft.Culvert.CulvertDataManager).Assembly.GetType("VELVATEC.Roadsoft.Culvert.SurveyCrossingControl", true);
			using (var form = new Form())
			using (var control = (UserControl)Activator.CreateInstance(type, true))
			{
				form.Controls.Add(control);
				type.GetMethod("PopulateData").Invoke(control, new object[] { new VELVATEC.Roadsoft.Culvert.OM.PCL.StreamCrossingSurvey(3, 4), new VELVATEC.Roadsoft.Culvert.OM.PCL.Culvert() });
				Assert.Contains("zlkCULV_OutletType", Offered(control, "Outlet Type"));
			}
		}
	}
}
