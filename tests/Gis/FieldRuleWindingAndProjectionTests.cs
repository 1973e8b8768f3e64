using System;
using LorlaRel.RENNORIX;
using Xunit;

namespace Tests.Gis
{
    public class FieldRuleWindingAndProjectionTests
    {
        const string Wgs84 = "GEOGCS[\"WGS_84\",DATUM[\"WGS_1984\",SPHEROID[\"WGS_84\",6378137,298.257223563]]," +
                              "PRIMEM[\"Greenwich\",0],UNIT[\"degree\",0.0174532925199433]]";

        static DRAROVEL_CSCoordinateSystem Projected(string projection)
        {
            return DRAROVEL_CSFactory.ByWKT("PROJCS[\"" + projection + "\"," + Wgs84 + ",PROJECTION[\"" + projection +
                                            "\"],PARAMETER[\"central_meridian\",0],UNIT[\"metre\",1]]");
        }

        [Fact]
        public void StoredDateTextResolvesToADate()
        {
            var fld = new DRAROVEL_FieldInfo { FieldType = DRAROVEL_FieldType.Date };
            Assert.Equal(new DateTime(2020, 3, 4), new DRAROVEL_FieldRule().ResolveGet("2020-03-04", fld));
        }

        [Fact]
        public void AnticlockwiseRingHasAnticlockwiseWinding()
        {
            var poly = new DRAROVEL_ShapePolygon();
            poly.AddPart();
            double[] xy = { 0, 0, 10, 0, 10, 10, 0, 10, 0, 0 };
            for (int i = 0; i < xy.Length; i += 2)
                poly.AddPoint(__Global.GisPoint(xy[i], xy[i + 1]));
            int[] parts = null, winding = null;
            DRAROVEL_GeometryFactory.GisPolygonPartsStatus(poly, ref parts, ref winding);
            Assert.Equal(-1, winding[0]);
        }

        [Fact]
        public void EditedCellRaisesColumnChanged()
        {
            var table = new DRAROVEL_DataTable();
            table.Columns.Add("NAME", typeof(string));
            var row = table.NewRow();
            table.Rows.Add(row);
            int raised = 0;
            table.ColumnChanged += (s, e) => raised++;
            row["NAME"] = "Main Street";
            Assert.Equal(1, raised);
        }

        [Fact]
        public void LayerWithoutSublayersFindsNone()
        {
            Assert.Null(new DRAROVEL_LayerSublayer().GetSubLayer("roads.main"));
        }

        [Fact]
        public void MollweidePointNearThePoleStaysBelowIt()
        {
            var wgs = DRAROVEL_CSFactory.ByEPSG(4326);
            var moll = Projected("Mollweide");
            double near = moll.FromCS(wgs, new DRAROVEL_Point(0, 88.5)).Y;
            double pole = moll.FromCS(wgs, new DRAROVEL_Point(0, 90)).Y;
            Assert.True(pole - near > 10000);
        }

        [Fact]
        public void HatanoPointBeyondTheMapIsRefused()
        {
            var wgs = DRAROVEL_CSFactory.ByEPSG(4326);
            var hat = Projected("Hatano");
            // 10800 km north lies inside the first bound of the inverse but beyond the second.
            var p = wgs.FromCS(hat, new DRAROVEL_Point(0, 10800000));
            Assert.True(p.Y > 1e300);
        }
    }
}
