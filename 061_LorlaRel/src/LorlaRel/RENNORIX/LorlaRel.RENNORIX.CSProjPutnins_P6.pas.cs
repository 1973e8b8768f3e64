/*
 * Implements the Putnins P6 projection on a sphere. With r = √(1 + V²), the forward step solves
 * (coefA − r)·V − ln(V + r) = coefB·sin φ for an auxiliary V by Newton iteration. It then scales V
 * for y and coefD − r for x. The inverse reads V from y and gets latitude from the same equation
 * in closed form. The constructor fills the five coefficients before datumChanged sets the
 * validity range.
 */
namespace LorlaRel.RENNORIX
{
    using System;
    using LorlaRel.RTL;
    using _Rtl = LorlaRel.RTL;

	/// <summary>
	///   Putnins P6 projection.
	/// </summary>
	public class DRAROVEL_CSProjPutnins_P6 : DRAROVEL_CSProjAbstract {
		    internal double scaleX  ;
		    internal double scaleY  ;
		    internal double coefA  ;
		    internal double coefB  ;
		    internal double coefD  ;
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
		public DRAROVEL_CSProjPutnins_P6(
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
                scaleX       = 1.01346;
                scaleY       = 0.91910;
                // coefA and coefB appear in the latitude equation and coefD in the x scale, with
                // scaleX and scaleY as the final factors.
                coefA       = 4.0;
                coefB       = 2.1471437182129378784;
                coefD       = 2.0;
			datumChanged();
		}
		/// <inheritdoc/>
		public override DRAROVEL_CSProjAbstract CreateCopy() {

			DRAROVEL_CSProjAbstract cs;

			cs = new DRAROVEL_CSProjPutnins_P6( this.EPSG, this.WKT ) ;
			return cs;

		}


		/// <inheritdoc/>
		public override void Project3D_Ref ( ref DRAROVEL_Point3D _coords) {
			double  p, r, V, V1 ;
			int  i ;
            double _x = 0; double _y = 0;

            projectPre(_coords, ref  _x, ref  _y);
			if ( !FIsValid ) {
				projectPost( ref _coords, 1.7e+308, 1.7e+308 ) ;
				return;
			}
			p   = coefB * Math.Sin( _y ) ;
			// First guess for V is a fixed multiple of the latitude.
			V  = _y * 1.10265779;
			for ( i = 10 ; i >= 0 ; --i ) {
				  r = Math.Sqrt(1.0 + V * V);
				  // Newton step: the derivative of the left side simplifies to coefA − 2r, because
				  // the terms −V²/r and −1/r add up to −r.
				  V1 = ( (coefA - r) * V - Math.Log(V + r) - p ) / ( coefA - 2.0 * r );
				  V -= V1;
				  if ( Math.Abs(V1) < 1e-10 )
					break;
			}
			// Reached only when all 11 passes ran without the step falling below 1e-10. V is then
			// clamped to ±1.732050807568877 by the sign of p, not of V.
			if ( i < 0 ) {
				if ( p < 0 )
					V = - 1.732050807568877;
				else
					V =   1.732050807568877 ;
			}
			   // At the equator V is 0 and r is 1, so compX = 1.01346·_x·(2 − 1) = 1.01346·_x.
			   double compX   = scaleX * _x * ( coefD - Math.Sqrt(1.0 + V * V) );
               double compY    = scaleY  * V;
			projectPost( ref _coords, compX, compY );
		}

		/// <inheritdoc/>
			 public override void Unproject3D_Ref(
            ref DRAROVEL_Point3D _coords)
        {
			double  lam, Qt, V ;
            double _x = 0; double _y = 0;

            unprojectPre(_coords, ref  _x, ref _y);
			V     = _y / scaleY;
            Qt    = Math.Sqrt(1.0 + V * V);
			// The longitude divides out the same coefD − r factor as the forward x.
			lam   = _x / (scaleX * ( coefD - Qt ) );
			// The latitude comes back in closed form from the same equation as the forward step,
			// clamped with aasin before asin.
			V  = aasin( ( (coefA - Qt) * V - Math.Log(V + Qt) ) / coefB );

			unprojectPost  (ref _coords, lam , V);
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
        ///   MetaClass of DRAROVEL_CSProjPutnins_P6.
        /// </summary>
        public class MetaClass : DRAROVEL_CSProjAbstract.MetaClass
        {
            protected internal MetaClass() { }

            static MetaClass()
            {
                // Created once; GetMetaClass returns it for every P6 object.
                Instance = new MetaClass();
            }
            /// <summary>
            ///   Class instance.
            /// </summary>
            public static readonly MetaClass Instance;

            /// <inheritdoc />
            public override System.Type ActualType()
            {
                return typeof(DRAROVEL_CSProjPutnins_P6);
            }

            /// <inheritdoc />
            public override object @new(int _epsg, string _wkt)
            {
                return new DRAROVEL_CSProjPutnins_P6(_epsg, _wkt);
            }

        }
        #endregion

        #endregion
        #endregion
    }
}
