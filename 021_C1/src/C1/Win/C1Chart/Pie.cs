using System;
using System.ComponentModel;
using System.Drawing.Design;
using C1.Win.C1ChartBase;

namespace C1.Win.C1Chart
{
	/// <summary>
	/// <see cref="ChartGroup"/> attributes for a Pie chart.
	/// </summary>
	[TypeConverterAttribute(typeof(Pie.TypeConverter))]
	public class Pie : c1SpecialData
	{
		internal int StartValue = 0;
		internal int OffsetValue = 0;
		internal int InnerRadiusValue = 0;
		internal bool ClockwiseFlag = false;

		/// <summary>
		/// A <see cref="TypeConverter"/> for converting a <see cref="Pie"/> object to a string.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public class TypeConverter : C1ChartBase.c1ChartToStringTypeConverter  
		{
			/// <summary>
			/// Converts a string to a <see cref="Pie"/> object.
			/// </summary>
			/// <param name="obj">A <see cref="Pie"/> object.</param>
			/// <param name="str">A string representation of attributes for a <see cref="Pie"/>.</param>
			/// <returns>A new <see cref="Pie"/> object if the string could be converted, null otherwise.</returns>
			/// <exception cref="Exception">Thrown if the string could not be converted to a <see cref="Pie"/> object.</exception>
			protected override object ObjFromString(object obj, string str)
			{
				object a = CreateContextObject(obj,typeof(Pie));
				return base.ObjFromString (a, str);
			}
		}

		/// <summary>
		/// Initializes a new <see cref="Pie"/> object.
		/// </summary>
		public Pie()
		{
		}

		internal Pie(ChartGroup group) : base(group)
		{
		}

		internal override bool IsChartTypeSupported(Chart2DTypeEnum ct)
		{
			return ct == Chart2DTypeEnum.Pie;
		}

		/// <summary>
		/// Gets or sets the starting angle of the first Pie slice.  The angle is measured in degrees.
		/// </summary>
		[LocalizedDescription("Gets or sets the starting angle of the first Pie slice.  The angle is measured in degrees.")]
		[RefreshProperties(RefreshProperties.Repaint)]
		public int Start
		{
			get { return StartValue; }

			set
			{
				// ClampAndSetInt32 is called with the bounds 0 and value % 360, and its result
				// decides whether NotifyChanges runs, so a redraw is requested only when it
				// reports a change.
				if(ClampAndSetInt32(ref StartValue, value, 0, value % 360))
					NotifyChanges();
			}
		}

		/// <summary>
		/// Gets or sets the offset value used to vary diameter of the pie within the charting area.
		/// </summary>
		[LocalizedDescription("Gets or sets the offset value used to vary diameter of the pie within the charting area.")]
		[RefreshProperties(RefreshProperties.Repaint)]
		public int OtherOffset
		{
			get { return OffsetValue; }

			set
			{
				// OtherOffset is held between 0 and 100, and a redraw is requested only when the
				// stored value changes.
				if(ClampAndSetInt32(ref OffsetValue, value, 0, 100))
					NotifyChanges();
			}
		}

		/// <summary>
		/// Gets or sets the inner radius used for doughnut charts.
		/// </summary>
		[LocalizedDescription("Gets or sets the inner radius used for doughnut charts.")]
		[RefreshProperties(RefreshProperties.Repaint)]
		public int InnerRadius
		{
			get { return InnerRadiusValue; }

			set
			{
				// InnerRadius is held between 0 and 90, and a redraw is requested only when the
				// stored value changes.
				if(ClampAndSetInt32(ref InnerRadiusValue, value, 0, 90))
					NotifyChanges();
			}
		}

		/// <summary>
		/// Gets or sets whether each series is drawn in the clockwise or
		/// counter-clockwise direction.
		/// </summary>
		[LocalizedDescription("Gets or sets whether each series is drawn in the clockwise or counter-clockwise direction.")]
		[RefreshProperties(RefreshProperties.Repaint)]
		public bool Clockwise
		{
			get { return ClockwiseFlag; }

			set
			{
				// Unlike the integer settings, Clockwise always notifies, even when it is set to
				// its current value.
				ClockwiseFlag = value;
				NotifyChanges();
			}
		}

		internal override bool HasSpecialRendering
		{
			get
			{
				// True only when every pie setting still has its initial value, so this reports
				// whether the settings are at their defaults and not whether special drawing is
				// needed.
				return StartValue==0 && OffsetValue==0 && InnerRadiusValue==0 && ClockwiseFlag==false;
			}
		}
	}

}
