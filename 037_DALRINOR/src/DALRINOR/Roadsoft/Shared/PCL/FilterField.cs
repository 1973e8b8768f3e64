/*
 * Describes one filterable field whose definition comes from a row in a filter-definition table
 * named by the caller, plus the lookup values offered for it. The static loaders check the table
 * name, run a query, and pass each row through LoadFromDataRow into the full constructor, which
 * splits the comma-separated operator list. GetLookupData builds lookup values on demand from a
 * numeric range, a dialog marker or an SQL query, and keeps the result in _LookupData unless the
 * no-cache flag is set. Dispose releases that cached table under a lock and raises Disposing and
 * Disposed. Equality and hashing depend only on runtime type and ID.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using DALRINOR.Common.DB.PCL;
using DALRINOR.Common.Extensions.PCL;

namespace DALRINOR.Roadsoft.Shared.PCL
{
    /// <summary>
    /// DebuggerDisplay reads the protected DebugOperators property, so the debugger shows the
    /// operator list as one comma-joined string.
    /// </summary>
    [Serializable]
    [DebuggerDisplay("DisplayGroup={DisplayGroup}, Name={Name}, Format={Format}, Type={Type}, Operators={DebugOperators}, Columns={Columns}")]
    public class FilterField : IDisposable, IEquatable<FilterField>
    {
        private bool _AllowMultipleValues;
        private byte _Columns;
        private string _Description;
        private string _DisplayGroup;
        private bool _DontCacheLookupSource;
        private FilterFieldFormat _Format;
        private short _ID;
        private bool _LimitToList;
        /// <summary>
        /// Filled only by GetLookupData and released by Dispose; every caller of GetLookupData gets
        /// this same instance while it stays cached.
        /// </summary>
        private DataTable _LookupData;
        private string _LookupSource;
        private string _Name;
        /// <summary>
        /// Built by splitting the operators string on commas, with empty entries dropped.
        /// </summary>
        private List<string> _Operators;
        private string _Table;
        private FilterFieldType _Type;

        /// <summary>
        /// Returns one FilterField for each row of the named table, ordered by DisplayGroup and
        /// then FieldDescription; an empty table gives an empty list. The query reads WITH
        /// (NOLOCK).
        /// </summary>
        public static List<FilterField> GetFilterFields(string tableName)
        {
            var TempList = new List<FilterField>();
            var sql = $"SELECT ID, FieldName, FieldTable, FieldDescription, FieldType, FieldFormat, Columns, LimitToList, " +
                $"AllowMultValues, Operators, DisplayGroup, RecordSource, DontCacheRecordsource FROM {CheckTableName(tableName)} WITH (NOLOCK) ORDER BY DisplayGroup, FieldDescription";

            using (var dt = DALUtils.Inline.GetDataTable(SharedDAL.OM.ConnectionProvider, sql, null))
            {
                foreach (DataRow row in dt.Rows)
                {
                    var temp = FilterField.LoadFromDataRow(row);
                    TempList.Add(temp);
                }
            }
            return TempList;
        }

        /// <summary>
        /// Same column list and ordering as GetFilterFields, but keeps only rows whose FieldTable
        /// contains CustomFields anywhere, matched by LIKE.
        /// </summary>
        public static List<FilterField> GetCustomFieldFilterFields(string tableName)
        {
            var TempList = new List<FilterField>();
            // The table name is interpolated straight into the SQL text, which is why it passes
            // through CheckTableName first.
            var sql = $"SELECT ID, FieldName, FieldTable, FieldDescription, FieldType, FieldFormat, Columns, LimitToList, " +
                $"AllowMultValues, Operators, DisplayGroup, RecordSource, DontCacheRecordsource FROM {CheckTableName(tableName)} WHERE FieldTable LIKE '%CustomFields%' ORDER BY DisplayGroup, FieldDescription";

            using (var dt = DALUtils.Inline.GetDataTable(SharedDAL.OM.ConnectionProvider, sql, null))
            {
                foreach (DataRow row in dt.Rows)
                {
                    var temp = FilterField.LoadFromDataRow(row);
                    TempList.Add(temp);
                }
            }
            return TempList;
        }

        /// <summary>
        /// Accepts only letters, digits, underscores, dots and square brackets, with at least one
        /// character. For example, "dbo.[Filters]" passes, while null, an empty string or any name
        /// containing a space or semicolon throws ArgumentException before any SQL is built.
        /// </summary>
        private static string CheckTableName(string tableName)
        {
            if (tableName == null || !Regex.IsMatch(tableName, @"^[A-Za-z0-9_\.\[\]]+$"))
            {
                throw new ArgumentException("Invalid table name: " + tableName, nameof(tableName));
            }
            return tableName;
        }

        /// <summary>
        /// Direct casts require ID to arrive as a short, FieldType, FieldFormat and Columns as
        /// bytes, and the three flags as bools. A DBNull in any of those columns throws
        /// InvalidCastException. Text columns go through ToString, and RecordSource alone goes
        /// through ToSafeString.
        /// </summary>
        private static FilterField LoadFromDataRow(DataRow row)
        {
            return new FilterField(
                (short)row["ID"],
                row["FieldName"].ToString(),
                row["FieldTable"].ToString(),
                row["FieldDescription"].ToString(),
                (FilterFieldType)(byte)row["FieldType"],
                (FilterFieldFormat)(byte)row["FieldFormat"],
                (byte)row["Columns"],
                (bool)row["LimitToList"],
                (bool)row["AllowMultValues"],
                row["Operators"].ToString(),
                row["DisplayGroup"].ToString(),
                row["RecordSource"].ToSafeString(),
                (bool)row["DontCacheRecordsource"]
                );
        }

        #region ctor

        /// <summary>
        /// Used when loading from the database; all values are stored as given. The operators
        /// string must not be null, because Split is called on it directly.
        /// </summary>
        public FilterField(short id, string name, string table, string description, FilterFieldType type, FilterFieldFormat format,
            byte columns, bool limitToList, bool allowMultipleValues, string operators, string displayGroup,
            string lookupSource, bool dontCacheLookupSource)
        {
            this._ID = id;
            this._Name = name;
            this._Table = table;
            this._Description = description;
            this._Type = type;
            this._Format = format;
            this._Columns = columns;
            this._LimitToList = limitToList;
            this._AllowMultipleValues = allowMultipleValues;
            // For example, "=,<>,,>" becomes the three entries "=", "<>" and ">".
            this._Operators = operators.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries).ToList();
            this._DisplayGroup = displayGroup;
            this._LookupSource = lookupSource;
            this._DontCacheLookupSource = dontCacheLookupSource;
        }

        /// <summary>
        /// Used for fields that do not come from a table row. ID is fixed at -1, so every such
        /// instance of the same runtime type compares equal under Equals and ==.
        /// </summary>
        public FilterField(string name, string table, string description, FilterFieldType type, FilterFieldFormat format, byte columns,
            bool limitToList, bool allowMultipleValues, string operators, string displayGroup, string lookupSource, bool dontCacheLookupSource)
        {
            _ID = -1;
            _Name = name;
            _Table = table;
            _Description = description;
            _Type = type;
            _Format = format;
            _Columns = columns;
            _LimitToList = limitToList;
            _AllowMultipleValues = allowMultipleValues;
            _Operators = operators.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries).ToList();
            _DisplayGroup = displayGroup;
            _LookupSource = lookupSource;
            _DontCacheLookupSource = dontCacheLookupSource;
        }
        #endregion ctor

        #region Methods

        /// <summary>
        /// Rebuilds the data when nothing is cached or caching is turned off; otherwise it returns
        /// the cached table. If the lookup source is null or empty and nothing is cached, the
        /// result is null. With caching off, each call replaces _LookupData with a freshly built
        /// table.
        /// </summary>
        public DataTable GetLookupData()
        {
            if (_LookupData == null || _DontCacheLookupSource)
            {
                if (!_LookupSource.IsNullOrEmpty())
                {
                    try
                    {
                        // The prefix check ignores case, so "RANGE:" is treated the same as
                        // "range:".
                        if (_LookupSource.StartsWith("range:", StringComparison.OrdinalIgnoreCase))
                        {
                            // The six characters removed are "range:", leaving
                            // "start,end,increment". Fewer than three parts or non-numeric text
                            // throws, and the catch below wraps that exception.
                            var parts = _LookupSource.Remove(0, 6).Split(new char[] { ',' });
                            int start = int.Parse(parts[0]);
                            int end = int.Parse(parts[1]);
                            int increment = int.Parse(parts[2]);
                            _LookupData = new DataTable();
                            _LookupData.Columns.Add("Val", typeof(int));
                            // A do-while loop adds the start value even when it already exceeds
                            // end. For example, "range:1,10,3" gives rows 1, 4, 7 and 10, and the
                            // loop stops once start becomes 13. An increment of zero or less
                            // yields only the start row, which prevents an endless loop.
                            do
                            {
                                DataRow newRow = _LookupData.NewRow();
                                newRow["Val"] = start;
                                _LookupData.Rows.Add(newRow);
                                start += increment;
                            } while (increment > 0 && start <= end);
                        }
                        else if (RequiresDialog)
                        {
                            _LookupData = new DataTable();
                            _LookupData.Columns.Add("Val", typeof(string));
                            DataRow newRow = _LookupData.NewRow();
                            newRow["Val"] = _LookupSource;
                            _LookupData.Rows.Add(newRow);
                        }
                        else
                        {
                            // Any other non-empty source is treated as SQL text and run against
                            // the shared connection provider.
                            _LookupData = DALUtils.Inline.GetDataTable(SharedDAL.OM.ConnectionProvider, _LookupSource, null);
                            // For Date-format fields, DateTime columns are cut down to the date
                            // part in place, so a value of 14:30 on a given day becomes midnight
                            // of that day. Values that are empty or cannot be parsed are left
                            // unchanged.
                            if (Format == FilterFieldFormat.Date)
                            {
                                foreach (DataColumn column in _LookupData.Columns)
                                {
                                    if (column.DataType == typeof(DateTime))
                                    {
                                        foreach (DataRow row in _LookupData.Rows)
                                        {
                                            var valStr = row[column].ToSafeString();
                                            DateTime date;
                                            if (!valStr.IsNullOrEmpty() && DateTime.TryParse(valStr, out date))
                                            {
                                                row[column] = date.Date;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        // Every failure inside the branch is rethrown as a general Exception that
                        // keeps the original exception as its inner exception and adds the lookup
                        // source to the message.
                        throw new Exception("Exception retrieving the lookup data for the filter field." + Environment.NewLine +
                            "Lookup source=" + _LookupSource, ex);
                    }
                }
            }
            return _LookupData;
        }

        #endregion Methods

        #region Properties

        public virtual bool AllowMultipleValues
        {
            get { return _AllowMultipleValues; }
            protected set { _AllowMultipleValues = value; }
        }

        public virtual byte Columns
        {
            get { return _Columns; }
            protected set { _Columns = value; }
        }

        public virtual string Description
        {
            get { return _Description; }
            set { _Description = value; }
        }

        public virtual string DisplayGroup
        {
            get { return _DisplayGroup; }
            protected set { _DisplayGroup = value; }
        }

        public bool DontCacheRecordSource
        {
            get { return _DontCacheLookupSource; }
            protected set { _DontCacheLookupSource = value; }
        }

        public virtual FilterFieldFormat Format
        {
            get { return _Format; }
            protected set { _Format = value; }
        }

        public virtual short ID
        {
            get { return _ID; }
            protected set { _ID = value; }
        }

        public virtual bool LimitToList
        {
            get { return _LimitToList; }
            protected set { _LimitToList = value; }
        }

        public string LookupSource
        {
            get { return _LookupSource; }
            protected set { _LookupSource = value; }
        }

        public virtual string Name
        {
            get { return _Name; }
            protected set { _Name = value; }
        }

        /// <summary>
        /// Returns the live list rather than a copy, so callers that add or remove entries change
        /// this field's operators.
        /// </summary>
        public List<string> Operators
        {
            get { return _Operators; }
        }

        /// <summary>
        /// The setter replaces the whole operator list using the same comma split as the
        /// constructors.
        /// </summary>
        protected virtual string DebugOperators
        {
            get { return string.Join(",", _Operators); }
            set { _Operators = value.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries).ToList(); }
        }

        public bool RequiresDialog
        {
            // Calls EndsWith directly on the lookup source, so the source must not be null when
            // this is read.
            get { return _LookupSource.EndsWith("..."); }
        }

        public virtual string Table
        {
            get { return _Table; }
            protected set { _Table = value; }
        }

        public virtual FilterFieldType Type
        {
            get { return _Type; }
            protected set { _Type = value; }
        }
        #endregion Properties

        #region IDisposable Members/Implementation

        /// <summary>
        /// Marked field-level NonSerialized so that subscribed handlers are not serialized along
        /// with the field.
        /// </summary>
        [field: NonSerialized()]
        public event EventHandler Disposed;
        [field: NonSerialized()]
        public event EventHandler Disposing;

        //	Used to detect calls to Dispose.
        //	need a seperate non-public object to ensure threadsafe disposal	
        //	implements _DisposeLock to avoid the race-condition of checking the boolean,
        //	and then starting to do work while another thread has got in before
        //	the 1st call has set the boolean to true. implement double-dispose check
        //	IsDisposed() to ensure that other methods re-throw the right ObjectDisposedException,
        //	lock object and prevents us from needing to add locks to all methods to check IsDisposed as well.
        [NonSerialized()]
        private bool _Disposed;

        [NonSerialized()]
        private bool _IsDisposing;

        /// <summary>
        /// Created lazily during the first Dispose call. It is protected so that derived classes
        /// can lock on the same object.
        /// </summary>
        [NonSerialized()]
        protected Object _DisposeLock;

        /// <summary>
        /// Makes sure the Disposing event is raised at most once for this instance.
        /// </summary>
        [NonSerialized()]
        private bool _OnDisposingRaised;

        [Browsable(false)]
        public bool IsDisposed
        {
            get { return _Disposed; }
        }

        [Browsable(false)]
        public bool IsDisposing
        {
            [DebuggerStepThrough()]
            get { return _IsDisposing; }
            [DebuggerStepThrough()]
            protected set { _IsDisposing = value; }
        }

        #region IDisposable Pattern

        /// <summary>
        /// Cleanup runs through Dispose(true). The instance is then removed from the finalization
        /// queue.
        /// </summary>
        public void Dispose()
        {
            //	Dispose(bool disposing) executes in two distinct scenarios.
            //	In both cases, resource cleanup class MUST be threadsafe,
            //	IOW, if Dispose() is called by multiple threads, resources
            //	may be disposed only ONCE without failure.
            //			
            //	If disposing equals true, the method has been called directly 
            //	or indirectly by a user's code. Managed and unmanaged resources
            //	can be disposed.
            //	If disposing equals false, the method has been called by the 
            //	runtime from inside the finalizer and you should not reference 
            //	other objects. Only unmanaged resources can be disposed.
            Dispose(true);

            //	Take this object off the finalization queue to prevent finalization code for this object
            //	from executing a second time.
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// An explicit interface implementation that forwards to the public Dispose, so both call
        /// paths behave the same.
        /// </summary>
        void IDisposable.Dispose()
        {
            Dispose();
        }

        protected virtual void Dispose(bool disposing)
        {
            //	invoke dispose logic here, or if _disposing, else clean up unmananged res and allow to remain un-disposed
            if (disposing)
            {
                //	Dispose() was called to manually clean up resources.
                if (_Disposed.Equals(true))
                {
                    return;
                }

                // CompareExchange installs a new lock object only if none exists yet, so threads
                // that race here all end up locking the same instance.
                Interlocked.CompareExchange(ref _DisposeLock, new object(), null);
                lock (_DisposeLock)
                {
                    _IsDisposing = true;

                    // Disposing is raised while _IsDisposing is true and before _LookupData is
                    // released, so handlers can still read the cached data.
                    OnDisposing();

                    //	cleanup managed members in order as required
                    try
                    {
                        // The cached table is disposed and then set to null, so a later
                        // GetLookupData call would rebuild it rather than return a disposed table.
                        if (_LookupData != null)
                        {
                            _LookupData.Dispose();
                            _LookupData = null;
                        }
                    }
                    catch (Exception ex)
                    {
                        // The exception is written to Trace and not rethrown, so the flags below
                        // are still set and Disposed is still raised.
                        Trace.WriteLine("Swallowed exception (" + ex.GetType().Name + ") disposing of _LookupData: " +
                            ex.ToHumanReadableString(), typeof(FilterField).Name);
                    }

                    //	Should be set to true ONLY when resource cleanup completes successfully.
                    _Disposed = true;
                    // Both flags are updated before OnDisposed runs, so Disposed handlers see
                    // IsDisposed as true and IsDisposing as false.
                    _IsDisposing = false;

                    OnDisposed();
                }
            }
            else
            {
                //	Dispose() was called by the finalizer and parameter value 'disposing'
                //	was passed the value false, so only unmanaged resources should be disposed.

                //	If disposing is false, the method has been called by the runtime from 
                //	inside the finalizer and you should not reference (access) other managed objects,
                //	as they already have been garbage collected.

                //	Cleanup only unmananged resources here.

                //	Finalize() should be considered an exception handler to ensure that exceptions do not
                //	propogate to the finalizer thread, so please swallow caught exceptions.
            }
        }

        protected virtual void OnDisposed()
        {
            // The handler is copied to a local first, so an unsubscribe on another thread between
            // the null check and the call cannot cause a null invocation.
            var handler = Disposed;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }

        protected virtual void OnDisposing()
        {
            // Returns early after the first raise, so Disposing fires once even if it is called
            // again.
            if (_OnDisposingRaised)
            {
                return;
            }
            var handler = Disposing;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
            _OnDisposingRaised = true;
        }

        #endregion IDispose Pattern

        #endregion IDisposable Members/Implementation

        #region IEquatable<FilterField> Members

        public override bool Equals(object obj)
        {
            // A null argument or an object of another type becomes null through "as", which the
            // typed overload treats as not equal.
            return Equals(obj as FilterField);
        }

        public bool Equals(FilterField other)
        {
            // The runtime types must match exactly, so a derived instance never equals a base
            // FilterField with the same ID. No other field is compared.
            return (!ReferenceEquals(other, null) && GetType().Equals(other.GetType()) && ID.Equals(other.ID));
        }

        /// <summary>
        /// Two null references are equal; a null on the left is equal only to a null on the right;
        /// otherwise the call goes to the typed Equals.
        /// </summary>
        public static bool operator ==(FilterField lhs, FilterField rhs)
        {
            if (ReferenceEquals(lhs, null))
            {
                return ReferenceEquals(rhs, null);
            }
            return lhs.Equals(rhs);
        }

        /// <summary>
        /// Defined as the negation of ==, so the null rules above apply here too.
        /// </summary>
        public static bool operator !=(FilterField lhs, FilterField rhs)
        {
            return (!(lhs == rhs));
        }

        /// <summary>
        /// Hashes only the ID, which keeps it consistent with Equals: equal fields always share an
        /// ID and therefore a hash.
        /// </summary>
        public override int GetHashCode()
        {
            return ID.GetHashCode();
        }

        #endregion IEquatable<FilterField> Members

        #region Object Overrides

        /// <summary>
        /// Produces, for example, "12: Crash Date - [Crash.CrashDate]" for ID 12, description
        /// "Crash Date", table "Crash" and name "CrashDate".
        /// </summary>
        public override string ToString()
        {
            return string.Format("{0}: {1} - [{2}.{3}]", _ID, _Description, _Table, _Name);
        }

        #endregion Object Overrides
    }
}
