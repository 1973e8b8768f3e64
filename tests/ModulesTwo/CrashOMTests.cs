using System;
using System.Data;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using VELVATEC.Roadsoft.Crash;
using VELVATEC.Roadsoft.Crash.OM;
using Xunit;

namespace Tests.ModulesTwo
{
	public class CrashOMTests
	{
		private static Tests.SharedModels.ScriptedProvider Connect()
		{
			// Reuses the sign tests' setup, then sets the static crash data layer. Passing true
			// allows the constructor that is not public.
			var db = SignLookupTests.Connect();
			VELVATEC.Roadsoft.Crash.OM.DAL.OMDAL = (ICrashOMDataAccessLayer)Activator.CreateInstance(typeof(CrashSQLServerDataAccessLayer), true);
			return db;
		}

		// The crashes listed on a road carry that road's number, the same as their road.
		[Fact]
		public void CrashLocationsOnARoadCarryItsNumber()
		{
			var db = Connect();
			var table = new DataTable();
			table.Columns.Add("ID", typeof(int));
			table.Columns.Add("UID", typeof(int));
			table.Columns.Add("PRName");
			table.Columns.Add("FWSegID", typeof(int));
			table.Columns.Add("MP", typeof(decimal));
			table.Columns.Add("IntName");
			table.Columns.Add("Lat");
			table.Columns.Add("Lon");
			table.Rows.Add(11, 21, "Grand River Ave", 31, 1.25m, "Main St", "42.7", "-84.5");
			// Only this procedure gets rows. Every other query gets null.
			db.AnswerFor = sql => sql == "CRASH_GetCrashLocationsOnPR" ? table : null;

			// The table has no PR column, so 1204 can come only from the call.
			var location = Assert.Single(CrashLocation.GetCrashLocationsOnPR(1204, false));
			Assert.Equal(1204, location.PRNo);
			Assert.Equal(1204, location.PR.PRNo);
		}

		// An area code is edited, then a crash with none: closing the list without picking keeps none, not the
		// code chosen before.
		[Fact]
		public void AreaCodeEditorKeepsNoValueWhenNothingIsPicked()
		{
			var db = Connect();
			var codes = new DataTable();
			codes.Columns.Add("Code", typeof(int));
			codes.Columns.Add("Description");
			codes.Rows.Add(1, "City");
			codes.Rows.Add(99, "Unknown");
			db.AnswerFor = sql => sql.Contains("zlkCRASH_AreaCode") ? codes : null;
			// The lookup is static. Refreshing it makes it read these codes, not ones left by an
			// earlier test.
			Lookups.AreaCode.Refresh();
			var service = new Tests.SharedModels.ClosedDropDown();
			UITypeEditor editor = new AreaCodeLookupListBoxEditor();
			var city = Lookups.AreaCode.GetByID(1);
			Assert.Same(city, editor.EditValue(null, service, city));
			// The code is edited first and the empty value second. A choice kept from the first
			// edit would show up here instead of null.
			Assert.Null(editor.EditValue(null, service, null));
		}
	}
}
