using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Linq;
using C1.Win.C1Chart3D;
using Xunit;

namespace Tests.Charts
{
    public class Chart3DContourTests
    {
        // Colours that fill at least 20 sampled pixels with saturation over a half: the zone
        // colours, not the grey box or the blended edges.
        private static int CountZoneColours()
        {
            using (var chart = new C1Chart3D())
            {
                var group = chart.ChartGroups[0];
                group.Contour.IsZoned = true;
                group.Contour.ContourMethod = ContourMethodEnum.MarchingSquares;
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
        public void MarchingSquaresFillEachPartOfACellWithItsOwnBand()
        {
            // One peak of 9 in a flat 3 x 3 grid, ten levels from 0 to 9: each triangle's mean is 0
            // or 3 (at most three colours if a triangle took one), but the cells rise through
            // every band.
            int traced = CountZoneColours();
            Assert.True(traced >= 6, traced + " zone colours traced");
        }
    }
}
