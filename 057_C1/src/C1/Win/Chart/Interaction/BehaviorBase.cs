/*
 * Base class for chart mouse behaviors. Attaching subscribes to the chart's Rendered event, and
 * each render can record the full X and Y ranges as the bounds that subclasses clamp against.
 * Subclasses hook their own input events in Attach and Detach. After changing axis limits, they
 * call UpdateScrollbars so that any attached axis scrollbars follow.
 */
using System.ComponentModel;
using System.Windows.Forms;

namespace C1.Win.Chart.Interaction
{
    [EditorBrowsable(EditorBrowsableState.Never)]
	public class BehaviorBase : IBehavior
	{
		public FlexChart Chart { get; set; }

		void IBehavior.OnAttach()
		{
			Attach(Chart);
		}

		void IBehavior.OnDetach()
		{
			Detach(Chart);
		}

		// bounds
		protected double minX;
		protected double maxX;
		protected double minY;
		protected double maxY;

		// is chart valid for relative manipulations
		protected bool isValid;

		protected virtual void Attach(FlexChart chart)
		{
			chart.Rendered += Chart_Rendered;
		}

		protected virtual void Detach(FlexChart chart)
		{
			chart.Rendered -= Chart_Rendered;
		}

		private void UpdateBounds()
		{
			if (isValid)
			{
				return;
			}

			minX = Chart.AxisX.ActualMin;
			maxX = Chart.AxisX.ActualMax;
			minY = Chart.AxisY.ActualMin;
			maxY = Chart.AxisY.ActualMax;

			// Once both ranges are non-empty, isValid stays true and the early return above keeps
			// these first bounds for all later renders, including renders after a zoom or pan.
			isValid = minX < maxX && minY < maxY;
		}

		private void Chart_Rendered(object sender, RenderEventArgs e)
		{
			UpdateBounds();
		}

		protected void UpdateScrollbars()
		{
			// update charting axes and scrollbar elements

			Axis axisX1 = Chart.AxisX;
			Axis axisY1 = Chart.AxisY;

			if (axisX1._scroller != null)
			{
				// SetRangeSilently detaches the scrollbar's ValueChanged handler while it sets the
				// values, so they are not written back to the axis.
				axisX1._scroller.SetRangeSilently(axisX1.Min, axisX1.Max);
			}

			if (axisY1._scroller != null)
			{
				axisY1._scroller.SetRangeSilently(axisY1.Min, axisY1.Max);
			}
		}
	}
}
