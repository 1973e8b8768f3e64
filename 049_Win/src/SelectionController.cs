/*
 * Turns keyboard, mouse and touch input over the pane's pages into viewer actions, and positions
 * and draws the two selection grips. Pointer input is dispatched by action: moves drive hover,
 * drag-selection with auto-scroll, or panning; presses start a selection, remember a link press or
 * start a pan; clicks follow links or select a tapped word; holds open the selection menu. While a
 * TouchGrip child is dragged, it raises its active flag and calls UpdateSelection, which converts
 * the grip position into a text position and asks the document for a new range. DrawOverlay calls
 * AdjustGrips on every draw; AdjustGrips rereads the pane's selection, swaps the grips when the
 * ends cross, and recomputes their rectangles for rotation and zoom.
 */
using System;
using System.Collections.Generic;
using C1.Util.DX;
using C1.Win.BeldaTor;
using C1.Win.FlexViewer;
using C1.Win.Touch;

internal class SelectionController : CommandElement
{
    /// <summary>
    /// Half the grip's width, in device-independent units, before display scaling. A grip rectangle
    /// is two of these wide and two tall, so at DisplayScale.Factor 1.5 it is 37.5 by 37.5.
    /// </summary>
    private const float GripWidth = 12.5f;

    private C1FlexViewerPane _pane;
    /// <summary>
    /// These hold the viewer's scroll offsets at the moment a pan press began. Every pan move is
    /// computed from them rather than added step by step.
    /// </summary>
    private float _panStartOffsetX, _panStartOffsetY;

    private int _initialMouseX;
    private int _initialMouseY;
    /// <summary>
    /// A non-null value means a pan drag is in progress. It is set on a plain left press, cleared
    /// on release, and it also selects the pan cursor kind.
    /// </summary>
    private DxScrollViewer _panViewer;
    /// <summary>
    /// The zoom at which the selection menu was last shown. A right click coming through the
    /// release-action path opens the context menu only while the zoom still equals this value.
    /// </summary>
    private float _menuZoomScale;
    /// <summary>
    /// A page-unit nudge subtracted from the grip point in UpdateSelection. It moves the hit-test
    /// point up and left from the grip's top edge, back into the caret's line.
    /// </summary>
    private double _gripOffsetX;
    private double _gripOffsetY;
    private TouchGrip _startGrip;
    private TouchGrip _endGrip;
    /// <summary>
    /// The text positions the grips last anchored to. AdjustGrips compares them by reference with
    /// the range ends to detect that the ends crossed.
    /// </summary>
    private BeldaTorTextPosition _startPoint;
    private BeldaTorTextPosition _endPoint;
    /// <summary>
    /// The pages holding each selection end. While _hasSelection is true both are set, and a page
    /// whose Layout is null gets no grip drawn or hit-tested.
    /// </summary>
    private PageView _selectionStart;
    private PageView _selectionEnd;
    private bool _hasSelection;
    /// <summary>
    /// These flags are true while the matching grip is being dragged. AdjustGrips then leaves that
    /// grip's rectangle alone so it follows the finger instead of snapping to the text.
    /// </summary>
    private bool _moveStart;
    private bool _moveEnd;
    private string _toolTip = string.Empty;

    internal SelectionController(C1FlexViewerPane pane)
    {
        _pane = pane;
        // The start grip is created with IsEndGrip false and the end grip with true. AdjustGrips
        // swaps the objects and rewrites these flags together.
        _startGrip = new TouchGrip(false);
        _endGrip = new TouchGrip(true);
        _startGrip.Parent = this;
        _endGrip.Parent = this;
    }

    public override void Dispose()
    {
        base.Dispose();
        this.ClearSelectionState();

        // Both grips are created together and released together, so checking the start grip covers
        // both. Nulling it first makes a repeated Dispose skip this block.
        TouchGrip tg = _startGrip;
        if (tg != null)
        {
            _startGrip = null;
            tg.Parent = null;
            tg.Dispose();

            tg = _endGrip;
            _endGrip = null;
            tg.Parent = null;
            tg.Dispose();
        }
    }

    /// <summary>
    /// Only the controller's grip state is reset here. The pane's CurrentSelection is not touched.
    /// </summary>
    internal void ClearSelectionState()
    {
        _hasSelection = false;
        _selectionStart = null;
        _selectionEnd = null;
    }

    internal bool StartGripActive
    {
        get { return _moveStart; }
        set
        {
            _moveStart = value;
        }
    }

    internal bool EndGripActive
    {
        get { return _moveEnd; }
        set
        {
            _moveEnd = value;
        }
    }

    internal override bool IsSelectable
    {
        get { return true; }
    }

    internal override bool IsPressable
    {
        get { return true; }
    }

    internal override bool AcceptsTouch
    {
        get { return true; }
    }

    /// <summary>
    /// The cursor code is chosen by priority: select-mouse mode first, then hyperlink hover, then
    /// an active pan, else the default code.
    /// </summary>
    internal override int CursorKind
    {
        get
        {
            if (_pane.SelectMouseMode)
                return 4;

            if (_pane.IsHyperlinkHovered)
                return 1;

            if (_panViewer != null)
                return 3;

            return 2;
        }
    }

    internal override bool CanDragSelection
    {
        // True when a selection exists and at least one of its end pages is laid out, so at least
        // one grip can be reached.
        get { return _hasSelection && (_selectionStart.Layout != null || _selectionEnd.Layout != null); }
    }

    internal override bool IsInteractive
    {
        get { return true; }
    }

    internal override string ToolTipText
    {
        get { return _toolTip; }
    }

    /// <summary>
    /// This only marks which keystrokes this element will handle, without acting on them;
    /// ExecuteCommand performs the actions. Keys claimed here but not acted on there are still
    /// consumed.
    /// </summary>
    internal override void QueryCommand(KeyStrokeEventArgs status)
    {
        switch (status.KeyWithModifiers)
        {
            case CommandId.Tab:
            case CommandId.Escape:
                // Tab and Escape are claimed only while the outline panel is visible.
                // ExecuteCommand then moves focus to the outline or hides it.
                status.Suppressed = _pane.OutlinePanelVisible;
                break;

            case CommandId.SelectAllKey | CommandId.Control:
                if (_pane.HasPages && _pane.SelectMouseMode)
                {
                    BeldaTorSource source = _pane.DocumentSource;
                    // Select-all is offered only for unpaginated documents or sources that support
                    // text selection in paginated mode.
                    if (!source.Paginated || source.Features.SupportsTextSelectionInPaginatedMode)
                        status.Suppressed = true;
                }
                break;

            case CommandId.OutlinesKey | CommandId.Control:
                if (_pane.CanShowOutlines)
                    status.Suppressed = true;
                break;

            case CommandId.ThumbnailsKey | CommandId.Control:
                if (_pane.CanShowThumbnails)
                    status.Suppressed = true;
                break;

            case CommandId.Apps:
            case CommandId.BrowserBack:
            case CommandId.BrowserForward:
            case CommandId.LButton | CommandId.MButton | CommandId.Space | CommandId.Alt:
            // These two combined values are treated as back and forward navigation. ExecuteCommand
            // swaps them in right-to-left layout.
            case CommandId.LButton | CommandId.RButton | CommandId.MButton | CommandId.Space | CommandId.Alt:
                status.Suppressed = true;
                break;
        }

        base.QueryCommand(status);
    }

    internal override void ExecuteCommand(KeyStrokeEventArgs info)
    {
        switch (info.KeyWithModifiers)
        {
            case CommandId.Tab:
                if (_pane.OutlinePanelVisible)
                {
                    _pane.OutlineRenderer.Focus();
                    info.Suppressed = true;
                }
                break;

            case CommandId.Escape:
                if (_pane.OutlinePanelVisible)
                {
                    _pane.ShowOutlines = false;
                    info.Suppressed = true;
                }
                break;

            case CommandId.SelectAllKey | CommandId.Control:
                if (_pane.SelectMouseMode)
                {
                    _pane.SelectAll();
                    info.Suppressed = true;
                }
                break;

            case CommandId.OutlinesKey | CommandId.Control:
                if (_pane.CanShowOutlines)
                {
                    // The keystroke is consumed whenever outlines can be shown, even when there
                    // are none to toggle.
                    if (_pane.HasOutlines)
                        _pane.ShowOutlines = !_pane.ShowOutlines;
                    info.Suppressed = true;
                }
                break;

            case CommandId.ThumbnailsKey | CommandId.Control:
                if (_pane.CanShowThumbnails)
                {
                    // Thumbnails toggle only for a paginated document that has pages, but the key
                    // is consumed whenever thumbnails are allowed.
                    if (_pane.HasPages && _pane.Paginated)
                        _pane.ShowThumbnails = !_pane.ShowThumbnails;
                    info.Suppressed = true;
                }
                break;

            case CommandId.Apps:
            case CommandId.F10 | CommandId.Shift:
                // The keyboard route passes true with coordinates 0,0. The mouse route in
                // HandlePointerInput passes false with a screen point.
                _pane.OnContextMenuPopup(true, 0, 0);
                info.Suppressed = true;
                break;

            case CommandId.BrowserBack:
                BackwardCommand(info);
                break;

            case CommandId.LButton | CommandId.MButton | CommandId.Space | CommandId.Alt:
                // In right-to-left layout the back and forward combinations exchange meanings,
                // mirroring the reading direction.
                if (!IsRightToLeft)
                    BackwardCommand(info);
                else
                    ForwardCommand(info);
                break;

            case CommandId.BrowserForward:
                ForwardCommand(info);
                break;

            case CommandId.LButton | CommandId.RButton | CommandId.MButton | CommandId.Space | CommandId.Alt:
                if (!IsRightToLeft)
                    ForwardCommand(info);
                else
                    BackwardCommand(info);
                break;
        }

        base.ExecuteCommand(info);
    }

    private void BackwardCommand(KeyStrokeEventArgs info)
    {
        // The keystroke is consumed even when there is no history to move through.
        if (_pane.HasBackwardHistory)
            _pane.NavigateBackward();
        info.Suppressed = true;
    }

    private void ForwardCommand(KeyStrokeEventArgs info)
    {
        if (_pane.HasForwardHistory)
            _pane.NavigateForward();
        info.Suppressed = true;
    }

    internal override void AttachToHost(IGraphicsContext owner)
    {
        // The grips are attached to the same host before this element. They are null after
        // Dispose, so nothing is attached then.
        if (_startGrip != null)
        {
            _startGrip.AttachToHost(owner);
            _endGrip.AttachToHost(owner);
        }
        base.AttachToHost(owner);
    }

    internal override ViewElement HitTest(float x, float y)
    {
        if (!this.IsVisible || !this.IsArranged)
            return null;

        // The grips are tested before the base hit test, so a grip wins over page content lying
        // under it. A grip is only tested when a selection exists and its page is laid out.
        if (_hasSelection)
        {
            if (_selectionStart.Layout != null)
            {
                if (_startGrip.LayoutRect.Contains(x, y))
                {
                    return _startGrip;
                }
            }

            if (_selectionEnd.Layout != null)
            {
                if (_endGrip.LayoutRect.Contains(x, y))
                {
                    return _endGrip;
                }
            }
        }
        return base.HitTest(x, y);
    }

    /// <summary>
    /// Each child is an OutlinePaneInitializer wrapper holding a PageRenderer. Subtracting the
    /// wrapper's offset maps the point into the page's space. Children are checked from last to
    /// first, so a later child wins where rectangles overlap, and null is returned when no visible,
    /// arranged page contains the point.
    /// </summary>
    internal PageRenderer FindPageAt(float x, float y)
    {
        IList<ViewElement> items = this.Children.Items;
        for (int i = items.Count - 1; i >= 0; i--)
        {
            OutlinePaneInitializer layoutItem = (OutlinePaneInitializer)items[i];
            PageRenderer pageItem = (PageRenderer)layoutItem.Child;
            if (pageItem.IsVisible && pageItem.IsArranged)
            {
                float pageX = x - layoutItem.OffsetX;
                float pageY = y - layoutItem.OffsetY;
                if (pageItem.LayoutRect.Contains(pageX, pageY))
                    return pageItem;
            }
        }

        return null;
    }

    internal override void HandlePointerInput(MouseInputEventArgs info)
    {
        C1FlexViewerPane pane = _pane;

        // The page under the pointer is looked up once, from HorizontalScale and VerticalScale,
        // and may be null. Every branch below passes it to ClickHitInfo.Create.
        PageRenderer pageItem = FindPageAt(info.HorizontalScale, info.VerticalScale);

        switch (info.Target)
        {
            // mouse move
            case InputAction.Move:
                if (!info.AnyButtonPressed)
                {
                    // With no button pressed, a move only updates hover and the tooltip.
                    HandleTouch(pane, pageItem, info);
                }
                else if (info.LeftPressed)
                {
                    if (pane.SelectMouseMode)
                    {
                        // determine that mouse has moved outside of content area
                        RectF contentRect;
                        // Dragging a selection outside the content bounds auto-scrolls by 10 on
                        // each axis per move event. For example, a pointer left of the content
                        // gives dx -10, which becomes +10 in right-to-left layout.
                        if (pane.ComputeBounds(this, true, out contentRect))
                        {
                            float dx = 0.0f, dy = 0.0f;
                            bool scroll = false;

                            // determine that we need to scroll horizontally
                            if (info.X < contentRect.Left)
                            {
                                dx = -10;
                                scroll = true;
                            }
                            else if (info.X > contentRect.Right)
                            {
                                dx = 10;
                                scroll = true;
                            }

                            // determine that we need to scroll vertically
                            if (info.Y < contentRect.Top)
                            {
                                dy = -10;
                                scroll = true;
                            }
                            else if (info.Y > contentRect.Bottom)
                            {
                                dy = 10;
                                scroll = true;
                            }

                            // change document offset if needed
                            if (scroll)
                            {
                                if (IsRightToLeft)
                                    dx = -dx;

                                DxScrollViewer di = pane.PageViewer;
                                di.SetOffsets(di.HorizontalOffset + dx, di.VerticalOffset + dy);
                            }
                        }

                        // After any scroll the selection is extended to the text under the
                        // pointer, if there is any.
                        ClickHitInfo moveInfo = ClickHitInfo.Create(this, pageItem, info);
                        if (moveInfo != null)
                        {
                            pane.ExtendSelectionDrag(moveInfo);
                        }
                        info.Handled = true;
                    }
                    else if (pane.IsHyperlinkHovered)
                    {
                        ClickHitInfo pressedInfo = pane.DragStartHit;
                        // DragStartHit was stored when the link was pressed. Once the pointer
                        // leaves the double-click tolerance box around that point, the hover is
                        // cleared.
                        if (Math.Abs(info.X - pressedInfo.offsetX) > DoubleClickTolerance.DoubleClickHalfWidth ||
                            Math.Abs(info.Y - pressedInfo.offsetY) > DoubleClickTolerance.DoubleClickHalfHeight)
                        {
                            pane.ClearHover();
                        }
                    }
                    else if (_panViewer != null)
                    {
                        if (!IsRightToLeft)
                            _panViewer.SetOffsets(_panStartOffsetX + _initialMouseX - info.X, _panStartOffsetY + _initialMouseY - info.Y);
                        else
                            _panViewer.SetOffsets(_panStartOffsetX + info.X - _initialMouseX, _panStartOffsetY + _initialMouseY - info.Y);
                        info.Handled = true;
                    }
                }
                break;

            // start of selection
            case InputAction.Press:
                // Taking focus on any press lets the keyboard commands above reach this element.
                this.Focus();

                if (info.LeftPressed)
                {
                    if (pane.SelectMouseMode && !info.IsReleaseAction)
                    {
                        // In select mode: a press on no text clears the selection, a double click
                        // selects the word, and a single press clears the selection and stores the
                        // anchor that later moves extend.
                        ClickHitInfo pressInfo = ClickHitInfo.Create(this, pageItem, info);
                        if (pressInfo == null)
                        {
                            pane.ClearSelection();
                        }
                        else if (info.ClickCount == 2)
                        {
                            pane.SelectWordAt(pressInfo);
                        }
                        else
                        {
                            pane.ClearSelection();
                            pane.DragStartHit = pressInfo;
                        }
                        info.Handled = true;
                    }
                    else
                    {
                        if (info.IsReleaseAction && TouchProcessor.IsWindows8)
                        {
                            // A release-action press updates hover here on Windows 8. Otherwise
                            // the Hold case does it, because the two conditions are complementary.
                            HandleTouch(pane, pageItem, info);
                        }

                        if (pane.IsHyperlinkHovered)
                        {
                            ClickHitInfo linkInfo = ClickHitInfo.Create(this, pageItem, info);
                            if (linkInfo != null)
                            {
                                pane.DragStartHit = linkInfo;
                            }
                            info.Handled = true;
                        }
                        else if (!info.IsReleaseAction && info.NoModifiers)
                        {
                            // A plain left press with no modifiers starts a pan. It records the
                            // pointer and scroll offsets that each move is measured from.
                            _panViewer = pane.PageViewer;
                            _initialMouseX = info.X;
                            _initialMouseY = info.Y;
                            _panStartOffsetX = _panViewer.HorizontalOffset;
                            _panStartOffsetY = _panViewer.VerticalOffset;
                            info.Handled = true;
                        }
                    }
                }
                break;

            // end of selection
            case InputAction.Release:
                if (info.LeftPressed)
                {
                    if (pane.SelectMouseMode && !info.IsReleaseAction)
                    {
                        ((IGraphicsContext)pane).EndFrame();
                        info.Handled = true;
                    }
                    else if (_panViewer != null)
                    {
                        // Releasing the left button ends the pan, which also restores the non-pan
                        // cursor kind.
                        _panViewer = null;
                        info.Handled = true;
                    }
                }
                break;

            case InputAction.Hold:
                if (info.IsReleaseAction && !TouchProcessor.IsWindows8)
                {
                    HandleTouch(pane, pageItem, info);
                }

                if (!pane.IsHyperlinkHovered)
                {
                    // Because && binds tighter than ||, the menu is shown for any press-action
                    // hold, but for a release-action hold only when a selection exists.
                    if (info.IsPressAction || info.IsReleaseAction && pane.HasSelection)
                    {
                        if (pane.ShowSelectionMenu())
                        {
                            // The zoom is recorded so a right click arriving after a zoom change
                            // does not also open the context menu.
                            _menuZoomScale = Scale;
                            info.MiddleButtonState = true;
                        }
                    }
                }
                info.Handled = true;
                break;

            case InputAction.Click:
                // context menu
                if (info.RightPressed)
                {
                    // The zoom comparison is an exact float equality, so any zoom change since the
                    // menu was shown suppresses the menu for release-action clicks.
                    if (!info.IsReleaseAction || _menuZoomScale == Scale)
                    {
                        System.Drawing.Point screenPoint = new System.Drawing.Point(info.X, info.Y);
                        screenPoint = pane.PointToScreen(screenPoint);
                        pane.OnContextMenuPopup(false, screenPoint.X, screenPoint.Y);
                    }
                    info.Handled = true;
                }
                else if (info.LeftPressed)
                {
                    if (pane.IsHyperlinkHovered)
                    {
                        ClickHitInfo clickInfo = ClickHitInfo.Create(this, pageItem, info);
                        if (clickInfo != null)
                        {
                            // A link is followed only when the click lands in the same area as the
                            // press, and a handler can cancel it through args.Cancel.
                            if (pane.DragStartHit != null && clickInfo.hitInfo.IsSameArea(pane.DragStartHit.hitInfo))
                            {
                                C1Hyperlink link = clickInfo.hitInfo.Hyperlink;
                                if (link != null)
                                {
                                    HyperlinkClickedEventArgs args = new HyperlinkClickedEventArgs(link);
                                    pane.OnHyperlinkClicked(args);
                                    if (!args.Cancel)
                                    {
                                        pane.FollowLinkTarget(link.LinkTarget);
                                    }
                                }
                            }

                            // The page and hit are looked up again after the link is handled, and
                            // the hover is refreshed or cleared from that new result.
                            pageItem = FindPageAt(info.HorizontalScale, info.VerticalScale);
                            clickInfo = ClickHitInfo.Create(this, pageItem, info);
                            if (clickInfo != null)
                            {
                                pane.ProcessHover(clickInfo.hitInfo);
                            }
                            else
                            {
                                pane.ClearHover();
                            }
                            info.Handled = true;
                        }
                    }
                    else if (info.IsReleaseAction)
                    {
                        // A release-action click with no link under it toggles: with a selection
                        // it clears it; otherwise it selects the tapped word, and if that produced
                        // a selection both ends go on this page and the grips turn on.
                        if (pane.HasSelection)
                        {
                            pane.ClearSelection();
                        }
                        else if (pane.HasPages)
                        {
                            ClickHitInfo wordInfo = ClickHitInfo.Create(this, pageItem, info);
                            if (wordInfo != null)
                            {
                                pane.SelectWordAt(wordInfo);
                                if (pane.CurrentSelection != null)
                                {
                                    _selectionStart = pageItem.Page;
                                    _selectionEnd = pageItem.Page;
                                    _hasSelection = true;
                                }
                            }
                        }
                        info.Handled = true;
                    }
                }
                break;
        }

        base.HandlePointerInput(info);
    }

    /// <summary>
    /// The selection grips are drawn over the pages.
    /// </summary>
    internal override bool HasOverlay
    {
        get { return _hasSelection; }
    }

    internal override void DrawOverlay(float offsetX, float offsetY, RectF clipRect)
    {
        if (_hasSelection)
        {
            // AdjustGrips clears _hasSelection when the pane has no complete range, so the flag is
            // checked again before the pages are used.
            AdjustGrips();
            if (!_hasSelection)
                return;
            if (_selectionStart.Layout != null)
            {
                _startGrip.DrawContent(offsetX, offsetY, clipRect);
            }
            if (_selectionEnd.Layout != null)
            {
                _endGrip.DrawContent(offsetX, offsetY, clipRect);
            }
        }
    }

    internal void SetToolTip(string str)
    {
        _toolTip = str;
    }

    internal void UpdateSelection(bool endSelection, float x, float y)
    {
        // The point arrives in the parent's coordinates and is moved into this element's space.
        // The page search and GetBoundsIn both work in that space.
        x -= OffsetX;
        y -= OffsetY;

        RectF contentRect;
        PageRenderer pageItem = FindPageAt(x, y);
        if (pageItem != null && this.GetBoundsIn(pageItem, false, out contentRect))
        {
            PageView page = pageItem.Page;

            // calculate mouse x/y point in page coordinates
            x = (x - contentRect.Left) / Scale - (float)_gripOffsetX;
            y = (y - contentRect.Top) / Scale - (float)_gripOffsetY;

            // get text position of the mouse
            BeldaTorTextPosition tp = page.HitTest(x, y).TextPosition;

            if (tp != null)
            {
                C1FlexViewerPane viewerPane = (C1FlexViewerPane)Host;
                // Only the dragged end moves. The other end comes from its stored point, and the
                // start is always passed first.
                BeldaTorRange range = viewerPane.DocumentSource.GetDocumentRange(!endSelection ? tp : _startPoint, !endSelection ? _endPoint : tp, viewerPane.DxGraphics);
                // When the document returns no range, the stored points, pages and pane selection
                // all stay as they were.
                if (range != null)
                {
                    if (!endSelection)
                    {
                        _selectionStart = page;
                        _startPoint = tp;
                    }
                    else
                    {
                        _selectionEnd = page;
                        _endPoint = tp;
                    }

                    viewerPane.CurrentSelection = range;
                }
            }
        }
    }

    /// <summary>
    /// Called from DrawOverlay. It syncs the grips with the pane's CurrentSelection: it clears the
    /// grip state when the range is incomplete, swaps the grips when the ends crossed, and places
    /// each grip not being dragged under its caret, allowing for rotation and zoom.
    /// </summary>
    private void AdjustGrips()
    {
        C1FlexViewerPane pane = (C1FlexViewerPane)Host;

        BeldaTorRange range = pane.CurrentSelection;

        BeldaTorTextPosition sp = null, ep = null;
        if (range != null)
        {
            range.GetPositions(out sp, out ep);
        }

        if (sp == null || ep == null)
        {
            ClearSelectionState();
            return;
        }

        // A reference match here means a dragged end passed the other end, so the document
        // reordered the range. Swapping the grips, flags, points and pages keeps the grip under
        // the finger moving the same edge.
        if (ReferenceEquals(_startPoint, ep) || ReferenceEquals(_endPoint, sp))
        {
            // switch ends so that the user could change start of selection
            TouchGrip tmp = _endGrip;
            _endGrip = _startGrip;
            _startGrip = tmp;

            _startGrip.IsEndGrip = false;
            _endGrip.IsEndGrip = true;

            bool t = _moveEnd;
            _moveEnd = _moveStart;
            _moveStart = t;

            BeldaTorTextPosition tp = _endPoint;
            _endPoint = _startPoint;
            _startPoint = tp;

            PageView item = _selectionEnd;
            _selectionEnd = _selectionStart;
            _selectionStart = item;
        }

        // compute position of start grip

        C1CaretCoords ci = sp.PageCoords;
        // The caret's Max corner is the grip anchor. The grip is centred horizontally on it and
        // hangs below it.
        double startLeft = ci.Max.X;
        double startTop = ci.Max.Y;

        // The nudge is one third of each caret's extent, averaged over both ends. For example,
        // carets 12 and 18 high give (4 + 6) / 2 = 5.
        _gripOffsetX = (startLeft - ci.Min.X) / 3;
        _gripOffsetY = (startTop - ci.Min.Y) / 3;

        // compute position of end grip

        C1CaretCoords ci1 = ep.PageCoords;
        double endLeft = ci1.Max.X;
        double endTop = ci1.Max.Y;

        _gripOffsetX += (endLeft - ci1.Min.X) / 3;
        _gripOffsetY += (endTop - ci1.Min.Y) / 3;

        _gripOffsetX *= 0.5;
        _gripOffsetY *= 0.5;

        // The units of the start page's document are used for both ends and converted to
        // device-independent units when they differ.
        UnitTypeEnum unit = _selectionStart.LoadedPage.Document.MeasurementUnits;

        if (unit != UnitTypeEnum.Dip)
        {
            _gripOffsetX = Unit.Convert(_gripOffsetX, unit, UnitTypeEnum.Dip);
            _gripOffsetY = Unit.Convert(_gripOffsetY, unit, UnitTypeEnum.Dip);

            startLeft = Unit.Convert(startLeft, unit, UnitTypeEnum.Dip);
            startTop = Unit.Convert(startTop, unit, UnitTypeEnum.Dip);

            endLeft = Unit.Convert(endLeft, unit, UnitTypeEnum.Dip);
            endTop = Unit.Convert(endTop, unit, UnitTypeEnum.Dip);
        }

        float zoomScale = Scale;
        // The grip size scales with the display factor, while the anchor positions scale with the
        // zoom.
        float width = GripWidth * DisplayScale.Factor;

        RectF rect;

        // adjust start grip bounds
        if (!_moveStart && _selectionStart.Layout != null && this.GetBoundsIn(_selectionStart.Layout, false, out rect))
        {
            rect.Offset(OffsetX, OffsetY);

            switch (pane.EffectiveRotateView)
            {
                // Rotated clockwise, the anchor's page-space point becomes (height - top, left).
                // For example, page height 800 and anchor (100, 50) give (750, 100).
                case FlexViewerRotateView.Rotation90Clockwise:
                    double dtemp = _selectionStart.PageHeight - startTop;
                    startTop = startLeft;
                    startLeft = dtemp;
                    break;
                case FlexViewerRotateView.Rotation90CounterClockwise:
                    dtemp = _selectionStart.PageWidth - startLeft;
                    startLeft = startTop;
                    startTop = dtemp;
                    break;
                case FlexViewerRotateView.Rotation180:
                    startLeft = _selectionStart.PageWidth - startLeft;
                    startTop = _selectionStart.PageHeight - startTop;
                    break;
            }

            // The anchor is scaled by the zoom and placed relative to the page rectangle. For
            // example, zoom 1.5, anchor 100 and page left 20 give 170.
            startLeft = startLeft * zoomScale + rect.Left;
            startTop = startTop * zoomScale + rect.Top;

            _startGrip.LayoutRect = new RectF
            {
                Left = (float)startLeft - width,
                Top = (float)startTop,
                Right = (float)startLeft + width,
                Bottom = (float)startTop + width + width
            };

            // Storing the range's current start keeps the next crossing check comparing against
            // the latest positions.
            _startPoint = sp;
        }

        // adjust end grip bounds
        if (!_moveEnd && _selectionEnd.Layout != null && this.GetBoundsIn(_selectionEnd.Layout, false, out rect))
        {
            rect.Offset(OffsetX, OffsetY);

            switch (pane.EffectiveRotateView)
            {
                case FlexViewerRotateView.Rotation90Clockwise:
                    double dtemp = _selectionEnd.PageHeight - endTop;
                    endTop = endLeft;
                    endLeft = dtemp;
                    break;
                case FlexViewerRotateView.Rotation90CounterClockwise:
                    dtemp = _selectionEnd.PageWidth - endLeft;
                    endLeft = endTop;
                    endTop = dtemp;
                    break;
                case FlexViewerRotateView.Rotation180:
                    endLeft = _selectionEnd.PageWidth - endLeft;
                    endTop = _selectionEnd.PageHeight - endTop;
                    break;
            }

            endLeft = endLeft * zoomScale + rect.Left;
            endTop = endTop * zoomScale + rect.Top;

            _endGrip.LayoutRect = new RectF
            {
                Left = (float)endLeft - width,
                Top = (float)endTop,
                Right = (float)endLeft + width,
                Bottom = (float)endTop + width + width
            };

            // Like _startPoint, this is updated only when the end grip was repositioned.
            _endPoint = ep;
        }
    }

    private void HandleTouch(C1FlexViewerPane pane, PageRenderer pageItem, MouseInputEventArgs info)
    {
        // Hover processing is skipped while the document source is busy. With no hit, a busy pane
        // or no pages, the hover is cleared instead of updated.
        if (pane.DocumentSource != null && !pane.DocumentSource.IsBusy)
        {
            ClickHitInfo hitInfo = ClickHitInfo.Create(this, pageItem, info);
            if (hitInfo == null || pane.IsBusyOrSetting || !pane.HasPages)
            {
                pane.ClearHover();
                return;
            }

            // The tooltip is taken from the hit before the pane processes the hover.
            SetToolTip(hitInfo.hitInfo.ToolTip);
            pane.ProcessHover(hitInfo.hitInfo);
        }
    }
}
