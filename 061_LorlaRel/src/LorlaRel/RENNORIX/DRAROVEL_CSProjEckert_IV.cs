/*
 * Maps longitude and latitude to Eckert IV plane coordinates on a sphere and back, as one concrete
 * DRAROVEL_CSProjAbstract. Project3D_Ref takes the angles from projectPre, solves an auxiliary
 * angle with a bounded Newton loop, scales it into x and y and passes them to projectPost.
 * Unproject3D_Ref runs a closed-form inverse between unprojectPre and unprojectPost. The
 * constructor sets the capability flags and then calls datumChanged, which reruns base datum setup
 * and recomputes the full extent. The nested MetaClass singleton reports the type and builds new
 * instances from an EPSG code and a WKT string.
 */
using System ;
using LorlaRel.RTL ;
namespace LorlaRel.RENNORIX
{
        /// <summary>
        /// Eckert IV projection (spheroidal).
        /// </summary>
        public class DRAROVEL_CSProjEckert_IV : DRAROVEL_CSProjAbstract
        {
            #region protected procedures
                /// <inheritdoc/>
                protected internal override void datumChanged()
                {
                    // Base setup runs before fullExtent, so the extent is computed after the datum
                    // change has been applied.
                    base.datumChanged() ;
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
                public DRAROVEL_CSProjEckert_IV( int _epsg, string _wkt )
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

                   // Called last, so datum setup and the extent run with the flags above already
                   // assigned.
                   datumChanged() ;
                }

                /// <inheritdoc/>
                public override DRAROVEL_CSProjAbstract CreateCopy()
                {
                    // The copy is rebuilt from EPSG and WKT through the constructor, so it goes
                    // through datumChanged again instead of copying fields.
                    DRAROVEL_CSProjAbstract obj = new DRAROVEL_CSProjEckert_IV( EPSG, WKT ) ;
                    return obj ;
                }

                /// <inheritdoc/>
                public override void Project3D_Ref( ref DRAROVEL_Point3D _coords )
                {
                    double phi, tphi, c = 0.0, s = 0.0;
                    int    i;

                    double l,t ;
                    l = 0.0 ;
                    t = 0.0 ;

                    projectPre( _coords, ref l, ref t ) ;
                    // An invalid projection still writes a result: both coordinates get 1.7e308,
                    // the marker for points that cannot be projected.
                    if( !FIsValid )
                    {
                        projectPost( ref _coords, 1.7e308, 1.7e308 ) ;
                        return ;
                    }

                    // Solve half latitude angle using Newton's method.
                    phi = 3.5707963267948966 * Math.Sin(t);
                    // tphi holds t² only for the start value; inside the loop it is reused as the
                    // Newton step.
                    tphi = t * t;
                    t *= 0.895168 + tphi * (0.0218849 + tphi *  0.00826809);
                    i = 6;
                    while( i > 0)
                    {
                        // Judging by the derivative below, c receives the sine of t and s the
                        // cosine.
                        LorlaRel.RTL.__Global.SinCos( t, ref c, ref s ) ;
                        // The step is f/f′ for f(t) = t + sin t·(cos t + 2) − phi, whose
                        // derivative is 1 + cos t·(cos t + 2) − sin² t. Example: with phi = 0 and
                        // t = 0, f is 0 and the loop stops on the first pass.
                        tphi = (t + c * ( s + 2.0) - phi) /
                              (1.0 + s * ( s + 2.0) - c * c);
                        t -= tphi ;
                        // Stops once a step is smaller than 1e-7 radians; at most 6 steps run.
                        if( Math.Abs(tphi) < 1.0e-7 )
                        {
                            break;
                        }
                        i--;
                    }

                    double x,y ;
                    // i is 0 only when none of the 6 steps fell under the tolerance, because a
                    // break on the last pass leaves i at 1. The point then goes to the pole edge:
                    // these are the general formulas evaluated at t = ±pi/2, where cos t is 0 and
                    // sin t is ±1.
                    if( i == 0 )
                    {
                       x = 0.42223820031577120149 * l ;
                       if( t < 0 )
                       {
                           y = -1.3265004281770023 ;
                       }
                       else
                       {
                           y = 1.3265004281770023 ;
                       }
                    }
                    else
                    {
                        // Example: t = 0 gives x = 2·0.42223820031577120149·l and y = 0.
                        x = 0.42223820031577120149 * l * ( 1 + Math.Cos( t ) ) ;
                        y = 1.3265004281770023 * Math.Sin( t ) ;
                    }

                    projectPost( ref _coords, x, y ) ;
                }

                /// <inheritdoc/>
                public override void Unproject3D_Ref( ref DRAROVEL_Point3D _coords )
                {
                    double t,r ;
                    double l ;
                    double x,y ;
                    x = 0.0 ;
                    y = 0.0 ;

                    unprojectPre( _coords, ref x, ref y ) ;

                    // aasin keeps the argument inside the sine's range before t is recovered.
                    // For example, y = 1.3265004281770023 gives t = pi/2.
                    t = aasin( y / 1.3265004281770023 ) ;
                    // r is cos t and is used both in the longitude divisor and in the latitude
                    // formula.
                    r = Math.Cos( t ) ;
                    l = x / ( 0.42223820031577120149 * ( 1 + r ) ) ;
                    // Rebuilds the latitude from the same expression t + sin t·(cos t + 2) that
                    // the forward pass set equal to 3.5707963267948966·sin(latitude).
                    t = aasin( ( t + Math.Sin( t ) * ( r + 2 ) ) / 3.5707963267948966 ) ;

                    unprojectPost( ref _coords, l, t ) ;
                }

                /// <inheritdoc/>
                public override DRAROVEL_CSProjAbstract.MetaClass GetMetaClass()
                {
                    // Every instance returns the same shared MetaClass singleton.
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
                    /// Creates the single shared Instance once, when the metaclass is first used.
                    /// </summary>
                    static MetaClass()
                    {
                        Instance = new MetaClass( ) ;
                    }

                    /// <inheritdoc/>
                    public override Type ActualType()
                    {
                        return typeof( DRAROVEL_CSProjEckert_IV ) ;
                    }

                    /// <inheritdoc/>
                    public override object @new( int _epsg, string _wkt )
                    {
                        // Factory entry point; it goes through the full constructor and so through
                        // datumChanged.
                        return new DRAROVEL_CSProjEckert_IV( _epsg, _wkt ) ;
                    }
                }
            #endregion // public procedures
    }
}
