using System;
using System.IO;
using LorlaRel.RENNORIX;
using Xunit;

namespace Tests.Gis
{
    public class TopologyProjectionAndRasterTests
    {
        static DRAROVEL_Shape Shape(string kind)
        {
            DRAROVEL_Shape shp;
            double[] xy;
            switch (kind)
            {
                case "point":
                    shp = new DRAROVEL_ShapePoint();
                    xy = new double[] { 5, 5 };
                    break;
                case "arc":
                    shp = new DRAROVEL_ShapeArc(null, null, false, -1, null, DRAROVEL_DimensionType.XY);
                    xy = new double[] { 2, 2, 8, 8 };
                    break;
                default:
                    shp = new DRAROVEL_ShapePolygon(null, null, false, -1, null, DRAROVEL_DimensionType.XY);
                    xy = new double[] { 0, 0, 10, 0, 10, 10, 0, 10, 0, 0 };
                    break;
            }
            shp.AddPart();
            for (int i = 0; i < xy.Length; i += 2)
                shp.AddPoint(__Global.GisPoint(xy[i], xy[i + 1]));
            return shp;
        }

        [Theory]
        [InlineData("arc", "polygon", "T*F**F2*2")]
        [InlineData("point", "polygon", "******2*2")]
        [InlineData("point", "point", "0FFFFFFF2")]
        [InlineData("arc", "arc", "********2")]
        [InlineData("point", "arc", "********2")]
        public void TwoDimensionalExteriorCellsMatchTwo(string a, string b, string pattern)
        {
            // The point (5 5) and the arc (2 2, 8 8) lie inside the square 0..10; the exterior of
            // any shape in the plane meets the exterior of the other, and a polygon's interior,
            // in two dimensions.
            Assert.True(new DRAROVEL_Topology().Relate(Shape(a), Shape(b), pattern));
        }

        [Fact]
        public void WinkelTripelEastingUsesTheCosineOfTheStandardParallel()
        {
            var wgs = DRAROVEL_CSFactory.ByEPSG(4326);
            var wt = DRAROVEL_CSFactory.ByWKT(
                "PROJCS[\"Winkel_Tripel\",GEOGCS[\"WGS_84\",DATUM[\"WGS_1984\",SPHEROID[\"WGS_84\",6378137,298.257223563]]," +
                "PRIMEM[\"Greenwich\",0],UNIT[\"degree\",0.0174532925199433]],PROJECTION[\"Winkel_Tripel\"]," +
                "PARAMETER[\"central_meridian\",0],PARAMETER[\"standard_parallel_1\",50.46666666666667]," +
                "PARAMETER[\"false_easting\",0],PARAMETER[\"false_northing\",0],UNIT[\"metre\",1]]");

            // On the equator the Aitoff term equals the longitude, so x = a * lon * (1 + cos(lat1)) / 2.
            var p = wt.FromCS(wgs, new DRAROVEL_Point(90, 0));
            Assert.Equal(6378137 * Math.PI / 2 * (1 + Math.Cos(50.46666666666667 * Math.PI / 180)) / 2, p.X, 3);
        }

        [Theory]
        [InlineData(DRAROVEL_PixelFormat.RGB, 3)]
        [InlineData(DRAROVEL_PixelFormat.ARGB, 4)]
        public void BlockClippedAtTheRightEdgeKeepsItsRows(DRAROVEL_PixelFormat format, int bytesPerPixel)
        {
            string dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            try
            {
                string path = Path.Combine(dir, "block.bmp");
                var sub = new DRAROVEL_LayerPixelSubFormat(format, false, DRAROVEL_PixelSubFormat.None, DRAROVEL_CompressionType.None, 0);
                // A block three pixels wide written at column 2 of a four-pixel image keeps two
                // columns of each of its two rows.
                using (var bmp = new DRAROVEL_FileBMP(path, __Global.GisExtent(0, 0, 4, 2), 4, 2, sub, 96, DRAROVEL_CSFactory.ByEPSG(4326)))
                    bmp.Write(2, 0, new[] { 0x010101, 0x020202, 0x030303, 0x040404, 0x050505, 0x060606 }, format, 3, 2);

                // Rows are stored bottom-up, so row 1 follows the 54-byte header: its columns 2
                // and 3 hold the first two source pixels of row 1.
                byte[] data = File.ReadAllBytes(path);
                Assert.Equal(4, data[54 + 2 * bytesPerPixel]);
                Assert.Equal(5, data[54 + 3 * bytesPerPixel]);
            }
            finally
            {
                Directory.Delete(dir, true);
            }
        }

        sealed class Minority : DRAROVEL_PixelFilterMinority
        {
            // Execute hands the kernel the 3 by 3 values around a pixel, row by row.
            public float Centre(params float[] block)
            {
                aBlock = block;
                iValueCnt = block.Length;
                srcNoData = -99999;
                srcValue = block[block.Length / 2];
                return procBlock();
            }
        }

        [Fact]
        public void MinorityReturnsTheRarestValueSeenTwice()
        {
            Assert.Equal(1f, new Minority().Centre(1, 1, 2, 2, 2, 2, 2, 2, 2));
        }

        [Fact]
        public void MapOfTheSameScaleWithALowerSeriesIsAddedAfterAMatchingLastMap()
        {
            var list = new DRAROVEL_FileCADRG_MapSeries();
            Func<string, DRAROVEL_FileCADRG_Map> map = code =>
                new DRAROVEL_FileCADRG_Map { Scale = 250000, SeriesCode = code, SeriesCodeId = list.GetSeriesCodeId(code) };
            list.AddUniqueMap(map("JG"));
            var incoming = new DRAROVEL_FileCADRG_MapSeries();
            incoming.AddUniqueMap(map("JG"));
            incoming.AddUniqueMap(map("TL"));

            list.AddUniqueMapSeries(incoming);
            Assert.True(list.InSeries(map("TL")));
        }
    }
}
