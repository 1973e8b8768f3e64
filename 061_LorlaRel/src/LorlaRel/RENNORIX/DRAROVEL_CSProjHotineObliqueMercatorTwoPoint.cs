/*
 * Implements the Hotine Oblique Mercator projection, defined either by two points on the centre
 * line or, when useAzimuth is set, by a centre point and an azimuth. datumChanged turns
 * FParameters and the ellipsoid into shared constants (bConst, arB, eConst, gamma0, the rotation
 * terms, uOffset) and FLon0, and marks the instance invalid with error 101 on degenerate input.
 * Project3D_Ref maps geographic input to oblique coordinates, subtracts uOffset and rotates.
 * Unproject3D_Ref undoes those steps in reverse order. The constructor runs datumChanged in
 * two-point mode, so the constants always reflect the mode in force at the last datumChanged call.
 */
namespace LorlaRel.RENNORIX
{
	using System;

	using LorlaRel.RENNORIX;
	using LorlaRel.RTL;

	/// <summary>
	///   Hotine Oblique Mercator Two Point.
	/// </summary>
	public class DRAROVEL_CSProjHotineObliqueMercatorTwoPoint : DRAROVEL_CSProjAbstract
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
				return typeof(DRAROVEL_CSProjHotineObliqueMercatorTwoPoint);
			}

			/// <inheritdoc/>
			override public Object @new( Int32 _epsg, String _wkt )
			{
				return new DRAROVEL_CSProjHotineObliqueMercatorTwoPoint( _epsg, _wkt );
			}
			//=======================================================//

		}

		#endregion

		/// <summary>
		/// Azimuth of the centre line. It is read from FParameters in azimuth mode and derived from
		/// gamma0 in two-point mode.
		/// </summary>
		internal double alpha;
		internal double lonC;
		internal double lonPoint1;
		internal double latPoint1;
		internal double lonPoint2;
		internal double latPoint2;
		internal double gamma0;
		/// <summary>
		/// Scale term: FK0 on a sphere or near the equator, otherwise
		/// bConst*FK0*sqrt(1-e²)/(1-e²·sin²FLat0).
		/// </summary>
		internal double arB;
		/// <summary>
		/// Exponent applied to the tsfnz term, or 1 on a sphere.
		/// </summary>
		internal double bConst;
		/// <summary>
		/// Divided by the powered tsfnz term in Project3D_Ref and multiplied back in
		/// Unproject3D_Ref; it is 1.0 when FLat0 is within EPS7 of zero.
		/// </summary>
		internal double eConst;
		internal double sinGamma0;
		internal double cosGamma0;
		internal double sinRot;
		/// <summary>
		/// Hold the sine and cosine of alpha, unless FParameters.XYPlaneRotation differs from
		/// alpha, in which case they hold that angle's.
		/// </summary>
		internal double cosRot;
		/// <summary>
		/// Distance along the centre line from the natural origin to the projection centre. Its
		/// sign follows the hemisphere of FLat0.
		/// </summary>
		internal double uOffset;
		internal bool useAzimuth;
		/// <summary>
		///   Initialize datum dependent parameters. Requires Before call:FEllipsoid,FParameter; After return:DRAROVEL_CSProjAbstract.FIsValid
		/// </summary>
		protected internal override void datumChanged() {

			DRAROVEL_CSProjHotineObliqueMercatorTwoPoint p = this;

			double t, cosphi = 0;
			double con, com;
			double q, D = 0;
			double temp = 0;
			base.datumChanged();

			FK0 = FParameters.ScaleFactor;
			if( useAzimuth )
			{
				lonC	= FParameters.LongitudeOfCenter;
				FLat0		= FParameters.LatitudeOfCenter;
				alpha		= FParameters.Azimuth;
			}
			else
			{
				FLat0		= FParameters.LatitudeOfOrigin;
				lonPoint1		= FParameters.LongitudeOfPoint_1;
				latPoint1		= FParameters.LatitudeOfPoint_1;
				lonPoint2		= FParameters.LongitudeOfPoint_2;
				latPoint2		= FParameters.LatitudeOfPoint_2;
			}

			// In azimuth mode the point fields are not reassigned, so this test checks the
			// latitudes they last held; after the constructor's two-point run these are 80° and
			// 60°. The test rejects equal point latitudes, point 1 on the equator, and point 2 or
			// FLat0 within EPS10 of a pole.
			con = LorlaRel.RTL.__Global.Abs( latPoint1 );
			if ( LorlaRel.RTL.__Global.Abs( latPoint1 - latPoint2 ) <= LorlaRel.RTL.__Global.EPS10 ||
				  con <= LorlaRel.RTL.__Global.EPS10 ||
				  LorlaRel.RTL.__Global.Abs( con - LorlaRel.RTL.__Global.HALFPI ) <= LorlaRel.RTL.__Global.EPS10 ||
				  LorlaRel.RTL.__Global.Abs( LorlaRel.RTL.__Global.Abs( FLat0 ) - LorlaRel.RTL.__Global.HALFPI ) <= LorlaRel.RTL.__Global.EPS10 ||
				  LorlaRel.RTL.__Global.Abs( LorlaRel.RTL.__Global.Abs( latPoint2 ) - LorlaRel.RTL.__Global.HALFPI ) <= LorlaRel.RTL.__Global.EPS10 )
			{
				// With FIsValid false, Project3D_Ref returns 1.7e+308 for both coordinates.
				FError = 101;
				FIsValid = false;
				return;
			}

			// com is sqrt(1-e²), or 1 on a sphere.
			if( FEccentricitySq > 0 )
				com = LorlaRel.RTL.__Global.Sqrt(FOneEs);
			else
				com = 1.0f;

			// Sphere example with FLat0 = 45°: bConst = 1, arB = FK0, temp = 1/cos45° ≈ 1.4142, q
			// = 1 + 1.4142 = 2.4142, eConst = 2.4142·tan(22.5°) ≈ 1.0.
			if ( LorlaRel.RTL.__Global.Abs( FLat0 ) > LorlaRel.RTL.__Global.EPS7 ) {
				LorlaRel.RTL.__Global.SinCos( FLat0, ref D, ref cosphi );
				if ( FEccentricitySq != 0 ) {
					con = 1.0 - FEccentricitySq * D*D;
					bConst = cosphi*cosphi;
					bConst = LorlaRel.RTL.__Global.Sqrt( 1.0 + FEccentricitySq *bConst*bConst/FOneEs );
					arB = bConst*FK0*com/con;
					temp = bConst*com/(cosphi*LorlaRel.RTL.__Global.Sqrt(con));
				} else {
					bConst = 1;
					arB = FK0;
					temp = 1/cosphi;
				}
				q = temp*temp - 1.0;
				// Rounding can leave temp² just below 1. In that case q is clamped to 0 instead of
				// taking a negative root; otherwise the root takes the sign of FLat0.
				if (q <= 0)
					q = 0;
				else {
					q = LorlaRel.RTL.__Global.Sqrt( q );
					if ( FLat0 < 0 )
						q = -q;
				}
				q += temp;
				eConst = q;
				if ( FEccentricitySq != 0 )
					eConst *= LorlaRel.RTL.__Global.Power( tsfnz( FLat0, D, FEccentricity ), bConst );
				else
					eConst *= Math.Tan( 0.5 * (LorlaRel.RTL.__Global.HALFPI - FLat0) );
			}
			else {
				// Near the equator the constants are fixed: q, temp and eConst are all 1.
				bConst = 1 / com;
				arB = FK0;
				q = 1.0;
				temp = 1.0;
				eConst = 1.0;
			}
			if( useAzimuth ) {
				// Continuing the 45° example with a 60° azimuth: gamma0 = asin(0.8660/1.4142) ≈
				// 37.76°.
				gamma0 = LorlaRel.RTL.__Global.ArcSin( LorlaRel.RTL.__Global.Sin( alpha ) / temp );
				// The natural-origin longitude is placed west or east of the centre longitude by
				// the arc that the azimuth implies at this latitude.
				FLon0 = lonC - LorlaRel.RTL.__Global.ArcSin( 0.5 * (q - 1.0 / q) * Math.Tan( gamma0 ) ) / bConst;
			} else {
				double lamp, lam1;
				if ( FEccentricitySq != 0 ) {
					lamp = LorlaRel.RTL.__Global.Power( tsfnz( latPoint1, LorlaRel.RTL.__Global.Sin( latPoint1 ), FEccentricity ), bConst );
					lam1 = LorlaRel.RTL.__Global.Power( tsfnz( latPoint2, LorlaRel.RTL.__Global.Sin( latPoint2 ), FEccentricity ), bConst );
				} else {
					lamp = LorlaRel.RTL.__Global.Tan( 0.5 * (LorlaRel.RTL.__Global.HALFPI - latPoint1) );
					lam1 = LorlaRel.RTL.__Global.Tan( 0.5 * (LorlaRel.RTL.__Global.HALFPI - latPoint2) );
				}
				// lamp and lam1 are the powered isometric terms of the two points; D and com
				// become the ratios used to place FLon0.
				q = eConst/lamp;
				D = (lam1 - lamp)/(lam1 + lamp);
				com = eConst*eConst;
				com = (com - lam1*lamp)/(com + lam1*lamp);
				t = lonPoint1 - lonPoint2 ;
				// lonPoint2 is shifted by 2π so the points lie within π of each other. For
				// example, 180° and -170° give t = 350°, so lonPoint2 becomes 190°. With the
				// defaults of 180° and 0°, t equals π exactly and nothing changes.
				if ( t < -(LorlaRel.RTL.__Global.PI) )
					lonPoint2 -= LorlaRel.RTL.__Global.TWOPI ;
				else
				if ( t > (LorlaRel.RTL.__Global.PI) )
					lonPoint2 += LorlaRel.RTL.__Global.TWOPI ;
				FLon0 = p.adjustLongitude(0.5*(lonPoint1 + lonPoint2) - LorlaRel.RTL.__Global.ArcTan(com*LorlaRel.RTL.__Global.Tan(5.0*bConst*(lonPoint1 - lonPoint2))/D)/ bConst);
				gamma0 = LorlaRel.RTL.__Global.ArcTan( 2.0 * LorlaRel.RTL.__Global.Sin( bConst * p.adjustLongitude( lonPoint1 - FLon0 ) ) / ( q - 1.0 / q ) );
				// In this mode the azimuth is derived from gamma0, the inverse of the azimuth-mode
				// relation at 305.
				alpha = LorlaRel.RTL.__Global.ArcSin( temp * LorlaRel.RTL.__Global.Sin( gamma0 ) );
			}

			LorlaRel.RTL.__Global.SinCos( gamma0, ref sinGamma0, ref cosGamma0 );
			LorlaRel.RTL.__Global.SinCos( alpha, ref sinRot, ref cosRot );
			uOffset = LorlaRel.RTL.__Global.Abs( arB*LorlaRel.RTL.__Global.ArcTan( LorlaRel.RTL.__Global.Sqrt( temp*temp - 1 )/cosRot )/bConst );
			if ( FLat0 < 0 )
				uOffset = -uOffset;
			// An explicit XY-plane rotation replaces the azimuth in the final rotation; otherwise
			// the grid is rotated by alpha.
			if ( FParameters.XYPlaneRotation != alpha )
				LorlaRel.RTL.__Global.SinCos( FParameters.XYPlaneRotation, ref sinRot, ref cosRot );

			// The validity extent is centred on FLon0 and FLat0, spans 59.99° each way, and stays
			// within ±89.99° latitude.
			p.set_Validity(FLon0, LorlaRel.RTL.__Global.DegToRad(59.99), FLat0, LorlaRel.RTL.__Global.DegToRad(59.99), LorlaRel.RTL.__Global.DegToRad(-89.99), LorlaRel.RTL.__Global.DegToRad(89.99));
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
		public DRAROVEL_CSProjHotineObliqueMercatorTwoPoint( Int32 _epsg, String _wkt ) : base( _epsg, _wkt ) {
			FSubtype = DRAROVEL_CSProjType.CylindricalOblique;
			FParametersSet = 61710;
			FIsPureCylindrical = false;
			FIsRevertible = true;
			FIsEllipsoid = true;
			FIsSpheroid = true;
			FDescription = "";
			FParameters.LatitudeOfOrigin = LorlaRel.RTL.__Global.DegToRad( 45 );
			FParameters.LongitudeOfPoint_1 = LorlaRel.RTL.__Global.DegToRad( 180 );
			FParameters.LatitudeOfPoint_1 = LorlaRel.RTL.__Global.DegToRad( 80 );
			FParameters.LongitudeOfPoint_2 = LorlaRel.RTL.__Global.DegToRad( 0 );
			FParameters.LatitudeOfPoint_2 = LorlaRel.RTL.__Global.DegToRad( 60 );
			useAzimuth = false;

			datumChanged();
		}
		#endregion

		/// <inheritdoc/>
		public override DRAROVEL_CSProjAbstract CreateCopy()
		{
			var p = this;
			DRAROVEL_CSProjAbstract w = new DRAROVEL_CSProjHotineObliqueMercatorTwoPoint( p.EPSG, p.WKT );
			return w;
		}

		//=================Projection======================================

		/// <inheritdoc/>
		public override void Project3D_Ref( ref DRAROVEL_Point3D _coords )
		{
			var p = this;

			double k, c ;
			double di, D2, cosp, sinl2, D;
			double longitude = 0.0;
			double latitude = 0.0;

			// projectPre returns the angles in the order longitude, latitude, as used by the
			// formulas below.
			p.projectPre( _coords, ref longitude, ref latitude );
			if ( !FIsValid )
			{
				p.projectPost( ref _coords, 1.7e+308, 1.7e+308 );
				return;
			}

			sinl2 = LorlaRel.RTL.__Global.Sin( bConst * longitude );
			// At a pole the general formula cannot be evaluated: D is taken as ±sinGamma0 by
			// hemisphere, and di as a linear term in latitude.
			if ( LorlaRel.RTL.__Global.Abs( LorlaRel.RTL.__Global.Abs( latitude ) - LorlaRel.RTL.__Global.HALFPI ) <= LorlaRel.RTL.__Global.EPS7 ) {
				if ( latitude < 0 ) {
					D = -sinGamma0;
				} else {
					D = sinGamma0;
				}
				di = arB * latitude / bConst;
			} else {
				// k is eConst over the powered tsfnz term, or over tan((π/2-lat)/2) on a sphere.
				if ( FEccentricitySq != 0 )
					k = eConst / LorlaRel.RTL.__Global.Power( tsfnz( latitude, LorlaRel.RTL.__Global.Sin( latitude ), FEccentricity ), bConst );
				else
					k = eConst / LorlaRel.RTL.__Global.Tan( 0.5 * (LorlaRel.RTL.__Global.HALFPI - latitude) );
				c = .5 * (k - 1.0 / k);
				D = 2.0 * (c * sinGamma0 - sinl2 * cosGamma0) / (k + 1.0 / k);
				cosp = LorlaRel.RTL.__Global.Cos( bConst * longitude );
				// When cos(bConst·lon) is within 1e-10 of zero, the arctangent quotient would blow
				// up, so di falls back to a term linear in longitude.
				if ( LorlaRel.RTL.__Global.Abs( cosp ) >= 1e-10 ) {
					di = arB * LorlaRel.RTL.__Global.ArcTan( ( c * cosGamma0 + sinl2 * sinGamma0 ) / cosp ) / bConst;
					// The arctangent only covers half a turn, so for cosp < 0 the half-turn
					// π·arB/bConst is added to reach the correct branch.
					if ( cosp < 0 ) {
						di += LorlaRel.RTL.__Global.PI * arB / bConst;
					}
				} else {
					di = arB * bConst * longitude;
				}
			}

			// The logarithm below diverges when |D| reaches 1, so such points are reported as
			// error 100 with sentinel outputs.
			if ( LorlaRel.RTL.__Global.Abs( LorlaRel.RTL.__Global.Abs( D ) - 1 ) <= LorlaRel.RTL.__Global.EPS7 ) {
				FError = 100;
				p.projectPost( ref _coords, 1.7e+308, 1.7e+308 );
				return;

			} else {
				latitude = 0.5 * arB * LorlaRel.RTL.__Global.Ln( ( 1.0 - D ) / ( 1.0 + D ) ) / bConst;
			}

			// Moves the origin to the projection centre, then rotates the pair by the angle held
			// in sinRot/cosRot.
			di -= uOffset;
			D2 = latitude * cosRot + di * sinRot;
			di = di * cosRot - latitude * sinRot;
			latitude = D2;
			p.projectPost( ref _coords, latitude, di );
		}

		/// <inheritdoc/>
		public override void Unproject3D_Ref( ref DRAROVEL_Point3D _coords )
		{
			var p = this;

			double con, com, temp, cosphi, sinphi;
			double latitude = 0.0;
			double longitude = 0.0;

			p.unprojectPre( _coords, ref latitude, ref longitude );

			// Applies the transpose of the forward rotation, then adds back uOffset; this is the
			// reverse of the last steps of Project3D_Ref.
			temp = latitude * cosRot - longitude * sinRot;
			sinphi = longitude * cosRot + latitude * sinRot;
			sinphi += uOffset;
			// con and com rebuild the hyperbolic terms of the forward step from the rotated
			// coordinate.
			con = LorlaRel.RTL.__Global.Exp( -bConst * temp / arB );
			com = .5 * (con - 1.0 / con);
			cosphi = LorlaRel.RTL.__Global.Sin( bConst * sinphi / arB );
			temp = 2.0 * (cosphi*cosGamma0 + com*sinGamma0) / ( con + 1.0 / con );
			// When temp is within 1e-7 of ±1 the point is a pole. The result is 0 and ±π/2, with
			// the sign taken from temp.
			if ( LorlaRel.RTL.__Global.Abs( LorlaRel.RTL.__Global.Abs( temp ) - 1.0 ) < 1e-7 ) {
				latitude = 0;
				if ( temp < 0 )
					longitude = -LorlaRel.RTL.__Global.HALFPI;
				else
					longitude = LorlaRel.RTL.__Global.HALFPI;
			} else {
				// Recovers the powered isometric term from eConst. phi2z then inverts tsfnz after
				// the 1/bConst power is undone.
				longitude = eConst / LorlaRel.RTL.__Global.Sqrt( ( 1.0 + temp ) / ( 1.0 - temp ) );
				if ( FEccentricitySq != 0 ) {
					longitude = phi2z( LorlaRel.RTL.__Global.Power( longitude, 1.0 / bConst ), FEccentricity );
					// A phi2z result above 3.4e+38 is reported as error 100 with sentinel outputs.
					if( longitude > 3.4e+38 ) {
						FError = 100;
						p.unprojectPost( ref _coords, 1.7e+308, 1.7e+308 );
						return;
					}
				} else {
					longitude = LorlaRel.RTL.__Global.HALFPI - 2.0 * LorlaRel.RTL.__Global.ArcTan( longitude );
				}
				// The remaining angle comes from an ArcTan2 of the rotated sine and cosine terms,
				// scaled back by 1/bConst.
				latitude = -LorlaRel.RTL.__Global.ArcTan2( com*cosGamma0 - cosphi*sinGamma0,
							 LorlaRel.RTL.__Global.Cos( bConst * sinphi / arB ) )/ bConst;
			}
			p.unprojectPost( ref _coords, latitude, longitude );
		}

		#region Standard

		/// <inheritdoc/>
		public override DRAROVEL_CSProjAbstract.MetaClass GetMetaClass 		() {
			return DRAROVEL_CSProjHotineObliqueMercatorTwoPoint.MetaClass.Instance;
		}

		#endregion
	}
}
