using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Text;

using DALRINOR.Common.Extensions.PCL;
using DALRINOR.Roadsoft.Shared.PCL;

namespace VELVATEC.Roadsoft.Core.Filter
{
    /// <summary>
    /// Stores the filter criteria for filters on the road layers. The Filter takes the passed in field which contains the
    /// roadsoft database specific fieldname and displayname, the sql operator for use with the specified values, the group the criteria
    /// is applicable to, and a an optional list of display values which are the values to display to the user in the filters.
    /// This class also provides functions to return a sql portion of the where clause for this particular Filter instance.
    /// </summary>
    public class FilterCriteria : IDisposable, INotifyPropertyChanged, IEquatable<FilterCriteria>
    {
        #region Private Date Members

        private byte _CriteriaGroup;
        private List<string> _DisplayValues;
        private FilterField _Field;
        private string _Operator;
        private List<string> _Values;
        [NonSerialized]
        private bool _Disposed;
        [NonSerialized]
        private bool _IsDisposing = false;

        [NonSerialized]
        protected object _DisposeLock;
        [NonSerialized]
        private bool _OnDisposingRaised = false;

        #endregion

        #region Public Properties

        /// <summary>
        /// The filter group number that this Filter determines inclusion within. Filters in the same group are ANDed together and
        /// Filters separated by 1 or more groups are OR'ed together.
        /// </summary>
        public byte CriteriaGroup
        {
            get
            {
                return _CriteriaGroup;
            }
            set
            {
                if (_CriteriaGroup != value)
                {
                    _CriteriaGroup = value;
                    this.OnPropertyChanged("CriteriaGroup");
                }
            }
        }

        /// <summary>
        /// Gets or sets the list of display values that are to be used to show user representation of the selected filters.
        /// </summary>
        public List<string> DisplayValues
        {
            get
            {
                return _DisplayValues;
            }
            set
            {
                // Lists are compared by reference, so assigning a different list with the same
                // contents still raises the change.
                if (_DisplayValues == value) return;

                _DisplayValues = value;
                // This raises the change for the derived string property, which is what displays
                // bind to.
                this.OnPropertyChanged("DisplayValuesAsString");
            }
        }

        /// <summary>
        /// Gets the list of display values as a string suitable for inclusion in a list display. If the operator used is a like operator
        /// then the delimiter is "and" otherwise it is an "or".
        /// </summary>
        public string DisplayValuesAsString
        {
            get
            {
                string vals = string.Empty;
                if (_DisplayValues != null && _DisplayValues.Count > 0)
                {
                    // Operator must be non-null whenever display values exist. Contains("LIKE")
                    // also matches NOT LIKE, so both join with " and ", while "=" with ["a","b"]
                    // shows "a or b".
                    if (this.Operator.ToUpper().Contains("LIKE" ))
                    {
                        vals = string.Join(" and ", _DisplayValues);
                    }
                    else
                    {
                        vals = string.Join(" or ", _DisplayValues);
                    }
                }

                return vals;
            }
        }

        /// <summary>
        /// The filter field this Filter applies to.
        /// </summary>
        public FilterField Field
        {
            get { return _Field; }
        }

        /// <summary>
        /// Gets the field name of the specific field that this filter applies to.
        /// </summary>
        public string FieldName
        {
            get { return _Field.Description; }
        }

        /// <summary>
        /// Gets or sets the current Sql operator being used for this filter.
        /// </summary>
        public string Operator
        {
            get { return _Operator; }
            set
            {
                if (_Operator != value)
                {
                    _Operator = value;
                    OnPropertyChanged("Operator");
                }
            }
        }

        /// <summary>
        /// Gets the part of the sql where clause that this filter is represented by.
        /// </summary>
        public string SqlWhereString
        {
            get
            {
                // These table fields ignore Operator and Values; rows are selected by the table's
                // Include flag, giving e.g. "#roadfilter.Include=1".
                if (StringExtensions.EqualsIgnoreCase(this.Field.Table, "#savedfilter") ||
                    StringExtensions.EqualsIgnoreCase(this.Field.Table, "#roadfilter")
                    || StringExtensions.EqualsIgnoreCase(this.Field.Table, "#manroadnet"))
                {
                    return string.Format("{0}.Include=1", this.Field.Table);
                }

                // prmp and ctrlmp values are ranges encoded as "number~min~max". They are built
                // separately, and Operator is ignored for them.
                if (StringExtensions.EqualsIgnoreCase(this.Field.Name, "prmp"))
                {
                    return SqlWhereString_PrMpRange;
                }

                if (StringExtensions.EqualsIgnoreCase(this.Field.Name, "ctrlmp"))
                {
                    return SqlWhereString_CtrlMpRange;
                }

                string currentOperator = this.Operator.ToUpper();

                //if it's an IN type query with more than between values then combine the IN and EQU to NOT IN statement
                //otherwise leave alone as it's much more efficient
                if (this.Values.Count > 1)
                {
                    if (currentOperator == "=" || currentOperator == "<>")
                    {
                        if (currentOperator == "=")
                            currentOperator = "IN";
                        if (currentOperator == "<>")
                            currentOperator = "NOT IN";
                    }
                }

                //special cases of year and empty mp summary fields...don't wrap with table...
                if (this.Field.Name.StartsWith("year(", StringComparison.OrdinalIgnoreCase)
                    || this.Field.Name.StartsWith("(Emp-Bmp)", StringComparison.OrdinalIgnoreCase))
                {
                    return string.Format("{0} {1} ({2})", this.Field.Name, currentOperator, this.ValuesAsString);
                }

                string @field = string.Format("{0}.{1}", this.Field.Table, this.Field.Name);

                if (this.Field.Format == FilterFieldFormat.DateTime)
                {
                    // Style 120 yields "yyyy-mm-dd hh:mi:ss", and varchar(10) keeps only the date
                    // part. This matches the 'yyyy-MM-dd' literals built by ValuesAsString, so
                    // time of day is ignored.
                    @field = string.Format("CONVERT(varchar(10), {0}, 120)", @field);
                }

                // This matches both IN and NOT IN. It relies on the =/<> rewrite above having
                // already run.
                if (currentOperator.Contains("IN"))
                {
                    return string.Format("{0} {1} ({2})", @field, currentOperator, this.ValuesAsString);
                }
                if (currentOperator == "LIKE")
                {
                    return this.SqlWhereString_LikeNotLike;
                }
                if (currentOperator == "NOT LIKE")
                {
                    return this.SqlWhereString_LikeNotLike;
                }
                // EMPTY and NOT EMPTY take no values. Null, empty and whitespace-only text all
                // count as empty.
                if (currentOperator == "EMPTY")
                {
                    return "LTRIM(RTRIM(ISNULL(" + @field + ", '')))=''";
                }
                if (currentOperator == "NOT EMPTY")
                {
                    return "LTRIM(RTRIM(ISNULL(" + @field + ", '')))!=''";
                }

                // This is the single-value fallback, e.g. ">" with ["5"] on an Int field gives
                // "T.C > 5".
                return string.Format("{0} {1} {2}", @field, currentOperator, this.ValuesAsString);
            }
        }

        private string SqlWhereString_LikeNotLike
        {
            get
            {
                string result = string.Empty;
                string op = this.Operator.ToUpper();
                var sb = new StringBuilder();
                // ISNULL turns null columns into empty text. Without it, NOT LIKE would evaluate
                // to unknown for null rows and leave them out.
                var fieldstr = "ISNULL(" + this.Field.Table + "." + this.Field.Name + ",'')";
                if (this._Values != null && this._Values.Count > 0)
                {
                    foreach (string value in this._Values)
                    {
                        // LIKE joins its terms with OR, so any value matches. NOT LIKE joins them
                        // with AND, so no value may match. For example, NOT LIKE with ["a","b"]
                        // gives "(ISNULL(T.C,'') NOT LIKE '%a%' AND ISNULL(T.C,'') NOT LIKE
                        // '%b%')". With no values the result is an empty string.
                        if (sb.Length > 0 && op == "LIKE")
                        {
                            sb.Append(" OR ");
                        }
                        if (sb.Length > 0 && op == "NOT LIKE")
                        {
                            sb.Append(" AND ");
                        }
                        // Single quotes are doubled so each value stays one literal, and the value
                        // is matched as a substring anywhere in the column.
                        sb.Append(fieldstr + " " + op + " '%" + value.Replace("'", "''") + "%'");
                    }
                    result = "(" + sb.ToString() + ")";
                }
                return result;
            }
        }

        protected virtual string SqlWhereString_PrMpRange
        {
            get
            {
                StringBuilder sb = new StringBuilder();
                foreach (var value in this.Values)
                {
                    // Each value must have three '~'-separated parts. A missing part or
                    // non-numeric text throws.
                    string[] flds = value.Split('~');
                    int prNum = int.Parse(flds[0]);
                    decimal minMp = decimal.Parse(flds[1]);
                    decimal maxMp = decimal.Parse(flds[2]);

                    // For example, "12~1.5~3.25" gives "T.PRNo=12 AND T.MP BETWEEN 1.5 AND 3.25",
                    // where the number text is read with '.' as the decimal point. BETWEEN
                    // includes both ends.
                    string wheresegment = string.Format(CultureInfo.InvariantCulture, "{0}.PRNo={1} AND {0}.MP BETWEEN {2} AND {3}", this.Field.Table, prNum, minMp, maxMp);
                    // The first segment is left unwrapped and later ones are parenthesized, e.g.
                    // "(A OR (B))". Since AND binds tighter than OR, every segment still stays
                    // intact.
                    if (sb.Length > 0)
                    {
                        sb.Append(" OR ");
                        sb.Append(string.Format("({0})", wheresegment));
                    }
                    else
                        sb.Append(wheresegment);
                }
                return string.Format("({0})", sb.ToString());
            }
        }

        protected virtual string SqlWhereString_CtrlMpRange
        {
            get
            {
                StringBuilder sb = new StringBuilder();
                foreach (var value in this.Values)
                {
                    string[] flds = value.Split('~');
                    int prNum = int.Parse(flds[0]);
                    decimal minMp = decimal.Parse(flds[1]);
                    decimal maxMp = decimal.Parse(flds[2]);

                    // The encoding is the same as prmp, but the first number is compared against
                    // CtrlSec.
                    string wheresegment = string.Format(CultureInfo.InvariantCulture, "{0}.CtrlSec={1} AND {0}.MP BETWEEN {2} AND {3}", this.Field.Table, prNum, minMp, maxMp);
                    if (sb.Length > 0)
                    {
                        sb.Append(" OR ");
                        sb.Append(string.Format("({0})", wheresegment));
                    }
                    else
                        sb.Append(wheresegment);
                }
                return string.Format("({0})", sb.ToString());
            }
        }

        /// <summary>
        /// Gets or sets the list of values that this filter is supposed to represent.
        /// </summary>
        public List<string> Values
        {
            get
            {
                return _Values;
            }
            set
            {
                if (_Values == value) return;

                _Values = value;
                // This raises the change for ValuesAsString, the derived text, not for Values.
                this.OnPropertyChanged("ValuesAsString");
            }
        }

        /// <summary>
        /// Gets the list of values as a string suitable for inclusion in Sql where clause.
        /// </summary>
        public string ValuesAsString
        {
            get
            {
                string vals = string.Empty;
                if (_Values != null && _Values.Count > 0)
                {
                    switch (_Field.Format)
                    {
                        case FilterFieldFormat.DateTime:
                            // Dates are normalized to yyyy-MM-dd to match the CONVERT above. A
                            // value DateTime cannot parse throws.
                            vals = string.Join(",", _Values.Select(v => "'" + DateTime.Parse(v).ToString("yyyy-MM-dd") + "'"));
                            break;
                        case FilterFieldFormat.Text:
                            // Apostrophes are removed from text values, so O'Brien is compared as
                            // 'OBrien'.
                            vals = string.Join(",", _Values.Select(v => "'" + v.Replace("'", string.Empty) + "'"));
                            break;
                        case FilterFieldFormat.Float:
                        case FilterFieldFormat.Int:
                            // Non-numeric entries are dropped rather than rejected. Formats not
                            // listed here produce an empty string.
                            vals = string.Join(",", _Values.Where(IsNumericValue));
                            break;
                    }
                }

                return vals;
            }
        }
        #endregion
        #region Constructors
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="field">The filter field.</param>
        /// <param name="op">The Sql comparator/operator used for filtering of values.</param>
        /// <param name="values">The list of values used for comparison.</param>
        public FilterCriteria(FilterField field, string op, List<string> values, List<string> displayValues, byte criteriaGroup)
        {
            _Field = field;
            _Operator = op;
            _Values = values;
            _DisplayValues = displayValues;
            _CriteriaGroup = criteriaGroup;
        }


        #endregion
        #region Public Methods

        /// <summary>
        /// Creates a copy of this filter and returns it.
        /// </summary>
        /// <returns>A copy of this Filter</returns>
        public FilterCriteria Clone()
        {
            // Values must be non-null to copy. Field is the same instance in both objects, and
            // disposing either one disposes it.
            return new FilterCriteria(this.Field, this.Operator, new List<string>(this.Values), this.DisplayValues == null ? null : new List<string>(this.DisplayValues), this.CriteriaGroup);
        }

        /// <summary>
        /// Updates the list of filter values on this filter.
        /// </summary>
        /// <param name="values">The values to use for this filter.</param>
        public void UpdateValues(List<string> values, List<string> displayValues)
        {
            this.Values = values;
            this.DisplayValues = displayValues;
        }

        /// <summary>
        /// Updates the list of filter values on this filter. Uses the specifies values as the display and
        /// filter values.
        /// </summary>
        /// <param name="values"></param>
        public void UpdateValues(List<string> values)
        {
            // Both properties get the same list instance, so later edits to that list change both.
            this.UpdateValues(values, values);
        }

        #endregion

        #region Private Methods

        private static bool IsNumericValue(string value)
        {
            decimal parsed;
            // Invariant culture with NumberStyles.Float accepts "1.5" and "-2e3" but not "1,5".
            return decimal.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out parsed);
        }

        #endregion

        #region IDisposable Members

        [field: NonSerialized]
        public event EventHandler Disposed;
        [field: NonSerialized]
        public event EventHandler Disposing;

        [Browsable(false)]
        public bool IsDisposed
        {
            get { return this._Disposed; }
        }

        [Browsable(false)]
        public bool IsDisposing
        {
            get { return this._IsDisposing; }
            protected set { this._IsDisposing = value; }
        }

        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        void IDisposable.Dispose()
        {
            this.Dispose();
        }

        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                // A repeat call returns here before taking the lock.
                if (this._Disposed == true)
                {
                    return;
                }

                // The lock object is created lazily. CompareExchange ensures concurrent callers
                // all lock on the same instance.
                System.Threading.Interlocked.CompareExchange<object>(ref this._DisposeLock, new object(), null);
                lock (this._DisposeLock)
                {
                    this._IsDisposing = true;
                    // Disposing is raised before Field is released, so handlers can still read it.
                    this.OnDisposing();
                    try
                    {
                        if (this._Field != null)
                        {
                            this._Field.Dispose();
                            this._Field = null;
                        }
                    }
                    catch (Exception ex)
                    {
                        System.Diagnostics.Trace.WriteLine(string.Format("Swallowed exception ({0}) disposing of _Field: {1}", ex.GetType().Name, ex.ToHumanReadableString()), typeof(FilterCriteria).Name);
                    }
                    this._Disposed = true;
                    this._IsDisposing = false;
                    this.OnDisposed();
                }
            }
        }

        protected virtual void OnDisposed()
        {
            EventHandler handler = this.Disposed;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }

        protected virtual void OnDisposing()
        {
            // The Disposing event is raised at most once per instance.
            if (this._OnDisposingRaised)
            {
                return;
            }

            EventHandler handler = this.Disposing;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
            this._OnDisposingRaised = true;
        }

        #endregion

        #region INotifyPropertyChanged Members

        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void OnPropertyChanged(string propertyName)
        {
            PropertyChangedEventHandler handler = this.PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        event PropertyChangedEventHandler INotifyPropertyChanged.PropertyChanged
        {
            add { this.PropertyChanged += value; }
            remove { this.PropertyChanged -= value; }
        }

        #endregion

        #region IEquatable<Filter> Members

        /// <summary>
        /// Compares this instance to a specified object and returns an indication of their relative values.
        /// </summary>
        /// <param name="obj">The object to compare</param>
        /// <returns>True if this instance and value are the same type and represent the same value; otherwise, false</returns>
        public override bool Equals(object obj)
        {
            return this.Equals(obj as FilterCriteria);
        }

        /// <summary>
        /// Compares this instance to a specified object and returns an indication of their relative values.
        /// </summary>
        /// <param name="value">The object to compare</param>
        /// <returns>True if this instance and value are the same type and represent the same value; otherwise, false</returns>
        public bool Equals(FilterCriteria other)
        {
            // Values are compared by reference and DisplayValues not at all. Two criteria holding
            // equal values in separate lists are therefore unequal.
            return (other != null) && (this.GetType() == other.GetType())
                   && (this.Field == other.Field) && (this.CriteriaGroup == other.CriteriaGroup)
                   && (this.Operator == other.Operator) && (ReferenceEquals(this.Values, other.Values));
        }

        /// <summary>
        /// Returns a value indicating whether two instances are equal.
        /// </summary>
        /// <param name="lhs">The left-hand FilterField type.</param>
        /// <param name="rhs">The right-hand FilterField type.</param>
        /// <returns>True if the value of lhs is the same as the value of rhs; otherwise, false.</returns>
        public static bool operator ==(FilterCriteria lhs, FilterCriteria rhs)
        {
            if (ReferenceEquals(lhs, null))
            {
                return ReferenceEquals(rhs, null);
            }

            return lhs.Equals(rhs);
        }

        /// <summary>
        /// Returns a value indicating whether two instances are not equal.
        /// </summary>
        /// <param name="lhs">The left-hand FilterField type.</param>
        /// <param name="rhs">The right-hand FilterField type.</param>
        /// <returns>True if the value of lhs is different from the value of rhs; otherwise, false.</returns>
        public static bool operator !=(FilterCriteria lhs, FilterCriteria rhs)
        {
            return !(lhs == rhs);
        }

        /// <summary>
        /// Handles hash table operations.
        /// </summary>
        /// <returns>The hash code.</returns>
        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        #endregion

        #region Overrides

        /// <summary>
        /// Gets the string representation of this Filter. Includes the field display name, operator, 
        /// </summary>
        /// <returns>A representation of the Filter instance in string format.</returns>
        public override string ToString()
        {
            string vals = this.DisplayValuesAsString;
            // Display text longer than 50 characters is cut to 50 and "..." is appended.
            if (vals.Length > 50)
            {
                vals = vals.Substring(0, 50) + "...";
            }
            return string.Format("{0} {1} {2}", this.Field.Description, this.Operator, vals);
        }

        #endregion
    }
}
