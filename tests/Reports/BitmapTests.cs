using System.Drawing;
using System.IO;
using BitmapInterpolationMode = C1.Util.DX.WIC.BitmapInterpolationMode;
using C1.Win.Bitmap;
using Xunit;
using Gdi = System.Drawing.Imaging;

namespace Tests.Reports
{
    public class BitmapTests
    {
        [Fact]
        public void LoadsScalesCropsAndSavesAnImage()
        {
            var png = new MemoryStream();
            using (var source = new Bitmap(40, 20))
            {
                using (Graphics g = Graphics.FromImage(source))
                {
                    g.Clear(Color.Red);
                    // The left half, x 0 to 19, is red; the right half, x 20 to 39, is blue.
                    g.FillRectangle(Brushes.Blue, 20, 0, 20, 20);
                }
                source.Save(png, Gdi.ImageFormat.Png);
            }
            // Rewound so Load reads from the start.
            png.Position = 0;

            var saved = new MemoryStream();
            using (var bitmap = new C1Bitmap())
            {
                // The 40 x 20 image is scaled to 20 x 10, then cut at x 12 with width 8. That
                // covers scaled x 12 to 19, source x 24 to 39, all blue. Cutting first would give
                // red.
                bitmap.Load(png, ContainerFormat.Unknown, new ImageRect(12, 0, 8, 10),
                            new Scaler(20, 10, BitmapInterpolationMode.NearestNeighbor));
                Assert.Equal(ContainerFormat.Png, bitmap.ContainerFormat);
                Assert.Equal(8, bitmap.PixelWidth);
                bitmap.Save(saved, ContainerFormat.Png);
            }
            saved.Position = 0;

            using (var result = new Bitmap(saved))
            {
                Assert.Equal(new Size(8, 10), result.Size);
                Assert.Equal(Color.Blue.ToArgb(), result.GetPixel(4, 5).ToArgb());
            }
        }
    }
}
