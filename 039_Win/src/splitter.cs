 /*
  * Lets the user drag the splitter after a panel to resize it, with one handler per axis, and
  * draws text cut short with an ellipsis when it does not fit. Each drag handler needs CanDrag to
  * run first: it records the panel's starting size, the largest size the following panels leave
  * room for, and the content sizes of the panels between it and the last visible one. BeginDrag
  * adds the screen start point, GetPanelHeight or GetPanelWidth turns each mouse point into a
  * clamped size, and ResizeSplittersAndPanels writes that size back and lets the first matching
  * neighbour absorb the change. The ellipsis element hands the uncut text to its host whenever it
  * shortens what it draws.
  */
 using System;
using System.ComponentModel;
using System.Text;
using C1.Framework;
using C1.Util.Win;
using C1.Win.C1SplitContainer;
using System.Drawing;
using System.Windows.Forms;

#region Horizontal splitter

#region New style

/// <summary>
/// Drag handler for a splitter that changes its panel's height; a top-docked panel grows as the
/// mouse moves down, and a panel with any other dock grows as the mouse moves up.
/// </summary>
internal class HeightSplitterDragHandler : SplitterElement
{
	/// <summary>
	/// Upper bound for the panel height during this drag, set in CanDrag.
	/// </summary>
	private int _maxHeight;
	/// <summary>
	/// Screen Y at drag start; GetPanelHeight converts each later point to screen space before
	/// subtracting.
	/// </summary>
	private int _startSplitterY;
	private int _startHeight;
	/// <summary>
	/// Content heights of the panels after this one up to, but not including, the last visible one,
	/// indexed from the first following panel.
	/// </summary>
	private int[] _heights;
	/// <summary>
	/// Used only when just the splitter moves: Top = height + _diff for top docking, _diff - height
	/// otherwise.
	/// </summary>
	private int _diff;

	internal HeightSplitterDragHandler(C1SplitterPanel panel) : base(panel)
	{
	}

	internal override void ApplyStyle(SplitContainerTheme map)
	{
		C1SplitContainer container = SplitContainer;

		// clone the style so we can modify it:
		C1.Framework.Style style = map[ScStyles.Splitter].Clone();

		// update style:
		if (container.UseSizingCursor)
			style.Cursor = Cursors.SizeNS;
		else
			style.Cursor = Cursors.HSplit;

		style.BackColor = container.SplitterColor;
		// Height carries SplitterWidth because this splitter lies across the container
		// horizontally.
		Height = container.SplitterWidth;

		// apply the style to ourselves:
		Style = style;
	}

	/// <summary>
	/// Initializes starting data that is used while splitter is being dragged.
	/// </summary>
	protected override bool CanDrag()
	{
		// AvailableSize is the budget the walk below reduces; with none, no drag starts.
		int height = Panel.AvailableSize;
		if (height <= 0)
			return false;

		_startHeight = Panel.ChildrenBounds.Height;

		C1SplitContainer container = SplitContainer;
		int splitterWidth = container.SplitterWidth;
		int fixedLineWidth = container.FixedLineWidth;
		// Space still taken by a collapsed collapsible panel: its collapse handle plus a fixed
		// line.
		int extraWidth = container.CollapsingHandleSize + fixedLineWidth;

		PanelCollection panels = container.Panels;
		// n ends at the last visible panel, or -1 when none is visible.
		int n = panels.Count - 1;
		while (n >= 0 && !panels[n].Visible)
			n--;

		int maxHeight = height;
		PanelDockStyle dockStyle = Panel.Dock;
		bool hasRelative = false;
		int first = panels.IndexOf(Panel) + 1;
		// Invisible collapsible panels cost extraWidth, or cap the size when side docked; the last
		// visible and side-docked panels cap it at the remaining budget minus their MinHeight;
		// panels after a cap count at MinHeight plus a splitter; panels of another dock or fixed
		// size count at their current height; the first resizable same-dock panel ends the walk.
		for (int i = first; i <= n; i++)
		{
			var panel = panels[i];
			if (!panel.Visible)
			{
				if (panel.Collapsible)
				{
					if (panel.IsSideDocked)
					{
						maxHeight = Math.Min(maxHeight, height - panel.MinHeight);
						hasRelative = true;
					}
					else
						height -= extraWidth;
				}
				continue;
			}
			if (i == n || panel.IsSideDocked)
			{
				maxHeight = Math.Min(maxHeight, height - panel.MinHeight);
				hasRelative = true;
				continue;
			}
			if (hasRelative)
			{
				height -= panel.MinHeight;
				height -= panel.Resizable ? splitterWidth : fixedLineWidth;
				continue;
			}
			if (panel.Dock != dockStyle || !panel.Resizable)
			{
				height -= panel.ChildrenBounds.Height;
				height -= panel.Resizable ? splitterWidth : fixedLineWidth;
				continue;
			}
			// Example: this panel at 100 and a neighbour at 200 with MinHeight 50 allow at most
			// 250, leaving the neighbour its minimum.
			maxHeight = Math.Min(maxHeight, _startHeight + panel.ChildrenBounds.Height - panel.MinHeight);
			break;
		}
		_maxHeight = maxHeight;

		// With no room above MinHeight the drag is refused and no heights are cached.
		if (maxHeight <= Panel.MinHeight)
			return false;

		// Only panels strictly between this one and the last visible one are cached, since
		// ResizeSplittersAndPanels never touches the last one; with none, the array is left unset.
		if (first < n)
		{
			_heights = new int[n - first];
			for (int j = first; j < n; j++)
			{
				_heights[j - first] = panels[j].ContentHeight;
			}
		}
		return true;
	}

	protected override void BeginDrag(Point loc)
	{
		base.BeginDrag(loc);
		_startSplitterY = SplitContainer.PointToScreen(loc).Y;

		// Without live resizing only the splitter moves; _diff keeps Top unchanged while the
		// height equals _startHeight.
		if (!Panel.ResizeWhileDragging)
		{
			if (Panel.Dock == PanelDockStyle.Top)
				_diff = Top - _startHeight;
			else
				_diff = Top + _startHeight;
		}
	}

	private void DragOpaque(int height)
	{
		Control control = SplitContainer;
		// WM_SETREDRAW is turned off while sizes change, then on again, followed by an invalidate
		// that includes children and a synchronous Update, so the new layout is painted once.
		Win32.SendMessage(control.Handle, 0x000B/*WM_SETREDRAW*/, IntPtr.Zero, IntPtr.Zero);
		ResizeSplittersAndPanels(height);
		Win32.SendMessage(control.Handle, 0x000B/*WM_SETREDRAW*/, new IntPtr(1), IntPtr.Zero);
		control.Invalidate(true);
		control.Update();
	}

	protected override void OnDrag(Point loc)
	{
		int height = GetPanelHeight(loc);

		// Handlers get the mouse point and the clamped height, with 0 in the width argument.
		SplitterCancelEventArgs e = new SplitterCancelEventArgs(loc.X, loc.Y, 0, height);
		SplitContainer.OnSplitterMoving(e);
		if (e.Cancel)
		{
			// Because the point equals dragOrigin, EndDrag raises no SplitterMoved and sizes the
			// panel from that point.
			EndDrag(dragOrigin);
			return;
		}

		// Live mode rearranges panels on every mouse move; otherwise only Top follows the mouse
		// and the panels change once, in EndDrag.
		if (Panel.ResizeWhileDragging)
			DragOpaque(height);
		else
		{
			if (Panel.Dock == PanelDockStyle.Top)
				Top = height + _diff;
			else
				Top = _diff - height;
		}
	}

	protected override void EndDrag(Point loc)
	{
		base.EndDrag(loc);
		int height = GetPanelHeight(loc);

		// SplitterMoved is raised only when the drag ends away from its origin, and before the
		// final layout is applied.
		if (!loc.Equals(dragOrigin))
		{
			SplitterEventArgs e = new SplitterEventArgs(loc.X, loc.Y, 0, height);
			SplitContainer.OnSplitterMoved(e);
		}

		if (!Panel.ResizeWhileDragging)
			ResizeSplittersAndPanels(height);
		else
			DragOpaque(height);
		// CanDrag refills the cache for the next drag.
		_heights = null;
	}

	/// <summary>
	/// Example for a top-docked panel: start height 100, drag begun at screen Y 300, mouse at 340,
	/// gives 140; it is then clamped to _maxHeight and then to MinHeight, so MinHeight wins if both
	/// apply.
	/// </summary>
	private int GetPanelHeight(Point loc)
	{
		loc = SplitContainer.PointToScreen(loc);
		int height = _startHeight;
		int delta = loc.Y - _startSplitterY;

		if (Panel.Dock == PanelDockStyle.Top)
			height += delta;
		else
			height -= delta;

		if (height > _maxHeight)
			height = _maxHeight;
		if (height < Panel.MinHeight)
			height = Panel.MinHeight;

		return height;
	}

	private void ResizeSplittersAndPanels(int height)
	{
		var container = SplitContainer;
		PropertyDescriptor propSizeRatio = null;
		PropertyDescriptor propHeight = null;
		// In design mode the sizes are set through the component's property descriptors, which
		// design-time change tracking observes.
		if (container.IsInDesignMode)
		{
			propSizeRatio = TypeDescriptor.GetProperties(Panel)["SizeRatio"];
			propHeight = TypeDescriptor.GetProperties(Panel)["Height"];
		}

		if (Panel.KeepRelativeSize)
		{
			// A relative panel stores a percentage of AvailableSize: 140 of 400 gives 35.
			double rat = height * 100.0 / Panel.AvailableSize;
			if (propSizeRatio != null)
				propSizeRatio.SetValue(Panel, rat);
			else
				Panel.SizeRatio = rat;
		}
		else
		{
			if (propHeight != null)
				propHeight.SetValue(Panel, height);
			else
				Panel.Height = height;
		}


		// baseSize is how much this panel grew, negative when it shrank; avail is what remains for
		// the panels after it.
		int baseSize = height - _startHeight;
		int avail = Panel.AvailableSize - height;
		int splitterWidth = container.SplitterWidth;
		int fixedLineWidth = container.FixedLineWidth;
		int extraWidth = container.CollapsingHandleSize + fixedLineWidth;

		PanelCollection panels = container.Panels;
		int n = panels.Count - 1;
		while (n >= 0 && !panels[n].Visible)
			n--;

		PanelDockStyle dockStyle = Panel.Dock;
		bool hasRelative = false;
		int first = panels.IndexOf(Panel) + 1;
		// Leaves the last visible panel untouched and stops at the first side-docked panel,
		// visible or collapsed.
		for (int i = first; i < n; i++)
		{
			var panel = panels[i];
			if (!panel.Visible)
			{
				if (panel.Collapsible)
				{
					if (panel.IsSideDocked)
						break;
					avail -= extraWidth;
				}
				continue;
			}
			if (panel.IsSideDocked) break;

			// Panels after the adjusted neighbour, of another dock, or of fixed size keep their
			// cached height; a relative one gets a ratio recomputed from that height against the
			// remaining avail.
			if (hasRelative || panel.Dock != dockStyle || !panel.Resizable)
			{
				// hegiht of child controls and fixed splitter:
				int h = _heights[i - first];
				avail -= panel.Resizable ? splitterWidth : fixedLineWidth;
				if (panel.KeepRelativeSize && avail > 0)
				{
					double rat = h * 100.0 / avail;
					if (propSizeRatio != null)
						propSizeRatio.SetValue(panel, rat);
					else
						panel.SizeRatio = rat;
				}
				avail -= h;
			}
			else
			{
				// The first resizable same-dock panel absorbs the change: with baseSize 40 and a
				// cached 200 it becomes 160, and hasRelative makes every later panel keep its
				// size.
				int h = _heights[i - first] - baseSize;

				avail -= splitterWidth;
				if (panel.KeepRelativeSize)
				{
					// When nothing remains the relative panel keeps its old ratio.
					if (avail > 0)
					{
						double rat = h * 100.0 / avail;
						if (propSizeRatio != null)
							propSizeRatio.SetValue(panel, rat);
						else
							panel.SizeRatio = rat;
					}
				}
				else
				{
					if (propHeight != null)
						propHeight.SetValue(panel, h);
					else
						panel.Height = h;
				}
				avail -= h;
				hasRelative = true;
			}
		}
	}
}

#endregion
#endregion

#region Vertical splitter

#region New style

/// <summary>
/// Same drag logic on the other axis: the direction of growth follows LayoutDockStyle (Left grows
/// as the mouse moves right), neighbour matching still compares Dock, and IsHorizontalDock panels
/// play the part that side-docked panels play for heights.
/// </summary>
internal class WidthSplitterDragHandler : SplitterElement
{
	private int _maxWidth;
	/// <summary>
	/// Screen X at drag start, compared with each later converted point.
	/// </summary>
	private int _startSplitterX;
	private int _startWidth;
	/// <summary>
	/// Cached content widths of the panels between this one and the last visible one; cleared in
	/// EndDrag.
	/// </summary>
	private int[] _widths;
	private int _diff;

	internal WidthSplitterDragHandler(C1SplitterPanel panel)
		: base(panel)
	{
	}

	internal override void ApplyStyle(SplitContainerTheme map)
	{
		C1SplitContainer container = SplitContainer;

		// clone the style so we can modify it:
		C1.Framework.Style style = map[ScStyles.Splitter].Clone();

		// update style:
		if (container.UseSizingCursor)
			style.Cursor = Cursors.SizeWE;
		else
			style.Cursor = Cursors.VSplit;

		style.BackColor = container.SplitterColor;
		// Width carries SplitterWidth because this splitter stands upright.
		Width = container.SplitterWidth;

		// apply the style to ourselves:
		Style = style;
	}

	/// <summary>
	/// Initializes starting data that is used while splitter is being dragged.
	/// </summary>
	protected override bool CanDrag()
	{
		int width = Panel.AvailableSize;
		if (width <= 0)
			return false;

		_startWidth = Panel.ChildrenBounds.Width;
	
		C1SplitContainer container = SplitContainer;
		int splitterWidth = container.SplitterWidth;
		int fixedLineWidth = container.FixedLineWidth;
		int extraWidth = container.CollapsingHandleSize + fixedLineWidth;

		PanelCollection panels = container.Panels;
		int n = panels.Count - 1;
		while (n >= 0 && !panels[n].Visible)
			n--;

		int maxWidth = width;
		PanelDockStyle dockStyle = Panel.Dock;
		bool hasRelative = false;
		int first = panels.IndexOf(Panel) + 1;
		for (int i = first; i <= n; i++)
		{
			var panel = panels[i];
			if (!panel.Visible)
			{
				if (panel.Collapsible)
				{
					// A collapsed panel docked on the other axis caps the width like the last
					// visible panel; other collapsed panels cost a handle plus a line.
					if (panel.IsHorizontalDock)
					{
						maxWidth = Math.Min(maxWidth, width - panel.MinWidth);
						hasRelative = true;
					}
					else
						width -= extraWidth;
				}
				continue;
			}
			if (i == n || panel.IsHorizontalDock)
			{
				maxWidth = Math.Min(maxWidth, width - panel.MinWidth);
				hasRelative = true;
				continue;
			}
			if (hasRelative)
			{
				width -= panel.MinWidth;
				width -= panel.Resizable ? splitterWidth : fixedLineWidth;
				continue;
			}
			if (panel.Dock != dockStyle || !panel.Resizable)
			{
				width -= panel.ChildrenBounds.Width;
				width -= panel.Resizable ? splitterWidth : fixedLineWidth;
				continue;
			}
			// The first resizable same-dock neighbour bounds the width to both widths minus its
			// MinWidth.
			maxWidth = Math.Min(maxWidth, _startWidth + panel.ChildrenBounds.Width - panel.MinWidth);
			break;
		}
		_maxWidth = maxWidth;

		if (maxWidth <= Panel.MinWidth)
			return false;

		if (first < n)
		{
			_widths = new int[n - first];
			for (int j = first; j < n; j++)
			{
				_widths[j - first] = panels[j].ContentWidth;
			}
		}
		return true;
	}

	protected override void BeginDrag(Point loc)
	{
		base.BeginDrag(loc);
		_startSplitterX = SplitContainer.PointToScreen(loc).X;

		if (!Panel.ResizeWhileDragging)
		{
			// _diff keeps Left unchanged while the width equals _startWidth.
			if (Panel.LayoutDockStyle == PanelDockStyle.Left)
				_diff = Left - _startWidth;
			else
				_diff = Left + _startWidth;
		}
	}

	private void DragOpaque(int width)
	{
		Control control = SplitContainer;
		Win32.SendMessage(control.Handle,0x000B/*WM_SETREDRAW*/, IntPtr.Zero, IntPtr.Zero);
		ResizeSplittersAndPanels(width);
		Win32.SendMessage(control.Handle,0x000B/*WM_SETREDRAW*/, new IntPtr(1), IntPtr.Zero);
		control.Invalidate(true);
		control.Update();
	}

	protected override void OnDrag(Point loc)
	{
		int width = GetPanelWidth(loc);

		SplitterCancelEventArgs e = new SplitterCancelEventArgs(loc.X, loc.Y, width, 0);
		SplitContainer.OnSplitterMoving(e);
		if (e.Cancel)
		{
			EndDrag(dragOrigin);
			return;
		}

		if (Panel.ResizeWhileDragging)
			DragOpaque(width);
		else
		{
			// Left follows the clamped width, so the splitter stops at the bounds even when the
			// mouse keeps going.
			if (Panel.LayoutDockStyle == PanelDockStyle.Left)
				Left = GetPanelWidth(loc) + _diff;
			else
				Left = _diff - GetPanelWidth(loc);
		}
	}

	protected override void EndDrag(Point loc)
	{
		base.EndDrag(loc);
		int width = GetPanelWidth(loc);

		if (!loc.Equals(dragOrigin))
		{
			SplitterEventArgs e = new SplitterEventArgs(loc.X, loc.Y, width, 0);
			SplitContainer.OnSplitterMoved(e);
		}

		if (!Panel.ResizeWhileDragging)
			ResizeSplittersAndPanels(width);
		else
			DragOpaque(width);
		_widths = null;
	}

	/// <summary>
	/// With a layout dock other than Left, moving the mouse 30 pixels right from a width of 120
	/// gives 90 before clamping.
	/// </summary>
	private int GetPanelWidth(Point loc)
	{
		loc = SplitContainer.PointToScreen(loc);
		int width  = _startWidth;
		int delta = loc.X - _startSplitterX;

		if (Panel.LayoutDockStyle == PanelDockStyle.Left)
			width += delta;
		else
			width -= delta;

		if (width > _maxWidth)
			width = _maxWidth;
		if (width < Panel.MinWidth)
			width = Panel.MinWidth;

		return width;
	}

	private void ResizeSplittersAndPanels(int width)
	{
		var container = SplitContainer;
		PropertyDescriptor propSizeRatio = null;
		PropertyDescriptor propWidth = null;
		if (container.IsInDesignMode)
		{
			propSizeRatio = TypeDescriptor.GetProperties(Panel)["SizeRatio"];
			propWidth = TypeDescriptor.GetProperties(Panel)["Width"];
		}

		if (Panel.KeepRelativeSize)
		{
			double rat = width * 100.0 / Panel.AvailableSize;
			if (propSizeRatio != null)
				propSizeRatio.SetValue(Panel, rat);
			else
				Panel.SizeRatio = rat;
		}
		else
		{
			if (propWidth != null)
				propWidth.SetValue(Panel, width);
			else
				Panel.Width = width;
		}

		// Growth of this panel and what remains for later panels, as in the height handler.
		int baseSize = width - _startWidth;
		int avail = Panel.AvailableSize - width;
		int splitterWidth = container.SplitterWidth;
		int fixedLineWidth = container.FixedLineWidth;
		int extraWidth = container.CollapsingHandleSize + fixedLineWidth;

		PanelCollection panels = container.Panels;
		int n = panels.Count - 1;
		while (n >= 0 && !panels[n].Visible)
			n--;

		PanelDockStyle dockStyle = Panel.Dock;
		bool hasRelative = false;
		int first = panels.IndexOf(Panel) + 1;
		for (int i = first; i < n; i++)
		{
			var panel = panels[i];
			if (!panel.Visible)
			{
				if (panel.Collapsible)
				{
					if (panel.IsHorizontalDock)
						break;
					avail -= extraWidth;
				}
				continue;
			}
			// Resizing stops at the first panel docked on the other axis.
			if (panel.IsHorizontalDock) break;

			if (hasRelative || panel.Dock != dockStyle || !panel.Resizable)
			{
				// hegiht of child controls and fixed splitter:
				int h = _widths[i - first];
				avail -= panel.Resizable ? splitterWidth : fixedLineWidth;
				if (panel.KeepRelativeSize && avail > 0)
				{
					double rat = h * 100.0 / avail;
					if (propSizeRatio != null)
						propSizeRatio.SetValue(panel, rat);
					else
						panel.SizeRatio = rat;
				}
				avail -= h;
			}
			else
			{
				int h = _widths[i - first] - baseSize;
				avail -= splitterWidth;
				// Here a relative panel gets a ratio only while avail stays positive; otherwise
				// its Width is set to h directly.
				if (panel.KeepRelativeSize && avail > 0)
				{
					double rat = h * 100.0 / avail;
					if (propSizeRatio != null)
						propSizeRatio.SetValue(panel, rat);
					else
						panel.SizeRatio = rat;
				}
				else
				{
					if (propWidth != null)
						propWidth.SetValue(panel, h);
					else
						panel.Width = h;
				}
				avail -= h;
				hasRelative = true;
			}
		}
	}
}

#endregion
#endregion

#region EllipsisTextElement

/// <summary>
/// The element that hosts an <see cref="EllipsisTextElement"/>: it says whether the text may be
/// cut, and takes the whole text while a cut one is shown.
/// </summary>
internal interface EllipsisHostElement
{
	/// <summary>
	/// Checked on each render; when false the text is drawn whole.
	/// </summary>
	bool Truncate { get; }
	/// <summary>
	/// Receives the uncut text once truncation starts, and string.Empty when the text is drawn
	/// whole.
	/// </summary>
	void SetHtmlText(string text);
}

/// <summary>
/// A text element which text could be truncated with 'ellipsis' at the end using given 'Truncate' property. 
/// </summary>
internal class EllipsisTextElement : TextElement
{
	#region Constructor

	/// <summary>
	/// Initializes a new instance of the <see cref="EllipsisTextElement"/> class.
	/// </summary>
	/// <param name="label">The element hosting this text.</param>
	internal EllipsisTextElement(EllipsisHostElement label)
	{
		_label = label;
	}

	#endregion

	#region Overrides

	/// <summary>
	/// Each pass drops one character and puts '…' in place of the last kept one, until the
	/// style-inflated measured size fits Width and Height or one character is left. Example: "Hello
	/// World" becomes "Hello Wor…", then "Hello Wo…", and "Hello W…" becomes "Hello…" because
	/// spaces before the ellipsis are removed.
	/// </summary>
	public override void RenderContent(Graphics g, Rectangle clipRectangle)
	{
		string text = Text;
		Style style = RenderStyle;
		bool appliedTruncate = false;
		if (_label.Truncate)
		{
			StringBuilder sb = new StringBuilder(text);
			int len = text.Length;
			bool done = false;
			while (len > 1 && !done)
			{
				Rectangle rcTotal = Rectangle.Empty;
				rcTotal.Size = Measure(style, g, text, -1);
				rcTotal = style.Inflate(rcTotal);
				done = true;
				//the whole text element size is larger than container size which means we need truncate the text.
				if (rcTotal.Width > Width || rcTotal.Height > Height)
				{
					// The host gets the full text only on the first cut, before the text is
					// changed.
					if (!appliedTruncate)
					{
						_label.SetHtmlText(text);
						appliedTruncate = true;
					}
					//we search to find the right text length
					len--;
					//we need not include '&' char
					bool nonAndChar = true;
					// Counts the run of '&' just before the ellipsis slot; an odd run drops one
					// more character, so only whole "&&" pairs stay.
					for (int i = len - 2; i >= 0; i--)
					{
						if (sb[i] == '&')
						{
							nonAndChar = !nonAndChar;
						}
						else
							break;
					}
					if (!nonAndChar) len -= 1;//skip the find &
					// len stays above 1, leaving at least the ellipsis slot.
					while (len > 1)
					{
						if (char.IsWhiteSpace(sb[len - 2]))
							len--;
						else break;
					}
					sb.Length = len;
					sb[len - 1] = '…';
					text = sb.ToString();
					done = false;
				}
			}
		}

		// Clears the host's full text when nothing was cut on this render, including when Truncate
		// is off.
		if (!appliedTruncate)
			_label.SetHtmlText(string.Empty);
		RenderContent(style, g, text, clipRectangle);
	}

	/// <summary>
	/// Widens rcTotal by each visible sibling that overlaps the child vertically and heightens it
	/// by each that overlaps it horizontally, adding the parent's ChildSpacing each time; a sibling
	/// 30 wide with spacing 4 adds 34, and a lone child adds nothing.
	/// </summary>
	private static void SetChildSize(Element child, ref Rectangle rcTotal)
	{
		Element parent = child.Parent;

		if (parent.Children.Count > 1)
		{
			Rectangle rcChild = child.Bounds;
			Size cs = parent.RenderStyle.ChildSpacing;
			foreach (Element ele in parent.Children)
			{
				if (ele != child && ele.Visible)
				{
					Rectangle rcChildEle = ele.Bounds;
					if (rcChildEle.Width > 0 && rcChildEle.Bottom > rcChild.Top && rcChildEle.Top < rcChild.Bottom)
						rcTotal.Width += (rcChildEle.Width + cs.Width);
					if (rcChildEle.Height > 0 && rcChildEle.Right > rcChild.Left && rcChildEle.Left < rcChild.Right)
						rcTotal.Height += (rcChildEle.Height + cs.Height);
				}
			}
		}
	} 
#endregion

	#region Fields

	/// <summary>
	/// The host that decides on truncation and receives the full text.
	/// </summary>
	private EllipsisHostElement _label;

	#endregion
}

#endregion
