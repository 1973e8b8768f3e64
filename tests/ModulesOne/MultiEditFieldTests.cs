using System;
using System.Data;
using System.Data.Common;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DALRINOR.Roadsoft.Shared.PCL;
using Tests.ModulesTwo;
using Tests.SharedModels;
using VELVATEC.Roadsoft.Core;
using VELVATEC.Roadsoft.Road.OM;
using Xunit;

namespace Tests.ModulesOne
{
	/// <summary>The framework and surface rating pages of the road multi-edit window, on the scripted database.</summary>
	public class MultiEditFieldTests
	{
		private const BindingFlags Members = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

		/// <summary>A table of the segments' rows: an int ID column and the given int columns, one row per array.</summary>
		private static DataTable Segments(string[] names, params object[][] rows)
		{
			var table = new DataTable();
			table.Columns.Add("ID", typeof(int));
			foreach (string name in names)
				table.Columns.Add(name, typeof(int));
			int id = 1;
			foreach (object[] row in rows)
				table.Rows.Add(new object[] { id++ }.Concat(row).ToArray());
			return table;
		}

		private static ScriptedProvider Login(Func<string, DataTable> answerFor)
		{
			CoreProvisions.VELVATECRoadsoftMapAssembly = typeof(Lookups).Assembly;
			var db = new ScriptedProvider();
			SharedDAL.OM = new DALRINOR.Roadsoft.Shared.TSQL.PCL.DAL(db, null);
			CoreUtils.GlobalUserInfo = new RSUserInfo(1, "tester", "", false, "", "", new ScriptedLogin(db));
			db.AnswerFor = sql => answerFor(sql) ?? new DataTable();
			return db;
		}

		/// <summary>A multi-edit page with the segments the scripted select answers, preloaded.</summary>
		private static object Page(string name)
		{
			Type pageType = typeof(Lookups).Assembly.GetType("VELVATEC.Roadsoft.Road.MultiEdit." + name);
			object page = Activator.CreateInstance(pageType, true);
			pageType.GetMethod("LoadBindingSource", Members).Invoke(page, null);
			pageType.GetMethod("PreloadMultiEditValues").Invoke(page, null);
			return page;
		}

		// An owner picked before the selection is reloaded is still saved (the other fields differ, so no lookup is read).
		[Fact]
		public void FrameworkSavesAFieldSetBeforeAReload()
		{
			string[] columns = { "LegalSystemCode", "NFCCode", "NHSCode", "RU_LCode", "RU_RCode", "GovOwnerCode" };
			var db = Login(sql =>
				sql.Contains("ROAD_MultiEditSelect_Framework")
					? Segments(columns, new object[] { 1, 1, 1, 1, 1, 2 }, new object[] { 2, 2, 2, 2, 2, 2 })
					: null);
			object page = Page("Framework");

			page.GetType().GetProperty("GovernmentOwner").SetValue(page, (GovOwner)3);
			page.GetType().GetMethod("PreloadMultiEditValues").Invoke(page, null);
			page.GetType().GetMethod("Save", Type.EmptyTypes).Invoke(page, null);

			DbCommand save = db.Commands.Single(c => c.CommandText.Contains("ROAD_MultiEditUpdate_Framework"));
			Assert.Equal((GovOwner)3, save.Parameters.Cast<DbParameter>().Single(p => p.ParameterName == "@GovernmentOwner").Value);
		}

		// Segments of a non-pavement surface are rated on the non-pavement scale.
		[Fact]
		public void SurfaceRatingOffersTheNonPavementScaleForNonPavementSegments()
		{
			var subtypes = new DataTable();
			subtypes.Columns.Add("Code", typeof(int));
			subtypes.Columns.Add("SurfTypeID", typeof(short));
			subtypes.Columns.Add("Description", typeof(string));
			subtypes.Columns.Add("RatingType", typeof(byte));
			subtypes.Rows.Add(4, (short)2, "Gravel", (byte)SurfaceSubtype.RatingType.NonPavement);
			Login(sql =>
				sql.Contains("ROAD_zlk_SurfaceSubType") ? subtypes :
				sql.Contains("ROAD_MultiEditSelect_SurfaceRating") ? Segments(new[] { "SurfaceSubType" }, new object[] { 4 }, new object[] { 4 }) :
				null);
			Lookups.ResetLookup(nameof(Lookups.SurfaceSubTypeLookup));
			object page = Page("SurfaceRating");

			using (var grid = new VisualHint.SmartPropertyGrid.PropertyGrid())
			using (var rows = new DataGridView())
			{
				page.GetType().GetMethod("BindForEditing").Invoke(page, new object[] { grid, rows });

				Assert.Equal(typeof(NonPavementPaserRatings), grid.AllProperties().Single(p => p.DisplayName == "Rating").Value.UnderlyingType);
			}
			Lookups.ResetLookup(nameof(Lookups.SurfaceSubTypeLookup));
		}
	}
}
