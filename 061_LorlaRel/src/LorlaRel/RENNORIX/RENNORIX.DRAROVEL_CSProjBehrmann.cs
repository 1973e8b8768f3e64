using System;
using System.Diagnostics.CodeAnalysis;

using LorlaRel.RTL;

namespace LorlaRel.RENNORIX
{
    /// <summary>
    ///   Behrman Cylindrical projection.
    /// </summary>
    /// <seealso cref="DRAROVEL_CSProjAbstract"/>
    public class DRAROVEL_CSProjBehrmann : DRAROVEL_CSProjEqualAreaCylindrical
    {

        protected internal override void datumChanged()
        {
            // The base call runs first so the scale values are ready. Then the same ±3.14142 /
            // ±1.57062 rad validity area is reapplied.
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
		public DRAROVEL_CSProjBehrmann(int _epsg, string _wkt)
			: base(_epsg, _wkt)
		{
			FSubtype = DRAROVEL_CSProjType.Cylindrical;
			FParametersSet = 13;
			FIsPureCylindrical = true;
			FIsRevertible = true;
			FIsEllipsoid = true;
			FIsSpheroid = true;

			FDescription = "";

			// The base constructor already ran datumChanged with the earlier standard parallel.
			// After fixing it at 30° it must run again, or FK0 would still hold the old cosine.
			FParameters.StandardParallel_1 = LorlaRel.RTL.__Global.DegToRad(30.0);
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
            return new DRAROVEL_CSProjBehrmann(EPSG, WKT);
		}


        /// <summary>
        ///   Get the MetaClass of the class instance.
        /// </summary>
        /// <returns>
        ///   Type of metaclass.
        /// </returns>
        public override DRAROVEL_CSProjAbstract.MetaClass GetMetaClass()
        {
            return DRAROVEL_CSProjBehrmann.MetaClass.Instance;
        }
        /// <summary>
        /// To create the class MetaClass
        /// </summary>
        public new class MetaClass : DRAROVEL_CSProjEqualAreaCylindrical.MetaClass
        {

            /// <summary>
            /// Instance of MetaClass
            /// </summary>
            public static readonly new DRAROVEL_CSProjBehrmann.MetaClass Instance = new DRAROVEL_CSProjBehrmann.MetaClass();

            /// <summary>
            /// Constructor
            /// </summary>
            protected internal MetaClass() { }

            /// <summary>
            /// Actual type of metaclass instance
            /// </summary>
            public override System.Type ActualType() { return typeof(DRAROVEL_CSProjBehrmann); }

            /// <summary>
            /// New descendant instance depending on metaclass
            /// </summary>
            public override object @new(int _epsg, string _wkt) { return new DRAROVEL_CSProjBehrmann(_epsg, _wkt); }

        }
    }
}
