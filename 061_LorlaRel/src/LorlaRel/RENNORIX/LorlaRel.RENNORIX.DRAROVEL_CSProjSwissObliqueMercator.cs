/*
 * Projects ellipsoidal longitude and latitude in two stages. The first is a conformal step to a
 * sphere, which gives latitude from constC and constK and scales longitude by constC. The second
 * rotates that sphere and applies a Mercator on it. datumChanged derives six constants from the
 * centre, scale and eccentricity, and both directions read them, so it must run before either. The
 * constructor sets default parameters and calls it. The inverse runs the stages backwards and then
 * iterates to recover the ellipsoidal latitude.
 */
namespace LorlaRel.RENNORIX {
    using System;
    using atl=LorlaRel.RTL;
    using or=avEuQsNX65nYF5N6Zc.gYLhPW0fJ2M3j1Vv8G;
    using ban=global::Internal.cc6;
    using kau=LorlaRel.RENNORIX;

    public class DRAROVEL_CSProjSwissObliqueMercator :  kau.DRAROVEL_CSProjAbstract {
        /// <summary>
        /// These six fields are written only by datumChanged and read by both directions. constK is
        /// the offset that sends FLat0 to phip0 on the sphere. halfE weights the eccentricity log
        /// term. kR multiplies the Mercator result. sinP0 is passed to aasin to give phip0, and
        /// cosP0 is the cosine of phip0.
        /// </summary>
        internal  double constK ;
        internal  double constC ;
        internal  double halfE ;
        internal  double kR ;
        internal  double cosP0 ;
        internal  double sinP0 ;
        protected internal  override void datumChanged() {
            base.datumChanged ();
            // Centre and scale are copied from FParameters on every update, so changing the
            // parameters only takes effect through this method.
            this .FLon0  =  FParameters .LongitudeOfCenter ;
            this .FLat0  =  FParameters .LatitudeOfCenter ;
            this .FK0  =  FParameters .ScaleFactor ;
            halfE  =  0.5 * FEccentricity ;
            double   temp = atl.__Global.Cos( this .FLat0 );
            temp *= temp ;
            // constC = sqrt(1 + FEccentricitySq * cos^4(FLat0) * FRecipOneEs). With zero
            // eccentricity it is 1 and longitude is not scaled.
            constC  =  atl.__Global.Sqrt( 1.0 + FEccentricitySq * temp * temp * FRecipOneEs ) ;
            double    phip0;
            double   sp = atl.__Global.Sin( this .FLat0 );
            sinP0  =  sp / constC ;
            phip0  =  aasin ( sinP0 ) ;
            cosP0  =  atl.__Global.Cos( phip0 );
            sp *= FEccentricity ;
            // constK is chosen so that the forward formula maps sy = FLat0 to x = phip0. There the
            // exponent reduces to ln tan(pi/4 + phip0/2), and 2 * ArcTan of its exponential minus
            // pi/2 returns phip0.
            constK  =  atl.__Global.Ln( atl.__Global.Tan( 0.7853981633974483 + 0.5 * phip0 ) ) - constC * ( atl.__Global.Ln( atl.__Global.Tan( 0.7853981633974483 + 0.5 * this .FLat0 ) ) - halfE * atl.__Global.Ln( ( 1.0 + sp ) / ( 1.0 - sp ) ) ) ;
            // sp was scaled by FEccentricity two lines above, so 1 - sp*sp uses that scaled sine here.
            kR  =  this .FK0 * atl.__Global.Sqrt( FOneEs ) / ( 1.0 - sp * sp ) ;
            // Validity is centred on the centre longitude and latitude with equal half-widths, and
            // latitude is kept just inside plus or minus pi/2.
            set_Validity ( FParameters .LongitudeOfCenter ,  0.7852236304722490 ,  FParameters .LatitudeOfCenter ,  0.7852236304722490 ,  -1.5706217938696970 ,  1.5706217938696970 ) ;
        }

        public DRAROVEL_CSProjSwissObliqueMercator(  int _epsg,  string _wkt ) : base ( _epsg , _wkt ) {
            or.FACGm7FmnHB0Yv6ymi ();
            ban . VTki () ;
            FSubtype = DRAROVEL_CSProjType .CylindricalOblique ;
            FParametersSet = 1804 ;
            FIsPureCylindrical = false ;
            FIsRevertible = true ;
            FIsEllipsoid = true ;
            FIsSpheroid = false ;
            FDescription = "";
            // Defaults are written before datumChanged so the derived constants exist as soon as
            // the object is built: centre 7.4395375 and 46.952191667 degrees, false easting
            // 600000, false northing 200000, scale 1.
            FParameters .LongitudeOfCenter  =  atl.__Global.DegToRad( 7.4395375 ) ;
            FParameters .LatitudeOfCenter  =  atl.__Global.DegToRad( 46.952191667 ) ;
            FParameters .FalseEasting  =  600000.0 ;
            FParameters .FalseNorthing  =  200000.0 ;
            FParameters .ScaleFactor  =  1.0 ;
            datumChanged () ;
        }

        public override  DRAROVEL_CSProjAbstract CreateCopy(  ) {
            DRAROVEL_CSProjSwissObliqueMercator   ret ;
            ret  =  new DRAROVEL_CSProjSwissObliqueMercator ( this . EPSG , this . WKT ) ;
            return ret ;
        }

        public override  void Project3D_Ref( 
            ref DRAROVEL_Point3D _coords
        ) {
            double   x, y, z, sz;
            double   sx = 0.0 ;
            double   sy = 0.0 ;
            double   xp = 0.0 ;
            double   yp = 0.0 ;
            projectPre ( _coords ,  ref sx  ,  ref sy ) ;
            if (  !FIsValid  )  
            {
                projectPost ( ref _coords ,  1.7e+308 ,  1.7e+308 ) ;
                return ;
            }
            // sz first holds the eccentricity times sin(latitude) for the ellipsoid term, and is
            // reused below for cos(x).
            sz  =  FEccentricity * atl.__Global.Sin( sy );
            // x is the latitude on the sphere. At sy = FLat0 it equals phip0, by the choice of
            // constK.
            x  =  2.0 * atl.__Global.ArcTan(atl.__Global.Exp( constC * ( atl.__Global.Ln( atl.__Global.Tan( 0.7853981633974483 + 0.5 * sy ) ) - halfE * atl.__Global.Ln( ( 1.0 + sz ) / ( 1.0 - sz ) ) ) + constK ) ) - 1.5707963267948966 ;
            y  =  constC * sx ;
            sz  =  atl.__Global.Cos( x );
            // z and the new sx are latitude and longitude in the rotated frame. With y = 0 and x =
            // phip0, the argument cosP0 * sinP0 - sinP0 * cosP0 is 0.
            z  =  aasin ( cosP0 * atl.__Global.Sin( x ) - sinP0 * sz * atl.__Global.Cos( y ) );
            sx  =  aasin ( sz * atl.__Global.Sin( y ) / atl.__Global.Cos( z ) );
            xp  =  kR * sx ;
            // Easting is kR times the rotated longitude, and northing is kR * ln tan(pi/4 + z/2),
            // a Mercator on the rotated sphere.
            yp  =  kR * atl.__Global.Ln(atl.__Global.Tan( 0.7853981633974483 + 0.5 * z ) ) ;
            projectPost ( ref _coords ,  xp  ,  yp ) ;
        }

        public override  void Unproject3D_Ref( 
            ref DRAROVEL_Point3D _coords
        ) {
            double   x, y, z, sz, Phi, lambda;
            int   i;
            double   lam, delta;
            double   xp = 0.0 ;
            double   yp = 0.0 ;
            unprojectPre ( _coords ,  ref xp  ,  ref yp ) ;
            // Undoes the Mercator to get z and the rotated longitude y, then rotates back with the
            // opposite sign on the sinP0 term.
            z  =  2.0 * ( atl.__Global.ArcTan(atl.__Global.Exp( yp / kR ) ) - 0.7853981633974483 ) ;
            y  =  xp / kR ;
            sz  =  atl.__Global.Cos( z );
            x  =  aasin ( cosP0 * atl.__Global.Sin( z ) + sinP0 * sz * atl.__Global.Cos( y ) );
            lambda  =  aasin ( sz * atl.__Global.Sin( y ) / atl.__Global.Cos( x ) );
            // Phi holds the constant part of the latitude equation, and x, the sphere latitude, is
            // the first guess at the ellipsoid latitude.
            Phi  =  ( constK - atl.__Global.Ln(atl.__Global.Tan( 0.7853981633974483 + 0.5 * x ) ) ) / constC ;
            i  =  6 ;
            // At most six correction steps. Each removes the equation's residual, scaled by (1 -
            // sz^2) * cos(x) * FRecipOneEs, and the loop stops once a step is below 1E-10.
            while ( i > 0 )  
            {
                sz  =  FEccentricity * atl.__Global.Sin( x );
                delta  =  ( Phi + atl.__Global.Ln(atl.__Global.Tan( 0.7853981633974483 + 0.5 * x ) ) - halfE * atl.__Global.Ln( ( 1.0 + sz ) / ( 1.0 - sz ) ) ) * ( 1.0 - sz * sz ) * atl.__Global.Cos( x ) * FRecipOneEs ;
                x  -=  delta ;
                if ( atl.__Global.Abs( delta ) < 1E-10 )   break ;
                -- i ;
            }
            // i reaches 0 only when all six steps ran without meeting the tolerance. In that case
            // FError is 100 and both outputs are 1.7e+308.
            if ( i == 0 )  
            {
                FError = 100 ;
                unprojectPost ( ref _coords ,  1.7e+308 ,  1.7e+308 ) ;
                return ;
            }
            Phi  =  x ;
            // Dividing by constC undoes the longitude scaling of the forward direction.
            lam  =  lambda / constC ;
            unprojectPost ( ref _coords ,  lam  ,  Phi ) ;
        }

        public override  DRAROVEL_CSProjAbstract.MetaClass GetMetaClass(  ) {
            return DRAROVEL_CSProjSwissObliqueMercator.MetaClass .Instance ;
        }

        #region DRAROVEL_CSProjSwissObliqueMercator.MetaClass
        
        /// <summary>
        ///   MetaClass for DRAROVEL_CSProjSwissObliqueMercator.
        /// </summary>
        public class MetaClass: DRAROVEL_CSProjAbstract.MetaClass {
            /// <summary>
            ///   A default instance of the MetaClass.
            /// </summary>
            public static readonly DRAROVEL_CSProjSwissObliqueMercator.MetaClass Instance ;
            protected internal MetaClass() {
                or.FACGm7FmnHB0Yv6ymi ();
                ban . VTki () ;
            }
            static MetaClass() {
                or.FACGm7FmnHB0Yv6ymi ();
                ban . VTki () ;
                // Instance is built once by the static constructor.
                Instance = new LorlaRel.RENNORIX.DRAROVEL_CSProjSwissObliqueMercator.MetaClass() ;
            }
            public override System.Type ActualType()          { return typeof( LorlaRel.RENNORIX.DRAROVEL_CSProjSwissObliqueMercator ) ; }
            public override Object @new( int _epsg, string _wkt )               { return new LorlaRel.RENNORIX.DRAROVEL_CSProjSwissObliqueMercator(_epsg, _wkt) ; }
            
        }
        
        #endregion DRAROVEL_CSProjSwissObliqueMercator.MetaClass
    }
}
