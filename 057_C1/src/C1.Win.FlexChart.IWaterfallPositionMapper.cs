/*
 * WaterfallData turns a waterfall series' raw values into the values it plots. ComputeValues, on
 * its index-0 call, can turn relative data into running totals. It then inserts intermediate-total
 * points, an optional start point and an optional final total, and records the kind of each entry
 * in _mapArray. AddLabels inserts labels at the same places in the same order, so labels stay
 * aligned with values. IsTotalAt reads _mapArray, so it needs ComputeValues to have run first.
 * GetPointStyle maps indexes 0, 1 and higher to the Rising, Falling and Total styles.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using C1.Chart;
using C1.Win.Chart.Localization;

/// <summary>
/// Helper class to mapping Positions from default position to new position
/// When UseTotal was set, data will be updated, new items will be added to Data.
/// </summary>
/// 
internal class WaterfallData
{
    private IWaterfall _waterfall;
    private double[] _data;
    /// <summary>
    /// Runs parallel to the array ComputeValues returns: each data point keeps its double value,
    /// each inserted intermediate total is true, and the start and final total points are false.
    /// </summary>
    List<object> _mapArray = new List<object>();

    /// <summary>
    /// contructor
    /// </summary>
    /// <param name="waterfall"></param>
    public WaterfallData(IWaterfall waterfall)
    {
        _waterfall = waterfall;
    }

    /// <summary>
    /// transform data with total point inserted
    /// </summary>
    /// <param name="data"></param>
    /// <param name="index"></param>
    /// <returns></returns>
    public double[] ComputeValues(double[] data, int index)
    {
        if (data == null)
            return data;
        // Only the call with index 0 rebuilds _data and _mapArray; any other index returns the
        // input array untouched.
        if (index == 0)
        {
            _mapArray.Clear();               
            
            // Each relative point is the running total of the raw values: [3, 5, 2] becomes
            // [3, 8, 10].
            if (_waterfall.RelativeData)
            {
                double previousVal = 0.0d;
                double val = 0.0d;
                double[] newRelativeData = new double[data.Length];
                for (int i = 0; i < newRelativeData.Length; i++)
                {
                    val = data[i];
                    newRelativeData[i] = previousVal + val;
                    previousVal = newRelativeData[i];
                }
                _data = newRelativeData;
            }
            else
            {
                _data = data;
            }
            
            List<double> newDataWithTotal = _data.ToList<double>();                

            foreach (double val in newDataWithTotal)
            {
                _mapArray.Add(val);
            }
            if (newDataWithTotal.Count > 0)
            {
                IList<int> intermediateTotalPositions = _waterfall.IntermediateTotalPositions;
                int itemCount = intermediateTotalPositions == null ? -1 : intermediateTotalPositions.Count;
                if (_waterfall.ShowIntermediateTotal && itemCount > 0)
                {
                    // Walks the positions from last to first so that each insert does not shift
                    // positions not yet handled. With data [3, 8, 10] and positions [1, 2],
                    // position 2 inserts 8 to give [3, 8, 8, 10], then position 1 inserts 3 to
                    // give [3, 3, 8, 8, 10].
                    for (int i = itemCount - 1; i >= 0; i--)
                    {
                        int position = intermediateTotalPositions[i];
                        // An intermediate total repeats the value just before its position;
                        // position 0 has no predecessor, so it copies the first value.
                        double prevValue = position == 0 ? newDataWithTotal[position] : newDataWithTotal[position - 1];
                        // A position at or past the current end appends the total instead of
                        // inserting it.
                        if (newDataWithTotal.Count > position)
                        {
                            newDataWithTotal.Insert(position, prevValue);
                            _mapArray.Insert(position, true);
                        }
                        else
                        {
                            newDataWithTotal.Add(prevValue);
                            _mapArray.Add(true);
                        }
                    }
                }
                // The start point goes in after the intermediate totals, so intermediate positions
                // count only the data points, not the start point.
                if (_waterfall.Start != null && _waterfall.Start.HasValue)
                {
                    newDataWithTotal.Insert(0, _waterfall.Start.Value);
                    _mapArray.Insert(0, false);
                }
                if (_waterfall.ShowTotal)
                {
                    // The final total repeats the last value, which for relative data is the sum
                    // of all raw values.
                    newDataWithTotal.Add(newDataWithTotal[newDataWithTotal.Count - 1]);
                    _mapArray.Add(false);
                }
            }

            _data = newDataWithTotal.ToArray();

            return _data;
        }
        return data;
    }

    /// <summary>
    /// transform label to labels with Total point, intermedia point
    /// </summary>
    /// <param name="list"></param>
    public void AddLabels(List<object> list)
    {
        IList<int> intermediateTotalPositions = _waterfall.IntermediateTotalPositions;
        int itemCount = intermediateTotalPositions == null ? -1 : intermediateTotalPositions.Count;
        if (_waterfall.ShowIntermediateTotal && itemCount > 0)
        {
            object labels = _waterfall.IntermediateTotalLabels;
            if (labels != null)
            {
                int position;
                // Labels are taken from the last one backwards in step with the positions, so
                // label k belongs to position k; a string source is split on commas without
                // trimming.
                int labelindex = itemCount - 1;
                List<string> _labels = new List<string>();
                if (labels is string)
                {
                    _labels = labels.ToString().Split(',').ToList<string>();
                }
                else if (labels is IEnumerable<string>)
                {
                    foreach(string item in (IEnumerable<string>)labels)
                    {
                        _labels.Add(item);
                    }
                }
                
                for (int i = itemCount - 1; i >= 0; i--)
                {
                    position = _waterfall.IntermediateTotalPositions[i];
                    string labelText = _labels[labelindex];
                    if (list.Count > position)
                    {
                        list.Insert(position, labelText);
                    }
                    else
                    {
                        list.Add(labelText);
                    }
                    labelindex--;
                }
            }
        }
        // The start and total labels are added in the same order ComputeValues uses, keeping
        // labels aligned with values.
        if (_waterfall.Start != null && _waterfall.Start.HasValue)
        {
            list.Insert(0, _waterfall.StartLabel);
        }
        if (_waterfall.ShowTotal)
        {
            list.Add(_waterfall.TotalLabel);
        }
    }

    public double[] GetValues()
    {
        return _data;
    }

    /// <summary>
    /// check is map
    /// </summary>
    /// <param name="index"></param>
    /// <returns></returns>
    public bool IsTotalAt(int index)
    {
        object value = _mapArray[index];
        // True only for boolean true entries, which mark intermediate totals; the start and final
        // total entries are false and raw values are doubles.
        return (value.GetType() == typeof(bool) && Boolean.Parse(value.ToString()));
    }

    /// <summary>
    /// get number of series need draw
    /// </summary>
    /// <returns></returns>
    public int GetPointCount()
    {
        // Returns 3 when a final total is shown, matching the Rising, Falling and Total indexes
        // that GetPointStyle handles.
        if (!_waterfall.ShowTotal)
            return 2;
        return 3;
    }

    /// <summary>
    /// get the name at index from the comma separated series name
    /// </summary>
    /// <param name="index"></param>
    /// <returns></returns>
    public string GetSeriesName(int index) 
    {
        string result = string.Empty;
        if (_waterfall.Name != null)
        {
            string[] source = _waterfall.Name.Split(',');
            // An index past the last comma-separated part gives an empty string; with Name "Up,
            // Down", index 1 gives "Down".
            if (source != null && (source.Length - 1) >= index)
            {
                result = source[index].Trim();
            }
        }
        return result;
    }

    /// <summary>
    /// get style by index
    /// </summary>
    /// <param name="index"></param>
    /// <returns></returns>
    public _Style GetPointStyle(int index)
    {
        if (index < 0)
            return null;

        IStyleProvider sp = _waterfall;
        sp.GetStyle(null);
        // Index 0 is Rising, 1 is Falling, and every index of 2 or more gets Total; negative
        // indexes return null.
        if (index == 0)
        {
            return sp.GetStyle("Rising");
        }
        else if (index == 1)
        {
            return sp.GetStyle("Falling");
        }
        else
        {
            return sp.GetStyle("Total");
        }
    }


}
