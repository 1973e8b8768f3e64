using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace C1.Chart.Plotters
{
	/// <summary>
	/// Shared part of the plotters: the chart and its data info, the axes and styles of a series, the clip
	/// rectangle and the stacking state of one render pass.
	/// </summary>
	[EditorBrowsable(EditorBrowsableState.Never)]
	public abstract class BasePlotter : IPlotter
	{
		protected IChart _chart;
		protected DataInfo _dataInfo;
		// stack tops per x of the current pass (positive and negative values stack apart)
		readonly Dictionary<double, double> _stackPos = new Dictionary<double, double>();
		readonly Dictionary<double, double> _stackNeg = new Dictionary<double, double>();
		Dictionary<double, double> _stackAbs;

		protected BasePlotter(IChart chart, DataInfo dataInfo)
		{
			_chart = chart;
			_dataInfo = dataInfo;
		}

		public IChart Chart
		{
			get { return _chart; }
		}

		public PlotterFlags Flags { get; set; }

		public HitTester HitTester { get; set; }

		/// <summary>
		/// Widens the data limits so that what the plotter draws fits the plot; the base keeps them.
		/// </summary>
		public virtual _Rect AdjustLimits(_Rect dataRect)
		{
			return dataRect;
		}

		public virtual _Rect AdjustLimits(_Rect dataRect, DataType? xType, DataType? yType)
		{
			return AdjustLimits(dataRect);
		}

		public virtual void AdjustLayout()
		{
		}

		public abstract void PlotSeries(IRenderEngine engine, ISeries series);

		/// <summary>
		/// Drops the state of the last render pass.
		/// </summary>
		public virtual void Clear()
		{
			_stackPos.Clear();
			_stackNeg.Clear();
			_stackAbs = null;
		}

		/// <summary>
		/// A chart option of the given type, or the type's default when it is not set.
		/// </summary>
		protected T GetOption<T>(string key)
		{
			return _chart.GetOptionOrDefault(key, default(T));
		}

		protected IAxis GetAxisX(ISeries series)
		{
			return series.AxisX ?? _chart.AxisX;
		}

		protected IAxis GetAxisY(ISeries series)
		{
			return series.AxisY ?? _chart.AxisY;
		}

		protected _Style GetStyle(ISeries series)
		{
			var sp = series as IStyleProvider;
			var style = sp != null ? sp.GetStyle(null) : null;
			return style ?? new _Style();
		}

		/// <summary>
		/// Style of the symbols of a series, or null when it has none of its own.
		/// </summary>
		protected _Style GetSymbolStyle(ISeries series)
		{
			var sp = series as IStyleProvider;
			return sp != null ? sp.GetStyle("Symbol") : null;
		}

		/// <summary>
		/// The selection style when the series (or one of its points) is selected, else null.
		/// </summary>
		protected _Style GetSelectedSymStyle(ISeries series)
		{
			if (_chart.SelectionMode == ChartSelectionMode.None || _chart.SelectedSeries != series)
			{
				return null;
			}
			var st = _chart.GetStyle("Selected");
			return st != null ? st.Clone() : null;
		}

		/// <summary>
		/// The rectangle of the plot between the given axes.
		/// </summary>
		protected _Rect GetClipRect(IAxis ax, IAxis ay)
		{
			var radar = _chart as IRadarChart;
			if (radar != null)
			{
				// the circle of the radar, as its bounding square
				double r = radar.Radius;
				return new _Rect(radar.Center.X - r, radar.Center.Y - r, 2 * r, 2 * r);
			}
			double x1 = ax.Convert(ax.GetMin()), x2 = ax.Convert(ax.GetMax());
			double y1 = ay.Convert(ay.GetMin()), y2 = ay.Convert(ay.GetMax());
			if (double.IsNaN(x1 + x2 + y1 + y2))
			{
				return _chart.GetPlotRect();
			}
			return new _Rect(Math.Min(x1, x2), Math.Min(y1, y2), Math.Abs(x2 - x1), Math.Abs(y2 - y1));
		}

		/// <summary>
		/// Values as the current animation step shows them; unchanged when the chart does not animate.
		/// </summary>
		protected double[] TransformValues(double[] values, AxisType axisType, ISeries series)
		{
			var ac = _chart as AnimatedChart;
			if (values == null || ac == null || !ac.ADActivated)
			{
				return values;
			}
			return ac.AnimateArray(values, axisType, series);
		}

		/// <summary>
		/// The x values of a series: its own, else the chart's x values, else the point indices.
		/// </summary>
		protected double[] GetXValues(ISeries series, int n)
		{
			var xs = TransformValues(series.GetValues(1), AxisType.X, series);
			if (xs != null)
			{
				return xs;
			}
			var xv = _dataInfo.getXVals();
			xs = new double[n];
			for (int i = 0; i < n; i++)
			{
				xs[i] = xv != null && xv.Count == n ? xv[i] : i;
			}
			return xs;
		}

		/// <summary>
		/// The pixel of a data point: on a radar chart its polar position, else the axes' positions
		/// (swapped on a rotated chart, where the x axis is vertical).
		/// </summary>
		protected _Point ToPixel(double x, double y, IAxis ax, IAxis ay, bool rotated)
		{
			var radar = _chart as IRadarChart;
			if (radar != null)
			{
				return radar.Convert(new _Point(x, y));
			}
			double px = ax.Convert(x), py = ay.Convert(y);
			return rotated ? new _Point(py, px) : new _Point(px, py);
		}

		/// <summary>
		/// Color of the series at the given index: the style's value, else the palette's.
		/// </summary>
		protected object GetColor(object styleValue, int index)
		{
			return styleValue ?? _chart.GetColor(index);
		}

		protected bool IsStacked
		{
			get { return _chart.Stacking != Stacking.None; }
		}

		/// <summary>
		/// Stacks a value on the values stacked before it at the same x and returns the bottom and top of
		/// its part; without stacking the part goes from <paramref name="origin"/> to the value. With 100%
		/// stacking the parts are shares of the sum of the absolute values at that x.
		/// </summary>
		protected void Stack(double x, double y, double origin, out double bottom, out double top)
		{
			if (!IsStacked)
			{
				bottom = origin;
				top = y;
				return;
			}
			if (_chart.Stacking == Stacking.Stacked100pc)
			{
				double abs;
				AbsSums().TryGetValue(x, out abs);
				y = abs != 0 ? y / abs : 0;
			}
			var sums = y >= 0 ? _stackPos : _stackNeg;
			double b;
			sums.TryGetValue(x, out b);
			bottom = b;
			top = b + y;
			sums[x] = top;
		}

		Dictionary<double, double> AbsSums()
		{
			if (_stackAbs == null)
			{
				_stackAbs = new Dictionary<double, double>();
				foreach (var s in _chart.Series)
				{
					if (s.Visibility == SeriesVisibility.Hidden || s.Visibility == SeriesVisibility.Legend)
					{
						continue;
					}
					var ys = s.GetValues(0);
					if (ys == null)
					{
						continue;
					}
					var xs = GetXValues(s, ys.Length);
					for (int i = 0; i < ys.Length && i < xs.Length; i++)
					{
						if (DataUtils.IsValid(ys[i]))
						{
							double v;
							_stackAbs.TryGetValue(xs[i], out v);
							_stackAbs[xs[i]] = v + Math.Abs(ys[i]);
						}
					}
				}
			}
			return _stackAbs;
		}

		/// <summary>
		/// Sets stroke, fill, thickness and pattern of a style on the engine, with the palette color of the
		/// series where the style has none.
		/// </summary>
		protected void ApplyStyle(IRenderEngine engine, _Style style, int index, bool fill)
		{
			var color = _chart.GetColor(index);
			engine.SetStroke(style.Stroke ?? color);
			engine.SetFill(fill ? (style.Fill ?? color) : null);
			engine.SetStrokeThickness(style.StrokeThickness);
			engine.SetStrokePattern(style.StrokePattern);
		}

		/// <summary>
		/// Draws one symbol centered on (x, y).
		/// </summary>
		protected static void DrawSymbol(IRenderEngine engine, SymbolMarker marker, double x, double y, double size)
		{
			double r = 0.5 * size;
			switch (marker)
			{
				case SymbolMarker.Box:
				case SymbolMarker.Square:
					engine.DrawRect(x - r, y - r, size, size);
					break;
				case SymbolMarker.OpenTri:
					engine.DrawPolygon(new[] { x - r, x, x + r }, new[] { y + r, y - r, y + r });
					break;
				case SymbolMarker.OpenInvertedTri:
					engine.DrawPolygon(new[] { x - r, x, x + r }, new[] { y - r, y + r, y - r });
					break;
				case SymbolMarker.OpenDiamond:
					engine.DrawPolygon(new[] { x - r, x, x + r, x }, new[] { y, y - r, y, y + r });
					break;
				default:
					engine.DrawEllipse(x, y, r, r);
					break;
			}
		}
	}
}
