/*
 * Fits a 2D polynomial of first, second or third order to control point pairs and applies it in
 * both directions. Prepare solves twice on one shared TSolverData: first Source to Target into
 * FCoeffs, then Target to Source into FReverseCoeffs, so Untransform evaluates a separately fitted
 * polynomial rather than an algebraic inverse. computeCoefficients sizes the system to the term
 * count (3, 6 or 10) and chooses an exact square solve when the active points match that count, or
 * a least-squares fit through normal equations when there are more. Both paths end in solveGauss,
 * which writes the coefficients straight into the owner's arrays. Failures record a code in FError
 * before calling Abort. LoadFromFile and SaveToFile keep the points, order and flags in one INI
 * section.
 */
namespace LorlaRel.RENNORIX
{
    using System;
    using LorlaRel.RTL;

    public class DRAROVEL_TransformPolynomial : DRAROVEL_TransformGCP
    {
        /// <summary>
        /// Selects how many coefficients the evaluators read: 3, 6 or 10.
        /// </summary>
        internal DRAROVEL_PolynomialOrder FOrder;

        /// <summary>
        /// Forward coefficients, indexed in termValue order minus one: 1, x, y, x², xy, y², x³,
        /// x²y, xy², y³. The X half of each entry builds the output X and the Y half builds the
        /// output Y. Of the 11 slots, at most the first 10 are used.
        /// </summary>
        internal DRAROVEL_Point[] FCoeffs;

        /// <summary>
        /// Coefficients of the separately fitted Target-to-Source polynomial, in the same layout as
        /// FCoeffs.
        /// </summary>
        internal DRAROVEL_Point[] FReverseCoeffs;

        /// <summary>
        /// Scratch state shared by the static solver routines during one Prepare call; it is passed
        /// by ref so that array resizes and mtrx_size carry over between them.
        /// </summary>
        internal struct TSolverData
        {
            public DRAROVEL_TransformPolynomial owner;

            /// <summary>
            /// Number of polynomial terms and unknowns, which is also the side length of mtrx.
            /// </summary>
            public int mtrx_size;

            public double[][] mtrx;

            /// <summary>
            /// vec_x and vec_y are two right-hand sides solved against the same matrix, one for
            /// each output coordinate; after solveGauss they hold the unscaled solutions.
            /// </summary>
            public double[] vec_x;

            public double[] vec_y;

            /// <summary>
            /// false fits Source to Target into FCoeffs; true fits Target to Source into
            /// FReverseCoeffs.
            /// </summary>
            public bool reverse;
        }

        protected internal override void doDestroy()
        {
            base.doDestroy();
        }

        public DRAROVEL_TransformPolynomial()
            : base()
        {
            // Eleven slots are allocated up front, so changing the order never needs a
            // reallocation.
            FCoeffs = new DRAROVEL_Point[11];
            FReverseCoeffs = new DRAROVEL_Point[11];
            FOrder = DRAROVEL_PolynomialOrder.First;
        }

        public bool Prepare( DRAROVEL_PolynomialOrder _order )
        {
            DRAROVEL_TransformPolynomial.TSolverData value;
            bool result;

            bool init_result_fun = false;

            value = default(DRAROVEL_TransformPolynomial.TSolverData);
            value.owner = this;

            // A value near the largest double marks the fit as unusable until a solve completes.
            FRMS = 1.7e+308;
            // bPrepared is set before solving because computeRMS calls Transform, which returns
            // its input unchanged while bPrepared is false.
            bPrepared = true;
            try
            {
                FOrder = _order;

                value.reverse = false;
                // The forward result is ignored, since both passes see the same active point count
                // and therefore return the same value.
                computeCoefficients(ref value);
                value.reverse = true;
                // true means an exact fit: the polynomial passes through every active point, so
                // the residual is 0.
                result = computeCoefficients(ref value);
                if (result)
                {
                    FRMS = 0;
                }
                else
                {
                    // With more points than terms, the error is measured on the forward fit only.
                    FRMS = computeRMS(ref value);
                }

                // If a solver sets an error code and Abort throws, this reset is skipped and the
                // code remains readable after Prepare returns false.
                FError = 0;

                init_result_fun = true;
            }
            catch (System.Exception)
            {
                bPrepared = false;
            }

            // Set on success and on failure alike; callers that load from a file reset it
            // afterwards.
            bModified = true;
            return init_result_fun;
        }

        public override DRAROVEL_Point Transform(DRAROVEL_Point _ptg)
        {
            double xx, yy, xy, xxx, yyy, xxy, xyy;
            DRAROVEL_Point result = default(DRAROVEL_Point);

            // Unprepared transforms return the input point and report code 102 instead of
            // evaluating stale coefficients.
            if (bPrepared == false)
            {
                FError = 102;
                result = _ptg;
                return result;
            }

            FError = 0;
            switch (FOrder)
            {
                case DRAROVEL_PolynomialOrder.First:
                    // Example: with FCoeffs[0..2] = (10,20), (2,0), (0,3) and input (1,1), X = 10
                    // + 2·1 + 0·1 = 12 and Y = 20 + 0·1 + 3·1 = 23.
                    result.X = FCoeffs[0].X + FCoeffs[1].X * _ptg.X + FCoeffs[2].X * _ptg.Y;
                    result.Y = FCoeffs[0].Y + FCoeffs[1].Y * _ptg.X + FCoeffs[2].Y * _ptg.Y;
                    break;
                case DRAROVEL_PolynomialOrder.Second:
                    // The products are computed once and shared by the X and Y sums.
                    xx = _ptg.X * _ptg.X;
                    yy = _ptg.Y * _ptg.Y;
                    xy = _ptg.X * _ptg.Y;

                    result.X = FCoeffs[0].X + FCoeffs[1].X * _ptg.X + FCoeffs[2].X * _ptg.Y +
                               FCoeffs[3].X * xx + FCoeffs[4].X * xy + FCoeffs[5].X * yy;
                    result.Y = FCoeffs[0].Y + FCoeffs[1].Y * _ptg.X + FCoeffs[2].Y * _ptg.Y +
                               FCoeffs[3].Y * xx + FCoeffs[4].Y * xy + FCoeffs[5].Y * yy;
                    break;
                case DRAROVEL_PolynomialOrder.Third:
                    xx = _ptg.X * _ptg.X;
                    yy = _ptg.Y * _ptg.Y;
                    xy = _ptg.X * _ptg.Y;
                    xxx = xx * _ptg.X;
                    yyy = yy * _ptg.Y;
                    xxy = xx * _ptg.Y;
                    xyy = yy * _ptg.X;

                    result.X = FCoeffs[0].X + FCoeffs[1].X * _ptg.X + FCoeffs[2].X * _ptg.Y +
                               FCoeffs[3].X * xx + FCoeffs[4].X * xy + FCoeffs[5].X * yy +
                               FCoeffs[6].X * xxx + FCoeffs[7].X * xxy + FCoeffs[8].X * xyy + FCoeffs[9].X * yyy;
                    result.Y = FCoeffs[0].Y + FCoeffs[1].Y * _ptg.X + FCoeffs[2].Y * _ptg.Y +
                               FCoeffs[3].Y * xx + FCoeffs[4].Y * xy + FCoeffs[5].Y * yy +
                               FCoeffs[6].Y * xxx + FCoeffs[7].Y * xxy + FCoeffs[8].Y * xyy + FCoeffs[9].Y * yyy;
                    break;
            }

            return result;
        }

        public override DRAROVEL_Point Untransform(DRAROVEL_Point _ptg)
        {
            double xx, yy, xy, xxx, yyy, xxy, xyy;
            DRAROVEL_Point result = default(DRAROVEL_Point);

            if (bPrepared == false)
            {
                FError = 102;
                result = _ptg;
                return result;
            }

            FError = 0;
            switch (FOrder)
            {
                case DRAROVEL_PolynomialOrder.First:
                    // Same evaluation as Transform, but with the reverse coefficients, so the
                    // result approximates the Source point for a Target input.
                    result.X = FReverseCoeffs[0].X + FReverseCoeffs[1].X * _ptg.X + FReverseCoeffs[2].X * _ptg.Y;
                    result.Y = FReverseCoeffs[0].Y + FReverseCoeffs[1].Y * _ptg.X + FReverseCoeffs[2].Y * _ptg.Y;
                    break;
                case DRAROVEL_PolynomialOrder.Second:
                    xx = _ptg.X * _ptg.X;
                    yy = _ptg.Y * _ptg.Y;
                    xy = _ptg.X * _ptg.Y;

                    result.X = FReverseCoeffs[0].X + FReverseCoeffs[1].X * _ptg.X + FReverseCoeffs[2].X * _ptg.Y +
                               FReverseCoeffs[3].X * xx + FReverseCoeffs[4].X * xy + FReverseCoeffs[5].X * yy;
                    result.Y = FReverseCoeffs[0].Y + FReverseCoeffs[1].Y * _ptg.X + FReverseCoeffs[2].Y * _ptg.Y +
                               FReverseCoeffs[3].Y * xx + FReverseCoeffs[4].Y * xy + FReverseCoeffs[5].Y * yy;
                    break;
                case DRAROVEL_PolynomialOrder.Third:
                    xx = _ptg.X * _ptg.X;
                    yy = _ptg.Y * _ptg.Y;
                    xy = _ptg.X * _ptg.Y;
                    xxx = xx * _ptg.X;
                    yyy = yy * _ptg.Y;
                    xxy = xx * _ptg.Y;
                    xyy = yy * _ptg.X;

                    result.X = FReverseCoeffs[0].X + FReverseCoeffs[1].X * _ptg.X + FReverseCoeffs[2].X * _ptg.Y +
                               FReverseCoeffs[3].X * xx + FReverseCoeffs[4].X * xy + FReverseCoeffs[5].X * yy +
                               FReverseCoeffs[6].X * xxx + FReverseCoeffs[7].X * xxy + FReverseCoeffs[8].X * xyy + FReverseCoeffs[9].X * yyy;
                    result.Y = FReverseCoeffs[0].Y + FReverseCoeffs[1].Y * _ptg.X + FReverseCoeffs[2].Y * _ptg.Y +
                               FReverseCoeffs[3].Y * xx + FReverseCoeffs[4].Y * xy + FReverseCoeffs[5].Y * yy +
                               FReverseCoeffs[6].Y * xxx + FReverseCoeffs[7].Y * xxy + FReverseCoeffs[8].Y * xyy + FReverseCoeffs[9].Y * yyy;
                    break;
            }

            return result;
        }

        public override void Transform3D_Ref(ref DRAROVEL_Point3D _ptg)
        {
            DRAROVEL_Point p;

            // Only X and Y pass through the polynomial; Z and M of the caller's point are left
            // untouched.
            p.X = _ptg.X;
            p.Y = _ptg.Y;

            p = Transform(p);

            _ptg.X = p.X;
            _ptg.Y = p.Y;
        }

        public override void Untransform3D_Ref(ref DRAROVEL_Point3D _ptg)
        {
            DRAROVEL_Point p;

            p.X = _ptg.X;
            p.Y = _ptg.Y;

            p = Untransform(p);

            _ptg.X = p.X;
            _ptg.Y = p.Y;
        }

        public override void LoadFromFile(string _path)
        {
            DRAROVEL_TransformPolynomial self = this;

            DRAROVEL_Config cfg;
            object obj;
            cfg = new DRAROVEL_ConfigIni(null, _path);
            try
            {
                cfg.Section = "LorlaRel Rectify";

                // A missing key defaults to true.
                Active = cfg.ReadBoolean("Active", true);

                DRAROVEL_Tokenizer tokenizer;
                tokenizer = new DRAROVEL_Tokenizer();
                try
                {
                    // Existing points are removed first, so the file fully replaces the current
                    // set.
                    Clear();
                    int i, ord;
                    string sActive;
                    bool bActive;
                    DRAROVEL_Point srcv, trgv;
                    // Reads Point1, Point2 and so on until an entry does not split into exactly
                    // six semicolon fields, so the first missing or malformed key ends the list
                    // even if later keys exist.
                    for (i = 1; i <= 999; i++)
                    {
                        tokenizer.Execute(cfg.ReadString(
                                                         LorlaRel.RTL.__Global.Format("Point%d", new object[] { i })
                                                        , ""
                                                        ),
                                                         new char[] 
                                                         { ';' }
                                                        );

                        if (tokenizer.Result.Count != 6)
                            break;

                        // Field order is uid;sourceX;sourceY;targetX;targetY;active, and
                        // coordinates are parsed with a dot as the decimal separator, matching
                        // what SaveToFile writes.
                        ord = LorlaRel.RTL.__Global.StrToInt(LorlaRel.RTL.__Global.Trim(tokenizer.Result[0]));
                        srcv.X = LorlaRel.RTL.__Global.DotStrToFloat(LorlaRel.RTL.__Global.Trim(tokenizer.Result[1]));
                        srcv.Y = LorlaRel.RTL.__Global.DotStrToFloat(LorlaRel.RTL.__Global.Trim(tokenizer.Result[2]));
                        trgv.X = LorlaRel.RTL.__Global.DotStrToFloat(LorlaRel.RTL.__Global.Trim(tokenizer.Result[3]));
                        trgv.Y = LorlaRel.RTL.__Global.DotStrToFloat(LorlaRel.RTL.__Global.Trim(tokenizer.Result[4]));
                        sActive = LorlaRel.RTL.__Global.Trim(tokenizer.Result[5]);
                        // The flag counts as active when ParamBoolean accepts it as true, or when
                        // it reads "Active" in any letter case.
                        bActive = __Global.ParamBoolean(sActive, true) || (LorlaRel.RTL.__Global.CompareText(sActive, "Active") == 0);
                        self.AddPoint(srcv, trgv, ord, bActive);
                    }

                    int ord_type;
                    // Orders 1 to 3 trigger an immediate fit; any other value, including a missing
                    // key (0), leaves the points loaded but no fit computed here.
                    ord_type = cfg.ReadInteger("Order", 0
                                                       );
                    switch (ord_type)
                    {
                        case 1:
                            self.Prepare(DRAROVEL_PolynomialOrder.First);
                            break;
                        case 2:
                            self.Prepare(DRAROVEL_PolynomialOrder.Second);
                            break;
                        case 3:
                            self.Prepare(DRAROVEL_PolynomialOrder.Third);
                            break;
                        default:
                            break;
                    }

                    self.CuttingPolygon = cfg.ReadString("CuttingPolygon", "");
                }
                finally
                {
                    // FreeObject takes its argument by ref, so the tokenizer is passed through an
                    // object variable and cast back afterwards.
                    obj = tokenizer;
                    LorlaRel.RTL.__Global.FreeObject(ref obj);
                    tokenizer = (DRAROVEL_Tokenizer)obj;
                }

            }
            finally
            {
                obj = cfg;
                LorlaRel.RTL.__Global.FreeObject(ref obj);
                cfg = (DRAROVEL_Config)obj;
            }

            // Cleared last because Prepare sets bModified to true; a freshly loaded transform
            // counts as unmodified.
            bModified = false;
        }

        public override void SaveToFile(string _path)
        {
            DRAROVEL_TransformPolynomial self = this;

            DRAROVEL_ConfigIni cfg;
            cfg = new DRAROVEL_ConfigIni(null, _path);
            try
            {
                cfg.Section = "LorlaRel Rectify";
                cfg.WriteBoolean("Active", self.Active, true);
                // Method names the transform kind in the file; LoadFromFile here does not read it.
                cfg.WriteString("Method", "Polynomial", "");

                int ord_type;
                // Mirrors the Order mapping that LoadFromFile reads: 1, 2 or 3, with 0 for
                // anything else.
                switch (FOrder)
                {
                    case DRAROVEL_PolynomialOrder.First:
                        ord_type = 1;
                        break;
                    case DRAROVEL_PolynomialOrder.Second:
                        ord_type = 2;
                        break;
                    case DRAROVEL_PolynomialOrder.Third:
                        ord_type = 3;
                        break;
                    default:
                        ord_type = 0;
                        break;
                }

                cfg.WriteInteger("Order", ord_type, 0);

                global::Internal.GCPPoint p;
                string bActive;
                string skey;
                int i;
                for (i = 0; i <= lstGCPPoints.Count - 1; i++)
                {
                    p = lstGCPPoints[i] as global::Internal.GCPPoint;
                    bActive = __Global.ConstructParamBoolean(p.Active);

                    // Keys are 1-based, so list index 0 is stored as Point1.
                    skey = LorlaRel.RTL.__Global.Format("Point%d", new object[] { i + 1 });
                    // Writes uid;sourceX;sourceY;targetX;targetY;active with dot-decimal numbers,
                    // the exact layout LoadFromFile parses.
                    cfg.WriteString(skey,
                                    LorlaRel.RTL.__Global.Format("%d;%s;%s;%s;%s;%s", new object[] {
                                                    p.Uid, LorlaRel.RTL.__Global.DotFloatToStr(p.Source.X), LorlaRel.RTL.__Global.DotFloatToStr(p.Source.Y), LorlaRel.RTL.__Global.DotFloatToStr(p.Target.X), LorlaRel.RTL.__Global.DotFloatToStr(p.Target.Y), bActive }
                                                   ),
                                    ""
                                   );
                    cfg.WriteString("CuttingPolygon", self.CuttingPolygon, "");
                }

                // Deletes old PointN keys beyond the current count until the first key that is
                // already empty. For example, a file that held five points and is saved with three
                // loses Point4 and Point5; otherwise they would be reloaded as extra points.
                for (i = lstGCPPoints.Count; i <= 999; i++)
                {
                    skey = LorlaRel.RTL.__Global.Format("Point%d", new object[] { i + 1 });
                    if (LorlaRel.RTL.__Global.IsStringEmpty(cfg.ReadString(skey, ""))
                       )
                        break;

                    cfg.IniObj.DeleteKey(cfg.Section, skey);
                }

                // No change reaches the file before this call.
                cfg.Save();
            }
            finally
            {
                object obj = cfg;
                LorlaRel.RTL.__Global.FreeObject(ref obj);
                cfg = (DRAROVEL_ConfigIni)obj;
            }

            bModified = false;
        }

        public DRAROVEL_PolynomialOrder PolynomialOrder
        {
            get
            {
                return FOrder;
            }
        }

        /// <summary>
        /// Looks the point up in the owner's list each time; the solvers call this repeatedly
        /// instead of caching the result.
        /// </summary>
        internal static global::Internal.GCPPoint getPoint(ref DRAROVEL_TransformPolynomial.TSolverData _data, int _idx)
        {
            global::Internal.GCPPoint result;

            result = _data.owner.lstGCPPoints[_idx] as global::Internal.GCPPoint;
            return result;
        }

        /// <summary>
        /// Root mean square residual of the forward fit over the active points. Example: residuals
        /// (3,4) and (0,0) give squared distances 25 and 0, a mean of 12.5 and an RMS of about
        /// 3.54.
        /// </summary>
        internal static double computeRMS(ref DRAROVEL_TransformPolynomial.TSolverData _data)
        {
            int i;
            double result, sum, dist;
            DRAROVEL_Point p;
            int cnt;

            sum = 0;
            cnt = 0;
            for (i = 0; i <= _data.owner.lstGCPPoints.Count - 1; i++)
            {
                if (getPoint(ref _data, i).Active == false)
                    continue;

                cnt++;
                // Runs the public Transform, so the coefficients just written into FCoeffs are
                // used, and bPrepared must already be true.
                p = _data.owner.Transform(getPoint(ref _data, i).Source);
                dist = LorlaRel.RTL.__Global.Sqr(p.X - getPoint(ref _data, i).Target.X) + LorlaRel.RTL.__Global.Sqr(p.Y - getPoint(ref _data, i).Target.Y);
                sum = sum + dist;
            }

            result = LorlaRel.RTL.__Global.Sqrt(sum / cnt);
            return result;
        }

        /// <summary>
        /// Basis term i (1-based) at (x,y), in the same order as the coefficient arrays; any i
        /// outside 1..10 yields 0.
        /// </summary>
        internal static double termValue( ref DRAROVEL_TransformPolynomial.TSolverData _data,
                                    int i, double x, double y )
        {
            double result;

            switch (i)
            {
                case 1:
                    result = 1;
                    break;
                case 2:
                    result = x;
                    break;
                case 3:
                    result = y;
                    break;
                case 4:
                    result = x * x;
                    break;
                case 5:
                    result = x * y;
                    break;
                case 6:
                    result = y * y;
                    break;
                case 7:
                    result = x * x * x;
                    break;
                case 8:
                    result = x * x * y;
                    break;
                case 9:
                    result = x * y * y;
                    break;
                case 10:
                    result = y * y * y;
                    break;
                default:
                    result = 0;
                    break;
            }

            return result;
        }

        /// <summary>
        /// Gauss-Jordan elimination with partial pivoting, using 1-based loop indices. It reduces
        /// mtrx to diagonal form while applying the same row operations to vec_x and vec_y, then
        /// divides by the diagonal.
        /// </summary>
        internal static void solveGauss( ref DRAROVEL_TransformPolynomial.TSolverData _data )
        {
            int i, j, m, k, r;
            double x, vmax, tmp;

            for (i = 1; i <= _data.mtrx_size; i++)
            {
                j = i;
                // Picks the row at or below i with the largest absolute value in column i as the
                // pivot, which limits round-off from small pivots.
                vmax = _data.mtrx[i - 1][j - 1];
                r = i;
                for (k = i + 1; k <= _data.mtrx_size; k++)
                {
                    tmp = LorlaRel.RTL.__Global.Abs(_data.mtrx[k - 1][j - 1]);
                    if (tmp > LorlaRel.RTL.__Global.Abs(vmax))
                    {
                        vmax = _data.mtrx[k - 1][j - 1];
                        r = k;
                    }
                }

                // A zero pivot means the matrix is singular, for instance because the control
                // points are collinear in a first-order fit; the solve stops with code 100.
                if (vmax == 0)
                {
                    _data.owner.FError = 100;
                    LorlaRel.RTL.__Global.Abort();
                }

                // Rows are swapped in the matrix and in both right-hand sides, so every equation
                // stays intact.
                if (r != i)
                {
                    for (m = 1; m <= _data.mtrx_size; m++)
                    {
                        tmp = _data.mtrx[r - 1][m - 1];
                        _data.mtrx[r - 1][m - 1] = _data.mtrx[i - 1][m - 1];
                        _data.mtrx[i - 1][m - 1] = tmp;
                    }

                    tmp = _data.vec_x[r - 1];
                    _data.vec_x[r - 1] = _data.vec_x[i - 1];
                    _data.vec_x[i - 1] = tmp;

                    tmp = _data.vec_y[r - 1];
                    _data.vec_y[r - 1] = _data.vec_y[i - 1];
                    _data.vec_y[i - 1] = tmp;
                }

                // Eliminates column i from every other row, both above and below, which leaves a
                // diagonal matrix. Columns left of i are already zero in the pivot row, so the
                // inner loop can start at column j.
                for (k = 1; k <= _data.mtrx_size; k++)
                {
                    if (k == i)
                        continue;

                    x = _data.mtrx[k - 1][j - 1] / vmax;
                    for (m = j; m <= _data.mtrx_size; m++)
                    {
                        _data.mtrx[k - 1][m - 1] = _data.mtrx[k - 1][m - 1] - x * _data.mtrx[i - 1][m - 1];
                    }

                    _data.vec_x[k - 1] = _data.vec_x[k - 1] - x * _data.vec_x[i - 1];
                    _data.vec_y[k - 1] = _data.vec_y[k - 1] - x * _data.vec_y[i - 1];
                }
            }

            // Once the matrix is diagonal, each unknown is its right-hand side divided by its
            // diagonal entry, stored straight into the owner's coefficient array for the current
            // direction.
            for (j = 1; j <= _data.mtrx_size; j++)
            {
                if (_data.reverse == false)
                {
                    _data.owner.FCoeffs[j - 1].X = _data.vec_x[j - 1] / _data.mtrx[j - 1][j - 1];
                    _data.owner.FCoeffs[j - 1].Y = _data.vec_y[j - 1] / _data.mtrx[j - 1][j - 1];
                }
                else
                {
                    _data.owner.FReverseCoeffs[j - 1].X = _data.vec_x[j - 1] / _data.mtrx[j - 1][j - 1];
                    _data.owner.FReverseCoeffs[j - 1].Y = _data.vec_y[j - 1] / _data.mtrx[j - 1][j - 1];
                }
            }
        }

        /// <summary>
        /// Builds the normal equations AᵀA·c = Aᵀb, where each active point adds one row of basis
        /// terms to A. The same matrix serves both output coordinates, with separate right-hand
        /// sides.
        /// </summary>
        internal static void prepareLeastSquares( ref DRAROVEL_TransformPolynomial.TSolverData _data )
        {
            int i, k, m, cnt;

            // Only the upper triangle is cleared, because the lower triangle is overwritten by the
            // mirror step below before solving.
            for (i = 1; i <= _data.mtrx_size; i++)
            {
                for (k = i; k <= _data.mtrx_size; k++)
                {    
                    _data.mtrx[i - 1][k - 1] = 0;
                    _data.vec_x[i - 1] = 0;
                    _data.vec_y[i - 1] = 0;
                }
            }

            cnt = 0;
            for (m = 0; m <= _data.owner.lstGCPPoints.Count - 1; m++)
            {
                if (getPoint(ref _data, m).Active == false)
                    continue;

                cnt++;
                for (i = 1; i <= _data.mtrx_size; i++)
                {
                    for (k = i; k <= _data.mtrx_size; k++)
                    {
                        // Forward fits use Source terms and aim at Target values; the reverse pass
                        // swaps the roles.
                        if (_data.reverse == false)
                            _data.mtrx[i - 1][k - 1] = _data.mtrx[i - 1][k - 1] + termValue(ref _data, i, getPoint(ref _data, m).Source.X, getPoint(ref _data, m).Source.Y) * termValue(ref _data, k, getPoint(ref _data, m).Source.X, getPoint(ref _data, m).Source.Y);
                        else
                            _data.mtrx[i - 1][k - 1] = _data.mtrx[i - 1][k - 1] + termValue(ref _data, i, getPoint(ref _data, m).Target.X, getPoint(ref _data, m).Target.Y) * termValue(ref _data, k, getPoint(ref _data, m).Target.X, getPoint(ref _data, m).Target.Y);
                    }

                    if (_data.reverse == false)
                    {
                        _data.vec_x[i - 1] = _data.vec_x[i - 1] + getPoint(ref _data, m).Target.X * termValue(ref _data, i, getPoint(ref _data, m).Source.X, getPoint(ref _data, m).Source.Y);
                        _data.vec_y[i - 1] = _data.vec_y[i - 1] + getPoint(ref _data, m).Target.Y * termValue(ref _data, i, getPoint(ref _data, m).Source.X, getPoint(ref _data, m).Source.Y);
                    }
                    else
                    {
                        _data.vec_x[i - 1] = _data.vec_x[i - 1] + getPoint(ref _data, m).Source.X * termValue(ref _data, i, getPoint(ref _data, m).Target.X, getPoint(ref _data, m).Target.Y);
                        _data.vec_y[i - 1] = _data.vec_y[i - 1] + getPoint(ref _data, m).Source.Y * termValue(ref _data, i, getPoint(ref _data, m).Target.X, getPoint(ref _data, m).Target.Y);
                    }
                }
            }

            // Requires strictly more active points than terms; computeCoefficients only routes
            // here in that case.
            if (cnt <= _data.mtrx_size)
            {
                _data.owner.FError = 1;
                LorlaRel.RTL.__Global.Abort();
            }

            // The sums were accumulated for k >= i only; copying them across makes the symmetric
            // matrix complete. The diagonal copies onto itself.
            for (i = 2; i <= _data.mtrx_size; i++)
            {
                for (k = 1; k <= i; k++)
                {
                    _data.mtrx[i - 1][k - 1] = _data.mtrx[k - 1][i - 1];
                }
            }

            solveGauss(ref _data);
        }

        /// <summary>
        /// Square system: one row of basis terms per active point, with that point's output
        /// coordinates as the right-hand sides. It solves for a polynomial that passes through
        /// every active point exactly.
        /// </summary>
        internal static void prepareExact( ref DRAROVEL_TransformPolynomial.TSolverData _data )
        {
            int cnt;
            int i, j;

            cnt = 0;
            for (i = 0; i <= _data.owner.lstGCPPoints.Count - 1; i++)
            {
                if (getPoint(ref _data, i).Active == false)
                    continue;

                cnt++;
                // cnt counts only active points, so inactive entries in the list leave no gap in
                // the rows.
                for (j = 1; j <= _data.mtrx_size; j++)
                {
                    if (_data.reverse == false)
                        _data.mtrx[cnt - 1][j - 1] = termValue(ref _data, j, getPoint(ref _data, i).Source.X, getPoint(ref _data, i).Source.Y);
                    else
                        _data.mtrx[cnt - 1][j - 1] = termValue(ref _data, j, getPoint(ref _data, i).Target.X, getPoint(ref _data, i).Target.Y);
                }

                if (_data.reverse == false)
                {
                    _data.vec_x[cnt - 1] = getPoint(ref _data, i).Target.X;
                    _data.vec_y[cnt - 1] = getPoint(ref _data, i).Target.Y;
                }
                else
                {
                    _data.vec_x[cnt - 1] = getPoint(ref _data, i).Source.X;
                    _data.vec_y[cnt - 1] = getPoint(ref _data, i).Source.Y;
                }
            }

            // The active count must equal the term count exactly for the system to be square.
            if (cnt != _data.mtrx_size)
            {
                _data.owner.FError = 1;
                LorlaRel.RTL.__Global.Abort();
            }

            solveGauss(ref _data);
        }

        /// <summary>
        /// Sets up one direction of the fit and returns true when the solve was exact, meaning
        /// active points equal terms.
        /// </summary>
        internal static bool computeCoefficients(ref DRAROVEL_TransformPolynomial.TSolverData _data)
        {
            int p_count, i;
            DRAROVEL_PolynomialOrder order;

            bool init_result_fun = false;

            order = _data.owner.FOrder;
            // Term counts per order: first 3, second 6, third 10.
            switch (order)
            {
                case DRAROVEL_PolynomialOrder.First:
                    _data.mtrx_size = 3;
                    break;
                case DRAROVEL_PolynomialOrder.Second:
                    _data.mtrx_size = 6;
                    break;
                case DRAROVEL_PolynomialOrder.Third:
                    _data.mtrx_size = 10;
                    break;
                default:
                    break;
            }

            p_count = 0;
            for (i = 0; i <= _data.owner.lstGCPPoints.Count - 1; i++)
            {
                if (getPoint(ref _data, i).Active == false)
                    continue;

                p_count++;
            }

            // Fewer active points than terms cannot determine the coefficients; the code is 101.
            // Example: a second-order fit needs at least 6 active points.
            if (p_count < _data.mtrx_size)
            {
                _data.owner.FError = 101;
                LorlaRel.RTL.__Global.Abort();
            }

            // Resizing keeps existing rows and values, so the reverse pass reuses the forward
            // pass's buffers. Both builders overwrite or clear every cell they later read, so
            // leftover values do no harm.
            Array.Resize<double[]>(ref _data.mtrx, _data.mtrx_size);

            for (i = 0; i <= _data.mtrx_size - 1; i++)
            {
                Array.Resize<double>(ref _data.mtrx[i], _data.mtrx_size);
            }

            Array.Resize<double>(ref _data.vec_x, _data.mtrx_size);
            Array.Resize<double>(ref _data.vec_y, _data.mtrx_size);

            // Example: a first-order fit with 3 active points is solved exactly, while one with 4
            // or more goes through least squares.
            if (p_count == _data.mtrx_size)
                prepareExact(ref _data);
            else
                prepareLeastSquares(ref _data);

            init_result_fun = p_count == _data.mtrx_size;
            return init_result_fun;
        }
    }
}
