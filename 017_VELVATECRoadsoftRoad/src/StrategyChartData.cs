/*
 * Holds the shared logic for a strategy chart: subclasses supply the axis data, labels and formats
 * through the abstract members, and ToChart turns them into a C1Chart whose series LoadSeries
 * fills. Assigning StrategyDataManager and LimitToSubtype subscribes this object to their change
 * events. A data change, or a chosen subtype forwarded into the limiter, ends in RefreshCharts,
 * which reparses the data and reloads the series once ToChart has built the chart. Dispose(bool)
 * unhooks both sources and clears the limiter's subscribers.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using C1.Win.C1Chart;
using System.ComponentModel;
using VELVATEC.Roadsoft.Road.OM.Strategy;

namespace VELVATEC.Roadsoft.Road
{
    /// <summary>
    /// Subclasses must fill their data in ParseChartData, because YChartData(i) and DataLabels[i]
    /// are read for every i below YCount. A subclass whose ChartType is XYPlot or Bar must also
    /// implement IStrategyXYPlotChart or IStrategyBarChart, since LoadSeries casts this object to
    /// them.
    /// </summary>
    public abstract class StrategyChartData : IStrategyChartData
    {
        protected int _Base_Width = 150;
        protected int _Min_Width = 315; // Chart width impacts formatting, so consider this a minimum recommended size
        protected int _Width_Increment = 30;
        protected int _Height = 165;
        protected Color _Yellow = Color.Gold;
        protected Color _Blue = Color.FromArgb(0, 114, 178);
        protected Color _Vermillion = Color.FromArgb(213, 94, 0);
        protected Color _ReddishPurple = Color.FromArgb(204, 121, 167);
        /// <summary>
        /// Applied as the chart's y axis minimum on every LoadSeries; comparison charts take the
        /// smallest of these across all compared strategies.
        /// </summary>
        protected int _YaxisMinimum;
        
        #region Chart-building internals

        public string _XaxisLabel;
        public string _YaxisLabel;
        public bool _IsPercentage;
        public Chart2DTypeEnum _ChartType;
        // Data Containers: Must be publicly available for Strategy RolllUp scripting
        private C1Chart _SingleChart;

        protected StrategyDataManager _StrategyDataManager;
        protected Strategy _Strategy;
        private SubtypeLimiter _LimitToSubtype;
        #endregion

        #region Abstract methods
        /// <summary>
        /// The number of YType charts we will make
        /// </summary>
        /// <returns></returns>
        public abstract int YCount { get; }
        public abstract List<string> DataLabels { get; }
        /// <summary>
        /// The values of the X axis
        /// </summary>
        /// <returns></returns>
        public abstract int[] XChartData { get; }
        public abstract decimal[] YChartData(int i);
        /// <summary>
        /// Should be unique for all charts
        /// </summary>
        /// <returns></returns>
        public abstract string ButtonHeader { get; }
        public abstract string ToolTipString(string label);
        public abstract string MenuName { get; }

        /// <summary>
        /// Must load all chart data to be plotable
        /// </summary>
        public abstract void ParseChartData();
        public abstract C1.Win.C1Chart.FormatEnum AnnoFormat { get; }
        public abstract string AnnoFormatString { get; }
        #endregion
        public virtual Chart2DTypeEnum ChartType
        {
            get { return _ChartType; }
        }

        public int YaxisMinimum
        {
            get { return _YaxisMinimum; }
            set { _YaxisMinimum = value; }
        }
        public virtual string XaxisLabel
        {
            get
            {
                return _XaxisLabel;
            }
        }
        public virtual string YaxisLabel
        {
            get
            {
                return _YaxisLabel;
            }
        }
        public virtual int Width
        {
            // Chart width impacts formatting, so consider this a minimum recommended size
            get
            {
                return _Min_Width;
            }
        }
        public virtual int Height
        {
            get
            {
                return _Height;
            }//To match entry form
        }

        /// <summary>
        /// Moves the two event subscriptions from the old manager to the new one. Setting the same
        /// instance again does nothing, and setting null only unsubscribes, which is how Dispose
        /// detaches.
        /// </summary>
        public StrategyDataManager StrategyDataManager
        {
            get { return _StrategyDataManager; }
            set
            {
                if (_StrategyDataManager != value)
                {
                    if (_StrategyDataManager != null)
                    {
                        _StrategyDataManager.DataChanged -= DataChanged;
                        _StrategyDataManager.PropertyChanged -= PropertyChanged;
                    }
                    _StrategyDataManager = value;
                    if (_StrategyDataManager != null)
                    {
                        _StrategyDataManager.DataChanged += DataChanged;
                        _StrategyDataManager.PropertyChanged += PropertyChanged;
                    }
                }
            }
        }
        
        /// <summary>
        /// Holds a subtype filter whose SelectedSubtype changes are announced through
        /// PropertyChanged; the owning chart reacts to them by refreshing.
        /// </summary>
        public class SubtypeLimiter : INotifyPropertyChanged
        {
            [field:NonSerialized]
            public event PropertyChangedEventHandler PropertyChanged;

            [Browsable(false)]
            public bool ListenForSelection { get; set; }
            [Browsable(false)]
            public bool LimitToSubtype { get; set; }
            private int _SelectedSubtype;
            [Browsable(false)]
            public int SelectedSubtype
            {
                get { return _SelectedSubtype; }
                set
                {
                    // Only a real change notifies, so assigning the current subtype again causes
                    // no refresh.
                    if (_SelectedSubtype != value)
                    {
                        _SelectedSubtype = value;
                        OnPropertyChanged(nameof(SelectedSubtype));
                    }
                }
            }

            public SubtypeLimiter(bool listen, bool limit, int subtype)
            {
                ListenForSelection = listen;
                LimitToSubtype = limit;
                // Runs before anyone can subscribe, so the initial value reaches no handler.
                SelectedSubtype = subtype;
            }

            protected virtual void OnPropertyChanged(string propertyName)
            {
                var handler = PropertyChanged;
                if (handler != null)
                    handler(this, new PropertyChangedEventArgs(propertyName));
            }

            /// <summary>
            /// Drops every subscriber at once, including any added by other owners.
            /// </summary>
            internal void DetonateEvents()
            {
                PropertyChanged = null;
            }
        }

        public SubtypeLimiter LimitToSubtype
        {
            get
            {
                // A missing limiter is replaced through the setter, so the default one (not
                // listening, not limiting, subtype Int32.MinValue) is subscribed like any assigned
                // limiter.
                LimitToSubtype = _LimitToSubtype ?? new SubtypeLimiter(false, false, Int32.MinValue);
                return _LimitToSubtype;
            }
            set
            {
                if (_LimitToSubtype != value)
                {
                    if (_LimitToSubtype != null)
                        _LimitToSubtype.PropertyChanged -= SubtypeLimiterPropertyChanged;
                    _LimitToSubtype = value;
                    if (_LimitToSubtype != null)
                        _LimitToSubtype.PropertyChanged += SubtypeLimiterPropertyChanged;
                }
            }
        }
        
        public void DataChanged(object sender, EventArgs e)
        {
            RefreshCharts();
        }

        private void PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Forwards the manager's new ChosenSubtype only when the limiter listens. The limiter
            // then raises its own event, which reaches RefreshCharts through
            // SubtypeLimiterPropertyChanged if the value differs.
            if (LimitToSubtype.ListenForSelection && e.PropertyName==nameof(StrategyDataManager.ChosenSubtype))
                LimitToSubtype.SelectedSubtype = StrategyDataManager.ChosenSubtype;
        }

        private void SubtypeLimiterPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(SubtypeLimiter.SelectedSubtype))
                RefreshCharts();
        }

        /// <summary>
        /// Refresh all data, then update charts if they've been built
        /// </summary>
        private void RefreshCharts()
        {
            // Throws before parsing when no subtype has Use set, so a strategy with none in use
            // cannot be charted.
            if (_Strategy.SubTypes.FirstOrDefault(subtype => subtype.Use) == null)
                throw new ArgumentException("Strategy needs at least one valid Subtype to function");
            ParseChartData();
            if(_SingleChart!=null)
                LoadSeries();
        }

        /// <summary>
        /// Exports the data to a C1Chart
        /// </summary>
        /// <returns></returns>
        public C1Chart ToChart()
        {
            // Each call builds a new chart and makes it the one later refreshes update; a chart
            // returned by an earlier call is no longer reloaded.
            _SingleChart = new C1Chart();
            _SingleChart.Name = ToString();
            _SingleChart.Size = new Size(Width, Height);
            LoadSeries();

            _SingleChart.Legend.Compass = CompassEnum.North;
            _SingleChart.Legend.Visible = ChartType == Chart2DTypeEnum.Bar;

            _SingleChart.ChartArea.AxisX.Text = XaxisLabel;
            _SingleChart.ChartArea.AxisY.Text = YaxisLabel;
            _SingleChart.ChartArea.AxisY.AnnoFormat = AnnoFormat;
            _SingleChart.ChartArea.AxisY.AnnoFormatString = AnnoFormatString;
            _SingleChart.ToolTip.Enabled = true;
            _SingleChart.ToolTip.PlotElement = PlotElementEnum.AnyPoint;
            return _SingleChart;
        }

        /// <summary>
        /// Syncs the chart's series and labels with its y and x data respectively
        /// </summary>
        private void LoadSeries()
        {
            _SingleChart.ChartArea.AxisY.Min = YaxisMinimum;
            _SingleChart.ChartArea.AxisY.AutoMax = true;
            _SingleChart.ChartArea.AxisY.GridMajor.Visible = true;
            
            _SingleChart.ChartGroups[0].ChartData.SeriesList.Clear();
            _SingleChart.ChartGroups[0].Is100Percent = _IsPercentage;
            _SingleChart.ChartGroups[0].ChartType = ChartType;
            // Stacked is combined with |=, so once a bar chart has been stacked, a later reload
            // keeps it stacked even if IsStackedBarChart turns false.
            if(ChartType == Chart2DTypeEnum.Bar)
                _SingleChart.ChartGroups[0].Stacked |= ((IStrategyBarChart)this).IsStackedBarChart;
            // One series per y index; a Bar chart needs BarColor to hold at least YCount colors.
            for (int i = 0; i < YCount; ++i)
            {
                ChartDataSeries series = _SingleChart.ChartGroups[0].ChartData.SeriesList.AddNewSeries();
                series.Label = DataLabels[i];
                switch (ChartType)
                {
                    case Chart2DTypeEnum.XYPlot:
                        series.LineStyle.Color = ((IStrategyXYPlotChart)this).LineColor;
                        series.SymbolStyle.Color = ((IStrategyXYPlotChart)this).DotColor;
                        break;
                        
                    case Chart2DTypeEnum.Bar:
                        series.LineStyle.Color = ((IStrategyBarChart)this).BarColor[i];
                        break;
                }
                // Poke some data into it
                series.X.CopyDataIn(XChartData);
                var xAxis = _SingleChart.ChartArea.AxisX;
                // The axis labels are cleared and refilled from XChartData in each series pass, so
                // the result is the same set of labels whatever YCount is.
                xAxis.ValueLabels.Clear();
                xAxis.AnnoMethod = AnnotationMethodEnum.ValueLabels;
                foreach (int label in XChartData)
                {
                    // X values are two-digit years, and a value whose year (value + 2000) is
                    // before the strategy's base year is labelled Init. For example, with base
                    // year 2024, the value 23 gives Init while 24 gives 24.
                    if (_Strategy != null && label + 2000 < _Strategy.BaseYear)
                        xAxis.ValueLabels.Add(label, "Init");
                    else
                        xAxis.ValueLabels.Add(label, label.ToString());
                }
                xAxis.NoAnnoOverlap = true;
                xAxis.TickMinor = TickMarksEnum.None;
                series.Y.CopyDataIn(YChartData(i));
                series.TooltipText = ToolTipString(DataLabels[i]);
                
                // Keeps the current font size and switches only the family.
                _SingleChart.Font = new Font(new FontFamily("Segoe UI"), _SingleChart.Font.Size);
            }
            // Forces a repaint so the changes made by a refresh become visible.
            _SingleChart.Invalidate();
        }

#pragma warning disable IDE1006 // Naming Styles
        internal void Dispose(bool disposing)
        {
            // Setting null through the properties unhooks this object from the manager's and the
            // limiter's events. The limiter is also emptied of every subscriber before it is
            // dropped.
            StrategyDataManager = null;
            LimitToSubtype.DetonateEvents();
            LimitToSubtype = null;
        }
#pragma warning restore IDE1006 // Naming Styles
    }
}
