/*
 * Forward-only sphere projection; no inverse is defined here, matching FIsRevertible = false.
 * datumChanged caches the cosine of the first standard parallel. Project3D_Ref solves θ + sin θ =
 * π·sin(lat) with Newton steps, then combines θ/2 with the cached cosine for x and with lat·2/π
 * for y.
 */
using System;

namespace LorlaRel.RENNORIX
{
	public class DRAROVEL_CSProjWinkel_II : DRAROVEL_CSProjAbstract
	{
		internal double cosStandardParallel ;
		protected internal override void datumChanged(  )  {
			base.datumChanged() ;
			cosStandardParallel = LorlaRel.RTL.__Global.Cos( FParameters.StandardParallel_1 ) ;
		}
		public DRAROVEL_CSProjWinkel_II( int _epsg, string _wkt ) : base( _epsg, _wkt )  {
			
			FSubtype = DRAROVEL_CSProjType.Cylindrical ;
			FParametersSet = 31 ;
			FIsPureCylindrical = true ;
			FIsRevertible = false ;
			FIsEllipsoid = false ;
			FIsSpheroid = true ;
			FDescription = "" ;
			datumChanged() ;
		}
		public override DRAROVEL_CSProjAbstract CreateCopy()  {
			DRAROVEL_CSProjWinkel_II source = this ;
			DRAROVEL_CSProjAbstract copy = new DRAROVEL_CSProjWinkel_II( source.EPSG, source.WKT ) ;
			return copy ;
		}
		public override void Project3D_Ref( ref DRAROVEL_Point3D _coords )  {
			DRAROVEL_CSProjWinkel_II self = this ;
			double k, delta ;
			int iterations ;
			double lon = 0d ;
			double lat = 0d ;
			self.projectPre( _coords, ref lon, ref lat ) ;
			if ( ! FIsValid )  {
				self.projectPost( ref _coords, 1.7e+308, 1.7e+308 ) ;
				return  ;
			}
			double x ;
			// y temporarily keeps lat·2/π (0.63662… = 2/π) because lat is about to be reused as
			// the Newton variable.
			double y = lat * 0.6366197723675814 ;
			k = 3.141592653589793 * LorlaRel.RTL.__Global.Sin( lat ) ;
			// Newton iteration for θ + sin θ = k, starting at 1.8·lat, with at most ten steps and
			// a stop once a step is below 1e-7. For lat = 0, k = 0 and the first delta is 0, so
			// the loop stops at once with θ = 0.
			lat *= 1.8 ;
			iterations = 10 ;
			while ( iterations > 0 )  {
				iterations-- ;
				delta = ( lat + LorlaRel.RTL.__Global.Sin( lat ) - k ) / ( 1d + LorlaRel.RTL.__Global.Cos( lat ) ) ;
				lat -= delta ;
				if ( LorlaRel.RTL.__Global.Abs( delta ) < 1e-07 )  {
					break ;
				}
			}
			// iterations reaching 0 is treated as no convergence, and lat is set to ±90° by the
			// sign of θ. This also happens when the tenth step is the one that converges.
			// Otherwise θ/2 becomes the auxiliary latitude.
			if ( iterations == 0 )  {
				if ( lat < 0d )  {
					lat = -1.5707963267948966 ;
				}
				else  {
					lat = 1.5707963267948966 ;
				}
			}
			else  {
				lat *= 0.5 ;
			}
			// x averages the cosine of the auxiliary latitude with the cached standard-parallel
			// cosine; y is π/4·(sin(θ/2) + 2·lat/π). At lat 0 this gives x = 0.5·lon·(1 +
			// cosStandardParallel) and y = 0.
			x = 0.5 * lon * ( LorlaRel.RTL.__Global.Cos( lat ) + cosStandardParallel ) ;
			y = 0.7853981633974483 * ( LorlaRel.RTL.__Global.Sin( lat ) + y ) ;
			self.projectPost( ref _coords, x, y ) ;
		}
		public override LorlaRel.RENNORIX.DRAROVEL_CSProjAbstract.MetaClass GetMetaClass()  {
			return DRAROVEL_CSProjWinkel_II.MetaClass.Instance ;
		}
		public  class MetaClass : DRAROVEL_CSProjAbstract.MetaClass
		{
			public readonly static DRAROVEL_CSProjWinkel_II.MetaClass Instance ;
			protected internal MetaClass(  )  {
				
			}
			static MetaClass(  )  {
				
				Instance = new DRAROVEL_CSProjWinkel_II.MetaClass() ;
			}
			public override Type ActualType(  )  {
				return typeof( DRAROVEL_CSProjWinkel_II ) ;
			}
			public override Object @new( int _epsg, String _wkt )  {
				return new DRAROVEL_CSProjWinkel_II( _epsg, _wkt ) ;
			}
		}
	}
}
