/*
 * Evaluates ARCTAN2 on two popped values: the second argument comes off first, so _opr holds the
 * first; NaN in either returns NaN, and no exception is caught.
 */
namespace LorlaRel.RENNORIX {
    using System;
    internal class T_raFunctionArcTan2 : LorlaRel.RENNORIX.T_raFunction
    {
        public T_raFunctionArcTan2() {
            FSymbol = "ARCTAN2";
        }

        public override float Evaluate(LorlaRel.RENNORIX.T_raParser _parser) {
            float _opr, _opr2;
            _opr2 = _parser.Pop() ;
            _opr = _parser.Pop() ;
            if( RTL.__Global.IsNan( _opr ) || RTL.__Global.IsNan( _opr2 ) ) return Single.NaN ;
            return (Single)RTL.__Global.ArcTan2( _opr, _opr2 );
        }
    }
}
