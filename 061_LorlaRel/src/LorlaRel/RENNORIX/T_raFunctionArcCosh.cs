/*
 * Evaluates ARCCOSH on one popped value: a NaN input returns NaN immediately, and any exception
 * thrown by __Global.ArcCosh is caught and turned into NaN.
 */
namespace LorlaRel.RENNORIX {
    using System;
    internal class T_raFunctionArcCosh : LorlaRel.RENNORIX.T_raFunction
    {
        public T_raFunctionArcCosh() {
            FSymbol = "ARCCOSH";
        }

        public override float Evaluate(LorlaRel.RENNORIX.T_raParser _parser) {
            var _opr = _parser.Pop();
            if( RTL.__Global.IsNan( _opr ) ) return Single.NaN ;
            try {
                return (Single)RTL.__Global.ArcCosh( _opr );
            }
            catch ( Exception ) {
                return Single.NaN;
            }
        }
    }
}
