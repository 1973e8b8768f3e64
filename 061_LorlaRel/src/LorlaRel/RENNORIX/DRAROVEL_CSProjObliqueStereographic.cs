/*
 * Projects ellipsoidal coordinates to an oblique stereographic plane and back by way of a
 * conformal sphere. datumChanged, which the constructor calls, fills the shared fields from the
 * eccentricity, origin latitude and scale factor. Project3D_Ref maps latitude and longitude onto
 * the sphere with toConformal and then applies the spherical stereographic formula.
 * Unproject3D_Ref inverts that formula and recovers geodetic latitude with the fixed-point loop in
 * fromConformal. Both directions read the same fields, so their results depend on datumChanged
 * having run for the current datum.
 */
namespace LorlaRel.RENNORIX
{
    #region Usings

    #pragma warning disable 1591

    using System;

    using LorlaRel.RTL;
    using static LorlaRel.RTL.__Global;

    #endregion Usings

    /// <summary>
    ///   Oblique_Stereographic Projection.
    /// </summary>
    public class DRAROVEL_CSProjObliqueStereographic : DRAROVEL_CSProjAbstract
    {
        /// <summary>
        /// Conformal-sphere values set by datumChanged: the origin's conformal latitude with its
        /// cosine and sine, twice the radius factor, the exponent applied to longitude and tangent
        /// terms, the constant tying latitude to conformal latitude, the eccentricity, and half of
        /// exponentN times the eccentricity.
        /// </summary>
        internal double conformalLatOrigin;
        internal double cosConformalLatOrigin;
        internal double sinConformalLatOrigin;
        internal double doubleRadius;
        internal double exponentN;
        internal double constantC;
        internal double eccentricity;
        internal double halfExponentE;

        /// <summary>
        /// Returns ((1 - value) / (1 + value)) raised to exponent. With value = e·sin(latitude) it
        /// is the ellipsoid correction term, and a negated exponent gives its reciprocal.
        /// </summary>
        internal double eccentricityFactor(double value, double exponent)
        {
            double result =
                Power((1 - value) / (1 + value), exponent);
            return result;
        }

        /// <summary>
        /// With h = sin φ and z squared to cos²φ, radiusFactor = sqrt(1-e²)/(1-e²sin²φ), exponentN
        /// = sqrt(1 + e²cos⁴φ/(1-e²)) and the conformal latitude is asin(sin φ / exponentN). For e
        /// = 0 this gives exponentN = 1, radiusFactor = 1, a conformal latitude equal to φ and
        /// constantC = 1. eccentricity, exponentN, halfExponentE and constantC are stored in
        /// fields, while the other two results return through ref.
        /// </summary>
        internal void computeConstants(double eccentricityValue, double latitude, ref double conformalLatitude, ref double radiusFactor)
        {
            double h = 0, z = 0;

            double ba = eccentricityValue;
            double bk = eccentricityValue * eccentricityValue;
            eccentricity = ba;

            SinCos(latitude, ref h, ref z);
            z = z * z;
            radiusFactor = Sqrt(1 - bk) / (1 - bk * h * h);
            exponentN = Sqrt(1 + bk * z * z / (1 - bk));
            conformalLatitude = ArcSin(h / exponentN);
            halfExponentE = 0.5 * exponentN * eccentricityValue;
            constantC = Tan(0.5 * conformalLatitude + 0.7853981633974483) / (Power(Tan(0.5 * latitude + 0.7853981633974483), exponentN) * eccentricityFactor(eccentricity * h, halfExponentE));
        }

        /// <summary>
        /// Overwrites latitude with its conformal latitude, using constantC and exponentN, and
        /// scales longitude by exponentN. The fields must already hold values from
        /// computeConstants.
        /// </summary>
        internal void toConformal(ref double longitude, ref double latitude)
        {
            latitude = 2 * Math.Atan(constantC * Power(Tan(0.5 * latitude + 0.7853981633974483), exponentN) * eccentricityFactor(eccentricity * Sin(latitude), halfExponentE)) - 0.5 * Math.PI;
            longitude = exponentN * longitude;
        }

        /// <inheritdoc/>
        protected internal override void datumChanged()
        {
            double _F1 = 0;

            // Base handling runs before FEccentricity, FLat0 and FParameters are read below.
            base.datumChanged();

            FK0 = FParameters.ScaleFactor;
            computeConstants(FEccentricity, FLat0, ref conformalLatOrigin, ref _F1);
            SinCos(conformalLatOrigin, ref sinConformalLatOrigin, ref cosConformalLatOrigin);
            // Twice the radius factor is the diameter term used by both projection directions.
            doubleRadius = 2 * _F1;

            set_Validity(FParameters.CentralMeridian,
                         1.570621793869697,
                         -3.141418120664594,
                         3.141418120664594,
                         0,
                         1.570621793869697,
                         -3.141418120664594,
                         3.141418120664594
                         );
        }

        /// <summary>
        ///  Reserved.
        /// </summary>
        /// <param name="_wkt">given WKT definition</param>
        /// <param name="_epsg">EPGS code (if exists) or 0</param>
        public DRAROVEL_CSProjObliqueStereographic(
            int _epsg,
            string _wkt
        )
            : base(_epsg, _wkt)
            {
                #region Reserved
                
                FSubtype = DRAROVEL_CSProjType.Azimuthal;

                FParametersSet = 271;

                FIsPureCylindrical = false;

                FIsRevertible = true;
                FIsEllipsoid = true;
                FIsSpheroid = false;
                #endregion Reserved

                FDescription = "(Rousilhe)";

                // Computing the constants here lets a new instance project without a separate
                // datumChanged call.
                datumChanged();
            }

        /// <inheritdoc/>
        override public DRAROVEL_CSProjAbstract CreateCopy()
        {
            DRAROVEL_CSProjAbstract csnew;

            // The copy is rebuilt from the EPSG code and WKT, so its constructor recomputes the
            // constants instead of copying fields.
            csnew = new DRAROVEL_CSProjObliqueStereographic(
                                  EPSG,
                                  WKT
                                  );
            return csnew;
        }

        /// <inheritdoc/>
        public override void Project3D_Ref(ref DRAROVEL_Point3D _coords)
        {
            double h = 0, z = 0, C, m;
            double dh = 0, dz = 0;

            projectPre(_coords, ref dh, ref dz);

            // When FIsValid is false after projectPre, both outputs are set to 1.7e308 and no
            // conversion is done.
            if (!FIsValid)
            {
                projectPost(ref _coords, 1.7e308, 1.7e308);
                return;
            }

            toConformal(ref dh, ref dz);
            // z receives the sine and h the cosine of the conformal latitude, the same
            // sine-then-cosine order used in datumChanged.
            SinCos(dz, ref z, ref h);
            C = Cos(dh);
            // At the origin itself (conformal latitude conformalLatOrigin, longitude 0) the
            // denominator is 1 + sin² + cos² = 2. That gives m = FK0·doubleRadius/2, and both
            // outputs below are 0.
            m = FK0 * doubleRadius / (1 + sinConformalLatOrigin * z + cosConformalLatOrigin * h * C);

            double __fvar1 = m * h * Sin(dh);;
            double __fvar2 = m * (cosConformalLatOrigin * z - sinConformalLatOrigin * h * C);;

            projectPost(ref _coords, __fvar1, __fvar2);
        }

        /// <summary>
        /// Carries the projection and coordinates into the static inverse helper so it can set
        /// FError and write results into the same coordinates.
        /// </summary>
        internal struct UnprojectContext
        {
            public DRAROVEL_CSProjObliqueStereographic projection;
            public DRAROVEL_Point3D _coords;
        }

        /// <summary>
        /// Same formula as eccentricityFactor; the context argument is not used.
        /// </summary>
        internal static double eccentricityFactorStatic(
                                      ref UnprojectContext context,
                                      double u,
                                      double v
                                      )
        {
            double result;

            result = Power((1 - u) / (1 + u), v);
            return result;
        }

        /// <summary>
        /// Inverts toConformal. Longitude is divided by exponentN, and latitude is found by
        /// fixed-point iteration that starts from the conformal latitude. If 20 passes end without
        /// convergence, FError becomes 100, the context coordinates get 1.7e308, and xlam and ylam
        /// stay unchanged.
        /// </summary>
        internal static void fromConformal(
                                    ref UnprojectContext context,
                                    ref double xlam,
                                    ref double ylam
                                    )
        {
            double dl, D1;
            int j;

            double @_fcse1 = xlam / context.projection.exponentN;
            double @_fcse2 =
                Power(Tan(0.5 * ylam + 0.7853981633974483) / context.projection.constantC, 1 / context.projection.exponentN);
            D1 = ylam;
            j = 20;
            dl = 0;

            // Each pass applies the correction factor with exponent -e/2 to the fixed tangent
            // term. Because break leaves j above zero, only a full run of 20 passes without a
            // change below 1E-14 reaches the failure branch.
            while (j > 0)
            {
                /* fixed point 20 iterations */
                dl = 2 * Math.Atan(@_fcse2 * eccentricityFactorStatic(ref context,
                                        context.projection.eccentricity * Sin(D1), -0.5 * (context.projection.eccentricity)))
                       - 0.5 * Math.PI;

                if (Math.Abs(dl - D1) < 1E-14)
                    break;
                D1 = dl;

                j = j - 1;
            }

            if (j == 0)
            {
                context.projection.FError = 100;
                context.projection.projectPost(ref context._coords, 1.7e308, 1.7e308);

                return;
            }

            xlam = @_fcse1;
            ylam = dl;
        }

        /// <inheritdoc/>
        public override void Unproject3D_Ref(ref DRAROVEL_Point3D _coords)
        {
            UnprojectContext context;

            double Z = 0, G, P, I = 0;
            double dv = 0;
            double dp = 0;
            double dq;
            double ds;
            context.projection = this;
            context._coords = _coords;
            try
            {
                unprojectPre(context._coords, ref dv, ref dp);

                // Removing the scale factor first lets the spherical inverse below work on the
                // unscaled sphere.
                dv /= FK0;
                dp /= FK0;
                G = Hypot(dv, dp);

                // G is the distance from the origin, and the general formulas divide by it. A zero
                // distance therefore maps straight to the origin's conformal latitude and zero
                // longitude.
                if (G != 0)
                {
                    P = 2 * ArcTan2(G, this.doubleRadius);
                    SinCos(P, ref Z, ref I);
                    ds = ArcSin(I * this.sinConformalLatOrigin + dp * Z * this.cosConformalLatOrigin / G);
                    dq = ArcTan2(dv * Z, G * this.cosConformalLatOrigin * I - dp * this.sinConformalLatOrigin * Z);
                }
                else
                {
                    ds = this.conformalLatOrigin;
                    dq = 0;
                }
                fromConformal(ref context, ref dq, ref ds);

                unprojectPost(ref context._coords, dq, ds);
            }
            finally
            {
                // Runs even when an exception escapes, so the caller's _coords receives whatever
                // fromConformal or unprojectPost wrote into context._coords.
                _coords = context._coords;
            }
        }

        /// <inheritdoc/>
        public override DRAROVEL_CSProjAbstract.MetaClass GetMetaClass()
        {
            // Returns the shared MetaClass singleton, which reports this class through ActualType
            // and builds new instances from an EPSG code and WKT.
            return MetaClass.Instance;
        }

        /// <summary>
        /// Metaclass instance.
        /// </summary>
        public class MetaClass : DRAROVEL_CSProjAbstract.MetaClass
        {
            /// <summary>
            /// Metaclass instance.
            /// </summary>
            public static new readonly MetaClass Instance = new MetaClass();

            /// <inheritdoc/>
            protected internal MetaClass()
            {
            }

            /// <inheritdoc/>
            public override Type ActualType()
            {
                return typeof(DRAROVEL_CSProjObliqueStereographic);
            }

            /// <inheritdoc/>
            public override object @new(int _epsg, string _wkt)
            {
                return new DRAROVEL_CSProjObliqueStereographic(_epsg, _wkt);
            }
        }
    }
}
