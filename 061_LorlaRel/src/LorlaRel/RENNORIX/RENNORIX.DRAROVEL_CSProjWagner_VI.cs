using System;
using System.Diagnostics.CodeAnalysis;
				
using LorlaRel.RTL;

namespace LorlaRel.RENNORIX
{
	/// <summary>
	///   Projection for Wagner VI.
	/// </summary>
	/// <seealso cref="DRAROVEL_CSProjAbstract"/>
	public  class DRAROVEL_CSProjWagner_VI : DRAROVEL_CSProjEckert_III
	{

		protected internal override void datumChanged()
		{
			base.datumChanged();
            // The same validity limits are reapplied after the inherited setup.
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
		public DRAROVEL_CSProjWagner_VI(int _epsg, string _wkt)
			: base(_epsg, _wkt)
		{
			FSubtype = DRAROVEL_CSProjType.Pseudocylindrical;
			FParametersSet = 13;
			FIsPureCylindrical = false;
			FIsRevertible = true;
			FIsEllipsoid = false;
			FIsSpheroid = true;

			FDescription = "";
			// cx equals cy and ca = 0. The width is therefore cx × H5RF(...) alone, and latitude
			// maps to y = 0.94745·lat; for example, π/2 gives 1.4883.
			this.cx = 0.94745; this.cy = 0.94745;
			this.ca = 0.0; this.cb = 0.30396355092701331;

			// Runs the setup again after overriding the coefficients from the base constructor.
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
            return new DRAROVEL_CSProjWagner_VI(EPSG, WKT);
		}

        /// <summary>
        ///   Get the MetaClass of the class instance.
        /// </summary>
        /// <returns>
        ///   Type of metaclass.
        /// </returns>
        public override DRAROVEL_CSProjAbstract.MetaClass GetMetaClass()
        {
            return DRAROVEL_CSProjWagner_VI.MetaClass.Instance;
        }
        /// <summary>
        /// To create the class MetaClass
        /// </summary>
        public new class MetaClass : DRAROVEL_CSProjEckert_III.MetaClass
        {

            /// <summary>
            /// Instance of MetaClass
            /// </summary>
            public static readonly new DRAROVEL_CSProjWagner_VI.MetaClass Instance = new DRAROVEL_CSProjWagner_VI.MetaClass();

            /// <summary>
            /// Constructor
            /// </summary>
            protected internal MetaClass() { }

            /// <summary>
            /// Actual type of metaclass instance
            /// </summary>
            public override System.Type ActualType() { return typeof(DRAROVEL_CSProjWagner_VI); }

            /// <summary>
            /// New descendant instance depending on metaclass
            /// </summary>
            public override object @new(int _epsg, string _wkt) { return new DRAROVEL_CSProjWagner_VI(_epsg, _wkt); }

        }
    }
}
