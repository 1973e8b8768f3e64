using System;
using System.Diagnostics.CodeAnalysis;
				
using LorlaRel.RTL;

namespace LorlaRel.RENNORIX
{
	/// <summary>
	///   Projection for Kavraisky VII.
	/// </summary>
	/// <seealso cref="DRAROVEL_CSProjAbstract"/>
	public  class DRAROVEL_CSProjKavraisky_VII : DRAROVEL_CSProjEckert_III
	{

		protected internal override void datumChanged()
		{
			// This class's validity area is set after the Eckert III setup, with the same
			// longitude and latitude limits.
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
		public DRAROVEL_CSProjKavraisky_VII(int _epsg, string _wkt)
			: base(_epsg, _wkt)
		{
			FSubtype = DRAROVEL_CSProjType.Pseudocylindrical;
			FParametersSet = 13;
			FIsPureCylindrical = false;
			FIsRevertible = true;
			FIsEllipsoid = false;
			FIsSpheroid = true;

			FDescription = "";

            // These overwrite the Eckert III coefficients set by the base constructor. The
            // inherited formulas read them on every call, so Kavraisky VII needs no code of its
            // own. With ca = 0 and cb = 0.30396, the H5RF argument at latitude π/2 is 1 −
            // 0.30396·2.4674 = 0.25.
            cx = 0.8660254037844;
            cy = 1.0;
            ca = 0.0; cb = 0.30396355092701331;

			// Reruns the setup after the coefficients change, keeping the validity area
			// consistent.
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
            return new DRAROVEL_CSProjKavraisky_VII(EPSG, WKT);
		}

        /// <summary>
        ///   Get the MetaClass of the class instance.
        /// </summary>
        /// <returns>
        ///   Type of metaclass.
        /// </returns>
        public override DRAROVEL_CSProjAbstract.MetaClass GetMetaClass()
        {
            return DRAROVEL_CSProjKavraisky_VII.MetaClass.Instance;
        }
        /// <summary>
        /// To create the class MetaClass
        /// </summary>
        public new class MetaClass : DRAROVEL_CSProjEckert_III.MetaClass
        {

            /// <summary>
            /// Instance of MetaClass
            /// </summary>
            public static readonly new DRAROVEL_CSProjKavraisky_VII.MetaClass Instance = new DRAROVEL_CSProjKavraisky_VII.MetaClass();

            /// <summary>
            /// Constructor
            /// </summary>
            protected internal MetaClass() { }

            /// <summary>
            /// Actual type of metaclass instance
            /// </summary>
            public override System.Type ActualType() { return typeof(DRAROVEL_CSProjKavraisky_VII); }

            /// <summary>
            /// New descendant instance depending on metaclass
            /// </summary>
            public override object @new(int _epsg, string _wkt) { return new DRAROVEL_CSProjKavraisky_VII(_epsg, _wkt); }

        }
	}
}
