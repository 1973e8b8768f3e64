/*
 * Implements the equidistant conic projection for ellipsoidal and spherical datums. datumChanged
 * turns the two standard parallels and the origin latitude into a cone constant FCosR and two
 * radii, FSDMF and FSDSR; on the ellipsoidal path it uses the meridional-arc helpers enfn, mlfn
 * and msfnz. Project3D_Ref and Unproject3D_Ref read only these cached values. A point's radius is
 * FSDMF minus its arc (or minus its latitude on a sphere), its angle around the apex is longitude
 * times FCosR, and y is measured from FSDSR. The constructor sets default parallels of 20° and 60°
 * and ends with datumChanged so that the cache is filled.
 */
using System ;
using LorlaRel.RTL ;
namespace LorlaRel.RENNORIX
{
        /// <summary>
        /// Equidistant Conic projection (ellipsoidal and spherical).
        /// </summary>
        public class DRAROVEL_CSProjEquidistantConic : DRAROVEL_CSProjAbstract
        {
            #region internal variables
                /// <summary>
                /// First and second standard parallels in radians, copied from FParameters on each
                /// datum change.
                /// </summary>
                internal double     FLat1 ;
                internal double     FLat2 ;
                /// <summary>
                /// FSDSR is the cone radius at FLat0. The y output is measured from it,
                /// so the origin latitude maps to y = 0 when l = 0.
                /// </summary>
                internal double     FSDSR ;
                /// <summary>
                /// Radius offset: a point's cone radius is FSDMF minus its meridional arc, or minus
                /// its latitude on a sphere.
                /// </summary>
                internal double     FSDMF ;
                /// <summary>
                /// Cone constant that multiplies longitude; it equals sin(FLat1) when the two
                /// parallels coincide.
                /// </summary>
                internal double     FCosR  ;
                /// <summary>
                /// Meridional-arc coefficients from enfn. They are used only on the ellipsoidal
                /// path.
                /// </summary>
                internal double   [] FEn ;
                internal double     FH0 ;
            #endregion // internal variable

            #region protected procedures
                protected internal override void datumChanged()
                {
                    double sinPhi,cosPhi ;
                    sinPhi = 0.0 ;
                    cosPhi = 0.0 ;

                    base.datumChanged() ;
                    FLat1 = FParameters.StandardParallel_1 ;
                    FLat2 = FParameters.StandardParallel_2 ;


                    // Parallels symmetric about the equator are rejected. On the sphere cos(FLat1)
                    // then equals cos(FLat2), so FCosR would be 0 and the divisions by it below
                    // would fail. Example: 30° and −30° sum to 0 and give error 101.
                    if( Math.Abs( FLat1 + FLat2 ) < 1.0e-10 )
                    {
                        FError = 101 ;
                        FIsValid = false ;
                        return ;
                    }

                    // The coefficients are built before any mlfn call below, because those calls
                    // read FEn.
                    FEn = enfn( FEccentricitySq ) ;
                    LorlaRel.RTL.__Global.SinCos( FLat1, ref sinPhi, ref cosPhi ) ;
                    // Single-parallel value; it is replaced below when the parallels differ.
                    FCosR = sinPhi ;
                    // rj is true when the two parallels differ by at least 1e-10 radians.
                    bool rj = Math.Abs( FLat1 - FLat2 ) >= 1.0e-10 ;

                    if( FEccentricity > 0 )
                    {
                        double m1,m2,rh1,rh2 ;

                        m1 = mlfn( FLat1, sinPhi, cosPhi, FEn ) ;
                        rh1 = msfnz( sinPhi, cosPhi, FEccentricitySq ) ;
                        if( rj )
                        {
                            LorlaRel.RTL.__Global.SinCos( FLat2, ref sinPhi, ref cosPhi ) ;
                            m2 = mlfn( FLat2, sinPhi, cosPhi, FEn ) ;
                            rh2 = msfnz( sinPhi, cosPhi, FEccentricitySq ) ;
                            // Ratio of the difference in msfnz values to the difference in arc
                            // length between the two parallels.
                            FCosR = ( rh1 - rh2 ) / ( m2 - m1 ) ;
                        }
                        // The offset is chosen so that FLat1 lies at radius rh1/FCosR, since FSDMF
                        // − m1 equals that.
                        FSDMF = m1 + ( rh1 / FCosR ) ;
                        FSDSR = FSDMF - mlfn( FLat0, Math.Sin( FLat0 ), Math.Cos( FLat0 ),
                                                                                 FEn
                                             ) ;
                    }
                    else
                    {
                        if( rj )
                        {
                            // cosPhi still holds cos(FLat1), because the SinCos call for FLat2 is
                            // only on the ellipsoidal path. With the defaults 20° and 60°:
                            // (0.939693 − 0.5)/(1.047198 − 0.349066) ≈ 0.62981.
                            FCosR = ( cosPhi - Math.Cos( FLat2 ) ) /
                                    ( FLat2 - FLat1 ) ;
                        }
                        // With the defaults this is 0.349066 + 0.939693/0.62981 ≈ 1.84108; if
                        // FLat0 is 0, FSDSR has the same value.
                        FSDMF = FLat1 + ( Math.Cos( FLat1 ) / FCosR ) ;
                        FSDSR = FSDMF - FLat0 ;
                    }

                    // Reached only with valid parallels; the early return above skips the extent.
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
                public DRAROVEL_CSProjEquidistantConic( int _epsg, string _wkt )
                    : base( _epsg, _wkt )
                {
                   FSubtype             = DRAROVEL_CSProjType.Conical                                  ;
                   FParametersSet       = DRAROVEL_CSProjParametersSet.CentralMeridian
                                        | DRAROVEL_CSProjParametersSet.LatitudeOfOrigin
                                        | DRAROVEL_CSProjParametersSet.FalseEasting
                                        | DRAROVEL_CSProjParametersSet.FalseNorthing
                                        | DRAROVEL_CSProjParametersSet.StandardParallel_1
                                        | DRAROVEL_CSProjParametersSet.StandardParallel_2
                                        ;
                   FIsPureCylindrical   = false                                                    ;
                   FIsRevertible        = true                                                     ;
                   FIsEllipsoid         = true                                                     ;
                   FIsSpheroid          = true                                                     ;
                   FDescription         = ""                                                       ;
                   // Default parallels in radians; they differ and do not sum to 0, so the default
                   // setup passes the checks in datumChanged.
                   FParameters.StandardParallel_1 = LorlaRel.RTL.__Global.DegToRad( 20.0 ) ;
                   FParameters.StandardParallel_2 = LorlaRel.RTL.__Global.DegToRad( 60.0 ) ;

                   // Fills FEn, FCosR, FSDMF and FSDSR, which the projection methods read.
                   datumChanged() ;
                }

                /// <inheritdoc/>
                public override DRAROVEL_CSProjAbstract CreateCopy()
                {
                    // Rebuilt through the constructor from EPSG and WKT, so datumChanged
                    // recomputes the cached values for the copy.
                    DRAROVEL_CSProjAbstract obj = new DRAROVEL_CSProjEquidistantConic( EPSG, WKT ) ;
                    return obj ;
                }

                /// <inheritdoc/>
                public override void Project3D_Ref( ref DRAROVEL_Point3D _coords )
                {
                    double l,t ;
                    l = 0.0 ;
                    t = 0.0 ;

                    projectPre( _coords, ref l, ref t ) ;
                    // An invalid setup, such as symmetric parallels, yields the 1.7e308 marker for
                    // both coordinates.
                    if( !FIsValid )
                    {
                        projectPost( ref _coords, 1.7e308, 1.7e308 ) ;
                        return ;
                    }

                    double rho ;
                    // rho is the distance from the cone apex: FSDMF minus the arc on an ellipsoid,
                    // or minus the latitude in radians on a sphere.
                    if( FEccentricity != 0.0 )
                    {
                        rho = FSDMF - mlfn( t, Math.Sin( t ), Math.Cos( t ), FEn ) ;
                    }
                    else
                    {
                        rho = FSDMF - t ;
                    }

                    // Longitude is scaled by the cone constant to become the angle around the
                    // apex.
                    l *= FCosR ;
                    double x = rho * Math.Sin( l ) ;
                    // Example on the sphere with the defaults and FLat0 = 0: t = 0.349066 and l =
                    // 0 give rho ≈ 1.49202 and y ≈ 1.84108 − 1.49202 = 0.349066, which is the
                    // latitude itself along the central meridian.
                    double y = FSDSR - rho * Math.Cos( l ) ;

                    projectPost( ref _coords, x, y ) ;
                }

                /// <inheritdoc/>
                public override void Unproject3D_Ref( ref DRAROVEL_Point3D _coords )
                {

                    double l,t ;
                    double x,y ;
                    x = 0.0 ;
                    y = 0.0 ;

                    unprojectPre( _coords, ref x, ref y ) ;

                    // Moves the origin from FSDSR to the apex, inverting y = FSDSR − rho·cos(l).
                    y = FSDSR - y ;
                    double r = LorlaRel.RTL.__Global.Hypot( x, y ) ;

                    if( r != 0 )
                    {
                        // Hypot never returns a negative r; for a negative cone constant, r and
                        // both axes are negated before the radius and angle are recovered.
                        if( FCosR < 0.0 )
                        {
                            r = -r ;
                            x = -x ;
                            y = -y ;
                        }

                        // On the sphere this is already the latitude; on the ellipsoid it is a
                        // meridional arc still to be inverted.
                        t = FSDMF - r ;
                        if( FEccentricity != 0.0 )
                        {
                            // invMlfn inverts the meridional arc back to latitude. A value above
                            // 3.4e38 signals that it could not.
                            t = invMlfn( t, FEccentricitySq, FEn ) ;
                        }
                        // The angle around the apex divided by the cone constant gives longitude.
                        l = Math.Atan2( x, y ) / FCosR ;
                    }
                    else
                    {
                        // r = 0 is the cone apex: longitude is set to 0 and latitude to the pole
                        // on the side given by the sign of FCosR.
                        l = 0.0 ;
                        if( FCosR > 0.0 )
                        {
                            t = Math.PI/2 ;
                        }
                        else
                        {
                            t = -Math.PI/2 ;
                        }
                    }

                    // This check also covers a failed invMlfn result, which is passed on as the
                    // unprojectable marker.
                    if( t > 3.4e38 )
                    {
                        unprojectPost( ref _coords, 1.7e308, 1.7e308 ) ;
                        return ;
                    }

                    unprojectPost( ref _coords, l, t  ) ;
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
                        return typeof( DRAROVEL_CSProjEquidistantConic ) ;
                    }

                    /// <inheritdoc/>
                    public override object @new( int _epsg, string _wkt )
                    {
                        // Builds a fresh projection through the full constructor, with the default
                        // parallels.
                        return new DRAROVEL_CSProjEquidistantConic( _epsg, _wkt ) ;
                    }
                }
            #endregion // public procedures
    }
}
