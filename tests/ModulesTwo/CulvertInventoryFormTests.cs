using System;
using System.Data;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DALRINOR.Common.DB.PCL.CustomFields;
using DALRINOR.Entity.Storage;
using DALRINOR.Entity.Storage.TSQL;
using DALRINOR.Roadsoft.Shared.PCL;
using Tests.SharedModels;
using VELVATEC.Roadsoft.Core;
using VELVATEC.Roadsoft.Culvert;
using VELVATEC.Roadsoft.Culvert.OM.PCL;
using VELVATEC.Roadsoft.Driveway;
using Xunit;
using PropertyGrid = VisualHint.SmartPropertyGrid.PropertyGrid;

namespace Tests.ModulesTwo
{
	public class CulvertInventoryFormTests
	{
		private static ScriptedProvider Login()
		{
			CoreProvisions.VELVATECRoadsoftMapAssembly = typeof(VELVATEC.Roadsoft.Map.PluginManager).Assembly;
			var db = new ScriptedProvider();
			EntityStorageManager.Initialize(new CustomFieldDBContext(db, TsqlLanguageService.Current));
			SharedDAL.OM = new DALRINOR.Roadsoft.Shared.TSQL.PCL.DAL(db, null);
			CoreUtils.GlobalUserInfo = new RSUserInfo(1, "tester", "", false, "", "", new ScriptedLogin(db));
			return db;
		}

		private static DataTable Table(params (string Name, object Value)[] columns)
		{
			var table = new DataTable();
			foreach (var column in columns) table.Columns.Add(column.Name, column.Value.GetType());
			table.Rows.Add(columns.Select(c => c.Value).ToArray());
			return table;
		}

		// The culvert form opens on the culvert the module shows (read through dbo.Culvert_Select and
		// Culvert_SelectLocation) and shows its location, its sizes as text and its newest inspection.
		[Fact]
		public void CulvertFormShowsTheCurrentCulvert()
		{
			var db = Login();
			CoreUtils.GlobalUserInfo[RoadsoftModuleType.Culvert] = ModulePermissions.ReadWrite;
			// What the module manager's Initialize sets up (the data access layer's constructor is internal).
			CulvertCustomFieldsApp.Initialize(CoreUtils.GlobalUserInfo.ConnectionInfo);
			DAL.OMDAL = (ICulvertOMDataAccessLayer)Activator.CreateInstance(typeof(CulvertSQLServerDataAccessLayer),
				BindingFlags.Instance | BindingFlags.NonPublic, null, new object[] { CoreUtils.GlobalUserInfo.ConnectionInfo }, null);
			var location = Table(("PRNo", 12), ("PtID", "P7"), ("FWSegID", 3), ("MP", 1.25m), ("RefMiles", 0.1m), ("UID", 40),
				("bGPS", false), ("Latitude", 0m), ("Longitude", 0m), ("CityTwp", "Bath Twp"), ("IntName", "Main St"),
				("BetweenRoads", "Main St & Oak Rd"), ("RoadSurfaceType", "Asphalt"));
			var culvertRow = Table(("UserCvrtNo", "C-1"), ("Waterway", 0), ("SkewAngle", (short)15), ("NumCulvs", (short)2),
				("Length", 40.5m), ("Rise", 3m), ("Height", 3m), ("Width", 4m), ("Span", 4m), ("DepthCovr", 1.5m), ("WallThickness", 0.5m),
				("UpInvertElev", 101.2m), ("DnInvertElev", 100.7m), ("InspectionFrequency", (short)2), ("NextInspectionYear", (short)2027),
				("Memo", ""), ("sDesc", ""), ("WallThicknessNote", ""));
			foreach (var name in new[] { "DateBuilt", "fINLkesAct", "fWetProAct", "EntrStruct", "ExitStruct", "SizeUnit", "WidthUnit",
				"LengthUnit", "SpanUnit", "RiseUnit", "CovrUnit", "UpRoadElev", "DnRoadElev", "ElevUnit", "SMActivity", "SMMonth", "SMYear",
				"SMMaterialType", "SMMaterialSubType", "MaterialType", "MaterialSubType", "ShapeType", "Shape", "Type", "WallThicknessUnit",
				"OwnerCode", "CustodianCode" })
				culvertRow.Columns.Add(name);
			var inspections = new DataTable();
			inspections.Columns.Add("ID", typeof(int));
			inspections.Columns.Add("CulvertID", typeof(int));
			inspections.Columns.Add("InspectionDate", typeof(DateTime));
			inspections.Columns.Add("Inspector");
			inspections.Columns.Add("Memo");
			foreach (var rating in typeof(Inspection).GetFields(BindingFlags.Instance | BindingFlags.NonPublic).Where(f => f.FieldType == typeof(InspectionRating)))
				inspections.Columns.Add(rating.Name.TrimStart('_'), typeof(byte));
			inspections.Rows.Add(5, 9, new DateTime(2025, 6, 3));
			inspections.Rows.Add(4, 9, new DateTime(2021, 5, 1));
			inspections.Rows[0]["CulvertBarrel"] = (byte)4;
			inspections.Rows[1]["CulvertBarrel"] = (byte)7;
			// Every lookup of the module answers one "nothing" row.
			var lookup = Table(("Code", 0), ("Description", "None"), ("Abbreviation", ""));
			db.AnswerFor = sql => sql.Contains("Culvert_SelectLocation") ? location : sql.Contains("Culvert_Select") ? culvertRow
				: sql.Contains("CULV_Inspection") ? inspections : sql.Contains("fea.UID") ? new DataTable() : sql.Contains("CustomColumn") ? new DataTable() : lookup;

			// The module's panel takes the culvert selected on the map (SetSelectedCulvert) and makes its form.
			var parentType = typeof(CulvertDataManager).Assembly.GetType("VELVATEC.Roadsoft.Culvert.CulvertModuleDockParent", true);
			const BindingFlags inside = BindingFlags.Instance | BindingFlags.NonPublic;
			using (var parent = (Form)Activator.CreateInstance(parentType, inside, null, new object[] { null, null, new CulvertModuleSettings(), null }, null))
			{
				parentType.GetMethod("SetSelectedCulvert", inside, null, new[] { typeof(int) }, null).Invoke(parent, new object[] { 9 });
				var culvert = ((CulvertDataManager)parentType.GetField("_CulvertDataManager", inside).GetValue(parent)).CurrentCulvertData;
				var form = (Form)parentType.GetProperty("ModuleForm", inside).GetValue(parent);
				// What the panel's refresh and the form's Load run, called first so a fault raises here rather than in a message box.
				form.GetType().GetMethod("PopulateCulvertGrid").Invoke(form, null);
				form.Show();
				var grid = (PropertyGrid)form.Controls.Find("_SmartPropertyGrid", true)[0];
				string Shown(string member) => grid.AllProperties().Single(p => p.Value?.TargetInstance == culvert
					&& p.DisplayName == member).Value.DisplayString;
				Assert.Equal("Bath Twp", Shown("CityTwp"));
				Assert.Equal("Main St", Shown("IntersectionName"));
				Assert.Equal("0.1 mi. (528 ft.)", Shown("ReferenceDistance"));
				Assert.Equal("Main St & Oak Rd", Shown("BetweenRoads"));
				Assert.Equal("1.250", Shown("MilepointString"));
				Assert.Equal("Asphalt", Shown("RoadSurfaceType"));
				Assert.Equal("2", Shown("NumberOfCulvertsString"));
				Assert.Equal("15", Shown("SkewAngleString"));
				Assert.Equal("40.5", Shown("LengthString"));
				Assert.Equal("1.5", Shown("DepthOfCoverString"));
				Assert.Equal("101.2", Shown("UpstreamElevationString"));
				Assert.Equal("2027", Shown("NextInspectionYearString"));
				Assert.Equal(new DateTime(2025, 6, 3).ToString(), Shown("InspectionDateLatest"));
				Assert.Equal("4", Shown("InspectionRatingLatest"));
				form.Close();
			}
		}

		// The culvert form's Defaults dialog opens with its field settings and defaults pages; a count typed
		// into the defaults grid goes to the defaults' number of culverts.
		[Fact]
		public void CulvertDefaultsDialogEditsTheNumbersAsText()
		{
			var db = Login();
			CoreUtils.GlobalUserInfo[RoadsoftModuleType.Culvert] = ModulePermissions.ReadWrite;
			DAL.OMDAL = (ICulvertOMDataAccessLayer)Activator.CreateInstance(typeof(CulvertSQLServerDataAccessLayer),
				BindingFlags.Instance | BindingFlags.NonPublic, null, new object[] { CoreUtils.GlobalUserInfo.ConnectionInfo }, null);
			db.Answer = Table(("Code", 0), ("Description", "None"));
			var dialogType = typeof(CulvertDataManager).Assembly.GetType("VELVATEC.Roadsoft.Culvert.CulvertDefaultsFormDockParent", true);
			using (var dialog = (Form)Activator.CreateInstance(dialogType, new CulvertModuleSettings(), new CulvertDataManager(null, null)))
			{
				dialog.Show();
				var form = (CulvertDefaultsForm)dialogType.GetField("_CulvertDefaultsForm", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(dialog);
				var grid = (PropertyGrid)form.Controls.Find("_SmartPropertyGrid", true)[0];
				var count = grid.FirstProperty;
				while (count.Property.DisplayName != "NumberOfCulvertsString") count.MoveNext();
				Assert.Equal("0", count.Property.Value.DisplayString);
				Assert.True(grid.CommitValue(count, "3"));
				Assert.Equal((short)3, ((CulvertDefault)count.Property.Value.TargetInstance).NumberOfCulverts);
				dialog.Close();
			}
		}

		// The driveway defaults form lists its defaults with the module's lookups loaded.
		[Fact]
		public void DrivewayDefaultsPopulateTheGrid()
		{
			var db = Login();
			// Each code table answers one value named after the table (the module's lookups stay loaded for the tests after).
			db.AnswerFor = sql => Table(("Code", 1), ("Abbreviation", "X"), ("Description", sql.Substring(sql.IndexOf(" zlk") + 1).Split(' ')[0]));
			var driveway = new VELVATEC.Roadsoft.Driveway.OM.Driveway(12, 1.25m, 0.1m, "P7", 3, 0, false, 0m, 0m);
			var module = new DrivewayModuleManager();
			// The module's settings as its InitializeSettings makes them when none are stored.
			typeof(DrivewayModuleManager).GetField("_Settings", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(module, new DrivewayModuleSettings());
			using (var form = new DrivewayDefaultsForm(new DrivewayDataManager(driveway, module), module.DrivewayDefaultSettings))
			{
				// What the form's Load runs, called first so a fault raises here rather than in a message box.
				typeof(DrivewayDefaultsForm).GetMethod("PopulateDrivewayGrid", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(form, null);
				form.Show();
				var grid = (PropertyGrid)form.Controls.Find("_SmartPropertyGrid", true)[0];
				Assert.Contains(grid.AllProperties(), p => p.DisplayName == "Surface Width");
				form.Close();
			}
		}
	}
}
