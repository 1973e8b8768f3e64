using System;

namespace C1.Chart
{
    /// <summary>
    /// Least-squares fits of trend lines and the evaluation of the fitted functions.
    /// Linear and Polynom fit powers of x (Linear with two coefficients, Polynom with all it is
    /// given); Fourier fits 1, cos(x), sin(x), cos(2x), sin(2x) and so on. MinY, MaxY and AverageY
    /// give a constant; MinX, MaxX and AverageX are vertical lines and no function of x.
    /// </summary>
    internal static class FitFunctions
    {
        /// <summary>
        /// Fits the first n points and writes ncoeffs coefficients into coeffs (unused ones are 0).
        /// Returns false when the type is no function of x or the system is singular; with
        /// throwOnFailure a singular system throws instead.
        /// </summary>
        public static bool PolyFit(int n, double[] xs, double[] ys, int ncoeffs, double[] coeffs, FitType type, bool throwOnFailure)
        {
            Array.Clear(coeffs, 0, coeffs.Length);
            if (n <= 0 || ncoeffs <= 0)
            {
                return false;
            }
            switch (type)
            {
                case FitType.MinX:
                case FitType.MaxX:
                case FitType.AverageX:
                    return false;
                case FitType.MinY:
                case FitType.MaxY:
                case FitType.AverageY:
                    double min = double.MaxValue, max = double.MinValue, sum = 0;
                    for (int i = 0; i < n; i++)
                    {
                        min = Math.Min(min, ys[i]);
                        max = Math.Max(max, ys[i]);
                        sum += ys[i];
                    }
                    coeffs[0] = type == FitType.MinY ? min : type == FitType.MaxY ? max : sum / n;
                    return true;
            }

            int m = type == FitType.Linear ? Math.Min(2, ncoeffs) : ncoeffs;
            // normal equations A c = b with A[j,k] = sum f_j(x) f_k(x), b[j] = sum f_j(x) y
            var a = new double[m, m + 1];
            var f = new double[m];
            for (int i = 0; i < n; i++)
            {
                for (int j = 0; j < m; j++)
                {
                    f[j] = Basis(type, j, xs[i]);
                }
                for (int j = 0; j < m; j++)
                {
                    for (int k = 0; k < m; k++)
                    {
                        a[j, k] += f[j] * f[k];
                    }
                    a[j, m] += f[j] * ys[i];
                }
            }

            // Gaussian elimination with partial pivoting
            for (int col = 0; col < m; col++)
            {
                int piv = col;
                for (int r = col + 1; r < m; r++)
                {
                    if (Math.Abs(a[r, col]) > Math.Abs(a[piv, col]))
                    {
                        piv = r;
                    }
                }
                if (Math.Abs(a[piv, col]) < 1e-12)
                {
                    if (throwOnFailure)
                    {
                        throw new InvalidOperationException("The fit has no unique solution.");
                    }
                    return false;
                }
                for (int k = col; k <= m; k++)
                {
                    var t = a[col, k];
                    a[col, k] = a[piv, k];
                    a[piv, k] = t;
                }
                for (int r = 0; r < m; r++)
                {
                    if (r != col)
                    {
                        var factor = a[r, col] / a[col, col];
                        for (int k = col; k <= m; k++)
                        {
                            a[r, k] -= factor * a[col, k];
                        }
                    }
                }
            }
            for (int j = 0; j < m; j++)
            {
                coeffs[j] = a[j, m] / a[j, j];
            }
            return true;
        }

        /// <summary>
        /// The fitted function's value at x.
        /// </summary>
        public static double PolyCalc(FitType type, double[] coeffs, double x)
        {
            double y = 0;
            for (int j = 0; j < coeffs.Length; j++)
            {
                y += coeffs[j] * Basis(type, j, x);
            }
            return y;
        }

        /// <summary>
        /// The value of the trend line at x; NaN before any coefficients exist.
        /// </summary>
        public static double SampleFunction(FitType type, double[] coeffs, double x)
        {
            return coeffs == null ? double.NaN : PolyCalc(type, coeffs, x);
        }

        static double Basis(FitType type, int j, double x)
        {
            if (j == 0)
            {
                return 1;
            }
            switch (type)
            {
                case FitType.Fourier:
                    int k = (j + 1) / 2;
                    return j % 2 == 1 ? Math.Cos(k * x) : Math.Sin(k * x);
                case FitType.Linear:
                case FitType.Polynom:
                    return Math.Pow(x, j);
                default:
                    return 0;
            }
        }
    }
}
