/*
 * Defines the ARCSEC expression function, which reads one argument. NaN input returns NaN without
 * calling the runtime ArcSec helper, and any exception that helper throws is also turned into NaN.
 */
using System;

#pragma warning disable 1591

namespace Internal {
  /// <summary>
  /// ARCSEC function.
  /// </summary>
  internal class ArcSecFunction : DRAROVEL_ExpressionFunctionInt {
    public ArcSecFunction()
      : base()   {
      UnitInitialization.Initialize();
      FunctionName = "ARCSEC";
    }

    public override float Evaluate( DRAROVEL_ExpressionArgList a )
    {
      float v = a.NextValue();
      if (LorlaRel.RTL.__Global.IsNan( v ))
        return float.NaN;
      else {
        try {
          return (float)LorlaRel.RTL.__Global.ArcSec( (float)v );
        }
        catch (Exception) {
          return float.NaN;
        }
      }
    }
  }
}
