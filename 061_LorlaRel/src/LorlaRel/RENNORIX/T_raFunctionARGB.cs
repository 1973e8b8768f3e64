/*
 * Evaluates ARGB: four parser values are rounded, cast to bytes and combined by FromARGB, and the
 * color's ToARGB value comes back as a float, or NaN if any input is NaN.
 */
namespace LorlaRel.RENNORIX {
    using System;
    using LorlaRel.RTL;
    internal class T_raFunctionARGB : LorlaRel.RENNORIX.T_raFunction
    {
        public T_raFunctionARGB() {
            FSymbol = "ARGB";
        }

        public override float Evaluate(LorlaRel.RENNORIX.T_raParser _parser) {
            byte a0, a1, a2, a3;
            float _opr, _opr2, _opr3, _opr4;
            // Arguments come off last first, so _opr holds the first and _opr4 the fourth.
            _opr4 = _parser.Pop() ;
            _opr3 = _parser.Pop() ;
            _opr2 = _parser.Pop() ;
            _opr = _parser.Pop() ;
            if( RTL.__Global.IsNan( _opr ) || RTL.__Global.IsNan( _opr2 ) || RTL.__Global.IsNan( _opr3 ) || RTL.__Global.IsNan( _opr4 ) ) return Single.NaN ;
            a0 = (byte)LorlaRel.RTL.__Global.RoundS( _opr ) ;
            a1 = (byte)LorlaRel.RTL.__Global.RoundS( _opr2 ) ;
            a2 = (byte)LorlaRel.RTL.__Global.RoundS( _opr3 ) ;
            a3 = (byte)LorlaRel.RTL.__Global.RoundS( _opr4 ) ;
            // The int result is widened to double and then narrowed to Single to fit the float
            // return type.
            return (Single)(1.0 * (int)LorlaRel.RENNORIX.DRAROVEL_Color.FromARGB(a0,a1,a2,a3).ToARGB() );
        }
    }
}
