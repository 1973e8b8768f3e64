using System;
using DALRINOR.Common.DB.PCL;
using DALRINOR.Common.WinForms.BindingLists;
using VELVATEC.Roadsoft.Shared.OM;

namespace VELVATEC.Roadsoft.PavementMark.OM.Linear
{
    /// <summary>A linear marking segment (LMARK_LinearSegment).</summary>
    public partial class Segment
    {
        public int ID { get; set; }
    }

    /// <summary>
    /// One data collection run (LMARK_DataCollect): the date, the work crew and notes.
    /// </summary>
    public class DataCollect
    {
        public DataCollect(int id, DateTime collectionDate, string notes, string workCrew)
        {
            ID = id;
            CollectionDate = collectionDate;
            Notes = notes;
            WorkCrew = workCrew;
        }

        public int ID { get; set; }
        public DateTime CollectionDate { get; set; }
        public string Notes { get; set; }
        public string WorkCrew { get; set; }

        /// <summary>A collection run of today, not yet stored (no ID), with no crew or notes.</summary>
        public static DataCollect Default()
        {
            // The ID -1 marks a run not yet stored. DateTime.Today gives today's date at midnight,
            // with no time of day.
            return new DataCollect(-1, DateTime.Today, string.Empty, string.Empty);
        }
    }

    /// <summary>
    /// Every Retrieve overload that lists runs returns a SortableBindingList. The single-ID
    /// overload returns one run.
    /// </summary>
    public interface IDataCollectDAL : IDAL
    {
        /// <summary>
        /// Takes the fields rather than a DataCollect and returns one, so the stored run, with its
        /// ID, comes back in the result.
        /// </summary>
        DataCollect Create(DateTime collectionDate, string notes, string workCrew);
        DataCollect CurrentOrDefault();
        void Delete(DataCollect collect);
        DataCollect First();
        SortableBindingList<DataCollect> Retrieve();
        DataCollect Retrieve(int id);
        SortableBindingList<DataCollect> Retrieve(FrameworkSegment fwseg);
        SortableBindingList<DataCollect> Retrieve(Segment segment);
        SortableBindingList<DataCollect> Retrieve(DateTime start, DateTime end);
        void Update(DataCollect collect);
    }

    public interface ILinearMarkDataManagerDAL : IDAL
    {
        int CreateShapeFromFrameworkShape(int uid, Segment segment);
        void DeleteShape(int uid);
        TempObjectsFromRS.PRSortableBindingList GetLinearMarkPRNoData();
        int CreateShape(Segment seg);
    }
}
