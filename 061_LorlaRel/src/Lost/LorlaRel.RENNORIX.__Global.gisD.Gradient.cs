namespace LorlaRel.RENNORIX
{
  public static partial class __Global
  {
    /// <summary>
    /// Share of the way from _minValue to _maxValue at which _value stands, 0 to 1: straight
    /// (_base 1) or exponential with base _base. An empty range gives 0.
    /// </summary>
    internal static double gradientFactor( double _minValue, double _maxValue, double _value, double _base )
    {
      double t ;
      if ( _maxValue == _minValue )
        return 0 ;
      if ( ( _base == 1 ) || ( _base <= 0 ) )
        t = ( _value - _minValue ) / ( _maxValue - _minValue ) ;
      else
        t = ( System.Math.Pow( _base, _value - _minValue ) - 1 ) /
            ( System.Math.Pow( _base, _maxValue - _minValue ) - 1 ) ;
      if ( t < 0 ) t = 0 ;
      if ( t > 1 ) t = 1 ;
      return t ;
    }

    /// <summary>
    /// GradientColor in RGB: alpha, red, green and blue each taken between the start and end
    /// colour at the share gradientFactor gives.
    /// </summary>
    internal static DRAROVEL_Color GradientColorSimple(
      DRAROVEL_Color _startColor, DRAROVEL_Color _endColor,
      double _minValue, double _maxValue, double _value, double _base )
    {
      double t = gradientFactor( _minValue, _maxValue, _value, _base ) ;
      return DRAROVEL_Color.FromARGB(
        (byte)System.Math.Round( _startColor.A + ( _endColor.A - _startColor.A ) * t ),
        (byte)System.Math.Round( _startColor.R + ( _endColor.R - _startColor.R ) * t ),
        (byte)System.Math.Round( _startColor.G + ( _endColor.G - _startColor.G ) * t ),
        (byte)System.Math.Round( _startColor.B + ( _endColor.B - _startColor.B ) * t ) ) ;
    }

    /// <summary>
    /// GradientColor in HSL (_hcl false) or HCL (_hcl true): the hue turns the shorter way round
    /// the circle, the other parts and alpha run straight, at the share gradientFactor gives.
    /// </summary>
    internal static DRAROVEL_Color GradientColorPolar(
      DRAROVEL_Color _startColor, DRAROVEL_Color _endColor,
      double _minValue, double _maxValue, double _value, double _base, bool _hcl )
    {
      double a1 = 0, h1 = 0, s1 = 0, l1 = 0 ;
      double a2 = 0, h2 = 0, s2 = 0, l2 = 0 ;
      double t, dh, h ;

      t = gradientFactor( _minValue, _maxValue, _value, _base ) ;
      if ( _hcl ) {
        _startColor.ToAHCL( ref a1, ref h1, ref s1, ref l1 ) ;
        _endColor.ToAHCL( ref a2, ref h2, ref s2, ref l2 ) ;
      }
      else {
        _startColor.ToAHSL( ref a1, ref h1, ref s1, ref l1 ) ;
        _endColor.ToAHSL( ref a2, ref h2, ref s2, ref l2 ) ;
      }

      dh = h2 - h1 ;
      if ( dh > 0.5 ) dh -= 1 ;
      else if ( dh < -0.5 ) dh += 1 ;
      h = h1 + dh * t ;
      if ( h < 0 ) h += 1 ;
      else if ( h >= 1 ) h -= 1 ;

      if ( _hcl )
        return DRAROVEL_Color.FromAHCL( a1 + ( a2 - a1 ) * t, h, s1 + ( s2 - s1 ) * t, l1 + ( l2 - l1 ) * t ) ;
      else
        return DRAROVEL_Color.FromAHSL( (float)( a1 + ( a2 - a1 ) * t ), (float)h,
                                        (float)( s1 + ( s2 - s1 ) * t ), (float)( l1 + ( l2 - l1 ) * t ) ) ;
    }
  }
}
