/*
 * Provides the Albers equal-area conic projection, plus a subclass that reuses the same math with
 * the second standard parallel pinned to a pole. datumChanged turns the standard parallels, the
 * latitude of origin and the eccentricity into the cone constants fN, fC, fRoa and fRho0. It uses
 * msfnz and qsfnz for an ellipsoid and closed sine forms for a sphere. Project3D_Ref and
 * Unproject3D_Ref branch on FEccentricitySq exactly as datumChanged does and read only the
 * constants that branch filled, so the three must stay in step. Both directions report failure as
 * FError 100 with 1.7e+308 coordinates. Each class has a MetaClass singleton that creates
 * instances from an EPSG code and WKT.
 */
namespace LorlaRel.RENNORIX
{
    using System;
    using System.Runtime.CompilerServices;
    using LorlaRel.RTL;
    using LorlaRel.Internal;

    /// <summary>
    ///   Albers Conical Equal Area projection.
    /// </summary>
    public class DRAROVEL_CSProjAlbers : DRAROVEL_CSProjAbstract
    {
        #region Private

        /// <summary>
        /// Equals m1² + n·q1 for an ellipsoid or cos²φ1 + 2n·sinφ1 for a sphere. Each direction
        /// subtracts a latitude term from it to get the squared cone radius.
        /// </summary>
        internal double fC;          // constant C
        internal double fRho0;       // rho0 radius about 0, 0
        internal double fN;          // n constant
        internal double fRoa;        // 1 / n
        /// <summary>
        /// Only the spherical branch of datumChanged sets this field, and only the spherical
        /// branches of the two transforms read it.
        /// </summary>
        internal double fQ0;         // 2 n
        /// <summary>
        /// Ellipsoid only. Unproject3D_Ref compares |arg| against it to snap the latitude to ±pi/2
        /// instead of calling auth.
        /// </summary>
        internal double fE_1;
        internal double fPhi1;       // first standard parallel
        internal double fPhi2;       // second standard parallel
        /// <summary>
        /// Coefficients from avp, recomputed on each ellipsoidal datumChanged.
        /// </summary>
        internal double[] fApa;

        #endregion // Private

        #region Overrides

        /// <inheritdoc/>
        protected internal override void datumChanged()
        {
            base.datumChanged();

            double cosphi = 0;
            double sinphi = 0;

            fPhi1 = FParameters.StandardParallel_1;
            fPhi2 = FParameters.StandardParallel_2;

            // Parallels that mirror each other across the equator would give n = 0 on a sphere,
            // since sinφ1 + sin(−φ1) = 0. The setup is rejected with error 101 and FIsValid false
            // before any constant is changed.
            if (Math.Abs(fPhi1 + fPhi2) < 1.0e-10)
            {
                FError = 101;
                FIsValid = false;
                return;
            }

            RTL.__Global.SinCos(fPhi1, ref sinphi, ref cosphi);

            // n starts as sinφ1. This is the final value when the two parallels coincide within
            // 1e-10 (ensec false).
            fN = sinphi;

            bool ensec = Math.Abs(fPhi1 - fPhi2) >= 1.0e-10;

            if (FEccentricitySq != 0)
            {
                fApa = avp(FEccentricitySq);
                double m1 = msfnz(sinphi, cosphi, FEccentricitySq);
                double q1 = qsfnz(sinphi, FEccentricity, FOneEs);

                if (ensec)
                {
                    // sinphi and cosphi are overwritten with the φ2 values only after m1 and q1
                    // have been taken from φ1.
                    RTL.__Global.SinCos(fPhi2, ref sinphi, ref cosphi);
                    double m2 = msfnz(sinphi, cosphi, FEccentricitySq);
                    double q2 = qsfnz(sinphi, FEccentricity, FOneEs);
                    fN = (m1 * m1 - m2 * m2) / (q2 - q1);
                }

                // Ellipsoid only; this is the value of q at the pole, which Unproject3D_Ref uses.
                fE_1 = 1 - 0.5 * FOneEs * Math.Log((1 - FEccentricity) / (1 +
                       FEccentricity)) / FEccentricity;
                fC = m1 * m1 + fN * q1;
                fRoa = 1 / fN;
                fRho0 = fRoa * Math.Sqrt(fC - fN * qsfnz(Math.Sin(FLat0),
                                              FEccentricity, FOneEs));
            }
            else
            {

                // Example for a sphere with the default parallels 29.5° and 45.5°: n = 0.5·(0.4924
                // + 0.7133) ≈ 0.6028, so fQ0 ≈ 1.2057 and fC ≈ 0.7575 + 1.2057·0.4924 ≈ 1.3512.
                if (ensec) fN = 0.5 * (fN + Math.Sin(fPhi2));
                fQ0 = fN + fN;
                // sinphi and cosphi still hold the φ1 values here, because only the ellipsoid
                // branch reloads them for φ2.
                fC = cosphi * cosphi + fQ0 * sinphi;
                fRoa = 1 / fN;
                // Radius of the latitude of origin, measured from the cone apex; both directions
                // use it to place y relative to that parallel.
                fRho0 = fRoa * Math.Sqrt(fC - fQ0 * Math.Sin(FLat0));
            }
            // The validity area is centred on the central meridian with latitude centre 0.
            set_Validity(FParameters.CentralMeridian,
                         3.141418120664594, 0, 1.570621793869697);
        }

        /// <inheritdoc/>
        public DRAROVEL_CSProjAlbers(
            int _epsg,
            string _wkt
        ) : base(_epsg, _wkt)
        {
            FSubtype = DRAROVEL_CSProjType.Conical;
            FParametersSet = DRAROVEL_CSProjParametersSet.CentralMeridian
                           | DRAROVEL_CSProjParametersSet.LatitudeOfOrigin
                           | DRAROVEL_CSProjParametersSet.FalseEasting
                           | DRAROVEL_CSProjParametersSet.FalseNorthing
                           | DRAROVEL_CSProjParametersSet.StandardParallel_1
                           | DRAROVEL_CSProjParametersSet.StandardParallel_2;
            FIsPureCylindrical = false;
            FIsRevertible = true;
            FIsEllipsoid = true;
            FIsSpheroid = true;
            FDescription = "Equal Area";

            // The defaults are set before datumChanged, so its first run sees two distinct
            // parallels and passes the symmetry check.
            FParameters.StandardParallel_1 = RTL.__Global.DegToRad(29.5);
            FParameters.StandardParallel_2 = RTL.__Global.DegToRad(45.5);
            datumChanged();
        }

        #endregion // Overrides

        #region Public

        /// <inheritdoc/>
        public override DRAROVEL_CSProjAbstract CreateCopy()
        {
            var obj = new DRAROVEL_CSProjAlbers(
                EPSG,
                WKT
            );
            return obj;
        }

        /// <inheritdoc/>
        public override void Project3D_Ref(ref DRAROVEL_Point3D _coords)
        {
            double x;
            double lam = 0;
            double phi = 0;
            double rho;
            projectPre(_coords, ref lam, ref phi);

            if (!FIsValid)
            {
                projectPost(ref _coords, 1.7e+308, 1.7e+308);
            }
            else
            {
                if (FEccentricitySq != 0)
                {
                    // x is the squared radius term C − n·q(φ) for an ellipsoid or C − 2n·sinφ for
                    // a sphere. A negative value has no real radius and is rejected as error 100.
                    x = fC - fN * qsfnz(Math.Sin(phi), FEccentricity, FOneEs);
                }
                else
                {
                    x = fC - fQ0 * Math.Sin(phi);
                }

                if (x < 0)
                {
                    FError = 100;
                    projectPost(ref _coords, 1.7e+308, 1.7e+308);
                }
                else
                {
                    rho = fRoa * Math.Sqrt(x);
                    // The angle around the apex is n·λ; for example, n = 0.6028 and λ = 1 rad give
                    // 0.6028 rad.
                    lam *= fN;

                    double xx = rho * Math.Sin(lam);
                    // Subtracting from fRho0 puts the latitude of origin at y = 0 on the central
                    // meridian.
                    double yy = fRho0 - rho * Math.Cos(lam);

                    projectPost(ref _coords, xx, yy);
                }
            }
        }

        /// <inheritdoc/>
        public override void Unproject3D_Ref(ref DRAROVEL_Point3D _coords)
        {
            double lam = 0;
            double phi = 0;
            double rho;
            double arg;
            double xx = 0;
            double yy = 0;
            unprojectPre(_coords, ref xx, ref yy);

            // Reverses the forward y formula, so (xx, yy) become offsets from the cone apex.
            yy = fRho0 - yy;
            rho = RTL.__Global.Hypot(xx, yy);
            if (rho != 0)
            {
                // With a negative n the radius and offsets are negated, so rho stays positive and
                // atan2 returns the same angle the forward pass built.
                if (fN < 0)
                {
                    rho = -rho;
                    xx = -xx;
                    yy = -yy;
                }
                // Dividing by fRoa is multiplying by n, so arg = rho·n.
                arg = rho / fRoa;
                if (FEccentricitySq != 0)
                {
                    arg = (fC - arg * arg) / fN;
                    // When |arg| is within 1e-7 of the polar q value, the latitude is set directly
                    // to ±pi/2 by its sign instead of being iterated.
                    if (Math.Abs(fE_1 - Math.Abs(arg)) > 1.0e-7)
                    {
                        phi = auth(arg, FEccentricity, FOneEs);
                        // A result from auth above 3.4e+38 is treated as failure.
                        if (phi > 3.4e+38)
                        {
                            FError = 100;
                            unprojectPost(ref _coords, 1.7e+308, 1.7e+308);
                            return;
                        }
                    }
                    else if (arg < 0)
                    {
                        phi = -LorlaRel.RTL.__Global.HALFPI;
                    }
                    else
                    {
                        phi = LorlaRel.RTL.__Global.HALFPI;
                    }
                }
                else
                {
                    arg = (fC - arg * arg) / fQ0;
                    // On a sphere arg is sinφ. Values outside [-1, 1] are clamped to ±pi/2 instead
                    // of being passed to ArcSin.
                    if (Math.Abs(arg) <= 1)
                        phi = RTL.__Global.ArcSin(arg);
                    else if (arg < 0)
                        phi = -LorlaRel.RTL.__Global.HALFPI;
                    else
                        phi = LorlaRel.RTL.__Global.HALFPI;
                }
                // Dividing by n undoes the forward scaling of longitude by n.
                lam = Math.Atan2(xx, yy) / fN;
            }
            else
            {
                // A point at the apex has no direction, so it maps to the pole on the side of n's
                // sign, with longitude 0.
                lam = 0;
                if (fN > 0)
                {
                    phi = LorlaRel.RTL.__Global.HALFPI;
                }
                else
                {
                    phi = -LorlaRel.RTL.__Global.HALFPI;
                }
            }

            unprojectPost(ref _coords, lam, phi);
        }

        /// <inheritdoc/>
        public override DRAROVEL_CSProjAbstract.MetaClass GetMetaClass()
        {
            return MetaClass.Instance;
        }
        #endregion

        #region MetaClass

        #region MetaClass

        /// <summary>
        /// Metaclass description.
        /// </summary>
        public new class MetaClass : DRAROVEL_CSProjAbstract.MetaClass
        {
            /// <summary>
            /// Singleton.
            /// </summary>
            public static readonly MetaClass Instance = new MetaClass();

            /// <summary>
            /// Singleton.
            /// </summary>
            protected internal MetaClass(
            )
            : base()
            { }

            /// <inheritdoc/>
            public override Type ActualType()
            {
                return typeof(DRAROVEL_CSProjAlbers);
            }

            /// <inheritdoc/>
            public override object @new(
                int _epsg,
                string _wkt
            )
            {
                return new DRAROVEL_CSProjAlbers(_epsg, _wkt);
            }
        }
        #endregion // MetaClass

        #endregion // MetaClass

        #region private methods
        #endregion // private methods
    }

    /// <summary>
    ///   Lambert Conformal Conic projection.
    /// </summary>
    public class DRAROVEL_CSProjLambert : DRAROVEL_CSProjAlbers
    {
        #region Private

        #endregion // Private

        #region Overrides

        /// <inheritdoc/>
        protected internal override void datumChanged()
        {
            // The second parallel is forced to +pi/2 or -pi/2 by its sign before the Albers setup
            // runs; the constructor's default of 0 therefore becomes +pi/2.
            if (FParameters.StandardParallel_2 < 0)
                FParameters.StandardParallel_2 = -( System.Math.PI / 2 );
            else
                FParameters.StandardParallel_2 = ( System.Math.PI / 2 );

            // The Albers setup then runs with φ2 at the pole. The symmetry check still applies to
            // φ1 + φ2.
            base.datumChanged();

            set_Validity(FParameters.CentralMeridian,
                         3.141418120664594, 0, 1.570621793869697);
        }

        /// <inheritdoc/>
        public DRAROVEL_CSProjLambert(
            int _epsg,
            string _wkt
        ) : base(_epsg, _wkt)
        {
            FSubtype = DRAROVEL_CSProjType.Conical;
            FParametersSet = DRAROVEL_CSProjParametersSet.CentralMeridian
                           | DRAROVEL_CSProjParametersSet.LatitudeOfOrigin
                           | DRAROVEL_CSProjParametersSet.FalseEasting
                           | DRAROVEL_CSProjParametersSet.FalseNorthing
                           | DRAROVEL_CSProjParametersSet.StandardParallel_1
                           | DRAROVEL_CSProjParametersSet.StandardParallel_2;
            FIsPureCylindrical = false;
            FIsRevertible = true;
            FIsEllipsoid = true;
            FIsSpheroid = true;
            FDescription = "Equal Area";

            // Example on a sphere: φ1 = φ2 = pi/2 gives ensec false and n = sin(pi/2) = 1. Then
            // fQ0 = 2, fC ≈ 0 + 2·1 = 2, and fRho0 = sqrt(2 − 2·sin lat0).
            FParameters.StandardParallel_1 = ( System.Math.PI / 2 );
            FParameters.StandardParallel_2 = 0;
            datumChanged();
        }
        #endregion // Overrides

        #region Public

        /// <inheritdoc/>
        public override DRAROVEL_CSProjAbstract CreateCopy()
        {
            var obj = new DRAROVEL_CSProjLambert(
                EPSG,
                WKT
            );
            return obj;
        }

        /// <inheritdoc/>
        public override DRAROVEL_CSProjAbstract.MetaClass GetMetaClass()
        {
            return MetaClass.Instance;
        }

        #endregion // Public

        #region MetaClass
        #region MetaClass

        /// <summary>
        /// Metaclass description.
        /// </summary>
        public new class MetaClass : DRAROVEL_CSProjAlbers.MetaClass
        {
            /// <summary>
            /// Singleton.
            /// </summary>
            public static readonly MetaClass Instance = new MetaClass();

            /// <summary>
            /// Singleton.
            /// </summary>
            protected internal MetaClass(
            )
            : base()
            { }

            /// <inheritdoc/>
            public override Type ActualType()
            {
                return typeof(DRAROVEL_CSProjLambert);
            }

            /// <inheritdoc/>
            public override object @new(
                int _epsg,
                string _wkt
            )
            {
                return new DRAROVEL_CSProjLambert(_epsg, _wkt);
            }
        }
        #endregion
        #endregion
    }
}
