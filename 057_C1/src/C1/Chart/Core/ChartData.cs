using System;
using System.Collections.Generic;
using System.Linq;
using C1.Chart;

namespace C1.Chart
{
	/// <summary>
	/// Paint settings of one chart element. Fill and Stroke are an ARGB int or a brush; null means "not set"
	/// and is filled from another style by Combine.
	/// </summary>
	public class _Style
	{
		public object Fill { get; set; }
		public object Stroke { get; set; }
		public double StrokeThickness { get; set; } = 1;
		public double[] StrokePattern { get; set; }
		public object Font { get; set; }
		/// <summary>Horizontal alignment: 0 left, 1 center, 2 right.</summary>
		public int HAlign { get; set; } = 1;
		public bool VerticalText { get; set; }

		/// <summary>
		/// Returns a copy of this style whose unset values (Fill, Stroke, Font, StrokePattern) come from
		/// <paramref name="other"/>; a null other gives a plain copy.
		/// </summary>
		public _Style Combine(_Style other)
		{
			var r = Clone();
			if (other != null)
			{
				if (r.Fill == null) r.Fill = other.Fill;
				if (r.Stroke == null) r.Stroke = other.Stroke;
				if (r.Font == null) r.Font = other.Font;
				if (r.StrokePattern == null) r.StrokePattern = other.StrokePattern;
			}
			return r;
		}

		/// <summary>
		/// Sets the stroke, its thickness and pattern on the engine.
		/// </summary>
		public void SetStroke(IRenderEngine engine)
		{
			engine.SetStroke(Stroke);
			engine.SetStrokeThickness(StrokeThickness);
			engine.SetStrokePattern(StrokePattern);
		}

		public _Style Clone()
		{
			return (_Style)MemberwiseClone();
		}
	}

	/// <summary>
	/// Margins around a rectangle; NaN marks a side that is not set.
	/// </summary>
	public struct _Margin
	{
		public double Left;
		public double Top;
		public double Right;
		public double Bottom;
	}

	/// <summary>
	/// A named range of values (a group of axis labels).
	/// </summary>
	public class DoubleRange : IRange
	{
		public DoubleRange(string name, double min, double max)
		{
			Name = name;
			Min = min;
			Max = max;
		}

		public string Name { get; set; }
		public string FullName { get; set; }
		public double Min { get; set; }
		public double Max { get; set; }
	}

	/// <summary>
	/// One data point of a series: its indices and its data values.
	/// </summary>
	public class DataPoint
	{
		public DataPoint(int seriesIndex, int pointIndex, double dataX, double dataY)
		{
			SeriesIndex = seriesIndex;
			PointIndex = pointIndex;
			DataX = dataX;
			DataY = dataY;
		}

		public int SeriesIndex { get; private set; }
		public int PointIndex { get; private set; }
		public double DataX { get; private set; }
		public double DataY { get; private set; }
	}

	/// <summary>
	/// A region of the plot that belongs to a data point.
	/// </summary>
	public interface IHitArea
	{
		object Tag { get; set; }
		/// <summary>Distance in pixels from the point to the region; 0 inside it.</summary>
		double Distance(_Point pt);
	}

	/// <summary>
	/// A rectangular hit region (a column, a symbol, a label).
	/// </summary>
	public class RectArea : IHitArea
	{
		public RectArea(_Rect rect)
		{
			Rect = rect;
		}

		public _Rect Rect { get; private set; }
		public object Tag { get; set; }

		public double Distance(_Point pt)
		{
			double dx = double.IsNaN(pt.X) ? 0 : Math.Max(0, Math.Max(Rect.Left - pt.X, pt.X - Rect.Right));
			double dy = double.IsNaN(pt.Y) ? 0 : Math.Max(0, Math.Max(Rect.Top - pt.Y, pt.Y - Rect.Bottom));
			return Math.Sqrt(dx * dx + dy * dy);
		}
	}

	/// <summary>
	/// A hit region given by its location and size (funnel segments, bubbles).
	/// </summary>
	public class PointHitArea : IHitArea
	{
		public PointHitArea(_Point location, double width, double height, double width2, double height2, bool centered)
		{
			Location = location;
			var left = centered ? location.X - 0.5 * width : location.X;
			var top = centered ? location.Y - 0.5 * height : location.Y;
			Rect = new _Rect(left, top, Math.Max(width, width2), Math.Max(height, height2));
		}

		public _Point Location { get; private set; }
		public _Rect Rect { get; private set; }
		public object Tag { get; set; }

		public double Distance(_Point pt)
		{
			return new RectArea(Rect).Distance(pt);
		}
	}

	/// <summary>
	/// The segments of a drawn line, hit-tested by their distance to the point.
	/// </summary>
	public class LinesArea : IHitArea
	{
		readonly double[] _x, _y;

		public LinesArea(double[] x, double[] y)
		{
			_x = x;
			_y = y;
		}

		public object Tag { get; set; }

		public double Distance(_Point pt)
		{
			double d = double.MaxValue;
			for (int i = 1; i < _x.Length; i++)
			{
				d = Math.Min(d, SegmentDistance(pt, _x[i - 1], _y[i - 1], _x[i], _y[i]));
			}
			return d;
		}

		static double SegmentDistance(_Point p, double x1, double y1, double x2, double y2)
		{
			double dx = x2 - x1, dy = y2 - y1;
			double len = dx * dx + dy * dy;
			double t = len == 0 ? 0 : Math.Max(0, Math.Min(1, ((p.X - x1) * dx + (p.Y - y1) * dy) / len));
			double ex = x1 + t * dx - p.X, ey = y1 + t * dy - p.Y;
			return Math.Sqrt(ex * ex + ey * ey);
		}
	}

	/// <summary>
	/// The nearest hit region and its distance.
	/// </summary>
	public class HitResult
	{
		public IHitArea Area { get; set; }
		public double Distance { get; set; }
	}

	/// <summary>
	/// Collects the hit regions the plotters draw, per series, and finds the nearest one to a point.
	/// </summary>
	public class HitTester
	{
		readonly IChart _chart;
		readonly Dictionary<int, List<IHitArea>> _areas = new Dictionary<int, List<IHitArea>>();
		readonly Dictionary<int, List<IHitArea>> _lines = new Dictionary<int, List<IHitArea>>();

		public HitTester(IChart chart)
		{
			_chart = chart;
		}

		public void Clear()
		{
			_areas.Clear();
			_lines.Clear();
		}

		public void Add(IHitArea area, int seriesIndex)
		{
			Get(_areas, seriesIndex).Add(area);
		}

		/// <summary>
		/// Adds the line of a series; lines are tested only when asked for.
		/// </summary>
		public void AddLine(IHitArea area, int seriesIndex)
		{
			Get(_lines, seriesIndex).Add(area);
		}

		public IList<IHitArea> GetArea(int seriesIndex)
		{
			List<IHitArea> list;
			return _areas.TryGetValue(seriesIndex, out list) ? list : null;
		}

		public HitResult HitTest(_Point pt, bool testLines = false)
		{
			HitResult best = null;
			foreach (var key in _areas.Keys.Union(_lines.Keys).ToList())
			{
				var r = HitTestSeries(pt, key, testLines);
				if (r != null && (best == null || r.Distance < best.Distance))
				{
					best = r;
				}
			}
			return best;
		}

		public HitResult HitTestSeries(_Point pt, int seriesIndex, bool testLines)
		{
			HitResult best = null;
			Test(pt, GetArea(seriesIndex), ref best);
			List<IHitArea> lines;
			if (testLines && _lines.TryGetValue(seriesIndex, out lines))
			{
				Test(pt, lines, ref best);
			}
			return best;
		}

		static void Test(_Point pt, IList<IHitArea> areas, ref HitResult best)
		{
			if (areas == null)
			{
				return;
			}
			foreach (var a in areas)
			{
				var d = a.Distance(pt);
				if (best == null || d < best.Distance)
				{
					best = new HitResult { Area = a, Distance = d };
				}
			}
		}

		static List<IHitArea> Get(Dictionary<int, List<IHitArea>> d, int key)
		{
			List<IHitArea> list;
			if (!d.TryGetValue(key, out list))
			{
				d[key] = list = new List<IHitArea>();
			}
			return list;
		}
	}

	/// <summary>
	/// What lies under a point of the chart: the element, and the series and data point if any.
	/// </summary>
	public class HitTestInfo
	{
		readonly IChartBase _chart;

		public HitTestInfo(IChartBase chart, _Point pt, ChartElement element)
		{
			_chart = chart;
			Point = pt;
			ChartElement = element;
			PointIndex = -1;
			Distance = double.MaxValue;
		}

		public ChartElement ChartElement { get; set; }
		public _Point Point { get; private set; }
		public ISeries Series { get; private set; }
		public int PointIndex { get; private set; }
		public double Distance { get; set; }
		public IAxis Axis { get; set; }
		public DataPoint DataPoint { get; private set; }

		/// <summary>The chart that was hit.</summary>
		public IChartBase Chart
		{
			get { return _chart; }
		}

		/// <summary>
		/// On a chart of several pies, the pie of the point (0 otherwise).
		/// </summary>
		public int GroupIndex
		{
			get
			{
				int size = GroupSize;
				return size > 0 && PointIndex >= 0 ? PointIndex / size : 0;
			}
		}

		/// <summary>
		/// On a pie chart, the index of the value within its pie.
		/// </summary>
		internal int ItemIndex
		{
			get
			{
				int size = GroupSize;
				return size > 0 && PointIndex >= 0 ? PointIndex % size : PointIndex;
			}
		}

		int GroupSize
		{
			get
			{
				var multi = _chart as IMultiPieChart;
				var first = multi != null && multi.NGroups > 1 ? multi.GetValues(0) : null;
				return first != null ? first.Length : 0;
			}
		}

		/// <summary>
		/// The value of a pie slice, or null.
		/// </summary>
		internal double? PieValue
		{
			get
			{
				var pie = _chart as IPieChart;
				if (pie == null || Series != null || PointIndex < 0)
				{
					return null;
				}
				var multi = _chart as IMultiPieChart;
				var vals = multi != null && multi.NGroups > 1 ? multi.GetValues(GroupIndex) : pie.GetValues();
				int i = ItemIndex;
				return vals != null && i < vals.Length ? (double?)vals[i] : null;
			}
		}

		/// <summary>
		/// The data item of the point (from the series' source), or null.
		/// </summary>
		public object Item
		{
			get
			{
				if (_hasItem)
				{
					return _item;
				}
				if (Series != null && PointIndex >= 0)
				{
					return Series.GetItem(PointIndex);
				}
				var pie = _chart as IPieChart;
				return pie != null && PointIndex >= 0 ? pie.GetItem(ItemIndex) : null;
			}
		}

		/// <summary>The x value of the point; on a pie the name of the slice.</summary>
		public object X
		{
			get
			{
				if (DataPoint != null)
				{
					return DataPoint.DataX;
				}
				if (_hasItem)
				{
					return _name;
				}
				var pie = _chart as IPieChart;
				var names = pie != null && PointIndex >= 0 ? pie.GetNames() : null;
				return names != null && ItemIndex < names.Length ? names[ItemIndex] : null;
			}
		}

		/// <summary>The y value of the point; on a pie the value of the slice.</summary>
		public object Y
		{
			get { return DataPoint != null ? (object)DataPoint.DataY : _hasItem ? (object)_value : (object)PieValue; }
		}

		/// <summary>
		/// Fills a template ("{x}", "{y}", "{seriesName}", item properties) with the data of the hit.
		/// </summary>
		public string Format(string template)
		{
			return new LabelTextFormatter(this).Format(template);
		}

		/// <summary>
		/// Sets the data item of a hit that belongs to no series (a tree map node or sunburst slice), with
		/// its name and value.
		/// </summary>
		internal void SetItem(object item, string name, double value)
		{
			_item = item;
			_name = name;
			_value = value;
			_hasItem = true;
		}

		object _item;
		string _name;
		double _value;
		bool _hasItem;

		public void SetData(ISeries series, int pointIndex)
		{
			Series = series;
			PointIndex = pointIndex;
		}

		public void SetDataPoint(DataPoint dp)
		{
			DataPoint = dp;
			var chart = _chart as IChart;
			if (dp != null && chart != null && dp.SeriesIndex >= 0 && dp.SeriesIndex < chart.Series.Count)
			{
				SetData(chart.Series[dp.SeriesIndex], dp.PointIndex);
			}
		}
	}
}

/// <summary>
/// Fills a tooltip or label template: {x}, {y} (also {value}), {seriesName}, {pointIndex}, on a pie
/// {name} and {p} (the slice's percent of the pie), and any property of the data item, each with an
/// optional format after a colon, e.g. "{y:n2}". (In the global namespace: the label renderers of the
/// pie and cartesian charts name it unqualified.)
/// </summary>
internal class LabelTextFormatter
{
	readonly HitTestInfo _hti;

	public LabelTextFormatter(HitTestInfo hti)
	{
		_hti = hti;
	}

	public string Format(string template)
	{
		return SubTemplate(template);
	}

	public string SubTemplate(string template)
	{
		if (string.IsNullOrEmpty(template))
		{
			return template;
		}
		var sb = new System.Text.StringBuilder();
		int i = 0;
		while (i < template.Length)
		{
			int open = template.IndexOf('{', i);
			int close = open < 0 ? -1 : template.IndexOf('}', open);
			if (open < 0 || close < 0)
			{
				sb.Append(template, i, template.Length - i);
				break;
			}
			sb.Append(template, i, open - i);
			var key = template.Substring(open + 1, close - open - 1);
			string fmt = null;
			int colon = key.IndexOf(':');
			if (colon >= 0)
			{
				fmt = key.Substring(colon + 1);
				key = key.Substring(0, colon);
			}
			var v = GetValue(key.Trim());
			sb.Append(v is IFormattable && fmt != null ? ((IFormattable)v).ToString(fmt, null) : (v != null ? v.ToString() : ""));
			i = close + 1;
		}
		return sb.ToString();
	}

	object GetValue(string key)
	{
		switch (key)
		{
			case "x":
				return _hti.X;
			case "y":
				return _hti.Y;
			case "value":
				return _hti.Y;
			case "seriesName":
				return _hti.Series != null ? _hti.Series.Name : null;
			case "pointIndex":
				return _hti.PointIndex;
			case "name":
				if (_hti.Chart is IPieChart || _hti.Chart is ITreeMap) return _hti.X;
				break;
			case "p":
				var pie = _hti.Chart as IPieChart;
				var v = _hti.PieValue;
				if (pie != null && v.HasValue)
				{
					var multi = pie as IMultiPieChart;
					double sum = pie.GetSum();
					if (multi != null && multi.NGroups > 1)
					{
						var g = multi.GetValues(_hti.GroupIndex);
						sum = g == null ? 0 : g.Where(x => DataUtils.IsValid(x)).Sum(x => Math.Abs(x));
					}
					return sum != 0 ? 100 * Math.Abs(v.Value) / sum : 0;
				}
				break;
		}
		var item = _hti.Item;
		return item != null ? DataUtils.GetValue(item, key) : null;
	}
}
