/*
 * Prints a map viewer through a WinForms PrintDocument, a preview bitmap or a template printer,
 * drawing onto a GDI+ Graphics page. Print sets up the printer, the viewer and a renderer
 * template. drawMap then handles each page: it picks the canvas, corrects the origin, raises the
 * page events, and either lets a PrintPageEvent handler draw or lays out a template or standard
 * page. Maps are rendered tile by tile into bitmaps by drawMapTiled2D and DrawTile, or by the 3D
 * viewer, while this class acts as the viewer's parent so that canvas size and PPI come from the
 * page. Temporary changes to viewers, controls and the canvas are undone in finally blocks.
 */
using System;
using System.IO;
using System.Reflection;
using System.Diagnostics.CodeAnalysis;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;

using LorlaRel.RTL;
using LorlaRel.RENNORIX;
using LorlaRel.RENNORIX.WinForms;
using static LorlaRel.RTL.__Global;

namespace LorlaRel.RENNORIX.WinForms
{
  public class DRAROVEL_PrintManager : DRAROVEL_PrintManagerAbstract, IGIS_ViewerParent
  {
    #region Fields

    /// <summary>
    /// Viewer being printed. Print sets it for the length of a job and clears it afterwards, and
    /// while it is non-null a nested Print call returns at once.
    /// </summary>
    internal IGIS_Viewer           FWindow ;
    /// <summary>
    /// Renderer created by Print. Each page and each graphic draws with a fresh renderer made from
    /// it through CreateInstance.
    /// </summary>
    internal Object                FRendererTemplate ;
    /// <summary>
    /// Scale carried into and out of a job: Print copies the caller's value in and hands the final
    /// value back through its ref parameter.
    /// </summary>
    internal double                CurrentScale ;
    /// <summary>
    /// Renderer for the page being drawn. It exists only between its creation and release in
    /// drawMap, and DrawTile and ControlDrawTexture depend on it being set.
    /// </summary>
    internal DRAROVEL_RendererAbstract FRenderer ;
    /// <summary>
    /// Printer of the current job; null outside Print.
    /// </summary>
    internal DRAROVEL_Printer          FTGISPrinter ;
    /// <summary>
    /// Graphics target of the current page, taken from the print event or from a preview bitmap,
    /// and shared by every draw_ member.
    /// </summary>
    internal Graphics              FCanvas ;
    /// <summary>
    /// Resolution of the current page, copied from the printer's PpiX at the start of each page and
    /// reported to the viewer as its PPI.
    /// </summary>
    internal int                   FPPI ;
    /// <summary>
    /// While true, ControlCanvasWidth and ControlCanvasHeight report FCanvasSize instead of the
    /// printer's print area.
    /// </summary>
    internal bool                  FCustomSize ;
    /// <summary>
    /// Canvas size in pixels reported while FCustomSize is true; X is the width and Y the height.
    /// </summary>
    internal Point                 FCanvasSize ;
    /// <summary>
    /// True only while the PrintPageEvent handler runs; outside that, the public DrawMap,
    /// DrawControl and DrawGraphic members return without drawing.
    /// </summary>
    internal bool                  FInPrint ;
    /// <summary>
    /// Backing fields of the public event properties; doDestroy clears them all.
    /// </summary>
    internal DRAROVEL_PrintEvent       FBeforePrintEvent ;
    internal DRAROVEL_PrintEvent       FAfterPrintEvent ;
    internal DRAROVEL_PrintPageEvent   FPrintPageEvent ;
    internal DRAROVEL_PrintPageEvent   FBeforePrintPageEvent ;
    internal DRAROVEL_PrintPageEvent   FAfterPrintPageEvent ;
    internal DRAROVEL_PrintMapEvent    FBeforePrintMapEvent ;
    internal DRAROVEL_PrintMapEvent    FAfterPrintMapEvent ;

    #endregion Fields

    #region Helper structures

    /// <summary>
    /// Bundle passed by ref to drawGraphicBitmap: the target size, the graphic or symbol to draw,
    /// the saved canvas modes and the destination rectangle.
    /// </summary>
    internal struct GraphicParams
    {
      public DRAROVEL_PrintManager    owner ;
      public int                  w ;
      public int                  h ;
      public DRAROVEL_TemplateGraphic _graphic ;
      public DRAROVEL_SymbolAbstract  sym ;
      public InterpolationMode    im ;
      public PixelOffsetMode      pom ;
      public Rectangle            _rect ;
    }

    /// <summary>
    /// State passed to printStandardPage: the viewer extent captured before printing, and the
    /// extent actually shown, which draw_map fills in.
    /// </summary>
    internal struct PageParams
    {
      public DRAROVEL_PrintManager owner ;
      public DRAROVEL_Extent       old_extent ;
      public DRAROVEL_Extent       rextent ;
    }

    /// <summary>
    /// The viewer whose layers lose their Basemap flag during printing, and the flags to put back
    /// afterwards.
    /// </summary>
    internal struct MapParams
    {
      public IGIS_Viewer _viewer ;
      public bool[]      basemap_store ;
    }

    /// <summary>
    /// Per-map settings shared by all tiles: whether to fill the background, the viewer, and the
    /// two label-on-top metadata switches.
    /// </summary>
    internal struct TileParams
    {
      public bool              _background ;
      public IGIS_Viewer       _viewer ;
      public DRAROVEL_PrintManager owner ;
      public bool              metPaintLabelsOnTop ;
      public bool              metPaintTopmostLabelsOnTop ;
    }

    #endregion Helper structures

    #region Unit private finctions

     /// <summary>
     /// Create GDI+ Font from DRAROVEL_Font.
     /// </summary>
     /// <param name="_font">
     /// DRAROVEL_Font object
     /// </param>
     private Font fontFromFontClass( DRAROVEL_Font _font )
     {
       // The size is taken in points, matching DRAROVEL_Font.
       Font font = new Font( _font.Name, (float)_font.Size,
                             WinFormsFontStyle( _font.Style ),
                             GraphicsUnit.Point ) ;
       return font ;
     }

     /// <summary>
     /// Free an object and clear the reference.
     /// </summary>
     /// <param name="_obj">
     /// object to be freed
     /// </param>
     private static void freeObject<T>( ref T _obj ) where T : class
     {
       // FreeObject works on an Object reference, so the typed reference goes through a local and
       // the result is cast back into it.
       Object obj = _obj ;
       FreeObject( ref obj ) ;
       _obj = (T)obj ;
     }
    #endregion Unit private finctions

    #region Unit private class functions

    /// <summary>
    /// Renders a printable control into an off-screen bitmap the size of _rect and copies that
    /// bitmap onto the canvas at _rect.
    /// </summary>
    private void drawControlBitmap( Rectangle             _rect,
                                    IGIS_PrintableControl _control )
    {
      DRAROVEL_Bitmap  bmp = new DRAROVEL_Bitmap( _rect.Width, _rect.Height ) ;
      Graphics     gr ;
      MemoryStream stream ;
      Bitmap       img ;

      try {
        ( bmp.NativeBitmap as Bitmap ).SetResolution( FPPI, FPPI ) ;
        gr = Graphics.FromImage( bmp.NativeBitmap as Bitmap ) ;
        // Starting from a fully transparent bitmap lets the page show through wherever the control
        // does not paint.
        gr.Clear( Color.Transparent ) ;
        gr.Dispose() ;

        _control.PrintBmp( bmp ) ;

        // The control's bitmap is encoded as PNG in memory and decoded into a new Bitmap, and the
        // decoded copy is what gets drawn on the page.
        stream = new MemoryStream() ;
        ( bmp.NativeBitmap as Bitmap ).Save( stream, ImageFormat.Png ) ;
        img = new Bitmap( stream ) ;
        try {
          InterpolationMode m1 = FCanvas.InterpolationMode ;
          // Nearest-neighbour interpolation with a half-pixel offset keeps pixels from being
          // blended as the image is placed. Both modes are restored in the finally, so later
          // drawing on the shared canvas is unaffected.
          FCanvas.InterpolationMode = InterpolationMode.NearestNeighbor ;
          PixelOffsetMode   m2 = FCanvas.PixelOffsetMode ;
          FCanvas.PixelOffsetMode = PixelOffsetMode.Half ;
          try {
            FCanvas.DrawImage( img, _rect ) ;
          }
          finally {
            FCanvas.PixelOffsetMode = m2 ;
            FCanvas.InterpolationMode = m1 ;
          }
        }
        finally {
          freeObject( ref img ) ;
          freeObject( ref stream ) ;
        }
      }
      finally {
        freeObject( ref bmp ) ;
      }
    }

    /// <summary>
    /// PrintPage handler for one page. It is also called directly for templates and printer-less
    /// previews, with event arguments that carry no Graphics. It saves the viewer's extent and
    /// paint state, sets up FCanvas, raises the page events, draws the page, decides HasMorePages,
    /// and restores everything in the finally.
    /// </summary>
    private void drawMap( Object _sender, PrintPageEventArgs _e )
    {
      PageParams              prm = new PageParams() ;
      Object                  paint_state = null ;
      bool                    incremental = false ;
      GraphicsUnit            page_unit = default( GraphicsUnit ) ;
      Matrix                  transform = null ;
      Region                  old_clip = null ;
      Region                  new_clip = null ;
      double                  dx = 0 ;
      double                  dy = 0 ;
      int                     page_number ;
      bool                    printed ;
      bool                    last_page ;
      DRAROVEL_PrintPageEventArgs args ;

      prm.owner = this ;

      if ( FWindow != null ) {
        // old_extent is the part of the full extent that is currently visible; the standard page
        // prints this area.
        prm.old_extent = LorlaRel.RENNORIX.__Global.GisCommonExtent( FWindow.Extent, FWindow.VisibleExtent ) ;
        paint_state = FWindow.StorePaintState() ;
        incremental = FWindow.IncrementalPaint ;
        // Incremental painting is turned off for the page, and the previous setting is put back at
        // the end.
        FWindow.IncrementalPaint = false ;
      }

      // The event's page unit and transform are saved because the code below changes both on the
      // shared Graphics.
      if ( _e.Graphics != null ) {
        page_unit = _e.Graphics.PageUnit ;
        transform = _e.Graphics.Transform ;
      }

      // The page number is read before BeginDoc and written back after it, so the current number
      // carries through whatever BeginDoc does to it.
      page_number = FTGISPrinter.PageNumber ;
      FTGISPrinter.BeginDoc() ;
      FTGISPrinter.PageNumber = page_number ;

      // A preview draws into its own bitmap through a Graphics created here and freed at the end.
      // A real printer draws on the event's Graphics, which the print document owns, so the
      // reference is only dropped.
      if ( FTGISPrinter is DRAROVEL_PrinterPreview ) {
        FCanvas = Graphics.FromImage( ( FTGISPrinter as DRAROVEL_PrinterPreview ).Bitmap ) ;
      }
      else {
        FCanvas = _e.Graphics ;
        FTGISPrinter.SetPrinter( FCanvas ) ;
      }
      // The horizontal resolution serves for both axes wherever FPPI is used.
      FPPI = FTGISPrinter.PpiX ;

      try {
        // When a real printer uses display units with the origin at the margins and the visible
        // clip begins at a negative offset, the origin is shifted. MarginBounds and HardMargin are
        // in hundredths of an inch, so multiplying by Dpi/100 gives pixels. For example, a margin
        // of 100, a hard margin of 25 and 600 dpi give 450, and a clip X of -150 leaves dx = 300.
        if ( !( FTGISPrinter is DRAROVEL_PrinterPreview ) &&
             ( FCanvas.PageUnit == GraphicsUnit.Display ) &&
             FTGISPrinter.Printer.OriginAtMargins
           ) {
          if ( FCanvas.VisibleClipBounds.X < 0 )
            dx = ( _e.MarginBounds.X - _e.PageSettings.HardMarginX ) * FCanvas.DpiX / 100f
                 + FCanvas.VisibleClipBounds.X ;
          if ( FCanvas.VisibleClipBounds.Y < 0 )
            dy = ( _e.MarginBounds.Y - _e.PageSettings.HardMarginY ) * FCanvas.DpiY / 100f
                 + FCanvas.VisibleClipBounds.Y ;
        }

        // All page drawing from here on uses pixel coordinates.
        FCanvas.PageUnit = GraphicsUnit.Pixel ;

        // With a shifted origin, the clip is reset to the print area in the new coordinates, and
        // the old clip is kept so it can be restored.
        if ( ( dx != 0 ) || ( dy != 0 ) ) {
          FCanvas.TranslateTransform( (float)dx, (float)dy ) ;
          old_clip = FCanvas.Clip ;
          FCanvas.Clip = new Region( new Rectangle( 0, 0,
                                                    FTGISPrinter.PrintArea.Width,
                                                    FTGISPrinter.PrintArea.Height ) ) ;
          new_clip = FCanvas.Clip ;
        }

        // last_page starts true. Each page event can change it through args.LastPage, and the last
        // value decides whether another page follows.
        printed   = false ;
        last_page = true ;

        // The value of LastPage is read back in the finally even if the handler throws.
        if ( FBeforePrintPageEvent != null ) {
          args = new DRAROVEL_PrintPageEventArgs( this, FCanvas, last_page ) ;
          try {
            FBeforePrintPageEvent( this, args ) ;
          }
          finally {
            last_page = args.LastPage ;
            freeObject( ref args ) ;
          }
        }

        // A PrintPageEvent handler takes over drawing of the whole page. The public Draw members
        // work only while FInPrint is true during this call.
        if ( FPrintPageEvent != null ) {
          printed = true ;
          // Each page gets a fresh renderer from the template, freed once the page is drawn.
          FRenderer = ( FRendererTemplate as DRAROVEL_RendererAbstract ).CreateInstance() ;
          try {
            args = new DRAROVEL_PrintPageEventArgs( this, FCanvas, last_page ) ;
            try {
              FInPrint = true ;
              FPrintPageEvent( this, args ) ;
            }
            finally {
              FInPrint = false ;
              last_page = args.LastPage ;
              freeObject( ref args ) ;
            }
          }
          finally {
            freeObject( ref FRenderer ) ;
          }
        }

        // Without a handler, the page is drawn automatically: through the template when FTemplate
        // is set, otherwise as a title, subtitle, footer and map layout.
        if ( !printed ) {
          FRenderer = ( FRendererTemplate as DRAROVEL_RendererAbstract ).CreateInstance() ;
          try {
            if ( FTemplate != null )
              processTemplatePrinting( FPPI, FTGISPrinter.PrintArea,
                                       FTGISPrinter.PageWidth, FTGISPrinter.PageHeight ) ;
            else
              printStandardPage( ref prm ) ;
          }
          finally {
            freeObject( ref FRenderer ) ;
          }
        }

        // AfterPrintPageEvent runs whether or not anything was printed, and it has the last say on
        // LastPage.
        if ( FAfterPrintPageEvent != null ) {
          args = new DRAROVEL_PrintPageEventArgs( this, FCanvas, last_page ) ;
          try {
            FAfterPrintPageEvent( this, args ) ;
          }
          finally {
            last_page = args.LastPage ;
            freeObject( ref args ) ;
          }
        }

        // A virtual printer never asks for more pages; on its last page its PageNumber is set to
        // 9999. A real printer that was not aborted starts a new page and continues while
        // last_page is false.
        _e.HasMorePages = false ;
        if ( FTGISPrinter.VirtualPrinter ) {
          if ( last_page )
            FTGISPrinter.PageNumber = 9999 ;
        }
        else if ( !FTGISPrinter.Aborted ) {
          FTGISPrinter.NewPage() ;
          _e.HasMorePages = !last_page ;
        }
      }
      finally {
        // EndDoc is skipped when the job was aborted.
        if ( !FTGISPrinter.Aborted )
          FTGISPrinter.EndDoc() ;

        // Only the Graphics created for the preview bitmap is freed; the event's Graphics belongs
        // to the print document.
        if ( FTGISPrinter is DRAROVEL_PrinterPreview )
          freeObject( ref FCanvas ) ;
        else
          FCanvas = null ;

        // The temporary clip region is freed and the original clip put back before the transform
        // and page unit are restored.
        if ( new_clip != null ) {
          freeObject( ref new_clip ) ;
          _e.Graphics.Clip = old_clip ;
        }

        if ( _e.Graphics != null ) {
          _e.Graphics.Transform = transform ;
          _e.Graphics.PageUnit = page_unit ;
        }

        // The viewer's paint state and incremental flag are restored last, after all drawing for
        // the page is finished.
        if ( FWindow != null ) {
          Object state = paint_state ;
          FWindow.RestorePaintState( ref state ) ;
          FWindow.IncrementalPaint = incremental ;
        }
      }
    }

    /// <summary>
    /// Lays out the default page: a centred title band at the top, a subtitle band below it, a
    /// footer band at the bottom, and the map in the space between. Each band is 110% of the
    /// measured text height, so text 80 pixels high gives a band of 88 with the text centred in it.
    /// With a 4000x3000 print area and bands of 88, 55 and 44, the map gets the rectangle (0, 143,
    /// 4000, 2813).
    /// </summary>
    private static void printStandardPage( ref PageParams _param )
    {
      Point     size ;
      Font      font ;
      int       top = 0 ;
      int       height ;
      int       x, y ;
      Rectangle rct ;
      Rectangle map_rect ;

      // title
      if ( !IsStringEmpty( _param.owner.Title ) ) {
        font = _param.owner.fontFromFontClass( _param.owner.TitleFont ) ;
        try {
          size   = measureText( ref _param, _param.owner.Title, font ) ;
          height = size.Y * 110 / 100 ;
          rct    = new Rectangle( 0, top, _param.owner.FTGISPrinter.PrintArea.Width, height ) ;
          // x and y centre the text box inside the band; text wider than the print area gives a
          // negative x.
          x      = rct.Left + ( rct.Right - rct.Left - size.X ) / 2 ;
          y      = rct.Top + ( rct.Bottom - rct.Top - size.Y ) / 2 ;
          rct    = new Rectangle( x, y, size.X, size.Y ) ;
          printText( ref _param, _param.owner.Title, font,
                     WinFormsColor( _param.owner.TitleFont.Color ), rct ) ;
        }
        finally {
          freeObject( ref font ) ;
        }
      }
      else
        height = 0 ;
      top += height ;

      // subtitle
      if ( !IsStringEmpty( _param.owner.Subtitle ) ) {
        // The subtitle band starts where the title band ended, and it is measured and centred the
        // same way.
        font = _param.owner.fontFromFontClass( _param.owner.SubtitleFont ) ;
        try {
          size   = measureText( ref _param, _param.owner.Subtitle, font ) ;
          height = size.Y * 110 / 100 ;
          rct    = new Rectangle( 0, top, _param.owner.FTGISPrinter.PrintArea.Width, height ) ;
          x      = rct.Left + ( rct.Right - rct.Left - size.X ) / 2 ;
          y      = rct.Top + ( rct.Bottom - rct.Top - size.Y ) / 2 ;
          rct    = new Rectangle( x, y, size.X, size.Y ) ;
          printText( ref _param, _param.owner.Subtitle, font,
                     WinFormsColor( _param.owner.SubtitleFont.Color ), rct ) ;
        }
        finally {
          freeObject( ref font ) ;
        }
      }
      else
        height = 0 ;
      top += height ;

      // footer
      if ( !IsStringEmpty( _param.owner.Footer ) ) {
        font = _param.owner.fontFromFontClass( _param.owner.FooterFont ) ;
        try {
          size   = measureText( ref _param, _param.owner.Footer, font ) ;
          height = size.Y * 110 / 100 ;
          // The footer band is anchored to the bottom of the print area, so it does not move top.
          rct    = new Rectangle( 0, _param.owner.FTGISPrinter.PrintArea.Height - height,
                                  _param.owner.FTGISPrinter.PrintArea.Width, height ) ;
          x      = rct.Left + ( rct.Right - rct.Left - size.X ) / 2 ;
          y      = rct.Top + ( rct.Bottom - rct.Top - size.Y ) / 2 ;
          rct    = new Rectangle( x, y, size.X, size.Y ) ;
          printText( ref _param, _param.owner.Footer, font,
                     WinFormsColor( _param.owner.FooterFont.Color ), rct ) ;
        }
        finally {
          freeObject( ref font ) ;
        }
      }
      else
        height = 0 ;

      // map
      map_rect = new Rectangle( 0, top,
                                _param.owner.FTGISPrinter.PrintArea.Width,
                                _param.owner.FTGISPrinter.PrintArea.Height - height - top ) ;
      // At this point height still holds the footer band, or 0 without a footer. The map is
      // printed over the captured visible extent with a background; it uses and updates
      // CurrentScale and fills rextent with the extent actually shown.
      _param.owner.draw_map( map_rect, _param.owner.FWindow, _param.old_extent, true,
                             ref _param.owner.CurrentScale, ref _param.rextent, true ) ;
    }

    /// <summary>
    /// Measures text on the current canvas with the typographic format, counting trailing spaces
    /// and limiting the width to 10000. Width and height are rounded to whole pixels. Any failure
    /// returns (0, 0), which gives the band no height.
    /// </summary>
    private static Point measureText( ref PageParams _param, String _text, Font _font )
    {
      StringFormat fmt ;
      SizeF        sz ;
      Point        r = new Point() ;

      try {
        fmt = new StringFormat( StringFormat.GenericTypographic ) ;
        try {
          fmt.FormatFlags = fmt.FormatFlags | StringFormatFlags.MeasureTrailingSpaces ;
          sz = _param.owner.FCanvas.MeasureString( _text, _font, 10000, fmt ) ;
        }
        finally {
          freeObject( ref fmt ) ;
        }
        r.X = (int)RoundS( sz.Width ) ;
        r.Y = (int)RoundS( sz.Height ) ;
      }
      catch ( Exception ) {
        r.X = 0 ;
        r.Y = 0 ;
      }
      return r ;
    }

    /// <summary>
    /// Draws the text in a solid colour with its top-left at the rectangle's corner; the
    /// rectangle's size plays no part.
    /// </summary>
    private static void printText( ref PageParams _param,
                                   String         _text,
                                   Font           _font,
                                   Color          _color,
                                   Rectangle      _rect )
    {
      Brush brush = new SolidBrush( _color ) ;
      try {
        _param.owner.FCanvas.DrawString( _text, _font, brush, (float)_rect.Left, (float)_rect.Top ) ;
      }
      finally {
        freeObject( ref brush ) ;
      }
    }

    /// <summary>
    /// Records each layer's Basemap flag in basemap_store, which is resized to the layer count, and
    /// clears the flag on the layers that had it. A null viewer leaves the array untouched.
    /// </summary>
    private static void storeBasemap( ref MapParams _param )
    {
      if ( _param._viewer == null )
        return ;

      // Every layer's Basemap flag is recorded and then cleared for the duration of the print.
      // Items are expected to be DRAROVEL_Layer.
      Array.Resize( ref _param.basemap_store, _param._viewer.Items.Count ) ;
      for ( int i = 0 ; i < _param._viewer.Items.Count ; i++ ) {
        _param.basemap_store[i] = ( _param._viewer.Items[i] as DRAROVEL_Layer ).Basemap ;
        if ( _param.basemap_store[i] )
          ( _param._viewer.Items[i] as DRAROVEL_Layer ).Basemap = false ;
      }
    }

    /// <summary>
    /// Sets Basemap back to true on each layer recorded as true. basemap_store is read by position,
    /// so the layer list must keep the same count and order it had when storeBasemap ran.
    /// </summary>
    private static void restoreBasemap( ref MapParams _param )
    {
      if ( _param._viewer == null )
        return ;

      for ( int i = 0 ; i < _param._viewer.Items.Count ; i++ ) {
        if ( _param.basemap_store[i] )
          ( _param._viewer.Items[i] as DRAROVEL_Layer ).Basemap = _param.basemap_store[i] ;
      }
    }

    /// <summary>
    /// Renders a template graphic or a prepared symbol into a transparent bitmap of w by h at the
    /// page PPI, using a renderer made from the template, then copies it onto the canvas at _rect.
    /// The image reaches the canvas only when something was drawn.
    /// </summary>
    private static void drawGraphicBitmap( ref GraphicParams _param )
    {
      bool                  drawn = false ;
      DRAROVEL_RendererContext  ctx   = new DRAROVEL_RendererContext() ;
      DRAROVEL_RendererAbstract rnd ;
      DRAROVEL_Bitmap           bmp   = null ;
      double                ratio ;

      try {
        rnd = ( _param.owner.FRendererTemplate as DRAROVEL_RendererAbstract ).CreateInstance() ;
        bmp = new DRAROVEL_Bitmap( _param.w, _param.h ) ;
        ( bmp.NativeBitmap as Bitmap ).SetResolution( _param.owner.FPPI, _param.owner.FPPI ) ;
        bmp.Clear( GISColor( Color.Transparent ) ) ;
        // The bitmap becomes the renderer's base map, so everything drawn lands in it.
        ctx.AssignBaseMap( bmp, true ) ;
        rnd.CreateContext( _param.owner as IGIS_ViewerParent, _param.owner.FWindow, ctx,
                           new Point( 0, 0 ), _param.w, _param.h, _param.owner.FPPI, 100 ) ;
        try {
          rnd.PrepareDraw() ;
          if ( _param._graphic != null ) {
            drawn = _param._graphic.Draw( rnd, Rect( 0, 0, _param.w, _param.h ) ) ;
          }
          else if ( _param.sym != null ) {
            // A symbol with zero width or height is skipped. The return still passes through both
            // finally blocks, which release the renderer and leave drawn false.
            if ( ( _param.sym.Width == 0 ) || ( _param.sym.Height == 0 ) )
              return ;

            // The symbol is scaled to fit while keeping its proportions. In a 200x100 area, a
            // 50x50 symbol gives ratio min(4, 2) = 2, and the size passed to Prepare is -max(100,
            // 100) = -100.
            ratio = Min( (double)_param.w / (double)_param.sym.Width,
                         (double)_param.h / (double)_param.sym.Height ) ;
            _param.sym.Prepare( _param.owner.FWindow,
                                (int)( -Max( RoundS( _param.sym.Width * ratio ),
                                             RoundS( _param.sym.Height * ratio ) ) ),
                                DRAROVEL_Color.Black, DRAROVEL_Color.Black, 0, 0,
                                DRAROVEL_LabelPosition.MiddleCenter, true, rnd ) ;
            // The symbol is drawn at the bitmap's centre.
            _param.sym.Draw( _param.w / 2, _param.h / 2 ) ;
            _param.sym.Unprepare() ;
            drawn = true ;
          }
        }
        finally {
          // The renderer is finished and released even if drawing throws.
          rnd.AfterDraw() ;
          rnd.ReleaseContext() ;
          freeObject( ref rnd ) ;
        }
      }
      finally {
        // The canvas modes are saved in the parameter struct and restored after the copy.
        if ( drawn ) {
          _param.im = _param.owner.FCanvas.InterpolationMode ;
          _param.owner.FCanvas.InterpolationMode = InterpolationMode.NearestNeighbor ;
          _param.pom = _param.owner.FCanvas.PixelOffsetMode ;
          _param.owner.FCanvas.PixelOffsetMode = PixelOffsetMode.Half ;
          try {
            _param.owner.FCanvas.DrawImage( bmp.NativeBitmap as Bitmap, _param._rect ) ;
          }
          finally {
            _param.owner.FCanvas.PixelOffsetMode = _param.pom ;
            _param.owner.FCanvas.InterpolationMode = _param.im ;
          }
        }
        freeObject( ref ctx ) ;
      }
    }

    /// <summary>
    /// Points the viewer at the requested extent and scale for a map the size of _rect, and reports
    /// the resulting extent and scale back. When _print is true, it also draws the map tile by tile
    /// onto the canvas, between the before-map and after-map events. With _print false it returns
    /// after the setup, which GetDrawingParams relies on to learn the scale.
    /// </summary>
    private void drawMapTiled2D( Rectangle       _rect,
                                 IGIS_Viewer     _viewer,
                                 DRAROVEL_Extent     _extent,
                                 bool            _background,
                                 ref double      _scale,
                                 ref DRAROVEL_Extent _rextent,
                                 bool            _print )
    {
      TileParams             prm = new TileParams() ;
      DRAROVEL_Extent            full_ext ;
      DRAROVEL_Extent            tile_ext ;
      DRAROVEL_Extent            ext = new DRAROVEL_Extent() ;
      int                    cols ;
      int                    rows ;
      DRAROVEL_PrintMapEventArgs args ;

      prm._background = _background ;
      prm._viewer     = _viewer ;
      prm.owner       = this ;

      // RestrictedDrag and the temporary visible extent are saved here; the finally puts both back
      // only when _print is true.
      bool        drag     = prm._viewer.RestrictedDrag ;
      DRAROVEL_Extent old_temp = prm._viewer.TemporaryVisibleExtent ;
      // While FCustomSize is set, the viewer sees a canvas the size of the map rectangle while its
      // extent is set, and the size of one tile during the loop.
      FCustomSize = true ;
      try {
        FCanvasSize = new Point( _rect.Width, _rect.Height ) ;
        prm._viewer.RestrictedDrag = false ;
        prm._viewer.VisibleExtent = _extent ;
        // The viewer may adjust the requested extent, so the extent it actually uses is handed
        // back.
        _rextent = prm._viewer.VisibleExtent ;

        // A positive scale overrides the one derived from the extent. A scale of 0, as passed by
        // the shorter Print overloads, keeps the derived scale, which is then returned.
        if ( _scale > 1e-10 )
          prm._viewer.ScaleAsFloat = _scale ;
        _scale = prm._viewer.ScaleAsFloat ;

        if ( !_print )
          return ;

        if ( FBeforePrintMapEvent != null ) {
          args = new DRAROVEL_PrintMapEventArgs( prm._viewer, _rect, FTGISPrinter, FCanvas ) ;
          try {
            FBeforePrintMapEvent( this, args ) ;
          }
          finally {
            freeObject( ref args ) ;
          }
        }

        // full_ext covers the whole map rectangle and tile_ext a single tile, both in map units at
        // the scale just fixed.
        full_ext = prm._viewer.ScreenToMapRect( Rect( 0, 0, FCanvasSize.X, FCanvasSize.Y ) ) ;
        tile_ext = prm._viewer.ScreenToMapRect( Rect( 0, 0, TileSize, TileSize ) ) ;

        // The label registry is reset once for the whole map, not for each tile, so it accumulates
        // over all tiles.
        prm._viewer.LabelsReg.Reset() ;

        // The temporary visible extent is the whole map unless FTemporaryVisibleExtent has been
        // set.
        if ( LorlaRel.RENNORIX.__Global.GisIsNoWorld( FTemporaryVisibleExtent ) )
          prm._viewer.TemporaryVisibleExtent = full_ext ;
        else
          prm._viewer.TemporaryVisibleExtent = FTemporaryVisibleExtent ;

        // These two metadata switches drive DrawTile: whether labels are held back until after the
        // topmost layers, and how the labels slot is assigned for the topmost pass.
        prm.metPaintTopmostLabelsOnTop = LorlaRel.RENNORIX.__Global.GisMetadataAsBoolean(
                                           "DRAROVEL_ViewerWnd.Paint.Topmost.LabelsOnTop", false ) ;
        prm.metPaintLabelsOnTop = LorlaRel.RENNORIX.__Global.GisMetadataAsBoolean(
                                    "DRAROVEL_ViewerWnd.Paint.LabelsOnTop", false ) ;

        // Columns and rows are rounded up so that partial tiles at the right and bottom are
        // included. With a tile size of 512, a width of 1300 gives 2 full columns plus 1.
        cols = _rect.Width / TileSize ;
        if ( _rect.Width % TileSize > 0 )
          cols++ ;
        rows = _rect.Height / TileSize ;
        if ( _rect.Height % TileSize > 0 )
          rows++ ;

        for ( int row = 0 ; row < rows ; row++ ) {
          for ( int col = 0 ; col < cols ; col++ ) {
            FCanvasSize = new Point( TileSize, TileSize ) ;

            // Each tile's extent is offset from the map's top-left corner by whole tile sizes in
            // map units: columns move right from XMin, and rows move down from YMax.
            ext.XMin = full_ext.XMin + col * ( tile_ext.XMax - tile_ext.XMin ) ;
            ext.XMax = ext.XMin + ( tile_ext.XMax - tile_ext.XMin ) ;
            ext.YMax = full_ext.YMax - row * ( tile_ext.YMax - tile_ext.YMin ) ;
            ext.YMin = ext.YMax - ( tile_ext.YMax - tile_ext.YMin ) ;

            prm._viewer.VisibleExtent = ext ;
            // Every tile is rendered at the same fixed scale so the tiles line up.
            prm._viewer.TemporaryScaleInternal = _scale ;

            // The first rectangle is the full tile; the second is clipped to the map rectangle. In
            // the 1300-wide example, the third column's clipped rectangle is 276 pixels wide.
            DrawTile( ref prm,
                      Rect( _rect.Left + col * TileSize,
                            _rect.Top + row * TileSize,
                            _rect.Left + ( col + 1 ) * TileSize,
                            _rect.Top + ( row + 1 ) * TileSize ),
                      Rect( _rect.Left + col * TileSize,
                            _rect.Top + row * TileSize,
                            Min( _rect.Right, _rect.Left + ( col + 1 ) * TileSize ),
                            Min( _rect.Bottom, _rect.Top + ( row + 1 ) * TileSize ) ),
                      row.ToString() + col.ToString() ) ;
          }
        }
      }
      finally {
        // The temporary scale and extent, the after-map event and RestrictedDrag are handled only
        // when _print is true.
        FCustomSize = false ;
        if ( _print ) {
          prm._viewer.TemporaryScaleInternal = 0 ;
          prm._viewer.TemporaryVisibleExtent = old_temp ;
          if ( FAfterPrintMapEvent != null ) {
            args = new DRAROVEL_PrintMapEventArgs( prm._viewer, _rect, FTGISPrinter, FCanvas ) ;
            try {
              FAfterPrintMapEvent( this, args ) ;
            }
            finally {
              freeObject( ref args ) ;
            }
          }
          prm._viewer.RestrictedDrag = drag ;
        }
      }
    }

    /// <summary>
    /// Prints a 3D view. The viewer's window is scaled to fit _rect while keeping its aspect ratio,
    /// then centred, and the 3D viewer renders it in tiles that are copied onto the canvas. With
    /// _rect 1000x500 and an 800x600 viewer, min_ratio is 0.833, the image is about 667x500, and
    /// its left edge is 167 pixels in.
    /// </summary>
    private void drawMap3D( Rectangle _rect,
                            IGIS_Viewer _viewer )
    {
      IGIS_ViewerParent _parent ;
      int old_overlapped ;

      DRAROVEL_ViewerWnd viewer = (DRAROVEL_ViewerWnd)_viewer ;

      //tiled sizes
      int w = viewer.Width ;
      int h = viewer.Height ;

      float min_ratio = (float)Min( (double)_rect.Width / (double)w,
                                    (double)_rect.Height / (double)h ) ;

      Rectangle rct = Rect( (int)RoundS( (float)_rect.Left + ( ( (float)_rect.Width  - w * min_ratio ) / 2 )),
                            (int)RoundS( (float)_rect.Top  + ( (float)_rect.Height - h * min_ratio ) / 2 ),
                            (int)RoundS( (float)_rect.Left + ( ( (float)_rect.Width  + w * min_ratio ) / 2 )),
                            (int)RoundS( (float)_rect.Top  + ( (float)_rect.Height + h * min_ratio ) / 2 ) ) ;

      // The overlap margin is replaced for the print and restored in the outer finally. A negative
      // FOverlappedExtentMargin selects 2880 twips, converted by the viewer.
      old_overlapped = _viewer.OverlappedExtentMargin ;

      try {
        if( FOverlappedExtentMargin < 0 )
          _viewer.OverlappedExtentMargin = _viewer.TwipsToPixels( 2880 ) ;
        else
          _viewer.OverlappedExtentMargin = FOverlappedExtentMargin ;

        // While printing, the viewer's parent is this manager; the previous parent is put back
        // before PrintEnd.
        _parent = _viewer.ReParent( this as IGIS_ViewerParent ) ;
        // PrintBegin returns the tile size the 3D viewer renders, and the tiles are walked column
        // by column across the fitted rectangle.
        Point tilesz = viewer.Viewer3D.PrintBegin( rct.Width, rct.Height ) ;
        try {
          for ( int x = 0 ; x < rct.Width ; x += tilesz.X )
            for ( int y = 0 ; y < rct.Height ; y += tilesz.Y ) {
              DRAROVEL_Bitmap bmp = new DRAROVEL_Bitmap( tilesz.X, tilesz.Y ) ;
              try {
                viewer.Viewer3D.PrintTile( bmp, x, y ) ;
                draw_tile( rct, tilesz, x, y, bmp ) ;
              }
              finally {
                freeObject( ref bmp ) ;
              }
            }
        }
        finally {
          _viewer.ReParent( _parent ) ;
          viewer.Viewer3D.PrintEnd() ;
        }
       }
       finally {
        _viewer.OverlappedExtentMargin = old_overlapped ;
       }
    }

    /// <summary>
    /// Copies one 3D tile onto the canvas at its offset within currrct, trimming tiles that cross
    /// the right or bottom edge. With currrct 666 wide and 256-pixel tiles, the tile at x = 512 is
    /// trimmed to 154.
    /// </summary>
    private void draw_tile(
        Rectangle currrct,
        Point    tilesz,
        int      x,
        int      y,
        DRAROVEL_Bitmap bmp
      )
    {
      int w = tilesz.X ;
      int h = tilesz.Y ;

      // right-most tile could be smaller
      if ( currrct.Left + x + w > currrct.Right )
        w -= ( currrct.Left + x + w - currrct.Right ) ;

      // bottom-most tile could be smaller
      if ( currrct.Top + y + h > currrct.Bottom )
        h -= ( currrct.Top + y + h - currrct.Bottom ) ;

      try {
        InterpolationMode  m1 = FCanvas.InterpolationMode;
        FCanvas.InterpolationMode = InterpolationMode.NearestNeighbor ;
        PixelOffsetMode    m2 = FCanvas.PixelOffsetMode ;
        FCanvas.PixelOffsetMode = PixelOffsetMode.Half ;
        try {
         // print for windows drawing machine
         FCanvas.DrawImage( bmp.NativeBitmap as System.Drawing.Image,
                            new Rectangle( currrct.Left + x,
                                           currrct.Top + y,
                                           w,
                                           h ),
                            new Rectangle( 0, 0, w, h ),
                            GraphicsUnit.Pixel ) ;
       }
       finally {
        FCanvas.PixelOffsetMode = m2 ;
        FCanvas.InterpolationMode = m1 ;
       }
      }
      finally {
      }
    }

    /// <summary>
    /// Renders one 2D tile. The viewer draws into a bitmap the size of the full tile, the
    /// renderer's separate selection, chart and label bitmaps are merged onto it, and the visible
    /// part is copied to the canvas. A tile with zero width or height draws nothing.
    /// </summary>
    private static void DrawTile(
      ref TileParams _param,
      Rectangle _area,
      Rectangle _view,
      String    _sfx
    )
    {
      if ( ( _area.Width == 0 ) || ( _area.Height == 0 ) )
        return ;

      int w = _area.Width ;
      int h = _area.Height ;

      DRAROVEL_Bitmap bmp       = null ;
      Graphics    gr        = null ;
      DRAROVEL_RendererContext ctx = new DRAROVEL_RendererContext() ;
      Bitmap toptmpbitmap = null;
      Bitmap toplabelbitmap = null;

      try {
        bmp = new DRAROVEL_Bitmap( w, h ) ;
        // The background pass fills with the viewer colour; otherwise the tile starts transparent
        // so that lower content shows through.
        if ( _param._background ) {
          bmp.Clear( _param._viewer.Color ) ;
        }
        else {
          bmp.Clear( DRAROVEL_Color.None ) ;
        }
        (bmp.NativeBitmap as Bitmap).SetResolution(_param.owner.FPPI, _param.owner.FPPI);
        // The tile bitmap is the base map and the other slots start empty. The renderer may fill
        // them with overlay bitmaps, which are merged below.
        ctx.AssignBaseMap( bmp, true ) ;
        ctx.AssignSelection( null, true ) ;
        ctx.AssignCharts( null, true ) ;
        ctx.AssignLabels( null, true ) ;

        // The context uses the canvas's horizontal DPI rounded to an integer, with a font scale of
        // 100.
        _param.owner.FRenderer.CreateContext( _param.owner as IGIS_ViewerParent, _param._viewer, ctx, new Point(0, 0), w, h, (int)RoundS(_param.owner.FCanvas.DpiX), 100 );
        int old_overlapped = _param._viewer.OverlappedExtentMargin;
        try{
        // A negative FOverlappedExtentMargin selects 72000 twips, converted by the renderer. The
        // viewer's own margin is put back at the end of the tile.
        if( _param.owner.FOverlappedExtentMargin < 0)
          _param._viewer.OverlappedExtentMargin = _param.owner.FRenderer.TwipsToPixels(72000, 0);
        else
          _param._viewer.OverlappedExtentMargin = _param.owner.FOverlappedExtentMargin;
        _param.owner.FRenderer.PrepareDraw();

        _param._viewer.BeginPaintInternal() ;
        // The first pass draws every layer except the topmost ones.
        _param._viewer.Draw(_param.owner.FRenderer, DRAROVEL_DrawMode.AllExceptTop);
         }
        finally {
          _param._viewer.EndPaintInternal() ;
          _param.owner.FRenderer.AfterDraw();
          gr = Graphics.FromImage(bmp.NativeBitmap as Bitmap);
          try {
            // Overlays are merged in the order selection, charts, labels. Selection uses the
            // viewer's selection transparency; the others are drawn at full opacity.
            if (ctx.Selection != null)
              DrawRendererTransparentBitmap(gr, (ctx.Selection as DRAROVEL_Bitmap).NativeBitmap as Bitmap, _param._viewer.SelectionTransparency);
            if (ctx.Charts != null)
              DrawRendererTransparentBitmap(gr, (ctx.Charts as DRAROVEL_Bitmap).NativeBitmap as Bitmap, 100);
            // When the labels-on-top switch is set, the labels are copied aside and merged only
            // after the topmost layers.
            if (ctx.Labels != null ){
                if (!_param.metPaintLabelsOnTop)
                  DrawRendererTransparentBitmap(gr, (ctx.Labels as DRAROVEL_Bitmap).NativeBitmap as Bitmap, 100);
                else
                  toptmpbitmap = new Bitmap((ctx.Labels as DRAROVEL_Bitmap).NativeBitmap as Bitmap);
             }
            }
          finally {
            gr.Dispose();
          }
          _param.owner.FRenderer.ReleaseContext();
          // A viewer with topmost layers gets a second pass in Top mode. Selection and charts are
          // assigned with false, and labels with true only when the topmost-labels switch is set.
          if (_param._viewer.IsTopmost)
          {
            ctx.AssignSelection(null, false);
            ctx.AssignCharts(null, false);
            if (_param.metPaintTopmostLabelsOnTop)
              ctx.AssignLabels(null, true);
            else
              ctx.AssignLabels(null, false);
            _param.owner.FRenderer.CreateContext( _param.owner as IGIS_ViewerParent, _param._viewer, ctx, new Point(0, 0), w, h, (int)RoundS(_param.owner.FCanvas.DpiX), 100 );
            try{
              _param.owner.FRenderer.PrepareDraw();

              _param._viewer.BeginPaintInternal() ;
              _param._viewer.Draw(_param.owner.FRenderer, DRAROVEL_DrawMode.Top);
             }
            finally {
              _param._viewer.EndPaintInternal() ;
              _param.owner.FRenderer.AfterDraw();
             }
            // Labels from the topmost pass are merged at once, or kept aside when labels-on-top is
            // set.
            if (ctx.Labels != null){
                if (!_param.metPaintLabelsOnTop) {
                  gr = Graphics.FromImage(bmp.NativeBitmap as Bitmap);
                  try {
                    DrawRendererTransparentBitmap(gr, (ctx.Labels as DRAROVEL_Bitmap).NativeBitmap as Bitmap, 100);
                  }
                  finally {
                    gr.Dispose();
                  }
                }
                else
                  toplabelbitmap = new Bitmap((ctx.Labels as DRAROVEL_Bitmap).NativeBitmap as Bitmap);
              }
            _param.owner.FRenderer.ReleaseContext();
          }
          // Deferred labels are drawn last, first those from the main pass and then those from the
          // topmost pass, so they lie above all layers.
          if (toptmpbitmap != null) {
            gr = Graphics.FromImage(bmp.NativeBitmap as Bitmap);
            try {
              DrawRendererTransparentBitmap(gr, toptmpbitmap, 100);
            }
            finally {
              toptmpbitmap.Dispose();
              gr.Dispose();
            }
          }
          if (toplabelbitmap != null){
            gr = Graphics.FromImage(bmp.NativeBitmap as Bitmap);
            try {
              DrawRendererTransparentBitmap(gr, toplabelbitmap, 100);
            }
            finally {
              toplabelbitmap.Dispose();
              gr.Dispose();
            }
          }
          _param._viewer.OverlappedExtentMargin = old_overlapped;
        }
      }
      finally {
        // Only the _view part of the tile is copied, so edge tiles are cropped to the map
        // rectangle. This copy runs even if rendering threw.
        _param.owner.FCanvas.DrawImage( bmp.NativeBitmap as Bitmap,
                                        _area.Left, _area.Top, // destination
                                        new Rectangle(0, 0, _view.Width, _view.Height), // source
                                        GraphicsUnit.Pixel);

        freeObject(ref ctx);
      }
    }

    #endregion  Unit private class finctions

    #region Constructor / Destructor

      /// <summary>
      /// Default constructor.
      /// </summary>
      public DRAROVEL_PrintManager(
      )
      {
        // i18N block start
        Internal.DRAROVEL_I18NCustomization.Initialize( null, new System.Reflection.Assembly[] { System.Reflection.Assembly.GetExecutingAssembly() } ) ;
        // i18N block end

        BeforePrintEvent = null;
        AfterPrintEvent = null;
        PrintPageEvent = null;
        BeforePrintPageEvent = null;
        AfterPrintPageEvent = null;
        BeforePrintMapEvent = null;
        AfterPrintMapEvent = null;
        // Glow stays on for printed controls unless metPrintDisableGlow is set.
        metPrintDisableGlow = false;

        // Until a print is under way, the canvas reports the printer's print area and the public
        // Draw members stay inactive.
        FCustomSize = false;
        FInPrint = false;
      }
    #endregion Constructor / Destructor

    #region Public Functions

    /// <inheritdoc/>
    public override void Print(
      IGIS_Viewer _viewer
    )
    {
      // Prints to a new default printer with scale 0, so the scale follows from the viewer's
      // extent.
      double scale = 0;

      Print( _viewer, null, ref scale );
    }

    /// <inheritdoc/>
    public override void Print(
      IGIS_Viewer _viewer,
      Object _printer
    )
    {
      // Same as the overload above, but with the caller's printer object.
      double scale = 0;

      Print( _viewer, _printer, ref scale );
    }

    /// <inheritdoc/>
    public override void Print(
      IGIS_Viewer _viewer,
      Object _printer,
      ref double  _scale
    )
    {
      // A viewer with no world extent, or one that is currently painting, gives nothing to print.
      // Otherwise background work is waited for before printing starts.
      if ( _viewer != null ) {
        if ( LorlaRel.RENNORIX.__Global.GisIsNoWorld( _viewer.Extent ) ) // early check
          return;

        if( _viewer.InPaint )
          return;

        _viewer.WaitForBackgroundProcesses();
      }

      if ( FWindow != null )
        return ;//already in print

      #region Obtain printer null or object
      // An object that is not a DRAROVEL_Printer is ignored. With no printer passed, one is built
      // around a new PrintDocument and freed at the end. A printer passed in is only released,
      // never freed.
      if ( _printer != null ) { // if printer is assigned
        if ( !( _printer is DRAROVEL_Printer ) ) // is not a printer
          return ;

        FTGISPrinter = _printer as DRAROVEL_Printer ;

      } // if printer is assigned
      else {
        FTGISPrinter = new DRAROVEL_Printer( new System.Drawing.Printing.PrintDocument() );
      }
      #endregion // Obtain printer null or object

      try {
        // A real printer without a PrintDocument cannot print. The outer finally still releases or
        // frees FTGISPrinter.
        if(( !FTGISPrinter.VirtualPrinter ) && ( FTGISPrinter.Printer == null ))
          return;

        // With no viewer, only a template printer proceeds. FWindow is null here after the earlier
        // check, so any other printer returns.
        if ( _viewer == null ) {
          if ( _printer is DRAROVEL_PrinterTemplate ) {
            // dummy viewer, no map will be printed
            FWindow = null ;
            FRendererTemplate = new DRAROVEL_RendererWinForms() ;
          }
          else {
            if ( FWindow == null )
              return ;
          }
        }
        else {
          FWindow = _viewer ;
          FRendererTemplate = new DRAROVEL_RendererWinForms() ;
         }

        // BeforePrintEvent receives the PrintDocument. Once this point is reached, AfterPrintEvent
        // is raised in the matching finally.
        if ( BeforePrintEvent != null )
          BeforePrintEvent( this, new DRAROVEL_PrintEventArgs( FTGISPrinter.Printer ) ) ;

        try {
          // The job title is the title with the subtitle in brackets, so Title "Roads" and
          // Subtitle "North" give "Roads [North]". If that is empty, the product name is used, and
          // then the executable's file name.
          FTGISPrinter.Title = Title ;
          if ( !IsStringEmpty( Subtitle) )
            FTGISPrinter.Title += " [" + Subtitle + "]" ;
          if ( IsStringEmpty( FTGISPrinter.Title ) )
            FTGISPrinter.Title = Application.ProductName ;
          if ( IsStringEmpty( FTGISPrinter.Title ) )
            FTGISPrinter.Title = LorlaRel.RENNORIX.__Global.GetFileName( Application.ExecutablePath ) ;

          // Numbering starts at 1 unless the printer already carries a page number.
          if ( FTGISPrinter.PageNumber == 0 )
            FTGISPrinter.PageNumber = 1 ;

          CurrentScale = _scale ;

          // Template printers, and previews with no installed printers, are drawn by one direct
          // call to drawMap with empty bounds and no Graphics. Everything else goes through
          // PrintDocument.Print, which raises PrintPage for each page.
          if ( _printer is DRAROVEL_PrinterTemplate ) { // print to template
            drawMap( this, new PrintPageEventArgs( null, Rect( 0, 0, 0, 0 ), Rect( 0, 0, 0, 0 ), null ) ) ;
            _scale = CurrentScale ;
          }
          else
          if ( (  _printer is DRAROVEL_PrinterPreview ) &&
               ( PrinterSettings.InstalledPrinters.Count == 0 )
          ){
            drawMap( this, new PrintPageEventArgs( null, Rect( 0, 0, 0, 0 ), Rect( 0, 0, 0, 0 ), null ) ) ;
            _scale = CurrentScale ;
          }
          else { // print to a printer
            // drawMap is attached only for this Print call and detached in the finally, so the
            // scale is handed back even on failure.
            FTGISPrinter.Printer.PrintPage += new PrintPageEventHandler( drawMap ) ;
            try {
              FTGISPrinter.Printer.Print() ;
            }
            finally {
              FTGISPrinter.Printer.PrintPage -= new PrintPageEventHandler( drawMap ) ;
              _scale = CurrentScale ;
            }
          } // print to a printer
        }
        finally{
          if ( AfterPrintEvent != null ) // always after print
            AfterPrintEvent( this, new DRAROVEL_PrintEventArgs( FTGISPrinter.Printer ) ) ;
        }

      } // try
      finally {
        // Clean-up matches the setup: FWindow is cleared when a viewer was given, the renderer
        // template is freed whenever this call created it, and the printer is freed only if it was
        // created here.
        if ( _viewer != null )
          FWindow = null ;

        if ( _viewer == null ) {
          if ( _printer is DRAROVEL_PrinterTemplate )
            freeObject( ref FRendererTemplate ) ;
        }
        else
          freeObject( ref FRendererTemplate ) ;

        if ( _printer == null )
          freeObject( ref FTGISPrinter ) ;
        else
          FTGISPrinter = null ;

      }
    }

    /// <inheritdoc/>
    public override void GetDrawingParams(
                                           IGIS_Viewer _viewer,
                                           DRAROVEL_Extent _extent,
                                           Rectangle   _rect,
                                           ref double  _scale
                                         )
    {
      // Works out the scale a map the size of _rect would have for _extent, without drawing:
      // draw_map runs with _print false and the extent actually shown is thrown away. It works
      // only inside a PrintPageEvent handler.
      DRAROVEL_Extent rect = new DRAROVEL_Extent() ;
      if ( LorlaRel.RENNORIX.__Global.GisIsNoWorld( _extent ) )
        return;

      if ( _viewer == null )
        return ;

      if ( !FInPrint )
        return ; // not print

      draw_map( _rect, _viewer, _extent, true, ref _scale, ref rect, false ) ;
    }

    /// <inheritdoc/>
    public override void DrawMap(
      IGIS_Viewer _viewer,
      DRAROVEL_Extent _extent,
      Rectangle   _rect,
      ref double  _scale
    )
    {
      // Variant that throws away the extent actually shown.
      DRAROVEL_Extent rect = new DRAROVEL_Extent() ;
      DrawMap( _viewer, _extent, _rect, ref _scale, ref rect ) ;
    }

    /// <inheritdoc/>
    public override void DrawMap(
      IGIS_Viewer _viewer,
      DRAROVEL_Extent _extent,
      Rectangle   _rect,
      ref double  _scale,
      ref DRAROVEL_Extent _rextent
    )
    {
      // Draws the map for _extent into _rect on the current page and returns the scale and extent
      // used. It does nothing for a no-world extent, a null viewer, or a call outside a
      // PrintPageEvent handler.
      if ( LorlaRel.RENNORIX.__Global.GisIsNoWorld( _extent ) )
        return;

      if ( _viewer == null )
        return ;

      if ( !FInPrint )
        return ; // not print

      draw_map( _rect, _viewer, _extent, true, ref _scale, ref _rextent, true ) ;
    }

    /// <inheritdoc/>
    public override void DrawControl(
      IGIS_PrintableControl _control,
      Rectangle             _rect
    )
    {
      // Draws the control with scale 0.
      DrawControl( _control, _rect, 0 ) ;
    }

    /// <inheritdoc/>
    public override void DrawControl(
      IGIS_PrintableControl _control,
      Rectangle             _rect,
      double                _scale
    )
    {
      // Needs a viewer being printed and an active PrintPageEvent handler.
      if ( FWindow == null )
        return ;

      if ( !FInPrint )
        return ; // not print

      draw_control( _rect, _control, _scale ) ;
    }

    /// <inheritdoc/>
    public override void DrawGraphic(
      String    _path,
      Rectangle _rect
    )
    {
      if ( !FInPrint )
        return ; // not print

      // A file path is drawn with no template graphic.
      draw_graphic( _rect, null, _path ) ;
    }

    /// <inheritdoc/>
   public override void DrawGraphic(
      DRAROVEL_TemplateGraphic _graphic,
      Rectangle            _rect
    )
    {
      if ( !FInPrint )
        return ; // not print

      // A template graphic is drawn with an empty path.
      draw_graphic( _rect, _graphic, "" ) ;
    }
    #endregion

    #region Unit protected functions

      /// <inheritdoc/>
      [ LorlaRel.RTL.__VerbDynamic( LorlaRel.RTL.VerbCommonAccess.ProtectedInternal ) ]
      protected internal override void doDestroy( )
      {
        // Event handlers are dropped before the base class destroys the rest.
        FBeforePrintEvent     = null ;
        FAfterPrintEvent      = null ;
        FPrintPageEvent       = null ;
        FBeforePrintPageEvent = null ;
        FAfterPrintPageEvent  = null ;
        FBeforePrintMapEvent  = null ;
        FAfterPrintMapEvent   = null ;

        base.doDestroy() ;
      }
    #endregion Unit protected functions

    #region Unit protected fucntions - platform dependent

      /// <inheritdoc/>
      [ LorlaRel.RTL.__VerbDynamic( LorlaRel.RTL.VerbCommonAccess.ProtectedInternal ) ]
      protected internal override void draw_box(
                                         Rectangle      _rect,
                                         DRAROVEL_Color     _color,
                                         DRAROVEL_Color     _framecolor,
                                         int            _framewidth
                                       )
      {
        // The fill is skipped for a None colour. The frame is requested either way, and draw_frame
        // itself skips a None colour or a zero width.
        if ( _color != DRAROVEL_Color.None ){
          Brush brush = new SolidBrush( WinFormsColor( _color ) );
          try {
           FCanvas.FillRectangle( brush, _rect ) ;
          }
          finally {
            freeObject( ref brush ) ;
          }
        }
        draw_frame( _rect, _framecolor, _framewidth ) ;
      }

      /// <inheritdoc/>
      [ LorlaRel.RTL.__VerbDynamic( LorlaRel.RTL.VerbCommonAccess.ProtectedInternal ) ]
      protected internal override void draw_map(
                                         Rectangle _rect,
                                         IGIS_Viewer _viewer,
                                        DRAROVEL_Extent    _extent,
                                         bool          _background,
                                         ref double    _scale,
                                         ref DRAROVEL_Extent _rextent,
                                         bool _print
                                       )
      {
        // Chooses between 3D and 2D printing. A viewer window in 3D mode goes to drawMap3D, which
        // leaves _scale and _rextent untouched and raises no map events. Otherwise the paint state
        // is saved, the viewer is reparented to this manager, its Basemap flags are cleared and
        // the tiled 2D drawing runs, and the finally blocks undo these steps in reverse order.
        MapParams prm = new MapParams() ;
        IGIS_ViewerParent parent ;
        Object state ;

        prm._viewer = _viewer ;

        if ( ( prm._viewer is DRAROVEL_ViewerWnd ) && ( prm._viewer as DRAROVEL_ViewerWnd ).View3D ) {
          drawMap3D( _rect, prm._viewer ) ;
        }
        else {
          state = prm._viewer.StorePaintState() ;
          try {
            parent = prm._viewer.ReParent( this as IGIS_ViewerParent ) ;
            try {
              storeBasemap( ref prm ) ;
              drawMapTiled2D( _rect, prm._viewer, _extent, _background, ref _scale,
                              ref _rextent, _print ) ;
            }
            finally {
              restoreBasemap( ref prm ) ;
              prm._viewer.ReParent( parent ) ;
            }
          }
          finally {
            prm._viewer.RestorePaintState( ref state ) ;
          }
        }
      }

      /// <inheritdoc/>
      [ LorlaRel.RTL.__VerbDynamic( LorlaRel.RTL.VerbCommonAccess.ProtectedInternal ) ]
      protected internal override void draw_control(
                                             Rectangle              _rect,
                                             IGIS_PrintableControl  _control,
                                             double                 _scale
                                           )
      {
        // Prints a scale bar, north arrow or legend, in its WinForms or WPF form. Its viewer is
        // switched to this manager with the given scale, the control is rendered through
        // drawControlBitmap, and the changes are undone. Any other control, or one with no viewer,
        // is ignored.
        IGIS_ViewerParent parent     = null ;
        bool              scale_glow = false ;
        bool              arrow_glow = false ;

        if ( _control == null )
          return ;

        DRAROVEL_ControlScale                       scale      = _control as DRAROVEL_ControlScale ;
        LorlaRel.RENNORIX.WPF.DRAROVEL_ControlScale      wpf_scale  = _control as LorlaRel.RENNORIX.WPF.DRAROVEL_ControlScale ;
        DRAROVEL_ControlNorthArrow                  arrow      = _control as DRAROVEL_ControlNorthArrow ;
        LorlaRel.RENNORIX.WPF.DRAROVEL_ControlNorthArrow wpf_arrow  = _control as LorlaRel.RENNORIX.WPF.DRAROVEL_ControlNorthArrow ;
        DRAROVEL_ControlLegend                      legend     = _control as DRAROVEL_ControlLegend ;
        LorlaRel.RENNORIX.WPF.DRAROVEL_ControlLegend     wpf_legend = _control as LorlaRel.RENNORIX.WPF.DRAROVEL_ControlLegend ;

        if ( ( scale == null ) && ( arrow == null ) && ( legend == null ) &&
             ( wpf_scale == null ) && ( wpf_arrow == null ) && ( wpf_legend == null ) )
          return ;

        if ( scale != null ) {
          if ( scale.GIS_Viewer == null )
            return ;
          // The control's viewer reports to this manager while the control renders, and its
          // temporary scale is set to _scale.
          parent = scale.GIS_Viewer.ReParent( this as IGIS_ViewerParent ) ;
          scale.GIS_Viewer.TemporaryScaleInternal = _scale ;
          // With metPrintDisableGlow set, glow is switched off for the print, and the former value
          // is restored afterwards.
          if ( metPrintDisableGlow ) {
            scale_glow = scale.Glow ;
            scale.Glow = false ;
          }
        }

        if ( wpf_scale != null ) {
          if ( wpf_scale.GIS_Viewer == null )
            return ;
          parent = wpf_scale.GIS_Viewer.ReParent( this as IGIS_ViewerParent ) ;
          wpf_scale.GIS_Viewer.TemporaryScaleInternal = _scale ;
          if ( metPrintDisableGlow ) {
            scale_glow = wpf_scale.Glow ;
            wpf_scale.Glow = false ;
          }
        }

        if ( arrow != null ) {
          if ( arrow.GIS_Viewer == null )
            return ;
          parent = arrow.GIS_Viewer.ReParent( this as IGIS_ViewerParent ) ;
          arrow.GIS_Viewer.TemporaryScaleInternal = _scale ;
          if ( metPrintDisableGlow ) {
            arrow_glow = arrow.Glow ;
            arrow.Glow = false ;
          }
        }

        if ( wpf_arrow != null ) {
          if ( wpf_arrow.GIS_Viewer == null )
            return ;
          parent = wpf_arrow.GIS_Viewer.ReParent( this as IGIS_ViewerParent ) ;
          wpf_arrow.GIS_Viewer.TemporaryScaleInternal = _scale ;
          if ( metPrintDisableGlow ) {
            arrow_glow = wpf_arrow.Glow ;
            wpf_arrow.Glow = false ;
          }
        }

        if ( legend != null ) {
          if ( legend.GIS_Viewer == null )
            return ;
          parent = legend.GIS_Viewer.ReParent( this as IGIS_ViewerParent ) ;
          legend.GIS_Viewer.TemporaryScaleInternal = _scale ;
        }

        if ( wpf_legend != null ) {
          if ( wpf_legend.GIS_Viewer == null )
            return ;
          parent = wpf_legend.GIS_Viewer.ReParent( this as IGIS_ViewerParent ) ;
          wpf_legend.GIS_Viewer.TemporaryScaleInternal = _scale ;
        }

        try {
          drawControlBitmap( _rect, _control ) ;
        }
        finally {
          // Clean-up resets the temporary scale to 0 and restores the saved parent and glow for
          // whichever control type was drawn.
          if ( scale != null ) {
            if ( metPrintDisableGlow )
              scale.Glow = scale_glow ;
            scale.GIS_Viewer.TemporaryScaleInternal = 0 ;
            scale.GIS_Viewer.ReParent( parent ) ;
          }
          if ( wpf_scale != null ) {
            if ( metPrintDisableGlow )
              wpf_scale.Glow = scale_glow ;
            wpf_scale.GIS_Viewer.TemporaryScaleInternal = 0 ;
            wpf_scale.GIS_Viewer.ReParent( parent ) ;
          }
          if ( arrow != null ) {
            if ( metPrintDisableGlow )
              arrow.Glow = arrow_glow ;
            arrow.GIS_Viewer.TemporaryScaleInternal = 0 ;
            arrow.GIS_Viewer.ReParent( parent ) ;
          }
          if ( wpf_arrow != null ) {
            if ( metPrintDisableGlow )
              wpf_arrow.Glow = arrow_glow ;
            wpf_arrow.GIS_Viewer.TemporaryScaleInternal = 0 ;
            wpf_arrow.GIS_Viewer.ReParent( parent ) ;
          }
          if ( legend != null ) {
            legend.GIS_Viewer.TemporaryScaleInternal = 0 ;
            legend.GIS_Viewer.ReParent( parent ) ;
          }
          if ( wpf_legend != null ) {
            wpf_legend.GIS_Viewer.TemporaryScaleInternal = 0 ;
            wpf_legend.GIS_Viewer.ReParent( parent ) ;
          }
        }
      }

      /// <inheritdoc/>
      [ LorlaRel.RTL.__VerbDynamic( LorlaRel.RTL.VerbCommonAccess.ProtectedInternal ) ]
      protected internal override void draw_legend(
                       Rectangle             _rect,
                       IGIS_PrintableControl _control,
                       double                _scale,
                       String                _compactView,
                       String                _iconStyle,
                       String                _reverseOrder,
                       String                _font,
                       String                _fontSize,
                       String                _fontColor
                     )
      {
        // Prints a legend whose settings arrive as strings, each passed to a Param helper together
        // with the current value. The old values are captured first and put back in the outer
        // finally; the viewer's parent and temporary scale are restored in the inner one.
        DRAROVEL_ControlLegend                  legend     = null ;
        LorlaRel.RENNORIX.WPF.DRAROVEL_ControlLegend wpf_legend = null ;
        bool                 old_compact ;
        DRAROVEL_LegendIconStyle old_icon ;
        bool                 old_reverse ;
        String               old_font ;
        float                old_size ;
        Color                old_color ;
        IGIS_ViewerParent    parent ;

        if ( _control == null )
          return ;

        // Only WinForms and WPF legends are handled.
        if ( !( _control is DRAROVEL_ControlLegend ) &&
             !( _control is LorlaRel.RENNORIX.WPF.DRAROVEL_ControlLegend ) )
          return ;

        if ( _control is DRAROVEL_ControlLegend ) {
          legend      = _control as DRAROVEL_ControlLegend ;
          old_compact = legend.CompactView ;
          old_icon    = legend.DrawIconStyle ;
          old_reverse = legend.ReverseOrder ;
          old_font    = legend.Font.Name ;
          old_size    = legend.Font.Size ;
          old_color   = legend.ForeColor ;
        }
        else {
          wpf_legend  = _control as LorlaRel.RENNORIX.WPF.DRAROVEL_ControlLegend ;
          old_compact = wpf_legend.CompactView ;
          old_icon    = wpf_legend.DrawIconStyle ;
          old_reverse = wpf_legend.ReverseOrder ;
          old_font    = wpf_legend.API.Font.Name ;
          old_size    = wpf_legend.API.Font.Size ;
          old_color   = wpf_legend.API.ForeColor ;
        }

        try {
          if ( legend != null ) {
            legend.CompactView   = LorlaRel.RENNORIX.__Global.ParamBoolean( _compactView, legend.CompactView ) ;
            legend.DrawIconStyle = LorlaRel.RENNORIX.__Global.ParamLegendIconStyle( _iconStyle, legend.DrawIconStyle ) ;
            legend.ReverseOrder  = LorlaRel.RENNORIX.__Global.ParamBoolean( _reverseOrder, legend.ReverseOrder ) ;
            // The font is rebuilt from the resolved name and size.
            legend.Font          = new Font( LorlaRel.RENNORIX.__Global.ParamString( _font, legend.Font.Name ),
                                             (float)LorlaRel.RENNORIX.__Global.ParamFloat( _fontSize, legend.Font.Size ) ) ;
            legend.ForeColor     = WinFormsColor( LorlaRel.RENNORIX.__Global.ParamColor( _fontColor,
                                                                       GISColor( legend.ForeColor ) ) ) ;
          }
          else {
            wpf_legend.CompactView   = LorlaRel.RENNORIX.__Global.ParamBoolean( _compactView, wpf_legend.CompactView ) ;
            wpf_legend.DrawIconStyle = LorlaRel.RENNORIX.__Global.ParamLegendIconStyle( _iconStyle, wpf_legend.DrawIconStyle ) ;
            wpf_legend.ReverseOrder  = LorlaRel.RENNORIX.__Global.ParamBoolean( _reverseOrder, wpf_legend.ReverseOrder ) ;
            wpf_legend.API.Font      = new Font( LorlaRel.RENNORIX.__Global.ParamString( _font, wpf_legend.API.Font.Name ),
                                                 (float)LorlaRel.RENNORIX.__Global.ParamFloat( _fontSize, wpf_legend.API.Font.Size ) ) ;
            wpf_legend.API.ForeColor = WinFormsColor( LorlaRel.RENNORIX.__Global.ParamColor( _fontColor,
                                                                           GISColor( wpf_legend.API.ForeColor ) ) ) ;
          }

          // The legend's viewer is reparented only after the new settings are applied, and it is
          // restored before those settings are reverted.
          if ( legend != null ) {
            parent = legend.GIS_Viewer.ReParent( this as IGIS_ViewerParent ) ;
            legend.GIS_Viewer.TemporaryScaleInternal = _scale ;
          }
          else {
            parent = wpf_legend.GIS_Viewer.ReParent( this as IGIS_ViewerParent ) ;
            wpf_legend.GIS_Viewer.TemporaryScaleInternal = _scale ;
          }

          try {
            drawControlBitmap( _rect, _control ) ;
          }
          finally {
            if ( legend != null ) {
              legend.GIS_Viewer.TemporaryScaleInternal = 0 ;
              legend.GIS_Viewer.ReParent( parent ) ;
            }
            else {
              wpf_legend.GIS_Viewer.TemporaryScaleInternal = 0 ;
              wpf_legend.GIS_Viewer.ReParent( parent ) ;
            }
          }
        }
        finally {
          if ( legend != null ) {
            legend.CompactView   = old_compact ;
            legend.DrawIconStyle = old_icon ;
            legend.ReverseOrder  = old_reverse ;
            // The font is recreated from the saved name and size.
            legend.Font          = new Font( old_font, old_size ) ;
            legend.ForeColor     = old_color ;
          }
          else {
            wpf_legend.CompactView   = old_compact ;
            wpf_legend.DrawIconStyle = old_icon ;
            wpf_legend.ReverseOrder  = old_reverse ;
            wpf_legend.API.Font      = new Font( old_font, old_size ) ;
            wpf_legend.API.ForeColor = old_color ;
          }
        }
      }

      /// <inheritdoc/>
      [ LorlaRel.RTL.__VerbDynamic( LorlaRel.RTL.VerbCommonAccess.ProtectedInternal ) ]
      protected internal override void draw_scale(
                       Rectangle             _rect,
                       IGIS_PrintableControl _control,
                       double                _scale,
                       String                _dividers,
                       String                _dividerColor1,
                       String                _dividerColor2,
                       String                _font,
                       String                _fontSize,
                       String                _fontColor
                     )
      {
        // Prints a scale bar whose dividers, divider colours, font and text colour arrive as
        // strings, following the same save, apply, render and restore pattern as draw_legend.
        // WinForms colours are saved as Color and WPF ones as brush colours, and WPF brushes are
        // rebuilt both when applying and when restoring.
        DRAROVEL_ControlScale                  scale     = null ;
        LorlaRel.RENNORIX.WPF.DRAROVEL_ControlScale wpf_scale = null ;
        int                        old_dividers ;
        Color                      old_color1     = default( Color ) ;
        Color                      old_color2     = default( Color ) ;
        System.Windows.Media.Color old_wpf_color1 = default( System.Windows.Media.Color ) ;
        System.Windows.Media.Color old_wpf_color2 = default( System.Windows.Media.Color ) ;
        String                     old_font ;
        float                      old_size ;
        Color                      old_fore       = default( Color ) ;
        System.Windows.Media.Color old_wpf_fore   = default( System.Windows.Media.Color ) ;
        bool                       glow ;
        IGIS_ViewerParent          parent ;

        if ( _control == null )
          return ;

        if ( !( _control is DRAROVEL_ControlScale ) &&
             !( _control is LorlaRel.RENNORIX.WPF.DRAROVEL_ControlScale ) )
          return ;

        if ( _control is DRAROVEL_ControlScale ) {
          scale        = _control as DRAROVEL_ControlScale ;
          old_dividers = scale.Dividers ;
          old_color1   = scale.DividerColor1 ;
          old_color2   = scale.DividerColor2 ;
          old_font     = scale.Font.Name ;
          old_size     = scale.Font.Size ;
          old_fore     = scale.ForeColor ;
          // glow holds the old Glow value only when metPrintDisableGlow is set.
          glow         = false ;
        }
        else {
          wpf_scale      = _control as LorlaRel.RENNORIX.WPF.DRAROVEL_ControlScale ;
          old_dividers   = wpf_scale.Dividers ;
          old_wpf_color1 = wpf_scale.DividerColor1.Color ;
          old_wpf_color2 = wpf_scale.DividerColor2.Color ;
          old_font       = wpf_scale.FontFamily.Source ;
          old_size       = (float)wpf_scale.FontSize ;
          old_wpf_fore   = wpf_scale.Foreground.Color ;
          glow           = false ;
        }

        try {
          if ( scale != null ) {
            scale.Dividers      = LorlaRel.RENNORIX.__Global.ParamInteger( _dividers, scale.Dividers ) ;
            scale.DividerColor1 = WinFormsColor( LorlaRel.RENNORIX.__Global.ParamColor( _dividerColor1,
                                                                      GISColor( scale.DividerColor1 ) ) ) ;
            scale.DividerColor2 = WinFormsColor( LorlaRel.RENNORIX.__Global.ParamColor( _dividerColor2,
                                                                      GISColor( scale.DividerColor2 ) ) ) ;
            scale.Font          = new Font( LorlaRel.RENNORIX.__Global.ParamString( _font, scale.Font.Name ),
                                            (float)LorlaRel.RENNORIX.__Global.ParamFloat( _fontSize, scale.Font.Size ) ) ;
            scale.ForeColor     = WinFormsColor( LorlaRel.RENNORIX.__Global.ParamColor( _fontColor,
                                                                      GISColor( scale.ForeColor ) ) ) ;
          }
          else {
            wpf_scale.Dividers      = LorlaRel.RENNORIX.__Global.ParamInteger( _dividers, wpf_scale.Dividers ) ;
            wpf_scale.DividerColor1 = new System.Windows.Media.SolidColorBrush(
                                        WPFColor( LorlaRel.RENNORIX.__Global.ParamColor( _dividerColor1,
                                                                       GISColor( wpf_scale.DividerColor1.Color ) ) ) ) ;
            wpf_scale.DividerColor2 = new System.Windows.Media.SolidColorBrush(
                                        WPFColor( LorlaRel.RENNORIX.__Global.ParamColor( _dividerColor2,
                                                                       GISColor( wpf_scale.DividerColor2.Color ) ) ) ) ;
            wpf_scale.FontFamily    = new System.Windows.Media.FontFamily(
                                        LorlaRel.RENNORIX.__Global.ParamString( _font, wpf_scale.FontFamily.Source ) ) ;
            wpf_scale.FontSize      = LorlaRel.RENNORIX.__Global.ParamFloat( _fontSize, wpf_scale.FontSize ) ;
            wpf_scale.Foreground    = new System.Windows.Media.SolidColorBrush(
                                        WPFColor( LorlaRel.RENNORIX.__Global.ParamColor( _fontColor,
                                                                       GISColor( wpf_scale.Foreground.Color ) ) ) ) ;
          }

          if ( scale != null ) {
            parent = scale.GIS_Viewer.ReParent( this as IGIS_ViewerParent ) ;
            scale.GIS_Viewer.TemporaryScaleInternal = _scale ;
          }
          else {
            parent = wpf_scale.GIS_Viewer.ReParent( this as IGIS_ViewerParent ) ;
            wpf_scale.GIS_Viewer.TemporaryScaleInternal = _scale ;
          }

          if ( metPrintDisableGlow ) {
            if ( scale != null ) {
              glow = scale.Glow ;
              scale.Glow = false ;
            }
            else {
              glow = wpf_scale.Glow ;
              wpf_scale.Glow = false ;
            }
          }

          try {
            drawControlBitmap( _rect, _control ) ;
          }
          finally {
            if ( metPrintDisableGlow ) {
              if ( scale != null )
                scale.Glow = glow ;
              else
                wpf_scale.Glow = glow ;
            }
            if ( scale != null ) {
              scale.GIS_Viewer.TemporaryScaleInternal = 0 ;
              scale.GIS_Viewer.ReParent( parent ) ;
            }
            else {
              wpf_scale.GIS_Viewer.TemporaryScaleInternal = 0 ;
              wpf_scale.GIS_Viewer.ReParent( parent ) ;
            }
          }
        }
        finally {
          if ( scale != null ) {
            scale.Dividers      = old_dividers ;
            scale.DividerColor1 = old_color1 ;
            scale.DividerColor2 = old_color2 ;
            scale.Font          = new Font( old_font, old_size ) ;
            scale.ForeColor     = old_fore ;
          }
          else {
            wpf_scale.Dividers      = old_dividers ;
            wpf_scale.DividerColor1 = new System.Windows.Media.SolidColorBrush( old_wpf_color1 ) ;
            wpf_scale.DividerColor2 = new System.Windows.Media.SolidColorBrush( old_wpf_color2 ) ;
            wpf_scale.FontFamily    = new System.Windows.Media.FontFamily( old_font ) ;
            wpf_scale.FontSize      = old_size ;
            wpf_scale.Foreground    = new System.Windows.Media.SolidColorBrush( old_wpf_fore ) ;
          }
        }
      }

      /// <inheritdoc/>
      [ LorlaRel.RTL.__VerbDynamic( LorlaRel.RTL.VerbCommonAccess.ProtectedInternal ) ]
      protected internal override void draw_northArrow(
                       Rectangle             _rect,
                       IGIS_PrintableControl _control,
                       double                _scale,
                       String                _style,
                       String                _color1,
                       String                _color2,
                       String                _path
                     )
      {
        // Prints a north arrow whose style, two colours and symbol path arrive as strings. It
        // saves the current values, applies the new ones, renders through drawControlBitmap, and
        // restores everything afterwards.
        DRAROVEL_ControlNorthArrow                  arrow     = null ;
        LorlaRel.RENNORIX.WPF.DRAROVEL_ControlNorthArrow wpf_arrow = null ;
        DRAROVEL_ControlNorthArrowStyle old_style ;
        Color                       old_color1     = default( Color ) ;
        Color                       old_color2     = default( Color ) ;
        System.Windows.Media.Color  old_wpf_color1 = default( System.Windows.Media.Color ) ;
        System.Windows.Media.Color  old_wpf_color2 = default( System.Windows.Media.Color ) ;
        String                      old_path ;
        bool                        glow ;
        IGIS_ViewerParent           parent ;

        if ( _control == null )
          return ;

        if ( !( _control is DRAROVEL_ControlNorthArrow ) &&
             !( _control is LorlaRel.RENNORIX.WPF.DRAROVEL_ControlNorthArrow ) )
          return ;

        if ( _control is DRAROVEL_ControlNorthArrow ) {
          arrow      = _control as DRAROVEL_ControlNorthArrow ;
          old_style  = arrow.Style ;
          old_color1 = arrow.Color1 ;
          old_color2 = arrow.Color2 ;
          old_path   = arrow.Path ;
          glow       = false ;
        }
        else {
          wpf_arrow      = _control as LorlaRel.RENNORIX.WPF.DRAROVEL_ControlNorthArrow ;
          old_style      = wpf_arrow.SymbolStyle ;
          old_wpf_color1 = wpf_arrow.Color1.Color ;
          old_wpf_color2 = wpf_arrow.Color2.Color ;
          old_path       = wpf_arrow.Path ;
          glow           = false ;
        }

        try {
          if ( arrow != null ) {
            arrow.Style  = LorlaRel.RENNORIX.__Global.ParamNorthArrowStyle( _style, arrow.Style ) ;
            arrow.Color1 = WinFormsColor( LorlaRel.RENNORIX.__Global.ParamColor( _color1, GISColor( arrow.Color1 ) ) ) ;
            arrow.Color2 = WinFormsColor( LorlaRel.RENNORIX.__Global.ParamColor( _color2, GISColor( arrow.Color2 ) ) ) ;
            arrow.Path   = LorlaRel.RENNORIX.__Global.ParamString( _path, arrow.Path ) ;
          }
          else {
            wpf_arrow.SymbolStyle = LorlaRel.RENNORIX.__Global.ParamNorthArrowStyle( _style, wpf_arrow.SymbolStyle ) ;
            wpf_arrow.Color1      = new System.Windows.Media.SolidColorBrush(
                                      WPFColor( LorlaRel.RENNORIX.__Global.ParamColor( _color1,
                                                                     GISColor( wpf_arrow.Color1.Color ) ) ) ) ;
            wpf_arrow.Color2      = new System.Windows.Media.SolidColorBrush(
                                      WPFColor( LorlaRel.RENNORIX.__Global.ParamColor( _color2,
                                                                     GISColor( wpf_arrow.Color2.Color ) ) ) ) ;
            wpf_arrow.Path        = LorlaRel.RENNORIX.__Global.ParamString( _path, wpf_arrow.Path ) ;
          }

          if ( arrow != null ) {
            parent = arrow.GIS_Viewer.ReParent( this as IGIS_ViewerParent ) ;
            arrow.GIS_Viewer.TemporaryScaleInternal = _scale ;
          }
          else {
            parent = wpf_arrow.GIS_Viewer.ReParent( this as IGIS_ViewerParent ) ;
            wpf_arrow.GIS_Viewer.TemporaryScaleInternal = _scale ;
          }

          // Glow is switched off only after the viewer is reparented, and it is restored before
          // the viewer's parent is put back.
          if ( metPrintDisableGlow ) {
            if ( arrow != null ) {
              glow = arrow.Glow ;
              arrow.Glow = false ;
            }
            else {
              glow = wpf_arrow.Glow ;
              wpf_arrow.Glow = false ;
            }
          }

          try {
            drawControlBitmap( _rect, _control ) ;
          }
          finally {
            if ( metPrintDisableGlow ) {
              if ( arrow != null )
                arrow.Glow = glow ;
              else
                wpf_arrow.Glow = glow ;
            }
            if ( arrow != null ) {
              arrow.GIS_Viewer.TemporaryScaleInternal = 0 ;
              arrow.GIS_Viewer.ReParent( parent ) ;
            }
            else {
              wpf_arrow.GIS_Viewer.TemporaryScaleInternal = 0 ;
              wpf_arrow.GIS_Viewer.ReParent( parent ) ;
            }
          }
        }
        finally {
          if ( arrow != null ) {
            arrow.Style  = old_style ;
            arrow.Color1 = old_color1 ;
            arrow.Color2 = old_color2 ;
            arrow.Path   = old_path ;
          }
          else {
            wpf_arrow.SymbolStyle = old_style ;
            wpf_arrow.Color1      = new System.Windows.Media.SolidColorBrush( old_wpf_color1 ) ;
            wpf_arrow.Color2      = new System.Windows.Media.SolidColorBrush( old_wpf_color2 ) ;
            wpf_arrow.Path        = old_path ;
          }
        }
      }

      /// <inheritdoc/>
      [ LorlaRel.RTL.__VerbDynamic( LorlaRel.RTL.VerbCommonAccess.ProtectedInternal ) ]
      protected internal override void draw_graphic(
                                             Rectangle            _rect,
                                             DRAROVEL_TemplateGraphic _graphic,
                                             String               _path
                                           )
      {
        // Draws an image file or a template graphic into _rect. An .ICO is drawn as an icon, and a
        // .WMF or .EMF as a metafile, straight onto the canvas. Other paths are loaded into the
        // symbol list and drawn, like template graphics, through drawGraphicBitmap with the canvas
        // sized to the rectangle.
        GraphicParams prm = new GraphicParams() ;
        String        ext ;
        Image         img ;
        Icon          icon ;

        prm.owner    = this ;
        prm._graphic = _graphic ;
        prm._rect    = _rect ;

        // Any exception inside is caught and ignored, and the call returns without drawing the
        // rest.
        try {
          if ( ( prm._rect.Width == 0 ) || ( prm._rect.Height == 0 ) )
            return ;

          prm.w = prm._rect.Width ;
          prm.h = prm._rect.Height ;

          if ( prm._graphic == null ) {
            // The extension is compared in upper case, so .ico and .ICO match alike.
            ext = UpperCase( LorlaRel.RENNORIX.__Global.GetFileExt( _path ) ) ;

            if ( ext == ".ICO" ) {
              icon = new Icon( _path ) ;
              try {
                FCanvas.DrawIcon( icon, prm._rect ) ;
              }
              finally {
                freeObject( ref icon ) ;
              }
              return ;
            }

            if ( ( ext == ".WMF" ) || ( ext == ".EMF" ) ) {
              img = new Metafile( _path ) ;
              try {
                prm.im = FCanvas.InterpolationMode ;
                FCanvas.InterpolationMode = InterpolationMode.NearestNeighbor ;
                prm.pom = FCanvas.PixelOffsetMode ;
                FCanvas.PixelOffsetMode = PixelOffsetMode.Half ;
                try {
                  FCanvas.DrawImage( img, prm._rect ) ;
                }
                finally {
                  FCanvas.PixelOffsetMode = prm.pom ;
                  FCanvas.InterpolationMode = prm.im ;
                }
              }
              finally {
                freeObject( ref img ) ;
              }
              return ;
            }
          }

          // While FCustomSize is set, the viewer sees a canvas the size of the rectangle.
          FCustomSize = true ;
          try {
            FCanvasSize = new Point( prm._rect.Width, prm._rect.Height ) ;
            if ( prm._graphic != null ) {
              drawGraphicBitmap( ref prm ) ;
            }
            else {
              // The symbol is prepared from the path and removed from the list again after
              // drawing.
              prm.sym = LorlaRel.RENNORIX.__Global.SymbolList().Prepare( _path ) ;
              if ( prm.sym != null ) {
                try {
                  drawGraphicBitmap( ref prm ) ;
                }
                finally {
                  LorlaRel.RENNORIX.__Global.SymbolList().InternalDelete( _path ) ;
                }
              }
            }
          }
          finally {
            FCustomSize = false ;
          }
        }
        catch ( Exception ) {
        }
      }

      /// <inheritdoc/>
      [ LorlaRel.RTL.__VerbDynamic( LorlaRel.RTL.VerbCommonAccess.ProtectedInternal ) ]
      protected internal override void draw_text(
                                          Rectangle          _rect,
                                          String             _text,
                                          String             _name,
                                          DRAROVEL_FontStyle     _style,
                                          int                _size,
                                          DRAROVEL_Color         _color,
                                          DRAROVEL_LabelAlignment _align,
                                          DRAROVEL_Color         _bgColor,
                                          int                _bgWidth
                                        )
      {
        // The font size is in points, the default unit of this Font constructor.
        Font         font  = new Font( _name, (float)_size, WinFormsFontStyle( _style ) ) ;
        Brush        brush = new SolidBrush( WinFormsColor( _color ) ) ;
        Brush        bg_brush ;
        StringFormat fmt   = new StringFormat( StringFormat.GenericTypographic ) ;
        Color        bg_color ;
        Pen          pen ;

        try {
          // Centre and right alignment are horizontal only; the text always starts at the top of
          // the rectangle.
          switch ( _align ) {
            case DRAROVEL_LabelAlignment.Center :
              fmt.LineAlignment = StringAlignment.Near ;
              fmt.Alignment     = StringAlignment.Center ;
              break ;
            case DRAROVEL_LabelAlignment.RightJustify :
              fmt.LineAlignment = StringAlignment.Near ;
              fmt.Alignment     = StringAlignment.Far ;
              break ;
            default :
              fmt.LineAlignment = StringAlignment.Near ;
              fmt.Alignment     = StringAlignment.Near ;
              break ;
          }

          // A background colour fills the rectangle and outlines it in the same colour with a
          // one-pixel pen.
          if ( _bgColor != DRAROVEL_Color.None ) {
            bg_color = WinFormsColor( _bgColor ) ;
            bg_brush = new SolidBrush( bg_color ) ;
            pen      = new Pen( bg_color, 1 ) ;
            try {
              FCanvas.FillRectangle( bg_brush, _rect ) ;
              FCanvas.DrawRectangle( pen, _rect ) ;
            }
            finally {
              freeObject( ref bg_brush ) ;
              freeObject( ref pen ) ;
            }
          }

          // A positive _bgWidth adds a black border of that width.
          if ( _bgWidth > 0 ) {
            pen = new Pen( WinFormsColor( DRAROVEL_Color.Black ), _bgWidth ) ;
            try {
              FCanvas.DrawRectangle( pen, _rect ) ;
            }
            finally {
              freeObject( ref pen ) ;
            }
          }

          // The text wraps within the rectangle using the typographic format.
          FCanvas.DrawString( _text, font, brush, _rect, fmt ) ;
        }
        finally {
          freeObject( ref fmt ) ;
          freeObject( ref brush ) ;
          freeObject( ref font ) ;
        }
      }

      /// <inheritdoc/>
      [ LorlaRel.RTL.__VerbDynamic( LorlaRel.RTL.VerbCommonAccess.ProtectedInternal ) ]
      protected internal override void draw_frame(
                                          Rectangle          _rect,
                                          DRAROVEL_Color         _color,
                                          int                _width
                                        )
      {
        // The rectangle is inset so that the pen, which straddles the outline, stays within _rect.
        // A width of 4 gives insets of 2 at the top-left and 1 at the bottom-right; a width of 3
        // gives 1 and 1.
        if ( ( _color != DRAROVEL_Color.None ) && ( _width > 0 ) ) {
          Pen pen = new Pen( WinFormsColor( _color ), _width ) ;
          try {
            int off1 = _width / 2 ;
            int off2 = ( _width - 1 ) / 2 ;
            Rectangle rct = Rect( _rect.Left + off1, _rect.Top + off1,
                                  _rect.Right - off2, _rect.Bottom - off2 ) ;
            FCanvas.DrawRectangle( pen, rct ) ;
          }
          finally {
            freeObject( ref pen ) ;
          }
        }
      }
    #endregion Unit private draw functions - platform dependent

    #region IGIS_ViewerParent
    /// <summary>
    /// These IGIS_ViewerParent members let a viewer reparented to this manager draw onto the page.
    /// The interactive callbacks do nothing here.
    /// </summary>
    public void ControlClose()
    {
        //not needed
    }
    /// <summary>
    /// Delegates to the layer overload with no layer, so the whole map is drawn.
    /// </summary>
    public void ControlDrawTexture( Object _bmp,
                                  DRAROVEL_Extent _extent,
                                  int _ppi
    )
    {
     ControlDrawTexture(_bmp, (DRAROVEL_LayerAbstract)null, _extent, _ppi);
    }

    /// <summary>
    /// Renders the viewer, or one layer, for _extent into the given DRAROVEL_Bitmap at _ppi. For
    /// the duration, the viewer is locked, its extent and RestrictedDrag are replaced, and the
    /// canvas size is set to the bitmap; the outer finally restores them all. It draws with
    /// FRenderer, so it works only while a page is being drawn.
    /// </summary>
    public void ControlDrawTexture( Object _bmp, DRAROVEL_LayerAbstract _layer, DRAROVEL_Extent _extent,
                                    int _ppi
    )
    {
        FWindow.Lock(); // assert thread locale
        Graphics gr;
        DRAROVEL_Bitmap bmp;
        DRAROVEL_RendererContext ctx;
        DRAROVEL_Extent old_extent = FWindow.VisibleExtent;
        bool drag = FWindow.RestrictedDrag;
        FCustomSize = true;
        try
        {
            bmp = _bmp as DRAROVEL_Bitmap;
            FCanvasSize = new Point(bmp.Width, bmp.Height);
            FWindow.RestrictedDrag = false;
            FWindow.VisibleExtent = _extent;

            // The bitmap is cleared to the viewer colour before the empty check, so an empty
            // viewer yields a plain background.
            bmp.Clear(FWindow.Color);
            if (FWindow.IsEmpty)
                return;

            ctx = new DRAROVEL_RendererContext();
            try
            {
                ctx.AssignBaseMap(bmp, false);
                ctx.AssignSelection(null, true);
                ctx.AssignCharts(null, true);
                ctx.AssignLabels(null, true);
                // Any context the shared renderer holds is released before it is bound to this
                // bitmap, and it is released again at the end.
                FRenderer.ReleaseContext();
                FRenderer.CreateContext(this, FWindow, ctx, new Point(0, 0), (int)RoundS(bmp.Width), (int)RoundS(bmp.Height), _ppi, FWindow.FontScale);
                try
                {
                    // Labels are registered afresh for this texture.
                    FWindow.LabelsReg.Reset();
                    FRenderer.PrepareDraw();

                    FWindow.BeginPaintInternal();
                    if (_layer != null)
                    {
                        DRAROVEL_Layer layer = _layer as DRAROVEL_Layer;
                        // A single layer is painted with its own transparency. A paint failure is
                        // rethrown unless the viewer's NotifyPaintException handles it.
                        FRenderer.LockTransparent(layer.Transparency);
                        try
                        {
                            try
                            {
                                layer.Renderer = FRenderer;
                                layer.Paint();
                            }
                            catch (Exception fe)
                            {
                                if (!FWindow.NotifyPaintException(layer.Name, fe))
                                    throw;
                            }
                        }
                        finally
                        {
                            FRenderer.UnlockTransparent();
                        }
                    }
                    else
                        FWindow.Draw(FRenderer, DRAROVEL_DrawMode.AllExcept3D);
                }
                finally
                {
                    FWindow.EndPaintInternal();

                    FRenderer.AfterDraw();
                    // Selection, charts and labels may come back as DRAROVEL_Bitmap or as a plain
                    // Bitmap. Both forms are merged onto the texture in that order.
                    gr = Graphics.FromImage((ctx.BaseMap as DRAROVEL_Bitmap).NativeBitmap as Bitmap);
                    try
                    {
                        if (ctx.Selection != null)
                        {
                            if (ctx.Selection is DRAROVEL_Bitmap)
                                DrawRendererTransparentBitmap(gr, (ctx.Selection as DRAROVEL_Bitmap).NativeBitmap as Bitmap,
                                                              FWindow.SelectionTransparency);
                            else
                                DrawRendererTransparentBitmap(gr, ctx.Selection as Bitmap,
                                                              FWindow.SelectionTransparency);
                        }
                        if (ctx.Charts != null)
                        {
                            if (ctx.Charts is DRAROVEL_Bitmap)
                                DrawRendererTransparentBitmap(gr, (ctx.Charts as DRAROVEL_Bitmap).NativeBitmap as Bitmap, 100);
                            else
                                DrawRendererTransparentBitmap(gr, ctx.Charts as Bitmap, 100);
                        }
                        if (ctx.Labels != null)
                        {
                            if (ctx.Labels is DRAROVEL_Bitmap)
                                DrawRendererTransparentBitmap(gr, (ctx.Labels as DRAROVEL_Bitmap).NativeBitmap as Bitmap, 100);
                            else
                                DrawRendererTransparentBitmap(gr, ctx.Labels as Bitmap, 100);
                        }
                    }
                    finally
                    {
                        gr.Dispose();
                    }
                }
            }
            finally
            {
                freeObject(ref ctx);
                FRenderer.ReleaseContext();
            }
        }
        finally
        {
            FCustomSize = false;
            FWindow.VisibleExtent = old_extent;
            FWindow.RestrictedDrag = drag;
            FWindow.Unlock(false);
        }
    }

    /// <summary>
    /// The page renderer, or null outside page drawing.
    /// </summary>
    public Object ControlRenderer()
    {
      Object r = FRenderer;
      return r;
    }

    public void ControlFlash(
      int _times,
      int _delay
    )
    {
    }

    public int ControlSystemPPI(
    )
    {
        // Both PPI values are the page resolution set at the start of each page.
        int r = FPPI;
        return r;
    }

    public int ControlPPI(
    )
    {
        int r = FPPI;
        return r;
    }

	public float ControlCanvasScale()
        {
            // The canvas scale is always 1.
            float r = 1.0f;
            return r;
        }

    public int ControlCanvasHeight(
    )
    {
      // Reports the custom size during map and graphic drawing, and the printer's print area
      // otherwise; ControlCanvasWidth does the same for the width.
      int r;
      if ( FCustomSize )
        r = FCanvasSize.Y;
      else
        r = FTGISPrinter.PrintArea.Height ;
      return r;
    }

    public int ControlCanvasWidth(
    )
    {
      int r;
      if ( FCustomSize )
        r = FCanvasSize.X;
      else
        r = FTGISPrinter.PrintArea.Width ;
      return r;
    }

    public void ControlRepaint(
    )
    {
    }

    public void ControlProcessMessages(
    )
    {
      //not needed
    }

    public bool ControlUpdateSynchronize(
      bool _interrupt
    )
    {
        // Always reports success, whatever _interrupt is.
        bool r = true;
      return r;
    }

    public void ControlUpdateWholeMap(
    )
    {
      //not needed
    }

    public void ControlUpdateProgressive(
    )
    {
      //not needed
    }

    public void ControlUpdateTopmost(
    )
    {
      //not needed
    }

    public void ControlUpdateBasemap(
    )
    {
      //not needed
    }

    public void ControlUpdateSelection(
    )
    {
      //not needed
    }

    public void ControlUpdateEditor(
     bool _final
    )
    {
      //not needed
    }

    public void ControlHourglassShow(
    )
    {
      //not needed
    }

    public void ControlHourglassHide(
    )
    {
      //not needed
    }

    public Boolean ControlHourglassShake(
    )
    {
        // Always returns false.
        Boolean r = false;
        return r;
    }

    public void ControlSet3DMode(
     DRAROVEL_Viewer3DMode _mode
    )
    {
      //not needed
    }

    public void ControlRaiseEditorChangeEvent(
      Object _sender
    )
    {
      //not needed
    }

    public void ControlAutoCenterViewport(
     double _dx,
     double _dy
    )
    {
      //not needed
    }

    public void ControlExtentChanged()
    {
      //not needed
    }

    /// <summary>
    /// Set associated viewer.
    /// </summary>
    /// <param name="_viewer">viewer object</param>
    /// <returns>
    ///   previous viewer object
    /// </returns>
    public Object SetViewer( Object _viewer )
    {
      // No viewer is kept here; both SetViewer and GetViewer return null.
      Object r = null ;
      return r ;
    }

    /// <summary>
    /// Get associated viewer.
    /// </summary>
    /// <returns>
    ///   viewer object
    /// </returns>
    public Object GetViewer()
    {
      Object r = null ;
      return r ;
    }
    #endregion

    /// <inheritdoc/>
    public DRAROVEL_Printer Printer
    {
      // Non-null only during a Print call.
      get {
        return FTGISPrinter ;
      }
    }

    /// <inheritdoc/>
    public DRAROVEL_PrintEvent BeforePrintEvent
    {
      get { return FBeforePrintEvent ; }
      set { FBeforePrintEvent = value ; }
    }

    /// <inheritdoc/>
    public DRAROVEL_PrintEvent AfterPrintEvent
    {
      get { return FAfterPrintEvent ; }
      set { FAfterPrintEvent = value ; }
    }

    /// <inheritdoc/>
    public DRAROVEL_PrintPageEvent PrintPageEvent
    {
      get { return FPrintPageEvent ; }
      set { FPrintPageEvent = value ; }
    }

    /// <inheritdoc/>
    public DRAROVEL_PrintPageEvent BeforePrintPageEvent
    {
      get { return FBeforePrintPageEvent ; }
      set { FBeforePrintPageEvent = value ; }
    }

    /// <inheritdoc/>
    public DRAROVEL_PrintPageEvent AfterPrintPageEvent
    {
      get { return FAfterPrintPageEvent ; }
      set { FAfterPrintPageEvent = value ; }
    }

    /// <inheritdoc/>
    public DRAROVEL_PrintMapEvent BeforePrintMapEvent
    {
      get { return FBeforePrintMapEvent ; }
      set { FBeforePrintMapEvent = value ; }
    }

    /// <inheritdoc/>
    public DRAROVEL_PrintMapEvent AfterPrintMapEvent
    {
      get { return FAfterPrintMapEvent ; }
      set { FAfterPrintMapEvent = value ; }
    }
  }
}
