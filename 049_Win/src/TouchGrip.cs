/*
 * A round handle drawn over the pages that is dragged by touch to move one end of the text
 * selection. When a manipulation starts, it snapshots its rectangle and the touch origin scaled by
 * DisplayScale.Factor, then raises the matching active flag on its parent SelectionController.
 * Each later update moves the rectangle by the origin's displacement and calls UpdateSelection
 * with a point from the grip's offsets. The final update lowers the flag, and every update ends
 * the host frame. Drawing is skipped when the grip lies outside its controller parent's bounds;
 * otherwise it fills an ellipse and draws a ring with a short tick.
 */
using C1.Win.Touch;
using C1.Util.DX;
using C1.Win.FlexViewer;

internal class TouchGrip : ViewElement, C1.Win.Touch.ITouchDestination
{
    /// <summary>
    /// The ring radius in device-independent units, scaled by DisplayScale.Factor when it is drawn
    /// and in the out-of-view check.
    /// </summary>
    private const float TouchGripSize = 9.0f;

    /// <summary>
    /// A snapshot taken when a drag starts. Each move is recomputed from it rather than added to
    /// the current rectangle.
    /// </summary>
    private RectF _originBoundsRect;
    private float _originX, _originY;
    /// <summary>
    /// Decides which active flag and which selection end this grip drives. SelectionController
    /// rewrites it when it swaps the grips.
    /// </summary>
    private bool _isEndGrip;

    public TouchGrip(bool isEndGrip)
    {
        _isEndGrip = isEndGrip;
    }

    internal bool IsEndGrip
    {
        get { return _isEndGrip; }
        set { _isEndGrip = value; }
    }

    internal override bool IsPressable
    {
        get { return true; }
    }

    internal override bool AcceptsTouch
    {
        get { return true; }
    }

    void C1.Win.Touch.ITouchDestination.StartManipulation(TouchManipulation manipulation)
    {
        // A grip whose parent is not a SelectionController, for example after Dispose cleared its
        // Parent, ignores the drag.
        SelectionController textSelectionItem = Parent as SelectionController;
        if (textSelectionItem == null)
        {
            return;
        }

        _originBoundsRect = this.LayoutRect;
        _originX = manipulation.OriginX * DisplayScale.Factor;
        _originY = manipulation.OriginY * DisplayScale.Factor;
        // Only translation is enabled, so the grip can be dragged but not scaled or rotated.
        manipulation.Configuration.SupportedManipulations = C1.Win.Touch.Manipulations.Translate;

        if (!_isEndGrip)
        {
            textSelectionItem.StartGripActive = true;
        }
        else
        {
            textSelectionItem.EndGripActive = true;
        }
    }

    void C1.Win.Touch.ITouchDestination.ProcessManipulation(TouchManipulation manipulation)
    {
        IGraphicsContext owner = Host;

        SelectionController textSelectionItem = Parent as SelectionController;
        if (textSelectionItem != null)
        {
            if (manipulation.End)
            {
                if (!_isEndGrip)
                {
                    textSelectionItem.StartGripActive = false;
                }
                else
                {
                    textSelectionItem.EndGripActive = false;
                }
            }
            else
            {
                // The displacement is measured in scaled units from the start origin. For example,
                // with factor 2, an origin of 100 and now 110, deltaX is 220 - 200 = 20.
                float deltaX = manipulation.OriginX * DisplayScale.Factor - _originX;
                float deltaY = manipulation.OriginY * DisplayScale.Factor - _originY;

                this.LayoutRect = RectF.Offset(_originBoundsRect, deltaX, deltaY);

                // The grip's new position is passed on, and the controller turns it into a text
                // position for this grip's end.
                textSelectionItem.UpdateSelection(_isEndGrip, (this.OffsetX + this.RightEdge) / 2, this.OffsetY); // new mouse position in child coordinates                
            }

            owner.EndFrame();
        }
    }

    /// <summary>
    /// Every mouse event reaching the grip is marked handled.
    /// </summary>
    internal override void MarkHandled(MouseInputEventArgs e)
    {
        e.Handled = true;
    }

    internal override void DrawContent(float offsetX, float offsetY, C1.Util.DX.RectF clipRect)
    {
        // Adjust item bounds to offset
        C1.Util.DX.RectF br = this.LayoutRect;
        br.Offset(offsetX, offsetY);

        IGraphicsContext owner = Host;

        // check if the text selection is out of view
        if (br.Bottom > clipRect.Bottom || br.Top < clipRect.Top)
        {
            SelectionController flexViewerItem = Parent as SelectionController;
            if (flexViewerItem != null && flexViewerItem.Parent != null)
            {
                // check if the grip is out of view
                C1.Util.DX.RectF br1;
                owner.TryGetBounds(flexViewerItem.Parent, false, out br1);

                // The bottom is allowed to extend past the parent by half the grip's height minus
                // the ring radius. With height 25 and factor 1 that is 12.5 - 9 = 3.5.
                double gripLength = br.Height * 0.5 - TouchGripSize * DisplayScale.Factor;
                if (br.Bottom > br1.Bottom + gripLength || br.Top < br1.Top)
                {
                    return;
                }
            }
        }

        // Get intersection of item bounds and clip rectangle
        clipRect.IntersectFast(ref br);

        if (clipRect.HasSpace)
        {
            C1FlexViewerPane pane = (C1FlexViewerPane)owner;
            C1.Util.DX.Direct2D.DeviceContext dc = owner.DeviceContext;
            C1.Util.DX.Direct2D.SolidColorBrush brush = owner.DefaultBrush;

            // compute the center of the grip
            C1.Util.DX.Point2F center = br.Center;

            // render grip background
            if (pane.TouchGripBackColor.A != 0)
            {
                brush.SetColor(new C1.Util.DX.ColorF(pane.TouchGripBackColor));
                // The background fills the whole grip rectangle as an ellipse. The border ring has
                // a fixed radius that does not depend on the rectangle.
                C1.Util.DX.Direct2D.Ellipse el = new C1.Util.DX.Direct2D.Ellipse(center, br.Width / 2, br.Height / 2);
                dc.FillEllipse(el, brush);
            }

            // render grip border
            if (pane.TouchGripBorderColor.A != 0)
            {
                brush.SetColor(new C1.Util.DX.ColorF(pane.TouchGripBorderColor));
                float borderSize = TouchGripSize * DisplayScale.Factor;
                C1.Util.DX.Direct2D.Ellipse el = new C1.Util.DX.Direct2D.Ellipse(center, borderSize, borderSize);
                float borderWidth = DisplayScale.Factor * 2.0f;
                dc.DrawEllipse(el, brush, borderWidth, null);
                // A short vertical tick of 3 scaled units runs from the grip's top edge down
                // through the ring's centre line.
                C1.Util.DX.Point2F p1 = new C1.Util.DX.Point2F(center.X, br.Top);
                C1.Util.DX.Point2F p2 = new C1.Util.DX.Point2F(center.X, br.Top + DisplayScale.Factor * 3);
                dc.DrawLine(p1, p2, brush, borderWidth, null);
            }
        }
    }
}
