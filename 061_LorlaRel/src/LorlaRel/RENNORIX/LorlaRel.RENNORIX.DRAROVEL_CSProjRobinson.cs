/*
 * Converts between spherical longitude and latitude and a pseudocylindrical map plane using lookup
 * tables instead of closed formulas. The constructor fills two 19-row coefficient tables and then
 * runs datumChanged. After that, both directions share projectCore. Project3D_Ref and
 * Unproject3D_Ref only move coordinates between the base class's pre and post helpers and
 * projectCore. Going forward, projectCore evaluates one cubic per latitude band; going back, it
 * finds the band and solves that cubic with Newton steps. The nested MetaClass gives one shared
 * factory object for the type.
 */
namespace LorlaRel.RENNORIX {
    using System;
    using atl=LorlaRel.RTL;
    using or=avEuQsNX65nYF5N6Zc.gYLhPW0fJ2M3j1Vv8G;
    using ban=global::Internal.cc6;
    using kau=LorlaRel.RENNORIX;

    public class DRAROVEL_CSProjRobinson :  kau.DRAROVEL_CSProjAbstract {
        /// <summary>
        /// Row i holds cubic coefficients for the band of latitude starting at 5 * i degrees.
        /// Evaluated at the offset in degrees inside that band, the cubic gives the factor that
        /// scales longitude into x. Row 18 has only its constant term set and is read directly at
        /// the pole.
        /// </summary>
        internal  double [,] coefX;
        /// <summary>
        /// Same layout as coefX, but the cubic gives y as a fraction of its largest value. Column 0
        /// rises strictly from 0.0 at row 0 to 1.0 at row 18, and the inverse band search depends
        /// on that order to bracket a value between two rows.
        /// </summary>
        internal  double [,] coefY;
        /// <summary>
        ///   Forward and inverse projection functions.
        /// </summary>
        /// <param name="direct">
        ///   if T then forward else inverse projection
        /// </param>
        internal  void projectCore(  bool direct,  ref double lambda,  ref double phi,  ref double x,  ref double y ) {
            int   idx;
            double   dphi, t, delta;
            // Only the inverse branch uses coef, as a copy of one coefY row whose constant term is
            // then shifted.
            double[]   coef = new  double[ 4 ] ;
            if ( direct )  
            {
                // The tables cover only non-negative latitudes. The sign is removed here and put
                // back on y at the end, so the map is symmetric about the equator.
                dphi  =  atl.__Global.Abs( phi );
                // Multiplying by 11.459155902616464 is the same as dividing by
                // 0.08726646259971647, the band width subtracted two lines below, so idx is the
                // band number. Example: phi = 0.5 gives 5.73, so idx = 5.
                idx  =  atl.__Global.FloorS( dphi * 11.459155902616464 );
                // Exactly at the pole idx would be 18, whose row has no higher terms. Band 17 with
                // an offset of 5 degrees is used instead, and coefY row 17 evaluated at 5 comes to
                // about 1.0, which agrees with row 18.
                if ( idx >= 18 )   idx  =  17 ;
                // The cubic takes its offset in degrees. Continuing the example, 0.5 - 5 *
                // 0.08726646259971647 = 0.06367 radians, about 3.648 degrees.
                dphi  =  atl.__Global.RadToDeg( dphi - 0.08726646259971647 * idx );
                // x is linear in lambda: the band cubic gives the scale of that parallel and
                // 0.8487 the overall width factor. At the equator, idx = 0 and the offset is 0, so
                // x = 1.0 * 0.8487 * lambda.
                x  =  evalSeries ( this. coefX [ idx ,  0 ] , this. coefX [ idx ,  1 ] , this. coefX [ idx ,  2 ] , this. coefX [ idx ,  3 ] , dphi ) * 0.8487 * lambda ;
                // y does not depend on lambda. It is the coefY fraction times 1.3523, so its size
                // never exceeds about 1.3523, the value reached at the pole.
                y  =  evalSeries ( this. coefY [ idx ,  0 ] , this. coefY [ idx ,  1 ] , this. coefY [ idx ,  2 ] , this. coefY [ idx ,  3 ] , dphi ) * 1.3523 ;
                if ( phi < 0.0 )   y  =  - y ;
            }
            else  
            {
                // The inverse first removes the two constant factors. lambda still has to be
                // divided by the band's x-scale once the latitude is known, and phi here holds y
                // as a non-negative fraction.
                lambda  =  x /  0.8487  ;
                phi  =  atl.__Global.Abs( y / 1.3523 );
                // A fraction of 1 or more is treated as the pole. The latitude becomes plus or
                // minus pi/2 by the sign of y, and lambda uses the pole row's x-scale, coefX[18,
                // 0] = 0.5322.
                if ( phi >= 1.0 )  
                {
                    phi  =  1.0 ;
                    if ( y < 0.0 )  
                        phi  =  - 1.5707963267948966 ;
                    else  
                        phi  =  1.5707963267948966 ;
                    lambda  /=  this. coefX [ 18 ,  0 ] ;
                }
                else  
                {
                    // 18 * phi is a first guess at the band. The loop steps down while the band
                    // start is above phi and steps up while the next band start is not above it,
                    // and it stops when coefY[idx, 0] <= phi < coefY[idx + 1, 0]. Because column 0
                    // climbs from 0 to 1 and phi is below 1 here, idx ends between 0 and 17.
                    // Example: phi = 0.5 guesses 9; 0.5571 > 0.5 steps down to 8, and 0.4968 <=
                    // 0.5 < 0.5571 stops there.
                    idx  =  atl.__Global.FloorS( 18 * phi );
                    while ( true )  
                    {
                        if ( this. coefY [ idx ,  0 ] <= phi )  
                        {
                            if ( this. coefY [ idx + 1 ,  0 ] > phi )
                                break ;
                            ++ idx ;
                        }
                        else  
                            -- idx ;
                    }
                    // The row is copied so its constant term can be shifted without changing the
                    // table.
                    coef [ 0 ] = this. coefY [ idx ,  0 ] ;
                    coef [ 1 ] = this. coefY [ idx ,  1 ] ;
                    coef [ 2 ] = this. coefY [ idx ,  2 ] ;
                    coef [ 3 ] = this. coefY [ idx ,  3 ] ;
                    // Start value for t, the offset in degrees inside the band, found by
                    // straight-line interpolation between the two band starts across the band's 5
                    // degrees. In the example, 5 * (0.5 - 0.4968) / (0.5571 - 0.4968) is about
                    // 0.265.
                    t  =  5.0 * ( phi - coef [ 0 ] ) / ( this. coefY [ idx + 1 ,  0 ] - coef [ 0 ] ) ;
                    // Subtracting phi turns the band cubic into one whose root is the wanted
                    // offset, so the steps below solve cubic(t) = phi.
                    coef [ 0 ] -= phi ;
                    // Newton's method: each step divides the shifted cubic by its derivative, and
                    // the loop stops once a step is below 1E-07 degrees. The number of steps has
                    // no cap. If phi equals a band start exactly, t starts at 0, the cubic is 0
                    // there, and the first step ends the loop.
                    while ( true )  
                    {
                        delta  =  evalSeries ( coef [ 0 ] , coef [ 1 ] , coef [ 2 ] , coef [ 3 ] , t ) / evalSeriesDerivative ( coef [ 0 ] , coef [ 1 ] , coef [ 2 ] , coef [ 3 ] , t ) ;
                        t -= delta ;
                        if ( atl.__Global.Abs( delta ) < 1E-07 )
                            break ;
                    }
                    // Band start plus offset gives degrees, which are converted to radians, and
                    // the sign of y becomes the sign of the latitude.
                    phi  =  atl.__Global.DegToRad( ( 5.0 * idx ) + t );
                    if ( y < 0.0 )   phi  =  - phi ;
                    // With band and offset known, lambda is divided by the same coefX cubic the
                    // forward direction multiplied by.
                    lambda  /=  evalSeries ( this. coefX [ idx ,  0 ] , this. coefX [ idx ,  1 ] , this. coefX [ idx ,  2 ] , this. coefX [ idx ,  3 ] , t );
                }
                // Longitude is clamped to [-pi, pi], so an x past the map edge still yields an
                // edge longitude.
                if ( lambda < - 3.141592653589793 )   lambda  =  - 3.141592653589793 ;
                else  
                if ( lambda > 3.141592653589793 )   lambda  =  3.141592653589793 ;
            }
        }

        protected internal  override void datumChanged() {
            base.datumChanged ();
            // The base update runs first. This projection has no parameter-derived state of its
            // own, so the only other step is passing set_Validity the central meridian and three
            // bounds.
            set_Validity ( FParameters .CentralMeridian ,  3.1414181206645940 ,  0.0 ,  1.5706217938696970 ) ;
        }

        /// <summary>
        /// The tables are allocated and filled here, after the type flags are set, and datumChanged
        /// runs last. projectCore reads no eccentricity, which fits FIsSpheroid being true and
        /// FIsEllipsoid false.
        /// </summary>
        public DRAROVEL_CSProjRobinson(  int _epsg,  string _wkt ) : base ( _epsg , _wkt ) {
            or.FACGm7FmnHB0Yv6ymi ();
            ban . VTki () ;
            this .coefX  =  new  double[ 19 ,4] ;
            this .coefY  =  new  double[ 19 ,4] ;
            FSubtype = DRAROVEL_CSProjType .Pseudocylindrical ;
            FParametersSet = 13 ;
            FIsPureCylindrical = false ;
            FIsRevertible = true ;
            FIsEllipsoid = false;
            FIsSpheroid = true ;
            FDescription = "";
            // Each coefX and coefY row below receives c0 to c3 in the order evalSeries takes them.
            this.coefX [0 ,  0 ] = 1.0 ;
            this.coefX [0 ,  1 ] = - 0.0000000000056723900000000 ;
            this.coefX [0 ,  2 ] = - 0.0000715511000000000 ;
            this.coefX [0 ,  3 ] = 0.0000031102800000000 ;
            this.coefX [1 ,  0 ] = 0.9986 ;
            this.coefX [1 ,  1 ] = - 0.0004822410000000000 ;
            this.coefX [1 ,  2 ] = - 0.0000248970000000000 ;
            this.coefX [1 ,  3 ] = - 0.0000013309400000000 ;
            this.coefX [2 ,  0 ] = 0.9954 ;
            this.coefX [2 ,  1 ] = - 0.0008310310000000000 ;
            this.coefX [2 ,  2 ] = - 0.0000448610000000000 ;
            this.coefX [2 ,  3 ] = - 0.0000009865880000000 ;
            this.coefX [3, 0 ] = 0.99 ;
            this.coefX [3 ,  1 ] = - 0.0013536300000000000 ;
            this.coefX [3 ,  2 ] = - 0.0000596598000000000 ;
            this.coefX [3 ,  3 ] = 0.0000036774900000000 ;
            this.coefX [4 ,  0 ] = 0.9822 ;
            this.coefX [4 ,  1 ] = - 0.0016744200000000000 ;
            this.coefX [4 ,  2 ] = - 0.0000044975000000000 ;
            this.coefX [4 ,  3 ] = - 0.0000057239400000000 ;
            this.coefX [5 ,  0 ] = 0.973 ;
            this.coefX [5 ,  1 ] = - 0.0021486900000000000 ;
            this.coefX [5 ,  2 ] = - 0.0000903565000000000 ;
            this.coefX [5 ,  3 ] = 0.0000000188767000000 ;
            this.coefX [6 ,  0 ] = 0.96 ;
            this.coefX [6 ,  1 ] = - 0.0030508400000000000 ;
            this.coefX [6 ,  2 ] = - 0.0000900732000000000 ;
            this.coefX [6 ,  3 ] = 0.0000016486900000000 ;
            this.coefX [7 ,  0 ] = 0.9427 ;
            this.coefX [7 ,  1 ] = - 0.0038279200000000000 ;
            this.coefX [7 ,  2 ] = - 0.0000653428000000000 ;
            this.coefX [7 ,  3 ] = - 0.0000026149300000000 ;
            this.coefX [8 ,  0 ] = 0.9216 ;
            this.coefX [8 ,  1 ] = - 0.0046774700000000000 ;
            this.coefX [8 ,  2 ] = - 0.0001045660000000000 ;
            this.coefX [8 ,  3 ] = 0.0000048122000000000 ;
            this.coefX [9 ,  0 ] = 0.8962 ;
            this.coefX [9 ,  1 ] = - 0.0053622200000000000 ;
            this.coefX [9 ,  2 ] = - 0.0000323834000000000 ;
            this.coefX [9 ,  3 ] = - 0.0000054344500000000 ;
            this.coefX [10 ,  0 ] = 0.8679 ;
            this.coefX [10 ,  1 ] = - 0.0060936400000000000 ;
            this.coefX [10 ,  2 ] = - 0.0001139000000000000 ;
            this.coefX [10 ,  3 ] = 0.0000033252100000000 ;
            this.coefX [11 ,  0 ] = 0.835 ;
            this.coefX [11 ,  1 ] = - 0.0069832500000000000 ;
            this.coefX [11 ,  2 ] = - 0.0000640219000000000 ;
            this.coefX [11 ,  3 ] = 0.0000009345820000000 ;
            this.coefX [12 ,  0 ] = 0.7986 ;
            this.coefX [12 ,  1 ] = - 0.0075533700000000000 ;
            this.coefX [12 ,  2 ] = - 0.0000500038000000000 ;
            this.coefX [12 ,  3 ] = 0.0000009355320000000 ;
            this.coefX [13 ,  0 ] = 0.7597 ;
            this.coefX [13 ,  1 ] = - 0.0079832500000000000 ;
            this.coefX [13 ,  2 ] = - 0.0000359716000000000 ;
            this.coefX [13 ,  3 ] = - 0.0000022760400000000 ;
            this.coefX [14 ,  0 ] = 0.7186 ;
            this.coefX [14 ,  1 ] = - 0.0085136600000000000 ;
            this.coefX [14 ,  2 ] = - 0.0000701120000000000 ;
            this.coefX [14 ,  3 ] = - 0.0000086307200000000 ;
            this.coefX [15 ,  0 ] = 0.6732 ;
            this.coefX [15 ,  1 ] = - 0.0098620900000000000 ;
            this.coefX [15 ,  2 ] = - 0.0001995720000000000 ;
            this.coefX [15 ,  3 ] = 0.0000191978000000000 ;
            this.coefX [16 ,  0 ] = 0.6213 ;
            this.coefX [16 ,  1 ] = - 0.0104180000000000000 ;
            this.coefX [16 ,  2 ] = 0.0000883948000000000 ;
            this.coefX [16 ,  3 ] = 0.0000062403100000000 ;
            this.coefX [17 ,  0 ] = 0.5722 ;
            this.coefX [17 ,  1 ] = - 0.0090660100000000000 ;
            this.coefX [17 ,  2 ] = 0.0001819990000000000 ;
            this.coefX [17 ,  3 ] = 0.0000062403300000000 ;
            // Row 18 holds only a constant term. coefX row 18 is read directly by the pole case of
            // the inverse. coefY row 18 is the upper bound the band search compares against when
            // idx + 1 = 18.
            this.coefX [18 ,  0 ] = 0.5322 ;
            this.coefX [18 ,  1 ] = 0.0 ;
            this.coefX [18 ,  2 ] = 0.0 ;
            this.coefX [18 ,  3 ] = 0.0 ;
            this.coefY [0 ,  0 ] = 0.0 ;
            this.coefY [0 ,  1 ] = 0.0124 ;
            this.coefY [0 ,  2 ] = 0.0000000003725290000 ;
            this.coefY [0 ,  3 ] = 0.0000000011548400000 ;
            this.coefY [1 ,  0 ] = 0.062 ;
            this.coefY [1 ,  1 ] = 0.0124001 ;
            this.coefY [1 ,  2 ] = 0.0000000176951000000 ;
            this.coefY [1 ,  3 ] = - 0.0000000059232100000 ;
            this.coefY [2 ,  0 ] = 0.124 ;
            this.coefY [2 ,  1 ] = 0.0123998 ;
            this.coefY [2 ,  2 ] = - 0.0000000709668000000 ;
            this.coefY [2 ,  3 ] = 0.0000000225753000000 ;
            this.coefY [3 ,  0 ] = 0.186 ;
            this.coefY [3 ,  1 ] = 0.0124008 ;
            this.coefY [3 ,  2 ] = 0.0000002669170000000 ;
            this.coefY [3 ,  3 ] = - 0.0000000844523000000 ;
            this.coefY [4 ,  0 ] = 0.248 ;
            this.coefY [4 ,  1 ] = 0.0123971 ;
            this.coefY [4 ,  2 ] = - 0.0000009996820000000 ;
            this.coefY [4 ,  3 ] = 0.0000003155690000000 ;
            this.coefY [5 ,  0 ] = 0.31 ;
            this.coefY [5 ,  1 ] = 0.0124108 ;
            this.coefY [5 ,  2 ] = 0.0000037334900000000 ;
            this.coefY [5 ,  3 ] = - 0.0000011779000000000 ;
            this.coefY [6 ,  0 ] = 0.372 ;
            this.coefY [6 ,  1 ] = 0.0123598 ;
            this.coefY [6 ,  2 ] = - 0.0000139350000000000 ;
            this.coefY [6 ,  3 ] = 0.0000043958800000000 ;
            this.coefY [7 ,  0 ] = 0.434 ;
            this.coefY [7 ,  1 ] = 0.0125501 ;
            this.coefY [7 ,  2 ] = 0.0000520034000000000 ;
            this.coefY [7 ,  3 ] = - 0.0000100051000000000 ;
            this.coefY [8 ,  0 ] = 0.4968 ;
            this.coefY [8 ,  1 ] = 0.0123198 ;
            this.coefY [8 ,  2 ] = - 0.0000980735000000000 ;
            this.coefY [8 ,  3 ] = 0.0000092239700000000 ;
            this.coefY [9 ,  0 ] = 0.5571 ;
            this.coefY [9 ,  1 ] = 0.0120308 ;
            this.coefY [9 ,  2 ] = 0.0000402857000000000 ;
            this.coefY [9 ,  3 ] = - 0.0000052901000000000 ;
            this.coefY [10 ,  0 ] = 0.6176 ;
            this.coefY [10 ,  1 ] = 0.0120369 ;
            this.coefY [10 ,  2 ] = - 0.0000390662000000000 ;
            this.coefY [10 ,  3 ] = 0.0000007361170000000 ;
            this.coefY [11 ,  0 ] = 0.6769 ;
            this.coefY [11 ,  1 ] = 0.0117015 ;
            this.coefY [11 ,  2 ] = - 0.0000280246000000000 ;
            this.coefY [11 ,  3 ] = - 0.0000008542830000000 ;
            this.coefY [12 ,  0 ] = 0.7346 ;
            this.coefY [12 ,  1 ] = 0.0113572 ;
            this.coefY [12 ,  2 ] = - 0.0000408389000000000 ;
            this.coefY [12 ,  3 ] = - 0.0000005185240000000 ;
            this.coefY [13 ,  0 ] = 0.7903 ;
            this.coefY [13 ,  1 ] = 0.0109099 ;
            this.coefY [13 ,  2 ] = - 0.0000486169000000000 ;
            this.coefY [13 ,  3 ] = - 0.0000010718000000000 ;
            this.coefY [14 ,  0 ] = 0.8435 ;
            this.coefY [14 ,  1 ] = 0.0103433 ;
            this.coefY [14 ,  2 ] = - 0.0000646934000000000 ;
            this.coefY [14 ,  3 ] = 0.0000000053638400000 ;
            this.coefY [15 ,  0 ] = 0.8936 ;
            this.coefY [15 ,  1 ] = 0.0096967900000000 ;
            this.coefY [15 ,  2 ] = - 0.0000646129000000000 ;
            this.coefY [15 ,  3 ] = - 0.0000085489400000 ;
            this.coefY [16 ,  0 ] = 0.9394 ;
            this.coefY [16 ,  1 ] = 0.0084094900000000 ;
            this.coefY [16 ,  2 ] = - 0.0001928470000000000 ;
            this.coefY [16 ,  3 ] = - 0.0000042102300000 ;
            this.coefY [17 ,  0 ] = 0.9761 ;
            this.coefY [17 ,  1 ] = 0.0061652500000000 ;
            this.coefY [17 ,  2 ] = - 0.0002560010000000000 ;
            this.coefY [17 ,  3 ] = - 0.0000042102100000 ;
            this.coefY [18 ,  0 ] = 1.0 ;
            this.coefY [18 ,  1 ] = 0.0 ;
            this.coefY [18 ,  2 ] = 0.0 ;
            this.coefY [18 ,  3 ] = 0.0 ;
            this .datumChanged () ;
        }

        public override  DRAROVEL_CSProjAbstract CreateCopy(  ) {
            DRAROVEL_CSProjRobinson   ret ;
            // The copy gets its state by running the constructor with this instance's EPSG and
            // WKT, so the tables are rebuilt rather than shared.
            ret  =  new DRAROVEL_CSProjRobinson ( this . EPSG , this . WKT ) ;
            return ret ;
        }

        public override  void Project3D_Ref( 
            ref DRAROVEL_Point3D _coords
        ) {
            double   x = 0.0 ;
            double   y = 0.0 ;
            double   xp = 0.0 ;
            double   yp = 0.0 ;
            // projectPre yields the two angles that projectCore receives as lambda and phi.
            projectPre ( _coords ,  ref x  ,  ref y ) ;
            // When the input is reported invalid, both output coordinates are 1.7e+308 and
            // projectCore is skipped.
            if (  !FIsValid  )  
            {
                projectPost ( ref _coords ,  1.7e+308 ,  1.7e+308 ) ;
                return ;
            }
            projectCore ( true  ,  ref x  ,  ref y  ,  ref xp  ,  ref yp ) ;
            projectPost ( ref _coords ,  xp  ,  yp ) ;
        }

        public override  void Unproject3D_Ref( 
            ref DRAROVEL_Point3D _coords
        ) {
            double   x = 0.0 ;
            double   y = 0.0 ;
            double   xp = 0.0 ;
            double   yp = 0.0 ;
            // The inverse reads map coordinates into xp and yp, and projectCore writes longitude
            // and latitude into x and y. This direction makes no validity check.
            unprojectPre ( _coords ,  ref xp  ,  ref yp ) ;
            projectCore ( false  ,  ref x  ,  ref y  ,  ref xp  ,  ref yp ) ;
            unprojectPost ( ref _coords ,  x  ,  y ) ;
        }

        public override  DRAROVEL_CSProjAbstract.MetaClass GetMetaClass(  ) {
            // Returns the one static instance rather than a new object on each call.
            return DRAROVEL_CSProjRobinson.MetaClass .Instance ;
        }

        /// <summary>
        ///   Evaluate series.
        /// </summary>
        internal static double evalSeries (  double c0,  double c1,  double c2,  double c3,  double z ) {
            double   RESULT;
            // Horner form of c0 + c1*z + c2*z^2 + c3*z^3, which needs three multiplications.
            // Example: coefX row 0 at z = 0 returns 1.0.
            RESULT  =  c0 + z * ( c1 + z * ( c2 + z * c3 ) ) ;
            return RESULT ;
        }

        /// <summary>
        ///   Gets derivative for above series.
        /// </summary>
        internal static double evalSeriesDerivative (  double c0,  double c1,  double c2,  double c3,  double z ) {
            double   RESULT;
            // Derivative of the evalSeries cubic, c1 + 2*c2*z + 3*c3*z^2, in Horner form. c0 keeps
            // the argument list the same as evalSeries but is not used.
            RESULT  =  c1 + z * ( c2 + c2 + z * 3.0 * c3 ) ;
            return RESULT ;
        }

        #region DRAROVEL_CSProjRobinson.MetaClass
        
        /// <summary>
        ///   MetaClass for DRAROVEL_CSProjRobinson.
        /// </summary>
        public class MetaClass: DRAROVEL_CSProjAbstract.MetaClass {
            /// <summary>
            ///   A default instance of the MetaClass.
            /// </summary>
            public static readonly DRAROVEL_CSProjRobinson.MetaClass Instance ;
            protected internal MetaClass() {
                or.FACGm7FmnHB0Yv6ymi ();
                ban . VTki () ;
            }
            static MetaClass() {
                or.FACGm7FmnHB0Yv6ymi ();
                ban . VTki () ;
                // Instance is created once, when the MetaClass type is first used.
                Instance = new LorlaRel.RENNORIX.DRAROVEL_CSProjRobinson.MetaClass() ;
            }
            public override System.Type ActualType()          { return typeof( LorlaRel.RENNORIX.DRAROVEL_CSProjRobinson ) ; }
            public override Object @new( int _epsg, string _wkt )               { return new LorlaRel.RENNORIX.DRAROVEL_CSProjRobinson(_epsg, _wkt) ; }
            
        }
        
        #endregion DRAROVEL_CSProjRobinson.MetaClass
    }
}
