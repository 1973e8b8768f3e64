/*
 * Stores a series' earlier values, tags and visibility. ChartAnimator reads them through the
 * series manager to decide what an update animation moves.
 */
using System.Collections.Generic;
using C1.Chart;

internal class SeriesData
{
    double[] _values = null;
    List<object> _tmps = null;

    public SeriesData()
    {
    }

    public double[] Values
    {
        get { return _values; }

        set { _values = value; }
    }

    public List<object> Tags
    {
        get { return _tmps; }

        set { _tmps = value; }
    }
    SeriesVisibility _visibility;

    public SeriesVisibility Visibility
    {
        get { return _visibility; }
        set { _visibility = value; }
    }
}
