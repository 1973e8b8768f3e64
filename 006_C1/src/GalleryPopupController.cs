/*
 * Runs the drop-down popup of a gallery: it sizes and places the popup against the owner's bounds
 * and the screen working area, and lets the keyboard move a highlighted current item through the
 * gallery items and the extra items under them. AttachHandlers builds the navigation list from the
 * pane's elements and hooks their hot-state events, and DetachHandlers unhooks them and empties
 * it, so the list is only filled while the popup is open. PositionDropDown resets the scroll host
 * before LayoutDropDown assigns the final rectangle. Arrow keys go through PrevItem, NextItem,
 * UpItem and DownItem, each of which sets ActiveElement, whose setter clears the old highlight
 * through ResetActiveElement before setting the new one. An attached items panel can take focus at
 * either end of the list and hands it back when its last item loses focus.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Drawing.Design;
using System.Windows.Forms.Design;
using System.Windows.Forms.Design.Behavior;
using C1.Win.Ribbon;
using C1.Win.Localization;
using C1.Win.Ribbon.Localization;
using C1.Framework;

// Popup for a Gallery
internal class GalleryPopupController : ContainerStateData
{
	private XRibbonGallery _gallery;
	private GalleryDropDownPane _pane;
	/// <summary>
	/// Items panel found by AttachHandlers; when set, Up and Down can hand focus to it at the ends
	/// of the list, and its LastItemLostFocus event brings focus back to the first entry of _items.
	/// </summary>
	private IGalleryItemsPanel _gallery_items_panel;

	/// <summary>
	/// Arrow-key order: visible, enabled gallery items first, then the extra buttons, drop-downs
	/// and collapsible-group toggle buttons, in pane order.
	/// </summary>
	private List<XRibbonElement> _items = new List<XRibbonElement>();

	/// <summary>
	/// Element highlighted by keyboard navigation, or null when nothing is highlighted.
	/// </summary>
	private XRibbonElement _current_item;
	/// <summary>
	/// While true, LayoutDropDown leaves _pane.MinWidth as it is.
	/// </summary>
	private bool _width_captured;
	/// <summary>
	/// True only while the ActiveElement setter switches the highlight, so OnItem_HotStateChanged
	/// ignores hot-state changes made during the switch.
	/// </summary>
	private bool _suppress_current_item_scrolling;

	public GalleryPopupController(XRibbonGallery gallery)
		: base(gallery)
	{
		_gallery = gallery;
		_pane = (GalleryDropDownPane)gallery.DropDownPane;
		_autoclose = true;
		_auto_focus = true;
		_ignore_owner_move = true;
		_ignore_owner_click = true;
		_ignore_owner_deactivate = true;
	}

	/// <summary>
	/// Setting the same element does nothing. Otherwise ResetActiveElement unhighlights the old
	/// element and nulls it, then the part that shows the hot look for the new element's type is
	/// set hot; only gallery items are scrolled into view, and a type not tested here becomes
	/// current with no highlight.
	/// </summary>
	internal XRibbonElement ActiveElement
	{
		get { return _current_item; }
		set
		{
			if (value != _current_item)
			{
				_suppress_current_item_scrolling = true;
				ResetActiveElement();
				_current_item = value;
				if (_current_item != null)
				{
					if (_current_item is XRibbonGalleryItem)
					{
						XRibbonElement.SetHotWithoutEvents(((XRibbonGalleryItem)_current_item).ContentElement, true);
						_pane.Scroller.ScrollIntoView(_current_item);
					}
					else if (_current_item is XRibbonButton)
					{
						XRibbonElement.SetHotWithoutEvents(((XRibbonButton)_current_item).ButtonElement, true);
					}
					else if (_current_item is XRibbonSplitButton)
					{
						XRibbonElement.SetHotWithoutEvents(((XRibbonSplitButton)_current_item).SplitButton, true);
					}
					else if (_current_item is RibbonComboBoxElement)
					{
						XRibbonElement.SetHotWithoutEvents(((RibbonComboBoxElement)_current_item)._dropPart, true);
						((RibbonComboBoxElement)_current_item).ImageRow.IsHot = true;
					}
					else if (_current_item is XRibbonDropDownBase)
					{
						XRibbonElement.SetHotWithoutEvents(((XRibbonDropDownBase)_current_item)._dropPart, true);
					}
				}
				_suppress_current_item_scrolling = false;
			}
		}
	}
	/// <summary>
	/// Nulling _current_item first makes the setter treat item as new, so its highlight is applied
	/// again even when it was already current.
	/// </summary>
	internal void SelectElement(XRibbonElement item)
	{
		_current_item = null;
		ActiveElement = item;
	}

	internal bool IsWidthCaptured
	{
		get { return _width_captured; }
		set { _width_captured = value; }
	}

	protected override Image DropDownImage
	{
		get
		{
			return base.DropDownImage;
		}
	}

	/// <summary>
	/// The ref coordinates are left untouched; it only puts the scroll host back to vertical
	/// scrolling at the top with -1 sizes, and LayoutDropDown is what assigns x, y, width and
	/// height.
	/// </summary>
	protected override bool PositionDropDown(ref int x, ref int y, ref int width, ref int height, Rectangle ownerBounds)
	{
		ScrollBarPanel panel = _pane.ScrollBarHost;
		panel.ScrollBars = ScrollBars.Vertical;
		panel.ScrollablePanel.ScrollPosition = Point.Empty;
		panel.Width = -1;
		_pane.Width = -1;
		_pane.Height = -1;
		_gallery.AddXStyleChanged();
		return false;
	}

	protected override void LayoutDropDown(ref int x, ref int y, ref int width, ref int height, Rectangle ownerBounds)
	{
		ScrollBarPanel panel = _pane.ScrollBarHost;
		// topHeight sums the parts that do not scroll: the labels row, the extra-items row and the
		// footer grip. For example a 2-pixel separator, 20-pixel labels and a 10-pixel grip give
		// 32.
		int topHeight = 0;
		if (_gallery.ShowLabels)
		{
			topHeight += _pane.ItemsSeparator.Height + _pane.ItemsPanel.Height;
		}
		if (_pane.ExtraItemsPanel.HasChildren)
		{
			topHeight += _pane.ExtraItemsSeparator.Height + _pane.ExtraItemsPanel.Height;
		}
		if (_gallery.ShowFooter)
		{
			topHeight += _pane.GripPanel.Height;
		}

		Rectangle workingArea = Rectangle.Empty;
		Rectangle ownerItemBounds = ownerBounds;
		workingArea = Screen.FromRectangle(ownerItemBounds).WorkingArea;

		XRibbonGallery gallery = _gallery;

		bool above = false;
		bool rightToLeft = _gallery.IsRightToLeft;

		int maxHeight = GetScale(_gallery.MaxDropDownHeight);
		// Content shorter than one scaled group image is treated as one image high.
		int contentHeight = _gallery.ContentHeight;
		int minHGroupHeight = GetScale(_gallery.GroupImageSize.Height);
		if (contentHeight < minHGroupHeight)
			contentHeight = minHGroupHeight;
		int minBarWidth = _gallery.PopupMinimumWidth;
		int borderSize = GetScale(4);
		// A normal drop-down gets its minimum height from a style constant; a gallery expanded in
		// place uses its own height less the border and twice the padding, capped at maxHeight.
		if (!_gallery.IsExpandedInPlace)
		{
			if (_gallery.UsesMediumHeight)
				_pane.MinHeight = topHeight + GetScale(_gallery.ActiveRibbonStyle.ConstSet[StyleConst.ExpandedMediumGalleryHeight] - 4);
			else
				_pane.MinHeight = topHeight + GetScale(_gallery.ActiveRibbonStyle.ConstSet[StyleConst.ExpandedGalleryHeight] - 4);
		}
		else
		{
			int v1 = _gallery.Height - borderSize;
			v1 -= GetScale(_gallery.ActiveRibbonStyle.ConstSet[StyleConst.ExpandedGalleryPadding]) * 2;
			_pane.MinHeight = topHeight + Math.Min(maxHeight, v1);
		}

		// With topHeight 32, maxHeight 400 and contentHeight 600, height becomes 432 and the items
		// area 400. The width grows to at least PopupMinimumWidth, and minBarWidth keeps the
		// larger of the two.
		height = topHeight + Math.Min(maxHeight, contentHeight);
		if (minBarWidth < width)
			minBarWidth = width;
		else
			width = minBarWidth;


		panel.Height = height - topHeight;
		panel.Width = width;

		// With borderSize = GetScale(4), a 200-pixel panel gives a 204-pixel popup.
		width = width + borderSize;
		height = height + borderSize;

		// height - topHeight - borderSize is the items area again (432 + 4 - 32 - 4 = 400 in the
		// example above), so 400 < 600 asks for a scroll bar; with a footer the bar is used
		// regardless.
		if (_gallery.ShowFooter || height - topHeight - borderSize < contentHeight)
		{
			// need vertical scrollbar
			if (_gallery.ItemTextWrapping)
			{
				// With wrapping, the bar is not forced, the width grows by the bar plus one scaled
				// pixel, and the content element is given that width less the border.
				panel.ForceScrollBars = false;
				minBarWidth += panel.ScrollBarVertical.Width + GetScale(1);
				panel.ContentElement.Width = minBarWidth - borderSize;
			}
			else
			{
				panel.ForceScrollBars = true;
				minBarWidth += panel.ScrollBarVertical.Width;
			}

			panel.Width = minBarWidth;
			width = minBarWidth + borderSize;
		}
		else
		{
			panel.ForceScrollBars = false;
			panel.ScrollBars = ScrollBars.None;
		}

		// dw is a one-pixel scaled gap, used both for MinWidth and for the gap beside a submenu
		// owner.
		int dw = GetScale(1);
		if (!IsWidthCaptured)
			_pane.MinWidth = minBarWidth + dw;

		// In place, the popup starts at the owner's top; if it runs past the bottom it is aligned
		// to the owner's bottom instead, and if that goes above the working area it is pinned to
		// the top without shrinking.
		if (_gallery.IsExpandedInPlace)
		{
			y = ownerItemBounds.Top;
			if (y + height > workingArea.Bottom)
			{
				y = ownerItemBounds.Bottom - height;
				if (y >= workingArea.Top)
					above = true;
				else
					y = workingArea.Top;
			}

			if (!rightToLeft)
			{
				x = ownerItemBounds.X;
				if (x + width > workingArea.Right)
					x = workingArea.Right - width;
			}
			else
			{
				x = ownerItemBounds.Right - width;
			}
		}
		else if (gallery.IsSubItem)
		{
			if (!rightToLeft)
			{
				x = ownerItemBounds.Right + dw;
				if (x + width > workingArea.Right)
					x = ownerItemBounds.Left - width - dw;
			}
			else
			{
				x = ownerItemBounds.Left - width - dw;
				if (x < workingArea.Left)
					x = ownerItemBounds.Right + dw;
			}
			y = ownerItemBounds.Top;
			if (y + height > workingArea.Bottom)
			{
				y = workingArea.Bottom - height;
				if (y >= workingArea.Top)
					above = true;
				else
				{
					y = workingArea.Top;
					height = workingArea.Bottom - y;
				}
			}
		}
		else
		{
			// Default puts the popup's leading edge on the owner's when the popup is at least as
			// wide as the owner, else its trailing edge: owner X 500 width 100 with an 80-wide
			// popup gives x = 520 left-to-right. Center with a 160-wide popup gives 500 + (100 -
			// 160) / 2 = 470.
			switch (gallery.Alignment)
			{
				case DropDownAlignment.Default:
					if (!rightToLeft)
						x = (width >= ownerItemBounds.Width) ? ownerItemBounds.X : ownerItemBounds.Right - width;
					else
						x = (width >= ownerItemBounds.Width) ? ownerItemBounds.Right - width : ownerItemBounds.X;
					break;
				case DropDownAlignment.Left:
					x = (!rightToLeft) ? ownerItemBounds.X : ownerItemBounds.Right - width;
					break;
				case DropDownAlignment.Center:
					x = ownerItemBounds.X + (ownerItemBounds.Width - width) / 2;
					break;
				case DropDownAlignment.Right:
					x = (!rightToLeft) ? ownerItemBounds.Right - width : ownerItemBounds.X;
					break;
			}

			if (x + width > workingArea.Right)
				x = workingArea.Right - width;

			// When opening above is requested the popup sits over the owner. Otherwise it goes
			// below, flips above if it does not fit and there is room, and else stays below with
			// its height cut to the space left.
			if (_above_aligned)
			{
				above = true;
				y = ownerItemBounds.Top - height;
				if (y < workingArea.Top)
					y = workingArea.Top;
			}
			else
			{
				y = ownerItemBounds.Bottom;
				if (y + height > workingArea.Bottom)
				{
					y = ownerItemBounds.Top - height;
					if (y >= workingArea.Top)
						above = true;
					else
					{
						y = ownerItemBounds.Bottom;
						height = workingArea.Bottom - y;
					}
				}
			}
		}

		// This left clamp runs after the right clamps, so a popup wider than the working area ends
		// up aligned to the left edge.
		if (x < workingArea.Left)
			x = workingArea.Left;

		// The grip goes to the top when the popup ends up above its owner.
		_pane.IsGripAtTop = above;
	}

	protected override void AttachHandlers()
	{
		// Only a panel control that implements IGalleryItemsPanel is kept and hooked.
		IGalleryItemsPanel panel = _gallery.GalleryItemsPanel?.Control as IGalleryItemsPanel;
		if (panel != null)
		{
			_gallery_items_panel = panel;
			_gallery_items_panel.LastItemLostFocus += new System.EventHandler(OnItemsPanel_LastItemLostFocus);
		}

		// Gallery items count only when visible and enabled; other element types in the main items
		// are skipped.
		_items.Clear();
		foreach (Element element in _pane.Items)
		{
			if (element.Visible && element.Enabled)
			{
				XRibbonGalleryItem bar = element as XRibbonGalleryItem;
				if (bar != null)
				{
					_items.Add(bar);
					bar.HotStateChanged += new System.EventHandler(OnItem_HotStateChanged);
				}
			}
		}

		foreach (Element element in _pane.ExtraItems)
		{
			if (!element.Visible || !element.Enabled)
				continue;

			if (element is XRibbonButton || element is XRibbonDropDownBase)
			{
				XRibbonElement item = (XRibbonElement)element;
				_items.Add(item);
				item.HotStateChanged += new System.EventHandler(OnItem_HotStateChanged);
			}
			else
			{
				CollapsibleGroup item = element as CollapsibleGroup;
				if (item != null)
				{
					// Every child of a collapsible group is added, and the foreach casts each
					// child to XRibbonToggleButton.
					foreach (XRibbonToggleButton button in item.Children)
					{
						_items.Add(button);
						button.HotStateChanged += new System.EventHandler(OnItem_HotStateChanged);
					}
				}
			}
		}

		base.AttachHandlers();
		// Asks the pane to scroll into view once the popup is attached.
		_pane.PendingScrollIntoView = true;
	}
	protected override void DetachHandlers()
	{
		// Removing with a fresh delegate works because delegates compare equal by target and
		// method.
		if (_gallery_items_panel != null)
			_gallery_items_panel.LastItemLostFocus -= new System.EventHandler(OnItemsPanel_LastItemLostFocus);

		base.DetachHandlers();
		// Clears the highlight before the list is emptied, so no element stays hot after the popup
		// closes.
		ResetActiveElement();
		for (int i = 0; i < _items.Count; i++)
		{
			_items[i].HotStateChanged -= new System.EventHandler(OnItem_HotStateChanged);
		}
		_items.Clear();
		_pane.ExtraItemsPanel.Width = -1;
	}

	protected override void OnKeyDown(KeyEventArgs e)
	{
		// Read before the base handler runs, so the direction used below does not depend on what
		// the base does.
		bool rtl = OwnerElement.IsRightToLeft;

		base.OnKeyDown(e);

		if (!e.Handled && !_disable_key_handling)
		{
			switch (e.KeyCode)
			{
				// Ignored while the current combo box is open or being edited. Clickable types
				// raise Click; any other current element is handled like the arrow key that opens
				// its drop-down, Left for right-to-left and Right otherwise.
				case Keys.Return:
					if (IsCurrentDroppedDown() || IsCurrentEditing())
						return;

					if (_current_item is XRibbonGalleryItem ||
						_current_item is XRibbonButton ||
						_current_item is XRibbonSplitButton ||
						_current_item is RibbonComboBoxElement)
					{
						_current_item.RaiseClick();
						e.Handled = true;
					}
					else if (rtl)
						goto case Keys.Left;	// opens the submenu, as Right does left-to-right
					else
						goto case Keys.Right;
					break;
				// Closes an open combo list first; otherwise, unless an editable flow-break combo
				// is being edited, closes this popup and selects the owner again in whichever host
				// holds it.
				case Keys.Escape:
					if (IsCurrentDroppedDown())
					{
						((RibbonComboBoxElement)_current_item).DropDownHost.ClosePopup(false);
					}
					else if (IsCurrentEditing() && _current_item.IsFlowBreak)
						return;
					else
					{
						ClosePopup(false);
						XRibbonDropDownBase source = OwnerElement;
						if (source.PopupHost is RibbonDropDownNavigator)
							((RibbonDropDownNavigator)source.PopupHost).Select(source);
						else if (source.PopupHost is MenuDropDownHost)
							((MenuDropDownHost)source.PopupHost).DropDownClosed(source);
						else if (source.PopupHost is GalleryPopupController)
							((GalleryPopupController)source.PopupHost).SelectElement(source);
					}

					e.Handled = true;
					break;

				// Left-to-right: gallery items move back within their row, an open combo moves to
				// the next popup, and inside a parent popup the key acts as Escape. Right-to-left:
				// gallery items move forward, and a drop-down opens with its first navigable
				// element selected.
				case Keys.Left:
					{
						if (!rtl)
						{
							if (_current_item is XRibbonGalleryItem)
							{
								PrevItem();
								e.Handled = true;
							}
							else if (IsCurrentEditing())
								return;
							else if (IsCurrentDroppedDown())
							{
								((RibbonComboBoxElement)_current_item).DropDownHost.MoveToNextPopup();
								e.Handled = true;
							}
							else if (GetParentPopup() is ContainerStateData)
								goto case Keys.Escape;
							else
								return;
						}
						else
						{
							if (_current_item is XRibbonGalleryItem)
							{
								NextItem();
								e.Handled = true;
							}
							else if (IsCurrentEditing())
								return;
							else if (_current_item is XRibbonDropDownBase)
							{
								XRibbonDropDownBase dropDown = (XRibbonDropDownBase)_current_item;
								dropDown.ShowDropDown();

								RibbonDropDownNavigator popup = dropDown.DropDownHost as RibbonDropDownNavigator;
								if (popup != null && popup.Visible && popup.NavigableElements.Count > 0)
									popup.CurrentElement = popup.NavigableElements[0];

								e.Handled = true;
							}
							else
								return;
						}
					}
					break;

				// Mirror of Left: left-to-right moves forward or opens a drop-down, right-to-left
				// moves back, moves an open combo to the next popup, or acts as Escape.
				case Keys.Right:
					{
						if (!rtl)
						{
							if (_current_item is XRibbonGalleryItem)
							{
								NextItem();
								e.Handled = true;
							}
							else if (IsCurrentEditing())
								return;
							else if (_current_item is XRibbonDropDownBase)
							{
								XRibbonDropDownBase dropDown = (XRibbonDropDownBase)_current_item;
								dropDown.ShowDropDown();

								RibbonDropDownNavigator popup = dropDown.DropDownHost as RibbonDropDownNavigator;
								if (popup != null && popup.Visible && popup.NavigableElements.Count > 0)
									popup.CurrentElement = popup.NavigableElements[0];

								e.Handled = true;
							}
							else
								return;
						}
						else
						{
							if (_current_item is XRibbonGalleryItem)
							{
								PrevItem();
								e.Handled = true;
							}
							else if (IsCurrentEditing())
								return;
							else if (IsCurrentDroppedDown())
							{
								((RibbonComboBoxElement)_current_item).DropDownHost.MoveToNextPopup();
								e.Handled = true;
							}
							else if (GetParentPopup() is ContainerStateData)
								goto case Keys.Escape;
							else
								return;
						}
					}
					break;

				case Keys.Up:
					{
						if (IsCurrentDroppedDown())
							return;

						// The key is marked handled even when there is nothing to move to.
						if (_items.Count > 0 || _gallery_items_panel != null)
							UpItem();
						e.Handled = true;
					}
					break;

				case Keys.Down:
					{
						if (IsCurrentDroppedDown())
							return;

						if (_items.Count > 0 || _gallery_items_panel != null)
							DownItem();
						e.Handled = true;
					}
					break;
			}
		}
	}

	protected override void OnKeyPress(KeyPressEventArgs e)
	{
		base.OnKeyPress(e);
		// Only characters above space are tried as mnemonics, and only the first match in the pane
		// is used; the highlight is cleared before it is handled.
		if (!e.Handled && !_disable_key_handling && e.KeyChar > ' ')
		{
			IMnemonicElement item = System.Linq.Enumerable.FirstOrDefault(RibbonUtil.FindMnemonicElements(_pane, e.KeyChar));
			if (item != null)
			{
				ResetActiveElement();
				e.Handled = item.HandleMnemonic();
			}
		}
	}

	protected override void SetBoundsCore(int x, int y, int width, int height, BoundsSpecified specified)
	{
		base.SetBoundsCore(x, y, width, height, specified);
		// Tells the gallery after the popup's bounds have been applied.
		_gallery.OnSetBoundsCore();
	}

	private void OnItemsPanel_LastItemLostFocus(object sender, EventArgs e)
	{
		// With an empty list nothing happens; otherwise focus returns to the popup control and the
		// first entry is highlighted.
		if (_items.Count > 0)
		{
			_pack.Focus();
			ActiveElement = _items[0];
		}
	}

	private void OnItem_HotStateChanged(object o, EventArgs e)
	{
		// Hover on a gallery item scrolls it into view; changes made by the ActiveElement setter
		// are skipped here.
		if (_suppress_current_item_scrolling)
			return;

		XRibbonElement item = (XRibbonElement)o;
		if (item.IsHot && (item is XRibbonGalleryItem))
		{
			_pane.Scroller.ScrollIntoView(item);
		}
	}

	/// <summary>
	/// Items on one row share Top. It steps back within the row; at the row's first item it wraps
	/// to the row's last gallery item: for a row at indices 3 to 5, moving back from 3 goes to 5.
	/// </summary>
	private void PrevItem()
	{
		int cur_y = _current_item.Top;
		int pos = _items.IndexOf(_current_item);
		if (pos > 0 && _items[pos - 1].Top == cur_y)
		{
			--pos;
		}
		else
		{
			while (pos < _items.Count - 1 && _items[pos + 1].Top == cur_y && _items[pos + 1] is XRibbonGalleryItem)
			{
				++pos;
			}
		}
		ActiveElement = _items[pos];
		// Stamps the pane with the current tick count after each move.
		_pane.LayoutStamp = DateTime.UtcNow.Ticks;
	}

	/// <summary>
	/// Mirror of PrevItem: it steps forward within the row, and from the row's last item wraps to
	/// its first, from 5 back to 3 in that example.
	/// </summary>
	private void NextItem()
	{
		int cur_y = _current_item.Top;
		int pos = _items.IndexOf(_current_item);
		if (pos < _items.Count - 1 && _items[pos + 1].Top == cur_y && _items[pos + 1] is XRibbonGalleryItem)
		{
			++pos;
		}
		else
		{
			while (pos > 0 && _items[pos - 1].Top == cur_y)
			{
				--pos;
			}
		}
		ActiveElement = _items[pos];
		_pane.LayoutStamp = DateTime.UtcNow.Ticks;
	}

	/// <summary>
	/// With no current item it picks the last entry, or the items panel if the list is empty. From
	/// a gallery item it skips the rest of the current row, then in the row above walks back while
	/// the distance to the current Left does not grow; from the top row it falls back to the last
	/// entry.
	/// </summary>
	private void UpItem()
	{
		int pos = _items.Count - 1;

		bool forceTolast = pos < 0;
		if (_current_item != null)
		{
			int start = _items.IndexOf(_current_item) - 1;
			if (_current_item is XRibbonGalleryItem)
			{
				int cur_y = _current_item.Top;
				int cur_x = _current_item.Left;
				while (start >= 0 && _items[start].Top == cur_y)
					--start;

				if (start >= 0)
				{
					cur_y = _items[start].Top;
					// Example: current Left 120, row above at Left 0, 60, 120, 180 in indices 4 to
					// 7. Index 7 gives 60, index 6 gives 0, index 5 gives 60 and stops the walk,
					// so index 6 is chosen.
					int diff = Math.Abs(_items[start].Left - cur_x);
					pos = start--;
					while (start >= 0 && _items[start].Top == cur_y)
					{
						int _diff = Math.Abs(_items[start].Left - cur_x);
						if (_diff > diff)
							break;
						diff = _diff;
						pos = start;
						--start;
					}
				}
			}
			else if (start >= 0)
			{
				pos = start;
			}
			else 
			{
				// A non-gallery first entry moves focus to the panel's last item when a panel
				// exists, and otherwise wraps to the last entry.
				forceTolast = true;
			}
		}

		if (forceTolast && _gallery_items_panel != null)
		{
			ActiveElement = null;
			_gallery_items_panel.FocusLastItem();
		}
		else 
		{
			ActiveElement = _items[pos];
		}
		_pane.LayoutStamp = DateTime.UtcNow.Ticks;
	}

	/// <summary>
	/// At the last entry it does nothing. When the next entry is a gallery item it skips the
	/// current row and picks the closest Left in the next row, the same way as UpItem; running out
	/// of rows leaves pos at 0, so it wraps to the first entry.
	/// </summary>
	private void DownItem()
	{
		int pos = 0;
		int count = _items.Count;
		bool forceTofirst = false;

		if (_current_item != null)
		{
			int start = _items.IndexOf(_current_item) + 1;
			if (start >= count)
				return;

			if (_items[start] is XRibbonGalleryItem)
			{
				int cur_y = _current_item.Top;
				int cur_x = _current_item.Left;
				while (start < count && _items[start].Top == cur_y && _items[start] is XRibbonGalleryItem)
					++start;

				if (start < count)
				{
					pos = start;

					if (_items[start] is XRibbonGalleryItem)
					{
						cur_y = _items[start].Top;
						int diff = Math.Abs(_items[start].Left - cur_x);
						++start;
						while (start < count && _items[start].Top == cur_y && _items[start] is XRibbonGalleryItem)
						{
							int _diff = Math.Abs(_items[start].Left - cur_x);
							if (_diff > diff)
								break;
							diff = _diff;
							pos = start;
							++start;
						}
					}
				}
			}
			else
			{
				pos = start;
			}
		}
		else if (pos == 0 && _gallery_items_panel != null)
		{
			forceTofirst = true;
			_gallery_items_panel.FocusFirstItem();
		}

		if (!forceTofirst)
		{
			ActiveElement = _items[pos];
		}

		_pane.LayoutStamp = DateTime.UtcNow.Ticks;
	}

	/// <summary>
	/// Unhooks the hot state of the parts the setter highlighted, plus the image and panel parts
	/// that gallery layout also lights; _current_item is nulled in every case.
	/// </summary>
	internal void ResetActiveElement()
	{
		if (_current_item != null)
		{
			if (_current_item is XRibbonGalleryItem)
			{
				XRibbonElement.SetHotWithoutEvents(((XRibbonGalleryItem)_current_item).ContentElement, false);
			}
			else if (_current_item is XRibbonButton)
			{
				XRibbonButton xbutton = (XRibbonButton)_current_item;
				XRibbonElement.SetHotWithoutEvents(xbutton.ButtonElement, false);
				if (xbutton.IsInGalleryLayout)
					xbutton.ImageElement.IsHot = false;
			}
			else if (_current_item is XRibbonSplitButton)
			{
				XRibbonSplitButton xsbutton = (XRibbonSplitButton)_current_item;
				XRibbonElement.SetHotWithoutEvents(xsbutton.SplitButton, false);
				XRibbonElement.SetHotWithoutEvents(xsbutton._dropPart, false);
				if (xsbutton.IsInGalleryLayout)
					xsbutton._drop.IsHot = false;
			}
			else if (_current_item is RibbonComboBoxElement)
			{
				RibbonComboBoxElement xcombo = (RibbonComboBoxElement)_current_item;
				XRibbonElement.SetHotWithoutEvents(xcombo, false);
				XRibbonElement.SetHotWithoutEvents(xcombo._dropPart, false);
				if (xcombo.IsInGalleryLayout)
				{
					xcombo.ImageRow.IsHot = false;
					xcombo.GetComboPanel().IsHot = false;
				}
			}
			else if (_current_item is XRibbonMenu)
			{
				XRibbonMenu xmenu = (XRibbonMenu)_current_item;
				XRibbonElement.SetHotWithoutEvents(xmenu._dropPart, false);
				if (xmenu.IsInGalleryLayout)
					xmenu.ImageElement.IsHot = false;
			}
			else if (_current_item is XRibbonGallery)
			{
				XRibbonGallery xgallery = (XRibbonGallery)_current_item;
				XRibbonElement.SetHotWithoutEvents(xgallery._dropPart, false);
				if (xgallery.IsInGalleryLayout)
					xgallery.ImageElement.IsHot = false;
			}
		}
		_current_item = null;
	}

	/// <summary>
	/// True only when the current element is a combo box whose list is open.
	/// </summary>
	private bool IsCurrentDroppedDown()
	{
		RibbonComboBoxElement combo = _current_item as RibbonComboBoxElement;
		return combo != null && combo.IsDroppedDown;
	}

	/// <summary>
	/// True only when the current element is an editable combo box whose edit box has focus.
	/// </summary>
	private bool IsCurrentEditing()
	{
		RibbonComboBoxElement combo = _current_item as RibbonComboBoxElement;
		return combo != null && combo.IsEditable && combo.EditTextBox.Focused;
	}
}
