/*
 * Maps longitude and latitude to planar coordinates with the Airy azimuthal projection on a
 * sphere; it works in the forward direction only. datumChanged reads the azimuth and the latitude
 * of origin from FParameters. It derives the constant fHalfCscBeta, picks one of four modes and
 * stores the values that Project3D_Ref reads later. The constructor calls datumChanged once, so
 * these fields are filled before any point is projected. Project3D_Ref takes its input through
 * projectPre, computes x and y for the current mode and passes them to projectPost. A point it
 * cannot map goes out as a 1.7e+308 pair, with FError set to 100 when the point is out of range.
 */
using System;
using LorlaRel.Internal;
using LorlaRel.RENNORIX;
using LorlaRel.RTL;

namespace LorlaRel.RENNORIX
{
    /// <summary>
    ///   Airy  projection.
    /// </summary>
    public class DRAROVEL_CSProjAiry : DRAROVEL_CSProjAbstract
    {

        #region Private
        /* Constant parameters */
        internal double fSigma;
        /// <summary>
        /// Holds cot²(beta)·ln(cos beta) as computed in datumChanged, or -0.5 when beta is within
        /// 1e-7 of zero, where the cotangent is unbounded; every mode of Project3D_Ref uses it to
        /// scale the radius.
        /// </summary>
        internal double fHalfCscBeta;
        /// <summary>
        /// Only datumChanged writes this field, and each of its branches sets a value from 0 to 3.
        /// </summary>
        internal int fMode;                /* 0: north polar, 1: south polar, 2: equatorial, 3: oblique */
        /// <summary>
        /// Sine of the latitude of origin; only oblique mode sets it, and fSigma receives the
        /// matching cosine in the same SinCos call.
        /// </summary>
        internal double fPBeta;
        internal double fPA;
        /// <summary>
        /// Set to +pi/2 or -pi/2 only in the polar modes; Project3D_Ref measures a point's angular
        /// distance from the pole as |fTa - phi|.
        /// </summary>
        internal double fTa;
        #endregion // Private

        #region Overrides

        /// <inheritdoc/>
        protected internal override void datumChanged()
        {
            // Runs the base setup first, so FParameters and FLat0 hold the current datum before
            // the constants below are derived from them.
            base.datumChanged();

            double beta;

            fPA = FParameters.Azimuth;

            // An azimuth strictly between 0 and pi/4 is replaced by 45°, which gives beta =
            // 0.5·(pi/2 − pi/4) = pi/8 ≈ 0.3927. Any other azimuth, such as 0, gives beta =
            // 0.5·(pi/2 − azimuth), here pi/4.
            if (fPA > 0 && fPA < Math.PI / 4)
                beta = 0.5 * (( System.Math.PI / 2 ) - RTL.__Global.DegToRad(45));
            else
                beta = 0.5 * (( System.Math.PI / 2 ) - fPA);

            if (Math.Abs(beta) < 1.0e-7)
                fHalfCscBeta = -0.5;
            else
            {
                fHalfCscBeta = 1 / Math.Tan(beta);
                // Example: beta = pi/4 gives cot = 1 and ln(cos beta) = ln(0.7071) ≈ -0.3466, so
                // fHalfCscBeta ≈ -0.3466.
                fHalfCscBeta = fHalfCscBeta * fHalfCscBeta * Math.Log(Math.Cos(beta));
            }

            // A latitude of origin within 1e-7 of either pole selects a polar mode, and the sign
            // of FLat0 chooses north or south.
            if (Math.Abs(Math.Abs(FLat0) - ( System.Math.PI / 2 )) < 1.0e-7)
            {
                if (FLat0 < 0)
                {
                    fTa = -( System.Math.PI / 2 );
                    fMode = 1;
                }
                else
                {
                    fTa = ( System.Math.PI / 2 );
                    fMode = 0;
                }
            }
            else if (Math.Abs(FLat0) < 1.0e-7)
            {
                fMode = 2;
            }
            else
            {
                fMode = 3;
                // SinCos writes the sine into its first ref argument and the cosine into its
                // second.
                RTL.__Global.SinCos(FLat0, ref fPBeta, ref fSigma);
            }
        }

        /// <inheritdoc/>
        public DRAROVEL_CSProjAiry(
            int _epsg,
            string _wkt
        ) : base(_epsg, _wkt)
        {
            FSubtype = DRAROVEL_CSProjType.Azimuthal;
            FParametersSet = DRAROVEL_CSProjParametersSet.LatitudeOfOrigin + DRAROVEL_CSProjParametersSet.Azimuth;
            FIsPureCylindrical = false;
            FIsRevertible = false;
            FIsEllipsoid = false;
            FIsSpheroid = true;
            FDescription = "";

            // The constructor calls datumChanged only after the capability flags are set, so a new
            // instance can project at once.
            datumChanged();
        }
        #endregion // Overrides

        #region Public
        /// <inheritdoc/>
        public override DRAROVEL_CSProjAbstract CreateCopy()
        {
            // The copy is rebuilt from EPSG and WKT through the constructor, which runs
            // datumChanged again.
            var obj = new DRAROVEL_CSProjAiry(
                EPSG, WKT
            );
            return obj;
        }

        /// <inheritdoc/>
        public override void Project3D_Ref(ref DRAROVEL_Point3D _coords)
        {
            double lam = 0, phi = 0, sinlam = 0, coslam = 0,
                   cosz, s = 0, y, x;

            projectPre(_coords, ref lam, ref phi);

            if (!FIsValid)
            {
                // An invalid setup skips all math and emits the 1.7e+308 pair without touching
                // FError.
                projectPost(ref _coords, 1.7e+308, 1.7e+308);
                return;
            }

            RTL.__Global.SinCos(lam, ref sinlam, ref coslam);

            switch (fMode)
            {
                case 2: // Equatorial
                case 3: // Oblique
                    double sinph = 0;
                    double cosph = 0;
                    RTL.__Global.SinCos(phi, ref sinph, ref cosph);

                    // cosz is the cosine of the angular distance from the centre. Equatorial mode
                    // keeps cos phi·cos lam as it is, because there sin lat0 = 0 and cos lat0 = 1.
                    cosz = cosph * coslam;
                    if (fMode == 3)
                        cosz = fPBeta * sinph + fSigma * cosz;

                    // A point more than 90° from the centre (cosz < -1e-7) is rejected with error
                    // 100.
                    if (cosz < -1.0e-7)
                    {
                        FError = 100;
                        projectPost(ref _coords, 1.7e+308, 1.7e+308);
                        return;
                    }
                    else
                    {
                        double t = 1 - cosz;
                        if (Math.Abs(t) > 1.0e-7)
                        {
                            var tmp = 0.5 * (1 + cosz);
                            s = -Math.Log(tmp) / t
                                - fHalfCscBeta / tmp;
                        }
                        else
                        {
                            // At the centre, -ln((1+cosz)/2)/(1-cosz) tends to 0.5, so s becomes
                            // 0.5 - fHalfCscBeta. With beta = pi/4 that is 0.5 + 0.3466 ≈ 0.8466.
                            s = 0.5 - fHalfCscBeta;
                        }
                        x = s * cosph * sinlam;
                        if (fMode == 3)
                        {
                            y = s * (fSigma * sinph - fPBeta * cosph * coslam);
                        }
                        else
                        {
                            y = s * sinph;
                        }
                    }
                    break;

                case 0: // North Polar
                case 1: // South polar
                    // phi now holds the angular distance from the pole, not the latitude.
                    phi = Math.Abs(fTa - phi);

                    // A point more than 90° from the pole, plus the 1e-7 tolerance, is out of
                    // range.
                    if (phi - 1.0e-7 > ( System.Math.PI / 2 ))
                    {
                        FError = 100;
                        projectPost(ref _coords, 1.7e+308, 1.7e+308);
                        return;
                    }
                    else
                    {
                        // From here on phi is half the polar distance; at or below 1e-7 the point
                        // is the pole itself and maps to the origin.
                        phi *= 0.5;
                        if (phi > 1.0e-7)
                        {
                            double tan_phi2 = Math.Tan(phi);
                            s = -2 * (Math.Log(Math.Cos(phi)) / tan_phi2 + tan_phi2 * fHalfCscBeta);
                            x = s * sinlam;
                            y = s * coslam;
                            // North polar mode negates y, so the central meridian (lam = 0) runs
                            // downward from the pole instead of upward.
                            if (fMode == 0)
                                y = -y;
                        }
                        else
                        {
                            x = 0;
                            y = 0;
                        }
                    }
                    break;
                // datumChanged only ever produces modes 0 to 3, so this branch just gives the
                // origin.
                default:
                    { x = 0; y = 0; }
                    break;
            }

            projectPost(ref _coords, x, y);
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
                return typeof(DRAROVEL_CSProjAiry);
            }

            /// <inheritdoc/>
            public override object @new(
                int _epsg,
                string _wkt
            )
            {
                return new DRAROVEL_CSProjAiry(_epsg, _wkt);
            }
        }
        #endregion
        #endregion
    }
}
