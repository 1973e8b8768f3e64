using System.Collections.Generic;
using System.Drawing;

namespace VELVATEC.Roadsoft.Road.OM.Strategy
{
    /// <summary>A chart of one strategy's data by year (StrategyChartData and its charts).</summary>
    public interface IStrategyChartData
    {
    }

    /// <summary>A strategy chart that several strategies can be compared on (StrategyCompareChartData).</summary>
    public interface IStrategyComparableChart
    {
    }

    /// <summary>A strategy chart drawn as bars: the color of each series and whether the bars stack.</summary>
    public interface IStrategyBarChart
    {
        List<Color> BarColor { get; }
        bool IsStackedBarChart { get; }
    }

    /// <summary>A strategy chart drawn as a line with points: the line's and the points' colors.</summary>
    public interface IStrategyXYPlotChart
    {
        Color LineColor { get; }
        Color DotColor { get; }
    }
}
