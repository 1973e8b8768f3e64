/*
 * Holds one station's AWDT figure for one year and moves it to and from the database through
 * stored procedures. Each call opens its own connection from the global user connection info.
 * GetStationAWDTs builds a sortable binding list for a station, while the constructors either read
 * one row or take the values they are given. The setters raise PropertyChanged only when a value
 * really changes. The IEditableObject methods snapshot AWDT and year on BeginEdit and restore them
 * on CancelEdit. They write through Save on EndEdit or through Add on AddEndEdit, so the caller's
 * choice of end method decides between an update and an insert.
 */
using System.ComponentModel;
using System.Data;
using System.Data.Common;

using DALRINOR.Common.Extensions.PCL;
using DALRINOR.Common.WinForms.BindingLists;
using DALRINOR.Entity.Storage.TSQL;
using DALRINOR.SmartPropertyGrid;

using VELVATEC.Roadsoft.Core;
using VELVATEC.Roadsoft.Shared;


namespace VELVATEC.Roadsoft.TrafficCount
{
    public class StationAWDT : INotifyPropertyChanged, IEditableObject
    {
        int _StationID = 0;
        /// <summary>
        /// True from BeginEdit until CancelEdit, EndEdit or AddEndEdit finishes the edit.
        /// </summary>
        bool _InEdit = false;
        /// <summary>
        /// A struct, so assigning it to _UndoData copies the AWDT and year by value, and later
        /// edits do not touch the snapshot.
        /// </summary>
        AWDTData _AWDTData = new AWDTData();
        /// <summary>
        /// Snapshot taken by BeginEdit. It holds zeros before the first edit and after each
        /// successful end.
        /// </summary>
        AWDTData _UndoData;
        public struct AWDTData
        {
            public int AWDT;
            public int AWDTYear;
        }
        /// <summary>
        /// Reads every AWDT row the procedure returns for the station into a new list, in the order
        /// it returns them; a station with no rows gives an empty list.
        /// </summary>
        public static SortableBindingList<StationAWDT> GetStationAWDTs(int stationID)
        {
            var sList = new SortableBindingList<StationAWDT>();
            // The direct cast throws InvalidCastException if the global connection info is not
            // SqlServerConnectionInfo; every database method here does the same.
            using (DbConnection conn = ((SqlServerConnectionInfo)CoreUtils.GlobalUserInfo.ConnectionInfo).CreateConnection(true))
            {
                conn.Open();
                using (DbCommand cmd = conn.CreateCommand())
                {
                    cmd.CommandText = "TCOUNT_GetAWDTByStation";
                    cmd.CommandType = CommandType.StoredProcedure;
                    cmd.AddParameterWithValue("@ID", stationID);
                    using (DbDataReader reader = cmd.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            // The unboxing cast needs an int column and throws on any other type
                            // or on DBNull.
                            var awdtV = (int)reader["AWDT"];
                            // The year goes through its text form, so any integer column type
                            // parses, but a null or non-numeric year makes int.Parse throw.
                            var awdtYear = int.Parse(reader["AWDTYear"].ToString());

                            // Uses the value-taking constructor, so no further query runs for each
                            // row.
                            StationAWDT sAWDT = new StationAWDT(stationID, awdtYear, awdtV);

                            sList.Add(sAWDT);
                        }

                        reader.Close();
                    }
                }

                conn.Close();
            }
            return sList;
        }
        /// <summary>
        /// Queries the single row for the station and year. If there is none, station, year and
        /// AWDT all stay at 0.
        /// </summary>
        public StationAWDT(int stationID, int year)
        {
            Load(stationID, year);
        }
        public StationAWDT(int stationID, int year, int AWDT)
        {
            Load(stationID, year, AWDT);
        }

        [DisplayName("AWDT")]
        public int AWDT
        {
            get { return _AWDTData.AWDT; }
            set
            {
                if (_AWDTData.AWDT != value)
                {
                    _AWDTData.AWDT = value;
                    OnPropertyChanged(nameof(AWDT));
                }
            }
        }
        /// <summary>
        /// Text view of AWDT for editing. Text that is not an integer, for example "12a", is
        /// ignored and AWDT keeps its old value, with no event raised.
        /// </summary>
        [DisplayName("AWDT")]
        public string AWDTString
        {
            get { return AWDT.ToString(); }
            set
            {
                int result = 0;
                if (!int.TryParse(value, out result)) return;

                AWDT = result;
            }
        }
        public int AWDTYear
        {
            get { return _AWDTData.AWDTYear; }
            set
            {
                if (_AWDTData.AWDTYear != value)
                {
                    _AWDTData.AWDTYear = value;
                    OnPropertyChanged(nameof(AWDTYear));
                }
            }
        }
        /// <summary>
        /// Same rule as AWDTString: text that does not parse leaves the year unchanged.
        /// </summary>
        public string AWDTYearString
        {
            get { return AWDTYear.ToString(); }
            set
            {
                int result = 0;
                if (!int.TryParse(value, out result)) return;

                AWDTYear = result;
            }
        }
        public int StationID
        {
            get { return _StationID; }
            set
            {
                if (_StationID != value)
                {
                    _StationID = value;
                    OnPropertyChanged(nameof(StationID));
                }
            }
        }

        /// <summary>
        /// Sends station, year and AWDT to the insert procedure; AddEndEdit calls this, while
        /// EndEdit calls Save instead.
        /// </summary>
        public void Add()
        {
            using (DbConnection conn = ((SqlServerConnectionInfo)CoreUtils.GlobalUserInfo.ConnectionInfo).CreateConnection(true))
            {
                conn.Open();
                using (DbCommand cmd = conn.CreateCommand())
                {
                    cmd.CommandType = CommandType.StoredProcedure;
                    cmd.CommandText = "TCOUNT_AWDTInsert";

                    cmd.AddParameterWithValue("@ID", _StationID);
                    cmd.AddParameterWithValue("@Year", _AWDTData.AWDTYear);
                    cmd.AddParameterWithValue("@AWDT", _AWDTData.AWDT);

                    cmd.ExecuteNonQuery();
                }
            }
        }
        /// <summary>
        /// Only the station and year are sent, so the row is identified by those two values alone,
        /// whatever the AWDT is.
        /// </summary>
        public void Delete()
        {
            using (DbConnection conn = ((SqlServerConnectionInfo)CoreUtils.GlobalUserInfo.ConnectionInfo).CreateConnection(true))
            {
                conn.Open();
                using (DbCommand cmd = conn.CreateCommand())
                {
                    cmd.CommandType = CommandType.StoredProcedure;
                    cmd.CommandText = "TCOUNT_AWDTDelete";

                    cmd.AddParameterWithValue("@ID", StationID);
                    cmd.AddParameterWithValue("@year", AWDTYear);

                    cmd.ExecuteNonQuery();
                }
            }
        }
        public bool IsDirty()
        {
            return _AWDTData.Equals(_UndoData);
        }
        /// <summary>
        /// SingleRow reads at most one row. Fields are set only when a row comes back, so a missing
        /// row leaves this object at its initial zeros.
        /// </summary>
        private void Load(int stationID, int year)
        {
            using (DbConnection conn = ((SqlServerConnectionInfo)CoreUtils.GlobalUserInfo.ConnectionInfo).CreateConnection(true))
            {
                conn.Open();
                using (DbCommand cmd = conn.CreateCommand())
                {
                    cmd.CommandText = "TCOUNT_GetAWDT";
                    cmd.CommandType = CommandType.StoredProcedure;
                    cmd.AddParameterWithValue("@ID", stationID);
                    cmd.AddParameterWithValue("@Year", year);

                    using (DbDataReader reader = cmd.ExecuteReader(CommandBehavior.SingleRow))
                    {
                        if (reader.Read())
                        {
                            _StationID = stationID;
                            _AWDTData.AWDTYear = year;
                            _AWDTData.AWDT = (int)reader["AWDT"];
                        }
                        reader.Close();
                    }
                }
                conn.Close();
            }
        }
        /// <summary>
        /// Sets the fields directly without touching the database and without raising
        /// PropertyChanged.
        /// </summary>
        private void Load(int stationID, int year, int awdt)
        {
            _StationID = stationID;
            _AWDTData.AWDTYear = year;
            _AWDTData.AWDT = awdt;
        }
        /// <summary>
        /// Returns the row the latest-year procedure gives for the station, or 0 and 0 when it
        /// returns none. It leaves this object's AWDT data unchanged but does set its station
        /// field, without raising PropertyChanged.
        /// </summary>
        public AWDTData GetLatestYear(int stationID)
        {
            AWDTData aData;
            aData.AWDT = 0;
            aData.AWDTYear = 0;

            using (DbConnection conn = ((SqlServerConnectionInfo)CoreUtils.GlobalUserInfo.ConnectionInfo).CreateConnection(true))
            {
                conn.Open();
                using (DbCommand cmd = conn.CreateCommand())
                {
                    cmd.CommandType = CommandType.StoredProcedure;
                    cmd.CommandText = "TCOUNT_GetAWDTLatestYear";
                    cmd.AddParameterWithValue("@ID", stationID);

                    using (DbDataReader dReader = cmd.ExecuteReader(CommandBehavior.SingleRow))
                    {
                        if (dReader.Read())
                        {
                            _StationID = stationID;
                            aData.AWDT = (int)dReader["AWDT"];
                            // The year is unboxed as short and widened to int, so this procedure's
                            // year column must be smallint, whereas GetStationAWDTs accepts any
                            // type by parsing text.
                            aData.AWDTYear = (short)dReader["AWDTYear"];
                        }
                        dReader.Close();
                    }
                }
                conn.Close();
            }
            return aData;
        }
        /// <summary>
        /// Sends the current station, year and AWDT to the update procedure. EndEdit calls this.
        /// </summary>
        public void Save()
        {
            using (DbConnection conn = ((SqlServerConnectionInfo)CoreUtils.GlobalUserInfo.ConnectionInfo).CreateConnection(true))
            {
                conn.Open();
                using (DbCommand cmd = conn.CreateCommand())
                {
                    cmd.CommandType = CommandType.StoredProcedure;
                    cmd.CommandText = "TCOUNT_AWDTUpdate";

                    cmd.AddParameterWithValue("@ID", _StationID);
                    cmd.AddParameterWithValue("@Year", _AWDTData.AWDTYear);
                    cmd.AddParameterWithValue("@AWDT", _AWDTData.AWDT);

                    cmd.ExecuteNonQuery();
                }
            }
        }

        #region Equals, ==, !=, GetHashCode, ToString
        public override bool Equals(object obj) { return Equals(obj as StationAWDT); }
        /// <summary>
        /// Equality uses station and year only. For example, station 5 with AWDT 100 equals station
        /// 5 with AWDT 200 when the years match.
        /// </summary>
        public bool Equals(StationAWDT other)
        {
            return (object)other != null && (_StationID.Equals(other._StationID) && _AWDTData.AWDTYear.Equals(other._AWDTData.AWDTYear));
        }
        public static bool operator ==(StationAWDT lhs, StationAWDT rhs)
        {
            // The casts to object keep this operator from calling itself. Two nulls compare equal,
            // and null never equals a non-null object.
            if ((lhs as object) == null) return ((object)rhs == null);

            return lhs.Equals(rhs);
        }
        public static bool operator !=(StationAWDT lhs, StationAWDT rhs) { return !(lhs == rhs); }
        public override int GetHashCode() { return base.GetHashCode(); }
        public override string ToString()
        {
            return string.Format("AWDT {0} for the year of {1} on StationID {2}", _AWDTData.AWDT, _AWDTData.AWDTYear, _StationID);
        }
        #endregion

        #region Notifications
        /// <summary>
        /// The field target puts NonSerialized on the event's backing field, so handlers are not
        /// serialized with the object.
        /// </summary>
        [field: System.NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void OnPropertyChanged(string propertyName)
        {
            // Copying the delegate to a local means a handler that unsubscribes between the null
            // check and the call cannot cause a null invocation.
            var h = PropertyChanged;
            if (h != null) h(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// Forwards the interface event to the public event, so subscribers reached through either
        /// one get the same notifications.
        /// </summary>
        event PropertyChangedEventHandler INotifyPropertyChanged.PropertyChanged
        {
            add { PropertyChanged += value; }
            remove { PropertyChanged -= value; }
        }
        #endregion

        #region IEditableObject Members

        /// <summary>
        /// Only the first call of an edit takes the snapshot, so calling BeginEdit again does not
        /// overwrite the values to roll back to.
        /// </summary>
        public void BeginEdit()
        {
            if (!_InEdit)
            {
                _UndoData = _AWDTData;
                _InEdit = true;
            }
        }
        /// <summary>
        /// Restores AWDT and year by replacing the struct without raising PropertyChanged.
        /// StationID is not part of the snapshot, so it is not restored.
        /// </summary>
        public void CancelEdit()
        {
            if (_InEdit)
            {
                _AWDTData = _UndoData;
                _InEdit = false;
            }
        }
        /// <summary>
        /// Outside an edit nothing is saved. If Save throws, the snapshot and the edit flag stay
        /// set, so CancelEdit can still roll back.
        /// </summary>
        public void EndEdit()
        {
            if (_InEdit)
            {
                Save();
                _UndoData = new AWDTData();
                _InEdit = false;
            }
        }
        /// <summary>
        /// Works like EndEdit but writes through Add, an insert, instead of the update in Save.
        /// </summary>
        public void AddEndEdit()
        {
            if (_InEdit)
            {
                Add();
                _UndoData = new AWDTData();
                _InEdit = false;
            }
        }
        #endregion
    }
}
