using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using LorlaRel.RTL;

namespace LorlaRel.RENNORIX
{
  using Internal;

  /// <summary>
  ///   File handling for GDAL raster format.
  /// </summary>
  public class DRAROVEL_FileGDAL : DRAROVEL_FilePixel
  {
    #region SubClasses

    /// <summary>
    /// Base class for all meta handling classes.
    /// </summary>
    public new class MetaClass : DRAROVEL_FilePixel.MetaClass
    {
      /// <summary>
      /// Instance class.
      /// </summary>
      public readonly static MetaClass Instance = new MetaClass();

      /// <summary>
      /// Constructor.
      /// </summary>
      protected internal MetaClass() : base()
      {}

      #region MetaClass

      /// <inheritdoc/>
      public override System.Type ActualType() { return typeof(DRAROVEL_FileGDAL); }

      /// <inheritdoc/>
      public override object @new( string _path, DRAROVEL_Extent _ext,
                                   int _width, int _height,
                                   DRAROVEL_LayerPixelSubFormat _subformat,
                                   int _ppi, DRAROVEL_CSCoordinateSystem _cs
                                 )
      {
        return new DRAROVEL_FileGDAL( _path, _ext,
                                  _width, _height,
                                  _subformat,
                                  _ppi, _cs
                                );
      }

      /// <inheritdoc/>
      public object @new( string _path )
      {
        return new DRAROVEL_FileGDAL( _path );
      }

      /// <inheritdoc/>
      public override object @new()
      {
        return new DRAROVEL_FileGDAL();
      }
      #endregion
    } //==== <Class end>
    #endregion

    #region Privates

    internal object GDAL;      // gdal.dll handle
    internal string sDLLPath;  // gdal dll path
    internal string sSubDataset; // subdatset selection
    internal object ds;        // gdal dataset handle
    internal bool lGDALLoaded; // Is GDAL DLL loaded
    internal DRAROVEL_Bitmap bGridMap;
    internal bool lSignedByte;
    internal System.Drawing.Color[] bGridMapEntries;
    internal TStrings pCreationOptions;       // dataset creation options
    #endregion

    #region Publics

    /// <summary>
    ///   Current DLL path. Default gdal.dll.
    /// </summary>
    public string DLLPath { get { return sDLLPath; }
                            set { sDLLPath = value; }
                          }

    /// <summary>
    ///   Subdataset URL modifier for LOAD or SET. Eg: "NETCDF:"/var/data.nc":var1".
    /// </summary>
    public string SubDataset { get { return sSubDataset; }
                               set { sSubDataset = value; }
                             }
    #endregion

    #region Privates

    /// <summary>
    ///   Checks if GDAL is loaded.
    /// </summary>
    /// <returns>
    ///   True if GDAL dll was found.
    /// </returns>
    internal bool loadedGDAL(
    )
    {
      bool result;

      result = false;
      if ( lGDALLoaded )
      {
        result = true;
        return result;
      }

      // The default library name is used only when no path has been set. After the first
      // successful load the result is cached, and later changes to DLLPath are ignored.
      if ( LorlaRel.RTL.__Global.IsStringEmpty( sDLLPath ) )
        sDLLPath = "gdal300.dll";

      GDAL = new T_GDALLib();
      if ( !( ( T_GDALLib )GDAL ).LoadDLL( sDLLPath ) )
        return result;

      result = true;
      lGDALLoaded = true;
      // All drivers are registered once, right after the first load. Driver lookups and opens
      // depend on this registration.
      T_GDALLib.GDALAllRegister();

      return result;
    }

    /// <summary>
    ///   Return driver depending on extension.
    /// </summary>
    /// <param name="_ext">
    ///   File extension.
    /// </param>
    /// <returns>
    ///   Driver name.
    /// </returns>
    internal string defaultDriver(
      string _ext
    )
    {
      int i;
      T_GDALDriver drivers;
      T_GDALDriver driver;
      string ext;
      string result = "";

      if ( !loadedGDAL() )
        return result;

      drivers = new T_GDALDriver( "",
                                            GDAL as T_GDALLib );
      try
      {
        // The first driver whose extension matches (case ignored) wins, so ordering in GDAL's
        // driver list decides between drivers that share an extension.
        for ( i = 0; i <= drivers.GetDriverCount() - 1; i++ )
        {
          driver = drivers.GetDriver( i );
          try
          {
            if ( driver == null )
              continue;

            ext = "." + driver.Extension;
            if ( LorlaRel.RTL.__Global.CompareText( ext, _ext ) == 0 )
            {
              result = driver.ShortName;
              return result;
            }
          }
          finally
          {
            object pDriver = driver;
            LorlaRel.RTL.__Global.FreeObject( ref pDriver );
            driver = (T_GDALDriver)pDriver;
          }
        } // for
      }
      finally
      {
        object pDrivers = drivers;
        LorlaRel.RTL.__Global.FreeObject( ref pDrivers );
        drivers = (T_GDALDriver)pDrivers;
      }

      // This fallback covers extensions that no driver reports as its primary one. An empty result
      // stays empty when nothing matches.
      if ( LorlaRel.RTL.__Global.IsStringEmpty( result ) )
      {
        if ( LorlaRel.RTL.__Global.CompareText( ".tiff", _ext ) == 0 )
          result = "GTiff";
        else if ( LorlaRel.RTL.__Global.CompareText( ".ovr", _ext ) == 0 )
          result = "VRT";
        else if ( LorlaRel.RTL.__Global.CompareText( ".jpeg", _ext ) == 0 )
          result = "JPEG";
        else if ( LorlaRel.RTL.__Global.CompareText( ".j2k", _ext ) == 0 )
          result = "JPEG2000";
        else if ( LorlaRel.RTL.__Global.CompareText( ".dem", _ext ) == 0 )
          result = "USGSDEM";
        else if ( LorlaRel.RTL.__Global.CompareText( ".dt0", _ext ) == 0 )
          result = "DTED";
        else if ( LorlaRel.RTL.__Global.CompareText( ".sid", _ext ) == 0 )
          result = "MrSID";
        else if ( LorlaRel.RTL.__Global.CompareText( ".bil", _ext ) == 0 )
          result = "EHdr";
        else if ( LorlaRel.RTL.__Global.CompareText( ".adf", _ext ) == 0 )
          result = "AIG";
        else if ( LorlaRel.RTL.__Global.CompareText( ".hdf", _ext ) == 0 )
          result = "HDF4";
      }

      return result;
    }

    /// <summary>
    ///   Create dataset based on current file.
    /// </summary>
    /// <param name="_drv">
    ///   Driver name.
    /// </param>
    /// <param name="_bands">
    ///   Bands count.
    /// </param>
    /// <param name="_type">
    ///  Data type.
    /// </param>
    /// <returns>
    ///   True if success otherwise false.
    /// </returns>
    internal bool createDataset(
      string _drv,
      int    _bands,
      int    _type
    )
    {
      T_GDALDriver driver;
      bool result = false;

      if ( !loadedGDAL() )
        return result;

      driver = new T_GDALDriver( _drv, GDAL as T_GDALLib );
      result = ( driver != null ) && driver.IsValid;
      if ( !result )
        return result;
      ds = driver.CreateDataset( FPath, Width, Height, _bands, _type, pCreationOptions );
      result = ( ds != null ) && ( ds as T_GDALDataset ).IsValid;
      if ( !result )
        return result;
      // A dataset that was created but has no valid georeference raises an exception instead of
      // returning false, so callers only see false for driver or creation failures.
      if ( !( ds as T_GDALDataset ).Build( Width, Height, FExtent, FCS ) )
        throw new EGIS_Exception( __Global._rsrc( __Global.GIS_RS_ERR_FILEWRITE ) + "\r\n" +
          LorlaRel.RTL.__Global.Format( "%s", ( ds as T_GDALDataset ).LastError ),
          this.Path, 0
        );

      return result;
    }

    /// <summary>
    /// Raise error about wrongly initialized GDAL library.
    /// </summary>
    internal void raiseGDALWrongInit(
    )
    {
      // The inner exception exists only to carry the library path into the message. The outer
      // exception is the one callers receive.
      try
      {
        throw new EGIS_Exception( __Global._rsrc( __Global.GIS_RS_ERR_FILEMAPPING ), sDLLPath, 0 );
      }
      catch ( Exception e )
      {
        throw new EGIS_Exception( __Global._rsrc( __Global.GIS_RS_ERR_LAYERMISSED ) + "\r\n" +
          e.Message,
          this.Path, 0
        );
      }
    }

    /// <summary>
    /// Prepare capabilities.
    /// </summary>
    protected internal override void prepareCapabilities()
    {
        base.prepareCapabilities();

        Capabilities.Add(new DRAROVEL_LayerPixelSubFormat(DRAROVEL_PixelFormat.RGB, false, DRAROVEL_PixelSubFormat.None, DRAROVEL_CompressionType.None, 0));
        Capabilities.Add(new DRAROVEL_LayerPixelSubFormat(DRAROVEL_PixelFormat.ARGB, false, DRAROVEL_PixelSubFormat.None, DRAROVEL_CompressionType.None, 0));
        Capabilities.Add(new DRAROVEL_LayerPixelSubFormat(DRAROVEL_PixelFormat.Custom, false, DRAROVEL_PixelSubFormat.GRID, DRAROVEL_CompressionType.None, 0));
    }

    /// <summary>
    ///   Extract the subdataset name from a full subdataset identifier.
    /// </summary>
    /// <param name="_name">
    ///   Subdataset identifier.
    /// </param>
    /// <returns>
    ///   Third colon separated token or the identifier itself.
    /// </returns>
    internal static string DLLNameFromSubDataset(
      string _name
    )
    {
      DRAROVEL_Tokenizer tkn;
      string result = _name;

      tkn = new DRAROVEL_Tokenizer();
      try
      {
        // A three-token split is needed, as in a "DRIVER:file:var" identifier. A value with any
        // other number of colons is returned whole. A Windows drive letter adds a token, and such
        // a value is then compared unchanged.
        tkn.Execute( _name, new char[] { ':' }, true );
        if ( tkn.Result.Count == 3 )
          result = tkn.Result[2];
      }
      finally
      {
        object ptkn = tkn;
        LorlaRel.RTL.__Global.FreeObject( ref ptkn );
        tkn = (DRAROVEL_Tokenizer)ptkn;
      }

      return result;
    }
    #endregion

    #region Virtual

    /// <summary>
    ///  Destroys a file.
    /// </summary>
    protected internal override void doDestroy()
    {
      // The dataset is freed before the library that owns its native handle.
      object pds = ds;
      LorlaRel.RTL.__Global.FreeObject( ref pds );
      ds = (object)pds;


      object pGDAL = GDAL;
      LorlaRel.RTL.__Global.FreeObject( ref pGDAL );
      GDAL = (object)pGDAL;

      object pbGridMap = bGridMap;
      LorlaRel.RTL.__Global.FreeObject( ref pbGridMap );
      bGridMap = (DRAROVEL_Bitmap)pbGridMap;

      object ppCreationOptions = pCreationOptions;
      LorlaRel.RTL.__Global.FreeObject( ref ppCreationOptions );
      pCreationOptions = (TStrings)ppCreationOptions;

      base.doDestroy();
    }

    /// <inheritdoc/>
    public override DRAROVEL_FilePixel.MetaClass GetMetaClass()
    {
      return DRAROVEL_FileGDAL.MetaClass.Instance;
    }
    #endregion

    #region Constructors

    /// <summary>
    ///   Create a file.
    /// </summary>
    /// <param name="_path">
    ///   path for file
    /// </param>
    /// <param name="_ext">
    ///   default extent for system (same as a projection extent)
    /// </param>
    /// <param name="_width">
    ///   file width
    /// </param>
    /// <param name="_height">
    ///   file height
    /// </param>
    /// <param name="_subformat">
    ///   subformat
    /// </param>
    /// <param name="_ppi">
    ///   PPI value for file
    /// </param>
    /// <param name="_cs">
    ///   coordinate system
    /// </param>
    public DRAROVEL_FileGDAL( string _path,      DRAROVEL_Extent _ext,
                          int _width,        int _height,
                          DRAROVEL_LayerPixelSubFormat _subformat,
                          int _ppi,          DRAROVEL_CSCoordinateSystem _cs
                        )
    : base( _path, _ext, _width, _height, _subformat, _ppi, _cs )
    {
      lGDALLoaded = false;
      pCreationOptions = new TStringList();
    }

    /// <summary>
    /// Create file.
    /// </summary>
    /// <param name="_path">
    ///   file path
    /// </param>
    public DRAROVEL_FileGDAL( string _path )
    {
      FPath = _path;
      sSubDataset = "";
      lGDALLoaded = false;
      pCreationOptions = new TStringList();
    }

    /// <summary>
    ///   Create nil file.
    /// </summary>
    public DRAROVEL_FileGDAL()
    : this( ""  )
    {
    }

    #endregion

    #region Abstracts

    ///<inheritdoc/>
    public override void Write(
      int           _x,
      int           _y,
      Int32[]       _pixels,
      DRAROVEL_PixelFormat _pformat,
      int           _width,
      int           _height
  )
    {
      int j, i;
      int w, h;
      byte[] r = null;
      byte[] g = null;
      byte[] b = null;
      byte[] a = null;

      // The region is clipped to the dataset bounds. For example, with _x 90, _width 20 and Width
      // 100, w becomes 10. A start beyond the bounds gives w <= 0 and no row is written.
      if ( _x + _width > Width ) w = Width - _x ;
                            else w = _width;
      if ( _y + _height > Height ) h = Height - _y ;
                              else h = _height;
      Array.Resize( ref r, w );
      Array.Resize( ref g, w );
      Array.Resize( ref b, w );
      if ( _pformat == DRAROVEL_PixelFormat.ARGB )
        Array.Resize( ref a, w );

      // Each row is written as one strip per band. The source index uses the caller's _width
      // rather than the clipped w, so the rows stay aligned when clipping trims the right edge.
      for ( i = 0; i <= h - 1; i++ )
      {
        DRAROVEL_Color rgb ;

        for ( j = 0; j <= w - 1; j++ )
        {
          rgb = DRAROVEL_Color.FromARGB( (UInt32)_pixels[i * _width + j] );
          r[j] = rgb.R ;
          g[j] = rgb.G ;
          b[j] = rgb.B ;
          if ( _pformat == DRAROVEL_PixelFormat.ARGB )
            a[j] = rgb.A ;
        }

        // Alpha goes to band 4 only for ARGB input. Bands 3, 2 and 1 take blue, green and red.
        // This assumes a dataset built with four or three bands respectively.
        if ( _pformat == DRAROVEL_PixelFormat.ARGB )
          WriteRasterBandRGB( 4, _x, _y+i, w, 1, a, w, 1 );
        WriteRasterBandRGB( 3, _x, _y+i, w, 1, b, w, 1 );
        WriteRasterBandRGB( 2, _x, _y+i, w, 1, g, w, 1 );
        WriteRasterBandRGB( 1, _x, _y+i, w, 1, r, w, 1 );
      }
    }

    ///<inheritdoc/>
    public override void WriteGrid(
      int        _x,
      int        _y,
      float[][]  _grd
   )
    {
      int i, j;
      int h, w;

      // A null or empty grid gives h 0, and nothing is written.
      if ( _grd != null )
        h = _grd.Length;
      else h = 0;

      if ( h > 0 )
      {
        if ( _grd[0] != null )
          w = _grd[0].Length;
        else w = 0;
      }
      else w = 0;

      // Grid writes are clipped like pixel writes. Row width comes from the first row only, so
      // every row of _grd must be at least that long.
      if ( h + _y > FHeight ) h = FHeight - _y;
      if ( w + _x > FWidth ) w = FWidth - _x;

      for ( i = 0; i <= h - 1; i++ )
      {
        WriteRasterBandGrid( 1, _x, _y + i, w, 1, _grd[i], w, 1 );
      }
    }
    #endregion

    #region APIs

    /// <summary>
    /// Return dataset information
    /// </summary>
    /// <returns>
    /// Dump of dataset with band definitions.
    /// </returns>
    /// <remarks>
    /// Important: Should be called after BuildDataset!
    /// </remarks>
    public string GetInfo(
    )
    {
      string result = default( string );

      if ( ds != null )
        result = ( ds as T_GDALDataset ).GetInfo() ;

      return result;
    }

    /// <summary>
    /// Load for reading.
    /// </summary>
    public void OpenDataset(
    )
    {
      string subDs ;
      TStrings pTemp ;

      if ( !loadedGDAL() )
        raiseGDALWrongInit();

      ds = new T_GDALDataset( Path, 0,
                                        GDAL as T_GDALLib );
      if ( !( ds as T_GDALDataset ).IsValid )
        throw new EGIS_Exception( __Global._rsrc( __Global.GIS_RS_ERR_FILEREAD ) + "\r\n" +
                                  LorlaRel.RTL.__Global.Format( "%s",
                                                ( ds as T_GDALDataset ).LastError ),
                                  Path, 0
                                );

      if ( !LorlaRel.RTL.__Global.IsStringEmpty( sSubDataset ) )
      {
        // The subdataset list holds NAME=value pairs. Each value is reduced to its third colon
        // token before being compared with sSubDataset without regard to case. The dataset is
        // reopened from the full value of the first match.
        pTemp =  GetMetadata( "SUBDATASETS" );
        try
        {
          if (  pTemp.Count > 0 )
          {
            for ( int i = 0; i <= pTemp.Count - 1; i++ )
            {
              subDs = DLLNameFromSubDataset( pTemp.get_ValueFromIndex( i ) ) ;
              if ( LorlaRel.RTL.__Global.CompareText( subDs , sSubDataset ) == 0 )
              {
                // The parent dataset is freed before the subdataset is opened, so ds never keeps
                // two native handles at once. If no entry matches, the parent dataset stays open.
                object pds = ds;
                LorlaRel.RTL.__Global.FreeObject( ref pds );
                ds = (object)pds;
                ds = new T_GDALDataset( pTemp.get_ValueFromIndex( i ), 0,
                                                  GDAL as T_GDALLib );
                if ( !( ds as T_GDALDataset ).IsValid )
                  throw new EGIS_Exception( __Global._rsrc( __Global.GIS_RS_ERR_FILEREAD ) + "\r\n" +
                                            LorlaRel.RTL.__Global.Format( "%s",
                                                ( ds as T_GDALDataset ).LastError ),
                                            sSubDataset, 0
                                          );

                break;
              }
            }
          }
        }
        finally
        {
          object pa4 = pTemp;
          LorlaRel.RTL.__Global.FreeObject( ref pa4 );
          pTemp = (TStrings)pa4;
        }
      }
    }

    /// <summary>
    /// Create a dataset. Based on current file.
    /// </summary>
    /// <param name="_isGrid">
    /// If true then dataset will be a Grid.
    /// </param>
    /// <returns>
    /// True if success otherwise false.
    /// </returns>
    public  bool BuildDataset(
      bool _isGrid
    )
    {
      string drv;
      string ext = __Global.GetFileExt(FPath);

      drv = defaultDriver( ext ) ;

      // Grids are created as one float32 band (GDAL type 6). Pixel formats use byte bands (type
      // 1), with 1, 3 or 4 bands to match Write.
      if ( _isGrid )
        return createDataset(drv, 1, 6) ; // gdal type float32
      else
      {
        switch ( SubFormat.PixelFormat )
        {
          case DRAROVEL_PixelFormat.Bit1:
          case DRAROVEL_PixelFormat.Bit8:   return createDataset(drv, 1, 1) ;
          case DRAROVEL_PixelFormat.RGB:    return createDataset(drv, 3, 1) ;
          case DRAROVEL_PixelFormat.ARGB:   return createDataset(drv, 4, 1) ;
          case DRAROVEL_PixelFormat.Custom:
          // Custom and any unknown format pass 0 bands and type 0, which leaves the dataset shape
          // to the driver.
          default:                      return createDataset(drv, 0, 0 ) ; // User defined driver
        }
      }
    }

    /// <summary>
    /// Check if file can be written with specified driver and data type.
    /// </summary>
    /// <param name="_isGrid">
    /// If true then dataset will be a Grid.
    /// </param>
    /// <returns>
    /// True if success otherwise false.
    /// </returns>
    public bool CanCreateDataset(
      bool _isGrid
    )
    {
      string ext;
      string drv;
      T_GDALDriver driver;
      bool result = false;

      ext = __Global.GetFileExt( FPath ) ;
      drv = defaultDriver( ext );

      if ( !LorlaRel.RTL.__Global.IsStringEmpty(drv))
      {
        driver = new T_GDALDriver( drv, GDAL as T_GDALLib );
        try
        {
          result = ( driver != null ) && driver.IsValid && driver.CanCreate;
        }
        finally
        {
          object pa5 = driver;
          LorlaRel.RTL.__Global.FreeObject( ref pa5 );
          driver = (T_GDALDriver)pa5;
        }
      }

      return result;
    }

    /// <summary>
    /// Gets only access dataset properties: x,y size, CS as WKT string, top left
    ///  extent pos, scale x, y, ratation x, y, bands, band mapping.
    /// </summary>
    /// <param name="_xSize">
    /// X dimension.
    /// </param>
    /// <param name="_ySize">
    /// Y dimension.
    /// </param>
    /// <param name="_csWkt">
    /// Coordinate system as WKT.
    /// </param>
    /// <param name="_extent">
    /// Image extent.
    /// </param>
    /// <param name="_scaleX">
    /// X direction scale.
    /// </param>
    /// <param name="_scaleY">
    /// Y direction scale.
    /// </param>
    /// <param name="_rotateX">
    /// X direction rotate.
    /// </param>
    /// <param name="_rotateY">
    /// Y direction rotate.
    /// </param>
    /// <param name="_bands">
    /// Bands count.
    /// </param>
    /// <param name="_channels">
    /// Band index {-1}
    ///
    /// Bands count=1
    ///   band 1: -1 gray
    ///   band 2: -1 ?
    ///   band 3: -1 ?
    ///   band 4: -1 ?
    /// Bands count=2
    ///   band 1: -1 ?
    ///   band 2: -1 ?
    ///   band 3: -1 ?
    /// Bands count=3
    ///   band 1: R
    ///   band 2: G
    ///   band 3: B
    /// Bands count=4
    ///   band 1: R
    ///   band 2: G
    ///   band 3: B
    ///   band 4: Alpha (or something else).
    /// Bands count>4
    ///   band 1: R
    ///   band 2: G
    ///   band 3: B
    ///   band 4: Alpha ?
    ///   band 5: ?
    ///   band 6: ?
    ///   ....
    /// </param>
    public void GetDatasetProperties( ref int       _xSize,
                               ref int       _ySize,
                               ref string    _csWkt,
                               ref DRAROVEL_Extent  _extent,
                               ref double    _scaleX,
                               ref double    _scaleY,
                               ref double    _rotateX,
                               ref double    _rotateY,
                               ref int       _bands,
                               ref int[]     _channels
  )
    {
      if ( ds == null ) return;

      int drv;
      T_GDALDataset _ds = ds as T_GDALDataset;
      _xSize = _ds.XSize;
      _ySize = _ds.YSize;

      if ( !LorlaRel.RTL.__Global.IsStringEmpty( _ds.Projection ) )
        _csWkt = _ds.Projection;
      else if ( !LorlaRel.RTL.__Global.IsStringEmpty( _ds.Projection ) )
        _csWkt = _ds.Projection ;
      else
        _csWkt = "";

      // Format Value : (
      //  geotransform[0] /* top left x */
      //  geotransform[1] /* w-e pixel resolution */
      //  geotransform[2] / * rotation */
      //  geotransform[3] /* top left y * /
      //  geotransform[4] /* rotation */
      //  geotransform[5] /* n-s pixel resolution */
      // )

      _scaleX = _ds.ScaleX;
      _scaleY = _ds.ScaleY;
      // The X extent always grows rightward from _ds.Origin.X. A negative scale is negated, so with
      // scale -10 and 200 columns XMax is XMin + 2000.
      if ( _scaleX > 0 ) {
        _extent.XMin = _ds.Origin.X;
        _extent.XMax = _extent.XMin + (_scaleX * _xSize);
      }
      else
      {
        _extent.XMin = _ds.Origin.X;
        _extent.XMax = _extent.XMin - (_scaleX * _xSize);
      }

      // For a positive Y scale the span is subtracted. The extent therefore always runs from YMax
      // down to YMin, whatever the scale's sign.
      if ( _scaleY > 0 )
      {
        _extent.YMax = _ds.Origin.Y;
        _extent.YMin = _extent.YMax - (_scaleY * _ySize);
      }
      else
      {
        _extent.YMax = _ds.Origin.Y;
        _extent.YMin = _extent.YMax + (_scaleY * _ySize);
      }


      _rotateX = _ds.RotateX;
      _rotateY = _ds.RotateY;
      _bands = _ds.BandCount;

      // One or two bands give a single channel that points to band 1. The second band of a
      // two-band set is not mapped.
      if ( _bands == 1 || _bands == 2 )
      {
        Array.Resize( ref _channels, 1 );
        _channels[0] = 1 ;
      }
      else
      {
        Array.Resize( ref _channels, _bands );

        // The three-band default is reversed to 3,2,1 so that slot 0 holds blue, matching the slot
        // order used in the loop below. The four-band default is 1,2,3 with -1 for alpha until a
        // band reports the alpha interpretation.
        if ( _bands == 3 )
        {
          _channels[0] = 3  ;
          _channels[1] = 2  ;
          _channels[2] = 1   ;
        }
        else
        if ( _bands == 4 )
        {
          _channels[0] = 1 ;
          _channels[1] = 2 ;
          _channels[2] = 3 ;
          _channels[3] = -1;
        }
        else
          for ( int i = 0; i <= _bands - 1; i++ )
          {
            _channels[i] = i+1 ;
          }


        // Colour interpretation overrides the default layout. Index 2 receives the red band, index
        // 1 green and index 0 blue, so callers see B,G,R order in slots 0..2. Alpha is placed only
        // when at least four slots exist, which keeps _channels[3] in range.
        for ( int i = 1; i <= _bands; i++ )
        {
          drv = (_ds.GetRasterBand(i) as T_GDALRasterBand).ColorInt;

          if ( drv == 3 /* GCI_RedBand */ )
            _channels[2] = i;
          else if ( drv == 4 /* GCI_GreenBand */ )
            _channels[1] = i;
          else if ( drv == 5 /* GCI_BlueBand */ )
            _channels[0] = i;
          else if ( ( drv == 6 /* GCI_AlphaBand */ )  && ( _bands >= 4) )
            _channels[3] = i;
        } // for
      }
    }

    /// <summary>
    /// Get a set of access properties for a specific raster raveBand.
    /// </summary>
    /// <param name="_id">
    /// Raster Band id.
    /// </param>
    /// <param name="_xSize">
    /// X dimension in pixels.
    /// </param>
    /// <param name="_dataType">
    /// Data type (Byte, Int16, UInt16, Int32, UInt32, Float32, Float64, CInt16, CInt32, CFloat32, CFloat64).
    /// </param>
    /// <param name="_dataSize">
    /// Data size in bytes.
    /// </param>
    /// <param name="_zMin">
    /// Minimal value in band.
    /// </param>
    /// <param name="_zMax">
    /// Maximal value in band.
    /// </param>
    /// <param name="_noData">
    /// No data value (-99999 mean no).
    /// </param>
    /// <param name="_colorInt">
    /// Color interpretation (DeCategorized , Gray, Pallete, Red, Green, Blue).
    /// </param>
    /// <param name="_colors">
    /// Color count.
    /// </param>
    public void GetRasterBandProperties( int    _id,
                                  ref int    _xSize,
                                  ref string _dataType,
                                  ref int    _dataSize,
                                  ref float  _zMin,
                                  ref float  _zMax,
                                  ref float  _noData,
                                  ref string _colorInt,
                                  ref int    _colors
  )
    {
      if ( ds == null ) return;

      T_GDALRasterBand band;
      T_GDALDataset _ds = ds as T_GDALDataset;
      band = _ds.GetRasterBand( _id );

      if ( band != null )
      {
        _xSize    = band.XSize;
        _dataType = band.DataTypeName;
        _zMin     = (float)band.MinValue;
        _zMax     = (float)band.MaxValue;
        _noData   = band.NoDataValue;
        _colorInt = band.ColorIntName;
        _colors   = band.ColorTableCount;
        _dataSize = band.DataTypeSize;
      }
    }

    /// <summary>
    /// Get a color entry component from a raster band color table.
    /// </summary>
    /// <param name="_id">
    /// Raster Band id.
    /// </param>
    /// <param name="_tabIndex">
    /// Color table index.
    /// </param>
    /// <param name="_colorIndex">
    /// Color component index.
    /// </param>
    /// <returns>
    /// Color component value or 0.
    /// </returns>
    public byte GetRasterBandGetColorEntry( int _id,
                                            int _tabIndex,
                                            int _colorIndex
  )
    {
      T_GDALRasterBand band;
      T_GDALDataset _ds;
      byte result = 0;

      if ( ds == null ) return result;

      _ds = ds as T_GDALDataset;
      band = _ds.GetRasterBand( _id );

      if ( band != null )
        result = band.GetColorEntry( _tabIndex, _colorIndex );

      return result;
    }

    /// <summary>
    /// Read a part of a raster band as float values.
    /// </summary>
    /// <param name="_id">
    /// Raster Band id.
    /// </param>
    /// <param name="_xOff">
    /// X offset.
    /// </param>
    /// <param name="_yOff">
    /// Y offset.
    /// </param>
    /// <param name="_xSize">
    /// X size of the region.
    /// </param>
    /// <param name="_ySize">
    /// Y size of the region.
    /// </param>
    /// <param name="_buffer">
    /// Buffer for data.
    /// </param>
    /// <param name="_bufXSize">
    /// X size of the buffer.
    /// </param>
    /// <param name="_bufYSize">
    /// Y size of the buffer.
    /// </param>
    public void ReadRasterBandGrid( int     _id,
                                    int     _xOff,
                                    int     _yOff,
                                    int     _xSize,
                                    int     _ySize,
                                    float[] _buffer,
                                    int     _bufXSize,
                                    int     _bufYSize
  )
    {
      if ( ds == null ) return;

      T_GDALRasterBand band;
      T_GDALDataset _ds = ds as T_GDALDataset;
      band = _ds.GetRasterBand( _id );

      // The buffer stays pinned for the native call, and the handle is freed even if RasterIO
      // throws. Data is read as float32 whatever the band's own type.
      GCHandle hbuf = GCHandle.Alloc( _buffer, GCHandleType.Pinned );
      try
      {
        if ( band != null )
          band.RasterIO( 0, _xOff, _yOff, _xSize, _ySize, hbuf.AddrOfPinnedObject(),
                         _bufXSize, _bufYSize, 6 ); // gdal type float32
      }
      finally
      {
        hbuf.Free();
      }
    }

    /// <summary>
    /// Read a part of a raster band as byte values.
    /// </summary>
    /// <param name="_id">
    /// Raster Band id.
    /// </param>
    /// <param name="_xOff">
    /// X offset.
    /// </param>
    /// <param name="_yOff">
    /// Y offset.
    /// </param>
    /// <param name="_xSize">
    /// X size of the region.
    /// </param>
    /// <param name="_ySize">
    /// Y size of the region.
    /// </param>
    /// <param name="_buffer">
    /// Buffer for data.
    /// </param>
    /// <param name="_bufXSize">
    /// X size of the buffer.
    /// </param>
    /// <param name="_bufYSize">
    /// Y size of the buffer.
    /// </param>
    public void ReadRasterBandRGB( int    _id,
                                   int    _xOff,
                                   int    _yOff,
                                   int    _xSize,
                                   int    _ySize,
                                   byte[] _buffer,
                                   int    _bufXSize,
                                   int    _bufYSize
  )
    {
      if ( ds == null ) return;

      T_GDALRasterBand band;
      T_GDALDataset _ds = ds as T_GDALDataset;
      band = _ds.GetRasterBand( _id );

      // The buffer type follows the band's own data type. The byte buffer must therefore be large
      // enough for wider types too.
      GCHandle hbuf = GCHandle.Alloc( _buffer, GCHandleType.Pinned );
      try
      {
        if ( band != null )
          band.RasterIO( 0, _xOff, _yOff, _xSize, _ySize, hbuf.AddrOfPinnedObject(),
                         _bufXSize, _bufYSize, band.DataType );
      }
      finally
      {
        hbuf.Free();
      }
    }

    /// <summary>
    /// Write a part of a raster band from byte values.
    /// </summary>
    /// <param name="_id">
    /// Raster Band id.
    /// </param>
    /// <param name="_xOff">
    /// X offset.
    /// </param>
    /// <param name="_yOff">
    /// Y offset.
    /// </param>
    /// <param name="_xSize">
    /// X size of the region.
    /// </param>
    /// <param name="_ySize">
    /// Y size of the region.
    /// </param>
    /// <param name="_buffer">
    /// Buffer with data.
    /// </param>
    /// <param name="_bufXSize">
    /// X size of the buffer.
    /// </param>
    /// <param name="_bufYSize">
    /// Y size of the buffer.
    /// </param>
    public void WriteRasterBandRGB( int    _id,
                                    int    _xOff,
                                    int    _yOff,
                                    int    _xSize,
                                    int    _ySize,
                                    byte[] _buffer,
                                    int    _bufXSize,
                                    int    _bufYSize
  )
    {
      if ( ds == null ) return;

      T_GDALRasterBand band;
      T_GDALDataset _ds = ds as T_GDALDataset;
      band = _ds.GetRasterBand( _id );

      // Writes always pass byte data (type 1), and GDAL converts it to the band's type.
      GCHandle hbuf = GCHandle.Alloc( _buffer, GCHandleType.Pinned );
      try
      {
        if ( band != null )
          band.RasterIO( 1, _xOff, _yOff, _xSize, _ySize, hbuf.AddrOfPinnedObject(),
                         _bufXSize, _bufYSize, 1 ); // gdal type byte
      }
      finally
      {
        hbuf.Free();
      }
    }

    /// <summary>
    /// Write a part of a raster band from float values.
    /// </summary>
    /// <param name="_id">
    /// Raster Band id.
    /// </param>
    /// <param name="_xOff">
    /// X offset.
    /// </param>
    /// <param name="_yOff">
    /// Y offset.
    /// </param>
    /// <param name="_xSize">
    /// X size of the region.
    /// </param>
    /// <param name="_ySize">
    /// Y size of the region.
    /// </param>
    /// <param name="_buffer">
    /// Buffer with data.
    /// </param>
    /// <param name="_bufXSize">
    /// X size of the buffer.
    /// </param>
    /// <param name="_bufYSize">
    /// Y size of the buffer.
    /// </param>
    public void WriteRasterBandGrid( int     _id,
                                     int     _xOff,
                                     int     _yOff,
                                     int     _xSize,
                                     int     _ySize,
                                     float[] _buffer,
                                     int     _bufXSize,
                                     int     _bufYSize
  )
    {
      if ( ds == null ) return;

      T_GDALRasterBand band;
      T_GDALDataset _ds = ds as T_GDALDataset;
      band = _ds.GetRasterBand( _id );

      GCHandle hbuf = GCHandle.Alloc( _buffer, GCHandleType.Pinned );
      try
      {
        if ( band != null )
          band.RasterIO( 1, _xOff, _yOff, _xSize, _ySize, hbuf.AddrOfPinnedObject(),
                         _bufXSize, _bufYSize, 6 ); // gdal type float32
      }
      finally
      {
        hbuf.Free();
      }
    }

    /// <summary>
    /// Check if the file can be opened by GDAL.
    /// </summary>
    /// <returns>
    /// True if GDAL is able to open the file.
    /// </returns>
    public bool PreRecognize(
    )
    {
      IntPtr hds;
      bool result;

      if ( LorlaRel.RTL.__Global.IsStringEmpty( sDLLPath ) )
        sDLLPath = "gdal300.dll";

      // This uses its own library instance and frees it afterwards. It therefore does not set
      // lGDALLoaded, and a later load goes through loadedGDAL again.
      GDAL = new T_GDALLib();
      try
      {
        if ( !( GDAL as T_GDALLib ).LoadDLL( sDLLPath ) )
        {
          result = false;
          return result;
        }

        T_GDALLib.GDALAllRegister();
        // The handle is opened read-only (access 0) only to test recognition, and it is closed
        // immediately.
        hds = T_GDALLib.GDALOpen( __Global.ToPlatformPath( FPath ), 0 );
        result = __Global.AssignedPtr( hds );
        if ( result )
          T_GDALLib.GDALClose( hds );
      }
      finally
      {
        object pGDAL = GDAL;
        LorlaRel.RTL.__Global.FreeObject( ref pGDAL );
        GDAL = (object)pGDAL;
      }

      return result;
    }

    /// <summary>
    /// Get list of formats supported by GDAL.
    /// </summary>
    /// <returns>
    /// List of formats; object of each item holds create capability.
    /// </returns>
    public TStrings GetAvailableFormats(
    )
    {
      int i;
      T_GDALDriver drivers;
      T_GDALDriver driver;
      string mode = null;
      TStrings result = new TStringList();

      if ( !loadedGDAL() )
        return result;

      drivers = new T_GDALDriver( "",
                                            GDAL as T_GDALLib );
      try
      {
        for ( i = 0; i <= drivers.GetDriverCount() - 1; i++ )
        {
          driver = drivers.GetDriver( i );
          try
          {
            if ( driver != null )
            {
              // The mode checks run in priority order: read-only, then create, then create-copy. A
              // driver with none of these keeps the previous driver's mode, because mode is not
              // reset on each iteration.
              if ( driver.IsReadOnly )
                mode = "ro";
              else if ( driver.CanCreate )
                mode = "rw+";
              else if ( driver.CanCreateCopy )
                mode = "rw";

              // The item object holds the driver's CanCreate result as a boxed bool.
              result.AddObject( LorlaRel.RTL.__Global.Format( "[%s] %s (.%s | %s)",
                                                 new object[] { driver.ShortName,
                                                                driver.LongName,
                                                                driver.Extension,
                                                                mode } ),
                                (object)driver.CanCreate
                              );
            }
          }
          finally
          {
            object pDriver = driver;
            LorlaRel.RTL.__Global.FreeObject( ref pDriver );
            driver = (T_GDALDriver)pDriver;
          }
        } // for
      }
      finally
      {
        object pDrivers = drivers;
        LorlaRel.RTL.__Global.FreeObject( ref pDrivers );
        drivers = (T_GDALDriver)pDrivers;
      }

      return result;
    }

    /// <summary>
    /// Get dataset metadata for a domain.
    /// </summary>
    /// <param name="_domain">
    /// Metadata domain.
    /// </param>
    /// <returns>
    /// List of metadata items.
    /// </returns>
    public TStrings GetMetadata(
      string _domain
    )
    {
      IntPtr meta;
      int count, i;
      TStrings result = new TStringList();

      if ( !loadedGDAL() )
        return result;

      // Metadata needs an open dataset. The returned list is a copy, and the caller owns it.
      if ( ( ds as T_GDALDataset ).IsValid &&
           ( ds as T_GDALDataset ).IsValid )
      {
        meta = T_GDALLib.GDALGetMetadata( ( ds as T_GDALDataset ).Handle,
                                                 __Global.StringToNative( _domain ) );
        if ( __Global.AssignedPtr( meta ) )
        {
          // The native list belongs to the dataset and is only read here, never destroyed.
          count = T_GDALLib.CSLCount( meta );
          for ( i = 0; i <= count - 1; i++ )
            result.Add( __Global.NativeToString( T_GDALLib.CSLGetField( meta, i ) ) );
        }
      }

      return result;
    }

    /// <summary>
    /// Set GDAL configuration option.
    /// </summary>
    /// <param name="_key">
    /// Option name.
    /// </param>
    /// <param name="_val">
    /// Option value.
    /// </param>
    public void SetConfigOption(
      string _key,
      string _val
    )
    {
      if ( !loadedGDAL() )
        return;

      T_GDALLib.CPLSetConfigOption( __Global.StringToNative( _key ),
                                           __Global.StringToNative( _val ) );
    }

    /// <summary>
    /// Set dataset creation option.
    /// </summary>
    /// <param name="_key">
    /// Option name.
    /// </param>
    /// <param name="_val">
    /// Option value.
    /// </param>
    public void SetCreateOption(
      string _key,
      string _val
    )
    {
      if ( !loadedGDAL() )
        return;

      // The options are stored as key=value pairs. Setting an existing key replaces its value, and
      // they are passed to createDataset on the next build.
      pCreationOptions.set_Values( _key, _val );
    }

    /// <summary>
    /// Create a copy of the current dataset using a specified driver.
    /// </summary>
    /// <param name="_destFileName">
    /// Destination file name.
    /// </param>
    /// <param name="_destDriver">
    /// Destination driver name.
    /// </param>
    /// <param name="_strict">
    /// If true then copy must be strictly equivalent.
    /// </param>
    /// <param name="_options">
    /// Creation options.
    /// </param>
    public void CreateCopy(
      string   _destFileName,
      string   _destDriver,
      bool     _strict,
      TStrings _options
    )
    {
      T_GDALDriver driver;
      int strict;
      IntPtr hds;
      IntPtr options;
      int i;

      if ( !loadedGDAL() )
        return;

      // options starts at zero so that the final destroy runs safely even when the driver check
      // throws before any string is added.
      options = IntPtr.Zero;
      driver = new T_GDALDriver( _destDriver, GDAL as T_GDALLib );
      try
      {
        if ( !driver.IsValid )
          throw new EGIS_Exception( __Global._rsrc( __Global.GIS_RS_ERR_FILEWRITE ) + "\r\nInvalid driver name",
                                    Path, 0
                                  );

        if ( _strict )
          strict = 1;
        else
          strict = 0;

        if ( _options != null )
        {
          for ( i = 0; i <= _options.Count - 1; i++ )
            options = T_GDALLib.CSLAddString( options, __Global.StringToNative( _options[i] ) );
        }

        hds = T_GDALLib.GDALCreateCopy( driver.Handle,
                                               __Global.StringToNative( _destFileName ),
                                               ( ds as T_GDALDataset ).Handle,
                                               strict, options, null, IntPtr.Zero );
        // The copy handle is closed at once so the destination is flushed. On failure the error
        // message is read from the source dataset.
        if ( __Global.AssignedPtr( hds ) )
          T_GDALLib.GDALClose( hds );
        else
          throw new EGIS_Exception( __Global._rsrc( __Global.GIS_RS_ERR_FILEWRITE ) + "\r\n" +
                                    LorlaRel.RTL.__Global.Format( "%s",
                                                  ( ds as T_GDALDataset ).LastError ),
                                    Path, 0
                                  );
      }
      finally
      {
        T_GDALLib.CSLDestroy( options );
        object pDriver = driver;
        LorlaRel.RTL.__Global.FreeObject( ref pDriver );
        driver = (T_GDALDriver)pDriver;
      }
    }

    /// <summary>
    /// Get dataset creation options.
    /// </summary>
    /// <returns>
    /// List of creation options.
    /// </returns>
    public TStrings GetCreateOptions(
    )
    {
      return pCreationOptions;
    }
    #endregion
  }
}
