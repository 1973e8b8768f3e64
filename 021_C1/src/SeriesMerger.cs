/*
 * Merges a new data series into an existing spline curve over the union of their X values, and
 * splits point arrays into runs of usable points. SeriesMerger holds the current SplineCurve. Each
 * MergeSeries call walks the old and new X values together, copies points outside the overlap with
 * their own Y, and fills any merged point whose Y is NaN with the sum of both curves at its X. It
 * also records in a visibility mask which merged points stand for visible points of the new
 * series; Points and the mask are cleared and rebuilt on each merge. SegmentList breaks an array
 * at points whose X or Y is NaN, infinite or equal to a threshold, or drops or zeroes those
 * points, and can keep maps back to source indices and flags for zeroed values.
 */
using System;

internal class SeriesMerger
{
    // Fields
    private SplineCurve curve = null;
    /// <summary>
    /// Result of merging curves.
    /// </summary>
    private DataPoint[] points = null;
    /// <summary>
    /// Initial curve values (before merging).
    /// </summary>
    private DataPoint[] snapshotPoints = null;
    /// <summary>
    /// True if each point of the merged curve has the corresponding
    /// point on one of the curves being merged.
    /// </summary>
    private bool[] visibilityMask = null;
    /// <summary>
    /// Follows the current curve's IsSmooth after each build; TakeSnapshot saves it into
    /// snapshotClosed.
    /// </summary>
    private bool closed;
    /// <summary>
    /// True if a computed value is added at the start of the merged curve.
    /// </summary>
    private bool addStartPoint;
    /// <summary>
    /// True if a computed value is added at the end of the merged curve.
    /// </summary>
    private bool addEndPoint;
    /// <summary>
    /// Once true it stays true across merges. It is set when any curve is unordered or a merge adds
    /// a computed start or end point, and it turns smoothing off for later merges.
    /// </summary>
    private bool clipped;
    /// <summary>
    /// Copies of clipped and closed made by TakeSnapshot.
    /// </summary>
    private bool snapshotClipped;
    private bool snapshotClosed;

    // Methods
    public SeriesMerger()
    {
    }

    /// <summary>
    /// Starts from a single curve; clipped and closed come from whether that curve is unordered and
    /// smooth.
    /// </summary>
    public SeriesMerger(DataPoint[] data, bool smooth)
    {
        curve = new SplineCurve(data, smooth);
        clipped = curve.IsUnordered;
        closed = curve.IsSmooth;
    }

    /// <summary>
    /// Built from the curve on first read and cached until the next MergeSeries clears it.
    /// </summary>
    public DataPoint[] Points { get { if (points == null) points = curve.GetPoints(); return points; } }
    public DataPoint[] SnapshotPoints { get { return snapshotPoints; } }
    public bool SnapshotClipped { get { return snapshotClipped; } }
    public bool SnapshotClosed { get { return snapshotClosed; } }

    /// <summary>
    /// Returns the mask from the last merge or, when there is none, builds one that marks every
    /// current point visible. It returns null only if Points is null.
    /// </summary>
    public bool[] GetVisibilityMask()
    {
        if (visibilityMask == null)
        {
            DataPoint[] items = Points;
            if (items != null)
            {
                int count = items.Length;
                visibilityMask = new bool[count];
                for (int i = 0; i < count; i++)
                    visibilityMask[i] = true;
            }
        }
        return visibilityMask;
    }

    /// <summary>
    /// Checks if the point with a given index corresponds to a source data point.
    /// </summary>
    /// <param name="index">The point index.</param>
    /// <returns>True if the point corresponds to a source data point.</returns>
    public bool IsVisible(int index)
    {
        // With no mask every index counts as visible; with a mask, index must be below the merged
        // point count.
        if (visibilityMask == null)
            return true;
        return visibilityMask[index];
    }

    public bool IsClipped { get { return clipped; } }

    /// <summary>
    /// Swaps elements from both ends toward the middle, in place. It works on the cached points
    /// field, so that array must already exist, for example after reading Points; the visibility
    /// mask keeps its order.
    /// </summary>
    public void Reverse()
    {
        // Reverse the order of the merged points
        int count = points.Length;
        for (int i = 0, j = count - 1; j > i; i++, j--)
        {
            DataPoint temp = points[i];
            points[i] = points[j];
            points[j] = temp;
        }
    }

    /// <summary>
    /// Clone yields a new array, so a later Reverse does not change the snapshot; like Reverse, it
    /// reads the points field directly.
    /// </summary>
    public void TakeSnapshot()
    {
        snapshotPoints = (DataPoint[])points.Clone();
        snapshotClosed = closed;
        snapshotClipped = clipped;
    }

    public void Merge(DataPoint[] data, bool smooth)
    {
        MergeSeries(data, smooth, null);
    }

    /// <summary>
    /// Returns false if <paramref name="filter"/> marks the index. Otherwise returns <paramref name="value"/>.
    /// </summary>
    /// <param name="value">Condition</param>
    /// <param name="filter">Filter, may be null</param>
    /// <param name="index">Index</param>
    /// <returns>True if value can be interpolated</returns>
    private bool ApplyFilter(bool value, bool[] filter, int index)
    {
        // filter is indexed by position in the new series, so it needs at least as many entries as
        // that series has points.
        if (filter != null && filter[index])
            return false;
        else
            return value;
    }

    /// <summary>
    /// With no current curve the data simply becomes the curve. Otherwise a first pass counts the X
    /// values shared by both series to size the result. Example: old X {1, 2, 4} and new X {2, 3,
    /// 4} share two values, giving 3 + 3 - 2 = 4 slots for {1, 2, 3, 4}, plus one slot each for a
    /// computed start or end point. A second pass fills the slots and the mask in X order, and a
    /// last pass resolves NaN Y values.
    /// </summary>
    public void MergeSeries(DataPoint[] data, bool smooth, bool[] filter)
    {
        if (curve != null)
        {
            // Cleared so that Points and GetVisibilityMask cannot return results of the previous
            // curve.
            points = null;
            visibilityMask = null;
            SplineCurve added = new SplineCurve(data, smooth);
            DataPoint point;
            // The values returned by GetYValues serve as the X coordinates throughout this merge.
            double[] newX = added.GetYValues();
            double[] oldX = curve.GetYValues();
            int newIndex = 0;
            int oldIndex = 0;
            int count = 0;
            int newCount = newX.Length;
            int oldCount = oldX.Length;
            // A start point is needed when the new series starts first and the old curve's first Y
            // is nonzero, or when the old curve starts first and the new series has more than one
            // point and a nonzero first Y; addEndPoint applies the same test to the last points.
            addStartPoint = ((newCount > 0 && oldCount > 0 &&
                    ((newX[0] < oldX[0] && curve.Points[0].Y != 0)
                     || (oldX[0] < newX[0] && added.Points[0].Y != 0 && newCount != 1))));
            addEndPoint = ((newCount > 0 && oldCount > 0 &&
                    ((newX[newCount - 1] > oldX[oldCount - 1] && curve.Points[oldCount - 1].Y != 0)
                     || (oldX[oldCount - 1] > newX[newCount - 1] && added.Points[newCount - 1].Y != 0 && newCount != 1))));
            // Any computed boundary point or unordered input marks the result clipped, and that
            // turns smoothing off for the rebuilt curve.
            clipped = clipped || addStartPoint || addEndPoint || added.IsUnordered;
            smooth = smooth && !clipped;
            closed = smooth;
            while (newIndex < newCount && oldIndex < oldCount)
            {
                if (newX[newIndex] < oldX[oldIndex])
                    newIndex += 1;
                else
                {
                    if (newX[newIndex] > oldX[oldIndex])
                        oldIndex += 1;
                    else
                    {
                        newIndex += 1;
                        oldIndex += 1;
                        count += 1;
                    }
                }
            }
            // Size of the union: all points of both series minus the shared X values counted
            // above.
            count = newCount + oldCount - count;
            if (addStartPoint)
                count += 1;
            if (addEndPoint)
                count += 1;
            DataPoint[] merged = new DataPoint[count];
            visibilityMask = new bool[merged.Length];
            visibilityMask.Initialize();
            oldIndex = 0;
            newIndex = 0;
            count = 0;
            // Copies the leading points of whichever series starts first, then adds one hidden
            // point at the other series' first X. That point is copied when the earlier series has
            // a point there and is evaluated on its spline otherwise. The indexes of the later
            // series do not advance, so the walk below still emits its own point at that X; the
            // extra slot reserved for addStartPoint covers this.
            if (addStartPoint)
            {
                if (newX[0] < oldX[0])
                {
                    while ((newIndex < newCount) && (newX[newIndex] < oldX[0]))
                    {
                        visibilityMask[count] = ApplyFilter(true, filter, newIndex);
                        merged[count] = new DataPoint(newX[newIndex], added.Points[newIndex].Y);
                        count += 1;
                        newIndex += 1;
                    }
                    if (newIndex < newCount)
                    {
                        if (newX[newIndex] == oldX[0])
                        {
                            visibilityMask[count] = false;
                            merged[count] = new DataPoint(newX[newIndex], added.Points[newIndex].Y);
                            count += 1;
                        }
                        else
                        {
                            visibilityMask[count] = false;
                            merged[count] = new DataPoint(oldX[0], added.Evaluate(oldX[0]));
                            count += 1;
                            added.ResetCache();
                        }
                    }
                }
                else
                {
                    // Leading points of the old curve keep their own Y but are always hidden.
                    while ((oldIndex < oldCount) && (oldX[oldIndex] < newX[0]))
                    {
                        visibilityMask[count] = false;
                        merged[count] = new DataPoint(oldX[oldIndex], curve.Points[oldIndex].Y);
                        count += 1;
                        oldIndex += 1;
                    }
                    if (oldIndex < oldCount)
                    {
                        if (oldX[oldIndex] == newX[0])
                        {
                            visibilityMask[count] = false;
                            merged[count] = new DataPoint(oldX[oldIndex], curve.Points[oldIndex].Y);
                            count += 1;
                        }
                        else
                        {
                            visibilityMask[count] = false;
                            merged[count] = new DataPoint(newX[0], curve.Evaluate(newX[0]));
                            count += 1;
                            curve.ResetCache();
                        }
                    }
                }
                addStartPoint = false;
            }
            DataPoint empty = DataPoint.Empty;
            // Walks the overlap. X values found only in the new series are visible unless
            // filtered. X values found only in the old curve are hidden, except in a clipped curve
            // when the previous old point has the same X and a lower Y. Shared X values are
            // visible unless filtered or, in a clipped curve, unless the next old point has the
            // same X and a higher Y.
            while ((newIndex < newCount) && (oldIndex < oldCount))
            {
                // Only X is set below; Y keeps the value from DataPoint.Empty and is settled by
                // the final NaN pass.
                point = empty;
                bool visible = true;
                if (newX[newIndex] < oldX[oldIndex])
                {
                    visible = ApplyFilter(true, filter, newIndex);
                    point.X = newX[newIndex];
                    newIndex += 1;
                }
                else
                {
                    if (newX[newIndex] > oldX[oldIndex])
                    {
                        point.X = oldX[oldIndex];
                        visible = this.clipped && oldIndex > 0 && oldX[oldIndex - 1] == oldX[oldIndex]
                                     && curve.Points[oldIndex - 1].Y < curve.Points[oldIndex].Y;
                        oldIndex += 1;
                    }
                    else
                    {
                        point.X = newX[newIndex];
                        visible = ApplyFilter(true, filter, newIndex);
                        if (visible && this.clipped && oldIndex < oldCount - 1 && oldX[oldIndex] == oldX[oldIndex + 1] && curve.Points[oldIndex].Y < curve.Points[oldIndex + 1].Y)
                            visible = false;
                        newIndex += 1;
                        oldIndex += 1;
                    }
                }
                visibilityMask[count] = visible;
                merged[count] = point;
                count += 1;
            }
            // New points left after the old curve ends: optionally a hidden point at the old
            // curve's last X evaluated on the new spline, then the remaining new points with their
            // own Y, visible unless filtered. At most one of this tail and the next runs, since
            // the walk above stops when either side runs out.
            if (newIndex < newCount)
            {
                if (addEndPoint)
                {
                    double lastOldX = (double)(oldX[oldCount - 1]);
                    visibilityMask[count] = false;
                    merged[count] = new DataPoint(lastOldX, added.Evaluate(lastOldX));
                    count += 1;
                    added.ResetCache();
                    addEndPoint = false;
                }
                while (newIndex < newCount)
                {
                    visibilityMask[count] = ApplyFilter(true, filter, newIndex);
                    merged[count] = added.Points[newIndex].ToDataPoint();
                    count += 1;
                    newIndex += 1;
                }
            }
            // Old points left after the new series ends: optionally a hidden point at the new
            // series' last X evaluated on the old curve, then the remaining old points with their
            // own Y, all hidden.
            if (oldIndex < oldCount)
            {
                if (addEndPoint)
                {
                    double lastNewX = (double)(newX[newCount - 1]);
                    visibilityMask[count] = false;
                    merged[count] = new DataPoint(lastNewX, curve.Evaluate(lastNewX));
                    count += 1;
                    curve.ResetCache();
                    addEndPoint = false;
                }
                while (oldIndex < oldCount)
                {
                    visibilityMask[count] = false;
                    merged[count] = curve.Points[oldIndex].ToDataPoint();
                    count += 1;
                    oldIndex += 1;
                }
            }
            // Any point whose Y is still NaN gets the sum of both curves evaluated at its X.
            count = merged.Length;
            newIndex = 0;
            while (newIndex < count)
            {
                double x = (double)(merged[newIndex].X);
                if (Double.IsNaN(merged[newIndex].Y))
                    merged[newIndex].Y = curve.Evaluate(x) + added.Evaluate(x);
                newIndex++;
            }
            data = merged;
        }
        // Rebuilds the curve from the merged points, or from data when there was no curve, and
        // Points is regenerated from it on the next read.
        curve = new SplineCurve(data, smooth);
        closed = curve.IsSmooth;
        clipped = clipped || curve.IsUnordered;
    }
}

/// <summary>
/// An ArrayList whose items are DataPoint[] segments. When enabled, indexMaps holds one int[] per
/// segment that maps each element back to its source index, and flagMaps holds one bool[] per
/// segment that marks Y values replaced by 0; both are kept in segment order.
/// </summary>
internal class SegmentList : System.Collections.ArrayList
{
    // Fields
    // Original set
    private DataPoint[] source;
    // True if points with uncertain values are removed
    private bool removeNaN;
    /// <summary>
    /// If true then the points with undefined Y are not treated as uncertain.
    /// </summary>
    private bool zeroValues;
    /// <summary>
    /// If true then filter value is converted to 0.
    /// </summary>
    private bool zeroInvalid;
    private System.Collections.ArrayList indexMaps;
    // Fields
    private double threshold = System.Double.NaN;
    private System.Collections.ArrayList flagMaps;


    // Methods
    internal bool IsInvalid(double value)
    {
        // With the default NaN threshold the last test never matches, because NaN compares unequal
        // to everything, so only NaN and infinities count as invalid.
        return Double.IsNaN(value) || Double.IsInfinity(value) || value == threshold;
    }

    /// <summary>
    /// Setting true creates an empty map list if none exists, and setting false discards any
    /// existing maps. Maps line up with segments only if this is set before the segments are built.
    /// </summary>
    internal bool HasIndexMaps { get { return indexMaps != null; } set { if (value && indexMaps == null) { indexMaps = new System.Collections.ArrayList(); } else { if (!value && indexMaps != null) { indexMaps = null; } } } }

    /// <summary>
    /// Flags are collected only by builds run after this is set to true, and none of the
    /// constructors sets it.
    /// </summary>
    internal bool HasFlagMaps { get { return flagMaps != null; } set { if (value && flagMaps == null) { flagMaps = new System.Collections.ArrayList(); } else { if (!value && flagMaps != null) { flagMaps = null; } } } }

    public new DataPoint[] this[int index]
    {
        get
        {
            {
                return (DataPoint[])base[index];
            }

        }
    }

    /// <summary>
    /// Copies the half-open range [start, end) of data into a new segment, so start 2 and end 4
    /// copies data[2] and data[3]. With ZeroInvalid, invalid Y values in the copy become 0 and are
    /// flagged.
    /// </summary>
    internal void AddSegment(int start, int end, DataPoint[] data)
    {
        int length = end - start;
        DataPoint[] resultArray = (DataPoint[])new DataPoint[length];

        bool[] resBadmask = null;
        if (flagMaps != null)
        {
            resBadmask = new bool[length];
            resBadmask.Initialize();
        }

        if (this.HasIndexMaps)
        {
            int[] indices;
            int indexCount = length;
            indices = (int[])new int[indexCount];
            int k;
            k = 0;
            while (k < indexCount) { indices[k] = start + k; resultArray[k] = data[start + k]; if (zeroInvalid && IsInvalid(resultArray[k].Y)) { resultArray[k].Y = 0; if (resBadmask != null) { resBadmask[k] = true; } }; k++; }
            indexMaps.Add(indices);

        }
        else
        {
            int k;
            k = 0;
            while (k < length) { resultArray[k] = data[start + k]; if (zeroInvalid && IsInvalid(resultArray[k].Y)) { resultArray[k].Y = 0; if (resBadmask != null) { resBadmask[k] = true; } }; k++; }
        }

        this.Add(resultArray);

        if (flagMaps != null)
        {
            this.flagMaps.Add(resBadmask);
        }
    }

    /// <summary>
    /// Appends to the list without clearing it, and does nothing for a null or empty source. With
    /// RemoveNaN or ZeroValues it produces one segment of the usable points: X must be valid, and Y
    /// must be too unless ZeroValues is set, in which case an invalid Y becomes 0 and is flagged.
    /// Otherwise it splits the source at each point with an invalid X, or with an invalid Y when
    /// ZeroInvalid is off.
    /// </summary>
    internal void BuildSegments()
    {
        DataPoint[] data = source;
        if (data == null)
        {
            return;
        }
        int count = data.Length;
        int index;
        index = 0;
        int start = 0;
        if (count == 0)
        {
            return;
        }
        if (removeNaN || zeroValues)
        {
            int validCount;
            validCount = count;
            // The first pass counts the usable points, so the copy below fills the result exactly.
            while (index < count)
            {
                if (IsInvalid(data[index].X) || (!zeroValues && IsInvalid(data[index].Y)))
                {
                    validCount--;
                }
                index++;
            }
            int target;
            target = 0;
            DataPoint[] result = (DataPoint[])new DataPoint[validCount];
            bool[] flags = null;
            if (flagMaps != null)
            {
                flags = (bool[])new bool[validCount];
                flags.Initialize();
            }
            if (this.HasIndexMaps)
            {
                int[] indices;
                indices = (int[])new int[validCount];
                int k;
                k = 0;
                while (k < count)
                {
                    if (!IsInvalid(data[k].X) && (zeroValues || !IsInvalid(data[k].Y)))
                    {
                        indices[target] = k;
                        result[target] = data[k];
                        if (zeroValues && IsInvalid(result[target].Y))
                        {
                            result[target].Y = 0;
                            if (flags != null)
                            {
                                flags[target] = true;
                            }
                        }
                        target++;
                    }
                    k++;
                }
                indexMaps.Add(indices);
            }
            else
            {
                int k;
                k = 0;
                while (k < count)
                {
                    if (!IsInvalid(data[k].X) && (zeroValues || !IsInvalid(data[k].Y)))
                    {
                        result[target] = data[k];
                        if (zeroValues && IsInvalid(result[target].Y))
                        {
                            result[target].Y = 0;
                            if (flags != null)
                            {
                                flags[target] = true;
                            }
                        }
                        target++;
                    }
                    k++;
                }
            }
            if (flagMaps != null)
            {
                flagMaps.Add(flags);
            }
            this.Add(result);
        }
        else
        {
            // Example with the NaN threshold and Y values {1, NaN, 3, 4, NaN}: index 1 closes
            // segment [0, 1) and moves start to 2, and index 4 closes [2, 4). At the end start is
            // 5, so nothing remains. Invalid points at the very beginning, or right after another
            // invalid point, only move start forward.
            while (index < count)
            {
                if (IsInvalid(data[index].X) || (IsInvalid(data[index].Y) && !zeroInvalid))
                {
                    if (index <= start)
                    {
                        start++;
                    }
                    else
                    {
                        if (index > start)
                        {
                            AddSegment(start, index, data);
                            start = index + 1;
                        }
                    }
                }
                index++;
            }
            // Adds the trailing run of valid points, if there is one.
            if (index > start && start < count)
            {
                AddSegment(start, index, data);
            }
        }
    }

    /// <summary>
    /// Does not build; set options such as ZeroValues, ZeroInvalid or HasFlagMaps and then call
    /// BuildSegments.
    /// </summary>
    internal SegmentList(double value, DataPoint[] data)
    {
        threshold = value;
        source = data;
    }

    /// <summary>
    /// Builds at once, without index or flag maps.
    /// </summary>
    internal SegmentList(double value, DataPoint[] data, bool removeInvalid)
    {
        threshold = value;
        source = data;
        removeNaN = removeInvalid;
        BuildSegments();
    }

    /// <summary>
    /// Builds at once, with index maps only when createIndexMaps is true.
    /// </summary>
    internal SegmentList(double value, DataPoint[] data, bool removeInvalid, bool createIndexMaps)
    {
        threshold = value;
        source = data;
        removeNaN = removeInvalid;
        if (createIndexMaps)
        {
            indexMaps = new System.Collections.ArrayList();
        }
        else
        {
            indexMaps = null;
        }
        BuildSegments();
    }

    /// <summary>
    /// Finds the segment with IndexOf, which for arrays matches only the same array instance, so
    /// segment must come from this list; index maps must have been built.
    /// </summary>
    internal int[] GetIndexMap(DataPoint[] segment)
    {
        int index = IndexOf(segment);
        return (int[])indexMaps[index];
    }

    internal int GetIndex(DataPoint[] segment, int index)
    {
        return GetIndexMap(segment)[index];
    }

    /// <summary>
    /// index is a segment position, not a point index; returns null when flags are not collected.
    /// </summary>
    internal bool[] GetFlags(int index)
    {
        if (flagMaps != null)
        {
            return (bool[])flagMaps[index];
        }
        return null;
    }

    internal bool RemoveNaN { get { return removeNaN; } set { removeNaN = value; } }

    internal bool ZeroInvalid { get { return zeroInvalid; } set { zeroInvalid = value; } }

    internal bool ZeroValues { get { return zeroValues; } set { zeroValues = value; } }

    /// <summary>
    /// Changing it affects only later builds, not segments already built.
    /// </summary>
    internal double Threshold { get { return threshold; } set { threshold = value; } }
}
