/*
 * Holds one traffic count summary row for a station and loads it from, and saves it to, the
 * TCOUNT_StationCount table. Each column is exposed as a property that raises PropertyChanged only
 * when the value actually changes. All editable values live in one private struct, so BeginEdit
 * can snapshot them with a plain struct copy plus a clone of each detail item; CancelEdit restores
 * that snapshot and EndEdit writes through Save. Every load path ends in the full Load overload,
 * which assigns each property and then fetches the detail rows for the same station and count ID.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing.Design;
using DALRINOR.Common.DB.PCL;
using DALRINOR.Entity.Storage.TSQL;
using VELVATEC.Roadsoft.Core;
using VisualHint.SmartPropertyGrid;
using DALRINOR.Common.Extensions.PCL;
using DALRINOR.Common.WinForms.BindingLists;

namespace VELVATEC.Roadsoft.TrafficCount
{
	/// <summary>
	/// Provides a type safe container for contiguous traffic count data for a station.
	/// </summary>
	public class StationSummaryCount : INotifyPropertyChanged,IEditableObject
	{
		#region Enums and Structs
		/// <summary>
		/// Because this is a value type, assigning it copies every field at once, which the undo
		/// logic depends on; CountDetails is a reference, though, so a copy shares the same list
		/// until it is replaced.
		/// </summary>
		struct TrafficCountData
		{
			public CountTypeLookupValue CountType;
			public CounterTypeLookupValue CounterType;
		    public short NumberOfLanes;
		    public DateTime Date;
		    public int TrafficCount;
		    public CountLaneLookupValue CountLane;
		    public DateTime StartTime;
		    public DateTime EndTime;
		    public CountDurationLookupValue Duration;
		    public CountIntervalLookupValue Interval;
		    public CountLaneOfTravelLookupValue LaneOfTravel;
		    public string Source;
		    public SortableBindingList<StationDetailCount> CountDetails;
			public short PeakAMHour;
			public int PeakAMCount;
			public short PeakPMHour;
			public int PeakPMCount;
		}

		#endregion
		#region Class Variables
		int _ID;
		int _StationID;
		/// <summary>
		/// True between BeginEdit and EndEdit or CancelEdit; it stops a second BeginEdit from
		/// overwriting the first snapshot.
		/// </summary>
		bool _InEdit;
		private TrafficCountData _TrafficCountData;
		/// <summary>
		/// Snapshot taken by BeginEdit, with its own list of cloned detail items; EndEdit resets it
		/// to a default struct.
		/// </summary>
		private TrafficCountData _UndoData;

		#endregion
		#region Static Methods
		/// <summary>
		/// Gets a list of <see cref="TrafficCountData"/> objects for a specified stationID.
		/// </summary>
		/// <param name="stationID">The stationID of the station of whose <see cref="TrafficCountData"/> should be gotten.</param>
		/// <returns></returns>
		public static IList<StationSummaryCount> GetTrafficCountListByStation(int stationID)
		{
			// Stays empty, not null, when the station has no rows.
			IList<StationSummaryCount> returnValue = new List<StationSummaryCount>();

			// The global connection info must be a SqlServerConnectionInfo, or this cast throws
			// InvalidCastException.
			using (IDbConnection conn = ((SqlServerConnectionInfo)CoreUtils.GlobalUserInfo.ConnectionInfo).CreateConnection(true))
			{
				conn.Open();

				using (IDbCommand cmd = conn.CreateCommand())
				{
					// ISNULL turns a null Source into an empty string so the (string) cast below
					// cannot fail on DBNull; every other column is cast directly, so a null in any
					// of them throws InvalidCastException.
					const string SQL = @"SELECT [StationID]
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

					cmd.CommandType = CommandType.Text;
					cmd.CommandText = SQL;

					cmd.AddParameterWithValue("@StationID", stationID);

					using (IDataReader reader = cmd.ExecuteReader())
					{
						while (reader.Read())
						{
							StationSummaryCount traffic = new StationSummaryCount();
							// Each row goes through the full Load overload, which also queries
							// that count's detail rows, so a station with N counts costs N extra
							// queries.
							traffic.Load((int)reader["ID"], stationID,
											 Lookups.CountTypeLookup.GetByID((int)reader["CountType"]),
											 (short)reader["NumberOfLanes"],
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
											 (int)reader["PeakPMCount"]);
							returnValue.Add(traffic);
						}
						reader.Close();
					}
				}
				conn.Close();
			}
			return returnValue;
		}
		#endregion
		#region Constructors
		/// <summary>
		/// Leaves every field at its default; the list loader fills the object afterwards through
		/// Load.
		/// </summary>
		public StationSummaryCount()
		{ }
		/// <summary>
		/// The arguments arrive as station then count, but Load takes count first; if no row
		/// matches, the object keeps its defaults, including ID 0.
		/// </summary>
		public StationSummaryCount(int stationID, int countID)
		{
			this.Load(countID, stationID);
		}
		#endregion
	
		#region Event Handlers
		/// <summary>
		/// Only resets, additions and deletions can change whether the list is empty, so only those
		/// re-announce HasDetails; item edits and moves are ignored.
		/// </summary>
		private void CountDetails_ListChanged(object sender, ListChangedEventArgs e)
		{
			switch(e.ListChangedType)
			{
				case ListChangedType.Reset:
				case ListChangedType.ItemAdded:
				case ListChangedType.ItemDeleted:
					OnPropertyChanged("HasDetails");
					break;
			}
		}
		#endregion
	
		#region Properties

		public SortableBindingList<StationDetailCount> CountDetails
		{
			get
			{ 
				// The empty list is created through the setter so the ListChanged handler gets
				// attached; the getter therefore never returns null, and HasDetails relies on
				// that.
				if (this._TrafficCountData.CountDetails == null)
				{
					CountDetails = new SortableBindingList<StationDetailCount>();
				}
				return _TrafficCountData.CountDetails; 
			}
			private set
			{
				// The comparison is by reference; the handler is detached from the old list first
				// so that list can no longer raise HasDetails for this object.
				if(_TrafficCountData.CountDetails != value)
				{
					if(_TrafficCountData.CountDetails != null)
					{
						_TrafficCountData.CountDetails.ListChanged -= new ListChangedEventHandler(CountDetails_ListChanged);
					}
					_TrafficCountData.CountDetails = value;
					if(_TrafficCountData.CountDetails != null)
					{
						_TrafficCountData.CountDetails.ListChanged += new ListChangedEventHandler(CountDetails_ListChanged);
					}
					OnPropertyChanged("CountDetails");
				}
				
			}
		}

		[Category("Count")]
		[PropertyId(9 * 10)]
		[DisplayName("Count Type")]
		[Description("The type of count that was made and entered into Road Soft.")]
		[Editor(typeof(CountTypeLookupListBoxEditor), typeof(UITypeEditor))]
		public CountTypeLookupValue CountType
		{
			get { return _TrafficCountData.CountType; }
			set
			{
				if (_TrafficCountData.CountType != value)
				{
					_TrafficCountData.CountType = value;
					OnPropertyChanged("CountType");
				}
			}
		}

        [Editor(typeof(CounterTypeLookupListBoxEditor), typeof(UITypeEditor))]
        public CounterTypeLookupValue CounterType
        {
            get { return _TrafficCountData.CounterType; }
            set
            {
                if (_TrafficCountData.CounterType != value)
                {
                    _TrafficCountData.CounterType = value;
                    OnPropertyChanged("CounterType");
                }
            }
        }

		[Category("Count")]
		[PropertyId(6 * 10)]
		[DisplayName("Count Date")]
		[Description("The date that this count took place.")]
		public DateTime Date
		{
			get { return _TrafficCountData.Date; }
			set
			{
				if (_TrafficCountData.Date != value)
				{
					_TrafficCountData.Date = value;
					OnPropertyChanged("Date");
				}
			}
		}

        [Editor(typeof(CountDurationLookupListBoxEditor), typeof(UITypeEditor))]
        public CountDurationLookupValue Duration
        {
            get { return _TrafficCountData.Duration; }
            set
            {
                if (_TrafficCountData.Duration != value)
                {
                    _TrafficCountData.Duration = value;
                    OnPropertyChanged("Duration");
                }
            }
        }

        public DateTime EndTime
        {
            get { return _TrafficCountData.EndTime; }
            set
            {
                if (_TrafficCountData.EndTime != value)
                {
                    _TrafficCountData.EndTime = value;
                    OnPropertyChanged("EndTime");
                }
            }
        }

		/// <summary>
		/// Gets a value indicating whether this object has Count Details.
		/// </summary>
		/// <value><c>true</c> if this object has details; otherwise, <c>false</c>.</value>
		public bool HasDetails
		{
			// This reads through the CountDetails getter, so on a fresh object it creates an empty
			// list and returns false.
			get{ return CountDetails.Count > 0; }
		}

		public int ID
		{
			get { return _ID; }
			// Only Load assigns this, from the caller's count ID.
			private set
			{
				if (_ID != value)
				{
					_ID = value;
					OnPropertyChanged("ID");
				}
			}
		}

        [Editor(typeof(CountIntervalLookupListBoxEditor), typeof(UITypeEditor))]
        public CountIntervalLookupValue Interval
        {
            get { return _TrafficCountData.Interval; }
            set
            {
                if (_TrafficCountData.Interval != value)
                {
                    _TrafficCountData.Interval = value;
                    OnPropertyChanged("Interval");
                }
            }
        }

		[Category("Count")]
		[PropertyId(4 * 10)]
		[DisplayName("Count Lane")]
		[Description("The lane that this count is for")]
		[Editor(typeof(CountLaneLookupListBoxEditor), typeof(UITypeEditor))]
		public CountLaneLookupValue LaneCounted
		{
			get { return _TrafficCountData.CountLane; }
			set
			{
				if (_TrafficCountData.CountLane != value)
				{
					_TrafficCountData.CountLane = value;
					OnPropertyChanged("LaneCounted");
				}
			}
		}

		[Category("Count")]
		[PropertyId(7 * 10)]
		[DisplayName("Number of Lanes")]
		[Description("The number of lanes that this count represents.")]
		public short Lanes
		{
			get { return _TrafficCountData.NumberOfLanes; }
			set
			{
				if (_TrafficCountData.NumberOfLanes != value)
				{
					_TrafficCountData.NumberOfLanes = value;
					OnPropertyChanged("Lanes");
				}
			}
		}

		/// <summary>
		/// Text wrapper for Lanes: input that does not parse as a short, such as "abc" or "40000",
		/// is ignored and Lanes stays unchanged.
		/// </summary>
		public string LanesString
		{
			get { return this.Lanes.ToString(); }
			set
			{
				short r = 0;
				if (short.TryParse(value, out r))
				{
					this.Lanes = r;
				}
			}
		}

        [Editor(typeof(CountLaneOfTravelLookupListBoxEditor), typeof(UITypeEditor))]
        public CountLaneOfTravelLookupValue LaneOfTravel
        {
            get { return _TrafficCountData.LaneOfTravel; }
            set
            {
                if (_TrafficCountData.LaneOfTravel != value)
                {
                    _TrafficCountData.LaneOfTravel = value;
                    OnPropertyChanged("LaneOfTravel");
                }
            }
        }

		public int PeakAMCount
		{
			get { return _TrafficCountData.PeakAMCount;	}
			set { 
				if (_TrafficCountData.PeakAMCount != value)
				{
					_TrafficCountData.PeakAMCount = value;
					OnPropertyChanged("PeakAMCount");
				}
			}
		}

		public short PeakAMHour
		{
			get { return _TrafficCountData.PeakAMHour; }
			set
			{
				if (_TrafficCountData.PeakAMHour != value)
				{
					_TrafficCountData.PeakAMHour = value;
					OnPropertyChanged("PeakAMHour");
				}
			}
		}

		public string PeakAMHourString
		{
			get
			{
				// Zero-padded to four digits, so 730 shows as "0730".
				return PeakAMHour.ToString("0000");
			}
			set
			{
				// Colons are stripped first, so "7:30" becomes "730", which FixTimeValue accepts
				// as "07:30"; strings that are empty, longer than four characters, or not a valid
				// time such as "1890" leave the value unchanged.
				if (FixTimeValue(value.Replace(":", string.Empty)) == string.Empty)
					return;

				short r = 0;

				// The value stored is the digits, not minutes, so "7:30" is stored as 730.
				if (short.TryParse(value.Replace(":", string.Empty), out r)){
					this.PeakAMHour = r;
				}
			}
		}

		public int PeakPMCount
		{
			get { return _TrafficCountData.PeakPMCount; }
			set
			{
				if (_TrafficCountData.PeakPMCount != value)
				{
					_TrafficCountData.PeakPMCount = value;
					OnPropertyChanged("PeakPMCount");
				}
			}
		}

		public short PeakPMHour
		{
			get { return _TrafficCountData.PeakPMHour; }
			set
			{
				if (_TrafficCountData.PeakPMHour != value)
				{
					_TrafficCountData.PeakPMHour = value;
					OnPropertyChanged("PeakPMHour");
				}
			}
		}

		public string PeakPMHourString
		{
			get
			{
				return PeakPMHour.ToString("0000");
			}
			set
			{
				// Same check as the AM setter: "18:37" becomes "1837", FixTimeValue turns that
				// into "18:37", and the hour is then stored as the number 1837.
				string fixedTime = FixTimeValue(value.Replace(":", string.Empty));

				if (fixedTime == string.Empty)
					return;

				TimeSpan ts;

				if (!TimeSpan.TryParse(fixedTime, out ts))
					return;

				short r = 0;
				if (short.TryParse(value.Replace(":", string.Empty), out r)){
					this.PeakPMHour = r;
				}
			}
		}

		public string Source
		{
			get { return _TrafficCountData.Source; }
			set
			{
				if (_TrafficCountData.Source != value)
				{
					_TrafficCountData.Source = value;
					OnPropertyChanged("Source");
				}
			}
		}

		public int StationID
		{
			get { return _StationID; }
			private set
			{
				if (_StationID != value)
				{
					_StationID = value;
					OnPropertyChanged("StationID");
				}
			}
		}

		public DateTime StartTime
		{
			get { return _TrafficCountData.StartTime; }
			set
			{
				if (_TrafficCountData.StartTime != value)
				{
					_TrafficCountData.StartTime = value;
					OnPropertyChanged("StartTime");
				}
			}
		}

		[Category("Count")]
		[PropertyId(5 * 10)]
		[DisplayName("Traffic Count")]
		[Description("The number of vehicles that were counted.")]
		public int TrafficCount
		{
			get { return _TrafficCountData.TrafficCount; }
			set
			{
				if (_TrafficCountData.TrafficCount != value)
				{
					_TrafficCountData.TrafficCount = value;
					OnPropertyChanged("TrafficCount");
				}
			}
		}
		/// <summary>
		/// Text wrapper for TrafficCount; anything that does not parse as an Int32 is ignored.
		/// </summary>
		public string TrafficCountString
		{
			get { return this.TrafficCount.ToString(); }
			set
			{
				Int32 r = 0;
				if (Int32.TryParse(value, out r))
				{
					this.TrafficCount = r;
				}
			}
		}
		#endregion

        /// <summary>
        /// Pads by length to "hh:mm": "5" gives "00:05", "45" gives "00:45" and "930" gives
        /// "09:30". Any other length, or a result TimeSpan cannot parse (for example "ab" becoming
        /// "00:ab"), returns an empty string, which both callers treat as a rejection. It returns
        /// the formatted text, not digits.
        /// </summary>
        private string FixTimeValue(string value)
        {
            string ret = value;

            switch (ret.Length)
            {
                // 1837 = 18:37
                case 1:
                    ret = "00:0" + ret; break;
                case 2:
                    ret = "00:" + ret; break;
                case 3:
                    ret = "0" + ret.Insert(1, ":"); break;
                case 4:
                    ret = ret.Insert(2, ":"); break;
                default:
                    return "";
            }

            TimeSpan ts;
            if (!TimeSpan.TryParse(ret, out ts))
            {
                return "";
            }
            
            return ret;
        }

		#region Data Methods
		/// <summary>
		/// Refreshes the list of <see cref="StationDetailCount"/> items for this summary.
		/// </summary>
		public void RefreshDetails()
		{
			// Goes through the private setter, so the HasDetails handler moves to the new list and
			// CountDetails is announced.
			this.CountDetails = StationDetailCount.GetStationCountDetailList(this.StationID, this.ID);
		}

		/// <summary>
		/// Every value is assigned through its property, so each value that differs from the
		/// current one raises PropertyChanged. Last, CountDetails is replaced with a fresh query
		/// for this station and count.
		/// </summary>
		private void Load(int countID, int stationID, CountTypeLookupValue countType, short numberOfLanes, DateTime countDate, int trafficCount, CountLaneLookupValue countLane, DateTime startTime, DateTime endTime, CountDurationLookupValue duration, CountIntervalLookupValue interval, CounterTypeLookupValue counterTypeID, CountLaneOfTravelLookupValue laneoftravel, string source,
		    short peakAMHour,
		    int peakAMCount,
		    short peakPMHour,
		    int peakPMCount)
		{
			this.ID = countID;
			this.StationID = stationID;
			this.CountType = countType;
            this.CounterType = counterTypeID;
			this.Lanes = numberOfLanes;
			this.Date = countDate;
			this.TrafficCount = trafficCount;
			this.LaneCounted = countLane;
			this.StartTime = startTime;
			this.EndTime = endTime;
			this.Duration = duration;
			this.Interval = interval;
			this.LaneOfTravel = laneoftravel;
			this.Source = source;
			this.PeakAMCount = peakAMCount;
			this.PeakAMHour = peakAMHour;
			this.PeakPMCount = peakPMCount;
			this.PeakPMHour = peakPMHour;

			this.CountDetails = (StationDetailCount.GetStationCountDetailList(stationID, countID));
		}

		/// <summary>
		/// Reads at most one row; if no row matches both keys, nothing is assigned.
		/// </summary>
		private void Load(int countID, int stationID)
		{
			using (IDbConnection conn = ((SqlServerConnectionInfo)CoreUtils.GlobalUserInfo.ConnectionInfo).CreateConnection(true))
			{
				conn.Open();

				using (IDbCommand cmd = conn.CreateCommand())
				{
					const string SQL = @"SELECT [StationID]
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
                              WHERE StationID = @StationID and ID = @ID";

					cmd.CommandText = SQL;
					cmd.CommandType = CommandType.Text;
					cmd.AddParameterWithValue("@ID", countID);
					cmd.AddParameterWithValue("@StationID", stationID);


					// Lookup IDs here go through ToString and int.Parse rather than a direct cast,
					// so any column type whose text is an integer is accepted.
					using (IDataReader reader = cmd.ExecuteReader(CommandBehavior.SingleRow))
					{
						if (reader.Read())
						{
							// Passes the caller's keys rather than the row's own values; they
							// match because the WHERE clause filters on both.
							Load(countID, stationID, 
							    Lookups.CountTypeLookup.GetByID(int.Parse(reader["CountType"].ToString())), 
							    (short)reader["NumberofLanes"], 
							    (DateTime)reader["CountDate"], 
							    (int)reader["TrafficCount"], 
							    Lookups.CountLaneLookup.GetByID(int.Parse(reader["CountLane"].ToString())),
							    (DateTime)reader["StartTime"], 
							    (DateTime)reader["EndTime"], 
							    Lookups.CountDurationLookup.GetByID(int.Parse(reader["Duration"].ToString())), 
							    Lookups.CountIntervalLookup.GetByID(int.Parse(reader["Interval"].ToString())), 
							    Lookups.CounterTypeLookup.GetByID(int.Parse(reader["CounterType"].ToString())),
							    Lookups.CountLaneOfTravelLookup.GetByID(int.Parse(reader["LaneOfTravel"].ToString())),
							    (string)reader["Source"],
							    (short)reader["PeakAMHour"],
							    (int)reader["PeakAMCount"],
							    (short)reader["PeakPMHour"],
							    (int)reader["PeakPMCount"]);
						}
						reader.Close();
					}
				}
				conn.Close();
			}
		}

		/// <summary>
		/// Saves this instance of <see cref="StationSummaryCount"/>
		/// </summary>
		public void Save()
		{
			// Only updates an existing row matched on StationID and ID. If nothing matches, for
			// example an object with ID 0, no row changes, and the affected-row count is not
			// checked.
			using (IDbConnection conn = ((SqlServerConnectionInfo)CoreUtils.GlobalUserInfo.ConnectionInfo).CreateConnection(true))
			{
				conn.Open();

				using (IDbCommand cmd = conn.CreateCommand())
				{
					const string SQL = @"UPDATE [dbo].[TCOUNT_StationCount]
	                           SET [CountType] = @CountType
		                          ,[CounterType] = @CounterType
		                          ,[CountDate] = @CountDate
		                          ,[NumberOfLanes] = @NoOfLanes
		                          ,[CountLane] = @CountLane
		                          ,[TrafficCount] = @TrafficCount
		                          ,[StartTime] = @StartTime
		                          ,[EndTime] = @EndTime
		                          ,[Duration] = @Duration
		                          ,[Interval] = @Interval
		                          ,[LaneOfTravel] = @LaneOfTravel
		                          ,[Source] = @Source
                                ,[PeakAMHour] = @PeakAMHour
                                ,[PeakAMCount] = @PeakAMCount
                                ,[PeakPMHour] = @PeakPMHour
                                ,[PeakPMCount] = @PeakPMCount
	                        WHERE [StationID] = @StationID
	                          AND [ID] = @ID ";

					cmd.CommandType = CommandType.Text;
					cmd.CommandText = SQL;

					cmd.AddParameterWithValue("@StationID", this._StationID);
					cmd.AddParameterWithValue("@ID", this._ID);
					// Each lookup-valued field must be non-null here, since its ID is read
					// directly.
					cmd.AddParameterWithValue("@CountType", _TrafficCountData.CountType.ID);
                    cmd.AddParameterWithValue("@CounterType", _TrafficCountData.CounterType.ID);
					cmd.AddParameterWithValue("@CountDate", _TrafficCountData.Date);
					cmd.AddParameterWithValue("@NoOfLanes", _TrafficCountData.NumberOfLanes);
					cmd.AddParameterWithValue("@TrafficCount", _TrafficCountData.TrafficCount);
					cmd.AddParameterWithValue("@CountLane", _TrafficCountData.CountLane.ID);
					cmd.AddParameterWithValue("@StartTime", _TrafficCountData.StartTime);

					// The stored EndTime property is not written. Instead the end is recomputed
					// from StartTime and Duration, so a "48 Hour" duration saves StartTime plus
					// two days, and the in-memory EndTime is left as it was.
					DateTime newEndTime = CalcEndDate(_TrafficCountData.StartTime, _TrafficCountData.Duration);

					cmd.AddParameterWithValue("@EndTime", newEndTime);
					cmd.AddParameterWithValue("@Duration", _TrafficCountData.Duration.ID);
                    cmd.AddParameterWithValue("@Interval", _TrafficCountData.Interval.ID);
					cmd.AddParameterWithValue("@LaneOfTravel",_TrafficCountData.LaneOfTravel.ID);
					cmd.AddParameterWithValue("@Source",_TrafficCountData.Source);
					cmd.AddParameterWithValue("@PeakAMHour",_TrafficCountData.PeakAMHour);
					cmd.AddParameterWithValue("@PeakAMCount",_TrafficCountData.PeakAMCount);
					cmd.AddParameterWithValue("@PeakPMHour",_TrafficCountData.PeakPMHour);
					cmd.AddParameterWithValue("@PeakPMCount",_TrafficCountData.PeakPMCount);

					cmd.ExecuteNonQuery();
				}
			}
		}

		/// <summary>
		/// Deletes this instance of <see cref="StationSummaryCount"/> from the underlying database.
		/// </summary>
		public void Delete()
		{
			// Forwards this object's keys to the static overload.
			Delete(this._StationID, this._ID);
		}

		public static void Delete(int stationID, int countID)
		{
			using (IDbConnection conn = ((SqlServerConnectionInfo)CoreUtils.GlobalUserInfo.ConnectionInfo).CreateConnection(true))
			{
				conn.Open();

				using (IDbCommand cmd = conn.CreateCommand())
				{
					// Runs the TCOUNT_CountDelete stored procedure with the station and count IDs;
					// which rows it removes is decided by that procedure.
					cmd.CommandType = CommandType.StoredProcedure;
					cmd.CommandText = "TCOUNT_CountDelete";
					cmd.AddParameterWithValue("@StationID", stationID);
					cmd.AddParameterWithValue("@CountID", countID);
					cmd.ExecuteNonQuery();
				}
			}
		}
		#endregion
		
		#region Private Methods
        /// <summary>
        /// Chooses the end by matching the Duration's Description text. Any description not listed
        /// returns the start unchanged, which is a zero-length count.
        /// </summary>
        private DateTime CalcEndDate(DateTime _StartDate, CountDurationLookupValue Duration)
        {
            DateTime ret = _StartDate;
			switch (Duration.Description)
			{
				case "24 Hour":
					ret = _StartDate.AddDays(1);
					break;
				case "48 Hour":
					ret = _StartDate.AddDays(2);
					break;
				case "3 Day":
				case "4 Day":
				case "5 Day":
				case "6 Day":
				case "7 Day":
					// doesn't handle something over 9
					int numDays = int.Parse(Duration.ToString().Substring(0, 1));
					ret = _StartDate.AddDays(numDays);
					break;
			}
            return ret;
        }
		#endregion

		#region Equality Members
		/// <summary>
		/// Two summaries are equal when ID, StationID and TrafficCount match; every other field is
		/// ignored.
		/// </summary>
		public override bool Equals(object obj)
		{
			return Equals(obj as StationSummaryCount);
		}
		public bool Equals(StationSummaryCount other)
		{
			// other != null goes through the overloaded operator, which in turn ends in
			// object.Equals when one side is null.
			return other != null && (this._ID.Equals(other._ID) && this._StationID.Equals(other._StationID) && this.TrafficCount.Equals(other.TrafficCount));
		}
		public static bool operator ==(StationSummaryCount lhs, StationSummaryCount rhs)
		{
			// A type test is used instead of != null so the check does not recurse into this
			// operator. With a null left side, object.Equals is true only if the right side is
			// null too.
			if (lhs is StationSummaryCount)
				return lhs.Equals(rhs);
			return Equals(lhs, rhs);
		}
		public static bool operator !=(StationSummaryCount lhs, StationSummaryCount rhs)
		{
			return !(lhs == rhs);
		}
		public override int GetHashCode()
		{
			// Returns the object-identity hash, not one built from the fields Equals compares.
			return base.GetHashCode();
		}
		#endregion
		
		#region ToString() Override
		public override string ToString()
		{
			return String.Format("Summary #{0} on StationID {1}", _ID, _StationID);
		}
		#endregion

		#region INotifyPropertyChanged members
		/// <summary>
		/// Keeps the event's backing field, and with it the subscribers, out of serialization.
		/// </summary>
		[field: NonSerialized]
		public event PropertyChangedEventHandler PropertyChanged;
		protected virtual void OnPropertyChanged(string propertyName)
		{
			// Copying to a local first means a subscriber removed between the null check and the
			// call cannot cause a null invocation.
			PropertyChangedEventHandler temp = PropertyChanged;
			if (temp != null)
			{
				temp(this, new PropertyChangedEventArgs(propertyName));
			}
		}
		#endregion
		#region IEditableObject
		/// <summary>
		/// Copies the struct and then gives the snapshot its own list of cloned items, so later
		/// edits to detail items do not reach the snapshot. Calls made while an edit is already
		/// open are ignored.
		/// </summary>
		public void BeginEdit()
		{
			if (!_InEdit)
			{
				_UndoData = _TrafficCountData;
				_UndoData.CountDetails = new SortableBindingList<StationDetailCount>();
				foreach (StationDetailCount data in CountDetails)
				{
					_UndoData.CountDetails.Add(data.Clone());
				}
				_InEdit = true;
			}
		}
		public void CancelEdit()
		{
			if (_InEdit)
			{
				// The live list instance is kept so its ListChanged handler and any bound views
				// stay attached; only its contents are restored. Assigning the struct directly
				// skips the setters, so no PropertyChanged is raised for the restored scalar
				// values.
				var oldDetails = _TrafficCountData.CountDetails;
				_TrafficCountData = _UndoData;
				_TrafficCountData.CountDetails = oldDetails;
				try
				{
					// List events are switched off during Clear and the Adds so that bound views
					// see one reset instead of one event per item; finally turns them back on even
					// if a Clone throws.
					_TrafficCountData.CountDetails.RaiseListChangedEvents = false;
					var data = _UndoData.CountDetails;
					_TrafficCountData.CountDetails.Clear();
					foreach (var count in data)
					{
						// Fresh clones are added rather than the snapshot items themselves, so a
						// later edit cannot alter the stored snapshot.
						CountDetails.Add(count.Clone());
					}
				}
				finally
				{
					_TrafficCountData.CountDetails.RaiseListChangedEvents = true;
				}
				
				// The single Reset is what CountDetails_ListChanged turns into a HasDetails
				// notification.
				_TrafficCountData.CountDetails.ResetBindings();
				_InEdit = false;
			}
		}
		public void EndEdit()
		{
			if (_InEdit)
			{
				// Save writes only the summary row, not the detail items. If it throws, the edit
				// stays open and the snapshot stays intact.
				Save();
				_TrafficCountData.CountDetails.RaiseListChangedEvents = true;
				_TrafficCountData.CountDetails.ResetBindings();
				_UndoData = new TrafficCountData();
				_InEdit = false;
			}
		}

		#endregion

	}
}
