using System;
using System.Data;
using System.Data.Common;
using System.Linq;
using System.Reflection;
using DALRINOR.Roadsoft.Shared.PCL;
using Tests.SharedModels;
using VELVATEC.PavementMark.Shared.Linear;
using VELVATEC.Roadsoft.Core;
using VELVATEC.Roadsoft.PavementMark.Linear;
using VELVATEC.Roadsoft.PavementMark.OM.Linear;
using VELVATEC.Roadsoft.Shared;
using Xunit;
using LinearMarkDAL = VELVATEC.Roadsoft.PavementMark.OM.Linear.DAL;

namespace Tests.ModulesTwo
{
	public class LinearMarkProjectTests
	{
		private static DataTable Table(string[] columns, params object[][] rows)
		{
			var table = new DataTable();
			for (int i = 0; i < columns.Length; i++)
				table.Columns.Add(columns[i], rows.Length == 0 || rows[0][i] is DBNull ? typeof(object) : rows[0][i].GetType());
			foreach (object[] row in rows)
				table.Rows.Add(row);
			return table;
		}

		private static DataTable Named(params object[][] rows) =>
			Table(new[] { "ID", "Name", "Abbreviation", "Description", "UserDefined" }, rows);

		private static DataTable Codes(params object[][] rows) =>
			Table(new[] { "Code", "Description", "Abbreviation" }, rows);

		/// <summary>
		/// The module's data access on a scripted database that answers each table's query with the
		/// table of its name; the shared and module lookups already loaded by earlier tests are dropped.
		/// </summary>
		private static ScriptedProvider Database(Func<string, DataTable> answer)
		{
			CoreProvisions.VELVATECRoadsoftMapAssembly = typeof(VELVATEC.Roadsoft.Map.PluginManager).Assembly;
			var db = new ScriptedProvider { AnswerFor = answer };
			SharedDAL.OM = new DALRINOR.Roadsoft.Shared.TSQL.PCL.DAL(db, null);
			CoreUtils.GlobalUserInfo = new RSUserInfo(1, "tester", "", false, "", "", new ScriptedLogin(db));
			LinearMarkDAL.OMDAL = new LinearMarkSQLServerDataAccessLayer();
			foreach (var type in new[] { typeof(SharedLookups), typeof(Lookups) })
				foreach (FieldInfo field in type.GetFields(BindingFlags.NonPublic | BindingFlags.Static).Where(f => f.Name.EndsWith("Lookup")))
					field.SetValue(null, null);
			return db;
		}

		private static DataTable ProjectRow(int id, short status) =>
			Table(new[] { "ID", "EnteredDate", "CompletionEstimate", "CompletionDate", "ProjectNumber", "Contractor", "Status", "Priority", "Material", "MaterialUnits",
				"EstimatedCost", "ActualCost", "EstimatedMaterial", "ActualMaterial", "ShortDesc", "ProjectReason", "EstimatedVolumeMaterial", "ActualVolumeMaterial", "VolumeMaterialUnit" },
				new object[] { id, DateTime.Today, DateTime.Today, DateTime.Today, 1, 1, status, (short)0, 1, 4, 0m, 0m, 0m, 0m, "Edge lines", "Worn", 0m, 0m, 0 });

		private static DataTable ProjectsAnswer(string sql)
		{
			if (sql.Contains("FROM LMARK_Project"))
			{
				DataTable projects = ProjectRow(5, 2);
				projects.Merge(ProjectRow(6, 0));
				return projects;
			}
			if (sql.Contains("zlkWO_Status"))
				return Codes(new object[] { 0, "Open", "O" }, new object[] { 1, "On Hold", "H" }, new object[] { 2, "Completed", "C" });
			if (sql.Contains("zlkWO_Priority"))
				return Codes(new object[] { 0, "Low", "L" });
			if (sql.Contains("LMARK_zlk_"))
				return Named(new object[] { 1, "Paint", "P", "Paint", false });
			return new DataTable();
		}

		// Creating a project from the map first closes the open project of each ticked segment: the
		// segment's project still open (not complete) is found and stored with the complete status.
		[Fact]
		public void OpenProjectOfASegmentIsFoundAndClosed()
		{
			ScriptedProvider db = Database(ProjectsAnswer);
			var manager = new LinearMarkDataManagerBase(null, LinearMarkDataManagerBase.SelectModeEnum.Single,
				LinearMarkDataManagerBase.SoftwareProductEnum.RoadsoftProfessional, false, "");
			var segment = new Segment(1, 77, 3, 0m, 1m, "A - B", DirectionOfTravel.Forward, false, 1m, SegmentLengthUnit.Miles, 1m,
				SegmentLengthUnit.Miles, 0, 0, 0, 0, 9, default(MarkingStatus));

			Assert.True(manager.HasOpenProject(segment));
			Project project = manager.GetOpenProject(segment);
			Assert.Equal(6, project.ID);
			Assert.Equal("Paint", project.Contractor.Name);

			project.Close();

			DbCommand update = db.Commands.Last(c => c.CommandText.Contains("UPDATE LMARK_Project"));
			Assert.Equal(2, Convert.ToInt32(update.Parameters["@Status"].Value));
			Assert.Equal(6, Convert.ToInt32(update.Parameters["@ID"].Value));
			Assert.False(project.IsOpen);
		}

		// A project is stored by the codes of its lookup values: one without a contractor or material
		// names the grid rows that edit them, and nothing else.
		[Fact]
		public void ProjectWithoutContractorOrMaterialNamesThoseRows()
		{
			var project = new Project(0m, 0m, DateTime.Today, null, DateTime.Today, DateTime.Today, 0m, 0m, -1, null, SegmentLengthUnit.Miles,
				new PriorityLookupValue(), new ProjectNumberLookupValue(1, "2024-1"), "", "", new StatusLookupValue(0, "Open", "O"), 0m, 0m, default(ProjectVolumeUnit));

			Assert.Equal(new[] { "ContractorString", "MaterialString" }, project.UnmetRequirements());
		}

		// The mark types are read with their partials' colours and line styles and their safety
		// priority from the module's code tables; a type stored without an image is drawn with the
		// default mark type image.
		[Fact]
		public void MarkTypesAreReadWithTheirPartialsAndDefaultImage()
		{
			Database(sql =>
			{
				if (sql.Contains("FROM LMARK_LinearType"))
					return Table(new[] { "ID", "Name", "Description", "Abbreviation", "UserDefined", "DisplayPriority", "SafetyPriority", "IsDouble", "LeftPartial", "RightPartial", "Image" },
						new object[] { 3, "Double Yellow", "Double Yellow", "DY", false, 2, 1, true, 10, 11, DBNull.Value });
				if (sql.Contains("FROM LMARK_LinearPartial"))
					return Table(new[] { "ID", "Description", "Name", "Abbreviation", "UserDefined", "LineStyle", "Color", "UseShapeA" },
						new object[] { 10, "Yellow-Solid", "Yellow-Solid", "Y-Solid", false, 0, 2, false },
						new object[] { 11, "Yellow-Broken", "Yellow-Broken", "Y-Broken", false, 1, 2, false });
				if (sql.Contains("FROM LMARK_zlk_Color"))
					return Table(new[] { "ID", "Name", "Abbreviation", "Description" }, new object[] { 2, "Yellow", "Y", "Yellow" });
				if (sql.Contains("FROM LMARK_zlk_LineStyle"))
					return Table(new[] { "ID", "Description", "Abbreviation" }, new object[] { 0, "Solid", "S" }, new object[] { 1, "Broken", "B" });
				if (sql.Contains("FROM LMARK_zlk_SafetyPriority"))
					return Table(new[] { "ID", "Description", "Abbreviation" }, new object[] { 1, "High", "H" });
				return new DataTable();
			});

			LinearMarkType type = Lookups.LinearMarkTypeLookup.Single();

			Assert.Equal("Yellow", type.LeftPartial.Color.Name);
			Assert.Equal("Broken", type.RightPartial.LineStyle.Description);
			Assert.Equal("High", type.SafetyPriority.Description);
			Assert.NotNull(type.Image);
			Assert.Same(type, LinearMarkType.Default());
		}
	}
}
