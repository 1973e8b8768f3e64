using System;
using System.Windows.Forms;
using C1.Framework;
using C1.Win.BrataRel;

// Scrolling stack that keeps a target element in view when the scroll buttons first appear.
internal class AutoScrollStackPanel : ScrollableStackPanel
{
	/// <summary>
	/// Owner whose popup supplies the view used for mouse hit tests; null popup skips target and
	/// hot handling.
	/// </summary>
	MenuItemElement owner;
	Element scrollTarget;

	internal AutoScrollStackPanel(MenuItemElement owner)
	{
		this.owner = owner;
	}

	internal void SetScrollTarget(Element target)
	{
		scrollTarget = target;
	}

	public override void Layout(System.Drawing.Graphics graphics)
	{
		XView dd = null;
		if(owner.Popup != null) {
			dd = owner.Popup.ContentView;
		}
		// Captured before base layout so a change in button visibility during this pass can be
		// detected.
		bool was_invis = ButtonPrevious.Visible;
		bool was_hot = ButtonPrevious.IsHot || ButtonNext.IsHot;

		base.Layout (graphics);
		
		// The target is cleared after one pass, so the shift below happens at most once per
		// SetScrollTarget call.
		if(scrollTarget != null && dd != null) { // Initial sizing only
			if(!was_invis &&
				ButtonPrevious.Visible &&
				ButtonNext.Visible) {
				// Only shift when the target still fits between both buttons, e.g. height 100 with
				// ButtonSize 12 leaves 76.
				if(scrollTarget.Height <=
					(this.Height - ((ButtonSize*2)))) { // If spare space was there.
					// Must bump stuff down.
					System.Drawing.Point p =
						ScrollablePanel.ScrollPosition;
					p.Y -= ButtonSize;
					ScrollablePanel.ScrollPosition = p;
				}
			}

			scrollTarget = null;
		}

		if(was_hot && dd != null) {
			// Restore hot and pressed states of the buttons under the mouse.
			System.Drawing.Point mpos = dd.PointToClient(System.Windows.Forms.Control.MousePosition);
			// Layout can reset button states, so buttons still under the cursor are marked hot and
			// pressed again.
			HotHack(dd, ButtonPrevious, mpos);
			HotHack(dd, ButtonNext, mpos);
		}
	}

	/// <summary>
	/// Hidden buttons are skipped because their bounds are not meaningful for hit testing.
	/// </summary>
	static void HotHack(XView v, RepeatButtonElement rbe, System.Drawing.Point mpos)
	{
		if(rbe.Visible) {
			if(v.GetBounds(rbe).Contains(mpos)) {
				rbe.IsHot = true;
				rbe.IsPressed = true;
			}
		}
	}
}
