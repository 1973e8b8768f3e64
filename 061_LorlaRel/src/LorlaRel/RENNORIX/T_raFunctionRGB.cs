/*
 * Evaluates RGB: three parser values are rounded, cast to bytes and passed to FromRGB, and the
 * color's ToARGB value comes back as a float, or NaN if any input is NaN.
 */
namespace LorlaRel.RENNORIX {
    using System;
    using LorlaRel.RTL;
    internal class T_raFunctionRGB : LorlaRel.RENNORIX.T_raFunction
    {
        public T_raFunctionRGB() {
            FSymbol = "RGB";
        }

        public override float Evaluate(LorlaRel.RENNORIX.T_raParser _parser) {
            byte a0, a1, a2;
            float _opr, _opr2, _opr3;
            // The last argument is popped first, so _opr holds the first argument passed to
            // FromRGB.
            _opr3 = _parser.Pop() ;
            _opr2 = _parser.Pop() ;
            _opr = _parser.Pop() ;
            if( RTL.__Global.IsNan( _opr ) || RTL.__Global.IsNan( _opr2 ) || RTL.__Global.IsNan( _opr3 ) ) return Single.NaN ;
            a0 = (byte)LorlaRel.RTL.__Global.RoundS( _opr ) ;
            a1 = (byte)LorlaRel.RTL.__Global.RoundS( _opr2 ) ;
            a2 = (byte)LorlaRel.RTL.__Global.RoundS( _opr3 ) ;
            return (Single)(1.0 * (int)LorlaRel.RENNORIX.DRAROVEL_Color.FromRGB(a0,a1,a2).ToARGB() );
        }
    }
}
