/*
 * Models one station's summary traffic count as an object that a UI can bind to and edit. All
 * editable values live in a private TrafficCountData struct, and every setter writes into it and
 * calls OnPropertyChanged, which also marks the object dirty. Objects are filled in one of three
 * ways: from TCOUNT_StationCount rows by GetTrafficCountListByStation, from the summary-count DAL
 * by the (stationID, countID) constructor, or with the "undefined" (ID 0) lookup entries by the
 * (stationID) constructor. The loading paths also fetch the count's detail rows through the
 * detail-count DAL. BeginEdit copies the struct and clones the detail list as an undo snapshot,
 * CancelEdit pours that snapshot back into the same list instance, and EndEdit saves and drops it.
 * Lookup and validation attributes refer to companion properties by their names as strings.
 */
using DALRINOR.Common.DB.PCL;
using DALRINOR.Common.Extensions.PCL;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Data.SqlClient;
using System.Runtime.CompilerServices;
using static VELVATEC.Roadsoft.TrafficCount.OM.DAL;
using System.Linq;
using DALRINOR.Roadsoft.Shared.PCL;

namespace VELVATEC.Roadsoft.TrafficCount.OM
{
    public class StationSummaryCount : INotifyPropertyChanged, IEditableObject, IStationSummaryCount, IAssociatedModel<StationSummaryCount>
    {
        /// <summary>
        /// ID and StationID live outside TrafficCountData, so the BeginEdit/CancelEdit snapshot
        /// never covers them.
        /// </summary>
        int _ID;
        int _StationID;
        /// <summary>
        /// Set to true by OnPropertyChanged for every property change except IsDirty itself, and
        /// read back through IsDirty.
        /// </summary>
        bool _IsUpdated = false;
        /// <summary>
        /// True from BeginEdit until EndEdit or CancelEdit. A second BeginEdit while true is
        /// ignored, so the first snapshot is kept.
        /// </summary>
        private bool _InEdit;

        /// <summary>
        /// Because this is a struct, assigning it copies every field. BeginEdit and CancelEdit rely
        /// on this to take and restore snapshots. The BindingList field is the one exception, as
        /// only its reference is copied.
        /// </summary>
        private TrafficCountData _TrafficCountData = new TrafficCountData();
        /// <summary>
        /// Filled by BeginEdit. Its CountDetails is a separate list of cloned details, never the
        /// live list.
        /// </summary>
        private TrafficCountData _UndoData;

        /// <summary>
        /// Returns an empty list when the station has no rows. Each row is built with the
        /// parameterless constructor and then Load, and Load makes one more call to the detail DAL
        /// per row. Because Load goes through the setters, every returned object starts with
        /// IsDirty true.
        /// </summary>
        public static IList<StationSummaryCount> GetTrafficCountListByStation(int stationID)
        {
            IList<StationSummaryCount> countList = new List<StationSummaryCount>();
            
            using (var connection = DAL.OMDAL.ConnectionProvider.CreateConnection(true))
            {
                connection.Open();
                using (var command = connection.CreateCommand())
                {
                    // Only Source is wrapped in ISNULL, so a NULL there becomes an empty string
                    // before the string cast. Every other column is unboxed directly, so each must
                    // be non-NULL and of the exact cast type, for example Int16 for NumberOfLanes
                    // and both peak hours.
                    string query = @"SELECT [StationID]
                                    ,[ID]
                                    ,[CountType]
                                    ,[CounterType]
                                    ,[CountDate]
                                    ,[NumberOfLanes]
                                    ,[CountLane]
                                    ,[TrafficCount]
	                                 ,[StartTime]
                                    ,[EndTime]
                                    ,[Duration]
                                    ,[Interval]
                                    ,[LaneOfTravel]
                                    ,ISNULL([Source],'') as Source
                                    ,PeakAMHour
	                                 ,PeakAMCount
	                                 ,PeakPMHour
	                                 ,PeakPMCount
                              FROM [dbo].[TCOUNT_StationCount]
                              WHERE StationID = @StationID";
                    command.CommandType = System.Data.CommandType.Text;
                    command.CommandText = query;
                    command.AddParameterWithValue("@StationID", stationID);

                    using (var reader = command.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            StationSummaryCount sc = new StationSummaryCount();
                            // The method's stationID is passed instead of the StationID column;
                            // the two are equal because of the WHERE clause. Each lookup column is
                            // turned into a lookup value by its ID through GetByID.
                            sc.Load(
                                          (int)reader["ID"],
                                          stationID,
                                          Lookups.CountTypeLookup.GetByID((int)reader["CountType"]),
                                          (System.Int16)reader["NumberOfLanes"],
                                          (DateTime)reader["CountDate"],
                                          (int)reader["TrafficCount"],
                                          Lookups.CountLaneLookup.GetByID((int)reader["CountLane"]),
                                          (DateTime)reader["StartTime"],
                                          (DateTime)reader["EndTime"],
                                          Lookups.CountDurationLookup.GetByID((int)reader["Duration"]),
                                          Lookups.CountIntervalLookup.GetByID((int)reader["Interval"]),
                                          Lookups.CounterTypeLookup.GetByID((int)reader["CounterType"]),
                                          Lookups.CountLaneOfTravelLookup.GetByID((int)reader["LaneOfTravel"]),
                                          (string)reader["Source"],
                                          (short)reader["PeakAMHour"],
                                          (int)reader["PeakAMCount"],
                                          (short)reader["PeakPMHour"],
                                          (int)reader["PeakPMCount"]
                                      );
                            countList.Add(sc);
                        }
                        reader.Close();
                    }
                }
                connection.Close();
            }
            return countList;
        }

        /// <summary>
        /// Leaves the struct at its defaults: null lookups, Source and CountDetails, zero numbers
        /// and DateTime.MinValue. GetTrafficCountListByStation calls Load on it straight after.
        /// </summary>
        public StationSummaryCount()
        {
            
        }

        /// <summary>
        /// Load takes the count ID first, so the arguments are swapped on the way in.
        /// </summary>
        public StationSummaryCount(int stationID, int countID)
        {
            Load(countID, stationID);
        }

        /// <summary>
        /// Starts a new count with the ID 0 entry of every lookup. These are the same values that
        /// the matching Undefined...LookupValue properties yield, so each lookup begins at the
        /// value named in its InvalidLookupSelection attribute. ID stays 0 and no details are
        /// loaded.
        /// </summary>
        public StationSummaryCount(int stationID)
        {
            var type = Lookups.CountTypeLookup.GetByID(0);
            var counter = Lookups.CounterTypeLookup.GetByID(0);
            var cltl = Lookups.CountLaneOfTravelLookup.GetByID(0);
            var cll = Lookups.CountLaneLookup.GetByID(0);
            var cil = Lookups.CountIntervalLookup.GetByID(0);
            var cdl = Lookups.CountDurationLookup.GetByID(0);

            Load(
                stationID,
                type,
                counter,
                cltl,
                cll,
                cil,
                cdl
                );
        }

        /// <summary>
        /// Only Reset, ItemAdded and ItemDeleted can change how many details there are, so only
        /// those raise HasDetails. ItemChanged and the rest return early.
        /// </summary>
        void CountDetails_ListChanged(object sender, ListChangedEventArgs e)
        {
            switch (e.ListChangedType)
            {
                case ListChangedType.Reset:
                case ListChangedType.ItemAdded:
                case ListChangedType.ItemDeleted:
                    break;
                default:
                    return;
            }
            OnPropertyChanged("HasDetails");
        }

        /// <summary>
        /// The getter creates an empty list through the setter, so the handler gets attached; that
        /// first read also raises PropertyChanged for CountDetails and sets IsDirty. The setter
        /// detaches the old list before attaching the new one, so a replaced list no longer drives
        /// HasDetails. Assigning the same instance does nothing.
        /// </summary>
        [Browsable(false)]
        public BindingList<StationDetailCount> CountDetails
        {
            get
            {
                if (_TrafficCountData.CountDetails == null)
                {
                    CountDetails = new BindingList<StationDetailCount>();
                }
                return _TrafficCountData.CountDetails;
            }
            set
            {
                if (_TrafficCountData.CountDetails != value)
                {
                    if (_TrafficCountData.CountDetails != null)
                    {
                        _TrafficCountData.CountDetails.ListChanged -= CountDetails_ListChanged;
                    }
                    _TrafficCountData.CountDetails = value;
                    if (_TrafficCountData.CountDetails != null)
                    {
                        _TrafficCountData.CountDetails.ListChanged += CountDetails_ListChanged;
                    }
                    OnPropertyChanged();
                }
            }
        }


        /// <summary>
        /// LookupProperty and InvalidLookupSelection refer to CountTypeLookup and
        /// UndefinedCountTypeLookupValue by name, so renaming either property breaks the link.
        /// Assigning a value equal by != raises no notification.
        /// </summary>
        [DisplayName("Count Type")]
        [Description("The type of count that was made and entered into Road Soft.")]
        [Display(Order = 3)]
        [View((ViewType.Lookup), (PropertyGridAppendRule.LeftSide), 3.0)]
        [LookupProperty("CountTypeLookup", true)]
        [InvalidLookupSelection("UndefinedCountTypeLookupValue", @"Please select a counter type for the summary count.")]
        [Required]
        public CountTypeLookupValue CountType
        {
            get
            {
                return _TrafficCountData.CountType;
            }
            set
            {
                if (_TrafficCountData.CountType != value)
                {
                    _TrafficCountData.CountType = value;
                    OnPropertyChanged();
                }
            }
        }

        [Browsable(false)]
        public IEnumerable<LookupValue> CountTypeLookup
        {
            get
            {
                return Lookups.CountTypeLookup;
            }
        }

        /// <summary>
        /// Iterator that yields the single ID 0 entry. It is evaluated again on each enumeration.
        /// </summary>
        [Browsable(false)]
        public IEnumerable<LookupValue> UndefinedCountTypeLookupValue
        {
            get
            {
                yield return Lookups.CountTypeLookup.GetByID(0);
            }
        }

        /// <summary>
        /// Same pattern as CountType, tied by name to CounterTypeLookup and
        /// UndefinedCounterTypeLookupValue.
        /// </summary>
        [DisplayName("Counter Type")]
        [Description("The type of count that was made and entered into Road Soft.")]
        [Display(Order = 4)]
        [View((ViewType.Lookup), (PropertyGridAppendRule.LeftSide), 3.0)]
        [LookupProperty("CounterTypeLookup", true)]
        [InvalidLookupSelection("UndefinedCounterTypeLookupValue", @"Please select a counter type for the summary count.")]
        [Required]
        public CounterTypeLookupValue CounterType
        {
            get
            {
                return _TrafficCountData.CounterType;
            }
            set
            {
                if (_TrafficCountData.CounterType != value)
                {
                    _TrafficCountData.CounterType = value;
                    OnPropertyChanged();
                }
            }
        }

        [Browsable(false)]
        public IEnumerable<LookupValue> CounterTypeLookup
        {
            get
            {
                return Lookups.CounterTypeLookup;
            }
        }
        [Browsable(false)]
        public IEnumerable<LookupValue> UndefinedCounterTypeLookupValue
        {
            get
            {
                yield return Lookups.CounterTypeLookup.GetByID(0);
            }
        }

        /// <summary>
        /// The (stationID) constructor sets this to today's local date with the time part zero.
        /// </summary>
        [DisplayName("Count Date")]
        [Display(Order = 5)]
        [Description("The date that this count took place.")]
        [View((ViewType.CalendarDate), (PropertyGridAppendRule.LeftSide), 3.0)]
        public DateTime Date
        {
            get
            {
                return _TrafficCountData.Date;
            }
            set
            {
                if (_TrafficCountData.Date != value)
                {
                    _TrafficCountData.Date = value;
                    OnPropertyChanged();
                }
            }
        }

        /// <summary>
        /// Formatted with the current culture's short date pattern. It has no setter, so it cannot
        /// be used to edit Date.
        /// </summary>
        [Browsable(false)]
        public string DateString
        {
            get { return Date.ToString("d"); }
        }

        /// <summary>
        /// Tied by name to DurationLookup and UndefinedDurationLookupValue.
        /// </summary>
        [DisplayName("Duration")]
        [Description("Duration of the count.")]
        [Display(Order = 9)]
        [View((ViewType.Lookup), (PropertyGridAppendRule.LeftSide), 3.0)]
        [LookupProperty("DurationLookup", true)]
        [InvalidLookupSelection("UndefinedDurationLookupValue", @"Please select a Duration for the summary count.")]
        [Required]
        public CountDurationLookupValue Duration
        {
            get
            {
                return _TrafficCountData.Duration;
            }
            set
            {
                if (_TrafficCountData.Duration != value)
                {
                    _TrafficCountData.Duration = value;
                    OnPropertyChanged();
                }
            }
        }

        [Browsable(false)]
        public IEnumerable<LookupValue> DurationLookup
        {
            get
            {
                return Lookups.CountDurationLookup;
            }
        }
        [Browsable(false)]
        public IEnumerable<LookupValue> UndefinedDurationLookupValue
        {
            get
            {
                yield return Lookups.CountDurationLookup.GetByID(0);
            }
        }

        /// <summary>
        /// Hidden from the grid. In this class it is set only by the two loading Load overloads or
        /// by direct assignment.
        /// </summary>
        [Browsable(false)]
        public DateTime EndTime
        {
            get
            {
                return _TrafficCountData.EndTime;
            }
            set
            {
                if (_TrafficCountData.EndTime != value)
                {
                    _TrafficCountData.EndTime = value;
                    OnPropertyChanged();
                }
            }
        }

        /// <summary>
        /// Reading this forces the CountDetails getter, so on an object without a list it creates
        /// one, raises PropertyChanged and marks the object dirty.
        /// </summary>
        [Browsable(false)]
        public bool HasDetails
        {
            get { return CountDetails.Count > 0; }
        }

        /// <summary>
        /// Stays 0 for counts made by the (stationID) constructor until something assigns it.
        /// </summary>
        [Browsable(false)]
        public int ID
        {
            get { return _ID; }
            set
            {
                if (_ID != value)
                {
                    _ID = value;
                    OnPropertyChanged();
                }
            }
        }

        /// <summary>
        /// Tied by name to IntervalLookup and UndefinedIntervalLookupValue.
        /// </summary>
        [DisplayName("Interval")]
        [Description("Interval.")]
        [Display(Order = 8)]
        [View((ViewType.Lookup), (PropertyGridAppendRule.LeftSide), 3.0)]
        [LookupProperty("IntervalLookup", true)]
        [InvalidLookupSelection("UndefinedIntervalLookupValue", @"Please select an interval for the summary count.")]
        [Required]
        public CountIntervalLookupValue Interval
        {
            get
            {
                return _TrafficCountData.Interval;
            }
            set
            {
                if (_TrafficCountData.Interval != value)
                {
                    _TrafficCountData.Interval = value;
                    OnPropertyChanged();
                }
            }
        }
        [Browsable(false)]
        public IEnumerable<LookupValue> IntervalLookup
        {
            get
            {
                return Lookups.CountIntervalLookup;
            }
        }

        [Browsable(false)]
        public IEnumerable<LookupValue> UndefinedIntervalLookupValue
        {
            get
            {
                yield return Lookups.CountIntervalLookup.GetByID(0);
            }
        }

        /// <summary>
        /// Stored in the struct's CountLane field and tied by name to LaneCountedLookup and
        /// UndefinedLaneCountedLookupValue.
        /// </summary>
        [DisplayName("Count Lane")]
        [Description("The lane that this count is for")]
        [Display(Order = 7)]
        [View((ViewType.Lookup), (PropertyGridAppendRule.LeftSide), 3.0)]
        [LookupProperty("LaneCountedLookup", true)]
        [InvalidLookupSelection("UndefinedLaneCountedLookupValue", @"Please select a count lane for summary count.")]
        [Required]
        public CountLaneLookupValue LaneCounted
        {
            get
            {
                return _TrafficCountData.CountLane;
            }
            set
            {
                if (_TrafficCountData.CountLane != value)
                {
                    _TrafficCountData.CountLane = value;
                    OnPropertyChanged();
                }
            }
        }
        
        [Browsable(false)]
        public IEnumerable<LookupValue> LaneCountedLookup
        {
            get
            {
                return Lookups.CountLaneLookup;
            }
        }

        [Browsable(false)]
        public IEnumerable<LookupValue> UndefinedLaneCountedLookupValue
        {
            get
            {
                yield return Lookups.CountLaneLookup.GetByID(0);
            }
        }

        /// <summary>
        /// The (stationID) constructor starts this at 2.
        /// </summary>
        [DisplayName("Number of Lanes")]
        [Description("The number of lanes that this count represents.")]
        public short Lanes
        {
            get
            {
                return _TrafficCountData.NumberOfLanes;
            }
            set
            {
                if (_TrafficCountData.NumberOfLanes != value)
                {
                    _TrafficCountData.NumberOfLanes = value;
                    OnPropertyChanged();
                }
            }
        }

        /// <summary>
        /// Text that fails Int16.TryParse is dropped silently and Lanes keeps its old value. For
        /// example, "3" sets 3, while "abc" or "40000" (above Int16.MaxValue) change nothing.
        /// </summary>
        [Browsable(false)]
        public string LanesString
        {
            get { return Lanes.ToString(); }
            set
            {
                short i = 0;
                if (!Int16.TryParse(value, out i))
                    return;
                Lanes = i;
            }
        }

        /// <summary>
        /// Tied by name to CountLaneOfTravelLookup and UndefinedCountLaneOfTravelLookupValue.
        /// </summary>
        [DisplayName("Lane of Travel")]
        [Description("Which Lane is counted.")]
        [Display(Order = 6)]
        [View((ViewType.Lookup), (PropertyGridAppendRule.LeftSide), 3.0)]
        [LookupProperty("CountLaneOfTravelLookup", true)]
        [InvalidLookupSelection("UndefinedCountLaneOfTravelLookupValue", @"Please select a lane of travel.")]
        [Required]
        public CountLaneOfTravelLookupValue LaneOfTravel
        {
            get
            {
                return _TrafficCountData.LaneOfTravel;
            }

            set
            {
                if (_TrafficCountData.LaneOfTravel != value)
                {
                    _TrafficCountData.LaneOfTravel = value;
                    OnPropertyChanged();
                }
            }
        }
        [Browsable(false)]
        public IEnumerable<LookupValue> CountLaneOfTravelLookup
        {
            get
            {
                return Lookups.CountLaneOfTravelLookup;
            }
        }
        [Browsable(false)]
        public IEnumerable<LookupValue> UndefinedCountLaneOfTravelLookupValue
        {
            get
            {
                yield return Lookups.CountLaneOfTravelLookup.GetByID(0);
            }
        }

        /// <summary>
        /// Read from PeakAMCount when loaded from the database; no constructor default is set for
        /// it.
        /// </summary>
        public int PeakAMCount
        {
            get
            {
                return _TrafficCountData.PeakAMCount;
            }

            set
            {
                if (_TrafficCountData.PeakAMCount != value)
                {
                    _TrafficCountData.PeakAMCount = value;
                    OnPropertyChanged();
                }
            }
        }

        /// <summary>
        /// Holds the digits of an hhmm clock time, as PeakAMHourString formats and validates it;
        /// for example, 730 stands for 07:30.
        /// </summary>
        public Int16 PeakAMHour
        {
            get
            {
                return _TrafficCountData.PeakAMHour;
            }

            set
            {
                if (_TrafficCountData.PeakAMHour != value)
                {
                    _TrafficCountData.PeakAMHour = value;
                    OnPropertyChanged();
                }
            }
        }

        /// <summary>
        /// The getter pads to four digits, so 730 gives "0730". The setter removes colons, checks
        /// the result with FixTimeValue, then parses the colon-free text as Int16. For example,
        /// "7:30" becomes "730", then "07:30", which is valid, and stores 730. A five-digit entry
        /// returns "" from FixTimeValue and is ignored.
        /// </summary>
        [Browsable(false)]
        public string PeakAMHourString
        {
            get { return PeakAMHour.ToString("0000"); }
            set
            {
                if (FixTimeValue(value.Replace(":", string.Empty)) == string.Empty)
                    return;
                short s = 0;
                if (!Int16.TryParse(value.Replace(":", string.Empty), out s))
                    return;
                PeakAMHour = s;
            }
        }

        public int PeakPMCount
        {
            get
            {
                return _TrafficCountData.PeakPMCount;
            }

            set
            {
                if (_TrafficCountData.PeakPMCount != value)
                {
                    _TrafficCountData.PeakPMCount = value;
                    OnPropertyChanged();
                }
            }
        }

        public Int16 PeakPMHour
        {
            get
            {
                return _TrafficCountData.PeakPMHour;
            }

            set
            {
                if (_TrafficCountData.PeakPMHour != value)
                {
                    _TrafficCountData.PeakPMHour = value;
                    OnPropertyChanged();
                }
            }
        }

        /// <summary>
        /// Checks TimeSpan.TryParse again on the padded text that FixTimeValue already parsed. As a
        /// result it accepts exactly the same inputs as PeakAMHourString and stores the colon-free
        /// digits in the same way.
        /// </summary>
        [Browsable(false)]
        public string PeakPMHourString
        {
            get { return PeakPMHour.ToString("0000"); }
            set
            {
                string sVal = FixTimeValue(value.Replace(":", string.Empty));
                if (sVal == string.Empty)
                    return;
                TimeSpan ts;
                if (!TimeSpan.TryParse(sVal, out ts))
                    return;
                short s = 0;
                if (!Int16.TryParse(value.Replace(":", string.Empty), out s))
                    return;
                PeakPMHour = s;
            }
        }

        /// <summary>
        /// A database NULL loads as an empty string, and the (stationID) constructor also starts it
        /// empty.
        /// </summary>
        public string Source
        {
            get
            {
                return _TrafficCountData.Source;
            }

            set
            {
                if (_TrafficCountData.Source != value)
                {
                    _TrafficCountData.Source = value;
                    OnPropertyChanged();
                }
            }
        }

        /// <summary>
        /// Set by every Load overload. For the (stationID, countID) constructor, the value comes
        /// from whatever object the DAL returned.
        /// </summary>
        [Browsable(false)]
        public int StationID
        {
            get { return _StationID; }
            set
            {
                if (_StationID != value)
                {
                    _StationID = value;
                    OnPropertyChanged();
                }
            }
        }

        /// <summary>
        /// Hidden from the grid. The grid's "Start Time" field is MauiStartTime, which is a
        /// separate value.
        /// </summary>
        [Browsable(false)]
        public DateTime StartTime
        {
            get
            {
                return _TrafficCountData.StartTime;
            }
            set
            {
                if (_TrafficCountData.StartTime != value)
                {
                    _TrafficCountData.StartTime = value;
                    OnPropertyChanged();
                }
            }
        }

        /// <summary>
        /// Kept apart from StartTime. No Load overload sets or copies it, so it stays TimeSpan.Zero
        /// unless bound or assigned.
        /// </summary>
        [DisplayName("Start Time")]
        [Display(Order = 5)]
        [Description("The date and time that this count started.")]
        [View((ViewType.MauiCalendarTime), (PropertyGridAppendRule.LeftSide), 3.0)]
        public TimeSpan MauiStartTime
        {
            get
            {
                return _TrafficCountData.MauiStartTime;
            }
            set
            {
                if (_TrafficCountData.MauiStartTime != value)
                {
                    _TrafficCountData.MauiStartTime = value;
                    OnPropertyChanged();
                }
            }
        }

        /// <summary>
        /// One of the three fields Equals compares.
        /// </summary>
        [Display(Order = 2)]
        [DisplayName("Traffic Count")]
        [Description("The number of vehicles that were counted.")]
        [View((ViewType.Text), (PropertyGridAppendRule.LeftSide), 3.0)]
        public int TrafficCount
        {
            get
            {
                return _TrafficCountData.TrafficCount;
            }

            set
            {
                if (_TrafficCountData.TrafficCount != value)
                {
                    _TrafficCountData.TrafficCount = value;
                    OnPropertyChanged();
                }
            }
        }

        /// <summary>
        /// Text that fails Int32.TryParse leaves TrafficCount unchanged and raises nothing.
        /// </summary>
        [Browsable(false)]
        public string TrafficCountString
        {
            get { return TrafficCount.ToString(); }
            set
            {
                int i = 0;
                if (!Int32.TryParse(value, out i))
                    return;
                TrafficCount = i;
            }
        }


        /// <summary>
        /// This explicit implementation has its own auto-property storage. Through
        /// IStationSummaryCount it returns whatever was stored, not the detail count that the
        /// public HasDetails computes.
        /// </summary>
        [Browsable(false)]
        bool IStationSummaryCount.HasDetails { get; set; }

        /// <summary>
        /// The setter raises PropertyChanged for "IsDirty". OnPropertyChanged skips that name, so
        /// setting IsDirty does not recurse.
        /// </summary>
        [Browsable(false)]
        public virtual bool IsDirty
        {
            get
            {
                return this._IsUpdated;
            }
            protected set
            {
                if (_IsUpdated != value)
                {
                    _IsUpdated = value;
                    OnPropertyChanged("IsDirty");
                }
            }
        }

        /// <summary>
        /// Separate from PropertyChanged for "IsDirty". OnIsDirtyChanged raises it only when there
        /// are handlers.
        /// </summary>
        public event EventHandler IsDirtyChanged;
        protected virtual void OnIsDirtyChanged()
        {
            if (IsDirtyChanged != null)
                IsDirtyChanged(this, EventArgs.Empty);
        }

        /// <summary>
        /// Pads one to four digits into "hh:mm" and returns it, or returns "" when the length is
        /// outside 1 to 4 or TimeSpan.TryParse rejects the result. For example, "5" gives "00:05",
        /// "45" gives "00:45", "730" gives "07:30" and "1230" gives "12:30".
        /// </summary>
        string FixTimeValue(string value)
        {
            string sVal = value;
            switch (sVal.Length)
            {
                case 1:
                    {
                        sVal = "00:0" + sVal;
                        break;
                    }
                case 2:
                    {
                        sVal = "00:" + sVal;
                        break;
                    }
                case 3:
                    {
                        sVal = "0" + sVal.Insert(1, ":");
                        break;
                    }
                case 4:
                    {
                        sVal = sVal.Insert(2, ":");
                        break;
                    }
                default:
                    {
                        return "";
                    }
            }
            TimeSpan ts;
            if (!TimeSpan.TryParse(sVal, out ts))
                return "";
            return sVal;
        }

        /// <summary>
        /// Fetches a new list for the current StationID and ID through the setter. This moves the
        /// ListChanged handler and raises PropertyChanged when the instance differs.
        /// </summary>
        public void RefreshDetails()
        {
            CountDetails = DAL.OMDAL.StationDetailCountDAL.GetStationCountDetailList(StationID, ID);
        }

        /// <summary>
        /// Every setter here raises PropertyChanged, so a loaded count ends up dirty. The detail
        /// list is fetched with the parameters, not the properties just set.
        /// </summary>
        private void Load(int countID, int stationID, CountTypeLookupValue countType, System.Int16 numberOfLanes, DateTime countDate, int trafficCount, CountLaneLookupValue countLane, DateTime startTime, DateTime endTime, CountDurationLookupValue duration, CountIntervalLookupValue interval, CounterTypeLookupValue counterTypeID, CountLaneOfTravelLookupValue laneoftravel, string source,  Int16 peakAMHour, int peakAMCount, Int16 peakPMHour, int peakPMCount)
        {
            ID = countID;
            StationID = stationID;
            CountType = countType;
            CounterType = counterTypeID;
            Lanes = numberOfLanes;
            Date = countDate;
            TrafficCount = trafficCount;
            LaneCounted = countLane;
            StartTime = startTime;
            EndTime = endTime;
            Duration = duration;
            Interval = interval;
            LaneOfTravel = laneoftravel;
            Source = source;
            PeakAMCount = peakAMCount;
            PeakAMHour = peakAMHour;
            PeakPMCount = peakPMCount;
            PeakPMHour  = peakPMHour;

            CountDetails = DAL.OMDAL.StationDetailCountDAL.GetStationCountDetailList(stationID, countID);             
        }

        /// <summary>
        /// Copies the DAL's object through the public setters. The string properties are assigned
        /// after their numeric ones and re-parse the same value; for example, PeakAMHourString
        /// "0730" sets 730 again. MauiStartTime is not copied.
        /// </summary>
        private void Load(int countID, int stationID)
        {
             StationSummaryCount ssc =  DAL.OMDAL.StationSummaryCountDAL.GetSummaryCount(stationID, countID);
  
             // Takes the same BindingList instance that ssc holds, not a copy, so both objects
             // stay subscribed to it.
             this.CountDetails = ssc.CountDetails;
             this.CounterType = ssc.CounterType;
             this.CountType = ssc.CountType;
             this.Date = ssc.Date;
             this.Duration = ssc.Duration;
             this.EndTime = ssc.EndTime;
             this.ID = ssc.ID;
             this.Interval = ssc.Interval;
             this.LaneCounted = ssc.LaneCounted;
             this.LaneOfTravel = ssc.LaneOfTravel;
             this.Lanes = ssc.Lanes;
             this.LanesString = ssc.LanesString;
             this.PeakAMCount = ssc.PeakAMCount;
             this.PeakAMHour = ssc.PeakAMHour;
             this.PeakAMHourString = ssc.PeakAMHourString;
             this.PeakPMCount = ssc.PeakPMCount;
             this.PeakPMHour = ssc.PeakPMHour;
             this.PeakPMHourString = ssc.PeakPMHourString;
             this.Source = ssc.Source;
             this.StartTime = ssc.StartTime;
             this.StationID = ssc.StationID;
             this.TrafficCount = ssc.TrafficCount;
             this.TrafficCountString = ssc.TrafficCountString;
        }

        /// <summary>
        /// Sets defaults for a new count only. ID, StartTime, EndTime and the peak values are left
        /// at their struct defaults, and no details are loaded.
        /// </summary>
        private void Load(
                 int stationID,
                 CountTypeLookupValue ctl,
                 CounterTypeLookupValue countertl,
                 CountLaneOfTravelLookupValue cltl,
                 CountLaneLookupValue cll,
                 CountIntervalLookupValue cil,
                 CountDurationLookupValue cdl)
        {

            CounterType = countertl;
            CountType = ctl;
            LaneOfTravel = cltl;
            LaneCounted = cll;
            Interval = cil;
            Duration = cdl;
            Date = DateTime.Now.Date;
            StationID = stationID;
            TrafficCount = 0;
            Source = "";
            Lanes = 2;
        }

        /// <summary>
        /// Hands the whole object to the DAL and does not reset IsDirty.
        /// </summary>
        public void Save()
        {
            StationSummaryCountDAL.Save(this);
        }

        /// <summary>
        /// Uses the backing fields, so it deletes by the current ID and StationID.
        /// </summary>
        public void Delete()
        {
            Delete(_StationID, _ID);
        }

        public static void Delete(int stationID,int countID)
        {
            StationSummaryCountDAL.Delete(stationID, countID);
        }

        /// <summary>
        /// Picks the day offset from Duration.Description: "24 Hour" adds 1 day and "48 Hour" adds
        /// 2. For "3 Day" through "7 Day" the day count is read from the first character of
        /// Duration.ToString(). Any other description returns the start date unchanged.
        /// </summary>
        private DateTime CalcEndDate(DateTime _StartDate, CountDurationLookupValue Duration)
        {
            DateTime _endDate = _StartDate;
            switch (Duration.Description)
            {
                case "24 Hour":
                    _endDate = _StartDate.AddDays(1);
                    break;
                case "48 Hour":
                    _endDate = _StartDate.AddDays(2);
                    break;
                case "3 Day":
                case "4 Day":
                case "5 Day":
                case "6 Day":
                case "7 Day":
                    int _days = int.Parse(Duration.ToString().Substring(0, 1));
                    _endDate = _StartDate.AddDays(_days);
                    break;
            }
            return _endDate;
        }


        /// <summary>
        /// An object that is not a StationSummaryCount becomes null through "as" and compares
        /// false.
        /// </summary>
        public override bool Equals(object obj)
        {
            return Equals(obj as StationSummaryCount);
        }

        /// <summary>
        /// Equality looks only at ID, StationID and TrafficCount, so two counts that differ only in
        /// date or lookups are equal. The "other != null" test goes through the overloaded
        /// operator; it ends because operator == handles a null left side with ReferenceEquals
        /// before calling Equals.
        /// </summary>
        public bool Equals(StationSummaryCount other)
        {
            if (other != null)
            {
                return ID.Equals(other.ID) && StationID.Equals(other.StationID) && TrafficCount.Equals(other.TrafficCount);
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Both null compares true and only lhs null compares false. Otherwise it defers to Equals,
        /// which handles a null rhs.
        /// </summary>
        public static bool operator ==(StationSummaryCount lhs, StationSummaryCount rhs)
        {
            if (Object.ReferenceEquals(lhs, null))
            {
                return Object.ReferenceEquals(rhs, null);
            }
            return lhs.Equals(rhs);
        }

        public static bool operator !=(StationSummaryCount lhs, StationSummaryCount rhs)
        {
            return !(lhs == rhs);
        }

        /// <summary>
        /// Uses a subset of the fields Equals compares, so equal objects always share a hash; for
        /// example, ID 5 and StationID 3 give 5 ^ 3 = 6. Changing either value while the object
        /// sits in a hashed collection changes its hash.
        /// </summary>
        public override int GetHashCode()
        {
            return ID.GetHashCode() ^ StationID.GetHashCode();
        }

        /// <summary>
        /// For example, ID 5 on station 3 gives "Summary #5 on StationID 3".
        /// </summary>
        public override string ToString()
        {
            return string.Format("Summary #{0} on StationID {1}", _ID, _StationID);
        }

        #region INotifyPropertyChanged Members

        /// <summary>
        /// The attribute targets the event's backing field, so subscribers are not serialized with
        /// the object.
        /// </summary>
        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// CallerMemberName fills in the calling setter's name. Any name but "IsDirty" first sets
        /// IsDirty, so when the object turns dirty, handlers get the IsDirty notification before
        /// the one for the property that changed.
        /// </summary>
        protected virtual void OnPropertyChanged([CallerMemberName]string propertyName = null)
        {
            if (propertyName != "IsDirty")
            {
                IsDirty = true;
            }

            if(PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        #endregion

        #region IEditableObject Members

        /// <summary>
        /// Reads the field rather than the property, so a missing list is not created here and the
        /// snapshot simply gets an empty list.
        /// </summary>
        public void BeginEdit()
        {
            if (!this._InEdit)
            {
                // A struct copy: scalar and lookup fields are copied, but CountDetails still
                // points to the live list until the next line.
                this._UndoData = _TrafficCountData;

                // Replaces the list on the copy only. Filling it with clones keeps later edits to
                // live details out of the snapshot.
                this._UndoData.CountDetails = new BindingList<StationDetailCount>();

                if (this._TrafficCountData.CountDetails != null)
                {
                    foreach (StationDetailCount detail in this._TrafficCountData.CountDetails)
                    {
                        this._UndoData.CountDetails.Add(detail.Clone());
                    }
                }

                this._InEdit = true;
            }
        }

        /// <summary>
        /// The whole struct is restored by field assignment, so no per-property PropertyChanged is
        /// raised and IsDirty is left as it was.
        /// </summary>
        public void CancelEdit()
        {
            if (this._InEdit)
            {
                if (this._TrafficCountData.CountDetails == null)
                {
                    this._TrafficCountData.CountDetails = new BindingList<StationDetailCount>();
                }

                // The live list instance is kept and put back after the restore, so bound views
                // and the ListChanged subscription stay on the same object.
                var currentDetails = this._TrafficCountData.CountDetails;
                this._TrafficCountData = this._UndoData;
                this._TrafficCountData.CountDetails = currentDetails;
                
                try
                {
                    // Notifications are switched off during the refill, and the finally block
                    // turns them back on even if a Clone throws.
                    this._TrafficCountData.CountDetails.RaiseListChangedEvents = false;

                   var details = this._UndoData.CountDetails;

                    this._TrafficCountData.CountDetails.Clear();

                    foreach (StationDetailCount detail in details)
                    {
                        // Cloning again keeps the snapshot's items out of the live list.
                        this.CountDetails.Add(detail.Clone());
                    }
                }
                finally
                {
                    this._TrafficCountData.CountDetails.RaiseListChangedEvents = true;
                }
                // Sends one Reset, which the ListChanged handler turns into a single HasDetails
                // notification.
                this._TrafficCountData.CountDetails.ResetBindings();


                this._InEdit = false;
            }
        }

        /// <summary>
        /// Save runs first. If it throws, _InEdit and the snapshot stay in place, so CancelEdit can
        /// still revert.
        /// </summary>
        public void EndEdit()
        {
            if (this._InEdit)
            {
                this.Save();
                if (this._TrafficCountData.CountDetails != null)
                {
                    this._TrafficCountData.CountDetails.RaiseListChangedEvents = true;
                    this._TrafficCountData.CountDetails.ResetBindings();
                }
                // A fresh empty struct drops the snapshot and its cloned details.
                this._UndoData = new TrafficCountData();
                this._InEdit = false;
            }
        }

        /// <summary>
        /// Uses assetID as the new count's station ID.
        /// </summary>
        public StationSummaryCount DefaultModel(int assetID)
        {
            return new StationSummaryCount(assetID);
        }

        /// <summary>
        /// Newest date first. OrderByDescending is stable, so counts with the same date keep their
        /// input order.
        /// </summary>
        public IEnumerable<StationSummaryCount> DefaultOrder(IEnumerable<StationSummaryCount> enumerable)
        {
            return enumerable.OrderByDescending(c => c.Date);
        }

        /// <summary>
        /// Hands the object to the DAL's Create.
        /// </summary>
        public void Create()
        {
            StationSummaryCountDAL.Create(this);
        }

        #endregion
        #region IAssociatedModel<StationSummaryCount> Members

        /// <summary>
        /// Gives the same result as the public DefaultModel, returned as object.
        /// </summary>
        object IAssociatedModel.DefaultModel(int assetID)
        {
            return new StationSummaryCount(assetID);
        }

        #endregion
        #region IValidatableObject Members

        /// <summary>
        /// Reports every count as valid with an empty reason.
        /// </summary>
        public bool IsValid(out string reason)
        {
            reason = "";
            return true;
        }

        #endregion
        /// <summary>
        /// Holds everything BeginEdit snapshots. ID and StationID are not part of it.
        /// </summary>
        private struct TrafficCountData
        {
            public CountTypeLookupValue CountType;
            public CounterTypeLookupValue CounterType;
            public Int16 NumberOfLanes;
            public DateTime Date;
            public int TrafficCount;
            public CountLaneLookupValue CountLane;
            public DateTime StartTime;
            public TimeSpan MauiStartTime;
            public DateTime EndTime;
            public CountDurationLookupValue Duration;
            public CountIntervalLookupValue Interval;
            public CountLaneOfTravelLookupValue LaneOfTravel;
            public string Source;
            public BindingList<StationDetailCount> CountDetails;
            public Int16 PeakAMHour;
            public int PeakAMCount;
            public Int16 PeakPMHour;
            public int PeakPMCount;
        }

    }
}
