/*
 * Draws high-low, high-low-open-close and candle series for one chart group onto a Graphics
 * surface. Render sets the clip, picks the Y or Y2 axis from the drawing order and installs a hit
 * tester as the group's Plot. It then walks every series and every data point, turning nonpositive
 * values on log axes into holes and log-scaling the rest, and draws stems, open/close ticks or
 * candle bodies. When SuppressFills is set, each point becomes a pixel-space GraphicsPath
 * collected in a FillCollection and drawn by Sizer after all series; otherwise points are drawn at
 * once in data units through PathPainter. Trend lines and functions are painted in one pass before
 * the series and one after.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using C1.Win.C1Chart;

/// <summary>
/// Handles the group's Candle and HiLoOpenClose chart types specially. Every other chart type
/// reaching this renderer draws only the high-low stem.
/// </summary>
[TypeConverter(typeof(C1.Win.C1ChartBase.c1ChartTypeConverter))]
internal class HiLoSeriesRenderer : SeriesRenderer
{
    // constructors -------------------------------------------------------------------------

    public HiLoSeriesRenderer(ChartPanel prnt, C1.Win.C1Chart.ChartGroup grp) : base(prnt, grp)
    {
    }
    // properties ---------------------------------------------------------------------------

    private C1.Win.C1Chart.HiLoData HiLoData
    {
        // Read from the group on every access, so option changes made between renders apply to the
        // next render.
        get { return Group.HiLoData; }
    }

    // show open
    private bool ShowOpen
    {
        get { return HiLoData.ShowOpen; }
    }
    // show close
    private bool ShowClose
    {
        get { return HiLoData.ShowClose; }
    }
    // fullWidth
    private bool FullWidth
    {
        // With FullWidth the open and close ticks each span both sides of the stem; without it
        // open extends to one side and close to the other.
        get { return HiLoData.FullWidth; }
    }
    // chart types
    private bool isHiLo
    {
        get { return (Group.ChartType == C1.Win.C1Chart.Chart2DTypeEnum.HiLo); }
    }
    private bool isHiLoOpenClose
    {
        get { return (Group.ChartType == C1.Win.C1Chart.Chart2DTypeEnum.HiLoOpenClose); }
    }
    /// <summary>
    /// Selects the candle branch in Render, which needs open and close values and draws a body
    /// instead of ticks.
    /// </summary>
    private bool isCandle
    {
        get { return (Group.ChartType == C1.Win.C1Chart.Chart2DTypeEnum.Candle); }
    }
    // reversed x axis
    internal bool IsReversed
    {
        // Compared with IsInverted in Render to decide the sign of the tick and body offset.
        get { return Layout.PrimaryXAxis.Reversed; }
    }

    // methods -------------------------------------------------------------------------------

    // render
    public override void Render(Graphics grfx, Rectangle bounds)
    {
        // reset plot
        Group.Plot = null;
        // A hidden canvas draws nothing and leaves Plot null. The saved state lets the final
        // Restore undo the clip changes made below.
        if (Canvas.Visible)
        {
            // save graphics state
            GraphicsState state = grfx.Save();
            // bounds rectangle
            Rectangle rectBounds = Rectangle.Empty;
            // The series clip spans the canvas along one direction and the layout along the other.
            // It is grown by one pixel on each side along the canvas direction, so strokes centred
            // on the canvas edge are not cut away.
            if (IsInverted)
            {
                rectBounds = new Rectangle(((C1.Win.C1ChartBase.baseChartRect)Canvas).LeftEdge, Layout.TopEdge, Canvas.Width, Layout.Height);
                rectBounds.Inflate(1, 0);
            }
            else
            {
                rectBounds = new Rectangle(Layout.LeftEdge, ((C1.Win.C1ChartBase.baseChartRect)Canvas).TopEdge, Layout.Width, Canvas.Height);
                rectBounds.Inflate(0, 1);
            }
            // chart data
            ChartData chData = Group.ChartData;
            // axes
            ChartAxis xAxis = Layout.PrimaryXAxis;
            ChartAxis yAxis;
            // Drawing order 0 plots against the primary Y axis; any other value plots against Y2.
            if (Group.DrawingOrder == 0)
            {
                yAxis = Layout.PrimaryYAxis;
            }
            else
            {
                yAxis = Layout.PrimaryY2Axis;
            }
            // transform
            HiLoHitTester tf = new HiLoHitTester(Canvas, Group);
            Group.Plot = tf;
            // reverseX ans reverseY
            bool reverseX = xAxis.IsLogarithmic;
            bool reverseY = yAxis.IsLogarithmic;
            int j = 0;
            // Data maps to pixels as value * PixelsPerUnit + PixelOffset, as the path builders
            // compute it; e.g. value 5 at 10 pixels per unit with offset 20 lands at pixel 70.
            double sX = xAxis.PixelsPerUnit;
            double sY = yAxis.PixelsPerUnit;
            double oX = xAxis.PixelOffset;
            double oY = yAxis.PixelOffset;
            // These hold the X axis range; a point whose X lies outside it is skipped entirely
            // rather than clipped.
            double minY = xAxis.Minimum;
            double maxY = xAxis.Maximum;
            tf.SetTransform(IsInverted, sX, sY, oX, oY);
            // clipping
            grfx.SetClip(Canvas.Bounds);
            // Functions and trend lines are painted twice, once with false before the series and
            // once with true after them, both clipped to the canvas.
            chData.FunctionsList.PaintByDataMode(grfx, false);
            if (chData.SeriesList.Count > 0)
            {
                // draw tredlines
                chData.TrendsList.DrawFilteredTrendLines(grfx, Group, false);
                // From here the series themselves are clipped to the widened bounds computed
                // above.
                grfx.SetClip(rectBounds);
                // PathPainter takes coordinates in data units; the transform built from the same
                // scales and offsets turns them into pixels.
                PathPainter pPath = new PathPainter(grfx, CreateOffsetTransform(sX, sY, oX, oY));
                // draw recs
                FillCollection recPath = (SuppressFills) ? new FillCollection() : null;
                foreach (ChartDataSeries series in chData.SeriesList)
                {
                    // Default drawing runs only with no draw handlers or when RaiseDraw returns
                    // false. A true result skips both the default drawing and the post-draw event
                    // for that series.
                    if (!series.HasDrawHandlers || !series.RaiseDraw(new DrawSeriesEventArgs(series, grfx)))
                    {
                        if (series.PointData.Length > 0)
                        {
                            // Only Show and ExcludeHoles series are drawn; other display values
                            // still reach the post-draw event below.
                            if (series.Display == SeriesDisplayEnum.Show || series.Display == SeriesDisplayEnum.ExcludeHoles)
                            {
                                // pen to draw line and border
                                Pen pen = null;
                                // draw data series event
                                DrawDataSeriesEventArgs e = new DrawDataSeriesEventArgs(GroupIndex, chData.SeriesList.IndexOf(series), PlotBounds);
                                HostControl.OnDrawDataSeries(series, e);
                                if (e.Brush != null)
                                    pen = new Pen(e.Brush, series.LineStyle.Thickness);
                                else
                                    pen = series.LineStyle.CreatePen();
                                if (pen != null)
                                {
                                    // poff is the tick length or body width in X data units:
                                    // pixels divided by sX. For example, symbol size 6, thickness
                                    // 2 and sX 10 give (6 + 1.5) / 10 = 0.75 for ticks.
                                    double poff;
                                    if (isCandle)
                                        poff = series.SymbolStyle.Size / sX;
                                    else
                                        poff = (series.SymbolStyle.Size + 0.5 * (series.LineStyle.Thickness + 1)) / sX;
                                    // The sign flips when exactly one of inverted and reversed
                                    // holds; when both hold they cancel and the offset keeps its
                                    // sign.
                                    if (!IsInverted.Equals(IsReversed))
                                        poff = -poff;
                                    int i;
                                    for (i = 0; i < series.DataArrays.Count; i++)
                                    {
                                        // new point style
                                        Pen oldPen = pen;
                                        // A point style found by series and point index swaps in
                                        // its own pen for this point only; at the end of the
                                        // iteration that pen is disposed and the series pen is
                                        // restored.
                                        PointStyle pointStyle = chData.PointStylesList.FindPointStyle(chData.SeriesList.IndexOf(series), i);
                                        if (pointStyle != null)
                                            pen = pointStyle.LineStyle.CreatePen();
                                        // pt holds X at [0], the two range values at [1] and [2],
                                        // open at [3] and close at [4]. The hole substitution, log
                                        // conversion and swap below write into this array.
                                        double[] pt = series.DataArrays[i];
                                        // On a log X axis a nonpositive X becomes a hole, so the
                                        // test below skips the point; on a log Y axis each
                                        // nonpositive value becomes a hole.
                                        if (reverseX && (pt[0] <= 0))
                                            pt[0] = chData.Hole;
                                        if (reverseY)
                                            for (j = 1; j < pt.Length; j++)
                                            {
                                                if (pt[j] <= 0)
                                                    pt[j] = chData.Hole;
                                            }
                                        // A point is drawn only when X, high and low are real
                                        // values and X lies within the axis range inclusive; holes
                                        // in open or close are handled per element later.
                                        if ((!series.IsHole(pt[0])) && (!series.IsHole(pt[1])) && (!series.IsHole(pt[2])) &&
                                            pt[0] >= minY && pt[0] <= maxY)
                                        {
                                            // scaled value
                                            if (reverseX)
                                                pt[0] = xAxis.ToLogScale(pt[0]);
                                            // verify if there is a negative scale in x and y axis
                                            if (reverseY)
                                            {
                                                // Values turned into holes above are left alone so
                                                // that ToLogScale sees only positive values.
                                                for (j = 1; j < pt.Length; j++)
                                                {
                                                    if (!series.IsHole(pt[j]))
                                                        pt[j] = yAxis.ToLogScale(pt[j]);
                                                }
                                            }
                                            if (isCandle)
                                            {
                                                // A candle needs both open and close; without them
                                                // nothing is drawn for the point.
                                                if ((!series.IsHole(pt[3])) && (!series.IsHole(pt[4])))
                                                {
                                                    if (recPath != null)
                                                    {
                                                        DrawCandleWith3D(recPath, pen, series, pointStyle, pt, sX, sY, oX, oY);
                                                    }
                                                    else
                                                    {
                                                        // The candle is falling when close is below open.
                                                        bool falling = pt[4] < pt[3];
                                                        double temp = 0;
                                                        // The swap keeps pt[1] as the larger value; e.g. 3
                                                        // and 8 become 8 and 3.
                                                        if (pt[1] < pt[2])
                                                        {
                                                            temp = pt[1];
                                                            pt[1] = pt[2];
                                                            pt[2] = temp;
                                                        }
                                                        // stem
                                                        if (falling)
                                                        {
                                                            // The wicks stop at the body edges: for a falling
                                                            // candle with high 10, low 2, open 8 and close 4,
                                                            // the segments are 10 to 8 and 2 to 4.
                                                            pPath.DrawSegment(pen, pt[0], pt[1], pt[0], pt[3]);
                                                            pPath.DrawSegment(pen, pt[0], pt[2], pt[0], pt[4]);
                                                        }
                                                        else
                                                        {
                                                            pPath.DrawSegment(pen, pt[0], pt[1], pt[0], pt[4]);
                                                            pPath.DrawSegment(pen, pt[0], pt[2], pt[0], pt[3]);
                                                        }
                                                        // border
                                                        double sy;
                                                        // sy is the lower of open and close, so the body
                                                        // starts there. With open 8 and close 4 it starts at
                                                        // 4 with height 4, centred on X with width poff.
                                                        if (falling)
                                                            sy = pt[4];
                                                        else
                                                            sy = pt[3];
                                                        AxisRangePair bRectD = new AxisRangePair(pt[0] - poff / 2, sy, poff, Math.Abs(pt[4] - pt[3]));
                                                        Color color;
                                                        // A candle whose direction matches FillFalling is
                                                        // filled with the pen colour. Otherwise it is
                                                        // transparent when FillTransparent is set, or else
                                                        // uses the symbol colour of the point style or the
                                                        // series.
                                                        if (falling == HiLoData.FillFalling)
                                                            color = pen.Color;
                                                        else if (HiLoData.FillTransparent)
                                                            color = Color.Transparent;
                                                        else
                                                            color = (pointStyle != null) ? pointStyle.SymbolStyle.Color : series.SymbolStyle.Color;
                                                        // When open equals close the body has zero height,
                                                        // so a horizontal line across its width is drawn
                                                        // instead of a box.
                                                        if (bRectD.Height == 0)
                                                            pPath.DrawSegment(pen, bRectD.Left, bRectD.Top, bRectD.Right, bRectD.Top);
                                                        else
                                                        {
                                                            Brush brush = null;
                                                            // The handler's brush is used only for pen-coloured
                                                            // candles. Brushes made here are disposed after
                                                            // drawing, while e.Brush is left to the event's own
                                                            // disposal.
                                                            if (e.Brush != null && falling == HiLoData.FillFalling)
                                                                brush = e.Brush;
                                                            else
                                                                brush = new SolidBrush(color);
                                                            pPath.DrawBox(pen, brush, bRectD);
                                                            if ((e.Brush == null) || falling != HiLoData.FillFalling)
                                                                brush.Dispose();
                                                        }
                                                    }
                                                }
                                            }
                                            else
                                            {
                                                if (recPath != null)
                                                {
                                                    // In path mode the stem and ticks are built in
                                                    // pixels and painted later by Sizer.
                                                    DrawHiLoWithPath(recPath, pen, series, pt, sX, sY, oX, oY);
                                                }
                                                else
                                                {
                                                    // draw the line
                                                    pPath.DrawSegment(pen, pt[0], pt[1], pt[0], pt[2]);
                                                    // With poff 0.75 and FullWidth, open runs from
                                                    // X+0.75 to X-0.75 and close from X-0.75 to X+0.75.
                                                    // Without FullWidth, open runs from X to X-0.75 and
                                                    // close from X to X+0.75.
                                                    if (isHiLoOpenClose)
                                                    {
                                                        double x1 = 0;
                                                        if ((!series.IsHole(pt[3])) && ShowOpen)
                                                        {
                                                            if (FullWidth)
                                                                x1 = poff;
                                                            pPath.DrawSegment(pen, pt[0] + x1, pt[3], pt[0] - poff, pt[3]);
                                                        }
                                                        if (!series.IsHole(pt[4]) && ShowClose)
                                                        {
                                                            if (FullWidth)
                                                                x1 = -poff;
                                                            pPath.DrawSegment(pen, pt[0] + x1, pt[4], pt[0] + poff, pt[4]);
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                        // restore the line properties 
                                        if (pointStyle != null)
                                        {
                                            // discard previous pen
                                            if (pen != null)
                                                pen.Dispose();
                                            // The series pen comes back for the next point, so a
                                            // point style affects only its own point.
                                            pen = oldPen;
                                        }
                                    }
                                    // discard pen
                                    if (pen != null)
                                        pen.Dispose();
                                }
                                e.DisposeOwnedObjects();
                            }
                        }
                        // Raised after default drawing, including for series that had no points or
                        // were not shown.
                        if (series.HasPostDrawHandlers)
                        {
                            series.RaisePostDraw(new PostDrawSeriesEventArgs(series, grfx));
                        }
                    }
                }
                // show the paint objects
                if (recPath != null)
                {
                    // All collected fills are painted once every series has been processed, and
                    // the collection is then disposed.
                    Sizer.Draw(grfx, recPath);
                    recPath.Dispose();
                }
                // draw line path
                pPath.Flush();
            }
            else
            {
                tf.SetTransform(IsInverted, xAxis.PixelsPerUnit, yAxis.PixelsPerUnit, xAxis.PixelOffset, yAxis.PixelOffset);
            }
            // The clip goes back to the whole canvas for the second pass of trend lines and
            // functions.
            grfx.SetClip(Canvas.Bounds);
            // draw tredlines
            chData.TrendsList.DrawFilteredTrendLines(grfx, Group, true);
            chData.FunctionsList.PaintByDataMode(grfx, true);
            // restore graphics state
            grfx.Restore(state);
        }
    }

    /// <summary>
    /// Builds one pixel-space path for a high-low bar with optional ticks and adds it as a
    /// pen-coloured PathFill if it overlaps PlotBounds; otherwise the path is disposed.
    /// </summary>
    private void DrawHiLoWithPath(FillCollection path, Pen pen, ChartDataSeries series, double[] pt, double sX, double sY, double oX, double oY)
    {
        // high holds the X pixel position, while mid and low are the pixel positions of pt[1] and
        // pt[2].
        float high = (float)(pt[0] * sX + oX);
        float mid = (float)(pt[1] * sY + oY);
        float low = (float)(pt[2] * sY + oY);
        float width = Sizer.ScaleForBounds(pen.Width);
        GraphicsPath hilo = new GraphicsPath();
        // The stem is a rectangle one scaled pen width wide, centred on X. If it is taller than
        // the edge width it is shortened by half that width at each end; e.g. 40 px with edge
        // width 2 becomes 38 px.
        RectangleF rf = new RectangleF(high - 0.5f * width, Math.Min(mid, low), width, Math.Abs(low - mid));
        float minHeight = Sizer.ScaleForBounds(Sizer.EdgeWidth);
        if (rf.Height > minHeight)
            rf.Inflate(0, -minHeight * 0.5f);
        // Inverted charts swap X with Y and width with height, so the bar lies horizontally.
        if (IsInverted)
            rf = new RectangleF(rf.Y, rf.X, rf.Height, rf.Width);
        // Zero sizes become one pixel so that a bar whose high equals its low still yields a
        // visible path.
        if (rf.Height == 0) rf.Height = 1.0f;
        if (rf.Width == 0) rf.Width = 1.0f;
        hilo.AddRectangle(rf);

        PathFill rinfo = new PathFill(pen.Color);
        if (isHiLoOpenClose)
        {
            // With a negative X scale the one-sided open tick extends right of the stem in pixels
            // and the close tick left; otherwise open goes left and close right. FullWidth ticks
            // span markerSize on both sides.
            bool inverted = sX < 0;
            rinfo.Closed = true;
            float markerSize = Sizer.ScaleForBounds(series.SymbolStyle.Size);
            if (!series.IsHole(pt[3]) && ShowOpen) // Show Open tic
            {
                // Each tick is pen-width thick, centred on the pixel position of its value.
                float toc = (float)(pt[3] * sY + oY);
                if (inverted)
                    rf = new RectangleF(FullWidth ? high - markerSize : high, toc - 0.5f * width, FullWidth ? markerSize * 2 : markerSize, width);
                else
                    rf = new RectangleF(high - markerSize, toc - 0.5f * width, FullWidth ? markerSize * 2 : markerSize, width);
                if (IsInverted)
                    rf = new RectangleF(rf.Y, rf.X, rf.Height, rf.Width);
                hilo.AddRectangle(rf);
            }
            if (!series.IsHole(pt[4]) && ShowClose) // Show Close tic
            {
                float tic = (float)(pt[4] * sY + oY);
                if (inverted)
                    rf = new RectangleF(high - markerSize, tic - 0.5f * width, FullWidth ? markerSize * 2 : markerSize, width);
                else
                    rf = new RectangleF(FullWidth ? high - markerSize : high, tic - 0.5f * width, FullWidth ? markerSize * 2 : markerSize, width);
                if (IsInverted)
                    rf = new RectangleF(rf.Y, rf.X, rf.Height, rf.Width);
                hilo.AddRectangle(rf);
            }
        }
        // The whole path's bounds are tested; Intersect returns Empty when there is no overlap
        // with the plot.
        RectangleF rectpath = hilo.GetBounds();
        if (RectangleF.Intersect(rectpath, PlotBounds) != RectangleF.Empty)
        {
            rinfo.Path = hilo;
            rinfo.Bounds = PlotBounds;
            path.Add(rinfo);
        }
        else
        {
            hilo.Dispose();
        }
    }
    /// <summary>
    /// Builds a candle as pixel-space rectangles: two wicks and a body, filled in the pen colour,
    /// plus an inner fill when the body colour differs. The same high/low swap as in Render is
    /// applied to pt.
    /// </summary>
    private void DrawCandleWith3D(FillCollection path, Pen pen, ChartDataSeries series, PointStyle pointStyle, double[] pt, double sX, double sY, double oX, double oY)
    {
        bool falling = pt[4] < pt[3];
        double temp = 0;
        if (pt[1] < pt[2])
        {
            temp = pt[1];
            pt[1] = pt[2];
            pt[2] = temp;
        }
        float high = (float)(pt[0] * sX + oX);
        float highTop = (float)(pt[1] * sY + oY);
        float noHighTop = (float)(pt[2] * sY + oY);
        float open = (float)(pt[3] * sY + oY);
        float close = (float)(pt[4] * sY + oY);
        GraphicsPath candle = new GraphicsPath();

        // width is half the scaled pen width; the wick rectangles are 2 * width wide, so a full
        // pen width centred on X.
        float width = Sizer.ScaleForBounds(pen.Width * 0.5f);
        // stem
        bool isH = IsInverted;

        if (falling)
        {
            // Passing isH swaps the axes for inverted charts inside AddRectangleF.
            this.AddRectangleF(candle, new RectangleF(high - width, Math.Min(highTop, open), width * 2, Math.Abs(open - highTop)), isH);
            this.AddRectangleF(candle, new RectangleF(high - width, Math.Min(noHighTop, close), width * 2, Math.Abs(close - noHighTop)), isH);
        }
        else
        {
            this.AddRectangleF(candle, new RectangleF(high - width, Math.Min(highTop, close), width * 2, Math.Abs(close - highTop)), isH);
            this.AddRectangleF(candle, new RectangleF(high - width, Math.Min(noHighTop, open), width * 2, Math.Abs(open - noHighTop)), isH);
        }
        // border
        Color color;
        if (falling == HiLoData.FillFalling)
            color = pen.Color;
        else if (HiLoData.FillTransparent)
            color = Color.Transparent;
        else
            color = (pointStyle != null) ? pointStyle.SymbolStyle.Color : series.SymbolStyle.Color;


        // factorSize is half the body width; if ScaleForBounds returns 8, the body spans X-4 to
        // X+4.
        float factorSize = Sizer.ScaleForBounds(series.SymbolStyle.Size) * 0.5f;
        RectangleF rectf = new RectangleF(high - factorSize, Math.Min(open, close), factorSize * 2, Math.Abs(open - close));

        // The body is swapped here directly, so the calls below use the non-inverting overload and
        // do not swap it twice.
        if (isH)
            rectf = new RectangleF(rectf.Y, rectf.X, rectf.Height, rectf.Width);

        // A transparent body adds an outer and an inner rectangle inset by 1.5 * width, and
        // GraphicsPath's default alternate fill mode leaves a hollow frame. For example, 8 x 20
        // with width 1 gives a 5 x 17 inner rectangle.
        if (color == Color.Transparent)
        {
            this.AddRectangleF(candle, rectf);
            rectf.Inflate(-1.5f * width, -1.5f * width);
            if (rectf.Width > 0 && rectf.Height > 0)
                candle.AddRectangle(rectf); // on change color direction
        }
        else
            this.AddRectangleF(candle, rectf);

        // The wicks and the body or frame are filled in the pen colour. A path outside PlotBounds
        // is not added and ReleaseClip is called on its fill.
        PathFill rinfo = new PathFill(pen.Color, candle);
        RectangleF rectpath = candle.GetBounds();
        if (RectangleF.Intersect(rectpath, PlotBounds) != RectangleF.Empty)
        {
            rinfo.Bounds = PlotBounds;
            path.Add(rinfo);
        }
        else
        {
            rinfo.ReleaseClip();
        }
        // A body colour that differs from the pen colour and is not transparent gets its own
        // PathFill, inset by 1.5 * width within the pen-coloured body.
        if (color != pen.Color && color != Color.Transparent)
        {
            rectf.Inflate(-1.5f * width, -1.5f * width);
            if (RectangleF.Intersect(rectf, PlotBounds) != RectangleF.Empty)
            {
                candle = new GraphicsPath();
                this.AddRectangleF(candle, rectf);
                PathFill ri = new PathFill(color, candle);
                ri.Bounds = PlotBounds;
                path.Add(ri);
            }
        }
    }

    /// <summary>
    /// Adds the rectangle as given, without swapping the axes.
    /// </summary>
    private void AddRectangleF(GraphicsPath path, RectangleF r)
    {
        AddRectangleF(path, r, false);
    }

    /// <summary>
    /// Zero or negative sizes become a one-pixel span centred on the original edge; e.g. width 0 at
    /// X 10 becomes 9.5 to 10.5.
    /// </summary>
    private void AddRectangleF(GraphicsPath path, RectangleF r, bool inverted)
    {
        if (inverted)
            r = new RectangleF(r.Y, r.X, r.Height, r.Width);

        if (r.Width <= 0)
        {
            r.X -= 0.5f;
            r.Width = 1f;
        }
        if (r.Height <= 0)
        {
            r.Y -= 0.5f;
            r.Height = 1f;
        }
        path.AddRectangle(r);
    }
    // draw path
    private class PathPainter
    {

        // graphics to draw
        private Graphics _grfx;
        // info
        internal BarGeometryBuilder shapeLayer;

        // constructor

        public PathPainter(Graphics grfx, BarGeometryBuilder d3)
        {
            _grfx = grfx;
            shapeLayer = d3;
        }
        // draw line
        public void DrawSegment(Pen pen, double x0, double y0, double x1, double y1)
        {
            // A null pen draws nothing.
            if (pen == null) return;
            // point array
            DataPoint[] pts = new DataPoint[] { new DataPoint(x0, y0), new DataPoint(x1, y1) };
            if (shapeLayer != null)
            {
                // The points are converted from data units to pixels in place before the line is
                // drawn.
                shapeLayer.TransformPointDs(pts);
            }
            // draw lines
            _grfx.DrawLine(pen, (float)pts[0].X, (float)pts[0].Y, (float)pts[1].X, (float)pts[1].Y);
        }
        public void DrawBox(Pen pen, Brush brush, AxisRangePair rectd)
        {
            // The box is converted to pixels and skipped if it has no positive area; the fill is
            // done before the outline so the border is not covered.
            RectangleF r = shapeLayer.TransformRectangle(rectd).ToRectangleF();
            if (r.Width > 0 && r.Height > 0)
            {
                if (brush != null)
                    _grfx.FillRectangle(brush, r.X, r.Y, r.Width, r.Height);
                if (pen != null)
                    _grfx.DrawRectangle(pen, r.X, r.Y, r.Width, r.Height);
            }
        }

        public void Flush()
        {
            // Render calls this once after all series to reset the geometry builder.
            if (shapeLayer != null)
                shapeLayer.Reset();
        }

    }
}
