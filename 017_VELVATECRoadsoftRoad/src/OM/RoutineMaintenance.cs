using System;
using System.Collections.Generic;
using System.Linq;

namespace VELVATEC.Roadsoft.Road.OM
{
    /// <summary>
    /// A routine maintenance job: its kind, place, dates, funding, status and costs, and the
    /// segments it was done on. Loaded and stored through <see cref="DAL.OMDAL"/>.
    /// </summary>
    public class RoutineMaintenance
    {
        public enum StatusId
        {
            Pending = 0,
            InProgress = 1,
            Completed = 2,
        }

        /// <summary>A kind of routine maintenance activity.</summary>
        public class KindInformation
        {
            public KindInformation(int id, string name, string description)
            {
                ID = id;
                Name = name;
                Description = description;
            }

            public int ID { get; set; }
            public string Name { get; set; }
            public string Description { get; set; }

            public override string ToString()
            {
                return Name;
            }

            public static IEnumerable<KindInformation> GetAllKinds()
            {
                return DAL.OMDAL.RoutineMaintenance.GetAllKinds();
            }

            public static KindInformation GetKindByID(int id)
            {
                return DAL.OMDAL.RoutineMaintenance.GetKindByID(id);
            }
        }

        /// <summary>A stretch of a PR that a job was done on.</summary>
        public class Segment
        {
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

        private List<Segment> _Segments;

        /// <summary>A new job, not yet in the database (ID -1).</summary>
        public RoutineMaintenance()
        {
            ID = -1;
            StartDate = DateTime.Today;
            FinishDate = DateTime.Today;
        }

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

        public int ID { get; set; }
        public KindInformation Kind { get; set; }
        public string Location { get; set; }
        public string Description { get; set; }
        public DateTime StartDate { get; set; }
        public DateTime FinishDate { get; set; }
        public string SourceFund { get; set; }
        public StatusId Status { get; set; }
        public long EstimatedCosts { get; set; }
        public long TotalCosts { get; set; }
        public string Memo { get; set; }

        /// <summary>The job's segments, read from the database on first use; none for an unsaved job.</summary>
        public List<Segment> Segments
        {
            get
            {
                if (_Segments == null)
                    _Segments = ID > 0 ? DAL.OMDAL.RoutineMaintenance.GetSegments(ID).ToList() : new List<Segment>();
                return _Segments;
            }
        }

        public static RoutineMaintenance LoadByID(int id)
        {
            return DAL.OMDAL.RoutineMaintenance.LoadByID(id);
        }

        public static IEnumerable<RoutineMaintenance> GetAllRoutineMaintenance(Segment segment)
        {
            return DAL.OMDAL.RoutineMaintenance.GetAllRoutineMaintenance(segment);
        }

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
            routineMaintenance._Segments = null;
        }

        public static void Save(RoutineMaintenance routineMaintenance, OM.Segment segment)
        {
            DAL.OMDAL.RoutineMaintenance.Store(routineMaintenance, segment);
            routineMaintenance._Segments = null;
        }

        public static void Save(RoutineMaintenance routineMaintenance, List<int> segmentIDs)
        {
            DAL.OMDAL.RoutineMaintenance.Store(routineMaintenance, segmentIDs);
            routineMaintenance._Segments = null;
        }

        public static void DeleteFromDatabase(RoutineMaintenance routineMaintenance)
        {
            DAL.OMDAL.RoutineMaintenance.DeleteFromDatabase(routineMaintenance);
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
        void Store(RoutineMaintenance routineMaintenance, Segment segment);
        void Store(RoutineMaintenance routineMaintenance, List<int> omSegmentIds);
        void Store(RoutineMaintenance.KindInformation routineMaintenanceKind);
        IEnumerable<RoutineMaintenance.Segment> GetSegments(int ID);
        void DeleteFromDatabase(RoutineMaintenance routineMaintenance);
        void Delete(RoutineMaintenance.KindInformation kind);
    }
}
