using System;
using System.Data;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using System.Windows.Forms;
using DALRINOR.Common.DB.PCL.CustomFields;
using DALRINOR.Entity.Storage;
using DALRINOR.Entity.Storage.TSQL;
using DALRINOR.Roadsoft.Shared.PCL;
using Tests.SharedModels;
using VELVATEC.Roadsoft.Core;
using VELVATEC.Roadsoft.Driveway;
using VELVATEC.Roadsoft.Driveway.OM;
using WeifenLuo.WinFormsUI.Docking;
using Xunit;
using PropertyGrid = VisualHint.SmartPropertyGrid.PropertyGrid;

namespace Tests.ModulesTwo
{
	public class DrivewayInventoryFormTests
	{
		private static DataTable Table(params (string Name, object Value)[] columns)
		{
			var table = new DataTable();
			foreach (var column in columns) table.Columns.Add(column.Name, column.Value.GetType());
			table.Rows.Add(columns.Select(c => c.Value).ToArray());
			return table;
		}

		// The driveway form opens in the module panel's dock panel on the driveway the panel shows (read
		// through GetDrivewayLocation and dbo.Driveway) and shows its location, its sizes as text and its culvert.
		[Fact]
		public void DrivewayFormShowsTheCurrentDriveway()
		{
			CoreProvisions.VELVATECRoadsoftMapAssembly = typeof(VELVATEC.Roadsoft.Map.PluginManager).Assembly;
			var db = new ScriptedProvider();
			EntityStorageManager.Initialize(new CustomFieldDBContext(db, TsqlLanguageService.Current));
			SharedDAL.OM = new DALRINOR.Roadsoft.Shared.TSQL.PCL.DAL(db, null);
			CoreUtils.GlobalUserInfo = new RSUserInfo(1, "tester", "", false, "", "", new ScriptedLogin(db));
			CoreUtils.GlobalUserInfo[RoadsoftModuleType.Driveway] = ModulePermissions.ReadWrite;
			// What the module manager's Initialize sets up (the data access layer's constructor is internal).
			DrivewayCustomFieldsApp.Initialize(CoreUtils.GlobalUserInfo.ConnectionInfo);
			DAL.OMDAL = (IDrivewayOMDataAccessLayer)Activator.CreateInstance(typeof(DrivewaySQLServerDataAccessLayer), true);
			var framework = Table(("StateCode", "26"), ("JurisdictionCode", "39"), ("JurisdictionName", "Test County"), ("JurisdictionType", "4"));
			db.Answer = framework;
			CoreDBUtils.CurrentFWVersionInfo = new FWVersionInfo(db);

			var location = Table(("PRNo", 12), ("FWSegID", 3), ("MP", 1.25m), ("UID", 40), ("RefMiles", 0.1m), ("PtID", "P7"),
				("IntName", "Main St"), ("PRName", "Oak Rd"), ("bGPS", false), ("Longitude", 0m), ("Latitude", 0m), ("RSside", (short)1),
				("Address", "1200"), ("sDesc", "Smith"), ("ControlSection", ""), ("CSMP", 0m), ("CityTwp", "Bath Twp"));
			var drivewayRow = Table(("SurfWidth", (short)14), ("SurfLength", (short)30), ("Slope", (short)-3), ("LeftSight", (short)250),
				("RightSight", (short)300), ("LeftRadius", (short)10), ("RightRadius", (short)12), ("LeftFlare", (short)2), ("RightFlare", (short)3),
				("CulvSize", (short)18), ("CulvLength", (short)24), ("PermitNum", "D-5"), ("ParcelNum", "7-1"), ("Memo", ""));
			foreach (var name in new[] { "DriveType", "SideOfSt", "SurfType", "SurfaceWidthUnit", "SurfaceLengthUnit", "TrafficSep", "MultiUnit",
				"LeftSightUnit", "RightSightUnit", "LeftRadiusUnit", "RightRadiusUnit", "LeftFlareUnit", "RightFlareUnit", "CulvCond", "CulvEntr",
				"CulvExit", "Hazard", "CulvType", "LengthUnit", "SizeUnit" })
				drivewayRow.Columns.Add(name);
			// Every lookup of the module answers one "nothing" row; a code table also its code 1, named after the table
			// (the module's lookups keep the database they first read through, which CodeTableTests reads the same way).
			var lookup = Table(("Code", 0), ("Description", "None"), ("Abbreviation", ""));
			DataTable CodeTable(string sql)
			{
				var table = lookup.Copy();
				table.Rows.Add(1, sql.Substring(sql.IndexOf(" zlk") + 1).Split(' ')[0], "X");
				return table;
			}
			db.AnswerFor = sql => sql.Contains("IntName") ? location : sql.Contains("dbo.Driveway WHERE") ? drivewayRow
				: sql.Contains("fea.UID") || sql.Contains("CustomColumn") || sql.Contains("FWSeg") ? new DataTable()
				: sql.Contains(" zlk") ? CodeTable(sql) : lookup;

			// The module's panel takes the driveway selected on the map (SetSelectedDriveway), makes its form
			// and shows it in its dock panel, as its default layout does.
			var parentType = typeof(DrivewayDataManager).Assembly.GetType("VELVATEC.Roadsoft.Driveway.DrivewayModuleDockParent", true);
			const BindingFlags inside = BindingFlags.Instance | BindingFlags.NonPublic;
			var view = (ViewManager)FormatterServices.GetUninitializedObject(typeof(ViewManager));
			using (var parent = (Form)Activator.CreateInstance(parentType, inside, null, new object[] { null, view, new DrivewayModuleSettings(), null }, null))
			{
				parentType.GetMethod("SetSelectedDriveway", inside, null, new[] { typeof(int) }, null).Invoke(parent, new object[] { 9 });
				var driveway = ((DrivewayDataManager)parentType.GetField("_DrivewayDataManager", inside).GetValue(parent)).CurrentDriveway;
				var form = (DockContent)parentType.GetProperty("DrivewayForm", inside).GetValue(parent);
				form.Show((DockPanel)parentType.GetField("_DockPanel", inside).GetValue(parent));
				var grid = (PropertyGrid)form.Controls.Find("_SmartPropertyGrid", true)[0];
				string Shown(object target, string label) => grid.AllProperties().Single(p => p.Value?.TargetInstance == target
					&& p.DisplayName == label).Value.DisplayString;
				Assert.Equal("Bath Twp", Shown(driveway, "City/Twp"));
				Assert.Equal("Main St", Shown(driveway, "Reference Int."));
				Assert.Equal("0.1 mi. (528 ft.)", Shown(driveway, "Reference Dist."));
				Assert.Equal("1200", Shown(driveway, "Address No."));
				Assert.Equal("14", Shown(driveway, "Surface Width"));
				Assert.Equal("-3", Shown(driveway, "Slope"));
				Assert.Equal("300", Shown(driveway, "Right Sight Dist."));
				Assert.Equal("3", Shown(driveway, "Right Flare"));
				Assert.Equal("18", Shown(driveway.culvert, "Size"));
				Assert.Equal("24", Shown(driveway.culvert, "Length"));
				parent.Close();
			}
		}
	}
}
