using System;
using System.Collections;
using System.Collections.Generic;
using C1.Util.DX;

/// <summary>
/// The child elements of a panel, in the order they are laid out and drawn: adding one makes it a
/// child of the panel (on the panel's host), removing it lets it go.
/// </summary>
internal class ElementCollection : IEnumerable<ViewElement>
{
	private readonly ViewElement _owner;
	private readonly List<ViewElement> _items = new List<ViewElement>();

	internal ElementCollection(ViewElement owner)
	{
		_owner = owner;
	}

	internal int Count
	{
		get { return _items.Count; }
	}

	internal ViewElement this[int index]
	{
		get { return _items[index]; }
	}

	internal IList<ViewElement> Items
	{
		get { return _items; }
	}

	internal void Add(ViewElement element)
	{
		Insert(_items.Count, element);
	}

	internal void Insert(int index, ViewElement element)
	{
		element.Parent = _owner;
		if (_owner.Host != null)
			element.AttachToHost(_owner.Host);
		_items.Insert(index, element);
		_owner.InvalidateArrange();
	}

	internal bool Remove(ViewElement element)
	{
		if (!_items.Remove(element))
			return false;
		element.AttachToHost(null);
		element.Parent = null;
		_owner.InvalidateArrange();
		return true;
	}

	internal void Clear()
	{
		foreach (ViewElement element in _items)
		{
			element.AttachToHost(null);
			element.Parent = null;
		}
		_items.Clear();
		_owner.InvalidateArrange();
	}

	/// <summary>
	/// Empties the collection, disposing the elements when asked.
	/// </summary>
	internal void Reset(bool dispose)
	{
		List<ViewElement> old = new List<ViewElement>(_items);
		Clear();
		if (dispose)
			foreach (ViewElement element in old)
				element.Dispose();
	}

	internal int IndexOf(ViewElement element)
	{
		return _items.IndexOf(element);
	}

	public IEnumerator<ViewElement> GetEnumerator()
	{
		return _items.GetEnumerator();
	}

	IEnumerator IEnumerable.GetEnumerator()
	{
		return _items.GetEnumerator();
	}
}

/// <summary>
/// An element with a list of child elements (the grid and item panels).
/// </summary>
internal abstract class ElementContainer : ViewElement
{
	private readonly ElementCollection _elements;

	protected ElementContainer()
	{
		_elements = new ElementCollection(this);
	}

	internal ElementCollection Elements
	{
		get { return _elements; }
	}
}

/// <summary>
/// A panel that lays its children out in a grid: each child sits in a cell (row, column) and may
/// span several. A row or column is sized to its content (auto), to a fixed size, or shares the
/// room left (a size of -1: star); a collapsed column takes no room and hides its children. Rows
/// and columns that take room are kept apart by the spacings.
/// </summary>
internal class CommandElement : ElementContainer
{
	private const float Star = -1f;

	private sealed class Cell
	{
		internal int Row, Column, RowSpan = 1, ColumnSpan = 1;
	}

	private readonly ElementCollection _children;
	private readonly Dictionary<ViewElement, Cell> _cells = new Dictionary<ViewElement, Cell>();
	private readonly Dictionary<int, float> _columnWidths = new Dictionary<int, float>();
	private readonly Dictionary<int, float> _rowHeights = new Dictionary<int, float>();
	private readonly HashSet<int> _collapsedColumns = new HashSet<int>();
	private float[] _columnStarts = new float[0];
	private float[] _rowStarts = new float[0];
	private float[] _columnSizes = new float[0];
	private float[] _rowSizes = new float[0];

	internal CommandElement()
	{
		_children = Elements;
	}

	internal ElementCollection Children
	{
		get { return _children; }
	}

	internal bool IsEmpty
	{
		get { return _children.Count == 0; }
	}

	/// <summary>
	/// The gap between two columns that take room.
	/// </summary>
	internal float HorizontalSpacing { get; set; }

	/// <summary>
	/// The gap between two rows that take room.
	/// </summary>
	internal float VerticalSpacing { get; set; }

	/// <summary>
	/// Adds the element in the first cell.
	/// </summary>
	internal void Add(ViewElement element)
	{
		AddAt(element, 0, 0);
	}

	internal void AddAt(ViewElement element, int row, int column)
	{
		_cells[element] = new Cell { Row = row, Column = column };
		_children.Add(element);
	}

	internal void Clear()
	{
		_cells.Clear();
		_children.Clear();
	}

	/// <summary>
	/// Places a child that was added through <see cref="Children"/> in a cell.
	/// </summary>
	internal void AssignPanelTo(ViewElement element, int row, int column)
	{
		_cells[element] = new Cell { Row = row, Column = column };
		InvalidateArrange();
	}

	/// <summary>
	/// Forgets the cells of the elements that are no longer children and the sizes of the rows
	/// and columns, before the children are placed again.
	/// </summary>
	internal void ResetLayout()
	{
		foreach (ViewElement element in new List<ViewElement>(_cells.Keys))
			if (_children.IndexOf(element) < 0)
				_cells.Remove(element);
		_columnWidths.Clear();
		_rowHeights.Clear();
		_collapsedColumns.Clear();
		InvalidateArrange();
	}

	/// <summary>
	/// Moves the element to another cell.
	/// </summary>
	internal void SetPosition(ViewElement element, int row, int column)
	{
		Cell cell = _cells[element];
		cell.Row = row;
		cell.Column = column;
		InvalidateArrange();
	}

	internal void SetSpan(ViewElement element, int rowSpan, int columnSpan)
	{
		Cell cell = _cells[element];
		cell.RowSpan = Math.Max(1, rowSpan);
		cell.ColumnSpan = Math.Max(1, columnSpan);
		InvalidateArrange();
	}

	/// <summary>
	/// Sets the column's width: -1 for a share of the room left, else a fixed width.
	/// </summary>
	internal void SetColumnWidth(int column, float width)
	{
		_columnWidths[column] = width;
		_collapsedColumns.Remove(column);
		InvalidateArrange();
	}

	/// <summary>
	/// The column is sized to its content again.
	/// </summary>
	internal void ResetColumnWidth(int column)
	{
		_columnWidths.Remove(column);
		_collapsedColumns.Remove(column);
		InvalidateArrange();
	}

	/// <summary>
	/// The column takes no room and its children are hidden, until its width is set again.
	/// </summary>
	internal void CollapseColumn(int column)
	{
		_collapsedColumns.Add(column);
		InvalidateArrange();
	}

	internal void SetRowHeight(int row, float height)
	{
		_rowHeights[row] = height;
		InvalidateArrange();
	}

	internal void ResetRowHeight(int row)
	{
		_rowHeights.Remove(row);
		InvalidateArrange();
	}

	private bool IsShown(ViewElement element)
	{
		return !element.IsCollapsed && !_collapsedColumns.Contains(_cells[element].Column);
	}

	/// <summary>
	/// Whether the child is laid out: it is visible and its column takes room (a child that is not
	/// laid out is left collapsed).
	/// </summary>
	private bool IsPlaced(ViewElement element)
	{
		return element.IsVisible && !_collapsedColumns.Contains(_cells[element].Column);
	}

	internal override void AttachToHost(IGraphicsContext host)
	{
		base.AttachToHost(host);
		foreach (ViewElement element in _children)
			element.AttachToHost(host);
	}

	/// <summary>
	/// Sizes the rows and columns in the room given (their content's size where it is free), then
	/// arranges each shown child in its cells.
	/// </summary>
	internal override void ArrangeContent(ref float width, ref float height, float scale)
	{
		if (SkipArrange(ref width, ref height, scale))
			return;
		ClearStateFlags(2u);
		int columns = 0, rows = 0;
		foreach (KeyValuePair<ViewElement, Cell> pair in _cells)
		{
			columns = Math.Max(columns, pair.Value.Column + pair.Value.ColumnSpan);
			rows = Math.Max(rows, pair.Value.Row + pair.Value.RowSpan);
		}
		foreach (int c in _columnWidths.Keys)
			columns = Math.Max(columns, c + 1);
		foreach (int r in _rowHeights.Keys)
			rows = Math.Max(rows, r + 1);

		// Auto rows and columns take the size that their single-cell children ask for.
		_columnSizes = new float[columns];
		_rowSizes = new float[rows];
		foreach (ViewElement element in _children)
		{
			Cell cell = _cells[element];
			if (!IsPlaced(element))
				continue;
			bool autoColumn = cell.ColumnSpan == 1 && !_columnWidths.ContainsKey(cell.Column);
			bool autoRow = cell.RowSpan == 1 && !_rowHeights.ContainsKey(cell.Row);
			if (!autoColumn && !autoRow)
				continue;
			float w = 0f, h = 0f;
			element.IsUnconstrained = true;
			element.ArrangeContent(ref w, ref h, scale);
			if (autoColumn)
				_columnSizes[cell.Column] = Math.Max(_columnSizes[cell.Column], w);
			if (autoRow)
				_rowSizes[cell.Row] = Math.Max(_rowSizes[cell.Row], h);
		}
		Distribute(_columnSizes, _columnWidths, _collapsedColumns, width, HorizontalSpacing);
		Distribute(_rowSizes, _rowHeights, null, height, VerticalSpacing);
		_columnStarts = Starts(_columnSizes, HorizontalSpacing);
		_rowStarts = Starts(_rowSizes, VerticalSpacing);
		if (width == 0f)
			width = Extent(_columnStarts, _columnSizes);
		if (height == 0f)
			height = Extent(_rowStarts, _rowSizes);

		foreach (ViewElement element in _children)
		{
			if (!IsPlaced(element))
			{
				element.ResetArrange();
				continue;
			}
			Cell cell = _cells[element];
			float left = _columnStarts[cell.Column];
			float top = _rowStarts[cell.Row];
			float cellWidth = Extent(_columnStarts, _columnSizes, cell.Column, cell.ColumnSpan) - left;
			float cellHeight = Extent(_rowStarts, _rowSizes, cell.Row, cell.RowSpan) - top;
			float w = cellWidth, h = cellHeight;
			element.IsUnconstrained = false;
			element.ArrangeContent(ref w, ref h, scale);
			element.LayoutRect = new RectF(left, top, cellWidth, cellHeight);
		}
	}

	/// <summary>
	/// Fixed sizes as set, collapsed ones 0, and the room left (after the auto and fixed sizes and
	/// the spacings) shared out among the star sizes.
	/// </summary>
	private static void Distribute(float[] sizes, Dictionary<int, float> set, HashSet<int> collapsed, float room, float spacing)
	{
		int stars = 0;
		for (int i = 0; i < sizes.Length; i++)
		{
			float value;
			if (collapsed != null && collapsed.Contains(i))
				sizes[i] = 0f;
			else if (set.TryGetValue(i, out value))
			{
				if (value == Star)
				{
					sizes[i] = 0f;
					stars++;
				}
				else
					sizes[i] = Math.Max(0f, value);
			}
		}
		if (stars == 0 || room <= 0f)
			return;
		float used = 0f;
		int taking = 0;
		for (int i = 0; i < sizes.Length; i++)
		{
			used += sizes[i];
			if (sizes[i] > 0f || IsStar(set, collapsed, i))
				taking++;
		}
		used += Math.Max(0, taking - 1) * spacing;
		float share = Math.Max(0f, room - used) / stars;
		for (int i = 0; i < sizes.Length; i++)
			if (IsStar(set, collapsed, i))
				sizes[i] = share;
	}

	private static bool IsStar(Dictionary<int, float> set, HashSet<int> collapsed, int i)
	{
		float value;
		return (collapsed == null || !collapsed.Contains(i)) && set.TryGetValue(i, out value) && value == Star;
	}

	/// <summary>
	/// The start of each row or column: a spacing lies between two that take room.
	/// </summary>
	private static float[] Starts(float[] sizes, float spacing)
	{
		var starts = new float[sizes.Length];
		float position = 0f;
		bool any = false;
		for (int i = 0; i < sizes.Length; i++)
		{
			if (sizes[i] > 0f && any)
				position += spacing;
			starts[i] = position;
			position += sizes[i];
			any |= sizes[i] > 0f;
		}
		return starts;
	}

	private static float Extent(float[] starts, float[] sizes)
	{
		return sizes.Length == 0 ? 0f : starts[sizes.Length - 1] + sizes[sizes.Length - 1];
	}

	private static float Extent(float[] starts, float[] sizes, int first, int span)
	{
		int last = Math.Min(sizes.Length, first + span) - 1;
		return starts[last] + sizes[last];
	}

	internal override void ApplyScale(float scale)
	{
		if (HasStateFlags(2u))
		{
			float width = LayoutRect.Width;
			float height = LayoutRect.Height;
			ArrangeContent(ref width, ref height, scale);
			return;
		}
		foreach (ViewElement element in _children)
			if (IsShown(element))
				element.ApplyScale(scale);
	}

	internal override void DrawContent(float left, float top, RectF clip)
	{
		// The children's rectangles are in the panel, whose own rectangle starts at (left, top).
		RectF own = LayoutRect;
		own.Offset(left, top);
		foreach (ViewElement element in _children)
		{
			if (!IsShown(element))
				continue;
			RectF rect = element.LayoutRect;
			rect.Offset(own.Left, own.Top);
			RectF room = clip;
			room.IntersectFast(ref rect);
			if (!room.HasSpace)
				continue;
			if (element.NeedsPrepare)
				element.Prepare(own.Left, own.Top, room);
			element.DrawContent(own.Left, own.Top, room);
			if (element.HasOverlay)
				element.DrawOverlay(own.Left, own.Top, room);
		}
	}

	/// <summary>
	/// The topmost shown child under the point (the last drawn wins), else this panel.
	/// </summary>
	internal override ViewElement HitTest(float x, float y)
	{
		if (base.HitTest(x, y) == null)
			return null;
		for (int i = _children.Count - 1; i >= 0; i--)
		{
			ViewElement element = _children[i];
			if (!IsShown(element))
				continue;
			ViewElement hit = element.HitTest(x - LayoutRect.Left, y - LayoutRect.Top);
			if (hit != null)
				return hit;
		}
		return this;
	}

	internal override void ResetTiles()
	{
		foreach (ViewElement element in _children)
			element.ResetTiles();
	}

	internal override void ReleaseResources()
	{
		foreach (ViewElement element in _children)
			element.ReleaseResources();
	}

	internal override void OnEnabledChanged(bool enabled)
	{
		foreach (ViewElement element in _children)
			element.OnEnabledChanged(enabled);
	}

	public override void Dispose()
	{
		foreach (ViewElement element in _children)
			element.Dispose();
	}
}
