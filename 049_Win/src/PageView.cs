/*
 * Represents one page of a C1FlexViewerPane. It starts at the viewer's loading-page size, loads
 * the page from the document source when it is available, converts the page size to inches and
 * pushes that size into its PageRenderer layout, swapping width and height for 90-degree rotation.
 * Drawing paints the page, a loading message while the page is still missing (and requests it
 * asynchronously), or a red cross with the exception text when drawing throws. Hit testing undoes
 * the view rotation and converts inches back to document units. A cached bitmap is set, converted
 * and released under a lock shared by all instances.
 */
using System;
using C1.Util.DX;
using C1.Util.DX.Direct2D;
using C1.Util.DX.DirectWrite;
using C1.Win.Bitmap;
using C1.Win.BeldaTor;
using C1.Win.BeldaTor.Util;
using C1.Win.FlexViewer;
using System.Globalization;

#nullable disable
internal class PageView : IDisposable
{
  private int pageIndex;
  private C1FlexViewerPane viewer;
  private PageRenderer layout;
  private C1Page page;
  private C1Bitmap bitmap;
  private float pageHeight;
  private float pageWidth;

  /// <summary>
  /// The size comes from LoadingPageSize until TryLoadPage finds the page. Layout is still null
  /// here, so ApplyLayout has no effect until Layout is assigned.
  /// </summary>
  internal PageView(C1FlexViewerPane viewer, int pageIndex)
  {
    this.viewer = viewer;
    this.pageIndex = pageIndex;
    this.pageHeight = this.viewer.LoadingPageSize.Height;
    this.pageWidth = this.viewer.LoadingPageSize.Width;
    this.TryLoadPage();
  }

  /// <summary>
  /// Only the cached bitmap is released; the page and the layout are left untouched.
  /// </summary>
  public void Dispose() => this.ReleaseBitmap();

  internal C1Page LoadedPage => this.page;

  internal int PageIndex => this.pageIndex;

  internal float PageWidth => this.pageWidth;

  internal float PageHeight => this.pageHeight;

  internal PageRenderer Layout
  {
    get => this.layout;
    set => this.layout = value;
  }

  internal C1FlexViewerPane Viewer => this.viewer;

  /// <summary>
  /// Replaces the reference under the shared lock without disposing any previous bitmap.
  /// </summary>
  internal void SetBitmap(C1Bitmap bitmap)
  {
    lock (PageView.syncRoot)
      this.bitmap = bitmap;
  }

  /// <summary>
  /// Returns null when no bitmap is set. The conversion runs under the lock, so ReleaseBitmap
  /// cannot dispose the bitmap while it is being converted.
  /// </summary>
  internal Bitmap1 GetD2DBitmap(DeviceContext dc)
  {
    Bitmap1 bitmap1 = null;
    lock (PageView.syncRoot)
    {
      if (this.bitmap != null)
        bitmap1 = this.bitmap.ToD2DBitmap1(dc, BitmapOptions.None, Array.Empty<BaseTransform>());
    }
    return bitmap1;
  }

  internal void ReleaseBitmap()
  {
    lock (PageView.syncRoot)
    {
      // A repeated call finds null and returns without disposing twice.
      if (this.bitmap == null)
        return;
      this.bitmap.Dispose();
      this.bitmap = null;
    }
  }

  internal bool TryLoadPage()
  {
    // Returns true at once when the page is already loaded. It returns false while the source has
    // no loaded page yet, so a later call can retry.
    if (this.page != null)
      return true;
    this.page = this.viewer.DocumentSource.GetLoadedPage(this.pageIndex);
    if (this.page == null)
      return false;
    // In paginated mode, any page with a positive X offset marks the viewer as having wide pages.
    if (this.page.X > 0 && this.viewer.Paginated)
      this.viewer.HasWidePages = true;
    UnitTypeEnum measurementUnits = this.page.Document.MeasurementUnits;
    // FullHeight and FullWidth are in document units, and the view works in inches.
    this.pageHeight = (float) Unit.Convert(this.page.FullHeight, measurementUnits, UnitTypeEnum.Inch);
    this.pageWidth = (float) Unit.Convert(this.page.FullWidth, measurementUnits, UnitTypeEnum.Inch);
    // The first page loaded in paginated mode sets IsFitPending and rounds its width into
    // LoadingPageSize.Width; for example, 8.27 becomes 8. Every pending view without a page takes
    // that width and relayouts, so placeholders follow the real width. Height keeps the loading
    // value.
    if (!this.viewer.IsFitPending && this.viewer.Paginated)
    {
      this.viewer.IsFitPending = true;
      System.Drawing.Size loadingPageSize = this.viewer.LoadingPageSize;
      loadingPageSize.Width = (int) Math.Round((double) this.pageWidth);
      this.viewer.LoadingPageSize = loadingPageSize;
      foreach (PageView view in this.viewer.PendingItems)
      {
        if (view.page == null)
        {
          view.pageWidth = (float) loadingPageSize.Width;
          view.ApplyLayout();
        }
      }
    }
    // This view's own size is applied after the placeholders. The thumbnail grid is refreshed only
    // while it is showing.
    this.ApplyLayout();
    if (this.viewer.ThumbViewActive)
      this.viewer.ThumbGrid.Relayout();
    return true;
  }

  /// <summary>
  /// In paginated mode the size goes through the rotation-aware path. Otherwise it is copied
  /// straight to the layout, with no rotation and no call to layout.InvalidateArrange.
  /// </summary>
  internal void ApplyLayout()
  {
    if (this.viewer.Paginated)
      this.ApplyRotatedLayout();
    else
    {
      if (this.layout == null)
        return;
      this.layout.DesiredHeight = this.pageHeight;
      this.layout.DesiredWidth = this.pageWidth;
    }
  }

  internal void ApplyRotatedLayout()
  {
    PageRenderer layout = this.layout;
    if (layout == null)
      return;
    // A 90-degree turn either way swaps the sides: an 8.5 by 11 page gets desired width 11 and
    // height 8.5. No rotation and 180 keep them. Any other value leaves the size unchanged but
    // still invalidates arrangement.
    switch (this.viewer.EffectiveRotateView)
    {
      case FlexViewerRotateView.NoRotation:
      case FlexViewerRotateView.Rotation180:
        layout.DesiredHeight = this.pageHeight;
        layout.DesiredWidth = this.pageWidth;
        break;
      case FlexViewerRotateView.Rotation90Clockwise:
      case FlexViewerRotateView.Rotation90CounterClockwise:
        layout.DesiredHeight = this.pageWidth;
        layout.DesiredWidth = this.pageHeight;
        break;
    }
    layout.InvalidateArrange();
  }

  /// <summary>
  /// The point arrives in inches on the rotated page. It is mapped back to the unrotated page and
  /// then to document units before the page's own hit test.
  /// </summary>
  internal HitTestInfo HitTest(double x, double y)
  {
    HitTestInfo hitTestInfo = new HitTestInfo();
    bool flag = false;
    if (this.page != null)
    {
      switch (this.viewer.EffectiveRotateView)
      {
        case FlexViewerRotateView.Rotation90Clockwise:
          // Clockwise maps to (y, pageHeight - x). With pageHeight 11, the point (2, 3) becomes
          // (3, 9).
          double num = y;
          y = (double) this.pageHeight - x;
          x = num;
          break;
        case FlexViewerRotateView.Rotation90CounterClockwise:
          // Counterclockwise maps to (pageWidth - y, x). With pageWidth 8.5, the point (2, 3)
          // becomes (5.5, 2).
          double width = (double) this.pageWidth;
          double oldY = y;
          y = x;
          x = width - oldY;
          break;
        case FlexViewerRotateView.Rotation180:
          // A 180-degree turn mirrors both axes against the page width and height.
          x = (double) this.pageWidth - x;
          y = (double) this.pageHeight - y;
          break;
      }
      UnitTypeEnum measurementUnits = this.page.Document.MeasurementUnits;
      if (measurementUnits != UnitTypeEnum.Inch)
      {
        x = Unit.Convert(x, UnitTypeEnum.Inch, measurementUnits);
        y = Unit.Convert(y, UnitTypeEnum.Inch, measurementUnits);
      }
      try
      {
        hitTestInfo = this.page.HitTest(this.viewer.DxGraphics, new C1.Win.Interop.Point(x, y));
        flag = true;
      }
      catch (Exception ex)
      {
        // The error is reported and not rethrown, so the bounds fallback below decides the result.
        this.viewer.OnOperationError(new OperationErrorEventArgs(this.viewer, ex, FlexViewerErrorOperation.Unexpected));
      }
    }
    if (!flag)
    {
      // Used when no page is loaded or the hit test threw. Both edges are inclusive.
      if (x >= 0.0 && x <= (double) this.pageWidth && y >= 0.0 && y <= (double) this.pageHeight)
        hitTestInfo.PageArea = PageArea.PageBody;
      else
        hitTestInfo.PageArea = PageArea.None;
    }
    return hitTestInfo;
  }

  internal void Draw(DeviceContext dc)
  {
    C1DXGraphics graphics = this.viewer.Graphics;
    // In SSRS paginated mode, the page fill colour is set before the context is initialised.
    if (this.viewer.SsrsMode && this.viewer.Paginated)
      graphics.FillColor = new ColorF(this.viewer.PageFillColor);
    graphics.InitContext(dc);
    try
    {
      this.page.Draw((C1Graphics) graphics, new C1.Win.Interop.Point(), new System.Nullable<C1.Win.Interop.Rect>(), (IC1HighlightingManager) this.viewer, DrawAttrs.Default);
    }
    catch
    {
      // A null page or any drawing failure lands here: the context is cleared to white and a red
      // cross is drawn corner to corner over the page size.
      dc.Clear(new System.Nullable<ColorF>(ColorF.White));
      SolidColorBrush brush = dc.CreateSolidColorBrush(ColorF.Red, new BrushProperties?());
      Point2F point1 = new Point2F(0.0f, 0.0f);
      Point2F point2 = new Point2F(this.pageWidth, this.pageHeight);
      dc.DrawLine(point1, point2, (Brush) brush);
      point1 = new Point2F(this.pageWidth, 0.0f);
      point2 = new Point2F(0.0f, this.pageHeight);
      dc.DrawLine(point1, point2, (Brush) brush);
      brush.Dispose();
    }
    // Runs after both success and failure, since the catch swallows every exception.
    graphics.CleanUpContext();
  }

  internal void DrawAt(bool gdiCompatible, DeviceContext dc, IGraphicsContext context, ref C1.Util.DX.RectF bounds, float x, float y)
  {
    // While the page is missing, it is requested asynchronously. The loading text is drawn only
    // when the loading fore colour has a non-zero alpha.
    if (this.page == null)
    {
      this.viewer.DocumentSource.GetPageAsync(this.pageIndex);
      if (this.viewer.LoadingPageForeColor.A != (byte) 0)
      {
        _ = ((IGraphicsContext) this.viewer).Cache;
        TextLayout1 textLayout = this.CreateLoadingLayout();
        ((TextFormat) textLayout).SetReadingDirection(this.layout.IsRightToLeft ? C1.Util.DX.DirectWrite.ReadingDirection.RightToLeft : C1.Util.DX.DirectWrite.ReadingDirection.LeftToRight);
        SolidColorBrush solidColorBrush = context.DefaultBrush;
        ColorF colorF = new ColorF(this.viewer.LoadingPageForeColor);
        solidColorBrush.SetColor(colorF);
        // The text box starts 5% of the page width right of x and is 90% wide, so it is centred.
        // For pageWidth 8.5, the offset is 0.425 and the box is 7.65 wide.
        dc.DrawTextLayout(new Point2F(this.pageWidth * 0.05f + x, y), textLayout, solidColorBrush, DrawTextOptions.None);
        textLayout.Dispose();
      }
    }
    else
    {
      C1DXGraphics c1Dxgraphics = this.viewer.DxGraphics;
      // The GDI-compatible flag is saved and restored after drawing, so forcing it for one draw
      // does not carry over to later draws.
      bool gdiCompatibleContext = c1Dxgraphics.GdiCompatibleContext;
      if (gdiCompatible)
        c1Dxgraphics.GdiCompatibleContext = true;
      else if (this.viewer.SsrsMode && this.viewer.Paginated)
        c1Dxgraphics.FillColor = new ColorF(this.viewer.PageFillColor);
      c1Dxgraphics.InitContext(dc);
      try
      {
        // The page is drawn with its top-left at (x, y), clipped to bounds.
        this.page.Draw((C1Graphics) c1Dxgraphics, new C1.Win.Interop.Point((double) x, (double) y), new System.Nullable<C1.Win.Interop.Rect>(bounds.ToRect()), (IC1HighlightingManager) this.viewer, DrawAttrs.Default);
      }
      catch (Exception ex)
      {
        // On failure, bounds are filled white, a red cross spans the page at (x, y), and the
        // exception text is written in black, all with the context's default brush.
        SolidColorBrush brush = context.DefaultBrush;
        brush.SetColor(ColorF.White);
        ((RenderTarget) dc).FillRectangle(bounds, (Brush) brush);
        brush.SetColor(ColorF.Red);
        Point2F point1 = new Point2F(x, y);
        Point2F point2 = new Point2F(x + this.pageWidth, y + this.pageHeight);
        ((RenderTarget) dc).DrawLine(point1, point2, (Brush) brush);
        point1 = new Point2F(x + this.pageWidth, y);
        point2 = new Point2F(x, y + this.pageHeight);
        ((RenderTarget) dc).DrawLine(point1, point2, (Brush) brush);
        brush.SetColor(ColorF.Black);
        TextLayout1 errorLayout = this.CreateErrorLayout(ex);
        dc.DrawTextLayout(new Point2F(this.pageWidth * 0.05f + x, y), errorLayout, brush, DrawTextOptions.None);
        errorLayout.Dispose();
      }
      c1Dxgraphics.CleanUpContext();
      c1Dxgraphics.GdiCompatibleContext = gdiCompatibleContext;
    }
  }

  /// <summary>
  /// Lays out the exception's full text, centred both ways in a box 90% of the page width and the
  /// full page height, using the loading-page font and the view's reading direction.
  /// </summary>
  private TextLayout1 CreateErrorLayout(Exception error)
  {
    System.Drawing.Font font = this.viewer.ResolveLoadingPageFont();
    C1.Util.DX.DirectWrite.Factory1 factory = ((IGraphicsContext) this.viewer).TextFactory;
    CultureInfo currentUiCulture = CultureInfo.CurrentUICulture;
    // Points are scaled by DisplayScale.Dpi / 72. For example, 12 pt at a scale of 96 gives 16.
    TextFormat textFormat = ((C1.Util.DX.DirectWrite.Factory) factory).CreateTextFormat(font.FontFamily.Name, (C1.Util.DX.DirectWrite.FontCollection) null, font.Bold ? C1.Util.DX.DirectWrite.FontWeight.Bold : C1.Util.DX.DirectWrite.FontWeight.Regular, font.Italic ? C1.Util.DX.DirectWrite.FontStyle.Italic : C1.Util.DX.DirectWrite.FontStyle.Normal, C1.Util.DX.DirectWrite.FontStretch.Normal, font.SizeInPoints * DisplayScale.Dpi / 72f, currentUiCulture.Name);
    TextLayout1 textLayout = TextLayout1.Create((C1.Util.DX.DirectWrite.Factory) factory, error.ToString(), textFormat, this.pageWidth * 0.9f, this.pageHeight);
    textFormat.Dispose();
    ((C1.Util.DX.DirectWrite.TextFormat) textLayout).SetTextAlignment(C1.Util.DX.DirectWrite.TextAlignment.Center);
    ((C1.Util.DX.DirectWrite.TextFormat) textLayout).SetParagraphAlignment(C1.Util.DX.DirectWrite.ParagraphAlignment.Center);
    ((C1.Util.DX.DirectWrite.TextFormat) textLayout).SetReadingDirection(this.layout.IsRightToLeft ? C1.Util.DX.DirectWrite.ReadingDirection.RightToLeft : C1.Util.DX.DirectWrite.ReadingDirection.LeftToRight);
    return textLayout;
  }

  private TextLayout1 CreateLoadingLayout()
  {
    System.Drawing.Font font = this.viewer.ResolveLoadingPageFont();
    C1.Util.DX.DirectWrite.Factory1 factory = ((IGraphicsContext) this.viewer).TextFactory;
    CultureInfo currentUiCulture = CultureInfo.CurrentUICulture;
    TextFormat textFormat = ((C1.Util.DX.DirectWrite.Factory) factory).CreateTextFormat(font.FontFamily.Name, (C1.Util.DX.DirectWrite.FontCollection) null, font.Bold ? C1.Util.DX.DirectWrite.FontWeight.Bold : C1.Util.DX.DirectWrite.FontWeight.Regular, font.Italic ? C1.Util.DX.DirectWrite.FontStyle.Italic : C1.Util.DX.DirectWrite.FontStyle.Normal, C1.Util.DX.DirectWrite.FontStretch.Normal, font.SizeInPoints * DisplayScale.Dpi / 72f, currentUiCulture.Name);
    // The page number shown is 1-based, so index 0 fills the format's first argument with 1,
    // formatted for the current UI culture.
    string str = string.Format((IFormatProvider) currentUiCulture, this.viewer.MiscStrings.PageLoadingFmt, (object) (this.pageIndex + 1));
    TextLayout1 textLayout = TextLayout1.Create((C1.Util.DX.DirectWrite.Factory) factory, str, textFormat, this.pageWidth * 0.9f, this.pageHeight);
    textFormat.Dispose();
    ((TextFormat) textLayout).SetTextAlignment(C1.Util.DX.DirectWrite.TextAlignment.Center);
    ((TextFormat) textLayout).SetParagraphAlignment(C1.Util.DX.DirectWrite.ParagraphAlignment.Center);
    // Reading direction is left to the caller, which sets it from the layout.
    return textLayout;
  }

  /// <summary>
  /// A single lock for every PageView, so bitmap access on any view is serialised with all the
  /// others.
  /// </summary>
  private static object syncRoot = new object();
}
