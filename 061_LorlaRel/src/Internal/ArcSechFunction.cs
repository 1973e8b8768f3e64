/*
 * Defines the ARCSECH expression function, which reads one argument. NaN input returns NaN without
 * calling the runtime ArcSech helper, and any exception that helper throws is also turned into
 * NaN.
 */
using System;

#pragma warning disable 1591

namespace Internal {
 /// <summary>
 /// ARCSECH function.
 /// </summary>
 internal class ArcSechFunction : DRAROVEL_ExpressionFunctionInt {
   public ArcSechFunction()
     : base()   {
     UnitInitialization.Initialize();
     FunctionName = "ARCSECH";
   }

   public override float Evaluate( DRAROVEL_ExpressionArgList a ) {
     float v = a.NextValue();
     if (LorlaRel.RTL.__Global.IsNan( v ))
       return float.NaN;
     else {
       try {
         return (float)LorlaRel.RTL.__Global.ArcSech( (float)v );
       }
       catch (Exception) {
         return float.NaN;
       }
     }
   }
 }
}
