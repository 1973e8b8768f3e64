using System.Drawing;
using C1.Chart;
using Xunit;

namespace Tests.Grids
{
    public class FlexChartTests
    {
        [Fact]
        public void GdiEngineFillsAndStrokesARectangleOnABitmap()
        {
            using (var bmp = new Bitmap(40, 40))
            using (var g = Graphics.FromImage(bmp))
            using (var engine = new GdiRenderEngine())
            {
                g.Clear(Color.White);
                engine.SetGraphics(g);
                IRenderEngine re = engine;
                re.SetFill(Color.Red.ToArgb());
                re.SetStroke(Color.Blue.ToArgb());
                re.DrawRect(10, 10, 20, 20);

                Assert.Equal(Color.Red.ToArgb(), bmp.GetPixel(20, 20).ToArgb());
                Assert.Equal(Color.Blue.ToArgb(), bmp.GetPixel(10, 20).ToArgb());
                Assert.Equal(Color.White.ToArgb(), bmp.GetPixel(5, 5).ToArgb());
            }
        }
    }
}
