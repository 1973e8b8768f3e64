using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using DALRINOR.Common.WinForms.BindingLists;
using LorlaRel.RENNORIX;
using VELVATEC.Roadsoft.PavementMark.OM.Linear;
using VELVATEC.Tatuk;

namespace VELVATEC.PavementMark.Shared.Linear
{
    /// <summary>
    /// The linear pavement marking module's data: the current route (PR), its segments (loaded once
    /// per route and cached by route and by map feature UID), the current segment and the current
    /// marking, with an event when each changes.
    /// </summary>
    public class LinearMarkDataManagerBase : INotifyPropertyChanged, IDisposable
    {
        public enum SelectModeEnum
        {
            Single,
            Multiple
        }

        /// <summary>The product the module runs in (the names its callers use; values chosen).</summary>
        public enum SoftwareProductEnum
        {
            RoadsoftProfessional,
            DataEntry
        }

        /// <summary>What changed the current segment or route (the names its callers use; values chosen).</summary>
        public enum SegmentChangeInitiatorEnum
        {
            Map,
            MapEdit
        }

        private readonly MapLayer _LinearMarkLayer;
        private readonly SelectModeEnum _SelectMode;
        private readonly SoftwareProductEnum _SoftwareProduct;
        private PR _CurrentPR;
        private Segment _CurrentSegment;
        private LinearMark _CurrentLinearMark;
        private SortableBindingList<Project> _Projects;

        /// <summary>
        /// <paramref name="option"/> and <paramref name="text"/>: no caller shows what they mean
        /// (the module passes false and ""); they are kept as given.
        /// </summary>
        public LinearMarkDataManagerBase(MapLayer linearMarkLayer, SelectModeEnum selectMode, SoftwareProductEnum softwareProduct, bool option, string text)
        {
            _LinearMarkLayer = linearMarkLayer;
            _SelectMode = selectMode;
            _SoftwareProduct = softwareProduct;
            Option = option;
            Text = text;
        }

        #region Events
        public event EventHandler PRSelectionChanged;
        public event EventHandler SegmentSelectionChanged;
        public event EventHandler LinearMarkSelectionChanged;

        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
        #endregion

        #region Properties
        protected bool Option { get; private set; }
        protected string Text { get; private set; }

        public MapLayer LinearMarkLayer { get { return _LinearMarkLayer; } }

        /// <summary>The framework segment layer of the current view.</summary>
        public MapLayer FrameworkSegmentMapLayer { get; set; }

        public SelectModeEnum SelectMode { get { return _SelectMode; } }

        public SoftwareProductEnum SoftwareProduct { get { return _SoftwareProduct; } }

        /// <summary>The segments loaded so far, by their map feature UID.</summary>
        public ConcurrentDictionary<int, Segment> SegmentsByUID { get; } = new ConcurrentDictionary<int, Segment>();

        /// <summary>The segments of each route loaded so far (routes compare by number).</summary>
        public ConcurrentDictionary<PR, SortableBindingList<Segment>> SegmentListDictionary { get; } =
            new ConcurrentDictionary<PR, SortableBindingList<Segment>>(new PRNoComparer());

        public PR CurrentPR
        {
            get { return _CurrentPR; }
            set
            {
                _CurrentPR = value;
                PRSelectionChanged?.Invoke(this, EventArgs.Empty);
                OnPropertyChanged("CurrentPR");
            }
        }

        public Segment CurrentSegment
        {
            get { return _CurrentSegment; }
            set
            {
                _CurrentSegment = value;
                _Projects = null;
                SegmentSelectionChanged?.Invoke(this, EventArgs.Empty);
                OnPropertyChanged("CurrentSegment");
            }
        }

        public LinearMark CurrentLinearMark
        {
            get { return _CurrentLinearMark; }
            set
            {
                _CurrentLinearMark = value;
                LinearMarkSelectionChanged?.Invoke(this, EventArgs.Empty);
                OnPropertyChanged("CurrentLinearMark");
            }
        }

        /// <summary>The projects of the current segment (read when the segment becomes current).</summary>
        public SortableBindingList<Project> Projects
        {
            get
            {
                if (_Projects == null)
                {
                    _Projects = CurrentSegment == null ? new SortableBindingList<Project>() : DAL.OMDAL.Project.Retrieve(CurrentSegment);
                }
                return _Projects;
            }
        }

        /// <summary>The segments of the current route (empty while no route is current).</summary>
        public SortableBindingList<Segment> CurrentSegmentList
        {
            get { return CurrentPR == null ? new SortableBindingList<Segment>() : GetSegmentList(CurrentPR.PRNo); }
        }
        #endregion

        #region Methods
        /// <summary>The unarchived segments of the route, read once and then kept.</summary>
        public SortableBindingList<Segment> GetSegmentList(int prNo)
        {
            PR pr = CurrentPR != null && CurrentPR.PRNo == prNo ? CurrentPR : new PR(prNo, null);
            return SegmentListDictionary.GetOrAdd(pr, key =>
            {
                SortableBindingList<Segment> segments = DAL.OMDAL.Segment.RetrieveByPR(key);
                foreach (Segment segment in segments)
                {
                    segment.PR = key;
                    SegmentsByUID.AddOrUpdate(segment.UID, segment, (uid, old) => segment);
                }
                return segments;
            });
        }

        /// <summary>The segments of the current route that are ticked (selected on the map).</summary>
        public IEnumerable<Segment> CurrentFrameworkSegmentList
        {
            get { return CurrentSegmentList.Where(s => s.Checked).ToList(); }
        }

        /// <summary>Makes the route current (<paramref name="initiator"/> tells what asked for it).</summary>
        public void UpdateCurrentPR(PR pr, SegmentChangeInitiatorEnum initiator)
        {
            CurrentPR = pr;
        }

        /// <summary>
        /// Whether the current segment is too short to split: one of no length is (chosen; the
        /// shortest length the maker allowed to split is in no file).
        /// </summary>
        public bool CurrentSegmentIsTooShortToSplit()
        {
            return CurrentSegment != null && CurrentSegment.EMP <= CurrentSegment.BMP;
        }

        /// <summary>Whether the segment's framework segment has a project still open (not complete).</summary>
        public bool HasOpenProject(Segment segment)
        {
            return GetOpenProject(segment) != null;
        }

        /// <summary>The first project of the segment's framework segment still open (not complete); null when none is.</summary>
        public Project GetOpenProject(Segment segment)
        {
            return DAL.OMDAL.Project.Retrieve(segment).FirstOrDefault(project => project.IsOpen);
        }

        /// <summary>Takes a project just created for the ticked segments into the current segment's projects.</summary>
        public void AddCreatedProjectForCheckedSegments(Project project)
        {
            if (project != null && !Projects.Any(p => p.ID == project.ID))
            {
                Projects.Add(project);
            }
        }

        /// <summary>Whether the framework segment of the current segment holds other segments (it was split).</summary>
        public bool CurrentSegmentIsSplit()
        {
            Segment current = CurrentSegment;
            return current != null && CurrentSegmentList.Any(s => s.FWSegID == current.FWSegID && s.ID != current.ID);
        }

        /// <summary>Tells the listeners again that the current segment is current (after its data changed).</summary>
        public void RefreshCurrentSegment()
        {
            CurrentSegment = CurrentSegment;
        }

        /// <summary>
        /// The shapes of <paramref name="frameworkSegmentLayer"/> that lie on the current route, each
        /// with its framework segment ID (the layer's PRNo and ID fields).
        /// </summary>
        protected Dictionary<DRAROVEL_Shape, int> GetFWSegmentShapes(MapLayer frameworkSegmentLayer)
        {
            Dictionary<DRAROVEL_Shape, int> shapes = new Dictionary<DRAROVEL_Shape, int>();
            if (CurrentPR == null) return shapes;
            foreach (DRAROVEL_Shape shape in frameworkSegmentLayer.Loop())
            {
                if (System.Convert.ToInt32(shape.GetField("PRNo")) == CurrentPR.PRNo)
                {
                    shapes[shape] = System.Convert.ToInt32(shape.GetField("ID"));
                }
            }
            return shapes;
        }

        /// <summary>
        /// The table's column names, comma-separated (for copying a row with INSERT ... SELECT);
        /// <paramref name="withoutIdentity"/> leaves out the identity column, which such a copy
        /// cannot set (the meaning of the flag is chosen from its one caller).
        /// </summary>
        public static string GetCSVofColumnNames(string tableName, bool withoutIdentity)
        {
            const string sql = @"SELECT c.name FROM sys.columns c WHERE c.object_id = OBJECT_ID(@TableName) AND (@WithoutIdentity = 0 OR c.is_identity = 0) ORDER BY c.column_id";
            System.Data.DataTable table = DALRINOR.Common.DB.PCL.DALUtils.Inline.GetDataTable(DAL.OMDAL.Segment.ConnectionProvider, sql,
                "@TableName", tableName, "@WithoutIdentity", withoutIdentity);
            return string.Join(", ", table.Rows.Cast<System.Data.DataRow>().Select(row => "[" + row[0] + "]"));
        }

        public virtual void Dispose()
        {
            SegmentsByUID.Clear();
            SegmentListDictionary.Clear();
        }
        #endregion

        private sealed class PRNoComparer : IEqualityComparer<PR>
        {
            public bool Equals(PR x, PR y)
            {
                return ReferenceEquals(x, y) || (x != null && y != null && x.PRNo == y.PRNo);
            }

            public int GetHashCode(PR pr)
            {
                return pr == null ? 0 : pr.PRNo;
            }
        }
    }
}
