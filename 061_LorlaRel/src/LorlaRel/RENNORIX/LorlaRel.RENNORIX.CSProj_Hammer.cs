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
    ///   Hammer projection.
    /// </summary>
    public class DRAROVEL_CSProjHammer : DRAROVEL_CSProjAbstract
    {
        internal double c5HN ;
        internal double N5HT ;
        internal double n5Hc ;


        override protected internal void datumChanged()
        {
            base.datumChanged() ;

            n5Hc = 0.5;
            N5HT = 1.0;
            c5HN = 1.0 / N5HT ;
            N5HT /= n5Hc ;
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
        public DRAROVEL_CSProjHammer   ( int    _epsg ,
                                     String _wkt
                                   )
            : base( _epsg,_wkt )
        {
            FSubtype           = DRAROVEL_CSProjType.Pseudoazimuthal ;
            FParametersSet     = DRAROVEL_CSProjParameterReq.CentralParam  +
                                 DRAROVEL_CSProjParameterReq.EasNoOrt      +
                                 DRAROVEL_CSProjParameterReq.FalseEastNort   ;

            FIsPureCylindrical = false           ;
            FIsRevertible      = false           ;

            FIsEllipsoid       = false           ;
            FIsSpheroid        = true            ;
            FDescription       = "(Eckert-Greifendorff)" ;
            datumChanged() ;
        }

        override public DRAROVEL_CSProjAbstract CreateCopy()
        {
            var obj = new DRAROVEL_CSProjHammer( EPSG,WKT ) ;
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

            cosClam = Cos( y );
            x *= n5Hc ;
            t = Sqrt( 2.0 / ( 1.0 + cosClam * Cos( x ) ) );
            XC = N5HT * t * cosClam * Sin( x );
            YC = c5HN * t * Sin( y );

            projectPost( ref _coords, XC, YC ) ;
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
                return typeof( DRAROVEL_CSProjHammer ) ;
            }

            /// <inheritdoc/>
            public override object @new( int _epsg, String _wkt )
            {
                return new DRAROVEL_CSProjHammer( _epsg, _wkt ) ;
            }
        }
    }
}
//==================================== END =====================================
