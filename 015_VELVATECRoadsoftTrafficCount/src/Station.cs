/*
 * Loads one traffic station by its ID from stored procedures into fields and a private struct, and
 * exposes the values as grid-bindable properties that raise PropertyChanged and set a dirty flag.
 * The editable values go back to the database in one transaction. GetStations builds one Station
 * for each ID that the list procedure returns. Each constructor call runs Load, which reads the
 * station row, its custom fields, its summary counts and its latest AADT, ADT and AWDT. Save
 * stores the custom fields first and then updates the station row, Undo reloads from the database,
 * and Delete runs an orphan-delete procedure before removing the custom-field and station rows.
 * Equality and hashing go by StationID alone.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using System.Drawing.Design;
using System.Windows.Forms;

using VELVATEC;
using VELVATEC.Common.DB;
using VELVATEC.Common.DB.DALUtils;
using VELVATEC.Roadsoft.Core;
using VELVATEC.Roadsoft.Shared.OM;
using VELVATEC.Roadsoft.Shared;

using VisualHint.SmartPropertyGrid;
using DALRINOR.Common.DB.PCL;
using DALRINOR.Common.WinForms.BindingLists;
using DALRINOR.Common.Extensions.PCL;
using DALRINOR.Entity.Storage.TSQL;

namespace VELVATEC.Roadsoft.TrafficCount
{
    /// <summary>
    /// The only constructor declared takes an ID, so every instance is read from an existing
    /// database row; the class has no path that inserts a new station.
    /// </summary>
    public class Station : INotifyPropertyChanged
    {
        #region Fields
        /// <summary>
        /// This is the PrimaryKey for the Station's Primary Key. *Refrain from using this, but if you need to, then please do.
        /// </summary>
        private Int32 _StationID;

        /// <summary>
        /// The UID that corresponds to the station.
        /// </summary>
        private Int32 _UID;

        /// <summary>
        /// The PRNo that the station sits on.
        /// </summary>
        private Int32 _PRNo;

        /// <summary>
        /// passes on the PR object to the rest of the app
        /// </summary>
        private PR _PR;

        /// <summary>
        /// The mile point of the traffic station on its PR.
        /// </summary>
        private decimal _MilePoint;

        /// <summary>
        /// Read from the RefMiles column and sent back unchanged by Save, because no setter changes
        /// it.
        /// </summary>
        private decimal _RefMiles;

        /// <summary>
        /// Read as text from the PtID column and written back by Save unchanged.
        /// </summary>
        private string _PtID;

        /// <summary>
        /// Read from the FWSegID column and passed back unchanged to the update procedure in Save.
        /// </summary>
        private Int32 _FWSegID;

        /// <summary>
        /// the name of the interchange that the traffic station is closest to.
        /// </summary>
        private string _IntName;

        /// <summary>
        /// Filled by Load through GetSummaryCounts. Only the SummaryCounts setter attaches
        /// SummaryCounts_ListChanged, so edits to the list raise PropertyChanged only after a list
        /// has gone through that setter, as RefreshSummaryCounts does.
        /// </summary>
        private SortableBindingList<StationSummaryCount> _SummaryCounts;

        /// <summary>
        /// Set by OnPropertyChanged and cleared at the end of Load, Save and RefreshSummaryCounts;
        /// setters that skip OnPropertyChanged, such as LatestADT, leave it untouched.
        /// </summary>
        private Boolean _DataChanged;

        /// <summary>
        /// the data that is the meat and potatoes of the traffic station
        /// </summary>
        private TrafficStationData _StationData;

        /// <summary>
        /// Backing field for <see cref="CustomFields"/>
        /// This is where your custom fields are stored to be persisted.
        /// </summary>
        private TrafficCountCustomFieldsAddOn _CustomFields;

        #endregion

        /// <summary>
        /// Returns the list of Station objects that are on the Prno specified
        /// </summary>
        /// <param name="prno"></param>
        /// <returns></returns>
        public static List<Station> GetStations(int prno)
        {
            List<Station> result = new List<Station>();

            // One connection serves the list query. Each Station constructor below then runs its
            // own queries through Load, so N stations cost this read plus N full loads.
            using (DbConnection conn = CoreUtils.GlobalUserInfo.ConnectionInfo.CreateConnection(true))
            {
                conn.Open();
                using (DbCommand cmd = conn.CreateCommand())
                {
                    cmd.CommandText = "TCOUNT_ListStations";
                    cmd.CommandType = CommandType.StoredProcedure;
                    cmd.AddParameterWithValue("@PRNo", prno);

                    using (DbDataReader reader = cmd.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            int id = (int)reader["ID"];
                            var newstatin = new Station(id);
                            result.Add(newstatin);
                        }
                        reader.Close();
                    }
                }
                conn.Close();
            }
            return result;
        }

        /// <summary>
        /// General constructor - called when loading a traffic station by its ID.
        /// </summary>
        /// <param name="stationID">The ID of the station to load.</param>
        public Station(Int32 stationID)
        {
            // Everything is read here, including summary counts and the latest AADT, ADT and AWDT.
            // If no station row matches, the scalar fields keep their defaults (StationID stays
            // 0), yet the later loads still run.
            Load(stationID);
        }

        #region private and protected methods

        private void SummaryCounts_ListChanged(object sender, ListChangedEventArgs e)
        {
            // Forwards these list changes as a SummaryCounts property change; ItemMoved and the
            // property-descriptor change types fall through and raise nothing.
            switch (e.ListChangedType)
            {
                case ListChangedType.Reset:
                case ListChangedType.ItemAdded:
                case ListChangedType.ItemDeleted:
                case ListChangedType.ItemChanged:
                    OnPropertyChanged("SummaryCounts");
                    break;
            }
        }

        #region Load Methods - Loaders that the constructors use

        /// <summary>
        /// Load method that can be called to reload the data on this
        /// object.
        /// </summary>
        /// <param name="id">The unique ID of the this object to load.</param>
        private void Load(Int32 id)
        {
            // load object here...
            using (DataTable dt = Procs.GetDataTable(CoreUtils.GlobalUserInfo.ConnectionInfo, "TCOUNT_GetStation",
                "@ID", id))
            {
                // With no matching row this block is skipped and the fields keep whatever they
                // held before. Undo depends on this when it reloads a station whose row is gone.
                if (dt.Rows.Count > 0)
                {
                    DataRow row = dt.Rows[0];

                    _StationID = id;
                    // _StationData is a struct field, so member assignments like this one change
                    // the stored value in place; copying it to a local or exposing it through a
                    // property would edit a copy instead.
                    _StationData.HPMSStation = (Boolean)row["HPMS"];
                    _StationData.Memo = row["Memo"].ToString();
                    // Direct unboxing casts need the column to be non-null and of exactly that CLR
                    // type; a DBNull value, or for example a smallint column cast to int, throws
                    // InvalidCastException.
                    _PRNo = (int)row["PRNo"];
                    _PR = (PR)_PRNo;
                    _MilePoint = (decimal)row["MP"];
                    _RefMiles = (decimal)row["RefMiles"];
                    decimal latitude;
                    // A null column turns into text that does not parse, so the latitude keeps its
                    // previous value instead of throwing.
                    if (decimal.TryParse(row["Latitude"].ToString(), out latitude))
                    {
                        // Banker's rounding to six places: 42.1234565 becomes 42.123456 and
                        // 42.1234575 becomes 42.123458, since a trailing 5 rounds to the even
                        // digit.
                        latitude = Math.Round(latitude, 6, MidpointRounding.ToEven);
                        _StationData.StationLatitude = latitude;
                    }
                    decimal longitude;
                    if (decimal.TryParse(row["Longitude"].ToString(), out longitude))
                    {
                        longitude = Math.Round(longitude, 6, MidpointRounding.ToEven);
                        _StationData.StationLongitude = longitude;
                    }
                    _StationData.GPSLocation = (Boolean)row["GPSLocation"];
                    _PtID = row["PtID"].ToString();
                    _FWSegID = (Int32)row["FWSegID"];
                    _UID = (Int32)row["UID"];
                    // A null intersection name is replaced by fixed placeholder text, so
                    // IntersectionName holds text after any row read.
                    if (row["IntName"] != DBNull.Value)
                    {
                        _IntName = (string)row["IntName"];
                    }
                    else
                    {
                        _IntName = "No Reference Found...";
                    }
                    _StationData.UserStationID = row["UserStationID"].ToString();
                    // Convert.ToDecimal accepts any numeric column type, unlike the unboxing casts
                    // above.
                    _StationData.Commercial = Convert.ToDecimal(row["Commercial"]);
                    // The placeholder is written first and overwritten only when the column has a
                    // value.
                    _StationData.CityTwp = "No Reference Found...";
                    if (row["CityTwp"] != DBNull.Value)
                    {
                        _StationData.CityTwp = row["CityTwp"].ToString();
                    }
                    // Requires TrafficCountCustomFieldsApp.Initialize to have run, since DBContext
                    // is null before that. Goes through the CustomFields setter, which only stores
                    // the value.
                    this.CustomFields = TrafficCountCustomFieldsApp.DBContext.TrafficCountCustomFields.Retrieve(id);
                }
            }
            // Runs whether or not a row was found, using _StationID as set above. It assigns the
            // field rather than the setter, so no PropertyChanged fires and no ListChanged handler
            // is attached.
            _SummaryCounts = GetSummaryCounts();
            // Load the latest AADT,ADT and AWDT
            Load_LatestAADT();
            // The three Load_Latest calls read _StationID, so they must come after its assignment
            // above.
            Load_LatestADT();
            Load_LatestAWDT();
            // Reset last so that a reload through Undo marks the station unchanged even after
            // edits.
            _DataChanged = false;
        }

        /// <summary>
        /// Replaces LatestADT with a new StationADT built around today's date, then copies in the
        /// ADT value and date that GetLatestDate finds for this station. It raises no
        /// PropertyChanged and leaves DataChanged alone.
        /// </summary>
        public void Load_LatestADT()
        {
            _StationData.LatestADT = new StationADT(_StationID, DateTime.Now.Date, 0, true, 0);
            StationADT.ADTData adtdata = _StationData.LatestADT.GetLatestDate(_StationID);
            _StationData.LatestADT.ADT = adtdata.ADT;
            _StationData.LatestADT.ADTDate = adtdata.ADTDate;
        }

        /// <summary>
        /// Same pattern for AADT: a fresh StationAADT is created, then its AADT and AADTYear are
        /// copied from GetLatestYear for this station.
        /// </summary>
        public void Load_LatestAADT()
        {
            _StationData.LatestAADT = new StationAADT(_StationID, 0, 0, 0.0M, DateTime.Parse("1/1/1900 12:00:00 AM"), "");
            StationAADT.AADTData Aadtdata = _StationData.LatestAADT.GetLatestYear(_StationID);
            _StationData.LatestAADT.AADT = Aadtdata.AADT;
            _StationData.LatestAADT.AADTYear = Aadtdata.AADTYear;
        }

        /// <summary>
        /// Same pattern for AWDT, with AWDT and AWDTYear filled from GetLatestYear.
        /// </summary>
        public void Load_LatestAWDT()
        {
            _StationData.LatestAWDT = new StationAWDT(_StationID, 0, 0);
            StationAWDT.AWDTData Awdtdata = _StationData.LatestAWDT.GetLatestYear(_StationID);
            _StationData.LatestAWDT.AWDT = Awdtdata.AWDT;
            _StationData.LatestAWDT.AWDTYear = Awdtdata.AWDTYear;
        }

        #endregion
        #region PropertyChanged Event Handling

        /// <summary>
        /// Event raised when a property on this object is changed.
        /// </summary>
        [field: NonSerialized()]
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raises the PropertyChanged event.
        /// </summary>
        /// <param name="propertyName">the name of the property that changed.</param>
        protected virtual void OnPropertyChanged(String propertyName)
        {
            // Copying the delegate to a local means a listener that unsubscribes between the null
            // check and the call cannot cause a NullReferenceException.
            PropertyChangedEventHandler handler = this.PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
                // DataChanged becomes true only when some listener is attached; with no
                // subscribers, the setters change values without marking the station as changed.
                _DataChanged = true;
            }
        }

        #endregion
        #endregion

        #region getters and setters
        [Browsable(false)]
        public SortableBindingList<StationSummaryCount> SummaryCounts
        {
            get
            {
                // A list created here is not hooked to SummaryCounts_ListChanged, so changes to it
                // raise no PropertyChanged.
                if (_SummaryCounts == null)
                {
                    _SummaryCounts = new SortableBindingList<StationSummaryCount>();
                }
                return _SummaryCounts;
            }
            private set
            {
                // Skips all work when the same list is assigned again.
                if (_SummaryCounts != value)
                {
                    if (_SummaryCounts != null)
                    {
                        // Unhooking the old list first stops a replaced list from still raising
                        // SummaryCounts changes on this station, and avoids duplicate handlers.
                        _SummaryCounts.ListChanged -= SummaryCounts_ListChanged;
                    }
                    _SummaryCounts = value;
                    if (_SummaryCounts != null)
                    {
                        _SummaryCounts.ListChanged += SummaryCounts_ListChanged;
                    }
                    OnPropertyChanged("SummaryCounts");
                }
            }
        }

        /// <summary>
        /// Read-only here; CityTwp is filled only by Load and is not among the values Save sends.
        /// </summary>
        [DisplayName("City/Twp"), Category("Station Information")]
        public String CityTwp
        {
            get
            {
                return _StationData.CityTwp;
            }
        }


        /// <summary>
        /// Returns the commercial percent value for the traffic station.
        /// </summary>
        public decimal Commercial
        {
            get
            {
                return _StationData.Commercial;
            }
            set
            {
                // Equal values are ignored, so writing back an unchanged value neither raises
                // PropertyChanged nor marks the station as changed.
                if (_StationData.Commercial != value)
                {
                    _StationData.Commercial = value;
                    OnPropertyChanged("Commercial");
                }
            }
        }

        /// <summary>
        /// String access for Commercial, this converts the string to
        /// numeric value that can be used elsewhere.
        /// </summary>
		public string CommercialString
        {
            get
            {
                return Commercial.ToString();
            }
            set
            {
                decimal commercial;
                // Text that is not a decimal is silently ignored: "12.5" sets Commercial to 12.5,
                // while "abc" leaves it unchanged and raises nothing.
                if (!decimal.TryParse(value, out commercial))
                {
                    return;
                }
                Commercial = commercial;
            }
        }

        #region Cutomizations
        /// <summary>
        /// Access to the persisted Custom Fields you have defined.
        /// </summary>
        [Browsable(false)]
        public TrafficCountCustomFieldsAddOn CustomFields
        {
            get
            {
                if (_CustomFields == null)
                {
                    // Fetched by StationID on first access. Load normally assigns it already, so
                    // this covers a station whose row was not found or whose value was cleared.
                    _CustomFields = TrafficCountCustomFieldsApp.DBContext.TrafficCountCustomFields.Retrieve(StationID);
                }
                return _CustomFields;
            }
            set
            {
                _CustomFields = value;
            }
        }
        #endregion


        [Category("Station Location"), DisplayName("GPS Located")]
        public Boolean GPSLocation
        {
            get { return _StationData.GPSLocation; }
            set
            {
                if (_StationData.GPSLocation != value)
                {
                    _StationData.GPSLocation = value;
                    OnPropertyChanged("GPSLocation");
                }
            }
        }

        [Category("Station Location"), DisplayName("Reference Intersection")]
        public String IntersectionName
        {
            // Holds the placeholder text from Load when the database has no intersection name.
            get { return _IntName; }
        }

        /// <summary>
        /// True after any change reported through OnPropertyChanged while a listener is attached.
        /// </summary>
        public Boolean DataChanged
        {
            get { return _DataChanged; }
        }

        public StationADT LatestADT
        {

            get { return _StationData.LatestADT; }
            // Unlike the editable properties, the three Latest setters raise no PropertyChanged,
            // leave DataChanged unchanged, and are not written by Save.
            set
            {
                if (_StationData.LatestADT != value)
                {
                    _StationData.LatestADT = value;
                }
            }
        }

        public StationAADT LatestAADT
        {
            get
            {
                return _StationData.LatestAADT;
            }
            set
            {
                if (_StationData.LatestAADT != value)
                {
                    _StationData.LatestAADT = value;
                }
            }
        }

        public StationAWDT LatestAWDT
        {
            get
            {
                return _StationData.LatestAWDT;
            }
            set
            {
                if (_StationData.LatestAWDT != value)
                {
                    _StationData.LatestAWDT = value;
                }
            }
        }

        public Int32 FWSegID
        {
            get { return _FWSegID; }
        }

        [Category("Station Information"), DisplayName("HPMS"), PropertyId(20)]
        public Boolean HPMSStation
        {
            get { return _StationData.HPMSStation; }
            set
            {
                if (_StationData.HPMSStation != value)
                {
                    _StationData.HPMSStation = value;
                    OnPropertyChanged("HPMSStation");
                }
            }
        }

        /// <summary>
        /// Unlike Load, this setter does not round to six decimal places; the value is stored and
        /// saved as given.
        /// </summary>
        public decimal Latitude
        {
            get { return _StationData.StationLatitude; }
            set
            {
                if (_StationData.StationLatitude != value)
                {
                    _StationData.StationLatitude = value;
                    OnPropertyChanged("Latitude");
                }
            }
        }

        public decimal Longitude
        {
            get { return _StationData.StationLongitude; }
            set
            {
                if (_StationData.StationLongitude != value)
                {
                    _StationData.StationLongitude = value;
                    OnPropertyChanged("Longitude");
                }
            }
        }

        [Category("Station Information"), DisplayName("Memo"), PropertyId(30)]
        [Editor(typeof(DALRINOR.SmartPropertyGrid.TextBoxEditor), typeof(UITypeEditor))]
        public String Memo
        {
            get { return _StationData.Memo; }
            set
            {
                if (_StationData.Memo != value)
                {
                    _StationData.Memo = value;
                    OnPropertyChanged("Memo");
                }
            }
        }

        [Category("Station Location"), DisplayName("Mile Point"), PropertyId(50)]
        public decimal MilePoint
        {
            get { return _MilePoint; }
        }

        [Browsable(false)]
        public PR PR
        {
            get
            {
                // Built lazily from _PRNo when no PR object is held. The PRNo setter clears the
                // cached object, so the next read rebuilds it for the new number.
                if (_PR == null)
                {
                    _PR = new PR(_PRNo);
                }
                return _PR;
            }
        }

        [Category("Location"), DisplayName("PR Number"), Browsable(false)]
        public Int32 PRNo
        {
            get
            {
                return _PRNo;
            }
            internal set
            {
                if (_PRNo != value)
                {
                    _PR = null;
                    _PRNo = value;
                    OnPropertyChanged("PRNo");
                }
            }
        }

        public String PtID
        {
            get { return _PtID; }
        }

        public decimal RefMiles
        {
            get { return _RefMiles; }
        }

        [Category("Station Information"), DisplayName("Traffic Station ID"), PropertyId(5)]
        public Int32 StationID
        {
            get
            { return _StationID; }
        }

        /// <summary>
        /// returns the UID that corresponds to the station
        /// </summary>
        public Int32 UID
        {
            get
            {
                return _UID;
            }
        }

        [Category("Station Information"), DisplayName("User Station ID")]
        public String UserStationID
        {
            get { return _StationData.UserStationID; }
            set
            {
                if (_StationData.UserStationID != value)
                {
                    _StationData.UserStationID = value;
                    OnPropertyChanged("UserStationID");
                }
            }
        }

        #endregion

        #region public methods
        /// <summary>
        /// Deletes the Station from the database.
        /// </summary>
        public void Delete()
        {
            // The orphan-delete procedure runs first. The custom-field row and then the station
            // row are deleted by one separate batch, so the two calls share no transaction, and
            // this object keeps its in-memory values.
            Procs.ExecuteNonQuery(CoreUtils.GlobalUserInfo.ConnectionInfo, "TCOUNT_OrphanDelete", "@StationID", StationID);
            var deleteStationCommand = @"DELETE FROM dbo.TCOUNT_StationCustomFields WHERE ID = @ID;
                        DELETE FROM [dbo].[TCOUNT_Station] WHERE ID = @ID ";

            Inline.ExecuteNonQuery(CoreUtils.GlobalUserInfo.ConnectionInfo, deleteStationCommand, "@ID", StationID);
        }

        /// <summary>
        /// This retreives the segments associated with the station.
        /// </summary>
        /// <returns></returns>
        public DataTable GetSegments()
        {

            // Lists the road segments on the same PR, with their UID from the TTK table, whose
            // Bmp–Emp range lies wholly inside a range linked to this station. For a link covering
            // 1.0 to 3.0, a segment from 1.5 to 2.0 is returned but one from 2.5 to 3.5 is not.
            return Inline.GetDataTable(CoreUtils.GlobalUserInfo.ConnectionInfo,
        @"	SELECT ttk.UID, rd.ID AS 'RSegID'
		         FROM dbo.TCOUNT_Station AS station
			         INNER JOIN dbo.TCOUNT_StationROADSegs AS TCSeg ON station.ID = TCSeg.StationID
			         INNER JOIN dbo.ROAD_Segment AS rd ON rd.PRNo = TCSeg.PRNo 
				                                    AND rd.Bmp >= TCSeg.Bmp 
				                                    AND rd.Emp <= TCSeg.Emp
			         INNER JOIN RSUser.TTK_RptSeg_FEA AS ttk ON rd.ID = ttk.ID
		         WHERE station.ID = @ID", "@ID", StationID);
        }

        public Int32 GetStationSegmentID()
        {
            DataTable result = Inline.GetDataTable(CoreUtils.GlobalUserInfo.ConnectionInfo,
        @"	SELECT r.ID AS 'RdSegID'
		         FROM ROAD_Segment AS r INNER JOIN TCOUNT_Station AS tc 
			         ON r.PRNo = tc.PRNo 
				         AND r.Bmp <= tc.MP 
				         AND r.Emp >= tc.MP
		         WHERE tc.ID = @ID", "@ID", StationID);
            // -1 is returned when no segment on the station's PR contains its mile point.
            Int32 RdSegID = -1;
            // The range test is inclusive at both ends. A mile point on a boundary, such as 2.5
            // between segments 2.0–2.5 and 2.5–3.0, matches both, and the query has no ORDER BY to
            // decide which row comes first.
            if (result.Rows.Count > 0)
            {
                RdSegID = result.Rows[0].Field<Int32>("RdSegID");
            }
            return RdSegID;
        }

        /// <summary>
        /// Builds a fresh list with one StationSummaryCount per ID returned for this station, each
        /// given the station ID and the count ID; the returned list has no ListChanged handler
        /// attached yet.
        /// </summary>
        private SortableBindingList<StationSummaryCount> GetSummaryCounts()
        {
            SortableBindingList<StationSummaryCount> summaries = new SortableBindingList<StationSummaryCount>();
            using (DbConnection conn = CoreUtils.GlobalUserInfo.ConnectionInfo.CreateConnection(true))
            {
                conn.Open();
                using (DbCommand cmd = conn.CreateCommand())
                {
                    cmd.CommandText = "TCOUNT_ListCountsByStation";
                    cmd.CommandType = CommandType.StoredProcedure;
                    cmd.AddParameterWithValue("@StationID", StationID);

                    using (DbDataReader reader = cmd.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            int id = (int)reader["ID"];

                            StationSummaryCount summary = new StationSummaryCount(this.StationID, id);

                            summaries.Add(summary);
                        }
                        reader.Close();
                    }
                }
                conn.Close();
            }

            return summaries;
        }

        /// <summary>
        /// Refreshes the SummaryCounts from the database.
        /// </summary>
        public void RefreshSummaryCounts()
        {
            // Going through the setter wires list-change forwarding and raises PropertyChanged,
            // which may set DataChanged.
            SummaryCounts = GetSummaryCounts();
            // Cleared again because the new list reflects the database.
            _DataChanged = false;
        }

        /// <summary>
        /// Saves the changes to the database.
        /// </summary>
        public void Save()
        {
            // Custom fields are saved before and outside the transaction below, so if the station
            // update then fails, the custom-field changes are already stored.
            CustomFields.Save();

            // Only the update procedure runs inside this transaction. IntName, CityTwp and UID are
            // not passed, and neither are the Latest values or the summary counts.
            DALBase.ExecuteDbTransaction(delegate(DbTransaction transaction)
            {
                // NOTE: This does not save the Primary Key field fields
                Procs.ExecuteNonQuery(transaction, "TCOUNT_UpdateStation",
                        "@ID", _StationID,
                        "@HPMS", _StationData.HPMSStation,
                        "@Memo", _StationData.Memo,
                        "@MP", _MilePoint,
                        "@RefMiles", _RefMiles,
                        "@Latitude", _StationData.StationLatitude,
                        "@Longitude", _StationData.StationLongitude,
                        "@GPS", _StationData.GPSLocation,
                        "@PRNo", _PRNo,
                        "@PtID", _PtID,
                        "@FWSegID", _FWSegID,
                        "@UserStatID", _StationData.UserStationID,
                        "@Commercial", _StationData.Commercial);
            }, CoreUtils.GlobalUserInfo.ConnectionInfo);

            // If the transaction call throws, this line is not reached and DataChanged stays as it
            // was.
            _DataChanged = false;
        }

        /// <summary>
        /// Reloads the data from a Station which was modified and never saved.
        /// </summary>
        public void Undo()
        {
            // Reloads every field and discards unsaved edits; the summary list is replaced through
            // the field, not the setter, so no PropertyChanged fires for it.
            Load(this.StationID);
        }

        #endregion

        #region equals

        public override Boolean Equals(Object obj)
        {
            // The as-cast turns any object that is not a Station into null, which the typed
            // overload treats as not equal.
            return Equals(obj as Station);
        }

        /// <summary>
        /// checks if this station is equal to another
        /// </summary>
        /// <param name="other"></param>
        /// <returns>a boolean indicating whether or not the stations equal each other</returns>
        public Boolean Equals(Station other)
        {
            // other != null calls the overloaded operator; the call ends because the operator
            // resolves a null left side with ReferenceEquals before calling Equals.
            if (other != null)
            {
                return this.StationID.Equals(other.StationID);
            }
            return false;
        }

        /// <summary>
        /// returns a boolean indicating whether the two stations equal eachother
        /// </summary>
        /// <param name="lhs">station 1</param>
        /// <param name="rhs">station 2</param>
        /// <returns></returns>
        public static Boolean operator ==(Station lhs, Station rhs)
        {
            // Two nulls compare equal and a null against a station compares unequal; otherwise
            // stations match by StationID, so two separately loaded objects for the same ID are
            // equal.
            if (Object.ReferenceEquals(lhs, null))
            {
                return Object.ReferenceEquals(rhs, null);
            }
            return lhs.Equals(rhs);
        }

        /// <summary>
        /// returns a boolean indicating whether the two stations are not equal
        /// </summary>
        /// <param name="lhs">station 1</param>
        /// <param name="rhs">station 2</param>
        /// <returns></returns>
        public static Boolean operator !=(Station lhs, Station rhs)
        {
            return !(lhs == rhs);
        }

        public override int GetHashCode()
        {
            // Hashes the same ID that Equals compares, so equal stations land in the same bucket.
            // StationID has no setter, and Load only writes the ID it was given.
            return StationID.GetHashCode();
        }
        #endregion equals

        #region public interface implementations
        public override String ToString()
        {
            // Station 123 on PR 45 prints as "123 on PR# 45".
            return StationID.ToString() + " on PR# " + PRNo.ToString();
        }
        #endregion

        /// <summary>
        /// Groups the values that Load reads from the station row with the three latest-count
        /// objects. Save sends its scalar members back, except CityTwp; the Latest objects are not
        /// saved.
        /// </summary>
        private struct TrafficStationData
        {
            public Boolean HPMSStation;
            public String Memo;
            public decimal StationLatitude;
            public decimal StationLongitude;
            public Boolean GPSLocation;
            public String UserStationID;
            public decimal Commercial;
            public String CityTwp;
            public StationAADT LatestAADT;
            public StationAWDT LatestAWDT;
            public StationADT LatestADT;
        }
    }//class Station
}
