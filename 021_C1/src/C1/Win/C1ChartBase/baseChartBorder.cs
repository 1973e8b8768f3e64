/*
 * Exposes the border settings of a chart style (line style, color, thickness and four corner
 * radii), each read from and written to the Border attribute of the style node that ChartStyle
 * supplies. A setter that changes a value first gives the style its own border copy when it has
 * none. It then writes the value and raises an attribute-changed notification carrying the old and
 * new values. Thickness and radius edits are bounded by limits fixed at construction.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Xml.Serialization;

namespace C1.Win.C1ChartBase
{
	/// <summary>
	/// Represents width and length measures of a border style.
	/// </summary>
	[TypeConverter(typeof(c1ChartTypeConverter))]
	public class baseChartBorder
	{
		/// <summary>
		/// Style whose node holds the Border attribute; every property goes through it, so it must
		/// be set before any property is used.
		/// </summary>
		private baseChartStyle ChartStyle;
		/// <summary>
		/// When true, the constructor creates no Border2, leaving the node's existing Border
		/// attribute in place, and IsShared reports true.
		/// </summary>
		private bool fromAxis;

		#region Internal members

        /// <summary>
        /// Fallback limits used when the style's border supplies a limit below 1.
        /// </summary>
        internal const int DefaultMaxThickness = 100;
        internal const int DefaultMaxRadius = 100;
        private int maxThickness;
        private int maxRadius;

		/// <summary>
		/// Copies the limits from the style's current border, if there is one, then replaces any
		/// limit below 1 with the default; for example, a limit of 0 becomes 100. The thickness and
		/// radius setters later reject values outside 0 through these limits.
		/// </summary>
		private void CorrectValues()
		{
			if (ChartStyle != null)
				if (ChartStyle.Border != null)
				{
					MaxThickness = ChartStyle.Border.MaxThickness;
					MaxRadius = ChartStyle.Border.MaxRadius;
				}
			if (MaxThickness < 1)
				MaxThickness = baseChartBorder.DefaultMaxThickness;
			if (MaxRadius < 1)
				MaxRadius = baseChartBorder.DefaultMaxRadius;
		}

		private Color _noBorderOuter = Color.Transparent;
        #endregion

		#region Constructor
		private baseChartBorder()
		{
			CorrectValues();
		}

		internal baseChartBorder(baseChartStyle c1Style)
		{
			ChartStyle = c1Style;
            // Stores a fresh border on the style node before CorrectValues runs.
            m_style = new Border2();
			CorrectValues();
		}

		internal baseChartBorder(baseChartStyle c1Style, bool fromAxisProp)
		{
			ChartStyle = c1Style;
			fromAxis = fromAxisProp;
			if (!fromAxisProp)
                m_style = new Border2();
			CorrectValues();
		}
        #endregion

		#region Internal utilities

		/// <summary>
		/// When the style reports no border of its own, this replaces the current border with a new
		/// one built from the same line style, color, thickness and corner radii. The change that
		/// follows then lands on that new object.
		/// </summary>
		private void CopyBorderStyleIfNecessary()
        {
			if (!ChartStyle.HasOwnBorder())
			{
                Border2 cs = this.m_style;
                Border2 copy = BorderFactory.CreateWithMargins(cs.LineStyle, cs.GradientEnd, cs.Scale, cs.TopLeftCorner, cs.TopRightCorner, cs.BottomRightCorner, cs.BottomLeftCorner);
                this.m_style = copy;
			}
		}

		internal bool IsShared
		{
			get{ return fromAxis; }
		}

		internal void SyncColor()
		{
			_noBorderOuter = m_style.GradientEnd;
		}
		#endregion

		#region Private properties

		private Style2 _StyleInfoObj
		{
			get{ return ChartStyle.GetStyleNode(); }
		}

		private Border2 m_style
		{
			// Each read fetches the attribute anew, so a border replaced through the setter is
			// seen on the next access.
			get{ return (Border2)_StyleInfoObj.GetAttribute(C1.Util.Styles.StyleAttributesEnum.Border); }
			set{ _StyleInfoObj.SetAttribute(C1.Util.Styles.StyleAttributesEnum.Border, value); }
		}

		#region write to XML
		private void SetBorderStyleAsInvolved(string proprty, object oldValue, object newValue)
		{
			_StyleInfoObj.RaiseAttributeChanged(proprty, oldValue, newValue);
		}
		#endregion
		
		private void InspectBorderStyle(BorderStyleEnum aBS)
		{
			// Builds a border of the requested line style from the current one and stores it on
			// the node.
			m_style = BorderFactory.CreateFrom((C1.Util.Styles.Borders.BorderStyleEnum)aBS, m_style);
		}
		#endregion

		#region Public properties

		#region Border style
		/// <summary>
		/// Sets / gets the border style.
		/// </summary>
		[LocalizedCategory("Appearance"), LocalizedDescription("Gets or sets the border style"), RefreshProperties(RefreshProperties.Repaint)]
		public BorderStyleEnum BorderStyle
		{
			get{ return (BorderStyleEnum)m_style.LineStyle; }
			set
			{
				// None removes the Border attribute instead of storing a None line style, and no
				// notification is raised here.
				if (value == BorderStyleEnum.None)
				{
					ClearBorder();
					return;
				}

				object objOld = m_style.LineStyle;
				InspectBorderStyle(value);
				SetBorderStyleAsInvolved("BorderStyleEnum", objOld, value);
			}
		}
		#endregion

		#region Reset
		/// <summary>
		/// Resets style properties related to border.
		/// </summary>
		internal void ClearBorder()
		{
			_StyleInfoObj.RemoveAttribute("Border");
		}
        #endregion

		#region Border Color
		internal void SetBorderColor(Color c)
		{
			m_style.GradientEnd = c;
		}

		/// <summary>
		/// Sets / gets the border color.
		/// </summary>
		[LocalizedCategory("Appearance"), LocalizedDescription("Gets or sets the border color"), RefreshProperties(RefreshProperties.Repaint)]
		public Color Color
		{
			get{ return m_style.GradientEnd; }
			set
			{
				// An equal color returns early, so setting the same color neither copies the
				// border nor raises a notification.
				if (!m_style.GradientEnd.Equals(value))
				{
					object objOld = m_style.GradientEnd;
					CopyBorderStyleIfNecessary();
					m_style.GradientEnd = value;
					SetBorderStyleAsInvolved("BorderColor", objOld, value);
				}
			}
		}
		#endregion

		#region Border Size

		#region Edit limits
		internal int MaxThickness
		{
			get{ return maxThickness; }
			set{ maxThickness = value; }
		}
		
		internal int MaxRadius
		{
			get{ return maxRadius; }
			set{ maxRadius = value; }
		}
		#endregion

		#region Edit value
		/// <summary>
		/// Sets / gets the border thickness.
		/// </summary>
		[LocalizedCategory("Appearance"), LocalizedDescription("Gets or sets the border thickness"), RefreshProperties(RefreshProperties.Repaint)]
		public int Thickness
		{
			get{ return m_style.Scale; }
			set
			{
				// Out-of-range values are dropped silently; with the default limit of 100, setting
				// 150 or -1 leaves the thickness unchanged and raises nothing.
				if (value < 0 || value > MaxThickness)
					return;
				
				int nValueInt = m_style.Scale;
				// The old value is read first and the copy is made before writing, so the new
				// value lands on the style's own border.
				CopyBorderStyleIfNecessary();
				
				m_style.Scale = value;
				SetBorderStyleAsInvolved("BorderThickness", nValueInt, value);
		
			}
		}

		internal int TopLeftRadius
		{
			get { return m_style.TopLeftCorner; }
			set
			{
				if (value < 0 || value > MaxRadius)
					return;
				int nValueInt = m_style.TopLeftCorner;
				CopyBorderStyleIfNecessary();
		
				m_style.TopLeftCorner = value;
				SetBorderStyleAsInvolved("BorderRadius", nValueInt, value);
			}
		}

		internal int BottomLeftRadius
		{
			get { return m_style.BottomLeftCorner; }
			set
			{
				if (value < 0 || value > MaxRadius)
					return;
				int nValueInt = m_style.BottomLeftCorner;
				CopyBorderStyleIfNecessary();
		
				m_style.BottomLeftCorner = value;
				SetBorderStyleAsInvolved("BorderRadius", nValueInt, value);
			}
		}

		internal int TopRightRadius
		{
			get { return m_style.TopRightCorner; }
			set
			{
				if (value < 0 || value > MaxRadius)
					return;
				int nValueInt = m_style.TopRightCorner;
				CopyBorderStyleIfNecessary();
		
				m_style.TopRightCorner = value;
				SetBorderStyleAsInvolved("BorderRadius", nValueInt, value);
			}
		}

		internal int BottomRightRadius
		{
			get { return m_style.BottomRightCorner; }
			set 
			{
				if (value < 0 || value > MaxRadius)
					return;
				int nValueInt = m_style.BottomRightCorner;
				CopyBorderStyleIfNecessary();
		
						m_style.BottomRightCorner = value;
						SetBorderStyleAsInvolved("BorderRadius", nValueInt, value);
			}
		}

		internal int CornerRadius
		{
			get
			{
				// Reports one radius only when all four corners agree; corners of 5, 5, 5 and 3
				// give 0, the same result as square corners.
				if ((m_style.TopLeftCorner == m_style.TopRightCorner) && (m_style.TopRightCorner == m_style.BottomRightCorner) && (m_style.BottomRightCorner == m_style.BottomLeftCorner))
					return m_style.TopLeftCorner;
				else
					return 0;
			}
			set
			{
				if (value < 0 || value > MaxRadius)
					return;
				// Copies once, then sets each corner in turn and raises one BorderRadius
				// notification per corner, four in all.
				int nValueInt = m_style.TopLeftCorner;
				CopyBorderStyleIfNecessary();
				
				m_style.TopLeftCorner = value;
				SetBorderStyleAsInvolved("BorderRadius", nValueInt, value);
				nValueInt = m_style.TopRightCorner;
				m_style.TopRightCorner = value;
				SetBorderStyleAsInvolved("BorderRadius", nValueInt, value);
				nValueInt = m_style.BottomRightCorner;
				m_style.BottomRightCorner = value;
				SetBorderStyleAsInvolved("BorderRadius", nValueInt, value);
				nValueInt = m_style.BottomLeftCorner;
				m_style.BottomLeftCorner = value;
				SetBorderStyleAsInvolved("BorderRadius", nValueInt, value);
			}
		}
		#endregion
		#endregion
		#endregion
	}
}
