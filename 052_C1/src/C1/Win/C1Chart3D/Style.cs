namespace C1.Win.C1Chart3D
{
	using System.Drawing;
	using System.Drawing.Design;
	using System.Drawing.Drawing2D;
	using System.ComponentModel;
	using System.Windows.Forms;
	using System.ComponentModel.Design.Serialization;
	using C1.Win.C1Chart3DBase;

	/// <summary>
	/// The Style object represents the appearance attributes of an object.
	/// Specifying a style in a control will cause all like styled children of that control that do 
	/// not explictly reference the parent style to have their attributes set.
	/// </summary>
	[TypeConverter(typeof(c1ChartTypeConverter))]
	public class Style	
	{
		private baseChartStyle	_owner;
		private Border			_border;


		internal Style(baseChartStyle owner)
		{
			_owner = owner;
			_border = new Border(_owner);		
		}

		/// <summary>
		/// Returns null for a null owner, so callers such as Title.Style can pass a missing style
		/// through without a check.
		/// </summary>
		internal static Style FromChartStyle(baseChartStyle owner)
		{
			if(owner == null)
				return null;

			return (new Style(owner));
		}
		internal baseChartStyle ChartStyle
		{
			get
			{
				return _owner;
			}
			// Setting this also repoints the border wrapper, so Style and Border stay on the same
			// owner.
			set
			{
				_owner = value;
				_border.ChartStyle = _owner;
			}
		}
		/// <summary>
		/// Determines the backcolor for this style.
		/// </summary>
		[LocalizedDescription("Gets or sets the backcolor")]
		[RefreshProperties(RefreshProperties.Repaint)]
		public Color BackColor
		{
			get{return _owner.BackColor;}
			set{_owner.BackColor = value;}
		}
		
		/// <summary>
		/// Indicates if property has non-default values assigned to property.
		/// </summary>
		/// <returns></returns>
		public bool ShouldSerializeBackColor()
		{
			return _owner.HasBackColor();
		}

		/// <summary>
		/// Not intended for general use.
		/// </summary>
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public void ResetBackColor()
		{
			_owner.ResetBackColor();
		}
		
		/// <summary>
		/// Determines the forecolor for this style.
		/// </summary>
		[LocalizedDescription("Gets or sets the forecolor")]
		[RefreshProperties(RefreshProperties.Repaint)]
		public Color ForeColor
		{
			get{return _owner.ForeColor;}
			set{_owner.ForeColor = value;}
		}
		
		/// <summary>
		/// Indicates if property has non-default values assigned to property.
		/// </summary>
		/// <returns></returns>
		public bool ShouldSerializeForeColor()
		{
			return _owner.HasForeColor();
		}

		/// <summary>
		/// Not intended for general use.
		/// </summary>
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public void ResetForeColor()
		{
			_owner.ResetForeColor();
		}

		/// <summary>
		/// Determines the font display for this style.
		/// </summary>
		[LocalizedDescription("Gets or sets the font object")]
		[RefreshProperties(RefreshProperties.Repaint)]
		public Font Font
		{
			get{return _owner.Font;}
			set{_owner.Font = value;}
		}
		
		/// <summary>
		/// Indicates if property has non-default values assigned to property.
		/// </summary>
		/// <returns></returns>
		public bool ShouldSerializeFont()
		{
			return _owner.HasFont();
		}

		/// <summary>
		/// Not intended for general use.
		/// </summary>
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public void ResetFont()
		{
			_owner.ResetFont();
		}

		/// <summary>
		/// Determines the opacity for the style backcolor.
		/// </summary>
		[LocalizedDescription("Gets or sets the whether the background is opaque")]
		[RefreshProperties(RefreshProperties.Repaint)]
		[DefaultValue(true)]
		public bool Opaque
		{
			get{return _owner.Opaque;}
			set{_owner.Opaque = value;}
		}

		/// <summary>
		/// Determines the horizontal alignment of the style object.
		/// </summary>
		[LocalizedDescription("Gets or sets the text horizontal alignment")]
		[RefreshProperties(RefreshProperties.Repaint)]
		[DefaultValue(AlignHorzEnum.Center)]
		public AlignHorzEnum HorizontalAlignment
		{
			get{return (AlignHorzEnum)_owner.TextHorizontalAlignment;}
			set{_owner.TextHorizontalAlignment = (C1.Util.Styles.AlignHorzEnum)value;}
		}

		/// <summary>
		/// Determines the vertical alignment of the style's text object.
		/// </summary>
		[LocalizedDescription("Gets or sets the text vertical alignment")]
		[RefreshProperties(RefreshProperties.Repaint)]
		[DefaultValue(AlignVertEnum.Center)]
		public AlignVertEnum VerticalAlignment
		{
			get{return (AlignVertEnum)_owner.TextVerticalAlignment;}
			set{_owner.TextVerticalAlignment = (C1.Util.Styles.AlignVertEnum)value;}
		}

		/// <summary>
		/// Determines the alignment of an image in respect to any associated text.  
		/// Image can be drawn left, right, above or below text.
		/// </summary>
		[LocalizedDescription("Gets or sets the image alignment")]
		[RefreshProperties(RefreshProperties.Repaint)]
		[DefaultValue(AlignImageEnum.Center)]
		public AlignImageEnum ImageAlignment
		{
			get{return (AlignImageEnum)_owner.ImageAlignment;}
			set{_owner.ImageAlignment = (C1.Util.Styles.AlignImageEnum)value;}
		}

		/// <summary>
		/// Determines the rotational orientation of the style's text.
		/// All rendered slanted lines are stair stepped and there is no anti-aliasing.
		/// </summary>
		[LocalizedDescription("Gets or sets the text rotational orientation")]
		[RefreshProperties(RefreshProperties.Repaint)]
		[DefaultValue(RotationEnum.Rotate0)]
		public RotationEnum Rotation
		{
			get{return (RotationEnum)_owner.TextRotation;}
			set{_owner.TextRotation = (C1.Util.Styles.RotationEnum)value;}
		}

		/// <summary>
		/// Hidden from designer serialization; border values are restored through the owner style
		/// rather than this wrapper.
		/// </summary>
		[LocalizedDescription("Gets the border object")]
		[RefreshProperties(RefreshProperties.Repaint)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Border Border
		{
			get{return _border;}
		}

		/// <summary>
		/// Resets the Border properties to default values.
		/// </summary>
		public void ResetBorder()
		{
			this.Border.BorderStyle = BorderStyleEnum.None;
			this.Border.Color = Color.Transparent;
			this.Border.Thickness = 1;		
		}

		// Control Specific Style Attributes

		/// <summary>
		/// Determines the second backcolor for the style.
		/// </summary>
		[LocalizedDescription("Gets or sets the second backcolor.")]
		[RefreshProperties(RefreshProperties.Repaint)]
		public Color BackColor2
		{
			get{return _owner.BackColor2;}
			set{_owner.BackColor2 = value;}
		}

		/// <summary>
		/// Indicates if property has non-default values assigned to property.
		/// </summary>
		/// <returns></returns>
		public bool ShouldSerializeBackColor2()
		{
			return !BackColor2.IsEmpty;
		}

		/// <summary>
		/// Not intended for general use.
		/// </summary>
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public void ResetBackColor2()
		{
			_owner.BackColor2 = Color.Empty;
		}


		/// <summary>
		/// The type of gradient style filling to be drawn if backcolor2 is not transparent.
		/// </summary>
		[LocalizedDescription("Gets or sets the type of gradient background filling.")]
		[RefreshProperties(RefreshProperties.Repaint)]
		[DefaultValue(GradientStyleEnum.None)]
		[Editor(typeof(GradientStyleEditor), typeof(UITypeEditor))]
		public GradientStyleEnum GradientStyle
		{
			get{return (GradientStyleEnum)_owner.GradientStyle;}
			set{_owner.GradientStyle = (C1.Util.Styles.GradientStyleEnum)value;}
		}

		/// <summary>
		/// Not intended for general use.
		/// </summary>
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public void ResetGradientStyle()
		{
			_owner.GradientStyle = C1.Util.Styles.GradientStyleEnum.None;
		}


		/// <summary>
		/// Gets or sets the type of hatch background filling.
		/// </summary>
		[LocalizedDescription("Gets or sets the type of hatch background filling.")]
		[RefreshProperties(RefreshProperties.Repaint)]
		[DefaultValue(HatchStyleEnum.None)]
		[Editor(typeof(HatchStyleEditor), typeof(UITypeEditor))]
		public HatchStyleEnum HatchStyle
		{
			get{return (HatchStyleEnum)_owner.HatchStyle;}
			set{_owner.HatchStyle = (C1.Util.Styles.HatchStyleEnum)value;}
		}

		/// <summary>
		/// Determines if text automatically wraps.  When set to false need to use \n in the text to cause line wrapping. 
		/// </summary>
		[LocalizedDescription("Gets or sets whether text automatically wraps")]
		[RefreshProperties(RefreshProperties.Repaint)]
		public bool Autowrap
		{
			get{return _owner.Autowrap;}
			set{_owner.Autowrap = value;}
		}

		/// <summary>
		/// Indicates if property has non-default values assigned to property.
		/// </summary>
		/// <returns>True if property has non-default values for this object.</returns>
		public bool ShouldSerializeAutowrap()
		{
			return _owner.HasAutowrap();
		}

		/// <summary>
		/// Resets the Autowrap property to the default value.
		/// </summary>
		public void ResetAutowrap()
		{
			_owner.ResetAutowrap();
		}

		/// <summary>
		/// Determines if text is printed vertically. VerticalText allows some double byte characters to be rendered from top to bottom 
		/// instead of left to right. For single byte characters VerticalText appears as rotated text, 90 degrees in the clockwise direction.
		/// </summary>
		[LocalizedDescription("Gets or sets whether text is displayed vertically.  VerticalText allows some double byte characters to be rendered from top to bottom instead of left to right. For single byte characters VerticalText appears as rotated text, 90 degrees in the clockwise direction.")]
		[RefreshProperties(RefreshProperties.Repaint)]
		public bool VerticalText
		{
			get{return _owner.VerticalText;}
			set{_owner.VerticalText = value;}
		}

		/// <summary>
		/// Indicates if property has non-default values assigned to property.
		/// </summary>
		/// <returns>True if property has non-default values for this object.</returns>
		public bool ShouldSerializeVerticalText()
		{
			return _owner.HasVerticalText();
		}

		/// <summary>
		/// Resets the VerticalText property to the default value.
		/// </summary>
		public void ResetVerticalText()
		{
			_owner.ResetVerticalText();
		}
	}
}
