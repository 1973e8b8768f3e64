/*
 * Maps longitude and latitude on a sphere to a scaled, rotated plane and back. datumChanged checks
 * the two scale factors and caches their reciprocals and halves, plus the sine and cosine of
 * FLat0. Project3D_Ref and Unproject3D_Ref read those cached fields. The forward path finds an
 * angle and an angular distance from the origin and turns them into two auxiliary angles, m and n,
 * with aasin; it then stretches m and n by the scales. The inverse runs the same steps backwards.
 * After any change to the scales, rotation or FLat0, datumChanged has to run before projecting.
 */
using System;

namespace LorlaRel.RENNORIX
{
	public class DRAROVEL_CSProjOblatedEqualArea : DRAROVEL_CSProjAbstract
	{
		internal double rotation ;
		internal double xScale ;
		internal double yScale ;
		internal double twoRecipX ;
		internal double twoRecipY ;
		internal double recipX ;
		internal double recipY ;
		internal double halfX ;
		internal double halfY ;
		internal double cosLat0 ;
		internal double sinLat0 ;
		protected internal override void datumChanged(  )  {
			DRAROVEL_CSProjOblatedEqualArea self = this ;
			base.datumChanged() ;
			xScale = FParameters.XScale ;
			yScale = FParameters.YScale ;
			rotation = FParameters.XYPlaneRotation ;
			// This test is the same as xScale <= 0 || yScale <= 0; a zero scale would make the
			// reciprocals below infinite. On failure it sets error 101, marks the projection
			// invalid and returns before any cached value changes, so Project3D_Ref then posts its
			// sentinel.
			if ( ! ( xScale <= 0d ) ? yScale <= 0d : true )  {
				FError = 101 ;
				FIsValid = false ;
				return  ;
			}
			// FLat0 is used as the latitude of origin for the azimuthal distance and direction.
			LorlaRel.RTL.__Global.SinCos( FLat0, ref sinLat0, ref cosLat0 ) ;
			// Reciprocals let the projection multiply instead of divide. With the default xScale
			// 1.33: recipX ≈ 0.752, twoRecipX ≈ 1.504 and halfX = 0.665.
			recipY = 1d / yScale ;
			recipX = 1d / xScale ;
			twoRecipY = 2d * recipY ;
			twoRecipX = 2d * recipX ;
			halfX = 0.5 * xScale ;
			halfY = 0.5 * yScale ;
			self.set_Validity( FParameters.CentralMeridian, 1.570621793869697, FParameters.LatitudeOfOrigin, 0.785223630472249, -1.570621793869697, 1.570621793869697 ) ;
		}
		/// <summary>
		/// Sets spheroid-only flags and the default parameters (centre -95°, origin latitude 48°,
		/// scales 1.33 and 2.27, rotation 13.95°). It then calls datumChanged so the cached fields
		/// match these defaults before first use.
		/// </summary>
		public DRAROVEL_CSProjOblatedEqualArea( int _epsg, string _wkt ) : base( _epsg, _wkt )  {
			
			FSubtype = DRAROVEL_CSProjType.Miscellaneous ;
			FParametersSet = 458767 ;
			FIsPureCylindrical = false ;
			FIsRevertible = true ;
			FIsEllipsoid = false ;
			FIsSpheroid = true ;
			FDescription = "" ;
			FParameters.CentralMeridian = LorlaRel.RTL.__Global.DegToRad( -95d ) ;
			FParameters.LatitudeOfOrigin = LorlaRel.RTL.__Global.DegToRad( 48d ) ;
			FParameters.XScale = 1.33 ;
			FParameters.YScale = 2.27 ;
			FParameters.XYPlaneRotation = LorlaRel.RTL.__Global.DegToRad( 13.95 ) ;
			datumChanged() ;
		}
		/// <summary>
		/// Builds a new instance from EPSG and WKT alone, so the copy goes through the constructor;
		/// no other field of this instance is assigned to it here.
		/// </summary>
		public override DRAROVEL_CSProjAbstract CreateCopy()  {
			DRAROVEL_CSProjOblatedEqualArea source = this ;
			DRAROVEL_CSProjAbstract copy = new DRAROVEL_CSProjOblatedEqualArea( source.EPSG, source.WKT ) ;
			return copy ;
		}
		public override void Project3D_Ref( ref DRAROVEL_Point3D _coords )  {
			DRAROVEL_CSProjOblatedEqualArea self = this ;
			double azimuth, m, n, dist, cosLat ;
			double sinLon = 0d ;
			double cosLon = 0d ;
			double halfSin ;
			double lon = 0d ;
			double lat = 0d ;
			self.projectPre( _coords, ref lon, ref lat ) ;
			// An invalid state, such as a non-positive scale, posts 1.7e+308 for both axes instead
			// of projecting.
			if ( ! FIsValid )  {
				self.projectPost( ref _coords, 1.7e+308, 1.7e+308 ) ;
				return  ;
			}
			double x ;
			double y = 0d ;
			x = 0d ;
			cosLat = LorlaRel.RTL.__Global.Cos( lat ) ;
			LorlaRel.RTL.__Global.SinCos( lon, ref sinLon, ref cosLon ) ;
			// The angle from the origin is shifted by the plane rotation here; the inverse
			// subtracts rotation again.
			azimuth = self.safeArcTan2( cosLat * LorlaRel.RTL.__Global.Sin( lon ), cosLat0 * sinLon - sinLat0 * cosLat * cosLon ) + rotation ;
			dist = self.safeArcCos( sinLat0 * sinLon + cosLat0 * cosLat * cosLon ) ;
			// A dist above 3.4e+38 counts as no result, and the point is posted as (0, 0) because
			// x and y still hold their initial zeros.
			if ( dist > 3.4e+38 )  {
				self.projectPost( ref _coords, x, y ) ;
				return  ;
			}
			// Sine of half the angular distance; the inverse undoes it with dist = 2 * aasin(0.5 *
			// hypot).
			halfSin = LorlaRel.RTL.__Global.Sin( 0.5 * dist ) ;
			// m comes from the sine component of the shifted angle. n also uses m and divides by
			// cos(m·twoRecipX), the same factor the inverse multiplies back when it forms yp.
			m = aasin( halfSin * LorlaRel.RTL.__Global.Sin( azimuth ) ) ;
			n = aasin( halfSin * LorlaRel.RTL.__Global.Cos( azimuth ) * LorlaRel.RTL.__Global.Cos( m ) / LorlaRel.RTL.__Global.Cos( m * twoRecipX ) ) ;
			// The stretch step is y = yScale·sin(2n/yScale). x follows the same pattern, corrected
			// by cos(n)/cos(2n/yScale), which the inverse's m step divides back out.
			y = yScale * LorlaRel.RTL.__Global.Sin( n * twoRecipY ) ;
			x = xScale * LorlaRel.RTL.__Global.Sin( m * twoRecipX ) * LorlaRel.RTL.__Global.Cos( n ) / LorlaRel.RTL.__Global.Cos( n * twoRecipY ) ;
			self.projectPost( ref _coords, x, y ) ;
		}
		public override void Unproject3D_Ref( ref DRAROVEL_Point3D _coords )  {
			DRAROVEL_CSProjOblatedEqualArea self = this ;
			double n, m, xp, yp, dist, azimuth ;
			double cosDist = 0d ;
			double sinDist = 0d ;
			double cosAz, lon, lat ;
			double x = 0d ;
			double y = 0d ;
			self.unprojectPre( _coords, ref x, ref y ) ;
			// n is recovered first, from y alone, because recovering m needs cos(n).
			// halfY·aasin(y·recipY) inverts y = yScale·sin(2n/yScale).
			n = halfY * aasin( y * recipY ) ;
			m = halfX * aasin( x * recipX * LorlaRel.RTL.__Global.Cos( n * twoRecipY ) / LorlaRel.RTL.__Global.Cos( n ) ) ;
			// xp and yp reverse the m and n steps and give a plane point whose direction is the
			// rotated angle and whose length encodes the distance.
			xp = 2d * LorlaRel.RTL.__Global.Sin( m ) ;
			yp = 2d * LorlaRel.RTL.__Global.Sin( n ) * LorlaRel.RTL.__Global.Cos( m * twoRecipX ) / LorlaRel.RTL.__Global.Cos( m ) ;
			azimuth = self.safeArcTan2( xp, yp ) - rotation ;
			cosAz = LorlaRel.RTL.__Global.Cos( azimuth ) ;
			dist = 2d * aasin( 0.5 * LorlaRel.RTL.__Global.Hypot( xp, yp ) ) ;
			LorlaRel.RTL.__Global.SinCos( dist, ref sinDist, ref cosDist ) ;
			// Latitude and longitude follow from the origin's sinLat0 and cosLat0, the distance
			// and the de-rotated angle.
			lat = aasin( sinLat0 * cosDist + cosLat0 * sinDist * cosAz ) ;
			lon = self.safeArcTan2( sinDist * LorlaRel.RTL.__Global.Sin( azimuth ), cosLat0 * cosDist - sinLat0 * sinDist * cosAz ) ;
			self.unprojectPost( ref _coords, lon, lat ) ;
		}
		public override LorlaRel.RENNORIX.DRAROVEL_CSProjAbstract.MetaClass GetMetaClass()  {
			return DRAROVEL_CSProjOblatedEqualArea.MetaClass.Instance ;
		}
		public  class MetaClass : DRAROVEL_CSProjAbstract.MetaClass
		{
			public readonly static DRAROVEL_CSProjOblatedEqualArea.MetaClass Instance ;
			protected internal MetaClass(  )  {
				
			}
			static MetaClass(  )  {
				
				Instance = new DRAROVEL_CSProjOblatedEqualArea.MetaClass() ;
			}
			public override Type ActualType(  )  {
				return typeof( DRAROVEL_CSProjOblatedEqualArea ) ;
			}
			public override Object @new( int _epsg, String _wkt )  {
				return new DRAROVEL_CSProjOblatedEqualArea( _epsg, _wkt ) ;
			}
		}
	}
}
