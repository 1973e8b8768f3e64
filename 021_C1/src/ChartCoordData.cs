/*
 * Stores a coordinate series as two double arrays, X and Y. Either array may be null or shorter
 * than the other. Count is the longer length, and positions past an array's end read as the
 * owner's hole value; GetPoint reads a null X as the point's index. dataTypes keeps the external
 * type for each CoordKind. ChartCoordArray reaches single columns through GetValues, TryGetValue,
 * SetLength and the point methods. ChartCoordSettings reads and writes xValues, yValues and
 * dataTypes directly.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using C1.Win.C1Chart;

/// <summary>
/// Holds the X and Y values of a coordinate series together with their external data types.
/// </summary>
[TypeConverter(typeof(C1.Win.C1ChartBase.c1ChartToStringTypeConverter))]
internal class ChartCoordData
{
    /// <summary>
    /// Owner that supplies the hole value and hole test. Its X and Y arrays are used to get the
    /// hole in each column's external type.
    /// </summary>
    private ChartCoordHolder series;
    internal double[] xValues;
    internal double[] yValues;
    /// <summary>
    /// Indexed by the CoordKind value; X and Y default to double.
    /// </summary>
    internal Type[] dataTypes = new Type[] { typeof(double), typeof(double), typeof(PointF) };

    internal ChartCoordData(ChartCoordHolder series)
    {
        this.series = series;
    }

    private float ToFloat(double value)
    {
        return C1ChartDataConverter.DoubleToFloat(value, true, false);
    }

    internal double HoleValue
    {
        get
        {
            return series.Hole;
        }
    }

    internal bool IsHole(double value)
    {
        return series.IsHole(value);
    }

    /// <summary>
    /// Only ever shortens. A null or empty array, a negative length, or a length at or above the
    /// current one leaves it alone. Example: [1, 2, 3] with length 2 becomes [1, 2]; length 0 gives
    /// an empty array, not null.
    /// </summary>
    internal void Truncate(ref double[] values, int length)
    {
        if (values != null && values.Length != 0 && length >= 0 && length < values.Length)
        {
            double[] truncated = new double[length];
            for (int i = 0; i < length; i++)
            {
                truncated[i] = values[i];
            }
            values = truncated;
        }
    }

    internal int Count
    {
        get
        {
            // Example: X of length 3 with Y null gives 3.
            int xLength = 0;
            int yLength = 0;
            if (xValues != null)
                xLength = xValues.Length;
            if (yValues != null)
                yLength = yValues.Length;
            if (yLength <= xLength)
                return xLength;
            return yLength;
        }
        set
        {
            // Negative counts clamp to 0. When X exists and is shorter than the request, only X is
            // padded with holes and Y is left as it is. Otherwise both arrays are truncated, and a
            // null X is not created.
            if (value < 0)
                value = 0;
            if (xValues != null && value > xValues.Length)
            {
                xValues = ExtendArrayOrNull(xValues, value, HoleValue);
                return;
            }
            Truncate(ref xValues, value);
            Truncate(ref yValues, value);
        }
    }

    /// <summary>
    /// Example: length 3 gives [0, 1, 2]; zero or less gives null. This turns implicit X positions
    /// into concrete values.
    /// </summary>
    internal static double[] CreateIndexArray(int length)
    {
        if (length <= 0)
            return null;
        double[] values = new double[length];
        for (int i = 0; i < length; i++)
        {
            values[i] = i;
        }
        return values;
    }

    /// <summary>
    /// Never shortens. Example: [1, 2] with length 4 and fill h gives [1, 2, h, h]; a null input
    /// gives an array filled entirely with h.
    /// </summary>
    internal static double[] ExtendArray(double[] values, int length, double fill)
    {
        if (values != null && values.Length > length)
            length = values.Length;
        double[] extended = new double[length];
        int start = 0;
        if (values != null)
        {
            start = values.Length;
            values.CopyTo(extended, 0);
        }
        for (int i = start; i < length; i++)
        {
            extended[i] = fill;
        }
        return extended;
    }

    /// <summary>
    /// Keeps a null array null instead of creating one.
    /// </summary>
    internal static double[] ExtendArrayOrNull(double[] values, int length, double fill)
    {
        if (values == null)
            return null;
        return ExtendArray(values, length, fill);
    }

    public DataPoint GetPoint(int index)
    {
        int count = Count;
        if (index < 0 || index >= count)
            throw new ArgumentOutOfRangeException();

        double x;
        // A null X means X equals the position; an X array that is merely short reads as a hole
        // there.
        if (xValues != null && index < xValues.Length)
            x = xValues[index];
        else if (xValues == null)
            x = index;
        else
            x = HoleValue;

        double y;
        if (yValues != null && index < yValues.Length)
            y = yValues[index];
        else
            y = HoleValue;

        return new DataPoint(x, y);
    }

    public void SetPoint(DataPoint point, int index)
    {
        // index must be below Count. A null X is first replaced by explicit positions 0 to count -
        // 1.
        int count = Count;
        if (index < 0 || index >= count)
            throw new ArgumentOutOfRangeException();

        double hole = HoleValue;
        if (xValues == null)
            xValues = CreateIndexArray(count);
        // A missing or short array grows only for a value that is not a hole; a hole past its end
        // is not stored, as that place already reads as a hole.
        if (index >= xValues.Length && !series.IsHole(point.X))
            xValues = ExtendArrayOrNull(xValues, count, hole);
        if (index < xValues.Length)
            xValues[index] = point.X;
        if ((yValues == null || index >= yValues.Length) && !series.IsHole(point.Y))
            yValues = ExtendArray(yValues, count, hole);
        if (yValues != null && index < yValues.Length)
            yValues[index] = point.Y;
    }

    internal Type GetDataType(CoordKind kind)
    {
        return dataTypes[(int)kind];
    }

    /// <summary>
    /// Only X and Y should reach here, since ChartCoordArray ignores DataType writes for PointF.
    /// The column's hole is read as a double under the old type and again under the new type. If
    /// the two differ, stored entries equal to the old form are overwritten in place with the new
    /// one.
    /// </summary>
    internal void SetDataType(CoordKind kind, Type type)
    {
        ChartCoordArray array = null;
        switch (kind)
        {
            case CoordKind.X:
                array = series.X;
                break;
            case CoordKind.Y:
                array = series.Y;
                break;
        }

        C1ChartDataConverter oldConverter = new C1ChartDataConverter(array.Hole);
        double oldHole = oldConverter.DoubleVal;
        dataTypes[(int)kind] = type;
        C1ChartDataConverter newConverter = new C1ChartDataConverter(array.Hole);
        double newHole = newConverter.DoubleVal;

        if (oldHole != newHole)
        {
            double[] values = GetValues(kind);
            if (values != null)
            {
                for (int i = 0; i < values.Length; i++)
                {
                    if (values[i] == oldHole)
                        values[i] = newHole;
                }
            }
        }
    }

    /// <summary>
    /// Returns the live array, not a copy, so edits by callers change the stored data; SetDataType
    /// relies on this. The PointF kind gives null.
    /// </summary>
    internal double[] GetValues(CoordKind kind)
    {
        double[] values = null;
        switch (kind)
        {
            case CoordKind.X:
                values = xValues;
                break;
            case CoordKind.Y:
                values = yValues;
                break;
        }
        return values;
    }

    /// <summary>
    /// The PointF kind is ignored.
    /// </summary>
    internal void SetValues(CoordKind kind, double[] values)
    {
        switch (kind)
        {
            case CoordKind.X:
                xValues = values;
                break;
            case CoordKind.Y:
                yValues = values;
                break;
        }
    }

    internal int GetLength(CoordKind kind)
    {
        double[] values = GetValues(kind);
        if (values != null)
            return values.Length;
        return 0;
    }

    /// <summary>
    /// A length of zero or less stores null. A null array becomes all holes, and a longer or
    /// shorter array is padded with holes or truncated. An equal length returns without storing
    /// anything.
    /// </summary>
    internal void SetLength(CoordKind kind, int length)
    {
        double[] values = null;
        if (length > 0)
        {
            values = GetValues(kind);
            if (values == null)
                values = ExtendArray(values, length, HoleValue);
            else if (values.Length < length)
                values = ExtendArrayOrNull(values, length, HoleValue);
            else if (values.Length > length)
                Truncate(ref values, length);
            else
                return;
        }
        SetValues(kind, values);
    }

    public bool TryGetValue(CoordKind kind, int index, ref double value)
    {
        double[] values = GetValues(kind);
        // An index below Count is accepted even when it is past this column's end, and then reads
        // as the hole. Example: X of length 2 and Y of length 4 make TryGetValue(X, 3) return the
        // hole.
        if (index >= 0 && (index < Count || index < values.Length))
        {
            value = GetValueOrDefault(values, index, HoleValue);
            return true;
        }
        return false;
    }

    public bool TrySetValue(CoordKind kind, int index, double value)
    {
        double[] values = GetValues(kind);
        double[] original = values;
        if (index >= 0 && (index < Count || index < values.Length))
        {
            // Pads up to index + 1 with holes. Example: X of length 2 and Count 4 with value v at
            // index 3 gives [x0, x1, hole, v]. The array is stored back only when a new one was
            // made.
            if (values == null || index >= values.Length)
                values = ExtendArray(values, index + 1, HoleValue);
            values[index] = value;
            if (values != original)
                SetValues(kind, values);
            return true;
        }
        return false;
    }

    internal static double GetValueOrDefault(double[] values, int index, double defaultValue)
    {
        if (values != null && index < values.Length)
            defaultValue = values[index];
        return defaultValue;
    }

    /// <summary>
    /// Returns [x, y] for one position. A null X reads as the hole here, not as the index. A value
    /// equal to its column's type-converted hole is normalized to the raw hole.
    /// </summary>
    public double[] this[int index]
    {
        get
        {
            int count = Count;
            if (index < 0 || index >= count)
                throw new ArgumentOutOfRangeException();

            double hole = HoleValue;
            double[] result = new double[2];

            result[0] = GetValueOrDefault(xValues, index, hole);
            C1ChartDataConverter xConverter = new C1ChartDataConverter(series.X.Hole);
            double xHole = xConverter.DoubleVal;
            if (result[0] == xHole)
                result[0] = HoleValue;

            result[1] = GetValueOrDefault(yValues, index, hole);
            C1ChartDataConverter yConverter = new C1ChartDataConverter(series.Y.Hole);
            double yHole = yConverter.DoubleVal;
            if (result[1] == yHole)
                result[1] = HoleValue;

            return result;
        }
        set
        {
            int count = Count;
            if (index < 0 || index >= count)
                throw new ArgumentOutOfRangeException();

            double hole = HoleValue;
            // As in SetPoint: implicit X indices are made concrete, and a hole past an array's end
            // is not stored.
            if (xValues == null)
                xValues = CreateIndexArray(count);
            if (index >= xValues.Length && !series.IsHole(value[0]))
                xValues = ExtendArrayOrNull(xValues, count, hole);
            if (index < xValues.Length)
                xValues[index] = value[0];
            if ((yValues == null || index >= yValues.Length) && !series.IsHole(value[1]))
                yValues = ExtendArray(yValues, count, hole);
            if (yValues != null && index < yValues.Length)
                yValues[index] = value[1];
        }
    }

    /// <summary>
    /// Copies into fresh X and Y arrays of equal length; null clears both.
    /// </summary>
    public void SetPoints(DataPoint[] points)
    {
        if (points == null)
        {
            xValues = null;
            yValues = null;
            return;
        }
        int n = points.Length;
        double[] x = new double[n];
        double[] y = new double[n];
        for (int i = 0; i < n; i++)
        {
            x[i] = points[i].X;
            y[i] = points[i].Y;
        }
        xValues = x;
        yValues = y;
    }

    public void SetPointFs(PointF[] points)
    {
        if (points == null)
        {
            xValues = null;
            yValues = null;
            return;
        }
        int n = points.Length;
        double[] x = new double[n];
        double[] y = new double[n];
        for (int i = 0; i < n; i++)
        {
            x[i] = points[i].X;
            y[i] = points[i].Y;
        }
        xValues = x;
        yValues = y;
    }

    /// <summary>
    /// Positions past an array's end, and values equal to that column's type-converted hole, become
    /// the raw hole. A null X yields holes, not positions.
    /// </summary>
    public DataPoint[] GetPoints()
    {
        C1ChartDataConverter xConverter = new C1ChartDataConverter(series.X.Hole);
        double xHole = xConverter.DoubleVal;
        C1ChartDataConverter yConverter = new C1ChartDataConverter(series.Y.Hole);
        double yHole = yConverter.DoubleVal;

        int count = Count;
        double hole = HoleValue;
        double[] x = xValues;
        double[] y = yValues;
        int xLength = 0;
        int yLength = 0;
        if (x != null)
            xLength = x.Length;
        if (y != null)
            yLength = y.Length;

        DataPoint[] points = new DataPoint[count];
        for (int i = 0; i < count; i++)
        {
            if (i < xLength && x[i] != xHole)
                points[i].X = x[i];
            else
                points[i].X = hole;

            if (i < yLength && y[i] != yHole)
                points[i].Y = y[i];
            else
                points[i].Y = hole;
        }
        return points;
    }

    /// <summary>
    /// Values are narrowed to float and are not compared with the typed holes. Positions past
    /// either array's end get the hole as a float.
    /// </summary>
    public PointF[] GetPointFs()
    {
        int count = Count;
        float hole = ToFloat(HoleValue);
        double[] x = xValues;
        double[] y = yValues;
        int xLength = 0;
        int yLength = 0;
        if (x != null)
            xLength = x.Length;
        if (y != null)
            yLength = y.Length;

        PointF[] points = new PointF[count];
        for (int i = 0; i < count; i++)
        {
            if (i < xLength)
                points[i].X = ToFloat(x[i]);
            else
                points[i].X = hole;

            if (i < yLength)
                points[i].Y = ToFloat(y[i]);
            else
                points[i].Y = hole;
        }
        return points;
    }

    /// <summary>
    /// The numeric values index dataTypes, so they must stay 0, 1 and 2.
    /// </summary>
    internal enum CoordKind : int
    {
        X = 0,
        Y = 1,
        PointF = 2,
    }
}
