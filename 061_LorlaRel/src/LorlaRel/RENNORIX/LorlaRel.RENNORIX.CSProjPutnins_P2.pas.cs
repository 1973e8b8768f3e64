/*
 * Implements the Putnins P2 pseudocylindrical projection on a sphere, forward and inverse. The
 * constructor sets the flags and then calls datumChanged, which fixes the validity range around
 * the central meridian. Project3D_Ref solves a latitude equation by Newton iteration from a
 * polynomial first guess, then computes x and y in closed form. Unproject3D_Ref recovers longitude
 * and latitude without iteration. MetaClass supplies a shared instance that names the type and
 * creates new ones.
 */
namespace LorlaRel.RENNORIX
{
    using System;
    using LorlaRel.RTL;
    using _Rtl = LorlaRel.RTL;

	/// <summary>
	///   Putnins P2 projection.
	/// </summary>
	public class DRAROVEL_CSProjPutnins_P2 : DRAROVEL_CSProjAbstract {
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
		public DRAROVEL_CSProjPutnins_P2(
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
			datumChanged();
		}
		/// <inheritdoc/>
		public override DRAROVEL_CSProjAbstract CreateCopy() {

			DRAROVEL_CSProjAbstract cs;

			cs = new DRAROVEL_CSProjPutnins_P2( this.EPSG, this.WKT ) ;
			return cs;

		}


		/// <inheritdoc/>
		public override void Project3D_Ref ( ref DRAROVEL_Point3D _coords) {
			double  c, di, sp = 0 ;
			int  i ;
			double  t = 0;
            double _x = 0; double _y = 0;

			projectPre(_coords, ref _x, ref _y);
			if ( !FIsValid ) {
				projectPost( ref _coords, 1.7e+308, 1.7e+308 ) ;
				return;
			}
			// c is the target value: the loop solves y + sin y·(cos y − 1) = c.
			c = 0.6141848493043784 * Math.Sin( _y ) ;
			// t briefly holds the squared latitude for the polynomial first guess, and SinCos
			// reuses it inside the loop.
			t = _y * _y ;
			_y *= 0.615709 + t * ( 0.00909953 + t * 0.0046292 ) ;
			for ( i = 10 ; i >= 0 ; --i ) {
				  // With sp and t holding sin and cos of the estimate, di is the Newton step f/f'.
				  // The derivative of sin y·(cos y − 1) is cos y·(cos y − 1) − sin² y.
				  _Rtl.__Global.SinCos( _y, ref sp, ref t);
				  di = (_y + sp * (t - 1.0) - c) / (1.0 + t * (t - 1.0) - sp * sp);
				  _y -= di ;
				  if ( Math.Abs(di) < 1e-10 )
				   break ;
			}
			// When the loop runs out without an early break, the result is clamped to ±pi/3
			// (1.0471975511965976), following the sign of the current estimate.
			if ( i < 0 ) {
				// i is −1 only when every pass ran; a break on the last pass leaves i at 0 and
				// skips the clamp.
				if ( _y < 0 )
					_y = - 1.0471975511965976;
				else
					_y =   1.0471975511965976 ;
			}
			   // At the equator compX = 1.8949·_x·(1 − 0.5) = 0.94745·_x.
			   double compX    = 1.8949 * _x * ( Math.Cos( _y) - 0.5) ;
               double compY    = 1.71848 * Math.Sin(_y)  ;
			projectPost( ref _coords, compX, compY );
		}

		/// <inheritdoc/>

			 public override void Unproject3D_Ref(ref DRAROVEL_Point3D _coords) {
			double  lam, phi, ct;
            double _x = 0; double _y = 0;

            unprojectPre(_coords, ref  _x, ref _y);

			// phi first holds the solved auxiliary latitude, whose cosine sets the longitude
			// scale.
			phi    = aasin(_y / 1.71848);
			ct     = Math.Cos(phi);
			lam    = _x / (1.8949 * (ct - 0.5));
			// Plugs that latitude into the forward equation and divides by the same
			// 0.6141848493043784 factor to get the sine of the input latitude.
			phi    = aasin( (phi + Math.Sin(phi) * (ct - 1.0)) / 0.6141848493043784);

			unprojectPost  (ref _coords, lam , phi);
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
        ///   MetaClass of DRAROVEL_CSProjPutnins_P2.
        /// </summary>
        public class MetaClass : DRAROVEL_CSProjAbstract.MetaClass
        {
            protected internal MetaClass() { }

            static MetaClass()
            {
                Instance = new MetaClass();
            }
            /// <summary>
            ///   Class instance.
            /// </summary>
            public static readonly MetaClass Instance;

            /// <inheritdoc />
            public override System.Type ActualType()
            {
                return typeof(DRAROVEL_CSProjPutnins_P2);
            }

            /// <inheritdoc />
            public override object @new(int _epsg, string _wkt)
            {
                return new DRAROVEL_CSProjPutnins_P2(_epsg, _wkt);
            }
        }
        #endregion

        #endregion
        #endregion
    }
}
