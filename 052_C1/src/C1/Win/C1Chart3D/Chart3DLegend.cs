/*
 * Draws and measures the chart legend for two kinds of data in the first chart group. Point data
 * gets one symbol per series. Grid data gets one contour-level swatch per entry. The layout hooks
 * (GetContentWidthHor, GetContentHeightVert, AdjustRowHeight, GetImageWidth) widen or stretch the
 * base layout when a continuous legend is shown for grid data. DrawLegendImage then draws each
 * swatch inside the cell the base class hands it. LegendSeriesInfo supplies the entry count and
 * texts from the data set and contour settings, and keeps each entry's bounds for SeriesFromCoord
 * and RectFromSeries. Visibility is kept apart from the base flag m_visible, which stays false
 * unless the area holds surface data.
 */
namespace C1.Win.C1Chart3D
{
    using System;
    using System.Drawing;
    using System.Drawing.Drawing2D;
    using System.ComponentModel;
    using System.Drawing.Design;
    using System.Xml.Serialization;
    using C1.Win.C1Chart3DBase;
    using C1.Util.Styles;
    using System.Collections;
    using System.Security.Permissions;
    using System.Security;

    /// <summary>
    /// Provides properties to work with chart chart legends.
    /// </summary>
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class Chart3DLegend : baseChartLegend
    {
        /// <summary>
        /// Taken from the owner's ChartArea at construction. Until it is set, NotifyChanges
        /// forwards nothing and GetSeriesInfo builds no fallback info.
        /// </summary>
        private Chart3DArea _area = null;
        /// <summary>
        /// Visibility as the user set it; the effective flag m_visible copies it only while the
        /// area has surface data.
        /// </summary>
        private bool _visible;
        private LegendTypeEnum _legendType = LegendTypeEnum.Continuous;
        private string _legendFormatString = string.Empty;
        private LegendSeparatorEnum _separator = LegendSeparatorEnum.Ellipsis;

        /// <summary>
        /// The base constructor runs before _area is assigned, so any NotifyChanges call made
        /// during it is dropped by the null check in NotifyChanges.
        /// </summary>
        internal Chart3DLegend(baseChartStyle style, C1Chart3D owner)
            : base(style, owner)
        {
            _area = owner.ChartArea;
        }
        
        /// <summary>
        /// Gets series information. 
        /// </summary>
        protected override IChartSeriesInfo GetSeriesInfo()
        {
            // The base info is preferred; only when it is null is a LegendSeriesInfo built over
            // the first chart group's data.
            IChartSeriesInfo info = base.GetSeriesInfo();
            if (info == null && _area != null)
            {
                // A fresh LegendSeriesInfo is built on each call that reaches this line, sized
                // from the data set at that moment.
                info = new LegendSeriesInfo(((C1Chart3D)m_owner).ChartGroups[0].ChartData, _area, this);
            }
            return info;
        }

        /// <summary>
        /// The cast only works when GetSeriesInfo returned a LegendSeriesInfo, either the fallback
        /// below or a base value of that type.
        /// </summary>
        private LegendSeriesInfo GetLegendSeriesInfo()
        {
            return (LegendSeriesInfo)GetSeriesInfo();
        }

        /// <summary>
        /// Draws legend image.
        /// </summary>
        /// <param name="g"><see cref="Graphics"/> object.</param>
        /// <param name="r">Rectangle to draw legend to.</param>
        /// <param name="s">Legend string. This parameter is not used.</param>
        /// <param name="i">Zero-based legend index.</param>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public override void DrawLegendImage(Graphics g, Rectangle r, string s, int i)
        {
            // Only the first chart group's data decides the kind of swatch; the index i means a
            // series for point data and a reversed contour level for grid data.
            Chart3DDataSet data = ((C1Chart3D)m_owner).ChartGroups[0].ChartData.Set;

            // Point data: draw an optional drop-line stroke across the cell, then the series
            // symbol at the cell centre, and return.
            if (data.LayoutKind == DataLayoutEnum.PointData)
            {
                Chart3DPointSeries ser = ((Chart3DDataSetPoint)data).SeriesCollection[i];
                // With drop lines on, a horizontal line in the series line style runs through the
                // cell's middle row, inset from each side by the pen width.
                if (((C1Chart3D)m_owner).ChartGroups[0].Elevation.DropLines)
                {
                    Pen p = ser.CurrentLineStyle.CreatePen();
                    Point p1 = new Point(r.X + (int)p.Width, r.Y + r.Height / 2);
                    Point p2 = new Point(r.X + r.Width - (int)p.Width, r.Y + r.Height / 2);
                    g.DrawLine(p, p1, p2);
                    p.Dispose();
                }
                // The symbol is kept 4 pixels shorter than the cell when the cell is taller than
                // 4, and never larger than the series symbol size. For example, a cell 14 high and
                // a symbol size 8 give sz 8, while symbol size 20 gives sz 10.
                int sz = r.Height > 4? r.Height - 4: r.Height;
                if (ser.CurrentSymbolStyle.Size < sz)
                {
                    sz = ser.CurrentSymbolStyle.Size;
                }

                Marker shape = new Marker((SymbolShape)ser.CurrentSymbolStyle.Shape, ser.CurrentSymbolStyle.Color, sz);
                Color outlineColor = ser.CurrentSymbolStyle.OutlineColor;
                // An empty outline color leaves the marker's default outline. Otherwise the
                // outline width shrinks in proportion to the symbol: width 2 at Size 10 drawn at
                // sz 5 becomes 1.
                if (!outlineColor.IsEmpty)
                {
                    shape.OutlineColor = ser.CurrentSymbolStyle.OutlineColor;
                    if (ser.CurrentSymbolStyle.Size > 0)
                    {
                        shape.OutlineWidth = ser.CurrentSymbolStyle.OutlineWidth * sz / ser.CurrentSymbolStyle.Size;
                    }
                    else
                    {
                        shape.OutlineWidth = 1;
                    }
                }

                // The marker is centred in the cell and released right after drawing.
                shape.Draw(g, new PointF(r.X + r.Width / 2, r.Y + r.Height / 2));

                shape.Release();
                return;
            }

            // Data that is neither point nor grid data draws no image.
            Chart3DDataSetGrid gr = null;
            if (data is Chart3DDataSetGrid)
            {
                gr = (Chart3DDataSetGrid)data;
            }
            if (gr != null)
            {
                // The base orientation is cast to the public enum so it can be compared with
                // Horizontal.
                LegendOrientationEnum legendOrient = (LegendOrientationEnum)base.GetEffectiveOrientation();

                Chart3DContour cont = _area.Groups[0].Contour;
                // Entries run from the highest level down. With 5 levels, entry 0 uses level 4 and
                // entry 4 uses level 0, matching the reversed order of the texts in GetLabels.
                Chart3DContourLevel level = cont.Levels[cont.Levels.Count - i - 1];
                int n = cont.Levels.Count - i - 1;

                RectangleF legendRect = new RectangleF(r.X, r.Y, r.Width, r.Height);

                if (level != null)
                {
                    // The swatch leaves out the left quarter of the cell and fills the rest.
                    legendRect.X += 0.25f * legendRect.Width;
                    legendRect.Width -= 0.25f * legendRect.Width;
                    // A continuous horizontal legend turns each swatch into a column m_colw wide
                    // and shifts it right. It also moves the swatch into the lower half and makes
                    // it 37.5% of the cell height, so the colour strip lies between the texts.
                    if (_legendType == LegendTypeEnum.Continuous)
                    {
                        if (legendOrient == LegendOrientationEnum.Horizontal)
                        {
                            legendRect.X = legendRect.X + m_colw / 2 + (m_colw - legendRect.Width) / 4f;
                            legendRect.Width = m_colw;

                            legendRect.Y += legendRect.Height / 2f;
                            legendRect.Height *= 0.375f;
                        }
                        else
                        {
                            // A continuous vertical legend moves each swatch down by half a cell,
                            // so swatches sit on the boundaries between the value texts.
                            legendRect.Y += legendRect.Height / 2f;
                        }
                    }
                    // A stepped legend trims one eighth of the height from the top and one from
                    // the bottom, leaving a swatch 75% as tall as the cell.
                    if (_legendType == LegendTypeEnum.Stepped)
                    {
                        legendRect.Y += legendRect.Height / 8f;
                        legendRect.Height -= legendRect.Height / 4f;
                    }

                    //fill the rectangle in the grid color
                    if (_area.ShowZones && n != 0)
                    {
                        // Only drawn when zones are shown and n is not 0, so the lowest level gets
                        // no fill. Each swatch takes the fill color of the level just below its
                        // own, and its border is drawn in the same color.
                        SolidBrush gBr = new SolidBrush(cont.Levels[n - 1].Style.FillColor);
                        Pen gPen = new Pen(gBr.Color);
                        g.FillRectangle(gBr, legendRect);
                        g.DrawRectangle(gPen,
                            legendRect.X, legendRect.Y, legendRect.Width, legendRect.Height);
                        gPen.Dispose();
                        gBr.Dispose();
                    }
                    // Contour marks appear only in continuous legends, as a zero-width (thinnest)
                    // line in the level's line style.
                    if (_area.ShowContours && _legendType == LegendTypeEnum.Continuous)
                    {
                        Pen levelPen = level.Style.LineStyle.CreatePen();
                        levelPen.Width = 0f;
                        // For a zoned, unshaded elevation, the mark takes the level's fill color
                        // instead of its line color.
                        if (_area.Groups[0].Contour.IsZoned && !((C1Chart3D)m_owner).ChartGroups[0].Elevation.IsShaded)
                        {
                            levelPen.Color =level.Style.FillColor;
                        }
                        // Horizontal legends mark the level on the swatch's left edge, and
                        // vertical legends mark it on the top edge. Either way the mark sits where
                        // one value range ends and the next begins.
                        if (legendOrient == LegendOrientationEnum.Horizontal)
                        {
                            g.DrawLine(levelPen, legendRect.X, legendRect.Top, legendRect.X, legendRect.Bottom);
                        }
                        else
                        {
                            g.DrawLine(levelPen, legendRect.Left, legendRect.Top, legendRect.Right, legendRect.Top);
                        }
                        levelPen.Dispose();
                    }
                }
            }
        }

        /// <summary>
        /// Returns appropriate width when horizontal orientation is used.
        /// </summary>
        protected override int GetContentWidthHor(Graphics g, int height)
        {
            // For a continuous grid legend, extra width is added to the base width. It is m_colw
            // plus NumericHelpers.ShiftRightOne(m_colw) when there is more than one row, and only
            // the latter for a single row.
            int width = base.GetContentWidthHor(g, height);
            int gap = 0;
            if (_legendType == LegendTypeEnum.Continuous &&
                _area.Groups[0].ChartData.Layout != DataLayoutEnum.PointData)
            {
                if (m_row > 1)
                {
                    gap = m_colw + NumericHelpers.ShiftRightOne(m_colw);
                }
                else
                {
                    gap = NumericHelpers.ShiftRightOne(m_colw);
                }

                // m_dx is increased by m_colw plus NumericHelpers.ShiftRightOne(m_colw), not set
                // to it, which shifts the content of a continuous grid legend sideways.
                m_dx += m_colw + NumericHelpers.ShiftRightOne(m_colw);
            }
            return width + gap;
        }

        /// <summary>
        /// Returns appropriate height when vertical orientation is used.
        /// </summary>
        protected override int GetContentHeightVert(Graphics g, int height)
        {
            // One extra row height is added only for a continuous grid legend with zones shown and
            // more than one column, leaving room for the swatch that sits half a row below the
            // last text.
            int numHeight = base.GetContentHeightVert(g, height);
            // only if grid
            if (_legendType == LegendTypeEnum.Continuous &&
                m_col > 1 &&
                _area.Groups[0].ChartData.Layout != DataLayoutEnum.PointData &&
                _area.ShowZones)
            {
                return numHeight + m_rowh;
            }
            return numHeight;
        }

        /// <summary>
        /// Adjusts row height to numerical values of the continuous grid chart.
        /// </summary>
        /// <param name="rh">Row height.</param>
        /// <returns>Adjusted row height.</returns>
        protected override int AdjustRowHeight(int rh)
        {
            // For a Left effective orientation with a continuous grid legend, rows are made twice
            // as tall so the swatches can straddle row boundaries.
            if (base.GetEffectiveOrientation() == LabelPosition.Left &&
                _legendType == LegendTypeEnum.Continuous &&
                _area.Groups[0].ChartData.Layout != DataLayoutEnum.PointData)
            {
                return 2 * rh;
            }
            return rh;
        }

        /// <inheritdoc/>
        protected override int GetImageWidth(Graphics g, int height)
        {
            int width = base.GetImageWidth(g, height);
            if (base.GetEffectiveOrientation() == LabelPosition.Left &&
                _legendType == LegendTypeEnum.Continuous &&
                _area.Groups[0].ChartData.Layout != DataLayoutEnum.PointData)
            {
                // Under the same condition as AdjustRowHeight, the image width becomes
                // NumericHelpers.ShiftRightOne of the base width.
                return NumericHelpers.ShiftRightOne(width);
            }
            return width;
        }

        /// <summary>
        /// Draws this <see cref="Chart3DLegend"/>.
        /// </summary>
        /// <param name="g">The <see cref="Graphics"/> object on which to draw.</param>
        /// <param name="r">Rectangle in which the chart will be drawn.</param>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public override void Draw(Graphics g, Rectangle r)
        {
            // Texts are centred by default, and top-aligned when the taller rows of a continuous
            // grid legend are in use.
            LabelPosition o = base.GetEffectiveOrientation();
            verticalAlign = C1.Util.Styles.AlignVertEnum.Center;
            if (o == LabelPosition.Left &&
                _legendType == LegendTypeEnum.Continuous &&
                _area.Groups[0].ChartData.Layout != DataLayoutEnum.PointData)
            {
                verticalAlign = C1.Util.Styles.AlignVertEnum.Top;
            }

            // Drawing is clipped to the legend's own bounds (m_location, m_size), and the caller's
            // clip is put back after the base draw.
            Region oldReg = g.Clip;
            g.SetClip(new Rectangle(m_location, m_size));
            base.Draw(g, r);
            g.Clip = oldReg;

        }

        /// <summary>
        /// Gets or sets legend type for the zoned chart.
        /// </summary>
        [XmlAttribute]
        [DefaultValue(LegendTypeEnum.Continuous)]
        [LocalizedDescription("Gets or sets the legend type of zoned chart.")]
        public LegendTypeEnum Type
        {
            get 
            { 
                return _legendType; 
            }
            set 
            { 
                // Each setter below stores its value and then calls NotifyChanges, which does
                // nothing until _area is set.
                _legendType = value;
                NotifyChanges();
            }
        }

        /// <summary>
        /// Gets or sets the format string for the legend values.
        /// </summary>
        [XmlAttribute]
        [DefaultValue("")]
        [LocalizedDescription("Gets or sets the legend format string for numerical values.")]
        public string FormatString
        {
            get 
            { 
                return _legendFormatString; 
            }
            set 
            { 
                _legendFormatString = value;
                NotifyChanges();
            }
        }

        /// <summary>
        /// Gets or sets the separator between range values
        /// in the legend of a zoned chart.
        /// </summary>
        [XmlAttribute]
        [DefaultValue(LegendSeparatorEnum.Ellipsis)]
        [RefreshProperties(RefreshProperties.Repaint)]
        [LocalizedDescription("Gets or sets the separator between range values of a stepped legend.")]
        public LegendSeparatorEnum Separator
        {
            get 
            { 
                return _separator; 
            }
            set 
            { 
                _separator = value;
                NotifyChanges();
            }
        }

        /// <summary>
        /// Gets or sets legend visibility.
        /// </summary>
        [XmlAttribute]
        [LocalizedDescription("Gets or sets legend visibility.")]
        public bool Visible
        {
            get 
            { 
                return _visible; 
            }
            set 
            { 
                // _visible always keeps the request, but the base flag m_visible is updated only
                // when the area has surface data. GetEffectiveOrientation re-syncs it later.
                _visible = value;
                if (_area != null &&
                    _area.HasSurfaceData)
                {
                    m_visible = value;
                }
                NotifyChanges();
            }
        }

        /// <summary>
        /// Gets the legend style.
        /// </summary>
        [LocalizedDescription("Gets the legend style.")]
        public Style Style
        {
            get
            {
                return _area.Chart2.LegendStyle;
            }
        }

        /// <summary>
        /// Notifies the owner that one of the properties has changed.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public override void NotifyChanges()
        {
            // Changes are forwarded only once the area is attached.
            if (_area != null)
            {
                base.NotifyChanges();
            }
        }

        /// <summary>
        /// Returns whether there is a series at the specified coordinates.
        /// </summary>
        /// <param name="x">Horizontal coordinate.</param>
        /// <param name="y">Vertical coordinate.</param>
        /// <param name="seriesIndex">Index for the retrieved series.</param>
        /// <returns>Whether there is a series at the specified coordinates.</returns>
        public bool SeriesFromCoord(int x, int y, ref int seriesIndex)
        {
            // The first entry whose bounds contain the point wins. Entries with empty bounds never
            // match, so the result stays false and -1.
            bool retVal = false;
            seriesIndex = -1;
            foreach (LegendSeriesInfo.SeriesRectEntry item in GetLegendSeriesInfo())
            {
                if (item.bounds.Contains(x, y))
                {
                    seriesIndex = item.seriesIndex;
                    retVal = true;
                    break;
                }
            }
            return retVal;
        }

        /// <summary>
        /// Returns the coordinates of a series.
        /// </summary>
        /// <param name="seriesIndex">The series index.</param>
        /// <returns>The coordinates of the series.</returns>
        public Rectangle RectFromSeries(int seriesIndex)
        {
            // Returns Rectangle.Empty when no entry has this series index or its bounds were never
            // set.
            Rectangle retVal = Rectangle.Empty;
            foreach (LegendSeriesInfo.SeriesRectEntry item in GetLegendSeriesInfo())
            {
                if (item.seriesIndex == seriesIndex)
                {
                    retVal = item.bounds;
                    break;
                }
            }
            return retVal;
        }

        /// <summary>
        /// Gets or sets the orientation of the Legend.
        /// </summary>
		[LocalizedDescription("Gets or sets the legend orientation")]
        [RefreshProperties(RefreshProperties.Repaint)]
        [XmlAttribute]
        [DefaultValue(LegendOrientationEnum.Auto)]
        public new LegendOrientationEnum Orientation
        {
            get
            {
                // The public and base enums are cast both ways, so they must keep the same numeric
                // values.
                return (LegendOrientationEnum)base.Orientation;
            }
            set
            {
                base.Orientation = (LabelPosition)value;
            }
        }

        /// <summary>
        /// Gets or sets the general positioning of the legend.
        /// </summary>
        [LocalizedDescription("Gets or sets the general positioning of the legend")]
        [RefreshProperties(RefreshProperties.Repaint)]
        [Browsable(true)]
        [EditorBrowsable(EditorBrowsableState.Always)]
        public new CompassEnum Compass
        {
            get
            {
                return (CompassEnum)base.Compass;
            }
            set
            {
                // The same cast rule applies to the compass enums.
                base.Compass = (C1.Win.C1Chart3DBase.CompassEnum)value;
            }
        }

        /// <inheritdoc/>
        protected override bool IsContinious
        {
            // Only Continuous counts as continuous; Stepped legends are treated as discrete
            // entries by the base class.
            get { return _legendType == LegendTypeEnum.Continuous; }
        }

        /// <summary>
        /// Hides the base method of the same name, so calls inside this class use
        /// base.GetEffectiveOrientation to reach the orientation. This version only sets m_visible:
        /// it copies _visible when the area has surface data, and sets false otherwise.
        /// </summary>
        internal new void GetEffectiveOrientation()
        {
            if (_area.HasSurfaceData)
            {
                m_visible = _visible;
            }
            else
            {
                m_visible = false;
            }
        }

        /// <summary>
        /// Holds one SeriesRectEntry per legend entry and gives the base legend its entry texts.
        /// The base legend reports each entry's drawn bounds back through SetSeriesRect.
        /// </summary>
        internal class LegendSeriesInfo : ArrayList, IChartSeriesInfo
        {
            internal Chart3DData data;
            private Chart3DArea _area;
            private Chart3DLegend _legend;

            /// <summary>
            /// The loop reads this class's own Count property, which is computed from the data. It
            /// does not read the element count that ArrayList inherits, so one entry is made for
            /// each series or contour level.
            /// </summary>
            public LegendSeriesInfo(Chart3DData cd, Chart3DArea area, Chart3DLegend legend)
            {
                data = cd;
                _area = area;
                _legend = legend;
                int count = Count;
                for (int i = 0; i < count; ++i)
                {
                    SeriesRectEntry sr = new SeriesRectEntry(i);
                    Add(sr);
                }
            }

            /// <summary>
            /// Hides ArrayList.Count. For point data it returns the series count. For grid data it
            /// returns the contour level count. It returns 0 when there is no data set or the set
            /// is neither kind.
            /// </summary>
            public int Count
            {
                get
                {
                    int count = 0;
                    if (data.Set != null)
                    {
                        if (data.Set.LayoutKind == DataLayoutEnum.PointData)
                        {
                            count = (((Chart3DDataSetPoint)data.Set).SeriesCollection.Count);
                        }
                        else
                        {
                            Chart3DDataSetGrid gr = null;
                            if (data.Set is Chart3DDataSetGrid)
                            {
                                gr = (Chart3DDataSetGrid)data.Set;
                            }
                            if (gr != null)
                            {
                                count = (int)_area.Groups[0].Contour.NumLevels;
                            }
                        }
                    }

                    return count;
                }
            }

            /// <summary>
            /// For point data it returns one label per series. For grid data it returns one text
            /// per level (continuous) or per range between levels (stepped). It returns null for
            /// any other data set.
            /// </summary>
            public string[] GetLabels()
            {
                int count = 0;
                string[] names = null;
                if (data.Set.LayoutKind == DataLayoutEnum.PointData)
                {
                    Chart3DDataSetPoint point = (Chart3DDataSetPoint)data.Set;
                    count = point.SeriesCollection.Count;
                    names = new string[count];
                    for (int i = 0; i < count; i++)
                    {
                        names[i] = point.SeriesCollection[i].Label;
                    }
                }
                else
                {
                    Chart3DDataSetGrid gr = null;
                    if (data.Set is Chart3DDataSetGrid)
                    {
                        gr = (Chart3DDataSetGrid)data.Set;
                    }
                    if (gr != null)
                    {
                        if (_legend.Type == LegendTypeEnum.Continuous)
                        {
                            count = (int)_area.Groups[0].Contour.NumLevels;
                        }
                        // A stepped legend lists the ranges between levels, so it has one entry
                        // fewer: 5 levels give 4 ranges.
                        if (_legend.Type == LegendTypeEnum.Stepped)
                        {
                            count = (int)_area.Groups[0].Contour.NumLevels - 1;
                        }
                        // The separator is used only in range texts: " - " for Dash, and " .. "
                        // for Ellipsis or any other value.
                        string sep = " .. ";
                        if (_legend.Separator == LegendSeparatorEnum.Dash)
                        {
                            sep = " - ";
                        }
                        else if (_legend.Separator == LegendSeparatorEnum.Ellipsis)
                        {
                            sep = " .. ";
                        }
                        names = new string[count];
                        for (int i = 0; i < count; i++)
                        {
                            // Texts are reversed so the top entry is the highest level. With count
                            // 4, names[0] is the text for index 3 and names[3] is the text for
                            // index 0.
                            names[i] = _area.Groups[0].Contour.GetLegendText(
                                count - 1 - i, _legend.Type, _legend.FormatString, sep );
                        }
                    }
                }
                return names;
            }

            /// <summary>
            /// Entries are not merged, so this returns the same array as GetLabels.
            /// </summary>
            public string[] GetLabelsUnique()
            {
                return GetLabels();
            }

            /// <summary>
            /// Stores the drawn bounds of entry ind for later hit testing; ind must be within the
            /// entries the constructor added.
            /// </summary>
            public void SetSeriesRect(int ind, Rectangle r)
            {
                SeriesRectEntry sr = (SeriesRectEntry)this[ind];
                if (sr != null)
                {
                    sr.bounds = r;
                }
            }

            /// <summary>
            /// Pairs a legend entry index with its last reported bounds, which start as
            /// Rectangle.Empty.
            /// </summary>
            internal class SeriesRectEntry
            {
                internal int seriesIndex;
                internal Rectangle bounds = Rectangle.Empty;

                internal SeriesRectEntry(int i)
                {
                    seriesIndex = i;
                }
            }
        }
    }
}
