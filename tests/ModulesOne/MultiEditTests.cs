using System;
using System.ComponentModel;
using System.Data;
using System.Data.Common;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DALRINOR.Roadsoft.Shared.PCL;
using Tests.ModulesTwo;
using Tests.SharedModels;
using VELVATEC.Roadsoft.Core;
using VELVATEC.Roadsoft.Road.MultiEdit;
using VELVATEC.Roadsoft.Road.OM;
using Xunit;

namespace Tests.ModulesOne
{
	/// <summary>The pages of the road multi-edit window, on the scripted database.</summary>
	public class MultiEditTests
	{
		/// <summary>
		/// This reaches private as well as public instance members for the reflection below.
		/// </summary>
		private const BindingFlags Members = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

		/// <summary>
		/// Codes count from 1, and the abbreviation is the first three letters, so each description
		/// needs at least three characters or Substring throws.
		/// </summary>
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

		/// <summary>A table of the segments' rows: an int ID column and the given columns, one row per array.</summary>
		private static DataTable Segments(string[] names, Type[] types, params object[][] rows)
		{
			var table = new DataTable();
			table.Columns.Add("ID", typeof(int));
			// types must be at least as long as names.
			for (int i = 0; i < names.Length; i++)
				table.Columns.Add(names[i], types[i]);
			// IDs count from 1 in the order the rows are given.
			int id = 1;
			foreach (object[] row in rows)
				table.Rows.Add(new object[] { id++ }.Concat(row).ToArray());
			return table;
		}

		/// <summary>
		/// The shared data layer and the global user are wired to one scripted provider.
		/// </summary>
		private static ScriptedProvider Login(Func<string, DataTable> answerFor)
		{
			CoreProvisions.VELVATECRoadsoftMapAssembly = typeof(Lookups).Assembly;
			var db = new ScriptedProvider();
			SharedDAL.OM = new DALRINOR.Roadsoft.Shared.TSQL.PCL.DAL(db, null);
			CoreUtils.GlobalUserInfo = new RSUserInfo(1, "tester", "", false, "", "", new ScriptedLogin(db));
			// SQL the callback leaves unanswered gets an empty table, so the pages' other queries
			// read no rows.
			db.AnswerFor = sql => answerFor(sql) ?? new DataTable();
			return db;
		}

		/// <summary>A multi-edit page with the segments the scripted select answers, preloaded.</summary>
		private static object Page(string name)
		{
			Type pageType = typeof(Lookups).Assembly.GetType("VELVATEC.Roadsoft.Road.MultiEdit." + name);
			// true allows the page's non-public constructor.
			object page = Activator.CreateInstance(pageType, true);
			pageType.GetMethod("LoadBindingSource", Members).Invoke(page, null);
			pageType.GetMethod("PreloadMultiEditValues").Invoke(page, null);
			return page;
		}

		private static object Get(object target, string property) => target.GetType().GetProperty(property, Members).GetValue(target);

		private static void Set(object target, string property, object value) => target.GetType().GetProperty(property, Members).SetValue(target, value);

		/// <summary>
		/// The empty parameter list picks the Save overload that takes no arguments.
		/// </summary>
		private static void Save(object page) => page.GetType().GetMethod("Save", Type.EmptyTypes).Invoke(page, null);

		private static string[] Names(DbCommand command) => command.Parameters.Cast<DbParameter>().Select(p => p.ParameterName).ToArray();

		/// <summary>
		/// Single throws if the parameter is missing or appears twice.
		/// </summary>
		private static object Parameter(DbCommand command, string name) => command.Parameters.Cast<DbParameter>().Single(p => p.ParameterName == name).Value;

		// Segments with differing restriction types: editing only the details saves them, with no type.
		[Fact]
		public void RestrictionSavesTheDetailsAloneWhenTheTypesDiffer()
		{
			var db = Login(sql =>
				sql.Contains("ROAD_MultiEditSelect_Restriction")
					? Segments(new[] { "RestrictionType", "Memo" }, new[] { typeof(int), typeof(string) },
						new object[] { 1, "Frost laws" }, new object[] { 2, "" })
					: null);
			object page = Page("Restriction");

			Set(page, "Memo", "Closed in spring");
			Save(page);

			// Single also proves the update was sent exactly once.
			DbCommand save = db.Commands.Single(c => c.CommandText.Contains("ROAD_MultiEditUpdate_Restriction"));
			// RestrictionType differs (1 and 2), so only the IDs and the memo are sent.
			Assert.Equal(new[] { "@IDs", "@RestrictMemo" }, Names(save));
			Assert.Equal("Closed in spring", Parameter(save, "@RestrictMemo"));
		}

		// A left curb rating edited without its rating year is saved.
		[Fact]
		public void CurbGutterSavesARatingEditedWithoutItsYear()
		{
			string[] columns = { "LCode", "RtgLCode", "RatingYearL", "ConfigLCode", "YearBuiltL", "RevealLCode",
				"RCode", "RtgRCode", "RatingYearR", "ConfigRCode", "YearBuiltR", "RevealRCode" };
			var db = Login(sql =>
				sql.Contains("ROAD_MultiEditSelect_CurbGutter")
					? Segments(columns, columns.Select(c => typeof(int)).ToArray(),
						new object[] { 1, 5, 2019, 1, 1990, 1, 1, 5, 2019, 1, 1990, 1 },
						new object[] { 1, 6, 2020, 1, 1990, 1, 1, 6, 2020, 1, 1990, 1 })
					: null);
			object page = Page("CurbGutter");

			((CurbGutter)Get(page, "Left")).Rating = 7;
			Save(page);

			DbCommand save = db.Commands.Single(c => c.CommandText.Contains("ROAD_MultiEditUpdate_CurbGutter"));
			Assert.Equal(new[] { "@IDs", "@RatingL" }, Names(save));
			// The rating reaches the command as a byte, not an int.
			Assert.Equal((byte)7, Parameter(save, "@RatingL"));
		}

		// A segment with no AADT stored leaves the count at its placeholder; the year both share is shown.
		[Fact]
		public void AADTPreloadsASelectionWithAMissingCount()
		{
			Login(sql =>
				sql.Contains("ROAD_MultiEditSelect_AADT")
					? Segments(new[] { "AADT", "AADT_Year", "AADT_Source", "HasTCountStation" },
						new[] { typeof(int), typeof(short), typeof(string), typeof(bool) },
						new object[] { DBNull.Value, (short)2020, "Counted", false },
						new object[] { 1200, (short)2020, "Counted", false })
					: null);
			object page = Page("AADT");

			var count = (VELVATEC.Roadsoft.Road.OM.AADT)Get(page, "TrafficCount");
			// One count is DBNull, so Count stays 0. Both years are 2020, so the year is shown.
			Assert.Equal(0, count.Count);
			Assert.Equal((short)2020, count.Year);
		}

		// Segments of mixed maintenance show "not maintained"; picking it applies it to all.
		[Fact]
		public void InventorySavesMaintainedByPickedOverMixedSegments()
		{
			string[] columns = { "Fips", "Lanes", "ThruLanes", "Width", "RightOfWay", "MaintainedBy", "acID", "ddID", "mtID", "ftID" };
			Type[] types = { typeof(int), typeof(byte), typeof(byte), typeof(decimal), typeof(decimal), typeof(bool), typeof(int), typeof(int), typeof(int), typeof(int) };
			var db = Login(sql =>
				sql.Contains("ROAD_MultiEditSelect_Inventory")
					? Segments(columns, types,
						new object[] { 1, (byte)2, (byte)2, 24m, 66m, true, 1, 1, 1, 1 },
						new object[] { 2, (byte)2, (byte)2, 24m, 66m, false, 1, 1, 1, 1 })
					: null);
			object page = Page("Inventory");
			// Mixed true and false preload as false.
			Assert.False((bool)Get(page, "MaintainedBy"));

			// Setting the shown value again still counts as a pick, and it is saved for every
			// segment.
			Set(page, "MaintainedBy", false);
			Save(page);

			DbCommand save = db.Commands.Single(c => c.CommandText.Contains("ROAD_MultiEditUpdate_Inventory"));
			Assert.Equal(false, Parameter(save, "@MaintainedBy"));
		}

		// The confirmation of the user-defined fields lists the field that was edited, by its own label,
		// and not the links under the fields before it.
		[Fact]
		public void GenericConfirmationListsTheEditedField()
		{
			var labels = new DataTable();
			foreach (string column in new[] { "InvLblGen1", "InvLblGen2", "InvLblGen3", "InvLblGen4" })
				labels.Columns.Add(column, typeof(string));
			// These are the labels of the four user-defined fields, and the third one, Fence, is
			// the one edited.
			labels.Rows.Add("Sign Kind", "Ditch", "Fence", "Lighting");
			string[] columns = { "FromDesc", "ToDesc", "Generic1Code", "Generic2Code", "Generic3Code", "Generic4Code",
				"Generic1", "Generic2", "Generic3", "Generic4" };
			Login(sql =>
				sql.Contains("ROAD_GenericRef") ? labels :
				sql.Contains("zlkROAD_InvGeneric") ? Values("Gravel", "Paved") :
				sql.Contains("ROAD_MultiEditSelect_Generic")
					? Segments(columns, columns.Select(c => c.EndsWith("Code") ? typeof(short) : typeof(string)).ToArray(),
						new object[] { "Main St", "Oak St", (short)1, (short)1, (short)1, (short)1, "Gravel", "Gravel", "Gravel", "Gravel" },
						new object[] { "Oak St", "Elm St", (short)1, (short)2, (short)1, (short)1, "Gravel", "Paved", "Gravel", "Gravel" })
					: null);

			// The window is made as the road module makes it; the Generic topic is bound as its link binds it.
			using (var form = new MultiEditForm(null, 0))
			{
				Type formType = typeof(MultiEditForm);
				var grid = (VisualHint.SmartPropertyGrid.PropertyGrid)formType.GetField("_PropertyGrid", Members).GetValue(form);
				var rows = (DataGridView)formType.GetField("_Grid", Members).GetValue(form);
				// A BindingContext of its own lets the grid bind rows without being on a shown
				// form.
				rows.BindingContext = new BindingContext();
				Type pageType = typeof(Lookups).Assembly.GetType("VELVATEC.Roadsoft.Road.MultiEdit.Generic");
				object page = Activator.CreateInstance(pageType, true);
				formType.GetField("_CurrentMultiEdit", Members).SetValue(form, page);
				((INotifyPropertyChanged)page).PropertyChanged += (PropertyChangedEventHandler)Delegate.CreateDelegate(typeof(PropertyChangedEventHandler), form,
					formType.GetMethod("_CurrentMultiEdit_PropertyChanged", Members));
				pageType.GetMethod("BindForEditing").Invoke(page, new object[] { grid, rows });
				pageType.GetMethod("PopulateSegmentsView").Invoke(page, new object[] { rows });
				pageType.GetMethod("PreloadMultiEditValues").Invoke(page, null);

				// The third field is set through its row, as the user picks it.
				grid.AllProperties().Single(p => p.DisplayName == "Fence").Value.SetValue("Paved");
				// The edited column is marked with the Info background.
				Assert.Equal(SystemColors.Info, rows.Columns["Generic3"].DefaultCellStyle.BackColor);

				// BuildMsg hands its text back through a by-reference parameter, read from args[0]
				// after Invoke.
				var args = new object[] { null };
				formType.GetMethod("BuildMsg", Members).Invoke(form, args);
				// Only the Fence line appears, although Generic2 already differed before the edit.
				Assert.Equal(Environment.NewLine + "Fence => Paved", args[0]);
			}
		}
	}
}
