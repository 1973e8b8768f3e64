using System;
using C1.Win.C1ChartBase;
using System.ComponentModel;
using System.Drawing.Design;

namespace C1.Win.C1Chart
{
    /// <summary>
	/// <see cref="ChartGroup"/> attributes for a Radar chart.
	/// </summary>
	[TypeConverterAttribute(typeof(Radar.TypeConverter))]
	public class Radar : Circular
	{
		/// <summary>
		/// A <see cref="TypeConverter"/> for converting a <see cref="Radar"/> object to a string.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public class TypeConverter : C1ChartBase.c1ChartToStringTypeConverter  
		{
			/// <summary>
			/// Converts a string to a <see cref="Radar"/> object.
			/// </summary>
			/// <param name="obj">A <see cref="Radar"/> object.</param>
			/// <param name="str">A string representation of attributes for a <see cref="Radar"/>.</param>
			/// <returns>A new <see cref="Radar"/> object if the string could be converted, null otherwise.</returns>
			/// <exception cref="Exception">Thrown if the string could not be converted to a <see cref="Radar"/> object.</exception>
			protected override object ObjFromString(object obj, string str)
			{
				object a = CreateContextObject(obj,typeof(Radar));
				return base.ObjFromString (a, str);
			}
		}

		private bool m_filled = false;
		private bool m_flatGridlines = false;

        internal Radar() {}

        internal Radar(ChartGroup a) : base(a) {}

		internal override bool IsChartTypeSupported(Chart2DTypeEnum ct)
		{
			return ct == Chart2DTypeEnum.Radar;
		}
		
		/// <summary>
		/// Gets or sets whether Radar charts should be filled.
		/// </summary>
		[LocalizedDescription("Gets or sets whether Radar charts should be filled.")]
		[RefreshProperties(RefreshProperties.Repaint)]
		public bool Filled
		{
			get { return m_filled; }

			set
			{
				// The setters notify on every assignment, even when the value is unchanged.
				m_filled = value;
				NotifyChanges();
			}
		}
		
		/// <summary>
		/// Gets or sets whether Radar charts should use flat Y coordinate gridlines.  By
		/// default, Y coordinate gridlines are circular.
		/// </summary>
		[LocalizedDescription("Gets or sets whether Radar charts should use flat Y coordinate gridlines. By default, Y coordinate gridlines are circular.")]
		[RefreshProperties(RefreshProperties.Repaint)]
		public bool FlatGridLines
		{
			get { return m_flatGridlines; }

			set
			{
				m_flatGridlines = value;
				NotifyChanges();
			}
		}

		internal override bool HasSpecialRendering
		{
			get
			{
				// Both radar flags must be off, and the base start angle and degrees defaults must
				// also hold.
				return base.HasSpecialRendering && !m_filled && !m_flatGridlines;
			}
		}
	}
}
