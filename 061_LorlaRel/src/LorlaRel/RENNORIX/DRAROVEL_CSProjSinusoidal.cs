/*
 * Implements the sinusoidal projection and a family of pseudocylindrical projections derived from
 * it, selected by FNP, FM and FIsSin, which subclasses set before rerunning datumChanged.
 * datumChanged builds the meridional-arc coefficients and, on a sphere, the scale factors FR and
 * FC. Project3D_Ref then uses the arc on an ellipsoid, a direct or arcsine formula when FNP is 0,
 * or a Newton loop otherwise, and Unproject3D_Ref reverses each branch. Failures are reported
 * through FError = 100 and the 1.7e308 marker.
 */
using System ;
using LorlaRel.RTL ;
namespace LorlaRel.RENNORIX
{
        /// <summary>
        /// Sinusoidal (Sanson-Flamsteed) projection.
        /// </summary>
        public class DRAROVEL_CSProjSinusoidal : DRAROVEL_CSProjAbstract
        {
            #region internal variables
                /// <summary>
                /// Meridional-arc coefficients from enfn, read by mlfn and invMlfn on the
                /// ellipsoidal path.
                /// </summary>
                internal double []  FEn ;
                /// <summary>
                /// FNP weights t in the equation FNP·t + sin t = FM·sin(latitude); a value of 0
                /// selects the closed-form branches.
                /// </summary>
                internal double     FNP ;
                /// <summary>
                /// FM scales sin(latitude) in that equation and feeds FR.
                /// </summary>
                internal double     FM ;
                /// <summary>
                /// Horizontal scale for the spherical path, FR/(FNP + 1).
                /// </summary>
                internal double     FC ;
                /// <summary>
                /// Vertical scale for the spherical path, sqrt((FNP + 1)/FM).
                /// </summary>
                internal double     FR ;
                /// <summary>
                /// When true, datumChanged forces a sphere whatever the datum's eccentricity.
                /// </summary>
                internal bool       FIsSin = false ;
            #endregion // internal variable

            #region protected procedures
                /// <inheritdoc/>
                protected internal override void datumChanged()
                {
                    base.datumChanged() ;
                    // The override of FEcc must come before enfn and the FEcc test, so both see
                    // the spherical case.
                    if( FIsSin )
                    {
                        FEccentricity = 0.0 ;
                    }
                    // FEn is rebuilt on every call, although only the ellipsoidal branches read
                    // it.
                    FEn = enfn( FEccentricity * FEccentricity ) ;
                    // FR and FC are set only on the sphere; on an ellipsoid they keep earlier
                    // values and are not read. Example: FNP = 0 and FM = 1 give FR = 1 and FC = 1,
                    // so the plain case is x = l·cos t and y = t.
                    if( FEccentricity == 0.0 )
                    {
                        FR = Math.Sqrt( ( FNP + 1.0 ) / FM ) ;
                        FC = FR / ( FNP + 1.0 ) ;
                    }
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
                public DRAROVEL_CSProjSinusoidal( int _epsg, string _wkt )
                    : base( _epsg, _wkt )
                {
                   FSubtype             = DRAROVEL_CSProjType.Pseudocylindrical                        ;
                   FParametersSet       = DRAROVEL_CSProjParametersSet.CentralMeridian
                                        | DRAROVEL_CSProjParametersSet.FalseEasting
                                        | DRAROVEL_CSProjParametersSet.FalseNorthing                   ;
                   FIsPureCylindrical   = false                                                    ;
                   FIsRevertible        = true                                                     ;
                   FIsEllipsoid         = true                                                     ;
                   FIsSpheroid          = true                                                     ;
                   FDescription         = "(Sanson-Flamsteed)"                                     ;
                   FM                   = 1.0 ;
                   FNP                  = 0.0 ;
                   FIsSin               = false ;
                   // Runs last so that FEn, FR and FC reflect the constants above; subclasses set
                   // their own constants and call datumChanged again.
                   datumChanged() ;
                }

                /// <inheritdoc/>
                public override DRAROVEL_CSProjAbstract CreateCopy()
                {
                    // Rebuilt through the constructor from EPSG and WKT, so datumChanged reruns
                    // for the copy.
                    DRAROVEL_CSProjAbstract obj = new DRAROVEL_CSProjSinusoidal( EPSG, WKT ) ;
                    return obj ;
                }

                /// <inheritdoc/>
                public override void Project3D_Ref( ref DRAROVEL_Point3D _coords )
                {
                    double sVar,sVar2 ;
                    sVar  = 0.0 ;
                    sVar2 = 0.0 ;
                    int i ;

                    double l,t ;
                    l = 0.0 ;
                    t = 0.0 ;
                    double x = 0.0 ;
                    double y = 0.0 ;

                    projectPre( _coords, ref l, ref t ) ;
                    // An invalid setup yields the 1.7e308 marker for both coordinates.
                    if( !FIsValid )
                    {
                        projectPost( ref _coords, 1.7e308, 1.7e308 ) ;
                        return ;
                    }

                    if( FEccentricity != 0.0 )
                    {
                        LorlaRel.RTL.__Global.SinCos( t, ref sVar, ref sVar2 ) ;
                        // On an ellipsoid, y is the meridional arc length up to latitude t.
                        y = mlfn( t, sVar, sVar2, FEn ) ;
                        x = l * sVar2 / ( Math.Sqrt( 1.0 - FEccentricity * sVar * sVar ) ) ;
                    }
                    else
                    {
                        if( FNP == 0.0 )
                        {
                            if( FM != 1.0 )
                            {
                                // aasin brings FM·sin(t) back to a latitude. When FM is 1, t
                                // is left unchanged.
                                t = aasin( FM * Math.Sin( t ) ) ;
                            }
                        }
                        else
                        {
                            // General sinusoidal
                            sVar = FM * Math.Sin( t ) ;
                            // sVar now holds the target FM·sin(latitude). Each pass stores the
                            // residual of FNP·t + sin t − target in sVar2 and takes a Newton step
                            // with the derivative FNP + cos t, starting from t = latitude.
                            i = 8 ;
                            while( i > 0 )
                            {
                                sVar2 = FNP * t + Math.Sin( t ) - sVar ;
                                t -= sVar2 / ( FNP + Math.Cos( t ) ) ;
                                // The residual tested here is the one computed before this step; a
                                // break on any pass leaves i above 0.
                                if( Math.Abs( sVar2 ) < 1.0e-7 )
                                {
                                    break ;
                                }
                                i-- ;
                            }

                            // i reaches 0 only when all 8 steps run out; the point is then
                            // reported as unprojectable.
                            if( i == 0 )
                            {
                                FError = 100 ;
                                projectPost( ref _coords, 1.7e308, 1.7e308 ) ;
                                return ;
                            }
                        }
                        // Here t is the solved auxiliary angle, not the latitude. Example with FNP
                        // = 1 and FM = 1 + pi/2 at latitude 0: the first residual is 0, the loop
                        // breaks, and x = 2·FC·l with y = 0.
                        x = FC * l * ( FNP + Math.Cos( t ) ) ;
                        y = FR * t ;
                    }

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

                    if( FEccentricity != 0.0 )
                    {
                        // Inverts y = mlfn(latitude) back to a latitude.
                        t = invMlfn( y, FEccentricity * FEccentricity, FEn ) ;
                        // A value above 3.4e38 from invMlfn means the arc could not be inverted.
                        if( t > 3.4e38 )
                        {
                            unprojectPost( ref _coords, 1.7e308, 1.7e308 ) ;
                            return ;
                        }

                        double sl0 = Math.Abs( t ) ;
                        // Inside the poles, cos t is nonzero, so longitude reverses the forward x
                        // formula.
                        if( sl0 < Math.PI/2 )
                        {
                            double sVar = Math.Sin(t) ;
                            l = x * Math.Sqrt(1.0 - FEccentricity * sVar * sVar ) / Math.Cos( t ) ;
                        }
                        else if( sl0 - 1.0E-10 < Math.PI/2 )
                        {
                            // Within 1e-10 beyond the pole, cos t is effectively 0, so longitude
                            // is set to 0 instead of dividing by it.
                            l = 0.0 ;
                        }
                        else
                        {
                            // Farther beyond the pole the arc matches no latitude, so error 100
                            // and the marker are returned.
                            FError = 100 ;
                            unprojectPost( ref _coords, 1.7e308, 1.7e308 ) ;
                            return ;

                        }

                    }
                    else
                    {
                        // After division by FR, y is the auxiliary angle that the forward pass
                        // solved for.
                        y /= FR ;
                        if( FNP != 0.0 )
                        {
                            // FNP·y + sin y over FM gives sin(latitude), which undoes the Newton
                            // equation directly.
                            t = aasin( ( FNP * y + Math.Sin( y ) ) / FM ) ;
                        }
                        else
                        {
                            if( FM != 1.0 )
                            {
                                t = aasin( Math.Sin( y ) / FM ) ;
                            }
                            else
                            {
                                // Plain sinusoidal case: y is already the latitude.
                                t = y ;
                            }
                        }
                        // Uses the auxiliary angle y, matching the forward x = FC·l·(FNP + cos t).
                        l = x / ( FC * ( FNP + Math.Cos( y ) ) ) ;

                    }

                    unprojectPost( ref _coords, l, t ) ;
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
                        return typeof( DRAROVEL_CSProjSinusoidal ) ;
                    }

                    /// <inheritdoc/>
                    public override object @new( int _epsg, string _wkt )
                    {
                        // Builds a fresh plain sinusoidal projection through the full constructor.
                        return new DRAROVEL_CSProjSinusoidal( _epsg, _wkt ) ;
                    }
                }
            #endregion // public procedures
    }
}
