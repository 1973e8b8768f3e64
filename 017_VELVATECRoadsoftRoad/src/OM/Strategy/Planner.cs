using System;
using System.Collections.Generic;
using System.Linq;

namespace VELVATEC.Roadsoft.Road.OM.Strategy
{
    /// <summary>
    /// A project planner (table dbo.Planner): the strategy (or filter) it plans from and the projects it builds
    /// year by year from the segments the strategy's plans may treat. Stored through
    /// <see cref="DAL.OMDAL"/>.Strategy.Planner.
    /// </summary>
    public class Planner
    {
        #region Supporting types
        /// <summary>A road segment as the planner sees it in a year: its rating and its deterioration curve.</summary>
        public class Segment
        {
            public OM.Segment RoadOM { get; set; }
            public int SegmentID { get { return RoadOM.ID; } }
            public int SubTypeID { get { return RoadOM.SurfaceSubtype.ID; } }
            public int PRNo { get { return RoadOM.PRNo; } }
            public decimal Bmp { get { return RoadOM.BMP; } }
            public decimal Emp { get { return RoadOM.EMP; } }
            public int Lanes { get { return RoadOM.Lanes; } }
            public decimal Miles { get { return Emp - Bmp; } }
            public decimal Width { get { return RoadOM.Width; } }
            public decimal LaneMiles { get { return Miles * Lanes; } }
            public int Bratetor { get { return RoadOM.BRATETOR; } }
            /// <summary>The segment's rating in the planner's year.</summary>
            public byte Rating { get; set; }
            /// <summary>The years of the segment's model curve.</summary>
            public double[] ModelYear { get; set; }
            /// <summary>The curve whose rating map the segment follows.</summary>
            public OM.Curve defCurve { get; set; }
            /// <summary>The fitted curve (alpha, DSL, critical distress point) the segment's rating is read from.</summary>
            public OM.Curve baseCurve { get; set; }
            /// <summary>Where on its curve's time axis (<see cref="ModelYear"/>) the segment stands in the planner's year.</summary>
            internal double Age { get; set; }

            /// <summary>The segment as it stands in another year: the same road segment with its own rating.</summary>
            internal Segment Copy()
            {
                return (Segment)MemberwiseClone();
            }
        }

        /// <summary>A planned project (table Planner_Project): a treatment of a subtype in a year, on some segments.</summary>
        public class Project
        {
            public Project(int planID, int projectID, int year, int subTypeID, int treatmentID, int roadProjectID, int color, int sortOrder = 0)
            {
                PlanID = planID;
                ProjectID = projectID;
                Year = year;
                SubTypeID = subTypeID;
                TreatmentID = treatmentID;
                RoadProjectID = roadProjectID;
                Color = color;
                SortOrder = sortOrder;
            }

            public int PlanID { get; set; }
            public int ProjectID { get; set; }
            public int Year { get; set; }
            public int SubTypeID { get; set; }
            public int TreatmentID { get; set; }
            /// <summary>The road project the planned one is linked to (0 when none).</summary>
            public int RoadProjectID { get; set; }
            /// <summary>The project's map color (ARGB).</summary>
            public int Color { get; set; }
            public int SortOrder { get; set; }
            public List<Segment> Segments { get; set; } = new List<Segment>();
            /// <summary>Whether the segments of a project linked to a road project were changed.</summary>
            public bool SegmentsModified { get; set; }
            /// <summary>Whether the segments were filled from the stored ones (InitializeSegments ran).</summary>
            public bool Initialized { get; private set; }

            /// <summary>
            /// Fills the project's segments from its stored segments (by PR number and mileposts), taken from the
            /// state of the project's year.
            /// </summary>
            public void InitializeSegments(Dictionary<int, List<ProjectSegment>> projectSegments, Dictionary<int, List<Segment>> stateMatrix)
            {
                List<ProjectSegment> stored;
                List<Segment> state;
                Segments = new List<Segment>();
                Initialized = true;
                if (projectSegments == null || !projectSegments.TryGetValue(ProjectID, out stored) || stateMatrix == null || !stateMatrix.TryGetValue(Year, out state))
                    return;
                Segments = state.Where(seg => stored.Any(ps => ps.PRNo == seg.PRNo && ps.Bmp == seg.Bmp && ps.Emp == seg.Emp)).ToList();
            }
        }

        /// <summary>A stored segment of a planned project (table Planner_Segment).</summary>
        public class ProjectSegment
        {
            public ProjectSegment(int projectID, int prNo, decimal bmp, decimal emp)
            {
                ProjectID = projectID;
                PRNo = prNo;
                Bmp = bmp;
                Emp = emp;
            }

            public int ProjectID { get; set; }
            public int PRNo { get; set; }
            public decimal Bmp { get; set; }
            public decimal Emp { get; set; }
        }
        #endregion

        private Strategy _Strategy;
        private List<Project> _Projects;
        private Dictionary<int, List<ProjectSegment>> _ProjectSegments;

        public Planner()
        {
            NewAndUnsaved = true;
        }

        public Planner(int planID, string planName, string memo, int strategyID, string strategyName, DateTime lastModified)
        {
            PlanID = planID;
            PlanName = planName;
            Memo = memo;
            StrategyID = strategyID;
            StrategyName = strategyName;
            LastModified = lastModified;
            UsesStrategy = strategyID > 0;
        }

        public int PlanID { get; set; }
        public string PlanName { get; set; }
        public string Memo { get; set; }
        public int StrategyID { get; set; }
        public string StrategyName { get; set; }
        public DateTime LastModified { get; set; }
        public bool UsesStrategy { get; set; }
        public bool Modified { get; set; }
        public bool NewAndUnsaved { get; set; }

        /// <summary>
        /// The strategy planned from: the saved strategy, or for a filter based planner the strategy its filter
        /// settings make.
        /// </summary>
        public Strategy Strategy
        {
            get
            {
                if (_Strategy == null && !NewAndUnsaved)
                {
                    _Strategy = StrategyID > 0 ? Strategy.Load(StrategyID) : DAL.OMDAL.Strategy.Planner.FilterStrategy(PlanID);
                    if (_Strategy != null && StrategyID <= 0)
                        DAL.OMDAL.Strategy.Planner.SyncSubtypes(this);
                }
                return _Strategy;
            }
            set { _Strategy = value; }
        }

        public int Years { get { return Strategy.Years; } set { Strategy.Years = value; } }
        public int BaseYear { get { return Strategy.BaseYear; } }

        public List<Project> Projects
        {
            get
            {
                if (_Projects == null)
                {
                    _Projects = NewAndUnsaved ? new List<Project>() : DAL.OMDAL.Strategy.Planner.LoadPlannerProjects(PlanID);
                }
                return _Projects;
            }
            set { _Projects = value; }
        }

        /// <summary>The stored segments of the planner's projects, by project ID.</summary>
        public Dictionary<int, List<ProjectSegment>> ProjectSegments
        {
            get
            {
                if (_ProjectSegments == null)
                {
                    _ProjectSegments = NewAndUnsaved ? new Dictionary<int, List<ProjectSegment>>() : DAL.OMDAL.Strategy.Planner.LoadProjectSegments(PlanID);
                }
                return _ProjectSegments;
            }
            set { _ProjectSegments = value; }
        }

        /// <summary>Per calendar year, the segments after that year's projects.</summary>
        public Dictionary<int, List<Segment>> StateMatrix { get; private set; } = new Dictionary<int, List<Segment>>();

        /// <summary>The segments at the base year, before any project (empty until the state is built).</summary>
        public List<Segment> InitialStateVector
        {
            get
            {
                List<Segment> state;
                return StateMatrix_preTreatment.TryGetValue(BaseYear, out state) ? state : new List<Segment>();
            }
        }

        /// <summary>Per calendar year, the segments before that year's projects.</summary>
        public Dictionary<int, List<Segment>> StateMatrix_preTreatment { get; private set; } = new Dictionary<int, List<Segment>>();

        #region Methods
        public static Planner Load(int planID)
        {
            return DAL.OMDAL.Strategy.Planner.Load(planID);
        }

        public static Planner Load(string name)
        {
            return DAL.OMDAL.Strategy.Planner.Load(name);
        }

        public static List<Planner> GetList()
        {
            return DAL.OMDAL.Strategy.Planner.GetList();
        }

        /// <summary>The strategy a filter based planner's filter settings make (the default strategy when none is stored).</summary>
        public static Strategy FilterStrategy(int planID)
        {
            return DAL.OMDAL.Strategy.Planner.FilterStrategy(planID);
        }

        /// <summary>Plans from the given strategy, read as loadType says.</summary>
        public void Load(Strategy strategy, Strategy.LoadType loadType)
        {
            strategy.Load(loadType);
            _Strategy = strategy;
        }

        public static void Delete(int planID)
        {
            DAL.OMDAL.Strategy.Planner.Delete(planID);
        }

        public static void Delete_PlannerProject(Project proj)
        {
            DAL.OMDAL.Strategy.Planner.Delete_PlannerProject(proj);
        }

        /// <summary>
        /// Saves the planner, then its strategy link (or filter settings), its subtype choices and its projects.
        /// </summary>
        public void Save()
        {
            var dal = DAL.OMDAL.Strategy.Planner;
            bool newAndUnsaved = NewAndUnsaved;
            LastModified = DateTime.Now;
            dal.Save(this);
            if (StrategyID > 0)
            {
                dal.Save_PlannerStrategy(PlanID, StrategyID);
            }
            else
            {
                dal.Save_PlannerFilter(this);
                dal.Save_PlannerSubtypes(this);
            }
            dal.Save_PlannerProject(Projects, PlanID, newAndUnsaved);
            Projects.RemoveAll(p => p.ProjectID == -1);
            NewAndUnsaved = false;
            Modified = false;
        }

        private List<Segment> _BaseYearSegments = new List<Segment>();

        /// <summary>
        /// Takes the segments of the base year from the BRATETOR rebuild's rows (ID, CurrRating, and the planner's
        /// columns Curve, Default, Shift and ModelYear) for the strategy's segments, and builds the state of the
        /// planner's years from them (<see cref="UpdateStateMatrix"/>). A segment's place on its curve's time
        /// axis is its year plus its shift, as the rebuild fits it.
        /// </summary>
        public void InitializeStateMatrix(System.Data.DataTable baseYearBRATETORRatings)
        {
            var rows = new Dictionary<int, System.Data.DataRow>();
            if (baseYearBRATETORRatings != null)
            {
                foreach (System.Data.DataRow row in baseYearBRATETORRatings.Rows)
                    rows[Convert.ToInt32(row["ID"])] = row;
            }
            bool planner = baseYearBRATETORRatings != null && baseYearBRATETORRatings.Columns.Contains("ModelYear");
            _BaseYearSegments = new List<Segment>();
            foreach (var seg in Strategy.Segments)
            {
                System.Data.DataRow row;
                if (!rows.TryGetValue(seg.SegmentID, out row))
                    continue;
                _BaseYearSegments.Add(new Segment
                {
                    RoadOM = seg.RoadOM,
                    Rating = Convert.ToByte(row["CurrRating"]),
                    baseCurve = planner ? row["Curve"] as OM.Curve : null,
                    defCurve = planner ? row["Default"] as OM.Curve : null,
                    ModelYear = planner ? row["ModelYear"] as double[] : null,
                    Age = BaseYear + (planner && row["Shift"] != DBNull.Value ? Convert.ToDouble(row["Shift"]) : 0)
                });
            }
            UpdateStateMatrix();
        }

        /// <summary>
        /// Builds the planner's years from the base year's segments: before each year's projects
        /// (<see cref="StateMatrix_preTreatment"/>), then with the segments of that year's projects set to their
        /// treatment's reset rating (<see cref="StateMatrix"/>), then one year on along each segment's fitted
        /// curve into the next year. A project's segments are those it holds once filled, else its stored ones.
        /// </summary>
        public void UpdateStateMatrix()
        {
            var pre = new Dictionary<int, List<Segment>>();
            var post = new Dictionary<int, List<Segment>>();
            List<Segment> state = _BaseYearSegments.Select(seg => seg.Copy()).ToList();
            for (int year = BaseYear; year < BaseYear + Years; year++)
            {
                if (year > BaseYear)
                    state = state.Select(AgeOneYear).ToList();
                pre[year] = state;
                var treated = new Dictionary<int, Treatment>();
                foreach (var proj in Projects.Where(p => p.Year == year))
                {
                    var treat = Strategy.Treatments.FirstOrDefault(t => t.TreatmentID == proj.TreatmentID && t.SubTypeID == proj.SubTypeID);
                    if (treat == null)
                        continue;
                    List<ProjectSegment> stored;
                    IEnumerable<int> ids = proj.Initialized
                        ? proj.Segments.Select(seg => seg.SegmentID)
                        : ProjectSegments.TryGetValue(proj.ProjectID, out stored)
                            ? state.Where(seg => stored.Any(ps => ps.PRNo == seg.PRNo && ps.Bmp == seg.Bmp && ps.Emp == seg.Emp)).Select(seg => seg.SegmentID)
                            : Enumerable.Empty<int>();
                    foreach (int id in ids)
                        treated[id] = treat;
                }
                state = state.Select(seg => treated.ContainsKey(seg.SegmentID) ? Reset(seg, treated[seg.SegmentID]) : seg).ToList();
                post[year] = state;
            }
            StateMatrix_preTreatment = pre;
            StateMatrix = post;
        }

        /// <summary>Whether the segment's curve is known (the rebuild ran for the planner).</summary>
        private static bool HasCurve(Segment seg)
        {
            return seg.baseCurve != null && seg.defCurve != null && seg.ModelYear != null && seg.ModelYear.Length > 0;
        }

        /// <summary>The segment a year on: its rating is its fitted curve's there, never higher than it was.</summary>
        private static Segment AgeOneYear(Segment seg)
        {
            Segment aged = seg.Copy();
            aged.Age = seg.Age + 1;
            if (HasCurve(seg))
                aged.Rating = Math.Min(seg.Rating, DAL.OMDAL.Strategy.Planner.BaseRating(aged.Age, aged).Rating);
            return aged;
        }

        /// <summary>
        /// The segment after a treatment: at the treatment's reset rating, placed on its curve at the first model
        /// year whose rating is no higher than that.
        /// </summary>
        private static Segment Reset(Segment seg, Treatment treat)
        {
            Segment reset = seg.Copy();
            reset.Rating = treat.Reset;
            if (HasCurve(seg))
            {
                var dal = DAL.OMDAL.Strategy.Planner;
                foreach (double modelYear in seg.ModelYear)
                {
                    if (dal.BaseRating(modelYear, seg).Rating <= treat.Reset)
                    {
                        reset.Age = modelYear;
                        break;
                    }
                }
            }
            return reset;
        }
        #endregion

        public override string ToString()
        {
            return PlanName;
        }
    }

    public interface IPlannerDAL
    {
        System.Data.DataTable UpdateBaseCurves(System.Data.DataTable history);
        RatingBRATETORPair BaseRating(double year, Planner.Segment segment);
        Planner Load(int planID);
        Planner Load(string name);
        List<Planner> GetList();
        Strategy FilterStrategy(int planID);
        List<Planner.Project> LoadPlannerProjects(int planID);
        Dictionary<int, List<Planner.ProjectSegment>> LoadProjectSegments(int planID);
        void SyncSubtypes(Planner plan);
        void Delete(int id);
        void Save(Planner plan);
        void Save_PlannerStrategy(int plannerID, int strategyID);
        void Save_PlannerProject(List<Planner.Project> projList, int planID, bool newUnsaved);
        void Save_PlannerProjectLink(Planner.Project proj);
        void Delete_PlannerProjectLink(Planner.Project proj);
        void Delete_PlannerProject(Planner.Project proj);
        void Save_PlannerFilter(Planner plan);
        void Save_PlannerSubtypes(Planner plan);
    }
}
