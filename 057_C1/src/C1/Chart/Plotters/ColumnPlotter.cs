using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace C1.Chart.Plotters
{
	/// <summary>
	/// Draws column series (bars when the chart is rotated): side by side in clusters, or on top of each
	/// other when stacked. The cluster takes the "ClusterSize" share (default 0.7) of the x step.
	/// </summary>
	[EditorBrowsable(EditorBrowsableState.Never)]
	public class ColumnPlotter : BasePlotter
	{
		public ColumnPlotter(IChart chart, DataInfo dataInfo)
			: base(chart, dataInfo)
		{
		}

		/// <summary>
		/// Share of the x step taken by one cluster of columns.
		/// </summary>
		protected virtual double ClusterSize
		{
			get
			{
				var o = _chart.GetOption("ClusterSize");
				double v = 0.7;
				if (o is double) v = (double)o;
				else if (o is float) v = (float)o;
				else if (o is string) double.TryParse(((string)o).TrimEnd('%'), out v);
				// "50%" gives 50 / 100 = 0.5; an unparsable string leaves v at 0 from TryParse,
				// and an int keeps 0.7.
				if (o is string && ((string)o).EndsWith("%")) v /= 100;
				// Values outside (0, 1] fall back to 0.7, e.g. the string "100" without %.
				return v > 0 && v <= 1 ? v : 0.7;
			}
		}

		protected double DeltaX
		{
			get
			{
				double d = _dataInfo.getDeltaX();
				return DataUtils.IsValid(d) && d > 0 ? d : 1;
			}
		}

		/// <summary>
		/// The x range gets half a step on each side, and the value range takes in zero, where the columns
		/// start.
		/// </summary>
		public override _Rect AdjustLimits(_Rect dataRect)
		{
			double dx = DeltaX;
			bool rot = _chart.IsRotated();
			double xmin = rot ? dataRect.Top : dataRect.Left, xmax = rot ? dataRect.Bottom : dataRect.Right;
			double ymin = rot ? dataRect.Left : dataRect.Top, ymax = rot ? dataRect.Right : dataRect.Bottom;
			if (DataUtils.IsValid(xmin, xmax))
			{
				// Half a step on each side keeps the outer columns inside: x from 1 to 5 with step
				// 1 becomes 0.5 to 5.5.
				xmin -= 0.5 * dx;
				xmax += 0.5 * dx;
			}
			if (DataUtils.IsValid(ymin, ymax))
			{
				// Values 3 to 8 widen to 0 to 8 so the base of the columns shows.
				ymin = Math.Min(0, ymin);
				ymax = Math.Max(0, ymax);
			}
			return rot ? new _Rect(ymin, xmin, ymax - ymin, xmax - xmin) : new _Rect(xmin, ymin, xmax - xmin, ymax - ymin);
		}

		/// <summary>
		/// Series drawn by this plotter, in chart order, that take a place in a cluster.
		/// </summary>
		protected List<ISeries> ClusterSeries()
		{
			return _chart.Series.Where(s => (s.Visibility == SeriesVisibility.Visible || s.Visibility == SeriesVisibility.Plot) &&
				IsColumn(s.ChartType ?? _chart.ChartType)).ToList();
		}

		static bool IsColumn(ChartType ct)
		{
			return ct == ChartType.Column || ct == ChartType.Bar || ct == ChartType.Histogram || ct == ChartType.RangedHistogram;
		}

		public override void PlotSeries(IRenderEngine engine, ISeries series)
		{
			var id = _chart.Series.IndexOf(series);
			var ys = TransformValues(series.GetValues(0), AxisType.Y, series);
			if (ys == null)
			{
				return;
			}
			int n = ys.Length;
			var xs = GetXValues(series, n);
			n = Math.Min(n, xs.Length);
			bool rotated = _chart.IsRotated();
			IAxis ax = GetAxisX(series), ay = GetAxisY(series);
			if (rotated)
			{
				var t = ax; ax = ay; ay = t;
			}

			var cluster = ClusterSeries();
			// Stacked series share one full-width slot. Otherwise, with step 1, ClusterSize 0.7
			// and two series, each column is 0.35 wide and the second starts at x - 0.35 + 0.35 =
			// x.
			int count = IsStacked ? 1 : Math.Max(1, cluster.Count);
			int pos = IsStacked ? 0 : Math.Max(0, cluster.IndexOf(series));
			double w = DeltaX * ClusterSize;
			double wc = w / count;
			// Columns start at zero clamped to the axis: on an axis from 5 to 20 they start at 5.
			double origin = Math.Max(ay.GetMin(), Math.Min(ay.GetMax(), 0));

			var style = GetStyle(series);
			var sel = GetSelectedSymStyle(series);
			var alt = (series as IStyleProvider)?.GetStyle("AltStyle");
			engine.SetClipRect(GetClipRect(rotated ? ay : ax, rotated ? ax : ay));
			for (int i = 0; i < n; i++)
			{
				if (!DataUtils.IsValid(xs[i], ys[i]))
				{
					continue;
				}
				double bottom, top;
				Stack(xs[i], ys[i], origin, out bottom, out top);
				double xl = xs[i] - 0.5 * w + pos * wc;
				double p1 = ax.Convert(xl), p2 = ax.Convert(xl + wc);
				double v1 = ay.Convert(bottom), v2 = ay.Convert(top);
				double x = Math.Min(p1, p2), wx = Math.Abs(p2 - p1);
				double y = Math.Min(v1, v2), hy = Math.Abs(v2 - v1);
				var r = rotated ? new _Rect(y, x, hy, wx) : new _Rect(x, y, wx, hy);

				var st = ys[i] < 0 && alt != null ? alt.Combine(style) : style;
				// A negative SelectedIndex marks every point as selected.
				if (sel != null && (_chart.SelectedIndex < 0 || _chart.SelectedIndex == i))
				{
					st = sel.Combine(st);
				}
				ApplyStyle(engine, st, id, true);
				double cx = r.Left + 0.5 * r.Width, cy = r.Top + 0.5 * r.Height;
				bool custom = series.HasCustomSymbol;
				// With a custom symbol the rectangle is drawn only if OnSymbolRendering returns
				// true; OnSymbolRendered runs either way.
				if (!custom || series.OnSymbolRendering(engine, i, cx, cy))
				{
					engine.DrawRect(r.Left, r.Top, r.Width, r.Height);
				}
				if (custom)
				{
					series.OnSymbolRendered(engine, i, cx, cy);
				}
				HitTester?.Add(new RectArea(r) { Tag = rotated ? new DataPoint(id, i, ys[i], xs[i]) : new DataPoint(id, i, xs[i], ys[i]) }, id);
			}
			engine.SetClipRect((_Rect?)null);
		}
	}

	/// <summary>
	/// Draws histogram columns: the bins touch each other.
	/// </summary>
	[EditorBrowsable(EditorBrowsableState.Never)]
	public class HistogramPlotter : ColumnPlotter
	{
		public HistogramPlotter(IChart chart, DataInfo dataInfo)
			: base(chart, dataInfo)
		{
		}

		protected override double ClusterSize
		{
			// The cluster fills the whole step, so neighbouring bins touch.
			get { return 1; }
		}
	}

	/// <summary>
	/// Draws bubble series: a circle per point whose size follows the third value (GetValues(2)), scaled
	/// between the chart's "BubbleMinSize" and "BubbleMaxSize" options (pixels).
	/// </summary>
	[EditorBrowsable(EditorBrowsableState.Never)]
	public class BubblePlotter : BasePlotter
	{
		public BubblePlotter(IChart chart, DataInfo dataInfo)
			: base(chart, dataInfo)
		{
		}

		double Option(string key, double def)
		{
			var o = _chart.GetOption(key);
			return o is double ? (double)o : o is int ? (int)o : o is float ? (float)o : def;
		}

		public override void PlotSeries(IRenderEngine engine, ISeries series)
		{
			var id = _chart.Series.IndexOf(series);
			var ys = TransformValues(series.GetValues(0), AxisType.Y, series);
			var ss = series.GetValues(2);
			if (ys == null)
			{
				return;
			}
			int n = ys.Length;
			var xs = GetXValues(series, n);
			n = Math.Min(n, xs.Length);
			bool rotated = _chart.IsRotated();
			IAxis ax = GetAxisX(series), ay = GetAxisY(series);
			if (rotated)
			{
				var t = ax; ax = ay; ay = t;
			}
			double smin = double.NaN, smax = double.NaN;
			if (ss != null)
			{
				var valid = ss.Where(v => DataUtils.IsValid(v)).ToList();
				if (valid.Count > 0)
				{
					smin = valid.Min();
					smax = valid.Max();
				}
			}
			double minSize = Option("BubbleMinSize", 5), maxSize = Option("BubbleMaxSize", 30);
			var style = GetStyle(series);
			ApplyStyle(engine, style, id, true);
			engine.SetClipRect(GetClipRect(rotated ? ay : ax, rotated ? ax : ay));
			for (int i = 0; i < n; i++)
			{
				if (!DataUtils.IsValid(xs[i], ys[i]))
				{
					continue;
				}
				// Sizes scale linearly over the valid third values: 5 to 30 pixels over values 10
				// to 50 gives 5 + 25 × 20 / 40 = 17.5 for a value of 30. With no valid value at
				// all both limits stay NaN, fail both tests, and every bubble keeps the minimum.
				double size = minSize;
				if (ss != null && i < ss.Length && DataUtils.IsValid(ss[i]) && smax > smin)
				{
					size = minSize + (maxSize - minSize) * (ss[i] - smin) / (smax - smin);
				}
				else if (ss != null && smax == smin)
				{
					// All valid third values are equal: every bubble, even one whose own value is
					// invalid or missing, takes the maximum size.
					size = maxSize;
				}
				double px = ax.Convert(xs[i]), py = ay.Convert(ys[i]);
				if (rotated)
				{
					var t = px; px = py; py = t;
				}
				engine.DrawEllipse(px, py, 0.5 * size, 0.5 * size);
				HitTester?.Add(new RectArea(new _Rect(px - 0.5 * size, py - 0.5 * size, size, size))
				{
					Tag = rotated ? new DataPoint(id, i, ys[i], xs[i]) : new DataPoint(id, i, xs[i], ys[i])
				}, id);
			}
			engine.SetClipRect((_Rect?)null);
		}
	}
}
