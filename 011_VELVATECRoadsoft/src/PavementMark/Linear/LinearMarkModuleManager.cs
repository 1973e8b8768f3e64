/*
 * Runs the linear pavement marking module in a map-based host. It loads module settings, wires up
 * the data access layer, custom fields context, report engine and filter builder, and supplies
 * menu items keyed by menu type. Initialize registers a startup task that applies pending shape
 * updates. Show keeps one dock parent form and reuses it until that form's FormClosed handler
 * clears the field. A validation command compares summed framework mileage with summed linear
 * segment mileage, warns about overlaps, can insert rows for gaps, and then rebuilds every shape.
 */
using DALRINOR.Common.DB.PCL;
using DALRINOR.Common.DB.PCL.DALUtils;
using DALRINOR.Common.Utils;
using DALRINOR.Common.WinForms;
using DALRINOR.Entity.Storage;
using DALRINOR.ExceptionHandling.WinForms;
using DALRINOR.MapComponent;
using DALRINOR.Roadsoft.Shared.PCL;
using DALRINOR.Roadsoft.Shared.PCL.Enums;
using DALRINOR.WinForms.Controls;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using VELVATEC.Common.DB;
using VELVATEC.Roadsoft.Core;
using VELVATEC.Roadsoft.Core.Filter;
using VELVATEC.Roadsoft.Core.Reports;
using VELVATEC.Roadsoft.PavementMark.OM;
using VELVATEC.Roadsoft.PavementMark.OM.Linear;
using VELVATEC.Roadsoft.PavementMark.Properties;
using VELVATEC.PavementMark.Shared.Linear;
using VELVATEC.Roadsoft.PavementMarking.Linear;
using VELVATEC.Roadsoft.PavementMarking.Linear.Forms;
using VELVATEC.Roadsoft.Shared;
using VELVATEC.Roadsoft.Shared.DB.GlobalSettings;
using VELVATEC.Roadsoft.Shared.Length;
using VELVATEC.Roadsoft.Shared.OM;
using VELVATEC.Roadsoft.Shared.PCL;
using LorlaRel.RENNORIX;
using static DALRINOR.Roadsoft.Shared.PCL.Utils;

namespace VELVATEC.Roadsoft.PavementMark.Linear
{
    /// <summary>
    /// Module manager that holds one settings object and at most one open dock parent form, and
    /// shares both fields among the menu handlers, Show and Close.
    /// </summary>
    public class LinearMarkModuleManager : ModuleManagerBase
    {
        /// <summary>
        /// Assigned only in InitializeSettings, from the database or as a new default instance;
        /// FindForm, Initialize and Show dereference it, so it must be set before them.
        /// </summary>
        private LinearMarkModuleSettings _Settings;
        /// <summary>
        /// Non-null only while the dock parent form is open, because its FormClosed handler sets it
        /// back to null; the reset handlers and Show test it for exactly that state.
        /// </summary>
        private LinearMarkModuleDockParentForm _LinearMarkModuleDockParent;

        /// <summary>
        /// Adds no data itself; it only tells the user in a message box to select road segments on
        /// the active layer and open the module view.
        /// </summary>
        private void AddFeatureMenu_Click(object sender, EventArgs e)
        {
            try
            {
                string msg = "Linear Pavement Marks are added differently than other layers.\r\n\r\n" +
                            "It is strongly suggested you use the Laptop Data Collector to add Linear Pavement Marks. \r\n\r\n" +
                            "However, if you wish to add them in Roadsoft:\r\n" +
                            "     1. Make the Linear Pavement Mark layer active.\r\n" +
                            "     2. Select the road segments you wish to work with.\r\n" +
                            "     3. Click View Module.";
                MessageBox.Show(HostingForm, msg, "Add Linear Pavement Marks", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, HostingForm);
            }
        }

        private void reportsMenu_Click(object sender, EventArgs e)
        {
            ShowReportsForm();
        }

        private void _ResetModuleDockPanelSettingsMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                // The flag passed is true exactly when the dock parent form is currently open.
                ResetDockWindowState(_LinearMarkModuleDockParent != null);
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, HostingForm);
            }
        }

        private void _ResetModuleSettings_Click(object sender, EventArgs e)
        {
            try
            {
                // Uses the same open-form flag as the dock layout reset, together with the current
                // settings object and this module's type.
                ResetModuleSettings(_LinearMarkModuleDockParent != null, Settings, RoadsoftModuleType.LinearPavementMarking);
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, HostingForm);
            }
        }

        public override ILookupManager Lookups => VELVATEC.Roadsoft.PavementMark.OM.Linear.Lookups.Instance();

        /// <summary>
        /// Created lazily on first access and reused after that; the FormClosed lambda clears the
        /// field, so the first access after a close builds a new form instead of returning a
        /// disposed one.
        /// </summary>
        protected override Form FindForm
        {
            get
            {
                if (_FindForm == null)
                {
                    _FindForm = new FindLinearMarkForm((BuiltinMapLayer)this.ModuleLayer, _Settings.FindFeatureFormSettings);
                    _FindForm.FormClosed += (sender, e) => { this._FindForm = null; };
                }
                return _FindForm;
            }
        }

        public override RoadsoftModuleType ImplementsModule()
        {
            return RoadsoftModuleType.LinearPavementMarking;
        }

        public override string Name => "Linear Pavement Marking Module";

        public override IModuleSettings Settings => _Settings;

        public override bool SupportsDataInterface => true;

        /// <summary>
        /// Closes only the dock parent form and does nothing when none is open; closing raises
        /// FormClosed, whose handler clears the field.
        /// </summary>
        public override void Close()
        {
            if (_LinearMarkModuleDockParent != null)
            {
                _LinearMarkModuleDockParent.Close();
            }
        }

        /// <summary>
        /// Returns early when already disposed or disposing, and that early return also skips
        /// base.Dispose. CompareExchange creates the lock object only once, so concurrent callers
        /// share it, and IsDisposing stays true around OnDisposing so a nested Dispose call returns
        /// at the guard.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (Equals(IsDisposed, true) || Equals(IsDisposing, true))
                    return;

                Interlocked.CompareExchange(ref _DisposeLock, new object(), null);
                lock (_DisposeLock)
                {
                    IsDisposing = true;
                    OnDisposing();
                    IsDisposing = false;
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Registered in Initialize as a startup task. A failure is wrapped in a new exception that
        /// carries guidance for the user and is displayed with no owner form, so it never
        /// propagates out of the task.
        /// </summary>
        private void DoStartupTask()
        {
            try
            {
                LinearMarkShapesUpdate.ApplyAvailableUpdates(ViewManager);
            }
            catch (Exception ex)
            {
                var NewEx = new Exception("Linear Mark module update failed, please contact Roadsoft Tech Support and have your database backup uploaded for analysis.", ex);
                CommonUtils.DisplayException(NewEx, null, true);
            }
        }

        /// <summary>
        /// Edit permission enables the add entries and the linear mark tools menu, while any
        /// permission other than None enables reporting. Each MenuType key is added once, because
        /// Dictionary.Add throws on a duplicate key.
        /// </summary>
        protected override Dictionary<MenuType, List<ToolStripItem>> GenerateMenus()
        {
            var retVal = new Dictionary<MenuType, List<ToolStripItem>>();
            bool hasEditorAccess = CoreUtils.GlobalUserInfo[RoadsoftModuleType.LinearPavementMarking] == ModulePermissions.Edit;
            var addModuleMenu = new List<ToolStripItem>();
            var addModuleMenuItem = new ClonableToolStripMenuItem("Add Linear Pavement Marking...", Resources.DoubleYellow, new EventHandler(AddFeatureMenu_Click))
            { Enabled = hasEditorAccess };
            addModuleMenu.Add(addModuleMenuItem);
            retVal.Add(MenuType.AddRoadData, addModuleMenu);
            // EditTools gets a clone rather than the same item, since a WinForms ToolStripItem
            // belongs to only one owner at a time.
            var addModuleMenuCopy = new List<ToolStripItem>(new[] { addModuleMenuItem.Clone() });
            retVal.Add(MenuType.EditTools, addModuleMenuCopy);

            var reportsMenu = new List<ToolStripItem>();
            var reportsMenuItem = new ClonableToolStripMenuItem("Linear Pavement Marking Reporting...", Resources.LinearPM_report, reportsMenu_Click, RoadsoftModuleType.LinearPavementMarking.ToString());
            reportsMenu.Add(reportsMenuItem);
            reportsMenuItem.Enabled = CoreUtils.GlobalUserInfo[RoadsoftModuleType.LinearPavementMarking] != ModulePermissions.None;
            retVal.Add(MenuType.Reports, reportsMenu);

            var resetModuleDockPanelSettingsMenuItem = new ClonableToolStripMenuItem("Reset Linear Mark Module Dock Window Layout...", VELVATEC.Roadsoft.Shared.Properties.Resources.arrow_refresh, _ResetModuleDockPanelSettingsMenuItem_Click);
            var resetModuleSettingsMenuItem = new ClonableToolStripMenuItem("Reset Linear Mark Module Settings...", VELVATEC.Roadsoft.Shared.Properties.Resources.arrow_refresh, _ResetModuleSettings_Click);
            // The reset entries go into the menus as clones of the locally built items.
            retVal.Add(MenuType.SetToDefaults_ModuleWindow, new List<ToolStripItem>() { resetModuleDockPanelSettingsMenuItem.Clone() });
            retVal.Add(MenuType.SetToDefaults_Settings, new List<ToolStripItem>() { resetModuleSettingsMenuItem.Clone() });

            //------ Custom fields menu items
            var customFieldsMenu = new List<ToolStripItem>();
            // The data interface command is a submenu under the Linear Mark Management item, and
            // clicking it opens the data interface.
            var subCustomFieldsMenuItem = new ClonableToolStripMenuItem("Open Linear Mark Data Interface...", CoreResources.DataInterfaceImage);
            subCustomFieldsMenuItem.Click += (s, e) => ShowDataInterface();
            var customFieldsMenuItem = new ClonableToolStripMenuItem("Linear Mark Management", Resources.DoubleYellow, subCustomFieldsMenuItem);
            customFieldsMenu.Add(customFieldsMenuItem);
            retVal.Add(MenuType.ModuleTools, customFieldsMenu);

            // Linear Pavement Mark Tools menu items
            var linearPavementMarkingToolsToolStrip = new List<ToolStripItem>();
            // Parent item with no image that holds the validation command in its dropdown;
            // disabling it for users without edit access puts that command out of reach.
            var linearPavementMarkingToolsMenuItem = new ClonableToolStripMenuItem("Linear Mark", null);
            var fixMenuItem = new ClonableToolStripMenuItem("Validate Linear Mark Segments", Resources.wrench.ToBitmap(), FixMismatchedSegments_Click);
            linearPavementMarkingToolsMenuItem.DropDownItems.Add(fixMenuItem);
            linearPavementMarkingToolsMenuItem.Enabled = hasEditorAccess;
            linearPavementMarkingToolsToolStrip.Add(linearPavementMarkingToolsMenuItem);
            retVal.Add(MenuType.DataTools, linearPavementMarkingToolsToolStrip);

            return retVal;
        }

        /// <summary>
        /// Works in three steps: it deletes rows with PRNo 0, compares mileage totals for each
        /// framework segment, and then, if the user agrees, fills the gaps and recreates all
        /// shapes. Overlaps are only reported and are never changed here.
        /// </summary>
        private void FixMismatchedSegments_Click(object sender, EventArgs e)
        {
            try
            {
                // Delete PR's with zero footage.
                DAL.Inline.ExecuteNonQuery(CoreUtils.GlobalUserInfo.ConnectionInfo, "DELETE FROM LMARK_LinearSegment WHERE PRNo=0");

                // Check segments for overlap. This should be forbidden by new validation, but I left this here just in case.
                string sSQL = @"SELECT FWSEG.ID, FWSEG.fw AS FWMileage, LSEG.fw AS LinearMileage 
                        FROM (SELECT ID, SUM(EMP-BMP) AS fw FROM FW_FWSegMst fwSeg GROUP BY ID) FWSEG 
                           INNER JOIN (SELECT FWSegID, SUM(EMP-BMP) AS fw FROM LMARK_LinearSegment ls GROUP BY FWSegID) LSEG 
                              ON FWSEG.ID=LSEG.FWSegID AND (LSEG.fw-FWSEG.fw > .001 OR LSEG.fw-FWSEG.fw < -.001)
UNION SELECT ID, EMP-BMP, 0 FROM FW_FWSegMst WHERE ID NOT IN(SELECT FWSegID FROM LMARK_LinearSegment)";
                // The query returns one row for each framework segment whose summed EMP-BMP
                // differs from its summed linear mileage by more than 0.001, plus a row for each
                // framework segment with no linear rows, reported with linear mileage 0. Example:
                // a framework segment of 1.000 covered by linear rows 0-0.4 and 0.5-1.0 returns
                // 1.000 and 0.900 and goes to the missing list.
                var dt = DAL.Inline.GetDataTable(CoreUtils.GlobalUserInfo.ConnectionInfo, sSQL);
                List<int> overlappedMile = new List<int>();
                List<int> missingMile = new List<int>();
                foreach (DataRow dr in dt.Rows)
                {
                    // The casts expect an int ID and decimal mileage columns; any other column
                    // type throws InvalidCastException, which the outer catch displays.
                    int fwID = (int)dr["ID"];
                    decimal fwMile = (decimal)dr["FWMileage"];
                    decimal lnMile = (decimal)dr["LinearMileage"];
                    // More linear mileage than framework mileage counts as overlap, and less
                    // counts as missing. A row with equal totals, such as a zero-length framework
                    // segment that has no linear rows, joins neither list.
                    if (fwMile < lnMile)
                    {
                        overlappedMile.Add(fwID);
                    }
                    else if (fwMile > lnMile)
                    {
                        missingMile.Add(fwID);
                    }
                }
                // The message wording switches between singular and plural on the count, and only
                // a warning is shown.
                if (overlappedMile.Count > 0)
                {
                    string msg = "";
                    if (overlappedMile.Count == 1)
                    {
                        msg = overlappedMile.Count.ToString() + " segment with overlapping mileage was found. This is not normal " +
                            "and Roadsoft Tech Support should be contacted for assistance." + Environment.NewLine;
                    }
                    else
                    {
                        msg = overlappedMile.Count.ToString() + " segments with overlapping mileage were found. This is not normal " +
                               "and Roadsoft Tech Support should be contacted for assistance." + Environment.NewLine;

                    }

                    MessageBox.Show(msg, "Segment Overlap Found", MessageBoxButtons.OK);
                }

                // For segments with missing mileage, we can add the missing pieces back in. 
                // There may still be overlap, which we'll have to handle in the method.
                DialogResult missingReturn = DialogResult.No;
                int nMissing = missingMile.Count;
                // The repair prompt appears only when gaps exist; otherwise missingReturn stays No
                // and the repair block below is skipped.
                if (nMissing > 0)
                {
                    string msgA = " segments with missing mileage were found. Would you like Roadsoft to attempt a fix?";
                    string msgB = "Missing Segments Found";
                    missingReturn = MessageBox.Show(nMissing.ToString() + msgA, msgB, MessageBoxButtons.YesNo);
                }
                // The success message and early return happen only when both lists are empty, so
                // an overlap-only result falls through without a repair.
                if (overlappedMile.Count == 0 && nMissing == 0)
                {
                    MessageBox.Show("The validation of Linear Pavement Markings returned zero errors.", "Linear Marks Valid", MessageBoxButtons.OK);
                    return;
                }
                List<FrameworkSegment> FixedSegments = new List<FrameworkSegment>();


                // Each gap is repaired through AddMissingMileage, and FixedSegments collects the
                // framework segments that call returns.
                if (missingReturn == DialogResult.Yes)
                {
                    foreach (int fwID in missingMile)
                    {
                        FixedSegments.Add(AddMissingMileage(fwID));
                    }

                    // The count shown is the number of framework segments processed, not the
                    // number of rows inserted.
                    string msgA = " segments were fixed. ";
                    MessageBox.Show(nMissing.ToString() + msgA, "Fixed Segments");
                    // The progress display covers recreating all linear mark shapes, and only
                    // positive percentages from the shape creator update the sub-status.
                    using (ProgressHelper progressHelper = new ProgressHelper("Recreating Linear Pavement Marking Shapes...", HostingForm))
                    {
                        var sc = new ShapeCreator();
                        sc.ShapeCreatorStatusUpdated += (sender2, e2) =>
                        {
                            if (e2.PctDone > 0)
                            {
                                progressHelper.SetSubStatus(e2.PctDone);
                            }
                        };
                        progressHelper.SetSubStatus("Creating and Saving Shapes...");
                        sc.CreateLinearPMarkShapes();
                        progressHelper.HideSubProgress();
                    }

                    string msg = "A Roadsoft restart should be performed." + Environment.NewLine + Environment.NewLine +
                        "Re-run validation after the restart.";
                    MessageBox.Show(msg, "Restart Roadsoft");
                }
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex);
            }
        }

        /// <summary>
        /// Runs the base initialization first and then sets the OM data access layer. The custom
        /// fields app is initialized with the global connection before its DBContext is handed to
        /// DBContextManager and read for the filter builder's custom fields set. The report engine
        /// takes its report form settings from _Settings, which must already be loaded.
        /// </summary>
        public override void Initialize(ViewManager viewManager)
        {
            base.Initialize(viewManager);

            VELVATEC.Roadsoft.PavementMark.OM.Linear.DAL.OMDAL = new LinearMarkSQLServerDataAccessLayer();
            LinearMarkCustomFieldsApp.Initialize(CoreUtils.GlobalUserInfo.ConnectionInfo);
            new DBContextManager(LinearMarkCustomFieldsApp.DBContext, SQLLanguageService.TSQL);

            // Registers the shape update with the view manager instead of running it here.
            viewManager.AddStartupTask(() => DoStartupTask());
            ReportEngine = new LinearMarkReportEngine(_Settings.ReportFormSettings);
            FilterBuilder.CustomFieldsDBSet = (CustomFieldsDBSet)LinearMarkCustomFieldsApp.DBContext.LinearMarkCustomFields.CustomFieldHelper.CustomFieldsDBSet;
        }

        /// <summary>
        /// Loads saved settings for this module type and falls back to defaults when the load
        /// returns null; the cast throws if a different settings type comes back. Either way,
        /// Initialize then binds the settings to this manager and module type.
        /// </summary>
        protected override void InitializeSettings()
        {
            var settings = (LinearMarkModuleSettings)ModuleSettingsBase.LoadFromDatabase(RoadsoftModuleType.LinearPavementMarking, typeof(VELVATEC.Roadsoft.PavementMarking.Linear.LinearMarkModuleSettings));
            if (settings == null)
            {
                System.Diagnostics.Trace.WriteLine("Initializing settings to their default state.", this.GetType().Name);
                _Settings = new LinearMarkModuleSettings();
            }
            else
            {
                System.Diagnostics.Trace.WriteLine("Initializing settings to their saved state.", this.GetType().Name);
                _Settings = settings;
            }
            _Settings.Initialize(this, RoadsoftModuleType.LinearPavementMarking);
        }
        protected override void InstantiateFilterBuilder()
        {
            FilterBuilder = new LinearMarkFilterBuilder();
        }

        /// <summary>
        /// Returns false no matter whether the dock parent form is open.
        /// </summary>
        public override bool IsModuleOpen()
        {
            return false;
        }

        /// <summary>
        /// The layer counts as empty when dbo.LMARK_Linear has no rows.
        /// </summary>
        protected override bool ModuleLayerIsEmpty()
        {
            return !CommonDBUtils.TableHasRows("dbo.LMARK_Linear", CoreUtils.GlobalUserInfo.ConnectionInfo);
        }

        // Not currently used...
        public override void SetCurrentModuleInfo(ModuleInfo info)
        {
        }

        public override void Show()
        {
            Show(null);
        }

        /// <summary>
        /// Loads the module layer first when it is missing, and uses the argument only if its exact
        /// runtime type is ModuleInfo. With no open dock form, a selection is required before the
        /// form is built and its close and print events are wired. Otherwise the existing form is
        /// reused, switched to the given ModuleInfo when one is passed, and shown again.
        /// </summary>
        public override void Show(object args)
        {
            if (base.ModuleLayer == null)
            {
                base.SneakyLoadLayer();
            }
            ModuleInfo info = null;
            if (args != null && args.GetType() == typeof(ModuleInfo))
            {
                info = (ModuleInfo)args;
            }
            if (this._LinearMarkModuleDockParent == null)
            {
                // The selection test looks at the current view's active layer, not at ModuleLayer.
                if (this.ViewManager.CurrentView.ActiveLayer.IsSelectionEmpty)
                {
                    MessageBox.Show(HostingForm, "Please select a segment to view in the module.", "No Selection Found", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;
                }

                this._LinearMarkModuleDockParent = new LinearMarkModuleDockParentForm(ViewManager, _Settings, info);
                this._LinearMarkModuleDockParent.FormClosed += new FormClosedEventHandler(_LinearMarkModuleDockParent_FormClosed);
                _LinearMarkModuleDockParent.PrintRequested += LinearMarkModuleDockParent_PrintRequested;

                this.ShowForm(this._LinearMarkModuleDockParent);
                return;
            }
            else
            {
                if (info != null)
                {
                    _LinearMarkModuleDockParent.SetCurrentModuleInfo(info);
                }
                _LinearMarkModuleDockParent.Show();
            }
        }

        /// <summary>
        /// Generates report data for the mark ID inside a modal progress form while the host shows
        /// a wait cursor. The lambda writes hasData, which is read only after the dialog closes.
        /// When data exists, the engine is switched to the PrintScreen report with a cover sheet
        /// and shown modally.
        /// </summary>
        private void LinearMarkModuleDockParent_PrintRequested(int markID)
        {
            var hasData = false;
            using (var loadDataForm = new LongProcessRunnerForm(() =>
            {
                hasData = ((LinearMarkReportEngine)ReportEngine).GeneratePrintData(markID);
            }, "Generating report data..."))
            {
                base.HostingForm.Cursor = Cursors.WaitCursor;
                loadDataForm.ShowDialog(base.HostingForm);
                base.HostingForm.Cursor = Cursors.Default;
            }

            if (hasData)
            {
                base.ReportEngine.Options = new ReportEngineOptions() { ReportID = "PrintScreen", IncludeCoverSheet = true };
                using (var reportsForm = new ReportEngineReportViewerForm(base.ReportEngine))
                {
                    reportsForm.ShowDialog(base.HostingForm);
                }
            }
            else
            {
                MessageBox.Show(base.HostingForm, "No data found for the selected support.", "Print Support", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }

        /// <summary>
        /// Unsubscribes and clears the field so that the next Show builds a new dock parent form.
        /// </summary>
        private void _LinearMarkModuleDockParent_FormClosed(object sender, FormClosedEventArgs e)
        {
            try
            {
                _LinearMarkModuleDockParent.FormClosed -= _LinearMarkModuleDockParent_FormClosed;
                _LinearMarkModuleDockParent = null;
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex);
            }
        }

        /// <summary>
        /// Fills mileage gaps in one framework segment's linear rows. With no rows, it inserts one
        /// row spanning the whole framework BMP to EMP. Otherwise it finds gap ends as breakpoints,
        /// walks chained segments from the framework BMP, and for each gap copies the first
        /// segment's row and rewrites its mileage and lengths. It returns the framework segment it
        /// loaded.
        /// </summary>
        private FrameworkSegment AddMissingMileage(int fwID)
        {
            FrameworkSegment fwSeg = FrameworkSegment.Retrieve(fwID);

            var segments = Segment.RetrieveByFrameworkSegment(fwSeg);
            decimal bmp = fwSeg.BMP, emp = fwSeg.EMP;

            if (segments.Any())
            {
                // Breakpoints are the values that appear exactly once among the once-occurring
                // BMPs plus all EMPs, so a point where one segment ends and another starts cancels
                // out. Example: framework 0-3 with segments 0-1 and 2-3 gives BMPs 0,2 and EMPs
                // 1,3, so the unique points are 0,1,2,3, and removing the ends leaves 1 and 2.
                var breakPoints = segments.Select((Segment s) => s.BMP).GroupBy(bm => bm).Where(g => g.Count() == 1).Select(g => g.Key).ToList();
                breakPoints.AddRange(segments.Select((Segment s) => s.EMP));
                var UniqueBreakpoints = breakPoints.GroupBy(mp => mp).Where(g => g.Count() == 1).Select(g => g.Key).ToList();

                // Remove the ends because they are common to all cases.
                UniqueBreakpoints.Remove(fwSeg.BMP);
                // List.Remove drops only the first matching value and does nothing when the end is
                // absent.
                UniqueBreakpoints.Remove(fwSeg.EMP);

                // Any missing segment matches a breakpoint not in our segments
                decimal newBMP = fwSeg.BMP;
                // Continuing the example: newBMP starts at 0. For breakpoint 1, the loop follows
                // 0-1 to newBMP 1, which equals possEMP, so possEMP moves to the next start, 2,
                // and a 1-2 row is written. For breakpoint 2, the loop follows 2-3 to newBMP 3,
                // the framework EMP, and the walk stops.
                foreach (var breakPoint in UniqueBreakpoints.OrderBy(s => s))
                {

                    decimal possEMP = breakPoint; // possible EMP (possibly part of an overlapping segment)
                        
                    // Follows chained segments to the first point where no segment starts. If that
                    // point equals the candidate breakpoint, the breakpoint was a segment end, so
                    // the gap end becomes the next larger segment BMP, or the framework EMP when
                    // there is none.
                    while (segments.Any(s => s.BMP == newBMP)) // if same start points, we have duplicates or overlaps
                    {
                        var firstSegment = segments.First(s => s.BMP == newBMP);
                        newBMP = firstSegment.EMP;

                        if (newBMP == possEMP) // we have overlap with a weird break point... and we've gone too far
                        {
                            if (segments.Any(s => s.BMP > newBMP)) // check if we've gone past the end
                            {
                                possEMP = (segments.OrderBy(s => s.BMP).First(s => s.BMP > newBMP)).BMP;
                            }
                            else // if so, assume the EMP is all there is
                            {
                                possEMP = fwSeg.EMP;
                            }
                        }
                    }

                    // If we found next good break, re-arrange
                    if (newBMP == fwSeg.EMP)
                        break;
                    else
                    {
                        // The gap row starts as a copy of the listed columns of the first
                        // segment's row, so it keeps that row's other values. SCOPE_IDENTITY
                        // returns the new ID, which the update below uses to rewrite the mileage.
                        var cols = LinearMarkDataManagerBase.GetCSVofColumnNames("LMARK_LinearSegment", true);
                        var id = int.Parse(DAL.Inline.GetScalar(CoreUtils.GlobalUserInfo.ConnectionInfo, "INSERT INTO LMARK_LinearSegment (" + cols + ") SELECT " + cols + " FROM LMARK_LinearSegment WHERE ID=@SegmentID; SELECT SCOPE_IDENTITY() AS [ID]",
                            "@SegmentID", segments.First().ID)
                            .ToString());

                        // The gap length is possEMP minus newBMP in miles, converted to the first
                        // segment's calculated unit and from that to its user unit. For example, a
                        // 0.25 mile gap with feet as the user unit stores a user length of 1320.
                        Length roundLength = new Mile(possEMP - newBMP);
                        roundLength = roundLength.ToNewUnits(segments.First().CalculatedLengthUnit);
                        var tempLength = roundLength;
                        tempLength = tempLength.ToNewUnits(segments.First().UserLengthUnit);

                        DAL.Inline.ExecuteNonQuery(CoreUtils.GlobalUserInfo.ConnectionInfo,
                            "UPDATE LMARK_LinearSegment SET bmp=@BMP, emp=@EMP, UserLength=@UserLength, CalculatedLength=@CalcLength WHERE ID=@SegmentID ",
                            "@SegmentID", id, "@BMP", newBMP, "@EMP", possEMP, "@UserLength", tempLength.ToDecimal(), "@CalcLength", roundLength.ToDecimal()
                        );
                    
                        // The next gap search resumes from the end of this gap.
                        newBMP = possEMP;
                    }
                }
            }
            else
            {
                // With no linear rows, a single row covers the whole framework segment, with the
                // user length stored in feet and the calculated length in miles; a 0.5 mile
                // segment stores 2640 and 0.5. The values match the column list by position.
                Length fwLength = new Mile(fwSeg.EMP - fwSeg.BMP);
                DAL.Inline.GetScalar(CoreUtils.GlobalUserInfo.ConnectionInfo,
                    @"INSERT INTO LMARK_LinearSegment (PRNo, FWSegID, BMP, EMP, FromDesc, ToDesc, Archived, Collect, UserLength, UserLengthUnit, CalculatedLength, CalculatedLengthUnit) 
            VALUES(@PR, @FWID, @BMP, @EMP, (SELECT FromDesc + ' - ' + ToDesc FROM FW_FWSegMst WHERE ID=@FWID), 
               0, 0, (SELECT TOP 1 ID FROM LMARK_DataCollect), @UserLength, @ULUnit, @CalcLength, @CLUnit); SELECT SCOPE_IDENTITY() AS [ID]; ",
                    "@PR", fwSeg.PR.PRNo, "@FWID", fwSeg.ID, "@BMP", fwSeg.BMP, "@EMP", fwSeg.EMP,
                    "@UserLength", ((Length)fwLength.ToFeet()).ToDecimal(), "@ULUnit", GlobalLengthUnit.Feet,
                    "@CalcLength", ((Length)fwLength.ToMiles()).ToDecimal(), "@CLUnit", GlobalLengthUnit.Miles);
            }

            return fwSeg;

        }

        /// <summary>
        /// Walks the segments in BMP order and records each adjacent pair where the earlier segment
        /// ends after the next one starts. Each pair is shown in a Yes/No/Cancel prompt, and no row
        /// is changed. Pairs are always added two at a time, so i + 1 stays in range.
        /// </summary>
        private void RemoveOverlappingMileage(int fwID)
        {
            FrameworkSegment fwSeg = FrameworkSegment.Retrieve(fwID);

            var segments = Segment.RetrieveByFrameworkSegment(fwSeg);
            List<Segment> orderedSegments = new List<Segment>();
            Segment previousSegment = null;

            foreach (var s in segments.OrderBy(se => se.BMP))
            {
                if (previousSegment == null)
                {
                    previousSegment = s;
                }
                else
                {
                    if (previousSegment.EMP > s.BMP)
                    {
                        orderedSegments.Add(previousSegment);
                        orderedSegments.Add(s);
                    }
                    previousSegment = s;
                }
            }

            for (int i = 0; i < orderedSegments.Count; i += 2)
            {
                var seg1 = orderedSegments[i];
                var seg2 = orderedSegments[i + 1];

                string msg1 = "First Segment: " + seg1.BMP.ToString() + "-" + seg1.EMP.ToString();
                string msg2 = "Second Segment: " + seg2.BMP.ToString() + "-" + seg2.EMP.ToString();
                string msg3 = "Which segment would you like to keep?";
                var msgResponse = MessageBox.Show(msg1 + Environment.NewLine + msg2, msg3, MessageBoxButtons.YesNoCancel);
            }
        }

        /// <summary>
        /// Follows the same flow as the print handler above but selects the PrintSupport report for
        /// the given linear mark ID.
        /// </summary>
        private void _SignModuleDockParent_PrintSupportRequested(int linearMarkID)
        {
            var hasData = false;
            using (var loadDataForm = new LongProcessRunnerForm(() =>
                {
                    hasData = ((LinearMarkReportEngine)ReportEngine).GeneratePrintData(linearMarkID);
                }, "Generating report data..."))
            {
                base.HostingForm.Cursor = Cursors.WaitCursor;
                loadDataForm.ShowDialog(base.HostingForm);
                base.HostingForm.Cursor = Cursors.Default;
            }

            if (hasData)
            {
                base.ReportEngine.Options = new ReportEngineOptions() { ReportID = "PrintSupport", IncludeCoverSheet = true };
                using (var reportsForm = new ReportEngineReportViewerForm(base.ReportEngine))
                {
                    reportsForm.ShowDialog(base.HostingForm);
                }
            }
            else
            {
                MessageBox.Show(base.HostingForm, "No data found for the selected support.", "Print Support", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }

        #region Com Dynamic Data Exchange (DDE) Handling

        /// <summary>
        /// List of integer window handles, empty when the manager is constructed.
        /// </summary>
        private List<int> _ComWindowHandles = new List<int>();
        #endregion
    }
}
