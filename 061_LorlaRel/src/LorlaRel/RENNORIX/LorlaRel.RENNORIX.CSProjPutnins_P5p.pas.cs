/*
 * Defines the Putnins P5p variant by subclassing P5 with coefA 1.5 and coefB 0.5, reusing the P5
 * formulas in both directions. The P5 constructor runs first, so these values replace its 2 and 1.
 */
namespace LorlaRel.RENNORIX
{
    using System;
    using LorlaRel.RTL;
    using _Rtl = LorlaRel.RTL;

	/// <summary>
	///   Putnins P5p projection.
	/// </summary>
	public class DRAROVEL_CSProjPutnins_P5p : DRAROVEL_CSProjPutnins_P5 {
		 protected internal override void datumChanged  (
         ) {
				 base.datumChanged();
				 // The base override already sets the same range, so each call sets it twice.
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
		public DRAROVEL_CSProjPutnins_P5p(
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
                // coefA − coefB is still 1, so the equator scale is unchanged; at latitude 1.0 the
                // factor is 1.5 − 0.5·1.48857 ≈ 0.7557.
                coefA       = 1.5;
                coefB       = 0.5;
			datumChanged();
		}
		/// <inheritdoc/>
		public override DRAROVEL_CSProjAbstract CreateCopy() {

			DRAROVEL_CSProjAbstract cs;

			// Building a P5p keeps the copy's coefficients at the P5p values.
			cs = new DRAROVEL_CSProjPutnins_P5p( this.EPSG, this.WKT ) ;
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
        ///   MetaClass of DRAROVEL_CSProjPutnins_P5p.
        /// </summary>
        public new class MetaClass : DRAROVEL_CSProjPutnins_P5.MetaClass
        {
            protected internal MetaClass() { }

            static MetaClass()
            {
                // Hides the P5 singleton, so GetMetaClass on a P5p returns this one.
                Instance = new MetaClass();
            }
            /// <summary>
            ///   Class instance.
            /// </summary>
            public static new readonly MetaClass Instance;

            /// <inheritdoc />
            public override System.Type ActualType()
            {
                return typeof(DRAROVEL_CSProjPutnins_P5p);
            }

            /// <inheritdoc />
            public override object @new(int _epsg, string _wkt)
            {
                return new DRAROVEL_CSProjPutnins_P5p(_epsg, _wkt);
            }
        }
        #endregion

        #endregion
        #endregion
    }
}
