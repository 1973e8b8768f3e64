using System;
using System.Globalization;

namespace LorlaRel.RENNORIX
{
  public static partial class __Global
  {
    /// <summary>
    /// Coordinate system of an authority and code, as the OGC names them in URNs and
    /// http URIs: EPSG codes go through the EPSG branch of DRAROVEL_CSFactory.ParseDefinition;
    /// the OGC codes CRS84, CRS83 and CRS27 stand for the geographic systems 4326, 4269 and 4267.
    /// Any other authority or code leaves _res null.
    /// </summary>
    internal static void csByAuthorityCode(
      string _authority, string _code,
      ref DRAROVEL_CSCoordinateSystem _res, ref string _report
    )
    {
      string auth = _authority.Trim().ToUpperInvariant() ;
      string code = _code.Trim().ToUpperInvariant() ;
      int epsg ;

      if ( auth == "EPSG" ) {
        if ( int.TryParse( code, NumberStyles.Integer, CultureInfo.InvariantCulture, out epsg ) )
          DRAROVEL_CSFactory.ParseDefinition( "EPSG:" + code, ref _res, ref _report ) ;
      }
      else if ( auth == "OGC" ) {
        epsg = 0 ;
        if      ( code == "CRS84" ) epsg = 4326 ;
        else if ( code == "CRS83" ) epsg = 4269 ;
        else if ( code == "CRS27" ) epsg = 4267 ;
        if ( epsg > 0 )
          DRAROVEL_CSFactory.ParseDefinition( "EPSG:" + epsg.ToString( CultureInfo.InvariantCulture ),
                                              ref _res, ref _report ) ;
      }
    }

    /// <summary>
    /// Coordinate system of an OGC URN ("URN:OGC:DEF:CRS:EPSG:6.6:4326",
    /// "URN:OGC:DEF:CRS:EPSG::4326", "URN:X-OGC:DEF:CRS:EPSG:4326", "URN:OGC:DEF:CRS:OGC:1.3:CRS84"):
    /// the authority follows "CRS:", the code is the last field, a version may stand between.
    /// </summary>
    internal static void TU( string _urn, ref DRAROVEL_CSCoordinateSystem _res, ref string _report )
    {
      string[] parts = _urn.Split( ':' ) ;
      // URN, namespace, DEF, CRS, authority, [version,] code
      if ( parts.Length < 6 )
        return ;
      csByAuthorityCode( parts[4], parts[parts.Length - 1], ref _res, ref _report ) ;
    }

    /// <summary>
    /// Coordinate system of an OGC http URI of the form
    /// "http://www.opengis.net/def/crs/{authority}/{version}/{code}" (the EPSG forms are taken
    /// by the caller before). Other addresses leave _res null.
    /// </summary>
    internal static void Q0( string _uri, ref DRAROVEL_CSCoordinateSystem _res, ref string _report )
    {
      const string prefix = "/DEF/CRS/" ;
      string us = _uri.Trim().ToUpperInvariant() ;
      int i = us.IndexOf( prefix, StringComparison.Ordinal ) ;
      if ( i < 0 )
        return ;
      string[] parts = us.Substring( i + prefix.Length ).TrimEnd( '/' ).Split( '/' ) ;
      if ( parts.Length < 3 )
        return ;
      csByAuthorityCode( parts[0], parts[parts.Length - 1], ref _res, ref _report ) ;
    }

    /// <summary>
    /// Coordinate system of a WMS automatic projection "AUTO:id,units,lon,lat" (units may be
    /// left out: metres), centred on the given longitude and latitude (degrees) on WGS 84:
    /// 42001 UTM of the zone that holds lon, 42002 Transverse Mercator on lon, 42003
    /// Orthographic on lon/lat, 42004 Equirectangular on lon with lat as standard parallel,
    /// 42005 Mollweide on lon. Units are the EPSG units 9001 (metre), 9002 (foot) and 9003
    /// (US survey foot).
    /// </summary>
    internal static void Og( string _auto, ref DRAROVEL_CSCoordinateSystem _res, ref string _report )
    {
      string[] parts = _auto.Substring( _auto.IndexOf( ':' ) + 1 ).Split( ',' ) ;
      if ( parts.Length != 3 && parts.Length != 4 )
        return ;

      int    id ;
      int    units = 9001 ;
      double lon, lat ;
      int    k = parts.Length - 2 ;
      if ( !int.TryParse( parts[0].Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out id ) )
        return ;
      if ( parts.Length == 4 &&
           !int.TryParse( parts[1].Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out units ) )
        return ;
      if ( !double.TryParse( parts[k].Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out lon ) ||
           !double.TryParse( parts[k + 1].Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out lat ) )
        return ;
      if ( units != 9001 && units != 9002 && units != 9003 )
        return ;

      DRAROVEL_CSProjectedCoordinateSystemList list = CSProjectedCoordinateSystemList() ;
      DRAROVEL_CSProjParameters p ;
      int proj ;
      switch ( id ) {
        case 42001 :
        case 42002 :
          proj = 9807 ;
          p = list.DefaultParams( proj ) ;
          if ( id == 42001 ) {
            int zone = (int)Math.Floor( ( lon + 180.0 ) / 6.0 ) + 1 ;
            if ( zone > 60 ) zone = 60 ;
            if ( zone < 1  ) zone = 1 ;
            p.CentralMeridian = LorlaRel.RTL.__Global.DegToRad( -183.0 + 6.0 * zone ) ;
          }
          else
            p.CentralMeridian = LorlaRel.RTL.__Global.DegToRad( lon ) ;
          p.LatitudeOfOrigin = 0 ;
          p.FalseEasting     = 500000.0 ;
          p.FalseNorthing    = lat >= 0 ? 0.0 : 10000000.0 ;
          p.ScaleFactor      = 0.9996 ;
          break ;
        case 42003 :
          proj = 810058 ;
          p = list.DefaultParams( proj ) ;
          p.CentralMeridian  = LorlaRel.RTL.__Global.DegToRad( lon ) ;
          p.LatitudeOfOrigin = LorlaRel.RTL.__Global.DegToRad( lat ) ;
          p.FalseEasting     = 0 ;
          p.FalseNorthing    = 0 ;
          break ;
        case 42004 :
          proj = 9823 ;
          p = list.DefaultParams( proj ) ;
          p.CentralMeridian    = LorlaRel.RTL.__Global.DegToRad( lon ) ;
          p.StandardParallel_1 = LorlaRel.RTL.__Global.DegToRad( lat ) ;
          p.FalseEasting       = 0 ;
          p.FalseNorthing      = 0 ;
          break ;
        case 42005 :
          proj = 810040 ;
          p = list.DefaultParams( proj ) ;
          p.CentralMeridian = LorlaRel.RTL.__Global.DegToRad( lon ) ;
          p.FalseEasting    = 0 ;
          p.FalseNorthing   = 0 ;
          break ;
        default :
          return ;
      }

      _res = list.Prepare( -1, _auto, 4326, units, proj, p ) ;
      if ( _res != null )
        _report = _auto ;
    }
  }
}
