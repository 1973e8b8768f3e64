/*
 * Both directions pick their formulas by testing FEccentricitySq against 0, and both depend on
 * esp, ml0 and en, which datumChanged derives from the ellipsoid, FLat0 and the scale factor. The
 * constructor sets the type flags and calls datumChanged; any change to ellipsoid or scale has to
 * pass through datumChanged again before projecting. On the ellipsoid, northing is measured with
 * mlfn from its value at FLat0, and the inverse starts from the latitude that invMlfn finds for
 * that distance. Input that fails gives 1.7e+308 for both coordinates, with FError set to 100 in
 * the sphere forward cases.
 */
namespace LorlaRel.RENNORIX {
    using System;
    using atl=LorlaRel.RTL;
    using or=avEuQsNX65nYF5N6Zc.gYLhPW0fJ2M3j1Vv8G;
    using ban=global::Internal.cc6;
    using kau=LorlaRel.RENNORIX;

    /// <summary>
    /// A transverse Mercator with two branches. The ellipsoid branch uses series expansions. The
    /// sphere branch, taken when FEccentricitySq is 0, uses closed formulas.
    /// </summary>
    public class DRAROVEL_CSProjTransverseMercatorOld :  kau.DRAROVEL_CSProjAbstract {
        /// <summary>
        /// On the ellipsoid, esp = FEccentricitySq / (1 - FEccentricitySq) and scales cos^2 of
        /// latitude into eta2.
        /// </summary>
        internal  double esp ;
        /// <summary>
        /// On the ellipsoid, ml0 is mlfn at FLat0, subtracted going forward and added going back,
        /// so northing is 0 at that latitude.
        /// </summary>
        internal  double ml0 ;
        /// <summary>
        /// Coefficients from enfn, passed to every mlfn and invMlfn call.
        /// </summary>
        internal  double [ /* dynamic */ ] en ;
        protected internal  override void datumChanged() {
            base.datumChanged ();
            // FK0 is read before the branch because the sphere values of esp and ml0 are taken
            // from it.
            this .FK0  =  FParameters .ScaleFactor ;
            en  =  enfn ( FEccentricitySq ) ;
            // A zero FEccentricitySq selects the sphere branch. There, esp and ml0 hold the scale and half
            // the scale rather than ellipsoid terms.
            if (  ! ( FEccentricitySq == 0.0 )  )  
            {
                ml0  =  mlfn ( FLat0 ,  atl.__Global.Sin( FLat0 ),  atl.__Global.Cos( FLat0 ) ,  en ) ;
                esp  =  FEccentricitySq / ( 1.0 - FEccentricitySq ) ;
            }
            else  
            {
                esp  =  FK0 ;
                ml0  =  0.5 * esp ;
            }
            // Validity is set around the central meridian, with latitude limits just inside plus
            // or minus pi/2.
            set_Validity ( FParameters .CentralMeridian ,  1.3960888686702642 ,  -3.141418120664594 ,  3.141418120664594 ,  0.0 ,  1.5706217938696970 ,  -1.5706217938696970 ,  1.5706217938696970 ) ;
        }

        public DRAROVEL_CSProjTransverseMercatorOld(  int _epsg,  string _wkt ) : base ( _epsg , _wkt ) {
            or.FACGm7FmnHB0Yv6ymi ();
            ban . VTki () ;
            FSubtype = DRAROVEL_CSProjType .CylindricalTransverse ;
            FParametersSet = 271 ;
            FIsPureCylindrical = false ;
            FIsRevertible = true ;
            FIsEllipsoid = true ;
            FIsSpheroid = true ;
            FDescription = "";
            // No parameter defaults are written first, so datumChanged uses the ScaleFactor and
            // FLat0 the base constructor leaves.
            datumChanged () ;
        }

        public override  DRAROVEL_CSProjAbstract CreateCopy(  ) {
            DRAROVEL_CSProjTransverseMercatorOld   ret ;
            ret  =  new DRAROVEL_CSProjTransverseMercatorOld ( this . EPSG , this . WKT ) ;
            return ret ;
        }

        public override  void Project3D_Ref( 
            ref DRAROVEL_Point3D _coords
        ) {
            double   al, als, eta2;
            double   cos_value = 0.0 ;
            double   sin_value = 0.0 ;
            double   sin_cos,   xp = 0.0,   yp = 0.0;
            double   x = 0.0 ;
            double   y = 0.0 ;
            projectPre ( _coords ,  ref x  ,  ref y ) ;
            if (  !FIsValid  )  
            {
                projectPost ( ref _coords ,  1.7e+308 ,  1.7e+308 ) ;
                return ;
            }
            if (  ! ( FEccentricitySq == 0.0 )  )  
            {
                // sin_cos first holds tan(latitude). Where cos is within 1E-10 of 0 it is set to 0
                // instead of dividing, and it is then squared to tan^2.
                atl.__Global.SinCos( y ,  ref sin_value  ,  ref cos_value );
                if ( atl.__Global.Abs( cos_value ) > 1E-10 )  
                    sin_cos  =  sin_value / cos_value ;
                else  
                    sin_cos  =  0.0 ;
                sin_cos  *=  sin_cos ;
                // al = cos(latitude) * longitude. als is its square, taken before al is divided by
                // sqrt(1 - FEccentricitySq * sin^2), so the series powers use the undivided value
                // and the leading factor uses the divided one.
                al  =  cos_value * x ;
                als  =  al * al ;
                al  /=  atl.__Global.Sqrt(1.0 - FEccentricitySq * sin_value * sin_value ) ;
                eta2  =  esp * cos_value * cos_value ;
                // xp is FK0 * al times a series in als with nested factors 1/6, 1/20 and 1/42. At
                // longitude 0, al is 0 and xp = 0.
                xp  =  FK0 * al * ( 1.0 + 0.16666666666666666 * als * ( 1.0 - sin_cos + eta2 + 0.05 * als * ( 5.0 + sin_cos * ( sin_cos - 18.0 ) + eta2 * ( 14.0 - 58.0 * sin_cos ) + 0.023809523809523808 * als * ( 61.0 + sin_cos * ( sin_cos * ( 179.0 - sin_cos ) - 479.0 ) ) ) ) );
                // yp adds a series term, with nested factors 1/12, 1/30 and 1/56, to the meridian
                // distance from FLat0. At longitude 0 it reduces to FK0 * (mlfn(latitude) - ml0),
                // which is 0 at FLat0.
                yp  =  FK0 * ( mlfn ( y ,  sin_value ,  cos_value ,  en ) - ml0 + sin_value * al * x * 0.5 * ( 1.0 + 0.08333333333333333 * als * ( 5.0 - sin_cos + eta2 * ( 9.0 + 4.0 * eta2 ) + 0.03333333333333333 * als * ( 61.0 + sin_cos * ( sin_cos - 58.0 ) + eta2 * ( 270.0 - 330.0 * sin_cos ) + 0.017857142857142856 * als * ( 1385.0 + sin_cos * ( sin_cos * ( 543.0 - sin_cos ) - 3111.0 ) ) ) ) ) );
            }
            else  
            {
                // Sphere: al = cos(latitude) * sin(longitude). At |al| = 1 the log below would
                // divide by zero, so values within 1E-10 of 1 set FError to 100.
                cos_value  =  atl.__Global.Cos( y );
                al  =  cos_value * atl.__Global.Sin( x );
                if ( atl.__Global.Abs ( atl.__Global.Abs( al ) - 1.0 ) <= 1E-10 )  
                {
                    FError = 100 ;
                    projectPost ( ref _coords ,  1.7e+308 ,  1.7e+308 ) ;
                    return ;
                }
                // Because ml0 = FK0 / 2 on the sphere, xp is FK0 times the inverse hyperbolic
                // tangent of al.
                xp  =  ml0 * atl.__Global.Ln( ( 1.0 + al ) / ( 1.0 - al ) );
                // yp is the cosine passed to ArcCos. Rounding can push it just past 1, so an
                // excess of up to 1E-10 is read as angle 0 and anything more is an error.
                yp  =  cos_value * atl.__Global.Cos( x ) / atl.__Global.Sqrt( 1.0 - al * al );
                al  =  atl.__Global.Abs( yp );
                if ( al >= 1.0 )  
                {
                    if ( al - 1.0 > 1E-10 )  
                    {
                        FError = 100 ;
                        projectPost ( ref _coords ,  1.7e+308 ,  1.7e+308 ) ;
                        return ;
                    }
                    else  
                        yp  =  0.0 ;
                }
                else  
                    yp  =  atl.__Global.ArcCos( yp );
                // ArcCos never returns a negative angle, so the latitude's sign is copied onto it
                // before it is made relative to FLat0 and scaled by esp, which equals FK0 here.
                if ( y < 0.0 )  
                    yp  =  - yp ;
                yp  =  esp * ( yp - FLat0 );
            }
            projectPost ( ref _coords ,  xp  ,  yp ) ;
        }

        public override  void Unproject3D_Ref( 
            ref DRAROVEL_Point3D _coords
        ) {
            double   r0, ro;
            double   sin_value = 0.0 ;
            double   cos_value = 0.0 ;
            double   sin_cos, sro, lambda, rn, xs, cosphi, con;
            double   xp = 0.0 ;
            double   yp = 0.0 ;
            unprojectPre ( _coords ,  ref xp  ,  ref yp ) ;
            if (  ! ( FEccentricitySq == 0.0 )  )  
            {
                // ml0 + yp / FK0 is the meridian distance from the equator, and invMlfn returns
                // the latitude that has that distance.
                rn  =  invMlfn ( ml0 + yp / FK0 ,  FEccentricitySq ,  en );
                // A result above 3.4e+38 is treated as failure, and both outputs become 1.7e+308.
                if ( rn > 3.4e+38 )  
                {
                    unprojectPost ( ref _coords ,  1.7e+308 ,  1.7e+308 ) ;
                    return ;
                }
                else  
                if ( atl.__Global.Abs( rn ) >= 1.5707963267948966 )  
                {
                    if ( yp < 0.0 )  
                        rn  =  - 1.5707963267948966 ;
                    else  
                        rn  =  1.5707963267948966 ;
                    lambda  =  0.0 ;
                }
                else  
                {
                    atl.__Global.SinCos( rn ,  ref sin_value  ,  ref cos_value );
                    // As in the forward direction, sin_cos is the tangent, or 0 where cos is
                    // within 1E-10 of 0.
                    if ( atl.__Global.Abs( cos_value ) > 1E-10 )  
                        sin_cos  =  sin_value / cos_value ;
                    else  
                        sin_cos  =  0.0 ;
                    // cosphi holds esp * cos^2, the same quantity as eta2 going forward. con
                    // starts as 1 - FEccentricitySq * sin^2, and xs is the easting scaled by
                    // sqrt(con) / FK0.
                    cosphi  =  esp * cos_value * cos_value ;
                    con  =  1 - FEccentricitySq * sin_value * sin_value ;
                    xs  =  xp * atl.__Global.Sqrt( con ) / FK0 ;
                    // con takes the tangent before sin_cos is squared, so con must be updated
                    // first.
                    con  *=  sin_cos ;
                    sin_cos  *=  sin_cos ;
                    sro  =  xs * xs ;
                    // rn is corrected by a series in sro = xs^2. At xp = 0, sro is 0 and rn stays
                    // at the latitude from invMlfn.
                    rn  -=  con * sro / ( 1.0 - FEccentricitySq ) * 0.5 * ( 1.0 - sro * 0.08333333333333333 * ( 5.0 + sin_cos * ( 3.0 - 9.0 * cosphi ) + cosphi * ( 1.0 - 4.0 * cosphi ) - sro * 0.03333333333333333 * ( 61.0 + sin_cos * ( 90.0 - 252.0 * cosphi + 45.0 * sin_cos ) + 46.0 * cosphi - sro * 0.017857142857142856 * ( 1385.0 + sin_cos * ( 3633.0 + sin_cos * ( 4095.0 + 1574.0 * sin_cos ) ) ) ) ) );
                    // Longitude is xs times a series in sro, divided by the cosine of the latitude
                    // from invMlfn, which was taken before the correction above.
                    lambda  =  xs * ( 1 - sro * 0.16666666666666666 * ( 1.0 + 2.0 * sin_cos + cosphi - sro * 0.05 * ( 5.0 + sin_cos * ( 28.0 + 24.0 * sin_cos + 8.0 * cosphi ) + 6.0 * cosphi - sro * 0.023809523809523808 * ( 61.0 + sin_cos * ( 662.0 + sin_cos * ( 1320.0 + 720.0 * sin_cos ) ) ) ) ) ) / cos_value ;
                }
            }
            else  
            {
                // With ro = exp(xp / esp), r0 = 0.5 * (ro - 1 / ro) is sinh(xp / esp). ro is then
                // reused for cos(FLat0 + yp / esp).
                ro  =  atl.__Global.Exp( xp / esp );
                r0  =  0.5 * ( ro - 1 / ro );
                ro  =  atl.__Global.Cos( FLat0 + yp / esp );
                rn  =  atl.__Global.ArcSin( atl.__Global.Sqrt( ( 1.0 - ro * ro ) / ( 1.0 + r0 * r0 ) ) );
                // ArcSin of a square root gives a non-negative latitude, which takes the sign of
                // yp.
                if ( yp < 0.0 )  
                    rn  =  - rn ;
                // ArcTan2 is skipped only when both r0 and ro are 0, and the longitude is then 0.
                if (  ! ( r0 == 0.0 ) || ! ( ro == 0.0 )  ) 
                    lambda  =  atl.__Global.ArcTan2 ( r0 ,  ro );
                else  
                    lambda  =  0.0 ;
            }
            unprojectPost ( ref _coords ,  lambda  ,  rn ) ;
        }

        public override  DRAROVEL_CSProjAbstract.MetaClass GetMetaClass(  ) {
            return DRAROVEL_CSProjTransverseMercatorOld.MetaClass .Instance ;
        }

        #region DRAROVEL_CSProjTransverseMercatorOld.MetaClass
        
        /// <summary>
        ///   MetaClass for DRAROVEL_CSProjTransverseMercatorOld.
        /// </summary>
        public class MetaClass: DRAROVEL_CSProjAbstract.MetaClass {
            /// <summary>
            ///   A default instance of the MetaClass.
            /// </summary>
            public static readonly DRAROVEL_CSProjTransverseMercatorOld.MetaClass Instance ;
            protected internal MetaClass() {
                or.FACGm7FmnHB0Yv6ymi ();
                ban . VTki () ;
            }
            static MetaClass() {
                or.FACGm7FmnHB0Yv6ymi ();
                ban . VTki () ;
                // Instance is built once by the static constructor.
                Instance = new LorlaRel.RENNORIX.DRAROVEL_CSProjTransverseMercatorOld.MetaClass() ;
            }
            public override System.Type ActualType()          { return typeof( LorlaRel.RENNORIX.DRAROVEL_CSProjTransverseMercatorOld ) ; }
            public override Object @new( int _epsg, string _wkt )               { return new LorlaRel.RENNORIX.DRAROVEL_CSProjTransverseMercatorOld(_epsg, _wkt) ; }
            
        }
        
        #endregion DRAROVEL_CSProjTransverseMercatorOld.MetaClass
    }
}
