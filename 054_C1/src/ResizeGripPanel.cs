/*
 * Lets the user drag the grip of a DropDownPanel to resize its popup vertically. A left press
 * records where the drag started relative to the moving edge and clears the popup's Region. Each
 * move during a drag works out a new view height, clamped to the panel's ScrollOffset, and grows
 * the scroll panel, the view and the popup by the same delta. Releasing the left button calls
 * ApplyLayout on the popup and ends the drag.
 */
using System.Drawing;
using System.Windows.Forms;
using C1.Framework;
using C1.Win.BrataRel;

internal class ResizeGripPanel : RowPanel
{
    private int dragOffset;
    private DropDownPanel dropDown;
    private bool isDragging;

    internal ResizeGripPanel(DropDownPanel dropDown)
    {
        this.dropDown = dropDown;
        this.HitTestable = true;
    }

    public override void OnMouseDown(MouseEventArgs e)
    {
        base.OnMouseDown(e);
        if (e.Button == MouseButtons.Left)
        {
            Form form = this.dropDown.OwnerControl.Popup;
            XView view = this.dropDown.HostControl as XView;
            if ((object)form != null && (object)view != null)
            {
                // Setting Region to null lets the whole rectangular form show while its size
                // changes.
                form.Region = null;
                if (this.dropDown.GripOnTop)
                {
                    // The offset is the pointer's distance from the edge being dragged: from the
                    // top for a top grip, or from the view's bottom for a bottom grip, e.g. a view
                    // height of 200 and a press at Y 195 give an offset of 5.
                    this.dragOffset = e.Y;
                }
                else
                {
                    this.dragOffset = view.Height - e.Y;
                }

                this.isDragging = true;
            }
        }
    }

    public override void OnMouseUp(MouseEventArgs e)
    {
        base.OnMouseUp(e);
        if (e.Button == MouseButtons.Left)
        {
            PopupForm popup = this.dropDown.OwnerControl.Popup;
            if ((object)popup != null)
            {
                popup.ApplyLayout();
            }

            this.isDragging = false;
        }
    }

    public override void OnMouseMove(MouseEventArgs e)
    {
        base.OnMouseMove(e);
        if (this.isDragging)
        {
            PopupForm popup = this.dropDown.OwnerControl.Popup;
            XView view = this.dropDown.HostControl as XView;
            if ((object)popup != null && (object)view != null)
            {
                int height = 0;
                if (this.dropDown.GripOnTop)
                {
                    // With a top grip, moving the pointer up (a smaller Y) grows the height, and
                    // the popup's Top moves up by the same delta so the bottom edge stays in
                    // place.
                    height = (view.Height + this.dragOffset) - e.Y;
                }
                else
                {
                    // With a bottom grip, continuing the example, moving to Y 250 gives a height
                    // of 255, so the delta is 55.
                    height = e.Y + this.dragOffset;
                }

                if (height < this.dropDown.ScrollOffset)
                {
                    height = this.dropDown.ScrollOffset;
                }

                // The same delta is added to the scroll panel, the view and the popup, so the
                // three heights stay in step.
                int delta = height - view.Height;
                this.dropDown.ScrollBar.Height += delta;
                view.Height += delta;
                if (this.dropDown.GripOnTop)
                {
                    popup.SetBounds(0, popup.Top - delta, 0, popup.Height + delta, BoundsSpecified.Y | BoundsSpecified.Height);
                }
                else
                {
                    popup.Height += delta;
                }
            }
        }
    }
}
