/*
 * Holds one road strategy and its module settings, and builds the row lists that the strategy
 * design grids show. The static BRATETOR methods rebuild the network table for the strategy's
 * filter and run date, then copy each row's values onto the matching segment's road object; the
 * base-year version also drops rows and prunes segments first. BuildInitialDesignData reads
 * scheduled maintenance from the database, makes one placeholder row per treatment of each used
 * subtype, turns plans into dated rows and hides treatments listed in the settings.
 * BuildInitialOptimizeDesignData builds budget constraint rows in a fixed order: overall, then per
 * subtype, then per treatment. Both builders read _Strategy, so a strategy must be held (through
 * the first constructor, the Strategy setter or AddNewStrategy) before they are called.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Threading.Tasks;
using DALRINOR.Common.Utils;
using DALRINOR.Common.WinForms.BindingLists;
using VELVATEC.Roadsoft.Core;
using VELVATEC.Roadsoft.Core.Filter;
using VELVATEC.Roadsoft.Road.Curve;
using VELVATEC.Roadsoft.Road.OM;
using VELVATEC.Roadsoft.Road.OM.Strategy;
using VELVATEC.Roadsoft.Road.Properties;
using DALRINOR.Common.Extensions.PCL;
using System.Linq;
using DALRINOR.Common.DB.PCL;
using DALRINOR.Common.PCL;
using System.ComponentModel;
using VELVATEC.Common.DB.DALUtils;
using static VELVATEC.Roadsoft.Road.OM.DAL;
using SurfaceSubtype = VELVATEC.Roadsoft.Road.OM.Strategy.SurfaceSubtype;
using Strategy = VELVATEC.Roadsoft.Road.OM.Strategy.Strategy;
using Segment = VELVATEC.Roadsoft.Road.OM.Strategy.Segment;
using Treatment = VELVATEC.Roadsoft.Road.OM.Strategy.Treatment;

namespace VELVATEC.Roadsoft.Road {
    /// <summary>
    /// Raises PropertyChanged only for ChosenSubtype; edits to the strategy are reported through
    /// the separate DataChanged event instead.
    /// </summary>
    public class StrategyDataManager : System.ComponentModel.INotifyPropertyChanged {
        #region Supporting Types
        /// <summary>
        /// Plain record of cost and remaining lane miles keyed by subtype, treatment and year.
        /// </summary>
        public class CostAndMilesRemaining {
            public Int32 SubTypeID { get; set; }
            public Int32 TreatmentID { get; set; }
            public Int32 Year { get; set; }
            public Decimal LaneMilesRemaining { get; set; }
            public Decimal Cost { get; set; }
        }

        /// <summary>
        /// One row of the scheduled maintenance stored procedure, built by
        /// GetScheduledMaintenanceList from parsed column text.
        /// </summary>
        public class ScheduledMaintenanceByYear {
            public Int32 SubTypeID { get; set; }
            public Int32 TreatmentID { get; set; }
            public Int32 ActualYear { get; set; }
            public Decimal LaneMiles { get; set; }

            public ScheduledMaintenanceByYear(Int32 subTypeID,
                                              Int32 treatmentID,
                                              Int32 actualYear,
                                              Decimal laneMiles) {
                this.SubTypeID = subTypeID;
                this.TreatmentID = treatmentID;
                this.ActualYear = actualYear;
                this.LaneMiles = laneMiles;
            }
        }

        /// <summary>
        /// Shared row shape for both design grids. Manual rows carry triggers, reset, cost, budget
        /// and lane miles with a calendar Year; optimize rows mostly use MinBudget and MaxBudget,
        /// and Year 0 marks the default row of each group.
        /// </summary>
        public class InitialDesign {
            public String SubTypeName { get; set; }
            public Int32 SubTypeID { get; set; }
            public TreatmentType TreatmentType { get; set; }
            public String TreatmentDesc { get; set; }
            public Treatment Treatment { get; set; }
            /// <summary>
            /// Budget rows set Treatment to null, so this reads 0 for them instead of throwing.
            /// </summary>
            public Int32 TreatmentID => Treatment?.TreatmentID ?? 0;
            public Int32 minTrig { get; set; }
            public Int32 maxTrig { get; set; }
            public Int32 Reset { get; set; }
            public Int32 Year { get; set; }
            public Decimal Pool { get; set; }
            public Decimal Budget { get; set; }
            public Decimal MinBudget { get; set; }
            public Decimal MaxBudget { get; set; }
            public Decimal Cost { get; set; }
            public Decimal LaneMiles { get; set; }
            public Boolean UseTreatment { get; set; }
            /// <summary>
            /// Only the overall strategy budget rows set this to -1; subtype and treatment rows
            /// keep the default 0.
            /// </summary>
            public Int32 SortOrder { get; set; }
        }
        #endregion

        #region Fields
        private Strategy _Strategy;
        /// <summary>
        /// Manual design rows; null until BuildInitialDesignData replaces the list.
        /// </summary>
        private List<InitialDesign> _InitialDesignData;
        /// <summary>
        /// Optimize design rows; null until BuildInitialOptimizeDesignData replaces the list.
        /// </summary>
        private List<InitialDesign> _InitialOptimizeDesignData;
        /// <summary>
        /// Replaced by the database result each time BuildInitialDesignData runs.
        /// </summary>
        private List<ScheduledMaintenanceByYear> _ScheduledMaintList;
        private ViewManager _ViewManager;
        StrategyModuleSettings _UserSettings;
        /// <summary>
        /// Backing field for ChosenSubtype; holds 0 until a value is set.
        /// </summary>
        private Int32 _ChosenSubtype;
        #endregion
        #region Events

        public event System.EventHandler DataChanged;

        /// <summary>
        /// Marks the held strategy as modified before raising DataChanged. With no strategy held,
        /// neither happens, so the event is not raised at all.
        /// </summary>
        public void OnDataChanged() {
            if (_Strategy != null) {
                _Strategy.Modified = true;
                DataChanged?.Invoke(this, EventArgs.Empty);
            }
        }
        #endregion
        #region Constructors
        /// <summary>
        /// This overload leaves _ViewManager null until the ViewManager property is set.
        /// </summary>
        internal StrategyDataManager(Strategy strategy, StrategyModuleSettings userSettings) {
            _Strategy = strategy;
            _UserSettings = userSettings;
        }

        /// <summary>
        /// This overload leaves _Strategy null, so OnDataChanged does nothing and the design
        /// builders cannot run until a strategy is set or AddNewStrategy is called.
        /// </summary>
        internal StrategyDataManager(ViewManager viewManager, StrategyModuleSettings userSettings) {
            _ViewManager = viewManager;
            _UserSettings = userSettings;
        }
        /// <summary>
        /// Replaces the held strategy with one loaded by the default strategy ID; neither
        /// DataChanged nor PropertyChanged is raised.
        /// </summary>
        public void AddNewStrategy() {
            _Strategy = Strategy.Load(Strategy.DEFAULT_STRATEGY_ID);
        }
        #endregion
        #region Properties
        public ViewManager ViewManager {
            get {
                return _ViewManager;
            }
            set {
                _ViewManager = value;
            }
        }

        /// <summary>
        /// Setting a different strategy raises no notification and leaves the built design lists
        /// untouched, so they still describe the previous strategy until rebuilt.
        /// </summary>
        public Strategy Strategy {
            get {
                return _Strategy;
            }
            set {
                if (_Strategy != value) {
                    _Strategy = value;
                }
            }
        }

        /// <summary>
        /// Each read calls Strategy.GetList() again and wraps the result in a new binding list, so
        /// two reads give two separate lists.
        /// </summary>
        public DALRINOR.Common.WinForms.BindingLists.SortableBindingList<Strategy> StrategyList {
            get {
                return new SortableBindingList<Strategy>(Strategy.GetList());
            }
        }

        /// <summary>
        /// Null until BuildInitialDesignData runs; the setter raises no notification.
        /// </summary>
        public List<ScheduledMaintenanceByYear> ScheduledMaintenanceByYearList {
            get {
                return _ScheduledMaintList;
            }
            set {
                if (!ReferenceEquals(_ScheduledMaintList, value)) {
                    _ScheduledMaintList = value;
                }
            }
        }

        /// <summary>
        /// Supplies HiddenTreatments to BuildInitialDesignData, so it must be non-null before that
        /// method runs.
        /// </summary>
        internal StrategyModuleSettings UserSettings {
            [System.Diagnostics.DebuggerStepThrough]
            get {
                return _UserSettings;
            }

            set {
                if (!ReferenceEquals(_UserSettings, value)) {
                    _UserSettings = value;
                }
            }
        }

        /// <summary>
        /// The Description attributes give the display text through the type converter. Numbering
        /// starts at 1, so the default value 0 matches no named member.
        /// </summary>
        [TypeConverter(typeof(EnumDescriptionTypeConverter<DesignMethod>))]
        public enum DesignMethod : byte {
            [Description("Manual")]
            Manual = 1,
            [Description("Optimized")]
            Optimized = 2,
            [Description("Scheduled")]
            Scheduled = 3
        }

        /// <summary>
        /// Raises PropertyChanged only when the new value differs, so setting the same subtype
        /// twice notifies once.
        /// </summary>
        public Int32 ChosenSubtype {
            get { return _ChosenSubtype; }
            set { if (_ChosenSubtype != value) {
                _ChosenSubtype = value;
                OnPropertyChanged("ChosenSubtype");
            }                
            }
        }
        /// <summary>
        /// The setter only swaps the reference; no event is raised.
        /// </summary>
        public List<InitialDesign> InitialDesignData {
            get {
                return _InitialDesignData;
            }
            set {
                if (!ReferenceEquals(_InitialDesignData, value)) {
                    _InitialDesignData = value;
                }
            }
        }

        /// <summary>
        /// The setter only swaps the reference; no event is raised.
        /// </summary>
        public List<InitialDesign> InitialOptimizeDesignData {
            get {
                return _InitialOptimizeDesignData;
            }
            set {
                if (!ReferenceEquals(_InitialOptimizeDesignData, value)) {
                    _InitialOptimizeDesignData = value;
                }
            }
        }

        #endregion
        #region Methods

        #region BRATETOR Table

        // Rebuilds the BRATETOR table 
        public static DataTable RebuildBRATETORAtBaseYear(Strategy strategy, Boolean isPlanner = false) {
            // Starting from an empty table means that if the rebuild throws, the caller gets an
            // empty table after the error is shown instead of null.
            DataTable dtBRATETORTbl = new DataTable();

            try {
                // Use flags are saved by subtype ID because LoadSubTypes at the end reloads
                // SubTypes; the flags are then restored, and a subtype not present before gets
                // false.
                var usedIsolatedSubtypes = new Dictionary<Int32, Boolean>();
                foreach (SurfaceSubtype sst in strategy.SubTypes) {
                    usedIsolatedSubtypes[sst.ID] = sst.Use;
                }

                DateTime riskTableDate = strategy.DateRun;
                // The strategy's DateRun serves as the risk table date, and isPlanner is passed
                // through unchanged.
                dtBRATETORTbl = Curve.BRATETOR.RebuildBRATETOR_Network(strategy.FilterID, riskTableDate, isPlanner);

                // Subtypes with the DRAIN rating type are removed from the BRATETOR table. Their IDs
                // are joined into a DataTable.Select "IN (...)" filter, so the filter is built
                // only when there is at least one such ID. An empty "IN ()" list would fail to
                // parse.
                var subtypesNotIsolated = strategy.SST.Where(sst => sst.RoadOM.RatingTypeValue == OM.SurfaceSubtype.RatingType.DRAIN).Select(stid => stid.ID.ToSafeString()).ToArray();

                if (subtypesNotIsolated.Length > 0) {
                    // IDs come from integer IDs through ToSafeString, so two DRAIN subtypes 4 and
                    // 7 give the filter "SubType IN (4,7)".
                    foreach (DataRow row in dtBRATETORTbl.Select("SubType IN (" + String.Join(",", subtypesNotIsolated) + ")")) {
                        row.Delete();
                    }
                }
                // AcceptChanges commits the deletions so the rows leave the collection; reading a
                // column of a deleted but uncommitted row would throw
                // DeletedRowInaccessibleException in the steps below.
                dtBRATETORTbl.AcceptChanges();

                // Rows with a current rating of 0 are dropped, so segments with no rating get no
                // BRATETOR values and are pruned from the strategy below.
                foreach (DataRow dRow in dtBRATETORTbl.Select("CurrRating = 0")) {
                    dRow.Delete();
                }
                dtBRATETORTbl.AcceptChanges();

                // Snapshot of the rows left after both removals, used only for the segment pruning
                // lookup.
                var updt = dtBRATETORTbl.AsEnumerable().ToList();

                // Any segment without a row left in the BRATETOR table is removed from the strategy.
                // After this, every remaining segment has a row, but a row may still have no
                // segment. The lookup scans the whole row list for each segment, so the cost grows
                // as segments × rows.
                strategy.Segments.RemoveAll(delegate(Segment seg) { return updt.FindIndex(delegate(DataRow u) { return (int)u["ID"] == seg.SegmentID; }) < 0; });

                // Rows are handled in parallel, and each looks up its segment by ID; a row whose
                // segment was never in the strategy is skipped. SingleOrDefault throws if two
                // segments share one ID, and the outer catch reports it.
                Parallel.ForEach(dtBRATETORTbl.AsEnumerable(),
                    (row) => {
                        Segment segByRow = strategy.Segments.SingleOrDefault(seg => seg.SegmentID == (int)row["ID"]);
                        if (segByRow != null) {
                            // The table holds int values that are cast to Int16 for the road
                            // object fields.
                            segByRow.RoadOM.BRATETOR = (Int16)(int)row["BRATETOR"];
                            segByRow.RoadOM.BRATETORYear = (Int16)(int)row["BRATETORYear"];
                            segByRow.RoadOM.Confidence = (Int16)(int)row["Confidence"];
                            segByRow.RoadOM.CurrentRating = (OM.PavementPaserRatings)(Int16)(int)row["CurrRating"];
                            // The subtype is swapped only when the row disagrees with the segment;
                            // Single throws unless exactly one SST entry has that ID.
                            if (segByRow.RoadOM.SurfaceSubtype.ID != (int)row["SubType"]) {
                                segByRow.RoadOM.SurfaceSubtype = strategy.SST.Single(sst => sst.ID == (int)row["SubType"]).RoadOM;
                            }
                        }
                    });
                // Subtypes are reloaded after segments were pruned and retyped, then the saved use
                // flags are put back by ID.
                strategy.LoadSubTypes();
                foreach (SurfaceSubtype sst in strategy.SubTypes) {
                    sst.Use = usedIsolatedSubtypes.ContainsKey(sst.ID) ? usedIsolatedSubtypes[sst.ID] : false;
                }
            } catch (Exception e) {
                // Errors are shown to the user, not rethrown; segment changes made before the
                // failure stay in place.
                e.DisplayException();
            }
            return dtBRATETORTbl;
        }

        // Rebuilds BRATETOR at beginning of historical simulation
        public static DataTable RebuildBRATETORForHistory(Strategy strategy) {
            // Unlike the base-year version, this removes no rows, prunes no segments and does not
            // reload subtypes, so every segment stays in the strategy.
            DataTable dtBRATETORTbl = new DataTable();
            try {
                var usedIsolatedSubtypes = new Dictionary<Int32, Boolean>();
                foreach (SurfaceSubtype sst in strategy.SubTypes) {
                    usedIsolatedSubtypes[sst.ID] = sst.Use;
                }
                // Before the rebuild, every segment is reset to sentinel values (BRATETOR -99, year
                // 1900, rating 0). A segment that gets no row from the rebuild keeps these values
                // instead of stale results, because this method prunes no segments.
                foreach (Segment seg in strategy.Segments.AsEnumerable()) {
                    seg.RoadOM.BRATETOR = (Int16)(-99);
                    seg.RoadOM.BRATETORYear = (Int16)(1900);
                    seg.RoadOM.CurrentRating = (OM.PavementPaserRatings)0;
                }

                DateTime riskTableDate = strategy.DateRun;
                // The planner flag is fixed to true for the historical rebuild.
                dtBRATETORTbl = Curve.BRATETOR.RebuildBRATETOR_Network(strategy.FilterID, riskTableDate, true);

                // Same per-row copy as the base-year rebuild: only segments with a row get new
                // values, the rest keep the sentinels set above.
                Parallel.ForEach(dtBRATETORTbl.AsEnumerable(),
                    (row) => {
                        Segment segByRow = strategy.Segments.SingleOrDefault(seg => seg.SegmentID == (int)row["ID"]);
                        if (segByRow != null) {
                            segByRow.RoadOM.BRATETOR = (Int16)(int)row["BRATETOR"];
                            segByRow.RoadOM.BRATETORYear = (Int16)(int)row["BRATETORYear"];
                            segByRow.RoadOM.Confidence = (Int16)(int)row["Confidence"];
                            segByRow.RoadOM.CurrentRating = (OM.PavementPaserRatings)(Int16)(int)row["CurrRating"];
                            if (segByRow.RoadOM.SurfaceSubtype.ID != (int)row["SubType"]) {
                                segByRow.RoadOM.SurfaceSubtype = strategy.SST.Single(sst => sst.ID == (int)row["SubType"]).RoadOM;
                            }
                        }
                    });
            } catch (Exception e) {
                e.DisplayException();
            }
            return dtBRATETORTbl;
        }
        #endregion

        /// <summary>
        /// Runs the planner-mode rebuild on the held strategy and hands the resulting table back
        /// through the out parameter.
        /// </summary>
        public void RebuildBRATETORAtBaseYear(out DataTable PlannerDet) {
            PlannerDet = RebuildBRATETORAtBaseYear(_Strategy, true);
        }

        /// <summary>
        /// Runs the non-planner rebuild; the table is discarded, and the effect is the update of
        /// the held strategy's segments and subtypes.
        /// </summary>
        public void RebuildBRATETORAtBaseYear() {
            RebuildBRATETORAtBaseYear(_Strategy);
        }

        /// <summary>
        /// Opens a connection with the OM DAL connection string and builds the filter table for the
        /// strategy's FilterID on it before running the procedure on that same connection; both
        /// usings close when the read ends.
        /// </summary>
        private List<ScheduledMaintenanceByYear> GetScheduledMaintenanceList() {
            List<ScheduledMaintenanceByYear> lstScheduledMaintInfo = new List<ScheduledMaintenanceByYear>();

            using (System.Data.SqlClient.SqlConnection conn = new System.Data.SqlClient.SqlConnection(((IDAL)OMDAL).ConnectionProvider.ADONETConnectionString)) {
                using (RoadFilterBuilder rb = new RoadFilterBuilder()) {
                    conn.Open();

                    rb.CreateFilterTempTable(conn, _Strategy.FilterID);
                    using (DataTable dtStratScheduledMaintList = Procs.GetDataTable(conn, "PM_Strategy_GetScheduledMaintenanceByYear")) {
                        // Each column is parsed from its text form, so a DBNull value gives an
                        // empty string and the parse throws a FormatException, which is not caught
                        // here.
                        lstScheduledMaintInfo = dtStratScheduledMaintList.AsEnumerable().Select(m => new ScheduledMaintenanceByYear(int.Parse(m["SubTypeID"].ToString()),
                                                                                                                                    int.Parse(m["TreatmentID"].ToString()),
                                                                                                                                    int.Parse(m["ActualYear"].ToString()),
                                                                                                                                    decimal.Parse(m["LaneMiles"].ToString()))).ToList();
                    }
                }
            }

            return lstScheduledMaintInfo;
        }

        // Returns a list of all the parallel strategies that can compare to this strategy
        public List<Strategy> ComparableStrategiesList(Strategy compStrat) {
            // A strategy qualifies when it shares the base year, year count and filter, has a
            // different ID, and has at least one used subtype. StrategyList is read once here,
            // which re-queries the list.
            return StrategyList.Where(strats => strats.BaseYear == compStrat.BaseYear
                                                && strats.Years == compStrat.Years
                                                && strats.FilterID == compStrat.FilterID
                                                && strats.StrategyID != compStrat.StrategyID
                                                && strats.GetSubtypeIDsAndUseValues().FirstOrDefault(subtype => subtype.Use) != null).ToList();
        }

        // @return true if every subtype of strat1 is present in strat2 with the same use flag
        private Boolean ComparableStrategiesList_SameSubtypes(Strategy strat1, Strategy strat2) {
            // The check goes one way only: strat2 may hold extra subtypes, and an empty strat1
            // returns true. Each subtype scans all of strat2's entries.
            var DT = strat1.GetSubtypeIDsAndUseValues();
            var DR = strat2.GetSubtypeIDsAndUseValues();

            foreach (SurfaceSubtype subtype in DT) {
                if (!DR.Any(x => x.Use == subtype.Use && x.ID == subtype.ID)) {
                    return false;
                }
            }
            return true;
        }

        public void BuildInitialDesignData() {
            _InitialDesignData = new List<InitialDesign>();
            _ScheduledMaintList = new List<ScheduledMaintenanceByYear>();

            InitialDesign Det;

            // The empty list made above is replaced here by the database result.
            _ScheduledMaintList = GetScheduledMaintenanceList();

            // The loop below counts down from type 3 to type 1, so each subtype's rows appear with
            // TypeCode 3 first; treatments whose TypeCode is outside 1..3 get no row.
            int mintype = 3;
            int maxtype = 1;

            List<Treatment> strategyTreatments = new List<Treatment>();

            // An optimized strategy draws its rows from TreatmentsOptimized; otherwise the manual
            // Treatments list is used.
            if (_Strategy.Optimized) {
                strategyTreatments = _Strategy.TreatmentsOptimized;
            }
            else {
                strategyTreatments = _Strategy.Treatments;
            }

            foreach (SurfaceSubtype subtype in _Strategy.SubTypes.Where(st => st.Use)) {
                for (int typeT = mintype; typeT >= maxtype; --typeT) {
                    IEnumerable<Treatment> trtList = strategyTreatments.Where(trt => trt.SubTypeID == subtype.ID && trt.TypeCode == typeT);
                    foreach (Treatment treatment in trtList) {
                        // Placeholder row: base year, zero budget and lane miles, UseTreatment
                        // false. Plans below replace it, and hidden treatments remove it.
                        Det = new InitialDesign {
                            SubTypeName = subtype.Subtype,
                            SubTypeID = subtype.ID,
                            TreatmentType = (TreatmentType)(byte)treatment.TypeCode,
                            Treatment = treatment,
                            minTrig = treatment.MinTrig,
                            maxTrig = treatment.MaxTrig,
                            Reset = treatment.Reset,
                            TreatmentDesc = treatment.TreatmentGridName,
                            Cost = (Decimal)treatment.Cost,
                            Year = _Strategy.BaseYear,
                            Budget = 0,
                            LaneMiles = 0,
                            UseTreatment = false
                        };
                        _InitialDesignData.Add(Det);
                    }
                }
            }

            if (_Strategy.Plans.Count > 0) {
                // Only plans with Year from 1 to the strategy's Years are used. Year is relative:
                // with base year B, plan year 1 gives B and plan year 3 gives B + 2.
                foreach (Plan plan in _Strategy.Plans.Where(plan => plan.Year > 0 && plan.Year <= _Strategy.Years)) {
                    // Every row in this list has a Treatment, so the access is safe here. A plan
                    // whose subtype and treatment have no row, such as an unused subtype, is
                    // ignored.
                    InitialDesign TreatCost = _InitialDesignData.FirstOrDefault(ar => ar.SubTypeID == plan.SubTypeID && ar.Treatment.TreatmentID == plan.TreatmentID);
                    if (TreatCost != null) {
                        // For a treatment with two plans, the first plan finds the placeholder
                        // (UseTreatment false), adds its row and removes the placeholder; the
                        // second finds that first plan row, adds another and removes nothing,
                        // leaving two dated rows.
                        bool notUseTreatmentYetAgain = false;
                        if (!TreatCost.UseTreatment) {
                            notUseTreatmentYetAgain = true;
                        }
                        // Budget is lane miles times cost per lane mile, e.g. 2.5 lane miles at
                        // 40,000 gives 100,000.
                        Det = new InitialDesign {
                            SubTypeName = TreatCost.SubTypeName,
                            SubTypeID = TreatCost.SubTypeID,
                            TreatmentType = TreatCost.TreatmentType,
                            Treatment = TreatCost.Treatment,
                            minTrig = TreatCost.minTrig,
                            maxTrig = TreatCost.maxTrig,
                            Reset = TreatCost.Reset,
                            TreatmentDesc = TreatCost.TreatmentDesc,
                            Year = _Strategy.BaseYear + plan.Year - 1,
                            Cost = plan.CostPerLaneMile,
                            Budget = plan.LaneMiles * plan.CostPerLaneMile,
                            LaneMiles = plan.LaneMiles,
                            UseTreatment = true
                        };
                        _InitialDesignData.Add(Det);
                        if (notUseTreatmentYetAgain == true) {
                            // The placeholder is removed only after the plan row is added, so the
                            // treatment keeps at least one row in the list.
                            _InitialDesignData.Remove(TreatCost);
                        }
                    }
                } //Any Plans
            }

            if (_UserSettings.HiddenTreatments.Count > 0) {
                foreach (int i in _UserSettings.HiddenTreatments) {
                    // Only placeholder rows are removed, so a hidden treatment that has plan rows
                    // still shows them.
                    _InitialDesignData.RemoveAll(initD => (initD.Treatment.TreatmentID == i && !initD.UseTreatment));
                }
            }
        }

        public void BuildInitialOptimizeDesignData()
        {
            // Rows are added in a fixed order: the default overall row, yearly overall rows, then
            // per-subtype and per-treatment groups.
            _InitialOptimizeDesignData = new List<InitialDesign>();
            InitialDesign strategyBudgetDetails = new InitialDesign();

            // With no overall constraints, one zero-valued default constraint (ID -1, Year 0) is
            // added to the strategy's own list, so this build changes the strategy itself.
            if(_Strategy.ConstraintsOverallBudget.Count == 0)
            {
                OptimizeOverallBudget strategyBudget = new OptimizeOverallBudget();
                strategyBudget.ID = -1;
                strategyBudget.MaxBudget = 0;
                strategyBudget.MinBudget = 0;
                strategyBudget.StrategyID = _Strategy.StrategyID;
                strategyBudget.Year = 0;
                _Strategy.ConstraintsOverallBudget.Add(strategyBudget);
            }

            //set up the "default" overall budget constraints

            string strategyBudgetText = "Set Annual Budget";

            // The default overall row goes in first; a Year 0 constraint fills its limits in the
            // loop below.
            strategyBudgetDetails = new InitialDesign
            {
                SubTypeName = "Strategy Budget",
                SubTypeID = 0,
                TreatmentType = (TreatmentType)0,
                Treatment = null,
                TreatmentDesc = strategyBudgetText,
                Year = 0,
                MinBudget = 0,
                MaxBudget = 0,
                SortOrder = -1
            };

            _InitialOptimizeDesignData.Add(strategyBudgetDetails);
            // Sorting by year puts Year 0 entries ahead of positive years, so they write into the
            // default row still held in strategyBudgetDetails.
            IOrderedEnumerable<OptimizeOverallBudget> strategyBudgetsOrderedByYear = _Strategy.ConstraintsOverallBudget.OrderBy(trt => trt.Year);

            foreach (OptimizeOverallBudget OOB in strategyBudgetsOrderedByYear) {
                if (OOB.Year == 0) {
                    strategyBudgetDetails.MinBudget = OOB.MinBudget;
                    strategyBudgetDetails.MaxBudget = OOB.MaxBudget;
                }
                else {
                    // Once a yearly row is made, the variable points at it, and each later year
                    // gets its own new row.
                    strategyBudgetDetails = new InitialDesign
                    {
                        SubTypeName = "Strategy Budget",
                        SubTypeID = 0,
                        TreatmentType = (TreatmentType)0,
                        Treatment = null,
                        TreatmentDesc = strategyBudgetText,
                        Year = OOB.Year,
                        MinBudget = OOB.MinBudget,
                        MaxBudget = OOB.MaxBudget,
                        SortOrder = -1
                    };
                    _InitialOptimizeDesignData.Add(strategyBudgetDetails);                    
                }
            }

            // Subtype and treatment rows follow the overall rows, and the optimizer constraints
            // are loaded only after every row is built.
            AddSubtypeBudgetsForInitialOptimizedDesign();
            _Strategy.LoadOptimizerConstraints();
        }

        private void AddSubtypeBudgetsForInitialOptimizedDesign()
        {
            // Only used subtypes with positive lane miles get budget rows, so a used subtype with
            // no lane miles gets neither subtype nor treatment rows.
            foreach (SurfaceSubtype subtype in _Strategy.SubTypes.Where(st => st.Use && st.LaneMiles > 0.0m))
            {
                InitialDesign subtypeBudgetDetails = new InitialDesign();
                string subtypeBudgetText = "Set " + subtype.Subtype + " Budget";
                subtypeBudgetDetails.SubTypeName = subtype.Subtype;
                subtypeBudgetDetails.SubTypeID = subtype.ID;
                subtypeBudgetDetails.TreatmentType = 0;
                subtypeBudgetDetails.Treatment = null;
                subtypeBudgetDetails.TreatmentDesc = subtypeBudgetText;
                subtypeBudgetDetails.Year = 0;
                subtypeBudgetDetails.MinBudget = 0;
                subtypeBudgetDetails.MaxBudget = 0;

                // The default subtype row is added before its yearly rows; a Year 0 constraint
                // fills its limits in the loop.
                _InitialOptimizeDesignData.Add(subtypeBudgetDetails);

                //set up each alternative of subtype budgets
                IOrderedEnumerable<OptimizeSubtypeBudget> subtypeBudgetsTable = _Strategy.ConstraintsSubtypeBudget.Where(trt => trt.SubtypeID == subtype.ID)
                                                                                                                  .OrderBy(trt => trt.Year);

                foreach (OptimizeSubtypeBudget OSB in subtypeBudgetsTable)
                {
                    if (OSB.Year == 0)
                    {
                        subtypeBudgetDetails.MinBudget = OSB.MinBudget;
                        subtypeBudgetDetails.MaxBudget = OSB.MaxBudget;
                    }
                    else
                    {
                        subtypeBudgetDetails = new InitialDesign
                        {
                            SubTypeName = subtype.Subtype,
                            SubTypeID = subtype.ID,
                            TreatmentType = 0,
                            Treatment = null,
                            TreatmentDesc = subtypeBudgetText,
                            Year = OSB.Year,
                            MinBudget = OSB.MinBudget,
                            MaxBudget = OSB.MaxBudget,
                        };

                        _InitialOptimizeDesignData.Add(subtypeBudgetDetails);
                    }
                }

                // Treatment rows are built only when the strategy has an optimized treatment list.
                if (_Strategy.TreatmentsOptimized != null)
                {
                    //add treatment budgets for initial design table:
                    AddTreatmentBudgetsForInitialOptimizedDesign(subtype);
                }
            }
        }

        private void AddTreatmentBudgetsForInitialOptimizedDesign(SurfaceSubtype subtype)
        {            
            //set up each alternative of treatment budgets
            foreach (Treatment treatment in _Strategy.TreatmentsOptimized.Where(trt => trt.SubTypeID == subtype.ID))
            {
                // The TypeCode is cast through byte to the TreatmentType enum, as in the manual
                // design rows.
                TreatmentType type = (TreatmentType)(byte)treatment.TypeCode;

                InitialDesign treatBudgetDetails = new InitialDesign();
                

                treatBudgetDetails.SubTypeName = subtype.Subtype;
                treatBudgetDetails.SubTypeID = subtype.ID;
                treatBudgetDetails.TreatmentType = type;
                treatBudgetDetails.Treatment = treatment;
                treatBudgetDetails.minTrig = treatment.MinTrig;
                treatBudgetDetails.maxTrig = treatment.MaxTrig;
                treatBudgetDetails.Reset = treatment.Reset;
                treatBudgetDetails.TreatmentDesc = treatment.TreatmentGridName;
                treatBudgetDetails.Year = 0;
                treatBudgetDetails.MinBudget = 0;
                treatBudgetDetails.MaxBudget = 0;
                // Treatment budget rows are marked as used, unlike the manual placeholder rows.
                treatBudgetDetails.UseTreatment = true;

                _InitialOptimizeDesignData.Add(treatBudgetDetails);

                // Constraints must match both subtype and treatment; Year 0 entries come first
                // after sorting and fill the default row made above.
                foreach (OptimizeTreatmentBudget OTB in _Strategy.ConstraintsTreatmentBudget.Where(trt => trt.SubtypeID == treatment.SubTypeID && trt.TreatmentID == treatment.TreatmentID).OrderBy(trt => trt.Year))                
                {
                    
                    if (OTB.Year == 0)
                    {
                        treatBudgetDetails.MinBudget = OTB.MinBudget;
                        treatBudgetDetails.MaxBudget = OTB.MaxBudget;
                    }
                    else
                    {
                        treatBudgetDetails = new InitialDesign
                        {
                            SubTypeName = subtype.Subtype,
                            SubTypeID = subtype.ID,
                            TreatmentType = type,
                            Treatment = treatment,
                            minTrig = treatment.MinTrig,
                            maxTrig = treatment.MaxTrig,
                            Reset = treatment.Reset,
                            TreatmentDesc = treatment.TreatmentGridName,
                            Year = OTB.Year,
                            MinBudget = OTB.MinBudget,
                            MaxBudget = OTB.MaxBudget,
                            UseTreatment = true
                        };
                        _InitialOptimizeDesignData.Add(treatBudgetDetails);
                    }
                }
            }
        }
        #endregion

        #region Property Changed Interface Implementation
        /// <summary>
        /// The backing field is kept out of serialization so subscribers are not serialized with
        /// this object.
        /// </summary>
        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raises PropertyChanged with the given name; ChosenSubtype is the only caller here.
        /// </summary>
        protected virtual void OnPropertyChanged(string propertyName) {
            PropertyChanged?.Invoke(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
        }

        #endregion

        #region Dispose Methods
        /// <summary>
        /// Clears all subscribers of this object's events so they can be garbage collected.
        /// </summary>
        internal void DetonateEvents() {
            // After this, OnDataChanged still marks the strategy modified but no longer notifies
            // anyone.
            this.DataChanged = null;
            this.PropertyChanged = null;
        }
        #endregion


    }
}
