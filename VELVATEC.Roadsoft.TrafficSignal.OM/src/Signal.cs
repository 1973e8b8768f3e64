using System;

namespace VELVATEC.Roadsoft.TrafficSignal.OM
{
    /// <summary>
    /// A traffic signal (SIGNAL); the values of its location (SIGNAL_Location) are saved with it.
    /// </summary>
    public class Signal : SignalLocation
    {
        public int ID { get; set; }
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
    }
}
