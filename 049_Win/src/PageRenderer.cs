/*
 * Draws one page of the viewer pane. On construction it links itself to its PageView as that
 * page's Layout, and it clears that link on disposal. To draw, it clips to the visible part of its
 * bounds and fills the page color. It then builds a zoom, rotation and placement transform for the
 * pane's current rotation, maps the clip rectangle back into unrotated, unzoomed page units, and
 * lets the page draw itself through that transform.
 */
using C1.Win.FlexViewer;

internal class PageRenderer : ViewElement
{
    private PageView _pageItem;
    internal PageRenderer(PageView ownerItem)
    {
        _pageItem = ownerItem;
        // Other code, such as SelectionController, tests the page's Layout for null to learn
        // whether the page currently has a renderer.
        ownerItem.Layout = this;
    }
    public override void Dispose()
    {
        // The back-reference is cleared before base disposal, so the page stops reporting a layout
        // once this renderer is gone.
        _pageItem.Layout = null;
        base.Dispose();
    }
    internal PageView Page
    {
        get { return _pageItem; }
    }
    internal override void DrawContent(float offsetX, float offsetY, C1.Util.DX.RectF clipRect)
    {
        // Adjust item bounds to offset
        C1.Util.DX.RectF br = this.LayoutRect;
        // LayoutRect is relative to the parent, so the caller's offsets turn it into
        // drawing-surface coordinates. Later steps rely on br being in those coordinates.
        br.Offset(offsetX, offsetY);

        // Get intersection of item bounds and clip rectangle
        clipRect.IntersectFast(ref br);

        // All the drawing happens in this branch, so the clip push and pop and the transform reset
        // stay paired. When the page does not overlap the clip, nothing is drawn.
        if (clipRect.HasSpace)
        {
            IGraphicsContext owner = Host;
            // This assumes the host is always the viewer pane. The cast throws if it is not.
            C1FlexViewerPane pane = (C1FlexViewerPane)owner;
            C1.Util.DX.Direct2D.DeviceContext dc = owner.DeviceContext;

            // Clip to the client rectangle
            dc.PushAxisAlignedClip(clipRect, C1.Util.DX.Direct2D.AntialiasMode.Aliased);

            // A fully transparent page color skips the fill.
            if (pane.PageFillColor.A != 0)
            {
                C1.Util.DX.Direct2D.SolidColorBrush br1 = owner.DefaultBrush;
                br1.SetColor(new C1.Util.DX.ColorF(pane.PageFillColor));
                dc.FillRectangle(clipRect, br1);
            }

            float zoomScale = Scale;

            /*  
             * 1. Compute the parent-to-child transform: the transform that maps 
             *    coordinates in the parent coordinate system into coordinates in 
             *    the child visual's coordinate system.
             */

            C1.Util.DX.Matrix3x2 zoomTransform = C1.Util.DX.Matrix3x2.Scale(zoomScale);
            C1.Util.DX.Matrix3x2 rotationTransform = C1.Util.DX.Matrix3x2.Identity;
            C1.Util.DX.Matrix3x2 childToParentTransform = C1.Util.DX.Matrix3x2.Identity;

            // The on-screen size is saved here because br is replaced inside the switch and the
            // rotated cases need the original width and height.
            float oldWidth = br.Width;
            float oldHeight = br.Height;

            /*  
             * 2. Compute the clip rectangle in the child visual's coordinate system.
             */

            clipRect.Offset(-br.Left, -br.Top);

            // compute the transformations
            switch (pane.EffectiveRotateView)
            {
                case FlexViewerRotateView.NoRotation:
                    // With no rotation the page origin is simply placed at the top-left corner of
                    // its on-screen rectangle.
                    rotationTransform = C1.Util.DX.Matrix3x2.Translation(br.Left, br.Top);
                    br = new C1.Util.DX.RectF(0, 0, oldWidth, oldHeight);
                    break;

                case FlexViewerRotateView.Rotation90Clockwise:
                    // Rotating clockwise swings the page's left edge to the right, so the page
                    // origin is placed at the top-right corner of the on-screen rectangle.
                    rotationTransform = C1.Util.DX.Matrix3x2.Translation(br.Right, br.Top);
                    childToParentTransform = C1.Util.DX.Matrix3x2.Rotation(90);                        
                    // The visible area is re-expressed in the rotated page frame. The new left is
                    // the old top, the new top is measured back from the old right edge, and the
                    // two sides are exchanged. For example, with oldWidth 200, a clip spanning x
                    // 30 to 80 and starting at y 10 begins at (10, 120) in page space.
                    clipRect = new C1.Util.DX.RectF(clipRect.Top, oldWidth - clipRect.Right, clipRect.Height, clipRect.Width);
                    br = new C1.Util.DX.RectF(0, 0, oldHeight, oldWidth);
                    break;

                case FlexViewerRotateView.Rotation90CounterClockwise:
                    // For a counter-clockwise turn the page origin ends at the bottom-left corner
                    // of the on-screen rectangle.
                    rotationTransform = C1.Util.DX.Matrix3x2.Translation(br.Left, br.Bottom);
                    childToParentTransform = C1.Util.DX.Matrix3x2.Rotation(-90);
                    clipRect = new C1.Util.DX.RectF(oldHeight - clipRect.Bottom, clipRect.Left, clipRect.Height, clipRect.Width);
                    br = new C1.Util.DX.RectF(0, 0, oldHeight, oldWidth);
                    break;

                case FlexViewerRotateView.Rotation180:
                    rotationTransform = C1.Util.DX.Matrix3x2.Translation(br.Right, br.Bottom);
                    childToParentTransform = C1.Util.DX.Matrix3x2.Rotation(180);
                    clipRect = new C1.Util.DX.RectF(oldWidth - clipRect.Right, oldHeight - clipRect.Bottom, oldWidth, oldHeight);
                    br = new C1.Util.DX.RectF(0, 0, oldWidth, oldHeight);
                    break;
            }

            // combine all transformations
            C1.Util.DX.Matrix3x2 tempTransform = C1.Util.DX.Matrix3x2.Multiply(ref zoomTransform, ref childToParentTransform);
            dc.Transform = C1.Util.DX.Matrix3x2.Multiply(ref tempTransform, ref rotationTransform);

            // The clip is divided by the zoom so the page receives it in its own units. At zoom 2,
            // a clip 400 wide becomes 200 wide.
            clipRect.Scale(1.0f / zoomScale);

            // 3. Render the page
            _pageItem.DrawAt(pane.PageViewer.UseTransparentTiles, dc, owner, ref clipRect, br.Left / zoomScale, br.Top / zoomScale);

            // The transform is reset before the clip is popped, so drawing done afterwards by
            // other elements is not zoomed or rotated.
            dc.Transform = C1.Util.DX.Matrix3x2.Identity;

            dc.PopAxisAlignedClip();
        }
    }
}
