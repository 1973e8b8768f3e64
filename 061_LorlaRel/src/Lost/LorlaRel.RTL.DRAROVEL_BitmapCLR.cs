namespace LorlaRel.RTL {
    using System;
    using System.Drawing;
    using System.Drawing.Imaging;
    using System.IO;
    using System.Runtime.InteropServices;

    using LorlaRel.RENNORIX;

    /// <summary>
    ///   Bitmap adaptation over a GDI+ (System.Drawing) bitmap, as DRAROVEL_BitmapFactoryCLR creates
    ///   it (written from the factory and the callers of the bitmap's native data, beside the
    ///   SharpDX and SkiaSharp adaptations). Pixels are held as 32-bit ARGB, rows top-down.
    /// </summary>
    public class DRAROVEL_BitmapCLR : DRAROVEL_BitmapAbstract
    {
        internal Bitmap iData;
        /// <summary>
        /// The buffer handed out by LockPixels, held by reference. It is emptied by UnlockPixels to
        /// mark the pixels unlocked.
        /// </summary>
        internal int[] iDataLock;
        /// <summary>
        /// True only for a writable lock; only then does UnlockPixels write the buffer back.
        /// </summary>
        internal bool iLocked;
        internal DRAROVEL_BitmapFormat iFormat;
        internal DRAROVEL_BitmapLinesOrder iLinesOrder;
        internal object prevChild;

        /// <summary>
        /// __Global.FreeObject takes a ref object. Whatever it leaves in the local is copied back,
        /// so the caller's field is updated too.
        /// </summary>
        private static void FreeObject<T>( ref T _obj ) where T : class
        {
            object obj = _obj;
            LorlaRel.RTL.__Global.FreeObject( ref obj ) ;
            _obj = (T)obj;
        }

        /// <inheritdoc/>
        protected internal override int fget_Width()
        {
            // A bitmap without pixel data reports a size of 0 by 0.
            return iData == null ? 0 : iData.Width;
        }

        /// <inheritdoc/>
        protected internal override int fget_Height()
        {
            return iData == null ? 0 : iData.Height;
        }

        /// <inheritdoc/>
        protected internal override int fget_PPI()
        {
            // A bitmap without pixel data reports the screen default of 96.
            if ( iData == null )
                return 96;
            // Only the horizontal resolution is read, rounded: 95.9 dpi reports 96.
            return (int)LorlaRel.RTL.__Global.RoundS( iData.HorizontalResolution );
        }

        /// <inheritdoc/>
        protected internal override void fset_PPI( int _value )
        {
            // Zero and negative values are ignored, as is a bitmap without pixel data.
            if ( ( iData == null ) || ( _value <= 0 ) )
                return;
            iData.SetResolution( _value, _value );
        }

        /// <inheritdoc/>
        protected internal override object fget_Data()
        {
            // Returns the internal Bitmap itself, not a copy, so the caller must not dispose it.
            return iData;
        }

        /// <inheritdoc/>
        protected internal override void fset_Data( object _value )
        {
            // The incoming bitmap is copied into a new 32-bit ARGB bitmap, so the caller keeps
            // ownership of its own object. Anything that is not an image leaves no pixel data.
            FreeObject( ref iData ) ;
            if ( !( _value is Image ) )
                return;
            Image img = _value as Image;
            iData = new Bitmap( img.Width, img.Height, PixelFormat.Format32bppArgb );
            // Keeps the source DPI, so PPI survives the copy.
            iData.SetResolution( img.HorizontalResolution, img.VerticalResolution );
            using ( Graphics g = Graphics.FromImage( iData ) )
            {
                // Starts from full transparency, so transparent areas of the source stay
                // transparent.
                g.Clear( Color.Transparent );
                // The target rectangle is given in pixels. Without it, DrawImage would rescale by
                // the DPI difference between source and target.
                g.DrawImage( img, new Rectangle( 0, 0, img.Width, img.Height ) );
            }
        }

        /// <inheritdoc/>
        public override object GetData( object _target )
        {
            // _target does not affect the result.
            return fget_Data();
        }

        /// <inheritdoc/>
        protected internal override void doDestroy()
        {
            // The child viewer was built over iData, so it is freed before the bitmap it draws
            // into.
            FreeObject( ref prevChild ) ;
            FreeObject( ref iData ) ;
            base.doDestroy();
        }

        /// <summary>
        ///   Create an empty bitmap.
        /// </summary>
        public DRAROVEL_BitmapCLR()
        {
            iData = null;
            prevChild = null;
        }

        /// <summary>
        ///   Create a transparent bitmap of the given size; a zero width or height leaves it
        ///   without pixel data.
        /// </summary>
        public DRAROVEL_BitmapCLR( int _width, int _height )
        {
            iData = null;
            prevChild = null;
            // Only zero is screened. A negative size reaches new Bitmap, which throws
            // ArgumentException.
            if ( ( _width != 0 ) && ( _height != 0 ) )
            {
                iData = new Bitmap( _width, _height, PixelFormat.Format32bppArgb );
                using ( Graphics g = Graphics.FromImage( iData ) )
                    g.Clear( Color.Transparent );
            }
        }

        /// <summary>
        ///   Create from a native bitmap.
        /// </summary>
        public static DRAROVEL_BitmapAbstract FromBitmap( object _bmp )
        {
            return FromBitmap( DRAROVEL_BitmapCLR.MetaClass.Instance, _bmp ) ;
        }

        /// <summary>
        ///   Create from a file.
        /// </summary>
        public static DRAROVEL_BitmapAbstract FromFile( string _path )
        {
            return FromFile( DRAROVEL_BitmapCLR.MetaClass.Instance, _path ) ;
        }

        /// <summary>
        ///   Create from a stream.
        /// </summary>
        public static DRAROVEL_BitmapAbstract FromStream( object _stream )
        {
            return FromStream( DRAROVEL_BitmapCLR.MetaClass.Instance, _stream ) ;
        }

        internal static ImageFormat formatFromExt( string _path )
        {
            // Anything but these extensions is written as BMP.
            string ext = LorlaRel.RENNORIX.__Global.GetFileExt( _path ).ToLowerInvariant();
            // The extension is lower-cased first, so "MAP.PNG" is written as PNG.
            if ( ext == ".png" )
                return ImageFormat.Png;
            else if ( ( ext == ".jpg" ) || ( ext == ".jpeg" ) )
                return ImageFormat.Jpeg;
            else if ( ext == ".gif" )
                return ImageFormat.Gif;
            else if ( ( ext == ".tif" ) || ( ext == ".tiff" ) )
                return ImageFormat.Tiff;
            else
                return ImageFormat.Bmp;
        }

        internal static ImageFormat formatFromSubFormat( DRAROVEL_PixelSubFormat _subformat )
        {
            // Only JPEG and PNG are honoured; every other subformat is written as BMP.
            if ( _subformat == DRAROVEL_PixelSubFormat.JPEG )
                return ImageFormat.Jpeg;
            else if ( _subformat == DRAROVEL_PixelSubFormat.PNG )
                return ImageFormat.Png;
            else
                return ImageFormat.Bmp;
        }

        /// <inheritdoc/>
        public override void ToFile( string _path )
        {
            if ( iData == null )
                return;
            // The format follows the path's extension, whatever the current pixel content.
            iData.Save( _path, formatFromExt( _path ) );
        }

        /// <inheritdoc/>
        public override void ToFile( string _path, DRAROVEL_PixelFormat _format, DRAROVEL_PixelSubFormat _subformat,
                                     int _compression )
        {
            // FileMode.Create truncates an existing file. Without pixel data, an empty file is
            // left behind.
            using ( FileStream file = new FileStream( _path, FileMode.Create, FileAccess.Write ) )
                ToStream( file, _format, _subformat, _compression ) ;
        }

        /// <inheritdoc/>
        public override void ToStream( object _stream )
        {
            // Always writes BMP, whatever the stream was opened for.
            if ( iData == null )
                return;
            iData.Save( _stream as Stream, ImageFormat.Bmp );
        }

        /// <inheritdoc/>
        public override void ToStream( object _stream, DRAROVEL_PixelFormat _format, DRAROVEL_PixelSubFormat _subformat,
                                       int _compression )
        {
            if ( iData == null )
                return;
            iData.Save( _stream as Stream, formatFromSubFormat( _subformat ) );
        }

        /// <inheritdoc/>
        public override void MakeTransparent()
        {
            // The colour of the top-left pixel is the key: every pixel equal to it becomes
            // transparent.
            if ( iData == null )
                return;
            iData.MakeTransparent( iData.GetPixel( 0, 0 ) );
        }

        /// <inheritdoc/>
        public override void Clear( DRAROVEL_Color _color )
        {
            if ( iData == null )
                return;
            using ( Graphics g = Graphics.FromImage( iData ) )
            {
                g.CompositingMode = System.Drawing.Drawing2D.CompositingMode.SourceCopy;
                // The uint ARGB is reinterpreted, not range-checked: 0xFF0000FF becomes -16776961,
                // which is opaque blue.
                g.Clear( Color.FromArgb( unchecked( (int)_color.ARGB ) ) );
            }
        }

        /// <summary>
        ///   Copies the bitmap into an int buffer, one ARGB int per pixel in row-major order:
        ///   rows bottom-up for a non-native line order, red and blue swapped for a non-native
        ///   format. A buffer shorter than Width * Height is replaced. Only a writable lock is
        ///   written back by UnlockPixels.
        /// </summary>
        public override void LockPixels( ref int[] _pixels, bool _writable, DRAROVEL_BitmapFormat _format, DRAROVEL_BitmapLinesOrder _order )
        {
            int w = Width;
            int h = Height;
            // A buffer at least Width * Height long is reused, and a longer one keeps its extra
            // length. A 100 by 50 bitmap needs 5000 ints.
            if ( ( _pixels == null ) || ( _pixels.Length < w * h ) )
                _pixels = new int[w * h];
            // A swap is needed only when the requested format is neither Native nor the platform's
            // native format. The same holds for line order below.
            bool dynFmt = !( ( _format == DRAROVEL_BitmapFormat.Native ) || ( _format == DRAROVEL_Bitmap.NativeFormat() ) );
            bool dynLo = !( ( _order == DRAROVEL_BitmapLinesOrder.Native ) || ( _order == DRAROVEL_Bitmap.NativeLineOrder() ) );
            if ( iData != null )
            {
                // The lock converts to 32-bit ARGB whatever the bitmap's stored format. Stride may
                // exceed Width * 4, so rows are copied one at a time from Scan0 + row * Stride.
                BitmapData bd = iData.LockBits( new Rectangle( 0, 0, w, h ), ImageLockMode.ReadOnly, PixelFormat.Format32bppArgb );
                try
                {
                    int[] row = new int[w];
                    for ( int y = 0 ; y < h ; y++ )
                    {
                        // Bottom-up mapping: with h = 3, output row 0 comes from bitmap row 2.
                        int sy = dynLo ? h - 1 - y : y;
                        Marshal.Copy( bd.Scan0 + sy * bd.Stride, row, 0, w );
                        for ( int x = 0 ; x < w ; x++ )
                        {
                            int v = row[x];
                            if ( dynFmt )
                                v = (int)( ( (uint)v & 0xFF00FF00u ) | ( ( (uint)v & 0x00FF0000u ) >> 16 ) | ( ( (uint)v & 0x000000FFu ) << 16 ) );
                            _pixels[y * w + x] = v;
                        }
                    }
                }
                finally
                {
                    iData.UnlockBits( bd );
                }
            }
            // Kept by reference: edits the caller makes to the array before UnlockPixels are what
            // gets written back.
            iDataLock = _pixels;
            iLocked = _writable;
            iFormat = _format;
            iLinesOrder = _order;
        }

        /// <inheritdoc/>
        public override void UnlockPixels()
        {
            // An empty buffer makes this a no-op; a read-only lock is only dropped.
            int cnt = ( iDataLock != null ) ? iDataLock.Length : 0;
            if ( cnt == 0 )
                return;
            // Without pixel data, or for a read-only lock, nothing is written and the buffer is
            // only dropped.
            if ( iLocked && ( iData != null ) )
            {
                bool dynFmt = !( ( iFormat == DRAROVEL_BitmapFormat.Native ) || ( iFormat == DRAROVEL_Bitmap.NativeFormat() ) );
                bool dynLo = !( ( iLinesOrder == DRAROVEL_BitmapLinesOrder.Native ) || ( iLinesOrder == DRAROVEL_Bitmap.NativeLineOrder() ) );
                int w = Width;
                int h = Height;
                // Every row is rewritten in full, so a write-only lock needs no read of the old
                // pixels.
                BitmapData bd = iData.LockBits( new Rectangle( 0, 0, w, h ), ImageLockMode.WriteOnly, PixelFormat.Format32bppArgb );
                try
                {
                    int[] row = new int[w];
                    for ( int y = 0 ; y < h ; y++ )
                    {
                        // The row mapping mirrors LockPixels, so a bottom-up buffer lands back
                        // top-down.
                        int ty = dynLo ? h - 1 - y : y;
                        for ( int x = 0 ; x < w ; x++ )
                        {
                            int v = iDataLock[y * w + x];
                            if ( dynFmt )
                                v = (int)( ( (uint)v & 0xFF00FF00u ) | ( ( (uint)v & 0x00FF0000u ) >> 16 ) | ( ( (uint)v & 0x000000FFu ) << 16 ) );
                            row[x] = v;
                        }
                        Marshal.Copy( row, 0, bd.Scan0 + ty * bd.Stride, w );
                    }
                }
                finally
                {
                    iData.UnlockBits( bd );
                }
            }
            // Emptying the buffer marks the pixels as unlocked, so a second call returns early.
            Array.Resize<int>( ref iDataLock, 0 ) ;
        }

        /// <inheritdoc/>
        public override void DrawShape( object _shape, bool _outline, ref double _scale, ref System.Drawing.Point _offset )
        {
            // A PPI of 0 leaves the viewer at its default resolution.
            DrawShape( _shape, 0, _outline, ref _scale, ref _offset );
        }

        /// <inheritdoc/>
        public override void DrawShape( object _shape, int _ppi, bool _outline, ref double _scale,
                                        ref System.Drawing.Point _offset )
        {
            DrawShape( _shape, _ppi, _outline, DRAROVEL_Color.LightGray, DRAROVEL_Color.DimGray, ref _scale,
                       ref _offset );
        }

        /// <inheritdoc/>
        public override void DrawShape( object _shape, int _ppi, bool _outline, DRAROVEL_Color _areacolor,
                                        DRAROVEL_Color _linecolor, ref double _scale, ref System.Drawing.Point _offset )
        {
            // Renders the shape into this bitmap through a temporary viewer and layer, and reports
            // back the map-to-pixel scale and the screen position of the shape's top-left extent
            // corner.
            DRAROVEL_LayerVector layer ;
            DRAROVEL_Shape shp = _shape as DRAROVEL_Shape ;
            DRAROVEL_Shape s;
            DRAROVEL_Extent ext;
            DRAROVEL_RendererAbstract rnd = new LorlaRel.RENNORIX.GdiPlus.DRAROVEL_RendererGdiPlus() ;
            try
            {
                LorlaRel.RENNORIX.Common.DRAROVEL_ViewerBmp viewer = new LorlaRel.RENNORIX.Common.DRAROVEL_ViewerBmp( Master, rnd ) ;
                try
                {
                    DRAROVEL_Point p1 ;
                    System.Drawing.Point pt0 ;
                    DRAROVEL_Point p2 ;
                    System.Drawing.Point pt1 ;
                    if ( _ppi > 0 )
                        viewer.CustomPPI = _ppi ;
                    viewer.Color = DRAROVEL_Color.White;
                    layer = new DRAROVEL_LayerVector();
                    if ( ( shp.Layer != null ) )
                        layer.CS = shp.Layer.CS;
                    // The layer holds its own shape s. The extent is taken from s after drawing,
                    // not from shp.
                    s = layer.AddShape( shp );
                    viewer.Add( layer );
                    if ( shp.LockLevel < DRAROVEL_Lock.Projection )
                    {
                        if ( ( ( shp.Layer != null ) && ( shp.Layer.Viewer != null ) ) )
                            viewer.CS = shp.Layer.Viewer.Ref.CS;
                    }
                    // Zooms to the layer only after the shape and the coordinate system are set,
                    // so the fit uses the projected extent.
                    viewer.FullExtent();
                    // Ignoring shape parameters makes the fixed line and area styling below apply
                    // over the shape's own. Styling only has to precede Draw.
                    layer.IgnoreShapeParams = true;
                    layer.Params.Line.Width = -3;
                    layer.Params.Line.Color = _linecolor;
                    if ( _outline )
                        layer.Params.Area.OutlineWidth = -3;
                    else
                        layer.Params.Area.OutlineWidth = 0;
                    layer.Params.Area.OutlineColor = _linecolor;
                    layer.Params.Area.Color = _areacolor;
                    viewer.Draw();
                    ext = s.ProjectedExtent;
                    // The top-left corner is XMin, YMax, because map Y grows upward while screen Y
                    // grows downward.
                    p1 = LorlaRel.RENNORIX.__Global.GisPoint( ext.XMin, ext.YMax );
                    pt0 = viewer.MapToScreen( p1 );
                    p2 = LorlaRel.RENNORIX.__Global.GisPoint( ext.XMax, ext.YMin );
                    pt1 = viewer.MapToScreen( p2 );
                    // Pixels per map unit along the extent diagonal. A screen diagonal of (300,
                    // 400), which is 500 px, over a map diagonal of 100 gives 5. For a zero-size
                    // extent, 0 / 0 yields NaN rather than an exception.
                    _scale = LorlaRel.RTL.__Global.Sqrt( LorlaRel.RTL.__Global.Sqr( (double)( pt0.X - pt1.X ) )
                                            + LorlaRel.RTL.__Global.Sqr( (double)( pt0.Y - pt1.Y ) ) ) /
                             LorlaRel.RTL.__Global.Sqrt( LorlaRel.RTL.__Global.Sqr( p1.X - p2.X )
                                            + LorlaRel.RTL.__Global.Sqr( p1.Y - p2.Y ) );
                    _offset = pt0;
                }finally
                {
                    // The viewer uses the renderer, so the viewer is freed first.
                    FreeObject( ref viewer ) ;
                }
            }finally
            {
                FreeObject( ref rnd ) ;
            }
        }

        /// <inheritdoc/>
        public override void DrawSymbol( string _name )
        {
            DrawSymbol( _name, 0 );
        }

        /// <inheritdoc/>
        public override void DrawSymbol( string _name, int _ppi )
        {
            DrawSymbol( _name, _ppi, DRAROVEL_Color.RenderColor, DRAROVEL_Color.RenderColor ) ;
        }

        /// <inheritdoc/>
        public override void DrawSymbol( string _name, int _ppi, DRAROVEL_Color _areacolor, DRAROVEL_Color _linecolor )
        {
            // Draws a named symbol as a single point at 0,0 inside a fixed -90..90 extent, on a
            // transparent background.
            DRAROVEL_LayerVector layer ;
            DRAROVEL_Shape shp ;
            DRAROVEL_RendererAbstract rnd = new LorlaRel.RENNORIX.GdiPlus.DRAROVEL_RendererGdiPlus() ;
            try
            {
                LorlaRel.RENNORIX.Common.DRAROVEL_ViewerBmp viewer = new LorlaRel.RENNORIX.Common.DRAROVEL_ViewerBmp( Master, rnd ) ;
                try
                {
                    if ( _ppi > 0 )
                        viewer.CustomPPI = _ppi ;
                    viewer.Color = DRAROVEL_Color.None;
                    layer = new DRAROVEL_LayerVector();
                    layer.Open();
                    shp = layer.CreateShape( DRAROVEL_ShapeType.Point );
                    shp.AddPart();
                    shp.AddPoint( LorlaRel.RENNORIX.__Global.GisPoint( 0, 0 ) );
                    shp.AddPart();
                    // A fixed square extent 180 units wide with the point at its centre, so
                    // FullExtent centres the symbol.
                    layer.Extent = LorlaRel.RENNORIX.__Global.GisExtent( -90, -90, 90, 90 );
                    layer.Params.Marker.Color = _areacolor;
                    // Two thirds of the viewer width, in integer arithmetic: 64 px gives -42.
                    layer.Params.Marker.Size = -( viewer.Width * 2 / 3 );
                    layer.Params.Marker.OutlineColor = _linecolor;
                    layer.Params.Marker.Symbol = LorlaRel.RENNORIX.__Global.SymbolList().Prepare( _name );
                    viewer.Add( layer );
                    // The symbol comes from the shared symbol list, so AutoCenter is forced only
                    // for this draw and then restored.
                    bool autoCenterPrev = layer.Params.Marker.Symbol.AutoCenter;
                    layer.Params.Marker.Symbol.AutoCenter = true;
                    viewer.FullExtent();
                    viewer.Draw();
                    layer.Params.Marker.Symbol.AutoCenter = autoCenterPrev;
                }finally
                {
                    FreeObject( ref viewer ) ;
                }
            }finally
            {
                FreeObject( ref rnd ) ;
            }
        }

        /// <inheritdoc/>
        public override void DrawGlyph( object _symbol, int _ppi, DRAROVEL_Color _color, bool _enabled )
        {
            // Draws the given symbol in a single colour, sized from the viewer height.
            DRAROVEL_LayerVector layer ;
            DRAROVEL_Shape shp ;
            DRAROVEL_RendererAbstract rnd = new LorlaRel.RENNORIX.GdiPlus.DRAROVEL_RendererGdiPlus() ;
            try
            {
                LorlaRel.RENNORIX.Common.DRAROVEL_ViewerBmp viewer = new LorlaRel.RENNORIX.Common.DRAROVEL_ViewerBmp( Master, rnd ) ;
                try
                {
                    viewer.CustomPPI = _ppi;
                    viewer.Color = DRAROVEL_Color.None;
                    layer = new DRAROVEL_LayerVector();
                    layer.Open();
                    viewer.CustomPPI = 192;
                    shp = layer.CreateShape( DRAROVEL_ShapeType.Point );
                    shp.AddPart();
                    shp.AddPoint( LorlaRel.RENNORIX.__Global.GisPoint( 0, 0 ) );
                    shp.AddPart();
                    layer.Extent = LorlaRel.RENNORIX.__Global.GisExtent( -90, -90, 90, 90 );
                    layer.Params.Marker.Color = _color;
                    // The marker spans the full viewer height.
                    layer.Params.Marker.Size = -( viewer.Height );
                    layer.Params.Marker.OutlineColor = _color;
                    layer.Params.Marker.Symbol = _symbol as DRAROVEL_SymbolAbstract;
                    viewer.Add( layer );
                    bool autoCenterPrev = layer.Params.Marker.Symbol.AutoCenter;
                    layer.Params.Marker.Symbol.AutoCenter = true;
                    viewer.FullExtent();
                    viewer.Draw();
                    layer.Params.Marker.Symbol.AutoCenter = autoCenterPrev;
                }finally
                {
                    FreeObject( ref viewer ) ;
                }
            }finally
            {
                FreeObject( ref rnd ) ;
            }
        }

        /// <inheritdoc/>
        public override LorlaRel.RTL.IInterface CreateViewer()
        {
            // Only one child viewer is kept: the previous one is freed before a new one is
            // created.
            FreeObject( ref prevChild ) ;
            // The viewer draws straight into iData, with no copy.
            prevChild = new LorlaRel.RENNORIX.Common.DRAROVEL_ViewerBmp( iData, null ) ;
            return (LorlaRel.RENNORIX.IGIS_Viewer)( prevChild ) as LorlaRel.RTL.IInterface ;
        }

        /// <inheritdoc/>
        public override DRAROVEL_BitmapAbstract.MetaClass GetMetaClass()
        {
            return DRAROVEL_BitmapCLR.MetaClass.Instance;
        }

        /// <summary>
        ///   Create from a native bitmap; only images are accepted, anything else yields null.
        /// </summary>
        public static DRAROVEL_BitmapAbstract FromBitmap( DRAROVEL_BitmapAbstract.MetaClass _this, object _bmp )
        {
            if ( !( _bmp is Image ) )
                return null;
            DRAROVEL_BitmapAbstract result = new DRAROVEL_BitmapCLR();
            // The Data setter copies the image, so the caller keeps ownership of _bmp.
            result.Data = _bmp;
            return result;
        }

        /// <summary>
        ///   Create from a file.
        /// </summary>
        public static DRAROVEL_BitmapAbstract FromFile( DRAROVEL_BitmapAbstract.MetaClass _this, string _path )
        {
            // FileShare.Read lets other readers open the file meanwhile. The file is closed on
            // return, because FromStream copies the image.
            using ( FileStream stream = new FileStream( _path, FileMode.Open, FileAccess.Read, FileShare.Read ) )
                return ( (MetaClass)_this ).FromStream( stream ) ;
        }

        /// <summary>
        ///   Create from a stream; the decoded image is copied, so the stream may be closed after.
        /// </summary>
        public static DRAROVEL_BitmapAbstract FromStream( DRAROVEL_BitmapAbstract.MetaClass _this, object _stream )
        {
            DRAROVEL_BitmapAbstract result = null ;
            // GDI+ needs the stream for as long as bm lives. Copying through the Data setter lets
            // bm be disposed here and the stream be closed afterwards.
            using ( Image bm = Image.FromStream( _stream as Stream ) )
            {
                result = new DRAROVEL_BitmapCLR();
                result.Data = bm;
            }
            return result ;
        }

        #region MetaClass
        /// <summary>
        ///   Metaclass of DRAROVEL_BitmapCLR.
        /// </summary>
        public new class MetaClass : LorlaRel.RENNORIX.DRAROVEL_BitmapAbstract.MetaClass
        {
            /// <summary>
            ///   Single instance of MetaClass.
            /// </summary>
            public static new readonly DRAROVEL_BitmapCLR.MetaClass Instance;

            /// <summary>
            /// Not public, so outside code reaches the metaclass only through Instance.
            /// </summary>
            protected internal MetaClass()
            {
            }

            static MetaClass()
            {
                Instance = new DRAROVEL_BitmapCLR.MetaClass();
            }

            /// <inheritdoc/>
            public override System.Type ActualType()
            {
                return typeof( DRAROVEL_BitmapCLR );
            }

            public object @new()
            {
                return new DRAROVEL_BitmapCLR() ;
            }

            public object @new( int _width, int _height )
            {
                return new DRAROVEL_BitmapCLR( _width, _height ) ;
            }

            /// <inheritdoc/>
            public override DRAROVEL_BitmapAbstract FromBitmap( object _bmp )
            {
                return DRAROVEL_BitmapCLR.FromBitmap( this, _bmp ) ;
            }

            /// <inheritdoc/>
            public override DRAROVEL_BitmapAbstract FromFile( string _path )
            {
                return DRAROVEL_BitmapCLR.FromFile( this, _path ) ;
            }

            /// <inheritdoc/>
            public override DRAROVEL_BitmapAbstract FromStream( object _stream )
            {
                return DRAROVEL_BitmapCLR.FromStream( this, _stream ) ;
            }
        }
        #endregion
    }
}
