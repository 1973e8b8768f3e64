using System;
using System.Diagnostics.CodeAnalysis;
				
using LorlaRel.RTL;

namespace LorlaRel.RENNORIX
{
	/// <summary>
	///   Projection for Eckert II.
	/// </summary>
	/// <seealso cref="DRAROVEL_CSProjAbstract"/>
	public  class DRAROVEL_CSProjEckert_II : DRAROVEL_CSProjAbstract
    {

        /// <summary>
        /// Sets the same validity area as the other pseudocylindrical classes.
        /// </summary>
        protected internal override void datumChanged()
        {
            base.datumChanged();
            this.set_Validity(FParameters.CentralMeridian, 3.141418120664594, 0, 1.570621793869697);
        }
        /// <summary>
		///   Constructor for given projection definition.
		/// </summary>
		/// <param name="_epsg">
		///   EPSG code of the coordinate system.
		///   If not known then must be set to CS_CUSTOM_PROJECTED (32767)
		/// </param>
		/// <param name="_wkt">
		///   Well-known text of the coordinate system.
		///   If EPSG value is other than CS_CUSTOM_PROJECTED then WKT is used for name purposes;
		/// </param>
		public DRAROVEL_CSProjEckert_II(int _epsg, string _wkt)
			: base(_epsg, _wkt)
		{
			FSubtype = DRAROVEL_CSProjType.Pseudocylindrical;
			FParametersSet = 13;
			FIsPureCylindrical = false;
			FIsRevertible = true;
			FIsEllipsoid = false;
			FIsSpheroid = true;

			FDescription = "";

			datumChanged();
		}

		/// <summary>
		///   Clone the projection.
		/// </summary>
		/// <returns>
		///   Copy of the projection.
		/// </returns>
		public override DRAROVEL_CSProjAbstract CreateCopy()
		{
            return new DRAROVEL_CSProjEckert_II(EPSG, WKT);
		}

		/// <summary>
		///    Forward 3D projection [projection <--- geographic].
		/// </summary>
		/// <param name="_coords">
		///    Source (in geographical coordinates) and destination (projected coordinates).
		/// </param>
		public override void Project3D_Ref(ref DRAROVEL_Point3D _coords)
		{
			double x = 0, y = 0;

			this.projectPre(_coords, ref x, ref y);
			if (!FIsValid)
				{this.projectPost(ref _coords, 1.7e+308, 1.7e+308); return;}

			double xeas;
			// Only |lat| is used; the sign is restored below. At the equator the root is 2 and at
			// a pole it is 1.
			double yeas = LorlaRel.RTL.__Global.Sqrt(4.0 - 3.0 * LorlaRel.RTL.__Global.Sin(LorlaRel.RTL.__Global.Abs(y)));
			// The x scale follows the root. At the equator x = 0.92132·lon, and at the poles it is
			// half that.
			xeas = (0.46065886596178063 * x * yeas);
			// y = 1.4472·(2 − root). This is 0 at the equator and 1.4472 at a pole.
			yeas = (1.4472025091165353 * (2.0 - yeas));
			if(y < 0.0)
				yeas = -yeas;
			this.projectPost(ref _coords, xeas, yeas);
		}

		/// <summary>
		///   Inverse 3D projection [geographic <--- projection].
		/// </summary>
		/// <param name="_coords">
		///   Source (in projected coordinates) and destination (geographical coordinates).
		/// </param>
		public override void Unproject3D_Ref(ref DRAROVEL_Point3D _coords)
		{
			double lam, phi;
			double x = 0, y = 0;
			this.unprojectPre(_coords, ref x, ref y);

			// Recovers the root from |y|. For example, y = 1.4472 gives 1, which is the pole.
			phi = 2.0 - LorlaRel.RTL.__Global.Abs(y) / 1.4472025091165353;
			lam = (x / (0.46065886596178063 * phi));
			// Inverts the root. (4 − root²)/3 is sin|lat|, so a root of 1 gives 1, which is the
			// pole.
			phi = (4.0 - phi * phi) * (1.0 / 3.0);
			if(LorlaRel.RTL.__Global.Abs(phi) >= 1.0)
			{
				// A tolerance of 1e-7 past 1 is clamped to ±π/2. Anything larger sets error 100
				// and returns the 1.7e+308 pair.
				if(LorlaRel.RTL.__Global.Abs(phi) - 1.0e-7 > 1.0)
                {
                    FError = 100;
					this.unprojectPost(ref _coords, 1.7e+308, 1.7e+308); return;
                }
				else
					phi = phi < 0.0 ? -1.5707963267948966 : 1.5707963267948966;
			}
			else
				phi = LorlaRel.RTL.__Global.ArcSin(phi);
			// Reapplies the hemisphere, which was dropped by working on |y|.
			if (y < 0.0)
				phi = -phi;
			this.unprojectPost(ref _coords, lam, phi);
		}


        /// <summary>
        ///   Get the MetaClass of the class instance.
        /// </summary>
        /// <returns>
        ///   Type of metaclass.
        /// </returns>
        public override DRAROVEL_CSProjAbstract.MetaClass GetMetaClass()
        {
            return DRAROVEL_CSProjEckert_II.MetaClass.Instance;
        }
        /// <summary>
        /// To create the class MetaClass
        /// </summary>
        public new class MetaClass : DRAROVEL_CSProjAbstract.MetaClass
        {

            /// <summary>
            /// Instance of MetaClass
            /// </summary>
            public static readonly DRAROVEL_CSProjEckert_II.MetaClass Instance = new DRAROVEL_CSProjEckert_II.MetaClass();

            /// <summary>
            /// Constructor
            /// </summary>
            protected internal MetaClass() { }

            /// <summary>
            /// Actual type of metaclass instance
            /// </summary>
            public override System.Type ActualType() { return typeof(DRAROVEL_CSProjEckert_II); }

            /// <summary>
            /// New descendant instance depending on metaclass
            /// </summary>
            public override object @new(int _epsg, string _wkt) { return new DRAROVEL_CSProjEckert_II(_epsg, _wkt); }

        }
    }
}
