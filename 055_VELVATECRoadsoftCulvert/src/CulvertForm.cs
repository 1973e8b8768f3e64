/*
 * Shows one culvert record as an editable property grid in a dockable panel, and sends the panel's
 * buttons and grid links to the save, undo, delete, print, defaults, reminder and maintenance
 * actions. The data manager supplies the current culvert. Whenever its selection changes, the
 * parent asks for a refresh, or a dialog closes, PopulateCulvertGrid first offers to save pending
 * edits through CheckForChanges and then rebuilds the grid from the module settings. Saving runs
 * the elevation and install-date checks, persists the culvert, raises CulvertUpdated and notifies
 * the map's culvert layer. The view manager, current view and culvert layer are tracked through
 * chained property setters that move event subscriptions whenever one of them changes or is
 * disposed.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Printing;
using System.Drawing.Imaging;
using System.Threading.Tasks;
using System.Diagnostics;

using SD = System.Drawing;

using VisualHint.SmartPropertyGrid;

using VELVATEC.Roadsoft;
using VELVATEC.Roadsoft.Core;
using VELVATEC.Roadsoft.Shared;
using VELVATEC.Roadsoft.Shared.Forms;
using VELVATEC.Roadsoft.Culvert.OM.PCL;
using VELVATEC.Roadsoft.Culvert.PCL;

using DALRINOR.Common.PCL;
using DALRINOR.Common.Forms;
using DALRINOR.Common.Types;
using DALRINOR.Common.Utils;
using DALRINOR.Common.Extensions;
using DALRINOR.Common.Extensions.PCL;
using DALRINOR.Common.Dialog;
using DALRINOR.Common.Dialog.InkEditors;
using DALRINOR.Common.DB;
using DALRINOR.Common.DB.PCL;
using DALRINOR.Common.DB.PCL.CustomFields;
using DALRINOR.MapComponent.PCL;
using DALRINOR.ExceptionHandling.WinForms;
using DALRINOR.WinForms.Controls;

using DALRINOR.SmartPropertyGrid;

using DALRINOR.Roadsoft.Shared.PCL;
using DALRINOR.Roadsoft.Shared.PCL.EntityMirroring;
using DALRINOR.Roadsoft.Shared.PCL.Storage;

using H = DALRINOR.Common.PCL.HushHelper;
namespace VELVATEC.Roadsoft.Culvert
{
    /// <summary>
    /// Dockable editor for the culvert that the data manager currently selects. _Culvert mirrors
    /// that selection after each grid rebuild and is null while nothing is selected, so the button
    /// handlers check it before acting.
    /// </summary>
    internal class CulvertForm : RSLDCBaseDockableForm
    {
        #region  ---  Private Variables  ---

        /// <summary>
        /// Backing field of DataManager; assign through the property so the selection-changed
        /// subscription moves with the value.
        /// </summary>
        CulvertDataManager _CulvertDataManager;
        /// <summary>
        /// Backing field of CurrentView; its setter also resolves CulvertLayer from the view's map
        /// layers.
        /// </summary>
        VELVATEC.Roadsoft.Core.View _CurrentView;
        BuiltinMapLayer _CulvertLayer;
        ViewManager _ViewManager;
        /// <summary>
        /// Holds the defaults dialog only while it is open; the FormClosed handler sets it back to
        /// null.
        /// </summary>
        CulvertDefaultsFormDockParent _CulvertDefaultsFormDockParent;

        CulvertModuleDockParent _parent;
        /// <summary>
        /// The culvert bound to the grid, taken from the data manager during each
        /// PopulateCulvertGrid call; null when no culvert is selected.
        /// </summary>
        OM.PCL.Culvert _Culvert;
        CulvertModuleSettings _Settings;

        /// <summary>
        /// Each flag starts true and makes the matching save-time check skip its field. A flag
        /// becomes false only when a grid rebuild shows that field, and within this class that
        /// happens for the two invert elevations and the install date.
        /// </summary>
        bool initialLoadRoadSurfaceElevationUpstream = true;
        bool initialLoadRoadSurfaceElevationDownStream = true;
        bool initialLoadInvertElevationUpstream = true;
        bool initialLoadInvertElevationDownStream = true;
        bool initialCheckingInstallDate = true;

        /// <summary>
        /// Kept in a field so the FormClosed lambda can remove itself from the defaults dialog once
        /// it has run.
        /// </summary>
        FormClosedEventHandler CulvDel;
        #endregion

        #region --  Constructor(s)  ---

        #region  ---  Designer Variables  ---

        private System.ComponentModel.IContainer components;
        private TableLayoutPanel tableLayoutPanel1;
        private TableLayoutPanel tableLayoutPanel2;
        private Button _UndoButton;
        private Button _SaveButton;
        private Button _MultiEditButton;
        private Button _AddReminderButton;
        private VisualHint.SmartPropertyGrid.PropertyGrid _SmartPropertyGrid;
        private Button _defaultButton;
        private Button _printButton;
        private Label _SupportLabel;

        #endregion

        public CulvertForm(CulvertModuleDockParent parent, CulvertDataManager culvertDataManager, ViewManager viewManager, CulvertModuleSettings settings)
        {
            // The designer controls must exist before the images, style and extra grid handlers
            // below are applied to them.
            InitializeComponent();

            _SaveButton.Image = VELVATEC.Roadsoft.Shared.Properties.Resources.disk;
            _UndoButton.Image = VELVATEC.Roadsoft.Shared.Properties.Resources.undo_green;
            _defaultButton.Image = VELVATEC.Roadsoft.Shared.Properties.Resources.menu_defaults;
            _printButton.Image = VELVATEC.Roadsoft.Shared.Properties.Resources.printer;
            _MultiEditButton.Image = VELVATEC.Roadsoft.Shared.Properties.Resources.table_multiple;

            _SmartPropertyGrid.SetStyle(SmartPropertyGridExtensions.DALRINORPropertyGridStyle.EditableWithComments);
            _SmartPropertyGrid.SetTabStopOnUnits();

            // These three grid events are wired here; PropertyChanged and MouseEnter are wired in
            // InitializeComponent.
            this._SmartPropertyGrid.InPlaceCtrlVisible += new VisualHint.SmartPropertyGrid.PropertyGrid.InPlaceCtrlVisibleEventHandler(this._SmartPropertyGrid_InPlaceCtrlVisible);
            this._SmartPropertyGrid.PropertyButtonClicked += new VisualHint.SmartPropertyGrid.PropertyGrid.PropertyButtonClickedEventHandler(this._SmartPropertyGrid_PropertyButtonClicked);
            this._SmartPropertyGrid.HyperLinkPropertyClicked += new VisualHint.SmartPropertyGrid.PropertyGrid.HyperLinkPropertyClickedEventHandler(this._SmartPropertyGrid_HyperLinkPropertyClicked);

            // Setting the property rather than the field also subscribes to
            // CulvertSelectionChanged.
            this.DataManager = culvertDataManager;
            // A custom-field value turning dirty lights the save indicator even while the
            // culvert's own DataChanged is still false.
            this.DataManager.CurrentCulvertData.CustomFields.CustomData.DirtyStateChanged += CustomData_DirtyStateChanged;
            //Just to make sure this doesn't fall out of date - we need to listen for CustomFields definition changes as well.
            //This used to get set in the Data manager setter, but the BaseModel<TAddOn> isn't migrated, and regenerates when it's set.
            this.DataManager.CurrentCulvertData.CustomFields.CustomFieldsDefinitionChanged += CustomFields_CustomFieldsDefinitionChanged;

            this._parent = parent;
            // The handler is removed again when the form is disposed. A new delegate over the same
            // target and method compares equal, so the -= finds the one added here.
            parent.RefreshForms += new EventHandler(_CulvertModuleDockParent_RefreshForms);
            this.Disposed += new EventHandler((sender, args) =>
            {
                try { parent.RefreshForms -= new EventHandler(_CulvertModuleDockParent_RefreshForms); } catch (Exception) { }
            });

            // Setting ViewManager cascades: it picks up the current view, which in turn resolves
            // the culvert layer used by save and delete.
            this.ViewManager = viewManager;
            this._Settings = settings;

            // Without read-write permission, the grid, Save and Defaults are disabled up front;
            // passing false keeps this check silent.
            if (!GetWritePermissions(false))
            {
                this._defaultButton.Enabled = false;
                this._SaveButton.Enabled = false;
                this._SmartPropertyGrid.Enabled = false;
            }
        }

        public event UpdateCulvertEventHandler CulvertUpdated;
        /// <summary>
        /// Copies the event to a local first, so a handler removed between the null test and the
        /// call cannot cause a null invocation.
        /// </summary>
        void OnCulvertUpdated(OM.PCL.Culvert culvert)
        {
            var ev = CulvertUpdated;
            if (ev != null)
                ev(new UpdateCulvertEventArgs(culvert));
        }

        public event EventHandler EditPoint;
        /// <summary>
        /// Raised after the user confirms the Location link; the listener performs the location
        /// edit.
        /// </summary>
        void OnPointEdit()
        {
            var ev = EditPoint;
            if (ev != null)
                ev(this, EventArgs.Empty);
        }


        public event PrintCulvertRequestedEventHandler PrintCulvertRequested;
        /// <summary>
        /// Passes only the culvert's ID; the listener does the printing.
        /// </summary>
        void OnPrintCulvertRequested(int culvertID)
        {
            var ev = PrintCulvertRequested;
            if (ev != null)
                ev(culvertID);
        }
        #endregion

        #region  ---  Private Fields  ---

        /// <summary>
        /// Swapping managers unsubscribes from the old one before subscribing to the new one, so
        /// only one manager's selection changes reach the form. Assigning the same instance does
        /// nothing.
        /// </summary>
        CulvertDataManager DataManager
        {
            get { return _CulvertDataManager; }
            set
            {
                if (_CulvertDataManager != value)
                {
                    if (_CulvertDataManager != null) { _CulvertDataManager.CulvertSelectionChanged -= _CulvertDataManager_CulvertSelectionChanged; }
                    _CulvertDataManager = value;
                    if (_CulvertDataManager != null) { _CulvertDataManager.CulvertSelectionChanged += _CulvertDataManager_CulvertSelectionChanged; }
                }
            }
        }
        BuiltinMapLayer CulvertLayer
        {
            get { return _CulvertLayer; }
            set { _CulvertLayer = value; }
        }
        /// <summary>
        /// Clearing the view clears CulvertLayer as well. A new view supplies its Culvert entry
        /// from MapLayers, cast to BuiltinMapLayer, and is watched for disposal so a disposed view
        /// is dropped.
        /// </summary>
        VELVATEC.Roadsoft.Core.View CurrentView
        {
            get { return _CurrentView; }
            set
            {
                if (_CurrentView != value)
                {
                    if (_CurrentView != null)
                    {
                        _CurrentView.Disposed -= _CurrentView_Disposed;
                        CulvertLayer = null;
                    }
                    _CurrentView = value;
                    if (_CurrentView != null)
                    {
                        _CurrentView.Disposed += _CurrentView_Disposed;
                        CulvertLayer = (BuiltinMapLayer)_CurrentView.MapLayers[RoadsoftLayerType.Culvert];
                    }
                }
            }
        }
        /// <summary>
        /// Unhooks the old manager and nulls CurrentView before switching, then hooks the new
        /// manager and takes its current view. Setting null, as Dispose and the Disposed handler
        /// do, therefore releases the whole manager, view and layer chain.
        /// </summary>
        ViewManager ViewManager
        {
            get { return _ViewManager; }
            set
            {
                if (_ViewManager != value)
                {
                    if (_ViewManager != null)
                    {
                        _ViewManager.PropertyChanged -= _ViewManager_PropertyChanged;
                        _ViewManager.CurrentViewChanged -= _ViewManager_CurrentViewChanged;
                        _ViewManager.Disposed -= _ViewManager_Disposed;
                        CurrentView = null;
                    }
                    _ViewManager = value;
                    if (_ViewManager != null)
                    {
                        _ViewManager.PropertyChanged += _ViewManager_PropertyChanged;
                        _ViewManager.CurrentViewChanged += _ViewManager_CurrentViewChanged;
                        _ViewManager.Disposed += _ViewManager_Disposed;
                        CurrentView = _ViewManager.CurrentView;
                    }
                }
            }
        }

        //For the main form to use to determine if it needs to update the save indicator in the window tab.
        public bool NeedsSaveIndicator { get { return _UndoButton.Enabled; } }
        #endregion

        #region  ---  Private Methods  ---

        /// <summary>
        /// Only a change to dirty raises the indication. A change back to clean leaves the buttons
        /// as they are, and the later ToggleUnsavedChangesIndication calls recompute them.
        /// </summary>
        void CustomData_DirtyStateChanged(object sender, EventArgs e)
        {
            if (((ICustomFieldTableInstance)sender).IsDirty)
            {
                this.ToggleUnsavedChangesIndication(true);
            }
        }

        /// <summary>
        /// Re-attaches the dirty-state handler to CustomData after the field definitions change, so
        /// the indicator keeps following edits to custom fields.
        /// </summary>
        void CustomFields_CustomFieldsDefinitionChanged(object sender, CustomFieldsDefinitionChangedEventArgs e)
        {
            if (DataManager != null)
                this.DataManager.CurrentCulvertData.CustomFields.CustomData.DirtyStateChanged += CustomData_DirtyStateChanged;
        }

        /// <summary>
        /// Refresh driven by the parent; PopulateCulvertGrid may first prompt the user to save
        /// pending edits.
        /// </summary>
        void _CulvertModuleDockParent_RefreshForms(object sender, EventArgs e)
        {
            PopulateCulvertGrid();
        }

        /// <summary>
        /// A disposed view manager is released by setting the property to null, which also clears
        /// the view and the layer.
        /// </summary>
        void _ViewManager_Disposed(object sender, EventArgs e)
        {
            try
            {
                ViewManager = null;
            }
            catch (Exception x)
            {
                x.DisplayException(this);
            }
        }

        void _CurrentView_Disposed(object sender, EventArgs e)
        {
            try
            {
                CurrentView = null;
            }
            catch (Exception x)
            {
                x.DisplayException(this);
            }
        }

        void _ViewManager_CurrentViewChanged(object sender, EventArgs e)
        {
            try
            {
                this.CurrentView = _ViewManager.CurrentView;
            }
            catch (Exception x)
            {
                x.DisplayException(this);
            }
        }

        /// <summary>
        /// Any property change on the view manager enables Undo directly, without the red bold
        /// styling that ToggleUnsavedChangesIndication applies.
        /// </summary>
        void _ViewManager_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            try
            {
                if (!_UndoButton.Enabled) { _UndoButton.Enabled = true; }
            }
            catch (Exception x)
            {
                x.DisplayException(this);
            }
        }
        #endregion

        #region  ---  Private Events  ---
        /// <summary>
        /// First grid build when the form loads.
        /// </summary>
        private void CulvertForm_Load(object sender, EventArgs e)
        {
            try
            {
                PopulateCulvertGrid();
            }
            catch (Exception x)
            {
                x.DisplayException(this);
            }
        }

        /// <summary>
        /// Attaches the dirty-state and definition-change handlers, then rebuilds the grid. At this
        /// point _Culvert still holds the culvert shown before the change, because
        /// PopulateCulvertGrid reassigns it only after prompting about that culvert's unsaved
        /// edits.
        /// </summary>
        private void _CulvertDataManager_CulvertSelectionChanged(object sender, EventArgs e)
        {
            try
            {
                this._Culvert.CustomFields.CustomData.DirtyStateChanged += CustomData_DirtyStateChanged;

                if (this.DataManager.CurrentCulvertData != null)
                {
                    this.DataManager.CurrentCulvertData.CustomFields.CustomFieldsDefinitionChanged += CustomFields_CustomFieldsDefinitionChanged;
                }

                PopulateCulvertGrid();
            }
            catch (Exception x)
            {
                x.DisplayException(this);
            }
        }

        /// <summary>
        /// Every in-place button the grid shows is labelled Edit; in this form those buttons belong
        /// to the scheduled-maintenance rows, which use the button feel.
        /// </summary>
        private void _SmartPropertyGrid_InPlaceCtrlVisible(object sender, InPlaceCtrlVisibleEventArgs e)
        {
            if (e.InPlaceCtrl is PropInPlaceButton)
            {
                (e.InPlaceCtrl as PropInPlaceButton).ButtonText = "Edit";
            }
        }

        /// <summary>
        /// Links are routed by the Tag string set on each hyperlink property in
        /// PopulateCulvertGrid, and a tag not listed here is ignored. The Id read from the property
        /// is not used by any case.
        /// </summary>
        private void _SmartPropertyGrid_HyperLinkPropertyClicked(object sender, PropertyHyperLinkClickedEventArgs e)
        {
            try
            {
                var id = e.PropertyEnum.Property.Id;
                var tag = e.PropertyEnum.Property.Tag.ToString();

                switch (tag)
                {
                    case "Delete":
                        // Deletion starts off the UI thread; DeleteCulvert marshals its grid and
                        // map work back with DoOnUIThread.
                        Task.Run(() => { DeleteCulvert(); });
                        break;
                    case "Location":
                        if (MessageBox.Show("Edit the Culvert Location?", "Edit Location", MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
                            break;
                        OnPointEdit();
                        break;
                    // After the modal waterway list closes, the lookups are refreshed so the
                    // Waterway drop-down picks up added or renamed entries on the next grid build.
                    case "Waterway":
                        using (WaterwayListForm form = new WaterwayListForm(this.DataManager))
                            form.ShowDialog(this);
                        Lookups.RefreshLookups();
                        break;
                    case "MaterialSubType":
                        ShowLookUp("zlkCULV_MaterialSubType");
                        break;
                    case "End":
                        ShowLookUp("zlkCULV_EndStructure");
                        break;
                    // Clearing sets year, month and material type to zero and resets activity and
                    // subtype to the ID 0 lookup entries. It then saves straight away, without the
                    // elevation and date checks of the Save button, and rebuilds the grid.
                    case "ClearActivity":
                        if (MessageBox.Show("Clear Scheduled Maintenance/Inspection Activity Data?", "Clear Scheduled Maintenance", MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation) == DialogResult.Yes)
                        {
                            _Culvert.scheduledMaintenance.Year = 0;
                            _Culvert.scheduledMaintenance.Month = 0;
                            _Culvert.scheduledMaintenance.Activity = Lookups.ActivityLookup.GetByID(0);
                            _Culvert.scheduledMaintenance.MaterialType = 0;
                            _Culvert.scheduledMaintenance.MaterialSubtype = Lookups.MaterialSubtypeLookup.GetByID(0);
                            _Culvert.Save();
                            PopulateCulvertGrid();
                        }
                        break;
                }
            }
            catch (Exception x)
            {
                x.DisplayException(this);
            }
        }

        /// <summary>
        /// Any grid button opens the scheduled-maintenance editor. If that editor closes with Yes,
        /// a maintenance-add form opens prefilled with the scheduled activity, the data manager
        /// updates maintenance, and the schedule is cleared and saved the same way as the Clear
        /// Activity link. The grid is rebuilt however the first dialog closes.
        /// </summary>
        private void _SmartPropertyGrid_PropertyButtonClicked(object sender, PropertyButtonClickedEventArgs e)
        {
            try
            {
                using (ActivityForm form = new ActivityForm(ActivityFormLoad.ScheduledMaintenanceEdit, _Culvert))
                {
                    if (form.ShowDialog() == DialogResult.Yes)
                    {
                        using (ActivityForm form3 = new ActivityForm(ActivityFormLoad.MaintenanceAdd, _Culvert, _Culvert.scheduledMaintenance.Activity))
                        {
                            form3.ShowDialog();
                            // Maintenance data is refreshed after the add form closes, whatever
                            // result the form returns.
                            _CulvertDataManager.UpdateMaintenance();
                        }

                        _Culvert.scheduledMaintenance.Year = 0;
                        _Culvert.scheduledMaintenance.Month = 0;
                        _Culvert.scheduledMaintenance.Activity = Lookups.ActivityLookup.GetByID(0);
                        _Culvert.scheduledMaintenance.MaterialType = 0;
                        _Culvert.scheduledMaintenance.MaterialSubtype = Lookups.MaterialSubtypeLookup.GetByID(0);
                        _Culvert.Save();
                    }
                }
                PopulateCulvertGrid();
            }
            catch (Exception x)
            {
                x.DisplayException(this);
            }
        }
        #endregion

        /// <summary>
        /// The five checks are joined with &amp;&amp;, so evaluation stops at the first check that
        /// fails and only that check's messages are shown. The save happens only when all five
        /// checks return false.
        /// </summary>
        private void _SaveButton_Click(object sender, EventArgs e)
        {
            if (_Culvert == null)
                return;

            if (!CheckUpStreamDownStream(initialLoadRoadSurfaceElevationUpstream, "Road Surface Elevation - Upstream", this._Culvert.UpstreamRoadSurfaceElevation) &&
                !CheckUpStreamDownStream(initialLoadRoadSurfaceElevationDownStream, "Road Surface Elevation - Downstream", this._Culvert.DownstreamRoadSurfaceElevation) &&
                !CheckUpStreamDownStream(initialLoadInvertElevationUpstream, "Invert Elevation - Upstream", this._Culvert.UpstreamInvertElevation) &&
                !CheckUpStreamDownStream(initialLoadInvertElevationDownStream, "Invert Elevation - Downstream", this._Culvert.DownstreamInvertElevation) &&
                !CheckingInstallDate(initialCheckingInstallDate, this._Culvert.DateBuilt))
            {
                try
                {
                    if (_Culvert == null)
                        return;
                    _Culvert.Save();

                    OnCulvertUpdated(_Culvert);
                    // Tells the current view's culvert layer that this UID was edited, so the map
                    // can redraw it.
                    this.CulvertLayer.DataUpdated(LayerDataUpdatedEventArgs.UpdateType.Edited, _Culvert.UID);

                    // Passes false, but the indicator stays on if the culvert still reports
                    // DataChanged after the save.
                    ToggleUnsavedChangesIndication(false);
                }
                catch (Exception x)
                {
                    x.DisplayException(this);
                }
            }
        }

        /// <summary>
        /// Returns true after showing a message when the check is active and the build date lies
        /// after the current local date and time. For example, a DateBuilt of tomorrow fails, while
        /// any value up to now passes. While the flag is still true it returns false without
        /// comparing. The Console line only logs the value.
        /// </summary>
        private bool CheckingInstallDate(bool initialCheckingInstallDate, DateTime dateBuilt)
        {
            bool test = false;

            Console.WriteLine("Install Date: " + _Culvert.DateBuilt.ToString());
            if (!initialCheckingInstallDate)
            {
                DateTime date = DateTime.Now;

                if (dateBuilt > date)
                {
                    MessageBox.Show("Install Date: Please enter a Date that is less than or equal to today's date.", "Condition Undefined", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    test = true;
                }
            }
            return test;
        }

        /// <summary>
        /// Checks the decimal's text form. With a point, the part before it may have at most 5
        /// characters and the part after it at most 3; without a point, the whole text may have at
        /// most 5. So 123456.5 fails the first rule, 12.3456 fails the second, and 123456.7891
        /// shows both messages. A minus sign counts toward the five, and trailing zeros kept by the
        /// decimal's scale count too, so 12.5000 fails. Returns true when any rule failed.
        /// </summary>
        private bool CheckUpStreamDownStream(bool initialLoad, string message, decimal upstreamDownstream)
        {
            Console.WriteLine(message + ": " + upstreamDownstream.ToString());
            bool test = false;

            if (!initialLoad)
            {
                if (upstreamDownstream.ToString().Contains('.'))
                {
                    string[] split = upstreamDownstream.ToString().Split('.');
                    if (split[0].Length > 5)
                    {
                        MessageBox.Show(message + ": Please enter a whole number that is less than or equal to 5 characters. ", "Condition Undefined", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        test = true;
                    }
                    if (split[1].Length > 3)
                    {
                        MessageBox.Show(message + ": Please enter a decimal value that is less than or equal to 3 characters. ", "Condition Undefined", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        test = true;
                    }
                }
                else
                {
                    if (upstreamDownstream.ToString().Length > 5)
                    {
                        MessageBox.Show(message + ": Please enter a whole number that is less than or equal to 5 characters. ", "Condition Undefined", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        test = true;
                    }
                }
            }

            return test;
        }

        /// <summary>
        /// Does nothing unless a culvert is shown and the data manager reports changes, and asks
        /// for confirmation first. The dirty-state handler is detached around Undo so that
        /// reverting cannot relight the indicator through it. Afterwards the grid and the parent's
        /// custom fields are rebuilt and the indicator is reset.
        /// </summary>
        private void _UndoButton_Click(object sender, EventArgs e)
        {
            try
            {
                if (_Culvert == null || !_CulvertDataManager.CurrentCulvertData.DataChanged)
                    return;

                if (System.Windows.Forms.MessageBox.Show(this, "Undo changes to the current Culvert?", "Undo Changes",
                                          MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                    return;

                _Culvert.CustomFields.CustomData.DirtyStateChanged -= CustomData_DirtyStateChanged;
                _Culvert.Undo();
                _Culvert.CustomFields.CustomData.DirtyStateChanged += CustomData_DirtyStateChanged;

                PopulateCulvertGrid();
                _parent.PopulateCustomFields();
                ToggleUnsavedChangesIndication(false);
            }
            catch (Exception x)
            {
                x.DisplayException(this);
            }
        }

        /// <summary>
        /// Hands multi-edit to the module manager reached through the data manager.
        /// </summary>
        private void _MultiEditButton_Click(object sender, EventArgs e)
        {
            this.DataManager.ModuleManager.MultiEdit();
        }

        /// <summary>
        /// The label column width is re-fitted each time the pointer enters the grid.
        /// </summary>
        private void _SmartPropertyGrid_MouseEnter(object sender, EventArgs e)
        {
            _SmartPropertyGrid.AdjustLabelColumn();
        }

        /// <summary>
        /// Recomputes the indicator after each grid edit; passing false still gives the unsaved
        /// look when the edit set the culvert's DataChanged.
        /// </summary>
        private void _SmartPropertyGrid_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            ToggleUnsavedChangesIndication(false);
        }

        /// <summary>
        /// Opens the defaults dialog modally. On close, the grid is rebuilt, the handler removes
        /// itself through CulvDel and the dialog reference is cleared.
        /// </summary>
        private void _defaultButton_Click(object sender, EventArgs e)
        {
            try
            {
                if (_Culvert == null)
                    return;

                _CulvertDefaultsFormDockParent = new CulvertDefaultsFormDockParent(_Settings, _CulvertDataManager);

                CulvDel = (foo, ee) =>
                {
                    PopulateCulvertGrid();

                    _CulvertDefaultsFormDockParent.FormClosed -= CulvDel;
                    _CulvertDefaultsFormDockParent = null;
                };

                _CulvertDefaultsFormDockParent.FormClosed += CulvDel;

                _CulvertDefaultsFormDockParent.ShowDialog(this);
            }
            catch (Exception x)
            {
                x.DisplayException(this);
            }
        }

        /// <summary>
        /// Printing is delegated by raising PrintCulvertRequested with the culvert's ID.
        /// </summary>
        private void _printButton_Click(object sender, EventArgs e)
        {
            try
            {
                if (_Culvert == null)
                    return;

                OnPrintCulvertRequested(_Culvert.ID);
            }
            catch (Exception x)
            {
                x.DisplayException(this);
            }
        }

        /// <summary>
        /// Opens the reminder dialog for the current culvert's ID, modally, and disposes it after
        /// it closes.
        /// </summary>
        private void _addReminderButton_Click(object sender, EventArgs e)
        {
            try
            {
                if (_Culvert == null)
                    return;
                using (ReminderAddForm addForm = new ReminderAddForm(ViewManager, _Culvert.ID))
                {
                    addForm.ShowDialog();
                }
            }
            catch (Exception x)
            {
                x.DisplayException();
            }
        }


        /// <summary>
        /// Runs before every grid rebuild. When the culvert or its custom data has unsaved changes,
        /// the user chooses: No undoes the culvert, and Yes runs the same five checks as Save,
        /// joined with || so evaluation stops at the first failure, and saves only if none fails.
        /// Returns true only when Yes was chosen and a check failed, in which case the edits stay
        /// in memory unsaved. The indicator is recomputed on every path.
        /// </summary>
        public bool CheckForChanges()
        {
            bool needToReturn = false;
            if (_Culvert != null)
            {
                if ((_Culvert.DataChanged || _Culvert.CustomFields.CustomData.IsDirty))
                {
                    if (MessageBox.Show(this, "Save changes?  (If you say no, changes will be discarded.)", "Unsaved Culvert Changes", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                    {
                        if (CheckUpStreamDownStream(initialLoadRoadSurfaceElevationUpstream, "Road Surface Elevation - Upstream", this._Culvert.UpstreamRoadSurfaceElevation)
                            || CheckUpStreamDownStream(initialLoadRoadSurfaceElevationDownStream, "Road Surface Elevation - Downstream", this._Culvert.DownstreamRoadSurfaceElevation)
                            || CheckUpStreamDownStream(initialLoadInvertElevationUpstream, "Invert Elevation - Upstream", this._Culvert.UpstreamInvertElevation)
                            || CheckUpStreamDownStream(initialLoadInvertElevationDownStream, "Invert Elevation - Downstream", this._Culvert.DownstreamInvertElevation)
                            || CheckingInstallDate(initialCheckingInstallDate, this._Culvert.DateBuilt))
                        {
                            needToReturn = true;
                        }
                        else
                        {
                            _Culvert.Save();
                        }
                    }
                    else
                    {
                        _Culvert.Undo();
                    }
                }
            }
            ToggleUnsavedChangesIndication(false);
            return needToReturn;
        }

        /// <summary>
        /// Called from a worker task by the Delete link. It confirms with the user, then clears the
        /// grid, deletes the data and updates the map on the UI thread.
        /// </summary>
        void DeleteCulvert()
        {
            try
            {
                if (_Culvert == null)
                {
                    MessageBox.Show("No Culvert Selected",
                        "No Culvert Selected", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return;
                }
                if (MessageBox.Show("Delete Culvert?", "Delete Culvert", MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation) == DialogResult.No)
                    return;

                // Run the entire thing on the UI thread to avoid "Object is deleted" crash
                this.DoOnUIThread(() =>
                {
                    _UndoButton.Enabled = false;
                    _SmartPropertyGrid.Clear();
                    // The placeholder replaces the grid contents before deletion, so the grid
                    // stops showing the deleted culvert's properties.
                    _SmartPropertyGrid.AppendRootCategory(0, "No Culvert Selected");

                    // The UID is read before the data manager deletes the record, so the same key
                    // can then remove the map shape.
                    var cULVInvID = _Culvert.UID;

                    _CulvertDataManager.DeleteCulvert();

                    using (new H(VELVATEC.Tatuk.MapLayer.UpdateHushSync))
                        CulvertLayer.DeleteShape(cULVInvID);

                    // Refreshes the culvert layer of the current view, or the module manager's map
                    // layer when no view layer is held.
                    if (CulvertLayer == null)
                        _Settings.ModuleManager.MapLayer.Update();
                    else CulvertLayer.Update();
                }, false);
            }
            catch (Exception x)
            {
                x.DisplayException(this);
            }
        }

        /// <summary>
        /// Rebuilds the grid from scratch for the data manager's current culvert. CheckForChanges
        /// runs first, so edits to the culvert being replaced are saved or discarded before
        /// _Culvert is reassigned. Each row is bound by the property name held in b, with its label
        /// and comment taken from the display and description attributes; which rows appear depends
        /// on the module settings.
        /// </summary>
        public void PopulateCulvertGrid()
        {
            // i is never changed, so every appended property receives 0 in this argument.
            int i = 0;
            
            CheckForChanges();

            _SmartPropertyGrid.Clear();
            // With no current culvert, _Culvert becomes null and the grid shows only a placeholder
            // category.
            if (_CulvertDataManager.CurrentCulvertData == null)
            {
                _Culvert = null;
                _SmartPropertyGrid.AppendRootCategory(0, "No Culvert Selected");
            }
            else
            {
                string b;
                _Culvert = _CulvertDataManager.CurrentCulvertData; 
                var g = _SmartPropertyGrid.AppendRootCategory(0, "Culvert Location");

                // Hyperlink rows carry a Tag string, and
                // _SmartPropertyGrid_HyperLinkPropertyClicked dispatches on that tag.
                var j = _SmartPropertyGrid.AppendHyperLinkProperty(g, 0, "Edit Location...", "Edit the current location of this culvert.");
                j.Property.Tag = "Location";

                PropertyEnumerator a;
                PropertyEnumerator m;

                if (_Settings.ShowCityTwp)
                {
                    b = "CityTwp";
                    j = _SmartPropertyGrid.AppendProperty(g, i, _Culvert.GetDisplayAttribute(b), _Culvert, b, _Culvert.GetDescriptionAttribute(b));
                }
                if (_Settings.ShowReferenceIntersection)
                {
                    b = "IntersectionName";
                    j = _SmartPropertyGrid.AppendProperty(g, i, _Culvert.GetDisplayAttribute(b), _Culvert, b, _Culvert.GetDescriptionAttribute(b));
                }
                if (_Settings.ShowReferenceDistance)
                {
                    b = "ReferenceDistance";
                    j = _SmartPropertyGrid.AppendProperty(g, i, _Culvert.GetDisplayAttribute(b), _Culvert, b, _Culvert.GetDescriptionAttribute(b));
                }

                // BetweenRoads and RoadSurfaceType always appear; the rows around them depend on
                // their settings.
                b = "BetweenRoads";
                j = _SmartPropertyGrid.AppendProperty(g, i, _Culvert.GetDisplayAttribute(b), _Culvert, b, _Culvert.GetDescriptionAttribute(b));

                if (_Settings.ShowMilepoint)
                {
                    b = "MilepointString";
                    j = _SmartPropertyGrid.AppendProperty(g, i, _Culvert.GetDisplayAttribute(b), _Culvert, b, _Culvert.GetDescriptionAttribute(b));
                }

                b = "RoadSurfaceType";
                j = _SmartPropertyGrid.AppendProperty(g, i, _Culvert.GetDisplayAttribute(b), _Culvert, b, _Culvert.GetDescriptionAttribute(b));

                if (_Settings.ShowWaterway)
                {
                    b = "Waterway";
                    // Waterway is shown as a choice from the waterway lookup, with an edit link as
                    // its child row.
                    j = _SmartPropertyGrid.AppendProperty(g, i, _Culvert.GetDisplayAttribute(b), _Culvert, b, _Culvert.GetDescriptionAttribute(b),
                        new PropertyValueDisplayedAsAttribute(false, Lookups.WaterwayLookup.ToArray<WaterwayLookupValue>()));
                    j = _SmartPropertyGrid.AppendHyperLinkProperty(j, 0, "Add/Edit Waterway...", "Edit existing or create new waterway names.");
                    j.Property.Tag = "Waterway";
                }

                if (_Settings.ShowGPSInformation)
                {
                    PropertyEnumerator gpsCat;
                    // The GPS subcategory lists the coordinate string when the culvert has GPS,
                    // and adds the entrance and exit strings only when their text is not the word
                    // none. Otherwise it shows the IsGPS flag with Yes and No as display values.
                    gpsCat = _SmartPropertyGrid.AppendSubCategory(g, 0, "GPS Coordinates");
                    if (_Culvert.IsGPS)
                    {
                        b = "LatLonString";
                        _SmartPropertyGrid.AppendProperty(gpsCat, i, _Culvert.GetDisplayAttribute(b), _Culvert, b, _Culvert.GetDescriptionAttribute(b));
                        if (_Culvert.LatLonEntranceString != "none")
                        {
                            b = "LatLonEntranceString";
                            _SmartPropertyGrid.AppendProperty(gpsCat, i, _Culvert.GetDisplayAttribute(b), _Culvert, b, _Culvert.GetDescriptionAttribute(b));
                        }
                        if (_Culvert.LatLonExitString != "none")
                        {
                            b = "LatLonExitString";
                            _SmartPropertyGrid.AppendProperty(gpsCat, i, _Culvert.GetDisplayAttribute(b), _Culvert, b, _Culvert.GetDescriptionAttribute(b));
                        }

                    }
                    else
                    {
                        b = "IsGPS";
                        j = _SmartPropertyGrid.AppendProperty(gpsCat, i, _Culvert.GetDisplayAttribute(b), _Culvert, b, _Culvert.GetDescriptionAttribute(b));
                        j.Property.Value.ResetDisplayedValues("Yes", "No");
                    }

                    // && binds tighter than ||, so this reads ShowInvertUpstream ||
                    // (ShowInvertDownstream && both inverts > 0). With only ShowInvertDownstream
                    // set and an upstream invert of 0, nothing is shown; with ShowInvertUpstream
                    // set, the block runs whatever the elevations are.
                    if (_Settings.ShowInvertUpstream || _Settings.ShowInvertDownstream && _Culvert.UpstreamInvertElevation > 0 && _Culvert.DownstreamInvertElevation > 0)
                    {
                        if (_Settings.ShowInvertUpstream)
                        {
                            b = "UpstreamElevationString";
                            j = _SmartPropertyGrid.AppendProperty(gpsCat, i, _Culvert.GetDisplayAttribute(b), _Culvert, b, _Culvert.GetDescriptionAttribute(b));
                            // A second value bound to ElevationUnit, plus the unit look and the
                            // editunit feel, lets the row edit the number and its unit together.
                            // The same pattern recurs for length, rise, width, span, depth of
                            // cover and wall thickness.
                            j.Property.AddValue("unit", _Culvert, "ElevationUnit", null);
                            j.Property.Look = new PropertyUnitLook();
                            j.Property.Feel = _SmartPropertyGrid.GetRegisteredFeel("editunit");
                            // Showing this row arms the save-time check for this elevation.
                            initialLoadInvertElevationUpstream = false;
                        }
                        if (_Settings.ShowInvertDownstream)
                        {
                            b = "DownstreamElevationString";
                            j = _SmartPropertyGrid.AppendProperty(gpsCat, i, _Culvert.GetDisplayAttribute(b), _Culvert, b, _Culvert.GetDescriptionAttribute(b));
                            j.Property.AddValue("unit", _Culvert, "ElevationUnit", null);
                            j.Property.Look = new PropertyUnitLook();
                            j.Property.Feel = _SmartPropertyGrid.GetRegisteredFeel("editunit");
                            initialLoadInvertElevationDownStream = false;
                        }
                    }
                }

                g = _SmartPropertyGrid.AppendRootCategory(0, "Culvert Information");

                if (_Settings.ShowMaterialType)
                {
                    b = "MaterialType";
                    // The MaterialType row is kept in a so the culvert Type row can nest under it.
                    // Type appears only when its ID is above 0, and the parent row opens when the
                    // material type is Unknown.
                    a = _SmartPropertyGrid.AppendProperty(g, i, _Culvert.GetDisplayAttribute(b), _Culvert, b, _Culvert.GetDescriptionAttribute(b));
                    b = "MaterialSubtype";
                    j = _SmartPropertyGrid.AppendProperty(g, i, _Culvert.GetDisplayAttribute(b), _Culvert, b, _Culvert.GetDescriptionAttribute(b), new PropertyValueDisplayedAsAttribute(false, Lookups.MaterialSubtypeLookup.ToArray()));
                    j = _SmartPropertyGrid.AppendHyperLinkProperty(j, 0, "Add/Edit Material SubType...", "Edit existing or create new culvert material subtypes.");
                    j.Property.Tag = "MaterialSubType";
                    if (_Culvert.Type.ID > 0)
                    {
                        b = "Type";
                        j = _SmartPropertyGrid.AppendProperty(a, i, _Culvert.GetDisplayAttribute(b), _Culvert, b, _Culvert.GetDisplayAttribute(b));
                        if (_Culvert.MaterialType == MaterialType.Unknown)
                            _SmartPropertyGrid.ExpandProperty(a, true);
                    }

                }

                if (_Settings.ShowShape)
                {
                    b = "ShapeType";
                    // Shape nests under ShapeType the same way: it is shown when the Shape ID is
                    // above 0, and the parent row opens when ShapeType is Unknown.
                    a = _SmartPropertyGrid.AppendProperty(g, i, _Culvert.GetDisplayAttribute(b), _Culvert, b, _Culvert.GetDescriptionAttribute(b));
                    if (_Culvert.Shape.ID > 0)
                    {
                        b = "Shape";
                        j = _SmartPropertyGrid.AppendProperty(a, i, _Culvert.GetDisplayAttribute(b), _Culvert, b, _Culvert.GetDescriptionAttribute(b));
                        if (_Culvert.ShapeType == ShapeType.Unknown)
                            _SmartPropertyGrid.ExpandProperty(a, true);
                    }
                }

                if (_Settings.ShowEntranceStr)
                {
                    b = "EntranceStructure";
                    j = _SmartPropertyGrid.AppendProperty(g, i, _Culvert.GetDisplayAttribute(b), _Culvert, b, _Culvert.GetDescriptionAttribute(b), new PropertyValueDisplayedAsAttribute(false, Lookups.EndStructureLookup.ToArray()));
                    j = _SmartPropertyGrid.AppendHyperLinkProperty(j, 0, "Add/Edit End Structure...", "Edit existing or create new culvert end structures.");
                    j.Property.Tag = "End";
                }

                if (_Settings.ShowExitStr)
                {
                    b = "ExitStructure";
                    j = _SmartPropertyGrid.AppendProperty(g, i, _Culvert.GetDisplayAttribute(b), _Culvert, b, _Culvert.GetDescriptionAttribute(b), new PropertyValueDisplayedAsAttribute(false, Lookups.EndStructureLookup.ToArray()));
                    j = _SmartPropertyGrid.AppendHyperLinkProperty(j, 0, "Add/Edit End Structure...", "Edit existing or create new culvert end structures.");
                    j.Property.Tag = "End";
                }
                if (_Settings.ShowInventoryID)
                {
                    b = "UserCulvertNo";
                    j = _SmartPropertyGrid.AppendProperty(g, i, _Culvert.GetDisplayAttribute(b), _Culvert, b, _Culvert.GetDescriptionAttribute(b));
                    // Length validators cap Inventory ID at 20 characters here and Description at
                    // 50 below.
                    j.Property.Value.Validator = new PropertyValidatorStringLength(20);
                }
                if (_Settings.ShowDescription)
                {
                    b = "Description";
                    j = _SmartPropertyGrid.AppendProperty(g, i, _Culvert.GetDisplayAttribute(b), _Culvert, b, _Culvert.GetDescriptionAttribute(b));
                    j.Property.Value.Validator = new PropertyValidatorStringLength(50);
                }

                if (_Settings.ShowInstallDate)
                {
                    // Arms the install-date check used by Save and CheckForChanges.
                    initialCheckingInstallDate = false;
                    b = "DateBuilt";
                    j = _SmartPropertyGrid.AppendProperty(g, i, _Culvert.GetDisplayAttribute(b), _Culvert, b, _Culvert.GetDescriptionAttribute(b));
                }
                if (_Settings.ShowNumberOfCulverts)
                {
                    b = "NumberOfCulvertsString";
                    j = _SmartPropertyGrid.AppendProperty(g, i, _Culvert.GetDisplayAttribute(b), _Culvert, b, _Culvert.GetDescriptionAttribute(b));
                    // Number of culverts is limited to 0 through 20, and skew angle below to -90
                    // through 90, both as short values.
                    j.Property.Value.Validator = new PropertyValidatorMinMaxEx((short)0, (short)20);
                }
                if (_Settings.ShowSkewAngle)
                {
                    b = "SkewAngleString";
                    j = _SmartPropertyGrid.AppendProperty(g, i, _Culvert.GetDisplayAttribute(b), _Culvert, b, _Culvert.GetDescriptionAttribute(b));
                    j.Property.Value.Validator = new PropertyValidatorMinMaxEx((short)-90, (short)90);
                }
                if (_Settings.ShowLength)
                {
                    b = "LengthString";
                    j = _SmartPropertyGrid.AppendProperty(g, i, _Culvert.GetDisplayAttribute(b), _Culvert, b, _Culvert.GetDescriptionAttribute(b));
                    j.Property.AddValue("unit", _Culvert, "LengthUnit", null);
                    j.Property.Look = new PropertyUnitLook();
                    j.Property.Feel = _SmartPropertyGrid.GetRegisteredFeel("editunit");
                    // Length accepts 0 to 9999.9; rise, width, span and depth of cover below
                    // accept 0 to 999.9, and wall thickness accepts 0 to 9999.9.
                    j.Property.Value.Validator = new PropertyValidatorMinMaxEx(0.0m, 9999.9m);
                }
                if (_Settings.ShowRise)
                {
                    b = "RiseString";
                    a = _SmartPropertyGrid.AppendProperty(g, i, _Culvert.GetDisplayAttribute(b), _Culvert, b, _Culvert.GetDescriptionAttribute(b));
                    a.Property.AddValue("unit", _Culvert, "RiseUnit", null);
                    a.Property.Look = new PropertyUnitLook();
                    a.Property.Feel = _SmartPropertyGrid.GetRegisteredFeel("editunit");
                    a.Property.Value.Validator = new PropertyValidatorMinMaxEx(0.0m, 999.9m);
                    // Height is added under Rise only when it is above zero, and Rise opens when
                    // the two differ, for example a rise of 36 with a height of 30.
                    if (_Culvert.Height > 0.0m)
                    {
                        b = "HeightString";
                        j = _SmartPropertyGrid.AppendProperty(a, i, _Culvert.GetDisplayAttribute(b), _Culvert, b, _Culvert.GetDescriptionAttribute(b));
                        if (_Culvert.Rise != _Culvert.Height)
                            _SmartPropertyGrid.ExpandProperty(a, true);
                    }
                }
                if (_Settings.ShowWidth)
                {
                    b = "WidthString";
                    j = _SmartPropertyGrid.AppendProperty(g, i, _Culvert.GetDisplayAttribute(b), _Culvert, b, _Culvert.GetDescriptionAttribute(b));
                    j.Property.AddValue("unit", _Culvert, "WidthUnit", null);
                    j.Property.Look = new PropertyUnitLook();
                    j.Property.Feel = _SmartPropertyGrid.GetRegisteredFeel("editunit");
                    j.Property.Value.Validator = new PropertyValidatorMinMaxEx(0.0m, 999.9m);
                }
                if (_Settings.ShowSpan)
                {
                    b = "SpanString";
                    j = _SmartPropertyGrid.AppendProperty(g, i, _Culvert.GetDisplayAttribute(b), _Culvert, b, _Culvert.GetDescriptionAttribute(b));
                    j.Property.AddValue("unit", _Culvert, "SpanUnit", null);
                    j.Property.Look = new PropertyUnitLook();
                    j.Property.Feel = _SmartPropertyGrid.GetRegisteredFeel("editunit");
                    j.Property.Value.Validator = new PropertyValidatorMinMaxEx(0.0m, 999.9m);
                }
                if (_Settings.ShowDepthOfCover)
                {
                    b = "DepthOfCoverString";
                    j = _SmartPropertyGrid.AppendProperty(g, i, _Culvert.GetDisplayAttribute(b), _Culvert, b, _Culvert.GetDescriptionAttribute(b));
                    j.Property.AddValue("unit", _Culvert, "DepthOfCoverUnit", null);
                    j.Property.Look = new PropertyUnitLook();
                    j.Property.Feel = _SmartPropertyGrid.GetRegisteredFeel("editunit");
                    j.Property.Value.Validator = new PropertyValidatorMinMaxEx(0.0m, 999.9m);
                }

                if (_Settings.ShowWallThickness)
                {
                    b = "WallThicknessString";
                    a = _SmartPropertyGrid.AppendProperty(g, i, _Culvert.GetDisplayAttribute(b), _Culvert, b, _Culvert.GetDescriptionAttribute(b));
                    a.Property.AddValue("unit", _Culvert, "WallThicknessUnit", null);
                    a.Property.Look = new PropertyUnitLook();
                    a.Property.Feel = _SmartPropertyGrid.GetRegisteredFeel("editunit");
                    a.Property.Value.Validator = new PropertyValidatorMinMaxEx(0.0m, 9999.9m);

                    b = "WallThicknessNote";
                    j = _SmartPropertyGrid.AppendProperty(a, i, _Culvert.GetDisplayAttribute(b), _Culvert, b, _Culvert.GetDescriptionAttribute(b));
                    // A non-empty note gets a three-line multiline editor and opens its
                    // wall-thickness parent; an empty note keeps the single-line look.
                    if (!_Culvert.WallThicknessNote.IsNullOrEmpty())
                    {
                        j.Property.Look = new PropertyMultilineEditLook();
                        j.Property.HeightMultiplier = 3;
                        _SmartPropertyGrid.ExpandProperty(a, true);
                    }
                }

                b = "Owner";
                // Owner and Custodian share one attribute array, so both offer choices from the
                // ownership lookup.
                PropertyValueDisplayedAsAttribute[] attr = new PropertyValueDisplayedAsAttribute[1];
                attr[0] = new PropertyValueDisplayedAsAttribute(false, Lookups.OwnershipLookup.ToArray<OwnershipLookupValue>());
                _SmartPropertyGrid.AppendProperty(g, i, _Culvert.GetDisplayAttribute(b), _Culvert, b, _Culvert.GetDescriptionAttribute(b), attr);
                b = "Custodian";
                _SmartPropertyGrid.AppendProperty(g, i, _Culvert.GetDisplayAttribute(b), _Culvert, b, _Culvert.GetDescriptionAttribute(b), attr);

                // The Miscellaneous subcategory is added only when at least one of its three rows
                // is enabled.
                if (_Settings.ShowWetlandProtAct ||
                    _Settings.ShowInlandLakesAct ||
                    _Settings.ShowMemo)
                {
                    m = _SmartPropertyGrid.AppendSubCategory(g, 0, "Miscellaneous");
                    if (_Settings.ShowWetlandProtAct)
                    {
                        b = "IsWetlandProtectionAct";
                        j = _SmartPropertyGrid.AppendProperty(m, i, _Culvert.GetDisplayAttribute(b), _Culvert, b, _Culvert.GetDescriptionAttribute(b));
                        j.Property.Value.ResetDisplayedValues("Yes", "No");
                    }
                    if (_Settings.ShowInlandLakesAct)
                    {
                        b = "IsInlandLakesAct";
                        j = _SmartPropertyGrid.AppendProperty(m, i, _Culvert.GetDisplayAttribute(b), _Culvert, b, _Culvert.GetDescriptionAttribute(b));
                        j.Property.Value.ResetDisplayedValues("Yes", "No");
                    }
                    if (_Settings.ShowMemo)
                    {
                        b = "Memo";
                        // Memo uses a text-box editor and a row three lines tall.
                        j = _SmartPropertyGrid.AppendProperty(m, i, _Culvert.GetDisplayAttribute(b), _Culvert, b, _Culvert.GetDescriptionAttribute(b), new System.ComponentModel.EditorAttribute(typeof(TextBoxEditor), typeof(System.Drawing.Design.UITypeEditor)));
                        j.Property.HeightMultiplier = 3;
                    }
                }

                // Scheduled-maintenance rows are bound to _Culvert.scheduledMaintenance rather
                // than to the culvert. Each uses the button feel, and a click opens the activity
                // editor through _SmartPropertyGrid_PropertyButtonClicked.
                if (_Settings.ShowSchedMaint)
                {
                    m = _SmartPropertyGrid.AppendSubCategory(g, 0, "Scheduled Maintenance");

                    j = _SmartPropertyGrid.AppendHyperLinkProperty(m, 0, "Clear Activity...", "Clear the scheduled activity. To apply the activity, edit the existing record, then choose apply activity.");
                    j.Property.Tag = "ClearActivity";

                    b = "Year";
                    j = _SmartPropertyGrid.AppendProperty(m, i, _Culvert.scheduledMaintenance.GetDisplayAttribute(b), _Culvert.scheduledMaintenance, b, _Culvert.scheduledMaintenance.GetDescriptionAttribute(b));
                    j.Property.Feel = _SmartPropertyGrid.GetRegisteredFeel("button");

                    b = "Month";
                    j = _SmartPropertyGrid.AppendProperty(m, i, _Culvert.scheduledMaintenance.GetDisplayAttribute(b), _Culvert.scheduledMaintenance, b, _Culvert.scheduledMaintenance.GetDescriptionAttribute(b));
                    j.Property.Feel = _SmartPropertyGrid.GetRegisteredFeel("button");

                    b = "Activity";
                    j = _SmartPropertyGrid.AppendProperty(m, i, _Culvert.scheduledMaintenance.GetDisplayAttribute(b), _Culvert.scheduledMaintenance, b, _Culvert.scheduledMaintenance.GetDescriptionAttribute(b), new PropertyValueDisplayedAsAttribute(false, Lookups.ActivityLookup.ToArray()));
                    j.Property.Feel = _SmartPropertyGrid.GetRegisteredFeel("button");

                    // The material type and subtype rows are always appended, but are shown only
                    // when the scheduled material type is not Unknown.
                    bool exp = false;
                    if (_Culvert.scheduledMaintenance.MaterialType != MaterialType.Unknown)
                        exp = true;

                    b = "MaterialType";
                    a = _SmartPropertyGrid.AppendProperty(m, i, _Culvert.scheduledMaintenance.GetDisplayAttribute(b), _Culvert.scheduledMaintenance, b, _Culvert.scheduledMaintenance.GetDescriptionAttribute(b));
                    a.Property.Feel = _SmartPropertyGrid.GetRegisteredFeel("button");
                    _SmartPropertyGrid.ShowProperty(a, exp);

                    b = "MaterialSubtype";
                    j = _SmartPropertyGrid.AppendProperty(m, i, _Culvert.scheduledMaintenance.GetDisplayAttribute(b), _Culvert.scheduledMaintenance, b, _Culvert.scheduledMaintenance.GetDescriptionAttribute(b), new PropertyValueDisplayedAsAttribute(false, Lookups.MaterialSubtypeLookup.ToArray()));
                    j.Property.Feel = _SmartPropertyGrid.GetRegisteredFeel("button");
                    _SmartPropertyGrid.ShowProperty(j, exp);

                    // CulvertType nests under the scheduled material type when its ID is above 0,
                    // and follows the same visibility flag as its parent.
                    if (_Culvert.scheduledMaintenance.CulvertType.ID > 0)
                    {
                        b = "CulvertType";
                        j = _SmartPropertyGrid.AppendProperty(a, i, _Culvert.scheduledMaintenance.GetDisplayAttribute(b), _Culvert.scheduledMaintenance, b, _Culvert.scheduledMaintenance.GetDescriptionAttribute(b), new PropertyValueDisplayedAsAttribute(false, Lookups.CulvertTypeLookup.ToArray()));
                        j.Property.Feel = _SmartPropertyGrid.GetRegisteredFeel("button");
                        if (_Culvert.scheduledMaintenance.MaterialType == MaterialType.Unknown)
                            _SmartPropertyGrid.ExpandProperty(a, true);
                        _SmartPropertyGrid.ShowProperty(j, exp);
                    }
                }

                // The inspection rows are always present, followed by the Delete link at the end
                // of Culvert Information.
                m = _SmartPropertyGrid.AppendSubCategory(g, 0, "Inspection");
                b = "InspectionDateLatest";
                j = _SmartPropertyGrid.AppendProperty(m, i, _Culvert.GetDisplayAttribute(b), _Culvert, b, _Culvert.GetDescriptionAttribute(b));

                b = "InspectionRatingLatest";
                j = _SmartPropertyGrid.AppendProperty(m, i, _Culvert.GetDisplayAttribute(b), _Culvert, b, _Culvert.GetDescriptionAttribute(b));

                b = "InspectionFrequencyString";
                j = _SmartPropertyGrid.AppendProperty(m, i, _Culvert.GetDisplayAttribute(b), _Culvert, b, _Culvert.GetDescriptionAttribute(b));
                b = "NextInspectionYearString";
                j = _SmartPropertyGrid.AppendProperty(m, i, _Culvert.GetDisplayAttribute(b), _Culvert, b, _Culvert.GetDescriptionAttribute(b));

                j = _SmartPropertyGrid.AppendHyperLinkProperty(g, 0, "Delete Culvert...", "Delete the culvert and all related information from the database. This action cannot be undone.");
                j.Property.Tag = "Delete";

                // Tab moves forward through labels, intermediate rows, read-only rows and unit
                // fields, and backward through intermediate and read-only rows.
                _SmartPropertyGrid.TabKeyNavigationMode =
                    VisualHint.SmartPropertyGrid.PropertyGrid.TabKeyNavigationModes.ForwardLabels |
                    VisualHint.SmartPropertyGrid.PropertyGrid.TabKeyNavigationModes.ForwardIntermediates |
                    VisualHint.SmartPropertyGrid.PropertyGrid.TabKeyNavigationModes.ForwardReadonly |
                    VisualHint.SmartPropertyGrid.PropertyGrid.TabKeyNavigationModes.ForwardUnits |
                    VisualHint.SmartPropertyGrid.PropertyGrid.TabKeyNavigationModes.ReverseIntermediates |
                    VisualHint.SmartPropertyGrid.PropertyGrid.TabKeyNavigationModes.ReverseReadonly;

                // The comments pane and label column are set after all rows are added, so
                // descriptions and widths match the new content.
                _SmartPropertyGrid.CommentsVisibility = true;
                _SmartPropertyGrid.AdjustLabelColumn();
                _SmartPropertyGrid.Refresh();
            }

            // And just in case...
            ToggleUnsavedChangesIndication(false);
        }

        #region Utilities
        /// <summary>
        /// Opens the lookup editor for either of the two table names used by the hyperlink handler,
        /// passing the user's culvert module permissions; any other name does nothing.
        /// </summary>
        internal void ShowLookUp(string tableName)
        {
            ModulePermissions userPers = CoreUtils.GlobalUserInfo[RoadsoftModuleType.Culvert];

            switch (tableName)
            {
                case "zlkCULV_MaterialSubType":
                    EnhancedLookupTableEditForm.EditLookup(Lookups.Instance().ModuleType, Lookups.MaterialSubtypeLookup, userPers);
                    break;
                case "zlkCULV_EndStructure":
                    EnhancedLookupTableEditForm.EditLookup(Lookups.Instance().ModuleType, Lookups.EndStructureLookup, userPers);
                    break;
            }
        }
        #endregion

        /// <summary>
        /// Makes Save and Undo bold and red and enables Undo when unsaved. A culvert whose
        /// DataChanged is true forces that state even when false is passed, so passing false means
        /// recompute rather than reset. For example, false with DataChanged true gives red buttons
        /// and an enabled Undo, while false with no culvert gives the regular look and a disabled
        /// Undo. NeedsSaveIndicator reads Undo's enabled state.
        /// </summary>
        public void ToggleUnsavedChangesIndication(bool unsaved = false)
        {
            if (_Culvert != null && _Culvert.DataChanged)
                unsaved = true;

            _SaveButton.Font = new Font(_SaveButton.Font, unsaved ? FontStyle.Bold : FontStyle.Regular);
            _SaveButton.ForeColor = unsaved ? Color.Red : SystemColors.ControlText;
            _UndoButton.Font = new Font(_UndoButton.Font, unsaved ? FontStyle.Bold : FontStyle.Regular);
            _UndoButton.ForeColor = unsaved ? Color.Red : SystemColors.ControlText;
            _UndoButton.Enabled = unsaved;
        }

        /// <summary>
        /// Returns true only for ReadWrite permission on the culvert module. Any other level
        /// returns false, with a message box only when showMessage is true.
        /// </summary>
        private bool GetWritePermissions(bool showMessage)
        {
            if (CoreUtils.GlobalUserInfo[RoadsoftModuleType.Culvert] != ModulePermissions.ReadWrite)
            {
                if (showMessage)
                    MessageBox.Show("You do not have write permissions for the Culvert Layer", "Permission Denied.", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);

                return false;
            }
            else
                return true;
        }

        #region --  Disposer(s) and Destructor(s)  ---
        /// <summary>
        /// Releases the designer components, then sets ViewManager and DataManager to null so their
        /// setters unhook the events this form added. Exceptions from unhooking are traced and
        /// swallowed so base disposal still runs.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null) components.Dispose();
                try { ViewManager = null; }
                catch (Exception x) { Trace.WriteLine("Swallowed exception (" + x.GetType().Name + ") unhookin from the ViewManager: " + x.ToHumanReadableString(), this.GetType().Name); }

                try { if (_CulvertDataManager != null) { DataManager = null; } }
                catch (Exception x) { Trace.WriteLine("Swallowed exception (" + x.GetType().Name + ") Unhooking _CulvertDataManager events: " + x, this.GetType().Name); }
            }
            base.Dispose(disposing);
        }
        #endregion

        #region Windows Form Designer generated code

        /// <summary>
        /// Designer layout: a one-column table holds the title label, the grid in the stretching
        /// middle row, and a button row. In that row the reminder button sits in column 0, then
        /// Print, Defaults, Multi-Edit, Undo and Save in columns 1 to 5. Undo starts disabled until
        /// ToggleUnsavedChangesIndication enables it.
        /// </summary>
        private void InitializeComponent()
        {
            this.tableLayoutPanel1 = new TableLayoutPanel();
            this._SupportLabel = new Label();
            this.tableLayoutPanel2 = new TableLayoutPanel();
            this._MultiEditButton = new Button();
            this._AddReminderButton = new Button();
            this._SaveButton = new Button();
            this._UndoButton = new Button();
            this._defaultButton = new Button();
            this._printButton = new Button();
            this._SmartPropertyGrid = new VisualHint.SmartPropertyGrid.PropertyGrid();
            this.tableLayoutPanel1.SuspendLayout();
            this.tableLayoutPanel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._SmartPropertyGrid)).BeginInit();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.tableLayoutPanel1.ColumnCount = 1;
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            this.tableLayoutPanel1.Controls.Add(this._SupportLabel, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.tableLayoutPanel2, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this._SmartPropertyGrid, 0, 1);
            this.tableLayoutPanel1.Dock = DockStyle.Fill;
            this.tableLayoutPanel1.Location = new Point(0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 3;
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle());
            this.tableLayoutPanel1.Size = new Size(429, 507);
            this.tableLayoutPanel1.TabIndex = 2;
            // 
            // _SupportLabel
            // 
            this._SupportLabel.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this._SupportLabel.AutoSize = true;
            this._SupportLabel.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this._SupportLabel.Location = new Point(3, 0);
            this._SupportLabel.Name = "_SupportLabel";
            this._SupportLabel.Size = new Size(104, 13);
            this._SupportLabel.TabIndex = 26;
            this._SupportLabel.Text = "Culvert Inventory";
            // 
            // tableLayoutPanel2
            // 
            this.tableLayoutPanel2.AutoSize = true;
            this.tableLayoutPanel2.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.tableLayoutPanel2.ColumnCount = 6;
            this.tableLayoutPanel2.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            this.tableLayoutPanel2.ColumnStyles.Add(new ColumnStyle());
            this.tableLayoutPanel2.ColumnStyles.Add(new ColumnStyle());
            this.tableLayoutPanel2.ColumnStyles.Add(new ColumnStyle());
            this.tableLayoutPanel2.ColumnStyles.Add(new ColumnStyle());
            this.tableLayoutPanel2.Controls.Add(this._MultiEditButton, 3, 0);
            this.tableLayoutPanel2.Controls.Add(this._AddReminderButton, 0, 0);
            this.tableLayoutPanel2.Controls.Add(this._SaveButton, 5, 0);
            this.tableLayoutPanel2.Controls.Add(this._UndoButton, 4, 0);
            this.tableLayoutPanel2.Controls.Add(this._defaultButton, 2, 0);
            this.tableLayoutPanel2.Controls.Add(this._printButton, 1, 0);
            this.tableLayoutPanel2.Dock = DockStyle.Fill;
            this.tableLayoutPanel2.Location = new Point(1, 473);
            this.tableLayoutPanel2.Margin = new Padding(1);
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            this.tableLayoutPanel2.RowCount = 1;
            this.tableLayoutPanel2.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            this.tableLayoutPanel2.Size = new Size(427, 33);
            this.tableLayoutPanel2.TabIndex = 3;
            // 
            // _AddReminderButton
            // 
            this._AddReminderButton.AutoSize = true;
            this._AddReminderButton.Dock = DockStyle.Right;
            this._AddReminderButton.Image = VELVATEC.Roadsoft.Shared.Properties.Resources.reminder;
            this._AddReminderButton.Location = new Point(0, 3);
            this._AddReminderButton.Margin = new Padding(1, 3, 1, 3);
            this._AddReminderButton.Name = "_AddReminderButton";
            this._AddReminderButton.Size = new Size(69, 27);
            this._AddReminderButton.TabIndex = 27;
            this._AddReminderButton.Text = "&Add Reminder";
            this._AddReminderButton.TextAlign = ContentAlignment.MiddleRight;
            this._AddReminderButton.TextImageRelation = TextImageRelation.ImageBeforeText;
            this._AddReminderButton.UseVisualStyleBackColor = true;
            this._AddReminderButton.Click += new EventHandler(this._addReminderButton_Click);
            // 
            // _printButton
            // 
            this._printButton.AutoSize = true;
            this._printButton.Dock = DockStyle.Fill;
            this._printButton.Location = new Point(78, 3);
            this._printButton.Margin = new Padding(1, 3, 1, 3);
            this._printButton.Name = "_printButton";
            this._printButton.Size = new Size(60, 27);
            this._printButton.TabIndex = 30;
            this._printButton.Text = "Print";
            this._printButton.TextImageRelation = TextImageRelation.ImageBeforeText;
            this._printButton.UseVisualStyleBackColor = true;
            this._printButton.Click += new EventHandler(this._printButton_Click);
            // 
            // _defaultButton
            // 
            this._defaultButton.AutoSize = true;
            this._defaultButton.Dock = DockStyle.Fill;
            this._defaultButton.Location = new Point(140, 3);
            this._defaultButton.Margin = new Padding(1, 3, 1, 3);
            this._defaultButton.Name = "_defaultButton";
            this._defaultButton.Size = new Size(73, 27);
            this._defaultButton.TabIndex = 32;
            this._defaultButton.Text = "&Defaults";
            this._defaultButton.TextImageRelation = TextImageRelation.ImageBeforeText;
            this._defaultButton.UseVisualStyleBackColor = true;
            this._defaultButton.Click += new EventHandler(this._defaultButton_Click);
            // 
            // _MultiEditButton
            // 
            this._MultiEditButton.AutoSize = true;
            this._MultiEditButton.Dock = DockStyle.Fill;
            this._MultiEditButton.Location = new Point(215, 3);
            this._MultiEditButton.Margin = new Padding(1, 3, 1, 3);
            this._MultiEditButton.Name = "_MultiEditButton";
            this._MultiEditButton.Size = new Size(69, 27);
            this._MultiEditButton.TabIndex = 30;
            this._MultiEditButton.Text = "&Multi-Edit";
            this._MultiEditButton.TextAlign = ContentAlignment.MiddleRight;
            this._MultiEditButton.TextImageRelation = TextImageRelation.ImageBeforeText;
            this._MultiEditButton.UseVisualStyleBackColor = true;
            this._MultiEditButton.Click += new EventHandler(this._MultiEditButton_Click);
            // 
            // _UndoButton
            // 
            this._UndoButton.AutoSize = true;
            this._UndoButton.Dock = DockStyle.Fill;
            this._UndoButton.Enabled = false;
            this._UndoButton.Location = new Point(286, 3);
            this._UndoButton.Margin = new Padding(1, 3, 1, 3);
            this._UndoButton.Name = "_UndoButton";
            this._UndoButton.Size = new Size(69, 27);
            this._UndoButton.TabIndex = 31;
            this._UndoButton.Text = "&Undo";
            this._UndoButton.TextAlign = ContentAlignment.MiddleRight;
            this._UndoButton.TextImageRelation = TextImageRelation.ImageBeforeText;
            this._UndoButton.UseVisualStyleBackColor = true;
            this._UndoButton.Click += new EventHandler(this._UndoButton_Click);
            // 
            // _SaveButton
            // 
            this._SaveButton.AutoSize = true;
            this._SaveButton.Dock = DockStyle.Fill;
            this._SaveButton.Location = new Point(357, 3);
            this._SaveButton.Margin = new Padding(1, 3, 1, 3);
            this._SaveButton.Name = "_SaveButton";
            this._SaveButton.Size = new Size(69, 27);
            this._SaveButton.TabIndex = 30;
            this._SaveButton.Text = "&Save";
            this._SaveButton.TextAlign = ContentAlignment.MiddleRight;
            this._SaveButton.TextImageRelation = TextImageRelation.ImageBeforeText;
            this._SaveButton.UseVisualStyleBackColor = true;
            this._SaveButton.Click += new EventHandler(this._SaveButton_Click);
            // 
            // _SmartPropertyGrid
            // 
            this._SmartPropertyGrid.BorderStyle = BorderStyle.None;
            this._SmartPropertyGrid.CommentsHeight = 70;
            this._SmartPropertyGrid.CommentsVisibility = true;
            this._SmartPropertyGrid.DisabledForeColor = Color.RoyalBlue;
            this._SmartPropertyGrid.Dock = DockStyle.Fill;
            this._SmartPropertyGrid.GridColor = Color.LightSteelBlue;
            this._SmartPropertyGrid.LabelColumnWidthRatio = 0.2D;
            this._SmartPropertyGrid.Location = new Point(3, 16);
            this._SmartPropertyGrid.Name = "_SmartPropertyGrid";
            this._SmartPropertyGrid.NavigationKeyMode = VisualHint.SmartPropertyGrid.PropertyGrid.NavigationKeyModes.ArrowKeys;
            this._SmartPropertyGrid.PropertyLabelBackColor = Color.WhiteSmoke;
            this._SmartPropertyGrid.PropertyValueBackColor = SystemColors.Window;
            this._SmartPropertyGrid.ReadOnlyForeColor = SystemColors.GradientActiveCaption;
            this._SmartPropertyGrid.SelectedNotFocusedBackColor = Color.LightSteelBlue;
            this._SmartPropertyGrid.Size = new Size(423, 453);
            this._SmartPropertyGrid.TabIndex = 0;
            this._SmartPropertyGrid.Text = "propertyGrid1";
            this._SmartPropertyGrid.ToolTipMode = VisualHint.SmartPropertyGrid.PropertyGrid.ToolTipModes.ToolTipsOnLabels | VisualHint.SmartPropertyGrid.PropertyGrid.ToolTipModes.ToolTipsOnValues;
            this._SmartPropertyGrid.PropertyChanged += new VisualHint.SmartPropertyGrid.PropertyGrid.PropertyChangedEventHandler(this._SmartPropertyGrid_PropertyChanged);
            this._SmartPropertyGrid.MouseEnter += new EventHandler(this._SmartPropertyGrid_MouseEnter);
            // 
            // CulvertForm
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(429, 507);
            this.CloseButton = false;
            this.CloseButtonVisible = false;
            this.Controls.Add(this.tableLayoutPanel1);
            this.KeyPreview = true;
            this.Name = "CulvertForm";
            this.Text = "Culvert Inventory";
            this.Load += new EventHandler(this.CulvertForm_Load);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.tableLayoutPanel2.ResumeLayout(false);
            this.tableLayoutPanel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._SmartPropertyGrid)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
