/*
 * Holds one station count detail row (date, count hour and traffic count under a station and a
 * summary count) and persists it through stored procedures on connections from ConnectionProvider.
 * The static CreateNewDetail overloads insert a row, read the generated key from an output
 * parameter, then build the object through the constructor that reloads the row via Load. The
 * editable values live in a private struct, so BeginEdit can snapshot them by value, CancelEdit
 * can restore them and EndEdit can write them back with Save. Property setters raise
 * PropertyChanged, which also marks the object dirty. Equality and hashing rest on the ID alone.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.Linq;
using System.Runtime.CompilerServices;
using DALRINOR.Common.DB.PCL;
using DALRINOR.Common.Extensions.PCL;
using static VELVATEC.Roadsoft.TrafficCount.OM.DAL;


namespace VELVATEC.Roadsoft.TrafficCount.OM
{
    /// <summary>
    /// IEditableObject supplies the begin/cancel/end edit cycle implemented below, and
    /// INotifyPropertyChanged lets listeners see each changed value.
    /// </summary>
    public class StationDetailCount : INotifyPropertyChanged, IEditableObject
    {
        /// <summary>
        /// Database key of the row. It is zero until Load or Insert assigns it, and it is the only
        /// input to Equals and GetHashCode.
        /// </summary>
        private int _ID;
        private int _SummaryCountID;
        private int _StationID;
        /// <summary>
        /// Backing field for IsDirty. In this class only OnPropertyChanged sets it, and only to
        /// true.
        /// </summary>
        private bool _IsUpdated;

        /// <summary>
        /// A value type, so assigning it copies all three editable fields at once, which the undo
        /// snapshot relies on.
        /// </summary>
        private StationDetailCount.StationCountDetails _StationCountDetail;

        /// <summary>
        /// Guards BeginEdit so a second call does not overwrite the first snapshot.
        /// </summary>
        private bool _InEdit;
        private StationDetailCount.StationCountDetails _UndoData;

        public static StationDetailCount CreateNewDetail(int stationID, int summaryCountID, DateTime countDate)
        {
            var id = -1;
            using (var conn = ConnectionProvider.CreateConnection(true))
            {
                conn.Open();
                using (var cmd = conn.CreateCommand())
                {
                    cmd.CommandType = CommandType.StoredProcedure;
                    cmd.CommandText = "TCOUNT_StationCountDetailInsert";
                    cmd.AddParameterWithValue("@StationID", stationID);
                    cmd.AddParameterWithValue("@StationCountID", summaryCountID);
                    cmd.AddParameterWithValue("@CountDate", countDate);
                    cmd.AddParameterWithValue("@CountHour", 0);
                    cmd.AddParameterWithValue("@TrafficCount", 0);
                    // Built directly as a SqlParameter with Output direction, so the command from
                    // the provider must be a SqlClient command, or the Add call fails.
                    var prop = new System.Data.SqlClient.SqlParameter("@ID", SqlDbType.Int) {Direction = ParameterDirection.Output};
                    cmd.Parameters.Add(prop);
                    cmd.ExecuteNonQuery();
                    id = Int32.Parse(cmd.Parameters["@ID"].Value.ToString());
                }
            }
            // Only a positive key counts as success. A zero or negative value raises
            // TrafficCountOMException naming the inputs.
            if (id > 0)
            {
                // The returned object carries whatever hour and count the reload reads back, not
                // the arguments.
                return new StationDetailCount(id, stationID, summaryCountID, countDate);
            }
            else
            {
                throw new TrafficCountOMException(
                    string.Format("Failed to create a new StationCountDetails for Station {0}, Summary {1}, Count-Date {2}",
                        stationID, summaryCountID, countDate));
            }
        }
        /// <summary>
        /// Same insert as above, but it stores the given count hour ID and still uses a traffic
        /// count of 0.
        /// </summary>
        public static StationDetailCount CreateNewDetail(int stationID, int summaryCountID, 
                    DateTime countDate, int countHourID)
        {
            var id = -1;
            using (var conn = ConnectionProvider.CreateConnection(true))
            {
                conn.Open();
                using (var cmd = conn.CreateCommand())
                {
                    cmd.CommandType = CommandType.StoredProcedure;
                    cmd.CommandText = "TCOUNT_StationCountDetailInsert";
                    cmd.AddParameterWithValue("@StationID", stationID);
                    cmd.AddParameterWithValue("@StationCountID", summaryCountID);
                    cmd.AddParameterWithValue("@CountDate", countDate);
                    cmd.AddParameterWithValue("@CountHour", countHourID);
                    cmd.AddParameterWithValue("@TrafficCount", 0);
                    var prop = new System.Data.SqlClient.SqlParameter("@ID", SqlDbType.Int) { Direction = ParameterDirection.Output };
                    cmd.Parameters.Add(prop);
                    cmd.ExecuteNonQuery();
                    id = Int32.Parse(cmd.Parameters["@ID"].Value.ToString());
                }
            }
            if (id > 0)
            {
                // countHourID is not passed on; the constructor's Load reads the hour back from
                // the stored row.
                return new StationDetailCount(id, stationID, summaryCountID, countDate);
            }
            else
            {
                throw new TrafficCountOMException(
                    string.Format("Failed to create a new StationCountDetails for Station {0}, Summary {1}, Count-Date {2}",
                        stationID, summaryCountID, countDate));
            }
        }
        /// <summary>
        /// Inserts with all values supplied; the failure message also includes the traffic count.
        /// </summary>
        public static StationDetailCount CreateNewDetail(int stationID, int summaryCountID,
                    DateTime countDate, int countHourID, int trafficCount)
        {
            var id = -1;
            using (var conn = ConnectionProvider.CreateConnection(true))
            {
                conn.Open();
                using (var cmd = conn.CreateCommand())
                {
                    cmd.CommandType = CommandType.StoredProcedure;
                    cmd.CommandText = "TCOUNT_StationCountDetailInsert";
                    cmd.AddParameterWithValue("@StationID", stationID);
                    cmd.AddParameterWithValue("@StationCountID", summaryCountID);
                    cmd.AddParameterWithValue("@CountDate", countDate);
                    cmd.AddParameterWithValue("@CountHour", countHourID);
                    cmd.AddParameterWithValue("@TrafficCount", trafficCount);
                    var prop = new System.Data.SqlClient.SqlParameter("@ID", SqlDbType.Int) { Direction = ParameterDirection.Output };
                    cmd.Parameters.Add(prop);
                    cmd.ExecuteNonQuery();
                    id = Int32.Parse(cmd.Parameters["@ID"].Value.ToString());
                }
            }
            if (id > 0)
            {
                return new StationDetailCount(id, stationID, summaryCountID, countDate);
            }
            else
            {
                throw new TrafficCountOMException(
                    String.Format("Failed to create a new StationCountDetails for Station {0}, Summary {1}, " +
                                  "Count-Date {2}, Count {3}", stationID, summaryCountID, countDate, trafficCount));
            }
        }

        /// <summary>
        /// Deletes through the procedure keyed on ID, station, summary count and date.
        /// </summary>
        public static void Delete(int ID, int stationID, int stationCountID, DateTime countDate)
        {
            using (var conn = ConnectionProvider.CreateConnection(true))
            {
                conn.Open();
                using (var cmd = conn.CreateCommand())
                {
                    cmd.CommandType = CommandType.StoredProcedure;
                    cmd.CommandText = "TCOUNT_StationCountDetailDelete";
                    cmd.AddParameterWithValue("@ID", ID);
                    cmd.AddParameterWithValue("@StationID", stationID);
                    cmd.AddParameterWithValue("@StationCountID", stationCountID);
                    cmd.AddParameterWithValue("@CountDate", countDate);
                    cmd.ExecuteNonQuery();
                }
            }
        }

        /// <summary>
        /// Deletes by key alone, using a separate procedure.
        /// </summary>
        public static void Delete(int ID)
        {
            using (var conn = ConnectionProvider.CreateConnection(true))
            {
                conn.Open();
                using (var cmd = conn.CreateCommand())
                {
                    cmd.CommandType = CommandType.StoredProcedure;
                    cmd.CommandText = "TCOUNT_StationCountDetailDeleteByID";
                    cmd.AddParameterWithValue("@ID", ID);
                    cmd.ExecuteNonQuery();
                }
            }        
        }

        /// <summary>
        /// Loads from the database. If no row matches, the fields keep their defaults (ID 0,
        /// CountHour null).
        /// </summary>
        public StationDetailCount(int ID, int StationID, int StationCountID, DateTime CountDate)
        {
            Load(ID, StationID, StationCountID, CountDate);
        }
        /// <summary>
        /// Fills the fields from the given values without touching the database.
        /// </summary>
        public StationDetailCount(int ID, int stationID, int stationCountID, DateTime countDate, 
                        CountHourLookupValue countHour, int trafficCount)
        {
            Load(ID, stationID, stationCountID, countDate, countHour, trafficCount);
        }
        /// <summary>
        /// Leaves every field at its default. CountHour must be set before Insert or Save, because
        /// both read CountHour.ID.
        /// </summary>
        public StationDetailCount()
        {
        }
        public StationDetailCount(int StationID)
        {
            Load(StationID);
        }

        /// <summary>
        /// Both setters raise PropertyChanged only when the value really changes, so assigning the
        /// same value leaves IsDirty untouched.
        /// </summary>
        public DateTime CountDate
        {
            [DebuggerStepThrough]
            get { return _StationCountDetail.CountDate; }
            set
            {
                if (_StationCountDetail.CountDate != value)
                {
                    _StationCountDetail.CountDate = value;
                    OnPropertyChanged("CountDate");
                }
            }
        }
        /// <summary>
        /// "d" is the current culture's short date pattern.
        /// </summary>
        public string CountDateString
        {
            get { return CountDate.ToString("d"); }
        }
        public CountHourLookupValue CountHour
        {
            [DebuggerStepThrough]
            get { return _StationCountDetail.CountHour; }
            set
            { 
                if (_StationCountDetail.CountHour != value)
                {
                    _StationCountDetail.CountHour = value;
                    OnPropertyChanged("CountHour");
                }
            }
        }
        /// <summary>
        /// Read-only; only Load and Insert assign it.
        /// </summary>
        public int ID
        {
            [DebuggerStepThrough]
            get { return _ID; }
        }
        public int SummaryCountID
        {
            [DebuggerStepThrough]
            get { return _SummaryCountID; } 
        }
        public int StationID
        {
            [DebuggerStepThrough]
            get { return _StationID; }
        }
        public int TrafficCount
        {
            [DebuggerStepThrough]
            get { return _StationCountDetail.TrafficCount; }
            set
            {
                if ( _StationCountDetail.TrafficCount != value )
                {
                    _StationCountDetail.TrafficCount = value;
                    OnPropertyChanged("TrafficCount");
                }
            }
        }

        /// <summary>
        /// Hidden from property browsers. It offers the count as text for editing.
        /// </summary>
        [Browsable(false)]
        public string TrafficCountString
        {
            [DebuggerStepThrough]
            get { return TrafficCount.ToString(); }
            set
            {
                int countValue = 0;
                // Text that does not parse (for example "abc" or "") is ignored and the old count
                // stays. "12" goes through the TrafficCount setter, which notifies only if 12
                // differs from the current value.
                if (Int32.TryParse(value, out countValue))
                {
                    TrafficCount = countValue;
                }
                else
                {
                    return;
                }
            }
        }

        #region IDirtyable Members

        public event EventHandler IsDirtyChanged;

        /// <summary>
        /// Copies the delegate to a local, so an unsubscribe between the null check and the call
        /// cannot leave it null.
        /// </summary>
        protected virtual void OnIsDirtyChanged()
        {
            var handler = IsDirtyChanged;
            if (handler != null) handler(this, EventArgs.Empty);
        }

        /// <summary>
        /// The setter raises PropertyChanged("IsDirty"), which OnPropertyChanged excludes from
        /// dirty-marking; that exclusion stops it from re-entering this setter.
        /// </summary>
        [Browsable(false)]
        public virtual bool IsDirty
        {
            get { return _IsUpdated; }
            protected set
            {
                if (_IsUpdated != value)
                {
                    _IsUpdated = value;
                    OnPropertyChanged("IsDirty");
                }
            }
        }
        #endregion
        
        #region public methods
        /// <summary>
        /// Shallow copy. The struct's values are copied, but the CountHour reference and the event
        /// delegates are shared, so the clone notifies the same subscribers. It also compares equal
        /// to the original because the ID is the same.
        /// </summary>
        public StationDetailCount Clone()
        {
            return (StationDetailCount)MemberwiseClone();
        }

        /// <summary>
        /// Sends the current CountDate, so an edited date that has not been saved is what the
        /// delete procedure receives.
        /// </summary>
        public void Delete()
        {
            Delete(this._ID, this._StationID, this._SummaryCountID, _StationCountDetail.CountDate);
        }


        public void DeleteByID()
        {
            Delete(this._ID); 
        }

        public void Insert()
        {
            try
            {
                using (var conn = ConnectionProvider.CreateConnection(true))
                {
                    conn.Open();
                    using (var cmd = conn.CreateCommand())
                    {
                        cmd.CommandType = CommandType.StoredProcedure;
                        cmd.CommandText = "TCOUNT_StationCountDetailInsert";
                        cmd.AddParameterWithValue("@StationID", this._StationID);
                        cmd.AddParameterWithValue("@StationCountID", this._SummaryCountID);
                        cmd.AddParameterWithValue("@CountDate", this._StationCountDetail.CountDate);
                        cmd.AddParameterWithValue("@CountHour", this._StationCountDetail.CountHour.ID);
                        cmd.AddParameterWithValue("@TrafficCount", this._StationCountDetail.TrafficCount);
                        // AddParameterWithValue returns the parameter here, so its direction can
                        // be switched to Output; the 0 only seeds the value.
                        cmd.AddParameterWithValue("@ID", 0).Direction = ParameterDirection.Output;
                        cmd.ExecuteNonQuery();
                        this._ID = Int32.Parse(cmd.Parameters["@ID"].Value.ToString());
                    }
                }
            }
            catch (Exception e)
            {
                // Any failure, including a null CountHour, is rethrown as TrafficCountOMException
                // carrying the full text of the original exception.
                throw new TrafficCountOMException(e.ToString());
            }
        }

        private void Load(int id, int stationId, int summaryCountId, DateTime countDate)
        {
            using (var conn = ConnectionProvider.CreateConnection(true))
            {
                conn.Open();
                using (var cmd = conn.CreateCommand())
                {
                    cmd.CommandText = "TCOUNT_GetStationCountDetail";
                    cmd.CommandType = CommandType.StoredProcedure;
                    cmd.AddParameterWithValue("@ID", id);
                    cmd.AddParameterWithValue("@StationID", stationId);
                    cmd.AddParameterWithValue("@StationCountID", summaryCountId);
                    cmd.AddParameterWithValue("@CountDate", countDate);
                    // SingleRow asks for at most one row. When none is read, nothing is assigned.
                    using (var reader = cmd.ExecuteReader(CommandBehavior.SingleRow))
                    {
                        if (reader.Read())
                        {
                            // The column is parsed as text into Int16 and resolved through
                            // Lookups.CountHourAllLookup. A null or non-numeric value makes
                            // Int16.Parse throw.
                            var countHour = Lookups.CountHourAllLookup.GetByID(Int16.Parse(reader["CountHour"].ToString()));
                            // A direct cast, so the column must come back as an int. DBNull here
                            // throws InvalidCastException.
                            var count = (int)reader["TrafficCount"];
                            // Station, summary, date and ID come from the arguments, not from
                            // columns; only the hour and count are taken from the row.
                            this.Load(id, stationId, summaryCountId, countDate, countHour, count);
                        }
                        reader.Close();
                    }
                }
                conn.Close();
            }
        }
        private void Load(int stationId)
        {
            using (var conn = ConnectionProvider.CreateConnection(true))
            {
                conn.Open();
                using (var cmd = conn.CreateCommand())
                {
                    cmd.CommandText = "TCOUNT_GetStationCountDetail";
                    cmd.CommandType = CommandType.StoredProcedure;
                    cmd.AddParameterWithValue("@StationID", stationId);
                }
                conn.Close();
            }
        }
        /// <summary>
        /// Assigns the fields directly, bypassing the setters, so loading raises no PropertyChanged
        /// and does not mark the object dirty.
        /// </summary>
        private void Load(int Id, int stationId, int stationCountId, DateTime countDate,
                                    CountHourLookupValue countHour, int trafficCount)
        {
            _ID = Id;
            _StationID = stationId;
            _SummaryCountID = stationCountId;
            _StationCountDetail.CountDate = countDate;
            _StationCountDetail.CountHour = countHour;
            _StationCountDetail.TrafficCount = trafficCount;
        }
        /// <summary>
        /// Updates the row identified by all four keys with the current hour and count. CountHour
        /// must not be null.
        /// </summary>
        public void Save()
        {
            using (var conn = ConnectionProvider.CreateConnection(true))
            {
                conn.Open();
                using (var cmd = conn.CreateCommand())
                {
                    cmd.CommandType = CommandType.StoredProcedure;
                    cmd.CommandText = "TCOUNT_StationCountDetailUpdate";
                    cmd.AddParameterWithValue("@ID", this._ID);
                    cmd.AddParameterWithValue("@StationID", this._StationID);
                    cmd.AddParameterWithValue("@StationCountID", this._SummaryCountID);
                    cmd.AddParameterWithValue("@CountDate", this._StationCountDetail.CountDate);
                    cmd.AddParameterWithValue("@CountHour", this._StationCountDetail.CountHour.ID);
                    cmd.AddParameterWithValue("@TrafficCount", this._StationCountDetail.TrafficCount);
                    cmd.ExecuteNonQuery();
                }
            }
        }
        #endregion
        #region IEquatable Implementation
        /// <summary>
        /// A non-StationDetailCount argument becomes null through "as", so the result is false.
        /// </summary>
        public override bool Equals(object obj)
        {
            return this.Equals(obj as StationDetailCount);
        }
        public bool Equals(StationDetailCount other)
        {
            // The comparison uses the overloaded operator. For a non-null other it calls
            // other.Equals(null), which returns false without recursing further; for a null other
            // it returns true, so the whole result is false.
            return !(other == null) && this._ID.Equals(other._ID);
        }

        /// <summary>
        /// Casting to object compares references and avoids calling this operator recursively.
        /// </summary>
        [DebuggerStepThrough]
        public static bool operator ==(StationDetailCount lhs, StationDetailCount rhs)
        {
            if ((object)lhs == null)
                return (object)rhs == null;

            return lhs.Equals(rhs);
        }
        [DebuggerStepThrough]
        public static bool operator !=(StationDetailCount lhs, StationDetailCount rhs)
        {
            return !(lhs == rhs);
        }

        /// <summary>
        /// Two unsaved objects both have ID 0, so they are equal and share a hash. Insert changes
        /// the ID and therefore the hash.
        /// </summary>
        [DebuggerStepThrough]
        public override int GetHashCode()
        {
            return this._ID.GetHashCode();
        }
        [DebuggerStepThrough]
        public override string ToString()
        {
            return string.Format("Detail Count #{0} on Summary# {1} on Station# {2}", this._ID, this._SummaryCountID, this._StationID);
        }
        #endregion

        #region INotifyPropertyChanged Members
        /// <summary>
        /// Keeps the event's backing delegate out of serialization.
        /// </summary>
        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// CallerMemberName fills the name when it is omitted; every caller shown here passes it
        /// explicitly.
        /// </summary>
        protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            if (propertyName != "IsDirty")
            {
                IsDirty = true; // set this AFTER we've stored all values, not before!
            }

            var handler = PropertyChanged;
            if (handler != null) handler(this, new PropertyChangedEventArgs(propertyName));
        }

        #endregion

        #region IEditableObject Members
        /// <summary>
        /// Takes a value copy of the editable fields. Repeated calls before EndEdit or CancelEdit
        /// keep the first snapshot.
        /// </summary>
        public void BeginEdit()
        {
            if (!_InEdit)
            {
                _UndoData = this._StationCountDetail;
                _InEdit = true;
            }
        }
        private struct StationCountDetails
        {
            public CountHourLookupValue CountHour;
            public int TrafficCount;
            public DateTime CountDate;
        }
        /// <summary>
        /// Restores the snapshot directly into the field. No PropertyChanged is raised, and IsDirty
        /// keeps its current value.
        /// </summary>
        public void CancelEdit()
        {
            if (_InEdit)
            {
                this._StationCountDetail = _UndoData;
                _InEdit = false;
            }
        }

        /// <summary>
        /// Writes through Save before clearing the snapshot. If Save throws, _InEdit stays true and
        /// the snapshot is kept, so CancelEdit can still restore it.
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
        #region IDefaultable<StationDetailCount>Members
        /// <summary>
        /// The assetID is used as the station ID for the constructor that calls Load(int).
        /// </summary>
        public StationDetailCount DefaultModel(int assetID)
        {
            return new StationDetailCount(assetID);
        }

        public IEnumerable<StationDetailCount> DefaultOrder(IEnumerable<StationDetailCount> enumerable)
        {
            // Newest date first. OrderByDescending is stable, so details with the same date keep
            // their input order.
            return enumerable.OrderByDescending(c => c.CountDate);
        }

        /// <summary>
        /// Accepts every state and returns an empty reason.
        /// </summary>
        public bool IsValid(out string reason)
        {
            reason = "";
            return true;
        }
        #endregion

    }
}
