/*
 * Shows a stack of strategy charts for one StrategyDataManager in a dockable form, all limited to
 * subtypes through one shared SubtypeLimiter. The constructor builds the arrow images and the
 * limiter from the Caller mode. It adds the charts only when the form is first shown, and it hides
 * or fills the subtype controls to suit the mode. Each chart is a ChartDisplay placed in its own
 * row of _ChartTableLayoutPanel; the move handlers keep the table rows and the child order in
 * step. The combo box writes the chosen subtype into the limiter, and the limiter's
 * PropertyChanged updates the label.
 */
using C1.Win.C1Chart;
using DALRINOR.Common;
using DALRINOR.Common.DB.PCL;
using DALRINOR.Entity.Storage;
using DALRINOR.WinForms.Controls;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using VELVATEC.Roadsoft.Road.OM;
using VELVATEC.Roadsoft.Road.OM.Strategy;
using VELVATEC.Roadsoft.Road.Properties;
using VELVATEC.Roadsoft.Road.Forms;
using VELVATEC.Roadsoft.Shared;

namespace VELVATEC.Roadsoft.Road
{
    /// <summary>
    /// Carries a filter ID, a filter name and a model-treatments flag, each set once by the
    /// constructor and read-only from outside.
    /// </summary>
    public class StrategyCreateData
    {
        public short FilterID
        {
            get;
            private set;
        }

        public string FilterName
        {
            get;
            private set;
        }

        public bool UseModelTreatments
        {
            get;
            private set;
        }

        public StrategyCreateData(short filterID, string filterName, bool useModelTreatments = false)
        {
            FilterID = filterID;
            FilterName = filterName;
            UseModelTreatments = useModelTreatments;
        }
    }

    /// <summary>
    /// This is the central graph display dockable form for Strategy Explorer.
    /// </summary>
    public partial class StrategyChartForm : RSLDCBaseDockableForm
    {
        /// <summary>
        /// The switch in the constructor handles AllSubtypes, DynamicSubtypes and ManualSubtypes;
        /// TestingOnlyCodePath and Strategy match no case, so both subtype controls keep their
        /// designer settings.
        /// </summary>
        public enum Caller
        {
            TestingOnlyCodePath = -1,
            AllSubtypes = -2,
            DynamicSubtypes = -3,
            ManualSubtypes = -4,
            Strategy = 4
        }
        Caller _CalledFrom;
        private StrategyDataManager _StrategyDataManager;
        private Dictionary<string, bool> _ButtonCollapsed;
        StrategyChartData.SubtypeLimiter _LimitToSubtype;
        Image _CollapseImage;
        Image _ExpandImage;
        /// <summary>
        /// The trailing spaces separate the prefix from the subtype name appended to it.
        /// </summary>
        private const string SUBTYPE_LABEL = "Subtype:    ";

        public StrategyDataManager StrategyDataManager
        {
            get { return _StrategyDataManager; }
            set
            {
                if (this._StrategyDataManager != value)
                {
                    this._StrategyDataManager = value;
                }
            }
        }

        /// <summary>
        /// The setter moves the SubtypeChanged subscription from the old limiter to the new one, so
        /// only the current limiter drives the label; assigning null, as Dispose does, just
        /// unsubscribes.
        /// </summary>
        public StrategyChartData.SubtypeLimiter LimitToSubtype
        {
            get { return _LimitToSubtype; }
            set
            {
                if (_LimitToSubtype != value)
                {
                    if (_LimitToSubtype != null)
                        _LimitToSubtype.PropertyChanged -= SubtypeChanged;
                    _LimitToSubtype = value;
                    if (_LimitToSubtype != null)
                        _LimitToSubtype.PropertyChanged += SubtypeChanged;
                }
            }
        }

        public StrategyChartForm(StrategyDataManager strategyDataManager, Caller caller)
        {
            InitializeComponent();
            IncreaseDecreaseDefaultFont = -1;

            // Both arrows are resized to 17x17 and then rescaled for the form's DPI; every
            // ChartDisplay receives these same two images.
            _CollapseImage =
                SharedUtils.ResizeImage(Resources.CollapseArrow, 17, 17)
                .RescaleImageForHighDPI(this);

            _ExpandImage =
                SharedUtils.ResizeImage(Resources.ExpandArrow, 17, 17)
                .RescaleImageForHighDPI(this);

            _CalledFrom = caller;

            _ChartTableLayoutPanel.AutoSize = true;
            _ChartTableLayoutPanel.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            _ButtonCollapsed = new Dictionary<string, bool>();

            StrategyDataManager = strategyDataManager;

            GetWritePermissions(false);

            // The first subtype with Use set becomes the initial selection; if none is in use, the
            // constructor throws before any Shown or Resize handler is attached.
            var defaultSelectedSubtype =
                strategyDataManager.Strategy.SubTypes.FirstOrDefault(x => x.Use);
            if(defaultSelectedSubtype == null)
            {
                throw new ArgumentException("Strategies need at least one in-use subtype.");
            }

            // The first flag is true only for DynamicSubtypes and the second is false only for
            // AllSubtypes; every chart built later gets this same limiter instance.
            LimitToSubtype = new StrategyChartData.SubtypeLimiter(
                _CalledFrom == Caller.DynamicSubtypes,
                _CalledFrom != Caller.AllSubtypes,
                defaultSelectedSubtype.ID);



            {
                //This will trigger once the form is first shown
                this.Shown += (s, e) =>
                {
                    // The counter is the table row for each chart. The order is rating shares in
                    // row 0, then condition over the years, then PASER and BRATETOR as XY plots, then
                    // as bars, and the treatment chart last in row 6.
                    int chartCount = 0;

                    var paserRatingValues = new List<string> { "Poor", "Fair", "Good" };

                    //PASER rating ranges for Poor, Fair and Good
                    var poorRatings = Enumerable.Range(1, 4).ToList();
                    // Enumerable.Range takes a start and a count, so Range(5, 3) yields 5, 6, 7
                    // and Range(8, 3) yields 8, 9, 10; the groups line up by index with the three
                    // labels above.
                    var fairRatings = Enumerable.Range(5, 3).ToList();
                    var goodRatings = Enumerable.Range(8, 3).ToList();
                    var ratingGroups = new List<List<int>> { poorRatings, fairRatings, goodRatings };

                    var ratingChartData = new ChartDataRatingDC(paserRatingValues, ratingGroups, _StrategyDataManager, LimitToSubtype);
                    DisplayChartButton(ratingChartData, chartCount++);

                    //Next one is the CB values over the years chart
                    {
                        var cbycChartData = new ChartDataCbYC(_StrategyDataManager, LimitToSubtype);
                        DisplayChartButton(cbycChartData, chartCount++);
                    }

                    //Next set the 2D charts for BRATETOR and Paser data.
                    foreach (Chart2DTypeEnum chartType in new[]{
                            Chart2DTypeEnum.XYPlot, Chart2DTypeEnum.Bar })
                    {
                        // The loop runs twice, so chartCount moves from 2 to 4 on the XYPlot pass
                        // and from 4 to 6 on the Bar pass, which leaves row 6 for ToMP.
                        var paserChartData = new ChartDataPASER(chartType, _StrategyDataManager, LimitToSubtype);
                        {
                            DisplayChartButton(paserChartData, chartCount++);

                            var bratetorChartData = new ChartDataAvgBRATETOR(chartType, _StrategyDataManager, LimitToSubtype);
                            DisplayChartButton(bratetorChartData, chartCount++);
                        }
                    }

                    //ToMP chart data
                    {
                        var tmpChartData = new ChartDataToMP(_StrategyDataManager, LimitToSubtype);
                        DisplayChartButton(tmpChartData, chartCount++);
                    }
                }; //Shown event handler
            }

            //resizing our chart 'viewport' when the form resizes
            this.Resize += (s, e) =>
            {
                // A delayed action is registered under this id only when the first query returns
                // false; the action then runs through the current SynchronizationContext with a
                // 500 value.
                var id = "StrategyChartForm.Resize";
                if (!DelayedEventHandler.DelayedEvent(this, id))
                {
                    DelayedEventHandler.DelayedEvent(this, id, SynchronizationContext.Current, 500, () =>
                    {
                        // Before the Shown handler has added any charts, there is nothing to size.
                        if (_ChartTableLayoutPanel.Controls.Count == 0)
                            return;
                        var chartDisplay = _ChartTableLayoutPanel.Controls[0] as ChartDisplay;
                        // The height comes from the first chart only and is applied to all of
                        // them; a width of 396 and a ratio of 0.75 gives 297.
                        var newHeight = (int)(chartDisplay.Width * chartDisplay.HeightToWidthRatio);
                        foreach (var control in _ChartTableLayoutPanel.Controls)
                        {
                            ((Control)control).Height = newHeight;
                        }
                    }, true);
                }
            };
            switch (_CalledFrom)
            {
                case Caller.AllSubtypes:
                    // Master is an omnibus strategy
                    _SubtypeComboBox.Visible = false;
                    _LableAlignmentTableLayoutPanel.Visible = false;
                    break;
                case Caller.DynamicSubtypes:
                    // Master is a particular subtype
                    _SubtypeComboBox.Visible = false;
                    // Single throws if the selected ID matches no entry in Strategy.SST, or more
                    // than one.
                    _SubtypeLabel.Text = SUBTYPE_LABEL + strategyDataManager.Strategy.SST.Single(x => x.ID == LimitToSubtype.SelectedSubtype).Subtype;
                    break;
                case Caller.ManualSubtypes:
                    _LableAlignmentTableLayoutPanel.Visible = false;
                    _SubtypeComboBox.DataSource = GetInUseSubtypes();
                    break;
            }
        }

        /// <summary>
        /// Controls are read in child-index order, which the move handlers keep equal to row order,
        /// so the list follows the charts as displayed; the cast throws if the table holds any
        /// other control type.
        /// </summary>
        public List<StrategyChartData> GetData()
        {
            var charts = new List<StrategyChartData>();

            foreach(ChartDisplay chart in _ChartTableLayoutPanel.Controls)
            {
                charts.Add(chart.Data);
            }

            return charts;
        }

        /// <summary>
        /// Returns true only when the Road module permission is ReadWrite; with showMessage false
        /// the user gets no message box.
        /// </summary>
        private bool GetWritePermissions(bool showMessage)
        {
            var access = Core.CoreUtils.GlobalUserInfo[DALRINOR.Roadsoft.Shared.PCL.RoadsoftModuleType.Road];
            if (access != DALRINOR.Roadsoft.Shared.PCL.ModulePermissions.ReadWrite)
            {
                if (showMessage)
                    MessageBox.Show("You do not have write permissions for the Road Layer", "Permission Denied.", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }
            return true;
        }

        /// <summary>
        /// The chart goes into the given row, and its Collapse and Expand are added to the shared
        /// menu items, so Collapse All and Expand All act on every chart added this way.
        /// </summary>
        private void DisplayChartButton(StrategyChartData data, int row)
        {
            var chartButton = new ChartDisplay(_ExpandImage, _CollapseImage)
            {
                Data = data,
                Dock = DockStyle.Fill,
            };
            _ChartTableLayoutPanel.Controls.Add(chartButton, 0, row);
            chartButton.MoveDownButton_clicked += Button_MoveDownButton_clicked;
            chartButton.MoveUpButton_clicked += Button_MoveUpButton_clicked;

            chartButton.ContextMenuStrip = _ChartContextMenu;

            _CollapseAllToolStripMenuItem.Click += chartButton.Collapse;
            _ExpandAllToolStripMenuItem.Click += chartButton.Expand;
        }

        /// <summary>
        /// Only the table-layout rows are swapped here; callers must also update the child index so
        /// that Controls order stays in step.
        /// </summary>
        private void SwapChartRows(Control first, Control second)
        {
            var firstRow = _ChartTableLayoutPanel.GetRow(first);
            _ChartTableLayoutPanel.SetRow(first, _ChartTableLayoutPanel.GetRow(second));
            _ChartTableLayoutPanel.SetRow(second, firstRow);
        }

        /// <summary>
        /// At index 0 nothing changes; otherwise a chart at index 3 swaps rows with the control at
        /// index 2 and then takes index 2 itself.
        /// </summary>
        private void Button_MoveUpButton_clicked(object sender, EventArgs e)
        {
            ChartDisplay button = sender as ChartDisplay;
            if (button != null)
            {
                var panel = button.Parent;
                var originalIndex = panel.Controls.GetChildIndex(button, false);
                if (originalIndex != 0)
                {
                    SwapChartRows(button, panel.Controls[originalIndex - 1]);
                    panel.Controls.SetChildIndex(button, originalIndex - 1);
                    panel.Invalidate();
                }

            }
        }

        /// <summary>
        /// The last chart sits at index Count - 1, so with seven charts index 6 stops here;
        /// otherwise it swaps with the next control and takes its index.
        /// </summary>
        private void Button_MoveDownButton_clicked(object sender, EventArgs e)
        {
            ChartDisplay button = sender as ChartDisplay;
            if (button != null)
            {
                var panel = button.Parent;
                var originalIndex = panel.Controls.GetChildIndex(button, false);
                if (originalIndex + 1 != panel.Controls.Count)
                {
                    SwapChartRows(button, panel.Controls[originalIndex + 1]);
                    panel.Controls.SetChildIndex(button, originalIndex + 1);
                    panel.Invalidate();
                }

            }
        }

        #region Drag/Drop
        /// <summary>
        /// Accepts every drop effect while dragging over the panel.
        /// </summary>
        private void ChartFlowLayoutPanel_DragEnter(object sender, DragEventArgs e)
        {
            e.Effect = DragDropEffects.All;
        }

        /// <summary>
        /// The child order is changed only when the dragged ChartDisplay already belongs to the
        /// target FlowLayoutPanel; the drop point is converted from screen to client coordinates,
        /// and the button takes the index of the control under it.
        /// </summary>
        private void ChartFlowLayoutPanel_DragDrop(object sender, DragEventArgs e)
        {
            var button = (ChartDisplay)e.Data.GetData(typeof(ChartDisplay));
            var panel = (FlowLayoutPanel)sender;

            if (button.Parent == panel)
            {
                var p = panel.PointToClient(new Point(e.X, e.Y));
                var control = panel.GetChildAtPoint(p);
                var originalIndex = panel.Controls.GetChildIndex(control, false);
                panel.Controls.SetChildIndex(button, originalIndex);
                panel.Invalidate();
            }
        }

        #endregion

        /// <summary>
        /// Rebinds the combo box to the current in-use list so it reflects any changes to the
        /// strategy's subtypes.
        /// </summary>
        public void RefreshControls()
        {
            _SubtypeComboBox.DataSource = GetInUseSubtypes();
        }

        /// <summary>
        /// Searches in use subtypes for the ones in this strategy.
        /// </summary>
        public List<OM.SurfaceSubtype> GetInUseSubtypes()
        {
            // The join matches lookup entries to strategy subtypes by ID, keeps those whose
            // strategy entry has Use set, and returns the lookup objects in lookup order.
            return Lookups.SurfaceSubTypeLookup
                .Join(StrategyDataManager.Strategy.SubTypes, subtype => subtype.ID, availableSubtypes => availableSubtypes.ID, (subtype, availableSubtypes) => new { subtype, availableSubtypes })
                .Where(a => a.availableSubtypes.Use)
                .Select(a => a.subtype)
                .ToList() ;
        }

        private void SubtypeComboBox_SelectedIndexChanged(Object sender, EventArgs e)
        {
            // Writing SelectedSubtype is the only way the combo box affects the charts and label;
            // SubtypeChanged then handles the limiter's SelectedSubtype notification.
            var newSST = (_SubtypeComboBox.Items[_SubtypeComboBox.SelectedIndex] as OM.SurfaceSubtype).ID;
            LimitToSubtype.SelectedSubtype = newSST;
        }

        private void SubtypeChanged(Object sender, PropertyChangedEventArgs e)
        {
            // Changes to other properties leave the label alone; Single throws if the new ID
            // matches no lookup entry.
            if (e.PropertyName == nameof(LimitToSubtype.SelectedSubtype))
            {
                _SubtypeLabel.Text = SUBTYPE_LABEL + Lookups.SurfaceSubTypeLookup.Single(x => x.ID == LimitToSubtype.SelectedSubtype).Description;
            }
        }

        /// <summary>
        /// The menu handlers are removed chart by chart, since each was added per chart; a new
        /// EventHandler built from the same instance method equals the delegate that was added, so
        /// removal matches.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            foreach (var control in _ChartTableLayoutPanel.Controls)
            {
                _CollapseAllToolStripMenuItem.Click -= new EventHandler(((ChartDisplay)control).Collapse);
                _ExpandAllToolStripMenuItem.Click -= new EventHandler(((ChartDisplay)control).Expand);
            }
            _SubtypeComboBox.SelectedIndexChanged -= SubtypeComboBox_SelectedIndexChanged;
            _SubtypeComboBox.DataSource = null;
            _SubtypeComboBox.PerformLayout();
            DockPanel.PerformLayout();
            PerformLayout();
            // Going through the property setter also detaches SubtypeChanged from the limiter.
            LimitToSubtype = null;

            StrategyDataManager.DetonateEvents();

            base.Dispose(disposing);
        }
    }

    /// <summary>
    /// The subclasses only set the tab text; the chart mode still comes from the caller argument
    /// passed to the base constructor.
    /// </summary>
    public class AllStrategiesChartForm : StrategyChartForm
    {
        public AllStrategiesChartForm(StrategyDataManager sdm, Caller caller) : base(sdm, caller)
        {
            this.TabText = "All Subtypes";
        }
    }

    public class DynamicStrategiesChartForm : StrategyChartForm
    {
        public DynamicStrategiesChartForm(StrategyDataManager sdm, Caller caller) : base(sdm, caller)
        {
            this.TabText = "Automatic Subtype";
        }
    }

    public class ManualStrategiesChartForm : StrategyChartForm
    {
        public ManualStrategiesChartForm(StrategyDataManager sdm, Caller caller) : base(sdm, caller)
        {
            this.TabText = "Manual Subtype";
        }
    }
}
