/*
 * Exposes one coordinate column of a ChartCoordHolder as a non-generic IList: the X values, the Y
 * values, or X and Y together as PointF pairs. The values themselves live in the holder's
 * ChartCoordData as doubles. Each read and write converts between that double and the column's
 * external data type with C1ChartDataConverter. The kind field picks the column, and the PointF
 * kind reads and writes X and Y together. Each path that changes data ends with
 * chartHolder.NotifyChanges. Add, Insert, Remove and RemoveAt are built from the Length setter and
 * the indexer, so they get the same conversions and notifications.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Collections;
using System.Windows.Forms;

namespace C1.Win.C1Chart
{
	/// <summary>
	/// A class which represents one array of coordinates,
    /// such as the X values, the Y values or the PointF values.
	/// </summary>
    [TypeConverterAttribute(typeof(C1ChartBase.c1ChartTypeConverter))]
    [Editor(typeof(DataEditor.ChartCoordTypeEditor), typeof(System.Drawing.Design.UITypeEditor))]
    public class ChartCoordArray : System.Collections.IList
    {

        /// <summary>
        /// Owner whose CoordData holds the arrays. The parameterless constructor leaves it null;
        /// Hole checks for that, but most other members dereference it directly.
        /// </summary>
        internal ChartCoordHolder chartHolder;
        /// <summary>
        /// Once true, writes stop replacing the external type with the type of the incoming value.
        /// It is set by assigning DataType, and at construction for the PointF kind.
        /// </summary>
        internal bool dataTypeSet;
        internal ChartCoordData.CoordKind kind;

        internal ChartCoordArray()
        {
            chartHolder = null;
        }

        internal ChartCoordArray(ChartCoordHolder holder, ChartCoordData.CoordKind coordKind)
        {
            chartHolder = holder;
            kind = coordKind;
            // PointF columns have a fixed external type, so they start out as already typed.
            if (is_xy)
                dataTypeSet = true;
        }


        #region Data

        /// <summary>
        /// The cast assumes the holder's CoordData is a ChartCoordData, which ChartCoordHolder
        /// creates in its Init.
        /// </summary>
        private ChartCoordData _Coords
        {
            get
            {
                return (ChartCoordData)chartHolder.CoordData;
            }
        }

        private bool is_xy
        {
            get
            {
                return kind == ChartCoordData.CoordKind.PointF;
            }
        }

        private Type _Type
        {
            get
            {
                // Reads and writes this kind's slot in ChartCoordData.dataTypes. The setter goes
                // through SetDataType, which also rewrites stored hole values when the hole's
                // double form changes.
                return _Coords.GetDataType(kind);
            }
            set
            {
                _Coords.SetDataType(kind, value);
            }
        }

        /// <summary>
        /// Gets or sets the external datatype
        /// </summary>
        [LocalizedDescription("Gets or sets the external datatype")]
        [Editor(typeof(DataTypeEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [RefreshProperties(RefreshProperties.Repaint)]
        public Type DataType
        {
            get
            {
                // A PointF column always reports PointF, and the setter below ignores assignments
                // for it.
                if (is_xy)
                    return typeof(PointF);
                return _Type;
            }
            set
            {
                if (!is_xy)
                {
                    _Type = value;
                    dataTypeSet = true;
                }
            }
        }


        /// <summary>
        /// Get or sets the number of elements of the ChartCoordArray
        /// </summary>
        [LocalizedDescription("Gets or sets the number of elements of the ChartCoordArray")]
        [RefreshProperties(RefreshProperties.Repaint)]
        public int Length
        {
            get
            {
                // X and Y can differ in length, so the pair view takes the longer one. For
                // example, X of length 3 and Y of length 5 gives 5, and the missing X entries read
                // as holes.
                if (is_xy)
                    return Math.Max(_Coords.GetLength(ChartCoordData.CoordKind.X), _Coords.GetLength(ChartCoordData.CoordKind.Y));

                return _Coords.GetLength(kind);
            }
            set
            {
                // Both columns are resized together, which leaves them the same length afterwards.
                if (is_xy)
                {
                    _Coords.SetLength(ChartCoordData.CoordKind.X, value);
                    _Coords.SetLength(ChartCoordData.CoordKind.Y, value);
                }
                else
                    _Coords.SetLength(kind, value);

                chartHolder.NotifyChanges();
            }
        }

        /// <summary>
		/// Gets the data hole value.
        /// </summary>
        [LocalizedDescription("Gets the data hole value.")]
        public object Hole
        {
            get
            {
                // float.MaxValue is used only when there is no holder. The holder itself reports
                // NaN when it has no group or the group has no ChartData.
                double d = float.MaxValue;
                if (chartHolder != null)
                    d = chartHolder.Hole;
                if (is_xy)
                    return C1ChartDataConverter.DoubleToFloat(d, true, false);
                // The hole is kept as a double, so a double-typed column returns it unconverted;
                // other types go through the converter.
                if (_Type.Equals(typeof(double)))
                    return d;
                C1ChartDataConverter a = new C1ChartDataConverter(d);
                return a.GetDataByType(_Type);
            }
        }

		/// <summary>
		/// returns a value indicating whether the <paramref name="value"/> parameter represents a hole in the data.
		/// </summary>
		/// <param name="value"></param>
		/// <returns></returns>
		public bool IsHole(object value)
		{
			// The stored hole is first converted to value's own runtime type and compared with it.
			// If that fails, value's double form is tested by the holder, which also counts NaN
			// and infinities as holes. value must not be null, since its runtime type is read.
			C1ChartDataConverter a2 = new C1ChartDataConverter(value);
			double dataHole = float.MaxValue;
            if (chartHolder != null)
				dataHole = chartHolder.Hole;
			C1ChartDataConverter b = new C1ChartDataConverter(dataHole);
			object c = b.GetDataByType(value.GetType());

			// DateTimes are compared by their OLE Automation date numbers instead of with Equals.
			if (c is System.DateTime && value is System.DateTime)
			{
				return ((DateTime)c).ToOADate() == ((DateTime)value).ToOADate();
			}
			if (c.Equals(value))
				return true;
			return chartHolder.IsHole(a2.DoubleVal);
		}

        /// <summary>
        /// Returns the stored double without type conversion. A position past this column's end but
        /// below Count reads as the hole, through TryGetValue.
        /// </summary>
        internal double GetDouble(int i)
        {
            if (i < 0 || i > chartHolder.Length)
                throw new ArgumentOutOfRangeException();
            if (is_xy)
                throw new ArgumentException(Localizer.GetString("Point data does not return double"));
            double x = 0;
            _Coords.TryGetValue(kind, i, ref x);
            return x;
        }

        /// <summary>
        /// Get or sets the specified element of the ChartCoordArray
        /// </summary>
        [LocalizedDescription("Get or sets the specified element of the ChartCoordArray")]
        [RefreshProperties(RefreshProperties.Repaint)]
        public object this[int index]
        {
            get
            {
                if (index < 0 || index > chartHolder.Length)
                    throw new ArgumentOutOfRangeException();
                if (is_xy)
                {
                    return _Coords.GetPoint(index).ToPointF();
                }

                // The stored double is boxed in the column's external type, so a column typed
                // DateTime hands back DateTime objects.
                double x = 0;
                _Coords.TryGetValue(kind, index, ref x);
                C1ChartDataConverter a = new C1ChartDataConverter(x);
                return a.GetDataByType(_Type);
            }
            set
            {
                if (index < 0 || index > chartHolder.Length)
                    throw new ArgumentOutOfRangeException();

                // Whole arrays go through CopyDataIn, not through a single element.
                if (value is System.Array)
                    throw new ArgumentException(Localizer.GetString("Array types are not valid in this case"));

                if (is_xy)
                {
                    if (!(value is System.Drawing.PointF))
                        throw new ArgumentException(Localizer.GetString("PointF required"));
                    DataPoint cc = new DataPoint((System.Drawing.PointF)value);
                    _Coords.SetPoint(cc, index);
                }
                else
                {
                    // Any boxed value is reduced to a double through the converter before it is
                    // stored.
                    C1ChartDataConverter a = new C1ChartDataConverter(0d);
                    a.AssignValue(value);
                    double x = a.DoubleVal;

                    // The first untyped write fixes the column's type. Writing a DateTime to a
                    // fresh X column makes later reads ask the converter for DateTime.
                    if (!dataTypeSet)
                        _Type = value.GetType();
                    // TrySetValue pads the array with holes up to index when needed. Its false
                    // result for an index it rejects is ignored here.
                    _Coords.TrySetValue(kind, index, x);
                }
                chartHolder.NotifyChanges();
            }
        }

        /// <summary>
		/// copy the data out of anything
        /// </summary>
        /// <param name="o"></param>
        /// <returns></returns>
        public bool CopyDataIn(object o)
        {
			// null clears the column(s); any non-null value must be an array.
			if (!(o is System.Array) &&
				o != null )
			{
				throw new ArgumentException(Localizer.GetString("An array is required"));
			}

			if (is_xy)
            {
                PointF[] a = null;
                if (o != null)
                {
                    if (!(o is PointF[]))
						throw new ArgumentException(Localizer.GetString("PointF array required"));
                    a = (PointF[])o;
                }
                // Replaces both X and Y with equal-length arrays taken from the points, or clears
                // both when a is null.
                _Coords.SetPointFs(a);
            }
            else
            {
                if (o != null)
                {
                    C1ChartDataConverter a = new C1ChartDataConverter(o);
                    // Any element type the converter accepts is stored as a fresh double array.
                    // The array's element type becomes the column type unless a type was already
                    // set.
                    _Coords.SetValues(kind, a.DoubleValArray);
                    if (!dataTypeSet)
                        _Type = o.GetType().GetElementType();
                }
                else
                {
                    _Coords.SetValues(kind, null);
                }
            }

            chartHolder.NotifyChanges();
            return true;
        }

        /// <summary>
		/// Gives the copy of the data held in the ChartCoordArray
        /// </summary>
        /// <returns></returns>
        public object CopyDataOut()
        {
            // Pairs are padded with holes up to the longer column. For a single column the result
            // is null when it holds no array.
            if (is_xy)
                return _Coords.GetPointFs();

            double[] a = _Coords.GetValues(kind);
            object o = null;
			if (a != null)
			{
				C1ChartDataConverter b = new C1ChartDataConverter(a);
				o = b.GetDataByType(_Type);
			}
            return o;
        }

        /// <summary>
		/// Gives the copy of the data held in the ChartCoordArray converted to type <paramref name="t"/>.
        /// </summary>
        /// <param name="t"></param>
        /// <returns></returns>
        public object CopyDataOut(Type t)
        {
            if (is_xy)
            {
				// For PointF columns t is only checked; the result is a PointF array either way.
				if (!t.Equals(typeof(PointF)) &&
					!t.Equals(typeof(PointF[])))
                {
                    throw new ArgumentException(Localizer.GetString("PointF or PointF array type required"));
                }
                return _Coords.GetPointFs();
            }

            double[] a = _Coords.GetValues(kind);
            object o = null;
            if (a != null)
            {
                // Unlike the parameterless overload, the doubles are converted to t, not to the
                // column's stored type.
                C1ChartDataConverter b = new C1ChartDataConverter(a);
                o = b.GetDataByType(t);
            }
            return o;
        }

        /// <summary>
        /// Replaces both X and Y whatever this column's kind is.
        /// </summary>
        internal bool SetCoords(DataPoint[] c)
        {
            _Coords.SetPoints(c);
            return true;
		}
		
		internal DataPoint[] GetCoords()
		{
			return _Coords.GetPoints();
		}

        /// <summary>
        /// The PointF kind has no axis name and yields an empty string.
        /// </summary>
        internal string AxisName
        {
            get
            {
                string name=string.Empty;
                switch (kind)
                {
                    case ChartCoordData.CoordKind.X:
                        name = "X";
                        break;
                    case ChartCoordData.CoordKind.Y:
                        name = "Y";
                        break;
                }
                return name;
            }
        }
		
		#endregion

		public override string ToString()
        {
            // The namespace is stripped, giving for example "Length=3;Type=Double".
            string typeString = this.DataType.ToString();
            int i = typeString.LastIndexOf('.');
            if (i >= 0)
                typeString = typeString.Substring(i + 1);
            return "Length=" + this.Length.ToString() + ";Type=" + typeString;
        }

        #region IList Members

        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        public bool IsFixedSize
        {
            get { return false; }
        }

        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        public bool IsReadOnly
        {
            get { return false; }
        }

        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        public int Count
        {
            get { return Length; }
        }

        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        public bool IsSynchronized
        {
            get { return false; }
        }

        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        public object SyncRoot
        {
            get { return this; }
        }

        /// <summary>
        /// Length is grown first, so the new slot starts as a hole and the indexer accepts the last
        /// index. For the PointF kind both columns grow to the longer length plus one.
        /// </summary>
        public int Add(object value)
        {
            Length++;
            this[Length - 1] = value;
            return Length - 1;
        }

        public void Clear()
        {
            // SetLength with 0 stores a null array, not an empty one.
            Length = 0;
        }

        /// <summary>
        /// Elements are compared as converted objects with Equals, so a boxed int never matches an
        /// element of a double-typed column.
        /// </summary>
        public bool Contains(object value)
        {
            int n = Length;
            for (int i = 0; i < n; i++)
            {
                if (this[i].Equals(value))
                    return true;
            }
            return false;
        }

        public int IndexOf(object value)
        {
            int n = Length;
            for (int i = 0; i < n; i++)
            {
                if (this[i].Equals(value))
                    return i;
            }
            return -1;
        }

        /// <summary>
        /// Grows by one, shifts the tail right starting from the end, then writes the value.
        /// Example: n = 3 and index = 1 gives this[3] = this[2], then this[2] = this[1], and the
        /// loop stops at i = 1 before this[1] = value.
        /// </summary>
        public void Insert(int index, object value)
        {
            int n = Length;
            if (index < 0 || index > n)
                throw new ArgumentOutOfRangeException();

            Length = n + 1;

            for (int i = n; i > 0; i--)
            {
                if (i <= index)
                    break;
                this[i] = this[i - 1];
            }
            this[index] = value;
        }

        /// <summary>
        /// Only the first match is removed. From that point each element takes its successor, and
        /// the final slot is then cut off. Example: removing b from [a, b, c] sets this[1] = c,
        /// skips i = 2, and shrinks to [a, c].
        /// </summary>
        public void Remove(object value)
        {
            int n = Length;
            bool flag = false;
            for (int i = 0; i < n; i++)
            {
                if (!flag && this[i].Equals(value))
                    flag = true;

                if (flag && i != n - 1)
                    this[i] = this[i + 1];
            }
            if (flag)
                Length = n - 1;
        }

        public void RemoveAt(int index)
        {
            int n = Length;
            if (index < 0 || index > n - 1)
                throw new ArgumentOutOfRangeException();

            // Shifts the tail left over index, then drops the duplicated last element.
            for (int i = index; i < n-1; i++)
            {
                this[i] = this[i + 1];
            }
            Length = n - 1;
        }

        #endregion

        #region IEnumerable Members

        public IEnumerator GetEnumerator()
        {
            return new ChartCoordEnumerator(this);
        }

        #endregion

        #region ICollection Members

        public void CopyTo(Array arr, int index)
        {
            if (arr == null)
                throw new NullReferenceException();

            if (index < 0)
                throw new ArgumentOutOfRangeException();

            int len = Length;
            // The target must be one-dimensional and have room for all elements starting at index.
            // It receives converted objects, not raw doubles.
            if (index + len > arr.Length || arr.Rank > 1)
                throw new ArgumentException();

            for (int i = 0; i < len; i++)
            {
                arr.SetValue(this[i], index + i); 
            }
        }
        #endregion

        #region Designer support
        /// <summary>
        /// Builds a data editor form filled from this column. EditorModify later writes the form's
        /// data back and flags pending changes on the chart's wizard, if there is one.
        /// </summary>
        internal System.Windows.Forms.Form CreateEditorForm()
        {
            DataEditor.Chart2dDataEditor editor = new DataEditor.Chart2dDataEditor();
            DataEditor.ChartCoordTypeEditor.LoadCoordArrayData(this, editor);
            return editor;
        }

        internal void EditorModify(System.Windows.Forms.Form frm)
        {
            DataEditor.Chart2dDataEditor editor = frm as DataEditor.Chart2dDataEditor;
            if (editor != null)
                DataEditor.ChartCoordTypeEditor.SaveCoordArrayData(this, editor);
            ChartGroup g = chartHolder.ChartGroup;
            C1Chart c1c = g != null ? g.Chart : null;
            if (c1c != null && c1c.wizard != null)
                c1c.wizard.PendingChanges = true;
        }
        #endregion
        #region class ChartCoordEnumerator

        /// <summary>
        /// Each MoveNext reads the current Length, so the enumerator follows size changes made
        /// during enumeration instead of failing. Current reads through the indexer, so using it
        /// before the first MoveNext throws ArgumentOutOfRangeException.
        /// </summary>
        internal class ChartCoordEnumerator : IEnumerator
        {
            int currentIndex = -1;
            ChartCoordArray _container;

            public ChartCoordEnumerator(ChartCoordArray c)
            {
                _container = c;
            }

            #region IEnumerator Members

            public bool MoveNext()
            {
                if (currentIndex < _container.Length - 1)
                {
                    currentIndex++;
                    return true;
                }
                return false;
            }

            public void Reset()
            {
                currentIndex = -1;
            }

            public object Current
            {
                get 
                {
                    return _container[currentIndex];
                }
            }
            #endregion
        }
        #endregion
    }
}
