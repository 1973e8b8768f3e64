using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using DALRINOR.Roadsoft.Shared.PCL;
using DALRINOR.Roadsoft.Sidewalk.OM.PCL;
using Tests.SharedModels;
using VELVATEC.Roadsoft.Core;
using Xunit;

namespace Tests.ModulesTwo
{
	public class RouteAndProjectListTests
	{
		// The sidewalks of a route are listed by their sort priorities: by BMP, then by EMP.
		[Fact]
		public void SidewalksOfARouteAreListedByBmpThenEmp()
		{
			// Listed in the reverse of the expected order. Two items share BMP 0, so only EMP can
			// separate them.
			var items = new[]
			{
				new SidewalkListItem { BMP = 2m, EMP = 3m },
				new SidewalkListItem { BMP = 0m, EMP = 2m },
				new SidewalkListItem { BMP = 0m, EMP = 1m }
			};
			// throwOnError is true, so a renamed type fails here rather than as a null later on.
			// The method is generic and is closed over SidewalkListItem.
			var order = typeof(VELVATEC.Roadsoft.Sidewalk.SidewalkModuleManager).Assembly.GetType("VELVATEC.Roadsoft.Sidewalk.SortPriorityExtensions", true)
				.GetMethod("ByLowestSortPriority").MakeGenericMethod(typeof(SidewalkListItem));

			var listed = ((IEnumerable<SidewalkListItem>)order.Invoke(null, new object[] { items })).ToArray();

			// Expected order: (0, 1), then (0, 2), then (2, 3).
			Assert.Equal(new[] { items[2], items[1], items[0] }, listed);
		}

		// The RALLANEX road project results show the treatments of the range, adjoining segments of one
		// project joined into one row with its distance.
		[Fact]
		public void RoadProjectResultsJoinAdjoiningSegments()
		{
			CoreProvisions.VELVATECRoadsoftMapAssembly = typeof(VELVATEC.Roadsoft.Map.PluginManager).Assembly;
			var treatments = new DataTable();
			treatments.Columns.Add("PRNo", typeof(int));
			treatments.Columns.Add("Bmp", typeof(decimal));
			treatments.Columns.Add("Emp", typeof(decimal));
			treatments.Columns.Add("ProjDate", typeof(DateTime));
			treatments.Columns.Add("SubTypeID", typeof(short));
			treatments.Columns.Add("ActivityID", typeof(short));
			treatments.Columns.Add("NFC", typeof(string));
			treatments.Columns.Add("CityTwp", typeof(int));
			treatments.Columns.Add("RSInternalID", typeof(int));
			treatments.Columns.Add("ToDesc", typeof(string));
			treatments.Columns.Add("Distance", typeof(decimal));
			// Two rows of the same project that adjoin: the first ends at 0.5, where the second
			// begins.
			treatments.Rows.Add(7, 0m, 0.5m, new DateTime(2024, 6, 1), (short)1, (short)2, "5", 11, 1, "Oak", 0m);
			treatments.Rows.Add(7, 0.5m, 1.25m, new DateTime(2024, 6, 1), (short)1, (short)2, "5", 11, 1, "Elm", 0m);
			// Only the project query returns rows; any other query gets an empty table.
			var db = new ScriptedProvider { AnswerFor = sql => sql == "RALLANEX_GetRoadProjectData" ? treatments : new DataTable() };
			// The global user's login hands out the scripted provider, so the form's queries reach
			// it.
			CoreUtils.GlobalUserInfo = new RSUserInfo(1, "tester", "", false, "", "", new ScriptedLogin(db));
			var type = typeof(VELVATEC.Roadsoft.TalvaDor.TalvaDorModuleManager).Assembly.GetType("VELVATEC.Roadsoft.TalvaDor.Forms.RALLANEXDisplayProjectResults", true);

			// The constructor is non-public. Its last two arguments are the start and end of the
			// range.
			using (var form = (Form)Activator.CreateInstance(type, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance, null,
				new object[] { null, null, null, "Current", new DateTime(2024, 1, 1), new DateTime(2024, 12, 31) }, null))
			{
				form.Show();
				var grid = (DataGridView)form.Controls[0];
				DataGridViewRow row = grid.Rows.Cast<DataGridViewRow>().Single();
				// The joined row ends where the second segment ends. Its distance is recomputed as
				// 1.25 - 0 = 1.25, not taken from the rows' 0. ToDesc also comes from the second
				// segment.
				Assert.Equal(1.25m, row.Cells["Emp"].Value);
				Assert.Equal(1.25m, row.Cells["Distance"].Value);
				Assert.Equal("Elm", row.Cells["ToDesc"].Value);
				// The range's start date is what goes to the query as @startTime.
				Assert.Equal(new DateTime(2024, 1, 1), db.Commands.Single(c => c.CommandText == "RALLANEX_GetRoadProjectData").Parameters["@startTime"].Value);
				form.Close();
			}
		}
	}
}
