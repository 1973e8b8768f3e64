/*
 * Writes georeferenced pixel files and holds the data and routines for vector symbols.
 * DRAROVEL_FilePixel stores the target path, size, extent and format, and clamps and checks them
 * in its constructors. Its Write method converts an ARGB pixel array into byte rows and passes
 * each row to the virtual writeLine. writeWorldFile writes three sidecar files beside the image,
 * and MetaClass lets callers create the right pixel-file type through virtual @new factories.
 * DRAROVEL_FileSVG wraps a DRAROVEL_FileSVGBase, loads it from a plain or compressed file or
 * stream, and forwards drawing calls to it; DRAROVEL_FileSVGBrush and DRAROVEL_FileSVGState hold
 * brush records and drawing-state defaults.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Drawing;

using LorlaRel.RTL ;

namespace LorlaRel.RENNORIX
{
    /// <summary>
    /// Handling .pgw style files.
    /// </summary>
    public class DRAROVEL_FilePixel : DRAROVEL_ObjectDisposable
    {
        /// <summary>
        /// Target image path, kept exactly as given. writeWorldFile strips its extension to name
        /// the sidecar files, and the seven-argument constructor appends ".prj" to it.
        /// </summary>
        protected internal string FPath                             ;
        protected internal int FWidth                               ;
        protected internal int FHeight                              ;
        /// <summary>
        /// Tile size used for writing. The constructors cap it at 1024 and at the image size in
        /// each direction.
        /// </summary>
        protected internal int FWriteTileWidth                      ;
        protected internal int FWriteTileHeight                     ;
        /// <summary>
        /// Map extent of the whole image. writeWorldFile divides it by Width and Height to get the
        /// size of one pixel.
        /// </summary>
        protected internal DRAROVEL_Extent FExtent                      ;
        /// <summary>
        /// Always between 0 and 100 when set by the seven-argument constructor.
        /// </summary>
        protected internal int FCompressionLevel                    ;
        /// <summary>
        /// At least 10 when set by the seven-argument constructor.
        /// </summary>
        protected internal int FPpi                                 ;
        protected internal DRAROVEL_PixelFormat FPixelFormat            ;
        /// <summary>
        /// Built by prepareCapabilities and freed in doDestroy. The seven-argument constructor
        /// accepts only a subformat found in this list.
        /// </summary>
        protected internal TList<DRAROVEL_LayerPixelSubFormat> FCapabilities ;       // readonly
        /// <summary>
        /// Delegate chain that handlers join and leave through BusyEvent.
        /// </summary>
        protected internal DRAROVEL_BusyEvent FOnBusy                   ;
        protected internal DRAROVEL_CSCoordinateSystem FCS              ;
        /// <summary>
        /// Set to the list entry that matched the requested subformat, not to the caller's
        /// argument.
        /// </summary>
        protected internal DRAROVEL_LayerPixelSubFormat FSubFormat      ;

        // Write worldfile handling
        protected internal void writeWorldFile(
            DRAROVEL_Extent _extent, string _ext, DRAROVEL_CSCoordinateSystem _cs
        )
        {
            // Size of one pixel in map units. For example, an extent from XMin 0 to XMax 1000 with
            // Width 500 gives scalex 2.
            double pw     = _extent.XMax - _extent.XMin;
            double ph     = _extent.YMax - _extent.YMin;
            double scalex = pw / Width;
            double scaley = ph / Height;

            // One string list is reused for all three sidecar files. The finally block frees it
            // even if a save fails.
            TStringList sl = new TStringList() ;
            try
            {
                // Six-line world file: x pixel size, two zero rotation terms, negative y pixel
                // size (rows run downward), then the centre of the top-left pixel. With scalex 2
                // and XMin 0, the fifth line is 1.
                sl.Text = LorlaRel.RTL.__Global.Format( "%s\r\n%d\r\n%d\r\n%s\r\n%s\r\n%s\r\n", new object[] {
                                  LorlaRel.RTL.__Global.DotFloatToStr( scalex )                        ,
                                  0                                        ,
                                  0                                        ,
                                  LorlaRel.RTL.__Global.DotFloatToStr( -scaley )                     ,
                                  LorlaRel.RTL.__Global.DotFloatToStr( _extent.XMin + 0.5 * scalex ) ,
                                  LorlaRel.RTL.__Global.DotFloatToStr( _extent.YMax - 0.5 * scaley )
                                } ) ;
                // The sidecar name is the image path without its extension plus _ext. For example,
                // "maps/a.png" with ".pgw" gives "maps/a.pgw".
                sl.SaveToFile( __Global.GetPathNoExt( Path ) + _ext, Encoding.ASCII ) ;

                // Control-point table that ties pixel corners (0,0), (Width,0) and (Width,Height)
                // to map points, followed by the text form of _cs. Map values here come from the
                // Extent property, while scalex and scaley come from the _extent argument.
                sl.Text = LorlaRel.RTL.__Global.Format( "!table\r\n!version 300\r\n!charset WindowsLatin1\r\n\r\nDefinition Table\r\n  " +
                                   "File \"%s\"\r\n  Type \"RASTER\"\r\n  " +
                                   "(%s,%s) (%d,%d) Label \"Pt1\",\r\n  " +
                                   "(%s,%s) (%d,%d) Label \"Pt2\",\r\n  " +
                                   "(%s,%s) (%d,%d) Label \"Pt3\"\r\n  %s "  , new object[] {
                                  __Global.GetFileName( Path )                     ,
                                  LorlaRel.RTL.__Global.DotFloatToStr( Extent.XMin + 0.5 * scalex ) ,
                                  LorlaRel.RTL.__Global.DotFloatToStr( Extent.YMax - 0.5 * scaley ) ,
                                  0                                       ,
                                  0                                       ,
                                  LorlaRel.RTL.__Global.DotFloatToStr( Extent.XMax - 0.5 * scalex ) ,
                                  LorlaRel.RTL.__Global.DotFloatToStr( Extent.YMax - 0.5 * scaley ) ,
                                  Width                                   ,
                                  0                                       ,
                                  LorlaRel.RTL.__Global.DotFloatToStr( Extent.XMax - 0.5 * scalex ) ,
                                  LorlaRel.RTL.__Global.DotFloatToStr( Extent.YMin - 0.5 * scaley ) ,
                                  Width                                   ,
                                  Height                                  ,
                                  DRAROVEL_CSFactoryMapInfo.CsToText( _cs )
                                } ) ;
                // Always uses the fixed ".tab" extension, whatever _ext is.
                sl.SaveToFile( __Global.GetPathNoExt( Path ) + ".tab", Encoding.ASCII ) ;

                // KML GroundOverlay whose LatLonBox edges are the Extent bounds. They are written
                // as they are, with no half-pixel shift and no coordinate conversion.
                sl.Text = LorlaRel.RTL.__Global.Format( "<?xml version=\"1.0\" encoding=\"UTF-8\"?>\r\n<kml xmlns=\"http://www.opengis.net/kml/2.2\">\r\n" +
                                  "<GroundOverlay>\r\n" +
                                  "  <name>%s</name>\r\n" +
                                  "  <Icon>\r\n" +
                                  "    <href>%s</href>\r\n" +
                                  "  </Icon>\r\n" +
                                  "  <LatLonBox>\r\n" +
                                  "    <north>%s</north>\r\n" +
                                  "    <south>%s</south>\r\n" +
                                  "    <east>%s</east>\r\n" +
                                  "    <west>%s</west>\r\n" +
                                  "  </LatLonBox>\r\n" +
                                  "</GroundOverlay>\r\n</kml>" , new object[] {
                                  __Global.GetFileName( Path ),
                                  __Global.GetFileName( Path ),
                                  LorlaRel.RTL.__Global.DotFloatToStr( Extent.YMax ) ,
                                  LorlaRel.RTL.__Global.DotFloatToStr( Extent.YMin ) ,
                                  LorlaRel.RTL.__Global.DotFloatToStr( Extent.XMax ) ,
                                  LorlaRel.RTL.__Global.DotFloatToStr( Extent.XMin )
                                } ) ;
                // Saved as UTF-8 to match the encoding declared in the XML header. The other two
                // files are saved as ASCII.
                sl.SaveToFile( __Global.GetPathNoExt( Path ) + ".kml", Encoding.UTF8 ) ;
            }
            finally
            {
                // FreeObject takes an object by ref, so the list goes through an object local, and
                // whatever FreeObject leaves there is copied back.
                object obj = sl ;
                LorlaRel.RTL.__Global.FreeObject( ref obj ) ;
                sl = obj as TStringList ;
            }
        }

        /// <summary>
        /// The base version stores nothing and returns 0. Write calls it once per row with the
        /// row's byte buffer, row number, starting byte offset and byte count, so a subclass must
        /// override it to put bytes in a file.
        /// </summary>
        protected internal virtual int writeLine( byte[] _buffer, int _idx, int _linenr, int _start, int _bytes )
        {
            int pr ;
            pr = 0;
            return pr ;
        }
   
        /// <summary>
        /// Create empty pixel file.
        /// </summary>
        public DRAROVEL_FilePixel()
        {
            // Only the capability list is prepared; path, size and format keep their default
            // values.
            prepareCapabilities() ;
        }

        /// <summary>
        /// Create empty pixel file with initial arguments.
        /// </summary>
        /// <param name="_path">
        /// file to be created
        /// </param>
        /// <param name="_ext">
        /// file extent
        /// </param>
        /// <param name="_width">
        /// image width
        /// </param>
        /// <param name="_height">
        /// image height
        /// </param>
        public DRAROVEL_FilePixel(
                              string _path,
                              DRAROVEL_Extent _ext,
                              int _width,
                              int _height
        )
        {
            // Arguments are stored as given. Unlike the seven-argument constructor, this one
            // neither checks a subformat nor writes a .prj file.
            FPath               = _path   ;
            FWidth              = _width  ;
            FExtent             = _ext    ;
            FHeight             = _height ;

            // Tiles are at most 1024 pixels on a side. For example, width 3000 gives tile width
            // 1024, and width 300 gives 300.
            FWriteTileWidth = LorlaRel.RTL.__Global.Min( 1024, FWidth  ) ;
            FWriteTileHeight = LorlaRel.RTL.__Global.Min( 1024, FHeight ) ;            
        }

        /// <summary>
        /// Create empty pixel file with initial arguments.
        /// </summary>
        /// <param name="_path">
        /// file to be created
        /// </param>
        /// <param name="_ext">
        /// file extent
        /// </param>
        /// <param name="_width">
        /// image width
        /// </param>
        /// <param name="_height">
        /// image height
        /// </param>
        /// <param name="_subformat">
        /// file subformat
        /// </param> 
        /// <param name="_ppi">
        /// PPI setting for the world file
        /// </param>
        /// <param name="_cs">
        /// cs of an image
        /// </param>
        public DRAROVEL_FilePixel( string                    _path       ,
                               DRAROVEL_Extent               _ext        ,
                               int                      _width      ,
                               int                      _height     ,
                               DRAROVEL_LayerPixelSubFormat  _subformat  ,
                               int                      _ppi        ,
                               DRAROVEL_CSCoordinateSystem   _cs
        )
        {
            // Called before the subformat check so that the list a subclass builds is already in
            // place when the check searches it.
            prepareCapabilities() ;

            FPath               = _path   ;
            FWidth              = _width  ;
            FExtent             = _ext    ;
            FHeight             = _height ;

            FWriteTileWidth = LorlaRel.RTL.__Global.Min(1024, FWidth) ;
            FWriteTileHeight = LorlaRel.RTL.__Global.Min(1024, FHeight) ;

            // Clamps the compression to 0..100. For example, 150 becomes 100 and -5 becomes 0.
            FCompressionLevel = LorlaRel.RTL.__Global.Max( 0, LorlaRel.RTL.__Global.Min( 100, _subformat.CompressionLevel ) );
            // Any PPI below 10 is raised to 10; for example, 5 becomes 10.
            FPpi              = LorlaRel.RTL.__Global.Max( 10, _ppi ) ;
            FPixelFormat      = _subformat.PixelFormat ;

            // some nice check about final capailities
            bool ok = false;
            // Uses the == operator of DRAROVEL_LayerPixelSubFormat. With the base
            // prepareCapabilities the list is empty, so only a type whose override adds entries
            // can get past this check.
            if( Capabilities != null )
                foreach( DRAROVEL_LayerPixelSubFormat sf in Capabilities )
                    if( _subformat == sf  ) {
                        // Keeps the list's own instance, so SubFormat refers to an entry from
                        // Capabilities.
                        FSubFormat = sf ;
                        ok = true;
                        break ;
                    }
            // No match, or a null list, ends construction with the bad-pixel-format error.
            if( !ok )
                throw new EGIS_Exception( __Global._rsrc( __Global.GIS_RS_ERR_BADPIXELFORMAT ), "", 0 ) ;

            FCS = _cs;
            // The .prj name is the full path plus ".prj", so "a.png" gives "a.png.prj". Nothing is
            // written when _cs is null or the path is an embedded SQL path.
            if( ( _cs != null ) && ( !__Global.IsEmbeddedSQLPath( _path ) ) ) {
                _cs.SaveAsWKTFile( _path + ".prj" ) ;
            }
        }

        /// <summary>
        /// Prepare the list of available pixel formats.
        /// </summary>
		protected internal virtual void prepareCapabilities()
		{
            // The base version creates an empty list. An override that adds entries is what lets
            // the seven-argument constructor accept a subformat.
            FCapabilities = new TList<DRAROVEL_LayerPixelSubFormat>() ;
		}

        /// <summary>
        /// Destroy all the internal structures.
        /// </summary>
        protected internal override void doDestroy()
        {
            // Frees the capability list before the base class cleans up.
            object obj = FCapabilities ;
            LorlaRel.RTL.__Global.FreeObject( ref obj ) ;
            FCapabilities = obj as TList<DRAROVEL_LayerPixelSubFormat> ;
            base.doDestroy() ;
        }

        // Properties

        /// <summary>
        /// Path to the image file.     
        /// </summary>
        public string Path                                { get { return FPath; } }

        /// <summary>
        /// Image width.    
        /// </summary>
        public int Width                                  { get { return FWidth; } }

        /// <summary>
        /// Image height.  
        /// </summary>
        public int Height                                 { get { return FHeight; } }

        /// <summary>
        /// Tile width for writing, at most 1024 and at most Width, as set by the constructors.
        /// </summary>
        public int WriteTileWidth                               { get { return FWriteTileWidth; } }

        /// <summary>
        /// Tile height for writing, at most 1024 and at most Height, as set by the constructors.
        /// </summary>
        public int WriteTileHeight                              { get { return FWriteTileHeight; } }

        /// <summary>
        /// Image extent in map coordinate system.
        /// </summary>
        public DRAROVEL_Extent Extent                         { get { return FExtent; } }

        /// <summary>
        /// Image compression
        /// </summary>
        public int CompressionLevel                      { get { return FCompressionLevel; } }

        /// <summary>
        /// PPI setting for the world file
        /// </summary>
        public int PPI                                   { get { return FPpi; } }

        /// <summary>
        /// Image pixel format.  
        ///  
        /// use DRAROVEL_PixelFormat to get list of the available 
        /// formats  
        /// </summary>
        public DRAROVEL_PixelFormat PixelFormat               { get { return FPixelFormat; } }

        /// <summary>
        /// List of available pixel formats.  
        /// </summary>
        public TList<DRAROVEL_LayerPixelSubFormat> Capabilities { get { return FCapabilities; } }

        /// <summary>
        /// File subformat  
        /// </summary>
        public DRAROVEL_LayerPixelSubFormat SubFormat         { get { return FSubFormat; } }

        // Writer

        /// <summary>
        /// <para>Write pixel data directly into file.</para>
        /// <para>
        /// This function works on a client-side buffer and is not thread-safe.
        /// </para>
        /// </summary>
        /// <param name="_x">
        /// Top-left corner of the data to be written.
        /// </param>
        /// <param name="_y">
        /// Top-left corner of the data to be written.
        /// </param>
        /// <param name="_pixels">
        /// Pixel array (one dimension).
        /// </param>
        /// <param name="_pformat">
        /// Pixel array format.
        /// </param>
        /// <param name="_width">
        /// Width of the data to be written.
        /// </param>
        /// <param name="_height">
        /// High of the data to be written.
        /// </param>
        public virtual void Write( int _x , int _y , int[] _pixels , DRAROVEL_PixelFormat _pformat
		                         , int _width , int _height
                                 )
        {
                int   y ;
                byte[] buf ;
                int   lineNr  ;
                int   len     ;
                int   hgt     ;
                DRAROVEL_Color cl = new DRAROVEL_Color() ;

                // Clips the block at the right and bottom edges of the image. For example, with
                // FWidth 1050, _x 1000 and _width 100, len becomes 50. An _x greater than FWidth
                // gives a negative len, and Array.Resize throws on a negative size.
                len = _width ;
                hgt = _height ;
                if( len + _x > FWidth ) len = FWidth - _x ;
                if( hgt + _y > FHeight ) hgt = FHeight - _y ;

                buf = null;
                // Four bytes per pixel are allocated for both layouts, which covers the three-byte
                // case as well.
                Array.Resize( ref buf, len * 4 ) ;

                // Only ARGB input produces four-byte pixels; every other value of _pformat is
                // written as three bytes per pixel.
                if( _pformat == DRAROVEL_PixelFormat.ARGB )
                {
                    for( y = 0; y < hgt; y++ ) {
                        for( int x = 0; x < len; x++ ) {
                            // The source row stride is _width, not the clipped len. Clipped pixels
                            // at the end of each row are skipped, and the next row still starts in
                            // the right place.
                            cl.ARGB = (uint) _pixels[ y * _width + x ];
                            // Bytes are stored in blue, green, red, alpha order.
                            buf[ x * 4 + 0 ] = cl.B;
                            buf[ x * 4 + 1 ] = cl.G;
                            buf[ x * 4 + 2 ] = cl.R;
                            buf[ x * 4 + 3 ] = cl.A;
                        }
                        lineNr = _y + y;
                        // The file offset is in bytes. For example, _x 10 with four-byte pixels
                        // starts at byte 40, and the row covers len*4 bytes.
                        writeLine( buf, 0, lineNr, _x * 4, len * 4 ) ;
                    }
                }
                else
                {
                    for( y = 0; y < hgt; y++ ) {
                        for( int x = 0; x < len; x++ ) {
                            // Same conversion as above without alpha: blue, green, red.
                            cl.ARGB = (uint) _pixels[ y * _width + x ];
                            buf[ x * 3 + 0 ] = cl.B;
                            buf[ x * 3 + 1 ] = cl.G;
                            buf[ x * 3 + 2 ] = cl.R;
                        }
                        lineNr = _y + y;
                        // Starts at byte _x*3 and writes len*3 bytes to match the three-byte
                        // layout.
                        writeLine( buf, 0, lineNr, _x * 3, len * 3 ) ;
                    }
                }
        }

        /// <summary>
        /// <para>Write grid data directly into file; _grd may be larger than _width and _height;</para>
        /// <para>
        /// This function works on a client-side buffer and is not thread-safe.
        /// </para>
        /// </summary>
        /// <param name="_x">
        /// Top-left corner of the data to be written.
        /// </param>
        /// <param name="_y">
        /// Top-left corner of the data to be written.
        /// </param>
        /// <param name="_grd">
        /// Grid data (2 dimensions).
        /// </param>
        public virtual void WriteGrid( int _x , int _y , float[][] _grd
            )
        {
        }

        /// <summary>
        /// Make necessary initializations before writing a file.
        /// </summary>
        public virtual void InitializeWrite(
        )
        {
        }

        /// <summary>
        /// Finilize a file after writing.
        /// </summary>
        public virtual void FinalizeWrite(
        )
        {
        }

        /// <summary>
        /// Called when Viewer perform some lengthy operation.
        /// </summary>
        public event DRAROVEL_BusyEvent BusyEvent {
            // Adds the handler to the FOnBusy chain.
            add { FOnBusy = Delegate.Combine(FOnBusy, value ) as DRAROVEL_BusyEvent ; }
            // Removes the handler from the chain; FOnBusy becomes null once the last handler is
            // removed.
            remove { FOnBusy = Delegate.Remove(FOnBusy, value ) as DRAROVEL_BusyEvent ; }
        }

        /// <summary>
        /// Get the meta class of this type.
        /// </summary>
        public virtual DRAROVEL_FilePixel.MetaClass GetMetaClass()
        {
            // Returns the shared metaclass; a subclass can override this to return its own
            // metaclass.
            return DRAROVEL_FilePixel.MetaClass.Instance ;
        }

        /// <summary>
        /// Meta class used to create instances of the pixel file.
        /// </summary>
        public class MetaClass
        {
            /// <summary>
            /// Single shared instance. Callers reach it here because the constructor is not public.
            /// </summary>
            public static readonly DRAROVEL_FilePixel.MetaClass Instance = new DRAROVEL_FilePixel.MetaClass() ;

            /// <summary>What the format can do.</summary>
            public DRAROVEL_FormatCapabilities Capabilities ;

            /// <summary>Description of the format.</summary>
            public string FormatDescription ;

            /// <summary>Default file filter of the format.</summary>
            public string DefaultFilter ;

            /// <summary>File extensions of the format, separated by "|".</summary>
            public string Extension ;

            /// <summary>
            /// Not public, so outside code uses Instance or a subclass metaclass.
            /// </summary>
            protected internal MetaClass()
            {
            }

            public virtual Type ActualType()
            {
                return typeof( DRAROVEL_FilePixel ) ;
            }

            /// <summary>
            /// Lets a metaclass be used where a Type is needed. Converting a null metaclass throws
            /// NullReferenceException.
            /// </summary>
            public static implicit operator Type( DRAROVEL_FilePixel.MetaClass aInst )
            {
                return aInst.ActualType() ;
            }

            public virtual object @new()
            {
                return new DRAROVEL_FilePixel() ;
            }

            /// <summary>
            /// Four-argument form: builds the object without a subformat check and without writing
            /// a .prj file.
            /// </summary>
            public virtual object @new( string _path, DRAROVEL_Extent _ext, int _width, int _height )
            {
                return new DRAROVEL_FilePixel( _path, _ext, _width, _height ) ;
            }

            /// <summary>
            /// Seven-argument form: it can throw the bad-pixel-format error and can write a .prj
            /// file, just as the matching constructor does.
            /// </summary>
            public virtual object @new( string                    _path       ,
                                        DRAROVEL_Extent               _ext        ,
                                        int                      _width      ,
                                        int                      _height     ,
                                        DRAROVEL_LayerPixelSubFormat  _subformat  ,
                                        int                      _ppi        ,
                                        DRAROVEL_CSCoordinateSystem   _cs
                                      )
            {
                return new DRAROVEL_FilePixel( _path, _ext, _width, _height, _subformat, _ppi, _cs ) ;
            }
        }
    }

    /// <summary>
    /// Represents a single static 2D vector graphic.
    /// </summary>
    public class DRAROVEL_FileSVG : DRAROVEL_ObjectDisposable
    {
        /// <summary>
        /// Declared as object and cast with "as" each time it is used. If it holds anything other
        /// than a DRAROVEL_FileSVGBase, those accesses throw NullReferenceException.
        /// </summary>
        internal object FSvgBase ;      // (DRAROVEL_FileSVGBase)

        // Properties access routines

        protected internal System.Drawing.RectangleF fget_ViewBox(
        )
        {
            // Reads the viewBox straight from the wrapped base object on each call; nothing is
            // cached.
            var res
                = (
                      FSvgBase as LorlaRel.RENNORIX.DRAROVEL_FileSVGBase
                  ).ViewBox ;
            return res ;
        }

        protected internal System.Drawing.PointF fget_CenterPoint(
        )
        {
            // Center point, read from the wrapped object on each call.
            var res
                = (
                      FSvgBase as LorlaRel.RENNORIX.DRAROVEL_FileSVGBase
                  ).CenterPoint ;
            return res ;
        }

        protected internal System.Drawing.RectangleF fget_LabelBox(
        )
        {
            // Label box, read from the wrapped object on each call.
            var res
                = (
                      FSvgBase as LorlaRel.RENNORIX.DRAROVEL_FileSVGBase
                  ).LabelBox ;
            return res ;
        }

        protected internal System.Drawing.RectangleF fget_BoundryBox(
        )
        {
            // Boundary box, read from the wrapped object on each call.
            var res
                = (
                      FSvgBase as LorlaRel.RENNORIX.DRAROVEL_FileSVGBase
                  ).BoundryBox ;
            return res ;
        }

        /// <summary>
        /// Destroy all the internal structures.
        /// </summary>
        protected internal override void doDestroy()
        {
            // Frees the wrapped SVG object before the base cleanup.
            object obj = FSvgBase ;
            LorlaRel.RTL.__Global.FreeObject( ref obj ) ;
            FSvgBase = obj ;
            base.doDestroy() ;
        }

        /// <summary>
        /// Create DRAROVEL_SVG object.
        /// </summary> 
        public DRAROVEL_FileSVG(
            ) : base()
        {
            // Each instance owns a fresh, empty base object that Load fills and Draw renders.
            FSvgBase = new DRAROVEL_FileSVGBase() ;
        }

        /// <summary>
        /// Load SVG file or a stream. File has a higher precedence.
        /// </summary>
        /// <param name="_path">
        /// file path
        /// </param>
        /// <param name="_stream">
        /// stream path
        /// </param>
        public void Load( string _path, Stream _stream )
        {
            // The loader writes its results into this object's FSvgBase, and it is freed once
            // loading ends.
            DRAROVEL_FileSVGLoader svg = new DRAROVEL_FileSVGLoader( FSvgBase as DRAROVEL_FileSVGBase ) ;
            try
            {
                // The extension comes from _path even when data is read from _stream, so a stream
                // is decompressed only if _path ends in .svgz.
                String ext = LorlaRel.RTL.__Global.UpperCase( __Global.GetFileExt( _path ) ) ;
                // An existing file takes precedence. If the path is empty or the file does not
                // exist, _stream is used. An existing file with an extension other than .svg or
                // .svgz loads nothing.
                if( ( !LorlaRel.RTL.__Global.IsStringEmpty( _path ) ) && ( __Global.SafeFileExists( _path ) ) )
                {
                    if( ext == ".SVG" )
                        svg.LoadFromFile( _path ) ;
                    else
                    if( ext == ".SVGZ" )
                    {
                        // A .svgz file is decompressed into memory first, and the loader reads the
                        // decompressed copy.
                        using( DRAROVEL_FileStream fs = new DRAROVEL_FileStream( _path, 32 ) )
                        using( TZDecompressionStream gz = new TZDecompressionStream( fs, 31 ) )
                        using( MemoryStream ms = new MemoryStream() ) {
                            // Copies the whole decompressed content into the memory stream before
                            // parsing.
                            TStreamExtender.CopyFrom( ms, gz, TStreamExtender.Size( gz ) ) ;
                            svg.LoadFromStream( ms ) ;
                        }
                    }
                }
                else
                if( _stream != null )
                {
                    // Compressed stream input goes through the same memory copy as a compressed
                    // file.
                    if( ext == ".SVGZ" )
                    {
                        using( TZDecompressionStream gz = new TZDecompressionStream( _stream, 31 ) )
                        using( MemoryStream ms = new MemoryStream() ) {
                            TStreamExtender.CopyFrom( ms, gz, TStreamExtender.Size( gz ) ) ;
                            svg.LoadFromStream( ms ) ;
                        }
                    }
                    else
                        svg.LoadFromStream( _stream ) ;
                }
            }
            finally {
                // Frees the loader even if parsing throws.
                object obj = svg ;
                LorlaRel.RTL.__Global.FreeObject( ref obj ) ;
                svg = obj as DRAROVEL_FileSVGLoader ;
            }
        }

        /// <summary>
        /// Integer-point overload: converts origin and offset to PointF and forwards all other
        /// arguments unchanged.
        /// </summary>
        public void Draw(
                         LorlaRel.RENNORIX.DRAROVEL_RendererAbstract _canvas      ,
                         System.Drawing.Point     _origin      ,
                         System.Drawing.Point     _offset      ,
                         double                  _symSin      ,
                         double                  _symCos      ,
                         double                  _symRot      ,
                         double                  _symScale    ,
                         double                  _symScaleX   ,
                         LorlaRel.RENNORIX.DRAROVEL_Color  _symColor1   ,
                         LorlaRel.RENNORIX.DRAROVEL_Color  _symColor2
                        )
        {
            (
                FSvgBase as LorlaRel.RENNORIX.DRAROVEL_FileSVGBase
            ).Draw( _canvas, LorlaRel.RTL.__Global.PointF( _origin.X, _origin.Y ), LorlaRel.RTL.__Global.PointF( _offset.X, _offset.Y ),
                    _symSin, _symCos, _symRot, _symScale, _symScaleX,
                    _symColor1, _symColor2
                  ) ;
        }

        /// <summary>
        /// Passes every argument straight to the wrapped base object's Draw.
        /// </summary>
        public void Draw(
                         LorlaRel.RENNORIX.DRAROVEL_RendererAbstract _canvas      ,
                         System.Drawing.PointF     _origin      ,
                         System.Drawing.PointF     _offset      ,
                         double                  _symSin      ,
                         double                  _symCos      ,
                         double                  _symRot      ,
                         double                  _symScale    ,
                         double                  _symScaleX   ,
                         LorlaRel.RENNORIX.DRAROVEL_Color  _symColor1   ,
                         LorlaRel.RENNORIX.DRAROVEL_Color  _symColor2
                        )
        {
            (
                FSvgBase as LorlaRel.RENNORIX.DRAROVEL_FileSVGBase
            ).Draw( _canvas, _origin, _offset,
                    _symSin, _symCos, _symRot, _symScale, _symScaleX,
                    _symColor1, _symColor2
                  ) ;
        }

        /// <summary>
        /// SVG viewBox
        /// </summary>
        public System.Drawing.RectangleF SVGViewBox
        {
            // Forwards to fget_ViewBox.
            get
            {
                return fget_ViewBox() ;
            }
        }

        /// <summary>
        /// SVG center point
        /// </summary>
        public System.Drawing.PointF SVGCenterPoint
        {
            // Forwards to fget_CenterPoint.
            get
            {
                return fget_CenterPoint() ;
            }
        }

        /// <summary>
        /// SVG label box
        /// </summary>
        public System.Drawing.RectangleF SVGLabelBox
        {
            // Forwards to fget_LabelBox.
            get
            {
                return fget_LabelBox() ;
            }
        }

        /// <summary>
        /// SVG boundry box
        /// </summary>
        public System.Drawing.RectangleF SVGBoundryBox
        {
            // Forwards to fget_BoundryBox.
            get
            {
                return fget_BoundryBox() ;
            }
        }
    }

    /// <summary>
    /// Stores the properties for the brush used for painting shapes.
    /// </summary>
    internal class DRAROVEL_FileSVGBrush
    {
        /// <summary>
        /// Stored and restored as a plain integer; Read and Write give it no other meaning.
        /// </summary>
        internal int FStoreMarker ;
        internal uint FUniqueID ;
        internal DRAROVEL_BrushStyle FStyle ;
        internal uint FColor;
        internal int FAngle;
        internal DRAROVEL_PenStyle FPenStyle;
        internal DRAROVEL_LineCap FLineCap;
        internal DRAROVEL_LineJoin FLineJoin;
        internal int FZOrder;
        internal byte FTransparency;

        /// <summary>
        /// Reads fields in a fixed order that must match Write exactly: marker, id, brush style,
        /// color, angle, pen style, cap, join, z-order, transparency.
        /// </summary>
        public int Read( DRAROVEL_BaseStream _stream )
        {
            int         r = 0;
            int         e = 0;
            r += _stream.ReadInteger( ref FStoreMarker );
            r += _stream.ReadCardinal(  ref FUniqueID );
            // One integer local holds each enum code as it is read, before it is mapped to the
            // enum value.
            r += _stream.ReadInteger( ref e );
            switch( e )
            {
                // Codes 0 to 7 map to brush styles in the order listed, and Write uses the same
                // table.
                case  0: FStyle = DRAROVEL_BrushStyle.Solid; break ;
                case  1: FStyle = DRAROVEL_BrushStyle.Clear; break ;
                case  2: FStyle = DRAROVEL_BrushStyle.Horizontal; break ;
                case  3: FStyle = DRAROVEL_BrushStyle.Vertical; break ;
                case  4: FStyle = DRAROVEL_BrushStyle.FDiagonal; break ;
                case  5: FStyle = DRAROVEL_BrushStyle.BDiagonal; break ;
                case  6: FStyle = DRAROVEL_BrushStyle.Cross; break ;
                case  7: FStyle = DRAROVEL_BrushStyle.DiagCross; break ;
                // An unknown code such as 9 becomes Solid, so writing the record back stores 0.
                default: FStyle = DRAROVEL_BrushStyle.Solid; break ;
            }
            r += _stream.ReadCardinal( ref FColor );
            r += _stream.ReadInteger( ref FAngle );

            r += _stream.ReadInteger( ref e );
            switch( e )
            {
                // Pen codes 0 to 5 map in the same order that Write uses; anything else becomes
                // Solid.
                case  0 : FPenStyle   = DRAROVEL_PenStyle.Solid ; break ;
                case  1 : FPenStyle   = DRAROVEL_PenStyle.Dash ; break ;
                case  2 : FPenStyle   = DRAROVEL_PenStyle.Dot; break ;
                case  3 : FPenStyle   = DRAROVEL_PenStyle.DashDot; break ;
                case  4 : FPenStyle   = DRAROVEL_PenStyle.DashDotDot; break ;
                case  5 : FPenStyle   = DRAROVEL_PenStyle.Clear; break ;
                default : FPenStyle   = DRAROVEL_PenStyle.Solid; break ;
            }
            r += _stream.ReadInteger( ref e );
            switch( e )
            {
                // Line cap codes 0 to 2; an unknown code becomes Round.
                case  0 : FLineCap = DRAROVEL_LineCap.Flat; break ;
                case  1 : FLineCap = DRAROVEL_LineCap.Square; break ;
                case  2 : FLineCap = DRAROVEL_LineCap.Round; break ;
                default : FLineCap   = DRAROVEL_LineCap.Round; break ;
            }
            r += _stream.ReadInteger( ref e );
            switch( e )
            {
                // Line join codes 0 to 2; an unknown code becomes Round.
                case  0 : FLineJoin  = DRAROVEL_LineJoin.Bevel; break ;
                case  1 : FLineJoin  = DRAROVEL_LineJoin.Miter; break ;
                case  2 : FLineJoin  = DRAROVEL_LineJoin.Round; break ;
                default : FLineJoin  = DRAROVEL_LineJoin.Round; break ;
            }
            r += _stream.ReadInteger( ref FZOrder );
            r += _stream.ReadByte( ref FTransparency );
            // Sum of the values returned by each stream read.
            return r;
        }

        /// <summary>
        /// Writes the same fields in the same order as Read, turning each enum back into its
        /// integer code.
        /// </summary>
        public int Write( DRAROVEL_BaseStream _stream )
        {
            int e ;
            int w = _stream.WriteInteger( FStoreMarker );
            w += _stream.WriteCardinal( FUniqueID );
            switch( FStyle )
            {
                case  DRAROVEL_BrushStyle.Solid      : e = 0 ; break ;
                case  DRAROVEL_BrushStyle.Clear      : e = 1 ; break ;
                case  DRAROVEL_BrushStyle.Horizontal : e = 2 ; break ;
                case  DRAROVEL_BrushStyle.Vertical	 : e = 3 ; break ;
                case  DRAROVEL_BrushStyle.FDiagonal  : e = 4 ; break ;
                case  DRAROVEL_BrushStyle.BDiagonal  : e = 5 ; break ;
                case  DRAROVEL_BrushStyle.Cross      : e = 6 ; break ;
                case  DRAROVEL_BrushStyle.DiagCross  : e = 7 ; break ;
                // A style outside the table is written as 0, which Read maps to Solid.
                default                               : e = 0 ; break ;
            }
            w += _stream.WriteInteger( e );
            w += _stream.WriteCardinal( FColor );
            w += _stream.WriteInteger( FAngle );

            switch( FPenStyle )
            {
                case  DRAROVEL_PenStyle.Solid     : e = 0 ; break ;
                case  DRAROVEL_PenStyle.Dash      : e = 1 ; break ;
                case  DRAROVEL_PenStyle.Dot       : e = 2 ; break ;
                case  DRAROVEL_PenStyle.DashDot   : e = 3 ; break ;
                case  DRAROVEL_PenStyle.DashDotDot: e = 4 ; break ;
                case  DRAROVEL_PenStyle.Clear     : e = 5 ; break ;
                default                       : e = 0 ; break ;
            }
            w += _stream.WriteInteger( e );
            switch( FLineCap )
            {
                case  DRAROVEL_LineCap.Flat    : e = 0 ; break ;
                case  DRAROVEL_LineCap.Square  : e = 1 ; break ;
                case  DRAROVEL_LineCap.Round   : e = 2 ; break ;
                // An unlisted cap is written as 2 (Round), the same value Read uses for unknown
                // codes.
                default                    : e = 2 ; break ;
            }
            w += _stream.WriteInteger( e );
            switch( FLineJoin )
            {
                case  DRAROVEL_LineJoin.Bevel  : e = 0 ; break ;
                case  DRAROVEL_LineJoin.Miter  : e = 1 ; break ;
                case  DRAROVEL_LineJoin.Round  : e = 2 ; break ;
                default                    : e = 2 ; break ;
            }
            w += _stream.WriteInteger( e );
            w += _stream.WriteInteger( FZOrder );
            // Transparency is written as a single byte, matching the ReadByte in Read.
            w += _stream.WriteByte( FTransparency, 1 );
            // Sum of the values returned by each stream write.
            return w;
        }
    }

    /// <summary>
    /// Drawing state for SVG rendering: transform, colors, stroke settings, visibility, clipping
    /// and font values.
    /// </summary>
    internal class DRAROVEL_FileSVGState
    {
        /// <summary>
        /// Six-element transform; the unset state uses 1,0,0,1,0,0.
        /// </summary>
        public double[] FMatrix          ;
        public DRAROVEL_Color FColor1        ;
        public double FWidth1            ;
        public DRAROVEL_Color FColor2        ;
        public DRAROVEL_PenStyle FPenStyle   ;
        public double FMiterLimit        ;
        public double FDashOffset        ;
        public DRAROVEL_LineCap FLineCap     ;
        public DRAROVEL_LineJoin FLineJoin   ;
        public double FOpacityP          ;
        public byte FWidthCode           ;
        public byte FVisibility          ;
        public byte FClipState           ;
        public double FFontSize          ;
        public string FFontFamily        ;
        public string FFontStyle         ;

        /// <summary>
        /// With another state, copies that state's values. With null, builds the defaults.
        /// </summary>
        public DRAROVEL_FileSVGState( DRAROVEL_FileSVGState _other )
        {
            if( _other != null )
            {
                // The array reference is copied, so both states share the same matrix until one of
                // them is given a new array. The font fields are not copied and keep their initial
                // values.
                FMatrix        = _other.FMatrix        ;
                FColor1        = _other.FColor1        ;
                FWidth1        = _other.FWidth1        ;
                FColor2        = _other.FColor2        ;
                FMiterLimit    = _other.FMiterLimit    ;
                FLineCap       = _other.FLineCap       ;
                FLineJoin      = _other.FLineJoin      ;
                FPenStyle      = _other.FPenStyle      ;
                FDashOffset    = _other.FDashOffset    ;
                FOpacityP      = _other.FOpacityP      ;
                FWidthCode     = _other.FWidthCode     ;
                FVisibility    = _other.FVisibility    ;
                FClipState     = _other.FClipState     ;
            }
            else
            {
                // Array.Resize on a null array creates a new six-element array.
                Array.Resize( ref FMatrix, 6 );

                // identity matrix
                FMatrix[ 0 ] = 1 ; FMatrix[ 1 ] = 0 ;
                FMatrix[ 2 ] = 0 ; FMatrix[ 3 ] = 1 ;
                FMatrix[ 4 ] = 0 ; FMatrix[ 5 ] = 0 ;

                // Default stroke is black, width 1; FColor2 defaults to None.
                FColor1        = DRAROVEL_Color.Black              ;
                FWidth1        = 1                             ;
                FDashOffset    = 1                             ;
                FOpacityP      = 1                             ;
                FMiterLimit    = 1                             ;

                FColor2        = DRAROVEL_Color.None               ;

                FLineCap       = DRAROVEL_LineCap.Flat             ;
                FLineJoin      = DRAROVEL_LineJoin.Miter           ;
                FPenStyle      = DRAROVEL_PenStyle.Solid           ;

                // Width code 1, visibility 0 and clip state 1 are the starting values.
                FWidthCode     = 1                             ;
                FVisibility    = 0                             ;
                FClipState     = 1                             ;
            }
        }
    }
}
