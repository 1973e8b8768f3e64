/*
 * Groups (object, double) pairs by their first item and builds one BoxPlotItem per group in the
 * constructor, passing the settings' quartile and outlier options. Callers then read the finished
 * list, map flat indices to boxes with GetBoxAt, or flatten every box's summary values with
 * GetAllValues.
 */
using System;
using System.Collections.Generic;
using System.Linq;

internal class BoxPlotBuilder
{
    private BoxPlotSettings _settings;

    private List<Tuple<object, double>> _pairs;
    private List<BoxPlotItem> _boxes = new List<BoxPlotItem>();

    public BoxPlotBuilder(BoxPlotSettings boxAndWhisker, List<Tuple<object, double>> pairs)
    {
        _settings = boxAndWhisker;
        _pairs = pairs;
        this.BuildBoxes();
    }

    private void BuildBoxes()
    {
        if (_pairs == null)
            return;
        // Groups come out in the order their keys are first seen, and each group's values keep
        // their input order.
        var groups = from i in _pairs
                     group i by i.Item1 into g
                     select new CategoryGroup<object, List<double>>( g.Key, (from i in g select i.Item2).ToList() );
        foreach (var group in groups)
        {
            _boxes.Add(new BoxPlotItem(group.Categroy, group.Values, _settings.QuartileCalculation, _settings.ShowOutliers));
        }
    }

    public List<BoxPlotItem> GetBoxes()
    {
        return _boxes;
    }

    public List<object> GetDistinctValues(List<object> categories)
    {
        // Null or empty input is returned unchanged; otherwise duplicates are dropped, keeping
        // first-seen order.
        if (categories != null && categories.Count() > 0)
            return (from i in categories
                    group i by i into g
                    select g.Key).ToList();
        return categories;
    }

    public int BoxCount()
    {
        return _boxes.Count;
    }

    public object GetBoxAt(int index)
    {
        // Integer division: indices 0 to 8 give box 0, and 9 to 17 give box 1.
        var num = index / 9;
        if (num >= 0 && num < _boxes.Count)
        {
            return _boxes[num];
        }
        return null;
    }

    public double[] GetAllValues()
    {
        return (from i in _boxes from j in i.SummaryValues select j).ToArray();
    }
}
