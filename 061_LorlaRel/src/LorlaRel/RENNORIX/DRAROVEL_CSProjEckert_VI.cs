/*
 * Provides the Eckert VI projection by reusing the general sinusoidal forward and inverse code of
 * DRAROVEL_CSProjSinusoidal with its own constants: FNP = 1 and FM = 1 + pi/2, with FIsSin forcing
 * the spherical path. The constructor sets these and calls datumChanged, which, through the base,
 * derives FR and FC from them before the extent is computed. The nested MetaClass singleton
 * reports the type and builds instances from an EPSG code and a WKT string.
 */
using System ;
namespace LorlaRel.RENNORIX
{
        /// <summary>
        /// Eckert VI projection (spheroidal).
        /// </summary>
        public class DRAROVEL_CSProjEckert_VI : DRAROVEL_CSProjSinusoidal   //Eckert VI
        {
            #region protected procedures
                /// <inheritdoc/>
                protected internal override void datumChanged()
                {
                    // The base override already derives FR and FC and calls fullExtent; this call
                    // repeats the extent step.
                    base.datumChanged() ;
                    fullExtent() ;
                }
            #endregion //protected prorcedures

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
                public DRAROVEL_CSProjEckert_VI( int _epsg, string _wkt )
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
                   FDescription         = ""                                                       ;
                   // These replace the plain sinusoidal values that the base constructor assigned.
                   // FNP is nonzero, so forward projection takes the Newton loop.
                   FNP                  = 1.0 ;
                   FM                   = 1.0 + Math.PI/2.0 ;
                   // FIsSin makes the base datumChanged set the eccentricity to zero, so the
                   // spherical formulas apply whatever the datum.
                   FIsSin               = true ;

                   // This call is needed because the datumChanged run from the base constructor
                   // saw FNP, FM and FIsSin at their plain sinusoidal values. With FNP = 1 and FM
                   // ≈ 2.5708 it now yields FR = sqrt(2/2.5708) ≈ 0.88203 and FC = FR/2 ≈ 0.44101.
                   datumChanged() ;
                }

                /// <inheritdoc/>
                public override DRAROVEL_CSProjAbstract CreateCopy()
                {
                    // Rebuilt through the constructor, so the Eckert VI constants and datumChanged
                    // apply to the copy.
                    DRAROVEL_CSProjAbstract obj = new DRAROVEL_CSProjEckert_VI( EPSG, WKT ) ;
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

                    /// <summary>
                    /// Creates the shared Instance once, when the metaclass is first used.
                    /// </summary>
                    static MetaClass()
                    {
                        Instance = new MetaClass( ) ;
                    }

                    /// <inheritdoc/>
                    public override Type ActualType()
                    {
                        return typeof( DRAROVEL_CSProjEckert_VI ) ;
                    }

                    /// <inheritdoc/>
                    public override object @new( int _epsg, string _wkt )
                    {
                        // Builds a fresh Eckert VI projection through the full constructor.
                        return new DRAROVEL_CSProjEckert_VI( _epsg, _wkt ) ;
                    }
                }
            #endregion // public procedures
    }
}
