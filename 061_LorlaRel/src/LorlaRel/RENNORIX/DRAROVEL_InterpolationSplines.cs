namespace LorlaRel.RENNORIX
{
    using System ;
    using System.Runtime.CompilerServices ;
    using System.Drawing ;
    using LorlaRel.RTL ;
    using LorlaRel.RENNORIX ;

    /// <summary>
    ///   Class used for interpolation of thin-plate splines.
    /// </summary>
    public class DRAROVEL_InterpolationSplines : DRAROVEL_VectorToGridAbstract
    {
        bool windowed
            ;
        int minpoints
            ;
        int maxpoints
            ;
        double radius
            ;
        double tension
            ;
        double coefC
            ;
        double coefB
            ;
        internal const double euler = 0.5772156649   ;

        #region properties route

        /// <summary>
        /// Get property minpoints from this instance.
        /// </summary>
        /// <returns>
        /// Minimum number of examination points used in interpolation.
        /// </returns>
        internal int getMinPoints(
            )
        {
            int value = this.minpoints;
            return value;
        }


        /// <summary>
        /// Set property minpoints for this instance.
        /// </summary>
        /// <param name="value">
        /// Minimum number of examination points used in interpolation.
        /// </param>
        internal void setMinPoints(
              int value
            )
        {
            // Fewer than two points is rejected. Raising the minimum pulls the maximum up with it,
            // so min never exceeds max.
            if (value < 2) return;
            this.minpoints = value;
            if (maxpoints < value)
                maxpoints = value;
        }

        /// <summary>
        /// Get property maxpoints from this instance.
        /// </summary>
        /// <returns>
        /// Maximum number of examination points used in interpolation.
        /// </returns>
        internal int getMaxPoints(
            )
        {
            int value = this.maxpoints;
            return value;
        }


        /// <summary>
        /// Set property maxpoints for this instance.
        /// </summary>
        /// <param name="value">
        /// Maximum number of examination points used in interpolation.
        /// </param>
        internal void setMaxPoints(
              int value
            )
        {
            // Lowering the maximum pulls the minimum down with it, so the pair stays ordered.
            if (value < 2) return;
            this.maxpoints = value;
            if (minpoints > value)
                minpoints = value;
        }

        /// <summary>
        /// Get property radius from this instance.
        /// </summary>
        /// <returns>
        /// Search radius, if <see cref="Windowed"/> is set to True
        /// </returns>
        internal double getRadius(
            )
        {
            double value = this.radius;
            return value;
        }


        /// <summary>
        /// Set property radius for this instance.
        /// </summary>
        /// <param name="value">
        /// Search radius, if <see cref="Windowed"/> is set to True
        /// </param>
        internal void setRadius(
              double value
            )
        {
            if (value > 0) this.radius = value;
        }
        /// <summary>
        /// Get property tension from this instance.
        /// </summary>
        /// <returns>
        /// Tension factor.
        /// </returns>
        internal double getTension(
            )
        {
            double value = this.tension;
            return value;
        }


        /// <summary>
        /// Set property tension for this instance.
        /// </summary>
        /// <param name="value">
        /// Tension factor.
        /// </param>
        internal void setTension(
              double value
            )
        {
            // A tension of zero or below resets it to 1 rather than keeping the old value, unlike
            // radius.
            if (value > 0)
                this.tension = value;
            else
                this.tension = 1;
        }

        #endregion properties route

        #region code

        /// <summary>
        /// Approximation of the exponential integral used by the spline basis.
        /// </summary>
        internal double expIntegralE1(
             double x
             )
        {
            // Rational approximation of E1(x). It needs x > 0; rbf only calls it when R is above
            // 1e-12.
            var az = x;
            var azquad = az * az;
            var azinv = 1 / az;
            var numer = (azquad + 5.874 * az + coefC) / (azquad + coefB * az + 10.8);
            var denom = 1 + azinv - (azinv - LorlaRel.RTL.__Global.Ln(1 + azinv)) * numer;
            var result = LorlaRel.RTL.__Global.Exp(-az) * LorlaRel.RTL.__Global.Ln(denom);
            return result ;
        }

        #endregion

        #region public

        /// <summary>
        /// Constructor. Creates object instance.
        /// </summary>
        public DRAROVEL_InterpolationSplines(
            ) : base()
        {
            /*
             * Do NOT delete! It prevents class from being linked out by linker
             */
            DRAROVEL_Utils.GisLinkerTrap();
            Internal.VALUE_LIST.Startup();

            windowed    = false ;
            minpoints   = 4 ;
            maxpoints   = 4 ;
            radius      = 1 ;
            tension     = 1 ;
            // coefC and coefB are fixed constants of the approximation, built from the
            // Euler–Mascheroni constant.
            coefC = (1 - LorlaRel.RTL.__Global.Exp(-euler)) * 10.8   ;
            coefB = 7.540666666666667   ;
        }

        /// inherited-delphidoc.
        public override void Generate(
            DRAROVEL_LayerVector _src    ,
            DRAROVEL_Extent      _srcext ,
            string           _srcfld ,
            DRAROVEL_LayerPixel  _dst    ,
            DRAROVEL_Extent      _dstext
        )
        {
            DRAROVEL_InterpolationSplines Self = this ;
            GenerateContext ctx = new GenerateContext() ;

            DRAROVEL_LayerPixelLock lck  ;
            global::Internal.ShapePointListStub  wlst  ;
            DRAROVEL_Point  pt       ;
            int i, j          ;
            float val, minval, maxval   ;
            int    p        ;
            int allcnt  ;
            bool reuse ;
            DRAROVEL_Extent rs ;
            object obj ;

            ctx.owner = this ;
            ctx.dst   = _dst ;

            base.Generate( _src, _srcext, _srcfld, _dst, _dstext);

            minval = 3.4e38f;
            maxval = -3.4e38f;
            lck = _dst.LockPixels(_dstext, _dst.CS, true);
            ctx.lst = new global::Internal.ShapePointListStub(Self.Coordinate, _srcfld);
            // Progress counts grid cells, not points, because the work is done once per cell.
            allcnt = (lck.Bounds.Height + 1) * (lck.Bounds.Width + 1);
            busyEventManager.StartEvent(__Global._rsrc(__Global.GIS_RS_BUSY_INTERPOLATION_SPLINES), allcnt, null);
            try {
                // if windowed then read no data
                // else read all

                if (Self.Windowed == false) {
                    ctx.lst.Populate( _src, _dst, _dstext);
                    if (ctx.lst.Count == 0) return;
                    solve(ref ctx);
                    // An empty coefficient array from the solver leaves the grid unwritten.
                    if ((ctx.coeffs == null ? 0 : ctx.coeffs.Length) == 0) return;
                }

                for (i = lck.Bounds.Top; i <= lck.Bounds.Bottom; i++) {
                    for (j = lck.Bounds.Left; j <= lck.Bounds.Right; j++) {
                        if (busyEventManager.PushEvent()) return;
                        pt = lck.RasterToMap(LorlaRel.RTL.__Global.Point(j, i),
                                             _dst.CS);

                            if ( Self.Windowed )
                            {
                                rs = __Global.GisExtent(pt.X - Self.Radius, pt.Y - Self.Radius, pt.X + Self.Radius, pt.Y + Self.Radius);
                                // The candidate list is capped at MaxPoints and then filtered to
                                // the points within Radius of the cell centre.
                                wlst = new global::Internal.ShapePointListStub(Self.Coordinate, _srcfld);
                                wlst.threshold = Self.MaxPoints;
                                wlst.Populate(_src, _dst, rs);
                                wlst.Sort(pt, Self.Radius);
                                // When IsSameAs reports the same point set as before, the
                                // previous coefficients are kept and the new list is freed;
                                // otherwise the new list replaces the old one and is solved again.
                                reuse = ctx.lst.IsSameAs(wlst);
                                if ( reuse )
                                {
                                    obj = wlst;
                                    LorlaRel.RTL.__Global.FreeObject(ref obj);
                                    wlst = null;
                                }
                                else
                                {
                                    obj = ctx.lst;
                                    LorlaRel.RTL.__Global.FreeObject(ref obj);
                                    ctx.lst = wlst;
                                }
                                // Too few neighbours gives the no-data or default value, and that
                                // value stays out of the min and max range.
                                if ( ctx.lst.Count<Self.MinPoints )
                                {
                                    lck.Grid[i][j] = getNoDataValue(ref ctx);
                                    continue ;
                                }

                                if (!reuse) solve(ref ctx);
                                if ((ctx.coeffs == null ? 0 : ctx.coeffs.Length) == 0)
                                {
                                    lck.Grid[i][j] = getNoDataValue(ref ctx);
                                    continue ;
                                }
                            }
                            // coeffs[0] is the constant term, and coeffs[p + 1] weights point p.
                            // This matches the matrix layout built in solve.
                            val = (float)ctx.coeffs[0] ;
                            for ( p = 0 ; p < ctx.lst.Count; p++ ) {
                                val = (float)(val + ctx.coeffs[p + 1] * rbf( ref ctx, pt, ctx.lst[p]));
                            }
                        lck.Grid[i][j] = val;
                        minval = LorlaRel.RTL.__Global.Min(minval, val);
                        maxval = LorlaRel.RTL.__Global.Max(maxval, val);
                    }
                }
            }
            finally {
                // The finally block writes the range and frees the shared list even when a cancel
                // or early return happens.
                _dst.MinHeight = minval;
                _dst.MaxHeight = maxval;
                _dst.UnlockPixels(ref lck);
                obj = ctx.lst;
                LorlaRel.RTL.__Global.FreeObject(ref obj);
                ctx.lst = null;
                busyEventManager.EndEvent();
            }
        }

        /// <summary>
        /// Get/set the windowed (radius usage) flag.
        /// </summary>
        /// <returns>
        /// If True, limit the number of examination points by their range.
        /// </returns>
        public bool Windowed
        {
            get {
                DRAROVEL_InterpolationSplines Self = this ;
                return Self.windowed ;
            }
            set {
                DRAROVEL_InterpolationSplines Self = this ;
                Self.windowed = value ;
            }
        }

        /// <summary>
        /// Get/set the minimum number of points to calculate cell value
        /// </summary>
        /// <returns>
        /// Minimum number of examination points used in interpolation.
        /// </returns>
        public int MinPoints
        {
            get {
                DRAROVEL_InterpolationSplines Self = this ;
                return Self.getMinPoints()              ;
            }
            set {
                DRAROVEL_InterpolationSplines Self = this ;
                Self.setMinPoints(value) ;
            }
        }

        /// <summary>
        /// Get/set the number of points to calculate cell value
        /// </summary>
        /// <returns>
        /// Maximum number of examination points used in interpolation.
        /// </returns>
        public int MaxPoints
        {
            get {
                DRAROVEL_InterpolationSplines Self = this ;
                return Self.getMaxPoints()              ;
            }
            set {
                DRAROVEL_InterpolationSplines Self = this ;
                Self.setMaxPoints(value) ;
            }
        }

        /// <summary>
        /// Get/set the search radius.
        /// </summary>
        /// <returns>
        /// Search radius, if <see cref="Windowed"/> is set to True
        /// </returns>
        public double Radius
        {
            get {
                DRAROVEL_InterpolationSplines Self = this ;
                return Self.getRadius()              ;
            }
            set {
                DRAROVEL_InterpolationSplines Self = this ;
                Self.setRadius(value) ;
            }
        }

        /// <summary>
        /// Get/set the tension.
        /// </summary>
        /// <returns>
        /// Tension factor.
        /// </returns>
        public double Tension
        {
            get {
                DRAROVEL_InterpolationSplines Self = this ;
                return Self.getTension()              ;
            }
            set {
                DRAROVEL_InterpolationSplines Self = this ;
                Self.setTension(value) ;
            }
        }




        #endregion public

        #region private static
        static float getNoDataValue(
            ref GenerateContext p
        )
        {
            float result = p.owner.UseDefaultValue
                            ? p.owner.DefaultValue
                            : p.dst.NoDataValue
                            ;
            return result ;
        }
        static double rbf(
            ref GenerateContext p,
            DRAROVEL_Point  p1,
            DRAROVEL_Point  p2
        )
        {
            var R = __Global.GisPoint2Point(p1, p2);

            double result;
            // Distance near zero gives 0, which avoids ln(0) and the E1 singularity. It also puts
            // zeros on the matrix diagonal.
            if (R < 1e-12) {
                result = 0;
            }
            else {
                // Regularised spline with tension: -(τ/4π)(ln(τR²/4) + E1(τR²/4) + γ).
                var pt = p.owner.Tension * R * R / 4;
                result = -p.owner.Tension / (4 * Math.PI) * (LorlaRel.RTL.__Global.Ln(pt) + p.owner.expIntegralE1(pt) + euler);
            }

            return result;
        }
        static void solve(
            ref GenerateContext p
        )
        {
            int i, j;
            object obj;
            // The system size is n + 1: one unknown per point plus the constant term.
            System.Array.Resize(ref p.coeffs, p.lst.Count + 1);
            System.Array.Resize(ref p.func, p.lst.Count + 1);
            DRAROVEL_SquareMatrix m = new DRAROVEL_SquareMatrix(p.lst.Count + 1)   ;

            for (i = 0; i < (p.lst.Count); i++) {
                p.func[i] = p.lst.get_Value(i);
                // Column 0 holds the constant term in every point row.
                m[i, 0] = 1;
                // The last row forces the point weights to sum to zero, with a right-hand side of
                // 0 and a zero at column 0.
                m[p.lst.Count, i + 1] = 1;
            }

            p.func[p.lst.Count] = 0;
            m[p.lst.Count, 0] = 0;

            for (i = 0; i < (p.lst.Count); i++) {
                // The kernel is symmetric, so only half is computed and mirrored, with row i
                // filling column j + 1.
                for (j = i; j <= p.lst.Count - 1; j++) {
                    m[i, j + 1] = rbf(ref p, p.lst[i], p.lst[j]);
                    if (j != i) 
                       m[j, i + 1] = m[i, j + 1];
                }
            }

            p.coeffs = m.Solve(p.func);
            obj = m;
            LorlaRel.RTL.__Global.FreeObject(ref obj);
            m = null;
        }

        #endregion

        internal struct GenerateContext
        {
            public DRAROVEL_InterpolationSplines owner  ;
            public DRAROVEL_LayerPixel           dst    ;
            public double[]                  coeffs ;
            public global::Internal.ShapePointListStub         lst    ;
            public double[]                  func   ;
        }

    }
}
