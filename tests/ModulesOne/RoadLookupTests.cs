using System;
using System.Data;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DALRINOR.Roadsoft.Shared.PCL;
using Tests.ModulesTwo;
using Tests.SharedModels;
using VELVATEC.Roadsoft.Core;
using VELVATEC.Roadsoft.Road.OM;
using Xunit;
using PropertyGrid = VisualHint.SmartPropertyGrid.PropertyGrid;

namespace Tests.ModulesOne
{
	public class RoadLookupTests
	{
		private static DataTable Values(params string[] descriptions)
		{
			var table = new DataTable();
			table.Columns.Add("Code", typeof(int));
			table.Columns.Add("Abbreviation", typeof(string));
			table.Columns.Add("Description", typeof(string));
			for (int i = 0; i < descriptions.Length; i++)
				table.Rows.Add(i + 1, descriptions[i].Substring(0, 3), descriptions[i]);
			return table;
		}

		// The curb and gutter page of the multi-edit window (it raised on its lookups before) opens on the
		// scripted database: its type, reveal and configuration lists are read from their tables, and the
		// other lookups that raised read theirs (the NHS's as the road entity model names it).
		[Fact]
		public void CurbGutterPageAndTheSegmentLookupsReadTheirTables()
		{
			// The core reads its version from the map program's assembly; the road module's stands for it here.
			CoreProvisions.VELVATECRoadsoftMapAssembly = typeof(Lookups).Assembly;
			var db = new ScriptedProvider();
			SharedDAL.OM = new DALRINOR.Roadsoft.Shared.TSQL.PCL.DAL(db, null);
			CoreUtils.GlobalUserInfo = new RSUserInfo(1, "tester", "", false, "", "", new ScriptedLogin(db));
			db.AnswerFor = sql =>
				sql.Contains("zlkROAD_CurbType") ? Values("Barrier", "Mountable") :
				sql.Contains("zlkROAD_CurbReveal") ? Values("Six Inch") :
				sql.Contains("zlkROAD_CurbConfiguration") ? Values("Curb Only", "Curb and Gutter") :
				sql.Contains("zlkROAD_RestrictType") ? Values("Seasonal", "Truck") :
				sql.Contains("zlkFW_NHS") ? Values("Not on NHS", "On NHS") :
				sql.Contains("zlkFW_IRRClass") ? Values("Class One") :
				sql.Contains("zlkFW_IRRCode") ? Values("Code One") :
				sql.Contains("zlkROAD_RatingPurpose") ? Values("Validated", "Planning") :
				new DataTable();

			Type pageType = typeof(Lookups).Assembly.GetType("VELVATEC.Roadsoft.Road.MultiEdit.CurbGutter");
			object page = Activator.CreateInstance(pageType, true);
			using (var grid = new PropertyGrid())
			using (var rows = new DataGridView())
			{
				pageType.GetMethod("BindForEditing").Invoke(page, new object[] { grid, rows });
				Assert.Equal(new[] { "Left Curb and Gutter", "Right Curb and Gutter" },
					grid.AllProperties().Select(p => p.DisplayName).Where(n => n.EndsWith("Gutter")));
			}

			var curb = new CurbGutter(2, 0, 0, 2, 0, 1);
			Assert.Equal("Mountable", curb.Type.Description);
			Assert.Equal("Six Inch", curb.Reveal.Description);
			Assert.Equal("Curb and Gutter", curb.Configuration.Description);
			Assert.Equal("Truck", new Restriction(2, "").RestrictionType.Description);
			Assert.Equal("On NHS", Lookups.NHSLookup.GetByID(2).Description);
			Assert.Equal("Class One", Lookups.IRRClassLookup.GetByID(1).Description);
			Assert.Equal("Code One", Lookups.IRRCodeLookup.GetByID(1).Description);
			Assert.Equal(new[] { "Planning", "Validated" }, Lookups.RatingPurposeLookup.Select(v => v.Description).OrderBy(d => d));
		}
	}
}
