/*
 * Holds one AWDT value for a station and year, reading records through stored procedures and
 * writing them back by insert, update or delete. GetStationAWDTs builds a BindingList from all of
 * a station's rows, while the (stationID, year) constructor reads one row. The two editable values
 * sit in an AWDTData struct, so BeginEdit can copy them, CancelEdit can restore them and IsDirty
 * can compare them. EndEdit updates the row keyed by the snapshot's year, whereas AddEndEdit
 * inserts it. Equality and hashing use only the station and year.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Data.Common;
using System.Diagnostics;
using DALRINOR.Common.Extensions.PCL;
using static VELVATEC.Roadsoft.TrafficCount.OM.DAL;
using static DALRINOR.Common.DB.PCL.DALUtils.DAL;
using static DALRINOR.Common.Extensions.PCL.DbExtensions;

namespace VELVATEC.Roadsoft.TrafficCount.OM
{
    /// <summary>
    /// Class definition for StationAWDT.  StationAWDT contains the AWDT information
    /// for a station.
    /// </summary>
    public class StationAWDT : INotifyPropertyChanged, IEditableObject
    {
        #region data structure

        /// <summary>
        /// Both values live in a struct, so one assignment snapshots or restores them and IsDirty
        /// compares them together. StationID stays outside it and is not undone by CancelEdit.
        /// </summary>
        public struct AWDTData
        {
            public int AWDT;
            public int AWDTYear;
        }
        #endregion

        #region fields

        /// <summary>
        /// fields for the station AWDT object
        /// </summary>
        private int _StationID;

        /// <summary>
        /// Whether we are in edit mode or not
        /// </summary>
        private bool _InEdit;

        /// <summary>
        /// current data
        /// </summary>
        private AWDTData _AWDTData;

        /// <summary>
        /// backup data
        /// </summary>
        private AWDTData _UndoData;

        #endregion

        #region Public static method

        /// <summary>
        /// static method for getting all the AWDT data for a station
        /// </summary>
        /// <param name="stationID">station to grab the AWDT data from</param>
        /// <returns>list of AWDT</returns>
        public static BindingList<StationAWDT> GetStationAWDTs(int stationID)
        {

            // When the station has no rows, the list stays empty and is returned as is, not null.
            var stationAWDTList = new BindingList<StationAWDT>();

            using (DbConnection conn = ConnectionProvider.CreateConnection(true))
            {
                conn.Open();

                using (DbCommand comm = conn.CreateCommand())
                {
                    comm.CommandText = "TCOUNT_GetAWDTByStation";
                    comm.CommandType = CommandType.StoredProcedure;
                    comm.AddParameterWithValue("@ID", stationID);

                    using (DbDataReader reader = comm.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            // The cast requires the AWDT column to be a non-null int, or it throws
                            // InvalidCastException. The year is parsed from text and so accepts
                            // any numeric column type.
                            var AADT = (int)reader["AWDT"];
                            var year = int.Parse((reader["AWDTYear"]).ToString());
                            var stationAWDT = new StationAWDT(stationID, year, AADT);

                            stationAWDTList.Add(stationAWDT);
                        }
                        reader.Close();
                    }
                }
                conn.Close();

            }

            return stationAWDTList;
        }

        #endregion

        #region Constructors

        /// <summary>
        /// StationAWDT constructor
        /// </summary>
        /// <param name="stationID">station id to grab from database</param>
        /// <param name="year">year of AWDT to grab</param>
        public StationAWDT(int stationID, int year)
        {
            // If no row matches, the object keeps its defaults: StationID 0, year 0 and AWDT 0.
            Load(stationID, year);
        }

        /// <summary>
        /// StationAWDT constructor
        /// </summary>
        /// <param name="stationID">station id to grab from database</param>
        /// <param name="year">year of AWDT to grab</param>
        /// <param name="AWDT">awdt value</param>
        public StationAWDT(int stationID, int year, int AWDT)
        {
            // This overload writes the fields directly, so no PropertyChanged is raised while the
            // object is built.
            Load(stationID, year, AWDT);
        }

        #endregion

        #region Public properties

        /// <summary>
        /// AWDT property
        /// </summary>
        [DisplayName("AWDT")]
        public int AWDT
        {
            [DebuggerStepThrough]
            get { return _AWDTData.AWDT; }

            set
            {
                // Assigning an equal value raises no PropertyChanged; the other setters follow the
                // same rule.
                if (_AWDTData.AWDT != value)
                {
                    _AWDTData.AWDT = value;
                    OnPropertyChanged("AWDT");
                }
            }
        }

        /// <summary>
        /// Text that int.TryParse rejects, such as "" or "1,2x", leaves AWDT unchanged and reports
        /// nothing.
        /// </summary>
        [DisplayName("AWDT")]
        public string AWDTString
        {
            get { return AWDT.ToString(); }
            set
            {
                int result = 0;
                if (int.TryParse(value, out result))
                {
                    AWDT = result;
                }
            }
        }

        /// <summary>
        /// AWDT year property
        /// </summary>
        public int AWDTYear
        {
            [DebuggerStepThrough]
            get { return _AWDTData.AWDTYear; }
            set
            {
                if (_AWDTData.AWDTYear != value)
                {
                    _AWDTData.AWDTYear = value;
                    OnPropertyChanged("AWDTYear");
                }
            }
        }

        /// <summary>
        /// This applies the same rule as AWDTString to the year. Changing the year also changes
        /// equality, the hash and the key that Delete uses.
        /// </summary>
        public string AWDTYearString
        {
            get { return AWDTYear.ToString(); }
            set
            {
                int result = 0;
                if (int.TryParse(value, out result))
                {
                    AWDTYear = result;
                }
            }
        }

        /// <summary>
        /// station id property
        /// </summary>
        public int StationID
        {
            [DebuggerStepThrough]
            get { return _StationID; }
            set
            {
                if (_StationID != value)
                {
                    _StationID = value;
                    OnPropertyChanged("StationID");
                }
            }
        }

        #endregion

        #region Public methods

        /// <summary>
        /// add new station AWDT
        /// </summary>
        public void Add()
        {
            using (DbConnection conn = ConnectionProvider.CreateConnection(true))
            {
                conn.Open();

                using (DbCommand comm = conn.CreateCommand())
                {
                    comm.CommandType = CommandType.StoredProcedure;
                    // Inserts the current station, year and AWDT. It leaves edit state untouched,
                    // which AddEndEdit handles.
                    comm.CommandText = "TCOUNT_AWDTInsert";
                    comm.AddParameterWithValue("@ID", _StationID);
                    comm.AddParameterWithValue("@Year", _AWDTData.AWDTYear);
                    comm.AddParameterWithValue("@AWDT", _AWDTData.AWDT);
                    comm.ExecuteNonQuery();
                }
            }
        }

        /// <summary>
        /// delete current station awdt
        /// </summary>
        public void Delete()
        {
            using (DbConnection conn = ConnectionProvider.CreateConnection(true))
            {
                conn.Open();

                using (DbCommand comm = conn.CreateCommand())
                {
                    comm.CommandType = CommandType.StoredProcedure;
                    comm.CommandText = "TCOUNT_AWDTDelete";
                    // The delete is keyed by the current values, not the BeginEdit snapshot, so a
                    // year changed mid-edit targets the new year's row.
                    comm.AddParameterWithValue("@ID", StationID);
                    comm.AddParameterWithValue("@year", AWDTYear);

                    comm.ExecuteNonQuery();
                }


            }
        }

        public bool IsDirty()
        {
            // Always false outside an edit. Inside an edit, it is true when the AWDT or the year
            // differs from the snapshot.
            return _InEdit && !_AWDTData.Equals(_UndoData);
        }

        #region private Load methods

        private void Load(int stationID, int year)
        {
            using (DbConnection conn = ConnectionProvider.CreateConnection(true))
            {
                conn.Open();

                using (DbCommand comm = conn.CreateCommand())
                {
                    comm.CommandText = "TCOUNT_GetAWDT";
                    comm.CommandType = CommandType.StoredProcedure;
                    comm.AddParameterWithValue("@ID", stationID);
                    comm.AddParameterWithValue("@Year", year);

                    using (DbDataReader reader = comm.ExecuteReader(CommandBehavior.SingleRow))
                    {
                        // Only the first row is read; with no row, the fields keep their previous
                        // values.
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

        private void Load(int stationID, int year, int awdt)
        {
            _StationID = stationID;
            _AWDTData.AWDTYear = year;
            _AWDTData.AWDT = awdt;
        }

        #endregion

        #region Database

        /// <summary>
        /// saves the state of the current instance to database.
        /// </summary>
        public void Save()
        {

            // The update is keyed by station and the year held when the edit began (the current
            // year outside an edit).
            using (DbConnection conn = ConnectionProvider.CreateConnection(true))
            {
                conn.Open();

                using (DbCommand comm = conn.CreateCommand())
                {
                    comm.CommandType = CommandType.StoredProcedure;
                    comm.CommandText = "TCOUNT_AWDTUpdate";
                    comm.AddParameterWithValue("@ID", _StationID);
                    comm.AddParameterWithValue("@Year", _InEdit ? _UndoData.AWDTYear : _AWDTData.AWDTYear);
                    comm.AddParameterWithValue("@AWDT", _AWDTData.AWDT);
                    comm.ExecuteNonQuery();
                }
            }

        }

        #endregion

        #region Object and Equal methods
        public override bool Equals(object obj)
        {
            return Equals(obj as StationAWDT);
        }

        public bool Equals(StationAWDT other)
        {
            // Two instances for the same station and year are equal whatever their AWDT values.
            // The other != null check passes through the overloaded operators, which end in object
            // casts, so it terminates.
            return other != null && _StationID.Equals(other._StationID)
                && _AWDTData.AWDTYear.Equals(other._AWDTData.AWDTYear);
        }

        #region Operators

        [DebuggerStepThrough]
        public static bool operator ==(StationAWDT lhs, StationAWDT rhs)
        {
            // The object cast avoids re-entering this operator for the null check.
            if ((object)lhs != null) return lhs.Equals(rhs);
            return (object)rhs == null;
        }

        [DebuggerStepThrough]
        public static bool operator !=(StationAWDT lhs, StationAWDT rhs)
        {
            return !(lhs == rhs);
        }

        #endregion

        #region GetHashCode

        [DebuggerStepThrough]
        public override int GetHashCode()
        {
            // This is built from the same two values as Equals; for example, station 3 and year
            // 2019 give 3 ^ 2019 = 2016. Those values must not change while the instance is in a
            // hashed collection.
            return _StationID.GetHashCode() ^ _AWDTData.AWDTYear.GetHashCode();
        }
       
        #endregion

        [DebuggerStepThrough]
        public override string ToString()
        {
            // For AWDT 800, year 2019 and station 3 this gives "AWDT 800 for the year of 2019 on
            // StationID 3".
            return string.Format("AWDT {0} for the year of {1} on StationID {2}", _AWDTData.AWDT, _AWDTData.AWDTYear, _StationID);
        }

        #endregion

        #region PropertyChanges

        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void OnPropertyChanged(string propertyName)
        {
            // The local copy keeps a handler removed between the check and the call from causing a
            // NullReferenceException.
            var handler = PropertyChanged;
            if (handler != null)
                handler(this, new PropertyChangedEventArgs(propertyName));
        }

        #endregion

        #region IEditableObject Members

        /// <summary>
        /// beginning of editing session
        /// </summary>
        public void BeginEdit()
        {
            if (!_InEdit)
            {
                // Only the first BeginEdit takes the snapshot; nested calls keep it.
                _UndoData = _AWDTData;
                _InEdit = true;
            }
        }

        /// <summary>
        /// cancel out of editing session no changes will be processed
        /// </summary>
        public void CancelEdit()
        {
            if (_InEdit)
            {
                // Restores both values by struct copy without raising PropertyChanged.
                _AWDTData = _UndoData;
                _InEdit = false;
            }
        }

        /// <summary>
        /// end of editing
        /// </summary>
        public void EndEdit()
        {
            if (_InEdit)
            {
                // Save must run while _InEdit is still true, so its update is keyed by the year
                // held in the snapshot. If it throws, the edit and its snapshot remain.
                Save();
                _UndoData = new AWDTData();
                _InEdit = false;
            }
        }

        /// <summary>
        /// end of editing of new add
        /// </summary>
        public void AddEndEdit()
        {
            if (_InEdit)
            {
                // For rows not yet stored, this inserts instead of updating, then resets edit
                // state like EndEdit.
                Add();
                _UndoData = new AWDTData();
                _InEdit = false;
            }
        }

        #endregion

        #endregion
    }
}
