using LorlaRel.RENNORIX;
using Xunit;

namespace Tests.Gis
{
    public class CSUnitsTests
    {
        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void ZeroIsFormattedAsANumber(bool areal)
        {
            // EPSG 9001 is the metre.
            DRAROVEL_CSUnits metre = __Global.CSUnitsList().ByEPSG(9001);
            string text = areal ? metre.AsAreal(0, false, "") : metre.AsLinear(0, false);
            // Zero must still be written as "0" followed by a space, not left empty.
            Assert.StartsWith("0 ", text);
        }

        [Fact]
        public void PrepareFindsTheFirstUnitOfTheList()
        {
            // With code -1 and empty names, only the type and factor are left to match. The first
            // match is expected to have EPSG 1025.
            DRAROVEL_CSUnits unit = __Global.CSUnitsList().Prepare(-1, "", "", DRAROVEL_CSUnitsType.Linear, 0.001);
            Assert.Equal(1025, unit.EPSG);
        }
    }
}
