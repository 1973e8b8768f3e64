/*
 * Decides whether a pixel coordinate hits a data point, a series or a series line in a ChartGroup.
 * Each public method first asks the group for the nearest element and a distance to it, then
 * applies a tolerance chosen by chart type; a chart type missing from a method's switch reports no
 * hit. Area charts, and some 3D XY and histogram layouts, are tested against polygons held by the
 * group's plot engine instead. The ref index arguments can be overwritten even when the result is
 * false.
 */
using System.Drawing;
using C1.Win.C1Chart;

internal class HitTester {
    public static bool HitTestPoint(ChartGroup grp, int x, int y, ref int seriesIndex, ref int dataIndex) {
        int altDist = -1;
        if (grp.CoordToDataIndex(x, y, CoordinateFocusEnum.XandYCoord, ref seriesIndex, ref dataIndex, ref altDist)) {
            SmartPainter2 painter = grp.Chart.VisualEffectsData2;
            ChartDataSeries sd = null;
            switch (grp.ChartType) {
                case Chart2DTypeEnum.XYPlot:
                case Chart2DTypeEnum.Polar:
                case Chart2DTypeEnum.Radar:
                case Chart2DTypeEnum.Step:
                    sd = grp.ChartData[seriesIndex];
                    // The distance to the nearest point must not exceed the symbol size after
                    // ScaleForBounds scaling.
                    return (altDist <= painter.ScaleForBounds(sd.SymbolStyle.Size));
                case Chart2DTypeEnum.Pie:
                case Chart2DTypeEnum.Bar:
                case Chart2DTypeEnum.Gantt:
                    // These types require the reported distance to be exactly 0.
                    return (altDist == 0);
                case Chart2DTypeEnum.Bubble:
                    Rectangle r = grp.DataIndexToRect(seriesIndex, dataIndex);
                    // Uses the bubble's rectangle when one is available, otherwise falls back to
                    // the zero-distance test.
                    if (r.IsEmpty) { return (altDist == 0); }
                    return r.Contains(x, y);
                case Chart2DTypeEnum.Candle:
                    sd = grp.ChartData[seriesIndex];
                    // Half the symbol size in integer division: size 7 allows a distance of 3.
                    return (altDist <= sd.SymbolStyle.Size / 2);
                case Chart2DTypeEnum.HiLo:
                case Chart2DTypeEnum.HiLoOpenClose:
                    sd = grp.ChartData[seriesIndex];
                    // Tolerance is half the line thickness in integer division, so thickness 4
                    // allows 2.
                    return (altDist <= sd.LineStyle.Thickness / 2);
            }
        }
        return false;
    }

    private static bool CoordToAreaSeriesIndex(ChartGroup grp, int x, int y, ref int seriesIndex) {
        bool hit = false;
        ChartPointMapper pane = grp.plotEngine as ChartPointMapper;
        if (pane == null) { return false; }

        if (pane.Shapes != null && pane.Shapes.Count != 0) {
            if (grp.ChartType == Chart2DTypeEnum.Area || grp.ChartType == Chart2DTypeEnum.Histogram) {
                // Shapes are checked from the end of the list, so the last matching polygon in the
                // list wins.
                for (int i = pane.Shapes.Count - 1; i >= 0; i--) {
                    ChartSeriesRenderer.PointSegment info = pane.Shapes[i] as ChartSeriesRenderer.PointSegment;
                    if (info != null && ChartMath.IsPointInPolygon(info.Points.Length, info.Points, x, y)) {
                        seriesIndex = info.Index;
                        hit = true;
                        break;
                    }
                }
            }
        }

        // In 3D the first polygon containing the point sets the series when the 2D scan found
        // nothing; after a 2D hit, a polygon replaces it only if its series index is higher.
        if (grp.Is3DActive && pane.PointSets != null) {
            if (pane.PointSets.Count == 0) { return false; }
            for (int i = 0; i < pane.PointSets.Count; ++i) {
                PolygonShape info = pane.PointSets[i];
                if (ChartMath.IsPointInPolygon(info.Points.Length, info.Points, x, y)) {
                    if (!hit) {
                        seriesIndex = info.SeriesIndex;
                        hit = true;
                        break;
                    }
                    else if (seriesIndex >= 0 && seriesIndex < info.SeriesIndex) { // earlier series
                        seriesIndex = info.SeriesIndex;
                        hit = true;
                        break;
                    }
                }
            }
        }
        return hit;
    }

    public static bool HitTestSeries(ChartGroup grp, int x, int y, ref int seriesIndex) {
        int pointIndex = -1;
        // These conditions send 3D XY plots and histograms with stored polygons to the polygon
        // test, the same route as area charts.
        bool useAreaSpline = (grp.ChartType == Chart2DTypeEnum.XYPlot)
            && (grp.Is3DActive && grp.plotEngine != null && ((ChartPointMapper)grp.plotEngine).PointSets != null);
        bool useAreaRoute = grp.ChartType == Chart2DTypeEnum.Histogram && (grp.plotEngine != null
            && (((ChartPointMapper)grp.plotEngine).Pending != null || ((ChartPointMapper)grp.plotEngine).PointSets != null));

        if (grp.ChartType == Chart2DTypeEnum.Area || useAreaSpline || useAreaRoute) {
            return CoordToAreaSeriesIndex(grp, x, y, ref seriesIndex);
        }
        // Here pointIndex receives a value that the switch below compares as a distance, not a
        // point position.
        if (grp.CoordToSeriesIndex(x, y, PlotElementEnum.Series, ref seriesIndex, ref pointIndex)) {
            SmartPainter2 painter = grp.Chart.VisualEffectsData2;
            switch (grp.ChartType) {
                case Chart2DTypeEnum.XYPlot:
                case Chart2DTypeEnum.Polar:
                case Chart2DTypeEnum.Radar:
                case Chart2DTypeEnum.Step:
                    ChartDataSeries sd = grp.ChartData[seriesIndex];
                    // Tolerance is the scaled line thickness plus 2 pixels.
                    return (pointIndex <= painter.ScaleForBounds(sd.LineStyle.Thickness) + 2);
                case Chart2DTypeEnum.Pie:
                case Chart2DTypeEnum.Bar:
                case Chart2DTypeEnum.Bubble:
                case Chart2DTypeEnum.HiLo:
                case Chart2DTypeEnum.HiLoOpenClose:
                case Chart2DTypeEnum.Candle:
                case Chart2DTypeEnum.Gantt:
                    return (pointIndex == 0);
            }
        }
        return false;
    }

    public static bool HitTestLine(ChartGroup grp, int x, int y, int clickRange, ref int seriesIndex) {
        int pointIndex = -1;
        // Line-like chart types look the coordinate up by series, all others by points.
        PlotElementEnum pei = PlotElementEnum.Points;
        if (grp.ChartType == Chart2DTypeEnum.XYPlot
            || grp.ChartType == Chart2DTypeEnum.Step
            || grp.ChartType == Chart2DTypeEnum.Polar
            || grp.ChartType == Chart2DTypeEnum.Radar
            || grp.ChartType == Chart2DTypeEnum.Histogram) {
            pei = PlotElementEnum.Series;
        }

        if (grp.CoordToSeriesIndex(x, y, pei, ref seriesIndex, ref pointIndex)) {
            switch (grp.ChartType) {
                case Chart2DTypeEnum.XYPlot:
                case Chart2DTypeEnum.Polar:
                case Chart2DTypeEnum.Radar:
                case Chart2DTypeEnum.Step:
                case Chart2DTypeEnum.Histogram:
                    ChartDataSeries sd = grp.ChartData[seriesIndex];
                    // Unscaled line thickness plus the caller's clickRange: thickness 2 with
                    // clickRange 3 accepts distances up to 5.
                    return (pointIndex <= sd.LineStyle.Thickness + clickRange);
                case Chart2DTypeEnum.Pie:
                case Chart2DTypeEnum.Bar:
                case Chart2DTypeEnum.Gantt:
                    return (pointIndex == 0);
                case Chart2DTypeEnum.Area:
                case Chart2DTypeEnum.Bubble:
                case Chart2DTypeEnum.HiLo:
                case Chart2DTypeEnum.HiLoOpenClose:
                case Chart2DTypeEnum.Candle:
                    // Filled and symbol types accept any distance within clickRange.
                    return (pointIndex <= clickRange);
            }
        }
        return false;
    }
}
