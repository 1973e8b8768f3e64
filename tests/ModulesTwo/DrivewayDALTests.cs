using System.Data.Common;
using System.Linq;
using Tests.SharedModels;
using VELVATEC.Roadsoft.Driveway;
using VELVATEC.Roadsoft.Driveway.OM;
using Xunit;

namespace Tests.ModulesTwo
{
	public class DrivewayDALTests
	{
		// A driveway saved without a culvert is saved again with the culvert fields at zero, as its
		// first save sent them.
		[Fact]
		public void ADrivewayWithoutACulvertIsUpdated()
		{
			var db = new ScriptedProvider();
			var driveway = new Driveway(12, 1.5m, 0.1m, "A", 7, 1, false, 0m, 0m)
			{
				ID = 9,
				SurfaceType = new DrivewaySurfaceTypeLookupValue(2, "Gravel")
			};

			new DrivewayDAL(db).Update(driveway);

			DbCommand update = db.Commands.Single(c => c.CommandText.Contains("DW_Update_Driveway_inventory"));
			Assert.Equal(9, update.Parameters["@ID"].Value);
			Assert.Equal(0, update.Parameters["@CulvType"].Value);
			Assert.Equal(false, update.Parameters["@Hazard"].Value);
		}
	}
}
