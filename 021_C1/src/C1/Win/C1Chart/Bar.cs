using System;
using C1.Win.C1ChartBase;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;

namespace C1.Win.C1Chart
{
    /// <summary>
	/// <see cref="ChartGroup"/> attributes for a Bar chart.
	/// </summary>
	[TypeConverterAttribute(typeof(Bar.TypeConverter))]
    public class Bar : c1SpecialData
    {
        /// <summary>
        /// A <see cref="TypeConverter"/> for converting a <see cref="Bar"/> object 
        /// to a string.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
		public class TypeConverter : C1ChartBase.c1ChartToStringTypeConverter  
		{
			/// <summary>
			/// Converts a string to a <see cref="Bar"/> object.
			/// </summary>
			/// <param name="obj">A <see cref="Bar"/> object.</param>
			/// <param name="str">A string representation of attributes for a <see cref="Bar"/>.</param>
			/// <returns>A new <see cref="Bar"/> object if the string could be converted, null otherwise.</returns>
			/// <exception cref="Exception">Thrown if the string could not be converted to a <see cref="Bar"/> object.</exception>
			protected override object ObjFromString(object obj, string str)
			{
				object a = CreateContextObject(obj,typeof(Bar));
				return base.ObjFromString (a, str);
			}
		}

		/// <summary>
		/// The initial values of these fields must match the DefaultValue attributes and the
		/// HasSpecialRendering test below, or the settings will stop being reported as defaults.
		/// </summary>
		internal int ClusterOverlapValue = 0;
		internal int ClusterWidthValue = 50;
		private bool m_multiRow = false;
		private bool m_barLines = false;
		/// <summary>
		/// Color.Empty matches the DefaultValue(typeof(Color), "") attribute on BarLineColor.
		/// </summary>
		private Color m_barLineColor = Color.Empty;
		private int m_barLineThickness = 1;
		private bool m_mixedStacking = false;
		internal BarAppearanceEnum AppearanceValue = BarAppearanceEnum.Default;

		internal Bar() {}

		internal Bar(ChartGroup a) : base(a) {}

		internal override bool IsChartTypeSupported(Chart2DTypeEnum ct)
		{
			return ct == Chart2DTypeEnum.Bar;
		}
		
		/// <summary>
		/// Gets or sets the percentage that bar elements in the same cluster overlap
		/// </summary>
		[LocalizedDescription("Gets or sets the percentage that bar elements in the same cluster overlap")]
		[RefreshProperties(RefreshProperties.Repaint)]
		[DefaultValue(0)]
		public int ClusterOverlap
		{
			get { return ClusterOverlapValue; }

			set
			{
				// Overlap may be negative. The range is -100 to 100, and a redraw happens only
				// when the clamp reports a change.
				if(ClampAndSetInt32(ref ClusterOverlapValue, value, -100, 100))
					NotifyChanges();
			}
		}
		
		/// <summary>
		/// Gets or sets the percentage that each bar cluster occupies.  The
		/// percentage applies to the closest clusters
		/// </summary>
		[LocalizedDescription("Gets or sets the percentage that each bar cluster occupies.  The percentage applies to the closest clusters")]
		[RefreshProperties(RefreshProperties.Repaint)]
		[DefaultValue(50)]
		public int ClusterWidth
		{
			get { return ClusterWidthValue; }

			set
			{
				// ClusterWidth is held between 0 and 100, and a redraw happens only when the
				// stored value changes.
				if(ClampAndSetInt32(ref ClusterWidthValue, value, 0, 100))
					NotifyChanges();
			}
		}

		internal override bool HasSpecialRendering
		{
			get 
			{
				// BarLineColor and BarLineThickness are not part of this test, so changing only
				// those still reports the defaults.
				return (ClusterWidthValue == 50 &&
						ClusterOverlapValue == 0 &&
						AppearanceValue == BarAppearanceEnum.Default &&
						m_multiRow == false && 
						m_barLines == false &&
						m_mixedStacking == false);
			}
		}

	    /// <summary>
	    /// Gets or sets the appearance of a bar chart.
	    /// </summary>
		[LocalizedDescription("Gets or sets the appearance of a bar chart.")]
		[DefaultValue(BarAppearanceEnum.Default)]
		public BarAppearanceEnum Appearance
		{
			get { return AppearanceValue; }
			set
			{
				if(AppearanceValue != value)
				{
					AppearanceValue = value;
					NotifyChanges();
				}
			}
		}
	
		/// <summary>
		/// Gets or sets whether the 3D bar chart is plotted using multiple rows.
		/// </summary>
		[LocalizedDescription("Gets or sets whether the 3D bar chart is plotted using multiple rows.")]
		[DefaultValue(false)]
		public bool MultiRow
		{
			get { return m_multiRow; }
			set
			{
				if(m_multiRow != value)
				{
					m_multiRow = value;
					NotifyChanges();
				}
			}
		}
		
		/// <summary>
		/// Gets or sets whether 2D stacked bar and column charts render lines from
		/// common series rectangles from one point to the next.
		/// </summary>
		[LocalizedDescription("Gets or sets whether 2D stacked bar and column charts render lines from common series rectangles from one point to the next.")]
		[DefaultValue(false)]
		public bool BarLines
		{
			get { return m_barLines; }
			set
			{
				if(m_barLines != value)
				{
					m_barLines = value;
					NotifyChanges();
				}
			}
		}
		
		/// <summary>
		/// Gets or sets the Color used for rendering BarLines indicated by the
		/// BarLines property. 
		/// </summary>
		[LocalizedDescription("Gets or sets the Color used for rendering BarLines indicated by the BarLines property.")]
		[DefaultValue(typeof(Color),"")]
		public Color BarLineColor
		{
			get { return m_barLineColor; }
			set
			{
				if(m_barLineColor != value)
				{
					m_barLineColor = value;
					NotifyChanges();
				}
			}
		}
		
		/// <summary>
		/// Gets or sets the thickness in pixels for rendering BarLines indicated
		/// by the BarLines property.
		/// </summary>
		[LocalizedDescription("Gets or sets the thickness in pixels for rendering BarLines indicated by the BarLines property.")]
		[DefaultValue(1)]
		public int BarLineThickness
		{
			get { return m_barLineThickness; }
			set
			{
				// The thickness is not clamped here, so zero or negative values are stored as
				// given.
				if(m_barLineThickness != value)
				{
					m_barLineThickness = value;
					NotifyChanges();
				}
			}
		}
		
		/// <summary>
		/// Gets or sets whether bar charts with mixed positive and negative values display
		/// both stacks at each point.  Always True for 3D bars.
		/// </summary>
		[LocalizedDescription("Gets or sets whether bar charts with mixed positive and negative values display both stacks at each point.  Always True for 3D bars.")]
		[DefaultValue(false)]
		public bool MixedStacking
		{
			get { return m_mixedStacking; }
			set
			{
				if(m_mixedStacking != value)
				{
					m_mixedStacking = value;
					NotifyChanges();
				}
			}
		}
    }
}
