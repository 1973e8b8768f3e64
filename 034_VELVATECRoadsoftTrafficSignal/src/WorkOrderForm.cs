/*
 * Shows the work orders of the traffic signal location selected in a TrafficSignalDataManager as a
 * property grid, with one root category per work order followed by a category for the assets and
 * activities it applies to. The constructor hooks grid and manager events, applies the module
 * permission and read-only rules to the controls, then fills the grid for the current location.
 * PopulateData always clears and rebuilds the whole grid, and the add, edit, delete and
 * selection-change paths each finish by calling it again. Printing happens elsewhere: the Print
 * link only raises PrintWorkOrderRequested with the work order ID for whoever subscribes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using VELVATEC.Roadsoft.Core;
using VELVATEC.Roadsoft.TrafficSignal.OM;
using VELVATEC.Roadsoft.Shared;
using VisualHint.SmartPropertyGrid;
using PropertyGrid = VisualHint.SmartPropertyGrid.PropertyGrid;
using System.Data.Common;

using DALRINOR.Roadsoft.Shared.PCL;
using DALRINOR.SmartPropertyGrid;
using DALRINOR.Common.Utils;
using DALRINOR.Common.Extensions.PCL;
using DALRINOR.Common.DB.PCL;

namespace VELVATEC.Roadsoft.TrafficSignal
{
   internal partial class WorkOrderForm : RSLDCBaseDockableForm
   {
      #region Constants
      /// <summary>
      /// Help texts passed as the comment argument when PopulateData builds each grid row, so one
      /// text describes the same field in every work order.
      /// </summary>
      internal const string WO_1 = "Agency provided identification name/number for this work order";
      internal const string WO_2 = "Date of work order creation";
      internal const string WO_3 = "Current work order status";
      internal const string WO_4 = "Date of work order completion";
      internal const string WO_5 = "Action necessary to complete this work order (Example:  Continuity Testing, " +
                                   "Components Testing, etc.)";
      internal const string WO_6 = "Why this work order is necessary (Example:  Required Testing, Vandalism, " +
                                   "Accident Damage, etc.)";
      internal const string WO_7 = "Level of importance of this work order";
      internal const string WO_8 = "Person(s) or department authorizing this work order";
      internal const string WO_9 = "Person or crew assigned to conplete this work order";
      internal const string WO_10 = "Details relevant to successfully completing this work order";
      internal const string WO_11 = "Worker provided information regarding the work performed";
      #endregion

      #region Event Handling
      #region Work Order Printing Requested Implementation
      ///<summary>Event that is raised when a work order has to be printed.</summary>
      public event PrintWorkOrderRequestedEventHandler PrintWorkOrderRequested;

      ///<summary>Raises the <see cref="WorkOrderForm.PrintWorkOrderRequested"/> event.</summary>
      private void OnPrintWorkOrderRequested(int workOrderID)
      {
         // With no subscriber the event field is null and invoking it would throw, so a print
         // request with no listener is silently dropped.
         if (PrintWorkOrderRequested != null)
         {
            PrintWorkOrderRequested(workOrderID);
         }
      }
#endregion Work Order Printing Requested Implementation
      #endregion Event Handling

      #region Member Variables
      /// <summary>
      /// Supplies the current signal and location; its selection event is subscribed in the
      /// constructor and unsubscribed in Dispose so a disposed form stops receiving changes.
      /// </summary>
      private TrafficSignalDataManager _TrafficSignalDataManager;
      private ViewManager _ViewManager;
      /// <summary>
      /// In this class read-only mode only disables the add button; grid editing and deleting
      /// depend on the module permission alone.
      /// </summary>
      private bool _ReadOnly;
      #endregion Member Variables

      #region Constructors
      public WorkOrderForm(TrafficSignalDataManager signalDataManager,
                           ViewManager viewManager,
                           bool readOnly)
      {
         // Must run first, because the lines below set images and handlers on controls it creates.
         InitializeComponent();

         _AddWorkOrderButton.Image = VELVATEC.Roadsoft.Shared.Properties.Resources.add;
         _EditLookupsButton.Image = Properties.Resources.widget_down;

         _SmartPropertyGrid.SetStyle(SmartPropertyGridExtensions.DALRINORPropertyGridStyle.EditableWithoutComments);

         _TrafficSignalDataManager = signalDataManager;
         _ViewManager = viewManager;
         _ReadOnly = readOnly;

         // These two grid events are wired here rather than in InitializeComponent, where the
         // hyperlink and mouse handlers are wired.
         _SmartPropertyGrid.InPlaceCtrlVisible += new PropertyGrid.InPlaceCtrlVisibleEventHandler(_SmartPropertyGrid_InPlaceCtrlVisible);
         _SmartPropertyGrid.PropertyButtonClicked += new PropertyGrid.PropertyButtonClickedEventHandler(_SmartPropertyGrid_PropertyButtonClicked);

         _TrafficSignalDataManager.TrafficSignalSelectionChanged += new TrafficSignalDataManager.CurrentTrafficSignalChangedEventHandler(_TrafficSignalDataManager_TrafficSignalSelectionChanged);

         // Without full access the lookup button, the whole grid and the add button are disabled;
         // nothing in this class re-enables the grid, while the add button is recomputed on each
         // selection change.
         if (CoreUtils.GlobalUserInfo[DALRINOR.Roadsoft.Shared.PCL.RoadsoftModuleType.TrafficSignal] != ModulePermissions.FullAccess)
         {
            _EditLookupsButton.Enabled = false;
            _SmartPropertyGrid.Enabled = false;
            _AddWorkOrderButton.Enabled = false;
         }

         if (_ReadOnly == true)
         {
            _AddWorkOrderButton.Enabled = false;
         }

         // Reads CurrentLocation without a null check, so the form must be created while a
         // location is selected, unlike the selection handler, which tolerates none.
         PopulateData(_TrafficSignalDataManager.CurrentLocation.LocationID);
      }
      #endregion Constructors

      #region Event Handling Methods
      private void _ActivityToolStripMenuItem_Click(object sender, EventArgs e)
      {
         try
         {
            // Opens the modal lookup editor for the activity lookup with the user's traffic signal
            // permission.
            VELVATEC.Roadsoft.Shared.Forms.EnhancedLookupTableEditForm.ShowDialogSingleModule(
               VELVATEC.Roadsoft.TrafficSignal.OM.Lookups.Instance().ModuleType,
               VELVATEC.Roadsoft.TrafficSignal.OM.Lookups.ActivityLookup,
               CoreUtils.GlobalUserInfo[RoadsoftModuleType.TrafficSignal] );

            // Reloads the lookup so later grid rebuilds list new or changed activities; rows
            // already shown keep their old choice list until the next PopulateData.
            VELVATEC.Roadsoft.TrafficSignal.OM.Lookups.ActivityLookup.Refresh();
         }
         catch (Exception ex)
         {
            CommonUtils.DisplayException(ex, this);
         }
      }

      private void _AddWorkOrderButton_Click(object sender, EventArgs e)
      {
         try
         {
            // Without a selected signal there is nothing to attach a work order to, so the click
            // does nothing.
            if (_TrafficSignalDataManager.CurrentTrafficSignalData == null)
            {
               return;
            }

            // The using block disposes the dialog after it closes; the grid is rebuilt afterwards
            // whatever the dialog result was.
            using (ActivityForm frm = new ActivityForm(ActivityFormLoad.WorkOrderAdd,
                                                    _TrafficSignalDataManager.CurrentTrafficSignalData))
            {
               frm.ShowDialog(this);
            }

            PopulateData(_TrafficSignalDataManager.CurrentTrafficSignalData.LocationID);
         }
         catch (Exception ex)
         {
            CommonUtils.DisplayException(ex, this);
         }
      }

      private void _EditLookupsButton_Click(object sender, EventArgs e)
      {
         // Opens the lookups menu at the mouse's screen position rather than anchoring it to the
         // button.
         _LookupsContextMenuStrip.Show(System.Windows.Forms.Cursor.Position);
      }

      private void _SmartPropertyGrid_HyperLinkPropertyClicked(object sender, PropertyHyperLinkClickedEventArgs e)
      {
         try
         {
            // Tags are set only on the hyperlink rows built in PopulateData; any other tag matches
            // no case and is ignored, and a null tag throws into the outer catch.
            switch (e.PropertyEnum.Property.Tag.ToString())
            {
               case "Delete":  //Delete entire work order
                  if (MessageBox.Show("Delete Work Order?", "Delete",
                  MessageBoxButtons.YesNo, MessageBoxIcon.Warning) !=
                  DialogResult.Yes)
                  {
                     break;
                  }

                  // Every row of a work order is created with wo.ID as its id, so this is the
                  // database ID of the work order.
                  int id = e.PropertyEnum.Property.Id;

                  // The second prompt appears whenever the distinct SignalID count is not exactly
                  // one, including zero rows; for rows with SignalID 5, 5 and 8 the count is 2, so
                  // the user is asked again.
                  if (HasMultipleAssetsAssignedToIt(id) == true)
                  {
                     if (MessageBox.Show("This Work Order consists of multiple signals.\n\nAre you sure you want to delete it?",
                        "Delete", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.No)
                     {
                        // Returning here has the same effect as breaking, since nothing follows
                        // the switch.
                        return;
                     }
                  }

                  using (DbConnection conn = VELVATEC.Roadsoft.TrafficSignal.OM.DAL.OMDAL.ConnectionProvider.CreateConnection(true))
                  {
                     conn.Open();

                     try
                     {
                        // The stored procedure receives both the work order ID and the current
                        // location ID.
                        VELVATEC.Common.DB.DALUtils.Procs.ExecuteNonQuery(conn,
                         "SIGNAL_WorkOrder_Delete",
                         "@ID", id ,
                         "@LocationID", _TrafficSignalDataManager.CurrentTrafficSignalData.LocationID);
                     }
                     catch (Exception ex)
                     {
                        // The wrapped exception escapes the using block, which still disposes the
                        // connection, and the outer catch displays it; the Close and the grid
                        // rebuild are skipped.
                        throw new TrafficSignalOMException("Failed deleting traffic signal work order from the database.", ex);
                     }
                     conn.Close();
                  }

                  // Rebuilds so the deleted work order's categories disappear.
                  PopulateData(_TrafficSignalDataManager.CurrentTrafficSignalData.LocationID);

                  break;

               case "Print":  //Print entire work order
                  // Passes the work order's database ID taken from the clicked link row.
                  OnPrintWorkOrderRequested(e.PropertyEnum.Property.Id);
                  break;
            };
         }
         catch (Exception ex)
         {
            CommonUtils.DisplayException(ex);
         }
      }

      private void _SmartPropertyGrid_InPlaceCtrlVisible(object sender, InPlaceCtrlVisibleEventArgs e)
      {
         try
         {
            // Every row given the "button" feel shows an in-place button, and this relabels each
            // one as Edit when it appears.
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

      private void _SmartPropertyGrid_MouseEnter(object sender, EventArgs e)
      {
         // Refits the label column each time the mouse enters, as PopulateData also does after a
         // rebuild.
         _SmartPropertyGrid.AdjustLabelColumn();
      }

      private void _SmartPropertyGrid_PropertyButtonClicked(object sender, PropertyButtonClickedEventArgs e)
      {
         try
         {
            // Because all rows of a work order share wo.ID, the Edit button on any of its rows
            // opens the whole work order in ActivityForm for editing.
            using (ActivityForm frm = new ActivityForm(ActivityFormLoad.WorkOrderEdit, 
                                                       _TrafficSignalDataManager.CurrentTrafficSignalData,
                                                       e.PropertyEnum.Property.Id))
            {
               frm.ShowDialog(this);
            }

            PopulateData(_TrafficSignalDataManager.CurrentTrafficSignalData.LocationID);
         }
         catch (Exception ex)
         {
            CommonUtils.DisplayException(ex, this);
         }
      }

      private void _TrafficSignalDataManager_TrafficSignalSelectionChanged(Signal previousSignal)
      {
         // The placeholder is added first so the grid is not left empty when the method returns
         // early below.
         _SmartPropertyGrid.Clear();
         _SmartPropertyGrid.AppendRootCategory(0, "No Work Orders Found");
         // The add button is re-enabled on each change for users with full access, then turned off
         // again below for missing data or read-only mode.
         _AddWorkOrderButton.Enabled = CoreUtils.GlobalUserInfo[DALRINOR.Roadsoft.Shared.PCL.RoadsoftModuleType.TrafficSignal] == ModulePermissions.FullAccess;

         // With no location or signal data there is nothing to list or add to, so the add button
         // stays off and the placeholder remains.
         if (_TrafficSignalDataManager.CurrentLocation == null ||
            _TrafficSignalDataManager.CurrentTrafficSignalData == null)
         {
            _AddWorkOrderButton.Enabled = false;
            return;
         }

         if (_ReadOnly == true)
         {
            _AddWorkOrderButton.Enabled = false;
         }

         // PopulateData clears the placeholder before adding the work orders.
         PopulateData(_TrafficSignalDataManager.CurrentTrafficSignalData.LocationID);
      }

      private void WorkOrderForm_MouseEnter(object sender, EventArgs e)
      {
         _SmartPropertyGrid.AdjustLabelColumn();
      }
      #endregion

      #region Implementation
      /// <summary>
      /// Rebuilds the grid for one location: clears it, loads the work orders and appends header
      /// rows, field rows and asset rows for each, then expands everything and refits the label
      /// column.
      /// </summary>
      private void PopulateData(int locationID)
      {
         _SmartPropertyGrid.Clear();

         IList<WorkOrder> workOrders = WorkOrder.GetWorkOrders(locationID);

         // Starts at -1 so the first work order always differs; only consecutive entries with the
         // same ID are skipped, so IDs 7, 7, 9 build two work orders, but 7, 9, 7 would build
         // three.
         int currentWorkOrderID = -1;
         PropertyEnumerator workOrdersPropEnum = null;

         if (workOrders.Count != 0)
         {
            foreach (WorkOrder wo in workOrders)
            {
               PropertyEnumerator woChild = null;

               if (currentWorkOrderID != wo.ID)
               {
                  // The category caption combines the entry date with the agency's own work order
                  // number, not the database ID.
                  workOrdersPropEnum = _SmartPropertyGrid.AppendRootCategory(0, wo.DateEntered.ToShortDateString() + " - ID: " + wo.UserWorkOrderID);
                  currentWorkOrderID = wo.ID;

                  // The link rows carry wo.ID as their id and a tag that selects the action in the
                  // hyperlink handler.
                  woChild = _SmartPropertyGrid.AppendHyperLinkProperty(
                     workOrdersPropEnum, wo.ID, "Print Work Order...", "");
                  woChild.Property.Tag = "Print";

                  woChild = _SmartPropertyGrid.AppendHyperLinkProperty(
                             workOrdersPropEnum, wo.ID, "Delete Work Order...", "");
                  woChild.Property.Tag = "Delete";

                  PropertyEnumerator woStatusChild = _SmartPropertyGrid.AppendManagedProperty(
                     workOrdersPropEnum, wo.ID, "Status", typeof(string), Enum.GetName(typeof(StatusWorkOrder), wo.Status), WO_3);
                  // The "button" feel gives the row an Edit button that raises
                  // PropertyButtonClicked, so fields are changed through ActivityForm rather than
                  // in place.
                  woStatusChild.Property.Feel = _SmartPropertyGrid.GetRegisteredFeel("button");

                  woStatusChild = _SmartPropertyGrid.AppendManagedProperty(
                     workOrdersPropEnum, wo.ID, "Completion Date", typeof(string),
                     wo.DateCompleted.ToShortDateString(), WO_4);
                  woStatusChild.Property.Feel = _SmartPropertyGrid.GetRegisteredFeel("button");

                  // The completion date row is always created but stays hidden unless the status
                  // is Completed.
                  if (wo.Status != StatusWorkOrder.Completed)
                  {
                     _SmartPropertyGrid.ShowProperty(woStatusChild, false);
                  }

                  woStatusChild = _SmartPropertyGrid.AppendManagedProperty(
                     workOrdersPropEnum, wo.ID, "Priority", typeof(string), Enum.GetName(typeof(PriorityWorkOrder), wo.Priority), WO_7);
                  woStatusChild.Property.Feel = _SmartPropertyGrid.GetRegisteredFeel("button");

                  woStatusChild = _SmartPropertyGrid.AppendManagedProperty(
                     workOrdersPropEnum, wo.ID, "Assigned To", typeof(string), wo.AssignedTo, WO_9);
                  woStatusChild.Property.Feel = _SmartPropertyGrid.GetRegisteredFeel("button");

                  woStatusChild = _SmartPropertyGrid.AppendManagedProperty(
                     workOrdersPropEnum, wo.ID, "Authorized By", typeof(string), wo.AuthorizedBy.ToString(), WO_8);
                  woStatusChild.Property.Feel = _SmartPropertyGrid.GetRegisteredFeel("button");

                  woStatusChild = _SmartPropertyGrid.AppendManagedProperty(
                     workOrdersPropEnum, wo.ID, "Short Desc.", typeof(string), wo.DescriptionShort.ToString(), WO_6);
                  woStatusChild.Property.Feel = _SmartPropertyGrid.GetRegisteredFeel("button");

                  woStatusChild = _SmartPropertyGrid.AppendManagedProperty(
                     workOrdersPropEnum, wo.ID, "Work Details", typeof(string), wo.Description.ToString(), WO_10);
                  woStatusChild.Property.Look = new PropertyMultilineEditLook();
                  woStatusChild.Property.HeightMultiplier = 3;
                  woStatusChild.Property.Feel = _SmartPropertyGrid.GetRegisteredFeel("button");

                  woStatusChild = _SmartPropertyGrid.AppendManagedProperty(
                     workOrdersPropEnum, wo.ID, "Comments", typeof(string), wo.Comments.ToString(), WO_11);
                  woStatusChild.Property.Look = new PropertyMultilineEditLook();
                  woStatusChild.Property.HeightMultiplier = 3;
                  woStatusChild.Property.Feel = _SmartPropertyGrid.GetRegisteredFeel("button");

                  // Appended as a separate root category, not under the work order, so it appears
                  // right after that work order's category.
                  woChild = _SmartPropertyGrid.AppendRootCategory(0, "Work Order Applies To: (Asset/Activity)");
                  bool hasLocation = false;

                  foreach (WorkOrderAsset woa in wo.WorkOrderAssets)
                  {
                     // Each asset with SignalID zero adds its own Location row showing its
                     // activity, with the whole activity lookup as its choice list.
                     if (woa.SignalID == 0)  //If the work order asset has an ID of zero then it applies to the general location
                     {
                        int lookupID = woa.Activity.ID;
                        
                        woStatusChild = _SmartPropertyGrid.AppendManagedProperty(
                           woChild, wo.ID, "Location", typeof(ActivityLookupValue), VELVATEC.Roadsoft.TrafficSignal.OM.Lookups.ActivityLookup.GetByID(lookupID), WO_5,
                           new PropertyValueDisplayedAsAttribute(false, VELVATEC.Roadsoft.TrafficSignal.OM.Lookups.ActivityLookup.ToArray()));
                        woStatusChild.Property.Feel = _SmartPropertyGrid.GetRegisteredFeel("button");
                        hasLocation = true;
                     }
                  }

                  // When no asset targets the general location, a Location row still appears,
                  // showing the activity with ID zero.
                  if (hasLocation == false)    //if no further locations for this work order, add unknown location
                  {
                     woStatusChild = _SmartPropertyGrid.AppendManagedProperty(
                                   woChild, wo.ID, "Location", typeof(ActivityLookupValue), VELVATEC.Roadsoft.TrafficSignal.OM.Lookups.ActivityLookup.GetByID(0), WO_5,
                                   new PropertyValueDisplayedAsAttribute(false, VELVATEC.Roadsoft.TrafficSignal.OM.Lookups.ActivityLookup.ToArray()));
                     woStatusChild.Property.Feel = _SmartPropertyGrid.GetRegisteredFeel("button");
                  }

                  // A second pass adds signal assets labelled by their description, so location
                  // rows always come before signal rows whatever the asset order.
                  bool hasSignal = false;
                  foreach (WorkOrderAsset woa in wo.WorkOrderAssets)
                  {
                     if (woa.SignalID != 0)
                     {
                        int lookupID = woa.Activity.ID;

                        woStatusChild = _SmartPropertyGrid.AppendManagedProperty(
                           woChild, wo.ID, woa.SignalDescr, typeof(ActivityLookupValue), VELVATEC.Roadsoft.TrafficSignal.OM.Lookups.ActivityLookup.GetByID(lookupID), WO_5,
                           new PropertyValueDisplayedAsAttribute(false, VELVATEC.Roadsoft.TrafficSignal.OM.Lookups.ActivityLookup.ToArray()));
                        woStatusChild.Property.Feel = _SmartPropertyGrid.GetRegisteredFeel("button");
                        hasSignal = true;
                     }
                  }

                  // A work order with no signal assets gets a plain "None" row instead.
                  if (hasSignal == false)
                  {
                     woStatusChild = _SmartPropertyGrid.AppendManagedProperty(
                        woChild, wo.ID, "Signals", typeof(string), "None", WO_5);
                     woStatusChild.Property.Feel = _SmartPropertyGrid.GetRegisteredFeel("button");
                  }                 
               }
            }

            // Expanding and refitting only happen when at least one work order was added.
            _SmartPropertyGrid.ExpandAllProperties(true);
            _SmartPropertyGrid.AdjustLabelColumn();
         }
         else
         {
            // This placeholder text differs from the one the selection handler shows when no
            // signal is selected.
            workOrdersPropEnum = _SmartPropertyGrid.AppendRootCategory(0, "No work orders entered");
         }
      }

      public bool HasMultipleAssetsAssignedToIt(int workOrderID)
      {
         object obj = VELVATEC.Common.DB.DALUtils.Inline.GetScalar(
         CoreUtils.GlobalUserInfo.ConnectionInfo, "SELECT COUNT(DISTINCT SignalID) FROM SIGNAL_WOSignal WHERE WOItemID=@ID",
         "@ID", workOrderID);

         // A null or DBNull scalar is treated as a count of zero.
         int count = ((obj == null) || (obj == DBNull.Value)) ? 0 : Convert.ToInt32(obj);

         // True for zero or for two or more distinct signals; only exactly one signal returns
         // false.
         return count != 1;
      }
      #endregion Implementation
   }
}
