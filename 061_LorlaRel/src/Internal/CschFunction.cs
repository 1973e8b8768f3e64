/*
 * Defines the CSCH expression function, which reads one argument. NaN input returns NaN without
 * calling the runtime Csch helper, and any exception that helper throws is also turned into NaN.
 */
using System;

#pragma warning disable 1591

namespace Internal {
 /// <summary>
 /// CSCH function.
 /// </summary>
 internal class CschFunction : DRAROVEL_ExpressionFunctionInt {
   public CschFunction()
     : base()   {
     UnitInitialization.Initialize();
     FunctionName = "CSCH";
   }

   public override float Evaluate( DRAROVEL_ExpressionArgList a ) {
     float val = a.NextValue();
     if (LorlaRel.RTL.__Global.IsNan( val ))
       return float.NaN;
     else {
       try {
         return (float)LorlaRel.RTL.__Global.Csch( val );
       }
       catch (Exception) {
         return float.NaN;
       }
     }
   }
 }
}
