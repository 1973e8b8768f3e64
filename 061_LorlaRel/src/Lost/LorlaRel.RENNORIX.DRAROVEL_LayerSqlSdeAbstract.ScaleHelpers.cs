using System;

using Rtl = LorlaRel.RTL;

namespace LorlaRel.RENNORIX
{
    /// <summary>
    ///   Scale helpers of the SDE layer used by prepareInternalCS (DRAROVEL_Layers.pas.cs); they
    ///   work as the DB2 layer's calcScaleXY and calcScale do.
    /// </summary>
    public abstract partial class DRAROVEL_LayerSqlSdeAbstract
    {
        /// <summary>
        ///   Scale for XY: the largest power of ten that keeps the larger of the two coordinates,
        ///   less its false origin, within 2^53 when scaled.
        /// </summary>
        internal double iqYc(
            double a,
            double b
        )
        {
            if ( a > b )
                return QqY1( a, falseX ) ;
            else
                return QqY1( b, falseY ) ;
        }

        /// <summary>
        ///   Scale for a value with the false origin b: starts from the count of decimals of a
        ///   and lowers the power of ten while (a - b) scaled passes 2^53.
        /// </summary>
        internal double QqY1(
            double a,
            double b
        )
        {
            double s = 0 ;
            string txt = Rtl.__Global.FloatToStr( a ) ;
            int len = ( txt != null ) ? txt.Length : 0 ;
            int j = len - 1 ;
            while ( ( j >= 1 ) && ( txt[j] == '0' ) )
                j-- ;
            string trimmed = ( ( len == 0 ) || ( j <= 0 ) ) ? "" :
                             ( j >= len ) ? txt : Rtl.__Global.Copy( txt, 1, j ) ;
            int i = trimmed.Length - Rtl.__Global.Pos( new String( '.', 1 ), txt ) ;

            while ( true )
            {
                try
                {
                    s = Rtl.__Global.Power( 10, i ) ;
                    if ( Rtl.__Global.RoundS( ( a - b ) * s ) > Rtl.__Global.Power( 2, 53 ) )
                        i-- ;
                    else
                        break ;
                }
                catch ( Exception )
                {
                    i-- ;
                    s = Rtl.__Global.Power( 10, i ) ;
                    if ( i == 0 )
                        break ;
                }
            }

            return s ;
        }
    }
}
