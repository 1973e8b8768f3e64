/*
 * Projects with Lambert conformal conic formulas, on a sphere or ellipsoid, with one standard
 * parallel or two. datumChanged reads the scale factor and both parallels and derives the cone
 * constant coneN, the radius factor coneC and rho0, the radius of the origin latitude. It flags
 * equal and opposite parallels as invalid. Project3D_Ref turns latitude into a radius and
 * longitude into the angle coneN*lam; Unproject3D_Ref reverses this, using phi2z on the ellipsoid.
 * In Unproject3D_Ref, lam carries the latitude and phi the longitude.
 */
using System;

using LorlaRel.RTL;

namespace LorlaRel.RENNORIX
{
    /// <summary>
    ///  Lambert Conformal Conic (one or two standard parallels). 
    /// </summary>
    public class DRAROVEL_CSProjLambertConformalConic : DRAROVEL_CSProjAbstract
    {
      /// <summary>
      /// xSign is set to 1 in datumChanged; Unproject3D_Ref mirrors X about FX0 only when it is
      /// negative.
      /// </summary>
      internal double phi1, phi2, coneN, rho0, coneC, xSign;


      protected internal override void datumChanged()
      {   
        double s = 0, c = 0; 
        double ml1, m2;
        
        base.datumChanged();

        FK0 = FParameters.ScaleFactor;
        phi1 = FParameters.StandardParallel_1;
        phi2 = FParameters.StandardParallel_2;

        xSign = 1.0;
        
        // With phi1 = -phi2 the secant formula gives a cone constant of zero, which later
        // divisions cannot take. The method sets error 101 and returns before set_Validity.
        if (LorlaRel.RTL.__Global.Abs(phi1 + phi2) < 1e-10) 
        {
          FError = 101;
          FIsValid = false;
          return ;
        }
        LorlaRel.RTL.__Global.SinCos(phi1, ref s, ref c);
        // With a single parallel the cone is tangent, and coneN is just sin phi1.
        coneN = s;
            
        bool secant = false;
        if(LorlaRel.RTL.__Global.Abs(phi1 - phi2) >= 1e-10) 
          secant = true;

        if (FEccentricitySq != 0.0)
        { /* ellipsoid */
          FEccentricity = Math.Sqrt(FEccentricitySq);

          ml1 = msfnz(s, c, FEccentricitySq);
          m2 = tsfnz(phi1, s, FEccentricity);
          if (secant)
          {      /* secant cone */
            
            s = Math.Sin(phi2);
            coneN = Math.Log(ml1 / msfnz(s, Math.Cos(phi2), FEccentricitySq));
            coneN /= Math.Log(m2 / tsfnz(phi2, s, FEccentricity));
          }
          // rho0 starts as coneC and is then scaled by the tsfnz term of FLat0; a polar origin
          // sits at the cone apex, radius 0.
          rho0 = ml1 * Math.Pow(m2, -coneN) / coneN;
          coneC = rho0;
          if (LorlaRel.RTL.__Global.Abs(LorlaRel.RTL.__Global.Abs(FLat0) - Math.PI / 2.0) < 1e-10)
          {
            rho0 = 0.0;
          }
          else
          {
            rho0 *= Math.Pow(tsfnz(FLat0, Math.Sin(FLat0), FEccentricity), coneN);
          }
        }
        else
        {
          
          if (secant)
          {      /* secant cone */
            coneN = Math.Log(c / Math.Cos(phi2)) / 
                Math.Log(Math.Tan(Math.PI / 4.0 + 0.5 * phi2) /
                            Math.Tan(Math.PI / 4.0 + 0.5 * phi1));
          }
          // Example, tangent sphere at 45 degrees: coneN = 0.7071 and coneC = 2.4142^0.7071 =
          // 1.865. With FLat0 also 45 degrees, rho0 = 1.865 / 1.865 = 1.0, which is cot 45
          // degrees.
          coneC = c * Math.Pow(Math.Tan(Math.PI / 4.0 + 0.5 * phi1), coneN) / coneN;
          if (LorlaRel.RTL.__Global.Abs(LorlaRel.RTL.__Global.Abs(FLat0) - Math.PI / 2.0) < 1e-10)
          {
            rho0 = 0.0;
          }
          else
          {
            rho0 = coneC * Math.Pow(Math.Tan(Math.PI / 4.0 + 0.5 * FLat0), -coneN);
          }
        }

        // The validity area is centred on the midpoint of the two standard parallels.
        double centralLatitude = (FParameters.StandardParallel_1 + FParameters.StandardParallel_2) / 2;

        set_Validity(FParameters.CentralMeridian, 3.141418120664594, -3.141418120664594, 3.141418120664594, centralLatitude, 1.570621793869697, -1.570621793869697, 1.570621793869697);
      }

      public DRAROVEL_CSProjLambertConformalConic(int _epsg, string _wkt) : base(_epsg, _wkt)
		{
			FSubtype = DRAROVEL_CSProjType.Conical;
			FParametersSet = 319;//PTF_ORIGIN_LONG | PTF_ORIGIN_LAT | PTF_FALSE_EAST | PTF_FALSE_NORTH | PTF_SCALE_FACTOR | PTF_STD_PARALLEL_1 | PTF_STD_PARALLEL_2

			FIsPureCylindrical = false;
			FIsRevertible = true;
			FIsEllipsoid = true;
			FIsSpheroid = true;

			FDescription = "";

			// The defaults are 20 and 60 degrees in radians, set before datumChanged derives the
			// cone from them.
			FParameters.StandardParallel_1 = LorlaRel.RTL.__Global.DegToRad(20);
			FParameters.StandardParallel_2 = LorlaRel.RTL.__Global.DegToRad(60);

      datumChanged();
		}

		public override DRAROVEL_CSProjAbstract CreateCopy()
		{
			DRAROVEL_CSProjAbstract res = new DRAROVEL_CSProjLambertConformalConic(EPSG, WKT);
				return res;
		}

		public override void Project3D_Ref(ref DRAROVEL_Point3D _coords) 
		{
      double rh;
      double lam = 0;
      double phi = 0;

      projectPre(_coords, ref lam, ref phi);

      if (!FIsValid)
      { 
        projectPost(ref _coords, 1.7e+308, 1.7e+308);
        return;
      }

      // A pole maps to the apex (rh 0) only on the side the cone opens toward. The opposite pole,
      // where phi*coneN is not positive, gets error 100.
      if (LorlaRel.RTL.__Global.Abs(LorlaRel.RTL.__Global.Abs(phi) - Math.PI / 2.0) < 1e-10)
      {
        if (phi * coneN <= 0.0)
        {
          FError = 100;
          projectPost(ref _coords, 1.7e+308, 1.7e+308);
          return;
        }
        rh = 0;
      }
      else
      {
        rh = FEccentricitySq != 0.0 ? coneC * Math.Pow(tsfnz(phi, Math.Sin(phi), FEccentricity), coneN) : coneC * Math.Pow(Math.Tan(Math.PI / 4.0 + 0.5 * phi), -coneN);
      }
      lam *= coneN;
      double x = xSign * FK0 * (rh * Math.Sin(lam)) ;
      // Continuing the 45-degree example, phi 45 degrees and lam 0 give rh = 1, so x = 0 and y =
      // FK0*(1 - 1) = 0, the origin.
      double y = FK0 * (rho0 - rh * Math.Cos(lam));

      projectPost(ref _coords, x, y); 
    }

    public override void Unproject3D_Ref(ref DRAROVEL_Point3D _coords) 
    {
      double lam,phi;
      double __oPar1 = 0;
      double __oPar2 = 0;

      if (xSign < 0.0)
      {
          // Mirrors X about the false easting before the base step, undoing a forward xSign of -1.
          _coords.X = -_coords.X + 2 * FX0;
      }

      unprojectPre(_coords, ref __oPar1, ref __oPar2);

      __oPar1 /= FK0;
      __oPar2 /= FK0;

      // Turns the y offset into a distance from the cone apex.
      __oPar2 = rho0 - __oPar2;
      double rh = LorlaRel.RTL.__Global.Hypot(__oPar1, __oPar2);
      if (rh != 0.0)
      {
        // For a cone opening south, the signs are flipped so that rh is positive and atan2
        // measures from the right axis.
        if (coneN < 0.0)
        {
          rh = -rh;
          __oPar1 = -__oPar1;
          __oPar2 = -__oPar2;
        }
        if (FEccentricitySq != 0.0)
        {
          lam = phi2z(Math.Pow(rh / coneC, 1.0/coneN), FEccentricity);
          // phi2z gives a huge value when it cannot converge; that is reported as error 100.
          if (lam > 3.4e+38)
          {
            FError = 100;
            unprojectPost(ref _coords, 1.7e+308, 1.7e+308);
            return;
          }
        }
        else
        {
          lam = 2.0 * Math.Atan(Math.Pow(coneC / rh, 1.0/coneN)) - Math.PI / 2.0;
        }
        phi = Math.Atan2(__oPar1, __oPar2) / coneN;
      }
      else
      {
        // At the apex the longitude is 0 and the latitude is the pole on the side given by the
        // sign of coneN.
        phi = 0.0;
        lam = coneN > 0.0 ? Math.PI / 2.0 : -Math.PI / 2.0;
      }

      unprojectPost(ref _coords, phi, lam);
    }

		public override  DRAROVEL_CSProjAbstract.MetaClass GetMetaClass() 
		{
			return MetaClass.Instance;
		}

		public new class MetaClass : DRAROVEL_CSProjAbstract.MetaClass
		{
			public static readonly MetaClass Instance = new MetaClass();
			protected internal MetaClass() : base() { }

			public override Type ActualType() 
			{
				return typeof(DRAROVEL_CSProjLambertConformalConic);
			}

			public override object @new(int _epsg, string _wkt)
			{
				return new DRAROVEL_CSProjLambertConformalConic(_epsg, _wkt);
			}
		}

  }
}
