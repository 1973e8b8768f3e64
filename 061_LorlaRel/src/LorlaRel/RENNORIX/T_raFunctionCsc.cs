/*
 * Evaluates CSC on one popped value: a NaN input returns NaN at once, and any exception thrown by
 * __Global.Csc is caught and reported as NaN.
 */
namespace LorlaRel.RENNORIX {
    using System;
    internal class T_raFunctionCsc : LorlaRel.RENNORIX.T_raFunction
    {
        public T_raFunctionCsc() {
            FSymbol = "CSC";
        }

        public override float Evaluate(LorlaRel.RENNORIX.T_raParser _parser) {
            var _opr = _parser.Pop();
            if( RTL.__Global.IsNan( _opr ) ) return Single.NaN ;
            try {
                return (Single)RTL.__Global.Csc( _opr );
            }
            catch ( Exception ) {
                return Single.NaN;
            }
        }
    }
}
