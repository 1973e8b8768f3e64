/*
 * Shows one child element inside a scrollable, zoomable viewport that is drawn with Direct2D,
 * optionally from a cache of fixed-size bitmap tiles. ArrangeContent sizes the child, works out
 * the scrollable overflow and places the child, and each scroll setter later moves the child by
 * changing its offsets. Scroll positions are kept in unscaled units in _horizontalScroll and
 * _verticalScroll, while offsets are device pixels; the two are linked by the arrange scale, which
 * includes the zoom factor. Keyboard, wheel and middle-button input pass through ScrollBy,
 * StepZoomAt and the fling logic, which drive the nested animation classes through the host. When
 * tile caching is on, DrawContent calls DrawTiles, and DrawTiles asks UpdateTiles to render only
 * the strips that are missing from the cached grid.
 */
using System;
using System.Collections.Generic;
using C1.Util.DX;
using C1.Util.DX.Direct2D;
using C1.Util.DX.DXGI;
using C1.Util.DX.WIC;
using Bitmap = C1.Util.DX.Direct2D.Bitmap;
using PixelFormat = C1.Util.DX.Direct2D.PixelFormat;

internal class DxScrollViewer : ElementBase
{
  internal const string ViewerStyleKey = "DxScrollViewer";
  //
  private const int TileSize = 504;
  /// <summary>
  /// Ids passed to the host's FindAnimation so that at most one scroll animation and one fling
  /// animation are looked up per viewer.
  /// </summary>
  private const int ScrollAnimationId = -501;
  private const int FlingAnimationId = -502;
  //
  // 'flags' property
  private const uint FlagUseTileCache = 1u;
  private const uint FlagTransparentTiles = 2u;
  private const uint FlagDirty = 4u;
  private const uint FlagAnimating = 8u;
  private const uint FlagZoomEnabled = 16u;
  private const uint FlagVerticalScroll = 32u;
  private const uint FlagHorizontalScroll = 64u;
  private const uint FlagPanning = 128u;
  //
  private static readonly BitmapProperties1 TargetBitmapProperties;
  /// <summary>
  /// Target variants carry BitmapOptions.Target so RenderToBitmap can draw into them. Tile variants
  /// carry no options and only receive copies. The opaque variants ignore alpha.
  /// </summary>
  private static readonly BitmapProperties1 TileBitmapProperties;
  private static readonly BitmapProperties1 OpaqueTargetBitmapProperties;
  private static readonly BitmapProperties1 OpaqueTileBitmapProperties;
  //
  private uint _flags;
  /// <summary>
  /// Compared against alpha 1 by IsOpaqueBackground, which decides whether tiles and render targets
  /// use the opaque pixel format.
  /// </summary>
  private ColorF _backgroundColor; // Default value is 'transparent'
  /// <summary>
  /// Jagged grid indexed [row][column], holding _tileRows by _tileColumns tiles. Tile (r, c) covers
  /// child pixels starting at _tileRect.X + c*TileSize and _tileRect.Y + r*TileSize.
  /// </summary>
  private Bitmap1[][] _tiles;
  private int _tileColumns;
  private int _tileRows;
  /// <summary>
  /// Scaled padding values written by ArrangeContent and later used to convert scroll offsets into
  /// child positions.
  /// </summary>
  private float _paddingLeft;
  private float _paddingTop;
  private float _paddingRight;
  private float _paddingBottom;
  /// <summary>
  /// Scroll positions in unscaled units, ranging from 0 to the matching _max* value. Multiplying by
  /// the arrange scale gives the pixel offset.
  /// </summary>
  private float _verticalScroll;
  private float _horizontalScroll;
  private float _maxVerticalScroll;
  private float _maxHorizontalScroll;
  /// <summary>
  /// Padding plus the arranged child size in device pixels. Extent minus ActualWidth or
  /// ActualHeight is the largest pixel offset.
  /// </summary>
  private float _extentWidth;
  private float _extentHeight;
  /// <summary>
  /// Pointer position saved by BeginFling; DrawPanSpot centers the pan glyph on it.
  /// </summary>
  private float _panSpotX;
  private float _panSpotY;
  private ViewerStyle _style;
  private float _zoomFactor = 1f;
  private float _minZoomFactor = 0.05f;
  private float _maxZoomFactor = 10f;
  /// <summary>
  /// Child-relative pixel area that the tile grid currently covers. It is reset to Empty whenever
  /// the cached pixels may be stale.
  /// </summary>
  private RectL _tileRect = RectL.Empty;
  /// <summary>
  /// Negative values are pixel steps and non-negative values are scaled by Scale; see
  /// VerticalPageStep.
  /// </summary>
  private float _horizontalMargin = -80f;
  private float _verticalMargin = -80f;
  //
  static DxScrollViewer()
  {
    // Every bitmap uses 96 DPI BGRA. Premultiplied alpha serves transparent content and ignored
    // alpha serves opaque tiles. Only the opaque render target also requests GDI compatibility.
    PixelFormat premultiplied = new PixelFormat(Format.B8G8R8A8_UNorm, AlphaMode.Premultiplied);
    TargetBitmapProperties = new BitmapProperties1(premultiplied, 96f, 96f, BitmapOptions.Target);
    TileBitmapProperties = new BitmapProperties1(premultiplied, 96f, 96f, BitmapOptions.None);
    PixelFormat opaque = new PixelFormat(Format.B8G8R8A8_UNorm, AlphaMode.Ignore);
    OpaqueTargetBitmapProperties = new BitmapProperties1(opaque, 96f, 96f, BitmapOptions.Target | BitmapOptions.GdiCompatible);
    OpaqueTileBitmapProperties = new BitmapProperties1(opaque, 96f, 96f, BitmapOptions.None);
  }
  //
  public DxScrollViewer()
  {
    // New viewers start with animated scrolling and zoom enabled, with no tile cache and no
    // scrollbars.
    SetFlags(FlagAnimating | FlagZoomEnabled);
  }
  //
  public bool IsDirty
  {
    get { return HasFlags(FlagDirty); }
    set { ChangeFlags(FlagDirty, value); }
  }
  //
  public bool IsAnimating
  {
    get { return HasFlags(FlagAnimating); }
    set
    {
      // Turning animation off cancels any running scroll animation. That animation's Cancel jumps
      // straight to its target offset, so a pending scroll still completes.
      if (ChangeFlags(FlagAnimating, value) && !value && Host != null)
      {
        Animation animation = Host.FindAnimation(this, ScrollAnimationId);
        if (animation != null)
          animation.Cancel();
      }
    }
  }
  //
  public bool UseTileCache
  {
    get
    {
      IGraphicsContext host = Host;
      // When the host is ready and this viewer is its target, the host's IsEnabled holds the
      // caching state instead of the local flag.
      if (host != null && host.IsReady && this == host.Target)
        return host.IsEnabled;
      return HasFlags(FlagUseTileCache);
    }
    set
    {
      IGraphicsContext host = Host;
      if (host != null && host.IsReady && this == host.Target)
      {
        host.IsEnabled = value;
        return;
      }
      // Turning the local cache off disposes every tile bitmap at once rather than leaving them
      // until the next draw.
      if (ChangeFlags(FlagUseTileCache, value) && !value)
        ClearTiles();
    }
  }
  //
  public ColorF BackgroundColor
  {
    get
    {
      return _backgroundColor;
    }
    set
    {
      if (_backgroundColor != value)
      {
        _backgroundColor = value;
        Invalidate();
      }
    }
  }
  //
  public bool UseTransparentTiles
  {
    get { return HasFlags(FlagTransparentTiles); }
    set
    {
      // Tile pixel formats depend on this setting, so any change discards the existing tiles.
      if (ChangeFlags(FlagTransparentTiles, value))
        ClearTiles();
    }
  }
  //
  public virtual bool IsOpaqueBackground
  {
    get
    {
      // Only exactly full alpha counts as opaque; an alpha of 0.999 still produces premultiplied
      // tiles.
      return _backgroundColor.A == 1f;
    }
  }
  //
  public float ZoomFactor
  {
    get { return _zoomFactor; }
    set { SetZoomFactor(value); }
  }
  //
  public float MinZoomFactor
  {
    get { return _minZoomFactor; }
    set
    {
      // Keeps the minimum in (0, 1] and the maximum at 1 or more, so a zoom of 1 always lies
      // within the limits. A current zoom outside a new limit is pulled in through SetZoomFactor.
      if (value <= 0f || value > 1f)
        throw new ArgumentOutOfRangeException("MinZoomFactor");
      if (_minZoomFactor != value)
      {
        _minZoomFactor = value;
        if (_zoomFactor < value)
          ZoomFactor = value;
        RaiseZoomLimitsChanged();
      }
    }
  }
  //
  public float MaxZoomFactor
  {
    get { return _maxZoomFactor; }
    set
    {
      if (value < 1f)
        throw new ArgumentOutOfRangeException("MaxZoomFactor");
      if (_maxZoomFactor != value)
      {
        _maxZoomFactor = value;
        if (_zoomFactor > value)
          ZoomFactor = value;
        RaiseZoomLimitsChanged();
      }
    }
  }
  //
  public bool ZoomEnabled
  {
    get { return HasFlags(FlagZoomEnabled); }
    set { ChangeFlags(FlagZoomEnabled, value); }
  }
  //
  public bool HasVerticalScroll
  {
    get { return HasFlags(FlagVerticalScroll); }
  }
  //
  public bool HasHorizontalScroll
  {
    get { return HasFlags(FlagHorizontalScroll); }
  }
  //
  public float VerticalMargin
  {
    get { return _verticalMargin; }
    set
    {
      if (_verticalMargin != value)
      {
        _verticalMargin = value;
        if (HasFlags(FlagVerticalScroll))
          RaiseExtentChanged();
      }
    }
  }
  //
  public float HorizontalMargin
  {
    get { return _horizontalMargin; }
    set
    {
      if (_horizontalMargin != value)
      {
        _horizontalMargin = value;
        if (HasFlags(FlagHorizontalScroll))
          RaiseExtentChanged();
      }
    }
  }
  //
  public float InputSource
  {
    get { return _verticalScroll; }
    set
    {
      // Used only while vertical overflow exists. That condition also guarantees
      // _maxVerticalScroll is positive before it is used as a divisor.
      if (HasFlags(FlagVerticalScroll))
      {
        if (value < 0f)
          value = 0f;
        else if (value > _maxVerticalScroll)
          value = _maxVerticalScroll;
        if (_verticalScroll != value)
        {
          _verticalScroll = value;
          // (_extentHeight - ActualHeight) / _maxVerticalScroll equals the arrange scale. For
          // example, an overflow of 1000 px at scale 2 gives a maximum of 500, and a position of
          // 250 moves the child up by 500 px below the top padding.
          float offsetY = _paddingTop - (_extentHeight - ActualHeight) * value / _maxVerticalScroll;
          ViewElement child = Child;
          if (child != null && child.OffsetY != offsetY)
          {
            child.SetOffsetY(offsetY);
            RaiseOffsetChanged();
            Invalidate();
          }
        }
      }
    }
  }
  //
  public float HorizontalScrollPosition
  {
    get { return _horizontalScroll; }
    set
    {
      if (HasFlags(FlagHorizontalScroll))
      {
        if (value < 0f)
          value = 0f;
        else if (value > _maxHorizontalScroll)
          value = _maxHorizontalScroll;
        if (_horizontalScroll != value)
        {
          _horizontalScroll = value;
          ViewElement child = Child;
          if (child != null)
          {
            // Converts the position into a pixel offset. Without right-to-left layout, the child
            // moves left from the left padding. With right-to-left layout, the child's right edge
            // moves right from the right padding edge.
            float offsetX = (_extentWidth - ActualWidth) * value / _maxHorizontalScroll;
            if (!IsRightToLeft)
              offsetX = _paddingLeft - offsetX;
            else
              offsetX += ActualWidth - _paddingRight - child.ActualWidth;
            if (child.OffsetX != offsetX)
            {
              child.SetOffsetX(offsetX);
              RaiseOffsetChanged();
              Invalidate();
            }
          }
        }
      }
    }
  }
  //
  public float MaxVerticalScroll
  {
    get { return _maxVerticalScroll; }
  }
  //
  public float MaxHorizontalScroll
  {
    get { return _maxHorizontalScroll; }
  }
  //
  public float TotalHeight
  {
    get { return ViewportHeight + _maxVerticalScroll; }
  }
  //
  public float TotalWidth
  {
    get { return ViewportWidth + _maxHorizontalScroll; }
  }
  //
  public float ViewportHeight
  {
    get { return ActualHeight / Scale; }
  }
  //
  public float ViewportWidth
  {
    get { return ActualWidth / Scale; }
  }
  //
  internal float VerticalPageStep
  {
    get
    {
      // With the default margin of -80, a line step is 80 px at any scale. A margin of 40 at Scale
      // 1.5 gives a 60 px step.
      if (_verticalMargin >= 0f)
        return _verticalMargin * Scale;
      return -_verticalMargin;
    }
  }
  //
  internal float HorizontalPageStep
  {
    get
    {
      if (_horizontalMargin >= 0f)
        return _horizontalMargin * Scale;
      return -_horizontalMargin;
    }
  }
  //
  internal float VerticalOffset
  {
    get
    {
      if (!HasFlags(FlagVerticalScroll) || Child == null)
        return 0f;
      // Pixel distance the child has been moved up past the top padding. It is 0 when there is no
      // vertical overflow.
      return _paddingTop - Child.OffsetY;
    }
    set
    {
      SetVerticalOffset(value);
    }
  }
  //
  internal float HorizontalOffset
  {
    get
    {
      if (HasFlags(FlagHorizontalScroll) && Child != null)
      {
        // With right-to-left layout, the offset is how far the child's right edge sticks out
        // beyond the right padding edge, which mirrors the left-to-right measure.
        if (IsRightToLeft)
          return Child.RightEdge - ActualWidth + _paddingRight;
        return _paddingLeft - Child.OffsetX;
      }
      return 0f;
    }
    set
    {
      SetHorizontalOffset(value);
    }
  }
  //
  internal float ExtentHeight
  {
    get
    {
      return _extentHeight;
    }
  }
  //
  internal float ExtentWidth
  {
    get
    {
      return _extentWidth;
    }
  }
  //
  internal float ContentOriginX
  {
    get
    {
      return _paddingLeft;
    }
  }
  //
  internal float ContentOriginY
  {
    get
    {
      return _paddingTop;
    }
  }
  //
  internal float LayoutHelper
  {
    get
    {
      return _paddingRight;
    }
  }
  //
  internal float TopPadding
  {
    get
    {
      return _paddingBottom;
    }
  }
  //
  public event EventHandler OffsetChanged;
  //
  internal void RaiseOffsetChanged()
  {
    var handler = OffsetChanged;
    if (handler != null)
      handler(this, EventArgs.Empty);
  }
  //
  public event EventHandler ExtentChanged;
  //
  internal void RaiseExtentChanged()
  {
    var handler = ExtentChanged;
    if (handler != null)
      handler(this, EventArgs.Empty);
  }
  //
  public event EventHandler ZoomChanged;
  //
  internal void RaiseZoomChanged()
  {
    var handler = ZoomChanged;
    if (handler != null)
      handler(this, EventArgs.Empty);
  }
  //
  public event EventHandler ZoomLimitsChanged;
  //
  internal void RaiseZoomLimitsChanged()
  {
    var handler = ZoomLimitsChanged;
    if (handler != null)
      handler(this, EventArgs.Empty);
  }
  //
  internal bool ScrollIntoView(ViewElement element, float marginX, float marginY, float positionX = -1f, float positionY = -1f)
  {
    RectF rect;
    // GetBoundsIn gives the element's bounds in this viewer's pixel space. Scrolling is attempted
    // only when those bounds are found.
    return GetBoundsIn(element, true, out rect) && ScrollRectIntoView(ref rect, marginX, marginY, positionX, positionY);
  }
  //
  internal bool ScrollIntoViewClipped(ViewElement element, RectF viewportRect, float marginX, float marginY, float positionX = -1f, float positionY = -1f)
  {
    RectF rect;
    if (GetBoundsIn(element, true, out rect))
    {
      // viewportRect is in unscaled units relative to the element. It is scaled and then moved to
      // the element's position so that only the visible part of the element is brought into view.
      viewportRect.Scale(Scale);
      viewportRect.Offset(rect.X, rect.Y);
      rect.IntersectFast(ref viewportRect);
      if (rect.HasSpace)
        return ScrollRectIntoView(ref rect, marginX, marginY, positionX, positionY);
    }
    return false;
  }
  //
  private bool ScrollRectIntoView(ref RectF bounds, float marginX, float marginY, float positionX, float positionY)
  {
    // Margins and any requested positions arrive in unscaled units and are converted to pixels
    // here. Bounds are moved along with each offset change so the later checks see the new layout.
    float scale = Scale;
    marginX *= scale;
    marginY *= scale;
    float newHorizontalOffset = HorizontalOffset;
    float newVerticalOffset = VerticalOffset;
    if (HasFlags(FlagHorizontalScroll))
    {
      float overflow;
      // Without right-to-left layout, the right edge is fitted first and the left edge second, so
      // the left edge wins when the element is wider than the viewport. For example, with
      // ActualWidth 500, bounds 450 to 600 and margin 10, the offset grows by 110 and the left
      // edge lands at 340.
      if (!IsRightToLeft)
      {
        if (positionX >= 0f)
        {
          positionX *= scale;
          bounds.X += newHorizontalOffset - positionX;
          newHorizontalOffset = positionX;
        }
        overflow = bounds.Right + marginX - ActualWidth;
        if (overflow > 0f)
        {
          newHorizontalOffset += overflow;
          bounds.Left -= overflow;
        }
        overflow = marginX - bounds.Left;
      }
      else
      {
        // Right-to-left layout reverses the order. The left edge is fitted first and the right
        // edge second, so the right edge stays visible for wide elements.
        if (positionX >= 0f)
        {
          positionX *= scale;
          bounds.X += positionX - newHorizontalOffset;
          newHorizontalOffset = positionX;
        }
        overflow = marginX - bounds.Left;
        if (overflow > 0f)
        {
          newHorizontalOffset += overflow;
          bounds.Right += overflow;
        }
        overflow = bounds.Right + marginX - ActualWidth;
      }
      if (overflow > 0f)
      {
        newHorizontalOffset -= overflow;
      }
    }
    //
    if (HasFlags(FlagVerticalScroll))
    {
      // Vertical fitting works like the left-to-right case, so the top edge takes priority over
      // the bottom. SetOffsets then clamps both results into range.
      if (positionY >= 0f)
      {
        positionY *= scale;
        bounds.Y += newVerticalOffset - positionY;
        newVerticalOffset = positionY;
      }
      float overflow = bounds.Bottom + marginY - ActualHeight;
      if (overflow > 0f)
      {
        newVerticalOffset += overflow;
        bounds.Top -= overflow;
      }
      overflow = marginY - bounds.Top;
      if (overflow > 0f)
      {
        newVerticalOffset -= overflow;
      }
    }
    return SetOffsets(newHorizontalOffset, newVerticalOffset);
  }
  //
  internal bool ScrollBy(float delta, bool horizontal)
  {
    // Without animation, the delta is applied immediately through the clamping offset setters.
    if (!IsAnimating)
    {
      if (horizontal)
        return SetHorizontalOffset(HorizontalOffset + delta);
      return SetVerticalOffset(VerticalOffset + delta);
    }
    //
    IGraphicsContext host = Host;
    if (host == null)
      return false;
    // Reads the offset from the child's live position rather than from a running animation, then
    // uses the largest pixel offset for that axis as the upper bound.
    float current, maximum;
    if (horizontal)
    {
      if (!IsRightToLeft)
        current = _paddingLeft - Child.OffsetX;
      else
        current = Child.RightEdge - ActualWidth + _paddingRight;
      maximum = _extentWidth - ActualWidth;
    }
    else
    {
      current = _paddingTop - Child.OffsetY;
      maximum = _extentHeight - ActualHeight;
    }
    float target = current;
    ScrollOffsetAnimation animation = (ScrollOffsetAnimation)host.FindAnimation(this, ScrollAnimationId);
    // A running animation on the same axis keeps adding to its target, so repeated key presses
    // build up distance. An animation on the other axis is cancelled, which snaps it to its own
    // target first.
    if (animation != null)
    {
      if (animation.IsHorizontal == horizontal)
        target = animation.TargetOffset;
      else
      {
        animation.Cancel();
        animation = null;
      }
    }
    target += delta;
    if (target > maximum)
      target = maximum;
    if (target < 0f)
      target = 0f;
    // Offsets are rounded to whole pixels. A delta that does not change the rounded offset, for
    // example because it is already clamped at 0 or at the maximum, returns false and starts
    // nothing.
    int targetOffset = (int)(target + 0.5f);
    int currentOffset = (int)(current + 0.5f);
    if (targetOffset == currentOffset)
      return false;
    // If the existing animation already heads to this target, it is restarted without a new start
    // time or range, so its easing continues from where it was.
    if (animation == null)
    {
      animation = new ScrollOffsetAnimation(this, horizontal);
    }
    else if (animation.TargetOffset == targetOffset)
    {
      host.StartAnimation(animation);
      return true;
    }
    animation.StartTime = host.FrameCounter;
    animation.SetRange(targetOffset, currentOffset);
    host.StartAnimation(animation);
    Invalidate();
    return true;
  }
  //
  public bool SetVerticalOffset(float offset)
  {
    ViewElement child = Child;
    if (HasFlags(FlagVerticalScroll) && child != null)
    {
      // The offset is clamped to 0 through extent minus viewport. The stored position is the
      // offset divided by Scale, so the two stay consistent.
      if (offset < 0f)
        offset = 0f;
      else if (offset > _extentHeight - ActualHeight)
        offset = _extentHeight - ActualHeight;
      float newY = _paddingTop - offset;
      if (child.OffsetY != newY)
      {
        _verticalScroll = offset / Scale;
        child.SetOffsetY(newY);
        RaiseOffsetChanged();
        Invalidate();
        return true;
      }
    }
    return false;
  }
  //
  public bool SetHorizontalOffset(float offset)
  {
    ViewElement child = Child;
    if (HasFlags(FlagHorizontalScroll) && child != null)
    {
      if (offset < 0f)
        offset = 0f;
      else if (offset > _extentWidth - ActualWidth)
        offset = _extentWidth - ActualWidth;
      // Without right-to-left layout, the child's X is the left padding minus the offset. With
      // right-to-left layout, the child's right edge is placed at the right padding edge plus the
      // offset.
      float newX = !IsRightToLeft ? _paddingLeft - offset : ActualWidth - _paddingRight + offset - child.ActualWidth;
      if (child.OffsetX != newX)
      {
        _horizontalScroll = offset / Scale;
        child.SetOffsetX(newX);
        RaiseOffsetChanged();
        Invalidate();
        return true;
      }
    }
    return false;
  }
  //
  public bool SetOffsets(float horizontalOffset, float verticalOffset)
  {
    bool isChanged = false;
    ViewElement child = Child;
    // Both axes are updated under one check, so at most one OffsetChanged event and one
    // invalidation happen per call. Nothing moves while base state flag 1 is set.
    if (child != null && !HasStateFlags(1u))
    {
      if (HasFlags(FlagHorizontalScroll))
      {
        if (horizontalOffset < 0f)
          horizontalOffset = 0f;
        else if (horizontalOffset > _extentWidth - ActualWidth)
          horizontalOffset = _extentWidth - ActualWidth;
        float newX = !IsRightToLeft ? _paddingLeft - horizontalOffset : ActualWidth - _paddingRight + horizontalOffset - child.ActualWidth;
        if (child.OffsetX != newX)
        {
          _horizontalScroll = horizontalOffset / Scale;
          child.SetOffsetX(newX);
          isChanged = true;
        }
      }
      if (HasFlags(FlagVerticalScroll))
      {
        if (verticalOffset < 0f)
          verticalOffset = 0f;
        else if (verticalOffset > _extentHeight - ActualHeight)
          verticalOffset = _extentHeight - ActualHeight;
        float newY = _paddingTop - verticalOffset;
        if (child.OffsetY != newY)
        {
          _verticalScroll = verticalOffset / Scale;
          child.SetOffsetY(newY);
          isChanged = true;
        }
      }
    }
    if (isChanged)
    {
      RaiseOffsetChanged();
      Invalidate();
      return true;
    }
    return false;
  }
  //
  public bool SetScrollPositions(float horizontalPosition, float verticalPosition)
  {
    bool isChanged = false;
    ViewElement child = Child;
    if (child != null && !HasStateFlags(1u))
    {
      // An axis is skipped when the requested position equals the stored one, a comparison made
      // before clamping. Home and End use this method with 0 or the maximum positions.
      if (HasFlags(FlagHorizontalScroll) && _horizontalScroll != horizontalPosition)
      {
        _horizontalScroll = Math.Max(0f, Math.Min(_maxHorizontalScroll, horizontalPosition));
        float newX = (_extentWidth - ActualWidth) * _horizontalScroll / _maxHorizontalScroll;
        if (!IsRightToLeft)
          newX = _paddingLeft - newX;
        else
          newX += ActualWidth - _paddingRight - child.ActualWidth;
        if (child.OffsetX != newX)
        {
          child.SetOffsetX(newX);
          isChanged = true;
        }
      }
      if (HasFlags(FlagVerticalScroll) && _verticalScroll != verticalPosition)
      {
        _verticalScroll = Math.Max(0f, Math.Min(_maxVerticalScroll, verticalPosition));
        float newY = _paddingTop - (_extentHeight - ActualHeight) * _verticalScroll / _maxVerticalScroll;
        if (child.OffsetY != newY)
        {
          child.SetOffsetY(newY);
          isChanged = true;
        }
      }
    }
    if (isChanged)
    {
      RaiseOffsetChanged();
      Invalidate();
      return true;
    }
    return false;
  }
  //
  public bool SetZoomFactor(float zoomFactor)
  {
    RectF zoomPivot = new RectF
    {
      Left = 0f,
      Top = 0f,
      Right = ActualWidth,
      Bottom = ActualHeight
    };
    // Zooms about the center of the viewer, with the whole viewer as the clip rectangle.
    return ZoomAt(zoomFactor, zoomPivot.Right / 2f, zoomPivot.Bottom / 2f, zoomPivot);
  }
  //
  public bool ZoomAt(float zoomFactor, float anchorX, float anchorY, RectF clipRect)
  {
    // After clamping to the limits, the stored scroll positions are adjusted so that the content
    // point under the anchor stays put. The child is moved later by the arrange pass that
    // InvalidateArrange triggers.
    if (zoomFactor < _minZoomFactor)
      zoomFactor = _minZoomFactor;
    if (zoomFactor > _maxZoomFactor)
      zoomFactor = _maxZoomFactor;
    if (_zoomFactor != zoomFactor)
    {
      if (!HasStateFlags(1u))
      {
        float oldScale = Root.Scale * _zoomFactor;
        float newScale = Root.Scale * zoomFactor;
        if (clipRect.Top <= anchorY && anchorY <= clipRect.Bottom)
        {
          // With an anchor 400 px below the clip top, an old scale of 1 and a new scale of 2, the
          // position grows by 400 - 200 = 200, so the content under the anchor remains at the old
          // position plus 400. The upper clamp happens during arrange.
          _verticalScroll += (anchorY - clipRect.Top) / oldScale - (anchorY - clipRect.Top) / newScale;
          if (_verticalScroll < 0f)
            _verticalScroll = 0f;
        }
        if (clipRect.Left <= anchorX && anchorX <= clipRect.Right)
        {
          // With right-to-left layout, the anchor's distance is measured from the clip's right
          // edge, because positions grow from the right.
          if (!IsRightToLeft)
            _horizontalScroll += (anchorX - clipRect.Left) / oldScale - (anchorX - clipRect.Left) / newScale;
          else
            _horizontalScroll += (clipRect.Right - anchorX) / oldScale - (clipRect.Right - anchorX) / newScale;
          if (_horizontalScroll < 0f)
            _horizontalScroll = 0f;
        }
      }
      _zoomFactor = zoomFactor;
      RaiseZoomChanged();
      InvalidateArrange();
      return true;
    }
    return false;
  }
  //
  public bool StepZoom(bool zoomIn)
  {
    RectF zoomPivot = new RectF
    {
      Left = 0f,
      Top = 0f,
      Right = ActualWidth,
      Bottom = ActualHeight
    };
    return StepZoomAt(zoomIn, zoomPivot.Right / 2f, zoomPivot.Bottom / 2f, ref zoomPivot);
  }
  //
  public bool StepZoomAt(bool zoomIn, float anchorX, float anchorY, ref RectF zoomPivot)
  {
    // One step multiplies or divides by 1.15 and rounds to two decimals. Starting from 1, a step
    // in gives 1.15 and the next gives 1.3225, rounded to 1.32; a step out gives 0.8696, rounded
    // to 0.87.
    float newZoomFactor = zoomIn ? _zoomFactor * 1.15f : _zoomFactor / 1.15f;
    newZoomFactor = (float)(Math.Round(newZoomFactor * 100f) / 100d);
    //
    if (newZoomFactor < _minZoomFactor)
      newZoomFactor = _minZoomFactor;
    if (newZoomFactor > _maxZoomFactor)
      newZoomFactor = _maxZoomFactor;
    if (_zoomFactor != newZoomFactor)
    {
      // Anchor compensation matches ZoomAt, applied to the stepped factor.
      if (!HasStateFlags(1u))
      {
        float oldScale = Root.Scale * _zoomFactor;
        float newScale = Root.Scale * newZoomFactor;
        if (zoomPivot.Top <= anchorY && anchorY <= zoomPivot.Bottom)
        {
          _verticalScroll += (anchorY - zoomPivot.Top) / oldScale - (anchorY - zoomPivot.Top) / newScale;
          if (_verticalScroll < 0f)
            _verticalScroll = 0f;
        }
        if (zoomPivot.Left <= anchorX && anchorX <= zoomPivot.Right)
        {
          if (!IsRightToLeft)
            _horizontalScroll += (anchorX - zoomPivot.Left) / oldScale - (anchorX - zoomPivot.Left) / newScale;
          else
            _horizontalScroll += (zoomPivot.Right - anchorX) / oldScale - (zoomPivot.Right - anchorX) / newScale;
          if (_horizontalScroll < 0f)
            _horizontalScroll = 0f;
        }
      }
      _zoomFactor = newZoomFactor;
      RaiseZoomChanged();
      InvalidateArrange();
      return true;
    }
    return false;
  }
  //
  private void DrawTiles(float x, float y, RectF clip)
  {
    // The clip is intersected with the child's on-screen rectangle, then converted into rounded
    // pixel coordinates relative to the child's top-left, which is the coordinate space of
    // _tileRect.
    RectF childRect = Child.LayoutRect;
    childRect.Offset(x, y);
    clip.IntersectFast(ref childRect);
    if (!clip.HasSpace)
      return;
    int fromX = (int)(clip.Left - childRect.Left + 0.5f);
    int toX = (int)(clip.Right - childRect.Left + 0.5f);
    int fromY = (int)(clip.Top - childRect.Top + 0.5f);
    int toY = (int)(clip.Bottom - childRect.Top + 0.5f);
    // Zero-width or zero-height areas after rounding draw nothing.
    if (fromX == toX || fromY == toY)
      return;
    RectL area = new RectL
    {
      Left = fromX,
      Top = fromY,
      Right = toX,
      Bottom = toY
    };
    // If the cached grid does not fully cover the visible area, UpdateTiles rebuilds it. If
    // rendering fails, the child is invalidated and this frame draws no content.
    if (!_tileRect.Contains(area) && !UpdateTiles(ref area))
    {
      Host.AntialiasEnabled = true;
      Child.Invalidate();
      return;
    }
    RectF source = RectF.Empty;
    //
    int topPos = (int)(clip.Top + 0.5f);
    int leftPos = (int)(clip.Left + 0.5f);
    DeviceContext target = Host.DeviceContext;
    // Walks the grid in row and column order, cropping each tile to the visible range. For
    // example, with fromX 110, toX 700 and _tileRect.X 0, column 0 draws source X 110 with width
    // 394, and column 1 draws width 504 - 308 = 196, which fills 590 px.
    for (int row = 0; row < _tileRows; row++)
    {
      int tileTop = row * TileSize + _tileRect.Y;
      if (tileTop >= toY)
        break;
      int tileBottom = tileTop + TileSize;
      if (tileBottom > fromY)
      {
        int tileHeight = TileSize;
        // The first visible row starts partway into its tile. Subtracting toY trims the last
        // visible row's height.
        if (tileTop >= fromY)
          source.Y = 0f;
        else
        {
          source.Y = fromY - tileTop;
          tileHeight -= fromY - tileTop;
        }
        tileBottom -= toY;
        if (tileBottom > 0)
          tileHeight -= tileBottom;
        source.Height = tileHeight;
        int leftBmPos = leftPos;
        for (int column = 0; column < _tileColumns; column++)
        {
          int tileLeft = column * TileSize + _tileRect.X;
          if (tileLeft >= toX)
            break;
          int tileRight = tileLeft + TileSize;
          if (tileRight > fromX)
          {
            int tileWidth = TileSize;
            if (tileLeft >= fromX)
              source.X = 0f;
            else
            {
              source.X = fromX - tileLeft;
              tileWidth -= fromX - tileLeft;
            }
            tileRight -= toX;
            if (tileRight > 0)
              tileWidth -= tileRight;
            source.Width = tileWidth;
            // Nearest-neighbor sampling at 1:1 size copies cached pixels exactly. Screen positions
            // advance by the drawn widths so that neighbouring tiles meet without gaps.
            target.DrawBitmap(_tiles[row][column], new RectF(leftBmPos, topPos, tileWidth, tileHeight), 1f, BitmapInterpolationMode.NearestNeighbor, source);
            leftBmPos += tileWidth;
          }
        }
        topPos += tileHeight;
      }
    }
  }
  //
  private void FillTiles(Bitmap1 source, int fromColumn, int fromRow, int columnCount, int rowCount, int areaWidth, int areaHeight)
  {
    RectL tiling = RectL.Empty;
    // Tiles must share the pixel format of the render bitmap they copy from, so the same opacity
    // test as RenderToBitmap is applied.
    BitmapProperties1 bmProps = UseTransparentTiles && IsOpaqueBackground
      ? OpaqueTileBitmapProperties
      : TileBitmapProperties;
    //
    for (int yInd = 0; yInd < rowCount; yInd++)
    {
      for (int xInd = 0; xInd < columnCount; xInd++)
      {
        Bitmap1 tile = _tiles[fromRow + yInd][fromColumn + xInd];
        // A new tile bitmap is created only for empty slots. Slots filled by ReplaceTileGrid reuse
        // an old bitmap and are simply overwritten.
        if (tile == null)
        {
          tile = Bitmap1.Create(Host.DeviceContext, new Size2L(TileSize, TileSize), null, 0, bmProps);
          _tiles[fromRow + yInd][fromColumn + xInd] = tile;
        }
        // Source coordinates are relative to the strip bitmap. Width and height are clipped so the
        // last tile in a row or column copies only the remaining pixels.
        tiling.Y = yInd * TileSize;
        tiling.Height = Math.Min(areaHeight - tiling.Y, TileSize);
        tiling.X = xInd * TileSize;
        tiling.Width = Math.Min(areaWidth - tiling.X, TileSize);
        tile.CopyFromBitmap(source, tiling);
      }
    }
  }
  //
  private bool UpdateTiles(ref RectL area)
  {
    // Grows the requested area to a tile-aligned, padded region, then sizes the grid by rounding
    // up. For example, a width of 2520 gives 5 columns and 2521 gives 6.
    ExpandTileRect(ref area);
    //
    int columns = area.Width / TileSize;
    if (columns * TileSize < area.Width)
      columns++;
    int rows = area.Height / TileSize;
    if (rows * TileSize < area.Height)
      rows++;
    // A child too small to produce any tile leaves an empty cache, which still counts as success.
    if (rows == 0 || columns == 0)
    {
      ClearTiles();
      return true;
    }
    //
    Bitmap1[][] grid;
    // With no overlap, nothing can be reused. The whole area is rendered once and sliced into
    // tiles, and the grid is replaced only when its dimensions change.
    if (!area.IntersectsWith(_tileRect))
    {
      Bitmap1 bitmap = RenderToBitmap(area);
      if (bitmap == null)
        return false;
      if (_tileColumns != columns || _tileRows != rows)
      {
        grid = CreateTileGrid(columns, rows);
        ReplaceTileGrid(grid, columns, rows);
      }
      _tileRect = area;
      FillTiles(bitmap, 0, 0, columns, rows, area.Width, area.Height);
      bitmap.Dispose();
      return true;
    }
    // Finds how many columns and rows the old and new grids share and where they begin in each.
    // For example, with old X 0 and width 2520 and new X 504 with right edge 3024, oldColumn is 1
    // and commonColumns is 4.
    int oldColumn = 0, oldRow = 0;
    int newColumn = 0, newRow = 0;
    int commonColumns = 0;
    int commonRows = 0;
    int oldEnd = _tileRect.Right;
    int newEnd = area.Right;
    //
    if (area.X <= _tileRect.X)
    {
      int pos = _tileRect.X;
      newColumn = (pos - area.X) / TileSize;
      while (pos < newEnd && pos < oldEnd)
      {
        pos += TileSize;
        commonColumns++;
      }
    }
    else if (_tileRect.X < area.X)
    {
      int pos = area.X;
      oldColumn = (pos - _tileRect.X) / TileSize;
      while (pos < oldEnd && pos < newEnd)
      {
        pos += TileSize;
        commonColumns++;
      }
    }
    oldEnd = _tileRect.Bottom;
    newEnd = area.Bottom;
    if (area.Y <= _tileRect.Y)
    {
      int pos = _tileRect.Y;
      newRow = (pos - area.Y) / TileSize;
      while (pos < newEnd && pos < oldEnd)
      {
        pos += TileSize;
        commonRows++;
      }
    }
    else if (_tileRect.Y < area.Y)
    {
      int pos = area.Y;
      oldRow = (pos - _tileRect.Y) / TileSize;
      while (pos < oldEnd && pos < newEnd)
      {
        pos += TileSize;
        commonRows++;
      }
    }
    //
    grid = CreateTileGrid(columns, rows);
    // Shared tiles are moved into their new slots and cleared in the old grid first. This keeps
    // ReplaceTileGrid from collecting them as spares and disposing them.
    for (int yInd = 0; yInd < commonRows; yInd++)
    {
      for (int xInd = 0; xInd < commonColumns; xInd++)
      {
        grid[newRow + yInd][newColumn + xInd] = _tiles[oldRow + yInd][oldColumn + xInd];
        _tiles[oldRow + yInd][oldColumn + xInd] = null;
      }
    }
    ReplaceTileGrid(grid, columns, rows);
    _tileRect = area;
    //
    int remainingHeight = area.Height;
    // The new top and bottom strips span the full width. The left and right strips then cover only
    // the height of the shared rows, which remainingHeight tracks.
    if (newRow > 0)
    {
      RectL topPart = new RectL(area.X, area.Y, area.Width, newRow * TileSize);
      Bitmap1 topBitmap = RenderToBitmap(topPart);
      if (topBitmap == null)
        return false;
      FillTiles(topBitmap, 0, 0, columns, newRow, topPart.Width, topPart.Height);
      remainingHeight -= topPart.Height;
      topBitmap.Dispose();
    }
    // Rows after the shared block are rendered as one bottom strip starting at tile row newRow +
    // commonRows.
    int commonSum = newRow + commonRows;
    if (commonSum < rows)
    {
      RectL bottomPart = new RectL(area.X, area.Y + commonSum * TileSize, area.Width, area.Height - commonSum * TileSize);
      Bitmap1 bottomBitmap = RenderToBitmap(bottomPart);
      if (bottomBitmap == null)
        return false;
      FillTiles(bottomBitmap, 0, commonSum, columns, rows - commonSum, bottomPart.Width, bottomPart.Height);
      remainingHeight -= bottomPart.Height;
      bottomBitmap.Dispose();
    }
    if (newColumn > 0)
    {
      RectL leftPart = new RectL(area.X, area.Y + newRow * TileSize, newColumn * TileSize, remainingHeight);
      Bitmap1 leftBitmap = RenderToBitmap(leftPart);
      if (leftBitmap == null)
        return false;
      FillTiles(leftBitmap, 0, newRow, newColumn, commonRows, leftPart.Width, leftPart.Height);
      leftBitmap.Dispose();
    }
    // Columns after the shared block are rendered into the right strip. In the example above, this
    // is one column at X 2520 that is 504 px wide.
    commonSum = newColumn + commonColumns;
    if (commonSum < columns)
    {
      RectL rightPart = new RectL(
        area.X + commonSum * TileSize,
        area.Y + newRow * TileSize,
        area.Width - commonSum * TileSize,
        remainingHeight);
      Bitmap1 rightBitmap = RenderToBitmap(rightPart);
      if (rightBitmap == null)
        return false;
      FillTiles(rightBitmap, commonSum, newRow, columns - commonSum, commonRows, rightPart.Width, rightPart.Height);
      rightBitmap.Dispose();
    }
    return true;
  }
  //
  private void ExpandTileRect(ref RectL area)
  {
    int newLeft = area.X;
    // One tile is kept before the visible start and three after it, mirrored for right-to-left
    // layout. Vertically, one tile is kept before and three after. Start positions snap to tile
    // boundaries so that shared tiles line up with the grid.
    int tiling = newLeft % TileSize;
    int tilesBefore, tilesAfter;
    if (!IsRightToLeft)
    {
      tilesBefore = 1;
      tilesAfter = 3;
    }
    else
    {
      tilesBefore = 3;
      tilesAfter = 1;
    }
    // For X 1200, 1200 % 504 = 192, so the new X is 1200 - 504 - 192 = 504. An X exactly on a
    // boundary, such as 1008, steps back two tiles to 0.
    area.X = Math.Max(newLeft - TileSize * tilesBefore - (tiling <= 0 ? TileSize : tiling), 0);
    // newLeft now holds the right edge measured from the new X. In the example with width 800 it
    // is 1496, and the width becomes 1496 + 1512 - 488 = 2520, unless the child ends sooner.
    newLeft += area.Width - area.X;

    int newTop = area.Y;
    tiling = newTop % TileSize;
    area.Y = Math.Max(newTop - TileSize - (tiling <= 0 ? TileSize : tiling), 0);
    newTop += area.Height - area.Y;

    area.Width = Math.Min(newLeft + TileSize * tilesAfter - newLeft % TileSize, (int)(Child.ActualWidth - area.X + 0.7f));
    area.Height = Math.Min(newTop + TileSize * 3 - newTop % TileSize, (int)(Child.ActualHeight - area.Y + 0.7f));
  }
  //
  private Bitmap1 RenderToBitmap(RectL area)
  {
    IGraphicsContext host = Host;
    DeviceContext bitmapDeviceContext = DeviceContext.Create(host.Device, DeviceContextOptions.None);
    bitmapDeviceContext.SetTextRenderingParams(host.TextRenderingParams);
    // Shifts the drawing so that the child pixel at area's top-left lands at the bitmap origin.
    float left = -Child.OffsetX - area.Left;
    float top = -Child.OffsetY - area.Top;
    int width = area.Width;
    int height = area.Height;
    // Opaque targets are cleared to the background color. Transparent ones are cleared with a null
    // color passed to Clear.
    bool isOpaque = UseTransparentTiles && IsOpaqueBackground;
    Bitmap1 bitmap = Bitmap1.Create(bitmapDeviceContext, new Size2L(width, height), null, 0,
      isOpaque ? OpaqueTargetBitmapProperties : TargetBitmapProperties);
    bitmapDeviceContext.SetTarget(bitmap);
    bitmapDeviceContext.BeginDraw();
    bitmapDeviceContext.Clear(isOpaque ? BackgroundColor : (ColorF?)null);

    DeviceContext hostDeviceContext = host.DeviceContext;
    // The host's context is swapped only for the duration of the child draw, so that drawing code
    // reading Host.DeviceContext writes into the bitmap.
    host.DeviceContext = bitmapDeviceContext;
    Child.DrawContent(left, top, new RectF(width, height));
    host.DeviceContext = hostDeviceContext;

    // A failed EndDraw disposes the bitmap and returns null, which the tiling code treats as a
    // render failure.
    if (!bitmapDeviceContext.EndDraw(true))
    {
      bitmap.Dispose();
      bitmap = null;
    }
    bitmapDeviceContext.SetTarget(null);
    bitmapDeviceContext.Dispose();
    return bitmap;
  }
  //
  private Bitmap1[][] CreateTileGrid(int columns, int rows)
  {
    Bitmap1[][] grid = new Bitmap1[rows][];
    for (int yInd = 0; yInd < rows; yInd++)
    {
      grid[yInd] = new Bitmap1[columns];
    }
    return grid;
  }
  //
  private void ReplaceTileGrid(Bitmap1[][] grid, int columns, int rows)
  {
    // Gathers every tile still present in the old grid. UpdateTiles has already cleared the slots
    // it moved.
    int oldArea = 0;
    if (_tiles != null)
      oldArea = _tileRows * _tileColumns;
    //
    List<Bitmap1> reusable = null;
    if (oldArea > 0)
    {
      reusable = new List<Bitmap1>(oldArea);
      for (int yInd = 0; yInd < _tileRows; yInd++)
      {
        for (int xInd = 0; xInd < _tileColumns; xInd++)
        {
          Bitmap1 tile = _tiles[yInd][xInd];
          if (tile != null)
          {
            _tiles[yInd][xInd] = null;
            reusable.Add(tile);
          }
        }
      }
    }
    _tileColumns = columns;
    _tileRows = rows;
    _tiles = grid;
    // Spare bitmaps fill empty slots of the new grid in row order to avoid new allocations. Spares
    // that do not fit are disposed.
    if (reusable == null || reusable.Count == 0)
      return;
    int index = 0;
    for (int yInd = 0; yInd < rows && index < reusable.Count; yInd++)
    {
      for (int xInd = 0; xInd < columns && index < reusable.Count; xInd++)
      {
        if (grid[yInd][xInd] == null)
        {
          grid[yInd][xInd] = reusable[index];
          index++;
        }
      }
    }
    for (; index < reusable.Count; index++)
    {
      reusable[index].Dispose();
    }
    reusable.Clear();
  }
  //
  private void ClearTiles()
  {
    // Disposes every tile and leaves an empty, zero-size grid. The next DrawTiles call then
    // rebuilds from scratch.
    _tileRect = RectL.Empty;
    if (_tiles != null)
    {
      for (int yInd = 0; yInd < _tileRows; yInd++)
      {
        for (int xInd = 0; xInd < _tileColumns; xInd++)
        {
          Bitmap1 tile = _tiles[yInd][xInd];
          if (tile != null)
          {
            _tiles[yInd][xInd] = null;
            tile.Dispose();
          }
        }
      }
      _tiles = null;
    }
    _tileRows = 0;
    _tileColumns = 0;
  }
  //
  internal override bool HandlesScrollInput
  {
    get
    {
      return true;
    }
  }
  //
  internal override void QueryCommand(KeyStrokeEventArgs e)
  {
    // Claims only the keys this viewer can act on now. Zoom keys need Ctrl and ZoomEnabled, and
    // line and page keys need scrolling on their axis.
    switch (e.BaseKey)
    {
      case CommandId.ZoomIn:
      case CommandId.ZoomOut:
        if (ZoomEnabled && e.IsControlDown)
          e.Suppressed = true;
        return;
      //
      case CommandId.End:
      case CommandId.Home:
        e.Suppressed = HasVerticalScroll || HasHorizontalScroll;
        return;
      //
      case CommandId.PageUp:
      case CommandId.PageDown:
      case CommandId.LineUp:
      case CommandId.LineDown:
        e.Suppressed = HasVerticalScroll;
        return;
      //
      case CommandId.LineLeft:
      case CommandId.LineRight:
        e.Suppressed = HasHorizontalScroll;
        return;
    }
    base.QueryCommand(e);
  }
  //
  internal override void ExecuteCommand(KeyStrokeEventArgs e)
  {
    // Home and End jump to the scroll limits without animation. Line and page keys go through
    // ScrollBy, so they may animate.
    switch (e.BaseKey)
    {
      case CommandId.ZoomIn:
        if (ZoomEnabled && e.IsControlDown)
        {
          StepZoom(true);
          e.Suppressed = true;
        }
        break;
      case CommandId.ZoomOut:
        if (ZoomEnabled && e.IsControlDown)
        {
          StepZoom(false);
          e.Suppressed = true;
        }
        break;
      //
      case CommandId.Home:
        SetScrollPositions(0f, 0f);
        e.Suppressed = true;
        break;
      case CommandId.End:
        SetScrollPositions(MaxHorizontalScroll, MaxVerticalScroll);
        e.Suppressed = true;
        break;
      //
      case CommandId.LineLeft:
        // With Ctrl, a line key scrolls a whole viewport width instead of one page step.
        // Right-to-left layout swaps the sign, because offsets grow toward the left.
        if (!IsRightToLeft)
          ScrollBy(e.IsControlDown ? -ActualWidth : -HorizontalPageStep, true);
        else
          ScrollBy(e.IsControlDown ? ActualWidth : HorizontalPageStep, true);
        e.Suppressed = true;
        break;
      case CommandId.LineRight:
        if (!IsRightToLeft)
          ScrollBy(e.IsControlDown ? ActualWidth : HorizontalPageStep, true);
        else
          ScrollBy(e.IsControlDown ? -ActualWidth : -HorizontalPageStep, true);
        e.Suppressed = true;
        break;
      //
      case CommandId.LineUp:
        // Up and down work the same way: Ctrl-line scrolls a viewport height, and page keys always
        // do.
        ScrollBy(e.IsControlDown ? -ActualHeight : -VerticalPageStep, false);
        e.Suppressed = true;
        break;
      case CommandId.PageUp:
        ScrollBy(-ActualHeight, false);
        e.Suppressed = true;
        break;
      case CommandId.LineDown:
        ScrollBy(e.IsControlDown ? ActualHeight : VerticalPageStep, false);
        e.Suppressed = true;
        break;
      case CommandId.PageDown:
        ScrollBy(ActualHeight, false);
        e.Suppressed = true;
        break;
    }
    base.ExecuteCommand(e);
  }
  //
  internal override bool CanPan
  {
    get { return true; }
  }
  //
  internal override bool CanWheelScroll
  {
    get { return true; }
  }
  //
  internal override void HandlePointerInput(MouseInputEventArgs e)
  {
    if (e.Target == InputAction.MouseWheel)
    {
      // An unmodified wheel scrolls vertically when possible. Otherwise, an unmodified or Shift
      // wheel scrolls horizontally, and Ctrl with zoom enabled zooms about the pointer.
      CommandId modifiers = e.Modifiers;
      if (modifiers == CommandId.None && HasVerticalScroll)
      {
        // Two page steps per wheel unit, with the sign flipped. A WheelDelta of 1 with an 80 px
        // step scrolls up 160 px.
        e.Handled = ScrollBy(-e.WheelDelta * VerticalPageStep * 2f, false);
      }
      else if ((modifiers == CommandId.None || modifiers == CommandId.Shift) && HasHorizontalScroll)
      {
        e.Handled = ScrollBy(-e.WheelDelta * HorizontalPageStep * 2f, true);
      }
      else if (modifiers == CommandId.Control && ZoomEnabled)
      {
        RectF zoomPivot = new RectF
        {
          Left = 0f,
          Top = 0f,
          Right = ActualWidth,
          Bottom = ActualHeight
        };
        e.Handled = StepZoomAt(e.WheelDelta > 0, e.HorizontalScale, e.VerticalScale, ref zoomPivot);
      }
    }
    else if (e.Target == InputAction.Press && e.MiddlePressed && BeginFling(e))
    {
      e.Handled = true;
    }
    //
    base.HandlePointerInput(e);
  }
  //
  private bool BeginFling(MouseInputEventArgs e)
  {
    ViewElement child = Child;
    // A fling needs an arranged child, and any existing fling animation is reused.
    if (child == null || !child.IsArranged)
      return false;
    IGraphicsContext host = Host;
    FlingAnimation animation = (FlingAnimation)host.FindAnimation(this, FlingAnimationId);
    if (animation == null)
    {
      animation = new FlingAnimation(this);
    }
    // Begin stores the press point, so this first direction uses zero deltas. It reports only
    // which axes can scroll, or None when neither can, and then no fling starts.
    animation.Begin(e.X, e.Y);
    DrawParameters direction = animation.ComputeFlingDirection(e.X, e.Y);
    if (direction == DrawParameters.None)
      return false;
    // Saves the pointer position for DrawPanSpot and tells the host to draw this viewer with the
    // chosen direction.
    _panSpotX = e.HorizontalScale;
    _panSpotY = e.VerticalScale;
    SetFlags(FlagPanning);
    animation.StartTime = e.Timestamp;
    host.StartAnimation(animation);
    host.Draw(this, direction);
    return true;
  }
  //
  internal DrawParameters GetFlingDirection(float x, float y)
  {
    // Recomputes velocity from the pointer's current distance to the press point and restarts the
    // fling with it. Without a fling animation, the result is None.
    IGraphicsContext host = Host;
    DrawParameters direction = DrawParameters.None;
    FlingAnimation animation = (FlingAnimation)host.FindAnimation(this, FlingAnimationId);
    if (animation != null)
    {
      direction = animation.ComputeFlingDirection(x, y);
      host.StartAnimation(animation);
    }
    return direction;
  }
  //
  internal void StopPanning()
  {
    // Clears the panning state, passes null and None to the host's Draw call, and stops any fling.
    ClearFlags(FlagPanning);
    Host.Draw(null, DrawParameters.None);
    Animation animation = Host.FindAnimation(this, FlingAnimationId);
    if (animation != null)
      animation.Cancel();
  }
  //
  private void DrawPanSpot(float x, float y, RectF clip)
  {
    // Picks the glyph that matches the scrollable axes: the 2D glyph for both, or the single-axis
    // glyph.
    IImageEffect effect = null;
    if (HasVerticalScroll)
      effect = _style[HasHorizontalScroll ? StyleEffect.PanSpot2D : StyleEffect.PanSpotVertical];
    else if (HasHorizontalScroll)
      effect = _style[StyleEffect.PanSpotHorizontal];
    if (effect != null)
    {
      Size2F size = new Size2F(effect.Width, effect.Height);
      Bitmap bitmap = _style[StyleBitmap.PanningSpot];
      float scale = Root.Scale;
      float dpiX, dpiY;
      bitmap.GetDpi(out dpiX, out dpiY);
      // Adjusts for the bitmap's DPI relative to 96. A glyph stored at 192 DPI on both axes gives
      // a factor of 0.5, so with Root.Scale 1.5 the glyph is drawn at 0.75.
      scale *= 192f / (dpiX + dpiY);
      size.Scale(scale);

      float left = _panSpotX - size.Width / 2f;
      float top = _panSpotY - size.Height / 2f;
      DeviceContext target = Host.DeviceContext;
      Matrix3x2 oldMatrix = target.Transform;
      Matrix3x2 scaleMatrix = Matrix3x2.Scale(scale);
      Matrix3x2 translationMatrix = Matrix3x2.Translation(left + x, top + y);
      // The transform scales first and then translates so the glyph is centered on the pan spot.
      // The previous transform is restored afterwards.
      target.Transform = Matrix3x2.Multiply(ref scaleMatrix, ref translationMatrix);
      target.DrawImage(effect.Image, Point2F.Empty, C1.Util.DX.Direct2D.InterpolationMode.Linear, CompositeMode.SourceOver);
      target.Transform = oldMatrix;
    }
  }
  //
  internal override void AttachToHost(IGraphicsContext host)
  {
    base.AttachToHost(host);
    //
    if (host != null)
    {
      // All viewers on one host share a single style object stored under ViewerStyleKey. Detaching
      // drops the reference.
      _style = (ViewerStyle)host.StrokeStyleSettings.GetOrAddItem(ViewerStyleKey,
        () => new ViewerStyle());
      return;
    }
    _style = null;
  }
  //
  internal override void ResetTiles()
  {
    base.ResetTiles();
    ClearTiles();
  }
  //
  internal override void OnEnabledChanged(bool enabled)
  {
    // Disabling clears scrolling. ExtentChanged is raised only if base state flag 4 was still set,
    // which happens at most once per arrange.
    if (!enabled)
    {
      ResetScrollState();
      if (ChangeStateFlags(4u, false))
        RaiseExtentChanged();
    }
    base.OnEnabledChanged(enabled);
  }
  //
  internal override bool FinishPendingScroll()
  {
    // Raises the extent notification that ArrangeContent or ResetScrollState deferred through
    // state flag 4, then lets the base finish.
    if (ChangeStateFlags(4u, false))
      RaiseExtentChanged();
    return base.FinishPendingScroll();
  }
  //
  internal override void DrawContent(float left, float top, RectF clip)
  {
    RectF rect = LayoutRect;
    rect.Offset(left, top);
    // Clips to this viewer's rectangle and fills the background unless it is transparent, before
    // drawing the child.
    clip.IntersectFast(ref rect);
    if (!clip.HasSpace)
      return;
    if (!_backgroundColor.IsTransparent)
    {
      SolidColorBrush brush = Host.DefaultBrush;
      brush.SetColor(_backgroundColor);
      Host.DeviceContext.FillRectangle(clip, brush);
    }
    ViewElement child = Child;
    if (child != null && !child.IsCollapsed)
    {
      // Drawing order: prepare the child if needed, draw it from tiles or directly, then draw its
      // overlay, then draw the pan glyph on top.
      if (child.NeedsPrepare)
        child.Prepare(rect.Left, rect.Top, clip);
      // The local cache flag chooses the tiled path here.
      if (HasFlags(FlagUseTileCache))
        DrawTiles(rect.Left, rect.Top, clip);
      else
        child.DrawContent(rect.Left, rect.Top, clip);
      if (child.HasOverlay)
        child.DrawOverlay(rect.Left, rect.Top, clip);
      if (HasFlags(FlagPanning))
        DrawPanSpot(rect.Left, rect.Top, clip);
    }
  }
  //
  internal override void OnViewportChanged()
  {
    base.OnViewportChanged();
    // Emptying the covered area makes the next DrawTiles call re-render, while the existing
    // bitmaps stay available for reuse.
    _tileRect = RectL.Empty;
  }
  //
  internal override void OnContentChanged()
  {
    base.OnContentChanged();
    _tileRect = RectL.Empty;
  }
  //
  internal override void ArrangeContent(ref float width, ref float height, float scale)
  {
    // Zoom scales everything below this viewer. Resetting the tile area here means every re-layout
    // re-renders the tile cache.
    scale *= _zoomFactor;
    _tileRect = RectL.Empty;
    if (SkipArrange(ref width, ref height, scale))
      return;
    //
    bool hasWidth = width > 0f;
    bool hasHeight = height > 0f;
    bool isRtl = IsRightToLeft;
    // Padding counts toward the extent. A side with no given size starts with just the padding and
    // grows by the child's size.
    Padding.GetScaledValues(out _paddingLeft, out _paddingTop, out _paddingRight, out _paddingBottom, scale, isRtl);
    float paddingWidth = _paddingLeft + _paddingRight;
    float paddingHeight = _paddingTop + _paddingBottom;
    _extentWidth = paddingWidth;
    _extentHeight = paddingHeight;
    if (!hasWidth)
      width = paddingWidth;
    if (!hasHeight)
      height = paddingHeight;
    ViewElement child = Child;
    if (child == null || !child.IsVisible)
    {
      ResetScrollState();
      return;
    }
    //
    bool isEmpty = false;
    float childWidth = 0f;
    // Full alignment stretches the child to the available size and marks it empty if that is below
    // its minimum. A fixed desired size is scaled. An auto size stays 0, and the child is then
    // arranged without limits on that axis.
    if (hasWidth && HorizontalAlignment == DisplayMode.Full)
    {
      childWidth = width - paddingWidth;
      isEmpty |= childWidth < MathHelper.Snap(child.MinWidth * scale);
    }
    else if (!child.IsAutoWidth)
    {
      childWidth = child.DesiredWidth * scale;
      isEmpty |= childWidth < 0.5f;
    }
    float childHeight = 0f;
    if (hasHeight && VerticalAlignment == DisplayMode.Full)
    {
      childHeight = height - paddingHeight;
      isEmpty |= childHeight < MathHelper.Snap(child.MinHeight * scale);
    }
    else if (!child.IsAutoHeight)
    {
      childHeight = child.DesiredHeight * scale;
      isEmpty |= childHeight < 0.5f;
    }
    if (!isEmpty)
    {
      child.IsUnconstrained = childWidth == 0f || childHeight == 0f;
      child.ArrangeContent(ref childWidth, ref childHeight, scale);
      // A child that arranges to less than half a pixel on either axis is reset and removes all
      // scrolling.
      isEmpty = childWidth < 0.5f || childHeight < 0.5f;
    }
    if (isEmpty)
    {
      child.ResetArrange();
      ResetScrollState();
      return;
    }
    _extentWidth += childWidth;
    _extentHeight += childHeight;
    if (!hasWidth)
      width += childWidth;
    if (!hasHeight)
      height += childHeight;
    //
    RectF childRect = RectF.Empty;
    // Overflow of half a pixel or more enables scrolling. The maximum is stored unscaled and the
    // current position is clamped to it. For example, width 800 with extent 1800 at scale 2 gives
    // a maximum of 500, and a position of 200 places the child 400 px past the left padding.
    float overflow = _extentWidth - width;
    if (overflow >= 0.5f)
    {
      SetFlags(FlagHorizontalScroll);
      _maxHorizontalScroll = overflow / scale;
      if (_horizontalScroll > _maxHorizontalScroll)
        _horizontalScroll = _maxHorizontalScroll;
      if (!isRtl)
      {
        childRect.Left = _paddingLeft - _horizontalScroll * overflow / _maxHorizontalScroll;
        childRect.Right = childRect.Left + childWidth;
      }
      else
      {
        childRect.Right = width - _paddingRight + _horizontalScroll * overflow / _maxHorizontalScroll;
        childRect.Left = childRect.Right - childWidth;
      }
    }
    else
    {
      ClearFlags(FlagHorizontalScroll);
      _horizontalScroll = 0f;
      _maxHorizontalScroll = 0f;
      // Without overflow, the position resets and the child is aligned. Normal and Full put it at
      // the left padding, Compact at the right, and Wide centers it, with the alignment mirrored
      // for right-to-left layout.
      switch (MathHelper.Mirror(HorizontalAlignment, isRtl))
      {
        case DisplayMode.Normal:
        case DisplayMode.Full:
          childRect.Left = _paddingLeft;
          childRect.Right = _paddingLeft + childWidth;
          break;
        case DisplayMode.Compact:
          childRect.Right = width - _paddingRight;
          childRect.Left = childRect.Right - childWidth;
          break;
        case DisplayMode.Wide:
          childRect.Left = (width - paddingWidth - childWidth) / 2f + _paddingLeft;
          childRect.Right = childRect.Left + childWidth;
          break;
      }
    }
    //
    overflow = _extentHeight - height;
    // Vertical placement follows the same rules, without mirroring.
    if (overflow >= 0.5f)
    {
      SetFlags(FlagVerticalScroll);
      _maxVerticalScroll = overflow / scale;
      if (_verticalScroll > _maxVerticalScroll)
        _verticalScroll = _maxVerticalScroll;
      childRect.Top = _paddingTop - _verticalScroll * overflow / _maxVerticalScroll;
      childRect.Bottom = childRect.Top + childHeight;
    }
    else
    {
      ClearFlags(FlagVerticalScroll);
      _verticalScroll = 0f;
      _maxVerticalScroll = 0f;
      switch (VerticalAlignment)
      {
        case DisplayMode.Normal:
        case DisplayMode.Full:
          childRect.Top = _paddingTop;
          childRect.Bottom = _paddingTop + childHeight;
          break;
        case DisplayMode.Compact:
          childRect.Bottom = height - _paddingBottom;
          childRect.Top = childRect.Bottom - childHeight;
          break;
        case DisplayMode.Wide:
          childRect.Top = (height - paddingHeight - childHeight) / 2f + _paddingTop;
          childRect.Bottom = childRect.Top + childHeight;
          break;
      }
    }
    child.LayoutRect = childRect;
    // Marks that extents changed. FinishPendingScroll or OnEnabledChanged later raises
    // ExtentChanged once.
    SetStateFlags(4u);
  }
  //
  internal override void ApplyScale(float scale)
  {
    // When base state flag 2 is set, the viewer re-arranges at its current size. Otherwise it only
    // passes the zoomed scale down to the child.
    if (HasStateFlags(2u))
    {
      float width = LayoutRect.Width;
      float height = LayoutRect.Height;
      ArrangeContent(ref width, ref height, scale);
      ClearStateFlags(2u);
      return;
    }
    //
    ViewElement child = Child;
    if (child != null && !child.IsCollapsed)
    {
      child.ApplyScale(scale * _zoomFactor);
    }
  }
  //
  private void ResetScrollState()
  {
    // The positions are reset and the extent change is marked only if scrolling was enabled on at
    // least one axis.
    if (ChangeFlags(FlagVerticalScroll | FlagHorizontalScroll, false))
    {
      _horizontalScroll = 0f;
      _verticalScroll = 0f;
      _maxHorizontalScroll = 0f;
      _maxVerticalScroll = 0f;
      SetStateFlags(4u);
    }
  }
  //
  private bool HasFlags(uint flags)
  {
    // True only when all requested bits are set.
    return (_flags & flags) == flags;
  }
  //
  private void SetFlags(uint flags)
  {
    _flags |= flags;
  }
  //
  private bool ChangeFlags(uint flags, bool value)
  {
    // Returns whether _flags changed. Setting counts as a change if any requested bit was missing,
    // and clearing counts if any was set.
    if (value)
    {
      if ((_flags & flags) != flags)
      {
        _flags |= flags;
        return true;
      }
    }
    else if ((_flags & flags) != 0u)
    {
      _flags &= ~flags;
      return true;
    }
    return false;
  }
  //
  private void ClearFlags(uint flags)
  {
    _flags &= ~flags;
  }
  //
  internal class ScrollOffsetAnimation : Animation
  {
    /// <summary>
    /// Whole-pixel start and end offsets, with the axis fixed when the animation is created.
    /// </summary>
    private int _from;
    private int _target;
    private bool _isHorizontal;
    //
    internal ScrollOffsetAnimation(DxScrollViewer owner, bool horizontal)
      : base(owner, ScrollAnimationId)
    {
      _isHorizontal = horizontal;
    }
    //
    internal bool IsHorizontal
    {
      get { return _isHorizontal; }
    }
    //
    internal int TargetOffset
    {
      get { return _target; }
    }
    //
    internal void SetRange(int target, int from)
    {
      _from = from;
      _target = target;
    }
    //
    internal override bool Step(long time)
    {
      int offset;
      // progress reaches 1 once 8,000,000 units of the time value have passed since StartTime.
      // From then on the offset equals the target.
      double progress = (time - StartTime) / 8e+06;
      if (progress >= 1d)
      {
        offset = _target;
      }
      else
      {
        double eased;
        // A quadratic ramp up to 0.2, then a piecewise curve that reaches exactly 1 at progress 1.
        // This is reshaped by 2(1 - 1/(1 + sqrt e)), which also maps 1 to 1. At progress 0.1 the
        // result is about 0.365, so a scroll from 0 to 1000 is at offset 365.
        if (progress > 0.2)
          eased = ((1d - progress) / 0.8 + 1d) * (progress - 0.2) + 0.2;
        else
          eased = progress * progress / 0.2;
        eased = (1d - 1d / (1d + Math.Pow(eased, 0.5))) * 2d;
        offset = (int)(eased * (_target - _from) + 0.5) + _from;
      }
      DxScrollViewer viewer = (DxScrollViewer)Owner;
      // Stops early, returning true, if its axis no longer scrolls. Otherwise it returns true once
      // the target offset is applied.
      if (_isHorizontal)
      {
        if (!viewer.HasHorizontalScroll)
          return true;
        viewer.SetHorizontalOffset(offset);
      }
      else
      {
        if (!viewer.HasVerticalScroll)
          return true;
        viewer.SetVerticalOffset(offset);
      }
      return offset == _target;
    }
    //
    internal override void Cancel()
    {
      // Cancelling does not leave the scroll partway: the owner jumps to the target offset.
      if (_isHorizontal)
      {
        ((DxScrollViewer)Owner).SetHorizontalOffset(_target);
        return;
      }
      ((DxScrollViewer)Owner).SetVerticalOffset(_target);
    }
  }
  //
  internal class FlingAnimation : Animation
  {
    /// <summary>
    /// Press point and per-axis velocity. _cancelled makes the next Step return true, since Step
    /// never returns true otherwise.
    /// </summary>
    private float _startX;
    private float _startY;
    private float _velocityX;
    private float _velocityY;
    private bool _cancelled;
    //
    internal FlingAnimation(DxScrollViewer owner)
      : base(owner, FlingAnimationId)
    {
    }
    //
    internal void Begin(float x, float y)
    {
      _startX = x;
      _startY = y;
      _cancelled = false;
    }
    //
    internal DrawParameters ComputeFlingDirection(float x, float y)
    {
      // Deltas are converted to unscaled units. Speed is the delta squared minus 120, so moves of
      // about 11 units or less give no velocity on that axis, and a delta of 20 gives 280.
      // Right-to-left layout negates the horizontal velocity.
      DxScrollViewer viewer = (DxScrollViewer)Owner;
      float scale = viewer.Root.Scale;
      _velocityX = 0f;
      _velocityY = 0f;
      int axes = 0;
      int directionX = 0;
      int directionY = 0;
      if (viewer.HasHorizontalScroll)
      {
        axes |= 1;
        float deltaX = (x - _startX) / scale;
        float speedX = deltaX * deltaX - 120f;
        if (speedX > 0f)
        {
          directionX = deltaX < 0f ? -1 : 1;
          _velocityX = speedX * directionX;
          if (viewer.IsRightToLeft)
            _velocityX = -_velocityX;
        }
      }
      if (viewer.HasVerticalScroll)
      {
        axes |= 2;
        float deltaY = (y - _startY) / scale;
        float speedY = deltaY * deltaY - 120f;
        if (speedY > 0f)
        {
          directionY = deltaY < 0f ? -1 : 1;
          _velocityY = speedY * directionY;
        }
      }
      // With at most one moving axis, the result is that axis's direction. With none, the result
      // shows which axes can scroll: Horizontal, Vertical or Both, or None. Two moving axes give a
      // diagonal.
      if (directionX == 0 || directionY == 0)
      {
        if (directionY != 0)
        {
          if (directionY <= 0)
            return DrawParameters.Up;
          return DrawParameters.Down;
        }
        if (directionX != 0)
        {
          if (directionX <= 0)
            return DrawParameters.Left;
          return DrawParameters.Right;
        }
        switch (axes)
        {
          case 1:
            return DrawParameters.Horizontal;
          case 2:
            return DrawParameters.Vertical;
          case 3:
            return DrawParameters.Both;
          default:
            return DrawParameters.None;
        }
      }
      if (directionX < 0)
      {
        if (directionY >= 0)
          return DrawParameters.DownLeft;
        return DrawParameters.UpLeft;
      }
      if (directionY >= 0)
        return DrawParameters.DownRight;
      return DrawParameters.UpRight;
    }
    //
    internal override bool Step(long time)
    {
      if (_cancelled)
        return true;
      DxScrollViewer viewer = (DxScrollViewer)Owner;
      // Each Step integrates only the time since the previous Step, because StartTime moves
      // forward. A velocity of 280 over 1,000,000 time units moves 280 * 0.023, about 6.4 px, and
      // SetOffsets clamps the result.
      float elapsed = (float)(2.3e-08 * (time - StartTime));
      float horizontalOffset = _velocityX * elapsed + viewer.HorizontalOffset;
      float verticalOffset = _velocityY * elapsed + viewer.VerticalOffset;
      viewer.SetOffsets(horizontalOffset, verticalOffset);
      StartTime = time;
      return false;
    }
    //
    internal override void Cancel()
    {
      _cancelled = true;
    }
  }
  //
  internal class ViewerStyle : ContextItem
  {
    /// <summary>
    /// Enum member counts, computed once per type, that size the bitmap, color and effect tables.
    /// </summary>
    private static int _bitmapCount;
    private static int _colorCount;
    private static int _effectCount;
    private ContextItem.BitmapTable _bitmaps;
    private ContextItem.ColorTable _colors;
    private ContextItem.EffectTable _effects;
    //
    static ViewerStyle()
    {
      _bitmapCount = Enum.GetNames(typeof(StyleBitmap)).Length;
      _colorCount = Enum.GetNames(typeof(StyleColor)).Length;
      _effectCount = Enum.GetNames(typeof(StyleEffect)).Length;
    }
    //
    public ViewerStyle()
    {
      _bitmaps = new ContextItem.BitmapTable(this, _bitmapCount);
      _colors = new ContextItem.ColorTable(this, _colorCount);
      _effects = new ContextItem.EffectTable(this, _effectCount);
    }
    //
    public Bitmap this[StyleBitmap styleBitmap]
    {
      get
      {
        return _bitmaps[(int)styleBitmap];
      }
    }
    //
    public ColorF this[StyleColor styleColor]
    {
      get
      {
        return _colors[(int)styleColor];
      }
      set
      {
        _colors[(int)styleColor] = value;
      }
    }
    //
    public IImageEffect this[StyleEffect styleEffect]
    {
      get
      {
        return _effects[(int)styleEffect];
      }
    }
    //
    internal override ContextItem.BitmapTable GetBitmapTable()
    {
      return _bitmaps;
    }
    //
    internal override ContextItem.ColorTable GetColorTable()
    {
      return _colors;
    }
    //
    internal override ContextItem.EffectTable GetEffectTable()
    {
      return _effects;
    }
    //
    private void InitializeColors()
    {
      // Default pan glyph colors are mid-gray and white.
      ColorF foreground = ColorF.FromArgb(128, 128, 128);
      ColorF background = ColorF.White;
      this[StyleColor.PanSpotForeground] = foreground;
      this[StyleColor.PanSpotBackground] = background;
    }
    //
    protected override void Initialize()
    {
      InitializeColors();
      // Changing either glyph color or the glyph bitmap invalidates all three pan glyph effects so
      // that they are rebuilt by their loaders.
      _colors.SetInvalidation((int)StyleColor.PanSpotForeground, (ContextItem style) =>
        style.GetEffectTable().Invalidate(new int[] { (int)StyleEffect.PanSpot2D, (int)StyleEffect.PanSpotHorizontal, (int)StyleEffect.PanSpotVertical }));
      _colors.SetInvalidation((int)StyleColor.PanSpotBackground, (ContextItem style) =>
        style.GetEffectTable().Invalidate(new int[] { (int)StyleEffect.PanSpot2D, (int)StyleEffect.PanSpotHorizontal, (int)StyleEffect.PanSpotVertical }));
      _bitmaps.SetLoader((int)StyleBitmap.PanningSpot, (IGraphicsContext host, ContextItem style) =>
        host.LoadBitmap("Glyphs.PanningSpot.png", ContainerFormatGuids.Png));
      _bitmaps.SetInvalidation((int)StyleBitmap.PanningSpot, (ContextItem style) =>
        style.GetEffectTable().Invalidate(new int[] { (int)StyleEffect.PanSpot2D, (int)StyleEffect.PanSpotHorizontal, (int)StyleEffect.PanSpotVertical }));
      _effects.SetLoader((int)StyleEffect.PanSpot2D, (IGraphicsContext host, ContextItem style) =>
        ((ViewerStyle)style).CreateEffect(host, StyleEffect.PanSpot2D));
      _effects.SetLoader((int)StyleEffect.PanSpotHorizontal, (IGraphicsContext host, ContextItem style) =>
        ((ViewerStyle)style).CreateEffect(host, StyleEffect.PanSpotHorizontal));
      _effects.SetLoader((int)StyleEffect.PanSpotVertical, (IGraphicsContext host, ContextItem style) =>
        ((ViewerStyle)style).CreateEffect(host, StyleEffect.PanSpotVertical));
    }
    //
    private IImageEffect CreateEffect(IGraphicsContext host, StyleEffect styleEffect)
    {
      // The glyph bitmap holds three equal-width frames side by side. PanSpot2D uses the first,
      // PanSpotVertical the second, and PanSpotHorizontal the third. A 96 px wide bitmap gives
      // frames starting at X 0, 32 and 64.
      Bitmap bitmap = this[StyleBitmap.PanningSpot];
      Size2L pixelSize = bitmap.GetPixelSize();
      int width = pixelSize.Width / 3;
      int height = pixelSize.Height;
      RectL bounds = new RectL(0, 0, width, height);
      if (styleEffect == StyleEffect.PanSpotVertical)
        bounds.X += width;
      else if (styleEffect == StyleEffect.PanSpotHorizontal)
        bounds.X += width * 2;
      // The effect is created on the host device, reads the glyph bitmap as input, takes the frame
      // bounds and the two colors, and is returned as the drawable effect.
      ColorF foreground = this[StyleColor.PanSpotForeground];
      ColorF background = this[StyleColor.PanSpotBackground];
      Effect effect = Effect.RegisterAndCreateCustom<PanSpotEffectType>(host.Direct2DFactory, host.DeviceContext);
      effect.SetInput(0, bitmap, true);
      effect.SetValue(-2147483642, true);
      IColorEffect colorEffect = (IColorEffect)effect.CustomEffect;
      colorEffect.Bounds = bounds;
      colorEffect.TopLeftColor = foreground;
      colorEffect.TopRightColor = background;
      colorEffect.ApplyEffect(effect);
      return colorEffect;
    }
  }
  //
  internal enum StyleBitmap
  {
    PanningSpot = 0,
  }
  //
  internal enum StyleColor
  {
    PanSpotBackground = 0,
    PanSpotForeground = 1,
  }
  //
  internal enum StyleEffect
  {
    PanSpot2D = 0,
    PanSpotHorizontal = 1,
    PanSpotVertical = 2,
  }
}
