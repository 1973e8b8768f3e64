using System;
using System.Collections.Generic;

namespace VELVATEC.Roadsoft.Road.OM.Strategy
{
    /// <summary>The data access objects of the strategy model, one per table group.</summary>
    public interface IStrategyDALs
    {
        /// <summary>
        /// Each property gives the data access object for one table group; the strategy model
        /// reaches its tables only through these.
        /// </summary>
        IOptimizeOverallBudgetDAL OptimizeOverallBudget { get; }
        IOptimizeSubtypeBudgetDAL OptimizeSubtypeBudget { get; }
        IOptimizeTreatmentBudgetDAL OptimizeTreatmentBudget { get; }
        IPlanDAL Plan { get; }
        IPlannerDAL Planner { get; }
        IProjectDAL Project { get; }
        ISegmentDAL Segment { get; }
        IStrategyDAL Strategy { get; }
        ISurfaceSubtypeDAL SurfaceSubtype { get; }
        ITreatmentDAL Treatment { get; }
    }

    public interface IStrategyDAL
    {
        Strategy Load(int stratID);
        Strategy Load(string name);
        List<Strategy> GetList();
        void Delete(int id);
        string InUse(int id);
        void Save(Strategy strat);
    }

    public interface ISegmentDAL
    {
        void Delete(int strategyID, int projectID);
        /// <summary>
        /// The filter ID is 16-bit and the strategy ID 32-bit.
        /// </summary>
        List<Segment> GetList(Int16 FilterID, Int32 stratID);
        List<Segment> GetList(int strategyID);
        Segment Load(int strategyID, int segmentID);
        void Save(Segment seg);
        void Save(List<Segment> segs, int strategyID);
    }

    public interface ISurfaceSubtypeDAL
    {
        void Delete(int strategyID, int subtypeID);
        List<SurfaceSubtype> GetList();
        List<SurfaceSubtype> GetListFromStrategy(int strategyID);
        SurfaceSubtype Load(int strategyID, int subtypeID);
        void Save(List<SurfaceSubtype> ssts, int strategyID);
        void Save(SurfaceSubtype sst);
    }

    public interface ITreatmentDAL
    {
        List<Treatment> GetSubTypeList(int subTypeID);
        List<Treatment> GetStratList(int strategyID);
        /// <summary>
        /// Only the list save takes the optimized flag; the single-treatment save has none.
        /// </summary>
        void Save(List<Treatment> treats, int strategyID, bool optimized);
        void Save(Treatment treat);
    }

    public interface IPlanDAL
    {
        /// <summary>
        /// Plans are listed by a Strategy object, where the other lists take an ID.
        /// </summary>
        List<Plan> GetList(Strategy strategy);
        void Save(List<Plan> plans, int strategyID);
        void Save(Plan plan);
    }

    public interface IProjectDAL
    {
        void Delete(int strategyID, int projectID);
        List<Project> GetList(int strategyID);
        Project Load(int strategyID, int projectID);
        /// <summary>
        /// Unlike the other list saves, this one takes no strategy ID.
        /// </summary>
        void Save(List<Project> projs);
        void Save(Project proj);
    }
}
