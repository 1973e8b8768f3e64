using System;
using System.ComponentModel;
using System.Drawing.Design;
using C1.Win.C1ChartBase;

namespace C1.Win.C1Chart
{
	/// <summary>
	/// <see cref="ChartGroup"/> attributes for a Gantt chart.
	/// </summary>
	[TypeConverterAttribute(typeof(Gantt.TypeConverter))]
	public class Gantt : c1SpecialData
	{
		/// <summary>
		/// This initial value of 50 must match DefaultValue(50) and the test in
		/// HasSpecialRendering.
		/// </summary>
		int m_width = 50;

		AxisLabelsSourceEnum m_axisLabelsSource = AxisLabelsSourceEnum.SeriesLabels;

		private bool m_showSymbols = false;

		/// <summary>
		/// A <see cref="TypeConverter"/> for converting a <see cref="Gantt"/> object to a string.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public class TypeConverter : C1ChartBase.c1ChartToStringTypeConverter  
		{
			/// <summary>
			/// Converts a string to a <see cref="Gantt"/> object.
			/// </summary>
			/// <param name="obj">A <see cref="Gantt"/> object.</param>
			/// <param name="str">A string representation of attributes for a <see cref="Gantt"/>.</param>
			/// <returns>A new <see cref="Gantt"/> object if the string could be converted, null otherwise.</returns>
			/// <exception cref="Exception">Thrown if the string could not be converted to a <see cref="Gantt"/> object.</exception>
			protected override object ObjFromString(object obj, string str)
			{
				object a = CreateContextObject(obj,typeof(Gantt));
				return base.ObjFromString (a, str);
			}
		}

		internal Gantt() {}

		internal Gantt(ChartGroup a) : base(a) {}

		internal override bool IsChartTypeSupported(Chart2DTypeEnum ct)
		{
			return ct == Chart2DTypeEnum.Gantt;
		}
		
		/// <summary>
		/// Gets or sets the percentage that each bar occupies.
		/// </summary>
		[LocalizedDescription("Gets or sets the percentage that each bar occupies.")]
		[RefreshProperties(RefreshProperties.Repaint)]
		[DefaultValue(50)]
		public int Width
		{
			get { return m_width; }

			set
			{
				// Width is held between 0 and 100, and a redraw happens only when the stored value
				// changes.
				if(ClampAndSetInt32(ref m_width, value, 0, 100))
					NotifyChanges();
			}
		}

		/// <summary>
		/// Gets or sets the source of x-axis labels for a Gantt chart.
		/// </summary>
		[LocalizedDescription("Gets or sets the source of x-axis labels for a Gantt chart.")]
		[RefreshProperties(RefreshProperties.Repaint)]
		[DefaultValue(AxisLabelsSourceEnum.SeriesLabels)]
		public AxisLabelsSourceEnum AxisLabelsSource
		{
			get { return m_axisLabelsSource; }

			set
			{
				if (value != m_axisLabelsSource)
				{
					m_axisLabelsSource = value;
					NotifyChanges();
				}
			}
		}

		/// <summary>
		/// Gets or sets whether the symbols are shown in a Gantt chart.
		/// </summary>
		[LocalizedDescription("Gets or sets whether the symbols are shown in a Gantt chart.")]
		[RefreshProperties(RefreshProperties.Repaint)]
		[DefaultValue(false)]
		public bool ShowSymbols
		{
			get 
			{ 
				return m_showSymbols; 
			}

			set
			{
				if(value != m_showSymbols)
				{
					m_showSymbols = value;
					NotifyChanges();
				}
			}
		}

		internal override bool HasSpecialRendering
		{
			get
			{
				// True only when width, label source and symbols are all at their initial values.
				return m_width==50 && m_axisLabelsSource==AxisLabelsSourceEnum.SeriesLabels
					&& m_showSymbols == false;
			}
		}
	}
}
