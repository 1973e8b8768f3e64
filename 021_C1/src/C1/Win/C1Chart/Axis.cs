using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing.Design;
using System.Xml;
using System.Xml.Serialization;
using C1.Win.C1ChartBase;

namespace C1.Win.C1Chart
{
	/// <summary>
	/// The Axis class encapsulates the attributes of an axis in a C1Chart control.
	/// </summary>
	[TypeConverter(typeof(HiddenPropsTypeConverter))]
	public class Axis 
	{
        /// <summary>
        /// Every property of this wrapper reads and writes through this object, so two Axis
        /// instances built on the same ChartAxis share all their settings.
        /// </summary>
        internal ChartAxis Data;

		/// <summary>
		/// Set only by the parameterless constructor. When true, Compass stores any value as given
		/// and skips the orientation checks and alignment updates.
		/// </summary>
		internal bool IsStandalone;		
		/// <summary>
		/// Builds an axis that owns a fresh ChartAxis of its own, so the Compass setter accepts any
		/// value.
		/// </summary>
		internal Axis() 
		{
            Data = new ChartAxis();
			this.IsStandalone = true;
		}
        /// <summary>
        /// Wraps an existing ChartAxis without copying it. IsStandalone stays false, so Compass
        /// enforces the orientation rules.
        /// </summary>
        internal Axis(ChartAxis a)
        {
            Data = a;
        }
        internal ChartAxis Core { get { return Data; } }

        /// <summary>
        /// Maps a null ChartAxis to a null Axis instead of a wrapper around null, which would fail
        /// on the first property access.
        /// </summary>
        internal static Axis FromData(ChartAxis a)
        {
            if (a == null)
                return null;
            return new Axis(a);
        }

		[EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
		public Rectangle GetAxisRect()
		{
            // A circular X axis reports the whole plot rectangle. Every other axis reports its own
            // bounds.
            if (Data.IsXAxis && Data.IsCircular)
                return Data.PlotRectangle;
			return ((baseChartRect)Data).Bounds;
		}

        /// <summary>
        /// Gets or sets the forecolor.  Inherits from the ChartArea.
        /// </summary>
        [LocalizedDescription("Gets or sets the forecolor.  Inherits from the ChartArea."), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), RefreshProperties(RefreshProperties.Repaint), XmlAttribute(), ChartProperty("Appearance")]
        public Color ForeColor
        {
            get
            {
                return Data.StyleReference.ForeColor;
            }
            set
            {
                Data.StyleReference.ForeColor = value;
            }
        }

        /// <summary>
        /// Returns whether the ForeColor property has changed from its default value.
        /// </summary>
        /// <returns>True if the property has been modified.</returns>
        public bool ShouldSerializeForeColor()
        {
            return Data.StyleReference.HasForeColor();
        }

        /// <summary>
        /// Restores the ForeColor property to its default value.
        /// </summary>
        public void ResetForeColor()
        {
            Data.StyleReference.ResetForeColor();
        }

        /// <summary>
        /// Gets or sets the font object.  Inherits from the ChartArea.
        /// </summary>
        [LocalizedDescription("Gets or sets the font object.  Inherits from the ChartArea."), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), RefreshProperties(RefreshProperties.Repaint), ChartProperty("Appearance")]
        public Font Font
        {
            get 
            {
                return Data.StyleReference.Font;
            }
            set
            {
                Data.StyleReference.Font = value;
            }
        }

        /// <summary>
        /// Returns whether the Font property has changed from its default value.
        /// </summary>
        /// <returns>True if the property has been modified.</returns>
        public bool ShouldSerializeFont()
        {
            return Data.StyleReference.HasFont();
        }

        /// <summary>
        /// Restores the Font property to its default value.
        /// </summary>
        public void ResetFont()
        {
            Data.StyleReference.ResetFont();
        }

		/// <summary>
		/// Gets or sets the text alignment within the axis display.  Inherits from the ChartArea.
		/// </summary>
        [LocalizedDescription("Gets or sets the text alignment within the axis display.  Inherits from the ChartArea."), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), RefreshProperties(RefreshProperties.Repaint), XmlAttribute()]
		public StringAlignment Alignment
		{
			get
			{
				return Data.TextAlignment;
			}
			set
			{
                Data.TextAlignment = value;
			}
		}
        /// <summary>
        /// Returns whether the Alignment property has changed from its default value.
        /// </summary>
        /// <returns>True if the property has been modified.</returns>
        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        public bool ShouldSerializeAlignment()
        {
            // Center is the default here, so it is left out of serialization; ResetAlignment
            // restores the same value.
            return Data.TextAlignment != StringAlignment.Center;
        }

        /// <summary>
        /// Restores the Alignment property to its default value.
        /// </summary>
        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        public void ResetAlignment()
        {
            Data.TextAlignment = StringAlignment.Center;
        }

		/// <summary>
		/// Gets or sets the rotational orientation of the textual caption of the axis
		/// </summary>
        [LocalizedDescription("Gets or sets the rotational orientation of the textual caption of the axis"), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), RefreshProperties(RefreshProperties.Repaint), XmlAttribute()]
		public RotationEnum Rotation
		{
			get
			{
                return (RotationEnum)Data.StyleReference.TextRotation;
			}
			set
			{
                Data.StyleReference.TextRotation = (C1.Util.Styles.RotationEnum)value;
			}
		}

		
		/// <summary>
		/// Gets or sets the textual caption of the axis
		/// </summary>
        [LocalizedDescription("Gets or sets the textual caption of the axis"), RefreshProperties(RefreshProperties.Repaint), DefaultValue(""), ChartProperty("Appearance")]
		public string Text
		{
			get
			{
				return Data.Text;
			}
			set
			{
                Data.Text = value;
			}
		}

		/// <summary>
		/// Gets or sets the maximum value of the axis
		/// </summary>
        [LocalizedDescription("Gets or sets the maximum value of the axis"), RefreshProperties(RefreshProperties.Repaint), XmlAttribute()]
		public double Max
		{
			get
			{
				return Data.Maximum;
			}
			set
			{
				Data.Maximum = value;
			}
		}

		/// <summary>
		/// Gets or sets the minimum value of the axis
		/// </summary>
        [LocalizedDescription("Gets or sets the minimum value of the axis"), RefreshProperties(RefreshProperties.Repaint), XmlAttribute()]
		public double Min
		{
			get
			{
				return Data.Minimum;
			}
			set
			{
				Data.Minimum = value;
			}
		}

		/// <summary>
		/// Gets the axis name (X, Y or Y2)
		/// </summary>
        [LocalizedDescription("Gets the axis name (X, Y or Y2)"), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public string Name
		{
			get
			{
				return Data.AxisName;
			}
		}

        public override string ToString()
        {
            return Data.AxisName;
        }

		/// <summary>
		/// Gets or sets the clockwise angle of rotation for the axis annotations
		/// </summary>
        [LocalizedDescription("Gets or sets the clockwise angle of rotation for the axis annotations"), RefreshProperties(RefreshProperties.Repaint), DefaultValue(0), XmlAttribute()]
		public int AnnotationRotation
		{
			get
			{
				return Data.AnnotationRotation;
			}
			set
			{
                Data.AnnotationRotation = value;
			}
		}
		/// <summary>
		/// Gets or sets the annotation format
		/// </summary>
        [LocalizedDescription("Gets or sets the annotation format"), RefreshProperties(RefreshProperties.Repaint), XmlAttribute()]
		public virtual FormatEnum AnnoFormat
		{
			get
			{
				return Data.AnnotationFormat;
			}
			set
			{
				Data.AnnotationFormat = value;
			}
		}
        /// <summary>
        /// Returns whether the AnnoFormat property has changed from its default value.
        /// </summary>
        /// <returns>True if the property has been modified.</returns>
        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        public bool ShouldSerializeAnnoFormat()
        {
            // NumericGeneral is the default, matching ResetAnnoFormat. Keep the two in step.
            return Data.AnnotationFormat != FormatEnum.NumericGeneral;
        }

        /// <summary>
        /// Restores the AnnoFormat property to its default value.
        /// </summary>
        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        public void ResetAnnoFormat()
        {
            Data.AnnotationFormat = FormatEnum.NumericGeneral;
        }

		/// <summary>
		/// Gets or sets the annotation format string used with manual formats
		/// </summary>
        [LocalizedDescription("Gets or sets the annotation format string used with manual formats"), RefreshProperties(RefreshProperties.Repaint), DefaultValue("")]
		public virtual string AnnoFormatString
		{
			get
			{
				return Data.AnnotationFormatString;
			}
			set
			{
                Data.AnnotationFormatString = value;
			}
		}

		/// <summary>
		/// Gets or sets whether the annotation text is displayed vertically.
		/// AnnoVerticalText allows some double byte characters to be rendered from top 
		/// to bottom instead of left to right. For single byte characters
		/// AnnoVerticalText appears as rotated text, 90 degrees in the clockwise direction.
		/// </summary>
        [LocalizedDescription("Gets or sets whether the annotation text is displayed vertically.  AnnoVerticalText allows some double byte characters to be rendered from top to bottom instead of left to right. For single byte characters AnnoVerticalText appears as rotated text, 90 degrees in the clockwise direction."), RefreshProperties(RefreshProperties.Repaint), DefaultValue(false)]
		public virtual bool AnnoVerticalText
		{
			get
			{
				return Data.AnnotationVerticalText;
			}
			set
			{
                Data.AnnotationVerticalText = value;
			}
		}

		/// <summary>
		/// Gets or sets whether the label text is displayed vertically.
		/// VerticalText allows some double byte characters to be rendered from top 
		/// to bottom instead of left to right. For single byte characters
		/// VerticalText appears as rotated text, 90 degrees in the clockwise direction.
		/// </summary>
        [LocalizedDescription("Gets or sets whether the label text is displayed vertically.  VerticalText allows some double byte characters to be rendered from top to bottom instead of left to right. For single byte characters VerticalText appears as rotated text, 90 degrees in the clockwise direction."), RefreshProperties(RefreshProperties.Repaint), DefaultValue(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public virtual bool VerticalText
		{
			get
			{
				return Data.LabelVerticalText;
			}
			set
			{
                Data.LabelVerticalText = value;
			}
		}

		/// <summary>
		/// Get or sets the thickness of the axis in pixels
		/// </summary>
        [LocalizedDescription("Get or sets the thickness of the axis in pixels"), RefreshProperties(RefreshProperties.Repaint), DefaultValue(2), XmlAttribute()]
		public int Thickness
		{
			get
			{
				return Data.Thickness;
			}
			set
			{
                Data.Thickness = value;
			}
		}

		/// <summary>
		/// Get or sets whether the axis is normal or reversed (ascending or descending)
		/// </summary>
        [LocalizedDescription("Get or sets whether the axis is normal or reversed (ascending or descending)"), RefreshProperties(RefreshProperties.Repaint), DefaultValue(false), XmlAttribute()]
		public bool Reversed
		{
			get
			{
				return Data.Reversed;
			}
			set
			{
                Data.Reversed = value;
			}
		}

		/// <summary>
		/// Gets or sets the units between major tick marks.  Setting this
		/// value turns off AutoMajor.
		/// </summary>
		[LocalizedDescription("Gets or sets the units between major tick marks. Setting this value turns off AutoMajor."), RefreshProperties(RefreshProperties.Repaint), XmlAttribute()]
		public double UnitMajor
		{
			get
			{
				return Data.MajorUnit;
			}
			set
			{                
                Data.MajorUnit = value;
			}
		}

		/// <summary>
		/// Gets or sets the units between minor tick marks.  Setting this
		/// value turns off AutoMinor.
		/// </summary>
        [LocalizedDescription("Gets or sets the units between minor tick marks. Setting this value turns off AutoMinor."), RefreshProperties(RefreshProperties.Repaint), XmlAttribute()]
		public double UnitMinor
		{
			get
			{
				return Data.MinorUnit;
			}
			set
			{
                Data.MinorUnit = value;
			}
		}

		/// <summary>
		/// Get or sets whether major tick mark values are calculated automatically
		/// </summary>
        [LocalizedDescription("Get or sets whether major tick mark values are calculated automatically"), RefreshProperties(RefreshProperties.Repaint), XmlAttribute()]
		public bool AutoMajor
		{
			get
			{
				return Data.AutoMajorUnit;
			}
			set
			{
                Data.AutoMajorUnit = value;
			}
		}

		/// <summary>
		/// Get or sets whether minor tick mark values are calculated automatically
		/// </summary>
        [LocalizedDescription("Get or sets whether minor tick mark values are calculated automatically"), RefreshProperties(RefreshProperties.Repaint), XmlAttribute()]
		public bool AutoMinor
		{
			get
			{
				return Data.AutoMinorUnit;
			}
			set
			{
                Data.AutoMinorUnit = value;
			}
		}

		/// <summary>
		/// Gets or sets whether the axis maximum value is calculated automatically
		/// </summary>
        [LocalizedDescription("Gets or sets whether the axis maximum value is calculated automatically"), RefreshProperties(RefreshProperties.Repaint), XmlAttribute()]
		public bool AutoMax
		{
			get
			{
				return Data.AutoMaximum;
			}
			set
			{
                Data.AutoMaximum = value;
			}
		}

		/// <summary>
		/// Gets or sets whether the axis minimum value is calculated automatically
		/// </summary>
        [LocalizedDescription("Gets or sets whether the axis minimum value is calculated automatically"), RefreshProperties(RefreshProperties.Repaint), XmlAttribute()]
		public bool AutoMin
		{
			get
			{
				return Data.AutoMinimum;
			}
			set
			{
                Data.AutoMinimum = value;
			}
		}

		/// <summary>
		/// Gets or sets the type of major tick mark
		/// </summary>
        [LocalizedDescription("Gets or sets the type of major tick mark"), RefreshProperties(RefreshProperties.Repaint), XmlAttribute()]
		public TickMarksEnum TickMajor
		{
			get
			{
				return Data.MajorTickMarks;
			}
			set
			{
                Data.MajorTickMarks = value;
			}
		}
        /// <summary>
        /// Returns whether the TickMajor property has changed from its default value.
        /// </summary>
        /// <returns>True if the property has been modified.</returns>
        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        public bool ShouldSerializeTickMajor()
        {
            // Outside is the default for major ticks, matching ResetTickMajor.
            return Data.MajorTickMarks != TickMarksEnum.Outside;
        }

        /// <summary>
        /// Restores the TickMajor property to its default value.
        /// </summary>
        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        public void ResetTickMajor()
        {
            Data.MajorTickMarks = TickMarksEnum.Outside;
        }

		/// <summary>
		/// Gets or sets the type of minor tick mark
		/// </summary>
        [LocalizedDescription("Gets or sets the type of minor tick mark"), RefreshProperties(RefreshProperties.Repaint), XmlAttribute()]
		public TickMarksEnum TickMinor
		{
			get
			{
				return Data.MinorTickMarks;
			}
			set
			{
                Data.MinorTickMarks = value;
			}
		}
        /// <summary>
        /// Returns whether the TickMinor property has changed from its default value.
        /// </summary>
        /// <returns>True if the property has been modified.</returns>
        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        public bool ShouldSerializeTickMinor()
        {
            // Outside is the default for minor ticks as well, matching ResetTickMinor.
            return Data.MinorTickMarks != TickMarksEnum.Outside;
        }

        /// <summary>
        /// Restores the TickMinor property to its default value.
        /// </summary>
        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        public void ResetTickMinor()
        {
            Data.MinorTickMarks = TickMarksEnum.Outside;
        }

		/// <summary>
		/// Gets or sets an integral factor for major tick mark length.
		/// </summary>
        [LocalizedDescription("Gets or sets an integral factor for major tick mark length."), RefreshProperties(RefreshProperties.Repaint), DefaultValue(1), XmlAttribute()]
		public int TickFactorMajor
		{
			get
			{
				return Data.MajorTickFactor;
			}
			set
			{
                Data.MajorTickFactor = value;
			}
		}

		/// <summary>
		/// Gets or sets an integral factor for minor tick mark length.
		/// </summary>
        [LocalizedDescription("Gets or sets an integral factor for minor tick mark length."), RefreshProperties(RefreshProperties.Repaint), DefaultValue(1), XmlAttribute()]
		public int TickFactorMinor
		{
			get
			{
				return Data.MinorTickFactor;
			}
			set
			{
                Data.MinorTickFactor = value;
			}
		}

		/// <summary>
		/// Gets or sets the approximate number of intervals delineated by 
		/// gauge marks between major tick marks.
		/// </summary>
        [LocalizedDescription("Gets or sets the approximate number of intervals delineated by gauge marks between major tick marks."), RefreshProperties(RefreshProperties.Repaint), DefaultValue(0), XmlAttribute()]
		public int TickGauge
		{
			get
			{
				return Data.GaugeMarkIntervals;
			}
			set
			{
                Data.GaugeMarkIntervals = value;
			}
		}

		/// <summary>
		/// Gets or sets whether axis annotations are kept from overlapping.
		/// </summary>
        [LocalizedDescription("Gets or sets whether axis annotations are permitted to overlap."), RefreshProperties(RefreshProperties.Repaint), DefaultValue(true), XmlAttribute()]
		public bool NoAnnoOverlap
		{
			get
			{
				// This returns the inverse of AllowOverlapping, so true means annotations may not
				// overlap.
				return !Data.AllowOverlapping;
			}
			set
			{
                Data.AllowOverlapping = !value;
			}
		}

		/// <summary>
		/// Gets or sets the placement of the annotation labels relative to the axis.
		/// </summary>
        [LocalizedDescription("Gets or sets the placement of the annotation labels relative to the axis."), RefreshProperties(RefreshProperties.Repaint), XmlAttribute()]
		public TickLabelsEnum TickLabels
		{
			get
			{
				return Data.TickLabelPlacement;
			}
			set
			{
                Data.TickLabelPlacement = value;
			}
		}
        /// <summary>
        /// Returns whether the TickLabels property has changed from its default value.
        /// </summary>
        /// <returns>True if the property has been modified.</returns>
        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        public bool ShouldSerializeTickLabels()
        {
            // NextToAxis is the default placement, matching ResetTickLabels.
            return Data.TickLabelPlacement != TickLabelsEnum.NextToAxis;
        }

        /// <summary>
        /// Restores the TickLabels property to its default value.
        /// </summary>
        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        public void ResetTickLabels()
        {
            Data.TickLabelPlacement = TickLabelsEnum.NextToAxis;
        }

		/// <summary>
		/// Gets or sets the major grid lines object
		/// </summary>
        [LocalizedDescription("Gets or sets the major grid lines object"), RefreshProperties(RefreshProperties.Repaint)]
		public ChartGridStyle GridMajor
		{
			get
			{
				return Data.MajorGridLines;
			}
			set
			{
				Data.MajorGridLines = value;
			}
		}
        /// <summary>
        /// Returns whether the GridMajor property has changed from its default value.
        /// </summary>
        /// <returns>True if the property has been modified.</returns>
        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        public bool ShouldSerializeGridMajor()
        {
            // Only a grid style that differs from its defaults is written out. No ResetGridMajor
            // exists, so the designer offers no reset for it.
            return !Data.MajorGridLines.IsDefaultStyle;
        }

		/// <summary>
		/// Gets or sets the minor grid lines object
		/// </summary>
        [LocalizedDescription("Gets or sets the minor grid lines object"), RefreshProperties(RefreshProperties.Repaint)]
		public ChartGridStyle GridMinor
		{
			get
			{
				return Data.MinorGridLines;
			}
			set
			{
				Data.MinorGridLines = value;
			}
		}
        /// <summary>
        /// Returns whether the GridMinor property has changed from its default value.
        /// </summary>
        /// <returns>True if the property has been modified.</returns>
        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        public bool ShouldSerializeGridMinor()
        {
            // Same rule as GridMajor: only a grid style that differs from its defaults is written
            // out.
            return !Data.MinorGridLines.IsDefaultStyle;
        }

		/// <summary>
		/// Gets or sets the method of annotation
		/// </summary>
        [LocalizedDescription("Gets or sets the method of annotation"), RefreshProperties(RefreshProperties.Repaint), XmlAttribute()]
		public AnnotationMethodEnum AnnoMethod
		{
			get
			{
				return Data.AnnotationMethod;
			}
			set
			{
                Data.AnnotationMethod = value;
			}
		}
        /// <summary>
        /// Returns whether the AnnoMethod property has changed from its default value.
        /// </summary>
        /// <returns>True if the property has been modified.</returns>
        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        public bool ShouldSerializeAnnoMethod()
        {
            return Data.AnnotationMethod != AnnotationMethodEnum.Values;
        }

        /// <summary>
        /// Restores the AnnoMethod property to its default value.
        /// </summary>
        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        public void ResetAnnoMethod()
        {
            Data.AnnotationMethod = AnnotationMethodEnum.Values;
        }

		/// <summary>
		/// Gets the ValueLabels collection for this axis
		/// </summary>
		[LocalizedDescription("Gets the ValueLabels collection for this axis"), RefreshProperties(RefreshProperties.Repaint), DesignerSerializationVisibility(DesignerSerializationVisibility.Content), SerializedType(typeof(ValueLabel))]
		public ValueLabelsCollection ValueLabels
		{
			get
			{
                return Data.ValueLabels;
			}
		}


        /// <summary>
        /// This is the serialized form of the visibility override. OnTop is hidden from the
        /// designer serializer, so the persisted value travels through this member.
        /// </summary>
        [DefaultValue(0), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible), XmlAttribute()]
		internal int _onTop
		{
			get
			{
                return Data.VisibilityOverrideValue;
			}
			set
			{
                Data.VisibilityOverrideValue = value;
			}
		}

		/// <summary>
		/// Gets or sets whether axis and gridlines appear on top of the chart image
		/// </summary>
		[LocalizedDescription("Gets or sets whether axis and gridlines appear on top of the chart image"), RefreshProperties(RefreshProperties.Repaint), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool OnTop
		{
			// OnTop maps to AnnotationsVisible, while _onTop persists VisibilityOverrideValue.
			// Both belong to the same ChartAxis.
			get
			{
				return Data.AnnotationsVisible;
			}
			set
			{
                Data.AnnotationsVisible = value;
			}
		}

		/// <summary>
		/// Gets or sets the general positioning of the axis.
		/// X may be set to North/South, Y and Y2 may be set to East/West
		/// </summary>
        [LocalizedDescription("Gets or sets the general positioning of the axis.  X may be set to North/South, Y and Y2 may be set to East/West"), RefreshProperties(RefreshProperties.Repaint), Editor(typeof(AxisCompassEditor), typeof(UITypeEditor)), XmlAttribute()]
		public CompassEnum Compass
		{
			get
			{
				return Data.AxisCompass;
			}
			set
			{
				if (IsStandalone)
                    Data.AxisCompass = value;
				else
				{
                    // Orientation is captured before the switch. A value that does not fit the
                    // axis leaves c at the current compass, so the assignment below does nothing.
                    bool isVertical = Data.IsVertical;
                    bool isCircular = Data.IsCircular;
					CompassEnum c = Data.AxisCompass;
					switch(value)
					{
						case CompassEnum.North:
							// North and South are taken only by horizontal or circular axes. A
							// vertical Cartesian axis ignores them.
							if(!isVertical || isCircular)
							{
                                // The style alignment follows the compass: North means Top and
                                // South means Bottom.
                                Data.StyleReference.TextVerticalAlignment = C1.Util.Styles.AlignVertEnum.Top;
								c = value;
							}
							break;
						case CompassEnum.South:
							if(!isVertical || isCircular)
							{
                                Data.StyleReference.TextVerticalAlignment = C1.Util.Styles.AlignVertEnum.Bottom;
								c = value;
							}
							break;
						case CompassEnum.East:
							// East and West are taken only by vertical or circular axes. East maps
							// to Far alignment and West to Near.
							if(isVertical || isCircular)
							{
                                Data.StyleReference.HorizontalAlignment = C1.Util.Styles.AlignHorzEnum.Far;
								c = value;
							}
							break;
						case CompassEnum.West:
							if(isVertical || isCircular)
							{
                                Data.StyleReference.HorizontalAlignment = C1.Util.Styles.AlignHorzEnum.Near;
								c = value;
							}
							break;
					}
                    // The compass is written only when it changes, so a rejected or repeated value
                    // does not reassign it.
                    if (Data.AxisCompass != c)
                        Data.AxisCompass = c;
				}
			}
		}

        /// <summary>
        /// Gets or sets the axis visibility
        /// </summary>
        [LocalizedDescription("Gets or sets the axis visibility"), RefreshProperties(RefreshProperties.Repaint), DefaultValue(true), XmlAttribute()]
        public bool Visible
        {
            get
            {
                return Data.Visible;
            }
            set
            {
                Data.Visible = value;
            }
        }

		/// <summary>
		/// Gets or sets whether the axis is logarithmic
		/// </summary>
		[LocalizedDescription("Gets or sets whether the axis is logarithmic"), RefreshProperties(RefreshProperties.Repaint), DefaultValue(false), XmlAttribute()]
		public bool IsLogarithmic
		{
			get
			{
				return Data.IsLogarithmic;
			}
			set
			{
                Data.IsLogarithmic = value;
			}
		}

		/// <summary>
		/// Gets or sets the axis origin.
		/// </summary>
		[LocalizedDescription("Gets or sets the axis origin."), RefreshProperties(RefreshProperties.Repaint), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public double Origin
		{
			get
			{
				// Origin is the value at which the paired axis crosses, so setting it on X moves
				// where the paired Y axis sits, and the reverse.
				return Data.PairedAxis.CrossValue;
			}
			set
			{
				Data.PairedAxis.CrossValue = value;
			}
		}

		/// <summary>
		/// Gets or sets whether the axis origin is calculated automatically.
		/// </summary>
		[LocalizedDescription("Gets or sets whether the axis origin is calculated automatically."), RefreshProperties(RefreshProperties.Repaint), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool AutoOrigin
		{
			get
			{
				// AutoOrigin likewise reads and writes the paired axis's crossing flag, not this
				// axis's own flag.
				return Data.PairedAxis.AutoCrossing;
			}
			set
			{
				Data.PairedAxis.AutoCrossing = value;
			}
		}

        /// <summary>
        /// Persisted form of this axis's own CrossValue. The public Origin reads the paired axis,
        /// so saving and reloading go through this member instead.
        /// </summary>
        [DefaultValue(0), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible), XmlAttribute()]
		internal double _Origin
		{
			get
			{
				return Data.CrossValue;
			}
			set
			{
                Data.CrossValue = value;
			}
		}
        /// <summary>
        /// Returns whether the _Origin property has changed from its default value.
        /// </summary>
        /// <returns>True if the property has been modified.</returns>
        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        public bool ShouldSerialize_Origin()
        {
            // A crossing value is written only when automatic crossing is off, because with auto
            // on the value is recalculated.
            return !_AutoOrigin;
        }

        /// <summary>
        /// Persisted form of this axis's own AutoCrossing flag. The default true matches the rule
        /// in ShouldSerialize_Origin.
        /// </summary>
        [DefaultValue(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible), XmlAttribute()]
		internal bool _AutoOrigin
		{
			get
			{
                return Data.AutoCrossing;
			}
			set
			{
                Data.AutoCrossing = value;
			}
		}

		/// <summary>
		/// Gets or sets the base of the logarithmic scale used.  Less than or equal to 1 specifies natural logs.
		/// </summary>
		[LocalizedDescription("Gets or sets the base of the logarithmic scale used.  Less than or equal to 1 specifies natural logs."), RefreshProperties(RefreshProperties.Repaint), DefaultValue(10d), XmlAttribute()]
		public double LogarithmicBase
		{
			get
			{
				return Data.LogBase;
			}
			set
			{
                Data.LogBase = value;
			}
		}

        /// <summary>
        /// Gets the rectangle containing the axis title.
        /// </summary>
        /// <returns>The rectangle containing the title.</returns>
        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
        public Rectangle GetTitleRectangle()
        {
            // The title rectangle is built from the core's stored location and size. It is not
            // computed again here.
            return new Rectangle(this.Core.m_location, this.Core.m_size);
        }

        /// <summary>
        /// Sets a new minimum and maximum scale for the Axis.
        /// </summary>
        /// <param name="newMin">Minimum scale value.</param>
        /// <param name="newMax">Maximum scale value.</param>
        public void SetMinMax(object newMin, object newMax)
        {
            // Min and max go through together as objects, so the core can read them in the axis's
            // own value type, such as dates.
            Data.SetRangeValues(newMin, newMax);
        }

		#region GetMax/GetMin
		/// <summary>
		/// Gets the minimum plot value.  The Axis uses its own type.
		/// </summary>
		/// <returns>The minimum value.</returns>
        public object GetMin()
        {
            return Data.GetMinimumValue();
        }

        /// <summary>
        /// Gets the minimum value of the axis.  Used to convert the axis to another type.
        /// </summary>
        /// <param name="t">The type of the value to return.</param>
        /// <returns>The minimum value.</returns>
        public object GetMin(Type t)
        {
            return Data.GetMinimumAs(t);
        }

        /// <summary>
        /// Gets the maximum plot value.  The Axis uses its own type.
        /// </summary>
        /// <returns>The maximum value.</returns>
        public object GetMax()
        {
            return Data.GetMaximumValue();
        }

        /// <summary>
        /// Gets the maximum value of the axis.  Used to convert the axis to another type.
        /// </summary>
        /// <param name="t">The type of the value to return.</param>
        /// <returns>The maximum value.</returns>
        public object GetMax(Type t)
        {
            return Data.GetMaximumAs(t);
        }
		#endregion

		[EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
		public void getAxisCompassEditorInfo(ref bool isCartesian, ref bool isVertical)
		{
            // Both flags are returned through ref parameters to AxisCompassEditor, so it can offer
            // only the compass values that fit the axis.
            isCartesian = Data.IsCartesian;
            isVertical = Data.IsVertical;
		}


		#region Axis Scrollbar

		/// <summary>
		/// Gets the axis scroll bar.
		/// </summary>
		[LocalizedDescription("Gets the axis scroll bar.")]
		public AxisScrollBar ScrollBar
		{
			get { return Data.ScrollBar; }
		}

        /// <summary>
        /// The public ScrollBar property is read-only, so this internal member gives the serializer
        /// a setter for restoring the scroll bar.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        internal AxisScrollBar ScrollBarInternal
        {
            get
            {
                return Data.ScrollBar;
            }
            set
            {
                Data.ScrollBar = value;
            }
        }

        /// <summary>
        /// Returns whether the scroll bar has changed from its default state.
        /// </summary>
        /// <returns>True if the property has been modified.</returns>
        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        public bool ShouldSerializeSB()
        {
            // A null scroll bar counts as the default, so nothing is written for it.
            return ScrollBarInternal != null && !ScrollBarInternal.IsDefault();
        }
		#endregion Axis Scrollbar


        /// <summary>
        /// Indicate the hint message that should be shown when hovering over an axis.
        /// </summary>
        [DefaultValue("")]
        public string TooltipText
        {
            get
            {
                return Data.TooltipText;
            }
            set
            {
                Data.TooltipText = value;
            }
        }
        /// <summary>
        /// Returns an array of hidden property names.
        /// Returns null when the axis does not belong to a web chart.
        /// </summary>
        /// <returns>The hidden property array.</returns>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public string[] GetHiddenProperties()
        {
            // Any axis of a web chart hides TooltipText. For other charts, null means nothing is
            // hidden.
            if (Data.ParentChart.m_webChart == null)
                return null;
            else
                return new string[] { "TooltipText" };
        }
    }
}
