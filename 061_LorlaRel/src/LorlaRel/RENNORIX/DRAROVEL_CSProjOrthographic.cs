/*
 * Converts latitude and longitude on a sphere to the orthographic azimuthal plane and back.
 * datumChanged, which the constructor runs, sorts the latitude of origin into one of four modes:
 * north pole, south pole, equatorial or oblique. In oblique mode it also caches the sine and
 * cosine of that latitude, and Project3D_Ref and Unproject3D_Ref both branch on the mode. Each
 * direction does its math between the base class's pre and post hooks, which supply the input
 * values and store the result. Points on the far hemisphere or outside the unit disc set FError to
 * 100 and are written as 1.7e+308 on both axes.
 */
using System;
using LorlaRel.RTL;

namespace LorlaRel.RENNORIX
{
    /// <summary>
    /// Implements orthographic projection.
    /// </summary>
    /// <remarks>
    /// Takes latitude and and central meridian in parameters!!!
    /// </remarks>
    public class DRAROVEL_CSProjOrthographic : DRAROVEL_CSProjAbstract
    {
        /// <summary>
        /// sin(phi0)
        /// </summary>
        internal double sinph0 = 0.0;

        /// <summary>
        /// cos(phi0)
        /// </summary>
        internal double cosph0 = 0.0;

        /// <summary>
        /// function of phi0: 3 = oblique, 2 = equatorial,
        /// 0 = north pole, 1 = south pole
        /// </summary>
        internal int mode = 0;

        /// <inheritdoc/>
        protected internal override void datumChanged()
        {
            base.datumChanged();
            // A latitude within 1e-10 of ±HALFPI counts as a pole, so an origin rounded near 90°
            // gets the polar formulas instead of the oblique ones, where cosph0 would be almost
            // zero.
            if (
                LorlaRel.RTL.__Global.Abs(LorlaRel.RTL.__Global.Abs(FLat0) - LorlaRel.RTL.__Global.HALFPI) <= 1e-10
            )
            {
                // The sign picks the pole: a negative origin gives mode 1 (south), and zero or
                // positive gives mode 0 (north).
                if (FLat0 < 0)
                    mode = 1;
                else
                    mode = 0;
            }
            else if (
                LorlaRel.RTL.__Global.Abs(FLat0) > 1e-10
            )
            {
                // Only the oblique mode reads sinph0 and cosph0, so only this branch fills them;
                // other modes leave them as they were.
                mode = 3;
                LorlaRel.RTL.__Global.SinCos(FLat0, ref sinph0, ref cosph0);
            }
            else
            {
                // An origin within 1e-10 of zero is equatorial, and those formulas need no cached
                // trig.
                mode = 2;
            }

            set_Validity(
                    FParameters.CentralMeridian, 1.570621793869697,
                    FParameters.LatitudeOfOrigin, 1.570621793869697
                   );
        }

        #region constructors

        /// <summary>
        /// Constructor of the class.
        /// </summary>
        /// <param name="_epsg">EPSG Code</param>
        /// <param name="_wkt">text description in WKT format</param>
        public DRAROVEL_CSProjOrthographic(int _epsg, String _wkt)
            : base(_epsg, _wkt)
        {
            FSubtype = DRAROVEL_CSProjType.Azimuthal;
            // Each enum value is used as a bit index, so the four accepted parameters set four
            // bits of the mask.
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
            FIsEllipsoid = false;
            FIsSpheroid = true;
            FDescription = "";

            // Runs last so that mode and the cached trig are ready before the first projection.
            datumChanged();
        }
        #endregion constructors

        /// <inheritdoc/>
        public override DRAROVEL_CSProjAbstract CreateCopy()
        {
            {
                // Builds the copy from EPSG and WKT through the constructor instead of copying
                // fields, so datumChanged recomputes the copy's mode.
                return (DRAROVEL_CSProjAbstract)new DRAROVEL_CSProjOrthographic(EPSG, WKT);
            }
        }

        /// <inheritdoc/>
        public override void Project3D_Ref(ref global::LorlaRel.RENNORIX.DRAROVEL_Point3D _coords)
        {
            double cosphi, vx, vy;

            double lam = 0;
            double phi = 0;

            // projectPre fills lam and phi from _coords; they are compared with HALFPI below, so
            // they are in radians.
            projectPre(_coords, ref lam, ref phi);

            // When FIsValid is false the point is returned as 1.7e+308 in both axes, the same marker
            // used for points outside the boundary.
            if (!FIsValid)
            {
                projectPost(ref _coords, 1.7e+308, 1.7e+308);
                return;
            }

            cosphi = LorlaRel.RTL.__Global.Cos(phi);

            // vx is the same in every mode. Example: phi=0 and lam=π/2 give vx=1, the right edge
            // of the unit disc.
            vx = cosphi * LorlaRel.RTL.__Global.Sin(lam);

            switch (mode)
            {
                case 3:
                    double sinphi = LorlaRel.RTL.__Global.Sin(phi);

                    // The sum is the cosine of the angular distance from the projection centre;
                    // below zero, the point lies on the far hemisphere and is not visible.
                    if (sinph0 * sinphi + cosph0 * cosphi * LorlaRel.RTL.__Global.Cos(lam) < -(1e-10))
                    {
                        FError = 100; // outside of projection boundary
                        projectPost(ref _coords, 1.7e+308, 1.7e+308);
                        return;
                    }
                    // Example with FLat0=30°: the centre itself (phi=30°, lam=0) gives vy =
                    // cos30·sin30 − sin30·cos30 = 0, so it lands at the origin.
                    vy = (cosph0 * sinphi) - (sinph0 * cosphi * LorlaRel.RTL.__Global.Cos(lam));
                    break;
                case 2:
                    // This is the oblique visibility test with sinph0=0 and cosph0=1; a point
                    // exactly on the limb, where the product is 0, is still accepted.
                    if ((cosphi * LorlaRel.RTL.__Global.Cos(lam)) < -(1e-10))
                    {
                        FError = 100; // outside of projection boundary
                        projectPost(ref _coords, 1.7e+308, 1.7e+308);
                        return;
                    }
                    vy = LorlaRel.RTL.__Global.Sin(phi);
                    break;

                case 1:
                case 0:
                    double coslam = LorlaRel.RTL.__Global.Cos(lam);
                    // North-pole mode flips the sign: phi=0 and lam=0 give vy=−1 here, but +1 in
                    // south-pole mode.
                    if (mode == 0)
                        coslam = -coslam;

                    // A polar view keeps only latitudes within a quarter turn (plus 1e-10) of the
                    // pole at the origin.
                    if (LorlaRel.RTL.__Global.Abs(phi - FLat0) > (LorlaRel.RTL.__Global.HALFPI + (1e-10)))
                    {
                        FError = 100; // outside of projection boundary
                        projectPost(ref _coords, 1.7e+308, 1.7e+308);
                        return;
                    }
                    vy = cosphi * coslam;
                    break;
                default:
                    vy = 0;
                    break;
            }

            projectPost(ref _coords, vx, vy);
        }

        /// <inheritdoc/>
        public override void Unproject3D_Ref(ref global::LorlaRel.RENNORIX.DRAROVEL_Point3D _coords)
        {
            double rh, z, sinz;
            double x = 0;
            double y = 0;
            double lam, phi;

            unprojectPre(_coords, ref x, ref y);

            // rh is the distance from the plane origin; points on the visible disc have rh ≤ 1.
            rh = LorlaRel.RTL.__Global.Hypot(x, y);

            z = rh;
            if (z > 1)
            {
                // Overshoot of up to 1e-10 from rounding is clamped to 1; anything larger is off
                // the disc.
                if ((z - 1) > (1e-10))
                {
                    FError = 100; // outside of projection boundary
                    unprojectPost(ref _coords, 1.7e+308, 1.7e+308);
                    return;
                }
                z = 1;
            }

            // sinz holds sqrt(1 − rh²), which is 0 on the rim and 1 at the centre.
            sinz = LorlaRel.RTL.__Global.Sqrt(1.0 - z * z);

            // At the origin the direction is undefined, so the centre point is returned directly:
            // the latitude of origin and lam 0.
            if (LorlaRel.RTL.__Global.Abs(rh) <= 1e-10)
            {
                phi = FLat0;
                lam = 0;
            }
            else
            {
                switch (mode)
                {
                    case 0: // north pole

                        // Undoes the sign flip that the forward north-pole case applied, before
                        // ArcTan2 uses y.
                        y = -y;
                        phi = LorlaRel.RTL.__Global.ArcCos(z);
                        break;
                    case 1: // south pole
                        phi = -LorlaRel.RTL.__Global.ArcCos(z);
                        break;
                    case 2: // equatorial
                    case 3: // oblique

                        if (mode == 2)
                        {
                            // z equals rh unless it was clamped, so phi is in effect y; x and y
                            // are then rescaled for the ArcTan2 below.
                            phi = (y * z / rh);
                            x *= z;
                            y = (sinz * rh);
                        }
                        else
                        {
                            phi = sinz * sinph0 + y * z * cosph0 / rh;
                            y = (sinz - sinph0 * phi) * rh;
                            x *= z * cosph0;
                        }
                        // Clamps rounding overshoot so that ArcSin stays in its domain: |phi| ≥ 1
                        // maps to ±HALFPI.
                        if (LorlaRel.RTL.__Global.Abs(phi) >= 1)
                        {
                            if (phi < 0)
                                phi = -LorlaRel.RTL.__Global.HALFPI;
                            else
                                phi = LorlaRel.RTL.__Global.HALFPI;
                        }
                        else
                            phi = LorlaRel.RTL.__Global.ArcSin(phi);
                        break;
                    default:
                        phi = 0.0;
                        break;
                }
                // Example in equatorial mode with x=1, y=0: rh=z=1 and sinz=0, so phi=0, x stays 1
                // and y becomes 0, giving lam=HALFPI. This matches the forward trace phi=0,
                // lam=π/2.
                if ((y == 0) && ((mode == 3) || (mode == 2)))
                {
                    if (x == 0)
                        lam = 0;
                    else if (x < 0)
                        lam = -(LorlaRel.RTL.__Global.HALFPI);
                    else
                        lam = (LorlaRel.RTL.__Global.HALFPI);
                }
                else
                    lam = LorlaRel.RTL.__Global.ArcTan2(x, y);
            }

            // unprojectPost takes lam first and phi second.
            unprojectPost(ref _coords, lam, phi);
        }

        #region MetaClass

        /// <inheritdoc/>
        public override DRAROVEL_CSProjAbstract.MetaClass GetMetaClass()
        {
            // Returns the shared static instance; no new meta object is created.
            return DRAROVEL_CSProjOrthographic.MetaClass.Instance;
        }

        /// <summary>
        /// Meta class.
        /// </summary>
        public new class MetaClass : DRAROVEL_CSProjAbstract.MetaClass
        {
            /// <summary>
            /// Meta class instance.
            /// </summary>
            public static readonly DRAROVEL_CSProjOrthographic.MetaClass
                                   Instance = new DRAROVEL_CSProjOrthographic.MetaClass();

            /// <summary>
            /// Default constructor.
            /// </summary>
            protected internal MetaClass() : base() { }

            /// <inheritdoc/>
            public override System.Type ActualType()
            {
                return typeof(DRAROVEL_CSProjOrthographic);
            }

            /// <inheritdoc/>
            public override object @new(int _epsg, string _wkt)
            {
                // Each call builds a fresh projection through the constructor, so datumChanged
                // runs for it.
                return new LorlaRel.RENNORIX.DRAROVEL_CSProjOrthographic(_epsg, _wkt);
            }
        }
        #endregion MetaClass
    }
}
