/*
 * Hosts a dockable window that lists the PR entries and driveway records currently selected on the
 * map's driveway layer, and keeps the child dock forms in step with that selection. A layer
 * SelectionChanged event runs PopulatePRandDrivewayLists, which sends the selected UIDs to the
 * database and reads back rows that rebuild _PRs and _SelectedDrivewaysOnPRs. The two grids are
 * then rebound, and the shared DrivewayDataManager, which the child forms receive at creation,
 * gets its CurrentDriveway. The ViewManager and CurrentView setters hook and unhook events so the
 * layer reference follows the active view. Load builds the lists before Shown restores the dock
 * layout, which lazily creates the child forms, and selects a PR; HushHelper keys mute the grid
 * handlers while code sets CurrentDriveway itself.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.Common;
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
using DALRINOR.WinForms.Controls;
using MiscExtensions = DALRINOR.Common.Extensions.PCL.MiscExtensions;
using VELVATEC.Common.DB.DALUtils;
using VELVATEC.Roadsoft.Core;
using VELVATEC.Roadsoft.Driveway.OM;
using VELVATEC.Roadsoft.Driveway.Properties;
using VELVATEC.Roadsoft.Shared;
using VELVATEC.Roadsoft.Shared.OM;
using WeifenLuo.WinFormsUI.Docking;
using PointEventArgs = VELVATEC.Roadsoft.Shared.PointEventArgs;
using View = VELVATEC.Roadsoft.Core.View;

namespace VELVATEC.Roadsoft.Driveway
{
    /// <summary>
    /// Implements IModuleDockParent so the host can read the module type and DockState and
    /// subscribe to DockStateChanged; everything else is private wiring between the map layer, the
    /// two grids and the child forms.
    /// </summary>
    public class DrivewayModuleDockParent : RSLDCBaseDockableForm, IModuleDockParent
    {
        #region Data Members

        #region Backing vars

        // Backing vars 
        private PR _CurrentPR;
        /// <summary>
        /// Passed unchanged to every child form and data manager this class creates.
        /// </summary>
        private DrivewayModuleManager _DrivewayModuleManager;
        private ViewManager _ViewManager;
        private DrivewayModuleSettings _Settings;
        private ModuleInfo _ModuleInfo;
        private View _CurrentView;
        /// <summary>
        /// The layer whose SelectedUIDs feed the lists; taken from CurrentView.MapLayers whenever
        /// the view changes, and again in Load.
        /// </summary>
        private BuiltinMapLayer _DrivewayLayer;
        private DocsForm _DocsForm;
        private ModuleMinimapForm _MinimapForm;
        private CustomFieldsForm _CustomFieldsForm;
        /// <summary>
        /// True from the start of Load until Shown finishes. SetCurrentModuleInfo checks it so that
        /// during Load it only sets the current driveway, leaving PR row selection to Load and
        /// Shown.
        /// </summary>
        private bool _Loading;

        #endregion Backing vars 

        /// <summary>
        /// Key for HushHelper: while a HushHelper built with this key is alive, both data manager
        /// handlers return at once, so code that assigns CurrentDriveway itself does not cause a
        /// grid rebind.
        /// </summary>
        public const string IGNORE_SELECTION_CHANGED = "IgnoreSelectionChanged";

        private DrivewayDataManager _DrivewayDataManager;
        /// <summary>
        /// Replaced with a new list on every PopulatePRandDrivewayLists call and bound directly as
        /// the PR grid's DataSource, so a PR's list index is its row index, which SelectPRinGrid
        /// depends on.
        /// </summary>
        private BindingList<PR> _PRs;
        /// <summary>
        /// Maps each PR in _PRs to its selected driveways; the key is the same instance stored in
        /// _PRs, and lookups with other PR instances, such as one cast from an int, depend on PR's
        /// equality.
        /// </summary>
        private Dictionary<PR, BindingList<DrivewayLocation>> _SelectedDrivewaysOnPRs;
        private DrivewayForm _DrivewayForm;
        private DrivewayTraveler _TravelerForm;

        #endregion Data Members

        #region Constructors

        #region Designer Constr

        /// <summary>
        /// Sets up the designer layout and shared objects. ViewManager is assigned through the
        /// property so its events are hooked and its current view is adopted at once. No data
        /// manager is created here: that happens later, in PopulatePRandDrivewayLists or
        /// SetCurrentModuleInfo.
        /// </summary>
        internal DrivewayModuleDockParent(DrivewayModuleManager moduleManager, ViewManager viewManager, DrivewayModuleSettings settings, ModuleInfo moduleInfo)
        {
            InitializeComponent();
            DALRINOR.DockPanelSuite.ThemeUtils.SetDockPanelGlobalTheme(this);

            Utilities.SetDataGridViewDefaults(_SelectedPRDataGridView);
            Utilities.SetDataGridViewDefaults(_SelectedDrivewayDataGridView);

            _DrivewayModuleManager = moduleManager;

            // Columns come from InitializeComponent with explicit DataPropertyName values; turning
            // auto-generation off stops binding from adding one extra column per property of the
            // bound items.
            _SelectedDrivewayDataGridView.AutoGenerateColumns = false;
            _SelectedPRDataGridView.AutoGenerateColumns = false;

            // The Control Section and CS MP columns are hidden only when the jurisdiction type is
            // not None and the installation is not a region; in every other case they stay
            // visible.
            if(CoreDBUtils.CurrentFWVersionInfo.JurisdictionType != FWJurisdictionType.None &&
               !CoreDBUtils.CurrentFWVersionInfo.IsRegion)
            {
                _colControlSection.Visible = _colCSMP.Visible = false;
            }

            _Settings = settings;
            ViewManager = viewManager;
            _ModuleInfo = moduleInfo;

            // Read-only permission changes only the caption here; nothing in this method disables
            // editing.
            if(CoreUtils.GlobalUserInfo[RoadsoftModuleType.Driveway] == ModulePermissions.Read)
            {
                base.Text = "Driveway Module (Read Only)";
            }
        }

        #endregion Designer Constr

        #endregion Constructors

        #region Driveway Forms

        #region POCOs

        /// <summary>
        /// The setter moves the PropertyChanged subscription from the old manager to the new one.
        /// It dereferences the new value, so it must be non-null.
        /// </summary>
        private DrivewayDataManager DrivewayDataManager
        {
            get { return _DrivewayDataManager; }
            set
            {
                //Unhook current manager
                if(_DrivewayDataManager != null)
                {
                    _DrivewayDataManager.PropertyChanged -= _DrivewayDataManager_DrivewaySelectionChanged;
                }

                _DrivewayDataManager = value;
                _DrivewayDataManager.PropertyChanged += _DrivewayDataManager_DrivewaySelectionChanged;
            }
        }

        #endregion POCOs

        #region Docs Form

        /// <summary>
        /// Created on first read with whatever _DrivewayDataManager and _ViewManager hold at that
        /// moment, so the first access should come after Load has set up the data manager.
        /// </summary>
        private DocsForm DocsForm
        {
            get
            {
                if(_DocsForm == null)
                {
                    DocsForm = new DocsForm(_DrivewayDataManager, _DrivewayModuleManager, _ViewManager);
                }

                return _DocsForm;
            }
            set
            {
                if(_DocsForm != value)
                {
                    _DocsForm = value;
                }
            }
        }

        #endregion Docs Form

        #region MapLayer/View (POCO)

        /// <summary>
        /// A view change detaches from the old view's Disposed event and the old layer's
        /// SelectionChanged event and drops the layer, then attaches to the new view and its
        /// driveway layer. The remove-then-add pair on the new layer leaves exactly one
        /// subscription even if Load already added one.
        /// </summary>
        private View CurrentView
        {
            [DebuggerStepThrough]
            get { return _CurrentView; }
            set
            {
                if(_CurrentView != value)
                {
                    //If we're unsetting our view here, unhook event and set layer to null
                    if(_CurrentView != null)
                    {
                        _CurrentView.Disposed -= _CurrentView_Disposed;

                        if(_DrivewayLayer != null)
                        {
                            _DrivewayLayer.SelectionChanged -= _DrivewayLayer_SelectionChanged;
                        }

                        DrivewayLayer = null;
                    }

                    _CurrentView = value;

                    //if we're changing to a non-null view, hook event and set map layer to the new view's respective map layer
                    if(_CurrentView != null)
                    {
                        _CurrentView.Disposed += _CurrentView_Disposed;

                        // The as cast yields null when the view's driveway layer is not a
                        // BuiltinMapLayer, and then no layer event is hooked.
                        DrivewayLayer = _CurrentView.MapLayers[RoadsoftLayerType.Driveway] as BuiltinMapLayer;

                        if(_DrivewayLayer != null)
                        {
                            _DrivewayLayer.SelectionChanged -= _DrivewayLayer_SelectionChanged;
                            _DrivewayLayer.SelectionChanged += _DrivewayLayer_SelectionChanged;
                        }
                    }
                }
            }
        }

        private BuiltinMapLayer DrivewayLayer
        {
            [DebuggerStepThrough]
            get { return _DrivewayLayer; }
            [DebuggerStepThrough]
            set { _DrivewayLayer = value; }
        }

        #endregion MapLayer/View (POCO)

        #region Custom Fields Form

        /// <summary>
        /// Built lazily around the data manager current at first access; the setter only stores the
        /// value.
        /// </summary>
        private CustomFieldsForm CustomFieldsForm
        {
            get
            {
                if(_CustomFieldsForm == null)
                {
                    CustomFieldsForm = new CustomFieldsForm(_DrivewayDataManager);
                }
                return _CustomFieldsForm;
            }

            set
            {
                if(_CustomFieldsForm != value)
                {
                    _CustomFieldsForm = value;
                }
            }
        }

        #endregion Custom Fields Form

        #region MiniMap Form

        /// <summary>
        /// Lazily builds the minimap around the data manager, which fills two parameter slots, the
        /// managers and the layer current at that moment. These references are captured when the
        /// form is created.
        /// </summary>
        private ModuleMinimapForm MinimapForm
        {
            get
            {
                if(_MinimapForm == null)
                {
                    var mm = new ModuleMinimap(_DrivewayDataManager,
                                               _DrivewayDataManager,
                                               _DrivewayModuleManager,
                                               _ViewManager,
                                               _DrivewayLayer);
                    MinimapForm = new ModuleMinimapForm(mm);
                }
                return _MinimapForm;
            }
            set
            {
                if(_MinimapForm != value)
                {
                    _MinimapForm = value;
                }
            }
        }

        #endregion MiniMap Form

        #region Driveway Form

        /// <summary>
        /// The setter moves three subscriptions (DrivewayUpdated, EditPointRequest, PrintRequested)
        /// from the old form to the new one. Assigning null, as ApplyDefaultDockPanelState does,
        /// detaches a form that has been disposed.
        /// </summary>
        private DrivewayForm DrivewayForm
        {
            get
            {
                if(_DrivewayForm == null)
                {
                    DrivewayForm = new DrivewayForm(_DrivewayDataManager, ViewManager, _Settings);
                }

                return _DrivewayForm;
            }
            set
            {
                if(_DrivewayForm != value)
                {
                    if(_DrivewayForm != null)
                    {
                        _DrivewayForm.DrivewayUpdated -= _DrivewayForm_DrivewayUpdated;
                        _DrivewayForm.EditPointRequest -= _DrivewayForm_EditPointRequest;
                        _DrivewayForm.PrintRequested -= _DrivewayForm_PrintRequested;
                    }
                    _DrivewayForm = value;
                    if(_DrivewayForm != null)
                    {
                        _DrivewayForm.DrivewayUpdated += _DrivewayForm_DrivewayUpdated;
                        _DrivewayForm.EditPointRequest += _DrivewayForm_EditPointRequest;
                        _DrivewayForm.PrintRequested += _DrivewayForm_PrintRequested;
                    }
                }
            }
        }

        /// <summary>
        /// Raised with the current PR number when the traveler form asks for a new point.
        /// </summary>
        public event PointEventHandler AddNewPointEvent;

        private void OnAddNewPoint(int PRNo)
        {
            // Copying the delegate to a local before the null test means an unsubscribe on another
            // thread between the test and the call cannot turn the call into a null dereference.
            PointEventHandler handler = AddNewPointEvent;
            if(handler != null)
            {
                handler(new PointEventArgs(PRNo));
            }
        }

        /// <summary>
        /// Re-raises the driveway form's print request unchanged to whoever owns this window.
        /// </summary>
        internal event PrintRequestedEventHandler PrintRequested;

        private void OnPrintRequested(PrintRequestedEventArgs e)
        {
            PrintRequestedEventHandler handler = PrintRequested;
            if(handler != null)
            {
                handler(e);
            }
        }

        /// <summary>
        /// Raised with the ID of the data manager's current driveway when the driveway form asks to
        /// edit its point.
        /// </summary>
        public event PointEventHandler EditPointEvent;

        private void OnEditPoint(int drivewayID)
        {
            PointEventHandler handler = EditPointEvent;
            if(handler != null)
            {
                handler(new PointEventArgs(drivewayID));
            }
        }

        /// <summary>
        /// Carries the work-order ID received by _WOForm_PrintWorkOrderRequested on to subscribers.
        /// </summary>
        public event PrintWorkOrderRequestedEventHandler PrintWorkOrderRequested;

        private void OnPrintWorkOrderRequested(int workOrderID)
        {
            PrintWorkOrderRequestedEventHandler handler = PrintWorkOrderRequested;
            if(handler != null)
            {
                handler(workOrderID);
            }
        }

        #endregion Driveway Form

        #region Driveway Traveler

        /// <summary>
        /// Lazy like the other child forms. The setter keeps exactly one AddNewPointEvent
        /// subscription, on the current instance only.
        /// </summary>
        private DrivewayTraveler TravelerForm
        {
            get
            {
                if(_TravelerForm == null)
                {
                    TravelerForm = new DrivewayTraveler(_DrivewayDataManager, _DrivewayLayer, _Settings);
                }
                return _TravelerForm;
            }
            set
            {
                if(_TravelerForm != value)
                {
                    if(_TravelerForm != null)
                    {
                        _TravelerForm.AddNewPointEvent -= _DrivewayTraveler_AddNewPointEvent;
                    }
                    _TravelerForm = value;
                    if(_TravelerForm != null)
                    {
                        _TravelerForm.AddNewPointEvent += _DrivewayTraveler_AddNewPointEvent;
                    }
                }
            }
        }

        #endregion Driveway Traveler

        #endregion Driveway Forms

        /// <summary>
        /// A manager change first sets CurrentView to null, which unhooks the view and layer
        /// events. It then hooks the new manager and adopts its CurrentView. Assigning null, as the
        /// manager's Disposed handler and Dispose do, therefore detaches everything view-related.
        /// </summary>
        private ViewManager ViewManager
        {
            get { return _ViewManager; }
            set
            {
                if(_ViewManager != value)
                {
                    if(_ViewManager != null)
                    {
                        _ViewManager.PropertyChanged -= _ViewManager_PropertyChanged;
                        _ViewManager.Disposed -= _ViewManager_Disposed;

                        CurrentView = null;
                    }

                    _ViewManager = value;

                    if(_ViewManager != null)
                    {
                        _ViewManager.PropertyChanged += _ViewManager_PropertyChanged;
                        _ViewManager.Disposed += _ViewManager_Disposed;

                        CurrentView = _ViewManager.CurrentView;
                    }
                }
            }
        }

        #region Event Handlers

        /// <summary>
        /// After the view is disposed, the layer unhook and CurrentView = null make sure nothing
        /// here touches the disposed view or its layer again.
        /// </summary>
        private void _CurrentView_Disposed(object sender, EventArgs e)
        {
            try
            {
                if(_DrivewayLayer != null)
                {
                    _DrivewayLayer.SelectionChanged -= _DrivewayLayer_SelectionChanged;
                }

                CurrentView = null;
            }
            catch(Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
        }

        private void _DrivewayForm_PrintRequested(PrintRequestedEventArgs e)
        {
            OnPrintRequested(e);
        }

        private void _DrivewayTraveler_AddNewPointEvent(object sender, EventArgs e)
        {
            try
            {
                // _CurrentPR is dereferenced here, so a request made while no PR is current
                // throws, and the catch shows the error.
                OnAddNewPoint(_CurrentPR.PRNo);
            }
            catch(Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
        }

        /// <summary>
        /// Selects the row under the pointer for any mouse button, so a right-click also moves the
        /// selection, and then refreshes the driveway grid through GetSelectedPR. Clicks on headers
        /// or empty space (RowIndex -1) and clicks on the row that is already selected change
        /// nothing.
        /// </summary>
        private void _SelectedPRDataGridView_MouseDown(object sender, MouseEventArgs e)
        {
            try
            {
                var hti = _SelectedPRDataGridView.HitTest(e.X, e.Y);
                if(hti.RowIndex == -1)
                {
                    return;
                }

                //Don't change anything if the right-clicked row is already selected
                if(_SelectedPRDataGridView.Rows[hti.RowIndex].Selected)
                {
                    return;
                }

                _SelectedPRDataGridView.ClearSelection();
                _SelectedPRDataGridView.Rows[hti.RowIndex].Selected = true;

                GetSelectedPR();
            }
            catch(Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
        }

        private void _ViewManager_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            try
            {
                // Only the CurrentView property is tracked, and its name is compared without
                // regard to case.
                if(e.PropertyName.Equals("CurrentView", StringComparison.OrdinalIgnoreCase))
                {
                    CurrentView = _ViewManager.CurrentView;
                }
            }
            catch(Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
        }

        /// <summary>
        /// Rebuilds both lists from the database and picks the PR of the most recently selected map
        /// feature. Then, on the UI thread, it rebinds the PR grid, selects that PR or the first
        /// row, and refills the driveway grid. If no PR remains, the window closes.
        /// </summary>
        private void _DrivewayLayer_SelectionChanged(object sender, EventArgs e)
        {
            try
            {
                PopulatePRandDrivewayLists();

                UpdateSelectedGrid_OnMapLayerSelectionChanged(sender, e); // sets _CurrentPR to newly-selected PR

                // _CurrentPR is copied before the UI-thread lambda so the lambda works with this
                // pass's value. A null or unlisted value fails the Contains test and falls through
                // to the first-row choice.
                var pr = _CurrentPR; //Not sure how this comes back null sometimes 
                this.DoOnUIThread(() =>
                {
                    // Rebind our lists.

                    _SelectedPRDataGridView.DataSource = _PRs;
                    _SelectedPRDataGridView.ClearSelection();

                    //Change Datacontext to the pr clicked on in the g, 
                    if(_PRs.Contains(pr))
                    {
                        SelectPRinGrid(pr);
                    }
                    else
                    {
                        if(_PRs.Count > 0)
                        {
                            _SelectedPRDataGridView.Rows[0].Selected = true;
                        }
                        else
                        {
                            // With an empty map selection there is nothing to show, so the module
                            // closes instead of leaving blank grids. The return skips
                            // GetSelectedPR on the closing form.
                            Close();
                            return;
                        }
                    }

                    GetSelectedPR();
                });
            }
            catch(Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
        }

        /// <summary>
        /// Loads the window contents in order: driveway layer, then lists, then the PR grid binding
        /// and the selection. A missing layer throws, and the catch shows the error and closes the
        /// form. With module info, the driveway named by its FeatureID becomes current and its PR
        /// is selected. Otherwise the first PR row is selected when the driveway grid already has
        /// rows.
        /// </summary>
        private void DrivewayModuleDockParent_Load(object sender, EventArgs e)
        {
            try
            {
                _Loading = true;

                // We're clearing out the basic POCOs on CurrentViewChanged, which is only called *AFTER* this module
                // has been initialized.  If we dont grab them afresh here, we have a lot more special-case code for
                // dealing with the first instantiation case. 
                DrivewayLayer = _ViewManager.CurrentView.MapLayers[RoadsoftLayerType.Driveway] as BuiltinMapLayer;

                if(DrivewayLayer == null)
                {
                    throw new DrivewayModuleException("Driveway layer not loaded in current view!");
                }

                // Removing before adding keeps a single subscription, because the CurrentView
                // setter may already have hooked this same layer.
                DrivewayLayer.SelectionChanged -= _DrivewayLayer_SelectionChanged;
                DrivewayLayer.SelectionChanged += _DrivewayLayer_SelectionChanged;

                PopulatePRandDrivewayLists();

                _SelectedPRDataGridView.DataSource = _PRs;

                // Were we navigated here?  
                if(_ModuleInfo != null)
                {
                    // A data manager is expected here because PopulatePRandDrivewayLists creates
                    // one when at least one selected row comes back.
                    Debug.Assert(DrivewayDataManager != null);

                    // _Loading is true at this point, so SetCurrentModuleInfo only sets the
                    // current driveway and _CurrentPR; the PR row is selected on the next lines
                    // instead.
                    SetCurrentModuleInfo(_ModuleInfo);

                    _SelectedPRDataGridView.ClearSelection();
                    // SelectPRinGrid returns without selecting anything when _CurrentPR is null or
                    // equals none of the listed PRs, for example when FeatureID was 0.
                    SelectPRinGrid(_CurrentPR);
                }
                else
                {
                    //Otherwise we're coming from the Roadsoft Module's main menu link
                    if(_SelectedDrivewayDataGridView.RowCount > 0)
                    {
                        _SelectedPRDataGridView.Rows[0].Selected = true;
                    }
                }
            }
            catch(Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
                Close();
                return;
            }
        }

        /// <summary>
        /// Runs once the form is visible. The saved form state is bound and applied, the dock
        /// layout is restored, which creates the child forms, one auto-hidden form is popped out,
        /// and the driveway grid is filled for the selected PR. The finally block clears _Loading
        /// whatever happens.
        /// </summary>
        private void Form_Shown(object sender, EventArgs e)
        {
            try
            {
                //Now that everything is set up.  Bind settings's formstate object to us and apply
                _Settings.ModuleFormState.BindTo(this);
                _Settings.ModuleFormState.Apply(null);

                ApplySavedDockPanelState();

                // A traveler auto-hidden at the top is popped out itself. At the left, bottom or
                // right edge the docs form is popped out instead. Any other dock state leaves the
                // panel as restored.
                switch(TravelerForm.DockState)
                {
                    case DockState.DockTopAutoHide:
                        _DockPanel.ActiveAutoHideContent = TravelerForm;
                        break;

                    case DockState.DockLeftAutoHide:
                    case DockState.DockBottomAutoHide:
                    case DockState.DockRightAutoHide:
                        _DockPanel.ActiveAutoHideContent = DocsForm;
                        break;
                }

                GetSelectedPR();
            }
            catch(Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
            finally
            {
                _Loading = false;
            }
        }

        private void _ViewManager_Disposed(object sender, EventArgs e)
        {
            try
            {
                // Going through the property unhooks both manager events and clears CurrentView.
                ViewManager = null;
            }
            catch(Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
        }

        private void DrivewayModuleDockParent_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Asks the view manager to show its map forms again once this window has closed.
            _ViewManager.RequestShowMapForms();
        }

        /// <summary>
        /// Lets the driveway form deal with pending changes, then stores the dock layout XML in
        /// settings. The docking library saves only to a file, so the XML goes through a temporary
        /// file that is read back and deleted. Any failure is shown, and closing still goes on
        /// because e.Cancel is never set.
        /// </summary>
        private void DrivewayModuleDockParent_FormClosing(object sender, FormClosingEventArgs e)
        {
            try
            {
                _DrivewayForm.CheckForChanges();

                // Only the file-name part of a fresh temp file name is used, joined to
                // LocalAppDataPath by plain concatenation, so that path must end with a directory
                // separator.
                string tempDockStateFilePath = CoreUtils.LocalAppDataPath + Path.GetFileName(Path.GetTempFileName());
                try
                {
                    _DockPanel.SaveAsXml(tempDockStateFilePath);

                    var dockPanelState = File.ReadAllText(tempDockStateFilePath);

                    _Settings.DockPanelStateXML = dockPanelState;
                }
                finally
                {
                    //Just a freakin temp file, doesn't mean anything if it wasn't deleted properly, so swallow all exceptions that we can't get rid of it with
                    try
                    {
                        File.Delete(tempDockStateFilePath);
                    }
                    catch(Exception ex)
                    {
                        Trace.WriteLine($"Swallowed exception ({ex.GetType().Name}) trying to delete temp dockpanel state persistance file: " +
                                        $"{tempDockStateFilePath} : {ex.ToHumanReadableString()}", typeof(DrivewayModuleDockParent).Name);
                    }
                }
            }
            catch(Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
        }

        /// <summary>
        /// If the clicked row was not selected, selection moves to it and the data manager follows
        /// through GetSelectedDrivewayLocation. A click in column 0, the image column, offers to
        /// remove that driveway from the map selection. Any other click on the row that was already
        /// selected flashes that driveway on the map.
        /// </summary>
        private void _SelectedDrivewayDataGridView_MouseDown(object sender, MouseEventArgs e)
        {
            try
            {
                Debug.Assert(_DrivewayDataManager != null);

                // so, we need to keep track of whether the row that is under the click location is already "current", 
                // as the actual DrivewayDataManager.CurrentDriveway's value won't be what's displayed in the grid's 
                // current row.  

                if(_SelectedDrivewayDataGridView.SelectedRows.Count < 1)
                {
                    return;
                }

                DataGridView.HitTestInfo hti = _SelectedDrivewayDataGridView.HitTest(e.X, e.Y);
                if(hti.RowIndex == -1)
                {
                    return;
                }

                var shouldSyncDataManagerWithGrid = false;
                // This must be read before the selection change below; afterwards every clicked
                // row would look as if it had already been selected.
                if(_SelectedDrivewayDataGridView.Rows[hti.RowIndex].Selected)
                {
                    shouldSyncDataManagerWithGrid = true;
                }

                if(_SelectedDrivewayDataGridView.Rows[hti.RowIndex].Selected == false)
                {
                    _SelectedDrivewayDataGridView.ClearSelection();
                    _SelectedDrivewayDataGridView.Rows[hti.RowIndex].Selected = true;

                    GetSelectedDrivewayLocation();
                }

                // Were we on the X?
                if(hti.ColumnIndex == 0 &&
                   hti.RowIndex > -1)
                {
                    if(MessageBox.Show(this, "Remove Driveway from selection?",
                                       "Remove Selection",
                                       MessageBoxButtons.YesNo,
                                       MessageBoxIcon.Question) == DialogResult.Yes)
                    {
                        // The ID is captured before the layer is changed so the traveler can be
                        // told afterwards which driveway to drop.
                        var drivewayID = _DrivewayDataManager.CurrentDriveway.ID;

                        _DrivewayLayer.DeselectShape(_DrivewayDataManager.CurrentDriveway.UID);

                        // we've deselected our only selection, so remove feature from view               
                        if(_SelectedDrivewayDataGridView.SelectedRows.Count < 1)
                        {
                            _Settings.ModuleManager.MapLayer.Update();
                        }
                        else
                        {
                            _DrivewayLayer.Update();

                            _TravelerForm.DeselectShape(drivewayID);
                            _TravelerForm.Update();
                        }
                    }
                }
                else if(shouldSyncDataManagerWithGrid)
                {
                    // Re-clicking the current row only highlights that driveway on the map; no
                    // data changes.
                    _DrivewayLayer.FlashShape(_DrivewayDataManager.CurrentDriveway.UID);
                }
            }
            catch(Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
        }

        private void _DrivewayForm_EditPointRequest(object sender, EventArgs e)
        {
            try
            {
                // A full minimap rebuild is flagged before the edit request goes out, and the
                // traveler is redrawn afterwards.
                _DrivewayDataManager.MiniMapRebuildAll = true;

                OnEditPoint(_DrivewayDataManager.CurrentDriveway.ID);

                _TravelerForm.Refresh();
            }
            catch(Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
        }

        /// <summary>
        /// Copies the edited Address and Description into every DrivewayLocation with the same ID
        /// in the current PR's list, so the grid shows the new text without a reload. It then makes
        /// the edited driveway current under the hush key, so the grid is not rebound.
        /// </summary>
        private void _DrivewayForm_DrivewayUpdated(UpdateDrivewayEventArgs e)
        {
            try
            {
                BindingList<DrivewayLocation> selectedDriveways;
                // TryGetValue leaves selectedDriveways null when _CurrentPR has no entry, and the
                // test below then skips the copy.
                _SelectedDrivewaysOnPRs.TryGetValue(_CurrentPR, out selectedDriveways);

                // Fields are copied only when the edited driveway's PR, cast to int, equals the
                // current PR and the driveway is in that PR's list.
                if(_CurrentPR.Equals((int)e.Driveway.PR) &&
                   selectedDriveways != null &&
                   selectedDriveways.Contains(e.Driveway))
                {
                    foreach(DrivewayLocation dl in _SelectedDrivewaysOnPRs[_CurrentPR].Where(p => p.ID == e.Driveway.ID))
                    {
                        dl.Address = e.Driveway.Address;
                        dl.Description = e.Driveway.Description;
                    }
                }

                using(new HushHelper(IGNORE_SELECTION_CHANGED))
                {
                    // if we don't sent this, the extent doesnt get updated. 
                    _DrivewayDataManager.CurrentDriveway = e.Driveway;
                }
            }
            catch(Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
        }

        // here, we fire when the DrivewayForm updates the driveway, and want to update our grid
        private void _DrivewayDataManager_DrivewaySelectionChanged(object sender, EventArgs e)
        {
            // Rebinds the driveway grid to the current PR's list, then selects and scrolls to the
            // manager's current driveway. It is hooked to PropertyChanged, and when
            // PopulatePRandDrivewayLists creates the manager also to DrivewaySelectionChanged, so
            // it may run for more than one kind of change. It returns early while either hush key
            // is active, when there is no current driveway, or before any PR is current.
            if(HushHelper.IsKeyHushed(IGNORE_SELECTION_CHANGED))
            {
                return;
            }

            if(HushHelper.IsKeyHushed(_SelectedDrivewayDataGridView))
            {
                return;
            }

            if(((DrivewayDataManager)sender).CurrentDriveway == null)
            {
                return;
            }

            if(_CurrentPR == null)
            {
                return;
            }

            if(_SelectedDrivewaysOnPRs.ContainsKey(_CurrentPR))
            {
                // Setting DataSource to null first makes the grid rebuild its rows even when the
                // same list instance is assigned again.
                _SelectedDrivewayDataGridView.DataSource = null;
                _SelectedDrivewayDataGridView.DataSource = _SelectedDrivewaysOnPRs[_CurrentPR];
                _SelectedDrivewayDataGridView.ClearSelection();

                if(DrivewayDataManager.CurrentDriveway != null &&
                   _SelectedDrivewaysOnPRs[_CurrentPR].Contains(DrivewayDataManager.CurrentDriveway))
                {
                    var selectionIndex = _SelectedDrivewaysOnPRs[_CurrentPR].IndexOf(DrivewayDataManager.CurrentDriveway);
                    // The list index is used as the row index, which holds because the grid is
                    // bound directly to this list.
                    _SelectedDrivewayDataGridView.Rows[selectionIndex].Selected = true;
                    if(!_SelectedDrivewayDataGridView.Rows[selectionIndex].Displayed)
                    {
                        _SelectedDrivewayDataGridView.FirstDisplayedScrollingRowIndex =
                            _SelectedDrivewayDataGridView.Rows[selectionIndex].Index;
                    }
                }
            }
        }

        /// <summary>
        /// Reselects the current PR row and refills the driveway grid from whichever PR row is then
        /// selected. It reads SelectedRows[0] without a check, so a PR row must be selected, and it
        /// dereferences _CurrentPR, so a PR must be current.
        /// </summary>
        private void _DrivewayDataManager_SupportSelectionChanged(object sender, EventArgs e)
        {
            if(HushHelper.IsKeyHushed(IGNORE_SELECTION_CHANGED))
            {
                return;
            }

            // A new PR instance is passed, so finding it in _PRs depends on PR's equality rather
            // than reference identity.
            SelectPRinGrid(new PR((int)_CurrentPR, _CurrentPR.Name));

            var pr = (PR)_SelectedPRDataGridView.SelectedRows[0].DataBoundItem;
            GetSelectedDrivewaysOnPR(pr);
        }

        #endregion Event Handlers

        #region Public Methods

        /// <summary>
        /// This is how the Roadsoft Module (XAML) reacts to the library.  If we're defining a known type to communicate, do it in C#...
        /// Here, update this module's datamanagers and selected driveway lists in response to the selection in the MapLayer
        /// </summary>
        public void SetCurrentModuleInfo(ModuleInfo info)
        {
            // Flags a full minimap rebuild and makes the driveway named by FeatureID current; a
            // FeatureID of 0 skips that. Outside Load, a positive PRNo also selects that PR and
            // refreshes the driveway grid. During Load, or with PRNo 0, only the driveway and
            // _CurrentPR change.
            if(_DrivewayDataManager != null)
            {
                _DrivewayDataManager.MiniMapRebuildAll = true;
            }

            SetSelectedDriveway(info.FeatureID);

            // Update the selected PR in our grid we're coming from somewhere that passed a driveway with no featureid
            // Also check init value of _Loading so we dont' try and grab the last PR in the list if loading the module from
            // a location without a featureID
            if(info.PRNo > 0 && !_Loading)
            {
                // The cast uses PR's conversion from int. SelectPRinGrid ignores the result if no
                // equal PR is listed.
                var pr = (PR)info.PRNo;
                SelectPRinGrid(pr);
                GetSelectedPR(); // sets the subform datacontexts, etc
            }
        }

        private void SetSelectedDriveway(int DrivewayID)
        {
            // An ID of 0 means no feature was passed, so the current driveway and _CurrentPR are
            // left as they are.
            if(DrivewayID == 0)
            {
                return;
            }

            var driveway = new Driveway.OM.Driveway(DrivewayID);

            SetSelectedDriveway(driveway);
        }

        /// <summary>
        /// On first use it creates the data manager around this driveway; the property setter hooks
        /// its PropertyChanged. Later calls replace CurrentDriveway with a new Driveway built from
        /// the ID without any hush, so the grid handler may rebind. _CurrentPR is then rebuilt from
        /// the current driveway's PR number and name.
        /// </summary>
        private void SetSelectedDriveway(Driveway.OM.Driveway Driveway)
        {
            if(_DrivewayDataManager == null)
            {
                DrivewayDataManager = new DrivewayDataManager(Driveway, _DrivewayModuleManager);
            }
            else
            {
                _DrivewayDataManager.CurrentDriveway = new OM.Driveway(Driveway.ID);
            }

            _CurrentPR = new PR((int)DrivewayDataManager.CurrentDriveway.PR, DrivewayDataManager.CurrentDriveway.PR.Name);
        }

        #endregion Public Methods

        #region Private Methods

        /// <summary>
        /// Relays a work-order print request to this window's PrintWorkOrderRequested subscribers.
        /// </summary>
        private void _WOForm_PrintWorkOrderRequested(int workOrderID)
        {
            OnPrintWorkOrderRequested(workOrderID);
        }

        #endregion Private Methods

        #region IModuleDockParent  members		

        /// <summary>
        /// Identifies this dock parent to the host as the driveway module.
        /// </summary>
        public RoadsoftModuleType Module
        {
            get { return RoadsoftModuleType.Driveway; }
        }

        #region Methods

        /// <summary>
        /// Records in settings whether the window is floating. Other states, such as auto-hide,
        /// return early, so the last Float or Document choice is kept; DockAreas in
        /// InitializeComponent allows only those two anyway.
        /// </summary>
        private void Form_DockStateChanged(object sender, EventArgs e)
        {
            var form = (IModuleDockParent)sender;

            // read settings, and change state
            if(form.DockState != DockState.Float && form.DockState != DockState.Document)
            {
                return;
            }

            _Settings.FormStateIsFloating = form.DockState == DockState.Float;
        }

        #endregion Methods

        #region Properties

        /// <summary>
        /// Exposes the base form's DockState through the interface.
        /// </summary>
        DockState IModuleDockParent.DockState
        {
            get { return DockState; }
        }

        /// <summary>
        /// Forwards subscriptions straight to the base form's event, so handlers receive this form
        /// as sender, which Form_DockStateChanged casts back to IModuleDockParent.
        /// </summary>
        event EventHandler IModuleDockParent.DockStateChanged
        {
            add { base.DockStateChanged += value; }
            remove { base.DockStateChanged -= value; }
        }

        #endregion Properties

        #endregion IModuleDockParent members

        #region InitializeComponent Implementation

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            var dataGridViewCellStyle1 = new DataGridViewCellStyle();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(DrivewayModuleDockParent));
            var dataGridViewCellStyle2 = new DataGridViewCellStyle();
            var dataGridViewCellStyle3 = new DataGridViewCellStyle();
            var dockPanelGradient1 = new DockPanelGradient();
            DockPanelSkin dockPanelSkin1 = new DockPanelSkin();
            AutoHideStripSkin autoHideStripSkin1 = new AutoHideStripSkin();
            var tabGradient2 = new TabGradient();
            var tabGradient3 = new TabGradient();
            var dockPanelGradient3 = new DockPanelGradient();
            var tabGradient4 = new TabGradient();
            var tabGradient5 = new TabGradient();
            DockPaneStripSkin dockPaneStripSkin1 = new DockPaneStripSkin();
            var dockPanelGradient5 = new DockPanelGradient();
            var tabGradient6 = new TabGradient();
            var tabGradient7 = new TabGradient();
            DockPaneStripGradient dockPaneStripGradient1 = new DockPaneStripGradient();
            var tabGradient8 = new TabGradient();
            DockPaneStripToolWindowGradient dockPaneStripToolWindowGradient1 = new DockPaneStripToolWindowGradient();
            var dataGridViewCellStyle6 = new DataGridViewCellStyle();
            var dataGridViewCellStyle7 = new DataGridViewCellStyle();
            _SelectedPRDataGridView = new DataGridView();
            PRNo = new DataGridViewTextBoxColumn();
            RoadName = new DataGridViewTextBoxColumn();
            _SelectedDrivewayLabel = new Label();
            tableLayoutPanel1 = new TableLayoutPanel();
            _SelectedPRSLabels = new Label();
            _SelectedDrivewayDataGridView = new DataGridView();
            CheckBox = new DataGridViewImageColumn();
            Milepoint = new DataGridViewTextBoxColumn();
            RSside = new DataGridViewTextBoxColumn();
            AddressNumber = new DataGridViewTextBoxColumn();
            Description = new DataGridViewTextBoxColumn();
            _colControlSection = new DataGridViewTextBoxColumn();
            _colCSMP = new DataGridViewTextBoxColumn();
            _colID = new DataGridViewTextBoxColumn();
            _colUID = new DataGridViewTextBoxColumn();
            _DockPanel = new DockPanel();
            dataGridViewTextBoxColumn1 = new DataGridViewTextBoxColumn();
            dataGridViewTextBoxColumn2 = new DataGridViewTextBoxColumn();
            dataGridViewTextBoxColumn3 = new DataGridViewTextBoxColumn();
            dataGridViewTextBoxColumn4 = new DataGridViewTextBoxColumn();
            dataGridViewTextBoxColumn5 = new DataGridViewTextBoxColumn();
            dataGridViewTextBoxColumn6 = new DataGridViewTextBoxColumn();
            dataGridViewTextBoxColumn7 = new DataGridViewTextBoxColumn();
            dataGridViewTextBoxColumn8 = new DataGridViewTextBoxColumn();
            dataGridViewTextBoxColumn9 = new DataGridViewTextBoxColumn();
            dataGridViewTextBoxColumn10 = new DataGridViewTextBoxColumn();
            dataGridViewTextBoxColumn11 = new DataGridViewTextBoxColumn();
            dataGridViewTextBoxColumn12 = new DataGridViewTextBoxColumn();
            ((ISupportInitialize)_SelectedPRDataGridView).BeginInit();
            tableLayoutPanel1.SuspendLayout();
            ((ISupportInitialize)_SelectedDrivewayDataGridView).BeginInit();
            SuspendLayout();
            // 
            // _SelectedPRDataGridView
            // 
            _SelectedPRDataGridView.AllowUserToAddRows = false;
            _SelectedPRDataGridView.AllowUserToDeleteRows = false;
            _SelectedPRDataGridView.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            _SelectedPRDataGridView.Columns.AddRange(new DataGridViewColumn[] {
            PRNo,
            RoadName});
            _SelectedPRDataGridView.Dock = DockStyle.Fill;
            _SelectedPRDataGridView.Location = new Point(3, 16);
            _SelectedPRDataGridView.MultiSelect = false;
            _SelectedPRDataGridView.Name = "_SelectedPRDataGridView";
            _SelectedPRDataGridView.ReadOnly = true;
            _SelectedPRDataGridView.RowHeadersVisible = false;
            _SelectedPRDataGridView.RowHeadersWidth = 35;
            _SelectedPRDataGridView.ScrollBars = ScrollBars.Vertical;
            _SelectedPRDataGridView.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            _SelectedPRDataGridView.ShowEditingIcon = false;
            _SelectedPRDataGridView.Size = new Size(298, 139);
            _SelectedPRDataGridView.TabIndex = 30;
            _SelectedPRDataGridView.MouseDown += _SelectedPRDataGridView_MouseDown;
            // 
            // PRNo
            // 
            PRNo.DataPropertyName = "PRNo";
            PRNo.HeaderText = "PRNo";
            PRNo.Name = "PRNo";
            PRNo.ReadOnly = true;
            PRNo.Width = 65;
            // 
            // RoadName
            // 
            RoadName.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            RoadName.DataPropertyName = "Name";
            RoadName.HeaderText = "Road Name";
            RoadName.Name = "RoadName";
            RoadName.ReadOnly = true;
            // 
            // _SelectedDrivewayLabel
            // 
            _SelectedDrivewayLabel.AutoSize = true;
            _SelectedDrivewayLabel.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, 0);
            _SelectedDrivewayLabel.Location = new Point(307, 0);
            _SelectedDrivewayLabel.Name = "_SelectedDrivewayLabel";
            _SelectedDrivewayLabel.Size = new Size(158, 13);
            _SelectedDrivewayLabel.TabIndex = 2;
            _SelectedDrivewayLabel.Text = "Selected Driveways on PR";
            // 
            // tableLayoutPanel1
            // 
            tableLayoutPanel1.ColumnCount = 2;
            tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 31.7757F));
            tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 68.2243F));
            tableLayoutPanel1.Controls.Add(_SelectedPRSLabels, 0, 0);
            tableLayoutPanel1.Controls.Add(_SelectedPRDataGridView, 0, 1);
            tableLayoutPanel1.Controls.Add(_SelectedDrivewayLabel, 1, 0);
            tableLayoutPanel1.Controls.Add(_SelectedDrivewayDataGridView, 1, 1);
            tableLayoutPanel1.Dock = DockStyle.Top;
            tableLayoutPanel1.Location = new Point(0, 0);
            tableLayoutPanel1.Margin = new Padding(0);
            tableLayoutPanel1.Name = "tableLayoutPanel1";
            tableLayoutPanel1.RowCount = 2;
            tableLayoutPanel1.RowStyles.Add(new RowStyle());
            tableLayoutPanel1.RowStyles.Add(new RowStyle());
            tableLayoutPanel1.Size = new Size(958, 158);
            tableLayoutPanel1.TabIndex = 3;
            // 
            // _SelectedPRSLabels
            // 
            _SelectedPRSLabels.AutoSize = true;
            _SelectedPRSLabels.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, 0);
            _SelectedPRSLabels.Location = new Point(3, 0);
            _SelectedPRSLabels.Name = "_SelectedPRSLabels";
            _SelectedPRSLabels.Size = new Size(186, 13);
            _SelectedPRSLabels.TabIndex = 31;
            _SelectedPRSLabels.Text = "Roads with Selected Driveways";
            // 
            // _SelectedDrivewayDataGridView
            // 
            _SelectedDrivewayDataGridView.AllowUserToAddRows = false;
            _SelectedDrivewayDataGridView.AllowUserToDeleteRows = false;
            _SelectedDrivewayDataGridView.AllowUserToResizeRows = false;
            _SelectedDrivewayDataGridView.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.AllCells;
            dataGridViewCellStyle1.Alignment = DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = SystemColors.Control;
            dataGridViewCellStyle1.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
            dataGridViewCellStyle1.ForeColor = SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = DataGridViewTriState.False;
            _SelectedDrivewayDataGridView.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            _SelectedDrivewayDataGridView.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            _SelectedDrivewayDataGridView.Columns.AddRange(new DataGridViewColumn[] {
            CheckBox,
            Milepoint,
            RSside,
            AddressNumber,
            Description,
            _colControlSection,
            _colCSMP,
            _colID,
            _colUID});
            _SelectedDrivewayDataGridView.Dock = DockStyle.Fill;
            _SelectedDrivewayDataGridView.Location = new Point(307, 16);
            _SelectedDrivewayDataGridView.MultiSelect = false;
            _SelectedDrivewayDataGridView.Name = "_SelectedDrivewayDataGridView";
            _SelectedDrivewayDataGridView.ReadOnly = true;
            _SelectedDrivewayDataGridView.RowHeadersWidth = 21;
            _SelectedDrivewayDataGridView.RowHeadersWidthSizeMode = DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            _SelectedDrivewayDataGridView.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            _SelectedDrivewayDataGridView.Size = new Size(648, 139);
            _SelectedDrivewayDataGridView.TabIndex = 26;
            _SelectedDrivewayDataGridView.MouseDown += _SelectedDrivewayDataGridView_MouseDown;
            // 
            // CheckBox
            // 
            CheckBox.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            CheckBox.HeaderText = "";
            CheckBox.Image = (Image)resources.GetObject("CheckBox.Image");
            CheckBox.Name = "CheckBox";
            CheckBox.ReadOnly = true;
            CheckBox.Width = 21;
            // 
            // Milepoint
            // 
            Milepoint.DataPropertyName = "Milepoint";
            Milepoint.HeaderText = "Milepoint";
            Milepoint.Name = "Milepoint";
            Milepoint.ReadOnly = true;
            Milepoint.Width = 74;
            // 
            // RSside
            // 
            RSside.DataPropertyName = "RSside";
            RSside.HeaderText = "Side Of Street";
            RSside.Name = "RSside";
            RSside.ReadOnly = true;
            RSside.Width = 98;
            // 
            // AddressNumber
            // 
            AddressNumber.DataPropertyName = "Address";
            AddressNumber.HeaderText = "Address";
            AddressNumber.MinimumWidth = 10;
            AddressNumber.Name = "AddressNumber";
            AddressNumber.ReadOnly = true;
            AddressNumber.Width = 70;
            // 
            // Description
            // 
            Description.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            Description.DataPropertyName = "Description";
            Description.HeaderText = "Name";
            Description.Name = "Description";
            Description.ReadOnly = true;
            Description.Resizable = DataGridViewTriState.False;
            // 
            // _colControlSection
            // 
            _colControlSection.DataPropertyName = "ControlSection";
            _colControlSection.HeaderText = "Control Section";
            _colControlSection.Name = "_colControlSection";
            _colControlSection.ReadOnly = true;
            _colControlSection.SortMode = DataGridViewColumnSortMode.NotSortable;
            _colControlSection.Width = 85;
            // 
            // _colCSMP
            // 
            _colCSMP.DataPropertyName = "CSMP";
            _colCSMP.HeaderText = "CS MP";
            _colCSMP.Name = "_colCSMP";
            _colCSMP.ReadOnly = true;
            _colCSMP.SortMode = DataGridViewColumnSortMode.NotSortable;
            _colCSMP.Width = 46;
            // 
            // _colID
            // 
            _colID.DataPropertyName = "ID";
            dataGridViewCellStyle2.ForeColor = Color.Red;
            _colID.DefaultCellStyle = dataGridViewCellStyle2;
            _colID.HeaderText = "ID";
            _colID.Name = "_colID";
            _colID.ReadOnly = true;
            _colID.Visible = false;
            _colID.Width = 43;
            // 
            // _colUID
            // 
            _colUID.DataPropertyName = "UID";
            dataGridViewCellStyle3.ForeColor = Color.Red;
            _colUID.DefaultCellStyle = dataGridViewCellStyle3;
            _colUID.HeaderText = "UID";
            _colUID.Name = "_colUID";
            _colUID.ReadOnly = true;
            _colUID.Visible = false;
            _colUID.Width = 51;
            // 
            // _DockPanel
            // 
            _DockPanel.Dock = DockStyle.Fill;
            _DockPanel.DockBackColor = SystemColors.Control;
            _DockPanel.DocumentStyle = DocumentStyle.DockingSdi;
            _DockPanel.Location = new Point(0, 158);
            _DockPanel.Name = "_DockPanel";
            _DockPanel.Size = new Size(958, 429);
            dockPanelGradient1.EndColor = SystemColors.ControlLight;
            dockPanelGradient1.StartColor = SystemColors.ControlLight;
            autoHideStripSkin1.DockStripGradient = dockPanelGradient1;
            tabGradient2.EndColor = SystemColors.Control;
            tabGradient2.StartColor = SystemColors.Control;
            tabGradient2.TextColor = SystemColors.ControlDarkDark;
            autoHideStripSkin1.TabGradient = tabGradient2;
            autoHideStripSkin1.TextFont = new Font("Segoe UI", 9F);
            dockPanelSkin1.AutoHideStripSkin = autoHideStripSkin1;
            tabGradient3.EndColor = SystemColors.ControlLightLight;
            tabGradient3.StartColor = SystemColors.ControlLightLight;
            tabGradient3.TextColor = SystemColors.ControlText;
            dockPaneStripGradient1.ActiveTabGradient = tabGradient3;
            dockPanelGradient3.EndColor = SystemColors.Control;
            dockPanelGradient3.StartColor = SystemColors.Control;
            dockPaneStripGradient1.DockStripGradient = dockPanelGradient3;
            tabGradient4.EndColor = SystemColors.ControlLight;
            tabGradient4.StartColor = SystemColors.ControlLight;
            tabGradient4.TextColor = SystemColors.ControlText;
            dockPaneStripGradient1.InactiveTabGradient = tabGradient4;
            dockPaneStripSkin1.DocumentGradient = dockPaneStripGradient1;
            dockPaneStripSkin1.TextFont = new Font("Segoe UI", 9F);
            tabGradient5.EndColor = SystemColors.ActiveCaption;
            tabGradient5.LinearGradientMode = System.Drawing.Drawing2D.LinearGradientMode.Vertical;
            tabGradient5.StartColor = SystemColors.GradientActiveCaption;
            tabGradient5.TextColor = SystemColors.ActiveCaptionText;
            dockPaneStripToolWindowGradient1.ActiveCaptionGradient = tabGradient5;
            tabGradient6.EndColor = SystemColors.Control;
            tabGradient6.StartColor = SystemColors.Control;
            tabGradient6.TextColor = SystemColors.ControlText;
            dockPaneStripToolWindowGradient1.ActiveTabGradient = tabGradient6;
            dockPanelGradient5.EndColor = SystemColors.ControlLight;
            dockPanelGradient5.StartColor = SystemColors.ControlLight;
            dockPaneStripToolWindowGradient1.DockStripGradient = dockPanelGradient5;
            tabGradient7.EndColor = SystemColors.GradientInactiveCaption;
            tabGradient7.LinearGradientMode = System.Drawing.Drawing2D.LinearGradientMode.Vertical;
            tabGradient7.StartColor = SystemColors.GradientInactiveCaption;
            tabGradient7.TextColor = SystemColors.ControlText;
            dockPaneStripToolWindowGradient1.InactiveCaptionGradient = tabGradient7;
            tabGradient8.EndColor = Color.Transparent;
            tabGradient8.StartColor = Color.Transparent;
            tabGradient8.TextColor = SystemColors.ControlDarkDark;
            dockPaneStripToolWindowGradient1.InactiveTabGradient = tabGradient8;
            dockPaneStripSkin1.ToolWindowGradient = dockPaneStripToolWindowGradient1;
            dockPanelSkin1.DockPaneStripSkin = dockPaneStripSkin1;
            _DockPanel.TabIndex = 4;
            // 
            // dataGridViewTextBoxColumn1
            // 
            dataGridViewTextBoxColumn1.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            dataGridViewTextBoxColumn1.DataPropertyName = "PRNo";
            dataGridViewTextBoxColumn1.HeaderText = "PRNo";
            dataGridViewTextBoxColumn1.Name = "dataGridViewTextBoxColumn1";
            dataGridViewTextBoxColumn1.ReadOnly = true;
            dataGridViewTextBoxColumn1.Width = 65;
            // 
            // dataGridViewTextBoxColumn2
            // 
            dataGridViewTextBoxColumn2.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            dataGridViewTextBoxColumn2.DataPropertyName = "Name";
            dataGridViewTextBoxColumn2.HeaderText = "Road Name";
            dataGridViewTextBoxColumn2.Name = "dataGridViewTextBoxColumn2";
            dataGridViewTextBoxColumn2.ReadOnly = true;
            // 
            // dataGridViewTextBoxColumn3
            // 
            dataGridViewTextBoxColumn3.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            dataGridViewTextBoxColumn3.DataPropertyName = "Milepoint";
            dataGridViewTextBoxColumn3.HeaderText = "Milepoint";
            dataGridViewTextBoxColumn3.Name = "dataGridViewTextBoxColumn3";
            dataGridViewTextBoxColumn3.ReadOnly = true;
            dataGridViewTextBoxColumn3.Width = 55;
            // 
            // dataGridViewTextBoxColumn4
            // 
            dataGridViewTextBoxColumn4.DataPropertyName = "ID";
            dataGridViewTextBoxColumn4.HeaderText = "Driveway ID";
            dataGridViewTextBoxColumn4.Name = "dataGridViewTextBoxColumn4";
            dataGridViewTextBoxColumn4.ReadOnly = true;
            dataGridViewTextBoxColumn4.Width = 98;
            // 
            // dataGridViewTextBoxColumn5
            // 
            dataGridViewTextBoxColumn5.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            dataGridViewTextBoxColumn5.DataPropertyName = "Type";
            dataGridViewTextBoxColumn5.HeaderText = "Driveway Type";
            dataGridViewTextBoxColumn5.MinimumWidth = 10;
            dataGridViewTextBoxColumn5.Name = "dataGridViewTextBoxColumn5";
            dataGridViewTextBoxColumn5.ReadOnly = true;
            dataGridViewTextBoxColumn5.Width = 150;
            // 
            // dataGridViewTextBoxColumn6
            // 
            dataGridViewTextBoxColumn6.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            dataGridViewTextBoxColumn6.DataPropertyName = "Waterway";
            dataGridViewTextBoxColumn6.HeaderText = "Waterway";
            dataGridViewTextBoxColumn6.Name = "dataGridViewTextBoxColumn6";
            dataGridViewTextBoxColumn6.ReadOnly = true;
            dataGridViewTextBoxColumn6.Resizable = DataGridViewTriState.False;
            // 
            // dataGridViewTextBoxColumn7
            // 
            dataGridViewTextBoxColumn7.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            dataGridViewTextBoxColumn7.DataPropertyName = "ControlSection";
            dataGridViewTextBoxColumn7.HeaderText = "Control Section";
            dataGridViewTextBoxColumn7.Name = "dataGridViewTextBoxColumn7";
            dataGridViewTextBoxColumn7.ReadOnly = true;
            dataGridViewTextBoxColumn7.SortMode = DataGridViewColumnSortMode.NotSortable;
            // 
            // dataGridViewTextBoxColumn8
            // 
            dataGridViewTextBoxColumn8.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            dataGridViewTextBoxColumn8.DataPropertyName = "CSBMP";
            dataGridViewTextBoxColumn8.HeaderText = "CS Bmp";
            dataGridViewTextBoxColumn8.Name = "dataGridViewTextBoxColumn8";
            dataGridViewTextBoxColumn8.ReadOnly = true;
            dataGridViewTextBoxColumn8.SortMode = DataGridViewColumnSortMode.NotSortable;
            dataGridViewTextBoxColumn8.Visible = false;
            // 
            // dataGridViewTextBoxColumn9
            // 
            dataGridViewTextBoxColumn9.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            dataGridViewTextBoxColumn9.DataPropertyName = "CSEMP";
            dataGridViewTextBoxColumn9.HeaderText = "CS Emp";
            dataGridViewTextBoxColumn9.Name = "dataGridViewTextBoxColumn9";
            dataGridViewTextBoxColumn9.ReadOnly = true;
            dataGridViewTextBoxColumn9.SortMode = DataGridViewColumnSortMode.NotSortable;
            dataGridViewTextBoxColumn9.Visible = false;
            // 
            // dataGridViewTextBoxColumn10
            // 
            dataGridViewTextBoxColumn10.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            dataGridViewTextBoxColumn10.DataPropertyName = "CSMP";
            dataGridViewTextBoxColumn10.HeaderText = "CS MP";
            dataGridViewTextBoxColumn10.Name = "dataGridViewTextBoxColumn10";
            dataGridViewTextBoxColumn10.ReadOnly = true;
            dataGridViewTextBoxColumn10.SortMode = DataGridViewColumnSortMode.NotSortable;
            // 
            // dataGridViewTextBoxColumn11
            // 
            dataGridViewTextBoxColumn11.DataPropertyName = "ID";
            dataGridViewCellStyle6.ForeColor = Color.Red;
            dataGridViewTextBoxColumn11.DefaultCellStyle = dataGridViewCellStyle6;
            dataGridViewTextBoxColumn11.HeaderText = "ID";
            dataGridViewTextBoxColumn11.Name = "dataGridViewTextBoxColumn11";
            dataGridViewTextBoxColumn11.ReadOnly = true;
            dataGridViewTextBoxColumn11.Visible = false;
            dataGridViewTextBoxColumn11.Width = 43;
            // 
            // dataGridViewTextBoxColumn12
            // 
            dataGridViewTextBoxColumn12.DataPropertyName = "UID";
            dataGridViewCellStyle7.ForeColor = Color.Red;
            dataGridViewTextBoxColumn12.DefaultCellStyle = dataGridViewCellStyle7;
            dataGridViewTextBoxColumn12.HeaderText = "UID";
            dataGridViewTextBoxColumn12.Name = "dataGridViewTextBoxColumn12";
            dataGridViewTextBoxColumn12.ReadOnly = true;
            dataGridViewTextBoxColumn12.Visible = false;
            dataGridViewTextBoxColumn12.Width = 51;
            // 
            // DrivewayModuleDockParent
            // 
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(958, 587);
            Controls.Add(_DockPanel);
            Controls.Add(tableLayoutPanel1);
            DockAreas = DockAreas.Float | DockAreas.Document;
            Icon = Resources.DrivewayIcon16;
            Name = "DrivewayModuleDockParent";
            ShowHint = DockState.Document;
            Text = "Driveway Module";
            ToolTipText = "You can click-drag this tab to 'tear' it out and position it wherever you would like on your screen.\"";
            DockStateChanged += Form_DockStateChanged;
            FormClosing += DrivewayModuleDockParent_FormClosing;
            FormClosed += DrivewayModuleDockParent_FormClosed;
            Load += DrivewayModuleDockParent_Load;
            Shown += Form_Shown;
            ((ISupportInitialize)_SelectedPRDataGridView).EndInit();
            tableLayoutPanel1.ResumeLayout(false);
            tableLayoutPanel1.PerformLayout();
            ((ISupportInitialize)_SelectedDrivewayDataGridView).EndInit();
            ResumeLayout(false);
        }

        /// <summary>
        /// InitializeComponent never assigns this field, so it stays null unless set elsewhere;
        /// Dispose checks it before disposing.
        /// </summary>
        private IContainer components;
        private DataGridView _SelectedPRDataGridView;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn1;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn2;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn3;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn4;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn5;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn6;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn7;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn8;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn9;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn10;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn11;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn12;
        private DataGridViewTextBoxColumn PRNo;
        private DataGridViewTextBoxColumn RoadName;
        private Label _SelectedDrivewayLabel;
        private TableLayoutPanel tableLayoutPanel1;
        private DockPanel _DockPanel;
        private Label _SelectedPRSLabels;
        private DataGridView _SelectedDrivewayDataGridView;
        /// <summary>
        /// The image column sits at index 0; the driveway grid's MouseDown treats a click in column
        /// 0 as a request to remove that driveway from the selection.
        /// </summary>
        private DataGridViewImageColumn CheckBox;
        private DataGridViewTextBoxColumn Milepoint;
        private DataGridViewTextBoxColumn RSside;
        private DataGridViewTextBoxColumn AddressNumber;
        private DataGridViewTextBoxColumn Description;
        private DataGridViewTextBoxColumn _colControlSection;
        private DataGridViewTextBoxColumn _colCSMP;
        /// <summary>
        /// Hidden and bound to ID; neither this column nor the hidden UID column is ever shown by
        /// this class.
        /// </summary>
        private DataGridViewTextBoxColumn _colID;
        private DataGridViewTextBoxColumn _colUID;

        #endregion InitializeComponent Implementation

        #region Methods

        /// <summary>
        /// Disposes the traveler, driveway, minimap and custom fields forms if they exist, clears
        /// them through their properties so the setters detach events, and docks fresh instances.
        /// The traveler and minimap go left, the driveway form becomes the document, docs
        /// auto-hides on the right, and custom fields joins the docs pane. The docs form itself is
        /// reused rather than recreated.
        /// </summary>
        private void ApplyDefaultDockPanelState()
        {
            Trace.WriteLine("Applying default Dock Panel state", typeof(DrivewayModuleDockParent).Name);

            _TravelerForm?.Dispose();
            TravelerForm = null;

            _DrivewayForm?.Dispose();
            DrivewayForm = null;

            _MinimapForm?.Dispose();
            MinimapForm = null;

            _CustomFieldsForm?.Dispose();
            CustomFieldsForm = null;


            // Each property read below recreates its form, because the fields were just nulled.
            TravelerForm.Show(_DockPanel, DockState.DockLeft);
            DrivewayForm.Show(_DockPanel);
            DocsForm.Show(_DockPanel, DockState.DockRightAutoHide);
            // This must follow DocsForm.Show, since _DocsForm.Pane is only assigned once the docs
            // form has been shown in the panel.
            CustomFieldsForm.Show(_DocsForm.Pane, _DocsForm);
            MinimapForm.Show(_DockPanel, DockState.DockLeft);
        }

        /// <summary>
        /// Restores the layout from the XML saved at closing; an empty string means no saved
        /// layout, and the defaults are used. If any of the five child forms is not produced, or
        /// loading throws, the saved XML is cleared and the defaults are applied, so a partial
        /// layout is never kept.
        /// </summary>
        private void ApplySavedDockPanelState()
        {
            string dockPanelState = _Settings.DockPanelStateXML;

            if(String.IsNullOrEmpty(dockPanelState))
            {
                ApplyDefaultDockPanelState();
                return;
            }

            List<Type> loadedFormTypes = new List<Type>();

            // Maps each persisted type name to the matching lazy property, creating that form on
            // demand, and records which types it produced. Unknown names return null, so no form
            // is supplied for them.
            DeserializeDockContent deserializer = persistString =>
                {
                    if(persistString == typeof(DrivewayForm).ToString())
                    {
                        loadedFormTypes.Add(typeof(DrivewayForm));
                        return DrivewayForm;
                    }

                    if(persistString == typeof(DrivewayTraveler).ToString())
                    {
                        loadedFormTypes.Add(typeof(DrivewayTraveler));
                        return TravelerForm;
                    }

                    if(persistString == typeof(DocsForm).ToString())
                    {
                        loadedFormTypes.Add(typeof(DocsForm));
                        return DocsForm;
                    }

                    if(persistString == typeof(CustomFieldsForm).ToString())
                    {
                        loadedFormTypes.Add(typeof(CustomFieldsForm));
                        return CustomFieldsForm;
                    }

                    if(persistString == typeof(ModuleMinimapForm).ToString())
                    {
                        loadedFormTypes.Add(typeof(ModuleMinimapForm));
                        return MinimapForm;
                    }

                    return null;
                };


            try
            {
                Trace.WriteLine("Applying saved dock panel state.", typeof(DrivewayModuleDockParent).Name);

                using(var ms = new MemoryStream())
                {
                    // The XML string is written as UTF-16 into memory and rewound to the start, so
                    // LoadFromXml reads it from the beginning without a file on disk.
                    using(var sw = new StreamWriter(ms, Encoding.Unicode))
                    {
                        sw.Write(dockPanelState);
                        sw.Flush();

                        ms.Seek(0, SeekOrigin.Begin);

                        _DockPanel.LoadFromXml(ms, deserializer);
                    }
                }

                // Every one of these five types must have been produced. For example, saved XML
                // listing only the driveway and traveler forms fails at DocsForm and falls back to
                // the defaults.
                var dockFormTypes = new[]
                    {
                        typeof(DrivewayForm), typeof(DrivewayTraveler), typeof(DocsForm), typeof(CustomFieldsForm), typeof(ModuleMinimapForm)
                    };

                //It seems to be a known issue than under certain circumstances docking state is lost and can't be loaded
                foreach(var dockFormType in dockFormTypes)
                {
                    if(loadedFormTypes.Contains(dockFormType) == false)
                    {
                        //This could be a sign that the existing dock panel that the app is trying to create would be invalid, so i'll just clear this out here and 'start over'
                        Trace.WriteLine("Reverting DockPanelState to default", typeof(DrivewayModuleDockParent).Name);

                        // Clearing the stored XML means the next save at closing writes the
                        // default layout. ApplyDefaultDockPanelState replaces any traveler,
                        // driveway, minimap or custom fields form the partial load created.
                        _Settings.DockPanelStateXML = String.Empty;
                        ApplyDefaultDockPanelState();
                        break;
                    }
                }
            }
            catch(Exception ex)
            {
                // A load failure is only traced, and the same reset path as above runs, so the
                // window still opens with the default layout.
                Trace.WriteLine($"Swallowed exception ({ex.GetType().Name}) Loading Saved DockPanelState: {ex.ToHumanReadableString()}", typeof(DrivewayModuleDockParent).Name);

                _Settings.DockPanelStateXML = String.Empty;
                ApplyDefaultDockPanelState();
            }
        }

        /// <summary>
        /// Drives the driveway grid from the PR grid's selected row. With no selected row, it
        /// blanks the label and grid and clears the data manager's current driveway under the hush
        /// key. Otherwise it rebuilds the traveler's map for that PR when the traveler exists,
        /// retitles the label and calls GetSelectedDrivewaysOnPR.
        /// </summary>
        private void GetSelectedPR()
        {
            // Empty out our grid if we don't have any drivewayss
            if(_SelectedPRDataGridView.SelectedRows.Count < 1)
            {
                _SelectedDrivewayLabel.Text = "No selected Driveways";

                _SelectedDrivewayDataGridView.DataSource = null;

                if(_DrivewayDataManager != null)
                {
                    using(new HushHelper(IGNORE_SELECTION_CHANGED))
                    {
                        _DrivewayDataManager.CurrentDriveway = null;
                    }
                }

                return;
            }

            // The cast holds because the PR grid is bound to _PRs.
            var pr = (PR)_SelectedPRDataGridView.SelectedRows[0].DataBoundItem;
            var prDetails = new PRDetails(pr.PRNo, pr.Name);

            // update map
            if(_TravelerForm != null)
            {
                _TravelerForm.PopulateMap(prDetails);
            }

            //update label
            _SelectedDrivewayLabel.Text = "Selected Driveways on " + pr.Name;

            //update datagridbinding for driveways
            GetSelectedDrivewaysOnPR(pr);
        }

        /// <summary>
        /// Makes the grid's selected DrivewayLocation the data manager's current driveway. With no
        /// manager, or no current driveway, it builds a new manager and also hooks
        /// DrivewaySelectionChanged to the support handler. Otherwise it swaps CurrentDriveway
        /// under the hush key, so the grid is not rebound while the user is clicking in it.
        /// </summary>
        private void GetSelectedDrivewayLocation()
        {
            if(_SelectedDrivewayDataGridView.SelectedRows.Count < 1)
            {
                return;
            }

            var driveway = (DrivewayLocation)_SelectedDrivewayDataGridView.SelectedRows[0].DataBoundItem;

            if(_DrivewayDataManager == null || _DrivewayDataManager.CurrentDriveway == null)
            {
                DrivewayDataManager = new DrivewayDataManager(new Driveway.OM.Driveway(driveway), _DrivewayModuleManager);
                DrivewayDataManager.DrivewaySelectionChanged += _DrivewayDataManager_SupportSelectionChanged;
            }
            else
            {
                using(new HushHelper(IGNORE_SELECTION_CHANGED))
                {
                    DrivewayDataManager.CurrentDriveway = new Driveway.OM.Driveway(driveway);
                }
            }
        }

        /// <summary>
        /// Binds the driveway grid to the given PR's list and makes that PR current. The previously
        /// current driveway stays selected if it is in the new list; otherwise row 0 is selected
        /// when the list is not empty. It ends by syncing the data manager. A PR with no dictionary
        /// entry changes nothing, not even _CurrentPR.
        /// </summary>
        private void GetSelectedDrivewaysOnPR(PR pr)
        {
            // The current driveway is read before the grid is rebound so that the earlier choice
            // can be looked up in the new list.
            DrivewayLocation currentDriveway = null;

            if(_DrivewayDataManager != null && _DrivewayDataManager.CurrentDriveway != null)
            {
                currentDriveway = _DrivewayDataManager.CurrentDriveway;
            }

            if(_SelectedDrivewaysOnPRs.ContainsKey(pr))
            {
                _CurrentPR = pr;
                _SelectedDrivewayDataGridView.DataSource = _SelectedDrivewaysOnPRs[pr];

                _SelectedDrivewayDataGridView.ClearSelection();

                //Select the Driveway that was selected on the previous PR if this PR has the same id
                if(currentDriveway != null && _SelectedDrivewaysOnPRs[pr].Contains(currentDriveway))
                {
                    var selectionIndex = _SelectedDrivewaysOnPRs[pr].IndexOf(currentDriveway);
                    _SelectedDrivewayDataGridView.Rows[selectionIndex].Selected = true;

                    if(!_SelectedDrivewayDataGridView.Rows[selectionIndex].Displayed)
                    {
                        _SelectedDrivewayDataGridView.FirstDisplayedScrollingRowIndex = _SelectedDrivewayDataGridView.Rows[selectionIndex].Index;
                    }
                }
                else if(_SelectedDrivewaysOnPRs[pr].Count > 0)
                {
                    //Otherwise just select the first Driveway
                    _SelectedDrivewayDataGridView.Rows[0].Selected = true;
                }

                GetSelectedDrivewayLocation();
            }
        }

        /// <summary>
        /// Runs as one transaction. It creates a temp table, inserts the layer's selected UIDs with
        /// a data adapter, then calls Driveway_ListSelectedLocations on the same transaction, where
        /// that session's temp table is visible, and turns the returned rows into _PRs and
        /// _SelectedDrivewaysOnPRs. Both collections are replaced, not cleared, so grids bound to
        /// the old lists keep showing them until they are rebound.
        /// </summary>
        private void PopulatePRandDrivewayLists()
        {
            // our listed features are off due to the way that .NET caches geometries in a shapestore, which returns inaccurate BBoxes.
            // So, we need to take a round-trip in the map layer's feature table to syncronize the mismatch.  
            DALBase.ExecuteDbTransaction(delegate (DbTransaction transaction)
            {
                // The # prefix makes this a SQL Server temporary table visible only to this
                // connection's session.
                var createTempTable = "Create Table #foo (Uid [int]) ";

                Inline.ExecuteNonQuery(transaction, createTempTable);

                // The cast requires the global connection info to be a SqlServerConnectionInfo;
                // any other type throws InvalidCastException and nothing is listed.
                using(DbDataAdapter tableAdapter = ((SqlServerConnectionInfo)CoreUtils.GlobalUserInfo.ConnectionInfo).CreateDataAdapter())
                {
                    //No explicit datamapping here, even though there are differently-named columns; this works fine/actually does what we need it to,
                    //    being created this way; makes no sense to me either
                    using(var dt = new DataTable())
                    {
                        using(DbCommand cmd = transaction.CreateCommand())
                        {
                            cmd.CommandType = CommandType.Text;
                            cmd.CommandText = "SELECT * FROM #foo";

                            // The SELECT only gives Fill the table's schema, so dt starts empty
                            // with a Uid column for the new rows.
                            tableAdapter.SelectCommand = cmd;
                        }

                        using(DbCommand cmd = transaction.CreateCommand())
                        {
                            cmd.CommandType = CommandType.Text;
                            cmd.CommandText = "INSERT INTO #foo (Uid) VALUES (@uid)";

                            // SourceColumn binds @uid to each row's Uid value when Update runs the
                            // insert.
                            cmd.AddParameter("@uid", DbType.Int32).SourceColumn = "Uid";

                            tableAdapter.InsertCommand = cmd;
                        }

                        tableAdapter.Fill(dt);

                        //Load list into datarow list to make the adapter do it's thing with
                        foreach(int uid in _DrivewayLayer.SelectedUIDs)
                        {
                            var row = dt.NewRow();
                            row["Uid"] = uid;
                            dt.Rows.Add(row);
                        }

                        // UpdatedRowSource None stops results being read back into rows, which
                        // batching requires, and UpdateBatchSize 0 lets the provider send as many
                        // of the per-row INSERTs in one batch as it can.
                        tableAdapter.InsertCommand.UpdatedRowSource = UpdateRowSource.None;
                        tableAdapter.UpdateBatchSize = 0;
                        tableAdapter.Update(dt);
                    }
                }

                _PRs = new BindingList<PR>();
                _SelectedDrivewaysOnPRs = new Dictionary<PR, BindingList<DrivewayLocation>>();

                // Rows with the same PRNo must arrive together. newList and newInnerList change
                // only when an unseen PRNo appears, and each row's driveway goes into the most
                // recently created list; for example, PRNos 5, 5, 7 give PR 5 two driveways and PR
                // 7 one.
                PR newList = null;
                BindingList<DrivewayLocation> newInnerList = null;

                using(DataTable dt = Procs.GetDataTable(transaction, "Driveway_ListSelectedLocations"))
                {
                    foreach(DataRow row in dt.Rows)
                    {
                        // The casts need PRNo and ID to be non-null int columns; FullName goes
                        // through ToSafeString.
                        var id = (int)row["PRNo"];
                        var fullName = row["FullName"].ToSafeString();
                        var drivewayID = (int)row["ID"];

                        // The cast from int together with PR's equality is what finds an existing
                        // entry for this PRNo.
                        if(_PRs.Contains((PR)id) == false)
                        {
                            newList = new PR(id, fullName);
                            _PRs.Add(newList);
                        }

                        if(_SelectedDrivewaysOnPRs.ContainsKey(newList) == false)
                        {
                            newInnerList = new BindingList<DrivewayLocation>();
                            _SelectedDrivewaysOnPRs.Add(newList, newInnerList);
                        }

                        var dl = new DrivewayLocation(drivewayID);
                        // The first row creates the data manager if none exists, seeded with that
                        // row's driveway. Its DrivewaySelectionChanged is hooked to the grid
                        // handler, on top of the PropertyChanged hook that the property setter
                        // adds.
                        if(_DrivewayDataManager == null)
                        {
                            DrivewayDataManager = new DrivewayDataManager(new Driveway.OM.Driveway(dl), _DrivewayModuleManager);
                            DrivewayDataManager.DrivewaySelectionChanged += _DrivewayDataManager_DrivewaySelectionChanged;
                        }

                        newInnerList.Add(dl);
                    }
                }
            }, CoreUtils.GlobalUserInfo.ConnectionInfo);
        }

        /// <summary>
        /// Relies on the grid being bound to _PRs in order, so the list index is the row index. A
        /// PR that is not listed (index -1) is ignored, and an off-screen row is scrolled into
        /// view. Callers clear the old selection first.
        /// </summary>
        private void SelectPRinGrid(PR pr)
        {
            var selectionIndex = _PRs.IndexOf(pr);
            if(selectionIndex < 0)
            {
                return;
            }
            _SelectedPRDataGridView.Rows[selectionIndex].Selected = true;
            if(!_SelectedPRDataGridView.Rows[selectionIndex].Displayed)
            {
                _SelectedPRDataGridView.FirstDisplayedScrollingRowIndex = _SelectedPRDataGridView.Rows[selectionIndex].Index;
            }
        }

        /// <summary>
        /// We don't want the user seeing the layer selection info, here, so we need to update our view
        /// </summary>
        public void UpdateSelectedGrid_OnMapLayerSelectionChanged(object sender, EventArgs e)
        {
            // With no listed PRs there is nothing to match, so _CurrentPR keeps its old value.
            if(_PRs.Count == 0)
            {
                return;
            }

            // Get the selected driveway(s) from the map, get the most recently selected, select the appropriate Driveway in our grid + update Traveler with PR
            //check to make sure our intersect worked and we got a selection back
            List<int> selectedUIDs = _DrivewayLayer.SelectedUIDs.ToList();
            // Only the last UID in SelectedUIDs counts. Its driveway ID is looked up, the PRNo is
            // read from the DRIVEWAY table, and the listed PR with that number becomes current.
            // With no match, _CurrentPR is left unchanged.
            if(selectedUIDs.Count > 0)
            {
                // we want the last selected Driveway
                string sql = string.Format(@"SELECT PRNo
                            FROM dbo.DRIVEWAY
                            WHERE ID = {0}", _DrivewayLayer.GetIDForUID(selectedUIDs.Last()));

                // Only the first column of the first returned row is read below, and it must be a
                // non-null int.
                DataTable dt = Inline.GetDataTable(CoreUtils.GlobalUserInfo.ConnectionInfo, sql);

                if(dt.Rows.Count > 0)
                {
                    //iterate through our list to find the PR that matches, set currentPR
                    foreach(PR pr in _PRs)
                    {
                        if(pr.PRNo == (int)dt.Rows[0][0])
                        {
                            _CurrentPR = pr;
                            break;
                        }
                    }
                }
            }
        }

        #endregion Methods

        /// <summary>
        /// Detaches from the data manager, the layer and the view manager and disposes the minimap
        /// form before the base class is disposed. The data manager unhook, the view manager reset
        /// and the minimap disposal are each wrapped, so one failure is only traced and does not
        /// stop the steps after it.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if(disposing)
            {
                if(components != null)
                {
                    components.Dispose();
                }

                //This could, and did throw an ObjectDisposedException, so just swallow it if it does
                try
                {
                    if(_DrivewayDataManager != null)
                    {
                        _DrivewayDataManager.DrivewaySelectionChanged -= _DrivewayDataManager_DrivewaySelectionChanged;
                    }
                }
                catch(Exception ex)
                {
                    Trace.WriteLine($"Swallowed exception ({ex.GetType().Name}) Unhooking DrivewayDataManager.DrivewaySelectionChanged: {ex.ToString()}", typeof(DrivewayModuleDockParent).Name);
                }

                if(_DrivewayLayer != null)
                {
                    _DrivewayLayer.SelectionChanged -= _DrivewayLayer_SelectionChanged;
                }

                try
                {
                    // Going through the property also clears CurrentView, which unhooks the view's
                    // Disposed event and the layer subscription.
                    ViewManager = null;
                }
                catch(Exception ex)
                {
                    Trace.WriteLine($"Swallowed exception ({ex.GetType().Name}) tryign to set ViewManager to null: {ex.ToHumanReadableString()}", typeof(DrivewayModuleDockParent).Name);
                }

                //Just ensure that the forms're closed and disposed properly
                try
                {
                    _MinimapForm?.Dispose();
                    // Assigning through the property is a plain store here, because the minimap
                    // setter hooks no events.
                    MinimapForm = null;
                }
                catch(Exception ex)
                {
                    Trace.WriteLine($"Swallowed exception ({ex.GetType().Name}) trying to close/dispose the MinimapForm: {ex.ToHumanReadableString()}",
                                    typeof(DrivewayModuleDockParent).Name);
                }
            }


            base.Dispose(disposing);
        }
    }
}
