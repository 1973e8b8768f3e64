/*
 * Implements eight spherical map projections as subclasses of DRAROVEL_CSProjAbstract, and all of
 * them follow one pattern. Each constructor sets capability flags and then calls datumChanged,
 * which recomputes cached constants and, in five of the classes, sets the validity window.
 * Project3D_Ref takes an angle pair from projectPre, computes planar x and y, and passes them to
 * projectPost. The four revertible classes also override Unproject3D_Ref, which runs unprojectPre,
 * inverts the formula and calls unprojectPost. Failures set FError to 100 and emit 1.7E+308 for
 * both outputs; DRAROVEL_CSProjVanDerGrinten_III reuses its parent's projection through FMode.
 */
using System;

using LorlaRel.RENNORIX;

namespace LorlaRel.RENNORIX
{

    // <summary>
    // CSProj class for projected coordinate system - Van der Grinten I
    // </summary>
    public class DRAROVEL_CSProjVanDerGrinten_I : DRAROVEL_CSProjAbstract
    {
        // <summary>
        // Meta class.
        // </summary>
        public new class MetaClass : DRAROVEL_CSProjAbstract.MetaClass
        {
            // <summary>
            // Singleton instance.
            // </summary>
            public static readonly MetaClass Instance;

            // <summary>
            // Constructor.
            // </summary>
            protected internal MetaClass()
                : base()
            { }

            /// <summary>
            /// Runs once before Instance is first read, so every GetMetaClass call on this class
            /// returns the same object.
            /// </summary>
            static MetaClass()
            {
                Instance = new DRAROVEL_CSProjVanDerGrinten_I.MetaClass();
            }

            // <inheritdoc/>
			public override Type ActualType()
            {
                // Lets a caller learn the concrete projection class from the shared singleton
                // without creating a projection.
                return typeof(DRAROVEL_CSProjVanDerGrinten_I);
            }

            // <inheritdoc/>
            public override Object @new( int _epsg, string _wkt )
            {
                // Factory reached through the meta class, so a caller that holds only a MetaClass
                // can build a projection from an EPSG code and WKT.
                return new DRAROVEL_CSProjVanDerGrinten_I( _epsg, _wkt ) ;
            }
        }

        // <summary>
        // Called after a datum is set to recalculate all parameters.
        // </summary>
        protected internal override void datumChanged()
        {
            base.datumChanged();
            // Runs after base.datumChanged so that it reads the current
            // FParameters.CentralMeridian. It passes that meridian with 180 degrees less
            // SPAN_DELTA, then 0 with 90 degrees less SPAN_DELTA, with both spans converted by
            // DegToRad.
            set_Validity(FParameters.CentralMeridian, LorlaRel.RTL.__Global.DegToRad(180) - SPAN_DELTA, 0, LorlaRel.RTL.__Global.DegToRad(90) - SPAN_DELTA);
        }

        // <summary>
        // Create an instance of DRAROVEL_CSProjAbstract
        // </summary>
        // <param name="_epsg">
        // EPSG code of the projection
        // </param >
        //  <param name="_wkt">
        // WKT code of the projection.
        // </param>
        public DRAROVEL_CSProjVanDerGrinten_I(int  _epsg, string _wkt) : base(_epsg, _wkt)
        {
            // FIsRevertible is true and Unproject3D_Ref is overridden below. FIsSpheroid true and
            // FIsEllipsoid false go with formulas that contain no ellipsoid terms.
            FSubtype                      = DRAROVEL_CSProjType.Miscellaneous;
            // Lists only the central meridian and the false origin; this class reads no standard
            // parallel.
            FParametersSet                = DRAROVEL_CSProjParametersSet.CentralMeridian + DRAROVEL_CSProjParametersSet.FalseEasting + DRAROVEL_CSProjParametersSet.FalseNorthing;
            FIsPureCylindrical            = false;
            FIsRevertible                 = true ;
            FIsEllipsoid                  = false;
            FIsSpheroid                   = true;
            FDescription                  = "";

            // Called last, so that all flags above are assigned before the validity window is
            // computed.
            datumChanged();
        }

        // <inheritdoc/>
		public override DRAROVEL_CSProjAbstract CreateCopy()
        {
            // Builds a fresh instance from EPSG and WKT alone; the constructor reruns
            // datumChanged, so derived state is recomputed rather than copied.
            DRAROVEL_CSProjAbstract obj = new DRAROVEL_CSProjVanDerGrinten_I(EPSG, WKT);
            return obj;
        }

        // <inheritdoc/>
		public override void Project3D_Ref( ref DRAROVEL_Point3D _coords )
        {
            double theta, st, ct, g, g2, x, y ;
            double x1 = 0, y1 = 0 ;


            // projectPre fills x1 (horizontal angle) and y1 (vertical angle). Both are treated as
            // radians here, since y1 is scaled by pi/2 below.
            projectPre( _coords, ref x1, ref y1 ) ;
            // An input outside the validity window, where FIsValid is false after projectPre,
            // yields 1.7E+308 for both outputs instead of a point.
            if ( !FIsValid ) {
                projectPost( ref _coords, 1.7E+308, 1.7E+308 ) ;
                return ;
            }

            // ct is the normalized latitude |y1|/(pi/2): 0 at the equator and 1 at a pole. For
            // example, y1 = pi/4 gives ct = 0.5.
            ct = LorlaRel.RTL.__Global.Abs( y1/( System.Math.PI / 2 ) );
            // A value above 1 by more than LOOSE_EPSILON fails with error 100. A smaller overshoot
            // is treated as rounding and clamped to 1, which keeps ArcSin below inside its domain.
            if ( ct - LOOSE_EPSILON > 1 ) {
                FError = 100 ;
                projectPost( ref _coords, 1.7E+308, 1.7E+308 ) ;
                return ;
            }
            else if ( ct > 1 ) {
                ct = 1 ;
            }
            // On the equator the horizontal coordinate passes through unchanged, so x1 = pi gives
            // x = pi and y = 0.
            if ( LorlaRel.RTL.__Global.Abs( y1 ) <= LOOSE_EPSILON ) {          /* Plane */
                x    = x1 ;
                y    = 0 ;
            }
            else if ( LorlaRel.RTL.__Global.Abs( x1 ) <= LOOSE_EPSILON ||
                      LorlaRel.RTL.__Global.Abs( ct - 1 ) < LOOSE_EPSILON ) {  /* Meridian */
                // Central meridian or pole: x is 0 and y = pi*tan(asin(ct)/2). A pole (ct = 1)
                // gives pi*tan(pi/4) = pi. Splitting these out keeps the general branch from
                // dividing by x1 = 0, and from the 0/0 that ct = 1 would cause in g below.
                x    = 0 ;
                y    = System.Math.PI * LorlaRel.RTL.__Global.Tan( .5 * LorlaRel.RTL.__Global.ArcSin( ct ) );
                if ( y1 < 0 )
                    y = -y ;
            } else {
                // theta is half of |pi/x1 - x1/pi|. It is 0 at |x1| = pi and grows without bound
                // as x1 nears 0.
                theta = 0.5 * LorlaRel.RTL.__Global.Abs( ( System.Math.PI/x1 -
                                      x1/(System.Math.PI) ) ) ;
                st     = theta * theta ;
                // g first holds sqrt(1 - ct*ct) and is then divided by (ct + g - 1). At ct = 1
                // that denominator would be 0, which is the case excluded above.
                g      = LorlaRel.RTL.__Global.Sqrt( 1 - ct * ct );
                g      = g/(ct + g - 1);
                g2     = g * g;
                // ct is reused here: it becomes g*(2/ct - 1) and then that value squared, so from
                // this point on it no longer holds the normalized latitude.
                ct     = g * ( 2.0/ct - 1 );
                ct     = ct * ct;
                // x temporarily holds g minus that square, and g becomes that square plus st. x is
                // then solved as pi*(theta*x + sqrt(st*x*x - g*(g2 - ct)))/g, taking the plus-sign
                // root.
                x      = g - ct ;
                g      = ct + st ;
                x      = System.Math.PI * ( theta * x + LorlaRel.RTL.__Global.Sqrt( st * x * x - g *
                                       ( g2 - ct ) ) )/g ;
                // The formula yields a magnitude, and the sign of x1 is restored here, so the
                // result is symmetric about the central meridian.
                if ( x1 < 0 )
                    x    = -x ;
                // y is derived from the finished x: 1 - |x/pi|*(|x/pi| + 2*theta) is the squared
                // normalized height, and pi times its root is y.
                y      = LorlaRel.RTL.__Global.Abs( x/System.Math.PI ) ;
                y      = 1- y * (y + 2 * theta) ;
                // A value below -LOOSE_EPSILON cannot be a square and fails with error 100. A
                // small negative from rounding is set to 0, which needs no sign.
                if ( y < -LOOSE_EPSILON ) {
                    FError = 100 ;
                    projectPost( ref _coords, 1.7E+308, 1.7E+308 ) ;
                    return ;
                }
                else if ( y < 0 ) {
                    y = 0 ;
                }
                else if ( y1 < 0 ) {
                    y = -LorlaRel.RTL.__Global.Sqrt( y ) * System.Math.PI ;
                }
                else {
                    y = LorlaRel.RTL.__Global.Sqrt( y ) * System.Math.PI ;
                }
            }

            // Every successful branch reaches this single call with its planar pair.
            projectPost( ref _coords, x, y ) ;
        }


        // <inheritdoc/>
		public override void Unproject3D_Ref( ref DRAROVEL_Point3D _coords )
        {
            // Inverts in closed form: the vertical result comes from the trigonometric solution of
            // a cubic, and the horizontal result from a square-root formula in x1 and y1.
            double phi, lambda, xx, yy, c1, c2, c3, d, d2, d7c1, d7c1sph3, a0,
                   a1, a2 ;
            double x1 = 0, y1 = 0 ;

            unprojectPre( _coords, ref x1, ref y1 ) ;

            xx = x1 * x1;
            // c3 starts as |y1| and is later overwritten with a cubic coefficient.
            c3 = LorlaRel.RTL.__Global.Abs( y1 ) ;
            // On the equator lambda is 0 and a2 simplifies to (x1*x1 + pi*pi) squared. Then phi =
            // (x1*x1 - pi*pi + x1*x1 + pi*pi)/(2*x1) = x1, which undoes the forward equator branch
            // exactly.
            if ( c3 < LOOSE_EPSILON ) {
                lambda = 0 ;
                a2     = xx * xx + 2 * System.Math.PI * System.Math.PI *
                         ( xx + ( System.Math.PI / 2 ) * System.Math.PI ) ;
                // x1 near 0 is handled separately because phi divides by x1.
                if ( LorlaRel.RTL.__Global.Abs( x1 ) <= LOOSE_EPSILON )
                    phi = 0 ;
                else
                    phi = 0.5 * ( xx - System.Math.PI*System.Math.PI +
                                  LorlaRel.RTL.__Global.Sqrt( a2 ) )/x1 ;
                // phi, computed from x1, goes first and lambda, computed from y1, goes second.
                // This matches the lon-then-lat order the Wagner and Winkel inverses use.
                unprojectPost( ref _coords, phi, lambda ) ;
                return ;
            }

            // d7c1 is x1*x1 + y1*y1 and d2 is its square. c1, c2 and the recomputed c3 are the
            // coefficients of the cubic whose root yields lambda, with c3 normalized by c2.
            yy    = y1 * y1 ;
            d7c1  = xx + yy ;
            d2    = d7c1 * d7c1 ;
            c1    = -System.Math.PI * c3 * ( d7c1 + System.Math.PI * System.Math.PI ) ;
            d7c1sph3 = System.Math.PI * c3 ;
            c2    = d2 + 2 * System.Math.PI * ( c3  * d7c1 + System.Math.PI * ( yy +
                               System.Math.PI*( c3 + ( System.Math.PI / 2 ) ) ) ) ;
            c3    = c1 + System.Math.PI * System.Math.PI * ( d7c1 - 3 * yy ) ;
            c3    = c3/c2 ;
            // a1 = c1/c2 - c3*c3/3 is the linear coefficient once the quadratic term is removed by
            // a shift of -c3/3. d = 2*sqrt(-a1/3) is the amplitude of the trigonometric root and
            // needs a1 <= 0.
            a1    = c1/c2 - .3333333333333333333333333333333 * c3 * c3 ;
            d     = 2 * LorlaRel.RTL.__Global.Sqrt( -.3333333333333333333333333333333 * a1 ) ;
            // a0 is the constant term of the reduced cubic, and 0.0740740... is 2/27. The squared
            // d7c1sph3 here still holds pi*|y1| from above, so that temporary must not change
            // before this line.
            a0    = 0.074074074074074074074074074074074 *
                    c3 * c3 * c3 + ( d7c1sph3 * d7c1sph3 - .3333333333333333333333333333333 *
                     c3 * c1 ) / c2 ;
            // d7c1sph3 is reused once more, now as the cosine argument 3*a0/(a1*d).
            d7c1sph3 = 3 * a0/( a1*d ) ;
            a2    = LorlaRel.RTL.__Global.Abs(d7c1sph3) ;
            // A magnitude above 1 by more than LOOSE_EPSILON has no real trigonometric root and
            // fails with error 100 in the else branch. A smaller overshoot is replaced by the
            // angle ArcCos gives at the boundary: 0 for positive and pi for negative.
            if ( a2 - LOOSE_EPSILON <= 1 ) {
                if ( a2 > 1 )
                    if ( d7c1sph3 > 0 )
                        d7c1sph3 = 0 ;
                    else
                        d7c1sph3 = System.Math.PI ;
                else
                    {
                    d7c1sph3 = LorlaRel.RTL.__Global.ArcCos( d7c1sph3 );
                    }
                // cos(t/3 + 4*pi/3) equals -cos(t/3 + pi/3), so this takes the root pi*(-d*cos(t/3
                // + pi/3) - c3/3). At t = 0 the cosine term is cos(4*pi/3) = -0.5.
                lambda = System.Math.PI * ( d * LorlaRel.RTL.__Global.Cos( d7c1sph3 *
                           .3333333333333333333333333333333 + 4 * System.Math.PI / 3 ) - .333333333333333333333333333333333*c3 ) ;
                // The cubic was built from |y1|, so the sign of y1 is applied only at the end.
                if ( y1 < 0 )
                    lambda = -lambda ;
                // a2 is the discriminant of the horizontal formula, (x1*x1 + y1*y1) squared plus
                // 2*pi*pi*(x1*x1 - y1*y1) plus pi to the fourth.
                a2     = d2 + 2 * System.Math.PI * System.Math.PI * ( xx - yy +
                                                        ( System.Math.PI / 2 ) * System.Math.PI ) ;
                // Points with x1 near 0 get phi = 0 directly, which avoids the division by x1.
                if ( LorlaRel.RTL.__Global.Abs( x1) < LOOSE_EPSILON )
                    phi     = 0 ;
                else
                    {
                    // A non-positive discriminant drops the square-root term instead of taking the
                    // root of a negative value.
                    if ( a2 <= 0 ) {
                        phi     = 0.5 * ( d7c1 - System.Math.PI*System.Math.PI )/x1 ;
                    }
                    else
                        {
                        phi     = 0.5 * ( d7c1 - System.Math.PI*System.Math.PI +
                                 LorlaRel.RTL.__Global.Sqrt( a2 ) )/x1 ;
                        }
                    }
            }
            else {
                // The inverse writes the same 1.7E+308 pair through unprojectPost that the forward
                // path writes through projectPost.
                FError = 100 ;
                unprojectPost( ref _coords, 1.7E+308, 1.7E+308 ) ;
                return ;
            }

            unprojectPost( ref _coords, phi, lambda ) ;
        }

         // <summary>
        // Return this class meta class.
        // </summary>
        // <returns>
        // Meta class
        // </returns>
        public override DRAROVEL_CSProjAbstract.MetaClass GetMetaClass()
        {
            // The override returns this class's own nested Instance, so even a call through a base
            // reference yields the meta class of the runtime type.
            return MetaClass.Instance;
        }
    }

        // <summary>
        // CSProj class for projected coordinate system - Van der Grinten II
        // </summary>
    public class DRAROVEL_CSProjVanDerGrinten_II : DRAROVEL_CSProjAbstract
    {
        /// <summary>
        /// Read only by Project3D_Ref. The constructor sets it to 0 before datumChanged, and a
        /// derived constructor may overwrite it afterwards.
        /// </summary>
        internal int FMode ;

        // <summary>
        // Meta class.
        // </summary>
        public new class MetaClass : DRAROVEL_CSProjAbstract.MetaClass
        {
            // <summary>
            // Singleton instance.
            // </summary>
            public static readonly MetaClass Instance;

            // <summary>
            // Constructor.
            // </summary>
            protected internal MetaClass()
                : base()
            { }

            static MetaClass()
            {
                // Creates the singleton of this class's own MetaClass, which is a separate object
                // from the DRAROVEL_CSProjVanDerGrinten_III meta class derived from it.
                Instance = new DRAROVEL_CSProjVanDerGrinten_II.MetaClass();
            }

            // <inheritdoc/>
			public override Type ActualType()
            {
                return typeof(DRAROVEL_CSProjVanDerGrinten_II);
            }

            // <inheritdoc/>
            public override Object @new( int _epsg, string _wkt )
            {
                return new DRAROVEL_CSProjVanDerGrinten_II( _epsg, _wkt ) ;
            }
        }

        // <summary>
        // Called after a datum is set to recalculate all parameters.
        // </summary>
        protected internal override void datumChanged()
        {
            // Only runs the base recalculation: no constant is cached and set_Validity is not
            // called here.
            base.datumChanged();
        }

        // <summary>
        // Create an instance of DRAROVEL_CSProjAbstract
        // </summary>
        // <param name="_epsg">
        // EPSG code of the projection
        // </param >
        //  <param name="_wkt">
        // WKT code of the projection.
        // </param>
        public DRAROVEL_CSProjVanDerGrinten_II(int  _epsg, string _wkt) : base(_epsg, _wkt)
        {
            FSubtype                      = DRAROVEL_CSProjType.Miscellaneous;
            FParametersSet                = DRAROVEL_CSProjParametersSet.CentralMeridian + DRAROVEL_CSProjParametersSet.FalseEasting + DRAROVEL_CSProjParametersSet.FalseNorthing;
            FIsPureCylindrical            = false;
            // Not revertible, and this class overrides no Unproject3D_Ref.
            FIsRevertible                 = false ;
            FIsEllipsoid                  = false;
            FIsSpheroid                   = true;
            FDescription                  = "";

            // Assigned before datumChanged. The DRAROVEL_CSProjVanDerGrinten_III constructor body
            // runs after this one and sets the value to 1.
            FMode = 0;

            datumChanged();
        }

        // <inheritdoc/>
		public override DRAROVEL_CSProjAbstract CreateCopy()
        {
            DRAROVEL_CSProjAbstract obj = new DRAROVEL_CSProjVanDerGrinten_II(EPSG, WKT);
            return obj;
        }

        // <inheritdoc/>
		public override void Project3D_Ref( ref DRAROVEL_Point3D _coords )
        {
            double ct, a, al, bot, x, y ;
            double x1 = 0, y1 = 0 ;

            projectPre( _coords, ref x1, ref y1 ) ;
            if ( !FIsValid ) {
                projectPost( ref _coords, 1.7E+308, 1.7E+308 ) ;
                return ;
            }

            // 0.6366197723675814 is 2/pi, so ct is |y1|/(pi/2) as in
            // DRAROVEL_CSProjVanDerGrinten_I, and y1 = pi/2 gives ct = 1.
            ct = LorlaRel.RTL.__Global.Abs( .6366197723675814*y1 ) ;
            // bot is sqrt(1 - ct*ct). A negative argument, when ct exceeds 1, is clamped to 0
            // instead of failing, so this class never sets FError.
            bot = 1 - ct * ct ;                     /* Bottom */
            if ( bot < 0 )                        /* Bottom < 0 */
                bot = 0 ;
            else
                bot = LorlaRel.RTL.__Global.Sqrt( bot ) ;/* bottom = sqrt( bottom ) */
            // On the central meridian both modes share y = pi*ct/(1 + bot), signed like y1. The
            // pole (ct = 1, bot = 0) maps to pi and the equator to 0.
            if ( LorlaRel.RTL.__Global.Abs( x1 ) < LOOSE_EPSILON ) {         /* x == 0 */
                x    = 0 ;
                if ( y1 < 0 )
                    y = System.Math.PI*-ct/(1+bot) ;
                else
                    y = System.Math.PI*ct/(1+bot) ;
            }
            else {
                // al is half of |pi/x1 - x1/pi|, the same quantity as theta in
                // DRAROVEL_CSProjVanDerGrinten_I, and is 0 at |x1| = pi.
                al    = .5 * LorlaRel.RTL.__Global.Abs( System.Math.PI/x1-x1/System.Math.PI ) ;
                // FMode selects the formula: 0 in this class, and 1 set by the derived class
                // DRAROVEL_CSProjVanDerGrinten_III.
                if ( FMode == 1 ) {
                    // In mode 1, a = ct/(1 + bot) sets the height y = pi*a from y1 alone, matching
                    // the central-meridian value. For example, the equator (a = 0) with x1 = pi
                    // (al = 0) gives x = pi*sqrt(1) = pi.
                    a    = ct/( 1 + bot ) ;
                    x    = System.Math.PI*( LorlaRel.RTL.__Global.Sqrt( al*al + 1 - a * a ) - al);
                    y    = System.Math.PI*a ;
                }
                else
                    {
                    // In mode 0, a is the horizontal fraction built from bot, al and ct. At the
                    // equator (ct = 0, bot = 1) with x1 = pi (al = 0), a = 1 and x = pi.
                    a    = ( bot * LorlaRel.RTL.__Global.Sqrt( 1 + al * al ) - al*bot*bot)/( 1 + al * al
                       * ct * ct ) ;
                    x    = System.Math.PI*a ;
                    // The 1e-10 inside the root lets a bracket that rounds slightly negative still
                    // give a real value. It also lifts y a little: in the equator example above
                    // the bracket is 0 and y becomes pi*1e-5, about 3.1e-5.
                    y    = System.Math.PI*LorlaRel.RTL.__Global.Sqrt( 1 - a * ( a+2*al )+1e-10 ) ;
                    }
                // Both modes compute magnitudes, so the signs of x1 and y1 are restored here.
                if ( x1 < 0 )
                    x    = -x ;
                if ( y1 < 0 )
                    y    = -y ;
            }

            projectPost( ref _coords, x, y ) ;
        }

         // <summary>
        // Return this class meta class.
        // </summary>
        // <returns>
        // Meta class
        // </returns>
        public override DRAROVEL_CSProjAbstract.MetaClass GetMetaClass()
        {
            return MetaClass.Instance;
        }
    }

    // <summary>
    // CSProj class for projected coordinate system - Van der Grinten III
    // </summary>
    public class DRAROVEL_CSProjVanDerGrinten_III : DRAROVEL_CSProjVanDerGrinten_II
    {
        // <summary>
        // Meta class.
        // </summary>
        public new class MetaClass : DRAROVEL_CSProjVanDerGrinten_II.MetaClass
        {
            // <summary>
            // Singleton instance.
            // </summary>
            public static readonly MetaClass Instance;

            // <summary>
            // Constructor.
            // </summary>
            protected internal MetaClass()
                : base()
            { }

            static MetaClass()
            {
                // The new MetaClass hides the parent's Instance, so GetMetaClass below returns the
                // DRAROVEL_CSProjVanDerGrinten_III singleton.
                Instance = new DRAROVEL_CSProjVanDerGrinten_III.MetaClass();
            }

            // <inheritdoc/>
			public override Type ActualType()
            {
                // Reports the derived type even though the projection code is inherited.
                return typeof(DRAROVEL_CSProjVanDerGrinten_III);
            }


            // <inheritdoc/>
            public override Object @new( int _epsg, string _wkt )
            {
                return new DRAROVEL_CSProjVanDerGrinten_III( _epsg, _wkt ) ;
            }
        }

        // <summary>
        // Called after a datum is set to recalculate all parameters.
        // </summary>
        protected internal override void datumChanged()
        {
            // Passes up the chain; the parent's datumChanged only calls the base too, so nothing
            // is cached.
            base.datumChanged();
        }

        // <summary>
        // Create an instance of DRAROVEL_CSProjAbstract
        // </summary>
        // <param name="_epsg">
        // EPSG code of the projection
        // </param >
        //  <param name="_wkt">
        // WKT code of the projection.
        // </param>
        public DRAROVEL_CSProjVanDerGrinten_III(int  _epsg, string _wkt) : base(_epsg, _wkt)
        {
            // The parent constructor has already run and called datumChanged with FMode 0. These
            // assignments repeat the parent's flag values before the mode changes.
            FSubtype                      = DRAROVEL_CSProjType.Miscellaneous;
            FParametersSet                = DRAROVEL_CSProjParametersSet.CentralMeridian + DRAROVEL_CSProjParametersSet.FalseEasting + DRAROVEL_CSProjParametersSet.FalseNorthing;
            FIsPureCylindrical            = false;
            FIsRevertible                 = false ;
            FIsEllipsoid                  = false;
            FIsSpheroid                   = true;
            FDescription                  = "";

            // Switches the inherited Project3D_Ref to its mode-1 formula; this class overrides no
            // projection method.
            FMode = 1;

            // datumChanged runs a second time here, now that FMode has its final value.
            datumChanged();
        }

        // <inheritdoc/>
		public override DRAROVEL_CSProjAbstract CreateCopy()
        {
            // Overridden so that a copy keeps this type; the parent's CreateCopy would build a
            // DRAROVEL_CSProjVanDerGrinten_II with FMode 0.
            DRAROVEL_CSProjAbstract obj = new DRAROVEL_CSProjVanDerGrinten_III(EPSG, WKT);
            return obj;
        }


         // <summary>
        // Return this class meta class.
        // </summary>
        // <returns>
        // Meta class
        // </returns>
        public override DRAROVEL_CSProjAbstract.MetaClass GetMetaClass()
        {
            return MetaClass.Instance;
        }
    }


        // <summary>
        // CSProj class for projected coordinate system - Van der Grinten IV
        // </summary>
    public class DRAROVEL_CSProjVanDerGrinten_IV : DRAROVEL_CSProjAbstract
    {
        internal int FMode ;

        // <summary>
        // Meta class.
        // </summary>
        public new class MetaClass : DRAROVEL_CSProjAbstract.MetaClass
        {
            // <summary>
            // Singleton instance.
            // </summary>
            public static readonly MetaClass Instance;

            // <summary>
            // Constructor.
            // </summary>
            protected internal MetaClass()
                : base()
            { }

            static MetaClass()
            {
                Instance = new DRAROVEL_CSProjVanDerGrinten_IV.MetaClass();
            }

            // <inheritdoc/>
			public override Type ActualType()
            {
                return typeof(DRAROVEL_CSProjVanDerGrinten_IV);
            }

            // <inheritdoc/>
            public override Object @new( int _epsg, string _wkt )
            {
                return new DRAROVEL_CSProjVanDerGrinten_IV( _epsg, _wkt ) ;
            }
        }

        // <summary>
        // Called after a datum is set to recalculate all parameters.
        // </summary>
        protected internal override void datumChanged()
        {
            base.datumChanged();
        }

        // <summary>
        // Create an instance of DRAROVEL_CSProjAbstract
        // </summary>
        // <param name="_epsg">
        // EPSG code of the projection
        // </param >
        //  <param name="_wkt">
        // WKT code of the projection.
        // </param>
        public DRAROVEL_CSProjVanDerGrinten_IV(int  _epsg, string _wkt) : base(_epsg, _wkt)
        {
            FSubtype                      = DRAROVEL_CSProjType.Miscellaneous;
            FParametersSet                = DRAROVEL_CSProjParametersSet.CentralMeridian + DRAROVEL_CSProjParametersSet.FalseEasting + DRAROVEL_CSProjParametersSet.FalseNorthing;
            FIsPureCylindrical            = false;
            // Not revertible, and no Unproject3D_Ref is provided.
            FIsRevertible                 = false ;
            FIsEllipsoid                  = false;
            FIsSpheroid                   = true;
            FDescription                  = "";

            FMode = 0;

            datumChanged();
        }

        // <inheritdoc/>
        public override DRAROVEL_CSProjAbstract CreateCopy()
        {
            DRAROVEL_CSProjAbstract obj = new DRAROVEL_CSProjVanDerGrinten_IV(EPSG, WKT);
            return obj;
        }

        // <inheritdoc/>
        public override void Project3D_Ref( ref DRAROVEL_Point3D _coords )
        {
            double al, f, x, y, t, t3, g, e, cx, rx, rn;
            double x1 = 0, y1 = 0 ;

            projectPre( _coords, ref x1, ref y1 ) ;
            if ( !FIsValid ) {
                projectPost( ref _coords, 1.7E+308, 1.7E+308 ) ;
                return ;
            }

            // On the equator x passes through unchanged, as in DRAROVEL_CSProjVanDerGrinten_I.
            if ( LorlaRel.RTL.__Global.Abs( y1 ) < LOOSE_EPSILON ) {      /* latitude = 0 */
                x  = x1 ;
                y  = 0 ;
            }
            else if (   LorlaRel.RTL.__Global.Abs( x1 ) < LOOSE_EPSILON ||          /* X Zero */
                        LorlaRel.RTL.__Global.Abs( LorlaRel.RTL.__Global.Abs( y1 )-
                            System.Math.PI/2 ) < LOOSE_EPSILON ) { /* Y Radians */
                // Central meridian or pole: x is 0 and y equals y1, so the poles land at y =
                // ±pi/2, unlike the ±pi of the other Van der Grinten classes here.
                x  = 0 ;
                y  = y1 ;
            }
            else {
                // al is |y1| scaled by 2/pi into 0..1, and rx is its square.
                al = .6366197723675814*LorlaRel.RTL.__Global.Abs( y1 ) ;
                rx = al * al ;
                // t = ((al*(8 - al*(2 + rx)) - 5)/2)/(rx*(al - 1)). Its denominator is 0 at al = 0
                // or al = 1, which the equator and pole branches above exclude.
                t  = .5*( al*( 8 - al*( 2+rx ) ) - 5 )/( rx*( al-1 )) ;
                rn = t * t ;
                // cx starts as 2*x1/pi. Since |c + 1/c| >= 2 for any nonzero c, the root argument
                // cx*cx - 4 is mathematically never negative. It is 0 at |x1| = pi/2, where cx +
                // 1/cx = ±2.
                cx = .6366197723675814 * x1 ;
                cx = cx+1/cx ;
                cx = LorlaRel.RTL.__Global.Sqrt( cx * cx - 4 ) ;
                // Inside |x1| < pi/2 the root is negated, so cx is negative there and positive
                // beyond; that sign feeds both f and y below.
                if ( LorlaRel.RTL.__Global.Abs( x1 )-System.Math.PI/2 < 0 )                 /* Absolute X < Pi.2 */
                    cx = -cx ;
                // e is cx squared, f starts as (al + t) squared, t3 is al + 3*t, and g gathers the
                // discriminant used in the next formula for f.
                e  = cx * cx ;
                f  = al+t ;
                f  = f * f ;
                t3 = al+3*t ;
                g  = f*( rx + rn*e - 1 ) +( 1-rx )*( rx*( t3*t3+4*rn )+rn*( 12*al*t
                                                      +4*rn ) ) ;
                // f becomes the horizontal fraction (cx*(f + t*t - 1) + 2*sqrt(g))/(4*f + e) with
                // the plus-sign root, and x is pi/2 times it.
                f  = ( cx * ( f + rn - 1 ) + 2 * LorlaRel.RTL.__Global.Sqrt( g ) )/( 4 * f +e ) ;
                x  = System.Math.PI/2*f ;
                // y follows from f and cx as pi/2*sqrt(1 + cx*|f| - f*f), then both signs are
                // restored from x1 and y1.
                y  = System.Math.PI/2*LorlaRel.RTL.__Global.Sqrt( 1 + cx * LorlaRel.RTL.__Global.Abs( f ) - f * f ) ;
                if ( x1 < 0 )
                    x = -x ;
                if ( y1 < 0 )
                    y = -y ;
                }

            projectPost( ref _coords, x, y ) ;
        }

         // <summary>
        // Return this class meta class.
        // </summary>
        // <returns>
        // Meta class
        // </returns>
        public override DRAROVEL_CSProjAbstract.MetaClass GetMetaClass()
        {
            return MetaClass.Instance;
        }
    }


       // <summary>
        // CSProj class for projected coordinate system - Wagner II
        // </summary>
    public class DRAROVEL_CSProjWagner_II : DRAROVEL_CSProjAbstract
    {
        // <summary>
        // Meta class.
        // </summary>
        public new class MetaClass : DRAROVEL_CSProjAbstract.MetaClass
        {
            // <summary>
            // Singleton instance.
            // </summary>
            public static readonly MetaClass Instance;

            // <summary>
            // Constructor.
            // </summary>
            protected internal MetaClass()
                : base()
            { }

            static MetaClass()
            {
                Instance = new DRAROVEL_CSProjWagner_II.MetaClass();
            }

            // <inheritdoc/>
			public override Type ActualType()
            {
                return typeof(DRAROVEL_CSProjWagner_II);
            }

            // <inheritdoc/>
            public override Object @new( int _epsg, string _wkt )
            {
                return new DRAROVEL_CSProjWagner_II( _epsg, _wkt ) ;
            }
        }

        // <summary>
        // Called after a datum is set to recalculate all parameters.
        // </summary>
        protected internal override void datumChanged()
        {
            base.datumChanged();
            // Same validity window as DRAROVEL_CSProjVanDerGrinten_I: the central meridian with
            // 180 degrees less SPAN_DELTA, and 0 with 90 degrees less SPAN_DELTA.
            set_Validity(FParameters.CentralMeridian, LorlaRel.RTL.__Global.DegToRad(180) - SPAN_DELTA,
                0, LorlaRel.RTL.__Global.DegToRad(90) - SPAN_DELTA);
        }

        // <summary>
        // Create an instance of DRAROVEL_CSProjAbstract
        // </summary>
        // <param name="_epsg">
        // EPSG code of the projection
        // </param >
        //  <param name="_wkt">
        // WKT code of the projection.
        // </param>
        public DRAROVEL_CSProjWagner_II(int  _epsg, string _wkt) : base(_epsg, _wkt)
        {
            // Pseudocylindrical and revertible, with no standard parallel among its parameters.
            FSubtype                      = DRAROVEL_CSProjType.Pseudocylindrical;
            FParametersSet                = DRAROVEL_CSProjParametersSet.CentralMeridian + DRAROVEL_CSProjParametersSet.FalseEasting + DRAROVEL_CSProjParametersSet.FalseNorthing;
            FIsPureCylindrical            = false;
            FIsRevertible                 = true ;
            FIsEllipsoid                  = false;
            FIsSpheroid                   = true;
            FDescription                  = "";

            datumChanged();
        }

        // <inheritdoc/>
        public override DRAROVEL_CSProjAbstract CreateCopy()
        {
            DRAROVEL_CSProjAbstract obj = new DRAROVEL_CSProjWagner_II(EPSG, WKT);
            return obj;
        }

        // <inheritdoc/>
		public override void Project3D_Ref( ref DRAROVEL_Point3D _coords )
        {
            double x1 = 0, y1 = 0;

            projectPre( _coords, ref x1, ref y1 ) ;
            if ( !FIsValid ) {
                projectPost( ref _coords, 1.7E+308, 1.7E+308 ) ;
                return ;
            }

            // y1 is replaced by the auxiliary angle aasin(0.88022*sin(0.8855*y1)), and both lines
            // below use this angle. At the equator it stays 0, giving x = 0.92483*x1 and y = 0.
            y1             = aasin( (0.88022) * LorlaRel.RTL.__Global.Sin( 0.8855 * y1 ) );
            double x = ( 0.92483 ) * x1 * LorlaRel.RTL.__Global.Cos( y1 );
            // y is linear in the auxiliary angle, which makes the first inverse step a plain
            // division.
            double y = ( 1.387250 ) * y1;

            projectPost( ref _coords, x, y ) ;
        }


        // <inheritdoc/>
		public override void Unproject3D_Ref( ref DRAROVEL_Point3D _coords )
        {
            double lat, lon;
            double x1 = 0, y1 = 0 ;

            unprojectPre( _coords, ref x1, ref y1 ) ;

            // lat first holds the auxiliary angle recovered from y1.
            lat            = y1 / (1.387250);
            // lon must be computed here, while lat still holds the auxiliary angle whose cosine
            // the forward x used; after the next line it would divide by the cosine of the wrong
            // angle.
            lon            = x1 / ((0.924830) * LorlaRel.RTL.__Global.Cos(lat));
            // Undoes the auxiliary mapping: divide the sine by 0.88022, apply aasin, then divide
            // by 0.8855.
            lat            = aasin( ( LorlaRel.RTL.__Global.Sin( lat ) / (0.88022) ) ) / 0.8855;

            unprojectPost( ref _coords, lon, lat ) ;
        }

         // <summary>
        // Return this class meta class.
        // </summary>
        // <returns>
        // Meta class
        // </returns>
        public override DRAROVEL_CSProjAbstract.MetaClass GetMetaClass()
        {
            return MetaClass.Instance;
        }
    }

        // <summary>
        // CSProj class for projected coordinate system - Wagner III
        // </summary>
    public class DRAROVEL_CSProjWagner_III : DRAROVEL_CSProjAbstract
    {
        /// <summary>
        /// Horizontal scale cos(StandardParallel_1)/cos(2/3*StandardParallel_1), cached by
        /// datumChanged and shared by both directions.
        /// </summary>
        internal double FCx;

        // <summary>
        // Meta class.
        // </summary>
        public new class MetaClass : DRAROVEL_CSProjAbstract.MetaClass
        {
            // <summary>
            // Singleton instance.
            // </summary>
            public static readonly MetaClass Instance;

            // <summary>
            // Constructor.
            // </summary>
            protected internal MetaClass()
                : base()
            { }

            static MetaClass()
            {
                Instance = new DRAROVEL_CSProjWagner_III.MetaClass();
            }

            // <inheritdoc/>
			public override Type ActualType()
            {
                return typeof(DRAROVEL_CSProjWagner_III);
            }

            // <inheritdoc/>
            public override Object @new( int _epsg, string _wkt )
            {
                return new DRAROVEL_CSProjWagner_III( _epsg, _wkt ) ;
            }
        }

        // <summary>
        // Called after a datum is set to recalculate all parameters.
        // </summary>
        protected internal override void datumChanged()
        {
            double LatiTS;
            base.datumChanged();

            // Recomputed on every datum change so that FCx follows the current StandardParallel_1.
            // A parallel of 0 gives FCx = 1; 60 degrees gives cos 60°/cos 40° = 0.5/0.766, about
            // 0.653.
            LatiTS = FParameters.StandardParallel_1;
            // For standard parallels within ±90 degrees the denominator cos(2/3*phi) is at least
            // cos 60° = 0.5, so it never reaches zero.
            FCx = LorlaRel.RTL.__Global.Cos( LatiTS ) / LorlaRel.RTL.__Global.Cos( 2 * LatiTS / 3 );
            set_Validity(FParameters.CentralMeridian, LorlaRel.RTL.__Global.DegToRad(180) - SPAN_DELTA,
                0, LorlaRel.RTL.__Global.DegToRad(90) - SPAN_DELTA);
        }

        // <summary>
        // Create an instance of DRAROVEL_CSProjAbstract
        // </summary>
        // <param name="_epsg">
        // EPSG code of the projection
        // </param >
        //  <param name="_wkt">
        // WKT code of the projection.
        // </param>
        public DRAROVEL_CSProjWagner_III(int  _epsg, string _wkt) : base(_epsg, _wkt)
        {
            FSubtype                      = DRAROVEL_CSProjType.Pseudocylindrical;
            // StandardParallel_1 is listed here because datumChanged reads it for FCx.
            FParametersSet                = DRAROVEL_CSProjParametersSet.CentralMeridian + DRAROVEL_CSProjParametersSet.FalseEasting + DRAROVEL_CSProjParametersSet.FalseNorthing + DRAROVEL_CSProjParametersSet.StandardParallel_1;
            FIsPureCylindrical            = false;
            FIsRevertible                 = true ;
            FIsEllipsoid                  = false;
            FIsSpheroid                   = true;
            FDescription                  = "";

            // Computes FCx and the validity window before the first projection call can use them.
            datumChanged();
        }

        // <inheritdoc/>
        public override DRAROVEL_CSProjAbstract CreateCopy()
        {
            DRAROVEL_CSProjAbstract obj = new DRAROVEL_CSProjWagner_III(EPSG, WKT);
            return obj;
        }

        // <inheritdoc/>
		public override void Project3D_Ref( ref DRAROVEL_Point3D _coords )
        {
            double x1 = 0, y1 = 0 ;

            projectPre( _coords, ref x1, ref y1 ) ;
            if ( !FIsValid ) {
                projectPost( ref _coords, 1.7E+308, 1.7E+308 ) ;
                return ;
            }

            // x is scaled by FCx*cos(2/3*y1) while y passes through. On the standard parallel that
            // factor reduces to the parallel's cosine.
            double x = FCx * x1 * LorlaRel.RTL.__Global.Cos(2.0 / 3 * y1);
            double y = y1;

            projectPost( ref _coords, x, y ) ;
        }

        // <inheritdoc/>
		public override void Unproject3D_Ref( ref DRAROVEL_Point3D _coords )
        {
            double lat, lon;
            double x1 = 0, y1 = 0 ;

            unprojectPre( _coords, ref x1, ref y1 ) ;

            lat    = y1;
            // y passed straight through, so lat is y1 and only lon needs the division. For |lat|
            // <= pi/2 the cosine factor is at least 0.5.
            lon    = x1 / (FCx * LorlaRel.RTL.__Global.Cos(2.0 / 3 * lat));

            unprojectPost( ref _coords, lon, lat ) ;
        }

         // <summary>
        // Return this class meta class.
        // </summary>
        // <returns>
        // Meta class
        // </returns>
        public override DRAROVEL_CSProjAbstract.MetaClass GetMetaClass()
        {
            return MetaClass.Instance;
        }
    }


        // <summary>
        // CSProj class for projected coordinate system - Wagner VII
        // </summary>
    public class DRAROVEL_CSProjWagner_VII : DRAROVEL_CSProjAbstract
    {
        // <summary>
        // Meta class.
        // </summary>
        public new class MetaClass : DRAROVEL_CSProjAbstract.MetaClass
        {
            // <summary>
            // Singleton instance.
            // </summary>
            public static readonly MetaClass Instance;

            // <summary>
            // Constructor.
            // </summary>
            protected internal MetaClass()
                : base()
            { }

            static MetaClass()
            {
                Instance = new DRAROVEL_CSProjWagner_VII.MetaClass();
            }

            // <inheritdoc/>
			public override Type ActualType()
            {
                return typeof(DRAROVEL_CSProjWagner_VII);
            }

            // <inheritdoc/>
            public override Object @new( int _epsg, string _wkt )
            {
                return new DRAROVEL_CSProjWagner_VII( _epsg, _wkt ) ;
            }
        }

        // <summary>
        // Called after a datum is set to recalculate all parameters.
        // </summary>
        protected internal override void datumChanged()
        {
            base.datumChanged();
            set_Validity(FParameters.CentralMeridian, LorlaRel.RTL.__Global.DegToRad(180) - SPAN_DELTA,
                0, LorlaRel.RTL.__Global.DegToRad(90) - SPAN_DELTA);
        }

        // <summary>
        // Create an instance of DRAROVEL_CSProjAbstract
        // </summary>
        // <param name="_epsg">
        // EPSG code of the projection
        // </param >
        //  <param name="_wkt">
        // WKT code of the projection.
        // </param>
        public DRAROVEL_CSProjWagner_VII(int  _epsg, string _wkt) : base(_epsg, _wkt)
        {
            // Pseudoazimuthal and not revertible; only the forward direction is provided.
            FSubtype                      = DRAROVEL_CSProjType.Pseudoazimuthal;
            FParametersSet                = DRAROVEL_CSProjParametersSet.CentralMeridian + DRAROVEL_CSProjParametersSet.FalseEasting + DRAROVEL_CSProjParametersSet.FalseNorthing;
            FIsPureCylindrical            = false;
            FIsRevertible                 = false ;
            FIsEllipsoid                  = false;
            FIsSpheroid                   = true;
            FDescription                  = "";

            datumChanged();
        }

        // <inheritdoc/>
        public override DRAROVEL_CSProjAbstract CreateCopy()
        {
            DRAROVEL_CSProjAbstract obj = new DRAROVEL_CSProjWagner_VII(EPSG, WKT);
            return obj;
        }

        // <inheritdoc/>
		public override void Project3D_Ref( ref DRAROVEL_Point3D _coords )
        {

            double theta, al, ct;
            double x1 = 0, y1 = 0 ;

            double y2;
            double x;

            projectPre( _coords, ref x1, ref y1 ) ;
            if ( !FIsValid ) {
                projectPost( ref _coords, 1.7E+308, 1.7E+308 ) ;
                return ;
            }


            // y2 is a scaled sine of the input and theta the angle with that sine. y2 itself is
            // kept because the final y is proportional to it.
            y2 = 0.90630778703664993 * LorlaRel.RTL.__Global.Sin( y1 );
            theta = LorlaRel.RTL.__Global.ArcSin( y2 );
            // Dividing x1 by 3 maps |x1| <= pi into ±pi/3, where cos(x1) below is at least 0.5.
            x1  = x1 / (3.0);

            ct = LorlaRel.RTL.__Global.Cos( theta );
            x  = 2.66723 * ct * LorlaRel.RTL.__Global.Sin( x1 );
            // al = 1/sqrt((1 + ct*cos(x1))/2) scales both outputs. With ct >= 0 and cos(x1) >=
            // 0.5, the bracket is at least 0.5. At the origin ct = 1 and cos(0) = 1, so al = 1 and
            // the output is (0, 0).
            al = 1 / LorlaRel.RTL.__Global.Sqrt( 0.5 * ( 1 + ct * LorlaRel.RTL.__Global.Cos ( x1 ) ) );
            // y2 picks up 1.24104 together with al, and x is multiplied by al only after its sine
            // term is formed.
            y2 = y2 * ( 1.24104 * al );
            x = x * al;

            projectPost( ref _coords, x, y2 ) ;
        }

         // <summary>
        // Return this class meta class.
        // </summary>
        // <returns>
        // Meta class
        // </returns>
        public override DRAROVEL_CSProjAbstract.MetaClass GetMetaClass()
        {
            return MetaClass.Instance;
        }
    }


       // <summary>
        // CSProj class for projected coordinate system - Winkel I
        // </summary>
    public class DRAROVEL_CSProjWinkel_I : DRAROVEL_CSProjAbstract
    {
        /// <summary>
        /// Cosine of StandardParallel_1, cached by datumChanged for both directions.
        /// </summary>
        internal double FCosLat1;

        // <summary>
        // Meta class.
        // </summary>
        public new class MetaClass : DRAROVEL_CSProjAbstract.MetaClass
        {
            // <summary>
            // Singleton instance.
            // </summary>
            public static readonly MetaClass Instance;

            // <summary>
            // Constructor.
            // </summary>
            protected internal MetaClass()
                : base()
            { }

            static MetaClass()
            {
                Instance = new DRAROVEL_CSProjWinkel_I.MetaClass();
            }

            // <inheritdoc/>
			public override Type ActualType()
            {
                return typeof(DRAROVEL_CSProjWinkel_I);
            }

            // <inheritdoc/>
            public override Object @new( int _epsg, string _wkt )
            {
                return new DRAROVEL_CSProjWinkel_I( _epsg, _wkt ) ;
            }
        }

        // <summary>
        // Called after a datum is set to recalculate all parameters.
        // </summary>
        protected internal override void datumChanged()
        {
            base.datumChanged();
            // With StandardParallel_1 = 0, FCosLat1 = 1: the equator keeps x = x1 and a pole gives
            // x = x1/2.
            FCosLat1     = LorlaRel.RTL.__Global.Cos( FParameters.StandardParallel_1 );
            set_Validity(FParameters.CentralMeridian, LorlaRel.RTL.__Global.DegToRad(180) - SPAN_DELTA,
                0, LorlaRel.RTL.__Global.DegToRad(90) - SPAN_DELTA);
        }

        // <summary>
        // Create an instance of DRAROVEL_CSProjAbstract
        // </summary>
        // <param name="_epsg">
        // EPSG code of the projection
        // </param >
        //  <param name="_wkt">
        // WKT code of the projection.
        // </param>
        public DRAROVEL_CSProjWinkel_I(int  _epsg, string _wkt) : base(_epsg, _wkt)
        {
            FSubtype                      = DRAROVEL_CSProjType.Pseudocylindrical;
            FParametersSet                = DRAROVEL_CSProjParametersSet.CentralMeridian + DRAROVEL_CSProjParametersSet.FalseEasting + DRAROVEL_CSProjParametersSet.FalseNorthing + DRAROVEL_CSProjParametersSet.StandardParallel_1;
            FIsPureCylindrical            = false;
            FIsRevertible                 = true ;
            FIsEllipsoid                  = false;
            FIsSpheroid                   = true;
            FDescription                  = "";

            datumChanged();
        }

        // <inheritdoc/>
		public override DRAROVEL_CSProjAbstract CreateCopy()
        {
            DRAROVEL_CSProjAbstract obj = new DRAROVEL_CSProjWinkel_I(EPSG, WKT);
            return obj;
        }

        // <inheritdoc/>
		public override void Project3D_Ref( ref DRAROVEL_Point3D _coords )
        {
            double x1 = 0, y1 = 0 ;

            projectPre( _coords, ref x1, ref y1 ) ;
            if ( !FIsValid ) {
                projectPost( ref _coords, 1.7E+308, 1.7E+308 ) ;
                return ;
            }

            // x is x1 times the mean of FCosLat1 and cos(y1), while y passes through unchanged.
            double x = ( x1 * 0.5) * (FCosLat1 + LorlaRel.RTL.__Global.Cos( y1 ));
            double y = ( y1 );

            projectPost( ref _coords, x, y ) ;
        }

        // <inheritdoc/>
		public override void Unproject3D_Ref( ref DRAROVEL_Point3D _coords )
        {
            double lat, lon;
            double x1 = 0, y1 = 0 ;

            unprojectPre( _coords, ref x1, ref y1 ) ;

            lat     = y1;
            // Inverts the forward line: lat is y1 directly, and lon divides by the same mean, with
            // the factor 2 moved into the numerator.
            lon     = 2 * x1 / (FCosLat1 + LorlaRel.RTL.__Global.Cos( lat ));

            unprojectPost( ref _coords, lon, lat ) ;
        }
         // <summary>
        // Return this class meta class.
        // </summary>
        // <returns>
        // Meta class
        // </returns>
        public override DRAROVEL_CSProjAbstract.MetaClass GetMetaClass()
        {
            return MetaClass.Instance;
        }
    }
}
