/*
 * Evaluates ARCCSC on one popped value: a NaN input returns NaN at once, and any exception thrown
 * by __Global.ArcCsc is caught and reported as NaN.
 */
namespace LorlaRel.RENNORIX {
    using System;
    internal class T_raFunctionArcCsc : LorlaRel.RENNORIX.T_raFunction
    {
        public T_raFunctionArcCsc() {
            FSymbol = "ARCCSC";
        }

        public override float Evaluate(LorlaRel.RENNORIX.T_raParser _parser) {
            var _opr = _parser.Pop();
            if( RTL.__Global.IsNan( _opr ) ) return Single.NaN ;
            try {
                return (Single)RTL.__Global.ArcCsc( _opr );
            }
            catch ( Exception ) {
                return Single.NaN;
            }
        }
    }
}
