/*
 * Event handlers and helpers for the work order form: they load work orders and their asset
 * details from stored procedures, fill the filter combo boxes, and apply filters and sorting
 * through each table's DefaultView. Bulk actions (close, delete, select on map) first put the
 * checked work orders into a temp table on an open connection, then run a procedure or query on
 * that same connection. SetupForm reloads both grids; ResetFormData saves the checked rows before
 * reloading. Any change to a filter control only starts ResponsiveUITimer to flag the filter as
 * unapplied; nothing is filtered until ApplyFilter runs.
 */
using DALRINOR.Common.Extensions;
using DALRINOR.Common.Extensions.PCL;
using DALRINOR.Common.Utils;
using DALRINOR.Entity.Storage.TSQL;
using DALRINOR.Roadsoft.Shared.PCL;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using VELVATEC.Common.DB.DALUtils;
using VELVATEC.Roadsoft.Shared;

namespace VELVATEC.Roadsoft.Core
{
  public partial class WorkOrderControlForm : RSLDCBaseForm
  {
    private void _CloseWorkOrdersButton_Click(object sender, EventArgs e)
    {
      try
      {
        // These hold the values from whichever close dialog ran last; each dialog overwrites them
        // before its own pairs are added.
        DateTime completionDate = DateTime.MaxValue;
        string maintAuthorization = "";
        string maintReason = "";
        // RW-1680
        using (SqlConnection cn = new SqlConnection(((SqlServerConnectionInfo)CoreUtils.GlobalUserInfo.ConnectionInfo).ADONETConnectionString))
        {
          cn.Open();
          List<object> arguments;
          // The temp table and the argument list come from the same call, and both rely on this
          // connection staying open until the procedure runs. When it returns false, nothing is
          // closed.
          if (!AddSelectedWorkOrdersToTempTable(cn, out arguments))
          {
            MessageBox.Show(this, "Please select Work Order(s) to Close.", "Select Work Order", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            return;
          }

          // The argument list holds the asset type names of the selected work orders, so Contains
          // on a type name decides which close dialogs appear. Cancelling any dialog returns at
          // once, the procedure is not called, and values from earlier dialogs are discarded.
          if (arguments.Contains(RoadsoftLayerType.Sign.ToString()))
          {
            using (WorkOrderControlCloseForm frm1 = new WorkOrderControlCloseForm(_ViewManager, ((RoadsoftLayerType)RoadsoftLayerType.Sign).ToString()))
            {
              DialogResult result = frm1.ShowDialog(this);
              if (DialogResult.OK != result)
                return;
              completionDate = frm1.CompletionDate;
              maintAuthorization = frm1.MaintenanceAuthorization;
              maintReason = frm1.MaintenanceReason;
            }
            // Arguments are name/value pairs; the sign and culvert blocks both use
            // "MaintenanceAuthorization" and "MaintenanceReason", so with both types selected the
            // culvert block does not add those names a second time.
            arguments.Add("SignCompletionDate");
            arguments.Add(completionDate);
            arguments.Add("MaintenanceAuthorization");
            arguments.Add(maintAuthorization);
            arguments.Add("MaintenanceReason");
            arguments.Add(maintReason);
          }
          if (arguments.Contains(RoadsoftLayerType.Culvert.ToString()))
          {
            using (WorkOrderControlCloseForm frm2 = new WorkOrderControlCloseForm(this._ViewManager, ((RoadsoftLayerType)RoadsoftLayerType.Culvert).ToString()))
            {
              DialogResult result = frm2.ShowDialog(this);
              if (DialogResult.OK != result)
                return;
              // When signs are also selected, the authorization and reason read here are never
              // sent, because the pairs below are skipped and the sign dialog's values stand.
              completionDate = frm2.CompletionDate;
              maintAuthorization = frm2.MaintenanceAuthorization;
              maintReason = frm2.MaintenanceReason;

              arguments.Add("CulvertCompletionDate");
              arguments.Add(completionDate);
              if (!arguments.Contains(RoadsoftLayerType.Sign.ToString()))
              {
                arguments.Add("MaintenanceAuthorization");
                arguments.Add(maintAuthorization);
                arguments.Add("MaintenanceReason");
                arguments.Add(maintReason);
              }
            }
          }
          if (arguments.Contains(RoadsoftLayerType.Guardrail.ToString()))
          {
            using (WorkOrderControlCloseForm frm3 = new WorkOrderControlCloseForm(this._ViewManager, ((RoadsoftLayerType)RoadsoftLayerType.Guardrail).ToString()))
            {
              DialogResult result = frm3.ShowDialog(this);
              if (DialogResult.OK != result)
                return;
              completionDate = frm3.CompletionDate;

              arguments.Add("GuardrailCompletionDate");
              arguments.Add(completionDate);
            }
          }
          if (arguments.Contains(RoadsoftLayerType.TrafficSignal.ToString()))
          {
            using (WorkOrderControlCloseForm frm4 = new WorkOrderControlCloseForm(this._ViewManager, ((RoadsoftLayerType)RoadsoftLayerType.TrafficSignal).ToString()))
            {
              DialogResult result = frm4.ShowDialog(this);
              if (DialogResult.OK != result)
                return;
              completionDate = frm4.CompletionDate;

              arguments.Add("SignalCompletionDate");
              arguments.Add(completionDate);
            }
          }

          // The procedure receives every name/value pair gathered above. For example, with signs
          // and guardrails selected it gets SignCompletionDate, MaintenanceAuthorization,
          // MaintenanceReason and GuardrailCompletionDate.
          Procs.ExecuteNonQuery(cn, "WorkOrderControl_BulkClose", arguments.ToArray());
        }
        // The form reloads only after the procedure succeeds; an exception goes to the catch block
        // with the grids unchanged.
        ResetFormData();
      }
      catch (Exception ex)
      {
        CommonUtils.DisplayException(ex, this);
      }
    }

    private void _MoveListItemUpButton_Click(object sender, EventArgs e)
    {
      try
      {
        // The order of _SortOrderList is the sort priority that ApplySort uses, so these buttons
        // reorder the sort keys.
        int selectedListItemIndex = this._SortOrderList.SelectedIndex;
        object selectedListItem = this._SortOrderList.SelectedItem;
        if (selectedListItem == null) return;
        // Index 0 is already the top, so nothing moves. From index 2 the item is removed, inserted
        // at 1 and selected again so it can be clicked repeatedly.
        if (selectedListItemIndex > 0)
        {
          this._SortOrderList.Items.Remove(selectedListItem);
          this._SortOrderList.Items.Insert(selectedListItemIndex - 1, selectedListItem);
          this._SortOrderList.SetSelected(selectedListItemIndex - 1, true);
        }
      }
      catch (Exception ex)
      {
        CommonUtils.DisplayException(ex, this);
      }
    }

    private void _MoveListItemDownButton_Click(object sender, EventArgs e)
    {
      try
      {
        int selectedListItemIndex = this._SortOrderList.SelectedIndex;
        object selectedListItem = this._SortOrderList.SelectedItem;
        if (selectedListItem == null) return;
        // The last index cannot move down. From index 1 of 4 the item goes to index 2 and stays
        // selected.
        if (selectedListItemIndex < this._SortOrderList.Items.Count - 1)
        {
          this._SortOrderList.Items.Remove(selectedListItem);
          this._SortOrderList.Items.Insert(selectedListItemIndex + 1, selectedListItem);
          this._SortOrderList.SetSelected(selectedListItemIndex + 1, true);
        }
      }
      catch (Exception ex)
      {
        CommonUtils.DisplayException(ex, this);
      }
    }

    private void _ApplyFilterButton_Click(object sender, EventArgs e)
    {
      try
      {
        ApplyFilter();
      }
      catch (Exception ex)
      {
        CommonUtils.DisplayException(ex, this);
      }
    }

    private void _ApplySortButton_Click(object sender, EventArgs e)
    {
      try
      {
        ApplySort(false);
      }
      catch (Exception ex)
      {
        CommonUtils.DisplayException(ex, this);
      }
    }

    private void _DeleteWorkOrderButton_Click(object sender, EventArgs e)
    {
      try
      {
        using (SqlConnection cn = new SqlConnection(((SqlServerConnectionInfo)CoreUtils.GlobalUserInfo.ConnectionInfo).ADONETConnectionString))
        {
          cn.Open();
          List<object> arguments;
          if (!AddSelectedWorkOrdersToTempTable(cn, out arguments))
          {
            MessageBox.Show(this, "Please select Work Order(s) to Delete.", "Select Work Order", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            return;
          }
          // The temp table is already filled at this point, but answering anything other than Yes
          // leaves without running the delete.
          if (MessageBox.Show(this, "Are you sure you want to forever delete selected work orders?", "Delete Work Orders?", MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation) != DialogResult.Yes)
            return;
          Procs.ExecuteNonQuery(cn, "WorkOrderControl_BulkDelete", arguments.ToArray());
        }
        ResetFormData();
      }
      catch (Exception ex)
      {
        CommonUtils.DisplayException(ex, this);
      }
    }

    private void _ApplyAsMapSelectionButton_Click(object sender, EventArgs e)
    {
      try
      {
        using (SqlConnection cn = new SqlConnection(((SqlServerConnectionInfo)CoreUtils.GlobalUserInfo.ConnectionInfo).ADONETConnectionString))
        {
          cn.Open();
          List<object> arguments;
          // The return value is not checked here; an empty argument list means nothing was
          // selected.
          AddSelectedWorkOrderDetailsToTempTable(cn, out arguments);
          if (arguments.Count == 0)
          {
            MessageBox.Show("Please select at least one work order to continue.");
            return;
          }
          // Only the first entry is used as the asset type name. More than two entries is taken as
          // more than one asset type.
          string argument1 = arguments.First().ToString();

          if (arguments.Count > 2)
          {
            MessageBox.Show("Please select only one asset type to continue.");
            return;
          }
          string _SelectedLayerName = _ViewManager.CurrentView.ActiveLayer.Name;
          // The map's active layer must match the asset type, either because its name contains the
          // type name or because LayerNameException returns a non-empty value.
          string layerNameException = LayerNameException(_SelectedLayerName, argument1);

          if (_SelectedLayerName.Contains(argument1) || layerNameException != "")
          {
            string SQL;
            // For "Grail" the feature table name comes from the active layer's name; otherwise it
            // is built from the asset type name. In both cases a ']' is doubled so the name stays
            // inside its bracketed identifier.
            if (layerNameException == "Grail")
            {
              string table = "RSUser.[" + _SelectedLayerName.Replace("]", "]]") + "_FEA]";
              SQL = "SELECT UID FROM #SelectedWorkOrders INNER JOIN " + table + " ON " + table + ".ID = AssetID";
            }
            else
            {
              string table = "RSUser.[TTK_" + argument1.Replace("]", "]]") + "_FEA]";
              SQL = "SELECT UID FROM #SelectedWorkOrders INNER JOIN " + table + " ON " + table + ".ID = AssetID";
            }
            int[] selection = null;
            { selection = Inline.GetDataTable(cn, SQL).Rows.Cast<DataRow>().Select(row => (int)row["UID"]).Distinct().ToArray(); }
            _ViewManager.CurrentView.ActiveLayer.SelectShapes(selection, true);
          }
          else
          {
            MessageBox.Show("Please ensure that the Selection Layer on the map is the same asset type as the assets you are trying to set as the selection on the map.");
            return;
          }
        }
      }
      catch (Exception ex)
      {
        CommonUtils.DisplayException(ex, this);
      }
    }

    private void _DateEnteredAllCheckbox_CheckedChanged(object sender, EventArgs e)
    {
      try
      {
        bool allDatesChecked = _DateEnteredAllCheckbox.Checked;
        // When "all dates" is checked the range dropdowns are disabled, and ApplyFilter adds no
        // date clause.
        _DateEnteredStartDropdown.Enabled = !allDatesChecked;
        _DateEnteredStopDropdown.Enabled = !allDatesChecked;
        // The filter is only marked as changed here; the new date setting takes effect when
        // ApplyFilter runs.
        _WorkOrderFilterControlDirty_ChangeMade(null, null);
      }
      catch (Exception ex)
      {
        CommonUtils.DisplayException(ex, this);
      }
    }

    private void ShowDisabledControlToolTipFlowLayout_MouseMove(object sender, MouseEventArgs e)
    {
      try
      {
        // The tooltip is driven from the panel's mouse movement, because disabled child buttons do
        // not show their own tooltips. Transparent children are skipped when finding the control
        // under the pointer.
        Control childAtPointControl = ((FlowLayoutPanel)sender).GetChildAtPoint(e.Location, GetChildAtPointSkip.Transparent);
        // The flag keeps the tooltip from being shown again on every mouse move while the pointer
        // stays over a child. It is cleared only when the pointer is over an empty part of the
        // panel.
        if (childAtPointControl != null && !this._ShowingDisabledButtonToolTip)
        {
          string toolTip = ToolTip.GetToolTip(childAtPointControl);
          this.ToolTip.ShowAlways = true;
          // The tooltip is placed at the child's horizontal center, 12 pixels below its vertical
          // center.
          this.ToolTip.Show(toolTip, childAtPointControl, childAtPointControl.Width / 2, childAtPointControl.Height / 2 + 12);
          this._ShowingDisabledButtonToolTip = true;
        }
        else if (childAtPointControl == null)
        {
          ToolTip.ShowAlways = false;
          this.ToolTip.Hide(this);
          this._ShowingDisabledButtonToolTip = false;
        }
      }
      catch (Exception ex)
      {
        CommonUtils.DisplayException(ex, this);
      }
    }

    private void _WorkOrderFilterControlDirty_ChangeMade(object sender, EventArgs e)
    {
      // Starting the timer marks the filter as changed. ApplyFilter stops it and restores the
      // button's normal color.
      this.ResponsiveUITimer.Enabled = true;
    }

    private void DirtyEditorBlink_Tick(object sender, EventArgs e)
    {
      // Each tick switches the Apply Filter button between the Menu and GradientInactiveCaption
      // colors so it blinks. Visual-style drawing is turned off while the custom color shows, and
      // back on for the normal color.
      if (_ApplyFilterButton.BackColor == SystemColors.Menu)
      {
        this._ApplyFilterButton.UseVisualStyleBackColor = false;
        this. _ApplyFilterButton.BackColor = SystemColors.GradientInactiveCaption;
      }
      else
      {
        this._ApplyFilterButton.BackColor = SystemColors.Menu;
        this._ApplyFilterButton.UseVisualStyleBackColor = true;
      }
    }

    private void SetupCombobox(DataTable workOrders, ComboBox box, string column, string[] defaults)
    {
      // The typed or selected text is saved before the DataSource is replaced, so it can be
      // restored afterwards.
      string selection = box.Text;
      //Get a sorted list of all the options for each combo
      string[] values = GetUniqueArrayOfColumn<string>(workOrders, column);
      Array.Sort(values);
      //Add defaults and values together for this combo
      defaults = defaults.Concat(values).ToArray();
      //Add values and defaults to combo and update the stored combo box values
      box.DataSource = defaults;
      // The key is the column name. Add throws on a repeated key, which is why SetupComboboxes
      // creates a new dictionary before filling any combo.
      _ComboboxEntries.Add(column, values);
      // During the first load the text is not restored; SetupComboboxes sets the starting
      // selections itself.
      if (!_Loading)
        box.Text = selection;
    }

    private void ResetFormData()
    {
      // The checked rows must be saved before SetupForm replaces both grids' data sources, or the
      // checks would be lost.
      SaveSelectionState();
      SetupForm();
      _DetailDataGridView.Invalidate();
      _WorkOrderDataGridView.Invalidate();
    }

    private void ResetDetailFormData()
    {
      SaveSelectionState();
      SetupWorkOrderDetails();
      _DetailDataGridView.Invalidate();
      _WorkOrderDataGridView.Invalidate();
    }

    private void SetupComboboxes(DataTable workOrders)
    {
      _ComboboxEntries = new Dictionary<string, string[]>();
      SetupCombobox(workOrders, _StatusCombobox, ColStatus, new string[] { _ALL, "Current" });
      SetupCombobox(workOrders, _AssignedToCombobox, ColAssignedTo, new string[] { _ALL });
      SetupCombobox(workOrders, _AssetTypeCombobox, ColAssetType, new string[] { _ALL });
      SetupCombobox(workOrders, _PriorityCombobox, ColwoPriority, new string[] { _ALL });
      SetupCombobox(workOrders, _AuthorizedByCombobox, ColWorkAuthBy, new string[] { _ALL });
      SetupCombobox(workOrders, _UserWorkOrderIDCombobox, ColUserWorkOrderID, new string[] { _ALL });
      // On first load the asset type combo starts on the item that matches _AssetType, or on index
      // 0 (the "all" entry) when none matches. The loop checks indexes from last down to 1, so the
      // lowest matching index wins. Status index 1 is "Current".
      if (_Loading)
      {
        int iD = _AssetTypeCombobox.Items.Count;
        int defaultIndex = 0;
        for (int i = iD; i > 1; i--)
        {
          _AssetTypeCombobox.SelectedIndex = i - 1;
          if (_AssetTypeCombobox.Text == _AssetType)
            defaultIndex = i - 1;
        }
        _AssetTypeCombobox.SelectedIndex = defaultIndex;
        _StatusCombobox.SelectedIndex = 1;
        _UserWorkOrderIDCombobox.SelectedIndex = 0;
        _AssignedToCombobox.SelectedIndex = 0;
        _AuthorizedByCombobox.SelectedIndex = 0;
      }
      string selectionStart = _DateEnteredStartDropdown.Text;
      string selectionStop = _DateEnteredStopDropdown.Text;

      //------ Get a sorted list of all the dates for entered date
      DateTime[] dateEntereds = workOrders.AsEnumerable().Select(s => s.Field<DateTime>(ColEnteredDate)).Distinct().ToArray();
      Array.Sort(dateEntereds);
      //Add defaults and values together for this combo
      DateTime[] defaultDates = new DateTime[0];
      // Concatenating onto an empty array gives the stop dropdown its own array, so its bound
      // position is separate from the start dropdown's; controls bound to one source share a
      // single current position.
      defaultDates = defaultDates.Concat(dateEntereds).ToArray();
      //Add values and defaults to combo and update the stored combo box values
      _DateEnteredStartDropdown.DataSource = dateEntereds;
      _DateEnteredStopDropdown.DataSource = defaultDates;
      // The earlier text is put back after rebinding, so a date range picked before a reload is
      // kept when those dates still exist.
      _DateEnteredStartDropdown.Text = selectionStart;
      _DateEnteredStopDropdown.Text = selectionStop;
    }

    private DataTable GetAllWorkOrders()
    {
      bool hasCulvRdWrite = CoreUtils.GlobalUserInfo[RoadsoftModuleType.Culvert] == ModulePermissions.ReadWrite;
      bool hasGrailRdWrite = CoreUtils.GlobalUserInfo[RoadsoftModuleType.Guardrail] == ModulePermissions.ReadWrite;
      bool hasSidewalkRdWrite = CoreUtils.GlobalUserInfo[RoadsoftModuleType.Sidewalk] == ModulePermissions.ReadWrite;
      bool hasSignRdWrite = CoreUtils.GlobalUserInfo[RoadsoftModuleType.Sign] == ModulePermissions.ReadWrite;
      bool hasSignalRdWrite = CoreUtils.GlobalUserInfo[RoadsoftModuleType.TrafficSignal] == ModulePermissions.ReadWrite;
      // The five module permissions are sent as name/value pairs; each is true only for ReadWrite
      // access to that asset module.
      DataTable result = Procs.GetDataTable(CoreUtils.GlobalUserInfo.ConnectionInfo, "WorkOrder_ListWorkOrders",
 new object[]
 {
          "@HasSignRdWrite", hasSignRdWrite,
          "@HasCulvRdWrite", hasCulvRdWrite,
          "@HasGrailRdWrite", hasGrailRdWrite,
          "@HasSidewalkRdWrite", hasSidewalkRdWrite,
          "@HasSignalRdWrite", hasSignalRdWrite
 });
      // The selection column comes back read-only from the query. It is made writable so the
      // grid's checkboxes can change it.
      result.Columns[ColselectedColumn].ReadOnly = false;
      return result;
    }

    private DataTable GetAllWorkOrderDetails()
    {
      DataTable result = Procs.GetDataTable(CoreUtils.GlobalUserInfo.ConnectionInfo, "WorkOrder_ListAppliesTo");
      // Both the selection column and the parent-selected flag are made writable, since the form
      // sets them on these rows; ApplyDetailFilter filters on the parent-selected flag.
      result.Columns[ColselectedColumn].ReadOnly = false;
      result.Columns[ColIsParentSelected].ReadOnly = false;
      return result;
    }

    private void SetupForm()
    {
      SetupWorkOrders();
      SetupWorkOrderDetails();
    }

    private void SetupWorkOrders()
    {
      _SelectedWorkOrderAssetTypes = new Dictionary<string, int>();
      // The selection counts and sort columns start empty again because the reload replaces every
      // row.
      _SortColumns.Clear();
      UIExtensions.DoOnUIThread(this, () =>
      {
        this._VisibleWorkOrdersLabel.Text = "0";
        this._CheckedWorkOrdersLabel.Text = "0";
      }, true);
      _CheckedWorkOrders = 0;
      _AllWorkOrders = GetAllWorkOrders();

      UIExtensions.DoOnUIThread(this, () =>
      {
        this._WorkOrderDataGridView.DataSource = this._AllWorkOrders;
        // The filter is applied before the default sort, once the grid is bound to the new table.
        this.ApplyFilter();
        this.ApplySort(true);
        this._WorkOrderDataGridView.AutoGenerateColumns = false;
        _ApplyToButton.Enabled = false;
        // Columns are auto-sized only when more than one is visible.
        if (_WorkOrderDataGridView.Columns.Cast<DataGridViewColumn>().Count(c => c.Visible) > 1)
          _WorkOrderDataGridView.AutoResizeColumns(DataGridViewAutoSizeColumnsMode.DisplayedCells);
      }, false);
    }

    private void SetupWorkOrderDetails()
    {
      // The cache of found child rows is cleared because it refers to rows of the table being
      // replaced.
      foundChildrenContainer = new Dictionary<KeyValuePair<int, string>, DataRow[]>();
      UIExtensions.DoOnUIThread(this, () =>
      {
        this._VisibleWorkOrderDetailsLabel.Text = "0";
        this._CheckedWorkOrderDetailsLabel.Text = "0";
      }, true);
      _VisibleWorkOrderDetails = 0;
      _CheckedWorkOrderDetails = 0;
      _AllWorkOrderDetails = GetAllWorkOrderDetails();
      UIExtensions.DoOnUIThread(this, () =>
      {
        this._DetailDataGridView.DataSource = this._AllWorkOrderDetails;
        this.ApplyDetailFilter();
        _AllWorkOrderDetails.DefaultView.Sort = ColRefInt + " ASC";

        // Removing an asset is only possible when exactly one work order is checked.
        if (_CheckedWorkOrders == 1)
          _RemoveAssetFromWorkOrderButton.Enabled = true;
        else
          _RemoveAssetFromWorkOrderButton.Enabled = false;
        _DetailDataGridView.AutoGenerateColumns = false;
      }, false);
    }

    private void SaveSelectionState()
    {
      // Only rows that are both checked and visible under the current filter are kept; checked
      // rows hidden by the filter are dropped. The saved items are the underlying DataRows, not
      // grid rows.
      _SelectedWorkOrderRows = _WorkOrderDataGridView.Rows
          .Cast<DataGridViewRow>()
          .Where(r => (bool)r.Cells[ColselectedColumn].Value && r.Visible)
          .Select(r => (r.DataBoundItem as DataRowView).Row)
          .ToArray();
      _SelectedWorkOrderDetailRows = _DetailDataGridView.Rows.Cast<DataGridViewRow>()
          .Where(r => (bool)r.Cells[ColselectedColumn].Value && r.Visible)
          .Select(r => (r.DataBoundItem as DataRowView).Row)
          .ToArray();
    }

    private string[] GetUniqueArrayOfColumn<T1>(DataTable workOrders, string column)
    {
      // Values are trimmed before Distinct, so " A" and "A" count as one entry "A". The comparison
      // is case-sensitive.
      return workOrders.AsEnumerable()
          .Select(x => x.Field<T1>(column).ToSafeString().Trim())
          .Distinct()
          .ToArray();
    }

    private void ApplyFilter()
    {
      // The grid is set as the context menu target before the uncheck handler runs without a
      // sender, so the work order grid is the one unchecked.
      _DGVClickedByContextMenuStrip = _WorkOrderDataGridView;

      // All checks are cleared first, so no work order stays checked while hidden by the new
      // filter.
      this._UnCheckAllToolStripMenuItem_Click(null, null);
      _WorkOrderRowFilterString = "";
      if ((string)_StatusCombobox.SelectedItem != _ALL)
      {
        // "Current" means any status other than Completed; any other choice must match the status
        // exactly.
        if (_StatusCombobox.Text == "Current")
          _WorkOrderRowFilterString += ColStatus + " <> 'Completed' ";
        else
          _WorkOrderRowFilterString += ColStatus + " = '" + _StatusCombobox.SelectedItem.ToSafeString() + "' ";
      }
      if ((string)_PriorityCombobox.SelectedItem != _ALL)
      {
        // Each clause after the first is joined with AND, so every active filter must match.
        if (_WorkOrderRowFilterString != "")
          _WorkOrderRowFilterString += " AND ";
        _WorkOrderRowFilterString += ColwoPriority + "='" + _PriorityCombobox.SelectedItem?.ToString() + "' ";
      }
      if ((string)_AssignedToCombobox.SelectedItem != _ALL)
      {
        if (_WorkOrderRowFilterString != "")
          _WorkOrderRowFilterString += " AND ";
        string wildcard = "";
        // Typed text gets '*' on both sides, so "ab" becomes LIKE '*ab*' and matches any value
        // containing "ab". Empty text gives LIKE '', which matches only empty values. Single
        // quotes are doubled to stay inside the literal.
        if (_AssignedToCombobox.Text != "")
          wildcard = "*";
        _WorkOrderRowFilterString += ColAssignedTo + " LIKE '" + wildcard + _AssignedToCombobox.Text.ToSafeString().Replace("'", "''") + wildcard + "' ";
      }
      if ((string)_AuthorizedByCombobox.SelectedItem != _ALL)
      {
        if (_WorkOrderRowFilterString != "")
          _WorkOrderRowFilterString += " AND ";
        string wildcard = "";
        if (_AuthorizedByCombobox.Text != "")
          wildcard = "*";
        _WorkOrderRowFilterString += ColWorkAuthBy + " LIKE '" + wildcard + _AuthorizedByCombobox.Text.ToSafeString().Replace("'", "''") + wildcard + "' ";
      }
      if ((string)_UserWorkOrderIDCombobox.SelectedItem != _ALL)
      {
        if (_WorkOrderRowFilterString != "")
          _WorkOrderRowFilterString += " AND ";
        string wildcard = "";
        if (_UserWorkOrderIDCombobox.Text != "")
          wildcard = "*";
        _WorkOrderRowFilterString += ColUserWorkOrderID + " LIKE '" + wildcard + _UserWorkOrderIDCombobox.Text.ToSafeString().Replace("'", "''") + wildcard + "' ";
      }
      if ((string)_AssetTypeCombobox.SelectedItem != _ALL)
      {
        if (_WorkOrderRowFilterString != "")
          _WorkOrderRowFilterString += " AND ";
        _WorkOrderRowFilterString += ColAssetType + "='" + _AssetTypeCombobox.SelectedItem?.ToString() + "' ";
      }
      if (!_DateEnteredAllCheckbox.Checked)
      {
        if (_WorkOrderRowFilterString != "")
          _WorkOrderRowFilterString += " AND ";
        // Both ends of the date range are inclusive; each date is compared using the selected
        // item's string form.
        _WorkOrderRowFilterString += ColEnteredDate + " >= '" + _DateEnteredStartDropdown.SelectedItem?.ToString() + "' AND " + ColEnteredDate + " <= '" + _DateEnteredStopDropdown.SelectedItem?.ToString() + "' ";
      }
      // Setting RowFilter on the DefaultView hides rows in the bound grid without reloading from
      // the database.
      _AllWorkOrders.DefaultView.RowFilter = _WorkOrderRowFilterString;
      this.ResponsiveUITimer.Enabled = false;
      this._ApplyFilterButton.BackColor = SystemColors.Menu;
      this._ApplyFilterButton.UseVisualStyleBackColor = true;
      // The visible count is taken from the grid after filtering, so the label matches what is on
      // screen.
      this._VisibleWorkOrdersLabel.Text = _WorkOrderDataGridView.Rows.Cast<DataGridViewRow>().Where(row => row.Visible).Count().ToString();
    }

    private void ApplyDetailFilter()
    {
      // The details grid shows only detail rows whose parent work order is checked, marked by
      // IsParentSelected = '1'.
      _DetailsRowFilterString = "";
      if (_DetailsRowFilterString != "")
        _DetailsRowFilterString += " AND ";
      _DetailsRowFilterString += "IsParentSelected='1'";
      _AllWorkOrderDetails.DefaultView.RowFilter = _DetailsRowFilterString;
    }

    private void ApplySort(bool defaultSort)
    {
      string SortString = "";
      if (defaultSort)
      {
        // The default sort is by asset type, ascending, with nothing taken from the sort list.
        _AllWorkOrders.DefaultView.Sort = ColAssetType + " ASC";
        return;
      }
      foreach (string sort in _SortOrderList.Items)
      {
        if (SortString != "")
          SortString += ", ";
        // Each list entry is a display name, looked up by value to find its column. Single throws
        // if no entry, or more than one, has that name. For example, list items for priority then
        // status give "<priority column> ASC, <status column> ASC".
        string dbColumn = columnDictionary.Single(n => n.Value == sort).Key;
        SortString += dbColumn + " ASC";
      }
      _AllWorkOrders.DefaultView.Sort = SortString;
    }

  }
}
