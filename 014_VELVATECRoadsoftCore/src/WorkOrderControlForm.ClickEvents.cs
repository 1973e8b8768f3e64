/*
 * Click handlers for the work order control form. The context menu items set the selected checkbox
 * on the rows of whichever grid the menu was opened on; for the work order grid they also pass the
 * affected data rows to ToggleGroupDetailRows. Toolbar buttons pop their own context menus at the
 * cursor, and the menu items do the work. That work is: creating one work order through a dialog
 * and then reselecting it, generating work orders from filters, setting attributes through
 * SetWorkOrderAttribute, applying a work order to details, printing through a temp table filled on
 * an open connection, and running detail stored procedures. Every handler catches any exception
 * and reports it through CommonUtils.DisplayException.
 */
#region Imports

using DALRINOR.Common.Extensions.PCL;
using DALRINOR.Common.Utils;
using DALRINOR.Entity.Storage;
using DALRINOR.Entity.Storage.TSQL;
using DALRINOR.Entity.View;
using DALRINOR.Roadsoft.Custom.OM.PCL;
using DALRINOR.Roadsoft.Shared.PCL;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Windows.Forms;
using VELVATEC.Common.DB;
using VELVATEC.Roadsoft.Shared;

#endregion

namespace VELVATEC.Roadsoft.Core
{
	public partial class WorkOrderControlForm : RSLDCBaseForm
	{
		#region ContextMenuEvents

		/// <summary>
		/// Checks every row of the grid the context menu was opened on that is not already checked.
		/// The (bool) cast needs each row's selected cell to hold a bool, so a null or DBNull cell
		/// throws into the catch.
		/// </summary>
		private void _CheckAllToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                // The unchecked rows are gathered with ToArray before any value changes. A lazy
                // Where would be evaluated again by the later Select, and after the loop it would
                // find no unchecked rows, so ToggleGroupDetailRows would receive nothing.
                var rowsToCheck = _DGVClickedByContextMenuStrip.Rows.Cast<DataGridViewRow>()
                    .Where(r => !(bool)r.Cells[this.ColselectedColumn].Value).ToArray();
                foreach (var row in rowsToCheck)
                {
                    row.Cells[ColselectedColumn].Value = true;
                }

                // the following step has to occur after the row has been updated, so that filtering behaves as expected
                if (_DGVClickedByContextMenuStrip.Equals(_WorkOrderDataGridView))
                {
                    // Only the work order grid has group detail rows to toggle. Its rows are taken
                    // as DataRowView items, so the grid must be bound to a DataView, or the null
                    // from the as cast throws.
                    ToggleGroupDetailRows(rowsToCheck.Select(row => (row.DataBoundItem as DataRowView).Row).ToArray(), true);
                }
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
        }

        /// <summary>
        /// Mirror of check all: clears only the rows that are currently checked, so
        /// ToggleGroupDetailRows gets just the rows whose state changed.
        /// </summary>
        private void _UnCheckAllToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
				// Materialized for the same reason as in check all: once the values are cleared, a
				// lazy query would match nothing.
				var rowsToUncheck = _DGVClickedByContextMenuStrip.Rows.Cast<DataGridViewRow>()
                    .Where(r => (bool)r.Cells[this.ColselectedColumn].Value).ToArray();
                foreach (var row in rowsToUncheck)
                {
                    row.Cells[ColselectedColumn].Value = false;
                }

                // the following step has to occur after the row has been updated, so that filtering behaves as expected
				if (_DGVClickedByContextMenuStrip.Equals(_WorkOrderDataGridView))
				{
                    // Passes false so the toggle treats these group rows as unchecked.
                    ToggleGroupDetailRows(rowsToUncheck.Select(row => (row.DataBoundItem as DataRowView).Row).ToArray(), false);
				}
			}
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
        }

        /// <summary>
        /// Checks the highlighted rows of the clicked grid. Unlike check all, rows that were
        /// already checked are included, so ToggleGroupDetailRows may get rows whose value did not
        /// change.
        /// </summary>
        private void _CheckHighlightedToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                var rowsToCheck = _DGVClickedByContextMenuStrip.SelectedRows;
                foreach (DataGridViewRow row in rowsToCheck)
                {
                    row.Cells[ColselectedColumn].Value = true;
                }

                // the following step has to occur after the row has been updated, so that filtering behaves as expected
                if (_DGVClickedByContextMenuStrip.Equals(_WorkOrderDataGridView))
                {
                    // SelectedRows is a non-generic collection, so Cast is needed before the bound
                    // DataRows can be projected.
                    ToggleGroupDetailRows(rowsToCheck.Cast<DataGridViewRow>().Select(row => (row.DataBoundItem as DataRowView).Row).ToArray(), true);
                }
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
        }

        /// <summary>
        /// Clears the checkbox on every highlighted row, whether or not it was checked, and then
        /// untoggles their group detail rows in the work order grid.
        /// </summary>
        private void _UnCheckHighlightedRowsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                var rowsToUncheck = _DGVClickedByContextMenuStrip.SelectedRows;
                foreach (DataGridViewRow row in rowsToUncheck)
                {
                    row.Cells[ColselectedColumn].Value = false;
                }

                // the following step has to occur after the row has been updated, so that filtering behaves as expected
                if (_DGVClickedByContextMenuStrip.Equals(_WorkOrderDataGridView))
                {
                    ToggleGroupDetailRows(rowsToUncheck.Cast<DataGridViewRow>().Select(row => (row.DataBoundItem as DataRowView).Row).ToArray(), false);
                }
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
        }

		#endregion

		/// <summary>
		/// Opens the new work order menu at the mouse position; its items create single orders or
		/// orders from filters.
		/// </summary>
		private void _NewWorkOrderButton_Click(object sender, EventArgs e)
        {
            try
            {
                _NewWorkOrderContextMenuStrip.Show(Cursor.Position);
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
        }

        /// <summary>
        /// Creates one work order through WorkOrderControlAddForm, reloads the form, filters the
        /// grid to the new order, marks it selected and opens the apply-to menu so assets can be
        /// attached at once.
        /// </summary>
        private void _SingleWorkOrderToolStripMenuItem_Click(object sender, EventArgs e)
        {
            int id;
            try
            {
                // TryGetValue leaves the array null when a column has no combobox entries, and
                // that null is passed to the add form as it is.
                _ComboboxEntries.TryGetValue(this.ColAssignedTo, out string[] assignedTo);
                _ComboboxEntries.TryGetValue(this.ColUserWorkOrderID, out string[] userWorkOrderIDs);
                _ComboboxEntries.TryGetValue(this.ColWorkAuthBy, out string[] workAuthBy);
                string assetType = _AssetTypeCombobox.Text;
                // "All" is not a single asset type, so the form's current _AssetType is offered
                // instead.
                if (assetType == "All")
                {
                    assetType = _AssetType;
                }

                // The module list given to the dialog is RoadsoftLayerType.Modules filtered by
                // Equals against four names, projected to their Name values.
                using (var form = new WorkOrderControlAddForm(
                    _ViewManager,
                    assetType,
                    RoadsoftLayerType.Modules.Where(en => en.Equals("Sign") || en.Equals("Culvert") || en.Equals("Guardrail") || en.Equals("TrafficSignal")).Select(rlt => rlt.Name).ToArray(),
                    userWorkOrderIDs,
                    assignedTo,
                    workAuthBy))
                {
                    var result = form.ShowDialog(this);
                    // Any result other than OK leaves the form unchanged.
                    if (DialogResult.OK != result)
                    {
                        return;
                    }

                    // The new id, asset type and number are read before SetupForm reloads the
                    // data, because the later lookups depend on them.
                    id = form.Id;
                    _AssetType = form.AssetType;
                    string userWorkOrderID = form.WorkOrderNumber;

                    SetupForm();
                    // _Loading is true only for the duration of SetupComboboxes, and it is cleared
                    // before the combobox text is set below.
                    _Loading = true;
                    SetupComboboxes(_AllWorkOrders);
                    _Loading = false;
                    // Putting the new number into the work order combobox and clicking Apply
                    // Filter narrows the grid to the created order.
                    _UserWorkOrderIDCombobox.Text = userWorkOrderID;
                    _ApplyFilterButton.PerformClick();

                    // Matches on both the id, compared as strings (id 42 matches a cell holding
                    // "42"), and the asset type, since ids are compared together with asset type.
                    // First throws if the reload did not bring the row back.
                    var rowInDT = _AllWorkOrders.Rows.Cast<DataRow>().First(row => id.ToString() == row[ColWorkOrderID].ToString() && row[ColAssetType].ToString() == _AssetType);

                    // this will never be null because the local variable "id" has to be an actual ID from the database and SetupForm & SetupArrays have refilled all fields
                    _WorkOrderDataGridView.Rows.Cast<DataGridViewRow>().First(row => id.ToString() == row.Cells[ColWorkOrderID].Value.ToString() && row.Cells[ColAssetType].Value.ToString() == _AssetType);

                    // The selection is set on the DataRow, not on a grid cell, and
                    // UpdateUsableOptionsAndCheckCounts is then run for that row.
                    rowInDT[ColselectedColumn] = true;
                    UpdateUsableOptionsAndCheckCounts(rowInDT);
                    // Shown at the cursor so the user can choose how to attach assets to the new
                    // order right away.
                    _ApplyWorkOrderToContextMenuStrip.Show(Cursor.Position);
                }
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
        }

        /// <summary>
        /// Generates culvert work orders from the current filters.
        /// </summary>
        private void _CulvertWorkOrderFromFilterToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                GenerateWorkOrdersUsingFilters(RoadsoftLayerType.Culvert);
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
        }

        /// <summary>
        /// Generates guardrail work orders from the current filters.
        /// </summary>
        private void guardrailWorkOrderFromFilterToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                GenerateWorkOrdersUsingFilters(RoadsoftLayerType.Guardrail);
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
        }

        /// <summary>
        /// Generates sign work orders from the current filters.
        /// </summary>
        private void signWorkOrderFromFilterToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                GenerateWorkOrdersUsingFilters(RoadsoftLayerType.Sign);
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
        }

		/// <summary>
		/// Generates traffic signal work orders from the current filters.
		/// </summary>
		private void trafficSignalWorkOrderFromFilterToolStripMenuItem_Click(object sender, EventArgs e)
		{
            try
            {
                GenerateWorkOrdersUsingFilters(RoadsoftLayerType.TrafficSignal);
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
        }


        /// <summary>
        /// Opens the menu listing the work order attributes that can be set.
        /// </summary>
        private void _SetButton_Click(object sender, EventArgs e)
        {
            try
            {
                _SetContextMenuStrip.Show(Cursor.Position);
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
        }

        /// <summary>
        /// Sets the assignee column. The DropDown style allows typed text as well as the known
        /// assignees, and the value is stored as varchar(50).
        /// </summary>
        private void _AssignedToToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                string columnName = this.ColAssignedTo;
                // Known assignees come from the cached combobox entries; a missing key leaves
                // users null.
                _ComboboxEntries.TryGetValue(this.ColAssignedTo, out string[] users);
                string windowTitle = "Set Work Order Assignment";
                string comboboxLabelText = "Assignees";
                ComboBoxStyle style = ComboBoxStyle.DropDown;
                string sqlType = "[varchar] (50)";
                // False here, as for the other free-text attributes. Status and priority, which
                // pass a lookup table name instead of values, pass true.
                bool selectValueAndUpdateValueLabel = false;
                SetWorkOrderAttribute(columnName, windowTitle, comboboxLabelText, style, users, sqlType, selectValueAndUpdateValueLabel);
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
        }

        /// <summary>
        /// Same flow as the assignee setter, applied to the authorizer column with the cached
        /// authorizer list.
        /// </summary>
        private void _AuthorizedByToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                string columnName = this.ColWorkAuthBy;
                string windowTitle = "Set Work Order Authorization";
                string comboboxLabelText = "Authorizers";
                _ComboboxEntries.TryGetValue(this.ColWorkAuthBy, out string[] authorizers);
                ComboBoxStyle style = ComboBoxStyle.DropDown;
                string sqlType = "[varchar] (50)";
                bool selectValueAndUpdateValueLabel = false;
                SetWorkOrderAttribute(columnName, windowTitle, comboboxLabelText, style, authorizers, sqlType, selectValueAndUpdateValueLabel);
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
        }

        /// <summary>
        /// Description is stored as SQL text rather than varchar(50), and earlier descriptions are
        /// offered in the dropdown.
        /// </summary>
        private void _DescriptionToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                _ComboboxEntries.TryGetValue(this.ColDescription, out string[] descriptions);
                string columnName = this.ColDescription;
                string windowTitle = "Set Work Order Description";
                string comboboxLabelText = "Description";
                ComboBoxStyle style = ComboBoxStyle.DropDown;
                string sqlType = "text";
                bool selectValueAndUpdateValueLabel = false;
                SetWorkOrderAttribute(columnName, windowTitle, comboboxLabelText, style, descriptions, sqlType, selectValueAndUpdateValueLabel);
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
        }

        /// <summary>
        /// Status is an int column whose values come from a lookup table. DropDownList allows only
        /// listed entries, so no free text can reach the int column.
        /// </summary>
        private void _StatusToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                // A one-element array naming the lookup table, where the text attributes pass
                // their cached values.
                string[] lookupTableNames = {"zlkWO_Status"};
                string columnName = this.ColStatus;
                string windowTitle = "Set Work Order Status";
                string comboboxLabelText = "Status";
                ComboBoxStyle style = ComboBoxStyle.DropDownList;
                string sqlType = "int";
                bool selectValueAndUpdateValueLabel = true;
                SetWorkOrderAttribute(columnName, windowTitle, comboboxLabelText, style, lookupTableNames, sqlType, selectValueAndUpdateValueLabel);
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
        }

        /// <summary>
        /// Same lookup-driven flow as status, using the priority lookup table and priority column.
        /// </summary>
        private void _PriorityToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                string[] lookupTableNames = {"zlkWO_Priority"};
                string columnName = this.ColwoPriority;
                string windowTitle = "Set Work Order Priority";
                string comboboxLabelText = "Priority";
                ComboBoxStyle style = ComboBoxStyle.DropDownList;
                string sqlType = "int";
                bool selectValueAndUpdateValueLabel = true;
                SetWorkOrderAttribute(columnName, windowTitle, comboboxLabelText, style, lookupTableNames, sqlType, selectValueAndUpdateValueLabel);
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
        }

        /// <summary>
        /// Opens the apply-to menu; its items attach details from the map selection or from
        /// criteria.
        /// </summary>
        private void _ApplyTo_Click(object sender, EventArgs e)
        {
            try
            {
                _ApplyWorkOrderToContextMenuStrip.Show(Cursor.Position);
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
        }

        /// <summary>
        /// Applies the single checked work order to details from the current selection (flag false)
        /// and then reloads the form data.
        /// </summary>
        private void _FromSelectionToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                // Single requires exactly one visible checked row. Zero or several throw, so the
                // handler stops in the catch before anything is written.
                var rowSelected = _WorkOrderDataGridView.Rows.Cast<DataGridViewRow>().Single(row => row.Visible && (bool)row.Cells[ColselectedColumn].Value);
                // The row's asset type text must equal a module Name, or First throws.
                var module = RoadsoftLayerType.Modules.First(rlt => rlt.Name == rowSelected.Cells[ColAssetType].Value.ToString());
                // A cell that does not parse leaves workOrderID at 0, and 0 is still passed on.
                int.TryParse(rowSelected.Cells[ColWorkOrderID].Value.ToSafeString(), out int workOrderID);

                using (SqlConnection connection = new SqlConnection(((SqlServerConnectionInfo)CoreUtils.GlobalUserInfo.ConnectionInfo).ADONETConnectionString))
                {
                    connection.Open();
                    ApplyWorkOrderToDetails(connection, workOrderID, module, false);
                }

                // Runs after the connection is disposed, reloading the form so the grid shows the
                // new details.
                ResetFormData();
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
        }

        /// <summary>
        /// Like the selection path, but the details come from criteria built in
        /// WorkOrderControlFilterBuilderForm, and ApplyWorkOrderToDetails receives true.
        /// </summary>
        private void _FromCriteriaToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                var rowSelected = _WorkOrderDataGridView.Rows.Cast<DataGridViewRow>().Single(row => row.Visible && (bool)row.Cells[ColselectedColumn].Value);
                int.TryParse(rowSelected.Cells[ColWorkOrderID].Value.ToSafeString(), out int workOrderID);
                var module = RoadsoftLayerType.Modules.First(rlt => rlt.Name == rowSelected.Cells[ColAssetType].Value.ToString());
                // The current view's map layer for the module must be a BuiltinMapLayer, or the
                // cast throws.
                var layer = (BuiltinMapLayer)(_ViewManager.CurrentView.MapLayers[module]);

                using (SqlConnection connection = new SqlConnection(((SqlServerConnectionInfo)CoreUtils.GlobalUserInfo.ConnectionInfo).ADONETConnectionString))
                {
                    connection.Open();
                    // The filter builder shares the open connection, and the apply step after it
                    // uses that same connection.
                    using (var wocfbf = new WorkOrderControlFilterBuilderForm(_ViewManager, layer, connection))
                    {
                        wocfbf.ShowDialog();
                        // On cancel the method returns before ResetFormData, so the form is not
                        // reloaded.
                        if (wocfbf.DialogResult != DialogResult.OK)
                        {
                            return;
                        }

                        ApplyWorkOrderToDetails(connection, workOrderID, module, true);
                    }
                }

                ResetFormData();
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
        }

        /// <summary>
        /// Opens the menu offering compact or full printing.
        /// </summary>
        private void _PrintButton_Click(object sender, EventArgs e)
        {
            try
            {
                _PrintContextMenuStrip.Show(Cursor.Position);
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
        }

        /// <summary>
        /// Puts the checked work orders into a temp table and opens a compact print preview for
        /// each asset type among them.
        /// </summary>
        private void _PrintCompactWorkOrdersToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                using (var connection = new SqlConnection(((SqlServerConnectionInfo)CoreUtils.GlobalUserInfo.ConnectionInfo).ADONETConnectionString))
                {
                    connection.Open();

                    // Returns false when nothing is selected. Its out list holds the asset type
                    // names present, and each branch below tests membership by name.
                    if (!this.AddSelectedWorkOrdersToTempTable(connection, out List<object> assetTypesSelected))
                    {
                        MessageBox.Show(this, "Please select Work Order(s) to Print.", "Select Work Order", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        return;
                    }

                    // Culverts
                    if (assetTypesSelected.Contains(RoadsoftLayerType.Culvert.ToString()))
                    {
                        // The branches run in a fixed order, so a selection spanning culverts and
                        // signs opens the culvert preview first and then the sign preview. All of
                        // them use the one open connection that holds the temp table.
                        this.SendSelectedCulvertsToCompactPrintPreviewForm(connection);
                    }

                    // Guardrails
                    if (assetTypesSelected.Contains(RoadsoftLayerType.Guardrail.ToString()))
                    {
                        this.SendSelectedGuardrailsToCompactPrintPreviewForm(connection);
                    }

                    // Sidewalk
                    if (assetTypesSelected.Contains(RoadsoftLayerType.Sidewalk.ToSafeString()))
                    {
                        SendSelectedSidewalksToCompactPrintPreviewForm(connection);
                    }

                    // Sign
                    if (assetTypesSelected.Contains(RoadsoftLayerType.Sign.ToString()))
                    {
                        this.SendSelectedSignsToCompactPrintPreviewForm(connection);
                    }

                    // Signal
                    if (assetTypesSelected.Contains(RoadsoftLayerType.TrafficSignal.ToString()))
                    {
                        this.SendSelectedSignalsToCompactPrintPreviewForm(connection);
                    }
                }
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
        }

        /// <summary>
        /// Same flow as compact printing, but each asset type opens its full print preview.
        /// </summary>
        private void _PrintFullWorkOrdersToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                using (var connection = new SqlConnection(((SqlServerConnectionInfo)CoreUtils.GlobalUserInfo.ConnectionInfo).ADONETConnectionString))
                {
                    connection.Open();

                    // Fills the temp table on this connection; the previews below read from it
                    // while the connection stays open.
                    if (!this.AddSelectedWorkOrdersToTempTable(connection, out List<object> assetTypesSelected))
                    {
                        MessageBox.Show(this, "Please select Work Order(s) to Print.", "Select Work Order", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        return;
                    }

                    // Culverts
                    if (assetTypesSelected.Contains(RoadsoftLayerType.Culvert.ToString()))
                    {
                        this.SendSelectedCulvertsToFullPrintPreviewForm(connection);
                    }

                    // Guardrails
                    if (assetTypesSelected.Contains(RoadsoftLayerType.Guardrail.ToString()))
                    {
                        this.SendSelectedGuardrailsToFullPrintPreviewForm(connection);
                    }

                    // Sidewalk
                    if (assetTypesSelected.Contains(RoadsoftLayerType.Sidewalk.ToString()))
                    {
                        this.SendSelectedSidewalksToFullPrintPreviewForm(connection);
                    }

                    // Sign
                    if (assetTypesSelected.Contains(RoadsoftLayerType.Sign.ToString()))
                    {
                        this.SendSelectedSignsToFullPrintPreviewForm(connection);
                    }

                    // Signal
                    if (assetTypesSelected.Contains(RoadsoftLayerType.TrafficSignal.ToString()))
                    {
                        this.SendSelectedSignalsToFullPrintPreviewForm(connection);
                    }
                }
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
        }

        /// <summary>
        /// Removes the checked work order items through the WorkOrderControl_RemoveDetails
        /// procedure and then reloads only the detail data.
        /// </summary>
        private void _RemoveAssetFromWorkOrderButton_Click(object sender, EventArgs e)
        {
            try
            {
                // Single throws unless exactly one row of _AllWorkOrders is checked, so removal
                // needs one selected work order.
                var ID = _AllWorkOrders.Rows.Cast<DataRow>().Single(row => (bool)row[ColselectedColumn])[ColWorkOrderID].ToString();
                using (var connection = new SqlConnection(((SqlServerConnectionInfo)CoreUtils.GlobalUserInfo.ConnectionInfo).ADONETConnectionString))
                {
                    connection.Open();
                    // Fills the temp table with the checked detail items and returns the procedure
                    // parameters; false means no item is checked.
                    if (!AddSelectedWorkOrderDetailsToTempTable(connection, out List<object> param))
                    {
                        MessageBox.Show(this, "Please select Work Order Item(s) to Remove.", "Select Work Order Item", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        return;
                    }

                    // The parameters gathered while filling the temp table are passed straight to
                    // the procedure, which runs on the same connection.
                    DALUtils.Procs.ExecuteNonQuery(connection, "WorkOrderControl_RemoveDetails", param.ToArray());
                    connection.Close();
                }

                ResetDetailFormData();
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
        }

        /// <summary>
        /// Sets an activity on the checked detail items of one asset type through the
        /// WorkOrderControl_UpdateDetail procedure.
        /// </summary>
        private void _SetActivityButton_Click(object sender, EventArgs e)
        {
            try
            {
                using (SqlConnection connection = new SqlConnection(((SqlServerConnectionInfo)CoreUtils.GlobalUserInfo.ConnectionInfo).ADONETConnectionString))
                {
                    connection.Open();
                    bool containsSelectedWorkOrderDetails = AddSelectedWorkOrderDetailsToTempTable(connection, out List<object> param);

                    // More than two entries is read as more than one asset type. This check comes
                    // before the empty check, so a mixed selection gets the one-asset-type
                    // message.
                    if (param.Count > 2)
                    {
                        MessageBox.Show("Please select only one asset type to continue.");
                        return;
                    }
                    else if (!containsSelectedWorkOrderDetails)
                    {
                        MessageBox.Show(this, "Please select Work Order(s) to Update.", "Select Work Order", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        return;
                    }

                    // The first entry is taken as the asset type name and must match a module
                    // Name, or First throws.
                    var module = RoadsoftLayerType.Modules.First(rlt => rlt.Name == param.First().ToString());
                    // Each module has its own activity lookup table, which fills the dropdown.
                    string[] lookupTableNames = {this.GetActivityLookupTableName(module)};
                    string windowTitle = "Set Activity";
                    string comboBoxLabelText = "Activities";
                    ComboBoxStyle style = ComboBoxStyle.DropDownList;
                    bool selectValueAndUpdateValueLabel = true;
                    using (var form = new WorkOrderControlSetAttributeForm(_ViewManager, lookupTableNames, windowTitle, comboBoxLabelText, style, selectValueAndUpdateValueLabel))
                    {
                        form.StartPosition = FormStartPosition.CenterParent;
                        var dr = form.ShowDialog(this);

                        if (DialogResult.OK != dr)
                        {
                            return;
                        }

                        // A value that does not parse becomes 0. The "Value" name and its value
                        // are appended, so one asset type's two entries grow to four before the
                        // update.
                        int.TryParse(form.SelectedValue, out int value);
                        param.Add("Value");
                        param.Add(value);
                    }

                    DALUtils.Procs.ExecuteNonQuery(connection, "WorkOrderControl_UpdateDetail", param.ToArray());
                    connection.Close();
                }

                // Runs after the connection is closed, reloading only the detail rows to show the
                // new activity.
                ResetDetailFormData();
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
        }
    }
}
