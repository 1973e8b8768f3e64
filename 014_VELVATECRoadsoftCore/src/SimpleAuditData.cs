/*
 * Holds one audit entry: an action, a time and two user names. It can be built directly, from a
 * DataRow, or from the first row of a DataTable. Every constructor and DataRow path ends in the
 * four-argument Load, which writes the fields directly, so loading raises no change notifications;
 * only the property setters do. Two entries are equal when their action and time match and their
 * names match without regard to case, and each entry formats to a one-line summary.
 */
using System;
using System.ComponentModel;
using System.Data;
using DALRINOR.Common.Extensions.PCL;

namespace VELVATEC.Roadsoft.Core
{
    [TypeConverter(typeof(SimpleAuditDataConverter))]
    public partial class SimpleAuditData
    : INotifyPropertyChanged
    {
        private DateTime _Date;
        private string _RSUserName;
        private string _UserName;
        private AuditAction _Action;

        /// <summary>
        /// Leaves every field at its default: Date is DateTime.MinValue, both names are null and
        /// Action holds the enum's zero value.
        /// </summary>
        public SimpleAuditData() { }

        public SimpleAuditData(AuditAction action, DateTime date, string rsUserName, string winUserName)
        {
            Load(action, date, rsUserName, winUserName);
        }

        public SimpleAuditData(DataRow row, string actionColumnName, string dateColumnName, string rsUserColumnName, string winUserColumnName)
        {
            if (row == null)
            {
                throw new ArgumentNullException("row", "Parameter 'row' can not be null.");
            }

            Load(row, actionColumnName, dateColumnName, rsUserColumnName, winUserColumnName);
        }

        public SimpleAuditData(DataTable table, string actionColumnName, string dateColumnName, string rsUserColumnName, string winUserColumnName)
        {
            if (table == null)
            {
                throw new ArgumentNullException("table", "Parameter 'table' can not be null.");
            }

            // Only the first row is ever read, so an empty table throws instead of producing an
            // entry filled with defaults.
            if (table.Rows.Count <= 0)
            {
                throw new ArgumentException("Table is empty.");
            }

            Load(table.Rows[0], actionColumnName, dateColumnName, rsUserColumnName, winUserColumnName);
        }

        public AuditAction Action
        {
            get
            { return _Action; }

            set
            {
                if (_Action != value)
                {
                    _Action = value;
                    OnPropertyChanged("Action");
                }
            }
        }

        public DateTime Date
        {
            get
            { return _Date; }

            set
            {
                if (_Date != value)
                {
                    _Date = value;
                    OnPropertyChanged("Date");
                }
            }
        }

        public string RSUserName
        {
            get
            { return _RSUserName; }

            set
            {
                // The != test is an ordinal, case-sensitive comparison, so changing only the case
                // of a name raises PropertyChanged even though Equals treats both values as equal.
                if (_RSUserName != value)
                {
                    _RSUserName = value;
                    OnPropertyChanged("RSUserName");
                }
            }
        }

        public string UserName
        {
            get
            { return _UserName; }

            set
            {
                if (_UserName != value)
                {
                    _UserName = value;
                    OnPropertyChanged("UserName");
                }
            }
        }

        /// <summary>
        /// Assigns the backing fields rather than the properties, so no PropertyChanged event fires
        /// for values loaded here.
        /// </summary>
        public void Load(AuditAction action, DateTime date, string rsUserName, string winUserName)
        {
            _Action = action;
            _Date = date;
            _RSUserName = rsUserName;
            _UserName = winUserName;
        }
        

        /// <summary>
        /// The action arrives already typed here, while the date and both names are read from the
        /// named columns of the row.
        /// </summary>
        public void Load(DataRow row, AuditAction action, string dateColumnName, string rsUserColumnName, string winUserColumnName)
        {
            DateTime date = row[dateColumnName].ToValueOrDefault<DateTime>();
            string rsUserName = row[rsUserColumnName].ToSafeString();
            string winUserName = row[winUserColumnName].ToSafeString();

            Load(action, date, rsUserName, winUserName);
        }

        public void Load(DataRow row, string actionColumnName, string dateColumnName, string rsUserColumnName, string winUserColumnName)
        {
            // Converts the action column to an AuditAction and then defers to the overload above,
            // so both DataRow paths read the date and names the same way.
            AuditAction action = row[actionColumnName].ToValueOrDefault<AuditAction>();
            Load(row, action, dateColumnName, rsUserColumnName, winUserColumnName);
        }

        /// <summary>
        /// The attribute applies to the event's compiler-generated delegate field, which keeps
        /// subscribers out of any serialized form.
        /// </summary>
        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;
        protected virtual void OnPropertyChanged(string propertyName)
        {
            // Copying the delegate to a local means a subscriber removed between the null test and
            // the call cannot cause a null dereference.
            var handler = PropertyChanged;
            if (handler != null) handler(this, new PropertyChangedEventArgs(propertyName));
        }

        #region Equality Members

        public override bool Equals(object obj)
        {
            // The as cast yields null for any object that is not a SimpleAuditData, and the typed
            // overload then returns false.
            return Equals(obj as SimpleAuditData);
        }

        public bool Equals(SimpleAuditData other)
        {
            // The cast to object makes the null test a reference check, because using the
            // overloaded == here would call back into Equals.
            return ((object)other) != null && (_Action == other._Action &&
                                    _Date == other._Date &&
                                    StringExtensions.EqualsIgnoreCase(_RSUserName, other._RSUserName) &&
                                    StringExtensions.EqualsIgnoreCase(_UserName, other._UserName));
        }

        //Equality
        public static bool operator ==(SimpleAuditData lhs, SimpleAuditData rhs)
        {
            // Two null references count as equal, while null against a non-null entry does not.
            if (((object)lhs) == null)
            {
                return (((object)rhs) == null);
            }
            return lhs.Equals(rhs);
        }

        //Inequality
        public static bool operator !=(SimpleAuditData lhs, SimpleAuditData rhs)
        {
            return !(lhs == rhs);
        }

        public override int GetHashCode()
        {
            // Names are left out because Equals compares them without regard to case.
            unchecked
            {
                // The unchecked block lets the multiplication wrap on overflow instead of
                // throwing, and entries that are equal share Action and Date, so their hashes
                // match.
                return (_Action.GetHashCode() * 397) ^ _Date.GetHashCode();
            }
        }

        #endregion

        #region Overrides and Interface Implementations

        public override string ToString()
        {
            // The month abbreviation follows the current culture, and a null name is written as
            // empty text.
            return string.Format("{0} {1} by {2}/{3}", _Action.ToString(), _Date.ToString("MMM dd yyyy"), _RSUserName, _UserName);
        }
        #endregion
    }
}
