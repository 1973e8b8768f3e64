/*
 * Defines the ARCTANH expression function, which reads one argument. NaN input returns NaN without
 * calling the runtime ArcTanh helper, and any exception that helper throws is also turned into
 * NaN.
 */
using System;

#pragma warning disable 1591

namespace Internal {
 /// <summary>
 /// ARCTANH function.
 /// </summary>
 internal class ArcTanhFunction : DRAROVEL_ExpressionFunctionInt {
   public ArcTanhFunction()
     : base()   {
     UnitInitialization.Initialize();
     FunctionName = "ARCTANH";
   }

   public override float Evaluate( DRAROVEL_ExpressionArgList a ) {
     float v = a.NextValue();
     if (LorlaRel.RTL.__Global.IsNan( v ))
       return float.NaN;
     else {
       try {
         return (float)LorlaRel.RTL.__Global.ArcTanh( v );
       }
       catch (Exception) {
         return float.NaN;
       }
     }
   }
 }
}
