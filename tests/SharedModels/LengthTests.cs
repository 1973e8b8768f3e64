using VELVATEC.Roadsoft.Shared.Length;
using VELVATEC.Roadsoft.Shared.PCL;
using Xunit;

namespace Tests.SharedModels
{
	public class LengthTests
	{
		[Fact]
		public void StoredFeetReadBackAndAddedInAnotherUnit()
		{
			// "3:2" is how a length of 3 feet is stored: the magnitude and the LengthUnit row ID.
			Length stored = Length.FromString("3:2");

			Length sum = stored + new Inch(6);

			Assert.Equal(GlobalLengthUnit.Feet, sum.Unit);
			Assert.Equal(3.5m, sum.ToDecimal());
			Assert.Equal(42m, sum.ToInches().ToDecimal());
			Assert.Equal("3:2", stored.ToString());
		}
	}
}
