/*
 * Shows a modal dialog for filtering road projects or routine maintenance records, and then either
 * picking one record, whose ID is returned, or running reports and a shapefile export on the
 * checked rows. Static entry points build the form in a given ProjectSearchMode and show it
 * modally; the selection entry points read the chosen ID before the form is disposed. On load the
 * form restores its window, dock-layout and filter settings into a grid pane, a map pane and a
 * property grid. On show it loads rows from the database into a DataView owned by the grid pane,
 * then builds a RowFilter expression from the enabled filter entries and the search text, and
 * sends the filtered rows to the map. Editing a filter only makes the Apply button blink until it
 * is pressed. Closing writes the filter values back into the module settings and saves them.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Windows.Forms;
using DALRINOR.Common.DB.PCL;
using DALRINOR.Common.Extensions;
using DALRINOR.Common.Extensions.PCL;
using DALRINOR.Common.PCL;
using DALRINOR.Common.Utils;
using DALRINOR.Common.WinForms;
using DALRINOR.DockPanelSuite;
using DALRINOR.Entity.Storage.TSQL;
using DALRINOR.Roadsoft.Shared.PCL;
using DALRINOR.SmartPropertyGrid;
using DALRINOR.WinForms.Controls;
using VELVATEC.Common.DB;
using VELVATEC.Roadsoft.Core;
using VELVATEC.Roadsoft.Core.Reports;
using VELVATEC.Roadsoft.Road;
using VELVATEC.Roadsoft.Road.OM;
using VELVATEC.Roadsoft.Shared;
using VisualHint.SmartPropertyGrid;
using WeifenLuo.WinFormsUI.Docking;

namespace VELVATEC.Roadsoft.Road
{
    /// <summary>
    /// Hosts two dockable panes (a grid pane and a map pane) next to a property grid of filters.
    /// _FormMode decides which rows are loaded, which filters and reports appear, and whether the
    /// map pane drills down or selects.
    /// </summary>
    public class ProjectSearchForm : RSLDCBaseForm
    {
        /** Fields for the property grid */
        private enum Fields
        {
            /// <summary>
            /// Each value, cast to int, is the ID under which PopulateFilterSPGrid registers a grid
            /// entry and under which FindProperty later looks it up, so renumbering these values
            /// changes nothing as long as both sides use the enum.
            /// </summary>
            ProjectNumber,
            RMActivityType,
            Subtype,
            Treatment,
            StartDate,
            FinishDate,
            /// <summary>
            /// These four are children of the StartDate and FinishDate subcategories. Their parent
            /// subcategory's enabled state switches the whole date range on or off; the children
            /// have no switch of their own.
            /// </summary>
            StartDateFrom,
            StartDateTo,
            FinishDateFrom,
            FinishDateTo,
            Status,
            GroupBy,
            /// <summary>
            /// Unlike the date ranges, each year bound is enabled on its own, so one side of a year
            /// range can be active without the other.
            /// </summary>
            StartYearFrom,
            StartYearTo,
            FinishYearFrom,
            FinishYearTo,
            /// <summary>
            /// Used only as IDs of the two year subcategories, which group the From/To entries but
            /// are never read as values.
            /// </summary>
            StartYear,
            FinishYear
        }

        private ViewManager _ViewManager;
        /// <summary>
        /// Null in every selection mode; Form_Load reads null as "hide all report and export
        /// controls".
        /// </summary>
        private RoadReportEngine _ReportEngine;
        /// <summary>
        /// Treatment picklist for the current surface subtype. It is rebuilt whenever the subtype
        /// changes, so a treatment belonging to another surface type cannot be offered.
        /// </summary>
        private Treatment[] _Treatments;
        /// <summary>
        /// While true, PropertyEnabled events are ignored. _SearchTextBox_Search also treats a true
        /// value as a one-shot skip: it resets the flag and returns, so the next Search event after
        /// the flag is set does not start the blink timer.
        /// </summary>
        private bool _STFU;
        /// <summary>
        /// Description text of the chosen report, not its enum value. Each use maps it back with
        /// GetEnumValueFromDescription&lt;RoadReportID&gt;.
        /// </summary>
        private string _SelectedReport;
        private ProjectSearchMode _FormMode;
        /// <summary>
        /// DrillDown in both report modes and Select in the four selection modes. Report preview
        /// checks for an empty result table only in DrillDown.
        /// </summary>
        private ProjectMapFormMode _ProjectMapFormMode;
        private ProjectFormsSettings _ProjectFormSettings;
        private RoadModuleSettings _RoadModuleSettings;

        private IContainer components;
        /// <summary>
        /// Has a 500 ms interval. While enabled, each tick toggles the Apply button colour,
        /// signalling that filters changed but are not yet applied. ApplyFilterToGrid switches it
        /// off.
        /// </summary>
        private System.Windows.Forms.Timer _ResponsiveUITimer;
        private SplitContainer _SplitContainer;
        private TableLayoutPanel _TableLayoutPanelCriteria;
        private VisualHint.SmartPropertyGrid.PropertyGrid _SmartPropertyGrid;
        private ComboBox _ReportComboBox;
        private SearchTextBox _SearchTextBox;
        private Button _ApplyButton;
        private Label _FiltersLabel;
        private Label _LabelReports;
        private FlowLayoutPanel _RoadMeasurePanel;
        private Label _RoadMeasureLabel;
        private ComboBox _RoadMeasureLanesComboBox;
        private Button _ReportPreviewButton;
        private Button _ExportToShapefileButton;
        private DockPanel _DockPanel;

        /// <summary>
        /// Show the Project Reports form
        /// </summary>
        /// <param name="viewManager">The currently available ViewManager</param>
        internal static void ProjectReports(ViewManager viewManager, RoadReportEngine reportEngine, RoadModuleSettings roadModuleSettings)
        {
            // The using block disposes the form once ShowDialog returns. Report modes read nothing
            // back from the dialog.
            using (var psf = new ProjectSearchForm(viewManager, reportEngine, roadModuleSettings, ProjectSearchMode.ProjectReports))
            {
                psf.Icon = Properties.Resources.project_report_icon;
                psf.Text = "Project Reports";
                psf.ShowDialog(viewManager.HostingForm);
            }
        }

        /// <summary>
        /// Show the Routine Maintenance Reports form
        /// </summary>
        /// <param name="viewManager">The currently available ViewManager</param>
        internal static void RoutineMaintenanceReports(ViewManager viewManager, RoadReportEngine reportEngine, RoadModuleSettings roadModuleSettings)
        {
            using (var psf = new ProjectSearchForm(viewManager, reportEngine, roadModuleSettings, ProjectSearchMode.RMaintReports))
            {
                psf.Icon = Properties.Resources.project_report_icon;
                psf.Text = "Routine Maintenance Reports";
                psf.ShowDialog(viewManager.HostingForm);
            }
        }

        /// <summary>
        ///  Show the Select Project form
        /// </summary>
        /// <param name="viewManager">The currently available ViewManager</param>
        internal static int SelectProject(ViewManager viewManager, RoadModuleSettings roadModuleSettings)
        {
            // Stays 0 when the user cancels, so callers receive 0 for "nothing chosen".
            var projectAreaId = 0;

            // Passing a null report engine makes Form_Load hide the report, measure and export
            // controls.
            using (var psf = new ProjectSearchForm(viewManager, null, roadModuleSettings, ProjectSearchMode.ProjectSelect))
            {
                psf.Icon = Properties.Resources.traffic_icon;
                psf.Text = "Select Project";
                // Any result except Cancel counts as a choice, including the OK that
                // _ProjectGridForm_ResegmentWanted sets before closing.
                if (psf.ShowDialog(viewManager.HostingForm) != DialogResult.Cancel)
                {
                    projectAreaId = psf.SelectedID;
                }
            }
            return projectAreaId;
        }

        /// <summary>
        /// Show the Select Routine Maintenance form
        /// </summary>
        /// <param name="viewManager">The currently available ViewManager</param>
        internal static int SelectRoutineMaintenance(ViewManager viewManager, RoadModuleSettings roadModuleSettings)
        {
            var projectAreaId = 0;

            using (var psf = new ProjectSearchForm(viewManager, null, roadModuleSettings, ProjectSearchMode.RMaintSelect))
            {
                psf.Icon = Properties.Resources.traffic_icon;
                psf.Text = "Select Routine Maintenance";
                if (psf.ShowDialog(viewManager.HostingForm) != DialogResult.Cancel)
                {
                    // Read inside the using block, because the grid pane is disposed together with
                    // the form.
                    projectAreaId = psf.SelectedID;
                }
            }
            return projectAreaId;
        }

        /// <summary>
        /// Show the Select Project for Resegment form
        /// </summary>
        /// <param name="viewManager">The currently available ViewManager</param>
        internal static int SelectProjectForResegment(ViewManager viewManager, RoadModuleSettings roadModuleSettings)
        {
            var projectAreaId = 0;

            // The resegment modes share the selection flow; the grid pane is built with this mode
            // and raises ResegmentWanted to end the dialog.
            using (var psf = new ProjectSearchForm(viewManager, null, roadModuleSettings, ProjectSearchMode.ProjectReSegment))
            {
                psf.Text = "Select Project to Edit Project Segment Selection";
                psf.Icon = Properties.Resources.project_resegment_icon;
                if (psf.ShowDialog(viewManager.HostingForm) != DialogResult.Cancel)
                {
                    projectAreaId = psf.SelectedID;
                }
            }
            return projectAreaId;
        }

        /// <summary>
        /// Show the Select Routine Maintenance for Resegment form
        /// </summary>
        /// <param name="viewManager">The currently available ViewManager</param>
        internal static int SelectRoutineMaintenanceForResegment(ViewManager viewManager, RoadModuleSettings roadModuleSettings)
        {
            var projectAreaId = 0;

            using (var psf = new ProjectSearchForm(viewManager, null, roadModuleSettings, ProjectSearchMode.RMaintReSegment))
            {
                psf.Text = "Select Routine Maintenance to Edit Routine Maintenance Segment Selection";
                psf.Icon = Properties.Resources.project_resegment_icon;
                if (psf.ShowDialog(viewManager.HostingForm) != DialogResult.Cancel)
                {
                    projectAreaId = psf.SelectedID;
                }
            }
            return projectAreaId;
        }

        /// <summary>
        /// Return project's DB ID
        /// </summary>
        private int SelectedID
        {
            // Reads the backing field, not the lazy property, so it does not create a grid pane.
            get { return _ProjectGridForm.SelectedID; }
        }

        /// <summary>
        /// True for the three routine maintenance modes. It selects the SQL source, the Activity
        /// filter instead of Subtype/Treatment, the search columns, the search prompt and the
        /// saved-settings keys.
        /// </summary>
        private bool IsRoutineMaintenance =>
            _FormMode == ProjectSearchMode.RMaintReports
            || _FormMode == ProjectSearchMode.RMaintReSegment
            || _FormMode == ProjectSearchMode.RMaintSelect;

        #region [DockPanel] ProjectGridForm
        
        /// <summary>
        /// Created on first read. The setter moves the three event subscriptions from the old pane
        /// to the new one, so a discarded pane can no longer call back into this form. Setting it
        /// to null forces the next read to build a fresh pane.
        /// </summary>
        private ProjectGridForm ProjectGridForm
        {
            get
            {
                if (_ProjectGridForm == null)
                {
                    // Assigns through the property rather than the field so that the setter
                    // attaches the event handlers.
                    ProjectGridForm = new ProjectGridForm(_ViewManager, _FormMode);
                }

                return _ProjectGridForm;
            }
            set
            {
                // Assigning the same instance does nothing, which keeps handlers from being
                // subscribed twice.
                if (_ProjectGridForm != value)
                {
                    if (_ProjectGridForm != null)
                    {
                        _ProjectGridForm.SelectionChanged -= _ProjectGridForm_SelectionChanged;
                        _ProjectGridForm.DataChanged -= _ProjectGridForm_DataChanged;
                        _ProjectGridForm.ResegmentWanted -= _ProjectGridForm_ResegmentWanted;
                    }

                    _ProjectGridForm = value;

                    if (_ProjectGridForm != null)
                    {
                        _ProjectGridForm.SelectionChanged += _ProjectGridForm_SelectionChanged;
                        _ProjectGridForm.DataChanged += _ProjectGridForm_DataChanged;
                        _ProjectGridForm.ResegmentWanted += _ProjectGridForm_ResegmentWanted;
                    }
                }
            }
        }

        private void _ProjectGridForm_ResegmentWanted(object sender, EventArgs e)
        {
            // Ending with OK lets the resegment entry points take SelectedID as the chosen record.
            DialogResult = DialogResult.OK;
            Close();
        }

        private void _ProjectGridForm_DataChanged(object sender, EventArgs e)
        {
            // Any data change reported by the grid pane triggers a full reload from the database
            // and a refilter, not just a redraw.
            PopulateDataGridView();
        }

        private void _ProjectGridForm_SelectionChanged(object sender, EventArgs e)
        {
            // Highlights the shapes of the record now selected in the grid. Creates the map pane
            // first if it does not exist yet.
            ProjectMapForm.SelectShapes(SelectedID);
        }
        #endregion

        #region [DockPanel] ProjectMapDisplayForm
        /// <summary>
        /// Same lazy pattern as ProjectGridForm. The pane is built with _ProjectMapFormMode, so
        /// that mode has to be set (the constructor does this) before the first read.
        /// </summary>
        private ProjectMapDisplayForm ProjectMapForm
        {
            get
            {
                if (_ProjectMapForm == null)
                {
                    ProjectMapForm = new ProjectMapDisplayForm(_ViewManager, _ProjectMapFormMode, _RoadModuleSettings.ModuleManager, RoadsoftModuleType.Road);
                }

                return _ProjectMapForm;
            }
            set
            {
                if (_ProjectMapForm != value)
                {
                    if (_ProjectMapForm != null)
                    {
                        _ProjectMapForm.ResetDockWindowStateRequested -= _ProjectMapForm_ResetDockWindowStateRequested;
                    }

                    _ProjectMapForm = value;

                    if (_ProjectMapForm != null)
                    {
                        _ProjectMapForm.ResetDockWindowStateRequested += _ProjectMapForm_ResetDockWindowStateRequested;
                    }
                }
            }
        }

        private void _ProjectMapForm_ResetDockWindowStateRequested(object sender, EventArgs e)
        {
            // Resetting the layout disposes and recreates both panes. The new grid pane has no
            // data, so rows are reloaded straight after.
            ApplyDefaultDockPanelState();

            PopulateDataGridView();
        }
        private bool UseLaneMiles { get; set; }

        #endregion

        /// <summary>
        /// Used directly by most methods. These fields are non-null only after
        /// ApplySavedDockPanelState or ApplyDefaultDockPanelState has read the lazy properties
        /// during Form_Load.
        /// </summary>
        private ProjectMapDisplayForm _ProjectMapForm;
        private ProjectGridForm _ProjectGridForm;


        /// <summary>
        /// Main form constructor
        /// </summary>
        /// <param name="viewManager">The currently available ViewManager</param>
        /// <param name="reportEngine">The report engine</param>
        /// <param name="mode">RoutineMaintenance or Projects</param>
        private ProjectSearchForm(ViewManager viewManager, RoadReportEngine reportEngine, RoadModuleSettings rms, ProjectSearchMode mode)
        {
            // Must run first, because every following line touches controls it creates.
            InitializeComponent();
            ThemeUtils.SetDockPanelGlobalTheme(this);

            _ApplyButton.Image = VELVATEC.Roadsoft.Shared.Properties.Resources.arrow_refresh;
            _ReportPreviewButton.Image = VELVATEC.Roadsoft.Shared.Properties.Resources.printer;

            _ExportToShapefileButton.Image = VELVATEC.Roadsoft.Shared.Properties.Resources.map_go;

            _SmartPropertyGrid.SetStyle(SmartPropertyGridExtensions.DALRINORPropertyGridStyle.EditableWithoutComments);

            _ViewManager = viewManager;
            _ReportEngine = reportEngine;
            _RoadModuleSettings = rms;
            // Reading rms.ProjectFormsSettings here means rms has to be non-null in every mode.
            _ProjectFormSettings = rms.ProjectFormsSettings;
            _FormMode = mode;


            // Must run before anything reads ProjectMapForm, because the map pane captures this
            // mode when it is created.
            switch (_FormMode)
            {
                case ProjectSearchMode.ProjectReports:
                case ProjectSearchMode.RMaintReports:
                    _ProjectMapFormMode = ProjectMapFormMode.DrillDown;
                    break;

                case ProjectSearchMode.ProjectSelect:
                case ProjectSearchMode.ProjectReSegment:
                case ProjectSearchMode.RMaintSelect:
                case ProjectSearchMode.RMaintReSegment:
                    _ProjectMapFormMode = ProjectMapFormMode.Select;
                    break;
            }

            // Starts disabled. Only filter edits, search edits and the blink logic turn it on.
            _ResponsiveUITimer.Tick += DirtyEditorBlink_Tick;
            _ResponsiveUITimer.Enabled = false;

            // The combo has no selection yet, so this is false. The value is set again when
            // PopulateReportComboBox selects an item and fires
            // _RoadMeasureLanesComboBox_SelectedIndexChanged.
            UseLaneMiles = _RoadMeasureLanesComboBox.Text == "Lane Miles";
        }

        private void _ApplyButton_Click(object sender, EventArgs e)
        {
            ApplyFilterToGrid();
        }

        private void DirtyEditorBlink_Tick(object sender, EventArgs e)
        {
            // Each tick alternates between the Menu colour and DodgerBlue. UseVisualStyleBackColor
            // has to be false for the custom colour to show, and true again to restore the themed
            // look.
            if (_ApplyButton.BackColor == System.Drawing.SystemColors.Menu)
            {
                _ApplyButton.UseVisualStyleBackColor = false;
                _ApplyButton.BackColor = System.Drawing.Color.DodgerBlue;
            }
            else
            {
                _ApplyButton.BackColor = System.Drawing.SystemColors.Menu;
                _ApplyButton.UseVisualStyleBackColor = true;
            }
        }

        private void Form_Load(object sender, EventArgs e)
        {
            try
            {
                // On the first run it creates a FormState from this form. On later runs it binds
                // the stored state to this form and applies it.
                if (_ProjectFormSettings.ProjectSearchForm_DesignFormState == null)
                {
                    _ProjectFormSettings.ProjectSearchForm_DesignFormState = new FormState(this);
                }
                else
                {
                    _ProjectFormSettings.ProjectSearchForm_DesignFormState.BindTo(this);
                    _ProjectFormSettings.ProjectSearchForm_DesignFormState.Apply();
                }

                // Creates both panes, from the saved layout or the default one. Later steps such
                // as PopulateDataGridView and ApplyFilterToGrid use the pane fields and depend on
                // this having run.
                this.ApplySavedDockPanelState();

                // Routine maintenance has no shapefile export. It keeps its own saved search text,
                // separate from projects.
                if (IsRoutineMaintenance)
                {
                    _ExportToShapefileButton.Visible = false;
                    _SearchTextBox.SearchPrompt = "Description or Location";
                    _SearchTextBox.Text = _ProjectFormSettings.ProjectSearchForm_SearchTextRMaint;
                }
                else
                {
                    _SearchTextBox.SearchPrompt = "Project #/ID, Location, or Description";
                    _SearchTextBox.Text = _ProjectFormSettings.ProjectSearchForm_SearchTextProject;
                }

                // Only the selection modes pass a null engine.
                if (_ReportEngine == null)
                {
                    _LabelReports.Visible = false;
                    _ReportComboBox.Visible = false;
                    _ReportPreviewButton.Visible = false;
                    _ExportToShapefileButton.Visible = false;
                    _RoadMeasureLabel.Visible = false;
                    _RoadMeasureLanesComboBox.Visible = false;
                }
                else
                {
                    // Filling the combo sets _SelectedReport. PopulateFilterSPGrid, called below,
                    // reads it to decide whether to show the Group by PR entry, so this order
                    // matters.
                    PopulateReportComboBox();
                    _RoadMeasureLabel.Visible = true;
                    _RoadMeasureLanesComboBox.Visible = true;
                }

                // Failure to restore the splitter is only traced, so the rest of the load still
                // runs.
                try
                {
                    // Zero or a negative value means nothing was saved, so the designer's distance
                    // of 338 is kept.
                    if (_ProjectFormSettings.ProjectSearchForm_SplitterDistance > 0)
                    {
                        _SplitContainer.SplitterDistance = _ProjectFormSettings.ProjectSearchForm_SplitterDistance;
                    }
                }
                catch (Exception ex)
                {
                    System.Diagnostics.Trace.WriteLine($"Swallowed exception ({ex.GetType().Name}) Setting splitter distance from settings: {ex}", "ProjectSearchForm");
                }
                PopulateFilterSPGrid();
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
        }

        private void Form_Shown(object sender, EventArgs e)
        {
            try
            {
                // Rows are loaded only once the form is visible, because the progress dialog is
                // shown owned by this form.
                PopulateDataGridView();
                // Sets the one-shot skip before hooking Search, so the first Search event that
                // arrives afterwards does not start the blink timer.
                _STFU = true;
                _SearchTextBox.Search += _SearchTextBox_Search;
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
        }

        private void ProjectSearchForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            try
            {
                // Project mode saves Subtype and Treatment; routine maintenance mode saves the
                // Activity. Any exception in this block is only traced, and Save below still runs
                // with whatever was written before the failure.
                if (IsRoutineMaintenance == false)
                {
                    _ProjectFormSettings.ProjectSearchForm_SurfaceSubtype = ((SurfaceSubtype)_SmartPropertyGrid.FindProperty((int)Fields.Subtype).Property.Value.GetValue()).ID;
                    _ProjectFormSettings.ProjectSearchForm_SurfaceSubtype_OnOff = _SmartPropertyGrid.FindProperty((int)Fields.Subtype).Property.Enabled;

                    // -1 stands for "no treatment". PopulateFilterSPGrid turns -1 back into a null
                    // default.
                    _ProjectFormSettings.ProjectSearchForm_Treatment = -1;
                    Treatment treatment = (Treatment)_SmartPropertyGrid.FindProperty((int)Fields.Treatment).Property.Value.GetValue();
                    if (treatment != null)
                    {
                        _ProjectFormSettings.ProjectSearchForm_Treatment = treatment.ID;
                    }
                    _ProjectFormSettings.ProjectSearchForm_Treatment_OnOff = _SmartPropertyGrid.FindProperty((int)Fields.Treatment).Property.Enabled;
                    _ProjectFormSettings.ProjectSearchForm_SearchTextProject = this._SearchTextBox.Text;
                }
                else
                {
                    // Reads the selected activity from the grid. The ID is written only when an
                    // activity is selected.
                    var treatment = (RoutineMaintenance.KindInformation)_SmartPropertyGrid.FindProperty((int)Fields.RMActivityType).Property.Value.GetValue();
                    if (treatment != null)
                    {
                        _ProjectFormSettings.ProjectSearchForm_RMaintActivityType = treatment.ID;
                    }
                    _ProjectFormSettings.ProjectSearchForm_RMaintActivityType_OnOff = _SmartPropertyGrid.FindProperty((int)Fields.RMActivityType).Property.Enabled;
                    _ProjectFormSettings.ProjectSearchForm_SearchTextRMaint = this._SearchTextBox.Text;
                }

                // Status and the date and year filters exist in both modes, so both modes save
                // them.
                _ProjectFormSettings.ProjectSearchForm_Status = (ProjectStatus)_SmartPropertyGrid.FindProperty((int)Fields.Status).Property.Value.GetValue();
                _ProjectFormSettings.ProjectSearchForm_Status_OnOff = _SmartPropertyGrid.FindProperty((int)Fields.Status).Property.Enabled;

                // Both ends of each date range are saved even when the range is switched off. Only
                // the parent subcategory's enabled state is saved as the on/off flag.
                _ProjectFormSettings.ProjectSearchForm_StartDateTo = (DateTime)_SmartPropertyGrid.FindProperty((int)Fields.StartDateTo).Property.Value.GetValue();
                _ProjectFormSettings.ProjectSearchForm_StartDateFrom = (DateTime)_SmartPropertyGrid.FindProperty((int)Fields.StartDateFrom).Property.Value.GetValue();
                _ProjectFormSettings.ProjectSearchForm_StartDate_OnOff = _SmartPropertyGrid.FindProperty((int)Fields.StartDate).Property.Enabled;
                _ProjectFormSettings.ProjectSearchForm_FinishDateTo = (DateTime)_SmartPropertyGrid.FindProperty((int)Fields.FinishDateTo).Property.Value.GetValue();
                _ProjectFormSettings.ProjectSearchForm_FinishDateFrom = (DateTime)_SmartPropertyGrid.FindProperty((int)Fields.FinishDateFrom).Property.Value.GetValue();
                _ProjectFormSettings.ProjectSearchForm_FinishDate_OnOff = _SmartPropertyGrid.FindProperty((int)Fields.FinishDate).Property.Enabled;
                // Each year bound saves its own value and its own on/off flag, matching how
                // PopulateFilterSPGrid builds them.
                _ProjectFormSettings.ProjectSearchForm_StartYearTo = (int)_SmartPropertyGrid.FindProperty((int)Fields.StartYearTo).Property.Value.GetValue();
                _ProjectFormSettings.ProjectSearchForm_StartYearTo_OnOff = _SmartPropertyGrid.FindProperty((int)Fields.StartYearTo).Property.Enabled;
                _ProjectFormSettings.ProjectSearchForm_StartYearFrom = (int)_SmartPropertyGrid.FindProperty((int)Fields.StartYearFrom).Property.Value.GetValue();
                _ProjectFormSettings.ProjectSearchForm_StartYearFrom_OnOff = _SmartPropertyGrid.FindProperty((int)Fields.StartYearFrom).Property.Enabled;
                _ProjectFormSettings.ProjectSearchForm_FinishYearTo = (int)_SmartPropertyGrid.FindProperty((int)Fields.FinishYearTo).Property.Value.GetValue();
                _ProjectFormSettings.ProjectSearchForm_FinishYearTo_OnOff = _SmartPropertyGrid.FindProperty((int)Fields.FinishYearTo).Property.Enabled;
                _ProjectFormSettings.ProjectSearchForm_FinishYearFrom = (int)_SmartPropertyGrid.FindProperty((int)Fields.FinishYearFrom).Property.Value.GetValue();
                _ProjectFormSettings.ProjectSearchForm_FinishYearFrom_OnOff = _SmartPropertyGrid.FindProperty((int)Fields.FinishYearFrom).Property.Enabled;

                _ProjectFormSettings.ProjectSearchForm_SplitterDistance = _SplitContainer.SplitterDistance;
                // PopulateReportComboBox restores these indices and range-checks them.
                _ProjectFormSettings.LastSelectedReportIndex = _ReportComboBox.SelectedIndex;
                _ProjectFormSettings.LastSelectedMeasureTypeIndex = _RoadMeasureLanesComboBox.SelectedIndex;
            }
            catch (Exception ex)
            {
                System.Diagnostics.Trace.WriteLine($"Swallowed exception ({ex.GetType().Name}) Closing the ProjectSearchForm: {ex}", "ProjectSearchForm");
            }

            // Runs outside the try, so settings are saved even if reading the filters failed.
            _RoadModuleSettings.Save();
            // Stores the dock layout into the settings and saves again.
            UpdateDockPanelStateXML();
            _ProjectMapForm.Close();
        }

        private void _ReportComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                // _SelectedReport is updated before the empty check, so a cleared combo leaves it
                // empty.
                _SelectedReport = _ReportComboBox.Text;

                if (_SelectedReport.IsNullOrEmpty())
                {
                    return;
                }

                // The Group by PR entry is shown only for RoutineMaintenanceBySegment, the one
                // report whose rows PopulateDataTableForReport merges by segment.
                var groupBy = _SmartPropertyGrid.FindProperty((int)Fields.GroupBy);

                if (_SelectedReport.GetEnumValueFromDescription<RoadReportID>() == RoadReportID.RoutineMaintenanceBySegment)
                {
                    _SmartPropertyGrid.ShowProperty(groupBy, true);
                }
                else
                {
                    _SmartPropertyGrid.ShowProperty(groupBy, false);
                }

                // The lane-miles / square-yards choice is shown only for ProjectMileageDetail, the
                // only report that receives @UseLaneMiles.
                _RoadMeasurePanel.Visible = _SelectedReport.GetEnumValueFromDescription<RoadReportID>() == RoadReportID.ProjectMileageDetail;
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
        }

        private void _ExportToShapefileButton_Click(object sender, EventArgs e)
        {
            ExportProjectsToShapefile();
        }

        private void _ReportPreviewButton_Click(object sender, EventArgs e)
        {
            try
            {
                // Both flags are captured by the lambda, set inside it, and read after the
                // progress dialog closes to decide between opening the viewer and showing a
                // message.
                bool hasData = false;
                bool reportCancel = false;

                // The lambda runs while a "Preparing report data..." progress dialog is shown.
                // Message boxes inside it go through DoOnUIThread.
                using (var outer = new LongProcessRunnerForm((() =>
                {
                    try
                    {
                        // The checked rows of the grid are passed to the report query as the @Ids
                        // table.
                        DataTable ids = _ProjectGridForm.GetSelectedProjects_AsTable();

                        if (ids.Rows.Count > 0)
                        {
                            hasData = true;

                            RoadReportID reportId = _SelectedReport.GetEnumValueFromDescription<RoadReportID>().Value;

                            using (DataTable table = PopulateDataTableForReport(ids))
                            {
                                bool last100CnmsSelected = false;

                                // A ProjectWithMap run over more than 100 rows asks for
                                // confirmation. Cancel sets reportCancel, which both stops here
                                // and, after the dialog closes, suppresses the viewer and the
                                // "select a row" message.
                                if (reportId == RoadReportID.ProjectWithMap)
                                {
                                    if (ids.Rows.Count > 100)
                                    {
                                        this.DoOnUIThread(() =>
                                        {
                                            if (MessageBox.Show(this, "Please Note: Running selected report with a large dataset may cause an 'out of memory' error.", "Large Dataset Selected", MessageBoxButtons.OKCancel, MessageBoxIcon.Asterisk) == DialogResult.Cancel)
                                            {
                                                reportCancel = true;
                                            }
                                        }, true);
                                    }

                                    if (reportCancel)
                                    {
                                        return;
                                    }
                                    // Set for every ProjectWithMap run that gets this far,
                                    // whatever the row count, and passed on to PrintProjectMaps.
                                    last100CnmsSelected = true;
                                }

                                if (reportId == RoadReportID.ProjectMileageDetail ||
                                    reportId == RoadReportID.RoutineMaintenanceMileageDetail)
                                {
                                    // Mileage reports return rows only for completed records. An
                                    // empty table clears hasData, so no viewer is opened.
                                    if (table.Rows.Count == 0)
                                    {
                                        this.DoOnUIThread(() =>
                                        {
                                            MessageBox.Show(this, "No data found for the selected criteria." + Environment.NewLine + Environment.NewLine + "Note: Only completed projects will have mileage details.", "No Data for Report", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                        }, false);
                                        hasData = false;
                                        return;
                                    }
                                }

                                // Applies only in the report modes. An empty result stops before
                                // any data reaches the report engine, and ProjectWithMap also has
                                // the map pane print maps for the returned rows.
                                if (_ProjectMapFormMode == ProjectMapFormMode.DrillDown)
                                {
                                    if (table.Rows.Count == 0)
                                    {
                                        this.DoOnUIThread(() =>
                                        {
                                            MessageBox.Show(this, "No data found for the selected criteria.", "No Data for Report", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                        }, false);
                                        hasData = false;
                                        return;
                                    }

                                    if (reportId == RoadReportID.ProjectWithMap)
                                    {
                                        _ProjectMapForm.PrintProjectMaps(table, last100CnmsSelected);
                                    }
                                }


                                // The report engine receives the table inside a new DataSet, whose
                                // using block disposes it once SetProjectSearchFormReportData
                                // returns.
                                using (DataSet ds = new DataSet())
                                {
                                    ds.Tables.Add(table);
                                    _ReportEngine.SetProjectSearchFormReportData(ds);
                                }
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        CommonUtils.DisplayException(ex, this);
                    }
                }), "Preparing report data..."))
                {
                    Cursor = Cursors.WaitCursor;
                    outer.ShowDialog(this);
                    Cursor = Cursors.Default;

                    // The viewer opens only if rows were checked, the data steps ran to the end,
                    // and the user did not cancel.
                    if (hasData && !reportCancel)
                    {
                        // The engine gets the enum's string form as ReportID and the visible
                        // description as the header.
                        string roadReportId = _SelectedReport.GetEnumValueFromDescription<RoadReportID>().Value.ToSafeString();
                        this._ReportEngine.Options = new ReportEngineOptions
                        {
                            ReportID = roadReportId,
                            Header = _SelectedReport
                        };
                        using (ReportEngineReportViewerForm rerf = new ReportEngineReportViewerForm(_ReportEngine))
                        {
                            rerf.ShowDialog(this);
                        }
                    }
                    else
                    {
                        // Also reached when no rows were checked. The ProjectsDupNum report is
                        // exempt from the "select a row" prompt.
                        if (_SelectedReport.GetEnumValueFromDescription<RoadReportID>() != RoadReportID.ProjectsDupNum && !reportCancel)
                        {
                            MessageBox.Show(this, "Please select at least one row for the report.", "Select Row", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Restores the cursor in case the failure happened while the wait cursor was on.
                Cursor = Cursors.Default;
                CommonUtils.DisplayException(ex, this);
            }
        }


        private void _RoadMeasureLanesComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Compares against the literal item text from InitializeComponent, so "Square Yards"
            // gives false.
            UseLaneMiles = _RoadMeasureLanesComboBox.Text == "Lane Miles";
        }

        private void _SearchTextBox_Search(object sender, EventArgs e)
        {
            try
            {
                // Consumes the one-shot skip set in Form_Shown.
                if (_STFU)
                {
                    _STFU = false;
                    return;
                }
                // Search does not refilter; it only starts the blink until Apply Filter is
                // pressed.
                _ResponsiveUITimer.Enabled = true;
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
        }

        /// <summary>
        /// If the surface type has changed, we need to filter the available treatments
        /// </summary>
        private void _SmartPropertyGrid_PropertyChanged(object sender, VisualHint.SmartPropertyGrid.PropertyChangedEventArgs e)
        {
            try
            {
                // A subtype change rebuilds the Treatment entry with the matching picklist. _STFU
                // is held true while that happens so the enable/disable calls inside do not also
                // trigger the PropertyEnabled handler.
                if (e.PropertyEnum.Property.Id == (int)Fields.Subtype)
                {
                    _STFU = true;
                    SurfaceSubtype surfaceSubType = (SurfaceSubtype)e.PropertyEnum.Property.Value.GetValue();

                    this.PopulateTreatmentList(surfaceSubType);

                    _STFU = false;
                }
                // Every property change, including a subtype change, marks the filters as pending.
                _ResponsiveUITimer.Enabled = true;
            }
            catch (Exception ex)
            {
                // Cleared on failure so that later PropertyEnabled events are not silently
                // ignored.
                _STFU = false;
                CommonUtils.DisplayException(ex, this);
            }
        }

        private void _SmartPropertyGrid_PropertyEnabled(object sender, PropertyEnabledEventArgs e)
        {
            try
            {
                // Ignores enable toggles caused by programmatic grid rebuilds; only user toggles
                // start the blink.
                if (_STFU)
                {
                    return;
                }
                _ResponsiveUITimer.Enabled = true;
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
        }
        /// <summary>
        /// Docks the forms into the default state
        /// </summary>
        private void ApplyDefaultDockPanelState()
        {
            // Disposes the old panes and then sets the properties to null through their setters,
            // which unhooks their events. The next property reads build fresh panes.
            _ProjectGridForm?.Dispose();
            ProjectGridForm = null;

            _ProjectMapForm?.Dispose();
            ProjectMapForm = null;

            // Docks both new panes, then shows the grid pane again to bring it to the front.
            ProjectGridForm.Show(_DockPanel);
            ProjectMapForm.Show(_DockPanel);

            ProjectGridForm.Show();
        }

        private void ApplySavedDockPanelState()
        {
            // With no saved layout, the default layout is used.
            string dockPanelStateXML = _ProjectFormSettings.ProjectSearchForm_DockPanelStateXML;

            if (string.IsNullOrEmpty(dockPanelStateXML))
            {
                ApplyDefaultDockPanelState();
                return;
            }

            // Records which pane types the saved XML referred to, so the check below can detect a
            // layout missing a pane.
            List<Type> loadedFormTypes = new List<Type>();

            DeserializeDockContent deserializeDockContent =
                new DeserializeDockContent((persistString) =>
                {
                    // Persist strings are compared with the pane types' full names. Reading the
                    // lazy properties creates each pane as it is needed. Any other string returns
                    // null, and that entry is not restored.
                    if (persistString == typeof(ProjectGridForm).ToString())
                    {
                        loadedFormTypes.Add(typeof(ProjectGridForm));
                        return ProjectGridForm;
                    }

                    if (persistString == typeof(ProjectMapDisplayForm).ToString())
                    {
                        loadedFormTypes.Add(typeof(ProjectMapDisplayForm));
                        return ProjectMapForm;
                    }

                    return null;
                });

            try
            {
                System.Diagnostics.Trace.WriteLine("Applying saved dock panel state", typeof(ProjectSearchForm).Name);

                // The saved XML string is written as UTF-16 into a memory stream and rewound
                // before LoadFromXml reads it. The StreamWriter is disposed only after loading,
                // because disposing it also closes the stream.
                using (var stream = new System.IO.MemoryStream())
                {
                    //Load the docking layout file into the strean we just created
                    using (var sw = new System.IO.StreamWriter(stream, System.Text.Encoding.Unicode))
                    {
                        //Write some text to the stream
                        sw.Write(dockPanelStateXML);
                        sw.Flush();
                        //Seek to the beginning of the stream
                        stream.Seek(0, System.IO.SeekOrigin.Begin);
                        _DockPanel.LoadFromXml(stream, deserializeDockContent);
                    }
                }

                //Ensure that even with the settings, all sub-forms get displayed
                List<Type> requiredFormTypes = new List<Type>()
                    {
                        typeof(ProjectGridForm),
                        typeof(ProjectMapDisplayForm)
                    };

                // If either pane was absent from the saved layout, the whole layout falls back to
                // the default, so both panes are always present.
                foreach (Type requiredFormType in requiredFormTypes)
                {
                    if (!loadedFormTypes.Contains(requiredFormType))
                    {
                        System.Diagnostics.Trace.WriteLine("Reverting DockPanelState to default", typeof(ProjectSearchForm).Name);
                        ApplyDefaultDockPanelState();
                        break;
                    }
                }

            }
            catch (Exception ex)
            {
                // Unreadable XML or a load failure also falls back to the default layout.
                System.Diagnostics.Trace.WriteLine($"Swallowed exception ({ex.GetType().Name}) Loading Saved DockPanelState: {ex.ToHumanReadableString()}", typeof(ProjectSearchForm).Name);
                ApplyDefaultDockPanelState();
            }

        }

        /// <summary>
        /// Reset the data grid view to comply with our current filters
        /// </summary>
        private void ApplyFilterToGrid(bool updateMap = true)
        {
            // Applying clears the pending state: the blink stops and the button returns to its
            // themed colour.
            _ResponsiveUITimer.Enabled = false;
            _ApplyButton.BackColor = System.Drawing.SystemColors.Menu;
            _ApplyButton.UseVisualStyleBackColor = true;

            // Builds a DataView RowFilter expression by joining clauses with AND. An empty string
            // means no filtering at all.
            string filter = "";

            //we always have a status value we want to filter on
            var statusProperty = _SmartPropertyGrid.FindProperty((int)Fields.Status);

            // A clause is added only when GetManuallyDisabledVariable returns true for the entry.
            // PopulateFilterSPGrid sets that state from the saved on/off flags.
            if (statusProperty.Property.GetManuallyDisabledVariable())
            {
                ProjectStatus projectStatus = (ProjectStatus)statusProperty.Property.Value.GetValue();
                // Uses the enum's numeric value, so a status whose value is 2 gives "StatusCode =
                // 2".
                filter = $@"StatusCode = {(short)projectStatus}";
            }

            //SUBTYPE/TREATMENT FILTER

            PropertyEnumerator subtypeProperty = _SmartPropertyGrid.FindProperty((int)Fields.Subtype);
            // Property is null in routine maintenance mode, where no Subtype entry is built.
            if (subtypeProperty.Property != null && subtypeProperty.Property.GetManuallyDisabledVariable())
            {
                SurfaceSubtype surfaceSubType = (SurfaceSubtype)subtypeProperty.Property.Value.GetValue();
                if (filter.IsNullOrEmpty() == false)
                {
                    filter += @" AND ";
                }

                // With status 2 and subtype ID 5 active, the filter is now "StatusCode = 2 AND
                // SurfSubTypeCode = 5"; the extra spaces do no harm.
                filter += $@" SurfSubTypeCode = {surfaceSubType.ID}";

                PropertyEnumerator treatmentProperty = _SmartPropertyGrid.FindProperty((int)Fields.Treatment);

                // The treatment clause is considered only when the subtype clause is active,
                // because Treatment is nested under Subtype.
                if (treatmentProperty.Property.GetManuallyDisabledVariable())
                {
                    Treatment treatment = (Treatment)treatmentProperty.Property.Value.GetValue();
                    
                    if (treatment != null)
                    {
                        if (filter.IsNullOrEmpty() == false)
                        {
                            filter += @" AND ";
                        }

                        filter += $@" TreatmentCode = {treatment.ID}";
                    }
                }
            }

            //programmed activity filter
            var treatProp = _SmartPropertyGrid.FindProperty((int)Fields.RMActivityType);
            // Exists only in routine maintenance mode. The activity's text has its quotes doubled
            // and is used with LIKE without added wildcards, so it matches the Activity column's
            // whole value.
            if (treatProp.Property != null && treatProp.Property.GetManuallyDisabledVariable())
            {
                var activityType = treatProp.Property.Value.GetValue().ToSafeString().Replace("'", "''");
                if (filter.IsNullOrEmpty() == false)
                {
                    filter += @" AND ";
                }

                filter += @" Activity LIKE '" + activityType + "' ";
            }


            var startDateProp = _SmartPropertyGrid.FindProperty((int)Fields.StartDate);


            // One switch on the Start Date subcategory turns on both bounds. Both bounds are
            // inclusive, and each DateTime is inserted in its default string form between quotes.
            if (startDateProp.Property.GetManuallyDisabledVariable())
            {

                //FILTERS PROJECTS BETWEEN START DATES (includes begin/end dates)
                PropertyEnumerator startDateFromEnum = _SmartPropertyGrid.FindProperty((int)Fields.StartDateFrom);
                DateTime startDateFrom = (DateTime)startDateFromEnum.Property.Value.GetValue();

                if (filter.IsNullOrEmpty() == false)
                {
                    filter += @" AND ";
                }

                filter += $@" StartDate >= '{startDateFrom}' ";

                PropertyEnumerator startDateToEnum = _SmartPropertyGrid.FindProperty((int)Fields.StartDateTo);
                DateTime startDateTo = (DateTime)startDateToEnum.Property.Value.GetValue();
                // Starts directly with AND because the From clause has just made the filter
                // non-empty.
                filter += $@" AND StartDate <= '{startDateTo}' ";
            }

            // Each year bound is independent. With only From enabled at 2015, the clause is just
            // "StartYear >= 2015", an open-ended range.
            PropertyEnumerator startYearFromEnum = _SmartPropertyGrid.FindProperty((int)Fields.StartYearFrom);
            if (startYearFromEnum.Property.GetManuallyDisabledVariable())
            {
                int startYearFrom = (int)startYearFromEnum.Property.Value.GetValue();

                if (filter.IsNullOrEmpty() == false)
                {
                    filter += @" AND ";
                }

                filter += $@" StartYear >= {startYearFrom} ";
            }

            PropertyEnumerator startYearToEnum = _SmartPropertyGrid.FindProperty((int)Fields.StartYearTo);
            if (startYearToEnum.Property.GetManuallyDisabledVariable())
            {
                int startYearTo = (int)startYearToEnum.Property.Value.GetValue();

                if (filter.IsNullOrEmpty() == false)
                {
                    filter += @" AND ";
                }
                filter += $@" StartYear <= {startYearTo} ";
            }

            //if we are looking at finish dates, filter on that also
            var finishDateProp = _SmartPropertyGrid.FindProperty((int)Fields.FinishDate);
            // Works like the start-date block, using the FinishDate column that the queries fill
            // from the completed date.
            if (finishDateProp.Property.GetManuallyDisabledVariable())
            {
                //FILTERS PROJECTS BETWEEN FINISH DATES (includes begin/end dates)
                PropertyEnumerator finishDateFromEnum = _SmartPropertyGrid.FindProperty((int)Fields.FinishDateFrom);
                DateTime finishDateFrom = (DateTime)finishDateFromEnum.Property.Value.GetValue();

                if (filter.IsNullOrEmpty() == false)
                {
                    filter += @" AND ";
                }

                filter += $@" FinishDate >= '{finishDateFrom}' ";

                PropertyEnumerator finishDateToEnum = _SmartPropertyGrid.FindProperty((int)Fields.FinishDateTo);
                DateTime finishDateTo = (DateTime)finishDateToEnum.Property.Value.GetValue();

                filter += $@" AND FinishDate <= '{finishDateTo}' ";
            }

            // Works like the start-year bounds, using the FinishYear column.
            PropertyEnumerator finishYearFromEnum = _SmartPropertyGrid.FindProperty((int)Fields.FinishYearFrom);
            if (finishYearFromEnum.Property.GetManuallyDisabledVariable())
            {
                int finishYearFrom = (int)finishYearFromEnum.Property.Value.GetValue();

                if (filter.IsNullOrEmpty() == false)
                {
                    filter += @" AND ";
                }

                filter += $@" FinishYear >= {finishYearFrom} ";
            }

            PropertyEnumerator finishYearToEnum = _SmartPropertyGrid.FindProperty((int)Fields.FinishYearTo);
            if (finishYearToEnum.Property.GetManuallyDisabledVariable())
            {
                int finishYearTo = (int)finishYearToEnum.Property.Value.GetValue();

                if (filter.IsNullOrEmpty() == false)
                {
                    filter += @" AND ";
                }

                filter += $@" FinishYear <= {finishYearTo} ";
            }

            // The search text has % removed and single quotes doubled, so "O'Neil" becomes
            // "O''Neil". It is then wrapped in %...% for a substring match. Routine maintenance
            // searches Description and Location; projects also search ProjectNum.
            if (_SearchTextBox.Text.IsNullOrEmpty() == false)
            {
                var searchText = _SearchTextBox.Text.Replace("%", string.Empty).Replace("'", "''");

                if (filter.IsNullOrEmpty() == false)
                {
                    filter += @" AND ";
                }

                if (IsRoutineMaintenance)
                {
                    filter +=
                    @" (Description LIKE '%" + searchText + "%'" +
                    @" OR Location LIKE'%" + searchText + "%') ";
                }
                else
                {
                    filter +=
                    @" (ProjectNum LIKE '%" + searchText + "%'" +
                    @" OR Description LIKE '%" + searchText + "%'" +
                    @" OR Location LIKE'%" + searchText + "%') ";
                }
            }

            // Filtering the pane's view changes which rows the grid shows. The map always receives
            // a copy of the filtered rows, even when updateMap is false.
            _ProjectGridForm.ProjectDataView.RowFilter = filter;
            _ProjectMapForm.PopulateProjectsOnMap(_ProjectGridForm.ProjectDataView.ToTable());

            // PopulateDataGridView passes false. Then only the data is filtered inside the
            // progress runner, while the record label and map redraw are skipped.
            if (updateMap)
            {
                _ProjectGridForm.UpdateRecordLabel();
                _ProjectMapForm.UpdateMap();
            }
        }

        /// <summary>
        /// Exports the checked rows as a projects shapefile by passing their IDs to a stored
        /// procedure and handing the result to CoreUtils.ExportData.
        /// </summary>
        private void ExportProjectsToShapefile()
        {
            try
            {
                DataTable ids = _ProjectGridForm.GetSelectedProjects_AsTable();

                // With nothing checked, the user gets an error message and no database call is
                // made.
                if (ids.Rows.Count == 0)
                {
                    this.DoOnUIThread(() =>
                    {
                        MessageBox.Show(this, "No Projects were selected for export.", "No Projects Selected", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }, false);
                    return;
                }

                // Passes the same checked-ID table the reports use, as @Ids, to
                // ROADRPT_Project_Shapefile.
                DataTable shapefileData = DALUtils.Procs.GetDataTable(CoreUtils.GlobalUserInfo.ConnectionInfo, "ROADRPT_Project_Shapefile", "@Ids", ids);

                List<string> ignoredTables = new List<string>();
                // Called with an empty list of ignored tables and a callback that does nothing.
                CoreUtils.ExportData((ModuleManagerBase)_RoadModuleSettings.ModuleManager, this, ExternalExportFileType.ProjectsShapefile, "RptSeg", shapefileData, (sender) => { }, ignoredTables.ToArray());
            }
            catch (Exception ex)
            {
                Cursor = Cursors.Default;
                CommonUtils.DisplayException(ex, this);
            }
        }


        /// <summary>
        /// Refresh and repopulate the grid
        /// </summary>
        public void PopulateDataGridView()
        {
            // Reloads and filters inside a "Loading List..." progress dialog, with the wait cursor
            // set around it.
            using (var outer = new LongProcessRunnerForm((() =>
            {
                try
                {
                    PopulateDataTableForGrid();
                    ApplyFilterToGrid(false);
                }
                catch (Exception ex)
                {
                    CommonUtils.DisplayException(ex, this);
                }
            }), "Loading List..."))
            {
                Cursor = Cursors.WaitCursor;
                outer.ShowDialog(this);
                Cursor = Cursors.Default;
            }

            try
            {
                // Refreshes the grid pane's display after the progress dialog has closed, outside
                // the runner lambda.
                _ProjectGridForm.PopulateDataGridView();
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
        }

        /// <summary>
        /// Populate the data view by requesting from the server
        /// </summary>
        private void PopulateDataTableForGrid()
        {
            // Routine maintenance always reloads every row with IsSelected true, so earlier check
            // marks are not kept. The aliases StatusCode, Activity, StartYear and FinishYear are
            // the column names ApplyFilterToGrid filters on.
            if (IsRoutineMaintenance)
            {
                string sql = $@"SELECT CAST(1 AS bit) AS IsSelected, rm.ID as ID, Location, k.Name as 'Activity', rm.Description,
	                  zlkPROJ_Status.Description as Status, StartDate as 'Start Date', FinishDate as 'Completed Date', EstimatedCosts as 'Est. Costs', TotalCosts as 'Total Costs', 
	                  rm.Status AS StatusCode, StartDate, FinishDate, Year(StartDate) as 'StartYear', Year(FinishDate) as 'FinishYear'
                  FROM dbo.RoutineMaintenance_scheduled rm
                      inner join zlkPROJ_Status on zlkPROJ_Status.Code = rm.Status 
                      inner join RoutineMaintenance_kind k on k.ID = rm.Kind 
                  WHERE rm.ID>0 
                  ORDER BY rm.StartDate DESC";

                _ProjectGridForm.ProjectDataView = new DataView(DALUtils.Inline.GetDataTable(CoreUtils.GlobalUserInfo.ConnectionInfo, sql));
                // ReadOnly is cleared so that IsSelected can be written, both by the check boxes
                // in the grid and by code.
                _ProjectGridForm.ProjectDataView.Table.Columns["IsSelected"].ReadOnly = false;

            }
            else
            {

                // A project reload keeps check marks by ID. If the old rows were {12: checked, 15:
                // unchecked} and the new rows are 12, 15 and 20, then 12 stays checked, while 15
                // and the new row 20 come back unchecked. Add throws if the old table holds the
                // same ID twice.
                if (_ProjectGridForm != null && _ProjectGridForm.ProjectDataView != null)
                {
                    Dictionary<int, bool> selectedProjects = new Dictionary<int, bool>();
                    foreach (DataRow dr in _ProjectGridForm.ProjectDataView.Table.Rows)
                    {
                        int projID = (int)dr["ID"];
                        bool isselected = (bool)dr["IsSelected"];
                        selectedProjects.Add(projID, isselected);
                    }

                    _ProjectGridForm.ProjectDataView = new DataView(Project.GetProjectsForGrid());
                    _ProjectGridForm.ProjectDataView.Table.Columns["IsSelected"].ReadOnly = false;

                    foreach (DataRow dr in _ProjectGridForm.ProjectDataView.Table.Rows)
                    {
                        int projID = (int)dr["ID"];
                        bool isselected = false;
                        selectedProjects.TryGetValue(projID, out isselected);
                        dr["IsSelected"] = isselected;
                    }
                }
                else
                {
                    // On the first load the IsSelected values come back as
                    // Project.GetProjectsForGrid returns them.
                    _ProjectGridForm.ProjectDataView = new DataView(Project.GetProjectsForGrid());
                    _ProjectGridForm.ProjectDataView.Table.Columns["IsSelected"].ReadOnly = false;
                }
            }
        }

        /// <summary>
        /// Populate the data table with project data for the report
        /// </summary>
        /// <param name="ids">List of project ids to get project data for</param>
        private DataTable PopulateDataTableForReport(DataTable ids)
        {
            // Runs the query linked to the chosen report for the given IDs. For Group by PR on
            // RoutineMaintenanceBySegment, it merges touching segments into one row each.
            DataTable dt;
            string sql = "";

            RoadReportID id = _SelectedReport.GetEnumValueFromDescription<RoadReportID>().Value;
            // The query text comes from the AssociatedSQLAttribute on the RoadReportID member. A
            // member without that attribute makes the [0] index throw.
            sql = ((AssociatedSQLAttribute)typeof(RoadReportID).GetMember(id.ToString())[0].GetCustomAttributes(typeof(AssociatedSQLAttribute), false)[0]).SQL;

            // Opens its own connection from the ADO.NET connection string; the using block closes
            // it again.
            using (SqlConnection cn = new SqlConnection(((SqlServerConnectionInfo)CoreUtils.GlobalUserInfo.ConnectionInfo).ADONETConnectionString))
            {
                cn.Open();
                // Only ProjectMileageDetail receives the lane-miles flag as a second parameter.
                if (_SelectedReport.GetEnumValueFromDescription<RoadReportID>() == RoadReportID.ProjectMileageDetail)
                {
                    dt = DALUtils.Procs.GetDataTable(cn, sql, "@Ids", ids, "@UseLaneMiles", UseLaneMiles);
                }
                else
                {
                    dt = DALUtils.Procs.GetDataTable(cn, sql, "@Ids", ids);
                }
            }

            PropertyEnumerator pe = _SmartPropertyGrid.FindProperty((int)Fields.GroupBy);
            // Groups rows by ID and PRNo and, within each group, sorts by Emp and then Bmp. It
            // then merges consecutive rows where the previous row's Emp equals the next row's Bmp.
            // For example, (ID 7, PR 3, 0.0–0.5) and (7, 3, 0.5–1.2) become one row 0.0–1.2, which
            // takes its ToDesc from the second row. A third row (7, 3, 2.0–2.4) stays separate
            // because 1.2 ≠ 2.0.
            if (id == RoadReportID.RoutineMaintenanceBySegment && (bool)pe.Property.Value.GetValue() && dt.Rows.Count > 0)
            {
                //Order to match SQL query - it should always be but just to display the correct data
                var order = dt.AsEnumerable()
                    .GroupBy(row => new { ID = row.Field<int>("ID"), PRNo = row.Field<int>("PRNo") })
                    .SelectMany(g => g.OrderBy(r => r.Field<decimal>("Emp"))
                                      .ThenBy(r => r.Field<decimal>("Bmp"))
                                      .ThenBy(r => r.Field<int>("PRNo"))
                                      .ThenBy(r => r.Field<int>("ID")));
                DataTable newDt = order.CopyToDataTable();

                // Copy followed by Clear gives an empty table with the same schema. Row 0 is then
                // seeded as the first output row.
                DataTable newDt2 = newDt.Copy();
                newDt2.Rows.Clear();

                DataRow row2 = newDt2.NewRow();
                row2.ItemArray = newDt.Rows[0].ItemArray;
                newDt2.Rows.Add(row2);

                int iIDColumn = newDt.Columns.IndexOf("ID");
                int iPRNo = newDt.Columns.IndexOf("PRNo");
                int iStartColunm = newDt.Columns.IndexOf("Bmp");
                int iEndColunm = newDt.Columns.IndexOf("Emp");
                int iFromColunm = newDt.Columns.IndexOf("FromDesc");
                int iToColunm = newDt.Columns.IndexOf("ToDesc");

                // Starts at 1 because row 0 has already been copied into the output.
                for (int i = 1; i < newDt.Rows.Count; ++i)
                {
                    // Compares against the last output row rather than the previous input row, so
                    // a chain of touching segments collapses into a single row.
                    int last = newDt2.Rows.Count - 1;
                    if (newDt2.Rows[last].Field<int>(iIDColumn) == newDt.Rows[i].Field<int>(iIDColumn) &&
                         newDt2.Rows[last].Field<int>(iPRNo) == newDt.Rows[i].Field<int>(iPRNo) &&
                         newDt2.Rows[last].Field<decimal>(iEndColunm) == newDt.Rows[i].Field<decimal>(iStartColunm))
                    {
                        // Extends the merged row to the later end point and its ToDesc; Bmp and
                        // FromDesc stay those of the first segment.
                        newDt2.Rows[last].SetField<decimal>(iEndColunm, newDt.Rows[i].Field<decimal>(iEndColunm));
                        newDt2.Rows[last].SetField<string>(iToColunm, newDt.Rows[i].Field<string>(iToColunm));

                    }
                    else
                    {
                        row2 = newDt2.NewRow();
                        row2.ItemArray = newDt.Rows[i].ItemArray;
                        newDt2.Rows.Add(row2);
                    }
                }

                dt = newDt2;
            }


            return dt;
        }




        /// <summary>
        /// Fill the property grid completely from scratch
        /// </summary>
        private void PopulateFilterSPGrid()
        {
            // Held true while the grid is rebuilt so that PropertyEnabled events raised by the
            // EnableProperty calls below are ignored. PropertyChanged is not gated by this flag.
            _STFU = true;

            _SmartPropertyGrid.Clear();

            // The saved subtype ID is looked up. An unknown ID falls back to
            // SurfaceSubtype.UndefinedValue, so defSST is never null below.
            var defSST = ((Lookup<SurfaceSubtype>)Lookups.SurfaceSubTypeLookup).GetByID(_ProjectFormSettings.ProjectSearchForm_SurfaceSubtype);

            if (defSST == null)
            {
                defSST = SurfaceSubtype.UndefinedValue;
            }

            // Builds the first treatment picklist for the default subtype's surface type.
            _Treatments = Treatment.GetTreatmentsBySurfaceType(defSST.SurfTypeID).ToArray();

            // The root category takes ID 0, which is also the value of Fields.ProjectNumber.
            PropertyEnumerator topLevel1 = _SmartPropertyGrid.AppendRootCategory(0, "Filters");

            //status filter
            PropertyEnumerator pe = _SmartPropertyGrid.AppendManagedProperty(
                topLevel1,
                (int)Fields.Status,
                "Status",
                typeof(ProjectStatus),
                _ProjectFormSettings.ProjectSearchForm_Status,
                ""
                );
            // Each filter entry follows this pattern: SetManuallyDisabled, then EnableProperty
            // from the saved on/off flag. ApplyFilterToGrid later reads that state through
            // GetManuallyDisabledVariable.
            _SmartPropertyGrid.SetManuallyDisabled(pe, true);
            _SmartPropertyGrid.EnableProperty(pe, _ProjectFormSettings.ProjectSearchForm_Status_OnOff);

            if (IsRoutineMaintenance == false)
            {
                //subtype filter
                pe = _SmartPropertyGrid.AppendManagedProperty(
                    topLevel1,
                    (int)Fields.Subtype,
                    "Surface Subtype",
                    typeof(SurfaceSubtype),
                    defSST,
                    "",
                    new PropertyValueDisplayedAsAttribute(false, new SurfaceSubTypeLookup().ToArray()));
                _SmartPropertyGrid.SetManuallyDisabled(pe, true);
                _SmartPropertyGrid.EnableProperty(pe, _ProjectFormSettings.ProjectSearchForm_SurfaceSubtype_OnOff);

                //treatment filter
                Treatment defTrt = null;
                // -1 means no saved treatment, so the entry starts empty.
                if (_ProjectFormSettings.ProjectSearchForm_Treatment != -1)
                {
                    defTrt = new Treatment((short)_ProjectFormSettings.ProjectSearchForm_Treatment);
                }


                // Appended under the Subtype entry rather than the root, so it shows as a child of
                // Subtype. FindProperty still finds it by ID.
                pe = _SmartPropertyGrid.AppendManagedProperty(
                    pe,
                    (int)Fields.Treatment,
                    "Treatment",
                    typeof(Treatment),
                    defTrt, 
                    "",
                    new PropertyValueDisplayedAsAttribute(false, _Treatments));
                _SmartPropertyGrid.SetManuallyDisabled(pe, true);
                _SmartPropertyGrid.EnableProperty(pe, _ProjectFormSettings.ProjectSearchForm_Treatment_OnOff);
            }
            else
            {
                // In routine maintenance mode, the Activity entry replaces Subtype and Treatment
                // and offers every kind from RoutineMaintenance.KindInformation.
                var acts = RoutineMaintenance.KindInformation.GetAllKinds().ToArray();
                RoutineMaintenance.KindInformation act = null;
                if (_ProjectFormSettings.ProjectSearchForm_RMaintActivityType != -1)
                {
                    act = RoutineMaintenance.KindInformation.GetKindByID(_ProjectFormSettings.ProjectSearchForm_RMaintActivityType);
                }

                pe = _SmartPropertyGrid.AppendManagedProperty(
                    topLevel1,
                    (int)Fields.RMActivityType,
                    "Activity",
                    typeof(RoutineMaintenance.KindInformation),
                    act, //default selection, none = null
                    "",
                    new PropertyValueDisplayedAsAttribute(false, acts));
                _SmartPropertyGrid.SetManuallyDisabled(pe, true);
                _SmartPropertyGrid.EnableProperty(pe, _ProjectFormSettings.ProjectSearchForm_RMaintActivityType_OnOff);
            }


            // Group by PR has no on/off switch. Its checkbox value is read only by
            // PopulateDataTableForReport for RoutineMaintenanceBySegment.
            pe = _SmartPropertyGrid.AppendManagedProperty(
                topLevel1,
                (int)Fields.GroupBy,
                "Group by PR",
                typeof(bool),
                _ProjectFormSettings.ProjectSearchForm_PRGrouping,
                ""
                );

            // Displayed as a checkbox whose two values are labelled Yes and No.
            pe.Property.Feel = _SmartPropertyGrid.GetRegisteredFeel("checkbox");
            pe.Property.Look = new PropertyCheckboxLook();
            pe.Property.Value.Look = new PropertyCheckboxLook();
            pe.Property.Value.ResetDisplayedValues(new[] { "Yes", "No" });

            // Matches _ReportComboBox_SelectedIndexChanged, so the entry's visibility is right
            // from the start.
            if (_SelectedReport.IsNullOrEmpty() == false
                && _SelectedReport.GetEnumValueFromDescription<RoadReportID>() == RoadReportID.RoutineMaintenanceBySegment)
            {
                _SmartPropertyGrid.ShowProperty(pe, true);
            }
            else
            {
                _SmartPropertyGrid.ShowProperty(pe, false);
            }

            // The year subcategories have no switch of their own; each From/To entry below carries
            // one.
            PropertyEnumerator subCategory = _SmartPropertyGrid.AppendSubCategory(topLevel1, (int)Fields.StartYear, "Project Start Year");

            pe = _SmartPropertyGrid.AppendManagedProperty(
                subCategory,
                (int)Fields.StartYearFrom,
                "From Year",
                typeof(int),
                _ProjectFormSettings.ProjectSearchForm_StartYearFrom,
                "");
            // Accepts years from 1900 to the current year, inclusive.
            pe.Property.Value.Validator = new PropertyValidatorMinMaxEx(1900, DateTime.Now.Year);
            _SmartPropertyGrid.SetManuallyDisabled(pe, true);
            _SmartPropertyGrid.EnableProperty(pe, _ProjectFormSettings.ProjectSearchForm_StartYearFrom_OnOff);

            pe = _SmartPropertyGrid.AppendManagedProperty(
                subCategory,
                (int)Fields.StartYearTo,
                "To Year",
                typeof(int),
                _ProjectFormSettings.ProjectSearchForm_StartYearTo,
                "");
            pe.Property.Value.Validator = new PropertyValidatorMinMaxEx(1900, DateTime.Now.Year);
            _SmartPropertyGrid.SetManuallyDisabled(pe, true);
            _SmartPropertyGrid.EnableProperty(pe, _ProjectFormSettings.ProjectSearchForm_StartYearTo_OnOff);

            subCategory = _SmartPropertyGrid.AppendSubCategory(topLevel1, (int)Fields.FinishYear, "Project Completed Year");

            pe = _SmartPropertyGrid.AppendManagedProperty(
                subCategory,
                (int)Fields.FinishYearFrom,
                "From Year",
                typeof(int),
                _ProjectFormSettings.ProjectSearchForm_FinishYearFrom,
                "");
            pe.Property.Value.Validator = new PropertyValidatorMinMaxEx(1900, DateTime.Now.Year);
            _SmartPropertyGrid.SetManuallyDisabled(pe, true);
            _SmartPropertyGrid.EnableProperty(pe, _ProjectFormSettings.ProjectSearchForm_FinishYearFrom_OnOff);

            pe = _SmartPropertyGrid.AppendManagedProperty(
                subCategory,
                (int)Fields.FinishYearTo,
                "To Year",
                typeof(int),
                _ProjectFormSettings.ProjectSearchForm_FinishYearTo,
                "");
            pe.Property.Value.Validator = new PropertyValidatorMinMaxEx(1900, DateTime.Now.Year);
            _SmartPropertyGrid.SetManuallyDisabled(pe, true);
            _SmartPropertyGrid.EnableProperty(pe, _ProjectFormSettings.ProjectSearchForm_FinishYearTo_OnOff);

            //Add start time info
            subCategory = _SmartPropertyGrid.AppendSubCategory(topLevel1, (int)Fields.StartDate, "Project Start Date");
            // The on/off switch sits on the date subcategory, so its From and To children are not
            // given one.
            _SmartPropertyGrid.SetManuallyDisabled(subCategory, true);
            _SmartPropertyGrid.EnableProperty(subCategory, _ProjectFormSettings.ProjectSearchForm_StartDate_OnOff);

            pe = _SmartPropertyGrid.AppendManagedProperty(
                subCategory,
                (int)Fields.StartDateFrom,
                "From Date",
                typeof(DateTime),
                _ProjectFormSettings.ProjectSearchForm_StartDateFrom,
                "");
            pe = _SmartPropertyGrid.AppendManagedProperty(
                subCategory,
                (int)Fields.StartDateTo,
                "To Date",
                typeof(DateTime),
                _ProjectFormSettings.ProjectSearchForm_StartDateTo,
                "");

            //Add finish time info
            subCategory = _SmartPropertyGrid.AppendSubCategory(topLevel1, (int)Fields.FinishDate, "Project Completed Date");
            _SmartPropertyGrid.SetManuallyDisabled(subCategory, true);
            _SmartPropertyGrid.EnableProperty(subCategory, _ProjectFormSettings.ProjectSearchForm_FinishDate_OnOff);

            pe = _SmartPropertyGrid.AppendManagedProperty(
                subCategory,
                (int)Fields.FinishDateFrom,
                "From Date",
                typeof(DateTime),
                _ProjectFormSettings.ProjectSearchForm_FinishDateFrom,
                "");
            pe = _SmartPropertyGrid.AppendManagedProperty(
                subCategory,
                (int)Fields.FinishDateTo,
                "To Date",
                typeof(DateTime),
                _ProjectFormSettings.ProjectSearchForm_FinishDateTo,
                "");






            // Expands all entries and sizes the label column once every entry has been added.
            _SmartPropertyGrid.ExpandAllProperties(true);
            _SmartPropertyGrid.AdjustLabelColumn();
            _SmartPropertyGrid.Refresh();

            // Cleared only at the end. An exception thrown earlier leaves PropertyEnabled events
            // ignored.
            _STFU = false;
        }

        /// <summary>
        /// Fills the report list for the current mode, restores the saved report and measure
        /// choices, and records the selected report description.
        /// </summary>
        private void PopulateReportComboBox()
        {
            // The data source is detached before a new list is bound.
            _ReportComboBox.DataSource = null;

            BindingList<string> list = new BindingList<string>();
            // ProjectReports gets the three project reports. Every other mode that reaches here
            // gets the three routine maintenance reports.
            if (_FormMode == ProjectSearchMode.ProjectReports)
            {
                list.Add(RoadReportID.ProjectWithMap.GetEnumDescription<RoadReportID>());
                list.Add(RoadReportID.ProjectsByYear.GetEnumDescription<RoadReportID>());
                list.Add(RoadReportID.ProjectMileageDetail.GetEnumDescription<RoadReportID>());
            }
            else
            {
                list.Add(RoadReportID.RoutineMaintenanceByYear.GetEnumDescription<RoadReportID>());
                list.Add(RoadReportID.RoutineMaintenanceMileageDetail.GetEnumDescription<RoadReportID>());
                list.Add(RoadReportID.RoutineMaintenanceBySegment.GetEnumDescription<RoadReportID>());
            }

            // Binding the list and setting SelectedIndex fire
            // _ReportComboBox_SelectedIndexChanged.
            _ReportComboBox.DataSource = list;

            // Both modes share the saved index, so index 2 saved in project mode reopens as index
            // 2 in routine maintenance mode. An index outside the list, such as 5 in a list of 3,
            // falls back to 0.
            if (_ProjectFormSettings.LastSelectedReportIndex < 0
                || _ProjectFormSettings.LastSelectedReportIndex > _ReportComboBox.Items.Count - 1)
            {
                _ReportComboBox.SelectedIndex = 0;
            }
            else
            {
                _ReportComboBox.SelectedIndex = _ProjectFormSettings.LastSelectedReportIndex;
            }

            // Setting this index fires the measure handler, which updates UseLaneMiles.
            if (_ProjectFormSettings.LastSelectedMeasureTypeIndex < 0
                || _ProjectFormSettings.LastSelectedMeasureTypeIndex > _RoadMeasureLanesComboBox.Items.Count - 1)
            {
                _RoadMeasureLanesComboBox.SelectedIndex = 0;
            }
            else
            {
                _RoadMeasureLanesComboBox.SelectedIndex = _ProjectFormSettings.LastSelectedMeasureTypeIndex;
            }

            // Set explicitly, so the value holds whatever the event handlers did.
            _SelectedReport = _ReportComboBox.Text;
        }

        /// <summary>
        /// Reset the treatment filter picklist based on the passed surface subtype
        /// </summary>
        private void PopulateTreatmentList(SurfaceSubtype subType)
        {
            // Unlike the first picklist in PopulateFilterSPGrid, this one is sorted by name.
            _Treatments = Treatment.GetTreatmentsBySurfaceType(subType.SurfTypeID).OrderBy(ord => ord.Name).ToArray();

            PropertyEnumerator subtypeProperty = _SmartPropertyGrid.FindProperty((int) Fields.Subtype);
            PropertyEnumerator treatmentProperty = _SmartPropertyGrid.FindProperty((int)Fields.Treatment);

            if (treatmentProperty.Property != null)
            {
                bool treatmentDisabled = treatmentProperty.Property.GetManuallyDisabledVariable();
                // The Treatment entry is deleted and appended again so its picklist matches the
                // new subtype. The new entry starts with no value and switched off, so no
                // treatment from the previous surface type stays active.
                _SmartPropertyGrid.DeleteProperty(treatmentProperty);
            }

            PropertyEnumerator pe = _SmartPropertyGrid.AppendManagedProperty(
                subtypeProperty,
                (int)Fields.Treatment,
                "Treatment",
                typeof(Treatment),
                null, 
                "",
                new PropertyValueDisplayedAsAttribute(false, _Treatments));
            _SmartPropertyGrid.SetManuallyDisabled(pe, true);
            _SmartPropertyGrid.EnableProperty(pe, false);
        }

        /// <summary>
        /// Update the dockpanel state in the settings
        /// </summary>
        public void UpdateDockPanelStateXML()
        {
            try
            {
                // Builds a path in the local app-data folder that takes its file name from a fresh
                // temp file name.
                string localFileName = CoreUtils.LocalAppDataPath + System.IO.Path.GetFileName(System.IO.Path.GetTempFileName());
                try
                {
                    // DockPanel writes its layout only to a file here, so the file is read back as
                    // a string and kept in the settings.
                    _DockPanel.SaveAsXml(localFileName);
                    string DockPanelStateXML = System.IO.File.ReadAllText(localFileName);
                    _ProjectFormSettings.ProjectSearchForm_DockPanelStateXML = DockPanelStateXML;
                    _RoadModuleSettings.Save();
                }
                finally
                {
                    try
                    {
                        // The file is deleted even if saving failed. A failed delete is only
                        // traced.
                        System.IO.File.Delete(localFileName);
                    }
                    catch (Exception ex)
                    {
                        System.Diagnostics.Trace.WriteLine($"Swallowed exception ({ex.GetType().Name}) trying to delete temp dockpanel state persistance file: {localFileName} : {ex.ToHumanReadableString()}", typeof(StrategyDesignDockParent).Name);
                    }

                }

            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }

        }

        /// <summary>
        /// Besides the designer components, disposes both panes and sets the properties to null
        /// through their setters, which unhooks their events.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                    components.Dispose();
                try
                {
                    if (_ProjectGridForm != null)
                    {
                        _ProjectGridForm.Dispose();
                    }
                    // Runs even when the field was already null; the setter then does nothing.
                    ProjectGridForm = null;

                }
                catch (Exception ex)
                {
                    System.Diagnostics.Trace.WriteLine($"Swallowed exception ({ex.GetType().Name}) Disposing of ProjectGridForm: {ex}", "ProjectSearchForm");
                }

                try
                {
                    if (_ProjectMapForm != null)
                    {
                        _ProjectMapForm.Dispose();
                        ProjectMapForm = null;
                    }

                }
                catch (Exception ex)
                {
                    System.Diagnostics.Trace.WriteLine($"Swallowed exception ({ex.GetType().Name}) Disposing of ProjectMapForm: {ex}", "ProjectSearchForm");
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates and lays out the controls and wires the event handlers: the property grid's
        /// PropertyChanged and PropertyEnabled, both combo boxes, the three buttons, and the form's
        /// Load, Shown and FormClosing. The measure combo's item "Lane Miles" is the exact text the
        /// UseLaneMiles checks compare against, and the timer interval of 500 sets the blink rate.
        /// </summary>
        private void InitializeComponent()
        {
            components = new Container();
            _ResponsiveUITimer = new System.Windows.Forms.Timer(components);
            _SplitContainer = new SplitContainer();
            _TableLayoutPanelCriteria = new TableLayoutPanel();
            _SmartPropertyGrid = new VisualHint.SmartPropertyGrid.PropertyGrid();
            _ReportComboBox = new ComboBox();
            _SearchTextBox = new SearchTextBox();
            _ApplyButton = new Button();
            _FiltersLabel = new Label();
            _LabelReports = new Label();
            _RoadMeasurePanel = new FlowLayoutPanel();
            _RoadMeasureLabel = new Label();
            _RoadMeasureLanesComboBox = new ComboBox();
            _ReportPreviewButton = new Button();
            _ExportToShapefileButton = new Button();
            _DockPanel = new DockPanel();
            ((ISupportInitialize)_SplitContainer).BeginInit();
            _SplitContainer.Panel1.SuspendLayout();
            _SplitContainer.Panel2.SuspendLayout();
            _SplitContainer.SuspendLayout();
            _TableLayoutPanelCriteria.SuspendLayout();
            ((ISupportInitialize)_SmartPropertyGrid).BeginInit();
            _RoadMeasurePanel.SuspendLayout();
            SuspendLayout();
            // 
            // _ResponsiveUITimer
            // 
            _ResponsiveUITimer.Interval = 500;
            // 
            // _SplitContainer
            // 
            _SplitContainer.Dock = DockStyle.Fill;
            _SplitContainer.Location = new System.Drawing.Point(0, 0);
            _SplitContainer.Name = "_SplitContainer";
            _SplitContainer.Panel1.Controls.Add(_TableLayoutPanelCriteria);
            _SplitContainer.Panel2.Controls.Add(_DockPanel);
            _SplitContainer.Size = new System.Drawing.Size(1016, 658);
            _SplitContainer.SplitterDistance = 338;
            _SplitContainer.TabIndex = 29;
            // 
            // _TableLayoutPanelCriteria
            // 
            _TableLayoutPanelCriteria.AutoSize = true;
            _TableLayoutPanelCriteria.ColumnCount = 3;
            _TableLayoutPanelCriteria.ColumnStyles.Add(new ColumnStyle());
            _TableLayoutPanelCriteria.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            _TableLayoutPanelCriteria.ColumnStyles.Add(new ColumnStyle());
            _TableLayoutPanelCriteria.Controls.Add(_SmartPropertyGrid, 0, 2);
            _TableLayoutPanelCriteria.Controls.Add(_ReportComboBox, 0, 5);
            _TableLayoutPanelCriteria.Controls.Add(_SearchTextBox, 0, 1);
            _TableLayoutPanelCriteria.Controls.Add(_ApplyButton, 1, 3);
            _TableLayoutPanelCriteria.Controls.Add(_FiltersLabel, 0, 0);
            _TableLayoutPanelCriteria.Controls.Add(_LabelReports, 0, 4);
            _TableLayoutPanelCriteria.Controls.Add(_RoadMeasurePanel, 1, 5);
            _TableLayoutPanelCriteria.Controls.Add(_ReportPreviewButton, 2, 6);
            _TableLayoutPanelCriteria.Controls.Add(_ExportToShapefileButton, 1, 6);
            _TableLayoutPanelCriteria.Dock = DockStyle.Fill;
            _TableLayoutPanelCriteria.Location = new System.Drawing.Point(0, 0);
            _TableLayoutPanelCriteria.Margin = new Padding(3, 4, 3, 4);
            _TableLayoutPanelCriteria.Name = "_TableLayoutPanelCriteria";
            _TableLayoutPanelCriteria.RowCount = 6;
            _TableLayoutPanelCriteria.RowStyles.Add(new RowStyle());
            _TableLayoutPanelCriteria.RowStyles.Add(new RowStyle());
            _TableLayoutPanelCriteria.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            _TableLayoutPanelCriteria.RowStyles.Add(new RowStyle());
            _TableLayoutPanelCriteria.RowStyles.Add(new RowStyle());
            _TableLayoutPanelCriteria.RowStyles.Add(new RowStyle());
            _TableLayoutPanelCriteria.RowStyles.Add(new RowStyle());
            _TableLayoutPanelCriteria.RowStyles.Add(new RowStyle());
            _TableLayoutPanelCriteria.Size = new System.Drawing.Size(338, 658);
            _TableLayoutPanelCriteria.TabIndex = 40;
            // 
            // _SmartPropertyGrid
            // 
            _SmartPropertyGrid.BorderStyle = BorderStyle.None;
            _TableLayoutPanelCriteria.SetColumnSpan(_SmartPropertyGrid, 3);
            _SmartPropertyGrid.DisabledForeColor = System.Drawing.Color.RoyalBlue;
            _SmartPropertyGrid.Dock = DockStyle.Fill;
            _SmartPropertyGrid.GridColor = System.Drawing.Color.LightSteelBlue;
            _SmartPropertyGrid.LabelColumnWidthRatio = 0.33D;
            _SmartPropertyGrid.Location = new System.Drawing.Point(3, 63);
            _SmartPropertyGrid.Margin = new Padding(3, 4, 3, 4);
            _SmartPropertyGrid.Name = "_SmartPropertyGrid";
            _SmartPropertyGrid.NavigationKeyMode = VisualHint.SmartPropertyGrid.PropertyGrid.NavigationKeyModes.TabKey;
            _SmartPropertyGrid.PropertyLabelBackColor = System.Drawing.Color.WhiteSmoke;
            _SmartPropertyGrid.PropertyValueBackColor = System.Drawing.SystemColors.Window;
            _SmartPropertyGrid.ReadOnlyForeColor = System.Drawing.SystemColors.GradientActiveCaption;
            _SmartPropertyGrid.SelectedNotFocusedBackColor = System.Drawing.Color.LightSteelBlue;
            _SmartPropertyGrid.Size = new System.Drawing.Size(332, 432);
            _SmartPropertyGrid.TabIndex = 34;
            _SmartPropertyGrid.Text = "propertyGrid1";
            _SmartPropertyGrid.PropertyChanged += _SmartPropertyGrid_PropertyChanged;
            _SmartPropertyGrid.PropertyEnabled += _SmartPropertyGrid_PropertyEnabled;
            // 
            // _ReportComboBox
            // 
            _TableLayoutPanelCriteria.SetColumnSpan(_ReportComboBox, 3);
            _ReportComboBox.Dock = DockStyle.Fill;
            _ReportComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            _ReportComboBox.FormattingEnabled = true;
            _ReportComboBox.Location = new System.Drawing.Point(3, 552);
            _ReportComboBox.Margin = new Padding(3, 4, 3, 4);
            _ReportComboBox.Name = "_ReportComboBox";
            _ReportComboBox.Size = new System.Drawing.Size(332, 25);
            _ReportComboBox.TabIndex = 36;
            _ReportComboBox.SelectedIndexChanged += _ReportComboBox_SelectedIndexChanged;
            // 
            // _SearchTextBox
            // 
            _SearchTextBox.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            _TableLayoutPanelCriteria.SetColumnSpan(_SearchTextBox, 3);
            _SearchTextBox.Font = new System.Drawing.Font("Segoe UI", 10F);
            _SearchTextBox.Location = new System.Drawing.Point(3, 22);
            _SearchTextBox.Margin = new Padding(3, 4, 3, 4);
            _SearchTextBox.Name = "_SearchTextBox";
            _SearchTextBox.SearchPrompt = "Project #/ID, Location, or Description";
            _SearchTextBox.Size = new System.Drawing.Size(332, 33);
            _SearchTextBox.TabIndex = 38;
            // 
            // _ApplyButton
            // 
            _ApplyButton.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            _ApplyButton.AutoSize = true;
            _TableLayoutPanelCriteria.SetColumnSpan(_ApplyButton, 2);
            _ApplyButton.Location = new System.Drawing.Point(247, 502);
            _ApplyButton.MinimumSize = new System.Drawing.Size(24, 25);
            _ApplyButton.Name = "_ApplyButton";
            _ApplyButton.Size = new System.Drawing.Size(88, 30);
            _ApplyButton.TabIndex = 39;
            _ApplyButton.Text = "Apply Filter";
            _ApplyButton.TextImageRelation = TextImageRelation.ImageBeforeText;
            _ApplyButton.UseVisualStyleBackColor = true;
            _ApplyButton.Click += _ApplyButton_Click;
            // 
            // _FiltersLabel
            // 
            _FiltersLabel.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            _FiltersLabel.AutoSize = true;
            _FiltersLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            _FiltersLabel.Location = new System.Drawing.Point(0, 5);
            _FiltersLabel.Margin = new Padding(0, 5, 0, 0);
            _FiltersLabel.Name = "_FiltersLabel";
            _FiltersLabel.Size = new System.Drawing.Size(41, 13);
            _FiltersLabel.TabIndex = 32;
            _FiltersLabel.Text = "Filters";
            _FiltersLabel.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            // 
            // _LabelReports
            // 
            _LabelReports.Anchor = AnchorStyles.Left;
            _LabelReports.AutoSize = true;
            _LabelReports.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            _LabelReports.Location = new System.Drawing.Point(0, 535);
            _LabelReports.Margin = new Padding(0);
            _LabelReports.Name = "_LabelReports";
            _LabelReports.Size = new System.Drawing.Size(51, 13);
            _LabelReports.TabIndex = 35;
            _LabelReports.Text = "Reports";
            _LabelReports.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            // 
            // _RoadMeasurePanel
            // 
            _RoadMeasurePanel.AutoSize = true;
            _TableLayoutPanelCriteria.SetColumnSpan(_RoadMeasurePanel, 3);
            _RoadMeasurePanel.Controls.Add(_RoadMeasureLabel);
            _RoadMeasurePanel.Controls.Add(_RoadMeasureLanesComboBox);
            _RoadMeasurePanel.Dock = DockStyle.Right;
            _RoadMeasurePanel.Location = new System.Drawing.Point(118, 584);
            _RoadMeasurePanel.Name = "_RoadMeasurePanel";
            _RoadMeasurePanel.Size = new System.Drawing.Size(217, 31);
            _RoadMeasurePanel.TabIndex = 40;
            // 
            // _RoadMeasureLabel
            // 
            _RoadMeasureLabel.AutoSize = true;
            _RoadMeasureLabel.Location = new System.Drawing.Point(3, 0);
            _RoadMeasureLabel.Name = "_RoadMeasureLabel";
            _RoadMeasureLabel.Padding = new Padding(0, 7, 0, 0);
            _RoadMeasureLabel.Size = new System.Drawing.Size(84, 26);
            _RoadMeasureLabel.TabIndex = 0;
            _RoadMeasureLabel.Text = "Measure By:";
            // 
            // _RoadMeasureLanesComboBox
            // 
            _RoadMeasureLanesComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            _RoadMeasureLanesComboBox.FormattingEnabled = true;
            _RoadMeasureLanesComboBox.Items.AddRange(new object[] {
            "Lane Miles",
            "Square Yards"});
            _RoadMeasureLanesComboBox.Location = new System.Drawing.Point(93, 3);
            _RoadMeasureLanesComboBox.Name = "_RoadMeasureLanesComboBox";
            _RoadMeasureLanesComboBox.Size = new System.Drawing.Size(121, 25);
            _RoadMeasureLanesComboBox.TabIndex = 1;
            _RoadMeasureLanesComboBox.SelectedIndexChanged += _RoadMeasureLanesComboBox_SelectedIndexChanged;
            // 
            // _ReportPreviewButton
            // 
            _ReportPreviewButton.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            _ReportPreviewButton.AutoSize = true;
            _ReportPreviewButton.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            _ReportPreviewButton.Location = new System.Drawing.Point(285, 622);
            _ReportPreviewButton.Margin = new Padding(1, 4, 1, 1);
            _ReportPreviewButton.Name = "_ReportPreviewButton";
            _ReportPreviewButton.Padding = new Padding(2, 3, 2, 3);
            _ReportPreviewButton.Size = new System.Drawing.Size(52, 35);
            _ReportPreviewButton.TabIndex = 37;
            _ReportPreviewButton.Text = "Print";
            _ReportPreviewButton.TextImageRelation = TextImageRelation.ImageBeforeText;
            _ReportPreviewButton.UseVisualStyleBackColor = true;
            _ReportPreviewButton.Click += _ReportPreviewButton_Click;
            // 
            // _ExportToShapefileButton
            // 
            _ExportToShapefileButton.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            _ExportToShapefileButton.AutoSize = true;
            _ExportToShapefileButton.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            _ExportToShapefileButton.Location = new System.Drawing.Point(285, 622);
            _ExportToShapefileButton.Margin = new Padding(1, 4, 1, 1);
            _ExportToShapefileButton.Name = "_ExportToShapefileButton";
            _ExportToShapefileButton.Padding = new Padding(2, 3, 2, 3);
            _ExportToShapefileButton.Size = new System.Drawing.Size(52, 35);
            _ExportToShapefileButton.TabIndex = 36;
            _ExportToShapefileButton.Text = "Export to Shapefile";
            _ExportToShapefileButton.TextImageRelation = TextImageRelation.ImageBeforeText;
            _ExportToShapefileButton.UseVisualStyleBackColor = true;
            _ExportToShapefileButton.Click += _ExportToShapefileButton_Click;
            // 
            // _DockPanel
            // 
            _DockPanel.AutoSize = true;
            _DockPanel.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            _DockPanel.Dock = DockStyle.Fill;
            _DockPanel.DockBackColor = System.Drawing.SystemColors.Control;
            _DockPanel.DockBottomPortion = 0.2D;
            _DockPanel.DockLeftPortion = 0.45D;
            _DockPanel.DockRightPortion = 0.45D;
            _DockPanel.Location = new System.Drawing.Point(0, 0);
            _DockPanel.Name = "_DockPanel";
            _DockPanel.Size = new System.Drawing.Size(674, 658);
            _DockPanel.TabIndex = 41;
            // 
            // ProjectSearchForm
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(7F, 17F);
            AutoScaleMode = AutoScaleMode.Font;
            AutoSize = true;
            ClientSize = new System.Drawing.Size(1016, 658);
            Controls.Add(_SplitContainer);
            Font = new System.Drawing.Font("Segoe UI", 10F);
            Margin = new Padding(3, 4, 3, 4);
            MinimizeBox = false;
            Name = "ProjectSearchForm";
            StartPosition = FormStartPosition.CenterParent;
            Text = "Project Search and Reports";
            FormClosing += ProjectSearchForm_FormClosing;
            Load += Form_Load;
            Shown += Form_Shown;
            _SplitContainer.Panel1.ResumeLayout(false);
            _SplitContainer.Panel1.PerformLayout();
            _SplitContainer.Panel2.ResumeLayout(false);
            _SplitContainer.Panel2.PerformLayout();
            ((ISupportInitialize)_SplitContainer).EndInit();
            _SplitContainer.ResumeLayout(false);
            _TableLayoutPanelCriteria.ResumeLayout(false);
            _TableLayoutPanelCriteria.PerformLayout();
            ((ISupportInitialize)_SmartPropertyGrid).EndInit();
            _RoadMeasurePanel.ResumeLayout(false);
            _RoadMeasurePanel.PerformLayout();
            ResumeLayout(false);
        }
    }
}
