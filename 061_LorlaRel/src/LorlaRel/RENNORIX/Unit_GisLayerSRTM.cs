/*
 * Reads SRTM HGT elevation tiles as a single-band grid layer and registers it for the .hgt
 * extension. setUp derives the tile's degree origin from the file name, picks a 3601- or 1201-cell
 * square size from the file length, and sets the extent, no-data value and WGS 84 coordinate
 * system. getLine, getNativeLine and getNativeValue then read rows or single cells straight from
 * the file stream, passing each 16-bit sample through SwapSmallint. The two row readers share the
 * one-row cache in SRTMLine, keyed by lastLndex. When setUp finds no usable Z range, the first row
 * read runs a sampled min/max scan first.
 */
using System;
using LorlaRel.RTL;
using static LorlaRel.RTL.__Global;
using static LorlaRel.RENNORIX.__Global;



namespace LorlaRel.RENNORIX
{
  // INSERT.LAYERS

#region Unit_GisLayerSRTM
  /// <summary>
  /// Support for SRTM Grid layer.
  /// </summary>
  public class Unit_GisLayerSRTM
  {
      #region registration
    /// <summary>
    /// Method's name is self-explaining.
    /// </summary>
    public static void SelfRegisterLayer()
    {
      // The MetaClass singleton is handed to registration so a layer for a matched file can be
      // created without naming the concrete type.
      __Global.RegisterLayer(
        /// <exclude/>
        "DK-SRTM",
        /// <exclude/>
        "SRTM HGT Grid",
        DRAROVEL_LayerSRTM.MetaClass.Instance,
        ".hgt",
      /// <exclude/>
        DRAROVEL_RegisteredLayerType.Grid,
      /// <exclude/>
        DRAROVEL_RegisteredFormatType.Local,
      /// <exclude/>
        1,
      /// <exclude/>
        false
      );
    }
    #endregion
  }
#endregion

#region DRAROVEL_LayerSRTM
  /// <summary>
  /// Support for Shuttle Radar Topography Mission layer.
  /// </summary>
  /// <example>
  /// This is a manual construction of a SRTM Grid Layer. The construction might
  /// also be done dynamically by using DRAROVEL_LayerVector.RecognizeLayer method.
  /// <code>
  /// procedure OpenSRTM( galleryPath : String ) ;
  /// var
  ///   layer : DRAROVEL_LayerSRTM ;
  /// begin
  ///   // create a new layer
  ///   layer := DRAROVEL_LayerSRTM.Create ;
  ///   // open gallery file
  ///   layer.Open( galleryPath ) ;
  ///   // requesting construction of all internals
  ///   // needed for rendering whole image from Grid
  ///   layer.BuildPyramids ;
  ///   // add created layer to a map
  ///   Map.Add( layer ) ;
  /// end ;
  /// </code>
  /// </example>
  public class DRAROVEL_LayerSRTM : DRAROVEL_LayerPixel
  {
    /// <summary>
    /// Holds one row of samples, one short per cell. setUp sizes it to the tile width, and the row
    /// readers and prepareMinMaxZ all reuse it.
    /// </summary>
    internal short[] SRTMLine ;

    #region private

    /// <summary>
    /// Index of the row currently held in SRTMLine. setUp sets it to -1, so the first row request
    /// always reads from the file.
    /// </summary>
    internal int lastLndex;
    /// <summary>
    /// Set by setUp when no Z range is known. The first row read then calls prepareMinMaxZ before
    /// loading its own row.
    /// </summary>
    internal bool recalcMinMax;

    internal void SwapSmallintArray()
    {
      // Runs in place right after a raw row read, because HGT stores big-endian samples. It covers
      // FBitWidth cells, so the buffer must have just been filled for the full width.
      for ( var i = 0 ; i < FBitWidth ; ++i )
        SRTMLine[ i ] = SwapSmallint( SRTMLine[ i ] ) ;
    }


    #endregion

    #region ALGORITHM

    /// <inheritdoc/>
    protected internal override void setUp()
    {
      try
      {
        // The name encodes the tile's south-west corner: characters 0 and 3 are hemisphere
        // letters, and each is followed by digits. For S12W077, lat becomes -12 and lon becomes
        // -77.
        var path_no_ext = GetFileName( Path ) ;

        var lat = StrToInt( Copy( path_no_ext, 1, 2 ) ) ;

        var lon = StrToInt( Copy( path_no_ext, 4, 3 ) ) ;

        if ( UpCase( path_no_ext[ 0 ] ) == 'N' )
          lat = lat * 1 ;
        else if ( UpCase( path_no_ext[ 0 ] ) == 'S' )
          lat = lat * (-1) ;
        else
          throw new EGIS_Exception(
            _rsrc( GIS_RS_ERR_FILEBADFORMAT ), Path, 1 ) ;


        if ( UpCase( path_no_ext[ 3 ] ) == 'E' )
          lon = lon * 1 ;
        else if ( UpCase( path_no_ext[ 3 ] ) == 'W' )
          lon = lon * (-1) ;
        else
          throw new EGIS_Exception(
            _rsrc( GIS_RS_ERR_FILEBADFORMAT ), Path, 2 ) ;

        // create a file
        fileStream = new DRAROVEL_FileStream( Path, 32u ) ;

        // The tile must be square. 3601*3601*2 is 25,934,402 bytes and 1201*1201*2 is 2,884,802
        // bytes; any other length is rejected.
        var baseCellsCount = 3601 ;

        if ( fileStream.Size() == 3601 * 3601 * 2 )
          baseCellsCount = 3601 ;
        else if ( fileStream.Size() == 1201 * 1201 * 2 )
          baseCellsCount = 1201 ;
        else
          throw new EGIS_Exception(
            _rsrc( GIS_RS_ERR_FILEBADFORMAT ), Path, 3 ) ;

        // SRTMLine is sized here, before any row read can use it.
        Array.Resize( ref SRTMLine, baseCellsCount ) ;

        FBitWidth = baseCellsCount ;
        FBitHeight = baseCellsCount ;
        FBandsCount = 1 ;
        FIsGridImage = true ;
        FIsNativeGridImage = true ;
        FBandsCount = 1 ;

        FAntialias = true ;

        // -32768 marks voids in HGT data. getLine and getNativeValue compare raw samples against
        // it.
        Params.Pixel.GridNoValue = -32768 ;
        FNoDataValue = (float)Params.Pixel.GridNoValue ;

        // lets make nodata value transparent
        redTransp[ 0 ] = 1 ;
        greenTransp[ 0 ] =  1 ;
        blueTransp[ 0 ] =  1 ;


        var localE = new DRAROVEL_Extent() ;

        // Cell centres fall on whole degrees, so the extent is padded by half a cell. For a 1201
        // tile at lon 10, lat 45, the steps go as follows: XMin is 10 - 0.5/1200 and XMax is XMin
        // + 1201/1200, which is 11 + 0.5/1200; YMax is 46 + 0.5/1200 and YMin is 45 - 0.5/1200.
        localE.XMin = lon - 0.5 / ( baseCellsCount - 1 ) ;
        localE.YMax = lat + 1 + 0.5 / ( baseCellsCount - 1 ) ;

        scaleX =  1.0 / ( baseCellsCount - 1 ) ;
        scaleY = -1.0 / ( baseCellsCount - 1 ) ;

        if ( scaleY > 0 ) // scaleY not aligned with XY world
          scaleY = -scaleY ;

        if ( scaleX != 0 )
          localE.XMax = localE.XMin + scaleX * baseCellsCount ;
        else
          localE.XMax = localE.XMin + baseCellsCount ;

        if ( scaleY != 0 )
          localE.YMin = localE.YMax + scaleY * baseCellsCount ;
        else
          localE.YMin = localE.YMax + baseCellsCount ;

        Extent = localE ;

        // EPSG 4326 is WGS 84 in degrees, which matches the whole-degree origin taken from the
        // name.
        SetCSByEPSG( 4326 );

        realBitCount = 24 ;
        colorsNo = 0 ;

        // Rendered rows are 24-bit colour. For 1201 cells, (1201*24+7)/8 gives 3603 bytes, the
        // same as intLineWidth.
        realLineWidth = ( FBitWidth * realBitCount + 7 ) / 8 ;
        intLineWidth = FBitWidth * 3 ;

        lastLndex = -1 ;

        // An empty or inverted range is replaced by inverted extremes, so the first real sample
        // sets both bounds when the deferred scan runs.
        if ( FMinZ >= FMaxZ )
        {
          FMinZ = 3.4e+38f ;
          FMaxZ = -3.4e+38f ;
          recalcMinMax = true ;
        }
        else
          recalcMinMax = false ;

        Extent3D = GisExtent3D( Extent.XMin, Extent.YMin, FMinZ,
                                Extent.XMax, Extent.YMax, FMaxZ ) ;

        // The base setup runs only after the size, extent and Z range fields above are set.
        base.setUp() ;

        if ( LorlaRel.RENNORIX.__Global.SafeFileExists( Path ) )
          FAge = GisFileAge( Path ) ;

        FFileInfo = Format(
          "SRTM Grid Format (HGT)\r\n%d x %d", new object[] { FBitWidth, FBitHeight }
        ) ;
      }
      catch ( Exception )
      {
        // Any exception inside, including the format errors thrown above, surfaces as a read error
        // with code 0.
        throw new EGIS_Exception(
          _rsrc( GIS_RS_ERR_FILEREAD ), Path, 0
        ) ;
      }
    }

    /// <inheritdoc/>
    protected internal override int getLine( byte[] _buffer, int _offset,
                                            int _linenr, int _start, int _bytes
                                          )
    {
      try
      {
        // Each pixel takes 3 bytes. For _start 300 and _bytes 30, cells 100 to 109 are written.
        var col = _bytes / 3 ;
        var startIdx = _linenr ;
        var result = _bytes ;

        if ( lastLndex != startIdx )
        {
          if ( recalcMinMax )
            prepareMinMaxZ() ;

          // Rows are stored back to back, two bytes per cell. In a 1201-wide tile, row 10 starts
          // at byte 24020.
          var pos = startIdx
                    * baseCellWidth
                    * 2 ;      // SizeOf( Smallint )
          fileStream.Seek( pos, System.IO.SeekOrigin.Begin ) ;

          for ( var i = 0 ; i < baseCellWidth ; ++i )
            fileStream.ReadSmallInt(
              ref SRTMLine[ i ],
              2 // SizeOf( Smallint )
            ) ;

          SwapSmallintArray() ;

          lastLndex = startIdx ;
        }

        col += _start / 3 ;

        var pos2 = 0 ;

        // All cells but the last are written in this loop; the last one is written after the loop.
        for ( var i = _start / 3 ; i < col - 1 ; ++i )
        {
          DRAROVEL_Color clr ;

          // Void cells get colorNoData and set makeTransparent; all other cells are coloured
          // through GetColorRamp. Bytes go out in B, G, R order.
          if ( SRTMLine[ i ] == NoDataValue )
          {
            clr = colorNoData ;

            _buffer[ _offset + pos2 ] = clr.B ;
            _buffer[ _offset + pos2 + 1 ] = clr.G ;
            _buffer[ _offset + pos2 + 2 ] = clr.R ;

            makeTransparent = true ;
          }
          else
          {
            clr = GetColorRamp( SRTMLine[ i ] ) ;

            _buffer[ _offset + pos2 ] = clr.B ;
            _buffer[ _offset + pos2 + 1 ] = clr.G ;
            _buffer[ _offset + pos2 + 2 ] = clr.R ;
          }

          pos2 += 3 ;
        }

        DRAROVEL_Color clr2 ;

        // The final cell of the span gets the same void test and colour choice as the cells in the
        // loop.
        if ( SRTMLine[ col - 1 ] == NoDataValue )
        {
          clr2 = colorNoData ;

          makeTransparent = true ;
        }
        else
          clr2 = GetColorRamp( SRTMLine[ col - 1 ] ) ;

        _buffer[ _offset + pos2 ] = clr2.B ;
        _buffer[ _offset + pos2 + 1 ] = clr2.G ;
        _buffer[ _offset + pos2 + 2 ] = clr2.R ;

        return result ;
      }
      catch ( Exception )
      {
        throw new EGIS_Exception(
          _rsrc( GIS_RS_ERR_FILEREAD ), Path, 0
        ) ;
      }
    }

    /// <inheritdoc/>
    protected internal override bool getNativeValue( System.Drawing.Point _pt,
                                                     double[] _ar )
    { 
      try
      {
        var col = _pt.X * 2  ;

        // The byte offset is (Y*width + X)*2. For X 5 and Y 2 in a 1201 tile, that is 4814. This
        // path reads one cell and leaves the row cache untouched.
        var pos = _pt.Y * baseCellWidth * 2 + col ;
        fileStream.Seek( pos, System.IO.SeekOrigin.Begin );

        short val = 0 ;
        fileStream.ReadSmallInt( ref val, 2 );

        _ar[ 0 ] = SwapSmallint( val ) ;

        var result = true ;

        // A void cell returns false, but its raw value is still stored in _ar[0].
        if ( _ar[ 0 ] == NoDataValue )
          result = false ;

        return result ;
      }
      catch ( Exception )
      {
        throw new EGIS_Exception(
          _rsrc( GIS_RS_ERR_FILEREAD ), Path, 0
        ) ;
      }
    }

    /// <inheritdoc/>
    protected internal override void prepareMinMaxZ( double _zoom = -1 )
    {
      recalcMinMax = false ;

      var col = FBitWidth * 2 ;

      double rows ;

      // A zoom in (0,1] samples that fraction of the rows, with at least one. Otherwise at most
      // 300 rows are sampled.
      if ( _zoom > 0 && _zoom <= 1 )
      {
        rows = RoundS( FBitHeight * _zoom ) ;

        if ( rows == 0 )
          rows = 1 ;
      }
      else
      {
        if ( 300 <= FBitHeight )
          rows = 300 ;
        else
          rows = FBitHeight ;
      }

      // rowL accumulates step per row and reads a row each time it passes 1. For 1201 rows and 300
      // samples, step is about 0.25, so about every fourth row is scanned; for 3601 rows, about
      // every twelfth.
      var step = rows / FBitHeight ;
      var rowL = step / 2 ;

      for ( var i = 0 ; i < FBitHeight ; ++i )
      {
        rowL = rowL + step ;

        if ( rowL >= 1 )
        {
          rowL = rowL - 1 ;

          // col is the row length in bytes, so this seeks to the start of row i.
          fileStream.Seek( col * i, System.IO.SeekOrigin.Begin );
          for ( var j = 0 ; j < FBitWidth ; ++j )
            fileStream.ReadSmallInt(
              ref SRTMLine[ j ], 2 // SizeOf( Smallint )
            ) ;

          SwapSmallintArray() ;

          for ( var j = 0 ; j < FBitWidth ; ++j )
          {
            if ( SRTMLine[ j ] != NoDataValue )
            {
              if ( SRTMLine[ j ] < FMinZ )
                FMinZ = SRTMLine[ j ] ;
              if ( SRTMLine[ j ] > FMaxZ )
                FMaxZ = SRTMLine[ j ] ;
            }
          }
        }
      }

      // The scanned range is copied into the 3D extent, so Z bounds reflect only the sampled rows.
      FExtent3D.ZMin = FMinZ ;
      FExtent3D.ZMax = FMaxZ ;
    }

    /// <inheritdoc/>
    protected internal override int getNativeLine( float[] _buffer,
                                                   int _linenr,
                                                   int _startIdx,
                                                   int _count )
    {
      try
      {
        var result = 0 ;
        // A row outside the grid returns 0 and leaves _buffer unchanged.
        if ( ( _linenr < 0 ) || ( _linenr > FBitHeight ) )
        {
          return result ;
        }

        if ( lastLndex != _linenr )
        {
          if ( recalcMinMax )
            prepareMinMaxZ() ;

          var pos = _linenr * baseCellWidth * 2 ;
          fileStream.Seek( pos, System.IO.SeekOrigin.Begin ) ;
          for ( var i = 0 ; i < baseCellWidth ; ++i )
            fileStream.ReadSmallInt(
              ref SRTMLine[ i ], 2 // SizeOf( Smallint )
            );
          SwapSmallintArray() ;

          lastLndex = _linenr ;
        }

        // Raw elevation samples are copied with no colour ramp, and the count returned equals
        // _count.
        for ( var i = 0 ; i < _count ; ++i )
          _buffer[ i ] = SRTMLine[ _startIdx + i ] ;

        result = _count ;

        return result ;
      }
      catch ( Exception )
      {
        throw new EGIS_Exception(
          _rsrc( GIS_RS_ERR_FILEREAD ), Path, 0
          ) ;
      }
    }

    /// <summary>
    /// Create an instance of DRAROVEL_LayerSRTM.
    /// </summary>
    public DRAROVEL_LayerSRTM()
      : base()
    {
      FSubType |= 1 ;
    }

    /// <inheritdoc/>
    public override DRAROVEL_Layer.MetaClass GetMetaClass()
    {
      return MetaClass.Instance ;
    }

    #endregion

    #region MetaClass
    /// <summary>
    /// Meta-class handling virtual constructor and class.
    /// </summary>
    public new class MetaClass : DRAROVEL_LayerPixel.MetaClass
    {
        /// <summary>
        /// Only one instance of MetaClass is created as Instance.
        /// </summary>
        public static readonly DRAROVEL_LayerSRTM.MetaClass Instance ;

        static MetaClass()
        {
            // The single instance is built once, when the type is first used, and registration
            // refers to it.
            Instance = new DRAROVEL_LayerSRTM.MetaClass();
        }

        #region Constructors

        /// <summary>
        /// Protected constructor. Cannot be created without inheritance.
        /// </summary>
        protected internal MetaClass()
          : base()
        {
        }
      #endregion

      #region overrides

      /// <inheritdoc/>
      public override System.Type ActualType()
      {
        return typeof( DRAROVEL_LayerSRTM );
      }

      /// <inheritdoc/>
      public override object @new()
      {
        // This is the factory the registry calls; it gives a fresh, not yet opened layer.
        return new DRAROVEL_LayerSRTM();
      }

      #endregion

    }
    #endregion
  }
#endregion
}
