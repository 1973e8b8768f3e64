/*
 * Lets the user pick a report group, then a report, set that report's options in a property grid,
 * and then preview it or export its data. Two constructors set up two modes: strategy mode shows
 * the strategy selection control, whose HasSelection and SelectionCleared events switch the
 * buttons on and off, while planner mode hides that control and reads its settings from the
 * planner data manager. On Load the combos are filled, the saved group and report are restored,
 * and in strategy mode the strategy list is loaded. Each report change rebuilds the option grid,
 * and the report engine adds its own rows to it. Preview and Export both copy the current
 * selection into the engine, check the required options, build map images, generate the data in a
 * LongProcessRunnerForm and then open a viewer or an export form. On closing, the choices are
 * saved only in strategy mode.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Linq;
using System.Windows.Forms;
using DALRINOR.Common.Extensions;
using DALRINOR.Common.Extensions.PCL;
using DALRINOR.Common.Utils;
using DALRINOR.Common.WinForms;
using DALRINOR.Roadsoft.Shared.PCL;
using VELVATEC.Roadsoft.Core;
using VELVATEC.Roadsoft.Core.Reports;
using VELVATEC.Roadsoft.Core.Filter;
using VELVATEC.Roadsoft.Road.OM.Strategy;
using VELVATEC.Roadsoft.Road.Properties;
using VELVATEC.Roadsoft.Road.Forms;
using VELVATEC.Roadsoft.Shared;
using SmartPropertyGridExtensions = DALRINOR.SmartPropertyGrid.SmartPropertyGridExtensions;

namespace VELVATEC.Roadsoft.Road
{
    /// <summary>
    /// The StrategyDesignReportForm is the form used to generate reports based on a Pavement Preservation Strategy Design.
    /// </summary>
    public partial class StrategyDesignReportForm : RSLDCBaseForm
    {
        /// <summary>
        /// Set only by the planner constructor and null in strategy mode. MakeMapImages stores the
        /// planner map data set on it.
        /// </summary>
        private PlannerDataManager _PlannerDataManager;
        /// <summary>
        /// Chooses which user settings are read, which report IDs are offered, and whether the
        /// strategy selection control is loaded.
        /// </summary>
        private bool IsPlanner;
        /// <summary>
        /// Null in planner mode. FormClosing returns early when it is null, so planner selections
        /// are not saved by this form.
        /// </summary>
        private StrategyDataManager _StrategyDataManager;
        /// <summary>
        /// Holds the caller's list reference. When it is null, LoadStrategyList disables Preview
        /// and Export.
        /// </summary>
        private List<OM.Strategy.Strategy> _StrategyList;
        /// <summary>
        /// Shared by every action: it adds report-specific grid rows, checks required options,
        /// generates data and receives the ReportEngineOptions before the viewer or export form
        /// opens.
        /// </summary>
        private StrategyReportEngine _StrategyReportEngine;
        /// <summary>
        /// Null until LoadReportListCombo runs. It holds only the reports for the current mode, and
        /// the group handler filters it further for the report combo.
        /// </summary>
        private List<ReportInfo> _ReportList;
        /// <summary>
        /// Backing field for IncludeCoverSheet, which the grid binds to by property name in
        /// SetupReportOptions.
        /// </summary>
        private bool _IncludeCoverSheet;
        /// <summary>
        /// Tag put on the Define/Change Report Headings hyperlink row. The hyperlink handler
        /// compares against it to decide between the headings dialog and the engine.
        /// </summary>
        private const string SPG_HYPERLINK_HEADINGS = "Headings";
        /// <summary>
        /// Property ID given to the Use Defined Headings row, so UpdateUserDefinedHeadingsToggle
        /// can find that row again with FindProperty.
        /// </summary>
        private const int SPG_USEDEFINEDHEADINGS = -1;
        /// <summary>
        /// Compared for exact equality with report IDs. Export is switched off for this ID and the
        /// next one.
        /// </summary>
        private const string STRATEGYCOMPREHENSIVE = "StrategyComprehensive";
        private const string PLANNERCOMPREHENSIVE = "PlannerComprehensive";
        /// <summary>
        /// Matched as case-sensitive substrings of report IDs to choose the reports for each mode.
        /// </summary>
        private const string PLANNER = "Planner";
        private const string STRATEGY = "Strategy";
        /// <summary>
        /// Compared with the value of grid row 77 in MakeMapImages to choose lane images.
        /// </summary>
        private const string LANE = "Lane";
        List<ReportInfo> ReportList { get { return _ReportList; } }
        /// <summary>
        /// True to include the cover sheet page when exporting to PDF, False to not include.
        /// </summary>
        public bool IncludeCoverSheet { get { return _IncludeCoverSheet; } set { _IncludeCoverSheet = value; } }
        /// <summary>
        /// A Strategy Design report form for the given strategies.
        /// </summary>
        /// <param name="strategyDataManager"></param>
        /// <param name="strategy">The strategies to report on.</param>
        /// <param name="loaded"></param>
        public StrategyDesignReportForm(StrategyDataManager strategyDataManager, List<OM.Strategy.Strategy> strategy, bool loaded = false)
            : this()
        {
            // Both data constructors chain to the parameterless one, so InitializeComponent has
            // already run and the controls exist here.
            IsPlanner = false;
            _IncludeCoverSheet = false;
            _StrategyDataManager = strategyDataManager;
            // Only the reference is stored, so SetListToSelection assigns a new list to the engine
            // rather than editing this one.
            _StrategyList = strategy;
            // The engine is given the strategy list at construction. SetListToSelection later
            // replaces it with a new list of the user's selection.
            _StrategyReportEngine = new StrategyReportEngine(_StrategyDataManager.UserSettings.ReportFormSettings, _StrategyList, loaded);
        }
        /// <summary>
        /// The Planner report form.
        /// </summary>
        /// <param name="plannerDataManager"></param>
        public StrategyDesignReportForm(PlannerDataManager plannerDataManager)
            : this()
        {
            IsPlanner = true;
            Text = "Planner Reports";
            // With the selection control hidden, its HasSelection and SelectionCleared events do
            // not drive the buttons, so they keep the enabled state they got from the designer.
            _CompareStrategySelectionControl.Visible = false;
            // Planner reports start with the cover sheet included, strategy reports start without
            // it. The grid row can change it either way.
            _IncludeCoverSheet = true;
            _PlannerDataManager = plannerDataManager;
            // The planner engine is built from the data manager rather than from a strategy list.
            _StrategyReportEngine = new StrategyReportEngine(_PlannerDataManager.UserSettings.ReportFormSettings, _PlannerDataManager);
        }
        /// <summary>
        /// Designer only constructor.
        /// </summary>
        public StrategyDesignReportForm()
        {
            // Must come first, because the lines after it set images and style on controls that
            // InitializeComponent creates.
            InitializeComponent();
            _PreviewButton.Image = Resources.PrintPreviewHS;
            _ExportButton.Image = Resources.database_save;
            IncreaseDecreaseDefaultFont = -1;
            SmartPropertyGridExtensions.SetStyle(_OptionsPropertyGrid, SmartPropertyGridExtensions.DALRINORPropertyGridStyle.EditableWithoutComments);
            // The wait cursor stays until Load resets it to Default in its finally block.
            Cursor.Current = Cursors.WaitCursor;
        }

        #region Event Handlers
        /// <summary>
        /// Form closing event. Save the selected form options
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void StrategyDesignReportForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            try
            {
                // SelectedIndex is -1 when nothing is selected. In that case 0 is saved, so the
                // first report is restored next time.
                int indexSelected = _ReportComboBox.SelectedIndex;
                if (indexSelected == -1)
                {
                    indexSelected = 0;
                }
                // Planner mode ends here, so nothing below is saved for planners.
                if (_StrategyDataManager == null) return;
                // The index is saved before the name checks, so it is stored even when the
                // selected item is not a ReportInfo. ApplyComboSettings later applies it as a
                // position in the report list of the restored group.
                _StrategyDataManager.UserSettings.DesignFormReportSelection = indexSelected;
                var selectedReportInfo = _ReportComboBox.SelectedItem as ReportInfo;
                if (selectedReportInfo == null) return;
                var selectedReportName = selectedReportInfo.Name;
                if (selectedReportName != null)
                    _StrategyDataManager.UserSettings.DesignFormRptSelection = selectedReportName;
                if (_DisplayGroupComboBox.SelectedItem == null)
                    return;
                // The group is saved as its ToString text and restored with SelectedItem = group.
                _StrategyDataManager.UserSettings.DesignFormGroupSelection = _DisplayGroupComboBox.SelectedItem.ToString();
            }
            catch (Exception ex)
            {
                // Errors are only traced here, so a settings failure never blocks the form from
                // closing.
                Trace.WriteLine("Swallowed exception (" + ex.GetType().Name + ") Saving StrategyDesignReportForm Settings on Closing: " + ex.ToHumanReadableString(), typeof(StrategyDesignReportForm).Name);
            }
        }
        /// <summary>
        /// Called when the form is loaded. Load the form options in this event.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void StrategyDesignReportForm_Load(object sender, EventArgs e)
        {
            try
            {
                Cursor.Current = Cursors.WaitCursor;
                // Must run before ApplyComboSettings, because the combos need their data sources
                // before saved selections can be applied to them.
                LoadReportListCombo();
                ApplyComboSettings();
                if (!IsPlanner)
                {
                    // Only strategy mode fills the selection control. Planner reports take their
                    // data from the planner data manager.
                    LoadStrategyList();
                }
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }
        /// <summary>
        /// Event to enable report options once a selection has been made.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void _CompareStrategySelectionControl_HasSelection(object sender, EventArgs e)
        {
            try
            {
                // SetupReportOptions and ToggleControls can still turn these off again for CSV or
                // comprehensive reports.
                _ExportButton.Enabled = true;
                _PreviewButton.Enabled = true;
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
        }
        /// <summary>
        /// Event to disable report options when a selection has been cleared.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void _CompareStrategySelectionControl_SelectionCleared(object sender, EventArgs e)
        {
            try
            {
                _ExportButton.Enabled = false;
                _PreviewButton.Enabled = false;
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
        }
        /// <summary>
        /// Called when the report type combo box changes. Changes the available reports
        /// and adds the header/subheader and cover sheet inclusion. 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void _DisplayGroupComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                // The old binding is cleared first, so that when no group is selected the report
                // combo stays empty rather than listing the previous group.
                _ReportComboBox.DataSource = null;
                _ReportComboBox.DisplayMember = "Name";
                if (_DisplayGroupComboBox.SelectedItem == null)
                    return;
                var displayGroup = _DisplayGroupComboBox.SelectedItem.ToString();
                // Lists only the reports of this mode whose DisplayGroup contains the chosen
                // group, sorted by name. Rebinding normally moves the report selection, which
                // rebuilds the option grid through _ReportComboBox_SelectedIndexChanged.
                _ReportComboBox.DataSource = _ReportList.Where(rl => rl.DisplayGroup.Contains(displayGroup))
                                                        .OrderBy(ri => ri.Name).ToList();
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
        }
        /// <summary>
        /// If the user defined report headings link is clicked, display the edit form.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void _OptionsPropertyGrid_HyperLinkPropertyClicked(object sender, VisualHint.SmartPropertyGrid.PropertyHyperLinkClickedEventArgs e)
        {
            try
            {
                // The headings link is handled by the form. Any other hyperlink row was added by
                // the engine, so its tag is passed back to the engine to handle.
                if (e.PropertyEnum.Property.Tag.ToSafeString() == SPG_HYPERLINK_HEADINGS)
                    EditUserDefinedHeadings();
                else
                _StrategyReportEngine.PropertyGrid_HyperLinkPropertyClicked(_OptionsPropertyGrid, e.PropertyEnum.Property.Tag.ToSafeString());
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
        }
        /// <summary>
        /// The export button will export the report data to the selected type (csv, xlsx)
        /// delimited format for use in another application.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void _ExportButton_Click(object sender, EventArgs e)
        {
            try
            {
                // Runs first so the engine works on the strategies selected right now.
                SetListToSelection();
                var info = _ReportComboBox.SelectedItem as ReportInfo;
                // With no report selected, nothing is checked or generated.
                if (info == null)
                {
                    return;
                }
                var reportOptionCaptions = string.Empty;
                // When options are missing, the engine returns their captions for the message. A
                // generic text is used if it returns none.
                if (!_StrategyReportEngine.RequiredReportOptionsSet(info.ID, true, out reportOptionCaptions))
                {
                    if (reportOptionCaptions.IsNullOrEmpty())
                        reportOptionCaptions = "One or more report options are missing.";
                    MessageBox.Show(this, reportOptionCaptions, "Incomplete Options", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
                // Runs before data generation because the planner reports read map data that it
                // stores on the planner data manager. It does nothing for other report IDs.
                MakeMapImages(info);

                // Generate the report data
                bool hasData = false;
                using (var lrf = new LongProcessRunnerForm(() =>
                {
                    try
                    {
                        hasData = GenerateReportData(info);
                    }
                    catch (Exception ex)
                    {
                        // The exception is shown through DoOnUIThread, so the message box is
                        // raised on the form's UI thread whatever thread the delegate runs on.
                        this.DoOnUIThread(() =>
                        {
                            CommonUtils.DisplayException(ex, this);
                        });
                    }
                }, "Generating report data..."))
                {
                    Cursor = Cursors.WaitCursor;
                    // Controls are disabled while the modal progress dialog runs. The finally
                    // block re-enables them on every exit, including the early returns above.
                    ToggleControls(false);
                    lrf.ShowDialog(this);
                    Cursor = Cursors.Default;
                }
                if (hasData)
                {
                    string reportID = info.ID;
                    DataSet ds = new DataSet();
                    // Each table is copied because a DataTable can belong to only one DataSet. The
                    // order is swapped: if ReportDataSet holds [A, B], the export set holds copies
                    // [B, A].
                    ds.Tables.Add(_StrategyReportEngine.ReportDataSet.Tables[1].Copy());
                    ds.Tables.Add(_StrategyReportEngine.ReportDataSet.Tables[0].Copy());
                    _StrategyReportEngine.SetReportData(ds);
                    // Options are set after the data, just before the export form reads the
                    // engine.
                    _StrategyReportEngine.Options = new ReportEngineOptions(info.ID, info.Title, _IncludeCoverSheet, info.OverrideID, true, true);
                    using (var exportForm = new ReportEngineExportCSVForm(_StrategyReportEngine, reportID))
                    {
                        exportForm.ShowDialog(this);
                    }
                }
                else
                {
                    MessageBox.Show(this, "No data found for this report.", "Export Report Data", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            catch (Exception ex)
            {
                // Restores the cursor here, because an exception thrown while the dialog runs
                // skips the normal reset.
                Cursor = Cursors.Default;
                CommonUtils.DisplayException(ex, this);
            }
            finally
            {
                ToggleControls(true);
            }
        }
        /// <summary>
        /// The preview button previews the selected report in a viewer form.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void _PreviewButton_Click(object sender, EventArgs e)
        {
            try
            {
                SetListToSelection();
                var info = _ReportComboBox.SelectedItem as ReportInfo;
                if (info == null)
                {
                    return;
                }
                var reportOptionCaptions = string.Empty;
                if (!_StrategyReportEngine.RequiredReportOptionsSet(info.ID, true, out reportOptionCaptions))
                {
                    if (reportOptionCaptions.IsNullOrEmpty())
                        reportOptionCaptions = "One or more report options are missing.";
                    MessageBox.Show(this, reportOptionCaptions, "Incomplete Options", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
                MakeMapImages(info);

                // Generate the report data
                bool hasData = false;
                using (var lrf = new LongProcessRunnerForm(() =>
                {
                    try
                    {
                        hasData = GenerateReportData(info);
                    }
                    catch (Exception ex)
                    {
                        this.DoOnUIThread(() =>
                        {
                            CommonUtils.DisplayException(ex, this);
                        });
                    }
                }, "Generating report data..."))
                {
                    Cursor = Cursors.WaitCursor;
                    ToggleControls(false);
                    lrf.ShowDialog(this);
                    Cursor = Cursors.Default;
                }

                // With no data, the user is asked only when the engine allows empty reports. Yes
                // sets hasData so the viewer opens with an empty report. No returns, and the
                // finally block still re-enables the controls. When empty reports are not allowed,
                // the error message below is shown instead.
                if (!hasData && _StrategyReportEngine.AllowsEmptyReport)
                {
                    if (MessageBox.Show(this, "No data for the entered criteria/filter found for this report." +
                                              Environment.NewLine + "Do you still wish to preview the empty report?",
                                        "Preview Report", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                        return;
                    else
                        hasData = true;
                }

                if (hasData)
                {
                    _StrategyReportEngine.Options = new ReportEngineOptions(info.ID, info.Title, _IncludeCoverSheet, info.OverrideID, true, true);
                    // Every standard report can have the filter applied.
                    _StrategyReportEngine.Options.AllowsFilter = info.AllowFilter;
                                    
                    // Custom texts replace the engine defaults only when the user chose them and
                    // the report supports them. Otherwise the options keep what the
                    // ReportEngineOptions constructor set.
                    if (info.UseDefinedHeadings && info.UserDefinedHeadingsAvailable)
                    {
                        _StrategyReportEngine.Options.Header = info.UserHeading;
                        _StrategyReportEngine.Options.Subheader = info.UserSubHeading;
                        _StrategyReportEngine.Options.Footer = info.UserFooter;
                    }
                    Cursor = Cursors.WaitCursor;
                    // The viewer is modal and is disposed when it closes. The cursor reset after
                    // it is skipped only when an exception is thrown.
                    using (var reportViewerForm = new ReportEngineReportViewerForm(_StrategyReportEngine))
                    {
                        reportViewerForm.ShowDialog(this);
                    }
                    Cursor = Cursors.Default;
                }
                else
                {
                    MessageBox.Show(this, "No data found for this report.", "Preview Report", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            catch (Exception ex)
            {
                Cursor = Cursors.Default;
                CommonUtils.DisplayException(ex, this);
            }
            finally
            {
                ToggleControls(true);
            }
        }
        /// <summary>
        /// When the user selects a report in the combo box, display the report settings.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void _ReportComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                // Items that are not ReportInfo are ignored. Every real report change refreshes
                // the description and rebuilds the whole option grid.
                var info = _ReportComboBox.SelectedItem as ReportInfo;
                if (info == null) return;
                _ReportDescriptionTextBox.Text = info.Description;
                SetupReportOptions(info);
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
        }
        #endregion
        #region Private Methods
        /// <summary>
        /// Apply the form setting, the combo boxes.
        /// </summary>
        private void ApplyComboSettings()
        {
            try
            {
                string rpt, group;
                int rptRows;
                // Planner and strategy modes keep separate saved settings with the same three
                // parts: a report name, a group and a report index.
                if (IsPlanner)
                {
                    // With no settings, the default selections made in LoadReportListCombo stay in
                    // place.
                    if (_PlannerDataManager.UserSettings == null) return;
                    rpt = _PlannerDataManager.UserSettings.PlannerRptSelection;
                    group = _PlannerDataManager.UserSettings.PlannerGroupSelection;
                    rptRows = _PlannerDataManager.UserSettings.PlannerReportSelection;
                }
                else
                {
                    if (_StrategyDataManager.UserSettings == null) return;
                    rpt = _StrategyDataManager.UserSettings.DesignFormRptSelection;
                    group = _StrategyDataManager.UserSettings.DesignFormGroupSelection;
                    rptRows = _StrategyDataManager.UserSettings.DesignFormReportSelection;
                }
                if (_DisplayGroupComboBox.Visible)
                {
                    // The group is set first, because changing it rebinds the report combo to that
                    // group's reports before the saved index is applied.
                    if (group == null)
                        _DisplayGroupComboBox.SelectedIndex = 0;
                    else
                        _DisplayGroupComboBox.SelectedItem = group;
                }
                // The saved name is only tested for null. The report is restored by its saved
                // index, so index 2 selects the third report of the restored group in name order.
                if (_ReportComboBox.Items.Count > 0)
                {
                    if (rpt == null)
                        _ReportComboBox.SelectedIndex = 0;
                    else
                        _ReportComboBox.SelectedIndex = rptRows;
                }
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
        }
        /// <summary>
        /// If the user clicks the hyperlink for headers open the dialog to edit user headings.
        /// </summary>
        private void EditUserDefinedHeadings()
        {
            try
            {
                // The dialog edits the selected ReportInfo. A Cancel result leaves the grid as it
                // is.
                var info = _ReportComboBox.SelectedItem as ReportInfo;
                if (info == null) return;
                using (var rhf = new ReportHeaderForm(info))
                {
                    if (rhf.ShowDialog(this) == DialogResult.Cancel) return;
                }
                // After the dialog is accepted, the Use Defined Headings row is re-enabled or
                // disabled from the report's UserDefinedHeadingsAvailable.
                UpdateUserDefinedHeadingsToggle(info);
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
        }
        /// <summary>
        /// The method to perform the actual generation of the data if there are filters or not.
        /// </summary>
        /// <param name="info"></param>
        /// <returns></returns>
        private bool GenerateReportData(ReportInfo info)
        {
            // The null is cast to FilterBuilder to choose the engine overload. Data is always
            // generated here without a filter.
            return _StrategyReportEngine.GenerateReportData(info.ID, (FilterBuilder)null);
        }
        /// <summary>
        /// Build the project image.
        /// </summary>
        /// <param name="info"></param>
        private void MakeMapImages(ReportInfo info)
        {
            try
            {
                // dsTemp is disposed at the end of this block, so the data manager is given a Copy
                // of it that outlives it.
                using (var dsTemp = new DataSet())
                {
                    StrategyReportEngine.StrategyReportID eRptId;
                    // Matches case-insensitively. If parsing fails, eRptId keeps the enum's
                    // default value.
                    Enum.TryParse(info.ID, true, out eRptId);
                    switch (eRptId)
                    {
                        case StrategyReportEngine.StrategyReportID.PlannerProjectsByYear:
                            // Planner image reports need the form's Owner to be a
                            // PlannerDesignDockParent. Any other owner throws here, and the catch
                            // below displays the error.
                            var pddp = (PlannerDesignDockParent)Owner;
                            pddp.Make_ProjectImages();
                            dsTemp.Tables.Add(pddp.MapForm.ReportDataTable);
                            _PlannerDataManager.ReportDataSet = dsTemp.Copy();
                            break;
                        case StrategyReportEngine.StrategyReportID.PlannerCondition:
                            const int ID_SEGMENTS = 77;
                            // Reads the current value of grid row 77 from the report options as
                            // text. Only the exact value LANE selects lane images.
                            var sIslaneOrstrategy = _OptionsPropertyGrid.FindProperty(ID_SEGMENTS).Property.Value.GetValue().ToString();

                            var bIsLane = false;
                            if (sIslaneOrstrategy == LANE)
                            { bIsLane = true; }

                            var pddp1 = (PlannerDesignDockParent)Owner;
                            pddp1.Make_ConditionImages(bIsLane);
                            dsTemp.Tables.Add(pddp1.MapForm.ReportDataTable);
                            _PlannerDataManager.ReportDataSet = dsTemp.Copy();
                            break;
                        case StrategyReportEngine.StrategyReportID.PlannerComprehensive:
                            // This throw is caught below and only displayed, so the caller still
                            // goes on to generate data. LoadReportListCombo's filters do not offer
                            // this report ID in either mode.
                            throw new NotImplementedException("Comprehensive report not ready.");
                        case StrategyReportEngine.StrategyReportID.PlannerProjectSummary:
                            // Needs no images. Any other ID falls through the switch without
                            // action.
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
        }
        /// <summary>
        /// Load the the report combo box with report and display names.
        /// </summary>
        private void LoadReportListCombo()
        {
            try
            {
                _ReportList = ReportInfo.GetReportList(RoadsoftLayerType.Unknown);
                if (IsPlanner)
                {
                    // Keeps IDs that contain PLANNER, case-sensitively, except
                    // PLANNERCOMPREHENSIVE. For example, PlannerCondition is kept, while
                    // PlannerComprehensive and any ID with only Strategy in it are dropped.
                    _ReportList = _ReportList.AsEnumerable().Where(r => r.ID.Contains(PLANNER)
                                                                      && r.ID != PLANNERCOMPREHENSIVE).ToList();
                }
                else
                {
                    _ReportList = _ReportList.AsEnumerable().Where(r => r.ID.Contains(STRATEGY)).ToList();
                }
                // _ReportList is filtered before this binding, because a group change can run the
                // group handler, which reads _ReportList.
                var displayGroupList = ReportInfo.GetStrategyDisplayList();
                _DisplayGroupComboBox.DataSource = displayGroupList;

                // With several groups, the selector is shown and the grid spans rows 1 to 5. With
                // one group, the selector is hidden and the grid sits at row 3 spanning three
                // rows, next to the report name, report combo and description.
                if (displayGroupList.Count > 1)
                {
                    _LabelReportType.Visible = true;
                    _DisplayGroupComboBox.Visible = true;
                    _TableLayoutPanel.SetRowSpan(_OptionsPropertyGrid, 5);
                    _TableLayoutPanel.SetRow(_OptionsPropertyGrid, 1);
                }
                else
                {
                    _LabelReportType.Visible = false;
                    _DisplayGroupComboBox.Visible = false;
                    _TableLayoutPanel.SetRowSpan(_OptionsPropertyGrid, 3);
                    _TableLayoutPanel.SetRow(_OptionsPropertyGrid, 3);
                }

                // The report combo is filled here directly for the first bound group, so Load
                // works even when the group handler has not fired.
                var displayGroup = _DisplayGroupComboBox.SelectedItem.ToString();
                // For a string DisplayGroup, Contains("") would match every report, so an empty
                // group name uses an exact Equals match instead.
                if (displayGroup == "")
                {
                    _ReportComboBox.DataSource = _ReportList.Where(rl => rl.DisplayGroup.Equals(displayGroup))
                                                        .OrderBy(ri => ri.Name).ToList();
                }
                else
                {
                    _ReportComboBox.DataSource = _ReportList.Where(rl => rl.DisplayGroup.Contains(displayGroup))
                                                        .OrderBy(ri => ri.Name).ToList();
                }
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
        }
        /// <summary>
        /// Load the the Strategy list for selection.
        /// </summary>
        private void LoadStrategyList()
        {
            try
            {
                // The control must be loaded from the data manager before it can be limited to the
                // caller's strategies.
                _CompareStrategySelectionControl.LoadControl(_StrategyDataManager);
                if (_StrategyList != null)
                    _CompareStrategySelectionControl.LimitListExclusivelyTo(_StrategyList);
                else
                {
                    // With no caller list, the buttons start disabled and wait for the control's
                    // HasSelection event.
                    _PreviewButton.Enabled = false;
                    _ExportButton.Enabled = false;
                }
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
        }
        /// <summary>
        /// Load the whole list in the report engine.
        /// </summary>
        private void SetListToSelection()
        {
            try
            {
                // The engine list is replaced by the current selection, so deselected strategies
                // are dropped.
                if (_StrategyReportEngine._StrategyList == null)
                    _StrategyReportEngine._StrategyList = _CompareStrategySelectionControl.GetResults();
                else
                {
                    // The existing list may be shared with the caller, so a new list is assigned
                    // instead of changing it. A strategy already prepared in it (e.g. the designer's
                    // loaded one) is kept in place of the selection's copy.
                    var resutls = _CompareStrategySelectionControl.GetResults();
                    // Example: if the engine holds IDs 1 and 2 and the selection returns 2 and 3,
                    // the engine then holds 2 (its own instance) and 3.
                    _StrategyReportEngine._StrategyList = resutls.Select(cl => _StrategyReportEngine._StrategyList.FirstOrDefault(sl => sl.StrategyID == cl.StrategyID) ?? cl).ToList();
                }
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
        }
        /// <summary>
        /// Add the options (filters, headings)
        /// </summary>
        /// <param name="info"></param>
        private void SetupReportOptions(ReportInfo info)
        {
            try
            {
                VisualHint.SmartPropertyGrid.PropertyEnumerator rootCategory;
                VisualHint.SmartPropertyGrid.PropertyEnumerator property;

                // Parameters stored on a user report override the cover sheet and heading flags.
                // An empty or non-boolean value leaves the current setting as it is.
                if (info is UserReportInfo)
                {
                    var uri = info as UserReportInfo;
                    
                    // Include cover sheet
                    var coverStr = uri.GetParameterValue("IncludeCoverSheet");
                    if (!coverStr.IsNullOrEmpty())
                    {
                        bool cover = false;
                        if (bool.TryParse(coverStr, out cover))
                        {
                            // This is form-level state, so the override stays in effect when a
                            // report without the parameter is selected later.
                            this.IncludeCoverSheet = cover;
                        }
                    }
                    
                    // User-defined headings usage
                    coverStr = uri.GetParameterValue("UseDefinedHeadings");
                    if (!coverStr.IsNullOrEmpty())
                    {
                        bool cover = false;
                        if (bool.TryParse(coverStr, out cover))
                        {
                            info.UseDefinedHeadings = cover;
                        }
                    }
                }

                // Reset the property grid
                _OptionsPropertyGrid.Clear();

                // Always present the include cover sheet option
                rootCategory = _OptionsPropertyGrid.AppendRootCategory(0, "Report Options");
                // Binds to this form's IncludeCoverSheet property, so the Preview and Export
                // options read the user's choice. The bool is displayed as Yes or No.
                property = _OptionsPropertyGrid.AppendProperty(rootCategory, 1, "Include Cover Sheet", this, "IncludeCoverSheet", string.Empty);
                property.Property.Value.ResetDisplayedValues(new[] { "Yes", "No" });

                // Fill in the report option enumerator and the report options
                _StrategyReportEngine.SetupReportOptions(info, _OptionsPropertyGrid, rootCategory);

                // Now do the heading settings
                rootCategory = _OptionsPropertyGrid.AppendRootCategory(1, "User Defined Headings");
                // Uses SPG_USEDEFINEDHEADINGS as its ID so it can be found later. It binds to
                // info.UseDefinedHeadings, which Preview checks.
                property = _OptionsPropertyGrid.AppendProperty(rootCategory, SPG_USEDEFINEDHEADINGS, "Use Defined Headings", info, "UseDefinedHeadings", string.Empty);
                property.Property.Value.ResetDisplayedValues(new[] { "Yes", "No" });
                // Must come after the row is appended. Before that, FindProperty finds no row and
                // the toggle returns without doing anything.
                UpdateUserDefinedHeadingsToggle(info);
                property = _OptionsPropertyGrid.AppendProperty(rootCategory, 0, "Custom Heading", info, "UserHeading", string.Empty);
                // The heading texts are shown read-only and can be changed only through the
                // hyperlink dialog.
                _OptionsPropertyGrid.EnableProperty(property, false);
                property = _OptionsPropertyGrid.AppendProperty(rootCategory, 0, "Custom Subheading", info, "UserSubHeading", string.Empty);
                _OptionsPropertyGrid.EnableProperty(property, false);
                property = _OptionsPropertyGrid.AppendProperty(rootCategory, 0, "Custom Footer", info, "UserFooter", string.Empty);
                _OptionsPropertyGrid.EnableProperty(property, false);
                property = _OptionsPropertyGrid.AppendHyperLinkProperty(rootCategory, 0, "Define/Change Report Headings...", "");
                // This tag sends clicks on this row to EditUserDefinedHeadings instead of the
                // engine.
                property.Property.Tag = SPG_HYPERLINK_HEADINGS;
                _OptionsPropertyGrid.AdjustLabelColumn();

                // CSV reports cannot be previewed
                if (_PreviewButton.Enabled)
                {
                    // Only an enabled Preview is changed here. A report whose name contains CSV
                    // disables it, for example "Summary CSV".
                    _PreviewButton.Enabled = !info.Name.Contains("CSV");;
                }
                // Export is recomputed when either button is enabled. When a cleared selection has
                // disabled both, both stay disabled.
                if (_ExportButton.Enabled || (!_ExportButton.Enabled && _PreviewButton.Enabled))
                {
                    _ExportButton.Enabled = !(info.ID == STRATEGYCOMPREHENSIVE) && !(info.ID == PLANNERCOMPREHENSIVE);
                }
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
        }
        /// <summary>
        /// Enable or disable controls around a long-running process.
        /// </summary>
        /// <param name="enabled"></param>
        private void ToggleControls(bool enabled)
        {
            // One chained assignment sets all four controls to the same value.
            _ReportComboBox.Enabled =
            _DisplayGroupComboBox.Enabled =
            _PreviewButton.Enabled =
            _ExportButton.Enabled = enabled;
            // When a report is selected, Export is set from the report ID so that the
            // comprehensive reports never get an enabled Export button.
            var selectedReportInfo = _ReportComboBox.SelectedItem as ReportInfo;
            if (selectedReportInfo != null)
            {
                // Export is not available for the comprehensive reports
                _ExportButton.Enabled = !(selectedReportInfo.ID == STRATEGYCOMPREHENSIVE) &&
                                        !(selectedReportInfo.ID == PLANNERCOMPREHENSIVE);
            }
        }
        /// <summary>
        /// Enable/disable the heading options based on the user defined heading settings, if the report permits it.
        /// </summary>
        /// <param name="info"></param>
        private void UpdateUserDefinedHeadingsToggle(ReportInfo info)
        {
            var property = _OptionsPropertyGrid.FindProperty(SPG_USEDEFINEDHEADINGS);
            // Returns quietly when the grid has no Use Defined Headings row, for example before
            // SetupReportOptions adds it.
            if (property == null) return;
            _OptionsPropertyGrid.EnableProperty(property, info.UserDefinedHeadingsAvailable);
        }
        #endregion
    }
}
