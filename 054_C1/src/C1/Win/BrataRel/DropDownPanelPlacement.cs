using System.Drawing;
using System.Windows.Forms;

namespace C1.Win.BrataRel
{
	internal class DropDownPanelPlacement : PopupForm
	{
		public DropDownPanelPlacement(CalendarOwner ownerOverride)
			: base(ownerOverride)
		{
			NativeWindow = true;
			EnterIgnored = true;

			EscapeIgnored = true;

			if (ownerOverride.IsPanelFocusBorderEnabled)
				HasStyledBorder = true;
		}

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


		internal override C1.Framework.XView CreateView()
		{
			return new DropDownView();
		}

		protected override void PositionRelative
			(ref int left, ref int top, ref int width, ref int height, Rectangle elementRect)
		{
			// The popup grows by 4 pixels on each axis before placement, so the edge clamps below
			// use the full outer size.
			width += 4;
			height += 4;

			Rectangle displayArea = Screen.FromControl(GetHostControl()).Bounds;

			// Position over the target element.
			if (width >= elementRect.Width)
				left = elementRect.X - ((width - elementRect.Width) >> 1);
			else
				left = elementRect.Right - width;

			if (left + width > displayArea.Right)
				left = displayArea.Right - width;
			// This check runs after the right-edge clamp, so for a popup wider than the screen the
			// left edge wins.
			if (left < displayArea.Left)
				left = displayArea.Left;  // move in when the popup is wider than the screen

			top = elementRect.Bottom;
			if (top + height > displayArea.Bottom)
			{
				// If there is no space below the element then try to position above it.
				top = elementRect.Top - height;
				// When neither below nor above fits, the popup is pinned to the screen bottom and
				// may overlap the element.
				if (top < displayArea.Top)
				{
					// Align with the bottom of the display area.
					top = displayArea.Bottom - height;
				}
			}
		}

		protected override void OnKeyDown(KeyEventArgs e)
		{
			base.OnKeyDown(e);

			if (e.Handled)
				return;

			// F4 alone or Alt+Up closes the popup, and only when the base handler left the key
			// unhandled.
			if (e.KeyData == Keys.F4 || (e.Modifiers == Keys.Alt && e.KeyCode == Keys.Up))
			{
				e.Handled = true;
				DismissCurrent();
			}
		}

		// This XView helps to disable some behaviors.
		private class DropDownView : C1.Framework.XView
		{
			public DropDownView()
			{
				// A zero small change keeps the view from scrolling in steps.
				SmallChange = new Size(0, 0);
			}

			protected override void OnMouseDown(MouseEventArgs e)
			{
				if (this.IsDisposed)
					return;
				
				base.OnMouseDown(e);

				// Day cells do not keep the mouse capture.
				if (this.CapturedElement is CalendarPanel.DayElement)
					this.CapturedElement = null;
			}

			protected override void OnMouseUp(MouseEventArgs e)
			{
				if (this.IsDisposed)
					return;

				base.OnMouseUp(e);
			}

		}
	}

}
