using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace C1.Chart.Plotters
{
	/// <summary>
	/// Draws line, scatter, spline and step series: the connecting line (Lines flag, shaped by Splines or
	/// Step) and the symbols (Symbols flag). Each point gets a hit area; the line itself is added for line
	/// hit tests.
	/// </summary>
	[EditorBrowsable(EditorBrowsableState.Never)]
	public class LinePlotter : BasePlotter
	{
		public LinePlotter(IChart chart, DataInfo dataInfo)
			: base(chart, dataInfo)
		{
			Flags = PlotterFlags.Lines;
		}

		protected bool HasSymbols
		{
			get { return (Flags & PlotterFlags.Symbols) != 0; }
		}

		/// <summary>
		/// Splines widen the value range by their overshoot. With symbols the x range is widened so that the symbols at both ends fit into the plot.
		/// </summary>
		public override _Rect AdjustLimits(_Rect dataRect)
		{
			if ((Flags & PlotterFlags.Splines) != 0)
			{
				dataRect = AdjustSplineLimits(dataRect);
			}
			if (!HasSymbols || dataRect.Width <= 0)
			{
				return dataRect;
			}
			var plot = _chart.GetPlotRect();
			int maxSym = _chart.Series.Count > 0 ? _chart.Series.Max(s => s.SymbolSize) : 0;
			if (plot.Width > maxSym + 2)
			{
				double w = dataRect.Width * plot.Width / (plot.Width - maxSym - 2);
				dataRect.Left -= 0.5 * (w - dataRect.Width);
				dataRect.Width = w;
			}
			return dataRect;
		}

		/// <summary>
		/// Widens the y range by the overshoot of the splines through the data of the chart's series.
		/// </summary>
		public _Rect AdjustSplineLimits(_Rect dataRect)
		{
			double min = dataRect.Top, max = dataRect.Bottom;
			foreach (var s in _chart.Series)
			{
				var ys = s.GetValues(0);
				if (ys == null || ys.Length < 3)
				{
					continue;
				}
				var xs = GetXValues(s, ys.Length);
				var pts = Enumerable.Range(0, Math.Min(xs.Length, ys.Length)).Where(i => DataUtils.IsValid(xs[i], ys[i])).ToList();
				if (pts.Count < 3)
				{
					continue;
				}
				var curve = new CubicSpline(pts.Select(i => xs[i]).ToArray(), pts.Select(i => ys[i]).ToArray()).SampleCurve();
				foreach (var y in curve.YCoords)
				{
					if (y < min) min = y;
					if (y > max) max = y;
				}
			}
			if (_chart.IsRotated())
			{
				return dataRect;
			}
			return new _Rect(dataRect.Left, min, dataRect.Width, max - min);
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

			// pixel positions; NaN where the value is missing
			var px = new double[n];
			var py = new double[n];
			for (int i = 0; i < n; i++)
			{
				double bottom, top;
				Stack(xs[i], ys[i], 0, out bottom, out top);
				double y = DataUtils.IsValid(ys[i]) ? top : double.NaN;
				var pt = DataUtils.IsValid(xs[i], y) ? ToPixel(xs[i], y, ax, ay, rotated) : new _Point(double.NaN, double.NaN);
				px[i] = pt.X;
				py[i] = pt.Y;
			}

			var style = GetStyle(series);
			var sel = GetSelectedSymStyle(series);
			var clip = GetClipRect(rotated ? ay : ax, rotated ? ax : ay);
			engine.SetClipRect(clip);

			if ((Flags & PlotterFlags.Lines) != 0)
			{
				ApplyStyle(engine, sel != null && _chart.SelectedIndex < 0 ? sel.Combine(style) : style, id, false);
				bool interpolate = (_chart.GetOption("InterpolateNulls") as bool?) ?? false;
				if (_chart is IRadarChart && n > 2 && !double.IsNaN(px[0] + py[0] + px[n - 1] + py[n - 1]))
				{
					// a radar line goes round: the last point joins the first
					px = px.Concat(new[] { px[0] }).ToArray();
					py = py.Concat(new[] { py[0] }).ToArray();
				}
				foreach (var part in Segments(px, py, interpolate))
				{
					DrawLine(engine, part.Item1, part.Item2);
					HitTester?.AddLine(new LinesArea(part.Item1, part.Item2) { Tag = new DataPoint(id, -1, double.NaN, double.NaN) }, id);
				}
			}

			var symStyle = GetSymbolStyle(series);
			var sym = symStyle != null ? symStyle.Combine(style) : style;
			double size = series.SymbolSize;
			bool custom = series.HasCustomSymbol;
			for (int i = 0; i < n; i++)
			{
				if (double.IsNaN(px[i]) || double.IsNaN(py[i]))
				{
					continue;
				}
				if (HasSymbols)
				{
					bool selected = sel != null && (_chart.SelectedIndex < 0 || _chart.SelectedIndex == i);
					ApplyStyle(engine, selected ? sel.Combine(sym) : sym, id, true);
					if (!custom || series.OnSymbolRendering(engine, i, px[i], py[i]))
					{
						DrawSymbol(engine, series.SymbolMarker, px[i], py[i], size);
					}
					if (custom)
					{
						series.OnSymbolRendered(engine, i, px[i], py[i]);
					}
				}
				double hs = Math.Max(size, 2);
				var area = new RectArea(new _Rect(px[i] - 0.5 * hs, py[i] - 0.5 * hs, hs, hs));
				area.Tag = rotated ? new DataPoint(id, i, ys[i], xs[i]) : new DataPoint(id, i, xs[i], ys[i]);
				HitTester?.Add(area, id);
			}
			engine.SetClipRect((_Rect?)null);
		}

		/// <summary>
		/// Splits the points into runs without missing values; with interpolation the missing values are
		/// skipped instead.
		/// </summary>
		protected static IEnumerable<Tuple<double[], double[]>> Segments(double[] px, double[] py, bool interpolate)
		{
			var x = new List<double>();
			var y = new List<double>();
			for (int i = 0; i <= px.Length; i++)
			{
				bool end = i == px.Length;
				bool valid = !end && !double.IsNaN(px[i]) && !double.IsNaN(py[i]);
				if (valid)
				{
					x.Add(px[i]);
					y.Add(py[i]);
				}
				if (end || (!valid && !interpolate))
				{
					if (x.Count > 1)
					{
						yield return Tuple.Create(x.ToArray(), y.ToArray());
					}
					x.Clear();
					y.Clear();
				}
			}
		}

		/// <summary>
		/// Draws a run of points as straight, spline or step line, as the flags say.
		/// </summary>
		protected void DrawLine(IRenderEngine engine, double[] x, double[] y)
		{
			var pts = LinePoints(x, y);
			engine.DrawLines(pts.Item1, pts.Item2);
		}

		protected Tuple<double[], double[]> LinePoints(double[] x, double[] y)
		{
			if ((Flags & PlotterFlags.Splines) != 0 && x.Length > 2)
			{
				var curve = new CubicSpline(x, y).SampleCurve();
				return Tuple.Create(curve.XCoords, curve.YCoords);
			}
			if ((Flags & PlotterFlags.Step) != 0 && x.Length > 1)
			{
				var sx = new List<double>();
				var sy = new List<double>();
				bool rotated = _chart.IsRotated();
				for (int i = 0; i < x.Length; i++)
				{
					if (i > 0)
					{
						// the step runs along the x direction first, then jumps to the next value
						sx.Add(rotated ? x[i - 1] : x[i]);
						sy.Add(rotated ? y[i] : y[i - 1]);
					}
					sx.Add(x[i]);
					sy.Add(y[i]);
				}
				return Tuple.Create(sx.ToArray(), sy.ToArray());
			}
			return Tuple.Create(x, y);
		}
	}

	/// <summary>
	/// Draws area, spline area and step area series: the region between the line and the origin (or the
	/// series below when stacked) is filled; the Lines flag shapes its edge like the line plotter.
	/// </summary>
	[EditorBrowsable(EditorBrowsableState.Never)]
	public class AreaPlotter : LinePlotter
	{
		public AreaPlotter(IChart chart, DataInfo dataInfo)
			: base(chart, dataInfo)
		{
			Flags = PlotterFlags.None;
		}

		/// <summary>
		/// Areas start at zero, so the value range always takes it in (spline areas also take in the
		/// overshoot of their curves).
		/// </summary>
		public override _Rect AdjustLimits(_Rect dataRect)
		{
			dataRect = base.AdjustLimits(dataRect);
			if (_chart.IsRotated())
			{
				double l = Math.Min(0, dataRect.Left), r = Math.Max(0, dataRect.Right);
				return new _Rect(l, dataRect.Top, r - l, dataRect.Height);
			}
			double t = Math.Min(0, dataRect.Top), b = Math.Max(0, dataRect.Bottom);
			return new _Rect(dataRect.Left, t, dataRect.Width, b - t);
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

			var tops = new List<_Point>();
			var bottoms = new List<_Point>();
			var style = GetStyle(series);
			double origin = Math.Max(ay.GetMin(), Math.Min(ay.GetMax(), 0));
			for (int i = 0; i < n; i++)
			{
				if (!DataUtils.IsValid(xs[i], ys[i]))
				{
					continue;
				}
				double bottom, top;
				Stack(xs[i], ys[i], origin, out bottom, out top);
				var pt = ToPixel(xs[i], top, ax, ay, rotated);
				tops.Add(pt);
				bottoms.Add(ToPixel(xs[i], bottom, ax, ay, rotated));
				double hs = Math.Max(series.SymbolSize, 2);
				HitTester?.Add(new RectArea(new _Rect(pt.X - 0.5 * hs, pt.Y - 0.5 * hs, hs, hs))
				{
					Tag = rotated ? new DataPoint(id, i, ys[i], xs[i]) : new DataPoint(id, i, xs[i], ys[i])
				}, id);
			}
			if (tops.Count < 2)
			{
				return;
			}

			engine.SetClipRect(GetClipRect(rotated ? ay : ax, rotated ? ax : ay));
			if (_chart is IRadarChart)
			{
				// a radar area is the polygon of its points, closed round
				tops.Add(tops[0]);
				bottoms.Clear();
			}
			var edge = LinePoints(tops.Select(p => p.X).ToArray(), tops.Select(p => p.Y).ToArray());
			var px = edge.Item1.Concat(bottoms.Select(p => p.X).Reverse()).ToArray();
			var py = edge.Item2.Concat(bottoms.Select(p => p.Y).Reverse()).ToArray();
			ApplyStyle(engine, style, id, true);
			engine.SetStroke(null);
			engine.DrawPolygon(px, py);
			ApplyStyle(engine, style, id, false);
			engine.DrawLines(edge.Item1, edge.Item2);
			engine.SetClipRect((_Rect?)null);
		}
	}
}
