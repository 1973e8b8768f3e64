using System.Collections.Generic;
using VELVATEC.Roadsoft.Road.OM.Strategy;

namespace VELVATEC.Roadsoft.Road
{
    /// <summary>
    /// Only fixes the chart to ChartData.AvgBRATETOR; the strategies and data manager pass straight to
    /// the base form.
    /// </summary>
    public class AvgBRATETORCompareForm : StrategyChartCompareForm
    {
        public AvgBRATETORCompareForm(List<Strategy> comparisonStrategies, StrategyDataManager sdm) : base(comparisonStrategies, sdm, ChartData.AvgBRATETOR) { }
    }
}
