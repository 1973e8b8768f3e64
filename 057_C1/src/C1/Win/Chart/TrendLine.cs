using System;
using System.Linq;
using C1.Chart;
using C1.Win.Chart.Localization;

namespace C1.Win.Chart
{
    /// <summary>
    /// Represents a TrendLine series.
    /// </summary>
    public class TrendLine : C1.Win.Chart.Series, FilterableSeries
    {
        private TrendLineCalculator tc;

        /// <summary>
        /// Initializes a new instance of the <see cref="TrendLine"/> class.
        /// </summary>
        public TrendLine()
        {
            tc = new TrendLineCalculator();
            // Any change to fit type, order, sample count or range invalidates the series so the
            // curve is refitted.
            tc.PropertyChanged += (s, e) =>
                { Invalidate(); };
        }

        /// <summary>
        /// Gets or sets the fit type of trend line.
        /// </summary>
        [C1Description("TrendLine.FitType", "Gets or sets the fit type of trend line.")]
        public FitType FitType
        {
            get
            {
                return tc.FitType;
            }
            set
            {
                tc.FitType = value;
            }
        }

        /// <summary>
        /// Gets or sets the order of trend line. The order defines number of terms in polynom equation.
        /// </summary>
        [C1Description("TrendLine.Order", "Gets or sets the order of trend line. The order defines number of terms in polynom equation.")]
        public int Order
        {
            get
            {
                return tc.Order;
            }
            set
            {
                tc.Order = value;
            }
        }

        /// <summary>
        /// Gets or sets the sample count for function calculation.
        /// </summary>
        [C1Description("TrendLine.SampleCount", "Gets or sets the sample count for function calculation.")]
        public int SampleCount
        {
            get
            {
                return tc.SampleCount;
            }
            set
            {
                tc.SampleCount = value;
            }
        }

        /// <summary>
        /// Gets or sets the minimal x-value.
        /// </summary>
        [C1Description("TrendLine.MinX", "Gets or sets the minimal x-value.")]
        public double MinX
        {
            get
            {
                return tc.MinX;
            }
            set
            {
                tc.MinX = value;
            }
        }

        /// <summary>
        /// Gets or sets the maximal x-value.
        /// </summary>
        [C1Description("TrendLine.MaxX", "Gets or sets the maximal x-value.")]
        public double MaxX
        {
            get
            {
                return tc.MaxX;
            }
            set
            {
                tc.MaxX = value;
            }
        }

        /// <summary>
        /// Gets the coefficients of equation.
        /// </summary>
        [C1Description("TrendLine.Coefficients", "Gets the coefficients of equation.")]
        public double[] Coefficients
        {
            get
            {
                return tc.Coeffs;
            }
        }

        /// <summary>
        /// Gets the values along the specified dimension.
        /// </summary>
        /// <param name="dim">Dimension index, 0 for y dimension, 1 for x dimension.</param>
        /// <returns>
        /// A <see cref="System.Double"/> array of data values.
        /// </returns>
        public override double[] GetValues(int dim)
        {
            // update the equation coefficients (in case data changed)
            tc.Calculate(base.GetValues(1), base.GetValues(0));

            // Index 0 returns the fitted y samples and 1 the x samples; any other index returns
            // null.
            if (dim == 0)
                return tc.YVals;
            else if (dim == 1)
                return tc.XVals;
            else
                return null;
        }

        /// <summary>
        /// Calculates the y-value for the specified x-value using the trend line equation.
        /// </summary>
        /// <param name="x">The x-value.</param>
        /// <returns>Calculated y-value.</returns>
        public double Approximate(double x)
        {
            // Coefficients are computed lazily on first use; later data changes are picked up only
            // by GetValues, GetRegressionStatistics or a data source change.
            if (tc.Coeffs == null)
                tc.Calculate(base.GetValues(1), base.GetValues(0));

            return FitFunctions.SampleFunction(FitType, tc.Coeffs, x);
        }

        /// <summary>
        /// Gets the regression statistics such as R2, Chi-Square, DegreesOfFreedom.
        /// </summary>
        /// <returns>
        /// The <see cref="RegressionStatistics"/> object.
        /// </returns>
        public RegressionStatistics GetRegressionStatistics()
        {
            var values = base.GetValues(1);
            var yVals = base.GetValues(0);

            // The fit is redone on the current data so the statistics match the values read here.
            tc.Calculate(values, yVals);
            var cnt = values.Length;
            
            var fitData = new double[cnt];
            for (int i = 0; i < cnt; i++)
            {
                fitData[i] = Approximate(values[i]);
            }

            // Degrees of freedom are the point count minus the fitted parameters: e.g. 10 points
            // with a polynomial of Order 2 give 10 - 3 = 7; linear-type fits use 2 and min, max
            // and average fits use 1.
            int expectedValues = 2;
            switch (FitType)
            {
                case FitType.Polynom:
                case FitType.Fourier:
                    expectedValues = Order + 1;
                    break;
                case FitType.MinX:
                case FitType.MinY:
                case FitType.MaxX:
                case FitType.MaxY:
                case FitType.AverageX:
                case FitType.AverageY:
                    expectedValues = 1;
                    break;
            }

            return new RegressionStatistics(yVals, fitData, cnt - expectedValues);
        }

        protected override void OnDataSourceChanged()
        {
            // The cache is cleared before the base handler so no redraw it triggers uses results
            // from the old data.
            tc.ClearCache();

            base.OnDataSourceChanged();
        }

        protected override ChartType? GetChartType()
        {
            return C1.Chart.ChartType.Line;
        }

        #region FilterableSeries
        bool FilterableSeries.FilterSelectedItem(DataPoint dp)
        {
            double[] xVals = base.GetValues(1);
            // X is rounded to 6 decimals to match the sampled x values exactly despite
            // floating-point drift.
            return xVals != null && xVals.Contains(Math.Round(dp.DataX, 6));
        }
        #endregion FilterableSeries
    }
}
