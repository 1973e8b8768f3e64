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
    ///   FlatPolarQuartic projection.
    /// </summary>
    public class DRAROVEL_CSProjFlatPolarQuartic : DRAROVEL_CSProjAbstract
    {
        override protected internal void datumChanged()
        {
            base.datumChanged() ;
            set_Validity( FParameters.CentralMeridian,
                            3.141418120664594,
                            0.0,
                            1.57062179386969625137);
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
        public DRAROVEL_CSProjFlatPolarQuartic   ( int    _epsg ,
                                               String _wkt
                                             )
            : base( _epsg,_wkt )
        {
            FSubtype            = DRAROVEL_CSProjType.Pseudocylindrical ;
            FParametersSet      = DRAROVEL_CSProjParameterReq.CentralParam  +
                                  DRAROVEL_CSProjParameterReq.EasNo         +
                                  DRAROVEL_CSProjParameterReq.FalseEastNort   ;
            FIsPureCylindrical  = false          ;
            FIsRevertible       = true           ;

            FIsEllipsoid        = false          ;
            FIsSpheroid         = true           ;
            FDescription        = "(McBryde-Thomas)" ;
            datumChanged() ;
        }

        override public DRAROVEL_CSProjAbstract CreateCopy()
        {
            var obj = new DRAROVEL_CSProjFlatPolarQuartic( EPSG,WKT ) ;
            return obj ;
        }

        override public void Project3D_Ref( ref DRAROVEL_Point3D _coords )
        {
            double x, y, k ;
            int i ;

            double x0 = 0.0, y0 = 0.0 ;

            projectPre( _coords, ref x0, ref y0 ) ;
            if( !FIsValid ) {
                 projectPost( ref _coords, 1.7e+308, 1.7e+308 ) ;
                return ;
            }

            k = 1.70710678118654752440 * Sin( y0 ) ;
            for( i = 20 ; i >= 0 ; --i )
            {
                y = ( Sin(0.5 * y0) + Sin(y0) - k ) / ( 0.5 * Cos(0.5 * y0) + Cos(y0) );
                y0 -= y ;
                if( Abs( y ) < 1e-7 )
                    break ;
            }
            x = 0.31245971410378250743 * x0 * ( 1.0 + 2.0 * Cos( y0 ) / Cos( 0.5 * y0 ) ) ;
            y = 1.87475828462269485192 * Sin( 0.5 * y0 ) ;

            projectPost( ref _coords, x, y ) ;
        }

        override public void Unproject3D_Ref( ref DRAROVEL_Point3D _coords )
        {
            double x, k, temp ;

            double x0 = 0.0, y0 = 0.0 ;

            unprojectPre( _coords, ref x0, ref y0 );
            temp = 0.53340209679417701685 * y0 ;

            if( Math.Abs( temp ) > 1.0 )
            {
                if( Math.Abs( temp ) > 1.00000100000000005458 )
                {
                    FError = 100 ;
                    projectPost( ref _coords, 1.7e+308, 1.7e+308 ) ;
                    return ;
                }

                if( temp < 0.0 )
                {
                    k = -1.0 ;
                    temp = -LorlaRel.RTL.__Global.PI ;
                }
                else
                {
                    k = 1.0 ;
                    temp = LorlaRel.RTL.__Global.PI ;
                }
            }
            else
            {
                k = temp ;
                temp = 2.0 * ArcSin( k ) ;
            }
            x = 3.20041258076506210176 * x0 / ( 1.0 + 2.0 * Cos( temp ) / Cos( 0.5 * temp ) );
            temp = 0.58578643762690495120 * ( k + Sin( temp ) );
            if( Math.Abs( temp ) > 1.0 )
            {
                if( Math.Abs( temp ) > 1.00000100000000005458 )
                {
                    FError = 100 ;
                    projectPost( ref _coords, 1.7e+308, 1.7e+308 ) ;
                    return ;
                }

                if( temp < 0.0 )
                {
                    temp = -LorlaRel.RTL.__Global.HALFPI ;
                }
                else
                {
                    temp = LorlaRel.RTL.__Global.HALFPI;
                }
            }
            else
                temp = ArcSin( temp ) ;

            unprojectPost( ref _coords, x, temp ) ;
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
                return typeof( DRAROVEL_CSProjFlatPolarQuartic ) ;
            }

            /// <inheritdoc/>
            public override object @new( int _epsg, String _wkt )
            {
                return new DRAROVEL_CSProjFlatPolarQuartic( _epsg, _wkt ) ;
            }
        }
    }
}
//==================================== END =====================================
