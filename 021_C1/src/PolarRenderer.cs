/*
 * Draws the data series of a polar chart group. Each point's X value is used as an angle and its Y
 * value as a radius; the pair is turned into Cartesian coordinates, mapped to pixels and drawn as
 * lines, curves and symbols inside an elliptical clip. Render first resets Group.Plot, then
 * installs a new CircularSeriesBase. It walks the series in list order and raises the per-series
 * events around each one. When the group is stacked, every series passes through one shared
 * SeriesMerger, so later series plot accumulated values. With SuppressFills set, paths and symbols
 * are queued in a FillCollection and painted through Sizer at the end.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;

using C1.Win.C1Chart;

using C1.Win.C1ChartBase;


/// <summary>
/// Overrides DrawAlarmZones and Render of SeriesRenderer. It relies on the base for Layout, Canvas,
/// Group, Sizer, CreateTransform and ToPixelIntPair.
/// </summary>
[TypeConverter(typeof(C1.Win.C1ChartBase.c1ChartTypeConverter))]
internal class PolarRenderer : SeriesRenderer
{
    public PolarRenderer(ChartPanel panel, ChartGroup group)
        : base(panel, group)
    {
    }

    /// <summary>
    /// Passes through the owning group's chart type; nothing in this class reads it.
    /// </summary>
    internal Chart2DTypeEnum ChartType
    {
        get
        {
            return this.Group.ChartType;
        }
    }

    /// <summary>
    /// Alarm zones go through the same circular routine the radar renderer uses, so both chart
    /// kinds shade zones the same way.
    /// </summary>
    public override void DrawAlarmZones(Graphics g, Rectangle bounds)
    {
        base.DrawRadarAlarmZones(g, bounds);
    }

    public override void Render(Graphics g, Rectangle bounds)
    {
        // Clearing the plot first means an invisible canvas or a skipped layout leaves no plot
        // object from an earlier render on the group.
        this.Group.Plot = null;
        if (this.Canvas.Visible)
        {
            ChartAxis pl = this.Layout.PrimaryXAxis;
            ChartAxis pl2 = this.Layout.PrimaryYAxis;

            // Make sure the layout was performed
            if (pl.CircularSettings == null)
            {
                // Returning here happens before g.Save, so the graphics state needs no restore on
                // this path.
                return;
            }

            // Every clip change below is undone by the single g.Restore(gs) at the end of the
            // visible branch.
            GraphicsState gs = g.Save();

            ChartData cd = this.Group.ChartData;
            // Symbol drawing and per-point style lookups happen only when some point style exists
            // or highlighting can activate. With neither, a series without a symbol shape draws
            // lines only.
            bool bPointStyles = (cd.PointStylesList.Count > 0) || cd.HighLight.HasActivation;

            // Clip the chart to the chart's boundaries
            GraphicsPath gpClip = new GraphicsPath();
            // Lines and curves are clipped to the ellipse inscribed in the plot rectangle, so
            // anything beyond the outer ring is cut off.
            gpClip.AddEllipse(pl.PlotRectangle);
            g.SetClip(gpClip);
            gpClip.Dispose();
            gpClip = null;

            // The plot object is stored on the group before any series is drawn. In stacked mode
            // it also collects the visible stacked points through AddExtraPoint.
            CircularSeriesBase plot = new CircularSeriesBase(this.Canvas, this.Group);
            this.Group.Plot = plot;

            if (cd.SeriesList.Count > 0)
            {
                // These four values are the axes' PixelsPerUnit and PixelOffset. CreateTransform
                // uses them to map the Cartesian coordinates computed below to pixels.
                double startRadians = pl.PixelsPerUnit;
                double offsetRadians = pl2.PixelsPerUnit;

                double startPixels = pl.PixelOffset;
                double offsetPixels = pl2.PixelOffset;

                BarGeometryBuilder pc = this.CreateTransform(startRadians, offsetRadians, startPixels, offsetPixels, false);

                // A null StackList means no stacking; one merger is shared by all series so each
                // adds onto the totals of those drawn before it.
                SeriesMerger StackList = null;
                if (this.Group.Stacked)
                {
                    StackList = new SeriesMerger();
                }

                // Starts at -1 so the first counted series gets index 0.
                int iColor = -1;
                // hMin and hMax bound the radial axis; a value's distance from hMin (or from hMax
                // when reversed) becomes its radius.
                double hMax = pl2.Maximum;
                double hMin = pl2.Minimum;

                // A reversed X axis flips the sign of the vertical coordinate; a reversed Y axis
                // measures the radius down from hMax.
                bool bMirrored = pl.Reversed;
                bool bInvert = pl2.Reversed;

                // When non-null, all strokes and symbols are queued here instead of drawn, then
                // painted together after the loop.
                FillCollection SuperPlotDescriptor = this.SuppressFills ? new FillCollection() : null;
                foreach (ChartDataSeries current in cd.SeriesList)
                {
                    // Nothing in this loop sets this to true, so the drawing block below is always
                    // entered.
                    bool onlySizeEvent = false;

                    // Call the DrawSeries event to see if this should be drawn here
                    if ((!current.HasDrawHandlers) || (!current.RaiseDraw(new DrawSeriesEventArgs(current, g))))
                    {
                        // iColor advances only for series that no DrawSeries handler took over. A
                        // series whose handler returns true therefore shifts the index of every
                        // later series by one.
                        iColor++;
                        if (current.PointData.Length > 0)
                        {
                            // Series with any other Display value are skipped, but PostDraw is
                            // still raised for them.
                            if ((current.Display == SeriesDisplayEnum.Show) ||
                                (current.Display == SeriesDisplayEnum.ExcludeHoles))
                            {
                                Pen currentPen = null;
                                // Tracks whether this method created the pen and must dispose it.
                                // A pen handed over by the event args belongs to them.
                                bool bCustomPen = true;
                                FitTypeEnum fitType = current.FitType;

                                // Fire the draw data series event
                                DrawDataSeriesEventArgs drawDataSeriesArgs = new DrawDataSeriesEventArgs(this.GroupIndex, iColor, this.PlotBounds);
                                this.HostControl.OnDrawDataSeries(current, drawDataSeriesArgs);
                                // Precedence is event brush (wrapped in a new pen of the series
                                // thickness), then event pen, then the series point style, then
                                // the series line style.
                                if (drawDataSeriesArgs.Brush != null)
                                {
                                    currentPen = new Pen(drawDataSeriesArgs.Brush, (float)current.LineStyle.Thickness);
                                }
                                else if (drawDataSeriesArgs.Pen != null)
                                {
                                    currentPen = drawDataSeriesArgs.Pen;
                                    bCustomPen = false;
                                }
                                else
                                {
                                    // The point-style lookup uses iColor, the running count of
                                    // drawn series, rather than the position in SeriesList.
                                    PointStyle ps = cd.PointStylesList.GetSeriesStyle(iColor);
                                    if (ps != null)
                                    {
                                        currentPen = ps.LineStyle.CreatePen();
                                    }
                                    else
                                    {
                                        currentPen = current.LineStyle.CreatePen();
                                    }
                                }

                                Marker ss = null;
                                // A marker is built only when the series has a symbol shape; it is
                                // released after the series is drawn.
                                if (current.SymbolStyle.Shape != SymbolShapeEnum.None)
                                {
                                    ss = new Marker((SymbolShape)current.SymbolStyle.Shape,
                                        current.SymbolStyle.Color, current.SymbolStyle.Size, (Matrix)null);

                                    Color outlineColor = current.SymbolStyle.OutlineColor;
                                    // The outline is copied only when an outline color is set;
                                    // otherwise the marker keeps its default outline.
                                    if (!outlineColor.IsEmpty)
                                    {
                                        ss.OutlineColor = current.SymbolStyle.OutlineColor;
                                        ss.OutlineWidth = current.SymbolStyle.OutlineWidth;
                                    }
                                }

                                // Loop through each entry and draw to the screen
                                SegmentList ppw = new SegmentList(cd.Hole, current.PointData.GetPoints());
                                // ExcludeHoles sets RemoveNaN, which is passed to SegmentList
                                // before segments are built.
                                ppw.RemoveNaN = (current.Display == SeriesDisplayEnum.ExcludeHoles);
                                ppw.HasIndexMaps = bPointStyles;

                                // In stacked mode, only the first segment, ppw[0], is merged into
                                // the running totals together with its flags. The list is then
                                // rebuilt from the merger's accumulated points.
                                if (StackList != null)
                                {
                                    ppw.ZeroValues = true;
                                    ppw.HasFlagMaps = true;
                                    ppw.BuildSegments();
                                    // The rebuilt list is a new object, so the hole setting is
                                    // carried across by hand.
                                    bool saveHole = ppw.RemoveNaN;
                                    StackList.MergeSeries(ppw[0], false, ppw.GetFlags(0));

                                    ppw = new SegmentList(cd.Hole, StackList.Points);
                                    ppw.RemoveNaN = saveHole;
                                    ppw.HasIndexMaps = bPointStyles;
                                }

                                // Splits the points into the segments enumerated below; each
                                // segment is drawn as its own path.
                                ppw.BuildSegments();

                                int j = 0;
                                if (!onlySizeEvent)
                                {
                                    // Each pts array is converted in place from data values to
                                    // Cartesian coordinates.
                                    foreach (DataPoint[] pts in ppw)
                                    {
                                        Int32 count = pts.Length;

                                        // Calculate the points to use
                                        if (StackList != null)
                                        {
                                            // Only stacked points that the merger marks visible
                                            // are handed to the plot object. The same mask later
                                            // filters symbols.
                                            bool[] showList = StackList.GetVisibilityMask();

                                            for (j = 0; j < count; j++)
                                            {
                                                if (showList[j])
                                                {
                                                    plot.AddExtraPoint(iColor, pts[j]);
                                                }
                                            }
                                        }

                                        // Flags points whose value lies outside the radial range.
                                        // Flagged points still join the line but get no symbol.
                                        bool[] bHighlight = (bool[])Array.CreateInstance(typeof(bool), count);
                                        bHighlight.Initialize();
                                        for (j = 0; j < count; j++)
                                        {
                                            // StartAngle rotates every point by the same amount
                                            // before the conversion below.
                                            double x = pts[j].X + pl.StartAngle;
                                            double y;
                                            // Example: with hMin 0 and hMax 10, a value of 3 gives
                                            // radius 3, or radius 7 when the axis is reversed.
                                            if (bInvert)
                                            {
                                                y = hMax - pts[j].Y;
                                            }
                                            else
                                            {
                                                y = pts[j].Y - hMin;
                                            }

                                            // Converts the angle to radians only when the group's
                                            // angles are in degrees, since Math.Cos and Math.Sin
                                            // take radians.
                                            x = this.Group.Polar.ToRadiansIfDegrees(x);

                                            // The test uses the absolute value, so a value of -12
                                            // with hMax 10 is flagged.
                                            bHighlight[j] = (Math.Abs(pts[j].Y) > hMax || (Math.Abs(pts[j].Y) < hMin));
                                            // Example: radius 5 at 90 degrees gives X = 5·cos(π/2)
                                            // ≈ 0 and Y = -5·sin(π/2) = -5.
                                            pts[j].X = (y * Math.Cos(x));
                                            pts[j].Y = (-(y * Math.Sin(x)));

                                            // Mirroring negates the vertical coordinate,
                                            // reflecting the plot about the horizontal axis.
                                            if (bMirrored)
                                            {
                                                pts[j].Y = -pts[j].Y;
                                            }
                                        }

                                        // Maps the Cartesian coordinates to pixels using the scale
                                        // and offsets passed to CreateTransform.
                                        PointF[] pta = pc.TransformToPointFs(pts);

                                        Int32 ptcount = pts.Length;
                                        // A single point can't form a line, so one-point segments
                                        // get symbols only.
                                        if ((ptcount > 1) && (currentPen != null))
                                        {
                                            GraphicsPath lines = new GraphicsPath();

                                            // A spline needs at least 3 points and a Bezier at
                                            // least 4; shorter segments fall back to straight
                                            // lines.
                                            bool doTransition = ((fitType == FitTypeEnum.Spline) && ptcount < 3) ||
                                                ((fitType == FitTypeEnum.Beziers) && ptcount < 4);


                                            if (((fitType == FitTypeEnum.Line) | doTransition))
                                            {
                                                lines.AddLines(pta);
                                            }
                                            else if (fitType == FitTypeEnum.Spline)
                                            {
                                                lines.AddCurve(pta);
                                            }
                                            else if (fitType == FitTypeEnum.Beziers)
                                            {
                                                //if the number of points used for the Beziers fit type is not a multiple
                                                // of 3+1, then we need to just draw line segments for the "extra" points.
                                                Int32 nPts = pta.Length;
                                                // The result has the form 3k+4, which is a 3n+1
                                                // count as GraphicsPath.AddBeziers requires. The
                                                // points past that count are joined with straight
                                                // lines.
                                                Int32 beziersPts = (this.ToPixelIntPair(nPts - 4, 3) * 3) + 4;
                                                Int32 linesPts = (nPts - beziersPts);
                                                if (beziersPts > 0)
                                                {
                                                    PointF[] beziersArr = (PointF[])Array.CreateInstance(typeof(PointF), beziersPts);
                                                    for (j = 0; j < beziersPts; j++)
                                                    {
                                                        beziersArr[j] = pta[j];
                                                    }
                                                    lines.AddBeziers(beziersArr);

                                                    // When extra points remain, the Bezier part is drawn
                                                    // directly here, before the path is swapped for a
                                                    // new one.
                                                    if (linesPts > 0)
                                                    {
                                                        g.DrawPath(currentPen, lines);
                                                        lines.Dispose();
                                                        lines = new GraphicsPath();

                                                        // One extra slot holds the last Bezier end point, so
                                                        // the line continues from it. For example, with 9
                                                        // points of which 7 are Bezier points, the line
                                                        // array holds indices 6, 7 and 8.
                                                        beziersArr = (PointF[])Array.CreateInstance(typeof(PointF), linesPts + 1);
                                                        int index = 0;
                                                        for (j = beziersPts - 1; j < nPts; j++)
                                                        {
                                                            beziersArr[index] = pta[j];
                                                            index++;
                                                        }
                                                        lines.AddLines(beziersArr);
                                                    }
                                                }
                                            }

                                            // In queued mode the path is handed to the
                                            // CurvePainter instead of being disposed here. The
                                            // painter captures the current elliptical clip.
                                            if (SuperPlotDescriptor != null)
                                            {
                                                CurvePainter gpd = new CurvePainter(currentPen.Color,
                                                    lines, this.Sizer.ScaleForBounds(currentPen.Width), g.Clip);

                                                // Straight-line fits and curves of fewer than 4
                                                // points are marked closed.
                                                gpd.Closed = (fitType == FitTypeEnum.Line || pta.Length < 4);

                                                SuperPlotDescriptor.Add(gpd);
                                            }
                                            else
                                            {
                                                // Immediate drawing owns the path, so it is disposed
                                                // right after use.
                                                g.DrawPath(currentPen, lines);
                                                lines.Dispose();
                                            }
                                        }

                                        // Symbols are drawn when the series has a marker or any
                                        // point style could apply.
                                        if (ss != null || bPointStyles)
                                        {
                                            // Graphics.Clip returns a copy, so it can be restored
                                            // below and then disposed. Switching to the canvas
                                            // bounds keeps markers on the outer ring from being
                                            // cut by the ellipse.
                                            Region clip = g.Clip;
                                            g.SetClip(this.Canvas.Bounds);
                                            bool[] pshow = null;
                                            if (StackList != null)
                                            {
                                                pshow = StackList.GetVisibilityMask();
                                            }

                                            int[] pInds = null;

                                            if (bPointStyles)
                                            {
                                                // Maps each point in this segment back to its
                                                // original index, so per-point styles match the
                                                // right data point.
                                                pInds = ppw.GetIndexMap(pts);
                                            }

                                            for (j = 0; j < count; j++)
                                            {
                                                if ((pshow == null) || (pshow[j]))
                                                {
                                                    if (!bHighlight[j])
                                                    {
                                                        // A per-point style overrides the series marker; the
                                                        // series is located by its position in SeriesList.
                                                        PointStyle rs = (pInds != null) ? cd.PointStylesList.FindPointStyle(cd.SeriesList.IndexOf(current), pInds[j]) : null;
                                                        if (SuperPlotDescriptor != null)
                                                        {
                                                            if (rs != null)
                                                            {
                                                                SuperPlotDescriptor.Add(
                                                                    new SymbolPainter(rs.SymbolStyle.Color, pta[j], rs.SymbolStyle.Shape,
                                                                    this.Sizer.ScaleForBounds(rs.SymbolStyle.Size)));
                                                            }
                                                            else if (ss != null)
                                                            {
                                                                SuperPlotDescriptor.Add(
                                                                    new SymbolPainter(ss.MarkerColor, pta[j], current.SymbolStyle.Shape,
                                                                        this.Sizer.ScaleForBounds(ss.Size)));
                                                            }
                                                        }
                                                        else
                                                        {
                                                            if (rs != null)
                                                            {
                                                                rs.DrawSymbol(g, pta[j]);
                                                            }
                                                            else if (ss != null)
                                                            {
                                                                ss.Draw(g, pta[j]);
                                                            }
                                                        }
                                                    }
                                                }
                                            }

                                            g.SetClip(clip, CombineMode.Replace);
                                            clip.Dispose();
                                        }
                                    } // Loop through hole values
                                }

                                // Marker resources are per series and are freed as soon as the
                                // series is done.
                                if (ss != null)
                                {
                                    ss.ReleaseResources();
                                    ss = null;
                                }

                                // Only pens created here are disposed; an event pen is left to its
                                // owner.
                                if (currentPen != null && bCustomPen)
                                {
                                    currentPen.Dispose();
                                }

                                // Lets the event args release whatever objects they created for
                                // this series.
                                drawDataSeriesArgs.DisposeOwnedObjects();
                            }
                        } // If any data to plot

                        // Fire the PostDrawSeries event
                        if (current.HasPostDrawHandlers && !onlySizeEvent)
                        {
                            // PostDraw fires for every series that reached this block, including
                            // those with no points or a hidden display.
                            current.RaisePostDraw(new PostDrawSeriesEventArgs(current, g));
                        }
                    }
                }// Loop through series to plot

                // All queued strokes and symbols are painted in one pass, then the collection is
                // disposed along with the paths it holds.
                if (SuperPlotDescriptor != null)
                {
                    this.Sizer.Draw(g, SuperPlotDescriptor);
                    SuperPlotDescriptor.Dispose();
                }

                // The transform is reset once, after every series has used it.
                pc.Reset();
            } // Any data to plot

            // Restores the clip and other state saved before drawing began.
            g.Restore(gs);
        }
    }
}
