using System;

namespace VELVATEC.Roadsoft.Culvert.OM.PCL
{
    /// <summary>
    /// The next scheduled maintenance of a culvert (the SM* columns of dbo.Culvert_Update).
    /// </summary>
    public class ScheduledMaintenance : CulvertModelBase
    {
        private ActivityLookupValue _Activity;
        private short _Month;
        private short _Year;
        private MaterialType _MaterialType;
        private MaterialSubtypeLookupValue _MaterialSubtype;

        public ActivityLookupValue Activity { get { return _Activity; } set { SetField(ref _Activity, value, nameof(Activity)); } }
        public short Month { get { return _Month; } set { SetField(ref _Month, value, nameof(Month)); } }
        public short Year { get { return _Year; } set { SetField(ref _Year, value, nameof(Year)); } }
        public MaterialType MaterialType { get { return _MaterialType; } set { SetField(ref _MaterialType, value, nameof(MaterialType)); } }
        public MaterialSubtypeLookupValue MaterialSubtype { get { return _MaterialSubtype; } set { SetField(ref _MaterialSubtype, value, nameof(MaterialSubtype)); } }

        // The culvert type the culvert form shows under the scheduled material rows (only when its ID is above 0). No column
        // of dbo.Culvert_Select/Culvert_Update holds it, so it is not read or stored: it starts unset (ID 0).
        private CulvertTypeLookupValue _CulvertType = new CulvertTypeLookupValue();
        public CulvertTypeLookupValue CulvertType { get { return _CulvertType; } set { SetField(ref _CulvertType, value, nameof(CulvertType)); } }
    }
}
