/*
 * Holds the Histogram settings of a chart group: whether intervals are normalized, the
 * normalization interval width, and a NormalCurve child that reports its edits through this
 * object. Changes to normalization clear the owning group's computed series data with
 * ResetSeriesData before NotifyChanges runs, while curve edits only notify.
 */
using System.ComponentModel;
using System.Drawing.Design;
using System.Drawing.Drawing2D;
using System.Xml.Serialization;
using C1.Win.C1ChartBase;

namespace C1.Win.C1Chart
{
	/// <summary>
	/// Stores chart characteristics specific to Histogram charts.
	/// </summary>
	[TypeConverter(typeof(C1ChartBase.c1ChartTypeConverter))]
	public class Histogram : c1SpecialData
	{
		bool m_normalized = false;
		internal NormalCurve NormalCurveValue;

		void InitializeObjects()
		{
			NormalCurveValue = new NormalCurve(this);
		}

		/// <summary>
		/// -1 is the default; HasSpecialRendering treats any other value as a changed setting.
		/// </summary>
		double m_normalizationInterval = -1;

		internal Histogram() 
		{
			InitializeObjects();
		}

		internal Histogram(ChartGroup a) : base(a) 
		{
			InitializeObjects();
		}

 		internal override bool IsChartTypeSupported(Chart2DTypeEnum ct)
		{
			return ct == Chart2DTypeEnum.Histogram;
		}

		/// <summary>
		/// True only while every setting is at its default: not normalized, interval -1 and a
		/// default normal curve.
		/// </summary>
		internal override bool HasSpecialRendering
		{
			get
			{
				return m_normalized == false && m_normalizationInterval == -1 && NormalCurveValue.IsDefault();
			}
		}

		/// <summary>
		/// Gets or sets whether each histogram series interval is normalized.
		/// </summary>
        [LocalizedDescription("Gets or sets whether each histogram series interval is normalized.")]
        [RefreshProperties(RefreshProperties.All)]
        [DefaultValue(false)]
        [XmlAttribute]
		public bool Normalized
		{
			get { return m_normalized; }

			set
			{
				m_normalized = value;
				// m_group can be null for an object built with the parameterless constructor; then
				// only the notification runs.
				if(m_group != null)
					m_group.ResetSeriesData();
				NotifyChanges();
			}
		}

		/// <summary>
		/// Gets or sets the normalization interval width.
		/// </summary>
        [LocalizedDescription("Gets or sets the normalization interval width.")]
        [RefreshProperties(RefreshProperties.Repaint)]
        [DefaultValue(-1d)]
        [XmlAttribute]
		public double NormalizationInterval
		{
            get { return m_normalizationInterval; }

			set
			{
                m_normalizationInterval = value;
				// The width is always stored, but series data is reset and the change reported
				// only while Normalized is true.
				if (m_normalized)
				{
					if (m_group != null)
						m_group.ResetSeriesData();
					NotifyChanges();
				}
			}
		}

        /// <summary>
		/// Gets an object describing a Gaussian normal curve display.
		/// </summary>
        [LocalizedDescription("Gets an object describing a Gaussian normal curve display.")]
		[RefreshProperties(RefreshProperties.Repaint)]
		public NormalCurve NormalDisplay
		{
			get { return NormalCurveValue; }

			set
			{
				NormalCurveValue = value;
				// Points the assigned curve back at this histogram so that its NotifyChanges
				// reaches this object.
				NormalCurveValue.OwnerHistogram = this;
				NotifyChanges();
			}
		}
	}
}
