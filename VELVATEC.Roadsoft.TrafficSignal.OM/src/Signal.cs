using System;

namespace VELVATEC.Roadsoft.TrafficSignal.OM
{
    /// <summary>
    /// A traffic signal (SIGNAL) with the values of its location (SIGNAL_Location) that are saved
    /// with it, and the location's custom fields.
    /// </summary>
    public class Signal
    {
        public int ID { get; set; }
        public int LocationID { get; set; }
        public Int16 DeviceID { get; set; }
        public string DeviceDescr { get; set; } = "";
        public string CategoryDescr { get; set; } = "";
        public DateTime DateIntoOpr { get; set; }
        public ManufacturerLookupValue Manufacturer { get; set; }
        public string ModelNo { get; set; } = "";
        public DirFacesLookupValue SideOfStreet { get; set; }
        public byte Hierarchy { get; set; }
        public byte Pole1 { get; set; }
        public byte Pole2 { get; set; }
        public string SignalMeterNo { get; set; } = "";
        public string TrafCtlOrderNo { get; set; } = "";
        public string SignalMemo { get; set; } = "";
        public DateTime ArchiveDate { get; set; }
        public bool ArchiveInd { get; set; }

        // Location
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
