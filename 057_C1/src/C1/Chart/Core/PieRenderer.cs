using System;
using System.Collections.Generic;
using System.Linq;
using C1.Chart;

/// <summary>
/// A drawn pie slice as a hit region. Its fields keep the names the label renderer reads: g the pie
/// center, h the outer radius, i the middle angle and j the sweep of the slice (both in degrees,
/// clockwise from three o'clock). Tag holds the index of the value.
/// </summary>
internal class PieDataPoint : IHitArea
{
	internal _Point g;
	internal double h;
	internal double i;
	internal double j;

	public PieDataPoint(_Point center, double radius, double angle, double sweep)
	{
		g = center;
		h = radius;
		i = angle;
		j = sweep;
	}

	/// <summary>Gets the middle angle of the slice in degrees.</summary>
	public double Angle
	{
		get { return i; }
	}

	public object Tag { get; set; }

	protected virtual double InnerRadius
	{
		get { return 0; }
	}

	/// <summary>
	/// Distance in pixels from the point to the slice (0 inside it).
	/// </summary>
	public double Distance(_Point pt)
	{
		double dx = pt.X - g.X, dy = pt.Y - g.Y;
		double r = Math.Sqrt(dx * dx + dy * dy);
		double a = Math.Atan2(dy, dx) * 180 / Math.PI;
		double start = i - 0.5 * j;
		double rel = ((a - start) % 360 + 360) % 360;
		bool inAngle = rel <= j || j >= 360;
		if (inAngle)
		{
			if (r > h) return r - h;
			if (r < InnerRadius) return InnerRadius - r;
			return 0;
		}
		// outside the angle: distance to the nearer edge of the slice
		double e1 = EdgeDistance(pt, start), e2 = EdgeDistance(pt, start + j);
		return Math.Min(e1, e2);
	}

	double EdgeDistance(_Point pt, double angle)
	{
		double a = angle * Math.PI / 180;
		return MathUtils.DistanceToSegement(pt.X, pt.Y, g.X + InnerRadius * Math.Cos(a), g.Y + InnerRadius * Math.Sin(a),
			g.X + h * Math.Cos(a), g.Y + h * Math.Sin(a));
	}
}

/// <summary>
/// A drawn donut slice: <c>a</c> is its inner radius.
/// </summary>
internal class DonutDataPoint : PieDataPoint
{
	internal double a;

	public DonutDataPoint(_Point center, double radius, double innerRadius, double angle, double sweep)
		: base(center, radius, angle, sweep)
	{
		a = innerRadius;
	}

	protected override double InnerRadius
	{
		get { return a; }
	}
}

/// <summary>
/// Lays out and draws a pie chart (FlexPie): titles, legend, one pie per value group side by side, the
/// slices from the start angle on (clockwise unless reversed; InnerRadius makes donuts, Offset pulls
/// the slices out, the selected slice moves by SelectedItemOffset) and their labels. Its fields keep
/// the names the label renderer reads: n_ the slices drawn, p_ the pie center, o_ the radius, r_ the
/// pie's square and q_ the area the labels must stay in.
/// </summary>
internal class ChartRenderer2 : ChartRendererBase
{
	protected readonly IPieChart _pie;
	readonly PieLabelRenderer _labels;
	internal List<IHitArea> n_ = new List<IHitArea>();
	internal _Point p_;
	internal double o_;
	internal _Rect r_;
	internal _Rect q_;

	public ChartRenderer2(IPieChart chart)
	{
		_pie = chart;
		_chartBase = chart;
		_labels = new PieLabelRenderer(chart, this);
	}

	/// <summary>The pie settings of the chart (none for other pie charts).</summary>
	protected C1.Win.Chart.FlexPie Pie
	{
		get { return _pie as C1.Win.Chart.FlexPie; }
	}

	public void Draw(IRenderEngine engine, double w, double h)
	{
		RenderChart(_pie, engine, 0, 0, w, h);
	}

	/// <summary>
	/// The sum of the absolute values of a group (null for the chart's values).
	/// </summary>
	public double GetSum(double[] values)
	{
		values = values ?? _pie.GetValues();
		return values == null ? 0 : values.Where(v => DataUtils.IsValid(v)).Sum(v => Math.Abs(v));
	}

	public override void RenderChart(IChartBase chart, IRenderEngine engine, double x, double y, double w, double h)
	{
		n_.Clear();
		var margin = chart.GetMargin();
		var rect = new _Rect(x + margin.Left, y + margin.Top, w - margin.Left - margin.Right, h - margin.Top - margin.Bottom);
		var baseStyle = chart.GetStyle(null);
		if (baseStyle != null && baseStyle.Font != null)
		{
			engine.SetFont(baseStyle.Font);
		}
		rect = DrawTitle(engine, rect, chart.Header, false);
		rect = DrawTitle(engine, rect, chart.Footer, true);
		_legendRect = _Rect.Empty;
		if (chart.Legend.Position != Position.None)
		{
			rect = MeasureLegend(engine, chart.Legend, rect);
		}
		q_ = rect;
		chart.OnRendering(engine, w, h);

		var multi = RenderUtils.AsMultiPie(_pie);
		int groups = multi != null && multi.NGroups > 1 ? multi.NGroups : 1;
		double cellW = rect.Width / groups;
		var label = _pie.DataLabel;
		bool outsideLabels = label != null && (label.Position == PieLabelPosition.Outside || label.Position == PieLabelPosition.Auto);
		int indexBase = 0;
		for (int gi = 0; gi < groups; gi++)
		{
			var values = groups > 1 ? multi.GetValues(gi) : _pie.GetValues();
			var cell = new _Rect(rect.Left + gi * cellW, rect.Top, cellW, rect.Height);
			if (groups > 1)
			{
				var name = multi.GetGroupName(gi);
				if (!string.IsNullOrEmpty(name))
				{
					var sz = engine.MeasureString(name);
					engine.SetFill(baseStyle != null ? baseStyle.Stroke : null);
					engine.DrawString(name, new _Point(cell.Left + 0.5 * (cell.Width - sz.Width), cell.Top));
					cell.Top += sz.Height;
					cell.Height -= sz.Height;
				}
			}
			double radius = 0.5 * Math.Min(cell.Width, cell.Height);
			if (outsideLabels && engine is IRenderEngine2)
			{
				radius -= Math.Min(0.4 * radius, 0.5 * _labels.EstimateRequiredRadius((IRenderEngine2)engine, cell));
			}
			radius /= 1 + (Pie != null ? Pie.Offset : 0);
			var center = new _Point(cell.Left + 0.5 * cell.Width, cell.Top + 0.5 * cell.Height);
			p_ = center;
			o_ = radius;
			r_ = new _Rect(center.X - radius, center.Y - radius, 2 * radius, 2 * radius);
			DrawPie(engine, values, center, radius, indexBase);
			indexBase += values != null ? values.Length : 0;
		}

		if (label != null && label.Position != PieLabelPosition.None && engine is IRenderEngine2)
		{
			_labels.RenderLabels((IRenderEngine2)engine);
		}
		if (chart.Legend.Position != Position.None)
		{
			chart.Legend.Render(engine, _legendPosition, _legendRect);
		}
		chart.OnRendered(engine, w, h);
	}

	protected virtual void DrawPie(IRenderEngine engine, double[] values, _Point center, double radius, int indexBase)
	{
		if (values == null || radius < 1)
		{
			return;
		}
		var host = _pie as IPieAnimationHost;
		if (host != null && host.IsAnimating)
		{
			values = host.GetAnimatedValues(values) ?? values;
		}
		double sum = GetSum(values);
		if (host != null && !host.IsAnimating)
		{
			// the values of this frame are where the next animation starts
			host.Animate(new RenderContext { Values = values, StartAngle = Pie != null ? Pie.StartAngle : 0, Sum = sum });
		}
		if (sum <= 0)
		{
			return;
		}
		double inner = (Pie != null ? Pie.InnerRadius : 0) * radius;
		double offset = (Pie != null ? Pie.Offset : 0) * radius;
		double selOffset = (Pie != null ? Pie.SelectedItemOffset : 0) * radius;
		double angle = Pie != null ? Pie.StartAngle : 0;
		int dir = Pie != null && Pie.Reversed ? -1 : 1;
		var selStyle = _pie.GetStyle("Selected");
		for (int k = 0; k < values.Length; k++)
		{
			double v = values[k];
			if (!DataUtils.IsValid(v) || v == 0)
			{
				continue;
			}
			int index = indexBase + k;
			double sweep = 360 * Math.Abs(v) / sum;
			double start = dir > 0 ? angle : angle - sweep;
			double mid = start + 0.5 * sweep;
			angle += dir * sweep;

			bool selected = _pie.SelectionMode == ChartSelectionMode.Point && _pie.SelectedIndex == index;
			double shift = offset + (selected ? selOffset : 0);
			double rad = mid * Math.PI / 180;
			var c = new _Point(center.X + shift * Math.Cos(rad), center.Y + shift * Math.Sin(rad));

			var color = _pie.GetColor(index);
			var style = _pie.GetStyle("Slice");
			engine.SetFill(style != null && style.Fill != null ? style.Fill : color);
			engine.SetStroke(style != null && style.Stroke != null ? style.Stroke : (object)System.Drawing.Color.White.ToArgb());
			engine.SetStrokeThickness(style != null ? style.StrokeThickness : 1);
			if (selected && selStyle != null)
			{
				if (selStyle.Fill != null) engine.SetFill(selStyle.Fill);
				if (selStyle.Stroke != null) engine.SetStroke(selStyle.Stroke);
				engine.SetStrokeThickness(selStyle.StrokeThickness);
			}
			if (_pie.OnSliceRendering(engine, c.X, c.Y, index, radius, inner, mid, sweep))
			{
				if (inner > 0)
					engine.DrawDonutSegment(c.X, c.Y, radius, inner, start * Math.PI / 180, sweep * Math.PI / 180);
				else
					engine.DrawPieSegment(c.X, c.Y, radius, start * Math.PI / 180, sweep * Math.PI / 180);
			}
			_pie.OnSliceRendered(engine, c.X, c.Y, index, radius, inner, mid, sweep);
			var area = inner > 0 ? new DonutDataPoint(c, radius, inner, mid, sweep) : new PieDataPoint(c, radius, mid, sweep);
			area.Tag = index;
			n_.Add(area);
		}
	}

	/// <summary>
	/// What lies under a point: header, footer, legend item, or the nearest slice with its distance.
	/// </summary>
	public virtual HitTestInfo HitTest(_Point pt)
	{
		var hti = new HitTestInfo(_pie, pt, ChartElement.None);
		if (_headerRect.Contains(pt.X, pt.Y))
		{
			hti.ChartElement = ChartElement.Header;
		}
		else if (_footerRect.Contains(pt.X, pt.Y))
		{
			hti.ChartElement = ChartElement.Footer;
		}
		else if (_legendRect.Contains(pt.X, pt.Y))
		{
			hti.ChartElement = ChartElement.Legend;
			int index = _pie.Legend.HitTest(pt.X, pt.Y);
			if (index >= 0)
			{
				hti.SetData(null, index);
			}
		}
		else
		{
			hti.ChartElement = q_.Contains(pt.X, pt.Y) ? ChartElement.PlotArea : ChartElement.ChartArea;
			IHitArea best = null;
			double dist = double.MaxValue;
			foreach (var a in n_)
			{
				double d = a.Distance(pt);
				if (d < dist)
				{
					dist = d;
					best = a;
				}
			}
			if (best != null)
			{
				hti.SetData(null, (int)best.Tag);
				hti.Distance = dist;
				if (dist == 0)
				{
					hti.ChartElement = ChartElement.SeriesSymbol;
				}
			}
		}
		return hti;
	}

	/// <summary>
	/// The same as HitTest; derived renderers hit the objects they draw.
	/// </summary>
	public virtual HitTestInfo ObjectHitTest(_Point pt)
	{
		return HitTest(pt);
	}
}

/// <summary>
/// Lays out and draws a sunburst: the items form a tree (children under ChildItemsPath); the top-level
/// nodes make the inner ring, their children the next ring within their parent's angle, and so on. A
/// node's angle follows its size (its value, or the sum of its children's). The nodes are numbered in
/// drawing order (level by level); the names, values and legend labels handed out by Bind follow that
/// order and are refilled when a drill-down changes the nodes shown.
/// </summary>
internal class TreeChartRenderer : ChartRenderer2
{
	List<string> _names = new List<string>();
	List<string> _legend = new List<string>();
	List<double> _values = new List<double>();
	readonly List<TreeItem> _order = new List<TreeItem>();
	List<TreeItem> _current;

	public TreeChartRenderer(IPieChart chart)
		: base(chart)
	{
	}

	/// <summary>The nodes built from the data.</summary>
	public List<TreeItem> OriginalItems { get; private set; }

	/// <summary>The top-level nodes shown (after a drill-down, the children of the node drilled into).</summary>
	public List<TreeItem> CurrentItems
	{
		get { return _current ?? OriginalItems; }
		set
		{
			_current = value;
			Flatten();
		}
	}

	public void Bind(object source, string bindingY, string bindingName, string childItemsPath,
		out List<string> names, out List<string> legendLabels, out List<double> values)
	{
		OriginalItems = TreeItemBuilder.BuildTree(source, bindingY, bindingName, childItemsPath);
		for (int i = 0; i < OriginalItems.Count; i++)
		{
			OriginalItems[i].RootIndex = i;
		}
		_current = null;
		Flatten();
		names = _names;
		legendLabels = _legend;
		values = _values;
	}

	void Flatten()
	{
		_order.Clear();
		var level = (CurrentItems ?? new List<TreeItem>()).ToList();
		while (level.Count > 0)
		{
			_order.AddRange(level);
			level = level.SelectMany(t => t.Items).ToList();
		}
		for (int i = 0; i < _order.Count; i++)
		{
			_order[i].Index = i;
		}
		_names.Clear();
		_names.AddRange(_order.Select(t => t.Name));
		_values.Clear();
		_values.AddRange(_order.Select(Weight));
		_legend.Clear();
		_legend.AddRange((CurrentItems ?? new List<TreeItem>()).Select(t => t.Name));
	}

	static double Weight(TreeItem t)
	{
		return t.HasItems ? t.Items.Sum(c => Weight(c)) : (DataUtils.IsValid(t.Value) && t.Value > 0 ? t.Value : 0);
	}

	static int Depth(TreeItem t)
	{
		return t.HasItems ? 1 + t.Items.Max(c => Depth(c)) : 1;
	}

	public TreeItem GetTreeItemByRenderIndex(int index)
	{
		return index >= 0 && index < _order.Count ? _order[index] : null;
	}

	/// <summary>
	/// The data item of the node drawn at the given index.
	/// </summary>
	public object GetTreeItemByOriginIndex(string childItemsPath, int index)
	{
		var t = GetTreeItemByRenderIndex(index);
		return t == null ? null : (t.OriginalItem ?? t.OriginalFlatItems);
	}

	protected override void DrawPie(IRenderEngine engine, double[] values, _Point center, double radius, int indexBase)
	{
		var roots = CurrentItems;
		if (roots == null || roots.Count == 0 || radius < 1)
		{
			return;
		}
		int levels = roots.Max(t => Depth(t));
		double inner = (Pie != null ? Pie.InnerRadius : 0) * radius;
		double ring = (radius - inner) / levels;
		double start = Pie != null ? Pie.StartAngle : 0;
		int dir = Pie != null && Pie.Reversed ? -1 : 1;
		DrawRing(engine, roots, center, inner, ring, start, 360, dir, 0);
	}

	void DrawRing(IRenderEngine engine, List<TreeItem> items, _Point center, double inner, double ring, double start, double span, int dir, int depth)
	{
		double sum = items.Sum(t => Weight(t));
		if (sum <= 0)
		{
			return;
		}
		double angle = start;
		double r1 = inner + depth * ring, r2 = r1 + ring;
		foreach (var t in items)
		{
			double sweep = span * Weight(t) / sum;
			if (sweep <= 0)
			{
				continue;
			}
			double a0 = dir > 0 ? angle : angle - sweep;
			double mid = a0 + 0.5 * sweep;
			angle += dir * sweep;
			var color = _pie.GetColor(t.RootIndex);
			engine.SetFill(depth > 0 ? RenderUtils.SetOpacity(color, Math.Max(0.4, 1 - 0.2 * depth)) : color);
			engine.SetStroke(System.Drawing.Color.White.ToArgb());
			engine.SetStrokeThickness(1);
			if (_pie.SelectionMode == ChartSelectionMode.Point && _pie.SelectedIndex == t.Index)
			{
				var sel = _pie.GetStyle("Selected");
				if (sel != null && sel.Stroke != null) engine.SetStroke(sel.Stroke);
			}
			if (_pie.OnSliceRendering(engine, center.X, center.Y, t.Index, r2, r1, mid, sweep))
			{
				if (r1 > 0)
					engine.DrawDonutSegment(center.X, center.Y, r2, r1, a0 * Math.PI / 180, sweep * Math.PI / 180);
				else
					engine.DrawPieSegment(center.X, center.Y, r2, a0 * Math.PI / 180, sweep * Math.PI / 180);
			}
			_pie.OnSliceRendered(engine, center.X, center.Y, t.Index, r2, r1, mid, sweep);
			var area = r1 > 0 ? new DonutDataPoint(center, r2, r1, mid, sweep) : new PieDataPoint(center, r2, mid, sweep);
			area.Tag = t.Index;
			n_.Add(area);
			if (t.HasItems)
			{
				DrawRing(engine, t.Items, center, inner, ring, a0, sweep, 1, depth + 1);
			}
		}
	}
}
