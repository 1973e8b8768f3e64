using System;

namespace VELVATEC.Roadsoft.TrafficSignal.OM
{
    /// <summary>
    /// The values a new signal of one device starts with; the direction faces and lenses are kept
    /// as comma-separated lists of their codes.
    /// </summary>
    public class SignalDefault
    {
        public Int16 DeviceID { get; set; }
        public bool UseAsNewSignal { get; set; }
        public bool UseDefaults { get; set; }
        public DateTime DateIntoOpr { get; set; }
        public string SignalMeterNo { get; set; } = "";
        public ManufacturerLookupValue Manufacturer { get; set; }
        public string ModelNo { get; set; } = "";
        public string TrafCtlOrderNo { get; set; } = "";
        public string DirFacesCsvList { get; set; } = "";
        public DateTime LensDate { get; set; }
        public string LensCsvList { get; set; } = "";
    }
}
