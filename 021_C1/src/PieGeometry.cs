/*
 * Maps chart data to screen positions and back for pie and polar charts, and finds the slice or
 * point nearest a mouse position. The owner fills PieGeometry through its Set methods: slice
 * bounds (a center plus start and sweep angles in degrees), per-pie radii or elliptical semi-axes,
 * label anchors and label hit shapes. PieGeometry then answers position and hit-test queries from
 * that stored state, so the Set calls must come first; asking for the midpoint of a slice with no
 * bounds throws. CircularSeriesBase converts between data values and pixels with polar formulas
 * built from X and Y axis settings read once in its constructor. CircularCategorySeries overrides
 * these to place a fixed list of category values at equal angles and to take Y values from a
 * category map, and DoubleSize is a pair of doubles with conversions to the drawing size types.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using C1.Win.C1Chart;
/// <summary>
/// Stores the layout of one or more pies, each holding one slice per series, and answers slice
/// positions and hit tests from it. Pies are circular, with a radius per pie from GetPointValue,
/// until SetBaseAndTotal or SetPointAngles runs. After that, usesCustomAngles is set and each pie
/// is treated as an ellipse whose horizontal and vertical semi-axes come from GetPointAngle and
/// GetPointRadius.
/// </summary>
class PieGeometry : ChartSeriesRenderer
{
#region Data
    /// <summary>
    /// Area divided into a rowCount by columnCount grid of pie cells; FindNearestSlice uses it only
    /// when no per-pie values have been set, to pick the pie under the cursor.
    /// </summary>
    private RectangleF plotArea = RectangleF.Empty;
    /// <summary>
    /// Grid rows and columns of pies; FindNearestSlice divides plotArea by them, so they must be
    /// positive whenever that path runs.
    /// </summary>
    private int rowCount;
    private int columnCount;
    /// <summary>
    /// seriesCount slices per pie and pointCount pies; their product sizes sliceBounds and bounds
    /// every flat slice index.
    /// </summary>
    private int seriesCount;
    private int pointCount;
    /// <summary>
    /// Radius used for every pie while pointValues is null; it is 1 until SetDefaultValue changes
    /// it.
    /// </summary>
    private double defaultValue = 1;
    /// <summary>
    /// Radius of a circular pie's center hole, set to value × 0.01 × Group.Pie.InnerRadius by
    /// SetDefaultValue or by SetPointValue for pie 0; e.g. value 80 with InnerRadius 25 gives 20.
    /// </summary>
    private double holeRadius;
    /// <summary>
    /// Used as the default horizontal semi-axis (defaultAngle) and vertical semi-axis
    /// (defaultRadius) of elliptical pies when no per-pie arrays exist; they are lengths here, not
    /// angles.
    /// </summary>
    private double defaultAngle;
    private double defaultRadius;
    /// <summary>
    /// Switches GetSliceMidPoint, ScaleAngle and the hit tests over to the elliptical formulas.
    /// </summary>
    internal bool usesCustomAngles;
    /// <summary>
    /// When set, FindNearestSlice finds the pie by its distance from a shared center instead of by
    /// grid cell, and the elliptical distance methods treat the hole as size 0.
    /// </summary>
    internal bool usesPointValues;
    /// <summary>
    /// Semi-axes of the elliptical hole: defaultAngle and defaultRadius scaled by 0.01 ×
    /// InnerRadius in SetBaseAndTotal.
    /// </summary>
    private double scaledDefaultAngle;
    private double scaledDefaultRadius;
    /// <summary>
    /// One entry per slice at index pointIndex × seriesCount + seriesIndex. X and Y hold the pie
    /// center, Width the start angle in degrees and Height the sweep in degrees; RectangleF.Empty
    /// marks a slice that was never set.
    /// </summary>
    private RectangleF[] sliceBounds;
    /// <summary>
    /// Label hit shapes per pie, allocated on the first SetSliceLabels call.
    /// </summary>
    private HitShapeList[] sliceLabels;
    /// <summary>
    /// Center of each pie's label area. Entry 0 serves as the shared center when pies are found by
    /// radius, and the ignorePercent distance paths use a pie's entry as the slice center.
    /// </summary>
    internal Point[] labelAnchors;
    /// <summary>
    /// Per-pie radius for circular pies and, in pointAngles and pointRadii, per-pie horizontal and
    /// vertical semi-axes for ellipses; each stays null until its setter first runs.
    /// </summary>
    internal double[] pointValues;
    internal double[] pointAngles;
    internal double[] pointRadii;
    /// <summary>
    /// Subtracted from the label anchor's Y in GetEllipticSliceDistance when ignorePercent is set.
    /// </summary>
    internal int labelYOffset;
    /// <summary>
    /// Flattened copy of every pie's label shapes, rebuilt by each GetPointCount call and read by
    /// GetPoint and GetPoints.
    /// </summary>
    private HitShapeList allLabels;
#endregion
#region Constructor
    /// <summary>
    /// Allocates one bounds entry per slice and one label anchor per pie. The per-pie value arrays
    /// stay null, so the getters fall back to the defaults.
    /// </summary>
    internal PieGeometry(ChartPanel panel, C1.Win.C1Chart.ChartGroup group, RectangleF area, int rows, int columns, int seriesCount, int pointCount) : base(panel, group)
    {
        this.plotArea = area;
        this.rowCount = rows;
        this.columnCount = columns;
        this.seriesCount = seriesCount;
        this.pointCount = pointCount;
        int count = this.seriesCount * this.pointCount;
        sliceBounds = new RectangleF[count];
        // Marks every slice as not yet laid out; GetSliceMidPoint throws for a slice still in this
        // state.
        for (int z = 0; z < count; ++z)
        {
            sliceBounds[z] = RectangleF.Empty;
        }
        labelAnchors = new Point[this.pointCount];
    }
#endregion
#region methods
    /// <summary>
    /// Maps a series and a pie to a flat slice index, with the slices of one pie kept adjacent;
    /// e.g. with 3 series, series 2 of pie 4 is 4 × 3 + 2 = 14. Throws ArgumentException when
    /// either index is out of range.
    /// </summary>
    internal int GetSliceIndex(int seriesIndex, int pointIndex)
    {
        if (seriesIndex < 0 || seriesIndex >= seriesCount)
        {
            throw new ArgumentException(Localizer.GetString("Invalid series index specified"));
        }
        if (pointIndex < 0 || pointIndex >= pointCount)
        {
            throw new ArgumentException(Localizer.GetString("Invalid point index specified"));
        }
        return pointIndex * seriesCount + seriesIndex;
    }
    /// <summary>
    /// Inverse of GetSliceIndex. The returned value serves as the pie index, and the out parameter
    /// gets what remains of index after that many whole groups of seriesCount; with 3 series and
    /// index 14, a return of 4 leaves series 2. Throws for an index outside the slice count.
    /// </summary>
    internal int GetSeriesAndPoint(int index, out int seriesIndex)
    {
        if (index < 0 || index >= seriesCount * pointCount)
        {
            throw new ArgumentException(Localizer.GetString("Invalid index specified"));
        }
        int result = ToDeviceInt(index, seriesCount);
        seriesIndex = index - result * seriesCount;
        return result;
    }
    /// <summary>
    /// Allocates pointValues on first use and sets usesPointValues before the index check, so even
    /// a call with a bad index switches FindNearestSlice to radius-based pie lookup. Only pie 0's
    /// value resizes holeRadius.
    /// </summary>
    internal void SetPointValue(int pointIndex, double percent)
    {
        if (pointValues == null)
        {
            usesPointValues = true;
            pointValues = new double[pointCount];
        }
        if (pointIndex < 0 || pointIndex >= pointCount)
        {
            throw new ArgumentException(Localizer.GetString("Invalid point index specified"));
        }
        pointValues[pointIndex] = percent;
        if (pointIndex == 0)
        {
            holeRadius = percent * .01 * Group.Pie.InnerRadius;
        }
    }
    /// <summary>
    /// Returns defaultValue for any index, valid or not, while no per-pie value has been set; the
    /// range check applies only once the array exists.
    /// </summary>
    internal double GetPointValue(int pointIndex)
    {
        if (pointValues == null)
        {
            return defaultValue;
        }
        if (pointIndex < 0 || pointIndex >= pointCount)
        {
            throw new ArgumentException(Localizer.GetString("Invalid point index specified"));
        }
        return pointValues[pointIndex];
    }
    /// <summary>
    /// Changes the radius used by every pie that has no value of its own, and recomputes holeRadius
    /// from it.
    /// </summary>
    internal void SetDefaultValue(double value)
    {
        defaultValue = value;
        holeRadius = defaultValue * .01 * Group.Pie.InnerRadius;
    }
    /// <summary>
    /// Sets the default horizontal (r) and vertical (r2) semi-axes and turns on elliptical
    /// geometry. The scaled copies give the hole; e.g. r 200 with InnerRadius 50 makes a horizontal
    /// hole semi-axis of 100.
    /// </summary>
    internal void SetBaseAndTotal(double r, double r2)
    {
        defaultAngle = r;
        defaultRadius = r2;
        usesCustomAngles = true;
        double coeff = .01 * Group.Pie.InnerRadius;
        scaledDefaultAngle = r * coeff;
        scaledDefaultRadius = r2 * coeff;
    }
    /// <summary>
    /// Stores one pie's semi-axes, allocating both arrays on first use and setting both flags
    /// before the index check. Pies not yet given values keep semi-axes of 0.
    /// </summary>
    internal void SetPointAngles(int pointIndex, double r, double r2)
    {
        if (pointAngles == null)
        {
            usesCustomAngles = true;
            usesPointValues = true;
            pointAngles = new double[pointCount];
        }
        if (pointRadii == null)
        {
            pointRadii = new double[pointCount];
        }
        if (pointIndex < 0 || pointIndex >= pointCount)
        {
            throw new ArgumentException(Localizer.GetString("Invalid point index specified"));
        }
        pointAngles[pointIndex] = r;
        pointRadii[pointIndex] = r2;
    }
    /// <summary>
    /// Returns defaultAngle without checking the index whenever pointAngles is null.
    /// </summary>
    internal double GetPointAngle(int pointIndex)
    {
        if (pointAngles == null) return defaultAngle;
        if (pointIndex < 0 || pointIndex >= pointCount)
        {
            throw new ArgumentException(Localizer.GetString("Invalid point index specified"));
        }
        return pointAngles[pointIndex];
    }
    /// <summary>
    /// Returns defaultRadius without checking the index whenever pointRadii is null.
    /// </summary>
    internal double GetPointRadius(int pointIndex)
    {
        if (pointRadii == null) return defaultRadius;
        if (pointIndex < 0 || pointIndex >= pointCount)
        {
            throw new ArgumentException(Localizer.GetString("Invalid point index specified"));
        }
        return pointRadii[pointIndex];
    }
    /// <summary>
    /// Stores one slice's center (x, y), start angle (width) and sweep (height) in degrees through
    /// AxisRangePair; throws for bad indexes.
    /// </summary>
    internal void SetSliceBounds(int seriesIndex, int pointIndex, double x, double y, double width, double height)
    {
        int index = this.GetSliceIndex(seriesIndex, pointIndex);
        sliceBounds[index] = new AxisRangePair(x, y, width, height).ToRectangleF();
    }
    /// <summary>
    /// Computes the point halfway along a slice's arc. With ignorePercent the result is a direction
    /// measured from (0, 0) with unit horizontal scale; otherwise it is the rim point, offset from
    /// the slice center. Throws when the slice has no bounds.
    /// </summary>
    private DataPoint GetSliceMidPoint(int seriesIndex, int pointIndex, bool ignorePercent)
    {
        int index = this.GetSliceIndex(seriesIndex, pointIndex);
        RectangleF rect = sliceBounds[index];
        if (rect.Equals(RectangleF.Empty))
        {
            throw new ArgumentException(Localizer.GetString("Pie slice does not exist"));
        }
        double doubleRadiusFactor;
        DataPoint point;
        if (ignorePercent)
        {
            doubleRadiusFactor = 1.0;
            point = new DataPoint(0f, 0f);
        }
        else
        {
            doubleRadiusFactor = GetPointValue(pointIndex);
            point = new DataPoint(rect.Location);
        }
        double doubleRadiusX = GetPointAngle(pointIndex);
        double doubleRadiusY = GetPointRadius(pointIndex);
        // Elliptical pies: the degree angles are converted to radians, then through GetRadiansAt
        // into the ellipse's parametric angle, and the midpoint parameter is taken between the
        // start and end values.
        if (usesCustomAngles)
        {
            double arcStart = rect.Width;
            arcStart *= 0.017453292519943295;
            double arcEnd = rect.Width + rect.Height;
            arcEnd *= 0.017453292519943295;
            arcStart = GetRadiansAt(pointIndex, arcStart);
            arcEnd = GetRadiansAt(pointIndex, arcEnd);
            // If the end parameter wrapped below the start, one full turn is added so the average
            // stays inside the slice; e.g. start 5.9 and end 0.2 become 5.9 and 6.48, for a
            // midpoint of 6.19.
            if (arcEnd < arcStart)
            {
                arcEnd += 2.0 * Math.PI;
            }
            double r = (arcStart + arcEnd) * .5;
            if (ignorePercent)
            {
                // Direction form: the horizontal part comes from cos, and the vertical part is
                // scaled by the ratio of the semi-axes so the vector keeps the ellipse's
                // proportions.
                point.X += Math.Cos(r);
                point.Y += (doubleRadiusY / doubleRadiusX) * Math.Sin(r);
            }
            else
            {
                point.X += doubleRadiusX * Math.Cos(r);
                point.Y += doubleRadiusY * Math.Sin(r);
            }
        }
        else
        {
            // Circular pies: the midpoint angle is the start plus half the sweep, converted from
            // degrees to radians; e.g. start 30 and sweep 60 give 60°, and with radius 100 the
            // offset is (50, 86.6).
            double angle = rect.Width + (rect.Height / 2);
            angle *= 0.017453292519943295;
            point.X += doubleRadiusFactor * Math.Cos(angle);
            point.Y += doubleRadiusFactor * Math.Sin(angle);
        }
        return point;
    }
    /// <summary>
    /// Pixel form of the slice's rim midpoint; unlike GetCoordinate, it throws if the slice was
    /// never laid out.
    /// </summary>
    public override Point GetPixelPosition(int seriesIndex, int pointIndex)
    {
        return GetSliceMidPoint(seriesIndex, pointIndex, false).ToPoint();
    }
    /// <summary>
    /// Unit-scale direction of the slice's midpoint; any exception, such as a bad index or a
    /// missing slice, becomes EmptyCoord.
    /// </summary>
    public override DataPoint GetCoordinate(int seriesIndex, int pointIndex)
    {
        try
        {
            return GetSliceMidPoint(seriesIndex, pointIndex, true);
        }
        catch
        {
            return EmptyCoord;
        }
    }
    public override DataPoint GetOffsetCoord(int seriesIndex, int pointIndex)
    {
        return GetCoordinate(seriesIndex, pointIndex);
    }
    /// <summary>
    /// Returns false only when there are no series or no pies. Otherwise it returns true even when
    /// no slice qualifies, and then leaves all three indexes at -1; actualSliceIndex receives the
    /// rounded distance.
    /// </summary>
    public override bool HitTestFocus(int x, int y, C1.Win.C1Chart.CoordinateFocusEnum xcoordfocus, ref int actualPointIndex, out int actualSeriesIndex, out int actualSliceIndex)
    {
        actualPointIndex = -1;
        actualSeriesIndex = -1;
        actualSliceIndex = -1;
        if (seriesCount <= 0 ||
        pointCount <= 0
        ) return false;
        double shortestDistance = double.MaxValue;
        int nearestIndex = FindNearestSlice(x, y, out shortestDistance);
        if (nearestIndex >= 0)
        {
            actualSliceIndex = (int)Math.Round((double)shortestDistance);
            // The value returned by GetSeriesAndPoint goes to actualSeriesIndex, and its out value
            // goes to actualPointIndex.
            actualSeriesIndex = this.GetSeriesAndPoint(nearestIndex, out actualPointIndex);
        }
        return true;
    }
    /// <summary>
    /// Negates an angle when the pie is drawn clockwise, so the angle tests compare the cursor and
    /// the slice in the same direction for both settings.
    /// </summary>
    double VisualPosition(double r)
    {
        if (!Group.Pie.Clockwise) return r;
        return -r;
    }
    /// <summary>
    /// Locates the slice closest to specified x and y coordinates.
    /// </summary>
    /// <param name="x">The x coordinate.</param>
    /// <param name="y">The y coordinate.</param>
    /// <param name="shortestDistance">The shortest distance from a slice to x,y.</param>
    /// <returns>The index of the nearest slice, or -1.</returns>
    internal int FindNearestSlice(double x, double y, out double shortestDistance)
    {
        // Works in three stages: pick the pie under the cursor, measure each of that pie's slices,
        // then let that pie's labels override the result.
        int nearestIndex = -1;
        shortestDistance = double.MaxValue;
        int seriesIndex = 0;
        int pointIndex = 0;
        int at = 0;
        double doubleRadiusFactor = 0;
        // With per-pie sizes, all pies are taken to share labelAnchors[0] as their center, and the
        // pie is chosen by squared distance from it.
        if (usesPointValues)
        {
            PointF tmp = labelAnchors[0];
            double distanceCenter = (x - tmp.X) * (x - tmp.X) + (y - tmp.Y) * (y - tmp.Y);
            if (usesCustomAngles)
            {
                if (pointAngles == null || pointRadii == null)
                {
                    return nearestIndex;
                }
                // For ellipses, the squared boundary radius in a direction θ is a²b² / (a² sin²θ +
                // b² cos²θ), where a and b are the pie's semi-axes. The scan runs from the last
                // pie down and keeps the first whose boundary reaches the cursor, leaving at = 0
                // if none does.
                double angle = Math.Atan2(x - tmp.X, y - tmp.Y);
                // When the first pie's vertical semi-axis exceeds its horizontal one, the angle is
                // reflected about π/4 by taking π/2 minus it.
                if (pointRadii[0] > pointAngles[0])
                {
                    angle = Math.PI * .5 - angle;
                }
                int i;
                for (i = -1, i = pointCount - 1; i >= 0; i--)
                {
                    double pow1 = pointAngles[i] * pointAngles[i];
                    double pow2 = pointRadii[i] * pointRadii[i];
                    double sin = Math.Sin(angle);
                    double cos = Math.Cos(angle);
                    if (((pow1 * pow2) / (pow1 * sin * sin + pow2 * cos * cos)) >= distanceCenter)
                    {
                        at = i;
                        break;
                    }
                }
            }
            else
            {
                // Circular case: the same downward scan using each pie's radius, and the chosen
                // radius becomes the rim limit below. If no pie reaches the cursor, at and the
                // radius both stay 0.
                if (pointValues == null)
                {
                    return nearestIndex;
                }
                int i;
                for (i = -1, i = pointCount - 1; i >= 0; i--)
                {
                    if (pointValues[i] * pointValues[i] >= distanceCenter)
                    {
                        at = i;
                        doubleRadiusFactor = pointValues[i];
                        break;
                    }
                }
            }
        }
        else
        {
            // Without per-pie values, the pies fill a columnCount × rowCount grid row by row, and
            // the cursor's cell is clamped into the grid.
            double selWidth, selHeight;
            selWidth = plotArea.Width / columnCount;
            selHeight = plotArea.Height / rowCount;

            seriesIndex = RoundDouble((x - plotArea.X) / selWidth);
            if (seriesIndex < 0)
            {
                seriesIndex = 0;
            }
            if (seriesIndex >= columnCount)
            {
                seriesIndex = columnCount - 1;
            }
            pointIndex = RoundDouble((y - plotArea.Y) / selHeight);
            if (pointIndex < 0)
            {
                pointIndex = 0;
            }
            if (pointIndex >= rowCount)
            {
                pointIndex = rowCount - 1;
            }
            at = (pointIndex * (columnCount) + seriesIndex);
            // The last row may be partly empty. If the cell before is also empty, the pie above is
            // used. Otherwise the cell is split on its diagonal: when the cursor's offset down the
            // cell is at most its offset across, the pie above wins, else the pie to the left.
            // E.g. with 3 columns and 5 pies, a cursor in row 1, column 2 gives at 5; cell 4
            // exists, so the result is 2 or 4.
            if (at >= pointCount)
            {
                if ((at - 1) >= pointCount)
                {
                    at -= columnCount;
                }
                else if (y - (plotArea.Top + (pointIndex * selHeight)) <=
                    x - (plotArea.Left + (seriesIndex * selWidth)))
                {
                    at -= columnCount;
                }
                else
                {
                    --at;
                }
            }
            doubleRadiusFactor = defaultValue;
        }
        // Squared rim radius for the circular tests; it stays 0 on the elliptical per-pie path,
        // which does not read it.
        double distanceToLimit = doubleRadiusFactor * doubleRadiusFactor;
        // seriesIndex and pointIndex are reused as the first and one-past-last flat indexes of pie
        // at's slices, so the loop visits each series of that pie.
        seriesIndex = this.GetSliceIndex(0, at);
        pointIndex = seriesIndex + seriesCount;
        for (; seriesIndex < pointIndex; ++seriesIndex)
        {
            // Elliptical slices are measured by GetDistanceToSlice, and the scan stops early once
            // the cursor is inside one.
            if (usesCustomAngles)
            {
                double distance = this.GetDistanceToSlice(seriesIndex, x, y);

                if (distance < shortestDistance)
                {
                    shortestDistance = distance;
                    nearestIndex = seriesIndex;
                }
                if (shortestDistance == 0) break;
                continue;
            }
            // Slices whose center is a hole value are skipped.
            RectangleF rect = sliceBounds[seriesIndex];
            if (
                !Data.IsHole(rect.X) &&
                !Data.IsHole(rect.Y))
            {
                double xx = (x - rect.X);
                double yy = (y - rect.Y);
                double distanceCenter = xx * xx + yy * yy;
                // Cursor angle in degrees from 0 to 360, measured clockwise on screen for
                // clockwise pies and counterclockwise otherwise, because VisualPosition sets the
                // sign of the Y offset.
                double angle = Math.Atan2(VisualPosition(-yy), xx) * 180.0 / Math.PI % 360.0;
                if (angle < 0)
                {
                    angle += 360;
                }
                // The slice range gets the same sign treatment, and a negative start shifts both
                // ends by 360. For a clockwise pie with start 30 and sweep 60, the range is 30 to
                // 90, so a cursor straight below the center (angle 90) falls inside.
                double angleBegin = VisualPosition(-rect.Width);
                double angleEnd = VisualPosition(-(rect.Width + rect.Height));
                if (angleBegin < 0.0)
                {
                    angleBegin += 360.0;
                    angleEnd += 360.0;
                }
                // The second test covers a slice crossing 0°: start 330 and sweep 60 give 330 to
                // 390, so a cursor at 10° matches as 370.
                if (
                    (angle >= angleBegin && angle <= angleEnd) ||
                    (angleEnd >= 360 && angle + 360 <= angleEnd)
                )
                {
                    // Inside the rim, the slice is hit and the scan ends. Inside the hole, the
                    // distance is how far the cursor is from the hole's edge; anywhere else
                    // inside, it is 0.
                    if (distanceCenter <= distanceToLimit)
                    {
                        if (distanceCenter < (holeRadius * holeRadius))
                        {
                            shortestDistance = holeRadius - Math.Sqrt(distanceCenter);
                        }
                        else
                        {
                            shortestDistance = 0;
                        }
                        nearestIndex = seriesIndex;
                        break;
                    }
                    // Within the slice's angles but beyond the rim, the distance is how far
                    // outside the rim the cursor lies.
                    double distance = Math.Sqrt(distanceCenter) - doubleRadiusFactor;
                    if (distance < shortestDistance)
                    {
                        shortestDistance = distance;
                        nearestIndex = seriesIndex;
                    }
                    continue;
                }
                // Outside the slice's angles, the distance is the smaller of the
                // ComputeSegmentValue results for the two edges, running from the center to the
                // rim at the start and end angles. VisualPosition(-1.0) applies the same Y flip to
                // those rim points.
                angleBegin *= 0.017453292519943295;
                angleEnd *= 0.017453292519943295;
                double xxxb = rect.X + doubleRadiusFactor * Math.Cos(angleBegin);
                double yyyb = rect.Y + VisualPosition(-1.0) * doubleRadiusFactor * Math.Sin(angleBegin);
                double xxxe = rect.X + doubleRadiusFactor * Math.Cos(angleEnd);
                double yyye = rect.Y + VisualPosition(-1.0) * doubleRadiusFactor * Math.Sin(angleEnd);

                double distY = ComputeSegmentValue(rect.X, rect.Y,
                    xxxb, yyyb,
                    x, y);

                if (distY < shortestDistance)
                {
                    shortestDistance = distY;
                    nearestIndex = seriesIndex;
                }

                distY = ComputeSegmentValue(rect.X, rect.Y,
                    xxxe, yyye,
                    x, y);

                if (distY < shortestDistance)
                {
                    shortestDistance = distY;
                    nearestIndex = seriesIndex;
                }
            }
        }
        // sx, sy and sd receive the series, the pie and the distance of a label hit.
        int sx, sy;
        double sd;

        //  Overlap testing
        if (sliceLabels != null &&
            shortestDistance != 0 &&
             at < sliceLabels.Length &&
            sliceLabels[at] != null &&
            sliceLabels[at].HitTest(x, y, shortestDistance, out sx, out sy, out sd)
        )
        {
            // The labels of pie at are checked only when the cursor is not already inside a slice.
            // A label hit, tested against the current shortest distance, replaces the slice and
            // distance found above.
            nearestIndex = this.GetSliceIndex(sx, sy);
            shortestDistance = sd;
        }
        return nearestIndex;
    }
    /// <summary>
    /// Returns the slice center in X and Y, the start angle in Width and the end angle (start plus
    /// sweep) in Height. The result is empty when the center is a hole value.
    /// </summary>
    public override RectangleF GetSymbolBounds(int seriesIndex, int pointIndex)
    {
        RectangleF result = RectangleF.Empty;
        int index = this.GetSliceIndex(seriesIndex, pointIndex);
        RectangleF rect = sliceBounds[index];
        if (!Data.IsHole(rect.X) &&
            !Data.IsHole(rect.Y))
        {
            result.X = rect.X;
            result.Y = rect.Y;
            result.Width = rect.Width;
            result.Height = result.Width + rect.Height;
        }
        return result;
    }
    /// <summary>
    /// Converts an angle using the default semi-axes; see ScaleAngle.
    /// </summary>
    internal double ToBaseAngle(double value, bool positive)
    {
        return ScaleAngle(value, positive, defaultAngle, defaultRadius);
    }
    /// <summary>
    /// Uses the pie's own semi-axes when both per-pie arrays exist; otherwise it uses the defaults
    /// without checking the index.
    /// </summary>
    internal double GetPointAngleAt(int pointIndex, double value, bool positive)
    {
        if (pointAngles == null || pointRadii == null)
        {
            return ToBaseAngle(value, positive);
        }
        if (pointIndex < 0 || pointIndex >= pointCount)
        {
            throw new ArgumentException(Localizer.GetString("Invalid point index specified"));
        }
        return ScaleAngle(value, positive, pointAngles[pointIndex], pointRadii[pointIndex]);
    }
    /// <summary>
    /// Converts between a geometric angle and an ellipse's parametric angle through atan(k·tan v),
    /// with k = rangeY/rangeX when positive is true and rangeX/rangeY otherwise. Circular pies get
    /// value back unchanged. The loops first bring value into 0 to 2π. Atan covers only −π/2 to
    /// π/2, so inputs in (π/2, 3π/2] get π added and negative results get a full turn. E.g. rangeX
    /// 2, rangeY 1, positive false and value 3π/4: atan(2·−1) = −1.107, plus π gives 2.034.
    /// </summary>
    double ScaleAngle(double value, bool positive, double rangeX, double rangeY)
    {
        if (!usesCustomAngles) return value;
        double coef;
        if (positive)
        {
            coef = rangeY / rangeX;
        }
        else
        {
            coef = rangeX / rangeY;
        }
        while (value < 0) value += 2.0 * Math.PI;
        while (value > 2.0 * Math.PI) value -= 2.0 * Math.PI;
        double angle = Math.Atan(coef * Math.Tan(value));
        if (value > Math.PI * .5 && value <= 1.5 * Math.PI)
        {
            angle += Math.PI;
        }
        if (angle < 0) angle += 2.0 * Math.PI;
        return angle;
    }
    /// <summary>
    /// The same conversion using the default semi-axes, with positive false.
    /// </summary>
    internal double GetAngleForValue(double angle)
    {
        return ToBaseAngle(angle, false);
    }
    /// <summary>
    /// Converts an angle for one pie with positive false; the midpoint and elliptical hit tests use
    /// it.
    /// </summary>
    internal double GetRadiansAt(int pointIndex, double angle)
    {
        return GetPointAngleAt(pointIndex, angle, false);
    }
    /// <summary>
    /// The first call only validates the indexes and throws on bad ones; the distance is then
    /// truncated toward zero to an int.
    /// </summary>
    internal int GetSliceDistance(int seriesIndex, int pointIndex, int x, int y, bool ignorePercent)
    {
        GetSliceIndex(seriesIndex, pointIndex);
        return (int)GetCircularSliceDistance(seriesIndex, pointIndex, x, y, ignorePercent);
    }
    /// <summary>
    /// Distance from (x, y) to one circular slice, 0 when inside it; elliptical pies go to
    /// GetEllipticSliceDistance instead. With ignorePercent, the pie's label anchor becomes the
    /// center and the radius grows by 10%, e.g. 80 becomes 88. The hole gets no special handling
    /// here. Returns double.MaxValue when the slice center is a hole value.
    /// </summary>
    private double GetCircularSliceDistance(int seriesIndex, int pointIndex, double x, double y, bool ignorePercent)
    {
        int index = this.GetSliceIndex(seriesIndex, pointIndex);
        if (usesCustomAngles)
        {
            return this.GetEllipticSliceDistance(seriesIndex, pointIndex, x, y, ignorePercent);
        }
        double doubleRadiusFactor = GetPointValue(pointIndex);
        RectangleF rect = sliceBounds[index];
        if (ignorePercent)
        {
            rect.X = (float)labelAnchors[pointIndex].X;
            rect.Y = (float)labelAnchors[pointIndex].Y;
            doubleRadiusFactor *= 1.1;
        }
        double shortestDistance = double.MaxValue;
        double distanceToLimit = doubleRadiusFactor * doubleRadiusFactor;
        if (
            !Data.IsHole(rect.X) &&
            !Data.IsHole(rect.Y))
        {
            double xx = (x - rect.X);
            double yy = (y - rect.Y);
            double distanceCenter = xx * xx + yy * yy;
            double angle = Math.Atan2(VisualPosition(-yy), xx) * 180.0 / Math.PI % 360.0;
            if (angle < 0)
            {
                angle += 360;
            }
            double angleBegin = VisualPosition(-rect.Width);
            double angleEnd = VisualPosition(-(rect.Width + rect.Height));
            if (angleBegin < 0.0)
            {
                angleBegin += 360.0;
                angleEnd += 360.0;
            }
            if (
                (angle >= angleBegin && angle <= angleEnd) ||
                (angleEnd >= 360 && angle + 360 <= angleEnd)
            )
            {
                if (distanceCenter <= distanceToLimit)
                {
                    shortestDistance = 0;
                    return shortestDistance;
                }
                double distance = Math.Sqrt(distanceCenter) - doubleRadiusFactor;
                if (distance < shortestDistance)
                {
                    shortestDistance = distance;
                }
            }
            else
            {
                // Outside the slice's angles, the nearer of the two edges, from the center to the
                // start and end rim points, decides the distance.
                angleBegin *= 0.017453292519943295;
                angleEnd *= 0.017453292519943295;
                double xxxb = rect.X + doubleRadiusFactor * Math.Cos(angleBegin);
                double yyyb = rect.Y + VisualPosition(-1.0) * doubleRadiusFactor * Math.Sin(angleBegin);
                double xxxe = rect.X + doubleRadiusFactor * Math.Cos(angleEnd);
                double yyye = rect.Y + VisualPosition(-1.0) * doubleRadiusFactor * Math.Sin(angleEnd);

                double distZ = ComputeSegmentValue(rect.X, rect.Y,
                    xxxb, yyyb,
                    x, y);

                if (distZ < shortestDistance)
                {
                    shortestDistance = distZ;
                }

                distZ = ComputeSegmentValue(rect.X, rect.Y,
                    xxxe, yyye,
                    x, y);

                if (distZ < shortestDistance)
                {
                    shortestDistance = distZ;
                }
            }
        }
        return shortestDistance;
    }
    /// <summary>
    /// Distance from (x, y) to one elliptical slice. Angles here come from Atan2 on the raw screen
    /// offsets and the stored degrees are used directly, without VisualPosition. With
    /// ignorePercent, the center moves to the label anchor raised by labelYOffset, and both
    /// semi-axes grow by 10%.
    /// </summary>
    private double GetEllipticSliceDistance(int seriesIndex, int pointIndex, double x, double y, bool ignorePercent)
    {
        double shortestDistance = double.MaxValue;
        int index = this.GetSliceIndex(seriesIndex, pointIndex);
        RectangleF rect = sliceBounds[index];
        double rangeX = GetPointAngle(pointIndex);
        double rangeY = GetPointRadius(pointIndex);
        if (ignorePercent)
        {
            rect.X = (float)labelAnchors[pointIndex].X;
            rect.Y = (float)(labelAnchors[pointIndex].Y - labelYOffset);
            rangeX *= 1.1;
            rangeY *= 1.1;
        }

        if (
            !Data.IsHole(rect.X) &&
            !Data.IsHole(rect.Y))
        {
            double xx = (x - rect.X);
            double yy = (y - rect.Y);
            double distanceCenter = xx * xx + yy * yy;
            double angle = Math.Atan2(yy, xx) * 180.0 / Math.PI;
            if (angle < 0)
            {
                angle += 360;
            }
            double angleBegin = rect.Width;
            double angleEnd = rect.Width + rect.Height;
            // The cursor's angle becomes the ellipse parameter t, and the rim point (rangeX·cos t,
            // rangeY·sin t) gives the squared boundary distance in that direction.
            double angleRadius = GetRadiansAt(pointIndex, angle * Math.PI / 180);

            if (
                (angle >= angleBegin && angle <= angleEnd) ||
                (angleEnd >= 360 && angle + 360 <= angleEnd)
            )
            {
                double slice = rangeX * Math.Cos(angleRadius);
                double slice2 = rangeY * Math.Sin(angleRadius);
                double distanceToLimit = slice * slice + slice2 * slice2;

                if (distanceCenter <= distanceToLimit)
                {

                    // Without per-pie values, the hole is the default ellipse scaled by 0.01 ×
                    // InnerRadius in the same direction, and inside it the distance is measured to
                    // the hole's edge. With per-pie values, the hole size is 0, so any point
                    // inside the rim gives 0.
                    double xr = usesPointValues ? 0.0 : scaledDefaultAngle * slice / rangeX;
                    double yr = usesPointValues ? 0.0 : scaledDefaultRadius * slice2 / rangeY;
                    double distner = usesPointValues ? 0.0 : xr * xr + yr * yr;
                    if (distanceCenter > distner)
                    {
                        shortestDistance = 0.0;
                    }
                    else
                    {
                        shortestDistance = Math.Sqrt(distner) - Math.Sqrt(distanceCenter);
                    }
                }
                else
                {
                    // Beyond the rim: the cursor's distance from the center minus the boundary's
                    // distance in that direction.
                    double distance = Math.Sqrt(distanceCenter) - Math.Sqrt(distanceToLimit);
                    if (distance < shortestDistance)
                    {
                        shortestDistance = distance;
                    }
                }
            }
            else
            {
                // Outside the slice's angles: the edge rim points come from the parametric start
                // and end angles.
                angleBegin *= 0.017453292519943295;
                angleEnd *= 0.017453292519943295;
                angleBegin = GetRadiansAt(pointIndex, angleBegin);
                angleEnd = GetRadiansAt(pointIndex, angleEnd);
                double xxxb = rect.X + rangeX * Math.Cos(angleBegin);
                double yyyb = rect.Y + rangeY * Math.Sin(angleBegin);
                double xxxe = rect.X + rangeX * Math.Cos(angleEnd);
                double yyye = rect.Y + rangeY * Math.Sin(angleEnd);

                double distZ = ComputeSegmentValue(rect.X, rect.Y,
                    xxxb, yyyb,
                    x, y);

                if (distZ < shortestDistance)
                {
                    shortestDistance = distZ;
                }

                distZ = ComputeSegmentValue(rect.X, rect.Y,
                    xxxe, yyye,
                    x, y);

                if (distZ < shortestDistance)
                {
                    shortestDistance = distZ;
                }
            }
        }
        return shortestDistance;
    }
    /// <summary>
    /// Elliptical distance for a flat slice index, used by FindNearestSlice. It recovers the pie
    /// index with GetSeriesAndPoint, never uses label anchors, and sizes the hole from the pie's
    /// own semi-axes; with InnerRadius 40, the hole is 40% of them.
    /// </summary>
    private double GetDistanceToSlice(int index, double x, double y)
    {
        double shortestDistance = double.MaxValue;
        RectangleF rect = sliceBounds[index];
        if (
            !Data.IsHole(rect.X) &&
            !Data.IsHole(rect.Y))
        {
            double xx = (x - rect.X);
            double yy = (y - rect.Y);
            double distanceCenter = xx * xx + yy * yy;
            double angle = Math.Atan2(yy, xx) * 180.0 / Math.PI;
            if (angle < 0)
            {
                angle += 360;
            }
            double angleBegin = rect.Width;
            double angleEnd = rect.Width + rect.Height;
            int y2 = 0;
            int pointIndex = this.GetSeriesAndPoint(index, out y2);
            double angleRadius = angle * Math.PI / 180;
            angleRadius = GetRadiansAt(pointIndex, angleRadius);
            double range = GetPointAngle(pointIndex);
            double range2 = GetPointRadius(pointIndex);

            if (
                (angle >= angleBegin && angle <= angleEnd) ||
                (angleEnd >= 360 && angle + 360 <= angleEnd)
            )
            {
                double slice = range * Math.Cos(angleRadius);
                double slice2 = range2 * Math.Sin(angleRadius);
                double distanceToLimit = slice * slice + slice2 * slice2;

                if (distanceCenter <= distanceToLimit)
                {
                    double xr = usesPointValues ? 0.0 : scaledDefaultAngle * slice / defaultAngle;
                    double yr = usesPointValues ? 0.0 : scaledDefaultRadius * slice2 / defaultRadius;
                    double distner = usesPointValues ? 0.0 : xr * xr + yr * yr;
                    if (distanceCenter > distner)
                    {
                        shortestDistance = 0.0;
                    }
                    else
                    {
                        shortestDistance = Math.Sqrt(distner) - Math.Sqrt(distanceCenter);
                    }
                }
                else
                {
                    double distance = Math.Sqrt(distanceCenter) - Math.Sqrt(distanceToLimit);
                    if (distance < shortestDistance)
                    {
                        shortestDistance = distance;
                    }
                }
            }
            else
            {
                angleBegin *= 0.017453292519943295;
                angleEnd *= 0.017453292519943295;
                angleBegin = GetRadiansAt(pointIndex, angleBegin);
                angleEnd = GetRadiansAt(pointIndex, angleEnd);
                double xxxb = rect.X + range * Math.Cos(angleBegin);
                double yyyb = rect.Y + range2 * Math.Sin(angleBegin);
                double xxxe = rect.X + range * Math.Cos(angleEnd);
                double yyye = rect.Y + range2 * Math.Sin(angleEnd);

                double dd = ComputeSegmentValue(rect.X, rect.Y,
                    xxxb, yyyb,
                    x, y);

                if (dd < shortestDistance)
                {
                    shortestDistance = dd;
                }

                dd = ComputeSegmentValue(rect.X, rect.Y,
                    xxxe, yyye,
                    x, y);

                if (dd < shortestDistance)
                {
                    shortestDistance = dd;
                }
            }
        }
        return shortestDistance;
    }
    /// <summary>
    /// Stores the label shapes for one pie, allocating the array on the first call; an index at or
    /// past pointCount is ignored.
    /// </summary>
    internal void SetSliceLabels(int index, HitShapeList labels)
    {
        if (sliceLabels == null)
        {
            sliceLabels = new HitShapeList[pointCount];
        }
        if (index < pointCount)
        {
            sliceLabels[index] = labels;
        }
    }
    /// <summary>
    /// Rebuilds allLabels from every pie's labels in pie order and returns their count, or 0 before
    /// any labels are set. It must run before GetPoint and GetPoints, which read allLabels as the
    /// last call left it.
    /// </summary>
    public override int GetPointCount()
    {
        if (sliceLabels != null)
        {
            if (allLabels == null)
                allLabels = new HitShapeList();
            else allLabels.Clear();
            for (int z = 0; z < sliceLabels.Length; ++z)
            {
                if (sliceLabels[z] != null)
                {
                    allLabels.AddRange(sliceLabels[z].ToArray(typeof(HitShape)));
                }
            }

            return allLabels.Count;
        }
        return 0;
    }
    /// <summary>
    /// Position of one flattened label shape; Point.Empty for an out-of-range index or before
    /// GetPointCount has run.
    /// </summary>
    public override Point GetPoint(int index)
    {
        if (allLabels == null || index < 0 || index >= allLabels.Count) return Point.Empty;
        return allLabels[index].ToPoint();
    }
    /// <summary>
    /// Outline of one flattened label shape, or null in the same cases.
    /// </summary>
    public override PointF[] GetPoints(int index)
    {
        if (allLabels == null || index < 0 || index >= allLabels.Count) return null;
        return allLabels[index].GetOutline();
    }
    #endregion
}
/// <summary>
/// Polar mapping for series drawn around a circle, with X as an angle and Y as a distance from the
/// center. All axis settings are read once in the constructor.
/// </summary>
class CircularSeriesBase : ChartSeriesRenderer
{
#region Data
    protected Circular circularScale;
    /// <summary>
    /// Y value drawn at the center: the Y axis maximum when that axis is reversed, otherwise its
    /// minimum.
    /// </summary>
    protected double minValue;
    protected double startAngle;
    /// <summary>
    /// Set from the axis UsesDegrees flag; when true, GetCoordAt converts the result angle to
    /// degrees.
    /// </summary>
    protected bool usesLogScale;
    protected bool isReversed;
    /// <summary>
    /// −1 when the X axis is not reversed, which flips the sign of the sine term on screen; 1 when
    /// it is reversed.
    /// </summary>
    protected double orientation = 1;
    protected DataPoint center = DataPoint.Origin;
    /// <summary>
    /// Pixels per data unit of radius.
    /// </summary>
    protected double scale = 1.0;
    /// <summary>
    /// Axis limits; NaN until the constructor reads the axes.
    /// </summary>
    protected double maxY = double.NaN;
    protected double minY = double.NaN;
    protected double maxX = double.NaN;
    protected double minX = double.NaN;
#endregion
#region Constructor
    internal CircularSeriesBase(ChartPanel panel, C1.Win.C1Chart.ChartGroup group) : base(panel, group)
    {
        ChartAxis sd = this.primaryOptions;
        if (sd.Reversed)
        {
            orientation = 1;
        }
        else
        {
            orientation = -1;
        }
        circularScale = sd.CircularSettings;
        startAngle = sd.StartAngle;
        center = new DataPoint(sd.CenterPointF);
        usesLogScale = sd.UsesDegrees;
        scale = sd.PixelsPerUnit;
        minX = sd.Minimum;
        maxX = sd.Maximum;

        sd = secondaryOptions;
        isReversed = sd.Reversed;
        if (isReversed)
        {
            minValue = sd.Maximum;
        }
        else
        {
            minValue = sd.Minimum;
        }
        minY = sd.Minimum;
        maxY = sd.Maximum;
    }
    internal ChartAxis primaryOptions
    {
        get { return Host.Model.PrimaryXAxis; }
    }
    internal ChartAxis secondaryOptions
    {
        get { return Host.Model.PrimaryYAxis; }
    }
#endregion
    #region Conversion methods
    /// <summary>
    /// Polar to pixel: the radius is yvalue's distance from minValue, and the angle is xvalue plus
    /// startAngle, converted by the circular scale. E.g. minValue 0, yvalue 10, scale 5 and angle 0
    /// give a point 50 pixels right of center; at angle π/2 with orientation −1, the point is 50
    /// pixels above center.
    /// </summary>
    public override Point GetPixelAt(double xvalue, double yvalue)
    {
        Point pt = EmptyPoint;
        double angleRadius = circularScale.ToRadiansIfDegrees(xvalue + startAngle);
        double height;
        if (isReversed)
        {
            height = minValue - yvalue;
        }
        else
        {
            height = yvalue - minValue;
        }
        pt.X = (int)Math.Round(height * Math.Cos(angleRadius) * scale + center.X);
        pt.Y = (int)Math.Round(height * Math.Sin(angleRadius) * orientation * scale + center.Y);
        return pt;
    }
    /// <summary>
    /// Pixel to polar, the inverse of GetPixelAt. The offset is normalized and its Y part divided
    /// by orientation to undo the flip; the start angle is subtracted and the result wrapped into 0
    /// to 2π, then converted to degrees if usesLogScale. The radius is divided by scale and moved
    /// back from minValue. At the exact center, the direction is taken as (0, 0).
    /// </summary>
    public override DataPoint GetCoordAt(int x, int y)
    {
        double cx = x - center.X;
        double cy = y - center.Y;

        double length = Math.Sqrt(cx * cx + cy * cy);
        if (length != 0)
        {
            cx /= length;
            cy /= length * orientation;
        }
        else
        {
            cx = 0;
            cy = 0;
        }
        double angle = Math.Atan2(cy, cx);
        double fullCircle = 2 * Math.PI;
        angle -= circularScale.GetStartRadians();
        angle %= fullCircle;
        if (angle < 0)
        {
            angle += fullCircle;
        }
        if (usesLogScale)
        {
            angle = circularScale.RadiansToDegrees(angle);
        }
        length /= scale;
        if (isReversed)
        {
            length = minValue - length;
        }
        else
        {
            length += minValue;
        }
        return new DataPoint(angle, length);
    }
    /// <summary>
    /// Finds the first extra point with this series index and the same X and takes its Y; returns
    /// EmptyCoord when none matches.
    /// </summary>
    public virtual DataPoint FindValueAt(int seriesIndex, int pointIndex, DataPoint pt)
    {
        int i = 0;
        int count = ExtraPoints.Count;
        for (; i < count; ++i)
        {
            ChartSeriesRenderer.SeriesPoint poi = ExtraPoints[i];
            if (poi.Index == seriesIndex && poi.X == pt.X)
            {
                pt.Y = poi.Y;
                break;
            }
        }
        if (i == count)
        {
            return EmptyCoord;
        }
        return pt;
    }
    /// <summary>
    /// Returns EmptyPoint for an invalid value. When extra points exist, Y comes from FindValueAt
    /// without a range check; otherwise a Y outside minY to maxY gives EmptyPoint.
    /// </summary>
    public override Point GetPixelPosition(int seriesIndex, int pointIndex)
    {
        DataPoint pt = GetPointValue(seriesIndex, pointIndex);

        if (!IsValidCoord(pt)) return EmptyPoint;
        if (HasExtraPoints) pt = FindValueAt(seriesIndex, pointIndex, pt);
        else if (pt.Y < minY || pt.Y > maxY) return EmptyPoint;
        return GetPixelAt(pt.X, pt.Y);
    }
    /// <summary>
    /// Unit direction from the center to the point's position as given by GetCoordFromPoint.
    /// </summary>
    public override DataPoint GetCoordinate(int seriesIndex, int pointIndex)
    {
        DataPoint pt = GetCoordFromPoint(seriesIndex, pointIndex);
        DataPoint center = this.center;
        return ChartSeriesRenderer.GetNormalizedDirection(center.X, center.Y, pt.X, pt.Y);
    }
    public override DataPoint GetOffsetCoord(int seriesIndex, int pointIndex)
    {
        return GetCoordinate(seriesIndex, pointIndex);
    }
    #endregion
    #region Locate
    /// <summary>
    /// Distance used by the focus hit test. XCoord compares angles only and YCoord compares radial
    /// values only, both in data units after GetCoordAt. XandYCoord takes the Euclidean distance
    /// from the cursor to the point's GetCoordFromPoint position. Any other focus value gives
    /// double.MaxValue.
    /// </summary>
    private double GetFocusDistance(int x, int y, C1.Win.C1Chart.CoordinateFocusEnum xcoordfocus, int seriesIndex, int pointIndex)
    {
        double shortestDistance = double.MaxValue;
        DataPoint cursor = EmptyCoord;
        DataPoint value = EmptyCoord;
        switch (xcoordfocus)
        {
            case C1.Win.C1Chart.CoordinateFocusEnum.XCoord:
                cursor = GetCoordAt(x, y);
                value = GetPointValue(seriesIndex, pointIndex);
                shortestDistance = Math.Abs(value.X - cursor.X);
                break;
            case C1.Win.C1Chart.CoordinateFocusEnum.YCoord:
                cursor = GetCoordAt(x, y);
                value = GetPointValue(seriesIndex, pointIndex);
                if (HasExtraPoints)
                {
                    value = FindValueAt(seriesIndex, pointIndex, value);
                }
                shortestDistance = Math.Abs(value.Y - cursor.Y);
                break;
            case C1.Win.C1Chart.CoordinateFocusEnum.XandYCoord:
                value = GetCoordFromPoint(seriesIndex, pointIndex);
                cursor.X = value.X - x;
                cursor.Y = value.Y - y;
                shortestDistance = Math.Sqrt(cursor.X * cursor.X + cursor.Y * cursor.Y);
                break;
        }
        return shortestDistance;
    }
    /// <summary>
    /// A valid actualPointIndex on entry limits the search to that one series. Points with a hole X
    /// or Y are skipped, and on equal distances the first point found is kept. On success,
    /// actualPointIndex holds the series index, actualSeriesIndex the point index, and
    /// actualSliceIndex the rounded distance.
    /// </summary>
    public override bool HitTestFocus(int x, int y, C1.Win.C1Chart.CoordinateFocusEnum xcoordfocus, ref int actualPointIndex, out int actualSeriesIndex, out int actualSliceIndex)
    {
        bool nearestFound = false;
        actualSeriesIndex = -1;
        actualSliceIndex = -1;
        double shortestDistance = double.MaxValue;
        double distance = 0;
        int seriesCount = SeriesItems.Count;
        int i = 0;
        if (actualPointIndex >= 0 && actualPointIndex < seriesCount)
        {
            i = actualPointIndex;
            seriesCount = actualPointIndex + 1;
        }
        while (i < seriesCount)
        {
            ChartDataSeries series = SeriesItems[i];
            DataPoint[] points = series.PointData.GetPoints();
            int pointCount = points.Length;
            for (int j = 0; j < pointCount; ++j)
            {
                DataPoint pt = points[j];
                if (series.IsHole(pt.X) ||
                    series.IsHole(pt.Y)) continue;

                distance = GetFocusDistance(x, y, xcoordfocus, i, j);

                if (distance < shortestDistance)
                {
                    actualPointIndex = i;
                    actualSeriesIndex = j;
                    shortestDistance = distance;
                    nearestFound = true;
                }
            }
            ++i;
        }
        if (nearestFound)
        {
            actualSliceIndex = (int)Math.Round((double)shortestDistance);
        }
        return nearestFound;
    }
    /// <summary>
    /// Line hit test: measures the cursor's distance to each segment between consecutive points and
    /// skips segments that touch a hole, so a series needs two points to be found. Only the series
    /// index is reported, in actualPointIndex, with the rounded distance in actualSliceIndex.
    /// </summary>
    public override bool HitTest(int x, int y, ref int actualPointIndex, out int actualSliceIndex)
    {
        bool nearestFound = false;
        actualSliceIndex = -1;
        double shortestDistance = double.MaxValue;
        double distance = 0;
        int seriesCount = SeriesItems.Count;
        int i = 0;
        if (actualPointIndex >= 0 && actualPointIndex < seriesCount)
        {
            i = actualPointIndex;
            seriesCount = actualPointIndex + 1;
        }
        while (i < seriesCount)
        {
            ChartDataSeries series = SeriesItems[i];
            DataPoint[] points = series.PointData.GetPoints();
            int pointCount = points.Length;
            for (int j = 0; j < pointCount - 1; ++j)
            {
                DataPoint pt = points[j];
                DataPoint pointEnd = points[j + 1];
                if (series.IsHole(pt.X) ||
                    series.IsHole(pt.Y) ||
                    series.IsHole(pointEnd.X) ||
                    series.IsHole(pointEnd.Y)) continue;
                pt = GetCoordFromPoint(i, j);
                pointEnd = GetCoordFromPoint(i, j + 1);
                distance = ChartMath.DistanceFromPointToSegment(pt.X, pt.Y, pointEnd.X, pointEnd.Y,
                x, y);

                if (distance < shortestDistance)
                {
                    actualPointIndex = i;
                    shortestDistance = distance;
                    nearestFound = true;
                }
            }
            ++i;
        }
        if (nearestFound)
        {
            actualSliceIndex = (int)Math.Round((double)shortestDistance);
        }
        return nearestFound;
    }
    /// <summary>
    /// Inclusive bounds test; any NaN limit makes it return false, because every comparison with
    /// NaN fails.
    /// </summary>
    public override bool IsInRange(double x, double y)
    {
        return x >= minX && x <= maxX &&
        y >= minY && y <= maxY;
    }
    #endregion
}
/// <summary>
/// Polar mapping in which X must be one of the axis's major values, with each category placed at an
/// equal angle, and Y values may come from a PieSliceGroups map instead of the series data.
/// </summary>
class CircularCategorySeries : CircularSeriesBase
{
#region Data
    /// <summary>
    /// Category X values in angular order; a value's index fixes its angle.
    /// </summary>
    protected double[] categoryValues;
    protected PieSliceGroups categoryMap;
#endregion
#region Constructor
    internal CircularCategorySeries(ChartPanel panel, C1.Win.C1Chart.ChartGroup group) : base(panel, group)
    {
        categoryValues = primaryOptions.GetMajorValues();
    }
#endregion
#region Categories
    internal void SetCategoryMap(PieSliceGroups cw)
    {
        categoryMap = cw;
    }
    /// <summary>
    /// True once a category map is set, which makes the base class look up Y values through
    /// FindValueAt.
    /// </summary>
    protected override bool HasExtraPoints
    {
        get
        {
            return categoryMap != null;
        }
    }
#endregion
    #region Conversion methods
    /// <summary>
    /// An X that does not exactly equal a category value gives EmptyPoint. Category i of count sits
    /// at FullCircle × (0.25 + i / count) before startAngle; with 4 categories and FullCircle 360,
    /// they land at 90, 180, 270 and 360. The X term carries −orientation and the Y term is always
    /// negated, which differs from the base class formula.
    /// </summary>
    public override Point GetPixelAt(double xvalue, double yvalue)
    {
        Point pt = EmptyPoint;
        int count = categoryValues.Length;
        int i = 0;
        for (i = 0; i < count; ++i)
        {
            if (xvalue == categoryValues[i])
            {
                break;
            }
        }
        if (i >= count)
        {
            return pt;
        }
        xvalue = circularScale.FullCircle;
        xvalue = 0.25 * xvalue + i * xvalue / (count);
        double angleRadius = circularScale.ToRadiansIfDegrees(xvalue + startAngle);
        double height;
        if (isReversed)
        {
            height = minValue - yvalue;
        }
        else
        {
            height = yvalue - minValue;
        }
        pt.X = (int)Math.Round(-orientation * height * Math.Cos(angleRadius) * scale + center.X);
        pt.Y = (int)Math.Round(-height * Math.Sin(angleRadius) * scale + center.Y);
        return pt;
    }
    /// <summary>
    /// Inverse of this class's GetPixelAt that snaps to the nearest category. The signs undo
    /// GetPixelAt's, and the start angle plus a quarter turn are subtracted before wrapping into 0
    /// to 2π.
    /// </summary>
    public override DataPoint GetCoordAt(int x, int y)
    {
        double cx = x - center.X;
        double cy = y - center.Y;
        double length = Math.Sqrt(cx * cx + cy * cy);
        if (length != 0)
        {
            cx /= (-length * orientation);
            cy /= -length;
        }
        else
        {
            cx = 0;
            cy = 0;
        }
        double angle = Math.Atan2(cy, cx);
        double fullCircle = 2 * Math.PI;
        angle -= circularScale.GetStartRadians();
        angle -= Math.PI / 2;
        angle %= fullCircle;
        if (angle < 0)
        {
            angle += fullCircle;
        }
        // The int parameters are reused: y becomes the category count and x the chosen index.
        // After RoundDouble, the index moves up one when the next category is closer, and the last
        // category wraps to 0 when the full turn is closer. E.g. 4 categories (step about 1.571)
        // and angle 1.0 give category 1.
        y = categoryValues.Length;
        double step = fullCircle / y;
        x = RoundDouble(angle / step);
        if (x < y - 1)
        {
            if (Math.Abs(angle - x * step) > Math.Abs((x + 1) * step - angle))
            {
                ++x;
            }
        }
        else
        {
            if (Math.Abs(angle - x * step) > Math.Abs(fullCircle - angle))
            {
                x = 0;
            }
        }
        length /= scale;
        if (isReversed)
        {
            length = minValue - length;
        }
        else
        {
            length += minValue;
        }
        return new DataPoint(categoryValues[x], length);
    }
    /// <summary>
    /// Y comes from this series' entry in the category group matching X. Returns EmptyCoord when
    /// the group or the entry is missing, or when its value is outside minY to maxY or is a hole.
    /// Requires categoryMap to be set.
    /// </summary>
    public override DataPoint FindValueAt(int seriesIndex, int pointIndex, DataPoint pt)
    {
        PieSliceGroups.XGroup list = categoryMap.FindGroupByValue(pt.X);
        if (list == null) return EmptyCoord;
        PieSliceGroups.PointEntry point = list.FindPoint(seriesIndex);
        if (point == null ||
            point.Value < minY ||
            point.Value > maxY ||
            Data.IsHole(point.Value)
            ) return EmptyCoord;
        pt.Y = point.Value;
        return pt;
    }
    /// <summary>
    /// Unlike the base class, the Y range check applies after the map lookup as well.
    /// </summary>
    public override Point GetPixelPosition(int seriesIndex, int pointIndex)
    {
        if (categoryMap == null) return base.GetPixelPosition(seriesIndex, pointIndex);
        DataPoint pt = GetPointValue(seriesIndex, pointIndex);

        if (!IsValidCoord(pt)) return EmptyPoint;
        if (HasExtraPoints) pt = FindValueAt(seriesIndex, pointIndex, pt);
        if (pt.Y < minY || pt.Y > maxY) return EmptyPoint;
        return GetPixelAt(pt.X, pt.Y);
    }
    /// <summary>
    /// Counts the pending entries for the series, or returns 0 when Pending is null; every entry
    /// must be a Chart2DRenderer.SeriesPointData or the cast throws.
    /// </summary>
    public override int GetSegmentCount(int seriesIndex)
    {
        int result = 0;
        if (Pending != null)
        {
            foreach (object o in Pending)
            {
                if (((Chart2DRenderer.SeriesPointData)o).SeriesIndex == seriesIndex)
                {
                    ++result;
                }
            }
        }
        return result;
    }
    /// <summary>
    /// Linear search for the first pending entry with a matching series and point index; null if
    /// there is none.
    /// </summary>
    Chart2DRenderer.SeriesPointData FindSeriesPoint(int seriesIndex, int pointIndex)
    {
        if (Pending != null)
        {
            foreach (Chart2DRenderer.SeriesPointData temp in Pending)
            {
                if (temp.SeriesIndex == seriesIndex &&
                    temp.PointIndex == pointIndex)
                    return temp;
            }
        }
        return null;
    }
#endregion
    #region Values
    /// <summary>
    /// stackingIndex is matched as the point index; returns that entry's X values, or null.
    /// </summary>
    public override double[] GetValues(int seriesIndex, int stackingIndex)
    {
        Chart2DRenderer.SeriesPointData temp = FindSeriesPoint(seriesIndex, stackingIndex);
        if (temp != null)
        {
            return temp.XValues;
        }
        return null;
    }
    /// <summary>
    /// Returns the Y values of the entry found by the same lookup, or null.
    /// </summary>
    public override double[] GetLimits(int seriesIndex, int stackingIndex)
    {
        Chart2DRenderer.SeriesPointData temp = FindSeriesPoint(seriesIndex, stackingIndex);
        if (temp != null)
        {
            return temp.YValues;
        }
        return null;
    }
    #endregion
}
/// <summary>
/// Width and height held as doubles in X and Y, with conversions to and from the System.Drawing
/// size types.
/// </summary>
struct DoubleSize
{
    private double x;
    private double y;

    public DoubleSize(int i, int j)
    {
        x = i;
        y = j;
    }

    public DoubleSize(float x, float y)
    {
        this.x = x;
        this.y = y;
    }

    public DoubleSize(double f, double s)
    {
        x = f;
        y = s;
    }

    public DoubleSize(Size Size)
    {
        x = Size.Width;
        y = Size.Height;
    }

    public DoubleSize(SizeF Size)
    {
        x = Size.Width;
        y = Size.Height;
    }

    public DoubleSize(DoubleSize p)
    {
        x = p.x;
        y = p.y;
    }

    public static DoubleSize Zero
    {
        get { return new DoubleSize(0, 0); }
    }

    public double X
    {
        get { return x; }
        set { x = value; }
    }

    public double Y
    {
        get { return y; }
        set { y = value; }
    }

    public bool IsZero
    {
        get { return (x == 0 && y == 0); }
    }

    /// <summary>
    /// Rounds by adding 0.5 and truncating toward zero: 2.5 becomes 3, but −1.2 becomes 0.
    /// </summary>
    public Size ToSize()
    {
        return new Size((int)(x + .5), (int)(y + .5));
    }

    public SizeF ToSizeF()
    {
        return new SizeF((float)x, (float)y);
    }

    public DataPoint ToChartPoint()
    {
        return new DataPoint(x, y);
    }

    /// <summary>
    /// Exact comparison of both components; a NaN component never compares equal, not even to
    /// itself.
    /// </summary>
    public bool IsEqualTo(DoubleSize obj)
    {
        return (x == obj.x && y == obj.y);
    }

    /// <summary>
    /// Defers to ValueType's default hash.
    /// </summary>
    public override int GetHashCode()
    {
        return base.GetHashCode();
    }

    /// <summary>
    /// Equal only to another boxed DoubleSize with the same components.
    /// </summary>
    public override bool Equals(object obj)
    {
        return (obj is DoubleSize && IsEqualTo((DoubleSize)obj));
    }
}
