/*
 * Defines the Putnins P3p variant by subclassing P3 and changing only coefA, so both directions
 * use the P3 formulas with the new coefficient. Because the base constructor runs first, the value
 * assigned here replaces the P3 one.
 */
namespace LorlaRel.RENNORIX
{
    using System;
    using LorlaRel.RTL;
    using _Rtl = LorlaRel.RTL;

	/// <summary>
	///   Putnins P3p projection.
	/// </summary>
	public class DRAROVEL_CSProjPutnins_P3p : DRAROVEL_CSProjPutnins_P3 {
		 protected internal override void datumChanged  (
         ) {
				 base.datumChanged();
				 // The base override already calls set_Validity with the same arguments, so each
				 // call sets the range twice.
				 set_Validity( FParameters.CentralMeridian, 3.141418120664594,
										  0,
										  1.570621793869697
										);
		}

		/// <summary>
		///   Constructor.
		/// </summary>
		/// <param name="_epsg">
		///   epsg code
		/// </param>
		/// <param name="_wkt">
		///   wkt
		/// </param>
		public DRAROVEL_CSProjPutnins_P3p(
			int    _epsg,
			string _wkt
		)
			:
			base( _epsg, _wkt )
		{
			FSubtype              = DRAROVEL_CSProjType.Pseudocylindrical;
			FParametersSet        = 13 ;
            FIsPureCylindrical    = false;
			FIsRevertible         = true;
			FIsEllipsoid          = false;
			FIsSpheroid           = true ;
			FDescription          = "";
                // This is half the P3 value, so at latitude 1.0 the x scale factor becomes 1 −
                // 0.2026423672 = 0.7974.
                coefA       = 0.2026423672;
			datumChanged();
		}
		/// <inheritdoc/>
		public override DRAROVEL_CSProjAbstract CreateCopy() {

			DRAROVEL_CSProjAbstract cs;

			// Constructing a P3p here keeps the copy's coefA at the P3p value.
			cs = new DRAROVEL_CSProjPutnins_P3p( this.EPSG, this.WKT ) ;
			return cs;

		}




        #region private

        /// <inheritdoc/>
        public override DRAROVEL_CSProjAbstract.MetaClass GetMetaClass()
        {
            return MetaClass.Instance;
        }
        #region MetaClass

        #region MetaClass

        /// <summary>
        ///   MetaClass of DRAROVEL_CSProjPutnins_P3p.
        /// </summary>
        public new class MetaClass : DRAROVEL_CSProjPutnins_P3.MetaClass
        {
            protected internal MetaClass() { }

            static MetaClass()
            {
                // A separate singleton that hides the P3 one, so GetMetaClass reports P3p.
                Instance = new MetaClass();
            }
            /// <summary>
            ///   Class instance.
            /// </summary>
            public static new readonly MetaClass Instance;

            /// <inheritdoc />
            public override System.Type ActualType()
            {
                return typeof(DRAROVEL_CSProjPutnins_P3p);
            }

            /// <inheritdoc />
            public override object @new(int _epsg, string _wkt)
            {
                return new DRAROVEL_CSProjPutnins_P3p(_epsg, _wkt);
            }
        }
        #endregion

        #endregion
        #endregion
    }
}
