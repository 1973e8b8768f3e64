namespace LorlaRel.RENNORIX
{
  public static partial class __Global
  {
    private static int serialCounter ;

    /// <summary>
    /// Scale of the user interface on top of the screen's PPI fix (the colour bar and the
    /// backstage icons multiply by it); nothing sets it, so it stays 1.
    /// </summary>
    public static double GUIScale = 1 ;

    /// <summary>
    /// The hidden string table that HVJ hands out, made on first use.
    /// </summary>
    private static LorlaRel.RENNORIX.Internal.G87 rOb ;

    /// <summary>
    /// Hands out the next serial of the global counter that DRAROVEL_ParamsAbstract starts its
    /// serial from (and DRAROVEL_ParamsList gives to a new section). Serials are a thousand apart,
    /// as Touch wraps a serial just below int.MaxValue - 1000, so the touches of one object do
    /// not reach the next object's serial.
    /// </summary>
    public static int GisSerialSkip()
    {
      int result ;
      lock ( typeof( __Global ) ) {
        serialCounter += 1000 ;
        if ( serialCounter > 2147482647 - 1000 )
          serialCounter = 1000 ;
        result = serialCounter ;
      }
      return result ;
    }

    /// <summary>
    /// Order of UtilityPolygonize.sortInput: by X, then by Y, both rising, so equal points lie
    /// next to each other and points of one X stand together.
    /// </summary>
    internal static int custom_sort( global::Internal.Node _a, global::Internal.Node _b )
    {
      int result = _a.point.X.CompareTo( _b.point.X ) ;
      if ( result == 0 )
        result = _a.point.Y.CompareTo( _b.point.Y ) ;
      return result ;
    }

    /// <summary>
    /// True when both texts are equal, character by character (case counts).
    /// </summary>
    internal static bool StringEqual( string _a, string _b )
    {
      return string.Equals( _a ?? "", _b ?? "", System.StringComparison.Ordinal ) ;
    }

    /// <summary>
    /// The character as a text of length one.
    /// </summary>
    internal static string CharToStr( char _c )
    {
      return new string( _c, 1 ) ;
    }

    /// <summary>
    /// The text _value written _count times in a row ("" for a count below one).
    /// </summary>
    internal static string StrRepeat( string _value, int _count )
    {
      var sb = new System.Text.StringBuilder() ;
      for ( var i = 0; i < _count; i++ )
        sb.Append( _value ) ;
      return sb.ToString() ;
    }

    /// <summary>
    /// True when the text _text begins with _start (case counts); the PLY header reader
    /// (PLY_Internal) tells its keyword lines apart with it.
    /// </summary>
    internal static bool Ggv( string _text, string _start )
    {
      return ( _text ?? "" ).StartsWith( _start ?? "", System.StringComparison.Ordinal ) ;
    }

    /// <summary>
    /// Colour of a value between two colours, each of alpha, red, green and blue taken on the
    /// straight line between its start and end value (the RGB zones of the altitude and legend
    /// generators). The value is held within the range; an empty range gives the start colour.
    /// For example, from black to white over 0..10, the value 5 gives mid grey (128, 128, 128).
    /// </summary>
    public static DRAROVEL_Color GradientColorARGB(
      DRAROVEL_Color _startColor,
      DRAROVEL_Color _endColor,
      double _minValue,
      double _maxValue,
      double _value
    )
    {
      double t = 0 ;
      if ( _maxValue != _minValue )
        t = ( _value - _minValue ) / ( _maxValue - _minValue ) ;
      if ( t < 0 )
        t = 0 ;
      else if ( t > 1 )
        t = 1 ;
      return DRAROVEL_Color.FromARGB(
        (byte)System.Math.Round( _startColor.A + ( _endColor.A - _startColor.A ) * t ),
        (byte)System.Math.Round( _startColor.R + ( _endColor.R - _startColor.R ) * t ),
        (byte)System.Math.Round( _startColor.G + ( _endColor.G - _startColor.G ) * t ),
        (byte)System.Math.Round( _startColor.B + ( _endColor.B - _startColor.B ) * t )
      ) ;
    }
  }
}
