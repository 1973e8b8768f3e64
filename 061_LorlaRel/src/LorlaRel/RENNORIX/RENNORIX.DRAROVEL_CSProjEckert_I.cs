using System;
using System.Diagnostics.CodeAnalysis;
				
using LorlaRel.RTL;

namespace LorlaRel.RENNORIX
{
	/// <summary>
	///   Projection for Eckert I.
	/// </summary>
	/// <seealso cref="DRAROVEL_CSProjAbstract"/>
	public  class DRAROVEL_CSProjEckert_I : DRAROVEL_CSProjAbstract
    {

        /// <summary>
        /// Sets the validity area to the central meridian ±3.14142 rad and latitude ±1.57062 rad.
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
		public DRAROVEL_CSProjEckert_I(int _epsg, string _wkt)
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
            return new DRAROVEL_CSProjEckert_I(EPSG, WKT);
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

			// Meridians narrow linearly towards the poles, since 0.31831 is 1/π. At latitude π/2
			// the factor is 1 − 0.5 = 0.5, so the pole line is half the equator's width.
			double xeas = (0.92131773192356127 * x * (1.0 - 0.31830988618379069 * LorlaRel.RTL.__Global.Abs(y)));
			// y is linear in latitude. Latitude π/2 gives 0.92132 × 1.5708 ≈ 1.4472.
			double yeas = (0.92131773192356127 * y);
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

            // The inverse divides out the same constants in reverse order. Latitude is found first
            // because the longitude divisor depends on it.
            phi = (y / 0.92131773192356127);
			// There is no range check here. Input far outside the map yields latitudes beyond ±π/2
			// rather than an error.
			lam = (x / (0.92131773192356127 * (1.0 - 0.31830988618379069 * LorlaRel.RTL.__Global.Abs(phi))));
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
            return DRAROVEL_CSProjEckert_I.MetaClass.Instance;
        }
        /// <summary>
        /// To create the class MetaClass
        /// </summary>
        public new class MetaClass : DRAROVEL_CSProjAbstract.MetaClass
        {

            /// <summary>
            /// Instance of MetaClass
            /// </summary>
            public static readonly DRAROVEL_CSProjEckert_I.MetaClass Instance = new DRAROVEL_CSProjEckert_I.MetaClass();

            /// <summary>
            /// Constructor
            /// </summary>
            protected internal MetaClass() { }

            /// <summary>
            /// Actual type of metaclass instance
            /// </summary>
            public override System.Type ActualType() { return typeof(DRAROVEL_CSProjEckert_I); }

            /// <summary>
            /// New descendant instance depending on metaclass
            /// </summary>
            public override object @new(int _epsg, string _wkt) { return new DRAROVEL_CSProjEckert_I(_epsg, _wkt); }

        }
    }
}
