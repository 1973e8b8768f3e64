using System;
using DALRINOR.Common.DB.PCL;
using DALRINOR.Common.WinForms.BindingLists;
using DALRINOR.Roadsoft.Shared.PCL;
using VELVATEC.Roadsoft.Shared.EnhancedLookup;
using VELVATEC.Roadsoft.Shared.OM;

namespace VELVATEC.Roadsoft.PavementMark.OM.Linear
{
    /// <summary>
    /// A condition inspection of the markings on one framework segment (LMARK_Inspection).
    /// </summary>
    public class Inspection
    {
        public Inspection(int id, DateTime date, IFrameworkSegment frameworkSegment, ConditionLookupValue condition, string inspector,
            bool nightInspection, int workPriority, string memo)
        {
            ID = id;
            Date = date;
            FrameworkSegment = frameworkSegment;
            Condition = condition;
            Inspector = inspector;
            NightInspection = nightInspection;
            WorkPriority = workPriority;
            Memo = memo;
        }

        public int ID { get; set; }
        public DateTime Date { get; set; }
        public IFrameworkSegment FrameworkSegment { get; set; }

        /// <summary>The key of the framework segment (LMARK_Inspection.FWSegID).</summary>
        public int FWSegID { get { return FrameworkSegment.FWSegID; } }

        public ConditionLookupValue Condition { get; set; }
        public string Inspector { get; set; }
        public bool NightInspection { get; set; }
        public int WorkPriority { get; set; }
        public string Memo { get; set; }
    }

    public interface IInspectionDAL : IDAL
    {
        Inspection Create(DateTime date, IFrameworkSegment fwSegID, ConditionLookupValue condition, string inspector, bool nightInspection, int workPriority, string memo);
        SortableBindingList<Inspection> Retrieve();
        SortableBindingList<Inspection> Retrieve(ConditionLookupValue condition);
        SortableBindingList<Inspection> Retrieve(FrameworkSegment frameworkSegment);
        SortableBindingList<Inspection> Retrieve(Segment segment);
        void Update(Inspection inspection);
        void Delete(Inspection inspection);
    }

    /// <summary>A marking condition code (LMARK_Inspection.Condition).</summary>
    public class ConditionLookupValue : DefaultLookupValue
    {
        public ConditionLookupValue() { }
        public ConditionLookupValue(int id, string desc) : base(id, desc) { }

        public override IEnhancedLookup Lookup { get { return Lookups.ConditionLookup; } }

        public override String Table { get { return Lookups.ConditionTable; } }
    }

    /// <summary>
    /// The linear marking lookups, each read on first access.
    /// </summary>
    public partial class Lookups
    {
        private static DefaultLookup<ConditionLookupValue> _ConditionLookup;

        /// <summary>The table of the marking conditions.</summary>
        public static string ConditionTable { get { return "LMARK_zlk_Condition"; } } // name chosen: as LMARK_zlk_Color and LMARK_zlk_ProjectNumber

        public static DefaultLookup<ConditionLookupValue> ConditionLookup
        {
            get { return _ConditionLookup ?? (_ConditionLookup = new DefaultLookup<ConditionLookupValue>(ConditionTable, DefaultLookupValue.DEFAULT_ORDERING)); }
        }
    }

    public partial class Segment
    {
        /// <summary>The framework segment the marking segment lies on (FWSegID).</summary>
        public int FWSegID { get; set; }

        /// <summary>The marking segments of a framework segment, read through the segment DAL.</summary>
        public static SortableBindingList<Segment> RetrieveByFrameworkSegment(IFrameworkSegment frameworkSegment, bool joinWithShapeTable = true, bool archived = false)
        {
            return DAL.OMDAL.Segment.RetrieveByFrameworkSegment(frameworkSegment, joinWithShapeTable, archived);
        }
    }
}
