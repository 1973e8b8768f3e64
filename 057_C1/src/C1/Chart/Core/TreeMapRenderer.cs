using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using C1.Chart;

/// <summary>
/// Lays out and draws a tree map: titles, legend (the top-level nodes), then the nodes as rectangles
/// whose areas follow their values. Nodes with children show a title strip and their children inside
/// (to MaxDepth levels when it is set); the layout is squarified, or strips side by side (Horizontal)
/// or one above the other (Vertical). A node takes the palette color of its top-level node.
/// </summary>
internal class TreeMapRenderer : ChartRendererBase
{
	const double TitleSize = 20;
	readonly ITreeMap _map;
	readonly List<TreeMapItem> _drawn = new List<TreeMapItem>();
	readonly Dictionary<TreeMapItem, TreeItem> _nodes = new Dictionary<TreeMapItem, TreeItem>();
	List<TreeItem> _top;

	public TreeMapRenderer(ITreeMap map)
	{
		_map = map;
		_chartBase = map;
	}

	C1.Win.Chart.TreeMap Map
	{
		get { return _map as C1.Win.Chart.TreeMap; }
	}

	/// <summary>The nodes built from the items.</summary>
	public List<TreeItem> TopItems
	{
		get
		{
			var map = Map;
			var items = _map.Items;
			_top = items == null ? new List<TreeItem>() :
				TreeItemBuilder.BuildTree(items, _map.Binding, _map.BindingName, map != null ? map.ChildItemsPath : null);
			for (int i = 0; i < _top.Count; i++)
			{
				_top[i].RootIndex = i;
			}
			return _top;
		}
	}

	/// <summary>The nodes shown after a drill-down (null for the top level).</summary>
	public List<TreeItem> CurrentItems { get; set; }

	public string[] GetLegendLabels()
	{
		return (_top ?? TopItems).Select(t => t.Name).ToArray();
	}

	public void Render(IRenderEngine engine, double w, double h)
	{
		RenderChart(_map, engine, 0, 0, w, h);
	}

	public override void RenderChart(IChartBase chart, IRenderEngine engine, double x, double y, double w, double h)
	{
		_drawn.Clear();
		_nodes.Clear();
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
		var top = TopItems;
		if (chart.Legend.Position != Position.None)
		{
			rect = MeasureLegend(engine, chart.Legend, rect);
		}
		chart.OnRendering(engine, w, h);

		var items = CurrentItems ?? top;
		var map = Map;
		int maxDepth = map != null && map.MaxDepth > 0 ? map.MaxDepth : int.MaxValue;
		var type = map != null ? map.ChartType : TreeMapType.Squarified;
		LayoutNodes(engine, items, rect, 1, maxDepth, type);
		DrawLabels(engine);

		if (chart.Legend.Position != Position.None)
		{
			chart.Legend.Render(engine, _legendPosition, _legendRect);
		}
		chart.OnRendered(engine, w, h);
	}

	void LayoutNodes(IRenderEngine engine, List<TreeItem> items, _Rect rect, int depth, int maxDepth, TreeMapType type)
	{
		var list = items.Where(t => Weight(t) > 0).OrderByDescending(Weight).ToList();
		foreach (var pair in Split(list, rect, type))
		{
			var node = pair.Key;
			var color = _map.GetColor(node.RootIndex);
			var fill = depth > 1 ? RenderUtils.SetOpacity(color, Math.Max(0.4, 1 - 0.2 * (depth - 1))) : color;
			bool hasChildren = node.HasItems && depth < maxDepth;
			var mi = new TreeMapItem(_map, TitleSize)
			{
				Label = node.Name,
				Value = Weight(node),
				Depth = depth,
				Item = node.OriginalItem ?? node.OriginalFlatItems,
				Type = type == TreeMapType.Horizontal ? TreeMapType.Horizontal : TreeMapType.Vertical,
				IsTitle = hasChildren,
				Rect = pair.Value,
				Fill = fill,
				TitleFill = color,
				Stroke = System.Drawing.Color.White.ToArgb(),
				TitleStroke = System.Drawing.Color.White.ToArgb(),
			};
			if (Map != null && Map.SelectedItem != null && Equals(Map.SelectedItem, mi.Item))
			{
				var sel = _map.GetStyle("Selected");
				if (sel != null && sel.Stroke != null) mi.Stroke = mi.TitleStroke = sel.Stroke;
			}
			mi.Draw(engine);
			_drawn.Add(mi);
			_nodes[mi] = node;
			if (hasChildren)
			{
				LayoutNodes(engine, node.Items, mi.ItemsRect, depth + 1, maxDepth, type);
			}
		}
	}

	/// <summary>
	/// The size of a node: its value, or for a group the sum of its children's sizes (the tree builder
	/// leaves the value of a group at 0).
	/// </summary>
	static double Weight(TreeItem t)
	{
		if (t.HasItems)
		{
			return t.Items.Sum(c => Weight(c));
		}
		return DataUtils.IsValid(t.Value) && t.Value > 0 ? t.Value : 0;
	}

	/// <summary>
	/// Places the nodes (sorted by size, largest first) in the rectangle, their areas in proportion to
	/// their values.
	/// </summary>
	static IEnumerable<KeyValuePair<TreeItem, _Rect>> Split(List<TreeItem> items, _Rect rect, TreeMapType type)
	{
		double sum = items.Sum(t => Weight(t));
		if (sum <= 0 || rect.Width <= 0 || rect.Height <= 0)
		{
			yield break;
		}
		if (type != TreeMapType.Squarified)
		{
			double pos = type == TreeMapType.Horizontal ? rect.Left : rect.Top;
			foreach (var t in items)
			{
				double share = Weight(t) / sum;
				if (type == TreeMapType.Horizontal)
				{
					yield return new KeyValuePair<TreeItem, _Rect>(t, new _Rect(pos, rect.Top, share * rect.Width, rect.Height));
					pos += share * rect.Width;
				}
				else
				{
					yield return new KeyValuePair<TreeItem, _Rect>(t, new _Rect(rect.Left, pos, rect.Width, share * rect.Height));
					pos += share * rect.Height;
				}
			}
			yield break;
		}

		// squarified: rows along the shorter side, a node joins the row while that keeps the row's
		// worst aspect ratio from getting worse
		double scale = rect.Width * rect.Height / sum;
		var row = new List<TreeItem>();
		var free = rect;
		int i = 0;
		while (i < items.Count)
		{
			double side = Math.Min(free.Width, free.Height);
			var next = items[i];
			if (row.Count == 0 || Worst(row.Concat(new[] { next }), side, scale) <= Worst(row, side, scale))
			{
				row.Add(next);
				i++;
				continue;
			}
			foreach (var p in LayRow(row, ref free, scale)) yield return p;
			row.Clear();
		}
		foreach (var p in LayRow(row, ref free, scale)) yield return p;
	}

	static double Worst(IEnumerable<TreeItem> row, double side, double scale)
	{
		var areas = row.Select(t => Weight(t) * scale).ToList();
		double s = areas.Sum(), max = areas.Max(), min = areas.Min();
		return Math.Max(side * side * max / (s * s), s * s / (side * side * min));
	}

	static List<KeyValuePair<TreeItem, _Rect>> LayRow(List<TreeItem> row, ref _Rect free, double scale)
	{
		var result = new List<KeyValuePair<TreeItem, _Rect>>();
		double total = row.Sum(t => Weight(t) * scale);
		if (total <= 0)
		{
			return result;
		}
		bool alongWidth = free.Width >= free.Height; // the row is a column at the left
		double thick = alongWidth ? total / free.Height : total / free.Width;
		double pos = alongWidth ? free.Top : free.Left;
		foreach (var t in row)
		{
			double len = Weight(t) * scale / thick;
			result.Add(new KeyValuePair<TreeItem, _Rect>(t, alongWidth ? new _Rect(free.Left, pos, thick, len) : new _Rect(pos, free.Top, len, thick)));
			pos += len;
		}
		free = alongWidth ? new _Rect(free.Left + thick, free.Top, Math.Max(0, free.Width - thick), free.Height)
			: new _Rect(free.Left, free.Top + thick, free.Width, Math.Max(0, free.Height - thick));
		return result;
	}

	/// <summary>
	/// Draws the data label of each leaf (and the title of each group) where it fits.
	/// </summary>
	void DrawLabels(IRenderEngine engine)
	{
		var label = _map.DataLabel;
		if (label == null || string.IsNullOrEmpty(label.Content) || label.Position == LabelPosition.None)
		{
			return;
		}
		var style = ((IStyleProvider)label).GetStyle(null);
		engine.SetFont(style.Font);
		foreach (var mi in _drawn)
		{
			var r = mi.Rect;
			var hti = new HitTestInfo(_map, r.Center, ChartElement.SeriesSymbol);
			hti.SetItem(mi.Item, mi.Label, mi.Value);
			var text = new LabelTextFormatter(hti).SubTemplate(label.Content);
			if (string.IsNullOrEmpty(text))
			{
				continue;
			}
			var sz = engine.MeasureString(text);
			var pt = mi.IsTitle ? new _Point(r.Left + 4, r.Top + 0.5 * (r.Height - sz.Height)) : new _Point(r.Center.X - 0.5 * sz.Width, r.Center.Y - 0.5 * sz.Height);
			if (sz.Width > r.Width - 4 || sz.Height > r.Height)
			{
				continue;
			}
			if (!_map.OnLabelRendering(engine, ref text, mi.Item, pt))
			{
				continue;
			}
			engine.SetFill(style.Stroke);
			engine.DrawString(text, pt);
			_map.OnLabelRendered(engine, text, mi.Item, pt);
		}
	}

	/// <summary>
	/// What lies under a point: header, footer, legend, or the deepest node that holds it.
	/// </summary>
	public HitTestInfo HitTest(_Point pt)
	{
		var hti = new HitTestInfo(_map, pt, ChartElement.None);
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
		}
		else
		{
			hti.ChartElement = ChartElement.PlotArea;
			for (int i = _drawn.Count - 1; i >= 0; i--)
			{
				var mi = _drawn[i];
				if (mi.Rect.Contains(pt.X, pt.Y))
				{
					hti.SetItem(mi.Item, mi.Label, mi.Value);
					hti.Distance = 0;
					hti.ChartElement = ChartElement.SeriesSymbol;
					break;
				}
			}
		}
		return hti;
	}

	/// <summary>
	/// Tooltip text of a hit: the template filled with the node's data ("{value}" by default).
	/// </summary>
	public string GetContent(HitTestInfo hti, string template)
	{
		if (hti == null || hti.Item == null)
		{
			return null;
		}
		return new LabelTextFormatter(hti).SubTemplate(string.IsNullOrEmpty(template) ? "{value}" : template);
	}
}

/// <summary>
/// Reads the items of a tree map.
/// </summary>
internal static class TreeMapHelper
{
	public static IEnumerable GetItems(ITreeMap map)
	{
		return map.Items;
	}
}

/// <summary>
/// Calls the given refresh when the observed collection changes; only one collection is observed at a
/// time.
/// </summary>
internal class RedrawScheduler
{
	readonly Action _refresh;
	INotifyCollectionChanged _ncc;
	IBindingList _bl;

	public RedrawScheduler(Action refresh)
	{
		_refresh = refresh;
	}

	public void ObserveCollection(IEnumerable items)
	{
		if (ReferenceEquals(items, _ncc) || ReferenceEquals(items, _bl))
		{
			return;
		}
		Unregister();
		_ncc = items as INotifyCollectionChanged;
		if (_ncc != null)
		{
			_ncc.CollectionChanged += OnCollectionChanged;
		}
		_bl = items as IBindingList;
		if (_bl != null)
		{
			_bl.ListChanged += OnListChanged;
		}
	}

	public void Unregister()
	{
		if (_ncc != null) _ncc.CollectionChanged -= OnCollectionChanged;
		if (_bl != null) _bl.ListChanged -= OnListChanged;
		_ncc = null;
		_bl = null;
	}

	void OnCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
	{
		_refresh();
	}

	void OnListChanged(object sender, ListChangedEventArgs e)
	{
		_refresh();
	}
}

/// <summary>
/// A key and a value (the sample items of a tree map at design time).
/// </summary>
internal class KeyValueEntry<TKey, TValue>
{
	public KeyValueEntry(TKey name, TValue value)
	{
		Name = name;
		Value = value;
	}

	public TKey Name { get; private set; }
	public TValue Value { get; private set; }
}
