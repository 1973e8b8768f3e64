/*
 * Connects the driveway feature type to the host map application: it loads the module's settings,
 * installs the driveway data access and custom-field context, builds the menus, and handles
 * adding, moving, printing and rebuilding driveways. Menu clicks and dock-window events enter
 * through the private handlers. These call AddNewDriveway, EditDrivewayLocation, RebuildShapes or
 * the report and document dialogs, and each wraps its work so that errors are shown on HostingForm
 * instead of being rethrown. Each add or move saves the driveway record first, then writes the
 * matching shape into the module layer under the saved ID. The single dock window is created on
 * the first Show, its events are subscribed there, and they are unsubscribed and the field cleared
 * when it closes, so the next Show builds a fresh one.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DALRINOR.Common;
using DALRINOR.Common.DB.PCL;
using DALRINOR.Common.Extensions.PCL;
using DALRINOR.Common.PCL;
using DALRINOR.Common.Utils;
using DALRINOR.Common.WinForms;
using DALRINOR.Entity.Storage;
using DALRINOR.Roadsoft.Shared.PCL;
using DALRINOR.Roadsoft.Shared.PCL.Enums;
using DALRINOR.SmartPropertyGrid;
using DALRINOR.WinForms.Controls;
using LorlaRel.RENNORIX;
using VELVATEC.Common.DB;
using VELVATEC.Roadsoft.Core;
using VELVATEC.Roadsoft.Core.Filter;
using VELVATEC.Roadsoft.Core.Reports;
using VELVATEC.Roadsoft.Driveway.OM;
using VELVATEC.Roadsoft.Driveway.OM.SQLServer;
using VELVATEC.Roadsoft.Driveway.Properties;
using VELVATEC.Roadsoft.Shared;
using VELVATEC.Roadsoft.Shared.FileStore;
using VELVATEC.Roadsoft.Shared.OM;

namespace VELVATEC.Roadsoft.Driveway
{
    public class DrivewayModuleManager : ModuleManagerBase
    {
        #region Properties

        #region OtherItems

        /// <summary>
        /// Returns the driveway lookup singleton rather than creating a new lookup manager on each
        /// access.
        /// </summary>
        public override ILookupManager Lookups
        {
            get
            {
                return OM.Lookups.Instance();
            }
        }

        #endregion

        #region Find Dialog Properties
        protected override Form FindForm
        {
            get
            {
                // The find form is created lazily and reused while it stays open.
                if (_FindForm == null)
                {
                    _FindForm = new FindDrivewayForm((BuiltinMapLayer)this.ModuleLayer, this._Settings.FindFeatureFormSettings); //Create a floating find feature form
                    // Clearing the field on close makes the next access to FindForm build a new
                    // form instead of returning a closed, disposed one.
                    _FindForm.FormClosed += (sender, e) => this._FindForm = null;  // Event that signals that the find form has been closed
                }
                return _FindForm;
            }
        }
        #endregion

        #region Module Interface Properties
        //Property used when we are trying to find what module manager
        //implements an interface
        public override RoadsoftModuleType ImplementsModule()
        {
            return RoadsoftModuleType.Driveway;
        }

        //What name should be given to this module
        public override string Name
        {
            [DebuggerStepThrough]
            get { return "Driveway Module"; }
        }

        /// <summary>
        /// Module Settings
        /// </summary>
        public override IModuleSettings Settings
        {
            [DebuggerStepThrough]
            get { return _Settings; }
        }

        /// <summary>
        /// True here enables the base class's data interface support, which the "Open Driveway Data
        /// Interface..." menu item opens through ShowDataInterface.
        /// </summary>
        public override bool SupportsDataInterface => true;

        #endregion

        #region Driveway manager properties

        /// <summary>
        /// Pass-through to the default values held inside the module settings; AddNewDriveway reads
        /// UseDrivewayDefaults from it and applies the defaults to each new driveway.
        /// </summary>
        public DrivewayDefaultSettings DrivewayDefaultSettings { [DebuggerStepThrough] get { return _Settings.DrivewayDefaultSettings; } }


        #endregion

        #endregion

        #region Events

        #region Form Events

        private void docsMenu_Click(object sender, EventArgs e)
        {
            try
            {
                // Groups the module's stored files by FSID and keeps the first of each group, so
                // that each stored document is listed once; for example files with FSIDs 5, 5 and
                // 7 give two entries, the first FSID 5 file and the FSID 7 file.
                List<IFileStoreFile> files = ((FileStoreManager)this.FileManager).GetFiles(RoadsoftModuleType.Driveway).GroupBy(q => q.FSID).Select(ret => ret.First()).ToList();
                using (DocAssetInfoForm dlg = new DocAssetInfoForm(files, (FileStoreManager)this.FileManager, this.ViewManager, RoadsoftModuleType.Driveway, RoadsoftLayerType.Driveway))
                {
                    dlg.ShowDialog(this.HostingForm);
                }
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this.HostingForm);
            }
        }

        /// <summary>
        /// Adds a new driveway, provided the user has write rights and the active layer
        /// is either the road layer or the driveway layer
        /// </summary>
        /// <param name="sender">The item that was clicked by the user</param>
        /// <param name="e">Any arguments that were passed with the particular event - not used in this case</param>
        private void AddFeatureMenu_Click(object sender, EventArgs e)
        {
            try
            {
                // Only clonable menu items trigger an add here; a click from any other sender is
                // ignored silently.
                if (!(sender is ClonableToolStripMenuItem))
                {
                    return;
                }

                // Permission is checked again at click time, and not only through the menu's
                // Enabled state, because anything short of ReadWrite must not create a record.
                if (CoreUtils.GlobalUserInfo[RoadsoftModuleType.Driveway] != ModulePermissions.ReadWrite)
                {
                    MessageBox.Show(HostingForm, "You do not have sufficient rights to add features to the Driveway Layer.", "Insufficient Permissions", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;
                }

                // The active layer must be either the road layer or the layer mapped to the
                // driveway module; with any other active layer the user is told why and nothing is
                // added.
                if ((LookupValue)this.ViewManager.CurrentView.ActiveLayer.RSLayerType != RoadsoftLayerType.Road &&  //Allow adding of a Driveway when in the officialLayer or the Driveway layer
                (LookupValue)this.ViewManager.CurrentView.ActiveLayer.RSLayerType != VELVATEC.Roadsoft.Shared.SharedUtils.GetLayerForModule(RoadsoftModuleType.Driveway))
                {
                    MessageBox.Show(HostingForm, "To add a Driveway, your Active Layer must either be the Road Layer or the Driveway Layer.", "Unable to add Driveway", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;
                }

                //Make sure we have a layer and that we can place a driveway
                if (this.ModuleLayer == null)
                {
                    // Attempts to load the driveway layer on demand; the result is checked again
                    // just below, because loading may still leave no usable layer.
                    this.SneakyLoadLayer();
                }

                RSMapLayer _driveway = this.ModuleLayer;
                // A layer that is being disposed or has been disposed is treated the same as a
                // missing one, because AddNewDriveway writes a shape into it.
                if (_driveway == null || _driveway.IsDisposing || _driveway.IsDisposed)
                {
                    MessageBox.Show(this.HostingForm, "Cannot add Driveway...unable to load Driveway Layer to Map Viewer.", "Cannot Add Driveway", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }

                AddNewDriveway();
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this.HostingForm);
            }
            finally //NOTE: if you REMOVE this, make sure cursor returns to Arrow/Normal
            {
                // Resets the cursor even when an earlier check returned or an exception was shown,
                // so the host window never stays in a busy state.
                this.HostingForm.Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Raised by the dock window when the user asks for a new point there; it runs the same add
        /// path as the menu but skips the permission and active-layer checks.
        /// </summary>
        private void _DrivewayModuleDockParent_AddNewPointEvent(PointEventArgs e)
        {
            try
            {
                this.AddNewDriveway();
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this.HostingForm);
            }
        }

        private void reportsMenu_Click(object sender, EventArgs e)
        {
            this.ShowReportsForm();
        }

        private void _RebuildShapes_Click(object sender, System.EventArgs e)
        {
            // Anything other than an explicit Yes cancels; a confirmed rebuild always runs in
            // partial mode.
            if (MessageBox.Show(this.HostingForm, "Rebuild Driveway Shapes?", "Rebuild Driveway Shapes", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) !=
                DialogResult.Yes)
            {
                return;
            }

            RebuildShapes(true);
        }

        private void _DrivewayModuleDockParent_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Unsubscribes every handler attached in Show so the closed window holds no references
            // back to this manager, then clears the field so Show creates a new window next time.
            _DrivewayModuleDockParent.FormClosed -= this._DrivewayModuleDockParent_FormClosed;
            _DrivewayModuleDockParent.AddNewPointEvent -= this._DrivewayModuleDockParent_AddNewPointEvent;
            _DrivewayModuleDockParent.EditPointEvent -= this._DrivewayModuleDockParent_EditPointEvent;
            _DrivewayModuleDockParent.PrintRequested -= this._DrivewayModuleDockParent_PrintRequested;
            _DrivewayModuleDockParent = null;
        }
        #region reset module settings

        private void _ResetModuleDockPanelSettingsMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                // Passes whether the dock window is currently open, so the reset can take that
                // window into account.
                this.ResetDockWindowState(_DrivewayModuleDockParent != null);
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this.HostingForm);
            }
        }

        private void _ResetModuleSettings_Click(object sender, EventArgs e)
        {
            try
            {
                // Same open-window flag as the dock reset, plus the live settings object and
                // module type whose stored settings are reset.
                this.ResetModuleSettings(_DrivewayModuleDockParent != null, this.Settings as DrivewayModuleSettings, RoadsoftModuleType.Driveway);
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this.HostingForm);
            }
        }

        #endregion
        #endregion

        #endregion

        /// <summary>
        /// Set only while the dock window is open; Show creates it, and its FormClosed handler sets
        /// it back to null.
        /// </summary>
        private DrivewayModuleDockParent _DrivewayModuleDockParent;
        private DrivewayModuleSettings _Settings;

        /// <summary>
        /// Lets the user place a point on the map, saves a new driveway record from it, draws its
        /// shape and opens it in the dock window; all errors are shown, not rethrown.
        /// </summary>
        private void AddNewDriveway()
        {
            try
            {
                ReferencedPoint newRefPoint = null;
                DRAROVEL_Shape newShape = null;
                double longitude = 0.0;
                double latitude = 0.0;
                bool isGPS = false;

                // A null result means no point was produced, so nothing is saved and no shape is
                // drawn.
                MapPointEditData resultData = MapPointEdit.AddPoint(this.ViewManager, RoadsoftLayerType.Driveway);
                if (resultData == null)
                {
                    return;
                }

                newRefPoint = resultData.LinearReferenceData;
                newShape = resultData.NewShape.CreateCopy();
                isGPS = resultData.IsGPSLocated;
                // Coordinates are taken only for GPS-placed points; otherwise latitude and
                // longitude stay 0.0 and are stored as 0.
                if (isGPS)
                {
                    longitude = resultData.GPSLongitude;
                    latitude = resultData.GPSLatitude;
                }

                //Create a new driveway
                int newDrivewayID = 0;

                // Side is narrowed to short and the coordinates are converted to decimal to match
                // the constructor's parameters.
                OM.Driveway newlyAddedDriveway = new OM.Driveway(newRefPoint.PR.PRNo, newRefPoint.Milepoint, newRefPoint.ReferenceMiles,
                                                                                 newRefPoint.PtID, newRefPoint.FWSegID, (short)newRefPoint.Side, isGPS, (decimal)latitude, (decimal)longitude);
                                                                                  

                // When UseDrivewayDefaults is set, the stored default values are applied to the
                // new record before its first save.
                if (DrivewayDefaultSettings.UseDrivewayDefaults)
                {
                    DrivewayDefaultSettings.Apply(newlyAddedDriveway, true);
                }

                // The record must be saved before the shape is added, because the shape is keyed
                // by the ID that only exists after the save.
                newlyAddedDriveway.Save();

                newDrivewayID = newlyAddedDriveway.ID;

                // The driveway row is already saved when this block runs, so a failure here leaves
                // a saved record without a shape; the inner exception is wrapped with a message
                // and then shown by the outer catch.
                try
                {
                    //Add the new feature to the Driveway layer
                    ((BuiltinMapLayer)this.ModuleLayer).AddOrEditShape(newShape, newDrivewayID, "Undefined");

                    // Makes the driveway layer active, so the new feature is on the layer that
                    // Show checks for a selection.
                    this.ViewManager.CurrentView.ActiveLayer = this.ModuleLayer;

                    //Make a new ModuleInfo object to pass to this modulemanager again. The ModuleInfo object allows us to show data about the new driveway immediately once
                    //it has been created
                    ModuleInfo moduleInfo = new ModuleInfo(newDrivewayID, newRefPoint.PR.PRNo);

                    //Show the driveway Module Form and information about the new driveway
                    this.Show(moduleInfo);
                }
                catch (Exception ex)
                {
                    throw new InvalidOperationException("Error saving new Driveway. Driveway not saved.", ex);
                }
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this.HostingForm);
            }
        }

        /// <summary>
        /// Only closes the dock window when one is open; the find form is not closed here.
        /// </summary>
        public override void Close()
        {
            if (_DrivewayModuleDockParent != null)
            {
                _DrivewayModuleDockParent.Close();
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Repeated or re-entrant disposal returns here without calling base.Dispose, so
                // the teardown runs at most once.
                if (this.IsDisposed == true || this.IsDisposing == true)
                {
                    return;
                }

                // Installs a lock object only when none exists yet, so callers that race here all
                // end up locking the same object.
                System.Threading.Interlocked.CompareExchange(ref this._DisposeLock, new Object(), null);
                lock (this._DisposeLock)
                {
                    // IsDisposing stays true while OnDisposing runs, so code such as the layer
                    // check in AddFeatureMenu_Click can see that disposal is in progress.
                    this.IsDisposing = true;
                    this.OnDisposing();
                    this.IsDisposing = false;
                }
            }
            base.Dispose(disposing);
        }
        /// <summary>
        /// Moves an existing driveway: the stored location is given to the map editor as the
        /// starting point, then the record and its shape are updated in place under the same ID.
        /// </summary>
        private void EditDrivewayLocation(int drivewayID)
        {
            try
            {
                DrivewayLocation loc = new DrivewayLocation(drivewayID);

                // Rebuilds the stored linear reference as a ReferencedPoint so the map editor can
                // start from the current position.
                ReferencedPoint oldRefPoint = new ReferencedPoint(
                      loc.UID, loc.PR, loc.RSside, loc.PtID, loc.ReferenceMiles,
                      loc.Milepoint, loc.FrameworkSegmentID, loc.FrameworkSegmentID, 0, 0);

                ReferencedPoint newRefPoint = null;
                DRAROVEL_Shape newShape = null;
                double longitude = 0.0;
                double latitude = 0.0;
                bool isGPS = false;

                // A null result means the move produced nothing, and the saved location is left
                // unchanged.
                MapPointEditData resultData = MapPointEdit.EditPoint(this.ViewManager, oldRefPoint, loc.IsGPS, (double)loc.Longitude, (double)loc.Latitude, RoadsoftLayerType.Driveway);
                if (resultData == null)
                {
                    return;
                }

                newRefPoint = resultData.LinearReferenceData;
                newShape = resultData.NewShape.CreateCopy();
                isGPS = resultData.IsGPSLocated;
                // As when adding, a point that is not GPS-located overwrites any earlier
                // coordinates with 0.
                if (isGPS)
                {
                    longitude = resultData.GPSLongitude;
                    latitude = resultData.GPSLatitude;
                }

                //Update the Driveway's info with the new info
                OM.Driveway driveway = new OM.Driveway(loc);
                driveway.PR = (PR)newRefPoint.PR.PRNo;
                driveway.Milepoint = newRefPoint.Milepoint;
                driveway.ReferenceMiles = newRefPoint.ReferenceMiles;
                driveway.PtID = newRefPoint.PtID;
                driveway.FrameworkSegmentID = newRefPoint.FWSegID;
                driveway.RSside = newRefPoint.Side;
                driveway.IsGPS = isGPS;
                driveway.Latitude = (decimal)latitude;
                driveway.Longitude = (decimal)longitude;


                driveway.Save();

                try
                {
                    //Update the shape stored in the Driveway layer
                    DRAROVEL_Shape oldShape = this.ModuleLayer.GetShape(loc.UID);

                    ((BuiltinMapLayer)this.ModuleLayer).AddOrEditShape(newShape, drivewayID, loc.UID, oldShape.GetField("Label").ToSafeString());

                    ModuleInfo moduleInfo = new ModuleInfo(drivewayID, newRefPoint.PR.PRNo);
                    // This method is reached through the dock window's EditPointEvent, so the
                    // window exists here and is refreshed to show the moved driveway.
                    _DrivewayModuleDockParent.SetCurrentModuleInfo(moduleInfo);
                }
                catch (Exception ex)
                {
                    throw new InvalidOperationException("Error saving new Driveway. Driveway not saved.", ex);
                }
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, HostingForm);
            }
        }

        /// <summary>
        /// Returns the menu items grouped by host menu type. Each MenuType key is added exactly
        /// once, because Dictionary.Add throws on a duplicate key.
        /// </summary>
        protected override Dictionary<MenuType, List<ToolStripItem>> GenerateMenus()
        {
            Dictionary<MenuType, List<ToolStripItem>> mappedMenus = new Dictionary<MenuType, List<ToolStripItem>>();

            // Items that change data are enabled only with ReadWrite permission; read access is
            // enough for reporting.
            bool hasWrite = CoreUtils.GlobalUserInfo[RoadsoftModuleType.Driveway] == ModulePermissions.ReadWrite;

            Image iconImage = Resources.DrivewayIcon16.ToBitmap();

            #region Tools Menu

            List<ToolStripItem> toolsMenuItems = new List<ToolStripItem>();

            ClonableToolStripMenuItem addNewMenuItem = new ClonableToolStripMenuItem("Add Driveway...", iconImage, this.AddFeatureMenu_Click);
            addNewMenuItem.Enabled = CoreUtils.GlobalUserInfo[RoadsoftModuleType.Driveway] == ModulePermissions.ReadWrite;

            toolsMenuItems.Add(addNewMenuItem);

            mappedMenus.Add(MenuType.Process, toolsMenuItems);
            #endregion

            #region Edit Menu
            // A WinForms ToolStripItem can have only one owner, so the Edit menu gets a clone
            // instead of the same instance that sits in the Process list.
            List<ToolStripItem> editMenuItems = new List<ToolStripItem>(new ToolStripItem[] { addNewMenuItem.Clone() });

            mappedMenus.Add(MenuType.Edit, editMenuItems);

            #endregion

            #region Reports Menu

            ClonableToolStripMenuItem drivewayDataInterface =
                new ClonableToolStripMenuItem("Open Driveway Data Interface...",
                                              CoreResources.DataInterfaceImage);
            // The data interface item and the custom-fields item are built here but placed under
            // the Window menu's "Driveway Management" submenu further down.
            drivewayDataInterface.Click += (s, e) => this.ShowDataInterface();

            ClonableToolStripMenuItem showCustomFields =
                new ClonableToolStripMenuItem("Custom Fields Multi-edit...",
                                              CoreResources.DocumentsImage);
            showCustomFields.Enabled = hasWrite;
            showCustomFields.Click += (s, e) => this.ShowCustomFieldsMultiEdit();

            List<ToolStripItem> reportsMenuItems = new List<ToolStripItem>();

            ClonableToolStripMenuItem debrisReport = new ClonableToolStripMenuItem("Driveway Reporting...",
                                                                  (Image)Resources.driveway_report, this.reportsMenu_Click, RoadsoftModuleType.Driveway.ToString());
            // Reporting is enabled for every permission level except None.
            debrisReport.Enabled = CoreUtils.GlobalUserInfo[RoadsoftModuleType.Driveway] != ModulePermissions.None;

            reportsMenuItems.Add(debrisReport);

            mappedMenus.Add(MenuType.Evaluations, reportsMenuItems);

            #endregion

            #region Synch Menu

            List<ToolStripItem> actionsMenuItems = new List<ToolStripItem>();
            ClonableToolStripMenuItem drivewayMenu = new ClonableToolStripMenuItem("Driveway", Resources.DrivewayIcon16.ToBitmap());

            // Build the driveway main menu
            ClonableToolStripMenuItem rebuildMenu = new ClonableToolStripMenuItem("Rebuild Driveway Shapes...", null, this._RebuildShapes_Click);
            rebuildMenu.Enabled = hasWrite;
            // A clone of the rebuild item is placed under the "Driveway" submenu; the item itself
            // is not added to any menu.
            drivewayMenu.DropDownItems.Add(rebuildMenu.Clone());

            actionsMenuItems.Add(drivewayMenu);

            mappedMenus.Add(MenuType.Actions, actionsMenuItems);

            #endregion

            #region Window Menu
            List<ToolStripItem> windowMenuItems = new List<ToolStripItem>();
            ClonableToolStripMenuItem docsMenu = new ClonableToolStripMenuItem("Attached Documents", CoreResources.DocumentsImage,
                                                              this.docsMenu_Click); //Should these be limited based on Write Permission? No. Some tech staff, or consVeh inspectors might be able to fill these out.

            ClonableToolStripMenuItem drivewayManagementMenu = new ClonableToolStripMenuItem("Driveway Management", iconImage,
                  new ToolStripItem[] { drivewayDataInterface, showCustomFields, new ToolStripSeparator(), docsMenu });

            windowMenuItems.Add(drivewayManagementMenu);

            mappedMenus.Add(MenuType.Window, windowMenuItems);
            #endregion

            #region Settings menus

            ClonableToolStripMenuItem resetDockPanelSettings = new ClonableToolStripMenuItem("Reset Driveway Module Dock Window Layout...", Shared.Properties.Resources.arrow_refresh,
                this._ResetModuleDockPanelSettingsMenuItem_Click);

            ClonableToolStripMenuItem resetModuleSettings = new ClonableToolStripMenuItem("Reset Driveway Module Settings...", Shared.Properties.Resources.arrow_refresh,
               this._ResetModuleSettings_Click);

            // The dock layout reset goes under ModuleSettings and the full settings reset under
            // Settings, and each list holds a clone of its item.
            List<ToolStripItem> settingsDDMenu = new List<ToolStripItem>(new ToolStripItem[] { resetDockPanelSettings.Clone() });  //Only allow the dock window to be reset under the general settings
            mappedMenus.Add(MenuType.ModuleSettings, settingsDDMenu);
            List<ToolStripItem> resetModuleDDMenu = new List<ToolStripItem>(new ToolStripItem[] { resetModuleSettings.Clone() });
            mappedMenus.Add(MenuType.Settings, resetModuleDDMenu);
            #endregion Settings menus

            return mappedMenus;
        }

        public override void Initialize(ViewManager viewManager)
        {
            // The base initialization runs first; after it the driveway data access layer and the
            // custom-field context are set up, and those must be in place before the report engine
            // and filter builder use them.
            base.Initialize(viewManager);

            //Set up the DAL
            OM.DAL.OMDAL = new DrivewaySQLServerDataAccessLayer();

            // The custom-fields app is initialized with the user's connection before its DBContext
            // is read on the following lines.
            DrivewayCustomFieldsApp.Initialize(CoreUtils.GlobalUserInfo.ConnectionInfo);

            DBContextManager dbContextManager = new DBContextManager(DrivewayCustomFieldsApp.DBContext, SQLLanguageService.TSQL);

            // Reads ReportFormSettings from _Settings, so the settings must already be loaded when
            // this runs.
            base.ReportEngine = new DrivewayReportEngine(this._Settings.ReportFormSettings);

            // Gives the filter builder the driveway custom-field set, so filters can include
            // custom fields.
            base.FilterBuilder.CustomFieldsDBSet = (CustomFieldsDBSet)DrivewayCustomFieldsApp.DBContext.DrivewayCustomFields.CustomFieldHelper.CustomFieldsDBSet;
        }

        protected override void InitializeSettings()
        {
            // Each settings object is loaded from the database on its own; a null result means
            // none was saved, and the defaults are used in its place.
            DrivewayModuleSettings dms = (DrivewayModuleSettings)ModuleSettingsBase.LoadFromDatabase(RoadsoftModuleType.Driveway, typeof(DrivewayModuleSettings));
            DrivewayDefaultSettings dds = (DrivewayDefaultSettings)ModuleSettingsBase.LoadFromDatabase(RoadsoftModuleType.Driveway, typeof(DrivewayDefaultSettings));
            if (dms == null)
            {
                Trace.WriteLine("Initializing settings to their default state.", typeof(DrivewayModuleManager).Name);
                this._Settings = new DrivewayModuleSettings();
            }
            else
            {
                Trace.WriteLine("Initializing settings to their saved state.", typeof(DrivewayModuleManager).Name);

                this._Settings = dms;
                // Saved settings go through checkSettingsUpdate before use, which new default
                // settings skip.
                this._Settings.checkSettingsUpdate();
            }
            if (dds == null)
            {
                Trace.WriteLine("Initializing settings to their default state.", typeof(DrivewayModuleManager).Name);
                this._Settings.DrivewayDefaultSettings = this._Settings.DrivewayDefaultSettings;
                
            }
            else
            {
                Trace.WriteLine("Initializing settings to their saved state.", typeof(DrivewayModuleManager).Name);
                this._Settings.DrivewayDefaultSettings = dds;
            }

            // Both settings objects are initialized with this manager only after
            // DrivewayDefaultSettings has been attached to the module settings.
            this._Settings.Initialize(this, RoadsoftModuleType.Driveway);

            this._Settings.DrivewayDefaultSettings.Initialize(this, RoadsoftModuleType.Driveway);
        }

        protected override void InstantiateFilterBuilder()
        {
            this.FilterBuilder = new DrivewayFilterBuilder();
        }

        public override bool IsModuleOpen()
        {
            // Always reports closed, even while the dock window is open.
            return false; //We don't have a Module Form
        }

        public override void SetCurrentModuleInfo(ModuleInfo info)
        {
            //We don't have a form, so we can't display information based on an info packet
        }

        public override void Show()
        {
            // Opening without arguments shows the dock window without choosing a particular
            // driveway.
            this.Show(null);
        }

        public override void Show(object args)
        {
            // When the layer cannot be loaded, Show returns without any message.
            if (this.ModuleLayer == null)
            {
                this.SneakyLoadLayer();

                if (this.ModuleLayer == null)
                {
                    return;
                }
            }

            ModuleInfo info = null;
            // The type test is exact, so only an argument whose runtime type is ModuleInfo itself
            // is used; anything else is treated like null.
            if (args != null && args.GetType() == typeof(ModuleInfo))
            {
                info = (ModuleInfo)args; //Cast the argument to module info
            }

            //Make sure there is a selection in the Driveway layer
            if (this.ViewManager.CurrentView.MapLayers[RoadsoftLayerType.Driveway].IsSelectionEmpty)
            {
                MessageBox.Show(this.HostingForm, "Please select a Driveway to view in the Module.", "No selection found.", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }

            // At most one dock window is kept: the first call creates it and subscribes its
            // events, and later calls only update the shown driveway and bring it forward.
            if (_DrivewayModuleDockParent == null)
            {
                _DrivewayModuleDockParent = new DrivewayModuleDockParent(this, this.ViewManager, this._Settings, info);
                _DrivewayModuleDockParent.FormClosed += _DrivewayModuleDockParent_FormClosed;
                _DrivewayModuleDockParent.AddNewPointEvent += _DrivewayModuleDockParent_AddNewPointEvent;
                _DrivewayModuleDockParent.EditPointEvent += _DrivewayModuleDockParent_EditPointEvent;
                _DrivewayModuleDockParent.PrintRequested += _DrivewayModuleDockParent_PrintRequested;
                this.ShowForm(_DrivewayModuleDockParent);


            }
            else
            {
                // Without info the open window keeps whatever driveway it already shows.
                if (info != null)
                {
                    _DrivewayModuleDockParent.SetCurrentModuleInfo(info);
                }

                _DrivewayModuleDockParent.Show();
            }
        }

        /// <summary>
        /// Forwards the dock window's move request with the driveway ID carried in the event.
        /// </summary>
        private void _DrivewayModuleDockParent_EditPointEvent(PointEventArgs e)
        {
            try
            {
                this.EditDrivewayLocation(e.ID);
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this.HostingForm);
            }
        }

        private void _DrivewayModuleDockParent_PrintRequested(PrintRequestedEventArgs e)
        {
            try
            {
                ((DrivewayReportEngine)this.ReportEngine).SetPrintScreenData(e.Table);

                // Selects the "PrintDriveway" report with a cover sheet; this replaces any Options
                // set earlier on the shared engine.
                this.ReportEngine.Options = new ReportEngineOptions()
                {
                    ReportID = "PrintDriveway",
                    IncludeCoverSheet = true
                };

                using (ReportEngineReportViewerForm dlg = new ReportEngineReportViewerForm(this.ReportEngine))
                {
                    dlg.ShowDialog(this.HostingForm);
                }
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this.HostingForm);
            }
        }

        public void ShowCustomFieldsMultiEdit()
        {
            try
            {
                var dbModel = new DrivewayCustomFieldsAddOn();

                // With no custom columns defined there is nothing to edit, so the user is told
                // this and no dialog opens.
                if (!dbModel.CustomData.CustomColumns.Any())
                {
                    System.Windows.Forms.MessageBox.Show("No Custom Fields are defined.", "Undefined", MessageBoxButtons.OK);
                    return;
                }


                // Builds a property model from the add-on type and binds it to the loaded custom
                // field values, so the dialog edits those values.
                DynamicPropertyListBase model = typeof(DrivewayCustomFieldsAddOn).BuildModelForView(true, "", "Custom Fields");
                model.InstanceProperties = dbModel.CustomData.CustomFields;

                var dlg = new CustomFieldsMultiEditForm(this, model, dbModel, "Driveway");

                dlg.StartPosition = FormStartPosition.CenterScreen;

                dlg.ShowDialog();
            }
            catch (Exception ex)
            {
                // Errors here are shown without an owner form, unlike the other handlers in this
                // class.
                CommonUtils.DisplayException(ex);
            }
        }

        /// <summary>
        /// Rebuilds driveway shapes inside a progress dialog and returns whether the rebuild
        /// finished; the legend is reapplied only after a successful rebuild.
        /// </summary>
        private bool RebuildShapes(bool Partial)
        {
            // Captured by the delegate; it stays false if an exception is shown or if the partial
            // query returns no rows.
            bool success = false;
            using (LongProcessRunnerForm rebuildProgress = new LongProcessRunnerForm(() =>
            {
                try
                {
                    if (Partial == true)
                    {
                        // Selects driveways whose MP equals the BMP or EMP of their framework
                        // segment; for example, with BMP 1.20 and EMP 1.85, a driveway at MP 1.85
                        // is rebuilt and one at MP 1.50 is not.
                        const string sql = @"SELECT d.ID FROM dbo.Driveway d
                                 INNER JOIN RSUser.TTK_FWSeg_FEA fwfea ON fwfea.ID = d.FWSegID
                                 WHERE d.MP = fwfea.BMP OR d.MP=fwfea.EMP
                                 ORDER BY d.FWSegID ";

                        using (DataTable facilityTable = DALUtils.Inline.GetDataTable(CoreUtils.GlobalUserInfo.ConnectionInfo, sql))
                        {
                            // With no matching rows the delegate returns before setting success,
                            // so no shapes are created and the legend step below is skipped.
                            if (facilityTable.Rows.Count == 0)
                            {
                                return;
                            }
                            ShapeCreator sc = new ShapeCreator();
                            sc.CreateDrivewayShapes(ViewManager.CurrentFrameworkVersionInfo.Projection, facilityTable);
                        }

                        success = true;
                        return;
                    }
                    // Full rebuild: a null table is passed in place of a list of driveway IDs.
                    ShapeCreator ss = new ShapeCreator();
                    ss.CreateDrivewayShapes(ViewManager.CurrentFrameworkVersionInfo.Projection, null);
                    success = true;
                }
                catch (Exception ex)
                {
                    CommonUtils.DisplayException(ex, this.HostingForm);
                }

            }, "Rebuilding Driveway Shapes..."))
            {
                // Shows the wait cursor for as long as the modal progress dialog is open.
                this.HostingForm.Cursor = Cursors.WaitCursor;
                rebuildProgress.ShowDialog(this.HostingForm);
                this.HostingForm.Cursor = Cursors.Default;

                //Reapply the legend fields
                if (success && this.ModuleLayer != null)
                {
                    BuiltinMapLayer module = (BuiltinMapLayer)this.ModuleLayer;
                    // Reapplies the legend fields to the layer's feature table and then redraws
                    // the layer, and only when the rebuild succeeded and the layer is loaded.
                    module.RSLegendManager.ReapplyLegendFieldsToLayer(module.UserFeatureTableName);

                    this.ModuleLayer.Update();
                }
            }

            return success;
        }
    }
}
