/*
 * Evaluates a non-uniform Catmull-Rom spline through four points with X, Y, Z and M coordinates.
 * Prepare stores the points and spaces their knots by distance raised to Exponent, caching the
 * knot differences and marking the spline invalid if any difference is zero. Evaluate then blends
 * the points in three rounds of linear interpolation, with weights taken from those knots.
 * Exponent has to be set before Prepare to take effect, because the knots are computed there.
 * Until Prepare leaves the spline valid, Evaluate returns the origin.
 */
namespace Internal
{
    using LorlaRel.RENNORIX;
    using LorlaRel.RTL;
    using __Global = LorlaRel.RTL.__Global;

    #region .Internal

    internal class DRAROVEL_CatmullRomSpline
    {
        #region .Declarations

        /// <summary>
        /// Knot spacing exponent, kept within 0..1: at 0 knots are one apart, at 1 they are spaced
        /// by straight distance, and values in between use distance raised to that power.
        /// </summary>
        private double FExponent;

        /// <summary>
        /// False until Prepare runs, and again whenever any knot difference is zero, since Evaluate
        /// divides by each of them.
        /// </summary>
        private bool FIsValid;

        private LorlaRel.RENNORIX.DRAROVEL_Point3D FPointI;
        private LorlaRel.RENNORIX.DRAROVEL_Point3D FPointJ;
        private LorlaRel.RENNORIX.DRAROVEL_Point3D FPointK;
        private LorlaRel.RENNORIX.DRAROVEL_Point3D FPointL;

        /// <summary>
        /// Knot values: the first point sits at 0 and each later knot adds nextNode's step.
        /// </summary>
        private double FNodeI;
        private double FNodeJ;
        private double FNodeK;
        private double FNodeL;

        /// <summary>
        /// Knot differences cached by Prepare and used as the denominators of Evaluate's weights.
        /// </summary>
        private double FDeltaJI;
        private double FDeltaKJ;
        private double FDeltaLK;
        private double FDeltaKI;
        private double FDeltaLJ;

        #endregion .Declarations

        internal double fget_Exponent()
        {
            double result;
            result = FExponent;
            return result;
        }

        internal void fset_Exponent( double _value )
        {
            // Values outside 0..1 are ignored without error, and the previous exponent stays.
            if ((_value < 0) || (_value > 1))
                return;
            FExponent = _value;
        }

        /// <summary>
        /// Returns _dV plus the squared four-coordinate distance raised to half the exponent, which
        /// is distance^FExponent. Example from (0,0,0,0) to (3,4,0,0): the squared distance is 25,
        /// so the step is 1 at exponent 0, 25^0.25 ≈ 2.236 at 0.5, and 5 at 1. Exponent 0 returns
        /// before any distance is computed, so coincident points still get distinct knots.
        /// </summary>
        internal double nextNode( double _dV , LorlaRel.RENNORIX.DRAROVEL_Point3D _pI , LorlaRel.RENNORIX.DRAROVEL_Point3D _pJ )
        {
            double result;
            double dx;
            double dy;
            double dz;
            double dm;
            double df;
            if (FExponent == 0)
            {
                result = 1 + _dV;
                return result;
            }


            dx = _pJ.X - _pI.X;
            dy = _pJ.Y - _pI.Y;
            dz = _pJ.Z - _pI.Z;
            dm = _pJ.M - _pI.M;

            // M counts as a fourth coordinate of the distance.
            df = dx * dx + dy * dy + dz * dz + dm * dm;

            if (FExponent == 1)
            {
                result = LorlaRel.RTL.__Global.Sqrt(df) + _dV;
                return result;
            }

            result = LorlaRel.RTL.__Global.Power(df, 0.5 * FExponent) + _dV;
            return result;
        }

        #region .Properties

        /// <summary>
        /// <para>
        /// Line tension exponent for Catmull-Rom parametrization. Must be between 0 and 1. 
        /// Set to 0.5 by default.
        /// </para>
        /// </summary>
        public double Exponent
        {
            get
            {
                return fget_Exponent();
            }
            set
            {
                fset_Exponent(value);
            }
        }

        /// <summary>
        /// The curve from FPointJ to FPointK corresponds to _v running from NodeJ to NodeK.
        /// </summary>
        public double NodeI()
        {
          return FNodeI;
        }

        public double NodeJ()
        {
          return FNodeJ;
        }

        public double NodeK()
        {
          return FNodeK;
        }

        public double NodeL()
        {
          return FNodeL;
        }

        public bool IsValid()
        {
          return FIsValid;
        }

        #endregion .Properties

        /// <summary>
        /// Default exponent 0.5; the spline stays invalid, with all knots at zero, until Prepare
        /// runs.
        /// </summary>
        public DRAROVEL_CatmullRomSpline()
        {
            FExponent = 0.5;
            FIsValid = false;
            FNodeI = 0;
            FNodeJ = 0;
            FNodeK = 0;
            FNodeL = 0;
        }
        /// <summary>
        /// <para>
        /// Calculate Catmull-Rom spline for a 4 control points. Control points marked 
        /// from hI. This method is based on the parametric formulation defined 
        /// in the section 5.20.3 of the book Geometric Tools for Computer Graphics 
        /// by Philip J. Schneider and David H. Eberly
        /// <see cref="https://www.geometrictools.com/Books"/>.
        /// </para>
        /// </summary>
        /// <param name="_pI">
        /// first on a curvette</param>
        /// <param name="_pJ">
        /// second on a curvette</param>
        /// <param name="_pK">
        /// third on a curvette</param>
        /// <param name="_pL">
        /// fourth on a curvette</param>
        public void Prepare(LorlaRel.RENNORIX.DRAROVEL_Point3D _pI, LorlaRel.RENNORIX.DRAROVEL_Point3D _pJ, LorlaRel.RENNORIX.DRAROVEL_Point3D _pK, LorlaRel.RENNORIX.DRAROVEL_Point3D _pL)
        {
            // Starts valid and is cleared by any zero difference below. With exponent 0 the
            // differences are 1, 1, 1, 2 and 2, so none can be zero; with a positive exponent, two
            // equal neighbouring points make one zero.
            FIsValid = true;

            FPointI = _pI;
            FPointJ = _pJ;
            FPointK = _pK;
            FPointL = _pL;

            FNodeI = 0;
            FNodeJ = nextNode(FNodeI, _pI, _pJ);
            FNodeK = nextNode(FNodeJ, _pJ, _pK);
            FNodeL = nextNode(FNodeK, _pK, _pL);

            FDeltaJI = (FNodeJ - FNodeI);
            if (FDeltaJI == 0)
                FIsValid = false;
            FDeltaKJ = (FNodeK - FNodeJ);
            if (FDeltaKJ == 0)
                FIsValid = false;
            FDeltaLK = (FNodeL - FNodeK);
            if (FDeltaLK == 0)
                FIsValid = false;

            // The two-interval spans I..K and J..L are the denominators for the second round of
            // blending in Evaluate.
            FDeltaKI = (FNodeK - FNodeI);
            if (FDeltaKI == 0)
                FIsValid = false;
            FDeltaLJ = (FNodeL - FNodeJ);
            if (FDeltaLJ == 0)
                FIsValid = false;
        }
        /// <summary>
        /// <para>
        /// Evaluate a point on a Catmull-Rom spline.
        /// </para>
        /// </summary>
        /// <param name="_v">
        /// value between nodeI and nodeL</param>
        /// <returns>
        /// calculated point</returns>
        public LorlaRel.RENNORIX.DRAROVEL_Point3D Evaluate(double _v)
        {
            LorlaRel.RENNORIX.DRAROVEL_Point3D result;
            LorlaRel.RENNORIX.DRAROVEL_Point3D pt1;
            LorlaRel.RENNORIX.DRAROVEL_Point3D pt2;
            LorlaRel.RENNORIX.DRAROVEL_Point3D pt3;
            LorlaRel.RENNORIX.DRAROVEL_Point3D pt4;
            LorlaRel.RENNORIX.DRAROVEL_Point3D pt5;
            double w1;
            double w2;

            // An invalid spline returns the origin instead of dividing by a zero difference.
            if (!IsValid())
            {
                result = LorlaRel.RENNORIX.__Global.GisPoint3D(0,0,0);
                return result;
            }

            // First round: linear blends of neighbouring points over their own knot intervals,
            // with pt2 on I..J, pt3 on J..K and pt4 on K..L.
            w1 = (FNodeJ - _v) / FDeltaJI;
            w2 = (_v - FNodeI) / FDeltaJI;
            pt2.X = (w1 * FPointI.X + w2 * FPointJ.X);
            pt2.Y = (w1 * FPointI.Y + w2 * FPointJ.Y);
            pt2.Z = (w1 * FPointI.Z + w2 * FPointJ.Z);
            pt2.M = (w1 * FPointI.M + w2 * FPointJ.M);

            w1 = (FNodeK - _v) / FDeltaKJ;
            w2 = (_v - FNodeJ) / FDeltaKJ;
            pt3.X = (w1 * FPointJ.X + w2 * FPointK.X);
            pt3.Y = (w1 * FPointJ.Y + w2 * FPointK.Y);
            pt3.Z = (w1 * FPointJ.Z + w2 * FPointK.Z);
            pt3.M = (w1 * FPointJ.M + w2 * FPointK.M);

            w1 = (FNodeL - _v) / FDeltaLK;
            w2 = (_v - FNodeK) / FDeltaLK;
            pt4.X = (w1 * FPointK.X + w2 * FPointL.X);
            pt4.Y = (w1 * FPointK.Y + w2 * FPointL.Y);
            pt4.Z = (w1 * FPointK.Z + w2 * FPointL.Z);
            pt4.M = (w1 * FPointK.M + w2 * FPointL.M);

            // Second round: the first-round results are blended over the two-interval spans, pt1
            // over I..K and pt5 over J..L.
            w1 = (FNodeK - _v) / FDeltaKI;
            w2 = (_v - FNodeI) / FDeltaKI;
            pt1.X = (w1 * pt2.X + w2 * pt3.X);
            pt1.Y = (w1 * pt2.Y + w2 * pt3.Y);
            pt1.Z = (w1 * pt2.Z + w2 * pt3.Z);
            pt1.M = (w1 * pt2.M + w2 * pt3.M);
            
            w1 = (FNodeL - _v) / FDeltaLJ;
            w2 = (_v - FNodeJ) / FDeltaLJ;
            pt5.X = (w1 * pt3.X + w2 * pt4.X);
            pt5.Y = (w1 * pt3.Y + w2 * pt4.Y);
            pt5.Z = (w1 * pt3.Z + w2 * pt4.Z);
            pt5.M = (w1 * pt3.M + w2 * pt4.M);

            // Final blend over J..K. At _v = NodeJ every chain of weights collapses to FPointJ,
            // and at _v = NodeK to FPointK, so values between them trace the curve from J to K;
            // other values go through the same formulas.
            w1 = (FNodeK - _v) / FDeltaKJ;
            w2 = (_v - FNodeJ) / FDeltaKJ;
            pt1.X = (w1 * pt1.X + w2 * pt5.X);
            pt1.Y = (w1 * pt1.Y + w2 * pt5.Y);
            pt1.Z = (w1 * pt1.Z + w2 * pt5.Z);
            pt1.M = (w1 * pt1.M + w2 * pt5.M);

            result = pt1;
            return result;
        }
        #endregion .Internal
    }
}
