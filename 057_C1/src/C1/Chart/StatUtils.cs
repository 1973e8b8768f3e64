/*
 * Static helpers for regression figures over parallel double arrays: two sums of squared
 * differences and a squared correlation.
 */
using System.ComponentModel;
using System.Linq;

namespace C1.Chart
{
    /// <summary>
    /// Provides functions for calculating the variance.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never)]
    public class StatUtils
    {
        /// <summary>
        /// Calculate the variance.
        /// </summary>
        public static double Variance(double[] values, double[] fitValues)
        {
            // Returns the plain sum of squared residuals, not divided by count; fitValues must be
            // at least as long as values.
            int count = values.Length;
            double mean = values.Average();
            double vari = 0.0;

            for (int i = 0; i < count; ++i)
            {
                double d = values[i] - fitValues[i];
                vari += d * d;
            }
            return vari;
        }

        /// <summary>
        /// Calculate the variance.
        /// </summary>
        public static double Variance(double[] values, double val)
        {
            // Sum of squared distances from one fixed value; values 1 and 3 about 2 give 1 + 1 =
            // 2.
            int count = values.Length;
            double vari = 0.0;

            for (int i = 0; i < count; ++i)
            {
                double d = values[i] - val;
                vari += d * d;
            }
            return vari;
        }

        /// <summary>
        /// Calculate the RSQ (r-squared coefficient).
        /// </summary>
        public static double Rsq(double[] values, double[] fitValues)
        {
            int count = values.Length;

            //Calculate Regression Statistics
            double SumX = 0;
            double SumY = 0;
            double SumXSquare = 0;
            double SumYSquare = 0;
            double SumXY = 0;
            for (int i = 0; i < count; i++)
            {
                double x = values[i];
                double y = fitValues[i];
                SumX += x;
                SumY += y;
                SumXSquare += x * x;
                SumYSquare += y * y;
                SumXY += x * y;
            }
            // Squared Pearson correlation: (nΣxy − ΣxΣy)² over (nΣx² − (Σx)²)(nΣy² − (Σy)²), so
            // points on a perfect line give 1. If either array is constant, its factor is zero and
            // the double division yields NaN or infinity.
            double d1 = count * SumXY - SumX * SumY;
            return (d1 * d1) / ((count * SumXSquare - SumX * SumX) * (count * SumYSquare - SumY * SumY));
        }
    }
}
