/*
 * Hosts an asset module's docking workspace: a shape-group grid and an item grid sit above a
 * DockPanel that holds the asset editor pane, a minimap, document attachments and one list pane
 * per declared activity or sub-asset model. Selection flows both ways between the two grids, a
 * ModuleSelectionManager and the BuiltinMapLayer. While the grids are updated from code, their own
 * SelectionChanged handlers are detached so the update is not echoed back. Child panes are created
 * lazily and wired through property setters, and their requests are raised again as this form's
 * events. The dock layout and splitter positions are restored from EntityMirrorModuleSettings when
 * the form is shown and saved back when it closes, and the _IsDirty flag decides when edits push
 * refreshed data to the map layer.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using DALRINOR.Common.DB.PCL;
using DALRINOR.Common.DB.PCL.CustomFields;
using DALRINOR.Common.PCL;
using DALRINOR.Common.Utils;
using DALRINOR.Common.Extensions.PCL;
using DALRINOR.Common.WinForms.BindingLists;
using DALRINOR.Entity.Storage;
using DALRINOR.Entity.View.WinForms;
using DALRINOR.Roadsoft.Shared.PCL;
using DALRINOR.Roadsoft.Shared.PCL.EntityMirroring;
using DALRINOR.Roadsoft.Shared.PCL.EntityMirroring.ReportCustomization;
using DALRINOR.WinForms.Controls;
using VELVATEC.Roadsoft.Core;
using VELVATEC.Roadsoft.Shared;
using VELVATEC.Roadsoft.Shared.Forms;
using VELVATEC.Roadsoft.Shared.Forms.EntityMirroring;
using WeifenLuo.WinFormsUI.Docking;
using VisualHint.SmartPropertyGrid;

namespace VELVATEC.Roadsoft.Core.EntityMirroring
{
    public partial class EntityMirrorModuleDockParentForm : BindingDockContent, IModuleDockParent, IForeignModelHandler
    {
        #region Fields

        /// <summary>
        /// Supplies data to the document attachments pane and the minimap, and receives the current
        /// feature ID when the map selection changes.
        /// </summary>
        private readonly EntityMirrorRoadsoftDataManager _DataManager;
        private readonly IModuleManager _ModuleManager;
        private readonly ModulePermissions _Permissions;
        /// <summary>
        /// Persisted module settings. They are read for the dock layout, splitter distances and
        /// item grid view settings, and written back when the user moves a splitter, floats or
        /// docks the form, or closes it.
        /// </summary>
        private readonly EntityMirrorModuleSettings _Settings;
        /// <summary>
        /// Source of the module type, of the entity initializer that declares the model lists, and
        /// of the cached shapes that are reverted when map layer data changes.
        /// </summary>
        private readonly IRoadsoftShapeDBSet _ShapeDBSet;
        private readonly ViewManager _ViewManager;

        /// <summary>
        /// Model list panes keyed by their PersistString; keys are matched against the persist
        /// strings found in a saved layout. The constructor replaces this instance with the
        /// caller's dictionary, and an empty one makes the form generate its panes itself.
        /// </summary>
        private readonly Dictionary<string, ModelListInitializationHelper> _ModelListHelper =
                new Dictionary<string, ModelListInitializationHelper>();

        /// <summary>
        /// Backing field for the lazily created asset editor pane. Assign it only through the
        /// AssetContent property so that its event subscriptions stay paired.
        /// </summary>
        private AssetContent _AssetContent;
        private DocsForm _DocumentAttachments;
        private ModuleMinimapForm _MiniMap;
        private BuiltinMapLayer _MapLayer;
        private ModuleSelectionManager _SelectionManager;
        /// <summary>
        /// Set true at construction, after an asset save and by IsDirty(true), and set false when
        /// an asset pane is attached. While it is false, layer data updates and custom field lookup
        /// edits push entity mirror data to the map layer.
        /// </summary>
        private bool _IsDirty;

        #endregion Fields

        #region Overrides of Control

        /// <summary>
        /// When true, the next item grid initialization clears and rebuilds the columns and then
        /// resets this to false. Later entity types reuse the existing columns until a caller sets
        /// it to true again.
        /// </summary>
        public bool RefreshItemDataGridViewColumns { get; set; } = true;

        /// <summary>
        /// Intercepts Ctrl+Tab and Ctrl+Shift+Tab before the default command key handling sees
        /// them.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            if ((keyData & Keys.Control) == Keys.Control && (keyData & Keys.KeyCode) == Keys.Tab)
            {
                if ((keyData & Keys.Shift) == Keys.Shift)
                {
                    Trace.WriteLine("Find Previous Window");
                }
                else
                {
                    Trace.WriteLine("Find Next Window");
                }

                // Returning true marks the key as handled, so it never reaches base.ProcessCmdKey;
                // only a trace line is written for either direction.
                return true;
            }

            return base.ProcessCmdKey(ref msg, keyData);
        }

        #endregion Overrides of Control
    
        /// <summary>
        /// Acts only when an entity is selected and its runtime type matches the first entity on
        /// the current group. The cached copy of the shape with the selected entity's ID is
        /// reverted, so the next read loads it fresh.
        /// </summary>
        private void _MapLayer_LayerDataUpdated(LayerDataUpdatedEventArgs e)
        {
            if (_SelectionManager?.Selection?.Entity != null &&
                _SelectionManager.Selection.Entity.GetType() ==
                _SelectionManager.Selection.EntitiesOnPR.First().GetType())
            {
                //if the currently selected item's map layer data updated, this ensures it is reloaded, not cached
                _ShapeDBSet.Revert(
                                   _SelectionManager.Selection.EntitiesOnPR.First(
                                                                                  ent =>
                                                                                  ((IShape)ent).ID ==
                                                                                  _SelectionManager.Selection.Entity
                                                                                                   .ID));
                // Repaints the item grid so that the selected row shows the reloaded entity.
                RefreshItemDataGridView();

                // Data goes on to the map only while the form is not dirty, for example after an
                // asset pane was attached and before the next save marked the form dirty.
                if (!_IsDirty)
                {
                    _MapLayer.UpdateEntityMirrorData();
                }
            }
        }

        #region Constructors

        /// <summary>
        /// Wires the form to its collaborators. A non-empty modelList supplies prebuilt model list
        /// panes; an empty one makes the form discover and build them from the entity initializer.
        /// </summary>
        public EntityMirrorModuleDockParentForm(IRoadsoftShapeDBSet shapeDBSet, EntityMirrorModuleSettings settings,
                                                ModulePermissions permissions,
                                                EntityMirrorRoadsoftDataManager dataManager,
                                                IModuleManager moduleManager, BuiltinMapLayer mapLayer,
                                                ViewManager viewManager,
                                                Dictionary<string, ModelListInitializationHelper> modelList,
                                                ModuleSelectionManager moduleSelectionManager)
                : base((ICTTSettings)null)
        {
            HasSettings = false;
            // The designer controls must exist before anything below touches the grids, the split
            // containers or the DockPanel.
            InitializeComponent();

            Utilities.SetFontForAllControls(this);
            Utilities.ScaleFormControlImages(this);
            DALRINOR.DockPanelSuite.ThemeUtils.SetDockPanelGlobalTheme(this);

            // Assigned through the property so that the form subscribes to the manager's
            // SelectionChanged event immediately.
            SelectionManager = moduleSelectionManager;

            // Example: the convenience constructor passes an empty dictionary, so Count is 0 and
            // AutoGenerateForms is true.
            AutoGenerateForms = modelList.Count == 0;
            _ModelListHelper = modelList;
            _MapLayer = mapLayer;
            // The form starts dirty; attaching the asset pane later resets the flag to false.
            IsDirty(true);
            _MapLayer.LayerDataUpdated += _MapLayer_LayerDataUpdated;
            // These fields must be set before the AssetContent access or the InitializeModelLists
            // call further down, because both read the settings, permissions and shape set.
            _Settings = settings;
            _Permissions = permissions;
            _DataManager = dataManager;
            _ModuleManager = moduleManager;
            _ViewManager = viewManager;
            _ShapeDBSet = shapeDBSet;

            Disposed += EntityMirrorModuleDockParentForm_Disposed;
            Shown += EntityMirrorModuleDockParentForm_Shown;
            DockStateChanged += EntityMirrorModuleDockParentForm_DockStateChanged;
            // Registered before the closing handler below, so that handler already sees e.Cancel
            // and returns early. A close by the user is refused while CloseButton is false, which
            // the designer sets.
            FormClosing += (o, e) =>
                           {
                               if (e.CloseReason == CloseReason.UserClosing && !CloseButton)
                               {
                                   // Cancel the Close
                                   e.Cancel = true;
                               }
                           };
            FormClosing += EntityMirrorModuleDockParentForm_Closing;

            // Columns are built explicitly from attributes, so automatic column generation is
            // switched off for both grids.
            _PRDataGridView.AutoGenerateColumns = false;
            Utilities.SetDataGridViewDefaults(_PRDataGridView);
            _ItemDataGridView.AutoGenerateColumns = false;
            Utilities.SetDataGridViewDefaults(_ItemDataGridView);
            // After each rebind, the last visible column is set to fill the remaining width.
            // Errors are traced and swallowed so that a change of binding never fails on layout.
            _ItemDataGridView.DataSourceChanged += (sender, args) =>
            {
                // Skipped while the form is being disposed or when the source was cleared, which
                // UpdateGridSelections does on purpose before each rebind.
                if (!IsDisposed && !Disposing && _ItemDataGridView.DataSource != null)
                {
                    try
                    {
                        DataGridViewColumn lastColumn =
                            _ItemDataGridView.Columns.GetLastColumn(DataGridViewElementStates.Visible,
                                                                    DataGridViewElementStates.None);
                        if (lastColumn != null)
                            lastColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
                    }
                    catch (Exception ex)
                    {
                        Trace.WriteLine(
                                        String.Format(
                                                      "Swallowed exception ({0}) setting ItemDataGridView's last column to Autosize Fill: {1}",
                                                      ex.GetType().Name, ex.ToHumanReadableString()),
                                        "EntityMirrorModuleDockParentForm");
                    }
                }
            };
            // Whenever the form's binding context changes, it is pushed to the asset pane and to
            // every model list pane.
            BindingContextChanged += (sender, args) => BindForms();
            // With panes supplied by the caller, reading AssetContent here creates the asset pane
            // at once; otherwise the model list panes are built from the entity initializer.
            if (!AutoGenerateForms)
            {
                AssetContent.ShowPrintScreenButton = true;
            }
            else
                InitializeModelLists(this);

            // Assigned through the type, so this handler is shared by every BindingDockContent and
            // not just this form.
            BindingDockContent.BaseFormExceptionHandler = BaseFormExceptionHandler;
            // Map selection changes are pulled into the selection manager and the grids.
            _MapLayer.SelectionChanged += UpdateSelectedGrid_OnMapLayerSelectionChanged;
        }
    
        /// <summary>
        /// Shows exceptions reported by BindingDockContent instances through the common display
        /// routine.
        /// </summary>
        private static void BaseFormExceptionHandler(Exception ex)
        {
            CommonUtils.DisplayException(ex);
        }

        /// <summary>
        /// Setting SelectionManager to null unsubscribes from the manager. Disposing the asset pane
        /// then fires its Disposed handler, which clears the field and detaches the pane's events.
        /// </summary>
        private void EntityMirrorModuleDockParentForm_Disposed(object sender, EventArgs e)
        {
            SelectionManager = null;
            
            if (_AssetContent != null)
            	_AssetContent.Dispose();
        }

        /// <summary>
        /// Passes an empty dictionary, so a form built this way always generates its own model list
        /// panes.
        /// </summary>
        public EntityMirrorModuleDockParentForm(IRoadsoftShapeDBSet shapeDBSet, EntityMirrorModuleSettings settings,
                                                ModulePermissions permissions,
                                                EntityMirrorRoadsoftDataManager dataManager,
                                                IModuleManager moduleManager,
                                                BuiltinMapLayer mapLayer,
                                                ViewManager viewManager, ModuleSelectionManager moduleSelectionManager)
                : this(shapeDBSet, settings, permissions, dataManager, moduleManager,
                       mapLayer, viewManager,
                       new Dictionary<string, ModelListInitializationHelper>(), moduleSelectionManager)
        {

        }

        #endregion Constructors

        #region Properties

        /// <summary>
        /// Moves the SelectionChanged subscription from the old manager to the new one. Assigning
        /// null only unsubscribes.
        /// </summary>
        public ModuleSelectionManager SelectionManager
        {
            get { return _SelectionManager; }
            set
            {
                if (_SelectionManager != null)
                    _SelectionManager.SelectionChanged -= _SelectionManager_SelectedItemsChanged;
                _SelectionManager = value;
                if (_SelectionManager != null)
                    _SelectionManager.SelectionChanged += _SelectionManager_SelectedItemsChanged;
            }
        }

        private void _SelectionManager_SelectedItemsChanged(object sender, ModuleSelectionEventArgs e)
        {
            UpdateGridSelections(e.Selection);
        }

        /// <summary>
        /// Brings both grids in line with a selection without echoing it back. The grid
        /// SelectionChanged handlers are detached first and attached again at the end, whichever
        /// branch runs.
        /// </summary>
        private void UpdateGridSelections(ModuleSelection selection)
        {
            _PRDataGridView.SelectionChanged -= PRDataGridView_SelectionChanged;
            _ItemDataGridView.SelectionChanged -= OnShapeGridViewOnSelectionChanged;

            // An empty or null selection leaves both grids as they are.
            if (!ReferenceEquals(selection, ModuleSelection.EmptySelection) && selection != null)
            {
                // The column layout comes from the runtime type of the first group, so every group
                // shown in this grid uses that type's columns.
                var itemType = selection.SelectedGroups.First().GetType();
                if (!ReferenceEquals(_PRDataGridView.DataSource, selection.SelectedGroups))
                {
                    // Columns are built from attributes on that type, with IsSelectedOnMap passed
                    // to ConfigureColumnsByAttributes, and the last column then fills the
                    // remaining width.
                    _PRDataGridView.ConfigureColumnsByAttributes(itemType, "IsSelectedOnMap");
                    _PRDataGridView.Columns.Cast<DataGridViewColumn>().Last().AutoSizeMode =
                        DataGridViewAutoSizeColumnMode.Fill;
                    // The groups are copied into a SortableBindingList, which becomes the grid's
                    // data source.
                    var sortableBindingList = new SortableBindingList<IShapeGroup>();
                    foreach (IShapeGroup item in selection.SelectedGroups)
                    {
                        sortableBindingList.Add(item);
                    }

                    _PRDataGridView.DataSource = sortableBindingList;
                }

                // First throws when no row carries the selected group's ID, so PRNo must be one of
                // SelectedGroups.
                DataGridViewRow prItemRow = _PRDataGridView.Rows.Cast<DataGridViewRow>().First(
                                                                                               dgvr =>
                                                                                               ((IShapeGroup)dgvr.DataBoundItem).ID == selection.PRNo.ID);
                if (!prItemRow.Selected)
                {
                    prItemRow.Selected = true;
                }

                // With no entities on the group, the item grid is unbound and left empty.
                if (selection.EntitiesOnPR.Any())
                {
                    // Rebinds only when the entity collection is a different object. Clearing the
                    // source first makes the grid drop its old rows before
                    // InitializeItemDataGridView configures it for the type of the first entity.
                    if (!ReferenceEquals(_ItemDataGridView.DataSource, selection.EntitiesOnPR))
                    {
                        // to force deep refresh
                        _ItemDataGridView.DataSource = null;
                        InitializeItemDataGridView(selection.EntitiesOnPR.First().GetType());
                        _ItemDataGridView.DataSource = selection.EntitiesOnPR;
                    }

                    // Runs on every call, even when the source was kept, so the highlighted row
                    // follows selection.Entity.
                    UpdateGridSelectedEntity(selection);
                }
                else
                {
                    _ItemDataGridView.DataSource = null;
                }
            }

            // Handlers are attached again so that user clicks feed the selection manager once
            // more.
            _PRDataGridView.SelectionChanged += PRDataGridView_SelectionChanged;
            _ItemDataGridView.SelectionChanged += OnShapeGridViewOnSelectionChanged;
        }

        /// <summary>
        /// Moves the item grid's highlighted row to selection.Entity, but only when some row is
        /// selected and its ID differs; with no selected row nothing changes. Example: the row with
        /// ID 7 is selected and the entity has ID 9, so the row with ID 9 is found and selected.
        /// </summary>
        private void UpdateGridSelectedEntity(ModuleSelection selection)
        {
            if (_ItemDataGridView.SelectedRows.Count > 0 &&
                   ((IShape)_ItemDataGridView.SelectedRows[0].DataBoundItem).ID != selection.Entity.ID)
            {
                try
                {
                    // First throws when no row carries that ID; the exception is traced and then
                    // thrown on to the caller.
                    DataGridViewRow assetItemRow = _ItemDataGridView.Rows.Cast<DataGridViewRow>().First(
                                                                                                         dgvr =>
                                                                                                         ((IShape)dgvr.DataBoundItem).ID == selection.Entity.ID);
                                assetItemRow.Selected = true;
                                // Redraws any invalidated area of the group grid.
                                _PRDataGridView.Update();
                }
                catch (Exception ex)
                {
                    Trace.WriteLine(ex.Message);
                    throw ex;
                }
            }
        }

        /// <summary>
        /// Fixed at construction: true when no model list panes were supplied.
        /// </summary>
        private bool AutoGenerateForms { get; }

        /// <summary>
        /// Created on first access with the data, module and view managers.
        /// </summary>
        public DocsForm DocumentAttachments
        {
            get
            {
                if (_DocumentAttachments == null)
                {
                    _DocumentAttachments = new DocsForm(_DataManager, _ModuleManager, _ViewManager);
                    // When this pane is disposed the field is cleared, so the next access creates
                    // a fresh pane.
                    _DocumentAttachments.Disposed += _DocumentAttachments_Disposed;
                }

                return _DocumentAttachments;
            }
        }

        private void _DocumentAttachments_Disposed(object sender, EventArgs e)
        {
            try
            {
                _DocumentAttachments = null;
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex);
            }
        }

        /// <summary>
        /// Created on first access. The module minimap receives _DataManager in both of its first
        /// two arguments, and the map layer last.
        /// </summary>
        private ModuleMinimapForm MiniMap
        {
            get
            {
                if (_MiniMap == null)
                {
                    var moduleMinimap = new ModuleMinimap(_DataManager, _DataManager, _ModuleManager, _ViewManager,
                                                          _MapLayer);
                    _MiniMap = new ModuleMinimapForm(moduleMinimap);
                }

                return _MiniMap;
            }
        }

        /// <summary>
        /// Taken from the shape set; it also selects the permission list used when the asset pane
        /// is created.
        /// </summary>
        public RoadsoftModuleType Module
        {
            get { return _ShapeDBSet.RoadsoftModuleType; }
        }

        /// <summary>
        /// Reading or writing this creates the asset pane if it does not exist yet.
        /// </summary>
        public bool ShowDefaultEditButton
        {
            get { return AssetContent.ShowDefaultEditButton; }
            set { AssetContent.ShowDefaultEditButton = value; }
        }

        /// <summary>
        /// Builds the model list panes on demand when none are registered, then returns a new
        /// snapshot object on each read. Its ActivitiesAndSubAssets is the dictionary's live Values
        /// collection, so panes removed later disappear from it too.
        /// </summary>
        public ModuleForms Forms
        {
            get
            {
                if (!_ModelListHelper.Any())
                    InitializeModelLists(this);

                return new ModuleForms(AssetContent, DocumentAttachments, _ModelListHelper.Values);
            }
        }

        /// <summary>
        /// Lazily created asset editor pane. A disposed pane clears itself through its Disposed
        /// handler, and the next read builds a replacement.
        /// </summary>
        public AssetContent AssetContent
        {
            get
            {
                if (_AssetContent == null)
                {
                    // Assigns through the private setter rather than the field so that the new
                    // pane's events get attached. Its permission list is looked up by this
                    // module's type, and its tab caption is the layer's display name followed by
                    // Inventory.
                    AssetContent = new AssetContent(_Settings,
                                                    CoreUtils.GlobalUserInfo.ModulePermissionsList[Module])
                    {
                        TabText = _MapLayer.DisplayName + " Inventory",
                        CloseButtonVisible = false,
                        Permissions = _Permissions,
                        ShowDefaultEditButton = false
                    };
                    _AssetContent.ShowPrintScreenButton = true;
                }

                return _AssetContent;
            }
            // Detaches every handler from the old pane and attaches the same set to the new one,
            // so a swap never leaves duplicate or dangling subscriptions. Attaching a pane also
            // clears the dirty flag.
            private set
            {
                if (_AssetContent != null)
                {
                    _AssetContent.LookupEditRequested -= DockContent_LookupEditRequested;
                    _AssetContent.Disposed -= _AssetContent_Disposed;
                    _AssetContent.CustomFieldLookupEditRequested -= DockContent_CustomFieldLookupEditRequested;
                    _AssetContent.AssetSaved -= _AssetContent_AssetSaved;
                    _AssetContent.MultiEditRequested -= _AssetContent_MultiEditRequested;
                    _AssetContent.AddReminderRequested -= _AssetContent_AddReminderRequested;
                    _AssetContent.EditLocationRequested -= AssetContent_EditLocationRequested;
                    _AssetContent.DeleteLocationRequested -= AssetContent_DeleteLocationRequested;
                    _AssetContent.UndoActivated -= _AssetContent_UndoActivated;
                    _AssetContent.PrintScreenReportRequested -= AssetContent_PrintScreenReportRequested;
                }

                _AssetContent = value;

                if (_AssetContent != null)
                {
                    IsDirty(false);
                    _AssetContent.Disposed += _AssetContent_Disposed;
                    _AssetContent.UndoActivated += _AssetContent_UndoActivated;
                    _AssetContent.LookupEditRequested += DockContent_LookupEditRequested;
                    _AssetContent.CustomFieldLookupEditRequested += DockContent_CustomFieldLookupEditRequested;
                    _AssetContent.AssetSaved += _AssetContent_AssetSaved;
                    _AssetContent.MultiEditRequested += _AssetContent_MultiEditRequested;
                    _AssetContent.AddReminderRequested += _AssetContent_AddReminderRequested;
                    _AssetContent.EditLocationRequested += AssetContent_EditLocationRequested;
                    _AssetContent.DeleteLocationRequested += AssetContent_DeleteLocationRequested;
                    _AssetContent.PrintScreenReportRequested += AssetContent_PrintScreenReportRequested;
                    // Set again here because the getter and the constructor set it too, and every
                    // pane assigned through this setter shows the button.
                    _AssetContent.ShowPrintScreenButton = true;
                }
            }
        }

        /// <summary>
        /// Goes through the setter so that the disposed pane's handlers are detached before the
        /// field becomes null.
        /// </summary>
        private void _AssetContent_Disposed(object sender, EventArgs e)
        {
            try
            {
                AssetContent = null;
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex);
            }
        }

        private void _AssetContent_UndoActivated(object sender, EventArgs e)
        {
            OnUndoActivated();
        }

        /// <summary>
        /// Raised when the asset pane asks for the matching action; the form only passes the
        /// request on to its own subscribers.
        /// </summary>
        public event EventHandler MultiEditRequested;
        public event EventHandler AddReminderRequested;
        public event EventHandler EditLocationRequested;
        public event EventHandler DeleteLocationRequested;
        public event EventHandler PrintScreenReportRequested;

        public event EventHandler PrintScreenReportSingleSideRequested;

        /// <summary>
        /// These handlers raise the asset pane's requests again from this form, so subscribers see
        /// this form as the sender.
        /// </summary>
        private void AssetContent_DeleteLocationRequested(object sender, EventArgs e)
        {
            OnDeleteLocationRequested();
        }

        private void AssetContent_EditLocationRequested(object sender, EventArgs e)
        {
            OnEditLocationRequested();
        }

        private void _AssetContent_MultiEditRequested(object sender, EventArgs e)
        {
            OnMultiEditRequested();
        }

        private void _AssetContent_AddReminderRequested(object sender, EventArgs e)
        {
            OnAddReminderRequested();
        }

        private void AssetContent_PrintScreenReportRequested(object sender, EventArgs e)
        {
            OnPrintScreenReportRequested();
        }

        public event EventHandler AssetSaved;

        /// <summary>
        /// After a save the form is marked dirty, subscribers are told, and the item grid repaints
        /// to show the changed values. Any error is displayed rather than thrown back into the
        /// pane.
        /// </summary>
        private void _AssetContent_AssetSaved(object sender, EventArgs e)
        {
            try
            {
                IsDirty(true);
                OnAssetSaved();
                _ItemDataGridView.Refresh();
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex);
            }
        }

        /// <summary>
        /// The null-conditional call makes this do nothing when the grid field is null.
        /// </summary>
        public void RefreshItemDataGridView()
        {
            _ItemDataGridView?.Refresh();
        }

        #endregion Properties

        #region Methods

        /// <summary>
        /// Lays out the panes from scratch: the asset pane is shown in the DockPanel, the minimap
        /// is docked left, attachments go to left auto-hide, and each model list pane uses its own
        /// preferred state. Binding contexts are then pushed to the panes.
        /// </summary>
        private void ApplyDefaultDockPanelState()
        {
            AssetContent.Show(_DockPanel);
            MiniMap.Show(_DockPanel, DockState.DockLeft);
            DocumentAttachments.Show(_DockPanel, DockState.DockLeftAutoHide);
           
            foreach (ModelListInitializationHelper helper in _ModelListHelper.Values)
            {
                helper.Content.Show(_DockPanel, helper.DefaultDockState);
            }
            
            BindForms();
        }

        /// <summary>
        /// Restores the layout saved in the settings. It falls back to the default layout when
        /// nothing is saved, when a required pane is missing from the saved layout, or when loading
        /// throws.
        /// </summary>
        private void ApplySavedDockPanelState()
        {
            // Generated panes are rebuilt first, so their persist strings exist before the saved
            // layout is matched against them.
            if (AutoGenerateForms)
            {
                _ModelListHelper.Clear();
                InitializeModelLists(this);
            }

            // Binding is pushed now only if a context already exists; otherwise the
            // BindingContextChanged handler does it later.
            if (BindingContext != null)
                BindForms();
            string settingsSetup = _Settings.DockPanelStateXML;

            // With nothing saved, the default layout is used and both splitters take their stored
            // distances.
            if (String.IsNullOrEmpty(settingsSetup))
            {
                ApplyDefaultDockPanelState();
                _SelectionSplitContainer.SplitterDistance = _Settings.SelectionSplitterDistance;
                _ModuleSplitContainer.SplitterDistance = _Settings.ModuleSplitterDistance;
            }
            else
            {
                // Records each pane that the saved layout actually placed, for the completeness
                // check after loading.
                var loadedPersistStrings = new List<string>();

                // Maps each persist string in the saved XML to a pane, creating the asset, minimap
                // and attachments panes on first access. A string that matches none of them, and
                // no model list key, gets null.
                DeserializeDockContent deserializeDockContent = persistString =>
                                                                {
                                                                    if (persistString == AssetContent.PersistString)
                                                                    {
                                                                        loadedPersistStrings.Add(
                                                                                                 AssetContent
                                                                                                                .PersistString);
                                                                        return AssetContent;
                                                                    }

                                                                    if (persistString == MiniMap.PersistString)
                                                                    {
                                                                        loadedPersistStrings.Add(MiniMap.PersistString);
                                                                        return MiniMap;
                                                                    }

                                                                    if (persistString ==
                                                                        DocumentAttachments.PersistString)
                                                                    {
                                                                        loadedPersistStrings.Add(
                                                                                                 DocumentAttachments
                                                                                                               .PersistString);
                                                                        return DocumentAttachments;
                                                                    }

                                                                    ModelListInitializationHelper modelListHelper;
                                                                    if (_ModelListHelper.TryGetValue(persistString,
                                                                                                     out modelListHelper)
                                                               )
                                                                    {
                                                                        loadedPersistStrings.Add(
                                                                                                 modelListHelper.Content
                                                                                                                .PersistString);
                                                                        return modelListHelper.Content;
                                                                    }

                                                                    return null;
                                                                };

                try
                {
                    Trace.WriteLine("Applying saved dock panel state.",
                                    typeof(EntityMirrorModuleDockParentForm).Name);
                    // The saved string is written as UTF-16 into memory and the stream is rewound
                    // to its start, because LoadFromXml reads from the stream's current position.
                    using (var stream = new MemoryStream())
                    using (var writer = new StreamWriter(stream, Encoding.Unicode))
                    {
                        writer.Write(settingsSetup);
                        writer.Flush();
                        stream.Seek(0, SeekOrigin.Begin);
                        _DockPanel.LoadFromXml(stream, deserializeDockContent);
                    }

                    // Every fixed pane and every model list key must have been restored. Example:
                    // a layout saved before an activity pane existed lacks that pane's key, so the
                    // setting is cleared, the default layout is applied once and the loop stops.
                    var mandatoryPersistStrings = new List<string>
                                                  {
                                                      AssetContent.PersistString,
                                                      MiniMap.PersistString,
                                                      DocumentAttachments.PersistString,
                                                  };
                    mandatoryPersistStrings.AddRange(_ModelListHelper.Keys);

                    foreach (string mandatoryPersistString in mandatoryPersistStrings)
                    {
                        if (loadedPersistStrings.Contains(mandatoryPersistString) == false)
                        {
                            Trace.WriteLine("Reverting DockPanelState to default",
                                            typeof(EntityMirrorModuleDockParentForm).Name);
                            _Settings.DockPanelStateXML = String.Empty;
                            ApplyDefaultDockPanelState();
                            break;
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Load errors are traced, not shown. The broken layout is discarded, so later
                    // loads start from the default layout.
                    Trace.WriteLine(
                                    String.Format("Swallowed exception ({0}) Loading Saved DockPanelState: {1}",
                                                  ex.GetType().Name, ex.ToHumanReadableString()),
                                    typeof(EntityMirrorModuleDockParentForm).Name);
                    _Settings.DockPanelStateXML = String.Empty;
                    ApplyDefaultDockPanelState();
                }
            }
        }

        /// <summary>
        /// Reading AssetContent here creates the asset pane if needed.
        /// </summary>
        private void BindForms()
        {
            AssetContent.BindingContext = BindingContext;
            foreach (ModelListInitializationHelper value in _ModelListHelper.Values)
            {
                value.Content.BindingContext = BindingContext;
            }
        }

        /// <summary>
        /// Collects the asset grid's values that belong to the given lookup, keyed by the
        /// property's display name.
        /// </summary>
        public Dictionary<string, EnhancedLookupValue> GetCurrentValuesForLookup(IEnhancedLookup lookup)
        {
            var fieldValueDict = new Dictionary<string, EnhancedLookupValue>();
            // The walk starts at FirstProperty and stops on reaching LastProperty, so the loop
            // body never sees the last property; the same check is repeated after the loop for it.
            // Example: A and C hold values for this lookup, B is plain text and C is last: the
            // loop adds A and skips B, and the final check adds C.
            var lastProperty = AssetContent.SmartPropertyGrid.FirstProperty;
            while (lastProperty != AssetContent.SmartPropertyGrid.LastProperty)
            {
                if (lastProperty.Property != null)
                    if (lastProperty.Property.Value != null)
                        if (lastProperty.Property.Value.GetValue() is EnhancedLookupValue && ((EnhancedLookupValue)lastProperty.Property.Value.GetValue()).Values.LookupName == lookup.LookupName)
                        {
                            // Add throws if two matching properties share a display name.
                            fieldValueDict.Add(lastProperty.Property.DisplayName, (EnhancedLookupValue) lastProperty.Property.Value.GetValue());
                        }

                lastProperty.MoveNext();
            }

            // Handles the last property, which the loop stops on without examining; when the first
            // property is also the last, only this check runs.
            if (lastProperty.Property != null)
                if (lastProperty.Property.Value != null)
                    if (lastProperty.Property.Value.GetValue() is EnhancedLookupValue && ((EnhancedLookupValue)lastProperty.Property.Value.GetValue()).Values.LookupName == lookup.LookupName)
                    {
                        fieldValueDict.Add(lastProperty.Property.DisplayName, (EnhancedLookupValue)lastProperty.Property.Value.GetValue());
                    }

            return fieldValueDict;
        }


        /// <summary>
        /// Prepares the item grid for entities of the given type. Columns are rebuilt only while
        /// RefreshItemDataGridViewColumns is true; the stored row view settings are applied on
        /// every call.
        /// </summary>
        private void InitializeItemDataGridView(Type type)
        {
            if (RefreshItemDataGridViewColumns)
            {
                _ItemDataGridView.Columns.Clear();
                _ItemDataGridView.ConfigureColumnsByAttributes(type, "IsSelectedOnMap");
                RefreshItemDataGridViewColumns = false;
            }

            if (_Settings != null)
            {
                try
                {
                    // Applies the row view settings stored in the module settings to the item
                    // grid.
                    _ItemDataGridView.ApplyRowViewSettings(_Settings.ModuleDataGridAssetFieldViewSettings);
                }
                catch (Exception e)
                {
                    CommonUtils.DisplayException(e);
                    // A stored setting that fails is displayed and then cleared, so later calls no
                    // longer try to apply it.
                    _Settings.ModuleDataGridAssetFieldViewSettings = "";
                }
            }
        }

        /// <summary>
        /// Static, but works only on the form passed in. For each activity or sub-asset model
        /// declared for this asset, it builds a list pane, wires the pane's events to the form and
        /// registers the pane by its persist string.
        /// </summary>
        private static void InitializeModelLists(EntityMirrorModuleDockParentForm dockForm)
        {
            IEnumerable<ModuleListModelType> declaredModels =
                    dockForm._ShapeDBSet.EntityInitializer.LocateActivityAndSubAssetsForAsset();

            foreach(ModuleListModelType declaredModel in declaredModels)
            {
                ModelListContentBase modelListContent;

                var resolver = declaredModel.Resolver;

                DockState preferredDockState;

                // Sub-asset panes prefer left auto-hide and activity panes right auto-hide. Any
                // other model type throws ArgumentOutOfRangeException and stops the build
                // part-way.
                switch (declaredModel.Type)
                {
                    case ModuleListModelType.ModelType.SubAsset:
                        modelListContent =
                                ModelListContentBase.CreateSubAssetDockContent(resolver, dockForm._Permissions, dockForm._Settings);
                        preferredDockState = DockState.DockLeftAutoHide;
                        break;
                    case ModuleListModelType.ModelType.Activity:
                        modelListContent =
                                ModelListContentBase.CreateActivityDockContent(resolver, dockForm._Permissions, dockForm._Settings);
                        preferredDockState = DockState.DockRightAutoHide;
                        break;
                    default:
                        throw new ArgumentOutOfRangeException();
                }

                Type foreignType = resolver.ForeignRelationshipPropertyType;

                // Without a ModelEditorAttribute, or with the Default editor, the pane edits
                // models itself. Its lifecycle events are then raised again as foreign model
                // events carrying the model, the pane's model list and the resolver.
                ModelEditorAttribute editor = foreignType.GetCustomAttribute<ModelEditorAttribute>();
                if (editor == null || editor.Editor == ModelEditorAttribute.EditorType.Default)
                {
                    modelListContent.ModelSaved +=
                            (sender, args) =>
                            dockForm.OnForeignModelSaved(
                                                        new ForeignModelEventArgs(args.Model,
                                                                                 modelListContent.Models, resolver));

                    modelListContent.ModelCreating +=
                            (sender, args) =>
                            dockForm.OnForeignModelCreating(
                                                           new ForeignModelEventArgs(args.Model,
                                                                                    modelListContent.Models, resolver));

                    modelListContent.ModelCreated +=
                            (sender, args) =>
                            {
                                dockForm.OnForeignModelCreated(
                                                              new ForeignModelEventArgs(args.Model, modelListContent.Models,
                                                                                       resolver));
                                // A newly created model also makes the map layer refresh its data.
                                dockForm._MapLayer.DataUpdated();
                            };

                    modelListContent.ModelDeleted +=
                            (sender, args) =>
                            dockForm.OnForeignModelDeleted(
                                                          new ForeignModelEventArgs(args.Model,
                                                                                   modelListContent.Models, resolver));
                }
                else
                {
                    // Otherwise editing is handed off: each request is passed on with the foreign
                    // type and its editor attribute.
                    modelListContent.UseCustomEditor = true;
                    modelListContent.CustomEditorRequested +=
                            (o, args) =>
                            dockForm.OnCustomEditorTypeRequested(new CustomEditorTypeEventArgs(foreignType,
                                                                                               editor,
                                                                                               args));
                }

                // Lookup edit requests are passed on whatever the editor type.
                modelListContent.LookupEditRequested += dockForm.DockContent_LookupEditRequested;
                modelListContent.CustomFieldLookupEditRequested +=
                        dockForm.DockContent_CustomFieldLookupEditRequested;
                // Dictionary.Add throws if two panes report the same PersistString.
                dockForm._ModelListHelper.Add(modelListContent.PersistString,
                                             new ModelListInitializationHelper(modelListContent,
                                                                              preferredDockState));
                // A disposed pane removes its own entry from the dictionary.
                modelListContent.Disposed += dockForm.ModelListContent_Disposed;
            }
        }

        /// <summary>
        /// Drops the disposed pane's entry, so that layout restore and binding stop using it.
        /// </summary>
        private void ModelListContent_Disposed(object sender, EventArgs e)
        {
            if (_ModelListHelper != null)
            {
                // FirstOrDefault over key-value pairs yields a default pair with a null Value when
                // no entry holds the sender, and the check below skips that case.
                var first = _ModelListHelper.FirstOrDefault(kvp => kvp.Value.Content == sender);
                if ((Object)first.Value != null)
                    _ModelListHelper.Remove(first.Key);
            }
        }

        /// <summary>
        /// Passes on the custom field lookup edit, pushes data to the map while the form is not
        /// dirty, then reports the asset as saved.
        /// </summary>
        private void DockContent_CustomFieldLookupEditRequested(object sender, CustomFieldForeignEntityEditEventArgs e)
        {
            OnCustomFieldLookupEditRequested(e);
            if (!_IsDirty)
            {
                _MapLayer.UpdateEntityMirrorData();
            }

            OnAssetSaved();
        }

        private void DockContent_LookupEditRequested(object sender, LookupEditEventArgs e)
        {
            OnLookupEditRequested(e);
        }

        /// <summary>
        /// Saves the dock layout into the settings and disposes the asset pane, unless an earlier
        /// closing handler has already cancelled the close.
        /// </summary>
        private void EntityMirrorModuleDockParentForm_Closing(object sender, CancelEventArgs e)
        {
            if (e.Cancel)
                return;
            try
            {
                // Map layer events are detached first, so none of their handlers run against a
                // closing form.
                _MapLayer.LayerDataUpdated -= _MapLayer_LayerDataUpdated;
                _MapLayer.SelectionChanged -= UpdateSelectedGrid_OnMapLayerSelectionChanged;
                // Only the file name of a fresh temp file is used, appended to LocalAppDataPath by
                // plain string concatenation, so that path must already end in a directory
                // separator.
                string saveXmlPath = CoreUtils.LocalAppDataPath +
                                     Path.GetFileName(Path.GetTempFileName());
                try
                {
                    // The DockPanel writes its layout to the file, and the file is read back as
                    // text into DockPanelStateXML, where ApplySavedDockPanelState looks for it.
                    this._DockPanel.SaveAsXml(saveXmlPath);
                    var dockPanelState = File.ReadAllText(saveXmlPath);

                    _Settings.DockPanelStateXML = dockPanelState;
                }
                finally
                {
                    // The temporary file is deleted whether or not saving worked; a failed delete
                    // is only traced.
                    try
                    {
                        System.IO.File.Delete(saveXmlPath);
                    }
                    catch (Exception ex)
                    {
                        Trace.WriteLine(
                                        String.Format(
                                                      "Swallowed exception ({0}) trying to delete temp dockpanel state persistance file: {1} : {2}",
                                                      ex.GetType().Name, saveXmlPath, ex.ToHumanReadableString()),
                                        typeof(EntityMirrorModuleDockParentForm).Name);
                    }
                }

                if (_AssetContent != null)
                    _AssetContent.Dispose();
            }
            catch (Exception ex)
            {
                // Errors are displayed, and the close still goes ahead because e.Cancel is left
                // unchanged.
                CommonUtils.DisplayException(ex);
            }
        }

        /// <summary>
        /// Records whether the form floats, but only for the Float or Document states. Any other
        /// state returns early and leaves FormStateIsFloating as it was.
        /// </summary>
        private void EntityMirrorModuleDockParentForm_DockStateChanged(object sender, EventArgs e)
        {
            try
            {
                var dockForm = (IModuleDockParent) sender;
                if (dockForm.DockState != DockState.Float &&
                    dockForm.DockState != DockState.Document) return;
                _Settings.FormStateIsFloating = dockForm.DockState == DockState.Float;
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex);
            }
        }

        /// <summary>
        /// On first display, restores the window state, the splitter positions and the dock layout,
        /// raises DockStateApplied, then brings the grids in line with the current selection.
        /// </summary>
        private void EntityMirrorModuleDockParentForm_Shown(object sender, EventArgs e)
        {
            try
            {
                _Settings.ModuleFormState.BindTo(this);
                _Settings.ModuleFormState.Apply(() =>
                                                {
                                                    // Splitter updates run through Invoke on the thread
                                                    // that owns the split container.
                                                    _ModuleSplitContainer.Invoke(new System.Threading.ThreadStart(
                                                                                                                  () =>
                                                                                                                  {
                                                                                                                      _ModuleSplitContainer.SplitterDistance =
                                                                                                                              _Settings
                                                                                                                                      .ModuleSplitterDistance;
                                                                                                                      _SelectionSplitContainer.SplitterDistance =
                                                                                                                              _Settings
                                                                                                                                      .SelectionSplitterDistance;
                                                                                                                      // The SplitterMoved handlers are attached after the
                                                                                                                      // stored distances are applied, so the assignments
                                                                                                                      // above are not written back; from then on each user
                                                                                                                      // move updates the settings.
                                                                                                                      _ModuleSplitContainer
                                                                                                                              .SplitterMoved +=
                                                                                                                              (ender,
                                                                                                                               args
                                                                                                                               )
                                                                                                                              =>
                                                                                                                              {
                                                                                                                                  try
                                                                                                                                  {
                                                                                                                                      _Settings
                                                                                                                                              .ModuleSplitterDistance =
                                                                                                                                              _ModuleSplitContainer
                                                                                                                                                       .SplitterDistance;
                                                                                                                                  }
                                                                                                                                  catch (
                                                                                                                                          Exception
                                                                                                                                          ex)
                                                                                                                                  {
                                                                                                                                      CommonUtils
                                                                                                                                              .DisplayException(
                                                                                                                                                                ex);
                                                                                                                                  }
                                                                                                                              };
                                                                                                                      _SelectionSplitContainer
                                                                                                                              .SplitterMoved +=
                                                                                                                              (ender,
                                                                                                                               args
                                                                                                                               )
                                                                                                                              =>
                                                                                                                              {
                                                                                                                                  try
                                                                                                                                  {
                                                                                                                                      _Settings
                                                                                                                                              .SelectionSplitterDistance =
                                                                                                                                              _SelectionSplitContainer
                                                                                                                                                       .SplitterDistance;
                                                                                                                                  }
                                                                                                                                  catch (
                                                                                                                                          Exception
                                                                                                                                          ex)
                                                                                                                                  {
                                                                                                                                      CommonUtils
                                                                                                                                              .DisplayException(
                                                                                                                                                                ex);
                                                                                                                                  }
                                                                                                                              };
                                                                                                                  }));
                                                });
                // Runs after the window state is applied. It may rebuild generated panes and falls
                // back to the default layout when needed.
                ApplySavedDockPanelState();
                OnDockStateApplied();

                // Grids are synced only after the panes exist, because a selection may already be
                // set before the form is shown.
                if (_SelectionManager?.Selection != null)
                {
                    UpdateGridSelections(_SelectionManager.Selection);
                }
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex);
            }
        }

        /// <summary>
        /// A row change in the item grid selects that group and shape together. Nothing happens
        /// unless both grids have a selected row.
        /// </summary>
        private void OnShapeGridViewOnSelectionChanged(object o, EventArgs e)
        {
            try
            {
                IEnumerable<DataGridViewRow> selectedEntityRows =
                        _ItemDataGridView.SelectedRows.Cast<DataGridViewRow>();
                IEnumerable<DataGridViewRow> selectedPrNoRows = _PRDataGridView.SelectedRows.Cast<DataGridViewRow>();

                if (selectedEntityRows.Any() && selectedPrNoRows.Any())
                {
                    // The group uses as, which gives null for an item that is not a group, while
                    // the shape uses a hard cast that throws for an item that is not a shape;
                    // errors are displayed.
                    _SelectionManager.SetSelection(
                                                   _PRDataGridView.SelectedRows[0].DataBoundItem as IShapeGroup,
                                                   (IShape)
                                                   _ItemDataGridView.SelectedRows[0].DataBoundItem);
                }
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex);
            }
        }

        /// <summary>
        /// A click on the first column of a data row selects that row alone. After a Yes/No
        /// confirmation that names the layer type, it raises CurrentSelectionRemoveClicked.
        /// </summary>
        private void _SelectedItemDataGridView_MouseDown(object sender, MouseEventArgs e)
        {
            try
            {
                // Does nothing while no item row is selected.
                if (_ItemDataGridView.SelectedRows.Count < 1)
                {
                    return;
                }

                DataGridView.HitTestInfo hitTest = _ItemDataGridView.HitTest(e.X, e.Y);

                // RowIndex is -1 for the header and empty areas, so only cells in the first column
                // of a data row go on.
                if (hitTest.ColumnIndex != 0 || hitTest.RowIndex == -1)
                {
                    return;
                }

                // A click on an unselected row first makes it the only selected row, so the
                // removal applies to the row that was clicked.
                if (!_ItemDataGridView.Rows[hitTest.RowIndex].Selected)
                {
                    _ItemDataGridView.ClearSelection();
                    _ItemDataGridView.Rows[hitTest.RowIndex].Selected = true;
                }

                if  (hitTest.ColumnIndex == 0 && hitTest.RowIndex > -1 &&
                      MessageBox.Show(this, @"Remove " + _ShapeDBSet.RoadsoftLayerType.Name + @" from selection?", @"Remove Selection", MessageBoxButtons.YesNo,
                                       MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    OnCurrentSelectionRemoveClicked();
                }
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
        }

        #endregion Methods

        #region Events

        public event EventHandler CurrentSelectionRemoveClicked;

        #endregion Events

        public bool SilenceMiniMapPopulation { get; set; }

        #region Methods

        /// <summary>
        /// Sets the flag and returns the new value, so IsDirty(false) returns false.
        /// </summary>
        public bool IsDirty(bool v)
        {
            return _IsDirty = v;
        }

        /// <summary>
        /// Choosing a row in the group grid selects that group without a shape.
        /// </summary>
        private void PRDataGridView_SelectionChanged(object o, EventArgs e)
        {
            try
            {
                if (_PRDataGridView.SelectedRows.Count > 0)
                {
                    _SelectionManager.SetSelection(_PRDataGridView.SelectedRows[0].DataBoundItem as IShapeGroup);
                }
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex);
            }
        }

        /// <summary>
        /// Pulls a map selection into the selection manager and the grids, unless the module
        /// manager's selection silencer key is hushed. _ModuleManager must be a ModuleManagerBase
        /// for the cast to succeed.
        /// </summary>
        public void UpdateSelectedGrid_OnMapLayerSelectionChanged(object sender, EventArgs e)
        {
            if (HushHelper.IsKeyHushed(((ModuleManagerBase)_ModuleManager).SELECTION_SILENCER))
                return;

            // Acts only when the map has selected UIDs and a selection manager is attached.
            if (_MapLayer.SelectedUIDs.Any() && _SelectionManager != null)
            {
                // The form's own handler is detached while the manager refreshes, so the grids
                // update once, below, and not a second time through the event. The current feature
                // is the ID of the last selected UID.
                _SelectionManager.SelectionChanged -= _SelectionManager_SelectedItemsChanged;
                _SelectionManager.RefreshMapSelection();
                _DataManager.UpdateCurrentFeature(_MapLayer.GetIDForUID(_MapLayer.SelectedUIDs.Last()));
                UpdateGridSelections(_SelectionManager.Selection);
                _SelectionManager.SelectionChanged +=_SelectionManager_SelectedItemsChanged;
            }
        }

        #endregion Methods

        #region Events

        /// <summary>
        /// Each raiser copies the event into a local before testing it, so the delegate that was
        /// checked is the one invoked.
        /// </summary>
        protected virtual void OnCustomEditorTypeRequested(CustomEditorTypeEventArgs e)
        {
            EventHandler<CustomEditorTypeEventArgs> handler = CustomEditorTypeRequested;
            if (handler != null) handler(this, e);
        }

        protected virtual void OnCustomFieldLookupEditRequested(CustomFieldForeignEntityEditEventArgs e)
        {
            EventHandler<CustomFieldForeignEntityEditEventArgs> handler = CustomFieldLookupEditRequested;
            if (handler != null) handler(this, e);
        }

        protected virtual void OnLookupEditRequested(LookupEditEventArgs e)
        {
            EventHandler<LookupEditEventArgs> handler = LookupEditRequested;
            if (handler != null) handler(this, e);
        }

        public event EventHandler<LookupEditEventArgs> LookupEditRequested;
        public event EventHandler<CustomFieldForeignEntityEditEventArgs> CustomFieldLookupEditRequested;
        public event EventHandler<CustomEditorTypeEventArgs> CustomEditorTypeRequested;
        public event EventHandler DockStateApplied;
        public event EventHandler UndoActivated;

        /// <summary>
        /// Raised after an asset save and after a custom field lookup edit.
        /// </summary>
        protected virtual void OnAssetSaved()
        {
            AssetSaved?.Invoke(this, EventArgs.Empty);
        }

        protected virtual void OnCurrentSelectionRemoveClicked()
        {
            CurrentSelectionRemoveClicked?.Invoke(this, EventArgs.Empty);
        }

        protected virtual void OnMultiEditRequested()
        {
            MultiEditRequested?.Invoke(this, EventArgs.Empty);
        }

        protected virtual void OnAddReminderRequested()
        {
            AddReminderRequested?.Invoke(this, EventArgs.Empty);
        }

        protected virtual void OnPrintScreenReportRequested()
        {
            PrintScreenReportRequested?.Invoke(this, EventArgs.Empty);
        }

        public event PrintScreenSingleSideRequestedEventHandler PrintScreenSingleSideRequested;

        /// <summary>
        /// Subscribers receive only the ID, with no sender.
        /// </summary>
        protected virtual void OnPrintScreenReportSingleSideRequested(int sidewalkID)
        {
            PrintScreenSingleSideRequestedEventHandler handler = PrintScreenSingleSideRequested;
            if (handler != null) handler(sidewalkID);
        }

        protected virtual void OnEditLocationRequested()
        {
            EditLocationRequested?.Invoke(this, EventArgs.Empty);
        }

        protected virtual void OnDeleteLocationRequested()
        {
            DeleteLocationRequested?.Invoke(this, EventArgs.Empty);
        }

        protected virtual void OnDockStateApplied()
        {
            DockStateApplied?.Invoke(this, EventArgs.Empty);
        }

        protected virtual void OnUndoActivated()
        {
            EventHandler handler = UndoActivated;
            if (handler != null) handler(this, EventArgs.Empty);
        }

        #endregion Events

        #region Implementation of IForeignModelHandler

        public event EventHandler<ForeignModelEventArgs> ForeignModelCreating;
        public event EventHandler<ForeignModelEventArgs> ForeignModelCreated;
        public event EventHandler<ForeignModelEventArgs> ForeignModelSaved;
        public event EventHandler<ForeignModelEventArgs> ForeignModelDeleted;

        /// <summary>
        /// Raised from the model list pane handlers wired in InitializeModelLists for panes that
        /// use the default editor.
        /// </summary>
        protected virtual void OnForeignModelCreating(ForeignModelEventArgs e)
        {
            EventHandler<ForeignModelEventArgs> handler = ForeignModelCreating;
            if (handler != null) handler(this, e);
        }

        protected virtual void OnForeignModelCreated(ForeignModelEventArgs e)
        {
            EventHandler<ForeignModelEventArgs> handler = ForeignModelCreated;
            if (handler != null) handler(this, e);
        }

        protected virtual void OnForeignModelSaved(ForeignModelEventArgs e)
        {
            EventHandler<ForeignModelEventArgs> handler = ForeignModelSaved;
            if (handler != null) handler(this, e);
        }

        protected virtual void OnForeignModelDeleted(ForeignModelEventArgs e)
        {
            EventHandler<ForeignModelEventArgs> handler = ForeignModelDeleted;
            if (handler != null) handler(this, e);
        }

        #endregion Implementation of IForeignModelHandler
     }
}
