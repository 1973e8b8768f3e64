/*
 * Evaluates SEC on one popped value: a NaN input returns NaN at once, and any exception thrown by
 * __Global.Sec is caught and returned as NaN.
 */
namespace LorlaRel.RENNORIX {
    using System;
    internal class T_raFunctionSec : LorlaRel.RENNORIX.T_raFunction
    {
        public T_raFunctionSec() {
            FSymbol = "SEC";
        }

        public override float Evaluate(LorlaRel.RENNORIX.T_raParser _parser) {
            var _opr = _parser.Pop();
            if( RTL.__Global.IsNan( _opr ) ) return Single.NaN ;
            try {
                return (Single)RTL.__Global.Sec( _opr );
            }
            catch ( Exception ) {
                return Single.NaN;
            }
        }
    }
}
