using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using DALRINOR.Roadsoft.Shared.PCL;
using Tests.SharedModels;
using VELVATEC.Roadsoft.Core;
using VELVATEC.Roadsoft.Sign;
using VELVATEC.Roadsoft.Sign.PCL.OM;
using Xunit;
using PropertyGrid = VisualHint.SmartPropertyGrid.PropertyGrid;

namespace Tests.ModulesTwo
{
	public class SignLookupTests
	{
		private static DataTable LookupRows(params object[] codeAbbreviationDescription)
		{
			var table = new DataTable();
			table.Columns.Add("Code", typeof(byte));
			table.Columns.Add("Abbreviation");
			table.Columns.Add("Description");
			for (int i = 0; i < codeAbbreviationDescription.Length; i += 3)
				table.Rows.Add(codeAbbreviationDescription[i], codeAbbreviationDescription[i + 1], codeAbbreviationDescription[i + 2]);
			return table;
		}

		// The module's lists are read once and kept with the connection they were read through: the tests share one
		// scripted database, and each refreshes the lists already read after setting its answers.
		private static readonly ScriptedProvider Db = new ScriptedProvider();

		internal static ScriptedProvider Connect()
		{
			CoreProvisions.VELVATECRoadsoftMapAssembly = typeof(VELVATEC.Roadsoft.Map.PluginManager).Assembly;
			var db = Db;
			db.Commands.Clear();
			db.AnswerFor = null;
			db.ScalarFor = null;
			SharedDAL.OM = new DALRINOR.Roadsoft.Shared.TSQL.PCL.DAL(db, null);
			CoreUtils.GlobalUserInfo = new RSUserInfo(1, "tester", "", false, "", "", new ScriptedLogin(db));
			VELVATEC.Roadsoft.Sign.PCL.OM.DAL.OMDAL = (SignSQLServerDataAccessLayer)Activator.CreateInstance(typeof(SignSQLServerDataAccessLayer), true);
			return db;
		}

		// The support defaults pane opens on the stored defaults: the support's material is the value of the
		// support material list (read from its own zlkSIGN_ table) with the stored code, shown by its description,
		// and the list's descriptions are the ones offered; the type, base and locale lists are read as well.
		[Fact]
		public void SupportDefaultsOpenWithTheirMaterialFromItsList()
		{
			var db = Connect();
			var defaults = new DataTable();
			defaults.Columns.Add("Material", typeof(byte));
			defaults.Columns.Add("sDesc");
			defaults.Rows.Add(2, "Stop post");
			db.AnswerFor = sql => sql.Contains("zlkSIGN_SupportMaterial") ? LookupRows(1, "WD", "Wood", 2, "STL", "Steel")
				: sql == "SIGN_GetSupportDefaults" ? defaults : null;
			Lookups.RefreshLookups();
			var type = typeof(SignSQLServerDataAccessLayer).Assembly.GetType("VELVATEC.Roadsoft.Sign.SupportDefaultsForm", true);
			using (var form = (Form)Activator.CreateInstance(type, true))
			{
				form.Show();
				var grid = (PropertyGrid)form.Controls.Find("_SupportDefaultSmartPropertyGrid", true)[0];
				var material = grid.AllProperties().Single(p => p.DisplayName == "Material").Value;
				Assert.Equal("Steel", material.DisplayString);
				Assert.Same(Lookups.SupportMaterialLookup.GetByID(2), material.GetValue());
				Assert.Equal(new[] { "Wood", "Steel" }, material.GetDisplayedValues());
				foreach (string table in new[] { "zlkSIGN_SupportType", "zlkSIGN_BaseType", "zlkSIGN_LocaleType" })
					Assert.Contains(db.Commands, c => c.CommandText.Contains("FROM " + table));
				form.Close();
			}
		}

		// A material list is read from its table and a value added to it is stored in
		// that same table (the seven material and type lists share one kind of value, each with its own table).
		[Fact]
		public void SubstrateMaterialsAreReadFromAndAddedToTheirTable()
		{
			var db = Connect();
			db.AnswerFor = sql => sql.Contains("zlkSIGN_SubstrateMaterial") ? LookupRows(1, "ALU", "Aluminum") : null;
			db.ScalarFor = c => 2;
			Lookups.RefreshLookups();

			Assert.Equal(new[] { "Aluminum" }, Lookups.SubstrateMaterialLookup.Select(v => v.Description));
			Assert.Contains(db.Commands, c => c.CommandText.StartsWith("SELECT Code, Abbreviation, Description FROM zlkSIGN_SubstrateMaterial "));

			var added = new SubstrateMaterialLookupValue { Description = "Plywood", Abbreviation = "PLY" };
			Lookups.SubstrateMaterialLookup.Create(ref added);
			Assert.Contains(db.Commands, c => c.CommandText.Contains("INSERT INTO zlkSIGN_SubstrateMaterial"));
			Assert.Equal(2, added.ID);
		}

		// A support read from its row holds the values of the lists its type, material, base and locale codes
		// name; a code that its list lacks is kept as a value of its own with that code.
		[Fact]
		public void SupportDetailsHoldTheValuesOfTheirLists()
		{
			var db = Connect();
			var details = new DataTable();
			details.Columns.Add("Material", typeof(byte));
			details.Columns.Add("BaseType", typeof(byte));
			details.Rows.Add(2, 9);
			db.AnswerFor = sql => sql.Contains("zlkSIGN_SupportMaterial") ? LookupRows(1, "WD", "Wood", 2, "STL", "Steel")
				: sql == "SIGN_GetSupportDetails" ? details : null;
			Lookups.RefreshLookups();

			var support = new SupportDetails(5);
			Assert.Same(Lookups.SupportMaterialLookup.GetByID(2), support.Material);
			Assert.Equal("Steel", support.Material.Description);
			Assert.Equal(9, support.BaseType.ID);
		}

		// The support multi-edit form is made with its selection grid in the house look: its columns fill the
		// width while the frozen check box column keeps its own width (a grid can't fill with a frozen column).
		[Fact]
		public void SupportMultiEditFormKeepsItsFrozenSelectionColumn()
		{
			Connect();
			using (var form = new SupportMultiEditForm())
			{
				var grid = (DataGridView)form.Controls.Find("_SelectedSupportsDataGridView", true)[0];
				Assert.Equal(DataGridViewAutoSizeColumnsMode.Fill, grid.AutoSizeColumnsMode);
				Assert.True(grid.Columns["selectedColumn"].Frozen);
				Assert.Equal(DataGridViewAutoSizeColumnMode.None, grid.Columns["selectedColumn"].AutoSizeMode);
			}
		}
	}
}
