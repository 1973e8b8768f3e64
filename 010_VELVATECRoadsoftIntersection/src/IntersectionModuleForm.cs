/*
 * Shows the current intersection from IntersectionDataManager in a SmartPropertyGrid and lets
 * users with edit rights change, save and undo it. The constructor subscribes to the data
 * manager's events, works out read-only mode from the user's permissions, and builds the grid.
 * When the selected feature changes, the grid is rebuilt. When the data changes, only the Save and
 * Undo styling is updated. Grid edits enable Save and Undo. Save persists the data and notifies
 * the intersection map layer. Print is not handled here: it raises PrintRequested for another
 * handler. Hyperlink rows in the grid open the diagram dialog or the traffic-control lookup
 * editor.
 */
namespace VELVATEC.Roadsoft.Intersection
{
    using System;
    using System.Drawing;
    using System.Windows.Forms;
    using DALRINOR.Common.Utils;
    using DALRINOR.Roadsoft.Shared.PCL;
    using DALRINOR.SmartPropertyGrid;
    using VELVATEC.Roadsoft.Core;
    using VELVATEC.Roadsoft.Intersection.OM;
    using VELVATEC.Roadsoft.Shared;
    using VELVATEC.Roadsoft.Shared.Forms;
    using VisualHint.SmartPropertyGrid;
    using Resources = VELVATEC.Roadsoft.Shared.Properties.Resources;

    /// <summary>
    /// A class to represent a form for intersection inventory
    /// </summary>
    internal partial class IntersectionModuleForm : RSLDCBaseDockableForm
    {
        // Property ids of the hyperlink properties
        private const int ViewDiagramPropertyId = 0;
        /// <summary>
        /// These ids must match the ids passed to AppendHyperLinkProperty in
        /// PopulateIntersectionGrid, because the click handler's switch routes on them.
        /// </summary>
        private const int EditTrafficControlPropertyId = 5;

        // Local references
        private IntersectionDataManager _DataManager;
        private ViewManager _ViewManager;
        /// <summary>
        /// Set once in the constructor from the user's permissions. PopulateIntersectionGrid reads
        /// it on every rebuild to decide whether Save can be enabled.
        /// </summary>
        private bool _ReadOnly;
        private bool _IntersectionDiagram;

        public IntersectionModuleForm(IntersectionDataManager dataManager, ViewManager viewManager)
            : base()
        {
            // Must run first, because it creates the grid and buttons that the rest of the
            // constructor configures.
            InitializeComponent();

            // The designer sets only the reminder button's image, so the Save, Undo and Print
            // icons are assigned here from the shared resources.
            _SaveButton.Image = Resources.disk;
            _UndoButton.Image = Resources.undo_green;
            _PrintButton.Image = Resources.printer;

            // Save local references
            _DataManager = dataManager;

            // Hook up events
            _DataManager.CurrentFeatureIDChanged += _DataManager_CurrentFeatureIDChanged;
            // Both events only update the UI. A feature change rebuilds the grid, while a data
            // change just restyles the buttons.
            _DataManager.IntersectionDataChanged += _DataManager_IntersectionDataChanged;
            _SmartPropertyGrid.HyperLinkPropertyClicked += _SmartPropertyGrid_HyperLinkPropertyClicked;

            // Create property grid
            _SmartPropertyGrid.SetStyle(SmartPropertyGridExtensions.DALRINORPropertyGridStyle.EditableWithComments);
            _ViewManager = viewManager;

            _ReadOnly = false;

            // Any permission other than Edit makes the form read-only. Save and the grid are
            // disabled here, and Undo is already disabled by the designer. Print and Add Reminder
            // stay usable.
            if (CoreUtils.GlobalUserInfo[RoadsoftModuleType.Intersection] != ModulePermissions.Edit)
            {
                _ReadOnly = true;
                _SaveButton.Enabled = false;
                _SmartPropertyGrid.Enabled = false;
            }

            // Populate the grid
            PopulateIntersectionGrid();
        }

        // The event that gets fired when an intersection is updated
        public event UpdateIntersectionEventHandler IntersectionUpdated;

        /// <summary>
        /// Raises IntersectionUpdated with the given intersection wrapped in
        /// UpdateIntersectionEventArgs.
        /// </summary>
        void OnIntersectionUpdated(VELVATEC.Roadsoft.Intersection.OM.Intersection intersection)
        {
            // Setup the args and raise the event
            UpdateIntersectionEventArgs args = new UpdateIntersectionEventArgs(intersection);

            // The delegate is copied to a local first, so a handler removed between the null test
            // and the call cannot cause a null dereference.
            var eventHandler = IntersectionUpdated;

            if (eventHandler != null)
            {
                eventHandler(args);
            }

        }

        internal event PrintIntersectionRequestedEventHandler PrintRequested;

        void OnPrintRequested()
        {
            var eventHandler = PrintRequested;

            if (eventHandler != null)
            {
                // Both constructor arguments are null, so handlers get no intersection data from
                // the args and must look it up themselves.
                eventHandler(this, new PrintIntersectionRequestedEventArgs(null, null));
            }
        }

        private void _DataManager_IntersectionDataChanged(object sender, EventArgs e)
        {
            // The grid is not rebuilt here. Only the bold/red dirty styling of Save and Undo is
            // recomputed.
            ToggleUnsavedChangesIndication();
        }

        private void _DataManager_CurrentFeatureIDChanged(object sender, EventArgs e)
        {
            // The order matters. The rebuild resets which buttons are enabled for the new
            // selection, and the styling then reflects that selection's DataChanged flag.
            PopulateIntersectionGrid();
            ToggleUnsavedChangesIndication();
        }

        private void _PrintButton_Click(object sender, EventArgs e)
        {
            try
            {
                OnPrintRequested();
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
        }

        /// <summary>
        /// Saves, tells the map layer which feature changed, refreshes, then resets the buttons. If
        /// Save or the layer lookup throws, the exception is shown and the later lines are skipped,
        /// so Save and Undo stay enabled for a retry.
        /// </summary>
        private void _SaveButton_Click(object sender, EventArgs e)
        {
            try
            {
                _DataManager.CurrentIntersectionData.Save();

                // Fire off the updated DataUpdated event
                var intersectionlayer = (BuiltinMapLayer)_ViewManager.CurrentView.MapLayers[RoadsoftLayerType.Intersection];
                // The map layer keyed by RoadsoftLayerType.Intersection is cast to
                // BuiltinMapLayer. It is given the saved record's UID, so the layer can update
                // that feature.
                intersectionlayer.DataUpdated(LayerDataUpdatedEventArgs.UpdateType.DataSet, _DataManager.CurrentIntersectionData.UID);

                // Trigger a refresh
                _DataManager.CurrentIntersectionData = _DataManager.CurrentIntersectionData;

                ToggleUnsavedChangesIndication();
                _UndoButton.Enabled = false;
                // The designer handler _SmartPropertyGrid_PropertyChanged enables these two
                // buttons again on the next edit.
                _SaveButton.Enabled = false;
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
        }

        private void _addReminderButton_Click(object sender, EventArgs e)
        {
            try
            {
                // CurrentIntersectionData is dereferenced with no null check. With nothing
                // selected this throws, and the catch below reports the exception.
                using (ReminderAddForm reminderForm =
                    new ReminderAddForm(_ViewManager, _DataManager.CurrentIntersectionData.ID))
                {
                    // Show the properties dialog
                    reminderForm.ShowDialog();
                }
            }
            catch (Exception ex)
            {
                // Unlike the other handlers, no owner window is passed here.
                CommonUtils.DisplayException(ex);
            }
        }

        private void _SmartPropertyGrid_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Fires only for edits made in the grid. For read-only users the grid is disabled, so
            // these buttons stay off.
            _UndoButton.Enabled = true;
            _SaveButton.Enabled = true;
        }

        private void _SmartPropertyGrid_HyperLinkPropertyClicked(object sender, PropertyHyperLinkClickedEventArgs e)
        {
            try
            {
                Lookups.Instance();
                int propertyId = e.PropertyEnum.Property.Id;
                // Read here because the lookup editor takes the user's rights and decides what it
                // allows.
                ModulePermissions moduleRights = CoreUtils.GlobalUserInfo[RoadsoftModuleType.Intersection];
                switch (propertyId)
                {
                    case ViewDiagramPropertyId:
                        {
                            using (IntersectionDiagramForm diagramForm = new IntersectionDiagramForm((IntersectionModuleManager)_DataManager.ModuleManager,
                                                                                                     _DataManager.CurrentIntersectionData,
                                                                                                     _ViewManager.ReferenceDistanceUnits))
                            {
                                // Shown modally with this form as owner. The using block disposes
                                // the dialog after it closes.
                                diagramForm.ShowDialog(this);
                            }

                            break;
                        }
                    case EditTrafficControlPropertyId:
                        {
                            // After the lookup editor closes, the lookup is refreshed and the grid
                            // rebuilt, so the Traffic Control drop-down lists any added or renamed
                            // entries. Rows are bound to the data object, so pending edits survive
                            // the rebuild.
                            EnhancedLookupTableEditForm.EditLookup(Lookups.Instance().ModuleType,
                                                                   Lookups.TrafficControlLookup,
                                                                   moduleRights);

                            // Not sure why the form does not refresh properly;
                            // but this should solve the issue.
                            Lookups.TrafficControlLookup.Refresh();

                            // Updated the list of available options
                            PopulateIntersectionGrid();

                            break;
                        }
                }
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
                // With no selection there is nothing to undo, so the handler returns and leaves
                // the buttons as they are.
                if (_DataManager.CurrentIntersectionData == null)
                {
                    return;
                }

                // Undo then refresh
                _DataManager.CurrentIntersectionData.Undo();

                // Populate the grid
                PopulateIntersectionGrid();

                // Check if we are dirty or not
                ToggleUnsavedChangesIndication();

                // Disable save and undo
                _UndoButton.Enabled = false;
                _SaveButton.Enabled = false;
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
        }

        /// <summary>
        /// Rebuilds the whole grid from CurrentIntersectionData. With no selection it shows one
        /// placeholder category and disables Save and Undo. Otherwise Save is enabled for editors
        /// even when nothing has changed, while Undo keeps its previous state.
        /// </summary>
        private void PopulateIntersectionGrid()
        {
            // Every call rebuilds all rows from scratch. Values live on CurrentIntersectionData,
            // not in the grid, so clearing loses no edits.
            _SmartPropertyGrid.Clear();

            PropertyEnumerator group;

            if (_DataManager.CurrentIntersectionData == null)
            {
                group = _SmartPropertyGrid.AppendRootCategory(0, "No Intersection Selected");
                _UndoButton.Enabled = false;
                _SaveButton.Enabled = false;
                return;
            }
            // Stays disabled for read-only users on every call, matching the constructor, which
            // has already disabled the grid and Save.
            _SaveButton.Enabled = !_ReadOnly;

            group = _SmartPropertyGrid.AppendRootCategory(0, "Current Intersection");

            // The id given here is what the click handler switches on, so this row opens the
            // diagram dialog.
            PropertyEnumerator prop = _SmartPropertyGrid.AppendHyperLinkProperty(group, ViewDiagramPropertyId, "View Intersection Diagram", "Views the detailed diagram of the selected intersection.");
            _SmartPropertyGrid.EnableProperty(prop, true);

            // Rows are bound by the property name string on the data object. Renaming that
            // property without updating the string breaks the binding.
            prop = _SmartPropertyGrid.AppendProperty(group, 0, "Intersection Name", _DataManager.CurrentIntersectionData, "Name", "The name for the intersection.");

            prop = _SmartPropertyGrid.AppendProperty(group, 0, "Pt ID", _DataManager.CurrentIntersectionData, "PointID", "The framework id for the Intersection point.");
            prop.SetPropertyReadOnly();

            // The Geometry list may be expanded but for now use the published feature from JALLETEC
            // Currently, the option is available only if JALLETEC is the master framework
            prop = _SmartPropertyGrid.AppendProperty(group, 0, "Geometry", _DataManager.CurrentIntersectionData, "Geometry", "The type of geometric configuration that best describes the intersection/junction.");
            // The Renteno framework adds read-only JALLETEC MIRE children under Geometry. Other
            // frameworks show only the editable field.
            if (_ViewManager.CurrentFrameworkIsRenteno)
            {
                // Appended under the Geometry row rather than the root category, so it shows as a
                // child of the editable field.
                var geometryProp = _SmartPropertyGrid.AppendProperty(prop, 0, "JALLETEC MIRE Geometry", _DataManager.CurrentIntersectionData, "JALLETECGeometry", "The type of geometric configuration that best describes the intersection/junction (from JALLETEC).");
                geometryProp.SetPropertyReadOnly();

                prop = _SmartPropertyGrid.AppendProperty(geometryProp, 0, "JALLETEC MIRE Data Source", _DataManager.CurrentIntersectionData, "MDOTMIREDataSource", "Source of the JALLETEC MIRE Geometry data.");
                prop.SetPropertyReadOnly();

                prop = _SmartPropertyGrid.AppendProperty(geometryProp, 0, "JALLETEC MIRE Source Type", _DataManager.CurrentIntersectionData, "MDOTMIRESourceType", "Source type of the JALLETEC MIRE Geometry data.");
                prop.SetPropertyReadOnly();
            }

            // The Traffic Control list may be expanded but for now use the published feature from JALLETEC
            // Currently, the option is available only if JALLETEC is the master framework
            prop = _SmartPropertyGrid.AppendProperty(group, 0, "Traffic Control", _DataManager.CurrentIntersectionData, "TrafficControl", "The type of traffic control found at the intersection.");
            // The add/edit traffic-control link is offered only outside the Renteno framework. In
            // Renteno the JALLETEC values are shown read-only instead.
            if (!_ViewManager.CurrentFrameworkIsRenteno)
            {
                // Uses EditTrafficControlPropertyId, so clicking this row opens the lookup editor
                // and then rebuilds the grid.
                var addProp = _SmartPropertyGrid.AppendHyperLinkProperty(prop, EditTrafficControlPropertyId,
                                                                         "Add/Edit Traffic Control...",
                                                                         "Edit existing or create new Traffic Control.");
                addProp.Property.Tag = "Intersection";
            }
            // This test is the exact inverse of the one above. For any framework, only one of the
            // two blocks adds children under Traffic Control.
            if (_ViewManager.CurrentFrameworkIsRenteno)
            {
                var trafficControlProp = _SmartPropertyGrid.AppendProperty(prop, 0, "JALLETEC MIRE Traffic Control", _DataManager.CurrentIntersectionData, "JALLETECTrafficControl", "The type of traffic control found at the intersection (from JALLETEC).");
                trafficControlProp.SetPropertyReadOnly();

                prop = _SmartPropertyGrid.AppendProperty(trafficControlProp, 0, "JALLETEC MIRE Data Source", _DataManager.CurrentIntersectionData, "MDOTMIREDataSource", "Source of the JALLETEC MIRE Geometry data.");
                prop.SetPropertyReadOnly();

                prop = _SmartPropertyGrid.AppendProperty(trafficControlProp, 0, "JALLETEC MIRE Source Type", _DataManager.CurrentIntersectionData, "MDOTMIRESourceType", "Source type of the JALLETEC MIRE Geometry data.");
                prop.SetPropertyReadOnly();
            }

            prop = _SmartPropertyGrid.AppendProperty(group, 0, "Maintained By", _DataManager.CurrentIntersectionData, "IsMaintained", "Whether the current Roadsoft jurisdiction is responsible for maintaining this intersection.");
            // Replaces the displayed labels of the IsMaintained value with Yes and No. The bound
            // property itself is unchanged.
            prop.Property.Value.ResetDisplayedValues(new string[] {"Yes", "No"});

            prop = _SmartPropertyGrid.AppendProperty(group, 0, "Memo", _DataManager.CurrentIntersectionData, "Memo", "Additional information for the asset.");
            // The multiline look together with HeightMultiplier 3 makes the memo row three rows
            // tall for longer text.
            prop.Property.Look = new PropertyMultilineEditLook();
            prop.Property.HeightMultiplier = 3;

            // Legacy Info
            group = _SmartPropertyGrid.AppendRootCategory(0, "Legacy Data");

            // The legacy traffic-control row is added only when a legacy value was set.
            // Intersection Type below is always shown.
            if (_DataManager.CurrentIntersectionData.TrafficControl_Legacy != TrafficControl_Legacy.Unselected)
            {
                prop = _SmartPropertyGrid.AppendProperty(group, 0, "Traffic Control", _DataManager.CurrentIntersectionData, "TrafficControl_Legacy", "The legacy type of traffic control found at the intersection.");
                prop.SetPropertyReadOnly();

            }
            prop = _SmartPropertyGrid.AppendProperty(group, 0, "Intersection Type", _DataManager.CurrentIntersectionData, "Type_Legacy", "The type or description of the intersection.");
            prop.SetPropertyReadOnly();

            // Autoadjust the label columns
            _SmartPropertyGrid.AdjustLabelColumn();

            // Refresh the smart grid
            _SmartPropertyGrid.Refresh();
        }

        /// <summary>
        /// Only restyles the buttons and never changes whether they are enabled. For example, right
        /// after a save, DataChanged is false, so both buttons revert to regular weight and
        /// ControlText color.
        /// </summary>
        private void ToggleUnsavedChangesIndication()
        {

            // Stays false when nothing is selected, so an empty form never looks dirty.
            bool nowDirty = false;

            if (_DataManager.CurrentIntersectionData != null
                && _DataManager.CurrentIntersectionData.DataChanged)
            {
                nowDirty = true;
            }

            // Bold text and red text if modified
            _SaveButton.Font =
                new Font(_SaveButton.Font, nowDirty ? FontStyle.Bold : FontStyle.Regular);

            _SaveButton.ForeColor =
                nowDirty ? Color.Red : SystemColors.ControlText;

            _UndoButton.Font =
                new Font(_UndoButton.Font, nowDirty ? FontStyle.Bold : FontStyle.Regular);

            _UndoButton.ForeColor =
                nowDirty ? Color.Red : SystemColors.ControlText;
        }
    }
}
