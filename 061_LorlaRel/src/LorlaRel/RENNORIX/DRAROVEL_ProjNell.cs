/*
 * Holds two spherical pseudocylindrical projections that share x = λ(1 + cos a)/2, where a is the
 * angle each one returns as its y. The first finds that angle by Newton iteration when projecting
 * and inverts it in closed form. The second projects in closed form and uses Newton iteration to
 * unproject. Each datumChanged calls the base and then sets a validity window. For the second
 * class the latitude limit stops near 70° rather than 90°. When the setup is invalid, both forward
 * methods write 1.7e+308 to X and Y.
 */
namespace LorlaRel.RENNORIX {

    /// <summary>
    ///   Nell.
    /// </summary>
    public class DRAROVEL_CSProjNell
        : DRAROVEL_CSProjAbstract
    {
        /// <inheritdoc/>
        protected internal override void datumChanged(
            )
        {
            base.datumChanged();

            // The limits end at 179.99° of longitude and 89.99° of latitude, expressed in radians.
            set_Validity(FParameters.CentralMeridian,
                         +System.Math.PI * (1.0 - 1.0 / 18000.0),
                         0, (System.Math.PI / 2.0) * (1.0 - 1.0 / 9000.0));
        }

        /// <summary>
        ///  Constructor.
        /// </summary>
        /// <param name="_epsg">
        ///   EPSG number</param>
        /// <param name="_wkt">
        ///   OGC WKT string </param>
        public DRAROVEL_CSProjNell(
            int _epsg,
            string _wkt
            )
            : base(_epsg, _wkt)
        {
            FSubtype = DRAROVEL_CSProjType.Pseudocylindrical;
            FParametersSet = DRAROVEL_CSProjParametersSet.FalseoriginPositive ;
            FIsPureCylindrical = false;
            FIsRevertible = true;
            FIsEllipsoid = false;
            FIsSpheroid = true;
            FDescription = "";

            datumChanged();
        }

        /// <inheritdoc/>
        public override DRAROVEL_CSProjAbstract CreateCopy(
            )
        {
            // The copy is created from EPSG and WKT alone.
            DRAROVEL_CSProjAbstract prj = new DRAROVEL_CSProjNell(EPSG, WKT);

            return prj;
        }
        /// <inheritdoc/>
        public override void Project3D_Ref(
            ref DRAROVEL_Point3D _coords
            )
        {
            double lambda = 0, phi = 0;

            double k_, V = 0;
            int i;

            projectPre(_coords, ref lambda, ref phi);
            if (!FIsValid) {
                projectPost(ref _coords, 1.7e+308, 1.7e+308);
                return;
            }

            // Newton's method solves θ + sin θ = 2 sin φ for the auxiliary angle θ, which becomes
            // y directly. k_ holds the right-hand side.
            k_ = 2.0 * System.Math.Sin(phi);
            V = phi * phi;
            // The polynomial in φ² gives the starting guess that the loop then refines.
            phi *= 1.00371 + V * (-0.0935382 + V * -0.011412);
            // Runs at most 11 passes, with i going from 10 down to 0. It stops early once a Newton
            // step is below 1e-7, and otherwise the last estimate is used.
            for (i = 10 ; i >= 0; --i) {
                V = (phi + System.Math.Sin(phi) - k_) / (1.0 + System.Math.Cos(phi));
                phi -= V;
                if (System.Math.Abs(V) < 1e-7)
                    break;
            }

            // At the equator, φ = 0 gives a zero step and an immediate break, so x = λ and y = 0.
            // At a pole the root is about 1.106, so y ≈ 1.106 and x ≈ 0.72 λ.
            double x = 0.5 * lambda * (1.0 + System.Math.Cos(phi));
            double y = phi;

            projectPost(ref _coords, x, y);
        }

        /// <inheritdoc/>
        public override void Unproject3D_Ref(
            ref DRAROVEL_Point3D _coords
            )
        {
            double lon, lat, lambda = 0, phi = 0;

            unprojectPre(_coords, ref lambda, ref phi);
            // In the closed-form inverse, Y is the auxiliary angle itself. The longitude scale is
            // undone directly, and sin φ = (θ + sin θ)/2 restores the latitude.
            lon = 2.0 * lambda / (1 + System.Math.Cos(phi));
            lat = safeArcSin(0.5 * (phi + System.Math.Sin(phi)));
            unprojectPost(ref _coords, lon, lat);
        }

        #region .NET
        /// <inheritdoc/>
        public override DRAROVEL_CSProjAbstract.MetaClass GetMetaClass(
          )
        {
            // Returns the shared static Instance, whose @new builds this projection from EPSG and
            // WKT.
            return DRAROVEL_CSProjNell.MetaClass.Instance;
        }

        /// <summary>
        ///   Metaclass for DRAROVEL_CSProjNell.
        /// </summary>
        public class MetaClass : DRAROVEL_CSProjAbstract.MetaClass
        {
            /// <summary>
            ///   Default instance.
            /// </summary>
            public readonly static DRAROVEL_CSProjNell.MetaClass Instance = new DRAROVEL_CSProjNell.MetaClass();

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
                return typeof(DRAROVEL_CSProjNell);
            }

            /// <inheritdoc/>
            public override object @new(int _epsg, string _wkt)
            {
                return new DRAROVEL_CSProjNell(_epsg, _wkt);
            }
        }
        #endregion
    }

    /// <summary>
    ///   Nell-Hammer.
    /// </summary>
    public class DRAROVEL_CSProjNellHammer
        : DRAROVEL_CSProjAbstract
    {
        /// <inheritdoc/>
        protected internal override void datumChanged(
            )
        {
            base.datumChanged();

            // The latitude limit is 70° shrunk by 1/7000, about 69.99° in radians. That is
            // narrower than the near-90° window the other projections here use.
            set_Validity(FParameters.CentralMeridian,
                         +System.Math.PI * (1.0 - 1.0 / 18000.0),
                         0, ((70.0 / 180.0) * System.Math.PI) * (1.0 - 1.0 / 7000.0));
        }

        /// <summary>
        ///  Constructor.
        /// </summary>
        /// <param name="_epsg">
        ///   EPSG number</param>
        /// <param name="_wkt">
        ///   OGC WKT string </param>
        public DRAROVEL_CSProjNellHammer(
            int _epsg,
            string _wkt
            )
            : base(_epsg, _wkt)
        {
            FSubtype = DRAROVEL_CSProjType.Pseudocylindrical;
            FParametersSet = DRAROVEL_CSProjParametersSet.FalseoriginPositive ;
            FIsPureCylindrical = false;
            FIsRevertible = true;
            FIsEllipsoid = false;
            FIsSpheroid = true;
            FDescription = "";

            datumChanged();
        }

        /// <inheritdoc/>
        public override DRAROVEL_CSProjAbstract CreateCopy(
            )
        {
            // The copy is created from EPSG and WKT alone.
            DRAROVEL_CSProjAbstract prj = new DRAROVEL_CSProjNellHammer(EPSG, WKT);

            return prj;
        }
        /// <inheritdoc/>
        public override void Project3D_Ref(
            ref DRAROVEL_Point3D _coords
            )
        {
            double lambda = 0, phi = 0;

            projectPre(_coords, ref lambda, ref phi);
            if (!FIsValid) {
                projectPost(ref _coords, 1.7e+308, 1.7e+308);
                return;
            }

            double x = 0.5 * lambda * (1 + System.Math.Cos(phi));
            // No iteration is needed in this direction. At φ = 0 both terms vanish, and
            // subtracting tan(φ/2) keeps |y| below 2|φ|.
            double y = 2.0 * (phi - System.Math.Tan(0.5 * phi));

            projectPost(ref _coords, x, y);
        }

        /// <inheritdoc/>
        public override void Unproject3D_Ref(
            ref DRAROVEL_Point3D _coords
            )
        {
            double lon, lat, lambda = 0, phi = 0;

            double c, i, V;
            int j;

            unprojectPre(_coords, ref lambda, ref phi);

            // Newton's method solves V − tan(V/2) = Y/2 for the latitude V, starting from 0. Here
            // lat only holds the step, and the divisor 1 − 0.5/cos²(V/2) is the derivative of the
            // left-hand side.
            V = 0.0;
            c = 0.5 * phi;
            // Runs at most 10 passes, with j going from 9 down to 0, and breaks once a step is
            // below 1e-7. For Y = 0 the first step is 0, so V = 0 and lon = λ.
            for (j = 9; j >= 0; --j) {
                i = System.Math.Cos(0.5 * V);
                lat = (V - System.Math.Tan(V / 2) - c) / (1 - 0.5 / (i * i));
                V -= lat;
                if (System.Math.Abs(lat) < 1e-7)
                    break;
            }

            // When j ends at 0, V is set to ±π/2 according to its sign. lon = 2λ then equals 2λ/(1
            // + cos V) at V = ±π/2.
            if (j == 0) {                    /* possibly poles */
                if (V < 0 ) {
                    V = -System.Math.PI / 2 ;
                } else {
                    V = System.Math.PI / 2;
                }

                lon = 2.0 * lambda;
            } else {
                // Otherwise the forward x formula is inverted using the converged V.
                lon = 2.0 * lambda / (1 + System.Math.Cos(V));
            }
            unprojectPost(ref _coords, lon, V);
        }
        #region .NET
        /// <inheritdoc/>
        public override DRAROVEL_CSProjAbstract.MetaClass GetMetaClass(
          )
        {
            // Returns the shared static Instance, whose @new builds this projection from EPSG and
            // WKT.
            return DRAROVEL_CSProjNellHammer.MetaClass.Instance;
        }

        /// <summary>
        ///   Metaclass for DRAROVEL_CSProjNellHammer.
        /// </summary>
        public class MetaClass : DRAROVEL_CSProjAbstract.MetaClass
        {
            /// <summary>
            ///   Default instance.
            /// </summary>
            public readonly static DRAROVEL_CSProjNellHammer.MetaClass Instance = new DRAROVEL_CSProjNellHammer.MetaClass();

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
                return typeof(DRAROVEL_CSProjNellHammer);
            }

            /// <inheritdoc/>
            public override object @new(int _epsg, string _wkt)
            {
                return new DRAROVEL_CSProjNellHammer(_epsg, _wkt);
            }
        }
        #endregion
    }
}
