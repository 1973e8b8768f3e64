/*
 * Converts spherical longitude and latitude to planar x and y for the flat-polar sinusoidal
 * projection, and back again. The constructor sets spheroid-only flags, and then datumChanged
 * recentres the validity range on the central meridian. The forward step finds an auxiliary
 * latitude by Newton iteration. The inverse undoes that step in closed form. MetaClass is a shared
 * singleton that reports the type and builds new instances.
 */
namespace LorlaRel.RENNORIX
{
    using System;
    using LorlaRel.RTL;
    using _Rtl = LorlaRel.RTL;

	/// <summary>
	///   Flat Polar Sinusoidal projection.
	/// </summary>
	public class DRAROVEL_CSProjFlatPolarSine2 : DRAROVEL_CSProjAbstract {
		 protected internal override void datumChanged  (
         ) {
				 base.datumChanged();
				 // The validity range is recentred on FParameters.CentralMeridian each time the
				 // datum changes, with the same fixed extents every time.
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
		public DRAROVEL_CSProjFlatPolarSine2(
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
			FDescription          = "(McBryde-Thomas)";
			datumChanged();
		}
		/// <inheritdoc/>
		public override DRAROVEL_CSProjAbstract CreateCopy() {

			DRAROVEL_CSProjAbstract cs;

			cs = new DRAROVEL_CSProjFlatPolarSine2( this.EPSG, this.WKT ) ;
			return cs;

		}


		/// <inheritdoc/>
		public override void Project3D_Ref ( ref DRAROVEL_Point3D _coords) {
			double  ssy, p ;
			double  lam;
            int fInds;
            double _x = 0; double _y = 0;

            projectPre(_coords, ref  _x, ref  _y);
			// When FIsValid is false, both outputs are set to 1.7e+308, which stands for a point that
			// cannot be projected.
			if ( !FIsValid ) {
				projectPost( ref _coords, 1.7e+308, 1.7e+308 ) ;
				return;
			}

			// ssy is a fixed target: the loop solves 0.45503·sin(y/1.36509) + sin y = ssy for y,
			// starting from the input latitude.
			ssy = 1.41546 * Math.Sin( _y ) ;
			// The loop makes at most 11 Newton passes and stops once the step is under 1e-7. The
			// derivative carries 1/3 because 0.45503/1.36509 = 1/3.
			for ( fInds = 10 ; fInds >= 0 ; --fInds ) {
				  p   = _y / 1.36509 ;
				  lam = (0.45503 * Math.Sin(p) + Math.Sin(_y) - ssy) /
					  (1.0/3.0*Math.Cos(p) + Math.Cos(_y) ) ;
				  _y -= lam ;
				  if ( Math.Abs(lam) < 1e-7 )
					 break;
			}
			// p is recomputed here because inside the loop it was taken before the last update of
			// _y.
			p       = _y / 1.36509;

			   // At the equator _y and p are 0, so compX = 0.22248·_x·4 = 0.88992·_x.
			   double compX    = 0.22248 * _x * ( 1.0 + 3.0 * Math.Cos(_y) / Math.Cos(p) ) ;
               double compY    = 1.44492 * Math.Sin(p)  ;
			   projectPost( ref _coords, compX ,compY );
		}

		/// <inheritdoc/>

          public override void Unproject3D_Ref(
            ref DRAROVEL_Point3D _coords)
        {
			double  lam, phi, ss ;
            double _x = 0; double _y = 0;

            unprojectPre(_coords, ref  _x, ref _y);
			// aasin is applied to the inverse sine arguments so that values just outside the range
			// do not produce NaN.
			phi = aasin(_y / 1.44492);
			// phi holds the auxiliary p from the forward step, so 1.36509·phi gives back the
			// solved latitude.
			ss    = 1.36509 * phi;
			lam   = _x / ( 0.22248 * (1.0 + 3.0 * Math.Cos(ss) / Math.Cos(phi)) );
			// This is the forward equation in closed form: dividing its left side by 1.41546 gives
			// the sine of the input latitude.
			ss = aasin( (0.45503 * Math.Sin(phi) + Math.Sin(ss)) / 1.41546);

			unprojectPost  (ref _coords, lam , ss);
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
        ///   MetaClass of DRAROVEL_CSProjFlatPolarSine2.
        /// </summary>
        public class MetaClass : DRAROVEL_CSProjAbstract.MetaClass
        {
            protected internal MetaClass() { }

            static MetaClass()
            {
                // Created once; GetMetaClass hands out this instance for every object of the
                // class.
                Instance = new MetaClass();
            }
            /// <summary>
            ///   Class instance.
            /// </summary>
            public static readonly MetaClass Instance;

            /// <inheritdoc />
            public override System.Type ActualType()
            {
                return typeof(DRAROVEL_CSProjFlatPolarSine2);
            }

            /// <inheritdoc />
            public override object @new(int _epsg, string _wkt)
            {
                return new DRAROVEL_CSProjFlatPolarSine2(_epsg, _wkt);
            }
        }
        #endregion

        #endregion
        #endregion
    }
}
