using System;
using System.Collections.Generic;
using System.Linq;

namespace VELVATEC.Roadsoft.PointPMark.OM
{
    /// <summary>
    /// One maintenance record of a point marking (PMARK_Maintenance).
    /// </summary>
    public class Maintenance : PointMarkActivity
    {
        private int _ID;
        private int _PMarkID;
        private DateTime _WorkDate;
        private string _Crew;
        private WorkTypeLookupValue _WorkType;
        private string _Memo;
        private bool _IsNew;

        public Maintenance()
        {
        }

        /// <summary>A new maintenance record of the point marking pmarkID.</summary>
        public Maintenance(int pmarkID)
        {
            // Only the marking ID is set. The ID stays 0, IsNew stays false and WorkDate stays
            // DateTime.MinValue until set.
            _PMarkID = pmarkID;
        }

        public Maintenance(int id, int pmarkID, DateTime workDate, string crew, WorkTypeLookupValue workType, string memo, bool isNew)
        {
            // Fields are set directly, bypassing SetField, so construction raises no change
            // notifications.
            _ID = id;
            _PMarkID = pmarkID;
            _WorkDate = workDate;
            _Crew = crew;
            _WorkType = workType;
            _Memo = memo;
            _IsNew = isNew;
        }

        public int ID { get { return _ID; } set { SetField(ref _ID, value, nameof(ID)); } }
        public int PMarkID { get { return _PMarkID; } set { SetField(ref _PMarkID, value, nameof(PMarkID)); } }
        public DateTime WorkDate { get { return _WorkDate; } set { SetField(ref _WorkDate, value, nameof(WorkDate)); } }
        public string Crew { get { return _Crew; } set { SetField(ref _Crew, value, nameof(Crew)); } }
        public WorkTypeLookupValue WorkType { get { return _WorkType; } set { SetField(ref _WorkType, value, nameof(WorkType)); } }
        public string Memo { get { return _Memo; } set { SetField(ref _Memo, value, nameof(Memo)); } }
        public bool IsNew { get { return _IsNew; } set { SetField(ref _IsNew, value, nameof(IsNew)); } }

        /// <summary>The maintenance records of the point marking pmarkID, latest work date first.</summary>
        public static IEnumerable<Maintenance> GetMaintenanceList(int pmarkID)
        {
            return DAL.OMDAL.Maintenance.LoadActivities(pmarkID);
        }

        /// <summary>The maintenance record id among the point marking's records, or null.</summary>
        public static Maintenance GetMaintenance(int id, int pmarkID)
        {
            // Reads the marking's whole list and filters in memory. An id not among them gives
            // null.
            return GetMaintenanceList(pmarkID).FirstOrDefault(m => m.ID == id);
        }

        /// <summary>
        /// Passes this object to the data layer. The object keeps its values afterwards.
        /// </summary>
        public void Delete()
        {
            DAL.OMDAL.Maintenance.Delete(this);
        }

        protected override void Save()
        {
            DAL.OMDAL.Maintenance.Save(this);
        }
    }
}
