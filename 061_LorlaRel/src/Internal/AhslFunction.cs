/*
 * Defines the AHSL expression function, which reads four numeric arguments and returns a color as
 * its packed ARGB integer carried in a float. A NaN in any argument gives NaN.
 */
#pragma warning disable 1591

namespace Internal {
  /// <summary>
  /// AHSL function.
  /// </summary>
  internal class AhslFunction : DRAROVEL_ExpressionFunctionInt {
    public AhslFunction()
      : base()   {
      UnitInitialization.Initialize();
      FunctionName = "AHSL";
    }

    public override float Evaluate( DRAROVEL_ExpressionArgList a ) {
      float fv;
      float line_k;
      float por;
      fv = a.NextValue();
      line_k = a.NextValue();
      por = a.NextValue();
      float aa = a.NextValue();

      if( LorlaRel.RTL.__Global.IsNan(aa) || LorlaRel.RTL.__Global.IsNan(line_k) || LorlaRel.RTL.__Global.IsNan(por) ||
        LorlaRel.RTL.__Global.IsNan(fv) )
        return float.NaN;

      // FromAHSL gets the values in the reverse of the order they were read: the fourth value read
      // comes first and the first value read comes last.
      float clr = (float)( (int)LorlaRel.RENNORIX.DRAROVEL_Color.FromAHSL( aa, por, line_k, fv ).ToARGB() * 1.0 );
      return clr;
    }
  }
}
