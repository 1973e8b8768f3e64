/*
 * Evaluates ARCCOT on one popped value and returns NaN for a NaN input; with no try block, an
 * exception from __Global.ArcCot reaches the caller.
 */
namespace LorlaRel.RENNORIX {
    using System;
    internal class T_raFunctionArcCot : LorlaRel.RENNORIX.T_raFunction
    {
        public T_raFunctionArcCot() {
            FSymbol = "ARCCOT";
        }

        public override float Evaluate(LorlaRel.RENNORIX.T_raParser _parser) {
            var _opr = _parser.Pop();
            if( RTL.__Global.IsNan( _opr ) ) return Single.NaN ;
            return (Single)RTL.__Global.ArcCot( _opr );
        }
    }
}
