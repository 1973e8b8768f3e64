/*
 * Converts a 3D chart's settings to and from plain objects that XML serialization can handle, and
 * puts deserialized settings back onto a chart. Chart3DPropBag works in two modes. Built around a
 * live C1Chart3D, its getters read straight from the chart, so a serializer sees current values.
 * Built empty, its fields are filled by a deserializer, and k then copies them onto the attached
 * chart in a fixed order. ChartRectData, LegendData and AreaData hold snapshots of the titles,
 * legend and chart area. NamedStyle does the same for one style, flattening its attributes into a
 * "Key=value;" string and parsing that string back.
 */
namespace C1.Win.C1Chart3D
{
    using System;
    using System.Collections;
    using System.ComponentModel;
    using System.Drawing;
    using System.Drawing.Drawing2D;
    using System.Windows.Forms;
    using System.Xml.Serialization;
    using System.Text;
    using System.Globalization;
    using System.Drawing.Printing;
    using System.ComponentModel.Design.Serialization;
    using System.ComponentModel.Design;

    /// <summary>
    /// Wraps one style for XML. Built with a style, its getters read from that style. Built empty
    /// by a deserializer, its setters store plain strings, and ApplyTo later rebuilds a style from
    /// StyleData.
    /// </summary>
    internal class NamedStyle
    {
        /// <summary>
        /// Null after deserialization. When set, it takes precedence over the three string fields
        /// in every getter.
        /// </summary>
        private C1.Util.Styles.Style style;

        private string name = string.Empty;
        private string styleData = string.Empty;
        private string parentName = string.Empty;

        #region 构造函数

        public NamedStyle()
        {
        }

        public NamedStyle(string name, C1.Util.Styles.Style style)
        {
            this.name = name;
            this.style = style;
        }
        #endregion
        [XmlAttribute]
        public string Name
        {
            get
            {
                if (this.style != null)
                {
                    return this.style.i();
                }
                return this.name;
            }
            set
            {
                this.name = value;
            }
        }

        [XmlAttribute]
        public string ParentName
        {
            get
            {
                if (this.style != null)
                {
                    // When the wrapped style has no parent, the stored parentName is returned
                    // instead, which is empty unless a setter assigned it.
                    C1.Util.Styles.Style parent = style.h();
                    if (parent != null)
                    {
                        return parent.i();
                    }
                }
                return this.parentName;
            }
            set
            {
                this.parentName = value;
            }
        }

        [XmlAttribute, DefaultValue("")]
        public string StyleData
        {
            get
            {
                if (this.style != null)
                {
                    // A wrapped style is serialized afresh on every read, so the string follows
                    // the style's current attributes.
                    return this.StyleToString(this.style);
                }
                return this.styleData;
            }
            set
            {
                this.styleData = value;
            }
        }


		/// <summary>
		/// Writes a border as "style,color,thickness" through the invariant-culture converters. A
		/// null border gives an empty string, which StyleToString uses to drop the entry. The color
		/// part may itself contain commas, which ParseBorder allows for.
		/// </summary>
		internal string BorderToString( object value )
		{
			C1.Util.Styles.Borders.Border border = (C1.Util.Styles.Borders.Border) value;
			StringBuilder sb = new StringBuilder();

			if(border != null)
			{
				sb.Append(this.ConvertToString(border.BorderStyle));
				sb.Append(',');
				sb.Append(this.ConvertToString(border.Color));
				sb.Append(',');
				sb.Append(border.Thickness);
			} 

			return sb.ToString();	

		}

		/// <summary>
		/// Flattens every attribute into "Key=value;" pairs, for example "Spacing=3;". Copying the
		/// attributes into a SortedList orders them by key, so the output order is stable. Radii of
		/// a rounded border are collected during the loop and appended once, after all other
		/// entries, as "Rounding=r0 r1 r2 r3;".
		/// </summary>
		internal string StyleToString( C1.Util.Styles.Style style )
		{
			string result = "";
			string corners = string.Empty;
			IDictionaryEnumerator map = new SortedList(style.m_Atts).GetEnumerator();
			
			while ( map.MoveNext() )
			{
				string key = this.ConvertToString( map.Key );
				object value = map.Value;

				// The key text must be a StyleAttributesEnum name, or Enum.Parse throws.
				if (((C1.Util.Styles.StyleAttributesEnum)Enum.Parse(typeof(C1.Util.Styles.StyleAttributesEnum), key)) == C1.Util.Styles.StyleAttributesEnum.Border)
				{
					if (value is C1.Util.Styles.Borders.Border)
					{
						C1.Util.Styles.Borders.Border border = (C1.Util.Styles.Borders.Border) value;
						if (border.IsRounded)
						{
							// The radii are separated by spaces, for example "2 2 0 0", to match
							// the whitespace split in ApplyRounding.
							corners = string.Format("{0} {1} {2} {3}", border.Rad0, border.Rad1, border.Rad2, border.Rad3);
						}
					}
					value = this.BorderToString(value);
					// Skipping an empty border keeps "Border=;" out of the string; ParseBorder
					// needs at least two comma-separated parts and could not read it.
					if (((string)value).Length == 0)
					{
						continue;
					}
				}
				else if ( value.GetType().Equals( typeof( System.Drawing.SolidBrush ) ) )
				{
					// A SolidBrush is written as its Color. ApplyTo wraps BackColor and ForeColor
					// back into SolidBrush objects when reading.
					value = ((System.Drawing.SolidBrush)value).Color;
				}
				string text = this.ConvertToString( value );
				result = result + key + "=" + text + ";";
			}


			if (corners.Length > 0)
			{
				result = result + "Rounding=" + corners + ";";
			}
			return result;
		}

		/// <summary>
		/// Reverses BorderToString. The first part is the style and the last part is the thickness,
		/// and everything between is rejoined with commas as the color text, because a color given
		/// by components contains commas. For the parts [style, "10", " 20", " 30", "2"], the color
		/// text is "10, 20, 30" and the thickness is 2. With exactly three parts, the middle one is
		/// the color.
		/// </summary>
		internal object ParseBorder( string text )
		{
			string[] parts = text.Split( new char[] { ',' } );
			// The style is parsed through this namespace's BorderStyleEnum and cast to the Borders
			// enum when the border is built, so the mapping depends on the two enums sharing
			// numeric values.
			BorderStyleEnum borderStyle = ( BorderStyleEnum ) this.ConvertFromString( parts[ 0 ], typeof( BorderStyleEnum ) );
			string colorText = parts[ 1 ];

			if ( parts.Length > 3 )
			{
				for ( int i = 2; i < ( parts.Length - 1 ); i++ )
				{
					colorText = colorText + "," + parts[ i ];
				}
			}
			System.Drawing.Color color = ( System.Drawing.Color ) this.ConvertFromString( colorText, typeof( System.Drawing.Color ) );
			int thickness = ( int ) this.ConvertFromString( parts[ parts.Length - 1 ], typeof( int ) );

			return C1.Util.Styles.Borders.AnyBorder.a( ( C1.Util.Styles.Borders.BorderStyleEnum ) borderStyle, color, thickness );
		}

		/// <summary>
		/// Split(null) splits on whitespace. The radii are set only when exactly four values are
		/// present; otherwise the border is left unchanged. A value that is not an integer makes
		/// int.Parse throw.
		/// </summary>
		internal void ApplyRounding( C1.Util.Styles.Borders.Border border, string rounding )
		{
			string[] parts = rounding.Split( null );
			if ( parts.Length == 4 )
			{
				border.Rad0 = int.Parse( parts[ 0 ] );
				border.Rad1 = int.Parse( parts[ 1 ] );
				border.Rad2 = int.Parse( parts[ 2 ] );
				border.Rad3 = int.Parse( parts[ 3 ] );
			}
		}

		/// <summary>
		/// Rebuilds style attributes from StyleData, the inverse of StyleToString. Each pass takes
		/// the text before the first '=' as the key and the text up to the first ';' as the value,
		/// then drops that entry. For "Spacing=3;Rounding=1 2 3 4;", '=' is at 7 and ';' at 9, so
		/// the value is Substring(8, 1) = "3" and "Rounding=1 2 3 4;" remains. Every entry must end
		/// with ';', or Substring throws.
		/// </summary>
		internal void ApplyTo( C1.Util.Styles.Style style )
		{
			// When a style is wrapped, StyleData returns that style's current string, so this can
			// also copy one style's attributes onto another.
			string data = this.StyleData;
			C1.Util.Styles.Borders.Border border = null;
			string rounding = string.Empty;
			while ( data.Length > 0 )
			{
				int length = data.IndexOf( '=' );
				string key = data.Substring( 0, length );
				int end = data.IndexOf( ';' );
				string text = data.Substring( length + 1, (( end ) - ( length )) - 1 );
				data = data.Substring((( end ) + 1));

				// Rounding is not a style attribute. It is held until the loop ends because it
				// changes the Border object, which must be rebuilt first.
				if (key == "Rounding")
				{
					rounding = text;
				}
				else
				{
					// Every other key must name a StyleAttributesEnum member.
					C1.Util.Styles.StyleAttributesEnum attribute = (C1.Util.Styles.StyleAttributesEnum) this.ConvertFromString( key, typeof( C1.Util.Styles.StyleAttributesEnum ) );
					object value = null;
					switch (attribute)
					{
						case C1.Util.Styles.StyleAttributesEnum.BackColor:
							value = new System.Drawing.SolidBrush( ( System.Drawing.Color ) this.ConvertFromString( text, typeof( System.Drawing.Color ) ) );
							break;
						case C1.Util.Styles.StyleAttributesEnum.ForeColor:
							value = new System.Drawing.SolidBrush( ( System.Drawing.Color ) this.ConvertFromString( text, typeof( System.Drawing.Color ) ) );
							break;
						case C1.Util.Styles.StyleAttributesEnum.Opaque:
							value = this.ConvertFromString( text, typeof( bool ) );
							break;
						case C1.Util.Styles.StyleAttributesEnum.Font:
							value = this.ConvertFromString( text, typeof( System.Drawing.Font ) );
							break;
						case C1.Util.Styles.StyleAttributesEnum.Trimming:
							value = this.ConvertFromString( text, typeof( StringTrimming ) );
							break;
						case C1.Util.Styles.StyleAttributesEnum.Wrap:
							value = this.ConvertFromString( text, typeof( bool ) );
							break;
						case C1.Util.Styles.StyleAttributesEnum.VerticalText:
							value = this.ConvertFromString( text, typeof( bool ) );
							break;
						case C1.Util.Styles.StyleAttributesEnum.Margins:
							value = this.ConvertFromString( text, typeof( System.Drawing.Printing.Margins ) );
							break;
						case C1.Util.Styles.StyleAttributesEnum.Padding:
							value = this.ConvertFromString( text, typeof( System.Drawing.Printing.Margins ) );
							break;
						case C1.Util.Styles.StyleAttributesEnum.Border:
							border = (C1.Util.Styles.Borders.Border) this.ParseBorder( text );
							value = border;
							break;
						case C1.Util.Styles.StyleAttributesEnum.AlignHorz:
							value = this.ConvertFromString( text, typeof( C1.Util.Styles.AlignHorzEnum ) );
							break;
						case C1.Util.Styles.StyleAttributesEnum.AlignVert:
							value = this.ConvertFromString( text, typeof( C1.Util.Styles.AlignVertEnum ) );
							break;
						case C1.Util.Styles.StyleAttributesEnum.AlignImage:
							value = this.ConvertFromString( text, typeof( C1.Util.Styles.AlignImageEnum ) );
							break;
						case C1.Util.Styles.StyleAttributesEnum.Spacing:
							value = this.ConvertFromString( text, typeof( int ) );
							break;
						case C1.Util.Styles.StyleAttributesEnum.BackColor2:
							// BackColor2 is stored as a plain Color, unlike BackColor and
							// ForeColor, which become brushes.
							value = this.ConvertFromString( text, typeof( Color ) );
							break;
						case C1.Util.Styles.StyleAttributesEnum.GradientStyle:
							value = this.ConvertFromString( text, typeof( C1.Util.Styles.GradientStyleEnum ) );
							break;
						case C1.Util.Styles.StyleAttributesEnum.HatchStyle:
							value = this.ConvertFromString( text, typeof( C1.Util.Styles.HatchStyleEnum ) );
							break;
						case C1.Util.Styles.StyleAttributesEnum.Rotation:
							value = this.ConvertFromString( text, typeof( C1.Util.Styles.RotationEnum ) );
							break;
					}
					// A value is null either for an attribute with no case above or for a type
					// with no string converter; such entries are skipped, not stored.
					if ( value != null )
					{
						style.a( attribute, value );
					}
				}
			}
			
			// Rounding is applied only when a Border entry was also present in the text.
			if (border != null && rounding.Length > 0)
			{
				this.ApplyRounding(border, rounding);
			}
		}

		/// <summary>
		/// Uses the type's TypeConverter with the invariant culture, so numbers and colors are
		/// written the same way on any machine. It falls back to ToString when the converter cannot
		/// produce a string.
		/// </summary>
		internal string ConvertToString( object value )
		{
			System.ComponentModel.TypeConverter converter = System.ComponentModel.TypeDescriptor.GetConverter( value );
			if ( ( converter != null ) && converter.CanConvertTo( null, typeof( string ) ) )
			{
				return converter.ConvertToString( null, System.Globalization.CultureInfo.InvariantCulture, value );
			}
			return value.ToString();
		}

		/// <summary>
		/// Returns null when no converter for the type can read a string. ApplyTo treats that null
		/// as a signal to skip the attribute.
		/// </summary>
		internal object ConvertFromString( string text, System.Type type )
		{
			System.ComponentModel.TypeConverter converter = System.ComponentModel.TypeDescriptor.GetConverter( type );
			if ( ( converter != null ) && converter.CanConvertFrom( null, typeof( string ) ) )
			{
				return converter.ConvertFromString( null, System.Globalization.CultureInfo.InvariantCulture, text );
			}

			return null;
		}
    }

    /// <summary>
    /// Snapshot of a title or legend rectangle for XML. CopyFrom reads the text, visibility,
    /// compass and default location and size from a live rect, and ApplyTo writes the same five
    /// values back.
    /// </summary>
    internal class ChartRectData
    {
        internal bool visible;
        protected C1.Win.C1Chart3DBase.CompassEnum compass;

        protected string text= "";
        protected Point location = new Point(-1, -1);
        /// <summary>
        /// (-1,-1) marks an unset default. The DefaultValue attributes on LocationDefault and
        /// SizeDefault keep that value out of the XML, and AreaData.IsDefault tests for it.
        /// </summary>
        protected Point locationDefault = new Point(-1, -1);
        //图表没有方法给标题设置大小，所以这个属性实际没有用
        protected Size size = new Size(-1, -1);
        protected Size sizeDefault = new Size(-1, -1);

        #region Data Persistence

        /// <summary>
        /// Takes the rect's current values; called on every read of the bag's HeaderData and
        /// FooterData while a chart is attached.
        /// </summary>
        public void CopyFrom(C1.Win.C1Chart3DBase.baseChartRect rect)
        {
            this.text = rect.Text;
            this.visible = rect.Visible;
            this.compass = rect.Compass;
            this.locationDefault = rect.LocationDefault;
            this.sizeDefault = rect.SizeDefault;
        }

        /// <summary>
        /// Writes the stored values onto the rect; k calls this on the deserialized header and
        /// footer snapshots.
        /// </summary>
        public void ApplyTo(C1.Win.C1Chart3DBase.baseChartRect rect)
        {
            rect.Text = this.text;
            rect.Visible = this.visible;
            rect.Compass = this.compass;
            rect.LocationDefault = this.locationDefault;
            rect.SizeDefault = this.sizeDefault;
        }
        #endregion

        #region 对外参数

        [XmlAttribute,  DefaultValue("")]
        public string Text
        {
            get
            {
                return this.text;
            }
            set
            {
                this.text = value;
            }
        }

        [XmlAttribute, DefaultValue(false)]
        public bool Visible
        {
            get
            {
                return this.visible;
            }
            set
            {
                this.visible = value;
            }
        }

        [XmlAttribute]
        public C1.Win.C1Chart3DBase.CompassEnum Compass
        {
            get
            {
                return this.compass;
            }
            set
            {
                this.compass = value;
            }
        }

        [XmlAttribute, DefaultValue(typeof(Point), "-1,-1")]
        public Point LocationDefault
        {
            get
            {
                return this.locationDefault;
            }
            set
            {
                this.locationDefault = value;
            }
        }

        [XmlAttribute, DefaultValue(typeof(Size), "-1,-1")]
        public Size SizeDefault
        {
            get
            {
                return this.sizeDefault;
            }
            set
            {
                this.sizeDefault = value;
            }
        }
        #endregion
    }

    /// <summary>
    /// Adds the legend-only settings to the rectangle snapshot. CopyFrom and ApplyTo run the base
    /// copy first, then the legend fields.
    /// </summary>
    internal class LegendData : ChartRectData
    {
        /// <summary>
        /// Starts as Continuous to match its DefaultValue, so an unchanged type is left out of the
        /// XML.
        /// </summary>
        private LegendTypeEnum type = LegendTypeEnum.Continuous;
        private LegendOrientationEnum orientation;
        private string formatString = string.Empty;
        private LegendSeparatorEnum separator;

        #region Data Persistence

        public void CopyFrom(Chart3DLegend legend)
        {
            base.CopyFrom(legend);
            this.type = legend.Type;
            this.orientation = legend.Orientation;
            this.visible = legend.Visible;
            this.formatString = legend.FormatString;
            this.separator = legend.Separator;
        }

        public void ApplyTo(Chart3DLegend legend)
        {
            base.ApplyTo(legend);
            legend.Type = this.type;
            legend.Orientation = this.orientation;
            legend.Visible = this.visible;
            legend.FormatString = this.formatString;
            legend.Separator = this.separator;

        }
        #endregion

        #region 对外参数

        [XmlAttribute, DefaultValue(LegendTypeEnum.Continuous)]
        public LegendTypeEnum Type
        {
            get
            {
                return this.type;
            }
            set
            {
                this.type = value;
            }
        }

        [XmlAttribute, DefaultValue(LegendOrientationEnum.Auto)]
        public LegendOrientationEnum Orientation
        {
            get
            {
                return this.orientation;
            }
            set
            {
                this.orientation = value;
            }
        }

        [XmlAttribute, DefaultValue("")]
        public string FormatString
        {
            get
            {
                return this.formatString;
            }
            set
            {
                this.formatString = value;
            }
        }

        [XmlAttribute, DefaultValue(LegendSeparatorEnum.Ellipsis)]
        public LegendSeparatorEnum Separator
        {
            get
            {
                return this.separator;
            }
            set
            {
                this.separator = value;
            }
        }
        #endregion
    }

    /// <summary>
    /// Chart-area snapshot. It does not call the base CopyFrom or ApplyTo, so the compass is
    /// neither read from nor written to the area, and the Compass property is hidden from designer
    /// serialization.
    /// </summary>
    internal class AreaData : ChartRectData
    {
        #region 图表属性

        public AreaData()
        {
            // Visible starts as true, matching the DefaultValue(true) on the Visible below, which
            // replaces the base property and its false default.
            this.visible = true;
        }

        [XmlAttribute, DefaultValue(true)]
        public bool Visible
        {
            get
            {
                return this.visible;
            }
            set
            {
                this.visible = value;
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public C1.Win.C1Chart3DBase.CompassEnum Compass
        {
            get
            {
                return this.compass;
            }
            set
            {
                this.compass = value;
            }
        }
        #endregion

        #region Data Persistence

        public void CopyFrom(Chart3DArea area)
        {
            this.text = area.Text;
            this.visible = area.Visible;
            this.locationDefault = area.LocationDefault;
            this.sizeDefault = area.SizeDefault;
        }

        public void ApplyTo(Chart3DArea area)
        {
            area.Text = this.text;
            area.Visible = this.visible;
            area.LocationDefault = this.locationDefault;
            area.SizeDefault = this.sizeDefault;
        }
        #endregion

        /// <summary>
        /// True only for a visible area with no text and both defaults at (-1,-1).
        /// IsAreaDataModified returns the opposite.
        /// </summary>
        internal bool IsDefault()
        {
            return (this.visible && ((this.text.Length == 0) && ((this.locationDefault.X == -1) && ((this.locationDefault.Y == -1) && ((this.sizeDefault.Width == -1) && (this.sizeDefault.Height == -1))))));
        }
    }

    /// <summary>
    /// Property bag for a whole chart. The constructor that takes a chart makes the getters read
    /// from that chart. The parameterless constructor creates empty containers for a deserializer
    /// to fill, and k later applies such a bag onto this.chart.
    /// </summary>
    [Browsable(false)]
    internal class Chart3DPropBag : C1.Win.C1Chart3DBase.br
    {
        private C1Chart3D chart;

        private string version = string.Empty;

        private Chart3DAxis axisX;
        private Chart3DAxis axisY;
        private Chart3DAxis axisZ;
        private Chart3DView view;
        private Chart3DContourStyles contourStyles;
        private Chart3DGroupsCollectionSerializer groupsSerializer;
        private Chart3DLabelsCollection labels;
        private Chart3DStylesCollection chartStyles;
        private Chart3DDataLabelsCollection rowLabels;
        private Chart3DDataLabelsCollection columnLabels;
        private y styleCollection;

        private bool useAntiAliasedText = false;
        private bool useAntiAliasedGraphics = false;
        private bool useGrayscale = false;

        /// <summary>
        /// The snapshot objects exist in both modes. With a chart attached, their getters refresh
        /// them from the chart on every read.
        /// </summary>
        private LegendData legendData = new LegendData();
        private ChartRectData headerData = new ChartRectData();
        private ChartRectData footerData = new ChartRectData();
        private AreaData areaData = new AreaData();

        #region 构造函数

        public Chart3DPropBag(C1Chart3D chart)
        {
            this.chart = chart;
            this.styleCollection = new y(chart);
        }

        public Chart3DPropBag()
        {
            this.axisX = new Chart3DAxis();
            this.axisY = new Chart3DAxis();
            this.axisZ = new Chart3DAxis();
            this.view = new Chart3DView();
            this.contourStyles = new Chart3DContourStyles();
            this.groupsSerializer = new Chart3DGroupsCollectionSerializer();
            this.labels = new Chart3DLabelsCollection();
            this.chartStyles = new Chart3DStylesCollection();
            this.rowLabels = new Chart3DDataLabelsCollection();
            this.columnLabels = new Chart3DDataLabelsCollection();

            this.styleCollection = new y();
        }
        #endregion

        #region 重写方法

        public override void j(C1.Win.C1ChartBase.h A_0)
        {
            A_0.a("C1.Win.C1Chart");
        }
        #endregion

        #region 图表参数

        [XmlAttribute, DefaultValue("")]
        public string Version
        {
            get
            {
                if (this.chart != null)
                {
                    return ((C1.Win.C1Chart3DBase.baseChart)this.chart).c();
                }
                return this.version;
            }
            set
            {
                this.version = value;
            }
        }

        /// <summary>
        /// An attached bag hands out the chart's own axis object, so changes made through it reach
        /// the chart directly. A detached bag returns the deserialized axis.
        /// </summary>
        public Chart3DAxis AxisX
        {
            get
            {
                if (this.chart != null)
                {
                    return this.chart.ChartArea.AxisX;
                }
                return this.axisX;
            }
            set
            {
                this.axisX = value;
            }
        }

        /// <summary>
        /// Reports true when AxisX.a() returns false. The same pattern is used for the Y and Z axes
        /// and for the contour styles.
        /// </summary>
        public bool IsAxisXModified()
        {
            return !this.AxisX.a();
        }

        public Chart3DAxis AxisY
        {
            get
            {
                if (this.chart != null)
                {
                    return this.chart.ChartArea.AxisY;
                }
                return this.axisY;
            }
            set
            {
                this.axisY = value;
            }
        }

        public bool IsAxisYModified()
        {
            return !this.AxisY.a();
        }

        public Chart3DAxis AxisZ
        {
            get
            {
                if (this.chart != null)
                {
                    return this.chart.ChartArea.AxisZ;
                }
                return this.axisZ;
            }
            set
            {
                this.axisZ = value;
            }
        }

        public bool IsAxisZModified()
        {
            return !this.AxisZ.a();
        }

        public Chart3DView View
        {
            get
            {
                if (this.chart != null)
                {
                    return this.chart.ChartArea.View;
                }
                return this.view;
            }
            set
            {
                this.view = value;
            }
        }

        /// <summary>
        /// Exposes the view rectangle as four invariant-culture floats separated by spaces;
        /// RectangleF(10, 20, 300.5, 200) becomes "10 20 300.5 200". The getter writes it only when
        /// View.l() is true and otherwise returns an empty string, which the setter ignores.
        /// </summary>
        [DefaultValue("")]
        public string ViewRect
        {
            get
            {
                if (this.View.l())
                {
                    RectangleF rect = this.View.a1;
                    return string.Join(" ", new string[] { rect.X.ToString(CultureInfo.InvariantCulture), rect.Y.ToString(CultureInfo.InvariantCulture), rect.Width.ToString(CultureInfo.InvariantCulture), rect.Height.ToString(CultureInfo.InvariantCulture) });
                }
                return string.Empty;
            }
            set
            {
                if ((value != null) && (value.Length > 0))
                {
                    string[] parts = value.Split(new char[] { ' ' });
                    // Any other part count leaves the view unchanged. A part that is not a number
                    // makes float.Parse throw.
                    if (parts.Length == 4)
                    {
                        float left = float.Parse(parts[0], CultureInfo.InvariantCulture);
                        float top = float.Parse(parts[1], CultureInfo.InvariantCulture);
                        float width = float.Parse(parts[2], CultureInfo.InvariantCulture);
                        float height = float.Parse(parts[3], CultureInfo.InvariantCulture);
                        this.View.a1 = new RectangleF(left, top, width, height);
                    }
                }
            }
        }

        /// <summary>
        /// With a chart attached, the getter keeps a serializer copy of the live groups. It shares
        /// the live collection's Parent and calls a() when its first entry differs from the live
        /// first group. It then refills from the live groups, in order, whenever it is empty.
        /// Without a chart it returns whatever was assigned.
        /// </summary>
        [C1.Win.C1ChartBase.g(typeof(Chart3DGroup)), DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public Chart3DGroupsCollectionSerializer ChartGroupsCollection
        {
            get
            {
                if (this.chart != null)
                {
                    Chart3DGroupsCollection groups = this.chart.ChartGroups.ChartGroupsCollection;
                    if (this.groupsSerializer == null)
                    {
                        this.groupsSerializer = new Chart3DGroupsCollectionSerializer();
                    }
                    if (!object.ReferenceEquals(this.groupsSerializer.Parent, groups.Parent))
                    {
                        this.groupsSerializer.Parent = groups.Parent;
                    }
                    if (((this.groupsSerializer.Count > 0) && (groups.Count > 0)) && !this.groupsSerializer[0].Equals(groups[0]))
                    {
                        this.groupsSerializer.a();
                    }
                    if (this.groupsSerializer.Count == 0)
                    {
                        foreach (Chart3DGroup group in groups)
                        {
                            this.groupsSerializer.a(group);
                        }
                    }
                }
                return this.groupsSerializer;
            }
            set
            {
                this.groupsSerializer = value;
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content), C1.Win.C1ChartBase.g(typeof(Chart3DStyle))]
        public Chart3DStylesCollection ChartStyles
        {
            get
            {
                if (this.chart != null)
                {
                    return this.chart.ChartGroups.ChartStyles;
                }
                return this.chartStyles;
            }
            set
            {
                this.chartStyles = value;
            }
        }

        public Chart3DContourStyles ContourStyles
        {
            get
            {
                if (this.chart != null)
                {
                    return this.chart.ChartGroups.ContourStyles;
                }
                return this.contourStyles;
            }
            set
            {
                this.contourStyles = value;
            }
        }

        public bool IsContourStylesModified()
        {
            return !this.ContourStyles.a();
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content), C1.Win.C1ChartBase.g(typeof(Chart3DLabel))]
        public Chart3DLabelsCollection LabelsCollection
        {
            get
            {
                if (this.chart != null)
                {
                    return this.chart.ChartLabels.LabelsCollection;
                }
                return this.labels;
            }
            set
            {
                this.labels = value;
            }
        }

        [C1.Win.C1ChartBase.g(typeof(Chart3DDataLabel)), DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public Chart3DDataLabelsCollection RowLabels
        {
            get
            {
                if (this.chart != null)
                {
                    return this.chart.ChartGroups.RowLabels;
                }
                return this.rowLabels;
            }
            set
            {
                this.rowLabels = value;
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content), C1.Win.C1ChartBase.g(typeof(Chart3DDataLabel))]
        public Chart3DDataLabelsCollection ColumnLabels
        {
            get
            {
                if (this.chart != null)
                {
                    return this.chart.ChartGroups.ColumnLabels;
                }
                return this.columnLabels;
            }
            set
            {
                this.columnLabels = value;
            }
        }

        /// <summary>
        /// Calls b() on the collection before every read. There is no setter, so deserialized
        /// entries go into the collection this getter returns.
        /// </summary>
        [C1.Win.C1ChartBase.g(typeof(NamedStyle)), DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public y StyleCollection
        {
            get
            {
                this.styleCollection.b();
                return this.styleCollection;
            }
        }

        /// <summary>
        /// While attached, each read copies the current legend into the cached object before
        /// returning it. Without a chart, the deserialized copy is returned unchanged.
        /// </summary>
        public LegendData LegendData
        {
            get
            {
                if (this.chart != null)
                {
                    this.legendData.CopyFrom(this.chart.Legend);
                }
                return this.legendData;
            }
            set
            {
                this.legendData = value;
            }
        }

        /// <summary>
        /// Same refresh-on-read pattern as LegendData, taken from the footer's baseTitle.
        /// </summary>
        public ChartRectData FooterData
        {
            get
            {
                if (this.chart != null)
                {
                    this.footerData.CopyFrom(this.chart.Footer.baseTitle);
                }
                return this.footerData;
            }
            set
            {
                this.footerData = value;
            }
        }

        public ChartRectData HeaderData
        {
            get
            {
                if (this.chart != null)
                {
                    this.headerData.CopyFrom(this.chart.Header.baseTitle);
                }
                return this.headerData;
            }
            set
            {
                this.headerData = value;
            }
        }

        public AreaData AreaData
        {
            get
            {
                if (this.chart != null)
                {
                    this.areaData.CopyFrom(this.chart.ChartArea);
                }
                return this.areaData;
            }
            set
            {
                this.areaData = value;
            }
        }

        public bool IsAreaDataModified()
        {
            return !AreaData.IsDefault();
        }

        /// <summary>
        /// Read from the chart when attached. The private field only holds the deserialized value,
        /// which k copies onto the chart; the same applies to UseAntiAliasedText and UseGrayscale.
        /// </summary>
        [XmlAttribute, DefaultValue(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public bool UseAntiAliasedGraphics
        {
            get
            {
                if (this.chart != null)
                {
                    return this.chart.UseAntiAliasedGraphics;
                }
                return this.useAntiAliasedGraphics;
            }
            set
            {
                this.useAntiAliasedGraphics = value;
            }
        }

        [XmlAttribute, DefaultValue(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public bool UseAntiAliasedText
        {
            get
            {
                if (this.chart != null)
                {
                    return this.chart.UseAntiAliasedText;
                }
                return this.useAntiAliasedText;
            }
            set
            {
                this.useAntiAliasedText = value;
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible), DefaultValue(false), XmlAttribute]
        public bool UseGrayscale
        {
            get
            {
                if (this.chart != null)
                {
                    return this.chart.UseGrayscale;
                }
                return this.useGrayscale;
            }
            set
            {
                this.useGrayscale = value;
            }
        }
        #endregion

        #region 图表设置

        /// <summary>
        /// Applies a deserialized bag onto this.chart. The bag was built without a chart, so its
        /// fields hold the values that were read; any br that is not a Chart3DPropBag is ignored.
        /// chart.k() runs first and chart.j() last, and every change is made between those two
        /// calls.
        /// </summary>
        protected override void k(C1.Win.C1Chart3DBase.br A_0)
        {
            Chart3DPropBag bag = null;


            if ((A_0 as Chart3DPropBag) != null)
            {
                bag = (Chart3DPropBag)(object)A_0;
            }
            if (bag == null)
            {
                return;
            }
            this.chart.k();
            this.chart.UseAntiAliasedText = bag.useAntiAliasedText;
            this.chart.UseAntiAliasedGraphics = bag.useAntiAliasedGraphics;
            this.chart.UseGrayscale = bag.useGrayscale;
            // Style and contour collections are adopted by reference, and the style collection is
            // re-parented to this chart's groups.
            this.chart.ChartGroups.f = bag.chartStyles;
            this.chart.ChartGroups.f.Parent = this.chart.ChartGroups;
            this.chart.ChartGroups.c = bag.contourStyles;
            if (this.chart.ChartGroups.ContourStyles.Styles.Count == 0)
            {
                this.chart.ChartGroups.ContourStyles.Styles.d();
            }

            // The live groups collection has a() called and its Parent reset before the
            // deserialized groups are added through ka, in serializer order.
            this.chart.ChartGroups.ChartGroupsCollection.a();
            this.chart.ChartGroups.ChartGroupsCollection.Parent = this.chart.ChartGroups;

            //从这里插入数据
            foreach (Chart3DGroup group in bag.groupsSerializer)
            {
                this.chart.ChartGroups.ka.Add(group);
            }
            // The empty check runs before the first group is indexed below.
            if (this.chart.ChartGroups.ChartGroupsCollection.Count == 0)
            {
                this.chart.ChartGroups.a();
            }
            this.chart.ChartGroups[0].b();
            // InteractionData is saved before the view is applied and restored afterwards, so
            // ChartArea.a(bag.view) does not change the value in effect.
            string interactionData = this.chart.InteractionData;
            this.chart.ChartArea.a(bag.view);
            this.chart.InteractionData = interactionData;

            // Each deserialized axis is given its AxisType here before the three are passed
            // together to Axes.a.
            bag.axisX.AxisType = AxisTypeEnum.AxisX;
            bag.axisY.AxisType = AxisTypeEnum.AxisY;
            bag.axisZ.AxisType = AxisTypeEnum.AxisZ;
            this.chart.ChartArea.Axes.a(bag.axisX, bag.axisY, bag.axisZ);

            // The data label collections are taken from the bag and given this chart's groups as
            // Owner.
            this.chart.ChartGroups.e = bag.columnLabels;
            this.chart.ChartGroups.e.Owner = this.chart.ChartGroups;
            this.chart.ChartGroups.d = bag.rowLabels;
            this.chart.ChartGroups.d.Owner = this.chart.ChartGroups;

            this.chart.ChartLabels.lm = bag.labels;

            // StyleContext is taken from the bag's style collection before the labels are
            // processed by ChartLabels.a.
            this.chart.StyleContext = bag.styleCollection.a();
            this.chart.ChartLabels.a(this.chart);
            this.chart.ChartGroups[0].Contour.NotifyChanges();
            // FooterData, HeaderData, LegendData and AreaData on the bag return the deserialized
            // objects unchanged, because the bag has no chart to refresh them from.
            bag.FooterData.ApplyTo(this.chart.Footer.baseTitle);
            bag.HeaderData.ApplyTo(this.chart.Header.baseTitle);
            bag.LegendData.ApplyTo(this.chart.Legend);
            bag.AreaData.ApplyTo(this.chart.ChartArea);

            #region 初始化图例
            // After ApplyTo, legend visibility is set again from the deserialized value.
            // FormatString is set again only when it is non-empty.
            if (bag.LegendData.Visible)
            {
                this.chart.Legend.Visible = true;
            }
            else
            {
                this.chart.Legend.Visible = false;
            }
            #endregion
            if (!string.IsNullOrEmpty(bag.LegendData.FormatString))
            {
                this.chart.Legend.FormatString = bag.LegendData.FormatString;
            }
            // The control's BackColor, ForeColor and Font are brought in line with chart.Style,
            // each assigned only when it differs. The font is compared by reference.
            if (!this.chart.BackColor.Equals(this.chart.Style.BackColor))
            {
                this.chart.BackColor = this.chart.Style.BackColor;
            }
            if (!this.chart.ForeColor.Equals(this.chart.Style.ForeColor))
            {
                this.chart.ForeColor = this.chart.Style.ForeColor;
            }
            if (!object.ReferenceEquals(this.chart.Font, this.chart.Style.Font))
            {
                this.chart.Font = this.chart.Style.Font;
            }

            this.chart.j();
        }

        /// <summary>
        /// When attached, resets chart.q to 0. A bag without a chart does nothing.
        /// </summary>
        protected override void l()
        {
            if (this.chart != null)
            {
                this.chart.q = 0;
            }
        }
        #endregion
    }
}
