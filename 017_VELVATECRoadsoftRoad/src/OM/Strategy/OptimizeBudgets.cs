using System.Collections.Generic;

namespace VELVATEC.Roadsoft.Road.OM.Strategy
{
    /// <summary>
    /// A strategy's optimization constraint: the least and most it may spend in a year, overall.
    /// </summary>
    public class OptimizeOverallBudget
    {
        public int ID { get; set; }
        public int StrategyID { get; set; }
        public int Year { get; set; }
        public long MinBudget { get; set; }
        public long MaxBudget { get; set; }
    }

    /// <summary>
    /// A strategy's optimization constraint: the least and most it may spend in a year on one surface subtype.
    /// </summary>
    public class OptimizeSubtypeBudget
    {
        public int ID { get; set; }
        public int StrategyID { get; set; }
        public int Year { get; set; }
        public long MinBudget { get; set; }
        public long MaxBudget { get; set; }
        public int SubtypeID { get; set; }
    }

    /// <summary>
    /// A strategy's optimization constraint: the least and most it may spend in a year on one treatment of one
    /// surface subtype.
    /// </summary>
    public class OptimizeTreatmentBudget
    {
        public int ID { get; set; }
        public int StrategyID { get; set; }
        public int Year { get; set; }
        public long MinBudget { get; set; }
        public long MaxBudget { get; set; }
        public int SubtypeID { get; set; }
        public int TreatmentID { get; set; }
    }

    /// <summary>Reads a strategy's constraints; Save replaces them all, and with optimized false only clears them.</summary>
    public interface IOptimizeOverallBudgetDAL
    {
        List<OptimizeOverallBudget> GetList(int strategyID);
        void Save(List<OptimizeOverallBudget> opts, int strategyID, bool optimized);
    }

    /// <summary>Reads a strategy's constraints; Save replaces them all, and with optimized false only clears them.</summary>
    public interface IOptimizeSubtypeBudgetDAL
    {
        List<OptimizeSubtypeBudget> GetList(int strategyID);
        void Save(List<OptimizeSubtypeBudget> opts, int strategyID, bool optimized);
    }

    /// <summary>Reads a strategy's constraints; Save replaces them all, and with optimized false only clears them.</summary>
    public interface IOptimizeTreatmentBudgetDAL
    {
        List<OptimizeTreatmentBudget> GetList(int strategyID);
        void Save(List<OptimizeTreatmentBudget> opts, int strategyID, bool optimized);
    }
}
