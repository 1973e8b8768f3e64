using System.Linq;
using DALRINOR.Roadsoft.Stormwater.OM.PCL;
using Xunit;

namespace Tests.SharedModels
{
	public class StormwaterTests
	{
		[Fact]
		public void WaterTestUnitsAreSeededWithTheirStoredIDsAndDescriptions()
		{
			var units = new LiquidMaterialTestUnitLookupValue().SeedValues().Cast<LiquidMaterialTestUnitLookupValue>().ToList();

			Assert.Equal(new[] { 1, 2, 3 }, units.Select(v => v.ID));
			Assert.Equal(new[] { "Parts Per Million", "Parts Per Billion", "Miligram Per Liter" }, units.Select(v => v.Description));
		}
	}
}
