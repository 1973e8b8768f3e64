using System;
using System.Collections;
using System.Drawing;
using System.ComponentModel;
using System.Xml.Serialization;
using C1.Win.C1Chart;
using C1.Win.C1ChartBase;

namespace C1.Win.C1Chart
{
	/// <summary>
	/// One drawing layer of the chart: its type, stacking, outline, 3D and legend settings, plus
	/// one settings object per chart type. All type objects are created up front so that switching
	/// ChartType never finds them null.
	/// </summary>
	[TypeConverter(typeof(ChartTypeFilterConverter))]
	public class ChartGroup
	{
        #region internal vars
        private ChartGroups _groups;
        private ChartData _chartdata;
		private Pie _pie;
		private Bar _bar;
		private HiLoData _hiloData;
		private Bubble _bubble;
		private Polar _polar;
		private Radar _radar;
		private Gantt _gantt;
		private Histogram _histogram;
		private bool _bLegendReversed;
		private bool _boolIs100Percent;
		internal ChartSeriesRenderer plotEngine;
		internal ChartSettings2 dataSerializer;
		internal bool stacked;
		protected Chart2DTypeEnum m_chartType;

		private string _strLabel = "";
		private bool _bUse3D = true;
		private bool _bVisible = true;
		internal bool showOutline = true;
		internal Color outlineColor = Color.Empty;
        #endregion

        #region chart-to-serializer and copy methods

        /// <summary>
        /// Leaves every field null. CopyFrom fills this instance from another group.
        /// </summary>
        internal ChartGroup()
        {
        }

        /// <summary>
        /// Create a new Chart Group. The type of chart to display is determined from the <see cref="ChartType"/> property.
        /// </summary>
		public ChartGroup(ChartGroups groups, string name)
		{
			_groups = groups;
			_chartdata = new ChartData(this);
			_strLabel = name;
			_pie = new Pie(this);
			_bar = new Bar(this);
			_hiloData = new HiLoData(this);
			_bubble = new Bubble(this); 
			_polar = new Polar(this); 
			_radar = new Radar(this); 
			_gantt = new Gantt(this); 
			_histogram = new Histogram(this); 
		}

		/// <summary>
		/// The type-specific objects are rebound to this group through SetGroup. Series data passes
		/// through cp's pending dataSerializer, which is consumed and cleared so it is applied only
		/// once.
		/// </summary>
		internal void CopyFrom(ChartGroup cp)
		{
			this._strLabel = cp._strLabel;
			this.showOutline = cp.showOutline;
			this.stacked = cp.stacked;
			this.m_chartType = cp.m_chartType;
			this.outlineColor = cp.outlineColor;
			this._boolIs100Percent = cp._boolIs100Percent;
			if(cp._pie != null)
				this._pie = (Pie)cp._pie.SetGroup(this); 
			if(cp._bar != null)
				this._bar = (Bar)cp._bar.SetGroup(this); 
			if(cp._hiloData != null)
				this._hiloData = (HiLoData)cp._hiloData.SetGroup(this); 
			if(cp._bubble != null)
				this._bubble = (Bubble)cp._bubble.SetGroup(this); 
			if(cp._polar != null)
				this._polar = (Polar)cp._polar.SetGroup(this); 
			if(cp._radar != null)
				this._radar = (Radar)cp._radar.SetGroup(this); 
			if(cp._gantt != null)
				this._gantt = (Gantt)cp._gantt.SetGroup(this); 
			if(cp._histogram != null)
				this._histogram = (Histogram)cp._histogram.SetGroup(this); 
            if(this._chartdata == null)
                this._chartdata = new ChartData(this);
            if(cp.dataSerializer != null)
            {
                cp.dataSerializer.SaveTo(this._chartdata);
                cp.dataSerializer = null;
            }
			_bUse3D = cp._bUse3D;
			_bVisible = cp._bVisible;
			_bLegendReversed = cp._bLegendReversed;
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		internal ChartSettings2 DataSerializer
		{
			// Each read discards the old serializer and builds a new one from the current data, so
			// the result always reflects the data at the moment of the read.
			get
			{
				if(dataSerializer != null)
					dataSerializer = null;
				if(_chartdata != null)
					dataSerializer = new ChartSettings2(_chartdata);
				return dataSerializer; 
			}
			set
			{
				dataSerializer = value;
			}
		}

		/// <summary>
		/// Groups not yet attached to ChartGroups skip this step, because Chart would be null
		/// there. Labels are re-cached before the invalidate so the repaint uses current positions.
		/// </summary>
		internal void NotifyChanges()
		{
			if(_groups != null)
			{
				Chart.Dirty = true;

				if(this.Chart.ChartLabels != null)
					this.Chart.ChartLabels.InvalidateCache();
				this.Chart.Invalidate();
			}
		}

		internal C1.Win.C1Chart.C1Chart Chart
		{			
			get
			{ 
				if(_groups == null) return null;
				return _groups.ParentChart;
			}
		}

		/// <summary>
		/// Applies the default look only when the data cache is stale. This assumes the group is
		/// attached to a chart.
		/// </summary>
		internal void RefreshData()
		{
			if(_chartdata.LoadSampleData())
				this.Chart.ApplyDefaultLook();
		}

		/// <summary>
		/// True only when there is at least one series or function and the type is an axis-based
		/// type from the list. Pie and any unlisted type report false even when they have data.
		/// </summary>
		internal bool HasData
		{
			get
			{
				bool ret = false;
				if(ChartData.SeriesList.Count>0 || ChartData.FunctionsList.Count >0)
				switch(m_chartType)
				{
					case Chart2DTypeEnum.XYPlot:
					case Chart2DTypeEnum.Bar:
					case Chart2DTypeEnum.Area:
					case Chart2DTypeEnum.Polar:
					case Chart2DTypeEnum.Radar:
					case Chart2DTypeEnum.Bubble:
					case Chart2DTypeEnum.HiLo:
					case Chart2DTypeEnum.HiLoOpenClose:
					case Chart2DTypeEnum.Candle:
					case Chart2DTypeEnum.Gantt:
					case Chart2DTypeEnum.Step:
					case Chart2DTypeEnum.Histogram:
						ret = true;
						break;
				}
				return ret;
			}
		}

		internal void ResetAxes()
		{
			if(this.Chart != null)
			{
				AxesChartArea area = this.Chart.ChartArea.Model;
				area.PrimaryXAxis.StyleReference.ResetForeColor();
				area.PrimaryYAxis.StyleReference.ResetForeColor();
				area.PrimaryY2Axis.StyleReference.ResetForeColor();
			}
		}
        #endregion

        /// <summary>
        /// Gets or sets the name of the ChartGroup.  Used for indexing and identification.
        /// </summary>
		[
		LocalizedDescription("Gets or sets the name of the ChartGroup.  Used for indexing and identification."),
		RefreshProperties(RefreshProperties.Repaint),
		MergableProperty(false),
		XmlAttribute()
		]
		public string Name
		{
			get { return _strLabel;}
			set 
			{
				// Assigning the current name again is a no-op. A name held by any other group
				// throws, so names stay unique within the pair.
				if (!string.Equals(_strLabel, value))
				{
					if(_groups != null)
						foreach(object group in this._groups.ChartGroupsCollection)
						{
							if(string.Equals(((ChartGroup)group).Name, value))
							{
								throw new ArgumentException(Localizer.GetString("Groups must have unique names."));
							}
						}

					_strLabel = value;
				}
			}
		}

        /// <summary>
        /// Gets or sets whether the chart should stack the data (for appropriate chart types)
        /// </summary>
		[
		LocalizedDescription("Gets or sets whether the chart should stack the data (for appropriate chart types)"),
		RefreshProperties(RefreshProperties.All),
		DefaultValue(false),
		XmlAttribute()
		]
		public bool Stacked
		{
			get { return stacked; }
			set 
			{
				// The layout cache is cleared before the flag flips so that the next layout is
				// rebuilt with the new stacking.
				if(stacked != value)
				{
					NotifyCacheReset();
					stacked = value;
					NotifyChanges();
				}
			}
		}

		internal bool IsHistogram
		{
			get { return (m_chartType == Chart2DTypeEnum.Histogram);}
		}

		//these routines get complicated, and are based on the 
		//real stacking effect and not necessarily the Stacking property
		internal bool IsStackable
		{
			get 
			{ 
				bool ret = stacked;
				if(ret)
				{
					switch(m_chartType)
					{
						case Chart2DTypeEnum.XYPlot:
						case Chart2DTypeEnum.Bar:
						case Chart2DTypeEnum.Area:
						case Chart2DTypeEnum.Polar:
						case Chart2DTypeEnum.Radar:
						case Chart2DTypeEnum.Step:
							ret = true;
							break;
						default:
							ret = false;
							break;
					}
				}
				return ret;
			}
		}
		/// <summary>
		/// Percent stacking requires Stacked, a Bar or Area type, and Is100Percent all together.
		/// </summary>
		internal bool IsPercentStacked
		{
			get 
			{ 
				bool ret = stacked;
				if(ret)
				{
					switch(m_chartType)
					{
						case Chart2DTypeEnum.Bar:
						case Chart2DTypeEnum.Area:
							ret = _boolIs100Percent;
							break;
						default:
							ret = false;
							break;
					}
				}
				return ret;
			}
		}

        /// <summary>
        /// Gets or sets whether the stacked chart is 100% chart. Applies only for bar and area charts.
        /// </summary>
		[
		LocalizedDescription("Gets or sets whether the stacked chart is 100% chart. Applies only for bar and area charts."),
		RefreshProperties(RefreshProperties.Repaint),
		DefaultValue(false),
		XmlAttribute()
		]
		public bool Is100Percent
		{
			get { return _boolIs100Percent; }
			set 
			{ 
				if(_boolIs100Percent != value)
				{
					NotifyCacheReset();
					this._boolIs100Percent = value; 
					this.NotifyChanges();
				}
			}
		}

        /// <summary>
        /// Gets or sets the type of chart to display 
        /// </summary>
		[
		LocalizedDescription("Gets or sets the type of chart to display"),
		RefreshProperties(RefreshProperties.All),
		DefaultValue(Chart2DTypeEnum.XYPlot),
		XmlAttribute()
		]
		public Chart2DTypeEnum ChartType
		{
			get{ return m_chartType; }
			set
			{
				if(m_chartType != value)
				{
                    // The update depth is raised for the whole change and lowered at the end.
                    // Without this, side effects such as a legend style change would each
                    // invalidate the chart during previews.
                    C1Chart cch = this.Chart;
                    if (cch != null)
                    {
                        ((baseChart)cch).IncrementUpdateDepth();// for previews, prevent invalidate's on change of legend style, etc. 
                        if (cch.ChartLabels != null)
                            cch.ChartLabels.InvalidateCache();
                    }


					NotifyCacheReset();
					//for resetting plotobjects from other groups
					if(m_chartType.Equals(Chart2DTypeEnum.Histogram) || value.Equals(Chart2DTypeEnum.Histogram))
					{
						m_chartType = value;
						this.ResetSeriesData();
					}
					else
					{
						m_chartType = value;
					}

                    if (cch != null)
                    {
                        cch.Dirty = true;
                        ((baseChart)cch).DecrementUpdateAndInvalidate();// for previews, allow invalidate's again
                    }
				}
			}	
		}

        /// <summary>
        /// Use 3D effects for the group.
        /// </summary>
		[
		LocalizedDescription("Use 3D effects for the group."),
		RefreshProperties(RefreshProperties.Repaint),
		DefaultValue(true),
		XmlAttribute()
		]
		public bool Use3D
		{
			get{ return _bUse3D; }
			set
			{
				_bUse3D = value;
				this.NotifyChanges();
			}	
		}

        /// <summary>
        /// Gets or sets whether the chart group is visible.
        /// </summary>
		[
		LocalizedDescription("Gets or sets whether the chart group is visible."),
		RefreshProperties(RefreshProperties.Repaint),
		DefaultValue(true),
		XmlAttribute()
		]
		public bool Visible
		{
			get{ return _bVisible; }
			set
			{
				_bVisible = value;
				this.NotifyChanges();
			}	
		}


        /// <summary>
        /// Gets the ChartData object.  The ChartData object contains the numerical series to be charted and display information for each series
        /// </summary>
		[
		LocalizedDescription("Gets the ChartData object.  The ChartData object contains the numerical series to be charted and display information for each series"),
		RefreshProperties(RefreshProperties.Repaint),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)
		]
		public ChartData ChartData
		{
			get{ return _chartdata; }
		}

        /// <summary>
        /// Get or sets the Pie object.  The Pie object contains properties specific to Pie charts
        /// </summary>
		[
		LocalizedDescription("Get or sets the Pie object.  The Pie object contains properties specific to Pie charts"),
		RefreshProperties(RefreshProperties.Repaint),
		XmlAttribute()
		]
		public Pie Pie
		{
			get{ return _pie; }
			set
			{
				// An object with no owner is adopted by this group. One already owned by another
				// group keeps that owner.
				if(value.Group == null)
					value.Group = this;
				_pie = value;
				this.NotifyChanges();
			}
		}
		[Browsable(false),EditorBrowsable(EditorBrowsableState.Never)]
		public bool ShouldSerializePie()
		{
			return(_pie != null && !_pie.HasSpecialRendering);
		}

        /// <summary>
        /// Get or sets the Bar object.  The Bar object contains properties specific to Bar charts
        /// </summary>
		[
		LocalizedDescription("Get or sets the Bar object.  The Bar object contains properties specific to Bar charts"),
		RefreshProperties(RefreshProperties.Repaint),
		XmlAttribute()
		]
		public Bar Bar
		{
			get{ return _bar; }
			set
			{
				if(value.Group == null)
					value.Group = this;
				_bar = value;
				this.NotifyChanges();
			}
		}
		[Browsable(false),EditorBrowsable(EditorBrowsableState.Never)]
		public bool ShouldSerializeBar()
		{
			return(_bar != null && !_bar.HasSpecialRendering);
		}

        /// <summary>
        /// Get or sets the Histogram object. The Histogram object contains properties specific to Histogram charts.
        /// </summary>
		[
		LocalizedDescription("Get or sets the Histogram object. The Histogram object contains properties specific to Histogram charts."),
		RefreshProperties(RefreshProperties.Repaint),
		]
		public Histogram Histogram
		{
			get{ return _histogram; }
			set
			{
				if(value.Group == null)
					value.Group = this;
				_histogram = value;
				this.NotifyChanges();
			}
		}
		[Browsable(false),EditorBrowsable(EditorBrowsableState.Never)]
		public bool ShouldSerializeHistogram()
		{
			return(_histogram != null && !_histogram.HasSpecialRendering);
		}

		/// <summary>
		/// Get or sets the Gantt object. The Gantt object contains properties specific to Gantt charts.
		/// </summary>
		[
		LocalizedDescription("Get or sets the Gantt object. The Gantt object contains properties specific to Gantt charts."),
		RefreshProperties(RefreshProperties.Repaint),
		XmlAttribute()
		]
		public Gantt Gantt
		{
			get{ return _gantt; }
			set
			{
				if(value.Group == null)
					value.Group = this;
				_gantt = value;
				this.NotifyChanges();
			}
		}

		[Browsable(false),EditorBrowsable(EditorBrowsableState.Never)]
		public bool ShouldSerializeGantt()
		{
			return(_gantt != null && !_gantt.HasSpecialRendering);
		}

        /// <summary>
        /// Get or sets the HiLoData object.  The HiLoData object contains properties specific to Hi-Lo chart types, including Hi-Lo, Hi-Lo-Open-Close and Candle charts
        /// </summary>
		[
		LocalizedDescription("Get or sets the HiLoData object.  The HiLoData object contains properties specific to Hi-Lo chart types, including Hi-Lo, Hi-Lo-Open-Close and Candle charts"),
		RefreshProperties(RefreshProperties.Repaint),
		XmlAttribute()
		]
		public HiLoData HiLoData
		{
			get{ return _hiloData; }
			set
			{
				if(value.Group == null)
					value.Group = this;
				_hiloData = value;
				this.NotifyChanges();
			}
		}
		[Browsable(false),EditorBrowsable(EditorBrowsableState.Never)]
		public bool ShouldSerializeHiLoData()
		{
			return(_hiloData != null && !_hiloData.HasSpecialRendering);
		}

        /// <summary>
        /// Get or sets the Bubble object.  The Bubble object contains properties specific to Bubble charts
        /// </summary>
		[
		LocalizedDescription("Get or sets the Bubble object.  The Bubble object contains properties specific to Bubble charts"),
		RefreshProperties(RefreshProperties.Repaint),
		XmlAttribute()
		]
		public Bubble Bubble
		{
			get{ return _bubble; }
			set
			{
				if(value.Group == null)
					value.Group = this;
				_bubble = value;
				this.NotifyChanges();
			}
		}
		[Browsable(false),EditorBrowsable(EditorBrowsableState.Never)]
		public bool ShouldSerializeBubble()
		{
			return(_bubble != null && !_bubble.HasSpecialRendering);
		}

        /// <summary>
        /// Get or sets the Polar object.  The Polar object contains properties specific to Polar charts
        /// </summary>
		[
		LocalizedDescription("Get or sets the Polar object.  The Polar object contains properties specific to Polar charts"),
		RefreshProperties(RefreshProperties.Repaint),
		XmlAttribute()
		]
		public Polar Polar
		{
			get{ return _polar; }
			set
			{
				if(value.Group == null)
					value.Group = this;
				_polar = value;
				this.NotifyChanges();
			}
		}
		[Browsable(false),EditorBrowsable(EditorBrowsableState.Never)]
		public bool ShouldSerializePolar()
		{
			return(_polar != null && !_polar.HasSpecialRendering);
		}

        /// <summary>
        /// Get or sets the Radar object.  The Radar object contains properties specific to Radar charts
        /// </summary>
		[
		LocalizedDescription("Get or sets the Radar object.  The Radar object contains properties specific to Radar charts"),
		RefreshProperties(RefreshProperties.Repaint),
		XmlAttribute()
		]
		public Radar Radar
		{
			get{ return _radar; }
			set
			{
				if(value.Group == null)
					value.Group = this;
				_radar = value;
				this.NotifyChanges();
			}
		}
		[Browsable(false),EditorBrowsable(EditorBrowsableState.Never)]
		public bool ShouldSerializeRadar()
		{
			return(_radar != null && !_radar.HasSpecialRendering);
		}

		/// <summary>
		/// Converts the given pixel coordinates to the appropriate chart data coordinates when 
		/// the passed pixel coordinate is the plot area.  If the coordinate given is outside the
		/// plot area, this function returns false.
		/// </summary>
		/// <param name="XCoord">The x pixel coordinate</param>
		/// <param name="YCoord">The y pixel coordinate</param>
		/// <param name="XDataCoord">[out] The coorsponding x axis data</param>
		/// <param name="YDataCoord">[out] The corresponding y axis data</param>
		/// <returns>Returns true if the conversion is successful.  If false, the data values are not valid</returns>
		public bool CoordToDataCoord(int XCoord, int YCoord, ref float XDataCoord, ref float YDataCoord)
		{
			// The incoming values are only seeds. The double overload overwrites them before they
			// are read.
			double dblX = XDataCoord;
			double dblY = YDataCoord;
			if(this.CoordToDataCoord(XCoord, YCoord, ref dblX, ref dblY))
			{
				XDataCoord = (float)dblX;
				YDataCoord = (float)dblY;
				return true;
			}
			else
				return false;
		}
		/// <summary>
		/// Converts the given pixel coordinates to the appropriate chart data coordinates when 
		/// the passed pixel coordinate is the plot area.  If the coordinate given is outside the
		/// plot area, this function returns false.
		/// </summary>
		/// <param name="XCoord">The specified pixel x coordinate</param>
		/// <param name="YCoord">The specified pixel y coordinate</param>
		/// <param name="XDataCoord">[out] The corresponding chart data x coordinate</param>
		/// <param name="YDataCoord">[out] The corresponding chart data y coordinate</param>
		/// <remarks>You can read <paramref name="XDataCoord" />and <paramref name="YDataCoord" /> after
		/// calling this method to return the coordinate values.
		/// </remarks>
		/// <returns>Returns true if the conversion is successful.  Otherwise false.</returns>
		public bool CoordToDataCoord(int XCoord, int YCoord, ref double XDataCoord, ref double YDataCoord)
		{
			if(this.Plot == null)
			{
				// MinValue marks a failed conversion. Callers must check the return value, not the
				// outputs.
				XDataCoord = double.MinValue;
				YDataCoord = double.MinValue;
				return false;
			}
			DataPoint pt = this.Plot.GetCoordAt(XCoord, YCoord);
			XDataCoord = pt.X;
			YDataCoord = pt.Y;
			return true;
		}

		/// <summary>
		/// Converts the specified chart data coordinate to the corresponding pixel location, if the
		/// coordinate falls within the plot area.  If the coordinate is outside the plot area, the routine
		/// returns false.
		/// </summary>
		/// <param name="XDataCoord">The x axis point</param>
		/// <param name="YDataCoord">The y axis point</param>
		/// <param name="XCoord">[out] The x pixel coordinate corresponding to the data point specified</param>
		/// <param name="YCoord">[out] The y pixel coordinate corresponding to the data point specified</param>
		/// <returns>Returns true if the conversion is successful.  If false, the pixel values
		/// are invalid</returns>
		public bool DataCoordToCoord(double XDataCoord, double YDataCoord, ref int XCoord, ref int YCoord)
		{
			// NaN or a missing plot gives -1, -1 and false.
			if(Plot == null || double.IsNaN(XDataCoord) || double.IsNaN(YDataCoord))
			{
				XCoord = -1;
				YCoord = -1;
				return false;
			}
			Point pt = Plot.GetPixelAt(XDataCoord, YDataCoord);
			XCoord = pt.X;
			YCoord = pt.Y;
			ChartPointMapper mapper = Plot as ChartPointMapper;
			if(mapper != null)
			{
				// Pixels are written even when this returns false. On a log axis, values of 0 or
				// less have no position, so those pixels must not be used.
				if(XDataCoord <= 0d && mapper.XAxis != null && mapper.XAxis.IsLogarithmic)
					return false;
				if(YDataCoord <= 0d && mapper.YAxis != null && mapper.YAxis.IsLogarithmic)
					return false;
			}
			return true;
		}
		/// <summary>
		/// Converts the specified chart data coordinate to the corresponding pixel location, if the
		/// coordinate falls within the plot area.  If the coordinate is outside the plot area, the routine
		/// returns false.
		/// </summary>
		/// <param name="XDataCoord">The x axis point</param>
		/// <param name="YDataCoord">The y axis point</param>
		/// <param name="XCoord">[out] The x pixel coordinate corresponding to the data point specified</param>
		/// <param name="YCoord">[out] The y pixel coordinate corresponding to the data point specified</param>
		/// <remarks>You can read <paramref name="XCoord" />and <paramref name="YCoord" /> after
		/// calling this method to return the pixel coordinate values.</remarks>
		/// <returns>Returns true if the conversion is successful.  Otherwise false.</returns>
		public bool DataCoordToCoord(double XDataCoord, double YDataCoord, ref float XCoord, ref float YCoord)
		{
			if(Plot == null || double.IsNaN(XDataCoord) || double.IsNaN(YDataCoord))
			{
				XCoord = -1f;
				YCoord = -1f;
				return false;
			}
			// Here the log checks run before any output is written, so on false the outputs keep
			// the caller's values. The mapper path gives sub-pixel precision.
			ChartPointMapper mapper = Plot as ChartPointMapper;
			if(mapper != null)
			{
				if(XDataCoord <= 0d && mapper.XAxis != null && mapper.XAxis.IsLogarithmic)
					return false;
				if(YDataCoord <= 0d && mapper.YAxis != null && mapper.YAxis.IsLogarithmic)
					return false;
				PointF pt = mapper.ToPointF(XDataCoord, YDataCoord);
				XCoord = pt.X;
				YCoord = pt.Y;
			}
			else
			{
				Point pt = Plot.GetPixelAt(XDataCoord, YDataCoord);
				XCoord = pt.X;
				YCoord = pt.Y;
			}
			return true;
		}
		/// <summary>
		/// Determines the data index of the point, bar, slice, run, etc. of the chart at the
		/// specified pixel coordinates.  If no valid data point is at the coordinate, the distance
		/// between the coordinate and the closest data point to the specified coordinate is returned.
		/// </summary>
		/// <param name="XCoord">The x pixel coordinate</param>
		/// <param name="YCoord">The y pixel coordinate</param>
		/// <param name="focus">CoordinateFocusEnum (which axis to search on) when calculating distance</param>
		/// <param name="SeriesIndex">[out] The returned data series index</param>
		/// <param name="PointIndex">[out] The returned data point index</param>
		/// <param name="Distance">[out] The returned distance from the specified coordinate and the closest
		/// data point in pixels</param>
		/// <returns>Returns true if the point is actually on a datapoint in this group.  Otherwise, false.</returns>
		public bool CoordToDataIndex(int XCoord, int YCoord, CoordinateFocusEnum focus, ref int SeriesIndex, ref int PointIndex, ref int Distance)
		{
			// SeriesIndex is cleared even when a plot exists, so HitTestFocus always starts from
			// -1.
			SeriesIndex = -1;
			if(Plot == null)
			{
				PointIndex = -1;
				Distance = -1;
				return false;
			}
			return Plot.HitTestFocus(XCoord, YCoord, focus, ref SeriesIndex, out PointIndex, out Distance);
		}
		/// <summary>
		/// Converts the specified data index (as given by PointIndex, SeriesIndex properties of the ChartDataSeries object)
		/// to the appropriate pixel coordinate.  If the point lies outside a visible portion of the chart, the
		/// method returns false.  Note: When using this method for Bar charts, the coordinate returned
		/// is for the center of the bar.
		/// </summary>
		/// <param name="SeriesIndex">The specified data series index</param>
		/// <param name="PointIndex">The specified data point index</param>
		/// <param name="XCoord">[out] The returned pixel x coordinate</param>
		/// <param name="YCoord">[out] The returned pixel y coordinate</param>
		/// <returns>Returns true if the conversion is successful.  Otherwise, the pixel
		/// coordinates returned are invalid.</returns>
		public bool DataIndexToCoord(int SeriesIndex, int PointIndex, ref int XCoord, ref int YCoord)
		{
			if(Plot == null)
			{
				XCoord = -1;
				YCoord = -1;
				return false;
			}
			Point pt = Plot.GetPixelPosition(SeriesIndex, PointIndex);
			XCoord = pt.X;
			YCoord = pt.Y;
			return true;
		}
		/// <summary>
		/// Gets the bounding <see cref="Rectangle" /> of the specified 
		/// data point index(as given by PointIndex, SeriesIndex). If the point lies outside of the visible
		/// portion of the chart, empty rectangle will be returned.
		/// </summary>
		/// <param name="SeriesIndex">The specified data series index</param>
		/// <param name="PointIndex">The specified data point index</param>
		/// <returns>A rectangle if the point exists. Otherwise, empty rectangle is returned.</returns>
		public Rectangle DataIndexToRect(int SeriesIndex, int PointIndex)
		{
			Rectangle r = Rectangle.Empty;
			if(Plot != null)
				r = Rectangle.Round(Plot.GetSymbolBounds(SeriesIndex, PointIndex));
			return r;
		}

		internal RectangleF GetDataRect(int seriesIndex, int pointIndex)
		{
			RectangleF rf = RectangleF.Empty;
			if(Plot != null)
				rf = Plot.GetSymbolBounds(seriesIndex, pointIndex);
			return rf;
		}

		/// <summary>
		/// Gets the drawing order of this <see cref="ChartGroup" />
		/// </summary>
		[
		System.ComponentModel.Browsable(false),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
		RefreshProperties(RefreshProperties.All)
		]
		public int DrawingOrder
		{
			// The position in the collection is the drawing order, with 0 as the foreground.
			// Setting a value outside range clamps it to the nearest end through MoveGroup.
			get{ return _groups.ChartGroupsCollection.IndexOfGroup(this); }
			set
			{
				NotifyCacheReset();
				_groups.ChartGroupsCollection.MoveGroup(this, value);
			}
		}

        /// <summary>
        /// Gets or sets whether figures drawn should be outlined in the PlotArea ForeColor.  Such figures include Bars, Pies, Areas, etc.
        /// </summary>
		[
		LocalizedDescription("Gets or sets whether figures drawn should be outlined in the PlotArea ForeColor.  Such figures include Bars, Pies, Areas, etc."),
		RefreshProperties(RefreshProperties.Repaint),
		DefaultValue(true),
		XmlAttribute()
		]
		public bool ShowOutline
		{
			get { return showOutline; }
			set 
			{
				showOutline = value;
				this.NotifyChanges();
			}
		}

        /// <summary>
        /// Gets or sets a color override when figure outlines are drawn.  By default, outlines are drawn in the PlotArea ForeColor.  Such figures include Bars, Pies, Areas, etc.
        /// </summary>
		[
		LocalizedDescription("Gets or sets a color override when figure outlines are drawn.  By default, outlines are drawn in the PlotArea ForeColor.  Such figures include Bars, Pies, Areas, etc."),
		RefreshProperties(RefreshProperties.Repaint),
		DefaultValue(typeof(Color),""),
		XmlAttribute()
		]
		public Color OutlineColor
		{
			get { return outlineColor; }
			set 
			{
				outlineColor = value; 
				this.NotifyChanges();
			}
		}

		/// <summary>
		/// Color.Empty means the outline falls back to the PlotArea ForeColor.
		/// </summary>
		public void ResetOutlineColor()
		{
			outlineColor = Color.Empty;
			this.NotifyChanges();
		}

        /// <summary>
        /// Gets or sets whether the series order in legend is reversed for this group.
        /// </summary>
        [
		LocalizedDescription("Gets or sets whether the series order in legend is reversed for this group."),
		RefreshProperties(RefreshProperties.Repaint),
		DefaultValue(false),
		XmlAttribute()
		]
		public bool LegendReversed
		{
			get { return _bLegendReversed; }
			set 
			{
				_bLegendReversed = value;
				this.NotifyChanges();
			}
		}

        internal ChartSeriesRenderer Plot
        {
            get { return plotEngine; }
            set { plotEngine = value; }
        }

        /// <summary>
        /// 3D applies only to the listed types, and only when the group has at least one series.
        /// Other types, and empty groups, never draw in 3D.
        /// </summary>
        internal bool Is3DActive
		{
			get
			{ 
				if(m_chartType == Chart2DTypeEnum.XYPlot || m_chartType == Chart2DTypeEnum.Step || m_chartType == Chart2DTypeEnum.Histogram
					|| m_chartType == Chart2DTypeEnum.Bar || m_chartType == Chart2DTypeEnum.Area || m_chartType == Chart2DTypeEnum.Gantt)
				{
					if(this.ChartData.SeriesList.Count!=0)
						return _bUse3D;
				}
				return false;
			}
		}

		public bool CoordToSeriesIndex(int XCoord, int YCoord, PlotElementEnum element, ref int SeriesIndex, ref int Distance)
		{
			SeriesIndex = -1;
			if(Plot == null)
			{
				Distance = -1;
				return false;
			}
			if(element == PlotElementEnum.Points)
			{
				// Only the series index is returned, so the point index found by the hit test is
				// discarded.
				int pt = -1;
				return Plot.HitTestFocus(XCoord, YCoord, CoordinateFocusEnum.XandYCoord, ref SeriesIndex, out pt, out Distance);
			}
			else
			{
				return Plot.HitTest(XCoord, YCoord, ref SeriesIndex, out Distance);
			}
		}
		public bool CoordToPointIndex(int XCoord, int YCoord, PlotElementEnum element, int SeriesIndex, ref int PointIndex, ref int Distance)
		{
			// The series must be a valid index into this group's list. Otherwise Distance is -1
			// and PointIndex is left unchanged.
			if(Plot == null || SeriesIndex < 0 || SeriesIndex >= this.ChartData.SeriesList.Count)
			{
				Distance = -1;
				return false;
			}
			if(element == PlotElementEnum.Points)
			{
				return Plot.HitTestFocus(XCoord, YCoord, CoordinateFocusEnum.XandYCoord, ref SeriesIndex, out PointIndex, out Distance);
			}
			else
			{
				return Plot.HitTest(XCoord, YCoord, ref SeriesIndex, out Distance);
			}
		}

		/// <summary>
		/// Dropping layoutHelper forces the chart area to recompute its layout on the next paint.
		/// </summary>
		private void NotifyCacheReset()
		{
			if(this.Chart != null && this.Chart.ChartAreaCore != null)
				this.Chart.ChartAreaCore.layoutHelper = null;
		}

		/// <summary>
		/// Each series is cleared and then told it changed, so dependent caches rebuild from the
		/// raw data.
		/// </summary>
		internal void ResetSeriesData()
		{
			if(this.ChartData != null && this.ChartData.SeriesList != null && this.ChartData.SeriesList.Count > 0)
			{
				foreach(ChartDataSeries ds in this.ChartData.SeriesList)
				{
					ds.IntervalCache = null;
					ds.OnDataSeriesChanged(new ChartDataSeriesEventArgs());
				}
			}
		}
	}// end of ChartGroup
}

#region ChartGroupSnapshot
/// <summary>
/// Copies the group references in their current order, so later moves do not change the snapshot.
/// The groups themselves are shared, not cloned.
/// </summary>
internal class ChartGroupSnapshot : System.Collections.CollectionBase
{
	internal ChartGroupSnapshot(){}
	internal ChartGroupSnapshot(C1.Win.C1Chart.ChartGroupsCollection groups)
	{
		foreach(C1.Win.C1Chart.ChartGroup cg in groups)
			InnerList.Add(cg);
	}

    [System.Runtime.CompilerServices.IndexerName("Item")]
	public C1.Win.C1Chart.ChartGroup this[int index]
	{
		get{	return (C1.Win.C1Chart.ChartGroup)this.InnerList[index];	}
	}
}
#endregion
