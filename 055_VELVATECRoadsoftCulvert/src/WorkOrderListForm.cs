/*
 * Shows the work orders of the currently selected culvert in a property grid, one root category
 * per work order. Each category holds Print and Delete links and field rows whose in-place Edit
 * button opens the activity dialog. The DataManager setter hooks the culvert selection event,
 * which resets and repopulates the grid. The add, edit and delete handlers each rebuild the grid
 * afterwards by calling PopulateData with the current culvert's ID. Printing is forwarded through
 * PrintWorkOrderRequested with the work order ID. Read/write permission on the Culvert module
 * decides whether the buttons and grid are enabled.
 */
#region Using directives

using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;

using DALRINOR.Entity.Storage.TSQL;
using DALRINOR.Roadsoft.Shared.PCL;
using DALRINOR.Common.Extensions.PCL;
using DALRINOR.Common.PCL;
using DALRINOR.Common.Utils;
using DALRINOR.Common.DB.PCL;
using DALRINOR.SmartPropertyGrid;

using VELVATEC.Common.DB;
using VELVATEC.Roadsoft.Core;
using VELVATEC.Roadsoft.Shared;
using VELVATEC.Roadsoft.Shared.Features.Look;
using VELVATEC.Roadsoft.Shared.Forms;

using VELVATEC.Roadsoft.Culvert.OM.PCL;

using VisualHint.SmartPropertyGrid;
using PropertyGrid = VisualHint.SmartPropertyGrid.PropertyGrid;
 #endregion


namespace VELVATEC.Roadsoft.Culvert
{
    partial class WorkOrderListForm : RSLDCBaseDockableForm
    {
        /// <summary>
        /// Holds the current culvert selection. Assign it only through DataManager so the selection
        /// handler is hooked and unhooked together.
        /// </summary>
        private CulvertDataManager _CulvertDataManager;
        private ViewManager _ViewManager = null;
        /// <summary>
        /// True when the user has ReadWrite permission on the Culvert module. It is computed once
        /// in the constructor and reused on every selection change.
        /// </summary>
        private bool _ModuleReadWrite;

        /// <summary>
        /// Raised with a work order ID when its Print link is clicked; this form does no printing
        /// itself.
        /// </summary>
        public event PrintWorkOrderRequestedEventHandler PrintWorkOrderRequested;
        /// <summary>
        /// With no subscribers the click is silently dropped.
        /// </summary>
        private void OnPrintWorkOrderRequested(int workOrderID)
        {
            if (PrintWorkOrderRequested != null)
                PrintWorkOrderRequested(workOrderID);
        }

        #region Properties
        /// <summary>
        /// Swapping managers moves the CulvertSelectionChanged subscription from the old instance
        /// to the new one, so the form listens to at most one manager. Assigning the instance
        /// already held, including null again, does nothing.
        /// </summary>
        private CulvertDataManager DataManager
        {
            get
            {
                return _CulvertDataManager;
            }
            set
            {
                if (_CulvertDataManager != value)
                {
                    if (_CulvertDataManager != null)
                    {
                        _CulvertDataManager.CulvertSelectionChanged -= new EventHandler(_CulvertDataManager_CulvertSelectionChanged);
                    }
                    _CulvertDataManager = value;
                    if (_CulvertDataManager != null)
                    {
                        _CulvertDataManager.CulvertSelectionChanged += new EventHandler(_CulvertDataManager_CulvertSelectionChanged);
                    }
                }
            }
        }

        #endregion

        #region Constructor
        public WorkOrderListForm(CulvertDataManager culvertDataManager, ViewManager viewManager)
        {

            if (viewManager == null)
            {
                throw new ArgumentNullException("viewManager");
            }

            // The controls must exist before the images, grid style, handlers and data below are
            // applied to them.
            InitializeComponent();

            _AddWorkOrderButton.Image = (Image)global::VELVATEC.Roadsoft.Shared.Properties.Resources.add;
            _EditLookupsButton.Image = (Image)global::VELVATEC.Roadsoft.Culvert.Properties.Resources.widget_down; 

            DataManager = culvertDataManager;
            _ViewManager = viewManager;

            _SmartPropertyGrid.SetStyle(SmartPropertyGridExtensions.DALRINORPropertyGridStyle.EditableWithoutComments);

            // Rows added by PopulateData use the button feel; these two handlers label that button
            // and respond when it is pressed.
            _SmartPropertyGrid.InPlaceCtrlVisible += new PropertyGrid.InPlaceCtrlVisibleEventHandler(_SmartPropertyGrid_InPlaceCtrlVisible);
            _SmartPropertyGrid.PropertyButtonClicked += new PropertyGrid.PropertyButtonClickedEventHandler(_SmartPropertyGrid_PropertyButtonClicked);

            _SmartPropertyGrid.SetStyle(SmartPropertyGridExtensions.DALRINORPropertyGridStyle.EditableWithoutComments);

            // Fills the grid for whichever culvert is current when the form opens.
            PopulateData(((CulvertLocation)_CulvertDataManager.CurrentCulvertData).ID);

            // A read-only user still sees the work orders, but the add button, lookups button and
            // grid are disabled.
            _ModuleReadWrite = (CoreUtils.GlobalUserInfo[RoadsoftModuleType.Culvert] == ModulePermissions.ReadWrite);
       

            _EditLookupsButton.Enabled = _ModuleReadWrite;
            _AddWorkOrderButton.Enabled = _ModuleReadWrite;
            _SmartPropertyGrid.Enabled  = _ModuleReadWrite;
            
        } 
        #endregion

        private void _EditLookupsButton_Click(object sender, EventArgs e)
        {
            // Opens the lookup menu at the mouse pointer rather than anchored to the button.
            _LookupsContextMenuStrip.Show(Cursor.Position);
        }

        /// <summary>
        /// Property.Id is the work order ID that PopulateData gives every row of that work order,
        /// so any row's Edit button opens the same work order. The grid is rebuilt after the dialog
        /// closes, whatever its result.
        /// </summary>
        void _SmartPropertyGrid_PropertyButtonClicked(object sender, PropertyButtonClickedEventArgs e)
        {

            try
            {
                using (ActivityForm f = new ActivityForm(ActivityFormLoad.WorkOrderEdit, _CulvertDataManager.CurrentCulvertData, e.PropertyEnum.Property.Id))
                {
                    f.ShowDialog(this);
                }
                PopulateData(((CulvertLocation)_CulvertDataManager.CurrentCulvertData).ID);
            }
            catch (Exception ex)
            {
                ex.DisplayException(this);
            }

            
        }

        /// <summary>
        /// Relabels the in-place button of button-feel rows as "Edit". Other in-place controls are
        /// left unchanged.
        /// </summary>
        void _SmartPropertyGrid_InPlaceCtrlVisible(object sender, InPlaceCtrlVisibleEventArgs e)
        {
            try
            {
                if (e.InPlaceCtrl is PropInPlaceButton)
                {
                    (e.InPlaceCtrl as PropInPlaceButton).ButtonText = "Edit";
                }
            }
            catch (Exception ex)
            {
                ex.DisplayException(this);
            }
        }

        /// <summary>
        /// The grid is first reset to a placeholder and refilled only when a culvert is selected.
        /// With no selection the placeholder stays and Add is disabled.
        /// </summary>
        void _CulvertDataManager_CulvertSelectionChanged(object sender, EventArgs e)
        {
            ClearSmartPropertyGrid();
            _AddWorkOrderButton.Enabled = (_CulvertDataManager.CurrentCulvertData != null) && _ModuleReadWrite;
            if (_CulvertDataManager.CurrentCulvertData != null)
            {
                PopulateData(((CulvertLocation)_CulvertDataManager.CurrentCulvertData).ID);
            }

        }

        /// <summary>
        /// Does nothing without a current culvert. Otherwise it opens the add dialog for that
        /// culvert and rebuilds the grid once the dialog closes, even if it was cancelled.
        /// </summary>
        private void _AddWorkOrderButton_Click(object sender, EventArgs e)
        {

            try
            {
                if (_CulvertDataManager.CurrentCulvertData == null)
                {
                    return;
                }

                
                    using (ActivityForm f = new ActivityForm(ActivityFormLoad.WorkOrderAdd, _CulvertDataManager.CurrentCulvertData))
                    {
                        f.ShowDialog(this);
                    }
                 PopulateData(((CulvertLocation)_CulvertDataManager.CurrentCulvertData).ID);
            }
            catch (Exception ex)
            {
                ex.DisplayException(this);
            }

          }

        /// <summary>
        /// The Tag set in PopulateData selects the action, either Delete or Print; any other tag is
        /// ignored.
        /// </summary>
        private void _SmartPropertyGrid_HyperLinkPropertyClicked(object sender, PropertyHyperLinkClickedEventArgs e)
        {
            try
            {

                string tag = e.PropertyEnum.Property.Tag.ToString();
                switch (tag)
                {
                    case "Delete":
                        {
                            if (MessageBox.Show("Delete Work Order?", "Delete", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes)
                            {
                                // Property.Id carries the work order ID set in PopulateData.
                                int id = e.PropertyEnum.Property.Id;
                                // A work order linked to more than one culvert gets a second
                                // prompt, and answering No stops before anything reaches the
                                // database.
                                if (this.HasMultipleAssetsAssignedToIt(id))
                                {
                                    if( MessageBox.Show("Work order is applied to multiple culverts.  To delete this work order and all the assets applied to it you must use the Work Order Control form.\n\n" +
                                                                "You can remove THIS culvert from the existing work order.  Are you sure you want to delete it?", "Delete", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.No)
                                    {
                                        return;
                                    }
                                }

                                using (SqlConnection cn = new SqlConnection(((SqlServerConnectionInfo)CoreUtils.GlobalUserInfo.ConnectionInfo).ADONETConnectionString))
                                {
                                    cn.Open();
                                    using (SqlCommand cmd = cn.CreateCommand())
                                    {
                                        cmd.CommandType = CommandType.StoredProcedure;
                                        cmd.CommandText = "CulvertWorkOrder_Delete";
                                        // Both the work order ID and the current culvert's ID go
                                        // to the stored procedure, which decides in the database
                                        // what is removed.
                                        cmd.Parameters.Add("@ID", DbType.Int32).Value = id;
                                        cmd.Parameters.Add("@CulvertID", DbType.Int32).Value = ((CulvertLocation)_CulvertDataManager.CurrentCulvertData).ID;
                                        cmd.ExecuteNonQuery();
                                    }
                                    cn.Close();
                                }
                                  // Rebuilds the grid only after a confirmed delete; answering No
                                  // to the first prompt leaves the grid as it was.
                                  PopulateData(((CulvertLocation)_CulvertDataManager.CurrentCulvertData).ID);
                            }
                        }
                        break;

                    case "Print":
                        {
                            // Forwards the work order ID to subscribers of
                            // PrintWorkOrderRequested.
                            OnPrintWorkOrderRequested(e.PropertyEnum.Property.Id);
                        }
                        break;
                    
                    default:break;
                }
  

            }
            catch (Exception ex)
            {
                ex.DisplayException();
            }

        }

       /// <summary>
       /// Both the grid and the form refit the label column on mouse entry, so the column width
       /// follows the labels currently shown.
       /// </summary>
       private void _SmartPropertyGrid_MouseEnter(object sender, EventArgs e)
        {
            _SmartPropertyGrid.AdjustLabelColumn();
        }

        private void WorkOrderListForm_MouseEnter(object sender, EventArgs e)
        {
            _SmartPropertyGrid.AdjustLabelColumn();
        }

        private void _ActivityToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                // Edits the activity lookup under the user's Culvert permission, then refreshes
                // it. Activity rows built by later PopulateData calls use the refreshed list; rows
                // already shown keep their values until the grid is rebuilt.
                EnhancedLookupTableEditForm.ShowDialogSingleModule(Lookups.Instance().ModuleType, Lookups.ActivityLookup, CoreUtils.GlobalUserInfo[DALRINOR.Roadsoft.Shared.PCL.RoadsoftModuleType.Culvert]);
                Lookups.ActivityLookup.Refresh();
            }
            catch (Exception ex)
            {
                ex.DisplayException(this);
            }
        }

        /// <summary>
        /// supportID is the current culvert location's ID at every call here. Each work order
        /// becomes a root category titled with its entry date and user work order ID, and every row
        /// in it carries that work order's ID.
        /// </summary>
        void PopulateData(int supportID)
        {
            _SmartPropertyGrid.Clear();

            IList<WorkOrder> workOrderList = WorkOrder.GetWorkOrders(supportID);

            // Starting from -1, a category is added only when the ID differs from the previous
            // entry's. For example, IDs 5,5,7 give two categories, while 5,7,5 give three.
            int last_work_order_id = -1;
            PropertyEnumerator pe = null;
            

            if (workOrderList.Count != 0)
            {
                foreach (WorkOrder w in workOrderList)
                {
                    if (last_work_order_id != w.ID)
                    {
                        pe = _SmartPropertyGrid.AppendRootCategory(0, w.DateEntered.ToShortDateString() + " - ID: " + w.UserWorkOrderID);
                        last_work_order_id = w.ID;
                        PropertyEnumerator pe1 = _SmartPropertyGrid.AppendHyperLinkProperty(pe, w.ID, "Print Work Order...", "");
                        pe1.Property.Tag = "Print";
                        PropertyEnumerator pe3 = _SmartPropertyGrid.AppendHyperLinkProperty(pe, w.ID, "Delete Work Order...", "");
                        pe3.Property.Tag = "Delete";

                        //manages the drop down menue for Activity 
                        PropertyEnumerator pe4 = _SmartPropertyGrid.AppendManagedProperty(pe, w.ID, "Activity", typeof(string), ((EnhancedLookupValue)w.Activity).Description, "",
                            new PropertyValueDisplayedAsAttribute(false, Lookups.ActivityLookup.ToArray()));
                        // The button feel gives the row its in-place Edit button, so values are
                        // changed through the activity dialog rather than typed into the grid.
                        pe4.Property.Feel = _SmartPropertyGrid.GetRegisteredFeel("button");

                        // Status and Priority appear as the names of their enum values.
                        pe4 = _SmartPropertyGrid.AppendManagedProperty(pe, w.ID, "Status", typeof(string), Enum.GetName(typeof(StatusWorkOrder), w.Status), "");
                        pe4.Property.Feel = _SmartPropertyGrid.GetRegisteredFeel("button");

                        pe4 = _SmartPropertyGrid.AppendManagedProperty(pe, w.ID, "Completion Date", typeof(string), w.DateCompleted.ToShortDateString(), "");
                        pe4.Property.Feel = _SmartPropertyGrid.GetRegisteredFeel("button");
                        
                        // Completion Date is added for every work order but hidden unless the
                        // status is Completed.
                        if (w.Status != StatusWorkOrder.Completed)
                            _SmartPropertyGrid.ShowProperty(pe4, false);
                        
                        pe4 = _SmartPropertyGrid.AppendManagedProperty(pe, w.ID, "Priority", typeof(string), Enum.GetName(typeof(PriorityWorkOrder), w.Priority), "");
                        pe4.Property.Feel = _SmartPropertyGrid.GetRegisteredFeel("button");
                        pe4 = _SmartPropertyGrid.AppendManagedProperty(pe, w.ID, "Assigned To", typeof(string), w.AssignedTo, "");
                        pe4.Property.Feel = _SmartPropertyGrid.GetRegisteredFeel("button");
                        pe4 = _SmartPropertyGrid.AppendManagedProperty(pe, w.ID, "Authorized By", typeof(string), w.AuthorizedBy.ToString(), "");
                        pe4.Property.Feel = _SmartPropertyGrid.GetRegisteredFeel("button");
                        pe4 = _SmartPropertyGrid.AppendManagedProperty(pe, w.ID, "Short Desc.", typeof(string), w.DescriptionShort.ToString(), "");
                        pe4.Property.Feel = _SmartPropertyGrid.GetRegisteredFeel("button");
                        pe4 = _SmartPropertyGrid.AppendManagedProperty(pe, w.ID, "Work Details", typeof(string), w.Description.ToString(), "");
                        // Work Details and Comments use a multiline look three rows high.
                        pe4.Property.Look = new PropertyMultilineEditLook();
                        pe4.Property.HeightMultiplier = 3;
                        pe4.Property.Feel = _SmartPropertyGrid.GetRegisteredFeel("button");
                   
                        pe4 = _SmartPropertyGrid.AppendManagedProperty(pe, w.ID, "Comments", typeof(string), w.Comments.ToString(),"");
                        pe4.Property.Look = new PropertyMultilineEditLook();
                        pe4.Property.HeightMultiplier = 3;
                        pe4.Property.Feel = _SmartPropertyGrid.GetRegisteredFeel("button");
                    }
                }
                // Runs once after all categories exist. A label column wider than half the grid is
                // cut back to 40%; for example, a fitted ratio of 0.6 becomes 0.4, while 0.45 is
                // kept.
                _SmartPropertyGrid.AdjustLabelColumn();
                if (_SmartPropertyGrid.LabelColumnWidthRatio > 0.5)
                {
                    _SmartPropertyGrid.LabelColumnWidthRatio = 0.4;
                }

            }
            else
            {
                // An empty list shows a placeholder category instead of a blank grid.
                pe = _SmartPropertyGrid.AppendRootCategory(0, "No work orders entered");
               
            }
        }

        /// <summary>
        /// Placeholder shown while a selection change is handled; its text differs from the
        /// empty-list text in PopulateData.
        /// </summary>
        private void ClearSmartPropertyGrid()
        {
            _SmartPropertyGrid.Clear();
            _SmartPropertyGrid.AppendRootCategory(0, "No Work Orders Found");
        }


        /// <summary>
        /// Counts the distinct culverts linked to the work order in CULV_WOCulv, treating null or
        /// DBNull as zero. It returns true only for two or more; for example, a count of 1 gives
        /// false.
        /// </summary>
        public bool HasMultipleAssetsAssignedToIt(int workOrderID)
        {
            object count = VELVATEC.Common.DB.DALUtils.Inline.GetScalar(CoreUtils.GlobalUserInfo.ConnectionInfo, "SELECT COUNT(DISTINCT CulvertID) FROM CULV_WOCulv WHERE WOItemID=@ID", "@ID", workOrderID);
            int i = (((count == null) || (count == System.DBNull.Value)) ? 0 : System.Convert.ToInt32(count));
            return (i > 1);    
        }


        #region Overrides

        /// <summary>
        /// Setting DataManager to null unhooks the selection handler so the manager stops calling
        /// into a disposed form. A failure there is traced and swallowed, so base.Dispose is still
        /// reached.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                    components.Dispose();

                try { if (_CulvertDataManager != null) { DataManager = null; } }
                catch (Exception e)
                {
                    Trace.WriteLine("Swallowed exception (" + e.GetType().Name + ") Unhooking _CulvertDataManager events: " + e.ToString(), typeof(WorkOrderListForm).Name);
                }// don't crash the GUI updating

            }
            base.Dispose(disposing);
        }



        #endregion

    }
}
