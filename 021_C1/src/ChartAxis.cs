/*
 * Works out one chart axis's data range, its rounded limits and its tick steps, then lays the axis
 * out beside the plot area and paints its line, ticks, grid lines, annotations, value-label
 * markers and scroll bar, for both rectangular and circular (polar or radar) charts. Layout starts
 * in AutoPosition, which picks a compass side and hands off to LayoutAxisBounds for rectangular
 * charts or LayoutAxis for circular ones. Both call a scale routine, ComputeScale or
 * ComputeCircularScale, which sets maximum, minimum, majorStep and minorStep from data limits that
 * GetDataExtreme caches in a DataBounds object on the owning area and that all three axes share.
 * Draw then maps values to pixels through PixelsPerUnit and PixelOffset, and DrawAxis or
 * DrawAxisElements paints the rest. While any value label is moveable, mouse handlers on the
 * parent chart let the user drag it, with a DragTracker overlay drawn until mouse up commits the
 * new value.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using C1.Win.C1Chart;
using C1.Win.C1ChartBase;
using Styles = C1.Util.Styles;
using AxisCompassEnum = C1.Win.C1Chart.CompassEnum;
using RectCompassEnum = C1.Win.C1ChartBase.CompassEnum;

/// <summary>
/// Lays out, scales and draws one axis (X, Y or Y2) of a chart area.
/// </summary>
[TypeConverter(typeof(c1ChartTypeConverter))]
internal class ChartAxis : baseChartRect, iNotifyChanges
{
    /// <summary>
    /// Selects which pair of fields in the shared DataBounds this axis reads (MaxX/MinX, MaxY/MinY
    /// or MaxZ/MinZ), which default compass side it takes and which hit index it reports.
    /// </summary>
    protected AxisIdEnum axisId;
    /// <summary>
    /// On rectangular charts this is the rectangle of the painted axis line, rebuilt by DrawAxis on
    /// every paint; on circular charts it is the square plot circle set by LayoutAxis on the X axis
    /// and copied into the Y axis.
    /// </summary>
    protected Rectangle axisBounds = Rectangle.Empty;
    /// <summary>
    /// Line thickness in pixels; it also multiplies every tick length. The Thickness setter turns
    /// negative input into 1, and the tick and pixel code treats zero or less as 1.
    /// </summary>
    protected int axisThickness = 2;
    protected bool isReversed;
    /// <summary>
    /// Three-state switch read by AnnotationsVisible: zero lets the chart content decide, a
    /// positive value forces annotations on and a negative value forces them off.
    /// </summary>
    protected int visibilityOverride;
    /// <summary>
    /// While an auto flag is true, ComputeScale or ComputeCircularScale overwrites the matching
    /// limit or step; the public setters for Maximum, Minimum, MajorUnit and MinorUnit clear these
    /// flags once the axis has an owner.
    /// </summary>
    protected bool autoMaximum = true;
    protected bool autoMinimum = true;
    protected bool autoMajorUnit = true;
    protected bool autoMinorUnit = true;
    /// <summary>
    /// True until AxisCompass is set. While true, the compass is reset to the default side for the
    /// axis id on every layout; once false, CorrectCompass only swaps it when it lies on the wrong
    /// orientation.
    /// </summary>
    protected bool autoCompass = true;
    /// <summary>
    /// When true on a rectangular chart, values are mapped through ToLogScale before pixels are
    /// computed; the IsLogarithmic getter still reports false on circular charts.
    /// </summary>
    protected bool isLogarithmic;
    /// <summary>
    /// A base of 1 or less, or exactly Math.E, makes ToLogScale and FromLogScale use natural
    /// logarithms.
    /// </summary>
    protected double logBase = 10d;
    protected bool allowOverlap;
    protected TickMarksEnum majorTickMarks = TickMarksEnum.Outside;
    protected TickMarksEnum minorTickMarks = TickMarksEnum.Outside;
    protected TickLabelsEnum tickLabelPlacement = TickLabelsEnum.NextToAxis;
    /// <summary>
    /// Shared by reference with any axis copied through CopyFrom; holds the annotation format,
    /// rotation and string format used for every measured or drawn label.
    /// </summary>
    protected baseChartAnnotation annotationSettings = new baseChartAnnotation();
    /// <summary>
    /// Raw data limits from GetDataExtreme before any rounding, padding or widening; ComputeScale
    /// reads them again for the logarithmic bar widening.
    /// </summary>
    protected double dataMaximum;
    protected double dataMinimum;
    /// <summary>
    /// Current axis limits after rounding and alignment; every pixel mapping, tick builder and
    /// range check reads these two fields.
    /// </summary>
    protected double maximum;
    protected double minimum;
    /// <summary>
    /// Distances between ticks in axis units. On logarithmic axes they are not distances but the
    /// arguments handed to GetLogarithmicTicks (the base for majors, 1 for minors).
    /// </summary>
    protected double majorStep;
    protected double minorStep;
    /// <summary>
    /// NaN means no anchor. Otherwise it holds the first major tick value, or the unpadded minimum
    /// of a bar or price chart, and GetTickValues starts minor ticks from it so they line up with
    /// the majors.
    /// </summary>
    protected double barBaseline = double.NaN;
    /// <summary>
    /// Order of magnitude of the axis range; its negation is the decimal place used to round the
    /// limits up or down.
    /// </summary>
    protected int rangeDecimals = 1;
    /// <summary>
    /// Decimal precision passed to the tick builders; raised when steps are manual so the labels
    /// keep enough digits, and fixed at 6 for the angular axis of a circular chart.
    /// </summary>
    protected int labelDecimals = 1;
    /// <summary>
    /// Tick length multipliers: a major tick is 3 × factor and a minor tick 2 × factor, both times
    /// the line thickness. The setters accept only 1 through 20.
    /// </summary>
    protected int majorTickFactor = 1;
    protected int minorTickFactor = 1;
    /// <summary>
    /// Requested number of gauge intervals between major ticks; 0 turns the longer gauge marks off
    /// and the setter accepts only 0 through 50.
    /// </summary>
    protected int gaugeIntervals;
    /// <summary>
    /// Set by AutoPosition; false when the data maximum is double.MinValue, in which case the axis
    /// is collapsed to zero size and Draw returns at once.
    /// </summary>
    protected bool hasData = true;
    /// <summary>
    /// Grid styles notify this axis when they change; they are shared by reference after CopyFrom.
    /// </summary>
    protected ChartGridStyle majorGridStyle;
    protected ChartGridStyle minorGridStyle;
    /// <summary>
    /// Chooses between numeric annotations, value labels or both; Mixed draws the numbers and then
    /// the value labels on top.
    /// </summary>
    protected AnnotationMethodEnum annotationMethod;
    /// <summary>
    /// Value labels with their text, color, marker and drag settings; an unowned instance gets a
    /// collection with no notifier.
    /// </summary>
    protected ValueLabelsCollection valueLabelCollection;

    private string axisName;
    /// <summary>
    /// Number of major ticks painted in the last DrawAxis or DrawAxisElements call. Radar
    /// MajorUnit, spoke ticks, polygon grids and flat-grid label placement read it, so they only
    /// take effect after a first paint.
    /// </summary>
    private int majorTickCount;
    /// <summary>
    /// Font created for the pi symbol in polar annotations and owned by this axis; it is disposed
    /// and rebuilt whenever the style font's size changes.
    /// </summary>
    private Font symbolFont;
    /// <summary>
    /// Set by Apply3DOffset when the 3D depth shift moves this axis's origin; PixelOffset, tick
    /// positions and mouse conversion then subtract or add the view's offset.
    /// </summary>
    private bool originShifted;
    /// <summary>
    /// Value on the paired axis where this axis is drawn when autoCrossing is off; it only takes
    /// effect when it lies within the paired axis's range.
    /// </summary>
    private double crossValue;
    private bool autoCrossing = true;
    /// <summary>
    /// Full size of a crossing axis before its depth is cut back; Draw restores m_size to it before
    /// moving the axis onto the crossing pixel.
    /// </summary>
    private Size crossLayoutSize = Size.Empty;
    /// <summary>
    /// m_size at the start of LayoutAxisBounds, which is the size the base class measured for the
    /// title. It places a centered scroll bar and decides whether a 3D title still fits.
    /// </summary>
    private Size layoutSize = Size.Empty;
    /// <summary>
    /// Location and size before the 3D shift in Apply3DOffset; Draw temporarily restores them when
    /// the title would not fit in the shifted box.
    /// </summary>
    private Point savedLocation;
    private Size savedSize;
    /// <summary>
    /// Largest marker size among in-range value labels that are not plain labels; it pushes
    /// annotations outward and enlarges the layout depth.
    /// </summary>
    private int maxMarkerSize;
    private AxisScrollBar scrollBar;
    /// <summary>
    /// Union of annotation rectangles from the last MeasureAnnotations call; GetBoundsWithLabels
    /// uses it to widen the axis's hit area along its length.
    /// </summary>
    private Rectangle labelBounds = Rectangle.Empty;
    /// <summary>
    /// Rectangle of the most recently drawn annotation. The next one is skipped when it would
    /// overlap this unless AllowOverlapping is on; DrawAxis clears it at the start of each paint.
    /// </summary>
    private Rectangle lastLabelBounds = Rectangle.Empty;
    /// <summary>
    /// Backing field for MoveableLabelCount; its transitions to and from zero attach and detach the
    /// mouse handlers.
    /// </summary>
    private int moveableLabelCount;
    /// <summary>
    /// Drag state: the overlay drawer, the label being moved and the last pixel drawn, so repeated
    /// mouse moves at the same position are ignored.
    /// </summary>
    private DragTracker dragTracker;
    private ValueLabel draggedLabel;
    private int lastDragPosition;
    /// <summary>
    /// Extra pixels reserved between labels and a scroll bar whose alignment is Center.
    /// </summary>
    private int centeredScrollBarGap = 2;

    /// <summary>
    /// AnnotationFormat values whose integer value is at most this are numeric formats; larger ones
    /// are treated as date formats by IsDateFormat.
    /// </summary>
    private const int LastNumericFormat = 6;

    /// <summary>
    /// When any of the three primary axes is scrolling, MeasureAnnotations pins every axis's
    /// annotation extent to the axis length instead of letting labels overhang the ends.
    /// </summary>
    private bool AnyScrollBarActive
    {
        get
        {
            return Area.PrimaryXAxis.ScrollBar.IsScrollEnabled ||
                   Area.PrimaryYAxis.ScrollBar.IsScrollEnabled ||
                   Area.PrimaryY2Axis.ScrollBar.IsScrollEnabled;
        }
    }

    /// <summary>
    /// Used only by the lightweight constructors: sets visibility and an unowned label collection,
    /// leaving the grid styles and scroll bar null until CopyFrom or the full constructor supplies
    /// them.
    /// </summary>
    internal void InitializeDefaults()
    {
        m_visible = true;
        valueLabelCollection = new ValueLabelsCollection();
    }

    internal ChartAxis()
    {
        InitializeDefaults();
    }

    /// <summary>
    /// Lightweight constructor that records the axis id but has no owner, so property setters only
    /// store values and skip recomputation.
    /// </summary>
    internal ChartAxis(AxisIdEnum id)
    {
        axisId = id;
        InitializeDefaults();
    }

    /// <summary>
    /// Full constructor: the base receives the default style and owning area, then the text
    /// orientation, compass side and hit index are set per axis id.
    /// </summary>
    public ChartAxis(baseChartStyle defaultStyle, AxesChartArea owner, AxisIdEnum id)
        : base(defaultStyle, (iChartRect)owner)
    {
        // Axes draw their own line, so the style's border is turned off.
        m_ChartStyle.Border.BorderStyle = C1.Win.C1ChartBase.BorderStyleEnum.None;
        axisId = id;

        // X text runs horizontally below the plot, Y text reads bottom to top on the west and Y2
        // text reads top to bottom on the east.
        switch (id)
        {
            case AxisIdEnum.X:
                m_ChartStyle.TextRotation = Styles.RotationEnum.Rotate0;
                m_ChartStyle.HorizontalAlignment = Styles.AlignHorzEnum.Center;
                m_ChartStyle.TextVerticalAlignment = Styles.AlignVertEnum.Bottom;
                m_compass = RectCompassEnum.South;
                // The hit index is what HitTest returns for this axis and for its anchored scroll
                // bar.
                hitIndex = 6;
                axisName = "X";
                break;

            case AxisIdEnum.Y:
                m_ChartStyle.TextRotation = Styles.RotationEnum.Rotate270;
                m_ChartStyle.HorizontalAlignment = Styles.AlignHorzEnum.Near;
                m_ChartStyle.TextVerticalAlignment = Styles.AlignVertEnum.Center;
                m_compass = RectCompassEnum.West;
                hitIndex = 7;
                axisName = "Y";
                break;

            case AxisIdEnum.Y2:
                m_ChartStyle.TextRotation = Styles.RotationEnum.Rotate90;
                m_ChartStyle.HorizontalAlignment = Styles.AlignHorzEnum.Far;
                m_ChartStyle.TextVerticalAlignment = Styles.AlignVertEnum.Center;
                m_compass = RectCompassEnum.East;
                hitIndex = 8;
                axisName = "Y2";
                break;
        }

        // Both grid styles and the value-label collection report changes through this axis, which
        // forwards them to the area.
        majorGridStyle = new ChartGridStyle((iNotifyChanges)this);
        minorGridStyle = new ChartGridStyle((iNotifyChanges)this);
        valueLabelCollection = new ValueLabelsCollection((iNotifyChanges)this);
        m_visible = true;
        // The scroll bar is parented to the chart found through the owning area and bound to this
        // axis; DrawScrollBar repeats both assignments before each paint.
        scrollBar = new AxisScrollBar();
        scrollBar.Parent = ParentChart;
        scrollBar.Axis = this;
    }

    /// <summary>
    /// Forwards change notifications to the owning area; an axis without an area ignores them.
    /// </summary>
    public override void NotifyChanges()
    {
        if (Area != null)
            Area.NotifyChanges();
    }

    /// <summary>
    /// Copies every setting from another axis. The grid styles, annotation settings and scroll bar
    /// are taken over by reference rather than cloned, and the shared grid styles and scroll bar
    /// are re-pointed at this axis.
    /// </summary>
    internal void CopyFrom(ChartAxis axis)
    {
        base.CopyFrom(axis);

        // Cached layout and scale values are copied too, so the copy can paint without recomputing
        // until the next layout.
        axisBounds = axis.axisBounds;
        axisThickness = axis.axisThickness;
        isReversed = axis.isReversed;
        visibilityOverride = axis.visibilityOverride;
        autoMaximum = axis.autoMaximum;
        autoMinimum = axis.autoMinimum;
        autoMajorUnit = axis.autoMajorUnit;
        autoMinorUnit = axis.autoMinorUnit;
        autoCompass = axis.autoCompass;
        majorTickMarks = axis.majorTickMarks;
        minorTickMarks = axis.minorTickMarks;
        tickLabelPlacement = axis.tickLabelPlacement;
        annotationSettings = axis.annotationSettings;
        dataMaximum = axis.dataMaximum;
        dataMinimum = axis.dataMinimum;
        maximum = axis.maximum;
        minimum = axis.minimum;
        majorStep = axis.majorStep;
        minorStep = axis.minorStep;
        barBaseline = axis.barBaseline;
        rangeDecimals = axis.rangeDecimals;
        labelDecimals = axis.labelDecimals;
        majorTickFactor = axis.majorTickFactor;
        minorTickFactor = axis.minorTickFactor;
        gaugeIntervals = axis.gaugeIntervals;
        hasData = axis.hasData;

        // A null grid style in the source keeps this axis's own style instead of clearing it.
        if (axis.majorGridStyle != null)
        {
            majorGridStyle = axis.majorGridStyle;
            majorGridStyle.SetNotifier(this);
        }
        if (axis.minorGridStyle != null)
        {
            minorGridStyle = axis.minorGridStyle;
            minorGridStyle.SetNotifier(this);
        }

        symbolFont = axis.symbolFont;
        valueLabelCollection.CopyFrom(axis.valueLabelCollection);
        annotationMethod = axis.annotationMethod;
        isLogarithmic = axis.isLogarithmic;
        logBase = axis.logBase;
        autoCrossing = axis.autoCrossing;
        crossValue = axis.crossValue;
        allowOverlap = axis.allowOverlap;

        // The shared scroll bar is rebound to this axis and its range reapplied; when the source
        // has none, this axis's scroll bar is reset instead.
        if (axis.scrollBar != null)
        {
            scrollBar = axis.scrollBar;
            scrollBar.Axis = this;
            scrollBar.ApplyRangeAndRedraw();
        }
        else
            scrollBar.Reset();

        // Setting the count to zero first detaches any existing mouse handlers, so the recount
        // below attaches them exactly once when the copy has moveable labels.
        MoveableLabelCount = 0;

        // Counts moveable labels in the copied collection to decide whether dragging needs the
        // mouse handlers.
        int moveable = 0;
        foreach (object label in ValueLabels)
        {
            if (((ValueLabel)label).Moveable)
                moveable++;
        }
        MoveableLabelCount = moveable;
    }

    /// <summary>
    /// Chart area that owns this axis.
    /// </summary>
    private AxesChartArea Area
    {
        // The owner stored by the base class is cast to the axes area; it is null until the axis
        // is attached.
        get { return (AxesChartArea)(object)m_owner; }
    }

    /// <summary>
    /// Null when the axis has no area, which makes Groups and the unowned branches of the setters
    /// apply.
    /// </summary>
    internal C1Chart ParentChart
    {
        get
        {
            if (Area == null)
                return null;
            return Area.OwnerChart;
        }
    }

    /// <summary>
    /// Null when either the area or the chart is missing; callers that index it assume the axis is
    /// attached.
    /// </summary>
    private ChartGroups Groups
    {
        get
        {
            if (Area == null || ParentChart == null)
                return null;
            return ParentChart.ChartGroups;
        }
    }

    /// <summary>
    /// Chart type is taken from the first chart group only; the circular tests below all rely on
    /// it.
    /// </summary>
    internal bool IsPolar
    {
        get { return Groups[0].ChartType == Chart2DTypeEnum.Polar; }
    }

    internal bool IsRadar
    {
        get { return Groups[0].ChartType == Chart2DTypeEnum.Radar; }
    }

    internal bool IsCircular
    {
        get { return IsPolar || IsRadar; }
    }

    internal bool IsCartesian
    {
        get { return !IsCircular; }
    }

    internal AxisIdEnum AxisIdentity
    {
        get { return axisId; }
    }

    internal bool IsXAxis
    {
        get { return axisId == AxisIdEnum.X; }
    }

    internal bool IsYAxis
    {
        get { return axisId == AxisIdEnum.Y; }
    }

    internal bool IsY2Axis
    {
        get { return axisId == AxisIdEnum.Y2; }
    }

    /// <summary>
    /// True when the area swaps axes, making the X axis vertical and the Y axes horizontal.
    /// </summary>
    internal bool IsTransposed
    {
        get { return Area.InvertedAxes; }
    }

    internal ChartGroup PrimaryChartGroup
    {
        get { return Groups[0]; }
    }

    /// <summary>
    /// Returns the polar or radar settings of the first group and null on rectangular charts, so
    /// StartAngle, UsesDegrees and SweepAngle are only meaningful on circular charts.
    /// </summary>
    internal Circular CircularSettings
    {
        get
        {
            Circular settings = null;
            if (IsPolar)
                settings = PrimaryChartGroup.Polar;
            else if (IsRadar)
                settings = PrimaryChartGroup.Radar;
            return settings;
        }
    }

    /// <summary>
    /// Start angle, unit choice and full-circle sweep from the circular settings; SweepAngle is 360
    /// in degrees or 2π in radians depending on those settings.
    /// </summary>
    internal double StartAngle
    {
        get { return CircularSettings.Start; }
    }

    internal bool UsesDegrees
    {
        get { return CircularSettings.Degrees; }
    }

    internal double SweepAngle
    {
        get { return CircularSettings.FullCircle; }
    }

    /// <summary>
    /// Length of the axis box across the layout flow: its height when axes are transposed and its
    /// width otherwise.
    /// </summary>
    internal int LayoutExtent
    {
        get
        {
            if (IsTransposed)
                return base.Height;
            return base.Width;
        }
        set
        {
            if (IsTransposed)
            {
                base.Height = value;
                return;
            }
            base.Width = value;
        }
    }

    /// <summary>
    /// True when any group is an area chart or the first group is a filled radar; &amp;&amp; binds
    /// tighter than ||, so Filled is only checked for radar. AnnotationsVisible defaults to this.
    /// </summary>
    internal bool HasFilledArea
    {
        get
        {
            return Groups.HasChartType(Chart2DTypeEnum.Area) ||
                   Groups.HasChartType(Chart2DTypeEnum.Radar) && Groups[0].Radar.Filled;
        }
    }

    /// <summary>
    /// Attaches the axis to an area and computes a first scale without a Graphics, so
    /// ComputeGridSteps borrows one from the chart.
    /// </summary>
    internal void Attach(AxesChartArea owner)
    {
        base.SetOwner(owner);
        ComputeScale(null);
    }

    internal Styles.RotationEnum Rotation
    {
        get { return m_ChartStyle.TextRotation; }
        set { m_ChartStyle.TextRotation = value; }
    }

    /// <summary>
    /// Adds the scroll bar to the hit area: a click the base rectangle missed still counts when it
    /// lands on a visible anchored scroll bar.
    /// </summary>
    internal override int HitTest(int x, int y)
    {
        int index = base.HitTest(x, y);

        // The attached scroll bar counts as part of the axis.
        if (index == 0 && scrollBar != null && scrollBar.Visible && scrollBar.Anchored)
        {
            // GetRect(-1) asks the scroll bar for its whole rectangle; an empty rectangle means it
            // has not been laid out yet.
            Rectangle scrollBarRect = ((IRectangleMapProvider)scrollBar).GetRect(-1);
            if (scrollBarRect != Rectangle.Empty && scrollBarRect.Contains(x, y))
                index = hitIndex;
        }
        return index;
    }

    /// <summary>
    /// X normally pairs with Y, but pairs with Y2 when group 0 has no series and group 1 has some;
    /// Y and Y2 both pair with X.
    /// </summary>
    internal ChartAxis PairedAxis
    {
        get
        {
            if (IsXAxis)
            {
                // Indexes groups 0 and 1 directly, so this assumes the chart holds both groups.
                if (Groups[0].ChartData.SeriesList.Count == 0 &&
                    Groups[1].ChartData.SeriesList.Count > 0)
                    return Area.PrimaryY2Axis;
                return Area.PrimaryYAxis;
            }
            return Area.PrimaryXAxis;
        }
    }

    /// <summary>
    /// Logarithm in the effective base: with base 10, 1000 maps to 3; a base of 1 or less, or e,
    /// uses Math.Log, so 1000 maps to about 6.91.
    /// </summary>
    internal double ToLogScale(double value)
    {
        if (!(logBase <= 1d) && logBase != Math.E)
            return Math.Log(value, logBase);
        return Math.Log(value);
    }

    /// <summary>
    /// Inverse of ToLogScale: with base 10, 3 maps back to 1000, and the same natural-log fallback
    /// applies.
    /// </summary>
    internal double FromLogScale(double value)
    {
        if (!(logBase <= 1d) && logBase != Math.E)
            return Math.Pow(logBase, value);
        return Math.Exp(value);
    }

    /// <summary>
    /// Base used when multiplying or dividing limits: the stored base when it exceeds 1, otherwise
    /// e.
    /// </summary>
    internal double EffectiveLogBase
    {
        get
        {
            if (!(logBase > 1d))
                return Math.E;
            return logBase;
        }
    }

    /// <summary>
    /// Log base to be used for log plotting.
    /// </summary>
    public double LogBase
    {
        // The setter accepts 0 through float.MaxValue and throws otherwise; bases of 1 or less act
        // as natural logarithms. An attached axis recomputes its scale at once.
        get { return logBase; }
        set
        {
            if (value < 0d || value > float.MaxValue)
            {
                throw new Exception(Localizer.GetString("Any value in the range 0 <= value <= float.MaxValue can be specified.  Less than or equal to 1 specifies natural logs."));
            }
            logBase = value;
            if (m_owner != null)
                ComputeScale(null);
            NotifyChanges();
        }
    }

    /// <summary>
    /// Returns how far the X limits of a bar chart are widened so edge bars are not cut off. The
    /// cluster count is the longest point array among non-excluded series; non-bar groups give 0.
    /// </summary>
    private double GetBarPadding(ChartGroup group)
    {
        int clusters = 0;
        if (group.ChartType == Chart2DTypeEnum.Bar)
            for (int i = 0; i < group.ChartData.SeriesList.Count; i++)
                if (group.ChartData[i].Display != SeriesDisplayEnum.Exclude &&
                    clusters < group.ChartData[i].PointData.Length)
                    clusters = group.ChartData[i].PointData.Length;

        // Several clusters: one cluster's share of the range scaled by ClusterWidth × 0.0125.
        // Range 0..10 with 5 clusters and width 80 gives 10 / 5 × 80 × 0.0125 = 2.
        if (clusters > 1)
            return (maximum - minimum) / clusters * group.Bar.ClusterWidth * 0.0125;
        // A single cluster pads by 1.25% of the range; a 0..1 range first has its minimum moved to
        // −1, which changes the axis minimum as a side effect.
        if (clusters == 1)
        {
            if (minimum == 0d && maximum == 1d)
                minimum = -1d;
            return (maximum - minimum) * 0.0125;
        }
        return 0d;
    }

    /// <summary>
    /// A Gantt X axis always uses numbers or labels; otherwise the annotation format decides, with
    /// formats past LastNumericFormat counting as dates.
    /// </summary>
    private bool IsDateFormat
    {
        get
        {
            if (IsXAxis && Groups.HasChartType(Chart2DTypeEnum.Gantt))
                return false;
            FormatEnum format = AnnotationFormat;
            if ((int)format <= LastNumericFormat)
                return false;
            return true;
        }
    }

    /// <summary>
    /// Chooses majorStep and minorStep from how many labels fit along the axis. The widest of the
    /// formatted minimum and maximum labels is measured, the plot length is divided by it to give a
    /// label count, and the range is split into that many parts and rounded to a nice step.
    /// </summary>
    private void ComputeGridSteps(Graphics g, bool isDate, string format, double minStep)
    {
        // Only automatic steps are touched. A manual major step with an automatic minor step just
        // halves the major step, and when both are manual nothing changes.
        if (autoMajorUnit || autoMinorUnit)
        {
            if (!autoMajorUnit)
            {
                minorStep = majorStep / 2d;
                return;
            }

            double range = maximum - minimum;
            bool ownsGraphics = false;

            // Without a Graphics the method borrows one from the chart, ignoring creation
            // failures; ownsGraphics records that it must be disposed here.
            if (g == null && ParentChart != null)
            {
                try
                {
                    g = ParentChart.CreateGraphics();
                }
                catch
                {
                    g = null;
                }
                if (g != null)
                    ownsGraphics = true;
            }

            // No Graphics at all means labels cannot be measured, so the whole range becomes a
            // single major interval.
            if (g == null)
            {
                majorStep = range;
            }
            else
            {
                SizeF maxSize, minSize;
                int count;
                double ratio;
                // Dates are measured with their date format, passing the log base only for
                // logarithmic axes and −1 otherwise.
                if (isDate)
                {
                    maxSize = g.MeasureString(annotationSettings.getAnnoFormatString(maximum, isLogarithmic ? logBase : -1d), m_ChartStyle.Font, PointF.Empty, annotationSettings.CalculatedStringFormat);
                    minSize = g.MeasureString(annotationSettings.getAnnoFormatString(minimum, isLogarithmic ? logBase : -1d), m_ChartStyle.Font, PointF.Empty, annotationSettings.CalculatedStringFormat);
                }
                else
                {
                    // Digits for Math.Round are the range's order of magnitude plus one; values
                    // outside 0..15 fall back to 0 because Math.Round accepts no more than 15
                    // digits.
                    int decimals = ChartMath.GetOrderOfMagnitude(range) + 1;
                    if (decimals < 0 || decimals > 15)
                        decimals = 0;

                    if (scrollBar.IsScrollEnabled)
                    {
                        // While scrolling, the measured values are pulled in from each end by
                        // range × e / 100, about 2.7% of the range, so the samples resemble labels
                        // inside the visible window.
                        double margin = range / 100d * Math.E;
                        maxSize = g.MeasureString(annotationSettings.getAnnoFormatString(Math.Round(maximum - margin, decimals)), m_ChartStyle.Font, PointF.Empty, annotationSettings.CalculatedStringFormat);
                        minSize = g.MeasureString(annotationSettings.getAnnoFormatString(Math.Round(minimum + margin, decimals)), m_ChartStyle.Font, PointF.Empty, annotationSettings.CalculatedStringFormat);
                    }
                    else
                    {
                        maxSize = g.MeasureString(annotationSettings.getAnnoFormatString(Math.Round(maximum, decimals)), m_ChartStyle.Font, PointF.Empty, annotationSettings.CalculatedStringFormat);
                        minSize = g.MeasureString(annotationSettings.getAnnoFormatString(Math.Round(minimum, decimals)), m_ChartStyle.Font, PointF.Empty, annotationSettings.CalculatedStringFormat);
                    }
                }

                // The borrowed Graphics is released as soon as measuring is done, before the step
                // arithmetic.
                if (ownsGraphics)
                {
                    g.Dispose();
                    g = null;
                    ownsGraphics = false;
                }

                // The larger of the two label sizes in each dimension becomes the label cell used
                // for the count.
                if (maxSize.Width < minSize.Width)
                    maxSize.Width = minSize.Width;
                if (maxSize.Height < minSize.Height)
                    maxSize.Height = minSize.Height;

                // rotated labels take their rotated extent
                if (annotationSettings.AnnotationRotation != 0)
                {
                    // The rotation is folded into 0..180 degrees; anything within a degree of 90
                    // just swaps width and height.
                    double angle = Math.Abs(annotationSettings.AnnotationRotation % 180);
                    minSize = maxSize;

                    if (angle > 89d && angle < 91d)
                    {
                        maxSize.Width = minSize.Height;
                        maxSize.Height = minSize.Width;
                    }
                    else
                    {
                        // Other angles use the rotated bounding extent plus a 2-pixel margin. A 40
                        // × 10 label at 30 degrees gives width max(2.5, 34.64) + 2 = 36.64 and
                        // height max(4.33, 20) + 2 = 22.
                        angle %= 90d;
                        angle *= Math.PI / 180d;
                        maxSize.Width = (float)Math.Max(0.5 * minSize.Height * Math.Sin(angle), minSize.Width * Math.Cos(angle)) + 2f;
                        maxSize.Height = (float)Math.Max(0.5 * minSize.Height * Math.Cos(angle), minSize.Width * Math.Sin(angle)) + 2f;
                    }
                }

                // Labels that fit along the axis: a horizontal axis divides the plot width by the
                // label width and a vertical one uses heights. A 400-pixel plot and 36.64-pixel
                // labels give a ratio of about 10.9.
                count = 0;
                ratio = 0d;
                if (!IsVertical)
                {
                    // When the plot area has no width yet, the axis box's own width is used
                    // instead; LayoutAxisBounds sets it before calling ComputeScale.
                    ratio = (Area.PlotAreaRef.Width > 0 ? Area.PlotAreaRef.Width : m_size.Width) / maxSize.Width;
                    // A zero-size label makes the ratio infinite, which is treated as no count so
                    // the whole range is used as the step.
                    if (double.IsInfinity(ratio))
                        count = 0;
                    else
                        count = RoundDouble(ratio);
                }
                else
                {
                    ratio = (Area.PlotAreaRef.Height > 0 ? Area.PlotAreaRef.Height : m_size.Height) / maxSize.Height;
                    if (double.IsInfinity(ratio))
                        count = 0;
                    else
                        count = RoundDouble(ratio);
                }

                // ratio now holds the fallback step, the full range, for the case where no label
                // fits.
                ratio = range;

                // The per-label span is range / count. Dates never go below the format's minimum
                // step and otherwise snap to a date step for that format.
                if (count > 0)
                {
                    range /= count;
                    if (isDate)
                    {
                        if (range < minStep)
                            majorStep = minStep;
                        else
                            majorStep = AnnotationFormatter.GetDateStep(range, (AnnotationFormatEnum)AnnotationFormat, format);
                    }
                    else
                    {
                        // Labels get the span's order of magnitude as their precision before the
                        // step is rounded.
                        labelDecimals = ChartMath.GetOrderOfMagnitude(range);
                        // Tries a nice step derived from twice the span first; each fallback runs
                        // only while the candidate is still smaller than the span, so labels do
                        // not end up closer together than the measured width.
                        ratio = ChartMath.GetNiceStep(2d * range, -rangeDecimals, true);
                        if (ratio < range)
                            ratio = ChartMath.GetNiceStep(range, -rangeDecimals + 1, false);
                        if (ratio < range)
                            ratio = ChartMath.GetNiceNumber(range);
                        // autoMajorUnit is always true here because of the early return above; the
                        // test guards later edits.
                        if (autoMajorUnit)
                            majorStep = ratio;
                    }
                }
                else if (autoMajorUnit)
                    majorStep = ratio;
            }

            // An automatic minor step is always half the major step, so 20 gives minor ticks every
            // 10.
            if (autoMinorUnit)
                minorStep = majorStep / 2d;
        }
    }

    /// <summary>
    /// Builds the whole scale for a rectangular axis: reads the data limits, widens empty ranges,
    /// rounds auto limits outward, chooses steps, aligns limits on the major step and pads bar,
    /// price and histogram charts. Every limit or step change on an attached axis ends up here.
    /// </summary>
    internal void ComputeScale(Graphics g)
    {
        // Polar and radar charts have their own scale rules.
        if (IsCircular)
        {
            ComputeCircularScale(g);
            return;
        }

        // Both flags are read once up front; dates and value labels skip the alignment of limits
        // on the major step.
        bool isDate = IsDateFormat;
        bool usesLabels = UsesLabelValues;
        // Cleared on every pass; only the bar and price branches below and the tick builders set
        // it again.
        barBaseline = double.NaN;
        // double.MinValue and double.MaxValue from these calls stand for an axis without data, so
        // the auto branches below leave the current limits alone in that case.
        dataMaximum = GetDataMaximum();
        dataMinimum = GetDataMinimum();

        // Zero or negative limits cannot be logged, so automatic limits are forced back on for
        // them.
        if (isLogarithmic)
        {
            if (minimum <= 0d)
                autoMinimum = true;
            if (maximum <= 0d)
                autoMaximum = true;
        }

        // For a Y or Y2 axis owned by a bar group, an all-negative maximum snaps to 0 when it is
        // closer to zero than half the range, so bars grow from the baseline. Min −100, max −20:
        // 40 > 20 gives max 0. This test uses the minimum still held from before this call, since
        // minimum is assigned below.
        if (autoMaximum && dataMaximum != double.MinValue)
        {
            maximum = dataMaximum;
            // Only the axis that belongs to a bar group is adjusted: group 0 for Y and group 1 for
            // Y2.
            if (!IsXAxis && Groups.HasChartType(Chart2DTypeEnum.Bar))
            {
                if (IsYAxis && Groups[0].ChartType == Chart2DTypeEnum.Bar || IsY2Axis && Groups[1].ChartType == Chart2DTypeEnum.Bar)
                {
                    if (!isLogarithmic && maximum < 0d && 0.5 * (maximum - minimum) > -maximum)
                        maximum = 0d;
                }
            }
        }

        // The mirror case for positive data: min 20 and max 100 give 0.5 × 80 = 40 > 20, so the
        // minimum drops to 0.
        if (autoMinimum && dataMinimum != double.MaxValue)
        {
            minimum = dataMinimum;
            if (!IsXAxis && Groups.HasChartType(Chart2DTypeEnum.Bar))
            {
                if (IsYAxis && Groups[0].ChartType == Chart2DTypeEnum.Bar || IsY2Axis && Groups[1].ChartType == Chart2DTypeEnum.Bar)
                {
                    if (!isLogarithmic && minimum > 0d && 0.5 * (maximum - minimum) > minimum)
                        minimum = 0d;
                }
            }
        }

        double range, dateStep;
        string format;

        // an empty range gets widened around its value
        if (maximum == minimum && !isLogarithmic)
        {
            // A nonzero value is widened by one unit each side unless its magnitude lies beyond
            // 10^±5. In that case it is bracketed by its leading digit minus and plus one at its
            // own power of ten.
            if (minimum != 0d)
            {
                bool negative = minimum < 0d;
                double exponent = Math.Log10(negative ? -minimum : minimum);
                // For 3.5e7 the exponent is 7.54, the power 7 and the leading digit 3, giving
                // 2e7..4e7. A value whose leading digit is 1 gets the power of ten itself as its
                // minimum instead of 0.
                if (exponent > 5d || exponent < -5d)
                {
                    double power = Math.Floor(exponent);
                    double mantissa = Math.Floor(Math.Pow(10d, exponent - power));
                    minimum = Math.Round(mantissa - 1d) * Math.Pow(10d, power);
                    if (minimum == 0d)
                        minimum = Math.Pow(10d, power);
                    maximum = Math.Round(mantissa + 1d) * Math.Pow(10d, power);
                    // Negative values are bracketed using their magnitude and then mirrored:
                    // −3.5e7 becomes −4e7..−2e7.
                    if (negative)
                    {
                        mantissa = minimum;
                        minimum = -maximum;
                        maximum = -mantissa;
                    }
                }
                else
                {
                    // Ordinary values get one unit each side: 5 becomes 4..6.
                    minimum--;
                    maximum++;
                }
            }
            else
            {
                // A zero value becomes 0..1.
                maximum++;
            }
        }

        // Clearing the default format string makes a previously derived date format not outlive a
        // change of range or format.
        range = maximum - minimum;
        dateStep = 0d;
        format = null;
        annotationSettings.DefaultAnnoFormatString = "";

        // A manual date format with an empty string gets a format derived from the range, which is
        // stored as the default. dateStep is the smallest step that format supports.
        if (isDate)
        {
            format = AnnotationFormatString;
            if (AnnotationFormat == FormatEnum.DateManual && format.Length == 0)
            {
                format = AnnotationFormatter.GetDateFormat(maximum, minimum);
                annotationSettings.DefaultAnnoFormatString = format;
            }
            dateStep = AnnotationFormatter.GetDateStep(0d, (AnnotationFormatEnum)AnnotationFormat, format);
        }

        // The range's order of magnitude decides how limits are rounded; labels start with the
        // same precision.
        rangeDecimals = ChartMath.GetOrderOfMagnitude(range);
        labelDecimals = rangeDecimals;

        if (autoMaximum)
        {
            if (isLogarithmic)
            {
                // A logarithmic maximum moves up to the next whole power of the base: with base
                // 10, 350 has log 2.54, ceiling 3, giving 1000.
                maximum = FromLogScale(Math.Ceiling(ToLogScale(maximum)));
            }
            else if (isDate)
            {
                // A date maximum is rounded up to a date-step boundary, and one more step is added
                // when the rounding landed below the data.
                double rounded = AnnotationFormatter.RoundDate(maximum, dateStep, true);
                if (rounded < maximum)
                    maximum = rounded + dateStep;
                else
                    maximum = rounded;
            }
            else
            {
                // A numeric maximum is rounded up at the range's decimal place; an infinite or NaN
                // result keeps the unrounded value.
                double rounded = ChartMath.CeilingToDecimalPlace(-rangeDecimals, maximum);
                if (!double.IsInfinity(rounded) && !double.IsNaN(rounded))
                    maximum = rounded;
            }
        }

        // Minimums mirror the maximum: base-10 log of 35 floors to 1, giving 10, and dates step
        // back one unit when the rounding landed above the data.
        if (autoMinimum)
        {
            if (isLogarithmic)
            {
                minimum = FromLogScale(Math.Floor(ToLogScale(minimum)));
            }
            else if (isDate)
            {
                double rounded = AnnotationFormatter.RoundDate(minimum, dateStep, false);
                if (rounded > minimum)
                    minimum = rounded - dateStep;
                else
                    minimum = rounded;
            }
            else
            {
                double rounded = ChartMath.FloorToDecimalPlace(-rangeDecimals, minimum);
                if (!double.IsInfinity(rounded) && !double.IsNaN(rounded))
                    minimum = rounded;
            }
        }

        // Logarithmic axes take fixed steps: the base for majors and 1 for minors, which
        // GetLogarithmicTicks interprets.
        if (isLogarithmic)
        {
            if (maximum == minimum)
            {
                // Equal logarithmic limits are spread one factor of the base each way: 100..100 in
                // base 10 becomes 10..1000.
                maximum *= EffectiveLogBase;
                minimum /= EffectiveLogBase;
            }
            if (autoMajorUnit)
                majorStep = EffectiveLogBase;
            if (autoMinorUnit)
                minorStep = 1d;
        }
        else if (autoMajorUnit || autoMinorUnit)
        {
            // Linear axes measure their labels to pick steps, then push automatic limits out to
            // whole multiples of the major step.
            range = maximum - minimum;
            ComputeGridSteps(g, isDate, format, dateStep);

            // align the automatic limits on the major step
            if (autoMaximum && majorStep != 0d && !isDate && !usesLabels)
            {
                // (long) truncates toward zero, so the remainder is the distance past the last
                // whole step: max 97, step 20 gives 97 − 80 = 17, and the maximum rises by 3 to
                // 100.
                range = maximum - (long)(maximum / majorStep) * majorStep;
                if (range != 0d)
                {
                    maximum += majorStep - range;
                    maximum = ChartMath.CeilingToDecimalPlace(-rangeDecimals, maximum);
                }
            }
            if (autoMinimum && majorStep != 0d && !isDate && !usesLabels)
            {
                // For the minimum the remainder is made positive and subtracted: 13 with step 20
                // drops to 0, and −13 gives −13, then 7, and drops to −20.
                range = minimum - (long)(minimum / majorStep) * majorStep;
                if (range != 0d)
                {
                    if (range < 0d)
                        range += majorStep;
                    minimum -= Math.Abs(range);
                    minimum = ChartMath.FloorToDecimalPlace(-rangeDecimals, minimum);
                }
            }
        }

        // X axes of bar charts are padded at both automatic ends so the outer bars fit; price
        // charts get one minor step each side.
        if (IsXAxis && !isLogarithmic)
        {
            if (Groups.HasChartType(Chart2DTypeEnum.Bar))
            {
                // The larger padding of the two groups wins. Zero padding falls back to the minor
                // step, and padding wider than the minor step is cut to whole minor steps: 2.5
                // with step 1 becomes 2.
                double padding = Math.Max(GetBarPadding(Groups[0]), GetBarPadding(Groups[1]));
                if (padding == 0d)
                    padding = minorStep;
                else if (minorStep < padding && minorStep != 0d)
                    padding = Math.Floor(padding / minorStep) * minorStep;

                // The unpadded minimum is kept as barBaseline so later minor ticks start from the
                // data edge rather than the padded edge.
                if (autoMinimum)
                {
                    barBaseline = minimum;
                    minimum -= padding;
                }
                if (autoMaximum)
                    maximum += padding;
                // Steps are measured again because padding changed the range.
                ComputeGridSteps(g, isDate, format, dateStep);
            }
            else if (Groups.HasChartType(Chart2DTypeEnum.HiLoOpenClose) || Groups.HasChartType(Chart2DTypeEnum.Candle))
            {
                if (autoMinimum)
                {
                    barBaseline = minimum;
                    minimum -= minorStep;
                }
                if (autoMaximum)
                    maximum += minorStep;
                ComputeGridSteps(g, isDate, format, dateStep);
            }
        }
        else if (IsXAxis && isLogarithmic && (autoMaximum || autoMinimum))
        {
            // On a logarithmic X axis with bars, a limit is pushed one factor of the base further
            // when the data comes within limit / base of it: max 1000 with data 950 gives 950 +
            // 100 ≥ 1000, so the maximum becomes 10000.
            if (Groups.HasChartType(Chart2DTypeEnum.Bar))
            {
                if (autoMaximum && dataMaximum + maximum / EffectiveLogBase >= maximum)
                    maximum *= EffectiveLogBase;
                if (autoMinimum && dataMinimum - minimum / EffectiveLogBase <= minimum)
                    minimum /= EffectiveLogBase;
            }
        }
        else if (!IsXAxis && autoMinimum && Groups.HasChartType(Chart2DTypeEnum.Histogram))
        {
            // A histogram Y axis with a positive minimum is lowered by one major step, or to 0 if
            // that would cross zero: 30 with step 20 becomes 10, while 15 becomes 0.
            if (IsYAxis && Groups[0].ChartType == Chart2DTypeEnum.Histogram || IsY2Axis && Groups[1].ChartType == Chart2DTypeEnum.Histogram)
            {
                if (minimum > 0d)
                {
                    if (minimum - majorStep > 0d)
                        minimum -= majorStep;
                    else
                        minimum = 0d;
                }
            }
        }

        // When either step is manual, label precision is raised to cover both the range and the
        // major step so the ticks do not print identical labels.
        if (!autoMajorUnit || !autoMinorUnit)
        {
            int decimals = ChartMath.GetOrderOfMagnitude(maximum - minimum);
            if (labelDecimals < decimals)
                labelDecimals = decimals;
            decimals = ChartMath.GetOrderOfMagnitude(majorStep);
            if (labelDecimals < decimals)
                labelDecimals = decimals;

            // General and round-trip numeric formats also ask for the decimals needed to tell
            // adjacent ticks apart with the current formatting string.
            if (annotationSettings.AnnoFormat == AnnotationFormatEnum.NumericGeneral ||
                annotationSettings.AnnoFormat == AnnotationFormatEnum.NumericGeneral ||
                annotationSettings.AnnoFormat == AnnotationFormatEnum.NumericRoundtrip)
            {
                string formatting = annotationSettings.getAnnoFormattingString();
                decimals = ChartMath.GetRequiredDecimals(labelDecimals, minimum, maximum, majorStep, formatting);
                if (labelDecimals < decimals)
                    labelDecimals = decimals;
            }
        }
    }

    /// <summary>
    /// Scale for polar and radar charts. The angular X axis of a polar chart spans the full circle,
    /// while radial axes run from zero, or the data minimum when it is positive, out to the largest
    /// absolute data value, and steps are picked from how many labels fit.
    /// </summary>
    private void ComputeCircularScale(Graphics g)
    {
        bool isX = IsXAxis;
        barBaseline = double.NaN;
        dataMaximum = GetDataMaximum();
        dataMinimum = GetDataMinimum();

        // A polar angle axis always covers 0 to the sweep, 360 or 2π, whatever the data.
        if (isX && IsPolar)
        {
            maximum = SweepAngle;
            minimum = 0d;
        }
        else
        {
            // A radius cannot be negative, so the maximum is the larger of the data maximum and
            // the data minimum's magnitude: data −40..25 gives 40.
            if (autoMaximum)
            {
                maximum = dataMaximum;
                if (Math.Abs(dataMinimum) > maximum)
                    maximum = Math.Abs(dataMinimum);
            }
            if (autoMinimum)
            {
                // Negative data clamps the minimum to 0.
                if (dataMinimum >= 0d)
                    minimum = dataMinimum;
                else
                    minimum = 0d;
            }
        }

        double range = maximum - minimum;
        rangeDecimals = ChartMath.GetOrderOfMagnitude(range);

        // Only radial axes round their limits; the angle axis keeps its exact sweep.
        if (!isX)
        {
            if (autoMaximum)
                maximum = ChartMath.CeilingToDecimalPlace(-rangeDecimals, maximum);
            if (autoMinimum)
                minimum = ChartMath.FloorToDecimalPlace(-rangeDecimals, minimum);
        }

        if (autoMajorUnit || autoMinorUnit)
        {
            bool ownsGraphics = false;
            // A Graphics is borrowed from the chart when none is passed and disposed again after
            // measuring.
            if (g == null && ParentChart != null)
            {
                g = ParentChart.CreateGraphics();
                if (g != null)
                    ownsGraphics = true;
            }

            if (g == null)
            {
                majorStep = range;
            }
            else
            {
                SizeF maxSize = SizeF.Empty;
                SizeF minSize = SizeF.Empty;
                // Labels drawn next to the axis are measured. Other placements use a fixed 8 × 8
                // cell so the count still has a size to work with.
                if (tickLabelPlacement == TickLabelsEnum.NextToAxis)
                {
                    maxSize = g.MeasureString(annotationSettings.getAnnoFormatString(maximum), m_ChartStyle.Font, PointF.Empty, annotationSettings.CalculatedStringFormat);
                    minSize = g.MeasureString(annotationSettings.getAnnoFormatString(minimum), m_ChartStyle.Font, PointF.Empty, annotationSettings.CalculatedStringFormat);
                }
                else
                {
                    maxSize = new SizeF(8f, 8f);
                    minSize = new SizeF(8f, 8f);
                }

                if (ownsGraphics)
                {
                    g.Dispose();
                    g = null;
                    ownsGraphics = false;
                }

                if (maxSize.Width < minSize.Width)
                    maxSize.Width = minSize.Width;
                if (maxSize.Height < minSize.Height)
                    maxSize.Height = minSize.Height;

                double step = range;
                // Label count comes from how many label heights fit in the plot circle's height.
                int count = RoundFloat(axisBounds.Height / maxSize.Height);
                if (count > 0)
                {
                    // On the angle axis the count is snapped to values that divide a circle
                    // evenly.
                    if (isX)
                    {
                        // Degree and π tables are scanned for the first entry the count reaches,
                        // and the count becomes (entry − 1) × 2. In degrees a count of 10 passes
                        // 19 and 13, stops at 7 and gives 12 parts, so 360 splits into 30-degree
                        // steps.
                        int[] limits = null;
                        if (UsesDegrees)
                            limits = new int[] { 19, 13, 7, 5, 3, 0 };
                        else if (HasPiAnnotations)
                            limits = new int[] { 9, 5, 3, 0 };

                        // Counts below every entry stop at the trailing 0 and give −2, which skips
                        // the division and leaves the full sweep as the step.
                        if (limits != null)
                        {
                            int i = 0;
                            for (; i < limits.Length; i++)
                            {
                                if (count >= limits[i])
                                    break;
                            }
                            count = (limits[i] - 1) * 2;
                        }
                        else
                        {
                            // Plain radians are capped at 5 labels unless more fit across the
                            // width, then turned into (count − 1) × 2 parts.
                            if (count > 5)
                            {
                                count = 5;
                                int across = RoundFloat(axisBounds.Width / maxSize.Width);
                                if (across > 5)
                                    count = across;
                            }
                            count = (count - 1) * 2;
                            // Six or more parts are trimmed to a multiple of four: a count of 4
                            // gives 6, trimmed to 4, while a count of 5 gives 8 and is kept. The
                            // cap of 36 bounds the total.
                            if (count >= 6 && count % 4 != 0)
                                count -= 2;
                            if (count > 36)
                                count = 36;
                        }
                    }
                    else
                    {
                        // Radial axes on the east or west count across the width instead of the
                        // height; only a quarter of the fitting labels are used.
                        if (m_compass == RectCompassEnum.East || m_compass == RectCompassEnum.West)
                            count = RoundFloat(axisBounds.Width / maxSize.Width);
                        count /= 4;
                    }

                    if (count > 0)
                        range /= count;

                    // The angle axis uses the plain division as its step with six decimals for
                    // labels.
                    if (isX)
                    {
                        step = range;
                        labelDecimals = 6;
                    }
                    else
                    {
                        // Radial steps are rounded to a nice value, then halved up to four times
                        // while larger than the whole range, and finally clamped to the range.
                        labelDecimals = ChartMath.GetOrderOfMagnitude(range);
                        step = ChartMath.GetNiceStep(2d * range, -rangeDecimals, true);
                        if (step < range)
                            step = ChartMath.GetNiceStep(range, -rangeDecimals + 1, false);
                        if (step < range)
                            step = ChartMath.GetNiceNumber(range);

                        int tries = 4;
                        while (step > maximum - minimum && tries > 0)
                        {
                            tries--;
                            step /= 2d;
                        }
                        if (step > maximum - minimum)
                            step = maximum - minimum;
                    }

                    if (autoMajorUnit)
                        majorStep = step;
                }
            }

            // Minor steps are half the major step on circular axes too.
            if (autoMinorUnit)
                minorStep = majorStep / 2d;
        }
    }

    /// <summary>
    /// An axis counts as active only when it is visible and found data at the last AutoPosition.
    /// </summary>
    internal bool IsActive
    {
        get { return hasData && Visible; }
    }

    /// <summary>
    /// Folds one group's candidate limit into the running limit. NaN candidates and values the data
    /// marks as holes are ignored, and the first valid value starts the running limit.
    /// </summary>
    private double MergeExtreme(ChartGroup group, double current, double candidate, bool isMaximum)
    {
        if (!double.IsNaN(candidate) && !group.ChartData.IsHole(candidate))
        {
            if (double.IsNaN(current))
            {
                // On a rectangular logarithmic axis, zero or negative values are refused as a
                // first value and as new minimums. A new maximum needs no check because anything
                // larger than a positive running value is positive.
                if (isLogarithmic && IsCartesian)
                {
                    if (candidate > 0d)
                        current = candidate;
                }
                else
                    current = candidate;
            }
            else if (isMaximum)
            {
                if (candidate > current)
                    current = candidate;
            }
            else if (candidate < current)
            {
                if (isLogarithmic && IsCartesian)
                {
                    if (candidate > 0d)
                        current = candidate;
                }
                else
                    current = candidate;
            }
        }
        return current;
    }

    /// <summary>
    /// A group counts only when it is visible, has data and has a series that is not excluded.
    /// </summary>
    private bool HasVisibleData(ChartGroup group)
    {
        bool visible = group.Visible && group.HasData;
        if (visible)
        {
            bool allHidden = true;
            foreach (ChartDataSeries series in group.ChartData.SeriesList)
            {
                if (series.Display != SeriesDisplayEnum.Exclude)
                {
                    // A series that excludes holes counts only when at least one point has both X
                    // and Y set; series with no Y values, or no X values without auto-enumeration,
                    // are skipped.
                    if (series.Display == SeriesDisplayEnum.ExcludeHoles)
                    {
                        if (series.Y.Length == 0 || series.X.Length == 0 && !series.AutoEnumerate)
                            continue;

                        for (int i = 0; i < series.Length; i++)
                        {
                            if (!double.IsNaN(series.X.ValueAt(i)) && !double.IsNaN(series.Y.ValueAt(i)))
                            {
                                allHidden = false;
                                break;
                            }
                        }
                        if (allHidden)
                            continue;
                    }
                    allHidden = false;
                    break;
                }
            }
            // allHidden stays true when every series was excluded or had only holes, making the
            // group invisible for scaling.
            visible = !allHidden;
        }
        return visible;
    }

    /// <summary>
    /// Returns this axis's data maximum or minimum, building the area's shared cache on first use.
    /// Each group's data bounds are folded in: X from every group, Y from group 0 and the Y2 fields
    /// (MaxZ/MinZ) from group 1.
    /// </summary>
    private double GetDataExtreme(bool isMaximum)
    {
        double result = double.NaN;
        ChartGroup group = null;
        // The cache lives on the area and is shared by all three axes. It is rebuilt only after
        // something sets layoutHelper to null, as the IsLogarithmic setter does.
        DataBounds bounds = Area.layoutHelper;

        if (bounds == null)
        {
            bounds = new DataBounds();
            Area.layoutHelper = bounds;

            // Groups without visible data leave the cache fields at the DataBounds defaults.
            for (int count = Groups.Count, i = 0; i < count; i++)
            {
                group = Groups[i];
                if (HasVisibleData(group))
                {
                    ChartData data = group.ChartData;
                    double maxX = 0d;
                    double minX = 0d;
                    double maxY = 0d;
                    double minY = 0d;

                    // The cache is built by whichever axis asks first, so the isLogarithmic tests
                    // here use that axis's setting; either of the group's own axes being
                    // logarithmic also selects the fit bounds.
                    bool useLogs = isLogarithmic;
                    if (!useLogs)
                    {
                        if (i == 0)
                            useLogs = Area.PrimaryXAxis.IsLogarithmic || Area.PrimaryYAxis.IsLogarithmic;
                        else
                            useLogs = Area.PrimaryXAxis.IsLogarithmic || Area.PrimaryY2Axis.IsLogarithmic;
                    }

                    // Logarithmic charts use fit bounds, which receive the X and Y log flags of
                    // the group's axes; otherwise plain data bounds are used.
                    if (useLogs && IsCartesian)
                    {
                        if (i == 0)
                            data.GetFitBounds(ref maxX, ref minX, ref maxY, ref minY, Area.PrimaryXAxis.IsLogarithmic, Area.PrimaryYAxis.IsLogarithmic);
                        else
                            data.GetFitBounds(ref maxX, ref minX, ref maxY, ref minY, Area.PrimaryXAxis.IsLogarithmic, Area.PrimaryY2Axis.IsLogarithmic);
                    }
                    else
                    {
                        data.GetDataBounds(ref maxX, ref minX, ref maxY, ref minY);
                    }

                    // Gantt bars extend half a bar width beyond their positions. Width is divided
                    // by 200 and a single visible series uses 0.5.
                    if (group.ChartType == Chart2DTypeEnum.Gantt)
                    {
                        int seriesCount = group.ChartData.SeriesList.VisibleCount;
                        double halfBar = group.Gantt.Width / 200d;
                        if (seriesCount == 1)
                            halfBar = 0.5;

                        // With X values as labels the numeric range is widened; otherwise the axis
                        // is indexed by series, so 3 series with width 80 give −0.4..2.4.
                        if (group.Gantt.AxisLabelsSource == AxisLabelsSourceEnum.XValues)
                        {
                            maxX += halfBar;
                            minX -= halfBar;
                        }
                        else
                        {
                            maxX = seriesCount - 1 + halfBar;
                            minX = -halfBar;
                        }
                        // A logarithmic Gantt axis replaces a negative minimum with 1% of the
                        // maximum.
                        if (isLogarithmic && minX < 0d)
                            minX = 0.01 * maxX;
                    }

                    // X limits are merged through the primary X axis so its logarithmic setting
                    // decides which values are accepted.
                    bounds.MaxX = Area.PrimaryXAxis.MergeExtreme(group, bounds.MaxX, maxX, true);
                    bounds.MinX = Area.PrimaryXAxis.MergeExtreme(group, bounds.MinX, minX, false);
                    // An inverted X range, as left by groups whose values were all refused, falls
                    // back to 0..1.
                    if (bounds.MinX > bounds.MaxX)
                    {
                        bounds.MinX = 0d;
                        bounds.MaxX = 1d;
                    }

                    // Y bounds are assigned, not merged, since only group 0 feeds them. A
                    // percent-stacked group always spans 0..1, or 0.01..1 on a log axis.
                    if (i == 0)
                    {
                        if (group.IsPercentStacked)
                        {
                            bounds.MaxY = 1d;
                            bounds.MinY = isLogarithmic ? 0.01 : 0d;
                        }
                        else
                        {
                            bounds.MaxY = maxY;
                            bounds.MinY = minY;
                        }
                    }
                    else if (group.IsPercentStacked)
                    {
                        // Group 1 feeds the Y2 fields with the same percent-stacked rule.
                        bounds.MaxZ = 1d;
                        bounds.MinZ = isLogarithmic ? 0.01 : 0d;
                    }
                    else
                    {
                        // Ordinary group 1 data sets the Y2 limits directly.
                        bounds.MaxZ = maxY;
                        bounds.MinZ = minY;
                    }
                }
            }
        }

        // Picks the pair of cached fields that belongs to this axis.
        switch (axisId)
        {
            case AxisIdEnum.X:
                if (isMaximum)
                    result = bounds.MaxX;
                else
                    result = bounds.MinX;
                break;

            case AxisIdEnum.Y:
                if (isMaximum)
                    result = bounds.MaxY;
                else
                    result = bounds.MinY;
                break;

            case AxisIdEnum.Y2:
                if (isMaximum)
                    result = bounds.MaxZ;
                else
                    result = bounds.MinZ;
                break;
        }
        return result;
    }

    private double GetDataMaximum()
    {
        return GetDataExtreme(true);
    }

    private double GetDataMinimum()
    {
        return GetDataExtreme(false);
    }

    /// <summary>
    /// Same cast as Area; both names are used for the owning area.
    /// </summary>
    private AxesChartArea OwnerArea
    {
        get { return (AxesChartArea)(object)m_owner; }
    }

    protected override int GetContentWidth(Graphics g, int height)
    {
        return base.GetContentWidth(g, height);
    }

    protected override int GetContentHeight(Graphics g, int width)
    {
        return base.GetContentHeight(g, width);
    }

    /// <summary>
    /// East and west axes run vertically; the compass alone decides, whatever the axis id.
    /// </summary>
    internal bool IsVertical
    {
        get { return m_compass == RectCompassEnum.West || m_compass == RectCompassEnum.East; }
    }

    /// <summary>
    /// Maps the style's vertical text alignment to a string alignment: Bottom becomes Near, Top
    /// becomes Far and anything else Center.
    /// </summary>
    internal StringAlignment GetVerticalAlignment()
    {
        if (StyleReference.TextVerticalAlignment == Styles.AlignVertEnum.Bottom)
            return StringAlignment.Near;
        if (StyleReference.TextVerticalAlignment == Styles.AlignVertEnum.Top)
            return StringAlignment.Far;
        return StringAlignment.Center;
    }

    /// <summary>
    /// Maps the style's horizontal alignment straight across: Near to Near, Far to Far, otherwise
    /// Center.
    /// </summary>
    internal StringAlignment GetHorizontalAlignment()
    {
        if (StyleReference.HorizontalAlignment == Styles.AlignHorzEnum.Near)
            return StringAlignment.Near;
        if (StyleReference.HorizontalAlignment == Styles.AlignHorzEnum.Far)
            return StringAlignment.Far;
        return StringAlignment.Center;
    }

    internal void SetVerticalAlignment(StringAlignment alignment)
    {
        if (alignment == StringAlignment.Near)
        {
            StyleReference.TextVerticalAlignment = Styles.AlignVertEnum.Bottom;
            return;
        }
        if (alignment == StringAlignment.Far)
        {
            StyleReference.TextVerticalAlignment = Styles.AlignVertEnum.Top;
            return;
        }
        StyleReference.TextVerticalAlignment = Styles.AlignVertEnum.Center;
    }

    internal void SetHorizontalAlignment(StringAlignment alignment)
    {
        if (alignment == StringAlignment.Near)
        {
            StyleReference.HorizontalAlignment = Styles.AlignHorzEnum.Near;
            return;
        }
        if (alignment == StringAlignment.Far)
        {
            StyleReference.HorizontalAlignment = Styles.AlignHorzEnum.Far;
            return;
        }
        StyleReference.HorizontalAlignment = Styles.AlignHorzEnum.Center;
    }

    /// <summary>
    /// Reads and writes whichever style alignment runs along the axis: vertical alignment for east
    /// and west axes, horizontal for north and south.
    /// </summary>
    internal StringAlignment TextAlignment
    {
        get
        {
            if (IsVertical)
                return GetVerticalAlignment();
            return GetHorizontalAlignment();
        }
        set
        {
            if (IsVertical)
            {
                SetVerticalAlignment(value);
                return;
            }
            SetHorizontalAlignment(value);
        }
    }

    /// <summary>
    /// Steps the text rotation to the next enumeration value, wrapping from the last to the first.
    /// </summary>
    internal void RotateNext()
    {
        // Move the rotation to the next value of the enumeration.
        Styles.RotationEnum[] values = (Styles.RotationEnum[])Enum.GetValues(typeof(Styles.RotationEnum));
        // The rotation's integer value is used as an index into the value array, which matches
        // only when the enumeration's values run 0, 1, 2 and so on in declaration order.
        int index = (int)Rotation;
        int count = values.Length;
        index = (index + 1) % count;
        Rotation = values[index];
    }

    /// <summary>
    /// Steps the rotation backwards, wrapping from the first value to the last.
    /// </summary>
    internal void RotatePrevious()
    {
        // Move the rotation to the previous value of the enumeration.
        Styles.RotationEnum[] values = (Styles.RotationEnum[])Enum.GetValues(typeof(Styles.RotationEnum));
        int index = (int)Rotation;
        int count = values.Length;
        // Adding count before the modulo keeps the index non-negative when stepping back from 0.
        index = (index - 1 + count) % count;
        Rotation = values[index];
    }

    /// <summary>
    /// Moves the axis to the neighbouring compass position.
    /// </summary>
    internal void FlipCompass(bool isXAxis)
    {
        AxisCompassEnum compass = (AxisCompassEnum)m_compass;
        StringAlignment oldAlign = TextAlignment;
        AxisCompassEnum oldCompass = compass;

        // Alignment and rotation are changed while the old compass is still in place, so they
        // apply to the old orientation's alignment property.
        if (isXAxis.Equals(IsXAxis))
        {
            if (compass == AxisCompassEnum.North)
            {
                compass = AxisCompassEnum.East;
                TextAlignment = StringAlignment.Far;
                RotateNext();
            }
            else if (compass == AxisCompassEnum.South)
            {
                compass = AxisCompassEnum.West;
                TextAlignment = StringAlignment.Near;
                RotatePrevious();
            }
        }
        else if (compass == AxisCompassEnum.East)
        {
            // Each move rotates the title a quarter step opposite to the reverse move, so flipping
            // there and back restores the original rotation.
            compass = AxisCompassEnum.North;
            TextAlignment = StringAlignment.Far;
            RotatePrevious();
        }
        else if (compass == AxisCompassEnum.West)
        {
            compass = AxisCompassEnum.South;
            TextAlignment = StringAlignment.Near;
            RotateNext();
        }

        // Once the compass really changed, the alignment that was in effect before is written
        // again, now to the new orientation's alignment property.
        if (!compass.Equals(oldCompass))
        {
            m_compass = (RectCompassEnum)compass;
            TextAlignment = oldAlign;
        }
    }

    [LocalizedDescription("Gets or sets the maximum value of the axis")]
    [RefreshProperties(RefreshProperties.Repaint)]
    public double Maximum
    {
        get { return maximum; }
        // An unowned axis only stores the value; an owned axis switches to a manual maximum and
        // recomputes.
        set
        {
            if (m_owner == null)
            {
                maximum = value;
                return;
            }

            autoMaximum = false;
            if (maximum != value)
            {
                // While scrolling, setting the maximum scrolls the view so it ends at the value
                // instead of changing the limit; values outside the scroll bar's range are
                // ignored.
                if (scrollBar.IsScrollEnabled)
                {
                    if (value >= scrollBar.Min && value <= scrollBar.Max)
                    {
                        // span × Scale is treated as the visible width, so the view starts at
                        // value minus that width. Min 0, Max 100, Scale 0.2 and value 60 give a
                        // start of 40.
                        double newValue = value - (scrollBar.Max - scrollBar.Min) * scrollBar.Scale;
                        // The scroll position is the start's share of the scrollable part: 40 /
                        // 100 / (1 − 0.2) = 0.5.
                        scrollBar.Value = (newValue - scrollBar.Min) / (scrollBar.Max - scrollBar.Min) / (1d - scrollBar.Scale);
                    }
                    return;
                }

                // A maximum at or below the minimum pushes the minimum down to keep the old width,
                // making it manual as well: 0..10 set to −5 gives −15..−5.
                if (value <= minimum)
                {
                    if (isLogarithmic)
                    {
                        // A logarithmic axis instead places the minimum one factor of the base
                        // below.
                        minimum = value / logBase;
                    }
                    else if (value > double.MinValue + (maximum - minimum))
                    {
                        // If the subtraction loses the width to rounding, a width of 1 is used.
                        minimum = value - (maximum - minimum);
                        if (minimum == value)
                            minimum = value - 1d;
                    }
                    else
                    {
                        // A width that would run past double.MinValue clamps to it.
                        minimum = double.MinValue;
                    }
                    autoMinimum = false;
                }

                // The scale is recomputed with the new limit, which may still round an automatic
                // minimum outward.
                maximum = value;
                ComputeScale(null);
                NotifyChanges();
            }
        }
    }

    [LocalizedDescription("Gets or sets the minimum value of the axis")]
    [RefreshProperties(RefreshProperties.Repaint)]
    public double Minimum
    {
        get { return minimum; }
        // Mirrors the Maximum setter: an unowned axis only stores the value, an owned one switches
        // to a manual minimum.
        set
        {
            if (m_owner == null)
            {
                minimum = value;
                return;
            }

            autoMinimum = false;
            if (minimum != value)
            {
                // While scrolling, the view is moved to start at the value: Min 0, Max 100, Scale
                // 0.2 and value 40 give 40 / 100 / 0.8 = 0.5.
                if (scrollBar.IsScrollEnabled)
                {
                    if (value >= scrollBar.Min && value <= scrollBar.Max)
                    {
                        scrollBar.Value = (value - scrollBar.Min) / (scrollBar.Max - scrollBar.Min) / (1d - scrollBar.Scale);
                    }
                    return;
                }

                // A minimum at or above the maximum pushes the maximum up by the old width, by one
                // factor of the base on log axes, or to double.MaxValue when that would overflow.
                if (value >= maximum)
                {
                    if (isLogarithmic)
                    {
                        maximum = value * logBase;
                    }
                    else if (value < double.MaxValue - (maximum - minimum))
                    {
                        // If rounding swallows the width, the maximum is set one unit above.
                        maximum = value + (maximum - minimum);
                        if (maximum == value)
                            maximum = value + 1d;
                    }
                    else
                    {
                        maximum = double.MaxValue;
                    }
                    autoMaximum = false;
                }

                // The new minimum is stored and the scale recomputed and announced.
                minimum = value;
                ComputeScale(null);
                NotifyChanges();
            }
        }
    }

    /// <summary>
    /// Shared by SetRangeValues for both limits.
    /// </summary>
    private ArgumentException CreateArrayArgumentException()
    {
        return new ArgumentException(Localizer.GetString("Arrays cannot be used for min and max axis values"));
    }

    /// <summary>
    /// Sets the axis minimum and maximum and recalculates the scale.
    /// </summary>
    public void SetRange(double min, double max)
    {
        // Sets both limits as given and makes them manual; unlike the property setters it neither
        // checks their order nor scrolls.
        autoMinimum = false;
        autoMaximum = false;
        minimum = min;
        maximum = max;
        ComputeScale(null);
        NotifyChanges();
    }

    /// <summary>
    /// Same as SetRange but without recomputing or notifying, so callers must run ComputeScale
    /// themselves before the limits take effect.
    /// </summary>
    internal void SetRangeSilently(double min, double max)
    {
        autoMinimum = false;
        autoMaximum = false;
        minimum = min;
        maximum = max;
    }

    /// <summary>
    /// Sets the axis limits; a null value keeps the current limit.
    /// </summary>
    public void SetRangeValues(object min, object max)
    {
        // A null argument keeps the current limit and leaves its auto flag alone; any other value
        // is converted to a double and made manual.
        double maxValue = 0d;
        double minValue = 0d;

        if (min == null)
        {
            minValue = minimum;
        }
        else
        {
            // Arrays are refused explicitly before conversion.
            if (min is Array)
                throw CreateArrayArgumentException();

            // The data converter accepts the same value types the chart data uses, such as dates,
            // and yields their double form.
            C1ChartDataConverter converter = new C1ChartDataConverter(min);
            minValue = converter.DoubleVal;
            autoMinimum = false;
        }

        if (max == null)
        {
            maxValue = maximum;
        }
        else
        {
            if (max is Array)
                throw CreateArrayArgumentException();

            C1ChartDataConverter converter = new C1ChartDataConverter(max);
            maxValue = converter.DoubleVal;
            autoMaximum = false;
        }

        // Reversed arguments are swapped, so the minimum always receives the smaller value.
        if (minValue > maxValue)
        {
            double temp = minValue;
            minValue = maxValue;
            maxValue = temp;
        }

        minimum = minValue;
        maximum = maxValue;
        ComputeScale(null);
        NotifyChanges();
    }

    /// <summary>
    /// Converts the current minimum to the requested type, with null meaning double.
    /// </summary>
    public object GetMinimumAs(Type type)
    {
        if (type == null)
            type = typeof(double);
        C1ChartDataConverter converter = new C1ChartDataConverter(minimum);
        return converter.GetDataByType(type);
    }

    public object GetMaximumAs(Type type)
    {
        if (type == null)
            type = typeof(double);
        C1ChartDataConverter converter = new C1ChartDataConverter(maximum);
        return converter.GetDataByType(type);
    }

    /// <summary>
    /// The data type comes from the first series of the group behind this axis, X values for the X
    /// axis and Y values otherwise; without series it is double.
    /// </summary>
    private Type GetDataType()
    {
        Type type = typeof(double);
        // Y2 reads group 1, X and Y read group 0.
        ChartGroup group = IsY2Axis ? Groups[1] : Groups[0];
        if (group != null)
        {
            ChartDataSeriesCollection seriesList = group.ChartData.SeriesList;
            if (seriesList.Count > 0)
            {
                if (IsXAxis)
                    type = seriesList[0].X.DataType;
                else
                    type = seriesList[0].Y.DataType;
            }
        }
        return type;
    }

    /// <summary>
    /// Returns the limits in the same type as the axis's data, such as a date for date-valued
    /// series.
    /// </summary>
    public object GetMinimumValue()
    {
        return GetMinimumAs(GetDataType());
    }

    public object GetMaximumValue()
    {
        return GetMaximumAs(GetDataType());
    }

    [LocalizedDescription("Gets the axis name")]
    public string AxisName
    {
        get { return axisName; }
    }

    /// <summary>
    /// Produces AxisX, AxisY or AxisY2 from the name set by the full constructor.
    /// </summary>
    public override string ToString()
    {
        return "Axis" + axisName;
    }

    [LocalizedDescription("Gets or sets the clockwise angle of rotation for the axis annotations")]
    [RefreshProperties(RefreshProperties.Repaint)]
    public int AnnotationRotation
    {
        get { return annotationSettings.AnnotationRotation; }
        set
        {
            // Rotation is stored in the shared annotation settings and used both when measuring
            // and when drawing labels.
            annotationSettings.AnnotationRotation = value;
            NotifyChanges();
        }
    }

    [LocalizedDescription("Gets or sets the annotation format")]
    [RefreshProperties(RefreshProperties.Repaint)]
    public virtual FormatEnum AnnotationFormat
    {
        // The public format enumeration and the internal annotation format enumeration are cast by
        // value, so their members must stay numerically aligned.
        get { return (FormatEnum)annotationSettings.AnnoFormat; }
        set
        {
            annotationSettings.AnnoFormat = (AnnotationFormatEnum)value;
            NotifyChanges();
        }
    }

    [LocalizedDescription("Gets or set the annotation format string used with manual formats")]
    [RefreshProperties(RefreshProperties.Repaint)]
    public virtual string AnnotationFormatString
    {
        get { return annotationSettings.AnnoFormatString; }
        set
        {
            annotationSettings.AnnoFormatString = value;
            NotifyChanges();
        }
    }

    [LocalizedDescription("Gets or sets whether the annotation text is displayed vertically.  AnnoVerticalText allows some double byte characters to be rendered from top to bottom instead of left to right. For single byte characters VerticalText appears as rotated text, 90 degrees in the clockwise direction.")]
    [RefreshProperties(RefreshProperties.Repaint)]
    public virtual bool AnnotationVerticalText
    {
        get { return annotationSettings.AnnoVerticalText; }
        set
        {
            annotationSettings.AnnoVerticalText = value;
            NotifyChanges();
        }
    }

    [LocalizedDescription("Gets or sets whether the label text is displayed vertically.  VerticalText allows some double byte characters to be rendered from top to bottom instead of left to right. For single byte characters VerticalText appears as rotated text, 90 degrees in the clockwise direction.")]
    [RefreshProperties(RefreshProperties.Repaint)]
    public virtual bool LabelVerticalText
    {
        get { return m_ChartStyle.VerticalText; }
        set
        {
            m_ChartStyle.VerticalText = value;
            NotifyChanges();
        }
    }

    [LocalizedDescription("Get or sets the thickness of the axis in pixels")]
    [RefreshProperties(RefreshProperties.Repaint)]
    public int Thickness
    {
        get { return axisThickness; }
        set
        {
            // Zero is accepted and hides the axis line; negative values become 1.
            if (value >= 0)
                axisThickness = value;
            else
                axisThickness = 1;
            NotifyChanges();
        }
    }

    [LocalizedDescription("Get or sets whether the axis is normal or reversed")]
    [RefreshProperties(RefreshProperties.Repaint)]
    public bool Reversed
    {
        get { return isReversed; }
        set
        {
            isReversed = value;
            NotifyChanges();
        }
    }

    [LocalizedDescription("Gets or sets the units between major tick marks")]
    [RefreshProperties(RefreshProperties.Repaint)]
    public double MajorUnit
    {
        // Radar X axes report the even angle between spokes from the last paint: 360 degrees over
        // 6 spokes gives 60.
        get
        {
            if (IsRadar && IsXAxis && majorTickCount > 0)
                return SweepAngle / majorTickCount;
            return majorStep;
        }
        set
        {
            // An owned axis that receives a unit switches to manual steps but does not recompute
            // the scale here; the next layout applies it.
            majorStep = value;
            if (m_owner != null)
            {
                autoMajorUnit = false;
                NotifyChanges();
            }
        }
    }

    [LocalizedDescription("Gets or sets the units between minor tick marks")]
    [RefreshProperties(RefreshProperties.Repaint)]
    public double MinorUnit
    {
        get
        {
            // Radar minor units are half the spoke angle, so 6 spokes give 30 degrees.
            if (IsRadar && IsXAxis && majorTickCount > 0)
                return SweepAngle / (2 * majorTickCount);
            return minorStep;
        }
        set
        {
            minorStep = value;
            if (m_owner != null)
            {
                autoMinorUnit = false;
                NotifyChanges();
            }
        }
    }

    [LocalizedDescription("Get or sets whether major tick mark values are calculated automatically")]
    [RefreshProperties(RefreshProperties.Repaint)]
    public bool AutoMajorUnit
    {
        get { return autoMajorUnit; }
        set
        {
            // Switching steps between automatic and manual only notifies; the steps change at the
            // next ComputeScale.
            autoMajorUnit = value;
            NotifyChanges();
        }
    }

    [LocalizedDescription("Get or sets whether minor tick mark values are calculated automatically")]
    [RefreshProperties(RefreshProperties.Repaint)]
    public bool AutoMinorUnit
    {
        get { return autoMinorUnit; }
        set
        {
            autoMinorUnit = value;
            NotifyChanges();
        }
    }

    [LocalizedDescription("Gets or sets whether the axis maximum value is calculated automatically")]
    [RefreshProperties(RefreshProperties.Repaint)]
    public bool AutoMaximum
    {
        get { return autoMaximum; }
        set
        {
            // An unowned axis just stores the flag.
            if (m_owner == null)
            {
                autoMaximum = value;
                return;
            }
            // Turning automatic on recomputes the limit from data; turning it off keeps the
            // current value as the manual limit.
            if (value != autoMaximum)
            {
                autoMaximum = value;
                if (value)
                {
                    ComputeScale(null);
                    NotifyChanges();
                }
            }
        }
    }

    [LocalizedDescription("Gets or sets whether the axis minimum value is calculated automatically")]
    [RefreshProperties(RefreshProperties.Repaint)]
    public bool AutoMinimum
    {
        get { return autoMinimum; }
        set
        {
            if (m_owner == null)
            {
                autoMinimum = value;
                return;
            }
            if (value != autoMinimum)
            {
                autoMinimum = value;
                if (value)
                {
                    ComputeScale(null);
                    NotifyChanges();
                }
            }
        }
    }

    [LocalizedDescription("Gets or sets the type of major tick mark")]
    [RefreshProperties(RefreshProperties.Repaint)]
    public TickMarksEnum MajorTickMarks
    {
        get { return majorTickMarks; }
        set
        {
            majorTickMarks = value;
            NotifyChanges();
        }
    }

    [LocalizedDescription("Gets or sets the type of minor tick mark")]
    [RefreshProperties(RefreshProperties.Repaint)]
    public TickMarksEnum MinorTickMarks
    {
        get { return minorTickMarks; }
        set
        {
            minorTickMarks = value;
            NotifyChanges();
        }
    }

    [LocalizedDescription("Gets or sets an integral factor for major tick mark length")]
    [RefreshProperties(RefreshProperties.Repaint)]
    public int MajorTickFactor
    {
        get { return majorTickFactor; }
        set
        {
            // Factors outside 1..20 and repeats of the current value are ignored without an error.
            if (value != majorTickFactor && value > 0 && value <= 20)
            {
                majorTickFactor = value;
                NotifyChanges();
            }
        }
    }

    [LocalizedDescription("Gets or sets an integral factor for minor tick mark length")]
    [RefreshProperties(RefreshProperties.Repaint)]
    public int MinorTickFactor
    {
        get { return minorTickFactor; }
        set
        {
            if (value != minorTickFactor && value > 0 && value <= 20)
            {
                minorTickFactor = value;
                NotifyChanges();
            }
        }
    }

    [LocalizedDescription("Gets or sets the approximate number of intervals delineated by gauge marks between major tick marks.")]
    [RefreshProperties(RefreshProperties.Repaint)]
    public int GaugeMarkIntervals
    {
        get { return gaugeIntervals; }
        set
        {
            // Values outside 0..50 are ignored; 0 switches gauge marks off.
            if (value != gaugeIntervals && value >= 0 && value <= 50)
            {
                gaugeIntervals = value;
                NotifyChanges();
            }
        }
    }

    [LocalizedDescription("Gets or sets whether axis annotations are permitted to overlap.")]
    [RefreshProperties(RefreshProperties.Repaint)]
    public bool AllowOverlapping
    {
        get { return allowOverlap; }
        set
        {
            // Only a real change notifies the area.
            if (value != allowOverlap)
            {
                allowOverlap = value;
                NotifyChanges();
            }
        }
    }

    [LocalizedDescription("Gets or sets the placement of the annotation labels relative to the axis.")]
    [RefreshProperties(RefreshProperties.Repaint)]
    public TickLabelsEnum TickLabelPlacement
    {
        get { return tickLabelPlacement; }
        set
        {
            tickLabelPlacement = value;
            NotifyChanges();
        }
    }

    [LocalizedDescription("Gets or sets the major grid lines object")]
    [RefreshProperties(RefreshProperties.Repaint)]
    public ChartGridStyle MajorGridLines
    {
        get { return majorGridStyle; }
        set
        {
            // The new style's notifications are redirected to this axis before it replaces the old
            // one.
            value.SetNotifier(this);
            majorGridStyle = value;
            NotifyChanges();
        }
    }

    [LocalizedDescription("Gets or sets the minor grid lines object")]
    [RefreshProperties(RefreshProperties.Repaint)]
    public ChartGridStyle MinorGridLines
    {
        get { return minorGridStyle; }
        set
        {
            value.SetNotifier(this);
            minorGridStyle = value;
            NotifyChanges();
        }
    }

    [LocalizedDescription("Gets or sets the method of annotation")]
    [RefreshProperties(RefreshProperties.Repaint)]
    public AnnotationMethodEnum AnnotationMethod
    {
        get { return annotationMethod; }
        set
        {
            annotationMethod = value;
            NotifyChanges();
        }
    }

    [LocalizedDescription("Gets the ValueLabels collection for this axis")]
    [RefreshProperties(RefreshProperties.Repaint)]
    public ValueLabelsCollection ValueLabels
    {
        get { return valueLabelCollection; }
    }

    public bool IsLogarithmic
    {
        get
        {
            // Circular charts always report false even when the flag is set, because their scale
            // code ignores logarithms.
            if (Groups != null && IsCircular)
                return false;
            return isLogarithmic;
        }
        set
        {
            // An unowned axis just stores the flag.
            if (m_owner == null)
            {
                isLogarithmic = value;
                return;
            }
            if (isLogarithmic != value)
            {
                isLogarithmic = value;
                // On rectangular charts the shared data cache is cleared, since the cache picks
                // fit or plain bounds by the log flags, then the scale is recomputed.
                if (!IsCircular)
                {
                    Area.layoutHelper = null;
                    ComputeScale(null);
                    NotifyChanges();
                }
            }
        }
    }

    /// <summary>
    /// Value on the other axis where this axis crosses it.
    /// </summary>
    public double CrossValue
    {
        get
        {
            // With automatic crossing the axis sits at the edge of the other axis matching its
            // compass side: south and west at the minimum, north and east at the maximum, swapped
            // when the other axis is reversed. A south X axis over Y 0..50 crosses at 0.
            if (autoCrossing)
            {
                // Both Y and Y2 measure their crossing against the primary X axis.
                ChartAxis other = Area.PrimaryXAxis;
                if (IsXAxis)
                    other = Area.PrimaryYAxis;

                switch (AxisCompass)
                {
                    case AxisCompassEnum.South:
                    case AxisCompassEnum.West:
                        if (other.Reversed)
                            return other.Maximum;
                        return other.Minimum;

                    case AxisCompassEnum.North:
                    case AxisCompassEnum.East:
                        if (other.Reversed)
                            return other.Minimum;
                        return other.Maximum;
                }
            }
            // A compass value outside the four sides falls through to the stored value.
            return crossValue;
        }
        set
        {
            // An unowned axis only stores the value and keeps its auto flag.
            if (m_owner == null)
            {
                crossValue = value;
                return;
            }
            // Comparing against the effective value means setting the auto crossing value again
            // does nothing.
            if (CrossValue != value)
            {
                ChartAxis other = Area.PrimaryXAxis;
                if (IsXAxis)
                    other = Area.PrimaryYAxis;

                // Values outside the other axis's range are ignored; an accepted value turns
                // automatic crossing off.
                if (value >= other.Minimum && value <= other.Maximum)
                {
                    autoCrossing = false;
                    crossValue = value;
                    NotifyChanges();
                }
            }
        }
    }

    public bool AutoCrossing
    {
        get { return autoCrossing; }
        set
        {
            if (m_owner == null)
            {
                autoCrossing = value;
                return;
            }
            if (autoCrossing != value)
            {
                autoCrossing = value;
                NotifyChanges();
            }
        }
    }

    /// <summary>
    /// Raw three-state value behind AnnotationsVisible, readable and writable without notification.
    /// </summary>
    internal int VisibilityOverrideValue
    {
        get { return visibilityOverride; }
        set { visibilityOverride = value; }
    }

    public bool AnnotationsVisible
    {
        get
        {
            // With no override, annotations follow HasFilledArea unless the 3D view shows depth,
            // in which case they stay hidden.
            if (visibilityOverride == 0 && m_owner != null)
            {
                if (!(Groups.AnyIs3DActive && Area.PlotAreaRef.view3D.IsDepthVisible))
                    return HasFilledArea;
            }
            // Reached with a nonzero override, or with no override on a visible 3D depth view or
            // an unowned axis; only a positive override shows annotations.
            return visibilityOverride > 0;
        }
        set
        {
            // An unowned axis stores 1 or 0 directly.
            if (m_owner == null)
            {
                if (value)
                {
                    visibilityOverride = 1;
                    return;
                }
                visibilityOverride = 0;
                return;
            }
            // Turning on keeps an existing positive override and replaces zero or negative with 1.
            if (value)
            {
                if (visibilityOverride <= 0)
                    visibilityOverride = 1;
            }
            else if (visibilityOverride >= 0)
            {
                // Turning off replaces zero or positive with −1, so the default rule no longer
                // applies.
                visibilityOverride = -1;
            }
            NotifyChanges();
        }
    }

    public AxisCompassEnum AxisCompass
    {
        get { return (AxisCompassEnum)Compass; }
        set
        {
            // Choosing a side by hand disables automatic placement for later layouts.
            autoCompass = false;
            Compass = (RectCompassEnum)value;
        }
    }

    /// <summary>
    /// Pixels per axis unit, negative on vertical axes because screen Y grows downward. A vertical
    /// axis over 0..100 that is 200 pixels tall gives −2.
    /// </summary>
    internal double PixelsPerUnit
    {
        get
        {
            double span;
            double pixels = 1d;

            if (IsCartesian)
            {
                if (IsVertical)
                {
                    // Logarithmic spans are measured in log units: 10..1000 in base 10 spans 2
                    // units.
                    if (isLogarithmic)
                        span = ToLogScale(minimum) - ToLogScale(maximum);
                    else
                        span = minimum - maximum;
                    // A zero span is replaced by ±1 so the division stays finite.
                    if (span == 0d)
                        span = -1d;
                    pixels = m_size.Height;
                }
                else
                {
                    if (isLogarithmic)
                        span = ToLogScale(maximum) - ToLogScale(minimum);
                    else
                        span = maximum - minimum;
                    if (span == 0d)
                        span = 1d;
                    pixels = m_size.Width;
                }
                // Reversing flips the sign, so the minimum lands at the far end.
                if (isReversed)
                    span = -span;
            }
            else
            {
                // Circular charts scale radii by the Y axis range against the plot circle,
                // whichever axis asks.
                span = Area.PrimaryYAxis.maximum - Area.PrimaryYAxis.minimum;
                if (span == 0d)
                    span = 1d;
                pixels = ScaleInt(axisBounds.Width);
            }

            // A zero-size box gives 0 pixels per unit; the drawing code checks the resulting half
            // widths for infinity before using them.
            pixels /= span;
            return pixels;
        }
    }

    /// <summary>
    /// Offset in pixel = value × PixelsPerUnit + PixelOffset. A vertical axis whose top is 50, with
    /// −2 pixels per unit and maximum 100, gets 50 + 200 = 250, so 100 maps to 50 and 0 maps to
    /// 250.
    /// </summary>
    internal double PixelOffset
    {
        get
        {
            double offset = 0d;
            if (IsCartesian)
            {
                if (IsVertical)
                {
                    // The anchor is the box's top edge, pulled back by the 3D depth offset when
                    // the origin is shifted.
                    offset = m_location.Y;
                    if (originShifted)
                        offset -= ChartMath.TruncateSingle(Area.PlotAreaRef.view3D.OffsetY);

                    // Vertical axes pin the maximum to the top, or the minimum when reversed.
                    if (isLogarithmic)
                    {
                        if (isReversed)
                            offset -= PixelsPerUnit * ToLogScale(minimum);
                        else
                            offset -= PixelsPerUnit * ToLogScale(maximum);
                    }
                    else if (isReversed)
                        offset -= PixelsPerUnit * minimum;
                    else
                        offset -= PixelsPerUnit * maximum;
                }
                else
                {
                    // Horizontal axes pin the minimum to the left edge, or the maximum when
                    // reversed.
                    offset = m_location.X;
                    if (originShifted)
                        offset -= ChartMath.TruncateSingle(Area.PlotAreaRef.view3D.OffsetX);

                    if (!isLogarithmic)
                    {
                        if (isReversed)
                            offset -= PixelsPerUnit * maximum;
                        else
                            offset -= PixelsPerUnit * minimum;
                    }
                    else if (isReversed)
                        offset -= PixelsPerUnit * ToLogScale(maximum);
                    else
                        offset -= PixelsPerUnit * ToLogScale(minimum);
                }
            }
            else if (IsXAxis)
            {
                // Circular charts measure from the circle's center, X coordinate for the angle
                // axis and Y coordinate for radial axes.
                offset = CenterPoint.X;
            }
            else
            {
                offset = CenterPoint.Y;
            }
            return offset;
        }
    }

    /// <summary>
    /// Keeps a user-chosen side valid for the current orientation: an axis left on a side of the
    /// wrong orientation is moved to its default side for that orientation.
    /// </summary>
    private void CorrectCompass()
    {
        switch (axisId)
        {
            case AxisIdEnum.X:
                // A transposed X axis must be vertical, so north or south becomes west; otherwise
                // east or west becomes south.
                if (IsTransposed)
                {
                    if (m_compass == RectCompassEnum.North || m_compass == RectCompassEnum.South)
                        m_compass = RectCompassEnum.West;
                }
                else if (m_compass == RectCompassEnum.West || m_compass == RectCompassEnum.East)
                {
                    m_compass = RectCompassEnum.South;
                }
                break;

            // Y moves to south when transposed and to west otherwise; Y2 moves to north or east
            // the same way.
            case AxisIdEnum.Y:
                if (IsTransposed)
                {
                    if (m_compass == RectCompassEnum.West || m_compass == RectCompassEnum.East)
                        m_compass = RectCompassEnum.South;
                }
                else if (m_compass == RectCompassEnum.North || m_compass == RectCompassEnum.South)
                {
                    m_compass = RectCompassEnum.West;
                }
                break;

            case AxisIdEnum.Y2:
                if (IsTransposed)
                {
                    if (m_compass == RectCompassEnum.West || m_compass == RectCompassEnum.East)
                        m_compass = RectCompassEnum.North;
                }
                else if (m_compass == RectCompassEnum.North || m_compass == RectCompassEnum.South)
                {
                    m_compass = RectCompassEnum.East;
                }
                break;
        }
    }

    /// <summary>
    /// Narrows the axis box to the given thickness on its compass side. South keeps its bottom edge
    /// and west its right edge, while north and west also shift axisBounds by the change.
    /// </summary>
    internal void SetAxisPosition(int thickness)
    {
        // Circular charts are not positioned this way.
        if (!IsCartesian)
            return;

        // Automatic placement resets the side from scratch; manual placement only fixes a wrong
        // orientation.
        if (autoCompass)
        {
            switch (axisId)
            {
                case AxisIdEnum.X:
                    m_compass = IsTransposed ? RectCompassEnum.West : RectCompassEnum.South;
                    break;
                case AxisIdEnum.Y:
                    m_compass = IsTransposed ? RectCompassEnum.South : RectCompassEnum.West;
                    break;
                case AxisIdEnum.Y2:
                    m_compass = IsTransposed ? RectCompassEnum.North : RectCompassEnum.East;
                    break;
            }
        }
        else
        {
            CorrectCompass();
        }

        // edge stores the edge that must not move while the size changes.
        int edge = 0;
        switch (m_compass)
        {
            // North moves axisBounds down by the height removed, then shrinks the box.
            case RectCompassEnum.North:
                axisBounds.Y += thickness - base.Height;
                base.Height = thickness;
                return;
            // Height is changed and the bottom edge restored, so the box shrinks toward the
            // bottom.
            case RectCompassEnum.South:
                edge = base.BottomEdge;
                base.Height = thickness;
                base.BottomEdge = edge;
                return;
            // East keeps its left edge, so only the width changes.
            case RectCompassEnum.East:
                base.Width = thickness;
                return;
            // West shrinks toward its right edge, shifting axisBounds by the same amount.
            case RectCompassEnum.West:
                axisBounds.X += thickness - base.Width;
                edge = base.RightEdge;
                base.Width = thickness;
                base.RightEdge = edge;
                return;
        }
    }

    /// <summary>
    /// Entry point of layout: decides whether the axis has data, picks its compass side, lets the
    /// base class lay out the title and then lays out the axis itself.
    /// </summary>
    public override void AutoPosition(Graphics g, Rectangle r)
    {
        // double.MinValue as the data maximum means no group supplied data; the axis collapses to
        // an empty box at the layout origin and Draw skips it.
        hasData = !(GetDataExtreme(true) == double.MinValue);
        if (!hasData)
        {
            m_location = r.Location;
            m_size = Size.Empty;
            return;
        }

        // Automatic sides follow the orientation on rectangular charts; circular charts put X
        // south, Y north and Y2 east.
        if (autoCompass)
        {
            if (IsCartesian)
            {
                switch (axisId)
                {
                    case AxisIdEnum.X:
                        m_compass = IsTransposed ? RectCompassEnum.West : RectCompassEnum.South;
                        break;
                    case AxisIdEnum.Y:
                        m_compass = IsTransposed ? RectCompassEnum.South : RectCompassEnum.West;
                        break;
                    case AxisIdEnum.Y2:
                        m_compass = IsTransposed ? RectCompassEnum.North : RectCompassEnum.East;
                        break;
                }
            }
            else
            {
                switch (axisId)
                {
                    case AxisIdEnum.X:
                        m_compass = RectCompassEnum.South;
                        break;
                    case AxisIdEnum.Y:
                        m_compass = RectCompassEnum.North;
                        break;
                    case AxisIdEnum.Y2:
                        m_compass = RectCompassEnum.East;
                        break;
                }
            }
        }
        else if (IsCartesian)
        {
            // A manual side on a rectangular chart is only corrected for orientation.
            CorrectCompass();
        }

        // The base class places and sizes the title, giving the m_size that LayoutAxisBounds keeps
        // as layoutSize.
        base.AutoPosition(g, r);

        // Rectangular axes are laid out beside the plot, circular ones around the plot circle.
        if (IsCartesian)
        {
            LayoutAxisBounds(g, r);
            return;
        }
        LayoutAxis(g, r);
    }

    /// <summary>
    /// Axes report no margin of their own; their space is reserved by LayoutAxisBounds.
    /// </summary>
    internal override int ComputeMargin(int x, int y)
    {
        return 0;
    }

    /// <summary>
    /// Shifts the axis away from the plot area when the 3D view is active.
    /// </summary>
    internal void Apply3DOffset()
    {
        // Cleared first, so a view without depth leaves the axis unshifted.
        originShifted = false;
        // Only a plot area that shows the 3D shadow moves axes.
        if (Area.PlotAreaRef.ShowsShadow)
        {
            // The unshifted box is saved so Draw can fall back to it when the title does not fit.
            savedLocation = m_location;
            savedSize = m_size;

            // Offsets are rounded to whole pixels.
            View3D view = Area.PlotAreaRef.view3D;
            int shiftX = RoundFloat(view.OffsetX);
            int shiftY = RoundFloat(view.OffsetY);

            // Each axis loses the depth offset from its length and moves along its side when the
            // depth runs toward its start. The origin counts as shifted when the depth points away
            // from the plot on this side.
            switch (m_compass)
            {
                // North with a depth of +10, −5 loses 10 pixels of width, moves right by 10 and is
                // marked shifted because the depth runs upward.
                case RectCompassEnum.North:
                    m_size.Width -= Math.Abs(shiftX);
                    if (shiftX > 0 && shiftY <= 0)
                        m_location.X += shiftX;
                    else if (shiftX < 0 && shiftY > 0)
                        m_location.X -= shiftX;
                    if (shiftY < 0)
                        originShifted = true;
                    break;

                // South moves the same way, with the signs of the vertical offset swapped, and is
                // shifted when the depth runs downward.
                case RectCompassEnum.South:
                    m_size.Width -= Math.Abs(shiftX);
                    if (shiftX > 0 && shiftY > 0)
                        m_location.X += shiftX;
                    else if (shiftX < 0 && shiftY <= 0)
                        m_location.X -= shiftX;
                    if (shiftY > 0)
                        originShifted = true;
                    break;

                // East shortens vertically and is shifted whenever the horizontal depth is zero or
                // positive.
                case RectCompassEnum.East:
                    m_size.Height -= Math.Abs(shiftY);
                    if (shiftX >= 0 && shiftY > 0)
                        m_location.Y += shiftY;
                    else if (shiftX < 0 && shiftY < 0)
                        m_location.Y -= shiftY;
                    if (shiftX >= 0)
                        originShifted = true;
                    break;

                // West is shifted when the horizontal depth is negative.
                case RectCompassEnum.West:
                    m_size.Height -= Math.Abs(shiftY);
                    if (shiftX >= 0 && shiftY < 0)
                        m_location.Y -= shiftY;
                    else if (shiftX < 0 && shiftY > 0)
                        m_location.Y += shiftY;
                    if (shiftX < 0)
                        originShifted = true;
                    break;
            }
        }
    }

    /// <summary>
    /// Calculates the axis position from automatic or user supplied layout.
    /// </summary>
    public void LayoutAxisBounds(Graphics g, Rectangle rLayout)
    {
        // Sizes and places a rectangular axis inside the layout rectangle. It adds the title,
        // ticks, markers and measured annotations to the axis depth, subtracts the part a crossing
        // axis leaves inside the plot, then puts the box next to the plot or its custom bounds.
        Rectangle layout = rLayout;
        Rectangle rDefault = Rectangle.Empty;
        bool sharesY = false;
        int top, left, width, height;

        // With custom plot bounds the usable strip is cut to the area between the layout edge and
        // the plot on this axis's side. A Y2 axis on the same side as Y (sharesY) skips this and
        // stacks against the outer edge instead.
        if (Area.PlotAreaRef.HasCustomBounds)
        {
            sharesY = IsY2Axis && AxisCompass == ParentChart.ChartArea.AxisY.Compass;
            if (!sharesY)
            {
                // The plot's default rectangle is in plot coordinates and is moved by the chart's
                // draw location; its −1 fields stand for unset values.
                rDefault = new Rectangle(Area.PlotAreaRef.m_locationDefault, Area.PlotAreaRef.m_sizeDefault);
                Point drawLocation = Area.OwnerChart.m_drawLocation;
                rDefault.X += drawLocation.X;
                rDefault.Y += drawLocation.Y;

                switch (m_compass)
                {
                    // North keeps only the part above the plot's top, never negative.
                    case RectCompassEnum.North:
                        if (rDefault.Top >= 0 && layout.Bottom > rDefault.Top)
                        {
                            layout.Height = rDefault.Top - layout.Top;
                            if (layout.Height < 0)
                                layout.Height = 0;
                        }
                        break;

                    // South keeps the part below the plot's bottom, or below the top plus its
                    // height when the plot has no top set.
                    case RectCompassEnum.South:
                        if (rDefault.Height >= 0)
                        {
                            if (rDefault.Top >= 0)
                            {
                                layout.Height = layout.Bottom - rDefault.Bottom;
                                layout.Y = rDefault.Bottom;
                            }
                            else
                            {
                                layout.Height = layout.Bottom - (layout.Top + rDefault.Height);
                                layout.Y = layout.Top + rDefault.Height;
                            }
                        }
                        break;

                    // West and east do the same with the left and right edges.
                    case RectCompassEnum.West:
                        if (rDefault.Left >= 0 && layout.Right > rDefault.Left)
                        {
                            layout.Width = rDefault.Left - layout.Left;
                            if (layout.Width < 0)
                                layout.Width = 0;
                        }
                        break;

                    case RectCompassEnum.East:
                        if (rDefault.Width >= 0)
                        {
                            if (rDefault.Left >= 0)
                            {
                                layout.Width = layout.Right - rDefault.Right;
                                layout.X = rDefault.Right;
                            }
                            else
                            {
                                layout.Width = layout.Right - (layout.Left + rDefault.Width);
                                layout.X = layout.Left + rDefault.Width;
                            }
                        }
                        break;
                }
            }
        }

        // Keeps the title size measured by the base class for scroll bar placement and the 3D
        // title check in Draw.
        layoutSize = m_size;

        top = layout.Top;
        left = layout.Left;
        width = layout.Width;
        height = layout.Height;

        // Horizontal and vertical axes follow the same steps with width and height swapped.
        switch (m_compass)
        {
            case RectCompassEnum.North:
            case RectCompassEnum.South:
            {
                // The axis is one pixel shorter than the strip unless it shares Y's side.
                if (!sharesY)
                    width--;

                // The tick rectangle here covers only the ticks outside the line.
                Rectangle axisRect = new Rectangle(left, top, width, axisThickness);
                Rectangle tickRect = GetTickRectangle(true, true, axisRect);
                // Depth starts with the title's height, or 0 without a title.
                if (Text == null || Text.Length == 0)
                    height = 0;
                else
                    height = m_size.Height;

                // An automatic depth (m_sizeDefault −1) adds ticks and line; a fixed depth is used
                // as given and ignores everything measured below.
                if (m_sizeDefault.Height == -1)
                {
                    height += tickRect.Height;
                    height += axisRect.Height;
                }
                else
                    height = m_sizeDefault.Height;

                // Position and length are set before ComputeScale because the step measurement and
                // pixel mapping read m_size and m_location.
                m_location.X = left;
                m_size.Width = width;
                ComputeScale(g);

                // Markers longer than the ticks push the labels out by the difference.
                maxMarkerSize = GetMaxMarkerSize();
                if (maxMarkerSize > tickRect.Height)
                    height += maxMarkerSize - tickRect.Height;

                // The scroll bar range is applied before measuring, since MeasureAnnotations reads
                // its Min and Max.
                scrollBar.ApplyRange(false);
                // Annotation extent comes from laying out every tick label at its real pixel
                // position.
                tickRect = MeasureAnnotations(g, axisRect);
                labelBounds = tickRect;
                if (m_sizeDefault.Height == -1)
                    height += tickRect.Height;

                // freeRect.X is pulled left to the leftmost annotation, and freeRect.Width holds a
                // right-edge coordinate here that is pushed right; zero counts as unset.
                if (OwnerArea.freeRect.X == 0 || OwnerArea.freeRect.X > tickRect.X)
                    OwnerArea.freeRect.X = tickRect.X;
                if (OwnerArea.freeRect.Width == 0 || OwnerArea.freeRect.Width < tickRect.Right)
                    OwnerArea.freeRect.Width = tickRect.Right;

                // a crossing axis only takes the room outside the crossing point
                if (!autoCrossing && !Area.PlotAreaRef.ShowsShadow)
                {
                    // The full size is saved before cutting so Draw can restore it.
                    crossLayoutSize.Width = rDefault.Width > 0 ? rDefault.Width : width;
                    crossLayoutSize.Height = height;
                    ChartAxis other = PairedAxis;
                    // Crossing values outside the paired axis's range keep the full depth.
                    if (crossValue >= other.minimum && crossValue <= other.maximum)
                    {
                        // The axis gives up the share of the strip between its side and the
                        // crossing: layout height 300, paired axis 0..100 and crossing at 25 on a
                        // south axis give 75 pixels.
                        int shrink = 0;
                        double value = other.IsLogarithmic ? ToLogScale(crossValue) : crossValue;
                        double otherMin = other.IsLogarithmic ? ToLogScale(other.minimum) : other.minimum;
                        double otherMax = other.IsLogarithmic ? ToLogScale(other.maximum) : other.maximum;
                        // The near end of the paired range depends on the side and on whether the
                        // paired axis is reversed.
                        if (m_compass == RectCompassEnum.South && !other.isReversed || m_compass == RectCompassEnum.North && other.isReversed)
                            shrink = ChartMath.TruncateDouble((value - otherMin) / (otherMax - otherMin) * layout.Height);
                        else
                            shrink = ChartMath.TruncateDouble((otherMax - value) / (otherMax - otherMin) * layout.Height);
                        // Fixed depths are not cut.
                        if (m_sizeDefault.Height == -1)
                            height -= shrink;
                    }
                }

                // South axes sit at the strip's bottom without custom bounds and just below the
                // plot with them; north axes sit at the top or just above the plot. Sharing axes
                // stack on the opposite edge.
                if (m_compass == RectCompassEnum.South)
                {
                    if (sharesY)
                        top = layout.Top;
                    else if (rDefault.IsEmpty || rDefault.Height == -1)
                        top = layout.Bottom - height;
                    else if (rDefault.Top >= 0)
                        top = rDefault.Bottom;
                }
                else if (sharesY)
                    top = layout.Bottom - height;
                else if (rDefault.IsEmpty || rDefault.Top == -1)
                    top = layout.Top;
                else
                    top = rDefault.Top - height;

                // With custom plot bounds the axis lines up with the plot's left edge minus one,
                // spanning the plot's width or running to the strip's right edge.
                if (!rDefault.IsEmpty)
                {
                    if (rDefault.Left >= 0)
                        left = rDefault.Left - 1;
                    if (rDefault.Width >= 0)
                        width = rDefault.Width;
                    else
                        width = layout.Right - left - 1;
                }
                break;
            }

            case RectCompassEnum.East:
            case RectCompassEnum.West:
            {
                // Vertical axes mirror the horizontal case, shortening the height by one pixel
                // unless sharing Y's side.
                if (!sharesY)
                    height--;

                // Ticks are measured beside a line as tall as the strip.
                Rectangle axisRect = new Rectangle(left, top, axisThickness, height);
                Rectangle tickRect = GetTickRectangle(true, true, axisRect);
                if (Text == null || Text.Length == 0)
                    width = 0;
                else
                    width = m_size.Width;

                // Automatic width adds ticks and line to the title width; a fixed width replaces
                // them.
                if (m_sizeDefault.Width == -1)
                {
                    width += tickRect.Width;
                    width += axisRect.Width;
                }
                else
                    width = m_sizeDefault.Width;

                // Top and height are set before scaling so pixel mapping uses the real extent.
                m_location.Y = top;
                m_size.Height = height;
                ComputeScale(g);
                // Here the scroll bar range is applied right after scaling and before markers;
                // either order precedes MeasureAnnotations.
                scrollBar.ApplyRange(false);

                // Long markers widen the axis box.
                maxMarkerSize = GetMaxMarkerSize();
                if (maxMarkerSize > tickRect.Width)
                    width += maxMarkerSize - tickRect.Width;

                // Annotation extent is measured and stored for GetBoundsWithLabels.
                tickRect = MeasureAnnotations(g, axisRect);
                labelBounds = tickRect;
                if (m_sizeDefault.Width == -1)
                    width += tickRect.Width;

                // freeRect.Y takes the topmost annotation, and freeRect.Height holds a bottom-edge
                // coordinate.
                if (OwnerArea.freeRect.Y == 0 || OwnerArea.freeRect.Y > tickRect.Y)
                    OwnerArea.freeRect.Y = tickRect.Y;
                if (OwnerArea.freeRect.Height == 0 || OwnerArea.freeRect.Height < tickRect.Bottom)
                    OwnerArea.freeRect.Height = tickRect.Bottom;

                // A crossing vertical axis keeps only the width between its side and the crossing.
                if (!autoCrossing && !Area.PlotAreaRef.ShowsShadow)
                {
                    crossLayoutSize.Width = width;
                    crossLayoutSize.Height = rDefault.Height > 0 ? rDefault.Height : height;
                    ChartAxis other = PairedAxis;
                    // Crossing values outside the paired range leave the width alone.
                    if (crossValue >= other.minimum && crossValue <= other.maximum)
                    {
                        int shrink = 0;
                        double value = other.IsLogarithmic ? ToLogScale(crossValue) : crossValue;
                        double otherMin = other.IsLogarithmic ? ToLogScale(other.minimum) : other.minimum;
                        double otherMax = other.IsLogarithmic ? ToLogScale(other.maximum) : other.maximum;
                        // The cut is the paired axis's share between its near end and the
                        // crossing, measured across the strip width.
                        if (m_compass == RectCompassEnum.West && !other.isReversed || m_compass == RectCompassEnum.East && other.isReversed)
                            shrink = ChartMath.TruncateDouble((value - otherMin) / (otherMax - otherMin) * layout.Width);
                        else
                            shrink = ChartMath.TruncateDouble((otherMax - value) / (otherMax - otherMin) * layout.Width);
                        if (m_sizeDefault.Width == -1)
                            width -= shrink;
                    }
                }

                // West axes sit at the strip's left or just left of the plot; east axes sit at the
                // right or just right of it. Sharing axes go to the opposite edge.
                if (m_compass == RectCompassEnum.West)
                {
                    if (sharesY)
                        left = layout.Right - width;
                    else if (rDefault.IsEmpty || rDefault.Left == -1)
                        left = layout.X;
                    else
                        left = rDefault.Left - width;
                }
                else if (sharesY)
                    left = layout.Left;
                else if (rDefault.IsEmpty || rDefault.Width == -1)
                    left = layout.Right - width;
                else if (rDefault.Left >= 0)
                    left = rDefault.Right;

                // With custom bounds the axis starts at the plot's top and takes the plot's
                // height.
                if (!rDefault.IsEmpty)
                {
                    if (rDefault.Top >= 0)
                    {
                        height -= rDefault.Top - top;
                        top = rDefault.Top;
                    }
                    if (rDefault.Height >= 0)
                        height = rDefault.Height;
                }
                break;
            }
        }

        // Crossing cuts and narrow strips can make sizes negative; they are clamped to empty
        // before being stored.
        if (width < 0)
            width = 0;
        if (height < 0)
            height = 0;
        m_location.X = left;
        m_location.Y = top;
        m_size.Width = width;
        m_size.Height = height;
    }

    /// <summary>
    /// Fills the value labels for a Gantt X axis and returns whether they replace numeric ticks:
    /// false for X values, true with an emptied collection for None, and true with one label per
    /// category for series labels.
    /// </summary>
    private bool LoadGanttLabels(ChartGroup group)
    {
        ChartDataSeriesCollection seriesList = group.ChartData.SeriesList;
        if (group.Gantt.AxisLabelsSource == AxisLabelsSourceEnum.XValues)
            return false;
        if (group.Gantt.AxisLabelsSource == AxisLabelsSourceEnum.None)
        {
            valueLabelCollection.ClearInnerList();
            return true;
        }
        // Labels are numbered 0, 1, 2 over non-excluded series, matching the category positions
        // GetDataExtreme gives Gantt bars.
        if (group.Gantt.AxisLabelsSource == AxisLabelsSourceEnum.SeriesLabel)
        {
            int position = 0;
            foreach (ChartDataSeries series in seriesList)
            {
                if (series.Display != SeriesDisplayEnum.Exclude)
                    valueLabelCollection.SetLabel(position++, series.Label);
            }
        }
        return true;
    }

    /// <summary>
    /// True when ticks come from value labels: either the annotation method asks for them or a
    /// Gantt group labels its X axis by series.
    /// </summary>
    private bool UsesLabelValues
    {
        get
        {
            if (annotationMethod == AnnotationMethodEnum.ValueLabels)
                return true;
            // Either group may be the Gantt group; its label source decides.
            if (IsXAxis && Groups != null && Groups.HasChartType(Chart2DTypeEnum.Gantt))
            {
                if (Groups[0].ChartType == Chart2DTypeEnum.Gantt && Groups[0].Gantt.AxisLabelsSource != AxisLabelsSourceEnum.XValues)
                    return true;
                if (Groups[1].ChartType == Chart2DTypeEnum.Gantt && Groups[1].Gantt.AxisLabelsSource != AxisLabelsSourceEnum.XValues)
                    return true;
            }
            return false;
        }
    }

    /// <summary>
    /// Returns the values at which major ticks and annotations go, in one of several modes: value
    /// labels, Gantt labels, polar angles, radar spokes, logarithmic powers or an evenly stepped
    /// linear sequence.
    /// </summary>
    internal virtual double[] GetMajorValues()
    {
        double[] values;
        // Value labels give the ticks, limited to the scroll window while scrolling; radar X axes
        // continue so the spoke step is still set.
        if (annotationMethod == AnnotationMethodEnum.ValueLabels)
        {
            if (scrollBar != null && scrollBar.IsScrollEnabled && scrollBar.Min != scrollBar.Max)
                values = valueLabelCollection.GetVisibleValues(scrollBar.Min, scrollBar.Max);
            else
                values = valueLabelCollection.GetVisibleValues(minimum, maximum);
            if (!IsRadar || !IsXAxis)
                return values;
        }

        // Gantt X axes with label sources use the labels loaded from the series.
        if (IsXAxis && Groups != null && Groups.HasChartType(Chart2DTypeEnum.Gantt))
        {
            bool loaded = false;
            if (Groups[0].ChartType == Chart2DTypeEnum.Gantt)
                loaded = LoadGanttLabels(Groups[0]);
            else
                loaded = LoadGanttLabels(Groups[1]);
            if (loaded)
                return valueLabelCollection.GetVisibleValues(minimum, maximum);
        }

        bool isDate = IsDateFormat;
        double low = minimum;

        // Polar angles run from 0 to one step short of the sweep so the closing tick does not
        // repeat 0: 360 with step 30 gives 0..330, twelve ticks.
        if (IsPolar && IsXAxis)
        {
            values = ChartMath.GetTickValues(SweepAngle - majorStep, 0d, majorStep, labelDecimals);
        }
        else if (IsRadar && IsXAxis)
        {
            // Radar X axes place one tick per X group and divide the sweep evenly: five groups
            // give steps of 72 degrees.
            PieSliceGroups groups = new PieSliceGroups(PrimaryChartGroup.ChartData);
            int count = groups.Count;
            values = new double[count];
            for (int i = 0; i < count; i++)
            {
                PieSliceGroups.XGroup group = groups.GetGroupAt(i);
                values[i] = group.XValue;
            }
            majorStep = SweepAngle / count;
            minorStep = majorStep;
        }
        else if (isLogarithmic && IsCartesian)
        {
            // Logarithmic ticks come from the base and limits; majorStep is the base here.
            values = ChartMath.GetLogarithmicTicks(maximum, minimum, majorStep, logBase);
        }
        else
        {
            // Linear ticks run from the minimum in major steps, and the first tick becomes the
            // anchor for minor ticks.
            values = ChartMath.BuildTickSequence(maximum, low, majorStep, labelDecimals, !isDate, isDate);
            if (values.Length != 0)
                barBaseline = values[0];
        }
        return values;
    }

    /// <summary>
    /// Minor ticks are logarithmic sub-ticks or a linear sequence anchored on barBaseline.
    /// </summary>
    internal virtual double[] GetMinorValues()
    {
        double[] values;
        if (isLogarithmic && IsCartesian)
            values = ChartMath.GetLogarithmicTicks(maximum, minimum, minorStep, logBase);
        else
            values = GetTickValues(minorStep, false);
        return values;
    }

    /// <summary>
    /// Marks the minor values that get a longer gauge mark.
    /// </summary>
    internal virtual bool[] GetMinorTickFlags(double[] majorValues, double[] minorValues)
    {
        // Gauge marks are the every-nth minor ticks drawn longer. No flags are produced when
        // gauges are off, minor ticks are hidden or missing, or the minor step is zero.
        if (gaugeIntervals == 0 || minorTickMarks == TickMarksEnum.None || minorValues == null || minorValues.Length == 0 || minorStep == 0d)
            return null;

        // ratio is the number of minor steps per major step.
        int ratio = 0;
        if (IsLogarithmic)
        {
            // Logarithmic axes count base − 1 sub-ticks per decade: 9 for base 10.
            ratio = (int)Math.Round(LogBase - 1d);
        }
        else
        {
            // Linear axes need the major step to be a whole multiple of the minor step within a
            // millionth; otherwise no gauge pattern fits.
            ratio = (int)Math.Round(majorStep / minorStep);
            if (ratio == 0 || Math.Abs(ratio * minorStep - majorStep) > 1e-06 * majorStep)
                return null;
        }

        // A request of 1 or more than half the ratio becomes half the ratio.
        int gauge = gaugeIntervals;
        if (gaugeIntervals == 1 || gauge > ratio / 2)
            gauge = ratio / 2;

        // The gauge count drops until it divides the ratio: ratio 10 with 3 requested becomes 2,
        // while 5 stays 5.
        while (gauge > 1 && ratio % gauge != 0)
            gauge--;

        // Fewer than two intervals would just repeat the major ticks.
        if (gauge < 2)
            return null;

        // The pattern is anchored on the first minor tick that coincides with the first major
        // value.
        int first = 0;
        for (; first < minorValues.Length; first++)
        {
            if (Math.Abs(minorValues[first] - majorValues[0]) <= 1e-06 * majorStep)
                break;
        }
        // No coinciding minor tick means the pattern cannot be placed.
        if (first == minorValues.Length)
            return null;

        // Every skip-th minor tick is a gauge mark: ratio 10 with 5 intervals marks every second
        // minor tick.
        int skip = ratio / gauge;
        bool[] flags = new bool[minorValues.Length];

        // The marks are walked backwards from the anchor first, then forwards.
        int i = first - skip;
        while (i >= 0)
        {
            flags[i] = true;
            i -= skip;
        }

        i = first;
        while (i < flags.Length)
        {
            flags[i] = true;
            i += skip;
        }
        return flags;
    }

    /// <summary>
    /// Builds a tick sequence for any step, used for minor ticks and for grid lines with manual
    /// spacing; inclusive sequences start at the minimum and set the baseline.
    /// </summary>
    internal virtual double[] GetTickValues(double step, bool inclusive)
    {
        double[] values;
        bool isDate = IsDateFormat;

        // Inclusive polar sequences stop one step short of the sweep, like the major ticks.
        if (IsPolar && IsXAxis)
        {
            double sweep = SweepAngle;
            if (inclusive)
                sweep -= step;
            values = ChartMath.GetTickValues(sweep, 0d, step, labelDecimals);
        }
        else if (IsRadar && IsXAxis)
        {
            // Radar angle axes have no value sequence here; their spokes come from GetMajorValues.
            values = null;
        }
        else if (isLogarithmic && IsCartesian)
        {
            // Logarithmic axes use the same logarithmic tick builder with the given step.
            values = ChartMath.GetLogarithmicTicks(maximum, minimum, step, logBase);
        }
        else if (inclusive)
        {
            // Inclusive sequences start at the minimum and record the first tick as the baseline.
            values = ChartMath.BuildTickSequence(maximum, minimum, step, labelDecimals, !isDate, isDate);
            if (values.Length != 0)
                barBaseline = values[0];
        }
        else
        {
            // Other sequences start at the baseline when there is one, stepping back while still
            // above the minimum so they align with the majors.
            double start = minimum;
            if (!double.IsNaN(barBaseline))
            {
                start = barBaseline;
                // Baseline 10, minimum 3 and step 2 walk back to 4. A zero or negative step leaves
                // the baseline as the start.
                while (start - step > minimum && step > 0d)
                    start -= step;
            }
            values = ChartMath.BuildTickSequence(maximum, start, step, labelDecimals, !isDate, false);
        }
        return values;
    }

    /// <summary>
    /// Maps a value to a whole pixel, rounding up. On logarithmic axes only positive values are
    /// logged; others are mapped as they are.
    /// </summary>
    protected virtual int ToPixel(double value)
    {
        if (isLogarithmic && IsCartesian && value > 0d)
            value = ToLogScale(value);
        return (int)Math.Ceiling(value * PixelsPerUnit + PixelOffset);
    }

    /// <summary>
    /// Unrounded form used for markers and value-label grid lines.
    /// </summary>
    protected virtual float ToPixelF(double value)
    {
        if (isLogarithmic && IsCartesian && value > 0d)
            value = ToLogScale(value);
        return (float)(value * PixelsPerUnit + PixelOffset);
    }

    /// <summary>
    /// Like ToPixel, but on logarithmic axes the offset is subtracted in log units after taking the
    /// logarithm; other values ignore it.
    /// </summary>
    protected virtual int ToPixelOffset(double value, double offset)
    {
        if (isLogarithmic && IsCartesian && value > 0d)
            value = ToLogScale(value) - offset;
        return (int)Math.Ceiling(value * PixelsPerUnit + PixelOffset);
    }

    /// <summary>
    /// Returns the rectangle taken by the tick marks next to the given axis rectangle.
    /// </summary>
    protected virtual Rectangle GetTickRectangle(bool major, bool measureOnly, Rectangle rect)
    {
        // Computes the rectangle a tick occupies next to the axis line. Major ticks are 3 × factor
        // long and minor ticks 2 × factor, times the line thickness.
        int length = 0;
        TickMarksEnum tickType;
        // With measureOnly only the part outside the line counts: inside ticks measure 0 and
        // crossing ticks measure as outside ticks. Drawing rectangles span the line, and crossing
        // ticks are doubled.
        if (major)
        {
            tickType = majorTickMarks;
            length = 3 * majorTickFactor;
        }
        else
        {
            tickType = minorTickMarks;
            length = 2 * minorTickFactor;
        }

        // && binds tighter than ||, so hidden ticks, and inside ticks while measuring, get no
        // length.
        if (tickType == TickMarksEnum.None || tickType == TickMarksEnum.Inside && measureOnly)
            length = 0;

        // A line of zero or less thickness still gives ticks of at least one unit.
        int thickness = axisThickness;
        if (thickness <= 0)
            thickness = 1;

        Rectangle result;
        // Ticks of vertical axes run horizontally; their Y is left at −1 for the caller to
        // position.
        if (IsVertical)
        {
            // A thickness of 2 and factor 1 give a 6-pixel major tick that is 2 pixels thick.
            result = new Rectangle(0, -1, length * thickness, thickness);
            // The tick lies to the right of the line for outside ticks on the east, crossing ticks
            // while measuring on the east, and inside ticks on the west; otherwise it lies to the
            // left.
            if (m_compass == RectCompassEnum.East && (tickType == TickMarksEnum.Outside || tickType == TickMarksEnum.Cross && measureOnly) ||
                m_compass == RectCompassEnum.West && tickType == TickMarksEnum.Inside)
            {
                result.X = rect.X;
                if (measureOnly)
                    result.X += rect.Width;
                else
                    result.Width += rect.Width;
            }
            else
            {
                // Left-side ticks start one tick length before the line; drawing rectangles then
                // extend across the line and, for crossing ticks, to the far side.
                result.X = rect.X - length * thickness;
                if (!measureOnly)
                {
                    if (tickType == TickMarksEnum.Cross)
                        result.Width <<= 1;
                    result.Width += rect.Width;
                }
            }
        }
        else
        {
            // Horizontal axes leave X at −1; DrawAxis recognises horizontal ticks by this value.
            result = new Rectangle(-1, 0, thickness, length * thickness);
            if (m_compass == RectCompassEnum.South && (tickType == TickMarksEnum.Outside || tickType == TickMarksEnum.Cross && measureOnly) ||
                m_compass == RectCompassEnum.North && tickType == TickMarksEnum.Inside)
            {
                result.Y = rect.Y;
                if (measureOnly)
                    result.Y += rect.Height;
                else
                    result.Height += rect.Height;
            }
            else
            {
                result.Y = rect.Y - length * thickness;
                if (!measureOnly)
                {
                    if (tickType == TickMarksEnum.Cross)
                        result.Height <<= 1;
                    result.Height += rect.Height;
                }
            }
        }
        return result;
    }

    /// <summary>
    /// Computes where an annotation's text goes and the transform that rotates it. It starts from
    /// the tick rectangle, moves past the tick and any markers on the label side, measures the
    /// text, places it for the compass and rotation, and returns the layout rectangle, pivot and
    /// transform.
    /// </summary>
    private baseChartAnnotation.baseAnnoTextRectData GetAnnotationRectData(Graphics g, string text, float rotation, Rectangle tickRect)
    {
        // Working in floats keeps half-pixel centering.
        RectangleF rect = ToRectangleF(tickRect);
        RectCompassEnum compass = m_compass;
        PointF pivot;
        bool flag, half, vertical;
        baseChartAnnotation.baseAnnoTextRectData data;

        // High and Low placements draw labels at an edge of the paired axis instead of next to
        // this axis, which changes the side the labels face.
        if (IsCartesian)
        {
            if (tickLabelPlacement == TickLabelsEnum.High || tickLabelPlacement == TickLabelsEnum.Low)
            {
                // For a horizontal axis the reference is the paired axis's top or bottom edge,
                // swapped when that axis is reversed.
                if (!IsVertical)
                {
                    ChartAxis other = PairedAxis;
                    float reference = 0f;
                    bool reversed = other.Reversed;
                    if (tickLabelPlacement == TickLabelsEnum.High)
                        reference = reversed ? other.BottomEdge : other.TopEdge;
                    else if (tickLabelPlacement == TickLabelsEnum.Low)
                        reference = reversed ? other.TopEdge : other.BottomEdge;

                    // Labels at the paired axis's top edge face south and all others face north.
                    if (reference == other.TopEdge)
                        compass = RectCompassEnum.South;
                    else
                        compass = RectCompassEnum.North;

                    // The rectangle is centered vertically on the chosen edge.
                    reference -= rect.Height / 2f;
                    rect.Y = reference;
                }
                else
                {
                    // For a vertical axis the reference is the paired axis's right or left edge.
                    ChartAxis other = PairedAxis;
                    float reference = 0f;
                    bool reversed = other.Reversed;
                    if (tickLabelPlacement == TickLabelsEnum.High)
                        reference = reversed ? other.LeftEdge : other.RightEdge;
                    else if (tickLabelPlacement == TickLabelsEnum.Low)
                        reference = reversed ? other.RightEdge : other.LeftEdge;

                    // Labels at the paired axis's right edge face west and all others face east.
                    if (reference == other.RightEdge)
                        compass = RectCompassEnum.West;
                    else
                        compass = RectCompassEnum.East;

                    rect.X = reference;
                }
            }
        }

        // The anchor moves to the outer end of the major tick: inside ticks add nothing and
        // crossing ticks add half. It is pushed further out when a marker is longer than the tick.
        switch (compass)
        {
            // West labels end one pixel left of the tick and are centered on it vertically.
            case RectCompassEnum.West:
                if (MajorTickMarks == TickMarksEnum.Inside)
                    rect.Width = 0f;
                else if (MajorTickMarks == TickMarksEnum.Cross)
                    rect.Width /= 2f;
                // A marker longer than the tick moves the anchor out by the difference.
                if (rect.Width < maxMarkerSize)
                    rect.X -= maxMarkerSize - rect.Width;
                rect.X -= 1f;
                rect.Y += rect.Height / 2f;
                break;

            // East labels start one pixel past the tick or marker.
            case RectCompassEnum.East:
                if (MajorTickMarks == TickMarksEnum.Inside)
                {
                    rect.X += rect.Width;
                    rect.Width = 0f;
                }
                else if (MajorTickMarks == TickMarksEnum.Cross)
                {
                    rect.Width /= 2f;
                    rect.X += rect.Width;
                }
                // The marker size sets a minimum tick width here.
                if (rect.Width < maxMarkerSize)
                    rect.Width = maxMarkerSize;
                // The anchor moves past the tick or marker plus one pixel.
                rect.X += rect.Width + 1f;
                rect.Y += rect.Height / 2f;
                break;

            // North labels sit above the tick or marker, centered on it horizontally.
            case RectCompassEnum.North:
                if (MajorTickMarks == TickMarksEnum.Inside)
                    rect.Height = 0f;
                else if (MajorTickMarks == TickMarksEnum.Cross)
                    rect.Height /= 2f;
                if (rect.Height < maxMarkerSize)
                    rect.Y -= maxMarkerSize - rect.Height;
                rect.X += rect.Width / 2f;
                rect.Y -= 1f;
                break;

            // South labels start one pixel below the tick or marker, centered horizontally.
            case RectCompassEnum.South:
                if (MajorTickMarks == TickMarksEnum.Inside)
                {
                    rect.Y += rect.Height;
                    rect.Height = 0f;
                }
                else if (MajorTickMarks == TickMarksEnum.Cross)
                {
                    rect.Height /= 2f;
                    rect.Y += rect.Height;
                }
                if (rect.Height < maxMarkerSize)
                    rect.Height = maxMarkerSize;
                rect.X += rect.Width / 2f;
                rect.Y += rect.Height + 1f;
                break;
        }

        // The pivot for rotation starts at this anchor point.
        pivot = rect.Location;

        // "**" separates a base from its superscript exponent on log axes
        if (IsLogarithmic && text.IndexOf("**") >= 0)
        {
            // Exponent labels are measured without the separator, and the height is set to 1.25
            // font heights to leave room for the raised exponent.
            string plain = text.Replace("**", "");
            rect.Size = g.MeasureString(plain, StyleReference.Font, new SizeF(10000f, 10000f), annotationSettings.CalculatedStringFormat);
            rect.Size = new SizeF(rect.Size.Width, StyleReference.Font.Height * 1.25f);
        }
        else
        {
            // The measuring box of 10000 × 10000 is large enough that the text is not wrapped.
            rect.Size = g.MeasureString(text, StyleReference.Font, new SizeF(10000f, 10000f), annotationSettings.CalculatedStringFormat);
        }

        // flag and half are handed to the annotation data along with the pivot and rectangle.
        flag = true;
        half = false;
        // Vertical text moves two pixels left.
        vertical = annotationSettings.AnnoVerticalText;
        if (vertical)
            rect.X -= 2f;

        // The text rectangle is placed beside the anchor for the label's side, and the pivot is
        // moved for rotations.
        switch (compass)
        {
            case RectCompassEnum.West:
                if (vertical)
                {
                    rect.X -= rect.Width + 1f;
                    rect.Y -= 0.5f * StyleReference.Font.Height;
                    pivot.X -= rect.Width / 2f + 1f;
                    if (rotation % 180f == 0f)
                    {
                        rect.Y -= rect.Height / 2f;
                        flag = false;
                    }
                }
                else
                {
                    rect.X -= rect.Width + 1f;
                    rect.Y -= rect.Height / 2f;
                    // At ±90 degrees the rectangle is shifted so its rotated form stays beside the
                    // tick, and the pivot moves to its center.
                    if (rotation == 90f || rotation == -90f)
                    {
                        rect.X += 0.5f * (rect.Width - rect.Height);
                        pivot.X = rect.X + 0.5f * rect.Width;
                        pivot.Y = rect.Y + 0.5f * rect.Height;
                        half = true;
                    }
                    else
                    {
                        pivot.X = rect.Right;
                    }
                    pivot.Y = rect.Y + 0.5f * rect.Height;
                    flag = false;
                }
                break;

            case RectCompassEnum.East:
                if (vertical)
                {
                    rect.X += 1f;
                    rect.Y -= 0.5f * StyleReference.Font.Height;
                    pivot.X += rect.Width / 2f + 1f;
                    if (rotation % 180f == 0f)
                    {
                        rect.Y -= rect.Height / 2f;
                        flag = false;
                    }
                }
                else
                {
                    rect.X += 1f;
                    rect.Y -= rect.Height / 2f;
                    // East labels at ±90 degrees are shifted the other way and pivot on their
                    // center.
                    if (rotation == 90f || rotation == -90f)
                    {
                        rect.X -= 0.5f * (rect.Width - rect.Height);
                        pivot.X = rect.X + 0.5f * rect.Width;
                        half = true;
                    }
                    else
                    {
                        pivot.X = rect.Left;
                    }
                    pivot.Y = rect.Y + 0.5f * rect.Height;
                    flag = true;
                }
                break;

            // North labels move above the anchor. Positive rotations align their right end with
            // the tick; zero centers them; negative rotations pivot half a height higher.
            case RectCompassEnum.North:
                rect.Y -= rect.Height + 1f;
                if (vertical)
                {
                    rect.X -= rect.Width / 2f;
                    pivot.Y -= 0.5f * StyleReference.Font.Height;
                }
                else if (rotation > 0f)
                {
                    // Positive rotations end at the tick so the turned text leans away from it.
                    rect.X -= rect.Width;
                    pivot.Y -= rect.Height / 2f;
                    flag = false;
                }
                else if (rotation == 0f)
                {
                    rect.X -= rect.Width / 2f;
                }
                else
                {
                    pivot.Y -= rect.Height / 2f;
                    flag = true;
                }
                break;

            // South labels start below the anchor. Negative rotations align their right end with
            // the tick, zero centers them and positive rotations pivot half a height lower.
            case RectCompassEnum.South:
                rect.Y += 1f;
                if (vertical)
                {
                    rect.X -= rect.Width / 2f;
                    pivot.Y += 0.5f * StyleReference.Font.Height;
                }
                else if (rotation < 0f)
                {
                    rect.X -= rect.Width;
                    pivot.Y += rect.Height / 2f;
                    flag = false;
                }
                else if (rotation == 0f)
                {
                    rect.X -= rect.Width / 2f;
                }
                else
                {
                    pivot.Y += rect.Height / 2f;
                    flag = true;
                }
                break;
        }

        // The data object carries the placement flags, pivot and layout rectangle to the callers.
        data = new baseChartAnnotation.baseAnnoTextRectData(flag, pivot, rect);

        // Rotated labels are moved toward the axis by half their height times the sine of the
        // angle, then rotated about the pivot.
        if (rotation != 0f)
        {
            data.half = half;
            if (!vertical)
            {
                // At 90 degrees a 14-pixel-high label moves 7 pixels; at 30 degrees it moves 3.5.
                float shift = rect.Height * 0.5f * (float)Math.Abs(Math.Sin(rotation * Math.PI / 180d));
                if (compass == RectCompassEnum.North)
                    data.Transform.Translate(0f, shift);
                else if (compass == RectCompassEnum.South)
                    data.Transform.Translate(0f, -shift);
            }
            // The translation is applied first and the rotation about the pivot after it.
            data.Transform.RotateAt(rotation, pivot);
        }
        return data;
    }

    /// <summary>
    /// Returns the screen rectangle an annotation covers. Unrotated labels use the layout rectangle
    /// and rotated ones the extent of the rotated box, rounded outward to whole pixels.
    /// </summary>
    protected virtual RectangleF MeasureAnnotation(Graphics g, string text, Rectangle tickRect)
    {
        baseChartAnnotation.baseAnnoTextRectData data = GetAnnotationRectData(g, text, annotationSettings.AnnotationRotation, tickRect);
        RectangleF rect;
        // The annotation data is disposed once its rectangle is taken.
        if (annotationSettings.AnnotationRotation == 0)
            rect = data.LayoutRect;
        else
            rect = annotationSettings.getAnnoExtents(data);
        data.Dispose();
        return ToRectangleF(Rectangle.Ceiling(rect));
    }

    /// <summary>
    /// Draws one numeric annotation at its tick, skipping it when it would overlap the previous
    /// label or, for High or Low placement, touch a crossing axis.
    /// </summary>
    protected virtual void DrawAnnotationText(Graphics g, Rectangle bounds, Brush brush, string text, Rectangle tickRect)
    {
        // None hides annotations entirely.
        if (tickLabelPlacement == TickLabelsEnum.None)
            return;

        if (tickLabelPlacement != TickLabelsEnum.NextToAxis)
        {
            // Labels moved to an edge are dropped when their tick, inflated by 2 pixels, touches
            // the other axes' boxes.
            Rectangle inflated = Rectangle.Inflate(tickRect, 2, 2);
            if (IsXAxis)
            {
                if (inflated.IntersectsWith(Area.PrimaryYAxis.Bounds) || inflated.IntersectsWith(Area.PrimaryY2Axis.Bounds))
                    return;
            }
            else if (inflated.IntersectsWith(Area.PrimaryXAxis.Bounds))
            {
                return;
            }
        }

        // The rotation transform is prepended, so the label is drawn in its own rotated space, and
        // the graphics state is restored afterwards.
        baseChartAnnotation.baseAnnoTextRectData data = GetAnnotationRectData(g, text, annotationSettings.AnnotationRotation, tickRect);
        GraphicsState state = g.Save();
        g.MultiplyTransform(data.Transform, MatrixOrder.Prepend);

        // Exponent labels are only recognised on logarithmic axes.
        int exponentIndex = -1;
        if (IsLogarithmic)
            exponentIndex = text.IndexOf("**");

        // A label such as 10**3 draws 10 a quarter font height lower and 3 at the original height
        // in a 0.75-size font, right after the base.
        if (exponentIndex >= 0)
        {
            data.LayoutRect.Y += StyleReference.Font.Height / 4;
            RectangleF baseRect = data.LayoutRect;
            SizeF baseSize = g.MeasureString(text.Substring(0, exponentIndex), StyleReference.Font, PointF.Empty, annotationSettings.CalculatedStringFormat);
            // The smaller exponent font is created per label and disposed after drawing.
            Font exponentFont = new Font(StyleReference.Font.FontFamily, 0.75f * StyleReference.Font.Size, StyleReference.Font.Style);
            data.LayoutRect.Y -= StyleReference.Font.Height / 4;
            data.LayoutRect.X += baseSize.Width;

            // The overlap test uses the union of both parts, and the union becomes the new
            // last-label rectangle.
            if (allowOverlap || !lastLabelBounds.IntersectsWith(Rectangle.Ceiling(RectangleF.Union(baseRect, data.LayoutRect))))
            {
                g.DrawString(text.Substring(0, exponentIndex), StyleReference.Font, brush, baseRect.Location, annotationSettings.CalculatedStringFormat);
                g.DrawString(text.Substring(exponentIndex + 2), exponentFont, brush, data.LayoutRect.Location, annotationSettings.CalculatedStringFormat);
                lastLabelBounds = Rectangle.Ceiling(RectangleF.Union(baseRect, data.LayoutRect));
            }
            exponentFont.Dispose();
        }
        else if (allowOverlap || !lastLabelBounds.IntersectsWith(Rectangle.Ceiling(data.LayoutRect)))
        {
            g.DrawString(text, StyleReference.Font, brush, data.LayoutRect.Location, annotationSettings.CalculatedStringFormat);
            lastLabelBounds = Rectangle.Ceiling(data.LayoutRect);
        }

        // The saved state is restored before disposing the transform's data.
        g.Restore(state);
        data.Dispose();
    }

    /// <summary>
    /// Draws a value label's text at its tick with the label's optional background, sharing the
    /// overlap rule with numeric annotations.
    /// </summary>
    protected virtual void DrawValueLabelText(Graphics g, Rectangle bounds, Brush brush, ValueLabel label, Rectangle tickRect)
    {
        if (tickLabelPlacement == TickLabelsEnum.None)
            return;

        // Value labels use the style font and the same rotation and placement as annotations.
        string text = label.Text;
        Font font = StyleReference.Font;
        baseChartAnnotation.baseAnnoTextRectData data = GetAnnotationRectData(g, text, annotationSettings.AnnotationRotation, tickRect);
        GraphicsState state = g.Save();
        g.MultiplyTransform(data.Transform, MatrixOrder.Prepend);

        if (allowOverlap || !lastLabelBounds.IntersectsWith(Rectangle.Ceiling(data.LayoutRect)))
        {
            // An empty back color means no background fill.
            if (!label.BackColor.IsEmpty)
            {
                SolidBrush backBrush = new SolidBrush(label.BackColor);
                g.FillRectangle(backBrush, data.LayoutRect);
                backBrush.Dispose();
            }
            g.DrawString(text, font, brush, data.LayoutRect.Location, annotationSettings.CalculatedStringFormat);
            lastLabelBounds = Rectangle.Ceiling(data.LayoutRect);
        }
        // TextRectangle is updated even when the text was skipped, so hit testing for dragging still
        // finds the label.
        label.TextRectangle = Rectangle.Round(data.LayoutRect);

        g.Restore(state);
        data.Dispose();
    }

    /// <summary>
    /// Measures the room the annotations need next to the axis.
    /// </summary>
    private Rectangle MeasureAnnotations(Graphics g, Rectangle axisRect)
    {
        // Returns the rectangle annotations need next to the axis, used for the axis depth. It
        // places each in-range label at its real pixel, takes the union and adds room for scroll
        // bars.
        Rectangle majorTick = GetTickRectangle(true, true, axisRect);
        Rectangle minorTick = GetTickRectangle(false, true, axisRect);
        double[] values;
        bool horizontal;
        RectangleF extent;
        double low, high;

        // Labels not next to the axis need no room; only the line and an active scroll bar are
        // reserved.
        if (tickLabelPlacement != TickLabelsEnum.NextToAxis)
        {
            Rectangle result = axisRect;
            if (IsVertical)
            {
                if (scrollBar.IsScrollEnabled)
                    result.Width += scrollBar.Size;
            }
            else if (scrollBar.IsScrollEnabled)
            {
                result.Height += scrollBar.Size;
            }
            return result;
        }

        // Major values are computed again here, so value labels or Gantt labels are loaded before
        // measuring.
        values = GetMajorValues();
        horizontal = !IsVertical;
        extent = RectangleF.Empty;
        // While scrolling, only labels inside the scroll window count.
        low = minimum;
        high = maximum;

        if (scrollBar != null && scrollBar.IsScrollEnabled && scrollBar.Min != scrollBar.Max)
        {
            low = scrollBar.Min;
            high = scrollBar.Max;
        }

        // The major tick rectangle is moved to each value's pixel before its label is measured.
        if (values != null)
        {
            // Percent-stacked axes print percentages, so the percentage text is measured instead.
            bool percentStacked = HasSeriesAtEdge;
            for (int i = 0; i < values.Length; i++)
            {
                double value = values[i];
                // Values outside the visible range are ignored.
                if (value >= low && value <= high)
                {
                    int pixel = ToPixel(value);
                    if (horizontal)
                        majorTick.X = pixel - ScaleInt(majorTick.Width);
                    else
                        majorTick.Y = pixel - ScaleInt(majorTick.Height);

                    RectangleF rect = RectangleF.Empty;
                    // Label text is looked up by tick index when ticks come from labels.
                    if (UsesLabelValues)
                        rect = MeasureAnnotation(g, valueLabelCollection.GetLabelText(i), majorTick);
                    else if (percentStacked && AnnotationFormat == FormatEnum.NumericGeneral)
                        rect = MeasureAnnotation(g, FormatPercent(value), majorTick);
                    else
                        rect = MeasureAnnotation(g, annotationSettings.getAnnoFormatString(value, isLogarithmic ? logBase : -1d), majorTick);

                    // The first rectangle starts the union and later ones expand it.
                    if (extent.IsEmpty)
                        extent = rect;
                    else
                        ChartMath.ExpandToIncludeF(ref extent, ref rect);
                }
            }
        }

        // The depth is never less than a minor tick.
        if (IsVertical)
        {
            if (minorTick.Width > extent.Width)
                extent.Width = minorTick.Width;
        }
        else if (minorTick.Height > extent.Height)
        {
            extent.Height = minorTick.Height;
        }

        // Mixed annotation also measures every value label in range, since those are drawn over
        // the numbers.
        if (annotationMethod == AnnotationMethodEnum.Mixed)
        {
            foreach (ValueLabel label in ValueLabels)
            {
                double value = label.Value;
                if (value >= low && value <= high)
                {
                    int pixel = ToPixel(value);
                    if (horizontal)
                        majorTick.X = pixel - ScaleInt(majorTick.Width);
                    else
                        majorTick.Y = pixel - ScaleInt(majorTick.Height);

                    RectangleF rect = MeasureAnnotation(g, label.Text, majorTick);
                    if (extent.IsEmpty)
                        extent = rect;
                    else
                        ChartMath.ExpandToIncludeF(ref extent, ref rect);
                }
            }
        }

        // Without any labels, the axis line itself is the extent.
        if (extent.IsEmpty)
            extent = axisRect;

        // With any scroll bar active the extent is clipped to the axis length, and this axis's own
        // visible scroll bar adds its width plus a gap when centered.
        if (AnyScrollBarActive)
        {
            if (IsVertical)
            {
                extent.Y = axisRect.Y;
                extent.Height = axisRect.Height;
                if (scrollBar.Visible)
                {
                    extent.Width += scrollBar.Size;
                    if (scrollBar.Alignment == StringAlignment.Center)
                        extent.Width += centeredScrollBarGap;
                }
            }
            else
            {
                extent.X = axisRect.X;
                extent.Width = axisRect.Width;
                if (scrollBar.Visible)
                {
                    extent.Height += scrollBar.Size;
                    if (scrollBar.Alignment == StringAlignment.Center)
                        extent.Height += centeredScrollBarGap;
                }
            }
        }

        // Rounded outward to whole pixels.
        return Rectangle.Ceiling(extent);
    }

    /// <summary>
    /// Circle center built from the sums of opposite edges through ScaleInt; used as the origin of
    /// angles and radii.
    /// </summary>
    internal Point CenterPoint
    {
        get { return new Point(ScaleInt(axisBounds.Left + axisBounds.Right), ScaleInt(axisBounds.Top + axisBounds.Bottom)); }
    }

    internal PointF CenterPointF
    {
        get { return new PointF(ScaleInt(axisBounds.Left + axisBounds.Right), ScaleInt(axisBounds.Top + axisBounds.Bottom)); }
    }

    /// <summary>
    /// Only circular charts have a plot rectangle here; rectangular axes return empty.
    /// </summary>
    internal Rectangle PlotRectangle
    {
        get
        {
            if (IsCircular)
                return axisBounds;
            return Rectangle.Empty;
        }
    }

    internal RectangleF PlotRectangleF
    {
        get
        {
            if (IsCircular)
                return ToRectangleF(axisBounds);
            return RectangleF.Empty;
        }
    }

    /// <summary>
    /// Despite its name, this returns whether the group behind a Y or Y2 axis is percent-stacked,
    /// which switches annotations to percentages.
    /// </summary>
    internal bool HasSeriesAtEdge
    {
        get
        {
            if (IsYAxis)
            {
                if (Groups != null)
                    return Groups[0].IsPercentStacked;
            }
            else if (IsY2Axis && Groups != null)
            {
                return Groups[1].IsPercentStacked;
            }
            return false;
        }
    }

    /// <summary>
    /// Paints the axis line.
    /// </summary>
    public void DrawAxisLine(Graphics g)
    {
        // Nothing is drawn for hidden or empty axes or a zero-thickness line.
        if (Visible && hasData && axisThickness > 0)
        {
            Brush brush;
            // Rectangular axes fill their line rectangle.
            if (IsCartesian)
            {
                brush = new SolidBrush(StyleReference.ForeColor);
                g.FillRectangle(brush, axisBounds);
                brush.Dispose();
                return;
            }

            // Circular axes stroke with a pen as wide as the line thickness.
            Pen pen = new Pen(StyleReference.ForeColor, axisThickness);
            if (IsXAxis)
            {
                // The angle axis is the plot circle, or a polygon through the spokes when the
                // radar grid is flat.
                if (!HasFlatGridLines)
                {
                    g.DrawEllipse(pen, axisBounds);
                }
                else
                {
                    PointF center = new PointF(axisBounds.X + axisBounds.Width / 2, axisBounds.Y + axisBounds.Height / 2);
                    // The polygon starts a quarter sweep past the start angle, matching the spoke
                    // start used in DrawAxisElements.
                    double startAngle = StartAngle + SweepAngle / 4d;
                    double radius = 0.5 * (axisBounds.Width > axisBounds.Height ? axisBounds.Height : axisBounds.Width);
                    DrawPolygonGrid(g, pen, center, startAngle, radius);
                }
            }
            else if (IsCircular)
            {
                // Radial axes draw a diameter along the start angle. sin is negated because screen
                // Y grows downward, and a reversed angle axis mirrors it back.
                double startRadians = CircularSettings.GetStartRadians();
                double halfWidth = axisBounds.Width / 2;
                double cos = Math.Cos(startRadians);
                double sin = -Math.Sin(startRadians);
                if (Area.PrimaryXAxis.isReversed)
                    sin = -sin;

                Point center = CenterPoint;
                // Each end of the diameter lies half the circle's width from the center.
                Size first = new Size(RoundDouble(halfWidth * cos), RoundDouble(halfWidth * sin));
                Size second = new Size(RoundDouble(-halfWidth * cos), RoundDouble(-halfWidth * sin));

                // line through the center along the start angle
                g.DrawLine(pen, center.X + first.Width, center.Y + first.Height, center.X + second.Width, center.Y + second.Height);

                // perpendicular line through the center
                int firstWidth = first.Width;
                // Swapping the components turns the half vector a quarter turn. A radar chart
                // draws only half this second line, from the turned end to the center.
                first = new Size(first.Height, -firstWidth);
                if (IsRadar)
                    second = new Size(0, 0);
                else
                    second = new Size(second.Height, firstWidth);

                g.DrawLine(pen, center.X + first.Width, center.Y + first.Height, center.X + second.Width, center.Y + second.Height);
            }
            pen.Dispose();
        }
    }

    /// <summary>
    /// Paints a rectangular or circular axis: moves a crossing axis onto its crossing, draws the
    /// title with 3D and scroll bar adjustments, then the line, ticks, grid and labels.
    /// </summary>
    public override void Draw(Graphics g, Rectangle bounds)
    {
        // Hidden axes and axes without data are skipped.
        if (!Visible || !hasData)
            return;

        // The style node is marked not opaque before painting.
        if (m_ChartStyle != null)
            m_ChartStyle.GetStyleNode().Attributes["Opaque"] = false;

        bool is3D, scrollBarFar;

        // A crossing axis is restored to its full size and moved so its line sits at the crossing
        // value's pixel on the paired axis.
        if (IsCartesian && !autoCrossing && !Area.PlotAreaRef.ShowsShadow)
        {
            m_size = crossLayoutSize;
            ChartAxis other = PairedAxis;
            // Crossing values outside the paired range keep the laid-out position.
            if (crossValue >= other.minimum && crossValue <= other.maximum)
            {
                double value = other.IsLogarithmic ? ToLogScale(crossValue) : crossValue;
                // North and west boxes are moved back by their size so the line edge, not the box
                // edge, sits on the crossing.
                switch (m_compass)
                {
                    case RectCompassEnum.North:
                        m_location.Y = ChartMath.TruncateDouble(value * other.PixelsPerUnit + other.PixelOffset) - m_size.Height;
                        break;
                    case RectCompassEnum.South:
                        m_location.Y = ChartMath.TruncateDouble(value * other.PixelsPerUnit + other.PixelOffset);
                        break;
                    case RectCompassEnum.East:
                        m_location.X = ChartMath.TruncateDouble(value * other.PixelsPerUnit + other.PixelOffset);
                        break;
                    case RectCompassEnum.West:
                        m_location.X = ChartMath.TruncateDouble(value * other.PixelsPerUnit + other.PixelOffset) - m_size.Width;
                        break;
                }
            }
        }

        // The box is one pixel larger while the title is drawn and shrinks back afterwards.
        m_size.Width++;
        m_size.Height++;

        // The title needs special handling only in 3D or when a far-aligned scroll bar takes the
        // outer edge.
        is3D = Area.PlotAreaRef.ShowsShadow;
        scrollBarFar = scrollBar.Visible && scrollBar.Alignment == StringAlignment.Far;

        // An empty title goes straight to DrawContentOnly.
        if (Text != null && Text.Length > 0 && (is3D || scrollBarFar))
        {
            Point location = m_location;
            Size size = m_size;

            // In 3D, a title that would not fit in the layout size is drawn in the box saved
            // before the 3D shift.
            if (is3D)
            {
                if (IsVertical)
                {
                    if (GetContentWidth(g, m_size.Height) > layoutSize.Width)
                    {
                        m_location = savedLocation;
                        m_size = savedSize;
                    }
                }
                else if (GetContentHeight(g, m_size.Width) > layoutSize.Height)
                {
                    m_location = savedLocation;
                    m_size = savedSize;
                }
            }

            // A far scroll bar takes the outer edge, so the title moves inward by the scroll bar's
            // size.
            if (scrollBarFar)
            {
                switch (m_compass)
                {
                    case RectCompassEnum.West:
                        m_location.X += scrollBar.Size;
                        break;
                    case RectCompassEnum.East:
                        m_location.X -= scrollBar.Size;
                        break;
                    case RectCompassEnum.South:
                        m_location.Y -= scrollBar.Size;
                        break;
                    case RectCompassEnum.North:
                        m_location.Y += scrollBar.Size;
                        break;
                }
            }

            // The base class draws the title in the adjusted box, then the real position and size
            // are put back.
            base.Draw(g, new Rectangle(m_location, m_size));
            m_location = location;
            m_size = size;
        }
        else
        {
            // Without those adjustments the content is drawn within the given bounds.
            DrawContentOnly(g, bounds);
        }

        // Undoes the one-pixel growth from above.
        m_size.Width--;
        m_size.Height--;

        // Rectangular axes draw ticks and grid with DrawAxis; circular ones with DrawAxisElements.
        if (IsCartesian)
        {
            DrawAxis(g, bounds);
            return;
        }
        DrawAxisElements(g, bounds);
    }

    /// <summary>
    /// Returns the axis box stretched along its length to cover annotations that overhang its ends;
    /// the mouse-down code uses it as the drag hit area.
    /// </summary>
    internal Rectangle GetBoundsWithLabels()
    {
        if (IsCartesian)
        {
            Rectangle result = Rectangle.Empty;
            // Vertical axes stretch vertically and horizontal axes horizontally; the depth stays
            // the box's depth.
            if (AxisCompass == AxisCompassEnum.East || AxisCompass == AxisCompassEnum.West)
            {
                int top = Math.Min(m_location.Y, labelBounds.Top);
                int bottom = Math.Max(m_location.Y + m_size.Height, labelBounds.Bottom);
                result = new Rectangle(m_location.X, top, m_size.Width, bottom - top);
            }
            else
            {
                int left = Math.Min(m_location.X, labelBounds.Left);
                int right = Math.Max(m_location.X + m_size.Width, labelBounds.Right);
                result = new Rectangle(left, m_location.Y, right - left, m_size.Height);
            }
            return result;
        }
        return base.Bounds;
    }

    /// <summary>
    /// Returns the size of the largest annotation, used to leave room around the plot circle. The
    /// Mixed method measures nothing here, so it contributes no size.
    /// </summary>
    private Size MeasureMaxAnnotation(Graphics g)
    {
        SizeF result = SizeF.Empty;
        double[] values = GetMajorValues();

        if (values != null)
        {
            for (int count = values.Length, i = 0; i < count; i++)
            {
                double value = values[i];
                SizeF size = SizeF.Empty;

                // Numeric annotations are measured without a string format; value labels use the
                // annotation string format.
                switch (annotationMethod)
                {
                    case AnnotationMethodEnum.Values:
                        size = g.MeasureString(annotationSettings.getAnnoFormatString(value), StyleReference.Font);
                        break;
                    case AnnotationMethodEnum.ValueLabels:
                        size = g.MeasureString(valueLabelCollection.GetLabelText(i), StyleReference.Font, PointF.Empty, annotationSettings.CalculatedStringFormat);
                        break;
                }

                if (result.Width < size.Width)
                    result.Width = size.Width;
                if (result.Height < size.Height)
                    result.Height = size.Height;
            }
        }

        // Adding half a pixel before ToSize, which truncates, rounds each size to the nearest
        // whole pixel.
        result.Width += 0.5f;
        result.Height += 0.5f;
        return result.ToSize();
    }

    /// <summary>
    /// Inclusive at both ends, so the boundary angles below go to the first matching band.
    /// </summary>
    private bool IsBetween(double low, double value, double high)
    {
        return low <= value && value <= high;
    }

    /// <summary>
    /// Moves a label's rectangle so it sits outside the circle at the given angle, measured
    /// counterclockwise from east in degrees. At 0 it is placed right of the point, at 90 above it,
    /// at 180 left and at 270 below.
    /// </summary>
    private void OffsetRadialLabel(double angle, ref RectangleF rect)
    {
        // A reversed polar axis mirrors the angle; radar angles are made relative to the start
        // angle and brought into 0..360.
        if (Area.PrimaryXAxis.isReversed && IsPolar)
            angle = 360d - angle;
        if (IsRadar)
        {
            angle -= CircularSettings.GetStartDegrees();
            if (angle < 0d)
                angle += 360d;
        }

        // Near east the label starts just right of the point and is centered vertically.
        if (IsBetween(0d, angle, 30d) || IsBetween(330d, angle, 360d))
        {
            rect.X += 1f;
            rect.Y -= rect.Height / 2f;
            return;
        }
        if (IsBetween(30d, angle, 74d))
        {
            rect.X += 1f;
            rect.Y -= rect.Height;
            return;
        }
        // Near north it is centered horizontally above the point.
        if (IsBetween(74d, angle, 105d))
        {
            rect.X -= rect.Width / 2f;
            rect.Y -= rect.Height + 1f;
            return;
        }
        if (IsBetween(105d, angle, 150d))
        {
            rect.X -= rect.Width + 1f;
            rect.Y -= rect.Height;
            return;
        }
        // Near west it ends just left of the point and is centered vertically.
        if (IsBetween(150d, angle, 210d))
        {
            rect.X -= rect.Width + 1f;
            rect.Y -= rect.Height / 2f;
            return;
        }
        if (IsBetween(210d, angle, 254d))
        {
            rect.X -= rect.Width + 1f;
            return;
        }
        // Near south it is centered horizontally just below the point.
        if (IsBetween(254d, angle, 285d))
        {
            rect.X -= rect.Width / 2f;
            rect.Y += 1f;
            return;
        }
        if (IsBetween(285d, angle, 330d))
        {
            rect.X += 1f;
        }
    }

    /// <summary>
    /// π annotations apply to polar charts measured in radians with the π ratio option set.
    /// </summary>
    internal bool HasPiAnnotations
    {
        get { return IsPolar && !UsesDegrees && ((Polar)CircularSettings).PiRatioAnnotations; }
    }

    /// <summary>
    /// Draws one angle label at the outer end of a polar or radar tick. The text is a formatted
    /// number, a value label, or a fraction followed by the symbol for π, placed outside the circle
    /// by angle.
    /// </summary>
    protected void DrawPolarLabel(Brush brush, Graphics g, PointF location, double value, double cos, double sin)
    {
        double radians = 0d;
        double degrees = 0d;
        int numerator = 0;
        int denominator = 8;

        // Radar labels take their angle from the tick's direction; y is negated because screen Y
        // grows downward.
        if (IsRadar)
        {
            radians = Math.Atan2(-sin, cos);
            degrees = CircularSettings.RadiansToDegrees(radians);
        }
        else
        {
            // With π annotations the value counts eighths of π: 4 becomes 4π/8 = π/2.
            if (HasPiAnnotations && annotationMethod != AnnotationMethodEnum.ValueLabels)
            {
                // numerator stays nonzero only for π labels.
                numerator = (int)Math.Round(value);
                value = numerator * Math.PI / denominator;
            }
            // Degrees and radians are both computed, whichever unit the settings use.
            if (UsesDegrees)
            {
                degrees = value;
                radians = CircularSettings.DegreesToRadians(degrees);
            }
            else
            {
                radians = value;
                degrees = CircularSettings.RadiansToDegrees(radians);
            }
        }

        // The label's screen angle adds the start angle and is wrapped into 0..360.
        double angle = (degrees + CircularSettings.GetStartDegrees()) % 360d;
        if (angle < 0d)
            angle += 360d;

        RectangleF rect = RectangleF.Empty;
        string text = "";
        bool colorOverridden = false;

        // Value labels ignore the π form; a label's own color temporarily replaces the brush
        // color.
        if (annotationMethod == AnnotationMethodEnum.ValueLabels)
        {
            numerator = 0;
            // Labels are found by exact value; an unmatched value draws empty text.
            ValueLabel label = valueLabelCollection.FindByValue(value, false);
            if (label != null)
            {
                // The brush is assumed to be a SolidBrush so its color can be swapped and
                // restored.
                if (!label.Color.IsEmpty)
                {
                    ((SolidBrush)brush).Color = label.Color;
                    colorOverridden = true;
                }
                text = label.Text;
            }
            SizeF size = g.MeasureString(text, StyleReference.Font, PointF.Empty, annotationSettings.CalculatedStringFormat);
            rect = new RectangleF(location, size);
        }
        else if (numerator == 0)
        {
            // Angle 0, and every tick without π annotations, prints the formatted value.
            text = annotationSettings.getAnnoFormatString(value);
            SizeF size = g.MeasureString(text, StyleReference.Font, PointF.Empty, annotationSettings.CalculatedStringFormat);
            rect = new RectangleF(location, size);
        }
        else
        {
            // reduce the fraction of pi
            while (numerator % 2 == 0)
            {
                numerator = ScaleInt(numerator);
                denominator = ScaleInt(denominator);
            }
            // The fraction is reduced while its numerator is even. When numerator and denominator
            // end equal only the symbol is drawn; otherwise the text is the fraction followed by a
            // space.
            if (numerator != denominator)
                text = numerator.ToString() + "/" + denominator.ToString();
            text += " ";

            SizeF size = g.MeasureString(text, StyleReference.Font, PointF.Empty, annotationSettings.CalculatedStringFormat);
            // denominator is reused here to hold the pixel width of the fraction text plus one,
            // which is where the symbol starts.
            denominator = RoundFloat(size.Width + 1f);
            // The rectangle is measured with a placeholder letter appended so it covers the symbol
            // too.
            size = g.MeasureString(text + "p", StyleReference.Font, PointF.Empty, annotationSettings.CalculatedStringFormat);
            rect = new RectangleF(location, size);
        }

        // The whole label, fraction and symbol, is moved outside the circle by its angle before
        // drawing.
        OffsetRadialLabel(angle, ref rect);
        g.DrawString(text, StyleReference.Font, brush, rect.Location, annotationSettings.CalculatedStringFormat);

        // The symbol is drawn after the fraction, a quarter height higher, in symbolFont when it
        // exists.
        if (numerator != 0)
        {
            rect.X += denominator;
            rect.Y -= rect.Height / 4f;
            g.DrawString("p", symbolFont != null ? symbolFont : StyleReference.Font, brush, rect.Location, annotationSettings.CalculatedStringFormat);
        }

        // A color taken from a value label is put back to the style color for the next tick.
        if (colorOverridden)
            ((SolidBrush)brush).Color = StyleReference.ForeColor;
    }

    /// <summary>
    /// Lays out a polar or radar axis.
    /// </summary>
    public void LayoutAxis(Graphics g, Rectangle bounds)
    {
        // Only the angle axis sizes the plot circle; radial axes collapse to a point and share its
        // bounds.
        if (IsXAxis)
        {
            // π annotations need the symbol font at the style font's size; it is rebuilt when the
            // size changes and released when π annotations are off.
            if (HasPiAnnotations)
            {
                if (symbolFont != null && symbolFont.Size != StyleReference.Font.Size)
                {
                    symbolFont.Dispose();
                    symbolFont = null;
                }
                if (symbolFont == null)
                    symbolFont = new Font("Symbol", StyleReference.Font.Size);
            }
            else if (symbolFont != null)
            {
                symbolFont.Dispose();
                symbolFont = null;
            }

            // The circle starts from the given bounds adjusted for the title's box.
            axisBounds = bounds;
            AdjustContainingRect(ref axisBounds, m_location, m_size);

            // The circle is inset by the largest label plus the major tick length: line thickness
            // 2 and factor 1 give (1 + 2) × 3 = 9 pixels.
            int extendBy = RoundFloat((1f + axisThickness) * (3 * majorTickFactor));
            Size container = MeasureMaxAnnotation(g);
            container.Width = -(container.Width + extendBy);
            container.Height = -(container.Height + extendBy);
            // Negative inflation shrinks each side: a 400 × 300 area with 40 × 14 labels loses 49
            // and 23 pixels per side, becoming 302 × 254.
            axisBounds.Inflate(container);

            // The longer side is cut to the shorter and centered, so 302 × 254 becomes a centered
            // 254 × 254 square.
            if (axisBounds.Width >= axisBounds.Height)
            {
                axisBounds.X = (axisBounds.Left + axisBounds.Right) / 2 - (axisBounds.Height + 1) / 2;
                axisBounds.Width = axisBounds.Height;
            }
            else
            {
                axisBounds.Y = (axisBounds.Top + axisBounds.Bottom) / 2 - (axisBounds.Width + 1) / 2;
                axisBounds.Height = axisBounds.Width;
            }

            // Small areas can inset past zero, so sizes are clamped.
            if (axisBounds.Width < 0)
                axisBounds.Width = 0;
            if (axisBounds.Height < 0)
                axisBounds.Height = 0;

            // The Y axis gets the same circle. It sets no bounds of its own, so its scale uses
            // whatever the X axis last copied in.
            Area.PrimaryYAxis.axisBounds = axisBounds;
        }
        else
        {
            // Radial axes sit as an empty box at a corner of the bounds chosen by their side.
            switch (m_compass)
            {
                case RectCompassEnum.North:
                case RectCompassEnum.West:
                    m_location = bounds.Location;
                    break;
                case RectCompassEnum.South:
                case RectCompassEnum.East:
                    m_location = new Point(bounds.Right, bounds.Bottom);
                    break;
            }
            m_size = Size.Empty;
        }
        // The scale is computed after the circle is known, since label counts depend on its size.
        ComputeCircularScale(g);
    }

    /// <summary>
    /// Exact match on both coordinates; a null array holds nothing.
    /// </summary>
    private bool ContainsPoint(Point point, Point[] points)
    {
        bool found = false;
        if (points != null)
        {
            for (int count = points.Length, i = 0; i < count; i++)
            {
                if (point.X == points[i].X && point.Y == points[i].Y)
                {
                    found = true;
                    break;
                }
            }
        }
        return found;
    }

    /// <summary>
    /// Draws one tick along the radius through a point on the circle, and the angle label at its
    /// outer end for major ticks.
    /// </summary>
    private void DrawRadialTick(Brush brush, Pen pen, Graphics g, Point point, bool isGauge, double value, bool isMajor, Point[] skipPoints)
    {
        TickMarksEnum tickType;
        if (isMajor)
            tickType = majorTickMarks;
        else
            tickType = minorTickMarks;

        // Minor ticks at a major tick's point are skipped so they do not cover the major tick.
        if (ContainsPoint(point, skipPoints))
            return;

        // The tick's direction is the unit vector from the center to the point; a point at the
        // center has no direction and is skipped.
        PointF start = CenterPointF;
        PointF end = ToPointF(point);
        double dx = end.X - start.X;
        double dy = end.Y - start.Y;
        double inner = Math.Sqrt(dx * dx + dy * dy);
        double outer = inner;
        if (inner == 0d)
            return;

        double cos = dx / inner;
        double sin = dy / inner;
        // Lengths include half a pixel: majors 3 × factor, minors 2 × factor, and gauge marks the
        // average of the two.
        double length = 0.5;
        if (isMajor)
            length += 3 * majorTickFactor;
        else
            length += isGauge ? 0.5 * (3 * majorTickFactor + 2 * minorTickFactor) : 2 * minorTickFactor;

        // Thickness of zero or less still makes ticks one unit long per step.
        int thickness = axisThickness;
        if (axisThickness <= 0)
            thickness = 1;

        // Crossing ticks extend both ways, inside and hidden ticks inward, outside ticks outward.
        // A thickness of 2 with factor 1 puts an outside major 7 pixels past the circle.
        switch (tickType)
        {
            case TickMarksEnum.Cross:
                inner -= thickness * length;
                outer += thickness * length;
                break;
            case TickMarksEnum.None:
            case TickMarksEnum.Inside:
                inner -= thickness * length;
                break;
            case TickMarksEnum.Outside:
                outer += thickness * length;
                break;
        }

        // Start and end are recomputed from the center along the direction at the inner and outer
        // distances.
        end = start;
        start.X += (float)(inner * cos);
        start.Y += (float)(inner * sin);
        end.X += (float)(outer * cos);
        end.Y += (float)(outer * sin);

        // Hidden ticks are not drawn, but their labels still use the computed end.
        if (tickType != TickMarksEnum.None)
            g.DrawLine(pen, start, end);

        // Labels go on major ticks only, and only for finite values.
        if (isMajor && tickLabelPlacement != TickLabelsEnum.None && !double.IsNaN(value) && !double.IsInfinity(value))
            DrawPolarLabel(brush, g, end, value, cos, sin);
    }

    /// <summary>
    /// Draws a line with an optional transform applied to both ends first; null draws it unchanged.
    /// </summary>
    private void DrawTransformedLine(Graphics g, Pen pen, Point from, Point to, System.Drawing.Drawing2D.Matrix transform)
    {
        if (transform == null)
        {
            g.DrawLine(pen, from, to);
            return;
        }
        // Transforming a copy leaves the caller's points unchanged.
        Point[] points = new Point[] { from, to };
        transform.TransformPoints(points);
        g.DrawLine(pen, points[0], points[1]);
    }

    /// <summary>
    /// Draws a radial axis tick where the ring of the given radius meets the four lines through the
    /// center, rotated by the start angle. The label goes at the crossing on this axis's side;
    /// radar charts draw ticks across every spoke instead.
    /// </summary>
    private void DrawCircularTick(Brush brush, Pen pen, Graphics g, int radius, double value, bool isMajor)
    {
        // Values outside the axis range are not drawn.
        if (value > maximum || value < minimum)
            return;

        TickMarksEnum tickType;
        if (isMajor)
            tickType = majorTickMarks;
        else
            tickType = minorTickMarks;

        bool hasTick = tickType != TickMarksEnum.None;
        RectangleF labelRect = RectangleF.Empty;
        System.Drawing.Drawing2D.Matrix rotation = null;
        Point center = CenterPoint;

        // Majors are 3 × factor and minors 2 × factor, plus half, times thickness: a thickness of
        // 2 with factor 1 gives 7.
        int length = 0;
        if (isMajor)
            length = 3 * majorTickFactor;
        else
            length = 2 * minorTickFactor;

        int sign;
        double angle;
        string text;
        bool colorOverridden, reversed;
        int thickness = axisThickness <= 0 ? 1 : axisThickness;
        length = RoundDouble(thickness * (length + 0.5));

        // The rotation sign follows the angle axis's direction, so a reversed axis turns the other
        // way.
        if (Area.PrimaryXAxis.isReversed)
            sign = 1;
        else
            sign = -1;

        // A nonzero start angle rotates every tick about the center; the matrix is disposed at the
        // end.
        angle = CircularSettings.GetStartDegrees();
        if (angle != 0d)
        {
            rotation = new System.Drawing.Drawing2D.Matrix();
            rotation.RotateAt((float)(sign * angle), ToPointF(center), MatrixOrder.Append);
        }

        text = null;
        colorOverridden = false;

        // Text comes from a matching value label, with its color swapped in, or from the number
        // format; labels are off for None placement and non-finite values.
        if (!double.IsNaN(value) && !double.IsInfinity(value) && tickLabelPlacement != TickLabelsEnum.None)
        {
            if (annotationMethod == AnnotationMethodEnum.ValueLabels)
            {
                ValueLabel label = valueLabelCollection.FindByValue(value, false);
                if (label != null)
                {
                    Color color = label.Color;
                    if (!color.IsEmpty)
                    {
                        ((SolidBrush)brush).Color = label.Color;
                        colorOverridden = true;
                    }
                    text = label.Text;
                }
            }
            else
            {
                text = annotationSettings.getAnnoFormatString(value);
            }

            // Label size is measured only for non-empty text; the position is set below by side.
            if (text != null && text.Length > 0)
            {
                SizeF size = g.MeasureString(text, StyleReference.Font, PointF.Empty, annotationSettings.CalculatedStringFormat);
                labelRect = new RectangleF(PointF.Empty, size);
            }
        }

        // Reversing swaps which end of the east and west ticks gets the label.
        reversed = Area.PrimaryXAxis.isReversed;

        // ticks on the four crossing lines through the center
        Point from = new Point(center.X - length, center.Y + radius);
        // The first tick crosses the ring below the center. Radar charts skip these four crossings
        // and draw spoke ticks instead.
        Point to = from;
        to.X = from.X + length + length;
        if (hasTick && !IsRadar)
            DrawTransformedLine(g, pen, from, to, rotation);
        // Each side's label records the matching end, and angle gets a side-specific base that
        // becomes its placement direction after the quarter turn added below.
        if (m_compass == RectCompassEnum.South)
        {
            labelRect.Location = ToPointF(to);
            angle += 270d;
        }

        // The second tick crosses above the center.
        from.Y = center.Y - radius;
        to.Y = from.Y;
        if (hasTick && !IsRadar)
            DrawTransformedLine(g, pen, from, to, rotation);
        if (m_compass == RectCompassEnum.North)
        {
            labelRect.Location = ToPointF(from);
            angle += 90d;
        }

        // The third and fourth ticks cross right and left of the center, running vertically.
        from.X = center.X + radius;
        to.X = from.X;
        from.Y = center.Y - length;
        to.Y = center.Y + length;
        if (hasTick && !IsRadar)
            DrawTransformedLine(g, pen, from, to, rotation);
        // East labels go at the tick's top end, or its bottom when the angle axis is reversed.
        if (m_compass == RectCompassEnum.East)
        {
            if (reversed)
                labelRect.Location = ToPointF(to);
            else
                labelRect.Location = ToPointF(from);
        }

        // Left crossing; west labels take the opposite end from east.
        from.X = center.X - radius;
        to.X = from.X;
        if (hasTick && !IsRadar)
            DrawTransformedLine(g, pen, from, to, rotation);
        if (m_compass == RectCompassEnum.West)
        {
            if (reversed)
                labelRect.Location = ToPointF(from);
            else
                labelRect.Location = ToPointF(to);
            angle += 180d;
        }

        // radar ticks sit on every spoke
        if (IsRadar)
        {
            // Spokes come from the angle axis's last paint; before it has painted there are none.
            double step = Area.PrimaryXAxis.majorStep;
            int spokes = Area.PrimaryXAxis.majorTickCount;
            if (spokes > 0)
            {
                // Spokes start at 90 degrees and advance by the angle axis's major step.
                double spokeAngle = 90d;
                for (int i = 0; i < spokes; i++)
                {
                    double radians = CircularSettings.ToRadiansIfDegrees(spokeAngle);
                    double x = Math.Cos(radians);
                    double y = Math.Sin(radians);
                    // The normal vector turns the spoke direction a quarter turn so the tick lies
                    // across the spoke.
                    double normalX = -y;
                    double normalY = x;
                    x *= radius;
                    y *= radius;
                    normalX *= length;
                    normalY *= length;
                    // A reversed angle axis mirrors spokes left to right; y is subtracted because
                    // screen Y grows downward.
                    if (reversed)
                        x = -x;
                    x = center.X + x;
                    y = center.Y - y;

                    // The tick runs the full length to each side of the spoke's point on the ring.
                    Point tickStart = new Point((int)Math.Round(x + normalX), (int)Math.Round(y - normalY));
                    Point tickEnd = new Point((int)Math.Round(x - normalX), (int)Math.Round(y + normalY));
                    if (hasTick)
                        DrawTransformedLine(g, pen, tickStart, tickEnd, rotation);
                    spokeAngle += step;
                }
            }
        }

        // Labels are drawn only when a side recorded a position.
        if (!labelRect.Location.IsEmpty)
        {
            // The label's anchor is rotated with the ticks.
            if (rotation != null)
            {
                PointF[] points = new PointF[] { labelRect.Location };
                rotation.TransformPoints(points);
                labelRect.Location = points[0];
            }
            // The quarter turn plus the side's base gives the direction OffsetRadialLabel uses;
            // with a start angle of 0, a south label lands at 0 and is placed to the right.
            angle += 90d;
            angle %= 360d;
            OffsetRadialLabel(angle, ref labelRect);
            // On polygon grids the label is moved inward onto the polygon's edge.
            if (HasFlatGridLines)
                AdjustFlatGridLabel(center, ref labelRect);
            g.DrawString(text, StyleReference.Font, brush, labelRect.Location, annotationSettings.CalculatedStringFormat);
        }

        // Restores the style color after a value label's color was used.
        if (colorOverridden)
            ((SolidBrush)brush).Color = StyleReference.ForeColor;

        if (rotation != null)
            rotation.Dispose();
    }

    /// <summary>
    /// Moves a label onto the straight edge of a polygonal radar grid.
    /// </summary>
    private void AdjustFlatGridLabel(PointF center, ref RectangleF rect)
    {
        // Only radial labels move; the label's offset from the center is turned into an angle and
        // distance.
        if (!IsXAxis)
        {
            double dy = rect.Y - center.Y;
            double dx = rect.X - center.X;
            ChartAxis other = PairedAxis;
            // A polygon needs at least two spokes from the angle axis's last paint.
            if (other.majorTickCount > 1)
            {
                // Y is negated so the angle is counterclockwise on screen, then wrapped into
                // 0..2π.
                dy = -dy;
                double angle = Math.Atan2(dy, dx);
                if (angle < 0d)
                    angle += 2d * Math.PI;

                // Each polygon edge spans one sector; the first spoke beyond the label's angle is
                // found by stepping from the start spoke.
                double sector = 2d * Math.PI / other.majorTickCount;
                double spoke = CircularSettings.GetStartRadians() + Math.PI / 2d;
                while (spoke < angle)
                    spoke += sector;

                double offset = 0d;
                // offset is the angular distance from the middle of the nearest polygon edge.
                if (spoke - angle > 0.5 * sector)
                    offset = spoke - angle - sector / 2d;
                else
                    offset = sector / 2d - (spoke - angle);

                // A polygon edge's distance from the center at that angle is cos(sector / 2) /
                // cos(offset) of the circle's radius. A hexagon's label midway between spokes
                // moves to about 86.6% of the radius.
                double factor = Math.Cos(offset);
                if (Math.Abs(factor) > 0.0001)
                {
                    factor = Math.Cos(sector / 2d) / factor;
                    // A ratio above 1 is inverted so the label never moves outside the circle.
                    if (Math.Abs(factor) > 1d)
                        factor = 1d / factor;

                    // The label keeps its angle and moves to the scaled distance.
                    double distance = factor * Math.Sqrt(dy * dy + dx * dx);
                    dy = -distance * Math.Sin(angle);
                    dx = distance * Math.Cos(angle);
                    rect.X = (float)(center.X + dx);
                    rect.Y = (float)(center.Y + dy);
                }
            }
        }
    }

    /// <summary>
    /// Converts angle values to points on the circle of the given radius. Radar charts place majors
    /// evenly and get no minor points.
    /// </summary>
    private Point[] ComputeRadialPoints(double[] values, bool isMajor, bool isRadar, double radius, double startAngle, double sweep, PointF center)
    {
        // Returns null when there are no values, or for radar minor ticks.
        if (values == null || !isMajor && isRadar)
            return null;

        int count = values.Length;
        Point[] points = new Point[count];
        double value = 0d;
        double angle = 0d;
        double x = 0d;
        double y = 0d;
        DataPoint point = DataPoint.Empty;

        for (int i = 0; i < count; i++)
        {
            // Radar spokes are evenly spaced regardless of the values: four spokes over 360 give
            // 0, 90, 180 and 270 before the start angle is added.
            if (isMajor && isRadar)
                value = i * (sweep / count);
            else
                value = values[i];

            // The start angle is added and the sum converted to radians when the settings use
            // degrees.
            angle = value + startAngle;
            angle = CircularSettings.ToRadiansIfDegrees(angle);
            x = radius * Math.Cos(angle);
            y = radius * Math.Sin(angle);

            // Reversing mirrors x on radar charts and y on polar charts.
            if (isReversed)
            {
                if (isRadar)
                    x = -x;
                else
                    y = -y;
            }

            // Y is subtracted because screen Y grows downward.
            point = new DataPoint(center);
            point.X += x;
            point.Y -= y;
            points[i] = point.ToPoint();
        }
        return points;
    }

    /// <summary>
    /// Draws a closed polygon through the spoke directions at the given radius, using the angle
    /// axis's step and tick count from its last paint.
    /// </summary>
    private void DrawPolygonGrid(Graphics g, Pen pen, PointF center, double startAngle, double radius)
    {
        // The spoke count and step always come from the angle axis, whichever axis draws.
        ChartAxis xAxis = IsXAxis ? this : PairedAxis;
        double step = xAxis.majorStep;
        int count = xAxis.majorTickCount;

        // No spokes yet means nothing is drawn.
        if (count > 0)
        {
            // The extra slot repeats the first point so DrawLines closes the shape.
            PointF[] points = new PointF[count + 1];
            double angle = startAngle;
            for (int i = 0; i < count; i++)
            {
                double radians = CircularSettings.ToRadiansIfDegrees(angle);
                double x = radius * Math.Cos(radians);
                double y = radius * Math.Sin(radians);
                if (xAxis.isReversed)
                    x = -x;
                x = center.X + x;
                y = center.Y - y;
                points[i] = new PointF((float)x, (float)y);
                angle += step;
            }
            // Closing point for the polygon outline.
            points[count] = points[0];
            g.DrawLines(pen, points);
        }
    }

    private bool HasFlatGridLines
    {
        get { return IsRadar && PrimaryChartGroup.Radar.FlatGridLines; }
    }

    /// <summary>
    /// Draws grid lines, ticks and annotations of a polar or radar axis.
    /// </summary>
    protected void DrawAxisElements(Graphics g, Rectangle bounds)
    {
        // Paints a circular axis: the angle axis draws spokes and angle ticks, radial axes draw
        // rings and radius ticks. The order is minor grid, major grid, minor ticks, major ticks
        // and then the line, which ends on top.
        bool piAnnotations = HasPiAnnotations;
        bool isRadar = IsRadar;
        Pen axisPen = new Pen(StyleReference.ForeColor, axisThickness);
        SolidBrush brush = new SolidBrush(StyleReference.ForeColor);
        Pen majorPen = majorGridStyle.CreatePen();
        Pen minorPen = minorGridStyle.CreatePen();
        int index = 0;
        int count = 0;
        double value = 0d;
        // Radius is half the circle's width; the Y axis shares the X axis's bounds.
        double radius = axisBounds.Width / 2;
        PointF centerF = CenterPointF;
        Point center = CenterPoint;
        // Gauge flags for minor ticks follow the same rules as on rectangular axes.
        double[] majorValues = GetMajorValues();
        double[] minorValues = GetMinorValues();
        bool[] gaugeFlags = GetMinorTickFlags(majorValues, minorValues);
        // Reset each paint so radar helpers see this paint's count.
        majorTickCount = 0;
        double sweep = SweepAngle;
        double startAngle = StartAngle;
        // Radar spokes start a quarter sweep past the start angle: 90 degrees of a full 360.
        if (IsRadar)
            startAngle += sweep / 4d;

        // Angle axis: points on the circle for each tick value.
        if (IsXAxis)
        {
            Point[] majorPoints = null;
            Point[] minorPoints = null;
            // The tick count is recorded before points are computed so radar code elsewhere can
            // use it.
            if (majorValues != null)
            {
                majorTickCount = majorValues.Length;
                majorPoints = ComputeRadialPoints(majorValues, true, isRadar, radius, startAngle, sweep, centerF);
            }
            if (minorValues != null)
                minorPoints = ComputeRadialPoints(minorValues, false, isRadar, radius, startAngle, sweep, centerF);

            double[] gridValues = null;
            Point[] gridPoints = null;
            // Auto-spaced major grids reuse the major points, and radar always does; manual
            // spacing builds its own points.
            if (majorGridStyle.Visible)
            {
                if ((majorGridStyle.AutoSpace && majorPoints != null) || isRadar)
                {
                    gridValues = majorValues;
                    gridPoints = majorPoints;
                    majorGridStyle.gridSpacing = MajorUnit;
                }
                else if (!majorGridStyle.AutoSpace && majorGridStyle.Spacing > 0d)
                {
                    // Manual spacing uses an inclusive sequence and is converted as minor points,
                    // so radar gets none here.
                    gridValues = GetTickValues(majorGridStyle.Spacing, true);
                    gridPoints = ComputeRadialPoints(gridValues, false, isRadar, radius, startAngle, sweep, centerF);
                }
            }

            // Minor spoke lines are drawn only on polar charts, except where a major grid line
            // already runs.
            if (minorGridStyle.Visible && !isRadar)
            {
                double[] minorGridValues = null;
                Point[] minorGridPoints = null;
                if (minorGridStyle.AutoSpace && minorPoints != null)
                {
                    minorGridValues = minorValues;
                    minorGridPoints = minorPoints;
                    minorGridStyle.gridSpacing = MinorUnit;
                }
                else if (!minorGridStyle.AutoSpace && minorGridStyle.Spacing > 0d)
                {
                    minorGridValues = GetTickValues(minorGridStyle.Spacing, false);
                    minorGridPoints = ComputeRadialPoints(minorGridValues, false, isRadar, radius, startAngle, sweep, centerF);
                }

                // A null pen means the style draws no line.
                if (minorPen != null && minorGridPoints != null)
                {
                    count = minorGridPoints.Length;
                    for (index = 0; index < count; index++)
                    {
                        Point point = minorGridPoints[index];
                        if (!ContainsPoint(point, gridPoints))
                            g.DrawLine(minorPen, center, point);
                    }
                }
            }

            // Major spokes run from the center to each grid point.
            if (majorPen != null && majorGridStyle.Visible && gridPoints != null)
            {
                count = gridPoints.Length;
                for (index = 0; index < count; index++)
                    g.DrawLine(majorPen, center, gridPoints[index]);
            }

            // Minor ticks are checked against major points so the majors stay uncovered.
            if (minorTickMarks != TickMarksEnum.None && minorPoints != null)
            {
                count = minorPoints.Length;
                for (index = 0; index < count; index++)
                {
                    // Gauge flags, when present, lengthen every marked minor tick.
                    bool isGauge = gaugeFlags != null && gaugeFlags[index];
                    DrawRadialTick(brush, axisPen, g, minorPoints[index], isGauge, double.NaN, false, majorPoints);
                }
            }

            // Major ticks carry their labels.
            if (majorPoints != null)
            {
                count = majorPoints.Length;
                for (index = 0; index < count; index++)
                {
                    value = majorValues[index];
                    // π labels convert radians back to eighths of π: π/2 becomes 4.
                    if (piAnnotations && !IsRadar && annotationMethod != AnnotationMethodEnum.ValueLabels)
                        value = value / Math.PI * 8d;
                    DrawRadialTick(brush, axisPen, g, majorPoints[index], false, value, true, null);
                }
            }
        }
        else
        {
            // Radial axes turn values into ring radii, measured from the minimum in pixels.
            int[] majorRadii = null;
            int[] minorRadii = null;

            if (majorValues != null)
            {
                count = majorValues.Length;
                majorRadii = new int[count];
                for (index = 0; index < count; index++)
                {
                    // Reversing counts from the maximum, so the largest value sits at the center.
                    value = majorValues[index] - minimum;
                    if (isReversed)
                        value = maximum - minimum - value;
                    majorRadii[index] = (int)Math.Round(value * PixelsPerUnit);
                }
            }

            if (minorValues != null)
            {
                count = minorValues.Length;
                minorRadii = new int[count];
                for (index = 0; index < count; index++)
                {
                    value = minorValues[index] - minimum;
                    if (isReversed)
                        value = maximum - minimum - value;
                    minorRadii[index] = (int)Math.Round(value * PixelsPerUnit);
                }
            }

            int gridRadius, diameter;
            Rectangle circle;
            double[] gridValues = null;
            int[] gridRadii = null;

            // Major rings reuse the major radii when auto-spaced; manual spacing builds its own.
            if (majorGridStyle.Visible)
            {
                if (majorGridStyle.AutoSpace && majorRadii != null)
                {
                    gridValues = majorValues;
                    gridRadii = majorRadii;
                    majorGridStyle.gridSpacing = MajorUnit;
                }
                else if (!majorGridStyle.AutoSpace && majorGridStyle.Spacing > 0d)
                {
                    // Manual major spacing uses an inclusive tick sequence converted to radii the
                    // same way.
                    gridValues = GetTickValues(majorGridStyle.Spacing, true);
                    count = gridValues.Length;
                    gridRadii = new int[count];
                    for (index = 0; index < count; index++)
                    {
                        value = gridValues[index] - minimum;
                        if (isReversed)
                            value = maximum - minimum - value;
                        gridRadii[index] = (int)Math.Round(value * PixelsPerUnit);
                    }
                }
            }

            // Minor rings are skipped where a major ring's value or radius matches. The
            // exact-match lookups use Array.BinarySearch, so these arrays are expected in
            // ascending order.
            if (minorGridStyle.Visible)
            {
                double[] minorGridValues = null;
                int[] minorGridRadii = null;
                if (minorGridStyle.AutoSpace && minorRadii != null)
                {
                    minorGridValues = minorValues;
                    minorGridRadii = minorRadii;
                    minorGridStyle.gridSpacing = MinorUnit;
                }
                else if (!minorGridStyle.AutoSpace && minorGridStyle.Spacing > 0d)
                {
                    minorGridValues = GetTickValues(minorGridStyle.Spacing, false);
                    count = minorGridValues.Length;
                    minorGridRadii = new int[count];
                    for (index = 0; index < count; index++)
                    {
                        value = minorGridValues[index] - minimum;
                        if (isReversed)
                            value = maximum - minimum - value;
                        minorGridRadii[index] = (int)Math.Round(value * PixelsPerUnit);
                    }
                }

                // A null pen means minor rings are not stroked.
                if (minorPen != null && minorGridRadii != null)
                {
                    count = minorGridRadii.Length;
                    for (index = 0; index < count; index++)
                    {
                        // Rings matching a major grid value are skipped first, then rings matching
                        // a major radius.
                        if (gridValues == null || Array.BinarySearch(gridValues, minorGridValues[index]) < 0)
                        {
                            gridRadius = minorGridRadii[index];
                            if (gridRadii == null || Array.BinarySearch(gridRadii, gridRadius) < 0)
                            {
                                // Plain rings are circles; flat radar grids draw polygons instead.
                                if (!HasFlatGridLines)
                                {
                                    diameter = gridRadius + gridRadius;
                                    circle = new Rectangle(center.X - gridRadius, center.Y - gridRadius, diameter, diameter);
                                    g.DrawEllipse(minorPen, circle);
                                }
                                else
                                {
                                    DrawPolygonGrid(g, minorPen, centerF, startAngle, gridRadius);
                                }
                            }
                        }
                    }
                }
            }

            // Major rings are drawn over the minor ones.
            if (majorPen != null && majorGridStyle.Visible && gridRadii != null)
            {
                count = gridRadii.Length;
                for (index = 0; index < count; index++)
                {
                    gridRadius = gridRadii[index];
                    if (!HasFlatGridLines)
                    {
                        diameter = gridRadius + gridRadius;
                        circle = new Rectangle(center.X - gridRadius, center.Y - gridRadius, diameter, diameter);
                        g.DrawEllipse(majorPen, circle);
                    }
                    else
                    {
                        DrawPolygonGrid(g, majorPen, centerF, startAngle, gridRadius);
                    }
                }
            }

            // Minor radius ticks at a major radius are skipped.
            if (minorTickMarks != TickMarksEnum.None && minorRadii != null)
            {
                count = minorRadii.Length;
                for (index = 0; index < count; index++)
                {
                    int tickRadius = minorRadii[index];
                    // Minor ticks get no label, so NaN is passed as their value.
                    if (majorRadii == null || Array.BinarySearch(majorRadii, tickRadius) < 0)
                        DrawCircularTick(brush, axisPen, g, tickRadius, double.NaN, false);
                }
            }

            // Major ticks are drawn with their values so labels appear.
            if (majorRadii != null)
            {
                count = majorRadii.Length;
                for (index = 0; index < count; index++)
                    DrawCircularTick(brush, axisPen, g, majorRadii[index], majorValues[index], true);
            }
        }

        // The line goes last so ticks and grid lie beneath it.
        DrawAxisLine(g);

        // Pens and brush are created per paint and disposed here.
        if (minorPen != null)
            minorPen.Dispose();
        if (majorPen != null)
            majorPen.Dispose();
        brush.Dispose();
        axisPen.Dispose();
    }

    /// <summary>
    /// Draws a grid line that follows the 3D depth offset of the plot area.
    /// </summary>
    private void Draw3DGridLine(Graphics g, Pen pen, Point start, Point end, int offsetX, int offsetY)
    {
        // Draws a grid line shifted by the 3D depth offset, with a connector from the unshifted
        // end. Shifted ends outside the plot fall back to the unshifted position.
        ChartPanel plotArea = Area.PlotAreaSetting;
        // A vertical axis's grid line is horizontal, so the depth moves both ends sideways and the
        // line up or down.
        if (IsVertical)
        {
            // Each end that would leave the plot keeps its original X.
            int x1 = start.X + offsetX;
            if (x1 < plotArea.LeftEdge || x1 > plotArea.RightEdge)
                x1 = start.X;
            int x2 = end.X + offsetX;
            if (x2 < plotArea.LeftEdge || x2 > plotArea.RightEdge)
                x2 = end.X;
            int y = start.Y + offsetY;
            // The line is drawn only when the shifted Y lies strictly inside the plot.
            if (y > plotArea.TopEdge && y < plotArea.BottomEdge)
            {
                g.DrawLine(pen, x1, y, x2, y);
                // The connector joins the line's end on the side the depth runs toward: the end
                // for negative offsets, otherwise the start.
                if (offsetX < 0)
                {
                    g.DrawLine(pen, end.X, end.Y, x2, y);
                    return;
                }
                g.DrawLine(pen, start.X, start.Y, x1, y);
                return;
            }
        }
        else
        {
            // A horizontal axis's grid line is vertical and is shifted the same way with the
            // coordinates swapped.
            int y1 = start.Y + offsetY;
            if (y1 < plotArea.TopEdge || y1 > plotArea.BottomEdge)
                y1 = start.Y;
            int y2 = end.Y + offsetY;
            if (y2 < plotArea.TopEdge || y2 > plotArea.BottomEdge)
                y2 = end.Y;
            // Drawn only when the shifted X lies strictly inside the plot.
            int x = start.X + offsetX;
            if (x > plotArea.LeftEdge && x < plotArea.RightEdge)
            {
                g.DrawLine(pen, x, y1, x, y2);
                if (offsetY < 0)
                {
                    g.DrawLine(pen, end.X, end.Y, x, y2);
                    return;
                }
                g.DrawLine(pen, start.X, start.Y, x, y1);
            }
        }
    }

    /// <summary>
    /// Formats a fraction as a percentage with no decimals: 0.25 shows as 25 percent, with the
    /// symbol placed as the current culture dictates.
    /// </summary>
    private string FormatPercent(double value)
    {
        string text = "";
        try
        {
            // If the format is refused, the plain number is printed instead.
            text = value.ToString("p0");
        }
        catch (FormatException)
        {
            text = value.ToString();
        }
        return text;
    }

    /// <summary>
    /// Draws grid lines, ticks and annotations of a rectangular axis.
    /// </summary>
    protected void DrawAxis(Graphics g, Rectangle bounds)
    {
        // Working copies of the box; the line rectangle is derived from them below.
        int x = m_location.X;
        int y = m_location.Y;
        int width = m_size.Width;
        int height = m_size.Height;
        int thickness = axisThickness;
        // Starting each paint with no previous label lets the first annotation always draw.
        lastLabelBounds = Rectangle.Empty;

        // A negative size means there is nothing to draw.
        bool isEmpty = width < 0 || height < 0;
        if (isEmpty)
            return;

        // In 3D the depth offsets shift grid lines and, on shifted axes, ticks.
        int offsetX = 0;
        int offsetY = 0;
        bool is3D = Area.PlotAreaRef.ShowsShadow;
        if (is3D)
        {
            offsetX = (int)Area.PlotAreaRef.view3D.OffsetX;
            offsetY = (int)Area.PlotAreaRef.view3D.OffsetY;
        }

        // The line sits on the plot side of the box: north at the bottom edge, west at the right
        // edge, south and east at the start.
        switch (m_compass)
        {
            case RectCompassEnum.North:
                y += height - thickness;
                height = thickness;
                break;
            case RectCompassEnum.South:
                height = thickness;
                break;
            case RectCompassEnum.East:
                width = thickness;
                break;
            case RectCompassEnum.West:
                x += width - thickness;
                width = thickness;
                break;
        }

        // One brush draws the line, ticks and labels; value labels may change its color
        // temporarily.
        SolidBrush brush = new SolidBrush(StyleReference.ForeColor);

        // A crossing axis draws its line at the crossing value's pixel on the paired axis; values
        // exactly at the paired limits keep the laid-out edge.
        if (!autoCrossing && !is3D)
        {
            ChartAxis other = PairedAxis;
            if (crossValue > other.minimum && crossValue < other.maximum)
            {
                double crossing = other.IsLogarithmic ? ToLogScale(crossValue) : crossValue;
                switch (m_compass)
                {
                    case RectCompassEnum.North:
                    case RectCompassEnum.South:
                        y = ChartMath.TruncateDouble(crossing * other.PixelsPerUnit + other.PixelOffset);
                        break;
                    case RectCompassEnum.East:
                    case RectCompassEnum.West:
                        x = ChartMath.TruncateDouble(crossing * other.PixelsPerUnit + other.PixelOffset);
                        break;
                }
            }
        }

        // The scroll bar is laid out from the line's position before any offset for a near scroll
        // bar.
        DrawScrollBar(g, x, y, width, height);
        // axisBounds now records the line, which markers, hit tests and 3D dragging use.
        axisBounds = new Rectangle(x, y, width, height);

        if (axisThickness > 0 && !isEmpty)
        {
            // A near-aligned scroll bar sits between the plot and the line, pushing the line
            // outward by its width.
            if (scrollBar.Visible && scrollBar.Alignment == StringAlignment.Near)
            {
                switch (m_compass)
                {
                    case RectCompassEnum.West:
                        axisBounds.Offset(-scrollBar.Size, 0);
                        break;
                    case RectCompassEnum.East:
                        axisBounds.Offset(scrollBar.Size, 0);
                        break;
                    case RectCompassEnum.South:
                        axisBounds.Offset(0, scrollBar.Size);
                        break;
                    case RectCompassEnum.North:
                        axisBounds.Offset(0, -scrollBar.Size);
                        break;
                }
            }
            // The line is filled only when it has thickness.
            g.FillRectangle(brush, axisBounds);
        }

        // Drawing rectangles (measureOnly false) span the line and are moved along the axis for
        // each tick.
        Rectangle majorTick = GetTickRectangle(true, false, axisBounds);
        Rectangle minorTick = GetTickRectangle(false, false, axisBounds);
        // Horizontal axes leave tick X at −1, which is how horizontal ticks are recognised here.
        bool horizontalTicks = majorTick.X == -1;
        // Major and minor values and gauge flags are computed once for the paint.
        double[] majorValues = GetMajorValues();
        double[] minorValues = GetMinorValues();
        bool[] gaugeFlags = GetMinorTickFlags(majorValues, minorValues);
        double halfWidth = 0d;

        // Recorded for radar, scroll and polygon code that reads the last paint's count.
        if (majorValues != null)
            majorTickCount = majorValues.Length;
        else
            majorTickCount = 0;

        int[] majorPositions = null;
        int index = 0;
        double value = 0d;
        int position = 0;
        ChartPanel plotArea = Area.PlotAreaSetting;
        Point start = Point.Empty;
        Point end = Point.Empty;
        bool visible = true;
        Pen pen = null;

        // Grid lines span the plot from edge to edge across the axis.
        if (majorGridStyle.Visible || minorGridStyle.Visible)
        {
            if (IsVertical)
            {
                start.X = plotArea.LeftEdge;
                end.X = plotArea.RightEdge;
            }
            else
            {
                start.Y = plotArea.TopEdge;
                end.Y = plotArea.BottomEdge;
            }
        }

        double[] gridValues = null;
        int[] gridPositions = null;
        // Grid lines landing on a drawn plot border are dropped; without a border the edges are
        // widened by the border thickness and the limits are included.
        int border = plotArea.StyleReference.Border.Thickness;
        int top = plotArea.TopEdge;
        int bottom = plotArea.BottomEdge - border;
        int left = plotArea.LeftEdge;
        int right = plotArea.RightEdge - border;
        bool hasBorder = true;

        // Without a border, lines exactly at the minimum and maximum are kept.
        if (plotArea.StyleReference.Border.BorderStyle == C1.Win.C1ChartBase.BorderStyleEnum.None)
        {
            top -= border;
            left -= border;
            bottom += border;
            right += border;
            hasBorder = false;
        }

        // Major grid positions are computed first so minor lines can avoid them.
        if (majorGridStyle.Visible)
        {
            // Auto-spaced grids reuse the major ticks and record the spacing; manual spacing
            // builds its own sequence.
            if (majorGridStyle.AutoSpace && majorValues != null)
            {
                majorGridStyle.gridSpacing = majorStep;
                gridValues = majorValues;
            }
            else if (!majorGridStyle.AutoSpace && majorGridStyle.Spacing > 0d)
            {
                gridValues = GetTickValues(majorGridStyle.Spacing, true);
            }

            if (gridValues != null)
            {
                // Half the pen width in axis units; it is infinite or NaN when the axis has no
                // pixel length, in which case no grid is drawn.
                halfWidth = 0.5f * majorGridStyle.Thickness / PixelsPerUnit;
                if (double.IsInfinity(halfWidth) || double.IsNaN(halfWidth))
                {
                    gridValues = null;
                }
                else
                {
                    gridPositions = new int[gridValues.Length];
                    for (index = 0; index < gridValues.Length; index++)
                    {
                        // Logarithmic positions subtract the half width in log space; linear ones
                        // subtract it from the value, and both add ScaleInt of the thickness.
                        if (isLogarithmic)
                        {
                            value = gridValues[index];
                            position = ToPixelOffset(value, halfWidth) + ScaleInt(majorGridStyle.Thickness);
                        }
                        else
                        {
                            value = gridValues[index] - halfWidth;
                            position = ToPixel(value) + ScaleInt(majorGridStyle.Thickness);
                        }
                        gridPositions[index] = position;
                    }
                }
            }
        }

        // Minor grid lines are drawn before major ones so majors end on top.
        double[] minorGridValues = null;
        if (minorGridStyle.Visible && !isEmpty)
        {
            if (minorGridStyle.AutoSpace && minorValues != null)
            {
                minorGridStyle.gridSpacing = minorStep;
                minorGridValues = minorValues;
            }
            else if (!minorGridStyle.AutoSpace && minorGridStyle.Spacing > 0d)
            {
                minorGridValues = GetTickValues(minorGridStyle.Spacing, false);
            }

            // The same half-width check keeps zero-length axes from drawing minors.
            if (minorGridValues != null)
            {
                halfWidth = 0.5f * minorGridStyle.Thickness / PixelsPerUnit;
                if (double.IsInfinity(halfWidth) || double.IsNaN(halfWidth))
                {
                    minorGridValues = null;
                }
                else
                {
                    // A null pen means the style draws no minor line.
                    pen = minorGridStyle.CreatePen();
                    if (pen != null)
                    {
                        for (index = 0; index < minorGridValues.Length; index++)
                        {
                            value = minorGridValues[index];
                            // With a border only values strictly inside the range are drawn, so
                            // lines do not double the border.
                            if (hasBorder)
                                visible = value > minimum && value < maximum;
                            else
                                visible = value >= minimum && value <= maximum;

                            // Minor values that equal a major grid value are skipped.
                            if (visible && (gridValues == null || Array.BinarySearch(gridValues, value) < 0))
                            {
                                // Positions are computed the same way as for the majors, so equal
                                // values land on equal pixels.
                                if (isLogarithmic)
                                {
                                    position = ToPixelOffset(value, halfWidth) + ScaleInt(minorGridStyle.Thickness);
                                }
                                else
                                {
                                    value -= halfWidth;
                                    position = ToPixel(value) + ScaleInt(minorGridStyle.Thickness);
                                }

                                // Lines must fall within the plot, and lines on an edge where
                                // another axis is drawn are dropped.
                                if (IsVertical)
                                {
                                    visible = position >= top && !(position > bottom);
                                    if (visible && (position == top && OwnerArea.HasAxisAt(AxisCompassEnum.North) || position == bottom && OwnerArea.HasAxisAt(AxisCompassEnum.South)))
                                        visible = false;
                                    start.Y = position;
                                    end.Y = position;
                                }
                                else
                                {
                                    visible = position >= left && !(position > right);
                                    if (visible && (position == left && OwnerArea.HasAxisAt(AxisCompassEnum.West) || position == right && OwnerArea.HasAxisAt(AxisCompassEnum.East)))
                                        visible = false;
                                    start.X = position;
                                    end.X = position;
                                }

                                // Minor lines on the same pixel as a major line are skipped; in 3D
                                // they are drawn shifted with a connector.
                                if (visible && (gridPositions == null || Array.BinarySearch(gridPositions, position) < 0))
                                {
                                    if (is3D)
                                        Draw3DGridLine(g, pen, start, end, offsetX, offsetY);
                                    else
                                        g.DrawLine(pen, start, end);
                                }
                            }
                        }
                        pen.Dispose();
                    }
                }
            }
        }

        // Major lines use the positions computed above and the same edge rules.
        if (gridPositions != null && !isEmpty)
        {
            pen = majorGridStyle.CreatePen();
            if (pen != null)
            {
                for (index = 0; index < gridPositions.Length; index++)
                {
                    value = gridValues[index];
                    // The same range rule as the minors, depending on whether the plot has a
                    // border.
                    if (hasBorder)
                        visible = value > minimum && value < maximum;
                    else
                        visible = value >= minimum && value <= maximum;

                    if (visible)
                    {
                        position = gridPositions[index];
                        if (IsVertical)
                        {
                            visible = position >= top && !(position > bottom);
                            if (visible && (position == top && OwnerArea.HasAxisAt(AxisCompassEnum.North) || position == bottom && OwnerArea.HasAxisAt(AxisCompassEnum.South)))
                                visible = false;
                            start.Y = position;
                            end.Y = position;
                        }
                        else
                        {
                            visible = position >= left && !(position > right);
                            if (visible && (position == left && OwnerArea.HasAxisAt(AxisCompassEnum.West) || position == right && OwnerArea.HasAxisAt(AxisCompassEnum.East)))
                                visible = false;
                            start.X = position;
                            end.X = position;
                        }

                        if (visible)
                        {
                            if (is3D)
                                Draw3DGridLine(g, pen, start, end, offsetX, offsetY);
                            else
                                g.DrawLine(pen, start, end);
                        }
                    }
                }
                pen.Dispose();
            }
        }

        // Grid arrays are released before the tick pass.
        gridValues = null;
        minorGridValues = null;
        gridPositions = null;

        // Tick positions use the line thickness as their half width, so a zero-length axis draws
        // no ticks or labels.
        int tickThickness = axisThickness <= 0 ? 1 : axisThickness;
        halfWidth = 0.5f * tickThickness / PixelsPerUnit;
        if (double.IsInfinity(halfWidth) || double.IsNaN(halfWidth))
        {
            majorValues = null;
            minorValues = null;
        }

        // Major positions include the added thickness so they can be compared with minor positions
        // built the same way.
        if (majorValues != null)
        {
            majorPositions = new int[majorValues.Length];
            for (index = 0; index < majorValues.Length; index++)
            {
                if (isLogarithmic)
                {
                    value = majorValues[index];
                    position = ToPixelOffset(value, halfWidth) + ScaleInt(tickThickness);
                }
                else
                {
                    value = majorValues[index] - halfWidth;
                    position = ToPixel(value) + ScaleInt(tickThickness);
                }

                // Shifted axes in 3D move their ticks by the depth offset along the axis.
                if (is3D && originShifted)
                {
                    if (IsVertical)
                        position += offsetY;
                    else
                        position += offsetX;
                }
                majorPositions[index] = position;
            }
        }

        // Minor ticks are drawn within the range, except at major values and at major pixels.
        if (minorValues != null)
        {
            for (index = 0; index < minorValues.Length; index++)
            {
                value = minorValues[index];
                if (value >= minimum && value <= maximum)
                {
                    // The value check compares exact values; the pixel check below also catches
                    // values that round to a major's pixel.
                    if (majorValues == null || Array.BinarySearch(majorValues, value) < 0)
                    {
                        if (isLogarithmic)
                        {
                            position = ToPixelOffset(value, halfWidth);
                        }
                        else
                        {
                            value -= halfWidth;
                            position = ToPixel(value);
                        }

                        if (is3D && originShifted)
                        {
                            if (IsVertical)
                                position += offsetY;
                            else
                                position += offsetX;
                        }

                        // The tick is placed before the thickness is added, matching how major
                        // ticks are placed.
                        if (horizontalTicks)
                            minorTick.X = position;
                        else
                            minorTick.Y = position;

                        // Adding the thickness makes the position comparable with majorPositions.
                        position += ScaleInt(tickThickness);

                        if (majorPositions == null || Array.BinarySearch(majorPositions, position) < 0)
                        {
                            if (!isEmpty)
                            {
                                Rectangle tick = minorTick;
                                // Gauge marks grow by half the sum of the base major and minor
                                // lengths, without the thickness factor: factors 1 and 1 give (3 +
                                // 2) / 2 = 2 pixels.
                                if (gaugeIntervals != 0 && gaugeFlags != null && gaugeFlags[index])
                                {
                                    int extra = (3 * majorTickFactor + 2 * minorTickFactor) / 2;
                                    // Outside and crossing marks grow outward, which on the west
                                    // side means moving left.
                                    if (IsVertical)
                                    {
                                        if (minorTickMarks == TickMarksEnum.Cross || minorTickMarks == TickMarksEnum.Outside)
                                        {
                                            tick.Width += extra;
                                            if (m_compass == RectCompassEnum.West)
                                                tick.X -= extra;
                                        }
                                        // Inside and crossing marks grow toward the plot as well.
                                        if (minorTickMarks == TickMarksEnum.Cross || minorTickMarks == TickMarksEnum.Inside)
                                        {
                                            tick.Width += extra;
                                            if (m_compass != RectCompassEnum.West)
                                                tick.X -= extra;
                                        }
                                    }
                                    else
                                    {
                                        if (minorTickMarks == TickMarksEnum.Cross || minorTickMarks == TickMarksEnum.Outside)
                                        {
                                            tick.Height += extra;
                                            if (m_compass == RectCompassEnum.North)
                                                tick.Y -= extra;
                                        }
                                        if (minorTickMarks == TickMarksEnum.Cross || minorTickMarks == TickMarksEnum.Inside)
                                        {
                                            tick.Height += extra;
                                            if (m_compass != RectCompassEnum.North)
                                                tick.Y -= extra;
                                        }
                                    }
                                }
                                g.FillRectangle(brush, tick);
                            }
                        }
                    }
                }
            }
        }

        // Label values suppress numeric text; their labels are drawn with the value labels below.
        bool usesLabels = UsesLabelValues;
        if (majorPositions != null && !isEmpty)
        {
            bool percentStacked = HasSeriesAtEdge;
            for (index = 0; index < majorPositions.Length; index++)
            {
                // The added thickness is taken off again to place the tick.
                position = majorPositions[index] - ScaleInt(tickThickness);
                if (horizontalTicks)
                    majorTick.X = position;
                else
                    majorTick.Y = position;

                value = majorValues[index];
                // Only values inside the axis range get ticks and labels.
                if (value >= minimum && value <= maximum)
                {
                    // Zero-length ticks, as with TickMarks None, are not filled, but their labels
                    // still draw.
                    if (majorTick.Width != 0 && majorTick.Height != 0)
                        g.FillRectangle(brush, majorTick);

                    // Percent-stacked axes print general-format values as percentages.
                    if (!usesLabels)
                    {
                        if (percentStacked && AnnotationFormat == FormatEnum.NumericGeneral)
                            DrawAnnotationText(g, bounds, brush, FormatPercent(value), majorTick);
                        else
                            DrawAnnotationText(g, bounds, brush, annotationSettings.getAnnoFormatString(value, isLogarithmic ? logBase : -1d), majorTick);
                    }
                }
            }
        }

        // Value labels are drawn for label and mixed methods and for Gantt label axes.
        if (annotationMethod != AnnotationMethodEnum.Values || usesLabels)
            DrawValueLabels(g, brush, bounds, majorTick, horizontalTicks, is3D, offsetX, offsetY);

        // The brush is owned by this paint.
        brush.Dispose();
    }

    /// <summary>
    /// Only triangle and arrow markers have polygons; plain labels and custom markers return null.
    /// </summary>
    private PointF[] GetMarkerPolygon(ValueLabel label, float position)
    {
        switch (label.Appearance)
        {
            case ValueLabelAppearanceEnum.TriangleMarker:
                return GetTriangleMarker(label, position);
            case ValueLabelAppearanceEnum.ArrowMarker:
                return GetArrowMarker(label, position);
            default:
                return null;
        }
    }

    /// <summary>
    /// Places a custom marker's square of MarkerSize just outside the line, centered on the label's
    /// position, for the DrawMarker event.
    /// </summary>
    private void SetCustomMarkerBounds(ValueLabel label, float position)
    {
        Point location = default(Point);
        int size = label.MarkerSize;
        Size markerSize = new Size(label.MarkerSize, label.MarkerSize);

        switch (AxisCompass)
        {
            case AxisCompassEnum.South:
                // Integer division halves the size, so a 7-pixel marker is offset by 3.
                location.X = (int)(position - size / 2);
                location.Y = axisBounds.Bottom;
                break;
            case AxisCompassEnum.North:
                location.X = (int)(position - size / 2);
                location.Y = axisBounds.Top - size;
                break;
            case AxisCompassEnum.West:
                location.X = axisBounds.Left - size;
                location.Y = (int)(position - size / 2);
                break;
            case AxisCompassEnum.East:
                location.X = axisBounds.Right;
                location.Y = (int)(position - size / 2);
                break;
        }
        label.MarkerBounds = new Rectangle(location, markerSize);
    }

    /// <summary>
    /// Builds a closed triangle whose tip touches the line at the label's position and whose base
    /// is MarkerSize away, twice MarkerSize wide. The marker's bounds are recorded for hit tests.
    /// </summary>
    private PointF[] GetTriangleMarker(ValueLabel label, float position)
    {
        PointF[] points = new PointF[4];
        int size = label.MarkerSize;

        switch (AxisCompass)
        {
            // South at x 100 with size 5 and line bottom 200 gives (100, 200), (105, 205) and (95,
            // 205).
            case AxisCompassEnum.South:
                points[0].X = position;
                points[0].Y = axisBounds.Bottom;
                points[1].X = position + size;
                points[1].Y = points[0].Y + size;
                points[2].X = position - size;
                points[2].Y = points[1].Y;
                label.MarkerBounds = new Rectangle((int)points[2].X, (int)points[0].Y, 2 * size, size);
                break;

            case AxisCompassEnum.North:
                points[0].X = position;
                points[0].Y = axisBounds.Top;
                points[1].X = position + size;
                points[1].Y = points[0].Y - size;
                points[2].X = position - size;
                points[2].Y = points[1].Y;
                label.MarkerBounds = new Rectangle((int)points[2].X, (int)points[2].Y, 2 * size, size);
                break;

            case AxisCompassEnum.West:
                points[0].X = axisBounds.Left;
                points[0].Y = position;
                points[1].X = points[0].X - size;
                points[1].Y = position + size;
                points[2].X = points[1].X;
                points[2].Y = position - size;
                label.MarkerBounds = new Rectangle((int)points[2].X, (int)points[2].Y, size, 2 * size);
                break;

            case AxisCompassEnum.East:
                points[0].X = axisBounds.Right;
                points[0].Y = position;
                points[1].X = points[0].X + size;
                points[1].Y = position + size;
                points[2].X = points[1].X;
                points[2].Y = position - size;
                label.MarkerBounds = new Rectangle((int)points[0].X, (int)points[2].Y, size, 2 * size);
                break;
        }
        // The fourth point repeats the tip so the polygon closes.
        points[3] = points[0];
        return points;
    }

    /// <summary>
    /// Builds an arrow pointing at the line: a head half MarkerSize deep and a shaft half as wide,
    /// eight points with the tip repeated to close it.
    /// </summary>
    private PointF[] GetArrowMarker(ValueLabel label, float position)
    {
        PointF[] points = new PointF[8];
        int size = label.MarkerSize;
        // With size 8, half is 4 and quarter is 2.
        float half = size * 0.5f;
        float quarter = half * 0.5f;

        switch (AxisCompass)
        {
            // South with size 8 gives the tip at (p, b), head corners at p ± 4 on b + 4, and shaft
            // edges at p ± 2 down to b + 8.
            case AxisCompassEnum.South:
                points[0].X = position;
                points[0].Y = axisBounds.Bottom;
                points[1].X = position + half;
                points[1].Y = points[0].Y + half;
                points[2].X = points[1].X - quarter;
                points[2].Y = points[1].Y;
                points[3].X = points[2].X;
                points[3].Y = points[2].Y + half;
                points[4].X = points[3].X - half;
                points[4].Y = points[3].Y;
                points[5].X = points[4].X;
                points[5].Y = points[4].Y - half;
                points[6].X = points[5].X - quarter;
                points[6].Y = points[5].Y;
                points[7] = points[0];
                label.MarkerBounds = new Rectangle((int)points[6].X, (int)points[0].Y, size, size);
                break;

            case AxisCompassEnum.North:
                points[0].X = position;
                points[0].Y = axisBounds.Top;
                points[1].X = position + half;
                points[1].Y = points[0].Y - half;
                points[2].X = points[1].X - quarter;
                points[2].Y = points[1].Y;
                points[3].X = points[2].X;
                points[3].Y = points[2].Y - half;
                points[4].X = points[3].X - half;
                points[4].Y = points[3].Y;
                points[5].X = points[4].X;
                points[5].Y = points[4].Y + half;
                points[6].X = points[5].X - quarter;
                points[6].Y = points[5].Y;
                points[7] = points[0];
                label.MarkerBounds = new Rectangle((int)(points[0].X - half), (int)points[0].Y - size, size, size);
                break;

            case AxisCompassEnum.West:
                points[0].X = axisBounds.Left;
                points[0].Y = position;
                points[1].X = points[0].X - half;
                points[1].Y = position + half;
                points[2].X = points[1].X;
                points[2].Y = points[1].Y - quarter;
                points[3].X = points[2].X - half;
                points[3].Y = points[2].Y;
                points[4].X = points[3].X;
                points[4].Y = points[3].Y - half;
                points[5].X = points[4].X + half;
                points[5].Y = points[4].Y;
                points[6].X = points[5].X;
                points[6].Y = points[5].Y - quarter;
                points[7] = points[0];
                label.MarkerBounds = new Rectangle((int)(points[0].X - size), (int)(points[0].Y - half), size, size);
                break;

            case AxisCompassEnum.East:
                points[0].X = axisBounds.Right;
                points[0].Y = position;
                points[1].X = points[0].X + half;
                points[1].Y = position + half;
                points[2].X = points[1].X;
                points[2].Y = points[1].Y - quarter;
                points[3].X = points[2].X + half;
                points[3].Y = points[2].Y;
                points[4].X = points[3].X;
                points[4].Y = points[3].Y - half;
                points[5].X = points[4].X - half;
                points[5].Y = points[4].Y;
                points[6].X = points[5].X;
                points[6].Y = points[5].Y - quarter;
                points[7] = points[0];
                label.MarkerBounds = new Rectangle((int)points[0].X, (int)(points[0].Y - half), size, size);
                break;
        }
        return points;
    }

    /// <summary>
    /// Draws a value label's marker: custom markers raise the label's DrawMarker event with a
    /// PaintEventArgs on its marker rectangle, and triangle and arrow markers are filled.
    /// </summary>
    private void DrawMarker(Graphics g, SolidBrush brush, ValueLabel label, float position)
    {
        PaintEventArgs args;
        // Custom markers get their bounds set first so the event handler paints in the right
        // place.
        if (label.Appearance == ValueLabelAppearanceEnum.CustomMarker)
        {
            SetCustomMarkerBounds(label, position);
            args = new PaintEventArgs(g, label.MarkerRectangle);
            label.RaiseDrawMarker(this, args);
            return;
        }

        // Plain labels have no polygon and draw nothing here.
        PointF[] polygon = GetMarkerPolygon(label, position);
        if (polygon != null)
            g.FillPolygon(brush, polygon);
    }

    /// <summary>
    /// Largest marker among in-range labels with a marker appearance; 0 with the Values method or
    /// no markers.
    /// </summary>
    private int GetMaxMarkerSize()
    {
        int size = 0;
        if (annotationMethod != AnnotationMethodEnum.Values)
        {
            foreach (ValueLabel label in valueLabelCollection)
            {
                if (label.Value >= minimum && label.Value <= maximum &&
                    label.Appearance != ValueLabelAppearanceEnum.Label && label.MarkerSize > size)
                    size = label.MarkerSize;
            }
        }
        return size;
    }

    /// <summary>
    /// Draws each in-range value label: its tick in Mixed mode, its marker, its text and optionally
    /// a grid line, in the label's color.
    /// </summary>
    private void DrawValueLabels(Graphics g, SolidBrush brush, Rectangle bounds, Rectangle tickRect, bool horizontalTicks, bool is3D, int offsetX, int offsetY)
    {
        // Thickness of zero or less counts as 1, as in DrawAxis.
        int tickThickness = axisThickness <= 0 ? 1 : axisThickness;

        foreach (ValueLabel label in valueLabelCollection)
        {
            // Labels outside the axis range are skipped.
            if (label.Value >= minimum && label.Value <= maximum)
            {
                // The tick is placed at the label's pixel, offset by the thickness like the major
                // ticks.
                int position = ToPixel(label.Value) - ScaleInt(tickThickness);
                // Shifted axes in 3D move labels by the depth offset.
                if (is3D && originShifted)
                {
                    if (IsVertical)
                        position += offsetY;
                    else
                        position += offsetX;
                }

                if (horizontalTicks)
                    tickRect.X = position;
                else
                    tickRect.Y = position;

                // In Mixed mode, plain labels get a major tick of their own when the tick has
                // length.
                if (annotationMethod == AnnotationMethodEnum.Mixed && label.Appearance == ValueLabelAppearanceEnum.Label &&
                    tickRect.Width != 0 && tickRect.Height != 0)
                    g.FillRectangle(brush, tickRect);

                // The shared brush takes the label's color and is restored after the label.
                if (!label.Color.IsEmpty)
                    brush.Color = label.Color;

                // Markers and grid lines use the unrounded position so they line up exactly with
                // the value.
                float exactPosition = ToPixelF(label.Value);
                if (is3D && originShifted)
                {
                    if (IsVertical)
                        exactPosition += offsetY;
                    else
                        exactPosition += offsetX;
                }

                if (label.Appearance != ValueLabelAppearanceEnum.Label)
                    DrawMarker(g, brush, label, exactPosition);

                DrawValueLabelText(g, bounds, brush, label, tickRect);

                // Label grid lines use the major grid's thickness and pattern in the label's
                // color.
                if (label.GridLine)
                {
                    Pen pen = new Pen(brush);
                    pen.Width = MajorGridLines.Thickness;
                    if (MajorGridLines.Pattern != LinePatternEnum.None)
                        pen.DashStyle = (DashStyle)MajorGridLines.Pattern;

                    // In 3D the line may need a shift equal to the depth when the axis sits on the
                    // side the depth runs toward, then goes through Draw3DGridLine.
                    if (is3D)
                    {
                        if (horizontalTicks)
                        {
                            int shift = AxisCompass == AxisCompassEnum.South && offsetY > 0 || AxisCompass == AxisCompassEnum.North && offsetY < 0 ? -offsetX : 0;
                            Draw3DGridLine(g, pen, new Point(position + shift, OwnerArea.PlotAreaSetting.TopEdge), new Point(position + shift, OwnerArea.PlotAreaSetting.BottomEdge), offsetX, offsetY);
                        }
                        else
                        {
                            int shift = AxisCompass == AxisCompassEnum.East && offsetX > 0 || AxisCompass == AxisCompassEnum.West && offsetX < 0 ? -offsetY : 0;
                            Draw3DGridLine(g, pen, new Point(OwnerArea.PlotAreaSetting.LeftEdge, position + shift), new Point(OwnerArea.PlotAreaSetting.RightEdge, position + shift), offsetX, offsetY);
                        }
                    }
                    else if (horizontalTicks)
                    {
                        // Without 3D the line spans the plot at the exact position.
                        g.DrawLine(pen, exactPosition, OwnerArea.PlotAreaSetting.TopEdge, exactPosition, OwnerArea.PlotAreaSetting.BottomEdge);
                    }
                    else
                    {
                        g.DrawLine(pen, OwnerArea.PlotAreaSetting.LeftEdge, exactPosition, OwnerArea.PlotAreaSetting.RightEdge, exactPosition);
                    }
                    pen.Dispose();
                }

                // Puts back the style color changed for this label.
                if (!label.Color.IsEmpty)
                    brush.Color = StyleReference.ForeColor;
            }
        }
    }

    /// <summary>
    /// Number of value labels the user can drag; mouse handlers are attached while it is positive.
    /// </summary>
    internal int MoveableLabelCount
    {
        // Mouse handlers on the parent chart are attached when the count rises from zero and
        // detached when it returns to zero; other changes only store the count.
        get { return moveableLabelCount; }
        set
        {
            // Attaching requires a parent chart.
            if (moveableLabelCount == 0 && value > 0)
            {
                ParentChart.MouseMove += new MouseEventHandler(OnMouseMove);
                ParentChart.MouseDown += new MouseEventHandler(OnMouseDown);
                ParentChart.MouseUp += new MouseEventHandler(OnMouseUp);
            }
            else if (moveableLabelCount > 0 && value == 0)
            {
                // Removing a new delegate works because delegates bound to the same method and
                // target compare equal.
                ParentChart.MouseMove -= new MouseEventHandler(OnMouseMove);
                ParentChart.MouseDown -= new MouseEventHandler(OnMouseDown);
                ParentChart.MouseUp -= new MouseEventHandler(OnMouseUp);
            }
            moveableLabelCount = value;
        }
    }

    /// <summary>
    /// Starts dragging the first moveable label whose marker or text is under the mouse.
    /// </summary>
    private void OnMouseDown(object sender, MouseEventArgs e)
    {
        // A drag already in progress ignores further presses.
        if (draggedLabel != null)
            return;

        // The hit area is the axis with its labels plus every moveable marker.
        Rectangle area = GetBoundsWithLabels();
        if (ValueLabels != null)
        {
            foreach (ValueLabel label in ValueLabels)
            {
                if (label.Moveable)
                    area = Rectangle.Union(area, label.MarkerRectangle);
            }
        }

        // Presses outside that area never start a drag.
        if (area.Contains(e.X, e.Y))
        {
            foreach (ValueLabel label in ValueLabels)
            {
                if (label.Moveable)
                {
                    Rectangle markerRect = label.MarkerRectangle;
                    Rectangle textRect = label.Rectangle;
                    bool onMarker = markerRect.Contains(e.X, e.Y);
                    bool onText = textRect.Contains(e.X, e.Y);

                    // Marker hits win over text hits for snapping the cursor.
                    if (onMarker || onText)
                    {
                        Rectangle hit = onMarker ? markerRect : textRect;
                        // The cursor is snapped to the center of the hit rectangle along the axis,
                        // so the drag starts exactly at the label's value.
                        Point cursor = ParentChart.PointToClient(System.Windows.Forms.Cursor.Position);
                        if (IsVertical)
                            cursor.Y = hit.Y + hit.Height / 2;
                        else
                            cursor.X = hit.X + hit.Width / 2;
                        System.Windows.Forms.Cursor.Position = ParentChart.PointToScreen(cursor);

                        // The label's stored value is copied into its moving value, the overlay
                        // drawer is created and chart updates are held until mouse up.
                        draggedLabel = label;
                        draggedLabel.MovingValue = draggedLabel.ValueStore;
                        // IncrementUpdateDepth here is matched by DecrementUpdateAndInvalidate in
                        // OnMouseUp.
                        dragTracker = new DragTracker(ParentChart);
                        ((baseChart)ParentChart).IncrementUpdateDepth();
                        return;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Inverts ToPixelF: (pixel − PixelOffset) / PixelsPerUnit, then exponentiated on logarithmic
    /// axes and clamped to the range. On the vertical example (offset 250, −2 per unit), y 150
    /// gives 50.
    /// </summary>
    private double ValueFromMouse(MouseEventArgs e)
    {
        double value = 0d;
        int offsetX = 0;
        int offsetY = 0;

        // The 3D depth is removed only when the axis origin is shifted.
        if (Area.PlotAreaRef.ShowsShadow && originShifted)
        {
            offsetX = (int)Area.PlotAreaRef.view3D.OffsetX;
            offsetY = (int)Area.PlotAreaRef.view3D.OffsetY;
        }

        if (IsVertical)
            value = (e.Y - offsetY - PixelOffset) / PixelsPerUnit;
        else
            value = (e.X - offsetX - PixelOffset) / PixelsPerUnit;

        // Log axes return the power of the base.
        if (isLogarithmic)
            value = FromLogScale(value);

        // Dragging past an end gives that end's value.
        if (value < minimum)
            value = minimum;
        else if (value > maximum)
            value = maximum;
        return value;
    }

    /// <summary>
    /// Ends a drag: the value is read at the release point, the drag state and overlay are cleared
    /// and updates resumed, and the value is then assigned to the label.
    /// </summary>
    private void OnMouseUp(object sender, MouseEventArgs e)
    {
        if (draggedLabel != null)
        {
            // The value is read before the drag state is cleared.
            double value = ValueFromMouse(e);
            ValueLabel label = draggedLabel;
            draggedLabel = null;
            dragTracker.Dispose();
            dragTracker = null;
            ((baseChart)ParentChart).DecrementUpdateAndInvalidate();
            // The label's value is set last, after the chart has been invalidated.
            label.Value = value;
        }
    }

    /// <summary>
    /// While dragging, draws an overlay line across the plot at the mouse position plus the label's
    /// marker, and reports the changing value.
    /// </summary>
    private void OnMouseMove(object sender, MouseEventArgs e)
    {
        if (draggedLabel != null)
        {
            int offsetX = 0;
            int offsetY = 0;
            // In 3D the line follows the depth offset and is limited to the axis extent instead of
            // the plot.
            bool is3D = Area.PlotAreaRef.ShowsShadow;
            if (is3D)
            {
                offsetX = (int)Area.PlotAreaRef.view3D.OffsetX;
                offsetY = (int)Area.PlotAreaRef.view3D.OffsetY;
            }

            PointF[] polygon = null;
            Point start = Point.Empty;
            Point end = Point.Empty;
            baseChartRect plotArea = Area.PlotAreaSetting;
            int left = plotArea.LeftEdge;
            int right = plotArea.RightEdge;
            int top = plotArea.TopEdge;
            int bottom = plotArea.BottomEdge;
            int position;

            // The mouse is clamped to the plot, or to the axis line in 3D, along the axis.
            if (IsVertical)
            {
                if (is3D)
                {
                    top = axisBounds.Top;
                    bottom = axisBounds.Bottom;
                }
                int y = e.Y;
                if (y < top)
                    y = top;
                if (y > bottom)
                    y = bottom;
                start.Y = end.Y = y;
                start.X = left;
                end.X = right;
            }
            else
            {
                if (is3D)
                {
                    left = axisBounds.Left;
                    right = axisBounds.Right;
                }
                int x = e.X;
                if (x < left)
                    x = left;
                if (x > right)
                    x = right;
                start.X = end.X = x;
                start.Y = top;
                end.Y = bottom;
            }

            // Moves that stay on the same pixel are ignored.
            position = IsVertical ? start.Y : start.X;
            if (position == lastDragPosition)
                return;

            // Any overlay left from the previous move is committed before the new one is added.
            if (dragTracker.HasDirtyRegion)
                dragTracker.CommitOverlay();

            lastDragPosition = position;
            if (is3D)
                Draw3DDragLine(start, end, offsetX, offsetY);
            else
                dragTracker.AddPolyline(new Point[] { start, end });

            // The marker polygon follows the clamped position; labels without a polygon only get
            // the line.
            polygon = GetMarkerPolygon(draggedLabel, lastDragPosition);
            if (polygon != null)
            {
                dragTracker.AddFloatPolyline(polygon);
                dragTracker.CommitOverlay();
                // ValueChanging is raised only when handlers exist and the label has a polygon
                // marker.
                if (draggedLabel.HasValueChangingHandlers)
                    draggedLabel.RaiseValueChanging(ValueFromMouse(e));
            }
            else
            {
                dragTracker.CommitOverlay();
            }
        }
    }

    /// <summary>
    /// Adds the 3D form of the drag line to the overlay, mirroring Draw3DGridLine. On a shifted
    /// axis the mouse position already lies on the shifted line, so the offset is not added again
    /// and the connector starts from the unshifted end.
    /// </summary>
    private void Draw3DDragLine(Point start, Point end, int offsetX, int offsetY)
    {
        ChartPanel plotArea = Area.PlotAreaSetting;

        // The horizontal drag line of a vertical axis is shifted sideways, with ends outside the
        // plot kept in place.
        if (IsVertical)
        {
            int x1 = start.X + offsetX;
            if (x1 < plotArea.LeftEdge || x1 > plotArea.RightEdge)
                x1 = start.X;
            int x2 = end.X + offsetX;
            if (x2 < plotArea.LeftEdge || x2 > plotArea.RightEdge)
                x2 = end.X;
            // Only an unshifted origin adds the vertical depth.
            int y = start.Y;
            if (!originShifted)
                y += offsetY;

            // Drawn only when strictly inside the plot.
            if (y > plotArea.TopEdge && y < plotArea.BottomEdge)
            {
                Point p1 = new Point(x1, y);
                Point p2 = new Point(x2, y);
                dragTracker.AddPolyline(new Point[] { p1, p2 });
                // The connector joins the end on the side the depth runs toward, moved back by the
                // depth when the origin is shifted.
                if (offsetX < 0)
                {
                    p2 = new Point(x2, y);
                    if (originShifted)
                        end.Y -= offsetY;
                    dragTracker.AddPolyline(new Point[] { end, p2 });
                    return;
                }
                p2 = new Point(x1, y);
                if (originShifted)
                    start.Y -= offsetY;
                dragTracker.AddPolyline(new Point[] { start, p2 });
                return;
            }
        }
        else
        {
            // Vertical drag lines of horizontal axes follow the same rules with coordinates
            // swapped.
            int y1 = start.Y + offsetY;
            if (y1 < plotArea.TopEdge || y1 > plotArea.BottomEdge)
                y1 = start.Y;
            int y2 = end.Y + offsetY;
            if (y2 < plotArea.TopEdge || y2 > plotArea.BottomEdge)
                y2 = end.Y;
            // The horizontal depth is added only when the origin is not shifted.
            int x = start.X;
            if (!originShifted)
                x += offsetX;

            if (x > plotArea.LeftEdge && x < plotArea.RightEdge)
            {
                Point p1 = new Point(x, y1);
                Point p2 = new Point(x, y2);
                dragTracker.AddPolyline(new Point[] { p1, p2 });
                if (offsetY < 0)
                {
                    p2 = new Point(x, y2);
                    if (originShifted)
                        end.X -= offsetX;
                    dragTracker.AddPolyline(new Point[] { end, p2 });
                    return;
                }
                p2 = new Point(x, y1);
                if (originShifted)
                    start.X -= offsetX;
                dragTracker.AddPolyline(new Point[] { start, p2 });
            }
        }
    }

    [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
    public AxisScrollBar ScrollBar
    {
        // The setter only stores the scroll bar; DrawScrollBar binds it to the chart and this axis
        // at each paint.
        get { return scrollBar; }
        set { scrollBar = value; }
    }

    /// <summary>
    /// Lays out and paints the scroll bar inside the axis box according to its alignment, keeping
    /// an anchored one outside the plot.
    /// </summary>
    private void DrawScrollBar(Graphics g, int x, int y, int width, int height)
    {
        // Hidden scroll bars are neither laid out nor painted.
        if (scrollBar.Visible)
        {
            scrollBar.Parent = ParentChart;
            scrollBar.Axis = this;

            // Anchoring only applies while the crossing value lies strictly inside the paired
            // axis's range.
            bool anchoredInside = scrollBar.Anchored;
            Rectangle rect;
            ChartAxis other;
            if (anchoredInside)
            {
                other = PairedAxis;
                anchoredInside = crossValue > other.minimum && crossValue < other.maximum;
            }

            rect = Rectangle.Empty;
            // Vertical scroll bars span the line's height with their own width.
            if (IsVertical)
            {
                rect.Y = y;
                rect.Height = height;
                rect.Width = scrollBar.Size;

                // On the east side, near puts the bar at the plot side of the box, far at the
                // outer edge and center just inside the title area.
                if (m_compass == RectCompassEnum.East)
                {
                    switch (scrollBar.Alignment)
                    {
                        case StringAlignment.Near:
                            rect.X = m_location.X;
                            break;
                        case StringAlignment.Center:
                            // layoutSize holds the title's measured size, so the centered bar sits
                            // between the labels and the title.
                            rect.X = m_location.X + m_size.Width - layoutSize.Width - scrollBar.Size;
                            break;
                        case StringAlignment.Far:
                            rect.X = m_location.X + m_size.Width - scrollBar.Size;
                            break;
                    }
                    // An anchored bar is not allowed inside the plot's right edge.
                    if (anchoredInside)
                    {
                        int edge = Area.PlotAreaRef.RightEdge;
                        if (edge > rect.X)
                            rect.X = edge;
                    }
                }
                else if (m_compass == RectCompassEnum.West)
                {
                    // The west side mirrors the east: near at the box's plot-side edge, far at the
                    // outer edge.
                    switch (scrollBar.Alignment)
                    {
                        case StringAlignment.Near:
                            rect.X = m_location.X + m_size.Width - scrollBar.Size;
                            break;
                        case StringAlignment.Center:
                            rect.X = m_location.X + layoutSize.Width;
                            break;
                        case StringAlignment.Far:
                            rect.X = m_location.X;
                            break;
                    }
                    // Anchored west bars stay left of the plot.
                    if (anchoredInside)
                    {
                        int edge = Area.PlotAreaRef.LeftEdge - rect.Width;
                        if (edge < rect.X)
                            rect.X = edge;
                    }
                }
            }
            else
            {
                // Horizontal scroll bars span the line's width with their own height.
                rect.X = x;
                rect.Width = width;
                rect.Height = scrollBar.Size;

                // The north side puts near at the bottom of the box and far at its top.
                if (m_compass == RectCompassEnum.North)
                {
                    switch (scrollBar.Alignment)
                    {
                        case StringAlignment.Near:
                            rect.Y = m_location.Y + m_size.Height - scrollBar.Size;
                            break;
                        case StringAlignment.Center:
                            rect.Y = m_location.Y + layoutSize.Height;
                            break;
                        case StringAlignment.Far:
                            rect.Y = m_location.Y;
                            break;
                    }
                    if (anchoredInside)
                    {
                        int edge = Area.PlotAreaRef.TopEdge - rect.Height;
                        if (edge < rect.Y)
                            rect.Y = edge;
                    }
                }
                else if (m_compass == RectCompassEnum.South)
                {
                    // The south side puts near at the top of the box, next to the plot, and far at
                    // its bottom.
                    switch (scrollBar.Alignment)
                    {
                        case StringAlignment.Near:
                            rect.Y = m_location.Y;
                            break;
                        case StringAlignment.Center:
                            rect.Y = m_location.Y + m_size.Height - scrollBar.Size - layoutSize.Height;
                            break;
                        case StringAlignment.Far:
                            rect.Y = m_location.Y + m_size.Height - scrollBar.Size;
                            break;
                    }
                    // Anchored south bars stay below the plot.
                    if (anchoredInside)
                    {
                        int edge = Area.PlotAreaRef.BottomEdge;
                        if (edge > rect.Y)
                            rect.Y = edge;
                    }
                }
            }

            // Orientation is set before layout so the parts are arranged for a vertical or
            // horizontal bar.
            scrollBar.vertical = IsVertical;
            scrollBar.LayoutParts(rect);
            scrollBar.Paint(g);
        }
    }

    /// <summary>
    /// Active means the scroll bar exists, responds to at least one scroll key and has scrolling
    /// enabled.
    /// </summary>
    internal bool IsScrollBarActive
    {
        get { return scrollBar != null && scrollBar.ScrollKeys != ScrollKeyFlags.None && scrollBar.IsScrollEnabled; }
    }
}
