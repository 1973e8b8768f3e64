/*
 * Defines the ARCCOTH expression function, which reads one argument. NaN input returns NaN without
 * calling the runtime ArcCoth helper, and any exception that helper throws is also turned into
 * NaN.
 */
using System;

#pragma warning disable 1591

namespace Internal {
 /// <summary>
 /// ARCCOTH function.
 /// </summary>
 internal class ArcCothFunction : DRAROVEL_ExpressionFunctionInt {
   public ArcCothFunction()
     : base()   {
     UnitInitialization.Initialize();
     FunctionName = "ARCCOTH";
   }

   public override float Evaluate( DRAROVEL_ExpressionArgList a ) {
     float v = a.NextValue();
     if (LorlaRel.RTL.__Global.IsNan( v ))
       return float.NaN;
     else {
       try {
         return (float)LorlaRel.RTL.__Global.ArcCoth( (float)v );
       }
       catch (Exception) {
         return float.NaN;
       }
     }
   }
 }
}
