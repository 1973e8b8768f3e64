using System;

namespace C1.Win.C1Chart
{
	/// <summary>
	/// A user function y = f(x); the chart compiles function code into a class that implements it.
	/// </summary>
	public interface ISimpleFunction
	{
		double Calculate(double x);
	}

	/// <summary>
	/// A trend line calculated by user code.
	/// </summary>
	public interface ICustomTrendLine
	{
		/// <summary>Calculates the line from the series values.</summary>
		void Calculate(TrendLine trendLine, double[] x, double[] y);
		/// <summary>X values of the calculated line.</summary>
		double[] GetXValues();
		/// <summary>Y values of the calculated line.</summary>
		double[] GetYValues();
		/// <summary>Y value of the line at x.</summary>
		double GetY(double x);
		/// <summary>Text of the line in the legend.</summary>
		string Text { get; }
	}
}

namespace C1.Win.C1Chart
{
	/// <summary>Handles the DrawDataSeries event.</summary>
	public delegate void DrawDataSeriesEventHandler(object sender, DrawDataSeriesEventArgs e);
	/// <summary>Handles the DrawLegendEntry event.</summary>
	public delegate void DrawLegendEntryEventHandler(object sender, DrawLegendEntryEventArgs e);
	/// <summary>Handles the AxisScroll event.</summary>
	public delegate void AxisScrollEventHandler(object sender, AxisScrollEventArgs e);
	/// <summary>Handles the HighlightChanged event.</summary>
	public delegate void HighlightChangedEventHandler(object sender, HighlightChangedEventArgs e);
	/// <summary>Handles the DataChanged event of the chart data.</summary>
	public delegate void ChartDataEventHandler(object sender, ChartDataEventArgs e);
	/// <summary>Handles the DrawSeries event.</summary>
	public delegate void DrawSeriesEventHandler(object sender, DrawSeriesEventArgs e);
	/// <summary>Handles the events of a data series.</summary>
	public delegate void ChartDataSeriesEventHandler(object sender, ChartDataSeriesEventArgs e);
}
