/*
 * Defines the ARCCSCH expression function, which reads one argument and widens it to double for
 * the runtime ArcCsch helper. NaN input returns NaN, and any exception from the helper is also
 * turned into NaN.
 */
using System;

#pragma warning disable 1591

namespace Internal {
 /// <summary>
 /// ARCCSCH function.
 /// </summary>
 internal class ArcCschFunction : DRAROVEL_ExpressionFunctionInt {
   public ArcCschFunction()
     : base()   {
     UnitInitialization.Initialize();
     FunctionName = "ARCCSCH";
   }

   public override float Evaluate( DRAROVEL_ExpressionArgList a ) {
     float v = a.NextValue();
     if (LorlaRel.RTL.__Global.IsNan( v ))
       return float.NaN;
     else {
       try {
         return (float)LorlaRel.RTL.__Global.ArcCsch( (double)v );
       }
       catch (Exception) {
         return float.NaN;
       }
     }
   }
 }
}
