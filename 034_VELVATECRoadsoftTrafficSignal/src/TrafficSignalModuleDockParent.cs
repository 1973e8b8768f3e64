/*
 * Hosts the traffic signal module as a dockable window: two grids at the top list the PRs that
 * hold signals selected on the map layer and the signals on the chosen PR, and a dock panel below
 * holds lazily created child forms that all share one TrafficSignalDataManager. A map selection
 * change goes through PopulatePRandSignalLists, which loads the selected UIDs into a temporary
 * table and reads back PR and location rows, then into the grids, and finally into the data
 * manager's current location and signal. Form_Load fills the lists and hooks the layer, Form_Shown
 * restores layout and selection, and Form_Closing saves the dock layout into the settings. A hush
 * key makes the data manager's selection callbacks return early while this form changes the
 * selection itself.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.Common;
using System.Drawing;
using System.Windows.Forms;
using VELVATEC.Common.DB.DALUtils;
using DALRINOR.Common.DB.PCL;
using DALRINOR.Common.Utils;
using DALRINOR.Roadsoft.Shared.PCL;
using DALRINOR.WinForms.Controls;
using VELVATEC.Roadsoft.Shared;
using VELVATEC.Roadsoft.Shared.OM;
using VELVATEC.Roadsoft.TrafficSignal.OM;
using VELVATEC.Roadsoft.Shared.Lookups;
using VELVATEC.Roadsoft.Core;
using DALRINOR.Common.PCL;
using DALRINOR.Common.Extensions.PCL;
using VELVATEC.Roadsoft.Shared.Extensions;
using DALRINOR.Common.Extensions;
using VELVATEC.Roadsoft.Shared.ExtensionMethods;
using WeifenLuo.WinFormsUI.Docking;
using View = VELVATEC.Roadsoft.Core.View;


namespace VELVATEC.Roadsoft.TrafficSignal
{
    /// <summary>
    /// Dock parent for the module; it implements IModuleDockParent so the host can read its module
    /// type, dock state and dock-state event without depending on this class.
    /// </summary>
    public class TrafficSignalModuleDockParent : RSLDCBaseDockableForm, IModuleDockParent
    {
        #region Private
        
        #region Fields
        /// <summary>
        /// Source of the current map view; its setter hooks view-change and dispose events, so
        /// assign it through the ViewManager property.
        /// </summary>
        private ViewManager _ViewManager;
        /// <summary>
        /// Persisted settings, which hold the saved dock layout XML, the form state and whether the
        /// window was floating.
        /// </summary>
        private TrafficSignalModuleSettings _Settings;
        /// <summary>
        /// Optional start-up target; when it is set, Form_Load selects its feature and PR instead
        /// of the first grid row.
        /// </summary>
        private ModuleInfo _ModuleInfo;
        /// <summary>
        /// Map view whose traffic signal layer is watched; kept in step with _ViewManager through
        /// the CurrentView property.
        /// </summary>
        private View _CurrentView;
        private TrafficSignalModuleManager _ModuleManager;

        /// <summary>
        /// Map layer whose selected UIDs drive both grids; it is null when the current view has no
        /// traffic signal layer.
        /// </summary>
        private BuiltinMapLayer _TrafficSignalLayer;

        // Data Manager
        private TrafficSignalDataManager _TrafficSignalDataManager;

        /// <summary>
        /// PR whose signals are shown in the signal grid; also the key used to look up _IntsOnPRs
        /// when a signal update arrives.
        /// </summary>
        private PR _CurrentPR = null;

        // List of unique PRs in selection
        private BindingList<PR> _PRs;

        // Dictionary of signals for each PR in selection
        private Dictionary<PR, BindingList<SignalLocation>> _IntsOnPRs;

        /// <summary>
        /// True from the start of Form_Load until Form_Shown ends, so SetCurrentModuleInfo leaves
        /// grid selection to Form_Load during start-up.
        /// </summary>
        private bool _Loading;
        /// <summary>
        /// Set in Form_Load when the user lacks read-write permission; WorkOrderForm reads it only
        /// when that form is first created.
        /// </summary>
        private bool _ReadOnly;

        /// <summary>
        /// Hush key; while a HushHelper holds it, the data manager selection handlers in this class
        /// return without touching the grids.
        /// </summary>
        public const string IGNORE_SELECTION_CHANGED = "IgnoreSelectionChanged";

        // Module Forms
        private CustomFieldsForm _CustomFieldsForm;
        private DocsForm _DocsForm;
        private InspectionForm _InspectionForm;
        private ModuleMinimapForm _MinimapForm;
        private TrafficSignalModuleForm _ModuleForm;
        private ParticipationAgencyForm _ParticipationAgencyForm;
        private WorkOrderForm _WorkOrderForm;
        #endregion Fields

        #region Properties
        /// <summary>
        /// Lazily creates the form on first read, so the data manager must exist before any code
        /// reads it; setting null lets the next read build a fresh form.
        /// </summary>
        private CustomFieldsForm CustomFieldsForm
        {
            get
            {
                if (_CustomFieldsForm == null)
                {
                    CustomFieldsForm = new CustomFieldsForm(_TrafficSignalDataManager);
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
        /// Switching views moves the layer SelectionChanged subscription from the old view's layer
        /// to the new one, so only one layer ever feeds this form.
        /// </summary>
        private View CurrentView
        {
            get { return _CurrentView; }
            set
            {
                // Only grab the mappoint objects if our view is changing
                if (_CurrentView != value)
                {
                    // Unhook events on old current view and clear object referneces.
                    if (_CurrentView != null)
                    {
                        // Unhooks first so a disposed or replaced view cannot keep calling back
                        // into this form.
                        _CurrentView.Disposed -= _CurrentView_Disposed;
                        if (_TrafficSignalLayer != null)
                            _TrafficSignalLayer.SelectionChanged -= _TrafficSignalLayer_SelectionChanged;
                        // Dropping the layer reference stops later selection reads from reaching a
                        // layer that belongs to the old view.
                        TrafficSignalLayer = null;
                    }
                    _CurrentView = value;

                    // Hook events and get new object references.
                    if (_CurrentView != null)
                    {
                        _CurrentView.Disposed += _CurrentView_Disposed;
                        // The cast yields null when the view has no traffic signal layer or a
                        // layer of another type, and the hook below is then skipped.
                        TrafficSignalLayer = _CurrentView.MapLayers[RoadsoftLayerType.TrafficSignal] as BuiltinMapLayer;
                        // Until Form_Load fills the lists, Form_Load hooks the layer itself.
                        if (_TrafficSignalLayer != null && _PRs != null)
                            _TrafficSignalLayer.SelectionChanged += _TrafficSignalLayer_SelectionChanged;
                    }
                }
            }
        }

        private BuiltinMapLayer TrafficSignalLayer
        {
            get { return _TrafficSignalLayer; }
            set { _TrafficSignalLayer = value; }
        }

        /// <summary>
        /// Lazily built the same way as CustomFieldsForm; it also receives the module and view
        /// managers.
        /// </summary>
        private DocsForm DocsForm
        {
            get
            {
                if (_DocsForm == null)
                    DocsForm = new DocsForm(_TrafficSignalDataManager, _ModuleManager, _ViewManager);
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
        /// Lazily built on first read; disposal and reset are done by ApplyDefaultDockPanelState
        /// and Dispose.
        /// </summary>
        private InspectionForm InspectionForm
        {
            get
            {
                if (_InspectionForm == null)
                {
                    InspectionForm = new InspectionForm(_TrafficSignalDataManager, _ViewManager);
                }
                return _InspectionForm;
            }
            set
            {
                if (_InspectionForm != value)
                {
                    _InspectionForm = value;
                }
            }
        }

        /// <summary>
        /// Builds the minimap around the layer current at creation time; the data manager is passed
        /// for two constructor parameters.
        /// </summary>
        private ModuleMinimapForm MinimapForm
        {
            get
            {
                if (_MinimapForm == null)
                {
                    // Created before its form so the form only wraps an already configured
                    // minimap.
                    ModuleMinimap moduleMinimap = new ModuleMinimap(_TrafficSignalDataManager, _TrafficSignalDataManager, _ModuleManager, _ViewManager, _TrafficSignalLayer);
                    MinimapForm = new ModuleMinimapForm(moduleMinimap);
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
        /// Lazily created; the setter moves the four event subscriptions from the old form to the
        /// new one so a disposed form no longer raises into this class.
        /// </summary>
        private TrafficSignalModuleForm ModuleForm
        {
            get
            {
                if (_ModuleForm == null)
                    ModuleForm = new TrafficSignalModuleForm(this, _TrafficSignalDataManager, _ViewManager, _Settings);
                return _ModuleForm;
            }
            set
            {
                if (_ModuleForm != value)
                {
                    // Unhooking before replacement keeps a discarded form from raising signal,
                    // print or undo callbacks later.
                    if (_ModuleForm != null)
                    {
                        _ModuleForm.SignalUpdated -= _TrafficSignalModuleForm_SignalUpdated;
                        _ModuleForm.EditTrafficSignalLocationRequested -= _TrafficSignalModuleForm_EditTrafficSignalLocationRequested;
                        _ModuleForm.PrintSignalRequested -= _TrafficSignalModuleForm_PrintSignalRequested;
                        _ModuleForm.UndoButton.Click -= UndoButton_Click;
                    }

                    _ModuleForm = value;
                    if (_ModuleForm != null)
                    {
                        _ModuleForm.SignalUpdated += _TrafficSignalModuleForm_SignalUpdated;
                        _ModuleForm.EditTrafficSignalLocationRequested += _TrafficSignalModuleForm_EditTrafficSignalLocationRequested;
                        _ModuleForm.PrintSignalRequested += _TrafficSignalModuleForm_PrintSignalRequested;
                        _ModuleForm.UndoButton.Click += UndoButton_Click;
                    }
                }
            }
        }

        /// <summary>
        /// True only when the module form asks for a save marker and the current signal data has
        /// changed; it reads _ModuleForm directly, so the module form must already exist.
        /// </summary>
        public bool NeedsSaveIndicator
        {
            get
            {
                return _ModuleForm.NeedsSaveIndicator
                    && _TrafficSignalDataManager.CurrentTrafficSignalData.DataChanged;
            }
        }
      
        /// <summary>
        /// Lazily created with this dock parent as its owner, plus the data and view managers.
        /// </summary>
        private ParticipationAgencyForm ParticipationAgencyForm
        {
            get
            {
                if (_ParticipationAgencyForm == null)
                    ParticipationAgencyForm = new ParticipationAgencyForm(this, _TrafficSignalDataManager, _ViewManager);
                return _ParticipationAgencyForm;
            }
            set
            {
                if (_ParticipationAgencyForm != value)
                {
                    _ParticipationAgencyForm = value;
                }
            }
        }
        
        /// <summary>
        /// Replacing the manager detaches from the old one, including clearing CurrentView, and
        /// then adopts the new manager's current view.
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
                        _ViewManager.CurrentViewChanged -= _ViewManager_CurrentViewChanged;
                        _ViewManager.Disposed -= _ViewManager_Disposed;
                        // Clearing the view also unhooks the layer SelectionChanged handler
                        // through the CurrentView setter.
                        CurrentView = null;
                    }
                    _ViewManager = value;
                    if (_ViewManager != null)
                    {
                        _ViewManager.CurrentViewChanged += _ViewManager_CurrentViewChanged;
                        _ViewManager.Disposed += _ViewManager_Disposed;
                        // Picks up the view that is current right now, because CurrentViewChanged
                        // only reports later switches.
                        CurrentView = _ViewManager.CurrentView;
                    }
                }
            }
        }

        /// <summary>
        /// Lazily created with the _ReadOnly value of that moment; the setter keeps the print event
        /// subscribed only on the live form.
        /// </summary>
        private WorkOrderForm WorkOrderForm
        {
            get
            {
                // Because _ReadOnly is passed once here, it must be set before the first read;
                // Form_Load sets it before Form_Shown builds the dock layout.
                if (_WorkOrderForm == null)
                    WorkOrderForm = new WorkOrderForm(_TrafficSignalDataManager, _ViewManager, _ReadOnly);
                return _WorkOrderForm;
            }
            set
            {
                if (_WorkOrderForm != value)
                {
                    if (_WorkOrderForm != null)
                        _WorkOrderForm.PrintWorkOrderRequested -= _WorkOrderForm_PrintWorkOrderRequested;
                    _WorkOrderForm = value;
                    if (_WorkOrderForm != null)
                        _WorkOrderForm.PrintWorkOrderRequested += _WorkOrderForm_PrintWorkOrderRequested;
                }
            }
        }
        #endregion Properties

        #region Events
        /// <summary>
        /// Raised with a PR number so a listener can add a new point on that PR.
        /// </summary>
        public event PointEventHandler AddNewPointEvent;
        /// <summary>
        /// Copies the delegate into a local first so an unsubscribe between the null check and the
        /// call cannot make the call throw.
        /// </summary>
        private void OnAddNewPoint(int PRNo)
        {
            PointEventArgs e = new PointEventArgs(PRNo);
            PointEventHandler handler = AddNewPointEvent;
            if (handler != null) { handler(e); }
        }

        /// <summary>
        /// Raised with a location ID when the module form asks to edit a signal's location.
        /// </summary>
        internal event EditTrafficSignalLocationRequestedEventHandler EditTrafficSignalLocationRequested;
        private void OnEditTrafficSignalLocationRequested(int locationID)
        {
            var e = new TrafficSignalLocationEditEventArgs(locationID);
            EditTrafficSignalLocationRequestedEventHandler tmp = EditTrafficSignalLocationRequested;
            if (tmp != null)
                tmp(this, e);
        }
        
        /// <summary>
        /// Forwarded from the module form so the host can print a signal by its ID.
        /// </summary>
        public event PrintTrafficSignalRequestedEventHandler PrintSignalRequested;
        private void OnPrintSignalRequested(int signalID)
        {
            PrintTrafficSignalRequestedEventHandler handler = PrintSignalRequested;
            if (handler != null)
            {
                handler(signalID);
            }
        }

        /// <summary>
        /// Forwarded from the work order form so the host can print a work order by its ID.
        /// </summary>
        public event PrintWorkOrderRequestedEventHandler PrintWorkOrderRequested;
        private void OnPrintWorkOrderRequested(int workOrderID)
        {
            PrintWorkOrderRequestedEventHandler eventHandler = PrintWorkOrderRequested;
            if (eventHandler != null)
            {
                eventHandler(workOrderID);
            }
        }

        /// <summary>
        /// Raised with empty event data for listeners that refresh their forms.
        /// </summary>
        public event EventHandler RefreshForms;
        private void OnRefreshForms()
        {
            if (RefreshForms != null)
            {
                RefreshForms(this, new EventArgs());
            }
        }
        #endregion Events
        #endregion Private

        #region Public
        #region Constructor
        /// <summary>
        /// Order matters: the designer controls must exist before the grid defaults are set, and
        /// the ViewManager is assigned while _PRs is still null, so the layer SelectionChanged hook
        /// is left to Form_Load.
        /// </summary>
        internal TrafficSignalModuleDockParent(TrafficSignalModuleManager moduleManager, ViewManager viewManager, TrafficSignalModuleSettings settings, ModuleInfo moduleInfo)
        {
            this.InitializeComponent();
            DALRINOR.DockPanelSuite.ThemeUtils.SetDockPanelGlobalTheme(this);

            // These weren't working if set via properties window
            _SelectedSignalDataGridView.AutoGenerateColumns = false;
            // Turning off auto-generation keeps only the designer columns, so the cell index 4
            // used for LocationID in GetSelectedTrafficSignal stays valid.
            _SelectedPRDataGridView.AutoGenerateColumns = false;

            Utilities.SetDataGridViewDefaults(_SelectedSignalDataGridView);
            Utilities.SetDataGridViewDefaults(_SelectedPRDataGridView);

            // Assigned through the property so the view events are hooked and CurrentView is taken
            // from the manager.
            this.ViewManager = viewManager;
            _Settings = settings;
            _ModuleInfo = moduleInfo;
            _ModuleManager = moduleManager;

            // Only an exact ReadOnly permission marks the title here, whereas Form_Load treats any
            // permission other than ReadWrite as read-only.
            if (CoreUtils.GlobalUserInfo[RoadsoftModuleType.TrafficSignal] == ModulePermissions.ReadOnly)
                this.Text = Text + " (Read Only)";

            // Static event subscription; Form_Closing removes it so the closed form is not kept
            // alive by the lookup trigger.
            LookupTriggers.RefreshLookups += LookupTriggers_RefreshLookups;
        }
        #endregion Contructor

        #region Methods

        /// <summary>
        /// Reloads shared lookup values when they are signalled as stale; errors are shown instead
        /// of being thrown to the caller.
        /// </summary>
        private void LookupTriggers_RefreshLookups(object sender, EventArgs e)
        {
            try
            {
                Lookups.RefreshLookups();
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
        }

        /// <summary>
        /// Detaches from a view that is going away; CurrentView = null then clears the layer
        /// reference.
        /// </summary>
        private void _CurrentView_Disposed(object sender, System.EventArgs e)
        {
            try
            {
                if (_TrafficSignalLayer != null)
                    _TrafficSignalLayer.SelectionChanged -= _TrafficSignalLayer_SelectionChanged;
                CurrentView = null;
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
        }

        /// <summary>
        /// Asks the view manager to show its map forms again once this module window has closed.
        /// </summary>
        private void Form_Closed(object sender, FormClosedEventArgs e)
        {
            _ViewManager.RequestShowMapForms();
        }

        /// <summary>
        /// Lets the module form check for pending changes, then saves the dock layout into the
        /// settings; cleanup runs in the finally block even when saving fails.
        /// </summary>
        private void Form_Closing(object sender, FormClosingEventArgs e)
        {
            try
            {
                // Runs first so pending edits are dealt with before the window goes away; if it
                // throws, the catch below shows the error.
                _ModuleForm.CheckForChanges();

                // Only the file name part of a fresh temp name is used, joined to
                // LocalAppDataPath, to get a unique scratch file for the layout.
                string filename = CoreUtils.LocalAppDataPath + System.IO.Path.GetFileName(System.IO.Path.GetTempFileName());

                try
                {
                    // To save Dock Panel state, we need to use a file, no ability to save to string
                    this._DockPanel.SaveAsXml(filename);

                    // Now grab the text from the saved file
                    var dockpanelStateString = System.IO.File.ReadAllText(filename);

                    // The XML text is kept in settings, where ApplySavedDockPanelState reads it on
                    // the next open.
                    _Settings.DockPanelStateXML = dockpanelStateString;
                }
                finally
                {
                    // Unsubscribed here so the static lookup trigger stops holding this form once
                    // it closes.
                    LookupTriggers.RefreshLookups -= LookupTriggers_RefreshLookups;

                    // Cleanup temp filename we generated
                    try
                    {
                        // A failed delete is only traced, so closing never fails on temp-file
                        // cleanup.
                        System.IO.File.Delete(filename);
                    }
                    catch (Exception ex)
                    {
                        System.Diagnostics.Trace.WriteLine("Swallowed exception (" + ex.GetType().Name + ") trying to delete temp dockpanel state persistance file: " + filename + " : " + ex.ToHumanReadableString(), typeof(TrafficSignalModuleDockParent).Name);
                    }
                }
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
        }

        /// <summary>
        /// Loads the selection, binds the PR grid and chooses an initial PR; any failure is shown
        /// and the form is closed, because the module cannot work without the layer.
        /// </summary>
        private void Form_Load(object sender, EventArgs e)
        {
            try
            {
                // Stays true until Form_Shown's finally block, so SetCurrentModuleInfo does not
                // also select a PR during start-up.
                _Loading = true;

                // Read directly from the view manager; without a traffic signal layer the
                // exception below ends the load.
                TrafficSignalLayer = _ViewManager.CurrentView.MapLayers[RoadsoftLayerType.TrafficSignal] as BuiltinMapLayer;
                if (this.TrafficSignalLayer == null)
                    throw new TrafficSignalModuleException("Traffic Signal layer not loaded in current view!");

                // Hooked here because the CurrentView setter skips the hook while _PRs is still
                // null.
                TrafficSignalLayer.SelectionChanged += _TrafficSignalLayer_SelectionChanged;

                // Must run before the grid binding below: it creates _PRs and _IntsOnPRs and, for
                // the first row read, the data manager.
                PopulatePRandSignalLists();

                _SelectedPRDataGridView.DataSource = _PRs;

                // With start-up info the given feature's PR is selected; otherwise the first PR
                // row is selected if the signal grid has rows.
                if (_ModuleInfo != null)
                {
                    SetCurrentModuleInfo(_ModuleInfo);

                    // Select PR in grid
                    _SelectedPRDataGridView.ClearSelection();
                    SelectPRinGrid(_CurrentPR);
                }
                else if(_SelectedSignalDataGridView.RowCount > 0)
                    _SelectedPRDataGridView.Rows[0].Selected = true;

                // Set before Form_Shown builds the dock layout, so a newly created WorkOrderForm
                // receives the right read-only flag.
                if (CoreUtils.GlobalUserInfo[RoadsoftModuleType.TrafficSignal] != ModulePermissions.ReadWrite)
                {
                    _ReadOnly = true;
                }

            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
                // Closing on error avoids showing a module whose layer or data failed to load.
                this.Close();
            }
        }

        /// <summary>
        /// Restores window state and dock layout, syncs the signal grid to the selected PR, and
        /// only then listens for deletions.
        /// </summary>
        private void Form_Shown(object sender, EventArgs e)
        {
            try
            {
                // Binds the saved form state to this window before applying it.
                _Settings.ModuleFormState.BindTo(this);
                _Settings.ModuleFormState.Apply();

                // Creates the child forms; they need the data manager made in Form_Load.
                ApplySavedDockPanelState();

                // Fills the signal grid for the PR row chosen in Form_Load and sets the data
                // manager's current signal.
                GetSelectedPR();

                // Subscribed last so a deletion cannot trigger a full refresh before the grids are
                // ready.
                _TrafficSignalDataManager.TrafficSignalDeleted += _TrafficSignalDataManager_TrafficSignalDeleted;
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
            finally
            {
                // Cleared in finally so a failure above cannot leave SetCurrentModuleInfo skipping
                // PR selection for good.
                _Loading = false;
            }
        }

        /// <summary>
        /// Syncs both grids to the signal made current elsewhere: selects its PR row and then the
        /// signal row.
        /// </summary>
        private void _TrafficSignalDataManager_TrafficSignalSelectionChanged(Signal previousSignal)
        {
            try
            {
                // If selection is changed indirectly, it isn't directly by the mappoint SelectionChanged event
                // which has already handled updating the PR and signal grids
                if (HushHelper.IsKeyHushed(IGNORE_SELECTION_CHANGED))
                    return;

                // Nothing to sync when the current signal was cleared, as GetSelectedPR does when
                // no PR is selected.
                if (_TrafficSignalDataManager.CurrentTrafficSignalData == null)
                    return;

                // Builds a PR from the signal's PR and its name so SelectPRinGrid can find the
                // matching row in _PRs.
                SelectPRinGrid(new PR(_TrafficSignalDataManager.CurrentTrafficSignalData.PR, _TrafficSignalDataManager.CurrentTrafficSignalData.PR.Name));

                // Reads back the selected PR row; if SelectPRinGrid found no match, an earlier
                // selection or an empty collection is used here.
                var txt = (PR)_SelectedPRDataGridView.SelectedRows[0].DataBoundItem;
                GetSelectedTrafficSignalsOnPR(txt);
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
        }

        /// <summary>
        /// Same sync as the signal handler above, driven by the data manager's current location
        /// instead of its current signal.
        /// </summary>
        private void _TrafficSignalDataManager_LocationSelectionChanged(object sender, EventArgs e)
        {
            try
            {
                // If selection is changed indirectly, it isn't directly by the mappoint SelectionChanged event
                // which has already handled updating the PR and signal grids
                if (HushHelper.IsKeyHushed(IGNORE_SELECTION_CHANGED))
                    return;

                if (_TrafficSignalDataManager.CurrentLocation == null)
                    return;

                SelectPRinGrid(new PR(_TrafficSignalDataManager.CurrentLocation.PR, _TrafficSignalDataManager.CurrentLocation.PR.Name));

                var txt = (PR)_SelectedPRDataGridView.SelectedRows[0].DataBoundItem;
                GetSelectedTrafficSignalsOnPR(txt);
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
        }

        /// <summary>
        /// A deletion changes the layer's selection contents, so the full selection-changed refresh
        /// is rerun with no sender.
        /// </summary>
        private void _TrafficSignalDataManager_TrafficSignalDeleted(object sender, EventArgs e)
        {
            try
            {
                // Refresh everything that may be affected due to deletion of traffic signal
                this._TrafficSignalLayer_SelectionChanged(null, EventArgs.Empty);
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
        }

        /// <summary>
        /// A click on an already selected row or outside any row changes nothing; otherwise that PR
        /// becomes the only selection and its signals are loaded.
        /// </summary>
        private void _SelectedPRDataGridView_MouseDown(object sender, MouseEventArgs e)
        {
            try
            {
                // What row was clicked
                var hitTest = _SelectedPRDataGridView.HitTest(e.X, e.Y);
                // HitTest gives row index -1 for headers and empty space below the rows.
                if (hitTest.RowIndex == -1) return;

                // If clicking within existing selection do not change
                if (_SelectedPRDataGridView.Rows[hitTest.RowIndex].Selected) return;

                //If not, change it
                _SelectedPRDataGridView.ClearSelection();
                // MultiSelect is off in the designer, so this single row defines the PR read by
                // GetSelectedPR.
                _SelectedPRDataGridView.Rows[hitTest.RowIndex].Selected = true;
                GetSelectedPR();
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
        }

        /// <summary>
        /// Selects the clicked signal row; a click in column 0 (the Deselect image column) offers
        /// to remove the signal from the map selection, and a click on an already selected row
        /// flashes the signal on the map.
        /// </summary>
        private void _SelectedSignalDataGridView_MouseDown(object sender, MouseEventArgs e)
        {
            try
            {
                // If there is nothing in the list return
                if (_SelectedSignalDataGridView.SelectedRows.Count < 1) return;

                // What row was clicked
                var hitTest = _SelectedSignalDataGridView.HitTest(e.X, e.Y);
                // Ignores clicks on headers or below the last row.
                if (hitTest.RowIndex == -1) return;

                // Newly selected row or same row?
                bool newselected = false;

                // If clicking within existing selection do not change
                if (_SelectedSignalDataGridView.Rows[hitTest.RowIndex].Selected)
                    newselected = true;

                // If not, change it
                if (!newselected)
                {
                    // Selecting a different row loads that signal into the data manager before any
                    // deselect or flash uses its UID.
                    _SelectedSignalDataGridView.ClearSelection();
                    _SelectedSignalDataGridView.Rows[hitTest.RowIndex].Selected = true;
                    GetSelectedTrafficSignal();
                }

                // Column 0 is Deselect; saying Yes removes the current signal from the layer
                // selection, which raises SelectionChanged and rebuilds both grids.
                if (hitTest.ColumnIndex == 0 && hitTest.RowIndex > -1)  // Deselect a signal from the selection in the mappoint and lists
                {
                    // Asks first because removal changes the map selection and both lists.
                    if (MessageBox.Show(this, "Remove Traffic Signal from selection?", "Remove Selection", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                    {
                        _TrafficSignalLayer.DeselectShape(_TrafficSignalDataManager.CurrentTrafficSignalData.UID);
                    }
                }
                else if (newselected)
                    _TrafficSignalLayer.FlashShape(_TrafficSignalDataManager.CurrentTrafficSignalData.UID);
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
        }

        /// <summary>
        /// Passes the module form's print request on to this window's listeners.
        /// </summary>
        private void _TrafficSignalModuleForm_PrintSignalRequested(int signalID)
        {
            OnPrintSignalRequested(signalID);
        }

        /// <summary>
        /// Forces a fresh minimap snapshot and then asks listeners to edit the current signal's
        /// location.
        /// </summary>
        void _TrafficSignalModuleForm_EditTrafficSignalLocationRequested(object sender, TrafficSignalLocationEditEventArgs e)
        {
            // If its a new Traffic Signal Location and its pasted we want to make sure it gets a new snapshot of the minimap
            _TrafficSignalDataManager.MiniMapRebuildAll = true;
            // Uses the data manager's current signal, not the event arguments, to pick the
            // location ID.
            OnEditTrafficSignalLocationRequested(_TrafficSignalDataManager.CurrentTrafficSignalData.LocationID);
        }

        /// <summary>
        /// Copies the billable values of an updated signal into the signal grid's items instead of
        /// reloading the grid.
        /// </summary>
        private void _TrafficSignalModuleForm_SignalUpdated(UpdateTrafficSignalEventArgs e)
        {
            try
            {
                // Attempt to update the PR/COuntyMile grid items without repopulating the whole grid
                BindingList<SignalLocation> intsOnPR;
                // TryGetValue leaves intsOnPR null when the current PR has no list, which the
                // check below handles.
                _IntsOnPRs.TryGetValue(_CurrentPR, out intsOnPR);

                // Applies only when the update belongs to the PR shown now and the signal is
                // already in its list.
                if (_CurrentPR.Equals(e.Signal.PR) && intsOnPR != null && intsOnPR.Contains(e.Signal))
                {
                    // Handle other Traffic Signals on the same PR as CurrentTrafficSignalData (incase they were stacked over eachother)
                    foreach (var sl in _IntsOnPRs[_CurrentPR].Where(p => p.LocationID == e.Signal.LocationID))
                    {
                        // Every item with the same LocationID is updated, so stacked signals at
                        // one location show the same rate and kWh.
                        sl.BillableRate = e.Signal.BillableRate;
                        sl.BillableKWH = e.Signal.BillableKWH;

                    }
                }
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
        }

        /// <summary>
        /// Rebuilds both lists from the layer's selection, keeps the chosen PR where it still
        /// exists, and reloads the signal grid.
        /// </summary>
        private void _TrafficSignalLayer_SelectionChanged(object sender, EventArgs e)
        {
            try
            {
                // Recreates _PRs and _IntsOnPRs, so the grids must be rebound below to the new
                // lists.
                PopulatePRandSignalLists();
                // May move _CurrentPR to the PR of the last selected signal, which previousPR then
                // picks up.
                UpdateSelectedGrid_OnMapLayerSelectionChanged(sender, e);
                // Captured before the lambda so the re-selection uses the PR chosen after the map
                // selection changed.
                PR previousPR = _CurrentPR;

                // Grid updates run through DoOnUIThread so they happen on this form's UI thread.
                this.DoOnUIThread(
                    () =>
                    {
                        _SelectedPRDataGridView.DataSource = _PRs;
                        _SelectedPRDataGridView.ClearSelection();

                        // Example: with _PRs = [A, B] and previousPR = B, row 1 is selected; if B
                        // is gone the first row is used; with no PRs nothing is selected and
                        // GetSelectedPR clears the signal grid.
                        if (_PRs.Contains(previousPR))
                        {
                            SelectPRinGrid(previousPR);
                        }
                        else if (_PRs.Count > 0)
                        {
                            _SelectedPRDataGridView.Rows[0].Selected = true;
                        }

                        GetSelectedPR();
                    });
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
        }

        /// <summary>
        /// Undo reloads the custom fields, throwing away unsaved input there.
        /// </summary>
        private void UndoButton_Click(object sender, EventArgs e)
        {
            // Redo Custom Fields to clear out user inputs and revert to original values
            CustomFieldsForm.PopulateData();
        }

        /// <summary>
        /// After a location edit, clears the current signal and selects the same location again so
        /// the data manager and _CurrentPR reload from it.
        /// </summary>
        public void UpdateTrafficSignalAfterEditLocation()
        {
            // Repopulate signal selection/PR lists and re-select in these lists
            var id = _TrafficSignalDataManager.CurrentTrafficSignalData.LocationID;
            // Clearing first makes the next selection start from the location alone, not from
            // stale signal data.
            _TrafficSignalDataManager.CurrentTrafficSignalData = null;

            SetSelectedTrafficSignal(id);
        }

        /// <summary>
        /// Follows the view manager to its new view, which also moves the layer subscription.
        /// </summary>
        private void _ViewManager_CurrentViewChanged(object sender, EventArgs e)
        {
            try
            {
                CurrentView = _ViewManager.CurrentView;
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
        }

        /// <summary>
        /// Drops the disposed manager; the ViewManager setter unhooks its events and clears the
        /// view.
        /// </summary>
        private void _ViewManager_Disposed(object sender, EventArgs e)
        {
            try
            {
                ViewManager = null;
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
        }

        /// <summary>
        /// Passes the work order form's print request on to this window's listeners.
        /// </summary>
        private void _WorkOrderForm_PrintWorkOrderRequested(int workOrderID)
        {
            OnPrintWorkOrderRequested(workOrderID);
        }

        /// <summary>
        /// Disposes and resets every child form, then recreates them in a fixed layout: module form
        /// as the document, the others auto-hidden on the left or right.
        /// </summary>
        private void ApplyDefaultDockPanelState()
        {
            System.Diagnostics.Trace.WriteLine("Applying default Dock Panel state", typeof(TrafficSignalModuleDockParent).Name);

            // Ensure all module forms are disposed before we clear
            if (_MinimapForm != null)
                _MinimapForm.Dispose();
            // Setting null makes the next property read build a new form; for ModuleForm and
            // WorkOrderForm the setter also unhooks events from the old one.
            this.MinimapForm = null;

            if (_ModuleForm != null)
                _ModuleForm.Dispose();
            this.ModuleForm = null;

            if (_WorkOrderForm != null)
                _WorkOrderForm.Dispose();
            this.WorkOrderForm = null;

            if (_InspectionForm != null)
                _InspectionForm.Dispose();
            this.InspectionForm = null;
            
            if (_ParticipationAgencyForm != null)
                _ParticipationAgencyForm.Dispose();
            this.ParticipationAgencyForm = null;

            if (_DocsForm != null)
                _DocsForm.Dispose();
            this.DocsForm = null;

            if (_CustomFieldsForm != null)
                _CustomFieldsForm.Dispose();
            this.CustomFieldsForm = null;

            // Show all the forms (to show them, the form await a parent DockPanel)
            this.ModuleForm.Show(this._DockPanel);
            // Each property read here creates its form, because every field was cleared above.
            this.MinimapForm.Show(this._DockPanel, DockState.DockLeftAutoHide);
            this.WorkOrderForm.Show(this._DockPanel, DockState.DockRightAutoHide);
            this.ParticipationAgencyForm.Show(this._DockPanel, DockState.DockLeftAutoHide);
            this.InspectionForm.Show(this._DockPanel, DockState.DockLeftAutoHide);
            this.DocsForm.Show(this._DockPanel, DockState.DockRightAutoHide);
            this.CustomFieldsForm.Show(this._DockPanel, DockState.DockRightAutoHide);
        }

        /// <summary>
        /// Restores the saved dock layout; an empty setting, a load error or any missing child form
        /// gives the default layout and clears the saved XML.
        /// </summary>
        private void ApplySavedDockPanelState()
        {
            var dockpanelStateString = _Settings.DockPanelStateXML;

            // No saved layout on first use, or after a reset, so the default layout is built.
            if (string.IsNullOrEmpty(dockpanelStateString))
            {
                ApplyDefaultDockPanelState();
                return;
            }

            // This list will track all module forms we were told about
            // that we did not load, so we can create default layout for anything missing
            var loadedFormTypes = new List<Type>();

            // The callback maps each persisted name, the full type name, to the lazily created
            // form and records which ones appeared.
            DeserializeDockContent deserializeDockContent = new DeserializeDockContent(
                (persistString) =>
                {
                    if (persistString == typeof(TrafficSignalModuleForm).ToString())
                    {
                        loadedFormTypes.Add(typeof(TrafficSignalModuleForm));
                        return this.ModuleForm;
                    }
                    if (persistString == typeof(WorkOrderForm).ToString())
                    {
                        loadedFormTypes.Add(typeof(WorkOrderForm));
                        return this.WorkOrderForm;
                    }
                    if (persistString == typeof(InspectionForm).ToString())
                    {
                        loadedFormTypes.Add(typeof(InspectionForm));
                        return this.InspectionForm;
                    }
                    if (persistString == typeof(ParticipationAgencyForm).ToString())
                    {
                        loadedFormTypes.Add(typeof(ParticipationAgencyForm));
                        return this.ParticipationAgencyForm;
                    }
                    if (persistString == typeof(ModuleMinimapForm).ToString())
                    {
                        loadedFormTypes.Add(typeof(ModuleMinimapForm));
                        return this.MinimapForm;
                    }
                    if (persistString == typeof(DocsForm).ToString())
                    {
                        loadedFormTypes.Add(typeof(DocsForm));
                        return this.DocsForm;
                    }
                    if (persistString == typeof(CustomFieldsForm).ToString())
                    {
                        loadedFormTypes.Add(typeof(CustomFieldsForm));
                        return this.CustomFieldsForm;
                    }


                    // Unknown names return null, so no form is created for them.
                    return null;
                });

            try
            {
                System.Diagnostics.Trace.WriteLine("Applying saved dock panel state", typeof(TrafficSignalModuleDockParent).Name);

                // Per documentation for .LoadFromXml(), we need to pass in a Stream (TextReader/StreamReaderStringReader) for the LoadFromXml to work (cannot use a string)
                using (var ms = new System.IO.MemoryStream())
                {
                    // LoadFromXml takes a stream, so the text is written into memory as Unicode
                    // and the stream is rewound before reading.
                    using (var sw = new System.IO.StreamWriter(ms, System.Text.Encoding.Unicode))
                    {
                        sw.Write(dockpanelStateString);
                        sw.Flush();
                        // Without rewinding, LoadFromXml would start at the end of the stream and
                        // read nothing.
                        ms.Seek(0, System.IO.SeekOrigin.Begin);

                        // Calls the callback once for each saved content name.
                        this._DockPanel.LoadFromXml(ms, deserializeDockContent);
                    }
                }

                // Now check all module forms we have to see if we loaded any that were not saved, e.g., pin state?
                foreach (var dockFormType in new Type[] { typeof(TrafficSignalModuleForm), typeof(InspectionForm), typeof(ParticipationAgencyForm), typeof(ModuleMinimapForm), typeof(WorkOrderForm), typeof(DocsForm), typeof(CustomFieldsForm) })
                {
                    // Example: if the saved XML names six forms but not DocsForm, the check fails
                    // on that type, the saved state is cleared, and all seven forms are rebuilt in
                    // the default layout.
                    if (!loadedFormTypes.Contains(dockFormType))
                    {
                        System.Diagnostics.Trace.WriteLine("Reverting DockPanelState to default", typeof(TrafficSignalModuleDockParent).Name);

                        // Bad state saved?
                        _Settings.DockPanelStateXML = string.Empty;

                        // Create default state:
                        ApplyDefaultDockPanelState();

                        // One missing form is enough, because the default layout rebuilds every
                        // form.
                        break;
                    }
                }
            }
            catch (Exception ex)
            {
                System.Diagnostics.Trace.WriteLine("Swallowed exception (" + ex.GetType().Name + ") Loading Saved DockPanelState: " + ex.ToHumanReadableString(), typeof(TrafficSignalModuleDockParent).Name);

                // Bad state saved?
                _Settings.DockPanelStateXML = string.Empty;

                // Create default state:
                ApplyDefaultDockPanelState();
            }
        }

        /// <summary>
        /// Loads PR and signal rows for the layer's selected UIDs in one transaction: the UIDs go
        /// into temp table #foo, a stored procedure lists them, and _PRs and _IntsOnPRs are rebuilt
        /// from the result.
        /// </summary>
        private void PopulatePRandSignalLists()
        {
            DALBase.ExecuteDbTransaction(transaction =>
            {
                // #foo is a session-scoped temporary table; keeping all steps on this transaction
                // keeps it visible to the procedure call below.
                string createTemp = "Create Table #foo (Uid [int]) ";

                DAL.Inline.ExecuteNonQuery(transaction, createTemp);

                // Load from DataTable to singleton table
                using (DbDataAdapter dataAdapter = CoreUtils.GlobalUserInfo.ConnectionInfo.CreateDataAdapter())
                {
                    // Create a DataTable to hold UIDs
                    using (DataTable dataTable = new DataTable())
                    {
                        // Create select command
                        using (DbCommand selectCommand = transaction.CreateCommand())
                        {
                            // The select command only supplies the adapter's schema; Fill gives an
                            // empty table with a Uid column.
                            selectCommand.CommandType = CommandType.Text;
                            selectCommand.CommandText = "SELECT * FROM #foo";
                            dataAdapter.SelectCommand = selectCommand;
                        }

                        // Create insert command
                        using (DbCommand insertCommand = transaction.CreateCommand())
                        {
                            // Each new DataRow is sent through this insert, with @uid taken from
                            // the row's Uid column.
                            insertCommand.CommandType = CommandType.Text;
                            insertCommand.CommandText = "INSERT INTO #foo (Uid) VALUES (@uid)";

                            IDbDataParameter parameterMax = insertCommand.AddParameter("@uid", DbType.Int32);
                            parameterMax.SourceColumn = "Uid";

                            dataAdapter.InsertCommand = insertCommand;
                        }

                        // Populate the DataTable
                        dataAdapter.Fill(dataTable);

                        // Fill the DataTable with the UIDs
                        foreach (int item in _TrafficSignalLayer.SelectedUIDs)
                        {
                            // Rows are added in Added state, so Update below inserts each of them.
                            DataRow row = dataTable.NewRow();
                            row["Uid"] = item;
                            dataTable.Rows.Add(row);
                        }

                        // Update the database to contain the data in the DataTable
                        dataAdapter.InsertCommand.UpdatedRowSource = UpdateRowSource.None;
                        // UpdatedRowSource None allows batching, and a batch size of 0 lets the
                        // adapter send the largest batch it can.
                        dataAdapter.UpdateBatchSize = 0;
                        dataAdapter.Update(dataTable);
                    }
                }

                // Fresh collections each time, so grids bound to the old lists must be rebound by
                // the caller.
                _PRs = new BindingList<PR>();
                _IntsOnPRs = new Dictionary<PR, BindingList<SignalLocation>>();
                PR currentPR = null;
                BindingList<SignalLocation> currentPRSignals = null;

                // The procedure's rows supply PRNo, FullName and LocationID for each selected
                // signal.
                using (var spDt = DAL.Procs.GetDataTable(transaction, "SIGNAL_ListSelectedSignals"))
                {
                    foreach (var spRow in spDt.Rows.Cast<DataRow>())
                    {
                        var PrNo = (int)spRow["PRNo"];
                        var PrName = spRow["FullName"].ToSafeString();
                        var locationID = (int)spRow["LocationID"];

                        // Uses the PR conversion from an int; currentPR changes only when an
                        // unseen PR number arrives, so each row is added to the list of the most
                        // recently created PR.
                        if (!_PRs.Contains(PrNo))
                        {
                            currentPR = new PR(PrNo, PrName);
                            _PRs.Add(currentPR);
                        }

                        // Makes one signal list per PR, created alongside the PR entry.
                        if (!_IntsOnPRs.ContainsKey(currentPR))
                        {
                            currentPRSignals = new BindingList<SignalLocation>();
                            _IntsOnPRs.Add(currentPR, currentPRSignals);
                        }

                        // The location object is added to the list and also serves as the data
                        // manager's first location.
                        SignalLocation tempSignalLocData = new SignalLocation(locationID);

                        // New form here instead of initialize component so it isn't
                        // created twice in constructor

                        if (_TrafficSignalDataManager == null)
                        {
                            // Only the first row read creates the data manager; later rows just
                            // fill lists, and an empty selection leaves it unset.
                            _TrafficSignalDataManager = new TrafficSignalDataManager(tempSignalLocData, _ModuleManager);
                            // Set Traffic Signal (not location) in Data Manager on load of module
                            var signalID = GetSignalByLocation(locationID, transaction);
                           
                            {
                                // GetSignalByLocation returns -1 when the location has no signal,
                                // and then no current signal is set.
                                if (signalID > 0)
                                {
                                    _TrafficSignalDataManager.CurrentTrafficSignalData = new Signal(signalID, locationID);
                                }
                            }

                            // Subscribed only when the manager is created here, so there is one
                            // subscription for each manager instance.
                            _TrafficSignalDataManager.LocationSelectionChanged += _TrafficSignalDataManager_LocationSelectionChanged;
                        }

                        // currentPRSignals is the list of the PR set above.
                        currentPRSignals.Add(tempSignalLocData);
                    }
                }
            }, CoreUtils.GlobalUserInfo.ConnectionInfo);
        }

        /// <summary>
        /// Returns the first signal ID for a location, or -1 when there is none; the optional
        /// transaction is passed on so calls within PopulatePRandSignalLists stay on its
        /// transaction.
        /// </summary>
        private int GetSignalByLocation(int signallocID, DbTransaction outerTransaction = null)
        {
            int signalID = -1;

            DALBase.ExecuteDbTransaction(transaction =>
            {
                // A @WOItemID of 0 is passed together with the location ID.
                using (var dt = DAL.Procs.GetDataTable(transaction, "SIGNAL_GetSignalListByLocation", "@LocationID", signallocID, "@WOItemID", 0))
                {
                    if (dt.Rows.Count > 0)
                    {
                        DataRow tempRow = dt.Rows[0];
                        // Parsed from text, so any column type that prints as an integer is
                        // accepted.
                        signalID = int.Parse(tempRow["SignalID"].ToString());
                    }
                }
            }, 
            
            CoreUtils.GlobalUserInfo.ConnectionInfo, outerTransaction);

            return signalID;
        }

        /// <summary>
        /// Loads the signal grid for the selected PR row; with no selection it blanks the grid and
        /// clears the current signal under the hush key.
        /// </summary>
        private void GetSelectedPR()
        {

            // Happens when _PRs is empty, such as after the map selection is cleared.
            if (_SelectedPRDataGridView.SelectedRows.Count < 1)
            {
                _SelectedSignalLabel.Text = "No selected traffic siganls";
                _SelectedSignalDataGridView.DataSource = null;
                
                // Cleanup our data manager
                using (new HushHelper(IGNORE_SELECTION_CHANGED))
                    _TrafficSignalDataManager.CurrentTrafficSignalData = null;

                // The hush keeps the data manager's selection handlers from reselecting rows while
                // the signal is cleared.
                return;
            }

            // MultiSelect is off, so the first selected row is the only one.
            var currentDatagridviewRow = (PR)_SelectedPRDataGridView.SelectedRows[0].DataBoundItem;

            new PRDetails(currentDatagridviewRow.PRNo, currentDatagridviewRow.Name);

            // New Label
            _SelectedSignalLabel.Text = ("Selected Traffic Signals on " + currentDatagridviewRow.Name);

            // New Location Grid
            GetSelectedTrafficSignalsOnPR(currentDatagridviewRow);
        }

        /// <summary>
        /// Moves the selected signal row into the data manager: the first call may create the
        /// manager, later calls set location and signal under the hush key.
        /// </summary>
        private void GetSelectedTrafficSignal()
        {
            if (_SelectedSignalDataGridView.SelectedRows.Count < 1)
                return;

            DataGridViewRow datasource = _SelectedSignalDataGridView.SelectedRows[0];
            var signalLoc = (SignalLocation)datasource.DataBoundItem;

            // Populate TrafficSignalDataManager with selected traffic signal data
            if (_TrafficSignalDataManager == null)
            {
                // Creating it here hooks location changes once, as PopulatePRandSignalLists does.
                _TrafficSignalDataManager = new TrafficSignalDataManager(signalLoc, _ModuleManager);
                _TrafficSignalDataManager.LocationSelectionChanged += _TrafficSignalDataManager_LocationSelectionChanged;
            }
            else
            {
                using (new HushHelper(IGNORE_SELECTION_CHANGED))
                {
                    _TrafficSignalDataManager.CurrentLocation = signalLoc;

                    // This assumes the signal is untouched (will be pasted since no data changed)
                    // Calculate signal from location, otherwise it is lost during TrafficSignalModuleManager.CreateTrafficSignalData()
                    int locationID = (int)datasource.Cells[4].Value;

                    // Cell 4 is the hidden LocationID column (Deselect 0, Milepoint 1,
                    // IntersectionName 2, ReferenceMiles 3), so reordering the designer columns
                    // breaks this lookup.
                    var signal = new Signal(GetSignalByLocation(locationID), locationID);
                    _TrafficSignalDataManager.CurrentTrafficSignalData = signal;
                }
            }
        }

        /// <summary>
        /// Shows the PR's signals and reselects the current signal if it is on this PR, else the
        /// first row, then loads that row into the data manager.
        /// </summary>
        private void GetSelectedTrafficSignalsOnPR(PR pr)
        {
            Signal currentSignal = null;
            if (_TrafficSignalDataManager != null)
            {
                if (_TrafficSignalDataManager.CurrentTrafficSignalData != null)
                {
                    currentSignal = _TrafficSignalDataManager.CurrentTrafficSignalData;
                }
            }

            // PRs missing from _IntsOnPRs leave both the grid and _CurrentPR as they were.
            if (_IntsOnPRs.ContainsKey(pr))
            {
                _CurrentPR = pr;
                _SelectedSignalDataGridView.DataSource = _IntsOnPRs[pr];
                _SelectedSignalDataGridView.ClearSelection();
                // Example: current signal at index 2 of the list selects row 2 and scrolls it into
                // view; if it is not on this PR, row 0 is selected instead.
                if (currentSignal != null && _IntsOnPRs[pr].Contains(currentSignal))
                {
                    int test = _IntsOnPRs[pr].IndexOf(currentSignal);
                    _SelectedSignalDataGridView.Rows[test].Selected = true;
                    if (!_SelectedSignalDataGridView.Rows[test].Displayed)
                        _SelectedSignalDataGridView.FirstDisplayedScrollingRowIndex = _SelectedSignalDataGridView.Rows[test].Index;
                }
                else if (_IntsOnPRs[pr].Count > 0)
                {
                    _SelectedSignalDataGridView.Rows[0].Selected = true;
                }
                // Runs even when the list is empty; GetSelectedTrafficSignal then returns at once.
                GetSelectedTrafficSignal();
            }

        }

        /// <summary>
        /// Reloads the lists and swaps the data manager's current location for the freshly loaded
        /// object at the current signal's position on _CurrentPR.
        /// </summary>
        public void RefreshSelectionData()
        {
            PopulatePRandSignalLists();
            // Relies on _CurrentPR still being a key in the rebuilt dictionary and on the current
            // signal still being in its list.
            int index = _IntsOnPRs[_CurrentPR].IndexOf(_TrafficSignalDataManager.CurrentTrafficSignalData);
            _TrafficSignalDataManager.CurrentLocation = _IntsOnPRs[_CurrentPR][index];
        }

        /// <summary>
        /// Selects the feature given by the host and, after start-up, its PR row and signals; the
        /// minimap is told to rebuild first.
        /// </summary>
        public void SetCurrentModuleInfo(ModuleInfo info)
        {
            if (_TrafficSignalDataManager != null)
                _TrafficSignalDataManager.MiniMapRebuildAll = true;
            this.SetSelectedTrafficSignal(info.FeatureID);

            // During loading Form_Load selects the PR itself, so only a later call selects it
            // here.
            if (info.PRNo > 0 && !_Loading)
            {
                // Converts the PR number to a PR so SelectPRinGrid can find the row.
                var pr = (PR)info.PRNo;
                SelectPRinGrid(pr);
                GetSelectedPR();
            }
        }

        /// <summary>
        /// A location ID of 0 means no feature, and nothing is selected.
        /// </summary>
        private void SetSelectedTrafficSignal(int locID)
        {
            if (locID == 0) return;

            SignalLocation tempSignalLoc = new SignalLocation(locID);

            SetSelectedTrafficSignal(tempSignalLoc);
        }

        /// <summary>
        /// Sets the data manager's location without firing the grid sync, then sets _CurrentPR from
        /// the signal the manager now holds.
        /// </summary>
        private void SetSelectedTrafficSignal(SignalLocation signalLoc)
        {
            if (_TrafficSignalDataManager == null)
            {
                _TrafficSignalDataManager = new TrafficSignalDataManager(signalLoc, _ModuleManager);
            }
            else
            {
                using (new HushHelper(IGNORE_SELECTION_CHANGED))
                {
                    _TrafficSignalDataManager.CurrentLocation = signalLoc;
                }
            }

            // Needs a current signal after the location change; CurrentTrafficSignalData must not
            // be null here.
            _CurrentPR = new PR(_TrafficSignalDataManager.CurrentTrafficSignalData.PR, _TrafficSignalDataManager.CurrentTrafficSignalData.PR.Name);
        }

        /// <summary>
        /// Selects the PR's row and scrolls to it if it is off screen; PRs not in _PRs are ignored.
        /// </summary>
        private void SelectPRinGrid(PR pr)
        {
            // The row index equals the list index because the PR grid is bound straight to _PRs.
            int prIdx = _PRs.IndexOf(pr);
            if (prIdx == -1)
                return;

            _SelectedPRDataGridView.Rows[prIdx].Selected = true;
            if (!_SelectedPRDataGridView.Rows[prIdx].Displayed)
                _SelectedPRDataGridView.FirstDisplayedScrollingRowIndex = _SelectedPRDataGridView.Rows[prIdx].Index;
        }

        #region IModuleDockParent Members

        /// <summary>
        /// Fixed module type reported to the host through IModuleDockParent.
        /// </summary>
        public RoadsoftModuleType Module
        {
            get { return RoadsoftModuleType.TrafficSignal; }
        }

        #endregion

        /// <summary>
        /// Records whether the window is floating; DockAreas allows only Float and Document, and
        /// other transient states are ignored.
        /// </summary>
        private void TrafficSignalModuleDockParent_DockStateChanged(object sender, EventArgs e)
        {
            IModuleDockParent dockParent = sender as IModuleDockParent;
            if (dockParent.DockState == DockState.Float || dockParent.DockState == DockState.Document)
                _Settings.FormStateIsFloating = (dockParent.DockState == DockState.Float);
        }

        

        /// <summary>
        /// Sets _CurrentPR to the PR of the last selected UID on the layer when that PR is in _PRs;
        /// otherwise _CurrentPR is unchanged.
        /// </summary>
        public void UpdateSelectedGrid_OnMapLayerSelectionChanged(object sender, EventArgs e)
        {
            // With no PRs there is nothing to match, so _CurrentPR keeps its value.
            if (_PRs.Count == 0)
                return;

            //Context MenuUpdate
            //Pulls the Last selected signal location as reference
            List<int> tempSelectedUIDList = _TrafficSignalLayer.SelectedUIDs.ToList();

            // The last UID in the layer's order is taken as the most recent selection.
            if (tempSelectedUIDList.Count > 0)
            {
                string selectCmd =
                    @"SELECT PRNo
                           FROM dbo.SIGNAL_Location
                           WHERE ID = @ID";

                // UIDs are layer shape IDs, so GetIDForUID turns the UID into a location ID before
                // the PRNo lookup.
                DataTable dt = DAL.Inline.GetDataTable(CoreUtils.GlobalUserInfo.ConnectionInfo, selectCmd, "@ID", _TrafficSignalLayer.GetIDForUID(tempSelectedUIDList.Last()));

                if (dt.Rows.Count > 0)
                {
                    // Example: if the last UID maps to a location on PR 305 and _PRs holds 120 and
                    // 305, _CurrentPR becomes the 305 entry.
                    foreach (PR pr in _PRs)
                        if (pr.PRNo == (int)dt.Rows[0][0])
                        {
                            _CurrentPR = pr;
                            
                            break;
                        }
                }
            }
        }

        #endregion Methods
        #endregion Public
        
        /// <summary>
        /// Releases designer components, layer and data manager hooks and the child forms, each
        /// step in its own try so one failure does not stop the rest.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Designer components are released before the hand-managed resources below.
                if (components != null) { components.Dispose(); }

                // Unhooked so the layer, which outlives this form, no longer calls into it.
                if (_TrafficSignalLayer != null)
                    _TrafficSignalLayer.SelectionChanged -= _TrafficSignalLayer_SelectionChanged;
                try
                {
                    if (_TrafficSignalDataManager != null)
                    {
                        _TrafficSignalDataManager = null;
                    }
                }
                catch (Exception ex)
                {
                    System.Diagnostics.Trace.WriteLine("Swallowed exception (" + ex.GetType().Name + ") Unhooking TrafficSignalDataManager events: " + ex.ToString(), typeof(TrafficSignalModuleDockParent).Name);
                }
                try
                {
                    if (_TrafficSignalDataManager != null)
                    {
                        _TrafficSignalDataManager.LocationSelectionChanged -= _TrafficSignalDataManager_LocationSelectionChanged;
                    }
                }
                catch (Exception ex)
                {
                    System.Diagnostics.Trace.WriteLine("Swallowed exception (" + ex.GetType().Name + ") Unhooking SignDataManager.SupportSelectionChanged: " + ex.ToString(), typeof(TrafficSignalModuleDockParent).Name);
                }

                try
                {
                    // Each child form is disposed and its property reset so later reads would
                    // build a new form instead of using a disposed one.
                    if (_CustomFieldsForm != null)
                    {
                        _CustomFieldsForm.Dispose();
                    }
                    this.CustomFieldsForm = null;
                }
                catch (Exception ex)
                {
                    System.Diagnostics.Trace.WriteLine("Swallowed exception (" + ex.GetType().Name + ") trying to close/dispose the CustomFieldsForm: " + ex.ToHumanReadableString(), typeof(TrafficSignalModuleDockParent).Name);
                }
                try
                {
                    if (_DocsForm != null)
                    {
                        _DocsForm.Dispose();
                    }
                    this.DocsForm = null;
                }
                catch (Exception ex)
                {
                    System.Diagnostics.Trace.WriteLine("Swallowed exception (" + ex.GetType().Name + ") trying to close/dispose the DocsForm: " + ex.ToHumanReadableString(), typeof(TrafficSignalModuleDockParent).Name);
                }
                try
                {
                    if (_ModuleForm != null)
                    {
                        _ModuleForm.Dispose();
                    }
                    this.ModuleForm = null;
                }
                catch (Exception ex)
                {
                    System.Diagnostics.Trace.WriteLine("Swallowed exception (" + ex.GetType().Name + ") trying to close/dispose the ModuleForm: " + ex.ToHumanReadableString(), typeof(TrafficSignalModuleDockParent).Name);
                }
                try
                {
                    if (_ParticipationAgencyForm != null)
                    {
                        _ParticipationAgencyForm.Dispose();
                    }
                    this.ParticipationAgencyForm = null;
                }
                catch (Exception ex)
                {
                    System.Diagnostics.Trace.WriteLine("Swallowed exception (" + ex.GetType().Name + ") trying to close/dispose the ParticipationAgencyForm: " + ex.ToHumanReadableString(), typeof(TrafficSignalModuleDockParent).Name);
                }
                try
                {
                    // Through the property, so view manager and view events are unhooked.
                    this.ViewManager = null;
                }
                catch (Exception ex)
                {
                    System.Diagnostics.Trace.WriteLine("Swallowed exception (" + ex.GetType().Name + ") trying to close/dispose the ViewManager: " + ex.ToHumanReadableString(), typeof(TrafficSignalModuleDockParent).Name);
                }
            }
            // Always runs, so the base form releases its own resources whether or not disposing is
            // true.
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Designer layout: a two-column table at the top with the PR grid on the left and the
        /// signal grid on the right, a dock panel filling the rest, and handlers for mouse, load,
        /// shown, closing, closed and dock-state events.
        /// </summary>
        private void InitializeComponent()
        {
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            WeifenLuo.WinFormsUI.Docking.DockPanelSkin dockPanelSkin3 = new WeifenLuo.WinFormsUI.Docking.DockPanelSkin();
            WeifenLuo.WinFormsUI.Docking.AutoHideStripSkin autoHideStripSkin3 = new WeifenLuo.WinFormsUI.Docking.AutoHideStripSkin();
            WeifenLuo.WinFormsUI.Docking.DockPanelGradient dockPanelGradient3 = new WeifenLuo.WinFormsUI.Docking.DockPanelGradient();
            WeifenLuo.WinFormsUI.Docking.TabGradient tabGradient5 = new WeifenLuo.WinFormsUI.Docking.TabGradient();
            WeifenLuo.WinFormsUI.Docking.DockPaneStripSkin dockPaneStripSkin3 = new WeifenLuo.WinFormsUI.Docking.DockPaneStripSkin();
            WeifenLuo.WinFormsUI.Docking.DockPaneStripGradient dockPaneStripGradient5 = new WeifenLuo.WinFormsUI.Docking.DockPaneStripGradient();
            WeifenLuo.WinFormsUI.Docking.TabGradient tabGradient6 = new WeifenLuo.WinFormsUI.Docking.TabGradient();
            WeifenLuo.WinFormsUI.Docking.DockPanelGradient dockPanelGradient4 = new WeifenLuo.WinFormsUI.Docking.DockPanelGradient();
            WeifenLuo.WinFormsUI.Docking.TabGradient tabGradient7 = new WeifenLuo.WinFormsUI.Docking.TabGradient();
            WeifenLuo.WinFormsUI.Docking.DockPaneStripToolWindowGradient dockPaneStripToolWindowGradient3 = new WeifenLuo.WinFormsUI.Docking.DockPaneStripToolWindowGradient();
            WeifenLuo.WinFormsUI.Docking.TabGradient tabGradient8 = new WeifenLuo.WinFormsUI.Docking.TabGradient();
            WeifenLuo.WinFormsUI.Docking.TabGradient tabGradient9 = new WeifenLuo.WinFormsUI.Docking.TabGradient();
            WeifenLuo.WinFormsUI.Docking.DockPanelGradient dockPanelGradient5 = new WeifenLuo.WinFormsUI.Docking.DockPanelGradient();
            WeifenLuo.WinFormsUI.Docking.TabGradient tabGradient10 = new WeifenLuo.WinFormsUI.Docking.TabGradient();
            WeifenLuo.WinFormsUI.Docking.TabGradient tabGradient11 = new WeifenLuo.WinFormsUI.Docking.TabGradient();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TrafficSignalModuleDockParent));
            this._SignalTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this._SelectedSignalLabel = new System.Windows.Forms.Label();
            this._SelectedPRsLabel = new System.Windows.Forms.Label();
            this._SelectedPRDataGridView = new System.Windows.Forms.DataGridView();
            this.PRNo = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.RoadName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this._SelectedSignalDataGridView = new System.Windows.Forms.DataGridView();
            this._DockPanel = new WeifenLuo.WinFormsUI.Docking.DockPanel();
            this.dataGridViewTextBoxColumn1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn3 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn4 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn5 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn6 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn7 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn8 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Deselect = new System.Windows.Forms.DataGridViewImageColumn();
            this.Milepoint = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.IntersectionName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ReferenceMiles = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.LocationID = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.BillableKWH = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.BillableRate = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this._SignalTableLayoutPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._SelectedPRDataGridView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._SelectedSignalDataGridView)).BeginInit();
            this.SuspendLayout();
            // 
            // _SignalTableLayoutPanel
            // 
            this._SignalTableLayoutPanel.ColumnCount = 2;
            this._SignalTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this._SignalTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this._SignalTableLayoutPanel.Controls.Add(this._SelectedSignalLabel, 1, 0);
            this._SignalTableLayoutPanel.Controls.Add(this._SelectedPRsLabel, 0, 0);
            this._SignalTableLayoutPanel.Controls.Add(this._SelectedPRDataGridView, 0, 1);
            this._SignalTableLayoutPanel.Controls.Add(this._SelectedSignalDataGridView, 1, 1);
            this._SignalTableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Top;
            this._SignalTableLayoutPanel.Location = new System.Drawing.Point(0, 0);
            this._SignalTableLayoutPanel.Name = "_SignalTableLayoutPanel";
            this._SignalTableLayoutPanel.RowCount = 3;
            this._SignalTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._SignalTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._SignalTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this._SignalTableLayoutPanel.Size = new System.Drawing.Size(776, 177);
            this._SignalTableLayoutPanel.TabIndex = 28;
            // 
            // _SelectedSignalLabel
            // 
            this._SelectedSignalLabel.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this._SelectedSignalLabel.AutoSize = true;
            this._SelectedSignalLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._SelectedSignalLabel.Location = new System.Drawing.Point(233, 0);
            this._SelectedSignalLabel.Margin = new System.Windows.Forms.Padding(0);
            this._SelectedSignalLabel.Name = "_SelectedSignalLabel";
            this._SelectedSignalLabel.Size = new System.Drawing.Size(182, 13);
            this._SelectedSignalLabel.TabIndex = 33;
            this._SelectedSignalLabel.Text = "Selected Traffic Signals on PR";
            this._SelectedSignalLabel.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            // 
            // _SelectedPRsLabel
            // 
            this._SelectedPRsLabel.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this._SelectedPRsLabel.AutoSize = true;
            this._SelectedPRsLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._SelectedPRsLabel.Location = new System.Drawing.Point(0, 0);
            this._SelectedPRsLabel.Margin = new System.Windows.Forms.Padding(0);
            this._SelectedPRsLabel.Name = "_SelectedPRsLabel";
            this._SelectedPRsLabel.Size = new System.Drawing.Size(210, 13);
            this._SelectedPRsLabel.TabIndex = 32;
            this._SelectedPRsLabel.Text = "Roads with Selected Traffic Signals";
            this._SelectedPRsLabel.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            // 
            // _SelectedPRDataGridView
            // 
            this._SelectedPRDataGridView.AllowUserToAddRows = false;
            this._SelectedPRDataGridView.AllowUserToDeleteRows = false;
            this._SelectedPRDataGridView.AllowUserToResizeColumns = false;
            this._SelectedPRDataGridView.AllowUserToResizeRows = false;
            this._SelectedPRDataGridView.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.DisplayedCells;
            this._SelectedPRDataGridView.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.DisplayedCells;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this._SelectedPRDataGridView.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this._SelectedPRDataGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this._SelectedPRDataGridView.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.PRNo,
            this.RoadName});
            this._SelectedPRDataGridView.Dock = System.Windows.Forms.DockStyle.Fill;
            this._SelectedPRDataGridView.Location = new System.Drawing.Point(3, 16);
            this._SelectedPRDataGridView.MultiSelect = false;
            this._SelectedPRDataGridView.Name = "_SelectedPRDataGridView";
            this._SelectedPRDataGridView.ReadOnly = true;
            this._SelectedPRDataGridView.RowHeadersVisible = false;
            this._SelectedPRDataGridView.RowHeadersWidth = 35;
            this._SelectedPRDataGridView.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this._SelectedPRDataGridView.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this._SelectedPRDataGridView.ShowEditingIcon = false;
            this._SelectedPRDataGridView.Size = new System.Drawing.Size(227, 160);
            this._SelectedPRDataGridView.TabIndex = 30;
            this._SelectedPRDataGridView.MouseDown += new System.Windows.Forms.MouseEventHandler(this._SelectedPRDataGridView_MouseDown);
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
            this.RoadName.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.RoadName.DataPropertyName = "Name";
            this.RoadName.HeaderText = "Road Name";
            this.RoadName.Name = "RoadName";
            this.RoadName.ReadOnly = true;
            // 
            // _SelectedSignalDataGridView
            // 
            this._SelectedSignalDataGridView.AllowUserToAddRows = false;
            this._SelectedSignalDataGridView.AllowUserToDeleteRows = false;
            this._SelectedSignalDataGridView.AllowUserToResizeColumns = false;
            this._SelectedSignalDataGridView.AllowUserToResizeRows = false;
            this._SelectedSignalDataGridView.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.DisplayedCells;
            this._SelectedSignalDataGridView.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.DisplayedCells;
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this._SelectedSignalDataGridView.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle2;
            this._SelectedSignalDataGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this._SelectedSignalDataGridView.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Deselect,
            this.Milepoint,
            this.IntersectionName,
            this.ReferenceMiles,
            this.LocationID,
            this.BillableKWH,
            this.BillableRate});
            this._SelectedSignalDataGridView.Dock = System.Windows.Forms.DockStyle.Fill;
            this._SelectedSignalDataGridView.Location = new System.Drawing.Point(236, 16);
            this._SelectedSignalDataGridView.MultiSelect = false;
            this._SelectedSignalDataGridView.Name = "_SelectedSignalDataGridView";
            this._SelectedSignalDataGridView.ReadOnly = true;
            this._SelectedSignalDataGridView.RowHeadersWidth = 21;
            this._SelectedSignalDataGridView.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            this._SelectedSignalDataGridView.RowTemplate.Height = 21;
            this._SelectedSignalDataGridView.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this._SelectedSignalDataGridView.Size = new System.Drawing.Size(537, 160);
            this._SelectedSignalDataGridView.TabIndex = 26;
            this._SelectedSignalDataGridView.MouseDown += new System.Windows.Forms.MouseEventHandler(this._SelectedSignalDataGridView_MouseDown);
            // 
            // _DockPanel
            // 
            this._DockPanel.AutoSize = true;
            this._DockPanel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._DockPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this._DockPanel.DockBackColor = System.Drawing.SystemColors.Control;
            this._DockPanel.DockLeftPortion = 0.45D;
            this._DockPanel.DockRightPortion = 0.45D;
            this._DockPanel.DocumentStyle = WeifenLuo.WinFormsUI.Docking.DocumentStyle.DockingSdi;
            this._DockPanel.Location = new System.Drawing.Point(0, 177);
            this._DockPanel.Name = "_DockPanel";
            this._DockPanel.Size = new System.Drawing.Size(776, 384);
            dockPanelGradient3.EndColor = System.Drawing.SystemColors.ControlLight;
            dockPanelGradient3.StartColor = System.Drawing.SystemColors.ControlLight;
            autoHideStripSkin3.DockStripGradient = dockPanelGradient3;
            tabGradient5.EndColor = System.Drawing.SystemColors.Control;
            tabGradient5.StartColor = System.Drawing.SystemColors.Control;
            tabGradient5.TextColor = System.Drawing.SystemColors.ControlDarkDark;
            autoHideStripSkin3.TabGradient = tabGradient5;
            autoHideStripSkin3.TextFont = new System.Drawing.Font("Segoe UI", 9F);
            dockPanelSkin3.AutoHideStripSkin = autoHideStripSkin3;
            tabGradient6.EndColor = System.Drawing.SystemColors.ControlLightLight;
            tabGradient6.StartColor = System.Drawing.SystemColors.ControlLightLight;
            tabGradient6.TextColor = System.Drawing.SystemColors.ControlText;
            dockPaneStripGradient5.ActiveTabGradient = tabGradient6;
            dockPanelGradient4.EndColor = System.Drawing.SystemColors.Control;
            dockPanelGradient4.StartColor = System.Drawing.SystemColors.Control;
            dockPaneStripGradient5.DockStripGradient = dockPanelGradient4;
            tabGradient7.EndColor = System.Drawing.SystemColors.ControlLight;
            tabGradient7.StartColor = System.Drawing.SystemColors.ControlLight;
            tabGradient7.TextColor = System.Drawing.SystemColors.ControlText;
            dockPaneStripGradient5.InactiveTabGradient = tabGradient7;
            dockPaneStripSkin3.DocumentGradient = dockPaneStripGradient5;
            dockPaneStripSkin3.TextFont = new System.Drawing.Font("Segoe UI", 9F);
            tabGradient8.EndColor = System.Drawing.SystemColors.ActiveCaption;
            tabGradient8.LinearGradientMode = System.Drawing.Drawing2D.LinearGradientMode.Vertical;
            tabGradient8.StartColor = System.Drawing.SystemColors.GradientActiveCaption;
            tabGradient8.TextColor = System.Drawing.SystemColors.ActiveCaptionText;
            dockPaneStripToolWindowGradient3.ActiveCaptionGradient = tabGradient8;
            tabGradient9.EndColor = System.Drawing.SystemColors.Control;
            tabGradient9.StartColor = System.Drawing.SystemColors.Control;
            tabGradient9.TextColor = System.Drawing.SystemColors.ControlText;
            dockPaneStripToolWindowGradient3.ActiveTabGradient = tabGradient9;
            dockPanelGradient5.EndColor = System.Drawing.SystemColors.ControlLight;
            dockPanelGradient5.StartColor = System.Drawing.SystemColors.ControlLight;
            dockPaneStripToolWindowGradient3.DockStripGradient = dockPanelGradient5;
            tabGradient10.EndColor = System.Drawing.SystemColors.GradientInactiveCaption;
            tabGradient10.LinearGradientMode = System.Drawing.Drawing2D.LinearGradientMode.Vertical;
            tabGradient10.StartColor = System.Drawing.SystemColors.GradientInactiveCaption;
            tabGradient10.TextColor = System.Drawing.SystemColors.ControlText;
            dockPaneStripToolWindowGradient3.InactiveCaptionGradient = tabGradient10;
            tabGradient11.EndColor = System.Drawing.Color.Transparent;
            tabGradient11.StartColor = System.Drawing.Color.Transparent;
            tabGradient11.TextColor = System.Drawing.SystemColors.ControlDarkDark;
            dockPaneStripToolWindowGradient3.InactiveTabGradient = tabGradient11;
            dockPaneStripSkin3.ToolWindowGradient = dockPaneStripToolWindowGradient3;
            dockPanelSkin3.DockPaneStripSkin = dockPaneStripSkin3;
            this._DockPanel.TabIndex = 1;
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
            this.dataGridViewTextBoxColumn3.FillWeight = 95F;
            this.dataGridViewTextBoxColumn3.HeaderText = "Milepoint";
            this.dataGridViewTextBoxColumn3.Name = "dataGridViewTextBoxColumn3";
            this.dataGridViewTextBoxColumn3.ReadOnly = true;
            this.dataGridViewTextBoxColumn3.Width = 55;
            // 
            // dataGridViewTextBoxColumn4
            // 
            this.dataGridViewTextBoxColumn4.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.dataGridViewTextBoxColumn4.DataPropertyName = "IntersectionName";
            this.dataGridViewTextBoxColumn4.FillWeight = 4F;
            this.dataGridViewTextBoxColumn4.HeaderText = "Intersection Name";
            this.dataGridViewTextBoxColumn4.MinimumWidth = 10;
            this.dataGridViewTextBoxColumn4.Name = "dataGridViewTextBoxColumn4";
            this.dataGridViewTextBoxColumn4.ReadOnly = true;
            this.dataGridViewTextBoxColumn4.Width = 220;
            // 
            // dataGridViewTextBoxColumn5
            // 
            this.dataGridViewTextBoxColumn5.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.dataGridViewTextBoxColumn5.DataPropertyName = "BillableRate";
            this.dataGridViewTextBoxColumn5.FillWeight = 5F;
            this.dataGridViewTextBoxColumn5.HeaderText = "Flat Rate";
            this.dataGridViewTextBoxColumn5.MinimumWidth = 10;
            this.dataGridViewTextBoxColumn5.Name = "dataGridViewTextBoxColumn5";
            this.dataGridViewTextBoxColumn5.ReadOnly = true;
            this.dataGridViewTextBoxColumn5.Width = 80;
            // 
            // dataGridViewTextBoxColumn6
            // 
            this.dataGridViewTextBoxColumn6.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.dataGridViewTextBoxColumn6.DataPropertyName = "BillableKWH";
            this.dataGridViewTextBoxColumn6.FillWeight = 5F;
            this.dataGridViewTextBoxColumn6.HeaderText = "Wattage";
            this.dataGridViewTextBoxColumn6.Name = "dataGridViewTextBoxColumn6";
            this.dataGridViewTextBoxColumn6.ReadOnly = true;
            this.dataGridViewTextBoxColumn6.Visible = false;
            this.dataGridViewTextBoxColumn6.Width = 80;
            // 
            // dataGridViewTextBoxColumn7
            // 
            this.dataGridViewTextBoxColumn7.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.dataGridViewTextBoxColumn7.DataPropertyName = "BatteryBackup";
            this.dataGridViewTextBoxColumn7.HeaderText = "Battery";
            this.dataGridViewTextBoxColumn7.Name = "dataGridViewTextBoxColumn7";
            this.dataGridViewTextBoxColumn7.ReadOnly = true;
            // 
            // dataGridViewTextBoxColumn8
            // 
            this.dataGridViewTextBoxColumn8.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.dataGridViewTextBoxColumn8.DataPropertyName = "BatteryBackup";
            this.dataGridViewTextBoxColumn8.FillWeight = 5F;
            this.dataGridViewTextBoxColumn8.HeaderText = "Battery";
            this.dataGridViewTextBoxColumn8.Name = "dataGridViewTextBoxColumn8";
            this.dataGridViewTextBoxColumn8.ReadOnly = true;
            // 
            // Deselect
            // 
            this.Deselect.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.Deselect.HeaderText = "";
            this.Deselect.Image = global::VELVATEC.Roadsoft.TrafficSignal.Properties.Resources.check;
            this.Deselect.Name = "Deselect";
            this.Deselect.ReadOnly = true;
            this.Deselect.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.Deselect.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            this.Deselect.Width = 21;
            // 
            // Milepoint
            // 
            this.Milepoint.DataPropertyName = "Milepoint";
            this.Milepoint.FillWeight = 95F;
            this.Milepoint.HeaderText = "Milepoint";
            this.Milepoint.Name = "Milepoint";
            this.Milepoint.ReadOnly = true;
            this.Milepoint.Width = 74;
            // 
            // IntersectionName
            // 
            this.IntersectionName.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.IntersectionName.DataPropertyName = "IntersectionName";
            this.IntersectionName.FillWeight = 4F;
            this.IntersectionName.HeaderText = "Intersection Name";
            this.IntersectionName.MinimumWidth = 10;
            this.IntersectionName.Name = "IntersectionName";
            this.IntersectionName.ReadOnly = true;
            // 
            // ReferenceMiles
            // 
            this.ReferenceMiles.DataPropertyName = "ReferenceMiles";
            this.ReferenceMiles.HeaderText = "Ref Dist";
            this.ReferenceMiles.Name = "ReferenceMiles";
            this.ReferenceMiles.ReadOnly = true;
            this.ReferenceMiles.Width = 70;
            // 
            // LocationID
            // 
            this.LocationID.DataPropertyName = "LocationID";
            this.LocationID.HeaderText = "LocationID";
            this.LocationID.Name = "LocationID";
            this.LocationID.ReadOnly = true;
            this.LocationID.Visible = false;
            this.LocationID.Width = 84;
            // 
            // BillableKWH
            // 
            this.BillableKWH.DataPropertyName = "BillableKWH";
            this.BillableKWH.HeaderText = "Billable KWH";
            this.BillableKWH.Name = "BillableKWH";
            this.BillableKWH.ReadOnly = true;
            this.BillableKWH.Width = 94;
            // 
            // BillableRate
            // 
            this.BillableRate.DataPropertyName = "BillableRate";
            this.BillableRate.FillWeight = 5F;
            this.BillableRate.HeaderText = "Billable Rate";
            this.BillableRate.Name = "BillableRate";
            this.BillableRate.ReadOnly = true;
            this.BillableRate.Width = 91;
            // 
            // TrafficSignalModuleDockParent
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(776, 561);
            this.Controls.Add(this._DockPanel);
            this.Controls.Add(this._SignalTableLayoutPanel);
            this.DockAreas = ((WeifenLuo.WinFormsUI.Docking.DockAreas)((WeifenLuo.WinFormsUI.Docking.DockAreas.Float | WeifenLuo.WinFormsUI.Docking.DockAreas.Document)));
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "TrafficSignalModuleDockParent";
            this.ShowHint = WeifenLuo.WinFormsUI.Docking.DockState.Document;
            this.Text = "Traffic Signal Module";
            this.ToolTipText = "You can click-drag this tab to \'tear\' it out and position it wherever you would l" +
    "ike on your screen.";
            this.DockStateChanged += new System.EventHandler(this.TrafficSignalModuleDockParent_DockStateChanged);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Form_Closing);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.Form_Closed);
            this.Load += new System.EventHandler(this.Form_Load);
            this.Shown += new System.EventHandler(this.Form_Shown);
            this._SignalTableLayoutPanel.ResumeLayout(false);
            this._SignalTableLayoutPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._SelectedPRDataGridView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._SelectedSignalDataGridView)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        #region Lift(RSLDCBaseDockableForm) IFD stuff
        // NOTE: This is a gramatical hoist courtesy of the compiler based on the RSLDCBaseDockableForm.DockState
        // property but specifying the interface provides a reference through a specific interface which is 
        // useful for controls which have both Forms (e.g. have a ShowDialog() method) and dock windows, since
        // they can expose this property to the program to look for (and pass tabbed dock windows to).
        //
        // The event is specified in a similar way to avoid dependency on the implementation class so tahat
        // we can pass multiple forms of liftable dock windows. (Note the Event keyword to mark it, set event
        // to the underlying form's event so that we don't have to propagate.
        WeifenLuo.WinFormsUI.Docking.DockState IModuleDockParent.DockState { get { return DockState; } }
        /// <summary>
        /// Forwards subscriptions to the base form's event, so host listeners get the same
        /// notifications without a second relay.
        /// </summary>
        event EventHandler IModuleDockParent.DockStateChanged { add { base.DockStateChanged += value; } remove { base.DockStateChanged -= value; } }
        #endregion

        /// <summary>
        /// Container for designer components, disposed first in Dispose.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.TableLayoutPanel _SignalTableLayoutPanel;
        private System.Windows.Forms.Label _SelectedSignalLabel;
        private System.Windows.Forms.Label _SelectedPRsLabel;
        /// <summary>
        /// Bound to _PRs; its row index matches the list index used by SelectPRinGrid.
        /// </summary>
        private System.Windows.Forms.DataGridView _SelectedPRDataGridView;
        /// <summary>
        /// Bound to one PR's list in _IntsOnPRs; its column order sets the cell indexes used in
        /// code.
        /// </summary>
        private System.Windows.Forms.DataGridView _SelectedSignalDataGridView;
        /// <summary>
        /// Host for the child forms; its layout is saved to and restored from the settings XML.
        /// </summary>
        private WeifenLuo.WinFormsUI.Docking.DockPanel _DockPanel;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn1;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn2;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn3;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn4;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn5;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn6;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn7;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn8;
        private System.Windows.Forms.DataGridViewTextBoxColumn PRNo;
        private System.Windows.Forms.DataGridViewTextBoxColumn RoadName;
        /// <summary>
        /// Column 0; a click here offers to remove the signal from the map selection.
        /// </summary>
        private System.Windows.Forms.DataGridViewImageColumn Deselect;
        private System.Windows.Forms.DataGridViewTextBoxColumn Milepoint;
        private System.Windows.Forms.DataGridViewTextBoxColumn IntersectionName;
        private System.Windows.Forms.DataGridViewTextBoxColumn ReferenceMiles;
        /// <summary>
        /// Hidden column 4 holding the location ID read by GetSelectedTrafficSignal.
        /// </summary>
        private System.Windows.Forms.DataGridViewTextBoxColumn LocationID;
        private System.Windows.Forms.DataGridViewTextBoxColumn BillableKWH;
        private System.Windows.Forms.DataGridViewTextBoxColumn BillableRate;
        
    }
}
