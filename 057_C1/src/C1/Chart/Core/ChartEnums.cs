using System;

namespace C1.Chart
{
	// Enumerations of the FlexChart core whose declarations were missing; members are the ones the charts use.

	public enum ChartType
	{
		Column,
		Bar,
		Line,
		Scatter,
		LineSymbols,
		Area,
		Bubble,
		Candlestick,
		HighLowOpenClose,
		Spline,
		SplineSymbols,
		SplineArea,
		Step,
		StepSymbols,
		StepArea,
		Funnel,
		Histogram,
		RangedHistogram,
		Rectangle,
	}

	public enum Stacking
	{
		None,
		Stacked,
		Stacked100pc,
	}

	public enum AxisType
	{
		X,
		Y,
	}

	public enum DataType
	{
		Number,
		Date,
		String,
		Bool,
	}

	public enum ChartElement
	{
		PlotArea,
		AxisX,
		AxisY,
		ChartArea,
		Legend,
		Header,
		Footer,
		Series,
		SeriesSymbol,
		DataLabel,
		None,
	}

	public enum ChartSelectionMode
	{
		None,
		Series,
		Point,
	}

	public enum ChartSmoothingMode
	{
		Auto,
		Default,
		HighSpeed,
	}

	public enum BindingMode
	{
		NotSet,
		CurrencyManager,
		Reflection,
	}

	public enum MeasureOption
	{
		X,
		Y,
		XY,
	}

	public enum LabelPosition
	{
		None,
		Left,
		Top,
		Right,
		Bottom,
		Center,
		Auto,
		Inside,
		Outside,
		Radial,
		Circular,
	}

	public enum SymbolMarker
	{
		Dot,
		Box,
		Circle,
		Square,
		OpenTri,
		OpenInvertedTri,
		OpenDiamond,
	}

	public enum TimeUnits
	{
		None,
		Day,
		Week,
		Month,
		Quarter,
		Year,
	}

	public enum LegendScrollBars
	{
		None,
		Vertical,
	}

	[Flags]
	public enum LabelOverlappingOptions
	{
		OverlapDataPoints = 0,
		CheckPoint = 1,
		CheckLabel = 2,
	}

	[Flags]
	public enum PlotterFlags
	{
		None = 0,
		Lines = 1,
		Symbols = 2,
		Splines = 4,
		Step = 8,
		Candle = 16,
	}

	[Flags]
	public enum AnimationSettings
	{
		None = 0,
		Load = 1,
		Update = 2,
		AxesLoad = 4,
		AxesUpdate = 8,
		All = Load | Update | AxesLoad | AxesUpdate,
	}

	public enum AnimationDirection
	{
		Default,
		X,
		Y,
	}

	public enum Easing
	{
		Linear,
		EaseInQuad,
		EaseOutQuad,
		EaseInOutQuad,
		EaseInCubic,
		EaseOutCubic,
		EaseInOutCubic,
	}
}

namespace C1.Chart
{
	/// <summary>
	/// How the series of a radar chart are drawn.
	/// </summary>
	public enum RadarChartType
	{
		Area,
		Line,
		LineSymbols,
		Scatter,
	}
}

namespace C1.Chart
{
	/// <summary>
	/// Line pattern of a chart style; each pattern stands for a dash pattern in line widths.
	/// </summary>
	public enum LinePatternEnum
	{
		Solid,
		Dash,
		Dot,
		DashDot,
		DashDotDot,
	}
}
