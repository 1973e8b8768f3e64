using System.Data;
using System.Reflection;
using DALRINOR.Roadsoft.Bridge.Brirotra;
using Xunit;

namespace Tests.ModulesTwo
{
	public class BrirotraTests
	{
		// Only bridges read as new or moved are sent on to be located, with the inventory's latitude and
		// longitude carried over; PRNo, MP and FWSegID stay for the locating step.
		[Fact]
		public void OnlyNewOrMovedBridgesAreLocated()
		{
			var bridges = new DataTable();
			bridges.Columns.Add("StructureNumber", typeof(int));
			bridges.Columns.Add("Facility", typeof(string));
			bridges.Columns.Add("Latitude", typeof(double));
			bridges.Columns.Add("Longitude", typeof(double));
			bridges.Columns.Add("IsNew", typeof(bool));
			bridges.Columns.Add("IsAdjusted", typeof(bool));
			bridges.Rows.Add(11, "Unchanged Rd", 46.1, -120.1, false, false);
			bridges.Rows.Add(12, "New Rd", 46.2, -120.2, true, false);
			bridges.Rows.Add(13, "Moved Rd", 46.3, -120.3, false, true);

			var located = (DataTable)typeof(BrirotraBridgePlugin)
				.GetMethod("ImportBridgeData_SetupLocationDataTable", BindingFlags.NonPublic | BindingFlags.Instance)
				.Invoke(new BrirotraBridgePlugin(), new object[] { bridges });

			Assert.Equal(2, located.Rows.Count);
			Assert.Equal(new object[] { 12, "New Rd", 46.2, -120.2 }, new[] { located.Rows[0]["StructureNumber"], located.Rows[0]["Facility"], located.Rows[0]["Lat"], located.Rows[0]["Lon"] });
			Assert.Equal(13, located.Rows[1]["StructureNumber"]);
			Assert.Equal(System.DBNull.Value, located.Rows[1]["PRNo"]);
		}
	}
}
