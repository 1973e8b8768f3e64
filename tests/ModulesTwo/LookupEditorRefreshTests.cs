using System;
using System.Data;
using System.Drawing.Design;
using DALRINOR.SmartPropertyGrid;
using VELVATEC.Roadsoft.Crash;
using VELVATEC.Roadsoft.Crash.OM;
using Xunit;
using InterchangeLookups = VELVATEC.Roadsoft.Interchange.Lookups;

namespace Tests.ModulesTwo
{
	public class LookupEditorRefreshTests
	{
		private static DataTable Codes(int count)
		{
			var table = new DataTable();
			table.Columns.Add("Code", typeof(int));
			table.Columns.Add("Description");
			for (int code = 1; code <= count; code++)
				table.Rows.Add(code, "Code " + code);
			return table;
		}

		// The code table gains a row after the editor was built and the editor is told so: the list dropped
		// down for a property with no value yet holds the new row.
		private static void NewCodesShownForNoValue(string table, Func<ListBoxEditor> create, Action markUpdated)
		{
			var db = SignLookupTests.Connect();
			VELVATEC.Roadsoft.Crash.OM.DAL.OMDAL = (ICrashOMDataAccessLayer)Activator.CreateInstance(typeof(CrashSQLServerDataAccessLayer), true);
			db.AnswerFor = sql => sql.Contains(table) ? Codes(2) : null;
			ListBoxEditor editor = create();
			Assert.Equal(2, editor.ListBoxControl.Items.Count);

			db.AnswerFor = sql => sql.Contains(table) ? Codes(3) : null;
			markUpdated();
			Assert.Null(((UITypeEditor)editor).EditValue(null, new Tests.SharedModels.ClosedDropDown(), null));
			Assert.Equal(3, editor.ListBoxControl.Items.Count);
		}

		[Fact]
		public void MedianType2EditorShowsNewCodesForNoValue()
		{
			NewCodesShownForNoValue("zlkINTCHG_MedianType2", () =>
			{
				InterchangeLookups.MedianType2Lookup.Refresh();
				return new VELVATEC.Roadsoft.Interchange.MedianType2LookupListBoxEditor();
			}, () => VELVATEC.Roadsoft.Interchange.MedianType2LookupListBoxEditor.ItemsUpdated = true);
		}

		[Fact]
		public void AutoSystemEditorShowsNewCodesForNoValue()
		{
			NewCodesShownForNoValue("zlkCRASH_VehicleAutoSystem", () =>
			{
				VELVATEC.Roadsoft.Crash.OM.Lookups.AutoSystem.Refresh();
				return new AutoSystemLookupListBoxEditor();
			}, () => AutoSystemLookupListBoxEditor.ItemsUpdated = true);
		}
	}
}
