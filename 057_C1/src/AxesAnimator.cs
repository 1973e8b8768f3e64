/*
 * Computes animated coordinates for chart series during load and update animations. ChartAnimator
 * takes its flags and speeds from AnimationController. Begin starts a run, repeated Advance calls
 * step it, and Animate is asked for each series' X or Y values at the current step. Load animation
 * moves points from the axis minimum toward their values. Update animation compares against series
 * info kept by a SeriesManager, so only changed, added or hidden points move. Most per-point steps
 * raise TransformApplied, and its handlers may cancel a step and supply their own value.
 */
using System.Linq;
using System.Collections.Generic;
using System;
using C1.Chart;

/// <summary>
/// Holds the options and settings of the animation.
/// </summary>
internal class AnimationController
{
    AnimationOptions _animationUpdate = new AnimationOptions();

    /// <summary>
    /// Gets or sets the <see cref="AnimationOptions"/> of the animation.
    /// </summary>
    public AnimationOptions Options
    {
        get
        {
            return _animationUpdate;
        }
        set
        {
            _animationUpdate = value;
        }
    }

    AnimationSettings _animation;
    /// <summary>
    /// Gets or sets the <see cref="AnimationSettings"/> of the animation.
    /// </summary>
    public AnimationSettings Settings
    {
        get
        {
            return _animation;
        }
        set
        {
            _animation = value;
        }
    }

    // Gets whether the load or the update animation is enabled.
    public bool IsEnabled
    {
        get
        {
            return (Settings & AnimationSettings.Load) != 0 ||
             (Settings & AnimationSettings.Update) != 0;
        }
    }
}

/// <summary>
/// Progress values run from 0 to 1, where 1 means finished. Both start at 1, so nothing animates
/// until Begin resets them.
/// </summary>
internal class ChartAnimator : AnimationController
{
    // Owning chart.
    IChart owner;
    // Current progress of the load animation.
    double loadProgress = 1;
    // Current progress of the update animation.
    double updateProgress = 1;
    // Options of the load animation.
    AnimationLoadOptions _animationLoad = new AnimationLoadOptions();

    // Handle animation data
    SeriesManager _seriesmanager = new SeriesManager();

    // Initialize a new instance of <see cref="ChartAnimator"/> class.
    public ChartAnimator(IChart owner)
    {
        this.owner = owner;
    }
    public double LoadProgress
    {
        get
        {
            return loadProgress;
        }
        set
        {
            loadProgress = value;
        }
    }

    public double UpdateProgress
    {
        get
        {
            return updateProgress;
        }
        set
        {
            updateProgress = value;
        }
    }

    /// <summary>
    /// The smaller of the two progresses, so it stays below 1 while either animation is still
    /// running.
    /// </summary>
    public double MinimumProgress
    {
        get
        {
            return Math.Min(LoadProgress, UpdateProgress);
        }
    }

    public AnimationLoadOptions LoadOptions
    {
        get
        {
            return _animationLoad;
        }
        set
        {
            _animationLoad = value;
        }
    }

    /// <summary>
    /// Uses the AxesUpdate flag when the series manager reports an update, and the AxesLoad flag
    /// otherwise.
    /// </summary>
    public bool IsAxesAnimating
    {
        get
        {
            if (!_seriesmanager.IsUpdate)
                return (Settings & AnimationSettings.AxesLoad) != 0;
            else
                return (Settings & AnimationSettings.AxesUpdate) != 0;
        }
    }

    // Occurs when the transform is being applied to a point.
    public event EventHandler<AnimationTransformEventArgs> TransformApplied;

    /// <summary>
    /// Raises the <see cref="TransformApplied"/> event.
    /// </summary>
    void OnAnimationTransform(object sender, AnimationTransformEventArgs e)
    {
        // Called for each animated point from NormalAnimation and from the general update branch,
        // with the chart as sender.
        if (TransformApplied != null)
            TransformApplied(sender, e);
    }

    /// <summary>
    /// Sets animation values and properties before the animation.
    /// </summary>
    public void Begin()
    {
        // The series manager is prepared from the chart first, because Animate and
        // ComputeUpdateValues later query it for stored series info.
        _seriesmanager.SetupAnimationTransform(owner);
        LoadProgress = 0;
        UpdateProgress = 0;
    }

    /// <summary>
    /// Advances the animation by one step.
    /// </summary>
    /// <returns><c>true</c> if the animation should continue, otherwise false.</returns>
    public bool Advance()
    {
        // Each call adds the configured Speed and clamps at 1. With a Speed of 0.25 the load
        // animation finishes after four calls. Load and update advance independently, each with
        // its own options.
        LoadProgress += LoadOptions.Speed;
        if (LoadProgress > 1)
            LoadProgress = 1;

        UpdateProgress += Options.Speed;
        if (UpdateProgress > 1)
            UpdateProgress = 1;


        return LoadProgress < 1.0 || UpdateProgress < 1.0;
    }

    /// <summary>
    /// Gets the series values modified by the current step of the load or update animation.
    /// </summary>
    public double[] Animate(double[] values, AxisType ax, ISeries series)
    {
        // A series counts as updated only when the manager reports it as updated and its
        // visibility is unchanged or has just gone from Visible to Legend. Any other case is
        // animated as a load.
        var update = _seriesmanager.IsSeriesUpdate(series) && (series.Visibility == _seriesmanager.GetSeriesInfo(series).Visibility || (series.Visibility == SeriesVisibility.Legend && _seriesmanager.GetSeriesInfo(series).Visibility == SeriesVisibility.Visible));

        // Values pass through untouched when animation is off, or when the flag for the chosen
        // kind (Load or Update) is not set.
        if (!IsEnabled || (!update && (Settings & AnimationSettings.Load) == 0) || (update && (Settings & AnimationSettings.Update) == 0))
            return values;

        if (update)
            return ComputeUpdateValues(values, ax, series);
        else
            return NormalAnimation(values, ax, series);
    }

    double[] NormalAnimation(double[] values, AxisType ax, ISeries series)
    {
        // At full progress the real values are returned and no events are raised.
        if (LoadProgress == 1)
            return values;
        values = ValuesAnimation(values, ax, series);
        if (values == null || values.Length == 0)
            return values;
        var len = values.Length;
        var v = new double[len];

        // The axis minimum is where values start from. The series' own axis is used if it has one,
        // otherwise the chart's axis.
        var xMin = series.AxisX != null ? series.AxisX.GetMin() : owner.AxisX.GetMin();
        var yMin = series.AxisY != null ? series.AxisY.GetMin() : owner.AxisY.GetMin();

        var ani = LoadOptions;
        // With AnimationType.Series the overall progress is first turned into this series' own
        // share, which is then staggered per point below.
        var v2 = SeriesAnimation(LoadProgress, series, ani);
        // Points along X: each point is drawn as a segment growing from the previous point's value
        // toward its own. The first point is shown as is, and later points appear in order.
        if (ani.Type == AnimationType.Points && ani.Direction == AnimationDirection.X)
        {
            for (var i = 0; i < len; i++)
            {
                if (i == 0 || double.IsNaN(values[i]))
                {
                    v[i] = values[i];
                    continue;
                }

                // Staggering uses i - 1 over len - 1 because the first point is not animated. With
                // 5 points at progress 0.5, point 2 gets (0.5 - 1/4) * 4 = 1, while point 3 gets
                // (0.5 - 2/4) * 4 = 0 and stays hidden.
                var p = PointsAnimationValue(v2, i - 1, len - 1, ani);
                var e2 = new AnimationTransformEventArgs(AnimationState.Load, ax, series, i, ax == AxisType.X ? xMin : yMin, values[i], p);

                OnAnimationTransform(owner, e2);

                // A handler that sets Cancel replaces the computed coordinate with e2.Value.
                // Otherwise Position, read back after the handlers run, drives the interpolation.
                if (!e2.Cancel)
                    v[i] = VerticalInterpolation(values[i - 1], values[i], ax, e2.Position);
                else
                    v[i] = e2.Value;
            }
            return v;
        }
        // Other load modes move each point from the axis minimum toward its value. FinalPosition
        // decides, per axis and direction, whether this coordinate moves at all.
        for (var i = 0; i < len; i++)
        {
            if (double.IsNaN(values[i]))
            {
                v[i] = double.NaN;
                continue;
            }

            var p = PointsAnimationValue(v2, i, len, ani);
            var e2 = new AnimationTransformEventArgs(AnimationState.Load, ax, series, i, ax == AxisType.X ? xMin : yMin, values[i], p);

            OnAnimationTransform(owner, e2);

            if (!e2.Cancel)
                v[i] = FinalPosition(values[i], ax, e2.Start, e2.Position, ani, ani.Direction);
            else
                v[i] = e2.Value;
        }
        return v;
    }

    // If the X values are not set, use the point indices instead.
    double[] ValuesAnimation(double[] values, AxisType ax, ISeries series)
    {
        // Only X gets substitute values; an empty Y array is returned as is, and the callers then
        // return early. Three Y values with no X values yield X values 0, 1 and 2.
        if (values == null || values.Length == 0)
        {
            if (ax == AxisType.X)
            {
                var valuesY = series.GetValues(0);
                if (valuesY != null && valuesY.Length != 0)
                {
                    var cnt = valuesY.Length;
                    values = new double[cnt];
                    for (var i = 0; i < cnt; i++)
                    {
                        values[i] = i;
                    }
                }
            }
        }
        return values;
    }

    bool SeriesVisibilityUpdate(ISeries series)
    {
        // True when the series was removed from the chart or was just hidden to the legend,
        // meaning its points should collapse rather than move.
        return !owner.Series.Contains(series) || (series.Visibility == SeriesVisibility.Legend &&
            _seriesmanager.GetSeriesInfo(series).Visibility == SeriesVisibility.Visible);
    }

    public bool IsSeriesVisible(ISeries s)
    {
        // A series hidden to the legend still counts as visible while its stored info says
        // Visible. Missing info counts as not visible.
        var check = s.Visibility == SeriesVisibility.Visible || s.Visibility == SeriesVisibility.Plot;
        if(!check)
        {
            SeriesData info = _seriesmanager.GetSeriesInfo(s);
            check = info != null ? info.Visibility == SeriesVisibility.Visible : false;
        }
        
        return check;
    }

    public double[] ComputeUpdateValues(double[] values, AxisType ax, ISeries series)
    {
        // Progress 1 means no update step is running, so values are returned unchanged.
        if (UpdateProgress == 1) return values;

        // If the X values are not set, use the point indices instead.
        values = ValuesAnimation(values, ax, series);
        if (values == null || values.Length == 0) return values;

        var len = values.Length;
        var v = new double[len];

        var xMin = series.AxisX != null ? series.AxisX.GetMin() : owner.AxisX.GetMin();
        var yMin = series.AxisY != null ? series.AxisY.GetMin() : owner.AxisY.GetMin();

        var ani = Options;
        var v2 = SeriesAnimation(UpdateProgress, series, ani);
        // Removed or just-hidden series: Y values fall from their value to the chart's Y minimum
        // as eased progress goes from 0 to 1. With minimum 0, value 8 and eased progress 0.25, the
        // point is drawn at 6.
        if (SeriesVisibilityUpdate(series) && ax == AxisType.Y)
        {
            for (var i = 0; i < len; i++)
            {
                if (double.IsNaN(values[i]))
                {
                    v[i] = double.NaN;
                    continue;
                }
                // Series visibility update, animate only Y axis. 
                var p = PointsAnimationValue(v2, i, len, ani);
                var value = values[i];
                yMin = owner.AxisY.GetMin();
                v[i] = yMin + ((value - yMin) * (1.0 - ApplyEasing(p, ani.Easing)));
            }
            return v;
        }
        // Stored values from before the update. When there are none, values rise from the chart's
        // Y minimum, the reverse of the hiding case.
        var tmpvalues = _seriesmanager.GetSeriesInfo(series).Values;
        if (tmpvalues == null)
        {
            for (var i = 0; i < len; i++)
            {
                if (double.IsNaN(values[i]))
                {
                    v[i] = double.NaN;
                    continue;
                }
                var p = PointsAnimationValue(v2, i, len, ani);
                var value = values[i];
                yMin = owner.AxisY.GetMin();
                v[i] = yMin + ((value - yMin) * ApplyEasing(p, ani.Easing));
            }
            return v;
        }
        var origlen = series.GetValues(0);
        // Exactly one more current value than stored means a single inserted point, animated
        // without events or easing. Its Y value grows as value times v2. For X, points before it
        // shift right by 0.5 * (1 - v2) * j / i and points after it shift left, so neighbours
        // start bunched toward it. With v2 = 0 and the new point at index 2, point 1 starts 0.25
        // to the right.
        if (origlen.Length - tmpvalues.Length == 1)
        {
            var i = _seriesmanager.GetModifiedIndex(series);
            // An index at or past the stored length falls through to the general comparison below.
            if (i < tmpvalues.Length)
            {
                if (ax == AxisType.X)
                {
                    for (var j = 0; j < len; ++j)
                    {
                        if (j < i)
                        {
                            v[j] = values[j] - (0.5 * (v2 - 1) * j) / i;
                        }
                        else if (j > i)
                        {
                            v[j] = values[j] + (0.5 * (v2 - 1) * (len - j)) / (len - i);
                        }
                        else
                        {
                            v[j] = values[j];
                        }
                    }
                }
                else
                {
                    for (var j = 0; j < len; ++j)
                    {
                        if (j == i)
                        {
                            v[j] = values[j] * v2;
                        }
                        else
                        {
                            v[j] = values[j];
                        }
                    }
                }
                
                return v;
            }
        }
        // General case: indices whose current Y value differs from the stored one, or that lie
        // past the stored values, are animated; all others are copied unchanged. The comparison
        // uses the Y values from GetValues(0) for either axis.
        var indexx = new List<int>();
        for (var i = 0; i < len; ++i)
        {
            if (i < tmpvalues.Length && tmpvalues[i] != origlen[i] || i >= tmpvalues.Length)
            {
                indexx.Add(i);
            }
            else
            {
                v[i] = values[i];
            }
        }

        for (var i = 0; i < indexx.Count; i++)
        {
            var j = indexx[i];
            if (double.IsNaN(values[j]))
            {
                v[j] = double.NaN;
                continue;
            }
            // Only changed points are counted for staggering, so with AnimationType.Points they
            // animate in sequence regardless of gaps between them.
            var p = PointsAnimationValue(v2, i, indexx.Count, ani);
            // Changed Y values start from their stored value, and new points start from the Y
            // minimum. X values start from the X minimum.
            var e2 = new AnimationTransformEventArgs(AnimationState.Update, ax, series, j,
                ax == AxisType.Y ? j < tmpvalues.Length ? tmpvalues[j] : yMin : xMin, values[j], p);

            OnAnimationTransform(owner, e2);

            if (!e2.Cancel)
                v[j] = FinalPosition(values[j], ax, e2.Start, e2.Position, ani, AnimationDirection.Y);
            else
                v[j] = e2.Value;
        }

        return v;
    }

    double FinalPosition(double value, AxisType ax, double start, double position, AnimationOptions animation, AnimationDirection dir = AnimationDirection.Y)
    {
        // Points along X: X values stay fixed, and Y values are NaN (not drawn) until the point's
        // position reaches exactly 1.
        if(dir == AnimationDirection.X && animation.Type == AnimationType.Points)
        {
            value = ax == AxisType.X ? value : position == 1 ? value : double.NaN;
        }
        else if (ax == AxisType.X && dir != AnimationDirection.Y)
        {
            value = start + ((value - start) * ApplyEasing(position, animation.Easing));
        }
        else if (ax == AxisType.Y && dir != AnimationDirection.X)
        {
            value = start + ((value - start) * ApplyEasing(position, animation.Easing));
        }

        return value;
    }

    // Interpolates between the previous and the current value.
    double VerticalInterpolation(double position, double value, AxisType ax, double p)
    {
        // The position parameter holds the previous point's value. Previous 2, value 6 and p 0.5
        // give 4. A p of 0 yields NaN, so the segment is not drawn yet.
        if (p != 0)
            return position + p * (value - position);

        return double.NaN;
    }

    double SeriesAnimation(double pValue, ISeries s, AnimationOptions a)
    {
        // Staggers by series index. With 4 series, series 2 at overall progress 0.6 gets (0.6 -
        // 0.5) * 4 = 0.4, clamped to 0..1, so each series animates within its quarter of the time.
        if (a.Type == AnimationType.Series)
        {
            var ind = owner.Series.IndexOf(s);
            var cnt = owner.Series.Count;
            pValue -= (ind / (double)cnt);
            pValue *= cnt;
            if (pValue > 1)
            {
                pValue = 1;
            }
            else if (pValue < 0)
            {
                pValue = 0;
            }
        }
        return pValue;
    }

    // Staggers the progress by point index when the points are animated one by one.
    double PointsAnimationValue(double pValue, int i, int cnt, AnimationOptions a)
    {
        // Same scheme per point: with 5 points, point 2 at progress 0.5 gets (0.5 - 0.4) * 5 =
        // 0.5. Other animation types return the progress unchanged.
        if (a.Type == AnimationType.Points)
        {
            pValue -= (i / (double)cnt);
            pValue *= cnt;
            if (pValue > 1)
            {
                pValue = 1;
            }
            else if (pValue < 0)
            {
                pValue = 0;
            }
        }
        return pValue;
    }

    public void Reset()
    {
    }

    double ApplyEasing(double position, Easing easing)
    {
        // Maps linear progress onto the chosen easing curve.
        position = EasingFunctions.Evaluate(position, easing);
        return position;
    }

    internal void Refresh()
    {
        // Rebuilds the manager's stored series info from the chart's current series.
        _seriesmanager.ResetSeriesInfo(owner);
    }

    public ISeries[] GetVisibleSeries()
    {
        // When the manager holds more series than the chart, its array is returned, so series no
        // longer in the chart are still drawn while they animate out.
        if (_seriesmanager.Count > 0 && owner.Series.Count < _seriesmanager.Count)
        {
            return _seriesmanager.GetSeriesArray();
        }

        return owner.Series.ToArray();
    }
}
