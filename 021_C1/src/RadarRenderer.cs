/*
 * Draws the data series of a radar chart group as closed outlines or filled polygons whose
 * vertices sit at evenly spaced category angles. Category values come from a PieSliceGroups over
 * the chart data, accumulated across series when the group is stacked. One DataPoint array is
 * refilled for each series. Series go from last to first; each is compacted to its present
 * categories, split at holes, converted from polar to Cartesian coordinates and drawn. Unfilled
 * series also get a segment joining the end back to the start. With SuppressFills set, drawing is
 * queued in a FillCollection.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;

using C1.Win.C1Chart;

using C1.Win.C1ChartBase;


/// <summary>
/// Overrides DrawAlarmZones and Render of SeriesRenderer, relying on the base for Layout, Canvas,
/// Group, Sizer, CreateTransform, ApplyOutline and DrawSymbol.
/// </summary>
[TypeConverter(typeof(C1.Win.C1ChartBase.c1ChartTypeConverter))]
internal class RadarRenderer : SeriesRenderer
{
    public RadarRenderer(ChartPanel panel, ChartGroup group)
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
    /// Uses the shared circular alarm-zone routine, the same one the polar renderer calls.
    /// </summary>
    public override void DrawAlarmZones(Graphics g, Rectangle bounds)
    {
        base.DrawRadarAlarmZones(g, bounds);
    }

    public override void Render(Graphics g, Rectangle bounds)
    {
        // Cleared up front so a hidden canvas or a missing layout leaves no plot object from an
        // earlier render on the group.
        this.Group.Plot = null;
        if (this.Canvas.Visible)
        {
            ChartAxis pl = this.Layout.PrimaryXAxis;
            ChartAxis pl2 = this.Layout.PrimaryYAxis;

            // Make sure the layout was performed
            if (pl.CircularSettings == null)
            {
                // This early return comes before g.Save, so no restore is needed on this path.
                return;
            }

            // All clip changes below are undone by the g.Restore(gs) at the end.
            GraphicsState gs = g.Save();

            ChartData cd = this.Group.ChartData;
            // Per-point style lookups and symbol drawing run only when point styles exist or
            // highlighting can activate.
            bool bPointStyles = (cd.PointStylesList.Count > 0) || cd.HighLight.HasActivation;

            // Clip the chart to the chart's boundaries
            GraphicsPath gpClip = new GraphicsPath();
            // Outlines and fills are clipped to the ellipse inscribed in the plot rectangle.
            gpClip.AddEllipse(pl.PlotRectangle);
            g.SetClip(gpClip);
            gpClip.Dispose();
            gpClip = null;

            // The category-aware plot object is stored on the group before drawing. In stacked
            // mode it receives the category map, and in filled mode it collects pending point
            // data.
            CircularCategorySeries plot = new CircularCategorySeries(this.Canvas, this.Group);
            this.Group.Plot = plot;

            if (cd.SeriesList.Count > 0)
            {
                // The axes' PixelsPerUnit and PixelOffset values feed CreateTransform, which maps
                // Cartesian coordinates to pixels.
                double startRadians = pl.PixelsPerUnit;
                double offsetRadians = pl2.PixelsPerUnit;

                double startPixels = pl.PixelOffset;
                double offsetPixels = pl2.PixelOffset;

                BarGeometryBuilder pc = this.CreateTransform(startRadians, offsetRadians, startPixels, offsetPixels, false);

                // The radial range: a value's radius is its distance from hMin, or from hMax when
                // the Y axis is reversed.
                double hMax = pl2.Maximum;
                double hMin = pl2.Minimum;

                // A reversed X axis negates the horizontal coordinate of every point.
                bool bMirrored = pl.Reversed;
                bool bInvert = pl2.Reversed;

                bool bFilled = this.Group.Radar.Filled;
                // Groups the chart data by category. Accumulate turns each category's values into
                // running totals across series, and the plot object receives this map to read them
                // back.
                PieSliceGroups RadarFill = new PieSliceGroups(cd);
                if (this.Group.Stacked)
                {
                    RadarFill.Accumulate();
                    plot.SetCategoryMap(RadarFill);
                }

                // The category count sets the number of spokes; every series is laid out on the
                // same spokes.
                int iDataSeriesMax = RadarFill.Count;
                // Example: a 360-degree sweep over 4 categories gives a 90-degree step, converted
                // to π/2 radians when angles are in degrees.
                double radStep = pl.CircularSettings.ToRadiansIfDegrees(pl.SweepAngle / iDataSeriesMax);
                // Adding π/2 puts category 0 a quarter turn from the configured start angle.
                double startRadianRad = pl.CircularSettings.GetStartRadians() + Math.PI / 2;

                // Create a single set of points since StackOverlap points will calculate a single point for the whole
                // group.
                DataPoint[] cp = new DataPoint[iDataSeriesMax];
                // Only filled radars record pending point data on the plot object.
                if (bFilled)
                {
                    plot.Pending = new ArrayList();
                }

                // Checked once, so DrawDataSeriesEventArgs are built only when a handler is
                // attached.
                bool bUseDrawDSEvent = this.HostControl.HasDrawDataSeriesHandlers;

                // Loop through each series to draw the data...note that we draw them in
                // backwards order to properly draw the stacked data
                FillCollection SuperPlotDescriptor = this.SuppressFills ? new FillCollection() : null;
                // Walks the list from last to first; si stays the real SeriesList index and is
                // used for the style and category lookups.
                for (int si = cd.SeriesList.Count - 1; si >= 0; si--)
                {
                    ChartDataSeries current = cd.SeriesList[si];
                    bool onlySizeEvent = false;

                    // Call the DrawSeries event to see if this should be drawn here
                    if (current.HasDrawHandlers)
                    {
                        // A true result from the DrawSeries handler sets onlySizeEvent, which
                        // skips all drawing for this series while PostDraw is still raised.
                        onlySizeEvent = current.RaiseDraw(new DrawSeriesEventArgs(current, g));
                    }

                    if (current.PointData.Length > 0)
                    {
                        // Series with any other Display value draw nothing but still raise
                        // PostDraw.
                        if ((current.Display == SeriesDisplayEnum.Show) ||
                            (current.Display == SeriesDisplayEnum.ExcludeHoles))
                        {
                            FitTypeEnum fitType = current.FitType;

                            // Fire the draw data series event
                            DrawDataSeriesEventArgs drawDataSeriesArgs = null;
                            if (bUseDrawDSEvent)
                            {
                                // The event sees the real series index si, unlike the polar
                                // renderer's running count.
                                drawDataSeriesArgs = new DrawDataSeriesEventArgs(this.GroupIndex, si, this.PlotBounds);
                                this.HostControl.OnDrawDataSeries(current, drawDataSeriesArgs);
                            }

                            // Draw the series line
                            Pen currentPen = null;
                            bool bCustomPen = true;
                            Brush BrushFill = null;
                            // Precedence: a filled group with its own outline uses ApplyOutline.
                            // Otherwise an unfilled series uses the event brush as a new pen, then
                            // the event pen, then the point style, then the series line style. For
                            // a filled series the event brush is used for the fill instead.
                            if (bFilled && this.HasOwnOutline)
                            {
                                this.ApplyOutline(ref currentPen, current.FillStyle);
                            }
                            else if (!bFilled && drawDataSeriesArgs != null && drawDataSeriesArgs.Brush != null)
                            {
                                currentPen = new Pen(drawDataSeriesArgs.Brush, (float)current.LineStyle.Thickness);
                            }
                            else if (!bFilled && drawDataSeriesArgs != null && drawDataSeriesArgs.Pen != null)
                            {
                                currentPen = drawDataSeriesArgs.Pen;
                                // A pen from the event belongs to the event args, so it is not
                                // disposed here.
                                bCustomPen = false;
                            }
                            else
                            {
                                PointStyle ps = cd.PointStylesList.GetSeriesStyle(si);
                                if (ps != null)
                                {
                                    currentPen = ps.LineStyle.CreatePen();
                                }
                                else
                                {
                                    currentPen = current.LineStyle.CreatePen(true);
                                }
                            }

                            if (bFilled)
                            {
                                if (drawDataSeriesArgs != null && drawDataSeriesArgs.Brush != null)
                                {
                                    BrushFill = drawDataSeriesArgs.Brush;
                                }
                                else
                                {
                                    // Without an event brush, the fill brush comes from the series
                                    // fill style, sized to the plot bounds.
                                    BrushFill = current.FillStyle.GetBrush(this.PlotBounds);
                                }
                            }

                            Marker ss = null;
                            // Filled radars get no series marker; only per-point styles can still
                            // draw symbols on them.
                            if (current.SymbolStyle.Shape != SymbolShapeEnum.None && !bFilled)
                            {
                                ss = new Marker((SymbolShape)current.SymbolStyle.Shape, current.SymbolStyle.Color, current.SymbolStyle.Size, (Matrix)null);

                                if (!current.SymbolStyle.OutlineColor.IsEmpty)
                                {
                                    ss.OutlineColor = current.SymbolStyle.OutlineColor;
                                    ss.OutlineWidth = current.SymbolStyle.OutlineWidth;
                                }
                            }
                            int cpInd = 0;
                            int pInd = 0;
                            int iDataPoints = 0;

                            for (pInd = 0; pInd < iDataSeriesMax; pInd++)
                            {
                                // Looks up this series' entry in category pInd; a series with no
                                // value in that category leaves a gap.
                                PieSliceGroups.PointEntry ds = RadarFill.GetGroupAt(pInd).FindPoint(si);

                                if (ds == null)
                                {
                                    // DataPoint.Empty is treated as missing by the NaN test on X
                                    // further down, which drops it from the point list.
                                    cp[pInd] = DataPoint.Empty;
                                }
                                else
                                {
                                    // The angle is the category index times the step; for example,
                                    // category 2 with a π/2 step sits at π before the start offset
                                    // is added.
                                    cp[pInd].X = pInd * radStep;

                                    // In a filled radar, a hole value is replaced by hMin, or hMax
                                    // when reversed. Either way the radius is 0, so the polygon
                                    // passes through the centre.
                                    if (bFilled && (current.Display != SeriesDisplayEnum.ExcludeHoles) && current.IsHole(ds.Value) == true)
                                    {
                                        if (bInvert)
                                        {
                                            cp[pInd].Y = hMax;
                                        }
                                        else
                                        {
                                            cp[pInd].Y = hMin;
                                        }
                                    }
                                    else
                                    {
                                        cp[pInd].Y = ds.Value;
                                    }

                                    // Counts present categories, which sizes the compacted array
                                    // below.
                                    iDataPoints++;
                                }
                            }

                            //Build actual set of non null points
                            DataPoint[] cpWithoutNulls = new DataPoint[iDataPoints];
                            cpInd = 0;
                            for (pInd = 0; pInd < iDataSeriesMax; pInd++)
                            {
                                if (!Double.IsNaN(cp[pInd].X))
                                {
                                    cpWithoutNulls[cpInd].X = cp[pInd].X;
                                    cpWithoutNulls[cpInd].Y = cp[pInd].Y;
                                    cpInd++;
                                }
                            }

                            // When the hole value is 0, a category angle of exactly 0 is nudged to
                            // Double.Epsilon so it no longer equals the hole value. The angle
                            // change is negligible.
                            if (cd.Hole == 0)
                            {
                                for (int ii = 0; ii < cpWithoutNulls.Length; ii++)
                                {
                                    if (cpWithoutNulls[ii].X == 0)
                                    {
                                        cpWithoutNulls[ii].X = Double.Epsilon;
                                    }
                                }
                            }

                            // Splits the compacted points at hole values; ExcludeHoles and the
                            // point-style flag are passed in.
                            SegmentList ppw = new SegmentList(cd.Hole, cpWithoutNulls, current.Display == SeriesDisplayEnum.ExcludeHoles, bPointStyles);

                            // These track the first and last drawn points across all segments,
                            // used to close an unfilled outline after the loop.
                            bool startNull = false;
                            bool endNull = false;
                            DataPoint startPoint = DataPoint.Empty;
                            DataPoint endPoint = startPoint;
                            // Numbers the segments of this series in the pending point data.
                            int peakCount = 0;

                            if (!onlySizeEvent)
                            {
                                // Loop through hole values
                                foreach (DataPoint[] pts in ppw)
                                {
                                    Int32 count = pts.Length;
                                    // Maps each segment point back to its original index, used for
                                    // per-point style lookups.
                                    int[] pInds = (bPointStyles) ? ppw.GetIndexMap(pts) : null;

                                    // Marks points outside the radial range; these get no symbol,
                                    // and the closing-segment end points use the same flags.
                                    bool[] bHighlight = (bool[])Array.CreateInstance(typeof(bool), count);
                                    bHighlight.Initialize();
                                    for (pInd = 0; pInd < count; pInd++)
                                    {
                                        // Each point's angle is its category angle plus the start
                                        // offset.
                                        double x = pts[pInd].X + startRadianRad;
                                        double y;
                                        if (bInvert)
                                        {
                                            y = hMax - pts[pInd].Y;
                                        }
                                        else
                                        {
                                            y = pts[pInd].Y - hMin;
                                        }
                                        // Unlike the polar renderer, the raw value is compared, so
                                        // a negative value is flagged whenever hMin is above it.
                                        bHighlight[pInd] = (pts[pInd].Y > hMax || pts[pInd].Y < hMin);

                                        // Example: radius 4 at angle π gives X = -4 and Y ≈ 0.
                                        // Mirroring flips X to 4.
                                        pts[pInd].X = (y * Math.Cos(x));
                                        if (bMirrored)
                                        {
                                            pts[pInd].X = -pts[pInd].X;
                                        }
                                        pts[pInd].Y = (-(y * Math.Sin(x)));
                                    }

                                    // Remember the outer points to close the outline when the pane is not filled
                                    if (!bFilled)
                                    {
                                        // The start is taken from the first segment with at least
                                        // two points; later segments keep overwriting the end.
                                        if ((count > 1) && Double.IsNaN(startPoint.X))
                                        {
                                            startPoint.X = pts[0].X;
                                            startPoint.Y = pts[0].Y;
                                            startNull = bHighlight[0];
                                        }

                                        if ((count > 1))
                                        {
                                            endPoint.X = pts[count - 1].X;
                                            endPoint.Y = pts[count - 1].Y;
                                            endNull = bHighlight[count - 1];
                                        }
                                    }

                                    // Calculate the points to use
                                    PointF[] pta = pc.TransformToPointFs(pts);
                                    if (plot.Pending != null)
                                    {
                                        // Stores the series index, segment number and pixel points
                                        // on the plot object for filled radars.
                                        plot.Pending.Add(new Chart2DRenderer.SeriesPointData(this.Group.ChartData.SeriesList.IndexOf(current), peakCount, pta, false));
                                    }

                                    peakCount++;
                                    Int32 ptcount = pta.Length;
                                    if (ptcount > 1)
                                    {
                                        GraphicsPath lines = new GraphicsPath();
                                        // A new figure is started so that CloseFigure later closes
                                        // only this segment's polygon.
                                        if (bFilled)
                                        {
                                            lines.StartFigure();
                                        }

                                        // A spline needs at least 3 points and a Bezier at least
                                        // 4; shorter segments are drawn as straight lines.
                                        bool doTransition = ((fitType == FitTypeEnum.Spline) && ptcount < 3) ||
                                            ((fitType == FitTypeEnum.Beziers) && ptcount < 4);

                                        if (((fitType == FitTypeEnum.Line) | doTransition))
                                        {
                                            lines.AddLines(pta);
                                        }
                                        else if (fitType == FitTypeEnum.Beziers && !bFilled)
                                        {
                                            //if the number of points used for the Beziers fit type is not a multiple
                                            // of 3+1, then we need to just draw line segments for the "extra" points.
                                            Int32 nPts = pta.Length;
                                            // The result has the form 3k+4, a 3n+1 count as
                                            // AddBeziers requires. The remaining points are joined
                                            // with straight lines.
                                            Int32 beziersPts = (this.ToPixelIntPair(nPts - 4, 3) * 3) + 4;
                                            Int32 linesPts = (nPts - beziersPts);
                                            if (beziersPts > 0)
                                            {
                                                PointF[] beziersArr = (PointF[])Array.CreateInstance(typeof(PointF), beziersPts);
                                                for (pInd = 0; pInd < beziersPts; pInd++)
                                                {
                                                    beziersArr[pInd] = pta[pInd];
                                                }
                                                lines.AddBeziers(beziersArr);

                                                // When extra points remain, the Bezier part is drawn
                                                // directly here before the path is replaced.
                                                if (linesPts > 0)
                                                {
                                                    g.DrawPath(currentPen, lines);
                                                    lines.Dispose();
                                                    lines = new GraphicsPath();

                                                    // One extra slot starts the line at the last Bezier
                                                    // end point. For example, with 9 points of which 7
                                                    // are Bezier points, the line array holds indices 6,
                                                    // 7 and 8.
                                                    beziersArr = (PointF[])Array.CreateInstance(typeof(PointF), linesPts + 1);
                                                    Int32 index = 0;
                                                    for (pInd = beziersPts - 1; pInd < nPts; pInd++)
                                                    {
                                                        beziersArr[index] = pta[pInd];
                                                        index++;
                                                    }
                                                    lines.AddLines(beziersArr);
                                                }
                                            }
                                        }
                                        else // SPLINE
                                        {
                                            // Copy the first point to the end, to create a complete looping curve
                                            PointF[] first_arr = (PointF[])Array.CreateInstance(typeof(PointF), pta.Length + 1);
                                            // A filled series with a Beziers fit also reaches this
                                            // branch, so it is drawn as a looping spline.
                                            Array.Copy(pta, first_arr, pta.Length);
                                            first_arr[first_arr.Length - 1] = first_arr[0];
                                            lines.AddCurve(first_arr);
                                        }

                                        if (SuperPlotDescriptor != null)
                                        {
                                            if (bFilled)
                                            {
                                                // Closing the figure joins the last vertex back to
                                                // the first, giving a polygon to fill.
                                                lines.CloseFigure();
                                                if (BrushFill != null && BrushFill is SolidBrush)
                                                {
                                                    // The queued fill takes a plain color: a solid
                                                    // brush's own color, or the series fill color for
                                                    // any other brush type.
                                                    SuperPlotDescriptor.Add(new PathFill(((SolidBrush)BrushFill).Color, lines));
                                                }
                                                else if (BrushFill != null)
                                                {
                                                    // force to use current color
                                                    SuperPlotDescriptor.Add(new PathFill(current.FillStyle.FillColor, lines));
                                                }
                                            }
                                            else
                                            {
                                                // The CurvePainter keeps the path and the current
                                                // elliptical clip, and the collection disposes them
                                                // later.
                                                CurvePainter gpd = new CurvePainter(currentPen.Color,
                                                    lines, this.Sizer.ScaleForBounds(currentPen.Width), g.Clip);

                                                gpd.Closed = (fitType == FitTypeEnum.Line || pta.Length < 4);

                                                SuperPlotDescriptor.Add(gpd);
                                            }
                                        }
                                        else
                                        {
                                            if (bFilled)
                                            {
                                                // In immediate mode the polygon is filled first and
                                                // then outlined with currentPen.
                                                lines.CloseFigure();
                                                if (BrushFill != null)
                                                {
                                                    g.FillPath(BrushFill, lines);
                                                }
                                            }

                                            g.DrawPath(currentPen, lines);
                                            lines.Dispose();
                                        }
                                    }

                                    // Symbols are drawn when the series has a marker or point
                                    // styles may apply.
                                    if (ss != null || bPointStyles)
                                    {
                                        Int32 pti = 0;
                                        // Graphics.Clip returns a copy, which is restored and then
                                        // disposed. The canvas-bounds clip keeps markers on the
                                        // outer ring whole.
                                        Region clip = g.Clip;
                                        g.SetClip(this.Canvas.Bounds);
                                        foreach (PointF pt in pta)
                                        {
                                            if (!bHighlight[pti])
                                            {
                                                // A per-point style found by series index and
                                                // original point index overrides the series marker.
                                                PointStyle rs = (pInds != null) ? cd.PointStylesList.FindPointStyle(si, pInds[pti]) : null;

                                                if (SuperPlotDescriptor != null)
                                                {
                                                    this.DrawSymbol(SuperPlotDescriptor, ss, rs, pt);
                                                }
                                                else
                                                {
                                                    if (rs != null)
                                                    {
                                                        rs.DrawSymbol(g, pt);
                                                    }
                                                    else if (ss != null)
                                                    {
                                                        ss.Draw(g, pt);
                                                    }
                                                }
                                            }
                                            pti++;
                                        }
                                        g.SetClip(clip, CombineMode.Replace);
                                        clip.Dispose();
                                    }
                                } // Loop through hole values
                            }

                            // For unfilled series, the outline is closed by joining the last drawn
                            // point to the first.
                            if (!bFilled)
                            {
                                // Skipped when no segment had two points or when start and end are
                                // the same point.
                                if ((!Double.IsNaN(startPoint.X)) && (!startPoint.IsEqualTo(endPoint)))
                                {
                                    PointF startF = pc.TransformToPointF(startPoint);
                                    PointF endF = pc.TransformToPointF(endPoint);

                                    // Only straight-line fits get a closing segment; the spline
                                    // branch already loops by repeating its first point.
                                    if (fitType == FitTypeEnum.Line)
                                    {
                                        GraphicsPath gp = new GraphicsPath();
                                        gp.AddLine(startF, endF);
                                        if (SuperPlotDescriptor != null)
                                        {
                                            SuperPlotDescriptor.Add(new CurvePainter(currentPen.Color, gp,
                                                this.Sizer.ScaleForBounds(currentPen.Width), g.Clip));
                                        }
                                        else
                                        {
                                            g.DrawPath(currentPen, gp);
                                            gp.Dispose();
                                        }
                                    }

                                    // Join end and start
                                    if (ss != null)
                                    {
                                        Region clip = g.Clip;
                                        g.SetClip(this.Canvas.Bounds);

                                        if (!startNull)
                                        {
                                            // Point-style lookups use index 0 for the start and
                                            // iDataPoints - 1 for the end.
                                            PointStyle rs = bPointStyles ? cd.PointStylesList.FindPointStyle(si, 0) : null;

                                            if (SuperPlotDescriptor != null)
                                            {
                                                this.DrawSymbol(SuperPlotDescriptor, ss, rs, startF);
                                            }
                                            else
                                            {
                                                if (rs != null)
                                                {
                                                    rs.DrawSymbol(g, startF);
                                                }
                                                else if (ss != null)
                                                {
                                                    ss.Draw(g, startF);
                                                }
                                            }
                                        }
                                        if (!endNull)
                                        {
                                            PointStyle rs = bPointStyles ? cd.PointStylesList.FindPointStyle(si, iDataPoints - 1) : null;

                                            if (SuperPlotDescriptor != null)
                                            {
                                                this.DrawSymbol(SuperPlotDescriptor, ss, rs, endF);
                                            }
                                            else
                                            {
                                                if (rs != null)
                                                {
                                                    rs.DrawSymbol(g, endF);
                                                }
                                                else if (ss != null)
                                                {
                                                    ss.Draw(g, endF);
                                                }
                                            }
                                        }
                                        g.SetClip(clip, CombineMode.Replace);
                                        clip.Dispose();
                                    }
                                }
                            }

                            if (ss != null)
                            {
                                // The marker belongs to this series and is freed once it is drawn.
                                ss.ReleaseResources();
                                ss = null;
                            }

                            if (drawDataSeriesArgs != null)
                            {
                                // The event args exist only when a DrawDataSeries handler is
                                // attached.
                                drawDataSeriesArgs.DisposeOwnedObjects();
                            }
                            if (bCustomPen)
                            {
                                // Only pens created in this method are disposed.
                                currentPen.Dispose();
                            }
                        } // Display Show
                    } // Points to plot

                    if (current.HasPostDrawHandlers)
                    {
                        // PostDraw is raised for every series, including hidden, empty and
                        // size-only ones.
                        current.RaisePostDraw(new PostDrawSeriesEventArgs(current, g));
                    }
                }// Loop through series to plot

                if (SuperPlotDescriptor != null)
                {
                    // Queued fills, strokes and symbols are painted in one pass, then the
                    // collection is disposed.
                    this.Sizer.Draw(g, SuperPlotDescriptor);
                    SuperPlotDescriptor.Dispose();
                }
                // The transform is reset once, after all series have used it.
                pc.Reset();
            } // Any data to plot

            // Restores the clip and other state saved before drawing.
            g.Restore(gs);
        }
    }
}
