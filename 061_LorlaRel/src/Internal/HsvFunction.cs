/*
 * Defines the HSV expression function, which reads three numeric arguments and returns a color as
 * its packed ARGB integer carried in a float. A NaN in any argument gives NaN.
 */
#pragma warning disable 1591

namespace Internal {
  /// <summary>
  /// HSV function.
  /// </summary>
  internal class HsvFunction : DRAROVEL_ExpressionFunctionInt {
    public HsvFunction()
      : base()   {
      UnitInitialization.Initialize();
      FunctionName = "HSV";
    }

    public override float Evaluate( DRAROVEL_ExpressionArgList a ) {
      float fv;
      float line_k;
      fv = a.NextValue();
      line_k = a.NextValue();
      float aa = a.NextValue();

      if( LorlaRel.RTL.__Global.IsNan(aa) || LorlaRel.RTL.__Global.IsNan(line_k) || LorlaRel.RTL.__Global.IsNan(fv) )
        return float.NaN;

      // FromHSV gets the values in the reverse of the order they were read: the third value read
      // comes first and the first value read comes last.
      float clr = (float)( (int)LorlaRel.RENNORIX.DRAROVEL_Color.FromHSV( aa, line_k, fv ).ToARGB() * 1.0 );
      return clr;
    }
  }
}
