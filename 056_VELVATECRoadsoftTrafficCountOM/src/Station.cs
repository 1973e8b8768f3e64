/*
 * Represents one traffic count station as an editable, bindable model. It loads the station's row,
 * summary counts, latest ADT/AADT/AWDT values and custom fields from the data layer, and shows
 * them as attributed properties for a property-grid style editor. Most editable setters write into
 * the private TrafficStationData struct and call OnPropertyChanged. Unless the property name is in
 * the non-dirtying list, that call sets DataChanged and IsDirty. EndEdit saves custom fields and
 * then the station; CancelEdit reloads everything from the database; both clear the two flags.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using DALRINOR.Common.DB.PCL;
using DALRINOR.Common.Extensions.PCL;
using DALRINOR.Common.PCL;
using DALRINOR.Roadsoft.Shared.PCL;
using System.ComponentModel.DataAnnotations;
using System.Runtime.CompilerServices;
using DependencyAttribute = DALRINOR.Common.Extensions.PCL.DependencyAttribute;
using System;
using ReadOnlyAttribute = DALRINOR.Common.Extensions.PCL.ReadOnlyAttribute;

namespace VELVATEC.Roadsoft.TrafficCount.OM
{
    [DisplayName("Traffic Count Station")]
    public class Station : INotifyPropertyChanged, IAssociatedModel<Station>
    {
        #region Static

        /// <summary>
        /// Runs TCOUNT_ListStations for the PR number and builds a full Station for each returned
        /// ID, so every row costs its own Load round trips on top of the list query; no rows gives
        /// an empty list.
        /// </summary>
        public static List<Station> GetStations(int prno)
        {
            // load the stations for this prno
            var stations = new List<Station>();

            using (var conn = DAL.OMDAL.ConnectionProvider.CreateConnection(true))
            {
                conn.Open();

                using (var cmd = conn.CreateCommand())
                {
                    cmd.CommandText = "TCOUNT_ListStations";
                    cmd.CommandType = CommandType.StoredProcedure;

                    cmd.AddParameterWithValue("@PRNo", prno);

                    using (var rdr = cmd.ExecuteReader())
                    {
                        while (rdr.Read())
                        {
                            // The ID column is unboxed directly as int, so a column of another
                            // type throws InvalidCastException here.
                            var st = new Station((int)rdr["ID"]);
                            stations.Add(st);
                        }
                        rdr.Close();
                    }
                }

                conn.Close();
            }

            return stations;
        }

        #endregion
        #region InstanceVariables

        /// <summary>
        /// Property names whose notifications are still raised but do not set DataChanged or
        /// IsDirty; OnPropertyChanged checks this list on every call.
        /// </summary>
        protected readonly List<string> _NonDirtyingPropertyChangedList = new List<string>();
        private bool _IsDirty;

        /// <summary>
        /// A struct held in a field, so setters such as _StationData.Memo = value change the stored
        /// copy in place.
        /// </summary>
        private TrafficStationData _StationData;
        private int _StationID;
        private int _UID;
        private int _PRNo;
        private PR _PR;
        private decimal _MilePoint;
        private decimal _RefMiles;
        private string _PtID;
        private int _FWSegID;
        private string _IntName;
        private bool _InEdit;
        private bool _IsLoading;
        private BindingList<StationSummaryCount> _SummaryCounts;
        /// <summary>
        /// Set by OnPropertyChanged and cleared by Load, RefreshSummaryCounts, Save and Undo, with
        /// no notification of its own.
        /// </summary>
        private bool _DataChanged;

        private TrafficCountCustomFieldsAddOn _CustomFields;

        #endregion InstanceVariables

        #region Constructors

        public Station(int ID)
        {
            // Without this entry, setting IsDirty to false in Save or Undo would run
            // OnPropertyChanged("IsDirty"), which would set IsDirty straight back to true.
            _NonDirtyingPropertyChangedList.Add("IsDirty");
            Load(ID);
        }

        /// <summary>
        /// Leaves every field at its default: strings in _StationData are null, ID is 0, and
        /// reading PR builds a PR from number 0.
        /// </summary>
        public Station()
        {

        }

        #endregion Constructors

        #region Properties

        [Browsable(false)]
        public BindingList<StationSummaryCount> SummaryCounts 
        { 
            // Created empty on first read when Load has not supplied a list.
            get { return _SummaryCounts ?? (_SummaryCounts = new BindingList<StationSummaryCount>()); }  
            private set
            {
                // Private and raises no notification, so replacing the list never marks the
                // station dirty.
                if (_SummaryCounts != null && _SummaryCounts == value) return;
                _SummaryCounts = value;
            }
        }

        [ReadOnly]
        [View(ViewType.CategoryHeading, padding: 3.0)]
        public string StationLocation
        {
            // Returns fixed text; the View attribute marks this property as a heading row in the
            // editor.
            get { return "Station Location"; }
        }

        [Category("Station Location")]
        [DisplayName("PR : Name")]
        [ReadOnly]
        public string PRDisplay
        {
            // Joins the number and the PR name, e.g. PRNo 1205 with name "Main St" gives "1205 :
            // Main St"; reading PR may build the PR object first.
            get { return this.PRNo + " : " + this.PR.Name; }
        }

        [ReadOnly]
        [Category("Station Information")]
        [DisplayName("City/Twp")]
        [Browsable(false)]
        public string CityTwp
        {
            // Holds the fallback text set in Load when the CityTwp column is missing or null.
            get { return _StationData.CityTwp; }
        }

        [ReadOnly]
        [Category("Station Location")]
        [DisplayName("Reference Intersection")]
        [Dependency("IsNotMobile")]
        public string IntersectionName
        {
            // Stays null if the loaded row had no IntName column; a null value in that column
            // gives the fallback text instead.
            get { return _IntName; }
        }

        [ReadOnly]
        [Category("Station Location")]
        [DisplayName("Mile Point")]
        public decimal MilePoint
        {
            get { return _MilePoint; }
        }

        [ReadOnly]
        [View(ViewType.CategoryHeading, padding: 3.0)]
        [Browsable(false)]
        public string GPSCoordinates
        {
            get { return "GPS Coordinates"; }
        }

        [Category("Station Location")]
        [DisplayName("GPS Located")]
        [ReadOnly]
        public bool GPSLocation
        {
            get { return _StationData.GPSLocation; }
            set
            {
                // Returning on an equal value keeps an unchanged assignment from raising a
                // notification or marking the station dirty; the other setters follow the same
                // pattern.
                if (_StationData.GPSLocation == value) return;
                _StationData.GPSLocation = value;
                OnPropertyChanged("GPSLocation");
            }
        }

        [Browsable(false)]
        [Category("Station Information")]
        [DisplayName("HPMS")]
        public bool HPMSStation
        {
            get { return _StationData.HPMSStation; }
            set
            {
                if (_StationData.HPMSStation == value) return;
                _StationData.HPMSStation = value;
                OnPropertyChanged("HPMSStation");
            }
        }

        [ReadOnly]
        [Browsable(false)]
        public decimal Latitude
        {
            // Load rounds this to six decimal places, but the setter stores whatever value it is
            // given.
            get { return _StationData.StationLatitude; }
            set
            {
                if (_StationData.StationLatitude == value) return;
                _StationData.StationLatitude = value;
                OnPropertyChanged("Latitude");
            }
        }

        [ReadOnly]
        [Browsable(false)]
        public decimal Longitude
        {
            get { return _StationData.StationLongitude; }
            set
            {
                if (_StationData.StationLongitude == value) return;
                _StationData.StationLongitude = value;
                OnPropertyChanged("Longitude");
            }
        }

        [ReadOnly]
        [View(ViewType.CategoryHeading, padding: 3.0)]
        public string StationInformation
        {
            get { return "Station Infomation"; }
        }

        [Category("Station Information")]
        [DisplayName("User Station ID")]
        public string UserStationID
        {
            get { return _StationData.UserStationID; }
            set
            {
                if (_StationData.UserStationID == value) return;
                _StationData.UserStationID = value;
                OnPropertyChanged("UserStationID");
            }
        }

        [Category("Station Information")]
        [DisplayName("Traffic Station ID")]
        [Browsable(false)]
        public int ID { get { return _StationID; } }

        [DisplayName("Commercial(%)")]
        [View(ViewType.NumericUpDown, padding: 3.0)]
        [Range(0.0, 100.0)]
        public decimal Commercial
        {
            // The Range attribute describes 0 to 100 for the editor; the setter itself accepts any
            // value.
            get { return _StationData.Commercial; }
            set
            {
                if (_StationData.Commercial == value) return;
                _StationData.Commercial = value;
                OnPropertyChanged("Commercial");
            }
        }

        [Browsable(false)]
        public string CommercialString
        {
            get { return this.Commercial.ToString(); }
            set
            {
                decimal iValue;
                // Parses with the current culture, e.g. "12.5" sets Commercial to 12.5 and marks
                // the station dirty, while "abc" is ignored with no change.
                if (!Decimal.TryParse(value, out iValue)) return;
                this.Commercial = iValue;
            }
        }

        [Category("Station Information")]
        [DisplayName("Memo")]
        [View(ViewType.Memo, padding: 3.0, HeightMultiplier = 3.0)]
        public string Memo
        {
            get { return _StationData.Memo; }
            set
            {
                if (_StationData.Memo == value) return;
                _StationData.Memo = value;
                OnPropertyChanged("Memo");
            }
        }

        [Browsable(false)]
        public TrafficCountCustomFieldsAddOn CustomFields 
        {
            // Load normally fills this already; otherwise the first read retrieves the custom
            // fields for the current ID. The setter raises no notification.
            get { return _CustomFields ??
                         (_CustomFields = TrafficCountCustomFieldsApp.DBContext.TrafficCountCustomFields.Retrieve(ID));}
            set
            {
                _CustomFields = value;
            }
        }

        [Browsable(false)]
        public bool DataChanged
        {
            get { return _DataChanged; }
            set { _DataChanged = value; }
        }

        public StationADT LatestADT
        {
            get { return _StationData.LatestADT; }
            set
            {
                // The Latest* setters do not call OnPropertyChanged, so replacing these values
                // neither notifies nor marks the station dirty.
                if (_StationData.LatestADT == value) return;
                _StationData.LatestADT = value;
            }
        }

        public StationAADT LatestAADT
        {
            get { return _StationData.LatestAADT; }
            set
            {
                if (_StationData.LatestAADT == value) return;
                _StationData.LatestAADT = value;
            }
        }

        public StationAWDT LatestAWDT
        {
            get { return _StationData.LatestAWDT; }
            set
            {
                if (_StationData.LatestAWDT == value) return;
                _StationData.LatestAWDT = value;
            }
        }

        [Browsable(false)]
        public int FWSegID
        {
            get { return _FWSegID; }
        }

        [Browsable(false)]
        public PR PR
        {
            get
            {
                // Built lazily from _PRNo; the PRNo setter clears the cache so the next read
                // builds the PR for the new number.
                if (_PR == null) _PR = new PR(_PRNo);
                return _PR;
            }
        }

        [Category("Location")]
        [DisplayName("PR Number")]
        [Browsable(false)]
        public int PRNo
        {
            get { return _PRNo; }
            internal set
            {
                if (_PRNo == value) return;
                _PR = null;
                _PRNo = value;
                OnPropertyChanged("PRNo");
            }
        }

        [Browsable(false)]
        public string PtID
        {
            get { return _PtID; }
        }

        [Dependency("IsNotMobile")]
        public decimal RefMiles
        {
            get { return _RefMiles; }
        }

        [Browsable(false)]
        public int UID
        {
            get { return _UID; }
        }

        [Browsable(false)]
        public virtual bool IsDirty
        {
            get { return _IsDirty; }
            set
            {
                if (_IsDirty == value) return;
                _IsDirty = value;
                OnPropertyChanged("IsDirty");
            }
        }
        public event EventHandler IsDirtyChanged;
        protected virtual void OnIsDirtyChanged()
        {
            // Copying the delegate to a local keeps a handler removed between the null check and
            // the call from causing a null reference.
            var handler = IsDirtyChanged;
            if (handler != null) handler(this, EventArgs.Empty);
        }

        [Browsable(false)]
        public bool IsNotMobile { get { return !DAL.OMDAL.IsMobile; } }

        private struct TrafficStationData
        {
            public bool HPMSStation;
            public string Memo;
            public decimal StationLatitude;
            public decimal StationLongitude;
            public bool GPSLocation;
            public string UserStationID;
            public decimal Commercial;
            public string CityTwp;
            public StationAADT LatestAADT;
            public StationAWDT LatestAWDT;
            public StationADT LatestADT;
        }


        #endregion Properties

        #region IAssociatedModel Members

        /// <summary>
        /// Does nothing, because edits go straight into the fields; CancelEdit restores state by
        /// reloading from the database, not from a snapshot.
        /// </summary>
        public void BeginEdit()
        {
        }

        /// <summary>
        /// Loads the station with the given ID; the explicit interface version below does the same.
        /// </summary>
        public object DefaultModel(int assetID)
        {
            return new Station(assetID);
        }

        Station IAssociatedModel<Station>.DefaultModel(int associationID)
        {
            return new Station(associationID);
        }

        public void CancelEdit()
        {
            // Any unsaved edits are discarded by the reload.
            this.Undo();
        }

        public void EndEdit()
        {
            Save();
        }

        public void Create()
        {
            // Stations cannot be created through this interface.
            throw new NotSupportedException();
        }

        public IEnumerable<Station> DefaultOrder(IEnumerable<Station> enumerable)
        {
            // Highest ID first.
            return enumerable.OrderByDescending(c => c.ID);
        }

        public bool IsValid(out string reason)
        {
            // Never rejects; the reason is always empty.
            reason = "";
            return true;
        }
        public void Delete()
        {
            // Only removes the database row; this object's fields keep their values.
            DAL.OMDAL.Station.Delete(ID);
        }
        public DataTable GetSegments()
        {
            // Returns road segments that lie wholly inside one of the station's segment spans on
            // the same PR, joined to the TTK table for their UID; a span of 1.0 to 3.0 includes a
            // segment of 1.5 to 2.0 but not one of 0.5 to 2.0.
            return DALUtils.Inline.GetDataTable(DAL.OMDAL.ConnectionProvider,
                @"	SELECT ttk.UID, rd.ID AS 'RSegID'
		         FROM dbo.TCOUNT_Station AS station
			         INNER JOIN dbo.TCOUNT_StationROADSegs AS TCSeg ON station.ID = TCSeg.StationID
			         INNER JOIN dbo.ROAD_Segment AS rd ON rd.PRNo = TCSeg.PRNo 
									    AND rd.Bmp >= TCSeg.Bmp 
									    AND rd.Emp <= TCSeg.Emp
			         INNER JOIN RSUser.TTK_RptSeg_FEA AS ttk ON rd.ID = ttk.ID
		         WHERE station.ID = @ID",
                "@ID", ID);
        }
        public int GetStationSegmentID()
        {
            // Finds the road segment whose span contains the station's MP, with both ends
            // inclusive; MP 2.0 matches both 1.0–2.0 and 2.0–3.0, and the query has no ORDER BY to
            // decide between them.
            var dt = DALUtils.Inline.GetDataTable(DAL.OMDAL.ConnectionProvider,
                @"	SELECT r.ID AS 'RdSegID'
		         FROM ROAD_Segment AS r INNER JOIN TCOUNT_Station AS tc 
			         ON r.PRNo = tc.PRNo 
				         AND r.Bmp <= tc.MP 
				         AND r.Emp >= tc.MP
		         WHERE tc.ID = @ID",
                "@ID", ID);

            // -1 means no segment contains the station's mile point.
            int result = -1;

            if (dt.Rows.Count > 0) result = dt.Rows[0].Field<int>("RdSegID");
            return result;
        }
        private void Load(int id)
        {
            // While set, OnPropertyChanged returns at once, so nothing done during the load
            // notifies or dirties.
            _IsLoading = true;
            using (var dt = DAL.OMDAL.Station.GetStation(id))
            {
                // If no row is found, the station fields keep their prior values and _StationID is
                // not assigned, but the steps after the using block still run.
                if (dt.Rows.Count > 0)
                {
                    var dr = dt.Rows[0];
                    _StationID = id;
                    _StationData.HPMSStation = (bool)dr["HPMS"];
                    _StationData.Memo = dr["Memo"].ToString();
                    _PRNo = (int)dr["PRNo"];

                    // Uses the joined PR name when the query supplied one; otherwise it relies on
                    // PR's explicit conversion from an int.
                    if (dr.Table.Columns.Contains("PRName"))
                        _PR = new PR((int)dr["PRNo"], dr["PRName"].ToString());
                    else
                        _PR = (PR)(int)dr["PRNo"];
                    _MilePoint = (decimal)dr["MP"];
                    _RefMiles = (decimal)dr["RefMiles"];

                    decimal latitude;
                    // Parsing the text form means a null value, which gives an empty string,
                    // leaves the coordinate unchanged. Decimal rounding goes to even at midpoints,
                    // e.g. 42.7335281 becomes 42.733528.
                    if (decimal.TryParse(dr["Latitude"].ToString(), out latitude))
                    {
                        latitude = Math.Round(latitude, 6);
                        _StationData.StationLatitude = latitude;
                    }
                    decimal longitude;
                    if (decimal.TryParse(dr["Longitude"].ToString(), out longitude))
                    {
                        longitude = Math.Round(longitude, 6);
                        _StationData.StationLongitude = longitude;
                    }
                    _StationData.GPSLocation = (bool)dr["GPSLocation"];
                    _PtID = dr["PtID"].ToString();
                    _FWSegID = (int)dr["FWSegID"];
                    // A null UID becomes 0.
                    _UID = int.Parse((dr["UID"] == DBNull.Value ? 0 : dr["UID"]).ToString());

                    // The else belongs to the inner if: a missing column leaves _IntName
                    // untouched, while a null value sets the fallback text.
                    if (dr.Table.Columns.Contains("IntName"))
                        if (dr["IntName"] != DBNull.Value)
                            _IntName = (string)dr["IntName"];
                        else
                            _IntName = "No Reference Found...";

                    _StationData.UserStationID = dr["UserStationID"].ToString();
                    _StationData.Commercial = Convert.ToDecimal(dr["Commercial"]);

                    // The fallback is set first and replaced only when the column exists and holds
                    // a value.
                    _StationData.CityTwp = "No Reference Found...";
                    if (dr.Table.Columns.Contains("CityTwp") && dr["CityTwp"] != DBNull.Value)
                        _StationData.CityTwp = dr["CityTwp"].ToString();

                    _CustomFields = TrafficCountCustomFieldsApp.DBContext.TrafficCountCustomFields.Retrieve(id);
                }
            }

            // These run outside the row check, so summary counts and latest values load even when
            // no station row came back.
            _SummaryCounts = DAL.OMDAL.StationSummaryCountDAL.GetStationSummaryCountByStation(id);
            _StationData.LatestAADT = DAL.OMDAL.StationAADTDAL.GetLatestAADT(id);
            _StationData.LatestADT = DAL.OMDAL.StationADTDAL.GetLatestADT(id);
            _StationData.LatestAWDT = DAL.OMDAL.StationAWDTDAL.GetLatestAWDT(id);

            // Loading clears the change flag so a fresh or reloaded station starts unchanged.
            _DataChanged = false;
            _IsLoading = false;
        }

        public void RefreshSummaryCounts()
        {
            // Replaces the list without raising a notification and without touching IsDirty.
            _SummaryCounts = DAL.OMDAL.StationSummaryCountDAL.GetStationSummaryCountByStation(ID);
            _DataChanged = false;
        }

        public void Save()
        {
            // Custom fields are saved first; reading CustomFields may retrieve them first. If
            // either save throws, DataChanged and IsDirty stay set.
            CustomFields.Save();
            DAL.OMDAL.Station.Save(this);
            _DataChanged = false;
            IsDirty = false;
        }


        public void Undo()
        {
            // Reloads by the current ID, which also replaces the summary counts and latest values.
            Load(ID);
            _DataChanged = false;
            IsDirty = false;
        }


        public string ToPrettyString()
        {
            // Produces two lines, e.g. MP 1.5 on PR 1205 "Main St" gives "MP: 1.500", a newline,
            // then "PR#1205 : Main St".
            return String.Format("MP: {0:0.000}{1}PR#{2} : {3}", MilePoint, Environment.NewLine, PR.PRNo, PR.Name);
        }
        #endregion

        #region INotifyPropertyChanged Members

        /// <summary>Occurs when a property value changes.</summary>
        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>Raises PropertyChange event when a property value has changed.</summary>
        protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            // Checked before everything else, so changes made while loading are neither announced
            // nor counted as edits.
            if (_IsLoading) return;
            PropertyChangedEventHandler handler = PropertyChanged;
            // A "Selected" change is swallowed completely: no dirty flag and no event.
            if (propertyName == "Selected") return;
            // Any name not in the non-dirtying list marks the station changed before the event is
            // raised.
            if (!_NonDirtyingPropertyChangedList.Contains(propertyName))
            {
                _DataChanged = true;
                IsDirty = true;
            }
            if (handler != null)
                handler(this, new PropertyChangedEventArgs(propertyName));
        }



        #endregion
    }
}
