/*
 * Draws and describes one trend line for a single chart data series. Drawing goes through Draw,
 * which calls CalculatePoints. CalculatePoints copies the series X values and the chosen Y array,
 * removes holes, and builds pixel points in one of four ways: from a custom implementation, as a
 * moving average, as a flat line for Minimum, Maximum or Average, or by sampling a fitted
 * regression model. Property setters call NotifyChanges, which forwards to the owning collection
 * and clears the cached scalar and moving-average values. Setters that change the fit inputs also
 * call ResetRegression. FormatLabel expands placeholder words in Text for the legend, and GetY
 * evaluates the same trend at any x.
 */
#region Using directives

using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;

#endregion

namespace C1.Win.C1Chart
{
    /// <summary>
    /// Represents class for trendline.
    /// </summary>
	public sealed class TrendLine : ChartElement2, iNotifyChanges, ICloneable
	{
		#region fields
		/// <summary>
		/// Forecast distances are in data units. They extend the drawn line past the series'
		/// smallest and largest X, but the result is clamped to the primary X axis range.
		/// </summary>
		private double _forecastBackward;
		private double _forecastForward;
		private TrendLineTypeEnum _trendLineType;
		private DataArrayEnum _dataArray;
		private int _seriesIndex;
		/// <summary>
		/// When set, this object takes precedence over TrendLineType for drawing, label text and
		/// GetY.
		/// </summary>
		private ICustomTrendLine _customTrendLine;
		/// <summary>
		/// Created lazily by the RegressionStatistics getter and handed to each Fit call so the
		/// model can fill it.
		/// </summary>
		private RegressionStatistics _regressionStatistics;
		private RegressionOptions _regressionOptions;
		/// <summary>
		/// Owning collection, assigned through TrendLines. While it is null, no series resolves and
		/// no change notification goes further than this object.
		/// </summary>
		private TrendLinesCollection _parent;
		private PlotLinesMethodEnum _plotLinesMethod;
		/// <summary>
		/// Buffer reused across calls for curved regression lines, so the array CalculatePoints
		/// returns can be overwritten by the next call.
		/// </summary>
		private PointF[] _ptfValues;
		/// <summary>
		/// Moving-average tables: the x position of each window's last point, and the window's mean
		/// value.
		/// </summary>
		private double[] _cachedMATable;
		private double[] _cachedMATableValues;
		private int _numTerms = 2;
		private int _period = 2;
		private string _text = "{#SHORTTRENDTYPE}.({#DSLABEL})";
		private bool _legendEntry = true;
		private int _plotNumPoints = 200;
		private bool _plotOverData = true;
		private bool _visible = true;
		/// <summary>
		/// Regression engine. It is fitted lazily on first need and unfitted again by
		/// ResetRegression.
		/// </summary>
		private RegressionModel _trendLineCalc = new RegressionModel();
		private ChartLineStyle _lineStyle = new ChartLineStyle();
		/// <summary>
		/// One scalar cache shared by the Maximum, Minimum and Average lookups; NaN means not
		/// computed yet. Only one of these types is active at a time, and changing the type goes
		/// through NotifyChanges, which clears the cache.
		/// </summary>
		private double _cachedValue = double.NaN;
		#endregion fields

		/// <summary>
		/// Initializes a new instance of the TrendLine class.
		/// </summary>
		public TrendLine()
		{
			// The options object is bound to this trend line, and the line style registers this
			// instance as its notifier.
			_regressionOptions = new RegressionOptions(this);
			_lineStyle.SetNotifier(this);
			_lineStyle.joinHidden = true;
		}

		#region Event handlers
		/// <summary>
		/// Internal method. Notifies owner that property values of TrendLine instance was changed.
		/// </summary>
		[
		Browsable(false),
		EditorBrowsable(EditorBrowsableState.Never)
		]
		public void NotifyChanges()
		{
			// Forwards to the owning collection first, then drops the cached values so the next
			// GetY or draw recomputes them.
			if (_parent != null) _parent.NotifyChanges();
			InvalidateCache();
		}
		#endregion


		#region Implementing ICloneable interface

		/// <summary>
		/// Copies settings and clones the line style, rebinding the clone's notifier to the copy.
		/// The copy has no parent collection and no custom trend line, and it starts with a fresh,
		/// unfitted regression model.
		/// </summary>
		object ICloneable.Clone()
		{
			TrendLine res = new TrendLine();
            res._forecastBackward = _forecastBackward;
            res._dataArray = _dataArray;
			res._forecastForward = _forecastForward;
			res._legendEntry = _legendEntry;
			if  (_lineStyle != null)
			{
				res._lineStyle = (ChartLineStyle)((ICloneable) _lineStyle).Clone();
				res._lineStyle.SetNotifier(res);
				res._lineStyle.joinHidden = true;
			}
			res._plotLinesMethod = _plotLinesMethod;
			res._plotNumPoints = _plotNumPoints;
			res._numTerms = _numTerms;
			res._period = _period;
			res._text = _text;
            res._trendLineType = _trendLineType;
			res._plotOverData = _plotOverData;
			res._seriesIndex = _seriesIndex;
			res._visible = _visible;
			if (_regressionOptions != null)
			{
				// Only the three option values are carried over; the options object itself stays
				// bound to the copy.
				if (res._regressionOptions == null)	res._regressionOptions = new RegressionOptions(res);
				res._regressionOptions.NumTerms = _regressionOptions.NumTerms;
				res._regressionOptions.UseYIntercept = _regressionOptions.UseYIntercept;
				res._regressionOptions.YIntercept = _regressionOptions.YIntercept;
			}
			return res;
		}

		#endregion

		#region ICustomTrendLine

        /// <summary>
        /// Gets or sets the object that implements <see cref="ICustomTrendLine"/> interface.
        /// </summary>
        [Browsable(false)]
        [LocalizedDescription("Gets or sets the object that implements ICustomTrendLine interface.")]
        public ICustomTrendLine CustomTrendLine
        {
            get { return _customTrendLine; }
            set
            {
                // Assigning the same instance again raises no notification.
                if (!object.ReferenceEquals(_customTrendLine, value))
                {
                    _customTrendLine = value;
                    NotifyChanges();
                }
            }
        }
        #endregion ICustomTrendLine

        #region internal properties
        internal TrendLinesCollection TrendLines
		{
			get{	return _parent;}
			set{	_parent = value;}
		}

        private ChartDataSeries _TrendLineRef
        {
            get
            {
                // Resolves the source series through the owner chart. A missing parent or an index
                // outside 0..Count-1, such as -1, yields null, and every caller treats null as
                // nothing to draw.
                if (
                    _parent != null
                    && _seriesIndex >= 0
                    && _seriesIndex < _parent.ChartOwner.SeriesList.Count)
                    return _parent.ChartOwner[_seriesIndex];
                else
                    return null;
            }
        }

        private ChartDataArray _TrendLineDataArray
        {
            get
            {
                if (_TrendLineRef != null)
                {
                    // Picks which Y array of the series feeds the trend. Any other enum value
                    // leads to null.
                    switch (_dataArray)
                    {
                        case DataArrayEnum.Y:
                            return _TrendLineRef.Y;
                        case DataArrayEnum.Y1:
                            return _TrendLineRef.Y1;
                        case DataArrayEnum.Y2:
                            return _TrendLineRef.Y2;
                        case DataArrayEnum.Y3:
                            return _TrendLineRef.Y3;
                    }
                }
                return null;
            }
        }

        private ChartAxis _TL_GetAxisX()
        {
            if (_TrendLineRef != null)
                return _TrendLineRef.OwnerGroup.Chart.ChartAreaCore.PrimaryXAxis;
            return null;
        }

        private ChartAxis _TL_GetAxisY()
        {
            if (_TrendLineRef != null)
            {
                // Series in a group with DrawingOrder 0 map to the primary Y axis; all other
                // groups map to the Y2 axis.
                if (_TrendLineRef.OwnerGroup.DrawingOrder == 0)
                    return _TrendLineRef.OwnerGroup.Chart.ChartAreaCore.PrimaryYAxis;
                else
                    return _TrendLineRef.OwnerGroup.Chart.ChartAreaCore.PrimaryY2Axis;
            }
            return null;
        }

        #endregion internal properties

        #region private utility methods

        /// <summary>
        /// Assigns a color only while the trend line's own color is empty, so the first assignment
        /// fixes it for later calls. The color comes from the series line if that line is drawn,
        /// otherwise from the symbol if symbols are drawn, darkened slightly. When neither yields a
        /// usable color, black is used.
        /// </summary>
        internal void UpdateAutoColor()
        {
            if (_TrendLineRef == null)
                return;

            if (!_lineStyle.Color.IsEmpty)
                return;

            Color clrCalc = Color.Empty;
            if (_TrendLineRef.LineStyle.Pattern != LinePatternEnum.None)
            {
                clrCalc = _TrendLineRef.LineStyle.Color;
            }
            else if (_TrendLineRef.SymbolStyle.Shape != SymbolShapeEnum.None)
            {
                clrCalc = _TrendLineRef.SymbolStyle.Color;
            }

            if (!clrCalc.IsEmpty && clrCalc != Color.Transparent)
            {
                // ControlPaint.Dark with 0.1 gives a shade a little darker than the series color,
                // so the trend stays distinguishable from the data.
                _lineStyle.Color = ControlPaint.Dark(clrCalc, 0.1f);
            }
            else
            {
                _lineStyle.Color = Color.Black;
            }
        }

        /// <summary>
        /// True when two end points describe the whole line: a two-term polynomial, which is
        /// linear, or one of the constant types. A custom trend line is never treated as straight.
        /// </summary>
        private bool _IsStraightLine()
        {
            if (_customTrendLine != null)
                return false;

            if (_trendLineType == TrendLineTypeEnum.Polynom && _numTerms == 2)
                return true;
            return  _trendLineType == TrendLineTypeEnum.Average
                    || _trendLineType == TrendLineTypeEnum.Maximum
                    || _trendLineType == TrendLineTypeEnum.Minimum ;
        }

        /// <summary>
        /// True only for the types computed by the regression model (Polynom, Exponent,
        /// Logarithmic, Power and Fourier under the enum's naming). The moving-average, constant
        /// and custom cases are handled by this class itself.
        /// </summary>
        private bool _WithRegression()
        {
            if (_customTrendLine != null)
                return false;

            return _trendLineType != TrendLineTypeEnum.MovingAverage
                && _trendLineType != TrendLineTypeEnum.Average
                && _trendLineType != TrendLineTypeEnum.Maximum
                && _trendLineType != TrendLineTypeEnum.Minimum;
        }

        #endregion private utility methods
        #region draw internal

        /// <summary>
        /// Example: with the series max X at 10, ForecastForward 2 and an axis maximum of 11, the
        /// line ends at Min(12, 11) = 11.
        /// </summary>
        private double _TL_ForcastForward(ChartGroup chartGroup)
        {
            double xMax = _TrendLineRef.MaxXCached + _forecastForward;
            double axMax = chartGroup.Chart.ChartAreaCore.PrimaryXAxis.Maximum;
            return Math.Min(xMax,axMax); 
        }
        
        /// <summary>
        /// Mirror of the forward case: the series min X minus ForecastBackward, raised to the axis
        /// minimum if it would fall below it.
        /// </summary>
        private double _TL_ForecastBackward(ChartGroup chartGroup)
        {
            double xMin = _TrendLineRef.MinXCached - _forecastBackward;
            double axMin = chartGroup.Chart.ChartAreaCore.PrimaryXAxis.Minimum;
            return Math.Max(xMin, axMin);	
        }
		
        /// <summary>
        /// Uses the plot's point mapper for fractional coordinates when the plot provides one.
        /// Otherwise it goes through the group's integer conversion, which rounds the point to
        /// whole pixels.
        /// </summary>
        private void _TL_DataToCoord
            (ChartGroup chartGroup, 
            ref PointF pt, 
            double dbValueX,
            double dbValueY)
        {
            ChartPointMapper mapper = chartGroup.Plot as ChartPointMapper;
            if (mapper != null)
            {
                pt = mapper.ToPointF(dbValueX, dbValueY);
                return;
            }
            int iValueX = 0, iValueY = 0;
            chartGroup.DataCoordToCoord(dbValueX, dbValueY, ref iValueX, ref iValueY);
            pt.X = (float)iValueX;
            pt.Y = (float)iValueY;
        }

        /// <summary>
        /// Keeps only pairs in which neither X nor Y is a hole value, and pairs beyond the shorter
        /// array are dropped. An array is reallocated only when its length changes. Example: X of
        /// length 5, Y of length 4 and no holes gives 4 kept pairs, so X is rebuilt with 4 items
        /// and Y is left as it was.
        /// </summary>
        private void _RemoveHoles(ref double[] x, ref double[] y)
        {
            int nLen = Math.Min(x.Length, y.Length);
            ChartDataSeries ds = _TrendLineRef;

            System.Collections.ArrayList al_X = new System.Collections.ArrayList(nLen), al_Y = new System.Collections.ArrayList(nLen);
            for (int ii = 0; ii < nLen; ++ii)
            {
                if (!ds.IsHole(x[ii]) && !ds.IsHole(y[ii]))
                {
                    al_X.Add(x[ii]);
                    al_Y.Add(y[ii]);
                }
            }
            if (al_X.Count != x.Length)
            {
                x = new double[al_X.Count];
                al_X.CopyTo(x);
            }

            if (al_Y.Count != y.Length)
            {
                y = new double[al_Y.Count];
                al_Y.CopyTo(y);
            }
        }

        /// <summary>
        /// Builds one point per full window of _period consecutive values after sorting by X. Each
        /// point sits at the window's last X and takes the mean of the window's Y values.
        /// </summary>
        private PointF[] _TL_MovingAverage
            (ChartGroup chartGrp, double[] X, double[] Y)
        {
            // A null result here makes Draw skip the line.
            if (X.Length <= _period)
                return null;    // can't calc

            // Sorts Y together with X so that pairs stay aligned. This reorders the arrays the
            // caller passed in.
            Array.Sort(X, Y);

            int nNewLen = X.Length - _period + 1;
            PointF[] ptfRes = new PointF[nNewLen];
            for (int ii = 0; ii < ptfRes.Length; ++ii )
            {
                // Example with period 3, X = 1,2,3,4 and Y = 2,4,6,8: the first point is at x = 3
                // with (6+4+2)/3 = 4, and the second at x = 4 with (8+6+4)/3 = 6.
                double valX = X[ii + _period - 1];
                double valY = Y[ii + _period - 1];
                for (int jj = 1; jj < _period; ++jj)
                {
                    valY += Y[ii + _period - jj - 1];
                }
                valY = valY / _period;
                _TL_DataToCoord(chartGrp, ref ptfRes[ii], valX, valY);
            }
            return ptfRes;
        }

        /// <summary>
        /// Lets the custom implementation compute its own X/Y series, then converts those values
        /// into pixels in the series' group. bClip is set when the computed values reach beyond the
        /// axis ranges.
        /// </summary>
        internal PointF[] CalculateCustomPoints(double[] xValues, double[] yValues, ref bool bClip)
        {
            _customTrendLine.Calculate(this, xValues, yValues);

            double[] dbSharpX = _customTrendLine.GetXValues();
            double[] dbSharpY = _customTrendLine.GetYValues();

            // The custom result needs at least two points and matching X and Y lengths to form a
            // polyline.
            if (dbSharpX == null || dbSharpY == null
                || dbSharpX.Length < 2
                || dbSharpX.Length != dbSharpY.Length)
            {
                return null;
            }

            PointF[] aptfCoords = new PointF[dbSharpX.Length];
            double dbYMin = _TL_GetAxisX().Minimum;
            double dbYMax = _TL_GetAxisX().Maximum; 
            double dbXMin = _TL_GetAxisY().Minimum;
            double dbXMax = _TL_GetAxisY().Maximum;
            
            // Starts from the axis ranges and widens them to include each computed value, so the
            // span check below sees the true extent of the line.
            for (int i = 0; i < aptfCoords.Length; ++i)
            {
                if (dbSharpX[i] > dbYMax) dbYMax = dbSharpX[i];
                if (dbSharpX[i] < dbYMin) dbYMin = dbSharpX[i];
                if (dbSharpY[i] > dbXMax) dbXMax = dbSharpY[i];
                if (dbSharpY[i] < dbXMin) dbXMin = dbSharpY[i];

                _TL_DataToCoord(
                        _TrendLineRef.OwnerGroup, ref aptfCoords[i], 
                        dbSharpX[i], dbSharpY[i]);
            }

            // Draw uses this flag to decide whether to clip the polyline to the plot area before
            // stroking it.
            bClip = ChartGeometry.IsSpanTooLarge(dbYMin, dbXMin, dbYMax, dbXMax, 
                                                _TL_GetAxisX(), _TL_GetAxisY());
            return aptfCoords;
        }

        /// <summary>
        /// Entry point for drawing. It returns pixel points, or null when there is nothing to draw.
        /// The custom implementation wins over TrendLineType, and needClipping is set only on the
        /// custom and regression paths.
        /// </summary>
        internal PointF[] CalculatePoints(ChartGroup chartGroup, ref bool needClipping)
        {
            double[] dbValueX = (double[])_TrendLineRef.X.
                                    CopyDataOut(typeof(double));
            double[] dbValueY = (double[])_TrendLineDataArray.
                                        CopyDataOut(typeof(double));
            if (dbValueX == null || dbValueY == null
                || dbValueX.Length == 0 || dbValueY.Length == 0)
                return null;
            
            // Holes are removed before any branch, so every calculation below sees only real
            // pairs.
            _RemoveHoles(ref dbValueX, ref dbValueY);

            if (_customTrendLine != null)
                return CalculateCustomPoints(dbValueX, dbValueY, ref needClipping);

            switch (_trendLineType)
            {
                case TrendLineTypeEnum.MovingAverage:
                    return _TL_MovingAverage(chartGroup, dbValueX, dbValueY);
                case TrendLineTypeEnum.Minimum:
                case TrendLineTypeEnum.Maximum:
                    // The main Y array uses the series' extremes; another DataArray uses the
                    // extremes of its own values, as GetY does.
                    double yy = _trendLineType == TrendLineTypeEnum.Minimum ?
                        _TrendLineRef.MinY : _TrendLineRef.MaxY;
                    if (_dataArray != DataArrayEnum.Y)
                    {
                        yy = _trendLineType == TrendLineTypeEnum.Minimum ? double.MaxValue : double.MinValue;
                        foreach (double val in dbValueY)
                            yy = _trendLineType == TrendLineTypeEnum.Minimum ? Math.Min(yy, val) : Math.Max(yy, val);
                    }

                    // A constant line needs just two ends: the clamped backward and forward X
                    // limits at the same Y.
                    PointF[] pt1 = new PointF[2];  
                    _TL_DataToCoord
                    (
                        chartGroup,
                        ref pt1[0],
                        _TL_ForecastBackward(chartGroup),
                        yy
                    );
                    _TL_DataToCoord
                    (
                        chartGroup,
                        ref pt1[1],
                        _TL_ForcastForward(chartGroup),
                        yy
                    );
                    return pt1;
                case TrendLineTypeEnum.Average:

                    // Holes are already gone, so this check keeps every pair. The mean of the
                    // remaining Y values becomes the line's level.
                    double valY = 0.0;
                    int existed = 0;
                    for (int ii = 0; ii <  dbValueX.Length; ++ii )
                    {
                        if (!_TrendLineRef.IsHole(dbValueX[ii])
                            && !_TrendLineRef.IsHole(dbValueY[ii]))
                        {
                            valY += dbValueY[ii];
                            existed++;
                        }
                    }
                    if (existed > 0)
                    {
                        valY = valY / existed;

                        PointF[] pt2 = new PointF[2];  
                        _TL_DataToCoord
                            (chartGroup, ref pt2[0], 
                            _TL_ForecastBackward(chartGroup), valY);
                        _TL_DataToCoord
                            (chartGroup, ref pt2[1], 
                            _TL_ForcastForward(chartGroup), valY);
                        return pt2;
                    }
                    // With no usable pairs, control falls to the final return and yields null.
                    break;
                default:            //Standard trendline
                    try
                    {
                        // The trend type is cast straight to the model's kind, so the two enums
                        // must share numeric values.
                        _trendLineCalc.RegressionType = 
                            (RegressionModel.RegressionKind)_trendLineType;
                        _trendLineCalc.TermCount = _numTerms;
                        // Fitting runs only when the model is unfitted. The cached coefficients
                        // are reused until ResetRegression or CalculateRegression refits them.
                        if (!_trendLineCalc.IsFitted &&
                                !_trendLineCalc.Fit(dbValueX, dbValueY, _regressionStatistics))
                            return null; //calculation of regression coefficient is fail.
                    
                        // Straight lines need only their two ends; curves are sampled at
                        // PlotNumPoints evenly spaced X values.
                        int valuesCount = _IsStraightLine() ?   2 : _plotNumPoints;
                        PointF[] aptf = null;
                        if (valuesCount == 2)
                        {
                            aptf = new PointF[valuesCount];
                        } 
                        else
                        {
                            // The curve buffer is reallocated only when the point count changes.
                            if (_ptfValues == null || _ptfValues.Length != valuesCount)
                            {
                                _ptfValues = new PointF[valuesCount];
                            }
                            aptf = _ptfValues;
                        }

                        double dbXMax = _TL_ForcastForward(chartGroup);
                        double dbXMin = _TL_ForecastBackward(chartGroup);
                        // Example: 200 points from x = 0 to x = 199 gives a step of 1, so samples
                        // fall on 0, 1, …, 199.
                        double dbXStep = (dbXMax - dbXMin) / (valuesCount - 1);

                        // Logarithmic and power curves are undefined at x ≤ 0, so sampling then
                        // restarts just above zero. Example: xMax 10 with 200 points gives a step
                        // of 0.05, with samples from 0.05 up to 10.
                        if (_trendLineType == TrendLineTypeEnum.Logarithmic
                                || _trendLineType == TrendLineTypeEnum.Power)
                        {
                            if (dbXMin <= 0)
                            {
                                dbXStep = dbXMax / valuesCount;
                                dbXMin = dbXStep;
                            }
                        }

                        double xCalc = dbXMin;
                        // The Y bounds start at the axis range and widen with each predicted value
                        // for the clipping test.
                        double dbYMin = chartGroup.Chart.ChartAreaCore.PrimaryYAxis.Minimum;
                        double dbYMax = chartGroup.Chart.ChartAreaCore.PrimaryYAxis.Maximum;
                        for (int ii = 0; ii < valuesCount; ++ii)
                        {
                            if (ii != 0)
                                xCalc += dbXStep;
                            double dbYCalc = _trendLineCalc.Predict( xCalc );
                            if (dbYMax < dbYCalc)
                                dbYMax = dbYCalc;
                            if (dbYMin > dbYCalc)
                                dbYMin = dbYCalc;
                            _TL_DataToCoord(chartGroup, ref aptf[ii], xCalc, dbYCalc);
                        }
                        // Set when the sampled curve spans beyond the axes, which tells Draw to
                        // clip it.
                        needClipping = ChartGeometry.IsSpanTooLarge(
                                dbXMin, dbYMin, dbXMax, dbYMax, 
                                chartGroup.Chart.ChartAreaCore.PrimaryXAxis, 
                                chartGroup.Chart.ChartAreaCore.PrimaryYAxis);
                        return aptf;
                    }
                    catch (OverflowException)
                    {
                    }
                    catch (NullReferenceException)
                    {
                    }
                    // An overflow or null reference during fitting or sampling lands here, and the
                    // method returns null, so no line is drawn.
                    break;
            }
            return null;
        }

        /// <summary>
        /// Draws each segment separately and skips any segment with a NaN end, so one bad point
        /// breaks the line locally instead of failing the whole call.
        /// </summary>
        private void _DrawArray(Graphics graph, Pen pen, PointF[] array)
        {
            for (int i = 0; i < array.Length-1; i++)
            {
                if (!float.IsNaN(array[i].X) &&
                    !float.IsNaN(array[i].Y) &&
                    !float.IsNaN(array[i+1].X) &&
                    !float.IsNaN(array[i+1].Y))
                    graph.DrawLine(pen, array[i], array[i+1]);
            }
        }

        /// <summary>
        /// Computes the points, then strokes them with the trend's line style. Nothing is drawn
        /// when the pattern is None or no points come back.
        /// </summary>
        internal void Draw(Graphics g, ChartGroup grp)
        {
            if (grp == null 
                || _TrendLineRef == null)
                return;

            bool needClipping = false;
            PointF[] pts = CalculatePoints(grp, ref needClipping);

            if (pts != null
                && _lineStyle.Pattern != LinePatternEnum.None)
            {
                Pen pen = new Pen(_lineStyle.Color, (float)_lineStyle.Thickness);
                pen.DashStyle = (System.Drawing.Drawing2D.DashStyle)_lineStyle.Pattern;
                pen.LineJoin = System.Drawing.Drawing2D.LineJoin.Round;   

                // Clipping splits the polyline into pieces that lie inside the plot area bounds,
                // and each piece is stroked on its own.
                if (needClipping)
                {
                    Array grpArray = ChartGeometry.ClipPolyline(
                                (RectangleF)grp.Chart.ChartAreaCore.PlotAreaRef.Bounds,
                                pts);
                    if (grpArray != null)
                    {
                        for (int i = 0; i < grpArray.Length; i++)
                        {
                            PointF[] ptfs = (PointF[])grpArray.GetValue(i);
                            if (_plotLinesMethod == PlotLinesMethodEnum.Splines)
                            {
                                g.DrawCurve(pen, ptfs);
                            }
                            else
                            {
                                // Thin solid lines go segment by segment so NaN points can be
                                // skipped. Other widths and dash styles use DrawLines so the
                                // pattern and round joins run continuously.
                                if (pen.Width == 1 && pen.DashStyle == System.Drawing.Drawing2D.DashStyle.Solid)
                                {
                                    _DrawArray(g, pen, ptfs);
                                }
                                else
                                {
                                    g.DrawLines(pen, ptfs);
                                }
                            }
                        }
                    }
                }
                else
                {
                    if (_plotLinesMethod == PlotLinesMethodEnum.Splines)
                    {
                        g.DrawCurve(pen, pts);
                    }
                    else
                    {
                        if (pen.Width == 1 && pen.DashStyle == System.Drawing.Drawing2D.DashStyle.Solid)
                        {
                            _DrawArray(g, pen, pts);
                        }
                        else
                        {
                            g.DrawLines(pen, pts);
                        }
                    }
                }
                // The pen is created for each draw and released here.
                pen.Dispose();
            }
        }

        #endregion draw internal

        #region properties
        /// <summary>
        /// Gets or sets type of trendline
        /// </summary>
        [DefaultValue(TrendLineTypeEnum.Polynom)]
        [LocalizedDescription("Gets or sets type of trendline")]
        public TrendLineTypeEnum TrendLineType
		{
			get{	return _trendLineType;}
			set
			{
                // A new type invalidates the fitted model before listeners are told to redraw.
                if (_trendLineType != value)
                {
                    _trendLineType = value;
                    ResetRegression();
                    NotifyChanges();
                }
			}
		}

        /// <summary>
        /// Gets or sets the number of terms in regression equation. 
        /// Only for polynomial and Fourier trends.
        /// </summary>
        [DefaultValue(2)]
        [LocalizedDescription("Gets or sets the number of terms in regression equation. Only for polynomial and Fourier trends.")]
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public int NumTerms
		{
			get{	return _numTerms;}
			set
			{
				// Unlike most setters, this one does not compare with the old value, so each
				// assignment refits and notifies.
				_numTerms = value;
                ResetRegression();
                NotifyChanges();
			}
		}

        /// <summary>
        /// Gets or sets period for Moving Average trendline.
        /// </summary>
        [DefaultValue(2)]
        [LocalizedDescription("Gets or sets period for Moving Average trendline.")]
		public int Period
		{
			get{	return _period;}
			set
			{
				// Zero and negative periods are ignored silently.
				if (_period != value
                    && value > 0)
				{
					_period = value;
					NotifyChanges();
				}
			}
		}

        /// <summary>
        /// Gets or sets the line style. 
        /// </summary>
        [LocalizedCategory("Plot")]
        [LocalizedDescription("Gets or sets the line style.")]
        public ChartLineStyle LineStyle
		{
			get { return _lineStyle; }
			set
			{
                // A new style instance is bound to this trend line so that its own edits can
                // notify. A null style is stored as given.
                if (!object.ReferenceEquals(_lineStyle, value))
                {
                    _lineStyle = value;
                    if (_lineStyle != null)
                    {
                        _lineStyle.SetNotifier(this);
                        _lineStyle.joinHidden = true;
                    }
                    NotifyChanges();
                }
			}
		}

        /// <summary>
        /// Gets or sets how long the trendline extends comparing series data minimum.
        /// </summary>
        [LocalizedCategory("Plot")]
        [DefaultValue(0.0)]
        [LocalizedDescription("Gets or sets how long the trendline extends comparing series data minimum.")]
        public double ForecastBackward
        {
            get { return _forecastBackward; }
            set
            {
                if (_forecastBackward != value)
                {
                    _forecastBackward = value;
                    NotifyChanges();
                }
            }
        }

        /// <summary>
        /// Gets or sets how long the trendline extends comparing series data maximum.
        /// </summary>
        [LocalizedCategory("Plot")]
        [DefaultValue(0.0)]
        [LocalizedDescription("Gets or sets how long the trendline extends comparing series data maximum.")]
        public double ForecastForward
		{
			get{	return _forecastForward;}
			set
			{
				if (_forecastForward != value)
				{
					_forecastForward = value;
					NotifyChanges();
				}
			}
		}

        /// <summary>
        /// Gets or sets whether the trendline is plotted over or behind data.
        /// </summary>
        [LocalizedCategory("Plot")]
        [DefaultValue(true)]
        [LocalizedDescription("Gets or sets whether the trendline is plotted over or behind data.")]
        public bool PlotOverData
        {
            get{	return _plotOverData;}
            set
            {
                if (value != _plotOverData)
                {
                    _plotOverData = value;
                    NotifyChanges();
                }
            }
        }

        /// <summary>
        /// Gets or sets whether the trendline appears in the legend.
        /// </summary>
        [DefaultValue(true)]
        [LocalizedDescription("Gets or sets whether the trendline appears in the legend.")]
        public bool LegendEntry
		{
			get {	return _legendEntry; }
			set
			{
				if (_legendEntry != value)
				{
					_legendEntry = value;
					NotifyChanges();
				}
			}
		}

        /// <summary>
        /// Gets or sets the text that will be shown in legend.
        /// </summary>
        [DefaultValue("")]
		[LocalizedDescription("Gets or sets the text that will be shown in legend.")]
		public string Text
		{
			get
            {
                if (_customTrendLine!= null)
                {
                    return _customTrendLine.Text;
                }
                else
                return _text; 
            }
			set
			{
				if (_text != value)
				{
					_text = value;
					NotifyChanges();
				}
			}
		}

        /// <summary>
        /// Gets or sets the array of y values that is used for trendline.
        /// </summary>
        [DefaultValue(DataArrayEnum.Y)]
		[LocalizedDescription("Gets or sets the array of y values that is used for trendline.")]
		public DataArrayEnum DataArray
		{
			get
            {
                return _dataArray;
			}
			set
			{
                if (_dataArray != value)
                {
                    _dataArray = value;
                    ResetRegression();
				    NotifyChanges();
                }
			}
		}

        /// <summary>
        /// Gets or sets the number of points of trendline plotting.
        /// </summary>
        [DefaultValue(200)]
        [LocalizedCategory("Plot")]
        [LocalizedDescription("Gets or sets the number of points of trendline plotting.")]
        public int PlotNumPoints
		{
			get{	return _plotNumPoints;}
			set
			{
				// Values outside 2..10000 are ignored silently; at least two points are needed to
				// form a line.
				if (_plotNumPoints != value
                    && value > 1
                    && value <= 10000)
				{
					_plotNumPoints = value;
					NotifyChanges();
				}
			}
		}

        /// <summary>
        /// Gets or sets the method of trendline plotting.
        /// </summary>
        [DefaultValue(PlotLinesMethodEnum.Lines)]
        [LocalizedCategory("Plot")]
        [LocalizedDescription("Gets or sets the method of trendline plotting.")]
        public PlotLinesMethodEnum PlotLinesMethod
		{
			get{	return _plotLinesMethod;}
			set
			{
				if (value != _plotLinesMethod)
				{
					_plotLinesMethod = value;
					NotifyChanges();
				}
			}
		}

        /// <summary>
        /// Gets or sets whether the trendline is visible.
        /// </summary>
        [DefaultValue(true)]
        [LocalizedCategory("Plot")]
        [LocalizedDescription("Gets or sets whether the trendline is visible.")]
        public bool Visible
		{
			get {	return _visible;}
			set
			{
				if (value != _visible)
				{
					_visible = value;
					NotifyChanges();
				}
			}
		}

        /// <summary>
        /// Internal property
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public string Label 
		{
			// Always reflects the current expansion of Text. The setter discards its value.
			get { return FormatLabel(); }
			set { ; }
		}

		/// <summary>
		/// Placeholder words are looked up in this order in both passes of FormatLabel. Their
		/// positions fix the numbering of the composite-format arguments.
		/// </summary>
		internal string[] TrendPropertyNames = new string[]
		{
			"#DSLABEL",
			"#TRENDTYPE",
			"#SHORTTRENDTYPE",
			"#NTERMS",
			"#PERIOD" 
		};

		internal string sCoeffWord = "#COEFF";
		internal string sEqWord = "#FORMULA";

        /// <summary>
        /// Resolves one placeholder word to its value. "#COEFF" followed by a number gives that
        /// regression coefficient, and the other known words give series or setting values. Unknown
        /// words, a coefficient index that is out of range, and a non-regression type all give an
        /// empty string.
        /// </summary>
        internal object GetTrendLineEquationValue(string word)
		{
			if (word.StartsWith(sCoeffWord))
			{
				string s = word.Substring(sCoeffWord.Length);
				if (s.Length > 0)
				{
					try
					{
						// Example: "#COEFF1" gives s = "1" and returns the second coefficient. A
						// suffix that is not a number throws FormatException and is caught.
						int coeffNum = Int32.Parse(s);
						double[] coeffs = GetCoefficients();
						if (coeffs != null && coeffNum < coeffs.Length)
							return coeffs[coeffNum];
                        return string.Empty;
					}
                    catch (System.FormatException)
					{
						return string.Empty;
					}
				}
			}
			else
			{
				switch (word)
				{
                    case "#DSLABEL":
                        // Requires a resolved series, which FormatLabel checks before any
                        // placeholder is expanded.
                        return _TrendLineRef.Label;
                    case "#TRENDTYPE":
                        return _trendLineType.ToString();
					case "#SHORTTRENDTYPE":
						// Indexed by the enum's integer value, so the name table must follow the
						// declaration order of TrendLineTypeEnum.
						return mShortTrendNames[(int)_trendLineType];
					case "#NTERMS":
						return _numTerms.ToString();
					case "#PERIOD":
						return _period.ToString();
				}
			}
            return string.Empty;
		}

        static private string[] mShortTrendNames = new string[] {"Poly", "Expo", "Ln", "Pow", "Fourier", "MovAvg", "Avg", "Min", "Max"};

        /// <summary>
        /// Turns Text into a composite format string. Each placeholder word found is replaced by an
        /// argument index, and the resolved values are passed to String.Format. Example:
        /// "{#SHORTTRENDTYPE}.({#DSLABEL})" becomes "{1}.({0})", with argument 0 the series label
        /// and argument 1 "Poly", giving "Poly.(label)".
        /// </summary>
        internal string FormatLabel()
		{
            if (_customTrendLine != null)
                return _customTrendLine.Text;

			if (_text == null || _text.Length == 0)
				return String.Empty;

            if (_TrendLineRef == null)
                return _text;

			string s = _text;
			// The first pass only counts matches, so the argument array can be sized before any
			// replacement happens.
			int firstTrendPropWordNum = 0;
			foreach(string word in TrendPropertyNames)
			{
				if (s.IndexOf(word) != -1) firstTrendPropWordNum++;
			}
			for(int ii=0; ii<_numTerms; ++ii )
			{
				if (s.IndexOf(sCoeffWord+ii.ToString()) != -1) firstTrendPropWordNum++;
			}
			int formulaPosition = s.IndexOf(sEqWord);
			int offset = -1;
			if (formulaPosition != -1)
			{
				offset = s.IndexOf("}", formulaPosition);
				if (offset != -1) firstTrendPropWordNum++;
			}
			
			if (firstTrendPropWordNum > 0)
			{
				// The counter is reused in the second pass as the next argument index. That pass
				// visits words in the same order as the first, which keeps the count and the
				// indexes consistent.
				object[] args = (object[])Array.CreateInstance(typeof(object), firstTrendPropWordNum);
				firstTrendPropWordNum = 0;
				foreach(string word in TrendPropertyNames)
				{
					if (s.IndexOf(word) != -1)
					{
						args[firstTrendPropWordNum] = GetTrendLineEquationValue(word);
						s = s.Replace(word, firstTrendPropWordNum.ToString());
						firstTrendPropWordNum++;
					}
				}
				// Coefficient words are checked only for indexes below NumTerms; higher indexes
				// stay as literal text.
				for(int ii=0; ii<_numTerms; ++ii )
				{
					string word = sCoeffWord+ii.ToString();
					if (s.IndexOf(word) != -1) 
					{
						args[firstTrendPropWordNum] = GetTrendLineEquationValue(word);
						s = s.Replace(word, firstTrendPropWordNum.ToString());
						firstTrendPropWordNum++;
					}
				}

				// A "#FORMULA" word takes a format suffix that runs up to the next "}". Example:
				// "{#FORMULA:0.00}" passes ":0.00" to GetFormula, and the word plus its suffix is
				// replaced by the next argument index.
				try
				{
					formulaPosition = s.IndexOf(sEqWord);
					if (formulaPosition != -1)
					{
						offset = s.IndexOf("}", formulaPosition);
						if (offset != -1)
						{
							string s1 = s.Substring(formulaPosition + sEqWord.Length, 
													offset - formulaPosition - sEqWord.Length);
							args[firstTrendPropWordNum] = GetFormula(s1);
							s = s.Replace(sEqWord + s1, firstTrendPropWordNum.ToString());
							firstTrendPropWordNum++;
						}
					}
					// A malformed template throws FormatException. A missing coefficient array
					// causes a NullReferenceException inside GetFormula. In both cases the raw
					// Text is returned.
					s = String.Format(s, args);
				}
                catch (System.FormatException)
				{
					return _text;
				}
                catch (System.NullReferenceException)
				{
					return _text;
				}
			}
			return s;
		}

		/// <summary>
		/// Turns a formatted number into a signed term. Example: "-2.00" becomes " - 2.00" and
		/// "3.00" becomes " + 3.00".
		/// </summary>
		private string sPlusMinus(string s)
		{
			if (!s.StartsWith("-")) 
			{
				s = " + " + s;
			}
			else
			{
				s = " - " + s.Substring(1);
			}
			return s;
		}

		/// <summary>
		/// Builds a readable equation from the coefficients, formatting each with "{0" + pattern +
		/// "}". Example: for a polynomial with coefficients 1, -2, 3 and the pattern ":0.00", the
		/// result is "1.00 - 2.00*x + 3.00*x^2".
		/// </summary>
		private string GetFormula(string pattern)
		{
			double[] aCoeff = GetCoefficients();
			System.Text.StringBuilder sb = new System.Text.StringBuilder();
            string sFmt = "{0" + pattern + "}";
			switch (TrendLineType)
			{
				case TrendLineTypeEnum.Polynom:
					sb.AppendFormat(sFmt, aCoeff[0]);
					sb.Append(sPlusMinus(string.Format(sFmt, aCoeff[1])));
					sb.Append("*x");
					// Coefficient i multiplies x raised to the power i, starting at the square
					// term.
					for (int i=2; i<aCoeff.Length; ++i )
					{
						sb.Append(sPlusMinus(string.Format(sFmt, aCoeff[i])));
						sb.Append("*x^");
						sb.Append(i);
					}
					break;
				case TrendLineTypeEnum.Logarithmic:
					sb.AppendFormat(sFmt, aCoeff[0]);
					sb.Append(" * ln(");
                    sb.AppendFormat(sFmt, aCoeff[1]);
					sb.Append("*x)");
					break;
				case TrendLineTypeEnum.Exponent:
					sb.AppendFormat(sFmt, aCoeff[0]);
					sb.Append(" * exp(");
                    sb.AppendFormat(sFmt, aCoeff[1]);
					sb.Append("*x)");
					break;
				case TrendLineTypeEnum.Power:
					sb.AppendFormat(sFmt, aCoeff[0]);
					sb.Append(" * x^");
                    sb.AppendFormat(sFmt, aCoeff[1]);
					break;
				case TrendLineTypeEnum.Fourier:
					sb.AppendFormat(sFmt, aCoeff[0]);
					sb.Append(sPlusMinus(string.Format(sFmt, aCoeff[1])));
					sb.Append("cos(x)");
					if (aCoeff.Length > 2)
					{
                        sb.Append(sPlusMinus(string.Format(sFmt, aCoeff[2])));
						sb.Append("sin(x)");
					}
					// From index 3 on, odd indexes are cosines and even indexes are sines of the
					// harmonic (i+1)/2. For example, 3 gives cos(2*x), 4 gives sin(2*x) and 5
					// gives cos(3*x).
					for (int i=3; i<aCoeff.Length; ++i )
					{
                        sb.Append(sPlusMinus(string.Format(sFmt, aCoeff[i])));
						int concVal = (i+1)/2;
						if ((i % 2)==1)
						{
							sb.AppendFormat("cos({0}*x)", concVal);
						}
						else
						{
							sb.AppendFormat("sin({0}*x)", concVal);
						}
					}
					break;
				default:
					// Types without a closed form render as the type name.
					return TrendLineType.ToString();
			}
			return sb.ToString();
		}

        /// <summary>
        /// Marks the model unfitted, so the next draw or coefficient query fits it again.
        /// </summary>
        internal void ResetRegression()
        {
            _trendLineCalc.Invalidate();
        }

        /// <summary>
        /// Gets the data series index that is used for trendline plotting.
        /// </summary>
        [DefaultValue(0)]
        [TypeConverter(typeof(SeriesIndexConverter))]
        [RefreshProperties(RefreshProperties.Repaint)]
        [LocalizedDescription("Gets or sets the data series index that is used for trendline plotting.")]
        public int SeriesIndex
		{
			get { return _seriesIndex; }
			set
			{
				// A new source series invalidates the fit as well as the drawing.
				if (_seriesIndex != value)
				{
                    _seriesIndex = value;
                    ResetRegression();
                    NotifyChanges();
				}
			}
		}

        /// <summary>
        /// Found by SeriesIndexConverter through reflection, which looks up the property name plus
        /// "Count". Renaming it would empty the designer's list of index choices.
        /// </summary>
        internal int SeriesCount
        {
            get { return _parent.ChartOwner.SeriesList.Count; }
        }
		
        /// <summary>
		/// Gets the data series label that is used for trendline plotting.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[LocalizedDescription("Gets the data series label that is used for trendline plotting.")]
		public string SeriesLabel
		{
			// "none" is shown when the index does not resolve to a series.
			get 
            {
                if (_TrendLineRef != null)
                    return _TrendLineRef.Label;
				return "none"; 
			}
		}

        /// <summary>
        /// Gets the statistics information about regression.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [LocalizedDescription("Gets the statistics information about regression.")]
		public RegressionStatistics RegressionStatistics
		{
			get 
			{
                // Statistics exist only for regression types; null is returned for the others and
                // when fitting fails.
                if (!_WithRegression())
                    return null;

				if (_regressionStatistics == null 
                    || !_trendLineCalc.IsFitted)
				{
                    // The first request creates the statistics object and forces a full fit to
                    // fill it. Later requests refit only if the model has been invalidated since.
                    bool bStatcalc = false;
                    if (_regressionStatistics == null)
                    {
                        _regressionStatistics = new RegressionStatistics();
                        bStatcalc = CalculateRegression(true);
                    }
                    else
                    {
                        bStatcalc = EnsureRegression();
                    }
                    if (!bStatcalc)
                        return null;
                }
                return _regressionStatistics; 
			}
		}

        /// <summary>
        /// Gets the options for regression calculation.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [LocalizedDescription("Gets the options for regression calculation.")]
        public RegressionOptions RegressionOptions
		{
			get { return _regressionOptions; }
		}

        /// <summary>
        /// Gets or set whether the trend line uses YIntercept property. 
        /// Only for polynomial trend line.
        /// </summary>
        [DefaultValue(false)]
        [LocalizedDescription("Gets or set whether the trend line uses YIntercept property. Only for polynomial trend line.")]
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public bool UseYIntercept 
		{	
            // Stored on the regression model. Notification is raised only for regression types
            // whose model reports it is unfitted after the change.
            get { return _trendLineCalc.ForceIntercept;}
            set 
            {
                _trendLineCalc.ForceIntercept = value;
                if (_WithRegression() && !_trendLineCalc.IsFitted)
                    NotifyChanges();
            }
		}

		/// <summary>
		/// Gets or set the value at which trend line intercepts x=0 line. 
        /// Only for polynomial trend line.
		/// </summary>
        [DefaultValue(0.0)]
        [LocalizedDescription("Gets or set the value at which trend line intercepts x=0 line. Only for polynomial trend line.")]
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public double YIntercept 
		{	
            get { return _trendLineCalc.FixedIntercept;}
            set 
            { 
                _trendLineCalc.FixedIntercept = value;
                if (_WithRegression() && !_trendLineCalc.IsFitted)
                    NotifyChanges();
            }
		}
        #endregion properties

        #region public methods
        /// <summary>
        /// Returns the array of coeffficients of trendline equation.
        /// </summary>
        /// <returns></returns>
        [LocalizedDescription("Gets the array of coeffficients of trendline equation.")]
        [Browsable(false)]
        public double[] GetCoefficients()
		{
            // Fits on demand. This returns null for non-regression and custom types, since
            // _WithRegression is false for both.
            if (_WithRegression())
            {
                if (!_trendLineCalc.IsFitted)
                    EnsureRegression();

                return _trendLineCalc.Coefficients;
            }
            return null;
		}

        /// <summary>
        /// Returns a trendline-based function-calculated Y-value 
        /// based on the specified X-value.
        /// </summary>
        /// <param name="x">The X-value.</param>
        /// <returns>A trendline-based function-calculated Y-value </returns>
        public double GetY(double x)
        {
            // The custom implementation takes priority; then regression prediction; then the
            // constant or moving-average value computed here.
            if (_customTrendLine!=null)
            {
                return _customTrendLine.GetY(x);
            }
            if (_WithRegression())
            {
                if (!_trendLineCalc.IsFitted)
                    EnsureRegression();
                return _trendLineCalc.Predict(x);
            }

            // Types not matched below fall through with 0.
            double dbValue = 0;
            switch(TrendLineType)
            {
                case TrendLineTypeEnum.Maximum:
                    dbValue = _GetMaximum();
                    break;
                case TrendLineTypeEnum.Minimum:
                    dbValue = _GetMinimum();
                    break;
                case TrendLineTypeEnum.Average:
                    dbValue = _GetAverage();
                    break;
                case TrendLineTypeEnum.MovingAverage:
                    dbValue = _GetMovingAverage(x);
                    break;
            }
            return dbValue;
        }

        #endregion public methods

        #region utility functions

        /// <summary>
        /// Clears the scalar cache and both moving-average tables; they are rebuilt on the next
        /// GetY.
        /// </summary>
        private void InvalidateCache()
        {
            if (!double.IsNaN(_cachedValue))
            {
                _cachedValue = double.NaN;
            }
            if (_cachedMATable != null)
            {
                _cachedMATable = null;
            }
            if (_cachedMATableValues != null)
            {
                _cachedMATableValues = null;
            }
        }

        /// <summary>
        /// Same copy and hole removal as the drawing path, for the GetY helpers.
        /// </summary>
        private void _GetXYArrays(out double[] x, out double[] y)
        {
            double[] dbX = _TrendLineRef.X.CopyDataOut(typeof(double)) as double[];
            double[] dbY = _TrendLineDataArray.CopyDataOut(typeof(double)) as double[];

            _RemoveHoles(ref dbX, ref dbY);

            x = dbX;
            y = dbY;
        }

        /// <summary>
        /// For the main Y array this takes the series' cached maximum. For other arrays it scans
        /// the values, and an empty array leaves double.MinValue. The result is stored in the
        /// shared scalar cache.
        /// </summary>
        private double _GetMaximum()
        {
            if (!double.IsNaN(_cachedValue))
                return _cachedValue;

            double max = 0.0;
            // The main-array branch and the scanning branch produce the same kind of value, so the
            // cache entry does not depend on which one ran.
            if (_dataArray == DataArrayEnum.Y)
            {
                max = _TrendLineRef.MaxYCached;
            }
            else
            {
                double[] dbX, dbY;
                _GetXYArrays(out dbX, out dbY);
                max = double.MinValue;
                foreach (double val in dbY)
                {
                    max = Math.Max(max, val);
                }
            }
            _cachedValue = max;
            return max;
        }

        private double _GetMinimum()
        {
            if (!double.IsNaN(_cachedValue))
                return _cachedValue;

            double min = 0.0;
            if (_dataArray == DataArrayEnum.Y)
            {
                min = _TrendLineRef.MinYCached;
            }
            else
            {
                double[] dbX, dbY;
                _GetXYArrays(out dbX, out dbY);
                min = double.MaxValue;
                foreach (double val in dbY)
                {
                    min = Math.Min(min, val);
                }
            }
            _cachedValue = min;
            return min;
        }

        //Average sliding window of period values.
        private double _GetMovingAverage(double x)
        {
            // Uses the tables in _cachedMATable and _cachedMATableValues when both are set,
            // otherwise builds local tables with the same windowing as _TL_MovingAverage. Unlike
            // the drawing path, exactly _period points are enough here.
            double res = 0.0;
            double[] arrX = _cachedMATable;
            double[] arrY = _cachedMATableValues;
            if (arrX == null || arrY == null)
            {
                double[] dbX, dbY;
                _GetXYArrays(out dbX, out dbY);

                // Is there enought data to calculate average
                if (dbX.Length >= _period)
                {
                    Array.Sort(dbX, dbY);
                    int nNewLen = dbX.Length - _period + 1;
                    arrX = new double[nNewLen];
                    arrY = new double[nNewLen];
                    for (int ii = 0; ii < nNewLen; ++ii)
                    {
                        double valX = dbX[ii + _period - 1];
                        double valY = dbY[ii + _period - 1];
                        for (int jj = 1; jj < _period; ++jj)
                        {
                            valY += dbY[ii + _period - jj - 1];
                        }
                        valY = valY / _period;
                        arrX[ii] = valX;
                        arrY[ii] = valY;
                    }
                }
            }

            // Returns 0 for x before the first window's end and when there are too few points. x
            // past the last table entry also stays 0, because no interval in the loop matches.
            if (arrX == null || x < arrX[0])
                return res;

            for (int ii = 1; ii < arrX.Length; ++ii)
            {
                if (x >= arrX[ii - 1] && x <= arrX[ii])
                {
                    if (arrX[ii - 1] == arrX[ii])
                    {
                        res = arrY[ii];
                        break;
                    }
                    else
                    {
                        // Linear interpolation between neighboring table entries. Example: entries
                        // (3, 4) and (4, 6) with x = 3.5 give 4 + 0.5 * 2 = 5.
                        res = arrY[ii - 1] + (x - arrX[ii - 1]) * (arrY[ii] - arrY[ii - 1])/(arrX[ii] - arrX[ii - 1]);
                        break;
                    }
                }
            }
            return res;
        }

        /// <summary>
        /// Returns the mean of all non-hole values of the chosen array and caches it in the shared
        /// scalar.
        /// </summary>
        private double _GetAverage()
        {
            if (!double.IsNaN(_cachedValue))
                return _cachedValue;
            double[] dbX, dbY;
            _GetXYArrays(out dbX, out dbY);
            
            double avg = 0;
            foreach (double val in dbY)
            {
                avg += val;
            }
            // With no values this is 0/0, which is NaN. The cache then still reads as empty, so
            // the next call recomputes.
            avg /= dbY.Length;
            _cachedValue = avg;
            return avg;
        }

        #endregion utility funcitons

        #region Object overrides
        
        /// <summary>
        /// Overrided <see cref="System.Object.ToString()"/> method.
        /// </summary>
        /// <returns>Text visible on Legend.</returns>
		public override String ToString()
		{
            // Uses the expanded legend text when Text is set, and the base object text otherwise.
            if (_text != null && _text.Length > 0)
                return FormatLabel();
            return base.ToString();
		}
        #endregion Object overrides

        /// <summary>
        /// Fits only if the model is unfitted, without forcing a refit for statistics.
        /// </summary>
        internal bool EnsureRegression()
        {
            return CalculateRegression(false);
        }

        /// <summary>
        /// Copies the current data, removes holes and configures the model. It fits when the model
        /// is unfitted or when fillStatistics forces a refit that fills _regressionStatistics. The
        /// return value is whether the model ends up fitted.
        /// </summary>
        internal bool CalculateRegression(bool fillStatistics)
        {
            double[] dbValueX = _TrendLineRef.X.
                                    CopyDataOut(typeof(double)) as double[];
            double[] dbValueY = _TrendLineDataArray.
                                        CopyDataOut(typeof(double)) as double[];
            if( dbValueX == null || dbValueY == null
                || dbValueX.Length == 0 || dbValueY.Length == 0)
                return false;

            _RemoveHoles(ref dbValueX, ref dbValueY);
            _trendLineCalc.RegressionType = (RegressionModel.RegressionKind)_trendLineType;
            _trendLineCalc.TermCount = _numTerms;
            if (!_trendLineCalc.IsFitted || fillStatistics)
                _trendLineCalc.Fit(dbValueX, dbValueY, _regressionStatistics);
            return _trendLineCalc.IsFitted;
        }
	}
}
