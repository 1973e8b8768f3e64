using System;

namespace C1.Win.C1ChartBase
{
	/// <summary>Layout of the legend entries.</summary>
	public enum LegendLayout
	{
		Auto, Vertical, Horizontal, VerticalNonUniform, HorizontalNonUniform
	}
}

namespace C1.Win.C1Chart
{
	/// <summary>Kind of plot drawn by a chart group.</summary>
	public enum Chart2DTypeEnum
	{
		XYPlot, Pie, Bar, Area, Polar, Radar, Bubble, HiLo, HiLoOpenClose, Candle, Gantt, Step, Histogram, Line
	}

	/// <summary>Which coordinates a nearest-point search measures.</summary>
	public enum CoordinateFocusEnum
	{
		XandYCoord, XCoord, YCoord
	}

	/// <summary>Where a chart label stands relative to its attachment point.</summary>
	public enum LabelCompassEnum
	{
		Auto, North, NorthEast, East, SouthEast, South, SouthWest, West, NorthWest, Center, Radial, RadialText, Orthogonal
	}

	/// <summary>Horizontal alignment of text; General aligns numbers far and other text near.</summary>
	public enum AlignHorzEnum
	{
		General, Near, Center, Far, Justify, Default
	}

	/// <summary>Vertical alignment of text.</summary>
	public enum AlignVertEnum
	{
		Top, Center, Bottom
	}

	/// <summary>Placement of a background image.</summary>
	public enum AlignImageEnum
	{
		Hide, Left, Right, Top, Bottom, Center, Scale, Stretch, Tile
	}

	/// <summary>How the points of a series are joined.</summary>
	public enum FitTypeEnum
	{
		Line, Spline, Beziers
	}

	/// <summary>Gradient of a fill.</summary>
	public enum GradientStyleEnum
	{
		None, NoGradient = None, Horizontal, HorizontalCenter, Vertical, VerticalCenter, Diagonal, DiagonalCenter,
		DiagonalBack, DiagonalBackCenter, Radial, FromCenter, Center
	}

	/// <summary>Hatch of a fill; the values are those of System.Drawing.Drawing2D.HatchStyle.</summary>
	public enum HatchStyleEnum
	{
		None = -1,
		Horizontal = System.Drawing.Drawing2D.HatchStyle.Horizontal
	}

	/// <summary>How a fill is painted.</summary>
	public enum FillTypeEnum
	{
		Solid, SolidColor = Solid, Gradient, Hatch, Texture
	}

	/// <summary>The chart axes.</summary>
	public enum AxisIdEnum
	{
		X, Y, Y2
	}

	/// <summary>Axes that an interaction acts on (flags).</summary>
	[Flags]
	public enum AxisFlagEnum
	{
		AxisX = 1, AxisY = 2, AxisY2 = 4, AxesXY = AxisX | AxisY
	}

	/// <summary>Compass side of an axis.</summary>
	public enum CompassEnum
	{
		North, South, East, West
	}

	/// <summary>Palette that gives the series their colours; the first values match ColorPaletteKind.</summary>
	public enum ColorGeneration
	{
		CurrentPlatform, Office, Grayscale, Apex, Aspect, Civic, Concourse, Equity, Flow, Foundry, Median, Metro, Module,
		Opulent, Oriel, Origin, Paper, Solstice, ColoredTechnic, Trek, Urban, Verve, Custom, CopyCurrentToCustom,
		None = Custom, Standard = CurrentPlatform, Technic = ColoredTechnic // chosen aliases (names the crash trend chart uses; they keep the palette lookup's values)
	}

	/// <summary>How a label is attached to the chart.</summary>
	public enum AttachMethodEnum
	{
		Coordinate, DataCoordinate, DataIndex, DataIndexY
	}

	/// <summary>Region of the chart under a point.</summary>
	public enum ChartRegionEnum
	{
		None, ChartArea, PlotArea, XAxis, YAxis, Y2Axis, Header, Footer, Legend, ChartLabel
	}

	/// <summary>How the data of a chart group are laid out.</summary>
	public enum Chart2DLayoutEnum
	{
		ArrayLayout
	}

	/// <summary>Which properties a highlight changes (flags).</summary>
	[Flags]
	public enum DataAppearanceEnum
	{
		LineColor = 0x1, LineThickness = 0x2, LinePattern = 0x4, LineLineJoin = 0x8, LineMiterLimit = 0x10,
		SymbolColor = 0x20, SymbolOutlineColor = 0x40, SymbolShape = 0x80, SymbolSize = 0x100,
		FillColor1 = 0x200, FillColor2 = 0x400, FillAlpha = 0x800, FillGradientStyle = 0x1000, FillHatchStyle = 0x2000,
		FillImage = 0x4000, FillType = 0x8000, Offset = 0x10000
	}

	/// <summary>Shape of the bars.</summary>
	public enum BarAppearanceEnum
	{
		Default, Normal = Default, None = Default, Cylinder, Cone, Pyramid
	}

	/// <summary>Buttons shown by an axis scroll bar (flags).</summary>
	[Flags]
	public enum AxisScrollBarButtonFlags
	{
		ScrollButtons = 1, ScaleButton = 2, ScaleAndScrollButtons = ScrollButtons | ScaleButton
	}

	/// <summary>What the value labels of a chart annotate.</summary>
	public enum AnnotationMethodEnum
	{
		Values, ValueLabels, Mixed
	}

	/// <summary>How the intervals of a histogram are found.</summary>
	public enum IntervalMethodEnum
	{
		Automatic, SemiAutomatic, XDataBoundaries
	}

	/// <summary>How a histogram is drawn.</summary>
	public enum DisplayTypeEnum
	{
		Histogram, FrequencyGraph, SteppedFrequencyGraph
	}

	/// <summary>How interaction feedback is drawn.</summary>
	public enum InteractionAppearance
	{
		Default, Rubberband
	}

	/// <summary>What starts a data highlight.</summary>
	public enum HighlightActivationEnum
	{
		Disabled, MouseOver, Click
	}

	/// <summary>Data arrays of a series.</summary>
	public enum DataArrayEnum
	{
		Y, Y1, Y2, Y3
	}

	/// <summary>Where the labels of an axis come from.</summary>
	public enum AxisLabelsSourceEnum
	{
		None, XValues, SeriesLabels, SeriesLabel
	}

	/// <summary>Shape of an alarm zone.</summary>
	public enum AlarmZoneShapeEnum
	{
		Rectangle, Ellipse, Polygon
	}

	/// <summary>Number format of axis annotations.</summary>
	public enum FormatEnum
	{
		NoFormat, NumericGeneral, NumericFixed, NumericScientific, NumericMin0Max2, DateManual
	}

	/// <summary>How bubble sizes are measured.</summary>
	public enum BubbleMethodEnum
	{
		Diameter, Width = Diameter, Area
	}

	/// <summary>Placements tried by the automatic label arrangement (flags; the values are those of ArrangementOptions).</summary>
	[Flags]
	public enum AutoLabelArrangementOptions
	{
		Default = 0, Left = 1, Right = 2, Top = 4, Bottom = 8, TopLeft = 16, TopRight = 32, BottomLeft = 64, Center = 256,
		ExpandDecimator = 0x1000
	}

	/// <summary>Method of the automatic label arrangement.</summary>
	public enum AutoLabelArrangementMethodEnum
	{
		Decimation, Greedy, Annealing
	}

	/// <summary>Version of the designer dialogs.</summary>
	public enum DesignerDialogEnum
	{
		V1, V2
	}
}
