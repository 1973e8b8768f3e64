using System.Drawing;
using System.Drawing.Imaging;
using C1.Win.C1Chart3D;
using Xunit;

namespace Tests.Charts
{
    public class Chart3DTests
    {
        // A saddle z = (i - 3.5)^2 - (j - 3.5)^2 on an 8 x 8 grid, or its mirror image.
        private static Bitmap RenderSurface(int sign)
        {
            using (var chart = new C1Chart3D())
            {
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
    }
}
