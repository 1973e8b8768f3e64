using System;
using VELVATEC.Roadsoft.Core.Filter;
using VELVATEC.Roadsoft.Shared;

namespace VELVATEC.Roadsoft.Road
{
    /// <summary>
    /// The chart of the road rating history over the years of a filter's segments. Lost: no file holds it or
    /// the query behind it, so opening it raises.
    /// </summary>
    public class RoadHistoryTrendForm : RSLDCBaseForm
    {
        public RoadHistoryTrendForm(RoadModuleManager roadModuleManager, RoadModuleSettings settings, short filterID, string filterName)
        {
            throw new NotSupportedException("RoadHistoryTrendForm is lost.");
        }
    }

    /// <summary>
    /// The chart of the surface condition trend between two years of the filtered segments. Lost: no file
    /// holds it or the query behind it, so opening it raises.
    /// </summary>
    public class SurfaceConditionTrendDisplayForm : RSLDCBaseForm
    {
        public SurfaceConditionTrendDisplayForm(SurfaceConditionTrendFormSettings settings, FilterBuilder filterBuilder, short yearFrom, short yearTo)
        {
            throw new NotSupportedException("SurfaceConditionTrendDisplayForm is lost.");
        }
    }
}
