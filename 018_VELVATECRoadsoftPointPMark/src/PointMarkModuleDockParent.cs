/*
 * Hosts the point pavement marking module as a dockable window. A top strip holds two grids, one
 * for roads with selected markings and one for the markings on the chosen road, above a dock panel
 * filled with lazily created subforms. Map layer selection, grid clicks and data manager events
 * feed the shared PointMarkDataManager's CurrentPointMark and the _CurrentPR field. GetSelectedPR,
 * then GetSelectedPointMarksOnPR, then GetSelectedPointMark is the cascade that pushes a grid
 * choice back into that state, while a HushHelper key stops this form's own writes from
 * re-entering its selection handlers. Startup runs Load (hook the layer, fill lists, pick a mark)
 * and then Shown (restore layout, run the cascade), with _Loading set in between. Closing saves
 * the dock layout to settings, and subform requests are re-raised as this form's events.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Data;
using System.Diagnostics;
using System.IO;
using VELVATEC.Roadsoft.PointPMark.OM;
using DALRINOR.Common.Utils;
using VELVATEC.Roadsoft.Shared;
using DALRINOR.Roadsoft.Shared.PCL;
using VELVATEC.Roadsoft.Core;
using VELVATEC.Tatuk;
using VELVATEC.Roadsoft.Shared.OM;
using WeifenLuo.WinFormsUI.Docking;
using VELVATEC.Common.DB;
using DALRINOR.Common.PCL;
using DALRINOR.Common.Extensions;
using DALRINOR.Common.Extensions.PCL;
using DALRINOR.WinForms.Controls;

namespace VELVATEC.Roadsoft.PointPMark
{
    public class PointMarkModuleDockParent : RSLDCBaseDockableForm, IModuleDockParent
    {
        #region Public fields and methods
        /// <summary>
        /// Builds a data manager with no initial point mark and hands it to a new form. The form is
        /// returned unshown, so the caller decides how and where to dock it.
        /// </summary>
        internal static PointMarkModuleDockParent DisplayForm(PointPavementMarkingModuleManager moduleManager, ViewManager viewManager, PointPavementMarkingModuleSettings settings, ModuleInfo moduleInfo)
        {
            PointMarkDataManager dataManager = new PointMarkDataManager(viewManager, null, moduleManager);
            PointMarkModuleDockParent form = new PointMarkModuleDockParent(moduleManager, viewManager, settings, moduleInfo, dataManager);
            return form;

        }
        #endregion

        #region Properties
        /// <summary>
        /// Lazily created on first read. The getter assigns through the setter, so creation and
        /// replacement share one path, and setting null lets the next read build a fresh instance.
        /// </summary>
        private DocsForm DocsForm
        {
            get
            {
                if (_DocsForm == null)
                {
                    DocsForm = new DocsForm(_DataManager, _ModuleManager, _ViewManager);
                }
                return _DocsForm;
            }
            set
            {
                if (_DocsForm != value)
                {
                    _DocsForm = value;
                }
            }
        }
        /// <summary>
        /// Switching views moves every subscription from the old view to the new one. The old
        /// view's Disposed handler and layer SelectionChanged handler are detached first, so a
        /// disposed or replaced view can no longer call back into this form.
        /// </summary>
        private VELVATEC.Roadsoft.Core.View CurrentView
        {
            get { return _CurrentView; }
            set
            {
                if (_CurrentView != value)
                {
                    if (_CurrentView != null)
                    {
                        // unbind from old
                        _CurrentView.Disposed -= _CurrentView_Disposed;
                        if (_PointMarkLayer != null)
                            _PointMarkLayer.SelectionChanged -= new System.EventHandler(this.PointMarkLayer_SelectionChanged);
                        PointMarkLayer = null;
                    }

                    _CurrentView = value;

                    if (_CurrentView != null)
                    {
                        // bind to new
                        _CurrentView.Disposed += _CurrentView_Disposed;
                        // The layer is looked up by type and cast with 'as'. A view whose point
                        // marking layer is missing or is not a BuiltinMapLayer therefore leaves
                        // PointMarkLayer null, and the handler is not attached.
                        PointMarkLayer = _CurrentView.MapLayers[RoadsoftLayerType.PointPavementMarking] as BuiltinMapLayer;
                        if (_PointMarkLayer != null)
                        {
                            // Removing before adding keeps at most one subscription, because
                            // delegates built on the same target and method compare equal;
                            // re-entering this setter cannot double-fire the handler.
                            _PointMarkLayer.SelectionChanged -= new System.EventHandler(this.PointMarkLayer_SelectionChanged);
                            _PointMarkLayer.SelectionChanged += new System.EventHandler(this.PointMarkLayer_SelectionChanged);
                        }
                    }
                }
            }
        }
        private CustomFieldsForm CustomFieldsForm
        {
            get
            {
                if (_CustomFieldsForm == null)
                {
                    CustomFieldsForm = new CustomFieldsForm(_DataManager);
                }
                return _CustomFieldsForm;
            }
            set
            {
                if (_CustomFieldsForm != value)
                {
                    _CustomFieldsForm = value;
                }
            }
        }
        /// <summary>
        /// Plain accessor with no event wiring. Callers that assign it must attach SelectionChanged
        /// themselves, as CurrentView and Load do.
        /// </summary>
        private BuiltinMapLayer PointMarkLayer
        {
            get { return _PointMarkLayer; }
            set { _PointMarkLayer = value; }
        }
        /// <summary>
        /// _ReadOnly is read only when this getter first creates the form. The constructor sets
        /// _ReadOnly before any subform exists, and that order is what carries read-only permission
        /// into maintenance editing.
        /// </summary>
        private MaintenanceForm MaintenanceForm
        {
            get
            {
                if (_MaintenanceForm == null)
                {
                    this.MaintenanceForm = new MaintenanceForm(_DataManager, "", _ReadOnly);
                }
                return _MaintenanceForm;
            }
            set
            {
                if (_MaintenanceForm != value)
                {
                    _MaintenanceForm = value;
                }
            }
        }
        private ModuleMinimapForm MinimapForm
        {
            get
            {
                if (_MinimapForm == null)
                {
                    // The minimap captures _PointMarkLayer at the moment of creation. If the form
                    // is first built before a view has supplied the layer, it keeps a null layer
                    // until it is disposed and rebuilt.
                    ModuleMinimap module = new ModuleMinimap(_DataManager, _DataManager, _ModuleManager, _ViewManager, _PointMarkLayer);
                    MinimapForm = new ModuleMinimapForm(module);
                }
                return _MinimapForm;
            }
            set
            {
                if (_MinimapForm != value)
                {
                    _MinimapForm = value;
                }
            }
        }
        /// <summary>
        /// Central editing form. Its setter unhooks the three events from the old instance before
        /// rehooking them on the new one, so a disposed form stops raising update, edit and print
        /// requests into this parent.
        /// </summary>
        private PointMarkForm ModuleForm
        {
           get
            {
               if (_ModuleForm == null)
                {
                    PointMarkForm module = new PointMarkForm(_DataManager,_ViewManager);
                    ModuleForm = module;
                }
                return _ModuleForm;
            }
           set
            {
                if (_ModuleForm != value)
                {
                    if (_ModuleForm != null)
                    {
                        _ModuleForm.PointMarkUpdated -= new UpdatePointMarkEventHandler(_PointMarkModuleForm_PointMarkUpdated);
                        _ModuleForm.EditPoint -= new System.EventHandler(_PointMarkForm_EditPoint);
                        _ModuleForm.PrintPointMarkRequested -= new PrintPointMarkRequestedEventHandler(_PointMarkForm_PrintPointMarkRequested);
                    }
                    _ModuleForm = value;
                    if (_ModuleForm != null)
                    {
                        _ModuleForm.PointMarkUpdated += new UpdatePointMarkEventHandler(_PointMarkModuleForm_PointMarkUpdated);
                        _ModuleForm.EditPoint += new System.EventHandler(_PointMarkForm_EditPoint);
                        _ModuleForm.PrintPointMarkRequested += new PrintPointMarkRequestedEventHandler(_PointMarkForm_PrintPointMarkRequested);
                    }
                }
            }
        }
        /// <summary>
        /// Created with the layer and settings current at first read. Its AddNewPointEvent and
        /// SimpleSelectionChanged events are wired through the setter, in the same way as
        /// ModuleForm.
        /// </summary>
        private PointMarkTraveler TravelerForm
        {
            get
            {
                if (_TravelerForm == null)
                {
                    TravelerForm = new PointMarkTraveler(_DataManager, _PointMarkLayer, _Settings);
                }
                return _TravelerForm;
            }
            set
            {
                if (_TravelerForm != value)
                {
                    if (_TravelerForm != null)
                    {
                        _TravelerForm.AddNewPointEvent -= new System.EventHandler(_PointMarkTraveler_AddNewPointEvent);
                        _TravelerForm.SimpleSelectionChanged -= new System.EventHandler(_PointMarkTraveler_SimpleSelectionChanged);
                    }

                    _TravelerForm = value;

                    if (_TravelerForm != null)
                    {
                        _TravelerForm.AddNewPointEvent += new System.EventHandler(_PointMarkTraveler_AddNewPointEvent);
                        _TravelerForm.SimpleSelectionChanged += new System.EventHandler(_PointMarkTraveler_SimpleSelectionChanged);
                    }
                }
            }
        }
        /// <summary>
        /// Setting a new manager first clears CurrentView while the old manager's handlers are
        /// detached, which also unbinds the old view and its layer. It then binds to the new
        /// manager's current view, so the form always tracks exactly one manager.
        /// </summary>
        private ViewManager ViewManager
        {
            get { return _ViewManager; }
            set
            {
                if (_ViewManager != value)
                {
                    if (_ViewManager != null)
                    {
                        _ViewManager.PropertyChanged -= new System.ComponentModel.PropertyChangedEventHandler(_ViewManager_PropertyChanged);
                        _ViewManager.Disposed -= new System.EventHandler(_ViewManager_Disposed);

                        CurrentView = null;
                    }

                    _ViewManager = value;

                    if (_ViewManager != null)
                    {
                        _ViewManager.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(_ViewManager_PropertyChanged);
                        _ViewManager.Disposed += new System.EventHandler(_ViewManager_Disposed);

                        CurrentView = _ViewManager.CurrentView;
                    }

                }
            }
        }
        /// <summary>
        /// Reading this creates ModuleForm if it does not exist yet, because it goes through the
        /// lazy getter rather than the field.
        /// </summary>
        public bool NeedsSaveIndicator
        {
            get
            {
                return this.ModuleForm.NeedsSaveIndicator;
            }
        }
        /// <summary>
        /// Lazily created list of work orders. Its print request is forwarded through
        /// _WOForm_PrintWorkOrderRequested to this form's PrintWorkOrderRequested event.
        /// </summary>
        private WorkOrderListForm WorkOrderListForm
        {
            get
            {
                if (_WorkOrderListForm == null)
                {
                    this.WorkOrderListForm = new WorkOrderListForm(_DataManager, _ViewManager);
                }

                return _WorkOrderListForm;
            }
            set
            {
                if (_WorkOrderListForm != value)
                {
                    if (_WorkOrderListForm != null)
                    {
                        _WorkOrderListForm.PrintWorkOrderRequested -= new PrintWorkOrderRequestedEventHandler(_WOForm_PrintWorkOrderRequested);
                    }

                    _WorkOrderListForm = value;

                    if (_WorkOrderListForm != null)
                    {
                        _WorkOrderListForm.PrintWorkOrderRequested += new PrintWorkOrderRequestedEventHandler(_WOForm_PrintWorkOrderRequested);
                    }
                }
            }
        }
        #endregion

        /// <summary>
        /// Key passed to HushHelper. While a using block holding this key is open, the
        /// selection-changed handlers that test IsKeyHushed with it return immediately.
        /// </summary>
        public const string IGNORE_SELECTION_CHANGED = "IgnoreSelectionChanged";
        /// <summary>
        /// Field order matters here. InitializeComponent must run before the grids are configured,
        /// and ViewManager is assigned through its setter so the view, layer and event hooks are
        /// established before Load reads them.
        /// </summary>
        internal PointMarkModuleDockParent(PointPavementMarkingModuleManager moduleManager, ViewManager viewManager, PointPavementMarkingModuleSettings settings, ModuleInfo moduleInfo, PointMarkDataManager dataManager)
        {
            this.InitializeComponent();
            DALRINOR.DockPanelSuite.ThemeUtils.SetDockPanelGlobalTheme(this);

            _ModuleManager = moduleManager;

            _DataManager = dataManager;

            // SETUP DATAGRIDVIEWS -----------------
            _SelectedPointMarkDataGridView.AutoGenerateColumns = false;
            _SelectedPRDataGridView.AutoGenerateColumns = false;

            Utilities.SetDataGridViewDefaults(_SelectedPointMarkDataGridView);
            Utilities.SetDataGridViewDefaults(_SelectedPRDataGridView);

            _Settings = settings;
            this.ViewManager = viewManager;
            _ModuleInfo = moduleInfo;

            // Only the exact ModuleRead permission switches the module to read-only. Any other
            // value leaves editing enabled.
            if (CoreUtils.GlobalUserInfo[RoadsoftModuleType.PointPavementMarking] == ModulePermissions.ModuleRead)
            {
                _ReadOnly = true;
                this.Text = "Point Pavement Marking Module (Read Only)";
            }
        }

        #region Event handlers defined and raised by this class to be handled by the main AppModuleForm
        #region AddNewPointEvent
        /// <summary>
        /// Raised for the host with the current PR number when the traveler asks for a new point.
        /// </summary>
        public event PointEventHandler AddNewPointEvent; // event raised when point mark is added and send the new pointmark PR No
        private void OnAddNewPoint(int PRNo)
        {
            PointEventArgs arg = new PointEventArgs(PRNo);
            if (arg != null)
            {
                if (AddNewPointEvent != null)
                    AddNewPointEvent(arg);
            }
        }
        #endregion

        #region EditPointEvnet
        public event PointEventHandler EditPointEvent;
        /// <summary>
        /// Wraps the ID in PointEventArgs and raises EditPointEvent if anyone is subscribed.
        /// </summary>
        private void OnEditPoint(int supportID)
        {
            PointEventArgs arg = new PointEventArgs(supportID);
            if (arg != null)
            {
                if (EditPointEvent != null)
                    EditPointEvent(arg);
            }
        }
        #endregion

        #region PrintPointMarkRequested
        public event PrintPointMarkRequestedEventHandler PrintPointMarkRequested;
        private void OnPrintPointMarkRequested(int PMarkID)
        {
            // The delegate is copied to a local before the null test, so an unsubscribe between
            // the test and the call cannot leave a null delegate to invoke.
            PrintPointMarkRequestedEventHandler handlers = PrintPointMarkRequested;
            if (handlers != null)
                handlers(PMarkID);
        }
        #endregion

        #region PrintWorkOrderRequested
        public event PrintWorkOrderRequestedEventHandler PrintWorkOrderRequested;
        private void OnPrintWorkOrderRequested(int workOrderID)
        {
            PrintWorkOrderRequestedEventHandler handlers = PrintWorkOrderRequested;
            if (handlers != null)
                handlers(workOrderID);
        }
        #endregion
        #endregion

        #region Event handlers subscribed to by this class and some that are raised by this class

        /// <summary>
        /// Subscribed only to a data manager created inside GetSelectedPointMark. It reselects
        /// _CurrentPR in the road grid and reloads that road's markings, and does nothing while the
        /// hush key is active.
        /// </summary>
        void _PointPMDataManager_SupportSelectionChanged(object sender, EventArgs e)
        {
            if (HushHelper.IsKeyHushed(IGNORE_SELECTION_CHANGED))
                return;//return if currently in hush, prevents duplicate selects from the map and the PR Grid

            SelectPRinGrid(new PR(_CurrentPR.PRNo, _CurrentPR.Name));
            if (_SelectedPRDataGridView.SelectedRows.Count < 1)
            {
                return;
            }
            // The selected row's bound item is the PR object from _DataManager.PRs, since the
            // grid's DataSource is that list.
            PR PR = (PR)_SelectedPRDataGridView.SelectedRows[0].DataBoundItem;

            GetSelectedPointMarksOnPR(PR);
        }

        /// <summary>
        /// When the view goes away, the layer subscription is dropped and CurrentView is cleared,
        /// which runs the setter's unbind steps for the disposed view.
        /// </summary>
        private void _CurrentView_Disposed(object sender, System.EventArgs e)
        {
            try
            {
                if (_PointMarkLayer != null)
                {
                    _PointMarkLayer.SelectionChanged -= new System.EventHandler(this.PointMarkLayer_SelectionChanged);
                }

                this.CurrentView = null;

            }
            catch (Exception err)
            {
                CommonUtils.DisplayException(err, this);
            }
        }

        private void _PointMarkTraveler_AddNewPointEvent(object sender, System.EventArgs e)
        {
            try
            {
                OnAddNewPoint(_CurrentPR.PRNo);
            }
            catch (Exception err)
            {
                CommonUtils.DisplayException(err, this);
            }
        }

        /// <summary>
        /// Each traveler notification flips the SimpleSelection setting. Two notifications in a row
        /// therefore restore the original value.
        /// </summary>
        private void _PointMarkTraveler_SimpleSelectionChanged(object sender, System.EventArgs e)
        {
            try
            {
                this._Settings.SimpleSelection = !this._Settings.SimpleSelection;
            }
            catch (Exception err)
            {
                CommonUtils.DisplayException(err, this);
            }
        }

        /// <summary>
        /// Handles row choice manually instead of relying on grid selection events.
        /// </summary>
        private void _SelectedPRDataGridView_MouseDown(object sender, MouseEventArgs e)
        {
            try
            {
                DataGridView.HitTestInfo hit = this._SelectedPRDataGridView.HitTest(e.X, e.Y);

                // HitTest reports -1 for the header row or for empty space below the last row, so
                // those clicks are ignored.
                if (hit.RowIndex == -1)
                    return;

                DataGridViewRow row = this._SelectedPRDataGridView.Rows[hit.RowIndex];

                // Clicking the row that is already selected returns early. Selection stays put and
                // the point mark cascade is not rerun.
                if (row.Selected)//already selected and do not want to unselect
                    return;

                this._SelectedPRDataGridView.ClearSelection();
                row.Selected = true;
                GetSelectedPR();
            }
            catch (Exception err)
            {
                CommonUtils.DisplayException(err, this);
            }
        }

        private void _ViewManager_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            try
            {
                // Only CurrentView changes matter here. The name comparison ignores case, so
                // "currentview" also matches.
                if (e.PropertyName.Equals("CurrentView", StringComparison.OrdinalIgnoreCase))
                    this.CurrentView = _ViewManager.CurrentView;
            }
            catch (Exception err)
            {
                CommonUtils.DisplayException(err, this);
            }
        }

        #endregion // form event handlers

        #region Map event handlers
        /// <summary>
        /// Entry point for map selection. The first selected UID becomes the current mark, lists
        /// are rebuilt, _CurrentPR is taken from the last selected UID, and then the grids are
        /// rebound.
        /// </summary>
        private void PointMarkLayer_SelectionChanged(object sender, System.EventArgs e)
        {
            try
            {
                // With nothing selected, the current mark keeps its previous value; only the lists
                // and grids are refreshed.
                if (_PointMarkLayer.SelectedUIDs.Any())
                {
                    _DataManager.CurrentPointMark = new PointMark(PointMarkLayer.GetIDForUID(_PointMarkLayer.SelectedUIDs.First()));
                }

                // Must run before the PR lookup and rebinding below, because both read the PRs and
                // PointMarksOnPRs that this rebuilds.
                _DataManager.PopulatePRandPointMarkLists();

                UpdateSelectedGrid_OnMapLayerSelectionChanged(sender, e);

                // _CurrentPR is copied before the UI-thread callback so the callback works with
                // the road chosen just above, even if the field changes before it runs.
                PR tPR = _CurrentPR;
                //apply on UIthread
                this.DoOnUIThread(() =>
                {

                    _SelectedPRDataGridView.DataSource = _DataManager.PRs;
                    _SelectedPRDataGridView.ClearSelection();
                    // Example: if the chosen road is still listed it is reselected. If it dropped
                    // out but two roads remain, the first row is selected. With no roads, nothing
                    // is selected and GetSelectedPR takes its empty branch.
                    if (_DataManager.PRs.Contains(tPR))
                    {
                        this.SelectPRinGrid(tPR);
                    }
                    else if (_DataManager.PRs.Count > 0)
                    {
                        _SelectedPRDataGridView.Rows[0].Selected = true;
                    }

                    GetSelectedPR();
                }, false);
                return;
            }
            catch (Exception err)
            {
                CommonUtils.DisplayException(err, this);
            }
        }

        #endregion

        #region Localizer event handlers
        /// <summary>
        /// A deleted mark changes the road's list, so the cascade is rerun from the currently
        /// selected road row.
        /// </summary>
        private void PointMark_Deleted(object sender, EventArgs e)
        {
            GetSelectedPR();
        }
        #endregion

        #region Form event handlers

        /// <summary>
        /// _Loading stays true until Form_Shown's finally block. That makes SetCurrentModuleInfo
        /// skip its own grid selection here, so this method controls it.
        /// </summary>
        private void PointMarkModuleDockParent_Load(object sender, EventArgs e)
        {
            try
            {
                _Loading = true;

                // hook to the mapform's deselect / select events so we can refresh the display...
                this.PointMarkLayer = _ViewManager.CurrentView.MapLayers[RoadsoftLayerType.PointPavementMarking] as BuiltinMapLayer;
                // Without the layer, the module cannot show selections. The throw reaches the
                // catch below, which reports the error and closes the form.
                if (this.PointMarkLayer == null)
                    throw new PointMarkOMException("Point Mark layer not loaded in current view!");

                this.PointMarkLayer.SelectionChanged -= new System.EventHandler(this.PointMarkLayer_SelectionChanged);
                this.PointMarkLayer.SelectionChanged += new System.EventHandler(this.PointMarkLayer_SelectionChanged);

                _DataManager.PointMarkSelectionChanged += new System.EventHandler(this._PointMarkDataManager_PointMarkSelectionChanged);
                this._DataManager.PointMarkDeleted += new System.EventHandler(this.PointMark_Deleted);

                // Lists are filled before any PRs or PointMarksOnPRs lookup in this method.
                this._DataManager.PopulatePRandPointMarkLists();

                if (_DataManager.CurrentPointMark == null)
                {
                    // With no current mark, the first marking of the first road is used. An empty
                    // road list or empty first entry makes this indexing throw, and the catch then
                    // closes the form.
                    int tempID = _DataManager.PointMarksOnPRs[_DataManager.PRs[0]][0].ID;
                    _DataManager.CurrentPointMark = new PointMark(tempID);
                }

                _SelectedPRDataGridView.DataSource = _DataManager.PRs;

                // SetCurrentModuleInfo sets the current mark and _CurrentPR from the module info.
                // The row is then selected here, since _Loading stops that method from doing so.
                if (_ModuleInfo != null)
                {
                    this.SetCurrentModuleInfo(_ModuleInfo);
                    _SelectedPRDataGridView.ClearSelection();
                    SelectPRinGrid(_CurrentPR);

                }
                else if (_SelectedPointMarkDataGridView.RowCount > 0)
                {
                    _SelectedPRDataGridView.Rows[0].Selected = true;
                }
            }
            catch (Exception err)
            {
                CommonUtils.DisplayException(err, this);
                this.Close();
            }
        }

        /// <summary>
        /// Runs after Load. Window state and dock layout are restored before GetSelectedPR, because
        /// that cascade only fills the traveler map if the dock layout has already created
        /// _TravelerForm.
        /// </summary>
        private void Form_Shown(object sender, EventArgs e)
        {
            try
            {
                _Settings.ModuleFormState.BindTo(this);
                _Settings.ModuleFormState.Apply();

                this.ApplySavedDockPanelState();

                // This will connect the sub-forms to the right stuff
                GetSelectedPR();

            }
            catch (Exception err)
            {
                CommonUtils.DisplayException(err, this);
            }
            finally
            {
                _Loading = false;
            }
        }

        /// <summary>
        /// Setting the property to null runs the setter, which detaches both manager handlers and
        /// clears the current view.
        /// </summary>
        void _ViewManager_Disposed(object sender, EventArgs e)
        {
            try
            {
                // unbind from shared state
                this.ViewManager = null;
            }
            catch (Exception err)
            {
                CommonUtils.DisplayException(err, this);
            }
        }

        /// <summary>
        /// Asks the view manager to show its map forms again once this module window has closed.
        /// </summary>
        private void PointMarkModuleDockParent_FormClosed(object sender, FormClosedEventArgs e)
        {
            _ViewManager.RequestShowMapForms();
        }

        private void PointMarkModuleDockParent_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Pending edits are checked before the layout is saved. The field is used directly, so
            // the module form is not created just for this check.
            try
            {
                this._ModuleForm.CheckForChanges();

                // Uses GetTempFileName only to obtain a unique file name and places it under
                // LocalAppDataPath. The dock panel writes its layout there and the text is copied
                // into settings.
                string tempYardkeyDockingFile = CoreUtils.LocalAppDataPath + Path.GetFileName(Path.GetTempFileName());
                try
                {
                    _DockPanel.SaveAsXml(tempYardkeyDockingFile);

                    string dockPanelStateXml = File.ReadAllText(tempYardkeyDockingFile);
                    _Settings.DockPanelStateXML = dockPanelStateXml;
                }
                finally
                {
                    try
                    {
                        // Cleanup runs whether or not saving succeeded. A failed delete is only
                        // traced, so it cannot stop the form from closing.
                        File.Delete(tempYardkeyDockingFile);
                    }
                    catch (Exception ex)
                    {
                        Trace.WriteLine("Swallowed exception (" + ex.GetType().Name + ") trying to delete temp dockpanel state persistance file: " + tempYardkeyDockingFile + " : " + ex.ToHumanReadableString(), typeof(PointMarkModuleDockParent).Name);
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors are shown to the user, but e.Cancel is never set, so the form still
                // closes.
                CommonUtils.DisplayException(ex, this);
            }
        }

        /// <summary>
        /// Before the first row selection the method does nothing. After that, a click on a new row
        /// makes it current, a click in column 0 offers removal from the map selection, and a click
        /// elsewhere on the current row flashes its map feature.
        /// </summary>
        private void _SelectedPointMarkDataGridView_MouseDown(object sender, MouseEventArgs e)
        {
            try
            {
                if (_SelectedPointMarkDataGridView.SelectedRows.Count < 1)
                    return;

                DataGridView.HitTestInfo hit = this._SelectedPointMarkDataGridView.HitTest(e.X, e.Y);

                if (hit.RowIndex == -1)
                    return;

                DataGridViewRow row = this._SelectedPointMarkDataGridView.Rows[hit.RowIndex];
                
                bool alreadyselected = false;
                if (row.Selected)
                    alreadyselected = true;

                //we already display details at this point and dont need to call SetCurrentPointMark :-)
                if (!alreadyselected)
                {
                    _SelectedPointMarkDataGridView.ClearSelection();
                    row.Selected = true;
                    GetSelectedPointMark();
                }

                // Column 0 is the image column, which works as a remove button. The row index
                // check always passes here, since -1 has already returned above.
                if (hit.ColumnIndex == 0 && hit.RowIndex > -1)
                {
                    DialogResult dr = MessageBox.Show(this, "Remove Point Mark from selection?", "Remove Selection", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                    if (dr == DialogResult.Yes)
                    {
                        // The ID and UID are read from the current mark, which the code above has
                        // just set to the clicked row.
                        int pMarkID = _DataManager.CurrentPointMark.ID;
                        // The mark is deselected on both the map layer and the traveler, and both
                        // are redrawn so they stay in step.
                        _PointMarkLayer.DeselectShape(_DataManager.CurrentPointMark.UID);
                        _TravelerForm.DeselectShape(pMarkID);
                        _PointMarkLayer.Update();
                        _TravelerForm.Update();
                    }
                }
                // if already selected, flash the clicked record's map feature
                else if (alreadyselected)
                {
                    _PointMarkLayer.FlashShape(_DataManager.CurrentPointMark.UID);
                }
            }
            catch (Exception err)
            {
                CommonUtils.DisplayException(err, this);
            }
        }

        #endregion // Form event handlers

        #region SubFormEventhandlers
        /// <summary>
        /// Requests a full minimap rebuild before the host opens its editor, because the edit may
        /// change the symbol.
        /// </summary>
        private void _PointMarkForm_EditPoint(object sender, EventArgs e)
        {
            try
            {
                _DataManager.MiniMapRebuildAll = true;
                //raise the event up to main form to create support form
                OnEditPoint(_DataManager.CurrentPointMark.ID);
                //fixes issue of TravelerForm not highlighting updated symbol
                this._TravelerForm.Refresh();
            }
            catch (Exception err)
            {
                CommonUtils.DisplayException(err, this);
            }
        }

        /// <summary>
        /// After the editor saves, the current mark is rebuilt from its ID under the hush key. The
        /// data manager then holds the new state without the selection handlers rebuilding the
        /// grids.
        /// </summary>
        private void _PointMarkModuleForm_PointMarkUpdated(UpdatePointMarkEventArgs e)
        {
            try
            {
                // TryGetValue leaves tempList null when _CurrentPR has no entry, and the null
                // check below relies on that.
                System.ComponentModel.BindingList<PointMark> tempList;
                this._DataManager.PointMarksOnPRs.TryGetValue(_CurrentPR, out tempList);
                if (_CurrentPR.Equals(e.PointMark.PR) && tempList !=null && tempList.Contains(e.PointMark))
                {
                    this._DataManager.PointMarksOnPRs[_CurrentPR].Where(p =>p.ID == e.PointMark.ID);
                }

                // A new PointMark built from the ID only, rather than the instance carried in the
                // event arguments.
                PointMark setCurrentPointMark = new PointMark(e.PointMark.ID);

                using (new DALRINOR.Common.PCL.HushHelper(IGNORE_SELECTION_CHANGED))
                {
                    _DataManager.CurrentPointMark = setCurrentPointMark;
                }
            }
            catch (Exception err)
            {
                CommonUtils.DisplayException(err, this);
            }
        }

        /// <summary>
        /// Forwarded unchanged to this form's PrintPointMarkRequested subscribers.
        /// </summary>
        private void _PointMarkForm_PrintPointMarkRequested(int PMarkID)
        {
            OnPrintPointMarkRequested(PMarkID);
        }

        /// <summary>
        /// Rebinds the marking grid when the data manager's current mark changes from outside this
        /// form. The guards skip the form's own writes, a hush on the grid object itself, a null
        /// mark and a missing road.
        /// </summary>
        private void _PointMarkDataManager_PointMarkSelectionChanged(object sender, EventArgs e)
        {
            if (HushHelper.IsKeyHushed(IGNORE_SELECTION_CHANGED))
                return;//return if currently in hush, prevents duplicate selects from the map and the PR Grid
            if (HushHelper.IsKeyHushed(_SelectedPointMarkDataGridView))
            {
                return;
            }
            // The sender is cast to PointMarkDataManager, so only that type may raise this event.
            if (((PointMarkDataManager)sender).CurrentPointMark == null)
            {
                return;
            }
            if (_CurrentPR == null)
            {
                return;
            }
            if (_DataManager.PointMarksOnPRs.ContainsKey(_CurrentPR))
            {
                // Clearing DataSource first makes the grid rebind even when the same list instance
                // is assigned again.
                _SelectedPointMarkDataGridView.DataSource = null;
                _SelectedPointMarkDataGridView.DataSource = _DataManager.PointMarksOnPRs[_CurrentPR];
                _SelectedPointMarkDataGridView.ClearSelection();

                if (_DataManager.CurrentPointMark != null && _DataManager.PointMarksOnPRs[_CurrentPR].Contains(_DataManager.CurrentPointMark))
                {
                    // IndexOf gives the row because the grid is bound directly to this list. The
                    // row is scrolled to only when it is not already visible.
                    int index = _DataManager.PointMarksOnPRs[_CurrentPR].IndexOf(_DataManager.CurrentPointMark);
                    _SelectedPointMarkDataGridView.Rows[index].Selected = true;

                    if (!_SelectedPointMarkDataGridView.Rows[index].Displayed)
                    {
                        _SelectedPointMarkDataGridView.FirstDisplayedScrollingRowIndex = _SelectedPointMarkDataGridView.Rows[index].Index;
                    }
                }
            }
        }

        /// <summary>
        /// Forwarded unchanged to this form's PrintWorkOrderRequested subscribers.
        /// </summary>
        private void _WOForm_PrintWorkOrderRequested(int workOrderID)
        {
            OnPrintWorkOrderRequested(workOrderID);
        }

        #endregion

        /// <summary>
        /// Rebuilds the seven subforms from scratch and docks them in fixed places. Used when no
        /// saved layout exists or when the saved one cannot be used.
        /// </summary>
        private void ApplyDefaultDockPanelState()
        {
            Trace.WriteLine("Applying default Dock Panel state", typeof(PointMarkModuleDockParent).Name);

            // dispose any subforms
            if (this._MaintenanceForm != null) this._MaintenanceForm.Dispose(); this.MaintenanceForm = null;
            if (this._ModuleForm != null) this._ModuleForm.Dispose(); this.ModuleForm = null;
            if (this._MinimapForm != null) this._MinimapForm.Dispose(); this.MinimapForm = null;
            if (this._TravelerForm != null) this._TravelerForm.Dispose(); this.TravelerForm = null;
            if (this._CustomFieldsForm != null) this._CustomFieldsForm.Dispose(); this.CustomFieldsForm = null;
            if (this._DocsForm != null) this._DocsForm.Dispose(); this.DocsForm = null;
            if (this._WorkOrderListForm != null) this._WorkOrderListForm.Dispose(); this.WorkOrderListForm = null;

            // The traveler and minimap dock left; maintenance, work orders and custom fields dock
            // right; documents auto-hide on the right; the module form takes the default position,
            // which is the document area.
            this.TravelerForm.Show(this._DockPanel, DockState.DockLeft);
            this.ModuleForm.Show(this._DockPanel);
            this.MaintenanceForm.Show(this._DockPanel, DockState.DockRight);
            this.WorkOrderListForm.Show(this._DockPanel, DockState.DockRight);
            this.CustomFieldsForm.Show(this._DockPanel, DockState.DockRight);
            this.DocsForm.Show(this._DockPanel, DockState.DockRightAutoHide);
            this.MinimapForm.Show(this._DockPanel, DockState.DockLeft);
        }

        /// <summary>
        /// Restores the dock layout saved in settings. An empty setting, a load exception, or a
        /// layout missing any of the seven subforms clears the setting and falls back to the
        /// default layout.
        /// </summary>
        private void ApplySavedDockPanelState()
        {
            string customDockPanelState = _Settings.DockPanelStateXML;
            if (string.IsNullOrEmpty(customDockPanelState))
            {
                this.ApplyDefaultDockPanelState();
                return;
            }

            List<Type> loadedFormTypes = new List<Type>();
            // The dock panel calls this for each saved entry with a persist string. A string equal
            // to a subform's type name returns that subform, created lazily, and records the type.
            // Any other string gets null.
            DeserializeDockContent deserializeDockContent = new DeserializeDockContent(persistString =>
            {
                if (persistString == typeof(MaintenanceForm).ToString())
                {
                    loadedFormTypes.Add(typeof(MaintenanceForm));
                    return (this.MaintenanceForm);
                }
                if (persistString == typeof(PointMarkTraveler).ToString())
                {
                    loadedFormTypes.Add(typeof(PointMarkTraveler));
                    return (this.TravelerForm);
                }
                if (persistString == typeof(PointMarkForm).ToString())
                {
                    loadedFormTypes.Add(typeof(PointMarkForm));
                    return (this.ModuleForm);
                }
                if (persistString == typeof(DocsForm).ToString())
                {
                    loadedFormTypes.Add(typeof(DocsForm));
                    return (this.DocsForm);
                }
                if (persistString == typeof(CustomFieldsForm).ToString())
                {
                    loadedFormTypes.Add(typeof(CustomFieldsForm));
                    return (this.CustomFieldsForm);
                }
                if (persistString == typeof(ModuleMinimapForm).ToString())
                {
                    loadedFormTypes.Add(typeof(ModuleMinimapForm));
                    return (this.MinimapForm);
                }
                if (persistString == typeof(WorkOrderListForm).ToString())
                {
                    loadedFormTypes.Add(typeof(WorkOrderListForm));
                    return (this.WorkOrderListForm);
                }

                return null;
            }
            );

            try
            {
                Trace.WriteLine("Applying saved dock panel state.", typeof(PointMarkModuleDockParent).Name);
                // The XML is written as UTF-16 into memory. Flush pushes the writer's buffer into
                // the stream, and the seek rewinds it so LoadFromXml reads from the start rather
                // than the end.
                using (MemoryStream ms = new MemoryStream())
                using (StreamWriter sw = new StreamWriter(ms, Encoding.Unicode))
                {
                    sw.Write(customDockPanelState);
                    sw.Flush();
                    ms.Seek(0, SeekOrigin.Begin);
                    _DockPanel.LoadFromXml(ms, deserializeDockContent);
                }

                // A layout loads only in full. If any one of these types was not requested during
                // loading, the whole saved layout is discarded.
                Type[] requiredFormTypesInState = {typeof(MaintenanceForm),
                    typeof(PointMarkTraveler), typeof(PointMarkForm), typeof(CustomFieldsForm),
                    typeof(DocsForm), typeof(ModuleMinimapForm), typeof(WorkOrderListForm)};

                foreach (Type requiredFormType in requiredFormTypesInState)
                {
                    if (!loadedFormTypes.Contains(requiredFormType))
                    {
                        Trace.WriteLine("Reverting DockPanelState to default", typeof(PointMarkModuleDockParent).Name);
                        // Clearing the stored XML stops the same layout from being tried again on
                        // the next open.
                        _Settings.DockPanelStateXML = String.Empty;
                        this.ApplyDefaultDockPanelState();
                        break;
                    }
                    // skip the rest - found one that's bogus...
                }
            }
            catch (Exception ex)
            {
                // Load failures are traced, not shown, and handled the same way as an incomplete
                // layout.
                Trace.WriteLine("Swallowed exception (" + ex.GetType().Name + ") Loading Saved DockPanelState: " + ex.ToHumanReadableString(), typeof(PointMarkModuleDockParent).Name);
                _Settings.DockPanelStateXML = String.Empty;
                this.ApplyDefaultDockPanelState();
            }
        }

        /// <summary>
        /// First step of the cascade. It reads the selected road row, loads the road into the
        /// traveler map, relabels the marking grid and then selects a marking on that road.
        /// </summary>
        private void GetSelectedPR()
        {
            // With no road row selected, the marking grid is emptied and the current mark is set
            // to null under the hush key, so no handler tries to reselect it.
            if (_SelectedPRDataGridView.SelectedRows.Count < 1)
            {
                _SelectedPointMarkLabel.Text = "No selected Point Pavement Markings";
                _SelectedPointMarkDataGridView.DataSource = null;

                using (new HushHelper(IGNORE_SELECTION_CHANGED))
                {
                    _DataManager.CurrentPointMark = null;
                }

                return;
            }
            PR PR = (PR)_SelectedPRDataGridView.SelectedRows[0].DataBoundItem;

            var newPRDetails = new PRDetails(PR.PRNo, PR.Name);
            // The traveler map is filled only if the traveler already exists; this method does not
            // create it.
            if (_TravelerForm != null)
            {
                _TravelerForm.PopulateMap(newPRDetails);
            }

            _SelectedPointMarkLabel.Text = "Selected Point Pavement Markings on " + PR.Name.ToString();

            GetSelectedPointMarksOnPR(PR);
        }

        /// <summary>
        /// Last step of the cascade. It pushes the marking grid's selected row into the data
        /// manager.
        /// </summary>
        private void GetSelectedPointMark()
        {
            if (_SelectedPointMarkDataGridView.SelectedRows.Count < 1)
                return;

                PointMark pointMark = (PointMark)_SelectedPointMarkDataGridView.SelectedRows[0].DataBoundItem;

            // With no data manager or no current mark, a new data manager is created, seeded with
            // the row's mark and subscribed to SupportSelectionChanged. Otherwise the existing
            // manager's mark is set under the hush key.
            if (_DataManager == null || _DataManager.CurrentPointMark == null)
            {
                _DataManager = new PointMarkDataManager(this._ViewManager, pointMark, _ModuleManager);
                _DataManager.PointMarkSelectionChanged += new System.EventHandler(this._PointPMDataManager_SupportSelectionChanged);
            }
            else
            {
                using (new HushHelper(IGNORE_SELECTION_CHANGED))
                {
                    // we are not subscribed, so we need to set the marked value on our own
                    _DataManager.CurrentPointMark = pointMark;
                   }
            }
        }

        /// <summary>
        /// Middle step of the cascade. It binds the road's markings to the grid, keeps the previous
        /// mark selected if it is on this road (otherwise the first row), and then calls
        /// GetSelectedPointMark.
        /// </summary>
        private void GetSelectedPointMarksOnPR(PR pr)
        {
            // The current mark is captured before rebinding, because GetSelectedPointMark at the
            // end overwrites it with the grid's choice.
            PointMark tPMark = null;
            if (_DataManager != null && _DataManager.CurrentPointMark != null)
            {
                tPMark = _DataManager.CurrentPointMark;
            }
            //Currently will only fire when _DataManager active
            if (_DataManager.PointMarksOnPRs == null)
                return;
            // A road that is not in the dictionary leaves _CurrentPR, the grid and the current
            // mark unchanged.
            if (_DataManager.PointMarksOnPRs.ContainsKey(pr))
            {
                _CurrentPR = pr;
                _SelectedPointMarkDataGridView.DataSource = _DataManager.PointMarksOnPRs[pr]; 
                _SelectedPointMarkDataGridView.ClearSelection();
                // Example: if the previous mark sits third on this road, row index 2 is selected
                // and scrolled into view. If it belongs to another road, row 0 is selected, or no
                // row if the road's list is empty.
                if (tPMark != null && _DataManager.PointMarksOnPRs[pr].Contains(tPMark))
                {
                    int index = _DataManager.PointMarksOnPRs[pr].IndexOf(tPMark);
                    _SelectedPointMarkDataGridView.Rows[index].Selected = true;
                    if (!_SelectedPointMarkDataGridView.Rows[index].Displayed)
                    {
                        _SelectedPointMarkDataGridView.FirstDisplayedScrollingRowIndex = _SelectedPointMarkDataGridView.Rows[index].Index;
                    }
                }
                else if (_DataManager.PointMarksOnPRs[pr].Count > 0)
                {
                    _SelectedPointMarkDataGridView.Rows[0].Selected = true;
                }

                GetSelectedPointMark();//updated map accordingly
            }
        }

        /// <summary>
        /// Rebuilds the lists and swaps the current mark for the matching object in the rebuilt
        /// list. The current mark must still be on _CurrentPR; otherwise IndexOf returns -1 and the
        /// indexer throws.
        /// </summary>
        public void RefreshSelectionData()
        {
            _DataManager.PopulatePRandPointMarkLists();
            int selected = _DataManager.PointMarksOnPRs[_CurrentPR].IndexOf(_DataManager.CurrentPointMark);
            _DataManager.CurrentPointMark = _DataManager.PointMarksOnPRs[_CurrentPR][selected];
        }

        /// <summary>
        /// Applies a feature and road sent by the host. The mark is set in every case, but the road
        /// row and the cascade run only when PRNo is positive and the form is not loading.
        /// </summary>
        public void SetCurrentModuleInfo(ModuleInfo info)
        {
            if (_DataManager != null)
            {
                _DataManager.MiniMapRebuildAll = true;
            }
            SetSelectedPointMark(info.FeatureID);

            if (info.PRNo > 0 && !_Loading)
            {
                // The PR is built from its number alone, so finding its row depends on PRs.IndexOf
                // matching it to the listed instance.
                PR PR = new PR(info.PRNo);
                SelectPRinGrid(PR);
                GetSelectedPR();
            }
        }

        private void SetSelectedPointMark(int pmarkID)
        {
            if (pmarkID == 0)//new markings wont have a PMARK.ID in database until save is called
            {
                return;
            }
            PointMark pointMark = new PointMark(pmarkID);
            this.SetSelectedPointMark(pointMark);
        }

        /// <summary>
        /// Sets the mark without the hush key, so the data manager's selection handlers run.
        /// _CurrentPR is then derived from the mark's PRNo by an explicit conversion to PR.
        /// </summary>
        private void SetSelectedPointMark(PointMark pointMark)
        {

            this._DataManager.CurrentPointMark = pointMark;
            this._CurrentPR = (PR)this._DataManager.CurrentPointMark.PRNo;
        }

        /// <summary>
        /// Selects and scrolls to a road row. It does nothing when there is no data manager, no
        /// list, or the road is not listed.
        /// </summary>
        private void SelectPRinGrid(PR PR)
        {
            if (_DataManager == null || _DataManager.PRs == null)
            {
                return;
            }

            int index = _DataManager.PRs.IndexOf(PR);
            if (index < 0)
            {
                return;
            }
            _SelectedPRDataGridView.Rows[index].Selected = true;

            // make sure this is on the screen...
            if (!_SelectedPRDataGridView.Rows[index].Displayed)
            {
                _SelectedPRDataGridView.FirstDisplayedScrollingRowIndex = _SelectedPRDataGridView.Rows[index].Index;
            }
        }

        public RoadsoftModuleType Module
        {
            get { return RoadsoftModuleType.PointPavementMarking; }
        }

        /// <summary>
        /// Records floating state only for Float or Document; any other dock state leaves the
        /// setting alone. Example: tearing the tab out gives Float and stores true, and docking it
        /// back as a document stores false.
        /// </summary>
        private void Form_DockStateChanged(object sender, EventArgs e)
        {
            IModuleDockParent form = (IModuleDockParent)sender;
            if (form.DockState != DockState.Document && form.DockState != DockState.Float)//if docked then it is not floating
            {
                return;
            }
            else
            {
                _Settings.FormStateIsFloating = (form.DockState == DockState.Float);
            }
        }

        /// <summary>
        /// Sets _CurrentPR to the road of the last selected map UID by querying that point's PRNo.
        /// The value is used only if it matches a road already in PRs; otherwise _CurrentPR is left
        /// unchanged.
        /// </summary>
        public void UpdateSelectedGrid_OnMapLayerSelectionChanged(object sender, EventArgs e)
        {
            if (this._DataManager.PRs.Count == 0)
            {
                return;
            }
            var selectedMarkings = _PointMarkLayer.SelectedUIDs.ToList();

            if (selectedMarkings.Count > 0)
            {
                // The ID comes from the layer's UID-to-ID mapping, and the first column of the
                // first row is read as an int below.
                string query = $@"SELECT PRNo
                            FROM dbo.PMARK_Point
                            WHERE ID = {_PointMarkLayer.GetIDForUID(selectedMarkings.Last())}";

                DataTable dt1 = DALUtils.Inline.GetDataTable(CoreUtils.GlobalUserInfo.ConnectionInfo, query);
                if (dt1.Rows.Count > 0)
                {
                    foreach (PR row in _DataManager.PRs)
                    {
                        if (row.PRNo == (int)dt1.Rows[0][0])
                        {
                            this._CurrentPR = row;
                            return;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Explicit interface members forward to the base form's dock state and event, so the host
        /// can watch this window through IModuleDockParent.
        /// </summary>
        DockState IModuleDockParent.DockState
        {
            get { return base.DockState; }
        }

        event EventHandler IModuleDockParent.DockStateChanged
        {
            add { base.DockStateChanged += value; }
            remove { base.DockStateChanged -= value; }
        }

        /// <summary>
        /// Unhooks the map layer and data manager, releases the view manager and disposes the
        /// subforms. Each step has its own try, so one failure is traced and the remaining cleanup
        /// still runs.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }

                if (this._PointMarkLayer != null)
                {
                    this._PointMarkLayer.SelectionChanged -= new System.EventHandler(this.PointMarkLayer_SelectionChanged);
                }

                try
                {
                    if (this._DataManager != null)
                    {
                        this._DataManager.PointMarkSelectionChanged -= new System.EventHandler(this._PointMarkDataManager_PointMarkSelectionChanged);
                    }
                    this._DataManager = null;
                }
                catch (Exception err)
                {
                    Trace.WriteLine("Swallowed exception (" + err.GetType().Name + ") trying to set _DataManager to null: " + err.ToHumanReadableString(), typeof(PointMarkModuleDockParent).Name);

                }

                try
                {
                    // Going through the setter detaches the manager's handlers and clears the
                    // current view along with its layer handler.
                    this.ViewManager = null;
                }
                catch (Exception err)
                {

                    Trace.WriteLine("Swallowed exception (" + err.GetType().Name + ") trying to set ViewManager to null: " + err.ToHumanReadableString(), typeof(PointMarkModuleDockParent).Name);
                }

                try
                {
                    // As in ApplyDefaultDockPanelState, the null assignment runs even when the
                    // field was already null, and the setter unhooks any events.
                    if (this._MaintenanceForm != null) { this._MaintenanceForm.Dispose(); ; } this.MaintenanceForm = null;
                }
                catch (Exception err)
                {
                    Trace.WriteLine("Swallowed exception (" + err.GetType().Name + ") trying to close/dispose the MaintenanceForm: " + err.ToHumanReadableString(), typeof(PointMarkModuleDockParent).Name);
                }

                try
                {
                    if (this._MinimapForm != null) { this._MinimapForm.Dispose(); } this.MinimapForm = null;
                }
                catch (Exception err)
                {
                    Trace.WriteLine("Swallowed exception (" + err.GetType().Name + ") trying to close/dispose the MinimapForm: " + err.ToHumanReadableString(), typeof(PointMarkModuleDockParent).Name);
                }

                try
                {
                    if (this._ModuleForm != null) { this._ModuleForm.Dispose(); } this.ModuleForm = null;
                }
                catch (Exception err)
                {
                    Trace.WriteLine("Swallowed exception (" + err.GetType().Name + ") trying to close/dispose the ModuleForm: " + err.ToHumanReadableString(), typeof(PointMarkModuleDockParent).Name);
                }

                try
                {
                    if (this._TravelerForm != null) { this._TravelerForm.Dispose(); } this.TravelerForm = null;
                }
                catch (Exception err)
                {
                    Trace.WriteLine("Swallowed exception (" + err.GetType().Name + ") trying to close/dispose the TravelerForm: " + err.ToHumanReadableString(), typeof(PointMarkModuleDockParent).Name);
                }

                try
                {
                    if (this._WorkOrderListForm != null) { this._WorkOrderListForm.Dispose(); } this.WorkOrderListForm = null;
                }
                catch (Exception err)
                {
                    Trace.WriteLine("Swallowed exception (" + err.GetType().Name + ") trying to close/dispose the WorkOrderListForm: " + err.ToHumanReadableString(), typeof(PointMarkModuleDockParent).Name);
                }
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            WeifenLuo.WinFormsUI.Docking.DockPanelSkin dockPanelSkin1 = new WeifenLuo.WinFormsUI.Docking.DockPanelSkin();
            WeifenLuo.WinFormsUI.Docking.AutoHideStripSkin autoHideStripSkin1 = new WeifenLuo.WinFormsUI.Docking.AutoHideStripSkin();
            WeifenLuo.WinFormsUI.Docking.DockPanelGradient dockPanelGradient1 = new WeifenLuo.WinFormsUI.Docking.DockPanelGradient();
            WeifenLuo.WinFormsUI.Docking.TabGradient tabGradient1 = new WeifenLuo.WinFormsUI.Docking.TabGradient();
            WeifenLuo.WinFormsUI.Docking.DockPaneStripSkin dockPaneStripSkin1 = new WeifenLuo.WinFormsUI.Docking.DockPaneStripSkin();
            WeifenLuo.WinFormsUI.Docking.DockPaneStripGradient dockPaneStripGradient1 = new WeifenLuo.WinFormsUI.Docking.DockPaneStripGradient();
            WeifenLuo.WinFormsUI.Docking.TabGradient tabGradient2 = new WeifenLuo.WinFormsUI.Docking.TabGradient();
            WeifenLuo.WinFormsUI.Docking.DockPanelGradient dockPanelGradient2 = new WeifenLuo.WinFormsUI.Docking.DockPanelGradient();
            WeifenLuo.WinFormsUI.Docking.TabGradient tabGradient3 = new WeifenLuo.WinFormsUI.Docking.TabGradient();
            WeifenLuo.WinFormsUI.Docking.DockPaneStripToolWindowGradient dockPaneStripToolWindowGradient1 = new WeifenLuo.WinFormsUI.Docking.DockPaneStripToolWindowGradient();
            WeifenLuo.WinFormsUI.Docking.TabGradient tabGradient4 = new WeifenLuo.WinFormsUI.Docking.TabGradient();
            WeifenLuo.WinFormsUI.Docking.TabGradient tabGradient5 = new WeifenLuo.WinFormsUI.Docking.TabGradient();
            WeifenLuo.WinFormsUI.Docking.DockPanelGradient dockPanelGradient3 = new WeifenLuo.WinFormsUI.Docking.DockPanelGradient();
            WeifenLuo.WinFormsUI.Docking.TabGradient tabGradient6 = new WeifenLuo.WinFormsUI.Docking.TabGradient();
            WeifenLuo.WinFormsUI.Docking.TabGradient tabGradient7 = new WeifenLuo.WinFormsUI.Docking.TabGradient();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PointMarkModuleDockParent));
            this._SelectedPRDataGridView = new System.Windows.Forms.DataGridView();
            this._SelectedPointMarkLabel = new System.Windows.Forms.Label();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this._SelectedPRSLabels = new System.Windows.Forms.Label();
            this._SelectedPointMarkDataGridView = new System.Windows.Forms.DataGridView();
            this._DockPanel = new WeifenLuo.WinFormsUI.Docking.DockPanel();
            this.dataGridViewTextBoxColumn1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn3 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn4 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn5 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn6 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.PRNo = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.RoadName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.CheckBox = new System.Windows.Forms.DataGridViewImageColumn();
            this.Milepoint = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.MarkType = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.IntersectionName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            ((System.ComponentModel.ISupportInitialize)(this._SelectedPRDataGridView)).BeginInit();
            this.tableLayoutPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._SelectedPointMarkDataGridView)).BeginInit();
            this.SuspendLayout();
            // 
            // _SelectedPRDataGridView
            // 
            this._SelectedPRDataGridView.AllowUserToAddRows = false;
            this._SelectedPRDataGridView.AllowUserToDeleteRows = false;
            this._SelectedPRDataGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this._SelectedPRDataGridView.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.PRNo,
            this.RoadName});
            this._SelectedPRDataGridView.Dock = DockStyle.Fill;
            this._SelectedPRDataGridView.Location = new System.Drawing.Point(3, 16);
            this._SelectedPRDataGridView.MultiSelect = false;
            this._SelectedPRDataGridView.Name = "_SelectedPRDataGridView";
            this._SelectedPRDataGridView.ReadOnly = true;
            this._SelectedPRDataGridView.RowHeadersVisible = false;
            this._SelectedPRDataGridView.RowHeadersWidth = 35;
            this._SelectedPRDataGridView.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this._SelectedPRDataGridView.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this._SelectedPRDataGridView.ShowEditingIcon = false;
            this._SelectedPRDataGridView.Size = new System.Drawing.Size(235, 139);
            this._SelectedPRDataGridView.TabIndex = 30;
            this._SelectedPRDataGridView.MouseDown += new System.Windows.Forms.MouseEventHandler(this._SelectedPRDataGridView_MouseDown);
            // 
            // _SelectedPointMarkLabel
            // 
            this._SelectedPointMarkLabel.AutoSize = true;
            this._SelectedPointMarkLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._SelectedPointMarkLabel.Location = new System.Drawing.Point(244, 0);
            this._SelectedPointMarkLabel.Name = "_SelectedPointMarkLabel";
            this._SelectedPointMarkLabel.Size = new System.Drawing.Size(244, 13);
            this._SelectedPointMarkLabel.TabIndex = 2;
            this._SelectedPointMarkLabel.Text = "Selected Point Pavement Markings on PR";
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 2;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 31.7757F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 68.22431F));
            this.tableLayoutPanel1.Controls.Add(this._SelectedPRSLabels, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this._SelectedPRDataGridView, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this._SelectedPointMarkLabel, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this._SelectedPointMarkDataGridView, 1, 1);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Margin = new System.Windows.Forms.Padding(0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 2;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.Size = new System.Drawing.Size(759, 158);
            this.tableLayoutPanel1.TabIndex = 3;
            // 
            // _SelectedPRSLabels
            // 
            this._SelectedPRSLabels.AutoSize = true;
            this._SelectedPRSLabels.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._SelectedPRSLabels.Location = new System.Drawing.Point(3, 0);
            this._SelectedPRSLabels.Name = "_SelectedPRSLabels";
            this._SelectedPRSLabels.Size = new System.Drawing.Size(212, 13);
            this._SelectedPRSLabels.TabIndex = 31;
            this._SelectedPRSLabels.Text = "Roads with Selected Point Markings";
            // 
            // _SelectedPointMarkDataGridView
            // 
            this._SelectedPointMarkDataGridView.AllowUserToAddRows = false;
            this._SelectedPointMarkDataGridView.AllowUserToDeleteRows = false;
            this._SelectedPointMarkDataGridView.AllowUserToResizeRows = false;
            this._SelectedPointMarkDataGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this._SelectedPointMarkDataGridView.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.CheckBox,
            this.Milepoint,
            this.MarkType,
            this.IntersectionName});
            this._SelectedPointMarkDataGridView.Dock = DockStyle.Fill;
            this._SelectedPointMarkDataGridView.Location = new System.Drawing.Point(244, 16);
            this._SelectedPointMarkDataGridView.MultiSelect = false;
            this._SelectedPointMarkDataGridView.Name = "_SelectedPointMarkDataGridView";
            this._SelectedPointMarkDataGridView.ReadOnly = true;
            this._SelectedPointMarkDataGridView.RowHeadersWidth = 21;
            this._SelectedPointMarkDataGridView.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            this._SelectedPointMarkDataGridView.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this._SelectedPointMarkDataGridView.Size = new System.Drawing.Size(512, 139);
            this._SelectedPointMarkDataGridView.TabIndex = 26;
            this._SelectedPointMarkDataGridView.MouseDown += new System.Windows.Forms.MouseEventHandler(this._SelectedPointMarkDataGridView_MouseDown);
            // 
            // _DockPanel
            // 
            this._DockPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this._DockPanel.DockBackColor = System.Drawing.SystemColors.Control;
            this._DockPanel.DockLeftPortion = 0.33D;
            this._DockPanel.DocumentStyle = WeifenLuo.WinFormsUI.Docking.DocumentStyle.DockingSdi;
            this._DockPanel.Location = new System.Drawing.Point(0, 158);
            this._DockPanel.Name = "_DockPanel";
            this._DockPanel.Size = new System.Drawing.Size(759, 429);
            dockPanelGradient1.EndColor = System.Drawing.SystemColors.ControlLight;
            dockPanelGradient1.StartColor = System.Drawing.SystemColors.ControlLight;
            autoHideStripSkin1.DockStripGradient = dockPanelGradient1;
            tabGradient1.EndColor = System.Drawing.SystemColors.Control;
            tabGradient1.StartColor = System.Drawing.SystemColors.Control;
            tabGradient1.TextColor = System.Drawing.SystemColors.ControlDarkDark;
            autoHideStripSkin1.TabGradient = tabGradient1;
            autoHideStripSkin1.TextFont = new System.Drawing.Font("Segoe UI", 9F);
            dockPanelSkin1.AutoHideStripSkin = autoHideStripSkin1;
            tabGradient2.EndColor = System.Drawing.SystemColors.ControlLightLight;
            tabGradient2.StartColor = System.Drawing.SystemColors.ControlLightLight;
            tabGradient2.TextColor = System.Drawing.SystemColors.ControlText;
            dockPaneStripGradient1.ActiveTabGradient = tabGradient2;
            dockPanelGradient2.EndColor = System.Drawing.SystemColors.Control;
            dockPanelGradient2.StartColor = System.Drawing.SystemColors.Control;
            dockPaneStripGradient1.DockStripGradient = dockPanelGradient2;
            tabGradient3.EndColor = System.Drawing.SystemColors.ControlLight;
            tabGradient3.StartColor = System.Drawing.SystemColors.ControlLight;
            tabGradient3.TextColor = System.Drawing.SystemColors.ControlText;
            dockPaneStripGradient1.InactiveTabGradient = tabGradient3;
            dockPaneStripSkin1.DocumentGradient = dockPaneStripGradient1;
            dockPaneStripSkin1.TextFont = new System.Drawing.Font("Segoe UI", 9F);
            tabGradient4.EndColor = System.Drawing.SystemColors.ActiveCaption;
            tabGradient4.LinearGradientMode = System.Drawing.Drawing2D.LinearGradientMode.Vertical;
            tabGradient4.StartColor = System.Drawing.SystemColors.GradientActiveCaption;
            tabGradient4.TextColor = System.Drawing.SystemColors.ActiveCaptionText;
            dockPaneStripToolWindowGradient1.ActiveCaptionGradient = tabGradient4;
            tabGradient5.EndColor = System.Drawing.SystemColors.Control;
            tabGradient5.StartColor = System.Drawing.SystemColors.Control;
            tabGradient5.TextColor = System.Drawing.SystemColors.ControlText;
            dockPaneStripToolWindowGradient1.ActiveTabGradient = tabGradient5;
            dockPanelGradient3.EndColor = System.Drawing.SystemColors.ControlLight;
            dockPanelGradient3.StartColor = System.Drawing.SystemColors.ControlLight;
            dockPaneStripToolWindowGradient1.DockStripGradient = dockPanelGradient3;
            tabGradient6.EndColor = System.Drawing.SystemColors.GradientInactiveCaption;
            tabGradient6.LinearGradientMode = System.Drawing.Drawing2D.LinearGradientMode.Vertical;
            tabGradient6.StartColor = System.Drawing.SystemColors.GradientInactiveCaption;
            tabGradient6.TextColor = System.Drawing.SystemColors.ControlText;
            dockPaneStripToolWindowGradient1.InactiveCaptionGradient = tabGradient6;
            tabGradient7.EndColor = System.Drawing.Color.Transparent;
            tabGradient7.StartColor = System.Drawing.Color.Transparent;
            tabGradient7.TextColor = System.Drawing.SystemColors.ControlDarkDark;
            dockPaneStripToolWindowGradient1.InactiveTabGradient = tabGradient7;
            dockPaneStripSkin1.ToolWindowGradient = dockPaneStripToolWindowGradient1;
            dockPanelSkin1.DockPaneStripSkin = dockPaneStripSkin1;
            this._DockPanel.TabIndex = 4;
            // 
            // dataGridViewTextBoxColumn1
            // 
            this.dataGridViewTextBoxColumn1.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.dataGridViewTextBoxColumn1.DataPropertyName = "PRNo";
            this.dataGridViewTextBoxColumn1.HeaderText = "PRNo";
            this.dataGridViewTextBoxColumn1.Name = "dataGridViewTextBoxColumn1";
            this.dataGridViewTextBoxColumn1.ReadOnly = true;
            this.dataGridViewTextBoxColumn1.Width = 65;
            // 
            // dataGridViewTextBoxColumn2
            // 
            this.dataGridViewTextBoxColumn2.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.dataGridViewTextBoxColumn2.DataPropertyName = "Name";
            this.dataGridViewTextBoxColumn2.HeaderText = "Road Name";
            this.dataGridViewTextBoxColumn2.Name = "dataGridViewTextBoxColumn2";
            this.dataGridViewTextBoxColumn2.ReadOnly = true;
            // 
            // dataGridViewTextBoxColumn3
            // 
            this.dataGridViewTextBoxColumn3.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.dataGridViewTextBoxColumn3.DataPropertyName = "Milepoint";
            this.dataGridViewTextBoxColumn3.HeaderText = "Milepoint";
            this.dataGridViewTextBoxColumn3.Name = "dataGridViewTextBoxColumn3";
            this.dataGridViewTextBoxColumn3.ReadOnly = true;
            // 
            // dataGridViewTextBoxColumn4
            // 
            this.dataGridViewTextBoxColumn4.DataPropertyName = "ID";
            this.dataGridViewTextBoxColumn4.HeaderText = "Culvert ID";
            this.dataGridViewTextBoxColumn4.Name = "dataGridViewTextBoxColumn4";
            this.dataGridViewTextBoxColumn4.ReadOnly = true;
            // 
            // dataGridViewTextBoxColumn5
            // 
            this.dataGridViewTextBoxColumn5.DataPropertyName = "Type";
            this.dataGridViewTextBoxColumn5.HeaderText = "Culvert Type";
            this.dataGridViewTextBoxColumn5.Name = "dataGridViewTextBoxColumn5";
            this.dataGridViewTextBoxColumn5.ReadOnly = true;
            // 
            // dataGridViewTextBoxColumn6
            // 
            this.dataGridViewTextBoxColumn6.DataPropertyName = "Waterway";
            this.dataGridViewTextBoxColumn6.HeaderText = "Waterway";
            this.dataGridViewTextBoxColumn6.Name = "dataGridViewTextBoxColumn6";
            this.dataGridViewTextBoxColumn6.ReadOnly = true;
            // 
            // PRNo
            // 
            this.PRNo.DataPropertyName = "PRNo";
            this.PRNo.HeaderText = "PRNo";
            this.PRNo.Name = "PRNo";
            this.PRNo.ReadOnly = true;
            this.PRNo.Width = 65;
            // 
            // RoadName
            // 
            this.RoadName.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.RoadName.DataPropertyName = "Name";
            this.RoadName.HeaderText = "Road Name";
            this.RoadName.Name = "RoadName";
            this.RoadName.ReadOnly = true;
            // 
            // CheckBox
            // 
            this.CheckBox.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.CheckBox.HeaderText = "";
            this.CheckBox.Image = ((System.Drawing.Image)(resources.GetObject("CheckBox.Image")));
            this.CheckBox.Name = "CheckBox";
            this.CheckBox.ReadOnly = true;
            this.CheckBox.Width = 21;
            // 
            // Milepoint
            // 
            this.Milepoint.DataPropertyName = "Milepoint";
            this.Milepoint.HeaderText = "Milepoint";
            this.Milepoint.Name = "Milepoint";
            this.Milepoint.ReadOnly = true;
            this.Milepoint.Width = 55;
            // 
            // MarkType
            // 
            this.MarkType.DataPropertyName = "MarkType";
            this.MarkType.HeaderText = "Marking Type";
            this.MarkType.MinimumWidth = 10;
            this.MarkType.Name = "MarkType";
            this.MarkType.ReadOnly = true;
            this.MarkType.Width = 130;
            // 
            // IntersectionName
            // 
            this.IntersectionName.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.IntersectionName.DataPropertyName = "IntersectionName";
            this.IntersectionName.HeaderText = "Intersection";
            this.IntersectionName.MinimumWidth = 10;
            this.IntersectionName.Name = "IntersectionName";
            this.IntersectionName.ReadOnly = true;
            // 
            // PointMarkModuleDockParent
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(759, 587);
            this.Controls.Add(this._DockPanel);
            this.Controls.Add(this.tableLayoutPanel1);
            this.DockAreas = ((WeifenLuo.WinFormsUI.Docking.DockAreas)((WeifenLuo.WinFormsUI.Docking.DockAreas.Float | WeifenLuo.WinFormsUI.Docking.DockAreas.Document)));
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MinimumSize = new System.Drawing.Size(750, 600);
            this.Name = "PointMarkModuleDockParent";
            this.ShowHint = WeifenLuo.WinFormsUI.Docking.DockState.Document;
            this.Text = "Point Pavement Marking Module";
            this.ToolTipText = "You can click-drag this tab to \'tear\' it out and position it wherever you would l" +
                "ike on your screen.\"";
            this.DockStateChanged += new System.EventHandler(this.Form_DockStateChanged);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.PointMarkModuleDockParent_FormClosing);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.PointMarkModuleDockParent_FormClosed);
            this.Load += new System.EventHandler(this.PointMarkModuleDockParent_Load);
            this.Shown += new System.EventHandler(this.Form_Shown);
            ((System.ComponentModel.ISupportInitialize)(this._SelectedPRDataGridView)).EndInit();
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._SelectedPointMarkDataGridView)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion

        #region Private fields

        #region Shared (injected) members
        /// <summary>
        /// Road whose markings appear in the lower grid. It is written by
        /// GetSelectedPointMarksOnPR, SetSelectedPointMark and
        /// UpdateSelectedGrid_OnMapLayerSelectionChanged, and read by most handlers as the current
        /// context.
        /// </summary>
        private PR _CurrentPR;
        private PointPavementMarkingModuleManager _ModuleManager;
        private ViewManager _ViewManager;
        private PointPavementMarkingModuleSettings _Settings;
        private ModuleInfo _ModuleInfo;
        private VELVATEC.Roadsoft.Core.View _CurrentView;
        private BuiltinMapLayer _PointMarkLayer;
        /// <summary>
        /// Shared with every subform that is created from it. GetSelectedPointMark may replace it,
        /// and subforms created earlier keep the instance they were given.
        /// </summary>
        PointMarkDataManager _DataManager;
        #endregion

        #region Form management members
        private MaintenanceForm _MaintenanceForm;
        private ModuleMinimapForm _MinimapForm;
        private PointMarkForm _ModuleForm;
        private PointMarkTraveler _TravelerForm;
        private DocsForm _DocsForm;
        private CustomFieldsForm _CustomFieldsForm;
        private WorkOrderListForm _WorkOrderListForm;
        /// <summary>
        /// True from the start of Load until the end of Shown. It stops SetCurrentModuleInfo from
        /// selecting rows during startup.
        /// </summary>
        private bool _Loading;
        /// <summary>
        /// Set once in the constructor from the user's module permission and passed to
        /// MaintenanceForm when it is created.
        /// </summary>
        private bool _ReadOnly;
        #endregion
        #endregion

        private System.ComponentModel.IContainer components; //needed by the designer to dipose everything when the form closes
        /// <summary>
        /// Bound to _DataManager.PRs; single-select, full-row and read-only.
        /// </summary>
        private System.Windows.Forms.DataGridView _SelectedPRDataGridView;
        private System.Windows.Forms.Label _SelectedPointMarkLabel;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private DockPanel _DockPanel;
        private System.Windows.Forms.Label _SelectedPRSLabels;
        /// <summary>
        /// Bound to the current road's list in PointMarksOnPRs. Rows are chosen in its MouseDown
        /// handler.
        /// </summary>
        private System.Windows.Forms.DataGridView _SelectedPointMarkDataGridView;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn1;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn2;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn3;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn4;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn5;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn6;
        private System.Windows.Forms.DataGridViewTextBoxColumn PRNo;
        private System.Windows.Forms.DataGridViewTextBoxColumn RoadName;
        /// <summary>
        /// Image column at index 0. A click on it asks whether to remove that marking from the map
        /// selection.
        /// </summary>
        private System.Windows.Forms.DataGridViewImageColumn CheckBox;
        private System.Windows.Forms.DataGridViewTextBoxColumn Milepoint;
        private System.Windows.Forms.DataGridViewTextBoxColumn MarkType;
        private System.Windows.Forms.DataGridViewTextBoxColumn IntersectionName;
    }
}
