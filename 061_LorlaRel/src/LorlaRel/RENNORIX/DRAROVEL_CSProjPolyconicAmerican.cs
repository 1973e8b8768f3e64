/*
 * Converts between geographic coordinates and the American polyconic plane. It uses the
 * ellipsoidal formulas when FEccentricitySq is non-zero and the spherical ones otherwise.
 * datumChanged, which the constructor calls, prepares the coefficient array en (from enfn) and the
 * origin term ml0 (from mlfn) that the ellipsoidal branches use in both directions. Project3D_Ref
 * evaluates closed-form expressions. Unproject3D_Ref finds latitude by Newton iteration (up to 20
 * steps on the ellipsoid, 10 on the sphere) and then derives longitude from it. Failures set
 * FError to 100 and write 1.7e+308 on both axes.
 */
using System;
using LorlaRel.RTL;

namespace LorlaRel.RENNORIX
{
    /// <summary>
    /// Implements American polyconic projection.
    /// </summary>
    public class DRAROVEL_CSProjPolyconicAmerican : DRAROVEL_CSProjAbstract
    {
        /// <summary>
        /// On the ellipsoid, ml0 is mlfn at the origin latitude and is subtracted on the forward
        /// pass and added back on the inverse. On the sphere it is −FLat0 and is read only in the
        /// forward equator shortcut.
        /// </summary>
        internal double ml0 = 0;
        /// <summary>
        /// Only the ellipsoid branch of datumChanged sets en; spherical code paths never pass it to
        /// mlfn.
        /// </summary>
        internal double[] en = null;

        /// <inheritdoc/>
        protected internal override void datumChanged()
        {
            base.datumChanged();
            // A non-zero FEccentricitySq takes the ellipsoidal formulas, which need the en coefficients; with
            // zero the sphere formulas are used and ml0 is just the negated origin latitude.
            if (FEccentricitySq != 0)
            {
                en = enfn(FEccentricitySq);
                ml0 = mlfn(FLat0, LorlaRel.RTL.__Global.Sin(FLat0), LorlaRel.RTL.__Global.Cos(FLat0), en);
            }            
            else
            {
                ml0 = -FLat0;
            }

            set_Validity(
                    FParameters.CentralMeridian, 1.0470230182713982,
                    0, 1.570621793869697
                   );
        }

        #region Constructors
        /// <summary>
        /// Constructor of the class.
        /// </summary>
        /// <param name="_epsg">EPSG Code</param>
        /// <param name="_wkt">text description in WKT format</param>
        public DRAROVEL_CSProjPolyconicAmerican(int _epsg, String _wkt)
            : base(_epsg, _wkt)
        {
            FSubtype = DRAROVEL_CSProjType.Conical;
            // Each enum value is used as a bit index, so the four accepted parameters set four
            // bits.
            FParametersSet = (1 << Convert.ToInt32(
                    DRAROVEL_CSProjParameter.CentralMeridian))
            | (1 << Convert.ToInt32(
                    DRAROVEL_CSProjParameter.LatitudeOfOrigin))
            | (1 << Convert.ToInt32(
                    DRAROVEL_CSProjParameter.FalseEasting))
            | (1 << Convert.ToInt32(
                    DRAROVEL_CSProjParameter.FalseNorthing));
            FIsPureCylindrical = false;
            FIsRevertible = true;
            // Both flags are true; the code picks between ellipsoid and sphere by FEccentricitySq.
            FIsEllipsoid = true;
            FIsSpheroid = true;
            FDescription = "";

            // Runs last so that en and ml0 exist before any projection.
            datumChanged();
        }
        #endregion Constructors

        public override DRAROVEL_CSProjAbstract CreateCopy()
        {
            // Builds the copy through the constructor from EPSG and WKT, so datumChanged
            // recomputes en and ml0.
            return (DRAROVEL_CSProjAbstract)new DRAROVEL_CSProjPolyconicAmerican(EPSG, WKT);
        }

        public override void Project3D_Ref(ref global::LorlaRel.RENNORIX.DRAROVEL_Point3D _coords)
        {
            double ml, sinph = 0, cosph = 0, vx, vy;

            double lam = 0;
            double phi = 0;

            projectPre(_coords, ref lam, ref phi);

            if (!FIsValid)
            {
                projectPost(ref _coords, 1.7e+308, 1.7e+308);
                return;
            }

            if (FEccentricitySq != 0)
            {
                // On the equator the general formula would divide by sinph, which is near zero.
                // The point instead goes straight to x = lam and y = −ml0.
                if (LorlaRel.RTL.__Global.Abs(phi) <= (1e-10))
                {
                    vx = lam;
                    vy = -ml0;
                    projectPost(ref _coords, vx, vy);
                    return;
                }
                LorlaRel.RTL.__Global.SinCos(phi, ref sinph, ref cosph);
                // At a pole cosph is near zero and ml is set to 0, so vx and the ml term of vy
                // both vanish.
                if (LorlaRel.RTL.__Global.Abs(cosph) > (1e-10))
                    ml = msfnz(sinph, cosph, FEccentricitySq) / sinph;
                else
                    ml = 0;
                // Scales the longitude by sinph, the same step as E in the spherical branch.
                lam *= sinph;
                vx = ml * LorlaRel.RTL.__Global.Sin(lam);
                vy = mlfn(phi, sinph, cosph, en) - ml0 + ml * (1 - LorlaRel.RTL.__Global.Cos(lam));
            }
            else if (LorlaRel.RTL.__Global.Abs(phi) <= (1e-10))
            {
                vx = lam;
                // ml0 is −FLat0 on the sphere, so vy equals phi − FLat0 at phi = 0, as the general
                // formula below would give.
                vy = ml0;
                projectPost(ref _coords, vx, vy);
                return;
            }
            else
            {
                // Example with FLat0=0, phi=π/4, lam=0: cot=1 and E=0, so vx=0 and vy=π/4,
                // straight up the central meridian.
                double cot = 1.0 / LorlaRel.RTL.__Global.Tan(phi);
                double E = lam * LorlaRel.RTL.__Global.Sin(phi);

                vx = LorlaRel.RTL.__Global.Sin(E) * cot;
                vy = phi - FLat0 + cot * (1 - LorlaRel.RTL.__Global.Cos(E));
            }

            projectPost(ref _coords, vx, vy);
        }

        public override void Unproject3D_Ref(ref global::LorlaRel.RENNORIX.DRAROVEL_Point3D _coords)
        {
            double sc = 0, s2s = 0, C, Ba, dphi;

            double lam = 0;
            double phi = 0;
            double tmp_r, ml, B, cot, E, mlp;
            int j;
            double lp, phip = 0;

            // unprojectPre writes the easting into lam and the northing into phi; both stay plane
            // values until the iteration replaces phi.
            unprojectPre(_coords, ref lam, ref phi);

            if (FEccentricitySq != 0)
            {
                // Adds back the ml0 that the forward formula subtracted.
                phi += ml0;
                if (LorlaRel.RTL.__Global.Abs(phi) <= (1e-10))
                {
                    // On the equator the longitude is the easting itself, mirroring the forward vx
                    // = lam. phip carries the longitude and is passed to unprojectPost first.
                    phip = lam;
                    phi = 0.0;
                }
                else
                {
                    // ml is reused here to hold x² + y², which stays constant across iterations.
                    ml = phi * phi + lam * lam;
                    j = 20;
                    lp = phi;
                    while ((j) > 0)
                    {
                        j = j - 1;
                        LorlaRel.RTL.__Global.SinCos(lp, ref s2s, ref sc);
                        E = s2s * sc;
                        // An sc near zero means lp has reached a pole, where B would divide by
                        // zero, so the point is rejected.
                        if (LorlaRel.RTL.__Global.Abs(sc) < (1e-12))
                        {
                            FError = 100;
                            unprojectPost(ref _coords, 1.7e+308, 1.7e+308);
                            return;
                        }
                        tmp_r = LorlaRel.RTL.__Global.Sqrt(1.0 - FEccentricitySq * s2s * s2s);
                        B = s2s * tmp_r / sc;
                        mlp = mlfn(lp, s2s, sc, en);
                        C = mlp * mlp + ml;
                        tmp_r = FOneEs / (tmp_r * tmp_r * tmp_r);
                        dphi = (mlp + mlp + B * C - 2 * phi * (B * mlp + 1)) / (FEccentricitySq * E * (C - 2 * phi * mlp) / B + 2 * (phi - mlp) * (B * tmp_r - 1 / E) - tmp_r - tmp_r);
                        lp += dphi;
                        // Stops once a step is at most 1e-12; otherwise the loop runs at most 20
                        // times.
                        if (LorlaRel.RTL.__Global.Abs(dphi) <= (1e-12))
                            break;
                    }
                    // When the counter has run down to zero, the result is treated as not
                    // converged and rejected.
                    if (j == 0)
                    {
                        FError = 100;
                        unprojectPost(ref _coords, 1.7e+308, 1.7e+308);
                        return;
                    }
                    B = LorlaRel.RTL.__Global.Sin(lp);
                    // Longitude in closed form, from the solved latitude lp and the easting held
                    // in lam.
                    phip = LorlaRel.RTL.__Global.ArcSin(lam * LorlaRel.RTL.__Global.Tan(lp) * LorlaRel.RTL.__Global.Sqrt(1.0 - FEccentricitySq * B * B)) / LorlaRel.RTL.__Global.Sin(lp);
                    phi = lp;
                }
            }
            else
            {
                // Adds FLat0 back, undoing the − FLat0 of the forward spherical formula.
                phi = FLat0 + phi;
                if (LorlaRel.RTL.__Global.Abs(phi) <= (1e-10))
                {
                    phip = lam;
                    phi = 0.0;
                }
                else
                {
                    lp = phi;
                    // Ba = x² + y² stays fixed; up to 10 Newton steps follow, with a tolerance of
                    // 1e-10.
                    Ba = lam * lam + phi * phi;
                    j = 10;
                    while ((j) > 0)
                    {
                        j = j - 1;
                        // In this loop, the variable cot holds tan(lp).
                        cot = LorlaRel.RTL.__Global.Tan(lp);
                        dphi = (phi * (lp * cot + 1) - lp - .5 * (lp * lp + Ba) * cot) /
                                ((lp - phi) / cot - 1);
                        lp -= dphi;
                        if (LorlaRel.RTL.__Global.Abs(dphi) < (1e-10))
                            break;
                    }
                    if (j == 0)
                    {
                        FError = 100;
                        unprojectPost(ref _coords, 1.7e+308, 1.7e+308);
                        return;
                    }
                    // The spherical form of the ellipsoidal longitude formula, without the
                    // eccentricity factor.
                    phip = LorlaRel.RTL.__Global.ArcSin(lam * LorlaRel.RTL.__Global.Tan(lp)) / LorlaRel.RTL.__Global.Sin(lp);
                    phi = lp;
                }
            }

            // phip goes into the longitude slot and phi into the latitude slot.
            unprojectPost(ref _coords, phip, phi);
        }

        #region MetaClass

        /// <inheritdoc/>
        public override DRAROVEL_CSProjAbstract.MetaClass GetMetaClass()
        {
            // Returns the shared static instance; no new meta object is created.
            return DRAROVEL_CSProjPolyconicAmerican.MetaClass.Instance;
        }

        /// <summary>
        /// Meta class.
        /// </summary>
        public new class MetaClass : DRAROVEL_CSProjAbstract.MetaClass
        {
            /// <summary>
            /// Meta class instance.
            /// </summary>
            public static readonly DRAROVEL_CSProjPolyconicAmerican.MetaClass
                                  Instance = new DRAROVEL_CSProjPolyconicAmerican.MetaClass();

            /// <summary>
            /// Default constructor.
            /// </summary>
            protected internal MetaClass() : base() { }

            /// <inheritdoc/>
            public override System.Type ActualType()
            {
                return typeof(DRAROVEL_CSProjPolyconicAmerican);
            }

            /// <inheritdoc/>
            public override object @new(int _epsg, string _wkt)
            {
                // Each call builds a fresh projection through the constructor, so datumChanged
                // prepares en and ml0.
                return new LorlaRel.RENNORIX.DRAROVEL_CSProjPolyconicAmerican(_epsg, _wkt);
            }
        }
        #endregion MetaClass
    }
}
