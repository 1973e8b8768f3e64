using System;
using System.ComponentModel;
using System.Data;
using System.Linq;

namespace VELVATEC.Roadsoft.Road.OM
{
    public partial class Segment
    {
        private BindingList<OtherRating> _OtherRatingList;
        private BindingList<IBR> _IBRList;
        private BindingList<ADT> _ADTList;
        private BindingList<ScheduledMaintenance> _ScheduledMaintenanceList;

        /// <summary>
        /// The result sets the segment was loaded with (tables named by SegmentDAL.Set_RawData_TableNames:
        /// Segment, History, OtherRatings, Aliases, ScheduledMaintenance, ADT, URCI, IBR); the lists below are
        /// read from it on first use.
        /// </summary>
        public DataSet RawData { get; set; }

        /// <summary>The annual average daily traffic of the segment.</summary>
        public AADT AADT { get; set; }

        /// <summary>The base, drain and ride ratings of the segment (table "OtherRatings" of <see cref="RawData"/>).</summary>
        public BindingList<OtherRating> OtherRatingList
        {
            get
            {
                return _OtherRatingList ?? (_OtherRatingList = new BindingList<OtherRating>(Rows("OtherRatings")
                    .Select(row => new OtherRating(ID)
                    {
                        ID = Convert.ToInt32(row["ID"]),
                        Date = Convert.ToDateTime(row["RatingDate"]),
                        BaseRating = (BaseDrainRideRatings)Convert.ToByte(row["BaseRating"]),
                        DrainRating = (BaseDrainRideRatings)Convert.ToByte(row["DrainRating"]),
                        RideRating = (BaseDrainRideRatings)Convert.ToByte(row["RideRating"])
                    }).ToList()));
            }
        }

        /// <summary>The inventory based ratings of the segment (table "IBR" of <see cref="RawData"/>).</summary>
        public BindingList<IBR> IBRList
        {
            get
            {
                return _IBRList ?? (_IBRList = new BindingList<IBR>(Rows("IBR")
                    .Select(row => new IBR(ID, (IBRRatings)Convert.ToByte(row["WidthRating"]),
                        (IBRRatings)Convert.ToByte(row["DrainageRating"]), (IBRRatings)Convert.ToByte(row["StructureRating"]))
                    {
                        ID = Convert.ToInt32(row["ID"]),
                        Date = Convert.ToDateTime(row["RatingDate"]),
                        EditedBy = row["EditedBy"] as string,
                        Memo = row["Memo"] as string
                    }).ToList()));
            }
        }

        /// <summary>The traffic counts of the segment (table "ADT" of <see cref="RawData"/>).</summary>
        public BindingList<ADT> ADTList
        {
            get
            {
                return _ADTList ?? (_ADTList = new BindingList<ADT>(Rows("ADT")
                    .Select(row => new ADT(ID)
                    {
                        ID = Convert.ToInt32(row["ID"]),
                        Date = Convert.ToDateTime(row["ADT_Date"]),
                        Count = Convert.ToInt32(row["ADT"]),
                        Actual = Convert.ToBoolean(row["Actual"])
                    }).ToList()));
            }
        }

        /// <summary>
        /// The treatments scheduled on the segment (table "ScheduledMaintenance" of <see cref="RawData"/>; its columns
        /// as the multi-edit's scheduled maintenance rows name them: ID, ScheduledDate, SurfaceSubType, TreatmentCode,
        /// ProjectID).
        /// </summary>
        public BindingList<ScheduledMaintenance> ScheduledMaintenanceList
        {
            get
            {
                return _ScheduledMaintenanceList ?? (_ScheduledMaintenanceList = new BindingList<ScheduledMaintenance>(Rows("ScheduledMaintenance")
                    .Select(row => new ScheduledMaintenance(ID)
                    {
                        ID = Convert.ToInt32(row["ID"]),
                        ScheduledDate = Convert.ToDateTime(row["ScheduledDate"]),
                        SurfaceSubType = Lookups.SurfaceSubTypeLookup.GetByID(Convert.ToInt32(row["SurfaceSubType"])),
                        Treatment = DAL.OMDAL.Treatment.LoadFromID(Convert.ToInt32(row["TreatmentCode"])),
                        ProjectID = row["ProjectID"] == DBNull.Value ? 0 : Convert.ToInt32(row["ProjectID"])
                    }).ToList()));
            }
        }

        /// <summary>The rows of the named result set that belong to this segment; none when it was not loaded.</summary>
        private DataRow[] Rows(string tableName)
        {
            if (RawData == null || !RawData.Tables.Contains(tableName))
                return new DataRow[0];
            return RawData.Tables[tableName].AsEnumerable()
                .Where(row => Convert.ToInt32(row["SegmentID"]) == ID).ToArray();
        }
    }
}
