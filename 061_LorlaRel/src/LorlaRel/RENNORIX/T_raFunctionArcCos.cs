/*
 * Evaluates ARCCOS on one popped value: a NaN input returns NaN at once, and any exception thrown
 * by __Global.ArcCos is caught and also returned as NaN.
 */
namespace LorlaRel.RENNORIX {
    using System;
    internal class T_raFunctionArcCos : LorlaRel.RENNORIX.T_raFunction
    {
        public T_raFunctionArcCos() {
            FSymbol = "ARCCOS";
        }

        public override float Evaluate(LorlaRel.RENNORIX.T_raParser _parser) {
            var _opr = _parser.Pop();
            if( RTL.__Global.IsNan( _opr ) ) return Single.NaN ;
            try {
                return (Single)RTL.__Global.ArcCos( _opr );
            }
            catch ( Exception ) {
                return Single.NaN;
            }
        }
    }
}
