using System;
using System.Collections;
using System.Collections.Generic;

namespace C1.Chart
{
	// Interfaces of the FlexChart core (missing from the tree): the renderers talk to the controls through
	// them. Members are the ones the renderers call and the controls implement.

	/// <summary>
	/// Gives named styles of a chart element; a null name is the element's base style.
	/// </summary>
	public interface IStyleProvider
	{
		_Style GetStyle(string name);
		void SetStyle(_Style style, string name);
	}

	/// <summary>
	/// Converts a paint value to text and back (used by style serialization).
	/// </summary>
	public interface IBrushConverter
	{
		string Convert(object value);
		object ConvertBack(string value);
	}

	/// <summary>
	/// Stores named measurements of the last layout.
	/// </summary>
	public interface IMetricProvider
	{
		double GetMetric(string name);
		void SetMetric(string name, double value);
	}

	/// <summary>
	/// What every chart (cartesian, pie, tree map) gives its renderer.
	/// </summary>
	public interface IChartBase : IStyleProvider, IPalette
	{
		ILegend Legend { get; }
		string Header { get; set; }
		string Footer { get; set; }
		ChartSelectionMode SelectionMode { get; }
		int SelectedIndex { get; }
		_Margin GetMargin();
		void OnRendering(IRenderEngine engine, double w, double h);
		void OnRendered(IRenderEngine engine, double w, double h);
	}

	/// <summary>
	/// A cartesian chart as its renderer sees it.
	/// </summary>
	public interface IChart : IChartBase
	{
		IAxis AxisX { get; }
		IAxis AxisY { get; }
		IDataLabel DataLabel { get; }
		IList<ISeries> Series { get; set; }
		ISeries SelectedSeries { get; }
		ChartType ChartType { get; set; }
		Stacking Stacking { get; }
		string Binding { get; }
		string BindingX { get; }
		ISeries CreateSeries();
		List<IAxis> GetAxes();
		_Rect GetPlotRect();
		bool IsRotated();
		_Margin GetPlotMargin();
		List<object> GetXItems();
		object GetOption(string key);
		IList<IPlotArea> GetPlotAreas();
		void OnRenderingData(IRenderEngine engine);
		bool OnLabelRendering(IRenderEngine engine, ref string text, ISeries series, int pointIndex, ref double x, ref double y);
		void OnLabelRendered(IRenderEngine engine, string text, ISeries series, int pointIndex, double x, double y);
	}

	/// <summary>
	/// A chart axis: its settings, its range and its layout.
	/// </summary>
	public interface IAxis
	{
		IChart Chart { get; set; }
		AxisType AxisType { get; }
		Position Position { get; }
		double Min { get; }
		double Max { get; }
		bool LabelMin { get; }
		bool LabelMax { get; }
		bool Reversed { get; }
		double LogBase { get; }
		double MajorUnit { get; }
		double MinorUnit { get; }
		double Origin { get; }
		string Title { get; }
		string Format { get; }
		bool Labels { get; }
		double LabelAngle { get; }
		AxisLabelAlignment LabelAlignment { get; }
		AxisLabelAlignment GroupTitleAlignment { get; }
		OverlappingLabels OverlappingLabels { get; }
		int StaggeredLines { get; }
		bool AxisLine { get; }
		bool MajorGrid { get; }
		bool MinorGrid { get; }
		TickMark MajorTickMarks { get; }
		TickMark MinorTickMarks { get; }
		double TickLength { get; }
		TimeUnits TimeUnit { get; }
		IEnumerable ItemsSource { get; }
		string Binding { get; }
		string GroupNames { get; }
		IAxisGroupProvider GroupProvider { get; }
		int GroupVisibilityLevel { get; }
		AxisGroupSeparator GroupSeparator { get; }
		Dictionary<double, string> CustomLabels { get; }
		string PlotAreaName { get; }
		_Rect Rect { get; }
		_Size AnnoSize { get; }
		_Size DesiredSize { get; set; }
		bool HasOrigin { get; set; }

		double GetMin();
		double GetMax();
		double Convert(double value);
		double ConvertBack(double value);
		double GetHeight(IRenderEngine engine, double maxw);
		void Layout(_Rect axisRect, _Rect plotRect);
		void Render(IRenderEngine engine);
		List<double> GetValues();
		void RenderPolar(IRenderEngine engine, IRadarChart radarChart);
		_Style GetGroupStyle();
		void UpdateActualLimits(DataType? dataType, double dataMin, double dataMax, List<string> labels = null, List<double> values = null);
	}

	/// <summary>
	/// Extra settings an axis may give its renderer.
	/// </summary>
	public interface AxisExtension
	{
		double TitleAngle { get; }
		ICustomFormatter Formatter { get; }
		bool RoundLimits { get; }
		double LeftExtent { get; }
		double RightExtent { get; }
		double TopExtent { get; }
		double BottomExtent { get; }
		/// <summary>Whether the axis shows a header (group titles) at its start.</summary>
		bool AnnotationFlag { get; }
	}

	/// <summary>
	/// An axis that takes part in its own drawing: it may cancel it and hears when it is done.
	/// </summary>
	public interface ICustomRendering
	{
		bool OnRendering(IRenderEngine engine);
		void OnRendered(IRenderEngine engine);
	}

	/// <summary>
	/// A numeric range the axis renderer may be limited to.
	/// </summary>
	public interface IRange
	{
		string Name { get; }
		double Min { get; }
		double Max { get; }
	}

	/// <summary>
	/// A data series as its plotter sees it.
	/// </summary>
	public interface ISeries
	{
		IChart Chart { get; set; }
		string Name { get; }
		ChartType? ChartType { get; }
		SeriesVisibility Visibility { get; set; }
		int SymbolSize { get; }
		SymbolMarker SymbolMarker { get; }
		IAxis AxisX { get; }
		IAxis AxisY { get; }
		string Binding { get; }
		string BindingX { get; }
		IDataLabel DataLabel { get; }
		bool HasCustomSymbol { get; }

		double[] GetValues(int dim);
		DataType GetDataType(int dim);
		object GetItem(int index);
		bool OnRendering(IRenderEngine engine);
		void OnRendered(IRenderEngine engine);
		bool OnSymbolRendering(IRenderEngine engine, int index, double x, double y);
		void OnSymbolRendered(IRenderEngine engine, int index, double x, double y);

		int GetLegendItemLength();
		string GetLegendItemName(int index);
		_Style GetLegendItemStyle(int index);
		object GetLegendItemImageSource(int index, ref _Size size);
		string GetLegendItemGroup(int index);
	}

	/// <summary>
	/// The data labels of a chart or series.
	/// </summary>
	public interface IDataLabel
	{
		LabelPosition Position { get; }
		string Content { get; }
		bool Border { get; }
		int Offset { get; }
		int Angle { get; }
		bool ConnectingLine { get; }
		LabelOverlapping Overlapping { get; }
		LabelOverlappingOptions OverlappingOptions { get; }
		int MaxAutoLabels { get; }
		int MaxWidth { get; }
		int MaxLines { get; }
		ContentOptions ContentOptions { get; }
	}

	/// <summary>
	/// What happens to data labels that overlap.
	/// </summary>
	public enum LabelOverlapping
	{
		Show,
		Hide,
	}

	/// <summary>
	/// How a data label longer than its MaxWidth is fitted.
	/// </summary>
	public enum ContentOptions
	{
		None,
		Trim,
		WordWrap,
	}

	/// <summary>
	/// A pie chart as the legend sees it.
	/// </summary>
	public interface IPieChart : IChartBase
	{
		double[] GetValues();
		string[] GetNames();
		string[] GetLegendLabels();
		IPieDataLabel DataLabel { get; }
		object GetItem(int index);
		double GetSum();
		bool OnSliceRendering(IRenderEngine engine, double centerX, double centerY, int index, double r, double ir, double angle, double sweep);
		void OnSliceRendered(IRenderEngine engine, double centerX, double centerY, int index, double r, double ir, double angle, double sweep);
		bool OnLabelRendering(IRenderEngine engine, ref string text, double lcx, double lcy, int index, double r, double ir, double angle, double sweep);
		void OnLabelRendered(IRenderEngine engine, string text, double lcx, double lcy, int index, double r, double ir, double angle, double sweep);
	}

	/// <summary>
	/// A pie chart with several pies (one per binding).
	/// </summary>
	public interface IMultiPieChart
	{
		int NGroups { get; }
		double[] GetValues(int group);
		string GetGroupName(int group);
	}

	/// <summary>
	/// The data labels of a pie chart.
	/// </summary>
	public interface IPieDataLabel
	{
		PieLabelPosition Position { get; }
		string Content { get; }
		bool Border { get; }
		int Offset { get; }
		bool ConnectingLine { get; }
		PieLabelOverlapping Overlapping { get; }
	}

	/// <summary>
	/// Where the labels of a pie sit.
	/// </summary>
	public enum PieLabelPosition
	{
		None,
		Inside,
		Center,
		Outside,
		Radial,
		Circular,
		Auto,
	}

	/// <summary>
	/// What happens to pie labels that don't fit their slices.
	/// </summary>
	public enum PieLabelOverlapping
	{
		Default,
		Hide,
		Trim,
	}

	/// <summary>
	/// A pie chart that animates its slices: the renderer asks it for the values to show.
	/// </summary>
	public interface IPieAnimationHost
	{
		bool IsAnimating { get; }
		double AnimationProgress { get; }
		object DataSource { get; }
		void Animate(RenderContext context);
		double[] GetAnimatedValues(double[] values);
	}

	/// <summary>
	/// What a pie render pass drew: the values and the angles of the slices.
	/// </summary>
	public class RenderContext
	{
		public double[] Values { get; set; }
		public double StartAngle { get; set; }
		public double Sum { get; set; }
	}

	/// <summary>
	/// A tree map as the legend sees it.
	/// </summary>
	public interface ITreeMap : IChartBase
	{
		System.Collections.IEnumerable Items { get; }
		string Binding { get; }
		string BindingName { get; }
		IDataLabel DataLabel { get; }
		string[] GetLegendLabels();
		bool OnLabelRendering(IRenderEngine engine, ref string text, object item, _Point pt);
		void OnLabelRendered(IRenderEngine engine, string text, object item, _Point pt);
		void OnNodeRendering(IRenderEngine engine, object item, double x, double y, double width, double height, int depth, bool isTitle);
		void OnNodeRendered(IRenderEngine engine, object item, double x, double y, double width, double height, int depth, bool isTitle);
	}

	/// <summary>
	/// How a tree map lays out its nodes.
	/// </summary>
	public enum TreeMapType
	{
		Squarified,
		Horizontal,
		Vertical,
	}

	/// <summary>
	/// A pie made of tree items (sunburst): the item at a slice index.
	/// </summary>
	internal interface IPieItemLookup
	{
		TreeItem GetAt(int index);
	}

	/// <summary>
	/// The legend as its renderer sees it.
	/// </summary>
	public interface ILegend
	{
		Position Position { get; }
		Orientation Orientation { get; }
		string Title { get; }
		TextWrapping TextWrapping { get; }
		int ItemMaxWidth { get; }
		bool Reversed { get; }
		Position GetPosition(double w, double h);
		_Size GetDesiredSize(IRenderEngine engine, double width, double height);
		void Render(IRenderEngine engine, Position pos, _Rect rect);
		int HitTest(double x, double y);
	}

	/// <summary>
	/// A legend that can scroll its items.
	/// </summary>
	public interface IScrollableLegend
	{
		LegendScrollBars ScrollBars { get; }
		void ScrollArea(_Rect scrollBar, int min, int max, int lchange);
		void HideScroll();
		int ScrollOffset { get; set; }
		_Size ScrollBarExtent { get; }
	}

	/// <summary>
	/// One cell of a chart's plot-area grid.
	/// </summary>
	public interface IPlotArea
	{
		string Name { get; }
		int Row { get; }
		int Column { get; }
		GridLength Width { get; }
		GridLength Height { get; }
		_Rect Rect { get; set; }
	}

	/// <summary>
	/// Takes hit regions from outside plotters.
	/// </summary>
	/// <summary>
	/// A series whose legend items are drawn as different chart types.
	/// </summary>
	public interface IChartTypeItemProvider
	{
		ChartType GetChartType(int index);
	}

	/// <summary>
	/// A series that shows only some of its points (the others get no data label).
	/// </summary>
	public interface FilterableSeries
	{
		bool FilterSelectedItem(DataPoint dp);
	}

	/// <summary>
	/// Takes hit regions from outside plotters.
	/// </summary>
	public interface IHitTester
	{
		void Add(_Rect rect, int seriesIdx, int pointIdx, double x, double y);
	}

	/// <summary>
	/// A chart that animates its series and axes.
	/// </summary>
	public interface AnimatedChart
	{
		bool ADActivated { get; }
		double ADLevel { get; }
		double[] AnimateArray(double[] array, AxisType axisType, ISeries series);
		ISeries[] GetCurrentItems();
		bool LoadChartAnimationEnabled { get; }
		bool IsCurrentItem(ISeries series);
	}

	/// <summary>
	/// A render engine that draws the chart on its own surface.
	/// </summary>
	public interface ICustomRenderEngine
	{
		void Attach(ISupportCustomRenderEngine chart);
		void Detach();
	}

	/// <summary>
	/// A chart that can hand its drawing to a custom engine.
	/// </summary>
	public interface ISupportCustomRenderEngine
	{
		void Attach(ICustomRenderEngine engine);
		void Render(IRenderEngine engine, int w, int h);
		void Detach();
	}

	/// <summary>
	/// A series that brings axes of its own.
	/// </summary>
	public interface IAxesProvider
	{
		List<IAxis> GetAxes();
	}
}

namespace C1.Chart.Plotters
{
	/// <summary>
	/// Draws the series of one chart type.
	/// </summary>
	public interface IPlotter
	{
		HitTester HitTester { get; set; }
		_Rect AdjustLimits(_Rect dataRect, DataType? xType, DataType? yType);
		void AdjustLayout();
		void PlotSeries(IRenderEngine engine, ISeries series);
		void Clear();
	}
}

namespace C1.Chart
{
	/// <summary>
	/// Where lines separate the label groups of an axis.
	/// </summary>
	public enum AxisGroupSeparator
	{
		None,
		Grid,
		Horizontal,
		Vertical,
	}

	/// <summary>
	/// Gives the label groups of a numeric or date axis for a range of values.
	/// </summary>
	public interface IAxisGroupProvider
	{
		int GetLevels(IRange range);
		IList<IRange> GetRanges(IRange range, int level);
	}

	/// <summary>
	/// A group provider that also names its levels.
	/// </summary>
	public interface IAxisGroupHeaderProvider
	{
		string GetHeader(int level);
	}

	/// <summary>
	/// A chart that may restyle axis parts before they are drawn.
	/// </summary>
	public interface IStyleConverter
	{
		void Convert(IAxis axis, _Style style, string name);
	}

	/// <summary>
	/// An axis items source that formats the label of a value itself.
	/// </summary>
	public interface IFormatValue
	{
		string Format(double value);
	}
}

namespace C1.Chart
{
	/// <summary>
	/// A radar (polar) chart: its axes run around a center.
	/// </summary>
	public interface IRadarChart : IChart
	{
		_Point Center { get; }
		double Radius { get; }
		bool IsPolar { get; }
		double StartAngle { get; }
		bool Reversed { get; }
		_Point Convert(_Point pt);
		double ConvertAngle(double angle);
	}

	/// <summary>
	/// A histogram series: its bin width and normal curve.
	/// </summary>
	public interface IHistogramSeries
	{
		double BinWidth { get; }
		INormalCurve NormalCurve { get; }
	}

	/// <summary>
	/// The normal curve drawn over a histogram.
	/// </summary>
	public interface INormalCurve
	{
		bool Visible { get; }
	}
}
