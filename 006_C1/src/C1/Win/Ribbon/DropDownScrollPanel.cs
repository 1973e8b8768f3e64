using System;
using System.Drawing;
using C1.Framework;
using System.Windows.Forms;

namespace C1.Win.Ribbon
{
	/// <summary>
	/// Horizontal strip of drop-down content with previous and next scroll buttons; it can defer
	/// bringing an element into view until the next layout.
	/// </summary>
	internal class DropDownScrollPanel : ScrollableStackPanel
	{
		internal DropDownScrollPanel(XRibbonDropDownBase owner)
		{
			_owner = owner;

			Orientation = Orientation.Horizontal;
		}

		private XRibbonDropDownBase _owner;

		private Element _element;

		/// <summary>
		/// Records an element for the next Layout to adjust for; Layout always clears it after one
		/// pass whenever a view is available.
		/// </summary>
		internal void SetPendingElement(Element elem)
		{
			_element = elem;
		}

		public override void Layout(Graphics g)
		{
			XView view = null;
			if (_owner.DropDownPane != null)
				view = _owner.DropDownPane.View;

			// if the control is already scrolled then the visibility of scroll buttons
			// affects the area visible so we need to scroll back if previously buttons were not visible
			bool oldPreviousButtonVisibility = ButtonPrevious.Visible;

			// Captured before base.Layout because the base call resets the buttons' hot state.
			bool hot = ButtonPrevious.IsHot || ButtonNext.IsHot;

			base.Layout(g);

			if ((_element != null) && (view != null))
			{
				// now perform the deferred ensure visible
				if (!oldPreviousButtonVisibility && ButtonPrevious.Visible && ButtonNext.Visible)
				{
					// if the item is wider than the available space between buttons, then there are buttons on both sides
					if (_element.Width <= (Width - (ButtonSize * 2)))
					{
						// Scroll the control to unhide item partially hidden by scroll buttons
						Point p = ScrollablePanel.ScrollPosition;
						// Shifts back by one button width so the item is not covered by the newly
						// shown previous button, e.g. ButtonSize 16 moves X from 120 to 104.
						p.X -= ButtonSize;
						ScrollablePanel.ScrollPosition = p;
					}
				}

				_element = null;
			}

			// StackPanel::Layout updates buttons' IsHot state so this has to be done after the call to base.Layout()
			if (hot)
				if (view != null)
				{
					// The cursor position is converted to view coordinates so it can be compared
					// with element bounds from the same view.
					Point pt = view.PointToClient(Control.MousePosition);
					AppendStates(view, ButtonPrevious, pt);
					AppendStates(view, ButtonNext, pt);
				}
		}

		/// <summary>
		/// Marks a visible scroll button as hot and pressed when the point lies inside it, which
		/// keeps a held button active after relayout.
		/// </summary>
		private static void AppendStates(XView view, RepeatButtonElement el, Point p)
		{
			if (el.Visible)
				if (view.GetBounds(el).Contains(p))
				{
					el.IsHot = true;
					el.IsPressed = true;
				}
		}
	}
}
