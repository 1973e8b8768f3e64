using System;
using System.ComponentModel;
using System.Data;
using System.Data.Common;
using System.Diagnostics;
using DALRINOR.Common.DB.PCL;
using DALRINOR.Common.Extensions.PCL;
using static VELVATEC.Roadsoft.TrafficCount.OM.DAL;
using DALRINOR.Common.DB.PCL.DALUtils;
using static DALRINOR.Common.Extensions.PCL.DbExtensions;


namespace VELVATEC.Roadsoft.TrafficCount.OM
{
    /// <summary>
    /// Class definition for StationADT.  StationADT contains the ADT information
    /// for a station.
    /// </summary>
    public class StationADT : INotifyPropertyChanged, IEditableObject
    {
        #region data structure
        /// <summary>
        /// The data structure comprising a station ADT properties.
        /// </summary>
        public struct ADTData
        {
            /// <summary>
            /// The fields are all value types, so assigning the struct copies every field.
            /// BeginEdit and CancelEdit depend on that copy for undo.
            /// </summary>
            public DateTime ADTDate;
            public int ADT;
            public bool Actual;
            public int CountID;
        }
        #endregion

        #region fields

        /// <summary>
        /// fields for the station ADT object
        /// </summary>
        private int _StationID;

        /// <summary>
        /// Whether we are in edit mode or not
        /// </summary>
        private bool _InEdit;

        /// <summary>
        /// current data
        /// </summary>
        private ADTData _ADTData;

        /// <summary>
        /// backup data
        /// </summary>
        private ADTData _UndoData;

        #endregion

        #region Public static method


        /// <summary>
        /// static method for getting all the ADT data for a station
        /// </summary>
        /// <param name="stationID">station to grab the ADT data from</param>
        /// <returns>list of ADT</returns>
        public static BindingList<StationADT> GetStationADTs(int stationID)
        {
            //create and fill the binding list with the ADT data
            var stationADTList = new BindingList<StationADT>();

            // Each column is read as text and parsed. A DBNull in ADT, ADTDate or Actual throws
            // FormatException; only StationCountID may be null.
            foreach (DataRow dataRow in DALUtils.Procs
                .GetDataTable(OMDAL.ConnectionProvider,
                "dbo.TCOUNT_GetADTByStation",
                "@ID", stationID)
                .Rows)
            {
                int adt = int.Parse(dataRow["ADT"].ToString());
                var adtDate = DateTime.Parse(dataRow["ADTDate"].ToString());
                var actual = bool.Parse(dataRow["Actual"].ToString());

                // A null StationCountID becomes -1, so CountID holds -1 for readings with no
                // linked count.
                var countID = dataRow["StationCountID"] == DBNull.Value ? -1 : int.Parse(dataRow["StationCountID"].ToString());

                // This constructor goes through the property setters. No handler is attached yet,
                // so no PropertyChanged is raised.
                var stationADT = new StationADT(stationID, adtDate, adt, actual, countID);
                stationADTList.Add(stationADT);
            }

            return stationADTList;
        }

        #endregion

        #region Constructors

        /// <summary>
        /// StationADT constructor
        /// </summary>
        /// <param name="stationID">station id to grab from database</param>
        /// <param name="date">date of ADT to grab</param>
        public StationADT(int stationID, DateTime date)
        {
            // This path reads only ADT and Actual from the row. CountID stays at 0, not -1.
            Load(stationID, date);
        }

        /// <summary>
        /// StationADT constructor
        /// </summary>
        /// <param name="stationID">station id to grab from database</param>
        /// <param name="date">date of ADT to grab</param>
        /// <param name="ADT">adt value</param>
        /// <param name="actual">if is actual value</param>
        /// <param name="countID">count id associated with adt</param>
        public StationADT(int stationID, DateTime date, int ADT, bool actual, int countID)
        {
            Load(stationID, date, ADT, actual, countID);
        }

        #endregion

        #region Public properties

        /// <summary>
        /// ADT property
        /// </summary>
        [DisplayName("ADT")]
        public int ADT
        {
            [DebuggerStepThrough]
            get { return _ADTData.ADT; }

            set
            {
                if (_ADTData.ADT != value)
                {
                    _ADTData.ADT = value;
                    OnPropertyChanged("ADT");
                }
            }
        }

        /// <summary>
        /// This is the text form for binding. Text that does not parse as an int is ignored: "12a"
        /// leaves an ADT of 1500 unchanged.
        /// </summary>
        [DisplayName("ADT")]
        public string ADTString
        {
            get { return ADT.ToString(); }
            set
            {
                int result = 0;
                if (int.TryParse(value, out result))
                {
                    ADT = result;
                }
            }
        }

        /// <summary>
        /// Station ADT date
        /// </summary>
        public DateTime ADTDate
        {
            [DebuggerStepThrough]
            get { return _ADTData.ADTDate; }
            set
            {
                if (_ADTData.ADTDate != value)
                {
                    _ADTData.ADTDate = value;
                    OnPropertyChanged("ADTDate");
                }
            }
        }

        /// <summary>
        /// Whether it is the actual value or not
        /// </summary>
        public bool Actual
        {
            [DebuggerStepThrough]
            get { return _ADTData.Actual; }
            set
            {
                if (_ADTData.Actual != value)
                {
                    _ADTData.Actual = value;
                    OnPropertyChanged("Actual");
                }
            }
        }

        /// <summary>
        /// station id associated with station adt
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

        public int CountID
        {
            [DebuggerStepThrough]
            get { return _ADTData.CountID; }
            set
            {
                if (_ADTData.CountID != value)
                {
                    _ADTData.CountID = value;
                    OnPropertyChanged("CountID");
                }
            }
        }

        #endregion

        #region Public methods

        /// <summary>
        /// add new station ADT
        /// </summary>
        public void Add()
        {
            StationADTDAL.Create(this);
        }

        /// <summary>
        /// delete current station adt
        /// </summary>
        public void Delete()
        {
            // The row is chosen by station and date, the same pair that Equals compares.
            Procs.ExecuteNonQuery(OMDAL.ConnectionProvider,
                                  "dbo.TCOUNT_ADTDelete",
                                  "@ID", StationID,
                                  "@adtDate", ADTDate);
        }

        public bool IsDirty()
        {
            return _InEdit && !_ADTData.Equals(_UndoData);
        }

        #region private Load methods

        private void Load(int stationID, DateTime date)
        {
            // The row is looked up by station and date; the date passed in is kept as ADTDate.
            DataRow dataRow = Procs.GetDataRow(OMDAL.ConnectionProvider,
                                               "dbo.TCOUNT_GetADT",
                                           "@ID",
                                           stationID,
                                           "@Date",
                                           date);

            _StationID = stationID;
            _ADTData.ADTDate = date;
            _ADTData.ADT = int.Parse(dataRow["ADT"].ToString());
            _ADTData.Actual = bool.Parse(dataRow["Actual"].ToString());
        }

        private void Load(int stationID, DateTime date, int adt, bool actual, int countID)
        {
            StationID = stationID;
            ADTDate = date;
            ADT = adt;
            Actual = actual;
            CountID = countID;
        }
        #endregion

        #region Database

        /// <summary>
        /// saves the state of the current instance to database.
        /// </summary>
        public void Save()
        {
            // The update is keyed by station and the current ADTDate, so editing the date points
            // the update at the row for the new date. CountID is not sent.
            Procs.ExecuteNonQuery(OMDAL.ConnectionProvider,
                                               "dbo.TCOUNT_ADTUpdate",
                                               "@ID", _StationID,
                                               "@Date", _ADTData.ADTDate,
                                               "@ADT", _ADTData.ADT,
                                               "@Actual", _ADTData.Actual);
        }

        #endregion

        #region Object and Equal methods

        #region Equality
   
        public override bool Equals(object obj)
        {
            return Equals(obj as StationADT);
        }

        /// <summary>
        /// Identity is station plus date only. Two readings for the same day with different ADT,
        /// Actual or CountID compare equal.
        /// </summary>
        public bool Equals(StationADT other)
        {
            return other != null && _StationID.Equals(other._StationID) && _ADTData.ADTDate.Equals(other._ADTData.ADTDate);
        }

        #region Operators

        [DebuggerStepThrough]
        public static bool operator ==(StationADT lhs, StationADT rhs)
        {
            // The casts to object stop this operator from calling itself on the null checks.
            if ((object)lhs != null) return lhs.Equals(rhs);
            return (object)rhs == null;
        }

        [DebuggerStepThrough]
        public static bool operator !=(StationADT lhs, StationADT rhs)
        {
            return !(lhs == rhs);
        }

        #endregion

        [DebuggerStepThrough]
        public override int GetHashCode()
        {
            return _StationID.GetHashCode() ^ _ADTData.ADTDate.GetHashCode();
        }

        
        #endregion

        [DebuggerStepThrough]
        public override string ToString()
        {
            return string.Format("ADT {0} for the date of {1} on StationID {2}", _ADTData.ADT, _ADTData.ADTDate, _StationID);
        }

        #endregion

        #region PropertyChanges

        /// <summary>
        /// Keeps subscribers out of the serialized state.
        /// </summary>
        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void OnPropertyChanged(string propertyName)
        {
            // The local copy keeps the null check and the call on the same delegate, even if the
            // last subscriber detaches in between.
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
            // Repeated BeginEdit calls are ignored, so the first snapshot survives until the
            // session ends.
            if (!_InEdit)
            {
                _UndoData = _ADTData;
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
                // The snapshot is restored straight into the field, so no PropertyChanged is
                // raised for the restored values.
                _ADTData = _UndoData;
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
                // Save runs before the flag is cleared. If it throws, the object stays in edit and
                // CancelEdit can still roll back.
                Save();
                _UndoData = new ADTData();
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
                // New rows must end here rather than in EndEdit, because EndEdit updates an
                // existing row instead of inserting one.
                Add();
                _UndoData = new ADTData();
                _InEdit = false;
            }
        }

        #endregion

        #endregion
    }
}
