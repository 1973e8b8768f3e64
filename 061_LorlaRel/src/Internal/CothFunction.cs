/*
 * Defines the COTH expression function, which reads one argument. NaN input returns NaN without
 * calling the runtime Coth helper, and any exception that helper throws is also turned into NaN.
 */
using System;

#pragma warning disable 1591

namespace Internal {
 /// <summary>
 /// COTH function.
 /// </summary>
 internal class CothFunction : DRAROVEL_ExpressionFunctionInt {
   public CothFunction()
     : base()   {
     UnitInitialization.Initialize();
     FunctionName = "COTH";
   }

   public override float Evaluate( DRAROVEL_ExpressionArgList a ) {
     float v = a.NextValue();
     if (LorlaRel.RTL.__Global.IsNan( v ))
       return float.NaN;
     else {
       try {
         return (float)LorlaRel.RTL.__Global.Coth( v );
       }
       catch (Exception) {
         return float.NaN;
       }
     }
   }
 }
}
