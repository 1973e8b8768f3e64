/*
 * Provides the McBryde-Thomas flat-polar sinusoidal projection by running the general sinusoidal
 * code of DRAROVEL_CSProjSinusoidal with FNP = 0.5 and FM = 1 + pi/4, on a sphere forced by
 * FIsSin. Construction sets those constants and reruns datumChanged, so FR and FC are derived from
 * them before any point is projected. The nested MetaClass singleton reports the type and builds
 * instances from an EPSG code and a WKT string.
 */
using System ;
namespace LorlaRel.RENNORIX
{
        /// <summary>
        /// Flat-Polar Sinusoidal (McBryde-Thomas) projection.
        /// </summary>
        public class DRAROVEL_CSProjFlatPolarSinusoidal : DRAROVEL_CSProjSinusoidal
        {
            #region protected procedures
                /// <inheritdoc/>
                protected internal override void datumChanged()
                {
                    // The base override derives FR and FC and calls fullExtent; this override adds
                    // one more fullExtent call.
                    base.datumChanged();
                    fullExtent() ;
                }
            #endregion //protected procedures

            #region public procedures
                /// <summary>
                /// Constructor.
                /// </summary>
                /// <param name="_epsg">
                /// EPSG code
                /// </param>
                /// <param name="_wkt">
                /// WKT string
                /// </param>
                public DRAROVEL_CSProjFlatPolarSinusoidal( int _epsg, string _wkt )
                    : base( _epsg, _wkt )
                {
                   FSubtype             = DRAROVEL_CSProjType.Pseudocylindrical                        ;
                   FParametersSet       = DRAROVEL_CSProjParametersSet.CentralMeridian
                                        | DRAROVEL_CSProjParametersSet.FalseEasting
                                        | DRAROVEL_CSProjParametersSet.FalseNorthing                   ;
                   FIsPureCylindrical   = false                                                    ;
                   FIsRevertible        = true                                                     ;
                   FIsEllipsoid         = false                                                    ;
                   FIsSpheroid          = true                                                     ;
                   FDescription         = "(McBryde-Thomas)"                                       ;
                   // Overwrites the plain sinusoidal values that the base constructor set. Because
                   // FNP is nonzero, forward projection goes through the Newton loop.
                   FM                   = 1.0 + Math.PI / 4.0 ;
                   FNP                  = 0.5 ;
                   // Makes the base datumChanged set the eccentricity to zero, so only the
                   // spherical formulas apply.
                   FIsSin               = true ;
                   // Recomputes FR and FC from the new constants: FM ≈ 1.785398 gives FR =
                   // sqrt(1.5/1.785398) ≈ 0.91660 and FC = FR/1.5 ≈ 0.61107. The earlier call from
                   // the base constructor ran with the plain sinusoidal values.
                   datumChanged() ;
                }

                /// <inheritdoc/>
                public override DRAROVEL_CSProjAbstract CreateCopy()
                {
                    // Rebuilt through the constructor, so the copy gets these constants and a
                    // fresh datumChanged.
                    DRAROVEL_CSProjAbstract obj = new DRAROVEL_CSProjFlatPolarSinusoidal( EPSG, WKT ) ;
                    return obj ;
                }

                /// <inheritdoc/>
                public override DRAROVEL_CSProjAbstract.MetaClass GetMetaClass()
                {
                    // Every instance returns the same MetaClass singleton.
                    return MetaClass.Instance ;
                }
                /// <summary>
                /// Class metadata stucture
                /// </summary>
                public new class MetaClass : DRAROVEL_CSProjSinusoidal.MetaClass
                {
                    /// <summary>
                    /// Class instance
                    /// </summary>
                    public static readonly MetaClass Instance ;

                    /// <summary>
                    /// Constructor.
                    /// </summary>
                    protected internal MetaClass()
                    {
                    }

                    static MetaClass()
                    {
                        // Creates the shared Instance once, when the metaclass is first used.
                        Instance = new MetaClass( ) ;
                    }

                    /// <inheritdoc/>
                    public override Type ActualType()
                    {
                        return typeof( DRAROVEL_CSProjFlatPolarSinusoidal ) ;
                    }

                    /// <inheritdoc/>
                    public override object @new( int _epsg, string _wkt )
                    {
                        // Builds a fresh projection through the full constructor.
                        return new DRAROVEL_CSProjFlatPolarSinusoidal( _epsg, _wkt ) ;
                    }
                }
            #endregion // public procedures
    }
}
