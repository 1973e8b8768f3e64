using System;
using C1.Win.C1ChartBase;
using System.ComponentModel;
using System.Drawing.Design;

namespace C1.Win.C1Chart
{
    /// <summary>
	/// <see cref="ChartGroup"/> attributes for a Polar chart.
	/// </summary>
	[TypeConverterAttribute(typeof(Polar.TypeConverter))]
	public class Polar : Circular
	{
		/// <summary>
		/// A <see cref="TypeConverter"/> for converting a <see cref="Polar"/> object to a string.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public class TypeConverter : C1ChartBase.c1ChartToStringTypeConverter  
		{
			/// <summary>
			/// Converts a string to a <see cref="Polar"/> object.
			/// </summary>
			/// <param name="obj">A <see cref="Polar"/> object.</param>
			/// <param name="str">A string representation of attributes for a <see cref="Polar"/>.</param>
			/// <returns>A new <see cref="Polar"/> object if the string could be converted, null otherwise.</returns>
			/// <exception cref="Exception">Thrown if the string could not be converted to a <see cref="Polar"/> object.</exception>
			protected override object ObjFromString(object obj, string str)
			{
				object a = CreateContextObject(obj,typeof(Polar));
				return base.ObjFromString (a, str);
			}
		}

		/// <summary>
		/// This starts out true, and HasSpecialRendering requires it to be true.
		/// </summary>
		private bool m_piRatioAnnotations = true;

		internal Polar() {}

		internal Polar(ChartGroup a) : base(a) {}

		internal override bool IsChartTypeSupported(Chart2DTypeEnum ct)
		{
			return ct == Chart2DTypeEnum.Polar;
		}
		
		/// <summary>
		/// Gets or sets whether polar charts measured in radians should
		/// be annotated with Pi rations.
		/// </summary>
		[LocalizedDescription("Gets or sets whether polar charts measured in radians should be annotated with Pi rations.")]
		[RefreshProperties(RefreshProperties.Repaint)]
		public bool PiRatioAnnotations
		{
			get { return m_piRatioAnnotations; }

			set
			{
				m_piRatioAnnotations = value;
				NotifyChanges();
			}
		}

		internal override bool HasSpecialRendering
		{
			get
			{
				// The base angle defaults must also hold, together with the Pi-ratio flag.
				return base.HasSpecialRendering && m_piRatioAnnotations;
			}
		}
	}
}
