/*
 * Runs one map-layer asset module for the entity type T. It ties together a shape DB set, a map
 * layer, a dock form, a data manager, settings, and the report and filter builders, and keeps one
 * current entity in step across them. A selection can arrive from three sources: the shared module
 * selection manager, the DB set's shape selection events, or the data manager's feature changes.
 * Each ends in the CurrentModuleSelection setter, which rebinds the dock form and pushes the PR
 * number and feature ID to the data manager unless _SilenceMiniMapPopulation is set. Initialize
 * loads settings and the report engine, and Show relies on those settings and on the map layer
 * bound from the view. Closing the dock form clears the selection, drops the data manager and
 * form, and saves settings.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.Common;
using System.Data.Entity;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using System.Resources;
using System.Windows.Forms;
using DALRINOR.Entity.Storage;
using DALRINOR.Common.DB.PCL;
using DALRINOR.Common;
using DALRINOR.Common.DB.PCL.CustomFields;
using DALRINOR.Common.Extensions.PCL;
using DALRINOR.Common.Utils;
using DALRINOR.MapComponent;
using DALRINOR.Roadsoft.Shared.PCL;
using DALRINOR.Roadsoft.Shared.PCL.Enums;
using DALRINOR.Roadsoft.Shared.PCL.EntityMirroring;
using VELVATEC.Common.DB;
using VELVATEC.Roadsoft.Shared;
using DALRINOR.ExceptionHandling.WinForms;
using DALRINOR.WinForms.Controls;
using LorlaRel.RENNORIX;
using VELVATEC.Roadsoft.Shared.FileStore;

namespace VELVATEC.Roadsoft.Core.EntityMirroring
{
    /// <summary>
    ///     Module manager for an entity mirrored RoadSoft asset layer.
    /// </summary>
    public sealed class EntityMirrorRoadsoftModuleManager<T> : EntityMirrorRoadsoftModuleManager, IModuleGapFillingInterface<T>, IModuleSelection<T>
        where T : MirrorableShapeBaseModel<T>, IMirrorableShapeEntity, new()
    {
        /// <summary>
        /// Raised by OnCurrentModuleSelectionChanged after every assignment to
        /// CurrentModuleSelection, including null and a reassignment of the same entity.
        /// </summary>
        public event EventHandler CurrentModuleSelectionChanged;
        #region Internal Properties
        /// <summary>
        /// Reads the user's permission for this module from the global user info on each access;
        /// nothing is cached.
        /// </summary>
        internal ModulePermissions Permissions
        {
            get { return CoreUtils.GlobalUserInfo[_Module]; }
        }

        /// <summary>
        /// Shared by this manager, its data manager, the find form and the report manager, so they
        /// all read the same shapes.
        /// </summary>
        internal RoadsoftShapeDBSet<T> ShapeDBSet
        {
            get { return _DBSet; }
        }

        /// <summary>
        /// Asset actions passed to the constructor; GenerateMenus adds only those whose ParentMenu
        /// is ADD_BUILTIN_POPULAR_MENU, and a null list adds none.
        /// </summary>
        private List<AssetAction> _MenuItems { get; set; }
        #endregion
        #region Properties

        public override IMirrorableShapeEntity CurrentSelection
        {
            get { return CurrentModuleSelection; }
        }

        public T CurrentModuleSelection
        {
            get { return _CurrentModuleSelection; }
            // The new value is stored first, then the form and data manager are updated, then
            // listeners are notified, and the old entity is disposed last, so every handler
            // already sees the new selection before the replaced one is released.
            private set
            {
                var oldSelect = _CurrentModuleSelection;
                _CurrentModuleSelection = value;
                // Assigning null skips the form binding and the data manager update, but still
                // raises PropertyChanged and CurrentModuleSelectionChanged.
                if (ModuleDockParent != null && _CurrentModuleSelection != null)
                {
                    ModuleDockParent.BindingContext = _CurrentModuleSelection;
                    // Show, EditAssetLocation and PropagateCustomFieldChanges set this flag while
                    // they change the selection, then push the PR number and feature themselves,
                    // so the data manager is updated once instead of on each intermediate
                    // assignment.
                    if (!_SilenceMiniMapPopulation)
                    {
                        // In every place in this class, LastBuildPRNo is set before
                        // UpdateCurrentFeature is called, so the PR number is in place when the
                        // feature is updated.
                        DataManager.LastBuildPRNo = EntityMirrorHelpers.GetPRNo(_DBSet.ShapeLayer.LinearReferenceType, _CurrentModuleSelection);
                        DataManager.UpdateCurrentFeature(_CurrentModuleSelection.ID);
                    }
                }
                OnPropertyChanged("CurrentModuleSelection");
                OnCurrentModuleSelectionChanged();
                // Compared by reference; reassigning the same instance must not dispose the entity
                // that is still current.
                if (oldSelect != null && oldSelect != value) oldSelect.Dispose();
            }
        }

        public override int CurrentModuleSelectionUID
        {
            // -1 means no entity is selected.
            get { return CurrentModuleSelection?.UID ?? -1; }
        }

        public LinearReferenceType LinearReferenceType
        {
            get { return _DBSet.ShapeLayer.LinearReferenceType; }
        }

        /// <summary>
        ///     The name of the module.
        /// </summary>
        public override string Name
        {
            get { return _Module.Name; }
        }

        public LinearReferenceOffsetOption OffsetOptions
        {
            get { return _DBSet.ShapeLayer.OffsetOptions; }
        }

        /// <summary>
        ///     The bitmap being used for the module
        /// </summary>
        public override Bitmap ModuleBitmap
        {
            get
            {
                // Built on first read and then cached. A later UserIcon change does not refresh
                // this bitmap; the constructor's listener updates menu images straight from the
                // icon bytes instead.
                if (_ModuleBitmap == null)
                {
                    // A non-empty user icon wins; otherwise the resource named by the shape
                    // layer's ImageSource is used. Either source must be a byte array for the cast
                    // below.
                    object obj = (DBSet.RoadsoftModuleType.UserIcon != null && !DBSet.RoadsoftModuleType.UserIcon.IsEmpty()) ? DBSet.RoadsoftModuleType.UserIcon : _ResourceManager.GetObject(_DBSet.ShapeLayer.ImageSource);
                    // all modules must have an icon because we put the icon into the modules menu under the map layer menu item
                    if (obj != null)
                    {
                        using (MemoryStream byteStream = new MemoryStream((byte[])obj))
                        {
                            _ModuleBitmap = (Bitmap)Image.FromStream(byteStream);
                        }
                    }
                }

                // Null when neither source yields an object.
                return _ModuleBitmap;
            }
        }

        /// <summary>
        ///     Returns the layer type for the module
        /// </summary>
        public override RoadsoftLayerType RSLayerType
        {
            get { return _RSLayerType; }
        }

        /// <summary>
        ///     Returns the settings for the module
        /// </summary>
        public IRoadsoftModuleSettings ModuleSettings
        {
            get { return _Settings; }
        }

        public override IModuleSettings Settings
        {
            get { return _Settings; }
        }

        protected override Form FindForm
        {
            get
            {
                // Created on first read and bound to this layer in the view that is current at
                // that time; clearing the field on close makes the next read build a fresh form.
                if (_FindForm == null)
                {
                    _FindForm = new EntityMirrorFindForm<T>(_DBSet, (BuiltinMapLayer)ViewManager.CurrentView.MapLayers[RSLayerType], new FindFeatureSettings());
                    _FindForm.FormClosed += (sender, args) => { _FindForm = null; };
                }
                return _FindForm;
            }
        }

        public EntityMirrorMapLayer<T> CurrentMapLayer
        {
            get { return _MapLayer; }
            // The settings are detached from the old layer and attached to the new one, so only
            // the layer currently bound holds this module's settings.
            private set
            {
                if (_MapLayer != null)
                {
                    _MapLayer.Settings = null;
                }
                _MapLayer = value;
                if (_MapLayer != null)
                {
                    _MapLayer.Settings = _Settings;
                }
            }
        }

        private EntityMirrorRoadsoftDataManager<T> DataManager
        {
            // Created lazily and bound to the current MapLayer; after CloseModuleCleanup sets it
            // to null, the next read builds a new one.
            get
            {
                if (_DataManager == null)
                {
                    // Assigned through the property rather than the field so the setter subscribes
                    // to CurrentFeatureIDChanged.
                    DataManager = new EntityMirrorRoadsoftDataManager<T>(ShapeDBSet, (BuiltinMapLayer)MapLayer, this);
                }
                return _DataManager;
            }
            // Unhooks the old instance before taking the new one, so a replaced data manager no
            // longer drives selection changes here.
            set
            {
                if (_DataManager != null)
                {
                    _DataManager.CurrentFeatureIDChanged -= _DataManager_CurrentFeatureIDChanged;
                }
                _DataManager = value;
                if (_DataManager != null)
                {
                    _DataManager.CurrentFeatureIDChanged += _DataManager_CurrentFeatureIDChanged;
                }
            }
        }

        public override EntityMirrorModuleDockParentForm ModuleDockParent
        {
            get { return _ModuleDockParent; }
            // Replacing the form disposes the helpers and editor bound to the old form and removes
            // its handlers before disposing it. A non-null form then gets a fresh helper, editor
            // and subscriptions. Assigning null, as ClearForms and CloseModuleCleanup do, only
            // tears down.
            protected set
            {
                if (_ModuleDockParent != null)
                {
                    ForeignModelHelper?.Dispose();
                    ForeignModelHelper = null;

                    ModuleEntityEditor?.Dispose();
                    ModuleEntityEditor = null;
                    _ModuleDockParent.PrintScreenReportRequested -=
                        ModuleDockParent_PrintScreenReportRequested;
                    _ModuleDockParent.Closed -= _ModuleDockParent_Closed;
                    _ModuleDockParent.CurrentSelectionRemoveClicked -=
                        ModuleDockParent_CurrentSelectionRemoved;
                    _ModuleDockParent.DockStateApplied -= _ModuleDockParent_DockStateApplied;
                    _ModuleDockParent.Dispose();
                }
                _ModuleDockParent = value;
                if (_ModuleDockParent != null)
                {
                    ForeignModelHelper =
                        new ForeignModelHelper<T>((IForeignModelHandler)_ModuleDockParent, this);
                    // Reading DataManager here creates the data manager if none exists yet.
                    ModuleEntityEditor = new ModuleEntityEditor<T>(_ModuleDockParent,
                        this, DataManager);

                    _ModuleDockParent.DockStateApplied += _ModuleDockParent_DockStateApplied;
                    _ModuleDockParent.Closed += _ModuleDockParent_Closed;
                    _ModuleDockParent.CurrentSelectionRemoveClicked +=
                        ModuleDockParent_CurrentSelectionRemoved;
                    _ModuleDockParent.PrintScreenReportRequested += ModuleDockParent_PrintScreenReportRequested;

                    // Repeats the selection setter's binding, so a form assigned after an entity
                    // is already selected shows that entity straight away.
                    if (CurrentModuleSelection != null)
                    {
                        ModuleDockParent.BindingContext = _CurrentModuleSelection;

                        if (_CurrentModuleSelection != null && !_SilenceMiniMapPopulation)
                        {
                            DataManager.LastBuildPRNo = EntityMirrorHelpers.GetPRNo(_DBSet.ShapeLayer.LinearReferenceType,
                                _CurrentModuleSelection);
                            DataManager.UpdateCurrentFeature(
                                CurrentModuleSelection.ID);
                        }
                    }
                }
            }
        }

        private ForeignModelHelper<T> ForeignModelHelper { get; set; }

        private ModuleEntityEditor<T> ModuleEntityEditor { get; set; }

        private ModuleReportManager<T> ModuleReportManager
        {
            get
            {
                // Built on first use with the settings, DB set and data manager of that moment.
                // InitializeReportEngine, called from Initialize, is normally the first reader.
                return _ModuleReportManager ?? (_ModuleReportManager = new ModuleReportManager<T>(_RSLayerType, _Settings, _DBSet, DataManager));
            }
        }

        #region Work Order structures

        /// <summary>
        /// The three table names are the entity's data set table name plus a suffix; for a table
        /// "Sign" they are "SignWorkOrder", "SignWorkOrder_Activity" and "SignWorkOrderItem".
        /// </summary>
        public override string WorkOrderTableName => DBSet.EntityInitializer.DataSetTableName + "WorkOrder";

        public override string WorkOrderActivityTableName => DBSet.EntityInitializer.DataSetTableName + "WorkOrder_Activity";

        public override string WorkOrderAssetTableName => DBSet.EntityInitializer.DataSetTableName + "WorkOrderItem";

        /// <summary>
        /// The column names are fixed and shared by every entity type.
        /// </summary>
        public override string WorkOrderAssetColIDName => "WorkOrderID";

        public override string WorkOrderAssetColAssetIDName => "AssetID";

        public override string WorkOrderAssetColSubAssetIDName => "SubAssetID";

        public override string WorkOrderAssetColActivityName => "ActivityID";

        public override string WorkOrderColAssignedTo => "AssignedTo";

        public override string WorkOrderColAuthorizedBy => "AuthorizedBy";

        public override string WorkOrderColCompletionDate => "CompletionDate";

        public override string WorkOrderColDescription => "WorkDetails";

        public override string WorkOrderColPriority => "PriorityID";

        public override string WorkOrderColStatus => "StatusID";

        public override bool WorkOrderManagerCapable
        {
            get
            {
                // Only a positive result is cached. While the view is missing, each read queries
                // the database again, and Initialize resets the flag so the check reruns.
                if (!_WorkOrderManagerCapable)
                {
                    if (MapLayer != null)
                    {
                       string layerFileName;
                       layerFileName = MapLayer.RSLayerType.ToString();
                       // Spaces are stripped from the layer type's string form; if that string is
                       // "Drainage Pipe", the view checked is
                       // "WorkOrderManager_DrainagePipe_VIEW".
                       layerFileName=layerFileName.Replace(" ","");
                       string viewName = "WorkOrderManager_"+ layerFileName + "_VIEW";
                       if (CommonDBUtils.ViewExists(CoreUtils.GlobalUserInfo.ConnectionInfo, viewName))
                        { _WorkOrderManagerCapable = true; }
                    }
                }
                return _WorkOrderManagerCapable;
            }
        }

        public override bool DataInterfaceCapable
        {
            // Initialize resets this flag to false.
            get { return _DataInterfaceCapable; }
        }

        #endregion Work Order structures
        #endregion
        #region Constructors

        /// <summary>
        /// Stores the dependencies, adds menu-refresh listeners for layers with a LayerID of 1000
        /// or more, subscribes to the DB set's selection and custom-field events, and follows the
        /// shared selection manager.
        /// </summary>
        public EntityMirrorRoadsoftModuleManager(
            DBContext dbContext, RoadsoftShapeDBSet<T> dbSet,
            MapShapeLayerAttribute shapeLayerDefinition, RoadsoftLayerType rsLayer, RoadsoftModuleType module, ResourceManager resourceManager,
            List<AssetAction> menuItems)
            : base(module)
        {
            _DBContext = dbContext;
            _DBSet = dbSet;
            _ShapeLayerDefinition = shapeLayerDefinition;
            _RSLayerType = rsLayer;
            _Module = module;
            _ResourceManager = resourceManager;
            _MenuItems = menuItems;

            // Only layers whose LayerID is 1000 or higher get the icon and description listeners
            // below.
            if (rsLayer.LayerID >= 1000)
            {
                module.PropertyChanged += (sender, e) =>
                    {
                        var roadsoftModuleType = (RoadsoftModuleType)sender;
                        // On a UserIcon change, each item in the vector menu list and in the
                        // popular menu list gets an image decoded from the new bytes. If menus
                        // have not been prepared yet, _PreparedMenuItems is null and nothing is
                        // updated.
                        if (e.PropertyName.Equals("UserIcon"))
                        {
                            if (_PreparedMenuItems != null)
                            {

                                if (_PreparedMenuItems[MenuType.ADD_VECTOR_MENU] != null)
                                {
                                    foreach (
                                        ToolStripItem exportMenuItem in
                                            _PreparedMenuItems[MenuType.ADD_VECTOR_MENU])
                                    {
                                        using (MemoryStream byteStream = new MemoryStream(_Module.UserIcon))
                                        {
                                            exportMenuItem.Image = Image.FromStream(byteStream);
                                        }
                                    }
                                }
                                if (_PreparedMenuItems[MenuType.ADD_BUILTIN_POPULAR_MENU] != null)
                                {
                                    foreach (ToolStripItem exportMenuItem in _PreparedMenuItems[MenuType.ADD_BUILTIN_POPULAR_MENU])
                                    {
                                        using (MemoryStream byteStream = new MemoryStream(_Module.UserIcon))
                                        {
                                            exportMenuItem.Image = Image.FromStream(byteStream);
                                        }
                                    }
                                }
                            }
                        }
                    };

                rsLayer.PropertyChanged += (sender, e) =>
                {

                    var innerRSLayerType = (RoadsoftLayerType)sender;
                    // On a Description change, vector menu items keep their verb. For example,
                    // "Add Culvert" with the new description "Storm Culvert" becomes "Add Storm
                    // Culvert", and any text not starting with "Add" becomes "Draw Storm Culvert".
                    // Record menu items become "Add " plus the description.
                    if (e.PropertyName.Equals("Description"))
                    {
                        if (_PreparedMenuItems != null)
                        {
                            if (_PreparedMenuItems[MenuType.ADD_VECTOR_MENU] != null)
                            {
                                foreach (ToolStripItem registerVectorLayerMenuItem in _PreparedMenuItems[MenuType.ADD_VECTOR_MENU])
                                {
                                    // Each vector menu item must be a ClonableToolStripMenuItem,
                                    // or the cast throws InvalidCastException.
                                    ToolStripItem shapeMenuItem = (ClonableToolStripMenuItem)registerVectorLayerMenuItem;
                                    shapeMenuItem.Text = (shapeMenuItem.Text.StartsWith("Add") ? "Add " : "Draw ") + _RSLayerType.Description;
                                }
                            }
                            if (_PreparedMenuItems[MenuType.ADD_RECORDS_MENU] != null)
                            {
                                foreach (ToolStripItem addRecordMenuItem in _PreparedMenuItems[MenuType.ADD_RECORDS_MENU])
                                {
                                    addRecordMenuItem.Text = "Add " + _RSLayerType.Description;
                                }
                            }
                        }
                    }
                };
            }

            // The three DB set handlers subscribed below are removed again in Dispose(bool).
            Disposing += EntityMirrorRoadsoftModuleManager_Disposing;
            _DBSet.ShapeSelectionChanged += OnDBSetOnShapeSelectionChanged;
            _DBSet.DBSetCustomFieldsDefinitionChanging += _DBSet_DBSetCustomFieldsDefinitionChanging;
            _DBSet.DBSetCustomFieldsDefinitionChanged += _DBSet_DBSetCustomFieldsDefinitionChanged;
            // Called after the handlers are attached, so custom-field changes raised from then on
            // reach this manager.
            _DBSet.InitializeCustomFieldListeners();


            // The shared selection is taken over only while this module's form or a network module
            // is open. A null entity is ignored, so this path never clears the current selection.
            ModuleSelectionManager.SelectionChanged += (sender, args) =>
            {
                if (IsModuleOpen() || (IsNetworkModule && NetworkModule != null))
                {
                    if ((T)args.Selection?.Entity != null)
                    {
                        CurrentModuleSelection = (T)args.Selection?.Entity;
                    }
                }
            };
        }

        #endregion Constructors

        /// <summary>
        ///     Binds the module form to it's settings
        /// </summary>
        public override void BindForm()
        {
            // bind the module form size/position to the settings
            _Settings.ModuleFormState.BindTo(ModuleDockParent);
            // BindTo must come first. Apply then pushes the stored size and position onto the
            // form.
            _Settings.ModuleFormState.Apply(null);
        }

        /// <summary>
        ///     Binds the current view and map manager to the module
        /// </summary>
        /// <param name="viewManager"></param>
        protected override void BindViewManager(ViewManager viewManager, bool unbind)
        {
            // Unbinding removes the handlers from the current view and detaches the map layer and
            // filter builder. Binding subscribes and adopts this type's layer if the view already
            // has it.
            base.BindViewManager(viewManager, unbind);

            if (unbind)
            {
                viewManager.CurrentView.MapLayers.ListChanged -= OnMapLayers_ListChanged;
                viewManager.CurrentViewChanged -= ViewManager_CurrentViewChanged;
                CurrentMapLayer = null;
                FilterBuilder = null;
            }
            else
            {
                viewManager.CurrentView.MapLayers.ListChanged += OnMapLayers_ListChanged;
                viewManager.CurrentViewChanged += ViewManager_CurrentViewChanged;


                // The layer may not be loaded yet; OnMapLayers_ListChanged adopts it once it is
                // added to the view.
                if (this.ViewManager.CurrentView.MapLayers[RSLayerType] != null)
                {
                    CurrentMapLayer = (EntityMirrorMapLayer<T>)ViewManager.CurrentView.MapLayers[RSLayerType];
                    CurrentMapLayer.ModuleManager = this;
                }
            }
        }

        public override void Close()
        {
            // Closing the dock form raises Closed, which the handler hooked in the
            // ModuleDockParent setter turns into CloseModuleCleanup.
            if (_ModuleDockParent != null)
            {
                _ModuleDockParent?.Close();
            }
            // The network form is closed and the reference dropped, so IsModuleOpen turns false
            // once the dock form is gone too.
            if (NetworkModule != null)
            {
                NetworkModule.DockParentForm.Close();
                NetworkModule = null;
            }
        }

        protected override void CloseModuleCleanup()
        {
            // Clearing the selection first disposes the current entity. Dropping the data manager
            // then unhooks its event before the selection manager and the form are torn down.
            CurrentModuleSelection = null;
            DataManager = null;
            ModuleSelectionManager.ClearSelection();
            ModuleSelectionManager.ClearInitialization();

            // This runs inside the form's own Closed handler, so the form is disposed here.
            // Settings are saved last, after the form state is final.
            ModuleDockParent = null;
            Settings.Save();
        }

        protected override void Dispose(bool disposing)
        {
            _DBSet.ShapeSelectionChanged -= OnDBSetOnShapeSelectionChanged;
            _DBSet.DBSetCustomFieldsDefinitionChanging -= _DBSet_DBSetCustomFieldsDefinitionChanging;
            _DBSet.DBSetCustomFieldsDefinitionChanged -= _DBSet_DBSetCustomFieldsDefinitionChanged;
            base.Dispose(disposing);
        }

        public override void EditAssetLocation(int assetID)
        {
            // Only the current selection can be edited, and a current selection must exist,
            // because its ID is read.
            if (assetID != CurrentModuleSelection.ID)
                throw new NotImplementedException(
                    "Editing of an unselected shape is not supported.");
            // The silence flag keeps selection changes made during the edit from updating the data
            // manager. Afterwards a full rebuild is forced and the data manager is updated once.
            _SilenceMiniMapPopulation = true;
            bool okay = this.AddEditCurrentSelectionLocation();
            _SilenceMiniMapPopulation = false;
            // A cancelled or failed edit leaves the data manager untouched.
            if (!okay) return;

            DataManager.MiniMapRebuildAll = true;

            DataManager.LastBuildPRNo = EntityMirrorHelpers.GetPRNo(_DBSet.ShapeLayer.LinearReferenceType, _CurrentModuleSelection);
            DataManager.UpdateCurrentFeature(CurrentModuleSelection.ID);
        }

        protected override Dictionary<MenuType, List<ToolStripItem>> GenerateMenus()
        {
            // Starts from the base menus and adds four empty lists, which the add/edit builder
            // then fills. The popular and overflow lists are created only if the base or the
            // builder did not make them.
            Dictionary<MenuType, List<ToolStripItem>> menus = base.GenerateMenus();
            menus.Add(MenuType.ADD_MODULE_MANAGEMENT_MENU, new List<ToolStripItem>());
            menus.Add(MenuType.ADD_VECTOR_MENU, new List<ToolStripItem>());
            menus.Add(MenuType.ADD_MODULE_EXPORT_MENU, new List<ToolStripItem>());
            menus.Add(MenuType.ADD_RECORDS_MENU, new List<ToolStripItem>());
            ModuleManagerAddEditShapeEventHandlerBuilder.InitializeMenus(this, _DBSet, menus, ViewManager, _ResourceManager);

            if (!menus.TryGetValue(MenuType.ADD_BUILTIN_POPULAR_MENU, out List<ToolStripItem> featuresMenuItems))
            {
                featuresMenuItems = new List<ToolStripItem>();
                menus.Add(MenuType.ADD_BUILTIN_POPULAR_MENU, featuresMenuItems);
            }

            // Only an exact ReadWrite permission counts; otherwise the work-order items are still
            // added but disabled.
            bool hasModuleWriteAccess = CoreUtils.GlobalUserInfo[_DBSet.RoadsoftModuleType] == ModulePermissions.ReadWrite;

            if (!menus.TryGetValue(MenuType.ADD_BUILTIN_OVERFLOW_MENU, out List<ToolStripItem> builtInToolsMenuItems))
            {
                builtInToolsMenuItems = new List<ToolStripItem>();
                menus.Add(MenuType.ADD_BUILTIN_OVERFLOW_MENU, builtInToolsMenuItems);
            }

            //Add reset menu item
            var resetModulePanelMenu = new ClonableToolStripMenuItem("Reset " + RSLayerType.Name + " Module Dock Window Layout...", VELVATEC.Roadsoft.Shared.Properties.Resources.arrow_refresh,
                ResetModuleDockPanelSettingsMenuItem_Click);
            builtInToolsMenuItems.Add(resetModulePanelMenu);

            // The module drop-down is filled in this order: data interface, work order manager,
            // generate work orders, asset actions, generate linear reference, network mode, a
            // separator, then attached documents.
            var moduleMenu = new ClonableToolStripMenuItem(MapLayer.DisplayName, ModuleBitmap);
            var dataInterfaceMenu = new ClonableToolStripMenuItem(
                "Open " + RSLayerType.Name + " Data Interface...", (Image)CoreResources.DataInterfaceImage);
            dataInterfaceMenu.Click += (s, e) => ShowDataInterface();

            var workOrderMenu = new ClonableToolStripMenuItem("Work Order Manager...", (Image)CoreResources.WorkOrderImage);
            workOrderMenu.Enabled = hasModuleWriteAccess;
            workOrderMenu.Click += (s, e) => ShowWorkOrderManager();

            var generateWorkOrderMenu = new ClonableToolStripMenuItem("Generate Work Orders...", (Image)CoreResources.WorkOrderImage);
            generateWorkOrderMenu.Enabled = hasModuleWriteAccess;
            generateWorkOrderMenu.Click += (s, e) => ShowDataInterfaceForWorkOrders();

            // Each item appears only when its capability check passes; Generate Work Orders needs
            // both the work-order view and the data interface.
            if (DataInterfaceCapable)
            {
                moduleMenu.DropDownItems.Add(dataInterfaceMenu);
            }
            if (WorkOrderManagerCapable)
            {
                moduleMenu.DropDownItems.Add(workOrderMenu);
                if (DataInterfaceCapable)
                {
                    moduleMenu.DropDownItems.Add(generateWorkOrderMenu);
                }
            }

            var docMenu = new ClonableToolStripMenuItem("Attached Documents", (Image)CoreResources.DocumentsImage, DocumentsMenu_Click);

            this.WorkOrderMenu();

            //ROE-2305 start
            _ModuleModeSettingsMenu = new ClonableToolStripMenuItem("Module Mode as Network", null, ModuleModeMenu_Click);
            // Shows the stored network mode now; for drainage layers,
            // AssetManagementMenuItem_DropDownOpening refreshes it each time the drop-down opens.
            _ModuleModeSettingsMenu.Checked = _Settings.ModuleNetworkMode;

            _GenerateLinearReferenceMenu = new ClonableToolStripMenuItem("Generate Linear Reference...", null, GenerateLinearReferenceMenu_Click);
            //ROE-2305 end
            // add asset action drop downs if they exist
            if (_MenuItems != null)
            {
                foreach (var assetAction in _MenuItems.Where(assetAction => assetAction.ParentMenu == MenuType.ADD_BUILTIN_POPULAR_MENU))
                {
                    // Each action's icon is loaded from the resource manager by the name in
                    // assetAction.Icon.
                    var icon = (Image)new ImageConverter().ConvertFrom(_ResourceManager.GetObject(assetAction.Icon));

                    var newMenu = new ClonableToolStripMenuItem(assetAction.DisplayName, icon,
                        assetAction.ActionClicked);

                    moduleMenu.DropDownItems.Add(newMenu);
                }
            }

            //ROE-2305 start
            //Specific logic to Drainage and Custom layers only
            if (RSLayerType.Name.Contains("Drainage Pipe") || RSLayerType.Name.Contains("Drainage Structure") || 
                    RSLayerType.Name.Contains("Drainage Basin") || RSLayerType.Name.Contains("Custom Line") || RSLayerType.Name.Contains("Custom Point"))
            { 
            moduleMenu.DropDownItems.Add(_GenerateLinearReferenceMenu);
            }

            // "Drainage" covers all three drainage names above, and only those layers get the
            // network mode toggle.
            if (RSLayerType.Name.Contains("Drainage"))
            {
                moduleMenu.DropDownItems.Add(_ModuleModeSettingsMenu);
                moduleMenu.DropDownOpening += AssetManagementMenuItem_DropDownOpening;
            }
            //ROE-2305 end

            if (moduleMenu.DropDownItems.Count > 0)
            {
                moduleMenu.DropDownItems.Add(new ToolStripSeparator());
            }
            moduleMenu.DropDownItems.Add(docMenu);

            featuresMenuItems.Add(moduleMenu);

            return menus;
        }
        /// <summary>
        /// Keeps the check mark in step with settings, which ModuleModeMenu_Click can flip on
        /// another drainage layer's manager.
        /// </summary>
        private void AssetManagementMenuItem_DropDownOpening(object sender, EventArgs e)
        {
            // ROE-2305
            _ModuleModeSettingsMenu.Checked = _Settings.ModuleNetworkMode;
        }
        public DataTable GetFeaturesForPRNo(int prno)
        {
            return _DBSet.GetFeaturesForPRNo(prno);
        }

        public override RoadsoftModuleType ImplementsModule()
        {
            return _Module;
        }

        /// <summary>
        ///     Called to load the module into a view
        /// </summary>
        /// <param name="viewManager"></param>
        public override void Initialize(ViewManager viewManager)
        {
            // Settings are loaded first because the report manager built in InitializeReportEngine
            // captures _Settings when it is created.
            InitializeSettings();

            base.Initialize(viewManager);

            //Initialize the report engine here due to the fact we don't need the datasource provided all the time
            InitializeReportEngine();
            // Both flags are reset so WorkOrderManagerCapable queries the database again for this
            // view.
            _DataInterfaceCapable = false;
            _WorkOrderManagerCapable = false;
        }

        protected override void InitializeReportEngine()
        {
            ModuleReportManager.InitializeReportEngine();
            // The same engine is kept both as the typed field and in the base ReportEngine
            // property.
            _EntityMirrorReportEngine = ModuleReportManager.ReportEngine;
            ReportEngine = ModuleReportManager.ReportEngine;
        }
        /// <summary>
        ///     Initialize the Settings for this module
        /// </summary>
        protected override void InitializeSettings()
        {
            // Runs once per manager; PropagateCustomFieldChanges and
            // ViewManager_CurrentViewChanged call it only while this flag is unset.
            if (_SettingsInitialized) return;

            var settingsObj = ModuleSettingsBase.LoadFromDatabase(_Module, typeof(EntityMirrorModuleSettings));
            if (settingsObj == null)
            {
                _Settings = new EntityMirrorModuleSettings();
            }
            else
            {
                // Stored settings whose ReportFormSettings is another type get a new
                // EntityMirrorReportFormSettings, so the stored report-form values are dropped.
                if (((EntityMirrorModuleSettings)settingsObj).ReportFormSettings.GetType() != typeof(EntityMirrorReportFormSettings))
                {
                    ((EntityMirrorModuleSettings)settingsObj).ReportFormSettings = new EntityMirrorReportFormSettings();
                }
                _Settings = (EntityMirrorModuleSettings)settingsObj;
            }
            // The layer type is set before Initialize, and the DB set receives the same settings
            // object afterwards.
            _Settings.LayerType = RSLayerType;
            _Settings.Initialize(this, _Module);

            _SettingsInitialized = true;
            _DBSet.ModuleSettings = _Settings;
        }
        protected override void InstantiateFilterBuilder()
        {
            base.InstantiateFilterBuilder();

            // A typed filter builder is made only when this layer is in the current view;
            // otherwise FilterBuilder stays as the base call left it.
            if (ViewManager.CurrentView.MapLayers[RSLayerType] != null)
            {
                var filterFields = _DBSet.RetrieveFilterFields(RSLayerType);

                _EntityMirrorFilterBuilder = new EntityMirrorFilterBuilder<T>(_DBSet, _RSLayerType, filterFields, _MapLayer);

                FilterBuilder = _EntityMirrorFilterBuilder;
            }
        }

        public override bool IsModuleOpen()
        {
            // Either a dock form or a network module counts as open.
            return ModuleDockParent != null || NetworkModule != null;
        }

        public override void SelectShapeByAssetID(int infoFeatureID)
        {
            // This layer must be loaded in the current view as an EntityMirrorMapLayer<T>, or the
            // cast fails.
            DRAROVEL_Shape infoShape = ((EntityMirrorMapLayer<T>)ViewManager.CurrentView.MapLayers[RSLayerType]).FindShapeForFeatureID(infoFeatureID);
            ((EntityMirrorMapLayer<T>)ViewManager.CurrentView.MapLayers[RSLayerType]).SelectShape(infoShape);
        }

        public override void SetCurrentModuleInfo(ModuleInfo info)
        {
            // A PR number of -1 means unknown. The entity is loaded only to read its corridor ID
            // and is disposed right away.
            if (info.PRNo == -1)
            {
                var t = ShapeDBSet.Retrieve(info.FeatureID);
                info.PRNo = t.LinearReference.CorridorID;
                t.Dispose();
            }
            ModuleSelectionManager.SetSelection(info.PRNo, info.FeatureID);
        }

        public override void Show()
        {
            // The lock from BeginSelectionEventLock is held for the whole body and released by the
            // using block, even on the early return below.
            using (ModuleSelectionManager.BeginSelectionEventLock())
            {
                LookupManager.BindLookupsToDBContext(_DBContext);

                _MapLayer.ModuleManager = this;

                ModuleSelectionManager.Initialize((BuiltinMapLayer)MapLayer, ShapeDBSet, IsNetworkModule);
                // With no selection yet, one is taken from the map; otherwise the existing
                // selection is refreshed from the map.
                if (ModuleSelectionManager.Selection == null)
                    ModuleSelectionManager.InitializeSelectionFromMap(false);
                else
                    ModuleSelectionManager.UpdateSelectionFromMap(false);

                var initData = false;
                // If a form already exists, it is just shown again, without reinitializing data or
                // reassigning the selection.
                if (ModuleDockParent != null)
                {
                    Show(ModuleDockParent, initData);
                    return;
                }
                initData = true;
                // A new form is created and shown while silenced. Then the selection is assigned
                // and the data manager is updated once, which requires the selection manager to
                // hold an entity.
                _SilenceMiniMapPopulation = true;
                InitializeModuleForms();
                Show(ModuleDockParent, initData);
                _SilenceMiniMapPopulation = false;

                CurrentModuleSelection = (T)ModuleSelectionManager.Selection.Entity;
                DataManager.LastBuildPRNo = EntityMirrorHelpers.GetPRNo(_DBSet.ShapeLayer.LinearReferenceType, _CurrentModuleSelection);
                DataManager.UpdateCurrentFeature(CurrentModuleSelection.ID);
            }
        }

        public override void InitializeModuleForms()
        {
            // A form is created only when none exists. Its icon is made from ModuleBitmap; a user
            // without ReadWrite gets a tab such as "Culverts (Read Only)".
            if (ModuleDockParent == null)
            {
                // application module
                var permissions = CoreUtils.GlobalUserInfo[_Module];
                ModuleDockParent = new EntityMirrorModuleDockParentForm(ShapeDBSet, _Settings, permissions, DataManager, this, (BuiltinMapLayer)MapLayer, ViewManager, ModuleSelectionManager)
                {
                    Icon = Icon.FromHandle(ModuleBitmap.GetHicon()),
                    TabText = MapLayer.DisplayName,
                    CloseButton = true,
                    CloseButtonVisible = true
                };
                if (permissions != ModulePermissions.ReadWrite)
                {
                    ModuleDockParent.TabText += " (Read Only)";
                }
            }
        }

        /// <summary>
        ///     Deletes the selected shape
        /// </summary>
        /// <param name="parent"></param>
        public override void DeleteCurrentModuleSelection(Form parent)
        {
            this.DeleteCurrentSelection(parent, DataManager);
        }

        public override void ClearForms()
        {
            // Tears down the form without CloseModuleCleanup, so the selection stays and settings
            // are not saved.
            ModuleDockParent = null;
        }

        public void LocationEdited(T editedLocation)
        {
            OnAssetLocationEdited();
        }

        #region Module Type & Network Support

        private LinearNetworkComponentAttribute NetworkComponentAttribute
        {
            // Null when T's entity type has no LinearNetworkComponentAttribute.
            get { return _DBSet.EntityInitializer.Type.GetCustomAttribute<LinearNetworkComponentAttribute>(); }
        }

        public bool IsNetworkModule
        {
            // Both conditions must hold; a layer whose type lacks the attribute keeps the normal
            // dock form even with ModuleNetworkMode on.
            get { return _Settings.ModuleNetworkMode && NetworkComponentAttribute != null; }
        }

        private void Show(EntityMirrorModuleDockParentForm moduleDockParent, bool initializeData)
        {
            // In network mode, the built-in network is found by the attribute's ID and every
            // loaded module on that network in the current view is gathered. Each module also gets
            // its selector initialized inside the Where predicate, which runs when ToList
            // enumerates it.
            if (IsNetworkModule)
            {
                var entityNetworkAtt = _DBSet.EntityInitializer.Type.GetCustomAttribute<LinearNetworkComponentAttribute>();
                var entityNetwork = RoadsoftNetwork.BuiltinNetworks.FirstOrDefault(network => network.ID == entityNetworkAtt.LinearNetworkID);
                var compatibleLayers = EntityMirrorRoadsoftModuleManager.LoadedModules
                    .Where(mod =>
                    {
                        if (mod.DBSet.EntityInitializer.Type.GetCustomAttribute<LinearNetworkComponentAttribute>() != null)
                        {
                            var att = mod.DBSet.EntityInitializer.Type.GetCustomAttribute<LinearNetworkComponentAttribute>();
                            if (ViewManager.CurrentView.IsLayerLoaded(mod.RSLayerType)
                            && (att.LinearNetworkID == entityNetwork.ID))
                            {
                                mod.InitializeModuleSelector(true);
                                return true;
                            }
                        }
                        return false;
                    }).ToList();
                ModuleSelectionManager.Initialize((BuiltinMapLayer)MapLayer, ShapeDBSet, IsNetworkModule);

                // An existing network module is reused unless its form has been disposed.
                if (NetworkModule == null || NetworkModule.DockParentForm.IsDisposed)
                {
                    NetworkModule = VELVATEC.Roadsoft.Core.EntityMirroring.NetworkModule.LoadModule(entityNetwork, compatibleLayers, ModuleType);
                }
                // Every compatible module shares the same network module, so IsModuleOpen is true
                // for all of them.
                foreach (var mod in compatibleLayers)
                {
                    mod.NetworkModule = this.NetworkModule;
                }

                // The module's own dock form stays alive but hidden while the network form is
                // shown.
                moduleDockParent.Visible = false;
                ShowForm(NetworkModule.DockParentForm);
            }
            else
            {
                // Selection data is initialized only on a first show, when the form has just been
                // created.
                if (initializeData)
                {
                    ModuleSelectionManager.Initialize((BuiltinMapLayer)MapLayer, ShapeDBSet, IsNetworkModule);
                }
                ShowForm(moduleDockParent);
            }
        }

        #endregion

        #region IModuleMenu

        public override void Show(object args)
        {
            // A ModuleInfo argument goes to the targeted Show; any other argument, including null,
            // opens the module with the map's selection.
            LookupManager.BindLookupsToDBContext(_DBContext);
            if (args is ModuleInfo)
            {
                Show((ModuleInfo)args);
                return;
            }
            Show();
        }

        public void Show(ModuleInfo args)
        {
            try
            {
                // With nothing selected on the map, the asset's shape is selected first so Show
                // picks it up from the map. Otherwise the module opens with the map selection and
                // then moves to the requested asset. Errors are displayed, not rethrown.
                if (!ViewManager.CurrentView.MapLayers[RSLayerType].SelectedUIDs.Any())
                {
                    SelectShapeByAssetID(args.FeatureID);
                    Show();
                }
                else
                {
                    Show();
                    SetCurrentModuleInfo(args);
                }
            }
            catch (Exception ex)
            {
                ex.DisplayException();
            }
        }

        #endregion IModuleMenu

        public override void UpdateCurrentSelection()
        {
            string delayedEvent = "DelayedUpdateCurrentSelection";

            // A pending delayed update under this name is aborted first, so it cannot overwrite
            // the selection set here.
            if (DelayedEventHandler.DelayedEvent(this, delayedEvent, true))
            {
                DelayedEventHandler.AbortDelayedEvent(this, delayedEvent, false);
            }
            var sel = (T)this.ModuleSelectionManager.Selection.Entity;
            if (sel != null)
            {
                // The entity is reloaded only when its ID changes. The fresh copy from the DB set
                // takes the UID of the selection's entity, and the setter disposes the replaced
                // entity.
                if (CurrentModuleSelection == null || CurrentModuleSelection.ID != sel.ID)
                {
                    var result = _DBSet.Retrieve(sel.ID);
                    result.UID = sel.UID;
                    CurrentModuleSelection = result;
                }
            }
            else
            {
                CurrentModuleSelection = null;
            }
        }

        private void _DataManager_CurrentFeatureIDChanged(object sender, EventArgs e)
        {
            // Reacts only when the data manager's feature differs from the current selection, so
            // an update this manager pushed itself does not loop back.
            if (CurrentModuleSelection == null || DataManager.CurrentFeatureID != CurrentModuleSelection.ID)
            {
                var infoData = _DBSet.Retrieve(DataManager.CurrentFeatureID, false);
                int prno;
                // Point types take the corridor from IPoint.PointReference, while segment and
                // polygon types use LinearReference; any other reference type throws.
                switch (LinearReferenceType)
                {
                    case LinearReferenceType.PointAsPoint:
                    case LinearReferenceType.PointAsPerpendicularLine:
                        prno = ((IPoint)infoData).PointReference.CorridorID;
                        break;

                    case LinearReferenceType.SegmentWithinLink:
                    case LinearReferenceType.SegmentSpanningLinks:
                    case LinearReferenceType.Polygon:
                        prno = infoData.LinearReference.CorridorID;
                        break;

                    default:
                        throw new ArgumentOutOfRangeException();
                }

                // The temporary entity is disposed once its PR number has been read; the selection
                // itself is set through SetCurrentModuleInfo.
                infoData.Dispose();
                var info = new ModuleInfo(DataManager.CurrentFeatureID, prno);
                SetCurrentModuleInfo(info);
            }
        }

        private void _DBSet_DBSetCustomFieldsDefinitionChanged(object sender, EventArgs e)
        {
            PropagateCustomFieldChanges();
        }

        private void PropagateCustomFieldChanges()
        {
            // The map layer's legend list is reset and its filter builder and settings are
            // detached. A new filter builder is then made, assigned if the layer has none, and the
            // settings are attached again.
            if (CurrentMapLayer != null)
            {
                CurrentMapLayer.ResetLegendFieldList();
                CurrentMapLayer.FilterBuilder = null;
                CurrentMapLayer.Settings = null;

                InstantiateFilterBuilder();
                if (CurrentMapLayer.FilterBuilder == null)
                {
                    CurrentMapLayer.FilterBuilder = (EntityMirrorFilterBuilder<T>)FilterBuilder;
                }
                if (!_SettingsInitialized) InitializeSettings();
                CurrentMapLayer.Settings = _Settings;
            }

            if (IsModuleOpen())
            {
                // While the module is open, the selection is refreshed under the event lock with
                // the silence flag set. The finally block clears the flag and updates the data
                // manager once, even if the refresh throws.
                using (ModuleSelectionManager.BeginSelectionEventLock())
                {
                    try
                    {
                        _SilenceMiniMapPopulation = true;
                        if (_ModuleDockParent != null)
                        {
                            _ModuleDockParent.RefreshItemDataGridViewColumns = true;
                        }
                        ModuleSelectionManager.RefreshAndMaintainSelection();
                    }
                    finally
                    {
                        _SilenceMiniMapPopulation = false;
                        DataManager.LastBuildPRNo = EntityMirrorHelpers.GetPRNo(_DBSet.ShapeLayer.LinearReferenceType, _CurrentModuleSelection);
                        if (_CurrentModuleSelection != null)
                        {
                            DataManager.UpdateCurrentFeature(_CurrentModuleSelection.ID);
                        }
                    }
                }
            }
        }

        private void _DBSet_DBSetCustomFieldsDefinitionChanging(object sender, CustomFieldsDefinitionChangingEventArgs e)
        {
            // Runs before the custom-field definition changes, so the filter and legend field
            // lists match the new fields. Any failure is wrapped and rethrown to whoever raised
            // the event.
            try
            {
                _DBSet.UpdateFilterFields(e);
                _DBSet.UpdateLegendFields(e);
            }
            catch (Exception ex)
            {
                throw new Exception("Failed to update filter and legend fields for custom fields.", ex);
            }
        }

        private void _ModuleDockParent_Closed(object sender, EventArgs e)
        {
            // Exceptions from cleanup are displayed rather than thrown back into the form's close.
            try
            {
                CloseModuleCleanup();
            }
            catch (Exception ex)
            {
                ex.DisplayException();
            }
        }

        private void _ModuleDockParent_DockStateApplied(object sender, EventArgs e)
        {
            // After a dock layout is applied, the data manager is repopulated for the current
            // selection, which must be set at that point.
            DataManager.LastBuildPRNo = EntityMirrorHelpers.GetPRNo(_DBSet.ShapeLayer.LinearReferenceType, _CurrentModuleSelection);
            DataManager.UpdateCurrentFeature(_CurrentModuleSelection.ID);
        }

        private void ResetModuleDockPanelSettingsMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                // An open non-network module is confirmed, closed, reset and reopened on the same
                // asset. An open network module only gets a notice and a settings reset, and a
                // closed module is reset directly.
                if (IsModuleOpen())
                {
                    if (!IsNetworkModule)
                    {
                        var title = "Reset Module Window Layout?";
                        if (MessageBox.Show("The module will be closed and reopened. Unsaved data may be lost. Continue?",
                            title, MessageBoxButtons.YesNo) == DialogResult.Yes)
                        {
                            // need to duplicate the current selection info for the new module's show
                            var selection = ModuleSelectionManager.Selection;
                            // Captured before Close, because the cleanup clears the selection
                            // manager.
                            var info = new ModuleInfo((int)selection.Entity.ID, selection.PRNo.ID);

                            // close the module, reset the dock layout
                            Close();
                            _Settings.ResetDockPanelSettings();

                            // show the tabbed window layout
                            Show(info);
                        }
                    }
                    else
                    {
                        var title = "Reset Module Window Layout?";
                        MessageBox.Show("The module must be manually closed and reopened to reset layout. Click save prior to closing to save any data changes.",
                                        title, MessageBoxButtons.OK);
                        _Settings.ResetDockPanelSettings();
                    }
                }
                else
                {
                    _Settings.ResetDockPanelSettings();
                }
            }
            catch (Exception ex)
            {
                ex.DisplayException();
            }
        }

        /// <summary>
        /// Same reset without reopening; returns true only when the reset happened, and false if
        /// the user declined or an error was displayed.
        /// </summary>
        private bool ResetModuleDockPanelSettings()
        {
            bool reset = false;
            try
            {
                if (IsModuleOpen())
                {
                    var title = "Reset Module Window Layout?";
                    if (MessageBox.Show("The module will be closed. Unsaved data may be lost. Continue?",
                                        title, MessageBoxButtons.YesNo) == DialogResult.Yes)
                    {
                        // close the module, reset the dock layout
                        Close();
                        _Settings.ResetDockPanelSettings();
                        reset = true;
                    }
                }
                else
                {
                    _Settings.ResetDockPanelSettings();
                    reset = true;
                }
            }
            catch (Exception ex)
            {
                ex.DisplayException();
            }
            return reset;
        }
        #region RSModuleForm Handlers

        private void ModuleDockParent_PrintScreenReportRequested(object sender, EventArgs e)
        {
            ModuleReportManager.ShowAssetPrintScreenReport(ModuleDockParent);
        }

        private void DocumentsMenu_Click(object sender, EventArgs e)
        {
            try
            {
                // Files are grouped by FSID and the first of each is kept, so records with FSIDs
                // 5, 5 and 7 list as two files.
                var sharedFiles = ((FileStoreManager)FileManager).GetFiles(_Module)
                  .GroupBy(q => q.FSID).Select(ret => ret.First()).ToList();

                using (var docAssetInfoForm = new DocAssetInfoForm(sharedFiles, FileManager, ViewManager, ModuleType, RSLayerType))
                {
                    docAssetInfoForm.ShowDialog(HostingForm);
                }
            }
            catch (Exception ex)
            {
                ex.DisplayException(HostingForm);
            }
        }
        //ROE-2305 start
        private void GenerateLinearReferenceMenu_Click(object sender, EventArgs e)
        {
            try
            {
                // Each group of layer names routes to the point, line or polygon utility; a name
                // matching none of them does nothing.
                if(RSLayerType.Name == "Drainage Structure" || RSLayerType.Name == "Custom Point")
                {
                    ValidateDataUtils.FixNetworkPointData_FindClosestPR(ViewManager, RSLayerType);
                }
                else if (RSLayerType.Name == "Drainage Pipe" || RSLayerType.Name == "Custom Line")
                {
                    ValidateDataUtils.FixNetworkLineData_FindClosestPR(ViewManager, RSLayerType);
                }
                else if (RSLayerType.Name == "Drainage Basin")
                {
                    ValidateDataUtils.FixNetworkPolyData_FindClosestPR(ViewManager, RSLayerType);
                }
            }
            catch (Exception ex)
            {
                ex.DisplayException(HostingForm);
            }
        }
        private void ModuleModeMenu_Click(object sender, EventArgs e)
        {
            try
            {
                // Nothing changes unless the reset is done. Then every drainage layer in the view
                // closes its module, flips its network mode, resets its dock layout and saves, so
                // these layers switch mode together.
                if (ResetModuleDockPanelSettings())
                {
                    foreach(var layer in ViewManager.CurrentView.MapLayers)
                    {
                        if(layer is EntityMirrorMapLayer && layer.Name.Contains("Drainage"))
                        {
                            if (((EntityMirrorMapLayer)layer).ModuleManager.IsModuleOpen())
                            {
                                ((EntityMirrorMapLayer)layer).ModuleManager.Close();
                            }
                            var settings = (EntityMirrorModuleSettings)((EntityMirrorMapLayer)layer).ModuleManager.Settings;
                            settings.ModuleNetworkMode = !settings.ModuleNetworkMode;
                            settings.ResetDockPanelSettings();
                            settings.Save();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                ex.DisplayException(HostingForm);
            }
        }
        //ROE-2305 end
        #endregion RSModuleForm Handlers
        #region Add Event Handlers
        private void ModuleDockParent_CurrentSelectionRemoved(object sender, EventArgs e)
        {
            // Removing the only selected shape clears the map selection and closes the module.
            // Otherwise the current entity's shape is deselected and the selection moves to
            // another entity on the same PR, or to the default selection if none is left.
            if (_MapLayer.SelectedUIDs.Count() == 1)
            {
                _MapLayer.ClearSelections();
                Close();
            }
            else
            {
                var selection = ModuleSelectionManager.Selection;
                var removedSelection = (T)selection.EntitiesOnPR.First(it => ((T)it).ID == CurrentModuleSelection.ID);
                var nextSelection = (T)selection.EntitiesOnPR.FirstOrDefault(it => ((T)it).ID != CurrentModuleSelection.ID);
                IShapeGroup prSelected = selection.PRNo;

                _MapLayer.DeselectShape(removedSelection.UID);
                _MapLayer.Update();

                if (nextSelection != null)
                {
                    ModuleSelectionManager.SetSelection(prSelected, nextSelection);
                }
                else
                {
                    ModuleSelectionManager.SetDefaultSelection();
                }
            }
        }
        private void EntityMirrorRoadsoftModuleManager_Disposing(object sender, EventArgs e)
        {
            // Detaches from the layer so it no longer refers to a disposed manager.
            if (CurrentMapLayer != null)
            {
                CurrentMapLayer.ModuleManager = null;
            }
        }

        private void OnDBSetOnShapeSelectionChanged(object sender, ShapeSelectionChangedEventArgs<T> args)
        {
            try
            {
                // Mirrors the DB set's selection state onto the map by UID; errors are displayed
                // rather than thrown.
                if (args.Shape.IsSelectedOnMap)
                {
                    CurrentMapLayer.SelectShape(args.Shape.UID);
                }
                else
                {
                    MapLayer.DeselectShape(args.Shape.UID);
                }
            }
            catch (Exception ex)
            {
                ex.DisplayException();
            }
        }

        private void OnMapLayers_ListChanged(object o, ListChangedEventArgs listChangedEventArgs)
        {
            // Only ItemAdded acts: a newly added entity-mirror layer of this layer type becomes
            // the current map layer. Every other known change type is ignored, and an unknown type
            // throws.
            switch (listChangedEventArgs.ListChangedType)
            {
                case ListChangedType.ItemAdded:
                    IBindingList mapLayersSender = (IBindingList)o;
                    if (mapLayersSender[listChangedEventArgs.NewIndex] is EntityMirrorMapLayer == false) return;
                    var entityMirrorMapLayer = (EntityMirrorMapLayer)mapLayersSender[listChangedEventArgs.NewIndex];
                    if (entityMirrorMapLayer.RSLayerType != RSLayerType) return;
                    CurrentMapLayer = (EntityMirrorMapLayer<T>)entityMirrorMapLayer;
                    break;

                case ListChangedType.PropertyDescriptorChanged:
                    break;

                case ListChangedType.Reset:
                    break;

                case ListChangedType.ItemDeleted:
                    break;

                case ListChangedType.ItemMoved:
                    break;

                case ListChangedType.ItemChanged:
                    break;

                case ListChangedType.PropertyDescriptorAdded:
                    break;

                case ListChangedType.PropertyDescriptorDeleted:
                    break;

                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        private void ViewManager_CurrentViewChanged(object sender, EventArgs e)
        {
            // The old layer and filter builder are dropped, then the new view's list is
            // subscribed. If this layer is present, it is adopted, a filter builder is built if
            // missing, and the builder and settings are attached when the layer has no filter
            // builder.
            CurrentMapLayer = null;
            FilterBuilder = null;
            if (ViewManager.CurrentView != null)
            {
                ViewManager.CurrentView.MapLayers.ListChanged += OnMapLayers_ListChanged;
                if (ViewManager.CurrentView.MapLayers[RSLayerType] != null)
                {
                    CurrentMapLayer = (EntityMirrorMapLayer<T>)ViewManager.CurrentView.MapLayers[RSLayerType];
                    if (FilterBuilder == null)
                        InstantiateFilterBuilder();
                    if (CurrentMapLayer.FilterBuilder == null)
                    {
                        CurrentMapLayer.FilterBuilder = (EntityMirrorFilterBuilder<T>)FilterBuilder;
                        if (!_SettingsInitialized) InitializeSettings();
                        CurrentMapLayer.Settings = _Settings;
                    }
                }
            }
        }

        private void OnCurrentModuleSelectionChanged()
        {
            CurrentModuleSelectionChanged?.Invoke(this, EventArgs.Empty);
        }
        #endregion Add Event Handlers
        #region Fields

        private readonly RoadsoftModuleType _Module;
        private readonly ResourceManager _ResourceManager;
        private readonly RoadsoftLayerType _RSLayerType;
        private readonly MapShapeLayerAttribute _ShapeLayerDefinition;
        /// <summary>
        /// Owned by this manager; the setter disposes an entity when it is replaced.
        /// </summary>
        private T _CurrentModuleSelection;
        private EntityMirrorRoadsoftDataManager<T> _DataManager;
        private DBContext _DBContext;
        private RoadsoftShapeDBSet<T> _DBSet;

        private EntityMirrorFilterBuilder<T> _EntityMirrorFilterBuilder;
        private EntityMirrorMapLayer<T> _MapLayer;
        private EntityMirrorModuleDockParentForm _ModuleDockParent;
        private EntityMirrorModuleSettings _Settings;
        /// <summary>
        /// Guards InitializeSettings so settings load from the database once.
        /// </summary>
        private bool _SettingsInitialized;
        /// <summary>
        /// While true, selection changes do not update the data manager; each setter of this flag
        /// clears it and then updates the data manager itself.
        /// </summary>
        private bool _SilenceMiniMapPopulation;

        private EntityMirrorReportEngine<T> _EntityMirrorReportEngine;
        private ModuleReportManager<T> _ModuleReportManager;
        /// <summary>
        /// Cached only once true; reset by Initialize.
        /// </summary>
        private bool _WorkOrderManagerCapable;

        private bool _DataInterfaceCapable;

        //ROE-2305 start
        private ClonableToolStripMenuItem _ModuleModeSettingsMenu;
        private ClonableToolStripMenuItem _GenerateLinearReferenceMenu;
        //ROE-2305 end

        private Bitmap _ModuleBitmap;

        #endregion Fields

        public enum ShapeContainer
        {
            WithinCityTwp,
            WithinCounty,
            StartOrStopOnLinearSegment,
            WithinDistanceOfLinearSegment
        };
    }
}
