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
    ///   Hatano projection.
    /// </summary>
    public class DRAROVEL_CSProjHatano : DRAROVEL_CSProjAbstract
    {
        override protected internal void datumChanged()
        {
            base.datumChanged() ;
            set_Validity( FParameters.CentralMeridian,
                            3.141418120664594,
                            0.0,
                            1.57062179386969625137 ) ;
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
        public DRAROVEL_CSProjHatano   ( int    _epsg ,
                                     String _wkt
                                   )
            : base( _epsg,_wkt )
        {
            FSubtype           = DRAROVEL_CSProjType.Pseudocylindrical ;
            FParametersSet     = DRAROVEL_CSProjParameterReq.CentralParam  +
                                 DRAROVEL_CSProjParameterReq.EasNo         +
                                 DRAROVEL_CSProjParameterReq.FalseEastNort   ;
            FIsPureCylindrical = false      ;
            FIsRevertible      = true       ;

            FIsEllipsoid       = false      ;
            FIsSpheroid        = true       ;
            FDescription       = "Asymmetrical Equal Area" ;
            datumChanged() ;
        }

        override public DRAROVEL_CSProjAbstract CreateCopy()
        {
            var obj = new DRAROVEL_CSProjHatano( EPSG,WKT ) ;
            return obj ;
        }

        override public void Project3D_Ref( ref DRAROVEL_Point3D _coords )
        {
            double  x, y, c, yy ;
            int     k ;

            double x0 = 0.0, y0 = 0.0 ;

            projectPre( _coords, ref x0, ref y0 ) ;
            if( !FIsValid ) {
                 projectPost( ref _coords, 1.7e+308, 1.7e+308 ) ;
                return ;
            }

            c = y0 < 0.0 ? 2.43763 : 2.67595 ;
            yy = Sin( y0 ) * c ;
            for( k = 20 ; k >= 0 ; --k )
            {
                y = y0 - ( y0 + Sin( y0 ) - yy ) / ( 1.0 + Cos( y0 ) ) ;
                y0 = y ;
                if( Abs( y ) < 1e-7 )
                    break ;
            }
            y0 *= 0.5;
            x = 0.85 * x0 * Cos( y0 ) ;

            c = y0 < 0.0 ? 1.93052 : 1.75859 ;
            y = Sin( y0 ) * c ;

            projectPost( ref _coords, x, y ) ;
        }

        override public void Unproject3D_Ref( ref DRAROVEL_Point3D _coords )
        {
            double x, y, c ;

            double x0 = 0.0, y0 = 0.0 ;
            unprojectPre( _coords, ref x0, ref y0 ) ;

            c = y0 < 0.0 ? 0.51799515156538134803 : 0.568637374260060682957 ;
            y = y0 * c ;

            if( Abs(y) > 1.0 )
            {
                if( Abs( y ) > 1.00000100000000005458 )
                {
                    FError = 100 ;
                    unprojectPost( ref _coords, 1.7e+308, 1.7e+308 ) ;
                    return ;
                }
                else
                {
                    if( y > 0.0 )
                        y = LorlaRel.RTL.__Global.HALFPI ;
                    else
                        y = -LorlaRel.RTL.__Global.HALFPI ;
                }
            }
            else
                y = ArcSin( y ) ;

            x = 1.17647058823529411764 * x0 / Cos( y ) ;
            y *= 2.0 ;
            c = y0 < 0.0 ? 0.410234531081419285422 : 0.373699060146863728473 ;
            y = ( y + Sin( y ) ) * c ;

            if( Abs( y ) > 1.0 )
            {
                if( Abs( y ) > 1.00000100000000005458 )
                {
                    FError = 100 ;
                    unprojectPost( ref _coords, 1.7e+308, 1.7e+308 ) ;
                    return ;
                }
                else
                {
                    if( y > 0.0 )
                        y = LorlaRel.RTL.__Global.HALFPI ;
                    else
                        y = -LorlaRel.RTL.__Global.HALFPI ;
                }
            }
            else
                y = ArcSin( y ) ;

            unprojectPost( ref _coords, x, y ) ;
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
                return typeof( DRAROVEL_CSProjHatano ) ;
            }

            /// <inheritdoc/>
            public override object @new( int _epsg, String _wkt )
            {
                return new DRAROVEL_CSProjHatano( _epsg, _wkt ) ;
            }
        }
    }
}
//==================================== END =====================================
