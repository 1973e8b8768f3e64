using System;
using System.Data.SqlClient;
using System.Linq;
using Tests.SharedModels;
using VELVATEC.Roadsoft.Core;
using VELVATEC.Roadsoft.Shared.OM;
using Xunit;

namespace Tests.RoadsoftCore
{
	public class FWChangeTests
	{
		[Fact]
		public void UpdateStoresTheEditedLocationAndRoad()
		{
			var db = new ScriptedProvider();
			var change = new FWChange(7, 3, new DateTime(2024, 5, 1), "FW24", false, new byte[0], "FWChange.png", "", new DateTime(2024, 5, 2), "", "Missing road",
				"42.1", "-84.5", 1200, "Old Rd");
			// The edits made after construction, not the constructor's values, must reach the
			// UPDATE.
			change.Latitude = "42.7";
			change.Longitude = "-84.9";
			change.PRNo = 1300;
			change.RoadName = "Main St";

			new FWChangeDAL(db).Update(change);

			// Update issues exactly one command, whose parameters are read by name.
			var parameters = db.Commands.Single().Parameters.Cast<SqlParameter>().ToDictionary(p => p.ParameterName, p => p.Value);
			Assert.Equal("42.7", parameters["@Latitude"]);
			Assert.Equal("-84.9", parameters["@Longitude"]);
			Assert.Equal(1300, parameters["@PRNo"]);
			Assert.Equal("Main St", parameters["@RoadName"]);
		}
	}
}
