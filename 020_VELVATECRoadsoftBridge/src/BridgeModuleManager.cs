/*
 * Connects the bridge module to the host map application: it builds the module's menus, loads its
 * settings, imports bridge data and opens the forms for viewing, reporting on and printing
 * bridges. Settings come from the database or from defaults in InitializeSettings, and Initialize
 * reads _Settings to build the report engine, so settings must be loaded before that line runs.
 * The three private fields each hold at most one live form or settings object; the close handlers
 * reset the form fields to null so the next request builds a new one. Import runs on a progress
 * dialog and, if it succeeds, replaces the bridge map layer in the current view while keeping its
 * label settings.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.Common;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;

using C1.Win.C1Chart;
using DALRINOR.Common.Extensions.PCL;
using DALRINOR.Common.PCL;
using DALRINOR.Common.Utils;
using DALRINOR.Common.WinForms;
using DALRINOR.Roadsoft.Shared.PCL;
using DALRINOR.Roadsoft.Shared.PCL.Enums;
using DALRINOR.WinForms.Controls;

using VELVATEC.Roadsoft.Bridge.OM;
using VELVATEC.Roadsoft.Bridge.Properties;
using VELVATEC.Roadsoft.Core;
using VELVATEC.Roadsoft.Core.Filter;
using VELVATEC.Roadsoft.Core.Reports;
using VELVATEC.Roadsoft.Shared;
using VELVATEC.Roadsoft.Shared.FileStore;

namespace VELVATEC.Roadsoft.Bridge
{
    public class BridgeModuleManager : ModuleManagerBase
    {
        #region Private Instance Fields

        /// <summary>
        /// Loaded or defaulted in InitializeSettings; supplies the report, find-form and
        /// dock-parent settings and is also exposed through Settings.
        /// </summary>
        private BridgeModuleSettings _Settings;

        /// <summary>
        /// The one dock window that shows the selected bridge; non-null means IsModuleOpen is true,
        /// and the FormClosed handler resets it to null.
        /// </summary>
        private BridgeModuleDockParent _BridgeModuleDockParent;

        /// <summary>
        /// The modeless dashboard opened from the menu; its FormClosed lambda disposes it and
        /// clears this field, so a later click creates a fresh one.
        /// </summary>
        private DashboardForm _DashboardForm;

        #endregion Private Instance Fields

        #region Private Methods

        /// <summary>
        /// Subscribed in Initialize and unsubscribed in Dispose.
        /// </summary>
        private void CurrentView_ActiveLayerChanged(
            object sender, VELVATEC.Tatuk.ActiveLayerChangedEventArgs<RSMapLayer> e)
        {

        }

        #region BridgeModuleDockParent Form Events

        /// <summary>
        /// Runs when the dock window closes, whether the user closed it or Close was called. It
        /// removes itself from the event and clears the field, so IsModuleOpen turns false and the
        /// next Show builds a new dock window.
        /// </summary>
        private void _BridgeModuleDockParent_FormClosed(object sender, FormClosedEventArgs e)
        {
            try
            {
                // Removing the handler first keeps the closed form from holding a reference back
                // to this manager through its event.
                _BridgeModuleDockParent.FormClosed -= this._BridgeModuleDockParent_FormClosed;
                _BridgeModuleDockParent = null;
            }
            catch (Exception x)
            {
                // A failure here is only traced, because this handler runs in the middle of a form
                // closing.
                Trace.WriteLine(
                    $"Swallowed exception ({x.GetType().Name}) unhooking DockParent events: " +
                    x.ToHumanReadableString(),
                    typeof(BridgeModuleManager).Name);
            }
        }

        #endregion BridgeModuleDockParent Form Events

        #region Menu Events

        /// <summary>
        /// Passes whether the dock window is open so the base class can tell if a live layout is
        /// affected.
        /// </summary>
        private void _ResetModuleDockPanelSettingsMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                ResetDockWindowState(_BridgeModuleDockParent != null);
            }
            catch (Exception x)
            {
                x.DisplayException(HostingForm);
            }
        }

        /// <summary>
        /// Same pattern as the dock layout reset: the open state, the current settings object and
        /// the module type are all passed to the shared base-class routine.
        /// </summary>
        private void _ResetModuleSettings_Click(object sender, EventArgs e)
        {
            try
            {
                ResetModuleSettings(
                    _BridgeModuleDockParent != null, Settings, RoadsoftModuleType.Bridge);
            }
            catch (Exception x)
            {
                x.DisplayException(HostingForm);
            }
        }

        /// <summary>
        /// Menu entry point for import. It makes the same three checks as ImportStaticData (pending
        /// migration, read-only database, power user) before clearing the local framework data
        /// folder, so a refused import leaves that folder untouched.
        /// </summary>
        private void ImportBridgeMenu_Click(object sender, EventArgs e)
        {
            try
            {
                if (ViewManager.MigrationRequired)
                {
                    MessageBox.Show
                    (
                        HostingForm,
                        "Bridge Import not available because a framework migration is pending.",
                        "Import Bridge Data",
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Hand
                    );

                    return;
                }

                if (CoreUtils.GlobalUserInfo.ReadOnly)
                {
                    MessageBox.Show
                    (
                        HostingForm,
                        "You may not load bridge data to a read-only database.",
                        "Database is Read-Only",
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Exclamation
                    );

                    return;
                }

                if (!CoreUtils.GlobalUserInfo.IsPowerUser)
                {
                    MessageBox.Show
                    (
                        HostingForm,
                        "You do not have sufficient rights to load bridge data.",
                        "Insufficient Rights",
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Exclamation
                    );

                    return;
                }

                // The folder is emptied only if it exists, because EmptyFolder is called on the
                // path directly.
                if (Directory.Exists(SharedUtils.FrameworkDataLocalFolder))
                {
                    SharedUtils.EmptyFolder(SharedUtils.FrameworkDataLocalFolder);
                }

                // ImportStaticData checks the same conditions again, because it can also be called
                // without going through this menu.
                ImportStaticData();
            }
            catch (Exception x)
            {
                x.DisplayException(HostingForm);
            }
        }

        /// <summary>
        /// Has no try/catch of its own, unlike the other menu handlers.
        /// </summary>
        private void ReportsMenu_Click(object sender, EventArgs e)
        {
            ShowReportsForm();
        }

        /// <summary>
        /// Opens the modeless condition dashboard. If no layer is loaded, it asks first and loads
        /// one, then refuses to continue when the loaded layer has no features.
        /// </summary>
        private void DashboardMenu_Click(object sender, EventArgs e)
        {
            try
            {
                if (ModuleLayer == null)
                {
                    // Choosing Cancel leaves without loading; choosing OK calls SneakyLoadLayer.
                    if (MessageBox.Show
                    (
                        HostingForm,
                        "Layer must be loaded in order to view the Bridge Condition Dashboard. Load layer?",
                        "Cannot Show Dashboard",
                        MessageBoxButtons.OKCancel,
                        MessageBoxIcon.Question
                    ) == DialogResult.Cancel)
                    {
                        return;
                    }

                    SneakyLoadLayer();
                }

                // If ModuleLayer is still null after SneakyLoadLayer, this emptiness check is
                // skipped.
                if (ModuleLayer != null && ModuleLayerIsEmpty())
                {
                    MessageBox.Show
                    (
                        HostingForm,
                        NoDataToReportMessage,
                        "No Data for Reporting",
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Hand
                    );

                    return;
                }

                if (_DashboardForm == null)
                {
                    // Only the first click creates the form; it is shown owned by HostingForm so
                    // it stays above the main window.
                    _DashboardForm = new DashboardForm(new BridgeModuleDashboardInfo(ViewManager, ReportEngine));

                    // The lambda refers to the field rather than to s, so it disposes whatever the
                    // field holds when the form closes, and then clears it.
                    _DashboardForm.FormClosed += (FormClosedEventHandler)((s, fe) =>
                    {
                        _DashboardForm.Dispose();
                        _DashboardForm = null;
                    });

                    _DashboardForm.Show(HostingForm);
                }
                else
                {
                    // An already open dashboard is shown again instead of creating a second one.
                    _DashboardForm.Show();
                }
            }
            catch (Exception x)
            {
                x.DisplayException(HostingForm);
            }
        }

        /// <summary>
        /// Lists the documents attached to bridge assets in a modal dialog.
        /// </summary>
        private void docsMenu_Click(object sender, EventArgs e)
        {
            try
            {
                // Entries that share an FSID are reduced to the first one returned. For example,
                // files with FSIDs 5, 5 and 7 give a list of two: the first 5 and the 7. The cast
                // assumes FileManager is a FileStoreManager.
                var files = ((FileStoreManager)FileManager).GetFiles(RoadsoftModuleType.Bridge)
                    .GroupBy(q => q.FSID).Select(ret => ret.First()).ToList();

                // The using block disposes the dialog once ShowDialog returns.
                using (DocAssetInfoForm form = new DocAssetInfoForm(files,
                    (FileStoreManager)FileManager, ViewManager,
                    RoadsoftModuleType.Bridge, RoadsoftLayerType.Bridge))
                {
                    form.ShowDialog(HostingForm);
                }
            }
            catch (Exception x)
            {
                x.DisplayException(HostingForm);
            }
        }

        #endregion Menu Events

        #endregion Private Methods

        #region ModuleManagerBase Implementation

        /// <summary>
        /// The bridge module has no lookup manager.
        /// </summary>
        public override ILookupManager Lookups => null;

        /// <summary>
        /// Lazily creates the find dialog, bound to the module layer and the saved find-form
        /// settings, and caches it in _FindForm until it closes.
        /// </summary>
        protected override Form FindForm
        {
            get
            {
                if (_FindForm == null)
                {
                    _FindForm = new FindBridgeForm((BuiltinMapLayer)ModuleLayer,
                        _Settings.FindFeatureFormSettings);

                    // Clearing the cache on close makes the next request build a new form instead
                    // of returning a disposed one.
                    _FindForm.FormClosed += (FormClosedEventHandler)((sender, e) =>
                    {
                        _FindForm = null;
                    });
                }

                return _FindForm;
            }
        }

        /// <summary>
        /// Identifies this manager as the Bridge module to the shared module infrastructure.
        /// </summary>
        public override RoadsoftModuleType ImplementsModule() => RoadsoftModuleType.Bridge;

        /// <summary>
        /// Decides in GenerateMenus whether the import menu is built at all.
        /// </summary>
        private bool JurisdictionIsRenteno => ViewManager.CurrentFrameworkIsRenteno;

        public override bool RentenoOnly => true;

        public override string Name { [DebuggerStepThrough] get => "Bridge Module"; }

        /// <summary>
        /// Used by the dashboard and reporting paths when the bridge layer is loaded but has no
        /// features; the text points the user to the import menu.
        /// </summary>
        protected override string NoDataToReportMessage =>
            "There is no loaded Bridge data to report on. " +
            Environment.NewLine + "You can import data via the File->Import->Import Bridge Data menu.";

        public override IModuleSettings Settings { [DebuggerStepThrough] get => _Settings; }

        public override bool SupportsDataInterface => true;

        #endregion ModuleManagerBase Implementation

        #region IModuleManager Implementation

        /// <summary>
        /// Exposes the base-class ModuleLayer without adding anything to it.
        /// </summary>
        public RSMapLayer Layer => ModuleLayer;

        /// <summary>
        /// Closes only the dock window, which raises FormClosed and so runs the handler that clears
        /// the field. The dashboard is closed only in Dispose.
        /// </summary>
        public override void Close()
        {
            if (_BridgeModuleDockParent != null)
            {
                _BridgeModuleDockParent.Close();
            }
        }

        #region IDisposable Implementation

        /// <summary>
        /// Tears down the forms and event subscriptions of this manager, then always calls
        /// base.Dispose, even when disposing is false.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // A repeated or nested call made during disposal returns early, so the cleanup
                // below runs once; that early return also skips base.Dispose.
                if (Equals(IsDisposed, true) || Equals(IsDisposing, true)) { return; }

                /* Ensure the lock object exists... */
                Interlocked.CompareExchange(ref _DisposeLock, new object(), null);

                // CompareExchange creates the lock object only if it is still null, so callers
                // racing here all lock on the same instance.
                lock (_DisposeLock)
                {
                    /* Flag it... */
                    IsDisposing = true;

                    /* Raise the Disposing Event */
                    OnDisposing();

                    /* Close the dashboard if necessary... */
                    try
                    {
                        // Each cleanup step has its own try/catch, so a failure closing the
                        // dashboard does not prevent the event unhooking below.
                        _DashboardForm?.Close();
                    }
                    catch (Exception x)
                    {
                        Trace.WriteLine(
                            $"Swallowed exception ({x.GetType().Name}) closing Dashboard Form: " +
                            x.ToHumanReadableString(),
                            typeof(BridgeModuleManager).Name);
                    }

                    /* Unhook events on our stuff... */
                    try
                    {
                        // CurrentView can be null here if the view was already torn down; the
                        // subscription from Initialize is removed only when it exists.
                        if (CurrentView != null)
                        {
                            CurrentView.ActiveLayerChanged -=
                                this.CurrentView_ActiveLayerChanged;
                        }
                    }
                    catch (Exception x)
                    {
                        Trace.WriteLine
                        (
                            $"Swallowed exception ({x.GetType().Name}) " +
                            $"unhooking CurrentView.ActiveLayerChanged: " +
                            x.ToHumanReadableString(),
                            typeof(BridgeModuleManager).Name);
                    }

                    // Reset before base.Dispose, which is expected to set IsDisposed.
                    IsDisposing = false;
                }
            }

            base.Dispose(disposing);
        }

        #endregion IDisposable Implementation

        /// <summary>
        /// Builds the module's menu items, keyed by the host menu slot they belong to. The host
        /// merges the lists into its own menus.
        /// </summary>
        protected override Dictionary<MenuType, List<ToolStripItem>> GenerateMenus()
        {
            var menus = new Dictionary<MenuType, List<ToolStripItem>>();

            // The import menu is only added for the Renteno framework. It is disabled for
            // read-only or non-power users, and the click handler checks the same conditions
            // again.
            if (JurisdictionIsRenteno)
            {
                var importRep = new List<ToolStripItem>();

                var importRepMenu = new ClonableToolStripMenuItem
                    ("Import Bridge Data...", null, ImportBridgeMenu_Click);

                // Enabled only when both hold; for example, a power user on a read-only database
                // sees the item greyed out.
                importRepMenu.Enabled = CoreUtils.GlobalUserInfo.IsPowerUser
                    && !CoreUtils.GlobalUserInfo.ReadOnly;

                importRep.Add(importRepMenu);

                menus.Add(MenuType.Import, importRep);
            }

            var report = new List<ToolStripItem>();

            // Has no try/catch, like ReportsMenu_Click.
            var reportMenu = new ClonableToolStripMenuItem
                ("Bridge Reporting...", Resources.bridge_report, ReportsMenu_Click);

            // Reporting is enabled for any access level except None.
            reportMenu.Enabled =
                CoreUtils.GlobalUserInfo[RoadsoftModuleType.Bridge] != ModulePermissions.None;

            report.Add(reportMenu);

            menus.Add(MenuType.Reports, report);

            var modMenu = new List<ToolStripItem>();

            var docsMenuItem = new ClonableToolStripMenuItem
                ("Attached Documents", CoreResources.DocumentsImage, docsMenu_Click);

            var viewDashboard = new ClonableToolStripMenuItem
                ("Bridge Condition Dashboard", null, DashboardMenu_Click);

            // Data-interface and data-dashboard items use lambdas instead of named handlers; the
            // data dashboard opens modally through ShowDashboardForm.
            var ctrMenu = new ClonableToolStripMenuItem
                ("Open Bridge Data Interface...", CoreResources.DataInterfaceImage);

            ctrMenu.Click += (s, e) =>
            {
                ShowDataInterface();
            };

            var dashboardMenu = new ClonableToolStripMenuItem
                ("Bridge Data Dashboard Form...", CoreResources.DashboardImage);

            dashboardMenu.Click += (s, e) =>
            {
                ShowDashboardForm();
            };

            // Groups the data interface, both dashboards and attached documents under one submenu,
            // with a separator before documents.
            var dataManagementMenu = new ClonableToolStripMenuItem("Bridge Management",
                Resources.Bridge, new ToolStripItem[]
            {
                ctrMenu,
                viewDashboard,
                dashboardMenu,
                new ToolStripSeparator(),
                docsMenuItem
            });

            modMenu.Add(dataManagementMenu);

            menus.Add(MenuType.ModuleMenuContainer, modMenu);

            var resetModuleDockPanelSettingsMenuItem = new ClonableToolStripMenuItem
                ("Reset Bridge Module Dock Window Layout...",
                VELVATEC.Roadsoft.Shared.Properties.Resources.arrow_refresh,
                    _ResetModuleDockPanelSettingsMenuItem_Click);

            var resetModuleSettingsMenuItem = new ClonableToolStripMenuItem
                ("Reset Bridge Module Settings...",
                VELVATEC.Roadsoft.Shared.Properties.Resources.arrow_refresh,
                    _ResetModuleSettings_Click);

            List<ToolStripItem> dwMenu = new List<ToolStripItem>();

            // A clone is added rather than the original item, so the host menu gets its own
            // instance; the reset-settings item below is handled the same way.
            dwMenu.Add(resetModuleDockPanelSettingsMenuItem.Clone());

            menus.Add(MenuType.OptionsResetDockWindowState, dwMenu);

            menus.Add(MenuType.OptionsResetModuleSettings,
                new List<ToolStripItem>()
                {
                    resetModuleSettingsMenuItem.Clone()
                });

            return menus;
        }

        /// <summary>
        /// Imports bridge data from the local distribution file for the current framework. The work
        /// runs on a progress dialog and, if it succeeds, the database indexes are rebuilt and the
        /// bridge map layer is reloaded so the view shows the new data.
        /// </summary>
        public override void ImportStaticData()
        {
            try
            {
                if (ViewManager.MigrationRequired)
                {
                    MessageBox.Show
                    (
                        HostingForm,
                        "Bridge Import not available because a framework migration is pending.",
                        "Import Bridge Data",
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Hand
                    );
                    
                    return;
                }

                if (CoreUtils.GlobalUserInfo.ReadOnly)
                {
                    MessageBox.Show
                    (
                        HostingForm,
                        "You may not load bridge data to a read-only database.",
                        "Database is Read-Only",
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Exclamation
                    );

                    return;
                }

                if (!CoreUtils.GlobalUserInfo.IsPowerUser)
                {
                    MessageBox.Show
                    (
                        HostingForm,
                        "You do not have sufficient rights to load bridge data.",
                        "Insufficient Rights",
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Exclamation
                    );

                    return;
                }

                // Returns null when no distribution can be found or the user cancels; in that case
                // the import stops without a message.
                DistributionInfo di = CoreDBUtils.GetLocalDataDistributionInfo
                    (HostingForm, ViewManager.CurrentFrameworkVersionInfo, FrameworkLoadType.Quick);

                if (di == null)
                {
                    return;
                }

                var dfi = di.GetDistributionFileInfoForLayer(RoadsoftLayerType.Bridge);

                // The distribution can exist without a bridge file, so the file is checked before
                // any work starts.
                if (!File.Exists(dfi.FullFileName))
                {
                    MessageBox.Show
                    (
                        HostingForm,
                        "Bridge data does not exist for the current Roadsoft Distribution.",
                        "Import Bridge Data",
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Exclamation
                    );

                    return;
                }

                // Declared before the worker delegate so the delegate can capture it; it is
                // assigned at construction below, before the dialog is shown.
                LongProcessStatusForm statusForm = null;

                // Set to true only when ImportBridgeData returns without throwing; all of the work
                // after the dialog depends on it.
                bool success = false;

                ThreadStart DoWork = () =>
                {
                    try
                    {
                        ShapeCreator sc = new ShapeCreator();

                        // Progress updates always change the percentage, but change the sub-status
                        // text only when the status is not empty, so an empty status keeps the
                        // last message on screen.
                        sc.ShapeCreatorStatusUpdated += (sender, e) =>
                        {
                            if (!e.Status.IsNullOrEmpty())
                            {
                                statusForm.SetSubStatus(e.Status);
                            }

                            statusForm.UpdateProgress(e.PctDone);
                        };

                        sc.ImportBridgeData(dfi);

                        success = true;
                    }
                    catch (Exception x)
                    {
                        // An import error is shown from inside the worker and not rethrown, so the
                        // dialog closes normally with success still false.
                        x.DisplayException(HostingForm);
                    }
                };

                statusForm = new LongProcessStatusForm(DoWork, "Loading Bridge Data and Shapes");

                // The wait cursor covers only the modal dialog; the outer catch also resets it if
                // an exception escapes.
                HostingForm.Cursor = Cursors.WaitCursor;
                statusForm.ShowDialog(HostingForm);
                HostingForm.Cursor = Cursors.Default;

                if (success)
                {
                    VELVATEC.Common.DB.CommonDBUtils.RebuildDatabaseIndexes
                        (CoreUtils.GlobalUserInfo.ConnectionInfo, HostingForm);

                    BuiltinMapLayer bridgeLayer = null;

                    // All layer changes are made inside the hush scope, and bridgeLayer.Update
                    // runs only after it ends.
                    using (new HushHelper(VELVATEC.Tatuk.MapLayer.UpdateHushSync))
                    {
                        var view = ViewManager.CurrentView;

                        string fieldToLabel = string.Empty;
                        bool hasVisibleLabels = false;

                        // Before the old layer is removed, its label field and label visibility
                        // are saved so the new layer can match them.
                        if (view.IsLayerLoaded(RoadsoftLayerType.Bridge))
                        {
                            fieldToLabel =
                                view.MapLayers[RoadsoftLayerType.Bridge].VectorParameters.Labels.Field;

                            hasVisibleLabels =
                                view.MapLayers[RoadsoftLayerType.Bridge].VectorParameters.Labels.Visible;

                            // The road layer is made active, if it is loaded, so the layer being
                            // removed is not the active one.
                            if (view.IsLayerLoaded(RoadsoftLayerType.Road))
                            {
                                view.ActiveLayer =
                                    view.MapLayers[RoadsoftLayerType.Road];
                            }

                            view.RemoveMapLayer(view.MapLayers[RoadsoftLayerType.Bridge]);
                        }

                        // Passed by reference because LoadBuiltInLayer takes the view as a ref
                        // parameter.
                        bridgeLayer = VELVATEC.Roadsoft.Core.View.LoadBuiltInLayer(ref view, RoadsoftLayerType.Bridge);

                        bridgeLayer.Visible = true;

                        view.ActiveLayer = view.MapLayers[RoadsoftLayerType.Bridge];

                        bridgeLayer.PopulateUserFeatureTable();

                        bridgeLayer.UpdateConditionalVisibilityData();

                        // Labels are applied again only if the old layer was labelled by a field
                        // and its labels were visible; otherwise the new layer keeps its default
                        // label state.
                        if (fieldToLabel.IsNullOrEmpty() == false & hasVisibleLabels)
                        {
                            bridgeLayer.LabelManager.ApplyLabelFieldDataToLayer(fieldToLabel);
                            bridgeLayer.VectorParameters.Labels.Visible = true;
                        }

                        bridgeLayer.RSLegendManager.ReapplyLegendFieldsToLayer(
                            bridgeLayer.UserFeatureTableName);
                    }

                    bridgeLayer.Update();

                    // A newly loaded layer gets the module's FilterBuilder only when it has none,
                    // and SetFilterBuilderMapLayer then binds the builder to the layer.
                    if (bridgeLayer.FilterBuilder == null)
                    {
                        bridgeLayer.FilterBuilder = FilterBuilder;
                        SetFilterBuilderMapLayer();
                    }
                }
            }
            catch (Exception x)
            {
                HostingForm.Cursor = Cursors.Default;
                x.DisplayException(HostingForm);
            }
        }

        /// <summary>
        /// Base setup runs first. The bridge data access layer is then assigned to the static OMDAL
        /// slot, and the report engine is built from the saved report settings.
        /// </summary>
        public override void Initialize(ViewManager viewManager)
        {
            base.Initialize(viewManager);

            VELVATEC.Roadsoft.Bridge.OM.DAL.OMDAL = new BridgeSQLServerDataAccessLayer();
            ReportEngine = new BridgeReportEngine(_Settings.ReportFormSettings);
            CurrentView.ActiveLayerChanged += this.CurrentView_ActiveLayerChanged;
        }

        /// <summary>
        /// Uses the settings saved in the database for the Bridge module if there are any, and new
        /// defaults otherwise. Either way, Initialize links them to this manager.
        /// </summary>
        protected override void InitializeSettings()
        {
            var savedSettings = ModuleSettingsBase.LoadFromDatabase
                (RoadsoftModuleType.Bridge, typeof(BridgeModuleSettings));

            if (savedSettings == null)
            {
                Trace.WriteLine($"Initializing settings to their default state.",
                    typeof(BridgeModuleManager).Name);

                _Settings = new BridgeModuleSettings();
            }
            else
            {
                Trace.WriteLine($"Initializing settings to their saved state.",
                    typeof(BridgeModuleManager).Name);

                // The cast assumes the stored object has the requested BridgeModuleSettings type.
                _Settings = (BridgeModuleSettings)savedSettings;
            }

            _Settings.Initialize(this, RoadsoftModuleType.Bridge);
        }

        protected override void InstantiateFilterBuilder() => FilterBuilder = new BridgeFilterBuilder();

        /// <summary>
        /// Tied to the dock window field, which the FormClosed handler clears.
        /// </summary>
        public override bool IsModuleOpen()
        {
            return _BridgeModuleDockParent != null;
        }

        /// <summary>
        /// The manager keeps no module info of its own; Show passes it to the dock window instead.
        /// </summary>
        public override void SetCurrentModuleInfo(ModuleInfo info)
        {
        }

        /// <summary>
        /// With null args, no ModuleInfo is passed on to the dock window.
        /// </summary>
        public override void Show()
        {
            Show(null);
        }

        /// <summary>
        /// Opens or re-shows the bridge dock window for the current selection. It loads the layer
        /// if needed and requires at least one selected bridge.
        /// </summary>
        public override void Show(object args)
        {
            if (ModuleLayer == null)
            {
                SneakyLoadLayer();

                // If loading did not produce a layer, the method stops without a message of its
                // own.
                if (ModuleLayer == null)
                {
                    return;
                }
            }

            ModuleInfo info = null;

            // Only an object whose runtime type is exactly ModuleInfo is used; any other argument,
            // including a derived type, is ignored.
            if (args != null && args.GetType() == typeof(ModuleInfo))
            {
                info = (ModuleInfo)args;
            }

            // The layer is read from the current view by layer type, not through ModuleLayer, and
            // is cast to BuiltinMapLayer.
            var bridgeLayer = (BuiltinMapLayer)ViewManager.CurrentView.
                MapLayers[RoadsoftLayerType.Bridge];

            if (bridgeLayer.IsSelectionEmpty)
            {
                MessageBox.Show(HostingForm,
                    "Please select a bridge to view in the Module.",
                    "No selection found.",
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Information);

                return;
            }

            // On first open, the print and close handlers are attached and the form is shown
            // through ShowForm, then the method returns; later calls use the Show path below.
            if (_BridgeModuleDockParent == null)
            {
                _BridgeModuleDockParent = new BridgeModuleDockParent
                    (this, ViewManager, _Settings, info);

                _BridgeModuleDockParent.PrintBridgeRequested +=
                    _BridgeModuleDockParent_PrintBridgeRequested;

                _BridgeModuleDockParent.FormClosed += this._BridgeModuleDockParent_FormClosed;
                ShowForm(_BridgeModuleDockParent);

                return;
            }

            // A disposed window is replaced by a new one built with the same arguments as on first
            // open.
            if (_BridgeModuleDockParent.IsDisposed)
            {
                _BridgeModuleDockParent = new BridgeModuleDockParent
                    (this, ViewManager, _Settings, info);
            }

            // New module info is passed on only when it was supplied, so Show() with no argument
            // keeps the window's current info.
            if (info != null)
            {
                _BridgeModuleDockParent.SetCurrentModuleInfo(info);
            }

            _BridgeModuleDockParent.Show();
        }

        /// <summary>
        /// Handles a print request from the dock window for one structure number. It generates the
        /// print data on a progress dialog and then shows the PrintScreen report, or a message if
        /// nothing was found.
        /// </summary>
        private void _BridgeModuleDockParent_PrintBridgeRequested(int structureNumber)
        {
            try
            {
                bool hasData = false;

                using (LongProcessRunnerForm form = new LongProcessRunnerForm
                    (new ThreadStart(() =>
                    {
                        // hasData is written inside the worker and read after the dialog closes;
                        // it stays false if generation returns false.
                        hasData = ((BridgeReportEngine)ReportEngine).GeneratePrintScreenData
                            (structureNumber);
                    }), "Generating report data..."))
                {
                    HostingForm.Cursor = Cursors.WaitCursor;
                    form.ShowDialog(HostingForm);
                    HostingForm.Cursor = Cursors.Default;
                }

                if (hasData)
                {
                    // These options are set on the shared ReportEngine and remain set after this
                    // call, with the PrintScreen report and a cover sheet.
                    ReportEngine.Options = new ReportEngineOptions()
                    {
                        ReportID = "PrintScreen",
                        IncludeCoverSheet = true
                    };

                    using (ReportEngineReportViewerForm form = new ReportEngineReportViewerForm
                        (ReportEngine))
                    {
                        form.ShowDialog(HostingForm);
                    }
                }
                else
                {
                    MessageBox.Show(HostingForm, "No data found for the selected bridge.",
                        "Print Bridge", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                }
            }
            catch (Exception x)
            {
                x.DisplayException(HostingForm);
            }
        }

        /// <summary>
        /// Opens a new modal dashboard each time and disposes it on return. Unlike
        /// DashboardMenu_Click, it does not check the layer first and does not cache the form.
        /// </summary>
        private void ShowDashboardForm()
        {
            try
            {
                using (DashboardForm form = new DashboardForm
                    (new BridgeModuleDashboardInfo(ViewManager, ReportEngine)))
                {
                    form.ShowDialog(HostingForm);
                }
            }
            catch (Exception x)
            {
                x.DisplayException(HostingForm);
            }
        }

		#endregion IModuleManager Implementation
	}
}
