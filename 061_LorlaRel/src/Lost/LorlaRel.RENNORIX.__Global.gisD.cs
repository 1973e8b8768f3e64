using System;

namespace LorlaRel.RENNORIX
{
  public static partial class __Global
  {
    /// <summary>
    /// Font files of the private font collection (UsePrivateFontCollection), for renderers that
    /// load fonts themselves; null until set.
    /// </summary>
    public static string[] CustomFontList ;

    /// <summary>
    /// Ordinal of a SQL parser operator: the value an operator item of the compiled query holds.
    /// </summary>
    internal static int Ord_SqlOperator( T_SqlOperator _op )
    {
      return (int)_op ;
    }

    /// <summary>
    /// Writing direction group of a character, as HTML labels split their text runs by it:
    /// 2 for right-to-left scripts (Hebrew, Arabic, Syriac, Thaana, NKo and their presentation
    /// forms), 1 for any other character.
    /// </summary>
    /// <param name="_c">character</param>
    /// <returns>1 or 2</returns>
    public static int MNo( char _c )
    {
      if ( ( ( _c >= '\u0590' ) && ( _c <= '\u08FF' ) ) ||
           ( ( _c >= '\uFB1D' ) && ( _c <= '\uFDFF' ) ) ||
           ( ( _c >= '\uFE70' ) && ( _c <= '\uFEFF' ) ) )
        return 2 ;
      return 1 ;
    }

    /// <summary>
    /// Latitude (_eps) and longitude (_phi) of a point given in degrees (X longitude,
    /// Y latitude), in radians, as the sun position routines take them.
    /// </summary>
    internal static void Latlon2ECI( DRAROVEL_Point _ptg, ref double _eps, ref double _phi )
    {
      _eps = _ptg.Y * Math.PI / 180.0 ;
      _phi = _ptg.X * Math.PI / 180.0 ;
    }

    /// <summary>
    /// Day of the year (1 for January 1st) of a date.
    /// </summary>
    internal static ushort UTC2Day( DateTime _time )
    {
      return (ushort)_time.DayOfYear ;
    }

    /// <summary>
    /// Equation of time in minutes (apparent minus mean solar time) for a day of the year.
    /// </summary>
    internal static double UTC2EqTime( int _day )
    {
      double b = 2.0 * Math.PI * ( _day - 81 ) / 364.0 ;
      return 9.87 * Math.Sin( 2.0 * b ) - 7.53 * Math.Cos( b ) - 1.5 * Math.Sin( b ) ;
    }

    /// <summary>
    /// Solar altitude above the horizon and azimuth (clockwise from north), both in degrees, at
    /// latitude _eps (radians), local solar time _teta (hours) and day of the year _day.
    /// </summary>
    internal static void ECI2Horizon( double _eps, double _teta, int _day,
                                      ref double _altitude, ref double _azimuth )
    {
      double decl = 23.45 * Math.PI / 180.0 * Math.Sin( 2.0 * Math.PI * ( 284 + _day ) / 365.0 ) ;
      double h = ( _teta - 12.0 ) * 15.0 * Math.PI / 180.0 ;
      double sin_alt = Math.Sin( _eps ) * Math.Sin( decl ) +
                       Math.Cos( _eps ) * Math.Cos( decl ) * Math.Cos( h ) ;
      _altitude = Math.Asin( Math.Max( -1.0, Math.Min( 1.0, sin_alt ) ) ) * 180.0 / Math.PI ;
      double az = Math.Atan2( Math.Sin( h ),
                              Math.Cos( h ) * Math.Sin( _eps ) - Math.Tan( decl ) * Math.Cos( _eps ) ) ;
      _azimuth = ( az * 180.0 / Math.PI + 180.0 ) % 360.0 ;
    }
  }
}
