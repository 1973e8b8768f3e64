using LorlaRel.RENNORIX;
using Xunit;

namespace Tests.Gis
{
    public class CoordinateSystemTests
    {
        [Fact]
        public void Wgs84PointGoesToUtm33NAndBack()
        {
            var wgs = DRAROVEL_CSFactory.ByEPSG(4326);
            // The predefined projected table (EPSG 32633 among it) is not in the tree, so zone 33N
            // is given by its WKT.
            var utm = DRAROVEL_CSFactory.ByWKT(
                "PROJCS[\"WGS_84_UTM_zone_33N\",GEOGCS[\"WGS_84\",DATUM[\"WGS_1984\",SPHEROID[\"WGS_84\",6378137,298.257223563]]," +
                "PRIMEM[\"Greenwich\",0],UNIT[\"degree\",0.0174532925199433]],PROJECTION[\"Transverse_Mercator\"]," +
                "PARAMETER[\"latitude_of_origin\",0],PARAMETER[\"central_meridian\",15],PARAMETER[\"scale_factor\",0.9996]," +
                "PARAMETER[\"false_easting\",500000],PARAMETER[\"false_northing\",0],UNIT[\"metre\",1]]");

            // On the central meridian (15°E) the easting is the false easting; at 45°N the northing
            // is 0.9996 times the WGS84 meridian arc of 4984944.38 m.
            var onMeridian = utm.FromCS(wgs, new DRAROVEL_Point(15, 45));
            Assert.Equal(500000.0, onMeridian.X, 2);
            Assert.Equal(4982950.4, onMeridian.Y, 0);

            var pt = new DRAROVEL_Point(16.5, 48.2);
            var back = wgs.FromCS(utm, utm.FromCS(wgs, pt));
            Assert.Equal(pt.X, back.X, 7);
            Assert.Equal(pt.Y, back.Y, 7);
        }
    }
}
