using System;

namespace C1.Win.C1Chart3D
{
	/// <summary>
	/// Horizontal alignment of text.
	/// </summary>
	public enum AlignHorzEnum
	{
		General,
		Near,
		Center,
		Far,
		Justify
	}

	/// <summary>
	/// Vertical alignment of text.
	/// </summary>
	public enum AlignVertEnum
	{
		Top,
		Center,
		Bottom
	}

	/// <summary>
	/// Placement of the background image.
	/// </summary>
	public enum AlignImageEnum
	{
		Hide,
		Left,
		Right,
		Top,
		Bottom,
		Center,
		Scale,
		Stretch,
		Tile
	}

	/// <summary>
	/// Text rotation in steps of 90 degrees.
	/// </summary>
	public enum RotationEnum
	{
		Rotate0,
		Rotate90,
		Rotate180,
		Rotate270
	}

	/// <summary>
	/// Background gradient of a style.
	/// </summary>
	public enum GradientStyleEnum
	{
		None,
		Horizontal,
		HorizontalCenter,
		Vertical,
		VerticalCenter,
		Diagonal,
		DiagonalCenter,
		DiagonalBack,
		DiagonalBackCenter,
		Radial,
		FromCenter
	}

	/// <summary>
	/// Background hatch of a style; the values other than None match System.Drawing.Drawing2D.HatchStyle.
	/// </summary>
	public enum HatchStyleEnum
	{
		None = -1,
		Horizontal = System.Drawing.Drawing2D.HatchStyle.Horizontal,
		Vertical = System.Drawing.Drawing2D.HatchStyle.Vertical,
		ForwardDiagonal = System.Drawing.Drawing2D.HatchStyle.ForwardDiagonal,
		BackwardDiagonal = System.Drawing.Drawing2D.HatchStyle.BackwardDiagonal,
		Cross = System.Drawing.Drawing2D.HatchStyle.Cross,
		DiagonalCross = System.Drawing.Drawing2D.HatchStyle.DiagonalCross,
		Percent05 = System.Drawing.Drawing2D.HatchStyle.Percent05,
		Percent10 = System.Drawing.Drawing2D.HatchStyle.Percent10,
		Percent20 = System.Drawing.Drawing2D.HatchStyle.Percent20,
		Percent25 = System.Drawing.Drawing2D.HatchStyle.Percent25,
		Percent30 = System.Drawing.Drawing2D.HatchStyle.Percent30,
		Percent40 = System.Drawing.Drawing2D.HatchStyle.Percent40,
		Percent50 = System.Drawing.Drawing2D.HatchStyle.Percent50,
		Percent60 = System.Drawing.Drawing2D.HatchStyle.Percent60,
		Percent70 = System.Drawing.Drawing2D.HatchStyle.Percent70,
		Percent75 = System.Drawing.Drawing2D.HatchStyle.Percent75,
		Percent80 = System.Drawing.Drawing2D.HatchStyle.Percent80,
		Percent90 = System.Drawing.Drawing2D.HatchStyle.Percent90,
		LightDownwardDiagonal = System.Drawing.Drawing2D.HatchStyle.LightDownwardDiagonal,
		LightUpwardDiagonal = System.Drawing.Drawing2D.HatchStyle.LightUpwardDiagonal,
		DarkDownwardDiagonal = System.Drawing.Drawing2D.HatchStyle.DarkDownwardDiagonal,
		DarkUpwardDiagonal = System.Drawing.Drawing2D.HatchStyle.DarkUpwardDiagonal,
		WideDownwardDiagonal = System.Drawing.Drawing2D.HatchStyle.WideDownwardDiagonal,
		WideUpwardDiagonal = System.Drawing.Drawing2D.HatchStyle.WideUpwardDiagonal,
		LightVertical = System.Drawing.Drawing2D.HatchStyle.LightVertical,
		LightHorizontal = System.Drawing.Drawing2D.HatchStyle.LightHorizontal,
		NarrowVertical = System.Drawing.Drawing2D.HatchStyle.NarrowVertical,
		NarrowHorizontal = System.Drawing.Drawing2D.HatchStyle.NarrowHorizontal,
		DarkVertical = System.Drawing.Drawing2D.HatchStyle.DarkVertical,
		DarkHorizontal = System.Drawing.Drawing2D.HatchStyle.DarkHorizontal,
		DashedDownwardDiagonal = System.Drawing.Drawing2D.HatchStyle.DashedDownwardDiagonal,
		DashedUpwardDiagonal = System.Drawing.Drawing2D.HatchStyle.DashedUpwardDiagonal,
		DashedHorizontal = System.Drawing.Drawing2D.HatchStyle.DashedHorizontal,
		DashedVertical = System.Drawing.Drawing2D.HatchStyle.DashedVertical,
		SmallConfetti = System.Drawing.Drawing2D.HatchStyle.SmallConfetti,
		LargeConfetti = System.Drawing.Drawing2D.HatchStyle.LargeConfetti,
		ZigZag = System.Drawing.Drawing2D.HatchStyle.ZigZag,
		Wave = System.Drawing.Drawing2D.HatchStyle.Wave,
		DiagonalBrick = System.Drawing.Drawing2D.HatchStyle.DiagonalBrick,
		HorizontalBrick = System.Drawing.Drawing2D.HatchStyle.HorizontalBrick,
		Weave = System.Drawing.Drawing2D.HatchStyle.Weave,
		Plaid = System.Drawing.Drawing2D.HatchStyle.Plaid,
		Divot = System.Drawing.Drawing2D.HatchStyle.Divot,
		DottedGrid = System.Drawing.Drawing2D.HatchStyle.DottedGrid,
		DottedDiamond = System.Drawing.Drawing2D.HatchStyle.DottedDiamond,
		Shingle = System.Drawing.Drawing2D.HatchStyle.Shingle,
		Trellis = System.Drawing.Drawing2D.HatchStyle.Trellis,
		Sphere = System.Drawing.Drawing2D.HatchStyle.Sphere,
		SmallGrid = System.Drawing.Drawing2D.HatchStyle.SmallGrid,
		SmallCheckerBoard = System.Drawing.Drawing2D.HatchStyle.SmallCheckerBoard,
		LargeCheckerBoard = System.Drawing.Drawing2D.HatchStyle.LargeCheckerBoard,
		OutlinedDiamond = System.Drawing.Drawing2D.HatchStyle.OutlinedDiamond,
		SolidDiamond = System.Drawing.Drawing2D.HatchStyle.SolidDiamond
	}

	/// <summary>
	/// Border style of a chart element.
	/// </summary>
	public enum BorderStyleEnum
	{
		NotSet,
		None,
		Empty,
		Solid,
		Raised,
		Inset,
		RaisedBevel,
		InsetBevel,
		Groove,
		Fillet,
		Double,
		Dashed,
		Opaque
	}

	/// <summary>
	/// Identifies an axis of the 3D chart.
	/// </summary>
	public enum AxisTypeEnum
	{
		None,
		AxisX,
		AxisY,
		AxisZ
	}

	/// <summary>
	/// Layout of the contour legend.
	/// </summary>
	public enum LegendTypeEnum
	{
		Continuous,
		Stepped
	}

	/// <summary>
	/// Separator between the values of a stepped legend.
	/// </summary>
	public enum LegendSeparatorEnum
	{
		Dash,
		Ellipsis
	}

	/// <summary>
	/// Orientation of the legend; cast by number to the base legend position.
	/// </summary>
	public enum LegendOrientationEnum
	{
		Auto,
		Horizontal,
		Vertical
	}

	/// <summary>
	/// Position of a label relative to its attachment point.
	/// </summary>
	public enum LabelCompassEnum
	{
		North,
		South,
		East,
		West,
		NorthEast,
		NorthWest,
		SouthEast,
		SouthWest
	}

	/// <summary>
	/// Layout of a 3D data set.
	/// </summary>
	public enum DataLayoutEnum
	{
		GridData,
		IrGridData,
		PointData
	}

	/// <summary>
	/// Scaling of the printed chart; cast by number to the base print scaling.
	/// </summary>
	public enum PrintScaleEnum
	{
		ScaleNone,
		ScaleToFit,
		ScaleToHeight,
		ScaleToWidth,
		Stretch
	}

	/// <summary>
	/// Line pattern of a contour or line.
	/// </summary>
	public enum LinePatternEnum
	{
		None,
		Solid,
		Dash,
		Dot,
		DashDot,
		DashDotDot
	}

	/// <summary>
	/// Predefined color sets for contour levels.
	/// </summary>
	public enum ColorSetEnum
	{
		Custom,
		Rainbow,
		RevRainbow,
		BlackRedYellow,
		BlackWhite,
		BlueWhiteRed,
		BluePink,
		GreenBlue,
		GreenPurpleYellow,
		RedWhite,
		WhiteBlack
	}

	/// <summary>
	/// Preset views of the chart.
	/// </summary>
	public enum View3DEnum
	{
		Default,
		Custom,
		XY_2D_Pos,
		XY_2D_Neg,
		XZ_2D_Pos,
		XZ_2D_Neg,
		YZ_2D_Pos,
		YZ_2D_Neg
	}

	/// <summary>
	/// Shape of point symbols; cast by number to the marker shapes.
	/// </summary>
	public enum SymbolShapeEnum
	{
		None,
		Box,
		Dot,
		Circle,
		Tri,
		InvertedTri,
		OpenTri,
		OpenInvertedTri,
		OpenBox,
		Star,
		OpenDiamond,
		Diamond,
		VerticalLine,
		HorizontalLine,
		Plus,
		Cross
	}

	/// <summary>
	/// Plane in which a 3D label is drawn.
	/// </summary>
	public enum LabelView3DEnum
	{
		None,
		XY,
		XZ,
		YZ
	}

	/// <summary>
	/// How a label is attached to the chart.
	/// </summary>
	public enum AttachMethodEnum
	{
		Coordinate,
		DataCoordinate,
		DataIndex
	}

	/// <summary>
	/// How axis text follows the rotation of the chart.
	/// </summary>
	public enum TextRotationEnum
	{
		None,
		Rot2D,
		Rot3D
	}

	/// <summary>
	/// What is drawn while the chart is being rotated.
	/// </summary>
	public enum PreviewMethodEnum
	{
		None,
		PreviewAxes,
		PreviewFull
	}

	/// <summary>
	/// Format of a data file.
	/// </summary>
	public enum DataFormatEnum
	{
		Chart7,
		Xml
	}

	/// <summary>
	/// Type of 3D chart.
	/// </summary>
	public enum Chart3DTypeEnum
	{
		Surface,
		Bar,
		Scatter,
		Point
	}

	/// <summary>
	/// How bar widths are taken from the data.
	/// </summary>
	public enum BarFormatEnum
	{
		Fixed,
		Histogram
	}

	/// <summary>
	/// Source of axis annotations.
	/// </summary>
	public enum AnnotationMethodEnum
	{
		Values,
		ValueLabels,
		DataLabels
	}

	/// <summary>
	/// Where axis annotations are placed.
	/// </summary>
	public enum AnnoPositionEnum
	{
		None,
		Near,
		Far,
		Both
	}

	/// <summary>
	/// Interactive action started by a mouse or key event.
	/// </summary>
	public enum ActionEnum
	{
		None,
		Rotate,
		Scale,
		Translate,
		ZoomUpdate,
		ModifyStart,
		ModifyEnd,
		Reset,
		SetAxisNone,
		SetAxisX,
		SetAxisY,
		SetAxisZ
	}

	/// <summary>
	/// Format of axis annotations; cast by number to the base annotation format.
	/// </summary>
	public enum FormatEnum
	{
		NumericManual,
		NumericCurrency,
		NumericGeneral,
		NumericExponential,
		NumericPercentage,
		NumericRoundtrip,
		NumericHexadecimal,
		DateManual,
		DateShort,
		DateLong,
		DateFullShortTime,
		DateFull,
		DateGeneralShortTime,
		DateGeneral,
		DateMonth,
		DateRFC1123,
		DateSortable,
		DateShortTime,
		DateLongTime,
		DateUniversalSortable,
		DateUniversal,
		DateYear,
		DateHours12,
		DateHours24
	}
}
