using System;
using System.Linq;
using System.ComponentModel;

namespace C1.Chart
{
    /// <summary>
    /// Represents a calculator for calculating the trend lines.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never)]
    public class TrendLineCalculator : INotifyPropertyChanged
    {
        private FitType _fitType;
        private int _order = 2;
        private int _count = 200;
        private double _minx = double.NaN;
        private double _maxx = double.NaN;
        private double[] _xvals;
        private double[] _yvals;
        private double[] _coeffs;

        /// <summary>
        /// Specifies the default value for the <see cref="TrendLineCalculator.FitType"/> property.
        /// </summary>
        public const FitType FitTypeDef = FitType.Linear;
        /// <summary>
        /// Specifies the default value for the <see cref="TrendLineCalculator.Order"/> property.
        /// </summary>
        public const int OrderDef = 2;
        /// <summary>
        /// Specifies the default value for the <see cref="TrendLineCalculator.SampleCount"/> property.
        /// </summary>
        public const int SampleCountDef = 200;
        /// <summary>
        /// Specifies the default value for the <see cref="TrendLineCalculator.MaxX"/> and <see cref="TrendLineCalculator.MinX"/> property.
        /// </summary>
        public const double MinxMaxxDef = double.NaN;

        /// <summary>
        /// Specified the type of trend line.
        /// </summary>
        public FitType FitType
        {
            get { return _fitType; }
            set
            {
                if (_fitType != value)
                {
                    _fitType = value;
                    ClearCache();
                    OnPropertyChanged("FitType");
                }
            }
        }

        /// <summary>
        /// Specified the order of the polynomial fit.
        /// </summary>
        public int Order
        {
            get { return _order; }
            set
            {
                if (_order != value)
                {
                    _order = value;
                    ClearCache();
                    OnPropertyChanged("Order");
                }
            }
        }

        /// <summary>
        /// Specified the count of samples.
        /// </summary>
        public int SampleCount
        {
            get { return _count; }
            set
            {
                if (_count != value)
                {
                    _count = value;
                    ClearCache();
                    OnPropertyChanged("SampleCount");
                }
            }
        }

        /// <summary>
        /// Specified the minimum x value of samples.
        /// </summary>
        public double MinX
        {
            get { return _minx; }
            set
            {
                if (_minx != value)
                {
                    _minx = value;
                    ClearCache();
                    OnPropertyChanged("MinX");
                }
            }
        }

        /// <summary>
        /// Specified the maximum x value of samples.
        /// </summary>
        public double MaxX
        {
            get { return _maxx; }
            set
            {
                if (_maxx != value)
                {
                    _maxx = value;
                    ClearCache();
                    OnPropertyChanged("MaxX");
                }
            }
        }

        /// <summary>
        /// A readonly array containing the x values of each sample.
        /// </summary>
        public double[] XVals
        {
            get { return _xvals; }
        }

        /// <summary>
        /// A readonly array containing the y values of each sample.
        /// </summary>
        public double[] YVals
        {
            get { return _yvals; }
        }

        /// <summary>
        /// A readonly array containing the calculated coefficients.
        /// </summary>
        public double[] Coeffs 
        {
            get { return _coeffs; }
        }

        /// <summary>
        /// Clear cached values.
        /// </summary>
        public void ClearCache()
        {
            _xvals = null;
            _yvals = null;
            _coeffs = null;
        }

        /// <summary>
        /// Calculates the x,y pairs of chart points that form the trend line.
        /// </summary>
        /// <param name="xvals">The x values.</param>
        /// <param name="yvals">The y values.</param>
        /// <returns>A value inidicates whether the calculation is successful.</returns>
        public bool Calculate(double[] xvals, double[] yvals)
        {
            // Results are cached: once both sample arrays exist, later calls return at once and
            // ignore the new inputs until ClearCache runs or a property setter clears it.
            if (_xvals != null && _yvals != null)
                return true;

            // With no x values, each y is placed at its index, so y values {5, 7, 9} get x values
            // {0, 1, 2}.
            if (xvals == null && yvals != null) 
            {
                var len = yvals.Length;
                xvals = new double[len];
                for (int i = 0; i < len; i++)
                {
                    xvals[i] = i;
                }
            }
            
            // If yvals is null nothing is computed and the method still returns true, leaving the
            // cached arrays null.
            if (xvals != null && yvals != null)
            {
                var minx = MinX;
                var maxx = MaxX;

                var type = _fitType;
                if (type == FitType.AverageX ||
                    type == FitType.AverageY ||
                    type == FitType.MinX ||
                    type == FitType.MinY ||
                    type == FitType.MaxX ||
                    type == FitType.MaxY)
                {
                    // The extreme and average types fill the two-point line here and skip the
                    // fit and sampling below.
                    return CalcuateExtremes(xvals, yvals);
                }

                // Only the first n pairs are used when the arrays differ in length; extra values
                // in the longer array are ignored.
                var n = Math.Min(xvals.Length, yvals.Length);

                var xs = new double[n];
                var ys = new double[n];

                // The range starts inverted so the first point sets both bounds; with n = 0 they
                // stay at MaxValue and MinValue.
                var minDataX = double.MaxValue;
                var maxDataX = double.MinValue;
                for (int i = 0; i < n; i++)
                {
                    xs[i] = xvals[i];
                    if (xs[i] < minDataX) minDataX = xs[i];
                    if (xs[i] > maxDataX) maxDataX = xs[i];

                    ys[i] = yvals[i];
                }

                // The coefficient count is capped by the point count, so a fit of order 2 on two
                // points uses two coefficients rather than three.
                var ncoeffs = Math.Min(_order + 1, n);
                // SampleCount minus one samples are produced, never fewer than one; the default
                // 200 yields 199 points.
                var nsamples = Math.Max(_count - 1, 1);

                _coeffs = new double[ncoeffs];

                // The fitted coefficients are written into _coeffs, which stays set even when the
                // fit fails and false is returned.
                if (!FitFunctions.PolyFit(n, xs, ys, ncoeffs, _coeffs, type, false))
                    return false;

                // A MinX or MaxX that is not NaN replaces the data bound only after the fit, so it
                // changes the sampled span but not the coefficients.
                if (!double.IsNaN(minx))
                    minDataX = minx;
                if (!double.IsNaN(maxx))
                    maxDataX = maxx;

                var xrange = maxDataX - minDataX;
                // The step divides by nsamples - 1, so 199 samples over x from 0 to 99 step by
                // 0.5; with one sample it divides by zero.
                var xInterval = xrange / (nsamples - 1);

                _xvals = new double[nsamples];
                _yvals = new double[nsamples];

                for (int i = 0; i < nsamples; i++)
                {
                    var x = minDataX + xInterval * i;
                    var y = FitFunctions.PolyCalc(type, _coeffs, x);
                    _xvals[i] = x;
                    _yvals[i] = y;
                }
            }

            return true;
        }

        /// <summary>
        /// Builds a two-point vertical or horizontal segment spanning the data at the chosen
        /// minimum, maximum or mean.
        /// </summary>
        private bool CalcuateExtremes(double[] xs, double[] ys)
        {
            var count = Math.Min(xs.Length, ys.Length);
            var type = _fitType;

            var minDataX = double.MaxValue;
            var maxDataX = double.MinValue;

            var minDataY = double.MaxValue;
            var maxDataY = double.MinValue;

            var sumDataX = 0d;
            var sumDataY = 0d;

            for (int i = 0; i < count; i++)
            {
                var x = xs[i];
                if (x < minDataX) minDataX = x;
                if (x > maxDataX) maxDataX = x;

                sumDataX += x;

                var y = ys[i];
                if (y < minDataY) minDataY = y;
                if (y > maxDataY) maxDataY = y;

                sumDataY += y;
            }

            // The sums become means here; with count = 0 they are NaN because 0/0 in floating
            // point gives NaN.
            sumDataX /= count;
            sumDataY /= count;

            _xvals = new double[2];
            _yvals = new double[2];

            switch (type)
            {
                // The Min and Max X types draw a vertical line at that x from the lowest to the
                // highest y; the Y types draw a horizontal line across the x range.
                case FitType.MinX:
                    _xvals[0] = minDataX;
                    _xvals[1] = minDataX;
                    _yvals[0] = minDataY;
                    _yvals[1] = maxDataY;
                    break;
                case FitType.MaxX:
                    _xvals[0] = maxDataX;
                    _xvals[1] = maxDataX;
                    _yvals[0] = minDataY;
                    _yvals[1] = maxDataY;
                    break;
                case FitType.MinY:
                    _xvals[0] = minDataX;
                    _xvals[1] = maxDataX;
                    _yvals[0] = minDataY;
                    _yvals[1] = minDataY;
                    break;
                case FitType.MaxY:
                    _xvals[0] = minDataX;
                    _xvals[1] = maxDataX;
                    _yvals[0] = maxDataY;
                    _yvals[1] = maxDataY;
                    break;
                case FitType.AverageX:
                    _xvals[0] = sumDataX;
                    _xvals[1] = sumDataX;
                    _yvals[0] = minDataY;
                    _yvals[1] = maxDataY;
                    break;
                case FitType.AverageY:
                    _xvals[0] = minDataX;
                    _xvals[1] = maxDataX;
                    _yvals[0] = sumDataY;
                    _yvals[1] = sumDataY;
                    break;
            }

            return true;
        }

        /// <summary>
        /// Occurs when a property value changes.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
        private void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
