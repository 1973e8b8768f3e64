/*
 * Implements the Putnins P5 projection on a sphere in closed form. The x scale is coefA −
 * coefB·√(1 + 1.2158542·φ²), and y is linear in latitude. A subclass that changes only coefA and
 * coefB therefore reuses both directions. The constructor sets the coefficients before
 * datumChanged recentres the validity range on the central meridian.
 */
namespace LorlaRel.RENNORIX
{
    using System;
    using LorlaRel.RTL;
    using _Rtl = LorlaRel.RTL;

	/// <summary>
	///   Putnins P5 projection.
	/// </summary>
	public class DRAROVEL_CSProjPutnins_P5 : DRAROVEL_CSProjAbstract {
		    internal double coefA  ;
		    internal double coefB  ;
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
		public DRAROVEL_CSProjPutnins_P5(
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
                // With coefA 2 and coefB 1, the x scale is 1 at the equator.
                coefA       = 2.0;
                coefB       = 1.0;
			datumChanged();
		}
		/// <inheritdoc/>
		public override DRAROVEL_CSProjAbstract CreateCopy() {

			DRAROVEL_CSProjAbstract cs;

			// The copy is built from EPSG and WKT, so its coefficients come from the constructor.
			cs = new DRAROVEL_CSProjPutnins_P5( this.EPSG, this.WKT ) ;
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

				// phi carries the x result and lam the y result. At latitude 1.0, √2.2158542 ≈
				// 1.48857, so the factor is 2 − 1.48857 ≈ 0.5114.
				phi = 1.01346 * _x * (coefA - coefB * Math.Sqrt(1.0 + 1.2158542 * _y * _y));
				lam = 1.01346 * _y;

			   projectPost( ref _coords, phi, lam );
		}

		/// <inheritdoc/>

          public override void Unproject3D_Ref(ref DRAROVEL_Point3D _coords)
          {
            double _x = 0; double _y = 0;
            unprojectPre(_coords, ref _x, ref _y);
            double lam, phi;

            	// Latitude comes straight from the linear y scale; the longitude then divides out
            	// the same factor as the forward step.
            	lam = _y / 1.01346;
            	phi = _x / (1.01346 * (coefA - coefB * Math.Sqrt(1.0 + 1.2158542 * lam * lam)));

			// phi, the longitude, goes first, as the forward step's phi went into x.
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
        ///   MetaClass of DRAROVEL_CSProjPutnins_P5.
        /// </summary>
        public class MetaClass : DRAROVEL_CSProjAbstract.MetaClass
        {
            protected internal MetaClass() { }

            static MetaClass()
            {
                // Created once; GetMetaClass returns it for every P5 object.
                Instance = new MetaClass();
            }
            /// <summary>
            ///   Class instance.
            /// </summary>
            public static readonly MetaClass Instance;

            /// <inheritdoc />
            public override System.Type ActualType()
            {
                return typeof(DRAROVEL_CSProjPutnins_P5);
            }

            /// <inheritdoc />
            public override object @new(int _epsg, string _wkt)
            {
                return new DRAROVEL_CSProjPutnins_P5(_epsg, _wkt);
            }
        }
        #endregion

        #endregion
        #endregion
    }
}
