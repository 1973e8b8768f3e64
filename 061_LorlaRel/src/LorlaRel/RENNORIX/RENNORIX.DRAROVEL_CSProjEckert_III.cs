using System;
using System.Diagnostics.CodeAnalysis;
				
using LorlaRel.RTL;

namespace LorlaRel.RENNORIX
{
	/// <summary>
	///   Projection for Eckert III.
	/// </summary>
	/// <seealso cref="DRAROVEL_CSProjAbstract"/>
	public  class DRAROVEL_CSProjEckert_III : DRAROVEL_CSProjAbstract
    {
		#region Private

		/// <summary>
		/// These coefficients are shared by the whole Eckert III family. Subclasses overwrite them
		/// in their constructors, and forward and inverse read them at call time.
		/// </summary>
		internal double    cx, cy;
        internal double    ca, cb;
        #endregion

        /// <summary>
        ///   Width term of the parallels: the square root of its argument.
        /// </summary>
        internal double H5RF(double _value)
        {
            return Math.Sqrt(_value);
        }

        protected internal override void datumChanged()
        {
            base.datumChanged();
            // Sets the validity area for this class and for subclasses that call the base first.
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
		public DRAROVEL_CSProjEckert_III(int _epsg, string _wkt)
			: base(_epsg, _wkt)
		{
			FSubtype = DRAROVEL_CSProjType.Pseudocylindrical;
			FParametersSet = 13;
			FIsPureCylindrical = false;
			FIsRevertible = true;
			FIsEllipsoid = false;
			FIsSpheroid = true;

			FDescription = "";
			this.cx = 0.4222382003157712; this.cy = 0.8444764006315424;
			// cb = 0.40528 makes the H5RF argument 1 − 0.40528·2.4674 = 0 at latitude ±π/2.
			this.ca = 1.0; this.cb = 0.4052847345693511;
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
            return new DRAROVEL_CSProjEckert_III(EPSG, WKT);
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
			// y is linear in latitude, scaled by cy.
			double yeas = cy * y;
			// x grows with longitude times a latitude-dependent width. That width is ca plus H5RF
			// of an argument that falls from 1 at the equator.
			xeas = (cx * x) * (ca + this.H5RF(1.0 - cb * y * y));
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

			// Latitude comes straight from y. Longitude must be computed after it because the
			// width depends on the latitude.
			phi = y / cy;
			// There is no range check. The divisor uses the same expression as the forward step,
			// so the two stay inverse only while the coefficients are unchanged.
			lam = x / (cx * (ca + this.H5RF(1.0 - cb * phi * phi)));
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
            return DRAROVEL_CSProjEckert_III.MetaClass.Instance;
        }
        /// <summary>
        /// To create the class MetaClass
        /// </summary>
        public new class MetaClass : DRAROVEL_CSProjAbstract.MetaClass
        {

            /// <summary>
            /// Instance of MetaClass
            /// </summary>
            public static readonly DRAROVEL_CSProjEckert_III.MetaClass Instance = new DRAROVEL_CSProjEckert_III.MetaClass();

            /// <summary>
            /// Constructor
            /// </summary>
            protected internal MetaClass() { }

            /// <summary>
            /// Actual type of metaclass instance
            /// </summary>
            public override System.Type ActualType() { return typeof(DRAROVEL_CSProjEckert_III); }

            /// <summary>
            /// New descendant instance depending on metaclass
            /// </summary>
            public override object @new(int _epsg, string _wkt) { return new DRAROVEL_CSProjEckert_III(_epsg, _wkt); }

        }
    }
}
