using System;
using System.ComponentModel ;
using System.Runtime ;
using System.Data.SqlTypes ;
using System.Windows.Forms ;
using System.Windows.Forms.Design ;

namespace LorlaRel.RENNORIX {
	/// <summary>
	/// Class representing ellipsoid.
	/// </summary>
	public class DRAROVEL_CSEllipsoid : DRAROVEL_CSAbstract {
		internal double FSemiMajor ;
		internal double FSemiMinor ;
		internal double FFlattering ;
		internal double FInverseFlattering ;
		internal double FSemiMajorSq ;
		internal double FSemiMinorSq ;
		internal double FEcntrMajor ;
		internal double FEcntrMajorSqrt ;
		internal double FEcntrMinor ;
		internal double FEcntrMinorSqrt ;


		/// <summary>
		/// Create an instance of DRAROVEL_CSEllipsoid class.
		/// </summary>
		/// <param name="_epsg">
		/// EPSG coordinate system;
		/// </param>
		/// <param name="_wkt">
		/// corresponding WKT string, empty string if unavailable;
		/// </param>
		/// <param name="_semi_major">
		/// semi-major;
		/// </param>
		/// <param name="_inv_flattering">
		/// os the (1/flattering) value; if 0 then perfect sphere is assumed;
		/// </param>
		public DRAROVEL_CSEllipsoid( int        _epsg,
								 string     _wkt,
								 double     _semi_major,
								 double     _inv_flattering
							   )
							   : base( _epsg, _wkt ) {

			FSemiMajor = _semi_major;
			// When _epsg is 0 and the semi-major axis is 0 only the semi-major axis is stored.
			// Flattening and inverse flattening keep their default of 0, and all other derived
			// values are 0.
			if( ( _epsg == 0 ) && ( _semi_major == 0.0 ) ) {
				FSemiMinor = 0.0 ;
				FSemiMajorSq = 0.0 ;
				FSemiMinorSq = 0.0 ;
				FEcntrMajor = 0.0 ;
				FEcntrMajorSqrt = 0.0 ;
				FEcntrMinor = 0.0 ;
				FEcntrMinorSqrt = 0.0 ;
			} else {
				FInverseFlattering = _inv_flattering ;
				if( _inv_flattering != 0 )
					FFlattering = 1.0 / _inv_flattering;
				else
					FFlattering = 0.0;

				// Semi-minor b = a(1 - f). For example, a = 6378137 and 1/f = 298.257223563 give b
				// ≈ 6356752.314. An inverse flattening of 0 gives b = a, a sphere.
				FSemiMinor = FSemiMajor - FFlattering * FSemiMajor;

				FSemiMajorSq = LorlaRel.RTL.__Global.Sqr( SemiMajor ) ;
				FSemiMinorSq = LorlaRel.RTL.__Global.Sqr( SemiMinor ) ;

				// First eccentricity squared, (a² - b²)/a². It is ≈ 0.00669438 for the values
				// above and 0 for a sphere. Both conversions below depend on it.
				FEcntrMajor = ( FSemiMajorSq - FSemiMinorSq ) / FSemiMajorSq ;

				FEcntrMajorSqrt = LorlaRel.RTL.__Global.Sqrt( FEcntrMajor ) ;

				// The guard avoids dividing by zero when the semi-minor axis is 0. This happens
				// when the semi-major axis is 0 or the flattening is 1.
				if( FSemiMinorSq != 0.0 )
					FEcntrMinor = ( FSemiMajorSq - FSemiMinorSq ) / FSemiMinorSq ;
				else
					FEcntrMinor = 0.0 ;

				// Second eccentricity squared, (a² - b²)/b², is ≈ 0.00673950 for the values above.
				FEcntrMinorSqrt = LorlaRel.RTL.__Global.Sqrt( FEcntrMinor ) ;
			}
		}

		/// <summary>
		/// Assign source to self. If source is other type then
		/// AssignError exception is raised.
		/// </summary>
		/// <param name="_source">
		/// source object
		/// </param>
		public override void Assign(
								  object _source
								   ) {
			// The derived fields are copied as stored rather than recomputed, so the target
			// matches the source even for an instance built with _epsg 0.
			base.Assign( _source ) ;

			FSemiMajor = ( _source as DRAROVEL_CSEllipsoid ).FSemiMajor ;
			FSemiMinor = ( _source as DRAROVEL_CSEllipsoid ).FSemiMinor ;
			FFlattering = ( _source as DRAROVEL_CSEllipsoid ).FFlattering ;
			FInverseFlattering = ( _source as DRAROVEL_CSEllipsoid ).FInverseFlattering ;
			FSemiMajorSq = ( _source as DRAROVEL_CSEllipsoid ).FSemiMajorSq ;
			FSemiMinorSq = ( _source as DRAROVEL_CSEllipsoid ).FSemiMinorSq ;
			FEcntrMajor = ( _source as DRAROVEL_CSEllipsoid ).FEcntrMajor ;
			FEcntrMajorSqrt = ( _source as DRAROVEL_CSEllipsoid ).FEcntrMajorSqrt ;
			FEcntrMinor = ( _source as DRAROVEL_CSEllipsoid ).FEcntrMinor ;
			FEcntrMinorSqrt = ( _source as DRAROVEL_CSEllipsoid ).FEcntrMinorSqrt ;
		}

		/// <summary>
		/// Convert geocentric coordinates to geodetic form.
		/// </summary>
		/// <param name="_ptg">
		/// coordinates
		/// </param>
		public void ToGeodetic_Ref(
										   ref DRAROVEL_Point3D _ptg
										 ) {
			double a, b, c, d, e, f, g, h, i, j, k, l;
			bool polar;
			double Result;
			double Result2 = 0;

			polar = false;

			// Longitude comes from X and Y. On the polar axis it is undefined, so it is set to 0
			// and latitude is taken from the sign of Z.
			if( _ptg.X != 0.0 )
				Result = LorlaRel.RTL.__Global.ArcTan2( _ptg.Y, _ptg.X ) ;
			else if( _ptg.Y > 0.0 )
				Result = 1.5707963267948966;
			else if( _ptg.Y < 0.0 )
				Result = -1.5707963267948966;
			else
			{
				polar = true;
				Result = 0;
				if( _ptg.Z > 0.0 )
					Result2 = 1.5707963267948966;
				else if( _ptg.Z < 0.0 )
					Result2 = -1.5707963267948966;
				else
				{
					// At the exact centre the result is longitude 0, latitude pi/2 and height
					// -SemiMinor, and the rest of the computation is skipped.
					_ptg.X = Result ;
					_ptg.Y = 1.5707963267948966;
					_ptg.Z = -1.0 * SemiMinor;
					return;
				}
			}

			// a is the distance from the polar axis and b is its square.
			b = _ptg.X * _ptg.X + _ptg.Y* _ptg.Y;
			a =  LorlaRel.RTL.__Global.Sqrt(b);
			c = _ptg.Z * 1.0026 ;
			e = LorlaRel.RTL.__Global.Sqrt( c * c + b );
			g = c / e;
			h = a / e;
			// d and l correct Z and the axial distance using the second and first eccentricity.
			// Their ratio i/j gives the tangent of the latitude.
			d = _ptg.Z + SemiMinor * FEcntrMinor * ( g * g * g );
			l = a - SemiMajor * FEcntrMajor * ( h * h * h );
			f =  LorlaRel.RTL.__Global.Sqrt(d*d+l*l) ;

			i = d / f;
			j = l / f;
			k = SemiMajor / LorlaRel.RTL.__Global.Sqrt( 1.0 - FEcntrMajor * i*i ) ;

			// The height formula depends on j. For larger |j| height is measured from the axial
			// distance. Closer to the poles it is measured from Z divided by i, so that a small j
			// is never divided into.
			if( j >= 0.38268343236508980 )
				_ptg.Z = a / j - k;
			else if( j <= -0.38268343236508980 )
				_ptg.Z = ( a / ( -j ) ) - k;
			else
				_ptg.Z = ( _ptg.Z / i ) + ( k * ( FEcntrMajor - 1.0 ) );

			// In the polar case the latitude was already set from the sign of Z, and j is 0 here.
			if( !polar )
					_ptg.Y = LorlaRel.RTL.__Global.ArcTan( i / j );
			else
				_ptg.Y =  Result2 ;

			// Longitude is written last because X is read during the computation above.
			_ptg.X = Result;
		}

		/// <summary>
		/// Convert geocentric coordinates to geodetic form.
		/// </summary>
		/// <param name="_coords">
		/// coordinates
		/// </param>
		/// <returns>
		/// converted value
		/// </returns>
		public DRAROVEL_Point3D ToGeodetic(
									   DRAROVEL_Point3D _coords
									  ) {
			DRAROVEL_Point3D pt = _coords;
			this.ToGeodetic_Ref(ref pt); 
			DRAROVEL_Point3D result = pt;
			return result;
		}

		/// <summary>
		/// Convert geodetic coordinates to geocentric form.
		/// </summary>
		/// <param name="_ptg">
		/// coordinates
		/// </param>
		public void ToGeocentric_Ref(
										   ref DRAROVEL_Point3D _ptg
										 ) {
			double N,SinLat=0,CosLat=0,SinLng=0,CosLng=0,lambda;
				
			// Latitude is clamped to [-pi/2, pi/2]. Longitude below -pi is clamped, while
			// longitude above pi is wrapped by one full turn only.
			if (_ptg.Y<-(Math.PI/2))
				 _ptg.Y = (-Math.PI/2);
			else if (_ptg.Y> (Math.PI/2))
				_ptg.Y= (Math.PI/2);

			if (_ptg.X < -Math.PI)
				_ptg.X = -Math.PI ;

			if (_ptg.X > Math.PI)
				lambda = _ptg.X - (2*Math.PI);
			else 
				lambda = _ptg.X;

			LorlaRel.RTL.__Global.SinCos (_ptg.Y, ref SinLat, ref CosLat);
			// Prime vertical radius N = a / sqrt(1 - e² sin² lat). At the equator it equals the
			// semi-major axis.
			N = SemiMajor / LorlaRel.RTL.__Global.Sqrt (1.0 - EcntrMajor * (SinLat * SinLat));
			LorlaRel.RTL.__Global.SinCos (lambda, ref SinLng, ref CosLng);
				
			// Set coordinates
			_ptg.X = (N + _ptg.Z) * CosLat * CosLng;
			_ptg.Y = (N + _ptg.Z) * CosLat * SinLng;
			// Z uses N(1 - e²), which equals N·b²/a², so a point at height 0 on a pole lands at Z
			// = ±SemiMinor.
			_ptg.Z = (N * ((1.0) - EcntrMajor) + _ptg.Z) * SinLat;
		}

		/// <summary>
		/// Convert geodetic coordinates to geocentric form.
		/// </summary>
		/// <param name="_coords">
		/// coordinates
		/// </param>
		/// <returns>
		/// converted value
		/// </returns>
		public DRAROVEL_Point3D ToGeocentric(
										   DRAROVEL_Point3D _coords
										 ) {
			DRAROVEL_Point3D pt = _coords;
			this.ToGeocentric_Ref(ref pt); 
			DRAROVEL_Point3D result = pt;
			return result;
		}

		/// <summary>
		/// Calculate geodesic arc distance between two
		/// geodetic (not projected) points.
		/// </summary>
		/// <param name="_ptg_a">
		/// point A
		/// </param>
		/// <param name="_ptg_b">
		/// point B
		/// </param>
		/// <returns>
		/// distance in meters
		/// </returns>
		public double Distance(
										   DRAROVEL_Point _ptg_a,
										   DRAROVEL_Point _ptg_b
										 ) {
			double phi0;
			double a, c, d, e, h, i, j, k, k1, k2;
			double cos_phi0;
			double lon_a, lon_b;
			double lat_a, lat_b;
			double WGS84_e2;
			double Result, delta;
            double tmp;

			// The ratio b²/a² equals 1 - e². It is ≈ 0.99330562 for the values above and scales
			// the tangent of each latitude below.
			WGS84_e2 = FSemiMinorSq / FSemiMajorSq;

			lat_a = LorlaRel.RTL.__Global.ArcTan (WGS84_e2 * LorlaRel.RTL.__Global.Tan (_ptg_a.Y));
			lat_b = LorlaRel.RTL.__Global.ArcTan (WGS84_e2 * LorlaRel.RTL.__Global.Tan (_ptg_b.Y));
			lon_a = _ptg_a.X;
			lon_b = _ptg_b.X;

			c = LorlaRel.RTL.__Global.Sin (lat_a) * LorlaRel.RTL.__Global.Sin (lat_b);
			d = LorlaRel.RTL.__Global.Cos (lat_a) * LorlaRel.RTL.__Global.Cos (lat_b) * LorlaRel.RTL.__Global.Cos (lon_b - lon_a);
			cos_phi0 = c + d;
			// Rounding can push the cosine slightly outside [-1, 1], and ArcCos would then fail.
			// Clamping keeps phi0 in [0, pi].
			if (cos_phi0 > 1)
				cos_phi0 = 1;
			else if (cos_phi0 < -1)
				cos_phi0 = -1;

			phi0 = LorlaRel.RTL.__Global.ArcCos (cos_phi0);

			// Only the latitudes are swapped so that lat_a is the lower one. The longitudes were
			// already used for phi0 and are not needed in this order.
			if (lat_a > lat_b)
				{
				tmp = lat_b;
				lat_b = lat_a;
				lat_a = tmp;
				}

			j = LorlaRel.RTL.__Global.Sin (lat_a) * LorlaRel.RTL.__Global.Sin (phi0);
			k = LorlaRel.RTL.__Global.Sin (lat_b) - LorlaRel.RTL.__Global.Sin (lat_a) * LorlaRel.RTL.__Global.Cos (phi0);
			// Values below 1e-10, including every negative value, are treated as 0.
			if (k < 0.0000000001)
				k = 0;

			h = LorlaRel.RTL.__Global.ArcTan2 (j, k);
			i = h + phi0;

			// When i is near zero the arc formula cannot be used. The result is then a planar
			// distance in radians over longitude and the input latitudes, scaled by the semi-major
			// axis.
			if (LorlaRel.RTL.__Global.Abs (i) < 0.0000000001)
				{ // trap for 180 deg case
				// delta is the longitude difference rounded to a whole multiple of pi. It is
				// removed from the larger longitude when the difference already lies within 1e-8
				// of that multiple.
				delta = LorlaRel.RTL.__Global.Abs(LorlaRel.RTL.__Global.RoundS((lon_a - lon_b) / Math.PI) * Math.PI);

				if (LorlaRel.RTL.__Global.Abs (lon_a - lon_b) - delta < 0.00000001)
					if ((lon_a) > (lon_b))
						lon_a = lon_a - delta;
					else
						lon_b = lon_b - delta;

				Result = LorlaRel.RTL.__Global.Sqrt (LorlaRel.RTL.__Global.Sqr (lon_a - lon_b) + LorlaRel.RTL.__Global.Sqr (_ptg_a.Y - _ptg_b.Y));
				Result = Result * FSemiMajor;
				}
			else
				{
				// Otherwise the distance is the difference of two series terms, at h and at i = h
				// + phi0, each scaled by the semi-major axis. For a sphere e is 0 and the result
				// reduces to a·phi0.
				a = LorlaRel.RTL.__Global.Sin (lat_b) / LorlaRel.RTL.__Global.Sin (i);

				e = (1 - WGS84_e2) * a * a;
				k1 = FSemiMajor * (h - e * h / 4.0 + e * LorlaRel.RTL.__Global.Sin (2 * h) / 8.0);
				k2 = FSemiMajor * (i - e * i / 4.0 + e * LorlaRel.RTL.__Global.Sin (2 * i) / 8.0);

				Result = k2 - k1;
				}

			return Result;
		}

		///<value>Semi-major axis</value>
		public double SemiMajor {
			get{
				return FSemiMajor ;
			}
		}

		///<value>Semi-minor axis</value>
		public double SemiMinor {
			get{
				return FSemiMinor ;
			}
		}

		///<value>Flattering value</value>
		public double Flattering {
			get{
				return FFlattering ;
			}
		}

		///<value>Inverse of flattering</value>
		public double InverseFlattering {
			get{
				return FInverseFlattering ;
			}
		}

		///<value>The semi-major axis squared</value>
		public double SemiMajorSq {
			get{
				return FSemiMajorSq ;
			}
		}

		///<value>The semi-minor axis squared</value>
		public double SemiMinorSq {
			get{
				return FSemiMinorSq ;
			}
		}

		///<value>The eccentricity of the ellipsoid</value>
		public double EcntrMajor {
			get{
				return FEcntrMajor ;
			}
		}

		///<value>The eccentricity of the ellipsoid as the square root</value>
		public double EcntrMajorSqrt {
			get{
				return FEcntrMajorSqrt ;
			}
		}

		///<value>Second eccentricity or differential flattering</value>
		public double EcntrMinor {
			get{
				return FEcntrMinor ;
			}
		}

		///<value>Second eccentricity or differential flattering
		///as the square root</value>
		public double EcntrMinorSqrt {
			get{
				return FEcntrMinorSqrt ;
			}
		}
	} // DRAROVEL_CSEllipsoid

	/// <summary>
	/// Class representing area.
	/// </summary>
	public class DRAROVEL_CSArea : DRAROVEL_CSAbstract {

		internal string       FDescription ;
		internal DRAROVEL_Extent  FBounds;

		/// <summary>
		/// Description.
		/// </summary>
		protected internal override string fget_Description()
		{
			string Result = FDescription;
			return Result;
		}

		///<value>Area extent</value>
		///<remarks>
		///Projected for a projected coordinate system. Geodetic for geodetic coordinate system.
		///</remarks>
		public DRAROVEL_Extent Bounds {
			get {
				return FBounds ;
			}
		}

		/// <summary>
		/// Create an instance of DRAROVEL_CSArea class.
		/// </summary>
		public DRAROVEL_CSArea() : base() {
		}

		/// <summary>
		/// Create an instance of DRAROVEL_CSArea class.
		/// </summary>
		/// <param name="_epsg">
		/// EPSG coordinate system;
		/// </param>
		/// <param name="_wkt">
		/// corresponding WKT string, empty string if unavailable;
		/// </param>
		public DRAROVEL_CSArea(  int    _epsg,
							 string _wkt
							) : base( _epsg, _wkt ) {
		}
	} // DRAROVEL_CSArea

}
