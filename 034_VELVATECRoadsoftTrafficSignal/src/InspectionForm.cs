/*
 * Shows the inspections of the selected traffic signal location in a property grid: each
 * inspection gets a root category with its work date, inspectors, activity pass/fail rows with
 * memos, and a delete link. The grid is rebuilt from the database by PopulateData when the form is
 * built, when the selection changes, and after an add, edit or delete. Adding and editing go
 * through a modal ActivityForm, while deleting runs a stored procedure directly. Write access
 * follows the traffic signal module permission. The form subscribes to the data manager's
 * selection event and removes that handler in Dispose.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DALRINOR.Common.DB.PCL;
using DALRINOR.Common.Utils;
using DALRINOR.Common.Extensions.PCL;
using DALRINOR.Roadsoft.Shared.PCL;
using VELVATEC.Common.DB.DALUtils;
using VELVATEC.Roadsoft.Core;
using VELVATEC.Roadsoft.Shared;
using DALRINOR.SmartPropertyGrid;
using VELVATEC.Roadsoft.TrafficSignal.OM;
using VisualHint.SmartPropertyGrid;

namespace VELVATEC.Roadsoft.TrafficSignal
{
    internal partial class InspectionForm : RSLDCBaseDockableForm
    {
        public InspectionForm(TrafficSignalDataManager trafficSignalDataManager, ViewManager viewManager)
        {
            // InitializeComponent creates the buttons and grid, so it must run before their images
            // and style are set below.
            InitializeComponent();
            _EditLookupsButton.Image = Properties.Resources.widget_down;
            _AddInspectionButton.Image = Shared.Properties.Resources.add;

            _SmartPropertyGrid.SetStyle(SmartPropertyGridExtensions.DALRINORPropertyGridStyle.EditableWithComments);

            _TrafficSignalDataManager = trafficSignalDataManager;
            _ViewManager = viewManager;

            // This handler is removed in Dispose so the data manager stops calling into a disposed
            // form.
            _TrafficSignalDataManager.TrafficSignalSelectionChanged += _TrafficSignalDataManager_TrafficSignalSelectionChanged;
            _SmartPropertyGrid.InPlaceCtrlVisible += _SmartPropertyGrid_InPlaceCtrlVisible;
            _SmartPropertyGrid.PropertyButtonClicked += _SmartPropertyGrid_PropertyButtonClicked;

            // With no location, 0 is passed, but PopulateData checks CurrentLocation itself and
            // shows "No Traffic Signal Selected" without using the ID.
            PopulateData(_TrafficSignalDataManager.CurrentLocation == null ? 0 : _TrafficSignalDataManager.CurrentLocation.LocationID);
        }

        #region Fields

        private TrafficSignalDataManager _TrafficSignalDataManager;
        private ViewManager _ViewManager;
        /// <summary>
        /// Holds the list from the latest PopulateData call and is replaced on each rebuild.
        /// </summary>
        private IEnumerable<Inspection> _Inspection;
        /// <summary>
        /// Used only for FAIL results of the first inspection listed, as a visual flag.
        /// </summary>
        private Color _HighlightColor = Color.LightCoral;
        private Color _RegularColor = SystemColors.Control;
        /// <summary>
        /// Compared with the upper-cased PF column, so "pass" and "Pass" both match; other PF
        /// values get no memo row.
        /// </summary>
        internal const string Insp_PASS = "PASS";
        internal const string Insp_FAIL = "FAIL";

        #endregion

        private void _AddInspectionButton_Click(object sender, EventArgs e)
        {
            try
            {
                // Nothing happens without selected signal data; otherwise the dialog is opened for
                // the current location's ID.
                if (_TrafficSignalDataManager.CurrentTrafficSignalData == null)
                {
                    return;
                }
                using (ActivityForm form = new ActivityForm(ActivityFormLoad.InspectionAdd, _TrafficSignalDataManager.CurrentLocation.LocationID))
                {
                    form.ShowDialog();
                }
                // Rebuilds after the dialog closes, whatever its result, so a saved inspection
                // shows up.
                PopulateData(_TrafficSignalDataManager.CurrentLocation.LocationID);
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }

        }

        private void _EditLookupsButton_Click(object sender, EventArgs e)
        {
            // The lookups menu opens at the mouse pointer rather than under the button.
            _LookupsContextMenuStrip.Show(Cursor.Position);
        }

        private void InspectionForm_Load(object sender, EventArgs e)
        {
            try
            {
                // Runs once at load; later selection changes re-set only the add button and the
                // menu, not the grid or the lookups button.
                if (!GetWritePermissions(false))
                {
                    _SmartPropertyGrid.Enabled = false;
                    _AddInspectionButton.Enabled = false;
                    _EditLookupsButton.Enabled = false;
                }
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
        }

        private void _SmartPropertyGrid_HyperLinkPropertyClicked(object sender, PropertyHyperLinkClickedEventArgs e)
        {
            try
            {
                // Only the delete link gets this tag in PopulateData, and its property Id is the
                // inspection ID.
                if (e.PropertyEnum.Property.Tag.ToString() == "Insp_Delete")
                {
                    DialogResult Result = MessageBox.Show("Delete Inspection?", "Delete", MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
                    if (Result != DialogResult.Yes) { return; }
                    // A failed delete is wrapped in a TrafficSignalOMException and shown by the
                    // outer catch, and the grid is then not rebuilt.
                    using (System.Data.Common.DbConnection oCon = OM.DAL.OMDAL.ConnectionProvider.CreateConnection(true))
                    {
                        oCon.Open();

                        try
                        {
                            Procs.ExecuteNonQuery(oCon, "SIGNAL_Inspection_Delete",
                                                         "@ID", e.PropertyEnum.Property.Id);
                        }
                        catch (Exception Ex)
                        {
                            throw new OM.TrafficSignalOMException("Failed deleting Traffic Signal inspection from the database.", Ex);
                        }                        
                        oCon.Close();
                    }
                    // Rebuilds so the deleted inspection's category disappears.
                    PopulateData(_TrafficSignalDataManager.CurrentLocation.LocationID);

                }
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
        }

        private void _SmartPropertyGrid_InPlaceCtrlVisible(object sender, InPlaceCtrlVisibleEventArgs e)
        {
            try
            {
                // Every property given the "button" feel in PopulateData shows this in-place
                // button, which is relabelled "Edit" each time it appears.
                if (e.InPlaceCtrl is PropInPlaceButton)
                {
                    (e.InPlaceCtrl as PropInPlaceButton).ButtonText = "Edit";
                }
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
        }

        private void _SmartPropertyGrid_PropertyButtonClicked(object sender, PropertyButtonClickedEventArgs e)
        {
            try
            {
                // Work date, inspector, activity and memo rows are all appended with the
                // inspection's ID, so Edit on any of them opens that whole inspection.
                using (ActivityForm form = new ActivityForm(ActivityFormLoad.InspectionEdit, _TrafficSignalDataManager.CurrentTrafficSignalData, e.PropertyEnum.Property.Id))
                {
                    form.ShowDialog(this);
                }
                PopulateData(_TrafficSignalDataManager.CurrentLocation.LocationID);
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
        }

        private void _SmartPropertyGrid_MouseEnter(object sender, EventArgs e)
        {
            // Refits the label column each time the mouse enters the grid.
            _SmartPropertyGrid.AdjustLabelColumn();
        }

        private void _TestTypeToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                // Opens the activity lookup editor for the traffic signal module with the current
                // user's permission, then Refresh is called on the lookup after the editor closes.
                VELVATEC.Roadsoft.Shared.Forms.EnhancedLookupTableEditForm.ShowDialogSingleModule(OM.Lookups.Instance().ModuleType, OM.Lookups.ActivityLookup, CoreUtils.GlobalUserInfo[RoadsoftModuleType.TrafficSignal]);
                OM.Lookups.ActivityLookup.Refresh();
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
        }

        private void _TrafficSignalDataManager_TrafficSignalSelectionChanged(Signal previousSignal)
        {
            try
            {
                // This placeholder stays only on the early return below; PopulateData clears the
                // grid before it adds anything.
                _SmartPropertyGrid.Clear();
                _SmartPropertyGrid.AppendRootCategory(0, "No Inspections Found");
                if (_TrafficSignalDataManager.CurrentLocation == null ||
                    _TrafficSignalDataManager.CurrentTrafficSignalData == null)
                {
                    _AddInspectionButton.Enabled = false;
                    _LookupsContextMenuStrip.Enabled = false;
                    return;
                }
                // The add button depends on write permission, but the lookups menu is enabled for
                // any user once a signal is selected.
                _AddInspectionButton.Enabled = GetWritePermissions(false);
                _LookupsContextMenuStrip.Enabled = true;

                PopulateData(_TrafficSignalDataManager.CurrentLocation.LocationID);
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
        }

        private bool GetWritePermissions(bool showMessage)
        {
            // Only ReadWrite counts as write access; any other permission value gives false.
            if (CoreUtils.GlobalUserInfo[RoadsoftModuleType.TrafficSignal] != ModulePermissions.ReadWrite)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// The caller passes the location ID, but the early exit depends only on CurrentLocation.
        /// </summary>
        private void PopulateData(int locationID)
        {
            _SmartPropertyGrid.Clear();
            // True only while the first inspection returned is processed, so that one is treated
            // as the latest.
            bool IsLatest = true;
            if (_TrafficSignalDataManager.CurrentLocation == null)
            {
                _SmartPropertyGrid.AppendRootCategory(0, "No Traffic Signal Selected");
                return;
            }

            _Inspection = Inspection.GetInspectionList(locationID);

            // An empty list shows "No inspections" and skips the label adjustment and refresh at
            // the end.
            if (_Inspection.Count() <= 0)
            {
                _SmartPropertyGrid.AppendRootCategory(0, "No inspections");
                return;
            }

            
            foreach (Inspection Item in _Inspection)
            {
                // Each inspection's root category is keyed by its ID and labelled with the short
                // work date.
                PropertyEnumerator MainProp = _SmartPropertyGrid.AppendRootCategory(Item.ID, Item.WorkDate.ToShortDateString());
                PropertyEnumerator Prop = _SmartPropertyGrid.AppendProperty(MainProp, Item.ID, "Work Date", Item, "WorkDate", "Date of the inspection");
                // The "button" feel gives the row the Edit button that leads to
                // _SmartPropertyGrid_PropertyButtonClicked.
                Prop.Property.Feel = _SmartPropertyGrid.GetRegisteredFeel("button");
                Prop = _SmartPropertyGrid.AppendProperty(MainProp, Item.ID, "Inspector Name", Item, "Inspectors", "Person(s) performing the inspection");
                Prop.Property.Feel = _SmartPropertyGrid.GetRegisteredFeel("button");
                // The Activities sub-category uses ID 0; its children still carry the inspection
                // ID.
                Prop = _SmartPropertyGrid.AppendSubCategory(MainProp, 0, "Activities");
                // One query per inspection lists its activities; the table is disposed after its
                // rows are appended.
                using (DataTable Table = Procs.GetDataTable(CoreUtils.GlobalUserInfo.ConnectionInfo, "SIGNAL_Inspection_ActivityList",
                                                                                                        "@InspectionID", Item.ID))
                {
                    foreach (DataRow Row in Table.Rows)
                    {
                        string ThisActivityStr = Row["Description"].ToString();
                        string PFValue = Row["PF"].ToString();
                        string Memo = Row["InspectionMemo"].ToString();

                        PropertyEnumerator Enum = _SmartPropertyGrid.AppendManagedProperty(Prop, Item.ID, ThisActivityStr, typeof(string), PFValue, "Proposed action and pass/fail result");
                        Enum.Property.Feel = _SmartPropertyGrid.GetRegisteredFeel("button");
                        // Example: PF "fail" in the first inspection becomes "FAIL" and the value
                        // turns LightCoral; the same PF in the second inspection keeps the Control
                        // color.
                        if (IsLatest && (PFValue.ToUpper() == Insp_FAIL))
                        {
                            Enum.Property.Value.BackColor = _HighlightColor;
                        }
                        else
                        {
                            Enum.Property.Value.BackColor = _RegularColor;
                        }
                        // Only PASS or FAIL rows get a memo child, so an empty or other PF value
                        // shows no memo.
                        if ((PFValue.ToUpper() == Insp_PASS) || (PFValue.ToUpper() == Insp_FAIL))
                        {
                            PropertyEnumerator MemoPropEnum = _SmartPropertyGrid.AppendManagedProperty(Enum, Item.ID, "Memo", typeof(string), Memo, "Additional information to note for " + ThisActivityStr);
                            MemoPropEnum.Property.Look = new PropertyMultilineEditLook();
                            // A three-line multiline editor gives room for longer memo text.
                            MemoPropEnum.Property.HeightMultiplier = 3;
                            MemoPropEnum.Property.Feel = _SmartPropertyGrid.GetRegisteredFeel("button");
                        }
                    }
                }
                // Cleared after the first inspection so older failures are not highlighted.
                IsLatest = false;
                Prop = _SmartPropertyGrid.AppendHyperLinkProperty(MainProp, Item.ID, "Delete Inspection...", "Deletes this inspection.  Action cannot be undone.");
                // This tag is how the hyperlink handler recognises the delete link.
                Prop.Property.Tag = "Insp_Delete";
            }
            // Label width and redraw are done once after all inspections are appended.
            _SmartPropertyGrid.AdjustLabelColumn();
            _SmartPropertyGrid.Refresh();
        }

        #region Implementation of IDisposable

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // free managed resources  
                if (components != null)
                {
                    components.Dispose();
                }
                if (_TrafficSignalDataManager != null)
                {
                    // Unsubscribed here because the constructor attached this handler to a manager
                    // that outlives the form.
                    _TrafficSignalDataManager.TrafficSignalSelectionChanged -= _TrafficSignalDataManager_TrafficSignalSelectionChanged;
                }
                base.Dispose(disposing);
            }
        }

        #endregion
    }
}
