/*
 * Maps geographic coordinates to plane coordinates for the Krovak oblique conic family and for
 * three globular or oval world projections. Each constructor sets flags and defaults in
 * FParameters, then calls datumChanged, which turns them into the cached constants that
 * Project3D_Ref and Unproject3D_Ref read. The Krovak variants differ only in the signs, rotation,
 * FModified and FSwapAxes values that datumChanged leaves behind. Both directions go through the
 * base class's projectPre/projectPost or unprojectPre/unprojectPost and write 1.7e+308 into both
 * outputs on failure. The globular classes share one forward formula switched by two flags and
 * override no inverse, and every class exposes a singleton MetaClass that reports its type and
 * builds instances.
 */
using System;

using LorlaRel.RTL;
using LorlaRel.RENNORIX;

namespace LorlaRel.RENNORIX {
	/// <summary>
	///   Krovak projection.
	/// </summary>
	public class DRAROVEL_CSProjKrovak : DRAROVEL_CSProjAbstract
	{
		/// <summary>
		/// Latitude of the pseudo standard parallel in radians; a value of zero makes the
		/// projection invalid with error 101.
		/// </summary>
		internal double FPseudoParallel ;
		/// <summary>
		/// Azimuth of the oblique cone axis; the transforms use only its cached sine and cosine.
		/// </summary>
		internal double FAzimuth ;
		internal double FLonCenter ;
		internal double FLatCenter ;
		/// <summary>
		/// Constant linking ellipsoid and sphere latitudes: tan(FU0/2+π/4) divided by
		/// tan(φ0/2+π/4)^FAlpha, times FG.
		/// </summary>
		internal double FK ;
		/// <summary>
		/// FParameters.XScale times FXSign (and likewise for Y); the forward step multiplies by
		/// these and the inverse divides by them.
		/// </summary>
		internal double FScaleX ;
		internal double FScaleY ;
		/// <summary>
		/// Sine and cosine of FRotation plus XYPlaneRotation, cached for the plane rotation in both
		/// directions.
		/// </summary>
		internal double FSinRotation ;
		internal double FCosRotation ;
		/// <summary>
		/// Sphere exponent sqrt(1 + e²·cos⁴φ0/(1 - e²)); it is 1 when the eccentricity is zero and
		/// grows with it.
		/// </summary>
		internal double FAlpha ;
		internal double FSinAzimuth ;
		internal double FCosAzimuth ;
		internal double FSinLatCenter ;
		internal double FCosLatCenter ;
		/// <summary>
		/// Sphere latitude of the projection centre, arcsin(sin φ0 / FAlpha).
		/// </summary>
		internal double FU0 ;
		internal double FG ;
		/// <summary>
		/// sqrt(1 - e²) / (1 - e²·sin²φ0), used only to build FRo0.
		/// </summary>
		internal double FRadiusFactor ;
		/// <summary>
		/// Cone constant, the sine of the pseudo parallel; it multiplies cone longitudes forward
		/// and is the root taken in the inverse.
		/// </summary>
		internal double FN ;
		internal double FRo0 ;
		/// <summary>
		/// True only in the modified variants: both directions apply the polynomial correction, and
		/// the forward step then skips the plane rotation.
		/// </summary>
		internal bool   FModified ;
		/// <summary>
		/// True only in the modified north-oriented variant; X and Y are exchanged and negated
		/// after projecting and before unprojecting.
		/// </summary>
		internal bool   FSwapAxes ;
		/// <summary>
		/// Signs folded into FScaleX and FScaleY; they must hold their final values before
		/// datumChanged runs.
		/// </summary>
		internal double FXSign ;
		internal double FYSign ;
		/// <summary>
		/// Extra rotation in radians added to XYPlaneRotation: π/2 in the base class, 0 in the
		/// variants.
		/// </summary>
		internal double FRotation ;

		/// <summary>
		/// Centre, in projected metres, about which the correction polynomial is expanded; both
		/// directions subtract it before evaluating the polynomial.
		/// </summary>
		internal const double KROVAK_X0  = 1089000.0 ;
		internal const double KROVAK_Y0  = 654000.0 ;
		/// <summary>
		/// Polynomial coefficients: C1 and C2 are constant offsets for x and y, the rest multiply
		/// powers of the offsets from the centre up to the fourth.
		/// </summary>
		internal const double KROVAK_C1  = 0.02946529277 ;
		internal const double KROVAK_C2  = 0.02515965696 ;
		internal const double KROVAK_C3  = 1.193845912e-07 ;
		internal const double KROVAK_C4  = -4.668270147e-07 ;
		internal const double KROVAK_C5  = 9.233980362e-12 ;
		internal const double KROVAK_C6  = 1.523735715e-12 ;
		internal const double KROVAK_C7  = 1.696780024e-18 ;
		internal const double KROVAK_C8  = 4.408314235e-18 ;
		internal const double KROVAK_C9  = -8.331083518e-24 ;
		internal const double KROVAK_C10 = -3.689471323e-24 ;

		/// <summary>
		///   Perform datum parameters adjustment.
		/// </summary>
		protected internal override void datumChanged(        )
		{
			base.datumChanged();

			// A zero scale would make Unproject3D_Ref divide by zero, so it falls back to 1.
			if ( FParameters.XScale  == 0 )
				FParameters.XScale = 1;

			if ( FParameters.YScale  == 0 )
				FParameters.YScale = 1;

			// Both flags are reset on every call; the modified subclasses set them again after
			// calling this method, so their overrides must call base first.
			FModified = false;
			FSwapAxes = false;

			// When both the pseudo parallel and the azimuth are zero, the standard values are
			// restored instead of failing the zero check below.
			if ( ( FParameters.PseudoStandardParallel_1 == 0 ) &&
				   ( FParameters.Azimuth == 0 )
				 ) {
				FParameters.PseudoStandardParallel_1 = LorlaRel.RTL.__Global.DegToRad(78.5);
				FParameters.Azimuth = LorlaRel.RTL.__Global.DegToRad(30.28813975277778);
			}

			FK0 = FParameters.ScaleFactor;
			FPseudoParallel = FParameters.PseudoStandardParallel_1;
			FAzimuth = FParameters.Azimuth;
			FLonCenter = FParameters.LongitudeOfCenter;
			FLatCenter = FParameters.LatitudeOfCenter;

			// Worked example: the base class gives 1 × FXSign -1 = -1 and a rotation of π/2 + 0;
			// the north-oriented defaults give -1 × 1 = -1 and 0 + π/2, so the same constants come
			// from different sources.
			FScaleX = FParameters.XScale * FXSign;
			FScaleY = FParameters.YScale * FYSign;

			LorlaRel.RTL.__Global.SinCos( FRotation + FParameters.XYPlaneRotation, ref FSinRotation, ref FCosRotation);
			LorlaRel.RTL.__Global.SinCos( FAzimuth, ref FSinAzimuth, ref FCosAzimuth);

			// With zero eccentricity FAlpha is 1, FU0 equals the centre latitude, FG is 1 and FK
			// is 1, so ellipsoid and sphere latitudes coincide.
			FAlpha = LorlaRel.RTL.__Global.Sqrt(1 + FEccentricitySq * LorlaRel.RTL.__Global.Power(LorlaRel.RTL.__Global.Cos(FLatCenter), 4) / (1 - FEccentricitySq));
			LorlaRel.RTL.__Global.SinCos( FLatCenter, ref FSinLatCenter, ref FCosLatCenter);
			FU0 = LorlaRel.RTL.__Global.ArcSin(FSinLatCenter / FAlpha);
			FG = LorlaRel.RTL.__Global.Power((1 + FEccentricity * FSinLatCenter) / (1 - FEccentricity * FSinLatCenter),
				FAlpha * FEccentricity / 2);
			FK = LorlaRel.RTL.__Global.Tan(FU0 / 2 + Math.PI / 4) / LorlaRel.RTL.__Global.Power(LorlaRel.RTL.__Global.Tan(FLatCenter / 2 + Math.PI / 4), FAlpha) * FG;
			FRadiusFactor = LorlaRel.RTL.__Global.Sqrt(1 - FEccentricitySq) / (1 - FEccentricitySq * FSinLatCenter * FSinLatCenter);
			FN = LorlaRel.RTL.__Global.Sin(FPseudoParallel);

			// Tested after FN but before FRo0, whose denominator tan(0) would be zero; the early
			// return also skips set_Validity and leaves FIsValid false, so Project3D_Ref returns
			// the sentinel.
			if ( FPseudoParallel == 0 ) {
				FError = 101;
				FIsValid = false;
				return;
			}

			// FRo0 is the cone radius at the pseudo standard parallel, scaled by the scale factor
			// stored in FK0; for 78.5° tan is about 4.92, so FRo0 is about 0.2 in ellipsoid
			// units.
			FRo0 = FK0 * FRadiusFactor /
					LorlaRel.RTL.__Global.Tan(FPseudoParallel);

			set_Validity( LorlaRel.RTL.__Global.DegToRad(17.0), 0.17435839227423353, LorlaRel.RTL.__Global.DegToRad(49), 0.17435839227423353);
		}

		// Constructor.
		public DRAROVEL_CSProjKrovak(
			int                 _epsg       ,
			String              _wkt
		)
				: base( _epsg, _wkt )
		{

			// Flags and default parameters are set first because datumChanged, called last,
			// derives every cached constant from them.
			FSubtype                  = DRAROVEL_CSProjType.Conical;
			FParametersSet            = 462668;
			FIsPureCylindrical        = false;
			FIsRevertible             = true;
			FIsEllipsoid              = true;
			FIsSpheroid               = true;
			FDescription              = "";

			FParameters.CentralMeridian               = 0.0;
			FParameters.LatitudeOfCenter              = 0.0;
			FParameters.PseudoStandardParallel_1      = LorlaRel.RTL.__Global.DegToRad(78.5);
			FParameters.ScaleFactor                   = 0.9999;
			FParameters.Azimuth                       = LorlaRel.RTL.__Global.DegToRad(30.28813975277778);
			FParameters.LongitudeOfCenter             = LorlaRel.RTL.__Global.DegToRad(24.83333333333333);
			FParameters.LatitudeOfCenter              = LorlaRel.RTL.__Global.DegToRad(49+30/60.0);
			FParameters.XScale                        = 1.0;
			FParameters.YScale                        = 1.0;
			FParameters.XYPlaneRotation               = 0.0;

			// FXSign, FYSign and FRotation must be assigned before the datumChanged call below,
			// which folds them into FScaleX, FScaleY and the rotation sine and cosine.
			FXSign = -1;
			FYSign = 1;
			FRotation = Math.PI / 2;

			datumChanged();
		}

		/// <inheritdoc/>
		public override DRAROVEL_CSProjAbstract CreateCopy(
		)
		{
			// The copy is a new instance built from EPSG and WKT through the constructor, not a
			// field-by-field copy of this object.
			DRAROVEL_CSProjAbstract result = new DRAROVEL_CSProjKrovak( EPSG, WKT );
			return result;
		}

		/// <inheritdoc/>
		public override void Project3D_Ref(
			ref DRAROVEL_Point3D _coords
		)
		{
			double lat_g, lon_v, lat_t, lon_d, lat_u;
			double sin_u = 0.0;
			double cos_u = 0.0;
			double esin, ro, xp, yp, theta, x_m, y_m, dx0, dy0, dx2, dy2, cor_x, cor_y;
			double lon = 0.0;
			double lat = 0.0;

			// projectPre supplies lon and lat, which the trigonometry below treats as radians.
			projectPre( _coords, ref lon, ref lat );
			// An invalid setup, such as a zero pseudo parallel, yields 1.7e+308 in both outputs
			// instead of a computation.
			if ( !FIsValid ) {
				projectPost( ref _coords, 1.7e+308, 1.7e+308 );
				return ;
			}

			esin = LorlaRel.RTL.__Global.Sin(lat);
			lat_g = LorlaRel.RTL.__Global.Power((1+FEccentricity*esin)/(1-FEccentricity*esin),
				FAlpha * FEccentricity / 2);
			// Carries the ellipsoid latitude onto the sphere; at the centre latitude lat_g equals
			// FG, the FG factors cancel and lat_u comes out as FU0.
			lat_u = 2 * ( LorlaRel.RTL.__Global.ArcTan( FK * LorlaRel.RTL.__Global.Power(LorlaRel.RTL.__Global.Tan(lat / 2 + Math.PI / 4), FAlpha) / lat_g) - Math.PI / 4);
			LorlaRel.RTL.__Global.SinCos( lat_u, ref sin_u, ref cos_u);
			// The difference is centre minus lon, so points east of FLonCenter give a negative
			// lon_v; FAlpha scales it to the sphere.
			lon_v = FAlpha * (FLonCenter - lon);
			// Rotates the sphere coordinates by the azimuth about the oblique pole; lon_d divides
			// by cos(lat_t), which is zero only at that pole.
			lat_t = LorlaRel.RTL.__Global.ArcSin(FCosAzimuth * sin_u + FSinAzimuth * cos_u * LorlaRel.RTL.__Global.Cos(lon_v));
			lon_d = LorlaRel.RTL.__Global.ArcSin(cos_u * LorlaRel.RTL.__Global.Sin(lon_v) / LorlaRel.RTL.__Global.Cos(lat_t));
			// The cone angle is FN times lon_d; ro shrinks as lat_t grows, and when lat_t equals
			// the pseudo parallel the power ratio is 1 so ro equals FRo0.
			theta = FN * lon_d;
			ro = FRo0 * LorlaRel.RTL.__Global.Power(LorlaRel.RTL.__Global.Tan(FPseudoParallel / 2 + Math.PI / 4), FN) /
				LorlaRel.RTL.__Global.Power(LorlaRel.RTL.__Global.Tan(lat_t / 2 + Math.PI / 4), FN);
			// FScaleX and FScaleY apply the variant's axis signs before any rotation.
			xp = ro * LorlaRel.RTL.__Global.Cos(theta) * FScaleX;
			yp = ro * LorlaRel.RTL.__Global.Sin(theta) * FScaleY;

			double x, y;
			if ( FModified ) {
				// Multiplying by FSemiMajor brings the conic coordinates into the unit the polynomial
				// constants were fitted for; the result is divided back by FSemiMajor after the
				// correction is subtracted.
				x_m = xp * FSemiMajor;
				y_m = yp * FSemiMajor;
				// Offsets from the expansion centre; the polynomial is evaluated at the
				// uncorrected conic point.
				dx0 = x_m - KROVAK_X0;
				dy0 = y_m - KROVAK_Y0;
				dx2 = dx0 * dx0;
				dy2 = dy0 * dy0;
				cor_x = KROVAK_C1 + KROVAK_C3 * dx0 - KROVAK_C4 * dy0 - 2 * KROVAK_C6 * dx0 * dy0 + KROVAK_C5 * (dx2 - dy2) + KROVAK_C7 * dx0 * (dx2 - 3 * dy2) - KROVAK_C8 * dy0 * (3 * dx2 - dy2) + 4 * KROVAK_C9 * dx0 * dy0 * (dx2 - dy2) + KROVAK_C10 * (dx2 * dx2 + dy2 * dy2 - 6 * dx2 * dy2);
				cor_y = KROVAK_C2 + KROVAK_C3 * dy0 + KROVAK_C4 * dx0 + 2 * KROVAK_C5 * dx0 * dy0 + KROVAK_C6 * (dx2 - dy2) + KROVAK_C8 * dx0 * (dx2 - 3 * dy2) + KROVAK_C7 * dy0 * (3 * dx2 - dy2) - 4 * KROVAK_C10 * dx0 * dy0 * (dx2 - dy2) + KROVAK_C9 * (dx2 * dx2 + dy2 * dy2 - 6 * dx2 * dy2);
				y = (y_m - cor_y) / FSemiMajor;
				x = (x_m - cor_x) / FSemiMajor;
			} else {
				// Worked example for the unmodified path: with FScaleX = -1, FScaleY = 1 and a
				// quarter-turn, x = -ro·sinθ and y = -ro·cosθ.
				y = yp * FCosRotation + xp * FSinRotation;
				x = xp * FCosRotation - yp * FSinRotation;
			}
			// projectPost writes the plane result into _coords, so the swap below must act on the
			// written values.
			projectPost( ref _coords, x, y ) ;

			// The axes are exchanged and negated: new X = -old Y and new Y = -old X;
			// Unproject3D_Ref reverses this before anything else.
			if ( FSwapAxes ) {
				yp = _coords.X;
				xp = _coords.Y;
				_coords.X = -xp;
				_coords.Y = -yp;
			}
		}

		/// <inheritdoc/>
		public override void Unproject3D_Ref(
			ref DRAROVEL_Point3D _coords
		)
		{
			double tmp, lat_t, lon_v;
			double sin_s = 0.0;
			double cos_s = 0.0;
			double lat_s, lon_d, eps, ro, phi, esin, factor;
			int    iter;
			double xr, yr, x, y, dx0, dy0, dx2, dy2, cor_x, cor_y, lon, lat;
			double xp = 0.0;
			double yp = 0.0;

			// Checked here because datumChanged returned before computing FRo0 in this case;
			// reports error 101 and writes the sentinel.
			if ( FPseudoParallel == 0 ) {
				FError = 101;
				unprojectPost( ref _coords, 1.7e+308, 1.7e+308 ) ;
				return ;
			}

			// The swap is undone first, then the correction is applied to the raw input before
			// unprojectPre, mirroring the forward order in reverse.
			if ( FModified ) {
				if ( FSwapAxes ) {
					x = -_coords.Y ;
					y = -_coords.X ;
				} else {
					x = _coords.X ;
					y = _coords.Y ;
				}
				// The false easting and northing (FX0, FY0) are removed by hand here because the
				// correction is centred on KROVAK_X0 / KROVAK_Y0 in raw projected metres;
				// unprojectPre then removes them again from the corrected coordinates.
				dx0 = x - FX0 - KROVAK_X0;
				dy0 = y - FY0 - KROVAK_Y0;

				dx2 = dx0 * dx0;
				dy2 = dy0 * dy0;
				cor_x = KROVAK_C1 + KROVAK_C3 * dx0 - KROVAK_C4 * dy0 - 2 * KROVAK_C6 * dx0 * dy0 + KROVAK_C5 * (dx2 - dy2) + KROVAK_C7 * dx0 * (dx2 - 3 * dy2) - KROVAK_C8 * dy0 * (3 * dx2 - dy2) + 4 * KROVAK_C9 * dx0 * dy0 * (dx2 - dy2) + KROVAK_C10 * (dx2 * dx2 + dy2 * dy2 - 6 * dx2 * dy2);
				cor_y = KROVAK_C2 + KROVAK_C3 * dy0 + KROVAK_C4 * dx0 + 2 * KROVAK_C5 * dx0 * dy0 + KROVAK_C6 * (dx2 - dy2) + KROVAK_C8 * dx0 * (dx2 - 3 * dy2) + KROVAK_C7 * dy0 * (3 * dx2 - dy2) - 4 * KROVAK_C10 * dx0 * dy0 * (dx2 - dy2) + KROVAK_C9 * (dx2 * dx2 + dy2 * dy2 - 6 * dx2 * dy2);

				// Adding the correction evaluated at the output point inverts the forward
				// subtraction only approximately, because the forward pass evaluated it at the
				// uncorrected point.
				_coords.X = x + cor_x;
				_coords.Y = y + cor_y;
			}

			// unprojectPre reads the possibly corrected _coords and yields the plane coordinates
			// xp and yp.
			unprojectPre( _coords, ref xp, ref yp ) ;
			// Rotating by the negative angle and dividing by the signed scales inverts the forward
			// step, leaving ro·cosθ in xp and ro·sinθ in yp.
			xr = (xp * FCosRotation + yp * FSinRotation) / FScaleX;
			yr = (yp * FCosRotation - xp * FSinRotation) / FScaleY;
			xp = xr;
			yp = yr;
			// The exchange puts ro·sinθ first, so ArcTan2(xp, yp) returns θ and dividing by the
			// cone constant gives lon_d.
			tmp = xp;
			xp = yp;
			yp = tmp;

			ro = LorlaRel.RTL.__Global.Sqrt(xp * xp + yp * yp);
			eps = LorlaRel.RTL.__Global.ArcTan2(xp, yp);
			lon_d = eps / LorlaRel.RTL.__Global.Sin(FPseudoParallel);

			// Inverts ro = FRo0·(tan(S0/2+π/4)/tan(S/2+π/4))^FN for the sphere latitude; at ro = 0
			// the power is infinite and lat_s becomes π/2.
			lat_s = 2 * ( LorlaRel.RTL.__Global.ArcTan( LorlaRel.RTL.__Global.Power(FRo0 / ro, 1 / FN) * LorlaRel.RTL.__Global.Tan(FPseudoParallel * 0.5 + Math.PI / 4)) - Math.PI / 4);
			LorlaRel.RTL.__Global.SinCos( lat_s, ref sin_s, ref cos_s);
			// Reverses the azimuth rotation, then lon undoes the FAlpha scaling and the
			// centre-minus-lon sign of the forward step.
			lat_t = LorlaRel.RTL.__Global.ArcSin(FCosAzimuth * sin_s - FSinAzimuth * cos_s * LorlaRel.RTL.__Global.Cos(lon_d));
			lon_v = LorlaRel.RTL.__Global.ArcSin(cos_s * LorlaRel.RTL.__Global.Sin(lon_d) / LorlaRel.RTL.__Global.Cos(lat_t));
			lon = FLonCenter - lon_v / FAlpha;
			phi = lat_t;
			// factor holds the part of the latitude formula that does not depend on the unknown
			// latitude, so the loop recomputes only the eccentricity term.
			factor = LorlaRel.RTL.__Global.Power(FK, -1 / FAlpha) * LorlaRel.RTL.__Global.Power(LorlaRel.RTL.__Global.Tan(lat_t/2+Math.PI/4), 1 / FAlpha);
			lat = 0;
			// Fixed-point iteration starting from the sphere latitude; with zero eccentricity the
			// first pass returns the same value and the loop stops at once.
			iter = 10;

			while (iter > 0) {
				iter--;  //for safety!
				esin = FEccentricity * LorlaRel.RTL.__Global.Sin(phi);
				lat = 2 * ( LorlaRel.RTL.__Global.ArcTan( factor * LorlaRel.RTL.__Global.Power((1 + esin) / (1 - esin), 0.5 * FEccentricity)) - Math.PI / 4);

				if ( LorlaRel.RTL.__Global.Abs(phi - lat) < 1e-12 ) {
					break;
				}

				phi = lat;
			}

			// iter is zero whenever the loop ran its tenth pass; that case is reported as error
			// 100 with the sentinel instead of a latitude.
			if ( iter == 0 ) {
				FError = 100;
				unprojectPost( ref _coords, 1.7e+308, 1.7e+308 ) ;
				return;
			}

			unprojectPost( ref _coords, lon, lat ) ;
		}

		/// <summary>
		/// Each class overrides this so the metaclass returned matches the instance's own type.
		/// </summary>
		public override DRAROVEL_CSProjAbstract.MetaClass GetMetaClass()
		{
			return MetaClass.Instance;
		}

		/// <summary>
		///   Metaclass for DRAROVEL_CSProjKrovak.
		/// </summary>
		public new class MetaClass : DRAROVEL_CSProjAbstract.MetaClass
		{
			/// <summary>
			///   Shared metaclass instance.
			/// </summary>
			public new static readonly DRAROVEL_CSProjKrovak.MetaClass Instance ;

			/// <summary>
			/// The static constructor creates the single shared instance; the protected internal
			/// constructor limits creation to this assembly and derived types.
			/// </summary>
			static MetaClass() {
				Instance = new DRAROVEL_CSProjKrovak.MetaClass();
			}

			/// <summary>
			///   {@inheritdoc}
			/// </summary>
            protected internal MetaClass(
            )
            {
            }

			/// <summary>
			///   {@inheritdoc}
			/// </summary>
			public override Type ActualType() {
				return typeof( DRAROVEL_CSProjKrovak );
			}

			/// <summary>
			///   Produce a new object.
			/// </summary>
			/// <param name="_epsg">
			///   EPSG index
			/// </param>
			/// <param name="_wkt">
			///   WKT value
			/// </param>
			/// <returns>
			///   New object.
			/// </returns>
			override public Object @new(
				int    _epsg    ,
				String _wkt
			)
			{
				// Factory used through the metaclass: builds an instance with the given EPSG code
				// and WKT.
				return new DRAROVEL_CSProjKrovak( _epsg, _wkt );
			}
		}

	}

	/// <summary>
	///   Krovak North Oriented projection.
	/// </summary>
	public class DRAROVEL_CSProjKrovakNorthOriented : DRAROVEL_CSProjKrovak
	{

		// Constructor.
		public DRAROVEL_CSProjKrovakNorthOriented(
			int                 _epsg       ,
			String              _wkt
		)
				: base( _epsg, _wkt )
		{

			// The base constructor has already run datumChanged with its own signs and rotation;
			// these replace them, and the call at the end recomputes every constant.
			FRotation = 0;
			FXSign = 1;
			FYSign = 1;

			FSubtype                  = DRAROVEL_CSProjType.Conical;
			FParametersSet            = 3916;
			FIsPureCylindrical        = false;
			FIsRevertible             = true;
			FIsEllipsoid              = true;
			FIsSpheroid               = true;
			FDescription              = "";

			FParameters.CentralMeridian               = 0.0;
			FParameters.LatitudeOfCenter              = 0.0;
			FParameters.PseudoStandardParallel_1      = LorlaRel.RTL.__Global.DegToRad(78.5);
			FParameters.ScaleFactor                   = 0.9999;
			FParameters.Azimuth                       = LorlaRel.RTL.__Global.DegToRad(30.28813975277778);
			FParameters.LongitudeOfCenter             = LorlaRel.RTL.__Global.DegToRad(24.83333333333333);
			FParameters.LatitudeOfCenter              = LorlaRel.RTL.__Global.DegToRad(49+30/60.0);
			FParameters.XScale                        = -1.0;
			FParameters.YScale                        = 1.0;
			FParameters.XYPlaneRotation               = Math.PI / 2;

			datumChanged();
		}

		/// <inheritdoc/>
		public override DRAROVEL_CSProjAbstract CreateCopy(
		)
		{
			DRAROVEL_CSProjAbstract result = new DRAROVEL_CSProjKrovakNorthOriented( EPSG, WKT ) ;
			return result ;
		}

		public override DRAROVEL_CSProjAbstract.MetaClass GetMetaClass()
		{
			return MetaClass.Instance ;
		}

		/// <summary>
		///   Metaclass for DRAROVEL_CSProjKrovakNorthOriented.
		/// </summary>
		public new class MetaClass : DRAROVEL_CSProjKrovak.MetaClass
		{
			/// <summary>
			///   Shared metaclass instance.
			/// </summary>
			public new static readonly DRAROVEL_CSProjKrovakNorthOriented.MetaClass Instance ;

			static MetaClass() {
				Instance = new DRAROVEL_CSProjKrovakNorthOriented.MetaClass();
			}

			/// <summary>
			///   {@inheritdoc}
			/// </summary>
            protected internal MetaClass(
            )
            {
            }

			/// <summary>
			///   {@inheritdoc}
			/// </summary>
			public override Type ActualType() {
				return typeof( DRAROVEL_CSProjKrovakNorthOriented );
			}

			/// <summary>
			///   Produce a new object.
			/// </summary>
			/// <param name="_epsg">
			///   EPSG index
			/// </param>
			/// <param name="_wkt">
			///   WKT value
			/// </param>
			/// <returns>
			///   New object.
			/// </returns>
			override public Object @new(
				int    _epsg    ,
				String _wkt
			)
			{
				return new DRAROVEL_CSProjKrovakNorthOriented( _epsg, _wkt );
			}
		}

	}

	/// <summary>
	///   Krovak Modified projection.
	/// </summary>
	public class DRAROVEL_CSProjKrovakModified : DRAROVEL_CSProjKrovak
	{
		/// <summary>
		///   Perform datum parameters adjustment.
		/// </summary>
		protected internal override void datumChanged(        )
		{
			base.datumChanged();

			// Must follow the base call, which resets FModified to false on every run.
			FModified = true;
		}

		// Constructor.
		public DRAROVEL_CSProjKrovakModified(
			int                 _epsg       ,
			String              _wkt
		)
				: base( _epsg, _wkt )
		{
			// Zero rotation and positive signs give unit scales and a rotation sine of 0, so the
			// inverse rotation step leaves xp and yp unchanged.
			FRotation = 0;
			FXSign = 1;
			FYSign = 1;

			FSubtype                  = DRAROVEL_CSProjType.Conical;
			FParametersSet            = 3916;
			FIsPureCylindrical        = false;
			FIsRevertible             = true;
			FIsEllipsoid              = true;
			FIsSpheroid               = true;
			FDescription              = "";

			FParameters.CentralMeridian               = 0.0;
			FParameters.LatitudeOfCenter              = 0.0;
			FParameters.PseudoStandardParallel_1      = LorlaRel.RTL.__Global.DegToRad(78.5);
			FParameters.ScaleFactor                   = 0.9999;
			FParameters.Azimuth                       = LorlaRel.RTL.__Global.DegToRad(30.28813975277778);
			FParameters.LongitudeOfCenter             = LorlaRel.RTL.__Global.DegToRad(24.83333333333333);
			FParameters.LatitudeOfCenter              = LorlaRel.RTL.__Global.DegToRad(49+30/60.0);
			FParameters.FalseEasting                  = 5000000;
			FParameters.FalseNorthing                 = 5000000;
			FParameters.XScale                        = 1.0;
			FParameters.YScale                        = 1.0;
			FParameters.XYPlaneRotation               = 0.0;

			datumChanged();
		}

		/// <inheritdoc/>
		public override DRAROVEL_CSProjAbstract CreateCopy(
		)
		{
			DRAROVEL_CSProjAbstract result = new DRAROVEL_CSProjKrovakModified( EPSG, WKT ) ;
			return result ;
		}

		public override DRAROVEL_CSProjAbstract.MetaClass GetMetaClass()
		{
			return MetaClass.Instance ;
		}

		/// <summary>
		///   Metaclass for DRAROVEL_CSProjKrovakModified.
		/// </summary>
		public new class MetaClass : DRAROVEL_CSProjKrovak.MetaClass
		{
			/// <summary>
			///   Shared metaclass instance.
			/// </summary>
			public new static readonly DRAROVEL_CSProjKrovakModified.MetaClass Instance ;

			static MetaClass() {
				Instance = new DRAROVEL_CSProjKrovakModified.MetaClass();
			}

			/// <summary>
			///   {@inheritdoc}
			/// </summary>
            protected internal MetaClass(
            )
            {
            }

			/// <summary>
			///   {@inheritdoc}
			/// </summary>
			public override Type ActualType() {
				return typeof( DRAROVEL_CSProjKrovakModified );
			}

			/// <summary>
			///   Produce a new object.
			/// </summary>
			/// <param name="_epsg">
			///   EPSG index
			/// </param>
			/// <param name="_wkt">
			///   WKT value
			/// </param>
			/// <returns>
			///   New object.
			/// </returns>
			override public Object @new(
				int    _epsg    ,
				String _wkt
			)
			{
				return new DRAROVEL_CSProjKrovakModified( _epsg, _wkt );
			}
		}

	}

	/// <summary>
	///   Krovak Modified North Oriented projection.
	/// </summary>
	public class DRAROVEL_CSProjKrovakModifiedNorthOriented : DRAROVEL_CSProjKrovakModified
	{
		/// <summary>
		///   Perform datum parameters adjustment.
		/// </summary>
		protected internal override void datumChanged(        )
		{
			// The chain runs the Krovak, modified and then this method, so FSwapAxes survives the
			// base reset; the empty constructor relies on the modified constructor's datumChanged
			// call dispatching here.
			base.datumChanged();

			FSwapAxes = true;
		}

		/// <inheritdoc/>
		public override DRAROVEL_CSProjAbstract CreateCopy(
		)
		{
			DRAROVEL_CSProjAbstract result = new DRAROVEL_CSProjKrovakModifiedNorthOriented( EPSG, WKT ) ;
			return result ;
		}

		public override DRAROVEL_CSProjAbstract.MetaClass GetMetaClass()
		{
			return MetaClass.Instance ;
		}

		/// <summary>
		///   Krovak Modified North Oriented projection.
		/// </summary>
		public DRAROVEL_CSProjKrovakModifiedNorthOriented(
			int                 _epsg       ,
			String              _wkt
		)
				: base( _epsg, _wkt )
		{
		}

		/// <summary>
		///   Metaclass for DRAROVEL_CSProjKrovakModifiedNorthOriented.
		/// </summary>
		public new class MetaClass : DRAROVEL_CSProjKrovakModified.MetaClass
		{
			/// <summary>
			///   Shared metaclass instance.
			/// </summary>
			public new static readonly DRAROVEL_CSProjKrovakModifiedNorthOriented.MetaClass Instance ;

			static MetaClass() {
				Instance = new DRAROVEL_CSProjKrovakModifiedNorthOriented.MetaClass();
			}

			/// <summary>
			///   {@inheritdoc}
			/// </summary>
            protected internal MetaClass(
            )
            {
            }

			/// <summary>
			///   {@inheritdoc}
			/// </summary>
			public override Type ActualType() {
				return typeof( DRAROVEL_CSProjKrovakModifiedNorthOriented );
			}

			/// <summary>
			///   Produce a new object.
			/// </summary>
			/// <param name="_epsg">
			///   EPSG index
			/// </param>
			/// <param name="_wkt">
			///   WKT value
			/// </param>
			/// <returns>
			///   New object.
			/// </returns>
			override public Object @new(
				int    _epsg    ,
				String _wkt
			)
			{
				return new DRAROVEL_CSProjKrovakModifiedNorthOriented( _epsg, _wkt );
			}
		}

	}

	/// <summary>
	///   Bacon projection.
	/// </summary>
	public class DRAROVEL_CSProjBaconGlobular : DRAROVEL_CSProjAbstract
	{
		/// <summary>
		/// FBaconStyle selects y = (π/2)·sin(lat) instead of y = lat; FOrteliusStyle selects a
		/// separate x formula for longitudes beyond ±90°.
		/// </summary>
		internal bool FBaconStyle ;
		internal bool FOrteliusStyle ;

		/// <summary>
		/// (π/2)² in radians squared.
		/// </summary>
		private const double HALF_PI_SQR = 2.4674011002723395 ;
		/// <summary>
		/// Longitudes closer to zero than EPS map to x = 0, which keeps the division by abs_lon
		/// away from zero; the Ortelius branch also adds it under the square root.
		/// </summary>
		private const double EPS         = 1e-07 ;

		/// <summary>
		///   Perform datum parameters adjustment.
		/// </summary>
		protected internal override void datumChanged(        )
		{
			base.datumChanged();
		}

		// Constructor.
		public DRAROVEL_CSProjBaconGlobular(
			int                 _epsg       ,
			String              _wkt
		)
				: base( _epsg, _wkt )
		{

			// No inverse is overridden, and FEccentricitySq is forced to 0 before datumChanged so
			// the sphere formulas apply.
			FSubtype                  = DRAROVEL_CSProjType.Miscellaneous;
			FParametersSet            = 15;
			FIsPureCylindrical        = false;
			FIsRevertible             = false;
			FIsEllipsoid              = false;
			FIsSpheroid               = true;
			FDescription              = "";

			FBaconStyle = true;
			FOrteliusStyle = false;
			FEccentricitySq = 0;

			datumChanged();
		}

		/// <inheritdoc/>
		public override DRAROVEL_CSProjAbstract CreateCopy(
		)
		{
			DRAROVEL_CSProjAbstract result = new DRAROVEL_CSProjBaconGlobular( EPSG, WKT ) ;
			return result ;
		}

		/// <inheritdoc/>
		public override void Project3D_Ref(
			ref DRAROVEL_Point3D _coords
		)
		{
			double abs_lon, f;
			double lon = 0.0;
			double lat = 0.0;

			projectPre( _coords, ref lon, ref lat );
			if ( !FIsValid ) {
				projectPost( ref _coords, 1.7e+308, 1.7e+308 );
				return ;
			}

            double x, y;

			if ( FBaconStyle ) {
				y = Math.PI / 2 * LorlaRel.RTL.__Global.Sin(lat);
			} else {
				y = lat;
			}
			abs_lon = LorlaRel.RTL.__Global.Abs(lon);
			if ( abs_lon > EPS ) {
				// Worked example at lat 0, lon π: sqrt((π/2)² + 1e-7) + π - π/2 ≈ π.
				if ( FOrteliusStyle && abs_lon > Math.PI / 2 ) {
					x = (LorlaRel.RTL.__Global.Sqrt(HALF_PI_SQR - lat * lat + EPS) + abs_lon - Math.PI / 2);
				} else {
					// f is the mean of (π/2)²/|lon| and |lon|, so it is never below π/2, and |y|
					// is at most π/2; the square root stays real. At lat 0, |lon| = π/2: f = π/2
					// and x = π/2.
					f = 0.5*(HALF_PI_SQR/abs_lon + abs_lon);
					x = abs_lon-f+ LorlaRel.RTL.__Global.Sqrt(f * f - y * y);
				}

				// The formulas use |lon|, so restoring the sign makes the map symmetric about the
				// central meridian.
				if ( lon < 0) {
					x = -x;
				}
			} else {
				x = 0.0;
			}
			projectPost( ref _coords, x, y ) ;
		}

		public override DRAROVEL_CSProjAbstract.MetaClass GetMetaClass()
		{
			return MetaClass.Instance ;
		}

		/// <summary>
		///   Metaclass for DRAROVEL_CSProjBaconGlobular.
		/// </summary>
		public new class MetaClass : DRAROVEL_CSProjAbstract.MetaClass
		{
			/// <summary>
			///   Shared metaclass instance.
			/// </summary>
			public new static readonly DRAROVEL_CSProjBaconGlobular.MetaClass Instance ;

			static MetaClass() {
				Instance = new DRAROVEL_CSProjBaconGlobular.MetaClass();
			}

			/// <summary>
			///   {@inheritdoc}
			/// </summary>
            protected internal MetaClass(
            )
            {
            }

			/// <summary>
			///   {@inheritdoc}
			/// </summary>
			public override Type ActualType() {
				return typeof( DRAROVEL_CSProjBaconGlobular );
			}

			/// <summary>
			///   Produce a new object.
			/// </summary>
			/// <param name="_epsg">
			///   EPSG index
			/// </param>
			/// <param name="_wkt">
			///   WKT value
			/// </param>
			/// <returns>
			///   New object.
			/// </returns>
			override public Object @new(
				int    _epsg    ,
				String _wkt
			)
			{
				return new DRAROVEL_CSProjBaconGlobular( _epsg, _wkt );
			}
		}

	}

	/// <summary>
	///   Apian Globular projection.
	/// </summary>
	public class DRAROVEL_CSProjApianGlobular_I : DRAROVEL_CSProjBaconGlobular
	{
		/// <summary>
		///   Perform datum parameters adjustment.
		/// </summary>
		protected internal override void datumChanged(        )
		{
			base.datumChanged();
		}

		// Constructor.
		public DRAROVEL_CSProjApianGlobular_I(
			int                 _epsg       ,
			String              _wkt
		)
				: base( _epsg, _wkt )
		{

			FSubtype                  = DRAROVEL_CSProjType.Miscellaneous;
			FParametersSet            = 15;
			FIsPureCylindrical        = false;
			FIsRevertible             = false;
			FIsEllipsoid              = false;
			FIsSpheroid               = true;
			FDescription              = "";

			// Differs from the Bacon setup only in FBaconStyle being false, so y = lat with the
			// globular x formula.
			FBaconStyle = false;
			FOrteliusStyle = false;
			FEccentricitySq = 0;

			datumChanged();
		}

		/// <inheritdoc/>
		public override DRAROVEL_CSProjAbstract CreateCopy(
		)
		{
			DRAROVEL_CSProjAbstract result = new DRAROVEL_CSProjApianGlobular_I( EPSG, WKT ) ;
			return result ;
		}

		public override DRAROVEL_CSProjAbstract.MetaClass GetMetaClass()
		{
			return MetaClass.Instance ;
		}

		/// <summary>
		///   Metaclass for DRAROVEL_CSProjApianGlobular_I.
		/// </summary>
		public new class MetaClass : DRAROVEL_CSProjBaconGlobular.MetaClass
		{
			/// <summary>
			///   Shared metaclass instance.
			/// </summary>
			public new static readonly DRAROVEL_CSProjApianGlobular_I.MetaClass Instance ;

			static MetaClass() {
				Instance = new DRAROVEL_CSProjApianGlobular_I.MetaClass();
			}

			/// <summary>
			///   {@inheritdoc}
			/// </summary>
            protected internal MetaClass(
            )
            {
            }

			/// <summary>
			///   {@inheritdoc}
			/// </summary>
			public override Type ActualType() {
				return typeof( DRAROVEL_CSProjApianGlobular_I );
			}

			/// <summary>
			///   Produce a new object.
			/// </summary>
			/// <param name="_epsg">
			///   EPSG index
			/// </param>
			/// <param name="_wkt">
			///   WKT value
			/// </param>
			/// <returns>
			///   New object.
			/// </returns>
			override public Object @new(
				int    _epsg    ,
				String _wkt
			)
			{
				return new DRAROVEL_CSProjApianGlobular_I( _epsg, _wkt );
			}
		}

	}

	/// <summary>
	///   Ortelius projection.
	/// </summary>
	public class DRAROVEL_CSProjOrteliusOval : DRAROVEL_CSProjBaconGlobular
	{
		/// <summary>
		///   Perform datum parameters adjustment.
		/// </summary>
		protected internal override void datumChanged(        )
		{
			base.datumChanged();
		}

		// Constructor.
		public DRAROVEL_CSProjOrteliusOval(
			int                 _epsg       ,
			String              _wkt
		)
				: base( _epsg, _wkt )
		{

			FSubtype                  = DRAROVEL_CSProjType.Miscellaneous;
			FParametersSet            = 15;
			FIsPureCylindrical        = false;
			FIsRevertible             = false;
			FIsEllipsoid              = false;
			FIsSpheroid               = true;
			FDescription              = "";

			FBaconStyle = false;
			// y = lat, with the oval x formula beyond ±90° of longitude and the globular formula
			// within.
			FOrteliusStyle = true;
			FEccentricitySq = 0;

			datumChanged();
		}

		/// <inheritdoc/>
		public override DRAROVEL_CSProjAbstract CreateCopy(
		)
		{
			DRAROVEL_CSProjAbstract result = new DRAROVEL_CSProjOrteliusOval( EPSG, WKT ) ;
			return result ;
		}

		public override DRAROVEL_CSProjAbstract.MetaClass GetMetaClass()
		{
			return MetaClass.Instance ;
		}

		/// <summary>
		///   Metaclass for DRAROVEL_CSProjOrteliusOval.
		/// </summary>
		public new class MetaClass : DRAROVEL_CSProjBaconGlobular.MetaClass
		{
			/// <summary>
			///   Shared metaclass instance.
			/// </summary>
			public new static readonly DRAROVEL_CSProjOrteliusOval.MetaClass Instance ;

			static MetaClass() {
				Instance = new DRAROVEL_CSProjOrteliusOval.MetaClass();
			}

			/// <summary>
			///   {@inheritdoc}
			/// </summary>
            protected internal MetaClass(
            )
            {
            }

			/// <summary>
			///   {@inheritdoc}
			/// </summary>
			public override Type ActualType() {
				return typeof( DRAROVEL_CSProjOrteliusOval );
			}

			/// <summary>
			///   Produce a new object.
			/// </summary>
			/// <param name="_epsg">
			///   EPSG index
			/// </param>
			/// <param name="_wkt">
			///   WKT value
			/// </param>
			/// <returns>
			///   New object.
			/// </returns>
			override public Object @new(
				int    _epsg    ,
				String _wkt
			)
			{
				return new DRAROVEL_CSProjOrteliusOval( _epsg, _wkt );
			}
		}

	}

}
