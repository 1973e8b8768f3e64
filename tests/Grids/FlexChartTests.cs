using System.Drawing;
using C1.Chart;
using C1.Win.Chart.Interaction;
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
                // The untouched corner at (5, 5) is compared against this white background.
                g.Clear(Color.White);
                engine.SetGraphics(g);
                IRenderEngine re = engine;
                re.SetFill(Color.Red.ToArgb());
                re.SetStroke(Color.Blue.ToArgb());
                re.DrawRect(10, 10, 20, 20);

                Assert.Equal(Color.Red.ToArgb(), bmp.GetPixel(20, 20).ToArgb());
                // x 10 is the rectangle's left edge, drawn in the stroke colour. (20, 20) is
                // inside and takes the fill.
                Assert.Equal(Color.Blue.ToArgb(), bmp.GetPixel(10, 20).ToArgb());
                Assert.Equal(Color.White.ToArgb(), bmp.GetPixel(5, 5).ToArgb());
            }
        }

        [Fact]
        public void LinearTrendLineFitsTheDataAndSamplesTheXRange()
        {
            var calc = new TrendLineCalculator { FitType = FitType.Linear, SampleCount = 3 };

            Assert.True(calc.Calculate(new double[] { 0, 1, 2, 3 }, new double[] { 1, 3, 5, 7 }));

            // The points fit y = 1 + 2x exactly: intercept 1, slope 2.
            Assert.Equal(1.0, calc.Coeffs[0], 9);
            Assert.Equal(2.0, calc.Coeffs[1], 9);
            Assert.Equal(new double[] { 0, 3 }, calc.XVals);
            // At x 3: 1 + 2 · 3 = 7.
            Assert.Equal(7.0, calc.YVals[1], 9);
        }

        [Fact]
        public void RangeSliderKeepsTheLowerValueBelowTheUpperValue()
        {
            using (var slider = new C1RangeSlider())
            {
                slider.UpperValue = 40;
                slider.LowerValue = 60;
                // Lower 60 is set above upper 40. The new Maximum of 30 then brings both down to
                // 30.
                slider.Maximum = 30;

                Assert.Equal(30.0, slider.UpperValue);
                Assert.Equal(30.0, slider.LowerValue);
            }
        }
    }
}
