/*
 * Wraps native GDAL raster objects (datasets, drivers and raster bands) in managed classes that
 * read their properties through the static calls on T_GDALLib. Each wrapper holds a native pointer
 * in a shared base class, and its readProperties override copies sizes, georeferencing,
 * capabilities or statistics into fields before chaining to the base, which fills a metadata
 * string list. A dataset is either opened from a file name with Open or, after a driver's
 * CreateDataset, given a size and extent with Build. Either path reads properties first and then
 * creates one band wrapper per reported band, numbered from 1. doDestroy releases owned lists,
 * owned drivers and the dataset handle before the base clears its state.
 */
using System;
using System.IO.Compression;
using System.Runtime.ConstrainedExecution;
using System.Runtime.InteropServices;
using System.Runtime.Versioning;
using System.Security.Policy;

namespace LorlaRel.RENNORIX
{
  using LorlaRel.RTL;
  
  /// <summary>
  /// T_GDALObject
  /// </summary>
  internal class T_GDALObject : DRAROVEL_ObjectDisposable
  {
    #region Fields
    
    /// <summary>
    /// Native pointer paired with this wrapper in a HandleRef; the Handle property hands out only
    /// the raw pointer, and IntPtr.Zero means the object is not valid.
    /// </summary>
    internal HandleRef FHandle;
    internal T_GDALLib FLib ;
    /// <summary>
    /// Text lines gathered by readProperties, each entry indented by two spaces; it is cleared at
    /// the start of every read, so it reflects only the latest call.
    /// </summary>
    internal LorlaRel.RTL.TStringList FMetadata ;

    #endregion // Fields

    #region Unit declaration

    /// <summary>
    /// Collects metadata from three domains in a fixed order: the default domain (null), then
    /// IMAGE_STRUCTURE, then SUBDATASETS. The last two get a heading line only when they hold at
    /// least one entry, so an empty domain adds nothing. Overrides run their own reads and call
    /// this last.
    /// </summary>
    protected internal virtual void readProperties()
    {
      IntPtr listSL ;
      int    listCnt ;

      FMetadata.Clear() ;

      if ( IsLibrary ) {
        // A zero pointer means the domain has no list, and the block is skipped.
        listSL = T_GDALLib.GDALGetMetadata( Handle, null ) ;
        if ( __Global.AssignedPtr( listSL ) ) {
          // CSLCount gives the number of entries, so the loop reads indexes 0 to listCnt - 1; with
          // a count of 0 it adds nothing.
          listCnt = T_GDALLib.CSLCount( listSL ) ;
          for ( int li = 0 ; li <= listCnt - 1 ; li++ )
            FMetadata.Add( "  " + __Global.asString( T_GDALLib.CSLGetField( listSL, li ) ) ) ;
        }

        listSL = T_GDALLib.GDALGetMetadata( Handle, __Global.toAPI( "IMAGE_STRUCTURE" ) ) ;
        if ( __Global.AssignedPtr( listSL ) ) {
          listCnt = T_GDALLib.CSLCount( listSL ) ;
          if ( listCnt > 0 )
            FMetadata.Add( " Image Structure Metadata:" ) ;
          for ( int li = 0 ; li <= listCnt - 1 ; li++ )
            FMetadata.Add( "  " + __Global.asString( T_GDALLib.CSLGetField( listSL, li ) ) ) ;
        }

        listSL = T_GDALLib.GDALGetMetadata( Handle, __Global.toAPI( "SUBDATASETS" ) ) ;
        if ( __Global.AssignedPtr( listSL ) ) {
          listCnt = T_GDALLib.CSLCount( listSL ) ;
          if ( listCnt > 0 )
            FMetadata.Add( " Subdatasets:" ) ;
          for ( int li = 0 ; li <= listCnt - 1 ; li++ )
            FMetadata.Add( "  " + __Global.asString( T_GDALLib.CSLGetField( listSL, li ) ) ) ;
        }
      }
    }

    protected internal bool fget_IsValid()
    {
      return ( Handle != IntPtr.Zero ) ;
    }
    
    /// <summary>
    /// Returns true in every case, so each IsLibrary branch in these classes takes its native path
    /// and the fallbacks are never reached.
    /// </summary>
    protected internal bool fget_IsLibrary()
    {
      return true ;
    }

    protected internal string fget_Metadata()
    {
      return FMetadata.Text ;
    }
    
    /// <summary>
    /// Reads the library's last error message, which belongs to the most recent failing native call
    /// rather than to this object alone.
    /// </summary>
    protected internal string fget_Error()
    {
      if ( IsLibrary )
        return __Global.asString( T_GDALLib.CPLGetLastErrorMsg() ) ;
      else
        return "" ;
    }
    
    protected internal IntPtr fget_Handle()
    {
      return FHandle.Handle ;
    }
    
    protected internal void fset_Handle( IntPtr _handle )
    {
      FHandle = new HandleRef( this, _handle ) ;
    }
 
    /// <summary>
    /// The metadata list is freed and the reference written back through obj, then the handle is
    /// reset so IsValid reports false and the library link is dropped before base cleanup runs.
    /// </summary>
    protected internal override void doDestroy()
    {
      object obj = FMetadata ;
      LorlaRel.RTL.__Global.FreeObject( ref obj ) ;
      FMetadata = (LorlaRel.RTL.TStringList)obj ;
      Handle = IntPtr.Zero ;
      FLib = null ;
      base.doDestroy() ;
    }

    #endregion // Unit declaration

    #region Constructors
    
    /// <summary>
    /// Starts with a zero handle; subclasses set the real handle afterwards, and the metadata list
    /// must exist before any readProperties call.
    /// </summary>
    public T_GDALObject( T_GDALLib _library )
    {
      Handle = IntPtr.Zero ;
      FLib = _library ;
      FMetadata = new LorlaRel.RTL.TStringList() ;
    }

    #endregion // Constructors

    #region Property

    public IntPtr Handle
    {
      get { return fget_Handle() ; }
      set { fset_Handle( value ) ; }
    }
    public T_GDALLib Lib { get { return FLib ; } }
    public bool IsValid { get { return fget_IsValid() ; } }
    public bool IsLibrary { get { return fget_IsLibrary() ; } }
    public string Metadata { get { return fget_Metadata() ; } }
    public string LastError { get { return fget_Error() ; } }

    #endregion // Property

    #region Methods

    /// <summary>
    /// Base version returns an empty string; dataset, driver and band override it with their own
    /// report text.
    /// </summary>
    public virtual string GetInfo()
    {
      return "" ;
    }

    #endregion Methods

  }

  /// <summary>
  /// T_GDALDataset
  /// </summary>
  internal class T_GDALDataset : T_GDALObject
  {
    #region Fields
    
    internal int FXSize;
    internal int FYSize;
    /// <summary>
    /// Band wrappers for this dataset; the list is created with true, and it is freed in doDestroy.
    /// </summary>
    internal LorlaRel.RTL.TObjectList<Object> FBands;
    internal int FBandCount;
    internal string FProjectionRef;
    internal string FProjectionGCRef;
    internal DRAROVEL_Point FOrigin ;
    internal DRAROVEL_Point FPixelSize ;
    internal double FScaleX;
    internal double FScaleY;
    internal double FRotateX;
    internal double FRotateY;
    /// <summary>
    /// GDAL affine transform in its standard layout: [0] origin X, [1] pixel width, [2] row
    /// rotation, [3] origin Y, [4] column rotation, [5] pixel height (negative for north-up
    /// images).
    /// </summary>
    internal double[] FGeoTransform = new double[6];
    /// <summary>
    /// Transform derived from ground control points; it is only filled when the dataset reports at
    /// least one GCP.
    /// </summary>
    internal double[] FGCPGeoTransform = new double[6];
    internal bool FHasGCP;
    internal int FAccessMode;
    internal string FFileName;
    internal T_GDALDriver FDriver;
    /// <summary>
    /// True only when readProperties looked the driver up itself; it decides whether doDestroy
    /// frees FDriver.
    /// </summary>
    internal bool FOwnsDriver;

    #endregion // Fields

    #region Unit declaration

    /// <summary>
    /// Does nothing when the handle is zero. Otherwise it reads raster size, projection strings and
    /// band count, and creates a driver from this dataset when none was supplied. It then copies
    /// the transform into origin, pixel size, scale and rotation, and finally chains to the base
    /// for metadata.
    /// </summary>
    protected internal override void readProperties()
    {
      IntPtr buf ;
      int    gcpCount ;

      if ( IsValid && IsLibrary ) {
        FXSize = T_GDALLib.GDALGetRasterXSize( Handle ) ;
        FYSize = T_GDALLib.GDALGetRasterYSize( Handle ) ;
        FProjectionRef = __Global.asString( T_GDALLib.GDALGetProjectionRef( Handle ) ) ;
        FProjectionGCRef = __Global.asString( T_GDALLib.GDALGetGCPProjection( Handle ) ) ;

        FBandCount = T_GDALLib.GDALGetRasterCount( Handle ) ;

        if ( FDriver == null ) {
          FDriver = new T_GDALDriver( this, Lib ) ;
          FOwnsDriver = true ;
        }

        // Six doubles at 8 bytes each (48 bytes) of unmanaged memory receive the transform, which
        // is copied into the managed array and freed right away.
        buf = Marshal.AllocHGlobal( FGeoTransform.Length * 8 ) ;
        T_GDALLib.GDALGetGeoTransform( Handle, buf ) ;
        Marshal.Copy( buf, FGeoTransform, 0, FGeoTransform.Length ) ;
        Marshal.FreeHGlobal( buf ) ;
        // For example, a transform of {500000, 30, 0, 4200000, 0, -30} gives origin (500000,
        // 4200000) and pixel size (30, -30); scale repeats the pixel size and rotation takes
        // elements 2 and 4.
        FOrigin.X = FGeoTransform[0];
        FOrigin.Y = FGeoTransform[3];
        FPixelSize.X = FGeoTransform[1];
        FPixelSize.Y = FGeoTransform[5];
        FScaleX = FGeoTransform[1];
        FScaleY = FGeoTransform[5];
        FRotateX = FGeoTransform[2];
        FRotateY = FGeoTransform[4];

        //GCP
        gcpCount = T_GDALLib.GDALGetGCPCount( Handle ) ;
        // Reset before the check so a dataset with no GCPs reports false even after an earlier
        // read.
        FHasGCP = false ;
        if ( gcpCount > 0 ) {
          buf = Marshal.AllocHGlobal( FGCPGeoTransform.Length * 8 ) ;
          // The final 1 lets GDAL accept an approximate fit; a return value of 1 marks success,
          // and only then is FHasGCP set. The buffer is still copied into FGCPGeoTransform
          // whatever the result.
          FHasGCP = T_GDALLib.GDALGCPsToGeoTransform( gcpCount, T_GDALLib.GDALGetGCPs( Handle ),
                                                      buf, 1 ) == 1 ;
          Marshal.Copy( buf, FGCPGeoTransform, 0, FGCPGeoTransform.Length ) ;
          Marshal.FreeHGlobal( buf ) ;
        }

        // Metadata is read last, after the dataset-specific fields.
        base.readProperties() ;
      }
    }

    protected internal override void doDestroy()
    {
      object obj = FBands ;
      LorlaRel.RTL.__Global.FreeObject( ref obj ) ;
      FBands = (LorlaRel.RTL.TObjectList<Object>)obj ;
      // Only a driver looked up by this dataset is freed; a driver passed in through a
      // constructor stays with its caller.
      if ( ( FDriver != null ) && FOwnsDriver ) {
        obj = FDriver ;
        LorlaRel.RTL.__Global.FreeObject( ref obj ) ;
        FDriver = (T_GDALDriver)obj ;
      }
      // The native dataset is closed before the base resets Handle to zero; in the reverse order
      // the handle would already be gone.
      if ( IsValid && IsLibrary )
        T_GDALLib.GDALClose( Handle ) ;

      base.doDestroy() ;
    }

    #endregion // Unit declaration

    #region Constructors
    
    /// <summary>
    /// Used together with Open: it stores the file name and access mode, and Open resolves the
    /// driver later through readProperties.
    /// </summary>
    public T_GDALDataset(
      string _filename,
      int _access,
      T_GDALLib _library
    ) : base( _library )
    {
      FAccessMode = _access ;
      FFileName = _filename ;
      FDriver = null ;

      FBands = new LorlaRel.RTL.TObjectList<Object>( true );
    }


    /// <summary>
    /// Keeps a driver supplied by the caller; FOwnsDriver stays false, so doDestroy does not free
    /// that driver.
    /// </summary>
    public T_GDALDataset(
      string _filename,
      T_GDALDriver _driver,
      T_GDALLib _library
    ) : base( _library )
    {
      FFileName = _filename ;
      FDriver = _driver ;

      FBands = new LorlaRel.RTL.TObjectList<Object>(true);
    }

    /// <summary>
    /// Wraps a handle that is already open, such as the one returned by CreateDataset; the owner
    /// then calls Build to read properties and create bands.
    /// </summary>
    public T_GDALDataset(
      IntPtr _handle,
      T_GDALDriver _driver,
      T_GDALLib _library
    ) : base( _library )
    {
      Handle = _handle ;
      FDriver = _driver;

      FBands = new LorlaRel.RTL.TObjectList<Object>(true) ;
    }

    #endregion // Constructors

    #region Methods

    /// <summary>
    /// Linear search of the band list by Id; returns null when no band matches, including when the
    /// list is empty.
    /// </summary>
    public T_GDALRasterBand GetRasterBand( int _bandId )
    {
      T_GDALRasterBand result = null ;
      for ( int i = 0 ; i <= FBands.Count - 1 ; i++ )
      {
        if ( ( FBands[i] as T_GDALRasterBand ).Id == _bandId )
        {
          result = FBands[i] as T_GDALRasterBand ;
          break ;
        }
      }
      return result ;
    }

    /// <summary>
    /// Opens FFileName with FAccessMode; when GDALOpen gives a zero handle it returns false and
    /// does nothing more. On success, properties are read before bands are created, because
    /// FBandCount comes from readProperties.
    /// </summary>
    public bool Open()
    {
      bool result ;

      if ( IsLibrary )
        Handle = T_GDALLib.GDALOpen( __Global.toAPI( FFileName ), FAccessMode ) ;

      result = IsValid ;
      if ( !result )
        return result ;

      readProperties() ;

      // GDAL band numbers start at 1, so a dataset with 3 bands gets wrappers for bands 1, 2 and
      // 3.
      for ( int band = 1 ; band <= FBandCount ; band++ )
        FBands.Add( new T_GDALRasterBand( this, band ) ) ;

      return result ;
    }

    /// <summary>
    /// Georeferences a dataset that already has a handle: it sets the projection WKT when a
    /// coordinate system is given, then writes a north-up transform computed from the extent and
    /// pixel counts, rereads properties and creates band wrappers.
    /// </summary>
    public bool Build(
      int _width,
      int _height,
      DRAROVEL_Extent _extent,
      DRAROVEL_CSCoordinateSystem _cs
    )
    {
      double[] data = new double[6] ;
      IntPtr buf ;
      double noData ;
      bool result ;

      result = IsValid ;
      if ( !result )
        return result ;

      if ( _cs != null )
        T_GDALLib.GDALSetProjection( Handle, __Global.toAPI( _cs.WKT ) ) ;

      // Example: an extent with X from 0 to 100 and Y from 100 to 200, at 50 by 25 pixels, gives
      // {0, 2, 0, 200, 0, -4}. The top-left corner is the origin, and the negative pixel height
      // makes rows run downward.
      data[0] = _extent.XMin;
      data[1] = ( _extent.XMax - _extent.XMin ) / _width;
      data[2] = 0;
      data[3] = _extent.YMax;
      data[4] = 0;
      data[5] = -( _extent.YMax - _extent.YMin ) / _height;
      buf = Marshal.AllocHGlobal( data.Length * 8 ) ;
      Marshal.Copy( data, 0, buf, data.Length ) ;
      T_GDALLib.GDALSetGeoTransform( Handle, buf ) ;
      Marshal.FreeHGlobal( buf ) ;

      // Rereading the properties here loads the new transform into the fields and sets FBandCount
      // for the loop below.
      readProperties() ;

      noData = -99999 ;
      for ( int band = 1 ; band <= FBandCount ; band++ )
      {
        FBands.Add( new T_GDALRasterBand( this, band ) ) ;
        // Each new band is looked up by its number right after it is added and given -99999 as its
        // no-data value.
        T_GDALLib.GDALSetRasterNoDataValue( GetRasterBand( band ).Handle, noData ) ;
      }

      return result ;
    }

    /// <summary>
    /// Builds a multi-line report from fields set by readProperties, so it is only meaningful after
    /// Open or Build. It needs FDriver to be non-null, and it calls GetInfo on each band wrapper.
    /// </summary>
    public override string GetInfo()
    {
      LorlaRel.RTL.TStringList sl = new LorlaRel.RTL.TStringList() ;
      try {
        sl.Add( LorlaRel.RTL.__Global.Format( "Driver: %s", new object[] { FDriver.GetInfo() } ) ) ;
        sl.Add( LorlaRel.RTL.__Global.Format( "Size: %dx%d", new object[] { FXSize, FYSize } ) ) ;
        sl.Add( LorlaRel.RTL.__Global.Format( "Bands: %d", new object[] { FBandCount } ) ) ;
        sl.Add( LorlaRel.RTL.__Global.Format( "Origin: %.8f, %.8f", new object[] { FOrigin.X, FOrigin.Y } ) ) ;
        sl.Add( LorlaRel.RTL.__Global.Format( "Pixel Size: %.8f %.8f", new object[] { FPixelSize.X, FPixelSize.Y } ) ) ;
        if ( !LorlaRel.RTL.__Global.IsStringEmpty( FProjectionRef ) )
        {
          sl.Add( "Projection:" ) ;
          sl.Add( FProjectionRef ) ;
        }

        if ( !LorlaRel.RTL.__Global.IsStringEmpty( FProjectionGCRef ) )
        {
          sl.Add( "Projection GCP:" ) ;
          sl.Add( FProjectionGCRef ) ;
        }

        if ( !LorlaRel.RTL.__Global.IsStringEmpty( Metadata ) )
        {
          sl.Add( "Metadata:" ) ;
          sl.Add( Metadata ) ;
          sl.Add( "" ) ;
        }

        for ( int i = 0 ; i <= FBandCount - 1 ; i++ )
        {
          sl.Add( ( FBands[i] as T_GDALRasterBand ).GetInfo() ) ;
          sl.Add( "" ) ;
        }

        // The text is read before the finally block frees the list.
        return sl.Text ;

      }
      finally {
        object obj = sl ;
        LorlaRel.RTL.__Global.FreeObject( ref obj ) ;
        sl = (LorlaRel.RTL.TStringList)obj ;
      }
    }

    #endregion Methods

    #region Properties
    
    public int XSize { get { return FXSize ; } }
    public int YSize { get { return FYSize ; } }
    public int BandCount { get { return FBandCount ; } }
    public string Projection { get { return FProjectionRef ; } }
    public string ProjectionGC { get { return FProjectionGCRef ; } }
    public T_GDALDriver Driver { get { return FDriver ; } }

    public DRAROVEL_Point Origin { get { return FOrigin ; } }
    public DRAROVEL_Point PixelSize { get { return FPixelSize ; } }
    public double ScaleX { get { return FScaleX ; } }
    public double ScaleY { get { return FScaleY ; } }
    public double RotateX { get { return FRotateX ; } }
    public double RotateY { get { return FRotateY ; } }
    
    #endregion // Properties
  }

  /// <summary>
  /// T_GDALDriver
  /// </summary>
  internal class T_GDALDriver : T_GDALObject
  {
    #region Fields
    
    internal string FSName ;
    internal string FLName;
    internal bool FIsReadOnly;
    internal bool FCanCreate;
    internal bool FCanCreateCopy;
    internal string FExtension;

    #endregion // Fields

    #region Unit declaration

    /// <summary>
    /// For a valid driver it reads the short and long names, the file extension and the create
    /// capabilities; an invalid handle leaves only empty names.
    /// </summary>
    protected internal override void readProperties()
    {
      string cc ;
      string cp ;

      if ( IsValid && IsLibrary ) {
        FSName = __Global.asString( T_GDALLib.GDALGetDriverShortName( Handle ) ) ;
        FLName = __Global.asString( T_GDALLib.GDALGetDriverLongName( Handle ) ) ;

        FExtension = __Global.asString( T_GDALLib.GDALGetMetadataItem( Handle, __Global.toAPI( "DMD_EXTENSION" ), null ) ) ;

        cc = __Global.asString( T_GDALLib.GDALGetMetadataItem( Handle, __Global.toAPI( "DCAP_CREATE" ), null ) ) ;
        cp = __Global.asString( T_GDALLib.GDALGetMetadataItem( Handle, __Global.toAPI( "DCAP_CREATECOPY" ), null ) ) ;
        // A capability counts as present when its metadata item is any non-empty string; a driver
        // with neither create nor create-copy is marked read-only.
        FCanCreate = !LorlaRel.RTL.__Global.IsStringEmpty( cc ) ;
        FCanCreateCopy = !LorlaRel.RTL.__Global.IsStringEmpty( cp ) ;

        if ( ( !FCanCreate ) && ( !FCanCreateCopy ) )
          FIsReadOnly = true ;
        else
          FIsReadOnly = false ;

        base.readProperties() ;
      }
      else
      {
        FSName = "" ;
        FLName = "" ;
      }
    }

    #endregion // Unit declaration

    #region Constructors
    
    /// <summary>
    /// Looks up the driver of an existing dataset; with a null dataset the handle stays zero and
    /// readProperties leaves empty names.
    /// </summary>
    public T_GDALDriver(
      T_GDALDataset _dataset,
      T_GDALLib _library
    ) : base( _library )
    {
      if ( IsLibrary && ( _dataset != null ) )
        Handle = T_GDALLib.GDALGetDatasetDriver( _dataset.Handle ) ;
      else
        Handle = IntPtr.Zero ;

      readProperties() ;
    }

    public T_GDALDriver(
      IntPtr _driver,
      T_GDALLib _library
    ) : base( _library )
    {
      Handle = _driver ;

      readProperties() ;
    }

    /// <summary>
    /// Finds a registered driver by its short name; an unknown name gives a zero handle, so IsValid
    /// is false.
    /// </summary>
    public T_GDALDriver(
      string _name,
      T_GDALLib _library
    ) : base( _library )
    {
      if ( IsLibrary )
        Handle = T_GDALLib.GDALGetDriverByName( __Global.toAPI( _name ) ) ;
      else
        Handle = IntPtr.Zero ;

      readProperties() ;
    }

    #endregion // Constructors

    #region Methods

    /// <summary>
    /// Creates a file of the given size, band count and data type with GDALCreate, passing
    /// IntPtr.Zero as the options list. Returns null when creation fails. The new wrapper receives
    /// this driver without taking ownership, so the caller must keep the driver alive for as long
    /// as the dataset uses it.
    /// </summary>
    public T_GDALDataset CreateDataset(
      string _filename,
      int _width,
      int _height,
      int _bands,
      int _datatype,
      LorlaRel.RTL.TStrings _options
    )
    {
      IntPtr dataset ;
      T_GDALDataset result ;

      if ( IsLibrary )
        dataset = T_GDALLib.GDALCreate( Handle, __Global.toAPI( _filename ), _width, _height, _bands, _datatype, IntPtr.Zero ) ;
      else
        dataset = IntPtr.Zero ;

      result = null ;

      if ( __Global.AssignedPtr( dataset ) )
        result = new T_GDALDataset( dataset, this, Lib ) ;

      return result ;
    }

    public override string GetInfo()
    {
      string res ;
      res = LorlaRel.RTL.__Global.Format( "%s (%s)", new object[] { FSName, FLName } ) ;
      return res ;
    }

    /// <summary>
    /// Wraps the registry entry at _index in a new driver object whose properties are read at once.
    /// </summary>
    public T_GDALDriver GetDriver( int _index )
    {
      if ( IsLibrary )
        return new T_GDALDriver( T_GDALLib.GDALGetDriver( _index ), Lib ) ;
      else
        return null ;
    }

    public int GetDriverCount()
    {
      if ( IsLibrary )
        return T_GDALLib.GDALGetDriverCount() ;
      else
        return 0 ;
    }
    #endregion Methods

    #region Properties

    public string ShortName { get { return FSName ; } }
    public string LongName { get { return FLName ; } }
    public bool IsReadOnly { get { return FIsReadOnly ; } }
    public bool CanCreate { get { return FCanCreate ; } }
    public bool CanCreateCopy { get { return FCanCreateCopy ; } }
    public string Extension { get { return FExtension ; } }

    #endregion Properties
  }

    /// <summary>
    /// T_GDALRasterBand
    /// </summary>
  internal partial class T_GDALRasterBand : T_GDALObject
  {
    #region Fields
    /// <summary>
    /// Band number as GDAL counts it, starting at 1; GetRasterBand searches on it through Id.
    /// </summary>
    internal int FId;
    internal int FXSize;
    internal int FYSize;
    internal int FBlockXSize;
    internal int FBlockYSize;
    internal int FDataType;
    internal string FDataTypeName;
    internal int FDataTypeSize;
    internal int FColorInt;
    internal string FColorIntName;

    internal double FMin;
    internal double FMax;

    internal IntPtr FColorTable  ;
    internal int FColorTabEntryCnt;
    internal float FNoDataValue;
    #endregion // Fields

    #region Unit declaration

    /// <summary>
    /// Reads data type, size, block size, color table, color interpretation, value range and
    /// no-data value for a valid band, then chains to the base for metadata.
    /// </summary>
    protected internal override void readProperties()
    {
      IntPtr pMin ;
      int    pbHasMin ;
      int    pbHasMax ;
      IntPtr pBlockXSize ;
      IntPtr pBlockYSize ;

      if ( IsValid && IsLibrary ) {

        FDataType = T_GDALLib.GDALGetRasterDataType( Handle ) ;
        FXSize = T_GDALLib.GDALGetRasterBandXSize( Handle ) ;
        FYSize = T_GDALLib.GDALGetRasterBandYSize( Handle ) ;

        FDataTypeName = __Global.asString( T_GDALLib.GDALGetDataTypeName( FDataType ) ) ;
        // GDAL reports the size in bits, so dividing by 8 gives bytes; for example, a 32-bit float
        // type gives 4.
        FDataTypeSize = T_GDALLib.GDALGetDataTypeSize( FDataType ) / 8 ;

        // Two 4-byte unmanaged integers receive the block width and height, are read back as
        // Int32, and are freed afterwards.
        pBlockXSize = Marshal.AllocHGlobal( 4 ) ;
        pBlockYSize = Marshal.AllocHGlobal( 4 ) ;

        T_GDALLib.GDALGetBlockSize( Handle, pBlockXSize, pBlockYSize ) ;
        FBlockXSize = Marshal.ReadInt32( pBlockXSize, 0 ) ;
        FBlockYSize = Marshal.ReadInt32( pBlockYSize, 0 ) ;

        Marshal.FreeHGlobal( pBlockXSize ) ;
        Marshal.FreeHGlobal( pBlockYSize ) ;

        FColorTable = T_GDALLib.GDALGetRasterColorTable( Handle ) ;
        // With no color table the entry count is 0, and GetColorEntry then has no table to read
        // from.
        if ( __Global.AssignedPtr( FColorTable ) )
          FColorTabEntryCnt = T_GDALLib.GDALGetColorEntryCount( FColorTable ) ;
        else
          FColorTabEntryCnt = 0 ;

        FColorInt = T_GDALLib.GDALGetRasterColorInterpretation( Handle ) ;
        FColorIntName = __Global.asString( T_GDALLib.GDALGetColorInterpretationName( FColorInt ) ) ;

        pbHasMin = 0 ;
        pbHasMax = 0 ;
        FMin = T_GDALLib.GDALGetRasterMinimum( Handle, pbHasMin ) ;
        FMax = T_GDALLib.GDALGetRasterMaximum( Handle, pbHasMax ) ;

        // When either stored statistic is not flagged as present, min and max are computed
        // instead. The 1 allows an approximate result, and the 16-byte buffer holds two doubles,
        // min at offset 0 and max at offset 8.
        if ( ( pbHasMin != 1 ) || ( pbHasMax != 1 ) ) {
          pMin = Marshal.AllocHGlobal( 16 ) ;
          T_GDALLib.GDALComputeRasterMinMax( Handle, 1, pMin ) ;
          FMin = BitConverter.Int64BitsToDouble( Marshal.ReadInt64( pMin, 0 ) ) ;
          FMax = BitConverter.Int64BitsToDouble( Marshal.ReadInt64( pMin, 8 ) ) ;
          Marshal.FreeHGlobal( pMin ) ;
        }

        // The no-data value is narrowed to float, so large or very precise double values lose
        // precision; pbHasMin is reused as the flag argument.
        FNoDataValue = (float)T_GDALLib.GDALGetRasterNoDataValue( Handle, pbHasMin ) ;

        base.readProperties() ;
      }
    }

    #endregion // Unit declaration

    #region Methods
    
    /// <summary>
    /// Reads one channel of a color table entry. GDAL entries hold four 16-bit values, so channel n
    /// sits at byte offset 2*(n-1) and is truncated to a byte. Channel indexes other than 1 to 4
    /// return 0.
    /// </summary>
    public byte GetColorEntry(
      int _tabIndex,
      int _colorIndex
    )
    {
      IntPtr ce ;
      byte result ;

      if ( IsLibrary ) {
        ce = T_GDALLib.GDALGetColorEntry( FColorTable, _tabIndex ) ;
        switch ( _colorIndex ) {
          case 1  : result = (byte)Marshal.ReadInt16( ce, 0 ) ; break ; // red
          case 2  : result = (byte)Marshal.ReadInt16( ce, 2 ) ; break ; // green
          case 3  : result = (byte)Marshal.ReadInt16( ce, 4 ) ; break ; // blue
          case 4  : result = (byte)Marshal.ReadInt16( ce, 6 ) ; break ; // alpha
          default : result = 0 ; break ;
        }
      }
      else
        result = 0 ;

      return result ;
    }

    /// <summary>
    /// Reads or writes a window of the band through GDALRasterIO, with _flag giving the direction.
    /// Pixel and line spacing of 0 let GDAL use packed defaults for _dataType. A nonzero result
    /// raises EGIS_Exception with the file-read message and the last library error. An invalid band
    /// does nothing.
    /// </summary>
    public void RasterIO(
      int _flag,
      int _xOff,
      int _yOff,
      int _xSize,
      int _ySize,
      IntPtr _buffer,
      int _bufXSize,
      int _bufYSize,
      int _dataType
    )
    {
      int res ;

      if ( IsValid && IsLibrary ) {
        res = T_GDALLib.GDALRasterIO( Handle, _flag, _xOff, _yOff, _xSize, _ySize, _buffer,
                                      _bufXSize, _bufYSize, _dataType, 0, 0 ) ;
        if ( res != 0 )
          throw new EGIS_Exception( __Global._rsrc( __Global.GIS_RS_ERR_FILEREAD ) + "\r\n" +
                          LorlaRel.RTL.__Global.Format( "%s", new object[] { LastError } ), "", 0 ) ;
      }
    }

    /// <summary>
    /// Formats this band's fields, one per line, and adds the metadata under a heading when it is
    /// not empty; the list is freed after its text is taken.
    /// </summary>
    public override string GetInfo()
    {
      LorlaRel.RTL.TStringList sl = new LorlaRel.RTL.TStringList() ;
      try {
        sl.Add( LorlaRel.RTL.__Global.Format( "Bands Id: %d", new object[] { FId } ) ) ;
        sl.Add( LorlaRel.RTL.__Global.Format( "Data Type: %s", new object[] { FDataTypeName } ) ) ;
        sl.Add( LorlaRel.RTL.__Global.Format( "Size: %dx%d", new object[] { FXSize, FYSize } ) ) ;
        sl.Add( LorlaRel.RTL.__Global.Format( "Block Size: %dx%d", new object[] { BlockXSize, BlockYSize } ) ) ;
        sl.Add( LorlaRel.RTL.__Global.Format( "Color Table Size: %d", new object[] { FColorTabEntryCnt } ) ) ;
        sl.Add( LorlaRel.RTL.__Global.Format( "Color Interp: %s", new object[] { FColorIntName } ) ) ;
        sl.Add( LorlaRel.RTL.__Global.Format( "Min: %.8f", new object[] { FMin } ) ) ;
        sl.Add( LorlaRel.RTL.__Global.Format( "Max: %.8f", new object[] { FMax } ) ) ;
        sl.Add( LorlaRel.RTL.__Global.Format( "NoData: %.8f", new object[] { FNoDataValue } ) ) ;
        if ( !LorlaRel.RTL.__Global.IsStringEmpty( Metadata ) ) {
          sl.Add( "Metadata:" ) ;
          sl.Add( Metadata ) ;
        }

        return sl.Text ;

      }
      finally {
        object obj = sl ;
        LorlaRel.RTL.__Global.FreeObject( ref obj ) ;
        sl = (LorlaRel.RTL.TStringList)obj ;
      }

    }

    #endregion Methods

    #region Properties
    
    public int Id { get { return FId ; } }
    public int XSize { get { return FXSize ; } }
    public int YSize { get { return FYSize ; } }
    public int BlockXSize { get { return FBlockXSize ; } }
    public int BlockYSize { get { return FBlockYSize ; } }
    public int ColorInt { get { return FColorInt ; } }
    public string ColorIntName { get { return FColorIntName ; } }
    public int DataType { get { return FDataType ; } }
    public string DataTypeName { get { return FDataTypeName ; } }
    public int DataTypeSize { get { return FDataTypeSize ; } }
    public double MinValue { get { return FMin ; } }
    public double MaxValue { get { return FMax ; } }
    public int ColorTableCount { get { return FColorTabEntryCnt ; } }
    public float NoDataValue { get { return FNoDataValue ; } }

    #endregion // Properties
  }

  /// <summary>
  ///   Self pointer.
  /// </summary>
  internal struct T_SelfRef {
    /// <summary>
    ///   Layer pointer.
    /// </summary>
    public DRAROVEL_FileGDAL FOwner  ;
  }
} // namespace LorlaRel.RENNORIX
