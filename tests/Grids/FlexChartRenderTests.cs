using System.Collections.Generic;
using System.Drawing;
using C1.Chart;
using C1.Win.Chart;
using Xunit;

namespace Tests.Grids
{
    public class FlexChartRenderTests
    {
        public class Pt
        {
            public double X { get; set; }
            public double Y { get; set; }
        }

        [Fact]
        public void LineSeriesBoundToAListIsDrawnAlongItsDataOnTheAxesRange()
        {
            var data = new List<Pt> { new Pt { X = 0, Y = 10 }, new Pt { X = 5, Y = 30 }, new Pt { X = 10, Y = 20 } };
            using (var chart = new FlexChart { ChartType = ChartType.Line, BindingX = "X", Size = new Size(400, 300) })
            using (var bmp = new Bitmap(400, 300))
            using (var g = Graphics.FromImage(bmp))
            {
                // A new Bitmap starts fully transparent, so the white checked below must be
                // painted by the chart.
                chart.BackColor = Color.White;
                chart.Legend.Position = Position.None;
                var series = new Series { Binding = "Y", Name = "s" };
                series.Style.StrokeColor = Color.Red;
                // IsRed looks for this 3-pixel red stroke around the mapped point.
                series.Style.StrokeWidth = 3;
                chart.Series.Add(series);
                chart.DataSource = data;

                // Axis ranges and DataToPoint are read only after DrawChart has laid the chart
                // out.
                chart.DrawChart(g, new Size(400, 300));

                Assert.True(chart.AxisX.ActualMin <= 0 && chart.AxisX.ActualMax >= 10);
                Assert.True(chart.AxisY.ActualMin <= 10 && chart.AxisY.ActualMax >= 30);

                // a point halfway along the first segment lies on the red line
                var p = chart.DataToPoint(new PointF(2.5f, 20));
                // (2.5, 20) lies on the segment from (0, 10) to (5, 30): 10 + 20 / 2 = 20.
                Assert.True(IsRed(bmp, (int)p.X, (int)p.Y), "no line at " + p);
                // a point of the plot away from the line stays white
                var q = chart.DataToPoint(new PointF(2.5f, 27));
                // At x 2.5 the value 27 is 7 above the line, well clear of the stroke.
                Assert.Equal(Color.White.ToArgb(), bmp.GetPixel((int)q.X, (int)q.Y).ToArgb());
            }
        }

        [Fact]
        public void StackedColumnsSetTheValueAxisFromZeroToTheLargestSum()
        {
            using (var chart = new FlexChart { ChartType = ChartType.Column, Stacking = Stacking.Stacked, Size = new Size(300, 200) })
            using (var bmp = new Bitmap(300, 200))
            using (var g = Graphics.FromImage(bmp))
            {
                var a = new Series();
                a.SetData(new double[] { 1, 2 }, new double[] { 4, 6 });
                var b = new Series();
                b.SetData(new double[] { 1, 2 }, new double[] { 5, 1 });
                chart.Series.Add(a);
                chart.Series.Add(b);

                chart.DrawChart(g, new Size(300, 200));

                Assert.Equal(0, chart.AxisY.ActualMin);
                // The stacked sums are 4 + 5 = 9 at x 1 and 6 + 1 = 7 at x 2, so the axis runs
                // from 0 to 9.
                Assert.Equal(9, chart.AxisY.ActualMax);
                // the columns take half a step more than the x values on each side
                Assert.Equal(0.5, chart.AxisX.ActualMin);
                Assert.Equal(2.5, chart.AxisX.ActualMax);
            }
        }

        [Fact]
        public void PieSlicesTakeTheirShareOfTheCircleClockwiseFromTheStartAngle()
        {
            // 25 of a total of 100 is a quarter of the circle, 90 degrees.
            var data = new List<Pt> { new Pt { Y = 25 }, new Pt { Y = 75 } };
            using (var pie = new FlexPie { Binding = "Y", Size = new Size(200, 200) })
            using (var bmp = new Bitmap(200, 200))
            using (var g = Graphics.FromImage(bmp))
            {
                pie.Legend.Position = Position.None;
                pie.DataSource = data;
                pie.DrawChart(g, new Size(200, 200));

                // the first quarter (3 to 6 o'clock) is the first slice, the rest the second
                Assert.Equal(0, pie.HitTest(new Point(130, 130)).PointIndex);
                // Screen y grows downward, so (130, 130) lies below and right of the middle and
                // (130, 70) above and right.
                Assert.Equal(1, pie.HitTest(new Point(130, 70)).PointIndex);
                Assert.Equal(1, pie.HitTest(new Point(60, 110)).PointIndex);
            }
        }

        [Fact]
        public void AnItemAddedToTheBoundListIsPlottedOnTheNextRender()
        {
            // A BindingList raises ListChanged on Add. The chart is not rebound, only drawn again.
            var data = new System.ComponentModel.BindingList<Pt> { new Pt { X = 0, Y = 1 }, new Pt { X = 1, Y = 2 } };
            using (var chart = new FlexChart { ChartType = ChartType.Line, BindingX = "X", Size = new Size(300, 200) })
            using (var bmp = new Bitmap(300, 200))
            using (var g = Graphics.FromImage(bmp))
            {
                chart.Series.Add(new Series { Binding = "Y" });
                chart.DataSource = data;
                chart.DrawChart(g, new Size(300, 200));

                data.Add(new Pt { X = 2, Y = 9 });
                chart.DrawChart(g, new Size(300, 200));

                Assert.True(chart.AxisY.ActualMax >= 9);
                Assert.True(chart.AxisX.ActualMax >= 2);
            }
        }

        /// <summary>
        /// Scans the 3×3 block around the point, so the line is still found after the float
        /// coordinates are truncated to int. The point must lie at least one pixel inside the
        /// bitmap.
        /// </summary>
        static bool IsRed(Bitmap bmp, int x, int y)
        {
            for (int dx = -1; dx <= 1; dx++)
                for (int dy = -1; dy <= 1; dy++)
                {
                    var c = bmp.GetPixel(x + dx, y + dy);
                    // Near-red pixels count, not only pure red.
                    if (c.R > 200 && c.G < 80 && c.B < 80) return true;
                }
            return false;
        }
    }
}
