using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using DALRINOR.Common.Extensions.PCL;
using DALRINOR.Roadsoft.Shared.PCL;
using VELVATEC.Roadsoft.Shared.OM;

namespace VELVATEC.Roadsoft.Driveway.OM
{
    /// <summary>
    /// Where a driveway stands: its route, milepoint, reference intersection, map feature and
    /// control section, as GetDrivewayLocation reads them. A property raises PropertyChanged and
    /// marks the driveway changed only when its value really changes.
    /// </summary>
    public class DrivewayLocation : INotifyPropertyChanged
    {
        private int _ID;
        private int _UID;
        private int _PRNo;
        private PR _PR;
        private decimal _Milepoint;
        private decimal _ReferenceMiles;
        private string _PtID;
        private int _FrameworkSegmentID;
        private string _IntersectionName;
        private bool _IsGPS;
        private decimal _Latitude;
        private decimal _Longitude;
        private SideOfStreetOffset _RSside;
        private string _Address;
        private string _Description;
        private string _ControlSection;
        private decimal _CSMP;
        private string _CityTwp;

        public event PropertyChangedEventHandler PropertyChanged;

        public DrivewayLocation()
        {
        }

        /// <summary>Reads the location of the driveway with this ID.</summary>
        public DrivewayLocation(int id)
        {
            // The ID is kept even when no row comes back; then every other field stays at its
            // default (0, null, false).
            _ID = id;
            using (DataTable dt = DAL.OMDAL.DrivewayLocation.GetDrivewayLocation(id))
            {
                if (dt.Rows.Count > 0)
                {
                    DataRow row = dt.Rows[0];
                    // Fields are written directly, not through SetField, so reading raises no
                    // PropertyChanged.
                    _PRNo = row["PRNo"].ToValueOrDefault<int>();
                    // PR is built from the row's name here, so the PR getter won't build a
                    // nameless one later.
                    _PR = new PR(_PRNo, row["PRName"].ToValueOrDefault<string>());
                    _FrameworkSegmentID = row["FWSegID"].ToValueOrDefault<int>();
                    _Milepoint = row["MP"].ToValueOrDefault<decimal>();
                    _UID = row["UID"].ToValueOrDefault<int>();
                    _ReferenceMiles = row["RefMiles"].ToValueOrDefault<decimal>();
                    _PtID = row["PtID"].ToValueOrDefault<string>();
                    _IntersectionName = row["IntName"].ToValueOrDefault<string>();
                    _IsGPS = row["bGPS"].ToValueOrDefault<bool>();
                    _Longitude = row["Longitude"].ToValueOrDefault<decimal>();
                    _Latitude = row["Latitude"].ToValueOrDefault<decimal>();
                    // RSside is stored as a short and cast without a range check; a number with no
                    // named member is kept as it is.
                    _RSside = (SideOfStreetOffset)row["RSside"].ToValueOrDefault<short>();
                    _Address = row["Address"].ToValueOrDefault<string>();
                    _Description = row["sDesc"].ToValueOrDefault<string>();
                    _ControlSection = row["ControlSection"].ToValueOrDefault<string>();
                    _CSMP = row["CSMP"].ToValueOrDefault<decimal>();
                    _CityTwp = row["CityTwp"].ToValueOrDefault<string>();
                }
            }
            // A freshly read driveway starts unchanged; only later property sets turn this on.
            DataChanged = false;
        }

        /// <summary>The driveways on a route in milepoint order, each with its ID, milepoint and side.</summary>
        public static List<DrivewayLocation> GetDrivewayLocations(int prno)
        {
            // The result is empty when the route has no driveways.
            var list = new List<DrivewayLocation>();
            using (DataTable dt = DAL.OMDAL.DrivewayLocation.GetDrivewayLocationsOnPr(prno))
            {
                foreach (DataRow row in dt.Rows)
                {
                    // The initializer sets private fields, so DataChanged stays false and no event
                    // fires. Only ID, PRNo, Milepoint and RSside are filled; the rest stay at
                    // their defaults.
                    list.Add(new DrivewayLocation
                    {
                        _ID = row["ID"].ToValueOrDefault<int>(),
                        _PRNo = prno,
                        _Milepoint = row["MP"].ToValueOrDefault<decimal>(),
                        _RSside = (SideOfStreetOffset)row["RSside"].ToValueOrDefault<short>()
                    });
                }
            }
            // The list keeps the table's row order; nothing is sorted here.
            return list;
        }

        /// <summary>Removes the driveway and its custom field values.</summary>
        public void Delete()
        {
            // Only the stored row goes; this object keeps its values and ID.
            DAL.OMDAL.DrivewayLocation.Delete(_ID);
        }

        /// <summary>True once a property changed since the driveway was read or saved.</summary>
        [Browsable(false)]
        public bool DataChanged { get; set; }

        public int ID { get { return _ID; } set { SetField(ref _ID, value, nameof(ID)); } }
        public int UID { get { return _UID; } set { SetField(ref _UID, value, nameof(UID)); } }
        public int PRNo { get { return _PRNo; } set { SetField(ref _PRNo, value, nameof(PRNo)); } }
        /// <summary>
        /// Without a PR, one is built from PRNo on first read and cached. This doesn't go through
        /// SetField, and a later PRNo change doesn't rebuild it.
        /// </summary>
        public PR PR { get { return _PR ?? (_PR = new PR(_PRNo)); } set { SetField(ref _PR, value, nameof(PR)); } }
        public decimal Milepoint { get { return _Milepoint; } set { SetField(ref _Milepoint, value, nameof(Milepoint)); } }
        /// <summary>
        /// ReferenceFeet and ReferenceDistance derive from this, but a set raises PropertyChanged
        /// only for ReferenceMiles. Example: 0.1 mi gives 528 ft. Math.Round on a decimal rounds
        /// halves to even, so 2.5 ft becomes 2.
        /// </summary>
        public decimal ReferenceMiles { get { return _ReferenceMiles; } set { SetField(ref _ReferenceMiles, value, nameof(ReferenceMiles)); } }
        /// <summary>The reference distance in whole feet (5280 to the mile).</summary>
        public decimal ReferenceFeet { get { return Math.Round(_ReferenceMiles * 5280m); } }
        public string PtID { get { return _PtID; } set { SetField(ref _PtID, value, nameof(PtID)); } }
        public int FrameworkSegmentID { get { return _FrameworkSegmentID; } set { SetField(ref _FrameworkSegmentID, value, nameof(FrameworkSegmentID)); } }
        public string IntersectionName { get { return _IntersectionName; } set { SetField(ref _IntersectionName, value, nameof(IntersectionName)); } }
        public bool IsGPS { get { return _IsGPS; } set { SetField(ref _IsGPS, value, nameof(IsGPS)); } }
        public decimal Latitude { get { return _Latitude; } set { SetField(ref _Latitude, value, nameof(Latitude)); } }
        public decimal Longitude { get { return _Longitude; } set { SetField(ref _Longitude, value, nameof(Longitude)); } }
        public SideOfStreetOffset RSside { get { return _RSside; } set { SetField(ref _RSside, value, nameof(RSside)); } }
        public string Address { get { return _Address; } set { SetField(ref _Address, value, nameof(Address)); } }
        public string Description { get { return _Description; } set { SetField(ref _Description, value, nameof(Description)); } }
        public string ControlSection { get { return _ControlSection; } set { SetField(ref _ControlSection, value, nameof(ControlSection)); } }
        public decimal CSMP { get { return _CSMP; } set { SetField(ref _CSMP, value, nameof(CSMP)); } }
        /// <summary>The city or township of the road segment at the driveway (read with the location).</summary>
        public string CityTwp { get { return _CityTwp; } }
        /// <summary>The distance from the reference intersection as the form and its print show it ("0.1 mi. (528 ft.)").</summary>
        public string ReferenceDistance { get { return ReferenceMiles + " mi. (" + ReferenceFeet + " ft.)"; } }
        /// <summary>The address number as the form edits it.</summary>
        public string AddressString { get { return Address; } set { Address = value; } }

        /// <summary>
        /// The ?. reads the handler once; with no subscribers nothing is raised.
        /// </summary>
        protected void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// EqualityComparer&lt;T&gt;.Default uses T's own Equals, so strings compare by text and
        /// setting the same text changes nothing. The field is written and DataChanged set before
        /// the event, so handlers see the new value. Returns true only on a real change.
        /// </summary>
        protected bool SetField<T>(ref T field, T value, string propertyName)
        {
            if (EqualityComparer<T>.Default.Equals(field, value))
                return false;
            field = value;
            DataChanged = true;
            OnPropertyChanged(propertyName);
            return true;
        }
    }
}
