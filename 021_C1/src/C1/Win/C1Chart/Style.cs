namespace C1.Win.C1Chart
{
	using System.Drawing;
	using System.ComponentModel;
	using C1.Win.C1ChartBase;

	/// <summary>
	/// The Style object represents the appearance attributes of a chart element: the public face of
	/// the element's baseChartStyle.
	/// </summary>
	[TypeConverter(typeof(c1ChartTypeConverter))]
	public class Style
	{
		private baseChartStyle _owner;
		private Border _border;

		internal Style(baseChartStyle owner)
		{
			_owner = owner;
			_border = new Border(owner);
		}

		/// <summary>
		/// Wraps a base style; a null base style gives null.
		/// </summary>
		internal static Style FromBaseStyle(baseChartStyle owner)
		{
			return owner == null ? null : new Style(owner);
		}

		internal baseChartStyle BaseStyle
		{
			get { return _owner; }
		}

		/// <summary>Gets or sets the background color.</summary>
		[LocalizedDescription("Gets or sets the backcolor")]
		[RefreshProperties(RefreshProperties.Repaint)]
		public Color BackColor
		{
			get { return _owner.BackColor; }
			set { _owner.BackColor = value; }
		}

		/// <summary>Tells whether the background color is set on this style.</summary>
		public bool ShouldSerializeBackColor()
		{
			return _owner.HasBackColor();
		}

		/// <summary>Lets the background color be inherited again.</summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public void ResetBackColor()
		{
			_owner.ResetBackColor();
		}

		/// <summary>Gets or sets the second background color, used by gradients.</summary>
		[LocalizedDescription("Gets or sets the second backcolor.")]
		[RefreshProperties(RefreshProperties.Repaint)]
		public Color BackColor2
		{
			get { return _owner.BackColor2; }
			set { _owner.BackColor2 = value; }
		}

		/// <summary>Tells whether a second background color is set.</summary>
		public bool ShouldSerializeBackColor2()
		{
			return !BackColor2.IsEmpty;
		}

		/// <summary>Clears the second background color.</summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public void ResetBackColor2()
		{
			_owner.BackColor2 = Color.Empty;
		}

		/// <summary>Gets or sets the foreground color.</summary>
		[LocalizedDescription("Gets or sets the forecolor")]
		[RefreshProperties(RefreshProperties.Repaint)]
		public Color ForeColor
		{
			get { return _owner.ForeColor; }
			set { _owner.ForeColor = value; }
		}

		/// <summary>Tells whether the foreground color is set on this style.</summary>
		public bool ShouldSerializeForeColor()
		{
			return _owner.HasForeColor();
		}

		/// <summary>Lets the foreground color be inherited again.</summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public void ResetForeColor()
		{
			_owner.ResetForeColor();
		}

		/// <summary>Gets or sets the font.</summary>
		[LocalizedDescription("Gets or sets the font object")]
		[RefreshProperties(RefreshProperties.Repaint)]
		public Font Font
		{
			get { return _owner.Font; }
			set { _owner.Font = value; }
		}

		/// <summary>Tells whether the font is set on this style.</summary>
		public bool ShouldSerializeFont()
		{
			return _owner.HasFont();
		}

		/// <summary>Lets the font be inherited again.</summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public void ResetFont()
		{
			_owner.ResetFont();
		}

		/// <summary>Gets or sets whether the background is painted.</summary>
		[LocalizedDescription("Gets or sets the whether the background is opaque")]
		[RefreshProperties(RefreshProperties.Repaint)]
		public bool Opaque
		{
			get { return _owner.Opaque; }
			set { _owner.Opaque = value; }
		}

		/// <summary>Tells whether opacity is set on this style.</summary>
		public bool ShouldSerializeOpaque()
		{
			return _owner.HasOpaque();
		}

		/// <summary>Lets opacity be inherited again.</summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public void ResetOpaque()
		{
			_owner.ResetOpaque();
		}

		/// <summary>Gets or sets the horizontal alignment of the text.</summary>
		[LocalizedDescription("Gets or sets the text horizontal alignment")]
		[RefreshProperties(RefreshProperties.Repaint)]
		public AlignHorzEnum HorizontalAlignment
		{
			get { return (AlignHorzEnum)_owner.HorizontalAlignment; }
			set { _owner.HorizontalAlignment = (C1.Util.Styles.AlignHorzEnum)value; }
		}

		/// <summary>Tells whether the horizontal alignment is set on this style.</summary>
		public bool ShouldSerializeHorizontalAlignment()
		{
			return _owner.HasTextHorizontalAlignment();
		}

		/// <summary>Lets the horizontal alignment be inherited again.</summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public void ResetHorizontalAlignment()
		{
			_owner.ResetTextHorizontalAlignment();
		}

		/// <summary>Gets or sets the vertical alignment of the text.</summary>
		[LocalizedDescription("Gets or sets the text vertical alignment")]
		[RefreshProperties(RefreshProperties.Repaint)]
		public AlignVertEnum VerticalAlignment
		{
			get { return (AlignVertEnum)_owner.TextVerticalAlignment; }
			set { _owner.TextVerticalAlignment = (C1.Util.Styles.AlignVertEnum)value; }
		}

		/// <summary>Tells whether the vertical alignment is set on this style.</summary>
		public bool ShouldSerializeVerticalAlignment()
		{
			return _owner.HasTextVerticalAlignment();
		}

		/// <summary>Lets the vertical alignment be inherited again.</summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public void ResetVerticalAlignment()
		{
			_owner.ResetTextVerticalAlignment();
		}

		/// <summary>Gets or sets the placement of the background image.</summary>
		[LocalizedDescription("Gets or sets the image alignment")]
		[RefreshProperties(RefreshProperties.Repaint)]
		public AlignImageEnum ImageAlignment
		{
			get { return (AlignImageEnum)_owner.AlignImage; }
			set { _owner.AlignImage = (C1.Util.Styles.AlignImageEnum)value; }
		}

		/// <summary>Tells whether the image alignment is set on this style.</summary>
		public bool ShouldSerializeImageAlignment()
		{
			return _owner.HasImageAlignment();
		}

		/// <summary>Lets the image alignment be inherited again.</summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public void ResetImageAlignment()
		{
			_owner.ResetImageAlignment();
		}

		/// <summary>Gets or sets the background image.</summary>
		[RefreshProperties(RefreshProperties.Repaint)]
		public Image Image
		{
			get { return _owner.Image; }
			set { _owner.Image = value; }
		}

		/// <summary>Gets or sets the rotation of the text.</summary>
		[LocalizedDescription("Gets or sets the text rotational orientation")]
		[RefreshProperties(RefreshProperties.Repaint)]
		public RotationEnum Rotation
		{
			get { return (RotationEnum)_owner.TextRotation; }
			set { _owner.TextRotation = (C1.Util.Styles.RotationEnum)value; }
		}

		/// <summary>Tells whether the rotation is set on this style.</summary>
		public bool ShouldSerializeRotation()
		{
			return _owner.HasTextRotation();
		}

		/// <summary>Lets the rotation be inherited again.</summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public void ResetRotation()
		{
			_owner.ResetTextRotation();
		}

		/// <summary>Gets the border of the style.</summary>
		[LocalizedDescription("Gets the border object")]
		[RefreshProperties(RefreshProperties.Repaint)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public Border Border
		{
			get { return _border; }
		}

		/// <summary>Tells whether the border is set on this style.</summary>
		public bool ShouldSerializeBorder()
		{
			return _owner.HasOwnBorder();
		}

		/// <summary>Lets the border be inherited again.</summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public void ResetBorder()
		{
			_owner.ClearBorder();
		}

		/// <summary>Gets or sets the gradient of the background.</summary>
		[LocalizedDescription("Gets or sets the type of gradient background filling.")]
		[RefreshProperties(RefreshProperties.Repaint)]
		[DefaultValue(GradientStyleEnum.None)]
		public GradientStyleEnum GradientStyle
		{
			get { return (GradientStyleEnum)_owner.GradientStyle; }
			set { _owner.GradientStyle = (C1.Win.C1Themes.Shared.C1MapGradientStyle)value; }
		}

		/// <summary>Gets or sets the hatch of the background.</summary>
		[LocalizedDescription("Gets or sets the type of hatch background filling.")]
		[RefreshProperties(RefreshProperties.Repaint)]
		[DefaultValue(HatchStyleEnum.None)]
		public HatchStyleEnum HatchStyle
		{
			get { return (HatchStyleEnum)_owner.HatchStyle; }
			set { _owner.HatchStyle = (C1.Util.Styles.HatchStyleEnum)value; }
		}

		/// <summary>Gets or sets whether text wraps.</summary>
		[LocalizedDescription("Gets or sets whether text automatically wraps")]
		[RefreshProperties(RefreshProperties.Repaint)]
		public bool Autowrap
		{
			get { return _owner.Autowrap; }
			set { _owner.Autowrap = value; }
		}

		/// <summary>Tells whether wrapping is set on this style.</summary>
		public bool ShouldSerializeAutowrap()
		{
			return _owner.HasAutowrap();
		}

		/// <summary>Lets wrapping be inherited again.</summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public void ResetAutowrap()
		{
			_owner.ResetAutowrap();
		}

		/// <summary>Gets or sets whether text runs from top to bottom.</summary>
		[RefreshProperties(RefreshProperties.Repaint)]
		public bool VerticalText
		{
			get { return _owner.VerticalText; }
			set { _owner.VerticalText = value; }
		}

		/// <summary>Tells whether vertical text is set on this style.</summary>
		public bool ShouldSerializeVerticalText()
		{
			return _owner.HasVerticalText();
		}

		/// <summary>Lets vertical text be inherited again.</summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public void ResetVerticalText()
		{
			_owner.ResetVerticalText();
		}
	}

	/// <summary>
	/// The border of a style.
	/// </summary>
	[TypeConverter(typeof(c1ChartTypeConverter))]
	public class Border
	{
		private baseChartStyle _owner;
		private Rounding _rounding;

		internal Border(baseChartStyle owner)
		{
			_owner = owner;
			_rounding = new Rounding(owner);
		}

		/// <summary>Gets or sets the line style of the border.</summary>
		[LocalizedDescription("Gets or sets the border style")]
		[RefreshProperties(RefreshProperties.Repaint)]
		[DefaultValue(BorderStyleEnum.None)]
		public BorderStyleEnum BorderStyle
		{
			get { return _owner.Border.BorderStyle; }
			set { _owner.Border.BorderStyle = value; }
		}

		/// <summary>Gets or sets the color of the border.</summary>
		[LocalizedDescription("Gets or sets the border color")]
		[RefreshProperties(RefreshProperties.Repaint)]
		public Color Color
		{
			get { return _owner.Border.Color; }
			set { _owner.Border.Color = value; }
		}

		/// <summary>Tells whether a border color other than transparent is set.</summary>
		public bool ShouldSerializeColor()
		{
			return !Color.Equals(Color.Transparent);
		}

		/// <summary>Gets or sets the thickness of the border.</summary>
		[LocalizedDescription("Gets or sets the border thickness")]
		[RefreshProperties(RefreshProperties.Repaint)]
		[DefaultValue(1)]
		public int Thickness
		{
			get { return _owner.Border.Thickness; }
			set { _owner.Border.Thickness = value; }
		}

		internal int MaxThickness
		{
			get { return _owner.Border.MaxThickness; }
		}

		internal int MaxRounding
		{
			get { return _owner.Border.MaxRadius; }
		}

		/// <summary>Gets the corner radii of the border.</summary>
		[LocalizedDescription("Gets the border rounding.")]
		[RefreshProperties(RefreshProperties.All)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public Rounding Rounding
		{
			get { return _rounding; }
		}
	}

	/// <summary>
	/// The corner radii of a border.
	/// </summary>
	[TypeConverter(typeof(c1ChartTypeConverter))]
	public class Rounding
	{
		private baseChartStyle _owner;

		internal Rounding(baseChartStyle owner)
		{
			_owner = owner;
		}

		/// <summary>Gets or sets the radius of all four corners.</summary>
		[RefreshProperties(RefreshProperties.All)]
		public int All
		{
			get { return _owner.Border.CornerRadius; }
			set { _owner.Border.CornerRadius = value; }
		}

		/// <summary>Gets or sets the radius of the top left corner.</summary>
		[RefreshProperties(RefreshProperties.All)]
		public int LeftTop
		{
			get { return _owner.Border.TopLeftRadius; }
			set { _owner.Border.TopLeftRadius = value; }
		}

		/// <summary>Gets or sets the radius of the bottom left corner.</summary>
		[RefreshProperties(RefreshProperties.All)]
		public int LeftBottom
		{
			get { return _owner.Border.BottomLeftRadius; }
			set { _owner.Border.BottomLeftRadius = value; }
		}

		/// <summary>Gets or sets the radius of the top right corner.</summary>
		[RefreshProperties(RefreshProperties.All)]
		public int RightTop
		{
			get { return _owner.Border.TopRightRadius; }
			set { _owner.Border.TopRightRadius = value; }
		}

		/// <summary>Gets or sets the radius of the bottom right corner.</summary>
		[RefreshProperties(RefreshProperties.All)]
		public int RightBottom
		{
			get { return _owner.Border.BottomRightRadius; }
			set { _owner.Border.BottomRightRadius = value; }
		}

		/// <summary>Lists the radii clockwise from the top left corner.</summary>
		public override string ToString()
		{
			return string.Format("{0},{1},{2},{3}", LeftTop, RightTop, RightBottom, LeftBottom);
		}
	}
}
