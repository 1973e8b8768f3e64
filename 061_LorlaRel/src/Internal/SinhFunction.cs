/*
 * Defines the SINH expression function, which reads one argument. NaN input returns NaN without
 * calling the runtime Sinh helper, and any exception that helper throws is also turned into NaN.
 */
using System;

#pragma warning disable 1591

namespace Internal {
 /// <summary>
 /// SINH function.
 /// </summary>
 internal class SinhFunction : DRAROVEL_ExpressionFunctionInt {
   public SinhFunction()
     : base()   {
     UnitInitialization.Initialize();
     FunctionName = "SINH";
   }

   public override float Evaluate( DRAROVEL_ExpressionArgList a ) {
     float v = a.NextValue();
     if (LorlaRel.RTL.__Global.IsNan( v ))
       return float.NaN;
     else {
       try {
         return (float)LorlaRel.RTL.__Global.Sinh( v );
       }
       catch (Exception) {
         return float.NaN;
       }
     }
   }
 }
}
