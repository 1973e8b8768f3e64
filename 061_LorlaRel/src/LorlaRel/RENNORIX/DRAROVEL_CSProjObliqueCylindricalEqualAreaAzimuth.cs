/*
 * Maps sphere coordinates onto a cylinder tilted toward a computed pole. datumChanged finds that
 * pole from a centre longitude and azimuth when definitionMode is 0, and from two points in any
 * other mode. It then stores the pole's sine and cosine and sets FLon0. Project3D_Ref and
 * Unproject3D_Ref rotate coordinates with those cached values and scale by FK0. definitionMode
 * must hold its final value before datumChanged runs, so constructors assign it just before
 * calling datumChanged.
 */
using System;

namespace LorlaRel.RENNORIX
{
	public class DRAROVEL_CSProjObliqueCylindricalEqualAreaAzimuth : DRAROVEL_CSProjAbstract
	{
		/// <summary>
		/// The sinPole fields first hold the pole latitude and longitude as angles. The end of
		/// datumChanged turns them into sines in place; only after that do their names match their
		/// contents.
		/// </summary>
		internal double sinPoleLat ;
		internal double cosPoleLat ;
		internal double sinPoleLon ;
		internal double cosPoleLon ;
		internal int definitionMode ;
		protected internal override void datumChanged(  )  {
			DRAROVEL_CSProjObliqueCylindricalEqualAreaAzimuth self = this ;
			base.datumChanged() ;
			if ( definitionMode == 0 )  {
				double centerLon ;
				double azimuth = FParameters.Azimuth ;
				centerLon = FParameters.LongitudeOfCenter ;
				// In azimuth mode the two negations cancel, so the pole longitude is atan(cos az /
				// sin az) + centerLon. The default az = 90° gives sin az = 1, so the pole
				// longitude is centerLon and the pole latitude is asin(1) = 90°. When sin az is
				// near 0 (az near 0° or 180°) the ratio would blow up, so the else branch puts the
				// pole on the equator at centerLon.
				if ( LorlaRel.RTL.__Global.Abs( LorlaRel.RTL.__Global.Sin( azimuth ) ) > 1e-07 )  {
					sinPoleLon = LorlaRel.RTL.__Global.ArcTan( -LorlaRel.RTL.__Global.Cos( azimuth ) / -LorlaRel.RTL.__Global.Sin( azimuth ) ) + centerLon ;
					sinPoleLat = LorlaRel.RTL.__Global.ArcSin( LorlaRel.RTL.__Global.Sin( azimuth ) ) ;
				}
				else  {
					sinPoleLon = centerLon ;
					sinPoleLat = 0d ;
				}
			}
			else  {
				double lat1, lat2 ;
				double lon1 = FParameters.LongitudeOfPoint_1 ;
				lat1 = FParameters.LatitudeOfPoint_1 ;
				double lon2 = FParameters.LongitudeOfPoint_2 ;
				lat2 = FParameters.LatitudeOfPoint_2 ;
				// In two-point mode, atan2 of these combinations of both points gives the pole
				// longitude. The pole latitude follows from lat1 and that longitude's offset from
				// lon1.
				sinPoleLon = LorlaRel.RTL.__Global.ArcTan2( LorlaRel.RTL.__Global.Cos( lat1 ) * LorlaRel.RTL.__Global.Sin( lat2 ) * LorlaRel.RTL.__Global.Cos( lon1 ) - LorlaRel.RTL.__Global.Sin( lat1 ) * LorlaRel.RTL.__Global.Cos( lat2 ) * LorlaRel.RTL.__Global.Cos( lon2 ), LorlaRel.RTL.__Global.Sin( lat1 ) * LorlaRel.RTL.__Global.Cos( lat2 ) * LorlaRel.RTL.__Global.Sin( lon2 ) - LorlaRel.RTL.__Global.Cos( lat1 ) * LorlaRel.RTL.__Global.Sin( lat2 ) * LorlaRel.RTL.__Global.Sin( lon1 ) ) ;
				sinPoleLat = LorlaRel.RTL.__Global.ArcTan( -LorlaRel.RTL.__Global.Cos( sinPoleLon - lon1 ) / LorlaRel.RTL.__Global.Tan( lat1 ) ) ;
			}
			// FLon0 must be read here, while sinPoleLon still holds the angle, because the SinCos
			// calls below overwrite it. SinCos takes the angle by value, so the same field can
			// serve as input and as sine output.
			FLon0 = sinPoleLon + 1.5707963267948966 ;
			LorlaRel.RTL.__Global.SinCos( sinPoleLat, ref sinPoleLat, ref cosPoleLat ) ;
			LorlaRel.RTL.__Global.SinCos( sinPoleLon, ref sinPoleLon, ref cosPoleLon ) ;
			self.set_Validity( FLon0, 1.570621793869697, 0d, 1.570621793869697 ) ;
		}
		public DRAROVEL_CSProjObliqueCylindricalEqualAreaAzimuth( int _epsg, string _wkt ) : base( _epsg, _wkt )  {
			
			FSubtype = DRAROVEL_CSProjType.CylindricalOblique ;
			FParametersSet = 2574 ;
			FIsPureCylindrical = false ;
			FIsRevertible = true ;
			FIsEllipsoid = false ;
			FIsSpheroid = true ;
			FDescription = "" ;
			FParameters.Azimuth = LorlaRel.RTL.__Global.DegToRad( 90d ) ;
			definitionMode = 0 ;
			datumChanged() ;
		}
		public override DRAROVEL_CSProjAbstract CreateCopy()  {
			DRAROVEL_CSProjObliqueCylindricalEqualAreaAzimuth source = this ;
			DRAROVEL_CSProjAbstract copy = new DRAROVEL_CSProjObliqueCylindricalEqualAreaAzimuth( source.EPSG, source.WKT ) ;
			return copy ;
		}
		public override void Project3D_Ref( ref DRAROVEL_Point3D _coords )  {
			DRAROVEL_CSProjObliqueCylindricalEqualAreaAzimuth self = this ;
			double cosLon = 0d ;
			double lon = 0d ;
			double lat = 0d ;
			double x ;
			double temp = 0d ;
			self.projectPre( _coords, ref lon, ref lat ) ;
			if ( ! FIsValid )  {
				self.projectPost( ref _coords, 1.7e+308, 1.7e+308 ) ;
				return  ;
			}
			// temp holds sin(lon), which both axes use, and is later reused for y.
			LorlaRel.RTL.__Global.SinCos( lon, ref temp, ref cosLon ) ;
			x = LorlaRel.RTL.__Global.ArcTan( ( LorlaRel.RTL.__Global.Tan( lat ) * cosPoleLat + sinPoleLat * temp ) / cosLon ) ;
			// ArcTan covers only -90° to 90°. Adding π when cosLon < 0 places points on the far
			// side onto the other half of the x range. Example: lon = 180°, lat = 0 and pole
			// latitude 90° give a ratio of 0 and ArcTan 0; adding π makes x = π before the FK0
			// step.
			if ( cosLon < 0d )  {
				x += 3.141592653589793 ;
			}
			// Both axes use FK0; x is divided and y multiplied, the usual equal-area balance for
			// a cylindrical projection.
			x /= FK0 ;
			temp = FK0 * ( sinPoleLat * LorlaRel.RTL.__Global.Sin( lat ) - cosPoleLat * LorlaRel.RTL.__Global.Cos( lat ) * temp ) ;
			self.projectPost( ref _coords, x, temp ) ;
		}
		public override void Unproject3D_Ref( ref DRAROVEL_Point3D _coords )  {
			DRAROVEL_CSProjObliqueCylindricalEqualAreaAzimuth self = this ;
			double cosT, sinX, lon, lat ;
			double x = 0d ;
			double y = 0d ;
			self.unprojectPre( _coords, ref x, ref y ) ;
			// After the FK0 step, cosT = sqrt(1 − y²) is real only for |y| ≤ 1. lat and lon then
			// come from rotating back about the cached pole.
			y *= FK0 ;
			x /= FK0 ;
			cosT = LorlaRel.RTL.__Global.Sqrt( 1d - y * y ) ;
			sinX = LorlaRel.RTL.__Global.Sin( x ) ;
			lat = LorlaRel.RTL.__Global.ArcSin( y * sinPoleLat + cosT * cosPoleLat * sinX ) ;
			lon = LorlaRel.RTL.__Global.ArcTan2( cosT * sinPoleLat * sinX - y * cosPoleLat, cosT * LorlaRel.RTL.__Global.Cos( x ) ) ;
			self.unprojectPost( ref _coords, lon, lat ) ;
		}
		public override LorlaRel.RENNORIX.DRAROVEL_CSProjAbstract.MetaClass GetMetaClass()  {
			return DRAROVEL_CSProjObliqueCylindricalEqualAreaAzimuth.MetaClass.Instance ;
		}
		public  class MetaClass : DRAROVEL_CSProjAbstract.MetaClass
		{
			public readonly static DRAROVEL_CSProjObliqueCylindricalEqualAreaAzimuth.MetaClass Instance ;
			protected internal MetaClass(  )  {
				
			}
			static MetaClass(  )  {
				
				Instance = new DRAROVEL_CSProjObliqueCylindricalEqualAreaAzimuth.MetaClass() ;
			}
			public override Type ActualType(  )  {
				return typeof( DRAROVEL_CSProjObliqueCylindricalEqualAreaAzimuth ) ;
			}
			public override Object @new( int _epsg, String _wkt )  {
				return new DRAROVEL_CSProjObliqueCylindricalEqualAreaAzimuth( _epsg, _wkt ) ;
			}
		}
	}
}
