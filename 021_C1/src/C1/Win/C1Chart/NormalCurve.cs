using System.ComponentModel;
using System.Drawing;
using System.Xml.Serialization;
using C1.Win.C1ChartBase;

namespace C1.Win.C1Chart
{
	/// <summary>
	/// Defines characteristics for Normal Curves displayed on Histogram charts.
	/// </summary>
	[Browsable(true)]
	[TypeConverter(typeof(C1ChartBase.c1ChartTypeConverter))]
	[EditorBrowsable(EditorBrowsableState.Always)]
	public class NormalCurve : iNotifyChanges
	{
		internal Histogram OwnerHistogram;
		internal bool visibleFlag;
		internal ChartLineStyle LineStyleValue;
		internal FillStyle FillStyleValue;

		/// <summary>
		/// <see cref="ChartLineStyle"/> object that determines the characteristics of the Normal curve.
		/// </summary>
		[LocalizedDescription("Gets of sets the ChartLineStyle object for the Normal curve.")]
		public ChartLineStyle LineStyle
		{
			get { return LineStyleValue; }

			set
			{
				LineStyleValue = value;
				// The incoming style has its join hidden and its notifier rebound to this curve. A
				// null value would throw at this line.
				LineStyleValue.joinHidden = true;
				LineStyleValue.SetNotifier(this);
				NotifyChanges();
			}
		}

		/// <summary>
		/// Determines whether the <see cref="LineStyle"/> property should be serialized at run time.
		/// </summary>
		/// <returns><b>true</b> if the attribute should be serialized, <b>false</b> otherwise.</returns>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public bool ShouldSerializeLineStyle()
		{
			// The defaults checked here are black, width 1 and solid, which match the values set
			// in InitializeStyles.
			return (LineStyleValue.lineColor != Color.Black || 
					LineStyleValue.lineWidth != 1 || 
					LineStyleValue.linePattern != LinePatternEnum.Solid);
		}

		/// <summary>
		/// <see cref="FillStyle"/> object that determines the characteristics of the <see cref="NormalCurve"/> plot area.
		/// </summary>
		public FillStyle FillStyle
		{
			get { return FillStyleValue; }

			set
			{
				FillStyleValue = value;
				// The fill is re-owned so that its changes notify this curve. A null value throws
				// here.
				FillStyleValue.owner = this;
				NotifyChanges();
			}
		}

		/// <summary>
		/// Determines whether the <see cref="FillStyle"/> property should be serialized at run time.
		/// </summary>
		/// <returns><b>true</b> if the attribute should be serialized, <b>false</b> otherwise.</returns>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public bool ShouldSerializeFillStyle()
		{
			// A transparent Color1 is the default that InitializeStyles sets, so any other color
			// marks the fill for serialization.
			return (FillStyleValue != null) && (!FillStyleValue.IsDefault ||
				(FillStyleValue.Color1 != Color.Transparent));
		}

		/// <summary>
		/// The parameterless constructor leaves OwnerHistogram null, so NotifyChanges does nothing
		/// until an owner is assigned.
		/// </summary>
		private NormalCurve() 
		{
			InitializeStyles();
		}

		internal NormalCurve(Histogram hist)
		{
			OwnerHistogram = hist;
			InitializeStyles();
		}

		private void InitializeStyles()
		{
			LineStyleValue = new ChartLineStyle(this);
			LineStyleValue.lineColor = Color.Black;
			LineStyleValue.colorSet = false;
			LineStyleValue.joinHidden = true;

			FillStyleValue = new FillStyle(this);
			FillStyleValue.Color1 = Color.Transparent;
		}

		/// <summary>
		/// Determines whether all settings of the <see cref="NormalCurve"/> object have their default values.
		/// </summary>
		/// <returns><b>true</b> if all settings are defaults, <b>false</b> otherwise.</returns>
		internal bool IsDefault()
		{
			// The defaults are no style changes, background display, anti-aliasing on and the
			// curve hidden.
			return (!ShouldSerializeLineStyle() &&
					!ShouldSerializeFillStyle() &&
					!ForegroundDisplayFlag &&
					UseAntiAliasFlag &&
					visibleFlag == false);
		}
		/// <summary>
		/// Notifies the owning <see cref="Histogram"/> object that the <see cref="NormalCurve"/> object has been modified.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public virtual void NotifyChanges()
		{
			// Without an owner histogram, changes are not passed on for a redraw.
			if( OwnerHistogram != null)
				OwnerHistogram.NotifyChanges();
		}

		internal bool UseAntiAliasFlag = true;
		/// <summary>
		/// Gets or sets whether the Normal curve is drawn using anti-aliasing.
		/// </summary>
        [XmlAttribute]
		[LocalizedDescription("Gets or sets whether the Normal curve is drawn using anti-aliasing.")]
		[DefaultValue(true)]
		public bool UseAntiAlias
		{
			get { return UseAntiAliasFlag; }

			set 
			{
				UseAntiAliasFlag = value;
				NotifyChanges();
			}
		}

		/// <summary>
		/// Gets or sets whether the Normal curve is displayed on top of the chart data display.
		/// </summary>
		[LocalizedDescription("Gets or sets whether the Normal (Gaussian) curve is displayed on top of the chart data display.")]
        [XmlAttribute]
        [DefaultValue(false)]
        public bool ForegroundDisplay
		{
			get { return ForegroundDisplayFlag; }

			set
			{
                ForegroundDisplayFlag = value;
				NotifyChanges();
			}
		}

        internal bool ForegroundDisplayFlag = false;

		/// <summary>
		/// Gets or sets whether the Normal curve is drawn.
		/// </summary>
		[LocalizedDescription("Gets or sets whether the Normal curve is drawn.")]
		[DefaultValue(false)]
        [XmlAttribute]
		public bool Visible
		{
			get { return visibleFlag; }
			set
			{
				visibleFlag = value;
				NotifyChanges();
			}
		}
	}
}
