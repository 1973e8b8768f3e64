using System;
using System.Diagnostics.CodeAnalysis;
				
using LorlaRel.RTL;

namespace LorlaRel.RENNORIX
{
	/// <summary>
	///   Projection for Putnins P1.
	/// </summary>
	/// <seealso cref="DRAROVEL_CSProjAbstract"/>
	public  class DRAROVEL_CSProjPutnins_P1 : DRAROVEL_CSProjEckert_III
	{

		protected internal override void datumChanged()
		{
			base.datumChanged();
            // The same validity limits are reapplied after the Eckert III setup.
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
		public DRAROVEL_CSProjPutnins_P1(int _epsg, string _wkt)
			: base(_epsg, _wkt)
		{
			FSubtype = DRAROVEL_CSProjType.Pseudocylindrical;
			FParametersSet = 13;
			FIsPureCylindrical = false;
			FIsRevertible = true;
			FIsEllipsoid = false;
			FIsSpheroid = true;

			FDescription = "";
			// Replaces the Eckert III coefficients. cx is twice cy, and ca = −0.5 subtracts a
			// constant from the H5RF term in the width.
			this.cx = 1.8949; this.cy = 0.94745;
			// With cb = 0.30396, the H5RF argument at latitude ±π/2 is 1 − 0.75 = 0.25, not 0.
			this.ca = -0.5; this.cb = 0.30396355092701331;

			// Runs again so any setup tied to the coefficients sees the values above rather than
			// those from Eckert III.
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
            return new DRAROVEL_CSProjPutnins_P1(EPSG, WKT);
		}

        /// <summary>
        ///   Get the MetaClass of the class instance.
        /// </summary>
        /// <returns>
        ///   Type of metaclass.
        /// </returns>
        public override DRAROVEL_CSProjAbstract.MetaClass GetMetaClass()
        {
            return DRAROVEL_CSProjPutnins_P1.MetaClass.Instance;
        }
        /// <summary>
        /// To create the class MetaClass
        /// </summary>
        public new class MetaClass : DRAROVEL_CSProjEckert_III.MetaClass
        {

            /// <summary>
            /// Instance of MetaClass
            /// </summary>
            public static readonly new DRAROVEL_CSProjPutnins_P1.MetaClass Instance = new DRAROVEL_CSProjPutnins_P1.MetaClass();

            /// <summary>
            /// Constructor
            /// </summary>
            protected internal MetaClass() { }

            /// <summary>
            /// Actual type of metaclass instance
            /// </summary>
            public override System.Type ActualType() { return typeof(DRAROVEL_CSProjPutnins_P1); }

            /// <summary>
            /// New descendant instance depending on metaclass
            /// </summary>
            public override object @new(int _epsg, string _wkt) { return new DRAROVEL_CSProjPutnins_P1(_epsg, _wkt); }

        }
    }
}
