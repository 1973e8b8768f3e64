/*
 * Implements the Putnins P3 projection on a sphere in closed form, forward and inverse. Both
 * directions read coefA, so a subclass that sets a different coefA reuses these formulas
 * unchanged. The constructor assigns coefA before calling datumChanged, which recentres the
 * validity range on the central meridian. MetaClass supplies a shared instance that names the type
 * and creates new ones.
 */
namespace LorlaRel.RENNORIX
{
    using System;
    using LorlaRel.RTL;
    using _Rtl = LorlaRel.RTL;

	/// <summary>
	///   Putnins P3 projection.
	/// </summary>
	public class DRAROVEL_CSProjPutnins_P3 : DRAROVEL_CSProjAbstract {
		    /// <summary>
		    /// Set by the constructor; DRAROVEL_CSProjPutnins_P3p overwrites it with half the value, so
		    /// P3 and P3p share one formula.
		    /// </summary>
		    internal double coefA  ;
		 protected internal override void datumChanged  (
         ) {
				 base.datumChanged();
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
		public DRAROVEL_CSProjPutnins_P3(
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
            // coefA is assigned in the constructor body, so a subclass constructor, which runs
            // after this one, can overwrite it.
            coefA       = 0.4052847344;
			datumChanged();
		}
		/// <inheritdoc/>
		public override DRAROVEL_CSProjAbstract CreateCopy() {

			DRAROVEL_CSProjAbstract cs;

			// The copy is rebuilt from EPSG and WKT, so coefA comes from the constructor again.
			cs = new DRAROVEL_CSProjPutnins_P3( this.EPSG, this.WKT ) ;
			return cs;

		}


		/// <inheritdoc/>
		public override void Project3D_Ref ( ref DRAROVEL_Point3D _coords) {
			double  lam, phi;
            double _x = 0; double _y = 0;
            projectPre(_coords, ref  _x, ref  _y);
			if ( !FIsValid ) {
				projectPost( ref _coords, 1.7e+308, 1.7e+308 ) ;
				return;
			}

				// phi carries the x result and lam the y result. At latitude 1.0 the x scale
				// factor is 1 − 0.4052847344 = 0.5947; at the equator it is 1.
				phi = 0.79788456 * _x * (1.0 - coefA * _y * _y);
				lam = 0.79788456 * _y;

			   projectPost( ref _coords, phi, lam );
		}

		/// <inheritdoc/>
          public override void Unproject3D_Ref(ref DRAROVEL_Point3D _coords)
          {
            double _x = 0; double _y = 0;
            unprojectPre(_coords, ref _x, ref _y);
            double lam, phi;
            // lam gets the latitude from the linear y scale, and phi gets the longitude by
            // dividing out the latitude-dependent factor; phi is passed first.
            lam = _y / 0.79788456;
            phi = _x / (0.79788456 * (1.0 - coefA * lam * lam));

			unprojectPost  (ref _coords, phi ,lam);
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
        ///   MetaClass of DRAROVEL_CSProjPutnins_P3.
        /// </summary>
        public class MetaClass : DRAROVEL_CSProjAbstract.MetaClass
        {
            protected internal MetaClass() { }

            static MetaClass()
            {
                // Created once in the static constructor and shared by every P3 object through
                // GetMetaClass.
                Instance = new MetaClass();
            }
            /// <summary>
            ///   Class instance.
            /// </summary>
            public static readonly MetaClass Instance;

            /// <inheritdoc />
            public override System.Type ActualType()
            {
                return typeof(DRAROVEL_CSProjPutnins_P3);
            }

            /// <inheritdoc />
            public override object @new(int _epsg, string _wkt)
            {
                return new DRAROVEL_CSProjPutnins_P3(_epsg, _wkt);
            }
        }
        #endregion

        #endregion
        #endregion
    }
}
