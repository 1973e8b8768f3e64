using System;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;
using System.Xml.Serialization;
using System.Drawing.Design;
using System.Collections;
using System.Reflection;
using System.Drawing.Drawing2D;
using C1.Win.C1ChartBase;

namespace C1.Win.C1Chart
{

    /// <summary>
    /// Represents the label of an axis that is associated with a value of the axis.
    /// </summary>
    public class ValueLabel : ICloneable
    {
        #region Declare variables and constant
        internal Double ValueStore = 0;
        internal Double MovingValue = 0;

        private string text = String.Empty;
        private Color color = Color.Empty;
        internal Rectangle TextRectangle = Rectangle.Empty;
        internal Rectangle MarkerBounds = Rectangle.Empty;

        ValueLabelAppearanceEnum appearance = ValueLabelAppearanceEnum.Label;

        private bool moveable = false;
        private bool gridLine;
        private int markerSize = 8;

        internal iNotifyChanges Owner;
        private Color backColor = Color.Empty;

        private static DateTime maxDate = new DateTime(9998, 12, 31);
        #endregion

        #region Event
        /// <summary>
        /// Fires when value label marker is drawn.
        /// </summary>
        [Description("Fires when value label marker is drawn.")]
        public event System.Windows.Forms.PaintEventHandler DrawMarker;
        internal void RaiseDrawMarker(object sender, PaintEventArgs e)
        {
            if (DrawMarker != null)
                DrawMarker(sender, e);
        }

        /// <summary>
        /// Fires when position of ValueLabel was changed.
        /// </summary>
        [Description("Fires when position of ValueLabel was changed.")]
        public event System.EventHandler ValueChanged;
        /// <summary>
        /// The handler runs inside an update-depth bracket, so chart changes it makes are applied
        /// with one invalidate at the end. The finally block still decrements the depth if a
        /// handler throws. Without an owning axis, the handler is called directly.
        /// </summary>
        private void RaiseValueChanged()
        {
            if (ValueChanged != null)
            {
                C1Chart chart = null;
                ChartAxis axis = this.Owner as ChartAxis;
                if (axis != null)
                    chart = axis.ParentChart;

                try
                {
                    if (chart != null)
                        chart.IncrementUpdateDepth();
                    ValueChanged(this, EventArgs.Empty);
                }
                finally
                {
                    if (chart != null)
                        chart.DecrementUpdateAndInvalidate();
                }
            }
        }

        /// <summary>
        /// Fires when the position of a ValueLabel is changing due to dragging the marker.
        /// </summary>
        [Description("Fires when the position of a ValueLabel is changing due to dragging the marker.")]
        public event System.EventHandler ValueChanging;

        internal bool HasValueChangingHandlers
        {
            get
            {
                return ValueChanging != null;
            }
        }

        /// <summary>
        /// MovingValue is updated only when a ValueChanging handler is attached.
        /// HasValueChangingHandlers lets callers skip the drag reporting.
        /// </summary>
        internal void RaiseValueChanging(double val)
        {
            if (ValueChanging != null)
            {
                C1Chart chart = null;
                ChartAxis axis = this.Owner as ChartAxis;
                if (axis != null)
                    chart = axis.ParentChart;

                try
                {
                    if (chart != null)
                        chart.IncrementUpdateDepth();
                    MovingValue = val;
                    ValueChanging(this, EventArgs.Empty);
                }
                finally
                {
                    if (chart != null)
                        chart.DecrementUpdateAndInvalidate();
                }
            }
        }

        #endregion

        #region ValueLabel public properties
        /// <summary>
        /// Gets or sets the appearance of ValueLabel.
        /// </summary>
        [XmlAttribute, DefaultValue(ValueLabelAppearanceEnum.Label), Description("Gets or sets the appearance of ValueLabel.")]
        public ValueLabelAppearanceEnum Appearance
        {
            get { return appearance; }
            set { this.appearance = value; NotifyChanges(); }
        }

        /// <summary>
        /// Gets or sets the marker size of ValueLabel.
        /// </summary>
        [XmlAttribute, DefaultValue(8), Description("Gets or sets the marker size of ValueLabel.")]
        public int MarkerSize
        {
            get { return this.markerSize; }
            set { this.markerSize = value; NotifyChanges(); }
        }

        /// <summary>
        /// Gets or sets a value indicating whether a ValueLabel can be dragged by user.
        /// </summary>
        [XmlAttribute, DefaultValue(false), Description("Gets or sets a value indicating whether a ValueLabel can be dragged by user.")]
        public bool Moveable
        {
            get
            {
                return this.moveable;
            }
            set
            {
                // The count changes only on a real toggle, so setting the same value twice does
                // not count a label twice. This works with OnInsertComplete and OnRemoveComplete
                // to track the moveable labels of the axis.
                if (this.moveable != value)
                {
                    this.moveable = value;
                    ChartAxis axis = this.Owner as ChartAxis;
                    if (axis != null)
                    {
                        if (this.moveable)
                            axis.MoveableLabelCount++;
                        else
                            axis.MoveableLabelCount--;
                    }
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether a grid line is drawn at the ValueLabel.
        /// </summary>
        [XmlAttribute, DefaultValue(false), Description("Gets or sets a value indicating whether a grid line is drawn at the ValueLabel.")]
        public bool GridLine
        {
            get { return this.gridLine; }
            set
            {
                // Notifies only on a real change, so redundant assignments cause no redraw.
                if (this.gridLine != value)
                {
                    this.gridLine = value;
                    NotifyChanges();
                }
            }
        }

        /// <summary>
        /// Get or sets the rectangle occupied by the text of ValueLabel.
        /// </summary>
        [Browsable(false), Description("Get or sets the rectangle occupied by the text of ValueLabel.")]
        public Rectangle Rectangle
        {
            get { return this.TextRectangle; }
        }

        /// <summary>
        /// Get or sets the marker rectangle of ValueLabel.
        /// </summary>
        [Browsable(false), Description("Get or sets the marker rectangle of ValueLabel.")]
        public Rectangle MarkerRectangle
        {
            get
            {
                // Label appearance draws no marker, so no marker rectangle is reported even if
                // MarkerBounds was set.
                if (Appearance == ValueLabelAppearanceEnum.Label)
                    return Rectangle.Empty;
                return this.MarkerBounds;
            }
        }

        /// <summary>
        /// Get or sets the background color of ValueLabel.
        /// </summary>
        [XmlAttribute, Description("Get or sets the background color of ValueLabel.")]
        public Color BackColor
        {
            get { return this.backColor; }
            set { this.backColor = value; NotifyChanges(); }
        }

        /// <summary>
        /// Determine whether the BackColor property should be serialized.
        /// </summary>
        /// <returns>True if BackColor should be serialized, false otherwise.</returns>
        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        public bool ShouldSerializeBackColor()
        {
            // An empty color is left out of serialization, so it reloads as Color.Empty.
            return !this.backColor.IsEmpty;
        }

        #endregion

        #region ICloneable Members

        /// <summary>
        /// Fields are copied directly, so the clone triggers no notification and no
        /// MoveableLabelCount change. Owner, event handlers and MovingValue are not copied. The
        /// unowned clone can be adopted by any collection in OnInsert.
        /// </summary>
        object System.ICloneable.Clone()
        {
            ValueLabel v = new ValueLabel();
            v.color = this.color;
            v.Text = this.Text;
            v.ValueStore = this.ValueStore;
            v.appearance = this.appearance;
            v.backColor = this.backColor;
            v.gridLine = this.gridLine;
            v.markerSize = this.markerSize;
            v.moveable = this.moveable;
            return v;
        }

        #endregion

        #region ValueLabel public properties
        /// <summary>
        /// Get or sets the color of ValueLabel.
        /// </summary>
        [RefreshProperties(RefreshProperties.Repaint), Description("Get or sets the color of ValueLabel.")]
        [XmlAttribute]
        public Color Color
        {
            get { return color; }
            set { color = value; NotifyChanges(); }
        }

        /// <summary>
        /// Determine whether the Color property should be serialized.
        /// </summary>
        /// <returns>True if Color should be serialized, false otherwise.</returns>
        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        public bool ShouldSerializeColor()
        {
            return !color.IsEmpty;
        }
        #endregion

        #region ValueLabel ctor
        /// <summary>
        /// Initializes a new instance of the ValueLabel class.
        /// </summary>
        public ValueLabel()
        {
        }

        /// <summary>
        /// Initializes a new instance of the ValueLabel class that is owned by specifed object implementing iNotifyChange interface.
        /// </summary>
        /// <param name="owner">Specifed owner object.</param>
        internal ValueLabel(iNotifyChanges owner)
        {
            this.Owner = owner;
        }
        #endregion

        /// <summary>
        /// for internal use only
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public void NotifyChanges()
        {
            if (Owner != null) Owner.NotifyChanges();
        }

        internal void SetOwner(iNotifyChanges newOwner)
        {
            this.Owner = newOwner;
        }

        internal Double RawValue
        {
            get { return Value; }
        }

        internal bool EqualsValue(Double num)
        {
            // Double.Equals treats NaN as equal to NaN, so NaN and infinities are rejected first
            // and never match.
            if (Double.IsInfinity(num) || Double.IsNaN(num))
                return false;
            return ValueStore.Equals(num);
        }

        #region ValueLabel public methods
        /// <summary>
        /// Get or sets the text of this ValueLabel
        /// </summary>
        [RefreshProperties(RefreshProperties.Repaint), DefaultValue(""), Description("Get or sets the text of this ValueLabel")]
        [XmlAttribute, LocalizedCategory("Label Text")]
        public string Text
        {
            get { return text; }
            set { text = value; NotifyChanges(); }
        }


        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false), DefaultValue(0d)]
        [XmlAttribute]
        [Description("Gets or sets the axis value to be replaced by the ValueLabel  by specifying a value that can be implicitly converted to double.")]
        public Double Value
        {
            get { return ValueStore; }
            set
            {
                // The second test makes a commit go through even when the drag ended back on the
                // stored value. RaiseValueChanging can leave MovingValue different from
                // ValueStore, and this resets it.
                if (ValueStore != value || MovingValue != ValueStore)
                {
                    // Both values are stored before ValueChanged fires, so handlers read the new
                    // value and a MovingValue that is no longer pending.
                    MovingValue = ValueStore = value;
                    RaiseValueChanged();
                    NotifyChanges();
                }
            }
        }
        /// <summary>
        /// Get or sets the VALUE of this ValueLabel by specifying a numeric value
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), RefreshProperties(RefreshProperties.Repaint), Description("Get or sets the VALUE of this ValueLabel by specifying a numeric value")]
        [XmlAttribute, LocalizedCategory("Value Options")]
        public Double NumericValue
        {
            get { return ValueStore; }
            // Unlike Value, this sets the store without raising ValueChanged and without updating
            // MovingValue.
            set { ValueStore = value; NotifyChanges(); }
        }


        /// <summary>
        /// Get or sets the VALUE of this ValueLabel by specifying a DateTime
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), RefreshProperties(RefreshProperties.Repaint), Description("Get or sets the VALUE of this ValueLabel by specifying a DateTime")]
        [LocalizedCategory("Value Options")]
        public DateTime DateTimeValue
        {
            get
            {
                C1ChartDataConverter dtc = new C1ChartDataConverter(this.ValueStore);
                // Any converted date later than maxDate is returned as maxDate.
                return dtc.DateVal < maxDate ? dtc.DateVal : maxDate;
            }
            set
            {
                C1ChartDataConverter dtc = new C1ChartDataConverter(value);
                // Sets the store without raising ValueChanged, updating MovingValue or calling
                // NotifyChanges.
                this.ValueStore = dtc.DoubleVal;
            }
        }

        /// <summary>
        /// Gets the new ValueLabel Numeric value of a moving ValueLabel during a drag operation.
        /// </summary>
        /// <remarks>
        /// For DateTime axes, this is equivalent to the double representation of a DateTime.
        /// To convert to DateTime, use the C1ChartDataConverter class.
        /// </remarks>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), RefreshProperties(RefreshProperties.Repaint), Description("Gets the new ValueLabel Numeric value of a moving ValueLabel during a drag operation.")]
        [LocalizedCategory("Value Options")]
        public Double MovingNumericValue
        {
            get { return MovingValue; }
        }

        /// <summary>
        /// Gets the new ValueLabel DateTimeValue of a moving ValueLabel during a drag operation.
        /// </summary>
        /// <remarks>
        /// For non-DateTime axes, do not use this property.  Use MovingNumericValue instead.
        /// </remarks>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), RefreshProperties(RefreshProperties.Repaint), Description("Gets the new ValueLabel DateTimeValue of a moving ValueLabel during a drag operation.")]
        [LocalizedCategory("Value Options")]
        public DateTime MovingDateTimeValue
        {
            get
            {
                C1ChartDataConverter dtc = new C1ChartDataConverter(this.MovingValue);
                return dtc.DateVal < maxDate ? dtc.DateVal : maxDate;
            }
        }

        #endregion

        #region ValueLabel public method
        /// <summary>
        /// Returns a String that represents the current ValueLabel.
        /// </summary>
        /// <returns>A String that represents the current ValueLabel.</returns>
        public override string ToString()
        {
            // Formats as value or "value,text", for example "2.5,Max", using current culture
            // number formatting.
            string str = this.ValueStore.ToString();
            if (text != null && text.Length > 0)
                str += "," + text;
            return str;
        }

        #endregion	// ValueLabel public methods
    } // ValueLabel class

    /// <summary>
    /// Represents a collection of value labels.
    /// </summary>
    [Editor(typeof(ValueLabelsCollectionEditor), typeof(System.Drawing.Design.UITypeEditor))]
    public class ValueLabelsCollection : CollectionBase
    {
        #region CTOR
        /// <summary>
        /// Initializes a new instance of the ValueLabelsCollection class
        /// </summary>
        public ValueLabelsCollection()
        {
        }

        /// <summary>
        /// Initializes a new instance of the ValueLabelsCollection class that is owned
        /// by specifed object implementing iNotifyChange interface.
        /// </summary>
        /// <param name="owner">Specifed owner object.</param>
        public ValueLabelsCollection(iNotifyChanges owner)
        {
            this.owner = owner;
        }
        #endregion

        #region ValueLabelsCollection public method

        /// <summary>
        /// for internal use only
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public void NotifyChanges()
        {
            if (owner != null) owner.NotifyChanges();
        }

        internal iNotifyChanges owner;

        /// <summary>
        /// Labels are cloned because OnInsert rejects labels owned by another axis. A null source
        /// leaves this collection unchanged.
        /// </summary>
        internal void CopyFrom(ValueLabelsCollection labels)
        {
            if (labels != null)
            {
                this.Clear();
                foreach (ValueLabel vl in labels)
                {
                    ValueLabel newVl = (ValueLabel)((ICloneable)vl).Clone();
                    this.Add(newVl);
                }
            }
        }

        string[] labelTexts;

        /// <summary>
        /// Returns the label values that fall within FirstVal..LastVal and have non-empty text,
        /// sorted ascending, and stores the matching texts for GetLabelTexts and GetLabelText.
        /// Returns null, and clears the stored texts, when no label qualifies.
        /// </summary>
        internal Double[] GetVisibleValues(Double FirstVal, Double LastVal)
        {
            Int32 i = 0;
            Int32 num = this.Count;
            Double[] nums = (Double[])Array.CreateInstance(typeof(Double), num);
            String[] strs = (String[])Array.CreateInstance(typeof(String), num);

            for (i = 0; i < num; i++)
            {
                ValueLabel valLabel = this[i];
                nums[i] = valLabel.RawValue;
                strs[i] = valLabel.Text;
            }
            // Sorts the values and carries each text along at the same index. Array.Sort is not
            // stable, so when several labels share a value, which text comes first is not fixed.
            Array.Sort(nums, strs);

            //	validate value labels in unused value: 
            //	   Valid data are value labels within data limit and had string label-value
            //	   count valid value labels and store remained
            int rem = 0;
            Double lastKept = Double.NaN;
            if (nums.Length > 0)
            {
                if (nums[0] < FirstVal || nums[0] > LastVal || strs[0].Length == 0)
                {
                    rem++;
                }
                else
                {
                    lastKept = nums[0];
                }
            }
            for (i = 1; i < num; i++)
            {
                if ((nums[i] == lastKept)
                    || (nums[i] < FirstVal || nums[i] > LastVal || strs[i].Length == 0))
                {
                    rem++;
                }
                else
                {
                    lastKept = nums[i];
                }
            }
            if (rem > 0)
            {
                // From here rem is the size of the compacted arrays; it is then reused as the
                // index of the last entry kept.
                rem = num - rem;
                Double[] temp = (Double[])Array.CreateInstance(typeof(Double), rem);
                String[] strtemp = (String[])Array.CreateInstance(typeof(String), rem);
                int j = 0;
                // Skips leading entries that are below the range or have no text. The first entry
                // that survives seeds the result.
                for (j = 0; j < num && (nums[j] < FirstVal || strs[j].Length == 0); j++) ;
                if ((j >= num) || (nums[j] > LastVal)) // there is no data
                {
                    labelTexts = null;
                    return null;
                }
                temp[0] = nums[j]; strtemp[0] = strs[j];
                rem = 0;
                for (i = j + 1; i < num; i++)
                {
                    if (nums[i] > LastVal)
                        break;
                    // Of several entries with the same value, only the first one kept survives.
                    if (nums[i] == temp[rem] || strs[i].Length == 0)
                        continue;
                    ++rem;
                    temp[rem] = nums[i]; strtemp[rem] = strs[i];
                }
                nums = temp;
                strs = strtemp;
            }

            // When nothing was dropped, the sorted arrays are returned as they are. The stored
            // texts always line up index for index with the returned values.
            labelTexts = strs;
            return nums;
        }

        internal String[] GetLabelTexts() { return labelTexts; }

        /// <summary>
        /// Returns an empty string when no texts are stored or the index is past the end.
        /// </summary>
        internal string GetLabelText(int index)
        {
            if (labelTexts == null)
                return "";
            if (index >= labelTexts.Length)
                return "";
            return labelTexts[index];
        }

        /// <summary>
        /// Gets the number of ValueLabels in the collection
        /// </summary>
        [Description("Gets the number of ValueLabels in the collection")]
        public int Count
        {
            get
            {
                return this.List.Count;
            }
        }

        /// <summary>
        /// Creates a new empty ValueLabel that belongs to the same axis as the collection and
        /// adds it to the collection.
        /// </summary>
        /// <returns>The new ValueLabel added to the collection.</returns>
        public ValueLabel AddNewLabel()
        {
            // Uses List.Add, so the insert hooks run and the owner is notified.
            ValueLabel vdl = new ValueLabel(owner);
            this.List.Add(vdl);
            return vdl;
        }

        /// <summary>
        /// Gets the specified value label by index
        /// </summary>
        [Description("Gets the specified value label by index")]
        public ValueLabel this[int index]
        {
            get
            {
                return (ValueLabel)List[index];
            }
        }

        /// <summary>
        /// Gets the specified value label by the numeric value.
        /// </summary>
        [Description("Gets the specified value label with the matching numeric value")]
        public ValueLabel this[Double dval]
        {
            get
            {
                return FindByValue(dval, true);
            }
        }

        /// <summary>
        /// NaN or infinite values return null. With withempty true, the first label whose value
        /// matches is returned. With withempty false, only labels with text are considered and the
        /// last match wins.
        /// </summary>
        internal ValueLabel FindByValue(Double dval, bool withempty)
        {
            if (Double.IsInfinity(dval) || Double.IsNaN(dval))
                return null;
            int count = List.Count;
            ValueLabel outValLabel = null;
            for (int ind = 0; ind < count; ind++)
            {
                ValueLabel valLabel = (ValueLabel)List[ind];
                Double val = valLabel.RawValue;
                if (withempty || valLabel.Text.Length != 0)
                {
                    if (!Double.IsInfinity(val) && !Double.IsNaN(val) && val.Equals(dval))
                    {
                        if (withempty)
                            return valLabel;
                        outValLabel = valLabel;
                    }
                }
            }
            return outValLabel;
        }

        /// <summary>
        /// Gets the specified value label by a DateTime value.
        /// </summary>
        [Description("Gets the specified value label with the matching DateTime value")]
        public ValueLabel this[DateTime dval]
        {
            get
            {
                C1ChartDataConverter dtc = new C1ChartDataConverter(dval);
                return this[dtc.DoubleVal];
            }
        }

        /// <summary>
        /// Gets the specified value label by the text.
        /// </summary>
        [Description("Gets the specified value label with the matching text")]
        public ValueLabel this[string text]
        {
            get
            {
                int count = List.Count;
                for (int i = 0; i < count; i++)
                {
                    ValueLabel vl = (ValueLabel)List[i];
                    // Returns the first label with exactly this text, comparing ordinally; a null
                    // argument never matches.
                    if (vl.Text.Equals(text))
                        return vl;
                }
                return null;
            }
        }

        /// <summary>
        /// Adds a value label to the end of the collection. 
        /// </summary>
        /// <param name="label">The ValueLabel to be added to the end of the collection. </param>
        public int Add(ValueLabel label)
        {
            return List.Add(label);
        }

        /// <summary>
        /// Creates and adds a new ValueLabel to the end of the collection.
        /// </summary>
        /// <param name="val">The value of the ValueLabel to be added to the end of the collection.</param>
        /// <param name="text">The text of the ValueLabel to be addedto the end of the collection.</param>
        public int Add(object val, string text)
        {
            ValueLabel da = new ValueLabel(owner);
            // Only a boxed double is taken directly. Any other type, including int, goes through
            // C1ChartDataConverter.
            if (val is double)
                da.Value = (double)val;
            else
            {
                C1ChartDataConverter dtc = new C1ChartDataConverter(val);
                da.Value = dtc.DoubleVal;
            }
            da.Text = text;
            return List.Add(da);
        }

        /// <summary>
        /// The index itself becomes the label value. Labels are appended through InnerList, so no
        /// insert hooks, ownership checks or NotifyChanges run for them. Value and Text are
        /// assigned only when they differ, which avoids extra ValueChanged events and
        /// notifications.
        /// </summary>
        internal Int32 SetLabel(Int32 index, String text)
        {
            ValueLabel valLabel;
            if (index < this.Count)
            {
                valLabel = this[index];
            }
            else
            {
                valLabel = new ValueLabel(owner);
                // Appends at the end, so an index beyond Count yields a label at position Count
                // whose value is index.
                InnerList.Add(valLabel);
            }
            if (valLabel.Value != index)
                valLabel.Value = index;
            if (valLabel.Text != text)
                valLabel.Text = text;
            return index;
        }

        internal void ClearInnerList()
        {
            // Clears through InnerList, so no clear hooks or change notifications run.
            this.InnerList.Clear();
        }

        #endregion	// ValueLabelsCollection public method

        #region CollectionBase	members
        /// <summary>
        /// overrides CollectionBase.OnInsert
        /// </summary>
        protected override void OnInsert(int index, object value)
        {
            if (value is ValueLabel)
            {
                ValueLabel l = (ValueLabel)value;
                // An unowned label is adopted by this collection's owner. A label owned by a
                // different owner is refused, so one label never serves two axes.
                if (l.Owner == null)
                    l.Owner = owner;
                else if (!object.ReferenceEquals(l.Owner, owner))
                    throw new ArgumentException(Localizer.GetString("The value label can not be inserted because it belongs to another axis."));
                base.OnInsert(index, value);
            }
        }

        /// <summary>
        /// Called immediately after an insert operation.
        /// </summary>
        protected override void OnInsertComplete(int index, object value)
        {
            base.OnInsertComplete(index, value);
            ValueLabel l = value as ValueLabel;
            if (l != null && l.Moveable)
            {
                ChartAxis axis = owner as ChartAxis;
                if (axis != null)
                    axis.MoveableLabelCount++;
            }
            // Notifies after the label is in the list, so the owner redraws with it included.
            NotifyChanges();
        }

        /// <summary>
        /// Called immediately after an remove operation.
        /// </summary>
        protected override void OnRemoveComplete(int index, object value)
        {
            base.OnRemoveComplete(index, value);
            ValueLabel l = value as ValueLabel;
            if (l != null)
            {
                if (l.Moveable)
                {
                    ChartAxis axis = owner as ChartAxis;
                    if (axis != null)
                        axis.MoveableLabelCount--;
                }
                // Releasing the owner lets the removed label be inserted into another collection.
                l.Owner = null;
            }
        }

        /// <summary>
        /// called when an element in the collection changes
        /// </summary>
        protected override void OnSet(int index, object oldValue, object newValue)
        {
            // Ownership moves to this collection's owner without the other-axis check done in
            // OnInsert. The replaced label is released.
            if (newValue is ValueLabel)
                ((ValueLabel)newValue).Owner = owner;
            if (oldValue is ValueLabel)
                ((ValueLabel)oldValue).Owner = null;
            base.OnSet(index, oldValue, newValue);
            NotifyChanges();
        }
        #endregion
    }

    /// <summary>
    /// Displays a drop-down of compass direction values for specified axis.
    /// </summary>
    public class AxisCompassEditor : C1.Win.C1ChartBase.BaseEnumEditor
    {
        Type _AxisTypeObj;

        #region overrided BaseEnumEditor function
        /// <summary>
        /// for internal use only
        /// </summary>
        protected override string stringFromObject(object o)
        {
            // A null value shows as an empty string.
            if (o == null) return "";
            return Enum.GetName(typeof(CompassEnum), o);
        }

        /// <summary>
        /// for internal use only
        /// </summary>
        protected override object objectFromString(string s)
        {
            // Until FillListBox has seen an Axis instance, strings parse into the CompassEnum
            // known here. Parsing ignores case.
            if (_AxisTypeObj == null)
                return Enum.Parse(typeof(CompassEnum), s, true);
            else
                return Enum.Parse(_AxisTypeObj, s, true);
        }
        #endregion

        /// <summary>
        /// Initializes a new instance of the AxisCompassEditor class.
        /// </summary>
		public AxisCompassEditor() : base()
        {
        }

        /// <summary>
        /// Injects the appropriate editing control into the Drop-Down container. 
        /// </summary>
        protected override void FillListBox(ListBox box, ITypeDescriptorContext context)
        {
            Type objType = context.Instance.GetType();
            Boolean retSwitchAxis, retIsValAxis;

            // Only an instance whose type name is exactly C1.Win.C1Chart.Axis gets the restricted
            // list. Every other instance gets all four directions.
            if (objType.ToString().Equals("C1.Win.C1Chart.Axis"))
            {
                // The enum type comes from the axis's own assembly, so objectFromString parses
                // into the type the axis property expects.
                _AxisTypeObj = objType.Assembly.CreateInstance("C1.Win.C1Chart.CompassEnum").GetType();
                Object instance = context.Instance;

                MethodInfo methodInfo = objType.GetMethod("getAxisCompassEditorInfo");
                Object[] methodParmeters = new Object[] { false, false };
                // Reflection writes the two ref or out results back into methodParmeters, so they
                // are read from the array after Invoke.
                methodInfo.Invoke(instance, methodParmeters);

                retSwitchAxis = (Boolean)methodParmeters[0];
                retIsValAxis = (Boolean)methodParmeters[1];

                string[] obj = null;
                // With a switched axis, a value axis may only be East or West and any other axis
                // only North or South.
                if (retSwitchAxis)
                {
                    if (retIsValAxis)
                    {
                        obj = new string[] { "East", "West" };
                        box.Items.AddRange(obj);
                    }
                    else
                    {
                        obj = new string[] { "North", "South" };
                        box.Items.AddRange(obj);
                    }
                }
                else
                {
                    obj = new string[] { "North", "South", "East", "West" };
                    box.Items.AddRange(obj);
                }
            }
            else
            {
                string[] obj = new string[] { "North", "South", "East", "West" };
                box.Items.AddRange(obj);
            }
        }

    }
}
