/*
 * Defines the RGB expression function, which reads three numeric arguments, rounds each one to a
 * byte channel and returns the color as its packed ARGB integer carried in a float. A NaN in any
 * argument gives NaN.
 */
using System;

#pragma warning disable 1591

namespace Internal {
  /// <summary>
  /// RGB function.
  /// </summary>
  internal class RgbFunction : DRAROVEL_ExpressionFunctionInt {
    public RgbFunction()
      : base()   {
      UnitInitialization.Initialize();
      FunctionName = "RGB";
    }

    public override float Evaluate( DRAROVEL_ExpressionArgList a ) {
      float fv;
      float g;
      float b = a.NextValue();
      g = a.NextValue();
      fv = a.NextValue();

      if( LorlaRel.RTL.__Global.IsNan(fv) || LorlaRel.RTL.__Global.IsNan(g) || LorlaRel.RTL.__Global.IsNan(b) )
        return float.NaN;

      // The third value read becomes red and the first value read becomes blue. Each value is
      // rounded with RoundS before the byte cast, so 127.6 becomes 128.
      Byte R = (byte)LorlaRel.RTL.__Global.RoundS( fv );
      Byte G = (byte)LorlaRel.RTL.__Global.RoundS( g );
      Byte B = (byte)LorlaRel.RTL.__Global.RoundS( b );
      float clr = (float)( (int)LorlaRel.RENNORIX.DRAROVEL_Color.FromRGB( R, G, B ).ToARGB() * 1.0 );
      return clr;
    }
  }
}
