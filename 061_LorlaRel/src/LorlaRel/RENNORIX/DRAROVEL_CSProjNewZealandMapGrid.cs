namespace LorlaRel.RENNORIX
{
	using System;

	using LorlaRel.RENNORIX;
	using LorlaRel.RTL;

	/// <summary>
	///   New Zealand Map Grid.
	/// </summary>
	public class DRAROVEL_CSProjNewZealandMapGrid : DRAROVEL_CSProjAbstract
	{
		#region Class.MetaClass //no forwarders

		/// <summary>
		///   Metaclass for reflection.
		/// </summary>
		public new class MetaClass : DRAROVEL_CSProjAbstract.MetaClass
		{
			/// <summary>
			///   Singleton.
			/// </summary>
			public static readonly MetaClass Instance = new MetaClass();

			/// <summary>
			///   Constructor.
			/// </summary>
			protected internal MetaClass()
				: base()
			{
			}

			/// <inheritdoc/>
			override public Type ActualType()
			{
				return typeof(DRAROVEL_CSProjNewZealandMapGrid);
			}

			/// <inheritdoc/>
			override public Object @new( Int32 _epsg, String _wkt )
			{
				return new DRAROVEL_CSProjNewZealandMapGrid( _epsg, _wkt );
			}
			//=======================================================//

		}

		#endregion

		/// <summary>
		/// Six complex coefficients of the series, filled by datumChanged; complexPolynomial and complexPolynomialWithDerivative both read
		/// from it.
		/// </summary>
		internal DRAROVEL_Complex[] coefB;
		/// <summary>
		/// Nine real coefficients used by the inverse Clenshaw summation, indexed 0 to 8; allocated
		/// in the constructor, which must run before datumChanged.
		/// </summary>
		internal double[] coefTphi;
		/// <summary>
		/// Ten real coefficients used by the forward Clenshaw summation, indexed 0 to 9; allocated
		/// in the constructor.
		/// </summary>
		internal double[] coefTpsi;
		/// <summary>
		///   Initialize datum dependent parameters. Requires Before call:FEllipsoid,FParameter; After return:DRAROVEL_CSProjAbstract.FIsValid
		/// </summary>
		protected internal override void datumChanged() {
			base.datumChanged();

			// Resizing on each call keeps the array at exactly six entries however often the datum
			// changes.
			System.Array.Resize<DRAROVEL_Complex>( ref coefB, 6 );
			coefB[0] = LorlaRel.RTL.__Global.mT8( 0.7557853228, 0 );
			coefB[1] = LorlaRel.RTL.__Global.mT8( 0.249204646, 0.003371507 );
			coefB[2] = LorlaRel.RTL.__Global.mT8( -0.001541739, 0.04105856 );
			coefB[3] = LorlaRel.RTL.__Global.mT8( -0.10162907, 0.01727609 );
			coefB[4] = LorlaRel.RTL.__Global.mT8( -0.26623489, -0.36249218 );
			coefB[5] = LorlaRel.RTL.__Global.mT8( -0.6870983, -1.1651967 );
			coefTphi[ 0] =  1.5627014243;
			coefTphi[ 1] =  0.5185406398;
			coefTphi[ 2] = -0.03333098;
			coefTphi[ 3] = -0.1052906;
			coefTphi[ 4] = -0.0368594;
			coefTphi[ 5] =  0.007317;
			coefTphi[ 6] =  0.0122;
			coefTphi[ 7] =  0.00394;
			coefTphi[ 8] = -0.0013;
			coefTpsi[ 0] =  0.6399175073;
			coefTpsi[ 1] = -0.1358797613;
			coefTpsi[ 2] =  0.063294409;
			coefTpsi[ 3] = -0.02526853;
			coefTpsi[ 4] =  0.0117879;
			coefTpsi[ 5] = -0.0055161;
			coefTpsi[ 6] =  0.0026906;
			coefTpsi[ 7] = -0.001333;
			coefTpsi[ 8] =  0.00067;
			coefTpsi[ 9] = -0.00034;
			// The valid area reaches 9.99 degrees either side of the central meridian and of the
			// latitude of origin.
			set_Validity(FParameters.CentralMeridian, LorlaRel.RTL.__Global.DegToRad(9.99), FParameters.LatitudeOfOrigin, LorlaRel.RTL.__Global.DegToRad(9.99));
		}

		#region constructors
		/// <summary>
		///   Constructor.
		/// </summary>
		/// <param name="_epsg">
		///      EPSG code
		///   </param>
		///   <param name="_wkt">
		///      WKT code
		///   </param>
		public DRAROVEL_CSProjNewZealandMapGrid( Int32 _epsg, String _wkt ) : base( _epsg, _wkt ) {
			// These arrays must exist before datumChanged is called below, because it writes into
			// them by index and does not allocate them.
			coefTphi = new double[9];
			coefTpsi = new double[10];

			FSubtype = DRAROVEL_CSProjType.Miscellaneous;
			FParametersSet = 15;
			FIsPureCylindrical = false;
			FIsRevertible = true;
			FIsEllipsoid = true;
			FIsSpheroid = false;
			FDescription = "";
			FParameters.FalseEasting = 2510000;
			FParameters.FalseNorthing = 6023150;
			FParameters.CentralMeridian = LorlaRel.RTL.__Global.DegToRad( 173 );
			FParameters.LatitudeOfOrigin = LorlaRel.RTL.__Global.DegToRad( -41 );

			// Called last, so that the default origin and false offsets set above are already in
			// place when the parameters are derived.
			datumChanged();
		}
		#endregion

		/// <inheritdoc/>
		public override DRAROVEL_CSProjAbstract CreateCopy()
		{
			var p = this;
			DRAROVEL_CSProjAbstract w = new DRAROVEL_CSProjNewZealandMapGrid( p.EPSG, p.WKT );
			return w;
		}

		//=================Projection======================================

		/// <inheritdoc/>
		public override void Project3D_Ref( ref DRAROVEL_Point3D _coords )
		{
			var p = this;

			DRAROVEL_Complex c = new DRAROVEL_Complex(  );
			int i;
			double y = 0, x = 0;
			double latitude;
			double longitude;

			p.projectPre( _coords, ref y, ref x );
			// When datumChanged has flagged the parameters as unusable, 1.7e+308 is written back
			// as the failure marker instead of a projected point.
			if ( !FIsValid )
			{
				p.projectPost( ref _coords, 1.7e+308, 1.7e+308 );
				return;
			}


			// The offset from FLat0 is scaled before the series is evaluated; the inverse scales by
			// 0.484813681109536, so that FLat0 plus the offset times that factor undoes this step.
			x = (x - FLat0) * 2.0626480624709633;

			/* Clenshaw summation */
			c.r = coefTpsi[9];
			// Horner form, running from the highest coefficient down: c.r = x * (t0 + x * (t1 +
			// ... + x * t9)), which has no constant term.
			for( i = 8; i >= 0; i-- )
				c.r = coefTpsi[i] + x * c.r;
			c.r = c.r * x;
			c.i = y;

			c = p.complexPolynomial( c, coefB );

			latitude = c.i;
			longitude = c.r;
			p.projectPost( ref _coords, latitude, longitude );
		}

		/// <inheritdoc/>
		public override void Unproject3D_Ref( ref DRAROVEL_Point3D _coords )
		{
			var p = this;

			int  n, i ;
			DRAROVEL_Complex c, d, f, t = new DRAROVEL_Complex();
			double den;

			double latitude = 0.0;
			double longitude = 0.0;

			t = new DRAROVEL_Complex();
			latitude = 0;
			longitude = 0;

			p.unprojectPre( _coords, ref latitude, ref longitude );

			c.r= longitude; c.i = latitude;
			// Newton iteration with at most 20 steps. Each step divides the residual by the
			// derivative t returned by complexPolynomialWithDerivative and stops once |f.r| + |f.i| <= 1e-10.
			for( n=20; n > 0; ) { /* Newton-Raphson */
				n--;
				d = p.complexPolynomialWithDerivative(c, coefB, ref t);

				/* make difference of complexes */
				d.r -= longitude; d.i -= latitude;

				/* do complex divide */
				den = t.r*t.r + t.i*t.i;
				// Complex division -d / t, written out as (-(d.r*t.r + d.i*t.i) + i*(d.r*t.i -
				// d.i*t.r)) / |t|^2. A zero derivative gives den = 0.
				f.r = -(d.r*t.r + d.i*t.i) / den;
				c.r += f.r;
				f.i = -(d.i*t.r - d.r*t.i) / den;
				c.i += f.i;

				if ( LorlaRel.RTL.__Global.Abs( f.r ) + LorlaRel.RTL.__Global.Abs( f.i ) <= 1e-10 )
					break;
			};

			// n reaches 0 only when all 20 steps ran without meeting the tolerance; that case is
			// reported as error 100.
			if( n != 0 ) {
				/* Clenshaw summation */
				latitude = c.i;
				longitude = coefTphi[8];
				for( i = 7; i >= 0; i-- ) {
					longitude = coefTphi[i] + c.r * longitude;
				};
				// The inverse of the forward scaling: latitude = FLat0 + c.r * sum, with
				// 0.484813681109536 as the factor.
				longitude = FLat0 + c.r * longitude * 0.484813681109536;
			} else {
				FError = 100;
				p.unprojectPost( ref _coords, 1.7e+308, 1.7e+308 );
				return;
			}

			p.unprojectPost( ref _coords, latitude, longitude );
		}
		#region Standard

		/// <inheritdoc/>
		public override DRAROVEL_CSProjAbstract.MetaClass GetMetaClass 		() {
			return DRAROVEL_CSProjNewZealandMapGrid.MetaClass.Instance;
		}

		#endregion
	}
}
