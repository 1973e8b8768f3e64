/*
 * Shows several strategies side by side for one kind of chart, picked by a ChartData mode. The
 * constructor picks the chart data type. On Load, LoadData builds one chart data object per
 * strategy and CalibrateCharts draws them. They go either into the two designer charts or, in
 * rating distribution mode, into a scrolling panel of generated charts. On Shown,
 * LoadStrategiesToStrip puts a button for every strategy into one grid container in the expanded
 * panel, and clicks or drag and drop move buttons between the expanded and collapsed panels. A
 * PropertyChanged from the StrategyDataManager copies the chosen subtype into every chart data's
 * limiter, redraws the charts and raises SubtypeChanged so each container refreshes its grid.
 */
#region Includes

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

using DALRINOR.Common.Utils;
using DALRINOR.WinForms.Controls;

using C1.Win.C1Chart;

using VELVATEC.Roadsoft.Road.OM.Strategy;
using VELVATEC.Roadsoft.Shared;
using VELVATEC.Roadsoft.Road.Properties;

#endregion

namespace VELVATEC.Roadsoft.Road
{
    public class StrategyChartCompareForm : RSLDCBaseDockableForm
    {
        /// <summary>
        /// Selects the chart data type the form builds. The constructor and LoadData each switch on
        /// it, so a new member needs a case in both switches.
        /// </summary>
        public enum ChartData : int
        {
            CbYC = -1, AvgBRATETOR = -2, PASER = -3, ToMP = -4, RatingDC = -5
        }

        private StrategyDataManager _StrategyDataManager;
        /// <summary>
        /// The setter moves the PropertyChanged subscription from the old manager to the new one,
        /// so only the current manager triggers refreshes. Setting null, as Dispose does, just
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
                        _StrategyDataManager.PropertyChanged -= _StrategyDataManager_PropertyChanged;
                    }
                    _StrategyDataManager = value;
                    if (_StrategyDataManager != null)
                    {
                        _StrategyDataManager.PropertyChanged += _StrategyDataManager_PropertyChanged;
                    }
                }
            }
        }

        /// <summary>
        /// Raised by RefreshChartsAndGrid after the charts are redrawn. Every grid container added
        /// to the expanded panel subscribes its RefreshGrid here.
        /// </summary>
        public event EventHandler SubtypeChanged;

        private void OnSubtypeChanged()
        {
            // Copying to a local means a subscriber removed between the null check and the call
            // cannot leave a null delegate being invoked.
            EventHandler handler = SubtypeChanged;
            if (null != handler)
                handler(this, EventArgs.Empty);
        }

        /// <summary>
        /// List order fixes the "S - n" series names and the order of the buttons in the strip.
        /// </summary>
        private List<Strategy> _ComparisonStrategies;
        /// <summary>
        /// Holds one entry per strategy in the same order. Entry 0 builds every comparison chart
        /// from the whole list.
        /// </summary>
        private List<StrategyCompareChartData> _ComparableData;
        /// <summary>
        /// Drag over compares a dragged button's GridData type with this, so buttons carrying
        /// another chart type are refused.
        /// </summary>
        private System.Type _ChartType;
        /// <summary>
        /// Used only in rating distribution mode. It is created on first use and cleared and reused
        /// on later calibrations.
        /// </summary>
        private FlowLayoutPanel _FlowLayoutPanel;
        private Image _CollapseImage;
        private Image _ExpandImage;

        #region WinForm

        /// <summary>
        /// Picks the chart type and images now, but waits for Load to build data and for Shown to
        /// fill the strip. The strip's Single lookup therefore runs after _ComparableData exists.
        /// </summary>
        protected StrategyChartCompareForm(List<Strategy> comparisonStrategies, StrategyDataManager sdm, ChartData mode)
            : base()
        {
            InitializeComponent();
            IncreaseDecreaseDefaultFont = -1;
            CloseButtonVisible = false;
            CloseButton = false;

            //Set chart type
            switch (mode)
            {
                case ChartData.AvgBRATETOR: _ChartType = typeof(ChartDataAvgBRATETOR); break;
                case ChartData.CbYC: _ChartType = typeof(ChartDataCbYC); break;
                case ChartData.PASER: _ChartType = typeof(ChartDataPASER); break;
                case ChartData.ToMP: _ChartType = typeof(ChartDataToMP); break;
                case ChartData.RatingDC: _ChartType = typeof(ChartDataRatingDC); break;
            }

            // Each arrow is resized to 17x17 and then rescaled for DPI. Both images are handed to
            // every strategy button.
            _CollapseImage = Utilities.RescaleImageForHighDPI(SharedUtils.ResizeImage(Resources.CollapseArrow, 17, 17), this);
            _ExpandImage = Utilities.RescaleImageForHighDPI(SharedUtils.ResizeImage(Resources.ExpandArrow, 17, 17), this);

            _ComparisonStrategies = comparisonStrategies;
            // Assigning through the property, not the field, subscribes to PropertyChanged.
            StrategyDataManager = sdm;

            // Load and Shown each catch their own exceptions and show them to the user, so a
            // failure does not escape the event.
            this.Load += (object o, EventArgs e) =>
            {
                try
                {
                    LoadData(mode);
                    CalibrateCharts();
                }
                catch (Exception ex)
                {
                    CommonUtils.DisplayException(ex, this);
                }
            };

            this.Shown += (object o, EventArgs e) =>
                {
                    try
                    {
                        LoadStrategiesToStrip();
                    }
                    catch (Exception ex)
                    {
                        CommonUtils.DisplayException(ex, this);
                    }
                };
        }

        /// <summary>
        /// Builds one chart data per strategy, in list order. Each name comes from the strategy's
        /// index: the third strategy, at index 2, becomes "S - 3". IndexOf finds the first match,
        /// so the same strategy listed twice would get one number. TabText is set on every pass,
        /// always to the same text for the mode.
        /// </summary>
        private void LoadData(ChartData mode)
        {
            List<StrategyCompareChartData> charts = new List<StrategyCompareChartData>();
            foreach (Strategy s in _ComparisonStrategies.ToList())
            {
                //Set StrategyCompareChartData
                StrategyCompareChartData chart = null;
                // Each strategy gets its own limiter. Its int.MinValue subtype is the same value
                // the PropertyChanged handler treats as no chosen subtype.
                StrategyChartData.SubtypeLimiter defaultLimiter = new StrategyChartData.SubtypeLimiter(false, false, int.MinValue);
                switch (mode)
                {
                    case ChartData.AvgBRATETOR: chart = new ChartDataAvgBRATETOR(Chart2DTypeEnum.XYPlot, s, defaultLimiter); TabText = "Avg BRATETOR"; break;
                    case ChartData.CbYC: chart = new ChartDataCbYC(s, defaultLimiter); TabText = "Cost by Year"; break;
                    case ChartData.PASER: chart = new ChartDataPASER(Chart2DTypeEnum.Bar, s, defaultLimiter); TabText = "Avg Rating"; break;
                    case ChartData.ToMP: chart = new ChartDataToMP(s, defaultLimiter); TabText = "Maint. Performed"; break;
                    case ChartData.RatingDC:
                        {
                            // Categories and ranges pair up by index. Range(start, count) gives
                            // Poor 1–4, Fair 5–7 and Good 8–10.
                            List<string> dcCategory = new List<string> { "Poor", "Fair", "Good" };
                            List<int> poorRange = Enumerable.Range(1, 4).ToList();
                            List<int> fairRange = Enumerable.Range(5, 3).ToList();
                            List<int> goodRange = Enumerable.Range(8, 3).ToList();
                            List<List<int>> dcRange = new List<List<int>> { poorRange, fairRange, goodRange };
                            chart = new ChartDataRatingDC(dcCategory, dcRange, s, defaultLimiter);
                            TabText = "Rating Distribution";

                        }
                        break;
                }
                //Update series names to include strategy number instead of
                //the strategy name
                chart.CompareName = "S - " + (_ComparisonStrategies.IndexOf(s) + 1);
                charts.Add(chart);
            }
            _ComparableData = charts;
        }

        /// <summary>
        /// Every strategy starts docked in one shared container in the expanded panel. Single
        /// throws unless exactly one chart data matches each StrategyID, so the compared strategies
        /// need distinct IDs.
        /// </summary>
        public void LoadStrategiesToStrip()
        {
            CompareStrategiesGridContainer container = new CompareStrategiesGridContainer();
            foreach (Strategy strat in _ComparisonStrategies)
            {
                CompareStrategiesStrategyButton sb = new CompareStrategiesStrategyButton(strat, _ComparableData.Single(x => x.Strategy.StrategyID == strat.StrategyID), _ExpandImage, _CollapseImage);
                sb.ControlMode = CompareStrategiesStrategyButton.ButtonMode.Docked;
                sb.Click += Temp_Click;
                container.AddButton(sb);
                sb.Initialize();
            }
            _ExpandedStrategiesFlowLayoutPanel.Controls.Add(container);
        }

        /// <summary>
        /// Gives the button its own new container. Adding that container to the expanded panel
        /// fires ControlAdded, which connects it to the form's events.
        /// </summary>
        private CompareStrategiesGridContainer AddToExpandedFlowPanel(CompareStrategiesStrategyButton button)
        {
            button.ControlMode = CompareStrategiesStrategyButton.ButtonMode.Docked;
            CompareStrategiesGridContainer returnGrid = new CompareStrategiesGridContainer();
            returnGrid.AddButton(button);
            _ExpandedStrategiesFlowLayoutPanel.Controls.Add(returnGrid);
            return returnGrid;
        }

        /// <summary>
        /// Runs on Load and on every subtype change, so it is written to run again on the same
        /// controls. The doughnut panel clears and reuses itself on each run. Chart_Click and
        /// Flp_SizeChanged are taken off the reused controls before they are subscribed again.
        /// </summary>
        private void CalibrateCharts()
        {
            //The MultiLevel Doughnut Charts will use a FlowLayoutPanel
            if (_ChartType == typeof(ChartDataRatingDC))
            {
                // Lets every generated chart start from the same PropBag layout as _ByYearC1Chart.
                ComponentResourceManager resources = new ComponentResourceManager(typeof(StrategyChartCompareForm));
                if (null == _FlowLayoutPanel) _FlowLayoutPanel = new FlowLayoutPanel();
                else _FlowLayoutPanel.Controls.Clear();
                _ByYearC1Chart.Visible = false;
                _TotalsC1Chart.Visible = false;
                // Placed at cell 0,0 across both columns, the panel takes the row where the two
                // hidden designer charts sit.
                _MainTableLayoutPanel.Controls.Add(_FlowLayoutPanel, 0, 0);
                _MainTableLayoutPanel.SetColumnSpan(_FlowLayoutPanel, 2);
                _FlowLayoutPanel.Dock = DockStyle.Fill;
                _FlowLayoutPanel.SizeChanged -= Flp_SizeChanged;
                _FlowLayoutPanel.SizeChanged += Flp_SizeChanged;
                _FlowLayoutPanel.AutoScroll = true;
                _FlowLayoutPanel.FlowDirection = FlowDirection.TopDown;
                // One chart per entry of the first chart data's XChartData. For example, five
                // entries give five charts, each comparing all strategies at that index.
                for (int i = 0; i < _ComparableData[0].XChartData.Length; i++)
                {
                    C1Chart chart = new C1Chart();
                    ((System.ComponentModel.ISupportInitialize)(chart)).BeginInit();
                    chart.PropBag = resources.GetString("_ByYearC1Chart.PropBag");
                    ((System.ComponentModel.ISupportInitialize)(chart)).EndInit();
                    chart = (_ComparableData[0] as ChartDataRatingDC).ToYearlyComparisonChart(_ComparableData, chart, i);
                    _FlowLayoutPanel.Controls.Add(chart);
                    // In a TopDown flow a break after each chart starts a new column. The charts
                    // therefore line up horizontally.
                    _FlowLayoutPanel.SetFlowBreak(chart, true);
                    chart.Click += Chart_Click;
                }
                // Called once here so the new charts are sized before any real resize happens.
                Flp_SizeChanged(_FlowLayoutPanel, new EventArgs());
            }
            //Everything else uses a C1Chart
            else
            {
                // Entry 0 builds the comparison from the whole list. Without totals the by-year
                // chart spans both columns and the totals chart is hidden.
                _ByYearC1Chart = (_ComparableData[0] as StrategyCompareChartData).ToByYearComparisonChart(_ComparableData, _ByYearC1Chart);
                if ((_ComparableData[0] as StrategyCompareChartData).HasTotals)
                {
                    _TotalsC1Chart = (_ComparableData[0] as StrategyCompareChartData).ToTotalComparisonChart(_ComparableData, _TotalsC1Chart);
                }
                else
                {
                    _MainTableLayoutPanel.SetColumnSpan(_ByYearC1Chart, 2);
                }
                _TotalsC1Chart.Visible = (_ComparableData[0] as StrategyCompareChartData).HasTotals;

                // Removing before adding keeps repeated calibrations from stacking click handlers.
                _ByYearC1Chart.Click -= Chart_Click;
                _ByYearC1Chart.Click += Chart_Click;
                _TotalsC1Chart.Click -= Chart_Click;
                _TotalsC1Chart.Click += Chart_Click;
            }
        }

        /// <summary>
        /// Sizes each chart to a quarter of the panel's width and its height minus 24. A 1000x500
        /// panel gives 250x476 charts, so four fit across before horizontal scrolling.
        /// </summary>
        private void Flp_SizeChanged(object sender, EventArgs e)
        {
            FlowLayoutPanel flp = sender as FlowLayoutPanel;
            if (flp.Controls.Count == 0) return;
            foreach (var o in flp.Controls)
            {
                ((Control)o).Size = new Size(flp.Width / 4, flp.Height - 24);
            }
            flp.Controls.Add(flp.Controls[flp.Controls.Count - 1]);
            flp.HorizontalScroll.Visible = true;
            flp.Invalidate();
            flp.VerticalScroll.Visible = false;
        }

        /// <summary>
        /// Charts are redrawn before the event is raised, so containers refresh their grids after
        /// the chart data is updated.
        /// </summary>
        public void RefreshChartsAndGrid()
        {
            CalibrateCharts();
            OnSubtypeChanged();
        }
        #endregion

        #region Data Functions
        /// <summary>
        /// Handles any property change, not just the subtype. A ChosenSubtype of int.MinValue turns
        /// limiting off. A ChosenSubtype of 3 turns it on and selects subtype 3.
        /// </summary>
        private void _StrategyDataManager_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            foreach (StrategyCompareChartData chartData in _ComparableData)
            {
                chartData.LimitToSubtype.LimitToSubtype = this.StrategyDataManager.ChosenSubtype != int.MinValue;
                chartData.LimitToSubtype.SelectedSubtype = this.StrategyDataManager.ChosenSubtype;
            }
            //Refresh the charts and grids
            RefreshChartsAndGrid();
        }
        #endregion

        #region Event Handlers
        /// <summary>
        /// Toggles a clicked button. An undocked button returns to the expanded panel in a new
        /// container. A docked one becomes undocked and moves to the collapsed panel, which takes
        /// it from its old parent.
        /// </summary>
        private void Temp_Click(object sender, EventArgs e)
        {
            CompareStrategiesStrategyButton button = sender as CompareStrategiesStrategyButton;
            if (button.ControlMode == CompareStrategiesStrategyButton.ButtonMode.Undocked)
            {
                AddToExpandedFlowPanel(button);
            }
            else
            {
                button.ControlMode = CompareStrategiesStrategyButton.ButtonMode.Undocked;
                _CollapsedStrategiesFlowLayoutPanel.Controls.Add(button);
            }
        }

        #region MoveLeft/MoveRight
        /// <summary>
        /// The sender is a container in the expanded panel. It moves one place in child order and
        /// stays put at the ends. With three containers, the one at index 2 stays where it is.
        /// </summary>
        private void Container_MoveRight(object sender, EventArgs e)
        {
            Control sb = sender as Control;
            int index = _ExpandedStrategiesFlowLayoutPanel.Controls.GetChildIndex(sb) + 1;
            if (index < _ExpandedStrategiesFlowLayoutPanel.Controls.Count)
                _ExpandedStrategiesFlowLayoutPanel.Controls.SetChildIndex(sb, index);
        }

        private void Container_MoveLeft(object sender, EventArgs e)
        {
            Control sb = sender as Control;
            int index = _ExpandedStrategiesFlowLayoutPanel.Controls.GetChildIndex(sb) - 1;
            if (index >= 0)
                _ExpandedStrategiesFlowLayoutPanel.Controls.SetChildIndex(sb, index);
        }
        #endregion

        /// <summary>
        /// Opens the chart wizard for whichever chart was clicked.
        /// </summary>
        private void Chart_Click(object sender, EventArgs e)
        {
            (sender as C1Chart).ShowWizard();
        }
        #endregion

        #region Drag and Drop Handlers
        /// <summary>
        /// Entry accepts everything; DragOver then decides per position.
        /// </summary>
        private void _CollapsedStrategiesFlowLayoutPanel_DragEnter(object sender, DragEventArgs e)
        {
            e.Effect = DragDropEffects.All;
        }

        private void _ExpandedStrategiesFlowLayoutPanel_DragEnter(object sender, DragEventArgs e)
        {
            e.Effect = DragDropEffects.All;
        }

        /// <summary>
        /// Reads the data in its first offered format. A strategy button is accepted only when its
        /// GridData type matches this form's chart type. Any other data is accepted only if it is
        /// Draggable.
        /// </summary>
        private void _CollapsedStrategiesFlowLayoutPanel_DragOver(object sender, DragEventArgs e)
        {
            object data = e.Data.GetData(e.Data.GetFormats()[0]);
            CompareStrategiesStrategyButton dragged = data as CompareStrategiesStrategyButton;
            if (dragged != null ? dragged.GridData.GetType() != _ChartType : !(data is Draggable))
            {
                e.Effect = DragDropEffects.None;
                return;
            }
            e.Effect = DragDropEffects.All;
        }

        private void _ExpandedStrategiesFlowLayoutPanel_DragOver(object sender, DragEventArgs e)
        {
            object data = e.Data.GetData(e.Data.GetFormats()[0]);
            CompareStrategiesStrategyButton dragged = data as CompareStrategiesStrategyButton;
            // Same rule as the collapsed strip, except data that is not a button must be a grid
            // container.
            if (dragged != null ? dragged.GridData.GetType() != _ChartType : !(data is CompareStrategiesGridContainer))
            {
                e.Effect = DragDropEffects.None;
                return;
            }
            e.Effect = DragDropEffects.All;
        }

        /// <summary>
        /// The item under the drop point decides the position. Dropping on empty space gives a null
        /// child, GetChildIndex returns -1 without throwing, and SetChildIndex treats -1 as the
        /// last position.
        /// </summary>
        private void _CollapsedStrategiesFlowLayoutPanel_DragDrop(object sender, DragEventArgs e)
        {
            Draggable obj = (Draggable)e.Data.GetData(e.Data.GetFormats()[0]);
            FlowLayoutPanel destination = (FlowLayoutPanel)sender;
            FlowLayoutPanel source = (FlowLayoutPanel)obj.Parent;
            CompareStrategiesStrategyButton b = obj.GetDroppableControl(Draggable.Mode.Collapsed) as CompareStrategiesStrategyButton;

            //Find the Item
            Point point = destination.PointToClient(new Point(e.X, e.Y));
            Control d = destination.GetChildAtPoint(point);

            //If from another richpanel, remove from it's initial position
            //And update consequently
            if (source != destination)
            {
                // A drop within the same strip needs no add; the reorder below is enough.
                destination.Controls.Add(b);
            }

            int index = destination.Controls.GetChildIndex(d, false);
            destination.Controls.SetChildIndex(b, index);
            destination.Invalidate();
        }

        /// <summary>
        /// A drop from elsewhere must be a strategy button and gets a new container. A drop within
        /// this panel is a container being reordered. Either way the container goes to the index of
        /// the child under the pointer, or last on empty space.
        /// </summary>
        private void _ExpandedStrategiesFlowLayoutPanel_DragDrop(object sender, DragEventArgs e)
        {
            Control obj = (Control)e.Data.GetData(e.Data.GetFormats()[0]);
            FlowLayoutPanel destination = (FlowLayoutPanel)sender;
            FlowLayoutPanel source = (FlowLayoutPanel)obj.Parent;
            CompareStrategiesGridContainer sgc;

            //Find the Item
            Point point = destination.PointToClient(new Point(e.X, e.Y));
            Control d = destination.GetChildAtPoint(point);

            //If from another richpanel, remove from it's initial position
            //And update consequently
            if (source != destination)
            {
                CompareStrategiesStrategyButton button = obj as CompareStrategiesStrategyButton;
                sgc = AddToExpandedFlowPanel(button);
            }
            else
            {
                sgc = obj as CompareStrategiesGridContainer;
            }

            int index = destination.Controls.GetChildIndex(d, false);
            destination.Controls.SetChildIndex(sgc, index);
            destination.Invalidate();
        }

        private void _CollapsedStrategiesFlowLayoutPanel_ControlAdded(object sender, ControlEventArgs e)
        {
            // Each button gets a flow break, so the TopDown strip holds one button per column.
            _CollapsedStrategiesFlowLayoutPanel.SetFlowBreak(e.Control, true);
        }

        private void _ExpandedStrategiesFlowLayoutPanel_ControlAdded(object sender, ControlEventArgs e)
        {
            CompareStrategiesGridContainer cgc = e.Control as CompareStrategiesGridContainer;
            cgc.MoveLeft += Container_MoveLeft;
            cgc.MoveRight += Container_MoveRight;
            // Containers resize with the form and refresh their grids on every subtype change.
            // ControlRemoved below undoes both subscriptions.
            SizeChanged += cgc.StrategyChartCompareForm_SizeChanged;
            SubtypeChanged += cgc.RefreshGrid;
        }

        private void _ExpandedStrategiesFlowLayoutPanel_ControlRemoved(object sender, ControlEventArgs e)
        {
            CompareStrategiesGridContainer cgc = e.Control as CompareStrategiesGridContainer;
            SizeChanged -= cgc.StrategyChartCompareForm_SizeChanged;
            SubtypeChanged -= cgc.RefreshGrid;
        }
        #endregion

        #region Drag and Drop Winforms Fixes

        //Note: The height is here because the style visable scrollbar style doesn't actually do anything. So unless we
        //have this, all the strategies in the strip will have a scrollbar for no reason because, they are actually
        //just below the flowlayoutpanel's view without this.
        private void _CollapsedStrategiesFlowLayoutPanel_Paint(object sender, PaintEventArgs e)
        {
            FlowLayoutPanel flp = sender as FlowLayoutPanel;
            // Switches only between the exact heights 43 and 60, a 17-pixel change for the
            // scrollbar. Any other height is left alone.
            if (flp.HorizontalScroll.Visible && flp.Height == 43)
            {
                flp.Height = 60;
                return;
            }
            else if (!flp.HorizontalScroll.Visible && flp.Height == 60)
            {
                flp.Height = 43;
                return;
            }
        }

        private void _ExpandedStrategiesFlowLayoutPanel_Paint(object sender, PaintEventArgs e)
        {
            FlowLayoutPanel flp = sender as FlowLayoutPanel;
            // Same approach as the collapsed strip, switching between exactly 394 and 411.
            if (flp.HorizontalScroll.Visible && flp.Height == 394)
            {
                flp.Height = 411;
                return;
            }
            else if (!flp.HorizontalScroll.Visible && flp.Height == 411)
            {
                flp.Height = 394;
                return;
            }
        }
        #endregion

        #region Overridden Functions
        private void StrategyChartCompareForm_Shown(object sender, EventArgs e)
        {
            // Hides the icon on the form and on the dock panel's document tabs.
            ShowIcon = false;
            DockPanel.ShowDocumentIcon = false;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            // Clearing fires ControlRemoved for each container, which detaches it from SizeChanged
            // and SubtypeChanged before disposal.
            _ExpandedStrategiesFlowLayoutPanel.Controls.Clear();
            if (disposing)
            {
                // Setting null through the property unsubscribes from the manager's
                // PropertyChanged.
                StrategyDataManager = null;
            }
            base.Dispose(disposing);
        }
        #endregion

        #region Component Designer generated code

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private C1.Win.C1Chart.C1Chart _ByYearC1Chart;
        private System.Windows.Forms.FlowLayoutPanel _CollapsedStrategiesFlowLayoutPanel;
        private System.Windows.Forms.FlowLayoutPanel _ExpandedStrategiesFlowLayoutPanel;
        private C1.Win.C1Chart.C1Chart _TotalsC1Chart;
        private System.Windows.Forms.TableLayoutPanel _MainTableLayoutPanel;

        /// <summary>
        /// Builds a two-column, 50/50 table. Row 0 holds the by-year and totals charts, row 1 the
        /// auto-sized collapsed strip, and row 2 the expanded panel. Rows 0 and 2 share the
        /// remaining height equally.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(StrategyChartCompareForm));
            this._ByYearC1Chart = new C1.Win.C1Chart.C1Chart();
            this._TotalsC1Chart = new C1.Win.C1Chart.C1Chart();
            this._CollapsedStrategiesFlowLayoutPanel = new System.Windows.Forms.FlowLayoutPanel();
            this._ExpandedStrategiesFlowLayoutPanel = new System.Windows.Forms.FlowLayoutPanel();
            this._MainTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            ((System.ComponentModel.ISupportInitialize)(this._ByYearC1Chart)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._TotalsC1Chart)).BeginInit();
            this._MainTableLayoutPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // _ByYearC1Chart
            // 
            this._ByYearC1Chart.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this._ByYearC1Chart.Location = new System.Drawing.Point(3, 4);
            this._ByYearC1Chart.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this._ByYearC1Chart.Name = "_ByYearC1Chart";
            this._ByYearC1Chart.PropBag = resources.GetString("_ByYearC1Chart.PropBag");
            this._ByYearC1Chart.Size = new System.Drawing.Size(513, 468);
            this._ByYearC1Chart.TabIndex = 0;
            // 
            // _TotalsC1Chart
            // 
            this._TotalsC1Chart.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this._TotalsC1Chart.Location = new System.Drawing.Point(522, 4);
            this._TotalsC1Chart.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this._TotalsC1Chart.Name = "_TotalsC1Chart";
            this._TotalsC1Chart.PropBag = resources.GetString("_TotalsC1Chart.PropBag");
            this._TotalsC1Chart.Size = new System.Drawing.Size(514, 468);
            this._TotalsC1Chart.TabIndex = 1;
            // 
            // _CollapsedStrategiesFlowLayoutPanel
            // 
            this._CollapsedStrategiesFlowLayoutPanel.AllowDrop = true;
            this._CollapsedStrategiesFlowLayoutPanel.AutoScroll = true;
            this._CollapsedStrategiesFlowLayoutPanel.BackColor = System.Drawing.Color.Silver;
            this._CollapsedStrategiesFlowLayoutPanel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this._MainTableLayoutPanel.SetColumnSpan(this._CollapsedStrategiesFlowLayoutPanel, 2);
            this._CollapsedStrategiesFlowLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this._CollapsedStrategiesFlowLayoutPanel.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
            this._CollapsedStrategiesFlowLayoutPanel.Location = new System.Drawing.Point(3, 480);
            this._CollapsedStrategiesFlowLayoutPanel.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this._CollapsedStrategiesFlowLayoutPanel.Name = "_CollapsedStrategiesFlowLayoutPanel";
            this._CollapsedStrategiesFlowLayoutPanel.Size = new System.Drawing.Size(1033, 78);
            this._CollapsedStrategiesFlowLayoutPanel.TabIndex = 2;
            this._CollapsedStrategiesFlowLayoutPanel.ControlAdded += new System.Windows.Forms.ControlEventHandler(this._CollapsedStrategiesFlowLayoutPanel_ControlAdded);
            this._CollapsedStrategiesFlowLayoutPanel.DragDrop += new System.Windows.Forms.DragEventHandler(this._CollapsedStrategiesFlowLayoutPanel_DragDrop);
            this._CollapsedStrategiesFlowLayoutPanel.DragEnter += new System.Windows.Forms.DragEventHandler(this._CollapsedStrategiesFlowLayoutPanel_DragEnter);
            this._CollapsedStrategiesFlowLayoutPanel.DragOver += new System.Windows.Forms.DragEventHandler(this._CollapsedStrategiesFlowLayoutPanel_DragOver);
            this._CollapsedStrategiesFlowLayoutPanel.Paint += new System.Windows.Forms.PaintEventHandler(this._CollapsedStrategiesFlowLayoutPanel_Paint);
            // 
            // _ExpandedStrategiesFlowLayoutPanel
            // 
            this._ExpandedStrategiesFlowLayoutPanel.AllowDrop = true;
            this._ExpandedStrategiesFlowLayoutPanel.AutoScroll = true;
            this._ExpandedStrategiesFlowLayoutPanel.BackColor = System.Drawing.Color.Silver;
            this._ExpandedStrategiesFlowLayoutPanel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this._MainTableLayoutPanel.SetColumnSpan(this._ExpandedStrategiesFlowLayoutPanel, 2);
            this._ExpandedStrategiesFlowLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this._ExpandedStrategiesFlowLayoutPanel.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
            this._ExpandedStrategiesFlowLayoutPanel.Location = new System.Drawing.Point(3, 566);
            this._ExpandedStrategiesFlowLayoutPanel.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this._ExpandedStrategiesFlowLayoutPanel.Name = "_ExpandedStrategiesFlowLayoutPanel";
            this._ExpandedStrategiesFlowLayoutPanel.Size = new System.Drawing.Size(1033, 470);
            this._ExpandedStrategiesFlowLayoutPanel.TabIndex = 3;
            this._ExpandedStrategiesFlowLayoutPanel.ControlAdded += new System.Windows.Forms.ControlEventHandler(this._ExpandedStrategiesFlowLayoutPanel_ControlAdded);
            this._ExpandedStrategiesFlowLayoutPanel.ControlRemoved += new System.Windows.Forms.ControlEventHandler(this._ExpandedStrategiesFlowLayoutPanel_ControlRemoved);
            this._ExpandedStrategiesFlowLayoutPanel.DragDrop += new System.Windows.Forms.DragEventHandler(this._ExpandedStrategiesFlowLayoutPanel_DragDrop);
            this._ExpandedStrategiesFlowLayoutPanel.DragEnter += new System.Windows.Forms.DragEventHandler(this._ExpandedStrategiesFlowLayoutPanel_DragEnter);
            this._ExpandedStrategiesFlowLayoutPanel.DragOver += new System.Windows.Forms.DragEventHandler(this._ExpandedStrategiesFlowLayoutPanel_DragOver);
            this._ExpandedStrategiesFlowLayoutPanel.Paint += new System.Windows.Forms.PaintEventHandler(this._ExpandedStrategiesFlowLayoutPanel_Paint);
            // 
            // _MainTableLayoutPanel
            // 
            this._MainTableLayoutPanel.ColumnCount = 2;
            this._MainTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this._MainTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this._MainTableLayoutPanel.Controls.Add(this._ByYearC1Chart, 0, 0);
            this._MainTableLayoutPanel.Controls.Add(this._ExpandedStrategiesFlowLayoutPanel, 0, 2);
            this._MainTableLayoutPanel.Controls.Add(this._TotalsC1Chart, 1, 0);
            this._MainTableLayoutPanel.Controls.Add(this._CollapsedStrategiesFlowLayoutPanel, 0, 1);
            this._MainTableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this._MainTableLayoutPanel.Location = new System.Drawing.Point(0, 0);
            this._MainTableLayoutPanel.Margin = new System.Windows.Forms.Padding(14, 16, 14, 16);
            this._MainTableLayoutPanel.Name = "_MainTableLayoutPanel";
            this._MainTableLayoutPanel.RowCount = 3;
            this._MainTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this._MainTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._MainTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50.00001F));
            this._MainTableLayoutPanel.Size = new System.Drawing.Size(1039, 1040);
            this._MainTableLayoutPanel.TabIndex = 0;
            // 
            // StrategyChartCompareForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 17F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1039, 1040);
            this.Controls.Add(this._MainTableLayoutPanel);
            this.Font = new System.Drawing.Font("Segoe UI", 10F);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.Name = "StrategyChartCompareForm";
            this.ShowIcon = false;
            this.Text = "StrategyChartCompareForm";
            this.Shown += new System.EventHandler(this.StrategyChartCompareForm_Shown);
            ((System.ComponentModel.ISupportInitialize)(this._ByYearC1Chart)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._TotalsC1Chart)).EndInit();
            this._MainTableLayoutPanel.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion
    }
}
