using System;
using C1.Util.DX;

/// <summary>
/// A panel that stacks its linked elements from top to bottom inside its padding, kept apart by
/// the spacing; the panel is as wide as its widest element. Derived panels draw a background
/// under the elements.
/// </summary>
internal abstract class ViewerPanelBase : ElementContainer
{
	private readonly ElementCollection _links;

	protected ViewerPanelBase()
	{
		_links = Elements;
	}

	/// <summary>
	/// The elements of the panel, in layout order.
	/// </summary>
	internal ElementCollection Links
	{
		get { return _links; }
	}

	/// <summary>
	/// The gap between two elements.
	/// </summary>
	internal float Spacing { get; set; }

	/// <summary>
	/// Single: one element a line, as wide as the panel (when the panel's width is given);
	/// Multiple: each element takes its own size.
	/// </summary>
	internal ItemSelectionMode ItemMode { get; set; }

	/// <summary>
	/// Lays the elements out again (after their sizes changed).
	/// </summary>
	internal void Relayout()
	{
		InvalidateArrange();
	}

	/// <summary>
	/// Draws under the elements; (x, y) is the origin of the panel's parent, as in DrawContent.
	/// </summary>
	internal virtual void DrawBackground(float x, float y, RectF clip)
	{
	}

	internal override void AttachToHost(IGraphicsContext host)
	{
		base.AttachToHost(host);
		foreach (ViewElement element in _links)
			element.AttachToHost(host);
	}

	internal override void ArrangeContent(ref float width, ref float height, float scale)
	{
		if (SkipArrange(ref width, ref height, scale))
			return;
		ClearStateFlags(2u);
		ArrangeLinks(ref width, ref height, scale);
	}

	/// <summary>
	/// Places the elements; a size of 0 is free and becomes the size the elements take.
	/// </summary>
	internal virtual void ArrangeLinks(ref float width, ref float height, float scale)
	{
		float top = Padding.Top;
		float widest = 0f;
		bool first = true;
		foreach (ViewElement element in _links)
		{
			if (!element.IsVisible)
			{
				element.ResetArrange();
				continue;
			}
			if (!first)
				top += Spacing;
			first = false;
			float w = 0f, h = 0f;
			if (ItemMode == ItemSelectionMode.Single && width > 0f)
				w = Math.Max(0f, width - Padding.Left - Padding.Right);
			element.IsUnconstrained = true;
			element.ArrangeContent(ref w, ref h, scale);
			element.LayoutRect = new RectF(Padding.Left, top, w, h);
			top += h;
			widest = Math.Max(widest, w);
		}
		if (width == 0f)
			width = widest + Padding.Left + Padding.Right;
		if (height == 0f)
			height = top + Padding.Bottom;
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
		foreach (ViewElement element in _links)
			if (!element.IsCollapsed)
				element.ApplyScale(scale);
	}

	internal override void DrawContent(float left, float top, RectF clip)
	{
		DrawBackground(left, top, clip);
		// The elements' rectangles are in the panel, whose own rectangle starts at (left, top).
		RectF own = LayoutRect;
		own.Offset(left, top);
		foreach (ViewElement element in _links)
		{
			if (element.IsCollapsed)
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
	/// The topmost element under the point, else this panel.
	/// </summary>
	internal override ViewElement HitTest(float x, float y)
	{
		if (base.HitTest(x, y) == null)
			return null;
		for (int i = _links.Count - 1; i >= 0; i--)
		{
			ViewElement element = _links[i];
			if (element.IsCollapsed)
				continue;
			ViewElement hit = element.HitTest(x - LayoutRect.Left, y - LayoutRect.Top);
			if (hit != null)
				return hit;
		}
		return this;
	}

	internal override void ResetTiles()
	{
		foreach (ViewElement element in _links)
			element.ResetTiles();
	}

	internal override void ReleaseResources()
	{
		foreach (ViewElement element in _links)
			element.ReleaseResources();
	}

	internal override void OnEnabledChanged(bool enabled)
	{
		foreach (ViewElement element in _links)
			element.OnEnabledChanged(enabled);
	}

	public override void Dispose()
	{
		foreach (ViewElement element in _links)
			element.Dispose();
	}
}

/// <summary>
/// How many elements a line of a stacking panel holds.
/// </summary>
internal enum ItemSelectionMode
{
	Multiple,
	Single,
}

/// <summary>
/// The direction in which an item panel wraps its items.
/// </summary>
internal enum SortOrder
{
	Ascending,
	Descending,
}

/// <summary>
/// A panel of like items that wraps them: in ascending order the items run left to right in rows
/// as wide as the panel, in descending order top to bottom in columns as high as the panel.
/// </summary>
internal abstract class ElementPanelBase : ViewerPanelBase
{
	private SortOrder _order = SortOrder.Ascending;

	/// <summary>
	/// The items of the panel (its links).
	/// </summary>
	internal ElementCollection Items
	{
		get { return Links; }
	}

	/// <summary>
	/// Ascending: rows that wrap downwards; descending: columns that wrap to the right.
	/// </summary>
	internal SortOrder Order
	{
		get { return _order; }
		set
		{
			if (_order == value)
				return;
			_order = value;
			InvalidateArrange();
		}
	}

	/// <summary>
	/// Draws the panel again (its items keep their places).
	/// </summary>
	internal void Redraw()
	{
		Invalidate();
	}

	internal override void ArrangeLinks(ref float width, ref float height, float scale)
	{
		bool rows = _order != SortOrder.Descending;
		// The room along the wrapping direction; a free size holds one line of all the items.
		float room = rows ? width - Padding.Left - Padding.Right : height - Padding.Top - Padding.Bottom;
		float along = 0f, across = 0f, line = 0f, far = 0f;
		bool lineEmpty = true;
		foreach (ViewElement element in Links)
		{
			if (!element.IsVisible)
			{
				element.ResetArrange();
				continue;
			}
			float w = 0f, h = 0f;
			element.IsUnconstrained = true;
			element.ArrangeContent(ref w, ref h, scale);
			float size = rows ? w : h;
			float depth = rows ? h : w;
			if (!lineEmpty && room > 0f && along + Spacing + size > room)
			{
				across += line + Spacing;
				along = 0f;
				line = 0f;
				lineEmpty = true;
			}
			if (!lineEmpty)
				along += Spacing;
			element.LayoutRect = rows
				? new RectF(Padding.Left + along, Padding.Top + across, w, h)
				: new RectF(Padding.Left + across, Padding.Top + along, w, h);
			along += size;
			far = Math.Max(far, along);
			line = Math.Max(line, depth);
			lineEmpty = false;
		}
		float used = across + line;
		if (width == 0f)
			width = (rows ? far : used) + Padding.Left + Padding.Right;
		if (height == 0f)
			height = (rows ? used : far) + Padding.Top + Padding.Bottom;
	}
}

/// <summary>
/// An element that draws its own content and holds child elements placed at one of its edges
/// (start, end or centre across, at the top); the children are laid out in their own size.
/// </summary>
internal abstract class ItemElement : ElementContainer
{
	private readonly System.Collections.Generic.Dictionary<ViewElement, DisplayMode> _placements = new System.Collections.Generic.Dictionary<ViewElement, DisplayMode>();

	/// <summary>
	/// Adds a child placed at the start (Normal), the end (Compact) or the centre (Wide) of the
	/// element; Full stretches it over the element's width.
	/// </summary>
	internal void AddChild(ViewElement element, DisplayMode placement)
	{
		_placements[element] = placement;
		Elements.Add(element);
	}

	internal override void AttachToHost(IGraphicsContext host)
	{
		base.AttachToHost(host);
		foreach (ViewElement element in Elements)
			element.AttachToHost(host);
	}

	internal override void ArrangeContent(ref float width, ref float height, float scale)
	{
		if (SkipArrange(ref width, ref height, scale))
			return;
		ClearStateFlags(2u);
		float widest = 0f, highest = 0f;
		foreach (ViewElement element in Elements)
		{
			float w = 0f, h = 0f;
			element.IsUnconstrained = true;
			element.ArrangeContent(ref w, ref h, scale);
			element.LayoutRect = new RectF(w, h);
			widest = Math.Max(widest, w);
			highest = Math.Max(highest, h);
		}
		if (width == 0f)
			width = widest;
		if (height == 0f)
			height = highest;
		foreach (ViewElement element in Elements)
		{
			if (element.IsCollapsed)
				continue;
			float w = element.LayoutRect.Width, h = element.LayoutRect.Height, x;
			switch (MathHelper.Mirror(_placements[element], IsRightToLeft))
			{
				case DisplayMode.Compact:
					x = width - w;
					break;
				case DisplayMode.Wide:
					x = (width - w) / 2f;
					break;
				case DisplayMode.Full:
					x = 0f;
					w = width;
					break;
				default:
					x = 0f;
					break;
			}
			element.LayoutRect = new RectF(x, 0f, w, h);
		}
	}

	internal override void DrawContent(float left, float top, RectF clip)
	{
		RectF rect = LayoutRect;
		rect.Offset(left, top);
		foreach (ViewElement element in Elements)
			if (!element.IsCollapsed)
				element.DrawContent(rect.Left, rect.Top, clip);
	}

	/// <summary>
	/// The child under the point, else this element.
	/// </summary>
	internal override ViewElement HitTest(float x, float y)
	{
		if (base.HitTest(x, y) == null)
			return null;
		foreach (ViewElement element in Elements)
		{
			ViewElement hit = element.HitTest(x - LayoutRect.Left, y - LayoutRect.Top);
			if (hit != null)
				return hit;
		}
		return this;
	}

	internal override void ReleaseResources()
	{
		foreach (ViewElement element in Elements)
			element.ReleaseResources();
	}

	public override void Dispose()
	{
		foreach (ViewElement element in Elements)
			element.Dispose();
	}
}
