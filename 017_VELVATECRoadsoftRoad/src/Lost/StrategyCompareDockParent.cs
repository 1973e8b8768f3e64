using System;
using System.Collections.Generic;
using VELVATEC.Roadsoft.Shared;

namespace VELVATEC.Roadsoft.Road
{
    /// <summary>
    /// The window that compares strategies side by side. Lost: no file holds it, so opening it raises.
    /// </summary>
    public class StrategyCompareDockParent : RSLDCBaseDockableForm
    {
        public StrategyCompareDockParent(List<OM.Strategy.Strategy> strategies, StrategyDataManager dataManager)
        {
            throw new NotSupportedException("StrategyCompareDockParent is lost.");
        }

        public static void OpenComparison(StrategyDataManager dataManager, bool fromDesign)
        {
            throw new NotSupportedException("StrategyCompareDockParent.OpenComparison is lost.");
        }
    }
}
