/*
 * Hosts the linear pavement marking module as a dockable parent window that lazily creates its
 * child forms and lays them out in two dock panels. The constructor wires the map layer, lookup
 * refresh and permission state; Load creates the LinearMarkDataManager that every child form is
 * built on, and Shown restores the saved window and dock layout and only then starts listening to
 * map selection changes. The child-form properties create a form on first read and recreate it
 * after being set to null, which the default-layout and saved-layout paths rely on. On closing,
 * the dock layout is captured as XML into the settings, event subscriptions are removed and the
 * data manager is disposed and settings saved; the same teardown also runs when the form is closed
 * and when the ViewManager is disposed.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;

using DALRINOR.Common.DB.PCL;
using DALRINOR.Common.DB.PCL.DALUtils;
using DALRINOR.Common.Extensions;
using DALRINOR.Common.Extensions.PCL;
using DALRINOR.Common.Utils;
using DALRINOR.Common.WinForms;
using DALRINOR.Roadsoft.Shared.PCL;

using VELVATEC.Common.DB;
using VELVATEC.PavementMark.Shared.Linear;
using VELVATEC.PavementMark.Shared.Linear.Forms;
using VELVATEC.Roadsoft.Core;
using VELVATEC.Roadsoft.PavementMark.Properties;
using VELVATEC.Roadsoft.PavementMark.OM.Linear;
using VELVATEC.Roadsoft.PavementMarking.Linear;
using VELVATEC.Roadsoft.Shared;
using VELVATEC.Roadsoft.Shared.Forms;
using VELVATEC.Roadsoft.Shared.Lookups;

using LorlaRel.RENNORIX;

using WeifenLuo.WinFormsUI.Docking;

using Tatuk = VELVATEC.Tatuk;

namespace VELVATEC.Roadsoft.PavementMark.Linear
{
    #region Related Types

    /// <summary>
    /// Represents the method that handles event triggered when "Print" is selected from a LinearMarkDataCollectForm
    /// </summary>
    /// <param name="markID"></param>
    public delegate void PrintRequestedEventHandler( int markID );

    #endregion Related Types

    /// <summary>
    /// A Docking Parent Form for managing the multiple child Roadsoft Linear Mark Module forms.
    /// </summary>
    public partial class LinearMarkModuleDockParentForm : RSLDCBaseDockableForm, IModuleDockParent
    {
        #region Fields

        /// <summary>
        /// Settings object shared by this form: it receives the floating/document dock flag, the
        /// map sync flag, the form state binding and the serialized dock layout XML, and is saved
        /// during teardown.
        /// </summary>
        private readonly LinearMarkModuleSettings _Settings;
        private readonly ViewManager _ViewManager;
        /// <summary>
        /// Created in the Load handler, not the constructor, so every lazy child-form getter below
        /// (all of which pass this to their form) must not be read before Load runs; it is disposed
        /// and set to null in DisposeDataAndSaveSettings.
        /// </summary>
        private LinearMarkDataManager _LMDataManager;
        private ModuleInfo _ModuleInfo;
        /// <summary>
        /// Assigned once in the constructor; the PluginMapLayer setter asserts it was still null.
        /// </summary>
        private RSMapLayer _PluginMapLayer;
        private CustomFieldsForm _CustomFieldsForm;
        private InspectionForm _InspectionForm;
        private LinearMarkDataCollectForm _LinearMarkDataCollectForm;
        private LinearMarkMapForm _LinearMarkMapForm;
        private LinearMarkSegmentSelectionInfoForm _LinearMarkSegmentInfoForm;
        private ProjectForm _ProjectForm;
        private SegmentTotalsForm _SegmentTotalsForm;

        #endregion Fields

        #region Constructor

        /// <summary>
        /// The ViewManager is stored before InitializeComponent because the Activated handler and
        /// Disposing subscription below both use it; the data manager is deliberately left for the
        /// Load handler.
        /// </summary>
        internal LinearMarkModuleDockParentForm( ViewManager viewManager, LinearMarkModuleSettings settings, ModuleInfo info )
        {
            _ViewManager = viewManager;
            InitializeComponent(); //	Designer Method
            // Applies the shared dock theme to this form right after the designer controls exist,
            // before any child form is shown in the dock panels.
            DALRINOR.DockPanelSuite.ThemeUtils.SetDockPanelGlobalTheme(this);

            //Add images to buttons.
            _SettingsButton.Image = Resources.gear;
            _CreateProjectButton.Image = global::VELVATEC.Roadsoft.Shared.Properties.Resources.add;
            _SplitAdjustButton.Image = Resources.adjust;

            _Settings = settings;

            InitializeContextMenuStrip();

            _ModuleInfo = info;
			// Goes through the PluginMapLayer setter, so constructing the form a second time on
			// the same instance would trip its Debug.Assert.
			PluginMapLayer = viewManager.CurrentView.MapLayers[ RoadsoftLayerType.LinearPavementMarking ];
			// Lets the form tear down its data and save settings if the ViewManager goes away
			// first; the subscription is removed again in Dispose.
			_ViewManager.Disposing += new EventHandler(ViewManager_Disposing);

			// Each time this window is activated the linear pavement marking layer becomes the
			// map's active layer, which CreateProjectFromMapSelection later checks for.
			this.Activated += ( sender, args ) => _ViewManager.CurrentView.ActiveLayer = viewManager.CurrentView.MapLayers[ RoadsoftLayerType.LinearPavementMarking ];

            // Static event subscription; it is removed in the FormClosing handler so a closed form
            // is not kept alive or called by later lookup refreshes.
            LookupTriggers.RefreshLookups += LookupTriggers_RefreshLookups;

            //Provide a just in case the module is readonly message
            if ( GetWritePermissions( false ) == false ) {
                _SplitAdjustButton.Enabled = false;
                _SettingsButton.Enabled = false;
                _CreateProjectButton.Enabled = false;
                this.Text = "Linear Module (Read-only)";
            }
        } // Constructor

        #endregion Constructor

        #region Public Events

        /// <summary>
        /// Raised when "Print" is requested for a linear mark.
        /// </summary>
        public event PrintRequestedEventHandler PrintRequested;

        /// <summary>
        /// The handler is copied to a local before the null check so that a subscriber removing
        /// itself between the check and the call cannot cause a null invocation.
        /// </summary>
        private void OnPrintRequested( int markID )
        {
            PrintRequestedEventHandler handler = PrintRequested;
            if( handler != null ) {
                handler( markID );
            }
        } // OnPrintRequested

        #endregion Public Events

        #region Sub-Forms

        /// <summary>
        /// Lazily created on first read; assigning null makes the next read build a new form from
        /// the current data manager, which ApplyDefaultDockPanelState depends on.
        /// </summary>
        private CustomFieldsForm CustomFieldsForm
        {
            get
            {
                if( null == _CustomFieldsForm ) {
                    this.CustomFieldsForm = new CustomFieldsForm( _LMDataManager );
                }
                return _CustomFieldsForm;
            }
            set
            {
                if( _CustomFieldsForm != value ) {
                    _CustomFieldsForm = value;
                }
            }
        } // _CustomFieldsForm

        private InspectionForm InspectionForm
        {
            get
            {
                if( null == _InspectionForm ) {
                    // Opens the inspection form in editable mode only when the user has write
                    // permission on the linear module.
                    InspectionForm = InspectionForm.AsEditable( _LMDataManager, GetWritePermissions( false ) == true );
                }
                return _InspectionForm;
            }
            set
            {
                if( _InspectionForm != value ) {
                    _InspectionForm = value;
                }
            }
        } // InspectionForm

        /// <summary>
        /// Same lazy pattern as the other child forms, but the setter also moves the edit and print
        /// event subscriptions from the old form to the new one, so assigning null detaches the
        /// handlers from the old form.
        /// </summary>
        private LinearMarkDataCollectForm LinearMarkDataCollectForm
        {
            get
            {
                if( null == _LinearMarkDataCollectForm ) {
                    LinearMarkDataCollectForm = new VELVATEC.PavementMark.Shared.Linear.Forms.LinearMarkDataCollectForm( _LMDataManager, CoreUtils.GlobalUserInfo[ RoadsoftModuleType.LinearPavementMarking ] );
                }
                return _LinearMarkDataCollectForm;
            }
            set
            {
                if (_LinearMarkDataCollectForm != value)
                {
                    if (null != _LinearMarkDataCollectForm)
                    {
                        // Unsubscribing before replacing the reference keeps a disposed or
                        // discarded form from still raising edits and print requests into this
                        // form.
                        _LinearMarkDataCollectForm.LinearMarkEdit -= LinearMarkForm_LinearMarkEdit;
                        _LinearMarkDataCollectForm.PrintRequested -= LinearMarkDataCollectForm_PrintRequested;
                    }

                    _LinearMarkDataCollectForm = value;

                    if (null != _LinearMarkDataCollectForm)
                    {
                        _LinearMarkDataCollectForm.LinearMarkEdit += LinearMarkForm_LinearMarkEdit;
                        _LinearMarkDataCollectForm.PrintRequested += LinearMarkDataCollectForm_PrintRequested;
                    }
                } // if
            }
        } // LinearMarkDataCollectForm

        /// <summary>
        /// Relays a print request from the data collection form through this form's own
        /// PrintRequested event.
        /// </summary>
        private void LinearMarkDataCollectForm_PrintRequested( int markID )
        {
            this.OnPrintRequested( markID );
        } // LinearMarkDataCollectForm_PrintRequested

        private LinearMarkMapForm LinearMarkMapForm
        {
            get
            {
                // The framework segment layer is loaded and cloned so the map form gets its own
                // copy, alongside the linear pavement marking layer from the current view.
                if( null == _LinearMarkMapForm ) {
                    var segmentLayer = BuiltinMapLayer.Load( RoadsoftLayerType.FrameworkSegment );

                    LinearMarkMapForm = new LinearMarkMapForm( _LMDataManager,
                        _LMDataManager.ViewManager.CurrentView.MapLayers[ SharedUtils.GetTatukLayerNameForLayer( RoadsoftLayerType.LinearPavementMarking ) ],
                        segmentLayer.Clone() );
                }
                return _LinearMarkMapForm;
            }
            set
            {
                if( _LinearMarkMapForm != value ) {
                    _LinearMarkMapForm = value;
                }
            }
        } // LinearMarkMapForm

        private LinearMarkSegmentSelectionInfoForm LinearMarkSegmentInfoForm
        {
            get
            {
                if( null == _LinearMarkSegmentInfoForm ) {
                    LinearMarkSegmentInfoForm = new LinearMarkSegmentSelectionInfoForm( _LMDataManager );
                }
                return _LinearMarkSegmentInfoForm;
            }
            set
            {
                if( _LinearMarkSegmentInfoForm != value ) {
                    _LinearMarkSegmentInfoForm = value;
                }
            }
        } // LinearMarkSegmentInfoForm

        public RoadsoftModuleType Module
        {
            get { return RoadsoftModuleType.LinearPavementMarking; }
        } // Module

        /// <summary>
        /// Write-once in practice: the setter asserts the current value is null, so it is expected
        /// to be set only by the constructor.
        /// </summary>
        private RSMapLayer PluginMapLayer
        {
            [DebuggerStepThrough]
            get { return _PluginMapLayer; }
            set
            {
                Debug.Assert( this.PluginMapLayer == null );
                _PluginMapLayer = value;
            }
        } // PluginMapLayer

        private ProjectForm ProjectForm
        {
            get
            {
                if( null == _ProjectForm ) {
                    ProjectForm = new ProjectForm( _LMDataManager, CoreUtils.GlobalUserInfo[ RoadsoftModuleType.LinearPavementMarking ] );
                }
                return _ProjectForm;
            }
            set
            {
                if( _ProjectForm != value ) {
                    _ProjectForm = value;
                }
            }
        } // ProjectForm

        private SegmentTotalsForm SegmentTotalsForm
        {
            get
            {
                if( null == _SegmentTotalsForm ) {
                    SegmentTotalsForm = new SegmentTotalsForm( _LMDataManager );
                }
                return _SegmentTotalsForm;
            }
            set
            {
                if( _SegmentTotalsForm != value ) {
                    _SegmentTotalsForm = value;
                }
            }
        } // SegmentTotalsForm

        #endregion Sub-Forms

        #region Events

        /// <summary>
        /// Reloads the shared lookup tables and then refreshes the data collection form through the
        /// field, not the lazy property, so no form is created here; any exception is shown to the
        /// user against this form.
        /// </summary>
        private void LookupTriggers_RefreshLookups( object sender, EventArgs e )
        {
            try {
                Lookups.RefreshLookups();
                this._LinearMarkDataCollectForm.RefreshForm();
            } catch( Exception ex ) {
                ex.DisplayException( this );
            }
        } // LookupTriggers_RefreshLookups

        /// <summary>
        /// Both toolbar buttons that open menus pop them up at the mouse position rather than
        /// anchored to the button.
        /// </summary>
        private void CreateProjectButton_Click( object sender, EventArgs e )
        {
            try {
                _CreateProjectContextMenuStrip.Show( Cursor.Position );
            } catch( Exception ex ) {
                ex.DisplayException();
            }
        } // CreateProjectButton_Click

        /// <summary>
        /// Opens the defaults lookup table for the lookup module type with the user's linear module
        /// permissions, as a modal dialog.
        /// </summary>
        private void EditDefaultsToolStripMenuItem_Click( object sender, EventArgs e )
        {
            try {
                EnhancedLookupTableEditForm.ShowDialogSingleModule( Lookups.Instance().ModuleType,
                    Lookups.LinearDefaultLookup, CoreUtils.GlobalUserInfo[ RoadsoftModuleType.LinearPavementMarking ] );
            } catch( Exception ex ) {
                ex.DisplayException();
            }
        } // _EditDefaultsToolStripMenuItem_Click

        private void EditLinearMarkTypesToolStripMenuItem_Click( object sender, EventArgs e )
        {
            try {
                // The mark type editor is shown modally and disposed by the using block when it
                // closes.
                using( MarkTypeEditorForm frm = new MarkTypeEditorForm(
                    _LMDataManager.ViewManager.CurrentView.MapLayers[ SharedUtils.GetTatukLayerNameForLayer( RoadsoftLayerType.LinearPavementMarking ) ],
                    CoreUtils.GlobalUserInfo[ RoadsoftModuleType.LinearPavementMarking ] ) ) {
                    frm.ShowDialog();
                }
            } catch( Exception ex ) {
                ex.DisplayException();
            }
        } // EditLinearMarkTypesToolStripMenuItem_Click

        private void EditLookupsToolStripMenuItem_Click( object sender, EventArgs e )
        {
            try {
                // Passes the permission entry for the lookup module type from the user's
                // permission list.
                EnhancedLookupTableEditForm frm = new EnhancedLookupTableEditForm( Lookups.Instance().ModuleType, CoreUtils.GlobalUserInfo.ModulePermissionsList[ Lookups.Instance().ModuleType ] );
                frm.ShowDialog();
            } catch( Exception ex ) {
                ex.DisplayException();
            }
        } // EditLookupsToolStripMenuItem_Click

        private void FixUndefinedLengthUnitTypesButton_Click( object sender, EventArgs e )
        {
            try {
                // Reads the segments with undefined length units from the totals form field and
                // hands them to the data manager to correct.
                _LMDataManager.FixUndefinedLengthUnitTypes( _SegmentTotalsForm.SegmentsWithUndefinedLengthUnits );
            } catch( Exception ex ) {
                ex.DisplayException();
            }
        } // FixUndefinedLengthUnitTypesButton_Click

        /// <summary>
        /// Only Float and Document states are persisted; for example a move to DockLeft returns
        /// early, Float stores true and Document stores false, and the settings are saved
        /// immediately.
        /// </summary>
        private void Form_DockStateChanged( Object sender, EventArgs e )
        {
            var form = (IModuleDockParent)sender;

            if( ( form.DockState != DockState.Float ) && ( form.DockState != DockState.Document ) ) {
                return;
            }
            _Settings.FormStateIsFloating = ( form.DockState == DockState.Float );
            _Settings.Save();
        } // LinearMarkModuleDockParentForm_DockStateChanged

        private void FromFilterBuilderToolStripMenuItem_Click( object sender, EventArgs e )
        {
            try {
                CreateProjectFromFilter();
            } catch( Exception ex ) {
                ex.DisplayException();
            }
        } // CreateProjectFromFilterToolStripMenuItem_Click

        /// <summary>
        /// Both project-creation menu items route through the public create methods and report
        /// failures with DisplayException.
        /// </summary>
        private void FromMapSelectionToolStripMenuItem_Click( object sender, EventArgs e )
        {
            try {
                CreateProjectFromMapSelection();
            } catch( Exception ex ) {
                ex.DisplayException();
            }
        } // CreateProjectFromMapSelectionToolStripMenuItem_Click

        /// <summary>
        /// Handles a LinearMarkForm.LinearMarkEdit event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void LinearMarkForm_LinearMarkEdit( object sender, EventArgs e )
        {
            // Marks the current segment's row as updated on the plugin layer so the map refreshes
            // it, then redraws the map form's segments with highlighting; this assumes a current
            // segment exists and the map form has been created.
            try {
                PluginMapLayer.DataUpdated( LayerDataUpdatedEventArgs.UpdateType.Row, _LMDataManager.CurrentSegment.UID );
                _LinearMarkMapForm.DisplaySegments( highlight: true );
            } catch( Exception ex ) {
                ex.DisplayException( this );
            }
        } // LinearMarkForm_LinearMarkEdit

        private void LinearMarkModuleDockParentForm_FormClosed( object sender, FormClosedEventArgs e )
        {
            try {
                // Asks the ViewManager to show its map forms again, then repeats the teardown;
                // DisposeDataAndSaveSettings checks the data manager for null, so running after
                // FormClosing only saves settings again.
                _ViewManager.RequestShowMapForms();
                this.DisposeDataAndSaveSettings();
            } catch( Exception ex ) {
                ex.DisplayException();
            }
        } // LinearMarkModuleDockParentForm_FormClosed

        private void LinearMarkModuleDockParentForm_FormClosing( object sender, FormClosingEventArgs e )
        {
            try {
                // The temp file name is reused under the local app data path, and the dock panel
                // layout is written there because SaveAsXml targets a file; the text is then
                // copied into the settings.
                string tempPath = CoreUtils.LocalAppDataPath + Path.GetFileName( Path.GetTempFileName() );
                try {
                    _DockPanel.SaveAsXml( tempPath );
                    string xmlStr = File.ReadAllText( tempPath );
                    _Settings.DockPanelStateXML = xmlStr;
                } finally {
                    LookupTriggers.RefreshLookups -= LookupTriggers_RefreshLookups;
                    // Removes the selection handler added in the Shown handler; this uses the
                    // layer set in the constructor.
                    _PluginMapLayer.SelectionChanged -= UpdateSelectedGrid_OnMapLayerSelectionChanged;

                    try {
                        // A failure to delete the temp file is only traced, so it cannot prevent
                        // the remaining teardown.
                        File.Delete( tempPath );
                    } catch( Exception ex ) {
                        System.Diagnostics.Trace.WriteLine( "Swallowed exception (" + ex.GetType().Name + ") trying to delete temp dockpanel state persistance file: " + tempPath + " : " + ex.ToHumanReadableString(), this.GetType().Name );
                    } // catch

                    DisposeDataAndSaveSettings();
                }
            } catch( Exception ex ) {
                ex.DisplayException( this );
            }
        } // LinearMarkModuleDockParentForm_FormClosing

        private void LinearMarkModuleDockParentForm_Load( object sender, EventArgs e )
        {
            // The data manager is created first because both child forms shown next are built from
            // it by their lazy getters.
            _LMDataManager = new LinearMarkDataManager( _ViewManager );
            // The segment selection info form fills the top panel as a document, and the totals
            // form sits auto-hidden on the right of the same panel.
            this.LinearMarkSegmentInfoForm.Show( _DockPanelTop, WeifenLuo.WinFormsUI.Docking.DockState.Document );
            this.SegmentTotalsForm.Show( _DockPanelTop, WeifenLuo.WinFormsUI.Docking.DockState.DockRightAutoHide );
        } // LinearMarkModuleDockParentForm_Load

        /// <summary>
        /// Applies saved settings once the form has been rendered.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void LinearMarkModuleDockParentForm_Shown( object sender, EventArgs e )
        {
            try {
                // Binds the saved window state to this form and applies it before the dock layout
                // is restored.
                _Settings.ModuleFormState.BindTo( this );
                _Settings.ModuleFormState.Apply( null );
                // Restores the bottom dock panel, creating the remaining child forms through their
                // lazy getters; it falls back to the default layout when nothing usable is saved.
                this.ApplySavedDockPanelState();

                // Refreshes the current segment only after the child forms exist, so their grids
                // receive the current data.
                _LMDataManager.RefreshCurrentSegment(); //Updates the grids with current data
                Tatuk.Extent extent = _ViewManager.Viewer.VisibleExtent;
                // Reduces the zoom by about one percent and invalidates the viewer, forcing the
                // map to redraw after the module's forms appear.
                _ViewManager.Viewer.Zoom /= 1.01;
                _ViewManager.Viewer.Invalidate();
                // Subscribed last, after the data manager and forms exist, because the handler
                // uses the data manager; FormClosing removes it.
                PluginMapLayer.SelectionChanged += UpdateSelectedGrid_OnMapLayerSelectionChanged;
            } catch( Exception ex ) {
                ex.DisplayException();
            }
        } // LinearMarkModuleDockParentForm_Shown

        /// <summary>
        /// Requires a selected segment that already has user-defined splits; otherwise a two-second
        /// tooltip is shown at the Split/Adjust button and nothing is changed.
        /// </summary>
        private void MenuTbr_AdjustSegment_Click( object sender, EventArgs e )
        {
            try {
                if (_LMDataManager.CurrentSegment == null) {
                    ToolTip t = new ToolTip();
                    t.Show("No segment currently selected.", this, _SplitAdjustButton.Location, 2000);
                } else if (!_LMDataManager.CurrentSegmentIsSplit()) {
                    ToolTip t = new ToolTip();
                    t.Show("No user-defined splits exist on this segment. Unable to delete.", this, _SplitAdjustButton.Location, 2000);
                } else {
                    _LMDataManager.AdjustSegmentWithoutGPS();
                }
            } catch (Exception ex) {
                ex.DisplayException(this);
            }
        } // mTbr_AdjustSegment_Click

        /// <summary>
        /// Applies the same two checks as the adjust handler before deleting the current segment;
        /// this handler has no exception handling of its own.
        /// </summary>
        private void MenuTbr_DeleteSegment_Click(object sender, EventArgs e)
        {
            if( _LMDataManager.CurrentSegment == null ) {
                ToolTip t = new ToolTip();
                t.Show( "No segment currently selected.", this, _SplitAdjustButton.Location, 2000 );
            } else if ( !_LMDataManager.CurrentSegmentIsSplit() ) {
                ToolTip t = new ToolTip();
                t.Show( "No user-defined splits exist on this segment. Unable to delete.", this, _SplitAdjustButton.Location, 2000 );
            } else {
                _LMDataManager.DeleteSegment();
            }
        } // MenuTbr_DeleteSegment_Click

        /// <summary>
        /// Refuses to split when no segment is selected or the data manager reports the segment too
        /// short, otherwise splits it without GPS input.
        /// </summary>
        private void MenuTbr_SplitSegment_Click( object sender, EventArgs e )
        {
            try {
                if (_LMDataManager.CurrentSegment == null) {
                    ToolTip t = new ToolTip();
                    t.Show("No segment currently selected.", this, _SplitAdjustButton.Location, 2000);
                } else if (_LMDataManager.CurrentSegmentIsTooShortToSplit()) {
                    ToolTip t = new ToolTip();
                    t.Show("Segment is too short to split.", this, _SplitAdjustButton.Location, 2000);
                } else {
                    _LMDataManager.SplitSegmentWithoutGPS();
                }
            } catch (Exception ex) {
                ex.DisplayException(this);
            }
        } // mTbr_SplitSegment_Click

        /// <summary>
        /// Both items are enabled on every opening of the segments grid menu, so the menu never
        /// disables them.
        /// </summary>
        private void _SegmentsGridContextMenu_Opening( object sender, EventArgs e )
        {
            try {
                _SelectAllMenuItem.Enabled = true;
                _UnSelectAllMenuItem.Enabled = true;
            } catch( Exception ex ) {
                ex.DisplayException( this );
            }
        } // _SegmentsGridContextMenuStrip_Opening

        /// <summary>
        /// Runs the selection in a long-process dialog; exceptions are caught inside the work
        /// delegate and shown, and the wait cursor is set while the modal dialog runs.
        /// </summary>
        private void _SelectAllMenuItem_Click( object sender, EventArgs e )
        {
            using( LongProcessRunnerForm dialog = new LongProcessRunnerForm(
                () => {
                    try {
                        this._LMDataManager.SelectAllSegmentsOnCurrentPR();
                    } catch( Exception ex2 ) {
                        ex2.DisplayException( this );
                    }
                }, "Selecting all segments on PR...")) {
                this.Cursor = Cursors.WaitCursor;
                dialog.ShowDialog(this);
                this.Cursor = Cursors.Default;
            } // using
        } // _SelectAllMenuItem_Click

        private void _UnSelectAllMenuItem_Click( object sender, EventArgs e )
        {
            // Unlike select-all, the deselect call is marshalled onto the UI thread and waited on,
            // so the process dialog stays up until the deselection finishes.
            using( LongProcessRunnerForm dialog = new LongProcessRunnerForm(
                () => {
                    try {
                        this.DoOnUIThread( 
                            ()=> { 
                                this._LMDataManager.DeselectAllSegmentsOnCurrentPR(); 
                            }, wait:true );
                    } catch( Exception ex2 ) {
                        ex2.DisplayException( this );
                    } // catch
                }, "Deselecting all segments on PR...")) {
                this.Cursor = Cursors.WaitCursor;
                dialog.ShowDialog( this );
                this.Cursor = Cursors.Default;
            } // using
        } // _UnSelectAllMenuItem_Click

        private void SettingsButton_Click( object sender, EventArgs e )
        {
            try {
                _SettingsContextMenuStrip.Show( Cursor.Position );
            } catch( Exception ex ) {
                ex.DisplayException();
            }
        } // SettingsButton_Click

        private void _SplitAdjustButton_Click( object sender, EventArgs e )
        {
            try {
                _SplitContextMenu.Show( Cursor.Position );
            } catch( Exception ex ) {
                ex.DisplayException();
            }
        } // _SplitAdjustButton_Click

        /// <summary>
        /// Copies the checkbox state straight into the settings; the checkbox panel is hidden by
        /// InitializeContextMenuStrip.
        /// </summary>
        private void SyncMapCheckbox_CheckedChanged( object sender, EventArgs e )
        {
            try {
                _Settings.SyncMapWithModule = _MapSyncCheckBox.Checked;
            } catch( Exception ex ) {
                ex.DisplayException();
            }
        } // SyncMapCheckbox_CheckedChanged

        private void ViewHistoryButton_Click( object sender, EventArgs e )
        {
            try {
                // The history form is shown modeless and is not kept in a field, so each click
                // opens a new instance.
                LinearMarkHistoryForm frm = new LinearMarkHistoryForm( _LMDataManager );
                frm.Show();
            } catch( Exception ex ) {
                ex.DisplayException();
            }
        } // ViewHistoryButton_Click

        /// <summary>
        /// Runs the data teardown when the ViewManager is disposed, which may happen before this
        /// form closes.
        /// </summary>
        private void ViewManager_Disposing( object sender, EventArgs e )
        {
            try {
                this.DisposeDataAndSaveSettings();
            } catch( Exception ex ) {
                ex.DisplayException();
            }
        } // ViewManager_Disposing

        #endregion Events

        #region Utility methods

        /// <summary>
        /// Disposes any existing main-panel child forms and clears them through their setters, so
        /// the lazy getters below build fresh instances for the default layout.
        /// </summary>
        private void ApplyDefaultDockPanelState()
        {
            System.Diagnostics.Trace.WriteLine( "Applying default Dock Panel state", this.GetType().Name );
            if( null != _LinearMarkDataCollectForm ) {
                _LinearMarkDataCollectForm.Dispose();
            }
            LinearMarkDataCollectForm = null;

            if( null != _LinearMarkMapForm ) {
                _LinearMarkMapForm.Dispose();
            }
            LinearMarkMapForm = null;

            if( null != _InspectionForm ) {
                _InspectionForm.Dispose();
            }
            InspectionForm = null;

            if( null != _ProjectForm ) {
                _ProjectForm.Dispose();
            }
            ProjectForm = null;

            if( null != _CustomFieldsForm ) {
                _CustomFieldsForm.Dispose();
            }
            this.CustomFieldsForm = null;

            // The data collection form is shown first because the next two forms are placed
            // relative to it: the custom fields form inside its own dock panel and the map form
            // docked to the left half (proportion 0.5) of its pane.
            this.LinearMarkDataCollectForm.Show( _DockPanel );
            this.CustomFieldsForm.Show(this.LinearMarkDataCollectForm._DockPanel);
            this.LinearMarkMapForm.Show( this.LinearMarkDataCollectForm.Pane, DockAlignment.Left, (1.0 / 2.0) );
            // The inspection and project forms are both docked to the right side of the main
            // panel.
            this.InspectionForm.Show( _DockPanel, DockState.DockRight );
            this.ProjectForm.Show( _DockPanel, DockState.DockRight );
        } // ApplyDefaultDockPanelState

        /// <summary>
        /// Grab dock panel state out of the _PersistenceSettings and "Load" it.
        /// </summary>
        private void ApplySavedDockPanelState()
        {
            // An empty or null saved layout, such as on first use or after a failed restore, goes
            // straight to the default layout.
            var state = _Settings.DockPanelStateXML;

            if (String.IsNullOrEmpty(state)) {
                this.ApplyDefaultDockPanelState();
                return;
            } // if

            // Records which child form types the saved XML actually produced, so an incomplete
            // layout can be detected afterwards.
            List<Type> loadedFormTypes = new List<Type>();

            // Maps each persisted type name back to the matching lazy property, creating the form
            // if needed; any unrecognised name returns null so the dock panel skips it.
            var dockPanelDeserializeDelegate = new DeserializeDockContent(persistString =>
            {
                if (persistString == typeof (LinearMarkMapForm).ToString()) {
                    loadedFormTypes.Add(typeof (LinearMarkMapForm));
                    return LinearMarkMapForm;
                }
				else if( persistString == typeof( VELVATEC.PavementMark.Shared.Linear.Forms.LinearMarkDataCollectForm ).ToString() ) {
                    loadedFormTypes.Add( typeof( VELVATEC.PavementMark.Shared.Linear.Forms.LinearMarkDataCollectForm ) );
                    return LinearMarkDataCollectForm;
				}
                else if (persistString == typeof (InspectionForm).ToString()) {
                    loadedFormTypes.Add(typeof (InspectionForm));
                    return InspectionForm;
                }
                else if (persistString == typeof (ProjectForm).ToString()) {
                    loadedFormTypes.Add(typeof (ProjectForm));
                    return ProjectForm;
                } 
                else if (persistString == typeof (CustomFieldsForm).ToString()) {
                    loadedFormTypes.Add(typeof (CustomFieldsForm));
                    return CustomFieldsForm;
                }
                return null;
            });

            System.Diagnostics.Trace.WriteLine("Applying saved dock panel state.", this.GetType().Name);
			try {
				// The saved XML string is written to a memory stream as UTF-16 and the stream is
				// rewound to the start, because LoadFromXml reads from a stream rather than a
				// string.
				using( MemoryStream s = new MemoryStream() ) {
					using( StreamWriter w = new StreamWriter( s, System.Text.Encoding.Unicode ) ) {
						w.Write( state );
						w.Flush();
						s.Seek( 0, SeekOrigin.Begin );
						_DockPanel.LoadFromXml( s, dockPanelDeserializeDelegate );
					} // using
				} // using 

                // If any of these five forms is absent from the restored layout, the saved XML is
                // cleared and the default layout is applied once; the default path disposes and
                // recreates the forms already loaded.
                foreach ( var expectedType in new[] { typeof(InspectionForm), typeof(LinearMarkMapForm), typeof( VELVATEC.PavementMark.Shared.Linear.Forms.LinearMarkDataCollectForm ), typeof(CustomFieldsForm), typeof(ProjectForm) })
                    if (!loadedFormTypes.Contains(expectedType)) {
                        // The break stops after the first missing type so the default layout is
                        // applied only once.
                        System.Diagnostics.Trace.WriteLine("Reverting DockPanelState to default", this.GetType().Name);
                        _Settings.DockPanelStateXML = string.Empty;
                        this.ApplyDefaultDockPanelState();
                        break;
                    }

            } catch (Exception ex) {
                // A failed restore is traced rather than shown, the saved layout is discarded so
                // the next start uses the default, and the default layout is applied now.
                System.Diagnostics.Trace.WriteLine("Swallowed exception (" + ex.GetType().Name + ") Loading Saved DockPanelState: " + ex.ToHumanReadableString(), this.GetType().Name );
				_Settings.DockPanelStateXML = String.Empty;
                this.ApplyDefaultDockPanelState();
			}
        } // ApplySavedDockPanelState

		/// <summary>
		/// Called from FormClosing, FormClosed and ViewManager disposal, so it must tolerate repeat
		/// calls; the null check on the data manager makes later calls just save settings again.
		/// </summary>
		private void DisposeDataAndSaveSettings()
		{
			if ( _LMDataManager != null ) {
				_LMDataManager.Dispose();
            }
			_LMDataManager = null;
			_Settings.Save();

            // Only the references are cleared here, without disposing the forms; a later read of a
            // lazy property would build a new form.
            _LinearMarkSegmentInfoForm = null;
            _LinearMarkMapForm = null;
            _LinearMarkDataCollectForm = null;
            _InspectionForm = null;
            _ProjectForm = null;
            _SegmentTotalsForm = null;
		} // DisposeDataAndSaveSettings

        /// <summary>
        /// Hides the map sync checkbox panel and rebuilds the settings menu with three items, so
        /// the designer's separator and View History entry are not shown.
        /// </summary>
        private void InitializeContextMenuStrip()
        {
            //Hide until we have usage for it
            flowLayoutPanel2.Visible = false;
            _SettingsContextMenuStrip.Items.Clear();
            //Add lookups
            _SettingsContextMenuStrip.Items.Add( this._EditLookupsToolStripMenuItem );
            _EditLookupsToolStripMenuItem.BackColor = _SettingsContextMenuStrip.BackColor;
            _SettingsContextMenuStrip.Items.Add( this._EditDefaultsToolStripMenuItem );
            _EditDefaultsToolStripMenuItem.BackColor = _SettingsContextMenuStrip.BackColor;
            _SettingsContextMenuStrip.Items.Add( this._EditLinearMarkTypesToolStripMenuItem );
            _EditLinearMarkTypesToolStripMenuItem.BackColor = _SettingsContextMenuStrip.BackColor;
        } // InitializeContextMenuStrip

        #endregion Utility methods

        #region Methods

        /// <summary>
        /// Returns the project built in the filter-based creation dialog, or null when the dialog
        /// closes with any result other than OK.
        /// </summary>
        public Project CreateProjectFromFilter()
        {
            CreateProjectForm frm = new CreateProjectForm( _ViewManager, CreateProjectForm.Use.Filter, _LMDataManager );
            frm.ShowDialog();
            if( frm.DialogResult != DialogResult.OK ) {
                return null;
            }
            return frm.Project;
        } // CreateProjectFromFilter

        /// <summary>
        /// Attempts to create a <see cref="Project"/> by having user fill out a form on top of selected map segments
        /// </summary>
        public void CreateProjectFromMapSelection()
		{
            //Create form
            CreateProjectForm frm = new CreateProjectForm( _ViewManager, CreateProjectForm.Use.Map, _LMDataManager );
			// Set when the user declines to close an open project; it stops the loop and skips
			// showing the creation dialog.
			bool ApplyToAllOpenProjectsFlag = false;
            // IDs of open projects the user has already agreed to close, so one project spanning
            // several segments is asked about only once.
            List<int> ProjectIDs = new List<int>();

			//Confirm Linear Mark layer selected.
			if( _ViewManager.CurrentView.ActiveLayer.RSLayerType != RoadsoftLayerType.LinearPavementMarking ) {
                MessageBox.Show( this, "Please select the Linear Mark map layer to continue.", "Linear Mark layer not selected", MessageBoxButtons.OK, MessageBoxIcon.Warning );
                return;
			}

			//Check if anything is selected on map.
            if( !_ViewManager.CurrentView.ActiveLayer.SelectedUIDs.Any() )
			{
				MessageBox.Show(this, "Please select segments on map to apply the project to.", "No Selection", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}

			//Check if any of the selected segments have open projects.
			foreach( var segment in _LMDataManager.CurrentFrameworkSegmentList )
			{
				//If Segment has open project, prompt user and determine what to do.
				if (_LMDataManager.HasOpenProject(segment) )
				{
					// For example, if two segments share open project 7, the first prompts and on
					// Yes closes it and records 7, and the second finds 7 recorded and calls Close
					// again without asking.
					var project = _LMDataManager.GetOpenProject(segment);

                    bool projectHandled = ProjectIDs.Contains(project.ID);
                    if (!projectHandled) {
						// The prompt names the segment's PR and its begin and end mileposts.
						String closeProjectMsg = "Segment " + segment.PR.Name + " from MP " + segment.BMP + " to MP " + segment.EMP + " contains an unclosed project. Would you like to close the open project and continue?.";
                        DialogResult result = MessageBox.Show(closeProjectMsg, "Close open project and continue?", MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
                        if (result == DialogResult.Yes) {
							//Close projects that are already opened.
                            project.Close();
                        } else {
                            //Cancels project creation.
                            ApplyToAllOpenProjectsFlag = true;
                            // Answering No ends the scan at this segment; projects closed for
                            // earlier segments stay closed.
                            break; 
                        } 
						ProjectIDs.Add(project.ID);
					} else {
                        project.Close();
                    }

				} 
			}

			// The creation dialog only opens when every prompted open project was closed or none
			// existed.
			if (ApplyToAllOpenProjectsFlag == false)
			{
				frm.ShowDialog();
			}
		} // CreateProjectFromSelectedFramewordSegments

        public void DeleteProject()
        {
        } // DeleteProject

		/// <summary>
		/// Replaces the module info stored by the constructor.
		/// </summary>
		public void SetCurrentModuleInfo( ModuleInfo info )
		{
			_ModuleInfo = info;
		} // SetCurrentModuleInfo

        /// <summary>
        /// Any permission other than ReadWrite counts as no write access; the message box is shown
        /// only when the caller passes true.
        /// </summary>
        private bool GetWritePermissions( bool showMessage )
        {
            if( CoreUtils.GlobalUserInfo[ RoadsoftModuleType.LinearPavementMarking ] != ModulePermissions.ReadWrite ) {
                if( showMessage ) {
                    MessageBox.Show( "You do not have write permissions for the Linear Pavement Mark Layer", "Permission Denied.", MessageBoxButtons.OK, MessageBoxIcon.Warning );
                }
                return false;
            }
            return true;
        }

        /// <summary>
        /// Loads the PR of the last selected linear segment when the selection of the map layer changes.
        /// </summary>
        public void UpdateSelectedGrid_OnMapLayerSelectionChanged( object sender, EventArgs e )
        {
            // Only the last UID in the current selection is used to pick the PR, so a
            // multi-selection loads the PR of its final element.
            var uIDs = _PluginMapLayer.SelectedUIDs.ToList();

            if( uIDs.Count > 0 ) {
                // Converts the UID to its table ID and looks up that linear segment's PRNo.
                var sql = @"SELECT PRNo
                            FROM dbo.LMARK_LinearSegment
                            WHERE ID = " + _PluginMapLayer.GetIDForUID( uIDs.Last() );

                var table = DALRINOR.Common.DB.PCL.DALUtils.Inline.GetDataTable( CoreUtils.GlobalUserInfo.ConnectionInfo, sql );
                // No matching row leaves the current PR unchanged; otherwise the first column is
                // read as an int PR number and passed with the Map initiator to the data manager.
                if( table.Rows.Count > 0 ) {
                    var currentPRNo = (int)table.Rows[ 0 ][ 0 ];
                    _LMDataManager.UpdateCurrentPR( new VELVATEC.Roadsoft.PavementMark.OM.Linear.PR( currentPRNo ), LinearMarkDataManagerBase.SegmentChangeInitiatorEnum.Map );
                }
            }
        }

        #endregion Methods
    } // LinearMarkDockParentForm
} // VELVATEC.Roadsoft.PavementMark.Linear
