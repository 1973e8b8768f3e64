using System;
using System.Collections.Generic;
using System.Data;
using DALRINOR.Common.Extensions.PCL;
using DALRINOR.Common.DB.PCL;

namespace VELVATEC.Roadsoft.TrafficSignal.OM
{
    /// <summary>
    /// An inspection of a signal location (SIGNAL_Inspection); TestType holds the code of the
    /// activity tested.
    /// </summary>
    public class Inspection
    {
        /// <summary>
        /// Holds the snapshot from BeginEdit. It is null whenever no edit is open.
        /// </summary>
        private Inspection _Backup;

        /// <summary>The inspection with the given ID (SIGNAL_Inspection_Select: the columns SIGNAL_Inspection_Update saves).</summary>
        public static Inspection GetInspection(int inspectionID)
        {
            using (DataTable dt = DAL.OMDAL.Inspection.GetInspection(inspectionID))
            {
                // Returns null when no inspection has this ID.
                return dt.Rows.Count > 0 ? FromRow(dt.Rows[0]) : null;
            }
        }

        /// <summary>The inspections of a signal location (SIGNAL_Inspection_List).</summary>
        public static List<Inspection> GetInspectionList(int locationID)
        {
            var list = new List<Inspection>();
            using (DataTable dt = DAL.OMDAL.Inspection.GetInspectionList(locationID))
            {
                foreach (DataRow row in dt.Rows)
                {
                    list.Add(FromRow(row));
                }
            }
            return list;
        }

        private static Inspection FromRow(DataRow row)
        {
            var inspection = new Inspection(row["ID"].ToValueOrDefault<int>(), row["LocationID"].ToValueOrDefault<int>(),
                                            row["WorkDate"].ToValueOrDefault<DateTime>(), row["Inspectors"].ToValueOrDefault<string>() ?? "");
            // An unknown code falls back to an empty LookupValue, so TestType is never null after
            // a read.
            inspection.TestType = Lookups.ActivityLookup.GetByID(row["TestType"].ToValueOrDefault<int>()) ?? new LookupValue();
            inspection.TestFailed = row["TestFailed"].ToValueOrDefault<bool>();
            inspection.InspectionMemo = row["InspectionMemo"].ToValueOrDefault<string>() ?? "";
            return inspection;
        }

        public void BeginEdit()
        {
            // MemberwiseClone is shallow, so TestType is the same object in the backup. CancelEdit
            // restores that reference but not changes made inside it.
            _Backup = (Inspection)MemberwiseClone();
        }

        public void CancelEdit()
        {
            // Calling this without BeginEdit, or twice, does nothing. ID and LocationID are never
            // restored.
            if (_Backup != null)
            {
                WorkDate = _Backup.WorkDate;
                Inspectors = _Backup.Inspectors;
                TestType = _Backup.TestType;
                TestFailed = _Backup.TestFailed;
                InspectionMemo = _Backup.InspectionMemo;
                _Backup = null;
            }
        }

        /// <summary>Ends the edit and saves the inspection.</summary>
        public void EndEdit()
        {
            // The backup is dropped before saving. If Save throws, the edit can no longer be
            // cancelled.
            _Backup = null;
            DAL.OMDAL.Inspection.Save(this);
        }

        public void Delete()
        {
            DAL.OMDAL.Inspection.Delete(ID);
        }

        /// <summary>
        /// TestType and InspectionMemo start empty through their initializers.
        /// </summary>
        public Inspection(int id, int locationID, DateTime workDate, string inspectors)
        {
            ID = id;
            LocationID = locationID;
            WorkDate = workDate;
            Inspectors = inspectors;
        }

        public int ID { get; set; }
        public int LocationID { get; set; }
        public DateTime WorkDate { get; set; }
        public string Inspectors { get; set; }
        public LookupValue TestType { get; set; } = new LookupValue();
        public bool TestFailed { get; set; }
        public string InspectionMemo { get; set; } = "";
    }
}
