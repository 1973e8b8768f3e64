/*
 * Defines the ARCCOSH expression function, which reads one argument. NaN input returns NaN without
 * calling the runtime ArcCosh helper, and any exception that helper throws is also turned into
 * NaN.
 */
using System;

#pragma warning disable 1591

namespace Internal {
 /// <summary>
 /// ARCCOSH function.
 /// </summary>
 internal class ArcCoshFunction : DRAROVEL_ExpressionFunctionInt {
   public ArcCoshFunction()
     : base()   {
     UnitInitialization.Initialize();
     FunctionName = "ARCCOSH";
   }

   public override float Evaluate( DRAROVEL_ExpressionArgList a ) {
     float v = a.NextValue();
     if (LorlaRel.RTL.__Global.IsNan( v ))
       return float.NaN;
     else {
       try {
         return (float)LorlaRel.RTL.__Global.ArcCosh( v );
       }
       catch (Exception) {
         return float.NaN;
       }
     }
   }
 }
}
