/*
 * Maps longitude and latitude to an equidistant cylindrical grid on a sphere and back.
 * datumChanged caches the cosine of the first standard parallel in FCosB1 and rejects a negative
 * value. Project3D_Ref multiplies longitude by FCosB1 and passes latitude through as y, and
 * Unproject3D_Ref divides the factor back out. Both run between the base class's pre and post
 * steps. The nested MetaClass singleton reports the type and builds instances from an EPSG code
 * and a WKT string.
 */
using System ;
namespace LorlaRel.RENNORIX
{
        /// <summary>
        /// Equidistant Cylindrical projection.
        /// </summary>
        public class DRAROVEL_CSProjPlateCarree : DRAROVEL_CSProjAbstract
        {
            #region internal variables
                /// <summary>
                /// Cosine of StandardParallel_1, the horizontal scale applied to longitude; it is
                /// refreshed on every datum change.
                /// </summary>
                internal double    FCosB1 ;
            #endregion // internal variable

            #region protected procedures
                /// <inheritdoc/>
                protected internal override void datumChanged()
                {
                    base.datumChanged() ;
                    // Base datum setup runs first, then the parallel is read from the parameters
                    // it leaves in place.
                    FCosB1 = Math.Cos( FParameters.StandardParallel_1 ) ;
                    // A parallel of 120°, for example, has cosine −0.5; it makes the projection
                    // invalid with error 101, and fullExtent is then skipped.
                    if( FCosB1 < 0 )
                    {
                        FError = 101 ;
                        FIsValid = false ;
                        return ;
                    }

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
                public DRAROVEL_CSProjPlateCarree( int _epsg, string _wkt )
                    : base( _epsg, _wkt )
                {
                   FSubtype             = DRAROVEL_CSProjType.Cylindrical                              ;
                   FParametersSet       = DRAROVEL_CSProjParametersSet.CentralMeridian
                                        | DRAROVEL_CSProjParametersSet.FalseEasting
                                        | DRAROVEL_CSProjParametersSet.FalseNorthing
                                        | DRAROVEL_CSProjParametersSet.StandardParallel_1
                                        ;
                   FIsPureCylindrical   = true                                                     ;
                   FIsRevertible        = true                                                     ;
                   FIsEllipsoid         = false                                                    ;
                   FIsSpheroid          = true                                                     ;
                   FDescription         = "Equidistant Cylindrical"                                ;

                   // Runs last so that FCosB1 is cached from the current parameters;
                   // StandardParallel_1 is not assigned in this constructor.
                   datumChanged()                                                                  ;
                }

                /// <inheritdoc/>
                public override DRAROVEL_CSProjAbstract CreateCopy()
                {
                    // Rebuilt through the constructor, so FCosB1 is recomputed for the copy.
                    DRAROVEL_CSProjAbstract obj = new DRAROVEL_CSProjPlateCarree( EPSG, WKT ) ;
                    return obj ;
                }

                /// <inheritdoc/>
                public override void Project3D_Ref( ref DRAROVEL_Point3D _coords )
                {
                    double l,t ;
                    l = 0.0 ;
                    t = 0.0 ;

                    projectPre( _coords, ref l, ref t ) ;
                    // If datumChanged rejected the parallel, both outputs get the 1.7e308 marker.
                    if( !FIsValid )
                    {
                        projectPost( ref _coords, 1.7e308, 1.7e308 ) ;
                        return ;
                    }

                    // Example: StandardParallel_1 = 60° gives FCosB1 = 0.5, so l = 1 maps to x =
                    // 0.5. y equals latitude, so meridians and parallels form an even grid.
                    double x = FCosB1 * l ;
                    double y = t ;
                    projectPost( ref _coords, x, y ) ;
                }

                /// <inheritdoc/>
                public override void Unproject3D_Ref( ref DRAROVEL_Point3D _coords )
                {
                    double l,j ;
                    double x,y ;
                    x = 0.0 ;
                    y = 0.0 ;

                    unprojectPre( _coords, ref x, ref y ) ;

                    // Latitude is y unchanged, and longitude divides out FCosB1; for example, x =
                    // 0.5 with FCosB1 = 0.5 gives l = 1.
                    j = y ;
                    l = x / FCosB1 ;

                    unprojectPost( ref _coords, l, j ) ;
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
                public new class MetaClass : DRAROVEL_CSProjAbstract.MetaClass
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
                        return typeof( DRAROVEL_CSProjPlateCarree ) ;
                    }

                    /// <inheritdoc/>
                    public override object @new( int _epsg, string _wkt )
                    {
                        // Builds a fresh projection through the full constructor.
                        return new DRAROVEL_CSProjPlateCarree( _epsg, _wkt ) ;
                    }
                }
            #endregion // public procedures
    }
}
