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
    ///   FlatPolarParabolic projection.
    /// </summary>
    public class DRAROVEL_CSProjFlatPolarParabolic : DRAROVEL_CSProjAbstract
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
        public DRAROVEL_CSProjFlatPolarParabolic   ( int    _epsg ,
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
            var obj = new DRAROVEL_CSProjFlatPolarParabolic( EPSG,WKT ) ;
            return obj ;
        }

        override public void Project3D_Ref( ref DRAROVEL_Point3D _coords )
        {
            double x = 0.0, y = 0.0 ;

            projectPre( _coords, ref x, ref y ) ;
            if( !FIsValid ) {
                 projectPost( ref _coords, 1.7e+308, 1.7e+308 ) ;
                return ;
            }

            y = ArcSin( 0.95257934441568037152 * Math.Sin( y ) );
            x *= 0.92582009977255146156 * ( 2.0 * Math.Cos( 0.666666666666666666667 * y ) - 1.0 ) ;
            y = 3.40168025708304504493 * Math.Sin( 0.333333333333333333333 * y ) ;

            projectPost( ref _coords, x, y ) ;
        }

        override public void Unproject3D_Ref( ref DRAROVEL_Point3D _coords )
        {
            double x, y ;

            double x0 = 0.0, y0 = 0.0 ;

            unprojectPre( _coords, ref x0, ref y0 ) ;
            y = y0 / 3.40168025708304504493 ;

            if( Abs( y ) >= 1.0 )
            {
                if ( Abs( y ) > 1.00000001 )
                {
                    FError = 100 ;
                    unprojectPost( ref _coords, 1.7e+308, 1.7e+308 ) ;
                    return ;
                }
                else
                {
                    if( y < 0.0 )
                        y = -LorlaRel.RTL.__Global.HALFPI ;
                    else
                        y = LorlaRel.RTL.__Global.HALFPI ;
                }
            }
            else
                y = ArcSin( y ) ;

            y *= 3.0 ;
            x = x0 / ( 0.92582009977255146156 * ( 2.0 * Math.Cos( 0.666666666666666666667 * y ) - 1.0 ) );
            y = Math.Sin( y ) / 0.95257934441568037152 ;
            if( Math.Abs( y ) >= 1.0 )
            {
                if ( Math.Abs( y ) > 1.00000001 )
                {
                    FError = 100 ;
                    unprojectPost( ref _coords, 1.7e+308, 1.7e+308 ) ;
                    return ;
                }
                else
                {
                    if( y < 0.0 )
                        y = -LorlaRel.RTL.__Global.HALFPI ;
                    else
                        y = LorlaRel.RTL.__Global.HALFPI ;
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
                return typeof( DRAROVEL_CSProjFlatPolarParabolic ) ;
            }

            /// <inheritdoc/>
            public override object @new( int _epsg, String _wkt )
            {
                return new DRAROVEL_CSProjFlatPolarParabolic( _epsg, _wkt ) ;
            }
        }
    }
}
//==================================== END =====================================
