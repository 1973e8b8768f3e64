/*
 * Builds and drives the thumbnail view of a FlexViewer pane. Each ThumbnailPanel2 shows one page
 * as two children: a page-number box that draws the 1-based number through a cached DirectWrite
 * text layout, and a preview. The preview draws a stored page bitmap, rotated to the pane's view
 * rotation. When no bitmap exists yet, it asks the pane to queue rendering, and
 * RenderPreviewBitmap later paints the page offscreen and stores the result on the PageView.
 * ThumbnailSelector holds the thumbnails as its Links and owns the selected index, which
 * ThumbnailPanel2 reads to paint the selection. Keyboard commands move that index either by
 * position in the list or by the thumbnails' on-screen geometry, and Enter, a click or a
 * double-click leaves thumbnail mode and opens the page.
 */
using System;
using System.Globalization;
using System.Windows.Forms;
using C1.Util.DX;
using C1.Util.DX.Direct2D;
using C1.Util.DX.DirectWrite;
using C1.Win.FlexViewer;
using C1.Win.Touch;
using AlphaMode = C1.Util.DX.DXGI.AlphaMode;
using BitmapInterpolationMode = C1.Util.DX.WIC.BitmapInterpolationMode;

/// <summary>
/// One page thumbnail. Links[0] is the page-number box and Links[1] the preview, in the order the
/// constructor adds them; PageNumberItem and PagePreviewItem depend on that order.
/// </summary>
internal class ThumbnailPanel2 : ViewerPanelBase
{
    private PageView _pageView;

    public ThumbnailPanel2(C1FlexViewerPane viewerPane, PageView pageView)
    {
        _pageView = pageView;

        // Padding, spacing and both child sizes are read once from the pane's thumbnail settings.
        // SetPreviewSize runs last, after both children exist, so the rotation swap is applied to
        // the preview size.
        var padding = viewerPane.ThumbPadding;
        this.Padding.SetEach(padding.Left, padding.Top, padding.Right, padding.Bottom);
        this.Spacing = viewerPane.ThumbPageNumSpacing;

        PageNumberBox2 pageNumLayout = new PageNumberBox2(this);
        pageNumLayout.DesiredWidth = viewerPane.ThumbPageNumSize.Width;
        pageNumLayout.DesiredHeight = viewerPane.ThumbPageNumSize.Height;
        this.Links.Add(pageNumLayout);
        this.Links.Add(new PagePreview(this));

        System.Drawing.Size size = viewerPane.ThumbPagePreviewSize;
        this.SetPreviewSize(size.Width, size.Height);
    }

    internal PageView ViewData
    {
        get
        {
            return _pageView;
        }
    }

    internal PageNumberBox2 PageNumberItem
    {
        get
        {
            return (PageNumberBox2)Links[0];
        }
    }

    internal PagePreview PagePreviewItem
    {
        get
        {
            return (PagePreview)Links[1];
        }
    }

    /// <summary>
    /// True when the parent selector's selected index equals this page's index, which assumes
    /// thumbnail positions in the selector match page indices. Setting false does nothing, and
    /// setting true selects this page.
    /// </summary>
    internal bool IsCurrentPage
    {
        get
        {
            ThumbnailSelector selector = Parent as ThumbnailSelector;
            return selector != null && selector.SelectedThumbnailIndex == _pageView.PageIndex;
        }
        set
        {
            ThumbnailSelector selector = Parent as ThumbnailSelector;
            if (value && selector != null)
            {
                selector.SelectedThumbnailIndex = _pageView.PageIndex;
            }
        }
    }

    internal override bool IsPressable
    {
        get
        {
            return true;
        }
    }

    internal override bool AllowsScrolling
    {
        get
        {
            return true;
        }
    }

    internal override bool CanFocus
    {
        get
        {
            return true;
        }
    }

    internal override bool AcceptsKeys
    {
        get
        {
            return true;
        }
    }

    internal override void HandlePointerInput(MouseInputEventArgs ctx)
    {
        // Press focuses the thumbnail and shows it pressed. Double-click leaves thumbnail mode and
        // opens the page. Move is only marked handled.
        if (ctx.IsMoveAction == true)
        {
            switch (ctx.Target)
            {
                case InputAction.Press:
                    Focus();
                    if (ctx.LeftPressed == true)
                    {
                        IsPressed = true;
                        ctx.Handled = true;
                    }
                    break;

                case InputAction.Release:
                    if (ctx.LeftPressed == true)
                    {
                        IsPressed = false;
                        ctx.Handled = true;
                    }
                    break;

                case InputAction.DoubleClick:
                    if (ctx.LeftPressed == true)
                    {
                        C1FlexViewerPane viewerPane = (C1FlexViewerPane)Host;
                        viewerPane.ShowThumbnails = false;
                        viewerPane.GoToPage(_pageView.PageIndex);
                        ctx.Handled = true;
                    }
                    break;

                case InputAction.Move:
                    ctx.Handled = true;
                    break;
            }
        }
        else if (ctx.Target == InputAction.Click && ctx.LeftPressed == true)
        {
            ThumbnailSelector selector = Parent as ThumbnailSelector;
            if (selector != null)
            {
                selector.SelectedThumbnailIndex = -1;
            }

            IsPressed = true;
            long start = ctx.Timestamp;
            do
            {
                Application.DoEvents();
            }
            while (TouchProcessor.GetTimestamp() - start < 3500000L);
            IsPressed = false;

            C1FlexViewerPane viewerPane = (C1FlexViewerPane)Host;
            viewerPane.ShowThumbnails = false;
            viewerPane.GoToPage(_pageView.PageIndex);
            ctx.Handled = true;
        }

        base.HandlePointerInput(ctx);
    }

    internal void SetPageNumberSize(int w, int h)
    {
        PageNumberBox2 layout = PageNumberItem;
        layout.DesiredWidth = w;
        layout.DesiredHeight = h;
    }

    internal void ResetPageNumber()
    {
        PageNumberItem.ReleaseTextLayout();
    }

    /// <summary>
    /// Under a 90-degree rotation, width and height are swapped, so 100 by 140 becomes 140 by 100.
    /// No rotation and 180 keep the size as given.
    /// </summary>
    internal void SetPreviewSize(int w, int h)
    {
        PagePreview layout = PagePreviewItem;

        switch (_pageView.Viewer.RotateView)
        {
            case FlexViewerRotateView.NoRotation:
            case FlexViewerRotateView.Rotation180:
                layout.DesiredWidth = w;
                layout.DesiredHeight = h;
                break;

            case FlexViewerRotateView.Rotation90Clockwise:
            case FlexViewerRotateView.Rotation90CounterClockwise:
                layout.DesiredWidth = h;
                layout.DesiredHeight = w;
                break;
        }
    }

    internal override void DrawBackground(float x, float y, RectF rcClip)
    {
        // The hot and pressed states are tested together. The background is drawn only when
        // one of those is set or this is the selected page.
        bool hotOrPressed = IsHovered || IsPressed;
        if (hotOrPressed == false && IsCurrentPage == false)
            return;

        RectF rcLink = LayoutRect; // link rect in control's coordinates
        rcLink.Offset(x, y);
        rcClip.IntersectFast(ref rcLink);
        if (rcClip.HasSpace == false)
            return;

        var viewer = Host;
        C1FlexViewerPane viewerPane = (C1FlexViewerPane)viewer;
        DeviceContext dc = viewer.DeviceContext;
        SolidColorBrush brush = viewer.DefaultBrush;

        // Hot or pressed: the whole rectangle is filled with the pressed color. When the thumbnail
        // is only hovered, an inner rectangle, inset on each side by 5 times DisplayScale.Factor
        // (7.5 at factor 1.5), is then filled with the hot color. The hot fill happens only if the
        // pressed color is not fully transparent.
        if (hotOrPressed == true)
        {
            System.Drawing.Color color = viewerPane.ThumbBackColorPressed;

            if (color.A != 0)
            {
                brush.SetColor(new ColorF(color));
                dc.FillRectangle(rcClip, brush);

                if (IsPressed == false)
                {
                    color = viewerPane.ThumbBackColorHot;

                    if (color.A != 0)
                    {
                        // Draw narrower
                        float padX = DisplayScale.Factor * -5f;
                        rcLink.Inflate(padX, padX);
                        rcClip.IntersectFast(ref rcLink);

                        if (rcClip.HasSpace == true)
                        {
                            brush.SetColor(new ColorF(color));
                            dc.FillRectangle(rcClip, brush);
                        }
                    }
                }
            }
        }
        else
        {
            var color = viewerPane.ThumbBackColorSelected;

            if (color.A != 0)
            {
                brush.SetColor(new ColorF(color));
                dc.FillRectangle(rcClip, brush);
            }
        }
    }

    /// <summary>
    /// Draws the 1-based page number centered in its box, reusing one DirectWrite text layout until
    /// ReleaseTextLayout drops it.
    /// </summary>
    internal class PageNumberBox2 : ViewElement
    {
        private ThumbnailPanel2 _thumbView;
        private TextLayout1 _textLayout;

        internal PageNumberBox2(ThumbnailPanel2 thumbView)
        {
            _thumbView = thumbView;
        }

        public override void Dispose()
        {
            base.Dispose();
            ReleaseTextLayout();
        }

        internal override void ReleaseResources()
        {
            base.ReleaseResources();
            ReleaseTextLayout();
        }

        /// <summary>
        /// The field is cleared before disposing, so a second call, for example when both Dispose
        /// and ReleaseResources run, finds null and does nothing.
        /// </summary>
        internal void ReleaseTextLayout()
        {
            TextLayout1 textLayout = _textLayout;

            if (textLayout != null)
            {
                _textLayout = null;
                textLayout.Dispose();
            }
        }

        internal override void DrawContent(float x, float y, RectF rcClip)
        {
            RectF rc = LayoutRect;
            rc.Offset(x, y);

            rcClip.IntersectFast(ref rc);
            if (rcClip.HasSpace == true)
            {
                var viewer = Host;
                var dc = viewer.DeviceContext;
                var viewerPane = (C1FlexViewerPane)viewer;
                SolidColorBrush brush;

                // The layout is built on the first draw after a release, using the box's
                // ActualWidth and ActualHeight at that moment and the current thumbnail font. It
                // is then reused for later draws.
                if (_textLayout == null)
                {
                    C1.Util.DX.DirectWrite.Factory1 factory = viewer.TextFactory;
                    System.Drawing.Font font = viewerPane.GetThumbPageNumFont();
                    // Converts points to device-independent pixels at 96 per inch, so a 9 pt font
                    // gives 12.
                    float ptSize = font.SizeInPoints * 96 / 72;
                    CultureInfo culture = CultureInfo.CurrentUICulture;

                    TextFormat tf = factory.CreateTextFormat(
                        font.FontFamily.Name,
                        null,
                        (font.Bold == true) ? FontWeight.Bold : FontWeight.Normal,
                        (font.Italic == true) ? FontStyle.Italic : FontStyle.Normal,
                        FontStretch.Normal,
                        ptSize,
                        culture.Name);

                    _textLayout = TextLayout1.Create(factory,
                                                    (_thumbView.ViewData.PageIndex + 1).ToString(culture),
                                                    tf,
                                                    this.ActualWidth,
                                                    this.ActualHeight);
                    _textLayout.SetTextAlignment(TextAlignment.Center);
                    _textLayout.SetParagraphAlignment(ParagraphAlignment.Center);

                    // The text format is only needed to create the layout, so it is disposed right
                    // after.
                    tf.Dispose();
                }

                brush = viewer.DefaultBrush;
                // Everything drawn below is clipped to the visible part of the box.
                dc.PushAxisAlignedClip(rcClip, AntialiasMode.Aliased);

                if (viewerPane.ThumbPageNumBackColor.A != 0)
                {
                    brush.SetColor(new ColorF(viewerPane.ThumbPageNumBackColor));
                    dc.FillRectangle(rcClip, brush);
                }

                if (viewerPane.ThumbPageNumForeColor.A != 0)
                {
                    // The device context is scaled by Scale and the origin is divided by it, so
                    // the layout is drawn enlarged by Scale while its corner still lands on rc.
                    float scale = this.Scale;
                    dc.Transform = Matrix3x2.Scale(scale);
                    rc.Scale(1 / scale);

                    brush.SetColor(new ColorF(viewerPane.ThumbPageNumForeColor));
                    // Reading direction is set on every draw, so a change in IsRightToLeft takes
                    // effect without rebuilding the layout.
                    _textLayout.SetReadingDirection(IsRightToLeft ? ReadingDirection.RightToLeft : ReadingDirection.LeftToRight);
                    dc.DrawTextLayout(new Point2F(rc.X, rc.Y), _textLayout, brush, DrawTextOptions.None);
                    dc.Transform = Matrix3x2.Identity;
                }

                dc.PopAxisAlignedClip();
            }
        }
    }

    /// <summary>
    /// Shows the page image inside the thumbnail, rotated as the pane's view is, and renders that
    /// image on demand.
    /// </summary>
    internal class PagePreview : ViewElement
    {
        private ThumbnailPanel2 _thumbView;

        internal PagePreview(ThumbnailPanel2 thumbView)
        {
            _thumbView = thumbView;
        }

        /// <summary>
        /// Paints the page offscreen at a scale that fits the preview box and stores the result on
        /// the PageView, where DrawContent picks it up.
        /// </summary>
        internal void RenderPreviewBitmap()
        {
            PageView pageView = _thumbView.ViewData;
            float docH = pageView.PageHeight;
            float docW = pageView.PageWidth;
            RectF rc = LayoutRect;

            int dx = (int)(rc.Width + 0.5f);
            int dy = (int)(rc.Height + 0.5f);

            // Nothing is rendered for an empty box or a page with zero size, which also keeps the
            // scale divisions finite.
            if (dx == 0 || dy == 0 || docH == 0 || docW == 0)
                return;

            var viewer = Host;
            var viewerPane = (C1FlexViewerPane)viewer;

            float scale = 0f;

            // The scale fits the whole page in the box. For example, a 100 by 140 box and a 612 by
            // 792 page give min(0.163, 0.177) = 0.163.
            switch (viewerPane.RotateView)
            {
                case FlexViewerRotateView.NoRotation:
                case FlexViewerRotateView.Rotation180:
                    scale = Math.Min(rc.Width / docW, rc.Height / docH);
                    break;

                case FlexViewerRotateView.Rotation90Clockwise:
                case FlexViewerRotateView.Rotation90CounterClockwise:
                    scale = Math.Min(rc.Height / docW, rc.Width / docH);
                    // Under a 90-degree rotation the box's sides are compared crosswise and the
                    // bitmap size is swapped, so the bitmap keeps the page's own orientation and
                    // DrawContent rotates it.
                    int swap = dx; dx = dy; dy = swap;
                    break;
            }

            // Rendering uses the fallback device context; the bitmap is created with the Target
            // option so it can be set as that context's target.
            DeviceContext dc = viewer.FallbackDeviceContext;

            var props = new BitmapProperties1(
                new PixelFormat(C1.Util.DX.DXGI.Format.B8G8R8A8_UNorm, AlphaMode.Premultiplied),
                96, 96, BitmapOptions.Target);
            var bitmap = Bitmap1.Create(dc, new Size2L(dx, dy), null, 0, props);

            dc.SetTarget(bitmap);
            dc.BeginDraw();
            dc.Clear(new ColorF(viewerPane.PageFillColor));
            dc.Transform = Matrix3x2.Scale(scale);
            pageView.Draw(dc);

            dc.Transform = Matrix3x2.Identity;
            // If EndDraw reports failure, the bitmap is disposed and SetBitmap is not called.
            // Otherwise its pixels are imported into a C1Bitmap that is handed to the PageView.
            if (dc.EndDraw(true) == false)
            {
                bitmap.Dispose();
                bitmap = null;
            }
            // The target is cleared before the import, so the bitmap is no longer bound to the
            // context when it is read and disposed.
            dc.SetTarget(null);

            if (bitmap != null)
            {
                var bitmap2 = new C1.Win.Bitmap.C1Bitmap(viewer.ImagingFactory);
                bitmap2.Import(bitmap, dc, new RectL(dx, dy));
                bitmap.Dispose();

                _thumbView.ViewData.SetBitmap(bitmap2);
            }
        }

        internal override void DrawContent(float x, float y, RectF rcClip)
        {
            RectF rc = LayoutRect;
            rc.Offset(x, y);

            rcClip.IntersectFast(ref rc);
            if (rcClip.HasSpace == true)
            {
                var viewer = Host;
                C1FlexViewerPane viewerPane = (C1FlexViewerPane)viewer;
                DeviceContext dc = viewer.DeviceContext;
                SolidColorBrush brush = viewer.DefaultBrush;

                dc.PushAxisAlignedClip(rcClip, AntialiasMode.Aliased);

                if (viewerPane.ThumbPageAreaBackColor.A != 0)
                {
                    brush.SetColor(new ColorF(viewerPane.ThumbPageAreaBackColor));
                    dc.FillRectangle(rcClip, brush);
                }

                PageView pageView = _thumbView.ViewData;
                // The bitmap returned here is disposed by this method once it has been drawn.
                Bitmap1 bitmap = _thumbView.ViewData.GetD2DBitmap(dc);

                // With no bitmap yet, the clip is popped before returning to keep push and pop
                // balanced. Rendering is queued only when the page has been loaded.
                if (bitmap == null)
                {
                    dc.PopAxisAlignedClip();
                    if (pageView.LoadedPage != null)
                    {
                        viewerPane.EnqueueRender(_thumbView);
                    }
                    return;
                }

                // transToPage moves the origin to the box corner where the rotated page starts,
                // and rotation turns the page about that origin.
                Matrix3x2 transToPage = Matrix3x2.Identity;
                Matrix3x2 rotation = Matrix3x2.Identity;
                float width = pageView.PageWidth;
                float width2 = rc.Width;
                float h2 = rc.Height;
                // rcClip is made relative to the box's top-left corner; each rotated case then
                // maps it into the rotated frame.
                rcClip.Offset(-rc.Left, -rc.Top);

                switch (viewerPane.RotateView)
                {
                    case FlexViewerRotateView.NoRotation:
                        // width becomes the page width at the fitting scale; the 90-degree cases
                        // compare the box's sides crosswise, as RenderPreviewBitmap does.
                        width *= Math.Min(rc.Width / width, rc.Height / pageView.PageHeight);
                        transToPage = Matrix3x2.Translation(rc.Left, rc.Top);
                        rc = new RectF(0, 0, width2, h2);
                        break;

                    case FlexViewerRotateView.Rotation90Clockwise:
                        width *= Math.Min(rc.Height / width, rc.Width / pageView.PageHeight);
                        transToPage = Matrix3x2.Translation(rc.Right, rc.Top);
                        rotation = Matrix3x2.Rotation(90);
                        rcClip = new RectF(rcClip.Top, (width2 - rcClip.Right), rcClip.Height, rcClip.Width);
                        rc = new RectF(0, 0, h2, width2);
                        break;

                    case FlexViewerRotateView.Rotation90CounterClockwise:
                        width *= Math.Min(rc.Height / width, rc.Width / pageView.PageHeight);
                        transToPage = Matrix3x2.Translation(rc.Left, rc.Bottom);
                        rotation = Matrix3x2.Rotation(-90);
                        rcClip = new RectF(h2 - rcClip.Bottom, rcClip.Left, rcClip.Height, rcClip.Width);
                        rc = new RectF(0, 0, h2, width2);
                        break;

                    case FlexViewerRotateView.Rotation180:
                        width *= Math.Min(rc.Width / width, rc.Height / pageView.PageHeight);
                        transToPage = Matrix3x2.Translation(rc.Right, rc.Bottom);
                        rotation = Matrix3x2.Rotation(180);
                        rcClip = new RectF(width2 - rcClip.Right, h2 - rcClip.Bottom, width2, h2);
                        rc = new RectF(0, 0, width2, h2);
                        break;
                }

                // Rotation is applied first and translation second. The rotated page is therefore
                // anchored at the top-left corner for no rotation, top-right for 90 clockwise,
                // bottom-left for 90 counterclockwise and bottom-right for 180.
                dc.Transform = Matrix3x2.Multiply(ref rotation, ref transToPage);

                float x2 = rc.Left;

                // Centers the page horizontally when the box is wider than the scaled page. For
                // example, a 200 by 140 box and a 612 by 792 page give scale 0.177, width about
                // 108 and x2 = 46.
                if (rc.Width > width)
                {
                    x2 += (rc.Width - width) / 2;
                }

                dc.DrawBitmap(bitmap, new RectF(x2, rc.Top, rc.Width, rc.Height), 1, BitmapInterpolationMode.Linear);
                bitmap.Dispose();

                dc.Transform = Matrix3x2.Identity;
                dc.PopAxisAlignedClip();
            }
        }
    }
}

/// <summary>
/// Container of all thumbnails. It owns the selected index and turns navigation keys into index
/// changes, either by list position or by the thumbnails' rows and columns on screen.
/// </summary>
internal class ThumbnailSelector : ElementPanelBase
{
    private C1FlexViewerPane _viewer;
    /// <summary>
    /// -1 means no thumbnail is selected.
    /// </summary>
    private int _selectedThumbnailIndex = -1;

    public ThumbnailSelector(C1FlexViewerPane viewer)
    {
        _viewer = viewer;
    }

    internal int SelectedThumbnailIndex
    {
        get
        {
            return _selectedThumbnailIndex;
        }
        set
        {
            // Only the upper bound is clamped. With 10 thumbnails, setting 10 selects 9, and with
            // none every value becomes -1. A new selection is scrolled into view with LinkOverpan
            // as margins, the hover highlight is cleared and the panel repaints.
            value = Math.Min(value, Links.Count - 1);

            if (_selectedThumbnailIndex != value)
            {
                _selectedThumbnailIndex = value;
                if (value >= 0)
                    _viewer.ThumbArea.ScrollIntoView(Links[value], _viewer.LinkOverpan.Width, _viewer.LinkOverpan.Height, -1f, -1f);

                // Moving the selection clears the hover highlight of the element under the pointer.
                if (_viewer.HoverTarget != null)
                    _viewer.HoverTarget.IsHovered = false;

                Invalidate();
            }
        }
    }

    internal override bool IsSelectable
    {
        get
        {
            return true;
        }
    }

    internal override bool CanNavigate
    {
        get
        {
            return true;
        }
    }

    internal override bool IsPressable
    {
        get
        {
            return true;
        }
    }

    internal override bool AllowsScrolling
    {
        get
        {
            return true;
        }
    }

    internal override bool AcceptsKeys
    {
        get
        {
            return true;
        }
    }

    /// <summary>
    /// Claims the keys that ExecuteCommand handles. Tab is claimed only while the outline panel is
    /// visible, and Ctrl+E only when outlines can be shown.
    /// </summary>
    internal override void QueryCommand(KeyStrokeEventArgs ctx)
    {
        switch (ctx.KeyWithModifiers)
        {
            case CommandId.Tab:
                ctx.Suppressed = _viewer.OutlinePanelVisible;
                break;

            case CommandId.Enter:
            case CommandId.Escape:
            case CommandId.PageUp:
            case CommandId.PageDown:
            case CommandId.End:
            case CommandId.Home:
            case CommandId.Left:
            case CommandId.Up:
            case CommandId.Right:
            case CommandId.Down:
                ctx.Suppressed = true;
                break;

            case CommandId.E | CommandId.Control:
                if (_viewer.CanShowOutlines == false)
                    break;
                ctx.Suppressed = true;
                break;

            case CommandId.T | CommandId.Control:
                ctx.Suppressed = true;
                break;
        }
    }

    /// <summary>
    /// cc is the current selection, possibly -1. vert tells whether thumbnails scroll vertically,
    /// which decides whether arrow keys step through the list or move by geometry.
    /// </summary>
    internal override void ExecuteCommand(KeyStrokeEventArgs ctx)
    {
        int cc = SelectedThumbnailIndex;
        bool vert = _viewer.ThumbScrollDirection == FlexViewerThumbScrollDirection.Vertical;

        switch (ctx.KeyWithModifiers)
        {
            case CommandId.Tab:
                if (_viewer.OutlinePanelVisible == false)
                    break;

                _viewer.OutlineRenderer.Focus();
                ctx.Suppressed = true;
                break;

            case CommandId.Enter:
                // Enter opens the selected page only when something is selected, but the key is
                // consumed either way.
                if (cc >= 0)
                {
                    _viewer.ShowThumbnails = false;
                    _viewer.GoToPage(cc);
                }
                ctx.Suppressed = true;
                break;

            case CommandId.E | CommandId.Control:
                if (_viewer.CanShowOutlines == false)
                    break;

                if (_viewer.HasOutlines)
                    _viewer.ShowOutlines = !_viewer.ShowOutlines; // NOT OutlinesVisible, just show/hide

                ctx.Suppressed = true;
                break;

            case CommandId.Escape:
            case CommandId.T | CommandId.Control:
                _viewer.ShowThumbnails = false;
                ctx.Suppressed = true;
                break;

            case CommandId.Home:
                SelectedThumbnailIndex = 0;
                ctx.Suppressed = true;
                break;

            case CommandId.End:
                SelectedThumbnailIndex = Links.Count - 1;
                ctx.Suppressed = true;
                break;

            // With horizontal scrolling, Up steps back one index. With vertical scrolling, it
            // moves to the nearest thumbnail in the row above. With no selection or the first item
            // selected, it selects index 0.
            case CommandId.Up:
                if (cc <= 0)
                    SelectedThumbnailIndex = 0;
                else if (vert == false)
                    SelectedThumbnailIndex = cc - 1;
                else
                    ScrollUp(cc);
                ctx.Suppressed = true;
                break;

            case CommandId.Down:
                // Down with horizontal scrolling steps to cc + 1; on the last item the setter
                // clamps, so the selection stays put.
                if (cc < 0)
                    SelectedThumbnailIndex = 0;
                else if (vert == false)
                    SelectedThumbnailIndex = cc + 1;
                else
                    ScrollDown(cc);
                ctx.Suppressed = true;
                break;

            // Left and Right swap meaning in right-to-left layout. Across columns they move by
            // geometry; along a vertical list they step one index, and stepping below 0 is
            // skipped.
            case CommandId.Left:
                if (cc < 0)
                    SelectedThumbnailIndex = 0;
                else if (IsRightToLeft == false)
                {
                    if (vert == false)
                        ScrollLeft(cc);
                    else if (cc > 0)
                        SelectedThumbnailIndex = cc - 1;
                }
                else if (vert == false)
                    ScrollRight(cc);
                else
                    SelectedThumbnailIndex = cc + 1;
                ctx.Suppressed = true;
                break;

            case CommandId.Right:
                if (cc < 0)
                    SelectedThumbnailIndex = 0;
                else if (IsRightToLeft == false)
                {
                    if (vert == false)
                        ScrollRight(cc);
                    else
                        SelectedThumbnailIndex = cc + 1;
                }
                else if (vert == false)
                    ScrollLeft(cc);
                else if (cc > 0)
                    SelectedThumbnailIndex = cc - 1;
                ctx.Suppressed = true;
                break;

            // Page keys move by about one visible screen along the scroll direction; with no
            // selection they select the first thumbnail.
            case CommandId.PageUp:
                if (cc < 0)
                    SelectedThumbnailIndex = 0;
                else if (vert == false)
                    ScrollLeftPage(cc);
                else
                    ScrollUpPage(cc);
                ctx.Suppressed = true;
                break;

            case CommandId.PageDown:
                if (cc < 0)
                    SelectedThumbnailIndex = 0;
                else if (vert == false)
                    ScrollRightPage(cc);
                else
                    ScrollDownPage(cc);
                ctx.Suppressed = true;
                break;
        }
    }

    /// <summary>
    /// Skips the thumbnails in the current column, then picks the one in the previous column whose
    /// center is nearest the current center. For example, with columns 0 to 2 and 3 to 5, starting
    /// from 4 it skips 3, reaches 2 and compares 1 and 0. This relies on each column's items being
    /// contiguous in Links and sharing exactly equal OffsetX.
    /// </summary>
    private void ScrollLeft(int cc)
    {
        ElementCollection doc = Links;
        float x = doc[cc].OffsetX;
        Point2F ptCenter = doc[cc].LayoutRect.Center;
        cc--;

        for (; cc >= 0 && doc[cc].OffsetX == x; cc--)
            ;

        if (cc >= 0)
        {
            // Squared distances are enough for comparing, so no square root is taken.
            float fXDist = ptCenter.DistanceSquared(doc[cc].LayoutRect.Center);
            x = doc[cc].OffsetX;

            for (int i = cc - 1; i >= 0 && doc[i].OffsetX == x; i--)
            {
                float fDist = ptCenter.DistanceSquared(doc[i].LayoutRect.Center);
                if (fXDist > fDist)
                {
                    fXDist = fDist;
                    cc = i;
                }
            }

            SelectedThumbnailIndex = cc;
        }
    }

    /// <summary>
    /// Same as ScrollLeft, walking forward to the next column.
    /// </summary>
    private void ScrollRight(int cc)
    {
        ElementCollection doc = Links;
        float x = doc[cc].OffsetX;
        Point2F ptCenter = doc[cc].LayoutRect.Center;
        cc++;

        for (; cc < doc.Count && doc[cc].OffsetX == x; cc++)
            ;

        if (cc < doc.Count)
        {
            float fXDist = ptCenter.DistanceSquared(doc[cc].LayoutRect.Center);
            x = doc[cc].OffsetX;

            for (int i = cc + 1; i < doc.Count && doc[i].OffsetX == x; i++)
            {
                float fDist = ptCenter.DistanceSquared(doc[i].LayoutRect.Center);
                if (fXDist > fDist)
                {
                    fXDist = fDist;
                    cc = i;
                }
            }

            SelectedThumbnailIndex = cc;
        }
    }

    /// <summary>
    /// Same as ScrollLeft, using rows (OffsetY) instead of columns; ScrollDown walks forward.
    /// </summary>
    private void ScrollUp(int cc)
    {
        ElementCollection doc = Links;
        float y = doc[cc].OffsetY;
        Point2F ptCenter = doc[cc].LayoutRect.Center;
        cc--;

        for (; cc >= 0 && doc[cc].OffsetY == y; cc--)
            ;

        if (cc >= 0)
        {
            float fYDist = ptCenter.DistanceSquared(doc[cc].LayoutRect.Center);
            y = doc[cc].OffsetY;

            for (int i = cc - 1; i >= 0 && doc[i].OffsetY == y; i--)
            {
                float fDist = ptCenter.DistanceSquared(doc[i].LayoutRect.Center);
                if (fYDist > fDist)
                {
                    fYDist = fDist;
                    cc = i;
                }
            }

            SelectedThumbnailIndex = cc;
        }
    }

    private void ScrollDown(int cc)
    {
        ElementCollection doc = Links;
        float y = doc[cc].OffsetY;
        Point2F ptCenter = doc[cc].LayoutRect.Center;
        cc++;

        for (; cc < doc.Count && doc[cc].OffsetY == y; cc++)
            ;

        if (cc < doc.Count)
        {
            float fYDist = ptCenter.DistanceSquared(doc[cc].LayoutRect.Center);
            y = doc[cc].OffsetY;

            for (int i = cc + 1; i < doc.Count && doc[i].OffsetY == y; i++)
            {
                float fDist = ptCenter.DistanceSquared(doc[i].LayoutRect.Center);
                if (fYDist > fDist)
                {
                    fYDist = fDist;
                    cc = i;
                }
            }

            SelectedThumbnailIndex = cc;
        }
    }

    private void ScrollLeftPage(int cc)
    {
        ElementCollection doc = Links;
        DxScrollViewer manip = _viewer.ThumbArea;
        // x1 is the visible width less the scaled horizontal overpan, the span one page move may
        // cover.
        float x1 = manip.ActualWidth - manip.Scale * _viewer.LinkOverpan.Width;

        // Left to right: walks back until the distance from a thumbnail's left edge to the current
        // right edge exceeds x1. For example, with x1 = 500 and columns 120 wide at 0, 130, 260,
        // 390, 520 and 650, starting from 650 (right edge 770) it stops at 260, since 770 - 260 =
        // 510. Right to left uses the opposite edges.
        if (IsRightToLeft == false)
        {
            float y = doc[cc].RightEdge;
            cc--;

            for (; cc >= 0; cc--)
            {
                if (y - doc[cc].OffsetX > x1)
                    break;
            }
        }
        else
        {
            float x2 = doc[cc].OffsetX;
            cc--;

            for (; cc >= 0; cc--)
            {
                if (doc[cc].RightEdge - x2 > x1)
                    break;
            }
        }

        // Past the start, the first thumbnail is chosen. Otherwise the selection snaps to the
        // first item of the column it stopped in.
        if (cc < 0)
            cc = 0;
        else
        {
            float xFind = doc[cc].OffsetX;
            cc--;
            for (; cc >= 0 && doc[cc].OffsetX == xFind; cc--)
                ;
            cc++;
        }

        SelectedThumbnailIndex = cc;
    }

    /// <summary>
    /// Mirrors ScrollLeftPage forward but does not snap to a column start. Running off the end
    /// leaves cc equal to Count, which the setter clamps to the last thumbnail.
    /// </summary>
    private void ScrollRightPage(int cc)
    {
        ElementCollection doc = Links;
        DxScrollViewer manip = _viewer.ThumbArea;
        float x1 = manip.ActualWidth - manip.Scale * _viewer.LinkOverpan.Width;

        if (IsRightToLeft == false)
        {
            float x2 = doc[cc].OffsetX;
            cc++;

            for (; cc < doc.Count; cc++)
            {
                if (doc[cc].RightEdge - x2 > x1)
                    break;
            }
        }
        else
        {
            float x3 = doc[cc].RightEdge;
            cc++;

            for (; cc < doc.Count; cc++)
            {
                if (x3 - doc[cc].OffsetX > x1)
                    break;
            }
        }

        SelectedThumbnailIndex = cc;
    }

    private void ScrollUpPage(int cc)
    {
        ElementCollection doc = Links;
        DxScrollViewer manip = _viewer.ThumbArea;
        // y1 is the visible height less the scaled vertical overpan. The walk back stops at the
        // first thumbnail whose top is more than y1 above the current bottom, then snaps to the
        // start of that row.
        float y1 = manip.ActualHeight - manip.Scale * _viewer.LinkOverpan.Height;
        float yFind = doc[cc].Bottom;
        cc--;

        for (; cc >= 0; cc--)
        {
            if (yFind - doc[cc].OffsetY > y1)
                break;
        }

        if (cc < 0)
            cc = 0;
        else
        {
            yFind = doc[cc].OffsetY;
            cc--;
            for (; cc >= 0 && doc[cc].OffsetY == yFind; cc--)
                ;
            cc++;
        }

        SelectedThumbnailIndex = cc;
    }

    private void ScrollDownPage(int cc)
    {
        ElementCollection doc = Links;
        DxScrollViewer manip = _viewer.ThumbArea;
        // Forward counterpart of ScrollUpPage with no row snap; reaching Count is clamped by the
        // setter.
        float y1 = manip.ActualHeight - manip.Scale * _viewer.LinkOverpan.Height;
        float yFind = doc[cc].OffsetY;
        cc++;

        for (; cc < doc.Count; cc++)
        {
            if (doc[cc].Bottom - yFind > y1)
                break;
        }

        SelectedThumbnailIndex = cc;
    }

    internal override void HandlePointerInput(MouseInputEventArgs ctx)
    {
        // Any press focuses the selector so that later keys reach QueryCommand and ExecuteCommand.
        if (ctx.Target == InputAction.Press)
        {
            Focus();
        }

        base.HandlePointerInput(ctx);
    }
}
