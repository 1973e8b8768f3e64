using System;

namespace VELVATEC.Roadsoft.TrafficSignal.OM
{
    /// <summary>
    /// A signal location (SIGNAL_Location): the intersection-level values its signals share, and
    /// the location's custom fields.
    /// </summary>
    public class SignalLocation
    {
        public int LocationID { get; set; }
        public int PRNo { get; set; }
        public decimal Milepoint { get; set; }
        public int UID { get; set; }
        public double Latitude { get; set; }
        public double Longitude { get; set; }
        public bool IsGPS { get; set; }
        public string PtID { get; set; } = "";
        public int AgencyID { get; set; }
        public string LocationInfo { get; set; } = "";
        public string IntMeterNo { get; set; } = "";
        public decimal BillableKWH { get; set; }
        public decimal BillableRate { get; set; }
        public UtilityCoLookupValue UtilCo { get; set; }
        public bool BatteryBackup { get; set; }
        public bool OffPeakMode { get; set; }
        public DateTime OffPeakStart { get; set; }
        public DateTime OffPeakStop { get; set; }
        public string IntMemo { get; set; } = "";
        public string MaintainedBy { get; set; } = "";

        public TrafficSignalCustomFieldsAddOn CustomFields { get; set; }
    }
}
