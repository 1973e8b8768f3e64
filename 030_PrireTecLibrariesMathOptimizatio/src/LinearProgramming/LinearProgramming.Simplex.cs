using System;

namespace PrireTec.Libraries.Math.Optimization.LinearProgramming
{
    public partial class LinearProgramming
    {
        private partial class LinearProgrammingImplementation
        {
            /// <summary>
            /// Two-phase simplex on the tableau a[0..m+1][0..n]: row 0 is the objective to maximise,
            /// rows 1..m the constraints (m1 rows "value &gt;= 0" first, then m2 rows "value &lt;= 0",
            /// then m3 equalities), row m+1 the auxiliary objective of phase one; column 0 holds the
            /// constants, which must not be negative. Returns 0 when an optimum is found, 1 when
            /// the objective is unbounded and -1 when no point satisfies the constraints. On return
            /// iposv[i] names the variable (1..n, or a slack above n) that is basic in row i + 1, and
            /// izrov the variables that are not.
            /// </summary>
            private int simplx(double[][] a, int m, int n, int m1, int m2, int m3, int[] izrov, int[] iposv)
            {
                const double EPS = 1e-6;
                if (m != m1 + m2 + m3)
                    throw new LinearProgrammingException("Bad constraint counts for the simplex tableau");

                int[] l1 = new int[n + 1];
                int nl1 = n;
                for (int k = 1; k <= n; k++)
                    l1[k - 1] = izrov[k - 1] = k;
                for (int i = 1; i <= m; i++)
                {
                    if (a[i][0] < 0.0)
                        throw new LinearProgrammingException("Bad input tableau: a constant is negative");
                    iposv[i - 1] = n + i;
                }

                if (m2 + m3 > 0)
                {
                    // Phase one: the slacks of the m2 rows start out as "not yet left"; the
                    // auxiliary row is minus the sum of the m2 and m3 rows.
                    int[] l3 = new int[m2 + 1];
                    for (int i = 1; i <= m2; i++)
                        l3[i - 1] = 1;
                    for (int k = 0; k <= n; k++)
                    {
                        double q1 = 0.0;
                        for (int i = m1 + 1; i <= m; i++)
                            q1 += a[i][k];
                        a[m + 1][k] = -q1;
                    }

                    for (;;)
                    {
                        Simp1Params p = simp1(a, m + 1, l1, nl1, 0);
                        int kp = p.kp;
                        int ip = 0;
                        bool exchange = false;
                        if (p.bmax <= EPS && a[m + 1][0] < -EPS)
                            return -1;
                        if (p.bmax <= EPS && a[m + 1][0] <= EPS)
                        {
                            // Feasible: drive out artificial variables still basic at zero.
                            for (ip = m1 + m2 + 1; ip <= m; ip++)
                            {
                                if (iposv[ip - 1] == ip + n)
                                {
                                    p = simp1(a, ip, l1, nl1, 1);
                                    kp = p.kp;
                                    if (p.bmax > EPS)
                                    {
                                        exchange = true;
                                        break;
                                    }
                                }
                            }
                            if (!exchange)
                            {
                                for (int i = m1 + 1; i <= m1 + m2; i++)
                                    if (l3[i - m1 - 1] == 1)
                                        for (int k = 0; k <= n; k++)
                                            a[i][k] = -a[i][k];
                                break;
                            }
                        }
                        else
                        {
                            ip = simp2(a, m, n, kp);
                            if (ip == 0)
                                return -1;
                        }

                        simp3(a, m + 1, n, ip, kp);
                        if (iposv[ip - 1] >= n + m1 + m2 + 1)
                        {
                            // An artificial variable left the basis: it never comes back.
                            int k;
                            for (k = 1; k <= nl1; k++)
                                if (l1[k - 1] == kp)
                                    break;
                            --nl1;
                            for (int j = k; j <= nl1; j++)
                                l1[j - 1] = l1[j];
                        }
                        else
                        {
                            int kh = iposv[ip - 1] - m1 - n;
                            if (kh >= 1 && l3[kh - 1] == 1)
                            {
                                l3[kh - 1] = 0;
                                a[m + 1][kp] += 1.0;
                                for (int i = 0; i <= m + 1; i++)
                                    a[i][kp] = -a[i][kp];
                            }
                        }
                        int t = izrov[kp - 1];
                        izrov[kp - 1] = iposv[ip - 1];
                        iposv[ip - 1] = t;
                    }
                }

                // Phase two: improve the objective in row 0.
                for (;;)
                {
                    Simp1Params p = simp1(a, 0, l1, nl1, 0);
                    if (p.bmax <= EPS)
                        return 0;
                    int ip = simp2(a, m, n, p.kp);
                    if (ip == 0)
                        return 1;
                    simp3(a, m, n, ip, p.kp);
                    int t = izrov[p.kp - 1];
                    izrov[p.kp - 1] = iposv[ip - 1];
                    iposv[ip - 1] = t;
                }
            }

            /// <summary>
            /// Exchanges the basic variable of row ip with the non-basic variable of column kp,
            /// over rows 0..i1 and columns 0..k1.
            /// </summary>
            private void simp3(double[][] a, int i1, int k1, int ip, int kp)
            {
                double piv = 1.0 / a[ip][kp];
                for (int ii = 0; ii <= i1; ii++)
                {
                    if (ii == ip)
                        continue;
                    a[ii][kp] *= piv;
                    for (int kk = 0; kk <= k1; kk++)
                        if (kk != kp)
                            a[ii][kk] -= a[ip][kk] * a[ii][kp];
                }
                for (int kk = 0; kk <= k1; kk++)
                    if (kk != kp)
                        a[ip][kk] *= -piv;
                a[ip][kp] = piv;
            }

            /// <summary>
            /// Solves the problem after the scenario's changes: each coefficient moves by
            /// perCoeff[i] times its own size (as the shifts of sensitivityGrid), and the constant
            /// of each inequality and equality row moves by ineqShift[i] and equaShift[i]. The
            /// caller's arrays are left as they were. Returns the optimum of the changed problem.
            /// </summary>
            public virtual double[] scenarioAnalysisCor(ExtremumTypes extremumType, double[] coefficients, double[][] inequalityConstraints, double[][] equalityConstraints, double[] perCoeff, double[] ineqShift, double[] equaShift)
            {
                int N = coefficients.Length;
                double[] C = new double[N];
                for (int i = 0; i < N; i++)
                    C[i] = coefficients[i] + (perCoeff != null && i < perCoeff.Length ? perCoeff[i] * System.Math.Abs(coefficients[i]) : 0.0);
                return multiLinearSimplex(extremumType, C, shiftRows(inequalityConstraints, ineqShift, N), shiftRows(equalityConstraints, equaShift, N));
            }

            private static double[][] shiftRows(double[][] rows, double[] shifts, int N)
            {
                if (rows == null)
                    return null;
                double[][] shifted = new double[rows.Length][];
                for (int i = 0; i < rows.Length; i++)
                {
                    shifted[i] = (double[])rows[i].Clone();
                    if (shifts != null && i < shifts.Length)
                        shifted[i][N] += shifts[i];
                }
                return shifted;
            }
        }
    }
}
