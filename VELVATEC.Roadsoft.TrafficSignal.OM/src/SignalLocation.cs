using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using DALRINOR.Common.Extensions.PCL;
using DALRINOR.Roadsoft.Shared.PCL;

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
        /// The location with the given ID, read through SIGNAL_GetSignalLocation (the columns of the
        /// location that SIGNAL_UpdateInv saves and the module's SQL reads from SIGNAL_Location).
        /// </summary>
        public SignalLocation(int locationID)
        {
            using (DataTable dt = DAL.OMDAL.SignalLocation.GetSignalLocation(locationID))
            {
                if (dt.Rows.Count > 0)
                {
                    ReadLocation(dt.Rows[0]);
                }
            }
            LocationID = locationID;
            DataChanged = false;
        }

        /// <summary>The value of a column of the row, or the type's default when the row lacks the column or holds null.</summary>
        protected static T Column<T>(DataRow row, string name)
        {
            return row.Table.Columns.Contains(name) ? row[name].ToValueOrDefault<T>() : default(T);
        }

        /// <summary>Reads the location's columns from a row of SIGNAL_GetSignalLocation or SIGNAL_GetTrafficSignal (the location's ID only where the row has a LocationID column).</summary>
        protected void ReadLocation(DataRow row)
        {
            _CustomFields = null;
            if (row.Table.Columns.Contains("LocationID"))
                LocationID = Column<int>(row, "LocationID");
            PRNo = Column<int>(row, "PRNo");
            PR = new PR(PRNo);
            Milepoint = Column<decimal>(row, "MP");
            // RefMiles: the name the other modules' location rows give the reference miles (chosen).
            ReferenceMiles = Column<decimal>(row, "RefMiles");
            FrameworkSegmentID = Column<int>(row, "FWSegID");
            UID = Column<int>(row, "UID");
            Latitude = Column<double>(row, "Latitude");
            Longitude = Column<double>(row, "Longitude");
            IsGPS = Column<bool>(row, "IsGPS");
            PtID = Column<string>(row, "PtID") ?? "";
            AgencyID = Column<int>(row, "AgencyID");
            LocationInfo = Column<string>(row, "LocationInfo") ?? "";
            IntMeterNo = Column<string>(row, "IntMtrNo") ?? "";
            BillableKWH = Column<decimal>(row, "KWH");
            BillableRate = Column<decimal>(row, "Rate");
            UtilCo = Lookups.UtilityCoLookup.GetByID(Column<int>(row, "Utility"));
            BatteryBackup = Column<bool>(row, "BatteryBackup");
            OffPeakMode = (OffPeakModes)Column<int>(row, "OffPeakMode");
            OffPeakStart = Column<DateTime>(row, "OffPeakStart");
            OffPeakStop = Column<DateTime>(row, "OffPeakStop");
            IntMemo = Column<string>(row, "IntMemo") ?? "";
            MaintainedBy = Column<string>(row, "MaintainedBy") ?? "";
            CommCabPRNo = Column<int>(row, "CommCabPRNo");
            CommCabMP = Column<decimal>(row, "CommCabMP");
            // CommCabDir: the cabinet's direction, named after CommCabPRNo/CommCabMP (chosen).
            CommCabDir = Lookups.DirFacesLookup.GetByID(Column<int>(row, "CommCabDir"));
        }

        /// <summary>Reads the location's link to its communication cabinet (SIGNAL_NetworkGetByLoc: the PRNo, MP and Dir that SIGNAL_NetworkUpdate stores).</summary>
        public void GetNetwork(int locationID)
        {
            bool changed = DataChanged;
            int prno = 0;
            decimal mp = 0;
            int dir = 0;
            using (DataTable dt = DAL.OMDAL.SignalLocation.GetNetwork(locationID))
            {
                if (dt.Rows.Count > 0)
                {
                    prno = Column<int>(dt.Rows[0], "PRNo");
                    mp = Column<decimal>(dt.Rows[0], "MP");
                    dir = Column<int>(dt.Rows[0], "Dir");
                }
            }
            CommCabPRNo = prno;
            CommCabMP = mp;
            CommCabDir = Lookups.DirFacesLookup.GetByID(dir);
            DataChanged = changed;
        }

        /// <summary>Removes every location's link to the cabinet at this PR and milepoint.</summary>
        public void DeleteNetwork(int commCabPRNo, decimal commCabMP)
        {
            DAL.OMDAL.SignalLocation.DeleteNetwork(commCabPRNo, commCabMP);
        }

        /// <summary>Links the location to the cabinet at this PR, milepoint and direction (zeros remove the link).</summary>
        public void UpdateNetwork(int locationID, int prno, decimal mp, byte dir)
        {
            DAL.OMDAL.SignalLocation.UpdateNetwork(locationID, prno, mp, dir);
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
        private OffPeakModes _OffPeakMode;
        public OffPeakModes OffPeakMode { get { return _OffPeakMode; } set { Set(ref _OffPeakMode, value, nameof(OffPeakMode)); } }
        private DateTime _OffPeakStart;
        public DateTime OffPeakStart { get { return _OffPeakStart; } set { Set(ref _OffPeakStart, value, nameof(OffPeakStart)); } }
        private DateTime _OffPeakStop;
        public DateTime OffPeakStop { get { return _OffPeakStop; } set { Set(ref _OffPeakStop, value, nameof(OffPeakStop)); } }
        private string _IntMemo = "";
        public string IntMemo { get { return _IntMemo; } set { Set(ref _IntMemo, value, nameof(IntMemo)); } }
        private string _MaintainedBy = "";
        public string MaintainedBy { get { return _MaintainedBy; } set { Set(ref _MaintainedBy, value, nameof(MaintainedBy)); } }

        private PR _PR;
        public PR PR { get { return _PR ?? (_PR = new PR(_PRNo)); } set { Set(ref _PR, value, nameof(PR)); } }
        private decimal _ReferenceMiles;
        public decimal ReferenceMiles { get { return _ReferenceMiles; } set { Set(ref _ReferenceMiles, value, nameof(ReferenceMiles)); } }
        /// <summary>The reference miles in feet.</summary>
        public decimal ReferenceFeet { get { return Math.Round(_ReferenceMiles * 5280m); } }
        private int _FrameworkSegmentID;
        public int FrameworkSegmentID { get { return _FrameworkSegmentID; } set { Set(ref _FrameworkSegmentID, value, nameof(FrameworkSegmentID)); } }
        private int _CommCabPRNo;
        public int CommCabPRNo { get { return _CommCabPRNo; } set { Set(ref _CommCabPRNo, value, nameof(CommCabPRNo)); } }
        private decimal _CommCabMP;
        public decimal CommCabMP { get { return _CommCabMP; } set { Set(ref _CommCabMP, value, nameof(CommCabMP)); } }
        private DirFacesLookupValue _CommCabDir;
        public DirFacesLookupValue CommCabDir { get { return _CommCabDir; } set { Set(ref _CommCabDir, value, nameof(CommCabDir)); } }

        private TrafficSignalCustomFieldsAddOn _CustomFields;
        /// <summary>The location's custom fields (keyed by the location's ID), read when first asked for.</summary>
        public TrafficSignalCustomFieldsAddOn CustomFields
        {
            get { return _CustomFields ?? (_CustomFields = TrafficSignalCustomFieldsApp.DBContext.TrafficSignalCustomFields.Retrieve(LocationID)); }
            set { Set(ref _CustomFields, value, nameof(CustomFields)); }
        }
    }
}
