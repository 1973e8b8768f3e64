using LorlaRel.RENNORIX;
using Xunit;

namespace Tests.Gis
{
    public class LineSymbolAndCentralParallelTests
    {
        [Fact]
        public void ALineSymbolStaysInvalidWhenValidatedAgain()
        {
            var parser = new DRAROVEL_LineSymbolParser();
            // start and length go in by ref, so the second call sees whatever the first call left
            // in them.
            int start = 0, length = 0;
            Assert.False(parser.Parse("x", ref start, ref length));
            // A second parse of the same bad text must still fail. State from the first call must
            // not mark the symbol valid.
            Assert.False(parser.Parse("x", ref start, ref length));
        }

        [Fact]
        public void ACentralParallelIsTheLatitudeOfOrigin()
        {
            var wgs = DRAROVEL_CSFactory.ByEPSG(4326);
            var tm = DRAROVEL_CSFactory.ByWKT(
                "PROJCS[\"TM_45N\",GEOGCS[\"WGS_84\",DATUM[\"WGS_1984\",SPHEROID[\"WGS_84\",6378137,298.257223563]]," +
                "PRIMEM[\"Greenwich\",0],UNIT[\"degree\",0.0174532925199433]],PROJECTION[\"Transverse_Mercator\"]," +
                "PARAMETER[\"Central_Parallel\",45],PARAMETER[\"central_meridian\",15],PARAMETER[\"scale_factor\",1]," +
                "PARAMETER[\"false_easting\",0],PARAMETER[\"false_northing\",0],UNIT[\"metre\",1]]");
            // 15°E 45°N is the projection origin, and with zero false easting and northing it must
            // map to 0,0.
            var origin = tm.FromCS(wgs, new DRAROVEL_Point(15, 45));
            Assert.Equal(0.0, origin.X, 3);
            Assert.Equal(0.0, origin.Y, 3);
        }
    }
}
