using System ;
#if CLR2
using Microsoft.Win32 ;
#endif

using global::LorlaRel.RTL ;
using global::LorlaRel ;
#pragma warning disable 1591

namespace LorlaRel.RENNORIX
{
    /// <summary>
    ///   Laskowski projection.
    /// </summary>
    public class DRAROVEL_CSProjLaskowski : DRAROVEL_CSProjAbstract
    {
        override protected internal void datumChanged()
        {
            base.datumChanged() ;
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
        public DRAROVEL_CSProjLaskowski   ( int    _epsg ,
                                        String _wkt
                                      )
            : base( _epsg,_wkt )
        {
            FSubtype           = DRAROVEL_CSProjType.Miscellaneous  ;
            FParametersSet     = DRAROVEL_CSProjParameterReq.CentralParam  +
                                 DRAROVEL_CSProjParameterReq.EasNoOrt      +
                                 DRAROVEL_CSProjParameterReq.FalseEastNort   ;
            FIsPureCylindrical = false      ;
            FIsRevertible      = false      ;

            FIsEllipsoid       = false      ;
            FIsSpheroid        = true       ;
            FDescription       = ""         ;
            datumChanged() ;
        }

        override public DRAROVEL_CSProjAbstract CreateCopy()
        {
            var obj = new DRAROVEL_CSProjLaskowski( EPSG,WKT ) ;
            return obj ;
        }

        override public void Project3D_Ref( ref DRAROVEL_Point3D _coords )
        {
            double x = 0.0, y = 0.0 ;
            double lpy, lpx ;

            projectPre( _coords, ref x, ref y ) ;
            if( !FIsValid ) {
                 projectPost( ref _coords, 1.7e+308, 1.7e+308 ) ;
                return ;
            }

            lpx = x * x ;
            lpy = y * y;

            x *= 0.97553400    + lpy * (-0.119161   + lpx *-0.0143059  + lpy*(-0.0547009 ));
            y *= 1.00384       + lpx * ( 0.0802894  + lpy*-0.02855     + lpx* 0.000199025 )
                               + lpy * ( 0.0998909  + lpy*-0.0491032 );

            projectPost( ref _coords, x, y ) ;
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
                return typeof( DRAROVEL_CSProjLaskowski ) ;
            }

            /// <inheritdoc/>
            public override object @new( int _epsg, String _wkt )
            {
                return new DRAROVEL_CSProjLaskowski( _epsg, _wkt ) ;
            }
        }

    }
}
//==================================== END =====================================
