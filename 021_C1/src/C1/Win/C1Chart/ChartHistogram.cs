using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.ComponentModel.Design;
using C1.Win.C1ChartBase;
using System.Xml.Serialization;

namespace C1.Win.C1Chart
{
	/// <summary>
	/// This is the settings object for a histogram
	/// </summary>
	[TypeConverter(typeof(HiddenPropsTypeConverter))]
	public class ChartHistogram
	{
		#region ** fields

		internal ChartDataSeries Series;
		private IntervalMethodEnum m_intervalCreationMethod;
		private DisplayTypeEnum m_displayType;
		/// <summary>
		/// Seven intervals is the default; ShouldSerializeIntervalNumber leaves that value out of
		/// serialization.
		/// </summary>
		private int m_intervalNumber = 7;
		private double m_intervalStart;
		private double m_intervalWidth = 1.00;

		#endregion ** fields

		#region ** initialization/disposal

		internal ChartHistogram()
		{
		}

		internal ChartHistogram(ChartDataSeries owner)
		{
			Series = owner;
		}

		/// <summary>
		/// True when nothing differs from the defaults, so the settings need not be saved.
		/// </summary>
		internal bool IsDefault
		{
			get
			{
				return !ShouldSerializeIntervalNumber() && !ShouldSerializeIntervalStart() && !ShouldSerializeIntervalWidth() && m_displayType == DisplayTypeEnum.Histogram && m_intervalCreationMethod == IntervalMethodEnum.Automatic;
			}
		}

		#endregion ** initialization/disposal

		#region ** public properties

		/// <summary>
		/// Gets or sets the method used to display the frequency data.
		/// </summary>
		[DefaultValue(DisplayTypeEnum.Histogram)]
		[RefreshProperties( RefreshProperties.Repaint)]
		[LocalizedDescription("Gets or sets the method used to display the frequency data.")]
		[XmlAttribute]
		public DisplayTypeEnum DisplayType
		{
			get { return this.m_displayType; }
			set
			{
				if(!this.m_displayType.Equals(value))
				{
					this.m_displayType = value;
					this.NotifyChanges();
				}
			}
		}

		/// <summary>
		/// Gets or sets the method used to specify the histogram intervals.
		/// </summary>
		[DefaultValue(IntervalMethodEnum.Automatic)]
		[RefreshProperties( RefreshProperties.All)]
		[LocalizedDescription("Gets or sets the method used to specify the histogram intervals.")]
		[XmlAttribute]
		public IntervalMethodEnum IntervalCreationMethod
		{
			get { return this.m_intervalCreationMethod; }
			set {
				this.m_intervalCreationMethod = value;
				this.NotifyChanges();
				// Code 0 always raises the series change event, since changing the method changes
				// every interval.
				this.resetStuff(0);
			}
		}

		/// <summary>
		/// Gets or sets the number of intervals in the histogram.
		/// </summary>
		[DefaultValue(7)]
		[RefreshProperties( RefreshProperties.Repaint)]
		[LocalizedDescription("Gets or sets the number of intervals in the histogram.")]
		[XmlAttribute]
		public int IntervalNumber
		{
			get { return this.m_intervalNumber; }
			set {
				this.m_intervalNumber = value;
				this.NotifyChanges();
				this.resetStuff(1);
			}
		}

		/// <summary>
		/// This determines if the IntervalNumber needs to be serialized.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public bool ShouldSerializeIntervalNumber()
		{
			// With X data boundaries the number of intervals comes from the data, so it is never
			// saved.
			return !this.m_intervalCreationMethod.Equals(IntervalMethodEnum.XDataBoundaries) && !(this.m_intervalNumber == 7);
		}

		/// <summary>
		/// Gets or sets the numeric value of the beginning of the first interval.
		/// </summary>
		[RefreshProperties( RefreshProperties.Repaint)]
		[LocalizedDescription("Gets or sets the numeric value of the beginning of the first interval.")]
		[XmlAttribute]
		public double IntervalStart
		{
			get { return this.m_intervalStart; }
			set {
				this.m_intervalStart = value;
				this.NotifyChanges();
				this.resetStuff(2);
			}
		}

		/// <summary>
		/// This determines if the IntervalStart needs to be serialized. 
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public bool ShouldSerializeIntervalStart()
		{
			return this.m_intervalCreationMethod.Equals(IntervalMethodEnum.SemiAutomatic);
		}

		/// <summary>
		/// Gets or sets the numeric value of the width of the each interval.
		/// </summary>
		[RefreshProperties( RefreshProperties.Repaint)]
		[LocalizedDescription("Gets or sets the numeric value of the width of the each interval.")]
		[XmlAttribute]
		public double IntervalWidth
		{
			get { return this.m_intervalWidth; }
			set {
				this.m_intervalWidth = value;
				this.NotifyChanges();
				this.resetStuff(2);
			}
		}

		/// <summary>
		/// This determines if the IntervalWidth needs to be serialized.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public bool ShouldSerializeIntervalWidth()
		{
			return this.m_intervalCreationMethod.Equals(IntervalMethodEnum.SemiAutomatic);
		}

		/// <summary>
		/// Gets the numeric count of values less than the first interval.
		/// </summary>
		[LocalizedDescription("Gets the numeric count of values less than the first interval.")]
		public double BelowIntervalCount
		{
			get
			{
				if(this.Series.UsesIntervals)
				{
					// Entry 0 of the outside counts is below the first interval and entry 1 is
					// above the last.
					return this.Series.IntervalCache.GetOutOfRangeCounts()[0];
				}
				return 0.0;
			}
		}

		/// <summary>
		/// Gets the boundary values of each interval used for the histogram.
		/// </summary>
		[LocalizedDescription("Gets the boundary values of each interval used for the histogram.")]
		public double[] IntervalBounds
		{
			get
			{
				if(this.Series.UsesIntervals)
				{
					return (double[])this.Series.IntervalCache.GetBinEdges().Clone();
				}
				return null;
			}
		}

		/// <summary>
		/// Gets the numeric count of values in each interval.
		/// </summary>
		[LocalizedDescription("Gets the numeric count of values in each interval.")]
		public double[] IntervalCounts
		{
			get
			{
				if(this.Series.UsesIntervals)
				{
					return (double[])this.Series.IntervalCache.GetCounts().Clone();
				}
				return null;
			}
		}

		/// <summary>
		/// Gets the numeric count of values greater than the last interval.
		/// </summary>
		[LocalizedDescription("Gets the numeric count of values greater than the last interval.")]
		public double AboveIntervalCount
		{
			get
			{
				if(this.Series != null && this.Series.UsesIntervals)
				{
					return this.Series.IntervalCache.GetOutOfRangeCounts()[1];
				}
				return 0.0;
			}
		}
		#endregion ** public properties

		#region ** internal functions

		/// <summary>
		/// The code says whether the change matters for the current method: 1 (number) counts under
		/// Automatic, any code counts under SemiAutomatic, and nothing but 0 counts under
		/// XDataBoundaries.
		/// </summary>
		private void resetStuff(int a)
		{
			if(a != 0)
			{
				switch (this.m_intervalCreationMethod)
				{
					case IntervalMethodEnum.XDataBoundaries:
						break;
					case IntervalMethodEnum.Automatic:   
						a--;
						break;
					case IntervalMethodEnum.SemiAutomatic: 
						a = 0;
						break;
					default:
						break;
				}
			}
			if(a == 0 && this.Series != null)
			{
				this.Series.OnDataSeriesChanged(new ChartDataSeriesEventArgs());
			}
		}

		/// <summary>
		/// Intervals cover mean ± 3.5 standard deviations, trimmed to the data; for example mean
		/// 10, stdDev 2, min 4, max 15 and 7 intervals give a start of 4 and an end of 17.
		/// </summary>
		internal void ComputeIntervals(out double autoStart, out double autoWidth)
		{
			StatisticalData statData = Series.Y.Statistics;

			double mean = statData.Mean;
			double stdDev = statData.StdDev;
			double maxY = statData.Maximum;
			double minY = statData.Minimum;
			// With no data the statistics are replaced by zeros so the math below stays finite.
			if(statData.N == 0)
			{
				stdDev = mean = maxY = minY = 0.0;
			}
			if(double.IsNaN(stdDev))
			{
				stdDev = 0.0;
			}

			double StatStart = mean - 3.5 * stdDev;
			if(StatStart < minY)
			{
				StatStart = minY;
			}
			double StopIntervalValue = mean + 3.5 * stdDev;

			if(StopIntervalValue > maxY)
			{
				// The end may stop a little past the maximum, by one interval's share; max 15 with
				// 7 intervals gives 15·8/7 ≈ 17.14.
				double dd = maxY * ((double)(this.m_intervalNumber + 1)) / ((double)this.m_intervalNumber);
				if(dd < StopIntervalValue)
				{
					StopIntervalValue = dd;
				}
			}

			// When all the values are equal the range would be zero, so it is widened to a width
			// of 1 around them.
			if(StatStart == StopIntervalValue)
			{
				StatStart -= 0.5;
				StopIntervalValue += 0.5;
			}

			autoStart = StatStart;
			autoWidth = (StopIntervalValue - StatStart) / ((double)this.m_intervalNumber);
			// On a log axis the values are not rounded, since rounding would shift the interval
			// edges on a log scale.
			if(!Series.OwnerGroup.Chart.ChartAreaCore.PrimaryXAxis.IsLogarithmic)
			{
				int n = ChartMath.GetOrderOfMagnitude(StopIntervalValue - StatStart);
				// The rounding digits are limited to 0..15, the range Math.Round accepts.
				if(n < 0 || n > 15)
				{
					n = 0;
				}
				autoStart = Math.Round(autoStart, n );
				n = ChartMath.GetOrderOfMagnitude(autoWidth);
				if(n < 0 || n > 15)
				{
					n = 0;
				}
				autoWidth = Math.Round(autoWidth, n );
			}
		}

		private void NotifyChanges()
		{
			if(this.Series != null) this.Series.NotifyChanges();
		}

		#region ** hidden properties funcs

		/// <summary>
		/// This returns the properties that should be hidden. They are 
		/// hidden based on the values of the IntervalCreationMethod.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public string[] GetHiddenProperties()
		{
			string [] stuff = null;
			switch (this.m_intervalCreationMethod)
			{
				// Automatic hides the start and width; XDataBoundaries also hides the number;
				// other methods hide nothing and return null.
				case IntervalMethodEnum.Automatic:
					stuff = new string[] {"IntervalStart", "IntervalWidth"};
					break;
				case IntervalMethodEnum.XDataBoundaries:
					stuff = new string[] {"IntervalStart", "IntervalWidth", "IntervalNumber" };
					break;
				default:
					break;
			}
			return stuff;
		}
		#endregion ** hidden properties funcs
		#endregion ** internal functions
	}
}
