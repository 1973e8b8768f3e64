/*
 * Two-point variant of the oblique cylindrical projection. It reuses all of its base's projection
 * math and only switches datumChanged to take the pole from two points.
 */
using System;

namespace LorlaRel.RENNORIX
{
	public class DRAROVEL_CSProjObliqueCylindricalEqualAreaTwoPoint : DRAROVEL_CSProjObliqueCylindricalEqualAreaAzimuth
	{
		/// <summary>
		/// The base constructor runs first in azimuth mode. This constructor then sets the points
		/// and definitionMode 1 and calls datumChanged again to recompute the pole. With the
		/// defaults (60°, 60°) and (0°, 0°), the pole longitude is atan2(−sin 60°, 0) = −90°, so
		/// FLon0 = 0. The pole latitude is atan(0.866/1.732) ≈ 26.6°.
		/// </summary>
		public DRAROVEL_CSProjObliqueCylindricalEqualAreaTwoPoint( int _epsg, string _wkt ) : base( _epsg, _wkt )  {
			
			FSubtype = DRAROVEL_CSProjType.CylindricalOblique ;
			FParametersSet = 61452 ;
			FIsPureCylindrical = false ;
			FIsRevertible = true ;
			FIsEllipsoid = false ;
			FIsSpheroid = true ;
			FDescription = "" ;
			FParameters.LongitudeOfPoint_1 = LorlaRel.RTL.__Global.DegToRad( 60d ) ;
			FParameters.LatitudeOfPoint_1 = LorlaRel.RTL.__Global.DegToRad( 60d ) ;
			FParameters.LongitudeOfPoint_2 = LorlaRel.RTL.__Global.DegToRad( 0d ) ;
			FParameters.LatitudeOfPoint_2 = LorlaRel.RTL.__Global.DegToRad( 0d ) ;
			definitionMode = 1 ;
			datumChanged() ;
		}
		public override DRAROVEL_CSProjAbstract CreateCopy()  {
			DRAROVEL_CSProjObliqueCylindricalEqualAreaTwoPoint source = this ;
			DRAROVEL_CSProjAbstract copy = new DRAROVEL_CSProjObliqueCylindricalEqualAreaTwoPoint( source.EPSG, source.WKT ) ;
			return copy ;
		}
		public override LorlaRel.RENNORIX.DRAROVEL_CSProjAbstract.MetaClass GetMetaClass()  {
			return DRAROVEL_CSProjObliqueCylindricalEqualAreaTwoPoint.MetaClass.Instance ;
		}
		public new class MetaClass : DRAROVEL_CSProjObliqueCylindricalEqualAreaAzimuth.MetaClass
		{
			public readonly static DRAROVEL_CSProjObliqueCylindricalEqualAreaTwoPoint.MetaClass Instance ;
			protected internal MetaClass(  )  {
				
			}
			static MetaClass(  )  {
				
				Instance = new DRAROVEL_CSProjObliqueCylindricalEqualAreaTwoPoint.MetaClass() ;
			}
			public override Type ActualType(  )  {
				return typeof( DRAROVEL_CSProjObliqueCylindricalEqualAreaTwoPoint ) ;
			}
			public override Object @new( int _epsg, String _wkt )  {
				return new DRAROVEL_CSProjObliqueCylindricalEqualAreaTwoPoint( _epsg, _wkt ) ;
			}
		}
	}
}
