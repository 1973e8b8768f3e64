using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Drawing.Printing;
using System.Data;
using System.Windows.Forms;

using C1.Win.Chart.Interaction;
using System.Collections.ObjectModel;
using C1.Win.Chart.Localization;
using System.Collections.Specialized;
using System.Linq;
using System.Reflection;
using System.Dynamic;
using C1.Chart;
using C1.Util.Licensing;
using System.Collections;


namespace C1.Win.Chart
{
	/// <summary>
	/// Represents the control used to view data in the form of a diagram or plot.
	/// </summary>
	[C1AboutName("C1.Win.Chart.FlexChart")]
	[C1Description("FlexChart", "Represents a charting control that provides a powerful and flexible way to visualize data.")]
	[ToolboxBitmap(typeof(FlexChart), "FlexChart.png")]
	[Designer(typeof(Design.FlexChartDesigner))]
	[ToolboxItem(true)]
	[LicenseProvider()]
	public class FlexChart : FlexChartBase, IChart, ISupportInitialize, ISupportCustomRenderEngine, IHitTester, AnimatedChart
	{
		private RenderMode _renderMode;
		private ChartType _chartType;
		private Stacking _stacking;
		private bool _rotated;
		private bool _axesOnTop = false;
		private Padding _plotMargin = Padding.Empty;
		private string _binding = "";
		private string _bindingX = "";
		private string _dataMember = "";
		private object _dataSource;
		private Rectangle _rect2 = Rectangle.Empty;

		private Axis _axisX = new Axis() { AxisType = AxisType.X, Position = Position.Bottom };
		private Axis _axisY = new Axis() { AxisType = AxisType.Y, Position = Position.Left };
		private SeriesCollection _df = new SeriesCollection();
		private GdiRenderEngine _renderEngine = new GdiRenderEngine();
		private ObservableCollection<PlotArea> _plotAreas = new ObservableCollection<PlotArea>();
		private ChartOptions _options;
		private DataLabel _dataLabel;
		private C1.Chart.ChartRenderer _renderer;

		private ChartAnimator _d3Animation;
		private bool _rendering;
		private LineMarker _lineMarker;
		private bool _enableTooltip = true;
		private Series _selSeries = null;
		private bool _hasRangeSelector = false;
		private ObservableCollection<IBehavior> _behaviors = null;
		private List<IBehavior> _attachedBehaviors = new List<IBehavior>();

		private ICustomRenderEngine _customEngine;
		private System.Windows.Forms.Timer _timer;
		private IContainer components;

		private BufferedRenderEngine _bitmapRenderer = null;

		/// <summary>
		/// Initializes a new instance of the <see cref="FlexChart"/> class.
		/// </summary>
		public FlexChart() : base()
		{
			InitializeComponent();

			Margin = new Padding(10);
			C1.Util.Licensing.ProviderInfo.Validate(typeof(FlexChart), this);

			_axisX.MajorGrid = false;
			_axisX.Chart = this;
			_axisX.ChartType = ChartType;

			_axisY.AxisLine = false;
			_axisY.MajorGrid = true;
			_axisY.MajorTickMarks = TickMark.None;
			_axisY.Chart = this;
			_axisY.ChartType = ChartType;

			_dataLabel = new DataLabel(this, LabelPosition.None, null);
			_options = new ChartOptions(this);

			// If the buffered engine cannot be created, the field stays null and DirectX painting
			// is skipped (see OnPaintChartDx).
			try
			{
				_bitmapRenderer = new BufferedRenderEngine(this);
			}
			catch { }

			_df.CollectionChanged += Series_CollectionChanged;

			// The renderer is created after the axes, labels and options exist, and the same
			// instance is shared with the base class.
			base.Renderer = _renderer = CreateChartRenderer();
			_d3Animation = new ChartAnimator(this);
		}

		/// <summary>
		/// Gets or sets the string containing comma-separated names of the 
		/// properties that contain Y values for the series.
		/// </summary>
		[C1Category("Data")]
		[DefaultValue("")]
		[C1Description("FlexChart.Binding", "Gets or sets the name of the property that contains Y values for the series.")]
		public string Binding
		{
			get { return _binding; }
			set
			{
				if (_binding != value)
				{
					_binding = value;
					Rebind();
				}
			}
		}

		/// <summary>
		/// Gets or sets the name of the property that contains X values for the series.
		/// </summary>
		[C1Category("Data")]
		[DefaultValue("")]
		[C1Description("FlexChart.BindingX", "Gets or sets the name of the property that contains X values for the series.")]
		public string BindingX
		{
			get { return _bindingX; }
			set
			{
				if (_bindingX != value)
				{
					_bindingX = value;
					Rebind();
				}
			}
		}

		/// <summary>
		/// Gets or sets the name, if any, of the table or list in the DataSource 
		/// to bind to but which is not directly visible.
		/// </summary>
		[C1Category("Data")]
		[DefaultValue("")]
		[Editor("System.Windows.Forms.Design.DataMemberListEditor, System.Design", typeof(System.Drawing.Design.UITypeEditor))]
		[C1Description("FlexChart.DataMember", "Gets or sets the name of the DataMember, if any, for the DataSource.")]
		public string DataMember
		{
			get { return _dataMember; }
			set
			{
				if (_dataMember != value)
				{
					_dataMember = value;
					Rebind();
				}
			}
		}

		/// <summary>
		/// Gets or sets the collection of objects that contains the series data.
		/// </summary>
		[C1Category("Data")]
		[DefaultValue(null)]
		[AttributeProvider(typeof(IListSource))]
		[TypeConverter("System.Windows.Forms.Design.DataSourceConverter, System.Design")]
		[C1Description("FlexChart.DataSource", "Gets or sets the collection of objects that contains the series data.")]
		public object DataSource
		{
			get { return _dataSource; }
			set
			{
				if (_dataSource != value)
				{
					// Bind(false) must run before the field changes, because Bind reads DataSource
					// to find the items to detach from.
					Bind(false);
					var inc = _dataSource as INotifyCollectionChanged;
					if (inc != null) inc.CollectionChanged -= DataSource_CollectionChanged;
					var ibl = _dataSource as IBindingList;
					if (ibl != null) ibl.ListChanged -= DataSource_ListChanged;

					_dataSource = value;

					inc = _dataSource as INotifyCollectionChanged;
					if (inc != null) inc.CollectionChanged += DataSource_CollectionChanged;
					ibl = _dataSource as IBindingList;
					if (ibl != null) ibl.ListChanged += DataSource_ListChanged;
					// Series are rebound before item handlers are attached to the new source.
					Rebind();
					Bind(true);
				}
			}
		}

		private void DataSource_ListChanged(object sender, ListChangedEventArgs e)
		{
			InvalidateCachedValues();
			Redraw();
		}

		private void Bind(bool bind)
		{
			if (DataSource is IList)
			{
				IList list = DataSource as IList;
				// Only the first item is tested for INotifyPropertyChanged. An empty list attaches
				// nothing. Handlers are attached only to the items present when DataSource is
				// assigned.
				if (list.Count > 0 && list[0] is INotifyPropertyChanged)
				{
					if (bind)
					{
						foreach (var item in list)
						{
							((INotifyPropertyChanged)item).PropertyChanged += FlexChart_PropertyChanged;
						}
					}
					else
					{
						foreach (var item in list)
						{
							((INotifyPropertyChanged)item).PropertyChanged -= FlexChart_PropertyChanged;
						}
					}
				}
			}
		}

		private void FlexChart_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			// Any item property change rebinds every series before each series handles the change.
			Rebind();
			for (int i = 0; i < Series.Count; i++)
			{
				Series[i].HandleItemPropertyChanged(sender, e);
			}
		}

		/// <summary>
		/// Gets or sets the binding mode for the chart.
		/// </summary>
		[C1Category("Data")]
		[DefaultValue(BindingMode.NotSet)]
		[C1Description("FlexChart.BindingMode", "Gets or sets the binding mode.")]
		public BindingMode BindingMode { get; set; }

		/// <summary>
		/// Reapplies data source changes.
		/// </summary>
		public virtual void Rebind()
		{
			for (int i = 0; i < Series.Count; i++)
			{
				Series[i].Rebind();
			}
		}

		/// <summary>
		/// Gets the main chart x-axis. 
		/// </summary>
		[C1Description("FlexChart.AxisX", "Gets the main chart x-axis.")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public Axis AxisX
		{
			get { return _axisX; }
		}

		/// <summary>
		/// Gets the main chart y-axis. 
		/// </summary>
		[C1Description("FlexChart.AxisY", "Gets the main chart y-axis.")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public Axis AxisY
		{
			get { return _axisY; }
		}

		/// <summary>
		/// Gets the list of the series.
		/// </summary>
		[C1Description("FlexChart.Series", "Gets the list of the series.")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		[Editor(typeof(Design.SeriesCollectionEditor), typeof(System.Drawing.Design.UITypeEditor))]
		public IList<Series> Series
		{
			get { return _df; }
		}

		/// <summary>
		/// Gets or sets the type of data stacking.
		/// </summary>
		[C1Description("FlexChart.Stacking", "Gets or sets the data stacking.")]
		[DefaultValue(Stacking.None)]
		public virtual Stacking Stacking
		{
			get { return _stacking; }
			set
			{
				if (_stacking != value)
				{
					_stacking = value;
					Redraw();
				}
			}
		}

		/// <summary>
		/// Gets or sets chart type.
		/// </summary>
		[C1Description("FlexRadar.ChartType", "Gets or sets chart type.")]
		[DefaultValue(ChartType.Column)]
		public ChartType ChartType
		{
			get { return _chartType; }
			set
			{
				if (_chartType != value)
				{
					_chartType = value;
					// The main axes always carry the chart's current type.
					_axisY.ChartType = _axisX.ChartType = value;
					Redraw();
				}
			}
		}

		/// <summary>
		/// Gets or sets the render mode.
		/// </summary>
		[C1Description("FlexChart.RenderMode", "Gets or sets the render mode.")]
		[DefaultValue(RenderMode.Default)]
		public RenderMode RenderMode
		{
			get { return _renderMode; }
			set
			{
				if (_renderMode != value)
				{
					_renderMode = value;
					// The buffered engine draws into its own surface, so WinForms double buffering
					// is turned off only in DirectX mode.
					SetStyle(ControlStyles.OptimizedDoubleBuffer, _renderMode != RenderMode.DirectX);
					Redraw();
				}
			}
		}

		/// <summary>
		/// Gets or sets a value indicating whether to flip the axes so that X is vertical and Y is horizontal.
		/// </summary>
		[C1Description("FlexChart.Rotated", "Gets or sets a value indicating whether to flip the axes so that X is vertical and Y is horizontal.")]
		[DefaultValue(false)]
		public bool Rotated
		{
			get { return _rotated; }
			set
			{
				if (_rotated != value)
				{
					_rotated = value;
					// Cached label layouts are discarded so they are recomputed for the new axis
					// orientation.
					AxisX.LabelLayout?.Invalidate();
					AxisY.LabelLayout?.Invalidate();
					Redraw();
				}
			}
		}

		/// <summary>
		/// Gets or sets a value indicating whether clicking legend items toggles 
		/// the series visibility in the chart.
		/// </summary>
		[C1Description("FlexChart.LegendToggle", "Gets or sets a value indicating whether clicking legend items toggles the series visibility in the chart.")]
		[DefaultValue(false)]
		public bool LegendToggle { get; set; }

		/// <summary>
		/// Gets or sets a value indicating whether the chart axes are drawing on the top of data.
		/// </summary>
		[C1Description("FlexChart.AxesOnTop", "Gets or sets a value indicating whether the chart axes are drawing on the top of data.")]
		[DefaultValue(false)]
		public bool AxesOnTop
		{
			get { return _axesOnTop; }
			set
			{
				if (_axesOnTop != value)
				{
					_axesOnTop = value;
					Redraw();
				}
			}
		}

		/// <summary>
		/// Gets the chart data label.
		/// </summary>
		[C1Description("FlexChart.DataLabel", "Gets the chart data label.")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public DataLabel DataLabel
		{
			get { return _dataLabel; }
		}


		/// <summary>
		/// Returns the option settings for the chart.
		/// </summary>
		[C1Description("FlexChart.Options", "Gets various chart options.")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public ChartOptions Options
		{
			get { return _options; }
		}

		/// <summary>
		/// Indicates the margin between the plot rectangle and the bounding rectangle for the plot data.
		/// </summary>
		[C1Description("FlexChart.PlotMargin", "Gets or sets the plot area margin.")]
		public Padding PlotMargin
		{
			get { return this._plotMargin; }
			set
			{
				if (_plotMargin != value)
				{
					_plotMargin = value;
					Redraw();
				}
			}
		}

		/// <summary>
		/// Returns the plot area rectangle - rectangle inside the chart axes.
		/// </summary>
		[C1Description("FlexChart.PlotRect", "Returns plot area rectangle (rectangle inside chart axes).")]
		[Browsable(false)]
		public RectangleF PlotRect
		{
			get
			{
				var r = _renderer.PlotRect;
				return new RectangleF((float)r.Left, (float)r.Top, (float)r.Width, (float)r.Height);
			}
		}

		/// <summary>
		/// Gets or set the selected series.
		/// </summary>
		[C1Description("FlexChart.SelectedSeries", "Gets or set the selected series.")]
		[Browsable(false)]
		public Series SelectedSeries
		{
			get { return _selSeries; }
			set
			{
				// The selection is compared by reference, so an equal but distinct series still
				// counts as a change.
				if ((object)_selSeries != (object)value)
				{
					_selSeries = value;
					Redraw();
				}
			}
		}

		/// <summary>
		/// Gets the chart plot areas collection.
		/// </summary>
		[C1Description("FlexChart.PlotAreas", "Gets the chart plot areas collection.")]
		public ObservableCollection<PlotArea> PlotAreas
		{
			get { return _plotAreas; }
		}

		/// <summary>
		/// The collection of FlexChart behaviors.
		/// </summary>
		public ObservableCollection<IBehavior> Behaviors
		{
			get
			{
				// The collection and its handler are created on first access.
				if (_behaviors == null)
				{
					_behaviors = new ObservableCollection<IBehavior>();
					_behaviors.CollectionChanged += _Behaviors_CollectionChanged;
				}
				return _behaviors;
			}
		}

		/// <summary>
		/// Fires when chart series visibility was changed.
		/// </summary>
		[C1Description("FlexChart.SeriesVisibilityChanged", "Fires when chart series visibility was changed.")]
		public event EventHandler<SeriesEventArgs> SeriesVisibilityChanged;

		/// <summary>
		/// This is the method that tests whether a point (pt) lies over some chart data or axis element, and returns related information such as the chart element at that point, the axis and series indices, etc.
		/// </summary>
		/// <param name="pt">The test point location in pixels</param>
		/// <returns>The information about the tested element.</returns>
		public override HitTestInfo HitTest(Point pt)
		{
			return _renderer.HitTest(new _Point(pt.X, pt.Y), false);
		}

		/// <summary>
		/// This is the method that tests whether a point (pt) lies over some chart data or axis element, and returns related information such as the chart element at that point, the axis and series indices, etc.
		/// </summary>
		/// <param name="pt">Test point location in pixels</param>
		/// <param name="testLines">Indicates whether to test for line hits in pie or waterfall charts</param>
		/// <returns>The information about the tested element.</returns>
		public HitTestInfo HitTest(Point pt, bool testLines)
		{
			return _renderer.HitTest(new _Point(pt.X, pt.Y), testLines);
		}

		/// <summary>
		/// HitTest with data range demand.
		/// </summary>
		/// <param name="pt">Test point location in pixels</param>
		/// <param name="options">Specifying to get max/min x and/or max/min y of the data</param>
		/// <param name="seriesIndex">Index of the series to limit the demanded data to</param>
		/// <returns>The information about the tested element</returns>
		public HitTestInfo HitTest(Point pt, MeasureOption options, int seriesIndex = -1)
		{
			var p = new _Point(pt.X, pt.Y);
			switch (options)
			{
				case MeasureOption.X:
					// NaN in one coordinate limits the measurement to the other axis. For example,
					// MeasureOption.X keeps only the pixel X.
					p.Y = double.NaN;
					break;
				case MeasureOption.Y:
					p.X = double.NaN;
					break;
				default:
					break;
			}

			// A negative seriesIndex tests all series.
			if (seriesIndex >= 0)
				return _renderer.HitTest(p, seriesIndex);
			else
				return _renderer.HitTest(p, false);
		}

		#region Data <-> Pixel transform
		/// <summary>
		/// Converts pixel coordinates to data coordinates
		/// </summary>
		/// <param name="pt">The pixel coordinates.</param>
		/// <returns>The data coordinates.</returns>
		public PointF PointToData(PointF pt)
		{
			// Only the main axes are used. Series with their own axes are not taken into account.
			var x = AxisX.ConvertBack(pt.X);
			var y = AxisY.ConvertBack(pt.Y);
			return new PointF((float)x, (float)y);
		}

		/// <summary>
		/// Converts data coordinates to pixel coordinates.
		/// </summary>
		/// <param name="pt">The data coordinates.</param>
		/// <returns>The pixel coordinates.</returns>
		public PointF DataToPoint(PointF pt)
		{
			var x = AxisX.Convert(pt.X);
			var y = AxisY.Convert(pt.Y);
			return new PointF((float)x, (float)y);
		}
		#endregion

		/// <summary>
		/// Returns the data range.
		/// </summary>
		/// <returns>The data rectangle.</returns>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public C1.Chart._Rect GetDataRange()
		{
			var r = (_renderer as C1.Chart.ChartRenderer).DataInfo;
			// Width and height are the spans of the data. For example, X from 2 to 10 gives a
			// width of 8.
			return new _Rect(r.getMinX(), r.getMinY(), r.getMaxX() - r.getMinX(), r.getMaxY() - r.getMinY());
		}

		/// <summary>
		/// Draws the chart in the specified Graphics at the specified position and scale.
		/// </summary>
		/// <param name="g">The Graphics object to draw.</param>
		/// <param name="pt">The location the chart is drawn.</param>
		/// <param name="sz">The size the chart is drawn.</param>
		public override void DrawChart(Graphics g, Point pt, Size sz)
		{

			base.DrawChart(g, pt, sz);

			// A visible line marker forces the control to repaint after the chart is drawn.
			if (_lineMarker != null && _lineMarker.Visible)
				Invalidate();
		}

		internal void SetLineMarker(LineMarker newLineMarker)
		{
			_lineMarker = newLineMarker;
		}

		#region IChart Members
		IAxis IChart.AxisX
		{
			get { return _axisX; }
		}

		IAxis IChart.AxisY
		{
			get { return _axisY; }
		}

		IDataLabel IChart.DataLabel
		{
			get { return _dataLabel; }
		}

		IList<C1.Chart.ISeries> IChart.Series
		{
			get { return _df.SeriesView; }
			set
			{
				// Existing series are cleared first, and only Series instances are added. A null
				// value leaves the chart empty. Each Add raises CollectionChanged and the redraw
				// it triggers.
				_df.Clear();
				if (value != null)
				{
					foreach (C1.Chart.ISeries item in value)
					{
						var series = item as Series;
						if (series != null)
							_df.Add(series);
					}
				}
			}
		}

		C1.Chart.ISeries IChart.SelectedSeries
		{
			get { return SelectedSeries; }
		}

		C1.Chart.ISeries IChart.CreateSeries() { return new Series(); }

		List<IAxis> IChart.GetAxes()
		{
			// The main axes come first. Series axes are added once and are given this chart as
			// owner. Provider axes are appended without a duplicate check.
			var axes = new List<IAxis>();
			axes.Add(_axisX);
			axes.Add(_axisY);
			for (int count = Series.Count, i = 0; i < count; i++)
			{
				var series = Series[i];
				var axisX = series.AxisX;
				if (axisX != null && !axes.Contains(axisX))
				{
					axes.Add(axisX);
					axisX.Chart = this;
				}
				var axisY = series.AxisY;
				if (axisY != null && !axes.Contains(axisY))
				{
					axes.Add(axisY);
					axisY.Chart = this;
				}
				var provider = series as IAxesProvider;
				if (provider != null)
				{
					var providerAxes = provider.GetAxes();
					if (providerAxes != null)
						axes.AddRange(providerAxes);
				}
			}
			return axes;
		}

		/// <summary>
		/// Renders chart on Graphics object using RenderEngine passed as first parameter.
		/// </summary>
		/// <param name="engine">Rendering engine to be used.</param>
		/// <param name="w">The width of the control.</param>
		/// <param name="h">The height of the control.</param>
		protected void Render(IRenderEngine engine, int w, int h)
		{
			_renderer.RenderChart(this, engine, w, h);
		}

		/// <summary>
		/// Renders control on Graphics object using RenderEngine passed as first parameter.
		/// </summary>
		/// <param name="engine">Rendering engine to be used.</param>
		/// <param name="x">The x-coordinate of the upper-left corner of the drawing area.</param>
		/// <param name="y">The y-coordinate of the upper-left corner of the drawing area.</param>
		/// <param name="w">The width of the control.</param>
		/// <param name="h">The height of the control.</param>
		protected void Render(IRenderEngine engine, int x, int y, int w, int h)
		{
			// Only this overload records the bounds returned by GetRenderBounds.
			_rect2 = new Rectangle(x, y, w, h);
			_renderer.RenderChart(this, engine, x, y, w, h);
		}

		/// <summary>
		/// Returns the rectangle occupied by the plot (in screen coordinates).
		/// </summary>
		_Rect IChart.GetPlotRect()
		{
			return _renderer.PlotRect;
		}


		bool IChart.IsRotated()
		{
			// Bar is inherently rotated, so Rotated flips it back. A Bar chart with Rotated true
			// is reported as not rotated.
			return ChartType != ChartType.Bar ? Rotated : !Rotated;
		}

		_Margin IChart.GetPlotMargin()
		{
			// Zero sides are passed as NaN, and an empty Padding makes all four NaN. For example,
			// Padding(0, 10, 0, 0) gives Left NaN, Top 10, Right NaN and Bottom NaN.
			if (PlotMargin == Padding.Empty) return new _Margin { Bottom = double.NaN, Left = double.NaN, Right = double.NaN, Top = double.NaN };
			return new _Margin
			{
				Bottom = (PlotMargin.Bottom == 0 ? double.NaN : PlotMargin.Bottom),
				Left = (PlotMargin.Left == 0 ? double.NaN : PlotMargin.Left),
				Right = (PlotMargin.Right == 0 ? double.NaN : PlotMargin.Right),
				Top = (PlotMargin.Top == 0 ? double.NaN : PlotMargin.Top)
			};
		}

		List<object> IChart.GetXItems()
		{
			return BuildXItems();
		}

		internal List<object> BuildXItems()
		{
			List<object> items = null;
			Series series = null;
			// The first series that uses the main axes, or has no axes of its own, supplies the X
			// items.
			foreach (var ss in Series)
			{
				if (ss.AxisX == AxisX && ss.AxisY == AxisY)
				{
					series = ss;
					break;
				}
				else if (ss.AxisX == null && ss.AxisY == null)
				{
					series = ss;
					break;
				}
			}

			var source = series != null && series.GroupState != null ? series.GroupState.Source : DataSource;

			// Group state takes precedence: the names of the first X group are returned, and no
			// binding is read.
			if (series != null && series.GroupState != null && series.GroupState.LabelGroups.Any())
			{
				return series.GroupState.LabelGroups[0].Select(p => (object)p.Name).ToList();
			}

			var bindingX = BindingX;
			// The chart's BindingX wins, and the chosen series' BindingX is the fallback.
			if (string.IsNullOrEmpty(bindingX) && series != null) bindingX = series.BindingX;

			// The result is null when there is no source or no X binding.
			if (source != null && !string.IsNullOrEmpty(bindingX))
			{
				items = new List<object>();
				var ds = source as System.Collections.IEnumerable;
				if (ds == null && source is IListSource)
				{
					ds = ((IListSource)source).GetList();
				}

				if (ds != null)
				{
					foreach (var row in ds)
					{
						object v = null;
						DataRowView dataRowView = row as DataRowView;
						if (dataRowView != null)
						{
							try
							{
								// An unknown column name yields null rather than an exception.
								v = dataRowView[bindingX];
							}
							catch
							{
								v = null;
							}
						}
						else
						{
							// Lookup order is a public property first, then dynamic members, then
							// DataUtils.
							var n = row.GetType().GetProperty(bindingX);
							if (n != null)
							{
								v = n.GetValue(row, null);
							}
							else if (row is IDynamicMetaObjectProvider meta)
							{
								v = C1.Chart.DataUtils.GetObject(row, bindingX, meta);
							}
							else
							{
								v = C1.Chart.DataUtils.GetValue(row, bindingX);
							}
						}

						// Only int, float and decimal are widened to double. Other types are kept
						// as they are.
						if (v is int || v is float || v is decimal)
						{
							v = Convert.ToDouble(v);
						}
						items.Add(v);
					}
				}

				var waterfall = Series.Where(s => s is IWaterfall).FirstOrDefault() as IWaterfall;
				// The waterfall series adjusts the list in place, while BoxPlotSettings may return
				// a replacement list.
				if (waterfall != null) waterfall.UpdateXItems(items);

				var funnel = Series.Where(s => s is BoxPlotSettings).FirstOrDefault() as BoxPlotSettings;
				if (funnel != null) items = funnel.UpdateXItems(items);
			}
			return items;
		}

		object IChart.GetOption(string key)
		{
			switch (key)
			{
				case "ClusterSize":
					return Options.ClusterSize;
				case "InterpolateNulls":
					return Options.InterpolateNulls;

				case "BubbleMinSize":
					return Options.BubbleMinSize;
				case "BubbleMaxSize":
					return Options.BubbleMaxSize;

				case "FunnelNeckWidth":
					return Options.FunnelNeckWidth;
				case "FunnelNeckHeight":
					return Options.FunnelNeckHeight;
				case "FunnelType":
					return Options.FunnelType;

				case "AxesOnTop":
					return AxesOnTop;

				case "HistogramCumulativeMode":
					return Options.HistogramCumulativeMode;
				case "HistogramBinWidth":
					return Options.HistogramBinWidth;
				case "HistogramNormalCurve":
					return Options.HistogramNormalCurve;
				case "HistogramAppearance":
					return Options.HistogramAppearance;

				default:
					// Unknown keys return null.
					return null;
			}
		}

		IList<C1.Chart.IPlotArea> IChart.GetPlotAreas()
		{
			return this._plotAreas.ToList<C1.Chart.IPlotArea>();
		}
		#endregion

		internal bool InteractionEnabled
		{
			get { return _enableTooltip; }
			set { _enableTooltip = value; }
		}

		#region Protected members
		/// <summary>
		/// Paints the background image specified in the BackgroundImage property.
		/// </summary>
		/// <param name="pe">A PaintEventArgs that contains the event data.</param>
		protected override void OnPaint(PaintEventArgs pe)
		{
			base.OnPaint(pe);
			OnPaintChart(pe);
		}

		/// <summary>
		/// Raises the System.Windows.Forms.Control.Paint event.
		/// </summary>
		/// <param name="pevent">A PaintEventArgs that contains the event data.</param>
		protected override void OnPaintBackground(PaintEventArgs pevent)
		{
			// With a custom engine or DirectX, the background is not painted here. OnPaintChartDx
			// fills BackColor and draws the background image itself.
			if (_customEngine != null || this.RenderMode == RenderMode.DirectX)
				return;

			base.OnPaintBackground(pevent);
		}

		/// <summary>
		/// Raises the System.Windows.Forms.Control.Paint event.
		/// </summary>
		/// <param name="pe">A PaintEventArgs that contains the event data.</param>
		protected virtual void OnPaintChart(PaintEventArgs pe)
		{
			if (_customEngine != null)
				return;

			ToolStrip toolStrip = null;
			Control ribbon = null;
			foreach (Control c in Controls)
			{
				if (c is ToolStrip)
					toolStrip = (ToolStrip)c;
				// The ribbon is matched by type name, so no reference to its assembly is needed.
				// If several ToolStrips are present, the last one found is used.
				if (c.GetType().FullName == "C1.Win.Ribbon.MellaRa")
					ribbon = c;
			}

			// Docked strips shrink the render rectangle, so the chart is not drawn under them.
			if (toolStrip != null || ribbon != null)
			{
				Rectangle rect = new Rectangle(0, 0, ClientSize.Width, ClientSize.Height);
				rect = ControlStripsAdjust(rect, toolStrip);
				rect = ControlStripsAdjust(rect, ribbon);

				if (_renderMode == RenderMode.DirectX)
				{
					OnPaintChartDx(rect.X, rect.Y, rect.Width, rect.Height);
				}
				else
				{
					_renderEngine.SetGraphics(pe.Graphics);
					Render(_renderEngine, rect.X, rect.Y, rect.Width, rect.Height);
				}
				return;
			}

			if (_renderMode == RenderMode.DirectX)
			{
				OnPaintChartDx(0, 0, ClientSize.Width, ClientSize.Height);
			}
			else
			{
				_renderEngine.SetGraphics(pe.Graphics);
				Render(_renderEngine, ClientSize.Width, ClientSize.Height);
			}
		}

		private void OnPaintChartDx(int x, int y, int w, int h)
		{
			// The flag stops a nested paint from re-entering the buffered render. It is reset in
			// finally, so an exception does not block later paints. If the buffered engine failed
			// to construct, DirectX mode draws nothing.
			if (_rendering || _bitmapRenderer == null)
				return;
			_rendering = true;
			try
			{
				_bitmapRenderer.InitRendering(true, BackColor);

				// The background image covers the whole client area, while the chart is drawn only
				// in the given rectangle.
				if (BackgroundImage != null)
					BackgroundImagePainter.DrawImageLayout(_bitmapRenderer, BackgroundImage, ClientSize.Width, ClientSize.Height, BackgroundImageLayout);

				Render(_bitmapRenderer, x, y, w, h);

				_bitmapRenderer.FinalizeRendering();
			}
			finally
			{
				_rendering = false;
			}
		}

		/// <summary>
		/// Raises the System.Windows.Forms.Control.Resize event.
		/// </summary>
		/// <param name="e">An System.EventArgs that contains the event data. </param>
		protected override void OnSizeChanged(EventArgs e)
		{
			base.OnSizeChanged(e);
			Invalidate();
		}

		/// <summary>
		/// Raises the System.Windows.Forms.Control.BackgroundImageLayoutChanged event.
		/// </summary>
		/// <param name="e">An System.EventArgs that contains the event data.</param>
		protected override void OnBackgroundImageLayoutChanged(EventArgs e)
		{
			// The same double-buffering rule as the RenderMode setter is reapplied before the base
			// handler runs.
			SetStyle(ControlStyles.OptimizedDoubleBuffer, _renderMode != RenderMode.DirectX);
			base.OnBackgroundImageLayoutChanged(e);
		}

		/// <summary>
		/// Called when a series is shown or hidden: its bound data is read again (the series that gives
		/// the x values may change) and SeriesVisibilityChanged fires.
		/// </summary>
		internal void RefreshObjectInstancesXValue(Series series)
		{
			series.ResetBoundData();
			RaiseSeriesVisibilityChanged(series);
		}

		internal void RaiseSeriesVisibilityChanged(Series series)
		{
			if (SeriesVisibilityChanged != null)
			{
				SeriesVisibilityChanged(this, new SeriesEventArgs(series));
			}
		}

		private Rectangle ControlStripsAdjust(Rectangle rc, Control ctl)
		{
			if (ctl != null)
			{
				// Only Top and Left move the origin, while Bottom and Right only reduce the size.
				// Fill and None leave the rectangle unchanged. For example, a 400x300 client area
				// with a 25-pixel strip docked Top gives (0, 25, 400, 275).
				switch (ctl.Dock)
				{
					case DockStyle.Top:
						rc.Y += ctl.Height;
						rc.Height -= ctl.Height;
						break;
					case DockStyle.Left:
						rc.X += ctl.Width;
						rc.Width -= ctl.Width;
						break;
					case DockStyle.Bottom:
						rc.Height -= ctl.Height;
						break;
					case DockStyle.Right:
						rc.Width -= ctl.Width;
						break;
				}
			}
			return rc;
		}
		#endregion
		#region Notifications

		/// <summary>
		/// Occurs before the series data label is rendered, allowing changing the label and its location.
		/// </summary>
		[C1Description("FlexChart.LabelRendering", "Fires before rendering label.")]
		public event EventHandler<RenderDataLabelEventArgs> LabelRendering;

		/// <summary>
		/// Occurs after the series label is rendered.
		/// </summary>
		[C1Description("FlexChart.LabelRendered", "Fires after rendering label.")]
		public event EventHandler<RenderDataLabelEventArgs> LabelRendered;

		bool IChart.OnLabelRendering(IRenderEngine engine, ref string text, C1.Chart.ISeries series, int pointIndex, ref double x, ref double y)
		{
			// A handler may change the text and position. A false result suppresses the label when
			// the handler sets Cancel.
			if (LabelRendering != null)
			{
				RenderDataLabelEventArgs e = new RenderDataLabelEventArgs(engine, text, series, pointIndex, new PointF((float)x, (float)y));
				LabelRendering(this, e);
				text = e.Text;
				x = e.Point.X;
				y = e.Point.Y;
				return !e.Cancel;
			}

			return true;
		}

		void IChart.OnLabelRendered(IRenderEngine engine, string text, C1.Chart.ISeries series, int pointIndex, double x, double y)
		{
			LabelRendered?.Invoke(this, new RenderDataLabelEventArgs(engine, text, series, pointIndex, new PointF((float)x, (float)y)));
		}
		#endregion
		#region ISupportInitialize
		void System.ComponentModel.ISupportInitialize.BeginInit()
		{
		}

		void System.ComponentModel.ISupportInitialize.EndInit()
		{
		}
		#endregion

		/// <summary>
		/// Handles the Series CollectionChanged event.
		/// </summary>
		/// <param name="sender">The event sender.</param>
		/// <param name="e">The event information..</param>
		protected virtual void Series_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
		{
			// Every series, not only the added ones, is re-linked to this chart. Any change
			// restarts the animation state.
			for (int count = Series.Count, i = 0; i < count; i++)
			{
				C1.Chart.ISeries series = Series[i];
				series.Chart = this;
			}
			_d3Animation.Reset();
			Redraw();
		}

		private void _Behaviors_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
		{
			// Chart is assigned before OnAttach so the behavior can use it. On removal, OnDetach
			// runs before Chart is cleared. Only the Add, Remove and Reset actions are handled.
			if (e.Action == NotifyCollectionChangedAction.Add)
			{
				if (e.NewItems != null)
				{
					foreach (var item in e.NewItems)
					{
						var behavior = item as IBehavior;
						if (behavior != null)
						{
							behavior.Chart = this;
							behavior.OnAttach();
							_attachedBehaviors.Add(behavior);
						}
					}
				}
			}
			else if (e.Action == NotifyCollectionChangedAction.Remove || e.Action == NotifyCollectionChangedAction.Reset)
			{
				if (e.OldItems != null)
				{
					foreach (var item in e.OldItems)
					{
						var behavior = item as IBehavior;
						if (behavior != null)
						{
							behavior.OnDetach();
							behavior.Chart = null;
							_attachedBehaviors.Remove(behavior);
						}
					}
				}
				if (e.Action == NotifyCollectionChangedAction.Reset)
				{
					foreach (var behavior in _attachedBehaviors.Where(b => !_behaviors.Contains(b)).ToList())
					{
						behavior.OnDetach();
						behavior.Chart = null;
						_attachedBehaviors.Remove(behavior);
					}
				}
			}
		}

		internal bool IsDesignMode() { return this.DesignMode; }
		internal Rectangle GetRenderBounds()
		{
			return this._rect2;
		}

		/// <summary>
		/// Raises the System.Windows.Forms.Control.MouseClick event.
		/// </summary>
		/// <param name="e">An System.Windows.Forms.MouseEventArgs that contains the event data.</param>
		protected override void OnMouseClick(MouseEventArgs e)
		{
			base.OnMouseClick(e);

			// Legend clicks toggle only between Visible and Legend, and other visibility states
			// are left alone. The legend index is used directly as the series index.
			if (LegendToggle)
			{
				ILegend legend = Legend;
				var i = legend.HitTest(e.X, e.Y);
				if (i >= 0 && i < Series.Count)
				{
					var series = Series[i];
					if (series.Visibility == SeriesVisibility.Visible)
					{
						series.Visibility = SeriesVisibility.Legend;
					}
					else if (series.Visibility == SeriesVisibility.Legend)
					{
						series.Visibility = SeriesVisibility.Visible;
					}
				}
			}

			var axes = new List<IAxis> { AxisX, AxisY };
			bool changed = false;
			foreach (var s in Series)
			{
				if (s.AxisX != null && !axes.Contains(s.AxisX))
					axes.Add(s.AxisX);
				if (s.AxisY != null && !axes.Contains(s.AxisY))
					axes.Add(s.AxisY);

			}
			foreach (IAxis iax in axes)
			{
				var ax = (iax as Axis);
				var i = ax.AxesLabelsHitDetector.HitTest(e.X, e.Y);
				if (i >= 0)
				{
					// Group levels count from 1, so hit index 0 is level 1.
					var current = i + 1;  //groups are 1-bazed
					int gvl = ax.GroupVisibilityLevel;
					// With a positive level, clicking a deeper group expands to it, and clicking
					// the current level collapses by one. For example, with gvl 2, a hit at index
					// 2 gives 3 and a hit at index 1 gives 1.
					if (gvl > 0)
					{
						//positive groups
						if (current > gvl)
							gvl = current;
						else if (current == gvl)
							gvl--;
						changed = true;
					}
					else if (gvl < 0)
					{
						//negative groups
						if (current < -gvl)
							gvl = -current;
						else if (current == -gvl)
							gvl--;
						changed = true;
					}

					if (changed)
						ax.GroupVisibilityLevel = gvl;
				}
			}

			if (SelectionMode == ChartSelectionMode.Series)
			{
				var hti = this.HitTest(new Point(e.X, e.Y));
				if (hti.Series != null)
				{
					// A legend hit selects its series at any distance. A hit in the plot selects
					// only when it is within 2 pixels.
					if (hti.ChartElement == ChartElement.Legend)
					{
						SelectedSeries = (Series)hti.Series;
						SelectedIndex = -1;
					}
					else if (hti.Distance < 2)
					{
						SelectedSeries = (Series)hti.Series;
						SelectedIndex = -1;
					}
					else
					{
						SelectedSeries = null;
						SelectedIndex = -1;
					}
				}
				else
				{
					SelectedSeries = null;
					SelectedIndex = -1;
				}
			}
			else if (SelectionMode == ChartSelectionMode.Point)
			{
				var hti = this.HitTest(new Point(e.X, e.Y));
				// Point selection requires a valid point index within 2 pixels. Otherwise the
				// selection is cleared.
				if (hti.PointIndex >= 0 && hti.Distance < 2)
				{
					SelectedSeries = (Series)hti.Series;
					SelectedIndex = hti.PointIndex;
				}
				else
				{
					SelectedSeries = null;
					SelectedIndex = -1;
				}
			}
		}

		private void InvalidateCachedValues()
		{
			for (int i = 0; i < Series.Count; i++)
			{
				Series[i].ResetBoundData();
			}
		}

		private void DataSource_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
		{
			InvalidateCachedValues();
			Redraw();
		}


		void C1.Chart.IChart.OnRenderingData(IRenderEngine engine)
		{
			var smooth = true;
			// In Default mode, anti-aliasing is used only below 1000 points. For example, 999
			// points are smoothed and 1000 are not.
			if (this.SmoothingMode == ChartSmoothingMode.HighSpeed)
				smooth = false;
			else if (this.SmoothingMode == ChartSmoothingMode.Default)
				smooth = _renderer.DataInfo.NPts < 1000;

			GdiRenderEngine bre = engine as GdiRenderEngine;
			if (bre != null)
			{
				bre.Graphics.SmoothingMode = smooth ? System.Drawing.Drawing2D.SmoothingMode.AntiAlias : System.Drawing.Drawing2D.SmoothingMode.None;
				return;
			}

			(engine as BufferedRenderEngine)?.SetSmoothing(smooth);
		}

		#region ISupportCustomRenderEngine Members
		/// <summary>
		/// Creates chart renderer.
		/// </summary>
		/// <returns>The chart renderer.</returns>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public virtual ChartRenderer CreateChartRenderer()
		{
			return new ChartRenderer(this);
		}

		void C1.Chart.ISupportCustomRenderEngine.Attach(ICustomRenderEngine engine)
		{
			// The field is set before the engine attaches, so the built-in painting in
			// OnPaintChart and OnPaintBackground is already skipped.
			_customEngine = engine;
			engine.Attach(this);
		}

		void C1.Chart.ISupportCustomRenderEngine.Render(IRenderEngine engine, int w, int h)
		{
			Render(engine, w, h);
		}

		void C1.Chart.ISupportCustomRenderEngine.Detach()
		{
			// The field is cleared before the engine's Detach runs.
			var engine = _customEngine;
			_customEngine = null;
			engine.Detach();
		}
		#endregion
		#region IHitTester Members
		void IHitTester.Add(C1.Chart._Rect rect, int seriesIdx, int pointIdx, double x, double y)
		{
			_renderer.HitTester.Add(new C1.Chart.RectArea(rect)
			{
				Tag = new C1.Chart.DataPoint(seriesIdx, pointIdx, x, y)
			}, seriesIdx);
		}
		#endregion
		#region Animation Members
		/// <summary>
		/// Gets the load animation options.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		[C1Description("FlexChart.AnimationLoad", "Gets the load animation options.")]
		public AnimationLoadOptions AnimationLoad
		{
			get { return _d3Animation.LoadOptions; }
		}

		/// <summary>
		/// Gets the update animation options.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		[C1Description("FlexChart.AnimationUpdate", "Gets the update animation options.")]
		public AnimationOptions AnimationUpdate
		{
			get { return _d3Animation.Options; }
		}

		/// <summary>
		/// Gets or sets animation settings.
		/// </summary>
		[C1Description("FlexChart.AnimationSettings", "Gets or sets the animation settings.")]
		public AnimationSettings AnimationSettings
		{
			get { return _d3Animation.Settings; }
			set { _d3Animation.Settings = value; }
		}

		/// <summary>
		/// Fires during animation transformation.
		/// </summary>
		[C1Description("FlexChart.AnimationTransform", "Fires during animation transformation.")]
		public event EventHandler<AnimationTransformEventArgs> AnimationTransform
		{
			add { _d3Animation.TransformApplied += value; }
			remove { _d3Animation.TransformApplied -= value; }
		}

		/// <summary>
		/// Gets the tooltip content for the specified hit test information.
		/// </summary>
		/// <param name="hti">The hit test information.</param>
		/// <param name="template">The tooltip content template.</param>
		/// <returns>The tooltip content.</returns>
		protected override string GetContent(HitTestInfo hti, string template)
		{
			if (hti.Axis != null)
			{
				// Axis hits return the label under the point, which may be null.
				return ((Axis)hti.Axis).AxesLabelsHitDetector.HitTestLabels(hti.Point.X, hti.Point.Y)?.Label;
			}

			var series = hti.Series as Series;
			// A series tooltip overrides the supplied template, and a series chart type overrides
			// the chart's.
			if (series != null && !string.IsNullOrEmpty(series.Tooltip))
			{
				template = series.Tooltip;
			}

			ChartType chartType;
			if (hti.Series == null || !hti.Series.ChartType.HasValue)
				chartType = ChartType;
			else
				chartType = hti.Series.ChartType.Value;

			return _renderer.GetContent(hti, Binding, template, chartType);
		}

		#region AnimatedChart Members
		bool AnimatedChart.ADActivated { get { return _d3Animation.MinimumProgress != 1.0; } }
		double AnimatedChart.ADLevel { get { return _d3Animation.MinimumProgress; } }
		double[] AnimatedChart.AnimateArray(double[] array, AxisType axisType, C1.Chart.ISeries series)
		{
			return _d3Animation.Animate(array, axisType, series);
		}
		C1.Chart.ISeries[] AnimatedChart.GetCurrentItems()
		{
			return _d3Animation.GetVisibleSeries();
		}
		bool AnimatedChart.LoadChartAnimationEnabled { get { return _d3Animation.IsAxesAnimating; } }
		bool AnimatedChart.IsCurrentItem(C1.Chart.ISeries itm)
		{
			return _d3Animation.IsSeriesVisible(itm);
		}
		#endregion

		private void StartAnimation()
		{
			// Tooltips are suppressed while MinimumProgress is below 1.0 (see CanShowTooltip), so
			// any open tooltip is hidden first.
			HideTooltip();

			// The timer is created once and its Tick is subscribed once. Later animations only
			// restart it with the current interval.
			if (_timer == null)
			{
				_timer = new System.Windows.Forms.Timer();
				_timer.Tick += _timer_Tick;
			}
			_d3Animation.Begin();
			Invalidate();
			_timer.Interval = AnimationOptions.Interval;
			_timer.Start();
		}

		private void RaiseEndTransition()
		{
			_d3Animation.Refresh();
		}

		private void _timer_Tick(object sender, EventArgs e)
		{
			// Advance returns false once the transition is complete. The timer stops and the
			// animator is refreshed, and the final Invalidate still paints the finished frame.
			if (!_d3Animation.Advance())
			{
				_timer.Stop();
				RaiseEndTransition();
			}
			Invalidate();
		}

		/// <summary>
		/// Redraws plot area.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public override void Redraw()
		{
			if (updating == 0)
			{
				// Animation runs only when the animator is enabled and no transition is in
				// progress (MinimumProgress of 1.0 means idle), and never in design mode.
				// StartAnimation invalidates the control itself, so returning skips the second
				// Invalidate. While updating is nonzero, nothing is repainted.
				if (_d3Animation.IsEnabled || _d3Animation.IsAxesAnimating)
				{
					if (_d3Animation.MinimumProgress == 1.0 && !DesignMode)
					{
						StartAnimation();
						return;
					}
				}
				Invalidate();
			}
		}
		#endregion

		/// <summary>
		/// Gets the flag indicates whether the tooltip can be shown or not. This flag is checked in the mouse move event.
		/// </summary>
		protected override bool CanShowTooltip
		{
			get
			{
				// Tooltips are blocked during animation, while a RangeSelector child is present,
				// and when interaction is disabled.
				return base.CanShowTooltip && _d3Animation.MinimumProgress == 1.0 && !_hasRangeSelector && InteractionEnabled;
			}
		}

		/// <summary>
		/// Raises the System.Windows.Forms.Control.ControlAdded event.
		/// </summary>
		/// <param name="e">A System.Windows.Forms.ControlEventArgs that contains the event data.</param>
		protected override void OnControlAdded(ControlEventArgs e)
		{
			base.OnControlAdded(e);
			// The render rectangle depends on the ribbon's size (see OnPaintChart), so a ribbon
			// resize triggers a repaint.
			if (e.Control.GetType().FullName == "C1.Win.Ribbon.MellaRa")
			{
				e.Control.SizeChanged += OnRibbonSizeChanged;
			}

			if (e.Control is C1.Win.Chart.Interaction.RangeSelector)
			{
				_hasRangeSelector = true;
			}
		}

		void OnRibbonSizeChanged(object sender, EventArgs e)
		{
			Invalidate();
		}

		/// <summary>
		/// Raises the System.Windows.Forms.Control.ControlRemoved event.
		/// </summary>
		/// <param name="e">A System.Windows.Forms.ControlEventArgs that contains the event data.</param>
		protected override void OnControlRemoved(ControlEventArgs e)
		{
			if (e.Control.GetType().FullName == "C1.Win.Ribbon.MellaRa")
			{
				e.Control.SizeChanged -= OnRibbonSizeChanged;
				Invalidate();
			}
			if (e.Control is C1.Win.Chart.Interaction.RangeSelector)
			{
				_hasRangeSelector = false;
			}
			base.OnControlRemoved(e);
		}

		internal override void ApplyTheme<T>(object theme)
		{
			base.ApplyTheme<T>(theme);

			foreach (Control ctl in Controls)
			{
				(ctl as ToolStrip)?.Invalidate();
			}

		}

		/// <summary>
		/// Releases unmanaged and - optionally - managed resources
		/// </summary>
		/// <param name="disposing">true to release both managed and unmanaged resources; false to release only unmanaged resources.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
				components.Dispose();

			// The buffered engine is released only on an explicit dispose.
			if (disposing)
				_bitmapRenderer?.Dispose();

			// The handlers come off the data source and its items, so a source that lives on no
			// longer reaches a disposed chart.
			if (disposing)
			{
				Bind(false);
				var inc = _dataSource as INotifyCollectionChanged;
				if (inc != null) inc.CollectionChanged -= DataSource_CollectionChanged;
				var ibl = _dataSource as IBindingList;
				if (ibl != null) ibl.ListChanged -= DataSource_ListChanged;
			}

			base.Dispose(disposing);
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			components = new Container();
		}
		#endregion
		#region IC1ThemeControl Members
		/// <summary>
		/// Applies the given theme to the control.
		/// </summary>
		/// <param name="theme">Theme which should be applied. Can't not be null.</param>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public override void ThemeChanged(object theme)
		{
			ApplyTheme<FlexChartStyleSerializer>(theme);
		}
		#endregion
	}
}
