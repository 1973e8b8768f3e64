using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DALRINOR.Common.DB.PCL;
using DALRINOR.Common.Extensions.PCL;
using DALRINOR.Common.PCL;
using DALRINOR.Common.Utils;
using DALRINOR.Entity.Storage;
using DALRINOR.Roadsoft.Shared.PCL;
using DALRINOR.SmartPropertyGrid;
using VELVATEC.Roadsoft.Core;
using VELVATEC.Roadsoft.Shared;
using VELVATEC.Roadsoft.Shared.Forms;
using VELVATEC.Roadsoft.TrafficSignal.OM;
using VELVATEC.Tatuk;
using VisualHint.SmartPropertyGrid;
using VELVATEC.Common.DB.DALUtils;
using Signal = VELVATEC.Roadsoft.TrafficSignal.OM.Signal;
using SignalLocation = VELVATEC.Roadsoft.TrafficSignal.OM.SignalLocation;
using View = VELVATEC.Roadsoft.Core.View;
using VELVATEC.Roadsoft.Shared.EnhancedLookup;
using DataGridViewAutoSizeColumnMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode;
using DataGridViewTextBoxColumn = System.Windows.Forms.DataGridViewTextBoxColumn;

namespace VELVATEC.Roadsoft.TrafficSignal
{
    internal partial class TrafficSignalModuleForm : RSLDCBaseDockableForm
    {
        /// <summary>
        /// Background colour for the two cabinet rows in the location grid, applied only when the
        /// communication cabinet stands at this same location, that is, when the cabinet's route
        /// number and milepoint equal the location's PRNo and Milepoint.
        /// </summary>
        private readonly Color _CabinetColor = Color.LightGoldenrodYellow;
        private readonly Color _ArchiveColor = Color.LightGray;
        private readonly Color _ArchiveLinkColor = Color.DarkGray;
        #region Private Members
        /// <summary>
        /// Source of the current location/signal object that every grid row is bound to. Its three
        /// events are hooked in the constructor and unhooked again in Dispose in the designer part,
        /// so any new subscription made here needs a matching unhook there.
        /// </summary>
        private TrafficSignalDataManager _TrafficSignalDataManager;
        private ViewManager _ViewManager;
        private TrafficSignalModuleSettings _Settings;
        private View _CurrentView;
        /// <summary>
        /// Map layer holding the signal shapes of the current view. It is written only through
        /// CurrentView, so it is null whenever no view is current, and it is used to remove a
        /// deleted signal's shape from the map.
        /// </summary>
        private BuiltinMapLayer _TrafficSignalLayer;
        /// <summary>
        /// Set once in the constructor from the user's permission for the traffic-signal module.
        /// When true, the Load handler disables the editing controls, PopulateLocationGrid does not
        /// re-enable Add and Defaults, and ToggleUnsavedChangesIndication leaves Save and Undo
        /// disabled.
        /// </summary>
        private bool _ReadOnly;
        private TrafficSignalModuleDockParent _Parent;
        /// <summary>
        /// Default loaded by the "Set to Defaults" menu item; each click replaces it with a fresh
        /// one for the current device.
        /// </summary>
        private SignalDefault _SignalDefault;
        /// <summary>
        /// Defaults editor opened by "Edit Defaults..."; the FormClosed delegate stored in
        /// SignalDel sets it back to null.
        /// </summary>
        private DefaultsDockParent _DefaultsDockParent;
        /// <summary>
        /// One-shot switch: while it is set, the next TrafficSignalDataChanged event is swallowed
        /// and the switch is cleared, so a data change raised by a pole or span assignment dialog
        /// does not mark the signal as unsaved.
        /// </summary>
        private bool _DoNotFlagChange;
        /// <summary>
        /// While true, CheckForChanges returns at once and selecting a row in the category grid
        /// neither prompts nor reloads a signal. Code sets it around bulk inserts, grid rebuilds
        /// and assignment dialogs so that the selection changes they cause run no save prompt and
        /// load no signal.
        /// </summary>
        private bool _SkipCheckChange;
        /// <summary>
        /// Keeps the FormClosed delegate built in EditSignalToolStripMenuItem_Click, so that the
        /// lambda can refer to itself and unsubscribe from the defaults form when that form closes.
        /// </summary>
        private FormClosedEventHandler SignalDel;
        #endregion Private Members

        private enum PropertyIDs
        {
            AddSignal = -1,
            DeleteSignal = -2,
            EditLocation = -3,
        }


        #region Public Events

        #region SignalUpdated

        /// <summary>
        /// Fires when traffic signal is updated.
        /// </summary>
        public event UpdateTrafficSignalEventHandler SignalUpdated;


        /// <summary>
        /// Fires the SignalUpdate event.
        /// </summary>
        /// <param name="signal"></param>
        private void OnTrafficSignalUpdated(Signal signal)
        {
            // Wraps the saved signal in event args for SignalUpdated subscribers;
            // SaveExistingSignal calls this right after a successful Save.
            var e = new UpdateTrafficSignalEventArgs(signal);
            if (e != null)
            {
                SignalUpdated(e);
            }
        }

        #endregion SignalUpdated


        #region EditTrafficSignalLocationRequested

        /// <summary>
        /// Raised when the user confirms the "Edit Location..." link; the form does not edit the
        /// location itself and leaves that to whichever handler is attached.
        /// </summary>
        public event EditTrafficSignalLocationRequestedEventHandler EditTrafficSignalLocationRequested;

        private void OnEditTrafficSignalLocationRequested()
        {
            // The args carry the location ID of the data manager's CurrentLocation, so the manager
            // must have a current location when the link is clicked.
            var args = new TrafficSignalLocationEditEventArgs(_TrafficSignalDataManager.CurrentLocation.LocationID);

            // The delegate is copied into a local before the null check, so a handler removed
            // between the check and the call cannot make the call fail, and with no subscribers
            // nothing happens.
            var handler = EditTrafficSignalLocationRequested;
            if (handler != null)
            {
                handler(this, args);
            }
        }

        #endregion EditTrafficSignalLocationRequested


        #region PrintTrafficSignalRequested

        /// <summary>
        /// Raised by the Print button; the form does no printing itself and only hands the number
        /// to the attached handler.
        /// </summary>
        public event PrintTrafficSignalRequestedEventHandler PrintSignalRequested;

        /// <summary>
        /// Fires PrintSignalRequested event.
        /// </summary>
        /// <param name="signalID">The ID to print.</param>
        private void OnPrintTrafficSignalRequested(int signalID)
        {
            // Same local-copy pattern as the other raisers: with no subscriber the click has no
            // effect.
            PrintTrafficSignalRequestedEventHandler handler = PrintSignalRequested;
            if (handler != null)
            {
                handler(signalID);
            }
        }

        #endregion PrintTrafficSignalRequested

        #endregion Public Events


        #region Properties
        /// <summary>
        /// Gets or sets the current <see cref="View"/>
        /// </summary>
        private View CurrentView
        {
            get
            {
                return _CurrentView;
            }
            // Switching views moves the Disposed subscription from the old view to the new one and
            // reads the TrafficSignal layer out of the new view's layer collection; assigning null
            // clears TrafficSignalLayer as well, and assigning the view already current does
            // nothing.
            set
            {
                if (_CurrentView != value)
                {
                    //Unhook previous view
                    if (_CurrentView != null)
                    {
                        _CurrentView.Disposed -= _CurrentView_Disposed;
                        TrafficSignalLayer = null;
                    }

                    _CurrentView = value;

                    //Hook up new view
                    if (_CurrentView != null)
                    {
                        _CurrentView.Disposed += _CurrentView_Disposed;
                        // The cast assumes that the layer stored under
                        // RoadsoftLayerType.TrafficSignal is a BuiltinMapLayer; a layer of any
                        // other type would raise InvalidCastException here.
                        TrafficSignalLayer = (BuiltinMapLayer)_CurrentView.MapLayers[RoadsoftLayerType.TrafficSignal];
                    }
                }
            }
        }

        /// <summary>
        /// Reports unsaved edits by reading the Undo button's Enabled state, which
        /// ToggleUnsavedChangesIndication keeps equal to the dirty state. In read-only mode Undo
        /// stays disabled, so this stays false.
        /// </summary>
        public bool NeedsSaveIndicator
        {
            get
            {
                return _UndoButton.Enabled;
            }
        }

        /// <summary>
        /// Lets code outside the form reach the Undo button directly.
        /// </summary>
        public Button UndoButton
        {
            get { return _UndoButton; }
        }

        /// <summary>
        ///  Gets or sets the traffic signal layer for the current view
        /// </summary>
        private BuiltinMapLayer TrafficSignalLayer
        {
            get
            {
                return _TrafficSignalLayer;
            }
            set
            {
                _TrafficSignalLayer = value;
            }
        }

        /// <summary>
        /// Gets or sets the <see cref="ViewManager"/>
        /// </summary>
        private ViewManager ViewManager
        {
            get
            {
                return _ViewManager;
            }
            // Mirrors the CurrentView setter one level up: the CurrentViewChanged and Disposed
            // subscriptions move to the new manager, and its current view is adopted at once, so
            // the signal layer is ready as soon as the constructor assigns the manager. Assigning
            // null also clears CurrentView.
            set
            {
                if (_ViewManager != value)
                {
                    //Unhook previous view manager
                    if (_ViewManager != null)
                    {
                        _ViewManager.CurrentViewChanged -= _ViewManager_CurrentViewChanged;
                        _ViewManager.Disposed -= _ViewManager_Disposed;
                        CurrentView = null;
                    }

                    _ViewManager = value;

                    //Hook up new viewManager
                    if (_ViewManager != null)
                    {
                        _ViewManager.CurrentViewChanged += _ViewManager_CurrentViewChanged;
                        _ViewManager.Disposed += _ViewManager_Disposed;
                        CurrentView = _ViewManager.CurrentView;
                    }
                }
            }
        }
        #endregion


        #region Constructors
        public TrafficSignalModuleForm(TrafficSignalModuleDockParent parent, TrafficSignalDataManager signalDataManager, ViewManager viewManager, TrafficSignalModuleSettings settings)
        {
            // InitializeComponent must run first because every line below touches controls it
            // creates; the designer already gives the reminder button its image, and the other
            // button images are set right after.
            InitializeComponent();
            _MultiEditButton.Image = Shared.Properties.Resources.table_multiple;
            _UndoButton.Image = Shared.Properties.Resources.undo_green;
            _DefaultsButton.Image = Shared.Properties.Resources.menu_defaults;
            _SaveButton.Image = Shared.Properties.Resources.disk;
            _PrintButton.Image = Shared.Properties.Resources.printer;
            _AddButton.Image = Shared.Properties.Resources.add;

            // The category grid is only a picker and is read-only without comments; each of its
            // signal rows carries the signal ID as its property Id.
            _CategorySmartPropertyGrid.SetStyle(SmartPropertyGridExtensions.DALRINORPropertyGridStyle.ReadOnlyWithoutComments);
            // Hyperlinks in the location grid (edit location, cabinet, utility company, delete by
            // location) all arrive at one handler that switches on the clicked property's Tag
            // string.
            _SmartPropertyGrid.HyperLinkPropertyClicked += _SmartPropertyGrid_HyperLinkPropertyClicked;
            _SmartPropertyGrid.SetStyle(SmartPropertyGridExtensions.DALRINORPropertyGridStyle.EditableWithComments);

            // The detail grid relabels its in-place buttons, and its hyperlinks and buttons are
            // dispatched by Tag, so the Tag strings set in PopulateSignalGrid must match the case
            // labels of these handlers.
            _SignalSmartPropertyGrid.InPlaceCtrlVisible += _SignalSmartPropertyGrid_InPlaceCtrlVisible;
            _SignalSmartPropertyGrid.HyperLinkPropertyClicked += _SignalSmartPropertyGrid_HyperLinkPropertyClicked;
            _SignalSmartPropertyGrid.PropertyButtonClicked += _SignalSmartPropertyGrid_PropertyButtonClicked;
            _SignalSmartPropertyGrid.SetStyle(SmartPropertyGridExtensions.DALRINORPropertyGridStyle.EditableWithComments);

            _TrafficSignalDataManager = signalDataManager;
            // These three handlers are the ones Dispose unhooks; the manager must be stored in the
            // field first so that Dispose can find it.
            _TrafficSignalDataManager.LocationSelectionChanged += _TrafficSignalDataManager_LocationSelectionChanged;
            _TrafficSignalDataManager.TrafficSignalSelectionChanged += _TrafficSignalDataManager_TrafficSignalSelectionChanged;
            _TrafficSignalDataManager.TrafficSignalDataChanged += _TrafficSignalDataManager_TrafficSignalDataChanged;
            _Parent = parent;
            // A refresh request from the dock parent rebuilds all three grids through
            // PopulateLocationGrid.
            parent.RefreshForms += TrafficSignalModuleDockParent_RefreshForms;
            // Assigning through the property, not the field, hooks the manager's events and picks
            // up its current view and signal layer.
            ViewManager = viewManager;
            _Settings = settings;

            _ReadOnly = false;
            // Any permission other than PermReadWrite, including read-only permission, puts the
            // whole form into read-only mode.
            if (VELVATEC.Roadsoft.Core.CoreUtils.GlobalUserInfo[RoadsoftModuleType.TrafficSignal] != ModulePermissions.PermReadWrite)
            {
                _ReadOnly = true;
            }


            // Runs last because it reads _Settings for nearly every row and checks _ReadOnly
            // before enabling Add and Defaults; with no current signal it shows the placeholder
            // and disables Print, Defaults and Add.
            PopulateLocationGrid();
        }
        #endregion Constructors


        #region Public Methods

        /// <summary>
        /// Only the IsDirty property of the custom fields matters here; a change to it refreshes
        /// the Save/Undo indication, and every other property name is ignored.
        /// </summary>
        private void CustomFields_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (e.PropertyName.Equals("IsDirty"))
            {
                try
                {
                    ToggleUnsavedChangesIndication();
                }
                catch (Exception ex)
                {
                    CommonUtils.DisplayException(ex, this);
                }
            }
        }

        #endregion Public Methods


        #region Multi-Edit
        /// <summary>
        /// Creates one or more new signals at the current location. The device comes either from
        /// the "use as new" default, when defaults are on and that row names a non-zero device, or
        /// from DeviceCategoryListForm, which also returns the number of copies. Each copy is
        /// inserted at once, becomes the current signal and gets the default directions and lenses,
        /// and after the loop the grids are rebuilt and the last new signal is selected.
        /// </summary>
        private void _AddButton_Click(object sender, EventArgs e)
        {
            try
            {
                if (_ReadOnly)
                {
                    return;
                }
                // Blank category with DeviceID 0 for the list dialog to fill in; if DeviceID is
                // still 0 after the dialog, nothing was chosen and the method returns before
                // inserting anything.
                var device = new DeviceCategory(0.ToShort(), "", "", "", "", false, false, false);

                // One copy unless the list dialog returns more; as a byte the count stays between
                // 0 and 255, and 0 runs the loop no times.
                byte copies = 1;
                // Constant passed as the first Signal constructor argument for every copy; the
                // signal's real database ID comes back from SaveNewSignal.
                const int siguid = -9;

                var useDef = false;
                DataRow useDefaults = null;
                DataRow useAsNew = null;

                //Check for Use Defaults, if so, automatically set signal to default
                useDefaults = Procs.GetDataRow(CoreUtils.GlobalUserInfo.ConnectionInfo, "SIGNAL_Defaults_GetUseDefaults");
                // Both settings rows are read on every click: UseDefaults decides whether defaults
                // are applied at all, and the use-as-new row names a device to create without
                // asking.
                useAsNew = Procs.GetDataRow(CoreUtils.GlobalUserInfo.ConnectionInfo, "SIGNAL_Defaults_GetUseAsNew");
                if (useDefaults != null)
                {
                    // useDef is set only when the row exists and its UseDefaults value parses as
                    // true; a missing row leaves it false and the list dialog is shown.
                    if (bool.Parse(useDefaults["UseDefaults"].ToString()))
                    {
                        useDef = true;
                    }
                }

                // Example: UseDefaults true and a use-as-new Device of 12 show an OK/Cancel notice
                // and create one signal of device 12 without the list dialog; Cancel leaves the
                // method, and a Device of 0 or defaults turned off fall through to the list
                // dialog.
                if (useDef && useAsNew != null && short.Parse(useAsNew["Device"].ToString()) != 0)
                {
                    if (
                        MessageBox.Show(this, "Using new signal default:  " + useAsNew["devDescription"].ToString(),
                                        "New Signal Default", MessageBoxButtons.OKCancel,
                                        MessageBoxIcon.Information) == DialogResult.Cancel)
                        return;
                    device.DeviceID = short.Parse(useAsNew["Device"].ToString());
                }
                else
                {

                    // The dialog writes the chosen device into the passed DeviceCategory and
                    // exposes the requested copy count through _Copies.
                    using (var dcList = new DeviceCategoryListForm(device, copies))
                    {
                        dcList.ShowDialog(this);
                        copies = dcList._Copies;
                    }

                    if (device.DeviceID == 0)
                    {
                        return;
                    }
                }

                // Set before any insert so that the rebuilds and selection changes caused by
                // adding signals do not prompt through CheckForChanges or reload a signal; it is
                // cleared again before the final selection below.
                _SkipCheckChange = true;
                int newuid = 0;

                for (var i = 0; i < copies; i++)
                {
                    // Each copy is a new object for the current location, carrying the device
                    // chosen above.
                    var signal = new Signal(siguid, _TrafficSignalDataManager.CurrentTrafficSignalData.LocationID);
                    signal.DeviceID = device.DeviceID;

                    string direction = "";
                    string lens = "";
                    // Blank values used when useDef is false; GetDefaultIfAny overwrites them from
                    // a default row when one exists.
                    DateTime lensDate = DateTime.Parse("01/01/1900 00:00:00 AM");
                    int signalID = 0;
                    if (useDef)
                    {
                        //Check for saved default
                        GetDefaultIfAny(signal, out direction, out lensDate, out lens);
                    }


                    //Save as new first to generate new signal id if this is the first signal
                    SaveNewSignal(signal, out signalID);
                    // Loading the new ID makes the fresh row the current signal, which the final
                    // grid rebuild then shows.
                    _TrafficSignalDataManager.CurrentTrafficSignalData.Load(signalID);
                    newuid = signalID;

                    //Add Directions and Lens for new signal
                    if (direction.Length != 0)
                    {
                        // Directions arrive as a comma-separated list of byte codes; for "3,0,5"
                        // the codes 3 and 5 are saved and 0 is skipped. Text that does not parse
                        // as a byte throws into the outer catch, and the signals already inserted
                        // stay in the database.
                        var saveDir = direction.Split(',');

                        foreach (var dir in saveDir)
                        {
                            var byDir = byte.Parse(dir);

                            if (byDir > 0)
                            {
                                // A fresh ActivityForm is created for each entry only to call
                                // SaveDirection; it is never shown.
                                var af = new ActivityForm(ActivityFormLoad.DefaultDirectionAdd,
                                                          (short)signal.DeviceID);
                                af.SaveDirection(signalID, byDir);
                            }
                        }
                    }

                    if (lens.Length != 0)
                    {
                        // Lenses follow the same list scheme, and every lens saved for this signal
                        // gets the single lensDate taken from the default row.
                        var saveLens = lens.Split(',');

                        foreach (var l in saveLens)
                        {
                            var byLens = byte.Parse(l);

                            if (byLens > 0)
                            {
                                var af = new ActivityForm(ActivityFormLoad.DefaultLensAdd,
                                                          (short)signal.DeviceID);
                                af.SaveNewLens(signalID, byLens, lensDate);
                            }
                        }
                    }
                }

                // Grids are rebuilt once after all copies, not once per copy.
                PopulateCategoryGrid();
                PopulateSignalGrid();

                _SkipCheckChange = false;
                // newuid holds the ID of the last copy inserted, so with three copies the third
                // one is selected; when FindProperty finds nothing, nothing is selected.
                var selectProp = _CategorySmartPropertyGrid.FindProperty(newuid);
                if (selectProp != null)
                {
                    _CategorySmartPropertyGrid.SelectAndFocusProperty(selectProp, false);
                }
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
        }

        private void _DefaultsButton_Click(object sender, EventArgs e)
        {
            try
            {
                // The Defaults button only opens its context menu (edit defaults, set to defaults)
                // at the mouse pointer.
                _DefaultContextMenuStrip.Show(Cursor.Position);
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
        }

        private void _DeleteButton_Click(object sender, EventArgs e)
        {
            if (_ReadOnly)
            {
                return;
            }
            DialogResult result;
            int cnt = SignalCountOnPole();
            int cntOnSpan = SignalCountOnSpan();
            if (cnt > 0)
            {
                result = MessageBox.Show(cnt + " signals attached to this pole will be left at this location unattached and pole will be removed." + Environment.NewLine + Environment.NewLine + "Continue?", "Delete Traffic Signal", MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
                if (result == DialogResult.No)
                    return;
                //set signals to zero for this pole
                //fix hierarchy numbers for other poles

                Inline.ExecuteNonQuery(CoreUtils.GlobalUserInfo.ConnectionInfo, "Update SIGNAL Set Hierarchy=250 where Hierarchy=@Hierarchy and Hierarchy<100 and LocationID=@Location", "@Hierarchy", _TrafficSignalDataManager.CurrentTrafficSignalData.Hierarchy, "@Location", _TrafficSignalDataManager.CurrentTrafficSignalData.LocationID);

                Inline.ExecuteNonQuery(CoreUtils.GlobalUserInfo.ConnectionInfo, "Update SIGNAL Set Pole1=0 where Pole1=@Hierarchy and LocationID=@Location", "@Hierarchy", _TrafficSignalDataManager.CurrentTrafficSignalData.Hierarchy, "@Location", _TrafficSignalDataManager.CurrentTrafficSignalData.LocationID);
                Inline.ExecuteNonQuery(CoreUtils.GlobalUserInfo.ConnectionInfo, "Update SIGNAL Set Pole2=0 where Pole2=@Hierarchy and LocationID=@Location", "@Hierarchy", _TrafficSignalDataManager.CurrentTrafficSignalData.Hierarchy, "@Location", _TrafficSignalDataManager.CurrentTrafficSignalData.LocationID);

                Inline.ExecuteNonQuery(CoreUtils.GlobalUserInfo.ConnectionInfo, "Update SIGNAL Set Pole1=Pole2, Pole2=0 where Pole1=0 and Pole2>0 and LocationID=@Location", "@Location", _TrafficSignalDataManager.CurrentTrafficSignalData.LocationID);
            }
            else if (cntOnSpan > 0)
            {
                result = MessageBox.Show(cntOnSpan + " signals attached to this span will be left at this location unattached and span will be removed." + Environment.NewLine + Environment.NewLine + "Continue?", "Delete Traffic Signal", MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
                if (result == DialogResult.No)
                    return;

                Inline.ExecuteNonQuery(CoreUtils.GlobalUserInfo.ConnectionInfo, "Update SIGNAL Set Hierarchy=250 where Hierarchy=@Hierarchy and LocationID=@Location", "@Hierarchy", _TrafficSignalDataManager.CurrentTrafficSignalData.Hierarchy, "@Location", _TrafficSignalDataManager.CurrentTrafficSignalData.LocationID);
            }
            else
            {
                result = MessageBox.Show("Delete Signal?", "Delete Traffic Signal", MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
                if (result == DialogResult.No)
                    return;
            }

            //DeleteTrafficSignal() returns 0 when the last signal of the location was deleted.
            int siguid = _TrafficSignalDataManager.CurrentTrafficSignalData.UID;
            if (_TrafficSignalDataManager.DeleteTrafficSignal() == 0)
            {
                result = MessageBox.Show("No signals left.  Delete location too?", "Delete Location?", MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
                if (result == DialogResult.No)
                    return;

                _TrafficSignalDataManager.DeleteTrafficSignalLocation();

                _UndoButton.Enabled = false;
                _SaveButton.Enabled = false;
                _PrintButton.Enabled = false;
                _DefaultsButton.Enabled = false;
                _SmartPropertyGrid.Clear();
                _CategorySmartPropertyGrid.Clear();
                _SignalSmartPropertyGrid.Clear();
                _SmartPropertyGrid.AppendRootCategory(0, "No Traffic Signal Selected");

                using (new HushHelper(MapLayer.UpdateHushSync))
                {
                    TrafficSignalLayer.DeleteShape(siguid);
                }

                TrafficSignalLayer.Update();

            }
            else
            {
                //Update the Property Category Grid, which adds or removes devices from the grid.
                PopulateCategoryGrid();
                PopulateSignalGrid();
            }
        }

        /// <summary>
        /// Shows the multi-edit context menu.
        /// </summary>
        private void _MultiEditButton_Click(object sender, EventArgs e)
        {
            // Opens the menu offering multi-edit of the selected locations or of all devices on
            // them, at the mouse pointer.
            _MultiEditContextMenuStrip.Show(Cursor.Position);
        }

        /// <summary>
        /// Opens the Reminder_Add Form to create a reminder for the current traffic signal.
        /// </summary>
        private void _AddReminderButton_Click(object sender, EventArgs e)
        {
            try
            {
                if (_TrafficSignalDataManager == null) { return; }

                // The reminder is tied to the current signal's ID; the dialog is modal and
                // disposed when it closes.
                using (var addForm = new ReminderAddForm(ViewManager, _TrafficSignalDataManager.CurrentTrafficSignalData.ID))
                {
                    addForm.ShowDialog();
                }
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
        }

        private void _PrintButton_Click(object sender, EventArgs e)
        {
            try
            {
                // Raises PrintSignalRequested with the current location's ID; an exception from a
                // handler is shown, not rethrown.
                OnPrintTrafficSignalRequested(_TrafficSignalDataManager.CurrentLocation.LocationID);
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
        }

        private void _SaveButton_Click(object sender, EventArgs e)
        {
            try
            {
                // Errors from saving are shown in a dialog; SaveExistingSignal stops at the
                // failing call, so the grids are not rebuilt after a failed save.
                SaveExistingSignal();
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
        }

        private void _UndoButton_Click(object sender, EventArgs e)
        {
            try
            {
                // Without a current signal there is nothing to undo.
                if (_TrafficSignalDataManager.CurrentTrafficSignalData == null) { return; }
                // The ID is captured before Undo and the full rebuild, because rebuilding clears
                // the category grid and FindProperty needs the ID to put the selection back.
                var signalID = _TrafficSignalDataManager.CurrentTrafficSignalData.ID;
                _TrafficSignalDataManager.CurrentTrafficSignalData.Undo();

                // PopulateLocationGrid rebuilds all three grids from the reverted values.
                PopulateLocationGrid();

                ToggleUnsavedChangesIndication();

                PropertyEnumerator selectProp = _CategorySmartPropertyGrid.FindProperty(signalID);
                if (selectProp != null)
                {
                    _CategorySmartPropertyGrid.SelectAndFocusProperty(selectProp, false);
                }
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
        }

        private void _CategorySmartPropertyGrid_PropertySelected(object sender, PropertySelectedEventArgs e)
        {
            try
            {
                // Signal rows carry the signal ID as their Id, set from SignalID in
                // PopulateCategoryGrid, while the headers added there use Id 0.
                int signalID = _CategorySmartPropertyGrid.SelectedPropertyEnumerator.Property.Id;
                if (!_SkipCheckChange)
                {
                    // The previous signal's edits must be saved or discarded here, before Load
                    // replaces the current signal object.
                    CheckForChanges();  //check for unsaved changes for previous selected property

                    _TrafficSignalDataManager.CurrentTrafficSignalData.Load(signalID);  //load the selected property
                    PopulateSignalGrid();   //populate signal inventory with selected property
                }
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
        }

        private void TrafficSignalModuleForm_Load(object sender, EventArgs e)
        {
            // Both suppression flags start cleared every time the form loads.
            _DoNotFlagChange = false;
            _SkipCheckChange = false;

            // Read-only mode disables every editing control; PopulateLocationGrid and
            // ToggleUnsavedChangesIndication check _ReadOnly, so they do not enable them again.
            if (_ReadOnly)
            {
                _AddButton.Enabled = false;
                _DefaultsButton.Enabled = false;
                _MultiEditButton.Enabled = false;
                _SaveButton.Enabled = false;
                _UndoButton.Enabled = false;

                _SmartPropertyGrid.Enabled = false;
                _AddButton.Enabled = false;      //To add a new device to a location
                _SignalSmartPropertyGrid.Enabled = false;
            }
        }

        private void _IntersectionMultiEditToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            // Location multi-edit is handed to the module manager as is.
            _TrafficSignalDataManager.ModuleManager.MultiEdit();
        }

        private void _DeviceMultiEditToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Device multi-edit exists only on the concrete TrafficSignalModuleManager, so the
            // module manager is cast to it and given this data manager.
            var moduleManager = _TrafficSignalDataManager.ModuleManager as TrafficSignalModuleManager;
            moduleManager.DeviceMultiEdit(_TrafficSignalDataManager);
        }

        #endregion Multi-Edit

        #region Defaults
        /// <summary>
        /// Click will open the DefaultsDockParent form and let the user edit the device
        /// default that is attached to the current signal in the SignalSmartPropertyGrid.
        /// </summary>
        private void EditSignalToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                // The defaults editor opens for the current signal's device, with the module
                // settings.
                _DefaultsDockParent = new DefaultsDockParent(_TrafficSignalDataManager.CurrentTrafficSignalData.DeviceID,
                                                             _Settings);
                // The handler rebuilds all grids, unhooks itself through SignalDel and drops the
                // field, so the closed form is no longer referenced; ShowDialog is modal, so this
                // runs before the call below returns.
                SignalDel = new FormClosedEventHandler((foo, ee) =>
                {
                    PopulateLocationGrid();
                    _DefaultsDockParent.FormClosed -= SignalDel;
                    _DefaultsDockParent = null;
                });
                _DefaultsDockParent.FormClosed += SignalDel;
                _DefaultsDockParent.ShowDialog(this);
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
        }

        /// <summary>
        /// Click will set the device default for the current signal in the SignalSmartPropertyGrid.
        /// </summary>
        private void SetSignalToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                // Loads the stored default for the current signal's device.
                _SignalDefault = new SignalDefault((short)_TrafficSignalDataManager.CurrentTrafficSignalData.DeviceID);
                // Only a default with a positive DeviceID is applied; otherwise the click changes
                // nothing.
                if (_SignalDefault.DeviceID > 0)
                {
                    if (_SignalDefault.DeviceID != 0)
                        _TrafficSignalDataManager.CurrentTrafficSignalData.DeviceID = _SignalDefault.DeviceID;
                    // Each field is copied only when the default holds a real value, a date other
                    // than 1 Jan 1900 or a non-empty string or lookup, so blanks in the default
                    // never wipe values the signal already has.
                    if (_SignalDefault.DateIntoOpr != DateTime.Parse("01/01/1900"))
                        _TrafficSignalDataManager.CurrentTrafficSignalData.DateIntoOpr = _SignalDefault.DateIntoOpr;
                    if (_SignalDefault.SignalMeterNo.Length != 0)
                        _TrafficSignalDataManager.CurrentTrafficSignalData.SignalMeterNo =
                            _SignalDefault.SignalMeterNo;   //nullable in sig
                    if (_SignalDefault.Manufacturer != LookupValue.Empty)
                        _TrafficSignalDataManager.CurrentTrafficSignalData.Manufacturer = _SignalDefault.Manufacturer;
                    if (_SignalDefault.ModelNo != string.Empty)
                        _TrafficSignalDataManager.CurrentTrafficSignalData.ModelNo = _SignalDefault.ModelNo;
                    if (_SignalDefault.TrafCtlOrderNo.Length != 0)
                        _TrafficSignalDataManager.CurrentTrafficSignalData.TrafCtlOrderNo =
                            _SignalDefault.TrafCtlOrderNo;  //nullable in sig
                    // The signal is saved before its child rows are replaced; directions and
                    // lenses are written separately by signal ID.
                    _TrafficSignalDataManager.CurrentTrafficSignalData.Save();
                    // Directions are replaced, not merged: when the default has a list, every
                    // existing direction face is deleted and the default list is inserted, while
                    // an empty default list leaves the existing ones.
                    if (_SignalDefault.DirFacesCsvList.Length != 0)
                    {
                        var dfl = DirectionFaces.GetDirectionFacesList(_TrafficSignalDataManager.CurrentTrafficSignalData.ID);
                        if (dfl.Count() > 0)
                        {
                            foreach (var d in dfl)
                            {
                                // Each item's Delete is given the signal ID to remove the row from
                                // that signal.
                                d.Delete(_TrafficSignalDataManager.CurrentTrafficSignalData.ID);
                            }
                        }

                        // For a default list of "1,4" two direction rows are written; zero entries
                        // are skipped, and text that is not a byte throws into the catch below.
                        var saveDir = _SignalDefault.DirFacesCsvList.Split(',');
                        foreach (var dir in saveDir)
                        {
                            var byDir = byte.Parse(dir);

                            if (byDir > 0)
                            {
                                var af = new ActivityForm(ActivityFormLoad.DefaultDirectionAdd,
                                                          (short)_TrafficSignalDataManager.CurrentTrafficSignalData.DeviceID);
                                af.SaveDirection(_TrafficSignalDataManager.CurrentTrafficSignalData.ID, byDir);
                            }
                        }
                    }
                    if (_SignalDefault.LensCsvList.Length != 0)
                    {
                        // Lenses follow the same replace rule: existing lenses are deleted only
                        // when the default has a lens list.
                        var lenses = Lens.GetLensList(_TrafficSignalDataManager.CurrentTrafficSignalData.ID);
                        if (lenses.Count() > 0)
                        {
                            foreach (var l in lenses)
                            {
                                l.DeleteBySignal(_TrafficSignalDataManager.CurrentTrafficSignalData.ID);
                            }
                        }

                        var saveLens = _SignalDefault.LensCsvList.Split(',');
                        foreach (var l in saveLens)
                        {
                            var byLens = byte.Parse(l);

                            if (byLens > 0)
                            {
                                var af = new ActivityForm(ActivityFormLoad.DefaultLensAdd,
                                                          (short)_TrafficSignalDataManager.CurrentTrafficSignalData.DeviceID);
                                // Every new lens gets the default's LensDate.
                                af.SaveNewLens(_TrafficSignalDataManager.CurrentTrafficSignalData.ID, byLens, _SignalDefault.LensDate);
                            }
                        }
                    }
                    // The detail grid is rebuilt to show the new children, then the Save/Undo
                    // state is refreshed.
                    PopulateSignalGrid();
                    ToggleUnsavedChangesIndication();
                }
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
        }
        #endregion Defaults

        #region Event Handlers

        private void _SignalSmartPropertyGrid_HyperLinkPropertyClicked(object sender, PropertyHyperLinkClickedEventArgs e)
        {
            try
            {
                // Each link's Tag, set when the grid was built, picks the action to run.
                string propName = e.PropertyEnum.Property.Tag.ToString();
                switch (propName)
                {
                    case "AddEditDirFaces":
                        // The direction editor gets the current signal and the clicked link's Id,
                        // which is 0 for links appended by PopulateSignalGrid.
                        using (
                            var activityForm = new ActivityForm(ActivityFormLoad.DirectionEdit,
                                                                _TrafficSignalDataManager.CurrentTrafficSignalData,
                                                                e.PropertyEnum.Property.Id)
                            )
                            activityForm.ShowDialog(this);
                        // The grid is rebuilt after the modal dialog closes, so changes made in it
                        // appear at once.
                        PopulateSignalGrid();
                        break;
                    case "AddLens":
                        using (
                            var activityForm = new ActivityForm(ActivityFormLoad.LensAdd,
                                                                _TrafficSignalDataManager.CurrentTrafficSignalData,
                                                                e.PropertyEnum.Property.Id)
                            )
                            activityForm.ShowDialog(this);
                        PopulateSignalGrid();
                        break;
                    // Deleting first detaches whatever hangs from this signal: the pole case is
                    // tested before the span case, and both counts are -1 when there is no current
                    // signal, which leads to the plain prompt.
                    case "DeleteSig":
                        DialogResult result;
                        int cnt = SignalCountOnPole();
                        int cntOnSpan = SignalCountOnSpan();
                        if (cnt > 0)
                        {
                            result = MessageBox.Show(cnt + " signals attached to this pole will be left at this location unattached and pole will be removed." + Environment.NewLine + Environment.NewLine + "Continue?", "Delete Traffic Signal", MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
                            if (result == DialogResult.No)
                                return;
                            //set signals to zero for this pole
                            //fix hierarchy numbers for other poles

                            Inline.ExecuteNonQuery(CoreUtils.GlobalUserInfo.ConnectionInfo, "Update SIGNAL Set Hierarchy=250 where Hierarchy=@Hierarchy and Hierarchy<100 and LocationID=@Location", "@Hierarchy", _TrafficSignalDataManager.CurrentTrafficSignalData.Hierarchy, "@Location", _TrafficSignalDataManager.CurrentTrafficSignalData.LocationID);

                            // Signals on this pole were moved to Hierarchy 250 just above, which
                            // PopulateCategoryGrid lists under "Unattached Items"; these two
                            // updates then clear any span's Pole1 or Pole2 that points at this
                            // pole.
                            Inline.ExecuteNonQuery(CoreUtils.GlobalUserInfo.ConnectionInfo, "Update SIGNAL Set Pole1=0 where Pole1=@Hierarchy and LocationID=@Location", "@Hierarchy", _TrafficSignalDataManager.CurrentTrafficSignalData.Hierarchy, "@Location", _TrafficSignalDataManager.CurrentTrafficSignalData.LocationID);
                            Inline.ExecuteNonQuery(CoreUtils.GlobalUserInfo.ConnectionInfo, "Update SIGNAL Set Pole2=0 where Pole2=@Hierarchy and LocationID=@Location", "@Hierarchy", _TrafficSignalDataManager.CurrentTrafficSignalData.Hierarchy, "@Location", _TrafficSignalDataManager.CurrentTrafficSignalData.LocationID);

                            // Moves a remaining second pole into the emptied first slot: a span
                            // with Pole1=3 and Pole2=5 becomes 0/5 when pole 3 is deleted and then
                            // 5/0.
                            Inline.ExecuteNonQuery(CoreUtils.GlobalUserInfo.ConnectionInfo, "Update SIGNAL Set Pole1=Pole2, Pole2=0 where Pole1=0 and Pole2>0 and LocationID=@Location", "@Location", _TrafficSignalDataManager.CurrentTrafficSignalData.LocationID);
                        }
                        else if (cntOnSpan > 0)
                        {
                            result = MessageBox.Show(cntOnSpan + " signals attached to this span will be left at this location unattached and span will be removed." + Environment.NewLine + Environment.NewLine + "Continue?", "Delete Traffic Signal", MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
                            if (result == DialogResult.No)
                                return;

                            // A span's signals share its Hierarchy value and are moved to 250;
                            // unlike the pole case there is no under-100 condition.
                            Inline.ExecuteNonQuery(CoreUtils.GlobalUserInfo.ConnectionInfo, "Update SIGNAL Set Hierarchy=250 where Hierarchy=@Hierarchy and LocationID=@Location", "@Hierarchy", _TrafficSignalDataManager.CurrentTrafficSignalData.Hierarchy, "@Location", _TrafficSignalDataManager.CurrentTrafficSignalData.LocationID);
                        }
                        else
                        {
                            // A signal with nothing attached only gets a yes/no confirmation.
                            result = MessageBox.Show("Delete Signal?", "Delete Traffic Signal", MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
                            if (result == DialogResult.No)
                                return;
                        }

                        //DeleteTrafficSignal() returns 0 when the last signal of the location was deleted.
                        var siguid = _TrafficSignalDataManager.CurrentTrafficSignalData.UID;
                        // If the user keeps the emptied location, the method returns with the
                        // grids as they were.
                        if (_TrafficSignalDataManager.DeleteTrafficSignal() == 0)
                        {
                            result = MessageBox.Show("No signals left.  Delete location too?", "Delete Location?", MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
                            if (result == DialogResult.No)
                                return;

                            // The location row is removed too, and the form is reset to its empty
                            // state: buttons off, grids cleared, placeholder header shown.
                            _TrafficSignalDataManager.DeleteTrafficSignalLocation();

                            _UndoButton.Enabled = false;
                            _SaveButton.Enabled = false;
                            _PrintButton.Enabled = false;
                            _DefaultsButton.Enabled = false;
                            _SmartPropertyGrid.Clear();
                            _CategorySmartPropertyGrid.Clear();
                            _SignalSmartPropertyGrid.Clear();
                            _SmartPropertyGrid.AppendRootCategory(0, "No Traffic Signal Selected");

                            // The shape is deleted inside a HushHelper scope over
                            // MapLayer.UpdateHushSync, and Update is called once after the scope
                            // ends.
                            using (new HushHelper(MapLayer.UpdateHushSync))
                            {
                                TrafficSignalLayer.DeleteShape(siguid);
                            }

                            TrafficSignalLayer.Update();

                        }
                        else
                        {
                            //Update the Property Category Grid, which adds or removes devices from the grid.
                            PopulateCategoryGrid();
                            PopulateSignalGrid();
                        }
                        break;
                    case "Mfr":
                        // Opens the enhanced lookup editor for the manufacturer list.
                        ShowLookUp("zlkSIGNAL_Manufacturer");
                        break;
                    case "PoleAssign":
                        // The ID is kept so the signal can be reselected after the rebuild,
                        // because pole assignment changes hierarchy values and with them the order
                        // and grouping of the category grid.
                        var sig = _TrafficSignalDataManager.CurrentTrafficSignalData.ID;
                        using (
                            var activityForm = new ActivityForm(ActivityFormLoad.PoleAssignment,
                                                                _TrafficSignalDataManager.CurrentTrafficSignalData)
                            )
                        {
                            // Both flags are set before the dialog: the next data-changed event is
                            // swallowed, and rebuild-driven selection changes neither prompt nor
                            // reload.
                            _DoNotFlagChange = true;
                            _SkipCheckChange = true;
                            activityForm.ShowDialog(this);
                        }
                        // A span that now sits on a first pole gets a second dialog for its second
                        // pole; the category text is compared in lower case, so "Span" also
                        // matches.
                        if (_TrafficSignalDataManager.CurrentTrafficSignalData.CategoryDescr.ToLower() == "span" && _TrafficSignalDataManager.CurrentTrafficSignalData.Pole1 > 0)
                        {
                            using (var activity = new ActivityForm(ActivityFormLoad.PoleTwoAssignment, _TrafficSignalDataManager.CurrentTrafficSignalData))
                            {
                                _DoNotFlagChange = true;
                                activity.ShowDialog(this);
                            }

                        }
                        //To avoid selection changed by pole hierarchy changes, we need to reselect proper selection of this signal.
                        _TrafficSignalDataManager.CurrentTrafficSignalData.DataChanged = false;  //reset data changed flag
                        // Clearing DataChanged keeps the assignment from showing as an unsaved
                        // edit, both in the Save/Undo state and in CheckForChanges during the
                        // reselection.
                        PopulateCategoryGrid();
                        PropertyEnumerator PropertyForJump = _CategorySmartPropertyGrid.FindProperty(sig);
                        if (PropertyForJump != null)
                        {
                            _CategorySmartPropertyGrid.SelectAndFocusProperty(PropertyForJump, false);
                        }
                        // Cleared only after the reselection, so selecting the same signal again
                        // does not reload it or prompt.
                        _SkipCheckChange = false;
                        break;
                    case "SpanAssign":
                        // Span assignment follows the pole case with a single dialog and the same
                        // flag handling and reselection by ID.
                        var si = _TrafficSignalDataManager.CurrentTrafficSignalData.ID;
                        using (
                            var activityForm = new ActivityForm(ActivityFormLoad.SpanAssignment,
                                                                _TrafficSignalDataManager.CurrentTrafficSignalData)
                            )
                        {
                            _DoNotFlagChange = true;
                            _SkipCheckChange = true;
                            activityForm.ShowDialog(this);
                        }
                        //To avoid selection changed by pole hierarchy changes, we need to reselect proper selection of this signal.

                        _TrafficSignalDataManager.CurrentTrafficSignalData.DataChanged = false;
                        PopulateCategoryGrid();
                        PropertyEnumerator PropertyForJump1 = _CategorySmartPropertyGrid.FindProperty(si);
                        if (PropertyForJump1 != null)
                        {
                            _CategorySmartPropertyGrid.SelectAndFocusProperty(PropertyForJump1, false);
                        }
                        _SkipCheckChange = false;
                        break;
                }
            }
            catch (Exception ex)
            { CommonUtils.DisplayException(ex, this); }
        }

        private void _SignalSmartPropertyGrid_InPlaceCtrlVisible(object sender, InPlaceCtrlVisibleEventArgs e)
        {
            // Every in-place button in the detail grid is labelled "Edit".
            if (e.InPlaceCtrl is PropInPlaceButton)
            {
                (e.InPlaceCtrl as PropInPlaceButton).ButtonText = "Edit";
            }

        }

        #region _PropertyButtonClicked
        private void _SignalSmartPropertyGrid_PropertyButtonClicked(object sender, PropertyButtonClickedEventArgs e)
        {
            try
            {
                string propName = "";
                // A property without a Tag gives an empty name, matches no case and only causes
                // the grid to be rebuilt.
                if (e.PropertyEnum.Property.Tag != null)
                {
                    propName = e.PropertyEnum.Property.Tag.ToString();
                }
                switch (propName)
                {
                    case "Lens":
                        // The clicked row's Id is the lens ID, assigned from l.ID in
                        // PopulateSignalGrid, so the editor opens that lens.
                        using (
                            var activityForm = new ActivityForm(ActivityFormLoad.LensEdit,
                                                                _TrafficSignalDataManager.CurrentTrafficSignalData,
                                                                e.PropertyEnum.Property.Id)
                            )
                            activityForm.ShowDialog(this);
                        break;
                    case "DirFaces":
                        // The clicked row's Id is the direction-face ID, assigned from df.ID when
                        // the grid was built.
                        using (
                            var activityForm = new ActivityForm(ActivityFormLoad.DirectionEdit,
                                                                _TrafficSignalDataManager.CurrentTrafficSignalData,
                                                                e.PropertyEnum.Property.Id)
                            )
                            activityForm.ShowDialog(this);
                        break;
                    case "SignalType":
                        // The Signal Type and Category rows share this Tag; both open the device
                        // list bound to the current signal so its device can be changed.
                        using (var dcList = new DeviceCategoryListForm(_TrafficSignalDataManager.CurrentTrafficSignalData))
                            dcList.ShowDialog(this);
                        break;

                }
                // The grid is rebuilt after any button click, whether the dialog changed anything
                // or not.
                PopulateSignalGrid();
            }
            catch (Exception ex)
            { CommonUtils.DisplayException(ex, this); }
        }

        #endregion _PropertyButtonClicked

        #region _PropertyChanged
        private void _SignalSmartPropertyGrid_PropertyChanged(object sender, VisualHint.SmartPropertyGrid.PropertyChangedEventArgs e)
        {
            try
            {
                DateTime validFormat;
                // A DateIntoOpr before 1900 is reset to 1 Jan 1900, the value the grid code treats
                // as having no date; for example year 1 becomes 1900-01-01.
                if (
                    !DateTime.TryParse(_TrafficSignalDataManager.CurrentTrafficSignalData.DateIntoOpr.ToString(),
                                       out validFormat) || _TrafficSignalDataManager.CurrentTrafficSignalData.DateIntoOpr.Year < 1900)
                {
                    _TrafficSignalDataManager.CurrentTrafficSignalData.DateIntoOpr =
                        DateTime.Parse("1/1/1900 12:00:00 AM");
                }
                int selectPropID = _SmartPropertyGrid.SelectedPropertyEnumerator.Property.Id;

                // After each edit in the detail grid a default is built for the current device and
                // UpdateLens is called on it.
                var sd = new SignalDefault(_TrafficSignalDataManager.CurrentTrafficSignalData.DeviceID) { DeviceID = _TrafficSignalDataManager.CurrentTrafficSignalData.DeviceID };
                sd.UpdateLens();
            }
            catch (Exception ex)
            { CommonUtils.DisplayException(ex, this); }
        }
        #endregion _PropertyChanged

        private void _SmartPropertyGrid_HyperLinkPropertyClicked(object sender, PropertyHyperLinkClickedEventArgs e)
        {
            try
            {
                // These Tag values are the ones set in PopulateLocationGrid.
                string propName = e.PropertyEnum.Property.Tag.ToString();
                switch (propName)
                {
                    // One confirmation deletes the location with all of its signals; there is no
                    // per-signal detaching as in DeleteSig.
                    case "DeleteLoc":
                        var presult = MessageBox.Show("Delete ALL signals at this location?", "Delete By Location",
                                                      MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
                        if (presult == DialogResult.No) return;

                        // The current signal's UID is read before the deletion and used afterwards
                        // to delete its shape from the map layer.
                        var siguid = _TrafficSignalDataManager.CurrentTrafficSignalData.UID;



                        _TrafficSignalDataManager.DeleteTrafficSignalLocation();

                        _UndoButton.Enabled = false;
                        _SaveButton.Enabled = false;
                        _PrintButton.Enabled = false;
                        _DefaultsButton.Enabled = false;
                        _SmartPropertyGrid.Clear();
                        _CategorySmartPropertyGrid.Clear();
                        _SignalSmartPropertyGrid.Clear();
                        _SmartPropertyGrid.AppendRootCategory(0, "No Traffic Signal Selected");

                        using (new HushHelper(MapLayer.UpdateHushSync))
                        {
                            TrafficSignalLayer.DeleteShape(siguid);
                        }

                        TrafficSignalLayer.Update();


                        break;
                    case "Location":
                        // After confirmation the form only raises
                        // EditTrafficSignalLocationRequested; the edit itself is left to the
                        // handler.
                        presult = MessageBox.Show("Edit the Traffic Signal Location?", "Edit Location",
                                                  MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                        if (presult == DialogResult.Yes) OnEditTrafficSignalLocationRequested();
                        break;
                    case "AddCommCab":
                        // Pending location edits are saved or discarded first, because NetworkForm
                        // works on the same location object.
                        CheckForChanges();  //check for unsaved changes for location before adding network
                        // remote is true when the cabinet direction equals the direction-lookup
                        // entry with ID 0.
                        var remote = (_TrafficSignalDataManager.CurrentTrafficSignalData.CommCabDir == Lookups.DirFacesLookup.GetByID(0));
                        using (var networkForm = new NetworkForm(_TrafficSignalDataManager.CurrentTrafficSignalData, remote))
                            networkForm.ShowDialog(this);
                        ((SignalLocation)_TrafficSignalDataManager.CurrentTrafficSignalData).GetNetwork(((SignalLocation)_TrafficSignalDataManager.CurrentTrafficSignalData).LocationID);
                        // Location grid and the grids below it are rebuilt after the network data
                        // is reloaded above.
                        PopulateLocationGrid();

                        break;
                    case "DeleteCommCab":

                        // This is the same test used to highlight the cabinet rows: the cabinet
                        // sits at this location when the route number and milepoint match.
                        if (_TrafficSignalDataManager.CurrentTrafficSignalData.CommCabPRNo == _TrafficSignalDataManager.CurrentTrafficSignalData.PRNo && _TrafficSignalDataManager.CurrentTrafficSignalData.CommCabMP == _TrafficSignalDataManager.CurrentTrafficSignalData.Milepoint)
                        {
                            //this is a communications cabinet
                            DataRow LocationCt = Inline.GetDataRow(CoreUtils.GlobalUserInfo.ConnectionInfo, "Select count(*) as cnt from Signal_Location Where CommCabPRNo=@PRNo and CommCabMP=@Milepoint", "@PRNo", _TrafficSignalDataManager.CurrentTrafficSignalData.PRNo, "@Milepoint", _TrafficSignalDataManager.CurrentTrafficSignalData.Milepoint);

                            if (LocationCt != null)
                            {
                                // Counts the locations pointing at this cabinet; with 3 the
                                // warning says it links 3 locations, while a count of 1 (only this
                                // one) deletes without asking.
                                if ((int)LocationCt["cnt"] > 1)
                                {
                                    presult = MessageBox.Show("This communication cabinet links " + ((int)LocationCt["cnt"]) + " locations.  Communication data on each will be removed." + Environment.NewLine + Environment.NewLine + "Continue?", "Remove Entire Network", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                                    if (presult == DialogResult.No)
                                        return;
                                }
                            }

                            // Deleting the cabinet removes the whole network keyed by the
                            // cabinet's route number and milepoint.
                            _TrafficSignalDataManager.CurrentTrafficSignalData.DeleteNetwork(_TrafficSignalDataManager.CurrentTrafficSignalData.CommCabPRNo, _TrafficSignalDataManager.CurrentTrafficSignalData.CommCabMP);  //delete all locations from SIGNAL_NETWORK that connect to this communication cabinet, including the cabinet


                        }
                        else
                        {

                            // A location that only links to a cabinet elsewhere is detached by
                            // setting its network values to zero; the rest of the network stays.
                            _TrafficSignalDataManager.CurrentTrafficSignalData.UpdateNetwork(_TrafficSignalDataManager.CurrentTrafficSignalData.LocationID, 0, 0, 0);

                        }

                        // Network data is reloaded into the current object before the rebuild, so
                        // the grid shows the new state.
                        _TrafficSignalDataManager.CurrentTrafficSignalData.GetNetwork(_TrafficSignalDataManager.CurrentTrafficSignalData.LocationID);
                        PopulateLocationGrid();
                        break;
                    case "UtilCo":
                        ShowLookUp("zlkSIGNAL_UtilityCo");
                        break;
                }
            }
            catch (Exception ex)
            { CommonUtils.DisplayException(ex, this); }
        }

        private void _TrafficSignalDataManager_TrafficSignalDataChanged(object sender, EventArgs e)
        {
            try
            {
                // The flag is consumed here: exactly one data-changed event is skipped per set.
                if (_DoNotFlagChange)
                {
                    _DoNotFlagChange = false;
                    return;
                }
                ToggleUnsavedChangesIndication();
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
        }

        private void _TrafficSignalDataManager_LocationSelectionChanged(object sender, EventArgs e)
        {

        }

        private void _TrafficSignalDataManager_TrafficSignalSelectionChanged(Signal previousSignal)
        {
            try
            {
                // Receives the signal being left, so its unsaved changes are handled before the
                // grids are rebuilt for the new selection.
                CheckForChanges(previousSignal);
                PopulateLocationGrid();
                ToggleUnsavedChangesIndication();
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
        }

        private void TrafficSignalModuleDockParent_RefreshForms(object owner, EventArgs e)
        {
            // A refresh from the dock parent rebuilds all three grids.
            PopulateLocationGrid();
        }

        /// <summary>
        /// Updates the <see cref="CurrentView"/> on Disposed event.
        /// </summary>
        private void _CurrentView_Disposed(object sender, EventArgs e)
        {
            try
            {
                // Setting null also clears TrafficSignalLayer through the CurrentView setter.
                CurrentView = null;
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
        }

        /// <summary>
        /// Handles the CurrentViewChanged event
        /// </summary>
        private void _ViewManager_CurrentViewChanged(object sender, EventArgs e)
        {
            try
            {
                // Follows the manager's view switch; the setter moves the Disposed hook and
                // reloads the layer.
                CurrentView = _ViewManager.CurrentView;
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
        }

        /// <summary>
        /// Updates the <see cref="ViewManager"/> on Disposed event.
        /// </summary>
        private void _ViewManager_Disposed(object sender, EventArgs e)
        {
            try
            {
                // Through the setter this unhooks the manager's events and clears the current view
                // and layer.
                ViewManager = null;
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
        }
        #endregion Event Handlers

        /// <summary>
        /// Asks whether to keep pending edits, using the given signal or, when none is given, the
        /// current one. Yes saves, No undoes, and both refresh the Save/Undo state; nothing happens
        /// while _SkipCheckChange is set, when there is no signal, or when DataChanged is false.
        /// </summary>
        public void CheckForChanges(Signal signal = null)
        {
            if (_SkipCheckChange)
                return;
            if (signal == null) signal = _TrafficSignalDataManager.CurrentTrafficSignalData;
            if (signal != null)
            {

                if (signal.DataChanged)
                {
                    var result = MessageBox.Show(this, "Save changes?  (If you say no, changes will be discarded.)", "Unsaved Traffic Signal Changes", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                    if (result == DialogResult.Yes)
                        signal.Save();
                    else
                        signal.Undo();
                    ToggleUnsavedChangesIndication();
                }
            }
        }

        private void GetDefaultIfAny(Signal signal, out string dirFacesCsvList, out DateTime lensDate, out string lensCsvList)
        {
            // Outputs are given blank values before the try, so a failure below still hands the
            // caller empty lists and the 1900 date.
            dirFacesCsvList = "";
            lensCsvList = "";
            lensDate = DateTime.Parse("01/01/1900 00:00:00 AM");
            try
            {

                // The new signal's fields are blanked first, so values carried over from the
                // constructor are cleared when no default row exists.
                signal.DateIntoOpr = DateTime.Parse("01/01/1900 00:00:00 AM");
                signal.Manufacturer = Lookups.ManufacturerLookup.GetByID(byte.MinValue);
                signal.ModelNo = "";
                signal.Pole1 = byte.MinValue;
                signal.Pole2 = byte.MinValue;
                signal.SignalMeterNo = "";
                signal.TrafCtlOrderNo = "";
                signal.SignalMemo = "";

                signal.ArchiveDate = DateTime.Parse("01/01/1900 00:00:00 AM");
                signal.ArchiveInd = false;

                DataRow drNew = null;
                // The device-specific default is tried first.
                drNew = Procs.GetDataRow(CoreUtils.GlobalUserInfo.ConnectionInfo, "SIGNAL_Defaults_Select", "@Device", signal.DeviceID);
                if (drNew != null)
                {
                    signal.DeviceDescr = drNew["DevDescription"].ToString();
                    signal.CategoryDescr = drNew["CatDescription"].ToString();
                    signal.DateIntoOpr = (DateTime)drNew["DateIntoOpr"];
                    signal.SignalMeterNo = drNew["SignalMeterNo"].ToString();
                    signal.Manufacturer = Lookups.ManufacturerLookup.GetByID((byte)drNew["Manufacturer"]);
                    signal.ModelNo = drNew["ModelNo"].ToString();
                    signal.TrafCtlOrderNo = drNew["TrafCtlOrderNo"].ToString();
                    // The two lists are read with ToSafeString, while the other columns are cast
                    // or converted directly.
                    dirFacesCsvList = drNew["DirFacesList"].ToSafeString();
                    lensDate = (DateTime)drNew["LensDate"];
                    lensCsvList = drNew["LensList"].ToSafeString();
                }
                else
                {
                    // Without a device-specific row, the use-as-new default is the fallback.
                    drNew = Procs.GetDataRow(CoreUtils.GlobalUserInfo.ConnectionInfo, "SIGNAL_Defaults_GetUseAsNew");

                    if (drNew != null)
                    {
                        // This fallback also overwrites DeviceID, so the signal takes the
                        // use-as-new device and not the one passed in.
                        signal.DeviceID = (short)drNew["Device"];
                        signal.DeviceDescr = drNew["DevDescription"].ToString();
                        signal.CategoryDescr = drNew["CatDescription"].ToString();
                        signal.DateIntoOpr = (DateTime)drNew["DateIntoOpr"];
                        signal.SignalMeterNo = drNew["SignalMeterNo"].ToString();
                        signal.Manufacturer = Lookups.ManufacturerLookup.GetByID((byte)drNew["Manufacturer"]);
                        signal.ModelNo = drNew["ModelNo"].ToString();
                        signal.TrafCtlOrderNo = drNew["TrafCtlOrderNo"].ToString();
                        dirFacesCsvList = drNew["DirFacesList"].ToSafeString();
                        lensDate = (DateTime)drNew["LensDate"];
                        lensCsvList = drNew["LensList"].ToSafeString();
                    }
                }

            }
            catch (Exception ex)
            { CommonUtils.DisplayException(ex, this); }

        }


        #region Populate Grids
        /// <summary>
        /// Rebuilds the location grid from scratch; each row is bound by property name to the
        /// current signal object and appears only when its matching setting is on, so a property
        /// rename must also change the string here. Both branches end by rebuilding the category
        /// and signal grids.
        /// </summary>
        public void PopulateLocationGrid()
        {
            // iNextGroup stays 0, so every location row has Id 0 and rows are told apart by Tag,
            // not by Id.
            int iNextGroup = 0;
            PropertyEnumerator ProP;

            _SmartPropertyGrid.Clear();
            // Without a current signal, only a placeholder header is shown and Print, Defaults and
            // Add are disabled; Save and Undo are not touched here.
            if (_TrafficSignalDataManager.CurrentTrafficSignalData == null)
            {
                _SmartPropertyGrid.AppendRootCategory(0, "No Traffic Signal Selected");
                _PrintButton.Enabled = false;
                _DefaultsButton.Enabled = false;
                _AddButton.Enabled = false;
            }
            else
            {
                // Add and Defaults are enabled only for writable users, while Print is enabled
                // even in read-only mode.
                if (!_ReadOnly)
                {
                    _AddButton.Enabled = true;
                    _DefaultsButton.Enabled = true;
                }
                _PrintButton.Enabled = true;


                var rcSignalLocation = _SmartPropertyGrid.AppendRootCategory(0, "Signal Location");
                var hl = _SmartPropertyGrid.AppendHyperLinkProperty(rcSignalLocation, 0, "Edit Location...", "Edit the current location of the traffic signal");
                // The Tag routes this link to the "Location" case of the hyperlink handler.
                hl.Property.Tag = "Location";   //set the context for which form opens
                if (_Settings.ShowCityTwp)
                {
                    ProP = _SmartPropertyGrid.AppendProperty(rcSignalLocation, iNextGroup, "City/Township",
                                                             _TrafficSignalDataManager.CurrentTrafficSignalData,
                                                             "CityTwp", "Jurisdiction location of the asset");
                }
                if (_Settings.ShowReferenceIntersection)
                {
                    ProP = _SmartPropertyGrid.AppendProperty(rcSignalLocation, iNextGroup, "Reference Intersection",
                                                             _TrafficSignalDataManager.CurrentTrafficSignalData,
                                                             "IntersectionName",
                                                             "Intersection point of reference for the asset");
                    ProP.SetPropertyReadOnly();
                }
                if (_Settings.ShowReferenceDistance)
                {
                    // A computed, read-only text row not bound to any property: ReferenceMiles
                    // 0.25 and ReferenceFeet 1320 show "0.25 mi. (1320 ft.)". The casts require
                    // the current object to be a SignalLocation.
                    ProP = _SmartPropertyGrid.AppendManagedProperty(rcSignalLocation, iNextGroup,
                                                                    "Reference Distance",
                                                                    typeof (String),
                                                                    (_TrafficSignalDataManager.CurrentTrafficSignalData as SignalLocation).ReferenceMiles + " mi. (" + (_TrafficSignalDataManager.CurrentTrafficSignalData as SignalLocation).ReferenceFeet + " ft.)",
                                                                    "Distance from this asset to the reference intersection (negative numbers are before the intersection, zero is at the intersection, and positive numbers are after the intersection)");
                    ProP.SetPropertyReadOnly();
                }
                if (_Settings.ShowMilepoint)
                {
                    ProP = _SmartPropertyGrid.AppendProperty(rcSignalLocation, iNextGroup, "Milepoint",
                                                             _TrafficSignalDataManager.CurrentTrafficSignalData, "Milepoint",
                                                             "The milepoint where the asset is along the road");
                }
                if (_Settings.ShowGeometry)
                {
                    ProP = _SmartPropertyGrid.AppendProperty(rcSignalLocation, iNextGroup, "Geometry",
                                                             _TrafficSignalDataManager.CurrentTrafficSignalData,
                                                             "IntGeometry",
                                                             "The type of geometric configuration that best describes the intersection/junction");
                }
                if (_Settings.ShowAgencyID)
                {
                    ProP = _SmartPropertyGrid.AppendProperty(rcSignalLocation, iNextGroup, "Agency ID",
                                                             _TrafficSignalDataManager.CurrentTrafficSignalData, "AgencyID",
                                                             "A unique agency-provided identifier for this particular signal location");
                    // Agency ID accepts at most 50 characters; Location Description below has the
                    // same limit.
                    ProP.Property.Value.Validator =
                        new DALRINOR.SmartPropertyGrid.PropertyValidatorStringLength(50);
                }
                if (_Settings.ShowLocDescription)
                {
                    ProP = _SmartPropertyGrid.AppendProperty(rcSignalLocation, iNextGroup, "Location Description",
                                                             _TrafficSignalDataManager.CurrentTrafficSignalData, "LocationInfo",
                                                             "Additional location details of the asset");
                    ProP.Property.Value.Validator =
                        new DALRINOR.SmartPropertyGrid.PropertyValidatorStringLength(50);
                }

                if (_Settings.ShowGPSInformation)
                {
                    var rcGPSInfo = _SmartPropertyGrid.AppendSubCategory(rcSignalLocation, 0,
                                                                          "GPS Coordinates");
                    ProP = _SmartPropertyGrid.AppendProperty(rcGPSInfo, iNextGroup, "GPS Located",
                                                             _TrafficSignalDataManager.CurrentTrafficSignalData, "IsGPS",
                                                             "Indication of asset collection by GPS point rather than reference distance or milepoint");
                    // The boolean is shown as Yes or No instead of True or False.
                    ProP.Property.Value.ResetDisplayedValues(true, true, "Yes", false, "No");
                    // Latitude and Longitude rows exist only when IsGPS is true at build time and
                    // are read-only.
                    if (_TrafficSignalDataManager.CurrentTrafficSignalData.IsGPS)
                    {
                        ProP = _SmartPropertyGrid.AppendProperty(rcGPSInfo, iNextGroup, "Latitude",
                                                                 _TrafficSignalDataManager.CurrentTrafficSignalData,
                                                                 "Latitude",
                                                                 "Angular distance of this asset north or south of the earth's equator");
                        ProP.SetPropertyReadOnly();
                        ProP = _SmartPropertyGrid.AppendProperty(rcGPSInfo, iNextGroup, "Longitude",
                                                                 _TrafficSignalDataManager.CurrentTrafficSignalData,
                                                                 "Longitude",
                                                                 "Angular distance of this asset east or west of the meridian at Greenwich, England");
                        ProP.SetPropertyReadOnly();
                    }
                }

                var rcLocSpecs = _SmartPropertyGrid.AppendRootCategory(0, "Location Specifications");
                if (_Settings.ShowIntMeterNumber)
                {
                    ProP = _SmartPropertyGrid.AppendProperty(rcLocSpecs, iNextGroup, "Intersection Meter Number",
                                                             _TrafficSignalDataManager.CurrentTrafficSignalData,
                                                             "IntMeterNo",
                                                             "Number given to the meter at a metered intersection");
                    // Meter number is limited to 20 characters.
                    ProP.Property.Value.Validator =
                        new DALRINOR.SmartPropertyGrid.PropertyValidatorStringLength(20);
                }
                if (_Settings.ShowBatteryBackup)
                {
                    ProP = _SmartPropertyGrid.AppendProperty(rcLocSpecs, iNextGroup, "Battery Backup",
                                                             _TrafficSignalDataManager.CurrentTrafficSignalData,
                                                             "BatteryBackup",
                                                             "Indicates if intersection has a battery backup");
                    ProP.Property.Value.ResetDisplayedValues(true, true, "Yes", false, "No");
                }
                if (_Settings.ShowBillableKWH)
                {
                    ProP = _SmartPropertyGrid.AppendProperty(rcLocSpecs, iNextGroup, "Billable kWh",
                                                             _TrafficSignalDataManager.CurrentTrafficSignalData,
                                                             "BillableKWH",
                                                             "Billable kilowatt hours at this intersection, if applicable");
                    // Billable kWh must lie between 0 and 99999999.999; the rate below is limited
                    // to 0 to 99999.99.
                    ProP.Property.Value.Validator =
                        new DALRINOR.SmartPropertyGrid.PropertyValidatorMinMaxEx(0m, 99999999.999m);
                }
                if (_Settings.ShowBillableRate)
                {
                    ProP = _SmartPropertyGrid.AppendProperty(rcLocSpecs, iNextGroup, "Billable Rate",
                                                             _TrafficSignalDataManager.CurrentTrafficSignalData,
                                                             "BillableRate",
                                                             "Billable flat rate at intersection, if applicable");
                    ProP.Property.Value.Validator =
                        new DALRINOR.SmartPropertyGrid.PropertyValidatorMinMaxEx(0m, 99999.99m);
                }
                if (_Settings.ShowMaintainedBy)
                {
                    ProP = _SmartPropertyGrid.AppendProperty(rcLocSpecs, iNextGroup, "Maintained By",
                                                             _TrafficSignalDataManager.CurrentTrafficSignalData,
                                                             "MaintainedBy",
                                                             "Indicates if the current jurisdiction is responsible for maintaining the asset");
                    ProP.Property.Value.ResetDisplayedValues(true, true, "Yes", false, "No");
                }

                //Comm Cabinet section
                if (_Settings.ShowCommCabinet)
                {
                    PropertyEnumerator rcCommCabinet;
                    // A cabinet route number of 0 means no cabinet: a collapsed "None" header that
                    // holds only the Add/Edit link.
                    if (_TrafficSignalDataManager.CurrentTrafficSignalData.CommCabPRNo == 0)
                    {
                        rcCommCabinet = _SmartPropertyGrid.AppendSubCategory(rcLocSpecs, 0,
                                                                                  "Communication Cabinet - None");
                        _SmartPropertyGrid.ExpandProperty(rcCommCabinet, false);
                    }
                    else
                    {
                        rcCommCabinet = _SmartPropertyGrid.AppendSubCategory(rcLocSpecs, 0,
                                                                                  "Communication Cabinet");
                        ProP = _SmartPropertyGrid.AppendProperty(rcCommCabinet, iNextGroup, "Intersection ",
                                                                 _TrafficSignalDataManager.CurrentTrafficSignalData,
                                                                 "CommCabLoc",
                                                                 "Location of communication cabinet");
                        ProP.SetPropertyReadOnly();
                        // The cabinet row gets the cabinet colour when the cabinet stands at this
                        // location.
                        if (_TrafficSignalDataManager.CurrentTrafficSignalData.CommCabPRNo == _TrafficSignalDataManager.CurrentTrafficSignalData.PRNo
                             && _TrafficSignalDataManager.CurrentTrafficSignalData.CommCabMP == _TrafficSignalDataManager.CurrentTrafficSignalData.Milepoint)
                        {
                            ProP.Property.Value.BackColor = _CabinetColor;
                            ProP.Property.BackColor = _CabinetColor;
                        }
                        ProP = _SmartPropertyGrid.AppendProperty(rcCommCabinet, iNextGroup, "Location",
                                                                 _TrafficSignalDataManager.CurrentTrafficSignalData,
                                                                 "CommCabDir",
                                                                 "Location of the communication cabinet at the intersection");
                        ProP.SetPropertyReadOnly();
                        if (_TrafficSignalDataManager.CurrentTrafficSignalData.CommCabPRNo == _TrafficSignalDataManager.CurrentTrafficSignalData.PRNo
                             && _TrafficSignalDataManager.CurrentTrafficSignalData.CommCabMP == _TrafficSignalDataManager.CurrentTrafficSignalData.Milepoint)
                        {
                            ProP.Property.Value.BackColor = _CabinetColor;
                            ProP.Property.BackColor = _CabinetColor;
                        }
                        ProP.Property.Tag = "CommCab";
                    }
                    hl = _SmartPropertyGrid.AppendHyperLinkProperty(rcCommCabinet, 0,
                                                                    "Add/Edit Communication Cabinet...",
                                                                    "Create or change a communication cabinet network.");
                    hl.Property.Tag = "AddCommCab";
                    // The Delete link appears only when a cabinet exists.
                    if (_TrafficSignalDataManager.CurrentTrafficSignalData.CommCabPRNo > 0)
                    {
                        hl = _SmartPropertyGrid.AppendHyperLinkProperty(rcCommCabinet, 0,
                                                                        "Delete Communication Cabinet...",
                                                                        "Remove this location from the communication cabinet network.");
                        hl.Property.Tag = "DeleteCommCab";
                    }
                }

                //Off    Peak section
                if (_Settings.ShowFlashMode)
                {
                    PropertyEnumerator rcOffPeak;
                    // With mode None the header is collapsed, but Mode, Start and Stop rows are
                    // still added so a mode can be set.
                    if (_TrafficSignalDataManager.CurrentTrafficSignalData.OffPeakMode == OffPeakModes.None)
                    {
                        rcOffPeak = _SmartPropertyGrid.AppendSubCategory(rcLocSpecs, 0, "Off-Peak Flash Mode - None");
                        _SmartPropertyGrid.ExpandProperty(rcOffPeak, false);
                    }
                    else
                    {
                        rcOffPeak = _SmartPropertyGrid.AppendSubCategory(rcLocSpecs, 0, "Off-Peak Flash Mode");
                    }

                    ProP = _SmartPropertyGrid.AppendProperty(rcOffPeak, iNextGroup, "Mode",
                                                             _TrafficSignalDataManager.CurrentTrafficSignalData,
                                                             "OffPeakMode",
                                                             "Style of traffic signal flash during off-peak operations, such as at night");
                    // Mode uses the editable-list feel; Start and Stop use the date-time feel with
                    // a 12-hour "hh:mm tt" look and double row height.
                    ProP.Property.Feel = _SmartPropertyGrid.GetRegisteredFeel("editlist");
                    ProP = _SmartPropertyGrid.AppendProperty(rcOffPeak, iNextGroup, "Start Time",
                                                             _TrafficSignalDataManager.CurrentTrafficSignalData,
                                                             "OffPeakStart",
                                                             "The time at which off-peak operations begin");
                    ProP.Property.Feel = _SmartPropertyGrid.GetRegisteredFeel("datetime");
                    ProP.Property.Look =
                        new PropertyDateTimeLook("hh:mm tt");
                    ProP.Property.HeightMultiplier = 2;
                    ProP = _SmartPropertyGrid.AppendProperty(rcOffPeak, iNextGroup, "Stop Time",
                                                             _TrafficSignalDataManager.CurrentTrafficSignalData,
                                                             "OffPeakStop",
                                                             "The time at which off-peak operations end");
                    ProP.Property.Feel = _SmartPropertyGrid.GetRegisteredFeel("datetime");
                    ProP.Property.Look =
                        new PropertyDateTimeLook("hh:mm tt");
                    ProP.Property.HeightMultiplier = 2;
                    ProP.Property.Tag = "OffPeak";

                }

                //Utility    Co section
                if (_Settings.ShowUtilCo)
                {
                    // The utility company row is a drop-down over the utility lookup, with the
                    // Add/Edit link nested under it.
                    ProP = _SmartPropertyGrid.AppendProperty(rcLocSpecs, iNextGroup, "Utility Company",
                                                             _TrafficSignalDataManager.CurrentTrafficSignalData,
                                                             "UtilCo",
                                                             "Name of the utility company that powers the asset",
                                                             new PropertyValueDisplayedAsAttribute(false,
                                                                                                   Lookups.UtilityCoLookup.ToArray()));
                    hl = _SmartPropertyGrid.AppendHyperLinkProperty(ProP, 0, "Add/Edit Utility Company...",
                                                                    "Edit existing or create a new utility company name");
                    hl.Property.Tag = "UtilCo";
                }

                //Location    Memo section
                if (_Settings.ShowLocationMemo)
                {
                    ProP = _SmartPropertyGrid.AppendProperty(rcLocSpecs, iNextGroup, "Memo",
                                                             _TrafficSignalDataManager.CurrentTrafficSignalData,
                                                             "IntMemo",
                                                             "Additional information for the asset");
                    // The memo uses a multiline editor three rows high.
                    ProP.Property.Look =
                       new PropertyMultilineEditLook();
                    ProP.Property.HeightMultiplier = 3;
                }

                //Delete this location link
                hl = _SmartPropertyGrid.AppendHyperLinkProperty(rcLocSpecs, iNextGroup, "Delete by Location...",
                                                                "Delete ALL traffic signals at this location and all related information from the database. This action cannot be undone.");
                // The Tag routes this link to the DeleteLoc case.
                hl.Property.Tag = "DeleteLoc";

                // Label widths are adjusted after all rows are present.
                _SmartPropertyGrid.AdjustLabelColumn();
                _SmartPropertyGrid.Refresh();
            }

            // Runs in both branches, so any caller of this method gets all three grids rebuilt.
            PopulateCategoryGrid();
            PopulateSignalGrid();
        }

        /// <summary>
        /// Lists the location's signals in the row order returned by
        /// SIGNAL_GetSignalListByLocation. Poles, spans and unattached items start root headers and
        /// other categories add sub-category labels; each signal becomes a read-only row whose Id
        /// is its SignalID, and an empty result shows "No Signals".
        /// </summary>
        public void PopulateCategoryGrid()
        {
            int iNextGroup = 0;
            _CategorySmartPropertyGrid.Clear();
            if (_TrafficSignalDataManager.CurrentTrafficSignalData == null)
            {
                return;
            }
            // The DataTable is disposed when the block ends; the work-order argument is fixed at
            // 0.
            using (var dt = Procs.GetDataTable(CoreUtils.GlobalUserInfo.ConnectionInfo,
                            "SIGNAL_GetSignalListByLocation",
                            "@LocationID", _TrafficSignalDataManager.CurrentTrafficSignalData.LocationID,
                            "@WOItemID", 0))
            {
                if (dt.Rows.Count > 0)
                {
                    DataRow dr;
                    dr = dt.Rows[0];
                    // Header for the first row: a pole category gets its hierarchy appended, so
                    // "Pole" with Hierarchy 2 shows "Pole 2".
                    string strName = dr["CatDescr"].ToString();
                    if (dr["CatDescr"].ToString().ToLower().IndexOf("pole") != -1)
                    {
                        strName = dr["CatDescr"] + " " + dr["Hierarchy"];
                    }
                    var rcSignalLocation = _CategorySmartPropertyGrid.AppendRootCategory(0, strName);

                    bool unattachedParentExist = false;//Set once the unattached items header has been added
                    bool mixedParents = false;//A flag to indicate there is mixed parents of signals on this location

                    // mixedParents becomes true once a header row has HierarchyOnly under 250; the
                    // unattached separator appears only then, so a location whose signals are all
                    // unattached gets no separator.
                    if (!mixedParents && byte.Parse(dr["HierarchyOnly"].ToString()) < 250)//When 250 is found, there would be a un-attached condition, so it is no mixed parents.
                    {
                        mixedParents = true;
                    }

                    string desr = dr["CatDescr"].ToString();
                    foreach (DataRow drnew in dt.Rows)
                    {
                        // Example: first row HierarchyOnly 1 sets mixedParents, and the first
                        // later row with Hierarchy 250 adds the "Unattached Items" separator once.
                        if (!unattachedParentExist && drnew["Hierarchy"].ToString() == "250" && mixedParents)
                        {
                            var rcUnattached = _CategorySmartPropertyGrid.AppendRootCategory(0, "===== Unattached Items =====");
                            // The separator is disabled, and desr is cleared so the next row
                            // always starts a new group.
                            _CategorySmartPropertyGrid.EnableProperty(rcUnattached, false);
                            unattachedParentExist = true;
                            desr = "";
                        }

                        // && binds tighter than ||: a new header starts when the category text
                        // changes, or when a pole or span row is not the first row. iNextGroup is
                        // still 0 only for the first row, so the header built before the loop is
                        // not repeated.
                        if ((desr != drnew["CatDescr"].ToSafeString() || drnew["CatDescr"].ToSafeString().ToLower().IndexOf("pole") != -1 && iNextGroup != 0 || drnew["CatDescr"].ToSafeString().ToLower().IndexOf("span") != -1 && iNextGroup != 0))
                        {
                            strName = drnew["CatDescr"].ToString();
                            if (drnew["CatDescr"].ToString().ToLower().IndexOf("pole") != -1)
                            {
                                strName = drnew["CatDescr"] + " " + drnew["Hierarchy"];
                            }
                            // Spans name their poles: Pole1 2 and Pole2 4 give "Span on Pole 2 -
                            // Pole 4", and a pole value of 0 is left out.
                            if (drnew["CatDescr"].ToString().ToLower().IndexOf("span") != -1)
                            {
                                strName = drnew["CatDescr"].ToString();
                                if (int.Parse(drnew["Pole1"].ToString()) > 0)
                                {
                                    strName += " on Pole " + drnew["Pole1"];
                                }
                                if (int.Parse(drnew["Pole2"].ToString()) > 0)
                                {
                                    strName += " - Pole " + int.Parse(drnew["Pole2"].ToString());
                                }

                            }
                            // Poles, spans and Hierarchy-250 rows become new root headers, and
                            // later rows attach under them; any other category only adds a
                            // sub-category label under the current root.
                            if (drnew["CatDescr"].ToString().ToLower().IndexOf("pole") != -1 || drnew["CatDescr"].ToString().ToLower().IndexOf("span") != -1 || drnew["Hierarchy"].ToString() == "250")
                            {
                                rcSignalLocation = _CategorySmartPropertyGrid.AppendRootCategory(0, strName);
                                if (!mixedParents && byte.Parse(drnew["HierarchyOnly"].ToString()) < 250)
                                {
                                    mixedParents = true;
                                }
                            }
                            else
                            {
                                _CategorySmartPropertyGrid.AppendSubCategory(rcSignalLocation, 0, strName);
                            }
                            desr = drnew["CatDescr"].ToString();
                        }

                        // The Id is the SignalID, which the selection handler loads and
                        // FindProperty looks up.
                        iNextGroup = int.Parse(drnew["SignalID"].ToString());
                        var p = _CategorySmartPropertyGrid.AppendManagedProperty(rcSignalLocation, iNextGroup, "",
                                                                             typeof(String),
                                                                             drnew["DevDescr"].ToString(), "");
                        p.SetPropertyReadOnly();
                        p.Property.Tag = "CategName";
                    }
                    // When the rebuild leaves no value selected, the first displayed property, a
                    // root header, is stepped once to reach the first signal row, unless it is
                    // already the last property.
                    if (_CategorySmartPropertyGrid.SelectedPropertyEnumerator.Property.Value == null)
                    {
                        PropertyEnumerator FirstDisplayed = _CategorySmartPropertyGrid.FirstDisplayedProperty;
                        if (FirstDisplayed.Property != _CategorySmartPropertyGrid.LastProperty.Property)
                        {
                            FirstDisplayed.MoveNext();
                        }
                        if (FirstDisplayed != null)
                        {
                            _CategorySmartPropertyGrid.SelectAndFocusProperty(FirstDisplayed, false);
                        }
                    }
                    _CategorySmartPropertyGrid.AdjustLabelColumn();
                    _CategorySmartPropertyGrid.Refresh();
                }
                else
                {
                    // A location with no rows shows only this header.
                    var rcSignalLocation = _CategorySmartPropertyGrid.AppendRootCategory(0, "No Signals");
                }
            }
        }

        /// <summary>
        /// Rebuilds the detail grid for the current signal: bound rows for its fields, button rows
        /// that carry lens and direction-face IDs, and Tagged links for the hyperlink and button
        /// handlers. Without a signal or a category it shows only a placeholder.
        /// </summary>
        public void PopulateSignalGrid()
        {
            int iNextGroup = 0;
            _SignalSmartPropertyGrid.Clear();
            if (_TrafficSignalDataManager.CurrentTrafficSignalData == null || _TrafficSignalDataManager.CurrentTrafficSignalData.CategoryDescr == null)
            {
                _SignalSmartPropertyGrid.AppendRootCategory(0, "No Traffic Signal Selected");
            }
            else
            {
                PropertyEnumerator ProP;
                var rcSignalLoc = _SignalSmartPropertyGrid.AppendRootCategory(0, "Signal Specifications");

                // Category text is compared in lower case: "poles" hide Pole Assignment, and both
                // "poles" and "span" hide Span Assignment.
                if (_TrafficSignalDataManager.CurrentTrafficSignalData.CategoryDescr.ToLower() != "poles")
                {
                    ProP = _SignalSmartPropertyGrid.AppendHyperLinkProperty(rcSignalLoc, iNextGroup, "Pole Assignment...", "Assign this traffic signal to an existing pole at this location");
                    ProP.Property.Tag = "PoleAssign";
                }
                if (_TrafficSignalDataManager.CurrentTrafficSignalData.CategoryDescr.ToLower() != "poles" && _TrafficSignalDataManager.CurrentTrafficSignalData.CategoryDescr.ToLower() != "span")
                {
                    ProP = _SignalSmartPropertyGrid.AppendHyperLinkProperty(rcSignalLoc, iNextGroup, "Span Assignment...", "Assign this traffic signal to an existing span at this location");
                    ProP.Property.Tag = "SpanAssign";
                }
                ProP = _SignalSmartPropertyGrid.AppendProperty(rcSignalLoc, iNextGroup, "Signal Type",
                                                             _TrafficSignalDataManager.CurrentTrafficSignalData, "DeviceDescr",
                                                             "Desciption of the asset");
                // Signal Type and Category both use the button feel and the same Tag, so both open
                // the device list.
                ProP.Property.Feel = _SignalSmartPropertyGrid.GetRegisteredFeel("button");
                ProP.Property.Tag = "SignalType";
                ProP = _SignalSmartPropertyGrid.AppendProperty(rcSignalLoc, iNextGroup, "Category",
                                                             _TrafficSignalDataManager.CurrentTrafficSignalData, "CategoryDescr",
                                                             "Category of the asset");
                ProP.Property.Feel = _SignalSmartPropertyGrid.GetRegisteredFeel("button");
                ProP.Property.Tag = "SignalType";

                // 1 Jan 1900 is the no-date value: the age row and lens dates appear only for
                // later dates.
                var basedate = new DateTime(1900, 1, 1);


                if (_Settings.ShowAge)
                {
                    // Age is computed against the current clock at each rebuild, so it changes
                    // between rebuilds; the row is disabled.
                    if (_TrafficSignalDataManager.CurrentTrafficSignalData.DateIntoOpr > basedate)
                    {
                        var ac = new AgeCalc();
                        string yearsmonthsdays = ac.CompareDates(_TrafficSignalDataManager.CurrentTrafficSignalData.DateIntoOpr,
                                                                 DateTime.Now, "YMDu");
                        string yearsdecimal = ac.CompareDates(_TrafficSignalDataManager.CurrentTrafficSignalData.DateIntoOpr,
                                                                 DateTime.Now, "decimal_2");
                        // Joins the two AgeCalc results as "first    (second)".
                        string yearsdisplay = yearsmonthsdays + "    (" + yearsdecimal + ")";

                        ProP = _SignalSmartPropertyGrid.AppendManagedProperty(rcSignalLoc, iNextGroup, "Age",
                                                                 typeof(String), yearsdisplay, "How long signal has been in operation");
                        _SignalSmartPropertyGrid.EnableProperty(ProP, false);

                    }
                }

                if (_Settings.ShowDateIntoOpr)
                {
                    ProP = _SignalSmartPropertyGrid.AppendProperty(rcSignalLoc, iNextGroup, "Date Into Operation",
                                                                   _TrafficSignalDataManager.CurrentTrafficSignalData,
                                                                   "DateIntoOpr",
                                                                   "The date the asset was put into operation");
                }
                if (_Settings.ShowLens)
                {
                    var lenses = Lens.GetLensList(_TrafficSignalDataManager.CurrentTrafficSignalData.ID);
                    PropertyEnumerator rcLens;
                    // No lenses gives a collapsed "Lens - None" header holding only the Add link.
                    if (lenses.Count() <= 0)
                    {
                        rcLens = _SignalSmartPropertyGrid.AppendSubCategory(rcSignalLoc, 0, "Lens - None");
                        _SignalSmartPropertyGrid.ExpandProperty(rcLens, false);
                    }
                    else
                    {
                        rcLens = _SignalSmartPropertyGrid.AppendSubCategory(rcSignalLoc, 0, "Lens");
                        foreach (var l in lenses)
                        {
                            string propDisplayed = l.LightStyle.ToString();
                            string propTitle = "Light Style";
                            // Example: an effective date of 7 Mar 2015 shows "03/07/2015", padded
                            // to 10 characters, then four spaces and the light style padded to 5,
                            // under the title "Effective Date and Light Style".
                            if (l.EffectiveDate > basedate)
                            {
                                string month = l.EffectiveDate.Month.ToString();
                                if (month.Length < 2) month = "0" + month;
                                string day = l.EffectiveDate.Day.ToString();
                                if (day.Length < 2) day = "0" + day;
                                string date = month + "/" + day + "/" + l.EffectiveDate.Year;

                                propDisplayed = string.Format("{0} {1} {2} ",
                                       date.PadLeft(10),
                                       "    ".PadRight(4),
                                       propDisplayed.PadRight(5));

                                propTitle = "Effective Date and " + propTitle;
                            }
                            // The row Id is the lens ID, so the button handler edits that lens.
                            ProP = _SignalSmartPropertyGrid.AppendManagedProperty(rcLens, l.ID, propTitle,
                                                                     typeof (String),
                                                                     propDisplayed, "Style of lens for the asset and date the asset lens was put into operation");
                            ProP.Property.Feel = _SignalSmartPropertyGrid.GetRegisteredFeel("button");
                            ProP.Property.Tag = "Lens";
                        }
                    }

                    ProP = _SignalSmartPropertyGrid.AppendHyperLinkProperty(rcLens, 0, "Add Lens...",
                                                                            "Create a lens for the asset.");
                    ProP.Property.Tag = "AddLens";
                }
                if (_Settings.ShowDirectionFaces)
                {
                    var dirfaces = DirectionFaces.GetDirectionFacesList(_TrafficSignalDataManager.CurrentTrafficSignalData.ID);
                    PropertyEnumerator rcDirFaces;
                    if (dirfaces.Count() <= 0)
                    {
                        rcDirFaces = _SignalSmartPropertyGrid.AppendSubCategory(rcSignalLoc, 0, "Direction Faces - N/A");
                        _SignalSmartPropertyGrid.ExpandProperty(rcDirFaces, false);
                    }
                    else
                    {
                        rcDirFaces = _SignalSmartPropertyGrid.AppendSubCategory(rcSignalLoc, 0, "Direction Faces");
                        // Directions are numbered 1, 2, 3 in list order; the number shown is not
                        // the stored ID, which goes into the row Id.
                        byte displayedDirNumber = 1;
                        foreach (var df in dirfaces)
                        {
                            ProP = _SignalSmartPropertyGrid.AppendManagedProperty(rcDirFaces, df.ID, "Direction " + displayedDirNumber,
                                                                     typeof(String),
                                                                     df.DirFaces.ToString(), "Direction the asset faces - can be multiple directions");
                            ProP.Property.Feel = _SignalSmartPropertyGrid.GetRegisteredFeel("button");
                            ProP.Property.Tag = "DirFaces";
                            displayedDirNumber++;
                        }
                    }
                    ProP = _SignalSmartPropertyGrid.AppendHyperLinkProperty(rcDirFaces, 0, "Add/Edit Direction Faces...",
                                                                            "Add a direction faces for the signal.");
                    ProP.Property.Tag = "AddEditDirFaces";
                }
                // Quadrant appears only for poles and offers the direction lookup without ID 0,
                // sorted by ID.
                if (_TrafficSignalDataManager.CurrentTrafficSignalData.CategoryDescr.ToLower() == "poles")
                {
                    var sl =
                        Lookups.DirFacesLookup.ToArray()
                               .Where(lv => lv.ID != 0)
                               .OrderBy(lv => lv.ID);

                    ProP = _SignalSmartPropertyGrid.AppendProperty(rcSignalLoc, iNextGroup, "Quadrant",
                                                                    _TrafficSignalDataManager.CurrentTrafficSignalData,
                                                                    "SideOfStreet",
                                                                    "Direction of pole relative to intersection or side of street, if not at an intersection",
                                                                    new PropertyValueDisplayedAsAttribute(false,
                                                                                                            sl.ToArray()));
                    ProP.Property.Feel = _SignalSmartPropertyGrid.GetRegisteredFeel("editlist");
                }
                if (_Settings.ShowSignalMeterNumber)
                {
                    ProP = _SignalSmartPropertyGrid.AppendProperty(rcSignalLoc, iNextGroup, "Meter Number",
                                                                   _TrafficSignalDataManager.CurrentTrafficSignalData,
                                                                   "SignalMeterNo",
                                                                   "Meter number specific to the asset, if applicable");
                    // Meter and model numbers are limited to 20 characters, and the traffic
                    // control order number below to 15.
                    ProP.Property.Value.Validator =
                        new DALRINOR.SmartPropertyGrid.PropertyValidatorStringLength(20);
                }
                if (_Settings.ShowModelNumber)
                {
                    ProP = _SignalSmartPropertyGrid.AppendProperty(rcSignalLoc, iNextGroup, "Model Number",
                                                                   _TrafficSignalDataManager.CurrentTrafficSignalData,
                                                                   "ModelNo",
                                                                   "Model number of the asset");
                    ProP.Property.Value.Validator =
                        new DALRINOR.SmartPropertyGrid.PropertyValidatorStringLength(20);
                }
                if (_Settings.ShowManufacturer)
                {
                    ProP = _SignalSmartPropertyGrid.AppendProperty(rcSignalLoc, iNextGroup, "Manufacturer",
                                                                   _TrafficSignalDataManager.CurrentTrafficSignalData,
                                                                   "Manufacturer",
                                                                   "The manufacturing company of the asset",
                                                                   new PropertyValueDisplayedAsAttribute(false,
                                                                                                         Lookups.ManufacturerLookup
                                                                                                                .ToArray()));

                    // The Mfr link is nested under the manufacturer row and opens the manufacturer
                    // lookup editor.
                    ProP = _SignalSmartPropertyGrid.AppendHyperLinkProperty(ProP, 0, "Add/Edit Manufacturer...",
                                                                       "Edit existing or create new manufacturer");
                    ProP.Property.Tag = "Mfr";
                }
                if (_Settings.ShowTraffCtlOrdNumber)
                {
                    ProP = _SignalSmartPropertyGrid.AppendProperty(rcSignalLoc, iNextGroup, "Traffic Control Order Number",
                                                                   _TrafficSignalDataManager.CurrentTrafficSignalData,
                                                                   "TrafCtlOrderNo",
                                                                   "Traffic Control Order number for the asset");
                    ProP.Property.Value.Validator =
                        new DALRINOR.SmartPropertyGrid.PropertyValidatorStringLength(15);
                }
                if (_Settings.ShowSignalMemo)
                {
                    ProP = _SignalSmartPropertyGrid.AppendProperty(rcSignalLoc, iNextGroup, "Memo",
                                                                   _TrafficSignalDataManager.CurrentTrafficSignalData,
                                                                   "SignalMemo",
                                                                   "Additional information for the asset");
                    ProP.Property.Look =
                        new PropertyMultilineEditLook();
                    ProP.Property.HeightMultiplier = 3;
                }

                //Delete this signal link
                ProP = _SignalSmartPropertyGrid.AppendHyperLinkProperty(rcSignalLoc, iNextGroup, "Delete Signal...", "Delete this traffic signal and all related information from the database. This action cannot be undone.");
                // The Tag routes this link to the DeleteSig case.
                ProP.Property.Tag = "DeleteSig";

                _SignalSmartPropertyGrid.AdjustLabelColumn();
                _SignalSmartPropertyGrid.Refresh();
            }

        }

        /// <summary>
        /// Updates the traffic signal. Save the data for Traffic Signal.
        /// </summary>
        private void SaveExistingSignal()
        {
            // The ID is captured before Save so the same signal can be reselected after the
            // category grid is rebuilt; exceptions from Save reach the button handler.
            int newid = _TrafficSignalDataManager.CurrentTrafficSignalData.ID;
            _TrafficSignalDataManager.CurrentTrafficSignalData.Save();

            // Subscribers receive the saved signal object; the category grid is then rebuilt
            // because names and grouping may have changed.
            OnTrafficSignalUpdated(_TrafficSignalDataManager.CurrentTrafficSignalData);
            PopulateCategoryGrid();
            ToggleUnsavedChangesIndication();

            var selectProp = _CategorySmartPropertyGrid.FindProperty(newid);
            if (selectProp != null)
            {
                _CategorySmartPropertyGrid.SelectAndFocusProperty(selectProp, false);
            }
        }

        /// <summary>
        /// Saves a new traffic signal in the database and returns its new ID.
        /// </summary>
        private void SaveNewSignal(Signal signal, out int newid)
        {
            // Inserts the signal through SIGNAL_Insert on its own connection and reads the new ID
            // from the @ID output parameter. A negative ID shows an error box and is passed back
            // as is; any exception is wrapped in TrafficSignalOMException with the original as
            // inner exception.
            int sigid = 0;
            newid = 0;
            // The using block disposes the connection even when the insert throws.
            using (var con = ((IDAL)OM.DAL.OMDAL).ConnectionProvider.CreateConnection(true))
            {
                con.Open();

                try
                {
                    var InOut = new List<IDbDataParameter>();
                    // The output parameter is passed in the list and read after execution.
                    var txtOut = new SqlParameter("@ID", SqlDbType.Int)
                    {
                        Direction = ParameterDirection.Output
                    };
                    InOut.Add(txtOut);

                    Procs.ExecuteNonQueryWithOutput(con, "SIGNAL_Insert",

                    InOut,

                    "@LocationID", signal.LocationID,
                    "@DateIntoOpr", signal.DateIntoOpr,
                    "@DeviceID", signal.DeviceID,
                    "@Mfr", ((LookupValue)signal.Manufacturer).ID,
                    "@Model", signal.ModelNo,
                    "@SideOfStreet",
                    ((LookupValue)signal.SideOfStreet).ID,
                    "@Pole1", signal.Pole1,
                    "@Pole2", signal.Pole2,
                    "@SignalMeter", signal.SignalMeterNo,
                    "@TrafCtl", signal.TrafCtlOrderNo,
                    "@Memo", signal.SignalMemo,
                    "@ArchiveDate", signal.ArchiveDate,
                    "@ArchiveInd", signal.ArchiveInd);

                    sigid = (int)txtOut.Value;

                    con.Close();

                    if (sigid < 0)
                    {
                        MessageBox.Show(this, "Signal not saved", "New Signal Save Error",
                                        MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }

                    newid = sigid;
                }
                catch (Exception ex)
                {
                    throw new TrafficSignalOMException("Failed saving new traffic signal to the database.", ex);
                }
            }
        }

        internal void ShowLookUp(string tableName)
        {
            // The user's module permission is handed to the lookup editor.
            ModulePermissions permissions = CoreUtils.GlobalUserInfo[RoadsoftModuleType.TrafficSignal];

            // Only the manufacturer and utility-company tables are handled; any other name does
            // nothing.
            if (tableName == "zlkSIGNAL_Manufacturer")
            {
                EnhancedLookupTableEditForm.EditLookup(
                Lookups.Instance().ModuleType, (IEnhancedLookup<EnhancedLookupValue>)Lookups.ManufacturerLookup,
                    permissions);
                // The shared ItemsUpdated flag is set after the editor closes.
                EnhancedLookupListBoxEditor.ItemsUpdated = true;
                return;
            }
            if (tableName == "zlkSIGNAL_UtilityCo")
            {
                EnhancedLookupTableEditForm.EditLookup(
                Lookups.Instance().ModuleType, (IEnhancedLookup<EnhancedLookupValue>)Lookups.UtilityCoLookup,
                    permissions);
                EnhancedLookupListBoxEditor.ItemsUpdated = true;
                return;
            }
        }

        private int SignalCountOnPole()
        {
            // Returns -1 without a current signal, so the callers' "> 0" tests skip pole handling.
            int cnt = -1;
            if (_TrafficSignalDataManager.CurrentTrafficSignalData != null)
                cnt = _TrafficSignalDataManager.CurrentTrafficSignalData.GetSignalCountOnPole(_TrafficSignalDataManager.CurrentTrafficSignalData.ID);
            return cnt;
        }
        private int SignalCountOnSpan()
        {
            // Same -1 rule as the pole count.
            int cnt = -1;
            if (_TrafficSignalDataManager.CurrentTrafficSignalData != null)
                cnt = _TrafficSignalDataManager.CurrentTrafficSignalData.GetSignalCountOnSpan(_TrafficSignalDataManager.CurrentTrafficSignalData.ID);
            return cnt;
        }
        /// <summary>
        /// Toggles the indication if there are unsaved changes by changing the font color and weight.
        /// </summary>
        private void ToggleUnsavedChangesIndication()
        {
            // Unsaved means either the signal's DataChanged or its custom fields' IsDirty; without
            // a current signal both buttons show as clean.
            var showUnsaved = false;

            if (_TrafficSignalDataManager.CurrentTrafficSignalData != null)
            {
                if (_TrafficSignalDataManager.CurrentTrafficSignalData.DataChanged || _TrafficSignalDataManager.CurrentTrafficSignalData.CustomFields.IsDirty)
                    showUnsaved = true;
            }

            // A new Font is made from the current one with only the style changed; unsaved shows
            // bold red, saved shows regular ControlText.
            _SaveButton.Font = new Font(_SaveButton.Font, showUnsaved ? FontStyle.Bold : FontStyle.Regular);
            _SaveButton.ForeColor = showUnsaved ? Color.Red : SystemColors.ControlText;
            _UndoButton.Font = new Font(_UndoButton.Font, showUnsaved ? FontStyle.Bold : FontStyle.Regular);
            _UndoButton.ForeColor = showUnsaved ? Color.Red : SystemColors.ControlText;
            // Enabled state follows the dirty state only for writable users; NeedsSaveIndicator
            // reads this Undo state.
            if (!_ReadOnly)
            {
                _UndoButton.Enabled = showUnsaved;
                _SaveButton.Enabled = showUnsaved;
            }
        }
        #endregion Populate Grids
    }
}
