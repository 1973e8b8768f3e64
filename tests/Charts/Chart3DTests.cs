using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Linq;
using C1.Win.C1Chart3D;
using Xunit;

namespace Tests.Charts
{
    public class Chart3DTests
    {
        // A saddle z = (i - 3.5)^2 - (j - 3.5)^2 on an 8 x 8 grid, or its mirror image.
        private static Bitmap RenderSurface(int sign, bool zoned = false, bool floorZoned = false)
        {
            using (var chart = new C1Chart3D())
            {
                chart.ChartGroups[0].Contour.IsZoned = zoned;
                chart.ChartArea.View.Floor.IsZoned = floorZoned;
                var z = new double[8, 8];
                for (int i = 0; i < 8; i++)
                    for (int j = 0; j < 8; j++)
                        z[i, j] = sign * ((i - 3.5) * (i - 3.5) - (j - 3.5) * (j - 3.5));
                chart.ChartGroups[0].ChartType = Chart3DTypeEnum.Surface;
                chart.ChartGroups[0].ChartData.Set = new Chart3DDataSetGrid(0, 0, 1, 1, z);
                return (Bitmap)chart.GetImage(ImageFormat.Bmp, new Size(300, 240));
            }
        }

        [Fact]
        public void ScreenPointOfADataPointMapsBackToIt()
        {
            using (var chart = new C1Chart3D())
            {
                var z = new double[8, 8];
                for (int i = 0; i < 8; i++)
                    for (int j = 0; j < 8; j++)
                        z[i, j] = i + 2 * j;
                chart.Size = new Size(300, 240);
                chart.ChartGroups[0].ChartData.Set = new Chart3DDataSetGrid(0, 0, 1, 1, z);
                using (var bmp = new Bitmap(300, 240))
                    chart.DrawToBitmap(bmp, new Rectangle(0, 0, 300, 240));
                var data = chart.ChartGroups[0].ChartData;
                int sx = 0, sy = 0;
                Assert.True(data.DataCoordToCoord(5.0, 3.0, z[5, 3], ref sx, ref sy));
                double x = 0, y = 0, v = 0;
                Assert.True(data.CoordToDataCoord(sx, sy, ref x, ref y, ref v));
                Assert.Equal(new[] { 5.0, 3.0, z[5, 3] }, new[] { x, y, v });
            }
        }

        private static int CountColouredPixels(Bitmap bmp)
        {
            int n = 0;
            for (int x = 0; x < bmp.Width; x += 2)
                for (int y = 0; y < bmp.Height; y += 2)
                    if (bmp.GetPixel(x, y).GetSaturation() > 0.5f)
                        n++;
            return n;
        }

        [Fact]
        public void ZonedSurfaceIsFilledWithTheZoneColours()
        {
            using (Bitmap plain = RenderSurface(1), zoned = RenderSurface(1, true))
            {
                Assert.Equal(0, CountColouredPixels(plain));
                Assert.True(CountColouredPixels(zoned) > 1000, CountColouredPixels(zoned) + " coloured pixels");
            }
        }

        [Fact]
        public void FloorZonesAreDrawnOnTheFloor()
        {
            // The surface itself is not zoned (no coloured pixel, as above): the colours are the
            // floor's, where the surface does not cover it.
            using (Bitmap floor = RenderSurface(1, floorZoned: true))
                Assert.True(CountColouredPixels(floor) > 500, CountColouredPixels(floor) + " coloured pixels");
        }

        [Fact]
        public void SurfaceRendersItsData()
        {
            using (Bitmap saddle = RenderSurface(1), mirrored = RenderSurface(-1))
            {
                int differing = 0;
                for (int x = 0; x < saddle.Width; x += 2)
                    for (int y = 0; y < saddle.Height; y += 2)
                        if (saddle.GetPixel(x, y).ToArgb() != mirrored.GetPixel(x, y).ToArgb())
                            differing++;
                // The box and axes are the same in both; only the drawn surface differs.
                Assert.True(differing > 300, "only " + differing + " sampled pixels differ");
            }
        }

        // Colours that fill at least 20 sampled pixels with saturation over a half: the zone
        // colours, not the grey box or the blended edges.
        private static int CountZoneColours(ContourMethodEnum method)
        {
            using (var chart = new C1Chart3D())
            {
                var group = chart.ChartGroups[0];
                group.Contour.IsZoned = true;
                group.Contour.ContourMethod = method;
                var z = new double[3, 3];
                z[1, 1] = 9;
                group.ChartType = Chart3DTypeEnum.Surface;
                group.ChartData.Set = new Chart3DDataSetGrid(0, 0, 1, 1, z);
                using (var bmp = (Bitmap)chart.GetImage(ImageFormat.Bmp, new Size(300, 240)))
                {
                    var counts = new Dictionary<int, int>();
                    for (int x = 0; x < bmp.Width; x++)
                        for (int y = 0; y < bmp.Height; y++)
                        {
                            Color c = bmp.GetPixel(x, y);
                            if (c.GetSaturation() > 0.5f)
                                counts[c.ToArgb()] = counts.TryGetValue(c.ToArgb(), out int n) ? n + 1 : 1;
                        }
                    return counts.Values.Count(n => n >= 20);
                }
            }
        }

        [Fact]
        public void ZonesFillEachPartOfATriangleWithItsOwnBand()
        {
            // One peak of 9 in a flat 3 x 3 grid, ten levels from 0 to 9: the triangles rise through
            // every band (one colour a triangle would give at most three).
            int zones = CountZoneColours(ContourMethodEnum.Triangles);
            Assert.True(zones >= 6, zones + " zone colours");
        }

        [Fact]
        public void MarchingSquaresDrawEachCellOnceWithItsBands()
        {
            // Each cell is drawn whole with its first triangle; the second draws nothing.
            int zones = CountZoneColours(ContourMethodEnum.MarchingSquares);
            Assert.True(zones >= 6, zones + " zone colours");
        }
    }
}
