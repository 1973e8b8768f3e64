using System.Linq;

namespace VELVATEC.Roadsoft.Road.OM.Strategy
{
    /// <summary>
    /// One year's use of a treatment on a subtype in a strategy (table Strategy_Plan).
    /// </summary>
    public class Plan
    {
        public Plan(Strategy strategy)
        {
            Strategy = strategy;
            StrategyID = strategy?.StrategyID ?? 0;
        }

        public Strategy Strategy { get; private set; }
        public int ID { get; set; }
        public int StrategyID { get; set; }
        public int SubTypeID { get; set; }
        public int TreatmentID { get; set; }
        public int ProjectID { get; set; }
        public int Year { get; set; }
        public decimal LaneMiles { get; set; }
        public bool Projects { get; set; }
        public bool Optimized { get; set; }
        public decimal CostPerLaneMile { get; set; }
        public int TreatmentType { get; set; }
        /// <summary>The lane-miles the planner's projects apply of this plan.</summary>
        public decimal Applied { get; set; }
        /// <summary>The lane-miles this plan may still treat.</summary>
        public decimal Remaining { get; set; }

        /// <summary>The strategy's treatment of this plan (its treatment on its subtype).</summary>
        public Treatment Treatment
        {
            get { return Strategy?.Treatments.FirstOrDefault(t => t.TreatmentID == TreatmentID && t.SubTypeID == SubTypeID); }
        }

        /// <summary>The strategy's subtype of this plan.</summary>
        public SurfaceSubtype Subtype
        {
            get { return Strategy?.SubTypes.FirstOrDefault(s => s.ID == SubTypeID); }
        }
    }
}
