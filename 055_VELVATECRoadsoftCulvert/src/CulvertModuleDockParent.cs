using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using DALRINOR.Common.DB.PCL;
using DALRINOR.Common.Extensions;
using DALRINOR.Common.Extensions.PCL;
using DALRINOR.Common.PCL;
using DALRINOR.Common.Utils;
using DALRINOR.Entity.Storage.TSQL;
using DALRINOR.Roadsoft.Shared.PCL;
using VELVATEC.Common.DB.DALUtils;
using LorlaRel.RENNORIX;
using WeifenLuo.WinFormsUI.Docking;
using VELVATEC.Roadsoft.Core;
using VELVATEC.Roadsoft.Culvert.OM.PCL;
using VELVATEC.Roadsoft.Culvert.Properties;
using VELVATEC.Roadsoft.Shared;
using VELVATEC.Roadsoft.Shared.OM;
using VELVATEC.Roadsoft.Shared.Lookups;

namespace VELVATEC.Roadsoft.Culvert {
    /// <summary>
    /// Acts as the module's host window for IModuleDockParent; the inner _DockPanel holds the child
    /// forms and the two grids above it show roads and culverts.
    /// </summary>
    public class CulvertModuleDockParent : RSLDCBaseDockableForm, IModuleDockParent {

        #region Fields

        /// <summary>
        /// Backing fields for the child dock forms. Each one is created the first time its property
        /// is read, and ApplyDefaultDockPanelState and Dispose null it again.
        /// </summary>
        private DocsForm _DocsForm;
        private MaintenanceForm _MaintenanceForm;
        private CulvertForm _ModuleForm;
        private RatingForm _RatingForm;
        private StreamCrossingListForm _StreamCrossingListForm;
        private CulvertTraveler _TravelerForm;
        private WorkOrderListForm _WorkOrderListForm;

        private CustomFieldsForm _CustomFieldsForm;
        private InspectionListForm _InspectionListForm;
        /// <summary>
        /// Set at the start of Load and cleared in the finally of Form_Shown. While it is true,
        /// SetCurrentModuleInfo leaves road-row selection to the Load handler.
        /// </summary>
        private bool _Loading = false;
        /// <summary>
        /// Hush key used around assignments to CurrentCulvertData that this class makes itself, so
        /// _CulvertDataManager_CulvertSelectionChanged returns early for them.
        /// </summary>
        public const string IGNORE_SELECTION_CHANGED = "IgnoreSelectionChanged";
        #endregion

        #region Properties

        private DocsForm DocsForm {
            get {
                if (_DocsForm == null) {
                    // Assigns through the setter rather than the field, so any hook-up written in
                    // the setter also runs for the lazily created form; the other child-form
                    // getters follow the same pattern.
                    this.DocsForm = new DocsForm(_CulvertDataManager, _ModuleManager, _ViewManager);
                }
                return _DocsForm;
            }
            set {
                if (_DocsForm != value) {
                    if (_DocsForm != null) {
                    }
                    _DocsForm = value;
                    if (_DocsForm != null) {
                    }
                }
            }
        }

        /// <summary>
        /// The map view whose culvert layer feeds this window; it is replaced whenever the
        /// ViewManager reports a new CurrentView.
        /// </summary>
        private VELVATEC.Roadsoft.Core.View _CurrentView;
        /// <summary>
        /// Source of SelectedUIDs for the temp-table query, and the target for deselect, flash and
        /// redraw calls.
        /// </summary>
        private BuiltinMapLayer _CulvertLayer;
        /// <summary>
        /// Shared by every child form. It stays null until PopulatePRandCulvertLists or
        /// SetSelectedCulvert creates it, so a child form built before then is handed null.
        /// </summary>
        private CulvertDataManager _CulvertDataManager;

        /// <summary>
        /// Roads with at least one selected culvert, in the order the stored procedure returns
        /// them. The road grid binds directly to this list.
        /// </summary>
        private BindingList<PR> _PRs;
        /// <summary>
        /// Culvert list for each road. Lookups with a PR rebuilt elsewhere (from a road number or a
        /// culvert) depend on PR equality rather than on the instance.
        /// </summary>
        private Dictionary<PR, BindingList<Culvert.OM.PCL.Culvert>> _CulvertsOnPRs;
        /// <summary>
        /// The road whose culverts the culvert grid currently shows. AddNewPointEvent,
        /// CulvertUpdated handling and RefreshSelectionData all read it.
        /// </summary>
        private PR _CurrentPR;
        private ViewManager _ViewManager;
        private CulvertModuleManager _ModuleManager;
        private CulvertModuleSettings _Settings;
        private ModuleInfo _ModuleInfo;

        private ModuleMinimapForm _MinimapForm;

        private VELVATEC.Roadsoft.Core.View CurrentView {
            get { 
                return this._CurrentView; 
            }
            set {
                if (_CurrentView != value) {
                    if (_CurrentView != null) {
                        // Unhooks from the old view before the swap so a disposed view cannot call
                        // back into this window.
                        _CurrentView.Disposed -= new EventHandler(_CurrentView_Disposed);
                        CulvertLayer = null;
                    }
                    _CurrentView = value;
                    if (_CurrentView != null) {
                        _CurrentView.Disposed += new EventHandler(_CurrentView_Disposed);
                        // Resolves to null when the view has no culvert layer or the layer is not
                        // a BuiltinMapLayer. Only the reference changes here; the SelectionChanged
                        // subscription is made in the Load handler.
                        CulvertLayer = _CurrentView.MapLayers[RoadsoftLayerType.Culvert] as BuiltinMapLayer; 
                    }
                }
            }
        }
        private BuiltinMapLayer CulvertLayer {
            get { 
                return _CulvertLayer; 
            }
            set { 
                _CulvertLayer = value; 
            }
        }
        private CustomFieldsForm CustomFieldsForm {
            get {
                if (_CustomFieldsForm == null) {
                    this.CustomFieldsForm = new CustomFieldsForm(this._CulvertDataManager);
                }
                return _CustomFieldsForm;
            }
            set {
                if (_CustomFieldsForm != value) {
                    if (_CustomFieldsForm != null) {
                    }
                    _CustomFieldsForm = value;
                    if (_CustomFieldsForm != null) {

                    }
                }
            }
        }
        private InspectionListForm InspectionListForm {
            get {
                if (_InspectionListForm == null) {
                    this.InspectionListForm = new InspectionListForm(this._CulvertDataManager);
                }
                return _InspectionListForm;
            }
            set {
                if (_InspectionListForm != value) {
                    if (_InspectionListForm != null) {
                        _InspectionListForm.LayerDataUpdated -= new InspectionListForm.LayerDataUpdatedDelegate(_InspectionListForm_LayerDataUpdated);
                        _InspectionListForm.InspectionListUpdated -= _InspectionListForm_InspectionListUpdated;
                    }
                    _InspectionListForm = value;
                    if (_InspectionListForm != null) {
                        // Inspection edits report map changes and list changes through these two
                        // events; the handlers redraw the shape and reload the current culvert.
                        _InspectionListForm.LayerDataUpdated += new InspectionListForm.LayerDataUpdatedDelegate(_InspectionListForm_LayerDataUpdated);
                        _InspectionListForm.InspectionListUpdated += _InspectionListForm_InspectionListUpdated;
                    }
                }
            }
        }
        private void _InspectionListForm_InspectionListUpdated(object sender, EventArgs e) {
            try {
                // Reloads the current culvert from its own ID so the totals shown on the culvert
                // form reflect the changed inspection list; reading ModuleForm creates that form
                // if needed.
                this._CulvertDataManager.CurrentCulvertData.Load(this._CulvertDataManager.CurrentCulvertData.ID);
                this.ModuleForm.PopulateCulvertGrid();
            } catch (Exception ex) {
                CommonUtils.DisplayException(ex, this);
            }
        }
        private void _InspectionListForm_LayerDataUpdated(LayerDataUpdatedEventArgs e) {
            try {
                // Passes the change type and shape UID to the layer so only the affected shape is
                // refreshed.
                this._CulvertLayer.DataUpdated(e.Type, e.ShapeUID);
            } catch (Exception ex) {
                CommonUtils.DisplayException(ex, this);
            }
        }
        private MaintenanceForm MaintenanceForm {
            get {
                if (_MaintenanceForm == null) {
                    this.MaintenanceForm = new MaintenanceForm(this._CulvertDataManager, this._ViewManager);
                }
                return _MaintenanceForm;
            }
            set {
                if (_MaintenanceForm != value) {
                    if (_MaintenanceForm != null) {
                    }
                    _MaintenanceForm = value;
                    if (_MaintenanceForm != null) {
                    }
                }
            }
        }
        private ModuleMinimapForm MinimapForm {
            get {
                if (_MinimapForm == null) {
                    // The data manager is passed for both of the first two parameters. The layer
                    // captured here is whatever _CulvertLayer holds at the moment of creation.
                    var moduleMinimap = new ModuleMinimap(_CulvertDataManager, _CulvertDataManager, _ModuleManager, _ViewManager, _CulvertLayer);
                    MinimapForm = new ModuleMinimapForm(moduleMinimap);
                }
                return _MinimapForm;
            }
            set {
                if (_MinimapForm != value) {
                    if (_MinimapForm != null) {
                    }
                    _MinimapForm = value;
                    if (_MinimapForm != null) {
                    }
                }
            }
        }

        private CulvertForm ModuleForm {
            get {
                if (_ModuleForm == null) {
                    // The culvert form receives this window itself along with the shared data
                    // manager, view manager and settings.
                    this.ModuleForm = new CulvertForm(this, this._CulvertDataManager, this._ViewManager, this._Settings);
                }
                return _ModuleForm;
            }
            set {
                if (_ModuleForm != value) {
                    if (_ModuleForm != null) {
                        _ModuleForm.CulvertUpdated -= _CulvertModuleForm_CulvertUpdated;
                        _ModuleForm.EditPoint -= _CulvertForm_EditPoint;
                        _ModuleForm.PrintCulvertRequested -= _CulvertForm_PrintCulvertRequested;
                    }
                    _ModuleForm = value;
                    if (_ModuleForm != null) {
                        _ModuleForm.CulvertUpdated += _CulvertModuleForm_CulvertUpdated;
                        _ModuleForm.EditPoint += _CulvertForm_EditPoint;
                        _ModuleForm.PrintCulvertRequested += _CulvertForm_PrintCulvertRequested;
                    }
                }
            }
        }
        private RatingForm RatingForm {
            get {
                if (_RatingForm == null) {
                    this.RatingForm = new RatingForm(this._CulvertDataManager, this._ViewManager);
                }
                return _RatingForm;
            }
            set {
                if (_RatingForm != value) {
                    if (_RatingForm != null) {

                    }
                    _RatingForm = value;
                    if (_RatingForm != null) {
                    }
                }
            }
        }
        private StreamCrossingListForm StreamCrossingListForm {
            get {
                if (_StreamCrossingListForm == null) {
                    this.StreamCrossingListForm = new StreamCrossingListForm(this._CulvertDataManager, this._ModuleManager);
                }
                return _StreamCrossingListForm;
            }
            set {
                if (_StreamCrossingListForm != value) {
                    if (_StreamCrossingListForm != null) {
                    }
                    _StreamCrossingListForm = value;
                    if (_StreamCrossingListForm != null) {

                    }
                }
            }
        }
        private CulvertTraveler TravelerForm {
            get {
                if (_TravelerForm == null) {
                    // Like the minimap, the traveler keeps the layer reference it is given here,
                    // so it should be created only after Load has resolved _CulvertLayer.
                    this.TravelerForm = new CulvertTraveler(this._CulvertDataManager, this._CulvertLayer, this._Settings);
                }
                return _TravelerForm;
            }
            set {
                if (_TravelerForm != value) {
                    if (_TravelerForm != null) {
                        _TravelerForm.AddNewPointEvent -= _CulvertTraveler_AddNewPointEvent;
                        _TravelerForm.SimpleSelectionChanged -= _CulvertTraveler_SimpleSelectionChanged;
                    }
                    _TravelerForm = value;
                    if (_TravelerForm != null) {
                        _TravelerForm.AddNewPointEvent += _CulvertTraveler_AddNewPointEvent;
                        _TravelerForm.SimpleSelectionChanged += _CulvertTraveler_SimpleSelectionChanged;
                    }
                }
            }
        }
        private ViewManager ViewManager {
            get { return this._ViewManager; }
            set {
                if (_ViewManager != value) {
                    if (_ViewManager != null) {
                        _ViewManager.PropertyChanged -= _ViewManager_PropertyChanged;
                        _ViewManager.Disposed -= _ViewManager_Disposed;
                        // Clearing CurrentView also clears CulvertLayer through that setter. It
                        // happens before the new manager is stored, so nothing is left pointing at
                        // the old view.
                        this.CurrentView = null;
                    }
                    _ViewManager = value;
                    if (_ViewManager != null) {
                        _ViewManager.PropertyChanged += _ViewManager_PropertyChanged;
                        _ViewManager.Disposed += _ViewManager_Disposed;
                        // Takes the new manager's current view straight away; later view switches
                        // arrive through _ViewManager_PropertyChanged.
                        this.CurrentView = _ViewManager.CurrentView;
                    }
                }
            }
        }
        private WorkOrderListForm WorkOrderListForm {
            get {
                if (_WorkOrderListForm == null) {
                    this.WorkOrderListForm = new WorkOrderListForm(this._CulvertDataManager, this._ViewManager); ;
                }
                return _WorkOrderListForm;
            }
            set {
                if (_WorkOrderListForm != value) {
                    if (_WorkOrderListForm != null) {
                        _WorkOrderListForm.PrintWorkOrderRequested -= _WOForm_PrintWorkOrderRequested;
                    }
                    _WorkOrderListForm = value;
                    if (_WorkOrderListForm != null) {
                        _WorkOrderListForm.PrintWorkOrderRequested += _WOForm_PrintWorkOrderRequested;
                    }
                }
            }
        }

        /// <summary>
        /// Reading this creates the culvert form if it does not exist yet, because it goes through
        /// the lazy property.
        /// </summary>
        public bool NeedsSaveIndicator { get { return this.ModuleForm.NeedsSaveIndicator; } }

        #endregion

        #region GUI Components
        private DataGridView _SelectedPRDataGridView;
        private Label _SelectedCulvertLabel;
        private IContainer components;
        private DataGridViewTextBoxColumn PRNo;
        private DataGridViewTextBoxColumn RoadName;
        private TableLayoutPanel tableLayoutPanel1;
        private DockPanel _DockPanel;
        private Label _SelectedPRSLabels;
        private DataGridView _SelectedCulvertDataGridView;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn1;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn2;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn3;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn4;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn5;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn6;
        private DataGridViewImageColumn CheckBox;
        private DataGridViewTextBoxColumn Milepoint;
        private DataGridViewTextBoxColumn colBetweenRoads;
        private DataGridViewTextBoxColumn CulvertID;
        private DataGridViewTextBoxColumn MaterialType;
        private DataGridViewTextBoxColumn Waterway;
        #endregion

        internal CulvertModuleDockParent(CulvertModuleManager moduleManager, ViewManager viewManager, CulvertModuleSettings settings, ModuleInfo moduleInfo) {
            // InitializeComponent must come first because the grid settings below touch controls
            // it creates.
            InitializeComponent();
            DALRINOR.DockPanelSuite.ThemeUtils.SetDockPanelGlobalTheme(this);
            this._ModuleManager = moduleManager;

            _SelectedCulvertDataGridView.AutoGenerateColumns = false;
            _SelectedPRDataGridView.AutoGenerateColumns = false;
            this._Settings = settings;
            // Going through the property subscribes to the manager's events and also resolves
            // CurrentView and CulvertLayer.
            ViewManager = viewManager;
            this._ModuleInfo = moduleInfo;

            // Only the caption changes here; read-only permission is not otherwise applied in this
            // class.
            if (CoreUtils.GlobalUserInfo[RoadsoftModuleType.Culvert] == ModulePermissions.ReadOnly) {
                Text = "Culvert Module (Read Only)";
            }

            // A static event, so this window stays referenced until the handler is removed in the
            // finally block of FormClosing.
            LookupTriggers.RefreshLookups += new EventHandler(LookupTriggers_RefreshLookups);

        }

        public event PointEventHandler AddNewPointEvent;
        /// <summary>
        /// Carries the road number of the current road. EditPointEvent uses the same argument type
        /// but carries a culvert ID instead.
        /// </summary>
        private void OnAddNewPoint(int PRNo) {
            PointEventArgs arguments = new PointEventArgs(PRNo);
            if (arguments != null) {
                AddNewPointEvent(arguments);
            }
        }

        public event PointEventHandler EditPointEvent;
        /// <summary>
        /// Wraps the culvert ID whose location the user asked to edit.
        /// </summary>
        private void OnEditPoint(int culvertID) {
            PointEventArgs arguments = new PointEventArgs(culvertID);
            if (arguments != null) {
                EditPointEvent(arguments);
            }
        }

        public event PrintCulvertRequestedEventHandler PrintCulvertRequested;
        private void OnPrintCulvertRequested(int culvertID) {
            // Copies the delegate to a local first, so an unsubscribe between the null test and
            // the call cannot leave a null to invoke.
            PrintCulvertRequestedEventHandler handler = PrintCulvertRequested;
            if (handler != null) handler(culvertID);
        }

        public event EventHandler RefreshForms;
        /// <summary>
        /// Tells listeners to rebind their lookup-driven controls once the shared lookup cache has
        /// been reloaded.
        /// </summary>
        private void OnRefreshForms(EventArgs e) {
            if (RefreshForms != null) {
                RefreshForms(this, e);
            }
        }

        public event PrintWorkOrderRequestedEventHandler PrintWorkOrderRequested;
        private void OnPrintWorkOrderRequested(int workOrderID) {
            PrintWorkOrderRequestedEventHandler handler = PrintWorkOrderRequested;
            if (handler != null) handler(workOrderID);
        }

        private void LookupTriggers_RefreshLookups(object sender, EventArgs e) {
            try {
                Lookups.RefreshLookups();
                // Raised only after Lookups.RefreshLookups succeeds; a failure goes to the catch
                // block and no refresh is raised.
                OnRefreshForms(new EventArgs());
            } catch (Exception ex) {
                CommonUtils.DisplayException(ex, this);
            }
        }

        void _CurrentView_Disposed(object sender, EventArgs e) {
            try {
                // Detaches from the layer before CurrentView is cleared, because that setter nulls
                // _CulvertLayer and the reference would otherwise be lost with the subscription
                // still in place.
                if (_CulvertLayer != null) {
                    _CulvertLayer.SelectionChanged -= new EventHandler(_CulvertLayer_SelectionChanged);
                }
                this.CurrentView = null;
            } catch(Exception ex) {
                CommonUtils.DisplayException(ex, this);
            }
        }

        private void _CulvertTraveler_AddNewPointEvent(object sender, EventArgs e) {
            try {
                // Flags the minimap for a full rebuild so the new point appears once it has been
                // added, then raises the request with the current road's number; _CurrentPR must
                // be set here.
                _CulvertDataManager.MiniMapRebuildAll = true;
                OnAddNewPoint(_CurrentPR.PRNo);
            } catch (Exception ex) {
                CommonUtils.DisplayException(ex, this);
            }
        }
        private void _CulvertTraveler_SimpleSelectionChanged(object sender, EventArgs e) {
            try {
                // The traveler only signals that the user toggled the mode; the stored value is
                // flipped here.
                this._Settings.SimpleSelection = !_Settings.SimpleSelection;
            } catch(Exception ex) {
                CommonUtils.DisplayException(ex, this);
            }
        }

        private void _SelectedPRDataGridView_MouseDown(object sender, MouseEventArgs e) {
            try {
                var hitTest = _SelectedPRDataGridView.HitTest(e.X, e.Y);
                // A click on the header or on empty space gives RowIndex -1 and is ignored.
                if (hitTest.RowIndex == -1) return;
                // Re-clicking the selected road does not reload its culverts, which keeps the
                // current culvert choice.
                if (_SelectedPRDataGridView.Rows[hitTest.RowIndex].Selected) return;
                this._SelectedPRDataGridView.ClearSelection();
                this._SelectedPRDataGridView.Rows[hitTest.RowIndex].Selected = true;
                GetSelectedPR();

            } catch (Exception ex) {
                CommonUtils.DisplayException(ex, this);
            }
        }

        void _ViewManager_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e) {
            try {
                // Reacts only to CurrentView changes, compared without regard to case; other
                // property notifications are ignored.
                if (e.PropertyName.Equals("CurrentView", StringComparison.OrdinalIgnoreCase)) {
                    this.CurrentView = _ViewManager.CurrentView;
                }
            } catch(Exception ex) {
                CommonUtils.DisplayException(ex, this);
            }
        }

        private void _CulvertLayer_SelectionChanged(object sender, EventArgs e) {
            try {
                // Rebuilds _PRs and _CulvertsOnPRs as new list instances, so both grids must be
                // rebound afterwards.
                PopulatePRandCulvertLists();
                // Moves _CurrentPR to the road of the last UID in the layer's selection. For
                // example, if a culvert on road 12 was just added to the selection, road 12
                // becomes current.
                UpdateSelectedGrid_OnMapLayerSelectionChanged(sender, e);

                // Captured after the step above, so it holds the road of the newest selection
                // rather than the road shown before. It is matched against the rebuilt list
                // through PR equality.
                var previousSelectedPR = _CurrentPR;
                this.DoOnUIThread(() => {
                    _SelectedPRDataGridView.DataSource = _PRs;
                    this._SelectedPRDataGridView.ClearSelection();
                    // Keeps that road if it still has selected culverts; otherwise falls back to
                    // the first road.
                    if (this._PRs.Contains(previousSelectedPR)) {
                        this.SelectPRinGrid(previousSelectedPR);
                    } else if (this._PRs.Count > 0) {
                        this._SelectedPRDataGridView.Rows[0].Selected = true;
                    } else {
                        // With no selected culverts left there is nothing to show, so the module
                        // window closes itself.
                        this.Close();
                        return;
                    }
                    GetSelectedPR();
                }, false);
            } catch (Exception ex) {
                CommonUtils.DisplayException(ex, this);
            }
        }
        private void CulvertModuleDockParent_Load(object sender, EventArgs e) {
            try {
                // Stays true until the finally block of Form_Shown, so it covers the layout
                // restore as well.
                _Loading = true;

                //must make sure Culvert Layer is visible before running this!
                _CulvertLayer = _ViewManager.CurrentView.MapLayers[RoadsoftLayerType.Culvert] as BuiltinMapLayer;

                // added check to make sure the culvert map was found
                if (_CulvertLayer == null) {
                    // Thrown into the catch below, which shows the error and closes the window.
                    // The culvert layer must already be loaded in the current view before this
                    // form opens.
                    throw new CulvertModuleException("Culvert layer not loaded in current view!");
                }

                // The layer's selection is the only source of content for this window from here
                // on; Dispose and _CurrentView_Disposed remove this handler.
                _CulvertLayer.SelectionChanged += new EventHandler(_CulvertLayer_SelectionChanged);

                // Creates _CulvertDataManager from the first row returned when the manager does
                // not exist yet.
                PopulatePRandCulvertLists();

                _SelectedPRDataGridView.DataSource = _PRs;

                // With module info, the culvert named by FeatureID is made current and its road
                // becomes _CurrentPR. That road is then selected here, because _Loading stops
                // SetCurrentModuleInfo from doing it. If the road is not in _PRs, the index is -1
                // and the row access throws into the catch, closing the window.
                if (_ModuleInfo != null) {
                    SetCurrentModuleInfo(_ModuleInfo);
                    _SelectedPRDataGridView.ClearSelection();
                    SelectPRinGrid(_CurrentPR);
                } else if (_SelectedCulvertDataGridView.RowCount > 0) {
                    // Without module info, the first road row is selected only when the culvert
                    // grid already has rows.
                    _SelectedPRDataGridView.Rows[0].Selected = true;
                }
                
            } catch (Exception ex) {
                CommonUtils.DisplayException(ex, this);
                this.Close();
            }
        }
        private void Form_Shown(object sender, EventArgs e) {
            try {
                // Binds saved window size and placement to this form, then applies them.
                _Settings.ModuleFormState.BindTo(this);
                _Settings.ModuleFormState.Apply();

                // Restoring the layout is what first creates most child forms, using the data
                // manager built during Load.
                this.ApplySavedDockPanelState();

                // Runs after the layout restore so the traveler exists and receives the road's
                // map.
                GetSelectedPR();

                // Hooked only after the initial selection is in place, so the setup above does not
                // trigger a grid rebind through this handler.
                this._CulvertDataManager.CulvertSelectionChanged += new EventHandler(_CulvertDataManager_CulvertSelectionChanged);

            } catch(Exception ex) {
                CommonUtils.DisplayException(ex, this);
            } finally {
                // Cleared even on failure so later SetCurrentModuleInfo calls can select road
                // rows.
                _Loading = false;
            }
        }
        void _ViewManager_Disposed(object sender, EventArgs e) {
            try {
                // Going through the setter removes this window's handlers from the disposed
                // manager and clears the view and layer.
                ViewManager = null;
            } catch(Exception ex) {
                CommonUtils.DisplayException(ex, this);
            }
        }
        private void CulvertModuleDockParent_FormClosed(object sender, FormClosedEventArgs e) {
            // Asks the view manager to show its map forms again once this window has gone.
            this._ViewManager.RequestShowMapForms();
        }

        private void CulvertModuleDockParent_FormClosing(object sender, FormClosingEventArgs e) {
            try {

                // Stops the saved form-state object from tracking this window from here on.
                _Settings.ModuleFormState.BindTo(null);
                // When CheckForChanges returns true, the close is cancelled. The dock layout below
                // is still saved in that case.
                if(_ModuleForm.CheckForChanges()) {
                    e.Cancel = true;
                }

                // Path.GetTempFileName supplies only a unique file name, which is appended to
                // LocalAppDataPath by plain concatenation, so that path has to end with a
                // directory separator.
                string dockPanelSaveFileName = CoreUtils.LocalAppDataPath + Path.GetFileName(Path.GetTempFileName());
                try {
                    // DockPanelSuite writes its layout to a file, so the XML is saved there, read
                    // back, and stored as text in the module settings.
                    this._DockPanel.SaveAsXml(dockPanelSaveFileName);
                    string dockPanelXmlFileContents = File.ReadAllText(dockPanelSaveFileName);
                    _Settings.DockPanelStateXML = dockPanelXmlFileContents;
                } finally {
                    // The lookup subscription is dropped here whether or not saving succeeded.
                    LookupTriggers.RefreshLookups -= new EventHandler(LookupTriggers_RefreshLookups);
                    try {
                        // Failure to delete the temp file is only traced so it cannot block
                        // closing.
                        File.Delete(dockPanelSaveFileName);
                    } catch (Exception ex) {
                        Trace.WriteLine("Swallowed exception (" + ex.GetType().Name + ") trying to delete temp dockpanel state persistance file: " + dockPanelSaveFileName + " : " + ex.ToHumanReadableString(), typeof(CulvertModuleDockParent).Name);
                    }
                }
            } catch(Exception ex) {
                CommonUtils.DisplayException(ex, this);
            }
        }

        private void _SelectedCulvertDataGridView_MouseDown(object sender, MouseEventArgs e) {
            try {

                // With no selected row (for example an empty grid), clicks are ignored.
                if (_SelectedCulvertDataGridView.SelectedRows.Count < 1) {
                    return;
                }
               
                var hitTest = _SelectedCulvertDataGridView.HitTest(e.X, e.Y);
                // Clicks outside the data rows give -1 and are ignored.
                if (hitTest.RowIndex == -1) {
                    return;
                }
                bool previouslySelected = false;
                if (_SelectedCulvertDataGridView.Rows[hitTest.RowIndex].Selected) {
                    previouslySelected = true;
                }

                // A click on a different row moves the selection and makes that culvert current
                // before any remove prompt is shown.
                if (!previouslySelected) {
                    this._SelectedCulvertDataGridView.ClearSelection();
                    this._SelectedCulvertDataGridView.Rows[hitTest.RowIndex].Selected = true;
                    GetSelectedCulvert();
                }

                // Column 0 is the image column set up in InitializeComponent, which works as the
                // remove-from-selection button.
                if (hitTest.ColumnIndex == 0 && hitTest.RowIndex > -1) {
                    var dr = MessageBox.Show(this, "Remove Culvert from selection?", "Remove Selection", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                    if (dr == DialogResult.Yes) {
                        // The ID is taken before the shape is deselected so the traveler is later
                        // told about the culvert that was removed.
                        var curCulvertId = _CulvertDataManager.CurrentCulvertData.ID;
                        // Deselects by the culvert's map UID, not by its database ID.
                        this._CulvertLayer.DeselectShape(_CulvertDataManager.CurrentCulvertData.UID);
                        // When the grid has no selected row left after deselecting, only the
                        // module manager's map layer is redrawn and the traveler is left alone.
                        if (_SelectedCulvertDataGridView.SelectedRows.Count < 1) {
                            this._Settings.ModuleManager.MapLayer.Update();
                            return;
                        }
                        // Redraws the layer, then removes the culvert from the traveler by ID.
                        // _TravelerForm is used directly and must already exist.
                        this._CulvertLayer.Update();
                        this._TravelerForm.DeselectShape(curCulvertId);
                        _TravelerForm.Update();
                    }
                } else {
                    // A second click on the row that is already selected flashes its shape on the
                    // map so the user can find it.
                    if (previouslySelected) {
                        this._CulvertLayer.FlashShape(_CulvertDataManager.CurrentCulvertData.UID);
                    }
                }

            } catch (Exception ex) {
                CommonUtils.DisplayException(ex, this);
            }
        }
        private void _CulvertForm_EditPoint(object sender, EventArgs e) {
            try {
                // Marks the minimap for a full rebuild, since the point is about to move.
                _CulvertDataManager.MiniMapRebuildAll = true;
                OnEditPoint(_CulvertDataManager.CurrentCulvertData.ID);
                _TravelerForm.Refresh();
            } catch (Exception ex) {
                CommonUtils.DisplayException(ex, this);
            }
        }
        private void _CulvertModuleForm_CulvertUpdated(UpdateCulvertEventArgs e) {
             try {

                //make sure that the culverts are up to date in the grid
                BindingList<Culvert.OM.PCL.Culvert> culverts;
                // TryGetValue leaves culverts null when the current road has no list, and the test
                // below then skips the grid update.
                _CulvertsOnPRs.TryGetValue(_CurrentPR, out culverts);
                // Only culverts on the current road that are already shown need patching. Each
                // grid item with the same ID gets the three displayed fields copied, so the row
                // shows the edit without a reload.
                if (_CurrentPR.Equals((int)e.Culvert.PR) && culverts != null && culverts.Contains(e.Culvert)) {
                    foreach (Culvert.OM.PCL.Culvert c in _CulvertsOnPRs[_CurrentPR].Where(p=>p.ID == e.Culvert.ID)) {
                        c.UserCulvertNo = e.Culvert.UserCulvertNo;
                        c.Waterway = e.Culvert.Waterway;
                        c.MaterialType = e.Culvert.MaterialType;
                    }
                }

                // Hushed so the data manager's selection event does not rebind and reselect the
                // culvert grid while the updated culvert is stored.
                using (new HushHelper(IGNORE_SELECTION_CHANGED)) {
                    _CulvertDataManager.CurrentCulvertData = e.Culvert;
                }

            } catch (Exception ex) {
                CommonUtils.DisplayException(ex, this);
            }
        }
        private void _CulvertForm_PrintCulvertRequested(int culvertID) {
            OnPrintCulvertRequested(culvertID); 
        }

        void _CulvertDataManager_CulvertSelectionChanged(object sender, EventArgs e) {
            // Skipped when this class set the culvert itself, or while something holds a hush on
            // the culvert grid object as the key.
            if (HushHelper.IsKeyHushed(IGNORE_SELECTION_CHANGED)) return;
            if (HushHelper.IsKeyHushed(_SelectedCulvertDataGridView)) return;

            // if we don't have a culvert, return
            if (((CulvertDataManager)sender).CurrentCulvertData == null)
                return;            

            // Until a road has been chosen there is no list to bind.
            if (_CurrentPR == null) {
                return;
            }

            // A current culvert on a road that is not in the dictionary leaves the grid unchanged.
            if (this._CulvertsOnPRs.ContainsKey(_CurrentPR)) {
                // Setting DataSource to null first makes the grid rebuild its rows even when the
                // same list instance is bound again.
                _SelectedCulvertDataGridView.DataSource = null;
                _SelectedCulvertDataGridView.DataSource = _CulvertsOnPRs[this._CurrentPR];
                _SelectedCulvertDataGridView.ClearSelection();
                // Selects the row of the new current culvert, found by culvert equality, and
                // scrolls to it if it is off-screen. If no row matches, nothing stays selected.
                if ((_CulvertDataManager.CurrentCulvertData != null) && (_CulvertsOnPRs[_CurrentPR].Contains(_CulvertDataManager.CurrentCulvertData))) {
                    int selectedIndex = _CulvertsOnPRs[_CurrentPR].IndexOf(_CulvertDataManager.CurrentCulvertData);
                    _SelectedCulvertDataGridView.Rows[selectedIndex].Selected = true;
                    if (!_SelectedCulvertDataGridView.Rows[selectedIndex].Displayed) {
                        _SelectedCulvertDataGridView.FirstDisplayedScrollingRowIndex = _SelectedCulvertDataGridView.Rows[selectedIndex].Index;
                    }
                }
            }
        }
        private void _WOForm_PrintWorkOrderRequested(int workOrderID) {
            OnPrintWorkOrderRequested(workOrderID);
        }

        /*--------------------------------------------DATA METHODS ----------------------------------------------*/

        public void RefreshSelectionData() {
            // Rebuilds the lists with new instances, then swaps CurrentCulvertData for the new
            // object at the same position on the current road. If the road is missing, the
            // dictionary lookup throws; if the culvert is missing, IndexOf gives -1 and the
            // indexer throws.
            this.PopulatePRandCulvertLists();
            // Looks up the old _CurrentPR in the rebuilt dictionary, which works through PR
            // equality because the keys are new objects.
            int curIndex = this._CulvertsOnPRs[_CurrentPR].IndexOf(this._CulvertDataManager.CurrentCulvertData);
            _CulvertDataManager.CurrentCulvertData = _CulvertsOnPRs[_CurrentPR][curIndex];
        }

        private void ApplyDefaultDockPanelState() {
            Trace.WriteLine("Applying default Dock Panel state", typeof(CulvertModuleDockParent).Name);

            // Every existing child form is disposed and its property set to null, which also
            // unhooks the setter's events. Each property read below then creates a fresh form.
            if (this._ModuleForm != null) {
                this._ModuleForm.Dispose();
            }
            this.ModuleForm = null;
            if (this._MaintenanceForm != null) {
                this._MaintenanceForm.Dispose();
            }
            this.MaintenanceForm = null;
            if (this._RatingForm != null) {
                this._RatingForm.Dispose();
            }
            this.RatingForm = null;
            if (this._WorkOrderListForm != null) {
                this._WorkOrderListForm.Dispose();
            }
            this.WorkOrderListForm = null;
            if (this._TravelerForm != null) {
                this._TravelerForm.Dispose();
            }
            this.TravelerForm = null;
            if (this._StreamCrossingListForm != null) {
                this._StreamCrossingListForm.Dispose();
            }
            this.StreamCrossingListForm = null;
            if (this._DocsForm != null) {
                this._DocsForm.Dispose();
            }
            this.DocsForm = null;
            if (this._CustomFieldsForm != null) {
                this._CustomFieldsForm.Dispose();
            }
            this.CustomFieldsForm = null;
            if (this._InspectionListForm != null) {
                this._InspectionListForm.Dispose();
            }
            this.InspectionListForm = null;
            if (this._MinimapForm != null) {
                this._MinimapForm.Dispose();
            }
            this.MinimapForm = null;

            //order matters with Show() methods so we show forms left to right and then show any children
            this.InspectionListForm.Show(this._DockPanel, DockState.DockRight);
            this.WorkOrderListForm.Show(this._DockPanel, DockState.DockRight);
            this.DocsForm.Show(this._DockPanel, DockState.DockRight);
            // Splits the inspection list's pane and puts custom fields below it, taking a 0.33
            // share of that pane. It must come after the inspection list has been shown so the
            // pane exists.
            this.CustomFieldsForm.Show(this._InspectionListForm.Pane, DockAlignment.Bottom, 0.33);
            this.MaintenanceForm.Show(this._DockPanel, DockState.DockRightAutoHide);
            this.RatingForm.Show(this._DockPanel, DockState.DockRightAutoHide);
            this.StreamCrossingListForm.Show(this._DockPanel, DockState.DockRightAutoHide);
            this.ModuleForm.Show(this._DockPanel);
            this.TravelerForm.Show(this._DockPanel, DockState.DockLeft);
            // Activates the inspection list again so it is the visible tab after the work-order
            // and docs forms were added to the same right-hand group.
            this.InspectionListForm.Show();
            this.MinimapForm.Show(this._DockPanel, DockState.DockLeft);
        }

        /// <summary>
        /// For backwards-compatiblity.  On upgrades,  we are incorporating the new "MinimapForm" that didn't get saved to the previously-saved
        /// dockpanel state.  So we have to detect that and revert to the default layout.
        /// </summary>
        private void ApplySavedDockPanelState() {
            // An empty saved state, as on first use or after a fallback below, goes straight to
            // the default layout.
            string dockPanelStateXML = _Settings.DockPanelStateXML;
            if (string.IsNullOrEmpty(dockPanelStateXML)) {
                ApplyDefaultDockPanelState();
            } else {
                List<Type> loadedFormTypes = new List<Type>();
                // Called by DockPanelSuite once for each saved content entry, with the full type
                // name stored in the XML. It returns the matching lazily created form and records
                // the type so missing forms can be detected afterwards.
                DeserializeDockContent dockContentDeserializer = (persistString) => {
                    if (persistString == typeof(RatingForm).ToString()) {
                        loadedFormTypes.Add(typeof(RatingForm));
                        return this.RatingForm;
                    } else if (persistString == typeof(InspectionListForm).ToString()) {
                        loadedFormTypes.Add(typeof(InspectionListForm));
                        return this.InspectionListForm;
                    } else if (persistString == typeof(MaintenanceForm).ToString()) {
                        loadedFormTypes.Add(typeof(MaintenanceForm));
                        return this.MaintenanceForm;
                    } else if (persistString == typeof(WorkOrderListForm).ToString()) {
                        loadedFormTypes.Add(typeof(WorkOrderListForm));
                        return this.WorkOrderListForm;
                    } else if (persistString == typeof(StreamCrossingListForm).ToString()) {
                        loadedFormTypes.Add(typeof(StreamCrossingListForm));
                        return this.StreamCrossingListForm;
                    } else if (persistString == typeof(CulvertTraveler).ToString()) {
                        loadedFormTypes.Add(typeof(CulvertTraveler));
                        return this.TravelerForm;
                    } else if (persistString == typeof(CulvertForm).ToString()) {
                        loadedFormTypes.Add(typeof(CulvertForm));
                        return this.ModuleForm;
                    } else if (persistString == typeof(DocsForm).ToString()) {
                        loadedFormTypes.Add(typeof(DocsForm));
                        return this.DocsForm;
                    } else if (persistString == typeof(CustomFieldsForm).ToString()) {
                        loadedFormTypes.Add(typeof(CustomFieldsForm));
                        return this.CustomFieldsForm;
                    } else if (persistString == typeof(ModuleMinimapForm).ToString()) {
                        loadedFormTypes.Add(typeof(ModuleMinimapForm));
                        return this.MinimapForm;
                    } else {
                        // Unknown names map to no form, so that entry is not restored.
                        return null;
                    }
                };
                try {
                    Trace.WriteLine("Applying saved dock panel state.", typeof(CulvertModuleDockParent).Name);
                    // LoadFromXml takes a stream, so the stored text is written to memory as
                    // UTF-16 and rewound to the start before loading.
                    using (var mem = new MemoryStream()) {
                        using (var writer = new StreamWriter(mem, Encoding.Unicode)) {
                            writer.Write(dockPanelStateXML);
                            writer.Flush();
                            // Without this rewind the reader would start at the end of the written
                            // data.
                            mem.Seek(0, SeekOrigin.Begin);
                            this._DockPanel.LoadFromXml(mem, dockContentDeserializer);
                        }
                    }

                    // added for backwards-compatibility.  If we're missing one of the new forms, we need to revert to default layout
                    foreach (var t in new Type[] {
                        typeof(CulvertTraveler),
                        typeof(CulvertForm),
                        typeof(ModuleMinimapForm),
                        typeof(DocsForm),
                        typeof(StreamCrossingListForm),
                        typeof(MaintenanceForm),
                        typeof(RatingForm),
                        typeof(InspectionListForm),
                        typeof(CustomFieldsForm),
                        typeof(WorkOrderListForm)}) {

                        // If any of the ten forms was absent from the saved layout, the saved
                        // state is cleared and the default layout is rebuilt. Forms already
                        // created by the deserializer are disposed by ApplyDefaultDockPanelState.
                        if (!loadedFormTypes.Contains(t)) {
                            Trace.WriteLine("Reverting DockPanelState to default", typeof(CulvertModuleDockParent).Name);
                            _Settings.DockPanelStateXML = string.Empty;
                            ApplyDefaultDockPanelState();
                            break;
                        }
                    }
                } catch (Exception ex) {
                    // A corrupt or unreadable layout is traced and then replaced by the default
                    // instead of stopping the window from opening.
                    Trace.WriteLine("Swallowed exception (" + ex.GetType().Name + ") Loading Saved DockPanelState: " + ex.ToHumanReadableString(), typeof(CulvertModuleDockParent).Name);
                    _Settings.DockPanelStateXML = string.Empty;
                    ApplyDefaultDockPanelState();
                }
            }
        }

        private void GetSelectedPR() {
            // With no road selected, the culvert grid is emptied and the current culvert cleared.
            // The clear is hushed so the selection handler does not rebind the grid it just
            // emptied.
            if (_SelectedPRDataGridView.SelectedRows.Count < 1) {
                _SelectedCulvertLabel.Text = "No selected Culverts";
                _SelectedCulvertDataGridView.DataSource = null;
                
                using (new HushHelper(IGNORE_SELECTION_CHANGED)) {
                    _CulvertDataManager.CurrentCulvertData = null;
                }
                return;
            }

            // Because the road grid binds directly to _PRs, the bound item is the PR instance held
            // there.
            PR pr = (PR)_SelectedPRDataGridView.SelectedRows[0].DataBoundItem;
            PRDetails details = new PRDetails(pr.PRNo, pr.Name);
            // The traveler is told about the road only if it already exists; the getter is not
            // used here, so no traveler is created.
            if(_TravelerForm != null) {
                _TravelerForm.PopulateMap(details);
            }

            _SelectedCulvertLabel.Text = "Selected Culverts on " + pr.Name;
            GetSelectedCulvertsOnPR(pr);
        }
        private void GetSelectedCulvert() {
            // no selected grid item now means that the selected culvert is on another road or no longer exists.
            if (_SelectedCulvertDataGridView.SelectedRows.Count < 1) return;

            Culvert.OM.PCL.Culvert culvert = (Culvert.OM.PCL.Culvert)_SelectedCulvertDataGridView.SelectedRows[0].DataBoundItem;
            // When no data manager exists yet, it is created around this culvert, which also makes
            // the culvert current, and nothing more is needed.
            if (_CulvertDataManager == null) {
                _CulvertDataManager = new CulvertDataManager(culvert, _ModuleManager);
                return;
            }

            // The first assignment is left unhushed so listeners on the data manager, including
            // this window's handler, see the initial selection.
            if (_CulvertDataManager.CurrentCulvertData == null) {
                _CulvertDataManager.CurrentCulvertData = culvert;
                return;
            }
            // Do not attempt to update related data if we are already in the middle of retrieving it.
            using (new HushHelper(IGNORE_SELECTION_CHANGED)) {
                _CulvertDataManager.CurrentCulvertData = culvert;
            }
        }
        private void GetSelectedCulvertsOnPR(PR pr) {
            // Maintain a culvert object on each PR for subsequent selections
            Culvert.OM.PCL.Culvert centerPoint = null;
            // Keeps the current culvert so that, when it lies on the chosen road, its row stays
            // selected.
            if (_CulvertDataManager != null && _CulvertDataManager.CurrentCulvertData != null) {
                centerPoint = _CulvertDataManager.CurrentCulvertData;
            }

            // A road not in the dictionary leaves _CurrentPR and the culvert grid as they were.
            if (_CulvertsOnPRs.ContainsKey(pr)) {
                _CurrentPR = pr;
                _SelectedCulvertDataGridView.DataSource = _CulvertsOnPRs[pr];
                _SelectedCulvertDataGridView.ClearSelection();
                // Reselects the kept culvert by equality and scrolls to it; otherwise the first
                // row is taken when the road has any culverts.
                if ((centerPoint != null) && (_CulvertsOnPRs[pr].Contains(centerPoint))) {
                    int selectedIndex = _CulvertsOnPRs[pr].IndexOf(centerPoint);
                    _SelectedCulvertDataGridView.Rows[selectedIndex].Selected = true;
                    if (!_SelectedCulvertDataGridView.Rows[selectedIndex].Displayed) {
                        _SelectedCulvertDataGridView.FirstDisplayedScrollingRowIndex = _SelectedCulvertDataGridView.Rows[selectedIndex].Index;
                    }
                } else {
                    if (_CulvertsOnPRs[pr].Count > 0) {
                        _SelectedCulvertDataGridView.Rows[0].Selected = true;
                    }
                }
                // Makes the selected row's culvert current; with no selected row,
                // GetSelectedCulvert returns without changes.
                GetSelectedCulvert();
            }
        }

        public void PopulateCustomFields() {
            this.CustomFieldsForm.PopulateData();
        }

        private void PopulatePRandCulvertLists() {
            // Everything runs in one transaction so the session temp table #foo stays visible to
            // the stored procedure on the same connection.
            DALBase.ExecuteDbTransaction(delegate (DbTransaction transaction) {
                // Create a temporary table to retrieve the selected culverts
                string sql = "Create Table #foo (Uid [int]) ";
                // #foo holds the map UIDs of the selected culverts for
                // Culvert_ListSelectedLocations to join against.
                DAL.Inline.ExecuteNonQuery(transaction, sql);

                //  Build a temp table to hold the selected culverts
                using (DbDataAdapter daInsert = ((SqlServerConnectionInfo)CoreUtils.GlobalUserInfo.ConnectionInfo).CreateDataAdapter()) {
                    // The select command is used only so Fill gives dtInsert the Uid column; the
                    // table is empty at that point.
                    using (DataTable dtInsert = new DataTable()) {
                        using (var command = transaction.CreateCommand()) {
                            command.CommandType = CommandType.Text;
                            command.CommandText = "SELECT * FROM #foo";
                            daInsert.SelectCommand = command;
                        }

                        using (var command = transaction.CreateCommand()) {
                            command.CommandType = CommandType.Text;
                            command.CommandText = "INSERT INTO #foo (Uid) VALUES (@uid)";
                            command.AddParameter("@uid", DbType.Int32).SourceColumn = "Uid";
                            daInsert.InsertCommand = command;
                        }

                        // After this fill dtInsert has the schema but no rows, so every row added
                        // below is treated as an insert.
                        daInsert.Fill(dtInsert);

                        // One row per selected UID; the insert command reads each row's Uid
                        // through SourceColumn. An empty selection inserts nothing and yields
                        // empty road and culvert lists.
                        foreach (int uid in this._CulvertLayer.SelectedUIDs)
                        {
                            DataRow row = dtInsert.NewRow();
                            row["Uid"] = uid;
                            dtInsert.Rows.Add(row);
                        }

                        // Nothing is read back from the inserts, and a batch size of 0 lets the
                        // adapter send rows in the largest batches the server accepts.
                        daInsert.InsertCommand.UpdatedRowSource = UpdateRowSource.None;
                        daInsert.UpdateBatchSize = 0;
                        daInsert.Update(dtInsert);

                    }
                }

                // New list instances on every call, so existing grid bindings still point at the
                // old lists until callers rebind.
                _PRs = new BindingList<PR>();
                _CulvertsOnPRs = new Dictionary<PR, BindingList<Culvert.OM.PCL.Culvert>>();

                PR pr = null;
                BindingList<Culvert.OM.PCL.Culvert> culverts = null;

                // Each row gives a road number, road name and culvert ID.
                using (DataTable dt = DAL.Procs.GetDataTable(transaction, "Culvert_ListSelectedLocations")) {
                    foreach (DataRow dr in dt.Rows) {
                        /// Bind to those results
                        var PRNo = (int)dr["PRNo"];
                        var PRName = dr["FullName"].ToSafeString();
                        var CulvertID = (int)dr["ID"];

                        // The int is cast to PR for the test, so matching depends on PR equality
                        // with a road built from the number alone.
                        if (!_PRs.Contains((PR)PRNo)) {

                            pr = new PR(PRNo, PRName);
                            _PRs.Add(pr);
                        }
                        // pr and culverts always refer to the road and list created most recently,
                        // and each culvert below is added to that list.
                        if (!_CulvertsOnPRs.ContainsKey(pr)) {
                            culverts = new BindingList<Culvert.OM.PCL.Culvert>();
                            _CulvertsOnPRs.Add(pr, culverts);
                        }
                        var culvert = new Culvert.OM.PCL.Culvert(CulvertID);
                        // The first culvert returned seeds the data manager when none exists, and
                        // the selection handler is hooked at the same time.
                        if (_CulvertDataManager == null) {
                            _CulvertDataManager = new CulvertDataManager(culvert, _ModuleManager);
                            _CulvertDataManager.CulvertSelectionChanged += new EventHandler(_CulvertDataManager_CulvertSelectionChanged);
                        }
                        // Only the ID is set on these grid items; the other displayed fields
                        // depend on what the Culvert constructor loads.
                        culverts.Add(culvert);
                    }
                }
            }, CoreUtils.GlobalUserInfo.ConnectionInfo);
        }

        public void SetCurrentModuleInfo(ModuleInfo info) {
            if (this._CulvertDataManager != null) {
                this._CulvertDataManager.MiniMapRebuildAll = true;
            }
            SetSelectedCulvert(info.FeatureID);
            // A FeatureID of 0 leaves the current culvert alone; a road number of 0 or less, or a
            // call during Load, leaves the road grid alone.
            if (info.PRNo > 0 && !_Loading) {
                PR pr = (PR)info.PRNo;
                SelectPRinGrid(pr);
                GetSelectedPR();
            }
        }
        private void SetSelectedCulvert(int culvertID) {
            // An ID of 0 means no culvert was requested.
            if (culvertID == 0) {
                return;
            }
            var culvert = new Culvert.OM.PCL.Culvert(culvertID);
            SetSelectedCulvert(culvert);
        }
        private void SetSelectedCulvert(Culvert.OM.PCL.Culvert culvert) {
            if (_CulvertDataManager == null) {
                _CulvertDataManager = new CulvertDataManager(culvert, _ModuleManager);
            } else {
                // Stores a new Culvert built from the ID rather than the instance passed in.
                _CulvertDataManager.CurrentCulvertData = new Culvert.OM.PCL.Culvert(culvert.ID); ;
            }
            // _CurrentPR is rebuilt from the culvert's own road, so it is not the same instance as
            // the entry in _PRs; later lookups rely on PR equality.
            _CurrentPR = new PR((int)_CulvertDataManager.CurrentCulvertData.PR, _CulvertDataManager.CurrentCulvertData.PR.Name);
        }

        private void SelectPRinGrid(PR pr) {
            // IndexOf uses PR equality. A road missing from _PRs gives -1, and the row access then
            // throws to the caller.
            int selectedIndex = _PRs.IndexOf(pr);
            _SelectedPRDataGridView.Rows[selectedIndex].Selected = true;
            if (!_SelectedPRDataGridView.Rows[selectedIndex].Displayed) {
                _SelectedPRDataGridView.FirstDisplayedScrollingRowIndex = _SelectedPRDataGridView.Rows[selectedIndex].Index;
            }
        }       

        #region IModuleDockParent Members

        public RoadsoftModuleType Module {
            get { return RoadsoftModuleType.Culvert; }
        }

        DockState IModuleDockParent.DockState {
            get {
                return DockState;
            }
        }

        event EventHandler IModuleDockParent.DockStateChanged {
            add { DockStateChanged += value; }
            remove { DockStateChanged -= value; }
        }

        #endregion

        private void Form_DockStateChanged(object sender, EventArgs e) {
            var mc = (CulvertModuleDockParent)sender;
            // Only floating and tabbed-document states are recorded, matching the DockAreas set in
            // InitializeComponent.
            if (mc.DockState != DockState.Float && mc.DockState != DockState.Document) {
                return;
            }
            _Settings.FormStateIsFloating = mc.DockState == DockState.Float;
        }

        public void UpdateSelectedGrid_OnMapLayerSelectionChanged(object sender, EventArgs e) {
            // Nothing to match against when no roads are loaded.
            if (this._PRs.Count == 0) {
                return;
            }
             // The last UID in the layer's selection order decides the road.
             List<int> culvUIDs = _CulvertLayer.SelectedUIDs.ToList();

            if (culvUIDs.Count > 0)
            {
                string culvintSql = @"SELECT PRNo
                            FROM dbo.CULVERT
                            WHERE ID = {0}";
                // The layer maps that UID to the culvert's database ID, and the query returns the
                // culvert's road number.
                culvintSql = string.Format(culvintSql, _CulvertLayer.GetIDForUID(culvUIDs.Last()));
                DataTable culvIntTable = DAL.Inline.GetDataTable(CoreUtils.GlobalUserInfo.ConnectionInfo, culvintSql);
                if (culvIntTable.Rows.Count > 0)
                {
                    // Sets _CurrentPR to the instance held in _PRs with that number. With no
                    // match, _CurrentPR stays unchanged.
                    foreach (PR irp in _PRs)
                    {
                        if (irp.PRNo == ((int)culvIntTable.Rows[0][0]))
                        {
                            _CurrentPR = irp;
                            break;
                        }
                    }
                }
            }
        }

        #region Initialize GUI
        protected override void Dispose(bool disposing) {
            if (disposing) {
                if (components != null) {
                    components.Dispose();
                }

                // Unhooks from the shared data manager so it does not call into a disposed window;
                // failures are only traced.
                try {
                    if (this._CulvertDataManager != null) {
                        this._CulvertDataManager.CulvertSelectionChanged -= new EventHandler(_CulvertDataManager_CulvertSelectionChanged);
                    }
                } catch (Exception ex) {
                    Trace.WriteLine("Swallowed exception (" + ex.GetType().Name + ") Unhooking CulvertDataManager.CulvertSelectionChanged: " + ex.ToString(), typeof(CulvertModuleDockParent).Name);
                }

                if (_CulvertLayer != null) {
                    _CulvertLayer.SelectionChanged -= new EventHandler(_CulvertLayer_SelectionChanged);
                }

                // Going through the property unhooks the view manager events and clears the
                // current view and layer.
                try {
                    this.ViewManager = null;
                } catch (Exception ex) {
                    Trace.WriteLine("Swallowed exception (" + ex.GetType().Name + ") tryign to set ViewManager to null: " + ex.ToHumanReadableString(), typeof(CulvertModuleDockParent).Name);
                }

                // Each child form is disposed in its own try block so one failing form does not
                // stop the rest. Setting each property to null also removes the event handlers its
                // setter added.
                try {
                    if (_DocsForm != null) {
                        this._DocsForm.Dispose();
                    }
                    this.DocsForm = null;
                } catch (Exception ex) {
                    Trace.WriteLine("Swallowed exception (" + ex.GetType().Name + ") trying to close/dispose the DocsForm: " + ex.ToHumanReadableString(), typeof(CulvertModuleDockParent).Name);
                }
                try {
                    if (_MaintenanceForm != null) {
                        this._MaintenanceForm.Dispose();
                    }
                    this.MaintenanceForm = null;
                } catch (Exception ex) {
                    Trace.WriteLine("Swallowed exception (" + ex.GetType().Name + ") trying to close/dispose the MaintenanceForm: " + ex.ToHumanReadableString(), typeof(CulvertModuleDockParent).Name);
                }
                try {
                    if (_MinimapForm != null) {
                        this._MinimapForm.Dispose();
                    }
                    this.MinimapForm = null;
                } catch (Exception ex) {
                    Trace.WriteLine("Swallowed exception (" + ex.GetType().Name + ") trying to close/dispose the MinimapForm: " + ex.ToHumanReadableString(), typeof(CulvertModuleDockParent).Name);
                }
                try {
                    if (_ModuleForm != null) {
                        this._ModuleForm.Dispose();
                    }
                    this.ModuleForm = null;
                } catch (Exception ex) {
                    Trace.WriteLine("Swallowed exception (" + ex.GetType().Name + ") trying to close/dispose the ModuleForm: " + ex.ToHumanReadableString(), typeof(CulvertModuleDockParent).Name);
                }

                try {
                    if (_InspectionListForm != null) {
                        this._InspectionListForm.Dispose();
                    }
                    this.InspectionListForm = null;
                } catch (Exception ex) {
                    Trace.WriteLine("Swallowed exception (" + ex.GetType().Name + ") trying to close/dispose the InspectionListForm: " + ex.ToHumanReadableString(), typeof(CulvertModuleDockParent).Name);
                }
                try {
                    if (_RatingForm != null) {
                        this._RatingForm.Dispose();
                    }
                    this.RatingForm = null;
                } catch (Exception ex) {
                    Trace.WriteLine("Swallowed exception (" + ex.GetType().Name + ") trying to close/dispose the RatingForm: " + ex.ToHumanReadableString(), typeof(CulvertModuleDockParent).Name);
                }
                try {
                    if (_StreamCrossingListForm != null) {
                        this._StreamCrossingListForm.Dispose();
                    }
                    this.StreamCrossingListForm = null;
                } catch (Exception ex) {
                    Trace.WriteLine("Swallowed exception (" + ex.GetType().Name + ") trying to close/dispose the StreamCrossingListForm: " + ex.ToHumanReadableString(), typeof(CulvertModuleDockParent).Name);
                }
                try {
                    if (_TravelerForm != null) {
                        this._TravelerForm.Dispose();
                    }
                    this.TravelerForm = null;
                } catch (Exception ex) {
                    Trace.WriteLine("Swallowed exception (" + ex.GetType().Name + ") trying to close/dispose the TravelerForm: " + ex.ToHumanReadableString(), typeof(CulvertModuleDockParent).Name);
                }
                try {
                    if (_WorkOrderListForm != null) {
                        this._WorkOrderListForm.Dispose();
                    }
                    this.WorkOrderListForm = null;
                } catch (Exception ex) {
                    Trace.WriteLine("Swallowed exception (" + ex.GetType().Name + ") trying to close/dispose the WorkOrderListForm: " + ex.ToHumanReadableString(), typeof(CulvertModuleDockParent).Name);
                }
            }
            // Base disposal runs last, after every child form has been released.
            base.Dispose(disposing);
        }

        /// <summary>
        /// Lays out two header labels over the road grid (about 32% width) and the culvert grid,
        /// with _DockPanel spanning both columns and taking the remaining height, then wires the
        /// form's load, show, close and dock-state events to the handlers above.
        /// </summary>
        private void InitializeComponent() {
            DataGridViewCellStyle dataGridViewCellStyle1 = new DataGridViewCellStyle();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(CulvertModuleDockParent));
            this._SelectedPRDataGridView = new DataGridView();
            this.PRNo = new DataGridViewTextBoxColumn();
            this.RoadName = new DataGridViewTextBoxColumn();
            this._SelectedCulvertLabel = new Label();
            this.tableLayoutPanel1 = new TableLayoutPanel();
            this._DockPanel = new DockPanel();
            this._SelectedPRSLabels = new Label();
            this._SelectedCulvertDataGridView = new DataGridView();
            this.CheckBox = new DataGridViewImageColumn();
            this.Milepoint = new DataGridViewTextBoxColumn();
            this.colBetweenRoads = new DataGridViewTextBoxColumn();
            this.CulvertID = new DataGridViewTextBoxColumn();
            this.MaterialType = new DataGridViewTextBoxColumn();
            this.Waterway = new DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn1 = new DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn2 = new DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn3 = new DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn4 = new DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn5 = new DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn6 = new DataGridViewTextBoxColumn();
            ((ISupportInitialize)(this._SelectedPRDataGridView)).BeginInit();
            this.tableLayoutPanel1.SuspendLayout();
            ((ISupportInitialize)(this._SelectedCulvertDataGridView)).BeginInit();
            this.SuspendLayout();
            // 
            // _SelectedPRDataGridView
            // 
            this._SelectedPRDataGridView.AllowUserToAddRows = false;
            this._SelectedPRDataGridView.AllowUserToDeleteRows = false;
            this._SelectedPRDataGridView.AllowUserToResizeColumns = false;
            this._SelectedPRDataGridView.AllowUserToResizeRows = false;
            this._SelectedPRDataGridView.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.AllCells;
            this._SelectedPRDataGridView.AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.AllCells;
            this._SelectedPRDataGridView.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this._SelectedPRDataGridView.Columns.AddRange(new DataGridViewColumn[] {
            this.PRNo,
            this.RoadName});
            this._SelectedPRDataGridView.Dock = DockStyle.Fill;
            this._SelectedPRDataGridView.Location = new System.Drawing.Point(3, 16);
            this._SelectedPRDataGridView.MultiSelect = false;
            this._SelectedPRDataGridView.Name = "_SelectedPRDataGridView";
            this._SelectedPRDataGridView.ReadOnly = true;
            this._SelectedPRDataGridView.RowHeadersVisible = false;
            this._SelectedPRDataGridView.RowHeadersWidth = 35;
            this._SelectedPRDataGridView.ScrollBars = ScrollBars.Vertical;
            this._SelectedPRDataGridView.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this._SelectedPRDataGridView.ShowEditingIcon = false;
            this._SelectedPRDataGridView.Size = new System.Drawing.Size(235, 139);
            this._SelectedPRDataGridView.TabIndex = 30;
            this._SelectedPRDataGridView.MouseDown += new MouseEventHandler(this._SelectedPRDataGridView_MouseDown);
            // 
            // PRNo
            // 
            this.PRNo.DataPropertyName = "PRNo";
            this.PRNo.HeaderText = "PRNo";
            this.PRNo.Name = "PRNo";
            this.PRNo.ReadOnly = true;
            this.PRNo.Width = 61;
            // 
            // RoadName
            // 
            this.RoadName.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            this.RoadName.DataPropertyName = "Name";
            this.RoadName.HeaderText = "Road Name";
            this.RoadName.Name = "RoadName";
            this.RoadName.ReadOnly = true;
            // 
            // _SelectedCulvertLabel
            // 
            this._SelectedCulvertLabel.AutoSize = true;
            this._SelectedCulvertLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this._SelectedCulvertLabel.Location = new System.Drawing.Point(244, 0);
            this._SelectedCulvertLabel.Name = "_SelectedCulvertLabel";
            this._SelectedCulvertLabel.Size = new System.Drawing.Size(146, 13);
            this._SelectedCulvertLabel.TabIndex = 2;
            this._SelectedCulvertLabel.Text = "Selected Culverts on PR";
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 2;
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 31.77569F));
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 68.22431F));
            this.tableLayoutPanel1.Controls.Add(this._DockPanel, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this._SelectedPRSLabels, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this._SelectedPRDataGridView, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this._SelectedCulvertLabel, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this._SelectedCulvertDataGridView, 1, 1);
            this.tableLayoutPanel1.Dock = DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Margin = new Padding(0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 3;
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(759, 587);
            this.tableLayoutPanel1.TabIndex = 3;
            // 
            // _DockPanel
            // 
            this.tableLayoutPanel1.SetColumnSpan(this._DockPanel, 2);
            this._DockPanel.Dock = DockStyle.Fill;
            this._DockPanel.DockBackColor = System.Drawing.SystemColors.Control;
            this._DockPanel.DocumentStyle = DocumentStyle.DockingSdi;
            this._DockPanel.Location = new System.Drawing.Point(3, 161);
            this._DockPanel.Name = "_DockPanel";
            this._DockPanel.Size = new System.Drawing.Size(753, 423);
            this._DockPanel.TabIndex = 4;
            // 
            // _SelectedPRSLabels
            // 
            this._SelectedPRSLabels.AutoSize = true;
            this._SelectedPRSLabels.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this._SelectedPRSLabels.Location = new System.Drawing.Point(3, 0);
            this._SelectedPRSLabels.Name = "_SelectedPRSLabels";
            this._SelectedPRSLabels.Size = new System.Drawing.Size(174, 13);
            this._SelectedPRSLabels.TabIndex = 31;
            this._SelectedPRSLabels.Text = "Roads with Selected Culverts";
            // 
            // _SelectedCulvertDataGridView
            // 
            this._SelectedCulvertDataGridView.AllowUserToAddRows = false;
            this._SelectedCulvertDataGridView.AllowUserToDeleteRows = false;
            this._SelectedCulvertDataGridView.AllowUserToResizeColumns = false;
            this._SelectedCulvertDataGridView.AllowUserToResizeRows = false;
            this._SelectedCulvertDataGridView.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.AllCells;
            this._SelectedCulvertDataGridView.AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.AllCells;
            dataGridViewCellStyle1.Alignment = DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = DataGridViewTriState.False;
            this._SelectedCulvertDataGridView.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this._SelectedCulvertDataGridView.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this._SelectedCulvertDataGridView.Columns.AddRange(new DataGridViewColumn[] {
            this.CheckBox,
            this.Milepoint,
            this.colBetweenRoads,
            this.CulvertID,
            this.MaterialType,
            this.Waterway});
            this._SelectedCulvertDataGridView.Dock = DockStyle.Fill;
            this._SelectedCulvertDataGridView.Location = new System.Drawing.Point(244, 16);
            this._SelectedCulvertDataGridView.MultiSelect = false;
            this._SelectedCulvertDataGridView.Name = "_SelectedCulvertDataGridView";
            this._SelectedCulvertDataGridView.ReadOnly = true;
            this._SelectedCulvertDataGridView.RowHeadersWidth = 21;
            this._SelectedCulvertDataGridView.RowHeadersWidthSizeMode = DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            this._SelectedCulvertDataGridView.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this._SelectedCulvertDataGridView.Size = new System.Drawing.Size(512, 139);
            this._SelectedCulvertDataGridView.TabIndex = 26;
            this._SelectedCulvertDataGridView.MouseDown += new MouseEventHandler(this._SelectedCulvertDataGridView_MouseDown);
            // 
            // CheckBox
            // 
            this.CheckBox.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            this.CheckBox.HeaderText = "";
            this.CheckBox.Image = ((System.Drawing.Image)(resources.GetObject("CheckBox.Image")));
            this.CheckBox.Name = "CheckBox";
            this.CheckBox.ReadOnly = true;
            this.CheckBox.Width = 21;
            // 
            // Milepoint
            // 
            this.Milepoint.DataPropertyName = "Milepoint";
            this.Milepoint.HeaderText = "MP";
            this.Milepoint.Name = "Milepoint";
            this.Milepoint.ReadOnly = true;
            this.Milepoint.Width = 48;
            // 
            // colBetweenRoads
            // 
            this.colBetweenRoads.DataPropertyName = "BetweenRoads";
            this.colBetweenRoads.HeaderText = "Between Roads";
            this.colBetweenRoads.Name = "colBetweenRoads";
            this.colBetweenRoads.ReadOnly = true;
            this.colBetweenRoads.Width = 108;
            // 
            // CulvertID
            // 
            this.CulvertID.DataPropertyName = "UserCulvertNo";
            this.CulvertID.HeaderText = "Inventory ID";
            this.CulvertID.MinimumWidth = 10;
            this.CulvertID.Name = "CulvertID";
            this.CulvertID.ReadOnly = true;
            this.CulvertID.Width = 90;
            // 
            // MaterialType
            // 
            this.MaterialType.DataPropertyName = "MaterialType";
            this.MaterialType.HeaderText = "Material";
            this.MaterialType.MinimumWidth = 10;
            this.MaterialType.Name = "MaterialType";
            this.MaterialType.ReadOnly = true;
            this.MaterialType.Width = 69;
            // 
            // Waterway
            // 
            this.Waterway.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            this.Waterway.DataPropertyName = "Waterway";
            this.Waterway.HeaderText = "Waterway";
            this.Waterway.Name = "Waterway";
            this.Waterway.ReadOnly = true;
            this.Waterway.Resizable = DataGridViewTriState.False;
            // 
            // dataGridViewTextBoxColumn1
            // 
            this.dataGridViewTextBoxColumn1.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            this.dataGridViewTextBoxColumn1.DataPropertyName = "PRNo";
            this.dataGridViewTextBoxColumn1.HeaderText = "PRNo";
            this.dataGridViewTextBoxColumn1.Name = "dataGridViewTextBoxColumn1";
            this.dataGridViewTextBoxColumn1.ReadOnly = true;
            this.dataGridViewTextBoxColumn1.Width = 65;
            // 
            // dataGridViewTextBoxColumn2
            // 
            this.dataGridViewTextBoxColumn2.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            this.dataGridViewTextBoxColumn2.DataPropertyName = "Name";
            this.dataGridViewTextBoxColumn2.HeaderText = "Road Name";
            this.dataGridViewTextBoxColumn2.Name = "dataGridViewTextBoxColumn2";
            this.dataGridViewTextBoxColumn2.ReadOnly = true;
            // 
            // dataGridViewTextBoxColumn3
            // 
            this.dataGridViewTextBoxColumn3.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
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
            // CulvertModuleDockParent
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(759, 587);
            this.Controls.Add(this.tableLayoutPanel1);
            this.DockAreas = WeifenLuo.WinFormsUI.Docking.DockAreas.Float | WeifenLuo.WinFormsUI.Docking.DockAreas.Document;
            this.Icon = Properties.Resources.Culvert_Icon;
            this.KeyPreview = true;
            this.Name = "CulvertModuleDockParent";
            this.ShowHint = WeifenLuo.WinFormsUI.Docking.DockState.Document;
            this.Text = "Culvert Module";
            this.ToolTipText = "You can click-drag this tab to 'tear' it out and position it wherever you would l" +
                "ike on your screen.\"";
            this.DockStateChanged += new EventHandler(this.Form_DockStateChanged);
            this.FormClosing += new FormClosingEventHandler(this.CulvertModuleDockParent_FormClosing);
            this.FormClosed += new FormClosedEventHandler(this.CulvertModuleDockParent_FormClosed);
            this.Load += new EventHandler(this.CulvertModuleDockParent_Load);
            this.Shown += new EventHandler(this.Form_Shown);
            ((ISupportInitialize)(this._SelectedPRDataGridView)).EndInit();
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            ((ISupportInitialize)(this._SelectedCulvertDataGridView)).EndInit();
            this.ResumeLayout(false);
        }
        #endregion

    }
}
