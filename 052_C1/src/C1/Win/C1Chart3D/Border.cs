namespace C1.Win.C1Chart3D
{
	using System.ComponentModel;
	using System.Drawing;
	using C1.Win.C1Chart3DBase;

	/// <summary>
	/// The Border object represents a border in a chart control.
	/// </summary>
	[TypeConverter(typeof(c1ChartTypeConverter))]
	public class Border
	{
		/// <summary>
		/// Internal and writable so the owning Style can repoint this wrapper when its underlying
		/// chart style object is replaced.
		/// </summary>
		internal baseChartStyle ChartStyle;
		Rounding _rounding;
		baseChartStyle _roundingOwner;

		/// <summary>
		/// Holds no state of its own; every public property reads and writes through to the owner's
		/// border, so several wrappers over one owner always agree.
		/// </summary>
		internal Border(baseChartStyle owner)
		{
			ChartStyle = owner;
			// The Rounding wrapper shares the same owner, so rounding values follow the same
			// underlying border.
			_rounding = new Rounding(ChartStyle);
			_roundingOwner = ChartStyle;
		}

		/// <summary>
		/// Determines the style of border.  
		/// </summary>
		[LocalizedDescription("Gets or sets the border style")]
		[RefreshProperties(RefreshProperties.Repaint)]
		[DefaultValue(BorderStyleEnum.None)]
		public BorderStyleEnum BorderStyle
		{
			get{return (BorderStyleEnum)ChartStyle.Border.BorderStyle;}
			set{ChartStyle.Border.BorderStyle = (C1Chart3DBase.BorderStyleEnum)value;}
		}

		/// <summary>
		/// Determines the color of border.  
		/// </summary>
		[LocalizedDescription("Gets or sets the border color")]
		[RefreshProperties(RefreshProperties.Repaint)]
		public Color Color
		{
			get{return ChartStyle.Border.Color;}
			set{ChartStyle.Border.Color = value;}
		}

		/// <summary>
		/// Indicates if property has non-default values assigned to property.
		/// </summary>
		/// <returns></returns>
		public bool ShouldSerializeColor()
		{
			// Transparent is treated as the unset color, so only a non-transparent border color is
			// written by the designer.
			return !Color.Equals(Color.Transparent);
		}

		/// <summary>
		/// Determines the thickness of border.  
		/// </summary>
		[LocalizedDescription("Gets or sets the border thickness")]
		[RefreshProperties(RefreshProperties.Repaint)]
		[DefaultValue(1)]
		public int Thickness
		{
			get{return ChartStyle.Border.Thickness;}
			set{ChartStyle.Border.Thickness = value;}
		}

		/// <summary>
		/// Gets the border rounding.
		/// </summary>
		[RefreshProperties(RefreshProperties.Repaint)]
		[LocalizedDescription("Gets the border rounding.")]
		public Rounding Rounding
		{
			get
			{
				if (_roundingOwner != ChartStyle)
				{
					_rounding = new Rounding(ChartStyle);
					_roundingOwner = ChartStyle;
				}
				return _rounding;
			}
		}
		/// <summary>
		/// Maps onto the underlying left shift field; only callers inside the assembly can change
		/// it.
		/// </summary>
		internal int BorderInset
		{
			get{return ChartStyle.Border._leftShift;}
			set{ChartStyle.Border._leftShift = value;}
		}
		/// <summary>
		/// Maps onto the underlying top shift field, the vertical counterpart of BorderInset.
		/// </summary>
		internal int BorderOffset
		{
			get{return ChartStyle.Border._topShift;}
			set{ChartStyle.Border._topShift = value;}
		}
	}

	/// <summary>
	/// The Rounding object represents rounding the outer corners of the border. 
	/// </summary>
	[TypeConverter(typeof(c1ChartTypeConverter))]	
	public class Rounding
	{
		private baseChartStyle _owner;
		internal Rounding(baseChartStyle owner)
		{
			_owner = owner;
		}

		/// <summary>
		/// Gets or sets the radius of rounding for all corners of rectangle.
		/// </summary>
		[LocalizedDescription("Gets or sets the radius of rounding for all corners of rectangle.")]
		[RefreshProperties(RefreshProperties.All)]
		public int All 
		{ 
			get{return _owner.Border.CornerRadius;}
			set{_owner.Border.CornerRadius = value;}
		}
		/// <summary>
		/// Gets or sets the radius of rounding for left top corner of rectangle.
		/// </summary> 
		[LocalizedDescription("Gets or sets the radius of rounding for left top corner of rectangle.")]
		[RefreshProperties(RefreshProperties.All)]
		public int LeftTop 
		{ 
			get{return _owner.Border.RadiusTopLeft;}
			set{_owner.Border.RadiusTopLeft = value;}
		}
		/// <summary>
		/// Gets or sets the radius of rounding for left bottom corner of rectangle.
		/// </summary> 
		[LocalizedDescription("Gets or sets the radius of rounding for left bottom corner of rectangle.")]
		[RefreshProperties(RefreshProperties.All)]
		public int LeftBottom 
		{ 
			get{return _owner.Border.RadiusBottomLeft;}
			set{_owner.Border.RadiusBottomLeft = value;}
		}
		/// <summary>
		/// Gets or sets the radius of rounding for right top corner of rectangle.
		/// </summary>
		[LocalizedDescription("Gets or sets the radius of rounding for right top corner of rectangle.")]
		[RefreshProperties(RefreshProperties.All)]
		public int RightTop 
		{ 
			get{return _owner.Border.RadiusTopRight;}
			set{_owner.Border.RadiusTopRight = value;}
		}
		/// <summary>
		/// Gets or sets the radius of rounding for right bottom corner of rectangle.
		/// </summary> 
		[LocalizedDescription("Gets or sets the radius of rounding for right bottom corner of rectangle.")]
		[RefreshProperties(RefreshProperties.All)]
		public int RightBottom 
		{ 
			get{return _owner.Border.RadiusBottomRight;}
			set{_owner.Border.RadiusBottomRight = value;}
		}
	
		/// <summary>
		/// Returns a string representation of this object.
		/// </summary>
		/// <returns>A string representation.</returns>
		public override string ToString()
		{
			// Corners are listed clockwise from the top left, for example "5,5,0,0" for rounded
			// top corners only.
			return string.Format("{0},{1},{2},{3}", LeftTop, RightTop, RightBottom, LeftBottom);
		}
	}
}
