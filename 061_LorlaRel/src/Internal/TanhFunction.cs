/*
 * Defines the TANH expression function, which reads one argument. NaN input returns NaN without
 * calling the runtime Tanh helper, and any exception that helper throws is also turned into NaN.
 */
using System;

#pragma warning disable 1591

namespace Internal {
 /// <summary>
 /// TANH function.
 /// </summary>
 internal class TanhFunction : DRAROVEL_ExpressionFunctionInt {
   public TanhFunction()
     : base()   {
     UnitInitialization.Initialize();
     FunctionName = "TANH";
   }

   public override float Evaluate( DRAROVEL_ExpressionArgList a ) {
     float v = a.NextValue();
     if (LorlaRel.RTL.__Global.IsNan( v ))
       return float.NaN;
     else {
       try {
         return (float)LorlaRel.RTL.__Global.Tanh( v );
       }
       catch (Exception) {
         return float.NaN;
       }
     }
   }
 }
}
