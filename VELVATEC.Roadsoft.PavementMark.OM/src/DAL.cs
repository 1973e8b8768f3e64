using System.Diagnostics;
using DALRINOR.Common.WinForms.BindingLists;
using VELVATEC.Roadsoft.Shared.OM;

namespace VELVATEC.Roadsoft.PavementMark.OM.Linear
{
    /// <summary>
    /// Holds the linear marking data access layer the module hands in (LinearMarkModuleManager
    /// sets OMDAL); the models read their DALs from here, so OMDAL must be set before any model loads.
    /// </summary>
    public static class DAL
    {
        private static ILinearMarkOMDataAccessLayer _LinearMarkOMDAL;

        public static ILinearMarkOMDataAccessLayer OMDAL { [DebuggerStepThrough] get { return _LinearMarkOMDAL; } [DebuggerStepThrough] set { if (_LinearMarkOMDAL != value) { _LinearMarkOMDAL = value; } } }
    }

    /// <summary>One DAL per area of the linear marking object model.</summary>
    public interface ILinearMarkOMDataAccessLayer
    {
        ILinearMarkDAL LinearMark { get; }
        IInspectionDAL Inspection { get; }
        IProjectDAL Project { get; }
        IDataCollectDAL DataCollect { get; }
        ISegmentDAL Segment { get; }
        ILinearMarkDataManagerDAL LinearMarkDataManager { get; }
        ILinearMarkTypeDAL LinearMarkType { get; }
        ILinearDefaultDAL LinearDefault { get; }
        ILinearMarkTypePartialDAL LinearMarkTypePartial { get; }
    }

    public interface ISegmentDAL : DALRINOR.Common.DB.PCL.IDAL
    {
        Segment Create(ref Segment s);
        SortableBindingList<Segment> Retrieve();
        Segment RetrieveByID(int segmentID);
        SortableBindingList<Segment> RetrieveByPR(PR pr, bool archived = false);
        Segment RetrieveByUID(int uid);
        SortableBindingList<Segment> RetrieveByFrameworkSegment(IFrameworkSegment frameworkSegment, bool joinWithShapeTable, bool archived = false);
        void Update(Segment s);
        void Delete(Segment seg);
        Segment First();
        Segment CreateTestSegment(PR pr);
        int RetrieveUID(Segment segment);
    }

    public partial class LinearMarkType
    {
        /// <summary>The default mark type (the first of the mark type lookup).</summary>
        public static LinearMarkType Default()
        {
            return DAL.OMDAL.LinearMarkType.Default();
        }

        /// <summary>Stores a new mark type and hands back the stored one (with its ID).</summary>
        public static LinearMarkType Create(ref LinearMarkType type)
        {
            type = DAL.OMDAL.LinearMarkType.Create(type.Name, type.Abbreviation, type.Description, type.UserDefined, type.DisplayPriority, type.SafetyPriority,
                type.LeftPartial, type.RightPartial, type.IsDouble, type.Image);
            return type;
        }

        public void Save()
        {
            DAL.OMDAL.LinearMarkType.Save(this);
        }
    }

    public partial class LinearMarkTypePartial
    {
        public void Update()
        {
            DAL.OMDAL.LinearMarkTypePartial.Update(this);
        }
    }
}
