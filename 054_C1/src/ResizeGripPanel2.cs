using System.Windows.Forms;
using C1.Framework;
using C1.Win.BrataRel;
using Point = System.Drawing.Point;

/// <summary>
/// Manage resize events, and only take drags in the space allocated to us.
/// </summary>
internal class ResizeGripPanel2 : RowPanel
{	// Code for dragging!
	DropDownPanel2 slp;

	// For doing continuously so we can have feedback during drags.
	Point AncestorPoint;
	/// <summary>
	/// Values captured at mouse down; each move is applied relative to them, not to the previous
	/// move.
	/// </summary>
	int origdWinTop;
	int origdWinHeight;
	int origdWinClient;
	int origdListBoxHeight;

	// Determine if we should be resizing when we get drag handles.
	bool DoResize = false;

	internal ResizeGripPanel2(DropDownPanel2 s) : base()
	{
		this.slp = s;
		this.HitTestable = true;
	}

	public override void OnMouseDown(MouseEventArgs args)
	{
		base.OnMouseDown (args);

		if(args.Button != MouseButtons.Left) {	// Only on primary button
			return;
		}

		PopupForm popup = slp.OwnerControl.Popup;
		C1.Framework.XView xv = slp.HostControl as C1.Framework.XView;
		if(popup != null && xv != null) {
			// Region is cleared during a drag; it is rebuilt only when the corners are rounded.
			popup.Region = null;

			if(!popup.RoundedCorners.IsEmpty) {
				popup.ApplyLayout();
			}
		
			// Get X and Y Coords.
			this.AncestorPoint = xv.PointToScreen(args.Location);

			// Get Original Control	Dimensions.
			this.origdWinTop = popup.Top;
			this.origdWinHeight = popup.Height;
			this.origdWinClient = xv.Height;
			this.origdListBoxHeight = slp.ScrollStack.Height;

			// Marks the popup as laying out until mouse up, which clears the flag and reapplies
			// layout.
			popup.IsLayingOut = true;
			DoResize = true;
		}
	}

	public override void OnMouseUp(MouseEventArgs args)
	{
		base.OnMouseUp (args);

		if(args.Button != MouseButtons.Left) {	// Only on primary button
			return;
		}

		// Standard resizable behaviour
		PopupForm popup = slp.OwnerControl.Popup;
		if(popup != null) {
			popup.IsLayingOut = false;
			popup.ApplyLayout();
		}

		DoResize = false;		// Reset handle enable.
	}

	public override void OnMouseMove(MouseEventArgs args)
	{
		base.OnMouseMove (args);

		if(DoResize == false) {
			return;
		}

		PopupForm popup = slp.OwnerControl.Popup;
		C1.Framework.XView xv = slp.HostControl as C1.Framework.XView;
		if(popup != null && xv != null) {
			//get the new pointer position & then determine the difference
			//between the old position and the new position

			Point NewPoint = xv.PointToScreen(args.Location);

			// Positive when dragging down, in screen pixels so moving the popup does not change
			// the reference.
			int diff = NewPoint.Y - AncestorPoint.Y;

			//now that we have a difference we can position the controls
			if(slp.IsGripOnTop) {
				// Grip on top: move the top edge
				if((origdWinClient - diff) < slp.MinHeight)
					diff = origdWinClient - slp.MinHeight;

				// Top and height change together so the bottom edge stays in place; X and width
				// are not specified.
				popup.SetBounds(
					0,
					origdWinTop + diff,
					0,
					origdWinHeight - diff,
					System.Windows.Forms.BoundsSpecified.Y |
					System.Windows.Forms.BoundsSpecified.Height
					);

				xv.Height              = origdWinClient - diff;
				slp.ScrollStack.Height = origdListBoxHeight - diff;
			} else {
				// Grip at bottom: move the bottom edge
				if((origdWinClient + diff) < slp.MinHeight)
					diff = slp.MinHeight - origdWinClient;

				popup.Height           = origdWinHeight + diff;
				xv.Height              = origdWinClient + diff;
				slp.ScrollStack.Height = origdListBoxHeight + diff;
			}

			// Rounded corners are reapplied after each move so the shape follows the new size.
			if(!popup.RoundedCorners.IsEmpty)
				popup.ApplyLayout();
		}
	}
}
