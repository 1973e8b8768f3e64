/*
 * Holds one chart series: its point, X, Y, Y1, Y2 and Y3 data arrays, its line, symbol and fill
 * styles, its data label, and its histogram settings. It also turns that data into pixel polylines
 * or filtered data points for drawing. Every setter that affects output calls NotifyChanges. That
 * invalidates the cached ranges, the cached draw output, the array statistics and the histogram
 * intervals, raises DataSeriesChanged, and then forwards the change to the parent ChartData.
 * RenderSeries is the drawing entry point: it analyzes the arrays and then either draws a
 * decimated line straight away or returns decimated points. Its results stay cached in linePoints
 * or dataPoints until ClearDrawCache runs. The four render helpers share one scratch list,
 * pointBuffer.
 */
using System;
using System.Drawing;
using System.Drawing.Design;
using System.ComponentModel;
using System.Xml;

using C1.Win.C1Chart.DataEditor;
using C1.Win.C1ChartBase;

namespace C1.Win.C1Chart
{
	#region - ChartDataSeries -

	/// <summary>
	/// Represents a data series of a chart group.
	/// </summary>
	[TypeConverter(typeof(HiddenPropsTypeConverter))]
	public class ChartDataSeries: iNotifyChanges, System.ICloneable, ChartElement2
	{
		#region Member variables

		// Regular fields
		internal ChartData DataSource;
		/// <summary>
		/// Style objects are created with this series as their owner, so their own changes can
		/// report back through NotifyChanges.
		/// </summary>
		internal ChartLineStyle LineStyleStore;
		internal ChartSymbolStyle SymbolStyleStore;
		/// <summary>
		/// SeriesData container that holds the raw values behind every ChartDataArray and answers
		/// the min/max, sorting and analysis queries.
		/// </summary>
		internal SeriesData DataArrays;
		internal ChartDataArray PointDataArray;
		internal ChartDataArray XArray;
		internal ChartDataArray YArray;
		internal ChartDataArray Y1Array;
		internal ChartDataArray Y2Array;
		internal ChartDataArray Y3Array;
		internal FitTypeEnum FitTypeSetting;
		internal SeriesDisplayEnum DisplaySetting;
		internal int OffsetValue;
		internal string LabelText = "";
		internal object TagValue = null;
		internal bool AutoEnumerateValue = false;
		internal FillStyle FillStyleStore = null;
		internal bool LegendEntryValue = true;
		/// <summary>
		/// Pixel distance that a new point must move from the last kept point before it is drawn;
		/// the PlotFilter setter keeps it between 1 and 10.
		/// </summary>
		internal int PlotFilterValue = 1;
		internal PlotFilterMethodEnum PlotFilterMethodValue = PlotFilterMethodEnum.None;
		/// <summary>
		/// Single label object shared by all points; DrawDataLabels rewrites its text and point
		/// index for each labelled point.
		/// </summary>
		internal DataLabel DataLabelStore = new DataLabel();
		/// <summary>
		/// Created on first use and then reused for every DrawDataLabels call, with Clear()
		/// emptying it at the start of each call.
		/// </summary>
		private NamedFormatter labelFormatter = null;

		// Histogram fields
		internal ChartHistogram HistogramStore = null;
		/// <summary>
		/// False means the four cached min/max values below are stale; the cached getters recompute
		/// all four together on the next read.
		/// </summary>
		internal bool RangeCacheValid = false;
		internal double MaxXCache;
		internal double MinXCache;
		internal double MaxYCache;
		internal double MinYCache;
		/// <summary>
		/// Histogram bins built lazily by UsesIntervals and set back to null on each series change
		/// so the next query rebuilds them.
		/// </summary>
		internal Histogram2 IntervalCache = null;

		// backing field
		internal Rectangle ViewBounds = Rectangle.Empty;

		// Hittest info fields
		internal string TooltipTextStore = string.Empty;
		internal string TooltipTextLegendStore = string.Empty;
		/// <summary>
		/// Scratch list shared by DrawFilteredLine, GetFilteredPoints, DrawAlternativeLine and
		/// GetAlternativePoints; each one clears it before use, so its contents only mean something
		/// inside a single call.
		/// </summary>
		private System.Collections.ArrayList pointBuffer = null;
		/// <summary>
		/// Cached pixel polyline from the line-drawing paths; it is only set when at least two
		/// points survive filtering.
		/// </summary>
		private Point[] linePoints;
		/// <summary>
		/// Cached filtered data points from the point-returning paths; ClearDrawCache resets it
		/// together with linePoints.
		/// </summary>
		private DataPoint[] dataPoints;
		#endregion

		#region - ChartDataSeriesEventHandler
		/// <summary>Occurs when the series value changes</summary>
		public event ChartDataSeriesEventHandler DataSeriesChanged;
		#endregion

		#region - Initialize -
		/// <summary>
		/// Shared by both constructors. It builds every owned component with this series as its
		/// owner. Each ChartDataArray is also given the index of the SeriesData array it reads and
		/// writes.
		/// </summary>
		private void Initialize(ChartData a)
		{
			DataSource = a;
			DataArrays = new SeriesData(this);
			LineStyleStore = new ChartLineStyle(this);
			SymbolStyleStore = new ChartSymbolStyle(this);
			PointDataArray = new ChartDataArray(this, global::SeriesData._arrayIndexEnum.PointData);
			XArray = new ChartDataArray(this, global::SeriesData._arrayIndexEnum.X);
			YArray = new ChartDataArray(this, global::SeriesData._arrayIndexEnum.Y);
			Y1Array = new ChartDataArray(this, global::SeriesData._arrayIndexEnum.Y1);
			Y2Array = new ChartDataArray(this, global::SeriesData._arrayIndexEnum.Y2);
			Y3Array = new ChartDataArray(this, global::SeriesData._arrayIndexEnum.Y3);
			FillStyleStore = new FillStyle(this);
			HistogramStore = new ChartHistogram(this);
		}

		/// <summary>
		/// Creates a new instance of ChartDataSeries with no parent
		/// </summary>
		public ChartDataSeries()
		{
			// With no parent, NotifyChanges only does work once a DataSeriesChanged handler is
			// attached.
			Initialize(null);
		}

		/// <summary>
		/// Creates a new instance of ChartDataSeries with supplied parent
		/// </summary>
		/// <param name="parent">The parent C1.Win.C1Chart.ChartData object</param>
		public ChartDataSeries(ChartData parent)
		{
			Initialize(parent);
		}


		/// <summary>
		/// Called when a series change occurs
		/// </summary>
		/// <param name="e">Event args</param>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public virtual void OnDataSeriesChanged(ChartDataSeriesEventArgs e)
		{
			// Caches are invalidated before any handler runs, so a handler that reads MaxX or MinY
			// sees values recomputed from the new data rather than stale ones.
			ResetRangeCache();
			ClearDrawCache();
			ResetArrayStatistics();
			// Dropping the bins makes the next UsesIntervals call rebuild them from the current Y
			// values and histogram settings.
			if (IntervalCache != null)
				IntervalCache = null;
			if (DataSeriesChanged != null)
				DataSeriesChanged(this, e);
			// The parent is told last, after this series' own caches and listeners are already up
			// to date.
			if (DataSource != null)
				DataSource.NotifyChanges();
		}
		
		/// <summary>
		/// Besides marking the range cache stale, this clears the analyzed flag on the data
		/// container so its analysis is redone against the changed values.
		/// </summary>
		internal void ResetRangeCache() 
		{
			RangeCacheValid = false;
			if (DataArrays != null)
				DataArrays.IsAnalyzed = false;
		}

		///<summary>Notifies the parent object that this object has changed</summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public virtual void NotifyChanges()
		{
			// When nothing listens and there is no parent, the call returns without invalidating
			// any cache, so the cached ranges and draw output stay as they were.
			if (DataSeriesChanged != null || DataSource != null)
			{
				ChartDataSeriesEventArgs e = new ChartDataSeriesEventArgs();
				OnDataSeriesChanged(e);
			}
		}
        /// <summary>
        /// Each owned array keeps its own statistics; all six are reset together so none of them
        /// reports values from the old data.
        /// </summary>
        private void ResetArrayStatistics()
		{
			XArray.ResetStatistics();
			YArray.ResetStatistics();
			Y1Array.ResetStatistics();
			Y2Array.ResetStatistics();
			Y3Array.ResetStatistics();
			PointDataArray.ResetStatistics();
		}

		#endregion
		#region - BackReference -

		/// <summary>
		/// Setting this only swaps the back reference; it does not raise a change notification.
		/// </summary>
		internal ChartData ParentData
		{
			get{return DataSource;}
			set{DataSource = value;}
		}

		/// <summary>
		/// Null whenever the series has no parent, so members that dereference OwnerGroup need a
		/// parented series.
		/// </summary>
		internal ChartGroup OwnerGroup
		{
			get{ return (DataSource == null) ? null : DataSource.Group;}
		}

		#endregion
		#region - Parent Chart's draw events -

		#region - Draw Event -
		/// <summary>
		/// Occurs when the series is drawing.
		/// <para>To suppress default drawing, set <see cref="DrawSeriesEventArgs.Cancel"/> to true.</para>
		/// </summary>
		[LocalizedDescription("Occurs when the series is drawing.")]
		public event DrawSeriesEventHandler Draw;
		#endregion

		#region - PostDraw Event -
		/// <summary>
		/// Occurs after the series was drawn.
		/// </summary>
		[LocalizedDescription("Occurs after the series was drawn.")]
		public event PostDrawSeriesEventHandler PostDraw;
        #endregion

		#region - Internal Methods -
		internal bool HasDrawHandlers
		{
			get{return Draw != null;}
		}

		internal bool HasPostDrawHandlers
		{
			get{return PostDraw != null;}
		}

		/// <summary>
		/// Draw is invoked without a null check, so callers must first see HasDrawHandlers as true;
		/// OwnerGroup and its chart must also exist. The chart's update depth is raised for the
		/// duration of the handler and lowered afterwards. The returned Cancel flag tells the
		/// caller whether to skip default drawing.
		/// </summary>
		internal bool RaiseDraw(DrawSeriesEventArgs a)
		{
			C1Chart chartObj = OwnerGroup.Chart;
			((baseChart)chartObj).IncrementUpdateDepth();
			Draw(this, a);
			chartObj.UpdateDepth -= 1;
			return a.Cancel;
		}

		/// <summary>
		/// Same depth bracketing as RaiseDraw. PostDraw is invoked unguarded, so
		/// HasPostDrawHandlers must be true first.
		/// </summary>
		internal void RaisePostDraw(PostDrawSeriesEventArgs a)
		{
			C1Chart chartObj = OwnerGroup.Chart;
			((baseChart)chartObj).IncrementUpdateDepth();
			PostDraw(this, a);
			chartObj.UpdateDepth -= 1;
		}
		#endregion

        #endregion
		#region - Parent chart group -
		/// <summary>
		/// Gets the chart group.
		/// </summary>
		[Browsable(false), LocalizedDescription("Gets the chart group.")]
		public ChartGroup Group
		{
			get{ return this.OwnerGroup; } 
		}
		#endregion
		#region - DataSeries Label -
		/// <summary>
		/// Gets or sets the series label.
		/// </summary>
		[RefreshProperties(RefreshProperties.Repaint), 
		LocalizedDescription("Gets or sets the series label.")]
		public string Label
		{
			get{return LabelText;}
			set
			{
				// Assigning an unchanged label does nothing; a real change notifies the parent's
				// series list first and then this series.
				if(LabelText!=value)
				{
					LabelText = value;
					if(DataSource!=null) DataSource.SeriesList.NotifyChanges();
					NotifyChanges();
				}
			}
		}
		#endregion
		#region - Data labels -
		/// <summary>
		/// Binds the shared label to the owning chart and resolves its style. A named style becomes
		/// a child of the chart's label style and returns early, leaving ResolvedText untouched.
		/// Otherwise a default child style is created and its name is stored as ResolvedText.
		/// Nothing happens for a parentless series.
		/// </summary>
		internal void UpdateDataLabel()
		{
			if (DataSource != null)
			{
				C1Chart chart = this.OwnerGroup.Chart;
				DataLabelStore.State.Owner = chart;
				DataLabelStore.State.Attachment.SetOwner(null);
				if (DataLabelStore.StyleName.Length > 0)
				{
					baseChartStyle namedStyle = chart.ChartLabels.StyleInternal.CreateChildStyle(DataLabelStore.StyleName);
					DataLabelStore.State.SetChartStyle(namedStyle);
					return;
				}
				baseChartStyle defaultStyle = chart.ChartLabels.StyleInternal.CreateChildStyle(null, true);
				DataLabelStore.State.ResolvedText = defaultStyle.GetStyleName();
				DataLabelStore.State.SetChartStyle(defaultStyle);
			}
		}

		/// <summary>
		/// Nothing is drawn when the label text is empty or the label is hidden. The single shared
		/// label is re-pointed at each selected point, and its template is filled from the
		/// formatter. Labels with automatic compass placement are collected into candidates for
		/// later placement. All other labels are drawn at once, and their bounds are added to
		/// occupied so later placement can avoid them.
		/// </summary>
		internal void DrawDataLabels(Graphics gr, Rectangle bounds, int groupIndex, int seriesIndex,
			System.Collections.ArrayList candidates, System.Collections.ArrayList occupied)
		{
			if (DataLabelStore.Text.Length > 0 && DataLabelStore.Visible)
			{
				ChartLabel2 label = DataLabelStore.State;
				label.attachMethod = AttachMethodEnum.DataIndex;
				label.Attachment.GroupIndex = groupIndex;
				label.Attachment.SeriesIndex = seriesIndex;
				// The formatter is reused across calls. Clearing it at the start of each call
				// stops values left over from the previous call from reaching this series' labels.
				if (labelFormatter == null)
					labelFormatter = new NamedFormatter();
				else
					labelFormatter.Clear();
				labelFormatter["#TEXT"] = this.Label;
				labelFormatter["#ISERIES"] = seriesIndex;
				// The loop runs over the PointData length, so each of X, Y, Y1, Y2 and Y3
				// contributes its value only where it has an element at that index.
				for (int i = 0; i < PointData.Length; i++)
				{
					// Only every Filter-th point gets a label. For example, Filter 3 labels the
					// points at indices 0, 3, 6 and so on.
					if (i % DataLabelStore.Filter == 0)
					{
						labelFormatter["#IPOINT"] = i;
						if (i < X.Length)
							labelFormatter["#XVAL"] = X[i];
						if (i < Y.Length)
						{
							labelFormatter["#YVAL"] = Y[i];
							double total = 0d;
							Chart2DTypeEnum chartType = this.OwnerGroup.ChartType;
							// Percentages apply only to pie and bar charts, and only when the
							// group renderer has accumulated totals.
							if (chartType == Chart2DTypeEnum.Pie || chartType == Chart2DTypeEnum.Bar)
							{
								ChartSeriesRenderer renderer = this.OwnerGroup.plotEngine as ChartSeriesRenderer;
								if (renderer != null && renderer.AccumulatedValues != null)
								{
									// A pie keys its total by point index, while a bar keys it by
									// the point's X value. A NaN X therefore yields no total.
									double key = chartType == Chart2DTypeEnum.Pie ? i : X.ValueAt(i);
									if (!double.IsNaN(key))
										total = renderer.GetAccumulatedValue(key);
								}
							}
							// A total of zero leaves %YVAL unset for this point. For example, Y =
							// 25 with a total of 100 gives 0.25.
							if (total != 0d)
								labelFormatter["%YVAL"] = Y.ValueAt(i) / total;
						}
						if (i < Y1.Length)
							labelFormatter["#Y1VAL"] = Y1[i];
						if (i < Y2.Length)
							labelFormatter["#Y2VAL"] = Y2[i];
						if (i < Y3.Length)
							labelFormatter["#Y3VAL"] = Y3[i];
						// The template is expanded into the label's text field directly, and the
						// point index is updated before positioning so AutoPosition measures
						// against the right point.
						label.m_text = labelFormatter.FormatTemplate(DataLabelStore.Text);
						label.Attachment.PointIndex = i;
						label.AutoPosition(gr, bounds);
						// Labels that AutoPosition reports as not placeable are neither queued nor
						// drawn.
						if (label.isPlaceable)
						{
							if (label.Compass2 == LabelCompassEnum.Auto)
							{
								LabelCandidate candidate = new LabelCandidate(label.anchorPoints[1], label.Size, label.m_text);
								candidate.Tag = label;
								candidates.Add(candidate);
							}
							else
							{
								occupied.Add(((baseChartRect)label).Bounds);
								label.Draw(gr, bounds);
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Gets the data label of the series.
		/// </summary>
		public DataLabel DataLabel
		{
			get{return DataLabelStore;}
		}
		#endregion
		#region - Plot filter -
		/// <summary>
		/// Gets or sets the plot filter value.
		/// </summary>
		[LocalizedDescription("Gets or sets the plot filter value."), 
		DefaultValue(1)]
		public int PlotFilter
		{
			// Values outside 1 to 10 are ignored without an error; for example, setting 0 or 11
			// leaves the current filter in place.
			get{return PlotFilterValue;}
			set
			{
				if (value < 1 || value > 10)
					return;
				if (PlotFilterValue != value)
				{
					PlotFilterValue = value;
					NotifyChanges();
				}
			}
		}

		/// <summary>
		/// Gets or sets the plot filter method.
		/// </summary>
		[LocalizedDescription("Gets or sets the plot filter method."), 
		DefaultValue(PlotFilterMethodEnum.None)]
		public PlotFilterMethodEnum PlotFilterMethod
		{
			get{return PlotFilterMethodValue;}
			set
			{
				// Only a real change notifies, so reassigning the same method does not invalidate
				// the draw caches.
				if (PlotFilterMethodValue != value)
				{
					PlotFilterMethodValue = value;
					NotifyChanges();
				}
			}
		}
		#endregion
		#region - Cached ranges -
		/// <summary>
		/// The four cached getters share one validity flag, and a miss on any of them refreshes all
		/// four at once.
		/// </summary>
		internal double MaxXCached
		{
			get
			{
				if (!RangeCacheValid)
					UpdateRangeCache();
				return MaxXCache;
			}
		}

		internal double MinXCached
		{
			get
			{
				if (!RangeCacheValid)
					UpdateRangeCache();
				return MinXCache;
			}
		}

		internal double MaxYCached
		{
			get
			{
				if (!RangeCacheValid)
					UpdateRangeCache();
				return MaxYCache;
			}
		}

		internal double MinYCached
		{
			get
			{
				if (!RangeCacheValid)
					UpdateRangeCache();
				return MinYCache;
			}
		}

		/// <summary>
		/// Reads the public MaxX, MinX, MaxY and MinY properties. For histogram series this can
		/// build IntervalCache as a side effect through UsesIntervals.
		/// </summary>
		internal void UpdateRangeCache()
		{
			MaxXCache = MaxX;
			MinXCache = MinX;
			MaxYCache = MaxY;
			MinYCache = MinY;
			RangeCacheValid = true;
		}
		#endregion
		#region - Fill style -
		/// <summary>
		/// Gets or sets the fill style.
		/// </summary>
		[LocalizedDescription("Gets or sets the fill style."), 
		RefreshProperties(RefreshProperties.Repaint)]
		public FillStyle FillStyle
		{
			get{return FillStyleStore;}
			set
			{
				// The previous fill style is detached from this series before the new one, which
				// may be null, is attached; this keeps each fill style owned by at most one
				// series.
				if (FillStyleStore != value)
				{
					if (FillStyleStore != null)
						FillStyleStore.owner = null;
					FillStyleStore = value;
					if (FillStyleStore != null)
						FillStyleStore.owner = this;
					NotifyChanges();
				}
			}
		}
		#endregion
		#region - Tooltips -
		/// <summary>
		/// Gets or sets the tooltip text.
		/// </summary>
		[LocalizedDescription("Gets or sets the tooltip text.")]
		public string TooltipText
		{
			get{return TooltipTextStore;}
			set
			{
				// No change notification is raised, so a new tooltip text does not invalidate
				// drawing. A null value is stored as an empty string.
				if (TooltipTextStore != value)
				{
					if (value == null)
					{
						TooltipTextStore = string.Empty;
						return;
					}
					TooltipTextStore = value;
				}
			}
		}

		/// <summary>
		/// Gets or sets the legend tooltip text.
		/// </summary>
		[LocalizedDescription("Gets or sets the legend tooltip text.")]
		public string TooltipTextLegend
		{
			get{return TooltipTextLegendStore;}
			set
			{
				// Same rules as TooltipText: null becomes empty, and no notification is raised.
				if (TooltipTextLegendStore != value)
				{
					if (value == null)
					{
						TooltipTextLegendStore = string.Empty;
						return;
					}
					TooltipTextLegendStore = value;
				}
			}
		}
		#endregion
		#region - Histogram -
		/// <summary>
		/// NaN stands for "no hole value" when the series has no parent.
		/// </summary>
		internal double HoleValue
		{
			get
			{
				if (DataSource == null)
					return double.NaN;
				return DataSource.Hole;
			}
		}

		/// <summary>
		/// This getter has a side effect. For a histogram group it builds IntervalCache the first
		/// time it is read after an invalidation, and later reads reuse that cache. It returns
		/// false without a group, for non-histogram groups, and for an unrecognized interval
		/// method; in that last case the cache stays null and is retried on the next read.
		/// </summary>
		internal bool UsesIntervals
		{
			get
			{
				if (this.OwnerGroup == null)
					return false;
				bool isHistogram = this.OwnerGroup.IsHistogram;
				if (isHistogram && this.IntervalCache == null)
				{
					// Normalization comes from the group's histogram settings, with -1 meaning
					// none. The bin layout comes from this series' own Histogram settings.
					double normalization = this.OwnerGroup.Histogram.Normalized ? this.OwnerGroup.Histogram.NormalizationInterval : -1d;
					ChartHistogram histogram = this.Histogram;
					switch (histogram.IntervalCreationMethod)
					{
						// Automatic mode computes the start and width itself, SemiAutomatic takes
						// them from the settings, and both use IntervalNumber bins over the Y
						// values.
						case IntervalMethodEnum.Automatic:
							double start, width;
							histogram.ComputeIntervals(out start, out width);
							this.IntervalCache = new Histogram2(DataArrays.YValues, start, width, histogram.IntervalNumber, normalization);
							break;
						case IntervalMethodEnum.SemiAutomatic:
							this.IntervalCache = new Histogram2(DataArrays.YValues, histogram.IntervalStart, histogram.IntervalWidth, histogram.IntervalNumber, normalization);
							break;
						// The X values act as bin boundaries here, with the Y values as the data
						// being counted.
						case IntervalMethodEnum.XDataBoundaries:
							this.IntervalCache = new Histogram2(DataArrays.YValues, DataArrays.XValues, normalization);
							break;
						default:
							isHistogram = false;
							break;
					}
				}
				return isHistogram;
			}
		}

		/// <summary>
		/// Gets or sets the histogram settings of the series.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public ChartHistogram Histogram
		{
			get{return this.HistogramStore;}
			set
			{
				// No null check is made, so assigning null fails on the back-reference line. Each
				// assignment also notifies, even if the same object is assigned again.
				this.HistogramStore = value;
				this.HistogramStore.Series = this;
				NotifyChanges();
			}
		}
		#endregion
		#region - DataSeries Offset (for various charts) -
		/// <summary>
		/// Gets or sets the series offset for appropriate charts
		/// </summary>
		[RefreshProperties(RefreshProperties.Repaint), 
		LocalizedDescription("Gets or sets the series offset for appropriate charts")]
		public int Offset
		{
			get{return OffsetValue;}
			set
			{
				// Values are clamped rather than rejected; for example, -5 becomes 0 and 200
				// becomes 120, and only a resulting change notifies.
				if (value < 0)
					value = 0;
				else if (value > 120)
					value = 120;
				if (value != OffsetValue)
				{
					OffsetValue = value;
					NotifyChanges();
				}
			}
		}

		#endregion

        #region - Internal methods for accessing and changing data -

		/// <summary>
		/// Delegates to the data container, which returns the points in its own sorted order.
		/// </summary>
		internal DataPoint[] GetPoints()
		{
			return DataArrays.GetSortedPoints();
		}

		internal double[,] GetPointMatrix()
		{
			return DataArrays.GetMatrix();
		}

		/// <summary>
		/// Converts the raw array at index a into doubles through the chart data converter,
		/// whatever element type the array holds.
		/// </summary>
		internal double[] GetValueArray(int a)
		{
			C1ChartDataConverter dc = new C1ChartDataConverter(DataArrays[a]);
			return dc.DoubleValArray;
		}


        #endregion

        #region - Length of series -
		/// <summary>
		/// Gets the number of points in the series
		/// </summary>
		[RefreshProperties(RefreshProperties.Repaint), 
		LocalizedCategory("Data"), 
		LocalizedDescription("Gets the number of points in the series")]
		public int Length
		{
			// Counts points in the data container, not in any single ChartDataArray.
			get{return DataArrays.Count;}
		}
		#endregion
		#region - Series as a property -
		/// <summary>
		/// Gets the current series
		/// </summary>
		[Browsable(true), 
		EditorBrowsable(EditorBrowsableState.Never), 
		TypeConverter(typeof(System.ComponentModel.TypeConverter)), 
		Editor(typeof(Chart2dDataTypeEditor), typeof(UITypeEditor)), 
		LocalizedCategory("Data"), 
		LocalizedDescription("Gets the current series")]
		public ChartDataSeries SeriesData
		{
			// Returns the series itself so the designer can attach the data editor to a property
			// that stands for the whole series.
			get{return this;}
		}
		#endregion
		#region - Point data -
		/// <summary>
		/// Gets the ChartDataArray object for the PointF data
		/// </summary>
		[RefreshProperties(RefreshProperties.All), 
		LocalizedCategory("Data"), 
		LocalizedDescription("Gets the ChartDataArray object for the PointF data")]
		public ChartDataArray PointData
		{
			get{return PointDataArray;}
		}
		#endregion
		#region - X data -
		/// <summary>
		/// Gets the ChartDataArray object for the X data
		/// </summary>
		[RefreshProperties(RefreshProperties.All), 
		LocalizedCategory("Data"), 
		LocalizedDescription("Gets the ChartDataArray object for the X data")]
		public ChartDataArray X
		{
			get{return XArray;}
		}
		#endregion
		#region - Y data -
		/// <summary>
		/// Gets the ChartDataArray object for the Y data
		/// </summary>
		[RefreshProperties(RefreshProperties.All), 
		LocalizedCategory("Data"), 
		LocalizedDescription("Gets the ChartDataArray object for the Y data")]
		public ChartDataArray Y
		{
			get{return YArray;}
		}
		#endregion
		#region - Y1 data -
		/// <summary>
		/// Gets the ChartDataArray object for the Y1 data
		/// </summary>
		[RefreshProperties(RefreshProperties.All), 
		LocalizedCategory("Data"), 
		LocalizedDescription("Gets the ChartDataArray object for the Y1 data")]
		public ChartDataArray Y1
		{
			get{return Y1Array;}
		}
		#endregion
		#region - Y2 data -
		/// <summary>
		/// Gets the ChartDataArray object for the Y2 data
		/// </summary>
		[RefreshProperties(RefreshProperties.All), 
		LocalizedCategory("Data"), 
		LocalizedDescription("Gets the ChartDataArray object for the Y2 data")]
		public ChartDataArray Y2
		{
			get{return Y2Array;}
		}
		#endregion
		#region - Y3 data -
		/// <summary>
		/// Gets the ChartDataArray object for the Y3 data
		/// </summary>
		[RefreshProperties(RefreshProperties.All), 
		LocalizedCategory("Data"), 
		LocalizedDescription("Gets the ChartDataArray object for the Y3 data")]
		public ChartDataArray Y3
		{
			get{return Y3Array;}
		}
		#endregion

        #region - IsHole(x) -
		/// <summary>
		/// Returns <see langword="true"/> for NaN, <see langword="Infinity"/> and chart hole values. 
		/// </summary>
		/// <param name="x">The x value.</param>
		/// <returns></returns>
		public bool IsHole(double x)
		{
			// This needs a parent, because the parent's Hole value is read without a null check.
			// For example, with Hole = -1, IsHole(-1) is true, as are NaN and both infinities.
			return (double.IsNaN(x) || double.IsInfinity(x) || x == DataSource.Hole);
		}
        #endregion


        #region - Internal Data query properties -

        /// <summary>
        /// A null data container yields NaN. Otherwise the container computes the extreme of array
        /// a, treating b as that array's hole value.
        /// </summary>
        internal double MaxValueOf(double[] a, object b)
		{
			if (DataArrays == null) return double.NaN;
			return DataArrays.GetMaximum(a, b);
		}

		internal double MinValueOf(double[] a, object b)
		{
			if (DataArrays == null) return double.NaN;
			return DataArrays.GetMinimum(a, b);
		}
		#endregion
		#region - Max X, Min X, Max y, Min Y properties -

		#region - MaxX property -
		/// <summary>
		/// Returns the maximum X value of the series point data array
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), 
		LocalizedCategory("Data"), 
		LocalizedDescription("Returns the maximum X value of the series point data array")]
		public double MaxX
		{
			get 
			{ 
				// Histogram series report their bin extent on X, so MaxX is the last bin edge
				// rather than the largest raw X.
				if (UsesIntervals)
					return IntervalCache.GetLastEdge();
				return MaxValueOf(DataArrays.XData, XArray.Hole);
			}
		}
		#endregion
		#region - MinX property -
		/// <summary>
		/// Returns the minimum X value of the series point data array
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), 
		LocalizedCategory("Data"), 
		LocalizedDescription("Returns the minimum X value of the series point data array")]
		public double MinX
		{
			get 
			{ 
				// For histogram series, the first bin edge serves as the minimum X.
				if (UsesIntervals)
					return IntervalCache.GetFirstEdge();
				return MinValueOf(DataArrays.XData, XArray.Hole);
			}
		}
		#endregion
		#region - MaxY property -
		/// <summary>
		/// Returns the maximum Y value of the series point data array
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), 
		LocalizedCategory("Data"), 
		LocalizedDescription("Returns the maximum Y value of the series point data array")]
		public double MaxY
		{
			get 
			{ 
				// For histograms the Y range is the largest bin count rather than a data value.
				if (UsesIntervals)
					return IntervalCache.GetMaxCount();
				double ret = MaxValueOf(DataArrays.YData, YArray.Hole);
				if (DataSource != null)
				{
					// DisplayValueCount decides how many of the Y arrays take part. For example, a
					// count of 3 compares Y, Y1 and Y2, while a count of 1 uses Y alone. A
					// parentless series always uses Y alone.
					int iLength = DataArrays.DisplayValueCount;
					if (iLength > 1)
					{
						double maxi = MaxValueOf(DataArrays.Y1Data, Y1Array.Hole);
						if (maxi > ret)
							ret = maxi;
						if (iLength > 2)
						{
							maxi = MaxValueOf(DataArrays.Y2Data, Y2Array.Hole);
							if (maxi > ret)
								ret = maxi;
							if (iLength > 3)
							{
								maxi = MaxValueOf(DataArrays.Y3Data, Y3Array.Hole);
								if (maxi > ret)
									ret = maxi;
							}
						}
					}
				}
				return ret;
			}
		}
		#endregion
		#region - MinY propery -
		/// <summary>
		/// Returns the minimum Y value of the series point data array
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), 
		LocalizedCategory("Data"), 
		LocalizedDescription("Returns the minimum Y value of the series point data array")]
		public double MinY
		{
			get 
			{ 
				// Mirrors MaxY: it returns the smallest bin count for histograms and otherwise
				// takes the minimum across the Y arrays selected by DisplayValueCount.
				if (UsesIntervals)
					return IntervalCache.GetMinCount();
				double ret = MinValueOf(DataArrays.YData, YArray.Hole);
				if (DataSource != null)
				{
					int iLength = DataArrays.DisplayValueCount;
					if (iLength > 1)
					{
						double maxi = MinValueOf(DataArrays.Y1Data, Y1Array.Hole);
						if (maxi < ret)
							ret = maxi;
						if (iLength > 2)
						{
							maxi = MinValueOf(DataArrays.Y2Data, Y2Array.Hole);
							if (maxi < ret)
								ret = maxi;
							if (iLength > 3)
							{
								maxi = MinValueOf(DataArrays.Y3Data, Y3Array.Hole);
								if (maxi < ret)
									ret = maxi;
							}
						}
					}
				}
				return ret;
			}
		}
		#endregion

		#endregion
		#region - CS line style -
		/// <summary>
		/// Gets or sets the line style
		/// </summary>
		[RefreshProperties(RefreshProperties.Repaint), 
		LocalizedDescription("Gets or sets the line style")]
		public ChartLineStyle LineStyle
		{
			get{return LineStyleStore;}
			set
			{
				// The old style stops notifying this series before the new one is hooked up.
				// joinHidden is reset on every style attached here.
				if (LineStyleStore != value)
				{
					if (LineStyleStore != null) 
						LineStyleStore.notifier = null;
					LineStyleStore = value;
					if (LineStyleStore != null)
					{
						LineStyleStore.notifier = this;
						LineStyleStore.joinHidden = false;
					}
					NotifyChanges();
				}
			}
		}
		#endregion
		#region - CS symbol style -
		/// <summary>
		/// Gets or sets the symbol style
		/// </summary>
		[RefreshProperties(RefreshProperties.Repaint), 
		LocalizedDescription("Gets or sets the symbol style")]
		public ChartSymbolStyle SymbolStyle
		{
			get{return SymbolStyleStore;}
			set
			{
				// As with LineStyle, the notifier back reference moves from the old symbol style
				// to the new one.
				if (SymbolStyleStore != value)
				{
					if (SymbolStyleStore != null) 
						SymbolStyleStore.notifier = null;
					SymbolStyleStore = value;
					if (SymbolStyleStore != null)
						SymbolStyleStore.notifier = this;
					NotifyChanges();
				}
			}
		}
		#endregion
		#region - Curve fitting types -
		/// <summary>
		/// Gets or sets the curve fit type
		/// </summary>
		[RefreshProperties(RefreshProperties.Repaint), 
		DefaultValue(FitTypeEnum.Line), 
		LocalizedDescription("Gets or sets the curve fit type")]
		public FitTypeEnum FitType
		{
			get{return FitTypeSetting;}
			// Notifies on every assignment, including one that leaves the value unchanged.
			set{FitTypeSetting = value;NotifyChanges();}
		}
		#endregion
		#region - Series display mode -
		/// <summary>
		/// Get or sets the display of the series
		/// </summary>
		[RefreshProperties(RefreshProperties.Repaint), 
		DefaultValue(SeriesDisplayEnum.Show), 
		LocalizedDescription("Get or sets the display of the series")]
		public SeriesDisplayEnum Display
		{
			get{return DisplaySetting;}
			// Like FitType, this notifies even when the value is unchanged.
			set{DisplaySetting = value;NotifyChanges();}
		}
		#endregion
		#region - Include in legend -
		/// <summary>
		/// Gets or sets whether the series appears in the legend
		/// </summary>
		[RefreshProperties(RefreshProperties.Repaint), 
		DefaultValue(true), 
		LocalizedDescription("Gets or sets whether the series appears in the legend")]
		public bool LegendEntry
		{
			get{return LegendEntryValue;}
			set{if(LegendEntryValue!=value){LegendEntryValue=value;NotifyChanges();}}
		}
		#endregion
		#region - Tag -
		/// <summary>
		/// Gets or sets user data for the series.
		/// </summary>
		[TypeConverter(typeof(System.ComponentModel.StringConverter)), 
		LocalizedCategory("Data"), 
		LocalizedDescription("Gets or sets user data for the series.")]
		public object Tag
		{
			get{return TagValue;}
			// Tag is user data only; it raises no notification and is not copied by Clone.
			set{TagValue = value;}
		}
		#endregion

		#region - ToString -
		/// <summary>
		/// Returns a string representation of the current object
		/// </summary>
		/// <returns></returns>
		public override string ToString()
		{
			// A null label is reported as an empty string.
			return (LabelText!=null) ? LabelText : string.Empty;
		}
		#endregion
		
		#region - ICloneable Members -
		/// <summary>
		/// Clones this object
		/// </summary>
		/// <returns></returns>
		public virtual object Clone() 
		{
			// The clone is a new, parentless series that copies styles and display settings only.
			// Data arrays, Tag, Histogram, DataLabel, tooltips and plot-filter settings keep their
			// defaults. The line color is copied from the raw field, and the copy is marked as
			// having an explicit color.
			ChartDataSeries p = new ChartDataSeries();
			p.LineStyleStore.Color = LineStyleStore.lineColor;
			p.LineStyleStore.linePattern = LineStyleStore.linePattern;
			p.LineStyleStore.lineWidth = LineStyleStore.lineWidth;
			p.LineStyleStore.colorSet = true;
			p.LineStyleStore.joinHidden = false;
			p.LineStyleStore.miterLimitValue = LineStyleStore.miterLimitValue;
			p.LineStyleStore.joinStyle = LineStyleStore.joinStyle;
			p.SymbolStyleStore.Color = SymbolStyleStore.Color;
			p.SymbolStyleStore.Shape = SymbolStyleStore.Shape;
			p.SymbolStyleStore.Size = SymbolStyleStore.Size;
			p.SymbolStyleStore.OutlineColor = SymbolStyleStore.OutlineColor;
			p.SymbolStyleStore.OutlineWidth = SymbolStyleStore.OutlineWidth;
			p.FitTypeSetting = FitTypeSetting;
			// The fill is copied into the clone's own FillStyle, so the two series do not share a
			// fill object.
			p.FillStyleStore.CopyFrom(this.FillStyleStore);
			p.LabelText = LabelText;
			p.LegendEntryValue = LegendEntryValue;
			p.OffsetValue = OffsetValue;
			p.DisplaySetting = DisplaySetting;
			p.AutoEnumerateValue = AutoEnumerateValue;
			return p;
		}
		#endregion

		/// <summary>
		/// Gets or sets whether the X values of the series are automatically set to their index value
		/// </summary>
		[RefreshProperties(RefreshProperties.Repaint), 
		DefaultValue(false), 
		LocalizedDescription("Gets or sets whether the X values of the series are automatically set to their index value")]
		public bool AutoEnumerate
		{
			get { return AutoEnumerateValue; }
			set 
			{
				// Only a real change notifies, which drops the cached ranges and draw output.
				if (AutoEnumerateValue != value)
				{
					AutoEnumerateValue = value;
					NotifyChanges();
				}
			}
		}

		#region - Data Editor -
		/// <summary>
		/// Returns a data editor form already loaded with this series' values; EditorModify writes
		/// them back after editing.
		/// </summary>
		internal System.Windows.Forms.Form CreateEditorForm()
		{
			C1.Win.C1Chart.DataEditor.Chart2dDataEditor editor = new C1.Win.C1Chart.DataEditor.Chart2dDataEditor();
			C1.Win.C1Chart.DataEditor.Chart2dDataTypeEditor.LoadSeriesData(this, editor);			
			return editor;
		}
		
		/// <summary>
		/// Values are saved only if the form is the data editor type. The chart wizard, when
		/// present, is then flagged as having pending changes. OwnerGroup must exist.
		/// </summary>
		internal void EditorModify(System.Windows.Forms.Form frm)
		{
			C1.Win.C1Chart.DataEditor.Chart2dDataEditor ed = frm as C1.Win.C1Chart.DataEditor.Chart2dDataEditor;
			if (ed != null)
				C1.Win.C1Chart.DataEditor.Chart2dDataTypeEditor.SaveSeriesData(this, ed);
			C1Chart c = OwnerGroup.Chart;
			if (c != null && c.wizard != null)
				c.wizard.PendingChanges = true;
		}
		#endregion

		#region - XML de/serialization -
		/// <summary>
		/// Wraps the series in a serializer object and writes it to memory. The stream is rewound
		/// and read back as a string. The reader is closed before the writer.
		/// </summary>
		internal string SerializeXml()
		{
			DataSeriesSerializer dss = new DataSeriesSerializer(this);
			System.IO.MemoryStream msStream = new System.IO.MemoryStream();
			ChartSerializer ser = new ChartSerializer();
			XmlTextWriter xtw;
			ser.SerializeWithWriter(msStream, dss, null, out xtw);
			msStream.Seek(0,System.IO.SeekOrigin.Begin);
			string ret = "";
			System.IO.StreamReader sr = new System.IO.StreamReader(msStream);
			ret = sr.ReadToEnd();
			sr.Close();
			xtw.Close();
			return ret;
		}

		/// <summary>
		/// A null or empty string leaves the series untouched. Otherwise the text is written into a
		/// memory stream, rewound, and deserialized, and the result is applied to this series.
		/// </summary>
		internal void DeserializeXml(string xml)
		{
			if (xml!=null && xml.Length>0)
			{
			System.IO.MemoryStream msStream = new System.IO.MemoryStream();
			System.IO.StreamWriter sw = new System.IO.StreamWriter(msStream);
			sw.Write(xml);
			sw.Flush();
			msStream.Seek(0, System.IO.SeekOrigin.Begin);
			ChartSerializer ser = new ChartSerializer();
			DataSeriesSerializer dss = (DataSeriesSerializer) ser.Deserialize(msStream, typeof(DataSeriesSerializer));
			sw.Close();
			msStream.Close();
			if (dss != null)
				dss.SetChartDataSeries(this);
			}
		}
		#endregion
		
		#region - Painting -

		/// <summary>
		/// True only while the parent chart is saving a template; a parentless series returns
		/// false.
		/// </summary>
		internal bool IsLinkedToDataSource {
			get { return (this.ParentData != null && this.ParentData.ParentChart != null && this.ParentData.ParentChart.isSavingTemplate); }
		}

		/// <summary>
		/// Clearing both caches forces the next RenderSeries call to rebuild from current data and
		/// axis settings.
		/// </summary>
		internal void ClearDrawCache() {
			this.linePoints = null;
			this.dataPoints = null;
		}


        /// <summary>
        /// Rewrites the array in place and returns the same array, which is why callers pass a
        /// clone. On a logarithmic axis, positive non-hole values go to log scale and everything
        /// else becomes HoleValue; for example, [10, 0, -3] keeps only the first value. On a linear
        /// axis the data is returned unchanged.
        /// </summary>
        internal double[] ApplyAxisScaling(double[] data, ChartAxis ba)
        {
            for (int i = 0; i < data.Length; i++)
            {
                if (ba.IsLogarithmic)
                {
                    if (!IsHole(data[i]) && data[i] > 0)
                        data[i] = ba.ToLogScale(data[i]);
                    else
                        data[i] = HoleValue;
                }
            }
            return(data);
        }

        /// <summary>
        /// Builds the pixel polyline once and caches it, then draws the cached line on this and
        /// later calls. Each point maps to pixels as scale × value + offset. A point is kept only
        /// when it is at least PlotFilter pixels from the last kept point on either axis. For
        /// example, with PlotFilter 2, after (10,10) the point (11,10) is dropped but (12,11) is
        /// kept.
        /// </summary>
        private void DrawFilteredLine(Graphics gr, Pen pn, ChartPointMapper settings)
		{
			if (this.linePoints == null)
			{
				if (this.pointBuffer == null) {
					this.pointBuffer = new System.Collections.ArrayList(1000);
				} 
				else {
					this.pointBuffer.Clear();
				} 
				
				// flip x and y axes in the case of horizontal bar chart
				double cbx = settings.ScaleX;
				// cby and chy are the axis offsets that pair with the scales in cbx and chx.
				double cby = settings.OffsetX;
				double chx = settings.ScaleY;
				double chy = settings.OffsetY;
				float plotFilter = (float) this.PlotFilterValue;

				double[] ccx = this.DataArrays.XValues;
				double[] cbw = this.DataArrays.YValues;
				// Only indices present in both arrays are drawn when the X and Y lengths differ.
				int numVal = Math.Min(ccx.Length, cbw.Length);
				if (numVal == 0)
                {
					return;
                }
				int index = 0;
				int lastIndex = numVal - 1;

                // For ascending X, the visible index window comes from the X axis limits, and Y is
                // used when Y is ascending instead. A result of -1 or an inverted window means no
                // point falls in view.
                if (DataArrays.IsXAscending)
                {
                    index = ChartMath.FindLowerIndex(ccx, settings.XAxis.Minimum);
                    lastIndex = ChartMath.FindUpperIndex(ccx, settings.XAxis.Maximum);
                    if (index == -1 || lastIndex == -1 || lastIndex < index)
                    {
                        return;
                    }
                }
                else if (DataArrays.IsYAscending)
                {
                    index = ChartMath.FindLowerIndex(cbw, settings.YAxis.Minimum);
                    lastIndex = ChartMath.FindUpperIndex(cbw, settings.YAxis.Maximum);
                    if (index == -1 || lastIndex == -1 || lastIndex < index)
                    {
                        return;
                    }
                }

				// The arrays are cloned before log scaling so the series' stored values are not
				// overwritten.
				if (settings.XAxis.IsLogarithmic)
				{
					ccx = (ccx.Clone() as double[]);
					ccx = ApplyAxisScaling(ccx, settings.XAxis);
				}
				if (settings.YAxis.IsLogarithmic)
				{
					cbw = (cbw.Clone() as double[]);
					cbw = ApplyAxisScaling(cbw, settings.YAxis);
				}

				// This skips leading holes, including non-positive values that log scaling turned
				// into holes, so the polyline starts on a real point.
				while (index <= lastIndex && (IsHole(ccx[index]) || IsHole(cbw[index])))
					index += 1;

				if (index > lastIndex)
					return;

				// With swapped axes, Y values feed the horizontal pixel coordinate and X values
				// feed the vertical one.
				if (settings.SwapAxes)
				{
					int rescurx = (int)Math.Round((cbx * cbw[index]) + cby);
					int rescury = (int)Math.Round((chx * ccx[index]) + chy);
					Point curpoint = new Point(rescurx, rescury);
					this.pointBuffer.Add(curpoint);
					for (int i = index+1; i <= lastIndex; i++)
					{
						if (!IsHole(ccx[i]) && !IsHole(cbw[i]))
						{
							rescurx = (int)Math.Round( cbx * cbw[i] + cby );
							rescury = (int)Math.Round( chx * ccx[i] + chy );
							int diffx = rescurx - curpoint.X;
							if (diffx < 0)
								diffx = -diffx;
							int diffy = rescury - curpoint.Y;
							if (diffy < 0)
								diffy = -diffy;
							// The distance is measured from the last kept point, not the previous
							// input point. A slow drift is therefore still drawn once it adds up
							// to PlotFilter pixels.
							if (diffx >= plotFilter || diffy >= plotFilter)
							{
								curpoint = new Point(rescurx, rescury);
								this.pointBuffer.Add(curpoint);
							}
						}
					}
				}
				else // normal
				{
					int rescurx = (int)Math.Round( cbx * ccx[index] + cby );
					int rescury = (int)Math.Round( chx * cbw[index] + chy );
					Point curpoint = new Point(rescurx, rescury);
					this.pointBuffer.Add(curpoint);
					for (int i = index+1; i <= lastIndex; i++)
					{
						if (!IsHole(ccx[i]) && !IsHole(cbw[i]))
						{
							rescurx = (int)Math.Round( cbx * ccx[i] + cby );
							rescury = (int)Math.Round( chx * cbw[i] + chy );
							int diffx = rescurx - curpoint.X;
							if (diffx < 0)
								diffx = -diffx;
							int diffy = rescury - curpoint.Y;
							if (diffy < 0)
								diffy = -diffy;
							if (diffx >= plotFilter || diffy >= plotFilter)
							{
								curpoint = new Point(rescurx, rescury);
								this.pointBuffer.Add(curpoint);
							}
						}
					}
				}

				
				// A lone surviving point is not cached, because DrawLines needs at least two
				// points, so the next call recomputes.
				if (this.pointBuffer.Count > 1)
				{
                    this.linePoints = new Point[this.pointBuffer.Count];
					this.pointBuffer.CopyTo(this.linePoints);
				}
			}

			if (this.linePoints != null && this.linePoints.Length > 1 && pn != null)
				gr.DrawLines(pn, this.linePoints);
				
		}

		/// <summary>
		/// Applies the same PlotFilter thinning as DrawFilteredLine but returns the kept points in
		/// their original data units; pixel positions are used only for the distance test. The
		/// first in-range index is always kept, and holes are not skipped. The result is cached
		/// even when it holds only one point.
		/// </summary>
		private DataPoint[] GetFilteredPoints(ChartPointMapper settings)
		{
			if (this.dataPoints == null)
			{
				if (this.pointBuffer == null) {
					this.pointBuffer = new System.Collections.ArrayList(1000);
				} 
				else {
					this.pointBuffer.Clear();
				} 
				double cbx = settings.ScaleX;
				double cby = settings.OffsetX;
				double chx = settings.ScaleY;
				double chy = settings.OffsetY;
				float plotFilter = (float)this.PlotFilterValue;

				double[] ccx = this.DataArrays.XValues;
				double[] cbw = this.DataArrays.YValues;
				int numVal = Math.Min(ccx.Length, cbw.Length);
				if (numVal == 0)
					return new DataPoint[0];
				int index = 0;
				int lastIndex = numVal - 1;

                if (DataArrays.IsXAscending)
                {
                    index = ChartMath.FindLowerIndex(ccx, settings.XAxis.Minimum);
                    lastIndex = ChartMath.FindUpperIndex(ccx, settings.XAxis.Maximum);
                    if (index == -1 || lastIndex == -1 || lastIndex < index)
                    {
                        return new DataPoint[0];
                    }
                }
                else if (DataArrays.IsYAscending)
                {
                    index = ChartMath.FindLowerIndex(cbw, settings.YAxis.Minimum);
                    lastIndex = ChartMath.FindUpperIndex(cbw, settings.YAxis.Maximum);
                    if (index == -1 || lastIndex == -1 || lastIndex < index)
                    {
                        return new DataPoint[0];
                    }
                }

				// Log-scaled copies are used only for the pixel test; the returned points come
				// from the unscaled ccx and cbw.
				double[] validX = ccx;
				double[] validY = cbw;
				if (settings.XAxis.IsLogarithmic)
				{
					validX = (ccx.Clone() as double[]);
					validX = ApplyAxisScaling(validX, settings.XAxis);
				}
				if (settings.YAxis.IsLogarithmic)
				{
					validY = (cbw.Clone() as double[]);
					validY = ApplyAxisScaling(validY, settings.YAxis);
				}
				if (settings.SwapAxes)
				{
					int rescurx = (int)Math.Round( cbx * validY[index] + cby );
					int rescury = (int)Math.Round( chx * validX[index] + chy );
					Point firstPoint = new Point(rescurx, rescury);
					// firstPoint tracks the pixel position of the last kept point, while lastPoint
					// holds its data values.
					DataPoint lastPoint = new DataPoint(ccx[index], cbw[index]);
					this.pointBuffer.Add(lastPoint);
					for (int i = index + 1; i <= lastIndex; i++)
					{
						rescurx = (int)Math.Round( cbx * validY[i] + cby );
						rescury = (int)Math.Round( chx * validX[i] + chy );
						int diffx = rescurx - firstPoint.X;
						if (diffx < 0)
							diffx = -diffx;
						int diffy = rescury - firstPoint.Y;
						if (diffy < 0)
							diffy = -diffy;
						if (diffx >= plotFilter || diffy >= plotFilter)
						{
							firstPoint = new Point(rescurx, rescury);
							lastPoint = new DataPoint(ccx[i], cbw[i]);
							this.pointBuffer.Add(lastPoint);
						}
					}
				}
				else
				{
					int rescurx = (int)Math.Round( cbx * validX[index] + cby );
					int rescury = (int)Math.Round( chx * validY[index] + chy );
					Point firstPoint = new Point(rescurx, rescury);
					DataPoint lastPoint = new DataPoint(ccx[index], cbw[index]);
					this.pointBuffer.Add(lastPoint);
					for (int i = index + 1; i <= lastIndex; i++)
					{
						rescurx = (int)Math.Round( cbx * validX[i] + cby );
						rescury = (int)Math.Round( chx * validY[i] + chy );
						int diffx = rescurx - firstPoint.X;
						if (diffx < 0)
							diffx = -diffx;
						int diffy = rescury - firstPoint.Y;
						if (diffy < 0)
							diffy = -diffy;
						if (diffx >= plotFilter || diffy >= plotFilter)
						{
							firstPoint = new Point(rescurx, rescury);
							lastPoint = new DataPoint(ccx[i], cbw[i]);
							this.pointBuffer.Add(lastPoint);
						}
					}
				}
				
				// A new array is allocated on each rebuild, so arrays returned earlier keep their
				// contents after the buffer is reused.
				this.dataPoints = new DataPoint[this.pointBuffer.Count];
				this.pointBuffer.CopyTo(this.dataPoints);
			}
			return this.dataPoints;
		}


		/// <summary>
		/// Decimates a dense line by pixel column (or row). Points within 1 pixel on the main axis
		/// are merged, and only their lowest and highest cross-axis values are tracked. When the
		/// main coordinate moves more than 1 pixel, the previous column is emitted as its low, its
		/// high and its last value, followed by the new point. For example, points at x 100.2,
		/// 100.7, 101.0 and 102.4 with y 50, 40, 60 and 55 emit (100,50), then (100,40), (100,60),
		/// (100,60) and (102,55).
		/// </summary>
		private void DrawAlternativeLine(Graphics gr, Pen pn, ChartPointMapper settings)
		{
			if (this.linePoints == null)
			{
				if (this.pointBuffer == null) {
					this.pointBuffer = new System.Collections.ArrayList(1000);
				} 
				else {
					this.pointBuffer.Clear();
				} 
				// st is true when X pixels run along the main axis. RenderSeries only calls this
				// when X is ascending, so in practice st equals !SwapAxes.
				bool st = (DataArrays.IsXAscending && !settings.SwapAxes || !DataArrays.IsXAscending && settings.SwapAxes);
				// flip x and y axes in the case of horizontal bar chart
				double cbx = settings.ScaleX;
				double cby = settings.OffsetX;
				double chx = settings.ScaleY;
				double chy = settings.OffsetY;

				double[] ccx = this.DataArrays.XValues;
				double[] cbw = this.DataArrays.YValues;
				int numVal = Math.Min(ccx.Length, cbw.Length);
				if (numVal == 0)
					return;
				int index = 0;
				int lastIndex = numVal - 1;
				
                // When X is not ascending, the window always comes from the Y axis, with no check
                // that Y is ascending.
                if (DataArrays.IsXAscending)
                {
                    index = ChartMath.FindLowerIndex(ccx, settings.XAxis.Minimum);
                    lastIndex = ChartMath.FindUpperIndex(ccx, settings.XAxis.Maximum);
                    if (index == -1 || lastIndex == -1 || lastIndex < index)
                    {
                        return;
                    }
                }
                else
                {
                    index = ChartMath.FindLowerIndex(cbw, settings.YAxis.Minimum);
                    lastIndex = ChartMath.FindUpperIndex(cbw, settings.YAxis.Maximum);
                    if (index == -1 || lastIndex == -1 || lastIndex < index)
                    {
                        return;
                    }
                }


				if (settings.XAxis.IsLogarithmic)
				{
					ccx = (ccx.Clone() as double[]);
					ccx = ApplyAxisScaling(ccx, settings.XAxis);
				}
				if (settings.YAxis.IsLogarithmic)
				{
					cbw = (cbw.Clone() as double[]);
					cbw = ApplyAxisScaling(cbw, settings.YAxis);
				}

				// After swapping, ccx always feeds the horizontal pixel coordinate and cbw the
				// vertical one.
				if (settings.SwapAxes)
				{
					double[] swapper = ccx;
					ccx = cbw;
					cbw = swapper;
				}

				while (index <= lastIndex && (IsHole(ccx[index]) || IsHole(cbw[index])))
					index += 1;

				if (index > lastIndex)
					return;

				double rescurx = (cbx * ccx[index]) + cby;
				double rescury = (chx * cbw[index]) + chy;
				Point curpoint = new Point((int)Math.Round(rescurx), (int)Math.Round(rescury));
				this.pointBuffer.Add(curpoint);
				// cury and ordy hold the horizontal and vertical pixel positions at which the
				// current merged column or row started.
				double cury = rescurx;
				double ordy = rescury;
				// Despite their names, maxx and minx track the extremes of whichever coordinate is
				// the cross axis in the current mode.
				double maxx, minx;
				if (st)
				{
					maxx = rescury;
					minx = rescury;
				}
				else
				{
					maxx = rescurx;
					minx = rescurx;
				}
				double lastx = rescurx;
				double lasty = rescury;
				// A movement of exactly one pixel still counts as the same column; only a movement
				// greater than 1 starts a new one.
				float fToler = 1.0f;
				for (int i = index + 1; i <= lastIndex; i++)
				{
					if (!IsHole(ccx[i]) && !IsHole(cbw[i]))
					{
						rescurx = (cbx * ccx[i]) + cby;
						rescury = (chx * cbw[i]) + chy;
						if (st)
						{
							if (Math.Abs(rescurx - cury) > fToler)
							{
								int newy = (int)Math.Round(cury);
								this.pointBuffer.Add(new Point(newy, (int)Math.Round(minx)));
								this.pointBuffer.Add(new Point(newy, (int)Math.Round(maxx)));
								this.pointBuffer.Add(new Point(newy, (int)Math.Round(lasty)));
								this.pointBuffer.Add(new Point((int)Math.Round(rescurx), (int)Math.Round(rescury)));
								cury = rescurx;
								ordy = rescury;
								minx = rescury;
								maxx = rescury;
							}
							else
							{
								// Because these are else-if branches, a single value updates at
								// most one extreme; this holds because both start equal to the
								// first value.
								if (rescury > maxx)
									maxx = rescury;
								else if (rescury < minx)
									minx = rescury;
							}
						}
						else
						{
							if (Math.Abs(rescury - ordy) > fToler)
							{
								int newy = (int)Math.Round(ordy);
								this.pointBuffer.Add(new Point((int)Math.Round(minx), newy));
								this.pointBuffer.Add(new Point((int)Math.Round(maxx), newy));
								this.pointBuffer.Add(new Point((int)Math.Round(lastx), newy));
								this.pointBuffer.Add(new Point((int)Math.Round(rescurx), (int)Math.Round(rescury)));
								cury = rescurx;
								ordy = rescury;
								minx = rescurx;
								maxx = rescurx;
							}
							else
							{
								if (rescurx > maxx)
									maxx = rescurx;
								else if (rescurx < minx)
									minx = rescurx;
							}
						}
						lastx = rescurx;
						lasty = rescury;
					}
				}
				// As in DrawFilteredLine, fewer than two points leaves linePoints null.
				if (this.pointBuffer.Count > 1)
				{
                    this.linePoints = new Point[this.pointBuffer.Count];
					this.pointBuffer.CopyTo(this.linePoints);
				}
			}
			if (this.linePoints != null && this.linePoints.Length > 1 && pn != null)
				gr.DrawLines(pn, this.linePoints);
		}

		/// <summary>
		/// Uses the same column merging as DrawAlternativeLine, but the emitted points are in data
		/// units and the pixel positions only drive the 1-pixel test. Holes are not skipped. With
		/// fewer than two resulting points, dataPoints stays null and null is returned.
		/// </summary>
		private DataPoint[] GetAlternativePoints(ChartPointMapper settings)
		{
			if (this.dataPoints == null)
			{
				if (this.pointBuffer == null) {
					this.pointBuffer = new System.Collections.ArrayList(1000);
				} 
				else {
					this.pointBuffer.Clear();
				} 
				bool st = (DataArrays.IsXAscending && !settings.SwapAxes || !DataArrays.IsXAscending && settings.SwapAxes);
				// flip x and y axes in the case of horizontal bar chart
				double cbx = settings.ScaleX;
				double cby = settings.OffsetX;
				double chx = settings.ScaleY;
				double chy = settings.OffsetY;
				double[] ccx = this.DataArrays.XValues;
				double[] cbw = this.DataArrays.YValues;
				int numVal = Math.Min(ccx.Length, cbw.Length);
				if (numVal == 0)
					return new DataPoint[0];
				int index = 0;
				int lastIndex = numVal - 1;

                if (DataArrays.IsXAscending)
                {
                    index = ChartMath.FindLowerIndex(ccx, settings.XAxis.Minimum);
                    lastIndex = ChartMath.FindUpperIndex(ccx, settings.XAxis.Maximum);
                    if (index == -1 || lastIndex == -1 || lastIndex < index)
                    {
                        return new DataPoint[0];
                    }
                }
                else
                {
                    index = ChartMath.FindLowerIndex(cbw, settings.YAxis.Minimum);
                    lastIndex = ChartMath.FindUpperIndex(cbw, settings.YAxis.Maximum);
                    if (index == -1 || lastIndex == -1 || lastIndex < index)
                    {
                        return new DataPoint[0];
                    }
                }

				double[] validX = ccx;
				double[] validY = cbw;
				if (settings.XAxis.IsLogarithmic)
				{
					validX = (ccx.Clone() as double[]);
					validX = ApplyAxisScaling(validX, settings.XAxis);
				}
				if (settings.YAxis.IsLogarithmic)
				{
					validY = (cbw.Clone() as double[]);
					validY = ApplyAxisScaling(validY, settings.YAxis);
				}
				double resultCoord0, resultCoord1;

				if (settings.SwapAxes)
				{
					resultCoord0 = cbx * validY[index] + cby;
					resultCoord1 = chx * validX[index] + chy;
				}
				else
				{
					resultCoord0 = cbx * validX[index] + cby;
					resultCoord1 = chx * validY[index] + chy;
				}
				DataPoint curPos = new DataPoint(ccx[index], cbw[index]);
				this.pointBuffer.Add(curPos);
				double prevCoord0 = resultCoord0;
				double prevCoord1 = resultCoord1;
				double prevCoord2 = ccx[index];
				double prevCoord3 = cbw[index];
				// In st mode the tracked extremes are Y data values; otherwise they are X data
				// values. This matches which coordinate varies inside a merged column.
				double maxco = st ? cbw[index] : ccx[index];
				double minco = st ? cbw[index] : ccx[index];
				double lastX = ccx[index];
				double lastY = cbw[index];
				float fToler = 1.0f;
				for (int i = index + 1; i <= lastIndex; i++)
				{
					if (settings.SwapAxes)
					{
						resultCoord0 = cbx * validY[i] + cby;
						resultCoord1 = chx * validX[i] + chy;
					}
					else
					{
						resultCoord0 = cbx * validX[i] + cby;
						resultCoord1 = chx * validY[i] + chy;
					}
					if (st)
					{
						if (Math.Abs(resultCoord0 - prevCoord0) > fToler)
						{
							// The merged column is written at the X data value where it started,
							// as its lowest Y, its highest Y, then its last Y, before the point
							// that opened the new column.
							this.pointBuffer.Add(new DataPoint(prevCoord2, minco));
							this.pointBuffer.Add(new DataPoint(prevCoord2, maxco));
							this.pointBuffer.Add(new DataPoint(prevCoord2, lastY));
							this.pointBuffer.Add(new DataPoint(ccx[i], cbw[i]));
							prevCoord0 = resultCoord0;
							prevCoord1 = resultCoord1;
							prevCoord2 = ccx[i];
							prevCoord3 = cbw[i];
							minco = cbw[i];
							maxco = cbw[i];
						}
						else
						{
							if (cbw[i] > maxco)
								maxco = cbw[i];
							else if (cbw[i] < minco)
								minco = cbw[i];
						}
					}
					else
					{
						if (Math.Abs(resultCoord1 - prevCoord1) > fToler)
						{
							this.pointBuffer.Add(new DataPoint(minco, prevCoord3));
							this.pointBuffer.Add(new DataPoint(maxco, prevCoord3));
							this.pointBuffer.Add(new DataPoint(lastX, prevCoord3));
							this.pointBuffer.Add(new DataPoint(ccx[i], cbw[i]));
							prevCoord0 = resultCoord0;
							prevCoord1 = resultCoord1;
							prevCoord2 = ccx[i];
							prevCoord3 = cbw[i];
							minco = ccx[i];
							maxco = ccx[i];
						}
						else
						{
							if (ccx[i] > maxco)
								maxco = ccx[i];
							else if (ccx[i] < minco)
								minco = ccx[i];
						}
					}
					lastX = ccx[i];
					lastY = cbw[i];
				}
				if (this.pointBuffer.Count > 1)
				{
                    this.dataPoints = new DataPoint[this.pointBuffer.Count];
					this.pointBuffer.CopyTo(this.dataPoints);
				}
            }
            return this.dataPoints;
		}
				
		/// <summary>
		/// Returns an empty array if any data container or array is missing. Otherwise it runs the
		/// data analysis with the current X and Y hole values, which sets the ascending and hole
		/// flags used below. A series with no symbols and no holes is drawn straight as a line, and
		/// an empty array is returned. All other series return filtered points for the caller.
		/// </summary>
		internal DataPoint[] RenderSeries(Graphics gr, Pen pn, ChartPointMapper settings)
		{
			if (this.DataArrays == null || this.DataArrays.XValues == null || this.DataArrays.YValues == null ||
				this.XArray == null || this.YArray == null)
			{
                return new DataPoint[0];
			}

			this.DataArrays.Analyze(this.XArray.Hole, this.YArray.Hole);

			if (this.SymbolStyle.Shape == SymbolShapeEnum.None && !this.DataArrays.HasHoles)
			{
				// Alternative decimation needs ascending X; any other data falls back to the
				// PlotFilter distance method.
				if (PlotFilterMethodValue == PlotFilterMethodEnum.Alternative && this.DataArrays.IsXAscending)
					this.DrawAlternativeLine(gr, pn, settings);
				else
					this.DrawFilteredLine(gr, pn, settings);
                return new DataPoint[0];
			}

			if (PlotFilterMethodValue == PlotFilterMethodEnum.Alternative && this.DataArrays.IsXAscending)
				return this.GetAlternativePoints(settings);

			return this.GetFilteredPoints(settings);

		}

		#endregion
		#region - Hidden properties -
		/// <summary>
		/// Gets properties to hide depending on chart type
		/// </summary>
		/// <returns></returns>
		public string[] GetHiddenProperties()
		{
			// Picks, per chart type of the owning group, the names of properties that do not apply
			// to that type. Chart types not listed fall to the default case, which leaves
			// PlotFilter and PlotFilterMethod in the result's complement. OwnerGroup and its chart
			// must exist.
			Chart2DTypeEnum ct = OwnerGroup.ChartType;
			string[] hiddenProps = null;
			switch (ct)
			{
				case Chart2DTypeEnum.Area:
					hiddenProps = new string[]{"LineStyle", "SymbolStyle", "Offset", "Y1", 
												  "Y2", "Y3", "PlotFilter", "PlotFilterMethod", 
												  "Histogram"};
					break;
				case Chart2DTypeEnum.Bar:
					hiddenProps = new string[]{"LineStyle", "FitType", "SymbolStyle", "Offset", 
												  "Y1", "Y2", "Y3", "PlotFilter", 
												  "PlotFilterMethod", "Histogram"};
					break;
				case Chart2DTypeEnum.Bubble:
					hiddenProps = new string[]{"FillStyle", "Offset", "Y2", "Y3", 
												  "PlotFilter", "PlotFilterMethod", "Histogram"};
					break;
				case Chart2DTypeEnum.HiLo:
					hiddenProps = new string[]{"FillStyle", "FitType", "Offset", "SymbolStyle", 
												  "Y2", "Y3", "PlotFilter", "PlotFilterMethod", 
												  "Histogram"};
					break;
				case Chart2DTypeEnum.Candle:
					hiddenProps = new string[]{"FillStyle", "FitType", "Offset", "PlotFilter", 
												  "PlotFilterMethod", "Histogram"};
					break;
				case Chart2DTypeEnum.HiLoOpenClose:
					hiddenProps = new string[]{"FillStyle", "FitType", "Offset", "PlotFilter", 
												  "PlotFilterMethod", "Histogram"};
					break;
				case Chart2DTypeEnum.Pie:
					hiddenProps = new string[]{"LineStyle", "FitType", "SymbolStyle", "Y1", "Y2", 
												  "Y3", "PlotFilter", "PlotFilterMethod", "Histogram"};
					break;
				case Chart2DTypeEnum.Polar:
					hiddenProps = new string[]{"FillStyle", "Offset", "Y1", "Y2", "Y3", 
												  "PlotFilter", "PlotFilterMethod", "Histogram"};
					break;
				case Chart2DTypeEnum.Radar:
					hiddenProps = new string[]{"Offset", "Y1", "Y2", "Y3", "PlotFilter", 
												  "PlotFilterMethod", "Histogram"};
					break;
				case Chart2DTypeEnum.Gantt:
					hiddenProps = new string[]{"LineStyle", "FitType", "Offset", "X", "Y2", 
												  "Y3", "PlotFilter", "PlotFilterMethod", 
												  "Histogram"};
					break;
				case Chart2DTypeEnum.Histogram:
					hiddenProps = new string[]{"LineStyle", "SymbolStyle", "Offset", "Y1", "Y2", 
												  "Y3", "PlotFilter", "PlotFilterMethod"};
					break;
				case Chart2DTypeEnum.Step:
					hiddenProps = new string[]{"FillStyle", "Offset", "Y1", "Y2", "Y3", 
												  "PlotFilter", "PlotFilterMethod", "Histogram"};
					break;
				default:
					hiddenProps = new string[]{"FillStyle", "Offset", "Y1", "Y2", "Y3", 
												  "Histogram"};
					break;
			}

			// When the chart has a web counterpart, the two tooltip property names are appended to
			// the returned list.
			if (this.OwnerGroup.Chart.m_webChart != null) // if the web version
			{
				// make sure hit test props are there
				string[] hitProps = new string[]{"TooltipText", "TooltipTextLegend"};
				// Arrays cannot grow, so the two lists are concatenated into a new array of the
				// combined length.
				string[] arr = new string[hiddenProps.Length + hitProps.Length];
				Array.Copy(hiddenProps, arr, hiddenProps.Length);
				Array.Copy(hitProps, 0, arr, hiddenProps.Length, hitProps.Length);
				hiddenProps = arr;
			}
            return hiddenProps;
		}
		#endregion

	} // end of ChartDataSeries class
	#endregion // end of ChartDataSeries region
} // end of namespace
