/*
 * Evaluates ARCCOTH on one popped value: a NaN input short-circuits to NaN, and any exception
 * thrown by __Global.ArcCoth is caught and returned as NaN.
 */
namespace LorlaRel.RENNORIX {
    using System;
    internal class T_raFunctionArcCoth : LorlaRel.RENNORIX.T_raFunction
    {
        public T_raFunctionArcCoth() {
            FSymbol = "ARCCOTH";
        }

        public override float Evaluate(LorlaRel.RENNORIX.T_raParser _parser) {
            var _opr = _parser.Pop();
            if( RTL.__Global.IsNan( _opr ) ) return Single.NaN ;
            try {
                return (Single)RTL.__Global.ArcCoth( _opr );
            }
            catch ( Exception ) {
                return Single.NaN;
            }
        }
    }
}
