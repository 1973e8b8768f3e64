/*
 * Holds one AADT value for a station and year, reads such records through stored procedures, and
 * writes them back by insert, update or delete. GetStationAADTs builds a BindingList from all of a
 * station's rows, while the (stationID, year) constructor reads a single row. The editable values
 * sit in an AADTData struct, so BeginEdit can snapshot them in one copy, CancelEdit can restore
 * them, and IsDirty can compare them. EndEdit saves through an update keyed by the snapshot's
 * year, whereas AddEndEdit inserts the row instead. Equals, == and GetHashCode use only the
 * station and year pair, and setters raise PropertyChanged only when a value actually changes.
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
    /// Class definition StationAADT.  This class holds the AADT information for 
    /// a station.
    /// </summary>
    public class StationAADT : INotifyPropertyChanged, IEditableObject
    {
        #region data structure

        /// <summary>
        /// Grouping the editable values in a struct lets BeginEdit take a full copy in one
        /// assignment and lets IsDirty compare all five fields at once through the struct's
        /// field-by-field Equals. StationID is kept outside it, so it is neither snapshotted nor
        /// restored.
        /// </summary>
        public struct AADTData
        {
            public int AADT;
            public int AADTYear;
            public string Source;
            public decimal Factor;
            public DateTime ADTDate;
        }

        #endregion

        #region fields

        /// <summary>
        /// fields for the station AADT object
        /// </summary>
        private int _StationID;

        /// <summary>
        /// Whether we are in edit mode or not
        /// </summary>
        private bool _InEdit;

        /// <summary>
        /// current data
        /// </summary>
        private AADTData _AADTData;

        /// <summary>
        /// backup data
        /// </summary>
        private AADTData _UndoData;

        #endregion

        #region Public static method

        /// <summary>
        /// static method for getting all the AADT data for a station
        /// </summary>
        /// <param name="stationID">station to grab the AADT data from</param>
        /// <returns>list of AADT</returns>
        public static BindingList<StationAADT> GetStationAADTs(int stationID)
        {

            // When the station has no rows, the list stays empty and is returned as is, never
            // null.
            var stationAADTList = new BindingList<StationAADT>();

            using (DbConnection conn = ConnectionProvider.CreateConnection(true))
            {
                conn.Open();
                using (DbCommand comm = conn.CreateCommand())
                {
                    comm.CommandText = "TCOUNT_GetAADTByStation";
                    comm.CommandType = CommandType.StoredProcedure;
                    comm.AddParameterWithValue("@ID", stationID);

                    using (DbDataReader reader = comm.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            // The direct cast needs the AADT column to arrive as an int, so a
                            // DBNull or another numeric type throws InvalidCastException. The year
                            // below goes through text instead and accepts any numeric column type.
                            var AADT = (int)reader["AADT"];
                            var year = int.Parse((reader["AADTYear"]).ToString());
                            // A DBNull source becomes an empty string, because DBNull.ToString
                            // returns String.Empty.
                            string source = reader["Source"].ToString();
                            StationAADT stationAADT;

                            // Rows with no ADTDate skip the Factor column altogether and get
                            // factor 0 with the fixed date 1 Jan 1900 in its place. For example, a
                            // row with AADT 1500, year 2020 and no date gives Factor 0 and ADTDate
                            // 1900-01-01.
                            if (string.IsNullOrEmpty(reader["ADTDate"].ToSafeString()))
                            {
                                stationAADT = new StationAADT(stationID, year, AADT, 0, DateTime.Parse("1/1/1900 12:00:00 AM"), source);
                            }
                            else
                            {
                                DateTime adtDate = (DateTime)reader["ADTDate"];
                                decimal factor;

                                // With a date present, an empty Factor reads as 0; otherwise the
                                // column must cast directly to decimal.
                                if (string.IsNullOrEmpty(reader["Factor"].ToSafeString()))
                                {
                                    factor = 0;
                                }
                                else
                                {
                                    factor = (decimal)reader["Factor"];
                                }
                                

                                stationAADT = new StationAADT(stationID, year, AADT, factor, adtDate, source);
                            }

                            stationAADTList.Add(stationAADT);
                        }
                        reader.Close();
                    }
                }
                conn.Close();
            }

            return stationAADTList;
        }

        #endregion

        #region Constructors

        /// <summary>
        /// StationAADT constructor
        /// </summary>
        /// <param name="stationID">station id to grab from database</param>
        /// <param name="year">year of AADT to grab</param>
        public StationAADT(int stationID, int year)
        {
            // If no row matches, the instance keeps its defaults (StationID 0, AADTYear 0, AADT 0,
            // null Source) rather than failing.
            Load(stationID, year);
        }

        public StationAADT(int stationID, int year, int AADT, decimal Factor, DateTime ADTDate, string source)
        {
            // This path goes through the property setters, but no handler can be attached yet
            // during construction, so nobody receives these PropertyChanged calls.
            Load(stationID, year, AADT, Factor, ADTDate, source);
        }

        #endregion

        #region Public properties

        /// <summary>
        /// AADT property
        /// </summary>
        [DisplayName("AADT")]
        public int AADT
        {
            [DebuggerStepThrough]
            get { return _AADTData.AADT; }

            set
            {
                // Setters compare before assigning, so writing the same value raises no
                // PropertyChanged; every property below follows this rule.
                if (_AADTData.AADT != value)
                {
                    _AADTData.AADT = value;
                    OnPropertyChanged("AADT");
                }
            }
        }

        /// <summary>
        /// This is a text view of AADT for bound controls. Text that int.TryParse rejects, such as
        /// "12a" or an empty string, is ignored and AADT keeps its value, so no error reaches the
        /// caller.
        /// </summary>
        [DisplayName("AADT")]
        public string AADTString
        {
            get { return AADT.ToString(); }
            set
            {
                int result = 0;
                if (int.TryParse(value, out result))
                {
                    AADT = result;
                }
            }
        }

        /// <summary>
        /// AADT year property
        /// </summary>
        public int AADTYear
        {
            [DebuggerStepThrough]
            get { return _AADTData.AADTYear; }
            set
            {
                if (_AADTData.AADTYear != value)
                {
                    _AADTData.AADTYear = value;
                    OnPropertyChanged("AADTYear");
                }
            }
        }

        /// <summary>
        /// This follows the same silent-ignore rule as AADTString. Changing the year also changes
        /// this object's equality, its hash and the key that Delete and Add use.
        /// </summary>
        public string AADTYearString
        {
            get { return AADTYear.ToString(); }
            set
            {
                int result = 0;
                if (int.TryParse(value, out result))
                {
                    AADTYear = result;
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
            // Changing StationID alters identity and the key sent by Save, Add and Delete.
            set
            {
                if (_StationID != value)
                {
                    _StationID = value;
                    OnPropertyChanged("StationID");
                }
            }
        }

        public decimal Factor
        {
            [DebuggerStepThrough]
            get { return _AADTData.Factor; }
            set
            {
                if (_AADTData.Factor != value)
                {
                    _AADTData.Factor = value;
                    OnPropertyChanged("Factor");
                }
            }
        }

        public DateTime ADTDate
        {
            [DebuggerStepThrough]
            get { return _AADTData.ADTDate; }
            set
            {
                if (_AADTData.ADTDate != value)
                {
                    _AADTData.ADTDate = value;
                    OnPropertyChanged("ADTDate");
                }
            }
        }

        public string Source
        {
            [DebuggerStepThrough]
            get { return _AADTData.Source; }
            set
            {
                if (_AADTData.Source != value)
                {
                    _AADTData.Source = value;
                    OnPropertyChanged("Source");
                }
            }
        }

        #endregion

        #region Public methods

        /// <summary>
        /// add new station AADT
        /// </summary>
        public void Add()
        {
            // Inserts all six values, including Factor and ADTDate, which makes it the only writer
            // of those two columns. It does not touch edit state, so AddEndEdit wraps it for new
            // rows.
            using (DbConnection conn = ConnectionProvider.CreateConnection(true))
            {
                conn.Open();

                using (DbCommand comm = conn.CreateCommand())
                {
                    comm.CommandType = CommandType.StoredProcedure;
                    comm.CommandText = "TCOUNT_AADTInsert";
                    comm.AddParameterWithValue("@ID", _StationID);
                    comm.AddParameterWithValue("@Year", _AADTData.AADTYear);
                    comm.AddParameterWithValue("@AADT", _AADTData.AADT);
                    comm.AddParameterWithValue("@Factor", _AADTData.Factor);
                    comm.AddParameterWithValue("@ADTDate", _AADTData.ADTDate);
                    comm.AddParameterWithValue("@Source", _AADTData.Source);
                    
                    comm.ExecuteNonQuery();
                }
            }
        }

        /// <summary>
        /// delete current station aadt
        /// </summary>
        public void Delete()
        {
            using (DbConnection conn = ConnectionProvider.CreateConnection(true))
            {
                conn.Open();

                using (DbCommand comm = conn.CreateCommand())
                {
                    comm.CommandType = CommandType.StoredProcedure;
                    comm.CommandText = "TCOUNT_AADTDelete";
                    // The delete is keyed by the current StationID and AADTYear, not by the
                    // snapshot taken in BeginEdit, so a year changed mid-edit selects the row with
                    // the new year.
                    comm.AddParameterWithValue("@ID", StationID);
                    comm.AddParameterWithValue("@year", AADTYear);

                    comm.ExecuteNonQuery();
                }
            }
        }

        public bool IsDirty()
        {
            // Returns false outside an edit even if values differ from the database. Inside an
            // edit, it returns true when any of the five struct fields differs from the snapshot.
            return _InEdit && !_AADTData.Equals(_UndoData);
        }

        #region private Load methods
        private void Load(int stationID, int year)
        {
            using (DbConnection conn = ConnectionProvider.CreateConnection(true))
            {
                conn.Open();

                using (DbCommand comm = conn.CreateCommand())
                {
                    comm.CommandText = "TCOUNT_GetAADT";
                    comm.CommandType = CommandType.StoredProcedure;
                    comm.AddParameterWithValue("@ID", stationID);
                    comm.AddParameterWithValue("@Year", year);

                    // Only the first row is read. AADT and Source are taken from it, while Factor
                    // and ADTDate stay at their defaults of 0 and DateTime.MinValue.
                    using (DbDataReader reader = comm.ExecuteReader(CommandBehavior.SingleRow))
                    {
                        if (reader.Read())
                        {
                            _StationID = stationID;
                            _AADTData.AADTYear = year;
                            _AADTData.AADT = (int)reader["AADT"];
                            _AADTData.Source = reader["Source"].ToString();
                        }
                        reader.Close();
                    }
                }
                conn.Close();
            }
        }

        private void Load(int stationID, int year, int aadt, decimal factor, DateTime adtDate, string source)
        {
            StationID = stationID;
            AADTYear = year;
            AADT = aadt;
            Factor = factor;
            ADTDate = adtDate;
            Source = source;
        }
        #endregion

        #region Database

        /// <summary>
        /// saves the state of the current instance to database.
        /// </summary>
        public void Save()
        {
            // The update sends only AADT and Source, keyed by station and the year held when the
            // edit began (the current year outside an edit). Edits to
            // Factor or ADTDate are written only by Add.
            using (DbConnection conn = ConnectionProvider.CreateConnection(true))
            {
                conn.Open();

                using (DbCommand comm = conn.CreateCommand())
                {
                    comm.CommandType = CommandType.StoredProcedure;
                    comm.CommandText = "TCOUNT_AADTUpdate";
                    comm.AddParameterWithValue("@ID", _StationID);
                    comm.AddParameterWithValue("@Year", _InEdit ? _UndoData.AADTYear : _AADTData.AADTYear);
                    comm.AddParameterWithValue("@AADT", _AADTData.AADT);
                    comm.AddParameterWithValue("@Source", _AADTData.Source);
                    comm.ExecuteNonQuery();
                }

            }
        }

        #endregion

        #region Object and Equal methods
        public override bool Equals(object obj)
        {
            return Equals(obj as StationAADT);
        }

        public bool Equals(StationAADT other)
        {
            // Identity is the station and year only, so two instances with different AADT values
            // but the same pair are equal. The other != null check passes through the overloaded
            // operators and ends in their object casts, so it does not recurse without end.
            return other != null
                   && _StationID.Equals(other._StationID)
                   && _AADTData.AADTYear.Equals(other._AADTData.AADTYear);
        }

        #region Operators

        [DebuggerStepThrough]
        public static bool operator ==(StationAADT lhs, StationAADT rhs)
        {
            // Casting to object compares references directly and keeps this operator from calling
            // itself.
            if ((object)lhs != null)
                return lhs.Equals(rhs);
            return (object)rhs == null;
        }

        [DebuggerStepThrough]
        public static bool operator !=(StationAADT lhs, StationAADT rhs)
        {
            return !(lhs == rhs);
        }

        #endregion

        #region GetHashCode

        [DebuggerStepThrough]
        public override int GetHashCode()
        {
            // This stays consistent with Equals because it hashes the same two values; for
            // example, station 5 and year 2020 give 5 ^ 2020 = 2017. Since both values are
            // settable, an instance must not have them changed while it sits in a hashed
            // collection.
            return _StationID.GetHashCode() ^ _AADTData.AADTYear.GetHashCode();
        }
       
        #endregion

        [DebuggerStepThrough]
        public override string ToString()
        {
            // For AADT 1500, year 2020 and station 7 this gives "AADT 1500 for the year of 2020 on
            // StationID 7".
            return string.Format("AADT {0} for the year of {1} on StationID {2}", _AADTData.AADT, _AADTData.AADTYear, _StationID);
        }

        #endregion

        #region PropertyChanges

        /// <summary>
        /// The attribute keeps the event's delegate field out of serialization, so subscribers are
        /// not serialized along with the object.
        /// </summary>
        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void OnPropertyChanged(string propertyName)
        {
            // Copying to a local means a handler removed between the null check and the call
            // cannot cause a NullReferenceException.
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
            // A second BeginEdit during an edit is ignored, so the snapshot always holds the
            // values from the first call.
            if (!_InEdit)
            {
                _UndoData = _AADTData;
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
                // The struct copy restores all five fields at once but writes the field directly,
                // so no PropertyChanged is raised for the reverted values.
                _AADTData = _UndoData;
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
                // Save runs before _InEdit is cleared so that the update is keyed by the
                // snapshot's year. If Save throws, the edit stays open with its snapshot intact.
                Save();
                _UndoData = new AADTData();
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
                // Use this instead of EndEdit for a row not yet in the database. It inserts rather
                // than updates, then resets edit state the same way.
                Add();
                _UndoData = new AADTData();
                _InEdit = false;
            }
        }

        #endregion

        #endregion
    }
}
