/*
 * Base for renderers that turn one chart group's data series into plotted values and pixel
 * positions. The constructor binds the renderer to a panel and a group and picks the X and Y axes
 * from the panel's model. Data reads go through the group's ChartData. GetPointValue is the one
 * fully built lookup. Most positional, hit-test and geometry queries are virtual defaults that
 * return empty points, null or zero until a subclass overrides them. The renderer also holds
 * lazily created state: ExtraPoints, and AccumulatedValues with running totals per key.
 */
using System;
using System.Drawing;
using C1.Win.C1Chart;

internal abstract class ChartSeriesRenderer
{
    /// <summary>
    /// Created on the first AddExtraPoint call, so it stays null for renderers that never add one.
    /// </summary>
    protected SeriesPointList ExtraPoints;
    internal ChartGroup Group;
    internal ChartPanel Host;
    internal System.Collections.ArrayList Pending;
    internal ChartAxis XAxis;
    internal ChartAxis YAxis;
    internal System.Collections.ArrayList Shapes;
    internal System.Collections.Hashtable AccumulatedValues;

    internal ChartSeriesRenderer(ChartPanel panel, ChartGroup group)
    {
        Host = (ChartPanel)panel;
        Group = group;
        XAxis = panel.Model.PrimaryXAxis;
        // The group that equals the chart's Group1 is plotted against PrimaryY2Axis. Any other
        // group uses PrimaryYAxis.
        if (Group.Equals((object)Group.Chart.ChartGroups.Group1))
        {
            YAxis = panel.Model.PrimaryY2Axis;
        }
        else
        {
            YAxis = panel.Model.PrimaryYAxis;
        }
    }

    internal ChartData Data
    {
        get
        {
            return Group.ChartData;
        }
    }

    internal ChartDataSeriesCollection SeriesItems
    {
        get
        {
            return Data.SeriesList;
        }
    }

    internal ChartDataSeries GetSeries(int index)
    {
        return SeriesItems[index];
    }

    internal bool IsInside(Point point)
    {
        return global::DataPoint.IsValidPoint(point);
    }

    internal bool IsValidCoord(DataPoint coord)
    {
        return global::DataPoint.IsValid(coord);
    }

    internal Point EmptyPoint
    {
        get
        {
            return global::DataPoint.EmptyPoint;
        }
    }

    internal DataPoint EmptyCoord
    {
        get
        {
            return global::DataPoint.Empty;
        }
    }

    internal int ToDeviceInt(int value, int divisor)
    {
        return ChartMath.IntegerDivide(value, divisor);
    }

    internal int RoundFloat(float value)
    {
        return ChartMath.TruncateSingle(value);
    }

    internal int RoundDouble(double value)
    {
        return ChartMath.TruncateDouble(value);
    }

    internal int RoundInt(int value)
    {
        return ChartMath.Halve(value);
    }

    internal PointF ToPointF(Point point)
    {
        return new PointF((float)point.X, (float)point.Y);
    }

    /// <summary>
    /// Only Show and ExcludeHoles count as displayed. Any other Display value makes GetPointValue
    /// return EmptyCoord for that series.
    /// </summary>
    internal bool IsDisplayed(ChartDataSeries series)
    {
        return series.Display == SeriesDisplayEnum.Show || series.Display == SeriesDisplayEnum.ExcludeHoles;
    }

    protected virtual bool HasExtraPoints
    {
        get
        {
            // Turns true once AddExtraPoint has run, because the list is only created there.
            return ExtraPoints is object;
        }
    }

    public void AddExtraPoint(int index, DataPoint coord)
    {
        if (ExtraPoints is null)
        {
            ExtraPoints = new SeriesPointList();
        }

        ExtraPoints.Add(new SeriesPoint(index, coord));
    }

    /// <summary>
    /// Returns EmptyCoord for an out-of-range series index, a hidden series, a negative point index
    /// or an index past the data.
    /// </summary>
    public virtual DataPoint GetPointValue(int seriesIndex, int pointIndex)
    {
        var Result = EmptyCoord;
        if (seriesIndex < 0 || seriesIndex >= SeriesItems.Count)
        {
            return Result;
        }

        var series = this.GetSeries(seriesIndex);
        if (this.IsDisplayed(series) && pointIndex >= 0)
        {
            // Interval series report the histogram bin count as Y and the bin midpoint as X. For
            // example, bounds [0,10,20] and counts [3,5] at pointIndex 1 give Y=5 and
            // X=(10+20)*0.5=15. IntervalBounds therefore needs one more entry than IntervalCounts.
            if (series.UsesIntervals)
            {
                var counts = series.Histogram.IntervalCounts;
                if (pointIndex < counts.Length)
                {
                    var bounds = series.Histogram.IntervalBounds;
                    Result.Y = counts[pointIndex];
                    Result.X = (bounds[pointIndex] + bounds[pointIndex + 1]) * 0.5;
                }
            }
            else if (pointIndex < series.PointData.Length)
            {
                // Only the first two entries of the value array are read, as X and Y.
                var res = series.GetValueArray(pointIndex);
                Result = new DataPoint(res[0], res[1]);
                // If either coordinate is a hole value, the whole point is dropped, not just one
                // axis.
                if (series.IsHole(Result.X) || series.IsHole(Result.Y))
                {
                    Result = EmptyCoord;
                }
            }
        }

        return Result;
    }

    public virtual Point GetPixelAt(double x, double y)
    {
        return EmptyPoint;
    }

    public virtual DataPoint GetCoordAt(int seriesIndex, int pointIndex)
    {
        return EmptyCoord;
    }

    public virtual Point GetPixelPosition(int seriesIndex, int pointIndex)
    {
        return EmptyPoint;
    }

    public virtual DataPoint GetCoordinate(int seriesIndex, int pointIndex)
    {
        return EmptyCoord;
    }

    public virtual DataPoint GetOffsetCoord(int seriesIndex, int pointIndex)
    {
        return EmptyCoord;
    }

    /// <summary>
    /// In the base version the ref seriesIndex is overwritten with -1 and false means nothing was
    /// hit.
    /// </summary>
    public virtual bool HitTestFocus(int x, int y, CoordinateFocusEnum focus, ref int seriesIndex, out int pointIndex, out int distance)
    {
        seriesIndex = -1;
        pointIndex = -1;
        distance = -1;
        return false;
    }

    public virtual bool HitTest(int x, int y, ref int seriesIndex, out int distance)
    {
        // The point index from the focused test is thrown away. Only the series index and distance
        // reach the caller, and both are tested on X and Y together.
        var zero = -1;
        return this.HitTestFocus(x, y, CoordinateFocusEnum.XandYCoord, ref seriesIndex, out zero, out distance);
    }

    /// <summary>
    /// Gives a square of the series symbol size centred on the point's pixel position, or an empty
    /// rectangle when that position fails IsInside. For example, a point at (100,50) with size 6
    /// gives (97,47,6,6). Because the base GetPixelPosition returns EmptyPoint, real bounds need a
    /// subclass override.
    /// </summary>
    public virtual RectangleF GetSymbolBounds(int seriesIndex, int pointIndex)
    {
        var result = (RectangleF)Rectangle.Empty;
        var point = this.GetPixelPosition(seriesIndex, pointIndex);
        if (this.IsInside(point))
        {
            var size = Group.ChartData.SeriesList[seriesIndex].SymbolStyle.Size;
            result = new RectangleF((float)(point.X - size / 2), (float)(point.Y - size / 2), (float)size, (float)size);
        }

        return result;
    }

    public static DataPoint GetNormalizedDirection(double x1, double y1, double x2, double y2)
    {
        // Gives the unit vector from the first point toward the second. For example, (0,0) to
        // (3,4) has length 5 and gives (0.6,0.8). If the two points coincide, the length is 0 and
        // both components become NaN.
        var result = new DataPoint(x2 - x1, y2 - y1);
        var sqrt = Math.Sqrt(result.X * result.X + result.Y * result.Y);
        result.X /= sqrt;
        result.Y /= sqrt;
        return result;
    }

    public virtual DataPoint GetCoordFromPoint(int seriesIndex, int pointIndex)
    {
        // Wraps the pixel position, not a data value, so it has the same override dependency as
        // GetSymbolBounds.
        return new DataPoint(this.GetPixelPosition(seriesIndex, pointIndex));
    }

    public double ComputeSegmentValue(double px, double py, double x1, double y1, double x2, double y2)
    {
        return ChartMath.DistanceFromPointToSegment(px, py, x1, y1, x2, y2);
    }

    public virtual int GetPointCount()
    {
        return 0;
    }

    public virtual Point GetPoint(int index)
    {
        return Point.Empty;
    }

    public virtual PointF[] GetPoints(int index)
    {
        return null;
    }

    public virtual int GetSegmentCount(int index)
    {
        return 0;
    }

    public virtual double[] GetValues(int seriesIndex, int pointIndex)
    {
        return null;
    }

    public virtual double[] GetLimits(int seriesIndex, int pointIndex)
    {
        return null;
    }

    /// <summary>
    /// These four helpers pass values through the bound axis's log-scale conversions. X always uses
    /// XAxis. Y uses whichever axis the constructor picked.
    /// </summary>
    public double ToAxisX(double value)
    {
        return XAxis.ToLogScale(value);
    }

    public double ToAxisY(double value)
    {
        return YAxis.ToLogScale(value);
    }

    public double FromAxisX(double value)
    {
        return XAxis.FromLogScale(value);
    }

    public double FromAxisY(double value)
    {
        return YAxis.FromLogScale(value);
    }

    public virtual bool IsInRange(double x, double y)
    {
        return true;
    }

    internal virtual void AccumulateValue(double key, double amount)
    {
        // The table is created on first use. Keys are boxed doubles, so a total only builds up for
        // keys that compare exactly equal.
        if (AccumulatedValues is null)
            AccumulatedValues = new System.Collections.Hashtable();
        if (AccumulatedValues.ContainsKey(key))
        {
            // Adds to the existing total. For example, calls with (2.0,3) and then (2.0,4) leave 7
            // stored under key 2.0.
            double value = (double)AccumulatedValues[key];
            value += amount;
            AccumulatedValues[key] = value;
        }
        else
        {
            AccumulatedValues.Add(key, amount);
        }
    }

    public virtual double GetAccumulatedValue(double key)
    {
        // A key that was never accumulated, or a renderer with no table yet, reads as 0.
        double result = 0d;
        if (AccumulatedValues != null && AccumulatedValues.ContainsKey(key))
        {
            result = (double)AccumulatedValues[key];
        }

        return result;
    }


    /// <summary>
    /// Holds a point's index and its coordinates as doubles. All three data-bearing constructors
    /// route through Set, and the parameterless one leaves the defaults of 0.
    /// </summary>
    public class SeriesPoint
    {
        private void Set(int index, double x, double y)
        {
            Index = index;
            this.X = x;
            this.Y = y;
        }

        public SeriesPoint()
        {
        }

        public SeriesPoint(int index, double x, double y)
        {
            Set(index, x, y);
        }

        public SeriesPoint(int index, PointF point)
        {
            Set(index, (double)point.X, (double)point.Y);
        }

        public SeriesPoint(int index, DataPoint coord)
        {
            Set(index, (double)coord.X, (double)coord.Y);
        }

        public int Index;

        public double X;

        public double Y;
    }

    public class SeriesPointList : System.Collections.ArrayList
    {
        public SeriesPointList()
        {
        }

        /// <summary>
        /// The hiding indexer casts on read only. Every stored element must therefore be a
        /// SeriesPoint, as AddExtraPoint stores.
        /// </summary>
        public new SeriesPoint this[int index]
        {
            get
            {
                return (SeriesPoint)base[index];
            }
        }
    }


    /// <summary>
    /// Pairs an index with a PointF array that is kept as passed in, and exposes both read-only.
    /// </summary>
    public class PointSegment
    {
        private int index = -1;
        private PointF[] points;

        public PointSegment(int index, PointF[] points)
        {
            this.index = index;
            this.points = points;
        }

        public PointF[] Points
        {
            get
            {
                return points;
            }
        }

        public int Index
        {
            get
            {
                return index;
            }
        }
    }
}
