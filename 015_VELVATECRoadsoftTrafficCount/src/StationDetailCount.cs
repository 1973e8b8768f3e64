/*
 * Represents one traffic count record for a station, summary count, date and hour, and reads and
 * writes it through stored procedures. Each database call opens its own connection from
 * CoreUtils.GlobalUserInfo.ConnectionInfo. The static CreateNewDetail overloads insert a row and
 * then build an instance that re-reads that row. GetStationCountDetailList builds instances
 * straight from a reader without further queries. The date, hour and count live in one struct that
 * the property setters change, raising PropertyChanged only when a value differs. BeginEdit
 * snapshots that struct, CancelEdit restores it, and EndEdit writes it back with Save.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Data.Common;
using System.Drawing.Design;

using DALRINOR.Common.Extensions.PCL;
using DALRINOR.Common.WinForms.BindingLists;
using DALRINOR.Entity.Storage.TSQL;

using VELVATEC.Roadsoft.Core;

namespace VELVATEC.Roadsoft.TrafficCount
{
	public class StationDetailCount : INotifyPropertyChanged, IEditableObject
	{
		#region Nested Types
		/// <summary>
		/// Holds the editable values in a value type, so one assignment in BeginEdit makes an
		/// independent snapshot for CancelEdit.
		/// </summary>
		private struct StationCountDetails
		{
			public CountHourLookupValue CountHour;
			public int TrafficCount;
			public System.DateTime CountDate;
		}
		#endregion

		#region Instance Variables
			/// <summary>
			/// The ID and the owning station and summary IDs are not part of the snapshot, so
			/// CancelEdit never changes them.
			/// </summary>
			int _ID;
			int _SummaryCountID;
			int _StationID;
			/// <summary>
			/// Stops a second BeginEdit from overwriting the snapshot taken by the first.
			/// </summary>
			bool _InEdit = false;
			StationCountDetails _StationCountDetail;
			StationCountDetails _UndoData;
		#endregion
		#region Static Methods
		/// <summary>
		/// Inserts a row with hour 0 and count 0. It then builds the instance with the
		/// four-argument constructor, which reads the row back from the database.
		/// </summary>
		public static StationDetailCount CreateNewDetail(int stationID, int summaryCountID, System.DateTime countDate)
		{
			int newID = -1;
			using(var cnn = CoreUtils.GlobalUserInfo.ConnectionInfo.CreateConnection(true))
			{
				cnn.Open();
				using(var dbCmd = cnn.CreateCommand())
				{
					dbCmd.CommandType = CommandType.StoredProcedure;
					dbCmd.CommandText = "TCOUNT_StationCountDetailInsert";

					dbCmd.AddParameterWithValue("@StationID", stationID);
					dbCmd.AddParameterWithValue("@StationCountID", summaryCountID);
					dbCmd.AddParameterWithValue("@CountDate", countDate);
					dbCmd.AddParameterWithValue("@CountHour", 0); // CountHour is not a nullable column in database, but it can be undefined value
					dbCmd.AddParameterWithValue("@TrafficCount", 0);

					var pID = new System.Data.SqlClient.SqlParameter("@ID", SqlDbType.Int);
					pID.Direction = ParameterDirection.Output; // This is an Output parameter only
					dbCmd.Parameters.Add(pID);

					dbCmd.ExecuteNonQuery();
					// The procedure's @ID output parameter carries the new key; a result of 0 or
					// less is treated as failure below.
					newID = int.Parse(dbCmd.Parameters["@ID"].Value.ToString());
				}
			}
			if (newID > 0)
				return new StationDetailCount(newID, stationID, summaryCountID, countDate);
			else
				throw new TrafficCountException(
					string.Format("Failed to create a new StationCountDetails for Station {0}, Summary {1}, Count-Date {2}", stationID, summaryCountID, countDate));
		}

        /// <summary>
        /// Same as the overload above but stores the given hour. The returned object still gets its
        /// hour from the row read back, not from countHourID.
        /// </summary>
        public static StationDetailCount CreateNewDetail(int stationID, int summaryCountID, System.DateTime countDate, int countHourID)
        {
            int newID = -1;
            using (var cnn = CoreUtils.GlobalUserInfo.ConnectionInfo.CreateConnection(true))
            {
                cnn.Open();
                using (var dbCmd = cnn.CreateCommand())
                {
                    dbCmd.CommandType = CommandType.StoredProcedure;
                    dbCmd.CommandText = "TCOUNT_StationCountDetailInsert";

                    dbCmd.AddParameterWithValue("@StationID", stationID);
                    dbCmd.AddParameterWithValue("@StationCountID", summaryCountID);
                    dbCmd.AddParameterWithValue("@CountDate", countDate);
                    dbCmd.AddParameterWithValue("@CountHour", countHourID);
                    dbCmd.AddParameterWithValue("@TrafficCount", 0);

                    var pID = new System.Data.SqlClient.SqlParameter("@ID", SqlDbType.Int);
                    pID.Direction = ParameterDirection.Output; // This is an Output parameter only
                    dbCmd.Parameters.Add(pID);

                    dbCmd.ExecuteNonQuery();
                    newID = int.Parse(dbCmd.Parameters["@ID"].Value.ToString());
                }
            }
            if (newID > 0)
                return new StationDetailCount(newID, stationID, summaryCountID, countDate);
            else
                throw new TrafficCountException(
                    string.Format("Failed to create a new StationCountDetails for Station {0}, Summary {1}, Count-Date {2}", stationID, summaryCountID, countDate));
        }

        /// <summary>
        /// Also stores the count, and adds it to the error message when no positive ID comes back.
        /// </summary>
        public static StationDetailCount CreateNewDetail(int stationID, int summaryCountID, 
            System.DateTime countDate, int countHourID, int trafficCount)
        {
            int newID = -1;
            using (var cnn = CoreUtils.GlobalUserInfo.ConnectionInfo.CreateConnection(true))
            {
                cnn.Open();
                using (var dbCmd = cnn.CreateCommand())
                {
                    dbCmd.CommandType = CommandType.StoredProcedure;
                    dbCmd.CommandText = "TCOUNT_StationCountDetailInsert";

                    dbCmd.AddParameterWithValue("@StationID", stationID);
                    dbCmd.AddParameterWithValue("@StationCountID", summaryCountID);
                    dbCmd.AddParameterWithValue("@CountDate", countDate);
                    dbCmd.AddParameterWithValue("@CountHour", countHourID);
                    dbCmd.AddParameterWithValue("@TrafficCount", trafficCount);

                    var pID = new System.Data.SqlClient.SqlParameter("@ID", SqlDbType.Int);
                    pID.Direction = ParameterDirection.Output; // This is an Output parameter only
                    dbCmd.Parameters.Add(pID);

                    dbCmd.ExecuteNonQuery();
                    newID = int.Parse(dbCmd.Parameters["@ID"].Value.ToString());
                }
            }
            if (newID > 0)
                return new StationDetailCount(newID, stationID, summaryCountID, countDate);
            else
                throw new TrafficCountException(
                    string.Format("Failed to create a new StationCountDetails for Station {0}, Summary {1}, Count-Date {2}, Count {3}", 
                    stationID, summaryCountID, countDate, trafficCount));
        }

        /// <summary>
        /// Deletes by ID together with the station, summary and date, all passed to the procedure.
        /// </summary>
        public static void Delete(int ID, int stationID, int stationCountID, System.DateTime countDate)
		{
			using(var cnn = CoreUtils.GlobalUserInfo.ConnectionInfo.CreateConnection(true))
			{
				cnn.Open();

				using(var dbCmd = cnn.CreateCommand())
				{
					dbCmd.CommandType = CommandType.StoredProcedure;
					dbCmd.CommandText = "TCOUNT_StationCountDetailDelete";

					dbCmd.AddParameterWithValue("@ID", ID);
					dbCmd.AddParameterWithValue("@StationID", stationID);
					dbCmd.AddParameterWithValue("@StationCountID", stationCountID);
					dbCmd.AddParameterWithValue("@CountDate", countDate);

					dbCmd.ExecuteNonQuery();
				}
			}
		}

        /// <summary>
        /// Deletes by ID alone, through a separate procedure.
        /// </summary>
        public static void Delete(int ID)
        {
            using (var cnn = CoreUtils.GlobalUserInfo.ConnectionInfo.CreateConnection(true))
            {
                cnn.Open();

                using (var dbCmd = cnn.CreateCommand())
                {
                    dbCmd.CommandType = CommandType.StoredProcedure;
                    dbCmd.CommandText = "TCOUNT_StationCountDetailDeleteByID";

                    dbCmd.AddParameterWithValue("@ID", ID);

                    dbCmd.ExecuteNonQuery();
                }
            }
        }


		/// <summary>
		/// Returns an empty list when the procedure yields no rows. Each row becomes an instance
		/// through the six-argument constructor, so no extra query is made per row.
		/// </summary>
		public static SortableBindingList<StationDetailCount> GetStationCountDetailList(int stationId, int stationCountId)
		{
			SortableBindingList<StationDetailCount> list = new SortableBindingList<StationDetailCount>();

			using(var cnn = CoreUtils.GlobalUserInfo.ConnectionInfo.CreateConnection(true))
			{
				cnn.Open();

				using(var dbCmd = cnn.CreateCommand())
				{
					dbCmd.CommandType = CommandType.StoredProcedure;
					dbCmd.CommandText = "TCOUNT_GetStationCountDetailList";

					dbCmd.AddParameterWithValue("@StationID", stationId);
					dbCmd.AddParameterWithValue("@StationCountID", stationCountId);
		
					using(DbDataReader dbReader = dbCmd.ExecuteReader())
					{
						while(dbReader.Read())
						{
							// Columns 0, 1, 2, 4 and 5 are read by position and CountDate by name,
							// so the procedure's column order must match.
							int id = ((Int32)dbReader.GetInt32(0));
							int stationID = ((Int32)dbReader.GetInt32(1));
							int summaryCountId = ((Int32)dbReader.GetInt32(2));
							System.DateTime countDate = (System.DateTime)dbReader["CountDate"];
                            // Column 4 is read as a 16-bit value and resolved through
                            // CountHourAllLookup, which is not limited to one interval.
                            CountHourLookupValue countHour = Lookups.CountHourAllLookup.GetByID(Convert.ToInt32(dbReader.GetInt16(4)));
                            int trafficCount = ((Int32)dbReader.GetInt32(5));

                            list.Add(new StationDetailCount(id, stationID, summaryCountId, countDate, countHour, trafficCount));
						}
						dbReader.Close();
					}
				}
				cnn.Close();
			}
			
			return list;
		}
		#endregion
		#region Constructors

		/// <summary>
		/// Queries the database for the row. If the procedure returns nothing, every field keeps
		/// its default, so ID reads 0.
		/// </summary>
		public StationDetailCount(int ID, int StationID, int StationCountID, System.DateTime CountDate)
		{
			Load(ID, StationID, StationCountID, CountDate);
		}

		/// <summary>
		/// Takes all values directly and does not touch the database.
		/// </summary>
		public StationDetailCount(int ID, int stationID, int stationCountID, System.DateTime countDate, CountHourLookupValue countHour, int trafficCount)
		{
			Load(ID, stationID, stationCountID, countDate, countHour, trafficCount);
		}

		#endregion

		#region Public Properties


		public System.DateTime CountDate
		{
			get
			{
				return _StationCountDetail.CountDate;
			}
			set
			{
				// Only the in-memory value changes; the database is written by Save, Insert or
				// EndEdit.
				if (_StationCountDetail.CountDate != value)
				{
					_StationCountDetail.CountDate = value;

					OnPropertyChanged("CountDate");
				}
			}
		}

        /// <summary>
        /// Tells UI type editors such as a property grid to pick the hour with
        /// CountHourLookupListBoxEditor.
        /// </summary>
        [Editor(typeof(CountHourLookupListBoxEditor), typeof(UITypeEditor))]
		public CountHourLookupValue CountHour
		{
			get
			{
				return _StationCountDetail.CountHour;
			}
			set
			{
				if (_StationCountDetail.CountHour != value)
				{
					_StationCountDetail.CountHour = value;
					
					OnPropertyChanged("CountHour");
				}
			}
		}

		public int ID
		{
			get
			{
				return _ID;
			}
		}

		public int SummaryCountID
		{
			get
			{
				return _SummaryCountID;
			}
		}

		public int StationID
		{
			get
			{
				return _StationID;
			}
		}

		public int TrafficCount
		{
			get
			{
				return _StationCountDetail.TrafficCount;
			}
			set
			{
				if (_StationCountDetail.TrafficCount != value)
				{
					_StationCountDetail.TrafficCount = value;
					
					OnPropertyChanged("TrafficCount");
				}
			}
		}
		#endregion

		#region Public Instance Methods
		/// <summary>
		/// Shallow copy: the struct is copied by value but the CountHour object is shared. The
		/// PropertyChanged delegate is copied too, so the original's subscribers also hear changes
		/// made to the clone.
		/// </summary>
		public StationDetailCount Clone()
		{
			return (StationDetailCount)this.MemberwiseClone();
		}
		/// <summary>
		/// Uses the composite key, including the current, possibly edited, CountDate.
		/// </summary>
		public void Delete()
		{
			Delete(_ID, _StationID, _SummaryCountID, _StationCountDetail.CountDate);
		}

        public void DeleteByID()
        {
            Delete(_ID);
        }

		/// <summary>
		/// Inserts the current values as a new row and stores the returned key in _ID. Any failure,
		/// including a null CountHour, is rethrown as TrafficCountException whose message is the
		/// full text of the original exception.
		/// </summary>
		public void Insert()
		{
			try
			{
				using (var cnn = CoreUtils.GlobalUserInfo.ConnectionInfo.CreateConnection(true))
				{
					cnn.Open();

					using(var dbCmd = cnn.CreateCommand())
					{
						dbCmd.CommandType = CommandType.StoredProcedure;
						dbCmd.CommandText = "TCOUNT_StationCountDetailInsert";

						dbCmd.AddParameterWithValue("@StationID", _StationID);
						dbCmd.AddParameterWithValue("@StationCountID", _SummaryCountID);
						
						dbCmd.AddParameterWithValue("@CountDate", _StationCountDetail.CountDate);
						dbCmd.AddParameterWithValue("@CountHour", _StationCountDetail.CountHour.ID);
						dbCmd.AddParameterWithValue("@TrafficCount", _StationCountDetail.TrafficCount);

						// Created through the same helper as the inputs, with a placeholder value,
						// and then switched to output.
						var pID = dbCmd.AddParameterWithValue("@ID", 0);
						pID.Direction = ParameterDirection.Output; // This is an Output parameter only
					
						dbCmd.ExecuteNonQuery();
						_ID = int.Parse(dbCmd.Parameters["@ID"].Value.ToString());
					}
				}
			}
			catch(System.Exception e)
			{
				throw new TrafficCountException(e.ToString());
			}
		}

		/// <summary>
		/// CommandBehavior.SingleRow means only the first row is used; when there is none, no field
		/// is assigned.
		/// </summary>
		private void Load(int id, int stationId, int summaryCountId, System.DateTime countDate)
		{
			using(var cnn = CoreUtils.GlobalUserInfo.ConnectionInfo.CreateConnection(true))
			{
				cnn.Open();

				using(var dbCmd = cnn.CreateCommand())
				{
					dbCmd.CommandText = "TCOUNT_GetStationCountDetail";
					dbCmd.CommandType = CommandType.StoredProcedure;

					dbCmd.AddParameterWithValue("@ID", id);
					dbCmd.AddParameterWithValue("@StationID", stationId);
					dbCmd.AddParameterWithValue("@StationCountID", summaryCountId);
					dbCmd.AddParameterWithValue("@CountDate", countDate);
		
					using(DbDataReader dbReader = dbCmd.ExecuteReader(CommandBehavior.SingleRow))
					{
						if (dbReader.Read())
						{
							// The hour is read by column name and parsed as a short before it is
							// looked up in CountHourAllLookup.
							CountHourLookupValue countHour = Lookups.CountHourAllLookup.GetByID(short.Parse(dbReader["CountHour"].ToString()));
							int trafficCount = (int)dbReader["TrafficCount"];

							Load(id, stationId, summaryCountId, countDate, countHour, trafficCount);
						}
						dbReader.Close();
					}
				}
				cnn.Close();
			}
		}

		/// <summary>
		/// Assigns the fields directly, without the property setters, so loading raises no
		/// PropertyChanged.
		/// </summary>
		private void Load(int Id, int stationId, int stationCountId, System.DateTime countDate, CountHourLookupValue countHour, int trafficCount)
		{
			_ID = Id;
			_StationID = stationId;
			_SummaryCountID = stationCountId;

			_StationCountDetail.CountDate = countDate;
			_StationCountDetail.CountHour = countHour;
			_StationCountDetail.TrafficCount = trafficCount;
		}

		/// <summary>
		/// Updates the row identified by _ID and the owning IDs. CountHour must be non-null,
		/// because its ID is read here.
		/// </summary>
		public void Save()
		{
			using(var cnn = CoreUtils.GlobalUserInfo.ConnectionInfo.CreateConnection(true))
			{
				cnn.Open();

				using(var dbCmd = cnn.CreateCommand())
				{
					dbCmd.CommandType = CommandType.StoredProcedure;
					dbCmd.CommandText = "TCOUNT_StationCountDetailUpdate";

					dbCmd.AddParameterWithValue("@ID", _ID);
					dbCmd.AddParameterWithValue("@StationID", _StationID);
					dbCmd.AddParameterWithValue("@StationCountID", _SummaryCountID);
					
					dbCmd.AddParameterWithValue("@CountDate", _StationCountDetail.CountDate);
					dbCmd.AddParameterWithValue("@CountHour", _StationCountDetail.CountHour.ID);
					dbCmd.AddParameterWithValue("@TrafficCount", _StationCountDetail.TrafficCount);

					dbCmd.ExecuteNonQuery();
				}
			}
		}
		#endregion
		#region Overrides
		/// <summary>
		/// Equality depends on ID alone, so two instances loaded from the same row are equal even
		/// if their edited values differ.
		/// </summary>
		public override bool Equals(object obj)
		{
			return Equals(obj as StationDetailCount);
		}
		public bool Equals(StationDetailCount other)
		{
			return (!(other is null)) && _ID.Equals(other._ID);
		}
		/// <summary>
		/// Two null references are equal; a null and a non-null instance are not.
		/// </summary>
		public static bool operator == (StationDetailCount lhs, StationDetailCount rhs)
		{
			if(lhs is null)
				return rhs is null;
			return lhs.Equals(rhs);
		}

		public static bool operator != (StationDetailCount lhs, StationDetailCount rhs)
		{
			return ! (lhs == rhs);
		}

		public override int GetHashCode() => base.GetHashCode();
#pragma warning disable DE0011 // Potential freeform-string was passed to a Dev Express Method
		/// <summary>
		/// For ID 12, summary 3 and station 7 this yields "Detail Count #12 on Summary# 3 on
		/// Station# 7".
		/// </summary>
		public override string ToString() => string.Format(
			"Detail Count #{0} on Summary# {1} on Station# {2}",
			_ID, _SummaryCountID, _StationID);
#pragma warning restore DE0011 // Potential freeform-string was passed to a Dev Express Method
		#endregion

		#region INotifyPropertyChanged Members
		/// <summary>
		/// Keeps the event's backing delegate, and so its subscribers, out of serialized data.
		/// </summary>
		[field: NonSerialized]
		public event PropertyChangedEventHandler PropertyChanged;

		protected virtual void OnPropertyChanged(string propertyName)
		{
			if(PropertyChanged != null)
				PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
		}
		#endregion
		#region IEditableObject Members

		/// <summary>
		/// A call while already editing is ignored, so the snapshot from the first call is kept.
		/// </summary>
		public void BeginEdit()
		{
			if (!_InEdit)
			{
				_UndoData = _StationCountDetail;
				_InEdit = true;
			}
		}

		/// <summary>
		/// Restores the snapshot without raising PropertyChanged, so bound views are not notified
		/// by this method.
		/// </summary>
		public void CancelEdit()
		{
			if (_InEdit)
			{
				_StationCountDetail = _UndoData;
				_InEdit = false;
			}
		}

		/// <summary>
		/// Save runs first; if it throws, _InEdit stays true and the snapshot is kept, so
		/// CancelEdit can still restore it.
		/// </summary>
		public void EndEdit()
		{
			if (_InEdit)
			{
				this.Save();
				_UndoData = new StationCountDetails();
				_InEdit = false;
			}
		}

		#endregion
	}
}
