using LorlaRel.RENNORIX;
using Xunit;

namespace Tests.Gis
{
    public class CrsAliasHueAndExtentTests
    {
        [Fact]
        public void Crs27AliasNamesNad27()
        {
            Assert.Equal(4267, __Global.CSGeographicCoordinateSystemList().ByWKT("CRS27").EPSG);
        }

        [Fact]
        public void HueOneIsRed()
        {
            var color = DRAROVEL_Color.FromAHSV(1, 1, 1, 1);
            Assert.Equal(new byte[] { 255, 0, 0 }, new[] { color.R, color.G, color.B });
        }

        [Theory]
        [InlineData(4807)]  // NTF (Paris): Paris prime meridian, grads
        [InlineData(4804)]  // Makassar (Jakarta): Jakarta prime meridian, degrees
        public void ExtentToWgsAppliesThePrimeMeridianAsThePointDoes(int epsg)
        {
            var cs = DRAROVEL_CSFactory.ByEPSG(epsg);
            var point = cs.ToWGS(new DRAROVEL_Point(1, 45));
            var extent = cs.ExtentToWGS(__Global.GisExtent(1, 45, 1, 45));
            Assert.Equal(point.X, extent.XMin, 9);
            Assert.Equal(point.X, extent.XMax, 9);
            var back = cs.ExtentFromWGS(extent);
            Assert.Equal(1, back.XMin, 9);
        }
    }
}
