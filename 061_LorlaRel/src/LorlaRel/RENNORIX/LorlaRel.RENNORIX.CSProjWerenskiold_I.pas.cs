namespace LorlaRel.RENNORIX
{
    using System;
    using LorlaRel.RTL;
    using _Rtl = LorlaRel.RTL;

	/// <summary>
	///   Werenskiold I projection.
	/// </summary>
	public class DRAROVEL_CSProjWerenskiold_I : DRAROVEL_CSProjPutnins_P4p {
		 protected internal override void datumChanged  (
         ) {
				 base.datumChanged();
				 // The P4p override already sets the same range, so each call sets it twice.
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
		public DRAROVEL_CSProjWerenskiold_I(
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
                // With scaleX 1, compX at the equator is simply _x.
                scaleX       = 1.0;
                scaleY       = 4.442882938;
			datumChanged();
		}
		/// <inheritdoc/>
		public override DRAROVEL_CSProjAbstract CreateCopy() {

			DRAROVEL_CSProjAbstract cs;

			cs = new DRAROVEL_CSProjWerenskiold_I( this.EPSG, this.WKT ) ;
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
        ///   MetaClass of DRAROVEL_CSProjWerenskiold_I.
        /// </summary>
        public new class MetaClass : DRAROVEL_CSProjPutnins_P4p.MetaClass
        {
            protected internal MetaClass() { }

            static MetaClass()
            {
                // Hides the P4p singleton, so GetMetaClass reports this type.
                Instance = new MetaClass();
            }
            /// <summary>
            ///   Class instance.
            /// </summary>
            public static new readonly MetaClass Instance;

            /// <inheritdoc />
            public override System.Type ActualType()
            {
                return typeof(DRAROVEL_CSProjWerenskiold_I);
            }

            /// <inheritdoc />
            public override object @new(int _epsg, string _wkt)
            {
                return new DRAROVEL_CSProjWerenskiold_I(_epsg, _wkt);
            }
        }
        #endregion

        #endregion
        #endregion
    }
}
