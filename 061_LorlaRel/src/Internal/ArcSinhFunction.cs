/*
 * Defines the ARCSINH expression function, which reads one argument. NaN input returns NaN without
 * calling the runtime ArcSinh helper, and any exception that helper throws is also turned into
 * NaN.
 */
using System;

#pragma warning disable 1591

namespace Internal {
 /// <summary>
 /// ARCSINH function.
 /// </summary>
 internal class ArcSinhFunction : DRAROVEL_ExpressionFunctionInt {
   public ArcSinhFunction()
     : base()   {
     UnitInitialization.Initialize();
     FunctionName = "ARCSINH";
   }

   public override float Evaluate( DRAROVEL_ExpressionArgList a ) {
     float val = a.NextValue();
     if (LorlaRel.RTL.__Global.IsNan( val ))
       return float.NaN;
     else {
       try {
         return (float)LorlaRel.RTL.__Global.ArcSinh( val );
       }
       catch (Exception) {
         return float.NaN;
       }
     }
   }
 }
}
