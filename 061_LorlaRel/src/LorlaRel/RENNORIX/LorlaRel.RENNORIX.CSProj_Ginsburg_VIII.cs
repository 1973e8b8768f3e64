/*
 * Implements a forward-only spherical map projection. The constructor sets the subtype, the
 * required parameter set and the flags, marking it not revertible, then calls datumChanged, which
 * only defers to the base. Project3D_Ref takes x and y from projectPre, applies short polynomials
 * in them, and passes the result to projectPost. The MetaClass singleton reports the type and
 * builds new instances from an EPSG code and WKT string.
 */
#pragma warning disable 1591

using System ;
using global::LorlaRel.RTL ;
using global::LorlaRel ;

namespace LorlaRel.RENNORIX
{
    /// <summary>
    ///   Ginsburg VIII projection.
    /// </summary>
    public class DRAROVEL_CSProjGinsburg_VIII : DRAROVEL_CSProjAbstract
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
        public DRAROVEL_CSProjGinsburg_VIII   ( int    _epsg ,
                                            String _wkt
                                          )
            : base( _epsg,_wkt )
        {
            FSubtype           = DRAROVEL_CSProjType.Pseudocylindrical ;
            FParametersSet     = DRAROVEL_CSProjParameterReq.CentralParam  +
                                 DRAROVEL_CSProjParameterReq.EasNoOrt      +
                                 DRAROVEL_CSProjParameterReq.FalseEastNort   ;

            FIsPureCylindrical = false      ;
            FIsRevertible      = false      ;

            FIsEllipsoid       = false      ;
            FIsSpheroid        = true       ;
            FDescription       = "(TsNIIGAiK)" ;
            // Runs the base datum handling only after every field above has been assigned.
            datumChanged() ;
        }

        override public DRAROVEL_CSProjAbstract CreateCopy()
        {
            // A copy is a fresh instance built through the constructor from the same EPSG code and
            // WKT.
            var obj = new DRAROVEL_CSProjGinsburg_VIII( EPSG,WKT ) ;
            return obj ;
        }


        override public void Project3D_Ref( ref DRAROVEL_Point3D _coords )
        {
            double x = 0.0, y = 0.0 ;
            double tanphor, cosphor, xx ;

            projectPre( _coords, ref x, ref y ) ;
            // When the state is invalid, both output axes get 1.7e+308 and no formula runs.
            if( !FIsValid ) {
                 projectPost( ref _coords, 1.7e+308, 1.7e+308 ) ;
                return ;
            }

            cosphor = y * y ;
            tanphor = y * ( 1.0 + cosphor * 0.08333333333333333 ) ;
            // Scales x by 1 - 0.162388·y², then by 0.87 - 0.000952426·x⁴. For x = 1, y = 0.5:
            // 0.959403 × 0.869048 ≈ 0.83377.
            xx = x * ( 1.0 - 0.162388 * cosphor ) ;
            cosphor = x * x ;
            xx *= ( 0.87 - 0.000952426 * cosphor * cosphor );

            // The east value is xx and the north value is tanphor.
            projectPost( ref _coords, xx, tanphor ) ;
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
                return typeof( DRAROVEL_CSProjGinsburg_VIII ) ;
            }

            /// <inheritdoc/>
            public override object @new( int _epsg, String _wkt )
            {
                return new DRAROVEL_CSProjGinsburg_VIII( _epsg, _wkt ) ;
            }
        }

    }
}
