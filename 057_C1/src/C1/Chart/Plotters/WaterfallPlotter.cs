using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace C1.Chart.Plotters
{
	/// <summary>
	/// Draws a waterfall: each column goes from the running total before the point to the total after
	/// it; with relative data off the values are the totals themselves.
	/// </summary>
	[EditorBrowsable(EditorBrowsableState.Never)]
	public class WaterfallPlotter : ColumnPlotter
	{
		public WaterfallPlotter(IChart chart, DataInfo dataInfo)
			: base(chart, dataInfo)
		{
		}

		public override void PlotSeries(IRenderEngine engine, ISeries series)
		{
			var id = _chart.Series.IndexOf(series);
			var ys = series.GetValues(0);
			if (ys == null)
			{
				return;
			}
			var wf = series as IWaterfall;
			// A series that is not an IWaterfall is treated as relative data.
			bool relative = wf == null || wf.RelativeData;
			int n = ys.Length;
			var xs = GetXValues(series, n);
			bool rotated = _chart.IsRotated();
			IAxis ax = GetAxisX(series), ay = GetAxisY(series);
			if (rotated)
			{
				var t = ax; ax = ay; ay = t;
			}
			// No cluster offset: each column takes the full width w centred on its x.
			double w = DeltaX * ClusterSize;
			var style = GetStyle(series);
			var alt = (series as IStyleProvider)?.GetStyle("AltStyle");
			engine.SetClipRect(GetClipRect(rotated ? ay : ax, rotated ? ax : ay));
			double total = 0;
			for (int i = 0; i < n && i < xs.Length; i++)
			{
				if (!DataUtils.IsValid(xs[i], ys[i]))
				{
					continue;
				}
				// Relative values 10, -3, 5 give columns 0 to 10, 10 to 7 and 7 to 12; an absolute
				// value starts at the previous value, or at 0 for the first point or after an
				// invalid previous value.
				double from = relative ? total : (i > 0 && DataUtils.IsValid(ys[i - 1]) ? ys[i - 1] : 0);
				double to = relative ? total + ys[i] : ys[i];
				// Invalid points are skipped before this, so they leave the running total
				// unchanged.
				total = to;
				double p1 = ax.Convert(xs[i] - 0.5 * w), p2 = ax.Convert(xs[i] + 0.5 * w);
				double v1 = ay.Convert(from), v2 = ay.Convert(to);
				double x = Math.Min(p1, p2), y = Math.Min(v1, v2);
				var r = rotated ? new _Rect(y, x, Math.Abs(v2 - v1), Math.Abs(p2 - p1)) : new _Rect(x, y, Math.Abs(p2 - p1), Math.Abs(v2 - v1));
				// Falling columns use AltStyle over the series style when the series has one.
				ApplyStyle(engine, to < from && alt != null ? alt.Combine(style) : style, id, true);
				engine.DrawRect(r.Left, r.Top, r.Width, r.Height);
				// The tag holds the point's own value, not the running total.
				HitTester?.Add(new RectArea(r) { Tag = new DataPoint(id, i, xs[i], ys[i]) }, id);
			}
			engine.SetClipRect((_Rect?)null);
		}
	}

	/// <summary>
	/// Draws box-and-whisker series (the series give their settings): the values at each x make one box (first to third quartile, median
	/// line, whiskers to the last inliers, outliers as dots).
	/// </summary>
	[EditorBrowsable(EditorBrowsableState.Never)]
	public class BoxWhiskerPlotter : ColumnPlotter
	{
		public BoxWhiskerPlotter(IChart chart, DataInfo dataInfo)
			: base(chart, dataInfo)
		{
		}

		public override void PlotSeries(IRenderEngine engine, ISeries series)
		{
			var id = _chart.Series.IndexOf(series);
			var ys = series.GetValues(0);
			if (ys == null)
			{
				return;
			}
			// The series must implement BoxPlotSettings; otherwise this cast throws.
			var settings = (BoxPlotSettings)series;
			var xs = GetXValues(series, ys.Length);
			bool rotated = _chart.IsRotated();
			IAxis ax = GetAxisX(series), ay = GetAxisY(series);
			if (rotated)
			{
				var t = ax; ax = ay; ay = t;
			}
			// Only indices present in both arrays are paired.
			var pairs = Enumerable.Range(0, Math.Min(xs.Length, ys.Length)).Select(i => Tuple.Create((object)xs[i], ys[i])).ToList();
			var boxes = new BoxPlotBuilder(settings, pairs).GetBoxes();
			var cluster = ClusterSeries();
			int count = Math.Max(1, cluster.Count);
			int pos = Math.Max(0, cluster.IndexOf(series));
			// Boxes share the cluster the way columns do: two series at step 1 get slots 0.35
			// wide.
			double w = DeltaX * ClusterSize, wc = w / count;
			ApplyStyle(engine, GetStyle(series), id, true);
			engine.SetClipRect(GetClipRect(rotated ? ay : ax, rotated ? ax : ay));
			foreach (var box in boxes)
			{
				if (!box.AllStatsValid())
				{
					continue;
				}
				// Source must unbox to a double, the type the x values were paired as.
				double x = (double)box.Source;
				double xl = x - 0.5 * w + pos * wc;
				double p1 = ax.Convert(xl), p2 = ax.Convert(xl + wc), pc = 0.5 * (p1 + p2);
				double q1 = ay.Convert(box.FirstQuartile), q3 = ay.Convert(box.ThirdQuartile);
				double lo = ay.Convert(box.LowerWhisker), hi = ay.Convert(box.UpperWhisker), med = ay.Convert(box.Median);
				Line(engine, rotated, pc, lo, pc, Math.Max(q1, q3));
				Line(engine, rotated, pc, hi, pc, Math.Min(q1, q3));
				var r = Rect(rotated, Math.Min(p1, p2), Math.Min(q1, q3), Math.Abs(p2 - p1), Math.Abs(q3 - q1));
				engine.DrawRect(r.Left, r.Top, r.Width, r.Height);
				Line(engine, rotated, p1, med, p2, med);
				foreach (var o in box.Outliers)
				{
					double oy = ay.Convert(o);
					// Outliers are dots of radius 2 on the centre line of the box.
					engine.DrawEllipse(rotated ? oy : pc, rotated ? pc : oy, 2, 2);
				}
				// IndexOf finds the first point with this x, or -1 when none matches.
				HitTester?.Add(new RectArea(r) { Tag = new DataPoint(id, xs.ToList().IndexOf(x), x, box.Median) }, id);
			}
			engine.SetClipRect((_Rect?)null);
		}

		static void Line(IRenderEngine engine, bool rotated, double x1, double y1, double x2, double y2)
		{
			if (rotated)
				engine.DrawLine(y1, x1, y2, x2);
			else
				engine.DrawLine(x1, y1, x2, y2);
		}

		static _Rect Rect(bool rotated, double x, double y, double w, double h)
		{
			return rotated ? new _Rect(y, x, h, w) : new _Rect(x, y, w, h);
		}
	}
}

namespace C1.Chart
{
	/// <summary>
	/// Settings of a waterfall series.
	/// </summary>
	public interface IWaterfall : IStyleProvider
	{
		string Name { get; }
		bool RelativeData { get; }
		double? Start { get; }
		string StartLabel { get; }
		bool ShowTotal { get; }
		string TotalLabel { get; }
		bool ShowIntermediateTotal { get; }
		IList<int> IntermediateTotalPositions { get; }
		object IntermediateTotalLabels { get; }
		void UpdateXItems(List<object> items);
	}
}

/// <summary>
/// Settings of a box-and-whisker series.
/// </summary>
public interface BoxPlotSettings
{
	C1.Chart.QuartileCalculation QuartileCalculation { get; }
	bool ShowOutliers { get; }
	List<object> UpdateXItems(List<object> items);
}

/// <summary>
/// The values of one category (a group of a box plot).
/// </summary>
internal class CategoryGroup<TKey, TValues>
{
	public CategoryGroup(TKey category, TValues values)
	{
		Categroy = category;
		Values = values;
	}

	public TKey Categroy { get; private set; }
	public TValues Values { get; private set; }
}
