/*
 * Provides only the forward direction: Project3D_Ref turns longitude and latitude into planar X
 * and Y. No Unproject3D_Ref override is given, which matches FIsRevertible being false. Exact
 * special cases handle the central meridian, the equator, the bounding meridians at ±π/2 and the
 * poles, each within 1e-10 rad. Every other point goes through a closed-form evaluation whose
 * divisions are safe only because those cases were ruled out first.
 */
namespace LorlaRel.RENNORIX {

    /// <summary>
    ///   Nicolosi Globular.
    /// </summary>
    public class DRAROVEL_CSProjNicolosiGlobular
        : DRAROVEL_CSProjAbstract
    {
        /// <inheritdoc/>
        protected internal override void datumChanged(
            )
        {
            base.datumChanged();

        }

        /// <summary>
        ///  Constructor.
        /// </summary>
        /// <param name="_epsg">
        ///   EPSG number</param>
        /// <param name="_wkt">
        ///   OGC WKT string </param>
        public DRAROVEL_CSProjNicolosiGlobular(
          int _epsg,
          string _wkt
        )
          : base(_epsg, _wkt)
        {
            FSubtype = DRAROVEL_CSProjType.Pseudocylindrical;
            FParametersSet = DRAROVEL_CSProjParametersSet.CentralMeridian;
            FIsPureCylindrical = false;
            // There is no inverse here, so this projection is flagged as not revertible.
            FIsRevertible = false;
            FIsEllipsoid = false;
            FIsSpheroid = true;
            FDescription = "";

            datumChanged();
        }

        /// <inheritdoc/>
        public override DRAROVEL_CSProjAbstract CreateCopy(
          )
        {
            DRAROVEL_CSProjAbstract prj = new DRAROVEL_CSProjNicolosiGlobular(EPSG, WKT);

            return prj;
        }

        /// <inheritdoc/>
        public override void Project3D_Ref(
            ref DRAROVEL_Point3D _coords
            )
        {
            // The helper variables are given starting values because only the general branch below
            // assigns them.
            double lambda = 0, phi = 0;

            double al=0, a2=0, m=0, xl=0, g=0, x2=0, q=0, t=0, yl ;
            projectPre(_coords, ref lambda, ref phi);
            if (!FIsValid) {
                projectPost(ref _coords, 1.7e+308, 1.7e+308);
                return;
            }

            double x, y;
            // On the central meridian, x stays 0 and y is the latitude itself.
            if (global::System.Math.Abs(lambda) < 1e-10) {
                x = 0.0;
                y = phi;
            } else if (global::System.Math.Abs(phi) < 1e-10) {
                // On the equator, y is 0 and x is the longitude unchanged.
                x = lambda;
                y = 0.0;
            } else if (global::System.Math.Abs(global::System.Math.Abs(lambda) -
                       (System.Math.PI/2.0)) < 1e-10) {
                // On the bounding meridians the point lies on a circle of radius π/2. For example,
                // λ = π/2 and φ = π/6 give x ≈ 1.360 and y ≈ 0.785.
                x = lambda * global::System.Math.Cos(phi);
                y = (System.Math.PI/2.0) * global::System.Math.Sin(phi);
            } else if (global::System.Math.Abs(global::System.Math.Abs(phi) - (System.Math.PI/2.0))
                       < 1e-10) {
                // Both poles map onto the central meridian at y = ±π/2.
                x = 0.0;
                y = phi;
            } else {
                // In this branch λ is neither 0 nor ±π/2, so al is finite and nonzero. For λ = π/4
                // it is 2 - 0.5 = 1.5.
                al = (System.Math.PI / 2.0) / lambda - lambda / (System.Math.PI / 2.0);
                a2 = phi / (System.Math.PI / 2.0);
                xl = global::System.Math.Sin(phi);
                // For 0 < |φ| < π/2, |sin φ| is greater than |2φ/π|, so the divisor xl - a2 is
                // never zero here.
                m = (1.0 - a2 * a2) / (xl - a2);
                g = al / m;
                // g becomes (al/m)², which is strictly positive, so the divisions by 1 + g and by
                // g below stay finite.
                g=g*g;
                x2 = (al * xl / m - 0.5 * al) / (1.0 + g);
                yl = (xl / g + 0.5 * m) / (1.0 + 1.0 / g);
                t = global::System.Math.Cos(phi);
                t=global::System.Math.Sqrt(x2 * x2 + t * t / (1.0 + g));
                // q takes the sign of λ, which places points west of the central meridian at
                // negative x.
                if (lambda < 0.0) {
                    q = -t;
                } else {
                    q = t;
                }
                x= (System.Math.PI / 2.0) * (x2 + q);
                y = global::System.Math.Sqrt(yl * yl - (xl * xl / g + m * xl - 1.0) /
                                          (1.0 + 1.0 / g));
                // The root gets a minus sign for northern and zero latitudes and a plus sign for
                // southern ones. It is then offset by yl and scaled by π/2.
                if (phi >= 0.0) {
                    y = -y;
                }

                y = (System.Math.PI / 2.0) * (yl + y);
            }
            // All five branches end in this single projectPost call with their x and y.
            projectPost(ref _coords, x, y);
        }
        #region .NET
        /// <inheritdoc/>
        public override DRAROVEL_CSProjAbstract.MetaClass GetMetaClass(
          )
        {
            // Returns the shared static Instance, whose @new builds this projection from EPSG and
            // WKT.
            return DRAROVEL_CSProjNicolosiGlobular.MetaClass.Instance;
        }

        /// <summary>
        ///   Metaclass for DRAROVEL_CSProjNicolosiGlobular.
        /// </summary>
        public class MetaClass : DRAROVEL_CSProjAbstract.MetaClass
        {
            /// <summary>
            ///   Default instance.
            /// </summary>
            public readonly static DRAROVEL_CSProjNicolosiGlobular.MetaClass Instance = new DRAROVEL_CSProjNicolosiGlobular.MetaClass();

            /// <summary>
            ///   Constructor.
            /// </summary>
            protected internal MetaClass(
            )
            {
            }

            /// <inheritdoc/>
            public override System.Type ActualType(
              )
            {
                return typeof(DRAROVEL_CSProjNicolosiGlobular);
            }

            /// <inheritdoc/>
            public override object @new(int _epsg, string _wkt)
            {
                return new DRAROVEL_CSProjNicolosiGlobular(_epsg, _wkt);
            }
        }
        #endregion
    }
}
