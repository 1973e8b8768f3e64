using System;
using System.ComponentModel;
using System.Data.Common;
using System.Data;
using System.Diagnostics;
using System.Linq;
using DALRINOR.Common.DB.PCL;
using DALRINOR.Common.Extensions.PCL;
using DALRINOR.Common.WinForms.BindingLists;
using DALRINOR.Entity.Storage.TSQL;
using VELVATEC.Common.DB.DALUtils;
using VELVATEC.Roadsoft.Core;

namespace VELVATEC.Roadsoft.TrafficCount
{
    /// <summary>
    ///     Represents the annual average daily traffic of a traffic station
    /// </summary>
    [Serializable]
    public class StationAADT : System.ComponentModel.INotifyPropertyChanged, System.ComponentModel.IEditableObject
    {
        /// <summary>
        /// Get the <see cref="StationAADT">AADTs</see> of a station
        /// </summary>
        /// <param name="stationID">Station identifier</param>
        /// <returns></returns>
        public static SortableBindingList<StationAADT> GetStationAADTs(int stationID)
        {
            // Items are added in the order the procedure returns them.
            var emps = new SortableBindingList<StationAADT>();

            using (DbConnection cn = CoreUtils.GlobalUserInfo.ConnectionInfo.CreateConnection(true))
            {
                cn.Open();

                using (DbCommand cmd = cn.CreateCommand())
                {
                    cmd.CommandText = "TCOUNT_GetAADTByStation";
                    cmd.CommandType = CommandType.StoredProcedure;
                    cmd.AddParameterWithValue("@ID", stationID);



                    using (DbDataReader reader = cmd.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            // The direct cast requires an int column. A NULL AADT throws
                            // InvalidCastException.
                            int iAADT = (int)reader["AADT"];
                            // The year is parsed through its text, so any integer column type
                            // works. GetLatestYear reads the same column as smallint. A NULL year
                            // becomes "" and throws FormatException.
                            int iAADTYear = int.Parse(reader["AADTYear"].ToString());
                            string Source = reader["Source"].ToString();




                            StationAADT stationADT;
                            // When there is no ADT date, the factor is not read. The record gets
                            // factor 0 and the placeholder date 1/1/1900 midnight.
                            if (string.IsNullOrEmpty(reader["ADTDate"].ToSafeString()))
                            {

                                // "1/1/1900" reads the same whether the culture puts day or month
                                // first.
                                stationADT = new StationAADT(stationID, iAADTYear, iAADT, 0, DateTime.Parse("1/1/1900 12:00:00 AM"), Source);
                            }
                            else
                            {
                                // The direct cast requires a datetime column.
                                DateTime dt = (DateTime)reader["ADTDate"];
                                decimal Factor;
                                // A NULL or empty factor is stored as 0.
                                if (string.IsNullOrEmpty(reader["Factor"].ToSafeString()))
                                {
                                    Factor = 0;
                                }
                                else
                                {
                                    // The direct cast requires a decimal column.
                                    Factor = (decimal)reader["Factor"];
                                }
                                stationADT = new StationAADT(stationID, iAADTYear, iAADT, Factor, dt, Source);
                            }
                            emps.Add(stationADT);
                        }

                        reader.Close();
                    }
                }



                cn.Close();
            }

            return emps;
        }


        /// <summary>
        /// Initialize an instance of <see cref="StationAADT"/> populating properties via <paramref name="stationID"/>
        /// </summary>
        /// <param name="stationID">Traffic station ID</param>
        /// <param name="year">Year</param>
        public StationAADT(int stationID, int year)
        {
            // If the procedure returns no row, every field keeps its default: station 0, year 0,
            // AADT 0 and Source null.
            Load(stationID, year);
        }

        /// <summary>
        /// Initialize an instance of <see cref="StationAADT"/> passing in <paramref name="stationID"/> and
        /// all properties
        /// </summary>
        /// <param name="stationID">Traffic station ID</param>
        /// <param name="year">Year</param>
        /// <param name="AADT">AADT</param>
        /// <param name="Factor">Factor</param>
        /// <param name="ADTDate">ADT date</param>
        /// <param name="source">Source</param>
        public StationAADT(int stationID, int year, int AADT, decimal Factor, DateTime ADTDate, string source)
        {
            // Values pass through the property setters, so each changed value raises
            // PropertyChanged. No one has subscribed yet during construction.
            Load(stationID, year, AADT, Factor, ADTDate, source);
        }

        #region Properties

        /// <summary>
        ///     Gets or sets the  AADT for this station
        /// </summary>
        [DisplayName("AADT")]
        public int AADT
        {
            get { return _AADTData.AADT; }
            set
            {
                // The event is raised only on an actual change, so binding does not loop on
                // assigning the same value.
                if (_AADTData.AADT != value)
                {
                    _AADTData.AADT = value;
                    OnPropertyChanged("AADT");
                }
            }
        }

        /// <summary>
        ///     Gets or sets the  AADT for this station
        /// </summary>
        [DisplayName("AADT")]
        public string AADTString
        {
            get { return AADT.ToString(); }
            set
            {
                // Text that is not an integer is ignored and the previous value is kept. For
                // example, "12a" leaves AADT as it was.
                int iValue = 0;
                if (!int.TryParse(value, out iValue))
                {
                    return;
                }

                AADT = iValue;
            }
        }


        /// <summary>
        ///     Gets or sets the AADT year for this station
        /// </summary>
        public int AADTYear
        {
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
        ///     Gets or sets the AADT year for this station
        /// </summary>
        public string AADTYearString
        {
            get { return AADTYear.ToString(); }
            set
            {
                int iValue = 0;
                // Unparsable text leaves the year unchanged. For example, "20x4" is ignored.
                if (!int.TryParse(value, out iValue))
                {
                    return;
                }

                AADTYear = iValue;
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
                if (_StationID != value)
                {
                    _StationID = value;
                    OnPropertyChanged("StationID");
                }
            }
        }


        /// <summary>
        ///     Gets or sets the factor for this station
        /// </summary>
        public decimal Factor
        {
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

        /// <summary>
        ///     Gets or sets the ADT date for this station
        /// </summary>
        public DateTime ADTDate
        {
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

        /// <summary>
        ///     Gets or sets the source of the AADT for this station
        /// </summary>
        public string Source
        {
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


        #region Methods
        /// <summary>
        ///     Add a <see cref="StationAADT"/> as per current property state.
        /// </summary>
        public void Add()
        {
            using (DbConnection cn = CoreUtils.GlobalUserInfo.ConnectionInfo.CreateConnection(true))
            {
                cn.Open();
                using (DbCommand dbCommand = cn.CreateCommand())
                {
                    dbCommand.CommandType = CommandType.StoredProcedure;
                    dbCommand.CommandText = "TCOUNT_AADTInsert";
                    // This inserts all six fields. A record's identity is station plus year, as
                    // Equals and Delete use.
                    dbCommand.AddParameterWithValue("@ID", _StationID);
                    dbCommand.AddParameterWithValue("@Year", _AADTData.AADTYear);
                    dbCommand.AddParameterWithValue("@AADT", _AADTData.AADT);
                    dbCommand.AddParameterWithValue("@Factor", _AADTData.Factor);
                    dbCommand.AddParameterWithValue("@ADTDate", _AADTData.ADTDate);
                    dbCommand.AddParameterWithValue("@Source", _AADTData.Source);
                    dbCommand.ExecuteNonQuery();
                }
            }
        }

        /// <summary>
        ///     Delete the given station AADT
        /// </summary>
        public void Delete()
        {
            using (DbConnection cn = CoreUtils.GlobalUserInfo.ConnectionInfo.CreateConnection(true))
            {
                cn.Open();

                using (DbCommand dbCommand = cn.CreateCommand())
                {
                    dbCommand.CommandType = CommandType.StoredProcedure;
                    dbCommand.CommandText = "TCOUNT_AADTDelete";
                    // The row to delete is identified only by station and year.
                    dbCommand.AddParameterWithValue("@ID", this.StationID);
                    dbCommand.AddParameterWithValue("@year", this.AADTYear);
                    dbCommand.ExecuteNonQuery();
                }
            }
        }

        /// <summary>
        /// Check whether current instance has been modified since the last save.
        /// </summary>
        /// <returns><c>False</c> if current instance has unsaved modifications.</returns>
        public bool IsDirty()
        {
            return this._AADTData.Equals(this._UndoData);
        }



        /// <summary>
        ///     Load station AADT
        /// </summary>
        /// <param name="stationID">StationID</param>
        /// <param name="year">Year</param>
        private void Load(int stationID, int year)
        {
            using (DbConnection cn = CoreUtils.GlobalUserInfo.ConnectionInfo.CreateConnection(true))
            {
                cn.Open();

                using (DbCommand cmd = cn.CreateCommand())
                {
                    cmd.CommandText = "TCOUNT_GetAADT";
                    cmd.CommandType = CommandType.StoredProcedure;

                    cmd.AddParameterWithValue("@ID", stationID);
                    cmd.AddParameterWithValue("@Year", year);

                    // SingleRow means at most the first row is read.
                    using (DbDataReader reader = cmd.ExecuteReader(CommandBehavior.SingleRow))
                    {
                        if (reader.Read())
                        {
                            // Only station, year, AADT and Source are filled here. Factor and
                            // ADTDate stay at their defaults of 0 and DateTime.MinValue.
                            this._StationID = stationID;
                            this._AADTData.AADTYear = year;
                            this._AADTData.AADT = (int)reader["AADT"];
                            this._AADTData.Source = reader["Source"].ToString();
                        }

                        reader.Close();
                    }
                }

                cn.Close();
            }
        }

        /// <summary>
        ///     Load a station AADT
        /// </summary>
        /// <param name="stationID"><see cref="StationID"/></param>
        /// <param name="year"><see cref="AADTYear"/></param>
        /// <param name="aadt"><see cref="AADT"/></param>
        /// <param name="factor"><see cref="Factor"/></param>
        /// <param name="adtDate"><see cref="ADTDate"/></param>
        /// <param name="source"><see cref="Source"/></param>
        private void Load(int stationID, int year, int aadt, decimal factor, DateTime adtDate, string source)
        {
            this.StationID = stationID;
            this.AADTYear = year;
            this.AADT = aadt;
            this.Factor = factor;
            this.ADTDate = adtDate;
            this.Source = source;
        }


        /// <summary>
        ///     Get the latest station AADT
        /// </summary>
        /// <param name="stationID">StationID</param>
        public AADTData GetLatestYear(int stationID)
        {
            // When there is no row, the result has AADT 0, year 0 and Source null.
            AADTData data = new AADTData();
            data.AADT = 0;
            data.AADTYear = 0;

            using (DbConnection cn = CoreUtils.GlobalUserInfo.ConnectionInfo.CreateConnection(true))
            {
                cn.Open();

                using (DbCommand cmd = cn.CreateCommand())
                {
                    cmd.CommandType = CommandType.StoredProcedure;
                    cmd.CommandText = "TCOUNT_GetAADTLatestYear";

                    cmd.AddParameterWithValue("@ID", stationID);

                    using (DbDataReader reader = cmd.ExecuteReader(CommandBehavior.SingleRow))
                    {
                        if (reader.Read())
                        {
                            // This also sets the station ID on this instance, although the data is
                            // returned separately.
                            this._StationID = stationID;
                            data.AADT = (int)reader["AADT"];
                            // Unboxing requires a smallint column, and the value is then widened
                            // to int. Any other column type throws InvalidCastException.
                            data.AADTYear = (short)reader["AADTYear"];
                            data.Source = reader["Source"].ToString();
                        }

                        reader.Close();
                    }
                }

                cn.Close();
            }

            return data;
        }


        /// <summary>
        ///     Save the station AADT
        /// </summary>
        public void Save()
        {


            // The row to update is identified by station and year.
            using (DbConnection cn = CoreUtils.GlobalUserInfo.ConnectionInfo.CreateConnection(true))
            {
                cn.Open();


                using (DbCommand dbCommand = cn.CreateCommand())
                {
                    dbCommand.CommandType = CommandType.StoredProcedure;
                    dbCommand.CommandText = "TCOUNT_AADTUpdate";
                    dbCommand.AddParameterWithValue("@ID", this._StationID);
                    dbCommand.AddParameterWithValue("@Year", this._AADTData.AADTYear);
                    dbCommand.AddParameterWithValue("@AADT", this._AADTData.AADT);
                    dbCommand.AddParameterWithValue("@Source", this._AADTData.Source);

                    dbCommand.ExecuteNonQuery();
                }
            }
        }

        #endregion

        #region IEqualable

        /// <summary>
        ///     Determines whether the specified <see cref="Object" /> is equal to the current <see cref="StationAADT" />.
        /// </summary>
        /// <param name="obj">The <see cref="Object" /> to compare with the current <see cref="StationAADT" />.</param>
        /// <returns><c>true</c> if objects are equal; otherwise <c>false</c></returns>
        public override bool Equals(object obj)
        {
            return this.Equals(obj as StationAADT);
        }

        /// <summary>
        ///     Determines whether the specified <see cref="StationAADT" /> is equal to the current <see cref="StationAADT" />.
        /// </summary>
        /// <param name="other">
        ///     The <see cref="StationAADT" /> to compare with the current <see cref="StationAADT" />.
        /// </param>
        /// <returns><c>true</c> if objects are equal; otherwise <c>false</c></returns>
        public bool Equals(StationAADT other)
        {
            if (other == null)
                return false;

            // Identity is station plus year only. Two records with the same station and year but
            // different AADT values compare equal.
            return this._StationID.Equals(other._StationID) &&
                this._AADTData.AADTYear.Equals(other._AADTData.AADTYear);

        }

        /// <summary>
        ///     Determines whether two <see cref="StationAADT" /> instances are equal.
        /// </summary>
        /// <param name="lhs">One object </param>
        /// <param name="rhs">Another object</param>
        /// <returns><c>true</c> if objects are equal; otherwise <c>false</c></returns>
        [DebuggerStepThrough()]
        public static bool operator ==(StationAADT lhs, StationAADT rhs)
        {
            // Check if both objects are null reference.
            if ((object)lhs == null) return (object)rhs == null;

            // Check if one object is a null reference.
            return lhs.Equals(rhs);
        }

        /// <summary>
        ///     Determines whether two <see cref="StationAADT" /> instances are not equal.
        /// </summary>
        /// <param name="lhs">One object </param>
        /// <param name="rhs">Another object</param>
        /// <returns><c>true</c> if objects are not equal; otherwise <c>false</c></returns>
        [DebuggerStepThrough()]
        public static bool operator !=(StationAADT lhs, StationAADT rhs)
        {
            // This reuses == so that null handling stays the same for both operators.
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
        ///     Return the information about this <see cref="StationAADT" /> object as a string representation
        /// </summary>
        /// <returns></returns>
        [DebuggerStepThrough()]
        public override string ToString()
        {
            // Uses the backing fields, so it works on a default instance. Source is not part of
            // the text.
            return string.Format("AADT {0} for the year of {1} on StationID {2}", this._AADTData.AADT, this._AADTData.AADTYear, this._StationID);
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

            System.ComponentModel.PropertyChangedEventHandler handler = this.PropertyChanged;


            // The handler is copied to a local first so an unsubscribe between the check and the
            // call cannot null it.
            if (handler != null) handler(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
        }

        #endregion


        #region IEditable
        /// <summary>
        /// Occurs when a property changes
        /// </summary>
        event System.ComponentModel.PropertyChangedEventHandler System.ComponentModel.INotifyPropertyChanged.PropertyChanged
        {
            // The explicit interface event forwards to the public event, so subscribers through
            // either path share one list.
            add { this.PropertyChanged += value; }
            remove { this.PropertyChanged -= value; }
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
            // A nested BeginEdit is ignored, so the undo snapshot is the one taken on the first
            // call. Binding lists may call BeginEdit repeatedly.
            if (!this._InEdit)
            {
                // AADTData is a struct, so this assignment copies every field, and later edits do
                // not touch the snapshot.
                this._UndoData = this._AADTData;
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
                // Restoring the snapshot goes straight to the field, so no PropertyChanged is
                // raised. Bound controls may show stale values until they refresh.
                this._AADTData = this._UndoData;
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
                // Save runs first. If it throws, the object stays in edit and the snapshot is
                // kept, so CancelEdit can still restore it.
                this.Save();
                // After a successful save, the snapshot is reset to default values.
                this._UndoData = new AADTData();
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
                // Ends the edit by inserting instead of updating. It is used for records that are
                // not yet in the database.
                this.Add();
                this._UndoData = new AADTData();
                this._InEdit = false;
            }
        }
        #endregion
        /// <summary>
        /// This is a value type. Assignment copies it, and the BeginEdit and CancelEdit snapshots
        /// rely on that.
        /// </summary>
        public struct AADTData
        {
            public int AADT;
            public int AADTYear;
            public string Source;
            public decimal Factor;
            public DateTime ADTDate;
        }

        /// <summary>
        /// Kept outside AADTData, so CancelEdit never restores the station ID.
        /// </summary>
        int _StationID;
        // Flags if the data has changed since loaded, or since the last call to BeginEdit
        // If _InEdit is false but _StationID > 0 then the StationAADT has not changed since database load or the last
        // call to EndEdit
        bool _InEdit;
        AADTData _AADTData;
        AADTData _UndoData;
    }
}
