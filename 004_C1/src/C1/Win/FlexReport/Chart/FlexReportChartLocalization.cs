/*
 * Defines the public enumerations that select chart settings: 2D and 3D chart types, axes, labels,
 * legends, colors, fills, lines, symbols, lighting, image formats and value formats. Most members
 * get implicit values counting up from 0 in declaration order, so an uninitialized field holds its
 * enum's first member, and inserting or reordering members changes the stored numbers. The
 * missing-XML-comment warning is turned off for these public types and restored at the end of the
 * file.
 */
#pragma warning disable 1591

namespace C1.Win.FlexReport.Chart
{
	using System;
	using System.ComponentModel;
	using System.Drawing.Design;
	using System.Drawing;
	using System.Drawing.Imaging;
	using System.Reflection;
	using System.Resources;
	using System.Windows.Forms;
	using System.Data.OleDb;
	using System.Data.Odbc;
	using System.Data.SqlClient;
	using System.Xml.Serialization;
	using C1.Win;
	using C1.Win.FlexReport;
	using C1.Win.FlexReport.Chart;
	using C1.Win.FlexReport.ScriptEngine;

	public enum Chart2DAnnotationMethod
	{
		Values,
		ValueLabels,
		Mixed,
	}

	public enum Chart2DTickLabels
	{
		None,
		High,
		Low,
		NextToAxis,
	}

	public enum Chart2DTickMarks
	{
		None,
		Inside,
		Outside,
		Cross,
	}

	/// <summary>
	/// XYPlot is first and so has value 0, which is what an uninitialized Chart2DType field holds;
	/// the count runs up to Histogram at 12.
	/// </summary>
	public enum Chart2DType
	{
		XYPlot,
		Pie,
		Bar,
		Area,
		Polar,
		Radar,
		Bubble,
		HiLo,
		HiLoOpenClose,
		Candle,
		Gantt,
		Step,
		Histogram,
	}

	public enum Chart3DAnnoPosition
	{
		Both,
		Near,
		Far,
		None,
	}

	public enum Chart3DAnnotationMethod
	{
		/// <summary>
		/// Auto is pinned to -1, so numbering restarts after it: DataLabels is 0, ValueLabels 1 and
		/// Values 2, which makes a default-initialized field DataLabels, not Auto.
		/// </summary>
		Auto = -1,
		DataLabels,
		ValueLabels,
		Values,
	}

	public enum Chart3DBarFormat
	{
		Fixed,
		Histogram,
	}

	public enum Chart3DContourMethod
	{
		/// <summary>
		/// The explicit values 0, 1 and 2 equal the implicit ones, and writing them out keeps each
		/// number fixed even if the members are reordered.
		/// </summary>
		Default = 0,
		Classic = 1,
		MarchingSquares = 2,
	}

	public enum Chart3DDataLayout
	{
		PointData,
		GridData,
		IrGridData,
	}

	public enum Chart3DLegendSeparator
	{
		Ellipsis,
		Dash,
	}

	public enum Chart3DLegendType
	{
		Stepped,
		Continuous,
	}

	public enum Chart3DTextRotation
	{
		RotNo,
		Rot2D,
		Rot3D,
	}

	public enum Chart3DType
	{
		Scatter,
		Bar,
		Surface,
	}

	public enum Chart3DView3D
	{
		Default,
		XY_2D_Pos,
		XY_2D_Neg,
		XZ_2D_Pos,
		XZ_2D_Neg,
		YZ_2D_Pos,
		YZ_2D_Neg,
		Custom,
	}

	public enum Chart3DZoneMethod
	{
		Contours,
		Cells,
	}

	public enum ChartAlarmZoneShape
	{
		Rectangle,
		Ellipse,
	}

	public enum ChartAlignHorz
	{
		General,
		Near,
		Center,
		Far,
		Justify,
	}

	public enum ChartAlignImage
	{
		Hide,
		Left,
		Right,
		Top,
		Bottom,
		Center,
		Scale,
		Stretch,
		Tile,
	}

	public enum ChartAlignVert
	{
		Top,
		Center,
		Bottom,
	}

	public enum ChartAttachMethod
	{
		Coordinate,
		DataCoordinate,
		DataIndex,
		DataIndexY,
	}

	public enum ChartAutoLabelArrangementMethod
	{
		Decimation,
		FindingOptimum,
	}

	public enum ChartAxisAlignment
	{
		Near,
		Center,
		Far,
	}

	public enum ChartAxisId
	{
		X,
		Y,
		Y2,
		Z,
	}

	public enum ChartAxisLabelsSource
	{
		SeriesLabels,
		XValues,
		None,
	}

	public enum ChartAxisType
	{
		Auto,
		Category,
		Numeric,
	}

	public enum ChartBarAppearance
	{
		Default,
		Cylinder,
		Cone,
		Pyramid,
	}

	public enum ChartBorderStyle
	{
		/// <summary>
		/// NotSet comes first, so it is the 0 default and stays distinct from None, which is 1.
		/// </summary>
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
		Opaque,
	}

	public enum ChartBubbleMethod
	{
		Diameter,
		Area,
	}

	public enum ChartColorGeneration
	{
		/// <summary>
		/// The two custom modes are negative, -2 and -1, so they never collide with the built-in
		/// palettes, which run from Standard at 0 to Verve at 21.
		/// </summary>
		CustomByDataColor = -2,
		CustomByPalette = -1,
		Standard = 0,
		Office = 1,
		GrayScale = 2,
		Apex = 3,
		Aspect = 4,
		Civic = 5,
		Concourse = 6,
		Equity = 7,
		Flow = 8,
		Foundry = 9,
		Median = 10,
		Metro = 11,
		Module = 12,
		Opulent = 13,
		Oriel = 14,
		Origin = 15,
		Paper = 16,
		Solstice = 17,
		Technic = 18,
		Trek = 19,
		Urban = 20,
		Verve = 21,
		/// <summary>
		/// These jump to 100 and 101, leaving 22 to 99 unnamed; casting an int from that gap still
		/// yields a ChartColorGeneration value, just one with no name.
		/// </summary>
		CrystalReports10 = 100,
		CrystalReports14 = 101,
	}

	public enum ChartColorMode
	{
		Default,
		ColorBySeries,
		ColorByCategory,
		Auto,
	}

	public enum ChartColorSet
	{
		Custom,
		Rainbow,
		RevRainbow,
		BlackWhite,
		WhiteBlack,
		GreenBlue,
		RedWhite,
		BluePink,
		BlueWhiteRed,
		BlackRedYellow,
		GreenPurpleYellow,
	}

	public enum ChartCompass
	{
		North,
		South,
		East,
		West,
	}

	public enum ChartFillType
	{
		SolidColor,
		Gradient,
		Hatch,
		Texture,
	}

	public enum ChartFitType
	{
		Line,
		Spline,
		Beziers,
	}

	public enum ChartFormat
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
	}

	/// <summary>
	/// The Editor attribute makes design-time property grids edit values of this enum through
	/// ChartGradientStyleEditor as its UITypeEditor.
	/// </summary>
	[Editor(typeof(ChartGradientStyleEditor), typeof(UITypeEditor))]
	public enum ChartGradientStyle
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
		FromCenter,
	}

	public enum ChartHistogramDisplayType
	{
		Histogram,
		FrequencyGraph,
		SteppedFrequencyGraph,
	}

	public enum ChartHistogramIntervalMethod
	{
		Automatic,
		SemiAutomatic,
		XDataBoundaries,
	}

	public enum ChartImageType
	{
		Emf,
		Png,
		Gif,
		Jpeg,
		Bmp,
	}

	public enum ChartLabelView3D
	{
		None,
		XZ,
		YZ,
	}

	public enum ChartLegendOrientation
	{
		Auto,
		Vertical,
		Horizontal,
		HorizontalVariableItemWidth,
		VerticalVariableItemHeight,
	}

	public enum ChartLightGradient
	{
		Simple,
		Triangle,
		SigmeBell,
	}

	public enum ChartLightShape
	{
		Rectangle,
		Ellipse,
		Edge,
	}

	public enum ChartLineJoin
	{
		Miter,
		Bevel,
		Round,
		MiterClipped,
	}

	public enum ChartLinePattern
	{
		Solid,
		Dash,
		Dot,
		DashDot,
		DashDotDot,
		None,
	}

	public enum ChartPieLegendLayout
	{
		None,
		Percentage,
		Amount,
		Both,
	}

	public enum ChartPieSliceDetachment
	{
		NoDetachment,
		SmallestSlice,
		LargestSlice,
	}

	public enum ChartPlotFilterMethod
	{
		None,
		Default,
		Alternative,
	}

	public enum ChartRotation
	{
		Rotate0,
		Rotate90,
		Rotate180,
		Rotate270,
	}

	public enum ChartSeriesDisplay
	{
		Show,
		Hide,
		Exclude,
		ExcludeHoles,
	}

	public enum ChartShading
	{
		None,
		ColorLight,
		ColorDark,
	}

	public enum ChartSortType
	{
		Ascending,
		Descending,
		Original,
		Original2,
	}

	public enum ChartSymbolShape
	{
		None,
		Box,
		Dot,
		Tri,
		Diamond,
		InvertedTri,
		Star,
		VerticalLine,
		HorizontalLine,
		Cross,
		DiagCross,
		Circle,
		Square,
		OpenTri,
		OpenDiamond,
		OpenInvertedTri,
	}

	public enum ChartValueLabelAppearance
	{
		Label,
		TriangleMarker,
		ArrowMarker,
	}

	/// <summary>
	/// Chart2D is 0 and therefore the default when a field of this type is not set.
	/// </summary>
	public enum ChartVisualizationType
	{
		Chart2D,
		Chart3D,
	}
}

#pragma warning restore 1591
