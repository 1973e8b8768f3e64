using System;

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
    }
}
