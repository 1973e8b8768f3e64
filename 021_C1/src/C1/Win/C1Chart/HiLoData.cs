using System;
using System.ComponentModel;
using System.Drawing.Design;
using C1.Win.C1ChartBase;

namespace C1.Win.C1Chart
{
	/// <summary>
	/// <see cref="ChartGroup"/> attributes for a Hi-Lo-Open-Close chart.
	/// </summary>
	[TypeConverterAttribute(typeof(HiLoData.TypeConverter))]
	public class HiLoData : c1SpecialData
	{
		/// <summary>
		/// A <see cref="TypeConverter"/> for converting a <see cref="HiLoData"/> object to a string.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public class TypeConverter : C1ChartBase.c1ChartToStringTypeConverter  
		{
			/// <summary>
			/// Converts a string to a <see cref="HiLoData"/> object.
			/// </summary>
			/// <param name="obj">A <see cref="HiLoData"/> object.</param>
			/// <param name="str">A string representation of attributes for a <see cref="HiLoData"/>.</param>
			/// <returns>A new <see cref="HiLoData"/> object if the string could be converted, null otherwise.</returns>
			/// <exception cref="Exception">Thrown if the string could not be converted to a <see cref="HiLoData"/> object.</exception>
			protected override object ObjFromString(object obj, string str)
			{
				object a = CreateContextObject(obj,typeof(HiLoData));
				return base.ObjFromString (a, str);
			}
		}

		/// <summary>
		/// Four of these flags start out true, and HasSpecialRendering relies on these exact
		/// starting values.
		/// </summary>
		private bool m_showOpen = true;
		private bool m_showClose = true;
		private bool m_fullWidth = false;
		private bool m_fillTransparent = true;
		private bool m_fillFalling = true;

		internal HiLoData() {}

        internal HiLoData(ChartGroup a) : base(a) {}

        internal override bool IsChartTypeSupported(Chart2DTypeEnum ct)
		{
			// A single HiLoData object serves both the Hi-Lo-Open-Close type and the Candle type.
			return ct == Chart2DTypeEnum.HiLoOpenClose || ct == Chart2DTypeEnum.Candle;
		}
		
		/// <summary>
		/// Gets or sets whether the opening value is shown in a Hi-Lo-Open-Close chart
		/// </summary>
		[LocalizedDescription("Gets or sets whether the opening value is shown in a Hi-Lo-Open-Close chart")]
		[RefreshProperties(RefreshProperties.Repaint)]
		public bool ShowOpen
		{
			get { return m_showOpen; }

			set 
			{
				// These setters notify on every assignment, even when the value is unchanged.
				m_showOpen = value;
				NotifyChanges();
			}
		}
		
		/// <summary>
		/// Gets or sets whether the closing value is shown in a Hi-Lo-Open-Close chart
		/// </summary>
		[LocalizedDescription("Gets or sets whether the closing value is shown in a Hi-Lo-Open-Close chart")]
		[RefreshProperties(RefreshProperties.Repaint)]
		public bool ShowClose
		{
			get { return m_showClose; }

			set 
			{
				m_showClose = value;
				NotifyChanges();
			}
		}

		/// <summary>
		/// Gets or sets whether the opening and closing values of
		/// a Hi-Lo-Open-Close chart are represented by a horizontal line
		/// on both sides of the Hi-Lo bar
		/// </summary>
		[LocalizedDescription("Gets or sets whether the opening and closing values of a Hi-Lo-Open-Close chart are represented by a horizontal line on both sides of the Hi-Lo bar")]
		[RefreshProperties(RefreshProperties.Repaint)]
		public bool FullWidth
		{
			get { return m_fullWidth; }

			set 
			{
				m_fullWidth = value;
				NotifyChanges();
			}
		}

		/// <summary>
		/// Gets or sets whether open candles are transparent 
		/// (true) or filled with the series symbol color (false).
		/// </summary>
		[LocalizedDescription("Gets or sets whether open candles are transparent (true) or filled with the series symbol color (false).")]
		[RefreshProperties(RefreshProperties.Repaint)]
		public bool FillTransparent
		{
			get { return m_fillTransparent; }

			set 
			{
				m_fillTransparent = value;
				NotifyChanges();
			}
		}

		/// <summary>
		/// Gets or sets whether filled candles represent falling values (true) or 
		/// rising values (false)
		/// </summary>
		[LocalizedDescription("Gets or sets whether filled candles represent falling values (true) or rising values (false)")]
		[RefreshProperties(RefreshProperties.Repaint)]
		public bool FillFalling
		{
			get { return m_fillFalling; }

			set 
			{
				m_fillFalling = value;
				NotifyChanges();
			}
		}

		internal override bool HasSpecialRendering
		{
			get 
			{
				// This is true only for the initial combination: open and close shown, full width
				// off, and both fill flags on.
				return m_showOpen && m_showClose && !m_fullWidth && m_fillTransparent && m_fillFalling; 
			}
		}
	}
}
