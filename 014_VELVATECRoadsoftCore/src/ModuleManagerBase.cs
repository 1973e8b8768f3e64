/*
 * Connects a map module to the current view of a ViewManager and to the map layer of that module's
 * layer type, and opens the module's shared forms: data interface, work orders, reports and find.
 * Initialize assigns the ViewManager, whose setter subscribes to its events and sets CurrentView.
 * CurrentView then resolves ModuleLayer through GetModuleLayer, and ModuleLayer pushes the
 * FilterBuilder onto that layer. When map layers are added or removed, or the current view
 * changes, the module layer is resolved again, and the module is closed once its layer disappears.
 * Dispose runs that chain in reverse. It closes the module, detaches the ViewManager, and disposes
 * the filter builder, the prepared menu items and the settings.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Windows.Forms;
using DialogResult = System.Windows.Forms.DialogResult;

using DALRINOR.Common.DB.PCL;
using DALRINOR.Common.Extensions.PCL;
using DALRINOR.Common.PCL;
using DALRINOR.Common.Utils;
using DALRINOR.Common.WinForms;
using DALRINOR.Common.WinForms.Utils;
using DALRINOR.Entity;
using DALRINOR.Entity.Storage;
using DALRINOR.Entity.View.Core;
using DALRINOR.Roadsoft.Shared.PCL;
using DALRINOR.Roadsoft.Shared.PCL.Entity;
using VELVATEC.Roadsoft.Core.Filter;
using VELVATEC.Roadsoft.Core.Reports;
using VELVATEC.Roadsoft.Core.Properties;
using VELVATEC.Roadsoft.Shared;
using VELVATEC.Roadsoft.Shared.FileStore;

namespace VELVATEC.Roadsoft.Core
{
    /// <summary>
    /// Subclasses supply the module identity, settings, lookups and the Show/Close behaviour. The
    /// base class derives the layer type, the permission lookup and the form handling from whatever
    /// ImplementsModule returns.
    /// </summary>
    public abstract class ModuleManagerBase : IModuleManager, INotifyPropertyChanged, IDisposable
    {
        private ViewManager _ViewManager;
        private Form _HostingForm;
        /// <summary>
        /// Change only through CurrentView, because its setter moves the MapLayers ListChanged
        /// subscription between views.
        /// </summary>
        private View _CurrentView;
        /// <summary>
        /// Change only through ModuleLayer, so the Bind hooks and the filter builder stay in step
        /// with the layer that is held.
        /// </summary>
        private RSMapLayer _ModuleLayer;
        /// <summary>
        /// Filled by GetMenus. Dispose walks this dictionary to dispose every menu item in it.
        /// </summary>
        protected Dictionary<DALRINOR.Roadsoft.Shared.PCL.Enums.MenuType, List<ToolStripItem>> _PreparedMenuItems;
        private FilterBuilder _FilterBuilder;
        private ReportEngine _ReportEngine;
        /// <summary>
        /// Shown by Find. Both Find and CellRightClickSelect cast the second child of its first
        /// control to FindFeatureControl, so the form must keep that control layout.
        /// </summary>
        protected Form _FindForm;
        private PhotoStoreManager _FileManager;
        /// <summary>
        /// Each of these three form fields is created on first request and set back to null when
        /// its form closes, so each form has at most one open instance at a time.
        /// </summary>
        private DataInterfaceForm _DataInterfaceForm;
        private DataInterfaceForm _DataInterfaceForWorkOrdersForm;
        private WorkOrderManagerForm _WorkOrderManagerForm;

        /// <summary>
        /// Set only at the end of Dispose(bool), and checked at its start so that a second dispose
        /// does nothing.
        /// </summary>
        [NonSerialized]
        private bool _Disposed;
        [NonSerialized]
        private bool _IsDisposing;
        /// <summary>
        /// Stays null until the first Dispose call, which creates it atomically before locking on
        /// it.
        /// </summary>
        [NonSerialized]
        protected object _DisposeLock;

        public abstract string Name { get; }
        public abstract IModuleSettings Settings { get; }
        public abstract ILookupManager Lookups { get; }
        public abstract void Close();
        /// <summary>
        /// Drives the permission lookup, the layer type (through GetLayerForModule) and ModuleType.
        /// </summary>
        public abstract RoadsoftModuleType ImplementsModule();
        protected abstract void InitializeSettings();
        public abstract bool IsModuleOpen();
        public abstract void SetCurrentModuleInfo(ModuleInfo info);
        public abstract void Show();
        public abstract void Show(object args);

        /// <summary>
        /// Raised through ShowForm. Listeners receive the form and decide how to display it, docked
        /// or split.
        /// </summary>
        public event ModuleFormOpenedEventHandler FormOpened;
        protected void OnFormOpened(Form moduleForm)
        {
            OnFormOpened(moduleForm, false);
        }
        /// <summary>
        /// The handler is copied to a local first, so an unsubscribe between the null test and the
        /// call cannot leave it null.
        /// </summary>
        protected virtual void OnFormOpened(Form moduleForm, bool openSplitDocked)
        {
            ModuleFormOpenedEventHandler handler = this.FormOpened;
            if (handler != null)
            {
                ModuleFormOpenedEventArgs fea = new ModuleFormOpenedEventArgs(moduleForm, openSplitDocked);
                handler(this, fea);
            }
        }

        public DataInterfaceForm DataInterfaceForm
        {
            get { return _DataInterfaceForm; }
        }

        public WorkOrderManagerForm WorkOrderManagerForm
        {
            get { return _WorkOrderManagerForm; }
        }

        /// <summary>
        /// Not cached: ImplementsModule is called again on every read.
        /// </summary>
        public RoadsoftModuleType ModuleType
        {
            get { return ImplementsModule(); }
        }
        /// <summary>
        /// Assigned once in Initialize, using the global user info's connection.
        /// </summary>
        public PhotoStoreManager FileManager
        {
            get { return _FileManager; }
            private set
            {
                if (_FileManager != value)
                {
                    _FileManager = value;
                }
            }
        }
        /// <summary>
        /// Swapping views first unsubscribes from the old view's MapLayers and clears ModuleLayer,
        /// then subscribes to the new view and resolves its layer. If the new view has no layer of
        /// this module's type, Close is called at once. GetModuleLayer searches
        /// _ViewManager.CurrentView rather than the value being assigned. It therefore assumes that
        /// the ViewManager already points at this view, as it does in the ViewManager setter and in
        /// the CurrentViewChanged handler.
        /// </summary>
        protected virtual View CurrentView
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return _CurrentView; }
            set
            {
                if (_CurrentView != value)
                {
                    if (_CurrentView != null)
                    {
                        _CurrentView.MapLayers.ListChanged -= new ListChangedEventHandler(MapLayers_ListChanged);
                        this.ModuleLayer = null;
                    }

                    _CurrentView = value;

                    if (_CurrentView != null)
                    {
                        _CurrentView.MapLayers.ListChanged += new ListChangedEventHandler(MapLayers_ListChanged);
                        this.ModuleLayer = GetModuleLayer();
                        // If there isn't a ModuleLayer then close the Module/Form
                        if (this.ModuleLayer == null)
                        {
                            Close();
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Assigning a non-null builder attaches it to the current module layer straight away
        /// through InitializeFilterBuilder. Assigning null leaves the layer's builder untouched.
        /// </summary>
        public FilterBuilder FilterBuilder
        {
            get
            {
                return _FilterBuilder;
            }
            protected set
            {
                _FilterBuilder = value;
                if (_FilterBuilder != null)
                {
                    InitializeFilterBuilder();
                }
            }
        }
        /// <summary>
        /// The form is resolved lazily: first from ViewManager.HostingForm, and failing that from
        /// Form.ActiveForm. Once found it stays cached until Dispose clears it, even if the
        /// ViewManager changes later. While both sources give null, every read tries again.
        /// </summary>
        protected Form HostingForm
        {
            [System.Diagnostics.DebuggerStepThrough]
            get
            {
                //Try and get the hosting form assoc. with the ViewManager first
                if (this._HostingForm == null)
                {
                    if (this.ViewManager == null)
                    {
                        this._HostingForm = null;
                    }
                    else
                    {
                        this._HostingForm = this.ViewManager.HostingForm;
                    }
                    //if we couldn't get the hosting form from the ViewManager... lets try to set it now.
                    if (this._HostingForm == null)
                    {
                        this._HostingForm = Form.ActiveForm;
                    }
                }
                return this._HostingForm;
            }
        }
        public virtual bool RentenoOnly { get { return false; } }
        public virtual bool DataInterfaceCapable { get { return true; } }
        public virtual bool WorkOrderManagerCapable { get { return true; } }
        /// <summary>
        /// When the old layer is replaced by null, its FilterBuilder is cleared first. When it is
        /// replaced by another layer, the old layer keeps its builder. The old layer is unbound
        /// before the field changes, and the new one is bound before InitializeFilterBuilder hands
        /// it this manager's builder.
        /// </summary>
        protected RSMapLayer ModuleLayer
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return this._ModuleLayer; }
            private set
            {
                if (this._ModuleLayer != value)
                {
                    if (this._ModuleLayer != null)
                    {
                        if (value == null)
                        {
                            this._ModuleLayer.FilterBuilder = null;
                        }
                        this.BindModuleLayer(this._ModuleLayer, true);
                    }

                    this._ModuleLayer = value;

                    if (this._ModuleLayer != null)
                    {
                        this.BindModuleLayer(this._ModuleLayer, false);
                        this.InitializeFilterBuilder();
                    }
                }
            }
        }
        /// <summary>
        /// The text shown by ShowReportsForm when ModuleLayerIsEmpty reports true.
        /// </summary>
        protected virtual string NoDataToReportMessage
        {
            get
            {
                return "There is no data to report on.";
            }
        }
        public ReportEngine ReportEngine
        {
            get
            {
                return this._ReportEngine;
            }
            protected set
            {
                _ReportEngine = value;
            }
        }
        /// <summary>
        /// While this stays false, ShowDataInterface returns without doing anything.
        /// </summary>
        public virtual bool SupportsDataInterface
        {
            get
            {
                return false;
            }
        }
        public virtual bool SupportsMultiEdit
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// The old manager is unbound while the field still refers to it, and the new one is bound
        /// after assignment, because BindViewManager works on the field, not on its argument.
        /// CurrentView then follows the new manager's current view, or null, so assigning null
        /// detaches every handler and clears ModuleLayer.
        /// </summary>
        public ViewManager ViewManager
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return this._ViewManager; }
            protected set
            {
                if (this._ViewManager != value)
                {
                    if (this._ViewManager != null)
                    {
                        BindViewManager(this._ViewManager, true);
                    }

                    this._ViewManager = value;

                    if (this._ViewManager != null)
                    {
                        BindViewManager(this._ViewManager, false);
                    }

                    this.CurrentView = this._ViewManager == null ? null : this._ViewManager.CurrentView;
                    OnPropertyChanged("ViewManager");
                }
            }
        }

        /// <summary>
        /// The work-order table names and the asset ID and activity column names throw
        /// NotImplementedException unless overridden. The other column names have default literals.
        /// </summary>
        public virtual string WorkOrderTableName
        {
            get
            {
                throw new NotImplementedException("Work Order Table Name must be implemented in ModuleManager.");
            }
        }
        public virtual string WorkOrderAssetTableName
        {
            get
            {
                throw new NotImplementedException("Work Order Asset Table Name must be implemented in ModuleManager.");
            }
        }
        public virtual string WorkOrderActivityTableName
        {
            get
            {
                throw new NotImplementedException("Work Order Activity Table Name must be implemented in ModuleManager.");
            }
        }
        public virtual string WorkOrderAssetColIDName
        {
            get
            {
                return "WOItemID";
            }
        }
        public virtual string WorkOrderColAssignedTo
        {
            get
            {
                return "AssignedTo";
            }
        }
        public virtual string WorkOrderColAuthorizedBy
        {
            get
            {
                return "WorkAuthBy";
            }
        }
        public virtual string WorkOrderColCompletionDate
        {
            get
            {
                return "ComplDate";
            }
        }
        public virtual string WorkOrderColEnteredDate
        {
            get
            {
                return "EnteredDate";
            }
        }
        public virtual string WorkOrderColDescription
        {
            get
            {
                return "Description";
            }
        }
        public virtual string WorkOrderColShortDescription
        {
            get
            {
                return "ShortDesc";
            }
        }
        public virtual string WorkOrderColPriority
        {
            get
            {
                return "woPriority";
            }
        }
        public virtual string WorkOrderColStatus
        {
            get
            {
                return "Status";
            }
        }
        public virtual string WorkOrderAssetColAssetIDName
        {
            get
            {
                throw new NotImplementedException("Asset ID column name in Work Order Asset Table must be implemented in ModuleManager.");
            }
        }
        public virtual string WorkOrderAssetColActivityName
        {
            get
            {
                throw new NotImplementedException("Activity ID column name in Work Order Asset Table must be implemented in ModuleManager.");
            }
        }
        /// <summary>
        /// Returns a literal rather than throwing, unlike the asset ID and activity column names.
        /// </summary>
        public virtual string WorkOrderAssetColSubAssetIDName
        {
            get
            {
                return "0";
            }
        }
        #region Find-related
        /// <summary>
        /// Runs when the results grid's context menu is opening. It makes the unselected row under
        /// the mouse the only selected row and the current cell, so the menu acts on that row. Each
        /// row rectangle starts relative to the grid and is shifted by the locations of the grid,
        /// of its FindFeatureControl and of the outer container. For example, a row at X 0 with
        /// offsets 5, 10 and 0 ends up at X 15 in form coordinates, which RectangleToScreen then
        /// converts to screen coordinates. The comparisons are strict, so the border pixels of a
        /// row do not count. A right-click on a row that is already selected changes nothing, so a
        /// multi-row selection survives.
        /// </summary>
        private void CellRightClickSelect(object sender, EventArgs e)
        {
            Point currentMousePos = Cursor.Position;
            DataGridView dataGrid = ((FindFeatureControl)_FindForm.Controls[0].Controls[1]).ResultsGrid;
            foreach (DataGridViewRow row in dataGrid.Rows)
            {
                // With cutOverflow true, rows that are scrolled out of view give an empty
                // rectangle, which can never contain the cursor.
                Rectangle rowRect = dataGrid.GetRowDisplayRectangle(row.Index, true);
                rowRect.X += dataGrid.Location.X + _FindForm.Controls[0].Controls[1].Location.X + _FindForm.Controls[0].Location.X;
                rowRect.Y += dataGrid.Location.Y + _FindForm.Controls[0].Controls[1].Location.Y + _FindForm.Controls[0].Location.Y;
                rowRect = dataGrid.FindForm().RectangleToScreen(rowRect);
                if (currentMousePos.X > rowRect.X &&
                    currentMousePos.X < (rowRect.X + rowRect.Width) &&
                    currentMousePos.Y > rowRect.Y &&
                    currentMousePos.Y < (rowRect.Y + rowRect.Height) &&
                    !row.Selected)
                {
                    dataGrid.ClearSelection();
                    row.Selected = true;
                    dataGrid.CurrentCell = row.Cells[0];
                    return;
                }
            }
        }

        #endregion

        #region Event Handlers
        /// <summary>
        /// A deletion closes the module only if the held module layer is no longer in the view's
        /// collection. Deleting other layers is ignored. An addition is used only while no module
        /// layer is held. It then resolves the layer, creates a filter builder if there is none,
        /// and attaches the builder. Every other change type is ignored.
        /// </summary>
        private void MapLayers_ListChanged(object sender, ListChangedEventArgs e)
        {
            if (e.ListChangedType == ListChangedType.ItemDeleted)
            {
                if (this.ModuleLayer == null)
                {
                    return;
                }

                // Compares by reference, so only the exact layer instance that is held counts as
                // still present.
                if (this._CurrentView.MapLayers.FirstOrDefault((ml) => ml == this.ModuleLayer) == null)
                {
                    this.ModuleLayer = null;
                    Close();
                }
            }
            else if (e.ListChangedType == ListChangedType.ItemAdded)
            {
                if (this._ModuleLayer == null)
                {
                    this.ModuleLayer = GetModuleLayer();
                    if (FilterBuilder == null)
                    {
                        InstantiateFilterBuilder();
                    }

                    SetFilterBuilderMapLayer();
                }
            }
        }

        /// <summary>
        /// Keeps CurrentView in step with the manager, which moves the layer subscription and
        /// resolves the module layer again.
        /// </summary>
        protected virtual void _ViewManager_CurrentViewChanged(object sender, EventArgs e)
        {
            this.CurrentView = this._ViewManager.CurrentView;
        }

        /// <summary>
        /// A disposed ViewManager closes the module. The handlers themselves are detached only when
        /// the ViewManager property is changed.
        /// </summary>
        protected virtual void _ViewManager_Disposed(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// An empty hook. It is still subscribed and unsubscribed by BindViewManager, so overrides
        /// receive the events.
        /// </summary>
        protected virtual void _ViewManager_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
        }

        #endregion

        /// <summary>
        /// Does nothing unless there is both a filter builder and a module layer that is a
        /// BuiltinMapLayer. The builder is always given the layer. The layer is given the builder
        /// only if it has none, so a builder already on the layer is kept.
        /// </summary>
        protected void SetFilterBuilderMapLayer()
        {
            if (FilterBuilder == null || this.ModuleLayer == null)
            {
                return;
            }

            var bml = ModuleLayer as BuiltinMapLayer;
            if (bml == null)
            {
                return;
            }

            FilterBuilder.SetMapLayer(bml);
            if (bml.FilterBuilder == null)
            {
                bml.FilterBuilder = FilterBuilder;
            }
        }

        protected virtual void BindConnectionInfo(IDBConnectionProvider connectionInfo, bool unbind)
        {
        }

        /// <summary>
        /// Called by the ModuleLayer setter, with unbind true for the outgoing layer and false for
        /// the incoming one.
        /// </summary>
        protected virtual void BindModuleLayer(RSMapLayer moduleLayer, bool unbind)
        {
        }

        protected virtual void BindUserInfo(RSUserInfo userInfo, bool unbind)
        {
        }

        /// <summary>
        /// Works on _ViewManager, not on the viewManager argument. This relies on the ViewManager
        /// setter calling it while the field holds the manager being bound or unbound.
        /// </summary>
        protected virtual void BindViewManager(ViewManager viewManager, bool unbind)
        {
            if (unbind == true)
            {
                this._ViewManager.Disposed -= _ViewManager_Disposed;
                this._ViewManager.PropertyChanged -= _ViewManager_PropertyChanged;
                this._ViewManager.CurrentViewChanged -= _ViewManager_CurrentViewChanged;
            }
            else
            {
                this._ViewManager.Disposed += new EventHandler(this._ViewManager_Disposed);
                this._ViewManager.PropertyChanged += new PropertyChangedEventHandler(this._ViewManager_PropertyChanged);
                this._ViewManager.CurrentViewChanged += new System.EventHandler(this._ViewManager_CurrentViewChanged);
            }
        }

        protected bool CheckPermissions(ModulePermissions requiredPerms)
        {
            return CheckPermissions(requiredPerms, string.Empty);
        }

        /// <summary>
        /// Permissions are compared with &lt;, so the numeric order of ModulePermissions ranks the
        /// levels. An equal or higher level passes. Failing the check shows an information box on
        /// HostingForm and returns false, so callers only need to test the result.
        /// </summary>
        protected bool CheckPermissions(ModulePermissions requiredPerms, string deniedMessage)
        {
            RoadsoftModuleType moduleType = ImplementsModule();
            ModulePermissions currUserPerms = CoreUtils.GlobalUserInfo[moduleType];
            if (currUserPerms < requiredPerms)
            {
                string msg = deniedMessage;
                //this msg should only be overwritten when it's generated from the default VELVATEC.Roadsoft.Core.ModuleSettings constructor
                //When the module settings object is used to instantiate the module, this message will get overwritten
                if (string.IsNullOrEmpty(deniedMessage))
                {
                    msg = "You do not have the permissions required to perform this action." + Environment.NewLine + Environment.NewLine + 
                          "   Required: " + requiredPerms.GetEnumDescription() + Environment.NewLine +
                          "   Your Permission Level: " + currUserPerms.GetEnumDescription();
                }
                MessageBox.Show(HostingForm, msg, "Insufficient Permissions", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return false;
            }
            return true;
        }

        /// <summary>
        /// The default is an empty dictionary, so modules without menus contribute nothing.
        /// </summary>
        protected virtual
        Dictionary<DALRINOR.Roadsoft.Shared.PCL.Enums.MenuType, List<ToolStripItem>> GenerateMenus()
        {
            return new Dictionary<DALRINOR.Roadsoft.Shared.PCL.Enums.MenuType, List<ToolStripItem>>();
        }
        /// <summary>
        /// The explicit interface member forwards to the virtual method, so IModuleManager callers
        /// get the override.
        /// </summary>
        Dictionary<DALRINOR.Roadsoft.Shared.PCL.Enums.MenuType, List<ToolStripItem>> IModuleManager.GenerateMenus()
        {
            return this.GenerateMenus();
        }

        public virtual void ImportStaticData()
        {
        }

        /// <summary>
        /// The result is stored so that Dispose can dispose these menu items later.
        /// </summary>
        public Dictionary<DALRINOR.Roadsoft.Shared.PCL.Enums.MenuType, List<ToolStripItem>> GetMenus()
        {
            _PreparedMenuItems = this.GenerateMenus();
            return _PreparedMenuItems;
        }

        /// <summary>
        /// Searches the current view on every read, rather than returning the cached ModuleLayer.
        /// </summary>
        public RSMapLayer MapLayer
        {
            get 
            {
                return GetModuleLayer();
            }
        }

        /// <summary>
        /// Returns null when the module has no known layer type, or when no layer of that type is
        /// loaded. The query reads _ViewManager.CurrentView, so the ViewManager and its current
        /// view must be set. The typed range variable casts every layer in the list to RSMapLayer.
        /// </summary>
        protected virtual RSMapLayer GetModuleLayer()
        {
            var layerType = ImplementsModule().GetLayerForModule();
            if (layerType == RoadsoftLayerType.Unknown)
            {
                return null;
            }
            else
            {
                return (from RSMapLayer ml in _ViewManager.CurrentView.MapLayers
                        where ml.RSLayerType == layerType
                        select ml).FirstOrDefault();
            }
        }

        /// <summary>
        /// The order matters. Assigning the ViewManager binds its events and resolves the layer,
        /// and may already call Close if the layer is absent. Settings are initialized before the
        /// filter builder is created. An override of InstantiateFilterBuilder that assigns
        /// FilterBuilder has it attached to the layer by that property's setter. The file manager
        /// is built last, from the global user info.
        /// </summary>
        public virtual void Initialize(ViewManager viewManager)
        {
            this.ViewManager = viewManager;
            this.InitializeSettings();
            this.InstantiateFilterBuilder();
            this.FileManager = new PhotoStoreManager(CoreUtils.GlobalUserInfo.ConnectionInfo, CoreUtils.GlobalUserInfo);
        }

        /// <summary>
        /// The layer's FilterBuilder is overwritten with this manager's builder, even when that
        /// builder is null, before SetFilterBuilderMapLayer runs.
        /// </summary>
        protected void InitializeFilterBuilder()
        {
            if (ModuleLayer != null)
            {
                ModuleLayer.FilterBuilder = this.FilterBuilder;
                SetFilterBuilderMapLayer();
            }
        }

        protected virtual void InstantiateFilterBuilder()
        {
        }

        /// <summary>
        /// Assumes ModuleLayer is non-null. ShowReportsForm tests for that before calling it.
        /// </summary>
        protected virtual bool ModuleLayerIsEmpty()
        {
            return ModuleLayer.IsEmpty();
        }

        public virtual void MultiEdit()
        {
            MessageBox.Show(HostingForm, "Multi-edit not available for this Module.", "Multi-edit", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        public virtual void ProcessPostImport(object[] parms)
        {
        }

        /// <summary>
        /// When the form is open, the user must confirm, and declining leaves everything unchanged.
        /// The module is then closed, its saved dock layout is cleared and FormStateReset is set.
        /// An open module is reopened through Show so the reset takes effect. Otherwise a
        /// confirmation message is shown.
        /// </summary>
        public void ResetDockWindowState(bool moduleFormIsOpen)
        {
            if (moduleFormIsOpen && MessageBox.Show(HostingForm, "The module will be closed and reopened. Unsaved data may be lost." + Environment.NewLine + "Continue?", 
                                                    "Reset Module Window Layout?", MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
            {
                return;
            }
            Close();
            this.Settings.DockPanelStateXML = string.Empty;
            this.Settings.FormStateReset = true;
            if (moduleFormIsOpen)
            {
                Show();
            }
            else
            {
                MessageBox.Show(HostingForm, "Module window state has been reset.", "Reset Module Window Layout", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        /// <summary>
        /// Follows the same confirm, close and reopen sequence as ResetDockWindowState, but deletes
        /// the saved settings instead. moduleSettings must be a ModuleSettingsBase, or the cast
        /// throws.
        /// </summary>
        public void ResetModuleSettings(bool moduleFormIsOpen, IModuleSettings moduleSettings, RoadsoftModuleType moduleType)
        {
            if (moduleFormIsOpen && MessageBox.Show(HostingForm, "The module will be closed and reopened. Unsaved data may be lost." + Environment.NewLine + "Continue?",
                                                    "Reset Module Settings?", MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
            {
                return;
            }
            Close();
            ModuleSettingsBase.DeleteSavedSettings((ModuleSettingsBase)moduleSettings, moduleType);
            if (moduleFormIsOpen)
            {
                Show();
            }
            else
            {
                MessageBox.Show(HostingForm, "Module Settings have been reset.", "Reset Module Window Layout", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        /// <summary>
        /// Any exception is shown to the user rather than rethrown. A form that reports NotLoaded
        /// is discarded, and nothing is shown.
        /// </summary>
        public virtual void ShowDataInterface()
        {
            try
            {
                if (this.SupportsDataInterface == false)
                {
                    return;
                }

                if (this._DataInterfaceForm == null)
                {
                    using (new ProgressHelper("Populating Data Grid...", this.HostingForm))
                    {
                        _DataInterfaceForm = new DataInterfaceForm(this, this.Settings, false);
                        if (_DataInterfaceForm.NotLoaded)
                        {
                            _DataInterfaceForm = null;
                            return;
                        }
                        // Disposing the form and clearing the field on close means the next call
                        // builds a fresh form with current data.
                        _DataInterfaceForm.FormClosed += (s, fcea) => { _DataInterfaceForm.Dispose(); _DataInterfaceForm = null; };
                        _DataInterfaceForm.StartPosition = FormStartPosition.Manual;
                        // Centres the form over HostingForm using integer division. For example, a
                        // host at (100,50) sized 800x600 and a form sized 400x300 give a position
                        // of (100+200, 50+150) = (300,200).
                        _DataInterfaceForm.Location = new Point(this.HostingForm.Location.X + (this.HostingForm.Width - _DataInterfaceForm.Width) / 2, this.HostingForm.Location.Y + (this.HostingForm.Height - _DataInterfaceForm.Height) / 2);
                        _DataInterfaceForm.Show(this.HostingForm);
                    }
                }
                else
                {
                    // An existing instance is shown again, so its data and position are not
                    // refreshed.
                    _DataInterfaceForm.Show();
                }
            }
            catch (Exception exept)
            {
                CommonUtils.DisplayException(exept, HostingForm);
            }
        }

        /// <summary>
        /// Works like ShowDataInterface, but passes true to DataInterfaceForm and skips the
        /// SupportsDataInterface check. It keeps its own field, so both grids can be open at the
        /// same time.
        /// </summary>
        public void ShowDataInterfaceForWorkOrders()
        {
            try
            {
                if (this._DataInterfaceForWorkOrdersForm == null)
                {
                    using (new ProgressHelper("Populating Data Grid...", this.HostingForm))
                    {
                        _DataInterfaceForWorkOrdersForm = new DataInterfaceForm(this, this.Settings, true);
                        if (_DataInterfaceForWorkOrdersForm.NotLoaded)
                        {
                            _DataInterfaceForWorkOrdersForm = null;
                            return;
                        }
                        _DataInterfaceForWorkOrdersForm.FormClosed += (s, fcea) => { _DataInterfaceForWorkOrdersForm.Dispose(); _DataInterfaceForWorkOrdersForm = null; };
                        _DataInterfaceForWorkOrdersForm.StartPosition = FormStartPosition.Manual;
                        _DataInterfaceForWorkOrdersForm.Location = new Point(this.HostingForm.Location.X + (this.HostingForm.Width - _DataInterfaceForWorkOrdersForm.Width) / 2, this.HostingForm.Location.Y + (this.HostingForm.Height - _DataInterfaceForWorkOrdersForm.Height) / 2);
                        _DataInterfaceForWorkOrdersForm.Show(this.HostingForm);
                    }
                }
                else
                {
                    _DataInterfaceForWorkOrdersForm.Show();
                }
            }
            catch (Exception exept)
            {
                CommonUtils.DisplayException(exept, HostingForm);
            }
        }

        /// <summary>
        /// User settings are loaded again each time a new form is built. There is no NotLoaded
        /// check, unlike the data interface forms.
        /// </summary>
        public void ShowWorkOrderManager()
        {
            try
            {
                if (this._WorkOrderManagerForm == null)
                {
                    using (new ProgressHelper("Populating Work Orders Grid...", this.HostingForm))
                    {
                        _WorkOrderManagerForm = new WorkOrderManagerForm(this, UserSettings.Load(), this.Settings);
                        _WorkOrderManagerForm.FormClosed += (s, fcea) => { _WorkOrderManagerForm.Dispose(); _WorkOrderManagerForm = null; };
                        _WorkOrderManagerForm.StartPosition = FormStartPosition.Manual;
                        _WorkOrderManagerForm.Location = new Point(this.HostingForm.Location.X + (this.HostingForm.Width - _WorkOrderManagerForm.Width) / 2, this.HostingForm.Location.Y + (this.HostingForm.Height - _WorkOrderManagerForm.Height) / 2);
                        _WorkOrderManagerForm.Show(this.HostingForm);
                    }
                }
                else
                {
                    _WorkOrderManagerForm.Show();
                }
            }
            catch (Exception exept)
            {
                CommonUtils.DisplayException(exept, HostingForm);
            }
        }

        /// <summary>
        /// Returns silently when no ReportEngine is set. Errors during the layer load or the report
        /// are shown to the user, not rethrown.
        /// </summary>
        protected virtual void ShowReportsForm()
        {
            if (ReportEngine == null)
            {
                return;
            }
            try
            {
                if (this.ModuleLayer == null)
                {
                    if (MessageBox.Show(this.HostingForm, "Layer must be loaded in order to run reports. Load layer?", "Cannot Run Reports", MessageBoxButtons.OKCancel, MessageBoxIcon.Question) ==
                        DialogResult.Cancel)
                    {
                        return;
                    }
                    // ModuleLayer is tested again afterwards because it may still be null after
                    // this load attempt. In that case the empty-data check is skipped and the
                    // report form still opens.
                    this.SneakyLoadLayer();
                }
                if (this.ModuleLayer != null && this.ModuleLayerIsEmpty())
                {
                    MessageBox.Show(this.HostingForm, NoDataToReportMessage, "No Data for Reporting", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                    return;
                }

                // The dialog is modal and is disposed as soon as it closes.
                using (ReportForm frm = new ReportForm(this.ReportEngine, this.FilterBuilder))
                {
                    frm.ShowDialog(this.HostingForm);
                }
            }
            catch (Exception exept)
            {
                CommonUtils.DisplayException(exept, HostingForm);
            }
        }

        protected void ShowForm(Form form)
        {
            ShowForm(form, false);
        }
        /// <summary>
        /// Nothing here displays the form. It is only handed to the FormOpened listeners, together
        /// with the split-docked flag.
        /// </summary>
        protected void ShowForm(Form form, bool openSplitDocked)
        {
            if (form == null)
            {
                throw new ArgumentNullException("form", "Parameter 'form' can not be null.");
            }
            this.OnFormOpened(form, openSplitDocked);
        }
        /// <summary>
        /// Modules of type None load nothing. A held module layer that is missing from the current
        /// view's collection is treated as a broken state and throws CoreException, rather than
        /// loading a second copy.
        /// </summary>
        protected void SneakyLoadLayer()
        {
            if (this.ImplementsModule() == RoadsoftModuleType.None)
            {
                return;
            }

            if (this.ModuleLayer != null && this._ViewManager.CurrentView.MapLayers.Contains(this.ModuleLayer) == false)
            {
                throw new CoreException("Inconsistent state detected : The handle to " + this.ModuleLayer.DisplayName + " is not found in the CurrentView's MapLayers collection.");
            }

            SneakyLoadLayer(this.ImplementsModule().GetLayerForModule());
        }

        /// <summary>
        /// An Unknown type, or a layer type that is already in the view, returns without loading
        /// anything.
        /// </summary>
        protected virtual void SneakyLoadLayer(RoadsoftLayerType layerType)
        {

            if (layerType == RoadsoftLayerType.Unknown)
            {
                return;
            }

            // By 'sneaky' we mean load the built-in layer if it hasn't been already
            if (this.CurrentView.MapLayers.Contains(layerType))
            {
                return;
            }

            // The previous cursor is restored in finally, so a failed load does not leave the wait
            // cursor showing.
            Cursor oldCursor = this.HostingForm.Cursor;
            try
            {
                this.HostingForm.Cursor = Cursors.WaitCursor;

                View cv = this.CurrentView;
                // LoadBuiltInLayer takes the view by reference, so a local copy is passed instead
                // of the property.
                View.LoadBuiltInLayer(ref cv, layerType);

                if (this.FilterBuilder == null)
                {
                    this.InstantiateFilterBuilder();
                }
                return;
            }
            catch (Exception exept)
            {
                // Wraps any failure in CoreException, keeping the layer type in the message and
                // the original exception as its inner exception.
                throw new CoreException("Exception trying to load layer (" + layerType.ToString() + ") to viewer.", exept);
            }
            finally
            {
                this.HostingForm.Cursor = oldCursor;
            }
        }

        #region Find-related

        /// <summary>
        /// Reads the FindForm property to decide whether find is available, then shows the
        /// _FindForm field.
        /// </summary>
        public void Find()
        {
            if (FindForm == null)
            {
                MessageBox.Show(this.HostingForm, "Find has not been implemented for this layer.", "Find", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                return;
            }
            try
            {
                // A null Owner marks the first showing. Only then is the form given its owner and
                // the context-menu handler attached, which keeps the handler from being attached
                // again on later calls.
                if (_FindForm.Owner == null)
                {
                    _FindForm.Show(this.HostingForm);
                    ((FindFeatureControl)_FindForm.Controls[0].Controls[1]).MenuStrip.Opening += new CancelEventHandler(CellRightClickSelect);
                }
                else
                {
                    _FindForm.Show();
                }
            }
            catch (Exception exception)
            {
                CommonUtils.DisplayException(exception, HostingForm);
            }
        }

        /// <summary>
        /// Returns null here, which makes Find report that find is not implemented.
        /// </summary>
        protected virtual Form FindForm
        {
            get { return null; }
        }
        #endregion

        #region IDisposable Members and Props

        #region INotifyPropertyChanged Members
        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// CallerMemberName fills in the calling property's name when no argument is given.
        /// </summary>
        protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChangedEventHandler handler = this.PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        /// <summary>
        /// The explicit interface event forwards to the public event, so subscribers through either
        /// share one invocation list.
        /// </summary>
        event PropertyChangedEventHandler INotifyPropertyChanged.PropertyChanged
        {
            add { this.PropertyChanged += value; }
            remove { this.PropertyChanged -= value; }
        }
        #endregion

        #region IDisposable Members
        [field: NonSerialized]
        public event System.EventHandler Disposed;
        [field: NonSerialized]
        public event System.EventHandler Disposing;
        [Browsable(false)]
        public bool IsDisposed
        {
            get { return _Disposed; }
        }
        [Browsable(false)]
        public bool IsDisposing
        {
            get { return _IsDisposing; }
            protected set
            {
                _IsDisposing = value;
            }
        }

        /// <summary>
        /// Also suppresses finalization, since cleanup has been done explicitly.
        /// </summary>
        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }
        void IDisposable.Dispose()
        {
            this.Dispose();
        }

        /// <summary>
        /// Only the disposing=true path does any work, and a second call returns immediately. Each
        /// cleanup step is guarded on its own so that one failure does not stop the rest. Failures
        /// are written to the trace, except for Close, whose failures are dropped silently.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (object.Equals(_Disposed, true))
                {
                    return;
                }

                // CompareExchange installs the lock object only if none exists, so competing
                // callers end up locking on the same object.
                Interlocked.CompareExchange(ref _DisposeLock, new object(), null);
                lock (_DisposeLock)
                {
                    _IsDisposing = true;
                    OnDisposing();

                    //Because dispose should always be called, we shouldn't let exceptions loose
                    #region try/catch'd Calls
                    try
                    {
                        // Closes the module before the ViewManager is detached, while its views
                        // and layer are still reachable.
                        this.Close();
                    }
                    catch { }
                    try
                    {
                        // Goes through the setter, so the event handlers are unbound and
                        // CurrentView and ModuleLayer are cleared as well.
                        this.ViewManager = null;
                    }
                    catch (Exception ex)
                    {
                        System.Diagnostics.Trace.WriteLine("Swallowed exception (" + ex.GetType().Name + ") ViewManager=null: " + ex.ToHumanReadableString(), typeof(ModuleManagerBase).Name);
                    }
                    #endregion

                    #region Dispose managed resources
                    //Just like using() kind of pattern allows us to not have to explicitly call dispose
                    //  where the statement is used, it is generally better to clean up where it was instantiated
                    //  also allows us to ensure things get cleaned up if a class does not use the ManagerBase protocol
                    if (this._FilterBuilder != null)
                    {
                        try
                        {
                            this._FilterBuilder.Dispose();
                            this._FilterBuilder = null;
                        }
                        catch (Exception ex)
                        {
                            System.Diagnostics.Trace.WriteLine("Swallowed exception (" + ex.GetType().Name + ") disposing of the Module Manager's FilterBuilder: " + ex.ToHumanReadableString(), typeof(ModuleManagerBase).Name);
                        }
                    }
                    if (this._PreparedMenuItems != null)
                    {
                        foreach (var items in this._PreparedMenuItems.Values)
                        {
                            foreach (var item in items)
                            {
                                // Null items and items that are already disposed are skipped. A
                                // failure on one item is traced, and the remaining items are still
                                // processed.
                                if (item != null && item.IsDisposed == false)
                                {
                                    try
                                    {
                                        item.Dispose();
                                    }
                                    catch (Exception ex)
                                    {
                                        System.Diagnostics.Trace.WriteLine("Swallowed exception (" + ex.GetType().Name + ") disposing of " + item.Name + ": " + ex.ToString(), this.GetType().Name);
                                    }
                                }
                            }
                        }
                        this._PreparedMenuItems.Clear();
                    }
                    this._PreparedMenuItems = null;
                    try
                    {
                        // Settings is read through the abstract property and disposed only if the
                        // object implements IDisposable.
                        var settings = this.Settings;
                        if (settings != null && settings is IDisposable)
                        {
                            ((IDisposable)settings).Dispose();
                        }
                    }
                    catch (Exception ex)
                    {
                        System.Diagnostics.Trace.WriteLine("Swallowed exception (" + ex.GetType().Name + ") trying to dispose of the module settings object: " + ex.ToString(), this.GetType().Name);
                    }
                    #endregion
                    #region De-reference disposables ... null them
                    this._HostingForm = null;
                    #endregion

                    // The flags are set before Disposed is raised, so handlers see IsDisposed as
                    // true and IsDisposing as false.
                    _Disposed = true;
                    _IsDisposing = false;
                    OnDisposed();
                }
            }
        }
        /// <summary>
        /// Raised last, after all cleanup under the lock has finished.
        /// </summary>
        protected virtual void OnDisposed()
        {
            EventHandler handler = this.Disposed;
            if (handler != null)
            {
                handler(this, System.EventArgs.Empty);
            }
        }
        /// <summary>
        /// Raised after IsDisposing is set and before any cleanup, so listeners can still reach the
        /// manager's state.
        /// </summary>
        protected virtual void OnDisposing()
        {
            EventHandler handler = this.Disposing;
            if (handler != null)
            {
                handler(this, System.EventArgs.Empty);
            }
        }
        #endregion
        #endregion

        /// <summary>
        /// A public instance field, not a constant, whose value equals its own name.
        /// </summary>
        public string SELECTION_SILENCER = "SELECTION_SILENCER";

        /// <summary>
        /// Does nothing. The manager's state is set up by Initialize, which must be called before
        /// the view-dependent members are used.
        /// </summary>
        protected ModuleManagerBase()
        {
        }
    }
}
