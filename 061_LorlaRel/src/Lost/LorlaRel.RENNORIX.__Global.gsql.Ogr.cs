namespace LorlaRel.RENNORIX
{
  using System;
  using System.Runtime.InteropServices;
  using System.Security;

  /// <summary>
  /// The vector (OGR) entry points of the raster library DRAROVEL_LayerOGR uses, bound by name like
  /// T_GDALLib; where the 32-bit library exports a decorated name the layer calls a second entry.
  /// </summary>
  public static partial class __Global
  {
    /// <summary>Loads the library at _path so that the entry points below bind to it; false when it does not load.</summary>
    internal static bool epM( string _path )
    {
      return LoadLibraryWithinHinstance( _path ) != 0 ;
    }

    /// <summary>Text for the library: UTF-8 bytes with a terminating zero.</summary>
    internal static byte[] jp9( string _value )
    {
      byte[] text = System.Text.Encoding.UTF8.GetBytes( _value ?? "" ) ;
      byte[] result = new byte[text.Length + 1] ;
      text.CopyTo( result, 0 ) ;
      return result ;
    }

    /// <summary>GDAL CPLGetLastErrorMsg: text of the last error (64-bit entry).</summary>
    [DllImport( "gdal300.dll", EntryPoint = "CPLGetLastErrorMsg", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall ), SuppressUnmanagedCodeSecurity]
    internal static extern IntPtr Ipn(  ) ;

    /// <summary>GDAL CPLGetLastErrorMsg: text of the last error (32-bit entry).</summary>
    [DllImport( "gdal300.dll", EntryPoint = "_CPLGetLastErrorMsg@0", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall ), SuppressUnmanagedCodeSecurity]
    internal static extern IntPtr Mpw(  ) ;

    /// <summary>GDAL OGRRegisterAll: registers all vector drivers.</summary>
    [DllImport( "gdal300.dll", EntryPoint = "OGRRegisterAll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall ), SuppressUnmanagedCodeSecurity]
    internal static extern void v5a(  ) ;

    /// <summary>GDAL OGRCleanupAll: releases the drivers OGRRegisterAll registered.</summary>
    [DllImport( "gdal300.dll", EntryPoint = "OGRCleanupAll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall ), SuppressUnmanagedCodeSecurity]
    internal static extern void xpR(  ) ;

    /// <summary>GDAL OGROpen: opens a data source; the driver used goes to pahDriverList.</summary>
    [DllImport( "gdal300.dll", EntryPoint = "OGROpen", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall ), SuppressUnmanagedCodeSecurity]
    internal static extern IntPtr Q5m( byte[] _pszName, int _bUpdate, ref IntPtr _pahDriverList ) ;

    /// <summary>GDAL OGRReleaseDataSource: closes a data source opened with OGROpen.</summary>
    [DllImport( "gdal300.dll", EntryPoint = "OGRReleaseDataSource", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall ), SuppressUnmanagedCodeSecurity]
    internal static extern int DpX( IntPtr _hDS ) ;

    /// <summary>GDAL OGR_DS_Destroy: closes a data source.</summary>
    [DllImport( "gdal300.dll", EntryPoint = "OGR_DS_Destroy", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall ), SuppressUnmanagedCodeSecurity]
    internal static extern void BpH( IntPtr _hDS ) ;

    /// <summary>GDAL OGR_DS_GetLayerCount: number of layers of a data source.</summary>
    [DllImport( "gdal300.dll", EntryPoint = "OGR_DS_GetLayerCount", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall ), SuppressUnmanagedCodeSecurity]
    internal static extern int W58( IntPtr _hDS ) ;

    /// <summary>GDAL OGR_DS_GetLayer: layer of a data source by index.</summary>
    [DllImport( "gdal300.dll", EntryPoint = "OGR_DS_GetLayer", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall ), SuppressUnmanagedCodeSecurity]
    internal static extern IntPtr L5B( IntPtr _hDS, int _iLayer ) ;

    /// <summary>GDAL OGR_DS_GetLayerByName: layer of a data source by name.</summary>
    [DllImport( "gdal300.dll", EntryPoint = "OGR_DS_GetLayerByName", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall ), SuppressUnmanagedCodeSecurity]
    internal static extern IntPtr Y5i( IntPtr _hDS, byte[] _pszName ) ;

    /// <summary>GDAL OGR_DS_CreateLayer: creates a layer.</summary>
    [DllImport( "gdal300.dll", EntryPoint = "OGR_DS_CreateLayer", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall ), SuppressUnmanagedCodeSecurity]
    internal static extern IntPtr Wpu( IntPtr _hDS, byte[] _pszName, IntPtr _hSpatialRef, int _eType, string[] _papszOptions ) ;

    /// <summary>GDAL OGRGetDriverByName: driver by name.</summary>
    [DllImport( "gdal300.dll", EntryPoint = "OGRGetDriverByName", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall ), SuppressUnmanagedCodeSecurity]
    internal static extern IntPtr Ap6( byte[] _pszName ) ;

    /// <summary>GDAL OGR_Dr_GetName: name of a driver.</summary>
    [DllImport( "gdal300.dll", EntryPoint = "OGR_Dr_GetName", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall ), SuppressUnmanagedCodeSecurity]
    internal static extern IntPtr LpN( IntPtr _hDriver ) ;

    /// <summary>GDAL OGR_Dr_TestCapability: 1 when a driver has a capability.</summary>
    [DllImport( "gdal300.dll", EntryPoint = "OGR_Dr_TestCapability", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall ), SuppressUnmanagedCodeSecurity]
    internal static extern int hpo( IntPtr _hDriver, string _pszCap ) ;

    /// <summary>GDAL OGR_Dr_CreateDataSource: creates a data source.</summary>
    [DllImport( "gdal300.dll", EntryPoint = "OGR_Dr_CreateDataSource", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall ), SuppressUnmanagedCodeSecurity]
    internal static extern IntPtr Vpr( IntPtr _hDriver, byte[] _pszName, string[] _papszOptions ) ;

    /// <summary>GDAL OGR_L_GetName: name of a layer.</summary>
    [DllImport( "gdal300.dll", EntryPoint = "OGR_L_GetName", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall ), SuppressUnmanagedCodeSecurity]
    internal static extern IntPtr A5Q( IntPtr _hLayer ) ;

    /// <summary>GDAL OGR_L_GetLayerDefn: definition of a layer.</summary>
    [DllImport( "gdal300.dll", EntryPoint = "OGR_L_GetLayerDefn", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall ), SuppressUnmanagedCodeSecurity]
    internal static extern IntPtr u5e( IntPtr _hLayer ) ;

    /// <summary>GDAL OGR_L_GetSpatialRef: spatial reference of a layer.</summary>
    [DllImport( "gdal300.dll", EntryPoint = "OGR_L_GetSpatialRef", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall ), SuppressUnmanagedCodeSecurity]
    internal static extern IntPtr Rpq( IntPtr _hLayer ) ;

    /// <summary>GDAL OGR_L_GetExtent: extent of a layer into an envelope (minx, maxx, miny, maxy); 0 on success.</summary>
    [DllImport( "gdal300.dll", EntryPoint = "OGR_L_GetExtent", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall ), SuppressUnmanagedCodeSecurity]
    internal static extern int I52( IntPtr _hLayer, IntPtr _psExtent, int _bForce ) ;

    /// <summary>GDAL OGR_L_SetSpatialFilterRect: sets a rectangle filter on a layer.</summary>
    [DllImport( "gdal300.dll", EntryPoint = "OGR_L_SetSpatialFilterRect", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall ), SuppressUnmanagedCodeSecurity]
    internal static extern void Cpc( IntPtr _hLayer, double _dfMinX, double _dfMinY, double _dfMaxX, double _dfMaxY ) ;

    /// <summary>GDAL OGR_L_ResetReading: restarts reading a layer.</summary>
    [DllImport( "gdal300.dll", EntryPoint = "OGR_L_ResetReading", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall ), SuppressUnmanagedCodeSecurity]
    internal static extern void BpT( IntPtr _hLayer ) ;

    /// <summary>GDAL OGR_L_GetNextFeature: next feature of a layer.</summary>
    [DllImport( "gdal300.dll", EntryPoint = "OGR_L_GetNextFeature", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall ), SuppressUnmanagedCodeSecurity]
    internal static extern IntPtr Qp1( IntPtr _hLayer ) ;

    /// <summary>GDAL OGR_L_GetFeature: feature of a layer by id.</summary>
    [DllImport( "gdal300.dll", EntryPoint = "OGR_L_GetFeature", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall ), SuppressUnmanagedCodeSecurity]
    internal static extern IntPtr J5F( IntPtr _hLayer, long _nFeatureId ) ;

    /// <summary>GDAL OGR_L_CreateField: adds a field to a layer.</summary>
    [DllImport( "gdal300.dll", EntryPoint = "OGR_L_CreateField", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall ), SuppressUnmanagedCodeSecurity]
    internal static extern int cpE( IntPtr _hLayer, IntPtr _hField, int _bApproxOK ) ;

    /// <summary>GDAL OGR_L_CreateFeature: writes a new feature to a layer.</summary>
    [DllImport( "gdal300.dll", EntryPoint = "OGR_L_CreateFeature", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall ), SuppressUnmanagedCodeSecurity]
    internal static extern int Spy( IntPtr _hLayer, IntPtr _hFeature ) ;

    /// <summary>GDAL OGR_FD_GetFieldCount: number of fields of a definition.</summary>
    [DllImport( "gdal300.dll", EntryPoint = "OGR_FD_GetFieldCount", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall ), SuppressUnmanagedCodeSecurity]
    internal static extern int F5K( IntPtr _hDefn ) ;

    /// <summary>GDAL OGR_FD_GetFieldDefn: field of a definition by index.</summary>
    [DllImport( "gdal300.dll", EntryPoint = "OGR_FD_GetFieldDefn", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall ), SuppressUnmanagedCodeSecurity]
    internal static extern IntPtr M5z( IntPtr _hDefn, int _iField ) ;

    /// <summary>GDAL OGR_FD_GetGeomType: geometry type of a definition.</summary>
    [DllImport( "gdal300.dll", EntryPoint = "OGR_FD_GetGeomType", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall ), SuppressUnmanagedCodeSecurity]
    internal static extern int Hpj( IntPtr _hDefn ) ;

    /// <summary>GDAL OGR_Fld_Create: creates a field definition.</summary>
    [DllImport( "gdal300.dll", EntryPoint = "OGR_Fld_Create", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall ), SuppressUnmanagedCodeSecurity]
    internal static extern IntPtr ApG( byte[] _pszName, int _eType ) ;

    /// <summary>GDAL OGR_Fld_Set: sets name, type, width, precision and justification of a field definition.</summary>
    [DllImport( "gdal300.dll", EntryPoint = "OGR_Fld_Set", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall ), SuppressUnmanagedCodeSecurity]
    internal static extern void ipW( IntPtr _hDefn, byte[] _pszName, int _eType, int _nWidth, int _nPrecision, int _eJustify ) ;

    /// <summary>GDAL OGR_Fld_GetNameRef: name of a field definition.</summary>
    [DllImport( "gdal300.dll", EntryPoint = "OGR_Fld_GetNameRef", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall ), SuppressUnmanagedCodeSecurity]
    internal static extern IntPtr spb( IntPtr _hDefn ) ;

    /// <summary>GDAL OGR_Fld_GetType: type of a field definition.</summary>
    [DllImport( "gdal300.dll", EntryPoint = "OGR_Fld_GetType", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall ), SuppressUnmanagedCodeSecurity]
    internal static extern int up5( IntPtr _hDefn ) ;

    /// <summary>GDAL OGR_Fld_GetWidth: width of a field definition.</summary>
    [DllImport( "gdal300.dll", EntryPoint = "OGR_Fld_GetWidth", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall ), SuppressUnmanagedCodeSecurity]
    internal static extern int upp( IntPtr _hDefn ) ;

    /// <summary>GDAL OGR_Fld_GetPrecision: precision of a field definition.</summary>
    [DllImport( "gdal300.dll", EntryPoint = "OGR_Fld_GetPrecision", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall ), SuppressUnmanagedCodeSecurity]
    internal static extern int XpV( IntPtr _hDefn ) ;

    /// <summary>GDAL OGR_F_Create: creates a feature.</summary>
    [DllImport( "gdal300.dll", EntryPoint = "OGR_F_Create", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall ), SuppressUnmanagedCodeSecurity]
    internal static extern IntPtr PpJ( IntPtr _hDefn ) ;

    /// <summary>GDAL OGR_F_Destroy: frees a feature.</summary>
    [DllImport( "gdal300.dll", EntryPoint = "OGR_F_Destroy", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall ), SuppressUnmanagedCodeSecurity]
    internal static extern void EpO( IntPtr _hFeat ) ;

    /// <summary>GDAL OGR_F_GetFID: id of a feature.</summary>
    [DllImport( "gdal300.dll", EntryPoint = "OGR_F_GetFID", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall ), SuppressUnmanagedCodeSecurity]
    internal static extern long w53( IntPtr _hFeat ) ;

    /// <summary>GDAL OGR_F_GetFieldIndex: index of a field of a feature by name.</summary>
    [DllImport( "gdal300.dll", EntryPoint = "OGR_F_GetFieldIndex", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall ), SuppressUnmanagedCodeSecurity]
    internal static extern int q5s( IntPtr _hFeat, byte[] _pszName ) ;

    /// <summary>GDAL OGR_F_GetFieldAsString: field value as text.</summary>
    [DllImport( "gdal300.dll", EntryPoint = "OGR_F_GetFieldAsString", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall ), SuppressUnmanagedCodeSecurity]
    internal static extern IntPtr E5g( IntPtr _hFeat, int _iField ) ;

    /// <summary>GDAL OGR_F_GetFieldAsInteger: field value as integer.</summary>
    [DllImport( "gdal300.dll", EntryPoint = "OGR_F_GetFieldAsInteger", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall ), SuppressUnmanagedCodeSecurity]
    internal static extern int y50( IntPtr _hFeat, int _iField ) ;

    /// <summary>GDAL OGR_F_GetFieldAsDouble: field value as double.</summary>
    [DllImport( "gdal300.dll", EntryPoint = "OGR_F_GetFieldAsDouble", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall ), SuppressUnmanagedCodeSecurity]
    internal static extern double f5U( IntPtr _hFeat, int _iField ) ;

    /// <summary>GDAL OGR_F_SetFieldString: sets a field from text.</summary>
    [DllImport( "gdal300.dll", EntryPoint = "OGR_F_SetFieldString", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall ), SuppressUnmanagedCodeSecurity]
    internal static extern void upf( IntPtr _hFeat, int _iField, byte[] _pszValue ) ;

    /// <summary>GDAL OGR_F_SetFieldInteger: sets a field from an integer.</summary>
    [DllImport( "gdal300.dll", EntryPoint = "OGR_F_SetFieldInteger", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall ), SuppressUnmanagedCodeSecurity]
    internal static extern void apI( IntPtr _hFeat, int _iField, int _nValue ) ;

    /// <summary>GDAL OGR_F_SetFieldDouble: sets a field from a double.</summary>
    [DllImport( "gdal300.dll", EntryPoint = "OGR_F_SetFieldDouble", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall ), SuppressUnmanagedCodeSecurity]
    internal static extern void BpC( IntPtr _hFeat, int _iField, double _dfValue ) ;

    /// <summary>GDAL OGR_F_SetFieldDateTime: sets a date/time field.</summary>
    [DllImport( "gdal300.dll", EntryPoint = "OGR_F_SetFieldDateTime", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall ), SuppressUnmanagedCodeSecurity]
    internal static extern void Gpx( IntPtr _hFeat, int _iField, int _nYear, int _nMonth, int _nDay, int _nHour, int _nMinute, int _nSecond, int _nTZFlag ) ;

    /// <summary>GDAL OGR_F_GetGeometryRef: geometry of a feature.</summary>
    [DllImport( "gdal300.dll", EntryPoint = "OGR_F_GetGeometryRef", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall ), SuppressUnmanagedCodeSecurity]
    internal static extern IntPtr spS( IntPtr _hFeat ) ;

    /// <summary>GDAL OGR_F_SetGeometry: sets the geometry of a feature (copied).</summary>
    [DllImport( "gdal300.dll", EntryPoint = "OGR_F_SetGeometry", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall ), SuppressUnmanagedCodeSecurity]
    internal static extern int opd( IntPtr _hFeat, IntPtr _hGeom ) ;

    /// <summary>GDAL OGR_G_WkbSize: byte count of a geometry's WKB.</summary>
    [DllImport( "gdal300.dll", EntryPoint = "OGR_G_WkbSize", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall ), SuppressUnmanagedCodeSecurity]
    internal static extern int V57( IntPtr _hGeom ) ;

    /// <summary>GDAL OGR_G_ExportToWkb: writes a geometry's WKB.</summary>
    [DllImport( "gdal300.dll", EntryPoint = "OGR_G_ExportToWkb", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall ), SuppressUnmanagedCodeSecurity]
    internal static extern int n5D( IntPtr _hGeom, int _eOrder, byte[] _pabyDstBuffer ) ;

    /// <summary>GDAL OGR_G_CreateFromWkb: creates a geometry from WKB.</summary>
    [DllImport( "gdal300.dll", EntryPoint = "OGR_G_CreateFromWkb", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall ), SuppressUnmanagedCodeSecurity]
    internal static extern int cpY( IntPtr _pabyData, IntPtr _hSRS, ref IntPtr _phGeometry, int _nBytes ) ;

    /// <summary>GDAL OSRNewSpatialReference: creates a spatial reference from WKT (64-bit entry).</summary>
    [DllImport( "gdal300.dll", EntryPoint = "OSRNewSpatialReference", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall ), SuppressUnmanagedCodeSecurity]
    internal static extern IntPtr tpk( byte[] _pszWKT ) ;

    /// <summary>GDAL OSRNewSpatialReference: creates a spatial reference from WKT (32-bit entry).</summary>
    [DllImport( "gdal300.dll", EntryPoint = "_OSRNewSpatialReference@4", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall ), SuppressUnmanagedCodeSecurity]
    internal static extern IntPtr rpl( byte[] _pszWKT ) ;

    /// <summary>GDAL OSRDestroySpatialReference: frees a spatial reference (64-bit entry).</summary>
    [DllImport( "gdal300.dll", EntryPoint = "OSRDestroySpatialReference", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall ), SuppressUnmanagedCodeSecurity]
    internal static extern void Qph( IntPtr _hSRS ) ;

    /// <summary>GDAL OSRDestroySpatialReference: frees a spatial reference (32-bit entry).</summary>
    [DllImport( "gdal300.dll", EntryPoint = "_OSRDestroySpatialReference@4", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall ), SuppressUnmanagedCodeSecurity]
    internal static extern void HpZ( IntPtr _hSRS ) ;

    /// <summary>GDAL OSRExportToWkt: WKT of a spatial reference (64-bit entry).</summary>
    [DllImport( "gdal300.dll", EntryPoint = "OSRExportToWkt", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall ), SuppressUnmanagedCodeSecurity]
    internal static extern int fpt( IntPtr _hSRS, ref IntPtr _ppszReturn ) ;

    /// <summary>GDAL OSRExportToWkt: WKT of a spatial reference (32-bit entry).</summary>
    [DllImport( "gdal300.dll", EntryPoint = "_OSRExportToWkt@8", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall ), SuppressUnmanagedCodeSecurity]
    internal static extern int tpP( IntPtr _hSRS, ref IntPtr _ppszReturn ) ;
  }
}
