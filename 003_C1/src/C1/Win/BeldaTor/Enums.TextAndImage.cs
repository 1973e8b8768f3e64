using System.ComponentModel;

namespace C1.Win.BeldaTor
{
	public enum StretchEnum
	{
		/// <summary>
		/// Specifies that the picture is not stretched.
		/// </summary>
		None,
		/// <summary>
		/// Specifies that the picture is stretched to fit to one of the dimensions of the image rectangle
		/// and that a uniform stretching is applied (same amount horizontally and vertically).
		/// </summary>
		Uniform,
		/// <summary>
		/// Specifies that the picture is stretched to fit to the image rectangle, so it fits to both
		/// dimension (width and height), perhaps using a separate amount of stretching in each direction
		/// (horizontal and vertical)
		/// </summary>
		Stretch
	}

	[EditorBrowsable(EditorBrowsableState.Never)]  // __xamldoc
	public enum ImageAlignHorzEnum
	{
		Left,
		Center,
		Right
	}

	[EditorBrowsable(EditorBrowsableState.Never)]  // __xamldoc
	public enum ImageAlignVertEnum
	{
		Top,
		Center,
		Bottom
	}

	public enum MeasurementDevice
	{
		Printer,
		Screen
	}

	public enum UnitTypeEnum
	{
		/// <summary>
		/// The device unit is used in the parent element.
		/// There's no device unit for the Document element, use Display instead.
		/// </summary>
		Document,
		Inch,
		Mm,
		Pica,
		Point,
		Twip,
		/// <summary>
		/// InHs is kept as it stands; its order here is its stored value, so append new units at
		/// the end.
		/// </summary>
		InHs,
		/// <summary>
		/// Display is 96 per inch, so 1 inch is 96 Display units and 1 Display unit is 0.75 Point.
		/// </summary>
		Display,     // standard display unit (96 dpi)
		Cm,
		/// <summary>
		/// Dip is 1/160 inch, so 1 inch is 160 Dip.
		/// </summary>
		Dip          // device-independent pixel (1/160 inch)
	}

	[EditorBrowsable(EditorBrowsableState.Never)]  // __xamldoc
	public enum TextPositionEnum
	{
		Normal,
		Subscript,
		Superscript
	}

	public enum TextFitMode	  // __docpart
	{
		None,
		/// <summary>
		/// Allowed to grow and shrink
		/// </summary>
		AutoFontSize,
		/// <summary>
		/// AutoCharSpacing and AutoEllipsis carry no summary; their behavior lives with the layout
		/// code.
		/// </summary>
		AutoCharSpacing,
		/// <summary>
		/// Only allowed to grow
		/// </summary>
		AutoFontGrowOnly,
		/// <summary>
		/// Only allowed to shrink 
		/// </summary>
		AutoFontShrinkOnly,
		AutoEllipsis
	}

	[EditorBrowsable(EditorBrowsableState.Never)]  // __xamldoc
	public enum WordWrapMode
	{
		Normal,
		BreakWord
	}

	public enum WritingMode  // __docpart
	{
		Horizontal,
		VerticalRightToLeft,
		VerticalLeftToRight
	}
}
namespace C1.Win.BeldaTor.FlexChart
{
	public enum HorizontalAlignment // __xamldoc
	{
		/// <summary>
		/// Center is 2 and Right is 1, so this does not follow Left, Center, Right order; keep the
		/// explicit values.
		/// </summary>
		Left = 0,
		Right = 1,
		Center = 2
	}
}
