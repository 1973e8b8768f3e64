using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DALRINOR.Common.DB.PCL;
using DALRINOR.Common.Extensions.PCL;
using DALRINOR.Entity.Storage.TSQL;
using DALRINOR.Roadsoft.Shared.PCL;
using VELVATEC.Common.DB.DALUtils;
using VELVATEC.Roadsoft.Shared;

namespace VELVATEC.Roadsoft.Core
{
    public partial class WorkOrderControlForm : RSLDCBaseForm
    {
        #region Control Methods

        //IMPORTANT NOTE: Any new asset types added also need to be added to the table WorkOrderControl_WorkType

        /// <summary>
        /// Function to update a single column of a single WorkOrder
        /// </summary>
        /// <param name="column">
        ///     The SQL string naming the column in the WorkOrder table to update
        ///     This Column should exist and not be null in all types of assets that make up the Work Order(ex: Start Date of a WorkOrder runs through)
        ///     Additionally, it should exist for all Asset Types (currently: Culvert, Guardrail, Sign, TrafficSignal) do not use 
        /// </param>
        /// <param name="val">Value to set the column to</param>
        /// <param name="colType">String name of the type that the column is measuring</param>
        private void UpdateWorkOrderColumn(string column, string val, string colType)
        {
            // Reads and writes go through one connection because #SelectedWorkOrders is a session
            // temp table, and WorkOrderControl_Update can only see it from that same session.
            using (var cnn = new SqlConnection(((SqlServerConnectionInfo)CoreUtils.GlobalUserInfo.ConnectionInfo).ADONETConnectionString))
            {
                cnn.Open();
                //Step 1: create temp table of IDs for Work Orders selected
                var cmd = "Create Table #SelectedWorkOrders (ID [int], AssetType [varchar] (50), Value " + colType + ") ";
                // Despite its name, this flag turns true once at least one row has been inserted.
                // When it stays false, the "please select" message is shown instead of an update.
                var showNoErrorMessage = false;

                var assets = new List<string>();
                DAL.Inline.ExecuteNonQuery(cnn, cmd);
                // Only rows that are both visible and ticked are sent, so hidden selections are
                // ignored.
                foreach (DataGridViewRow r in _WorkOrderDataGridView.Rows)
                {
                    var objectList = new List<object>();
                    // The selected cell is cast straight to bool, so every row must hold true or
                    // false there, never null or DBNull.
                    if (r.Visible && (bool)r.Cells[ColselectedColumn].Value)
                    {
                        var workOrderID = r.Cells[ColWorkOrderID].Value.ToSafeString();
                        var assetTypeString = r.Cells[ColAssetType].Value.ToSafeString();

                        cmd = @"INSERT INTO dbo.#SelectedWorkOrders (ID, AssetType, Value) 
                                       VALUES (@ID,@AssetType,@Value) ";
                        objectList.Add("@ID");
                        objectList.Add(workOrderID);
                        objectList.Add("@AssetType");
                        objectList.Add(assetTypeString);
                        objectList.Add("@Value");
                        objectList.Add(val);
                        DAL.Inline.ExecuteNonQuery(cnn, cmd, objectList.ToArray());

                        // The argument list for the procedure is read as name/value pairs. Each
                        // distinct asset type is added twice, becoming a parameter named after the
                        // type whose value is the same type, for example "Sign", "Sign". The
                        // Contains check keeps a type from being passed more than once when
                        // several work orders share it.
                        if (!assets.Contains(assetTypeString))
                        {
                            assets.Add(assetTypeString);
                            assets.Add(assetTypeString);
                        }
                        showNoErrorMessage = true;
                    }
                }

                if (!showNoErrorMessage)
                {
                    MessageBox.Show(this, "Please select Work Order(s) to Update.", "Select Work Order",
                        MessageBoxButtons.OK, MessageBoxIcon.Information);
                    // This early return leaves the form's data as it was, so ResetFormData runs
                    // only after an update has been sent.
                    return;
                }
                //Step 2: Update Work Orders with proper value(s)

                if (showNoErrorMessage)
                {
                    // "Column" and the column name form the last name/value pair, naming which
                    // WorkOrder column the procedure sets from #SelectedWorkOrders.Value.
                    assets.Add("Column");
                    assets.Add(column);
                    DAL.Procs.ExecuteNonQuery(cnn, "WorkOrderControl_Update", assets.ToArray());
                }

                // The temp table disappears when this session closes, so nothing remains between
                // calls.
                cnn.Close();
            }
            // The grid is reloaded so the new values show and the selection counts start again.
            ResetFormData();
        }

        /// <summary>
        /// Opens Set Attribute Form and
        /// </summary>
        /// <param name="column">
        ///     The SQL string naming the column in the WorkOrder table to update
        ///     This Column should exist and not be null in all types of assets that make up the Work Order(ex: Start Date of a WorkOrder runs through)
        ///     Additionally, it should exist for all Asset Types (currently: Culvert, Guardrail, Sign, TrafficSignal)
        /// </param>
        /// <param name="dialogTitle">The title of the Form the user sees</param>
        /// <param name="args">
        ///     This array is used as follows:
        ///     [0] the name of the lookup table (not necessary unless isLookup is true)
        /// </param>
        /// <param name="colType">String name of the type that the column is measuring</param>
        /// <param name="listName">The name in the listbox</param>
        /// <param name="style">What is the neccessary style for entering this data: a dropdown(with drop down styling) or a basic maskedtextbox (with no styling)</param>
        /// <param name="isLookup">Is this a field with data from a lookup table or not</param>
        private void SetWorkOrderAttribute(string colString, string dialogTitle, string listName, ComboBoxStyle style, string[] args, string colType, bool isLookup)
        {
            // _CheckedWorkOrders is kept by UpdateUsableOptionsAndCheckCounts. Checking it here
            // avoids opening the dialog when nothing is selected.
            if (_CheckedWorkOrders == 0)
            {
                MessageBox.Show(this, "No Selections Made. Please select Work Order(s) to Update.", "Select Work Order",
                        MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            else
            {
                DialogResult result;
                using (WorkOrderControlSetAttributeForm form = new WorkOrderControlSetAttributeForm(_ViewManager, args, dialogTitle, listName, style, isLookup, false))
                {
                    form.StartPosition = FormStartPosition.CenterParent;
                    result = form.ShowDialog(this);
                    if (DialogResult.OK != result)
                    {
                        return;
                    }

                    var val = form.SelectedValue;

                    // The chosen value goes in as text, and SQL Server converts it to colType when
                    // it is inserted into the temp table.
                    this.UpdateWorkOrderColumn(colString, val.ToSafeString(), colType);
                }
            }
        }

        /// <summary>
        /// Get the lookup table name during Activity changes for each asset type
        /// </summary>
        /// <param name="assetType"></param>
        /// <returns></returns>
        private string GetActivityLookupTableName(RoadsoftLayerType assetType)
        {
            // Signs use a WorkType table, while the other asset types use an Activity table.
            if (assetType == RoadsoftLayerType.Sign) return "zlkSIGN_WorkType";
            if (assetType == RoadsoftLayerType.Culvert) return "zlkCULV_Activity";
            if (assetType == RoadsoftLayerType.Guardrail) return "zlkGRAIL_Activity";
            if (assetType == RoadsoftLayerType.TrafficSignal) return "zlkSIGNAL_Activity";

            // Sidewalk and any other layer type have no activity table here, so callers that pass
            // them get this exception before any activity dialog opens.
            throw new InvalidEnumArgumentException("Lookup table for asset is undefined");
        }

        /// <summary>
        /// Method that opens the GroupSelectForm and Set Attribute Form for the user to apply WorkOrders to Details that they choose.
        /// </summary>
        /// <param name="connection"></param>
        /// <param name="workOrderID"></param>
        /// <param name="assetType"></param>
        /// <param name="useTempTableInGroupSelectForm"></param>
        private void ApplyWorkOrderToDetails(SqlConnection connection, int workOrderID, RoadsoftLayerType assetType, bool useTempTableInGroupSelectForm = false)
        {
            const string groupSelectFormTitle = "Work Order Asset Assignment";

            // The group select form uses the same connection as the procedure call below, so any
            // temp table it fills in this session is still visible when the work order is applied.
            using (var form = new GroupSelectForm(connection, CoreUtils.GlobalUserInfo.SessionID, assetType.ToSafeString(), groupSelectFormTitle, useTempTableInGroupSelectForm))
            {
                var result = form.ShowDialog(this);
                if (DialogResult.OK != result)
                {
                    // Cancelling the asset choice stops the whole assignment, and the activity
                    // dialog is never shown.
                    return;
                }
            }

            var attributeList = new[] { GetActivityLookupTableName(assetType) };
            const string dialogTitle = "Select Activity";
            const string listName = "Activities";
            const ComboBoxStyle dropDownStyle = ComboBoxStyle.DropDownList;
            const bool isLookup = true;

            using (var form = new WorkOrderControlSetAttributeForm(_ViewManager, attributeList, dialogTitle, listName, dropDownStyle, isLookup, false))
            {
                DialogResult result = form.ShowDialog(this);
                if (DialogResult.OK != result)
                {
                    return;
                }

                // The last two arguments form a name/value pair in which the asset type is both
                // the parameter name and its value, the same convention used for the update
                // procedure.
                DAL.Procs.ExecuteNonQuery(connection, "WorkOrderControl_ApplyWorkOrderToAssets",
                    "WorkOrderID", workOrderID,
                    "WorkType", form.SelectedValue,
                    assetType.ToSafeString(),
                    assetType.ToSafeString());
            }
        }
        /// <summary>
        /// Temp Table-based function that applies attributes to selected work orders
        /// </summary>
        /// <param name="connection"> Sql Connection </param>
        /// <returns> Whether or not something has been selected </returns>
        private bool AddSelectedWorkOrderDetailsToTempTable(SqlConnection connection, out List<object> selectedAssetTypes)
        {
            //Create TempTable
            selectedAssetTypes = new List<object>();
            string selectedAssetType = null;
            // Both temp table helpers create #SelectedWorkOrders. The connection must not already
            // hold a table by that name, or the CREATE fails.
            var cmd = @"CREATE TABLE #SelectedWorkOrders (WorkOrderID int, AssetID int, SubAssetID int, AssetType [varchar] (50)) ";
            var selectionsMade = false;

            DAL.Inline.ExecuteNonQuery(connection, cmd);
            // Visibility here comes from the detail rows whose parent work order is expanded, as
            // set by ToggleDetailRows.
            var entries = _DetailDataGridView.Rows.Cast<DataGridViewRow>().Where(r => (bool)r.Cells[ColselectedColumn].Value && r.Visible).ToArray();
            foreach (var row in entries)
            {
                if (row.Visible && (bool)row.Cells[ColselectedColumn].Value)
                {
                    var workOrderID = row.Cells[ColWorkOrderID].Value.ToSafeString();
                    var assetID = row.Cells[ColAssetID].Value.ToSafeString();
                    // SubAssetID uses ToString rather than ToSafeString, so this cell must never
                    // be null.
                    var subAssetID = row.Cells[ColSubAssetID].Value.ToString();
                    selectedAssetType = row.Cells[ColAssetType].Value.ToSafeString();

                    //Fix for Supports in Work Orders. Supports are apart of Signs; Supports do not exist on their own (Ex: Can't have a Support and no Sign
                    if (selectedAssetType == "Support")
                    {
                        selectedAssetType = "Sign";
                    }

                    cmd = @"INSERT INTO dbo.#SelectedWorkOrders (WorkOrderID, AssetID, SubAssetID, AssetType) 
                                       VALUES (@WorkOrderID, @AssetID, @SubAssetID, @AssetType) ";

                    var objectList = new List<object>();
                    objectList.Add("@WorkOrderID");
                    objectList.Add(workOrderID);
                    objectList.Add("@AssetID");
                    objectList.Add(assetID);
                    objectList.Add("@SubAssetID");
                    objectList.Add(subAssetID);
                    objectList.Add("@AssetType");
                    objectList.Add(selectedAssetType);

                    DAL.Inline.ExecuteNonQuery(connection, cmd, objectList.ToArray());
                    // Asset types are gathered as name/value pairs, with the type added twice,
                    // ready to be passed as procedure arguments.
                    if (!selectedAssetTypes.Contains(selectedAssetType))
                    {
                        selectedAssetTypes.Add(selectedAssetType);
                        selectedAssetTypes.Add(selectedAssetType);
                    }
                    selectionsMade = true;
                }
            }

            // Returns false when no visible row was ticked. The temp table has still been created
            // on the connection in that case.
            return selectionsMade;
        }

        /// <summary>
        /// Temp Table-based function that applies attributes to selected work orders
        /// </summary>
        ///<param name="connection">Sql Connection </param>
        ///<returns>Whether or not something has been selected</returns>
        private bool AddSelectedWorkOrdersToTempTable(SqlConnection connection, out List<object> selectedAssetTypes)
        {
            //Create TempTable
            selectedAssetTypes = new List<object>();
            string selectedAssetType = null;
            var cmd = @"CREATE TABLE #SelectedWorkOrders (WorkOrderID int, AssetType [varchar] (50)) ";
            var selectionsMade = false;

            DAL.Inline.ExecuteNonQuery(connection, cmd);

            // The rows are already filtered, so the repeated check inside the loop always passes
            // for them.
            var entries = _WorkOrderDataGridView.Rows.Cast<DataGridViewRow>().Where(r => (bool)r.Cells[ColselectedColumn].Value && r.Visible).ToArray();
            foreach (var row in entries)
            {
                if (row.Visible && (bool)row.Cells[ColselectedColumn].Value)
                {
                    var workOrderID = row.Cells[ColWorkOrderID].Value.ToSafeString();
                    selectedAssetType = row.Cells[ColAssetType].Value.ToSafeString();

                    cmd = @"INSERT INTO dbo.#SelectedWorkOrders (WorkOrderID, AssetType) 
                                       VALUES (@WorkOrderID, @AssetType) ";
                    // The work order ID is sent as text and converted by SQL Server to the int
                    // column.
                    DAL.Inline.ExecuteNonQuery(connection, cmd, "@WorkOrderID", workOrderID, "@AssetType", selectedAssetType);
                    // Each distinct type is kept as a name/value pair, for example "Culvert",
                    // "Culvert", for passing to a procedure.
                    if (!selectedAssetTypes.Contains(selectedAssetType))
                    {
                        selectedAssetTypes.Add(selectedAssetType);
                        selectedAssetTypes.Add(selectedAssetType);
                    }
                    selectionsMade = true;
                }
            }

            return selectionsMade;
        }

        /// <summary>
        /// Method to Generate Work Orders using Filters
        /// </summary>
        private void GenerateWorkOrdersUsingFilters(RoadsoftLayerType assetType)
        {
            // The cast requires that the current view's layer for this asset type is a built-in
            // layer.
            BuiltinMapLayer layerToBeFiltered = (BuiltinMapLayer)_ViewManager.CurrentView.MapLayers[assetType];

            using (var connection = new SqlConnection(((SqlServerConnectionInfo)CoreUtils.GlobalUserInfo.ConnectionInfo).ADONETConnectionString))
            {
                connection.Open();

                // The filter form is given the same open connection, so whatever it stores for
                // this session is still available to the later steps and to
                // WorkOrderControl_GenerateMassWorkOrders.
                using (var form = new WorkOrderControlFilterBuilderForm(_ViewManager, layerToBeFiltered, connection))
                {
                    form.ShowDialog();
                    if (form.DialogResult != DialogResult.OK)
                    {
                        // Returning from inside the using block still closes the connection, and
                        // SetupForm is skipped when the user cancels.
                        return;
                    }
                }
                const string groupSelectFormTitle = "Work Order Asset Assignment";

                // The final argument is true here, unlike the default false in
                // ApplyWorkOrderToDetails, so the group select form works from the temp table
                // data.
                using (var form = new GroupSelectForm(connection, CoreUtils.GlobalUserInfo.SessionID, assetType.ToSafeString(), groupSelectFormTitle, true))
                {
                    var result = form.ShowDialog(this);
                    if (DialogResult.OK != result)
                    {
                        return;
                    }
                }

                var attributeList = new[] { GetActivityLookupTableName(assetType) };
                const string dialogTitle = "Select Activity";
                const string listName = "Activities";
                const ComboBoxStyle dropDownStyle = ComboBoxStyle.DropDownList;
                const bool isLookup = true;

                using (var form = new WorkOrderControlSetAttributeForm(_ViewManager, attributeList, dialogTitle, listName, dropDownStyle, isLookup, true))
                {
                    var result = form.ShowDialog(this);
                    if (DialogResult.OK != result)
                    {
                        return;
                    }
                    // The asset type is passed as a name/value pair, with itself as both name and
                    // value, followed by the chosen activity as WorkType.
                    DAL.Procs.ExecuteNonQuery(connection, "WorkOrderControl_GenerateMassWorkOrders", assetType.ToSafeString(),
                        assetType.ToSafeString(), "WorkType", form.SelectedValue);
                }
            }

            // The form is rebuilt only after work orders have been generated. Every cancel path
            // above returns before this line.
            this.SetupForm();
        }

        /// <summary>
        /// Function to add to the user info about how many
        /// </summary>
        /// <param name="row">Row of restul that we want to read</param>
        private void UpdateUsableOptionsAndCheckCounts(DataRow r)
        {
            //Update the amount of different asset types that the user as selected
            string rowAssetType = r[ColAssetType].ToSafeString();

            // The row's selected value has already changed, so true means it was just ticked and
            // false means it was just unticked.
            if ((bool)r["selectedColumn"])
            {
                _CheckedWorkOrders++;

                if (_SelectedWorkOrderAssetTypes.ContainsKey(rowAssetType))
                {
                    _SelectedWorkOrderAssetTypes[rowAssetType] += 1;
                }
                else
                {
                    _SelectedWorkOrderAssetTypes.Add(rowAssetType, 1);
                }
            }
            else
            {
                // A row can only be unticked after it was ticked, so every decrement must follow a
                // matching increment for the same asset type.
                _CheckedWorkOrders--;

                if (_SelectedWorkOrderAssetTypes.ContainsKey(rowAssetType))
                {
                    _SelectedWorkOrderAssetTypes[rowAssetType] -= 1;

                    if (_SelectedWorkOrderAssetTypes[rowAssetType] == 0)
                    {
                        // Types whose count drops to zero are removed, so the dictionary's Count
                        // is the number of distinct asset types selected. For example, ticking 2
                        // Signs and then 1 Culvert gives {Sign:2, Culvert:1}, and unticking the
                        // Culvert leaves a Count of 1.
                        _SelectedWorkOrderAssetTypes.Remove(rowAssetType);
                    }
                }
                else
                {
                    // Reaching this line means the counts have lost track of the grid.
                    throw new InvalidConstraintException("Invalid State: cannot decrement because selected amount must first be incremented.");
                }
            }

            //Update the UI
            _CheckedWorkOrdersLabel.Text = _CheckedWorkOrders.ToString();

            //Update what the user can do with the current amount of Work Orders Selected
            if (_SelectedWorkOrderAssetTypes.Count <= 1)
            {
                // Setting an activity or applying as a map selection needs a single asset type,
                // since each type has its own activity table. Zero types also leaves these buttons
                // enabled.
                _SetActivityButton.Enabled = true;
                _ApplyAsMapSelectionButton.Enabled = true;
            }
            else
            {
                _SetActivityButton.Enabled = false;
                _ApplyAsMapSelectionButton.Enabled = false;
            }

            if (_CheckedWorkOrders == 1)
            {
                // Applying to assets and removing an asset work on exactly one work order.
                _ApplyToButton.Enabled = true;
                _RemoveAssetFromWorkOrderButton.Enabled = true;
            }
            else
            {
                _ApplyToButton.Enabled = false;
                _RemoveAssetFromWorkOrderButton.Enabled = false;
            }
        }

        /// <summary>
        /// Function to hide all children rows of a given parent row.
        /// </summary>
        /// <param name="parent">The row for which we are hiding the children</param>
        /// <param name="visibility">The visibility for the rows</param>
        private void ToggleGroupDetailRows(DataRow[] parents, bool visibility)
        {
            // Clearing the current cell first stops the grid from keeping a selected row while
            // many rows change visibility.
            _DetailDataGridView.CurrentCell = null; // makes it so that the row doesn't stay selected
            foreach (var parentRow in parents)
            {
                ToggleDetailRows(parentRow, visibility);
            }

            _VisibleWorkOrderDetailsLabel.Text = _VisibleWorkOrderDetails.ToString();
            _CheckedWorkOrderDetailsLabel.Text = _CheckedWorkOrderDetails.ToString();

        }

        /// <summary>
        /// WorkOrderDetails: Function to show the detail rows we would like to see in the DataGridView object
        /// </summary>       
        /// <param name="parent"> This rows children we would like to display </param>
        private void ToggleDetailRows(DataRow parent, bool visibility)
        {
            //Select all rows that are the parent's children
            DataRow[] childrenRows = GetChildRows(parent);

            // Focusing the grid after clearing the current cell keeps any row from showing as
            // selected.
            _DetailDataGridView.CurrentCell = null; // makes it so that the row doesn't stay selected
            _DetailDataGridView.Focus();
            foreach (var childRow in childrenRows)
            {
                if (visibility)
                {
                    // ColIsParentSelected holds "0" or "1" as a string and must be cast to string.
                    // Changing only rows whose flag differs keeps the counters from counting the
                    // same row twice. For example, expanding a parent that is already expanded
                    // leaves _VisibleWorkOrderDetails unchanged.
                    if ((string)childRow[ColIsParentSelected] == "0")
                    {
                        // if the row is visible and selected
                        if ((bool)childRow[ColselectedColumn])
                        {
                            _CheckedWorkOrderDetails++;
                        }
                        childRow[ColIsParentSelected] = "1";
                        _VisibleWorkOrderDetails++;
                    }
                }
                else
                {
                    if ((string)childRow[ColIsParentSelected] == "1")
                    {
                        // if the row is visible and selected
                        if ((bool)childRow[ColselectedColumn])
                        {
                            _CheckedWorkOrderDetails--;
                        }

                        childRow[ColIsParentSelected] = "0";
                        _VisibleWorkOrderDetails--;
                    }
                }
            }

            _CheckedWorkOrderDetailsLabel.Text = _CheckedWorkOrderDetails.ToString();
            _VisibleWorkOrderDetailsLabel.Text = _VisibleWorkOrderDetails.ToString();
        }

        /// <summary>
        /// WorkOrderDetails: Function that gets the rows that the parent row needs to have shown or hidden
        /// </summary>
        /// <param name="parent">The row int the workOrder grid that has had the [+] or [-] changed</param>
        /// <returns></returns>
        private DataRow[] GetChildRows(DataRow parent)
        {
            DataRow[] foundChildrenArray;
            var workOrderID = (int)parent[ColWorkOrderID];
            var assetType = (string)parent[ColAssetType];
            var key = new KeyValuePair<int, string>(workOrderID, assetType);

            // Results are cached by (work order ID, asset type). Once a key has been cached, later
            // calls return the same array without scanning _AllWorkOrderDetails again.
            if (foundChildrenContainer.TryGetValue(key, out foundChildrenArray))
            {
                return foundChildrenArray;
            }

            //Regular Functionality
            if ((string)parent[ColAssetType] != "Sign")
            {
                foundChildrenArray = _AllWorkOrderDetails.Rows.Cast<DataRow>().Where(row =>
                    (int)row[ColWorkOrderID] == (int)parent[ColWorkOrderID] &&
                    (string)row[ColAssetType] == (string)parent[ColAssetType]).ToArray();

                foundChildrenContainer.Add(key, foundChildrenArray);
                return foundChildrenArray;
            }

            //Sign functionality with supports
            foundChildrenArray = _AllWorkOrderDetails.Rows.Cast<DataRow>().Where(row =>
                    ((int)row[ColWorkOrderID] == (int)parent[ColWorkOrderID]
                    && ((string)row[ColAssetType] == (string)parent[ColAssetType] || (string)row[ColAssetType] == "Support"))).ToArray();

            foundChildrenContainer.Add(key, foundChildrenArray);
            return foundChildrenArray;
        }

        /// <summary>
        /// Setting up layer name exception for building the GIS querying part of WorkOrder filters
        /// </summary>
        private string LayerNameException(string activeLayerName, string selectedAssetType)
        {
            // Returns an empty string except for Guardrail on a layer whose name contains "Grail",
            // where the shorter name is used.
            string setLayerName = "";
            if (selectedAssetType == "Guardrail" && activeLayerName.Contains("Grail"))
            {
                setLayerName = "Grail";
            }
            return setLayerName;
        }

        /// <summary>
        /// WorkOrderControlForm: Creates and sends the Full Print preview form for Sidewalks.
        /// </summary>
        private void SendSelectedSidewalksToFullPrintPreviewForm(SqlConnection connection)
        {
            var reportParameters = new[] 
            {
                RoadsoftLayerType.Sidewalk.ToString(),
                RoadsoftLayerType.Sidewalk.ToString()
            };

            DataSet reportData = null;
            // The stored procedure reads the asset type as a name/value pair. The number tells
            // GetDataSet how many result sets to expect for this report.
            reportData = DAL.Procs.GetDataSet(connection, "WorkOrderControl_PrintFull", 1, reportParameters);

            var path = Path.Combine(CoreUtils.ReportsPath, "Sidewalk.flxr");

            var subReportNames = new[] 
            {
                "SidewalkWorkOrder"
            };

            // The first sub report name is used as the main report, and the whole array is passed
            // so the other sub reports can be bound to the data set.
            using (var printPreviewForm = new ReportPreviewForm(path, subReportNames[0], reportData, null, subReportNames))
            {
                printPreviewForm.ShowDialog(this);
            }
        }

        /// <summary>
        /// WorkOrderControlForm: Creates and sends the Full Print preview form for Culverts.
        /// </summary>
        private void SendSelectedCulvertsToFullPrintPreviewForm(SqlConnection connection)
        {
            var reportParameters = new[] 
            {
                RoadsoftLayerType.Culvert.ToString(),
                RoadsoftLayerType.Culvert.ToString()
            };

            DataSet reportData = null;
            reportData = DAL.Procs.GetDataSet(connection, "WorkOrderControl_PrintFull", 1, reportParameters);

            var path = Path.Combine(CoreUtils.ReportsPath, "Culvert.flxr");

            var subReportNames = new[] 
            {
                "CulvertWorkOrder"
            };
            
            using (var printPreviewForm = new ReportPreviewForm(path, subReportNames[0], reportData, null, subReportNames))
            {
                printPreviewForm.ShowDialog(this);
            }
        }

        /// <summary>
        /// WorkOrderControlForm: Creates and sends the Full Print preview form for Guardrails.
        /// </summary>
        private void SendSelectedGuardrailsToFullPrintPreviewForm(SqlConnection connection)
        {
            var reportParameters = new[] 
            {
                RoadsoftLayerType.Guardrail.ToString(),
                RoadsoftLayerType.Guardrail.ToString()
            };

            DataSet reportData = null;
            reportData = DAL.Procs.GetDataSet(connection, "WorkOrderControl_PrintFull", 1, reportParameters);

            // The guardrail report file is named Grail rather than Guardrail.
            var path = Path.Combine(CoreUtils.ReportsPath, "Grail.flxr");

            var subReportNames = new[] 
            {
                "GuardrailWorkOrder"
            };

            using (var printPreviewForm = new ReportPreviewForm(path, subReportNames[0], reportData, null, subReportNames))
            {
                printPreviewForm.ShowDialog(this);
            }
        }

        /// <summary>
        /// WorkOrderControlForm: Creates and sends the Full Print preview form for Signs.
        /// </summary>
        private void SendSelectedSignsToFullPrintPreviewForm(SqlConnection connection)
        {
            var reportParameters = new[] 
            {
                RoadsoftLayerType.Sign.ToString(),
                RoadsoftLayerType.Sign.ToString()
            };

            DataSet reportData = null;
            // The sign report asks for 4 result sets, one for each of its four report names.
            reportData = DAL.Procs.GetDataSet(connection, "WorkOrderControl_PrintFull", 4, reportParameters);

            var path = Path.Combine(CoreUtils.ReportsPath, "Sign.flxr");

            var subReportNames = new[] 
            {
                "SignWorkOrder", "subSuppLoc", "subSuppDetails", "subSignDetails"
            };

            using (var printPreviewForm = new ReportPreviewForm(path, subReportNames[0], reportData, null, subReportNames))
            {
                printPreviewForm.ShowDialog(this);
            }
        }

        /// <summary>
        /// WorkOrderControlForm: Creates and sends the Full Print preview form for Traffic Signals.
        /// </summary>
        private void SendSelectedSignalsToFullPrintPreviewForm(SqlConnection connection)
        {
            var reportParameters = new[] 
            {
                RoadsoftLayerType.TrafficSignal.ToString(),
                RoadsoftLayerType.TrafficSignal.ToString()
            };

            DataSet reportData = null;
            reportData = DAL.Procs.GetDataSet(connection, "WorkOrderControl_PrintFull", 3, reportParameters);

            var path = Path.Combine(CoreUtils.ReportsPath, "TrafficSignal.flxr");

            var subReportNames = new[] 
            {
                "SignalWorkOrder", "subLocationDetails", "subSignalDetails"
            };

            using (var printPreviewForm = new ReportPreviewForm(path, subReportNames[0], reportData, null, subReportNames))
            {
                printPreviewForm.ShowDialog(this);
            }
        }

        /// <summary>
        /// WorkOrderControlForm: Creates and sends the Compact Print preview form for Culverts.
        /// </summary>
        private void SendSelectedCulvertsToCompactPrintPreviewForm(SqlConnection connection)
        {
            var reportParameters = new[] 
            {
                RoadsoftLayerType.Culvert.ToString(),
                RoadsoftLayerType.Culvert.ToString()
            };

            DataSet reportData = null;
            // Compact reports use a separate procedure and the same .flxr files as the full
            // reports, with a different set of report names.
            reportData = DAL.Procs.GetDataSet(connection, "WorkOrderControl_PrintCompact", 2, reportParameters);

            var path = Path.Combine(CoreUtils.ReportsPath, "Culvert.flxr");

            var subReportNames = new[]
            {
                "CulvertWorkOrderCompact", "WorkOrderDetails"
            };

            using (var printPreviewForm = new ReportPreviewForm(path, subReportNames[0], reportData, null, subReportNames))
            {
                printPreviewForm.ShowDialog(this);
            }
        }

        /// <summary>
        /// WorkOrderControlForm: Creates and sends the Compact Print preview form for Guardrails.
        /// </summary>
        private void SendSelectedGuardrailsToCompactPrintPreviewForm(SqlConnection connection)
        {
            var reportParameters = new[] 
            {
                RoadsoftLayerType.Guardrail.ToString(),
                RoadsoftLayerType.Guardrail.ToString()
            };

            DataSet reportData = null;
            // Compact guardrail asks for 3 result sets, covering the extra materials section in
            // WorkOrderMtrl.
            reportData = DAL.Procs.GetDataSet(connection, "WorkOrderControl_PrintCompact", 3, reportParameters);

            var path = Path.Combine(CoreUtils.ReportsPath, "Grail.flxr");

            var subReportNames = new[]
            {
                "GuardrailWorkOrderCompact", "WorkOrderDetails", "WorkOrderMtrl"
            };

            using (var printPreviewForm = new ReportPreviewForm(path, subReportNames[0], reportData, null, subReportNames))
            {
                printPreviewForm.ShowDialog(this);
            }
        }

        /// <summary>
        /// WorkOrderControlForm: Creates and sends the Compact Print preview form for Sidewalks.
        /// </summary>
        private void SendSelectedSidewalksToCompactPrintPreviewForm(SqlConnection connection)
        {
            var reportParameters = new[] 
            {
                RoadsoftLayerType.Sidewalk.ToString(),
                RoadsoftLayerType.Sidewalk.ToString()
            };

            DataSet reportData = null;
            reportData = DAL.Procs.GetDataSet(connection, "WorkOrderControl_PrintCompact", 2, reportParameters);

            var path = Path.Combine(CoreUtils.ReportsPath, "Sidewalk.flxr");

            var subReportNames = new[]
            {
                "SidewalkWorkOrderCompact", "WorkOrderDetails"
            };

            using (var printPreviewForm = new ReportPreviewForm(path, subReportNames[0], reportData, null, subReportNames))
            {
                printPreviewForm.ShowDialog(this);
            }
        }

        #endregion
    }
}
