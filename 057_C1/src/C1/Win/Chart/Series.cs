/*
 * Connects a chart series to its data and styles. Values come from arrays given to SetData, from a
 * bound source read through a lazily built ChartBinding helper, or, for tabular sources such as
 * DataTable or BindingSource, through a CurrencyManager taken from the chart's BindingContext.
 * Changes to bindings, the source, its items or the list go through OnDataSourceChanged, which
 * drops the cached helper, grouping and column data and asks the owning FlexChart to redraw. Empty
 * series settings fall back to the chart's own Binding, BindingX, DataMember and DataSource.
 * Static helpers classify columns by property type and read them as double or raw object arrays.
 */
using System.ComponentModel;
using C1.Chart;
using System.Windows.Forms;
using System;
using System.Collections.Specialized;
using C1.Win.Chart.Localization;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;


namespace C1.Win.Chart
{
    /// <summary>
    /// Represents a series displayed in a chart.
    /// </summary>
    public class Series : SeriesBase, ISeries, IStyleProvider, IDisposable
    {
        /// <summary>
        /// Initilialize creates the main and symbol styles. The alternative style stays null until
        /// AltStyle is assigned, and GetStyle chooses among the three by name.
        /// </summary>
        private ChartStyle _style, _symbolStyle, _altStyle;
        /// <summary>
        /// NotSet means the BindingMode getter returns the chart's mode instead.
        /// </summary>
        private BindingMode _bindingMode;
        /// <summary>
        /// Holds the source cast to this interface so the same handler can be detached when the
        /// source is replaced or the series is disposed.
        /// </summary>
        private System.Collections.Specialized.INotifyCollectionChanged _notifyCollectionChanged = null;
        private System.ComponentModel.IBindingList _bindingList = null;
        private DataLabel _label;
        private IChart _chart;
        private string _tooltip;
        private bool _disposed = false;
        /// <summary>
        /// Arrays from SetData, padded to one length. Index 0 is the first Y set, index 1 is X, and
        /// later indexes are further Y sets. GetValues and GetCount use them only when bound data
        /// gives nothing.
        /// </summary>
        private double[][] _objData = null;
        /// <summary>
        /// Per-dimension column cache filled from the CurrencyManager. It is cleared whenever the
        /// manager changes or its list reports a change.
        /// </summary>
        private double[][] _arrayData = null;
        private CurrencyManager _currencyManager = null;
        /// <summary>
        /// An empty value makes ActualDataMember use the chart's DataMember.
        /// </summary>
        private string _dataMember = "";

        /// <summary>
        /// Initializes a new instance of the <see cref="Series"/> class.
        /// </summary>
        public Series()
        {
            // Runs before any property can be read, so Style and SymbolStyle are never null.
            Initilialize();
        }

        ~Series()
        {
        }

        /// <summary>
        /// Performs application-defined tasks associated with freeing, releasing, or resetting unmanaged resources.
        /// </summary>
        public void Dispose()
        {
            // Passing true detaches every handler this series added to its sources and managers.
            Dispose(true);
        }

        /// <summary>
        /// Performs application-defined tasks associated with freeing, releasing, or resetting unmanaged resources.
        /// </summary>
        /// <param name="disposing">whether call dispose from dispose method or from finalize.</param>
        public void Dispose(bool disposing)
        {
            // The flag is set before cleanup, so a second Dispose call returns at once.
            if (_disposed)
                return;
            _disposed = true;

            // Handlers are detached only on the explicit path; with false, the flag is set and
            // nothing else happens.
            if (disposing)
            {
                // Runs while _itemsSource still refers to the bound items, so each item's
                // PropertyChanged handler can be removed. Otherwise each item's delegate would
                // keep referencing this series.
                SubscribeDataSource(false);
                if (_notifyCollectionChanged != null)
                {
                    // A new delegate removes the earlier one because delegate equality compares
                    // the target and the method.
                    _notifyCollectionChanged.CollectionChanged -= new NotifyCollectionChangedEventHandler(_notifyCollectionChanged_CollectionChanged);
                    _notifyCollectionChanged = null;
                }
                if (_bindingList != null)
                {
                    _bindingList.ListChanged -= new ListChangedEventHandler(_bindingList_ListChanged);
                    _bindingList = null;
                }

                // Unsubscribes ListChanged from the manager and drops the cached columns.
                if (_currencyManager != null)
                    FinalizeRebindListSource();

                if (_helper != null)
                    _helper = null;
            }
        }

        /// <summary>
        /// The main style starts with a stroke width of 2. The main and symbol styles redraw the
        /// chart on any property change through anonymous delegates, which are never detached.
        /// </summary>
        void Initilialize()
        {
            _style = new ChartStyle()
            {
                StrokeWidth = 2.0f
            };

            _style.PropertyChanged += delegate { Invalidate(); };

            _symbolStyle = new ChartStyle();
            _symbolStyle.PropertyChanged += delegate { Invalidate(); };

            _altStyle = null;

        }

        /// <summary>
        /// Drops the currency manager, the column cache, the grouping snapshot and the binding
        /// helper, so the next GetValues or GetCount rebuilds them from current settings. Arrays
        /// from SetData are kept.
        /// </summary>
        internal void ResetBoundData()
        {
            FinalizeRebindListSource();
            // A null snapshot forces GetValues to regroup the source instead of reusing stored
            // items.
            GroupState = null;

            if (_helper != null)
                _helper = null;

        }

        /// <summary>
        /// Gets or sets the property name that contains values for display in the series.
        /// </summary>
        [C1Category("Data")]
        [DefaultValue("")]
        [C1Description("Series.Binding", "Gets or sets the name of the property that contains Y values for the series.")]
        public string Binding
        {
            get
            {
                return _binding;
            }
            set
            {
                // Assigning the same string does nothing, which avoids a cache reset and a redraw.
                if (_binding != value)
                {
                    _binding = value;
                    // Caches are reset before the redraw so that the redraw reads values through
                    // the new property name.
                    ResetBoundData();
                    Invalidate();
                }
            }
        }

        /// <summary>
        /// Gets or sets the property name that contains x values for display in the series.
        /// </summary>
        [C1Category("Data")]
        [DefaultValue("")]
        [C1Description("Series.BindingX", "Gets or sets the name of the property that contains X values for the series.")]
        public string BindingX
        {
            get
            {
                return _bindingX;
            }
            set
            {
                if (_bindingX != value)
                {
                    _bindingX = value;
                    // Same order as Binding: reset the bound data first, then redraw.
                    ResetBoundData();
                    Invalidate();
                }
            }
        }

        /// <summary>
        /// Gets or sets the specific list in the multiple lists belonging to the data source that the <see cref="Series"/> will bind to.
        /// </summary>
		[C1Category("Data")]
        [Editor("System.Windows.Forms.Design.DataMemberListEditor, System.Design", typeof(System.Drawing.Design.UITypeEditor))]
        [DefaultValue("")]
        [C1Description("Series.DataMember", "Gets or sets the name of the DataMember, if any, for the DataSource.")]
        public string DataMember
        {
		    get
            {
                return _dataMember;
            }
            set
            {
                if (_dataMember != value)
                {
                    _dataMember = value;
                    // A different member can select a different list, so RebindCurrencyMananger
                    // has to look up a new manager.
                    ResetBoundData();
                    Invalidate();
                }
            }
        }

        /// <summary>
        /// Gets or sets the list of objects that will be rendered in the series.
        /// </summary>
		[C1Category("Data")]
        [TypeConverter("System.Windows.Forms.Design.DataSourceConverter, System.Design")]
        [DefaultValue(null)]
        [C1Description("Series.DataSource", "Gets or sets the collection of objects that contains the series data.")]
        public object DataSource
        {
            get
            {
                return _itemsSource;
            }
            set
            {
                // Reference comparison, so assigning the same object again neither resets nor
                // resubscribes.
                if (_itemsSource != value)
                {
                    // Must run before _itemsSource is replaced, because SubscribeDataSource reads
                    // the items from _itemsSource.
                    SubscribeDataSource(false);

                    if (_notifyCollectionChanged != null)
                    {
                        _notifyCollectionChanged.CollectionChanged -= new NotifyCollectionChangedEventHandler(_notifyCollectionChanged_CollectionChanged);
                        _notifyCollectionChanged = null;
                    }
                    if (_bindingList != null)
                    {
                        _bindingList.ListChanged -= new ListChangedEventHandler(_bindingList_ListChanged);
                        _bindingList = null;
                    }

                    _itemsSource = value;
                    // Resets caches and redraws once the new source is stored and before its
                    // handlers are attached.
                    OnDataSourceChanged();

                    // A source that implements both INotifyCollectionChanged and IBindingList gets
                    // both handlers, so one change can reset the data twice.
                    if (_notifyCollectionChanged == null && _itemsSource is System.Collections.Specialized.INotifyCollectionChanged)
                    {
                        _notifyCollectionChanged = _itemsSource as System.Collections.Specialized.INotifyCollectionChanged;
                        _notifyCollectionChanged.CollectionChanged += new NotifyCollectionChangedEventHandler(_notifyCollectionChanged_CollectionChanged);
                    }
                    if (_bindingList == null && _itemsSource is System.ComponentModel.IBindingList)
                    {
                        _bindingList = _itemsSource as System.ComponentModel.IBindingList;
                        _bindingList.ListChanged += new System.ComponentModel.ListChangedEventHandler(_bindingList_ListChanged);
                    }

                    // Attaches per-item handlers to the items present at this moment.
                    SubscribeDataSource(true);
                }
            }
            
        }

        /// <summary>
        /// The only setter for the owning chart. It also passes the chart to the data label, so a
        /// label assigned earlier follows the series to its chart.
        /// </summary>
        IChart ISeries.Chart
        {
            get
            {
                return _chart;
            }
            set
            {
                if (_chart != value)
                {
                    _chart = value;

                    if (_label != null)
                    {
                        // The label receives null when the chart is not a FlexChartBase.
                        _label.Chart = _chart as FlexChartBase;
                    }
                }
            }
        }

        /// <summary>
        /// A read-only view of the same label for the interface. It is set through the public
        /// DataLabel property.
        /// </summary>
        IDataLabel ISeries.DataLabel
        {
            get
            {
                return _label;
            }
            
        }


        /// <summary>
        /// Gets or sets the series data label.
        /// </summary>
        [C1Description("Series.DataLabel", "Gets or sets the series data label.")]
        public DataLabel DataLabel
        {
            get
            {
                return _label;
            }
            set
            {
                if (_label != value)
                {
                    _label = value;
                    // Chart returns null unless the owner is a FlexChart, so the label gets no
                    // chart in that case.
                    if(_label!=null)
                        _label.Chart = this.Chart;
                    Invalidate();
                }
            }
        }

        /// <summary>
        /// Attaches or detaches _arrsrc_PropertyChanged on every item when the source is a
        /// non-empty IList (two-dimensional double arrays excluded) whose first item implements
        /// INotifyPropertyChanged. An empty list or a null source subscribes nothing.
        /// </summary>
        private void SubscribeDataSource(bool value)
        {
            if(_itemsSource is IList && !(_itemsSource is double[,]))
            {
                IList src = _itemsSource as IList;
                if(src.Count>0)
                {
                    if (src[0] is INotifyPropertyChanged)
                    {
                        if(value)
                            foreach(INotifyPropertyChanged obj in src)
                                obj.PropertyChanged += this._arrsrc_PropertyChanged;
                        else
                            foreach (INotifyPropertyChanged obj in src)
                                obj.PropertyChanged -= this._arrsrc_PropertyChanged;
                    }
                }
            }
        }

        /// <summary>
        /// Forwards an item change only when the series has no DataSource of its own, meaning its
        /// items come from the chart's source.
        /// </summary>
        internal void HandleItemPropertyChanged(object s, PropertyChangedEventArgs e)
        {
            if(_itemsSource == null)
            {
                _arrsrc_PropertyChanged(s, e);
            }
        }

        void _arrsrc_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // A null or empty property name means all properties changed, so the series always
            // refreshes.
            bool needRefresh = string.IsNullOrEmpty(e.PropertyName);
            if(!needRefresh)
            {
                // Wrapping names in commas forces whole-name matches. For example, Binding
                // "High,Low" and BindingX "Date" give ",High,Low,Date,". "Low" matches ",Low,",
                // but "Lo" does not.
                needRefresh = ("," + ActualBinding + "," + ActualBindingX + ",").IndexOf("," + e.PropertyName + ",") > -1;
            }
            if(needRefresh)
                OnDataSourceChanged();
        }

        /// <summary>
        /// Any change to the list, such as add, remove, reset or item edit, rebuilds the series
        /// data.
        /// </summary>
        void _bindingList_ListChanged(object sender, System.ComponentModel.ListChangedEventArgs e)
        {
            OnDataSourceChanged();
        }

        void _notifyCollectionChanged_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            OnDataSourceChanged();
        }

        /// <summary>
        /// Called when the data source or its content changes.
        /// </summary>
        protected virtual void OnDataSourceChanged()
        {
            // Overrides should call this base so caches are still reset before the redraw.
            ResetBoundData();
            Invalidate();
        }

        /// <summary>
        /// Gets or sets the binding mode.
        /// </summary>
        [C1Category("Data")]
        [DefaultValue(BindingMode.NotSet)]
        [C1Description("Series.BindingMode", "Gets or sets the binding mode.")]
        public BindingMode BindingMode
        {
            get
            {
                // A series left at NotSet inherits the chart's mode whenever it belongs to a
                // FlexChart.
                if ((this.Chart != null) && (_bindingMode == BindingMode.NotSet))
                {
                    return this.Chart.BindingMode;
                }
                return _bindingMode;
            }
            set
            {
                if(_bindingMode != value)
                {
                    _bindingMode = value;
                    // The mode decides through UseSource4Data whether data is read through a
                    // CurrencyManager or through the helper, so cached data from the old path is
                    // dropped.
                    ResetBoundData();
                    Invalidate();
                }
            }
        }

        /// <summary>
        /// Gets or sets the current <see cref="ChartStyle"/> for this <see cref="SeriesBase"/>.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [C1Description("Series.Style", "Gets or sets the series style.")]
        public ChartStyle Style
        {
            // The property has no setter. The designer serializes the style's content instead of
            // replacing the object.
            get
            {
                return _style;
            }
        }

        /// <summary>
        /// Gets or sets the style of symbols drawn in series.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [C1Description("Series.SymbolStyle", "Gets or sets the series symbol style.")]
        public ChartStyle SymbolStyle
        {
            get
            {
                return _symbolStyle;
            }
        }

        /// <summary>
        /// Gets or sets the alternative style of series.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [DefaultValue(null)]
        [C1Description("Series.AltStyle", "Gets or sets the series alternatve style.")]
        public ChartStyle AltStyle
        {
            get
            {
                return _altStyle;
            }
            set
            {
                if (_altStyle != value)
                {
                    // The old style is detached first, so edits to a style no longer assigned
                    // cannot trigger redraws.
                    if (_altStyle != null)
                    {
                        _altStyle.PropertyChanged -= new PropertyChangedEventHandler(_altStyle_PropertyChanged);
                    }
                    _altStyle = value;
                    if (_altStyle != null)
                    {
                        _altStyle.PropertyChanged += new PropertyChangedEventHandler(_altStyle_PropertyChanged);
                    }
                    Invalidate();
                }
            }
        }

        void _altStyle_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            Invalidate();
        }

        /// <summary>
        /// Gets or sets the x-axis of the series.
        /// </summary>
        [DefaultValue(null)]
        [Browsable(false)]
        [C1Description("Series.AxisX", "Gets or sets the series x-axis.")]
        public Axis AxisX
        {
            get
            {
                return _axisX as Axis;
            }
            set
            {
                if (_axisX != value)
                {
                    _axisX = value;
                    if (_axisX != null)
                    {
                        value.ChartType = ChartType;
                        ((Axis)_axisX).AxisType = C1.Chart.AxisType.X;
                    }
                    Invalidate();
                }
            }
        }

        /// <summary>
        /// Gets or sets the y-axis of the series.
        /// </summary>
        [DefaultValue(null)]
        [Browsable(false)]
        [C1Description("Series.AxisY", "Gets or sets the series y-axis.")]
        public Axis AxisY
        {
            get
            {
                return _axisY as Axis;
            }
            set
            {
                if (_axisY != value)
                {
                    _axisY = value;
                    if (_axisY != null)
                    {
                        value.ChartType = ChartType;
                        ((Axis)_axisY).AxisType = C1.Chart.AxisType.Y;
                    }
                    Invalidate();
                }
            }
        }

        /// <summary>
        /// Gets or sets tooltip template.
        /// </summary>
        [C1Description("Series.Tooltip", "Gets or sets the tooltip template for the series.")]
        public string Tooltip
        {
            get
            {
                return _tooltip;
            }
            set
            {
                _tooltip = value;
            }
        }
       
        /// <summary>
        /// Fires before rendering symbol.
        /// </summary>
        [C1Description("Series.SymbolRendering", "Fires before rendering symbol.")]
        public event EventHandler<RenderSymbolEventArgs> SymbolRendering;
        /// <summary>
        /// Fires after symbol rendering.
        /// </summary>
        [C1Description("Series.SymbolRendered", "Fires after rendering symbol.")]
        public event EventHandler<RenderSymbolEventArgs> SymbolRendered;

        /// <summary>
        /// Returns base style object.
        /// </summary>
        /// <param name="name">The style name</param>
        /// <returns></returns>
        protected override _Style GetStyle(string name = null)
        {
            // "AltStyle" returns the alternative style or null, "Symbol" returns the symbol style,
            // and any other name, including null, returns the main style. A new converted style is
            // produced on each call.
            if (name == "AltStyle")
            {
                if (AltStyle == null)
                    return null;
                else
                    return AltStyle.ToStyle();
            }
            if(name == "Symbol")
                return SymbolStyle.ToStyle();
            return Style.ToStyle();
        }

        /// <summary>
        /// Sets base style object.
        /// </summary>
        /// <param name="style">The style to set</param>
        /// <param name="name">The style name</param>
        protected override void SetStyle(_Style style, string name)
        {
            // Only an unnamed style is applied, and it goes to the main style. Named styles are
            // ignored.
            if(string.IsNullOrEmpty(name))
                Style.FromStyle(style);
        }

        /// <summary>
        /// Invalidates data of the series.
        /// </summary>
        protected override void Invalidate()
        {
            // Redraws only when the owner is a FlexChart; otherwise this does nothing.
            var flexChart = ((ISeries) this).Chart as FlexChart;
            if (flexChart != null)
                flexChart.Redraw();
        }

        /// <summary>
        /// Copies d into a new array of length l and fills the tail with NaN. For example, {1, 2}
        /// with l = 4 gives {1, 2, NaN, NaN}. A null d returns null, and l must be at least
        /// d.Length for CopyTo to succeed.
        /// </summary>
        private double[] regularData(double[] d, int l)
        {
            double[] dd = null;
            if (d != null)
            {
                dd = new double[l];
                d.CopyTo(dd, 0);
                for (int i = d.Length; i < l; i++)
                    dd[i] = double.NaN;
            }
            return dd;
        }

        /// <summary>
        /// Gets actual Binding property.
        /// </summary>
        protected string ActualBinding {
            get
            {
                // An empty series binding falls back to the chart's binding. The result is null
                // when the series has no FlexChart owner.
                if (string.IsNullOrEmpty(_binding) == true)
                {
                    if (Chart == null)
                        return null;
                    return this.Chart.Binding;
                }
                else
                {
                    return _binding;
                }
            }
        }

        /// <summary>
        /// Gets actual BindingX property.
        /// </summary>
        protected string ActualBindingX
        {
            get
            {
                // Same fallback as ActualBinding, using the chart's BindingX.
                if (string.IsNullOrEmpty(_bindingX) == true)
                {
                    if (Chart == null)
                        return null;
                    return Chart.BindingX;
                }
                else
                {
                    return _bindingX;
                }
            }
        }

        /// <summary>
        /// Gets actual DataMember property.
        /// </summary>
        protected string ActualDataMember
        {
            get
            {
				// Same fallback, using the chart's DataMember. RebindCurrencyMananger may still
				// override it with a path taken from the binding.
				if (string.IsNullOrEmpty(this._dataMember) == true)
                {
                    if (Chart == null)
                        return null;
                    return Chart.DataMember;
                }
                else
                {
                    return this._dataMember;
                }
            }
	    }

        /// <summary>
        /// Gets actual ItemsSource property.
        /// </summary>
        protected object ActualItemsSource
        {
            get
            {
                // A null series source means the chart's DataSource is used, so several series can
                // share one source.
                if (_itemsSource == null)
                {
                    if (Chart == null)
                        return null;
                    return Chart.DataSource;
                }
                else
                {
                    return _itemsSource;
                }
            }
        }

        /// <summary>
        /// Gets the chart that displays the series.
        /// </summary>
        protected FlexChart Chart
        {
            get
            {
                // Null when the owner is missing or is not a FlexChart. Most fallbacks and the
                // design-mode check depend on this.
                return (this as ISeries).Chart as FlexChart;
            }
        }

        /// <summary>
        /// Built lazily from the actual binding, X binding and source by whichever of GetValues,
        /// GetCount or LoadBoundData runs first after a reset. It is cleared by ResetBoundData and
        /// Dispose.
        /// </summary>
        private ChartBinding _helper = null;
        /// <summary>
        /// Gets the type of data values along the specified dimension.
        /// </summary>
        /// <param name="dim">The dimension to check.</param>
        /// <returns>Type of data values along the specified dimension.</returns>
        public override DataType GetDataType(int dim)
        {
            // Types are resolved only after a helper exists, that is, after data has been
            // requested at least once.
            if (_helper != null)
            {
                if (UseSource4Data)
                {
                    // The manager is looked up on first use. If that fails, the helper's value
                    // type is checked instead.
                    if (_currencyManager == null)
                    {
                        RebindCurrencyMananger();
                    }
                    if (_currencyManager != null)
                    {
                        // For a bound column, a DateTime-like property type gives Date. A missing
                        // property or any other type gives Number without consulting the base
                        // class.
                        string p = _helper.GetBindingName(dim, true);
                        if (p != null)
                        {
                            var pd = this._currencyManager.GetItemProperties().Find(p, true);
                            if (pd == null || !DataUtils.IsDateType(pd.PropertyType))
                                return DataType.Number;
                            return DataType.Date;
                        }
                    }
                }
                // When the helper is not on the currency path, the type of the values it read
                // decides whether the dimension is Date.
                if (_helper != null && DataUtils.IsDateType(_helper.GetSeriesValueType(dim)))
                    return DataType.Date;
            }
            return base.GetDataType(dim);
        }

        /// <summary>
        /// Determines whether current chart type requires more than one value set.
        /// </summary>
        /// <returns>true if it requires otherwise false.</returns>
        protected virtual bool IsRangeChartType()
        {
            var isRange = false;
            // The series' own ChartType wins. When it is unset, a chart is needed to supply the
            // type.
            ChartType chartType = ((this.ChartType.HasValue) ? (this.ChartType.Value) : (this.Chart.ChartType));

            // True for Column, Bar, Area, SplineArea and StepArea when the binding names fewer
            // than two values. For example, "Value" splits into one part and gives true, while
            // "Low,High" gives two parts and false.
            if (new ChartType[] {
                        C1.Chart.ChartType.Column,
                        C1.Chart.ChartType.Bar,
                        C1.Chart.ChartType.Area,
                        C1.Chart.ChartType.SplineArea,
                        C1.Chart.ChartType.StepArea }.Contains(chartType) &&
                (string.IsNullOrEmpty(this.ActualBinding) || this.ActualBinding.Split(new char[] { ',' }).Length < 2))
            {
                isRange = true;
            }

            return isRange;
        }

        /// <summary>
        /// Gets the intrinsic chart value along the specified dimension.
        /// </summary>
        /// <param name="dim">dimension</param>
        /// <returns>Specifies the intrinsic chart value along the specified dimension.</returns>
        protected internal virtual double[] getDefaultData(int dim)
        {
            // Produces placeholder values for design mode and returns null when there is no chart.
            double[] result = null;
            if (Chart != null)
            {
                // For the single-value types above, dimensions beyond 1 get no placeholder.
                if (dim > 1 && this.IsRangeChartType())
                    return null;

                // Radar charts get 6 points and other charts get 10.
                int count = this.Chart is C1.Chart.IRadarChart ? 6 : 10;
                int si;
                // Dimension 1 holds X values 0, 1, …, count − 1.
                if (dim == 1)
                {
                    result = new double[count];
                    for (int i = 0; i < count; i++)
                    {
                        result[i] = (double)i;
                    }
                    return result;
                }
                // The series index shifts each curve up by 1 so series do not overlap. It is −1 if
                // the series is not in the chart's collection.
                si = this.Chart.Series.IndexOf(this);
                int nseries = this.Chart.Series.Count;
                result = new double[count];
                double[] tmp = new double[result.Length];
                for (int i = 0; i < result.Length; i++)
                {
                    // Spreads one full sine cycle over the points, from 0 at i = 0 to 2π at the
                    // last point.
                    tmp[i] = Math.PI * 2.0 * i / (double)(count - 1);
                    result[i] = 2.0 + si + Math.Sin(tmp[i]);
                    // For dimensions above 0, the value is lowered by up to 0.5. Dimensions 3 and
                    // 4 then move a quarter or three quarters of the way back, depending on the
                    // parity of i + dim. For example, series 0 at i = 0 gives 2.0 for dim 0, then
                    // 1.75 rounded to 1.8 for dim 2, 1.9375 rounded to 1.9 for dim 3, and 1.8125
                    // rounded to 1.8 for dim 4.
                    if (dim > 0)
                    {
                        double s = result[i] - 0.25 * Math.Abs(1.0 - Math.Sin(tmp[i]));
                        if ((dim == 3) || (dim == 4))
                        {
                            s = ((i + dim) & 1) == 0 ? s + 0.25 * (result[i] - s) : s + 0.75 * (result[i] - s);
                        }
                        result[i] = s;
                    }
                    result[i] = Math.Round(result[i], 1);
                }
            }
            return result;
        }

        /// <summary>
        /// Snapshot of the last grouping inputs and results. GetValues reuses its items while the
        /// inputs match, and ResetBoundData clears it.
        /// </summary>
        internal GroupingState GroupState { get; private set; }

        /// <summary>
        /// Gets the values along the specified dimension.
        /// </summary>
        /// <param name="dim">The dimension to get values for.</param>
        /// <returns>
        /// Array containing the values along the specified dimension.
        /// </returns>
        public override double[] GetValues(int dim)
        {
            double[] values = null;
            // Dimension numbering follows the layout used elsewhere, such as SetData, where index
            // 1 is X and other indexes are Y sets.
            string sProp = ActualBinding, sPropX = ActualBindingX;
            if(string.IsNullOrEmpty(sProp))
            {
                // bind to X if Y is not set and Histogram.
                if (GetChartType() == C1.Chart.ChartType.Histogram)
                    sProp = sPropX;
            }
            var src = ActualItemsSource;
            
            if (GroupAxis != null && !string.IsNullOrEmpty(GroupAxis.GroupNames))
            {
                // Grouped items are reused only when the source reference, binding, axis type,
                // group names and items path all equal the stored ones.
                if (GroupState != null && GroupState.Source == ActualItemsSource && GroupState.Binding2 == ActualBinding && GroupState.Axis == GroupAxis.AxisType 
                    && GroupState.GroupNames == GroupAxis.GroupNames && GroupState.GroupItemsPath == GroupAxis.GroupItemsPath)
                {
                    src = GroupState.Items;
                }
                else
                {
                    // The callback records the inputs and results. It sets src to the grouped
                    // items and hands the label groups to the axis for drawing.
                    SourceHelper.BindSources(ActualItemsSource, ActualBindingX, ActualBinding, GroupAxis.GroupNames, GroupAxis.GroupItemsPath,
                      (source, labelGroups) =>
                      {
                          if (GroupState == null) GroupState = new GroupingState();

                          GroupState.Source = ActualItemsSource;
                          GroupState.Binding2 = ActualBinding;
                          GroupState.Axis = GroupAxis.AxisType;
                          GroupState.GroupNames = GroupAxis.GroupNames;
                          GroupState.GroupItemsPath = GroupAxis.GroupItemsPath;
                          src = GroupState.Items = source;
                          GroupState.LabelGroups = labelGroups;

                          if (GroupAxis != null)
                              GroupAxis.LabelGroups = labelGroups;
                      });
                }
            }

            // In the designer, placeholder data is shown unless the source is a non-empty array
            // and a value binding is set, so tabular sources show placeholders at design time.
            if (this.Chart != null && this.Chart.IsDesignMode())
            {
                bool useSourceForData = src != null && (src is System.Array && (src as System.Array).Length > 0 && !string.IsNullOrEmpty(sProp));
                if (src == null || !useSourceForData)
                {
                    values = getDefaultData(dim);
                    return values;
                }
            }

            if (!String.IsNullOrEmpty(sProp) && src != null)
            {
                // The helper is reused across calls until a reset. For histograms, sProp may be
                // the X binding.
                if (_helper == null)
                    _helper = new ChartBinding(sProp, sPropX, src);
                if (UseSource4Data)
                {
					if (_currencyManager == null)
                    {
                        RebindCurrencyMananger();
                        // A tabular source without a usable manager, for example when the chart
                        // has no BindingContext, yields null here. The helper and the SetData
                        // arrays are not consulted.
                        if (_currencyManager == null)
                            return null;
                    }
                    if (_currencyManager != null)
                    {
                        // Dimensions outside the helper's binding count return null. Each column
                        // is read once and then served from _arrayData until the list changes.
                        var len = _helper.GetSeriesCount();
                        if (dim < 0 || dim >= len)
                            return null;
                        if (_arrayData == null)
                            _arrayData = new double[len][];
                        if (_arrayData[dim] == null)
                        {
                            var property = _helper.GetBindingName(dim, true);
                            _arrayData[dim] = GetColumnValues(property);
                        }
                        return _arrayData[dim];
                    }
                }
                values = _helper.GetSeriesValues(dim);
            }
            // SetData arrays are the fallback when binding produced nothing. Dimensions outside
            // their range give null.
            if (values == null && _objData != null)
            {
                if (dim >= 0 && dim < _objData.GetLength(0))
                    values = _objData[dim];
            }
            return values;
        }

        /// <summary>
        /// Gets count of data points.
        /// </summary>
        /// <returns>total number of data points.</returns>
        public int GetCount()
        {
            // −1 marks that no count has been found yet. The method never returns a negative
            // number.
            int count = -1;
            string sProp = ActualBinding;
            var src = ActualItemsSource;
            if (!String.IsNullOrEmpty(sProp) && src != null)
            {
                if (_helper == null)
                    _helper = new ChartBinding(ActualBinding, ActualBindingX, ActualItemsSource);
                if (UseSource4Data)
                {
					if (_currencyManager == null)
                        RebindCurrencyMananger();
                    // On the currency path, the manager's row count is the point count.
                    if (_currencyManager != null)
                        return _currencyManager.Count;
                }
                count = _helper.GetCount();
            }
            if (count<=0 && _objData != null)
            {
                // Without bound data, the first Y set's length counts the points; SetData pads all
                // sets to one length.
                count = _objData[0]==null?0:_objData[0].Length;
            }
            return count>0?count:0;
        }

        /// <summary>
        /// Loads data from bound data to internal array.
        /// </summary>
        public void LoadBoundData()
        {
            // Reads all data ahead of time. The currency path reads every bound column into
            // _arrayData in one pass; otherwise the helper loads everything.
            if (_helper == null)
                _helper = new ChartBinding(ActualBinding, ActualBindingX, ActualItemsSource);
            if (UseSource4Data && RebindCurrencyMananger())
            {
                var list = _helper.GetBindingNames(true);
                _arrayData = GetColumnValueSets(list);
            }
            else
            {
                _helper.LoadAll();
            }
        }

        /// <summary>
        /// Fetches the latest data from the source.
        /// </summary>
        public void Rebind()
        {
            // Same effect as a source change: caches are dropped and the chart redraws, so the
            // next GetValues rereads the source.
            OnDataSourceChanged();
        }

        /// <summary>
        /// Gets the axis associated with this series.
        /// </summary>
        internal Axis GroupAxis
        {
            get
            {
                if (this.Chart == null) 
                    return null;

                // Bar charts and rotated charts group along the Y axis, others along X. The
                // series' own axis is preferred and the chart's axis is used when it is null.
                Axis ax = ChartType == C1.Chart.ChartType.Bar || Chart.Rotated ? AxisY : AxisX;
                if (ax == null) ax = Chart.ChartType == C1.Chart.ChartType.Bar || Chart.Rotated ? Chart.AxisY : Chart.AxisX;
                return ax;
            }
        }

        /// <summary>
        /// Sets data values of this <see cref="Series"/>.
        /// </summary>
        /// <param name="XValues">X values to set.</param>
        /// <param name="YValues">Y values to set.</param>
        public void SetData(double[] XValues, params double[][] YValues)
        {
            // At least one Y array is needed; with none, Max throws on the empty sequence.
            int yl = YValues.GetLength(0);
            _objData = new double[yl + 1][];

            var maxLength = 0;
            if (XValues != null)
                maxLength = XValues.Length;
            // Length of the longest non-null array among X and all Y sets. For example, X of
            // length 3 with Y sets of lengths 5 and 2 gives 5.
            maxLength = YValues.Max(yy => (yy != null && yy.Length > maxLength) ? yy.Length : maxLength);

            // Layout is first Y, then X, then the remaining Y sets. In the example, X gets 2
            // trailing NaN values and the second Y set gets 3.
            _objData[0] = regularData(YValues[0], maxLength);
            _objData[1] = regularData(XValues, maxLength);
            for (int i = 1; i < yl; i++)
                _objData[i + 1] = regularData(YValues[i], maxLength);
            Invalidate();
        }

        /// <summary>
        /// Clears all data values of this <see cref="Series"/>.
        /// </summary>
        public void ClearData()
        {
            // Only drops the arrays. The chart is not asked to redraw here.
            _objData = null;
        }

        /// <summary>
        /// Gets item by index, item from ItemsSource or ItemsSourceProvider collection are queried.
        /// </summary>
        /// <param name="i">Index of item.</param>
        /// <returns>item</returns>
        protected override object GetItem(int i)
        {
            // Grouped items take precedence over the raw source so indexes match the grouped
            // values.
            object list = GroupState != null && GroupState.Items != null ? GroupState.Items : ActualItemsSource;
            if (list is System.ComponentModel.IListSource)
            {
                // IListSource types such as DataTable are unwrapped to their list before indexing.
                list = ((System.ComponentModel.IListSource)list).GetList();
            }
            var iList = list as IList;
            if (iList != null && i < iList.Count)
            {
                return iList[i];
            }
            
            // Sources that are only enumerable are scanned linearly, so finding item i takes i + 1
            // steps.
            var entitySeq = list as System.Collections.IEnumerable;
            if (entitySeq != null)
            {
                int j = 0;
                foreach (var item in entitySeq)
                {
                    if (j++ == i)
                        return item;
                }
            }
            return base.GetItem(i);
        }

        /// <summary>
        /// Gets whether has a custom symbol to draw.
        /// </summary>
        /// <returns>true if has a custom symbol to draw otherwise false.</returns>
        protected override bool HasCustomSymbol
        {
            get
            {
                // Either event having a handler makes the renderer call the symbol hooks.
                return SymbolRendering != null || SymbolRendered != null;
            }
        }


        /// <summary>
        /// Fires before rendering symbol.
        /// </summary>
        /// <returns>true if the symbol should be rendered.</returns>
        protected override bool OnSymbolRendering(IRenderEngine engine, int i, double x, double y)
        {
            // Returns false, so the symbol is skipped, only when a handler sets Cancel. With no
            // handler, the symbol is drawn.
            if (SymbolRendering != null)
            {
                RenderSymbolEventArgs e = new RenderSymbolEventArgs(engine, this, i, new System.Drawing.PointF((float)x, (float)y));
                SymbolRendering(this, e);
                return !e.Cancel;
            }
            return true;
        }

        /// <summary>
        /// Fires after symbol rendering.
        /// </summary>
        protected override void OnSymbolRendered(IRenderEngine engine, int i, double x, double y)
        {
            if (SymbolRendered != null)
            {
                RenderSymbolEventArgs e = new RenderSymbolEventArgs(engine, this, i, new System.Drawing.PointF((float)x, (float)y));
                SymbolRendered(this, e);
            }
        }

        /// <summary>
        /// Fires when <see cref="ISeries.Visible"/> property changed
        /// </summary>
        protected override void OnVisibilityChanged()
        {
            // The chart recalculates its X values for object sources before the base class reacts.
            if (Chart != null)
                Chart.RefreshObjectInstancesXValue(this);
            base.OnVisibilityChanged();
        }

        #region through BindingSource|CurrencyManager
        private bool UseSource4Data
        {
            get
            {
                // The CurrencyManager path is used only when the mode is NotSet or CurrencyManager
                // and the actual source is tabular.
                var bm = BindingMode;
                return (bm == BindingMode.NotSet || bm == BindingMode.CurrencyManager) && CheckDataSourceType();
            }
        }

        /// <summary>
        /// Unsubscribes and drops the manager and its column cache, so the next read rebuilds both.
        /// </summary>
        private void FinalizeRebindListSource()
        {
            if (_currencyManager != null)
            {
                UnsubscribeCurrencyManager();
                _currencyManager = null;
            }
            if (_arrayData != null)
            {
                _arrayData = null;
            }
        }

        private bool CheckDataSourceType()
        {
            // Uses the actual source, so a series can follow a tabular source set only on the
            // chart.
            return IsTabularSource(ActualItemsSource);
        }

        /// <summary>
        /// It is used to refresh the CurrencyManager when datasource and chart is associated with static resource.
        /// </summary>
        /// <returns></returns>
        public bool RebindCurrencyMananger()
        {
            var bind = this.ActualBinding;
            var src = this.ActualItemsSource;
            // A BindingSource is replaced by its underlying list, which then becomes the
            // BindingContext key.
            if (src is BindingSource)
                src = (src as BindingSource).List;

            // Returns false and clears state when the currency path does not apply or when there
            // is no source, chart, BindingContext or binding.
            if (!UseSource4Data || src == null || this.Chart == null || this.Chart.BindingContext == null || bind == null)
            {
                this.FinalizeRebindListSource();
                return false;
            }

			CurrencyManager cm = null;
            try
            {
                var dm = this.ActualDataMember;
				// Only the first comma-separated binding selects the member. For example,
				// "Orders.High,Orders.Low" uses "Orders.High", whose path "Orders" replaces the
				// data member. A plain "High" has an empty path and keeps the data member.
				var binding = string.IsNullOrWhiteSpace(bind) || !bind.Contains(',') ? bind : bind.Split(',')[0];
				BindingMemberInfo bmi = new BindingMemberInfo(binding);
                dm = string.IsNullOrEmpty(bmi.BindingPath) ? dm : bmi.BindingPath;
                // Without a member, the manager is keyed by the source alone; otherwise by the
                // source and the member.
                var objCurrencyManager = string.IsNullOrWhiteSpace(dm)
                    ? this.Chart.BindingContext[src]
                    : this.Chart.BindingContext[src, dm];
                // A lookup that returns a PropertyManager leaves cm null. The method then clears
                // the old manager but still returns true, so callers also check _currencyManager.
                if (objCurrencyManager is CurrencyManager)
                {
                    cm = (CurrencyManager)objCurrencyManager;
                }
            }
            catch
            {
				// Any failure during lookup, such as an unknown member, is treated as having no
				// manager.
				this.FinalizeRebindListSource();
                return false;
            }

            // The manager is replaced and resubscribed only when it changed, so repeated calls do
            // not stack ListChanged handlers.
            if (_currencyManager != cm)
            {
                this.FinalizeRebindListSource();
                this._currencyManager = cm;
                SubscribeCurrencyManager();
            }
            return true;
        }
        #endregion

        #region subscribe for CurrencyManager handling
        private void SubscribeCurrencyManager()
        {
            // Every ListChanged subscription is paired with UnsubscribeCurrencyManager in
            // FinalizeRebindListSource.
            if (_currencyManager != null)
                _currencyManager.ListChanged += new ListChangedEventHandler(_currencyManager_ListChanged);
        }
        private void UnsubscribeCurrencyManager()
        {
            if (_currencyManager != null)
                _currencyManager.ListChanged -= new ListChangedEventHandler(_currencyManager_ListChanged);
        }

        void _currencyManager_ListChanged(object sender, ListChangedEventArgs e)
        {
            // Only the column cache is dropped. The manager, helper and grouping state stay, and
            // the next GetValues rereads the columns.
            _arrayData = null;
            Invalidate();
        }

        #endregion

        #region properies

        /// <summary>
        /// Gets the valid properties of the PropertyDescriptor types.
        /// </summary>
        /// <returns></returns>
        public PropertyDescriptor[] GetValidPropertyDescriptors()
        {
            // Uses the current manager, so the result is null until RebindCurrencyMananger has
            // found one.
            return GetNumericProperties(_currencyManager);
        }
        internal string[] GetPropertyNames()
        {
            return GetPropertyNameList(_currencyManager);
        }
        internal object[] GetRawValues(string name)
        {
            // The first column of a one-name read, or null when nothing could be read.
            var list = GetRawColumns(new string[] { name });
            if (list == null) return null;
            return list[0];
        }
        internal object[][] GetRawColumns(params string[] names)
        {
            return ReadRawColumns(_currencyManager, names);
        }
        internal double[] GetColumnValues(string name)
        {
            // One-column form of GetColumnValueSets. It returns null when no rows or no manager
            // exist.
            var list = GetColumnValueSets(new string[] { name });
            if (list == null) return null;
            return list[0];
        }
        internal double[][] GetColumnValueSets(params string[] names)
        {
            return ReadNumericColumns(_currencyManager, names);
        }

        /// <summary>
        /// Decides how ReadNumericColumns converts each value. Double is kept separate so those
        /// values take a direct cast.
        /// </summary>
        internal enum ColumnKind
        {
            Double,
            Numeric,
            Date,
            Text,
            Other,
        }

        /// <summary>
        /// Null descriptors and unlisted types map to Other. For example, decimal maps to Numeric
        /// and DateTime maps to Date.
        /// </summary>
        internal static ColumnKind[] ClassifyColumns(PropertyDescriptor[] pdlist)
        {
            Type[] otherNumberTypes = new Type[] { typeof(float), typeof(int), typeof(long), typeof(short), typeof(byte), typeof(decimal) };
            ColumnKind[] types = new ColumnKind[pdlist.Length];
            for (int i = 0; i < pdlist.Length; i++)
            {
                ColumnKind ft = ColumnKind.Other;
                if (pdlist[i] != null)
                {
                    Type pt = pdlist[i].PropertyType;
                    if (pt == typeof(double))
                        ft = ColumnKind.Double;
                    else if (otherNumberTypes.Any(p => p == pt))
                        ft = ColumnKind.Numeric;
                    else if (pt == typeof(DateTime))
                        ft = ColumnKind.Date;
                    else if (pt == typeof(String))
                        ft = ColumnKind.Text;
                    else
                        types[i] = ColumnKind.Other;
                }
                types[i] = ft;
            }
            return types;
        }

        internal static bool IsTabularSource(object _source)
        {
            object dataSourceObject = _source;
            if (dataSourceObject == null)
                return false;
            System.Type[] src = new System.Type[] { typeof(DataTable), typeof(DataSet), typeof(DataView), typeof(DataViewManager), typeof(BindingSource) };
            // Matches the exact type or a subclass of DataTable, DataSet, DataView,
            // DataViewManager or BindingSource. A plain List<T> gives false.
            return src.Any(p => dataSourceObject.GetType() == p) || src.Any(p => dataSourceObject.GetType().IsSubclassOf(p));
        }

        internal static PropertyDescriptor[] GetNumericProperties(CurrencyManager _currencyManager)
        {
            if (_currencyManager != null)
            {
                var pdc = _currencyManager.GetItemProperties();
                // The accepted types include DateTime and String as well as numbers. The result is
                // null when nothing matches or there is no manager.
                Type[] proptype = new Type[] { typeof(double), typeof(float), typeof(int), typeof(long), typeof(short), typeof(byte), typeof(decimal), typeof(DateTime), typeof(String) };
                PropertyDescriptor[] validpd = null;
                List<PropertyDescriptor> lpd = new List<PropertyDescriptor>();
                if (pdc != null)
                {
                    foreach (PropertyDescriptor pd in pdc)
                    {
                        if (proptype.Any(p => p == pd.PropertyType))
                        {
                            lpd.Add(pd);
                        }
                    }
                    if (lpd.Count == 0)
                        return null;
                    validpd = lpd.ToArray();
                    return validpd;
                }
            }
            return null;
        }
        /// <summary>
        /// Names of the properties GetNumericProperties accepts, or null when there are none.
        /// </summary>
        internal static string[] GetPropertyNameList(CurrencyManager _currencyManager)
        {
            List<string> ls = new List<string>();
            PropertyDescriptor[] validpd = GetNumericProperties(_currencyManager);
            if (validpd != null && validpd.Length > 0)
            {
                foreach (var item in validpd)
                {
                    ls.Add(item.Name);
                }
            }
            return ls.Count == 0 ? null : ls.ToArray();
        }
        internal static double[][] ReadNumericColumns(CurrencyManager _currencyManager, params string[] names)
        {
            double[][] retval = null;
            // Returns null unless names are given and the manager has a list with at least one
            // row.
            if (names != null && names.Length > 0 && _currencyManager != null && _currencyManager.List != null && _currencyManager.Count > 0)
            {
                PropertyDescriptor[] propdesc = null;
                List<PropertyDescriptor> lpd = new List<PropertyDescriptor>();
                var pdc = _currencyManager.GetItemProperties();
                foreach (var name in names)
                {
                    // Lookup ignores case. Unknown names add null descriptors, which later give
                    // null columns.
                    lpd.Add(pdc.Find(name, true));

                }
                propdesc = lpd.ToArray();
                if (propdesc != null && propdesc.Length > 0)
                {
                    ColumnKind[] datatypes = ClassifyColumns(propdesc);

                    retval = new double[propdesc.Length][];
                    for (int i = 0; i < propdesc.Length; i++)
                        retval[i] = propdesc[i] == null || datatypes[i] == ColumnKind.Text ? null : new double[_currencyManager.Count];

                    var list = _currencyManager.List;
                    for (int k = 0; k < list.Count; k++)
                    {
                        for (int j = 0; j < propdesc.Length; j++)
                        {
                            if (retval[j] == null)
                            {
                                // When only one name was requested and its column is null, the
                                // result is returned immediately with that single null entry.
                                if (propdesc.Length == 1)
                                    return retval;
                                continue;
                            }
                            object value = propdesc[j].GetValue(list[k]);
                            double f = double.NaN;
                            // Null and DBNull values become NaN, so gaps survive as missing
                            // points.
                            if (value == null || value is System.DBNull)
                            {
                                f = double.NaN;
                                retval[j][k] = f;
                            }
                            else
                            {
                                switch (datatypes[j])
                                {
                                    case ColumnKind.Double:
                                        f = (double)value;
                                        break;
                                    case ColumnKind.Numeric:
                                        // Covers float, int, long, short, byte and decimal.
                                        // Decimal may lose precision when converted.
                                        f = Convert.ToDouble(value);
                                        break;
                                    case ColumnKind.Date:
                                        // Dates become OLE Automation doubles, so they sort and
                                        // scale like numbers on an axis.
                                        f = ((DateTime)value).ToOADate();
                                        break;
                                    case ColumnKind.Text:
                                        double tf = double.NaN;
                                        if (!double.TryParse((string)value, out tf))
                                            tf = double.NaN;
                                        f = tf;
                                        break;
                                    case ColumnKind.Other:
                                    default:
                                        // Unsupported property types produce NaN for every row.
                                        f = double.NaN;
                                        break;
                                }
                                retval[j][k] = f;
                            }
                        }
                    }
                }
            }
            return retval;
        }
        internal static object[][] ReadRawColumns(CurrencyManager _currencyManager, params string[] names)
        {
            object[][] retval = null;
            // Same guards as ReadNumericColumns, but the values are kept as objects, including
            // text.
            if (names != null && names.Length > 0 && _currencyManager != null && _currencyManager.List != null && _currencyManager.Count > 0)
            {
                List<PropertyDescriptor> lpd = new List<PropertyDescriptor>();
                var pdc = _currencyManager.GetItemProperties() ;
                foreach (var item in names)
                {
                    lpd.Add(pdc.Find(item, true));
                }
                if (lpd != null && lpd.Count > 0)
                {
                    retval = new object[lpd.Count][];

                    for (int i = 0; i < lpd.Count; i++)
                        retval[i] = lpd[i] == null ? null : new object[_currencyManager.Count];

                    var list = _currencyManager.List;
                    for (int k = 0; k < list.Count; k++)
                    {
                        for (int j = 0; j < lpd.Count; j++)
                        {
                            if (retval[j] != null)
                            {
                                var value = lpd[j].GetValue(list[k]);
                                // DBNull is normalized to null, so callers test for a single empty
                                // marker.
                                retval[j][k] = (value == null || value is System.DBNull) ? null : value;
                            }
                        }
                    }
                }
            }
            return retval;
        }
        #endregion

        /// <summary>
        /// Inputs and results of one grouping pass. GetValues compares Source, Binding2, Axis,
        /// GroupNames and GroupItemsPath with current settings to decide whether Items can be
        /// reused.
        /// </summary>
        internal class GroupingState
        {
            /// <summary>
            /// Axis type
            /// </summary>
            public AxisType Axis { get; set; }
            /// <summary>
            /// ItemsSource
            /// </summary>
            public object Source { get; set; }
            /// <summary>
            /// Binding
            /// </summary>
            public string Binding2 { get; set; }
            /// <summary>
            /// GroupNames
            /// </summary>
            public string GroupNames { get; set; }
            /// <summary>
            /// GroupItemsPath
            /// </summary>
            public string GroupItemsPath { get; set; }
            /// <summary>
            /// Grouped items.
            /// </summary>
            public object Items { get; set; }
            /// <summary>
            /// Label groups.
            /// </summary>
            internal List<System.Collections.Generic.IEnumerable<DoubleRange>> LabelGroups { get; set; }
        }
    }
}
