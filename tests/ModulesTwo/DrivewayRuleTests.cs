using System;
using VELVATEC.Roadsoft.Driveway;
using VELVATEC.Roadsoft.Driveway.OM;
using VELVATEC.Roadsoft.Shared.PCL;
using Xunit;

namespace Tests.ModulesTwo
{
	public class DrivewayRuleTests
	{
		// The user's driveway defaults go onto a new driveway only where a default is set: a sight distance
		// brings its unit along, one left at zero keeps the driveway's own value and unit, and the default
		// memo is added on a new line after the driveway's memo.
		[Fact]
		public void DefaultsFillOnlyWhatIsSet()
		{
			var defaults = new DrivewayDefaultSettings
			{
				SurfaceType = DrivewaySurfaceTypeLookupValue.UndefinedValue,
				LeftSight = 150,
				LeftSightUnit = GlobalLengthUnit.Meters,
				RightSightUnit = GlobalLengthUnit.Meters,
				Memo = "Shared drive"
			};
			var driveway = new Driveway(12, 1.5m, 0.1m, "A", 7, 1, false, 0m, 0m)
			{
				RightSight = 40,
				RightSightUnit = GlobalLengthUnit.Feet,
				Memo = "Gravel"
			};

			defaults.Apply(driveway);

			Assert.Equal(150, driveway.LeftSight);
			Assert.Equal(GlobalLengthUnit.Meters, driveway.LeftSightUnit);
			Assert.Equal(40, driveway.RightSight);
			Assert.Equal(GlobalLengthUnit.Feet, driveway.RightSightUnit);
			Assert.Equal("Gravel" + Environment.NewLine + "Shared drive", driveway.Memo);
		}

		// Defaults whose surface type was never chosen leave the driveway's own surface type.
		[Fact]
		public void DefaultsWithoutASurfaceTypeKeepTheDrivewaysOwn()
		{
			var gravel = new DrivewaySurfaceTypeLookupValue(2, "Gravel");
			var driveway = new Driveway(12, 1.5m, 0.1m, "A", 7, 1, false, 0m, 0m) { SurfaceType = gravel };

			new DrivewayDefaultSettings { LeftSight = 150 }.Apply(driveway);

			Assert.Same(gravel, driveway.SurfaceType);
		}
	}
}
