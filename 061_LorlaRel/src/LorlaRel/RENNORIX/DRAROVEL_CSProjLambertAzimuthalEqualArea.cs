/*
 * Projects with Lambert azimuthal equal-area formulas, in spherical or ellipsoidal form, for
 * polar, equatorial and oblique aspects. datumChanged sorts FLat0 into mode, then derives the
 * ellipsoid constants when FEccentricitySq is nonzero, or caches the sine and cosine of FLat0 for
 * the oblique sphere. Finally it sets a validity area for each aspect. Project3D_Ref and
 * Unproject3D_Ref branch the same way, first on FEccentricitySq and then on mode, and read only
 * the fields that the matching branch of datumChanged filled. Points that cannot be projected get
 * FError 100 and the 1.7e+308 pair.
 */
using System;

using LorlaRel.RTL;

namespace LorlaRel.RENNORIX
{
  /// <summary>
  /// Lambert Azimuthal Equal Area (north polar, south polar, equatorial and oblique aspects).
  /// </summary>
  public class DRAROVEL_CSProjLambertAzimuthalEqualArea : DRAROVEL_CSProjAbstract
  {
    /// <summary>
    /// sinb1 is qsfnz at sin FLat0 divided by qp, and cosb1 is its complement; both are set only
    /// for the ellipsoidal oblique aspect.
    /// </summary>
    internal double sinb1;
    internal double cosb1;
    /// <summary>
    /// Output multipliers. In the equatorial aspect xmf is 1 and ymf is qp/2; in the oblique aspect
    /// xmf is rq*dd and ymf is rq/dd.
    /// </summary>
    internal double xmf;
    internal double ymf;
    internal double mmf;
    internal double qp;
    /// <summary>
    /// rq = sqrt(qp/2); dd is 1 for polar aspects, 1/rq for the equatorial aspect, and a value
    /// based on FLat0 for the oblique aspect. Unproject divides x by dd and multiplies y by it.
    /// </summary>
    internal double dd;
    internal double rq;
    /// <summary>
    /// Series from avp that authlat uses in Unproject3D_Ref to convert back to geodetic latitude.
    /// </summary>
    internal double[] apa;
      /// <summary>
      /// Spherical oblique only; the ellipsoidal branch uses sinb1 and cosb1 instead.
      /// </summary>
      internal double sinph0;
      internal double cosph0;
    /// <summary>
    /// Mode variable.
    /// </summary>
    internal int mode;
    /// <summary>
    /// Must run again whenever FLat0 or the eccentricity changes, because every later formula reads
    /// the cached constants.
    /// </summary>
    protected internal override void datumChanged()
    {
      base.datumChanged();

      const double EPS10 = 1.0e-10;
      const double RP = 1.0;
      const double HALFPI = Math.PI / 2.0;

      double t;

      t = Math.Abs(FLat0);
      if (LorlaRel.RTL.__Global.Abs(t - HALFPI) < EPS10)
      {
        if (FLat0 < 0.0)
        {
          mode = 1;                    /* South Pole case */
        }
        else
        {
          mode = 0;                    /* North Pole case */
        }
      }
      else if (LorlaRel.RTL.__Global.Abs(t) < EPS10)
      {
        mode = 2;
      }
      else
      {
        mode = 3;
      }

      // A nonzero FEccentricitySq takes the ellipsoidal formulas; zero takes the spherical ones, and each
      // branch fills only the fields its projection code reads.
      if (FEccentricitySq != 0.0)
      {         /* ellipsoid */
        // FEccentricity is derived here from FEccentricitySq, because qsfnz and the forward
        // formulas take the first eccentricity.
        FEccentricity = Math.Sqrt(FEccentricitySq);
        // qp is qsfnz evaluated at sin 90 degrees, the pole value that every later q is compared
        // against.
        qp = qsfnz(RP, FEccentricity, FOneEs);
        mmf = 0.5 / (1.0 - FEccentricitySq );
        apa = avp(FEccentricitySq);
        switch (mode)
        {
          case 0:
          case 1:
            dd = RP;
            break;
          case 2:
            rq = Math.Sqrt(0.5 * qp);
            dd = 1.0 / rq;
            xmf = 1.0;
            ymf = 0.5 * qp;
            break;
          case 3:
            rq = Math.Sqrt(0.5 * qp);

            // t is sin FLat0, and it feeds both sinb1 and the sqrt(1 - e^2 t^2) term of dd.
            t = Math.Sin(FLat0);
            sinb1 = qsfnz(t, FEccentricity, FOneEs) / qp;
            cosb1 = Math.Sqrt(1.0 - sinb1 * sinb1);
            dd = Math.Cos(FLat0) / (Math.Sqrt(1.0 - FEccentricitySq * t * t) *
                rq * cosb1);
            xmf = rq;
            // ymf must take rq/dd before xmf is multiplied by dd, or ymf would come out as rq
            // instead.
            ymf = xmf / dd;
            xmf *= dd;
            break;
        }
      }
      else if (mode == 3)
      {
        LorlaRel.RTL.__Global.SinCos(FLat0, ref sinph0, ref cosph0);
      }

      // The south polar ranges mirror the north polar ones in latitude. The equatorial and oblique
      // aspects share one range centred on the latitude of origin.
      switch (mode)
      {
        case 0:
          set_Validity(FParameters.CentralMeridian, 3.141418120664594, -3.141418120664594, 3.141418120664594, 0.7853981633974483, 3.141418120664594, 0.00017453292519943296, 1.570621793869697);
          return;
        case 1:
          set_Validity(FParameters.CentralMeridian, 3.141418120664594, -3.141418120664594, 3.141418120664594, -0.7853981633974483, 3.141418120664594, -1.570621793869697, -0.00017453292519943296);
          break;
        case 2:
        case 3:
          set_Validity(FParameters.CentralMeridian, 2.966885195465161, -3.141418120664594, 3.141418120664594, FParameters.LatitudeOfOrigin, 1.570621793869697, -3.141418120664594, 3.141418120664594);
          break;

      }
    }

    public DRAROVEL_CSProjLambertAzimuthalEqualArea(int _epsg, string _wkt) : base(_epsg, _wkt)
		{
			FSubtype = DRAROVEL_CSProjType.Azimuthal;
			FParametersSet = 15;//PTF_ORIGIN_LONG | PTF_ORIGIN_LAT | PTF_FALSE_EAST | PTF_FALSE_NORTH;

			FIsPureCylindrical = false;
			FIsRevertible = true;
			FIsEllipsoid = true;
			FIsSpheroid = true;

      FDescription = "(Lambert)";

      // Runs after the flags so that mode and the constants exist before the first projection.
      datumChanged();
		}

		public override DRAROVEL_CSProjAbstract CreateCopy()
		{
      DRAROVEL_CSProjAbstract res = new DRAROVEL_CSProjLambertAzimuthalEqualArea(EPSG, WKT);
			return res;
		}

    /// <summary>
    /// Example, spherical equatorial aspect with phi 0 and lam pi/2: 1 + 1*0 = 1, sqrt(2/1) =
    /// 1.4142, x = 1.4142 * 1 * 1 = 1.4142, y = 1.4142 * 0 = 0.
    /// </summary>
    public override void Project3D_Ref(ref DRAROVEL_Point3D _coords)
    {
      const double EPS10 = 1.0e-10;
      const double HALFPI = Math.PI / 2.0;


      double sinlam = 0;
      double coslam = 0;
      double sinphi = 0;
      double cosphi = 0;
      double q = 0;
      double sinb = 0;
      double cosb = 0;
      double b = 0;
      double __oPar1;
      double __oPar2;
      double lam = 0;
      double phi = 0;

      projectPre(_coords, ref lam, ref phi);

      if (!FIsValid)
      { 
        projectPost(ref _coords, 1.7e+308, 1.7e+308);
        return;
      }

      if (FEccentricitySq != 0.0)
      {
        LorlaRel.RTL.__Global.SinCos(lam, ref sinlam, ref coslam);
        sinphi = Math.Sin(phi);
        // q for the point, divided by qp, gives the sine of its latitude on the equal-area sphere.
        q = qsfnz(sinphi, FEccentricity, FOneEs);
        if (mode == 3 || mode == 2)
        {
          sinb = q / qp;
          cosb = Math.Sqrt(1.0 - sinb * sinb);
        }
        switch (mode)
        {
          case 3:
            // b is 1 plus the cosine of the angular distance on that sphere, so it reaches zero
            // only at the antipode of the centre.
            b = 1.0 + sinb1 * sinb + cosb1 * cosb * coslam;
            break;
          case 2:
            b = 1.0 + cosb * coslam;
            break;
          case 0:
            // For the polar aspects, b is zero at the opposite pole, and q becomes the distance
            // term from the pole: qp - q for north, qp + q for south.
            b = HALFPI + phi;
            q = qp - q;
            break;
          case 1:
            b = phi - HALFPI;
            q = qp + q;
            break;
          default:
            b = 0;
            break;
        }

        // A b this close to zero means the antipode, whose image would be a whole circle, so it is
        // rejected.
        if (LorlaRel.RTL.__Global.Abs(b) < EPS10)
        {
          FError = 100;
          projectPost(ref _coords, 1.7e+308, 1.7e+308);
          return;
        }

        switch (mode)
        {
          case 3:
            b = Math.Sqrt(2.0 / b);
            __oPar2 = ymf * b * (cosb1 * sinb - sinb1 * cosb * coslam);
            __oPar1 = xmf * b * cosb * sinlam;
            break;
          case 2:
            // This equals sqrt(2/b) of the b computed above, since b was 1 + cosb*coslam in this
            // aspect.
            b = Math.Sqrt(2.0 / (1.0 + cosb * coslam));
            __oPar2 = b * sinb * ymf;
            __oPar1 = xmf * b * cosb * sinlam;
            break;
          case 0:
          case 1:
            // A q that is not positive leaves no radius to take a root of, so the point is placed
            // at the origin.
            if (q > 0.0)
            {
              b = Math.Sqrt(q);
              __oPar1 = b * sinlam;
              if (mode == 1)
              {
                __oPar2 = coslam * b;
              }
              else
              {
                __oPar2 = -coslam * b;
              }
            }
            else
            {
              __oPar1 = 0.0;
              __oPar2 = 0.0;
            }
            break;
          default:
            __oPar1 = 0;
            __oPar2 = 0;
            break;
        }
      }


      else
      {
        LorlaRel.RTL.__Global.SinCos(phi, ref sinphi, ref cosphi);
        coslam = LorlaRel.RTL.__Global.Cos(lam);
        switch (mode)
        {
          case 2:
          case 3:
            if (mode == 2)
            {
              __oPar2 = 1.0 + cosphi * coslam;
            }
            else
            {
              __oPar2 = 1.0 + sinph0 * sinphi + cosph0 * cosphi * coslam;
            }
            // A denominator at or below EPS10 means the point is at or next to the antipode of the
            // centre.
            if (__oPar2 <= EPS10)
            {
              FError = 100;
              projectPost(ref _coords, 1.7e+308, 1.7e+308);
              return;
            }
            __oPar2 = Math.Sqrt(2.0 / __oPar2);
            __oPar1 = __oPar2 * cosphi * Math.Sin(lam);
            if (mode == 2)
            {
              __oPar2 *= sinphi;
            }
            else
            {
              __oPar2 *= cosph0 * sinphi - sinph0 * cosphi * coslam;
            }
            break;
          case 0:
          case 1:
            if (mode == 0)
            {
              // Negating coslam makes north polar y fall below the pole for lam 0, mirroring the
              // south polar case.
              coslam = -coslam;
            }
            // For a polar aspect, phi equal to -FLat0 is the opposite pole and cannot be projected.
            if (LorlaRel.RTL.__Global.Abs(phi + FLat0) < EPS10)
            {
              FError = 100;
              projectPost(ref _coords, 1.7e+308, 1.7e+308);
              return;
            }
            // Example, north polar with phi 0 and lam 0: 2*sin(pi/4) = 1.4142, so x = 0 and y =
            // -1.4142.
            __oPar2 = Math.PI / 4.0 - phi * 0.5;
            if (mode == 1)
            {
              __oPar2 = 2.0 * Math.Cos(__oPar2);
            }
            else
            {
              __oPar2 = 2.0 * Math.Sin(__oPar2);
            }
            __oPar1 = __oPar2 * Math.Sin(lam);
            __oPar2 *= coslam;
            break;
          default:
            __oPar1 = 0;
            __oPar2 = 0;
            break;
        }
      }

      projectPost(ref _coords, __oPar1, __oPar2);
    }


    /// <summary>
    /// Inverse of Project3D_Ref, using the same branches. Every early exit passes longitude then
    /// latitude to unprojectPost.
    /// </summary>
    public override void Unproject3D_Ref(ref DRAROVEL_Point3D _coords)
    {

      const double EPS10 = 1.0e-10;

      double beta;
      double phi = 0;
      double cosz = 0;
      double rh;
      double z;
      double __oPar1;
      double __oPar2;
      double sinz = 0;
      double cDlon;
      double eY = 0;
      double eX = 0;

      unprojectPre(_coords, ref eX, ref eY);

      if (FEccentricitySq != 0.0)
      {

        switch (mode)
        {
          case 2:
          case 3:
            eX /= dd;
            eY *= dd;
            rh = Math.Sqrt(eX * eX + eY * eY);
            // At the centre, the inverse returns longitude 0 and latitude FLat0.
            if (rh < EPS10)
            {
              __oPar2 = 0.0;
              __oPar1 = FLat0;
              unprojectPost(ref _coords, __oPar2, __oPar1);

              return;
            }
            // cDlon is rh/(2 rq), the sine of half the angular distance. Beyond 1 there is no such
            // angle, and the code returns the origin as for the centre.
            cDlon = 0.5 * rh / rq;
            if (cDlon > 1.0)
            {
              __oPar2 = 0.0;
              __oPar1 = FLat0;
              unprojectPost(ref _coords, __oPar2, __oPar1);
              return;
            }
            z = 2.0 * Math.Asin(cDlon);
            __oPar2 = Math.Cos(z);
            z = Math.Sin(z);
            eX *= z;
            if (mode == 3)
            {
              // phi holds the sine of the authalic latitude here, not an angle; the final Asin and
              // authlat turn it into one.
              phi = __oPar2 * sinb1 + eY * z * cosb1 / rh;
              eY = rh * cosb1 * __oPar2 - eY * sinb1 * z;
            }
            else
            {
              phi = eY * z / rh;
              eY = rh * __oPar2;
            }
            break;
          case 0:
          case 1:
            if (mode == 0)
            {
              eY = -eY;
            }
            // rh is the squared radius here. Dividing it by qp gives 1 minus the sine of the
            // authalic latitude.
            rh = eX * eX + eY * eY;
            if (rh == 0.0)
            {
              __oPar2 = 0.0;
              __oPar1 = FLat0;
              unprojectPost(ref _coords, __oPar2, __oPar1);
              return;
            }
            phi = 1.0 - rh / qp;
            if (mode == 1)
            {
              phi = -phi;
            }
            break;
          default:
            phi = 0;
            break;
        }

        __oPar2 = Math.Atan2(eX, eY);
        // phi here is the sine of the authalic latitude; authlat with the apa series turns it back
        // into a geodetic latitude.
        __oPar1 = authlat(Math.Asin(phi), apa);
      }


      else
      {
        // A radius above 2 lies outside the disc that covers the whole sphere, so the point gets
        // error 100.
        rh = LorlaRel.RTL.__Global.Hypot(eX, eY);
        beta = rh * 0.5;
        if (beta > 1.0)
        {
          FError = 100;
          unprojectPost(ref _coords, 1.7e+308, 1.7e+308);
          return;
        }
        // beta is the angular distance from the centre, 2*asin(rh/2).
        beta = 2.0 * Math.Asin(beta);
        if (mode == 3 || mode == 2)
        {
          LorlaRel.RTL.__Global.SinCos(beta, ref sinz, ref cosz);
        }
        switch (mode)
        {
          case 2:
            if (LorlaRel.RTL.__Global.Abs(rh) <= EPS10)
            {
              __oPar1 = 0.0;
            }
            else
            {
              __oPar1 = Math.Asin(eY * sinz / rh);
            }
            eX *= sinz;
            eY = cosz * rh;
            break;
          case 3:
            if (LorlaRel.RTL.__Global.Abs(rh) <= EPS10)
            {
              __oPar1 = FLat0;
            }
            else
            {
              __oPar1 = Math.Asin(cosz * sinph0 + eY * sinz * cosph0 / rh);
            }
            eX = eX * sinz * cosph0;
            eY = (cosz - Math.Sin(__oPar1) * sinph0) * rh;
            break;
          case 0:
            // Undoes the y negation applied by the forward north polar formulas.
            eY = -eY;
            __oPar1 = Math.PI / 2.0 - beta;
            break;
          case 1:
            __oPar1 = beta - Math.PI / 2.0;
            break;
          default:
            __oPar1 = 0;
            break;
        }
        // For the equatorial and oblique aspects, an eY of exactly 0 forces the longitude to 0
        // whatever eX is.
        if ((eY == 0.0) && (mode == 2 || mode == 3))
        {
          __oPar2 = 0.0;
        }
        else
        {
          __oPar2 = Math.Atan2(eX, eY);
        }
      }

      unprojectPost(ref _coords, __oPar2, __oPar1);
    }

		public override  DRAROVEL_CSProjAbstract.MetaClass GetMetaClass() 
		{
			return MetaClass.Instance;
		}

		/// <summary>
		/// Singleton factory for this projection type.
		/// </summary>
		public new class MetaClass : DRAROVEL_CSProjAbstract.MetaClass
		{
			public static readonly MetaClass Instance = new MetaClass();
			protected internal MetaClass() : base() { }

			public override Type ActualType() 
			{
				return typeof(DRAROVEL_CSProjLambertAzimuthalEqualArea);
			}

			public override object @new(int _epsg, string _wkt)
			{
				return new DRAROVEL_CSProjLambertAzimuthalEqualArea(_epsg, _wkt);
			}
		}
	}
}
