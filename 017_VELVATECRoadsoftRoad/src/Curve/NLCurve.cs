/*
 * Fits a three-parameter curve to X/Y data by bounded, damped least squares and also implements
 * IDisposable with Disposing and Disposed events. Callers set N, m, X, Y, PI, PL, PU, mModel and
 * b, then call FitCurve, which fills POPT, NITER and leastSquaresFit. Each NLFit step has EXPLORE
 * build numerical-derivative normal equations through FILL and PARDIF and eigen-decompose them
 * with DECOMPOSE; FIND turns that into a step for a given damping factor. A step is kept only if
 * it stays within bounds and lowers the SQUARESUM total, and SCHECK decides whether to go on.
 * Model values come from USERFUNC and FUNC through CurveFunctions.FitFunction.
 */
using System;
using System.ComponentModel;
using System.Linq;

namespace VELVATEC.Roadsoft.Road.Curve
{
    public class NLCurve : IDisposable
    {
        /// <summary>
        /// Values are stored in mModel as plain ints; only NoModel (0) is refused, in FUNC, and
        /// every other number is passed on to CurveFunctions.FitFunction.
        /// </summary>
        public enum Model
        {
            [Description("No Model")]
            NoModel=0,
            [Description("Logistic Growth Model Forced through Zero")]
            LogisticForced = 1,
            [Description("Logistic Growth Model Unforced through Zero")]
            LogisticUnForced = 2,
            [Description("Gompertz Growth Model Forced through Zero")]
            GompertzForced = 3,
            [Description("Gompertz Growth Model UnForced through Zero")]
            GompertzUnforced = 4,
            [Description("Sigmoid or S-Curve")]
            Sigmoid=5
        }

        /// <summary>
        /// Must be at least 3, since USERFUNC reads P[0] to P[2]; NLFit sizes all of its work
        /// vectors and matrices by this value.
        /// </summary>
        private int _N;

        /// <summary>
        /// Number of parameters in the fit equation.  Should maximum of 3
        ///  </summary>
        public int N
        {
            get { return _N; }
            set
            {if (_N != value)
                {_N = value;}
            }
        }

        /// <summary>
        /// X and Y must each hold at least m values, since SQUARESUM and FILL read indices 0 to
        /// m-1; with m of zero every derivative scale is 0, so no step is tried and the fit ends at
        /// PI.
        /// </summary>
        private int _m;
        /// <summary>
        /// Number of data pairs to fit
        /// </summary>
        public int m
        {
            get { return _m; }
            set
            {
                if (_m != value)
                {
                    _m = value;
                }
            }
        }

        private double[] _X;
        public double[] X
        {
            get { return _X; }
            set
            {
                if (_X != value)
                {
                    _X = value;
                }
            }
        }

        private double[] _Y;
        public double[] Y
        {
            get { return _Y; }
            set
            {
                if (_Y != value)
                {
                    _Y = value;
                }
            }
        }

        /// <summary>
        /// Starting parameters, copied into the working vector at the start of NLFit; needs at
        /// least N entries.
        /// </summary>
        private double[] _PI;
        public double[] PI
        {
            get { return _PI; }
            set
            {
                if (_PI != value)
                {
                    _PI = value;
                }
            }
        }

        /// <summary>
        /// Upper bounds, checked inclusively against each trial parameter; a trial above any bound
        /// is rejected and the damping raised, which shortens the next trial step.
        /// </summary>
        private double[] _PU;
        public double[] PU
        {
            get { return _PU; }
            set
            {
                if (_PU != value)
                {
                    _PU = value;
                }
            }
        }

        /// <summary>
        /// Lower bounds, checked inclusively in the same way as PU.
        /// </summary>
        private double[] _PL;
        public double[] PL
        {
            get { return _PL; }
            set
            {
                if (_PL != value)
                {
                    _PL = value;
                }
            }
        }

        /// <summary>
        /// Best parameters found; FitCurve replaces this array on every call with a new one of
        /// length N.
        /// </summary>
        private double[] _POPT;
        public double[] POPT
        {
            get { return _POPT; }
            set
            {
                if (_POPT != value)
                {
                    _POPT = value;
                }
            }
        }

        /// <summary>
        /// Number of accepted improving steps, from 0 up to the limit of 20 set in NLFit.
        /// </summary>
        private int _NITER;
        public int NITER
        {
            get { return _NITER; }
            set
            {
                if (_NITER != value)
                {
                    _NITER = value;
                }
            }
        }

        /// <summary>
        /// Passed unchanged to CurveFunctions.FitFunction on every evaluation; it is not one of the
        /// fitted parameters.
        /// </summary>
        private double _b;
        
        public double b
        {
            get { return _b; }
            set
            {
                if (_b != value)
                {
                    _b = value;
                }
            }
        }

        private int _mModel;
        public int mModel
        {
            get { return _mModel; }
            set
            {
                if (_mModel != value)
                { _mModel = value; }
            }
        }

        /// <summary>
        /// Sum of squared residuals at POPT; if no step is ever accepted, this is the sum at the
        /// starting parameters PI.
        /// </summary>
        private double _leastSquaresFit;
        public double leastSquaresFit
        {
            get { return _leastSquaresFit; }
            set
            {
                if (_leastSquaresFit != value)
                {
                    _leastSquaresFit = value;
                }
            }
        }

        /// <summary>
        /// Default Constructor.
        /// </summary>
        public NLCurve()
        { 
        }
        /// <summary>
        /// Fits the selected model to the X/Y data pairs.
        /// </summary>
        public void FitCurve()
        {
            // A fresh array is needed because NLFit copies into POPT rather than allocating it.
            _POPT = new double[_N];
            NLFit(_N, _m, X, Y, PI, PU, PL, ref _POPT, ref _NITER, ref _leastSquaresFit);
        }
        /// <summary>
        /// Runs up to 20 outer iterations; in each, the damping factor starts where the last
        /// iteration left it and rises tenfold until a step within bounds lowers the sum of
        /// squares, and the search stops when no such step exists or SCHECK finds too small a
        /// change.
        /// </summary>
        private void NLFit(int N, int m, double[] X, double[] Y, double[] PI, double[] PU, double[] PL, ref double[] POPT, ref int NITER, ref double LSF)
        {
            int NT = 20;  //the maximum number of iterations

            double XMAX = 1e6; //upper limit of the damping factor

            // Damping factor, added to every eigenvalue in FIND; small values give nearly
            // Gauss-Newton steps, large ones give short, cautious steps. It is not reset between
            // outer iterations.
            double XMY = 0.01;

            // P2 holds the current sum of squares and P1 the one before it, which SCHECK compares.
            double P2 = 0, P1;
            bool SETUP = false, ISIG, SIG = false, ALLOW;

            double SUM2=0;
           
            ALLOW = false;

            double[] Q1 = new double[N];
            double[] Q2 = new double[N];
            double[] QT = new double[N];
            double[] GMATRIX = new double[N];


            double[,] XINFO = new double[N, N];
            double[,] XINV = new double[N, N];
            double[,] BMATRIX = new double[N, N];
            double[,] CMATRIX = new double[N, N];

            double[] P=new double[N];
            double[] PNEW=new double[N];

            // Q2 keeps the previous parameters so SCHECK can measure how far they moved.
            PI.CopyTo(P, 0);
            P.CopyTo(Q2, 0);

            //Get a Sum of SquaresError given a Parameter
            SQUARESUM(m, P, X, Y, ref P2);
            // P1 starts equal to P2; it only matters after an accepted step, because without one
            // the loop breaks on SIG whatever SCHECK returns.
            P1 = P2;

            NITER = 0;
            while (NITER < NT)
            {
                SIG = false;

                EXPLORE(
                    N,m,
                    X,Y,P,
                    ref GMATRIX,ref QT,ref XINFO,
                    ref Q1, ref CMATRIX,
                    ref BMATRIX,
                    ref SETUP);

                // SETUP is false when some parameter has no effect on any fitted value; then no
                // step is tried, SIG stays false and the fit ends with the current P.
                if (SETUP == true)
                {
                    // Starting from 0.01, trials run at damping 0.01, 0.1, and so on up to 1e6,
                    // nine tries in all; leaving with XMY above XMAX means no acceptable step was
                    // found.
                    while (XMY <= XMAX && (!SIG))
                    {
                        FIND(N, Q1, BMATRIX, QT, ref XINV, GMATRIX, P, ref PNEW, XMY);

                        ISIG = true;
                        // A trial must satisfy PL[I] <= PNEW[I] <= PU[I] for every parameter; the
                        // loop stops at the first violation.
                        for (int I = 0; I < N; I++)
                        {
                            ISIG = ISIG & PNEW[I] >= PL[I];
                            ISIG = ISIG & PNEW[I] <= PU[I];
                            if ((!ISIG))
                                break;
                        }
                        if (ISIG)
                        {
                            //existing least squares fit with given paramater
                            SQUARESUM(m, PNEW, X, Y, ref SUM2);
                            if (SUM2 < P2)
                            {
                                //new sum of squared errors is better than existing
                                SIG = true;
                                P1 = P2;
                                P2 = SUM2;
                                // Together with the tenfold rise below, a success at damping μ
                                // leaves μ/10 for the next outer iteration; for example 0.01
                                // becomes 0.001.
                                XMY = XMY / 100;
                                P.CopyTo(Q2, 0);
                                PNEW.CopyTo(P, 0);
                            }
                        }
                        XMY *= 10;
                    }
                }

                // SCHECK receives the new and previous parameters and the new and previous sums;
                // ALLOW comes back false when the sum and all parameters changed by a relative
                // 1e-5 or less, which ends the loop.
                SCHECK(N, P, Q2, P2, P1, ref ALLOW);

                if ((!SIG) || (!ALLOW)) 
                    break;

                NITER += 1;

            }

            // On exit P holds the last accepted parameters, or PI if none was accepted.
            P.CopyTo(POPT, 0);
            LSF = P2;
        }

        /// <summary>
        /// Makes the columns of BMATRIX mutually orthogonal by plane rotations of column pairs,
        /// then stores each column's length in EMATRIX and scales the column to unit length.
        /// Applied to the symmetric, positive semidefinite CMATRIX, the lengths approximate its
        /// eigenvalues and the unit columns its eigenvectors, with larger eigenvalues moved toward
        /// lower column indices.
        /// </summary>
        private void DECOMPOSE(int N, ref double[] EMATRIX, ref double[,] BMATRIX)
        {
            double SIGTOL = 1.0E-08;

            double COST, SINT, SEMM, DEMT, RATIO, AIJ, BIJ, SKIP, EMM, TEMP;
            int K = 10;
            int ITER = 0;

            // NN is the number of column pairs, 3 for N = 3; NX counts down over pairs left
            // unrotated and is reset to NN after any rotation, so it reaches 0 only after NN pairs
            // in a row needed none. At most K = 10 sweeps are made.
            int NN = N * (N - 1) / 2;
            int NX = NN;

            ITER = 0;
            while (ITER < K)
            {
                for (int i = 0; i < N; i++)
                {
                    for (int J = (i + 1); J < N; J++)
                    {
                        SEMM = 0;
                        DEMT = 0;
                        EMM = 0;
                        for (int k = 0; k < N; k++)
                        {
                            AIJ = BMATRIX[k, i];
                            BIJ = BMATRIX[k, J];
                            SEMM += AIJ * BIJ;
                            DEMT += AIJ * AIJ;
                            EMM += BIJ * BIJ;
                        }
                        RATIO = Math.Sqrt(EMM * DEMT);
                        if (RATIO > 0)
                        {
                            // SKIP is the absolute cosine of the angle between the two columns; 0
                            // means they are already orthogonal.
                            SKIP = Math.Abs(SEMM / RATIO);
                        }
                        else
                        {
                            SKIP = 0;
                        }

                        // After this SEMM is 2ab and TEMP is |a|² - |b|² for columns a and b, the
                        // two terms that fix the rotation angle.
                        SEMM += SEMM;
                        TEMP = DEMT - EMM;

                        // A pair is rotated when the columns are not orthogonal or when column J
                        // is longer than column i, so longer columns drift toward lower indices.
                        if (SKIP > SIGTOL || TEMP < 0)
                        {
                            if (Math.Abs(TEMP) >= Math.Abs(SEMM))
                            {
                                RATIO = Math.Abs(SEMM / TEMP);
                                COST = 1 / Math.Sqrt(1 + RATIO * RATIO);
                                SINT = RATIO * COST;
                            }
                            else
                            {
                                RATIO = Math.Abs(TEMP / SEMM);
                                SINT = 1 / Math.Sqrt(1 + RATIO * RATIO);
                                COST = SINT * RATIO;
                            }
                            // Half-angle step: from the cosine and sine of twice the angle to
                            // those of the angle itself.
                            COST = Math.Sqrt((1 + COST) / 2);
                            SINT /= (COST + COST);
                            // When column J is longer, the complementary angle is used so the
                            // longer result lands in column i.
                            if (TEMP < 0)
                            {
                                TEMP = COST;
                                COST = SINT;
                                SINT = TEMP;
                            }

                            if (SEMM < 0)
                                SINT = -SINT;

                            // This loop starts at row 0, so every row of BMATRIX is rotated.
                            for (int kk = 0; kk < N; kk++)
                            {
                                TEMP = BMATRIX[kk, i];
                                BMATRIX[kk, i] = BMATRIX[kk, J] * SINT + TEMP * COST;
                                BMATRIX[kk, J] = BMATRIX[kk, J] * COST - TEMP * SINT;
                            }
                            NX = NN;
                        }
                        else
                        {
                            NX -= 1;
                        }
                    }
                }
                if (NX <= 0)
                    break;
                ITER += 1;
            }

            // EMATRIX is cleared first because its entries are accumulated as sums of squares.
            Array.Clear(EMATRIX, 0, N);
            for (int kk = 0; kk < N; kk++)
            {
                for (int jj = 0; jj < N; jj++)
                {
                    EMATRIX[kk] += BMATRIX[jj, kk] * BMATRIX[jj, kk];
                }

                EMATRIX[kk] = Math.Sqrt(EMATRIX[kk]);
            }

            for (int i = 0; i < N; i++)
            {
                // A zero-length column is left as it is rather than divided by zero.
                if (EMATRIX[i] != 0)
                {
                    for (int j = 0; j < N; j++)
                    {
                        BMATRIX[j, i] /= EMATRIX[i];
                    }
                }
            }
        }

        /// <summary>
        /// Builds the scaled normal matrix for the current P and decomposes it; IRESP reports
        /// whether that was possible. GMATRIX, d and XINFO from FILL stay in place for FIND.
        /// </summary>
        private void EXPLORE(int N,int m,double[] X, double[] Y, double[] P,
                        ref double[] GMATRIX, ref double[] d, ref double[,] XINFO, 
                        ref double[] EMATRIX, ref double[,] CMATRIX, ref double[,] BMATRIX, ref bool IRESP)
        {
            //Set up the elements of a (Fisher) XINFO matrix per Bevington p. 240
            FILL(N,m,X,Y,P,ref GMATRIX, ref d, ref XINFO, ref IRESP);

            if (IRESP)
            {
                for (int i = 0; i < N; i++)
                {
                    for (int j = i; j < N; j++)
                    {
                        // Dividing by the diagonal roots d puts 1 on the diagonal of CMATRIX; for
                        // example XINFO[0,0] = 4 gives d[0] = 2 and CMATRIX[0,0] = 4/2/2 = 1.
                        CMATRIX[i, j] = XINFO[i, j] / d[i] / d[j];
                        CMATRIX[j, i] = CMATRIX[i, j];
                    }
                }

                // Array.Copy treats both rectangular arrays as flat row-major sequences, so N*N
                // elements copy the whole matrix; DECOMPOSE then works on the copy and leaves
                // CMATRIX unchanged.
                Array.Copy(CMATRIX, 0, BMATRIX, 0, N * N);

                //Matrix decomposition
                DECOMPOSE(N, ref EMATRIX, ref BMATRIX);
            }
        }

        /// <summary>
        /// Accumulates over the m points the upper triangle of JᵀJ into XINFO and Jᵀr into GMATRIX,
        /// where J holds the numerical partial derivatives and r the model value minus the observed
        /// value; then mirrors the triangle and sets d to the root of each diagonal entry.
        /// </summary>
        private void FILL(int N, int m, 
                        double[] X,double[] y1,double[] P, 
                        ref double[] GMATRIX,
                        ref double[] d, 
                        ref double[,] XINFO,
                        ref bool allNonZero)
        {
            double Y = 0;
            double[] partialDif = new double[N];
            // Both outputs are cleared because they are built by adding terms.
            Array.Clear(GMATRIX, 0, N);
            Array.Clear(XINFO, 0, N * N);
            for (int i = 0; i < m; i++)
            {
               PARDIF(N, i, X, P, ref partialDif);
               USERFUNC(i,X,P,ref Y);
               double YMY=Y-y1[i];

               for (int l = 0; l < N; l++)
               {
                   for (int j = l; j < N; j++)
                   {
                       XINFO[l, j] += partialDif[l] * partialDif[j];
                   }
                   GMATRIX[l] += partialDif[l] * YMY;
               }
            }

            // d[i] is zero only if parameter i has no effect on any point, which would make the
            // CMATRIX scaling divide by zero; that case sets allNonZero false.
            for (int i = 0; i < N; i++)
            {
                d[i] = Math.Sqrt(XINFO[i, i]);
                for (int j = i + 1; j < N; j++)
                {
                    XINFO[j, i] = XINFO[i, j];
                }
            }

            //return true if all elements in the guiding matrix are non-zero
            allNonZero = !Array.Exists(d, item => item == 0);
        }

        /// <summary>
        /// Forms XINV as D⁻¹V(Λ+XMY·I)⁻¹VᵀD⁻¹ from the eigenvalues in EMATRIX, the eigenvectors in
        /// BMATRIX and the scales d, approximating the inverse of the normal matrix with the
        /// damping added to its scaled diagonal. The new parameters are P minus XINV times the
        /// gradient.
        /// </summary>
        private void FIND(int N, double[] EMATRIX, double[,] BMATRIX, double[] d, ref double[,] XINV, double[] GMATRIX, double[] P, ref double[] p1, double XMY)
        {
            double SUM;
            for (int i = 0; i < N; i++)
            {
                for (int j = i; j < N; j++)
                {
                    SUM = 0;

                    for (int k = 0; k < N; k++)
                    {
                        // With zero damping, directions whose eigenvalue is 1e-6 or less are
                        // dropped instead of divided by; with positive damping every direction is
                        // kept, since the eigenvalues are non-negative column lengths.
                        if (XMY > 0 | (XMY == 0 & (EMATRIX[k] > 0.000001)))
                        {
                            // Not good coding practice but using Compact code
                            SUM += BMATRIX[i, k] * BMATRIX[j, k] / d[i] / d[j] / (EMATRIX[k] + XMY);
                        }
                    }
                    XINV[i, j] = SUM;
                    XINV[j, i] = SUM;
                }
            }

            // Since GMATRIX is built from model minus observed, subtracting XINV·G moves the model
            // values toward the data.
            for (int i = 0; i < N; i++)
            {
                SUM = 0;
                for (int k = 0; k < N; k++)
                {
                    SUM -= XINV[i, k] * GMATRIX[k];
                }
                p1[i] = P[i] + SUM;
            }
        }

        /// <summary>
        /// Central-difference derivative of the model at point k for each parameter, with a step of
        /// 1% of the parameter, or 0.01 when it is 0. For example P[i] = 5 gives a step of 0.05 and
        /// DIF[i] = (f(5.05) - f(4.95)) / 0.1.
        /// </summary>
        private void PARDIF(int N, int k, double[] X, double[] P, ref double[] DIF)
        {
            double P2m, P1m, P1 = 0, P2 = 0;
            const double E = 0.01;

            double[] Q1 = new double[N];
            double[] Q2 = new double[N];

            P.CopyTo(Q1, 0);
            P.CopyTo(Q2, 0);


            for (int i = 0; i < N; i++)
            {
                P1m = P[i];
                P2m = E * P1m;

                if (P1m == 0)
                {
                    P2m = E;
                }

                Q1[i] = P1m + P2m;
                Q2[i] = P1m - P2m;

                USERFUNC(k, X, Q1, ref P1);
                USERFUNC(k, X, Q2, ref P2);

                DIF[i] = (P1 - P2) / 2 / P2m;
                // Restoring the entry keeps each perturbation to one parameter at a time.
                Q1[i] = P1m;
                Q2[i] = P1m;
            }
        }

        /// <summary>
        /// Sets ISIG true when the sum of squares changed by more than a relative 1e-5, or failing
        /// that when any nonzero parameter did; for example sums of 100 then 99 give |1 - 100/99| ≈
        /// 0.0101 and continue, while 100 then 99.9999 give about 1e-6 and fall through to the
        /// parameter test.
        /// </summary>
        private void SCHECK(int N, double[] Q1, double[] Q2, double FQ1, double FQ2, ref bool ISIG)
        {
            double C = 0.00001;//routine is extremely sensitive not to be messed with
            if (Math.Abs(FQ2) < 1E-16)
            {
                //protect from divide by zero
                ISIG = false;
                return;
            }

            if (Math.Abs(1 - FQ2 / FQ1) > C)
            {
                ISIG = true;
                return;
            }
            // A parameter that is 0 in the new set never counts as changed, and with N of 0 ISIG
            // keeps the value it came in with.
            for (int i = 0; i < N; i++)
            {
                ISIG = (Q1[i] != 0) &&
                       (Math.Abs(1 - Q2[i] / Q1[i]) > C);

                if (ISIG || ISIG == true)
                    break;
            }
        }

        /// <summary>
        /// Sum of squared residuals over points 0 to m-1 for parameters P; 0 when m is 0.
        /// </summary>
        private void SQUARESUM(int m, double[] P, double[] X, double[] y1, ref double SQRSUM)
        {
            double Y = 0;
            SQRSUM = 0;

            for (int k = 0; k < m; k++)
            {
                USERFUNC(k, X, P, ref Y);
                SQRSUM += (Y - y1[k]) * (Y - y1[k]);
            }
        }

        /// <summary>
        /// Evaluates the fit function at the k-th X value using the parameters in P.
        /// </summary> 
        public void USERFUNC(int k, double[] X, double[] P, ref double Y)
        {
            double t = X[k];
            // Only P[0] to P[2] are read, so P needs at least three entries and any further ones
            // are ignored.
            double a = P[0];
            double DSL = P[1];
            double cDP = P[2];
            Y = FUNC(t, a, DSL, cDP);
        }

        /// <summary>
        /// Evaluates the selected curve model at t.
        /// </summary>
        public double FUNC(double t, double a, double DSL, double cDP)
        {
            // Only NoModel is refused here; the message lists every other Model name.
            if (_mModel == (int)Model.NoModel)
            {
                var models=Enum.GetNames(typeof(Model)).Where(m=>m!=Model.NoModel.ToString()).ToArray();
                throw new Exception("NLCurve.mModel must be in {" + String.Join(",", models) + "}");
            }

            // Any other mModel value, including numbers outside Model, is handed to
            // CurveFunctions.FitFunction together with b.
            return CurveFunctions.FitFunction(t,a,DSL, cDP,_b, _mModel);
        }

        #region IDisposable
        /// <summary>
        /// Occurs when this object has been disposed, either by directly calling Dispose() or by a using statement.
        /// </summary> 
        [field: NonSerialized]
        public event EventHandler Disposed;

        /// <summary>
        /// Occurs as soon this object starts to dispose or when the IsDisposing property is set to True for the first time.
        /// </summary> 
        [field: NonSerialized]
        public event EventHandler Disposing;
        /// <summary>
        /// Gets a value indicating whether this object has been disposed.
        /// </summary>
        [Browsable(false)]
        public bool IsDisposed
        {
            get
            {
                return _Disposed;
            }
        }

        [NonSerialized]
        private bool _Disposed = false;
        [NonSerialized]
        private bool _IsDisposing;

        /// <summary>
        /// Gets a value indicating whether this object is disposing at this moment.
        /// </summary>
        [Browsable(false)]
        public bool IsDisposing
        {
            [System.Diagnostics.DebuggerStepThrough]
            get
            {
                return _IsDisposing;
            }

            [System.Diagnostics.DebuggerStepThrough]
            protected set
            {
                _IsDisposing = value;
            }
        }

        /// <summary>
        /// Disposes this object including all managed and unmanaged resources.
        /// </summary> 
        public void Dispose()
        {
            // Passing true runs the one-time disposal; SuppressFinalize tells the runtime no
            // finalizer pass is needed for this object.
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// The explicit interface member forwards to the public Dispose, so both paths share the
        /// same once-only logic.
        /// </summary>
        void IDisposable.Dispose()
        {
            this.Dispose();
        }

        [NonSerialized]
        protected object _DisposeLock;

        /// <summary>
        /// Disposes this object and optionally includes all managed resources in the disposing, too. This method is only executed once!
        /// </summary>
        /// <param name="disposing">Use true to dispose all including managed resources or false to not insert all managed resources.</param> 
        protected virtual void Dispose(bool disposing)
        {
            // Calls with false do nothing in this class.
            if (disposing)
            {
                if (Equals(_Disposed, true))
                    return;
                // The lock object is created lazily; CompareExchange stores a new object only
                // while the field is still null, so every caller locks on the same instance.
                System.Threading.Interlocked.CompareExchange(ref _DisposeLock, new object(), null);
                lock (_DisposeLock)
                {
                    // Disposing is raised while IsDisposing is true, and the object is marked
                    // disposed before Disposed is raised.
                    _IsDisposing = true;
                    OnDisposing();

                    _Disposed = true;
                    _IsDisposing = false;
                    OnDisposed();
                }
            }
        }

        /// <summary>
        /// Raises the Disposed-Event for this object.
        /// </summary>
        protected virtual void OnDisposed()
        {
            if (Disposed != null)
                Disposed(this, EventArgs.Empty);
        }

        [NonSerialized]
        private bool _OnDisposingRaised = false;

        /// <summary>
        /// Raises the Disposing-Event for this object.
        /// </summary> 
        protected virtual void OnDisposing()
        {
            // The flag keeps Disposing from being raised more than once.
            if (_OnDisposingRaised)
                return;
            if (Disposing != null)
                Disposing(this, EventArgs.Empty);
            _OnDisposingRaised = true;
        }
        #endregion
    }
}
