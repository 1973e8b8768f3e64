using System;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using VELVATEC.Roadsoft.Core;
using DALRINOR.Common.WinForms.BindingLists;
using VELVATEC.Common.DB.DALUtils;
using VELVATEC.Common.DB.TSQL;
using DALRINOR.Common.DB.PCL;
using DALRINOR.Entity.Storage.TSQL;
using System.Data.Common;
using DALRINOR.Common.Extensions.PCL;

namespace VELVATEC.Roadsoft.TrafficCount
{
    /// <summary>
    ///     Represents the average daily traffic of a traffic station
    /// </summary>

    [Serializable]
    public class StationADT : System.ComponentModel.INotifyPropertyChanged, System.ComponentModel.IEditableObject
    {


        /// <summary>
        ///     Struct for <see cref="Actual" />, <see cref="ADT" />, <see cref="ADTDate" />, <see cref="CountID" />
        /// </summary>
        public struct ADTData
        {
            /// <summary>
            /// <see cref="ADTDate" />
            /// </summary>
            public DateTime ADTDate;

            /// <summary>
            /// <see cref="ADT" />
            /// </summary>
            public int ADT;

            /// <summary>
            /// <see cref="Actual" />
            /// </summary>
            public bool Actual;
        
            /// <summary>
            /// <see cref="CountID" />
            /// </summary>
            public int CountID;
        }

        /// <summary>
        /// Get the <see cref="StationADT">ADTs</see> of a station
        /// </summary>
        /// <param name="stationID">Station identifier</param>
        /// <returns></returns>
        public static SortableBindingList<StationADT> GetStationADTs(int stationID)
        {
            // Items are added in the order the procedure returns rows.
            var emps = new SortableBindingList<StationADT>();

            DataTable dt = Procs.GetDataTable(CoreUtils.GlobalUserInfo.ConnectionInfo, "dbo.TCOUNT_GetADTByStation", "@ID", stationID);


            foreach (DataRow row in dt.Rows)
            {
                // Parsed via text, so any integer column type is accepted. A NULL becomes "" and
                // throws FormatException.
                int adt = int.Parse(row["ADT"].ToString());
                // The date goes to text and back under the current culture. Any time part is kept,
                // and it matters for equality and for delete.
                DateTime dateTime = DateTime.Parse(row["ADTDate"].ToString());
                // bool.Parse accepts the "True"/"False" text that a bit column gives. A NULL
                // throws.
                bool isActual = bool.Parse(row["Actual"].ToString());
                // A missing count ID is stored as -1.
                int countID = row["StationCountID"] == System.DBNull.Value ? -1 : int.Parse(row["StationCountID"].ToString());
                var stationADT = new StationADT(stationID, dateTime, adt, isActual, countID);
                emps.Add(stationADT);
            }

            return emps;
        }

        /// <summary>
        /// Initialize an instance of <see cref="StationADT"/> passing in <paramref name="stationID"/>,
        /// loading the <see cref="ADT"/> of the given date
        /// </summary>
        /// <param name="stationID">Traffic station ID</param>
        /// <param name="date">Date</param>
        public StationADT(int stationID, DateTime date)
        {
            // Station, date, ADT and Actual are filled here. CountID keeps its default of 0.
            this.Load(stationID, date);
        }

       

        /// <summary>
        /// Initialize an instance of <see cref="StationADT"/> passing in <paramref name="stationID"/> and
        /// all properties
        /// </summary>
        /// <param name="stationID">Traffic station ID</param>
        /// <param name="date">Date</param>
        /// <param name="ADT">ADT</param>
        /// <param name="actual">Actual</param>
        /// <param name="countID">CountID</param>
        public StationADT(int stationID, DateTime date, int ADT, bool actual, int countID)
        {
            // Values pass through the setters, each raising PropertyChanged on change.
            this.Load(stationID, date, ADT, actual, countID);
        }

        #region Properties

        /// <summary>
        ///     Gets or sets the ADT for this station
        /// </summary>
        [DisplayName("ADT")]
        public int ADT
        {
            get { return _ADTData.ADT; }
            set
            {
                // The event is raised only when the value actually changes.
                if (_ADTData.ADT != value) { _ADTData.ADT = value; OnPropertyChanged("ADT"); }
            }
        }

        /// <summary>
        ///     Gets or sets the ADT for this station
        /// </summary>
        [DisplayName("ADT")]
        public string ADTString
        {
            get { return ADT.ToString(); }
            set
            {
                int iValue = 0;
                // Non-numeric text is ignored and the previous ADT is kept.
                if (!int.TryParse(value, out iValue))
                {
                    return;
                }

                ADT = iValue;
            }
        }


        /// <summary>
        ///     Gets or sets the ADT date for this station
        /// </summary>
        public DateTime ADTDate
        {
            get { return _ADTData.ADTDate; }
            set
            {
                if (_ADTData.ADTDate != value) { _ADTData.ADTDate = value; OnPropertyChanged("ADTDate"); }
            }
        }

        /// <summary>
        ///     Gets or sets whether the ADT for this station is an actual one
        /// </summary>
        public bool Actual
        {
            get { return _ADTData.Actual; }
            set
            {
                if (_ADTData.Actual != value) { _ADTData.Actual = value; OnPropertyChanged("Actual"); }
            }
        }

        /// <summary>
        ///     Gets or sets the Station identifier
        /// </summary>
        public int StationID
        {
            get { return _StationID; }
            set
            {
                if (_StationID != value) { _StationID = value; OnPropertyChanged("StationID"); }
            }
        }

        /// <summary>
        ///     Gets or sets the count identifier
        /// </summary>
        public int CountID
        {
            get { return _ADTData.CountID; }
            set
            {
                if (_ADTData.CountID != value) { _ADTData.CountID = value; OnPropertyChanged("CountID"); }
            }
        }

        #endregion


        #region Methods
        /// <summary>
        ///     Add a <see cref="StationADT"/> as per current property state.
        /// </summary>
        public void Add()
        {
            // This inserts every field, including CountID, which may be the -1 given to rows with
            // no count ID.
            Procs.ExecuteNonQuery(CoreUtils.GlobalUserInfo.ConnectionInfo, "dbo.TCOUNT_ADTInsert", "@ID", _StationID, "@adtDate", _ADTData.ADTDate, "@ADT", _ADTData.ADT, "@Actual", _ADTData.Actual, "@CountID", _ADTData.CountID);
        }

        /// <summary>
        ///     Delete the given station ADT
        /// </summary>
        public void Delete()
        {
            // The row to delete is identified by station and the full date-time value.
            Procs.ExecuteNonQuery(CoreUtils.GlobalUserInfo.ConnectionInfo, "dbo.TCOUNT_ADTDelete", "@ID", this.StationID, "@adtDate", this.ADTDate);
        }

        /// <summary>
        /// Check whether current instance has been modified since the last save.
        /// </summary>
        /// <returns><c>False</c> if current instance has unsaved modifications.</returns>
        public bool IsDirty()
        {
            return this._ADTData.Equals(this._UndoData);
        }


        /// <summary>
        ///     Load station ADT
        /// </summary>
        /// <param name="stationID">StationID</param>
        /// <param name="date">Date</param>
        private void Load(int stationID, DateTime date)
        {
            DataRow row = Procs.GetDataRow(CoreUtils.GlobalUserInfo.ConnectionInfo, "dbo.TCOUNT_GetADT", "@ID", stationID, "@Date", date);

            // The station and date come from the arguments. Only ADT and Actual are read from the
            // row.
            this._StationID = stationID;
            this._ADTData.ADTDate = date;
            if (row != null)
            {
                this._ADTData.ADT = int.Parse(row["ADT"].ToString());
                this._ADTData.Actual = bool.Parse(row["Actual"].ToString());
            }
        }

        /// <summary>
        ///     Load a station ADT
        /// </summary>
        /// <param name="stationID"><see cref="StationID"/></param>
        /// <param name="date"><see cref="ADTDate"/></param>
        /// <param name="adt"><see cref="ADT"/></param>
        /// <param name="actual"><see cref="Actual"/></param>
        /// <param name="countID"><see cref="CountID"/></param>
        private void Load(int stationID, DateTime date, int adt, bool actual, int countID)
        {

            this.StationID = stationID;
            this.ADTDate = date;
            this.ADT = adt;
            this.Actual = actual;
            this.CountID = countID;
        }

       
    /// <summary>
    ///     Get the latest station ADT
    /// </summary>
    /// <param name="stationID">StationID</param>
    public ADTData GetLatestDate(int stationID)
        {
            ADTData data = new ADTData();
            data.ADT = 0;
            // These defaults are returned when no row is found: ADT 0 and DateTime.MinValue.
            data.ADTDate = DateTime.MinValue;

            DataRow dr = Procs.GetDataRow(CoreUtils.GlobalUserInfo.ConnectionInfo, "dbo.TCOUNT_GetADTLatestDate", "@ID", stationID);
            if (dr != null)
            {
                // This also sets the station ID on this instance, besides the returned data.
                this._StationID = stationID;
                data.ADT = int.Parse(dr["ADT"].ToString());
                data.ADTDate = DateTime.Parse(dr["ADTDate"].ToString());
            }

            return data;
        }


        /// <summary>
        ///     Save the station ADT
        /// </summary>
        public void Save()
        {
            // The row to update is identified by station and date. CountID is not passed.
            Procs.ExecuteNonQuery(CoreUtils.GlobalUserInfo.ConnectionInfo, "dbo.TCOUNT_ADTUpdate", "@ID", this._StationID, "@Date", this._ADTData.ADTDate, "@ADT", this._ADTData.ADT, "@Actual", this._ADTData.Actual);

        }

        #endregion

        #region IEqualable

        /// <summary>
        ///     Determines whether the specified <see cref="Object" /> is equal to the current <see cref="StationADT" />.
        /// </summary>
        /// <param name="obj">The <see cref="Object" /> to compare with the current <see cref="StationADT" />.</param>
        /// <returns><c>true</c> if objects are equal; otherwise <c>false</c></returns>
        public override bool Equals(object obj)
        {
            return this.Equals(obj as StationADT);
        }

        /// <summary>
        ///     Determines whether the specified <see cref="StationADT" /> is equal to the current <see cref="StationADT" />.
        /// </summary>
        /// <param name="other">
        ///     The <see cref="StationADT" /> to compare with the current <see cref="StationADT" />.
        /// </param>
        /// <returns><c>true</c> if objects are equal; otherwise <c>false</c></returns>
        public bool Equals(StationADT other)
        {
            if (other == null)
                return false;

            // Identity is station plus the exact DateTime. Values that differ only in time of day
            // are not equal.
            return this._StationID.Equals(other._StationID) &&
                this._ADTData.ADTDate.Equals(other._ADTData.ADTDate);

        }

        /// <summary>
        ///     Determines whether two <see cref="StationADT" /> instances are equal.
        /// </summary>
        /// <param name="lhs">One object </param>
        /// <param name="rhs">Another object</param>
        /// <returns><c>true</c> if objects are equal; otherwise <c>false</c></returns>
        [DebuggerStepThrough()]
        public static bool operator ==(StationADT lhs, StationADT rhs)
        {
            // Check if both objects are null reference.
            if ((object)lhs == null) return (object)rhs == null;

            // Check if one object is a null reference.
            return lhs.Equals(rhs);
        }

        /// <summary>
        ///     Determines whether two <see cref="StationADT" /> instances are not equal.
        /// </summary>
        /// <param name="lhs">One object </param>
        /// <param name="rhs">Another object</param>
        /// <returns><c>true</c> if objects are not equal; otherwise <c>false</c></returns>
        [DebuggerStepThrough()]
        public static bool operator !=(StationADT lhs, StationADT rhs)
        {
            return !(lhs == rhs);
        }

        /// <summary>
        ///     Serves as a hash function for this type.
        /// </summary>
        [DebuggerStepThrough()]
        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        /// <summary>
        ///     Return the information about this <see cref="StationADT" /> object as a string representation
        /// </summary>
        /// <returns></returns>
        [DebuggerStepThrough()]
        public override string ToString()
        {
            return string.Format("ADT {0} for the date of {1} on StationID {2}", this._ADTData.ADT, this._ADTData.ADTDate, this._StationID);
        }
        #endregion



        #region INotifyPropertyChanged

        /// <summary>
        /// Occurs when a property changes
        /// </summary>
        [field: NonSerialized()]
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Called when a property changes
        /// </summary>
        /// <param name="propertyName">The name of property that has changed</param>
        protected virtual void OnPropertyChanged(string propertyName)
        {

            // The handler is copied to a local so a concurrent unsubscribe cannot null it between
            // the check and the call.
            System.ComponentModel.PropertyChangedEventHandler handler = PropertyChanged;


            if (handler != null) handler(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
        }

        #endregion


        #region IEditable
        /// <summary>
        /// Occurs when a property changes
        /// </summary>
        event System.ComponentModel.PropertyChangedEventHandler System.ComponentModel.INotifyPropertyChanged.PropertyChanged
        {
            // Forwards to the public event, so both subscription paths share handlers.
            add { PropertyChanged += value; }
            remove { PropertyChanged -= value; }
        }

        /// <summary>
        ///     Adds or transfers the property values from the edit buffer
        /// </summary>
        /// <remarks>
        ///     <para>
        ///         Support for <see cref="System.ComponentModel.IEditableObject.BeginEdit" />
        ///     </para>
        ///     <para>
        ///         This provides a scratch location to save changes to data before moving the data from the edit buffer
        ///         onto the active object. If the user makes changes to the object's data and decides to discard the changes
        ///         before
        ///         committing those changes, the object's original data can then be retrieved from this scratch location.
        ///     </para>
        /// </remarks>
        public void BeginEdit()
        {
            // Repeated BeginEdit calls keep the first snapshot.
            if (!this._InEdit)
            {
                // The struct copy gives a snapshot independent of later edits.
                this._UndoData = this._ADTData;
                this._InEdit = true;
            }
        }

        /// <summary>
        ///     End the copying of data to the edit buffer and discard any changes
        /// </summary>
        /// <remarks>
        ///     <para>
        ///         Support for <see cref="System.ComponentModel.IEditableObject.CancelEdit" />
        ///     </para>
        ///     <para>
        ///         This method must be called when the user wants to discard any recent changes made after performing
        ///         an <see cref="System.ComponentModel.IEditableObject.BeginEdit" />.
        ///     </para>
        /// </remarks>
        /// <seealso cref="System.ComponentModel.IEditableObject.BeginEdit" />
        /// <seealso cref="System.ComponentModel.IEditableObject.EndEdit" />
        public void CancelEdit()
        {
            if (this._InEdit)
            {
                // Restores by field assignment, so no PropertyChanged is raised.
                this._ADTData = this._UndoData;
                this._InEdit = false;
            }
        }

        /// <summary>
        ///     End the copying of data to the editable buffer and accept any changes
        /// </summary>
        /// <remarks>
        ///     <para>
        ///         Support for <see cref="System.ComponentModel.IEditableObject.EndEdit" />
        ///     </para>
        /// </remarks>
        /// <seealso cref="System.ComponentModel.IEditableObject.BeginEdit" />
        /// <seealso cref="System.ComponentModel.IEditableObject.CancelEdit" />
        public void EndEdit()
        {
            if (this._InEdit)
            {
                // If Save throws, the edit state and snapshot remain, so CancelEdit can still
                // undo.
                this.Save();
                this._UndoData = new ADTData();
                this._InEdit = false;
            }
        }

        /// <summary>
        ///     End the copying of data to the editable buffer and add the instance as new
        /// </summary>
        /// <seealso cref="System.ComponentModel.IEditableObject.BeginEdit" />
        /// <seealso cref="System.ComponentModel.IEditableObject.CancelEdit" />
        public void AddEndEdit()
        {
            if (this._InEdit)
            {
                // Inserts instead of updating. It is used for records not yet in the database.
                this.Add();
                this._UndoData = new ADTData();
                this._InEdit = false;
            }
        }
        #endregion

        /// <summary>
        /// Kept outside ADTData, so CancelEdit never restores the station ID.
        /// </summary>
        int _StationID;
        // Flags if the data has changed since loaded, or since the last call to BeginEdit
        // If _InEdit is false but _StationID > 0 then the StationADT has not changed since database load or the last
        // call to EndEdit
        bool _InEdit;
        ADTData _ADTData;
        ADTData _UndoData;
    }
}
