using System;
using System.ComponentModel;
using System.Drawing.Design;
using C1.Win.C1ChartBase;

namespace C1.Win.C1Chart
{
	/// <summary>
	/// <see cref="ChartGroup"/> attributes for a Bubble chart.
	/// </summary>
	[TypeConverterAttribute(typeof(Bubble.TypeConverter))]
	public class Bubble : c1SpecialData
	{
		private BubbleMethodEnum m_encodingMethod = BubbleMethodEnum.Width;
		/// <summary>
		/// The sizes start at 5 and 20, which are the values HasSpecialRendering checks for.
		/// </summary>
		private float m_min = 5;
		private float m_max = 20;

		private static float MaxBubbleSize = 10000;

		/// <summary>
		/// A <see cref="TypeConverter"/> for converting a <see cref="Bubble"/> object to a string.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public class TypeConverter : C1ChartBase.c1ChartToStringTypeConverter  
		{
			/// <summary>
			/// Converts a string to a <see cref="Bubble"/> object.
			/// </summary>
			/// <param name="obj">A <see cref="Bubble"/> object.</param>
			/// <param name="str">A string representation of attributes for a <see cref="Bubble"/>.</param>
			/// <returns>A new <see cref="Bubble"/> object if the string could be converted, null otherwise.</returns>
			/// <exception cref="Exception">Thrown if the string could not be converted to a <see cref="Bubble"/> object.</exception>
			protected override object ObjFromString(object obj, string str)
			{
				object a = CreateContextObject(obj,typeof(Bubble));
				return base.ObjFromString (a, str);
			}
		}

        internal Bubble() {}

        internal Bubble(ChartGroup a) : base(a) {}

        internal override bool IsChartTypeSupported(Chart2DTypeEnum ct)
		{
			return ct == Chart2DTypeEnum.Bubble;
		}
        
        /// <summary>
        /// This is not guarded, so it goes negative whenever MinimumSize is set above MaximumSize.
        /// For example, 20 - 30 gives -10.
        /// </summary>
        internal float SizeRange { get { return m_max - m_min; } }

		/// <summary>
		/// Gets or sets the method used for calculating bubble size in a bubble chart.
		/// </summary>
		[LocalizedDescription("Gets or sets the method used for calculating bubble size in a bubble chart.")]
		[RefreshProperties(RefreshProperties.Repaint)]
		public BubbleMethodEnum EncodingMethod
		{
			get { return m_encodingMethod; }

			set
			{
				m_encodingMethod = value;
				NotifyChanges();
			}
		}
		
		/// <summary>
		/// Gets or sets the minimum bubble size in a bubble chart
		/// </summary>
		[LocalizedDescription("Gets or sets the minimum bubble size in a bubble chart")]
		[RefreshProperties(RefreshProperties.Repaint)]
		public float MinimumSize
		{
			get { return m_min; }

			set
			{
				// Each size is clamped to the range 0 to MaxBubbleSize on its own. Minimum and
				// maximum are never checked against each other.
				m_min = value;
				if(m_min < 0)
					m_min = 0;
				else if(m_min > MaxBubbleSize)
					m_min = MaxBubbleSize;
				NotifyChanges();
			}
		}
		
		/// <summary>
		/// Gets or sets the maximum bubble size in a bubble chart
		/// </summary>
		[LocalizedDescription("Gets or sets the maximum bubble size in a bubble chart")]
		[RefreshProperties(RefreshProperties.Repaint)]
		public float MaximumSize
		{
			get { return m_max; }

			set
			{
				m_max = value;
				if(m_max < 0)
					m_max = 0;
				else if(m_max > MaxBubbleSize)
					m_max = MaxBubbleSize;
				NotifyChanges();
			}
		}

		internal override bool HasSpecialRendering
		{
			get
			{
				// Comparing floats exactly works here only because the clamped defaults are stored
				// as the exact values 5 and 20.
				return m_encodingMethod==BubbleMethodEnum.Width && m_min==5 && m_max==20;
			}
		}
	}
}
