using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace VELVATEC.Roadsoft.Road.OM
{
    /// <summary>
    /// The values of a road project: the columns of dbo.PROJECT that PROJ_Insert_Project and
    /// PROJ_Update_Project write (SubTypeID, ActivityID, Rating, ProjectNum, Location, Description,
    /// StartDate, FinishDate, SourceFund, Status, EstimCosts, TotalCosts, Memo, LifeExpectancy,
    /// IsReactionary, HasWarranty, JobNetID), its segments and the files being attached or removed.
    /// </summary>
    public partial class Project
    {
        private SurfaceSubtype _SurfaceSubtype = SurfaceSubtype.UndefinedValue;
        private Treatment _Treatment = Treatment.UndefinedValue;
        private PavementPaserRatings _Rating = PavementPaserRatings.NoRating;
        private string _ProjectNumber;
        private string _Location;
        private string _Description;
        private DateTime _StartDate;
        private DateTime _FinishDate;
        private string _SourceOfFunds;
        private decimal _EstimatedCosts;
        private decimal _TotalCosts;
        private string _Memo;
        private int _LifeExpectancy;
        private bool _IsReactionary;
        private bool _HasWarranty;
        private string _JobNetID;

        /// <summary>A project read from a dbo.PROJECT row.</summary>
        public Project(DataRow row)
        {
            Read(row);
        }

        public SurfaceSubtype SurfaceSubtype { get { return _SurfaceSubtype; } set { Set(ref _SurfaceSubtype, value, nameof(SurfaceSubtype)); } }
        public Treatment Treatment { get { return _Treatment; } set { Set(ref _Treatment, value, nameof(Treatment)); } }
        /// <summary>The reset rating the project's treatment gives.</summary>
        public PavementPaserRatings Rating { get { return _Rating; } set { Set(ref _Rating, value, nameof(Rating)); } }
        public string ProjectNumber { get { return _ProjectNumber; } set { Set(ref _ProjectNumber, value, nameof(ProjectNumber)); } }
        public string Location { get { return _Location; } set { Set(ref _Location, value, nameof(Location)); } }
        public string Description { get { return _Description; } set { Set(ref _Description, value, nameof(Description)); } }
        public DateTime StartDate { get { return _StartDate; } set { Set(ref _StartDate, value, nameof(StartDate)); } }
        public DateTime FinishDate { get { return _FinishDate; } set { Set(ref _FinishDate, value, nameof(FinishDate)); } }
        public string SourceOfFunds { get { return _SourceOfFunds; } set { Set(ref _SourceOfFunds, value, nameof(SourceOfFunds)); } }
        public decimal EstimatedCosts { get { return _EstimatedCosts; } set { Set(ref _EstimatedCosts, value, nameof(EstimatedCosts)); } }
        public decimal TotalCosts { get { return _TotalCosts; } set { Set(ref _TotalCosts, value, nameof(TotalCosts)); } }
        public string Memo { get { return _Memo; } set { Set(ref _Memo, value, nameof(Memo)); } }
        /// <summary>The project's life expectancy in years.</summary>
        public int LifeExpectancy { get { return _LifeExpectancy; } set { Set(ref _LifeExpectancy, value, nameof(LifeExpectancy)); } }
        public bool IsReactionary { get { return _IsReactionary; } set { Set(ref _IsReactionary, value, nameof(IsReactionary)); } }
        public bool HasWarranty { get { return _HasWarranty; } set { Set(ref _HasWarranty, value, nameof(HasWarranty)); } }
        public string JobNetID { get { return _JobNetID; } set { Set(ref _JobNetID, value, nameof(JobNetID)); } }

        /// <summary>The estimated costs as text; text that is no number leaves them unchanged.</summary>
        public string EstimatedCostsString
        {
            get { return EstimatedCosts.ToString(); }
            set { if (decimal.TryParse(value, out decimal costs)) EstimatedCosts = costs; }
        }

        /// <summary>The total costs as text; text that is no number leaves them unchanged.</summary>
        public string TotalCostsString
        {
            get { return TotalCosts.ToString(); }
            set { if (decimal.TryParse(value, out decimal costs)) TotalCosts = costs; }
        }

        /// <summary>The life expectancy as text; text that is no number leaves it unchanged.</summary>
        public string LifeExpectancyString
        {
            get { return LifeExpectancy.ToString(); }
            set { if (int.TryParse(value, out int years)) LifeExpectancy = years; }
        }

        /// <summary>The IDs of the road segments (dbo.ROAD_Segment) the project covers.</summary>
        public List<int> SegmentIDs { get; } = new List<int>();

        /// <summary>The stored files shown with the project: FileStore GUID and display name.</summary>
        public Dictionary<Guid, string> IncludedFiles { get; } = new Dictionary<Guid, string>();

        /// <summary>Files to attach on the next save: path on disk and display name.</summary>
        public Dictionary<string, string> AddingFilePaths { get; } = new Dictionary<string, string>();

        /// <summary>Stored files to detach on the next save: FileStore GUID and display name.</summary>
        public Dictionary<Guid, string> RemovingFiles { get; } = new Dictionary<Guid, string>();

        /// <summary>Starts the file lists of a new project: none stored, none being added or removed.</summary>
        public void InitIncludedFiles()
        {
            IncludedFiles.Clear();
            AddingFilePaths.Clear();
            RemovingFiles.Clear();
        }

        /// <summary>Reads the stored project of <see cref="ID"/> and its segment IDs.</summary>
        private void Load()
        {
            using (DataTable dt = DAL.OMDAL.Project.GetProject(_ID))
            {
                if (dt == null || dt.Rows.Count == 0)
                    throw new RoadOMException("Project " + _ID + " was not found.");
                Read(dt.Rows[0]);
            }
            SegmentIDs.Clear();
            SegmentIDs.AddRange(DAL.OMDAL.Project.GetSegmentIDs(_ID));
        }

        private void Read(DataRow row)
        {
            _ID = Convert.ToInt32(row["ID"]);
            if (Has(row, "Status")) _Status = (ProjectStatus)Convert.ToInt16(row["Status"]);
            if (Has(row, "SubTypeID")) _SurfaceSubtype = SurfaceSubtype.LoadFromID(Convert.ToInt32(row["SubTypeID"])) ?? SurfaceSubtype.UndefinedValue;
            if (Has(row, "ActivityID")) _Treatment = DAL.OMDAL.Treatment.LoadFromID(Convert.ToInt32(row["ActivityID"])) ?? Treatment.UndefinedValue;
            if (Has(row, "Rating")) _Rating = (PavementPaserRatings)Convert.ToInt32(row["Rating"]);
            if (Has(row, "ProjectNum")) _ProjectNumber = row["ProjectNum"].ToString();
            if (Has(row, "Location")) _Location = row["Location"].ToString();
            if (Has(row, "Description")) _Description = row["Description"].ToString();
            if (Has(row, "StartDate")) _StartDate = Convert.ToDateTime(row["StartDate"]);
            if (Has(row, "FinishDate")) _FinishDate = Convert.ToDateTime(row["FinishDate"]);
            if (Has(row, "SourceFund")) _SourceOfFunds = row["SourceFund"].ToString();
            if (Has(row, "EstimCosts")) _EstimatedCosts = Convert.ToDecimal(row["EstimCosts"]);
            if (Has(row, "TotalCosts")) _TotalCosts = Convert.ToDecimal(row["TotalCosts"]);
            if (Has(row, "Memo")) _Memo = row["Memo"].ToString();
            if (Has(row, "LifeExpectancy")) _LifeExpectancy = Convert.ToInt32(row["LifeExpectancy"]);
            if (Has(row, "IsReactionary")) _IsReactionary = Convert.ToBoolean(row["IsReactionary"]);
            if (Has(row, "HasWarranty")) _HasWarranty = Convert.ToBoolean(row["HasWarranty"]);
            if (Has(row, "JobNetID")) _JobNetID = row["JobNetID"].ToString();
        }

        private static bool Has(DataRow row, string column)
        {
            return row.Table.Columns.Contains(column) && row[column] != DBNull.Value;
        }

        /// <summary>The map shape UIDs of the project's segments (PROJ_GetSegmentUIDs).</summary>
        public static IEnumerable<int> GetSegmentUIDs(int projectID)
        {
            using (DataTable dt = DAL.OMDAL.Project.GetSegmentUIDs(projectID))
                return dt.Rows.Cast<DataRow>().Select(row => Convert.ToInt32(row[0])).ToList();
        }

        /// <summary>The shape UIDs of the segments of every project whose ID is in the table's "ID" column.</summary>
        public static IEnumerable<int> GetSegmentUIDs(DataTable projectIDs)
        {
            return projectIDs.Rows.Cast<DataRow>()
                .SelectMany(row => GetSegmentUIDs(Convert.ToInt32(row["ID"])))
                .Distinct().ToList();
        }

        /// <summary>The name of the planner the project is linked to, or an empty string.</summary>
        public static string CheckForLinkedPlanner(int projectID)
        {
            return DAL.OMDAL.Project.CheckForLinkedPlanner(projectID);
        }

        public static void Delete(Project project)
        {
            DAL.OMDAL.Project.Delete(project);
        }

        /// <summary>All stored projects.</summary>
        public static IEnumerable<Project> GetProjects()
        {
            using (DataTable dt = DAL.OMDAL.Project.GetProjects())
                return dt.Rows.Cast<DataRow>().Select(row => new Project(row)).ToList();
        }

        /// <summary>The project rows the project grid shows.</summary>
        public static DataTable GetProjectsForGrid()
        {
            return DAL.OMDAL.Project.GetProjectsForGrid();
        }
    }
}
