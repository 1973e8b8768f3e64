/*
 * Projects a sphere forward with the Larrivée formulas: x = lam*(1 + sqrt(cos phi))/2 and y =
 * phi/(cos(phi/2)*cos(lam/6)). There are no derived constants, so datumChanged only defers to the
 * base class. The FIsRevertible flag is false, and the class overrides only the forward transform.
 */
using System;

using LorlaRel.RTL;

namespace LorlaRel.RENNORIX
{
    public class DRAROVEL_CSProjLarrivee : DRAROVEL_CSProjAbstract
    {
      protected internal override void datumChanged()
      {
          base.datumChanged();
      }

      public DRAROVEL_CSProjLarrivee(int _epsg, string _wkt) : base(_epsg, _wkt)
		{
            FSubtype = DRAROVEL_CSProjType.Miscellaneous;
			FParametersSet = 15;//PTF_ORIGIN_LONG | PTF_ORIGIN_LAT | PTF_FALSE_EAST | PTF_FALSE_NORTH;

			FIsPureCylindrical = false;
			FIsRevertible = false;
			FIsEllipsoid = false;
			FIsSpheroid = true;

			FDescription = "";

      datumChanged();
        }

		public override DRAROVEL_CSProjAbstract CreateCopy()
		{
            DRAROVEL_CSProjAbstract res = new DRAROVEL_CSProjLarrivee(EPSG, WKT);
            return res;
		}

        /// <summary>
        /// Example: phi 0 and lam pi give x = 0.5*pi*(1 + 1) = pi and y = 0.
        /// </summary>
        public override void Project3D_Ref(ref DRAROVEL_Point3D _coords)
        {
            double lam = 0;
            double phi = 0;
            projectPre(_coords, ref lam, ref phi);

            if (!FIsValid)
            { 
              projectPost(ref _coords, 1.7e+308, 1.7e+308);
              return;
            }

            double x = 0.5 * lam * (1.0 + LorlaRel.RTL.__Global.Sqrt(LorlaRel.RTL.__Global.Cos(phi)));
            double y = phi / (LorlaRel.RTL.__Global.Cos(0.5 * phi) * LorlaRel.RTL.__Global.Cos(lam / 6.0));

            projectPost(ref _coords, x, y); 
        }

        public override  DRAROVEL_CSProjAbstract.MetaClass GetMetaClass() 
        {
            return MetaClass.Instance;
        }

        /// <summary>
        /// Singleton factory that reports this type and builds instances from an EPSG code and WKT.
        /// </summary>
        public new class MetaClass : DRAROVEL_CSProjAbstract.MetaClass
        {
            public static readonly MetaClass Instance = new MetaClass();
            protected internal MetaClass() : base() { }

            public override Type ActualType() 
            {
                return typeof(DRAROVEL_CSProjLarrivee);
            }

            public override object @new(int _epsg, string _wkt)
            {
                return new DRAROVEL_CSProjLarrivee(_epsg, _wkt);
            }
        }
    }
}
