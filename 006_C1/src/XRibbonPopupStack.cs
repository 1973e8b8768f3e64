using System;
using System.Windows.Forms;
using C1.Framework;
using C1.Win.Ribbon;
using System.Drawing;
using System.Collections;

internal class StackDropDownPane : XRibbonDropDownPane
{
	RowPanel _panelArrowUp;
	RowPanel _panelArrowDown;
	RowPanel _panelGrip;
	bool _topGrip;
	int _minHeight;
	int _maxHeight;
	readonly HoverScrollStack _scrollPanel;
	readonly ColumnPanel _contentPanel;
	readonly GripResizePanel _gripPanel;

	long _contentVersion;

	internal StackDropDownPane(XRibbonDropDownBase ownerDropDown) : base(ownerDropDown)
	{
		_scrollPanel = new HoverScrollStack(ownerDropDown);
		_scrollPanel.ForceScrollButtons = false;
		_scrollPanel.ScrollStep = 5;
		_scrollPanel.ScrollDelay = 200;
		_scrollPanel.ScrollInterval = 50;
		_scrollPanel.ScrollDelayHover = 200;
		// Each scroll position change refreshes the key tip layout, so key tips follow the items
		// as they scroll.
		_scrollPanel.ScrollablePanel.ScrollPositionChanged += ForceKeepLayout;
		_contentPanel = new ColumnPanel();
		_gripPanel = new GripResizePanel(this);
		_panelGrip = new RowPanel();
		_panelArrowUp = new RowPanel();
		_panelArrowDown = new RowPanel();
		// The default content of each scroll button is replaced by a panel that shows the arrow
		// glyph.
		_scrollPanel.ButtonPrevious.Children.Clear();
		_scrollPanel.ButtonPrevious.Children.Add(_panelArrowUp);
		_scrollPanel.ButtonNext.Children.Clear();
		_scrollPanel.ButtonNext.Children.Add(_panelArrowDown);
		Children.Add(_scrollPanel);
		// The content panel is set as the scrollable content after the stack has been added to
		// Children.
		_scrollPanel.ContentElement = _contentPanel;
		Children.Add(_gripPanel);
		_gripPanel.Children.Add(_panelGrip);
	}

	internal ElementList ContentItems
	{
		get { return _contentPanel.Children; }
	}

	internal int MinHeight
	{
		get { return _minHeight; }
		set { _minHeight = value; }
	}

	internal int MaxHeight
	{
		get { return _maxHeight; }
		set { _maxHeight = value; }
	}

	internal HoverScrollStack ScrollPanel
	{
		get { return _scrollPanel; }
	}

	internal ScrollablePanel ScrollArea
	{
		get { return _scrollPanel.ScrollablePanel; }
	}

	internal ColumnPanel ContentPanel
	{
		get { return _contentPanel; }
	}

	internal GripResizePanel GripPanel
	{
		get { return _gripPanel; }
	}

	internal bool GripOnTop
	{
		get 
		{
			return _topGrip;
		}

		set
		{
			if (_topGrip != value)
			{
				// The grip goes before or after the scroll stack in the child order, which decides
				// whether it sits above or below the list.
				Children.Clear();
				_topGrip = value;
				if (value)
				{
					Children.Add(_gripPanel);
					Children.Add(_scrollPanel);
				}
				else
				{
					Children.Add(_scrollPanel);
					Children.Add(_gripPanel);
				}

				// A change of child order changes the layout, so the popup region has to be worked
				// out again.
				CheckRegionReset();
			}

		}
	}

	/// <summary>
	/// A stored content counter; this class only reads and writes it.
	/// </summary>
	internal long Ticks
	{
		get { return _contentVersion; }
		set { _contentVersion = value; }
	}

	internal override ElementList GetItemList(ItemListType listType)
	{
		if (listType == ItemListType.Items)
			return ContentItems;
		// Only the Items list exists in this pane; every other list type gives null.
		return null;
	}

	protected override bool UpdateStyle(DynamicStyle ds, Element element)
	{		
		RibbonStyle ribbon = ((XStyleSet)ds.Owner).RibbonStyle;
		StyleColorSet colorSet = ribbon.ColorSet;

		switch (ds.Name)
		{
			case "StackScrollButton":
				// The border is scaled to device units here, unlike the other panes, which use a
				// fixed 1.
				ds.Border = new Thickness(OwnerDropDown.LogicalToDeviceUnits(1));
				if (element.IsHot)
				{
					ds.BorderBrush = colorSet.GetBrush(StyleColor.ButtonBoxHotBorder);
					ds.BackBrushProvider = ribbon.BrushSet.CreateProvider(StyleBrush.Hot);
				}
				else
					ds.BorderBrush = colorSet.GetBrush(StyleColor.ButtonBoxBorder);
				
				return true;
			case "StackScrollArrowVPrev":
				// create Images for cached glyphs
				ds.BackImage = ribbon.GlyphSet.GetColored(StyleGlyph.SmallArrowUp, colorSet[_scrollPanel.ButtonPrevious.IsHot ? StyleColor.GlyphHot : StyleColor.Glyph], false);

				return true;
			case "StackScrollArrowVNext":

				ds.BackImage = ribbon.GlyphSet.GetColored(StyleGlyph.SmallArrowDown, colorSet[_scrollPanel.ButtonNext.IsHot ? StyleColor.GlyphHot : StyleColor.Glyph], false);

				return true;

			case "ComboGripHandle":
				ds.BackImage = ribbon.GlyphSet.GetColored(StyleGlyph.PopupResizeGripper, ribbon.ColorSet[StyleColor.MenuResizeGripper], ds.RightToLeft);
				return true;

		}



		return false;
	}

	internal override void ApplyStyleSet(XStyleSet ss)
	{
		RibbonStyle ribbon = ss.RibbonStyle;
		
		Style = ss[XDropDownStyles.Panel];
		_scrollPanel.Style = ss[XMenuStyles.ScrollableStack];
		_contentPanel.Style = ss[XDropDownStyles.Panel];
		foreach (object o in ContentItems)
		{
			XRibbonElement xrw = o as XRibbonElement;
			if (xrw != null)
				xrw.ApplyStyle2(ss);
		}

		// shevron style
		Style buttonStyle = ss[XMenuStyles.StackScrollButton];
		_scrollPanel.ButtonPrevious.Style = buttonStyle;
		_scrollPanel.ButtonNext.Style = buttonStyle;
		ScrollPanel.ButtonSize = OwnerDropDown.LogicalToDeviceUnits(ribbon.ConstSet[StyleConst.StackScrollButtonHeight]);

		// arrow Up
		_panelArrowUp.Style = ss[XMenuStyles.StackScrollArrowVPrev];
		_panelArrowUp.Size = _panelArrowUp.Style.Inflate(ribbon.GlyphSet.GetSize(StyleGlyph.SmallArrowUp));

		// arrow down
		_panelArrowDown.Style = ss[XMenuStyles.StackScrollArrowVNext];
		_panelArrowDown.Size = _panelArrowDown.Style.Inflate(ribbon.GlyphSet.GetSize(StyleGlyph.SmallArrowDown));
		
		

		// The grip shows only when the drop-down can be resized and is not aligned to a group;
		// otherwise it is hidden and keeps its old style and size.
		if (!OwnerDropDown.IsResizable || ((XRibbonElement)OwnerDropDown).IsAlignedToGroup)
		{
			_gripPanel.Visible = false;
		}
		else
		{
			// grip
			_gripPanel.Style = _topGrip ? ss[XDropDownStyles.ComboGripTopPanel] : ss[XDropDownStyles.ComboGripPanel];
			_gripPanel.Height = OwnerDropDown.LogicalToDeviceUnits(ribbon.ConstSet[StyleConst.GripPanelHeight]);
			_panelGrip.Style = ss[XDropDownStyles.ComboGripHandle];
			_panelGrip.Size = ribbon.GlyphSet.GetSize(StyleGlyph.PopupResizeGripper);
			_gripPanel.Visible = true;
		}
	}

	void ForceKeepLayout(object sender, EventArgs e)
	{
		// Need to call KeepLayout to implement the behavior of auto-scroll immediately after opening the popup window.
		IRibbonKeyHandling rc = this.OwnerDropDown.RibbonItem.RibbonControl as IRibbonKeyHandling;
		if (rc != null)
			rc.KeyTips.KeepLayout(true, false);
	}
}

internal class HoverScrollStack : ScrollableStackPanel
{
	XRibbonDropDownBase _xrddb;
	Element _checkScrollEnd;
	internal HoverScrollStack(XRibbonDropDownBase xDrop)
	{
		_xrddb = xDrop;
	}

	internal void SetPendingElement(Element e)
	{
		_checkScrollEnd = e;
	}

	public override void Layout(Graphics g)
	{
		XView xv = null;

		if (_xrddb.DropDownHost != null)
			xv = _xrddb.DropDownHost.HostControl;

		bool wasVisible = ButtonPrevious.Visible;
		// Hot state is read before base.Layout, since the layout pass can change the buttons' hot
		// state.
		bool reverseLayout = ButtonPrevious.IsHot || ButtonNext.IsHot;
		base.Layout(g);
		if (_checkScrollEnd != null && xv != null)
		{
			if (!wasVisible && ButtonPrevious.Visible && ButtonNext.Visible)
			{
				// Only acts on the layout pass where the scroll buttons first appear; both buttons
				// now take ButtonSize each from the visible height.
				int last = _checkScrollEnd.Height;
				int available = this.Height - ButtonSize * 2;
				if (last <= available)
				{
					Point pt = ScrollablePanel.ScrollPosition;
					// need to go up just a bit.
					pt.Y -= ButtonSize;
					ScrollablePanel.ScrollPosition = pt;
				}

			}
			// The pending element is checked on one layout pass only, whether or not the scroll
			// was adjusted; a new one must be set through SetPendingElement.
			_checkScrollEnd = null;
		}

		if (reverseLayout)
		{
			if (xv != null)
			{
				// When the cursor is hovering (hot) the button upon a state change the Invalidate() will not
				// work as the mouse is not moving.
				// By going back on the Layouting phase one can acheive the goal.
				Point pt = xv.PointToClient(Control.MousePosition);
				SetVisibleAndWasHot(xv, ButtonPrevious, pt);
				SetVisibleAndWasHot(xv, ButtonNext, pt);
			}
		}

	}

	/// <summary>
	/// Only sets hot and pressed, never clears them, so a button the cursor has left keeps its
	/// state until the next mouse event on it.
	/// </summary>
	static void SetVisibleAndWasHot(XView xv, RepeatButtonElement e, Point p)
	{
		if (e.Visible)
		{
			if (xv.GetBounds(e).Contains(p))
			{
				e.IsHot = true;
				e.IsPressed = true;
			}
		}
	}

}

internal class GripResizePanel : RowPanel
{
	StackDropDownPane _xrs;
	Point _mouseMoveStart;
	int _origPaneTop;
	int _origPaneHeight;
	int _origCtrlHeight;
	int _origStackHeight;
	bool _movingGrip = false;

	internal GripResizePanel(StackDropDownPane xrs)
	{
		_xrs = xrs;
		base.HitTestable = true;
	}

	public override void OnMouseDown(MouseEventArgs e)
	{
		base.OnMouseDown(e);
		if (e.Button == MouseButtons.Left)
		{
			ContainerStateData popup = _xrs.OwnerDropDown.DropDownHost;
			XView xv = _xrs.HostControl as XView;
			if (popup != null && xv != null)
			{
				// The region is cleared before the size changes, so the old clipping shape does
				// not cut off the resized popup.
				popup.Region = null;
				// prepare for the move
				_mouseMoveStart = xv.PointToScreen(e.Location);
				_origPaneTop = popup.Top;
				_origPaneHeight = popup.Height;
				_origCtrlHeight = xv.Height;
				_origStackHeight = _xrs.ScrollPanel.Height;
				popup.IsResizing = true;
				_movingGrip = true;
			}
		}
	}

	public override void OnMouseUp(MouseEventArgs e)
	{
		base.OnMouseUp(e);
		if (e.Button == MouseButtons.Left)
		{					
			ContainerStateData popup = _xrs.OwnerDropDown.DropDownHost;
			if (popup != null)
			{
				popup.IsResizing = false;
				popup.UpdateContent();
			}
			_movingGrip = false;
		}
	}

	public override void OnMouseLostCapture(MouseEventArgs e)
	{
		// Losing capture ends the drag the same way a left release does, provided the args report
		// the left button.
		OnMouseUp(e);
	}

	public override void OnMouseMove(MouseEventArgs e)
	{
		base.OnMouseMove(e);
		if (_movingGrip)
		{
			ContainerStateData popup = _xrs.OwnerDropDown.DropDownHost;
			XView xv = _xrs.HostControl as XView;
			if (popup != null && xv != null)
			{
				Point ptLoc = xv.PointToScreen(e.Location);
				// Screen coordinates are used because the popup moves during a top-grip drag,
				// which would shift client coordinates under the cursor.
				int deltaY = ptLoc.Y - _mouseMoveStart.Y;
				if (_xrs.GripOnTop)
				{
					// Top grip: dragging down shrinks the control, so deltaY is capped so the
					// height never drops below MinHeight. Example: height 200, MinHeight 80 and a
					// drag of 150 cap deltaY at 120.
					if (_origCtrlHeight - deltaY < _xrs.MinHeight)
						deltaY = _origCtrlHeight - _xrs.MinHeight;
					// The popup top moves by deltaY while its height changes by the opposite
					// amount, so the bottom edge stays where it was.
					popup.SetBounds(0, _origPaneTop + deltaY, 0, _origPaneHeight - deltaY, BoundsSpecified.Y | BoundsSpecified.Height);
					xv.Height = _origCtrlHeight - deltaY;
					_xrs.ScrollPanel.Height = _origStackHeight - deltaY;
				}
				else
				{
					// Bottom grip: dragging up shrinks the control; deltaY is capped at MinHeight
					// minus the original height, which is negative or zero.
					if (_origCtrlHeight + deltaY < _xrs.MinHeight)
						deltaY = _xrs.MinHeight - _origCtrlHeight;
					popup.Height = _origPaneHeight + deltaY;
					xv.Height = _origCtrlHeight + deltaY;
					_xrs.ScrollPanel.Height = _origStackHeight + deltaY;
				}
			}
			
		}
	}
}

/// <summary>
/// Same scrolling list as StackDropDownPane but with no resize grip, so MinHeight and MaxHeight are
/// only stored here.
/// </summary>
internal class PlainStackDropDownPane : XRibbonDropDownPane
{
	RowPanel _panelArrowUp;
	RowPanel _panelArrowDown;
	int _minHeight;
	int _maxHeight;
	readonly HoverScrollStack _scrollPanel;
	readonly ColumnPanel _contentPanel;

	long _contentVersion;

	internal PlainStackDropDownPane(XRibbonDropDownBase ownerDropDown) : base(ownerDropDown)
	{
		_scrollPanel = new HoverScrollStack(ownerDropDown);
		_scrollPanel.ForceScrollButtons = false;
		_scrollPanel.ScrollStep = 5;
		_scrollPanel.ScrollDelay = 200;
		_scrollPanel.ScrollInterval = 50;
		_scrollPanel.ScrollDelayHover = 200;
		_scrollPanel.ScrollablePanel.ScrollPositionChanged += ForceKeepLayout;
		_contentPanel = new ColumnPanel();
		_panelArrowUp = new RowPanel();
		_panelArrowDown = new RowPanel();
		_scrollPanel.ButtonPrevious.Children.Clear();
		_scrollPanel.ButtonPrevious.Children.Add(_panelArrowUp);
		_scrollPanel.ButtonNext.Children.Clear();
		_scrollPanel.ButtonNext.Children.Add(_panelArrowDown);
		Children.Add(_scrollPanel);
		_scrollPanel.ContentElement = _contentPanel;
	}

	internal ElementList ContentItems
	{
		get { return _contentPanel.Children; }
	}

	internal int MinHeight
	{
		get { return _minHeight; }
		set { _minHeight = value; }
	}

	internal int MaxHeight
	{
		get { return _maxHeight; }
		set { _maxHeight = value; }
	}

	internal HoverScrollStack ScrollPanel
	{
		get { return _scrollPanel; }
	}

	internal ScrollablePanel ScrollArea
	{
		get { return _scrollPanel.ScrollablePanel; }
	}

	internal ColumnPanel ContentPanel
	{
		get { return _contentPanel; }
	}

	internal long Ticks
	{
		get { return _contentVersion; }
		set { _contentVersion = value; }
	}

	internal override ElementList GetItemList(ItemListType listType)
	{
		if (listType == ItemListType.Items)
			return ContentItems;
		return null;
	}

	protected override bool UpdateStyle(DynamicStyle ds, Element element)
	{		
		RibbonStyle ribbon = ((XStyleSet)ds.Owner).RibbonStyle;
		StyleColorSet colorSet = ribbon.ColorSet;

		switch (ds.Name)
		{
			case "StackScrollButton":
				ds.Border = new Thickness(1);
				if (element.IsHot)
				{
					ds.BorderBrush = colorSet.GetBrush(StyleColor.ButtonBoxHotBorder);
					ds.BackBrushProvider = ribbon.BrushSet.CreateProvider(StyleBrush.Hot);
				}
				else
					ds.BorderBrush = colorSet.GetBrush(StyleColor.ButtonBoxBorder);
				
				return true;
			case "StackScrollArrowVPrev":
				// create Images for cached glyphs
				ds.BackImage = ribbon.GlyphSet.GetColored(StyleGlyph.SmallArrowUp, colorSet[_scrollPanel.ButtonPrevious.IsHot ? StyleColor.GlyphHot : StyleColor.Glyph], false);

				return true;
			case "StackScrollArrowVNext":

				ds.BackImage = ribbon.GlyphSet.GetColored(StyleGlyph.SmallArrowDown, colorSet[_scrollPanel.ButtonNext.IsHot ? StyleColor.GlyphHot : StyleColor.Glyph], false);

				return true;

		}



		return false;
	}

	internal override void ApplyStyleSet(XStyleSet ss)
	{
		RibbonStyle ribbon = ss.RibbonStyle;
		
		Style = ss[XDropDownStyles.Panel];
		_scrollPanel.Style = ss[XMenuStyles.ScrollableStack];
		_contentPanel.Style = ss[XDropDownStyles.Panel];
		foreach (object o in ContentItems)
		{
			XRibbonElement xrw = o as XRibbonElement;
			if (xrw != null)
				xrw.ApplyStyle2(ss);
		}

		// shevron style
		Style buttonStyle = ss[XMenuStyles.StackScrollButton];
		_scrollPanel.ButtonPrevious.Style = buttonStyle;
		_scrollPanel.ButtonNext.Style = buttonStyle;
		ScrollPanel.ButtonSize = OwnerDropDown.LogicalToDeviceUnits(ribbon.ConstSet[StyleConst.StackScrollButtonHeight]);

		// arrow Up
		_panelArrowUp.Style = ss[XMenuStyles.StackScrollArrowVPrev];
		_panelArrowUp.Size = _panelArrowUp.Style.Inflate(ribbon.GlyphSet.GetSize(StyleGlyph.SmallArrowUp));

		// arrow down
		_panelArrowDown.Style = ss[XMenuStyles.StackScrollArrowVNext];
		_panelArrowDown.Size = _panelArrowDown.Style.Inflate(ribbon.GlyphSet.GetSize(StyleGlyph.SmallArrowDown));
	}

	void ForceKeepLayout(object sender, EventArgs e)
	{
		// Need to call KeepLayout to implement the behavior of auto-scroll immediately after opening the popup window.
		IRibbonKeyHandling rc = this.OwnerDropDown.RibbonItem.RibbonControl as IRibbonKeyHandling;
		if (rc != null)
			rc.KeyTips.KeepLayout(true, false);
	}
}

internal class ShevronDropDownPane : XRibbonDropDownPane
{
	DropDownScrollPanel _scrollPanel;
	RowPanel _panelArrowLeft;
	RowPanel _panelArrowRight;
	RowPanel _left;
	RowPanel _spreadPanel;

	internal ShevronDropDownPane(XRibbonDropDownBase ownerDropDown) : base(ownerDropDown)
	{
		Orientation = Orientation.Horizontal;
		_scrollPanel = new DropDownScrollPanel(ownerDropDown);
		_scrollPanel.ForceScrollButtons = false;
		// A larger step than the vertical lists (25 against 5), for horizontal scrolling through
		// toolbar items.
		_scrollPanel.ScrollStep = 25;
		_scrollPanel.ScrollDelay = 200;
		_scrollPanel.ScrollInterval = 50;
		_scrollPanel.ScrollDelayHover = 200;
		_scrollPanel.ScrollablePanel.ScrollPositionChanged += ForceKeepLayout;
		_left = new RowPanel();
		_spreadPanel = new RowPanel();
		_panelArrowLeft = new RowPanel();
		_panelArrowRight = new RowPanel();
		_scrollPanel.ButtonPrevious.Children.Clear();
		_scrollPanel.ButtonPrevious.Children.Add(_panelArrowLeft);
		_scrollPanel.ButtonNext.Children.Clear();
		_scrollPanel.ButtonNext.Children.Add(_panelArrowRight);
		Children.Add(_scrollPanel);
		_scrollPanel.ContentElement = _left;
		Children.Add(_spreadPanel);
	}

	void ForceKeepLayout(object sender, EventArgs e)
	{
		// Need to call KeepLayout to implement the behavior of auto-scroll immediately after opening the popup window.
		IRibbonKeyHandling rc = this.OwnerDropDown.RibbonItem.RibbonControl as IRibbonKeyHandling;
		if (rc != null)
			rc.KeyTips.KeepLayout(true, false);
	}

	internal override ArrayList CollectItems()
	{
		ArrayList al = new ArrayList();
		RibbonUtil.CollectVisibleElements(al, ContentItems);
		// Only the first right-pane child is looked at, and it is added only when it is a visible
		// MenuDropDown.
		if (_spreadPanel.HasChildren)
		{
			MenuDropDown xrcg = _spreadPanel.Children[0] as MenuDropDown;
			if (xrcg != null && xrcg.Visible)
				al.Add(xrcg);
		}
		return al;
	}

	internal DropDownScrollPanel ShevronPanel
	{
		get { return _scrollPanel; }
	}

	internal ScrollablePanel ScrollArea
	{
		get { return _scrollPanel.ScrollablePanel; }
	}

	internal ElementList ContentItems
	{
		get { return _left.Children; }
	}

	internal RowPanel RightPane
	{
		get { return _spreadPanel; }
	}

	internal override ElementList GetItemList(ItemListType listType)
	{
		switch (listType)
		{
			case ItemListType.Items:
				return ContentItems;
			case ItemListType.RightPaneItems:
				return _spreadPanel.Children;
			default:
				// Lists other than Items and RightPaneItems give null.
				return null;
		}
	}

	protected override bool UpdateStyle(DynamicStyle ds, Element element)
	{
		RibbonStyle ribbon = ((XStyleSet)ds.Owner).RibbonStyle;
		StyleColorSet colorSet = ribbon.ColorSet;

		switch (ds.Name)
		{
			case "StackScrollButton":
				ds.Border = new Thickness(1);
				if (element.IsHot)
				{
					ds.BorderBrush = colorSet.GetBrush(StyleColor.ButtonBoxHotBorder);
					ds.BackBrushProvider = ribbon.BrushSet.CreateProvider(StyleBrush.Hot);
				}
				else
					ds.BorderBrush = colorSet.GetBrush(StyleColor.ButtonBoxBorder);
				
				return true;
			case "StackScrollArrowHPrev":
				// create Images for cached glyphs
				ds.BackImage = ribbon.GlyphSet.GetColored(StyleGlyph.SmallArrowLeft, colorSet[_scrollPanel.ButtonPrevious.IsHot ? StyleColor.GlyphHot : StyleColor.Glyph], false);

				return true;
			case "StackScrollArrowHNext":

				ds.BackImage = ribbon.GlyphSet.GetColored(StyleGlyph.SmallArrowRight, colorSet[_scrollPanel.ButtonNext.IsHot ? StyleColor.GlyphHot : StyleColor.Glyph], false);

				return true;



		}



		return false;
	}

	internal override void ApplyStyleSet(XStyleSet ss)
	{
		RibbonStyle ribbon = ss.RibbonStyle;
		
		// group
		Style = ss[XQatStyles.ShevronPane];

		ShevronPanel.Style = ss[XQatStyles.ShevronScrollableStack];

		// common between height Elements
		int h = OwnerDropDown.LogicalToDeviceUnits(ribbon.ConstSet[StyleConst.QatItemHeight]);

		// this is the button contents expander
		_left.Height = h;

		// this must match else we get wonky sizing
		ShevronPanel.Height = h;

		ScrollArea.Height = h;
		// contents group Wraps all
		_left.Style = ss[XQatStyles.QatOuter];
		// more... Contents Group
		_spreadPanel.Style = ss[XCommonStyles.SpreadContents];

		// set the More... group - this is still here even if not shown. easier to process later.
		if (_spreadPanel.HasChildren)
		{
			MenuDropDown xrcg = _spreadPanel.Children[0] as MenuDropDown;
			if (xrcg != null)
				xrcg.ApplyStyle2(ss);
		}

		// do all children, part of Item List
		ElementList el = ContentItems;
		for (int i = 0; i < el.Count; i++)
		{
			XRibbonElement xrw = el[i] as XRibbonElement;
			if (xrw != null)
				xrw.ApplyStyle2(ss);
		}

		// shevron style
		Style buttonStyle = ss[XMenuStyles.StackScrollButton];
		_scrollPanel.ButtonPrevious.Style = buttonStyle;
		_scrollPanel.ButtonNext.Style = buttonStyle;
		ShevronPanel.ButtonSize = OwnerDropDown.LogicalToDeviceUnits(ribbon.ConstSet[StyleConst.StackScrollButtonHeight]);

		// arrow left
		_panelArrowLeft.Style = ss[XMenuStyles.StackScrollArrowHPrev];
		_panelArrowLeft.Size = _panelArrowLeft.Style.Inflate(ribbon.GlyphSet.GetSize(StyleGlyph.SmallArrowLeft));

		// arrow right
		_panelArrowRight.Style = ss[XMenuStyles.StackScrollArrowHNext];
		_panelArrowRight.Size = _panelArrowRight.Style.Inflate(ribbon.GlyphSet.GetSize(StyleGlyph.SmallArrowRight));
	}
}
