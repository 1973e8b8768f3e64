using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace VELVATEC.Roadsoft.Road.OM
{
    /// <summary>
    /// A routine maintenance job: its kind, place, dates, funding, status and costs, and the
    /// segments it was done on. Loaded and stored through <see cref="DAL.OMDAL"/>.
    /// </summary>
    public class RoutineMaintenance : INotifyPropertyChanged
    {
        /// <summary>
        /// Pending is 0, so a job built with the parameterless constructor starts as Pending until
        /// Status is set.
        /// </summary>
        public enum StatusId
        {
            Pending = 0,
            InProgress = 1,
            Completed = 2,
        }

        /// <summary>A kind of routine maintenance activity.</summary>
        public class KindInformation
        {
            /// <summary>A kind that is not in the database yet (ID -1).</summary>
            public KindInformation() : this(-1, string.Empty, string.Empty)
            {
            }

            /// <summary>
            /// The values are kept as given with no checks; a null name makes ToString return null.
            /// </summary>
            public KindInformation(int id, string name, string description)
            {
                ID = id;
                Name = name;
                Description = description;
            }

            public int ID { get; set; }
            public string Name { get; set; }
            public string Description { get; set; }

            /// <summary>
            /// Returns Name, so a kind shows by its name wherever it is turned into text.
            /// </summary>
            public override string ToString()
            {
                return Name;
            }

            /// <summary>Takes the ID, name and description of the other kind.</summary>
            public void Copy(KindInformation other)
            {
                // The ID is copied too, so afterwards both objects refer to the same stored kind.
                // A null other throws NullReferenceException.
                ID = other.ID;
                Name = other.Name;
                Description = other.Description;
            }

            public static IEnumerable<KindInformation> GetAllKinds()
            {
                return DAL.OMDAL.RoutineMaintenance.GetAllKinds();
            }

            public static KindInformation GetKindByID(int id)
            {
                return DAL.OMDAL.RoutineMaintenance.GetKindByID(id);
            }

            /// <summary>Stores the kind (a new one is added).</summary>
            public void Save()
            {
                DAL.OMDAL.RoutineMaintenance.Store(this);
            }

            public static void Delete(KindInformation kind)
            {
                DAL.OMDAL.RoutineMaintenance.Delete(kind);
            }
        }

        /// <summary>A stretch of a PR that a job was done on.</summary>
        public class Segment
        {
            /// <summary>
            /// The values are kept as given; nothing checks that BMP is not past EMP.
            /// </summary>
            public Segment(int prNo, decimal bmp, decimal emp, int uid, string fromDescription, string toDescription, int lanes, decimal width)
            {
                PRNO = prNo;
                BMP = bmp;
                EMP = emp;
                UID = uid;
                FromDescription = fromDescription;
                ToDescription = toDescription;
                Lanes = lanes;
                Width = width;
            }

            public int PRNO { get; set; }
            public decimal BMP { get; set; }
            public decimal EMP { get; set; }
            public int UID { get; set; }
            public string FromDescription { get; set; }
            public string ToDescription { get; set; }
            public int Lanes { get; set; }
            public decimal Width { get; set; }
        }

        /// <summary>
        /// Null until Segments is first read. The Save overloads that store segments or a session
        /// set it back to null, so the next read reloads it.
        /// </summary>
        private List<Segment> _Segments;

        /// <summary>A new job, not yet in the database (ID -1).</summary>
        public RoutineMaintenance()
        {
            // ID -1 marks a job that is not stored yet. Segments tests ID > 0, so any ID of 0 or
            // below reads as having no stored segments. Kind and the strings stay null and the
            // costs stay 0.
            ID = -1;
            // Both dates start today, so a new job starts and finishes on the same day until they
            // are edited.
            StartDate = DateTime.Today;
            FinishDate = DateTime.Today;
        }

        /// <summary>
        /// The values go through the property setters, but no handler can be attached yet, so no
        /// change is notified during construction.
        /// </summary>
        public RoutineMaintenance(int id, KindInformation kind, string location, string description, DateTime startDate, DateTime finishDate,
            string sourceFund, StatusId status, long estimatedCosts, long totalCosts, string memo)
        {
            ID = id;
            Kind = kind;
            Location = location;
            Description = description;
            StartDate = startDate;
            FinishDate = finishDate;
            SourceFund = sourceFund;
            Status = status;
            EstimatedCosts = estimatedCosts;
            TotalCosts = totalCosts;
            Memo = memo;
        }

        private int _ID;
        private KindInformation _Kind;
        private string _Location;
        private string _Description;
        private DateTime _StartDate;
        private DateTime _FinishDate;
        private string _SourceFund;
        private StatusId _Status;
        private long _EstimatedCosts;
        private long _TotalCosts;
        private string _Memo;

        public event PropertyChangedEventHandler PropertyChanged;

        public int ID { get { return _ID; } set { Set(ref _ID, value, nameof(ID)); } }
        public KindInformation Kind { get { return _Kind; } set { Set(ref _Kind, value, nameof(Kind)); } }
        public string Location { get { return _Location; } set { Set(ref _Location, value, nameof(Location)); } }
        public string Description { get { return _Description; } set { Set(ref _Description, value, nameof(Description)); } }
        public DateTime StartDate { get { return _StartDate; } set { Set(ref _StartDate, value, nameof(StartDate)); } }
        public DateTime FinishDate { get { return _FinishDate; } set { Set(ref _FinishDate, value, nameof(FinishDate)); } }
        public string SourceFund { get { return _SourceFund; } set { Set(ref _SourceFund, value, nameof(SourceFund)); } }
        public StatusId Status { get { return _Status; } set { Set(ref _Status, value, nameof(Status)); } }
        public long EstimatedCosts { get { return _EstimatedCosts; } set { Set(ref _EstimatedCosts, value, nameof(EstimatedCosts)); } }
        public long TotalCosts { get { return _TotalCosts; } set { Set(ref _TotalCosts, value, nameof(TotalCosts)); } }
        public string Memo { get { return _Memo; } set { Set(ref _Memo, value, nameof(Memo)); } }

        /// <summary>The job's segments, read from the database on first use; none for an unsaved job.</summary>
        public List<Segment> Segments
        {
            get
            {
                // The list is cached. Saving with Save(routineMaintenance) alone or changing ID
                // leaves it as it is. Only the overloads that also take a session, a segment or
                // segment IDs clear it.
                if (_Segments == null)
                    _Segments = ID > 0 ? DAL.OMDAL.RoutineMaintenance.GetSegments(ID).ToList() : new List<Segment>();
                return _Segments;
            }
        }

        public static RoutineMaintenance LoadByID(int id)
        {
            return DAL.OMDAL.RoutineMaintenance.LoadByID(id);
        }

        public static IEnumerable<RoutineMaintenance> GetAllRoutineMaintenance()
        {
            return DAL.OMDAL.RoutineMaintenance.GetAllRoutineMaintenance();
        }

        public static IEnumerable<RoutineMaintenance> GetAllRoutineMaintenance(Segment segment)
        {
            return DAL.OMDAL.RoutineMaintenance.GetAllRoutineMaintenance(segment);
        }

        /// <summary>
        /// This gives the same result as KindInformation.GetAllKinds.
        /// </summary>
        public static IEnumerable<KindInformation> GetAvailableTypes()
        {
            return DAL.OMDAL.RoutineMaintenance.GetAllKinds();
        }

        public static void Save(RoutineMaintenance routineMaintenance)
        {
            DAL.OMDAL.RoutineMaintenance.Store(routineMaintenance);
        }

        public static void Save(RoutineMaintenance routineMaintenance, Guid sessionID)
        {
            DAL.OMDAL.RoutineMaintenance.Store(routineMaintenance, sessionID);
            // Clears the cache so the next read of Segments loads what was just stored for this
            // job.
            routineMaintenance._Segments = null;
        }

        public static void Save(RoutineMaintenance routineMaintenance, OM.Segment segment)
        {
            DAL.OMDAL.RoutineMaintenance.Store(routineMaintenance, segment);
            // Clears the cache for the same reason as the session overload.
            routineMaintenance._Segments = null;
        }

        public static void Save(RoutineMaintenance routineMaintenance, List<int> segmentIDs)
        {
            DAL.OMDAL.RoutineMaintenance.Store(routineMaintenance, segmentIDs);
            // Clears the cache for the same reason as the session overload.
            routineMaintenance._Segments = null;
        }

        public static void DeleteFromDatabase(RoutineMaintenance routineMaintenance)
        {
            DAL.OMDAL.RoutineMaintenance.DeleteFromDatabase(routineMaintenance);
        }

        private void Set<T>(ref T field, T value, string propertyName)
        {
            // Only a value that differs by EqualityComparer<T>.Default notifies. KindInformation
            // does not override Equals, so assigning another instance with equal fields still
            // notifies.
            if (EqualityComparer<T>.Default.Equals(field, value))
                return;
            field = value;
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }

    public interface IRoutineMaintenanceDAL
    {
        RoutineMaintenance LoadByID(int ID);
        IEnumerable<RoutineMaintenance> GetAllRoutineMaintenance();
        IEnumerable<RoutineMaintenance> GetAllRoutineMaintenance(RoutineMaintenance.Segment segment);
        RoutineMaintenance.KindInformation GetKindByID(int id);
        IEnumerable<RoutineMaintenance.KindInformation> GetAllKinds();
        void Store(RoutineMaintenance routineMaintenance);
        void Store(RoutineMaintenance routineMaintenance, Guid SessionID);
        /// <summary>
        /// Segment here resolves to OM.Segment, the road segment, not RoutineMaintenance.Segment as
        /// in the members above and below.
        /// </summary>
        void Store(RoutineMaintenance routineMaintenance, Segment segment);
        void Store(RoutineMaintenance routineMaintenance, List<int> omSegmentIds);
        void Store(RoutineMaintenance.KindInformation routineMaintenanceKind);
        IEnumerable<RoutineMaintenance.Segment> GetSegments(int ID);
        void DeleteFromDatabase(RoutineMaintenance routineMaintenance);
        void Delete(RoutineMaintenance.KindInformation kind);
    }
}
