/*
 * Implements three map projections on DRAROVEL_CSProjAbstract: International Map of the World
 * polyconic, Chamberlin trimetric and Laborde Madagascar. Each constructor sets capability flags
 * and default parameters, then calls datumChanged, which derives the constants that the projection
 * methods read from instance fields. Project3D_Ref runs its math between projectPre and
 * projectPost, and writes the 1.7e+308 marker when the instance is invalid. Unproject3D_Ref reads
 * through unprojectPre and writes through unprojectPost. The polyconic inverse iterates on its own
 * forward projection, and the Laborde inverse reverses its series and refines latitude in a loop.
 * The Chamberlin class is marked not revertible and overrides no inverse, and each class carries a
 * nested singleton MetaClass that builds instances from an EPSG code and WKT.
 */
using System;
using System.Runtime;
using System.IO.Compression;

namespace LorlaRel.RENNORIX
{
    /// <summary>
    /// International Map of the World Polyconic projection (always twin parallel).
    /// </summary>
    public class DRAROVEL_CSProjInternationalMapWorldPolyconic : DRAROVEL_CSProjAbstract
    {
        #region otherMethods
        /// <summary>
        /// Lets the static helpers checkParallels and parallelGeometry reach the instance through
        /// owner. lat receives the mean of the two standard parallels from checkParallels and is
        /// later passed to set_Validity.
        /// </summary>
        internal struct TParallelInfo
        {
            public DRAROVEL_CSProjInternationalMapWorldPolyconic owner;
            public double lat;
        }
        #endregion otherMethods
#pragma warning disable 1591

        #region fields

            /// <summary>
            /// yBase/ySlope and xBase/xSlope form a linear map from meridian distance to a point on
            /// the straight lambda1 meridian. Built by two-point interpolation in datumChanged, it
            /// gives (x1, y1) at meridian1 and (x2, topY) at meridian2.
            /// </summary>
            internal double yBase;
            internal double xBase;
            internal double ySlope;
            internal double xSlope;
            /// <summary>
            /// Cone radius and sine of each standard parallel, filled by parallelGeometry. A
            /// longitude lambda sits at the angle lambda·sinPhi on that parallel's circle.
            /// </summary>
            internal double radius1;
            internal double radius2;
            internal double sinPhi1;
            internal double sinPhi2;
            /// <summary>
            /// Vertical shift of the second parallel's circle, chosen so its lambda1 point lands at
            /// topY.
            /// </summary>
            internal double yOffset2;
            internal double phi1;
            internal double phi2;
            /// <summary>
            /// Longitude in radians of the meridian kept true to length: 2°, 4° or 8°, depending on
            /// the mean latitude.
            /// </summary>
            internal double lambda1;
            internal System.Double[]  meridianCoefficients;
            /// <summary>
            /// Set to 1 when phi1 is zero and to −1 when phi2 is zero. projectPoint then takes that
            /// parallel's point from lambda directly instead of from a circle; the value 0 uses
            /// both circles.
            /// </summary>
            internal double mode;
        #endregion fields

        #region privateMethods
                /// <summary>
                /// Forward projection for a unit semi-major axis. The parallel of phi is a circle
                /// through its point on the lambda1 meridian, and the meridian of lambda is the
                /// straight line through its points on the two standard parallels. The result is
                /// where that line meets the circle. parallelY is also returned because the inverse
                /// interpolates latitude against it.
                /// </summary>
                internal void projectPoint( ref  System.Double  parallelY, double  lambda, double  phi, ref  System.Double  x, ref  System.Double  y ) {
                     DRAROVEL_CSProjInternationalMapWorldPolyconic self = this ;
                    // The equator has no finite cone radius (tan 0 = 0), so it is drawn straight
                    // with x = lambda. parallelY is left as passed in.
                    if ( phi == 0 ){
                        x = lambda ;
                        y = 0 ;
                    }  else  {
                        double xa , ya , xb , yb , xc , slope , intercept , meridianDist ;
                        double sinPhi = LorlaRel.RTL.__Global.Sin( phi ) ;
                        meridianDist = mlfn( phi , sinPhi , LorlaRel.RTL.__Global.Cos( phi ) , meridianCoefficients ) ;
                        // (xa, ya) is where the parallel of phi crosses the lambda1 meridian,
                        // found by the linear map applied to its meridian distance.
                        xa = xBase + xSlope * meridianDist ;
                        ya = yBase + ySlope * meridianDist ;
                        double angle ;
                        // Cone radius 1/(tan φ · sqrt(1 − e² sin² φ)), negative for southern
                        // latitudes. For φ = 30° and e² = 0 it is 1/tan 30° ≈ 1.732.
                        double radius = 1 / ( LorlaRel.RTL.__Global.Tan( phi ) * LorlaRel.RTL.__Global.Sqrt( 1 - FEccentricitySq * sinPhi * sinPhi ) ) ;
                        // The circle's centre lies on x = 0 and the circle passes through (xa,
                        // ya), so the centre is ya ± sqrt(r² − xa²), taken on the pole side.
                        // yShift ends as centre minus radius, so yShift + radius is the centre's
                        // y. Abs turns a slightly negative difference into a real root instead of
                        // NaN.
                        double yShift = LorlaRel.RTL.__Global.Sqrt( LorlaRel.RTL.__Global.Abs( radius * radius - xa * xa ) ) ;
                        if ( phi < 0 )
                            yShift = - yShift ;
                        yShift = yShift + ya - radius ;
                        // (xb, yb) is this longitude's point on the second parallel's circle,
                        // raised by yOffset2. With mode < 0 it is simply (lambda, yOffset2).
                        if ( mode < 0 ){
                            xb = lambda ;
                            yb = yOffset2 ;
                        }  else  {
                            angle = lambda * sinPhi2 ;
                            xb = radius2 * LorlaRel.RTL.__Global.Sin( angle ) ;
                            yb = yOffset2 + radius2 * ( 1 - LorlaRel.RTL.__Global.Cos( angle ) ) ;
                        }
                        // (xc, parallelY) is the same longitude's point on the first parallel's
                        // circle, whose lowest point is at y = 0.
                        if ( mode > 0 ){
                            xc = lambda ;
                            parallelY = 0 ;
                        }  else  {
                            angle = lambda * sinPhi1 ;
                            xc = radius1 * LorlaRel.RTL.__Global.Sin( angle ) ;
                            parallelY = radius1 * ( 1 - LorlaRel.RTL.__Global.Cos( angle ) ) ;
                        }
                        // The meridian of lambda is the line through (xc, parallelY) and (xb, yb).
                        // slope is dx/dy, and intercept is the line's x at the height of the
                        // circle's centre, yShift + radius.
                        slope = ( xb - xc ) / ( yb - parallelY ) ;
                        intercept = xc + slope * ( yShift + radius - parallelY ) ;
                        // Writing the line as x = intercept + slope·(y − centre) and putting it
                        // into x² + (y − centre)² = r² gives roots (intercept ± slope·sqrt(r²(1 +
                        // slope²) − intercept²)) / (1 + slope²). The sign chosen by phi picks the
                        // intersection on the equator side of the circle.
                        x = slope * LorlaRel.RTL.__Global.Sqrt( LorlaRel.RTL.__Global.Abs( radius * radius * ( 1 + slope * slope ) - intercept * intercept ) ) ;
                        if ( phi > 0 )
                            x = - x ;
                        x = ( intercept + x ) / ( 1 + slope * slope ) ;
                        // y comes back from the circle with the same side rule and is then shifted
                        // from centre-relative to map coordinates.
                        y = LorlaRel.RTL.__Global.Sqrt( LorlaRel.RTL.__Global.Abs( radius * radius - x * x ) ) ;
                        if ( phi > 0 )
                            y = - y ;
                        y = y + yShift + radius ;
                    }
                }

        /// <inheritdoc/>
        protected internal override void datumChanged(  ){
            DRAROVEL_CSProjInternationalMapWorldPolyconic self = this ;

            TParallelInfo info = new TParallelInfo(  ) ;

            info.owner = this ;

            double delta = 0 ;
            double center = 0 ;
            double x1 = 0 ;
            double x2 = 0 ;
            double y2 = 0 ;
            double y1 = 0 ;
            int status;

            // Recomputes every derived field from the two standard parallels. projectPoint and the
            // inverse read all of these fields, which is why the constructor ends with this call.
            base.datumChanged(  ) ;
            phi1 = FParameters.StandardParallel_1 ;
            phi2 = FParameters.StandardParallel_2 ;

            // checkParallels returns −41 when either parallel is 0, and −42 when the parallels
            // coincide or are symmetric about the equator (mean ≈ 0). A nonzero status sets FError
            // 101 and FIsValid false before any later field is computed.
            status = checkParallels( ref  info , ref  delta , ref  center ) ;
            if ( status != 0 ){
                FError = 101 ;
                FIsValid = false ;
                return  ;
            }

            // Orders the parallels so phi1 is the lower one. delta serves only as the swap
            // temporary, because its checkParallels value is not read afterwards.
            if ( phi2 < phi1 ){
                delta = phi1 ;
                phi1 = phi2 ;
                phi2 = delta ;
            }

            // The mean latitude in degrees picks the lambda1 spacing: up to 60° gives 2°, up to
            // 76° gives 4°, and anything higher gives 8°. The defaults 30° and 45° have mean
            // 37.5°, so lambda1 is 2°.
            center = LorlaRel.RTL.__Global.Abs( LorlaRel.RTL.__Global.RadToDeg( center ) ) ;
            if ( center <= 60 )
                center = 2 ;
            else
            if ( center <= 76 )
                center = 4 ;
            else
                center = 8 ;
            lambda1 = LorlaRel.RTL.__Global.DegToRad( center ) ;
            if ( phi1 != 0 )
                parallelGeometry( ref  info , ref  phi1 , ref  x1 , ref  y1 , ref  sinPhi1 , ref  radius1 ) ;
            else {
                mode = 1 ;
                y1 = 0 ;
                x1 = lambda1 ;
            }
            if ( phi2 != 0 )
                parallelGeometry( ref  info , ref  phi2 , ref  x2 , ref  y2 , ref  sinPhi2 , ref  radius2 ) ;
            else {
                mode = - 1 ;
                y2 = 0 ;
                x2 = lambda1 ;
            }

            // mlfn coefficients come from FEccentricitySq and must exist before the two standard
            // parallels' meridian distances are taken.
            meridianCoefficients =  enfn( FEccentricitySq ) ;
            double spanX ;
            double spanY;
            double topY;
            double meridian1 = mlfn( phi1 , sinPhi1 , LorlaRel.RTL.__Global.Cos( phi1 ) , meridianCoefficients ) ;
            double meridian2 = mlfn( phi2 , sinPhi2 , LorlaRel.RTL.__Global.Cos( phi2 ) , meridianCoefficients ) ;
            // spanY is the meridian arc between the parallels and spanX the horizontal gap between
            // their lambda1 points. topY places the second lambda1 point so the straight segment
            // from (x1, y1) has length spanY, which keeps the lambda1 meridian true to scale.
            // yOffset2 then raises the second circle to meet that point.
            spanY = meridian2 - meridian1 ;
            spanX = x2 - x1 ;
            topY = LorlaRel.RTL.__Global.Sqrt( spanY * spanY - spanX * spanX ) + y1 ;
            yOffset2 = topY - y2 ;
            spanY = 1 / spanY ;
            yBase = ( meridian2 * y1 - meridian1 * topY ) * spanY ;
            ySlope = ( topY - y1 ) * spanY ;
            xBase = ( meridian2 * x1 - meridian1 * x2 ) * spanY ;
            xSlope = ( x2 - x1 ) * spanY ;
            self.set_Validity( FParameters.CentralMeridian , 0.610690705272816 , info.lat , 0.610690705272816 , - 1.570621793869697 , 1.570621793869697 ) ;

        }

        #endregion privateMethods

        #region METACLASS
        ///<inheritdoc/>
        public class MetaClass : DRAROVEL_CSProjAbstract.MetaClass
        {
             protected internal MetaClass() : base()
            {
            }

            static MetaClass()
            {
                Instance = new DRAROVEL_CSProjInternationalMapWorldPolyconic.MetaClass();
            }

            ///<summary>MetaClass instance.</summary>
            public static readonly DRAROVEL_CSProjInternationalMapWorldPolyconic.MetaClass Instance;

            /// <inheritdoc/>
            public override System.Type ActualType() {
                return typeof( DRAROVEL_CSProjInternationalMapWorldPolyconic );
            }

            /// <inheritdoc/>
            public override object @new(
                int _epsg, string _wkt
                )
            {
                return new DRAROVEL_CSProjInternationalMapWorldPolyconic(
                    _epsg, _wkt
                    );
            }
        }
        #endregion //METACLASS
        ///<inheritdoc/>
        public DRAROVEL_CSProjInternationalMapWorldPolyconic(
            int      _epsg, string _wkt
            ) : base( _epsg, _wkt )
        {

            // Standard parallel defaults of 30° and 45° are set before datumChanged, so every
            // derived field is filled when construction ends.
            FSubtype            = DRAROVEL_CSProjType.Conical ;
            FParametersSet      = 63;
            FIsPureCylindrical  = false ;
            FIsPureCylindrical  = false ;
            FIsRevertible       = true  ;
            FIsEllipsoid        = true  ;
            FIsSpheroid         = false ;
            FDescription        ="(International Map of the World Polyconic)" ;
            FParameters.StandardParallel_1  = LorlaRel.RTL.__Global.DegToRad( 30 ) ;
            FParameters.StandardParallel_2  = LorlaRel.RTL.__Global.DegToRad( 45 ) ;
            datumChanged(  ) ;
        }
        ///<inheritdoc/>
        public override DRAROVEL_CSProjAbstract CreateCopy(
            ) 
        {
            DRAROVEL_CSProjInternationalMapWorldPolyconic self = this ;
            // The copy goes through the same constructor from EPSG and WKT, so its derived fields
            // come from its own datumChanged call rather than being copied over.
            return new DRAROVEL_CSProjInternationalMapWorldPolyconic(
                self.EPSG, self.WKT
            ) ;
        }
        ///<inheritdoc/>
        public override void Project3D_Ref(
            ref DRAROVEL_Point3D _coords
            )
        {
            DRAROVEL_CSProjInternationalMapWorldPolyconic self = this ;

            double lambda = 0 ;
            double phi = 0 ;
            double x = 0 ;
            double y = 0 ;

            double parallelY = 0 ;
            self.projectPre( _coords, ref  lambda, ref  phi ) ;
            // An instance left invalid by datumChanged gets the 1.7e+308 marker for both
            // coordinates, and projectPoint is not called.
            if (!FIsValid)
            {
                self.projectPost( ref  _coords, 1.7e+308 , 1.7e+308 ) ;
                return  ;
            }

            self.projectPoint( ref  parallelY , lambda , phi , ref  x , ref  y ) ;
            self.projectPost( ref  _coords, x , y ) ;
        }
        ///<inheritdoc/>
        public override void Unproject3D_Ref(
            ref DRAROVEL_Point3D _coords
            )
        {
            DRAROVEL_CSProjInternationalMapWorldPolyconic self = this ;

            double x = 0 ;
            double y = 0 ;
            double parallelY = 0 ;
            int iteration;
            double lambda ;
            double phi  = 0 ;
            double targetX = 0 ;
            double targetY = 0 ;
            self.unprojectPre( _coords, ref  targetX,  ref  targetY ) ;
            // The first guess is phi2 for latitude and targetX / cos(phi2) for longitude. Each
            // pass then projects the guess forward and corrects it.
            phi = phi2 ;
            lambda =  targetX / LorlaRel.RTL.__Global.Cos( phi ) ;

            iteration = 0 ;
            bool converged = false;
            do {
                self.projectPoint( ref  parallelY , lambda , phi , ref  x , ref  y ) ;
                // (phi1, parallelY) and (phi, y) are two latitude/height pairs at the current
                // longitude, and linear interpolation through them gives the phi expected at
                // targetY. Example: phi1 = 0.5, phi = 0.8, parallelY = 0, y = 0.2, targetY = 0.1
                // gives 0.65. Longitude is scaled by targetX / x, and x = 0 resets it to 0.
                phi = ( phi - phi1 ) * ( targetY - parallelY ) / ( y - parallelY ) + phi1 ;
                if ( x != 0 )
                    lambda = lambda * targetX / x ;
                else
                    lambda = 0 ;
                ++ iteration ;
                if ( iteration > 100 ){
                    FError = 100 ;
                    self.unprojectPost( ref  _coords, 1.7e+308 , 1.7e+308 ) ;
                    return  ;
                }

                // The loop stops only when both coordinates are within 1e-10 of their targets.
                // After 100 passes without that, FError is set to 100 and the
                // out-of-range marker is returned.
                converged = ( LorlaRel.RTL.__Global.Abs( x - targetX ) <= 1e-10 )&&( LorlaRel.RTL.__Global.Abs( y - targetY ) <= 1e-10 );
            } while (!( converged ) );
            self.unprojectPost( ref  _coords, lambda , phi ) ;
        }
        ///<inheritdoc/>
        public override DRAROVEL_CSProjAbstract.MetaClass GetMetaClass(
            ) 
        {
            return DRAROVEL_CSProjInternationalMapWorldPolyconic.MetaClass.Instance;
        }

        #region otherMethods

            /// <summary>
            /// Static, working through info.owner. delta and center are half the difference and the
            /// mean of the parallels in radians; 30° and 45° give 7.5° and 37.5°.
            /// </summary>
            internal static  int checkParallels( ref  TParallelInfo info , ref  double delta , ref  double center ) {
                int status = 0 ;
                if ( ( info.owner.phi1 == 0 ) || ( info.owner.phi2 == 0 ) )
                    status = - 41 ;
                else
                {
                    delta = 0.5 * ( info.owner.phi2 - info.owner.phi1 ) ;
                    center = 0.5 * ( info.owner.phi2 + info.owner.phi1 ) ;
                    info.lat = center ;
                    if ( ( LorlaRel.RTL.__Global.Abs( delta ) < 1e-10 ) || ( LorlaRel.RTL.__Global.Abs( center ) < 1e-10 ) )
                        status = - 42 ;
                }
                return status ;
            }

            /// <summary>
            /// Computes the point where the lambda1 meridian crosses this parallel's cone circle,
            /// with y measured from the circle's lowest point. The owner's FEccentricitySq and lambda1 must
            /// already be set.
            /// </summary>
            internal static  void parallelGeometry( ref  TParallelInfo info , ref  double phi , ref  double x , ref  double y , ref  double sinPhi , ref  double radius ) {
                // Example: phi = 30°, e² = 0 and lambda1 = 2° give radius ≈ 1.732, angle = 1°, x ≈
                // 0.0302 and y ≈ 0.000264.
                sinPhi = LorlaRel.RTL.__Global.Sin( phi ) ;
                radius = 1 / ( LorlaRel.RTL.__Global.Tan( phi ) * LorlaRel.RTL.__Global.Sqrt( 1 - info.owner.FEccentricitySq * sinPhi * sinPhi ) ) ;
                double angle = info.owner.lambda1 * sinPhi ;
                y = radius * ( 1 - LorlaRel.RTL.__Global.Cos( angle ) ) ;
                x = radius * LorlaRel.RTL.__Global.Sin( angle ) ;
            }
        #endregion otherMethods

    }

    /// <summary>
    /// Chamberlin Trimetric projection.
    /// </summary>
    public class DRAROVEL_CSProjChamberlinTrimetric : DRAROVEL_CSProjAbstract
    {
        #region otherMethods
        #endregion otherMethods
#pragma warning disable 1591

        #region fields

            /// <summary>
            /// The three control points. Each record holds latitude, longitude shifted by FLon0,
            /// cached sine and cosine, the great-circle length (v_r) and azimuth (v_az) of the side
            /// to the next vertex, and the plane position (p_x, p_y) from the triangle laid out in
            /// datumChanged.
            /// </summary>
            internal DRAROVEL_CSProjChamberlinTrimetric_Record1[]  vertices;
            /// <summary>
            /// Sums of the three vertices' plane x and y. Project3D_Ref starts from them, adds one
            /// offset per vertex and divides by 3, which averages three position estimates.
            /// </summary>
            internal double baseX;
            internal double baseY;
            /// <summary>
            /// angle0 and angle1 are the plane triangle's angles at vertices 0 and 1, from the law
            /// of cosines on the side lengths. angle2 is π − angle0. Project3D_Ref uses all three
            /// to turn a vertex's angle into a plane direction.
            /// </summary>
            internal double angle0;
            internal double angle1;
            internal double angle2;
            /// <summary>
            /// Outputs of computeVector. Callers read them right after each call, and every call
            /// overwrites them.
            /// </summary>
            internal double distance;
            internal double azimuth;
        #endregion fields

        #region privateMethods
                /// <summary>
                /// Arc cosine; a value outside [-1, 1] gives the 1.7e+308 marker.
                /// </summary>
                internal double D5R2( double _v )
                {
                    // The marker is caught by the comparisons with 3.4e+38 in computeVector and
                    // datumChanged.
                    if ( ( _v > 1 ) || ( _v < -1 ) )
                        return 1.7e+308;
                    return Math.Acos( _v );
                }

                /// <summary>
                /// Great-circle distance on the unit sphere and initial azimuth from point 1 to
                /// point 2. Beyond 1 radian in latitude or longitude difference it uses the cosine
                /// formula; closer points use the half-angle form, because acos of a value near 1
                /// resolves small angles poorly. Example: two points at 55° latitude, 115° apart,
                /// give acos(0.671 − 0.329·0.423) ≈ acos(0.532) ≈ 1.010 rad.
                /// </summary>
                internal void computeVector( double  dPhi, double  cosPhi1, double  sinPhi1, double  cosPhi2, double  sinPhi2, double  dLambda )
                {
                     DRAROVEL_CSProjChamberlinTrimetric self = this ;
                    double cosDLambda = LorlaRel.RTL.__Global.Cos(dLambda);

                    if ((LorlaRel.RTL.__Global.Abs(dPhi) > 1) ||
                            (LorlaRel.RTL.__Global.Abs(dLambda) > 1))
                        distance = self.D5R2(sinPhi1 * sinPhi2 + cosPhi1 * cosPhi2 * cosDLambda);
                    else
                    {
                        double halfPhi = LorlaRel.RTL.__Global.Sin(0.5 * dPhi);
                        double halfLambda = LorlaRel.RTL.__Global.Sin(0.5 * dLambda);

                        distance = 2 * aasin(LorlaRel.RTL.__Global.Sqrt(halfPhi * halfPhi + cosPhi1 * cosPhi2 * halfLambda * halfLambda));
                    }
                    // A marker distance from D5R2 sets FIsValid false and returns with azimuth
                    // left as it was.
                    if (distance > 3.4e+38)
                    {
                        FIsValid = false;
                        return;
                    }

                    // Coincident points have no direction, so distance and azimuth both become 0.
                    // Callers treat a zero distance specially.
                    if (LorlaRel.RTL.__Global.Abs(distance) > 1e-10)
                    {
                        azimuth = LorlaRel.RTL.__Global.ArcTan2(cosPhi2 * LorlaRel.RTL.__Global.Sin(dLambda), cosPhi1 * sinPhi2 - sinPhi1 * cosPhi2 * cosDLambda);
                    }
                    else
                    {
                        azimuth = 0;
                        distance = azimuth;
                    }
                }

        /// <inheritdoc/>
        protected internal override void datumChanged(  ){
            DRAROVEL_CSProjChamberlinTrimetric self = this ;
            base.datumChanged(  ) ;

            // Custom1 to Custom6 hold latitude/longitude pairs for vertices 0, 1 and 2 in that
            // order.
            vertices[ 0 ].phi = FParameters.Custom1 ;
            vertices[ 0 ].lam = FParameters.Custom2 ;
            vertices[ 1 ].phi = FParameters.Custom3 ;
            vertices[ 1 ].lam = FParameters.Custom4 ;
            vertices[ 2 ].phi = FParameters.Custom5 ;
            vertices[ 2 ].lam = FParameters.Custom6 ;

            // Longitudes become relative to FLon0 through adjustLongitude, and sine and cosine are
            // cached for the computeVector calls here and in Project3D_Ref.
            for (int n = 0, rtl_endVal_11 = 3 - 1; n <= rtl_endVal_11; ++ n )
            {
                vertices[ n ].lam = self.adjustLongitude( vertices[ n ].lam - FLon0 ) ;
                vertices[ n ].cosphi = LorlaRel.RTL.__Global.Cos( vertices[ n ].phi ) ;
                vertices[ n ].sinphi = LorlaRel.RTL.__Global.Sin( vertices[ n ].phi ) ;
            }

            // Sides run 0→1, 1→2 and 2→0, and each side's length and azimuth are stored on its
            // starting vertex. A zero-length side or an invalid distance ends setup with FError
            // 101.
            for (int n = 0, rtl_endVal_12 = 3 - 1; n <= rtl_endVal_12; ++n)
            {
                int next;
                if ( n == 2 ){
                    next = 0 ;
                }  else  {
                    next = n + 1 ;
                }
                self.computeVector( vertices[ next ].phi - vertices[ n ].phi , vertices[ n ].cosphi , vertices[ n ].sinphi , vertices[ next ].cosphi , vertices[ next ].sinphi , vertices[ next ].lam - vertices[ n ].lam )
                    ;
                vertices[ n ].v_r = distance ;
                vertices[ n ].v_az = azimuth ;
                if (( vertices[ n ].v_r == 0 )||!FIsValid ) {
                    FError = 101 ;
                    FIsValid = false ;
                    return  ;
                }
            }
            // angle0 uses sides 0 and 2 with side 1 opposite, so it is the angle at vertex 0.
            // angle1 uses sides 0 and 1 with side 2 opposite, the angle at vertex 1. Side lengths
            // that break the triangle inequality put the cosine outside [−1, 1], and the resulting
            // D5R2 marker ends setup with FError 101.
            angle0 = self.triangleAngle( vertices[ 0 ].v_r , vertices[ 2 ].v_r , vertices[ 1 ].v_r ) ;
            if ( angle0 > 3.4e+38 ){
                FError = 101 ;
                FIsValid = false ;
                return  ;
            }
            angle1 = self.triangleAngle( vertices[ 0 ].v_r , vertices[ 1 ].v_r , vertices[ 2 ].v_r ) ;
            if ( angle1 > 3.4e+38 ){
                FError = 101 ;
                FIsValid = false ;
                return  ;
            }
            angle2 = 3.141592653589793 - angle0 ;
            // Side 0 lies horizontal at height v_r2·sin(angle0), centred on x = 0, and vertex 2
            // sits at y = 0. Example: v_r0 = 1, v_r2 = 0.8 and angle0 = 60° give vertex 0 at
            // (−0.5, 0.693), vertex 1 at (0.5, 0.693) and vertex 2 at (−0.1, 0), so baseX = −0.1
            // and baseY = 1.386.
            vertices[ 1 ].p_y = vertices[ 2 ].v_r * LorlaRel.RTL.__Global.Sin( angle0 ) ;
            vertices[ 0 ].p_y = vertices[ 1 ].p_y ;
            baseY = 2 * vertices[ 0 ].p_y ;
            vertices[ 2 ].p_y = 0 ;
            vertices[ 1 ].p_x = 0.5 * vertices[ 0 ].v_r ;
            vertices[ 0 ].p_x = - vertices[ 1 ].p_x ;
            vertices[ 2 ].p_x = vertices[ 0 ].p_x + vertices[ 2 ].v_r * LorlaRel.RTL.__Global.Cos( angle0 ) ;
            baseX = vertices[ 2 ].p_x ;
        }

        #endregion privateMethods

        #region METACLASS
        ///<inheritdoc/>
        public class MetaClass : DRAROVEL_CSProjAbstract.MetaClass
        {
             protected internal MetaClass() : base()
            {
            }

            static MetaClass()
            {
                // Same singleton pattern: one Instance, created in the static constructor, is
                // shared by every Chamberlin projection.
                Instance = new DRAROVEL_CSProjChamberlinTrimetric.MetaClass();
            }

            ///<summary>MetaClass instance.</summary>
            public static readonly DRAROVEL_CSProjChamberlinTrimetric.MetaClass Instance;

            /// <inheritdoc/>
            public override System.Type ActualType() {
                return typeof( DRAROVEL_CSProjChamberlinTrimetric );
            }

            /// <inheritdoc/>
            public override object @new(
                int _epsg, string _wkt
                )
            {
                return new DRAROVEL_CSProjChamberlinTrimetric(
                    _epsg, _wkt
                    );
            }
        }
        #endregion //METACLASS
        ///<inheritdoc/>
        public DRAROVEL_CSProjChamberlinTrimetric(
            int      _epsg, string _wkt
            ) : base( _epsg, _wkt )
        {

            // The vertex array is allocated before datumChanged writes into it. The defaults put
            // the vertices at 55°/150°, 55°/35° and 10°/92.5° latitude/longitude, stored in
            // radians.
            vertices = new DRAROVEL_CSProjChamberlinTrimetric_Record1[ 3 ] ;
            FSubtype            = DRAROVEL_CSProjType.Miscellaneous ;
            FParametersSet      = 33030157;
            FIsPureCylindrical  = false ;
            FIsRevertible       = false  ;
            FIsEllipsoid        = false  ;
            FIsSpheroid         = true ;
            FDescription        ="" ;
            FParameters.Custom1Name  = "phi_0" ;
            FParameters.Custom2Name  = "lam_0" ;
            FParameters.Custom3Name  = "phi_1" ;
            FParameters.Custom4Name  = "lam_1" ;
            FParameters.Custom5Name  = "phi_2" ;
            FParameters.Custom6Name  = "lam_2" ;
            FParameters.Custom1  = LorlaRel.RTL.__Global.DegToRad( 55 ) ;
            FParameters.Custom2  = LorlaRel.RTL.__Global.DegToRad( 150 ) ;
            FParameters.Custom3  = LorlaRel.RTL.__Global.DegToRad( 55 ) ;
            FParameters.Custom4  = LorlaRel.RTL.__Global.DegToRad( 35 ) ;
            FParameters.Custom5  = LorlaRel.RTL.__Global.DegToRad( 10 ) ;
            FParameters.Custom6  = LorlaRel.RTL.__Global.DegToRad( 92.5 ) ;
            datumChanged(  ) ;
        }
        ///<inheritdoc/>
        public override DRAROVEL_CSProjAbstract CreateCopy(
            ) 
        {
            DRAROVEL_CSProjChamberlinTrimetric self = this ;
            return new DRAROVEL_CSProjChamberlinTrimetric(
                self.EPSG, self.WKT
            ) ;
        }
        ///<inheritdoc/>
        public override void Project3D_Ref(
            ref DRAROVEL_Point3D _coords
            )
        {
            DRAROVEL_CSProjChamberlinTrimetric self = this ;

            Internal.PolarVector[] vectors = new Internal.PolarVector[3] ;
            double sinPhi = 0 ;
            double cosPhi = 0 ;
            double angle ;
            double lambda = 0 ;
            double phi = 0 ;

            double x;
            double y;
            self.projectPre( _coords, ref  lambda, ref  phi ) ;
            if (!FIsValid)
            {
                self.projectPost( ref  _coords, 1.7e+308 , 1.7e+308 ) ;
                return  ;
            }

            LorlaRel.RTL.__Global.SinCos( phi , ref  sinPhi, ref  cosPhi ) ;
            int m;
            int next;

            // For each vertex, computeVector gives the point's distance and azimuth from that
            // vertex. The azimuth is then made relative to the side's azimuth v_az, so its sign
            // shows which side of that side the point lies on.
            for ( m = 0 ; m <= 3 - 1 ; ++ m )
            {
                self.computeVector( phi - vertices[ m ].phi , vertices[ m ].cosphi , vertices[ m ].sinphi , cosPhi , sinPhi , lambda - vertices[ m ].lam ) ;

                vectors[ m ].I5AH = distance ;
                vectors[ m ].H5AA = azimuth ;
                // A zero distance means the point is vertex m. The loop stops with m at that
                // index, and the vertex's plane position is returned directly.
                if ( vectors[ m ].I5AH == 0 )
                    break ;
                vectors[ m ].H5AA = self.adjustLongitude( vectors[ m ].H5AA - vertices[ m ].v_az ) ;
            }


            if ( m < 3 )
                {
                    x = vertices[ m ].p_x ;
                    y = vertices[ m ].p_y ;
                } else {
                x = baseX;
                y = baseY;

                // Each pass places the point from vertex o. pointAngle gives the plane angle at
                // vertex o in the triangle formed by side o and the point's distances from o and
                // from the next vertex. A negative relative azimuth flips that angle to the other
                // side of the side.
                for (int o = 0, rtl_endVal_14 = 3 - 1; o <= rtl_endVal_14; ++ o )
                {
                    if ( o == 2 ){
                        next = 0 ;
                    }  else  {
                        next = o + 1 ;
                    }
                    angle = self.pointAngle( vertices[ o ].v_r , vectors[ o ].I5AH , vectors[ next ].I5AH ) ;
                    if ( vectors[ o ].H5AA < 0 )
                        angle = - angle ;
                    // The switch measures the direction from each side's plane orientation: from
                    // vertex 0 along the horizontal side 0, from vertex 1 relative to angle1, and
                    // from vertex 2 relative to angle2. It then adds that vertex's offset to the
                    // running sum.
                    switch ( o ) {
                        case 0 :
                            x += vectors[ o ].I5AH * LorlaRel.RTL.__Global.Cos( angle ) ;
                            y -= vectors[ o ].I5AH * LorlaRel.RTL.__Global.Sin( angle ) ;
                            break ;
                        case 1 :
                            angle = angle1 - angle ;
                            x -= vectors[ o ].I5AH * LorlaRel.RTL.__Global.Cos( angle ) ;
                            y -= vectors[ o ].I5AH * LorlaRel.RTL.__Global.Sin( angle ) ;
                            break ;
                        default :
                            angle = angle2 - angle ;
                            x += vectors[ o ].I5AH * LorlaRel.RTL.__Global.Cos( angle ) ;
                            y += vectors[ o ].I5AH * LorlaRel.RTL.__Global.Sin( angle ) ;
                            break ;
                    }
                }
                // The running sum began at baseX/baseY, the summed vertex positions, so dividing
                // by 3 gives the mean of the three estimates.
                x *= 0.3333333333333333 ;
                y *= 0.3333333333333333 ;
                }
            self.projectPost( ref  _coords, x , y ) ;
        }
        ///<inheritdoc/>
        public override DRAROVEL_CSProjAbstract.MetaClass GetMetaClass(
            ) 
        {
            return DRAROVEL_CSProjChamberlinTrimetric.MetaClass.Instance;
        }

        #region otherMethods

            /// <summary>
            /// Plane law of cosines: the angle between sides a and b, opposite c, from cos = (a² +
            /// b² − c²)/(2ab). Example: a = 3, b = 4, c = 5 gives acos(0) = π/2. Side sets whose
            /// cosine leaves [−1, 1] return the D5R2 marker.
            /// </summary>
            internal  double triangleAngle( double  a, double  b, double  c )
            {
                 DRAROVEL_CSProjChamberlinTrimetric self = this ;
                double angle = self.D5R2(0.5 * (a * a + b * b - c * c) / (a * b));
                return angle;
            }

        /// <summary>
        /// Same formula as triangleAngle, applied once per vertex for each projected point.
        /// Distances that break the triangle inequality also return the marker.
        /// </summary>
        internal  double pointAngle( double  a, double  b, double  c )
        {
             DRAROVEL_CSProjChamberlinTrimetric self = this ;
            double angle = self.D5R2(0.5 * (a * a + b * b - c * c) / (a * b));
            return angle;
        }
        #endregion otherMethods

    }

    /// <summary>
    /// Laborde Madagaskar Cylindrical projection.
    /// </summary>
    public class DRAROVEL_CSProjLabordeMadagaskar : DRAROVEL_CSProjAbstract
    {
        #region otherMethods
        #endregion otherMethods
#pragma warning disable 1591

        #region fields

            /// <summary>
            /// The exponent and constant map ellipsoid latitude to sphere latitude through their
            /// log-tangents. Both the forward formula and the inverse loop use them.
            /// </summary>
            internal double exponent;
            internal double constant;
            internal double sphereLat0;
            /// <summary>
            /// coefA and coefB form k = coefA − i·coefB for the cubic correction z − k·z³ on z = x
            /// + iy. coefC and coefD are the real part and the negated imaginary part of 3k², used
            /// for the fifth-order term of the inverse.
            /// </summary>
            internal double coefA;
            internal double coefB;
            internal double coefC;
            internal double coefD;
            internal int rectify;
            internal double radiusScaled;
        #endregion fields

        #region privateMethods

        /// <inheritdoc/>
        protected internal override void datumChanged(  ){
            DRAROVEL_CSProjLabordeMadagaskar self = this ;
            base.datumChanged(  ) ;
            FY0 = FParameters.ScaleFactor ;
            double azimuth = FParameters.Azimuth ;
            rectify = 1 ;
            double sinPhi0 = LorlaRel.RTL.__Global.Sin(FLat0);
            double rho,  nu;
            // work = 1 − e² sin² φ0, nu = 1/sqrt(work) and rho = FOneEs·nu/work, all taken at the
            // latitude of origin.
            double work = 1 - FEccentricitySq * sinPhi0 * sinPhi0;
            nu = 1 / LorlaRel.RTL.__Global.Sqrt(work);
            rho = FOneEs * nu / work;
            // Gaussian sphere radius sqrt(nu*rho) at the origin latitude, scaled by FK0. The
            // conformal latitude and exponent below make the ellipsoid-to-sphere map exact in
            // scale at FLat0.
            radiusScaled = FK0 * LorlaRel.RTL.__Global.Sqrt(nu * rho);
            // sphereLat0 = atan(sqrt(rho/nu)·tan φ0) is the origin's latitude on the sphere, and
            // exponent = sin φ0 / sin sphereLat0. With e² = 0.0067 and φ0 = −18.9°, sphereLat0 ≈
            // −18.85° and exponent ≈ 1.0027.
            sphereLat0 = LorlaRel.RTL.__Global.ArcTan(
                LorlaRel.RTL.__Global.Sqrt(rho / nu) * LorlaRel.RTL.__Global.Tan(FLat0)
                );
            exponent = sinPhi0 / LorlaRel.RTL.__Global.Sin( sphereLat0 ) ;
            work = FEccentricity * sinPhi0;
            // Chosen so that the conformal latitude of FLat0 comes out as exactly sphereLat0 in the
            // forward formula. Changing the exponent without also changing this shifts every y
            // value.
            constant = 0.5 * FEccentricity * exponent *
                LorlaRel.RTL.__Global.Ln((1 + work) / (1 - work)) +
                -exponent * LorlaRel.RTL.__Global.Ln(LorlaRel.RTL.__Global.Tan(0.7853981633974483 +
                0.5 * FLat0)) +
                LorlaRel.RTL.__Global.Ln(LorlaRel.RTL.__Global.Tan(0.7853981633974483 + 0.5 * sphereLat0)) ;
            // With α the azimuth, coefB starts as 1/(12·radiusScaled²). coefA becomes (1 − cos 2α)
            // times that, coefB becomes sin 2α times it, and coefC and coefD are then formed from
            // those two.
            work = azimuth + azimuth;
            coefB = 1 / (12 * radiusScaled * radiusScaled);
            coefA = (1 - LorlaRel.RTL.__Global.Cos(work)) * coefB;
            coefB *= LorlaRel.RTL.__Global.Sin(work);
            coefC = 3 * (coefA * coefA - coefB * coefB);
            coefD = 6 * coefA * coefB;
            self.set_Validity( FParameters.CentralMeridian , 0.17435839227423353 , FParameters.LatitudeOfOrigin , 0.17435839227423353 ) ;
        }

        #endregion privateMethods

        #region METACLASS
        ///<inheritdoc/>
        public class MetaClass : DRAROVEL_CSProjAbstract.MetaClass
        {
             protected internal MetaClass() : base()
            {
            }

            static MetaClass()
            {
                // Singleton again: Instance is built once and returned by GetMetaClass, and @new
                // creates projections through the (EPSG, WKT) constructor.
                Instance = new DRAROVEL_CSProjLabordeMadagaskar.MetaClass();
            }

            ///<summary>MetaClass instance.</summary>
            public static readonly DRAROVEL_CSProjLabordeMadagaskar.MetaClass Instance;

            /// <inheritdoc/>
            public override System.Type ActualType() {
                return typeof( DRAROVEL_CSProjLabordeMadagaskar );
            }

            /// <inheritdoc/>
            public override object @new(
                int _epsg, string _wkt
                )
            {
                return new DRAROVEL_CSProjLabordeMadagaskar(
                    _epsg, _wkt
                    );
            }
        }
        #endregion //METACLASS
        ///<inheritdoc/>
        public DRAROVEL_CSProjLabordeMadagaskar(
            int      _epsg, string _wkt
            ) : base( _epsg, _wkt )
        {

            // Defaults for latitude of origin, central meridian and azimuth are set before
            // datumChanged. The azimuth alone decides coefA and coefB.
            FSubtype            = DRAROVEL_CSProjType.CylindricalOblique ;
            FParametersSet      = 264207;
            FIsPureCylindrical  = false ;
            FIsRevertible       = true  ;
            FIsEllipsoid        = true  ;
            FIsSpheroid         = true ;
            FDescription        ="" ;
            FParameters.LatitudeOfOrigin    = LorlaRel.RTL.__Global.DegToRad( - 18.9 ) ;
            FParameters.CentralMeridian     = LorlaRel.RTL.__Global.DegToRad( 46.43722917 ) ;
            FParameters.Azimuth             = LorlaRel.RTL.__Global.DegToRad( 18.9 ) ;
            datumChanged(  ) ;
        }
        ///<inheritdoc/>
        public override DRAROVEL_CSProjAbstract CreateCopy(
            ) 
        {
            DRAROVEL_CSProjLabordeMadagaskar self = this ;
            return new DRAROVEL_CSProjLabordeMadagaskar(
                self.EPSG, self.WKT
            ) ;
        }
        ///<inheritdoc/>
        public override void Project3D_Ref(
            ref DRAROVEL_Point3D _coords
            )
        {
            DRAROVEL_CSProjLabordeMadagaskar self = this ;

            double sphereLat;
            double partA;
            double partB;
            double cosLat;
            double sinLat;
            double cosSq;
            double deltaLat;
            double sinSq;
            double coefTwo;
            double coefFour, y;
            double coefThree;
            double coefOne;
            double coefFive;
            double square, x;
            double lambda = 0 ;
            double phi = 0 ;
            self.projectPre( _coords, ref  lambda, ref  phi ) ;
            if (!FIsValid)
            {
                self.projectPost( ref  _coords, 1.7e+308 , 1.7e+308 ) ;
                return  ;
            }

            // exponent·ln tan(π/4 + φ/2), minus the eccentricity term, plus constant gives ln
            // tan(π/4 + sphereLat/2), which 2(atan(exp(·)) − π/4) inverts. The variable square
            // holds e·sin φ here and is reused for λ² and then x².
            partA = exponent * LorlaRel.RTL.__Global.Ln(LorlaRel.RTL.__Global.Tan(0.7853981633974483 +
            0.5 * phi));
            square = FEccentricity * LorlaRel.RTL.__Global.Sin(phi);
            partB = 0.5 * FEccentricity * exponent * LorlaRel.RTL.__Global.Ln((1 + square) / (1 - square));
            sphereLat = 2 * (LorlaRel.RTL.__Global.ArcTan(
                LorlaRel.RTL.__Global.Exp(partA - partB + constant)) - 0.7853981633974483);
            // The series below are in powers of lambda, with coefficients from the sphere
            // latitude. coefFive is overwritten twice, ending as the λ⁴ coefficient of x before it
            // is reused as y².
            deltaLat = sphereLat - sphereLat0;
            cosLat = LorlaRel.RTL.__Global.Cos(sphereLat);
            cosSq = cosLat * cosLat;
            sinLat = LorlaRel.RTL.__Global.Sin(sphereLat);
            sinSq = sinLat * sinLat;
            coefOne = exponent * cosLat;
            coefTwo = 0.5 * exponent * coefOne * sinLat;
            coefFour = coefTwo * exponent * exponent * (5 * cosSq - sinSq) / 12;
            coefFive = coefOne * exponent * exponent;
            coefThree = coefFive * (cosSq - sinSq) / 6;
            coefFive = coefFive * exponent * exponent * (5 * cosSq * cosSq + sinSq * (sinSq - 18 * cosSq)) / 120;
            square = lambda * lambda;
            // Odd powers of lambda go to x and even powers to y, up to λ⁵ and λ⁴. At lambda = 0
            // this gives x = 0 and y = radiusScaled·deltaLat.
            x = radiusScaled * lambda * (coefOne + square * (coefThree + square * coefFive));
            y = radiusScaled * (deltaLat + square * (coefTwo + square * coefFour));
            // partA and partB are −Re z³ and −Im z³ for z = x + iy, with coefFive now holding y².
            // The next two lines therefore compute z − (coefA − i·coefB)·z³.
            square = x * x;
            coefFive = y * y;
            partA = 3 * x * coefFive - x * square;
            partB = y * coefFive - 3 * square * y;
            x = x + coefA * partA + coefB * partB;
            y = y + coefA * partB - coefB * partA;
            self.projectPost( ref  _coords, x , y ) ;
        }
        ///<inheritdoc/>
        public override void Unproject3D_Ref(
            ref DRAROVEL_Point3D _coords
            )
        {
            DRAROVEL_CSProjLabordeMadagaskar self = this ;

            double xSq;

            double ySq;

            double cubicRe;
            double cubicIm;

            double quinticRe;
            double quinticIm;

            double work;
            double tanSq;
            double sphereLat;
            double phi;

            double eSinPhi;
            double radiusSq, coefN;

            double coefO;
            double coefP;

            double coefR;
            double rho;

            double scale;

            int iteration;
            double longitude;
            double latitude;
            double x = 0 ;
            double y = 0 ;
            self.unprojectPre( _coords, ref  x, ref  y ) ;

            // Reverses the cubic correction: if w = z − k·z³, then z ≈ w + k·w³ + 3k²·w⁵ with k =
            // coefA − i·coefB. cubicRe and cubicIm are −Re w³ and −Im w³, and quinticRe and
            // quinticIm are Re w⁵ and Im w⁵, so the two updates below form exactly these terms.
            xSq = x * x;

            ySq = y * y;

            cubicRe = 3 * x * ySq - x * xSq;
            cubicIm = y * ySq - 3 * xSq * y;

            quinticRe = x * (5 * ySq * ySq + xSq * ( - 10 * ySq + xSq ));
            quinticIm = y * (5 * xSq * xSq + ySq * ( - 10 * xSq + ySq ));

            x = x - coefA * cubicRe - coefB * cubicIm + coefC * quinticRe + coefD * quinticIm;

            y = y + coefB * cubicRe - coefA * cubicIm - coefD * quinticRe + coefC * quinticIm;

            // The corrected y gives the sphere latitude directly. phi starts from it, shifted by
            // the origin's difference FLat0 − sphereLat0.
            sphereLat = sphereLat0 + y / radiusScaled;
            phi = sphereLat + FLat0 - sphereLat0;


            // Each pass sends phi through the forward sphere-latitude formula and adds the gap to
            // sphereLat, with cubicRe and cubicIm reused for the two log terms. The loop stops
            // once a step is below 1e-7 or after 21 passes, and keeps the last phi either way
            // without setting an error.
            iteration = 20;
            do
            {
                cubicRe = self.exponent * LorlaRel.RTL.__Global.Ln(LorlaRel.RTL.__Global.Tan(0.7853981633974483 +
                0.5 * phi));

                eSinPhi = LorlaRel.RTL.__Global.Sin(phi);
                eSinPhi = self.FEccentricity * eSinPhi;

                cubicIm = 0.5 * self.FEccentricity * self.exponent * LorlaRel.RTL.__Global.Ln((1 + eSinPhi) / (1 - eSinPhi));
                work = sphereLat - 2 * (LorlaRel.RTL.__Global.ArcTan(
                    LorlaRel.RTL.__Global.Exp(cubicRe - cubicIm + self.constant)) - 0.7853981633974483);

                phi = phi + work;

                if (LorlaRel.RTL.__Global.Abs(work) < 1e-07)
                    break;
                iteration --;
            } while( iteration >= 0 ) ;

            // eSinPhi holds sin φ first and then e·sin φ. rho = FOneEs/work^1.5 at the found
            // latitude feeds the x-series coefficients.
            eSinPhi = LorlaRel.RTL.__Global.Sin(phi);
            eSinPhi = self.FEccentricity * eSinPhi;
            work = 1 - eSinPhi * eSinPhi;

            rho = self.FOneEs / (work * LorlaRel.RTL.__Global.Sqrt(work));

            work = LorlaRel.RTL.__Global.Tan(sphereLat);
            tanSq = work * work;
            radiusSq = self.radiusScaled * self.radiusScaled;

            // The x coordinate is handled by series: latitude gets −coefN·x² + coefO·x⁴, and
            // longitude is x·(coefP − coefR·x² + ySq·x⁴), with ySq reused to hold the fifth-order
            // coefficient. At x = 0 the result is phi itself and longitude 0.
            scale = rho * self.FK0 * self.radiusScaled;
            coefN = work / (2 * scale);
            coefO = (5 + 3 * tanSq) * work / (24 * scale * radiusSq);

            scale = LorlaRel.RTL.__Global.Cos(sphereLat) * self.radiusScaled * self.exponent;
            coefP = 1 / scale;
            scale = scale * radiusSq;
            coefR = (1 + 2 * tanSq) / (6 * scale);
            ySq = (5 + tanSq * (28 + 24 * tanSq)) / (120 * scale * radiusSq);

            xSq = x * x;
            latitude = phi + xSq * ( - coefN + coefO * xSq ) ;
            longitude = x * (coefP + xSq * ( - coefR + xSq * ySq ));
            self.unprojectPost( ref  _coords, longitude , latitude ) ;
        }
        ///<inheritdoc/>
        public override DRAROVEL_CSProjAbstract.MetaClass GetMetaClass(
            ) 
        {
            return DRAROVEL_CSProjLabordeMadagaskar.MetaClass.Instance;
        }

        #region otherMethods
        #endregion otherMethods

    }
}
