using System;
using System.Collections.Generic;
using System.Data;
using DALRINOR.Common.Extensions.PCL;

namespace VELVATEC.Roadsoft.Culvert.OM.PCL
{
    /// <summary>
    /// One maintenance record of a culvert (CulvertMaintenance_Upsert).
    /// </summary>
    public class Maintenance : CulvertModelBase
    {
        private int _ID;
        private int _CulvertID;
        private DateTime _Date;
        private ActivityLookupValue _Activity;
        private ActivityTypeLookupValue _ActivityType;
        private WorkAuthorizationLookupValue _Authorization;
        private string _Memo;

        public int ID { get { return _ID; } set { SetField(ref _ID, value, nameof(ID)); } }
        public int CulvertID { get { return _CulvertID; } set { SetField(ref _CulvertID, value, nameof(CulvertID)); } }
        public DateTime Date { get { return _Date; } set { SetField(ref _Date, value, nameof(Date)); } }
        public ActivityLookupValue Activity { get { return _Activity; } set { SetField(ref _Activity, value, nameof(Activity)); } }
        public ActivityTypeLookupValue ActivityType { get { return _ActivityType; } set { SetField(ref _ActivityType, value, nameof(ActivityType)); } }
        public WorkAuthorizationLookupValue Authorization { get { return _Authorization; } set { SetField(ref _Authorization, value, nameof(Authorization)); } }
        public string Memo { get { return _Memo; } set { SetField(ref _Memo, value, nameof(Memo)); } }

        /// <summary>The maintenance record with this ID of the culvert, or null when there is none.</summary>
        public static Maintenance GetMaintenance(int culvertID, int maintenanceID)
        {
            using (DataTable dt = DAL.OMDAL.Maintenance.GetMaintenanceItem(culvertID, maintenanceID))
            {
                // When the query returns several rows, only the first is used. The record is built
                // before the table is disposed, and it keeps no reference to the row.
                return dt.Rows.Count == 0 ? null : FromRow(dt.Rows[0]);
            }
        }

        /// <summary>The maintenance records of the culvert.</summary>
        public static List<Maintenance> GetMaintenanceList(int culvertID)
        {
            // Never null: a culvert with no maintenance rows gives an empty list.
            var list = new List<Maintenance>();
            using (DataTable dt = DAL.OMDAL.Maintenance.GetMaintenanceItems(culvertID))
            {
                // Rows are added in the order the data layer returns them; nothing here sorts
                // them.
                foreach (DataRow row in dt.Rows)
                    list.Add(FromRow(row));
            }
            return list;
        }

        /// <summary>A record from a row of CULV_Maint (ID, CulvertID, MaintDate, Activity, ActType, Authorizat, Memo).</summary>
        private static Maintenance FromRow(DataRow row)
        {
            // Fields are written directly, not through the properties, so SetField does not run
            // while a row is being loaded.
            return new Maintenance
            {
                _ID = row["ID"].ToValueOrDefault<int>(),
                _CulvertID = row["CulvertID"].ToValueOrDefault<int>(),
                _Date = row["MaintDate"].ToValueOrDefault<DateTime>(),
                _Activity = new ActivityLookupValue(row["Activity"].ToValueOrDefault<int>(), string.Empty),
                _ActivityType = new ActivityTypeLookupValue(row["ActType"].ToValueOrDefault<int>(), string.Empty),
                _Authorization = new WorkAuthorizationLookupValue(row["Authorizat"].ToValueOrDefault<int>(), string.Empty),
                _Memo = row["Memo"].ToValueOrDefault<string>()
            };
        }

        /// <summary>
        /// Writes the record through the culvert data access layer, then marks it unchanged.
        /// </summary>
        public void Save()
        {
            DAL.OMDAL.Maintenance.Save(this);
            // This comes after the save, so a save that throws leaves DataChanged as it was.
            DataChanged = false;
        }

        /// <summary>Stores the edits made since BeginEdit.</summary>
        public void EndEdit()
        {
            // There is no DataChanged check, so ending an edit writes to the database even when
            // nothing was changed.
            Save();
        }

        /// <summary>
        /// Removes the row only. This object keeps its values and its DataChanged state.
        /// </summary>
        public void Delete()
        {
            DAL.OMDAL.Maintenance.Delete(this);
        }
    }
}
