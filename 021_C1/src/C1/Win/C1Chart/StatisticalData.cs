using System;
using System.ComponentModel;

namespace C1.Win.C1Chart
{
	/// <summary>
	/// This object is attached to the C1Chart <see cref="ChartDataSeries.Statistics"/> object.  It can be used to 
	/// provide statistical calculations including the confidence interval.
	/// </summary>
	[TypeConverter(typeof(C1.Win.C1ChartBase.HiddenPropsTypeConverter))]
	public class StatisticalData
	{
		/// <summary>
		/// Indicates the requested confidence level based on percent probability.
		/// </summary>
		public enum Level { 
			/// <summary>Estimates with 99% confidence.</summary>
			P99, 
			/// <summary>Estimates with 98% confidence.</summary>
			P98, 
			/// <summary>Estimates with 95% confidence.</summary>
			P95, 
			/// <summary>Estimates with 90% confidence.</summary>
			P90,
			/// <summary>Estimates with 80% confidence.</summary>
			P80,
			/// <summary>Estimates with 60% confidence.</summary>
			P60,
			/// <summary>Estimates with 50% confidence.</summary>
			P50,
			/// <summary>Estimates with 40% confidence.</summary>
			P40,
			/// <summary>Estimates with 20% confidence.</summary>
			P20,
			/// <summary>Estimates with 10% confidence.</summary>
			P10,
		}
		private bool propertyGridEnabled = false;
		private IsHole overridedIsHole = null;
		private int numValidDatapoints = -1;
		private ConfidenceInterval conf;
		private CachedValue meanKnown;
		private CachedValue ydataMaxKnown;
		private CachedValue ydataMinKnown;
		/// <summary>
		/// An avail flag of false means the value must be recomputed. The default struct state
		/// starts out invalid.
		/// </summary>
		internal struct CachedValue
		{
			double value;
			bool avail;
			public CachedValue(double x)
			{
				value = x;
				avail = true;
			}
			public void Invalidate()
			{
				avail = false;
			}
			public bool IsValid
			{
				get
				{
					return avail;
				}
			}
			public double Value
			{
				get
				{
					return value;
				}
			}
		}
		/// <summary>
		/// This delegate can be set to override the internal <see cref="IsHole"/> function contained by this object.
		/// </summary>
		/// <param name="x">Value to test.</param>
		public delegate bool IsHole(double x);
		/// <summary>Returns a single data series.</summary>
		public delegate double[] GetDoubleArray();
		/// <summary>Returns a pair of data series.  Usually X associated with Y.</summary>
		public delegate double[][] GetDoubleArrayXY();
		/// <summary>
		/// Set this delegate to return the data series.
		/// </summary>
		public GetDoubleArray ReturnsDoubleArray;
		/// <summary>
		/// Set this delegate to return a data series pair.
		/// </summary>
		public GetDoubleArrayXY ReturnsDoubleArrayXY;
		/// <summary>
		/// Set this delegate to customize the method for each statistic test
		/// the data series for a "hole".  Any data values that test true will 
		/// be excluded from the calculated statistics.
		/// </summary>
		public IsHole TestForDataHole;
		private bool IsNotaNumber(double a)
		{
			return double.IsInfinity(a) || double.IsNaN(a);
		}
		private void FillIsHoleDelegate()
		{
			// The hole test is re-read on every calculation, so a TestForDataHole set after
			// construction takes effect. The default treats NaN and both infinities as holes.
			overridedIsHole = (TestForDataHole != null) ? TestForDataHole : new IsHole(IsNotaNumber);
		}
		private double[] GetArray()
		{
			// This is reset before the delegates are checked, so with no data source N becomes 0
			// rather than staying at -1.
			numValidDatapoints = 0;
			if (ReturnsDoubleArray != null)
			{
				double[] dx = ReturnsDoubleArray();
				if (dx != null)
				{
					numValidDatapoints = dx.Length;
					FillIsHoleDelegate();
					for (int i = 0; i < dx.Length; i++)
						if (overridedIsHole(dx[i]))
							numValidDatapoints--;
				}
				return dx;
			}
			else if (ReturnsDoubleArrayXY != null)
			{
				double[][] dx = ReturnsDoubleArrayXY();
				if (dx != null && dx[0] != null && dx[1] != null)
				{
					// Only the overlapping length of X and Y counts; extra points in the longer
					// series are ignored.
					numValidDatapoints = Math.Min(dx[0].Length, dx[1].Length);
					int cnt = numValidDatapoints;
					FillIsHoleDelegate();
					for (int i = 0; i < cnt; i++)
						if (overridedIsHole(dx[0][i]) || overridedIsHole(dx[1][i]))
							numValidDatapoints--;
				}
				// For XY data only the Y series is returned, so Mean, Median and Variance run on Y
				// alone. N counts a pair as a hole if either X or Y is a hole, so N can be smaller
				// than the count those properties use.
				return dx != null ? dx[1] : null;
			}
			else return null; 
		}
		internal StatisticalData() {
			Reset();
			// Reset runs first so that every cache starts out invalid and N is computed on first
			// use.
			conf = new ConfidenceInterval(this);
		}
		/// <summary>
		/// Empties the cached values for the statistic calculations.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public void Reset()
		{
			numValidDatapoints = -1;
			// Every cached statistic must be invalidated here whenever the data changes. A cache
			// that is missed keeps returning a stale value, because each getter trusts IsValid.
			meanKnown.Invalidate();
			stddevKnown.Invalidate();
			medianKnown.Invalidate();
			varianceKnown.Invalidate();
			rsqKnown.Invalidate();
			ydataMaxKnown.Invalidate();
			ydataMinKnown.Invalidate();
		}
		/// <summary>
		/// Provides information about confidence intervals for the associated data.
		/// </summary>
		[LocalizedDescription("Gets an object reporting the confidence interval for the associated data.")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public ConfidenceInterval Confidence
		{
			get
			{
				return conf;
			}
		}
		/// <summary>
		/// Returns a string indicating whether data is available for statistical calculations.
		/// </summary>
		[LocalizedDescription("Gets a string indicating whether data is available for statistical calculations.")]
		public string DataStatus
		{
			get
			{
				if (ReturnsDoubleArray != null && N > 0)
					return Localizer.GetString("Available");
				else if (ReturnsDoubleArrayXY != null && N > 0)
					return Localizer.GetString("XY available");
				return Localizer.GetString("Not available");
			}
		}
		/// <summary>
		/// Returns a cached value for the number of elements in the data array to be used for statistical calculations.
		/// </summary>
		[LocalizedDescription("Gets the number of data elements used to compute the statistics.")]
		public int N {
			get{
				// A negative value means N has not been computed; GetArray recomputes it along
				// with the array.
				if (numValidDatapoints < 0)
					GetArray();
				return numValidDatapoints; }
		}
		/// <summary>
		/// Disables or enables all statistical calculation functions.
		/// </summary>
		[RefreshProperties(RefreshProperties.All)]
		[DefaultValue(false)]
		[LocalizedDescription("Gets or sets whether statistic calculations are reported in property grids and by reflection.")]
		public bool PropertyGridEnabled{
			get{ return propertyGridEnabled; }
			set{ propertyGridEnabled = value; }
		}
		/// <summary>
		/// Computes ArithmeticMean of the data defined in the <see cref="ReturnsDoubleArray"/> function delegate.
		/// </summary>
		[LocalizedDescription("Gets the mean value of the associated data.")]
		public double Mean{
			get{ 
				if (meanKnown.IsValid)
					return meanKnown.Value;
				double[] values = GetArray();
				if (values == null || values.Length == 0)
					ydataMaxKnown = ydataMinKnown = meanKnown = new CachedValue(double.NaN);
				else {
					double sum = 0;
					double maxx, minn;
					// The min and max start at the opposite extremes, so the first valid value
					// replaces both.
					maxx = double.MinValue;
					minn = double.MaxValue;
					FillIsHoleDelegate();
					int n = 0;
					for (int i = 0; i < values.Length; i++)
					{
						if (overridedIsHole(values[i]))
							continue;
						sum += values[i];
						if (maxx < values[i])
							maxx = values[i];
						if (minn > values[i])
							minn = values[i];
						n++;
					}
					if (n > 0) {
						meanKnown = new CachedValue(sum/n);
						ydataMaxKnown = new CachedValue(maxx);
						ydataMinKnown = new CachedValue(minn);
					} else ydataMaxKnown = ydataMinKnown = meanKnown = new CachedValue(double.NaN);
				}
				return meanKnown.Value; 
			}
		}
		private CachedValue medianKnown;
		/// <summary>
		/// Computes the median value of the data defined in the <see cref="ReturnsDoubleArray"/> function delegate.
		/// </summary>
		[LocalizedDescription("Gets the median value of the associated data.")]
		public double Median{
			get{ 
				if (medianKnown.IsValid)
					return medianKnown.Value;
				double[] values = GetArray();
				if (values == null || values.Length == 0) {
					medianKnown = new CachedValue(double.NaN);
					return medianKnown.Value;
				}
				FillIsHoleDelegate();
				int cnt = 0;
				for (int i = 0; i < values.Length; i++)
					if (overridedIsHole(values[i]))
						cnt++;
				if (cnt != 0) {
					int i2 = values.Length - cnt;
					// If every value is a hole, NaN is returned without being cached, so the scan
					// runs again on the next call.
					if (i2 == 0)
						return double.NaN;
					double[] vtemp = new double[i2];
					i2 = 0;
					for (int i = 0; i < values.Length; i++)
						if (!overridedIsHole(values[i]))
							vtemp[i2++] = values[i];
					values = vtemp;
				}
				else
					values = (double[]) values.Clone();
				// find the median value of the sorted array 
				Array.Sort<double>(values);
				cnt = values.Length/2;
				if ((values.Length & 1) == 0)  // even number of elements
					medianKnown = new CachedValue((values[cnt] + values[cnt-1])/2);
				else
					medianKnown = new CachedValue(values[cnt]);
				return medianKnown.Value;
			}
		}

		private CachedValue rsqKnown;
		/// <summary>
		/// Computes the R-Squared statistic of the assocatiate XY data.
		/// </summary>
		[LocalizedDescription("Gets the R-Squared statistic of the associated XY data.")]
		public double Rsq{
			get{ 
				if (rsqKnown.IsValid)
					return rsqKnown.Value;
				double[][] values = ReturnsDoubleArrayXY==null ? null : ReturnsDoubleArrayXY();
				if (values == null || values[0] == null || values[0].Length == 0) {
					rsqKnown = new CachedValue(double.NaN);
					return rsqKnown.Value;
				}
				FillIsHoleDelegate();
				int num = 0;
				int cnt = values[0].Length;
				double sxy = 0, sx = 0, sy = 0, sxx = 0, syy = 0;
				for (int i = 0; i < cnt; i++) {
					// When Y is shorter than X, the X values with no partner are counted as
					// unused, just like holes.
					double x = values[0][i]; if (i >= values[1].Length) { num++; continue; }
					double y = values[1][i];
					if (!overridedIsHole(x) && !overridedIsHole(y)) {
						sx += x; sy += y; sxx += x * x; syy += y * y; sxy += x * y;
					} else num++;
				}
				cnt -= num;
				if (cnt <= 0) rsqKnown = new CachedValue(double.NaN);
				else {
					double t = cnt * sxy - sx * sy;
					// This is the squared Pearson correlation. When X or Y is constant the
					// denominator is zero, so the result is NaN or infinity rather than an
					// exception.
					rsqKnown = new CachedValue(t*t/((cnt * sxx - sx * sx) * (cnt * syy - sy * sy)));
				}
				return rsqKnown.Value;
			}
		}

		private CachedValue stddevKnown;
		/// <summary>
		/// Computes the StandardDeviation of the data defined in the <see cref="ReturnsDoubleArray"/> function delegate.
		/// </summary>
		[LocalizedDescription("Gets the standard deviation of the associated data.")]
		public double StdDev {
			get {
				if (stddevKnown.IsValid)
					return stddevKnown.Value;
				double v = Variance;	
				// A variance that is NaN, infinite or flagged by a custom hole test is cached
				// as-is instead of taking its square root. The null check covers a Variance that
				// returned early before the hole delegate was ever filled.
				if (overridedIsHole != null && overridedIsHole(v) || IsNotaNumber(v))
					stddevKnown = new CachedValue(v);
				else stddevKnown = new CachedValue(Math.Sqrt(v));
				return stddevKnown.Value; 
			}
		}
		private CachedValue varianceKnown;
		/// <summary>
		/// Computes the Variance of the data defined in the <see cref="ReturnsDoubleArray"/> function delegate.
		/// </summary>
		[LocalizedDescription("Gets the Variance of the associated data.")]
		public double Variance {
			get {
				if (varianceKnown.IsValid)
					return varianceKnown.Value;
				double[] values = GetArray();
				if (values == null || values.Length == 0) {
					varianceKnown = new CachedValue(double.NaN);
					return varianceKnown.Value;
				}
				double avg; // sample mean
				double accum = 0;
				int unused = 0;
				int cnt = values.Length;
				// Mean must be computed first because it fills the hole delegate this loop uses,
				// and it also caches the min and max values.
				avg = Mean;
				// sum of squares
				// calculate the sample variance  SUM [ (x_1 - avg) ^ 2 ] / (N - 1)
				double temp = 0;
				for (int i = 0; i < cnt; i++)
				{
					if (overridedIsHole(values[i])) {
						unused++;
						continue;
					}
					temp = avg - values[i];
					accum += temp * temp;
				}
				cnt -= unused;
				if (cnt > 1)
					accum /= (cnt - 1);
				else
					accum = double.NaN;
				varianceKnown = new CachedValue(accum); 
				return varianceKnown.Value;
			}
		}
		internal double Maximum {
			get {
				return ydataMaxKnown.Value;
			}
		}
		internal double Minimum {
			get {
				return ydataMinKnown.Value;
			}
		}
		/// <summary>
		/// Indexed by (int)Level, so the order must match the Level enum: P99 is index 0 and P10 is
		/// index 9. Adding or reordering a Level member without changing this array shifts or
		/// overruns the lookup in ConfidenceInterval.Interval.
		/// </summary>
		internal double[] zScores = new double[]{2.57583, 2.32635, 1.95996, 1.644854,
															 1.281552, 0.842, 0.67449, 0.524,
															 0.253347, 0.126}; 

		// for property grid
		[EditorBrowsable(EditorBrowsableState.Never)]
		public string[] GetHiddenProperties() {
			bool ok = ReturnsDoubleArray != null;
			bool okxy = ReturnsDoubleArrayXY != null;
			if (propertyGridEnabled && (ok||okxy)) {
				// For a single series only Rsq is hidden, since it needs XY data. Returning null
				// hides nothing.
				return !okxy ? new string[] { "Rsq" } : null;
			}
			// When the grid is disabled or no data delegate is set, all statistics are hidden from
			// the property grid.
			return new string[] { "N","Mean","Median","StdDev","Variance", "Rsq", "Confidence"};
		}

		/// <summary>
		/// Object that computes the confidence interval for the associated data.
		/// </summary>
		[TypeConverter(typeof(C1.Win.C1ChartBase.c1ChartTypeConverter))]
		public class ConfidenceInterval {
			internal StatisticalData owner;
			private Level prob = Level.P95;
			internal ConfidenceInterval(StatisticalData owner) => this.owner = owner;
			/// <summary>
			/// Control confidence level for statistics calculations.
			/// </summary>
			[LocalizedDescription("Gets or sets the desired percent confidence level used to calculate the confidence interval for the associated data.")]
			[RefreshProperties(RefreshProperties.Repaint)]
			[DefaultValue(Level.P95)]
			public Level Probability {
				get { return prob; }
				set { prob = value; }
			}
			/// <summary>
			/// Returns the result of the confidence interval test.
			/// </summary>
			[LocalizedDescription("Gets the confidence interval for the associated data for the specified confidence level of probability.")]
			public double Interval
			{
				get {
					// With zero or one valid point the sample variance is undefined, so no
					// interval is reported.
					if (owner.N <= 1) return double.NaN;
					// Half-width of the interval is z * StdDev / sqrt(N). For example, P95 (z =
					// 1.95996) with StdDev 2 and N = 16 gives 1.95996 * 2 / 4 = 0.98.
					return owner.zScores[(int)prob] * owner.StdDev / Math.Sqrt(owner.N); }
			}
			/// <summary>
			/// Return a string containing the data part related to this object.
			/// </summary>
			public override string ToString() {
				return Enum.GetName(typeof(Level), prob) + "," + Interval.ToString();
			}
		}
	}
}
