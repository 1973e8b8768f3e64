using System.Drawing;
using BitmapInterpolationMode = C1.Util.DX.WIC.BitmapInterpolationMode;
using C1.Win.Bitmap;
using Xunit;

namespace Tests.ControlBase
{
    public class BitmapImportTests
    {
        // A bitmap made in memory (Mono gives it no resolution) is imported, scaled and handed
        // back as a GDI+ bitmap with its pixels.
        [Fact]
        public void ImportedBitmapIsScaledAndHandedBack()
        {
            using (var gdi = new Bitmap(40, 20))
            using (var bitmap = new C1Bitmap())
            {
                using (Graphics g = Graphics.FromImage(gdi))
                {
                    g.Clear(Color.Red);
                    g.FillRectangle(Brushes.Blue, 20, 0, 20, 20);
                }
                bitmap.Import(gdi);
                using (C1Bitmap half = bitmap.Transform(new Scaler(20, 10, BitmapInterpolationMode.NearestNeighbor)))
                using (Bitmap back = half.ToGdiBitmap())
                {
                    Assert.Equal(new Size(20, 10), back.Size);
                    Assert.Equal(Color.Red.ToArgb(), back.GetPixel(5, 5).ToArgb());
                    Assert.Equal(Color.Blue.ToArgb(), back.GetPixel(15, 5).ToArgb());
                }
            }
        }
    }
}
