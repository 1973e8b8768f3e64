/*
 * Provides the azimuthal equidistant projection in both directions, for a sphere and for an
 * ellipsoid. datumChanged sorts the latitude of origin into fM (0 north polar, 1 south polar, 2
 * equatorial, 3 oblique) and caches its sine and cosine. For an ellipsoid it also precomputes
 * either the meridian distance to the pole, fQP, for the polar modes, or the series factors fD, fC
 * and fG for the other modes. It ends by setting a validity area for the mode. Project3D_Ref and
 * Unproject3D_Ref branch first on FEccentricitySq, then on fM, and read only the fields that the
 * same branch of datumChanged filled. Points they cannot map become 1.7e+308 pairs.
 */
namespace LorlaRel.RENNORIX
{
    using System;
    using System.Runtime.CompilerServices;
    using LorlaRel.RTL;
    using LorlaRel.Internal;

    /// <summary>
    ///   Azimuthal Equidistant projection.
    /// </summary>
    public class DRAROVEL_CSProjAzimuthalEquidistant : DRAROVEL_CSProjAbstract
    {
        #region private

        /// <summary>
        /// Sine of the latitude of origin. In the polar and equatorial modes it is set to exactly
        /// ±1 or 0 rather than computed.
        /// </summary>
        internal double fSinAlpha;
        internal double fCosAlpha;
        internal double[] fApa;
        /// <summary>
        /// Meridian distance from mlfn at the pole of the origin's hemisphere; set only for polar
        /// modes on an ellipsoid.
        /// </summary>
        internal double fQP;
        internal double fQ;
        /// <summary>
        /// Equals 1/sqrt(1 − e²·sin²α). The forward series multiplies the distance by it, and the
        /// inverse divides c by it.
        /// </summary>
        internal double fD;
        /// <summary>
        /// Ends as e/sqrt(1 − e²)·cosα, while fG holds the same ratio times sinα; both are set only
        /// for the equatorial and oblique modes on an ellipsoid.
        /// </summary>
        internal double fC;
        internal double fG;
        /// <summary>
        /// Projection mode, from 0 to 3, chosen in datumChanged.
        /// </summary>
        internal int fM;
        #endregion // private
        #region Overrides

        /// <inheritdoc/>
        protected internal override void datumChanged()
        {
            base.datumChanged();

            // A latitude of origin within 1e-10 of a pole selects polar mode 1 if it is negative
            // and mode 0 otherwise.
            if (Math.Abs(Math.Abs(FLat0) - ( System.Math.PI / 2 )) < 1.0e-10)
            {
                fM = (FLat0 < 0) ? 1 : 0;
                fSinAlpha = (FLat0 < 0) ? -1 : 1;
                fCosAlpha = 0;
            }
            else if (Math.Abs(FLat0) < 1.0e-10)
            {
                fM = 2;
                fSinAlpha = 0;
                fCosAlpha = 1;
            }
            else
            {
                fM = 3;
                RTL.__Global.SinCos(FLat0, ref fSinAlpha, ref fCosAlpha);
            }

            // A sphere skips this block, so fApa, fQP, fD, fC and fG keep whatever values they had
            // and are not read by the spherical paths.
            if (FEccentricitySq != 0)
            {
                fApa = avp(FEccentricitySq);

                switch (fM)
                {
                    case 0:
                        // mlfn receives the sine and cosine of the latitude explicitly, so at the
                        // north pole these are 1 and 0.
                        fQP = mlfn(( System.Math.PI / 2 ), 1, 0, fApa);
                        break;
                    case 1:
                        fQP = mlfn(-( System.Math.PI / 2 ), -1, 0, fApa);
                        break;
                    case 2:
                    case 3:
                        // e² here is the squared eccentricity, and fSinAlpha is the sine of the
                        // origin latitude.
                        fD = 1 / Math.Sqrt(1 - FEccentricitySq * fSinAlpha * fSinAlpha);
                        fC = FEccentricity / Math.Sqrt(FOneEs);
                        fG = fSinAlpha * fC;
                        fC *= fCosAlpha;
                        break;
                }
            }
            // Each mode passes its own extents. The polar modes use 0 as the latitude centre,
            // while the equatorial and oblique modes use LatitudeOfOrigin.
            switch (fM)
            {
                case 0:
                    // north pole
                    set_Validity(FParameters.CentralMeridian,
                                 3.141418120664594, -3.141418120664594,
                                 3.141418120664594,
                                 0,
                                 3.141418120664594, -1.0470230182713982, 1.570621793869697
                                );
                    break;
                case 1:
                    // south pole
                    set_Validity(FParameters.CentralMeridian,
                                 3.141418120664594, -3.141418120664594,
                                 3.141418120664594,
                                 0,
                                 3.141418120664594, -1.570621793869697,
                                 1.0470230182713982
                                );
                    break;
                case 2:
                    // equatorial
                    set_Validity(FParameters.CentralMeridian,
                                 1.570621793869697, -3.141418120664594,
                                 3.141418120664594,
                                 FParameters.LatitudeOfOrigin,
                                 1.570621793869697, -1.570621793869697,
                                 1.570621793869697
                                );
                    break;
                case 3:
                    // oblique
                    set_Validity(FParameters.CentralMeridian,
                                 1.2215559434708312, -1.570621793869697,
                                 1.570621793869697,
                                 FParameters.LatitudeOfOrigin,
                                 1.2215559434708312, -1.570621793869697,
                                 1.570621793869697
                                );
                    break;
            }
        }

        /// <inheritdoc/>
        public DRAROVEL_CSProjAzimuthalEquidistant(
            int _epsg,
            string _wkt
        ) : base(_epsg, _wkt)
        {
            FSubtype = DRAROVEL_CSProjType.Azimuthal;
            FParametersSet = DRAROVEL_CSProjParametersSet.CentralMeridian
                           | DRAROVEL_CSProjParametersSet.LatitudeOfOrigin
                           | DRAROVEL_CSProjParametersSet.FalseEasting
                           | DRAROVEL_CSProjParametersSet.FalseNorthing;
            FIsPureCylindrical = false;
            FIsRevertible = true;
            FIsEllipsoid = true;
            FIsSpheroid = true;
            FDescription = "Equal Area";

            // The constructor runs datumChanged last, after the flags, so fM and the cached values
            // exist before the first transform.
            datumChanged();
        }
        #endregion // Overrides

        #region Public

        /// <inheritdoc/>
        public override DRAROVEL_CSProjAbstract CreateCopy()
        {
            var obj = new DRAROVEL_CSProjAzimuthalEquidistant(
                EPSG, WKT
            );
            return obj;
        }

        /// <inheritdoc/>
        public override void Project3D_Ref(ref DRAROVEL_Point3D _coords)
        {
            double azi_ = 0;
            double cosc_ = 0;
            double sinc_ = 0;

            const int MODE_N_POLE = 0;
            const int MODE_S_POLE = 1;
            const int MODE_EQUIT = 2;
            const int MODE_OBLIQ = 3;

            double phi = 0, lam = 0, coslam, sinphi = 0, cosphi = 0, rho;
            double x;
            double y;
            double tmp1 = 0;
            double tmp2 = 0;
            double tmp3;
            double tmp4 = 0;
            double t;

            projectPre(_coords, ref lam, ref phi);

            if (!FIsValid)
            {
                projectPost(ref _coords, 1.7e+308, 1.7e+308);
                return;
            }

            // For an ellipsoid, sinc_ and cosc_ below hold the sine and cosine of the point's
            // latitude.
            if (FEccentricitySq != 0)
            {
                coslam = Math.Cos(lam);
                RTL.__Global.SinCos(phi, ref sinc_, ref cosc_);

                switch (fM)
                {
                    case MODE_N_POLE:
                    case MODE_S_POLE:
                        if (fM == MODE_N_POLE)
                        {
                            // Negating cos λ in north mode makes the central meridian run downward
                            // from the pole; the inverse undoes this with atan2(x, −y).
                            coslam = (-coslam);
                        }
                        // rho is the distance along the meridian from the pole, taken as the
                        // absolute difference of meridian arc lengths.
                        rho = Math.Abs(fQP - mlfn(phi, sinc_, cosc_, fApa));
                        x = rho * Math.Sin(lam);
                        y = rho * coslam;
                        break;
                    case MODE_EQUIT:
                    case MODE_OBLIQ:
                        // A point at the origin itself goes straight to (0, 0), before the azimuth
                        // math runs.
                        if (Math.Abs(lam) < 1e-10 && Math.Abs(phi - FLat0) < 1e-10)
                        {
                            x = 0;
                            y = 0;
                            break;
                        }
                        // t is the point's latitude adjusted by ellipsoid terms tied to the origin
                        // through fD and fSinAlpha. tmp3, just below, is the azimuth from the
                        // origin, measured with atan2.
                        t = Math.Atan2(FOneEs * sinc_ + FEccentricitySq * fD * fSinAlpha *
                             Math.Sqrt(1 - FEccentricitySq * sinc_ * sinc_), cosc_);
                        RTL.__Global.SinCos(t, ref tmp1, ref tmp2);
                        tmp3 = Math.Atan2(Math.Sin(lam) * tmp2, fCosAlpha * tmp1 - fSinAlpha *
                                   coslam * tmp2);
                        RTL.__Global.SinCos(tmp3, ref azi_, ref tmp4);
                        // When sin(azimuth) is near 0 the angular distance is recovered through
                        // cos(azimuth) instead, which avoids dividing by a near-zero value.
                        if (Math.Abs(azi_) < 1e-10)
                        {
                            rho = aasin((fCosAlpha * tmp1 - fSinAlpha * coslam *
                                    tmp2) / tmp4);
                        }
                        else
                        {
                            rho = aasin(Math.Sin(lam) * tmp2 / azi_);
                        }
                        tmp1 = fC * tmp4;
                        t = tmp1 * tmp1;
                        // A series in the angular distance rho turns it into a distance on the
                        // ellipsoid. Its coefficients come from tmp1 = fC·cos(azimuth), its square
                        // t, and fG.
                        tmp2 = fD * rho * (1 + rho * rho * (-t * (1 - t) / 6 + rho * (fG *
                             tmp1 * (1 - 2 * t * t) / 8 + rho * ((t * (4 - 7 * t) - 3 *
                             fG * fG * (1 - 7 * t)) / 120 - rho * fG *
                             tmp1 / 48))));
                        // The distance is split along the azimuth: x = distance·sin(az) and y =
                        // distance·cos(az).
                        x = tmp2 * azi_;
                        y = tmp2 * tmp4;
                        break;
                    default:
                        x = 0;
                        y = 0;
                        break;
                }
            }
            else
            {
                RTL.__Global.SinCos(phi, ref sinphi, ref cosphi);
                coslam = Math.Cos(lam);
                switch (fM)
                {
                    case MODE_EQUIT:
                    case MODE_OBLIQ:
                        // y temporarily holds cos c, the cosine of the angular distance from the
                        // origin, given by the spherical law of cosines.
                        if (fM == MODE_EQUIT)
                            y = cosphi * coslam;
                        else
                            y = fSinAlpha * sinphi + fCosAlpha * cosphi * coslam;
                        // When |cos c| is within 1e-10 of 1, the point is either the origin,
                        // mapped to (0, 0), or its antipode, which is rejected with error 100.
                        if (Math.Abs(Math.Abs(y) - 1) < 1.0e-10)
                        {
                            if (y < 0)
                            {
                                FError = 100;
                                projectPost(ref _coords, 1.7e+308, 1.7e+308);
                                return;
                            }
                            x = y = 0;
                        }
                        else
                        {
                            // Example in equatorial mode with φ = 0 and λ = pi/2: cos c = 0, so c
                            // = pi/2 and c/sin c ≈ 1.5708. That gives x ≈ 1.5708 and y = 0, a
                            // quarter circle on the unit sphere.
                            y = Math.Acos(y);
                            y /= Math.Sin(y);
                            x = y * cosphi * Math.Sin(lam);
                            if (fM == MODE_EQUIT) y *= sinphi;
                            else y = (y * (fCosAlpha * sinphi - fSinAlpha * cosphi * coslam));
                        }
                        break;
                    case MODE_N_POLE:
                    case MODE_S_POLE:
                        // In north mode, negating φ and cos λ lets one formula serve both poles,
                        // with pi/2 + φ becoming the colatitude.
                        if (fM == MODE_N_POLE)
                        {
                            phi = (-phi);
                            coslam = (-coslam);
                        }
                        // After the flip, φ = pi/2 means the pole opposite the origin, which has
                        // no single position and is rejected.
                        if (Math.Abs(phi - ( System.Math.PI / 2 )) < 1.0e-10)
                        {
                            FError = 100;
                            projectPost(ref _coords, 1.7e+308, 1.7e+308);
                            return;
                        }
                        // Example in north mode at latitude 60°: φ becomes −60°, so rho = 30° ≈
                        // 0.5236. Then x = 0.5236·sin λ and y = −0.5236·cos λ.
                        y = ( System.Math.PI / 2 ) + phi;
                        x = y * Math.Sin(lam);
                        y *= coslam;
                        break;
                    default:
                        x = 0;
                        y = 0;
                        break;
                }
            }

            projectPost(ref _coords, x, y);
        }

        /// <inheritdoc/>
        public override void Unproject3D_Ref(ref DRAROVEL_Point3D _coords)
        {
            double lat = 0;
            double c;
            double azi_;
            double cosz = 0;
            double sinz = 0;
            double x = 0;
            double y = 0;
            double tmp1;
            double tmp2;
            double tmp3;
            double tmp4;
            double tmp5;
            double t;
            double pp;
            double psi;
            unprojectPre(_coords, ref x, ref y);

            if (FEccentricitySq != 0)
            {
                // c is the planar distance from the origin, after unprojectPre has converted the
                // input.
                c = RTL.__Global.Hypot(x, y);
                // Points within 1e-10 of the origin return the origin's latitude with longitude 0.
                if (c < 1e-10)
                {
                    lat = FLat0;
                    pp = 0;
                }
                else if ((fM == 2) || (fM == 3)) /* if oblique/equatorial */
                {
                    // The azimuth is measured from the y axis, matching the forward x = d·sin(az)
                    // and y = d·cos(az).
                    azi_ = Math.Atan2(x, y);
                    cosz = Math.Cos(azi_);
                    tmp3 = fCosAlpha * cosz;
                    tmp5 = FEccentricitySq * tmp3 / FOneEs;
                    t = -tmp5 * tmp3;
                    tmp5 = tmp5 * 3 * (1 - t) * fSinAlpha;
                    // Dividing by fD undoes the forward scaling, and tmp2 refines the result by
                    // series into an angular distance.
                    tmp1 = c / fD;
                    tmp2 = tmp1 * (1 - tmp1 * tmp1 * (t * (1 + t) / 6 + tmp5 *
                           (1 + 3 * t) * tmp1 / 24));
                    tmp4 = 1 - tmp2 * tmp2 * (t / 2 + tmp5 * tmp2 / 6);
                    // psi is a latitude found with the spherical law of cosines, and pp is the
                    // longitude difference. The branches below convert psi to the latitude
                    // returned.
                    psi = aasin(fSinAlpha * Math.Cos(tmp2) + tmp3 * Math.Sin(tmp2));
                    pp = aasin(Math.Sin(azi_) * Math.Sin(tmp2) / Math.Cos(psi));
                    t = Math.Abs(psi);
                    if (t < 1e-10)
                    {
                        lat = 0;
                    }
                    else if (Math.Abs(t - Math.PI / 2) < 0)
                    {
                        lat = ( System.Math.PI / 2 );
                    }
                    else
                    {
                        // Applies the ellipsoid correction, through FEccentricitySq, tmp4 and
                        // fSinAlpha, to turn psi into the returned latitude.
                        lat = Math.Atan((1 - FEccentricitySq * tmp4 * fSinAlpha / Math.Sin(psi)) *
                              Math.Tan(psi) / FOneEs);
                    }
                }
                else
                {
                    if (fM == 0)
                    {
                        // invMlfn inverts the meridian arc length. North mode subtracts c from
                        // fQP, while south mode adds it.
                        lat = invMlfn(fQP - c, FEccentricitySq, fApa);
                    }
                    else
                    {
                        lat = invMlfn(fQP + c, FEccentricitySq, fApa);
                    }
                    // An invMlfn result above 3.4e+38 is treated as failure, and this path does
                    // not set FError.
                    if (lat > 3.4e+38)
                    {
                        unprojectPost(ref _coords, 1.7e+308, 1.7e+308);
                        return;
                    }
                    if (fM == 0)
                    {
                        // North mode uses −y, mirroring the forward negation of cos λ.
                        pp = Math.Atan2(x, -y);
                    }
                    else
                    {
                        pp = Math.Atan2(x, y);
                    }
                }
            }
            else
            {
                tmp4 = RTL.__Global.Hypot(x, y);
                // On the unit sphere no point lies farther than pi from the origin. Overshoots
                // within 1e-10 are clamped to pi, and larger ones are rejected.
                if (tmp4 > Math.PI)
                {
                    if (tmp4 - 1e-10 > Math.PI)
                    {
                        FError = 100;
                        unprojectPost(ref _coords, 1.7e+308, 1.7e+308);
                        return;
                    }
                    tmp4 = Math.PI;
                }
                else if (tmp4 < 1e-10)
                {
                    // The origin returns early with longitude 0 and the origin's latitude.
                    lat = FLat0;
                    pp = 0;
                    unprojectPost(ref _coords, pp, lat);
                    return;
                }
                if ((fM == 2)
                    || (fM == 3))
                {
                    RTL.__Global.SinCos(tmp4, ref sinz, ref cosz);

                    if (fM == 2)
                    {
                        // Equatorial mode has sin α = 0 and cos α = 1, so the oblique formulas
                        // reduce to these.
                        lat = aasin(y * sinz / tmp4);
                        x *= sinz;
                        y = cosz * tmp4;
                    }
                    else
                    {
                        lat = aasin(cosz * fSinAlpha + y * sinz * fCosAlpha / tmp4);
                        y = (cosz - fSinAlpha * Math.Sin(lat)) * tmp4;
                        x = x * sinz * fCosAlpha;
                    }
                    // A y of exactly 0 gives longitude 0, without calling atan2.
                    if (y == 0)
                    {
                        pp = 0;
                    }
                    else
                    {
                        pp = Math.Atan2(x, y);
                    }
                }
                else if (fM == 0)
                {
                    // In polar mode the planar distance is the colatitude, so north gives latitude
                    // pi/2 − c and south gives c − pi/2.
                    lat = ( System.Math.PI / 2 ) - tmp4;
                    pp = Math.Atan2(x, -y);
                }
                else
                {
                    lat = tmp4 - ( System.Math.PI / 2 );
                    pp = Math.Atan2(x, y);
                }
            }

            // Any latitude above 3.4e+38 is passed on as the 1.7e+308 failure pair.
            if (lat > 3.4e+38)
            {
                unprojectPost(ref _coords, 1.7e+308, 1.7e+308);
                return;
            }

            // unprojectPost takes the longitude first, then the latitude.
            unprojectPost(ref _coords, pp, lat);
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
                return typeof(DRAROVEL_CSProjAzimuthalEquidistant);
            }

            /// <inheritdoc/>
            public override object @new(
                int _epsg,
                string _wkt
            )
            {
                return new DRAROVEL_CSProjAzimuthalEquidistant(_epsg, _wkt);
            }
        }
        #endregion
        #endregion

        #region private methods
        #endregion
    }
}
