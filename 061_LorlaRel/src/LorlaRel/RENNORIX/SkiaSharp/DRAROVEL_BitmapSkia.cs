/*
 * Wraps a SkiaSharp SKImage as a DRAROVEL_BitmapAbstract. It can create blank images, pixel
 * copies, images decoded from a file or stream, and can encode them out as PNG, GIF, JPEG, WebP or
 * BMP. Pixel access takes two calls in order: LockPixels copies the raster into a packed int
 * buffer and records the requested layout in the F-fields, and UnlockPixels must follow to write
 * that buffer back in the same layout (only when locked writable) and release it. The drawing
 * methods render a shape, symbol or glyph by building a temporary DRAROVEL_ViewerBmp over Master,
 * adding a one-shape vector layer and drawing it. The nested MetaClass singleton sends its factory
 * calls to the static do* methods.
 */
namespace LorlaRel.RENNORIX.SkiaSharp {
 using System ;
 using System.Drawing ;
 using System.Runtime.InteropServices;

 using global::SkiaSharp;
 using LorlaRel.RTL ;
 using LorlaRel.RENNORIX.Common ;

 /// <summary>
 ///   Internal bitmap object - SkiaSharp version.
 /// </summary>
 public partial class DRAROVEL_BitmapSkia : DRAROVEL_BitmapAbstract {

   #region Internal

     /// <summary>
     /// The backing image. Width, Height, Data, the pixel locks, encoding and Clear all read it, so
     /// most members need it to be non-null.
     /// </summary>
     internal SKImage FImage;
     /// <summary>
     /// The buffer handed out by the last LockPixels. It stays referenced until UnlockPixels writes
     /// it back and releases it.
     /// </summary>
     internal  int[]  FPixels;
     /// <summary>
     /// Set by LockPixels. UnlockPixels copies FPixels into the image only when this is true;
     /// otherwise it only releases the buffer.
     /// </summary>
     internal  bool   FWritable;
     /// <summary>
     /// Format recorded at lock time, so UnlockPixels undoes the same red/blue swap that LockPixels
     /// applied.
     /// </summary>
     internal  DRAROVEL_BitmapFormat  FFormat;
     /// <summary>
     /// Line order recorded at lock time, so UnlockPixels writes rows back in the same top-down or
     /// bottom-up order.
     /// </summary>
     internal  DRAROVEL_BitmapLinesOrder  FLinesOrder;
     /// <summary>
     /// The viewer made by CreateViewer. It is kept here so that the next CreateViewer call or
     /// doDestroy can release it.
     /// </summary>
     internal  object FViewer;
     protected internal override int fget_Width (
                                   ) {
      int result = FImage.Width;
      return result ;
     }

     protected internal override int fget_Height(
                                  ) {
      int result = FImage.Height;
      return result ;
     }

     /// <summary>
     /// PPI is not stored: the getter returns a constant 96 and the setter below discards its
     /// argument.
     /// </summary>
     protected internal override int fget_PPI(
                                  ) {
       int result = 96;

       return result;
     }

     protected internal override void fset_PPI(                   int _value ) {
     }

     /// <summary>
     /// Returns the live SKImage itself, so changes made through the returned object act on this
     /// bitmap.
     /// </summary>
     protected internal override object fget_Data(
                                  ) {
      return FImage;
     }

     /// <summary>
     /// Values that are not an SKImage are ignored. Otherwise the current image is released and
     /// replaced by a pixel copy of _value, so the caller keeps ownership of the object it passed
     /// in.
     /// </summary>
     protected internal override void fset_Data(                 object _value) {
      if ( !( _value is SKImage ) ) {
        return ;
      }

      object obj = FImage ;
      LorlaRel.RTL.__Global.FreeObject( ref obj ) ;
      FImage = obj as SKImage ;

      FImage = SKImage.FromPixelCopy( ( _value as SKImage ).PeekPixels() );
     }

     /// <summary>
     /// Releases the cached viewer before the image, then lets the base class finish its own
     /// teardown.
     /// </summary>
     protected internal override void doDestroy(
                                  ) {
       object obj = FViewer ;
       LorlaRel.RTL.__Global.FreeObject( ref obj ) ;
       FViewer = obj ;

       obj = FImage ;
       LorlaRel.RTL.__Global.FreeObject( ref obj ) ;
       FImage = obj as SKImage ;

       base.doDestroy();
     }

     /// <summary>
     /// Leaves FImage null. This constructor is used by the do* factories, which assign FImage
     /// right after construction.
     /// </summary>
     public DRAROVEL_BitmapSkia() {
      FImage    = null;
      FViewer     = null ;
     }

     /// <summary>
     /// Marks the bitmap as premultiplied, so LockPixels and UnlockPixels convert between straight
     /// and premultiplied channels. The temporary SKBitmap (created with isOpaque false) is
     /// released as soon as the image has been built from it.
     /// </summary>
     public  DRAROVEL_BitmapSkia (                                 int    _width ,
                                                               int    _height
                                                              )
       : base ()
     {
       Premultiplied = true ;

       var b = new SKBitmap( _width, _height, false);
       FImage = SKImage.FromBitmap(b);
       object obj = b ;
       LorlaRel.RTL.__Global.FreeObject( ref obj ) ;

       FViewer = null ;
     }

     // Creates bitmap object from Bitmap.
     public static DRAROVEL_BitmapAbstract FromBitmap (
                                 object _bmp
                               )
     {
       return doFromBitmap( DRAROVEL_BitmapSkia.MetaClass.Instance, _bmp ) ;
     }

     // Creates bitmap object from file.
     public static DRAROVEL_BitmapAbstract FromFile (
                                 string _path
                               )
     {
       return doFromFile( DRAROVEL_BitmapSkia.MetaClass.Instance, _path ) ;
     }

     // Creates bitmap object from stream.
     public static DRAROVEL_BitmapAbstract FromStream (
                                 object _stream
                               )
     {
       return doFromStream( DRAROVEL_BitmapSkia.MetaClass.Instance, _stream ) ;
     }

     /// <summary>
     /// Picks the encoder from the extension returned by GetFileExt: ".png", ".gif", ".jpg" and
     /// ".webp" use their own formats at quality 100, and any other extension, ".jpeg" included,
     /// falls through to the BMP branch.
     /// </summary>
     public override void ToFile(string _path) {
      var fs = new DRAROVEL_FileStream(_path, 65280);
      try {
        string ext;
        SKImage src = null;
        ext = LorlaRel.RENNORIX.__Global.GetFileExt(_path);

        if (ext == ".png") { this.FImage.Encode(SKEncodedImageFormat.Png, 100).SaveTo(fs); }
        else if(ext == ".gif") {this.FImage.Encode(SKEncodedImageFormat.Gif, 100).SaveTo(fs);}
        else if(ext == ".jpg") {this.FImage.Encode(SKEncodedImageFormat.Jpeg, 100).SaveTo(fs);}
        else if (ext == ".webp") {this.FImage.Encode(SKEncodedImageFormat.Webp, 100).SaveTo(fs);}
        else {
          // When Skia returns no data for the BMP encoding, the image is converted to a
          // System.Drawing bitmap and saved through that library instead.
          var data = this.FImage.Encode( SKEncodedImageFormat.Bmp, 100);
          if (data != null ) {
            data.SaveTo( fs ) ;
          }
          else {
              var bmp = __Global.SKImageToBitmap(this.FImage);
              bmp.Save(fs, System.Drawing.Imaging.ImageFormat.Bmp);
              bmp.Dispose();
          }
        }

      }
      finally {
        // The file stream is disposed even when encoding throws, so a failed save does not leave
        // the file open.
        fs.Dispose();
      }
     }

     /// <summary>
     /// Opens the file and hands the format choice to the four-argument ToStream.
     /// </summary>
     public override void ToFile(string _path, DRAROVEL_PixelFormat _format, DRAROVEL_PixelSubFormat _subformat, int _compression)
     {
      var fs = new DRAROVEL_FileStream(_path, 65280);
      try {
        ToStream(fs, _format, _subformat, _compression);
      }
      finally {
        fs.Dispose();
      }
     }

     /// <summary>
     /// Always writes BMP, with the same System.Drawing fallback as ToFile when Skia produces no
     /// BMP data. The stream is not closed here.
     /// </summary>
     public override void ToStream(object _stream) {

        var data = this.FImage.Encode(SKEncodedImageFormat.Bmp, 100);
        if ( data !=null) {
          data.SaveTo( _stream as System.IO.Stream ) ;
        }
        else {
          var bmp = __Global.SKImageToBitmap(this.FImage);
          bmp.Save(_stream as System.IO.Stream, System.Drawing.Imaging.ImageFormat.Bmp);
          bmp.Dispose();
        }

     }

     public override void ToStream(
                                 object _stream,
                                 DRAROVEL_PixelFormat _format,
                                 DRAROVEL_PixelSubFormat _subformat,
                                 int _compression) {
      // _format is never read. Only the subformat picks the encoder: None writes the image as it
      // stands (ToStream), JPEG takes _compression as its quality, PNG always uses 100. Any other
      // subformat writes nothing.
      switch (_subformat) {
        case DRAROVEL_PixelSubFormat.None:
          ToStream(_stream);
          break;
        case DRAROVEL_PixelSubFormat.JPEG:
          FImage.Encode(SKEncodedImageFormat.Jpeg, _compression).SaveTo(_stream as System.IO.Stream);
          break;
        case DRAROVEL_PixelSubFormat.PNG:
          FImage.Encode(SKEncodedImageFormat.Png, 100).SaveTo(_stream as System.IO.Stream);
          break;
      }
     }

     /// <summary>
     /// Uses the first pixel of the buffer (the top-left pixel, since Native order is top-down) as
     /// the key colour. Every pixel equal to it becomes 0, which is fully transparent. The buffer
     /// is locked writable, so UnlockPixels stores the result.
     /// </summary>
     public override void MakeTransparent() {
      if (FImage == null)
        return;
      int[] arr = null;
      LockPixels(ref arr, true, DRAROVEL_BitmapFormat.Native, DRAROVEL_BitmapLinesOrder.Native);

      var pixel=arr[0];
      if (arr != null)
        for (var i = 0; i < arr.Length; i++) {
          if (arr[i] == pixel)
            arr[i] = 0;
        }

      UnlockPixels();
     }

     /// <summary>
     /// Fills the raster in place with the given colour. When the image exposes no raster pixels,
     /// PeekPixels yields null and nothing happens.
     /// </summary>
     public override void Clear(DRAROVEL_Color _color) {
      var map = FImage.PeekPixels();
      if (map != null)
        map.Erase((SKColor)_color.ToARGB());
     }

     /// <summary>
     /// Hands out the pixels, one int per pixel and un-premultiplied, in the layout UnlockPixels
     /// reads back: 0xAARRGGBB for Native and ARGB (red and blue swapped for any other format),
     /// rows top-down for Native and Down (bottom-up for any other order). A buffer shorter than
     /// Width * Height is replaced.
     /// </summary>
     public override void LockPixels(ref int[] _pixels, bool _writable, DRAROVEL_BitmapFormat _format, DRAROVEL_BitmapLinesOrder _order) {
                int width  = FImage.Width ;
                int height = FImage.Height ;
                if ( _pixels == null || _pixels.Length < width * height )
                  _pixels = new int[ width * height ] ;

                // A format other than Native or ARGB swaps bytes 0 and 2 of each pixel. An order
                // other than Native or Down reads rows from the bottom up: with height 3, y=0
                // reads row 2 and y=2 reads row 0.
                bool swapBytes = !( _format == DRAROVEL_BitmapFormat.Native || _format == DRAROVEL_BitmapFormat.ARGB ) ;
                bool swapHorz  = !( _order == DRAROVEL_BitmapLinesOrder.Native || _order == DRAROVEL_BitmapLinesOrder.Down ) ;

                SKPixmap pixmap = FImage.PeekPixels();
                // An image without accessible raster pixels gives a zero pointer. The buffer is
                // then left as it was, yet it is still recorded as locked below.
                IntPtr ptr = pixmap != null ? pixmap.GetPixels() : IntPtr.Zero ;
                if ( ptr != IntPtr.Zero ) {
                  // The whole pixmap is copied once into managed memory. RowBytes is used for row
                  // addressing, so any padding at the end of each row is skipped.
                  byte[] barr = new byte[ pixmap.BytesSize ];
                  Marshal.Copy( ptr, barr, 0, pixmap.BytesSize );
                  int i = 0 ;
                  for ( int y = 0 ; y < height ; y++ ) {
                    int row = swapHorz ? height - 1 - y : y ;
                    for ( int x = 0 ; x < width ; x++ ) {
                      int rowPos = row * pixmap.RowBytes + x * 4;
                      int alpha = barr[ rowPos + 3 ];
                      int low   = swapBytes ? barr[ rowPos + 2 ] : barr[ rowPos + 0 ];
                      int mid   = barr[ rowPos + 1 ];
                      int high  = swapBytes ? barr[ rowPos + 0 ] : barr[ rowPos + 2 ];
                      // Undoes premultiplication for partly transparent pixels. For example, a
                      // stored channel of 64 with alpha 128 gives 64*255/128 = 127 after integer
                      // division. Math.Min caps the results at 255, and alpha 0 and 255 are left
                      // as they are to avoid dividing by zero or doing needless work.
                      if ( this.Premultiplied && alpha != 255 && alpha != 0 ) {
                        low  = Math.Min( 255, low  * 255 / alpha );
                        mid  = Math.Min( 255, mid  * 255 / alpha );
                        high = Math.Min( 255, high * 255 / alpha );
                      }
                      // Packs byte 3 into bits 24-31, so any alpha of 128 or more makes the int
                      // negative.
                      _pixels[ i++ ] = ( alpha << 24 ) | ( high << 16 ) | ( mid << 8 ) | low ;
                    }
                  }
                }

                // The lock parameters are stored for UnlockPixels, which needs them to reverse
                // this exact layout.
                FPixels     = _pixels ;
                FWritable   = _writable ;
                FFormat     = _format ;
                FLinesOrder = _order ;
     }

     /// <summary>
     /// Does nothing when no buffer is locked. A read-only lock skips the write-back and only
     /// releases FPixels.
     /// </summary>
     public override void UnlockPixels() {
                  if ( FPixels == null )
                    return ;

                int y, x, i, startRow, drow;
                bool swapBytes, swapHorz;
                SKPixmap pixmap;
                IntPtr ptr;
                byte[] barr;

                if ( FWritable ) {
                  switch( FFormat ) {
                    case DRAROVEL_BitmapFormat.Native:
                      swapBytes = false ;
                      break;

                    case DRAROVEL_BitmapFormat.ARGB:
                      swapBytes = false ;
                      break;

                    default :
                      swapBytes = true ;
                      break;
                  }

                  switch( FLinesOrder ) {
                    case DRAROVEL_BitmapLinesOrder.Native:
                      swapHorz = false ;
                      break;

                    case DRAROVEL_BitmapLinesOrder.Down:
                      swapHorz = false ;
                      break;

                    default :
                      swapHorz = true ;
                      break;
                  }

                  // The current pixmap is copied into managed memory first, so that row padding
                  // survives the final whole-block copy back.
                  pixmap = FImage.PeekPixels();

                  if ( pixmap == null ) {
                    return ;
                  }

                  ptr = pixmap.GetPixels();
                  if ( ptr == IntPtr.Zero )
                    return;

                  barr = new byte[ pixmap.BytesSize ];
                  Marshal.Copy(ptr, barr, 0, pixmap.BytesSize);

                  // For bottom-up order, writing starts at the last row and drow steps by -1. For
                  // top-down order it starts at row 0 with a step of +1.
                  drow = FImage.Height
                         ;
                  if ( swapHorz ) {
                    startRow             = drow - 1 ;
                    drow                 = -1 ;
                  }
                  else {
                    startRow             = 0 ;
                    drow                 = 1 ;
                  }

                  var width = FImage.Width;
                  i = 0 ;
                  int pixel ;
                  int rowPos;

                  // The swapped branch writes the int's low byte to memory byte 2 and bits 16-23
                  // to byte 0. This mirrors the swap in LockPixels.
                  if ( swapBytes ) {
                    for ( y = 0 ; y < FImage.Height ; y++ ) {
                      for ( x = 0 ; x < width ; x++ ) {
                        rowPos = startRow * pixmap.RowBytes + x * 4;
                        pixel = FPixels[i];

                        var alpha = (byte)(pixel >> 24 & 255);
                        var blue = (byte)(pixel & 255);
                        var green = (byte)(pixel >>  8 & 255);
                        var red = (byte)(pixel >> 16 & 255);

                        // Premultiplies again. Alpha 0 zeroes every channel here. Integer
                        // truncation can shift a value: the 127 from the LockPixels example
                        // becomes 127*128/255 = 63 rather than the stored 64.
                        if ( this.Premultiplied && alpha != 255 ) {
                          blue  = (byte)(blue  * alpha / 255);
                          green = (byte)(green * alpha / 255);
                          red   = (byte)(red   * alpha / 255);
                        }

                        barr[ rowPos + 3 ] = alpha;
                        barr[ rowPos + 2 ] = blue;
                        barr[ rowPos + 1 ] = green;
                        barr[ rowPos + 0 ] = red;

                        i++;
                      }
                      startRow += drow;
                    }
                  }
                  else {
                    for ( y = 0 ; y < FImage.Height ; y++ ) {
                      for ( x = 0 ; x < width ; x++ ) {
                        rowPos = startRow * pixmap.RowBytes + x * 4;
                        pixel = FPixels[i];

                        byte alpha = (byte)(pixel >> 24 & 255);
                        byte red = (byte)(pixel >> 16 & 255);
                        byte green = (byte)(pixel >>  8 & 255);
                        byte blue = (byte)(pixel & 255);

                        if ( this.Premultiplied && alpha != 255 ) {
                          red  = (byte)(red * alpha / 255);
                          green = (byte)(green * alpha / 255);
                          blue = (byte)(blue * alpha / 255);
                        }

                        barr[ rowPos + 3 ] = alpha;
                        barr[ rowPos + 0 ] = blue;
                        barr[ rowPos + 1 ] = green;
                        barr[ rowPos + 2 ] = red;

                        i++;
                      }
                      startRow += drow;
                    }
                  }

                  // One copy writes the whole modified block back into the image's pixel memory.
                  Marshal.Copy( barr, 0, ptr, pixmap.BytesSize);
                  barr = null;
                }

                // The buffer is handed to FreeObject, and FPixels takes whatever that call leaves
                // in the reference.
                object obj = FPixels ;
                LorlaRel.RTL.__Global.FreeObject( ref obj ) ;
                FPixels = obj as int[] ;
     }

     public override void DrawShape (             object _shape ,
                                                  bool    _outline,
                                       ref        double  _scale ,
                                       ref        Point   _offset
                                    )
     {
       // Uses 0 for ppi, which leaves the viewer on its default resolution.
       DrawShape( _shape, 0, _outline, ref _scale, ref _offset) ;
     } // DrawShape

     /// <summary>
     /// Uses LightGray fill and DimGray lines as the default colours.
     /// </summary>
     public override void DrawShape (             object _shape ,
                                                  Int32   _ppi  ,
                                                  bool    _outline,
                                       ref        double  _scale ,
                                       ref        Point   _offset
                                    )
     {
     ///   <summary>
       ///     Draws Shape into the current bitmap.
       ///   </summary>
       ///   <param name="_shape">DRAROVEL_Shape object</param>
       ///   <param name="_ppi">
       ///     screen resolution in PPI; 0 for default (tkw resolution)
       ///   </param>
       ///   <param name="_outline">
       ///     if true then draw without filling
       ///   </param>
       DrawShape(_shape, _ppi, _outline, DRAROVEL_Color.LightGray, DRAROVEL_Color.DimGray, ref _scale, ref _offset);
     }


    public override void DrawShape(object _shape,
                                                  Int32 _ppi,
                                                  bool _outline,
                                                  DRAROVEL_Color _areacolor,
                                                  DRAROVEL_Color _linecolor,
                                       ref double _scale,
                                       ref Point _offset
      ) {

      /// <summary>
      ///   Draws Shape into the current bitmap.
      ///   </summary>
      ///   <param name="_shape">DRAROVEL_Shape object</param>
      ///   <param name="_ppi">    
      ///     screen resolution in PPI; 0 for default (tkw resolution)
      ///   </param>
      ///   <param name="_outline">
      ///     if true then draw without filling
      ///   </param>
      ///   <param name="_scale">
      ///     scale in pixels (parameter output)
      ///   </param>
      DRAROVEL_LayerVector l;
      DRAROVEL_ViewerBmp viewer;
      DRAROVEL_Shape shape = _shape as DRAROVEL_Shape;
      DRAROVEL_Shape nshape;
      DRAROVEL_Extent extent;

      // A temporary viewer over Master renders straight into this bitmap. It is released in the
      // finally block.
      viewer = new DRAROVEL_ViewerBmp(Master, (DRAROVEL_RendererAbstract)null);
      try {
        if (_ppi > 0) { viewer.CustomPPI = _ppi; }

        viewer.Color = DRAROVEL_Color.White;

        l = new DRAROVEL_LayerVector();

        // The layer takes the source shape's coordinate system so that its points keep their
        // meaning. AddShape puts a copy into the layer, and the extent is later read from that
        // copy.
        if (shape.Layer != null) { l.CS = shape.Layer.CS; }

        nshape = l.AddShape(shape);

        viewer.Add(l);

        // When the shape is locked below Projection and its layer has a viewer, the temporary
        // viewer takes that viewer's CS so that the points are reprojected the same way.
        if (shape.LockLevel < DRAROVEL_Lock.Projection) {
          if (shape.Layer != null && shape.Layer.Viewer != null) {
            // recalculate points only when source shape is in geographical
            viewer.CS = shape.Layer.Viewer.Ref.CS; // enforce recalculation
          }
        }
        viewer.FullExtent();

        // Shape-level styles are ignored, so only the widths and colours set below apply. An
        // outline is drawn only when _outline is true.
        l.IgnoreShapeParams = true;
        l.Params.Line.Width = -3;
        l.Params.Line.Color = _linecolor;
        if (_outline) {
          l.Params.Area.OutlineWidth = -3;
          l.Params.Area.OutlineColor = _linecolor;
        }                            
        else
          l.Params.Area.OutlineWidth = 0;
          
        l.Params.Area.Color = _areacolor;
        viewer.Draw();
        extent = nshape.ProjectedExtent;

        // The scale is the screen length of the extent's diagonal divided by its map length. For
        // example, map corners (0,50) and (100,0) give a map diagonal of 111.8; screen points
        // (10,10) and (210,110) give 223.6, so _scale is 2. A single-point extent divides 0 by 0
        // and gives NaN.
        var ptUl = LorlaRel.RENNORIX.__Global.GisPoint(extent.XMin, extent.YMax);
        var ul = viewer.MapToScreen(ptUl);
        var ptBr = LorlaRel.RENNORIX.__Global.GisPoint(extent.XMax, extent.YMin);
        var br = viewer.MapToScreen(ptBr);

        _scale = Math.Sqrt(LorlaRel.RTL.__Global.Sqr((double)(ul.X - br.X)) + LorlaRel.RTL.__Global.Sqr((double)(ul.Y - br.Y))) /
                 Math.Sqrt(LorlaRel.RTL.__Global.Sqr(ptUl.X - ptBr.X) + LorlaRel.RTL.__Global.Sqr(ptUl.Y - ptBr.Y));

        // _offset is the screen position of the extent's upper-left corner.
        _offset = ul;
      }
      finally {
        object obj = viewer ;
        LorlaRel.RTL.__Global.FreeObject( ref obj ) ;
      }
      return;
    }

    public override void DrawSymbol(string _name) {
      DrawSymbol(_name, 0);
    }

    /// <summary>
    /// RenderColor is passed as both the fill colour and the line colour.
    /// </summary>
    public override void DrawSymbol(string _name, int _ppi) {
      DrawSymbol(_name, _ppi, DRAROVEL_Color.RenderColor, DRAROVEL_Color.RenderColor);
    }

    public override void DrawSymbol(string _name, int _ppi, DRAROVEL_Color _areacolor, DRAROVEL_Color _linecolor) {
      DRAROVEL_LayerVector l;
      DRAROVEL_Shape shape;
      DRAROVEL_ViewerBmp viewer;
      viewer = new DRAROVEL_ViewerBmp(Master, (DRAROVEL_RendererAbstract)null);
      try {
        if (_ppi > 0) { viewer.CustomPPI = _ppi; }

        viewer.Color = DRAROVEL_Color.None;
        l = new DRAROVEL_LayerVector();
        l.Open();
        // A single point at (0,0) inside a fixed extent of -90..90 puts the symbol at the centre
        // of the drawing.
        shape = l.CreateShape(DRAROVEL_ShapeType.Point);
        shape.AddPart(); shape.AddPoint(LorlaRel.RENNORIX.__Global.GisPoint(0, 0)); shape.AddPart();


        l.Extent = LorlaRel.RENNORIX.__Global.GisExtent(-90.0, -90.0, 90.0, 90.0);

        l.Params.Marker.Color = _areacolor;
        // The marker size is the negated two-thirds of the viewer width, rounded. A 48-pixel wide
        // bitmap gives -32.
        l.Params.Marker.Size = -(int)LorlaRel.RTL.__Global.RoundS(viewer.Width * 2.0 / 3.0);
        l.Params.Marker.OutlineColor = _linecolor;
        l.Params.Marker.Symbol = LorlaRel.RENNORIX.__Global.SymbolList().Prepare(_name);

        viewer.Add(l);
        // AutoCenter is forced on for drawing and the symbol's own setting is restored afterwards.
        // The symbol comes from the shared SymbolList, so the change would otherwise remain in
        // place.
        var ac = l.Params.Marker.Symbol.AutoCenter;
        l.Params.Marker.Symbol.AutoCenter = true;
        viewer.FullExtent();

        viewer.Draw();
        l.Params.Marker.Symbol.AutoCenter = ac;
      }
      finally {
        object obj = viewer ;
        LorlaRel.RTL.__Global.FreeObject( ref obj ) ;
      }
    }


    public override void DrawGlyph(object _symbol, int _ppi, DRAROVEL_Color _color, bool _enabled) {
      DRAROVEL_LayerVector l;
      DRAROVEL_Shape shape;
      DRAROVEL_ViewerBmp viewer;

      viewer = new DRAROVEL_ViewerBmp(Master, (DRAROVEL_RendererAbstract)null);
      try {
        // Unlike DrawSymbol, the PPI is assigned even when it is 0.
        viewer.CustomPPI = _ppi;
        viewer.Color = DRAROVEL_Color.None;
        l = new DRAROVEL_LayerVector();
        l.Open();
        shape = l.CreateShape(DRAROVEL_ShapeType.Point);
        shape.AddPart(); shape.AddPoint(LorlaRel.RENNORIX.__Global.GisPoint(0, 0)); shape.AddPart();


        l.Extent = LorlaRel.RENNORIX.__Global.GisExtent(-90.0, -90.0, 90.0, 90.0);

        l.Params.Marker.Color = _color;
        // The marker is sized from the viewer height, and one colour is used for both fill and
        // outline. _enabled is not read.
        l.Params.Marker.Size = -viewer.Height;
        l.Params.Marker.OutlineColor = _color;
        // _symbol must be a DRAROVEL_SymbolAbstract. Any other object becomes null here, and the
        // AutoCenter read below then throws.
        l.Params.Marker.Symbol = _symbol as DRAROVEL_SymbolAbstract;

        viewer.Add(l);
        var ac = l.Params.Marker.Symbol.AutoCenter;
        l.Params.Marker.Symbol.AutoCenter = true;
        viewer.FullExtent();

        viewer.Draw();
        l.Params.Marker.Symbol.AutoCenter = ac;
      }
      finally {
        object obj = viewer ;
        LorlaRel.RTL.__Global.FreeObject( ref obj ) ;
      }
    }

    /// <summary>
    /// Releases any previous viewer before making a new one over Master. The stored instance is the
    /// one doDestroy later releases.
    /// </summary>
    public override IInterface CreateViewer() {
      object obj = FViewer ;
      LorlaRel.RTL.__Global.FreeObject( ref obj ) ;
      FViewer = obj ;

      FViewer = new DRAROVEL_ViewerBmp( Master, (DRAROVEL_RendererAbstract)null ) ;
      IInterface result = (IGIS_Viewer)FViewer as IInterface ;
      return result ;
    }

    public override DRAROVEL_BitmapAbstract.MetaClass GetMetaClass() {
      return MetaClass.Instance;
    }

    /// <summary>
    /// Returns null when _bmp is not an SKImage. Otherwise the new bitmap gets a pixel copy of the
    /// source raster, independent of the caller's image. _meta is not read.
    /// </summary>
    public static DRAROVEL_BitmapAbstract doFromBitmap (
                                DRAROVEL_BitmapAbstract.MetaClass _meta,
                                object _bmp
                              )
    {
      DRAROVEL_BitmapAbstract result ;
      if ( !( _bmp is SKImage ) ) {
        result = null ;
        return result ;
      }

      SKPixmap pixmap = ( (SKImage) _bmp ).PeekPixels();

      result = new DRAROVEL_BitmapSkia();
      ( result as DRAROVEL_BitmapSkia ).FImage = SKImage.FromPixelCopy( pixmap );


      return result;
    }

    public static DRAROVEL_BitmapAbstract doFromFile (
                                DRAROVEL_BitmapAbstract.MetaClass _meta,
                                string _path
                              )
    {
      DRAROVEL_BitmapAbstract result;
      DRAROVEL_FileStream  fs ;

      // The result is built before decoding so that it can be released if opening or decoding
      // throws. The exception is then rethrown unchanged.
      result = new DRAROVEL_BitmapSkia(); ;
      try {
        fs = new DRAROVEL_FileStream(
            _path,
            64
        ) ;
        try {
          var bmp = SKBitmap.Decode( fs ) ;
          ( result as DRAROVEL_BitmapSkia ).FImage = SKImage.FromBitmap( bmp ) ;
        }
        finally {
          // The file stream is closed whether or not decoding succeeds.
          fs.Dispose() ;
        }
      }
      catch( Exception ) {
        object obj = result ;
        LorlaRel.RTL.__Global.FreeObject( ref obj ) ;
        result = obj as DRAROVEL_BitmapAbstract ;
        throw;
      }

      return result ;
    }

    public static DRAROVEL_BitmapAbstract doFromStream (
                                DRAROVEL_BitmapAbstract.MetaClass _meta,
                                object _stream
                              )
    {
      DRAROVEL_BitmapAbstract  result;

      // The stream's contents are read into SKData and decoded. This method does not dispose
      // _stream. On failure the half-built result is released and the exception is rethrown.
      result = new DRAROVEL_BitmapSkia();
      try {
        var ms = SKData.Create(_stream as System.IO.Stream);
        var bmp = SKBitmap.Decode(ms);
        ( result as DRAROVEL_BitmapSkia ).FImage = SKImage.FromBitmap( bmp ) ;
      }
      catch( Exception ) {
        object obj = result ;
        LorlaRel.RTL.__Global.FreeObject( ref obj ) ;
        result = obj as DRAROVEL_BitmapAbstract ;
        throw;
      }


      return result;
    }

    /// <summary>
    ///  Bitmap object metaclass.
    /// </summary>
    public new  class MetaClass : DRAROVEL_BitmapAbstract.MetaClass {
      /// <summary>
      ///   Returns an instance of the meta class.
      /// </summary>
      static public readonly DRAROVEL_BitmapSkia.MetaClass Instance ; 

      /// <summary>
      ///   Constructor.
      /// </summary>
      protected internal MetaClass()
        : base()
      {
      }

      /// <summary>
      /// The static constructor creates the single Instance, which all the static factories and
      /// GetMetaClass return or pass along.
      /// </summary>
      static MetaClass() {
        Instance = new DRAROVEL_BitmapSkia.MetaClass();
      }


      public override System.Type ActualType() {
        return typeof(DRAROVEL_BitmapSkia);
      }

      public object @new() {
          return new DRAROVEL_BitmapSkia();
      }

      /// <summary>
      /// Same as new DRAROVEL_BitmapSkia(width, height), so the result is premultiplied.
      /// </summary>
      public object  @new( int  _width, 
                            int  _height ) {

          return new DRAROVEL_BitmapSkia( _width, _height );
      }

      /// <summary>
      ///  Constructor.
      ///  Creates bitmap object from Bitmap.
      /// </summary>
      /// <param name="_bmp">bitmap object</param>
      /// <returns>bitmap object</returns>
      public override DRAROVEL_BitmapAbstract  FromBitmap ( object _bmp
                           ) {
        // Passes itself as _meta. The do* methods ignore it and always build a
        // DRAROVEL_BitmapSkia.
        return DRAROVEL_BitmapSkia.doFromBitmap( this, _bmp );
      }

      /// <summary>
      ///   Constructor.
      ///   Creates bitmap object from file.
      /// </summary>
      /// <param name="_path">system file patch</param>
      /// <returns>bitmap object</returns>
      public  override DRAROVEL_BitmapAbstract FromFile (
                            String  _path
                    )  {
        return DRAROVEL_BitmapSkia.doFromFile ( this, _path ) ;
      }

      /// <summary>
      ///   Constructor.
      ///   Creates bitmap object from stream.
      /// </summary>
      /// <param name="_stream">steam object</param>
      /// <returns>bitmap object</returns>
      public override DRAROVEL_BitmapAbstract  FromStream (
                          Object _stream
                    ) {
        return DRAROVEL_BitmapSkia.doFromStream( this, _stream );
      }
    }
  #endregion
 }
}
