/*
 * Implements the Putnins P4p projection on a sphere through an auxiliary angle. The x and y scales
 * live in scaleX and scaleY, so a subclass can reuse both directions with other scales. The
 * forward step maps latitude to the auxiliary angle, then uses a third of it for y and to stretch
 * x. The inverse runs those steps backwards. The constructor sets the scales before datumChanged
 * fixes the validity range.
 */
namespace LorlaRel.RENNORIX
{
    using System;
    using LorlaRel.RTL;
    using _Rtl = LorlaRel.RTL;

	/// <summary>
	///   Putnins P4p projection.
	/// </summary>
	public class DRAROVEL_CSProjPutnins_P4p : DRAROVEL_CSProjAbstract {
		    /// <summary>
		    /// Horizontal factor applied to the longitude; a subclass constructor can overwrite it.
		    /// </summary>
		    internal double scaleX  ;
		    /// <summary>
		    /// Vertical factor applied to the sine of the one-third angle.
		    /// </summary>
		    internal double scaleY  ;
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
		public DRAROVEL_CSProjPutnins_P4p(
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
                scaleX       = 0.874038744;
                scaleY       = 3.883251825;
			datumChanged();
		}
		/// <inheritdoc/>
		public override DRAROVEL_CSProjAbstract CreateCopy() {

			DRAROVEL_CSProjAbstract cs;

			cs = new DRAROVEL_CSProjPutnins_P4p( this.EPSG, this.WKT ) ;
			return cs;

		}


		/// <inheritdoc/>
		public override void Project3D_Ref ( ref DRAROVEL_Point3D _coords) {
            double _x = 0; double _y = 0;
            projectPre(_coords, ref  _x, ref  _y);
			if ( !FIsValid ) {
				projectPost( ref _coords, 1.7e+308, 1.7e+308 ) ;
				return;
			}

			// First step: an auxiliary angle asin(0.8839 sin φ), with its argument clamped by
			// aasin.
			_y      = aasin( 0.883883476 * Math.Sin( _y ) );

			   // x uses the cosine of the full auxiliary angle, divided below by the cosine of its
			   // third. At the equator both are 1, so compX = scaleX·_x = 0.874038744·_x.
			   double compX   = scaleX * _x * Math.Cos( _y) ;
				 _y      /= 3.0;
				 compX       /= Math.Cos(_y);
               double compY    = scaleY  * Math.Sin(_y);
			   projectPost( ref _coords, compX, compY );
		}

		/// <inheritdoc/>
          public override void Unproject3D_Ref(
            ref DRAROVEL_Point3D _coords) {
			double  lam ;
            double _x = 0; double _y = 0;

            unprojectPre(_coords, ref  _x, ref _y);
			// Undoes the y step, giving a third of the auxiliary angle.
			_y      = aasin( _y / scaleY );
			lam     = _x * Math.Cos( _y ) / scaleX;
			// Returns to the full auxiliary angle, whose cosine divides out the forward stretch.
			_y      = 3.0 * _y;
			lam     /= Math.Cos(_y);
				// 1.13137085 is the reciprocal of the forward 0.883883476, so this inverts the
				// first forward step.
				_y      = aasin( 1.13137085 * Math.Sin( _y ));

			unprojectPost  (ref _coords, lam , _y);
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
        ///   MetaClass of DRAROVEL_CSProjPutnins_P4p.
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
                return typeof(DRAROVEL_CSProjPutnins_P4p);
            }

            /// <inheritdoc />
            public override object @new(int _epsg, string _wkt)
            {
                return new DRAROVEL_CSProjPutnins_P4p(_epsg, _wkt);
            }
        }
        #endregion

        #endregion
        #endregion
    }
}
