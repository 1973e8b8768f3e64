/*
 * Evaluates ARCSECH on one popped value: a NaN input short-circuits to NaN, and any exception
 * thrown by __Global.ArcSech is caught and turned into NaN.
 */
namespace LorlaRel.RENNORIX {
    using System;
    internal class T_raFunctionArcSech : LorlaRel.RENNORIX.T_raFunction
    {
        public T_raFunctionArcSech() {
            FSymbol = "ARCSECH";
        }

        public override float Evaluate(LorlaRel.RENNORIX.T_raParser _parser) {
            var _opr = _parser.Pop();
            if( RTL.__Global.IsNan( _opr ) ) return Single.NaN ;
            try {
                return (Single)RTL.__Global.ArcSech( _opr );
            }
            catch ( Exception ) {
                return Single.NaN;
            }
        }
    }
}
