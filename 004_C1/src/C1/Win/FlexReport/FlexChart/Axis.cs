/*
 * Holds the settings of one chart axis for a FlexReport chart field, and moves them between the
 * property model, the serialized form and a BeldaTor FlexChart axis. Each public setter stores its
 * value and calls OnPropertyChanged only when the value changes, while AssignFrom, ResetAll and
 * the serializer readers write the backing fields directly. The static AxisPropsTable,
 * ShouldSerialize and ResetAll all compare against the same defaults. Most members use DEF_
 * constants, but AxisLine, MajorTickMarks, Position and MajorGrid use the virtual Default methods.
 * The four ChartStyle objects are created once in the constructor, and the code here only updates
 * them in place.
 */
using System.ComponentModel;
using System.ComponentModel.Design;
using C1.Chart;
using C1.Win.BeldaTor;
using C1.Win.BeldaTor.Serialization;

namespace C1.Win.FlexReport.FlexChart
{
    /// <summary>
    /// Provides structure to Axis elements.
    /// </summary>
    public class Axis : ChartObject, IFlexChartAxis
    {
        #region private members

        /// <summary>
        /// One table is shared by every Axis instance. GetPropsTable hands it out, and its lambdas
        /// receive the axis to read or write as their second argument, so the table itself holds no
        /// per-axis state.
        /// </summary>
        private static readonly AxisPropsTable _props = new AxisPropsTable();

        /// <summary>
        /// These are compile-time constants so they can appear in the [DefaultValue] attributes
        /// below. Six of the double defaults are NaN, and NaN never equals itself under == or !=,
        /// which is why ShouldSerialize compares the doubles through Utils.AreDoublesSame.
        /// </summary>
        private const double DEF_ORIGIN = double.NaN;
        private const double DEF_MIN = double.NaN;
        private const double DEF_MAX = double.NaN;
        private const double DEF_MAJORUNIT = double.NaN;
        private const double DEF_MINORUNIT = double.NaN;
        private const double DEF_LOGBASE = double.NaN;
        /// <summary>
        /// The label angle defaults to zero rather than NaN, so LabelAngle is the one double whose
        /// default is an ordinary number.
        /// </summary>
        private const double DEF_LABELANGLE = 0;
        private const bool DEF_REVERSED = false;
        /// <summary>
        /// Of the bool defaults, only DEF_AXISLINE and DEF_LABELS are true.
        /// </summary>
        private const bool DEF_AXISLINE = true;
        private const bool DEF_LABELS = true;
        private const bool DEF_MAJORGRID = false;
        private const bool DEF_MINORGRID = false;
        private const AxisLabelAlignment DEF_LABELALIGNMENT = AxisLabelAlignment.Auto;
        /// <summary>
        /// In the base class both kinds of tick marks default to this value: MinorTickMarks uses it
        /// directly, and MajorTickMarks gets it through DefaultMajorTickMarks.
        /// </summary>
        private const TickMark DEF_TICKMARKS = TickMark.None;
        private const OverlappingLabels DEF_OVERLAPPINGLABELS = OverlappingLabels.Auto;

        private double _origin = DEF_ORIGIN;
        private double _min = DEF_MIN;
        private double _max = DEF_MAX;
        private double _majorUnit = DEF_MAJORUNIT;
        private double _minorUnit = DEF_MINORUNIT;
        private double _logBase = DEF_LOGBASE;
        private double _labelAngle = DEF_LABELANGLE;
        private bool _reversed = DEF_REVERSED;
        private bool _axisLine = DEF_AXISLINE;
        private bool _labels = DEF_LABELS;
        /// <summary>
        /// _majorGrid, _majorTickMarks and _position have no initializer because their defaults
        /// come from virtual methods, which a field initializer cannot call; the constructor
        /// assigns them.
        /// </summary>
        private bool _majorGrid;
        private bool _minorGrid = DEF_MINORGRID;
        private string _format;
        private string _title;
        private AxisLabelAlignment _labelAlignment = DEF_LABELALIGNMENT;
        /// <summary>
        /// This field is set in the constructor from DefaultMajorTickMarks, unlike _minorTickMarks,
        /// which takes the fixed DEF_TICKMARKS.
        /// </summary>
        private TickMark _majorTickMarks;
        private TickMark _minorTickMarks = DEF_TICKMARKS;
        private Position _position;
        private OverlappingLabels _overlappingLabels = DEF_OVERLAPPINGLABELS;
        /// <summary>
        /// These are the style objects for the axis itself, the major grid (exposed as
        /// MajorGridStyle), the minor grid and the title. The code here never reassigns them, so a
        /// reference obtained from a style property keeps reflecting later changes.
        /// </summary>
        private ChartStyle _style;
        private ChartStyle _axisGridStyle;
        private ChartStyle _minorGridStyle;
        private ChartStyle _titleStyle;
        #endregion

        /// <summary>
        /// Returns a structure during initializing.
        /// </summary>
        internal Axis(FlexChartField owner)
        {
            // Owner is set before anything else. The style constructors below read owner.Font, so
            // a null owner throws there.
            Owner = owner;

            // These calls override the field initializer for _axisLine and fill the three
            // uninitialized fields, so a subclass that overrides a Default method starts with its
            // own value. The matching ShouldSerialize and Reset methods call the same virtual
            // methods, so that value is also treated as the default when saving and resetting.
            _axisLine = DefaultAxisLine();
            _majorTickMarks = DefaultMajorTickMarks();
            _position = DefaultPosition();
            _majorGrid = DefaultMajorGrid();

            // All four styles are separate ChartStyle objects, each built from this axis and the
            // owner's font.
            _style = new ChartStyle(this, owner.Font);
            _axisGridStyle = new ChartStyle(this, owner.Font);
            _minorGridStyle = new ChartStyle(this, owner.Font);
            _titleStyle = new ChartStyle(this, owner.Font);
        }

        #region internal parts

        /// <summary>
        /// Null and empty both count as unset, which matches ResetFormat storing null. The
        /// ShouldSerializeXxx/ResetXxx method pair follows the System.ComponentModel naming
        /// pattern, giving Format and Title default handling without a [DefaultValue] attribute.
        /// </summary>
        internal bool ShouldSerializeFormat()
        {
            return _format != null && _format.Length > 0;
        }

        internal void ResetFormat()
        {
            _format = null;
        }

        /// <summary>
        /// Title follows the same rule as Format: an empty title is treated as unset.
        /// </summary>
        internal bool ShouldSerializeTitle()
        {
            return _title != null && _title.Length > 0;
        }

        internal void ResetTitle()
        {
            _title = null;
        }

        /// <summary>
        /// A style object cannot be reset by assigning a constant, so both serialization checks and
        /// resets delegate to the ChartStyle itself.
        /// </summary>
        internal bool ShouldSerializeStyle()
        {
            return _style.ShouldSerialize();
        }

        internal void ResetStyle()
        {
            _style.Reset();
        }

        internal bool ShouldSerializeTitleStyle()
        {
            return _titleStyle.ShouldSerialize();
        }

        internal void ResetTitleStyle()
        {
            _titleStyle.Reset();
        }

        /// <summary>
        /// The method name follows the public property MajorGridStyle, whose backing field is
        /// _axisGridStyle.
        /// </summary>
        internal bool ShouldSerializeMajorGridStyle()
        {
            return _axisGridStyle.ShouldSerialize();
        }

        internal void ResetMajorGridStyle()
        {
            _axisGridStyle.Reset();
        }

        internal bool ShouldSerializeMinorGridStyle()
        {
            return _minorGridStyle.ShouldSerialize();
        }

        internal void ResetMinorGridStyle()
        {
            _minorGridStyle.Reset();
        }

        /// <summary>
        /// This compares with DefaultPosition() rather than a constant, so a subclass that
        /// overrides that method changes which Position counts as non-default. For the base class,
        /// the default is Position.Auto.
        /// </summary>
        internal bool ShouldSerializePosition()
        {
            return _position != DefaultPosition();
        }

        internal void ResetPosition()
        {
            _position = DefaultPosition();
        }

        internal bool ShouldSerializeMajorGrid()
        {
            return _majorGrid != DefaultMajorGrid();
        }

        internal void ResetMajorGrid()
        {
            _majorGrid = DefaultMajorGrid();
        }

        /// <summary>
        /// This uses the same virtual-default pattern as ShouldSerializePosition. The
        /// MajorTickMarks writer in AxisPropsTable calls it too.
        /// </summary>
        internal bool ShouldSerializeMajorTickMarks()
        {
            return _majorTickMarks != DefaultMajorTickMarks();
        }

        internal void ResetMajorTickMarks()
        {
            _majorTickMarks = DefaultMajorTickMarks();
        }

        internal bool ShouldSerializeAxisLine()
        {
            return _axisLine != DefaultAxisLine();
        }

        internal void ResetAxisLine()
        {
            _axisLine = DefaultAxisLine();
        }

        /// <summary>
        /// Reports whether any setting, including the four styles, differs from its default. It
        /// covers the same 23 members as ResetAll, AssignFrom, CopyTo and AxisPropsTable, so a new
        /// axis setting needs an entry in each of them to stay consistent.
        /// </summary>
        internal bool ShouldSerialize()
        {
            // A plain != would be true for every untouched NaN default, since NaN never equals
            // itself, so the doubles are compared through Utils.AreDoublesSame. The string checks
            // apply the same null-or-empty rule as ShouldSerializeFormat and ShouldSerializeTitle.
            return !Utils.AreDoublesSame(_origin, DEF_ORIGIN) ||
            !Utils.AreDoublesSame(_min, DEF_MIN) ||
            !Utils.AreDoublesSame(_max, DEF_MAX) ||
            !Utils.AreDoublesSame(_majorUnit, DEF_MAJORUNIT) ||
            !Utils.AreDoublesSame(_minorUnit, DEF_MINORUNIT) ||
            !Utils.AreDoublesSame(_logBase, DEF_LOGBASE) ||
            !Utils.AreDoublesSame(_labelAngle, DEF_LABELANGLE) ||
            _reversed != DEF_REVERSED ||
            ShouldSerializeAxisLine() ||
            _labels != DEF_LABELS ||
            ShouldSerializeMajorGrid() ||
            _minorGrid != DEF_MINORGRID ||
            (!string.IsNullOrEmpty(_format)) ||
            (!string.IsNullOrEmpty(_title)) ||
            _labelAlignment != DEF_LABELALIGNMENT ||
            ShouldSerializeMajorTickMarks() ||
            _minorTickMarks != DEF_TICKMARKS ||
            ShouldSerializePosition() ||
            _overlappingLabels != DEF_OVERLAPPINGLABELS ||
            _style.ShouldSerialize() ||
            _axisGridStyle.ShouldSerialize() ||
            _minorGridStyle.ShouldSerialize() ||
            _titleStyle.ShouldSerialize();
        }

        /// <summary>
        /// Restores every member to its default by writing fields directly, so unlike the setters
        /// it raises no OnPropertyChanged. The four virtual-default members go through their Reset
        /// methods so that overridden defaults apply, and the styles are reset in place.
        /// </summary>
        internal void ResetAll()
        {
            _origin = DEF_ORIGIN;
            _min = DEF_MIN;
            _max = DEF_MAX;
            _majorUnit = DEF_MAJORUNIT;
            _minorUnit = DEF_MINORUNIT;
            _logBase = DEF_LOGBASE;
            _labelAngle = DEF_LABELANGLE;
            _reversed = DEF_REVERSED;
            ResetAxisLine();
            _labels = DEF_LABELS;
            ResetMajorGrid();
            _minorGrid = DEF_MINORGRID;
            _format = null;
            _title = null;
            _labelAlignment = DEF_LABELALIGNMENT;
            ResetMajorTickMarks();
            _minorTickMarks = DEF_TICKMARKS;
            ResetPosition();
            _overlappingLabels = DEF_OVERLAPPINGLABELS;
            _style.Reset();
            _axisGridStyle.Reset();
            _minorGridStyle.Reset();
            _titleStyle.Reset();
        }

        /// <summary>
        /// Returns the one static table rather than building a new one per call.
        /// </summary>
        internal override IC1PropsTable GetPropsTable()
        {
            return _props;
        }

        /// <summary>
        /// This is virtual so a subclass can change the default. The constructor,
        /// ShouldSerializeAxisLine, ResetAxisLine and the AxisLine writer all consult it, while
        /// CopyTo and AssignFrom copy the current value as it is.
        /// </summary>
        internal virtual bool DefaultAxisLine()
        {
            return DEF_AXISLINE;
        }

        internal virtual TickMark DefaultMajorTickMarks()
        {
            return DEF_TICKMARKS;
        }

        /// <summary>
        /// Unlike the other Default methods, this returns an enum member directly, because there is
        /// no DEF_ constant for Position.
        /// </summary>
        internal virtual Position DefaultPosition()
        {
            return Position.Auto;
        }

        internal virtual bool DefaultMajorGrid()
        {
            return DEF_MAJORGRID;
        }

        #endregion

        #region public parts

        /// <summary>
        /// Copies Axis property values to another Axis instance.
        /// </summary>
        /// <param name="dst">Axis to copy property values to.</param>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public void CopyTo(C1.Win.BeldaTor.FlexChart.Axis dst)
        {
            // Values are copied as they are, NaN included, so a NaN Min or Max stays NaN on the
            // destination. The values go through the destination's public properties rather than
            // its fields.
            dst.Origin = _origin;
            dst.Min = _min;
            dst.Max = _max;
            dst.MajorUnit = _majorUnit;
            dst.MinorUnit = _minorUnit;
            dst.LogBase = _logBase;
            dst.LabelAngle = _labelAngle;
            dst.Reversed = _reversed;
            dst.AxisLine = _axisLine;
            dst.Labels = _labels;
            dst.MajorGrid = _majorGrid;
            dst.MinorGrid = _minorGrid;
            dst.Format = _format;
            dst.Title = _title;
            dst.LabelAlignment = _labelAlignment;
            dst.MajorTickMarks = _majorTickMarks;
            dst.MinorTickMarks = _minorTickMarks;
            dst.Position = _position;
            dst.OverlappingLabels = _overlappingLabels;
            // Styles are copied into the destination's existing style objects rather than
            // assigned, so the destination keeps its own ChartStyle instances.
            _style.CopyTo(dst.Style);
            _axisGridStyle.CopyTo(dst.MajorGridStyle);
            _minorGridStyle.CopyTo(dst.MinorGridStyle);
            _titleStyle.CopyTo(dst.TitleStyle);
        }

        /// <summary>
        /// Returns a new Axis on the same owner with default settings, not a copy; to carry values
        /// over, call AssignFrom on the result. The result is always a plain Axis, even when this
        /// instance is a subclass.
        /// </summary>
        public override object CreateSame()
        {
            return new Axis((FlexChartField)Owner);
        }

        public override void AssignFrom(object source)
        {
            // A null or non-Axis source leaves this axis unchanged and reports no error. Any
            // subclass of Axis is accepted.
            Axis src = source as Axis;
            if (src == null)
            {
                return;
            }

            // Fields are written directly, so none of these changes raises OnPropertyChanged, and
            // Owner is left as it was.
            _origin = src._origin;
            _min = src._min;
            _max = src._max;
            _majorUnit = src._majorUnit;
            _minorUnit = src._minorUnit;
            _logBase = src._logBase;
            _labelAngle = src._labelAngle;
            _reversed = src._reversed;
            _axisLine = src._axisLine;
            _labels = src._labels;
            _majorGrid = src._majorGrid;
            _minorGrid = src._minorGrid;
            _format = src._format;
            _title = src._title;
            _labelAlignment = src._labelAlignment;
            _majorTickMarks = src._majorTickMarks;
            _minorTickMarks = src._minorTickMarks;
            _position = src._position;
            _overlappingLabels = src._overlappingLabels;
            // The source styles are merged into this axis's own ChartStyle objects, so references
            // obtained earlier from Style, MajorGridStyle, MinorGridStyle and TitleStyle stay
            // valid. This axis keeps its own style objects instead of sharing those of src.
            _style.AssignFrom(src._style);
            _axisGridStyle.AssignFrom(src._axisGridStyle);
            _minorGridStyle.AssignFrom(src._minorGridStyle);
            _titleStyle.AssignFrom(src._titleStyle);
        }

        /// <summary>
        /// Indicates the <see cref="FlexChartField"/> owner.
        /// </summary>
        public override FlexChartFieldBase Field
        {
            get
            {
                return (FlexChartFieldBase)Owner;
            }
        }

        /// <summary>
        /// Indicates where the axis is positioned.
        /// </summary>
        public Position Position
        {
            get
            {
                return _position;
            }
            set
            {
                // Every setter returns early on an equal value, so OnPropertyChanged fires only
                // when the stored value actually changes.
                if (_position == value)
                {
                    return;
                }

                _position = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Indicates the point where the axis crosses the other axis in the chart.
        /// </summary>
        [DefaultValue(double.NaN)]
        public double Origin
        {
            get
            {
                return _origin;
            }
            set
            {
                // NaN == NaN is false, so assigning NaN to a double property that already holds
                // NaN still passes this check and reaches OnPropertyChanged. The same holds for
                // Min, Max, MajorUnit, MinorUnit, LogBase and LabelAngle.
                if (_origin == value)
                {
                    return;
                }

                _origin = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Indicates whether the axis is reversed.
        /// </summary>
        [DefaultValue(DEF_REVERSED)]
        public bool Reversed
        {
            get
            {
                return _reversed;
            }

            set
            {
                if (_reversed == value)
                {
                    return;
                }

                _reversed = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Indicates whether the axis label should be visible.
        /// </summary>
        [DefaultValue(DEF_LABELS)]
        public bool Labels
        {
            get
            {
                return _labels;
            }
            set
            {
                if (_labels == value)
                {
                    return;
                }

                _labels = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Indicates the rotation angle of the axis title and tick labels in the horizontal direction.
        /// </summary>
        [DefaultValue(DEF_LABELANGLE)]
        public double LabelAngle
        {
            get
            {
                return _labelAngle;
            }
            set
            {
                if (_labelAngle == value)
                {
                    return;
                }

                _labelAngle = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Indicates the format string that will be used in formatting axis labels.
        /// </summary>
        public string Format
        {
            get
            {
                return _format;
            }
            set
            {
                // String == compares contents in C#, so assigning an equal but distinct string
                // raises no notification. Null and empty count as different values here, even
                // though ShouldSerializeFormat treats both as unset.
                if (_format == value)
                {
                    return;
                }

                _format = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Gets text string for the axis title.
        /// </summary>
        public string Title
        {
            get
            {
                return _title;
            }
            set
            {
                if (_title == value)
                {
                    return;
                }

                _title = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Gets the title style.
        /// </summary>
        public ChartStyle TitleStyle
        {
            get
            {
                return _titleStyle;
            }
        }

        /// <summary>
        /// Specifies how to draw magor axis ticks.
        /// </summary>
        public TickMark MajorTickMarks
        {
            get
            {
                return _majorTickMarks;
            }
            set
            {
                if (_majorTickMarks == value)
                {
                    return;
                }

                _majorTickMarks = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Indicates whether the axis major grid lines will drawn.
        /// </summary>
        public bool MajorGrid
        {
            get
            {
                return _majorGrid;
            }
            set
            {
                if (_majorGrid == value)
                {
                    return;
                }

                _majorGrid = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Gets the style of axis major grid.
        /// </summary>
        public ChartStyle MajorGridStyle
        {
            // The public name MajorGridStyle maps to the _axisGridStyle field. There is no setter,
            // so callers change the style through the returned object.
            get
            {
                return _axisGridStyle;
            }
        }

        /// <summary>
        /// Indicates the interval in axis units between major tick marks and gridlines.
        /// </summary>
        [DefaultValue(DEF_MAJORUNIT)]
        public double MajorUnit
        {
            get
            {
                return _majorUnit;
            }
            set
            {
                if (_majorUnit == value)
                {
                    return;
                }
                _majorUnit = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Specifies how to draw minor axis ticks.
        /// </summary>
        [DefaultValue(TickMark.None)]
        public TickMark MinorTickMarks
        {
            get
            {
                return _minorTickMarks;
            }
            set
            {
                if (_minorTickMarks == value)
                {
                    return;
                }

                _minorTickMarks = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Indicates whether the axis minor grid lines will drawn.
        /// </summary>
        /// <remarks>An axis increment is a unit of measurement for the axis specified in axis units. 
        /// The increment between automatically selected major and minor axis gridlines should be greater or equal to the increment between axis ticks.
        /// If the major gridlines are drawn every 2 tick marks, the minor gridlines are drawn every single tick mark.</remarks>
        [DefaultValue(DEF_MINORGRID)]
        public bool MinorGrid
        {
            get
            {
                return _minorGrid;
            }
            set
            {
                if (_minorGrid == value)
                {
                    return;
                }

                _minorGrid = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Gets the style of axis minor grid.
        /// </summary>
        public ChartStyle MinorGridStyle
        {
            get
            {
                return _minorGridStyle;
            }
        }

        /// <summary>
        /// Indicates the interval in axis units between minor tick marks and gridlines.
        /// </summary>
        /// <remarks>
        /// The increment between automatically selected major and minor axis gridlines should be greater or equal to the increment between axis ticks.
        /// If the major gridlines are drawn every 2 tick marks, the minor gridlines are drawn every single tick mark.
        /// </remarks> 
        [DefaultValue(DEF_MINORUNIT)]
        public double MinorUnit
        {
            get
            {
                return _minorUnit;
            }
            set
            {
                if (_minorUnit == value)
                {
                    return;
                }

                _minorUnit = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Indicates base of the axis logarithm.
        /// </summary>
        /// <remarks>The <see cref="LogBase"/> property indicates the base of the axis logarithm. 
        /// If this property is set to NaN, the axis is linear, i.e. is not logarithmic. The base must be greater than 1.</remarks>
        [DefaultValue(double.NaN)]
        public double LogBase
        {
            get
            {
                return _logBase;
            }
            set
            {
                if (_logBase == value)
                {
                    return;
                }

                _logBase = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Indicates whether the axis line should be rendered on this axis or not.
        /// </summary>
        public bool AxisLine
        {
            get
            {
                return _axisLine;
            }
            set
            {
                if (_axisLine == value)
                {
                    return;
                }

                _axisLine = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Indicates how to align axis labels (i.e. labels near ticks) respect to axis.
        /// </summary>
        [DefaultValue(DEF_LABELALIGNMENT)]
        public AxisLabelAlignment LabelAlignment
        {
            get
            {
                return _labelAlignment;
            }
            set
            {
                if (_labelAlignment == value)
                {
                    return;
                }

                _labelAlignment = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Indicates the minimum value of the axis.
        /// </summary>
        [DefaultValue(double.NaN)]
        public double Min
        {
            get
            {
                return _min;
            }
            set
            {
                if (_min == value)
                {
                    return;
                }

                _min = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Indicates the maximum value of the axis.
        /// </summary>
        [DefaultValue(double.NaN)]
        public double Max
        {
            get
            {
                return _max;
            }
            set
            {
                if (_max == value)
                {
                    return;
                }

                _max = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Gets the axis default style.
        /// </summary>
        public ChartStyle Style
        {
            get
            {
                return _style;
            }
        }

        /// <summary>
        /// Specifies how to handle overlapping labels.
        /// </summary>
        [DefaultValue(DEF_OVERLAPPINGLABELS)]
        public OverlappingLabels OverlappingLabels
        {
            get
            {
                return _overlappingLabels;
            }
            set
            {
                if (_overlappingLabels == value)
                {
                    return;
                }

                _overlappingLabels = value;
                OnPropertyChanged();
            }
        }
        #endregion

        #region AxisPropsTable

        /// <summary>
        /// Maps each serialized property name to a pair of lambdas: a writer, which gets the output
        /// object and an Axis, and a reader, which assigns the value read back into that Axis.
        /// Properties with constant defaults pass their DEF_ constant to the write call. The four
        /// virtual-default ones check their ShouldSerialize method first and use a write call
        /// without a default.
        /// </summary>
        private class AxisPropsTable : C1PropsTable<Axis>
        {
            /// <summary>
            /// Each name is both the key given to RegisterProp and the name passed to the write
            /// call, so changing one of these strings changes the serialized form.
            /// </summary>
            private const string PropOrigin = "Origin";
            private const string PropMin = "Min";
            private const string PropMax = "Max";
            private const string PropMajorUnit = "MajorUnit";
            private const string PropMinorUnit = "MinorUnit";
            private const string PropLogBase = "LogBase";
            private const string PropLabelAngle = "LabelAngle";
            private const string PropReversed = "Reversed";
            private const string PropAxisLine = "AxisLine";
            private const string PropLabels = "Labels";
            private const string PropMajorGrid = "MajorGrid";
            private const string PropMinorGrid = "MinorGrid";
            private const string PropFormat = "Format";
            private const string PropTitle = "Title";
            private const string PropLabelAlignment = "LabelAlignment";
            private const string PropMajorTickMarks = "MajorTickMarks";
            private const string PropMinorTickMarks = "MinorTickMarks";
            private const string PropPosition = "Position";
            private const string PropOverlappingLabels = "OverlappingLabels";
            private const string PropStyle = "Style";
            private const string PropMajorGridStyle = "MajorGridStyle";
            private const string PropMinorGridStyle = "MinorGridStyle";
            private const string PropTitleStyle = "TitleStyle";
            public AxisPropsTable()
            {
                // Readers assign the backing fields directly, so loading values raises no
                // OnPropertyChanged and skips the setters' equality checks.
                RegisterProp(PropOrigin, (w, o) => w.WriteDouble(PropOrigin, o._origin, DEF_ORIGIN), (r, o) => o._origin = r.ReadDouble());
                RegisterProp(PropMin, (w, o) => w.WriteDouble(PropMin, o._min, DEF_MIN), (r, o) => o._min = r.ReadDouble());
                RegisterProp(PropMax, (w, o) => w.WriteDouble(PropMax, o._max, DEF_MAX), (r, o) => o._max = r.ReadDouble());
                RegisterProp(PropMajorUnit, (w, o) => w.WriteDouble(PropMajorUnit, o._majorUnit, DEF_MAJORUNIT), (r, o) => o._majorUnit = r.ReadDouble());
                RegisterProp(PropMinorUnit, (w, o) => w.WriteDouble(PropMinorUnit, o._minorUnit, DEF_MINORUNIT), (r, o) => o._minorUnit = r.ReadDouble());
                RegisterProp(PropLogBase, (w, o) => w.WriteDouble(PropLogBase, o._logBase, DEF_LOGBASE), (r, o) => o._logBase = r.ReadDouble());
                RegisterProp(PropLabelAngle, (w, o) => w.WriteDouble(PropLabelAngle, o._labelAngle, DEF_LABELANGLE), (r, o) => o._labelAngle = r.ReadDouble());
                RegisterProp(PropReversed, (w, o) => w.WriteBool(PropReversed, o._reversed, DEF_REVERSED), (r, o) => o._reversed = r.ReadBool());
                // AxisLine, MajorGrid, MajorTickMarks and Position cannot pass a constant default,
                // because a subclass may override their Default methods. Instead, the lambda asks
                // ShouldSerializeXxx and writes only when the value differs from this instance's
                // own default.
                RegisterProp(PropAxisLine, (w, o) => { if (o.ShouldSerializeAxisLine()) w.WriteBool(PropAxisLine, o._axisLine); }, (r, o) => o._axisLine = r.ReadBool());
                RegisterProp(PropLabels, (w, o) => w.WriteBool(PropLabels, o._labels, DEF_LABELS), (r, o) => o._labels = r.ReadBool());
                RegisterProp(PropMajorGrid, (w, o) => { if (o.ShouldSerializeMajorGrid()) w.WriteBool(PropMajorGrid, o._majorGrid); }, (r, o) => o._majorGrid = r.ReadBool());
                RegisterProp(PropMinorGrid, (w, o) => w.WriteBool(PropMinorGrid, o._minorGrid, DEF_MINORGRID), (r, o) => o._minorGrid = r.ReadBool());
                // Reading a string replaces the field outright, so a loaded Format or Title
                // overwrites whatever the axis held before.
                RegisterProp(PropFormat, (w, o) => w.WriteIfNotNullOrEmpty(PropFormat, o._format), (r, o) => o._format = r.ReadString());
                RegisterProp(PropTitle, (w, o) => w.WriteIfNotNullOrEmpty(PropTitle, o._title), (r, o) => o._title = r.ReadString());
                RegisterProp(PropLabelAlignment, (w, o) => w.WriteEnum<AxisLabelAlignment>(PropLabelAlignment, o._labelAlignment, DEF_LABELALIGNMENT), (r, o) => o._labelAlignment = r.ReadEnum<AxisLabelAlignment>());
                RegisterProp(PropMajorTickMarks, (w, o) => { if (o.ShouldSerializeMajorTickMarks()) w.WriteEnum<TickMark>(PropMajorTickMarks, o._majorTickMarks); }, (r, o) => o._majorTickMarks = r.ReadEnum<TickMark>());
                RegisterProp(PropMinorTickMarks, (w, o) => w.WriteEnum<TickMark>(PropMinorTickMarks, o._minorTickMarks, DEF_TICKMARKS), (r, o) => o._minorTickMarks = r.ReadEnum<TickMark>());
                RegisterProp(PropPosition, (w, o) => { if (o.ShouldSerializePosition()) w.WriteEnum<Position>(PropPosition, o._position); }, (r, o) => o._position = r.ReadEnum<Position>());
                RegisterProp(PropOverlappingLabels, (w, o) => w.WriteEnum<OverlappingLabels>(PropOverlappingLabels, o._overlappingLabels, DEF_OVERLAPPINGLABELS), (r, o) => o._overlappingLabels = r.ReadEnum<OverlappingLabels>());
                // A style entry is written only when its ChartStyle reports that it should be
                // serialized. The reader fills the existing ChartStyle object instead of creating
                // a new one, so the instances made in the constructor stay in place.
                RegisterProp(PropStyle, (w, o) => { if (o._style.ShouldSerialize()) w.WriteObject(PropStyle, o._style); }, (r, o) => r.ReadObject(o._style));
                RegisterProp(PropMajorGridStyle, (w, o) => { if (o._axisGridStyle.ShouldSerialize()) w.WriteObject(PropMajorGridStyle, o._axisGridStyle); }, (r, o) => r.ReadObject(o._axisGridStyle));
                RegisterProp(PropMinorGridStyle, (w, o) => { if (o._minorGridStyle.ShouldSerialize()) w.WriteObject(PropMinorGridStyle, o._minorGridStyle); }, (r, o) => r.ReadObject(o._minorGridStyle));
                RegisterProp(PropTitleStyle, (w, o) => { if (o._titleStyle.ShouldSerialize()) w.WriteObject(PropTitleStyle, o._titleStyle); }, (r, o) => r.ReadObject(o._titleStyle));
            }
        }
        #endregion
    }
}
