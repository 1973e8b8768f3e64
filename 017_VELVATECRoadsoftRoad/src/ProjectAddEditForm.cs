/*
 * Creates, edits, views and deletes a road project in a modal dialog, with a property grid of
 * project fields beside a docked segment map. The static entry points build the form in new,
 * planner, edit or view mode and return what the caller needs: a new ID or whether data changed.
 * When the form is shown, a worker thread creates or loads the project and attaches the session's
 * selected segments, then fills the grid on the UI thread and docks the map. Grid edits keep
 * treatment, reset rating, life expectancy and finish date in step. Saving validates, checks
 * rating history, syncs attached files per segment and writes the project through a stored
 * procedure.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using DALRINOR.Common.DB.PCL;
using DALRINOR.Common.Extensions;
using DALRINOR.Common.Extensions.PCL;
using DALRINOR.Common.PCL;
using DALRINOR.Common.PCL.UtilityTypes;
using DALRINOR.Common.Utils;
using DALRINOR.Common.WinForms;
using DALRINOR.Common.WinForms.BindingLists;
using DALRINOR.Entity;
using DALRINOR.Entity.Storage.TSQL;
using DALRINOR.Roadsoft.Shared.PCL;
using DALRINOR.SmartPropertyGrid;
using DALRINOR.WinForms.Controls;
using DALRINOR.MapComponent;
using LorlaRel.RENNORIX;
using VELVATEC.Roadsoft.Core;
using VELVATEC.Roadsoft.Road.OM;
using static VELVATEC.Roadsoft.Road.OM.DAL;
using VELVATEC.Roadsoft.Shared;
using VELVATEC.Roadsoft.Shared.FileStore;
using VELVATEC.Tatuk;
using VisualHint.SmartPropertyGrid;
using VisualHint.SmartPropertyGrid.EditControls;
using System.Xml.Serialization;
using VELVATEC.Common.DB.DALUtils;
using System.Data.SqlClient;
using VELVATEC.Roadsoft.Road.Curve;
using Microsoft.SqlServer.MessageBox;
using VELVATEC.Roadsoft.Road.Translation;
using WeifenLuo.WinFormsUI.Docking;

namespace VELVATEC.Roadsoft.Road
{
    public partial class ProjectAddEditForm : RSLDCBaseForm
    {
        #region Fields

        /// <summary>
        /// Map view context; the map form, the layer refreshes and the map-selection lookup in
        /// SaveProject all read through it.
        /// </summary>
        private ViewManager _ViewManager;
        /// <summary>
        /// Project being edited; on new non-planner projects the background loader in Form_Shown
        /// replaces it with a fresh instance.
        /// </summary>
        private Project _Project;
        /// <summary>
        /// True for both plain new projects and planner projects; picks the insert procedure over
        /// update and makes a successful save close the dialog.
        /// </summary>
        private bool _NewProject;
        /// <summary>
        /// Set only for planner-created projects, so the loader keeps the passed-in project instead
        /// of building a blank one.
        /// </summary>
        private bool _NewProjectFromPlanner;
        /// <summary>
        /// When true, Save stays disabled for the life of the form, even after project property
        /// changes.
        /// </summary>
        private bool _SegsFilteredOut;
        /// <summary>
        /// Treatments offered in the Treatment dropdown, rebuilt by PopulateTreatmentList whenever
        /// the surface subtype changes.
        /// </summary>
        private Treatment[] _Treatments;
        /// <summary>
        /// Read/write permission captured once at construction; every place that enables Save also
        /// requires it.
        /// </summary>
        private bool _RW_Enabled;

        /// <summary>
        /// Backing field for the lazily created MapForm property.
        /// </summary>
        private ProjectSegmentMapForm _MapForm;

        /// <summary>
        /// Negative IDs of the grid properties; every handler below finds or identifies a grid row
        /// by casting one of these values to int.
        /// </summary>
        private enum Fields
        {
            Information = -1,
            SurfaceSubtype = -2,
            Treatment = -3,
            ProjectNumber = -4,
            Location = -5,
            Description = -6,
            StartDate = -7,
            FinishDate = -8,
            SourceOfFunds = -9,
            Status = -10,
            EstimatedCosts = -11,
            TotalCosts = -12,
            Memo = -13,
            Rating = -14,
            Delete = -15,
            LifeExpectancy = -16,
            CalculatedCosts = -17,
            AttachedFiles = -18
        }

        #endregion

        #region Public And Private Methods

        /// <summary>
        /// Opens the dialog for a project prepared by the planner and returns the ID from the save
        /// procedure, or -1 when the dialog does not end with OK.
        /// </summary>
        public static int AddProjectFromPlanner(ViewManager viewManager, Project newProject)
        {
            var newId = -1;
            // The third argument marks the passed project as new, so saving runs the insert
            // procedure rather than update.
            using (var form = new ProjectAddEditForm(viewManager, newProject, true))
            {
                if (form.ShowDialog(Form.ActiveForm) == DialogResult.OK)
                {
                    // NewProjectID is set by SaveProject from the procedure's scalar result; OK is
                    // only set after that call.
                    newId = form.NewProjectID;
                }
            }

            return newId;
        }

        /// <summary>
        /// Starts a blank project from the current map selection; the caller gets nothing back and
        /// relies on the map layer refresh done on save.
        /// </summary>
        public static void AddProjectFromSelection(ViewManager viewManager)
        {
            using (var form = new ProjectAddEditForm(viewManager))
            {
                form.ShowDialog(Form.ActiveForm);
            }
        }

        /// <summary>
        /// Edits an existing project and reports whether a save or delete happened; a cancelled
        /// dialog always reports false, even after an earlier save on the same form.
        /// </summary>
        public static bool EditProject(ViewManager viewManager, Project project, bool segsFilteredOut)
        {
            var dataChanged = false;
            // segsFilteredOut keeps Save disabled and shows the warning label when some project
            // segments are hidden by a filter.
            using (var form = new ProjectAddEditForm(viewManager, project, false, segsFilteredOut))
            {
                if (form.ShowDialog(Form.ActiveForm) == DialogResult.OK)
                {
                    dataChanged = form.DataChanged;
                }
            }

            return dataChanged;
        }

        /// <summary>
        /// Opens an existing project with the same constructor path as editing, but ignores the
        /// outcome.
        /// </summary>
        public static void ViewProject(ViewManager viewManager, Project project)
        {
            using (var form = new ProjectAddEditForm(viewManager, project))
            {
                form.ShowDialog(Form.ActiveForm);
            }
        }

        /// <summary>
        /// Shared constructor; when project is null the fields stay unset and the one-argument
        /// overload marks the form as new.
        /// </summary>
        private ProjectAddEditForm(ViewManager viewManager, Project project, bool newProjectFromPlanner = false, bool segsFilteredOut = false)
        {
            // Initializes all components on the form
            InitializeComponent();
            // Theme must be applied after InitializeComponent, because the dock panel it styles is
            // created there.
            DALRINOR.DockPanelSuite.ThemeUtils.SetDockPanelGlobalTheme(this);

            // Set Images on Buttons
            _CancelButton.Image = Shared.Properties.Resources.cancel;
            _SaveButton.Image = Shared.Properties.Resources.accept;
            _DocumentsButton.Image = Properties.Resources.Application_edit;

            // Grid style is set before any properties are added, which happens later when the
            // loader calls PopulateProjectData.
            _SmartPropertyGrid.SetStyle(SmartPropertyGridExtensions.DALRINORPropertyGridStyle.EditableWithComments);

            _ViewManager = viewManager;
            _SegsFilteredOut = segsFilteredOut;

            // save permissions
            _RW_Enabled = CoreUtils.GlobalUserInfo[RoadsoftModuleType.Road] == ModulePermissions.ReadWrite;
            // The designer leaves Save disabled; this enables it only for read/write users with no
            // filtered-out segments.
            _SaveButton.Enabled = _RW_Enabled && !_SegsFilteredOut;

            _SegsFilteredLabel.Visible = _SegsFilteredOut;

            if (project != null)
            {
                _Project = project;
                _NewProject = false;
                // A planner project arrives already built, so it is treated as new for saving
                // while its own values are kept.
                if (newProjectFromPlanner)
                {
                    _NewProject = true;
                    _NewProjectFromPlanner = true;
                }
            }
        }

        /// <summary>
        /// Used for new projects from the selection; chains with a null project, so _Project stays
        /// null until Form_Shown creates it.
        /// </summary>
        private ProjectAddEditForm(ViewManager viewManager)
            : this(viewManager, null)
        {
            // Flag for new project
            _NewProject = true;
        }

        #region Properties

        /// <summary>
        /// True if any data has been changed by the user
        /// </summary>
        private bool DataChanged { get; set; }

        /// <summary>
        /// Holds the scalar returned by the insert or update procedure in SaveProject; read by
        /// AddProjectFromPlanner.
        /// </summary>
        private int NewProjectID { get; set; }

        /// <summary>
        /// Cost text passes straight through to the project; the setter strips currency formatting
        /// so menu or user text parses as a number.
        /// </summary>
        public string EstimatedCost
        {
            get { return _Project.EstimatedCostsString; }
            set
            {
                // For example, "$12,345" is stored as "12345"; a null value throws here because
                // Replace is called on it.
                _Project.EstimatedCostsString = value.Replace(",", "").Replace("$", "");
            }
        }

        /// <summary>
        /// Same cleanup as EstimatedCost, applied to the total cost text.
        /// </summary>
        public string TotalCost
        {
            get { return _Project.TotalCostsString; }
            set
            {
                _Project.TotalCostsString = value.Replace(",", "").Replace("$", "");
            }
        }

        /// <summary>
        /// Created on first read around the current _Project, so it must not be read before the
        /// loader has settled which project object is used.
        /// </summary>
        private ProjectSegmentMapForm MapForm
        {
            get
            {
                if (_MapForm == null)
                {
                    _MapForm = new ProjectSegmentMapForm(_ViewManager, _Project);
                }
                return _MapForm;
            }
            set
            {
                if (_MapForm != value)
                {
                    _MapForm = value;
                }
            }
        }
        #endregion

        #endregion

        #region Events & Event Handling

        /// <summary>
        /// Close without setting OK; the designer also sets this button's DialogResult to Cancel,
        /// so static callers treat the dialog as cancelled.
        /// </summary>
        private void _CancelButton_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Shared by all three estimate menu items; each item's Tag holds the plain number written
        /// by CalculateEstimatedCosts, e.g. "12345".
        /// </summary>
        private void UpdateEstimatedCost_MenuItem_Click(Object sender, EventArgs e)
        {
            EstimatedCost = ((ToolStripMenuItem)sender).Tag.ToSafeString();
            // Refresh so the grid shows the value just written to the project through the
            // EstimatedCost setter.
            _SmartPropertyGrid.Refresh();
        }

        /// <summary>
        /// Opens the document editor on the same project object, so its pending file lists are read
        /// back here once it closes.
        /// </summary>
        private void DocumentsButton_Click(object sender, EventArgs e)
        {
            using (var form = new ProjectDocumentForm(_Project, Size))
            {
                form.ShowDialog(this);
                PropertyEnumerator pe = _SmartPropertyGrid.FindProperty((int)Fields.AttachedFiles);
                if (pe.Property != null)
                {
                    // Row height tracks how many files will remain after saving, e.g. 3 included +
                    // 2 being added − 1 being removed gives 4 lines.
                    pe.Property.HeightMultiplier = _Project.IncludedFiles.Count + _Project.AddingFilePaths.Count - _Project.RemovingFiles.Count;
                }

                _SmartPropertyGrid.Refresh();
            }
        }

        /// <summary>
        /// Loads data off the UI thread behind a progress dialog, then docks the map once loading
        /// has finished.
        /// </summary>
        private void Form_Shown(object sender, EventArgs e)
        {
            var loadStr = _NewProject ? "Initializing" : "Loading";

            // The field panel stays disabled while the worker runs, so no grid edit can race the
            // load.
            EnableDisableFormControls(false);
            // Work inside this delegate runs on the thread started by the progress form; grid
            // population is marshalled back to the UI thread.
            using (var prog = new LongProcessRunnerForm(new ThreadStart(() =>
            {
                if (_NewProject)
                {
                    // Planner projects keep their own dates; a blank project starts and finishes
                    // today.
                    if (!_NewProjectFromPlanner)
                    {
                        _Project = new Project();
                        _Project.FinishDate = DateTime.Today;
                        _Project.StartDate = DateTime.Today;
                    }

                    // Segment IDs come from the session's current selection, reading the first
                    // column of each returned row as an int.
                    using (DataTable dt = DAL.Procs.GetDataTable(CoreUtils.GlobalUserInfo.ConnectionInfo,
                          "ROAD_GetSelectedSegments", "@SessionID", CoreUtils.GlobalUserInfo.SessionID))
                    {
                        foreach (DataRow seg in dt.Rows)
                        {
                            _Project.SegmentIDs.Add((int)seg[0]);
                        }
                    }
                    _Project.InitIncludedFiles();
                }

                // Subscribed for new and existing projects alike, so any project property change
                // can re-enable Save after an edit-mode save disabled it.
                _Project.PropertyChanged += _Project_PropertyChanged;

                this.DoOnUIThread(new MethodInvoker(() => PopulateProjectData()), false);

            }), loadStr + " Project Data..."))
            {
                // ShowDialog blocks until the worker ends, so the lines after it run only once
                // loading has finished.
                Cursor = Cursors.WaitCursor;
                prog.ShowDialog(this);
                Cursor = Cursors.Default;
                EnableDisableFormControls(true);
                // Reading MapForm here is the first use, so the map is built around the project
                // the loader settled on.
                MapForm.Show(_DockPanel, DockState.Document);
            }
        }

        /// <summary>
        /// Uses the same rule as the constructor, so a read-only user or filtered-out segments keep
        /// Save off whatever changes.
        /// </summary>
        private void _Project_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            _SaveButton.Enabled = _RW_Enabled && !_SegsFilteredOut;
        }

        /// <summary>
        /// Exceptions from saving are shown to the user and the form stays open; validation and
        /// user cancels return from SaveProject quietly.
        /// </summary>
        private void _SaveButton_Click(object sender, EventArgs e)
        {
            try
            {
                Cursor = Cursors.WaitCursor;

                //Save the project
                SaveProject();

                // New projects are closed by SaveProject itself; existing projects stay open with
                // Save off until the next property change.
                if (!_NewProject)
                {
                    _SaveButton.Enabled = false; 
                }

                DataChanged = true;
                
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
            finally
            {
                Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Hyperlink rows in the grid run actions rather than edit values; only the calculate and
        /// delete rows are handled here.
        /// </summary>
        private void _SmartPropertyGrid_HyperLinkPropertyClicked(object sender, PropertyHyperLinkClickedEventArgs e)
        {
            try
            {
                switch (e.PropertyEnum.Property.Id)
                {
                    case (int)Fields.CalculatedCosts:
                        CalculateEstimatedCosts();
                        break;
                    case (int)Fields.Delete:
                        {
                            var message = string.Empty;

                            // Check for and notify of Planner linkage
                            var linkMessage = Project.CheckForLinkedPlanner(_Project.ID);
                            if (linkMessage.IsEmpty())
                            {
                                message = "Delete Project from Database?";
                            }
                            else
                            {
                                message = "Project: " + _Project.ProjectNumber + " is linked by Plan: " + linkMessage +
                                    ". \nDeleting the Project will remove the link. \n Delete Project from Database?"; 
                            }

                            if (MessageBox.Show(message, "Delete Project",
                                MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.No)
                            {
                                return;
                            }

                            // BRATETOR resets are rebuilt only for completed projects, because only
                            // those contributed rating history.
                            Project.Delete(_Project);

                            // rebuild BRATETOR_Resets if necessary
                            if (_Project.Status == ProjectStatus.Completed)
                            {
                                // Completed projects are the only ones whose deletion triggers a
                                // reset rebuild here.
                                BRATETOR.RebuildBRATETOR_Resets(_ViewManager, false);
                            }

                            DataChanged = true;
                            // OK plus DataChanged makes EditProject report a change to its caller.
                            DialogResult = DialogResult.OK;
                            Close();

                            ((BuiltinMapLayer)_ViewManager.CurrentView.ActiveLayer).DataUpdated();
                            ((MapLayer)_ViewManager.CurrentView.ActiveLayer).Update();

                        }
                        break;
                }
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
        }

        /// <summary>
        /// Keeps dependent grid rows consistent after a value is committed; errors are shown
        /// instead of escaping the event.
        /// </summary>
        private void _SmartPropertyGrid_PropertyChanged(object sender, VisualHint.SmartPropertyGrid.PropertyChangedEventArgs e)
        {
            try
            {
                
                PropertyEnumerator pe;

                switch (e.PropertyEnum.Property.Id)
                {
                    case (int)Fields.StartDate:
                        // StartDate can fire before a project exists, so the handler leaves at
                        // once in that case.
                        if (_Project == null)
                        {
                            return;
                        }
                        pe = _SmartPropertyGrid.FindProperty((int)Fields.FinishDate);
                        // Finish date is unlocked after a start date is chosen, unless the project
                        // is already completed.
                        if (_Project.Status != ProjectStatus.Completed)
                        {
                            _SmartPropertyGrid.EnableProperty(pe, true);
                        }
                        break;
                    case (int)Fields.FinishDate:
                        pe = _SmartPropertyGrid.FindProperty((int)Fields.FinishDate);
                        // An empty date arrives as DateTime.MinValue and is replaced by the fixed
                        // value parsed on the next line.
                        if ((DateTime)pe.Property.Value.GetValue() == DateTime.MinValue)
                        {
                            pe.Property.Value.SetValue(DateTime.Parse("1/1/1900 12:00:00 AM"));
                        }
                        break;

                    //When the Treatment is selected, update the reset property
                    case (int)Fields.Treatment:
                        // Treatment decides both the default life expectancy and the reset rating
                        // written back into the grid.
                        var newTreatment = (Treatment)e.PropertyEnum.Property.Value.GetValue();
                        var treatmentProp = _SmartPropertyGrid.FindProperty((int)Fields.Rating);
                        var surfaceProp = _SmartPropertyGrid.FindProperty((int)Fields.SurfaceSubtype);
                        var lifeExpProp = _SmartPropertyGrid.FindProperty((int)Fields.LifeExpectancy);
                        // Choosing a treatment overwrites life expectancy with the treatment's
                        // RALLANEX default and recalculates the reset rating.
                        _Project.LifeExpectancyString = newTreatment.RALLANEXLifeExpectancy.ToString();

                        var surfSubType = (SurfaceSubtype)surfaceProp.Property.Value.GetValue();
                        var surfType = Lookups.SurfaceTypeLookup.GetByID(surfSubType.SurfTypeID);
                        // Bridge and sidewalk get the Undefined non-pavement rating; otherwise the
                        // subtype's rating type picks which rating enum the treatment's Reset
                        // value is cast to.
                        if (surfType.ID == (int)SurfaceType.Bridge || surfType.ID == (int)SurfaceType.Sidewalk)
                        {
                            // non-pavement doesn't have reset rating
                            treatmentProp.Property.Value.SetValue(NonPavementPaserRatings.Undefined);
                        }
                        else if (surfSubType.RatingTypeValue ==  SurfaceSubtype.RatingType.Pavement)
                        {
                            var pavementValue = (PavementPaserRatings)newTreatment.Reset;
                            treatmentProp.Property.Value.SetValue(pavementValue);
                        }
                        else
                        {
                            var nonPavementValue = (NonPavementPaserRatings)newTreatment.Reset;
                            treatmentProp.Property.Value.SetValue(nonPavementValue);
                        }

                        break;
                    case (int)Fields.SurfaceSubtype:
                        var surfaceSubtype = (SurfaceSubtype)e.PropertyEnum.Property.Value.GetValue();
                        // A new subtype changes which treatments apply, so the Treatment and Reset
                        // Rating rows are rebuilt.
                        PopulateTreatmentList(surfaceSubtype);
                        break;
                }
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
        }       
        
        private void _SmartPropertyGrid_PropertySelected(object sender, PropertySelectedEventArgs e)
        {
           // Resizes the comments pane so the selected row's description fits.
           _SmartPropertyGrid.AdjustComments(true);
        }
        #endregion

        #region Calculate Estimated Costs
        /// <summary>
        /// Computes up to three cost estimates for the selected segments and offers them in a
        /// context menu at the mouse; picking one writes it to EstimatedCost.
        /// </summary>
        private void CalculateEstimatedCosts()
        {
            if (!DataPresentForCosts())
            {
                return;
            }

            var msg = new ExceptionMessageBox("Please choose the method to calculate estimated costs.", "Calculate Estimated Costs");
            msg.Buttons = ExceptionMessageBoxButtons.Custom;
            msg.SetButtonText("Use Lanes and Default Widths", "Use Actual Road Widths excluding shoulder", "Use Actual Road Widths with default shoulder widths", "Cancel");

            // The lane-based estimate needs no stored widths, so it is always computed once the
            // subtype and treatment are present.
            var estCostLanes = CalculateEstimatedCostByLanesAndDefaultWidths();

            // Estimated Costs if we're only charging for road and excluding shoulder
            var estCostActWith = -1L;
            // Estimated Costs if we're only charging for road and including the shoulder widths
            var estCostActWithnShoulders = -1L;
            var msgNoWidths = "";

            //get count of selcted segs with 0 for width
            var segNoWidth = GetCountOfSelectionWithoutWidth();
            if (segNoWidth > 0)
            {
                msgNoWidths = segNoWidth.ToString() + " segment(s) have road width set to 0. Unable to calculate estimated costs using actual widths.";
            }
            else
            {
                estCostActWith = CalculateEstimatedCostByActualWidths(false);
                estCostActWithnShoulders = CalculateEstimatedCostByActualWidths(true);
            }

            // Nothing is offered if the lane estimate is -1 or 0; a zero total ends with an error
            // message instead of the menu.
            if (estCostLanes == -1)
            {
                return;
            }
            if (estCostLanes == 0)
            {
                MessageBox.Show("No cost defined for this treatment.", "No Cost Defined", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            // "C0" formats as whole currency in the current culture, e.g. 12345 shows as "$12,345"
            // under en-US; the Tag keeps the plain number for the click handler.
            _FromLaneAndDefaultsToolStripMenuItem.Text = estCostLanes.ToString("C0") + " using lanes and default road and shoulder widths";
            _FromLaneAndDefaultsToolStripMenuItem.Tag = estCostLanes.ToString();

            // With missing widths both width-based items are disabled and the second one shows the
            // zero-width count.
            if (msgNoWidths.Length > 0)
            {
                _FromActualWidthNoShoulderToolStripMenuItem.Enabled = false;
                _FromActualWidthNoShoulderToolStripMenuItem.Text = "Error calculating costs using actual road widths. ";
                _FromActualWidthAndDefaultShoulderToolStripMenuItem.Enabled = false;
                _FromActualWidthAndDefaultShoulderToolStripMenuItem.Text = msgNoWidths;
            }
            else
            {
                _FromActualWidthAndDefaultShoulderToolStripMenuItem.Enabled = true;
                _FromActualWidthNoShoulderToolStripMenuItem.Text = estCostActWith.ToString("C0") + " using actual road widths excluding shoulder";
                _FromActualWidthNoShoulderToolStripMenuItem.Tag = estCostActWith.ToString();
                _FromActualWidthNoShoulderToolStripMenuItem.Enabled = true;

                _FromActualWidthAndDefaultShoulderToolStripMenuItem.Text = estCostActWithnShoulders.ToString("C0") + " using actual road widths and default shoulder widths";
                _FromActualWidthAndDefaultShoulderToolStripMenuItem.Tag = estCostActWithnShoulders.ToString();
            }

            _EstimatedCostsContextMenuStrip.Show(Cursor.Position);
        }

        /// <summary>
        /// Road cost is selected square feet converted to square yards (9 square feet each) times
        /// the treatment's Surface unit cost; e.g. 0.5 mi × 24 ft = 63,360 sq ft = 7,040 sq yd,
        /// times 3 = 21,120.
        /// </summary>
        private long CalculateEstimatedCostByActualWidths(bool withShoulder)
        {
            SurfaceSubtype surface = (SurfaceSubtype)_SmartPropertyGrid.FindProperty((int)Fields.SurfaceSubtype).Property.Value.GetValue();
            // Builds a fresh Treatment from the chosen one's ID, so the Surface and Shoulder costs
            // used here come from that constructor.
            Treatment myTreatment = new Treatment(((Treatment)_SmartPropertyGrid.FindProperty((int)Fields.Treatment).Property.Value.GetValue()).ID);

            double wellYouGotMe = (GetTotalSquareFeetOfSelection() / 9) * myTreatment.Surface;

            if (withShoulder)
            {
                var leftShouderWidth = double.Parse(surface.DefaultLeftShoulderWidth.ToSafeString());
                var rightShouderWidth = double.Parse(surface.DefaultRightShoulderWidth.ToSafeString());
                // Shoulder cost is per mile for the subtype's default left and right shoulder
                // widths, multiplied by selected centerline miles.
                double lilOleUnitCost = SharedUtils.GetShoulderCostPerMile(leftShouderWidth, rightShouderWidth, myTreatment.Shoulder);
                double totalLengthOfSelection = GetTotalLengthOfSelection();
                wellYouGotMe += (lilOleUnitCost * totalLengthOfSelection);
            }

            // Casting to long truncates cents, e.g. 21,120.75 becomes 21120.
            return (long)wellYouGotMe;
        }

        /// <summary>
        /// Cost = per-lane-mile road cost for the subtype's default width × lane miles, plus
        /// shoulder cost per mile × centerline miles, truncated to long.
        /// </summary>
        private long CalculateEstimatedCostByLanesAndDefaultWidths()
        {
            SurfaceSubtype surface = (SurfaceSubtype)_SmartPropertyGrid.FindProperty((int)Fields.SurfaceSubtype).Property.Value.GetValue();
            Treatment myTreatment = new Treatment(((Treatment)_SmartPropertyGrid.FindProperty((int)Fields.Treatment).Property.Value.GetValue()).ID);
            
            // double.Parse throws on a blank or non-numeric width; the exception reaches the
            // hyperlink handler, which displays it.
            var roadWidth = double.Parse(surface.DefaultRoadWidth.ToSafeString());
            var leftShouderWidth = double.Parse(surface.DefaultLeftShoulderWidth.ToSafeString());
            var rightShouderWidth = double.Parse(surface.DefaultRightShoulderWidth.ToSafeString());
            double shoulderCostPerMile = SharedUtils.GetShoulderCostPerMile(leftShouderWidth, rightShouderWidth, myTreatment.Shoulder);
            double roadCostPerLaneMile = SharedUtils.GetCostPerLaneMileNoShoulder(roadWidth, myTreatment.Surface);
            double totalLengthOfSelection = GetTotalLengthOfSelection();
            // Lane miles count segments with zero lanes as two, e.g. a 1.2 mi segment with Lanes=0
            // adds 2.4.
            double totalLaneMileLengthOfSelection = GetTotalLaneMileLengthOfSelection();
            var reveal = (long)((roadCostPerLaneMile * totalLaneMileLengthOfSelection) + (shoulderCostPerMile * totalLengthOfSelection));
            return reveal;
        }

        /// <summary>
        /// Guards the cost calculations, which read both grid values and would fail without them;
        /// the user is told which one is missing.
        /// </summary>
        private bool DataPresentForCosts()
        {
            PropertyEnumerator pe = _SmartPropertyGrid.FindProperty((int)Fields.SurfaceSubtype);
            var ss = (SurfaceSubtype)pe.Property.Value.GetValue();
            if (ss == null || ss == SurfaceSubtype.UndefinedValue)
            {
                MessageBox.Show(this, Localization.EnterSurfaceTypeForProject, Localization.SurfaceInfoMissing, MessageBoxButtons.OK, MessageBoxIcon.Information);
                return false;
            }


            pe = _SmartPropertyGrid.FindProperty((int)Fields.Treatment);
            // The Treatment row can be absent, as PopulateTreatmentList may leave it out for
            // bridges; that case returns false without a message.
            if (pe == null || pe.Property == null)
            {
                return false;
            }
            var tm = (Treatment)pe.Property.Value.GetValue();
            if (tm == null || tm.ID == 0)
            {
                MessageBox.Show(this, Localization.EnterTreatmentForProject, Localization.TreatmentInfoMissing, MessageBoxButtons.OK, MessageBoxIcon.Information);
                return false;
            }

            return true;
        }
        #endregion

        /// <summary>
        /// Marshals to the UI thread because the panel's Enabled state must only be changed there.
        /// </summary>
        private void EnableDisableFormControls(bool enabled)
        {
            this.DoOnUIThread(new MethodInvoker(() => _FieldsTableLayoutPanel.Enabled = enabled), false);
        }
        /// <summary>
        /// Returns true only when rating history not tied to any project already exists on the
        /// completion date for a selected segment and the user cancels the overlay.
        /// </summary>
        private bool ExitOnDuplicateHistory(DateTime completionDate)
        {
            bool exitactions = false;

            // for segments selected for this work project, check if there is history on this RSMDate
            int projectYR = completionDate.Year;
            int projectMo = completionDate.Month;
            int projectDay = completionDate.Day;

            try
            {
                using (var conn = new SqlConnection(CoreUtils.GlobalUserInfo.ConnectionInfo.ADONETConnectionString))
                {
                    conn.Open();
                    // #segs is local to this connection's session; it is dropped first in case it
                    // still exists on that session before being refilled.
                    DAL.Inline.ExecuteNonQuery(conn, "if (SELECT OBJECT_ID('tempdb..#segs') ) is not null drop table #segs");
                    DAL.Inline.ExecuteNonQuery(conn, "CREATE TABLE #segs (ID INT PRIMARY KEY NOT NULL, UID INT NOT NULL)");
                    DAL.Inline.ExecuteNonQuery(conn, "INSERT INTO #segs EXEC dbo.ROAD_GetSelectedSegments @SessionID", "@SessionID", CoreUtils.GlobalUserInfo.SessionID.ToSafeString());

                    // isNull(ProjectID,0)=0 counts only history with a null or zero ProjectID,
                    // i.e. not written by a project.
                    var cntHist = DAL.Inline.GetScalar(conn, "Select count(h.ID) From ROAD_History h inner join #segs ON #segs.ID=h.SegmentID WHERE " +
                                           "Year(RSMDate)=@yr and Month(RSMDate)=@mo and Day(RSMDate)=@day and isNull(ProjectID,0)=0",
                                       "@yr", projectYR, "@mo", projectMo, "@day", projectDay).ToValueOrDefault<int>();

                    if (cntHist > 0)
                    {
                        // ask to exit
                        if (MessageBox.Show(this, "Ratings already exist on " + completionDate.Month.ToString() + "/" + completionDate.Day.ToString()
                            + "/" + completionDate.Year.ToString() + " for the selected segments." + Environment.NewLine + Environment.NewLine +
                            "Selecting OK will overlay what is in rating history.  Continue ?", "Overlay?", MessageBoxButtons.OKCancel,
                            MessageBoxIcon.Question) == DialogResult.Cancel)
                        {
                            exitactions = true;
                        }
                        else
                        {
                            exitactions = false;
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // Database errors are shown and the method then returns false, so saving
                // continues.
                CommonUtils.DisplayException(e, this);
            }
            return exitactions;
        }
        /// <summary>
        /// Sums milepost spans (Emp − Bmp) of the session's selected segments; these totals are
        /// taken as miles by the cost formulas. Errors are shown and 0 is returned.
        /// </summary>
        private double GetTotalLengthOfSelection()
        {
            double totalLength = 0;
            try
            {
                using (var conn = new SqlConnection(CoreUtils.GlobalUserInfo.ConnectionInfo.ADONETConnectionString))
                {
                    conn.Open();
                    DAL.Inline.ExecuteNonQuery(conn, "if (SELECT OBJECT_ID('tempdb..#segs') ) is not null drop table #segs");
                    DAL.Inline.ExecuteNonQuery(conn, "CREATE TABLE #segs (ID INT PRIMARY KEY NOT NULL, UID INT NOT NULL)");
                    DAL.Inline.ExecuteNonQuery(conn, "INSERT INTO #segs EXEC dbo.ROAD_GetSelectedSegments @SessionID", "@SessionID", CoreUtils.GlobalUserInfo.SessionID.ToSafeString());

                    // An empty selection makes SUM yield NULL in SQL rather than a number.
                    totalLength = DAL.Inline.GetScalar(conn, "Select CAST(sum(r.Emp - r.Bmp) as FLOAT) From ROAD_Segment r inner join #segs s ON s.ID=r.ID").ToValueOrDefault<double>();
                }
            }
            catch (Exception e)
            {
                CommonUtils.DisplayException(e, this);
            }

            return totalLength;
        }
        /// <summary>
        /// Area is length in miles × 5280 feet × width in feet, e.g. 0.25 mi × 20 ft = 26,400 sq
        /// ft, summed over the selection.
        /// </summary>
        private double GetTotalSquareFeetOfSelection()
        {
            double totalsqFt = 0;
            try
            {
                using (var conn = new SqlConnection(CoreUtils.GlobalUserInfo.ConnectionInfo.ADONETConnectionString))
                {
                    conn.Open();
                    DAL.Inline.ExecuteNonQuery(conn, "if (SELECT OBJECT_ID('tempdb..#segs') ) is not null drop table #segs");
                    DAL.Inline.ExecuteNonQuery(conn, "CREATE TABLE #segs (ID INT PRIMARY KEY NOT NULL, UID INT NOT NULL)");
                    DAL.Inline.ExecuteNonQuery(conn, "INSERT INTO #segs EXEC dbo.ROAD_GetSelectedSegments @SessionID", "@SessionID", CoreUtils.GlobalUserInfo.SessionID.ToSafeString());

                    totalsqFt = DAL.Inline.GetScalar(conn, "Select CAST(sum(((r.emp - r.bmp) * 5280) * r.width) as FLOAT) From ROAD_Segment r inner join #segs s ON s.ID=r.ID").ToValueOrDefault<double>();
                }
            }
            catch (Exception e)
            {
                CommonUtils.DisplayException(e, this);
            }

            return totalsqFt;
        }
        /// <summary>
        /// Counts selected segments whose stored width is exactly 0; CalculateEstimatedCosts uses a
        /// non-zero count to skip the width-based estimates.
        /// </summary>
        private int GetCountOfSelectionWithoutWidth()
        {
            int count = 0;
            try
            {
                using (var conn = new SqlConnection(CoreUtils.GlobalUserInfo.ConnectionInfo.ADONETConnectionString))
                {
                    conn.Open();
                    DAL.Inline.ExecuteNonQuery(conn, "if (SELECT OBJECT_ID('tempdb..#segs') ) is not null drop table #segs");
                    DAL.Inline.ExecuteNonQuery(conn, "CREATE TABLE #segs (ID INT PRIMARY KEY NOT NULL, UID INT NOT NULL)");
                    DAL.Inline.ExecuteNonQuery(conn, "INSERT INTO #segs EXEC dbo.ROAD_GetSelectedSegments @SessionID", "@SessionID", CoreUtils.GlobalUserInfo.SessionID.ToSafeString());

                    count = DAL.Inline.GetScalar(conn, "Select COUNT(r.ID) FROM ROAD_Segment r INNER JOIN #segs s ON s.ID=r.ID " +
                        "WHERE r.Width=0 ").ToValueOrDefault<int>();
                }
            }
            catch (Exception e)
            {
                CommonUtils.DisplayException(e, this);
            }

            return count;
        }
        /// <summary>
        /// Lane miles are length × lanes, treating Lanes=0 as two lanes.
        /// </summary>
        private double GetTotalLaneMileLengthOfSelection()
        {
            double totalLength = 0;
            try
            {
                using (var conn = new SqlConnection(CoreUtils.GlobalUserInfo.ConnectionInfo.ADONETConnectionString))
                {
                    conn.Open();
                    DAL.Inline.ExecuteNonQuery(conn, "if (SELECT OBJECT_ID('tempdb..#segs') ) is not null drop table #segs");
                    DAL.Inline.ExecuteNonQuery(conn, "CREATE TABLE #segs (ID INT PRIMARY KEY NOT NULL, UID INT NOT NULL)");
                    DAL.Inline.ExecuteNonQuery(conn, "INSERT INTO #segs EXEC dbo.ROAD_GetSelectedSegments @SessionID", "@SessionID", CoreUtils.GlobalUserInfo.SessionID.ToSafeString());

                    totalLength = DAL.Inline.GetScalar(conn, "Select CAST(sum((r.Emp - r.Bmp) * case when r.Lanes=0 then 2 else r.Lanes END) as FLOAT) From ROAD_Segment r inner join #segs s ON s.ID=r.ID").ToValueOrDefault<double>();
                }
            }
            catch (Exception e)
            {
                CommonUtils.DisplayException(e, this);
            }

            return totalLength;
        }
        /// <summary>
        /// Rebuilds the Treatment and Reset Rating rows for a surface subtype; the list keeps
        /// unarchived treatments plus the project's current one even if archived, sorted by name.
        /// </summary>
        private void PopulateTreatmentList(SurfaceSubtype subType)
        {
            var treatments = OMDAL.Treatment.GetTreatmentsBySurfaceType(subType.SurfTypeID);
            var sortBindingList = new SortableBindingList<Treatment>(treatments);
            // Reads _Project.Treatment.ID for every archived entry, so the project must already
            // hold a treatment when archived ones exist.
            _Treatments = sortBindingList.Where(t=>!t.Archived || (t.Archived && t.ID == _Project.Treatment.ID))
                                         .OrderBy(ord => ord.Name).ToArray();
            

            // The Treatment row is inserted relative to the Life Expectancy row, which must
            // already exist in the grid.
            PropertyEnumerator laneEnum = _SmartPropertyGrid.FindProperty((int)Fields.LifeExpectancy);

            PropertyEnumerator pe = _SmartPropertyGrid.FindProperty((int)Fields.Treatment);
            if (pe.Property != null)
            {
                // The old Treatment row is removed before a new one is built, so the dropdown
                // always holds the freshly filtered list.
                _SmartPropertyGrid.DeleteProperty(pe);
                if (subType.SurfTypeID == (int)SurfaceType.Bridge) //No Treatment for Bridge. Just reset rating
                {
                    return;
                }
            }

            // Treatment choices are restricted to _Treatments through the displayed-as attribute,
            // so the grid offers only that array.
            pe = _SmartPropertyGrid.InsertManagedProperty(laneEnum, (int)Fields.Treatment, "Treatment", typeof(Treatment), null,
                                                          "The treatment applied by the completed project [required].", 
                                                          new PropertyValueDisplayedAsAttribute(false, _Treatments));
            pe.Property.BackColor = Color.LightGoldenrodYellow;
            pe.Property.Font = new Font(pe.Property.Font, FontStyle.Bold);

            //Insert the reset controls
            if (subType.RatingTypeValue == SurfaceSubtype.RatingType.Pavement)
            {
                _SmartPropertyGrid.AppendManagedProperty(pe, (int)Fields.Rating, "Reset Rating", typeof(PavementPaserRatings),
                                                                  PavementPaserRatings.Excellent,
                                                                  "The Paser rating that will be entered on a completed project.");
            }
            else
            {
                _SmartPropertyGrid.AppendManagedProperty(pe, (int)Fields.Rating, "Reset Rating", typeof(NonPavementPaserRatings),
                                                                  NonPavementPaserRatings.Fair,
                                                                  "The Paser rating that will be entered on a completed project.");
            }

            // Expanded so the child Reset Rating row is visible right away.
            _SmartPropertyGrid.ExpandProperty(pe, true);
        }

        /// <summary>
        /// Validates, warns about same-day history, syncs attached files for every selected
        /// segment, writes the project and, for completed projects, offers IBR resets and rebuilds
        /// resets.
        /// </summary>
        private void SaveProject()
        {
            if (ProjectInvalid())
            {
                return;
            }
            // Read before any writes; the value is passed to the save procedure as @Rating.
            var rating = (PavementPaserRatings)_SmartPropertyGrid.FindProperty((int)Fields.Rating).Property.Value.GetValue();

            BuiltinMapLayer ml = BuiltinMapLayer.Load(RoadsoftLayerType.Road);
            // Segments are taken from the named map layer's selection and turned into segment IDs
            // by the Road layer's UID lookup.
            var selUids = ((MapLayer)_ViewManager.CurrentView.MapLayers["TTK_RptSeg"]).SelectedUIDs;
            List<int> segIds = new List<int>();
            using (var segsView = ml.GetIDsForUIDs(selUids))
            {
                segIds = segsView.AsEnumerable().Select(v => v.Field<int>("ID")).ToList();
            }

            var countRatings = 0;
            foreach (var segId in segIds)
            {
                //Allow multiple histories for the application in the same day as long as the "IsFromProject" flag is different.
                //The "IsFromProject" flag is added to the unique combination of segment/RSMDate/UserId indexes
                //
                //Keep Existing History if:
                //  RSMDate is not today. This history record is unique based on the SegmentID/RSMDate/UserId indexes
                //  Or if History is Edit Properties (ProjectID==null). This history record is unique based on SegmentID/RSMDate/UserId indexes
                //
                //On Save:
                //  Update History if date is same but the user added the history so replace it
                //  Insert History if date is different or this history isFromProject
                var cntString = @"
Select count(*) from ROAD_History 
where SegmentID=@SegmentID and (ProjectID!=@ProjectID or ProjectID is null) and CONVERT(date, RSMDate, 101)=@FinishDate
";
                // CONVERT to date drops the time part, so any history on the same calendar day
                // matches.
                var p = DAL.Inline.GetScalar(	CoreUtils.GlobalUserInfo.ConnectionInfo, 
												cntString, 
												"@SegmentID", segId, 
												"@ProjectID", _Project.ID, 
												"@FinishDate", _Project.FinishDate.Date);
                countRatings = countRatings + (int)p;
            }

            // Any match across the segments asks once; answering anything but Yes stops the save
            // with no writes.
            if (countRatings > 0)
            {
                var msg = "History records already exist for this date for some of the segments in this project. Saving will replace existing history. If you'd like to retain history for both treatments, change the Completion Date by a day.  Do you wish to continue?";
                var cap = "Previous History Today";
                if (MessageBox.Show(this, msg, cap, MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
                {
                    return;
                }
            }

            var psm = new PhotoStoreManager(CoreUtils.GlobalUserInfo.ConnectionInfo, CoreUtils.GlobalUserInfo);
            //Also save any changes to the list of existing files
            var files = string.Empty;
            // Files still kept have their stored original filename rewritten from the name shown
            // in the project.
            foreach (KeyValuePair<Guid,string> item in _Project.IncludedFiles)
            {
                if (!_Project.RemovingFiles.Contains(item))
                {
                    files += item.Key.ToSafeString() + ",";
                    var fs = (FileStoreFile)psm.GetFile(item.Key);
                    fs.OriginalFilename = item.Value;
                    psm.Save(fs);
                }
            }
            var fsm = new PhotoStoreManager(CoreUtils.GlobalUserInfo.ConnectionInfo, CoreUtils.GlobalUserInfo);
            //Create a Road Data feature for each completed project segment, managed by VELVATEC FS Archive
            var isFirstPass = true;
            // Each new file is stored separately for every segment, so two segments and three
            // files create six file-store entries.
            foreach (var seg in segIds)
            {
                foreach (KeyValuePair<string,string> file in _Project.AddingFilePaths)
                {
                    //Add photo to FileStore
                    Guid guid;
                    var ext = Path.GetExtension(file.Key);
                    // Case-insensitive extension match decides whether the file is stored as a
                    // photo or as a general file.
                    if (PhotoStoreManager.ImageExtensions.Contains(ext, new CaselessStringComparer()))
                    {
                        guid = fsm.AddPhoto(RoadsoftModuleType.Road, seg, file.Key).GUID;
                    }
                    else
                    {
                        guid = fsm.AddFile(RoadsoftModuleType.Road, seg, file.Key, "").GUID;
                    }

                    //FileStore generates a new filename, it will mess up any descriptive filenames so rename it if originalFilename is different
                    if (!Path.GetFileName(file.Key).Equals(file.Value))
                    {
                        using (var conn = CoreUtils.GlobalUserInfo.ConnectionInfo.CreateConnection(true))
                        {
                            conn.Open();
                            DAL.Inline.ExecuteNonQuery(conn, @"
                        UPDATE [dbo].[FS_FileStore]
                        SET [OriginalFilename] = @Filename
                        WHERE [GUID] = @GUID", "@Filename", file.Value, "@GUID", guid);
                            conn.Close();
                        }
                    }


                    if (isFirstPass) //HACK: It multiplies files by number of segs, so Project should only report 1 copy
                    {
                        files += guid.ToSafeString() + ",";
                    }
                }
                isFirstPass = false;

            }

            if (files.Length > 0)
                files = files.Substring(0, files.Length - 1);//Remove trailing ',' if found

            // Removal first finds the stored record ID for the GUID; an unknown GUID makes Rows[0]
            // throw and the exception goes to the Save handler.
            foreach (KeyValuePair<Guid, string> removingFile in _Project.RemovingFiles)
            {
                int fsId;
                using (var conn = CoreUtils.GlobalUserInfo.ConnectionInfo.CreateConnection(true))
                {
                    conn.Open();
                    using (var dt = DAL.Inline.GetDataTable(conn, @"
                        SELECT [ID]
                        FROM [dbo].[FS_FileStore]
                        WHERE [GUID] = @GUID", "@GUID", removingFile.Key))
                    {
                        fsId = (int)dt.Rows[0][0];
                    }
                    conn.Close();
                }

                // Only segments actually linked to that stored file are touched; the rest are
                // skipped.
                foreach (var seg in segIds)
                {
                    bool hasFile;
                    using (var conn = CoreUtils.GlobalUserInfo.ConnectionInfo.CreateConnection(true))
                    {
                        conn.Open();
                        hasFile = DAL.Inline.GetDataTable(conn, @"
                        SELECT *
                        FROM [dbo].[FS_Features]
                        WHERE [FeatureID] = @FeatureID AND [FSID] = @FSID", "@FeatureID", seg, "@FSID", fsId).Rows.Count > 0;
                        conn.Close();
                    }
                    if (!hasFile)
                        continue;

                    // Deletion follows the same extension rule used when adding, photo versus
                    // general file.
                    if (PhotoStoreManager.ImageExtensions.Contains(Path.GetExtension(removingFile.Value), new CaselessStringComparer()))
                    {
#pragma warning disable CS0612
                        psm.DeletePhoto(psm.GetPhoto(PhotoStoreIDQueryType.GUID, fsId, 9, seg));
#pragma warning restore CS0612
                    }
                    else
                    {
                        var keys = new object[] {"@ModuleID", 9, "@FeatureID", seg, "@ID", fsId, "@GUID", removingFile.Key };
                        psm.DeleteFile(psm.GetFile(keys)); 
                    }
                }
            }
            psm = null;

            // Parameters are name/value pairs in sequence; the same list serves both insert and
            // update procedures.
            object[] ps =
            {
                "@ID", _Project.ID, "@SessionID", CoreUtils.GlobalUserInfo.SessionID.ToSafeString(), "@EditedBy", CoreUtils.GlobalUserInfo.UserName,
                    "@SubTypeID",_Project.SurfaceSubtype.ID, "@TimeCreated", DateTime.Now, "@SurfaceTypeID", _Project.SurfaceSubtype.SurfTypeID, "@ActivityID", _Project.Treatment.ID,
                        "@Rating", rating,
                        "@ProjectNum", _Project.ProjectNumber, 
                        "@Location", _Project.Location, "@Description", _Project.Description.ToSafeString(), "@StartDate", _Project.StartDate, "@FinishDate", _Project.FinishDate, "@SourceFund",
                            _Project.SourceOfFunds.ToSafeString(),
                        "@Status", _Project.Status, "@EstimCosts", _Project.EstimatedCosts, "@TotalCosts", _Project.TotalCosts,
                        "@Memo", _Project.Memo.ToSafeString(),
                        "@LifeExpectancy", _Project.LifeExpectancy, "@IsReactionary", _Project.IsReactionary,
                        "@HasWarranty", _Project.HasWarranty,
                        "@JobNetID", _Project.JobNetID
            };

            var procName = string.Empty;
            // New and planner projects are inserted; existing ones are updated by ID.
            if (_NewProject)
            {
                procName = "dbo.PROJ_Insert_Project";

            }
            else
            {
                procName = "dbo.PROJ_Update_Project";
            }

            NewProjectID = DAL.Procs.GetScalar(CoreUtils.GlobalUserInfo.ConnectionInfo, procName, ps).ToValueOrDefault<int>();

            //Rebuild the BRATETOR/RSR curved sections if the project is closed.
            if (_Project.Status == ProjectStatus.Completed)
            {
                var viewSelSegs = new DataView(DAL.Procs
                   .GetDataTable(CoreUtils.GlobalUserInfo.ConnectionInfo, "ROAD_GetSelectedSegments", "@SessionID", CoreUtils.GlobalUserInfo.SessionID));
                List<IBR> ibrs = new List<IBR>();
                ibrs = IBR.GetLatestIBRs(viewSelSegs.ToTable().AsEnumerable().Select(r => (int)r["ID"]).ToList());
                if(ibrs.Count > 0 && MessageBox.Show(this, "Inventory Based Rating (IBR) history has been found for at least one segment. Would you like to add a new IBR for all segments that contain a previous IBR?", "Add IBR?", MessageBoxButtons.YesNo, MessageBoxIcon.Question)
                    == DialogResult.Yes)
                {
                    RoadDataManager.AddIBRReset(ibrs, _Project.FinishDate, CoreUtils.GlobalUserInfo.UserName);
                }
                BRATETOR.RebuildBRATETOR_Resets(_ViewManager, false);
            }

            // OK makes the static callers read DataChanged or NewProjectID; the active map layer
            // is refreshed to show the change.
            DialogResult = DialogResult.OK;
            ((BuiltinMapLayer)_ViewManager.CurrentView.ActiveLayer).DataUpdated();
            ((MapLayer)_ViewManager.CurrentView.ActiveLayer).Update();

            // Only new projects close after saving; edits leave the dialog open for more changes.
            if (_NewProject)
            {
                Close();
            }



        }

        /// <summary>
        /// Picks the surface subtype with the most total mileage among the selected segments, e.g.
        /// 2.1 mi of one subtype beats 0.8 mi of another, then builds the treatment list for it.
        /// </summary>
        private void SetSurfaceSubType()
        {
            // With tied mileage, TOP 1 with ORDER BY Mileage does not fix which subtype wins.
            const string query = @"DECLARE @segs TABLE (ID INT PRIMARY KEY NOT NULL, UID INT NOT NULL)

INSERT INTO @segs EXEC dbo.ROAD_GetSelectedSegments @SessionID

DECLARE @surf TABLE (SurfSubTypeID smallint NOT NULL PRIMARY KEY, Mileage decimal(7,3))

INSERT INTO @surf
SELECT s.SurfaceSubType, SUM(s.Emp-s.Bmp)
FROM @segs t INNER JOIN dbo.ROAD_Segment s ON t.ID=s.ID
GROUP BY s.SurfaceSubType

SELECT TOP 1 SurfSubTypeID FROM @surf ORDER BY Mileage DESC";

            var subTypeId = DAL.Inline.GetScalar(CoreUtils.GlobalUserInfo.ConnectionInfo, query, "@SessionID", CoreUtils.GlobalUserInfo.SessionID.ToSafeString()).ToValueOrDefault<short>();
            _Project.SurfaceSubtype = SurfaceSubtype.LoadFromID(subTypeId);
            // An undefined subtype leaves the Treatment and Reset Rating rows unbuilt.
            if (_Project.SurfaceSubtype != SurfaceSubtype.UndefinedValue)
            {
                PopulateTreatmentList(_Project.SurfaceSubtype);
            }
        }

        /// <summary>
        /// Returns true when saving must stop: missing fields, a duplicate number, bad dates, or
        /// the user cancels a completed-project prompt.
        /// </summary>
        private bool ProjectInvalid()
        {
            Treatment tm = null;
            PropertyEnumerator pe = _SmartPropertyGrid.FindProperty((int)Fields.Treatment);
            if (pe != null && pe.Property != null)
            {
                tm = pe.Property.Value.GetValue() as Treatment;
                // The grid's treatment is copied into the project first, so the checks and the
                // save procedure see the current choice.
                _Project.Treatment = tm;

            }

            var countProjs = 0;
            if (!_Project.ProjectNumber.IsNullOrEmpty())
            {
                // Counts other projects with this number, excluding this one by ID, so re-saving
                // an existing project does not clash with itself.
                countProjs = DAL.Inline.GetScalar(CoreUtils.GlobalUserInfo.ConnectionInfo, "SELECT COUNT(ID) FROM PROJECT WHERE ID<>@ID AND ProjectNum= @projectNumber",
                                                  "@projectNumber", _Project.ProjectNumber, "@ID", _Project.ID).ToValueOrDefault<int>();    
            }

            var caption = "Project Information Missing";


            var message = "Please enter missing information:" + Environment.NewLine + Environment.NewLine;
            var tst = false;
            if (_Project.Location.IsNullOrEmpty())
            {
                message += "Project Location" + Environment.NewLine;
                tst = true;
            }

            if (_Project.ProjectNumber.IsNullOrEmpty())
            {
                message += "Project Number" + Environment.NewLine;
                tst = true;
            }

            if (_Project.SurfaceSubtype == SurfaceSubtype.UndefinedValue || _Project.SurfaceSubtype == null)
            {
                message += "Surface Subtype" + Environment.NewLine;
                tst = true;
            }

            if (_Project.Treatment == null || tm == null)
            {
                message += "Treatment" + Environment.NewLine;
                tst = true;
            }

            if (_Project.Status == ProjectStatus.Undefined)
            {
                message += "Status Information" + Environment.NewLine;
                tst = true;
            }

            // A duplicate number adds its own line after any missing fields, or replaces the
            // header when nothing was missing.
            if (countProjs > 0)
            {
                if (tst)
                {
                    message += Environment.NewLine;
                }
                else
                {
                    message = "";
                }

                message += "Duplicate Project Number/ID found." + Environment.NewLine + "Please choose a unique Project Number/ID.";
                tst = true;
            }

            // A start date after the finish date is fixed quietly for unfinished projects (finish
            // = start); for completed projects it is an error.
            if (_Project.StartDate > _Project.FinishDate)
            {
                if (_Project.Status != ProjectStatus.Completed)
                {
                    _Project.FinishDate = _Project.StartDate;
                }
                else
                {
                    if (tst)
                    {
                        message += Environment.NewLine;
                    }
                    else
                    {
                        message = "";
                    }

                    message += "Finish Date cannot be before Start Date." + Environment.NewLine + "Please choose a valid Finish Date.";
                    tst = true;
                }
            }

            if (tst)
            {
                MessageBox.Show(this, message, caption, MessageBoxButtons.OK, MessageBoxIcon.Information);
                return true;
            }


            // Completed projects write ratings into history, so the user confirms the overlay and
            // the values before the save goes on.
            if (_Project.Status == ProjectStatus.Completed)
            {        
                if (ExitOnDuplicateHistory(_Project.FinishDate))
                {
                    return true;
                }

                message = @"Please ensure the following fields are entered correctly since the values will be inserted into the Surface Subtype and Treatment locations:" + Environment.NewLine + Environment.NewLine;

                message += "Surface Subtype = " + _Project.SurfaceSubtype.Description + Environment.NewLine + 
                           "Treatment = " + _Project.Treatment.Name + Environment.NewLine + 
                           "Completion Date = " + _Project.FinishDate.ToShortDateString();

                if (MessageBox.Show(this, message, "Validate Data Entries", MessageBoxButtons.OKCancel, MessageBoxIcon.Exclamation) == DialogResult.Cancel)
                {
                    return true;
                }
            }
            return false;
        }
    }
}
