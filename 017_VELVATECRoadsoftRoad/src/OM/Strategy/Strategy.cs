using System;
using System.Collections.Generic;
using System.Linq;

namespace VELVATEC.Roadsoft.Road.OM.Strategy
{
    /// <summary>
    /// A pavement strategy (table dbo.Strategy, stored by PM_Strategy_Save): the network filter it runs on, the
    /// years it plans, its inflation, and the subtypes, treatments, plans and budget constraints that belong to it.
    /// The lists are read through <see cref="DAL.OMDAL"/>.Strategy.
    /// </summary>
    public class Strategy
    {
        /// <summary>
        /// How much of a strategy is read. The callers name it in several spellings; all read the strategy's
        /// lists (treatments, segments, plans and budget constraints). StrategyButNotSubTypesNorDecisionTreeParameters
        /// leaves the subtypes as they are, as every kind does here.
        /// </summary>
        public enum LoadType
        {
            Dynamic,
            Full = Dynamic,
            Complete = Dynamic,
            Everything = Dynamic,
            WithSections = Dynamic,
            Load = Dynamic,
            StrategyButNotSubTypesNorDecisionTreeParameters = Dynamic
        }

        // The default (new, unsaved) strategy; the ID of a saved one comes from PM_Strategy_Save. Chosen values:
        // no file shows them, and 0 is the ID the DAL never sends to the database.
        public const int DEFAULT_STRATEGY_ID = 0;
        public const string DEFAULT_STRATEGY_NAME = "New Strategy";
        public const Int16 DEFAULT_NETWORK_ID = 0;
        public const string DEFAULT_NETWORK_NAME = "";

        private List<SurfaceSubtype> _SubTypes;
        private List<Treatment> _Treatments;
        private List<Plan> _Plans;
        private List<Segment> _Segments;
        private List<OptimizeOverallBudget> _ConstraintsOverallBudget;
        private List<OptimizeSubtypeBudget> _ConstraintsSubtypeBudget;
        private List<OptimizeTreatmentBudget> _ConstraintsTreatmentBudget;

        public Strategy()
        {
        }

        public Strategy(int strategyID, string strategyName, Int16 filterID, string filterName, string memo, int years,
                        int baseYear, double inflation, DateTime dateRun, bool optimized, bool projects)
        {
            StrategyID = strategyID;
            StrategyName = strategyName;
            FilterID = filterID;
            FilterName = filterName;
            Memo = memo;
            Years = years;
            BaseYear = baseYear;
            Inflation = inflation;
            DateRun = dateRun;
            Optimized = optimized;
            Projects = projects;
        }

        #region Stored fields
        public int StrategyID { get; set; }
        public int ID { get { return StrategyID; } }
        public string StrategyName { get; set; }
        public Int16 FilterID { get; set; }
        public string FilterName { get; set; }
        public string Memo { get; set; }
        public int Years { get; set; }
        public int BaseYear { get; set; }
        /// <summary>Yearly inflation, in percent.</summary>
        public double Inflation { get; set; }
        public DateTime DateRun { get; set; }
        public bool Optimized { get; set; }
        public bool Projects { get; set; }
        public bool NewAndUnsaved { get; set; }
        public bool Modified { get; set; }
        /// <summary>Whether budgets stay the same every year instead of growing with inflation.</summary>
        public bool InflationBudgetConstant { get; set; }
        #endregion

        #region Lists
        /// <summary>The strategy's surface subtypes, each with its Use flag.</summary>
        public List<SurfaceSubtype> SubTypes
        {
            get { return _SubTypes ?? (_SubTypes = DAL.OMDAL.Strategy.SurfaceSubtype.GetListFromStrategy(StrategyID)); }
            set { _SubTypes = value; }
        }

        /// <summary>The subtypes (the same list as <see cref="SubTypes"/>).</summary>
        public List<SurfaceSubtype> SST { get { return SubTypes; } }

        public List<Treatment> Treatments
        {
            get { return _Treatments ?? (_Treatments = DAL.OMDAL.Strategy.Treatment.GetStratList(StrategyID)); }
            set { _Treatments = value; }
        }

        /// <summary>The treatments the optimizer may use: those of the subtypes in use.</summary>
        public List<Treatment> TreatmentsOptimized
        {
            get
            {
                var used = new HashSet<int>(SubTypes.Where(s => s.Use).Select(s => s.ID));
                return Treatments.Where(t => t.Use && used.Contains(t.SubTypeID)).ToList();
            }
        }

        public List<Plan> Plans
        {
            get { return _Plans ?? (_Plans = StrategyID == DEFAULT_STRATEGY_ID ? new List<Plan>() : DAL.OMDAL.Strategy.Plan.GetList(this)); }
            set { _Plans = value; }
        }

        public List<Segment> Segments
        {
            get { return _Segments ?? (_Segments = DAL.OMDAL.Strategy.Segment.GetList(StrategyID)); }
            set { _Segments = value; }
        }

        public List<OptimizeOverallBudget> ConstraintsOverallBudget
        {
            get { return _ConstraintsOverallBudget ?? (_ConstraintsOverallBudget = DAL.OMDAL.Strategy.OptimizeOverallBudget.GetList(StrategyID)); }
            set { _ConstraintsOverallBudget = value; }
        }

        public List<OptimizeSubtypeBudget> ConstraintsSubtypeBudget
        {
            get { return _ConstraintsSubtypeBudget ?? (_ConstraintsSubtypeBudget = DAL.OMDAL.Strategy.OptimizeSubtypeBudget.GetList(StrategyID)); }
            set { _ConstraintsSubtypeBudget = value; }
        }

        public List<OptimizeTreatmentBudget> ConstraintsTreatmentBudget
        {
            get { return _ConstraintsTreatmentBudget ?? (_ConstraintsTreatmentBudget = DAL.OMDAL.Strategy.OptimizeTreatmentBudget.GetList(StrategyID)); }
            set { _ConstraintsTreatmentBudget = value; }
        }

        /// <summary>
        /// The budget limits the optimizer reads, one per year, subtype and treatment (built by
        /// <see cref="LoadOptimizerConstraints"/>).
        /// </summary>
        public List<OptimizerConstraint> ConstraintsOptimizer { get; private set; } = new List<OptimizerConstraint>();

        /// <summary>Per plan year (1 = the first year after the base year), the factor costs grow by.</summary>
        public Dictionary<int, double> InflationMultiplier { get; private set; } = new Dictionary<int, double>();

        /// <summary>Per calendar year, the lane-miles of the network by subtype, BRATETOR and rating, after treatments.</summary>
        public Dictionary<int, List<Summary>> StateMatrix { get; private set; } = new Dictionary<int, List<Summary>>();

        /// <summary>Per calendar year, the lane-miles of the network before that year's treatments.</summary>
        public Dictionary<int, List<Summary>> StateMatrix_preTreatment { get; private set; } = new Dictionary<int, List<Summary>>();

        /// <summary>The network at the base year, before any treatment (empty until the state is built).</summary>
        public List<Summary> InitialStateVector
        {
            get
            {
                List<Summary> state;
                return StateMatrix_preTreatment.TryGetValue(BaseYear, out state) ? state : new List<Summary>();
            }
        }

        /// <summary>The network of the strategy's filter, by subtype and BRATETOR.</summary>
        public List<Summary> FilterSummary { get; private set; }
        #endregion

        #region Methods
        public static Strategy Load(int strategyID)
        {
            return DAL.OMDAL.Strategy.Strategy.Load(strategyID);
        }

        public static Strategy Load(string name)
        {
            return DAL.OMDAL.Strategy.Strategy.Load(name);
        }

        public static List<Strategy> GetList()
        {
            return DAL.OMDAL.Strategy.Strategy.GetList();
        }

        public void Save()
        {
            DAL.OMDAL.Strategy.Strategy.Save(this);
        }

        /// <summary>The strategy's subtypes with their Use flags.</summary>
        public List<SurfaceSubtype> GetSubtypeIDsAndUseValues()
        {
            return SubTypes;
        }

        /// <summary>Reads the subtypes of the strategy again.</summary>
        public void LoadSubTypes()
        {
            _SubTypes = DAL.OMDAL.Strategy.SurfaceSubtype.GetListFromStrategy(StrategyID);
        }

        /// <summary>
        /// Joins the three budget lists into the rows the optimizer reads: one row per treatment budget, carrying its
        /// subtype's and its year's limits; then one per subtype budget without treatment rows; then one per year.
        /// The optimizer takes the first row that matches a year (overall), a year and subtype (subtype limits), or a
        /// year, subtype and treatment (treatment limits).
        /// </summary>
        public void LoadOptimizerConstraints()
        {
            var rows = new List<OptimizerConstraint>();
            Func<int, OptimizeOverallBudget> overall = year => ConstraintsOverallBudget.FirstOrDefault(o => o.Year == year)
                                                                ?? ConstraintsOverallBudget.FirstOrDefault(o => o.Year == 0);
            Func<int, int, OptimizeSubtypeBudget> subtype = (year, sub) => ConstraintsSubtypeBudget.FirstOrDefault(o => o.Year == year && o.SubtypeID == sub)
                                                                ?? ConstraintsSubtypeBudget.FirstOrDefault(o => o.Year == 0 && o.SubtypeID == sub);
            Func<int, int, int, OptimizeTreatmentBudget> treatment = (year, sub, treat) => ConstraintsTreatmentBudget.FirstOrDefault(o => o.Year == year && o.SubtypeID == sub && o.TreatmentID == treat)
                                                                ?? ConstraintsTreatmentBudget.FirstOrDefault(o => o.Year == 0 && o.SubtypeID == sub && o.TreatmentID == treat);
            foreach (int year in Enumerable.Range(0, Years + 1))
            {
                var o = overall(year);
                foreach (var sub in SubTypes.Where(s => s.Use))
                {
                    var st = subtype(year, sub.ID);
                    foreach (var treat in Treatments.Where(t => t.SubTypeID == sub.ID))
                    {
                        var tr = treatment(year, sub.ID, treat.TreatmentID);
                        rows.Add(new OptimizerConstraint
                        {
                            Year = year,
                            SubTypeID = sub.ID,
                            TreatmentID = treat.TreatmentID,
                            MinBudget = o?.MinBudget ?? 0,
                            MaxBudget = o?.MaxBudget ?? 0,
                            ST_MinBudget = st?.MinBudget ?? 0,
                            ST_MaxBudget = st?.MaxBudget ?? 0,
                            TR_MinBudget = tr?.MinBudget ?? 0,
                            TR_MaxBudget = tr?.MaxBudget ?? 0
                        });
                    }
                }
                rows.Add(new OptimizerConstraint { Year = year, MinBudget = o?.MinBudget ?? 0, MaxBudget = o?.MaxBudget ?? 0 });
            }
            ConstraintsOptimizer = rows;
        }

        /// <summary>
        /// The multiplier of each plan year, from the yearly inflation (in percent): plan year 1 is the base year,
        /// at its own cost, and each later year grows by the inflation once more: (1 + Inflation/100)^(year - 1).
        /// Years 0 to Years + 1 are set (year 0 as the base year).
        /// </summary>
        public void YearlyInflation_Build()
        {
            InflationMultiplier = Enumerable.Range(0, Years + 2)
                                            .ToDictionary(year => year, year => Math.Pow(1.0 + Inflation / 100.0, Math.Max(year - 1, 0)));
        }

        /// <summary>Sets each plan's cost per lane-mile from its treatment's cost and its year's inflation.</summary>
        public void UpdatePlanCosts()
        {
            if (InflationMultiplier.Count == 0)
                YearlyInflation_Build();
            foreach (var plan in Plans)
            {
                var treat = Treatments.FirstOrDefault(t => t.TreatmentID == plan.TreatmentID && t.SubTypeID == plan.SubTypeID);
                if (treat == null)
                    continue;
                double mult;
                plan.CostPerLaneMile = (decimal)treat.Cost * (decimal)(InflationMultiplier.TryGetValue(plan.Year, out mult) ? mult : 1.0);
            }
        }

        /// <summary>Reads what a strategy needs before its subtypes are chosen: its subtypes and treatments.</summary>
        public void PreLoad()
        {
            LoadSubTypes();
            _Treatments = null;
        }

        /// <summary>Reads the strategy's lists again: treatments, segments, plans and budget constraints.</summary>
        public void Load(LoadType loadType)
        {
            _Treatments = null;
            _Segments = null;
            _Plans = null;
            _ConstraintsOverallBudget = null;
            _ConstraintsSubtypeBudget = null;
            _ConstraintsTreatmentBudget = null;
            YearlyInflation_Build();
            LoadOptimizerConstraints();
        }

        /// <summary>Reads the strategy's lists again (as <see cref="Load(LoadType)"/>).</summary>
        public void Load()
        {
            Load(LoadType.Dynamic);
        }

        /// <summary>Reads the strategy's treatments again.</summary>
        public void LoadTreatments()
        {
            _Treatments = DAL.OMDAL.Strategy.Treatment.GetStratList(StrategyID);
        }

        /// <summary>Reads the strategy's plans again; with costs true their costs are set again too.</summary>
        public void LoadPlans(bool costs)
        {
            _Plans = StrategyID == DEFAULT_STRATEGY_ID ? new List<Plan>() : DAL.OMDAL.Strategy.Plan.GetList(this);
            if (costs)
                UpdatePlanCosts();
        }

        /// <summary>The name of the first planner that uses the strategy, or null/empty when none does.</summary>
        public static string InUse(int strategyID)
        {
            return DAL.OMDAL.Strategy.Strategy.InUse(strategyID);
        }

        public static void Delete(int strategyID)
        {
            DAL.OMDAL.Strategy.Strategy.Delete(strategyID);
        }

        /// <summary>
        /// Builds the network state of each plan year from the strategy's segments: the base year's lane-miles by
        /// subtype, BRATETOR and rating (as <see cref="FilterSummary_Build"/> counts them), then year by year each
        /// year's plans applied (<see cref="StateMatrix"/>) and the network aged one year along each subtype's
        /// deterioration curve into the next (<see cref="StateMatrix_preTreatment"/>). Keys are calendar years,
        /// plan year 1 being the base year.
        /// </summary>
        public void UpdateStateMatrix()
        {
            if (InflationMultiplier.Count == 0)
                YearlyInflation_Build();
            var pre = new Dictionary<int, List<Summary>>();
            var post = new Dictionary<int, List<Summary>>();
            List<Summary> state = BaseYearState();
            for (int year = 1; year <= Years; year++)
            {
                if (year > 1)
                    state = Age(state);
                pre[BaseYear + year - 1] = state;
                foreach (var plan in Plans.Where(p => p.Year == year && p.LaneMiles > 0))
                    state = Apply(state, plan);
                post[BaseYear + year - 1] = state;
            }
            StateMatrix_preTreatment = pre;
            StateMatrix = post;
        }

        /// <summary>The lane-miles of the strategy's segments by subtype, BRATETOR and current rating.</summary>
        private List<Summary> BaseYearState()
        {
            return Merge(Segments.GroupBy(seg => new { seg.SubTypeID, seg.Bratetor, Rating = (int)seg.RoadOM.CurrentRating })
                           .Select(g => new Summary
                           {
                               SubTypeID = g.Key.SubTypeID,
                               SubTypeName = g.First().SubTypeName,
                               Bratetor = g.Key.Bratetor,
                               Rating = g.Key.Rating,
                               LaneMiles = g.Sum(seg => seg.LaneMiles),
                               RALLANEX_Desc = g.First().RoadOM.SurfaceSubtype.SurfaceType
                           }));
        }

        /// <summary>The rating map of a subtype's curve; none when the strategy does not hold the subtype.</summary>
        private List<RatingBRATETORPair> SubtypeMap(int subTypeID)
        {
            var sub = SubTypes.FirstOrDefault(s => s.ID == subTypeID);
            return sub == null ? new List<RatingBRATETORPair>() : RatingMap(sub.CurveID);
        }

        /// <summary>
        /// One year on: each cell's BRATETOR drops by one and its rating becomes the curve's rating at the new
        /// BRATETOR (past the curve's end the rating of its lowest BRATETOR, above its top the rating it had); a
        /// rating never rises without a treatment.
        /// </summary>
        private List<Summary> Age(List<Summary> state)
        {
            var aged = state.Select(sm =>
            {
                var map = SubtypeMap(sm.SubTypeID);
                int bratetor = sm.Bratetor - 1;
                int rating = sm.Rating;
                if (map.Count > 0)
                {
                    var pair = map.FirstOrDefault(p => p.BRATETOR == bratetor);
                    if (pair == null && bratetor < map.Min(p => p.BRATETOR))
                        pair = map.First(p => p.BRATETOR == map.Min(q => q.BRATETOR));
                    if (pair != null)
                        rating = Math.Min(rating, pair.Rating);
                }
                return new Summary { SubTypeID = sm.SubTypeID, SubTypeName = sm.SubTypeName, Bratetor = bratetor, Rating = rating, LaneMiles = sm.LaneMiles, RALLANEX_Desc = sm.RALLANEX_Desc };
            });
            return Merge(aged);
        }

        /// <summary>
        /// Applies a plan: its lane-miles are taken from the cells of its subtype whose rating lies in its
        /// treatment's trigger range, the same share of each (all of them when the plan asks for more), and are
        /// shared out evenly over the BRATETORs of the curve at the treatment's reset rating (the BRATETORs of the
        /// nearest rating when the curve has none at it).
        /// </summary>
        private List<Summary> Apply(List<Summary> state, Plan plan)
        {
            Treatment treat = plan.Treatment;
            if (treat == null)
                return state;
            var triggered = state.Where(sm => sm.SubTypeID == plan.SubTypeID && treat.MinTrig <= sm.Rating && sm.Rating <= treat.MaxTrig).ToList();
            decimal available = triggered.Sum(sm => sm.LaneMiles);
            if (available <= 0)
                return state;
            decimal share = Math.Min(1m, plan.LaneMiles / available);
            var result = state.Select(sm => triggered.Contains(sm)
                ? new Summary { SubTypeID = sm.SubTypeID, SubTypeName = sm.SubTypeName, Bratetor = sm.Bratetor, Rating = sm.Rating, LaneMiles = sm.LaneMiles * (1 - share), RALLANEX_Desc = sm.RALLANEX_Desc }
                : sm).ToList();
            var map = SubtypeMap(plan.SubTypeID);
            List<int> resets = new List<int>();
            if (map.Count > 0)
            {
                int nearest = map.Select(p => Math.Abs(p.Rating - treat.Reset)).Min();
                resets = map.Where(p => Math.Abs(p.Rating - treat.Reset) == nearest).Select(p => p.BRATETOR).Distinct().ToList();
            }
            else
            {
                resets.Add(triggered.Max(sm => sm.Bratetor));
            }
            Summary first = triggered[0];
            foreach (int bratetor in resets)
            {
                result.Add(new Summary { SubTypeID = first.SubTypeID, SubTypeName = first.SubTypeName, Bratetor = bratetor, Rating = treat.Reset, LaneMiles = available * share / resets.Count, RALLANEX_Desc = first.RALLANEX_Desc });
            }
            return Merge(result);
        }

        /// <summary>
        /// Joins the cells of the same subtype, BRATETOR and rating and drops the empty ones, but keeps a cell (empty
        /// when no lane-mile is in it) for each point of the curve of each subtype in use: the state is a matrix
        /// over the curves' points, as the optimizer reads it.
        /// </summary>
        private List<Summary> Merge(IEnumerable<Summary> cells)
        {
            var merged = cells.Where(sm => sm.LaneMiles > 0)
                              .GroupBy(sm => new { sm.SubTypeID, sm.Bratetor, sm.Rating })
                              .Select(g => new Summary { SubTypeID = g.Key.SubTypeID, SubTypeName = g.First().SubTypeName, Bratetor = g.Key.Bratetor, Rating = g.Key.Rating, LaneMiles = g.Sum(sm => sm.LaneMiles), RALLANEX_Desc = g.First().RALLANEX_Desc })
                              .ToList();
            foreach (var sub in SubTypes.Where(s => s.Use))
            {
                foreach (var pair in RatingMap(sub.CurveID))
                {
                    if (!merged.Any(sm => sm.SubTypeID == sub.ID && sm.Bratetor == pair.BRATETOR && sm.Rating == pair.Rating))
                        merged.Add(new Summary { SubTypeID = sub.ID, SubTypeName = sub.Subtype, Bratetor = pair.BRATETOR, Rating = pair.Rating, LaneMiles = 0m, RALLANEX_Desc = sub.Surface });
                }
            }
            return merged;
        }

        /// <summary>
        /// Holds each plan's budget constant under new inflation: its cost per lane-mile is set again (as
        /// <see cref="UpdatePlanCosts"/> does) and its lane-miles become the budget over the new cost.
        /// </summary>
        public void UpdatePlanMiles()
        {
            var budgets = Plans.ToDictionary(plan => plan, plan => plan.LaneMiles * plan.CostPerLaneMile);
            UpdatePlanCosts();
            foreach (var plan in Plans)
            {
                if (plan.CostPerLaneMile > 0)
                    plan.LaneMiles = budgets[plan] / plan.CostPerLaneMile;
            }
        }

        /// <summary>
        /// Counts the network of the strategy's filter (its segments, as the BRATETOR rebuild left them) by
        /// subtype, BRATETOR and rating, sets each subtype's lane-miles, and builds the network state of the plan
        /// years from it (<see cref="UpdateStateMatrix"/>). The RALLANEX category of a subtype stands in no
        /// column: its surface type stands for it.
        /// </summary>
        public void FilterSummary_Build()
        {
            FilterSummary = BaseYearState().Where(sm => sm.LaneMiles > 0).ToList();
            foreach (var sub in SubTypes)
                sub.LaneMiles = FilterSummary.Where(sm => sm.SubTypeID == sub.ID).Sum(sm => sm.LaneMiles);
            UpdateStateMatrix();
        }

        private readonly Dictionary<int, List<RatingBRATETORPair>> _RatingMaps = new Dictionary<int, List<RatingBRATETORPair>>();

        /// <summary>The rating-to-BRATETOR pairs of a deterioration curve (the curve's BRATETORRatingMap), read once per curve.</summary>
        public List<RatingBRATETORPair> RatingMap(int curveID)
        {
            List<RatingBRATETORPair> map;
            if (!_RatingMaps.TryGetValue(curveID, out map))
            {
                map = new OM.Curve((short)curveID).BRATETORRatingMap;
                _RatingMaps[curveID] = map;
            }
            return map;
        }

        /// <summary>
        /// The lane-miles a treatment may treat in a plan year (1 = the base year): the lane-miles of its subtype
        /// whose rating lies in its trigger range, in that year's state before treatment (as the planner counts
        /// its candidates); 0 when that year's state is not built.
        /// </summary>
        public decimal Remnant(Treatment treatment, int year)
        {
            List<Summary> state;
            if (!StateMatrix_preTreatment.TryGetValue(BaseYear + year - 1, out state))
                return 0m;
            return state.Where(sm => sm.SubTypeID == treatment.SubTypeID && treatment.MinTrig <= sm.Rating && sm.Rating <= treatment.MaxTrig)
                        .Sum(sm => sm.LaneMiles);
        }
        #endregion

        public override string ToString()
        {
            return StrategyName;
        }
    }

    /// <summary>One cell of the network state: the lane-miles of a subtype at a BRATETOR and rating.</summary>
    public class Summary
    {
        public int SubTypeID { get; set; }
        public string SubTypeName { get; set; }
        public int Bratetor { get; set; }
        public int Rating { get; set; }
        public decimal LaneMiles { get; set; }
        /// <summary>The description of the subtype's RALLANEX class.</summary>
        public string RALLANEX_Desc { get; set; }
    }

    /// <summary>The budget limits of one year (and subtype and treatment) that the optimizer reads.</summary>
    public class OptimizerConstraint
    {
        public int Year { get; set; }
        public int SubTypeID { get; set; }
        public int TreatmentID { get; set; }
        public long MinBudget { get; set; }
        public long MaxBudget { get; set; }
        public long ST_MinBudget { get; set; }
        public long ST_MaxBudget { get; set; }
        public long TR_MinBudget { get; set; }
        public long TR_MaxBudget { get; set; }
    }
}
