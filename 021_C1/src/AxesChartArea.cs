/*
 * Lays out and draws a chart area made of one plot panel and three axes (X, Y, Y2), each with its
 * own style built from a named entry of the area's style. Draw first shrinks the inner rectangle
 * for title text and margins. When some chart group has Cartesian data, it runs two loops of at
 * most five passes each: they position Y, then Y2, then X, and shrink the plot rectangle until no
 * axis changes size, keeping axes within 95% of the available space. It then places the plot,
 * applies 3D offsets and draws the axes before or after the plot. ChartAreaSettings snapshots and
 * restores the area's layout, inversion, 3D view and margins as XML-serializable properties.
 */
using C1.Win.C1Chart;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Xml.Serialization;

/// <summary>
/// Owns the plot panel, the three primary axes and an axes collection, all created in the
/// constructor. Layout state such as freeRect is kept in fields, so Draw both measures and
/// positions the children.
/// </summary>
[TypeConverter(typeof(C1.Win.C1ChartBase.c1ChartTypeConverter))]
internal class AxesChartArea : C1.Win.C1ChartBase.baseChartArea
{
    /// <summary>
    /// Style of the plot panel, bound to the "PlotArea" entry; SetChartStyle rebinds it together
    /// with the three axis styles.
    /// </summary>
    private C1.Win.C1ChartBase.baseChartStyle _plotStyle;

    private ChartPanel _plotArea;

    private C1.Win.C1ChartBase.baseChartStyle _axisXStyle;

    private ChartAxis _axisX;

    private C1.Win.C1ChartBase.baseChartStyle _axisYStyle;

    private ChartAxis _axisY;

    private C1.Win.C1ChartBase.baseChartStyle _axisY2Style;

    private ChartAxis _axisY2;

    private AxesCollection _axes;

    /// <summary>
    /// Backing flag for InvertedAxes; it also decides whether the padding helpers grow rectangles
    /// horizontally or vertically.
    /// </summary>
    private bool _inverted;

    internal DataBounds layoutHelper;

    /// <summary>
    /// Draw clears this at the start of every pass of the first layout loop; if it is still empty
    /// after the axes are positioned, that loop stops.
    /// </summary>
    internal Rectangle freeRect = Rectangle.Empty;

    internal AxesChartArea(C1.Win.C1ChartBase.baseChartStyle parentStyle, C1.Win.C1Chart.C1Chart chart)
        : base(parentStyle, chart)
    {
        // Every child style wraps its own named entry from this area, and the plot panel is built
        // after its style so it can use it.
        _plotStyle = new C1.Win.C1ChartBase.baseChartStyle(this.GetEntry("PlotArea"));
        _plotArea = new ChartPanel(_plotStyle, this, chart);

        // Each axis style gets a transparent background, and each axis is created only after its
        // style exists.
        _axisXStyle = new C1.Win.C1ChartBase.baseChartStyle(this.GetEntry("AxisX"));
        _axisXStyle.BackColor = Color.Transparent;

        _axisYStyle = new C1.Win.C1ChartBase.baseChartStyle(this.GetEntry("AxisY"));
        _axisYStyle.BackColor = Color.Transparent;

        _axisY2Style = new C1.Win.C1ChartBase.baseChartStyle(this.GetEntry("AxisY2"));
        _axisY2Style.BackColor = Color.Transparent;

        _axisX = new ChartAxis(_axisXStyle, this, AxisIdEnum.X);
        _axisY = new ChartAxis(_axisYStyle, this, AxisIdEnum.Y);
        _axisY2 = new ChartAxis(_axisY2Style, this, AxisIdEnum.Y2);

        // The collection receives this area as its owner; it is read-only through the Axes
        // property.
        _axes = new AxesCollection(this);
    }

    /// <summary>
    /// Sets the chart style for this node and all children
    /// </summary>
    /// <param name="a">new chart style</param>
    internal override void SetChartStyle(C1.Win.C1ChartBase.baseChartStyle a)
    {
        // The base call runs first; then the plot and all three axis styles are pointed at the new
        // style's node, so they follow it from now on.
        base.SetChartStyle(a);

        _plotStyle.SetStyleNode(a.GetStyleNode());
        _axisXStyle.SetStyleNode(a.GetStyleNode());
        _axisYStyle.SetStyleNode(a.GetStyleNode());
        _axisY2Style.SetStyleNode(a.GetStyleNode());
    }

    /// <summary>
    /// Applies the style settings to each node and all its child nodes
    /// </summary>
    /// <param name="a"></param>
    internal override void ApplyStyleSettings(C1.Win.C1ChartBase.baseChartStyle a)
    {
        // Settings go to the base area first and then to the plot panel and to X, Y and Y2, in
        // that order.
        base.ApplyStyleSettings(a);

        _plotArea.ApplyStyleSettings(a);
        _axisX.ApplyStyleSettings(a);
        _axisY.ApplyStyleSettings(a);
        _axisY2.ApplyStyleSettings(a);
    }

    internal C1.Win.C1Chart.C1Chart OwnerChart
    {
        // Plain cast of m_owner; it throws InvalidCastException if the owner is of another type.
        get { return (C1.Win.C1Chart.C1Chart)m_owner; }
    }

    internal ChartPanel PlotAreaRef
    {
        get { return _plotArea; }
    }


    internal virtual AxisRangePair GetAxisRanges()
    {
        // Only X and Y scales and pixel offsets are returned; Y2 is not part of the pair.
        return new AxisRangePair(_axisX.PixelsPerUnit,
            _axisY.PixelsPerUnit, _axisX.PixelOffset,
            _axisY.PixelOffset);
    }

    #region Public Properties
    /// <summary>
    /// Gets the PlotArea object
    /// </summary>
    [LocalizedDescription("Gets the PlotArea object")]
    [RefreshProperties(RefreshProperties.Repaint)]
    public virtual ChartPanel PlotAreaSetting
    {
        get { return _plotArea; }
        set
        {
            // The setter replaces the panel and calls NotifyChanges.
            _plotArea = value;
            NotifyChanges();
        }
    }

    /// <summary>
    /// Gets the primary X axis object
    /// </summary>
    [LocalizedDescription("Gets the primary X axis object")]
    [RefreshProperties(RefreshProperties.Repaint)]
    public virtual ChartAxis PrimaryXAxis
    {
        get { return _axisX; }
        set
        {
            _axisX = value;
            NotifyChanges();
        }
    }

    /// <summary>
    /// Gets the primary Y axis object
    /// </summary>
    [LocalizedDescription("Gets the primary Y axis object")]
    [RefreshProperties(RefreshProperties.Repaint)]
    public virtual ChartAxis PrimaryYAxis
    {
        get { return _axisY; }
        set
        {
            _axisY = value;
            NotifyChanges();
        }
    }

    /// <summary>
    /// Gets the primary Y2 axis object
    /// </summary>
    [LocalizedDescription("Gets the primary Y2 axis object")]
    [RefreshProperties(RefreshProperties.Repaint)]
    public virtual ChartAxis PrimaryY2Axis
    {
        get { return _axisY2; }
        set
        {
            _axisY2 = value;
            NotifyChanges();
        }

    }

    /// <summary>
    /// Gets the axes collection
    /// </summary>
    [LocalizedDescription("Gets the axes collection")]
    [RefreshProperties(RefreshProperties.Repaint)]
    public virtual AxesCollection Axes
    {
        get { return _axes; }
    }

    /// <summary>
    /// Gets and sets the whether the X and Y axes are inverted (swapped)
    /// </summary>
    [LocalizedDescription("Gets and sets the whether the X and Y axes are inverted (swapped)")]
    [RefreshProperties(RefreshProperties.Repaint)]
    [DefaultValue(false)]
    public bool InvertedAxes
    {
        get { return _inverted; }
        set
        {
            // Nothing happens if the value is unchanged. While the three axes flip their compass
            // sides, m_ignoreChanges is held true, and a single NotifyChanges follows once it is
            // cleared.
            if (_inverted != value)
            {
                m_ignoreChanges = true;
                _inverted = value;
                _axisX.FlipCompass(_inverted);
                _axisY.FlipCompass(_inverted);
                _axisY2.FlipCompass(_inverted);
                m_ignoreChanges = false;
                NotifyChanges();
            }
        }
    }
    #endregion Public Properties

    #region Private SmartChart stuff

    /// <summary>
    /// True only for an axis at that side that is active and has positive thickness; X is checked
    /// first, then Y, then Y2.
    /// </summary>
    internal bool HasAxisAt(CompassEnum compDir)
    {
        if (_axisX.AxisCompass == compDir && _axisX.IsActive && _axisX.Thickness > 0)
            return true;
        if (_axisY.AxisCompass == compDir && _axisY.IsActive && _axisY.Thickness > 0)
            return true;
        if (_axisY2.AxisCompass == compDir && _axisY2.IsActive && _axisY2.Thickness > 0)
            return true;
        return false;
    }

    /// <summary>
    /// Unlike HasAxisAt, this and the three properties after it count any axis on that side, even
    /// if it is inactive or has zero thickness.
    /// </summary>
    internal bool HasEastAxis
    {
        get
        {
            return (_axisX.AxisCompass == CompassEnum.East) ||
                (_axisY.AxisCompass == CompassEnum.East) ||
                (_axisY2.AxisCompass == CompassEnum.East);
        }
    }
    internal bool HasWestAxis
    {
        get
        {
            return (_axisX.AxisCompass == CompassEnum.West) ||
                (_axisY.AxisCompass == CompassEnum.West) ||
                (_axisY2.AxisCompass == CompassEnum.West);
        }
    }
    internal bool HasNorthAxis
    {
        get
        {
            return (_axisX.AxisCompass == CompassEnum.North) ||
                (_axisY.AxisCompass == CompassEnum.North) ||
                (_axisY2.AxisCompass == CompassEnum.North);
        }
    }
    internal bool HasSouthAxis
    {
        get
        {
            return (_axisX.AxisCompass == CompassEnum.South) ||
                (_axisY.AxisCompass == CompassEnum.South) ||
                (_axisY2.AxisCompass == CompassEnum.South);
        }
    }
    /// <summary>
    /// True as soon as a group with data is found. After the first group, groups of Polar or Radar
    /// type are skipped, but the first group counts whatever its type. Example: groups [Polar with
    /// data] gives true; [Line without data, Radar with data] gives false.
    /// </summary>
    internal bool HasCartesianGroups
    {
        get
        {
            bool res = false;
            for (int i = 0; i < OwnerChart.ChartGroups.Count; i++)
            {
                ChartGroup g = OwnerChart.ChartGroups[i];
                if (g.HasData)
                {
                    if (i > 0 && (g.ChartType == Chart2DTypeEnum.Polar || g.ChartType == Chart2DTypeEnum.Radar))
                    {
                        //polars/radars can't be overlaid... so ignore them
                        continue;
                    }
                    res = true;
                    break;
                }
            }
            return res;
        }
    }

    /// <summary>
    /// Moves X one pixel left and adds two pixels to the width, which pads one pixel on each side.
    /// When inverted, X still moves left but the height grows by two instead. Example:
    /// (10,20,100,50) gives (9,20,102,50), or (9,20,100,52) when inverted.
    /// </summary>
    private Rectangle InflateToIntegerBounds(int ax, int ay, int aw, int ah)
    {
        Rectangle itg = new Rectangle(ax - 1, ay, aw, ah);
        if (_inverted)
        {
            itg.Height = itg.Height + 2;
        }
        else
        {
            itg.Width = itg.Width + 2;
        }
        return itg;
    }

    /// <summary>
    /// Exposes the same one-pixel padding as InflateToIntegerBounds to other classes.
    /// </summary>
    internal Rectangle GetPaddedRect(Rectangle r)
    {
        return InflateToIntegerBounds(r.X, r.Y, r.Width, r.Height);
    }

    private Rectangle InflateToWidestBounds(Rectangle r)
    {
        if (!r.Size.IsEmpty)
        {
            if (_inverted)
            {
                r.Inflate(0, 1);
            }
            else
            {
                r.Inflate(1, 0);
            }
        }
        return r;
    }

    /// <summary>
    /// Grows a non-empty rectangle by one pixel above and below, or left and right when inverted;
    /// an empty size is returned unchanged. Example: (0,0,10,10) gives (0,-1,10,12).
    /// </summary>
    private Rectangle InflateToHeightestBounds(Rectangle r)
    {
        if (!r.Size.IsEmpty)
        {
            if (_inverted)
            {
                r.Inflate(1, 0);
            }
            else
            {
                r.Inflate(0, 1);
            }
        }
        return r;
    }

    /// <summary>
    /// Sets only the thickness of an axis: the width of a vertical axis or the height of a
    /// horizontal one. The other dimension keeps its current size, and its default is -1. Values
    /// below -1 are clamped to -1, and Draw passes -1 to reset each axis before measuring. Example:
    /// vertical axis with m_size (30,200) and xdim 25 gives m_size (25,200) and m_sizeDefault
    /// (25,-1).
    /// </summary>
    private void SetAxisSize(ChartAxis axis, int xdim)
    {
        int xdefw = -1;
        int xdefh = -1;
        int sizeW = 0;
        int sizeH = 0;

        if (xdim < -1)
            xdim = -1;

        if (axis.IsVertical)
        {
            //vertical axis: the width is the changeable value
            xdefw = xdim;
            sizeW = xdim;
            sizeH = axis.m_size.Height;
        }
        else
        {
            //horizontal axis: the height is the changeable value
            xdefh = xdim;

            sizeH = xdim;
            sizeW = axis.m_size.Width;
        }
        axis.m_sizeDefault = new Size(xdefw, xdefh);
        axis.m_size = new Size(sizeW, sizeH);
    }

    /// <summary>
    /// max axis 95% thickness
    /// </summary>
    /// <param name="vertical">true if vertical axis</param>
    /// <param name="r">available space rectangle</param>
    /// <returns>thickness for max sizing</returns>
    private int GetMaxAxisThick(bool vertical, Rectangle r)
    {
        //95 %
        return vertical ? (int)r.Width * 95 / 100 : (int)r.Height * 95 / 100;
    }

    /// <summary>
    /// Acts only when both Y axes are active. Each is auto-positioned in availableRect to measure
    /// its extent. If the two extents together exceed the 95% limit, both are scaled by the same
    /// factor. Returns true only when it shrank them.
    /// </summary>
    private bool ResizeYAxes(Graphics g, Rectangle availableRect)
    {
        bool res = false;
        if (_axisY.IsActive && _axisY2.IsActive)
        {
            //we have two axes, let them consume free space
            _axisY.AutoPosition(g, availableRect);
            int widthOfY = _axisY.LayoutExtent;
            _axisY2.AutoPosition(g, availableRect);
            int widthOfY2 = _axisY2.LayoutExtent;

            int maxW = GetMaxAxisThick(_axisY.IsVertical, availableRect);
            // The variable first holds the combined extent and is then reused for the scale
            // factor.
            float ratio = (widthOfY + widthOfY2);
            if (ratio > maxW)
            {
                // Division by a float, so the factor is fractional. Example: limit 190, extents
                // 150 and 100 give 190/250 = 0.76, so the sizes become 114 and 76.
                ratio = maxW/ratio;
                widthOfY = (int)(ratio * widthOfY);
                widthOfY2 = (int)(ratio * widthOfY2);
                SetAxisSize(_axisY, widthOfY);
                SetAxisSize(_axisY2, widthOfY2);
                res = true;
            }
        }
        return res;
    }

    /// <summary>
    /// make X axes use free space
    /// </summary>
    /// <param name="g">bitmap</param>
    /// <param name="curWidth">current width</param>
    /// <param name="r">available space rectangle</param>
    /// <param name="r2">rectangle with full elapsed thickness</param>
    private void MakeXUseFreeSpace(Graphics g, ref int curWidth, Rectangle r, ref Rectangle r2)
    {
        // Returns the X axis thickness through curWidth: its width when vertical, its height
        // otherwise. Draw keeps this in svHeightX to tell later whether X changed.
        if (_axisX.IsVertical)
        {
            curWidth = ((C1.Win.C1ChartBase.baseChartRect)_axisX).Width;
        }
        else
        {
            curWidth = ((C1.Win.C1ChartBase.baseChartRect)_axisX).Height;
        }
        int maxW = GetMaxAxisThick(_axisX.IsVertical, r);
        // Only an axis thicker than 95% of r is clamped. It is then positioned again inside r
        // padded by one pixel, and r2 returns that rectangle; otherwise r2 is left as passed.
        if (curWidth > maxW)
        {
            curWidth = maxW;//set max thickness

            //there was more than enough space... let it use more, but only up to the 95%
            SetAxisSize(_axisX, curWidth);

            r2 = InflateToIntegerBounds(r.X, r.Y, r.Width, r.Height);
            _axisX.AutoPosition(g, r2);
        }
    }

    /// <summary>
    /// Returns true only when the axis extent exceeded 95% of the available thickness and the axis
    /// was forced down to that limit.
    /// </summary>
    private bool CheckAxisMaxWidth(ChartAxis axis, Rectangle availableRect)
    {
        bool res = false;
        //check whether the axes occypy less that 95% of space
        int curWidth = axis.LayoutExtent;
        int maxW = GetMaxAxisThick(axis.IsVertical, availableRect);
        
        if (curWidth > maxW)
        {
            //the axis can't occypy more than 95% of space
            //so force it to smaller size
            SetAxisSize(axis, maxW);
            res = true;
        }

        return res;
    }

    #endregion Private SmartChart stuff

    /// <summary>
    /// Draw the object
    /// </summary>
    public override void Draw(Graphics g, Rectangle r)
    {
        // A hidden area is neither laid out nor drawn, so its children keep their previous
        // positions.
        if (!this.Visible)
            return;

        base.Draw(g, r);
        // Starts from the area's own location and size, reduced to the innermost rectangle of its
        // style.
        Rectangle _rIntrn = new Rectangle(m_location, m_size);
        _rIntrn = m_ChartStyle.GetInnermostRect(_rIntrn);

        // Space is reserved for the title only when it is not centred both horizontally and
        // vertically; centred text takes no room from the plot.
        if (this.m_text.Length > 0)
        {
            if (this.m_ChartStyle.HorizontalAlignment != C1.Util.Styles.AlignHorzEnum.Center ||
               m_ChartStyle.TextVerticalAlignment != C1.Util.Styles.AlignVertEnum.Center)
            {
                C1.Win.C1ChartBase.CompassEnum old = this.m_compass;
                // For the measurement, the compass comes from the text alignment, and border
                // sizing and margin are switched off. All three are restored right after, so later
                // layout works with the normal values.
                this.m_compass = this.GetTextCompass();

                //norm rect
                bool norm = this.m_sizeWithBorders;
                this.m_sizeWithBorders = false;

                //set margin to zero
                int oldMargin = this.m_rectMargin;
                this.m_rectMargin = 0;

                Rectangle text = this.GetContentPosition(g, _rIntrn);
                // The inner rectangle shrinks away from the side where the text sits.
                this.AdjustContainingRect(ref _rIntrn, text.Location, text.Size);

                this.m_rectMargin = oldMargin;
                this.m_sizeWithBorders = norm;
                this.m_compass = old;
            }
        }
        // Margins are taken off after the text, so they apply to the space that remains.
        ApplyMargins(ref _rIntrn);
        // With no Cartesian data the axes are emptied and only the plot is drawn, in the else
        // branch.
        if (HasCartesianGroups)
        {
            //we should do resize iterztions
            int fcount = 5;//try not more then 5 times
            // rFirst keeps the client rectangle of the first pass; freeRect is compared against it
            // to decide how much to shrink.
            Rectangle rFirst = _rIntrn;
            Rectangle rTemp = _rIntrn;
            Rectangle rAvail = _rIntrn;
            Rectangle fullRect = Rectangle.Empty;
            //save modified axes heights
            int svHeightY = int.MinValue;
            int svHeightY2 = int.MinValue;
            int svHeightX = int.MinValue;
            // True when the plot has custom bounds, Y is active, Y and Y2 sit on the same side and
            // group 1 has series. In that case Y2 is placed in the strip between the Y axis and
            // the area edge, not in the remaining space.
            bool bYreqFreeSpace = this.PlotAreaRef.HasCustomBounds && _axisY.IsActive && _axisY.AxisCompass == _axisY2.AxisCompass && this.OwnerChart.ChartGroups.Group1.ChartData.SeriesList.Count > 0;

            // 3D offsets and plot bounds that were not set explicitly are reset, so measuring
            // starts from a neutral state.
            this.PlotAreaRef.view3D.ResetOffsets();
            this.PlotAreaRef.ResetUnsetBounds();

            //init before shrink
            SetAxisSize(_axisX, -1);
            SetAxisSize(_axisY, -1);
            SetAxisSize(_axisY2, -1);

            do
            {
                // Every pass restarts from the current _rIntrn, which earlier passes may have
                // shrunk.
                freeRect = Rectangle.Empty;
                rTemp = _rIntrn; //start with client rectangle
                rAvail = _rIntrn;
                svHeightY = int.MinValue;
                svHeightY2 = int.MinValue;
                svHeightX = int.MinValue;

                //do these first
                //it's necessary for placement of Y axis which may collide with X axis
                if (ResizeYAxes(g, _rIntrn))
                {
                    svHeightY = _axisY.LayoutExtent;
                    svHeightY2 = _axisY2.LayoutExtent;
                }
                // Y is positioned in the full client rectangle, and its space is then cut from
                // rAvail.
                _axisY.AutoPosition(g, _rIntrn);

                if (_axisY.IsActive)
                {
                    _axisY.AdjustContainingRect(ref rAvail);
                                
                    if (!_axisY2.IsActive)
                    {
                        //it's possible that the Y axis takes some space
                        //that must be freed
                        if (CheckAxisMaxWidth(_axisY, _rIntrn))
                        {
                            //shrunk... try again
                            fcount--;
                            rAvail = _rIntrn;
                            continue;
                        }
                    }

                    svHeightY = _axisY.LayoutExtent;//get height info
                }

                // The strip starts from the Y axis bounds and runs from the Y edge to the area
                // edge on Y2's side. Example for North: Y top 100 and TopEdge 10 give a strip with
                // Y 10 and height 90. In this case rAvail is not reduced by Y2.
                if (bYreqFreeSpace)
                {
                    //step1: expand the axis Y to spread along
                    Rectangle chartrect = ((C1.Win.C1ChartBase.baseChartRect)_axisY).Bounds;
                    switch (_axisY2.AxisCompass)
                    {
                        case CompassEnum.North:
                            //to north border of the bitmap
                            chartrect.Height = chartrect.Top - TopEdge;
                            chartrect.Y = TopEdge;
                            break;

                        case CompassEnum.South:
                            //to south border of the bitmap
                            chartrect.Y = chartrect.Bottom;
                            chartrect.Height = BottomEdge - chartrect.Y;
                            break;

                        case CompassEnum.West:
                            //to west border of the bitmap
                            chartrect.Width = chartrect.X - Location.X;
                            chartrect.X = Location.X;
                            break;

                        case CompassEnum.East:
                            //to east border of the bitmap
                            chartrect.X = chartrect.Right;
                            // X has just been moved to the old right edge, so Left equals it and
                            // the width is RightEdge minus the old right edge.
                            chartrect.Width = RightEdge - chartrect.Left;
                            break;
                    }
                    //step2: Obtain information from the Y2-Axis after first expansion
                    _axisY2.AutoPosition(g, chartrect);
                }
                else
                {
                    // Y2 takes its space from what Y left, and rAvail is reduced again.
                    _axisY2.AutoPosition(g, rAvail);
                    if (_axisY2.IsActive)
                    {
                        _axisY2.AdjustContainingRect(ref rAvail);

                        if (!_axisY.IsActive)
                        {
                            //it's possible that the Y2 axis takes some space
                            //that must be freed
                            if (CheckAxisMaxWidth(_axisY2, _rIntrn))
                            {
                                //shrunk... try again
                                fcount--;
                                rAvail = _rIntrn;
                                continue;
                            }
                        }
                        svHeightY2 = _axisY2.LayoutExtent;//get height info
                    }
                }
                    

                // The X axis is positioned in the remaining space padded by one pixel, then
                // allowed to take up to 95% of that space.
                fullRect = InflateToIntegerBounds(rAvail.X, rAvail.Y, rAvail.Width, rAvail.Height);
                
                _axisX.AutoPosition(g, fullRect);
                if (_axisX.IsActive)
                {
                    //use free space
                    MakeXUseFreeSpace(g, ref svHeightX, rAvail, ref fullRect);

                    //Obtain Plot Rectangle
                    fullRect = InflateToIntegerBounds(((C1.Win.C1ChartBase.baseChartRect)_axisX).LeftPosition, ((C1.Win.C1ChartBase.baseChartRect)_axisX).TopPosition,
                        ((C1.Win.C1ChartBase.baseChartRect)_axisX).Width, ((C1.Win.C1ChartBase.baseChartRect)_axisX).Height);

                    _axisX.AdjustContainingRect(ref rTemp, fullRect.Location,
                        fullRect.Size);
                }
                                    
                // Takes the X axis thickness off freeRect on the side where X sits: left or right
                // for a vertical X, top or bottom for a horizontal one.
                if (freeRect.IsEmpty == false)
                {
                    if (_axisX.IsVertical)
                    {
                        if (_axisX.AxisCompass == CompassEnum.West)
                            freeRect.X += _axisX.Size.Width;
                        else
                            freeRect.Width -= _axisX.Size.Width;
                    }
                    else
                    {
                        if (_axisX.AxisCompass == CompassEnum.South)
                            freeRect.Height -= _axisX.Size.Height;
                        else
                            freeRect.Y += _axisX.Size.Height;
                    }

                    // Any nonzero value means _rIntrn was reduced and another pass is needed; 1 is
                    // only used as a flag.
                    int shrunk = 0; //flag to exit if set 0 when checking everything

                    // Example: rFirst.Left 10 and freeRect.X 4 give 6, so _rIntrn moves right by 6
                    // and loses 6 in width.
                    if (rFirst.Left > freeRect.X)
                    {
                        //normally a X axis expanded to the left...
                        shrunk = rFirst.Left - freeRect.X;
                        _rIntrn.X += shrunk;
                        _rIntrn.Width -= shrunk;
                    }

                    // freeRect.Width is compared with rFirst.Right as it stands, and _rIntrn loses
                    // the difference. Example: Right 500 and Width 520 take 20 off the width.
                    if (rFirst.Right < freeRect.Width)
                    {
                        _rIntrn.Width -= (freeRect.Width - rFirst.Right);
                        shrunk = 1;
                    }
                    if (rFirst.Top > freeRect.Y)
                    {
                        //normally a Y axis expanded to the top
                        shrunk = rFirst.Top - freeRect.Y;
                        _rIntrn.Y += shrunk;
                        _rIntrn.Height -= shrunk;
                    }

                    if (rFirst.Bottom < freeRect.Height)
                    {
                        _rIntrn.Height -= (freeRect.Height - rFirst.Bottom);
                        shrunk = 1;
                    }

                    //check boundaries
                    if (_rIntrn.X < 0)
                        _rIntrn.X = 0;

                    if (_rIntrn.Y < 0)
                        _rIntrn.Y = 0;

                    if (_rIntrn.Width < 0)
                        _rIntrn.Width = 0;

                    if (_rIntrn.Height < 0)
                        _rIntrn.Height = 0;


                    // With nothing shrunk the layout is stable and the loop ends; otherwise one of
                    // the five passes is used up.
                    if (shrunk == 0)
                    {
                        //nothing shrunk then exit
                        fcount = 0;
                    }
                    else
                    {
                        fcount--;
                    }
                }
                else
                {
                    //nothing happened then exit
                    fcount = 0;
                }
            } while (fcount > 0);

            rFirst = _rIntrn;
            // The second loop starts from rTemp, the rectangle left after the X axis took its
            // space in the last pass.
            _rIntrn = rTemp;
            //after everything is done and just before draw process, 
            //check once more whether the Y axes occupy more than
            //95 percent of availSpace
            fcount = 5;
            // Checks Y, Y2 and X once more against the settled rectangle. A pass counts only when
            // an axis changed, and the loop ends after the first pass without a change.
            do
            {
                bool change = false;
                _rIntrn = rTemp;
                Rectangle aux = _rIntrn;

                // The Y axes are measured against the rectangle padded by one pixel along its
                // height, or along its width when inverted.
                Rectangle auxExpand = InflateToHeightestBounds(aux);
                if (ResizeYAxes(g, auxExpand))
                {
                    //restore heights in it changed
                    svHeightY = _axisY.LayoutExtent;
                    svHeightY2 = _axisY2.LayoutExtent;
                }


                //check Y axes again
                _axisY.AutoPosition(g, auxExpand);
                if (_axisY.IsActive)
                {
                    //check required size change vs. the previous one
                    int currHeightY = _axisY.LayoutExtent;
                    // An axis that now needs less room keeps its larger recorded extent. A larger
                    // new extent is accepted only if one was recorded; a lone axis is still held
                    // to 95%. Example: recorded 40 and now 35 restores 40; recorded 40 and now 48
                    // records 48 and marks a change.
                    if (svHeightY > currHeightY)
                    {
                        //return size
                        _axisY.SetAxisPosition(svHeightY);
                    }
                    else if ((svHeightY != currHeightY) && (svHeightY != int.MinValue))
                    {
                        //widen size
                        if (!_axisY2.IsActive && CheckAxisMaxWidth(_axisY, auxExpand))
                        {
                            //get different size now
                            currHeightY = _axisY.LayoutExtent;
                        }
                        svHeightY = currHeightY;
                        _axisY.AdjustContainingRect(ref rAvail);
                        change = true;
                    }

                    // The plot rectangle loses the Y axis bounds padded by one pixel.
                    Rectangle ybounds = InflateToHeightestBounds(((C1.Win.C1ChartBase.baseChartRect)_axisY).Bounds);
                    _axisY.AdjustContainingRect(ref _rIntrn, ybounds.Location, ybounds.Size);

                }


                // Same strip placement as in the first loop, so Y2 keeps its place next to Y.
                if (bYreqFreeSpace)
                {
                    //we need just resize Y2-Axis
                    Rectangle chartrect = ((C1.Win.C1ChartBase.baseChartRect)_axisY).Bounds;
                    switch (_axisY2.AxisCompass)
                    {
                        case CompassEnum.North:
                            //to north border of the bitmap
                            chartrect.Height = chartrect.Top - TopEdge;
                            chartrect.Y = TopEdge;
                            break;

                        case CompassEnum.South:
                            //to south border of the bitmap
                            chartrect.Y = chartrect.Bottom;
                            chartrect.Height = BottomEdge - chartrect.Y;
                            break;

                        case CompassEnum.West:
                            //to west border of the bitmap
                            chartrect.Width = chartrect.X - Location.X;
                            chartrect.X = Location.X;
                            break;

                        case CompassEnum.East:
                            //to east border of the bitmap
                            chartrect.X = chartrect.Right;
                            chartrect.Width = RightEdge - chartrect.Left;
                            break;
                    }
                    _axisY2.AutoPosition(g, chartrect);
                }
                else
                {
                    //resize Y2 axis
                    aux = _rIntrn;
                    auxExpand = InflateToHeightestBounds(aux);
                    _axisY2.AutoPosition(g, auxExpand);
                    if (_axisY2.IsActive)
                    {
                        int currHeightY2 = _axisY2.LayoutExtent;
                        if (svHeightY2 > currHeightY2)
                        {
                            _axisY2.SetAxisPosition(svHeightY2);
                        }
                        else if ((svHeightY2 != currHeightY2) && (svHeightY2 != int.MinValue))
                        {
                            if (!_axisY.IsActive && CheckAxisMaxWidth(_axisY2, auxExpand))
                            {
                                //get different size now
                                currHeightY2 = _axisY2.LayoutExtent;
                            }
                            svHeightY2 = currHeightY2;
                            _axisY2.AdjustContainingRect(ref rAvail);
                            change = true;
                        }

                        Rectangle y2Bounds = InflateToHeightestBounds(((C1.Win.C1ChartBase.baseChartRect)_axisY2).Bounds);
                        _axisY2.AdjustContainingRect(ref _rIntrn, y2Bounds.Location, y2Bounds.Size);
                    }
                }

                //check X axis since changes could have occured in the preceding axes
                if (_axisX.IsVertical)
                {
                    rAvail.Y = _rIntrn.Y;
                    rAvail.Height = _rIntrn.Height;
                }
                else
                {
                    rAvail.X = _rIntrn.X;
                    rAvail.Width = _rIntrn.Width;
                }


                fullRect = InflateToIntegerBounds(rAvail.X, rAvail.Y, rAvail.Width, rAvail.Height);

                _axisX.AutoPosition(g, fullRect);
                if (_axisX.IsActive)
                {
                    // If the X thickness equals the value recorded earlier, X is left as it is.
                    // Otherwise its new thickness is recorded, and both _rIntrn and rTemp lose its
                    // padded bounds. A value still at int.MinValue never matches, so X is always
                    // redone then.
                    bool needRedoX = true;
                    if (_axisX.IsVertical)
                    {
                        if (svHeightX == ((C1.Win.C1ChartBase.baseChartRect)_axisX).Width)
                            needRedoX = false;
                        else
                            MakeXUseFreeSpace(g, ref svHeightX, rAvail, ref fullRect);
                    }
                    else
                    {
                        if (svHeightX == ((C1.Win.C1ChartBase.baseChartRect)_axisX).Height)
                            needRedoX = false;
                        else
                            MakeXUseFreeSpace(g, ref svHeightX, rAvail, ref fullRect);
                    }
                    
                    if (needRedoX == true)
                    {
                        //obtain info from X axes
                        Rectangle ymargin = InflateToIntegerBounds(((C1.Win.C1ChartBase.baseChartRect)_axisX).LeftPosition, ((C1.Win.C1ChartBase.baseChartRect)_axisX).TopPosition,
                            ((C1.Win.C1ChartBase.baseChartRect)_axisX).Width, ((C1.Win.C1ChartBase.baseChartRect)_axisX).Height);
                        _axisX.AdjustContainingRect(ref _rIntrn, ymargin.Location, ymargin.Size);
                        _axisX.AdjustContainingRect(ref rTemp, ymargin.Location, ymargin.Size);

                        change = true;
                    }
                }
                
                if (change)
                {
                    fcount -= 1;
                }
                else
                {
                    fcount = 0;
                }
            } while (fcount > 0);

            //transfer final (or fixed) size
            _plotArea.AutoPosition(g, _rIntrn);

            this.PlotAreaRef.view3D.RecalculateProjection();

            _axisX.Apply3DOffset();
            _axisY.Apply3DOffset();
            _axisY2.Apply3DOffset();

            // When this is false, the Y2 axis and its line are not drawn at all.
            bool _plotvisib = _plotArea.HasCompatibleGroups();
            // Drawing order: plot content, then axes whose annotations are hidden, then the plot
            // itself, then axes with visible annotations, so visible annotations are drawn over
            // the plot.
            if (_plotArea.Visible) _plotArea.DrawContentOnly(g, _rIntrn);

            /**** General Draw ****/
            //Draw lines, axis, etc.
            Rectangle rect = new Rectangle(this.m_location, this.m_size);
            if (!_axisX.AnnotationsVisible)
               _axisX.Draw(g, rect);
            if (!_axisY.AnnotationsVisible)
                _axisY.Draw(g, rect);
            if (!_axisY2.AnnotationsVisible && _plotvisib) _axisY2.Draw(g, rect);

            if (!_axisX.AnnotationsVisible) _axisX.DrawAxisLine(g);
            if (!_axisY.AnnotationsVisible) _axisY.DrawAxisLine(g);
            if (!_axisY2.AnnotationsVisible && _plotvisib) _axisY2.DrawAxisLine(g);

            _plotArea.Draw(g, _rIntrn);

            //draw the remaining axes after the plot
            if (_axisX.AnnotationsVisible) _axisX.Draw(g, rect);
            if (_axisY.AnnotationsVisible) _axisY.Draw(g, rect);
            if (_axisY2.AnnotationsVisible && _plotvisib) _axisY2.Draw(g, rect);

            if (_axisX.AnnotationsVisible) _axisX.DrawAxisLine(g);
            if (_axisY.AnnotationsVisible) _axisY.DrawAxisLine(g);
            if (_axisY2.AnnotationsVisible && _plotvisib) _axisY2.DrawAxisLine(g);
        }
        else
        {
            //no need for resizing, just draw
            _axisX.m_size = System.Drawing.Size.Empty;
            _axisY.m_size = System.Drawing.Size.Empty;
            _axisY2.m_size = System.Drawing.Size.Empty;
            if (_plotArea.Visible)
            {
                _plotArea.AutoPosition(g, _rIntrn);
                _plotArea.DrawContentOnly(g, _rIntrn);
            }
            _plotArea.Draw(g, _rIntrn);
        }
    }

    /// <summary>
    /// Here 0 means no hit. If the plot area misses, Y2, Y, X and then the area itself are tried in
    /// that order. If the plot area hits, an axis scroll bar under the point takes precedence.
    /// </summary>
    internal override int HitTest(int xPos, int yPos)
    {
        //Hit test objects that may overlap the chart area
        int res = _plotArea.HitTest(xPos, yPos);
        if (res == 0)
        {
            //check axes
            res = _axisY2.HitTest(xPos, yPos);
            if (res == 0)
            {
                res = _axisY.HitTest(xPos, yPos);
                if (res == 0)
                {
                    res = _axisX.HitTest(xPos, yPos);
                    if (res == 0)
                    {
                        res = base.HitTest(xPos, yPos);
                    }
                }
            }
        }
        else
        {
            int axRes = _HitTestAxes(xPos, yPos);

            if (axRes > 0)
            {
                res = axRes;
            }
        }

        return res;
    }

    /// <summary>
    /// Reports the axis result only when the axis hits, its scroll bar is visible and the point
    /// lies inside the scroll bar rectangle; otherwise it returns -1.
    /// </summary>
    private int HitTestAxis(ChartAxis axis, int xPos, int yPos)
    {
        int res = -1;
        int tempres = axis.HitTest(xPos, yPos);
        if ((tempres > 0) && (axis.ScrollBar.Visible))
        {
            Rectangle r = ((C1.Win.C1ChartBase.IRectangleMapProvider)axis.ScrollBar).GetRect(-1);

            if (r.Contains(xPos, yPos))
            {
                res = tempres;
            }
        }
        return res;
    }

    /// <summary>
    /// Y2 is tried first, then Y, then X. Only results greater than 1 are returned; anything else
    /// gives -1.
    /// </summary>
    private int _HitTestAxes(int xPos, int yPos)
    {
        //since axes charts don't overlap themselves is safe to check
        //them separatelly
        int res = -1;
        int tempres = HitTestAxis(_axisY2, xPos, yPos);
        if (tempres < 1)
        {
            //check Y axis
            tempres = HitTestAxis(_axisY, xPos, yPos);
        }
        if (tempres < 1)
        {
            //check X axis
            tempres = HitTestAxis(_axisX, xPos, yPos);
        }

        if (tempres > 1)
        {
            res = tempres;
        }
        return res;
    }

    #region chartarea3D stuff

    /// <summary>
    /// The getter builds a new snapshot on each call. The setter writes the fields directly, so
    /// unlike InvertedAxes it neither flips axis compasses nor calls NotifyChanges.
    /// </summary>
    internal ChartAreaSettings AreaSettings
    {
        get {

            return new ChartAreaSettings(this);
        }
        set
        {
            this.m_locationDefault = value.LocationDefault;
            this.m_sizeDefault = value.SizeDefault;
            this.m_visible = value.Visible;

            this.PlotAreaSetting.SetVisible(value.PlotVisible);
            this.PlotAreaSetting.antiAlias = value.PlotAntiAlias;
            this._inverted = value.Inverted;

            this.PlotAreaSetting.m_locationDefault = value.PlotLocation;
            this.PlotAreaSetting.m_sizeDefault = value.PlotSize;

            // Depth, elevation, rotation and shading are passed to the 3D view in one call.
            this.PlotAreaSetting.view3D.Configure(value.Depth, value.Elevation, value.Rotation, value.Shading);

            this.marginsData.CopyFrom(value.Margin);
        }
    }

    /// <summary>
    /// True when the scroll bar of any of the three primary axes is active.
    /// </summary>
    internal bool AnyAxisDirty
    {
        get
        {
            return (PrimaryXAxis.IsScrollBarActive || PrimaryYAxis.IsScrollBarActive || PrimaryY2Axis.IsScrollBarActive);
        }
    }

    #endregion chartarea3D stuff
}



/// <summary>
/// Holds the area settings as XML attributes. A point or size of (-1,-1) means "not set", and each
/// Has method tests for that sentinel.
/// </summary>
internal class ChartAreaSettings
{
    private bool _antiAlias;

    private bool _axisInvert;

    private int _elevation;

    private int _rotation;

    private int _depth;

    /// <summary>
    /// Starts unset; the Has and Reset methods below test for and restore this value.
    /// </summary>
    private Point _LocationDefault = new Point(-1, -1);

    private Size _SizeDefault = new Size(-1, -1);

    private bool _visible = true;

    private bool _plotChartAreaVisible = true;

    private Point _plotLocationDefault = new Point(-1, -1);

    private Size _plotSizeDefault = new Size(-1, -1);

    private C1.Win.C1Chart.ShadingEnum _shading = C1.Win.C1Chart.ShadingEnum.ColorDark;

    private Margins2 _Margins = new Margins2();

    /// <summary>
    /// XmlSerializer needs a public constructor without parameters to create instances.
    /// </summary>
    public ChartAreaSettings()
    {
    }

    /// <summary>
    /// Reads the area, its plot panel and the plot's 3D view. The plot location and size come from
    /// the panel, not from the area.
    /// </summary>
    internal ChartAreaSettings(AxesChartArea Chart3Darea)
    {
        _LocationDefault = Chart3Darea.LocationDefault;
        _SizeDefault = Chart3Darea.SizeDefault;
        _visible = Chart3Darea.Visible;

        _plotChartAreaVisible = Chart3Darea.PlotAreaSetting.Visible;
        _axisInvert = Chart3Darea.InvertedAxes;
        _antiAlias = Chart3Darea.PlotAreaSetting.antiAlias;
        _elevation = Chart3Darea.PlotAreaSetting.view3D.Elevation;
        _rotation = Chart3Darea.PlotAreaSetting.view3D.Rotation;
        _depth = Chart3Darea.PlotAreaSetting.view3D.Depth;
        _shading = Chart3Darea.PlotAreaSetting.view3D.Shading;

        //These are PlotPositions
        _plotLocationDefault = Chart3Darea.PlotAreaSetting.LocationDefault;
        _plotSizeDefault = Chart3Darea.PlotAreaSetting.SizeDefault;

        this._Margins.CopyFrom(Chart3Darea.marginsData);
    }

    [XmlAttribute]
    public Point LocationDefault
    {
        get { return _LocationDefault; }
        set { this._LocationDefault = value; }
    }

    public bool HasLocationDefault()
    {
        // Counts as set unless both coordinates are -1. Example: (-1,5) counts as set.
        return !(_LocationDefault.X == -1 && _LocationDefault.Y == -1);
    }

    public void ResetLocationDefault()
    {
        this._LocationDefault = new Point(-1, -1);
    }

    [XmlAttribute()]
    public Size SizeDefault
    {
        get { return _SizeDefault; }
        set { _SizeDefault = value; }
    }

    public bool HasSizeDefault()
    {
        return !(_SizeDefault.Width == -1 && _SizeDefault.Height == -1);
    }

    public void ResetSizeDefault()
    {
        this._SizeDefault = new Size(-1, -1);
    }

    [DefaultValue(true)]
    [XmlAttribute]
    public bool Visible
    {
        get { return _visible; }
        set { _visible = value; }
    }

    [DefaultValue(true), XmlAttribute]
    public bool PlotVisible
    {
        get { return _plotChartAreaVisible; }
        set { _plotChartAreaVisible = value; }
    }

    [DefaultValue(false)]
    [XmlAttribute]
    public bool Inverted
    {
        get { return _axisInvert; }
        set { _axisInvert = value; }
    }

    /// <summary>
    /// Effect depth
    /// </summary>
    [DefaultValue(0), XmlAttribute()]
    public int Depth
    {
        get { return _depth; }
        set { _depth = value; }
    }

    /// <summary>
    /// Effect rotation angle
    /// </summary>
    [DefaultValue(0), XmlAttribute]
    public int Rotation
    {
        get { return _rotation; }
        set { _rotation = value; }
    }

    /// <summary>
    /// Effect elevation angle
    /// </summary>
    [DefaultValue(0), XmlAttribute]
    public int Elevation
    {
        get { return _elevation; }
        set { _elevation = value; }
    }

    /// <summary>
    /// 3D shading style
    /// </summary>
    [DefaultValue(C1.Win.C1Chart.ShadingEnum.ColorDark), XmlAttribute()]
    public C1.Win.C1Chart.ShadingEnum Shading
    {
        get { return _shading; }
        set { _shading = value; }
    }

    /// <summary>
    /// Has no XmlAttribute, so XmlSerializer writes it as a child element.
    /// </summary>
    public Margins2 Margin
    {
        get { return _Margins; }
        set { _Margins = value; }
    }


    public bool HasMargin()
    {
        // A margin object reporting IsUnset counts as no margin.
        return !_Margins.IsUnset;
    }

    /// <summary>
    /// Enables or disables anti-aliasing of the plot area
    /// </summary>
    [DefaultValue(false)]
    [XmlAttribute]
    public bool PlotAntiAlias
    {
        get { return _antiAlias; }
        set { _antiAlias = value; }
    }

    //Plot Position/Size settings
    [XmlAttribute]
    public Point PlotLocation
    {
        get { return _plotLocationDefault; }
        set { _plotLocationDefault = value; }
    }
    
    public bool HasPlotLocation()
    {
        return !(_plotLocationDefault.X == -1 && _plotLocationDefault.Y == -1);
    }

    public void ResetPlotLocation()
    {
        _plotLocationDefault = new Point(-1, -1);
    }

    [XmlAttribute]
    public Size PlotSize
    {
        get { return _plotSizeDefault; }
        set { _plotSizeDefault = value; }
    }

    public bool HasPlotSize()
    {
        return !(_plotSizeDefault.Width == -1 && _plotSizeDefault.Height == -1);
    }

    public void ResetPlotSize()
    {
        _plotSizeDefault = new Size(-1, -1);
    }
}
