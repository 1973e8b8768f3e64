/*
 * Computes a moving-average series from x,y arrays and caches it in two arrays that Calculate
 * fills and the XVals/YVals getters expose. Calculate picks one of four private routines by Type.
 * Each routine walks the input once and overwrites both cached arrays, and the triangular one
 * feeds the simple routine's output back in as its input. Changing Type or Period empties the
 * cache and raises PropertyChanged, so the next Calculate recomputes. Until that happens,
 * Calculate returns at once and ignores its arguments.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;

namespace C1.Chart
{
    /// <summary>
    /// Represents a calculator for calculating the moving averages.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never)]
    public class MovingAverageCalculator : INotifyPropertyChanged
    {
        private MovingAverageType _type;
        /// <summary>
        /// Window length used by every routine, either as a divisor or to derive weights and the
        /// smoothing factor.
        /// </summary>
        private int _period = 2;
        /// <summary>
        /// Cached result arrays; null means not yet computed, and both being non-null makes
        /// Calculate return early.
        /// </summary>
        private double[] _xvals;
        private double[] _yvals;

        /// <summary>
        /// Specifies the type of moving average.
        /// </summary>
        public MovingAverageType Type
        {
            get { return _type; }
            set
            {
                if (_type != value)
                {
                    _type = value;
                    // Dropping the cache here is what makes the next Calculate recompute with the
                    // new type instead of returning the old series.
                    ClearCache();
                    OnPropertyChanged("Type");
                }
            }
        }

        /// <summary>
        /// Specifies the number of periods that are used in the moving average calculation.
        /// </summary>
        public int Period
        {
            get { return _period; }
            set
            {
                if (_period != value)
                {
                    _period = value;
                    // Same cache reset as for Type, so a new window length takes effect on the
                    // next Calculate.
                    ClearCache();
                    OnPropertyChanged("Period");
                }
            }
        }

        /// <summary>
        /// A readonly array containing the x values of each data point.
        /// </summary>
        public double[] XVals
        {
            get { return _xvals; }
        }

        /// <summary>
        /// A readonly array containing the y values of each data point.
        /// </summary>
        public double[] YVals
        {
            get { return _yvals; }
        }

        /// <summary>
        /// Clear cached values.
        /// </summary>
        public void ClearCache()
        {
            _xvals = null;
            _yvals = null;
        }

        /// <summary>
        /// Calculates the x,y pairs of chart points for moving averages.
        /// </summary>
        /// <param name="xvals">The x values before calculation.</param>
        /// <param name="yvals">The y values before calculation.</param>
        public void Calculate(double[] xvals, double[] yvals)
        {
            // Cached results win: arrays passed here are ignored until ClearCache runs, so a
            // caller whose data changed must clear first.
            if (_xvals != null && _yvals != null)
                return;

            // With no x values, points are placed at their indices 0, 1, 2 and so on; if yvals is
            // null nothing is computed and the cache stays null.
            if (xvals == null && yvals != null)
            {
                var len = yvals.Length;
                xvals = new double[len];
                for (int i = 0; i < len; i++)
                {
                    xvals[i] = i;
                }
            }

            if (xvals != null && yvals != null)
            {
                // A Type outside these four cases computes nothing and leaves the cache null.
                switch (Type)
                {
                    case MovingAverageType.Simple:
                        CalculateSimple(xvals, yvals);
                        break;
                    case MovingAverageType.Exponential:
                        CalculateExpotential(xvals, yvals);
                        break;
                    case MovingAverageType.Weighted:
                        CalculateWeighted(xvals, yvals);
                        break;
                    case MovingAverageType.Triangular:
                        CalculateTriangular(xvals, yvals);
                        break;
                }
            }
        }

        /// <summary>
        /// Running-sum simple average: each step adds the newest y and drops the one p places back.
        /// For p = 3 and y = 1,2,3,4 the sums at i = 2 and i = 3 are 6 and 9, giving 2 and 3 paired
        /// with ox[2] and ox[3], so the output has len - p + 1 points. With forTMA the first p - 1
        /// points are kept too, each averaged over the i + 1 values seen so far. The loop runs to
        /// ox.Length, so oy must be at least that long.
        /// </summary>
        private void CalculateSimple(double[] ox, double[] oy, bool forTMA = false)
        {
            var len = ox.Length;
            var p = Period;

            var sum = 0d;

            var xs = new List<double>();
            var ys = new List<double>();

            for (int i = 0; i < len; i++)
            {
                sum += oy[i];
                if (i >= p)
                    sum -= oy[i - p];

                if (i >= p - 1)
                {
                    xs.Add(ox[i]);
                    ys.Add(sum / p);
                }
                else if (forTMA)
                {
                    xs.Add(ox[i]);
                    ys.Add(sum / (i + 1));
                }
            }

            _xvals = xs.ToArray();
            _yvals = ys.ToArray();
        }

        /// <summary>
        /// Weighted average with weights p for the newest value down to 1 for the oldest, divided
        /// by p(p+1)/2. numer holds the weighted sum and sumTemp the plain sum of the previous p
        /// values, so each slide adds p times the new value and subtracts sumTemp, lowering every
        /// older weight by one. For p = 3 and y = 1,2,3,4: weight is 6, numer is 14 at i = 2 (1 + 4
        /// + 9) and 14 + 12 - 6 = 20 at i = 3, giving 14/6 and 20/6.
        /// </summary>
        private void CalculateWeighted(double[] ox, double[] oy)
        {
            var len = ox.Length;
            var p = Period;

            var weight = p * (p + 1) * 0.5;
            var sumTemp = 0d;
            var numer = 0d;

            var xs = new List<double>();
            var ys = new List<double>();

            for (int i = 0; i < len; i++)
            {
                if (i > 0)
                    sumTemp += oy[i - 1];

                if (i > p)
                    sumTemp -= oy[i - p - 1];

                if (i < p - 1)
                    numer += oy[i] * (i + 1);
                else 
                {
                    numer += oy[i] * p;
                    if (i > p - 1)
                        numer -= sumTemp;

                    xs.Add(ox[i]);
                    ys.Add(numer / weight);
                }
            }

            _xvals = xs.ToArray();
            _yvals = ys.ToArray();
        }

        /// <summary>
        /// Exponential average seeded by the plain mean of the first p - 1 values, then updated
        /// with factor 2/(p + 1) from index p - 1 on. For p = 3 and y = 1,3,5 the seed is 2, then 2
        /// + 0.5 × (5 - 2) = 3.5 is the only output. With p = 1 there is no seed and the factor is
        /// 1, so each output equals its y.
        /// </summary>
        private void CalculateExpotential(double[] ox, double[] oy)
        {
            var len = ox.Length;
            var p = Period;

            var curr = 0d;

            var xs = new List<double>();
            var ys = new List<double>();

            for (int i = 0; i < len; i++)
            {
                if (i <= p - 2)
                {
                    curr += oy[i];
                    if (i == p - 2)
                        curr /= p - 1;
                }
                else
                {
                    curr += 2.0 / (p + 1.0) * (oy[i] - curr);

                    xs.Add(ox[i]);
                    ys.Add(curr);
                }
            }

            _xvals = xs.ToArray();
            _yvals = ys.ToArray();
        }

        /// <summary>
        /// Triangular average: a simple average that keeps its first p - 1 partial-window points,
        /// then a second simple average of period p over that result.
        /// </summary>
        private void CalculateTriangular(double[] ox, double[] oy)
        {
            var p = Period;

            CalculateSimple(ox, oy, true);
            var xs = new List<double>();
            var ys = new List<double>();

            var curr = 0d;

            // Reads the first pass back from the cache fields CalculateSimple just filled; this
            // must happen before the assignments below overwrite them.
            ox = _xvals;
            oy = _yvals;

            var len = ox.Length;
            for (int i = 0; i < len; i++)
            {
                curr += oy[i];
                if (i >= p)
                    curr -= oy[i - p];

                if (i >= p - 1)
                {
                    xs.Add(ox[i]);
                    ys.Add(curr / p);
                }
            }

            _xvals = xs.ToArray();
            _yvals = ys.ToArray();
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
