/*
 * Maps longitude and latitude to Eckert V plane coordinates on a sphere and back with closed-form
 * formulas, placed between the base class's pre and post steps. The constructor sets the
 * capability flags and calls datumChanged, which runs base datum setup and then fullExtent. The
 * nested MetaClass singleton reports the type and builds instances from an EPSG code and a WKT
 * string.
 */
using System ;
namespace LorlaRel.RENNORIX
{
        /// <summary>
        /// Eckert V projection (spheroidal).
        /// </summary>
        public class DRAROVEL_CSProjEckert_V : DRAROVEL_CSProjAbstract
        {
            #region protected procedures
                /// <inheritdoc/>
                protected internal override void datumChanged()
                {
                    // Base datum setup comes first so that the extent follows the updated datum.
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
                public DRAROVEL_CSProjEckert_V( int _epsg, string _wkt )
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

                   // Called after the flags are set, so datum setup and the extent see them.
                   datumChanged() ;
                }

                /// <inheritdoc/>
                public override DRAROVEL_CSProjAbstract CreateCopy()
                {
                    // Rebuilt through the constructor from EPSG and WKT, which reruns datumChanged
                    // instead of copying fields.
                    DRAROVEL_CSProjAbstract obj = new DRAROVEL_CSProjEckert_V( EPSG, WKT ) ;
                    return obj ;
                }

                /// <inheritdoc/>
                public override void Project3D_Ref( ref DRAROVEL_Point3D _coords )
                {
                    double l,t ;
                    l = 0.0 ;
                    t = 0.0 ;

                    projectPre( _coords, ref l, ref t ) ;
                    // When the projection is invalid, both outputs get the 1.7e308 marker instead
                    // of real coordinates.
                    if( !FIsValid )
                    {
                        projectPost( ref _coords, 1.7e308, 1.7e308 ) ;
                        return ;
                    }

                    // The width shrinks from 2·0.4410127717245515·l at the equator to half that at
                    // the poles, because 1 + cos t falls from 2 to 1. Example: t = 0 and l = 1
                    // give x ≈ 0.88203 and y = 0.
                    double x = 0.4410127717245515 * ( 1.0 + Math.Cos( t ) ) * l ;
                    // y is linear in latitude, so parallels are equally spaced; at t = pi/2, y =
                    // 0.4410127717245515·pi.
                    double y = 2 * 0.4410127717245515 * t ;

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

                    // 1.133754013619113 is the reciprocal of 2·0.4410127717245515, so this undoes
                    // the forward y scaling.
                    j = 1.133754013619113 * y ;
                    // 2.267508027238226 is the reciprocal of 0.4410127717245515. The recovered
                    // latitude j goes into 1 + cos j just as t did in the forward pass.
                    l = 2.267508027238226 * x / ( 1.0 + Math.Cos( j ) ) ;

                    unprojectPost( ref _coords, l, j ) ;
                }

                /// <inheritdoc/>
                public override DRAROVEL_CSProjAbstract.MetaClass GetMetaClass()
                {
                    // All instances share the one MetaClass singleton.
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
                        return typeof( DRAROVEL_CSProjEckert_V ) ;
                    }

                    /// <inheritdoc/>
                    public override object @new( int _epsg, string _wkt )
                    {
                        // Builds a fresh projection through the full constructor.
                        return new DRAROVEL_CSProjEckert_V( _epsg, _wkt ) ;
                    }
                }
            #endregion // public procedures
    }
}
