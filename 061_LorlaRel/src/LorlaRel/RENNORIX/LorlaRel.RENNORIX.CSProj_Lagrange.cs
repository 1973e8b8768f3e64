using System ;
#if CLR2
using Microsoft.Win32 ;
#endif

using global::LorlaRel.RTL ;
using global::LorlaRel ;
using static global::LorlaRel.RTL.__Global ;
#pragma warning disable 1591

namespace LorlaRel.RENNORIX
{
    /// <summary>
    ///   Lagrange projection.
    /// </summary>
    public class DRAROVEL_CSProjLagrange : DRAROVEL_CSProjAbstract
    {
        internal double        M5Hp        ;
        internal double        d5HV        ;
        internal double        M5Hq        ;


        override protected internal void datumChanged()
        {
            base.datumChanged() ;

            M5Hp = FParameters.Custom1 ;
            if( M5Hp <= 0.0 ) {
                FError = 101 ;
                FIsValid = false ;
                return ;
            }
            M5Hp = 1.0 / M5Hp ;
            d5HV = 0.5 * M5Hp ;
            double temp = 0.5 ;
            temp = Sin( temp ) ;
            if( Abs( Abs( temp ) - 1.0 ) < 1e-10 ) {
                FError = 101 ;
                FIsValid = false ;
                return ;
            }
            M5Hq = Power( ( 1.0 - temp ) / ( 1.0 + temp ), d5HV ) ;
        }

        /// <summary>
        ///   Constructor.
        /// </summary>
        /// <param name="_epsg">
        ///   EPSG code
        /// </param>
        /// <param name="_wkt">
        ///   WKT projection string
        /// </param>
        public DRAROVEL_CSProjLagrange   ( int    _epsg ,
                                                   String _wkt
                                                 )
            : base( _epsg,_wkt )
        {
            FSubtype           = DRAROVEL_CSProjType.Miscellaneous  ;
            FParametersSet     = DRAROVEL_CSProjParameterReq.CentralParam  +
                                 DRAROVEL_CSProjParameterReq.CustomOne     +
                                 DRAROVEL_CSProjParameterReq.EasNoOrt      +
                                 DRAROVEL_CSProjParameterReq.FalseEastNort   ;
            FIsPureCylindrical = false          ;
            FIsRevertible      = false          ;

            FIsEllipsoid       = false          ;
            FIsSpheroid        = true           ;
            FDescription       = ""             ;

            FParameters.Custom1Name = String.Empty + 'W' ;
            FParameters.Custom1 = 1.4 ;
            datumChanged() ;
        }

        override public DRAROVEL_CSProjAbstract CreateCopy()
        {
            var obj = new DRAROVEL_CSProjLagrange( EPSG,WKT ) ;
            return obj ;
        }

        override public void Project3D_Ref( ref DRAROVEL_Point3D _coords )
        {
            double x = 0.0, y = 0.0 ;

            double cosClam, t ;
            double XC, YC ;

            projectPre( _coords, ref x, ref y ) ;
            if( !FIsValid ) {
                projectPost( ref _coords, 1.7e+308, 1.7e+308 ) ;
                return ;
            }

            if( Abs( Abs( y ) - LorlaRel.RTL.__Global.HALFPI ) < 1e-10 )
            {
                YC = 0.0 ;
                if( y < 0.0 )
                    XC = -2.0 ;
                else
                    XC = 2.0 ;
            }
            else
            {
                y = Sin( y );
                t = M5Hq * Power( ( 1.0 + y ) / ( 1.0 - y ), d5HV );
                x *= M5Hp ;
                cosClam = 0.5 * ( t + 1.0 / t ) + Cos( x );
                if( cosClam < 1e-10 )
                {
                    FError = 100 ;
                    projectPost( ref _coords, 1.7e+308, 1.7e+308 ) ;
                    return ;
                }
                YC = 2.0 * Math.Sin( x ) / cosClam ;
                XC = ( t - 1.0 / t ) / cosClam ;
            }
            projectPost( ref _coords, YC, XC ) ;
        }

        override public DRAROVEL_CSProjAbstract.MetaClass GetMetaClass()
        {
            return MetaClass.Instance ;
        }

        /// <summary>
        ///   Metaclass.
        /// </summary>
        public new class MetaClass : DRAROVEL_CSProjAbstract.MetaClass
        {
            /// <summary>
            ///   Get the MetaClass instance.
            /// </summary>
            public readonly static MetaClass Instance = new MetaClass() ;

            /// <summary>
            ///   Constructor.
            /// </summary>
            protected internal MetaClass() : base()
            {
            }

            /// <inheritdoc/>
            public override Type ActualType()
            {
                return typeof( DRAROVEL_CSProjLagrange ) ;
            }

            /// <inheritdoc/>
            public override object @new( int _epsg, String _wkt )
            {
                return new DRAROVEL_CSProjLagrange( _epsg, _wkt ) ;
            }
        }
    }
}
//==================================== END =====================================
