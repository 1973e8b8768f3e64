/*
 * Evaluates ARCTAN on one popped value and returns NaN for a NaN input; with no try block, an
 * exception from __Global.ArcTan reaches the caller.
 */
namespace LorlaRel.RENNORIX {
    using System;
    internal class T_raFunctionArcTan : LorlaRel.RENNORIX.T_raFunction
    {
        public T_raFunctionArcTan() {
            FSymbol = "ARCTAN";
        }

        public override float Evaluate(LorlaRel.RENNORIX.T_raParser _parser) {
            var _opr = _parser.Pop();
            if( RTL.__Global.IsNan( _opr ) ) return Single.NaN ;
            return (Single)RTL.__Global.ArcTan( _opr );
        }
    }
}
