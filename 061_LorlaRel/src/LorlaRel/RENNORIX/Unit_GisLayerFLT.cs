/*
 * Implements a single-band float grid layer stored as raw 4-byte cells, and registers it for the
 * ".flt" extension. setUp parses the matching ".hdr" text file through readHeader and readTokens
 * to get the size, cell size, extent, no-data value and byte order. It then checks the sizes
 * against the data file's length and opens the data file. getLine and getNativeLine share
 * lineBuffer and lastLine, so a row is read from disk only when a different row is asked for.
 * getLine turns cell values into B,G,R bytes through the colour ramp. importPixelData and SaveData
 * write the grid through DRAROVEL_FileFLT in tiles of at most 1024 by 1024 cells, plus a leftover
 * right column and bottom row.
 */
namespace LorlaRel.RENNORIX
{
  using System ;
  using System.Drawing.Imaging ;
  using System.Drawing;
  
  using LorlaRel.RTL;
  
  /// <summary>Unit itself; allow self-registration.
  /// </summary>
  public class Unit_GisLayerFLT
  {
    /// <summary>Internal use only. None.
    /// </summary>
    public static void SelfRegisterLayer()
    {
      // Maps the ".flt" extension to a local grid format whose instances are created through the
      // metaclass singleton.
      __Global.RegisterLayer( "DK-FLT",
                              "Arcinfo Float Grid",
                              DRAROVEL_LayerFLT.MetaClass.Instance,
                              ".flt" ,
                              DRAROVEL_RegisteredLayerType.Grid ,
                              DRAROVEL_RegisteredFormatType.Local,
                              7,
                              true
                            ) ;
    }

  }

  /// <summary>
  ///   Arcinfo Grid Float layer.
  /// </summary>
  public class DRAROVEL_LayerFLT : DRAROVEL_LayerPixel
  {
    /// <summary>
    /// Set by readHeader from the BYTEORDER entry; when true, each row read by getLine or
    /// getNativeLine is passed through convertLineToLE.
    /// </summary>
    internal  bool            swapBytes ;
    /// <summary>
    /// One row of cell values, sized to FBitWidth in setUp and refilled whenever lastLine changes.
    /// </summary>
    internal  float[]         lineBuffer;
    /// <summary>
    /// Raw row bytes that convertLineToLE decodes, four bytes per cell.
    /// </summary>
    internal  byte[]          byteBuffer;
    /// <summary>
    /// Row number currently held in lineBuffer; setUp sets it to -1 so the first read always goes
    /// to the file.
    /// </summary>
    internal  int             lastLine ;
    #region  Unit Specific Routines

    /// <summary>
    ///   Copy another layer pixels into our layer.
    ///   _layer must be accessible.
    /// </summary>
    /// <param name="_layer">
    ///   the source layer
    /// </param>
    /// <returns>
    ///   False if error
    /// </returns>
    protected internal override bool importPixelData( DRAROVEL_LayerPixel _layer )
    {
      DRAROVEL_Extent  ext       = new DRAROVEL_Extent() ;
      DRAROVEL_LayerFLT layer     = this ;
      int hreg                ;
      int wreg                ;
      int wrest               ;
      int hrest               ;
      int hIter               ;
      int wIter               ;
      DRAROVEL_FileFLT  flt       ;
      float[][]    grid       = null;
      double       scx        ;
      double       scy        ;
      bool result             = false ;

      // With no path there is nothing to write to, so false is returned before a writer is
      // created.
      if ( LorlaRel.RTL.__Global.IsStringEmpty( layer.Path ) ) return result ;

      flt = new DRAROVEL_FileFLT( layer.Path,
                              FExtent,
                              FBitWidth,
                              FBitHeight,
                              FSubFormat,
                              96,
                              layer.CS
                             ) ;
      try
      {
        if ( flt == null ) return result ;

        // If the writer reports a different height, that height is adopted and scaleY is reset to
        // -scaleX, giving square cells with rows running downward.
        if ( FBitHeight != flt.Height )
        {
          FBitHeight = flt.Height ;
          scaleY = -scaleX;
        }
        // Tiles are capped at 1024 cells per side to bound the size of the buffer fetched from the
        // source layer.
        if ( FBitWidth  <= 1024 )
          wreg =  FBitWidth ;
        else
          wreg  = 1024;
        if ( FBitHeight <= 1024 )
          hreg =  FBitHeight ;
        else
          hreg  = 1024;

        // Example: width 2500 gives wreg 1024, wIter 2 and wrest 452; height 700 gives hreg 700,
        // hIter 1 and hrest 0.
        wIter = FBitWidth  / wreg ;
        wrest = FBitWidth  % wreg ;
        hIter = FBitHeight / hreg ;
        hrest = FBitHeight % hreg ;
        // Map units per cell, used to turn tile cell offsets into extents for GetGrid.
        scx = ( FExtent.XMax - FExtent.XMin ) / FBitWidth  ;
        scy = ( FExtent.YMax - FExtent.YMin ) / FBitHeight ;

        if ( hIter > 0 )
        {
          if ( wIter == 0 )
          {
            wIter  = 1    ;
            wreg   = wrest;
            wrest  = 0    ;
          }
          // One hreg by wreg buffer is reused for every full tile.
          grid = __Global.InitializeGrid( hreg, wreg ) ;
        }

        for ( int i = 0 ; i < hIter ; i++ )
        {
          // Tile rows go from the top down, so tile row i spans from YMax - i*hreg*scy down by
          // hreg*scy.
          ext.YMax = FExtent.YMax - i * ( hreg * scy ) ;
          ext.YMin = ext.YMax     - hreg * scy       ;
          for ( int j = 0 ; j < wIter ; j++ )
          {
            ext.XMin = FExtent.XMin + j * ( wreg * scx ) ;
            ext.XMax = ext.XMin     + wreg * ( scx ) ;
            // The reused buffer is reset through setNoDataTable before each fetch so values from
            // the previous tile do not carry over.
            layer.setNoDataTable( grid ) ;
            _layer.GetGrid( ext, grid );
            // Each tile goes to the cell offset of its top-left corner, column j*wreg and row
            // i*hreg.
            flt.WriteGrid( j * wreg, i * hreg, grid );

          }

          // Leftover columns get a narrower buffer anchored at the right edge; in the 2500-wide
          // example that is 452 columns starting at column 2048. The full-width buffer is then
          // restored for the next tile row.
          if ( wrest != 0 )
          {
            grid = null;
            grid = __Global.InitializeGrid( hreg, wrest );
            ext.XMin  = FExtent.XMax - wrest * scx;
            ext.XMax  = FExtent.XMax              ;
            layer.setNoDataTable( grid );
            _layer.GetGrid( ext, grid );
            flt.WriteGrid( wIter * wreg, i * hreg, grid );
            grid = null;
            grid = __Global.InitializeGrid( hreg, wreg ) ;

          }
        }

        // Leftover rows at the bottom are anchored at YMin and written at row hIter*hreg.
        if ( hrest != 0 )
        {
          ext.YMin = FExtent.YMin;
          ext.YMax = FExtent.YMin + hrest * scy;

          if ( wIter > 0 )
          {
            grid = null;
            grid = __Global.InitializeGrid( hrest, wreg );
            for ( int j = 0 ; j < wIter ; j++ )
            {
              ext.XMin = FExtent.XMin + j * ( wreg * scx ) ;
              ext.XMax = ext.XMin     + wreg * ( scx ) ;
              layer.setNoDataTable( grid );
              _layer.GetGrid( ext, grid );
              flt.WriteGrid( j * wreg, hIter * hreg, grid ) ;
            }
          }
          // The bottom-right corner piece, hrest by wrest cells, is written last.
          if ( wrest != 0 )
          {
            ext.XMin = FExtent.XMax - wrest * scx;
            ext.XMax = FExtent.XMax              ;
            grid     = null                      ;
            grid     = __Global.InitializeGrid( hrest, wrest );
            layer.setNoDataTable( grid );
            _layer.GetGrid( ext, grid );
            flt.WriteGrid( wIter * wreg, hIter * hreg, grid ) ;
          }
        }

        grid = null;
      } finally
      {
        // The writer is released in finally, so an exception still propagates after cleanup and
        // true is returned only after every tile was written.
        object obj = flt ;
        LorlaRel.RTL.__Global.FreeObject( ref obj ) ;
      }

      result = true ;

      return result ;
    }

    /// <inheritdoc/>
    protected internal override void setUp()
    {
      THeaderState state ;

      String ext ;
      String hdr ;
      state = new THeaderState();
      state.layer = this;

      hdr = null ;
      // A built (in-memory) layer skips header parsing and opening the data file.
      if ( isBuilt ) return;

      // This zero extent is what the layer gets when the header is missing or cannot be parsed.
      state.ext = __Global.GisExtent( 0, 0, 0, 0 );

      try
      {
        ext = LorlaRel.RTL.__Global.UpperCase( __Global.GetFileExt( Path ) );

        // The extension comparison is upper-cased, so ".flt" and ".FLT" both map to the sibling
        // ".hdr" file.
        if ( ext == ".FLT" )
          hdr = __Global.GetPathNoExt( Path ) + ".hdr";

        if ( __Global.SafeFileExists( hdr ))  
        {
          try
          {
            try
            {
              // The header stream is freed in the inner finally even when readHeader throws.
              state.ffile = new DRAROVEL_BufferedFileStream( hdr, DRAROVEL_StreamMode.Read);
              readHeader( ref state ) ;
            }
            finally
            {
              object obj = state.ffile ;
              LorlaRel.RTL.__Global.FreeObject( ref obj ) ;
            }
          }
          catch ( Exception )
          {
            // A header that fails to parse zeroes both cell sizes and falls back to the zero
            // extent instead of failing here; the size check below can still reject the file.
            scaleX = 0 ;
            scaleY = 0 ;
            Extent = state.ext ;
          }
        }
        else
        {
          Extent = state.ext ;
        }

        // Cells are displayed as 24-bit RGB with no palette.
        realBitCount = 24 ;
        colorsNo     = 0  ;
        FAntialias   = true ;
        // Example: 1000 by 800 cells need at least 3,200,000 bytes, so a shorter file is rejected;
        // long arithmetic keeps large grids from overflowing int.
        if ( ( FBitWidth < 0 ) || ( FBitHeight < 0 ) ||
             ( ( long )FBitWidth * ( long )FBitHeight * 4L >
               new System.IO.FileInfo( Path ).Length ) )
          throw new EGIS_Exception( __Global._rsrc( __Global.GIS_RS_ERR_FILEREAD ), Path, 0 ) ;
        // Bytes per displayed row, rounded up to whole bytes: width 1000 gives (24000 + 7) / 8 =
        // 3000.
        realLineWidth = ( FBitWidth * realBitCount + 7) / 8 ;
        Array.Resize<float>( ref lineBuffer, FBitWidth ) ;
        lastLine = -1 ;
        fileStream = openBufferedFileStream( Path ) ;

        // Equal min and max are taken as an unknown z range; the bounds start at opposite extremes
        // so prepareMinMaxZ can narrow them.
        if ( FMinZ == FMaxZ )
        {
          FMaxZ = -3.4e+38f ;
          FMinZ = 3.4e+38f ;
          prepareMinMaxZ( -1 ) ;
        }

        Extent3D = __Global.GisExtent3D( Extent.XMin, Extent.YMin, FMinZ,
                                         Extent.XMax, Extent.YMax, FMaxZ  ) ;
      
        // The base setUp runs only after sizes, extent and the stream are in place.
        base.setUp() ;

        if ( __Global.SafeFileExists( Path ) )
          FAge = __Global.GisFileAge( Path ) ;
        FFileInfo = LorlaRel.RTL.__Global.Format( "Arc/Info Float(Binary) Grid Format (FLT)\r\n%d x %d",
                                                  new object[] { FBitWidth, FBitHeight } );
      }
      catch ( Exception )
      {
        // Any failure in the block, including the size check's own exception, is rethrown as a
        // generic read error naming Path.
        throw new EGIS_Exception( __Global._rsrc( __Global.GIS_RS_ERR_FILEREAD ), Path, 0 ) ;
      }
    }

    /// <summary>
    ///   Convert a whole line to little-endian order.
    /// </summary>
    protected internal void convertLineToLE()
    {
      int i ;
      DRAROVEL_Bytes mb ;

      // Decodes 4*FBitWidth bytes of byteBuffer into lineBuffer, one ReadSingle per 4-byte cell.
      mb = new DRAROVEL_Bytes( byteBuffer, 0, 4 * FBitWidth ) ;
      for ( i = 0 ; i < FBitWidth ; i++)
        lineBuffer[i] = mb.ReadSingle( 4 * i);

      object obj = mb ;
      LorlaRel.RTL.__Global.FreeObject( ref obj ) ;
    }

    /// <inheritdoc/>
    protected internal override int getLine( Byte[] _buffer ,  int _offset, int _linenr, int _start, int _bytes )
    {
      DRAROVEL_LayerFLT layer ;
      int col            ;
      int lineNr         ;
      int lastCol        ;
      long offset        ;
      DRAROVEL_Color color   ;
      int pos            ;
      int result         ;
      layer = this ;

      try
      {
        // _start and _bytes count 3 bytes per pixel, so _bytes 300 covers 100 pixels; _bytes is
        // returned unchanged.
        lastCol = _bytes / 3 ;
        lineNr  = _linenr    ;
        result  = _bytes     ;

        if ( lastLine != lineNr )
        {
          // Row offset is row times baseCellWidth times 4 bytes, computed in long; row 10 of a
          // 500-wide grid starts at byte 20000.
          offset = ( long )lineNr * ( long )baseCellWidth * 4;
          fileStream.Seek( offset, System.IO.SeekOrigin.Begin );

          for ( col = 0 ; col < baseCellWidth ; col++ )
          {
            fileStream.ReadSingle( ref lineBuffer[col], 4 );
          }
          if ( swapBytes )
          {
            layer.convertLineToLE() ;
          }
            
          lastLine = lineNr ;
        }
        // Example: _start 30 gives first column 10, and with 100 pixels lastCol becomes 110. The
        // loop fills columns 10 to 108, and column 109 is handled after the loop.
        col = _start / 3 ;
        pos = 0          ;
        lastCol += col   ;
        for ( int i = col ; i < lastCol - 1; i++ )
        {
          // Only an exact match with NoDataValue counts as no-data; such pixels get colorNoData
          // and mark the bitmap as needing transparency.
          if ( lineBuffer[i] == layer.NoDataValue )
          {
            color = colorNoData ;
            _buffer[ _offset + pos]     = color.B               ;
            _buffer[ _offset + pos + 1] = color.G               ;
            _buffer[ _offset + pos + 2] = color.R               ;
            makeTransparent             = true                  ;
          }
          else
          {
            // Any other value is coloured through the ramp and written in B, G, R order.
            color = GetColorRamp( lineBuffer[i] ) ;
            _buffer[ _offset + pos]     = color.B               ;
            _buffer[ _offset + pos + 1] = color.G               ;
            _buffer[ _offset + pos + 2] = color.R               ;
          }
          pos = pos + 3;
        }

        // The last column of the span, lastCol-1, uses the same no-data test; its bytes are
        // written below from the packed ARGB value.
        if ( lineBuffer[lastCol-1] == layer.NoDataValue )
        {
          color            = colorNoData ;
          makeTransparent  = true                 ;
        }
        else
        {
          color            = GetColorRamp( lineBuffer[lastCol-1] ) ;
        }

        // The last pixel takes its bytes from the low end of ARGB, one byte per shift of 8 bits,
        // in the same B, G, R order as above.
        _buffer[ _offset + pos]      = ( byte  )( color.ARGB  & 255 );
        color.ARGB                   = color.ARGB >> 8;
        _buffer[ _offset + pos + 1]  = ( byte  )( color.ARGB  & 255 );
        color.ARGB                   = color.ARGB >> 8;
        _buffer[ _offset + pos + 2]  = ( byte  )( color.ARGB  & 255 );
      }
      catch ( Exception )
      {
        // Seek, read and colouring errors all surface as the same read error for this layer's
        // path.
        throw new EGIS_Exception( __Global._rsrc( __Global.GIS_RS_ERR_FILEREAD ), layer.Path, 0 ) ;
      }

      return result;
    }

    /// <inheritdoc/>
    protected internal override bool getNativeValue( System.Drawing.Point _pt, double[] _ar )
    {
      DRAROVEL_LayerFLT layer ;
      int    colOffset ;
      long   offset ;
      DRAROVEL_Bytes bytes  ;
      bool   result     ;
      layer = this ;

      try
      {
        result     = true ;
        // Byte offset is (Y*baseCellWidth + X)*4; point (3,2) in a 100-wide grid reads bytes 812
        // to 815.
        colOffset  = _pt.X  * 4  ;
        offset     = ( _pt.Y * baseCellWidth * 4L ) + colOffset  ;

        bytes     = new DRAROVEL_Bytes( 4 ) ;
        fileStream.Seek( offset, System.IO.SeekOrigin.Begin );
        fileStream.Read( bytes.Memory, 4 );

        _ar[0] = bytes.ReadSingle( 0 ) ;
        // The value read is left in _ar[0] even when it matches NoDataValue; only the return value
        // reports no-data.
        if ( _ar[0] == layer.NoDataValue  )
          result = false  ;

        object obj = bytes ;
        LorlaRel.RTL.__Global.FreeObject( ref obj ) ;
      }
      catch ( Exception )
      {
        throw new EGIS_Exception( __Global._rsrc( __Global.GIS_RS_ERR_FILEREAD ), layer.Path, 0 );
      }
      return result;
    }

    /// <inheritdoc/>
    protected internal override int getNativeLine( float[] _buffer, int _linenr,
                                            int _startIdx,   int _count )
    {
      DRAROVEL_LayerFLT layer ;
      long          offset ;
      int           i ;
      int           result;
      layer = this ;

      try
      {
        result = 0 ;
        // Negative line numbers and those above FBitHeight return 0 values without touching the
        // file.
        if ( ( _linenr < 0 ) || ( _linenr > FBitHeight ) )
        {
          return result ;
        }

        // A built layer holds its cells in memory, so the base implementation answers instead of
        // the file.
        if ( isBuilt ) 
        {
          result  = base.getNativeLine( _buffer, _linenr, _startIdx, _count ) ;
          return result ;
        }

        // This uses the same lastLine cache as getLine, so calls from either method for the same
        // row read the file once.
        if ( lastLine != _linenr )
        {
          offset = ( long )_linenr * ( long )baseCellWidth * 4;
          fileStream.Seek( offset, System.IO.SeekOrigin.Begin );

          for ( i = 0 ; i < baseCellWidth ; i++ )
          {
            fileStream.ReadSingle( ref lineBuffer[i], 4 );
          }
          if ( swapBytes )
          {
            layer.convertLineToLE() ;
          }

          lastLine = _linenr ; 
        }

        // The caller must keep _startIdx + _count within the row; values are copied from the
        // cached row.
        for ( i = 0; i < _count; i++ )
          _buffer[i] = lineBuffer[_startIdx + i];

        result = _count;

      }
      catch ( Exception )
      {
        throw new EGIS_Exception( __Global._rsrc( __Global.GIS_RS_ERR_FILEREAD ), layer.Path, 0);
      }
      return result;
    }

    /// <inheritdoc/>
    protected internal override TList<DRAROVEL_LayerPixelSubFormat> fget_Capabilities()
    {
      DRAROVEL_FileFLT flt;
      TList<DRAROVEL_LayerPixelSubFormat> result;
      // The base list is cleared and refilled with copies of the writer's subformats, so callers
      // do not share the writer's objects; a null list leaves the result empty.
      result = base.fget_Capabilities() ;
      flt = new DRAROVEL_FileFLT() ;
      try
      {
        result.Clear();
        TList<DRAROVEL_LayerPixelSubFormat> ar = flt.Capabilities;
        if (ar != null)
        {
          foreach (DRAROVEL_LayerPixelSubFormat t in ar)
          {
            result.Add(t.CreateCopy());
          }
        }
      }
      finally
      {
        // The temporary writer exists only to query capabilities and is freed even if copying
        // fails.
        object obj = flt ;
        LorlaRel.RTL.__Global.FreeObject( ref obj ) ;
      }
      return result;
    }

    #endregion
    /// <inheritdoc/>
    protected internal override void doDestroy()
    {
      // Dormant runs before the stream is freed, and base cleanup runs last.
      Dormant() ;

      object obj = fileStream ;
      LorlaRel.RTL.__Global.FreeObject( ref obj ) ;
      // The field takes whatever FreeObject leaves in obj rather than keeping the freed stream.
      fileStream = ( DRAROVEL_BaseStream )obj ;
      base.doDestroy();
    }

    #region constructors
    /// <summary>
    ///   Default constructor.
    /// </summary>
    public DRAROVEL_LayerFLT() : base()
    {
      // Marks the layer as persistent and exportable, and as a native single-band grid.
      FSubType    |= (int)DRAROVEL_LayerSubType.Persistent | (int)DRAROVEL_LayerSubType.Exportable ;
      FIsGridImage = true ;

      FIsNativeGridImage = true;
      FBandsCount = 1 ;
    }

    #endregion constructors

    #region PublicMethodes

    /// <inheritdoc/>
    public override void Build( String             _path     ,
                                bool               _grid     ,
                                DRAROVEL_CSCoordinateSystem _cs  ,
                                DRAROVEL_Extent        _ext      ,
                                int                _width    ,
                                int                _height   ,
                                DRAROVEL_LayerPixelSubFormat _subformat )
    {
      // Build refuses to overwrite an existing file.
      if ( __Global.SafeFileExists( _path )  )
        throw new EGIS_Exception( __Global._rsrc( __Global.GIS_RS_ERR_FILEEXIST ), _path, 0 ) ;

      base.Build( _path, _grid, _cs, _ext, _width, _height, _subformat ) ;
    }

    /// <inheritdoc/>
    public override void SaveData()
    {
      DRAROVEL_LayerFLT layer ;
      int hreg            ;
      int wreg            ;
      int wrest           ;
      int hrest           ;
      int hIter           ;
      int wIter           ;
      DRAROVEL_FileFLT  flt   ;
      float[][]    grid   = null ; 
      layer = this ;

      // Saving happens only with a path, a pending change reported by MustSave, and cells held in
      // memory (isBuilt).
      if ( LorlaRel.RTL.__Global.IsStringEmpty( layer.Path ) )        return ;

      if ( !MustSave() ) return ;

      if ( !isBuilt ) return ;

      // Uses the same tiling as importPixelData, but each tile is filled from this layer's own
      // getGridData.
      flt = new DRAROVEL_FileFLT( layer.Path,
                              FExtent,
                              FBitWidth,
                              FBitHeight,
                              FSubFormat,
                              96,
                              layer.CS
                             ) ;
      DRAROVEL_Extent ext = new DRAROVEL_Extent() ;
      try
      {
        if ( flt == null ) return ;

        // The writer's height is adopted when it differs.
        if ( FBitHeight != flt.Height )
          FBitHeight = flt.Height ;
        if ( FBitHeight <= 1024 )
          hreg =  FBitHeight ;
        else
          hreg  = 1024;
        if ( FBitWidth  <= 1024 )
          wreg =  FBitWidth;
        else
          wreg  = 1024;


        wIter = FBitWidth /  wreg ;
        wrest = FBitWidth  % wreg ;
        hIter = FBitHeight / hreg ;
        hrest = FBitHeight % hreg ;
        double scx = ( FExtent.XMax - FExtent.XMin ) / FBitWidth  ;
        double scy = ( FExtent.YMax - FExtent.YMin ) / FBitHeight ;

        if ( hIter > 0 )
        {
          if ( wIter == 0 )
          {
            wIter  = 1    ;
            wreg   = wrest;
            wrest  = 0    ;
          }
          grid = __Global.InitializeGrid( hreg, wreg ) ;
        }

        for ( int i = 0 ; i < hIter ; i++ )
        {
          ext.YMax = FExtent.YMax - i * ( hreg * scy ) ;
          ext.YMin = ext.YMax     - hreg * scy       ;
          for ( int j = 0 ; j < wIter ; j++ )
          {
            ext.XMin = FExtent.XMin + j  * ( wreg * scx ) ;
            ext.XMax = ext.XMin     + wreg * ( scx ) ;
            layer.setNoDataTable( grid ) ;
            getGridData( ext, grid );
            flt.WriteGrid( j * wreg, i * hreg, grid );

          }

          if ( wrest != 0 )
          {
            grid         = null;
            grid         = __Global.InitializeGrid( hreg, wrest );
            ext.XMin          = FExtent.XMax - wrest * scx;
            ext.XMax          = FExtent.XMax              ;
            layer.setNoDataTable( grid );
            getGridData( ext, grid );
            flt.WriteGrid( wIter * wreg, i * hreg, grid );
            grid         = null;
            grid         = __Global.InitializeGrid( hreg, wreg ) ;

          }
        }

        if ( hrest != 0 )
        {
          ext.YMin = FExtent.YMin;
          ext.YMax = FExtent.YMin + hrest * scy;

          if ( wIter > 0 )
          {
            grid = null;
            grid = __Global.InitializeGrid( hrest, wreg );
            for ( int j = 0 ; j < wIter ; j++ )
            {
              ext.XMin = FExtent.XMin + j * ( wreg * scx ) ;
              ext.XMax = ext.XMin     + wreg * ( scx ) ;
              layer.setNoDataTable( grid );
              getGridData( ext, grid );
              flt.WriteGrid( j * wreg, hIter * hreg, grid );
            }
          }
          if ( wrest != 0 )
          {
            ext.XMin = FExtent.XMax - wrest * scx;
            ext.XMax = FExtent.XMax              ;
            grid     = null                      ;
            grid     = __Global.InitializeGrid( hrest, wrest );
            layer.setNoDataTable( grid );
            getGridData( ext, grid );
            flt.WriteGrid( wIter * wreg, hIter * hreg, grid );
          }
        }

        grid         = null ;
      }
      finally
      {
        // The writer is freed in finally whether or not every tile was written.
        object obj = flt ;
        LorlaRel.RTL.__Global.FreeObject( ref obj ) ;
      }
    }

    /// <inheritdoc/>
    public override DRAROVEL_Layer.MetaClass GetMetaClass()
    {
      return MetaClass.Instance ;
    }
    #endregion

    #region Private Methodes
    /// <summary>
    /// Reads keyword and value pairs until an empty line or end of file, or a keyword that does not
    /// start with a letter. Keywords arrive upper-cased, and unknown keywords that start with a
    /// letter are skipped. The extent is derived afterward from the collected values.
    /// </summary>
    internal static void readHeader( ref THeaderState _state )
    {
      double       xllcenter ;
      double       yllcenter ;
      bool         center    ;
      THeaderTokens tokens   ;

      tokens = new THeaderTokens();
      tokens.txt = new string[2];
      center   =  false;
      xllcenter = 0 ;
      yllcenter = 0 ;
      // Cleared so the check after the loop can tell whether CELLSIZE or YDIM supplied a vertical
      // size.
      _state.layer.scaleY = 0;
      do
      {
        readTokens( ref _state, ref tokens ) ;
        if ( LorlaRel.RTL.__Global.IsStringEmpty( tokens.txt[ 0 ] ) ) break;
        else if ( tokens.txt[0] == "NCOLS" )
          _state.layer.FBitWidth = LorlaRel.RTL.__Global.StrToInt( tokens.txt[1] );
        else if ( tokens.txt[0] == "NROWS" )
          _state.layer.FBitHeight = LorlaRel.RTL.__Global.StrToInt( tokens.txt[1] );
        else if ( tokens.txt[0] == "XLLCORNER" )
          _state.ext.XMin = LorlaRel.RTL.__Global.DotStrToFloat( tokens.txt[1] );
        else if ( tokens.txt[0] == "YLLCORNER" )
          _state.ext.YMin = LorlaRel.RTL.__Global.DotStrToFloat( tokens.txt[1] );
        else if ( tokens.txt[0] == "XLLCENTER" )
        {
          xllcenter = LorlaRel.RTL.__Global.DotStrToFloat( tokens.txt[1] );
          center  = true;
        }
        else if ( tokens.txt[0] == "YLLCENTER" )
        {
          yllcenter = LorlaRel.RTL.__Global.DotStrToFloat( tokens.txt[1] );
          center  = true;
        }
        else if ( tokens.txt[0] == "CELLSIZE" )
        {
          // CELLSIZE sets both scales, with Y negated because rows run from the top down.
          _state.layer.scaleX = LorlaRel.RTL.__Global.DotStrToFloat( tokens.txt[1] );
          _state.layer.scaleY = -_state.layer.scaleX;
        }
        else if ( tokens.txt[0] == "XDIM" )
          _state.layer.scaleX = LorlaRel.RTL.__Global.DotStrToFloat( tokens.txt[1] );
        else if ( tokens.txt[0] == "YDIM" )
          _state.layer.scaleY = -LorlaRel.RTL.__Global.DotStrToFloat( tokens.txt[1] );
        else if ( tokens.txt[0] == "NODATA_VALUE" )
        {
          // The no-data value is kept both as the double grid parameter and as the float compared
          // against cells, and the first transparency entry of each channel is set.
          _state.layer.Params.Pixel.GridNoValue = LorlaRel.RTL.__Global.DotStrToFloat( tokens.txt[1] );
          _state.layer.FNoDataValue = ( float )_state.layer.Params.Pixel.GridNoValue;
          _state.layer.redTransp[0]   = 1;
          _state.layer.greenTransp[0] = 1;
          _state.layer.blueTransp[0]  = 1;
        }
        else if ( tokens.txt[0] == "BYTEORDER" )
        {
          // MSBFIRST turns swapping on; any other BYTEORDER value turns it off.
          if ( tokens.txt[1] == "MSBFIRST" )
            _state.layer.swapBytes = true ;
          else
            _state.layer.swapBytes = false ;
        }
        else
        {
          // A keyword not starting with a letter, such as numeric data, ends parsing.
          if ( ( ! ( tokens.txt[0][0] >= 'A' && tokens.txt[0][0] <= 'Z' )) &&
               ( ! ( tokens.txt[0][0] >= 'a' && tokens.txt[0][0] <= 'z' ))
               ) break;
        }
      }
      while ( ! LorlaRel.RTL.__Global.IsStringEmpty( tokens.txt[0] ) ) ;
      
      // With only XDIM or no size given, the vertical size mirrors the horizontal one.
      if ( _state.layer.scaleY == 0 )
        _state.layer.scaleY = -_state.layer.scaleX ;

      if ( center )
      {
        // Example: xllcenter 100, 10 columns and scaleX 2 give XMin 100 - 10*2/2 = 90; YMin uses
        // scaleY, which is negative, so it also moves down.
        _state.ext.XMin = xllcenter - _state.layer.FBitWidth  * _state.layer.scaleX / 2;
        _state.ext.YMin = yllcenter + _state.layer.FBitHeight * _state.layer.scaleY / 2;
      }
      // With negative scaleY the subtraction adds height: YMin 0, 5 rows and scaleY -2 give YMax
      // 10.
      _state.ext.XMax = _state.ext.XMin + _state.layer.FBitWidth  * _state.layer.scaleX ;
      _state.ext.YMax = _state.ext.YMin - _state.layer.FBitHeight * _state.layer.scaleY;

      _state.layer.Extent = _state.ext ;
    }

    internal static void readTokens( ref THeaderState _state, ref THeaderTokens _tokens )
    {
      // Both slots start empty, so an empty txt[0] tells readHeader that the file ended or the
      // line was blank.
      _tokens.txt[ 0 ] = "" ;
      _tokens.txt[ 1 ] = "" ;
      if ( ! _state.ffile.Eof() )
      {
        int        dind    ;
        String line  ;
        int        lastch  ;

        line   = _state.ffile.ReadLine() ;
        lastch = LorlaRel.RTL.__Global.StringLast( line ) ;
        dind   = 0 ;
        for ( int i = 0; i <= lastch; i++)
        {
          // Spaces and carriage returns separate tokens. The first separator after the keyword
          // switches to the value slot, and runs of spaces are absorbed. The first separator after
          // a non-empty value returns and ignores the rest of the line. Other characters are
          // upper-cased, so "ncols 100" yields NCOLS and 100.
          switch ( line[i] )
          {
            case '\r' :
            case ' ' :
              if ( ( dind == 0 ) && ( ! LorlaRel.RTL.__Global.IsStringEmpty( _tokens.txt[ 0 ] ) ) )
                dind = 1 ;
              else if ( ( dind == 1 ) && ( ! LorlaRel.RTL.__Global.IsStringEmpty( _tokens.txt[ 1 ] ) ) )
              {
                return;
              }
              break;
            default:
                _tokens.txt[dind] = _tokens.txt[dind] + new String( LorlaRel.RTL.__Global.UpCase( line[i] ), 1 ) ;
                break;
          }
        }
      }
    }
    #endregion

    #region nested types

    /// <summary>
    /// Shared by readHeader and readTokens: the open header stream, the layer being configured, and
    /// the extent under construction, passed by ref so updates reach setUp.
    /// </summary>
    internal struct THeaderState
    {
      public DRAROVEL_BufferedFileStream ffile  ;
      public DRAROVEL_LayerFLT           layer  ;
      public DRAROVEL_Extent           ext    ;
    }

    /// <summary>
    /// Slot 0 holds the keyword and slot 1 the value of one header line.
    /// </summary>
    internal struct THeaderTokens
    {
      public string[] txt ;
    }

    /// <summary>
    ///   Metaclass used to create a new filesystem layer instance.
    ///    Distinct instance is present in each module.
    /// </summary>
    public class MetaClass : DRAROVEL_LayerPixel.MetaClass
    {
      /// <summary>
      ///   _Internal use only_.
      /// </summary>
      protected internal MetaClass() : base() { ; }
      /// <summary>
      /// Runs once per type, creating the single instance the registration in SelfRegisterLayer
      /// uses.
      /// </summary>
      static MetaClass()
      {
        Instance = new DRAROVEL_LayerFLT.MetaClass();
      }

      /// <summary>
      ///   Metaclass singleton.
      /// </summary>
      public static readonly MetaClass Instance ;

      /// <inheritdoc/>
      public override System.Type ActualType()
      {
        return typeof( DRAROVEL_LayerFLT );
      }

      /// <inheritdoc/>
      public override object @new()
      {
        // Each call gives the registry a fresh, unset-up layer.
        return new DRAROVEL_LayerFLT();
      }
    }
    #endregion

  }

} // LorlaRel.RENNORIX namespace
