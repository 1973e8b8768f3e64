/*
 * Defines the COSH expression function, which reads one argument. NaN input returns NaN without
 * calling the runtime Cosh helper, and any exception that helper throws is also turned into NaN.
 */
using System;

#pragma warning disable 1591

namespace Internal {
 /// <summary>
 /// COSH function.
 /// </summary>
 internal class CoshFunction : DRAROVEL_ExpressionFunctionInt {
   public CoshFunction()
     : base()   {
     UnitInitialization.Initialize();
     FunctionName = "COSH";
   }

   public override float Evaluate( DRAROVEL_ExpressionArgList a ) {
     float v = a.NextValue();
     if (LorlaRel.RTL.__Global.IsNan( v ))
       return float.NaN;
     else {
       try {
         return (float)LorlaRel.RTL.__Global.Cosh( v );
       }
       catch (Exception) {
         return float.NaN;
       }
     }
   }
 }
}
