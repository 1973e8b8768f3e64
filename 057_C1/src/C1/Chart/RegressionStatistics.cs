using C1.Chart;
using System;
using System.Linq;

namespace C1.Chart
{
    /// <summary>
    /// Provides a regression statistics.
    /// </summary>
    public class RegressionStatistics
    {
        private double _rsq = double.NaN;
        private double _ssr = double.NaN;
        private double _standardError = double.NaN;
        private double _sse = double.NaN;
        private int _degreesOfFreedom;
        private double _fstat = double.NaN;

        internal RegressionStatistics( double[] values, double[] fitValues, int degreesOfFreedom)
        {
            int count = values.Length;
            // A fit with exactly two points is given a standard error of 0 instead of the
            // square-root formula.
            int order = 2;

            _degreesOfFreedom = degreesOfFreedom;

            _rsq = StatUtils.Rsq(values, fitValues);
            _sse = StatUtils.Variance(values, fitValues);

            if (count == order)
                _standardError = 0;
            else
                _standardError = Math.Sqrt(_sse / _degreesOfFreedom);

            // SSR is the sum of squared distances of the fitted values from the mean of the
            // observed values.
            _ssr = StatUtils.Variance(fitValues, values.Average());

            // F is (SSR/df)/(SSE/(count - df - 1)); a perfect fit makes SSE zero, so the result is
            // infinite or NaN.
            _fstat = _ssr * _degreesOfFreedom / _sse / (count - _degreesOfFreedom - 1);
        }

        /// <summary>
        /// The SSE, error sum of squares.
        /// </summary>
        public double Sse
        {
            get { return _sse; }
        }

        /// <summary>
        /// The SSR, regression sum of squared.
        /// </summary>
        public double Ssr
        {
            get { return _ssr; }
        }

        /// <summary>
        /// The standard error, which is a measure of the amount of error in the prediction of y for an individual x
        /// </summary>
        public double StandardError
        {
            get { return _standardError; }
        }

        /// <summary>
        /// The RSQ ( r-squared coefficient).
        /// </summary>
        public double Rsq
        {
            get { return _rsq; }
        }

        /// <summary>
        /// The degrees of freedom.
        /// </summary>
        public int DegreesOfFreedom
        {
            get { return _degreesOfFreedom; }
        }

        /// <summary>
        /// The F-statistics, an overall test of the model’s significance.
        /// </summary>
        public double Fstat
        {
            get { return _fstat; }
        }

        /// <summary>
        /// Returns a string that represents the current object.
        /// </summary>
        /// <returns>
        /// A string that represents the current object.
        /// </returns>
        public override string ToString()
        {
            return string.Format("RSQ:{0} Std Err:{1} Fstat:{2} DegF:{3} SSR:{4} SSE:{5}", 
                Rsq, StandardError, Fstat, DegreesOfFreedom, Ssr, Sse);
        }
    }
}
