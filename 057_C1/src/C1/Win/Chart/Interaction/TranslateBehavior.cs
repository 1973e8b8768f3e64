using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace C1.Win.Chart.Interaction
{
    public class TranslateBehavior : BehaviorBase
	{
		protected override void Attach(FlexChart chart)
		{
			base.Attach(chart);
			chart.MouseDown += Chart_MouseDown;
			chart.MouseMove += Chart_MouseMove;
			chart.MouseUp += Chart_MouseUp;
		}

		protected override void Detach(FlexChart chart)
		{
			chart.MouseDown -= Chart_MouseDown;
			chart.MouseMove -= Chart_MouseMove;
			chart.MouseUp -= Chart_MouseUp;
			base.Detach(chart);
		}

		private Point pt0 = Point.Empty;

		private void Chart_MouseDown(object sender, MouseEventArgs e)
		{
			// chart invalid or no translate action
			if (!isValid || Mode == GestureMode.None) 
			{
				return;
			}

			// save start point
			pt0 = e.Location;
		}

		private void Chart_MouseUp(object sender, MouseEventArgs e)
		{
			// chart invalid 
			if (!isValid) 
			{
				return;
			}

			// no start point
			pt0 = Point.Empty;
		}

		private void Chart_MouseMove(object sender, MouseEventArgs e)
		{
			// chart invalid 
			if (!isValid) 
			{
				return;
			}

			// move mouse with start point
			if (!pt0.IsEmpty)
			{
				// calculate mouse move to data space
				PointF d0 = Chart.PointToData(pt0);
				PointF d1 = Chart.PointToData(e.Location);

				// amount of translation
				double dPosX = Mode == GestureMode.Y ? 0 : (d0.X - d1.X);
				double dPosY = Mode == GestureMode.X ? 0 : (d0.Y - d1.Y);

				Axis axisX1 = Chart.AxisX;
				Axis axisY1 = Chart.AxisY;

				// no translate with min limit
				if (axisX1.ActualMin + dPosX < minX)
				{
					dPosX = minX - axisX1.ActualMin;
				}

				// no translate with max limit
				if (axisX1.ActualMax + dPosX > maxX)
				{
					dPosX = maxX - axisX1.ActualMax;
				}

				// no translate with min limit
				if (axisY1.ActualMin + dPosY < minY)
				{
					dPosY = minY - axisY1.ActualMin;
				}

				// no translate with max limit
				if (axisY1.ActualMax + dPosY > maxY)
				{
					dPosY = maxY - axisY1.ActualMax;
				}

				double xmax = axisX1.ActualMax + dPosX;
				double xmin = axisX1.ActualMin + dPosX;
				double ymax = axisY1.ActualMax + dPosY;
				double ymin = axisY1.ActualMin + dPosY;
				
				Chart.BeginUpdate();

				axisX1.Min = xmin;
				axisX1.Max = xmax;
				axisY1.Min = ymin;
				axisY1.Max = ymax;

				UpdateScrollbars();
				Chart.EndUpdate();

				// reset start point
				pt0 = e.Location;
			}
		}

		#region Properties

		[DefaultValue(GestureMode.XY)]
		public GestureMode Mode { get; set; } = GestureMode.XY;

		#endregion
	}
}
