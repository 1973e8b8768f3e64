/*
 * A popup window that shows a menu item's drop-down list, sizes and places itself beside or below
 * the item's screen rectangle, and tracks a single highlighted ("hot") item. AfterShow fills
 * _hotList with the visible, enabled button and menu items, and ReleaseHost empties it. Arrow,
 * page, Home and End keys move the highlight through that list by calling SetHot, which
 * un-highlights the previous item first. The nested HoverView maps the hovered element back to its
 * item on mouse move. It does so only after a pause since the last time recorded in the static
 * activity timestamp, which every instance shares.
 */
using System;

using System.Drawing;
using System.Windows.Forms;
using System.Collections.Generic;

using C1.Framework;

namespace C1.Win.BrataRel
{
	internal class ComboPopupController : PopupForm
	{
		private XInputElement _hotControl;
		private MenuItemElement _owner;
		/// <summary>
		/// Shared by every popup instance: RecordActivity stores the current UTC ticks here, and
		/// HoverView ignores hover tracking until 2,000,000 ticks (200 ms) have passed since then.
		/// </summary>
		private static long _lastActivityTicks;

		internal static long ActivityTicks
		{
			get
			{
				return _lastActivityTicks;
			}
		}

		internal static void RecordActivity()
		{
			_lastActivityTicks = DateTime.UtcNow.Ticks;
		}

		/// <summary>
		/// Keyboard-navigable items in menu order; every index used by the Move methods is a
		/// position in this list.
		/// </summary>
		private List<XInputElement> _hotList = new List<XInputElement>();

		public ComboPopupController(MenuItemElement ownerOverride)
			: base(ownerOverride)
		{
			_owner = ownerOverride;

			IntendsVisible = true;
			NativeWindow = true;
			EnterIgnored = true;

			EscapeIgnored = true;
			HasStyledBorder = false;

			// StopsChain changes how Enter and Space are handled in OnKeyPress.
			if (ownerOverride.IsCaptionVisible)
				StopsChain = true;
		}

		internal MenuItemElement Owner2
		{
			get
			{
				return _owner;
			}
		}

		/// <summary>
		/// A non-null image here makes TryPositionCustom add a 4-pixel frame to the popup size.
		/// </summary>
		protected override Image PanelImage
		{
			get
			{
				BrataRel inputPanel = Owner.InputComponent.InputPanel;

				if (!inputPanel.IsStyleApplied)
				{
					return inputPanel.PointerState.Panel.BackgroundImage;
				}
				else
				{
					return base.PanelImage;
				}
			}
		}

		/// <summary>
		/// Widths and heights are reset to -1 and the scroll panel is laid out again, so the size
		/// is taken from the current content. The popup is then fitted to the screen working area
		/// and true is returned.
		/// </summary>
		protected override bool TryPositionCustom
			(ref int left, ref int top, ref int width, ref int height, Rectangle elementRect)
		{
			DropDownPanel2 panel = (DropDownPanel2)Owner.Content;
			// The owner's Index is used as the number of rows to show; the page methods below
			// reuse it as the page size.
			int visibleCount = _owner.Index;
			ScrollablePanel scrollPanel = panel.ScrollPanel;

			panel.ScrollStack.ScrollPosition = Point.Empty;
			scrollPanel.Width = -1;
			scrollPanel.Height = -1;
			panel.ContentPanel.Width = -1;

			using (Graphics g = ContentView.CreateGraphics())
			{
				scrollPanel.Layout(g);
			}

			width = scrollPanel.Width;
			height = scrollPanel.Height;

			// Limit the height to the requested number of visible items.
			if (visibleCount > 0 && panel.ContentChildren.Count > 0)
			{
				List<int> heights = new List<int>(panel.ContentChildren.Count);
				CollectVisibleHeights(heights, panel.ContentChildren);

				// Trims rows from the end until only visibleCount remain. Example: 10 visible rows
				// of 20 px with visibleCount 6 removes 80 px; because rows were cut, the scroll
				// button size is added back.
				int count = heights.Count;
				while (count > visibleCount)
				{
					count--;
					height -= heights[count];
				}
				if (count < heights.Count)
					height += panel.ScrollStack.ButtonSize;
			}

			panel.ScrollStack.Size = new Size(width, height);

			int gripHeight = 0;
			if (((XInputElement)_owner).IsReadOnly)
			{
				gripHeight = panel.GripPanel.Height;
				panel.GripPanel.Width = scrollPanel.Width;
			}

			// The minimum shows at most 72 px of content, and the maximum is the full content
			// height; both include the grip.
			panel.MinHeight = gripHeight + Math.Min(height, 72);
			panel.MaxHeight = gripHeight + scrollPanel.Height;
			height += gripHeight;

			int frame = 0;
			if (HasStyledBorder || PanelImage != null)
				frame = 4;

			width += frame;
			height += frame;

			Rectangle workingArea = Screen.FromRectangle(elementRect).WorkingArea;
			bool gripOnTop = false;

			// Hover opening places the popup to the right; if that overflows, it goes to the left;
			// if that also overflows, it is pinned to the right edge of the working area.
			if (Owner.IsHoverPending)
			{
				// Open beside the element.
				left = elementRect.Right + 1;
				if (left + width > workingArea.Right)
				{
					left = elementRect.Left - width - 1;
					if (left < workingArea.Left)
						left = workingArea.Right - width;
				}

				top = elementRect.Top;
				// If the bottom overflows, the popup is shifted up. If it then starts above the
				// working area, it is clamped to the top and shortened, and the scroll area loses
				// the grip and frame from the new height.
				if (top + height > workingArea.Bottom)
				{
					top = workingArea.Bottom - height;
					if (top >= workingArea.Top)
					{
						gripOnTop = true;
					}
					else
					{
						top = workingArea.Top;
						height = workingArea.Bottom - top;
						panel.ScrollStack.Height = height - gripHeight - frame;
					}
				}
			}
			else
			{
				// Open below the element.
				left = elementRect.X;
				// A popup narrower than the element is widened to match it, and all three inner
				// panels get the width minus the frame.
				if (left + width > workingArea.Right)
				{
					left = workingArea.Right - width;
				}
				else if (width < elementRect.Width && left >= workingArea.Left)
				{
					width = elementRect.Width;
					int innerWidth = width - frame;
					panel.ScrollStack.Width = innerWidth;
					panel.ScrollPanel.Width = innerWidth;
					panel.ContentPanel.Width = innerWidth;
				}

				top = elementRect.Bottom;
				if (top + height > workingArea.Bottom)
				{
					// If there is no space below the element then try to position above it.
					top = elementRect.Top - height;
					if (top >= workingArea.Top)
					{
						gripOnTop = true;
					}
					else
					{
						// Use the larger of the areas below and above the element.
						if (workingArea.Bottom - elementRect.Bottom > elementRect.Top - workingArea.Top)
						{
							top = elementRect.Bottom;
							height = workingArea.Bottom - top;
						}
						else
						{
							top = workingArea.Top;
							height = elementRect.Top - top;
							gripOnTop = true;
						}
						panel.ScrollStack.Height = height - gripHeight - frame;
					}
				}
			}

			// Final clamp for cases where width exceeds the space to the left.
			if (left < workingArea.Left)
				left = workingArea.Left;

			panel.IsGripOnTop = gripOnTop;

			// Padding and border are added to the returned size only; the screen fitting above
			// used the size without them.
			Style style = panel.Style;
			width += style.Padding.Width + style.Border.Width;
			height += style.Padding.Height + style.Border.Height;

			return true;
		}

		private void CollectVisibleHeights(List<int> heights, ElementList elements)
		{
			for (int i = 0; i < elements.Count; i++)
			{
				Element el = elements[i];
				if (el.Visible)
					heights.Add(el.Height);
			}
		}

		/// <summary>
		/// Maps an item to the panel that carries its hot/pressed state; for any other item type
		/// the result is null.
		/// </summary>
		private InputComponentPanel GetUIElement(XInputElement control)
		{
			InputComponentPanel panel = null;

			if (control is ButtonItemElement)
				panel = ((ButtonItemElement)control).IsChecked;
			else if (control is SplitButtonItem)
				panel = ((SplitButtonItem)control).SplitButtonElement;
			else if (control is MenuItemElement)
				panel = ((DropDownElement2)control).MouseHandler;

			return panel;
		}

		/// <summary>
		/// Sets or clears the active(or hot) InputElement.
		/// </summary>
		internal void SetHot(XInputElement control, bool setFocus)
		{
			// Selecting the already-hot item does nothing. Otherwise the previous hot item is
			// cleared first, unless it is a drop-down whose list is open, so an open submenu keeps
			// its highlight.
			if (setFocus)
			{
				if (control == _hotControl)
					return;
				else
				{
					if (_hotControl != null)
					{
						if (!(_hotControl is DropDownElement2) || !((DropDownElement2)_hotControl).IsDropDownOpen)
							SetHot(_hotControl, false);
					}
				}
			}

			if (control != null)
			{
				Element e = GetUIElement(control);

				// InMouseMove is held true while the hot state changes and is then restored to its
				// prior value.
				bool changing = InMouseMove;

				InMouseMove = true;
				if (setFocus)
				{
					e.IsHot = true;
					_hotControl = control;

					DropDownPanel2 panel = (DropDownPanel2)Owner.Content;
					panel.ScrollPanel.ScrollIntoView(control);
					panel.ScrollStack.SetScrollTarget(control);
				}
				else
				{
					e.IsPressed = false;
					e.IsHot = false;
					if (control == _hotControl)
						_hotControl = null;
				}

				InMouseMove = changing;
			}
			else // Reset static hot refrence.
			{
				XInputElement.SetActiveElement(null);
			}
		}

		internal override C1.Framework.XView CreateView()
		{
			return new HoverView(this);
		}


		protected override void AfterShow()
		{
			base.AfterShow();

			// Only visible, enabled ButtonItemElement or MenuItemElement items are collected; the
			// highlight then starts cleared.
			_hotList.Clear();

			InputComponentCollection components = _owner.Menu.Items;
			int count = components.Count;
			for (int i = 0; i < count; i++)
			{
				XInputElement el = components[i].XInputElement;
				if (!el.Visible || !el.Enabled)
					continue;

				if (el is ButtonItemElement || el is MenuItemElement)
					_hotList.Add(el);
			} 

			SetHot(null, true);
			
		}

		protected override void ReleaseHost()
		{
			base.ReleaseHost();

			SetHot(null, true);
			_hotList.Clear();
		}

		protected override void OnKeyDown(KeyEventArgs e)
		{
			base.OnKeyDown(e);

			// Alt+Up closes the popup only when the owner is not pointer driven and nothing
			// earlier handled the key.
			if (e.Modifiers == Keys.Alt && e.KeyCode == Keys.Up && !((XInputElement)_owner).IsPointerDriven && !e.Handled)
			{
				e.Handled = true;
				DismissCurrent();
			}
			else if (!e.Handled && e.Modifiers == Keys.None)
			{
				switch (e.KeyCode)
				{
					case Keys.Up:
						MoveToUp();
						e.Handled = true;
						break;
					case Keys.Down:
						MoveToDown();
						e.Handled = true;
						break;
					case Keys.PageUp:
						MoveToPreviousPage();
						e.Handled = true;
						break;
					case Keys.PageDown:
						MoveToNextPage();
						e.Handled = true;
						break;
					case Keys.Home:
						SelectFirst();
						e.Handled = true;
						break;
					case Keys.End:
						MoveToLast();
						e.Handled = true;
						break;
					case Keys.F4:
						HideChain();
						e.Handled = true;
						break;
					case Keys.Right:
						// Right opens the hot item's submenu; Left closes this popup only for a
						// pointer-driven owner.
						if (_hotControl is MenuItemElement)
						{
							((DropDownElement2)_hotControl).MouseHandler.Activate();
							e.Handled = true;
						}
						break;
					case Keys.Left:
						if (((XInputElement)_owner).IsPointerDriven)
						{
							HideContentPopup();
							e.Handled = true;
						}
						break;
				}
			}
		}

		protected override void OnKeyPress(System.Windows.Forms.KeyPressEventArgs e)
		{
			base.OnKeyPress(e);

			if (e.Handled)
				return;

			// KeyChar is compared with Keys values; Enter, Space and Escape share their character
			// codes (13, 32, 27).
			int keyCode = e.KeyChar;

			switch (keyCode)
			{
				case (int)Keys.Enter:
					// With StopsChain, Enter closes the whole popup chain. Otherwise it activates
					// the hot item, and Space acts only when StopsChain is set.
					if (StopsChain)
					{
						HideChain();
					}
					else
					{
						if (_hotControl != null)
						{
							InputComponentPanel view = GetUIElement(_hotControl);
							view.Activate();
						}
					}
					e.Handled = true;
					break;
				case (int)Keys.Space:
					if (!StopsChain)
						break; 
					if (_hotControl != null)
					{
						InputComponentPanel view = GetUIElement(_hotControl);
						view.Activate();
					}
					e.Handled = true;
					break;
				case (int)Keys.Escape:
					HideContentPopup();
					e.Handled = true;
					break;
			}
		}

		private void HideContentPopup()
		{
			// The drop-down is closed while IsHoldingOpen is set, and the flag is cleared
			// afterwards.
			_owner.IsHoldingOpen = true;
			((DropDownElement2)_owner).IsDropDownOpen = false;
			_owner.IsHoldingOpen = false;
		}

		private void MoveToUp()
		{
			if (_hotList.Count <= 0)
				return;

			int i = 0;
			if (_hotControl != null)
			{
				// Moves up with wrap-around: index 0 goes to the last item, and an item not in the
				// list (-1) restarts at 0.
				i = _hotList.IndexOf(_hotControl);
				if (i > 0)
					--i;
				else if (i == 0)
					i = _hotList.Count - 1;
				else
					i = 0;
			}

			SetHot(_hotList[i], true);
			XInputElement.SetActiveElement(null);
		}

		private void MoveToDown()
		{
			if (_hotList.Count <= 0)
				return;

			int i = 0;
			if (_hotControl != null)
			{
				// Moves down with wrap-around from the last item back to 0. Every keyboard move
				// then resets the static active element.
				i = _hotList.IndexOf(_hotControl);
				if (i >= 0 && i < _hotList.Count - 1)
					++i;
				else
					i = 0;
			}
			SetHot(_hotList[i], true);
			XInputElement.SetActiveElement(null);
		}

		private void MoveToPreviousPage()
		{
			if (_hotList.Count <= 0)
				return;

			int pagesize = _owner.Index;
			if (pagesize <= 0)
				return;

			int i = 0;
			if (_hotControl != null)
			{
				// Example with page size 5: index 7 goes to 2, index 3 clamps to 0, and index 0
				// wraps to the last item.
				i = _hotList.IndexOf(_hotControl);
				if (i > 0)
				{
					i -= pagesize;
					if (i < 0)
						i = 0;
				}
				else if (i == 0)
					i = _hotList.Count - 1;
				else
					i = 0;
			}

			SetHot(_hotList[i], true);
			XInputElement.SetActiveElement(null);
		}

		private void MoveToNextPage()
		{
			if (_hotList.Count <= 0)
				return;

			int pagesize = _owner.Index;
			if (pagesize <= 0)
				return;

			int i = 0;
			if (_hotControl != null)
			{
				// Example with 12 items and page size 5: index 9 clamps to 11; unlike the
				// previous-page move, this one does not wrap.
				i = _hotList.IndexOf(_hotControl);
				if (i < 0)
					i = 0;
				else
				{
					i += pagesize;
					if (i >= _hotList.Count)
						i = _hotList.Count - 1;
				}
			}

			SetHot(_hotList[i], true);
			XInputElement.SetActiveElement(null);
		}

		internal void SelectFirst()
		{
			if (_hotList.Count <= 0)
				return;

			SetHot(_hotList[0], true);
			XInputElement.SetActiveElement(null);
		}

		private void MoveToLast()
		{
			if (_hotList.Count <= 0)
				return;

			SetHot(_hotList[_hotList.Count - 1], true);
			XInputElement.SetActiveElement(null);
		}

		#region XView class
		private class HoverView : C1.Framework.XView
		{
			internal HoverView(ComboPopupController aview)
			{
				_view = aview;
			}

			private ComboPopupController _view;

			protected override void OnMouseDown(MouseEventArgs e)
			{
				if (this.IsDisposed)
					return;
				
				base.OnMouseDown(e);

				// Mouse capture is released after a press unless a layout is running or a group
				// header took it.
				if (!_view.IsLayingOut && !(this.CapturedElement is GroupHeaderElement))
					this.CapturedElement = null;
			}

			protected override void OnMouseUp(MouseEventArgs e)
			{
				if (this.IsDisposed)
					return;

				base.OnMouseUp(e);
			}

			protected override void OnMouseMove(MouseEventArgs e)
			{
				if (this.IsDisposed)
					return;
				
				if (_view.IsLayingOut)
				{
					base.OnMouseMove(e);
					return;
				}

				// 1000 * 2000 ticks is 200 ms, so hovering is ignored right after recorded
				// activity.
				if (DateTime.UtcNow.Ticks > ComboPopupController.ActivityTicks + 1000 * 2000)
				{
					_view.InMouseMove = true;
					base.OnMouseMove(e);
					_view.InMouseMove = false;

					Element el = this.HoveredElement;
					XInputElement control = null;

					// The hovered inner element is mapped to its owning item; hovering anything
					// else clears the highlight.
					if (el is ButtonInnerElement)
					{
						control = ((ButtonInnerElement)el).Owner;
					}
					else if (el is MenuItemLayout)
					{
						control = ((MenuItemLayout)el).Owner;
					}
					else if (el is SplitButtonFace)
					{
						control = ((SplitButtonFace)el).Owner;
					}

					if (control != null)
					{
						_view.SetHot(control, true);
						XInputElement.SetActiveElement(control);
					}
					else
					{
						_view.SetHot(null, true);
					}
				}
			}
		}
		#endregion
	}

}
