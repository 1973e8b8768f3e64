/*
 * Projects on a sphere with the gnomonic formulas, dividing each offset by g, the cosine of the
 * point's angular distance from the projection centre. datumChanged sorts FLat0 into one of four
 * aspects in mode and caches the sine and cosine of FLat0 for the oblique aspect. Project3D_Ref
 * and Unproject3D_Ref read those fields between the base class's pre and post steps. The
 * constructor calls datumChanged, so mode is set before any point is projected.
 */
using System;

using LorlaRel.RTL;

namespace LorlaRel.RENNORIX
{
	public class DRAROVEL_CSProjGnomic : DRAROVEL_CSProjAbstract
	{
    /// <summary>
    /// Sine and cosine of FLat0, written only when datumChanged picks mode 3; the other aspects
    /// never read them.
    /// </summary>
    internal double sinph0;
    internal double cosph0;
    /// <summary>
    ///  Mode variable.
    /// </summary>
    internal int mode;

      /// <summary>
      /// Sets mode as 0 for north polar, 1 for south polar, 2 for equatorial or 3 for oblique,
      /// which is the only aspect that also refreshes sinph0 and cosph0.
      /// </summary>
      protected internal override void datumChanged()
      {
         base.datumChanged();

         // FLat0 within 1e-10 of plus or minus pi/2 counts as polar, so a latitude of origin off by
         // rounding still gets a polar aspect.
         if (LorlaRel.RTL.__Global.Abs(LorlaRel.RTL.__Global.Abs(FLat0) - Math.PI / 2.0) < 1e-10)
         {
            if (FLat0 < 0.0)
            {
               mode = 1;
            }
            else
            {
               mode = 0;
            }
         }
         else 
            if (LorlaRel.RTL.__Global.Abs(FLat0) < 1e-10)
            {
               mode = 2; /* equatorial plane */
            }
            else 
            {
               mode = 3;
               LorlaRel.RTL.__Global.SinCos(FLat0, ref sinph0, ref cosph0);
            }

         // Validity is centred on the central meridian and the latitude of origin, with the same
         // extent in both directions.
         set_Validity(FParameters.CentralMeridian, 1.0470230182713982, FParameters.LatitudeOfOrigin, 1.0470230182713982) ;
      }


		public DRAROVEL_CSProjGnomic(int _epsg, string _wkt) : base(_epsg, _wkt)
		{
			FSubtype = DRAROVEL_CSProjType.Azimuthal;
			FParametersSet = 15;//PTF_ORIGIN_LONG | PTF_ORIGIN_LAT | PTF_FALSE_EAST | PTF_FALSE_NORTH;

			FIsPureCylindrical = false;
			FIsRevertible = true;
			FIsEllipsoid = false;
			FIsSpheroid = true;

			FDescription = "";

      // Runs last so that mode and the cached terms reflect the parameters the base constructor
      // produced.
      datumChanged();
		}

		public override DRAROVEL_CSProjAbstract CreateCopy()
		{
			// The copy is built only from EPSG and WKT, so its setup is whatever the constructor
			// derives from those two values.
			DRAROVEL_CSProjAbstract res = new DRAROVEL_CSProjGnomic(EPSG, WKT);
				return res;
		}

		/// <summary>
		/// Example, equatorial aspect with phi 0 and lam pi/4: g = cos(pi/4) = 0.7071, ksp =
		/// 1.4142, x = 1.4142 * 1 * 0.7071 = 1.0 and y = 0, the tangent of 45 degrees.
		/// </summary>
		public override void Project3D_Ref(ref DRAROVEL_Point3D _coords) 
		{
      double sinphi = 0, cosphi = 0;  /* sin and cos value */
      double dlon;        /* delta longitude value */
      double coslon;      /* cos of longitude */
      double ksp;         /* scale factor */
      double g;
      double x;
      double y;
      double lam = 0;
      double phi = 0;

      projectPre(_coords, ref lam, ref phi);

      if (!FIsValid)
      { 
        // The pair of 1.7e+308 values is the marker for "no result" that every failure path in
        // these projections passes to projectPost.
        projectPost(ref _coords, 1.7e+308, 1.7e+308);
        return;
      }

      /* Forward equations
      -----------------*/
      dlon = lam;

      LorlaRel.RTL.__Global.SinCos(phi, ref sinphi, ref cosphi);

      coslon = LorlaRel.RTL.__Global.Cos(dlon);
      // g is the cosine of the angular distance from the centre; the polar aspects reduce it to
      // plus or minus sin phi.
      switch (mode)
      {
        case 2:
          /* Equatorial */
          g = cosphi * coslon;
          break;
        case 3:
          /* Oblique */
          g = sinph0 * sinphi + cosph0 * cosphi * coslon;
          break;
        case 1:
          /* South pole */
          g = -sinphi;
          break;
        case 0:
          /* North pole */
          g = sinphi;
          break;
        default:
          g = 0;
          break;
      }

      // Points with g below this threshold, including every point on the far hemisphere, get
      // FError 100 and the marker pair instead of a huge or sign-flipped result.
      if (g < 0.17453292519943295) /* Point is too close to the horizon */
      {
        FError = 100;
        projectPost(ref _coords, 1.7e+308, 1.7e+308);
        return;
      }
      ksp = 1.0 / g;
      x = ksp * cosphi * LorlaRel.RTL.__Global.Sin(dlon);
      // The north polar case negates y so that the meridian at lam 0 points down from the pole;
      // the south polar case keeps the sign.
      switch (mode)
      {
        case 2:
          y = ksp * sinphi;
          break;
        case 3:
          y = ksp * (cosph0 * sinphi - sinph0 * cosphi * coslon);
          break;
        case 0:
          y = - ksp * cosphi * coslon;
          break;
        case 1:
          y = ksp * cosphi * coslon;
          break;
        default:
          y = 0;
          break;
      }
      projectPost(ref _coords, x, y);
    }

    /// <summary>
    /// rh is the planar distance from the centre and c = atan(rh) is the angular distance; since c
    /// is below pi/2, cosc taken as a positive square root is correct. Example: x 1, y 0 in the
    /// equatorial aspect gives c pi/4, phi 0 and lam atan2(0.7071, 0.7071) = pi/4, reversing the
    /// forward example.
    /// </summary>
    public override void Unproject3D_Ref(ref DRAROVEL_Point3D _coords)
    {
      double c, rh, sinc, cosc;
      double x = 0;
      double y = 0;
      double lam = 0;
      double phi = 0;

      unprojectPre(_coords, ref x, ref y);

      rh = LorlaRel.RTL.__Global.Hypot(x, y);
      c = LorlaRel.RTL.__Global.ArcTan(rh);
      sinc = LorlaRel.RTL.__Global.Sin(c);
      cosc = LorlaRel.RTL.__Global.Sqrt(1.0 - sinc * sinc);

      // The centre maps back to the origin: latitude FLat0, longitude 0.
      if (LorlaRel.RTL.__Global.Abs(rh) <= 1e-10)
      {
        phi = FLat0;
        lam = 0.0;
      }
      else
      {
        switch (mode)
        {
          case 3:
            phi = cosc * sinph0 + y * sinc * cosph0 / rh;
            // Rounding can push the sine just past plus or minus 1; clamping keeps ArcSin inside
            // its domain.
            if (LorlaRel.RTL.__Global.Abs(phi) >= 1.0)
            {
              if (phi > 0.0)
              {
                phi = Math.PI / 2.0;
              }
              else
              {
                phi = -Math.PI / 2.0;
              }
            }
            else
            {
              phi = LorlaRel.RTL.__Global.ArcSin(phi);
            }

            // x and y are rewritten here as the two arguments of the ArcTan2 call that yields the
            // longitude.
            y = (cosc - sinph0 * LorlaRel.RTL.__Global.Sin(phi)) * rh;
            x = x * sinc * cosph0;
            break;
          case 2:
            phi = y * sinc / rh;
            if (LorlaRel.RTL.__Global.Abs(phi) >= 1.0)
            {
              if (phi > 0.0)
              {
                phi = Math.PI / 2.0;
              }
              else
              {
                phi = -Math.PI / 2.0;
              }
            }
            else
            {
              phi = LorlaRel.RTL.__Global.ArcSin(phi);
            }
            y = cosc * rh;
            x *= sinc;
            break;
          case 1:
            phi = c - Math.PI / 2.0;
            break;
          case 0:
            phi = Math.PI / 2.0 - c;
            // Matches the y negation of the forward north polar case.
            y = -y;
            break;

        }

        lam = LorlaRel.RTL.__Global.ArcTan2(x, y);
      }

      unprojectPost(ref _coords, lam, phi);
    }

		public override  DRAROVEL_CSProjAbstract.MetaClass GetMetaClass() 
		{
			return MetaClass.Instance;
		}

		/// <summary>
		/// Singleton factory that reports the concrete type and builds a new instance from an EPSG
		/// code and WKT.
		/// </summary>
		public new class MetaClass : DRAROVEL_CSProjAbstract.MetaClass
		{
			public static readonly MetaClass Instance = new MetaClass();
			protected internal MetaClass() : base() { }

			public override Type ActualType() 
			{
				return typeof(DRAROVEL_CSProjGnomic);
			}

			public override object @new(int _epsg, string _wkt)
			{
				return new DRAROVEL_CSProjGnomic(_epsg, _wkt);
			}
		}

	}
}
