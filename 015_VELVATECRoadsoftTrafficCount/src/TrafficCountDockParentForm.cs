/*
 * Hosts the traffic count module's tool windows (station, segment map, segment history, ADT, AWDT,
 * AADT, selection info, docs and custom fields) inside one dock panel. The windows are built on
 * first access through properties that all share a single ViewManager and StationDataManager. On
 * Shown the form restores the window layout from the XML kept in the module settings, or builds a
 * default layout, and subscribes to selection changes on the traffic count map layer. A map
 * selection is turned into a PRNo by a database lookup and then highlighted in the selection info
 * grid. On closing, the layout is saved back to the settings and the shared subscriptions are
 * removed; when the ViewManager is disposed, this form closes and disposes itself.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using DALRINOR.Common.DB.PCL;
using DALRINOR.Common.Extensions.PCL;
using DALRINOR.Common.Utils;
using DALRINOR.Entity.Core;
using DALRINOR.Roadsoft.Shared.PCL;
using VELVATEC.Roadsoft.Core;
using VELVATEC.Roadsoft.Shared;
using VELVATEC.Roadsoft.Shared.Lookups;
using WeifenLuo.WinFormsUI.Docking;
using Trace=System.Diagnostics.Trace;

namespace VELVATEC.Roadsoft.TrafficCount
{
    public class TrafficCountDockParentForm : RSLDCBaseDockableForm, IModuleDockParent
    {

        /// <summary>
        /// Raised by OnAddNewPoint with the given PR number wrapped in PointEventArgs.
        /// </summary>
        public event PointEventHandler AddNewPointEvent;
        /// <summary>
        /// Raised when the station form asks to edit a point location; the argument carries the
        /// current station's ID.
        /// </summary>
        public event PointEventHandler EditPointEvent;
        /// <summary>
        /// Relays the station form's print request, with the station ID, to whoever hosts this
        /// module.
        /// </summary>
        public event PrintStationRequestedEventHandler PrintStationRequested;

        /// <summary>
        /// Set only through the ViewManager property so that the Disposed subscription always
        /// follows the current instance; its CurrentView supplies the traffic count map layer.
        /// </summary>
        private ViewManager _ViewManager;
        /// <summary>
        /// Created once in the constructor and handed to every child form, so they all work on the
        /// same station data.
        /// </summary>
        private StationDataManager _StationDataManager;
        

        /// <summary>
        /// Holds the persisted dock layout XML, the module form state and the floating flag that
        /// this form reads and writes.
        /// </summary>
        private TrafficCountModuleSettings _Settings;

        private ModuleInfo _ModuleInfo;
        private TrafficCountModuleManager _ModuleManager;

        /// <summary>
        /// Backing fields for the child windows; each stays null until its property is first read,
        /// and is set back to null when the default layout is rebuilt or the form is disposed.
        /// </summary>
        private StationForm _StationForm;
        private SegmentSelectionMapForm _MapForm;
        private SegmentTCHistoryForm _SegmentTCHistoryForm;
        private SelectionInfoForm _SelectionInfoForm;
        private AADTForm _AADTForm;
        private AWDTForm _AWDTForm;
        private ADTForm _ADTForm;
        private DocsForm _DocsForm;
        private CustomFieldsForm _CustomFieldsForm;

        #region "Default window sizes"
        const int MINWIDTH = 1000;
        const int MINHEIGHT = 650;

        #endregion

        #region Properties

        /// <summary>
        /// Creates the form on first read; assigning null makes the next read build a fresh
        /// instance, which the default layout relies on.
        /// </summary>
        private ADTForm ADTForm
        {
            get
            {
                if (_ADTForm == null)
                {
                    // Assigning through the property rather than the field keeps one path for
                    // setting the form; for MapForm and StationForm that path is where event
                    // wiring happens.
                    this.ADTForm = new ADTForm(_ViewManager,_StationDataManager);
                }
                return _ADTForm;
            }
            set
            {
                if (_ADTForm == value) return;
                _ADTForm = value;
            }
        }

        private AADTForm AADTForm
        {
            get
            {
                if (_AADTForm == null)
                {
                    this.AADTForm = new AADTForm(_ViewManager,_StationDataManager);
                }
                return _AADTForm;
            }
            set
            {
                if (_AADTForm == value) return;
                _AADTForm = value;
            }
        }

        private AWDTForm AWDTForm
        {
            get
            {
                if (_AWDTForm == null)
                {
                    this.AWDTForm = new AWDTForm(_ViewManager,_StationDataManager);
                }
                return _AWDTForm;
            }
            set
            {
                if (_AWDTForm == value) return;
                _AWDTForm = value;
            }
        }

        private CustomFieldsForm CustomFieldsForm
        {
            get
            {
                if (_CustomFieldsForm == null)
                {
                    this.CustomFieldsForm = new CustomFieldsForm(_StationDataManager);
                }
                return _CustomFieldsForm;
            }
            set
            {
                if (_CustomFieldsForm == value) return;
                _CustomFieldsForm = value;
            }
        }

        private DocsForm DocsForm
        {
            get
            {
                if (_DocsForm == null)
                {
                    this.DocsForm = new DocsForm(_StationDataManager, _ModuleManager, _ViewManager);
                }
                return _DocsForm;
            }
            set
            {
                if (_DocsForm == value) return;
                _DocsForm = value;
            }
        }
        
        /// <summary>
        /// The setter moves the SelectedSegmentChanged subscription from the old form to the new
        /// one, so only the current map form drives the history window.
        /// </summary>
        private SegmentSelectionMapForm MapForm
        {
            get
            {
                if (_MapForm == null)
                {
                    this.MapForm = new SegmentSelectionMapForm(_ViewManager,_StationDataManager);
                }
                return _MapForm;
            }
            set
            {
                if (_MapForm == value) return;
                // Unhooking before the swap stops a replaced or disposed map form from still
                // forwarding selections to this form.
                if (_MapForm != null)
                {
                    _MapForm.SelectedSegmentChanged -= _MapForm_SelectedSegmentChanged;
                }
                _MapForm = value;
                if (_MapForm != null)
                {
                    _MapForm.SelectedSegmentChanged += _MapForm_SelectedSegmentChanged;
                }
            }
        }

        /// <summary>
        /// Reads the field, not the property, so a segment selection updates the history window
        /// only if it already exists and never creates one.
        /// </summary>
        private void _MapForm_SelectedSegmentChanged(PointEventArgs e)
        {
            if(_SegmentTCHistoryForm != null)
            {
                _SegmentTCHistoryForm.UpdateData(e.ID);
            }
        }

        /// <summary>
        /// Built on first read from the shared view and station data managers.
        /// </summary>
        private SegmentTCHistoryForm SegmentTCHistoryForm
        {
            get
            {
                if (_SegmentTCHistoryForm == null)
                {
                    this.SegmentTCHistoryForm = new SegmentTCHistoryForm(_ViewManager,_StationDataManager);
                }
                return _SegmentTCHistoryForm;
            }
            set
            {
                if (_SegmentTCHistoryForm == value) return;
                _SegmentTCHistoryForm = value;
            }
        }

        /// <summary>
        /// Built on first read; UpdateSelectedGrid_OnMapLayerSelectionChanged calls SelectPRinGrid
        /// on its backing field.
        /// </summary>
        private SelectionInfoForm SelectionInfoForm
        {
            get
            {
                if (_SelectionInfoForm == null)
                {
                    this.SelectionInfoForm = new SelectionInfoForm(_StationDataManager,_ViewManager);
                }
                return _SelectionInfoForm;
            }
            set
            {
                if (_SelectionInfoForm == value) return;
                _SelectionInfoForm = value;
            }
        }

        /// <summary>
        /// Passes this form as the owner; the setter moves the four station form subscriptions to
        /// the new instance, and setting null detaches them.
        /// </summary>
        private StationForm StationForm
        {
            get
            {
                if (_StationForm == null)
                {
                    this.StationForm = new StationForm(this, _StationDataManager,_ViewManager);
                    
                }
                return _StationForm;
            }
            set
            {
                if (_StationForm == value) return;

                if (_StationForm != null)
                {
                    _StationForm.StationUpdated -= _StationForm_StationUpdated;
                    _StationForm.StationDeleted -= _StationForm_StationDeleted;
                    _StationForm.EditPointLocationRequested -= _StationForm_EditPointLocationRequested;
                    _StationForm.PrintStationRequested -= _StationForm_PrintStationRequested;
                }
                
                _StationForm = value;
                
                if (_StationForm != null)
                {
                    _StationForm.StationUpdated += _StationForm_StationUpdated;
                    _StationForm.StationDeleted += _StationForm_StationDeleted;
                    _StationForm.EditPointLocationRequested += _StationForm_EditPointLocationRequested;
                    _StationForm.PrintStationRequested += _StationForm_PrintStationRequested;
                }
                
            }
        }

        /// <summary>
        /// Unlike the child form properties, this one never creates a value. Its setter keeps
        /// exactly one Disposed subscription on the current view manager, and Dispose sets it to
        /// null to detach.
        /// </summary>
        private ViewManager ViewManager
        {
            get
            {
                return _ViewManager;
            }
            set
            {
                if (_ViewManager == value) return;

                if (_ViewManager != null)
                {
                    _ViewManager.Disposed -= _ViewManager_Disposed;
                }


                _ViewManager = value;

                if (_ViewManager != null)
                {
                    _ViewManager.Disposed += _ViewManager_Disposed;
                }
            }

        }


        #endregion

        /// <summary>
        /// Wraps the PR number in PointEventArgs and raises AddNewPointEvent.
        /// </summary>
        private void OnAddNewPoint(int PRNo)
        {
            PointEventArgs p = new PointEventArgs(PRNo);
            if (p == null) return;
            AddNewPointEvent(p);
        }

        /// <summary>
        /// Wraps the ID in PointEventArgs and raises EditPointEvent.
        /// </summary>
        private void OnEditPoint(int supportID)
        {
            PointEventArgs p = new PointEventArgs(supportID);
            if (p == null) return;
            EditPointEvent(p);
        }
        /// <summary>
        /// Copying the delegate to a local keeps it from changing between the null check and the
        /// call; with no subscribers, nothing happens.
        /// </summary>
        private void OnPrintStationRequested(int stationID)
        {
            PrintStationRequestedEventHandler handler = PrintStationRequested;
            if (handler != null) handler(stationID);
        }

        #region Constructor/Destructor

        /// <summary>
        /// No child windows are created here; they appear on Shown through ApplyDockPanelState,
        /// which needs the settings, station data manager and view manager assigned first.
        /// </summary>
        internal TrafficCountDockParentForm(ViewManager viewManager, TrafficCountModuleSettings settings, ModuleInfo moduleInfo, TrafficCountModuleManager moduleMan)
            : base()
        {

            InitializeComponent();
            // Runs after InitializeComponent so the dock panel the theme applies to already
            // exists.
            DALRINOR.DockPanelSuite.ThemeUtils.SetDockPanelGlobalTheme(this);
            _Settings = settings;
            _ModuleInfo = moduleInfo;
        
            // Built from the viewManager argument directly, before the property is assigned below.
            _StationDataManager = new StationDataManager(viewManager,moduleMan);
            ViewManager = viewManager;
            // The title suffix is added only when the user's traffic count permission is exactly
            // ReadOnly.
            if(CoreUtils.GlobalUserInfo[RoadsoftModuleType.TrafficCount]==ModulePermissions.ReadOnly) {
                Text += " (Read Only)";
            }
            _ModuleManager = moduleMan;
            // The subscription is made through the type name, so it lives outside this form; it is
            // removed again in the FormClosing handler.
            LookupTriggers.RefreshLookups += LookupTriggers_RefreshLookups;
        }

        #endregion

        /// <summary>
        /// Reloads the OM lookups when the shared trigger fires; any failure is shown to the user
        /// rather than passed back to the code that raised the trigger.
        /// </summary>
        void LookupTriggers_RefreshLookups(object sender, EventArgs e)
        {
            try
            {
                OM.Lookups.RefreshLookups();
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
        }

        /// <summary>
        /// This occurs on FormClosed (not FormClosing)
        /// </summary>
        void TrafficCounterDockParent_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Calls RequestShowMapForms on the view manager only after the module window has
            // actually closed.
            _ViewManager.RequestShowMapForms();
        }

        /// <summary>
        /// This occurs on FormClosing (not FormClosed)
        /// </summary>
        void TrafficCounterDockParentForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            try
            {
                // Pending station edits are checked first, before the layout is saved and the
                // subscriptions are removed.
                _StationForm.CheckForChanges();

                // Persist the state of the dock panel.
                string tempfile = System.IO.Path.Combine(CoreUtils.LocalAppDataPath, System.IO.Path.GetFileName(System.IO.Path.GetTempFileName()));
                // SaveAsXml writes to a file, so the layout goes through a temporary file in the
                // local app data folder. Only the file name is taken from Path.GetTempFileName,
                // which also creates an empty file in the system temp folder. The saved text is
                // then read back into the settings.
                try
                {
                    _DockPanel.SaveAsXml(tempfile);
                    string savedState = System.IO.File.ReadAllText(tempfile);
                    // This XML is what ApplyDockPanelState reads the next time the form is shown.
                    _Settings.DockPanelStateXML = savedState;
                }
                finally
                {
                    // Docked forms will still be open, but won't 
                    //  receive refresh events
                    Shared.Lookups.LookupTriggers.RefreshLookups -=
                        LookupTriggers_RefreshLookups;

                    // Disconnect from events
                    ((VELVATEC.Tatuk.MapLayer)_ViewManager.CurrentView.MapLayers[DALRINOR.Roadsoft.Shared.PCL.RoadsoftLayerType.TrafficCount])
                        .SelectionChanged -= new EventHandler(UpdateSelectedGrid_OnMapLayerSelectionChanged);
                    // Runs inside the finally block after both subscriptions are removed, so the
                    // unhooking happens even when saving fails; a failed delete is only traced,
                    // and closing continues.
                    try
                    {
                        System.IO.File.Delete(tempfile);
                    }
                    catch (Exception swallow)
                    {
                        Trace.WriteLine("Swallowed exception ("+swallow.GetType().Name+") trying to delete temp dockpanel state persistance file: "+tempfile +" : "+ swallow.ToHumanReadableString(),typeof(TrafficCountDockParentForm).Name);
                    }
                }

            }
            catch (Exception exc)
            {
                // Errors are shown but e.Cancel is not set, so the form still closes.
                CommonUtils.DisplayException(exc, this);
            }

        }
        
        /// <summary>
        /// Performed when the form is shown (after repositioning)
        /// </summary>
        void Form_Shown(object sender, EventArgs e)
        {
            try
            {
                // Runs at Shown so the saved size and position apply after Windows has placed the
                // form. Bind and Apply come before the dock layout, and the map layer selection
                // subscription is added last, once the selection info form exists.
                _Settings.ModuleFormState.BindTo(this);
                _Settings.ModuleFormState.Apply();
                // This call creates the child windows, either from the saved XML or from the
                // default layout.
                ApplyDockPanelState();
                
                // If the map window was restored into any of the four auto-hide states, making it
                // the active auto-hide content slides it out so it is visible right away.
                if(new[] { DockState.DockTopAutoHide, DockState.DockLeftAutoHide, DockState.DockBottomAutoHide, DockState.DockRightAutoHide }.Contains(MapForm.DockState))
                {
                    _DockPanel.ActiveAutoHideContent = MapForm;
                }

                ((VELVATEC.Tatuk.MapLayer)_ViewManager.CurrentView.MapLayers[RoadsoftLayerType.TrafficCount]).SelectionChanged += UpdateSelectedGrid_OnMapLayerSelectionChanged;
                
            }
            catch (Exception exc)
            {
                CommonUtils.DisplayException(exc, this);
            }
        }

        /// <summary>
        /// Forwards the current station's ID from the shared station data manager as an edit-point
        /// request.
        /// </summary>
        void _StationForm_EditPointLocationRequested(object sender, EventArgs e)
        {
            try
            {
                int PRNo = this._StationDataManager.CurrentStation.ID;
                OnEditPoint(_StationDataManager.CurrentStation.ID);
            }
            catch (Exception exc)
            {
                CommonUtils.DisplayException(exc, this);
            }
        }

        /// <summary>
        /// Occurs when the _StationForm detects that they are trying to
        /// print the currently displayed station.  (Doing so would display
        /// a slightly outdated version, so we tell the calling module to 
        /// print it instead).
        /// </summary>
        /// <param name="stationID"></param>
        void _StationForm_PrintStationRequested(int stationID)
        {
            // Passes the station ID straight through to OnPrintStationRequested.
            OnPrintStationRequested(stationID);
        }

        void _StationForm_StationDeleted(UpdateStationEventArgs e)
        {
            try
            {
                throw new NotImplementedException("StationForm.StationDeleted not implemented.");
            }
            catch (Exception exc)
            {
                CommonUtils.DisplayException(exc, this);
            }
        }

        void _StationForm_StationUpdated(UpdateStationEventArgs e)
        {
            try
            {
                throw new NotImplementedException("StationForm.StationUpdate not implemented");
            }
            catch (Exception exc)
            {
                CommonUtils.DisplayException(exc, this);
            }
        }

        /// <summary>
        /// Closing and disposing here means disposing the view manager tears down this module
        /// window; during Dispose, setting ViewManager to null removes this handler.
        /// </summary>
        void _ViewManager_Disposed(object sender, EventArgs e)
        {        
            try
            {
                Close();
                Dispose();
            }
            catch (Exception exc)
            {
                 CommonUtils.DisplayException(exc, this);
            }
        }

        /// <summary>
        /// Disposes any existing child windows and clears them through their setters, which also
        /// detach event handlers. The property getters then create fresh instances and place them
        /// in a fixed layout.
        /// </summary>
        private void ApplyDefaultDockPanelState()
        {
            Trace.WriteLine("Applying default Dock Panel state", typeof(TrafficCountDockParentForm).Name);
            // dispose every form.
            if(_SelectionInfoForm!=null)
            {
                _SelectionInfoForm.Dispose();
            }
            // Going through the setter rather than the field is what unhooks the events on
            // StationForm and MapForm before the getters below build new ones.
            this.SelectionInfoForm = null;
            if (_StationForm != null)
            {
                _StationForm.Dispose();
            }
            this.StationForm = null;
            if (_MapForm != null)
            {
                _MapForm.Dispose();
            }
            this.MapForm = null;
            if (_SegmentTCHistoryForm != null)
            {
                _SegmentTCHistoryForm.Dispose();
            }
            this.SegmentTCHistoryForm = null;
            if (_AADTForm != null)
            {
                _AADTForm.Dispose();
            }
            this.AADTForm = null;
            if (_AWDTForm != null)
            {
                _AWDTForm.Dispose();
            }
            this.AWDTForm = null;
            if (_ADTForm != null)
            {
                _ADTForm.Dispose();
            }
            this.ADTForm = null;
            if (_CustomFieldsForm != null)
            {
                _CustomFieldsForm.Dispose();
            }
            this.CustomFieldsForm = null;
            if (_DocsForm != null)
            {
                _DocsForm.Dispose();
            }
            this.DocsForm = null;
            

            // Position everything where we want it.
            StationForm.Show(_DockPanel, DockState.Document);
            // Layout: the station form fills the document area and the map docks on the left.
            MapForm.Show(_DockPanel, DockState.DockLeft);
            // Splits the map's pane and puts the history window in the bottom 0.25 of it.
            SegmentTCHistoryForm.Show(MapForm.Pane, DockAlignment.Bottom, 0.25);
            // StationForm.DockPanel is the same _DockPanel the station form was just shown in.
            // ADT, AWDT, AADT and Docs all dock right and therefore share one tabbed pane.
            ADTForm.Show(StationForm.DockPanel, DockState.DockRight);
            AWDTForm.Show(StationForm.DockPanel, DockState.DockRight);
            AADTForm.Show(StationForm.DockPanel, DockState.DockRight);
            SelectionInfoForm.Show(_DockPanel, DockState.DockTop);
            // Splits the station form's pane, giving custom fields the right-hand 0.3.
            CustomFieldsForm.Show(StationForm.Pane, DockAlignment.Right, 0.3);
            DocsForm.Show(StationForm.DockPanel, DockState.DockRight);
            
            // Showing again brings the map and ADT windows to the front of their panes, so ADT is
            // the visible tab among the right-docked windows.
            MapForm.Show();
            ADTForm.Show();
        }

        /// <summary>
        /// Applies the docking panel state specified in the persisted _Settings.DockPanelStateXML.
        /// If the DockPanelState is blank, or contains an error, it will display the default state.
        /// </summary>
        private void ApplyDockPanelState()
        {
            // An empty or missing saved layout goes straight to the default layout.
            string savedState = this._Settings.DockPanelStateXML;
            if (String.IsNullOrEmpty(savedState))
            {
                ApplyDefaultDockPanelState();
                return;
            }
            // Records which window types the saved XML actually restored; this is checked after
            // loading.
            var loadedForms = new List<Type>();
            // The dock panel calls this for each persist string in the XML. A matching type name
            // returns the window through its property, which creates it if needed, and records the
            // type; an unrecognised string returns null.
            DeserializeDockContent deserializeDockContent = persistString =>
                {
                    if (persistString == typeof(StationForm).ToString())
                    {
                        loadedForms.Add(typeof(StationForm));
                        return StationForm;
                    }
                    if (persistString == typeof(SelectionInfoForm).ToString())
                    {
                        loadedForms.Add(typeof(SelectionInfoForm));
                        return SelectionInfoForm;
                    }
                    if (persistString == typeof(SegmentSelectionMapForm).ToString())
                    {
                        loadedForms.Add(typeof(SegmentSelectionMapForm));
                        return MapForm;
                    }
                    if (persistString == typeof(SegmentTCHistoryForm).ToString())
                    {
                        loadedForms.Add(typeof(SegmentTCHistoryForm));
                        return SegmentTCHistoryForm;
                    }
                    if (persistString == typeof (AADTForm).ToString())
                    {
                        loadedForms.Add(typeof (AADTForm));
                        return AADTForm;
                    }
                    if (persistString == typeof(AWDTForm).ToString())
                    {
                        loadedForms.Add(typeof(AWDTForm));
                        return AWDTForm;
                    }
                    if (persistString == typeof(ADTForm).ToString())
                    {
                        loadedForms.Add(typeof(ADTForm));
                        return ADTForm;
                    }
                    if (persistString ==typeof(DocsForm).ToString())
                    {
                        loadedForms.Add(typeof(DocsForm));
                        return this.DocsForm;
                    }
                    if (persistString==typeof(CustomFieldsForm).ToString())
                    {
                        loadedForms.Add(typeof(CustomFieldsForm));
                        return CustomFieldsForm;
                    }
                    return null;
                };

            try
            {
                Trace.WriteLine("Applying saved dock panel state.", typeof(TrafficCountDockParentForm).Name);
                // The saved XML string is written as UTF-16 into a memory stream.
                using (var ms = new System.IO.MemoryStream())
                using (var sw = new System.IO.StreamWriter(ms, System.Text.Encoding.Unicode))
                {
                    sw.Write(savedState);
                    sw.Flush();
                    // Rewinding is required: after the write and flush the position is at the end,
                    // and LoadFromXml would read nothing.
                    ms.Seek(0, System.IO.SeekOrigin.Begin);
                    _DockPanel.LoadFromXml(ms, deserializeDockContent);
                }
                // file is corrupt or old (and some forms that should be there aren't, so I'm overriding)
                foreach (var type in new[]{ 
                    typeof(StationForm),typeof(SegmentSelectionMapForm),
                    typeof(SelectionInfoForm),typeof(SegmentTCHistoryForm),
                    typeof(AADTForm),typeof(AWDTForm),typeof(ADTForm),
                    typeof(DocsForm),typeof(CustomFieldsForm)})
                {
                    // If any of the nine window types was not restored, the whole saved layout is
                    // discarded. For example, XML with eight entries but no DocsForm clears the
                    // setting and rebuilds the default, which also disposes the windows just
                    // loaded. The break keeps the default from being applied more than once.
                    if (!loadedForms.Contains(type))
                    {
                        Trace.WriteLine("Reverting DockPanelState to default", typeof(TrafficCountDockParentForm).Name);
                        _Settings.DockPanelStateXML = String.Empty;
                        ApplyDefaultDockPanelState();
                        break;
                    }
                }
            }
            catch (Exception exc)
            {
                // A load failure is only traced. Clearing the setting means later opens also start
                // from the default, unless a new layout is saved at close.
                Trace.WriteLine("Swallowed exception (" + exc.GetType().Name + ") Loading Saved DockPanelState: " + exc.ToHumanReadableString(), typeof(TrafficCountDockParentForm).Name);
                _Settings.DockPanelStateXML = string.Empty;
                ApplyDefaultDockPanelState();
                return;
            }
        }
        /// <summary>
        /// Replaces the stored module info; nothing else in this form is refreshed.
        /// </summary>
        public void SetCurrentModuleInfo(ModuleInfo info)
        {
            _ModuleInfo = info;
        }

        /// <summary>
        /// Creates the custom fields window if it does not exist yet, then asks it to load its
        /// data.
        /// </summary>
        public void PopulateCustomFields()
        {
            CustomFieldsForm.PopulateData();
        }

        #region IModuleDockParent Members

        /// <summary>
        /// Always reports TrafficCount, the same module key the constructor uses for the permission
        /// check.
        /// </summary>
        public DALRINOR.Roadsoft.Shared.PCL.RoadsoftModuleType Module
        {
            get
            {
                return DALRINOR.Roadsoft.Shared.PCL.RoadsoftModuleType.TrafficCount;
            }
        }

        /// <summary>
        /// Only Document and Float states are recorded: Float sets FormStateIsFloating to true and
        /// Document sets it to false, while any other state leaves the setting unchanged.
        /// </summary>
        void Form_DockStateChanged(object sender, EventArgs e)
        {
            var frm = (IModuleDockParent)sender;
            if ((frm.DockState != DockState.Document) && (frm.DockState != DockState.Float))
            {
                return;
            }
            _Settings.FormStateIsFloating = (frm.DockState == DockState.Float);
        }

        #endregion

        #region IModuleDockParent Members
        /// <summary>
        /// Explicit interface members that expose the base dock state and its change event through
        /// IModuleDockParent.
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
        #endregion

        /// <summary>
        /// Uses the last UID in the layer's selection. For selected UIDs [12, 40], 40 is mapped to
        /// a station ID, its PRNo is read from TCOUNT_Station, and that PR is selected in the grid.
        /// An empty selection, or a null view manager after disposal, does nothing.
        /// </summary>
        public void UpdateSelectedGrid_OnMapLayerSelectionChanged(object sender, EventArgs e)
        {
            if (_ViewManager == null) return;
            var trafficCountEditLayer = 
                (BuiltinMapLayer)_ViewManager.CurrentView.MapLayers[RoadsoftLayerType.TrafficCount];

            var SelectedIDs = trafficCountEditLayer.SelectedUIDs.ToList();
            if (SelectedIDs.Count > 0)
            {


                string sqlstring = String.Format(@"SELECT PRNo
                            FROM dbo.TCOUNT_Station
                            WHERE ID = {0}",
                    trafficCountEditLayer.GetIDForUID(SelectedIDs.Last()));
                DataTable SelectedRow =
                    DALRINOR.Common.DB.PCL.DALUtils.Inline.GetDataTable(
                        CoreUtils.GlobalUserInfo.ConnectionInfo,
                        sqlstring);
                // If no station row matches the ID, the grid selection is left as it is.
                if (SelectedRow.Rows.Count > 0)
                {

                    // The first column of the first row is unboxed as int and then cast to PR.
                    _SelectionInfoForm.SelectPRinGrid((PR)(int)SelectedRow.Rows[0][0]);
                }
            }
        }

        

        #region Overrides
        /// <summary>
        /// Each window's disposal and clearing has its own try block, so one failure is traced and
        /// the rest still run. Clearing ViewManager at the end removes the Disposed handler before
        /// the base form is disposed.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }

                try
                {
                    if (_StationForm != null) { _StationForm.Dispose(); }
                    this.StationForm = null;
                }
                catch (Exception ex) { Trace.WriteLine("Swallowed exception (" + ex.GetType().Name + ") trying to set StationForm = null: " + ex.ToHumanReadableString(), typeof(TrafficCountDockParentForm).Name); }

                try
                {
                    if (_MapForm != null) { _MapForm.Dispose(); }
                    this.MapForm = null;
                }
                catch (Exception ex) { Trace.WriteLine("Swallowed exception (" + ex.GetType().Name + ") trying to set MapForm = null: " + ex.ToHumanReadableString(), typeof(TrafficCountDockParentForm).Name); }

                try
                {
                    if (_AADTForm != null) { _AADTForm.Dispose(); }
                    this.AADTForm = null;
                }
                catch (Exception ex) { Trace.WriteLine("Swallowed exception (" + ex.GetType().Name + ") trying to set AADTForm = null: " + ex.ToHumanReadableString(), typeof(TrafficCountDockParentForm).Name); }

                try
                {
                    if (_SelectionInfoForm != null) { _SelectionInfoForm.Dispose(); }
                    this.SelectionInfoForm = null;
                }
                catch (Exception ex) { Trace.WriteLine("Swallowed exception (" + ex.GetType().Name + ") trying to set SelectionInfoForm = null: " + ex.ToHumanReadableString(), typeof(TrafficCountDockParentForm).Name); }

                try
                {
                    if (_StationForm != null) { _StationForm.Dispose(); }
                    this.StationForm = null;
                }
                catch (Exception ex) { Trace.WriteLine("Swallowed exception (" + ex.GetType().Name + ") trying to set StationForm = null: " + ex.ToHumanReadableString(), typeof(TrafficCountDockParentForm).Name); }

                try
                {
                    if (_AWDTForm != null) { _AWDTForm.Dispose(); }
                    this.AWDTForm = null;
                }
                catch (Exception ex) { Trace.WriteLine("Swallowed exception (" + ex.GetType().Name + ") trying to set AWDTForm = null: " + ex.ToHumanReadableString(), typeof(TrafficCountDockParentForm).Name); }

                try
                {
                    if (_ADTForm != null) { _ADTForm.Dispose(); }
                    this.ADTForm = null;
                }
                catch (Exception ex) { Trace.WriteLine("Swallowed exception (" + ex.GetType().Name + ") trying to set ADTForm = null: " + ex.ToHumanReadableString(), typeof(TrafficCountDockParentForm).Name); }

                try
                {
                    if (_DocsForm != null) { _DocsForm.Dispose(); }
                    this.DocsForm = null;
                }
                catch (Exception ex) { Trace.WriteLine("Swallowed exception (" + ex.GetType().Name + ") trying to set DocsForm = null: " + ex.ToHumanReadableString(), typeof(TrafficCountDockParentForm).Name); }

                try
                {
                    ViewManager = null;
                }
                catch (Exception ex) { Trace.WriteLine("Swallowed exception (" + ex.GetType().Name + ") setting ViewManager=null: " + ex.ToHumanReadableString(), typeof(TrafficCountDockParentForm).Name); }

            }
            base.Dispose(disposing);
        }
        #endregion

        #region InitializeComponent

        /// <summary>
        /// Container for designer components; Dispose disposes it when it exists.
        /// </summary>
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Fills the whole form and hosts every child window; ApplyDockPanelState and FormClosing
        /// load and save its layout.
        /// </summary>
        private WeifenLuo.WinFormsUI.Docking.DockPanel _DockPanel;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn1;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn2;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn3;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn4;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn5;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn6;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn7;

        /// <summary>
        /// Right and bottom docked windows start at 0.2 of the panel, and DockAreas limits this
        /// form itself to Float or Document. The four handlers wired at the end drive saving the
        /// layout, restoring it on Shown, showing the map forms after close, and tracking the
        /// floating state.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TrafficCountDockParentForm));
            this._DockPanel = new WeifenLuo.WinFormsUI.Docking.DockPanel();
            this.dataGridViewTextBoxColumn1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn3 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn4 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn5 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn6 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn7 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.SuspendLayout();
            // 
            // _DockPanel
            // 
            this._DockPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this._DockPanel.DockBackColor = System.Drawing.SystemColors.Control;
            this._DockPanel.DockBottomPortion = 0.2D;
            this._DockPanel.DockRightPortion = 0.2D;
            this._DockPanel.DocumentStyle = WeifenLuo.WinFormsUI.Docking.DocumentStyle.DockingWindow;
            this._DockPanel.Location = new System.Drawing.Point(0, 0);
            this._DockPanel.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this._DockPanel.Name = "_DockPanel";
            this._DockPanel.ShowDocumentIcon = true;
            this._DockPanel.Size = new System.Drawing.Size(1148, 947);
            this._DockPanel.TabIndex = 1;
            // 
            // dataGridViewTextBoxColumn1
            // 
            this.dataGridViewTextBoxColumn1.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.dataGridViewTextBoxColumn1.DataPropertyName = "PRNo";
            this.dataGridViewTextBoxColumn1.HeaderText = "PR No";
            this.dataGridViewTextBoxColumn1.Name = "dataGridViewTextBoxColumn1";
            this.dataGridViewTextBoxColumn1.ReadOnly = true;
            this.dataGridViewTextBoxColumn1.Width = 65;
            // 
            // dataGridViewTextBoxColumn2
            // 
            this.dataGridViewTextBoxColumn2.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.dataGridViewTextBoxColumn2.DataPropertyName = "Name";
            this.dataGridViewTextBoxColumn2.HeaderText = "RoadName";
            this.dataGridViewTextBoxColumn2.Name = "dataGridViewTextBoxColumn2";
            this.dataGridViewTextBoxColumn2.ReadOnly = true;
            // 
            // dataGridViewTextBoxColumn3
            // 
            this.dataGridViewTextBoxColumn3.DataPropertyName = "MilePoint";
            this.dataGridViewTextBoxColumn3.HeaderText = "Milepoint";
            this.dataGridViewTextBoxColumn3.Name = "dataGridViewTextBoxColumn3";
            this.dataGridViewTextBoxColumn3.ReadOnly = true;
            // 
            // dataGridViewTextBoxColumn4
            // 
            this.dataGridViewTextBoxColumn4.DataPropertyName = "CounterType";
            this.dataGridViewTextBoxColumn4.HeaderText = "Counter Type";
            this.dataGridViewTextBoxColumn4.Name = "dataGridViewTextBoxColumn4";
            this.dataGridViewTextBoxColumn4.ReadOnly = true;
            // 
            // dataGridViewTextBoxColumn5
            // 
            this.dataGridViewTextBoxColumn5.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.dataGridViewTextBoxColumn5.DataPropertyName = "CountDate";
            this.dataGridViewTextBoxColumn5.HeaderText = "Counter Date";
            this.dataGridViewTextBoxColumn5.Name = "dataGridViewTextBoxColumn5";
            this.dataGridViewTextBoxColumn5.ReadOnly = true;
            // 
            // dataGridViewTextBoxColumn6
            // 
            this.dataGridViewTextBoxColumn6.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.dataGridViewTextBoxColumn6.DataPropertyName = "Memo";
            this.dataGridViewTextBoxColumn6.HeaderText = "Memo";
            this.dataGridViewTextBoxColumn6.Name = "dataGridViewTextBoxColumn6";
            this.dataGridViewTextBoxColumn6.ReadOnly = true;
            this.dataGridViewTextBoxColumn6.Visible = false;
            // 
            // dataGridViewTextBoxColumn7
            // 
            this.dataGridViewTextBoxColumn7.DataPropertyName = "ID";
            this.dataGridViewTextBoxColumn7.HeaderText = "ID";
            this.dataGridViewTextBoxColumn7.Name = "dataGridViewTextBoxColumn7";
            this.dataGridViewTextBoxColumn7.Visible = false;
            // 
            // TrafficCountDockParentForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 17F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1148, 947);
            this.Controls.Add(this._DockPanel);
            this.DockAreas = WeifenLuo.WinFormsUI.Docking.DockAreas.Float | WeifenLuo.WinFormsUI.Docking.DockAreas.Document;
            this.Icon = VELVATEC.Roadsoft.TrafficCount.Properties.Resources.car_add_icon;
            this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.Name = "TrafficCountDockParentForm";
            this.Text = "Traffic Count Module";
            this.ToolTipText = "You can click-drag this tab to \'tear\' it out and position it wherever you would l" +
    "ike on your screen.\"";
            this.DockStateChanged += new System.EventHandler(this.Form_DockStateChanged);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.TrafficCounterDockParentForm_FormClosing);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.TrafficCounterDockParent_FormClosed);
            this.Shown += new System.EventHandler(this.Form_Shown);
            this.ResumeLayout(false);

        }
        #endregion
    }
}
