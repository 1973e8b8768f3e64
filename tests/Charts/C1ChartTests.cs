using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;
using C1.Win.C1Chart;
using Xunit;

namespace Tests.Charts
{
	public class C1ChartTests
	{
		// Built through the constructor the product keeps for its own tools, which starts behind
		// the public constructor's licence check (that check is tested below).
		private class ToolChart : C1Chart
		{
			public ToolChart() : base("tests")
			{
			}
		}

		private static ToolChart BarChart(double[] x, double[] y)
		{
			var chart = new ToolChart();
			ChartGroup grp = chart.ChartGroups[0];
			grp.ChartType = Chart2DTypeEnum.Bar;
			grp.ChartData.SeriesList.Clear();
			ChartDataSeries s = grp.ChartData.SeriesList.AddNewSeries();
			s.X.CopyDataIn(x);
			s.Y.CopyDataIn(y);
			return chart;
		}

		[Fact]
		public void BarsArePaintedToTheHeightOfTheirValues()
		{
			using (var chart = BarChart(new double[] { 1, 2, 3, 4 }, new double[] { 10, 40, 20, 30 }))
			using (var bmp = (Bitmap)chart.GetImage(ImageFormat.Bmp, new Size(400, 300)))
			{
				ChartGroup grp = chart.ChartGroups[0];
				int x = 0, top = 0, x0 = 0, baseY = 0;
				grp.DataCoordToCoord(1, 0, ref x0, ref baseY);
				Color bar = bmp.GetPixel(x0, baseY - 3);
				for (int i = 0; i < 4; i++)
				{
					Assert.True(grp.DataIndexToCoord(0, i, ref x, ref top));
					// The bar's colour fills the column up to the point's pixel, and not above it.
					Assert.Equal(bar.ToArgb(), bmp.GetPixel(x, top + 3).ToArgb());
					Assert.NotEqual(bar.ToArgb(), bmp.GetPixel(x, top - 3).ToArgb());
				}
				int y10 = 0, y40 = 0;
				grp.DataIndexToCoord(0, 0, ref x, ref y10);
				grp.DataIndexToCoord(0, 1, ref x, ref y40);
				Assert.InRange((baseY - y40) / (double)(baseY - y10), 3.9, 4.1);
			}
		}

		[Fact]
		public void AutomaticAxisTakesTheDataRangeInRoundUnits()
		{
			using (var chart = BarChart(new double[] { 1, 2, 3 }, new double[] { 3, 97, 41 }))
			using (chart.GetImage(ImageFormat.Bmp, new Size(400, 300)))
			{
				Axis y = chart.ChartArea.AxisY;
				Assert.Equal(0, y.Min);
				Assert.True(y.Max >= 97 && y.Max <= 100, "max " + y.Max);
				Assert.Equal(0, y.Max % y.UnitMajor);
			}
		}

		[Fact]
		public void LinearTrendLineFitsTheSeries()
		{
			using (var chart = BarChart(new double[] { 0, 1, 2, 3, 4 }, new double[] { 1.2, 2.8, 5.1, 7.0, 8.9 }))
			{
				chart.ChartGroups[0].ChartType = Chart2DTypeEnum.XYPlot;
				TrendLine line = chart.ChartGroups[0].ChartData.TrendsList.AddNewTrendLine();
				line.SeriesIndex = 0;
				line.TrendLineType = TrendLineTypeEnum.Polynom;
				line.NumTerms = 2;
				double[] c = line.GetCoefficients();
				// Least squares: slope 19.6 / 10 = 1.96, intercept 5 - 1.96 * 2 = 1.08.
				Assert.Equal(1.08, c[0], 6);
				Assert.Equal(1.96, c[1], 6);
				Assert.Equal(1.08 + 1.96 * 10, line.GetY(10), 6);
			}
		}

		[Fact]
		public void UnlicensedChartShowsTheLicenceDialogAndIsRefused()
		{
			bool dialogShown = false;
			var timer = new Timer { Interval = 50 };
			timer.Tick += (sender, e) =>
			{
				foreach (Form f in Application.OpenForms)
				{
					if (f.GetType().Name.StartsWith("LicenseDialog"))
					{
						dialogShown = true;
						f.Close();
						break;
					}
				}
			};
			timer.Start();
			try
			{
				Assert.Throws<LicenseException>(() => new C1Chart());
			}
			finally
			{
				timer.Stop();
				timer.Dispose();
			}
			Assert.True(dialogShown);
		}
	}
}
