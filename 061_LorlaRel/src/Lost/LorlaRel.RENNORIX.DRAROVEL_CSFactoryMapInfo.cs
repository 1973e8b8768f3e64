using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;

namespace LorlaRel.RENNORIX
{
  /// <summary>
  /// Coordinate systems from and to the MapInfo CoordSys clause
  /// ("CoordSys Earth Projection type, datum, "unit", parameters... [Bounds (..) (..)]",
  /// "CoordSys NonEarth Units "unit" ..."), through the MapInfo maps of projections, datums and
  /// units (__Global.CSMapinfoProjectionsMap, CSMapinfoDatumsMap, CSMapinfoUnitsMap).
  /// </summary>
  public class DRAROVEL_CSFactoryMapInfo
  {
    // The parameters that follow the unit name, by MapInfo projection type: L origin longitude,
    // A origin latitude, 1 and 2 standard parallels, Z azimuth, K scale factor, E false easting,
    // N false northing, R range (not kept).
    private static readonly Dictionary<int, string> paramOrder = new Dictionary<int, string>
    {
      {  1, ""       }, {  2, "L1"     }, {  3, "LA12EN" }, {  4, "LAR"    }, {  5, "LAR"    },
      {  6, "LA12EN" }, {  7, "LAZKEN" }, {  8, "LAKEN"  }, {  9, "LA12EN" }, { 10, "L"      },
      { 11, "L"      }, { 12, "L"      }, { 13, "L"      }, { 14, "L"      }, { 15, "L"      },
      { 16, "L"      }, { 17, "L"      }, { 18, "LAEN"   }, { 19, "LA12EN" }, { 20, "LAKEN"  },
      { 21, "LAKEN"  }, { 22, "LAKEN"  }, { 23, "LAKEN"  }, { 24, "LAKEN"  }, { 25, "LAEN"   },
      { 26, "LA"     }, { 27, "LAEN"   }, { 28, "LAR"    }, { 29, "LAR"    }, { 30, "LAEN"   },
      { 31, "LAKEN"  }, { 32, "LAZ1KEN"}, { 33, "L1EN"   }, { 34, "LAKEN"  }
    };

    /// <summary>
    /// Splits the clause into its words and comma-separated values; quoted text stays one value.
    /// </summary>
    private static List<string> tokens( string _text )
    {
      List<string> res = new List<string>();
      StringBuilder sb = new StringBuilder();
      bool quoted = false;
      foreach ( char c in _text )
      {
        if ( c == '"' ) { quoted = !quoted; continue; }
        if ( !quoted && ( c == ',' || char.IsWhiteSpace( c ) || c == '(' || c == ')' ) )
        {
          if ( sb.Length > 0 ) { res.Add( sb.ToString() ); sb.Clear(); }
          continue;
        }
        sb.Append( c );
      }
      if ( sb.Length > 0 ) res.Add( sb.ToString() );
      return res;
    }

    private static double num( string _s )
    {
      return double.Parse( _s, NumberStyles.Float, CultureInfo.InvariantCulture );
    }

    private static string txt( double _v )
    {
      return _v.ToString( "R", CultureInfo.InvariantCulture );
    }

    /// <summary>
    /// Coordinate system of a CoordSys clause; the unknown system for NonEarth, for a clause that
    /// cannot be read, or for a projection, datum or unit the maps do not hold.
    /// </summary>
    /// <param name="_text">CoordSys clause (the word CoordSys may be left out)</param>
    public static DRAROVEL_CSCoordinateSystem BuildCs( string _text )
    {
      DRAROVEL_CSCoordinateSystem res = __Global.CSUnknownCoordinateSystem();
      if ( string.IsNullOrEmpty( _text ) )
        return res;

      List<string> t = tokens( _text );
      int i = 0;
      if ( i < t.Count && string.Equals( t[i], "CoordSys", StringComparison.OrdinalIgnoreCase ) ) i++;
      if ( i >= t.Count || !string.Equals( t[i], "Earth", StringComparison.OrdinalIgnoreCase ) )
        return res;
      i++;
      if ( i >= t.Count || !string.Equals( t[i], "Projection", StringComparison.OrdinalIgnoreCase ) )
        return res;
      i++;

      // The values end where the Affine or Bounds part starts.
      List<string> v = new List<string>();
      for ( ; i < t.Count; i++ )
      {
        if ( string.Equals( t[i], "Bounds", StringComparison.OrdinalIgnoreCase ) ||
             string.Equals( t[i], "Affine", StringComparison.OrdinalIgnoreCase ) )
          break;
        v.Add( t[i] );
      }
      if ( v.Count < 2 )
        return res;

      int type = (int)num( v[0] ) % 1000;
      int datum = (int)num( v[1] );
      int k = 2;
      // A custom datum writes its ellipsoid and shifts (999: 3 shifts; 9999: 7 values and the
      // prime meridian) after its number; they are skipped and WGS 84 is taken.
      if ( datum == 999 )  k += 4;
      if ( datum == 9999 ) k += 9;

      DRAROVEL_CSAbstract gcsItem = __Global.CSMapinfoDatumsMap().ByWKT( datum.ToString( CultureInfo.InvariantCulture ) );
      int gcs = gcsItem != null ? gcsItem.EPSG : 4326;

      if ( type == 1 )
        return __Global.CSGeographicCoordinateSystemList().ByEPSG( gcs );

      string order;
      DRAROVEL_CSAbstract projItem = __Global.CSMapinfoProjectionsMap().ByWKT( type.ToString( CultureInfo.InvariantCulture ) );
      if ( projItem == null || !paramOrder.TryGetValue( type, out order ) || k >= v.Count )
        return res;

      DRAROVEL_CSAbstract unitItem = __Global.CSMapinfoUnitsMap().ByWKT( v[k] );
      if ( unitItem == null )
        return res;
      k++;
      DRAROVEL_CSUnits units = __Global.CSUnitsList().ByEPSG( unitItem.EPSG ) as DRAROVEL_CSUnits;
      DRAROVEL_CSProjAbstract proj = __Global.CSProjList().ByEPSG( projItem.EPSG ) as DRAROVEL_CSProjAbstract;
      if ( units == null || proj == null )
        return res;

      DRAROVEL_CSProjectedCoordinateSystemList list = __Global.CSProjectedCoordinateSystemList();
      DRAROVEL_CSProjParameters p = list.DefaultParams( projItem.EPSG );
      int set = proj.ParametersSet;
      foreach ( char c in order )
      {
        if ( k >= v.Count )
          break;
        double d = num( v[k++] );
        switch ( c )
        {
          case 'L':
            if ( __Global.InCSProjParameterSet( DRAROVEL_CSProjParameter.CentralMeridian, set ) )
              p.CentralMeridian = LorlaRel.RTL.__Global.DegToRad( d );
            if ( __Global.InCSProjParameterSet( DRAROVEL_CSProjParameter.LongitudeOfCenter, set ) )
              p.LongitudeOfCenter = LorlaRel.RTL.__Global.DegToRad( d );
            break;
          case 'A':
            if ( __Global.InCSProjParameterSet( DRAROVEL_CSProjParameter.LatitudeOfOrigin, set ) )
              p.LatitudeOfOrigin = LorlaRel.RTL.__Global.DegToRad( d );
            if ( __Global.InCSProjParameterSet( DRAROVEL_CSProjParameter.LatitudeOfCenter, set ) )
              p.LatitudeOfCenter = LorlaRel.RTL.__Global.DegToRad( d );
            break;
          case '1': p.StandardParallel_1 = LorlaRel.RTL.__Global.DegToRad( d ); break;
          case '2': p.StandardParallel_2 = LorlaRel.RTL.__Global.DegToRad( d ); break;
          case 'Z': p.Azimuth            = LorlaRel.RTL.__Global.DegToRad( d ); break;
          case 'K': p.ScaleFactor        = d; break;
          // False origins are written in the system's units and kept in metres.
          case 'E': p.FalseEasting       = units.ToBase( d ); break;
          case 'N': p.FalseNorthing      = units.ToBase( d ); break;
        }
      }

      DRAROVEL_CSCoordinateSystem pcs = list.Prepare( -1, "", gcs, units.EPSG, projItem.EPSG, p );
      return pcs ?? res;
    }

    /// <summary>
    /// CoordSys clause of a coordinate system: "CoordSys Earth Projection 1, datum" for a
    /// geographic system, "CoordSys Earth Projection type, datum, "unit", parameters..." for a
    /// projected one the maps hold, "CoordSys NonEarth Units "m"" otherwise.
    /// </summary>
    public static string CsToText( DRAROVEL_CSCoordinateSystem _cs )
    {
      const string nonEarth = "CoordSys NonEarth Units \"m\"";
      DRAROVEL_CSGeographicCoordinateSystem geo = null;
      DRAROVEL_CSProjectedCoordinateSystem pcs = _cs as DRAROVEL_CSProjectedCoordinateSystem;
      if ( pcs != null )
        geo = pcs.Geocs;
      else
        geo = _cs as DRAROVEL_CSGeographicCoordinateSystem;
      if ( geo == null )
        return nonEarth;

      DRAROVEL_CSAbstract datumItem = __Global.CSMapinfoDatumsMap().ByEPSG( geo.EPSG );
      // WGS 84 stands for a datum the map does not hold.
      string datum = datumItem != null ? datumItem.WKT : "104";
      if ( pcs == null )
        return "CoordSys Earth Projection 1, " + datum;

      DRAROVEL_CSProjAbstract proj = pcs.Projection;
      DRAROVEL_CSAbstract projItem = __Global.CSMapinfoProjectionsMap().ByEPSG( proj.EPSG );
      DRAROVEL_CSAbstract unitItem = __Global.CSMapinfoUnitsMap().ByEPSG( pcs.Units.EPSG );
      string order;
      if ( projItem == null || unitItem == null ||
           !paramOrder.TryGetValue( int.Parse( projItem.WKT, CultureInfo.InvariantCulture ), out order ) )
        return nonEarth;

      StringBuilder sb = new StringBuilder();
      sb.Append( "CoordSys Earth Projection " ).Append( projItem.WKT ).Append( ", " ).Append( datum )
        .Append( ", \"" ).Append( unitItem.WKT ).Append( '"' );
      foreach ( double d in paramValues( pcs, order ) )
        sb.Append( ", " ).Append( txt( d ) );
      return sb.ToString();
    }

    /// <summary>
    /// Values of the parameters named by _order (see paramOrder) for projected system _pcs, in
    /// MapInfo units: angles in degrees, false easting and northing in the system's units.
    /// </summary>
    private static double[] paramValues( DRAROVEL_CSProjectedCoordinateSystem _pcs, string _order )
    {
      DRAROVEL_CSProjParameters p = _pcs.Projection.Parameters;
      int set = _pcs.Projection.ParametersSet;
      double[] res = new double[_order.Length];
      int i = 0;
      foreach ( char c in _order )
      {
        double d = 0;
        switch ( c )
        {
          case 'L':
            d = __Global.InCSProjParameterSet( DRAROVEL_CSProjParameter.CentralMeridian, set )
                ? p.CentralMeridian : p.LongitudeOfCenter;
            d = LorlaRel.RTL.__Global.RadToDeg( d );
            break;
          case 'A':
            d = __Global.InCSProjParameterSet( DRAROVEL_CSProjParameter.LatitudeOfOrigin, set )
                ? p.LatitudeOfOrigin : p.LatitudeOfCenter;
            d = LorlaRel.RTL.__Global.RadToDeg( d );
            break;
          case '1': d = LorlaRel.RTL.__Global.RadToDeg( p.StandardParallel_1 ); break;
          case '2': d = LorlaRel.RTL.__Global.RadToDeg( p.StandardParallel_2 ); break;
          case 'Z': d = LorlaRel.RTL.__Global.RadToDeg( p.Azimuth ); break;
          case 'K': d = p.ScaleFactor; break;
          case 'E': d = _pcs.Units.FromBase( p.FalseEasting ); break;
          case 'N': d = _pcs.Units.FromBase( p.FalseNorthing ); break;
          case 'R': d = 90; break;
        }
        if ( double.IsNaN( d ) )
          d = 0;
        res[i++] = d;
      }
      return res;
    }

    /// <summary>
    /// Projection header of coordinate system _cs as a MapInfo .MAP file holds it: datum number,
    /// ellipsoid number, units number, projection type, parameters (in the order of paramOrder)
    /// and the seven datum shift values (zero: the datum number names the datum). A system the
    /// maps do not hold is written as non-earth (projection type 0) in metres.
    /// </summary>
    public static void ParseCs( DRAROVEL_CSCoordinateSystem _cs, ref int _datum, ref int _ellipsoid,
      ref int _unitscode, ref int _envelope, ref double[] _params, ref double[] _matrix )
    {
      _datum = 0;
      _ellipsoid = 0;
      _unitscode = 7;
      _envelope = 0;
      _params = null;
      _matrix = new double[7];

      DRAROVEL_CSGeographicCoordinateSystem geo = null;
      DRAROVEL_CSProjectedCoordinateSystem pcs = _cs as DRAROVEL_CSProjectedCoordinateSystem;
      if ( pcs != null )
        geo = pcs.Geocs;
      else
        geo = _cs as DRAROVEL_CSGeographicCoordinateSystem;
      if ( geo == null )
        return;

      string order = "";
      DRAROVEL_CSAbstract projItem = null;
      DRAROVEL_CSAbstract unitItem = null;
      if ( pcs != null )
      {
        projItem = __Global.CSMapinfoProjectionsMap().ByEPSG( pcs.Projection.EPSG );
        unitItem = __Global.CSMapinfoUnits2Map().ByEPSG( pcs.Units.EPSG );
        if ( projItem == null || unitItem == null ||
             !paramOrder.TryGetValue( int.Parse( projItem.WKT, CultureInfo.InvariantCulture ), out order ) )
          return;
      }

      DRAROVEL_CSAbstract datumItem = __Global.CSMapinfoDatumsMap().ByEPSG( geo.EPSG );
      // WGS 84 stands for a datum the map does not hold.
      _datum = datumItem != null ? int.Parse( datumItem.WKT, CultureInfo.InvariantCulture ) : 104;
      DRAROVEL_CSAbstract ellItem = __Global.CSMapinfoEllipsoidMap().ByEPSG( geo.Datum.Ellipsoid.EPSG );
      if ( ellItem != null )
        _ellipsoid = int.Parse( ellItem.WKT, CultureInfo.InvariantCulture );

      if ( pcs == null )
      {
        _envelope = 1;
        _unitscode = 13;
        return;
      }
      _envelope = int.Parse( projItem.WKT, CultureInfo.InvariantCulture );
      _unitscode = int.Parse( unitItem.WKT, CultureInfo.InvariantCulture );
      _params = paramValues( pcs, order );
    }
  }
}
