/*
 * Zooms the chart's axes around the mouse pointer, one step per wheel event. A positive delta
 * gives a factor of 0.95, which zooms in, and a negative delta gives 1.05. An axis keeps a factor
 * of 1 if zooming would push its full-to-visible range ratio past MaxZoom. ApplyZoom rescales each
 * visible range about the pointer's data position, clamps the result to the recorded bounds and
 * syncs the scrollbars.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using C1.Chart;

namespace C1.Win.Chart.Interaction
{
    public class ZoomBehavior : BehaviorBase
	{
		protected override void Attach(FlexChart chart)
		{
			base.Attach(chart);
			chart.MouseWheel += Chart_MouseWheel;
		}

		protected override void Detach(FlexChart chart)
		{
			chart.MouseWheel -= Chart_MouseWheel;
			base.Detach(chart);
		}

		#region Event handlers

		private void Chart_MouseWheel(object sender, MouseEventArgs e)
		{
			// chart invalid or no zoom action
			if (!isValid || Mode == GestureMode.None)
			{
				return;
			}

			// zoom 5% step relative to 
			var zoom = 1.0 - Math.Sign(e.Delta) * 0.05;
			var zoom1 = zoom;
			var zoom2 = zoom;

			Axis axisX1 = Chart.AxisX;
			Axis axisY1 = Chart.AxisY;

			// no zoom with min limit
			if ((maxX - minX) / (zoom * (axisX1.ActualMax - axisX1.ActualMin)) > MaxZoom)
			{
				// Example: full range 0..10000, visible width 1.05 and zoom 0.95 give 10000 /
				// 0.9975 ≈ 10025, which exceeds 10000, so X stays unchanged.
				zoom1 = 1;
			}

			if ((maxY - minY) / (zoom * (axisY1.ActualMax - axisY1.ActualMin)) > MaxZoom)
			{
				zoom2 = 1;
			}

			ApplyZoom(Mode == GestureMode.Y ? 1 : zoom1, Mode == GestureMode.X ? 1 : zoom2, e.Location);
		}

		#endregion

		#region Support

		private void ApplyZoom(double zoomX, double zoomY, Point mouse)
		{
			var hitTestInfo = Chart.HitTest(mouse);

			// meaningful zoom action at plot area
			if (hitTestInfo.ChartElement != ChartElement.PlotArea)
			{
				return;
			}

			var axisX = Chart.AxisX;
			var axisY = Chart.AxisY;

			// mouse position in data space
			PointF center = Chart.PointToData(mouse);

			double xmin = axisX.ActualMin;
			double xmax = axisX.ActualMax;
			double ymin = axisY.ActualMin;
			double ymax = axisY.ActualMax;

			// Example: center 50, range 0..100 and zoomX 0.95 give 2.5..97.5. Both sides scale
			// toward the pointer, so the data point under the cursor stays in place.
			double xaxismax = center.X + (xmax - center.X) * zoomX;
			double xaxismin = center.X - (center.X - xmin) * zoomX;
			double yaxismax = center.Y + (ymax - center.Y) * zoomY;
			double yaxismin = center.Y - (center.Y - ymin) * zoomY;
			
			Chart.BeginUpdate();

			// Clamping stops zoom-out at the recorded full range. A clamped side does not move the
			// opposite side.
			axisX.Min = Math.Max(xaxismin, minX);
			axisX.Max = Math.Min(xaxismax, maxX);
			axisY.Min = Math.Max(yaxismin, minY);
			axisY.Max = Math.Min(yaxismax, maxY);
			
			UpdateScrollbars();
			Chart.EndUpdate();
		}

		#endregion

		#region Properties

		[DefaultValue(GestureMode.XY)]
		public GestureMode Mode { get; set; } = GestureMode.XY;

		[DefaultValue(10000)]
		public double MaxZoom { get; set; } = 10000;

		#endregion
	}
}
