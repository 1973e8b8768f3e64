using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace VELVATEC.Roadsoft.TrafficSignal.OM
{
    /// <summary>
    /// A signal location (SIGNAL_Location): the intersection-level values its signals share, and
    /// the location's custom fields.
    /// </summary>
    public class SignalLocation : INotifyPropertyChanged
    {
        public SignalLocation()
        {
        }

        /// <summary>
        /// The location with the given ID, read through SIGNAL_GetSignalLocation. Which columns of that
        /// procedure's row hold which value no file shows, so the location can't be read here.
        /// </summary>
        public SignalLocation(int locationID)
        {
            throw new NotSupportedException("SignalLocation(int): the columns of the SIGNAL_GetSignalLocation row are lost.");
        }

        /// <summary>The location of a map feature (the feature's ID is the location's ID).</summary>
        public static SignalLocation Create(int locationID)
        {
            return new SignalLocation(locationID);
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>True once a value of the signal or its location was changed and not yet saved.</summary>
        public bool DataChanged { get; set; }

        /// <summary>Sets the field; a new value marks the data changed and raises PropertyChanged.</summary>
        protected void Set<T>(ref T field, T value, string propertyName)
        {
            if (EqualityComparer<T>.Default.Equals(field, value))
            {
                return;
            }
            field = value;
            DataChanged = true;
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        private int _LocationID;
        public int LocationID { get { return _LocationID; } set { Set(ref _LocationID, value, nameof(LocationID)); } }
        private int _PRNo;
        public int PRNo { get { return _PRNo; } set { Set(ref _PRNo, value, nameof(PRNo)); } }
        private decimal _Milepoint;
        public decimal Milepoint { get { return _Milepoint; } set { Set(ref _Milepoint, value, nameof(Milepoint)); } }
        private int _UID;
        public int UID { get { return _UID; } set { Set(ref _UID, value, nameof(UID)); } }
        private double _Latitude;
        public double Latitude { get { return _Latitude; } set { Set(ref _Latitude, value, nameof(Latitude)); } }
        private double _Longitude;
        public double Longitude { get { return _Longitude; } set { Set(ref _Longitude, value, nameof(Longitude)); } }
        private bool _IsGPS;
        public bool IsGPS { get { return _IsGPS; } set { Set(ref _IsGPS, value, nameof(IsGPS)); } }
        private string _PtID = "";
        public string PtID { get { return _PtID; } set { Set(ref _PtID, value, nameof(PtID)); } }
        private int _AgencyID;
        public int AgencyID { get { return _AgencyID; } set { Set(ref _AgencyID, value, nameof(AgencyID)); } }
        private string _LocationInfo = "";
        public string LocationInfo { get { return _LocationInfo; } set { Set(ref _LocationInfo, value, nameof(LocationInfo)); } }
        private string _IntMeterNo = "";
        public string IntMeterNo { get { return _IntMeterNo; } set { Set(ref _IntMeterNo, value, nameof(IntMeterNo)); } }
        private decimal _BillableKWH;
        public decimal BillableKWH { get { return _BillableKWH; } set { Set(ref _BillableKWH, value, nameof(BillableKWH)); } }
        private decimal _BillableRate;
        public decimal BillableRate { get { return _BillableRate; } set { Set(ref _BillableRate, value, nameof(BillableRate)); } }
        private UtilityCoLookupValue _UtilCo;
        public UtilityCoLookupValue UtilCo { get { return _UtilCo; } set { Set(ref _UtilCo, value, nameof(UtilCo)); } }
        private bool _BatteryBackup;
        public bool BatteryBackup { get { return _BatteryBackup; } set { Set(ref _BatteryBackup, value, nameof(BatteryBackup)); } }
        private bool _OffPeakMode;
        public bool OffPeakMode { get { return _OffPeakMode; } set { Set(ref _OffPeakMode, value, nameof(OffPeakMode)); } }
        private DateTime _OffPeakStart;
        public DateTime OffPeakStart { get { return _OffPeakStart; } set { Set(ref _OffPeakStart, value, nameof(OffPeakStart)); } }
        private DateTime _OffPeakStop;
        public DateTime OffPeakStop { get { return _OffPeakStop; } set { Set(ref _OffPeakStop, value, nameof(OffPeakStop)); } }
        private string _IntMemo = "";
        public string IntMemo { get { return _IntMemo; } set { Set(ref _IntMemo, value, nameof(IntMemo)); } }
        private string _MaintainedBy = "";
        public string MaintainedBy { get { return _MaintainedBy; } set { Set(ref _MaintainedBy, value, nameof(MaintainedBy)); } }

        private TrafficSignalCustomFieldsAddOn _CustomFields;
        public TrafficSignalCustomFieldsAddOn CustomFields { get { return _CustomFields; } set { Set(ref _CustomFields, value, nameof(CustomFields)); } }
    }
}
