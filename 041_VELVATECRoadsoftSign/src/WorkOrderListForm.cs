/*
 * Lists the work orders of the currently selected support in a property grid and lets the user
 * add, edit, delete and print them. PopulateData rebuilds the grid from the database: one root
 * category per work order with Print and Delete hyperlinks, editable fields and a subcategory per
 * sign or support asset. The grid is rebuilt on construction, on sign selection changes, and after
 * each add, edit or delete. When an added or edited work order ends up Complete, modal
 * ActivityForms for maintenance and then inspection follow, with the data manager refreshed
 * between them. Write access depends on the user's Sign module permission, the read-only flag and
 * whether the current sign is archived.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

using System.Diagnostics;

using DALRINOR.SmartPropertyGrid;
using DALRINOR.Common;
using DALRINOR.Common.DB.PCL;
using DALRINOR.Common.Utils;

using VELVATEC.Common.DB.DALUtils;
using VELVATEC.Roadsoft;
using VELVATEC.Roadsoft.Core;
using VELVATEC.Roadsoft.Shared;
using VELVATEC.Roadsoft.Shared.Forms;
using VELVATEC.Roadsoft.Sign.DB.SQLServer;
using VELVATEC.Roadsoft.Sign.PCL.OM;
using VELVATEC.Roadsoft.Sign.Properties;
using DALRINOR.Entity.Storage.TSQL;
using System.Data.SqlClient;
using DALRINOR.Roadsoft.Shared.PCL;
using VisualHint.SmartPropertyGrid;

namespace VELVATEC.Roadsoft.Sign
{
    internal partial class WorkOrderListForm : RSLDCBaseDockableForm
    {
        /// <summary>
        /// Source of the current sign and support; its SignSelectionChanged event drives the grid
        /// rebuilds and is unhooked in Dispose.
        /// </summary>
        SignDataManager _SignDataManager;
        /// <summary>
        /// When true, the add button stays disabled on selection changes even if the user has edit
        /// permission.
        /// </summary>
        bool _ReadOnly;
        ViewManager _ViewManager;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="signDataManager"></param>
        public WorkOrderListForm(SignDataManager signDataManager, bool readOnly, ViewManager viewManager)
        {
            // Must run first, because every later line uses controls that this call creates.
            InitializeComponent();

            _EditLookupsButton.Image = Resources.bullet_arrow_down;

            // The in-place button editors that this style shows are relabelled "Edit" by
            // _SmartPropertyGrid_InPlaceCtrlVisible.
            _SmartPropertyGrid.SetStyle(SmartPropertyGridExtensions.DALRINORPropertyGridStyle.EditableWithoutComments);

            _SignDataManager = signDataManager;
            _ViewManager = viewManager;

            // Add Event Handling
            _SmartPropertyGrid.InPlaceCtrlVisible += new VisualHint.SmartPropertyGrid.PropertyGrid.InPlaceCtrlVisibleEventHandler(_SmartPropertyGrid_InPlaceCtrlVisible);
            // These two grid handlers are wired here rather than in the designer, so Dispose
            // removes them by hand.
            _SmartPropertyGrid.PropertyButtonClicked += new VisualHint.SmartPropertyGrid.PropertyGrid.PropertyButtonClickedEventHandler(_SmartPropertyGrid_PropertyButtonClicked);
            // The data manager can outlive this form, so the subscription is removed in Dispose to
            // stop it keeping the form alive.
            _SignDataManager.SignSelectionChanged += new EventHandler(_SignDataManager_SignSelectionChanged);

            _ReadOnly = readOnly;

            // Checks permission silently, with no message box, because this is only the startup
            // state and not a user action.
            if (!GetWritePermissions(false))
            {
                _SmartPropertyGrid.Enabled = false;
                _AddWorkOrderButton.Enabled = false;
            }

            // Same permission test as GetWritePermissions, but it controls the lookups button,
            // which neither the read-only flag nor archive state affects.
            if (CoreUtils.GlobalUserInfo[RoadsoftModuleType.Sign] == ModulePermissions.Edit)
                _EditLookupsButton.Enabled = true;
            else
                _EditLookupsButton.Enabled = false;

            // Needs CurrentSupport to be set when the form is built; if it is null, reading ID
            // throws a NullReferenceException.
            this.PopulateData(_SignDataManager.CurrentSupport.ID);
        }

        /// <summary>
        /// External Events
        /// </summary>
        public event PrintWorkOrderRequestedEventHandler PrintWorkOrderRequested;

        /// <summary>
        /// Copies the delegate to a local first, so a handler removed between the null check and
        /// the call cannot cause a null invocation.
        /// </summary>
        private void OnPrintWorkOrderRequested(int workOrderID)
        {
            PrintWorkOrderRequestedEventHandler ev = PrintWorkOrderRequested;
            if (ev != null)
                ev(workOrderID);
        }

        /// <summary>
        /// Clears the grid and rebuilds it from WorkOrder.GetWorkOrders. Every property added here
        /// gets the work order ID as its Id, which the click handlers read back.
        /// </summary>
        private void PopulateData(int supportID)
        {
            _SmartPropertyGrid.Clear();

            IEnumerable<WorkOrder> workOrders = WorkOrder.GetWorkOrders(supportID);
            // -1 is a sentinel that differs from any real ID, so the first item always opens a new
            // category.
            int lastWorkOrderID = -1;
            PropertyEnumerator root = null;
            PropertyEnumerator rootCategory=null;
            if (workOrders.Count() > 0)
            {
                // Add the Work Orders to the grid
                foreach (WorkOrder item in workOrders)
                {
                    // Only a change of ID starts a new category. Consecutive items with the same
                    // ID add their assets to the existing category. For IDs 5, 5, 7 there are two
                    // categories, and both rows of 5 put their assets under the first.
                    if (lastWorkOrderID!=item.ID)
                        {
                            rootCategory = 
                                _SmartPropertyGrid.AppendRootCategory(0,item.DateEntered.ToShortDateString()+ " - ID: " + item.UserWorkOrderID.ToString());
                            lastWorkOrderID=item.ID;
                            // The hyperlink's Id is the work order ID, and its Tag selects the
                            // action in _SmartPropertyGrid_HyperLinkPropertyClicked.
                            root = _SmartPropertyGrid.AppendHyperLinkProperty(rootCategory, item.ID, "Print Work Order...", "");
                            // These tag strings must match the case labels "Print" and "Delete" in
                            // the hyperlink handler, or the click does nothing.
                            root.Property.Tag = "Print";
                            root = _SmartPropertyGrid.AppendHyperLinkProperty(rootCategory, item.ID, "Delete Work Order...", "");
                            root.Property.Tag = "Delete";

                            // Append the Work Order Master Properties
                            PropertyEnumerator pEnum;
                            // Fields are shown as read-only text with an "Edit" button. Editing
                            // happens only through the ActivityForm opened by
                            // _SmartPropertyGrid_PropertyButtonClicked.
                            pEnum = _SmartPropertyGrid.AppendManagedProperty(rootCategory, item.ID, "Status", typeof(string), Enum.GetName(typeof(VELVATEC.Roadsoft.Sign.PCL.OM.StatusWorkOrder), item.Status), "");
                            pEnum.Property.Feel = _SmartPropertyGrid.GetRegisteredFeel("button");

                            pEnum = _SmartPropertyGrid.AppendManagedProperty(rootCategory, item.ID, "Completion Date", typeof(string), item.DateCompleted.ToShortDateString(), "");
                            pEnum.Property.Feel = _SmartPropertyGrid.GetRegisteredFeel("button");

                            // The completion date is hidden unless the status is Complete, so an
                            // incomplete order shows no stale date.
                            if (item.Status != StatusWorkOrder.Complete)
                                _SmartPropertyGrid.ShowProperty(pEnum, false);

                            pEnum = _SmartPropertyGrid.AppendManagedProperty(rootCategory, item.ID, "Priority", typeof(string), Enum.GetName(typeof(VELVATEC.Roadsoft.Sign.PCL.OM.PriorityWorkOrder), item.Priority), "");
                            pEnum.Property.Feel = _SmartPropertyGrid.GetRegisteredFeel("button");

                            pEnum = _SmartPropertyGrid.AppendManagedProperty(rootCategory, item.ID, "Assigned To", typeof(string), item.AssignedTo.ToString(), "");
                            pEnum.Property.Feel = _SmartPropertyGrid.GetRegisteredFeel("button");

                            pEnum = _SmartPropertyGrid.AppendManagedProperty(rootCategory, item.ID, "Authorized By", typeof(string), item.AuthorizedBy.ToString(), "");
                            pEnum.Property.Feel = _SmartPropertyGrid.GetRegisteredFeel("button");

                            pEnum = _SmartPropertyGrid.AppendManagedProperty(rootCategory, item.ID, "Short Desc.", typeof(string), item.DescriptionShort.ToString(), "");
                            pEnum.Property.Feel = _SmartPropertyGrid.GetRegisteredFeel("button");

                            pEnum = _SmartPropertyGrid.AppendManagedProperty(rootCategory, item.ID, "Work Details", typeof(string), item.Description.ToString(), "");
                            pEnum.Property.Feel = _SmartPropertyGrid.GetRegisteredFeel("button");

                            pEnum = _SmartPropertyGrid.AppendManagedProperty(rootCategory, item.ID, "Comments", typeof(string), item.Comments.ToString(), "");
                            pEnum.Property.Feel = _SmartPropertyGrid.GetRegisteredFeel("button");
                        }


                    // Append the Work Order Assets
                    foreach (WorkOrderAsset wAsset in item.WorkOrderAssets)
                    {
                        // A SignID of 0 marks an asset that applies to the support itself rather
                        // than to a sign.
                        if (wAsset.SignID == 0)//Support
                        { 
                            // The subcategory takes the sign ID as its Id, but its Activity
                            // property carries the work order ID, so its Edit button opens the
                            // whole work order.
                            PropertyEnumerator subCategory = _SmartPropertyGrid.AppendSubCategory(rootCategory, wAsset.SignID, "Support");
                            // WorkType must be an EnhancedLookupValue; any other type makes this
                            // cast throw.
                            PropertyEnumerator pEnum = _SmartPropertyGrid.AppendManagedProperty(subCategory, item.ID, "Activity",
                                                                                                typeof(string),
                                                                                                ((EnhancedLookupValue)wAsset.WorkType).Description,
                                                                                                "");
                            pEnum.Property.Feel = _SmartPropertyGrid.GetRegisteredFeel("button");
                            
                        }
                        else
                        {
                            PropertyEnumerator subCategory = _SmartPropertyGrid.AppendSubCategory(rootCategory, wAsset.SignID, "Sign : " + wAsset.MUTCD);
                            PropertyEnumerator pEnum = _SmartPropertyGrid.AppendManagedProperty(subCategory, item.ID, "Activity",
                                                                                                typeof(string),
                                                                                                ((EnhancedLookupValue)wAsset.WorkType).Description,
                                                                                                "");
                            pEnum.Property.Feel = _SmartPropertyGrid.GetRegisteredFeel("button");
                        }
                    }
                }
                // Sizes the label column to fit, then caps it. A ratio of 0.6 after adjustment is
                // reset to 0.4, while 0.45 is left as is.
                _SmartPropertyGrid.AdjustLabelColumn();

                // Don't use up too much screen real estate for the 
                // property label column if the label is short
                if (_SmartPropertyGrid.LabelColumnWidthRatio > .5)
                    _SmartPropertyGrid.LabelColumnWidthRatio = .4;
            }
            else
            {
                // A placeholder category so the grid is not blank when the support has no work
                // orders.
                rootCategory = _SmartPropertyGrid.AppendRootCategory(0, "No Work Orders Found");
            }
        }

        /// <summary>
        /// Shows the same placeholder as PopulateData's empty case without querying the database.
        /// It is used when there is no current sign or support.
        /// </summary>
        private void ClearSmartPropertyGrid()
        {
            _SmartPropertyGrid.Clear();
            _SmartPropertyGrid.AppendRootCategory(0, "No Work Orders Found");
        }

        /// <summary>
        /// A WorkOrderAsset contains a Support and or a Sign.
        /// This is a convenience method.
        /// </summary>
        /// <param name="workOrderID"></param>
        /// <returns></returns>
        public bool HasMultipleAssetsAssignedToIt(int workOrderID)
        {
            // Counts the distinct supports linked to the work order in SIGN_WOSuppSign. A null or
            // DBNull result counts as 0, so the method returns true only for two or more supports.
            int supportCount = 0;

            object scalar = DAL.Inline.GetScalar(CoreUtils.GlobalUserInfo.ConnectionInfo, "SELECT COUNT(DISTINCT SupportID) FROM SIGN_WOSuppSign WHERE WOItemID=@ID",
                                                                              "@ID", workOrderID);
            if (scalar != null && scalar != DBNull.Value)
                supportCount = Convert.ToInt32(scalar);

            return (supportCount > 1);
        }

        #region Private Helper Methods

        /// <summary>
        /// Returns true if the user has write permissions
        /// </summary>
        /// <returns></returns>
        private bool GetWritePermissions(bool showMessage)
        {
            // With showMessage false the check is silent. Every call in this form passes false.
            if (CoreUtils.GlobalUserInfo[RoadsoftModuleType.Sign] != ModulePermissions.Edit)
            {
                if (showMessage)
                    MessageBox.Show("You do not have write permissions for the Sign Layer", "Permission Denied.", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }
            else
                return true;
        }

        #endregion

        private void _EditLookupsButton_Click(object sender, EventArgs e)
        {
            // The lookups menu is not attached to the button; it opens at the mouse position
            // instead.
            _LookupsContextMenuStrip.Show(Cursor.Position);
        }

        #region Event Handlers

        /// <summary>
        /// Runs for any button-feel property. The property Id is the work order ID, and the work
        /// order is loaded for the current support.
        /// </summary>
        private void _SmartPropertyGrid_PropertyButtonClicked(object sender, PropertyButtonClickedEventArgs e)
        {
            // This will always be the support edit
            SupportDetails supportDetails = new SupportDetails(this._SignDataManager.CurrentSupport.ID);
            WorkOrder workOrder = WorkOrder.GetWorkOrder(e.PropertyEnum.Property.Id, _SignDataManager.CurrentSupport.ID);

            // Save the old WorkOrder Status for comparison on ActivityForm Close()
            StatusWorkOrder oldWOStatus = workOrder.Status;

            // Status is compared with the value saved before the dialog, so the maintenance and
            // inspection steps run only when this edit changes the status to Complete.
            using (ActivityForm form = new ActivityForm(ActivityFormLoad.WorkOrderEdit, supportDetails, workOrder))
            {
                // Update the Sign(s) if maintenance was performed and
                // the status is changed the Complete
                if (form.ShowDialog() == DialogResult.OK && form.WorkOrder.Status == StatusWorkOrder.Complete && oldWOStatus != StatusWorkOrder.Complete)
                {
                    // Refreshes maintenance after the work order form has saved and before the
                    // maintenance form opens, so the sign colour reflects the latest activity.
                    _SignDataManager.UpdateMaintenance(); // Needed to update the color using the latest maintenance activity... MUST be first but after changes are saved in the previous form!!

                    // The maintenance form receives the saved work order from the first form, not
                    // the copy loaded before editing.
                    using (ActivityForm form2 = new ActivityForm(ActivityFormLoad.MaintenanceAdd, supportDetails, form.WorkOrder))
                    {
                        form2.ShowDialog();

                        // Refreshes again whether the maintenance form was accepted or cancelled.
                        _SignDataManager.UpdateMaintenance(); // Needed to update the color after the maintenance has been performed.

                        // Active the inspection activity form
                        if (form2.DialogResult == DialogResult.OK)
                        {
                            // The inspection form uses the crew and activity date entered on the
                            // maintenance form, and opens only if that form returned OK.
                            using (ActivityForm form3 = new ActivityForm(ActivityFormLoad.InspectionAdd, supportDetails, form2.Crew, form2.ActivityDate))
                            {
                                form3.ShowDialog();
                                _SignDataManager.UpdateInspections();
                            }
                        }
                    }
                }
            }

            // Rebuilds the grid whatever the dialogs returned, so any changes that were saved are
            // shown.
            this.PopulateData(_SignDataManager.CurrentSupport.ID);
        }

        private void _SmartPropertyGrid_InPlaceCtrlVisible(object sender, VisualHint.SmartPropertyGrid.InPlaceCtrlVisibleEventArgs e)
        {
            // The button feel shows a PropInPlaceButton; other in-place controls keep their own
            // text.
            if (e.InPlaceCtrl is VisualHint.SmartPropertyGrid.PropInPlaceButton)
                (e.InPlaceCtrl as VisualHint.SmartPropertyGrid.PropInPlaceButton).ButtonText = "Edit";
        }

        private void _SignDataManager_SignSelectionChanged(object sender, EventArgs e)
        {
            // Sets a provisional state that the checks below may override. The order matters: null
            // check, then archive state, then permissions last, so a missing permission always
            // wins.
            if (!this._ReadOnly)
                _AddWorkOrderButton.Enabled = true;

            // Check for null signs
            if (_SignDataManager.CurrentSign == null || _SignDataManager.CurrentSupport == null)
            {
                // Without both a sign and a support there is nothing to show or add to, so the
                // method returns before PopulateData, which would dereference CurrentSupport.
                _AddWorkOrderButton.Enabled = false;
                this.ClearSmartPropertyGrid();
                return;
            }

            // Archived signs get a read-only view: the grid is disabled, but the list is still
            // filled.
            if (_SignDataManager.CurrentSign.ArchiveInd)
            {
                _AddWorkOrderButton.Enabled = false;
                _SmartPropertyGrid.Enabled = false;
            }
            else
            {
                _AddWorkOrderButton.Enabled = !this._ReadOnly;
                _SmartPropertyGrid.Enabled = true;
            }
            // Re-checks on every selection change, so a user without edit rights never gets the
            // grid or add button enabled by the branches above.
            if (!GetWritePermissions(false))
            {
                _SmartPropertyGrid.Enabled = false;
                _AddWorkOrderButton.Enabled = false;
            }

            this.PopulateData(_SignDataManager.CurrentSupport.ID);
        }

        /// <summary>
        /// Mirrors the edit flow, but needs no saved status because a new order cannot already have
        /// been Complete. Maintenance is not refreshed before the maintenance form opens.
        /// </summary>
        private void _AddWorkOrderButton_Click(object sender, EventArgs e)
        {
            // Work orders are added for the Support ID only
            SupportDetails supportDetails = new SupportDetails(this._SignDataManager.CurrentSupport.ID);
            // Created from the support details only; the new WorkOrder is read from form.WorkOrder
            // afterwards.
            using (ActivityForm form = new ActivityForm(ActivityFormLoad.WorkOrderAdd, supportDetails))
            {
                // Update the Sign if maintenance was performed and
                // the status is changed the Complete
                if (form.ShowDialog() == DialogResult.OK && form.WorkOrder.Status == StatusWorkOrder.Complete)
                {
                    using (ActivityForm form2 = new ActivityForm(ActivityFormLoad.MaintenanceAdd, supportDetails, form.WorkOrder))
                    {
                        form2.ShowDialog();
                        // Refreshes maintenance whether the maintenance form was accepted or
                        // cancelled.
                        _SignDataManager.UpdateMaintenance();

                        // Activate the inspection activity form
                        if (form2.DialogResult == DialogResult.OK)
                        {
                            using (ActivityForm form3 = new ActivityForm(ActivityFormLoad.InspectionAdd, supportDetails, form2.Crew, form2.ActivityDate))
                            {
                                form3.ShowDialog();
                                _SignDataManager.UpdateInspections();
                            }
                        }
                    }
                }
            }

            // Rebuilds the grid even after a cancel, which costs only a query.
            this.PopulateData(_SignDataManager.CurrentSupport.ID);
        }

        private void _SmartPropertyGrid_HyperLinkPropertyClicked(object sender, VisualHint.SmartPropertyGrid.PropertyHyperLinkClickedEventArgs e)
        {
            // Every hyperlink added in PopulateData gets a Tag, so ToString here has a value to
            // read.
            string tag = e.PropertyEnum.Property.Tag.ToString();

            switch (tag)
            {
                case "Delete":
                    // Nothing is deleted unless the user confirms. A No in either prompt returns
                    // before any database call.
                    if (MessageBox.Show("Delete Work Order?", "Delete", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes)
                    {
                        int workOrderID = e.PropertyEnum.Property.Id;

                        // For an order shared by several supports, only this support's assets are
                        // removed after a second confirmation; the work order itself survives, as
                        // the remaining-count check below shows.
                        if (this.HasMultipleAssetsAssignedToIt(workOrderID))
                        {
                            if (MessageBox.Show("This Work Order consists of multiple supports/signs.  To delete this work order and all the assets applied to it you must use the Work Order Control form.\n\nYou can remove THIS support/sign(s) from the existing work order.  Are you sure you want to delete it?",
                                                    "Delete",
                                                    MessageBoxButtons.YesNo,
                                                    MessageBoxIcon.Warning) == DialogResult.No)
                                return;
                        }

                        // The cast requires the global connection info to be a
                        // SqlServerConnectionInfo; any other type throws InvalidCastException
                        // before any change is made.
                        using (SqlConnection cn = new SqlConnection(((SqlServerConnectionInfo)CoreUtils.GlobalUserInfo.ConnectionInfo).ADONETConnectionString))
                        {
                            cn.Open();

                            // Delete the WorkOrderAssets
                            using (SqlCommand cmd = cn.CreateCommand())
                            {
                                // Removes only the asset rows that link this work order to the
                                // current support.
                                cmd.CommandType = CommandType.StoredProcedure;
                                cmd.CommandText = "SIGN_DeleteWorkOrderAssets";
                                cmd.Parameters.Add("@WOItemID", DbType.Int32).Value = workOrderID;
                                cmd.Parameters.Add("@SupportID", DbType.Int32).Value = _SignDataManager.CurrentSupport.ID;
                                cmd.ExecuteNonQuery();
                            }

                            // Delete the WorkOrder if all the WorkOrderAssets have
                            // been purged.  The multi-asset workorder delete
                            // should have already been caught at this point.
                            object remaining = DAL.Inline.GetScalar(CoreUtils.GlobalUserInfo.ConnectionInfo, "SELECT COUNT(DISTINCT SupportID) FROM SIGN_WOSuppSign WHERE WOItemID=@ID",
                                                                              "@ID", workOrderID);
                            // Deletes the work order only when no supports remain linked to it.
                            // Example: an order linked to supports 10 and 12 and deleted from 10
                            // leaves a count of 1, so the order is kept.
                            if (remaining == null || remaining == DBNull.Value || Convert.ToInt32(remaining) == 0)
                            {
                                using (SqlCommand cmd = cn.CreateCommand())
                                {
                                    cmd.CommandType = CommandType.StoredProcedure;
                                    cmd.CommandText = "SIGN_DeleteWorkOrder";
                                    cmd.Parameters.Add("@ID", DbType.Int32).Value = workOrderID;
                                    cmd.ExecuteNonQuery();
                                }
                            }

                            cn.Close();
                        }
                        // Rebuilds the grid only after a confirmed delete.
                        this.PopulateData(_SignDataManager.CurrentSupport.ID);
                    }
                    break;

                case "Print":
                    // Printing is not done here; the work order ID is passed to whoever subscribed
                    // to PrintWorkOrderRequested.
                    OnPrintWorkOrderRequested(e.PropertyEnum.Property.Id);
                    break;
            }
        }

        #endregion

        private void _SmartPropertyGrid_MouseEnter(object sender, EventArgs e)
        {
            // Label width is recalculated on mouse entry, in case a resize has changed the space
            // available since the last rebuild.
            _SmartPropertyGrid.AdjustLabelColumn();
        }

        private void WorkOrderListForm_MouseEnter(object sender, EventArgs e)
        {
            _SmartPropertyGrid.AdjustLabelColumn();
        }

        private void _WorkTypesToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                // The editor receives the user's Sign module permission. The lookup is refreshed
                // after the dialog closes so the edits are picked up.
                EnhancedLookupTableEditForm.ShowDialogSingleModule(Lookups.Instance().ModuleType, Lookups.WorkTypeLookup, CoreUtils.GlobalUserInfo[RoadsoftModuleType.Sign]);
                Lookups.WorkTypeLookup.Refresh();
            }
            catch (Exception ex)
            {
                // Any failure in the lookup editor is reported to the user instead of ending the
                // application.
                CommonUtils.DisplayException(ex, this);
            }
        }

        #region IDisposable Implementation

        protected override void Dispose(bool disposing)
        {
            // The grid handlers are removed whether or not disposing is true, before the grid
            // itself is released.
            _SmartPropertyGrid.InPlaceCtrlVisible -= _SmartPropertyGrid_InPlaceCtrlVisible;
            _SmartPropertyGrid.PropertyButtonClicked -= _SmartPropertyGrid_PropertyButtonClicked;
            if (disposing)
            {
                if (components != null)
                    components.Dispose();

                try
                {
                    
                    // Removing a newly created delegate works because delegates for the same
                    // target and method compare equal.
                    if (_SignDataManager != null)
                        _SignDataManager.SignSelectionChanged -= new EventHandler(_SignDataManager_SignSelectionChanged);
                }
                catch (Exception ex)
                {
                    // There's not much that can be done at this point... but swallow
                    // the exceptino and log it.
                    Trace.WriteLine("Swallowed exception (" + ex.GetType().Name + ") Unhooking SignDataManager.SignSelectionChanged: " + ex.ToString(), typeof(WorkOrderListForm).Name);
                }
            }

            // Must run last so the base form disposes after the handlers are detached.
            base.Dispose(disposing);
        }

        #endregion
    }
}
