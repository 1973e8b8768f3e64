/*
 * Shows the inspections of the current support in a property grid, one root category per
 * inspection, with Edit buttons, a delete link and sub-categories for the support and each sign
 * condition. The constructor wires grid and data-manager events. Sign selection changes,
 * inspection changes, edits, adds and deletes all end in PopulateData, which clears and rebuilds
 * the whole grid from Inspection.GetInspections. Write permission for the Sign module is checked
 * at construction and on each selection change, and the button and grid are disabled without it.
 * Dispose unhooks the handlers the constructor attaches.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Windows.Forms;
using VELVATEC.Roadsoft.Core;
using VELVATEC.Roadsoft.Shared;
using VELVATEC.Roadsoft.Sign.PCL.OM;
using DALRINOR.Roadsoft.Shared.PCL;
using VisualHint.SmartPropertyGrid;
using DALRINOR.SmartPropertyGrid;

namespace VELVATEC.Roadsoft.Sign
{
    /// <summary>
    /// Displays Inspections of the currently site managers current sign.
    /// </summary>
    internal partial class InspectionForm : RSLDCBaseDockableForm
    {

        private SignDataManager _SignDataManager = null;
        private bool _ReadOnly = false;
        private ViewManager _ViewManager = null;

        /// <summary>
        /// Last set fetched by PopulateData. The delete handler looks inspections up here by id, so
        /// it must stay in step with what the grid shows.
        /// </summary>
        IEnumerable<Inspection> _Inspections = null;

        public InspectionForm(SignDataManager signDataManager, ViewManager viewManager)
        {
            InitializeComponent();

            _SmartPropertyGrid.SetStyle(SmartPropertyGridExtensions.DALRINORPropertyGridStyle.EditableWithoutComments);

            _SignDataManager = signDataManager;
            _SmartPropertyGrid.InPlaceCtrlVisible += new VisualHint.SmartPropertyGrid.PropertyGrid.InPlaceCtrlVisibleEventHandler(_SmartPropertyGrid_InPlaceCtrlVisible);
            _SmartPropertyGrid.PropertyButtonClicked += new VisualHint.SmartPropertyGrid.PropertyGrid.PropertyButtonClickedEventHandler(_SmartPropertyGrid_PropertyButtonClicked);
            _SignDataManager.SignSelectionChanged += new EventHandler(_SignDataManager_SignSelectionChanged);
            _SignDataManager.InspectionChanged += new EventHandler(_SignDataManager_InspectionChanged);
            _ViewManager = viewManager;
            // Passing false keeps construction silent; without Write permission the form only
            // displays data.
            if (!GetWritePermissions(false))
            {
                _SmartPropertyGrid.Enabled = false;
                _AddInspectionButton.Enabled = false;
            }

        }

        /// <summary>
        /// Every row gets the inspection's ID as its Id, and the button and hyperlink handlers read
        /// that Id back to find the inspection. A support with no inspections gets a single
        /// placeholder category with Id 0.
        /// </summary>
        public void PopulateData(int supportID)
        {

            _SmartPropertyGrid.Clear();

            _Inspections = Inspection.GetInspections(supportID);

            // Count() runs the query once here and the foreach below runs it again.
            if (_Inspections.Count() <= 0)
            {
                PropertyEnumerator pe = _SmartPropertyGrid.AppendRootCategory(0, "No Inspections Found");
                return;
            }

            foreach (Inspection i in _Inspections)
            {
                PropertyEnumerator pe = null;
                PropertyEnumerator category = _SmartPropertyGrid.AppendRootCategory(i.ID, i.Date.ToShortDateString());
                pe = _SmartPropertyGrid.AppendHyperLinkProperty(category, i.ID, "Delete Inspection...", "");
                // A managed property holds the composed text, for example a description plus " - "
                // plus a priority of 2 giving "… - 2". It is not bound to the inspection, so
                // changes go only through the Edit button dialog.
                pe = _SmartPropertyGrid.AppendManagedProperty(category, i.ID, "Obstruction/Priority", typeof(string), i.Obstruction.GetDescription() + " - " + i.ObstructionPriority.ToString(), "");
                pe.Property.Feel = _SmartPropertyGrid.GetRegisteredFeel("button");
                // Bound by property name to the inspection object itself, unlike the managed rows.
                pe = _SmartPropertyGrid.AppendProperty(category, i.ID, "Inspectors", i, "Inspectors", "");
                pe.Property.Feel = _SmartPropertyGrid.GetRegisteredFeel("button");
                pe = _SmartPropertyGrid.AppendProperty(category, i.ID, "Nighttime Insp.", i, "IsNightInspection", "");
                pe.Property.Feel = _SmartPropertyGrid.GetRegisteredFeel("button");
                // Shows "Yes"/"No" in place of the raw IsNightInspection values.
                pe.Property.Value.ResetDisplayedValues(new string[] { "Yes", "No" });
                pe = _SmartPropertyGrid.AppendManagedProperty(category, i.ID, "Memo", typeof(string), i.Memo.ToString(), "");
                pe.Property.Feel = _SmartPropertyGrid.GetRegisteredFeel("button");

                pe = _SmartPropertyGrid.AppendSubCategory(category, i.ID, "Support");

                pe = _SmartPropertyGrid.AppendManagedProperty(pe, i.ID, "Condition/Priority", typeof(string), i.SupportCondition.GetDescription() + " - " + i.SupportPriority.ToString(), "");
                pe.Property.Feel = _SmartPropertyGrid.GetRegisteredFeel("button");

                // The archived flag checked is the currently selected sign's, not sc's sign. An
                // archived selection therefore hides every sign sub-category while the inspection
                // rows remain.
                foreach (SignCondition sc in i.SignConditions)
                {
                    if (!((PCL.OM.Sign)_SignDataManager.CurrentSign).ArchiveInd)
                    {
                        // The sub-category carries the SignID, but its condition row below carries
                        // the inspection ID so the Edit button opens the right inspection.
                        pe = _SmartPropertyGrid.AppendSubCategory(category, sc.SignID, "Sign : " + sc.MUTCD.ToString());
                        pe = _SmartPropertyGrid.AppendManagedProperty(pe, i.ID, "Condition/Priority", typeof(string), sc.Condition.GetDescription() + " - " + sc.Priority.ToString(), "");
                        pe.Property.Feel = _SmartPropertyGrid.GetRegisteredFeel("button");
                    }
                }

                // Runs once per inspection. A ratio above 0.5, say 0.6, is cut to 0.4 so long
                // labels don't squeeze out the value column.
                _SmartPropertyGrid.AdjustLabelColumn();
                if (_SmartPropertyGrid.LabelColumnWidthRatio > 0.5) _SmartPropertyGrid.LabelColumnWidthRatio = 0.4;
            }


        }

        /// <summary>
        /// Used when no sign is selected, leaving the same placeholder PopulateData shows for an
        /// empty list.
        /// </summary>
        private void ClearSmartPropertyGrid()
        {
            _SmartPropertyGrid.Clear();
            PropertyEnumerator pe = _SmartPropertyGrid.AppendRootCategory(0, "No Inspections Found");
        }

        /// <summary>
        /// Returns true only when the Sign module permission equals Write; any other value returns
        /// false and, if showMessage is set, warns the user.
        /// </summary>
        private bool GetWritePermissions(bool showMessage)
        {
            if (CoreUtils.GlobalUserInfo[DALRINOR.Roadsoft.Shared.PCL.RoadsoftModuleType.Sign] == ModulePermissions.Write) return true;
            else
            {
                if(showMessage) MessageBox.Show("You do not have write permissions for the Sign Layer", "Permission Denied.", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }
        }

        /// <summary>
        /// Grab the inplacectrl for the button properties and set the buttontext since it defualts to "..." and
        /// customize it to edit.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void _SmartPropertyGrid_InPlaceCtrlVisible(object sender, InPlaceCtrlVisibleEventArgs e)
        {
            // Only button in-place controls are relabelled; other editors keep their defaults.
            if (e.InPlaceCtrl is PropInPlaceButton)
            {
                ((e.InPlaceCtrl as PropInPlaceButton)).ButtonText = "Edit";
            }
        }

        /// <summary>
        /// Every button row holds the inspection ID, so any Edit click opens that inspection in
        /// InspectionEdit mode. The grid is rebuilt after the modal dialog closes whatever its
        /// result, picking up any saved changes.
        /// </summary>
        private void _SmartPropertyGrid_PropertyButtonClicked(object sender, PropertyButtonClickedEventArgs e)
        {
            SupportDetails d = new SupportDetails(_SignDataManager.CurrentSupport.ID);
            using (ActivityForm af = new ActivityForm(ActivityFormLoad.InspectionEdit, d, e.PropertyEnum.Property.Id))
            {
                af.ShowDialog(this);
            }
            PopulateData(_SignDataManager.CurrentSupport.ID);
        }

        /// <summary>
        /// Same modal flow as editing, in InspectionAdd mode and with no inspection ID. The grid is
        /// rebuilt afterwards so a new inspection appears.
        /// </summary>
        private void _AddInspectionButton_Click(object sender, EventArgs e)
        {
            SupportDetails d = new SupportDetails(_SignDataManager.CurrentSupport.ID);
            using (ActivityForm af = new ActivityForm(ActivityFormLoad.InspectionAdd, d))
            {
                af.ShowDialog(this);
            }
            PopulateData(_SignDataManager.CurrentSupport.ID);
        }

        private void _SignDataManager_SignSelectionChanged(object sender, EventArgs e)
        {
            // Without Write permission, controls are disabled but the grid is still populated
            // below as a read-only view.
            if (!GetWritePermissions(false))
            {
                _AddInspectionButton.Enabled = false;
                _SmartPropertyGrid.Enabled = false;
            }
            else
            {
                // No Sign Selected.
                if (_SignDataManager.CurrentSign == null)
                {
                    _AddInspectionButton.Enabled = false;
                    ClearSmartPropertyGrid();
                    return;
                }

                // An archived sign can be viewed but not edited, so controls are disabled while
                // data is still loaded.
                if (((PCL.OM.Sign)_SignDataManager.CurrentSign).ArchiveInd)
                {
                    _AddInspectionButton.Enabled = false;
                    _SmartPropertyGrid.Enabled = false;
                }
                else
                {
                    _AddInspectionButton.Enabled = true;
                    _SmartPropertyGrid.Enabled = true;
                }
            }

            // With no current support, id 0 is passed on and PopulateData fetches inspections for
            // 0.
            int id = 0;

            if (_SignDataManager.CurrentSupport != null)
            {
                id = _SignDataManager.CurrentSupport.ID;
            }

            PopulateData(id);
        }

        private void _SignDataManager_InspectionChanged(object sender, EventArgs e)
        {
            // Any inspection change raised by the data manager rebuilds the grid from the store.
            PopulateData(_SignDataManager.CurrentSupport.ID);
        }

        private void _SmartPropertyGrid_HyperLinkPropertyClicked(object sender, PropertyHyperLinkClickedEventArgs e)
        {

                // Any answer other than Yes leaves the inspection untouched.
                if (MessageBox.Show("Delete Inspection?", "Delete", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) != DialogResult.Yes)
                {
                    return;
                }

            // The hyperlink row was appended with the inspection's ID, so its Id names the
            // inspection to delete.
            int inspectionID = e.PropertyEnum.Property.Id;

                // First needs a matching inspection in the set from the last PopulateData; LINQ's
                // First throws when nothing matches.
                _Inspections.First(insp => insp.ID == inspectionID).Delete();

                PopulateData(_SignDataManager.CurrentSupport.ID);
           
        }

        private void InspectionForm_MouseEnter(object sender, EventArgs e)
        {
            // So the labelcolumn doesn't cut off the labels when undocked and resized.
            _SmartPropertyGrid.AdjustLabelColumn();
        }

        private void _SmartPropertyGrid_MouseEnter(object sender, EventArgs e)
        {
            // So the labelcolumn doesn't cut off the labels when undocked and resized.
            _SmartPropertyGrid.AdjustLabelColumn();
        }

        /// <summary>
        /// Grid handlers are removed even on the finalizer path. The data-manager unhooks run only
        /// when disposing, so the data manager no longer holds this form's handlers.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (_SmartPropertyGrid != null)
            {
                _SmartPropertyGrid.InPlaceCtrlVisible -= _SmartPropertyGrid_InPlaceCtrlVisible;
                _SmartPropertyGrid.PropertyButtonClicked -= _SmartPropertyGrid_PropertyButtonClicked;
            }

            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }

                // Each unhook has its own try so a failure in one still lets the other run; the
                // exception is traced and not rethrown.
                try
                {
                    if (_SignDataManager != null)
                    {
                        _SignDataManager.SignSelectionChanged -= _SignDataManager_SignSelectionChanged;
                    }
                }
                catch (Exception ex)
                {
                    Trace.WriteLine("Swallowed exception (" + ex.GetType().Name + ") Unhooking SignDataManager.SignSelectionChanged: " + ex.ToString(), this.GetType().Name);
                }

                try
                {
                    if (_SignDataManager != null)
                    {
                        _SignDataManager.InspectionChanged -= _SignDataManager_InspectionChanged;
                    }
                }
                catch (Exception ex)
                {
                    Trace.WriteLine("Swallowed exception (" + ex.GetType().Name + ") Unhooking SignDataManager.InspectionChanged: " + ex.ToString(), this.GetType().Name);
                }
            }

            base.Dispose(disposing);
        }
    }
}
