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

        /// <summary>Lost: the planner's yearly network state built from the base year's ratings stands in no file.</summary>
        public void InitializeStateMatrix(System.Data.DataTable baseYearBRATETORRatings)
        {
            throw new NotSupportedException("Planner.InitializeStateMatrix is lost: the planner's network simulation stands in no file.");
        }

        /// <summary>Lost: the planner's yearly network state after its projects stands in no file.</summary>
        public void UpdateStateMatrix()
        {
            throw new NotSupportedException("Planner.UpdateStateMatrix is lost: the planner's network simulation stands in no file.");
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
