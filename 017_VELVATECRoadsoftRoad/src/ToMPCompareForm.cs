/*
 * Fixes the strategy comparison chart to ChartData.ToMP; the strategies and data manager pass
 * unchanged to the base form.
 */
using System.Collections.Generic;
using VELVATEC.Roadsoft.Road.OM.Strategy;

namespace VELVATEC.Roadsoft.Road
{
    public class ToMPCompareForm : StrategyChartCompareForm
    {
        public ToMPCompareForm(List<Strategy> comparisonStrategies, StrategyDataManager sdm) : base(comparisonStrategies, sdm, ChartData.ToMP) { }
    }
}
