/*
 * Evaluates AHSL: four parser values go through FromAHSL, and the color's ToARGB result comes back
 * as a float, or NaN if any input is NaN.
 */
namespace LorlaRel.RENNORIX {
    using System;
    using LorlaRel.RTL;
    internal class T_raFunctionAHSL : LorlaRel.RENNORIX.T_raFunction
    {
        public T_raFunctionAHSL() {
            FSymbol = "AHSL";
        }

        public override float Evaluate(LorlaRel.RENNORIX.T_raParser _parser) {
            float _opr, _opr2, _opr3, _opr4;
            // The last argument is popped first, so _opr ends up holding the first one.
            _opr4 = _parser.Pop() ;
            _opr3 = _parser.Pop() ;
            _opr2 = _parser.Pop() ;
            _opr = _parser.Pop() ;
            if( RTL.__Global.IsNan( _opr ) || RTL.__Global.IsNan( _opr2 ) || RTL.__Global.IsNan( _opr3 ) || RTL.__Global.IsNan( _opr4 ) ) return Single.NaN ;
            return (Single)(1.0 * (int)LorlaRel.RENNORIX.DRAROVEL_Color.FromAHSL(_opr,_opr2,_opr3,_opr4).ToARGB() );
        }
    }
}
