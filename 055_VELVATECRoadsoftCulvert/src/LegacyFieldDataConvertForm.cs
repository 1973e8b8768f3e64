/*
 * Lists culverts that still carry a nonzero legacy Type or Shape code while their MaterialType or
 * ShapeType is still 0, and lets the user bulk-set that newer field for the checked rows. On
 * Shown, LoadDataGrid picks the type or shape query from the legacy-field combo and runs it behind
 * a LongProcessRunnerForm. It then binds the resulting DataView to the grid and fills the filter
 * combo from the codes that were loaded. The filter combo narrows the shared _DataView through
 * RowFilter, and the zoom and select buttons pass the UIDs of the highlighted rows to the map
 * layer. Apply gathers the checked IDs, asks for confirmation, writes them through a temp table
 * and bulk copy in one transaction, and then reloads the grid. HushHelper scopes keep the combo
 * change handlers from reloading or refiltering while the combos are being rebound.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using DALRINOR.Common.DB.PCL;
using DALRINOR.Common.DB.PCL.DALUtils;
using DALRINOR.Common.PCL;
using DALRINOR.Common.Utils;
using DALRINOR.Common.WinForms;
using DALRINOR.Entity.Storage.TSQL;
using System.Data.SqlClient;
using VELVATEC.Roadsoft.Core;
using VELVATEC.Roadsoft.Culvert.OM.PCL;
using VELVATEC.Roadsoft.Shared;
using DALRINOR.WinForms.Controls;


namespace VELVATEC.Roadsoft.Culvert
{
    public partial class LegacyFieldDataConvertForm : RSLDCBaseForm
    {
        #region Constructor
        /// <summary>
        /// Binding the legacy combo inside a HushHelper scope lets its change handler's IsKeyHushed
        /// check skip LoadDataGrid, so the first data load waits for Form_Shown. The map layer is
        /// kept for the zoom and select handlers.
        /// </summary>
        public LegacyFieldDataConvertForm(RSMapLayer culvertMapLayer)
        {
            InitializeComponent();
            // set buttons
            _CheckAllButton.Image = Properties.Resources.check;
            _UncheckAllButton.Image = Properties.Resources.uncheck;
            _ZoomToButton.Image = Shared.Properties.Resources.zoom_fit;
            _SelectButton.Image = Properties.Resources.tool_select_circle;
            _ApplyButton.Image = Shared.Properties.Resources.accept;
            // set grid defaults
            _Grid.SetDataGridViewDefaults();
            // set combo boxes
            using (new HushHelper(_LegacyFieldComboBox))
                _LegacyFieldComboBox.DataSource = new List<string>
                {
                    LEGACY_TYPE,
                    LEGACY_SHAPE
                };
            // stash the culvert maplayer
            _CulvertMapLayer = culvertMapLayer;
        }
        #endregion

        #region Event Handlers
        private void _ApplyButton_Click(object sender, EventArgs e)
        {
            try
            {
                // Count is the filtered count, so if the current filter hides every row, nothing
                // is applied.
                if (_DataView.Count == 0) return;

                // DataView.ToTable copies only rows that pass the current RowFilter, so checked
                // rows hidden by the filter are not updated; e.g. 10 loaded rows, 4 visible, 3 of
                // those checked gives 3 IDs.
                var culvertIDs = _DataView.ToTable().AsEnumerable().Where(r => (bool)r["Checked"]).Select(r => int.Parse(r["ID"].ToString())).ToList();
                if (culvertIDs.Count == 0) return;

                // parse the new value
                var materialType = MaterialType.Unknown;
                var shapeType = ShapeType.Unknown;
                var propertyName = string.Empty;
                var propertyValue = string.Empty;
                // The selected string is one of the two constants bound in the constructor, so it
                // drives both switches below.
                var legacyField = _LegacyFieldComboBox.SelectedItem.ToString();
                switch (legacyField)
                {
                    case LEGACY_TYPE:
                        // SelectedValue is an enum member from Enum.GetValues, and its ToString
                        // name is parsed back; picking Unknown ends the apply with no change and
                        // no prompt.
                        Enum.TryParse(_NewDataComboBox.SelectedValue.ToString(), out materialType);
                        if (materialType == MaterialType.Unknown) return;
                        propertyName = "Material Type";
                        propertyValue = materialType.GetDescription();
                        break;
                    case LEGACY_SHAPE:
                        Enum.TryParse(_NewDataComboBox.SelectedValue.ToString(), out shapeType);
                        if (shapeType == ShapeType.Unknown) return;
                        propertyName = "Shape Type";
                        propertyValue = shapeType.GetDescription();
                        break;
                    default:
                        break;
                }

                // finalizing warning
                var confirmResult = MessageBox.Show(this,
                    string.Format("Set {0} to {1} for {2} checked culverts?", propertyName, propertyValue, culvertIDs.Count),
                    "Apply Value to Checked Culverts?", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                // The dialog offers only Yes and No, so anything but No goes on to write.
                if (confirmResult == System.Windows.Forms.DialogResult.No)
                    return;

                // switch on legacy field
                switch (legacyField)
                {
                    case LEGACY_TYPE:
                        ApplyChanges_Material(materialType, culvertIDs);
                        break;
                    case LEGACY_SHAPE:
                        ApplyChanges_Shape(shapeType, culvertIDs);
                        break;
                    default:
                        break;
                }

                // refresh the grid
                LoadDataGrid();
            }
            catch (Exception ex)
            {
                ex.DisplayException(this);
            }
        }

        /// <summary>
        /// Both Check All and Uncheck All share this handler; the sender decides whether the value
        /// is true or false.
        /// </summary>
        private void CheckUncheck_Click(object sender, EventArgs e)
        {
            try
            {
                if (_DataView == null) return;

                var value = false;
                if (sender.Equals(_CheckAllButton))
                    value = true;

                // This walks the underlying table rather than the view, so rows hidden by the
                // filter are toggled too.
                foreach (System.Data.DataRow row in _DataView.Table.Rows)
                    row["Checked"] = value;
            }
            catch (Exception ex)
            {
                ex.DisplayException(this);
            }
        }

        private void _FilterComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                // volume check
                if (HushHelper.IsKeyHushed(_FilterComboBox))
                    return;

                // stash the filter string
                var logicStatement = string.Empty;

                // set the filter property name based on the legacy field
                var filterCodePropertyName = string.Empty;
                // These names match the TypeCode and ShapeCode aliases in the two load queries,
                // and RowFilter needs that column to exist in the table.
                switch (_LegacyFieldComboBox.SelectedItem.ToString())
                {
                    case LEGACY_TYPE:
                        filterCodePropertyName = "TypeCode";
                        break;
                    case LEGACY_SHAPE:
                        filterCodePropertyName = "ShapeCode";
                        break;
                    default:
                        break;
                }

                // get the filter code based on the dropdown selection
                var filterCode = int.Parse(_FilterComboBox.SelectedValue.ToString());

                // if not all, build the logic statement
                if (filterCode >= 0)
                    logicStatement = string.Format("{0}={1}", filterCodePropertyName, filterCode);

                // pass it to the data view
                _DataView.RowFilter = logicStatement;

                // update the count label
                _NumberOfCulvertsLabel.Text = string.Format("{0} culverts", _DataView.Count);
            }
            catch (Exception ex)
            {
                ex.DisplayException(this);
            }
        }

        private void Form_Shown(object sender, EventArgs e)
        {
            try
            {
                // load data
                LoadDataGrid();
                // The new-value combo is filled here as well as in the legacy-field handler,
                // because that handler's grid load was hushed during construction.
                UpdateNewDataCombo();
            }
            catch (Exception ex)
            {
                ex.DisplayException(this);
            }
        }

        private void _LegacyFieldComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                // This runs before the hush check so that the new-value list always follows the
                // chosen legacy field, even when the grid load is skipped.
                UpdateNewDataCombo();
                // data load check
                if (HushHelper.IsKeyHushed(_LegacyFieldComboBox))
                    return;

                LoadDataGrid();
            }
            catch (Exception ex)
            {
                ex.DisplayException(this);
            }
        }

        /// <summary>
        /// Uses every selected row if there are any, or else falls back to the current-cell row;
        /// UID comes from the hidden column filled from the TTK_Culvert_FEA join.
        /// </summary>
        private void _SelectButton_Click(object sender, EventArgs e)
        {
            try
            {
                if (_DataView.Count == 0) return;

                // start empty
                var uids = new List<int>();

                // check for multiple selected rows
                var selectedRows = _Grid.SelectedRows;
                if (selectedRows.Count > 0)
                {
                    foreach (DataGridViewRow dgvr in selectedRows)
                        uids.Add(int.Parse(dgvr.Cells["UID"].Value.ToString()));
                }
                else
                {
                    if (_Grid.CurrentRow == null) return;

                    // get the UID
                    uids.Add(int.Parse(_Grid.CurrentRow.Cells["UID"].Value.ToString()));
                }
                if (uids.Count == 0) return;

                // select
                _CulvertMapLayer.ZoomTo(uids, 20);
                // Zooms first and then selects the same UIDs on the culvert layer.
                _CulvertMapLayer.SelectShapes(uids, true);
            }
            catch (Exception ex)
            {
                ex.DisplayException(this);
            }
        }

        /// <summary>
        /// Same row-gathering rules as _SelectButton_Click, but this one only zooms and does not
        /// select.
        /// </summary>
        private void _ZoomToButton_Click(object sender, EventArgs e)
        {
            try
            {
                if (_DataView.Count == 0) return;

                // start empty
                var uids = new List<int>();

                // check for multiple selected rows
                var selectedRows = _Grid.SelectedRows;
                if (selectedRows.Count > 0)
                {
                    foreach (DataGridViewRow dgvr in selectedRows)
                        uids.Add(int.Parse(dgvr.Cells["UID"].Value.ToString()));
                }
                else
                {
                    if (_Grid.CurrentRow == null) return;

                    // get the UID
                    uids.Add(int.Parse(_Grid.CurrentRow.Cells["UID"].Value.ToString()));
                }
                if (uids.Count == 0) return;

                // zoom to
                _CulvertMapLayer.ZoomTo(uids, 20);
            }
            catch (Exception ex)
            {
                ex.DisplayException(this);
            }
        }
        #endregion
        #region Methods
        /// <summary>
        /// Builds an in-memory table whose column names and order match the #culverts temp table,
        /// so SqlBulkCopy's default ordinal mapping lines up.
        /// </summary>
        private void ApplyChanges_Material(MaterialType materialType, List<int> culvertIDs)
        {
            // scaffold a datatable to hold IDs and materialtype
            var dt = new DataTable();
            dt.Columns.Add("ID", typeof(int));
            dt.Columns.Add("MaterialType", typeof(byte));
            foreach (var culvertID in culvertIDs)
            {
                var row = dt.NewRow();
                row["ID"] = culvertID;
                row["MaterialType"] = materialType;
                dt.Rows.Add(row);
            }

            // push it to the database
            using (var conn = new SqlConnection(((SqlServerConnectionInfo)CoreUtils.GlobalUserInfo.ConnectionInfo).ADONETConnectionString))
            {
                // The temp table lives only on this connection, so the create, the bulk copy and
                // the update must all use this same connection and transaction.
                conn.Open();
                using (var transaction = conn.BeginTransaction())
                {
                    // create a temp table to hold the ids and fields to perform the update
                    DAL.Inline.ExecuteNonQuery(transaction, "CREATE TABLE #culverts (ID int NOT NULL PRIMARY KEY, MaterialType tinyint NOT NULL)");
                    // server side bulk copy out the datatable
                    var bulkCopy = new SqlBulkCopy(conn, SqlBulkCopyOptions.Default, transaction);
                    bulkCopy.DestinationTableName = "#culverts";
                    // ID is the temp table's primary key, so each culvert ID must appear only once
                    // in culvertIDs.
                    bulkCopy.WriteToServer(dt);
                    var updateStatement = @"UPDATE c SET c.MaterialType=#culverts.MaterialType
FROM dbo.CULVERT c INNER JOIN #culverts ON c.ID=#culverts.ID";
                    // execute the update
                    DAL.Inline.ExecuteNonQuery(transaction, updateStatement, 60);
                    // If anything above throws, Commit is never reached and disposing the
                    // uncommitted SqlTransaction rolls it back, leaving CULVERT unchanged.
                    transaction.Commit();
                }
                conn.Close();
            }
        }

        /// <summary>
        /// Same temp-table, bulk-copy and update flow as ApplyChanges_Material, but it writes
        /// ShapeType instead of MaterialType.
        /// </summary>
        private void ApplyChanges_Shape(ShapeType shapeType, List<int> culvertIDs)
        {
            // scaffold a datatable to hold IDs and shapetype
            var dt = new DataTable();
            dt.Columns.Add("ID", typeof(int));
            dt.Columns.Add("ShapeType", typeof(byte));
            foreach (var culvertID in culvertIDs)
            {
                var row = dt.NewRow();
                row["ID"] = culvertID;
                row["ShapeType"] = shapeType;
                dt.Rows.Add(row);
            }

            // push it to the database
            using (var conn = new SqlConnection(((SqlServerConnectionInfo)CoreUtils.GlobalUserInfo.ConnectionInfo).ADONETConnectionString))
            {
                conn.Open();
                using (var transaction = conn.BeginTransaction())
                {
                    // create a temp table to hold the ids and fields to perform the update
                    DAL.Inline.ExecuteNonQuery(transaction, "CREATE TABLE #culverts (ID int NOT NULL PRIMARY KEY, ShapeType tinyint NOT NULL)");
                    // server side bulk copy out the datatable
                    var bulkCopy = new SqlBulkCopy(conn, SqlBulkCopyOptions.Default, transaction);
                    bulkCopy.DestinationTableName = "#culverts";
                    bulkCopy.WriteToServer(dt);
                    var updateStatement = @"UPDATE c SET c.ShapeType=#culverts.ShapeType
FROM dbo.CULVERT c INNER JOIN #culverts ON c.ID=#culverts.ID";
                    // execute the update
                    DAL.Inline.ExecuteNonQuery(transaction, updateStatement, 60);
                    transaction.Commit();
                }
                conn.Close();
            }
        }

        private void LoadDataGrid()
        {
            // The filter combo is hushed for the whole rebuild, so clearing and rebinding it never
            // fires a refilter against a stale or null view.
            using (new HushHelper(_FilterComboBox))
            {
                // null the label
                _NumberOfCulvertsLabel.Text = string.Empty;

                // clear the filter combo
                _FilterComboBox.DataSource = null;

                // build the new view/dt
                // switch on legacy field
                switch (_LegacyFieldComboBox.SelectedItem.ToString())
                {
                    case LEGACY_TYPE:
                        LoadDataGrid_Type();
                        break;
                    case LEGACY_SHAPE:
                        LoadDataGrid_Shape();
                        break;
                    default:
                        break;
                }

                // _DataView stays null when the load threw, which was already shown to the user,
                // so the grid setup below is skipped.
                if (_DataView != null)
                {
                    // turn off the header coloring
                    _Grid.Columns["Checked"].HeaderText = string.Empty;

                    // update the count label
                    _NumberOfCulvertsLabel.Text = string.Format("{0} culverts", _DataView.Table.Rows.Count);

                    // make sure all columns are not editable
                    foreach (DataGridViewColumn col in _Grid.Columns)
                    {
                        // allow check column to be edited
                        col.ReadOnly = col.Name != "Checked";

                        // hide columns
                        if (col.Name.EndsWith("Code") || col.Name == "UID" || col.Name == "ID")
                            col.Visible = false;
                    }

                    // update it
                    UpdateFilterCombo();
                }
            }
        }

        /// <summary>
        /// The query runs inside the delegate while the runner dialog is shown; the view is
        /// attached only after ShowDialog returns, and only if the delegate set it.
        /// </summary>
        private void LoadDataGrid_Shape()
        {
            // clear the diaplsy
            _Grid.DataSource = null;
            _DataView = null;
            // The codes are reset first, so a failed load leaves the filter combo with only the
            // "ALL" entry.
            _ShapeCodes = new List<int>();
            using (var f = new LongProcessRunnerForm(() =>
            {
                try
                {
                    // get the datatable
                    var sql = @"SELECT CAST(1 AS bit) AS Checked, c.ID, c.UserCvrtNo AS [User ID], c.PRNo, alias.FullName AS [Road Name],
	ISNULL(fwSeg.FromDesc,'{unknown}') + ' and ' + ISNULL(fwSeg.ToDesc,'{unknown}') AS BetweenRoads, c.MP,
	zShape.Description AS Shape, c.Shape as ShapeCode, shp.UID
FROM dbo.CULVERT c INNER JOIN dbo.FW_FWSegMst fwSeg ON c.FWSegID=fwSeg.ID
	INNER JOIN dbo.ROAD_AliasPR alias ON c.PRNo=alias.PRNo
	INNER JOIN dbo.zlkCULV_Shape zShape ON c.Shape=zShape.Code
	INNER JOIN RSUser.TTK_Culvert_FEA shp ON c.ID=shp.ID
WHERE c.Shape!=0 AND c.ShapeType=0
ORDER BY alias.Name, c.PRNo, c.MP";
                    // Every row starts checked because of CAST(1 AS bit); the joins keep only
                    // culverts with a matching segment, road alias, shape lookup and map feature.
                    var dt = DAL.Inline.GetDataTable(CoreUtils.GlobalUserInfo.ConnectionInfo, sql);

                    // set the column read only properties
                    dt.Columns["Checked"].ReadOnly = false;

                    // create the view
                    _DataView = new DataView(dt);

                    // save the distinct shape codes
                    _ShapeCodes = dt.AsEnumerable().Select(r => int.Parse(r["ShapeCode"].ToString())).Distinct().ToList();
                }
                catch (Exception ex)
                {
                    // On failure _DataView stays null, and the caller and LoadDataGrid both test
                    // for that.
                    ex.DisplayException(this);
                }
            },"Loading Data..."))
            {
                Cursor = Cursors.WaitCursor;
                f.ShowDialog(this);
                // attach to the datagrid
                if (_DataView != null) _Grid.DataSource = _DataView;
                Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Mirrors LoadDataGrid_Shape but selects rows with a nonzero Type and a MaterialType of 0,
        /// and collects TypeCode values.
        /// </summary>
        private void LoadDataGrid_Type()
        {
            // clear the diaplsy
            _Grid.DataSource = null;
            _DataView = null;
            _TypeCodes = new List<int>();
            using (var f = new LongProcessRunnerForm(() =>
            {
                try
                {
                    // get the datatable
                    var sql = @"SELECT CAST(1 AS bit) AS Checked, c.ID, c.UserCvrtNo AS [User Culvert ID], c.PRNo, alias.FullName AS [Road Name],
	c.MP, ISNULL(fwSeg.FromDesc,'{unknown}') + ' and ' + ISNULL(fwSeg.ToDesc,'{unknown}') AS [Between Roads], 
	zType.Description AS [Legacy Type], c.Type AS TypeCode, shp.UID
FROM dbo.CULVERT c INNER JOIN dbo.FW_FWSegMst fwSeg ON c.FWSegID=fwSeg.ID
	INNER JOIN dbo.ROAD_AliasPR alias ON c.PRNo=alias.PRNo
	INNER JOIN dbo.zlkCULV_Type zType ON c.Type=zType.Code
	INNER JOIN RSUser.TTK_Culvert_FEA shp ON c.ID=shp.ID
WHERE c.Type!=0 AND c.MaterialType=0
ORDER BY alias.Name, c.PRNo, c.MP";
                    var dt = DAL.Inline.GetDataTable(CoreUtils.GlobalUserInfo.ConnectionInfo, sql);

                    // set the column read only properties
                    dt.Columns["Checked"].ReadOnly = false;

                    // create the view
                    _DataView = new DataView(dt);

                    // save the distinct type codes
                    _TypeCodes = dt.AsEnumerable().Select(r => int.Parse(r["TypeCode"].ToString())).Distinct().ToList();
                }
                catch (Exception ex)
                {
                    ex.DisplayException(this);
                }
            }, "Loading Data..."))
            {
                Cursor = Cursors.WaitCursor;
                f.ShowDialog(this);
                // attach to the datagrid
                if (_DataView != null) _Grid.DataSource = _DataView;
                Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Builds a key-to-description map bound through a BindingSource, with Key as the value and
        /// Value as the display text; -1 is added first as the "ALL" choice.
        /// </summary>
        private void UpdateFilterCombo()
        {
            // clear it
            _FilterComboBox.DataSource = null;

            // set codes
            var items = new Dictionary<int, string>();
            using (new HushHelper(_FilterComboBox))
            {
                // by legacy field
                var legacyField = _LegacyFieldComboBox.SelectedItem.ToString();
                switch (legacyField)
                {
                    case LEGACY_TYPE:
                        items.Add(-1, "ALL Types");
                        // Only lookup entries whose ID appears in the loaded codes are offered;
                        // with codes {2, 5}, the list is ALL plus the descriptions for 2 and 5.
                        // Dictionary.Add throws if the lookup repeats an ID.
                        foreach (CulvertTypeLookupValue item in Lookups.CulvertTypeLookup)
                            if (_TypeCodes.Contains(item.ID))
                                items.Add(item.ID, item.Description);
                        break;
                    case LEGACY_SHAPE:
                        items.Add(-1, "ALL Shapes");
                        foreach (ShapeLookupValue item in Lookups.ShapeLookup)
                            if (_ShapeCodes.Contains(item.ID))
                                items.Add(item.ID, item.Description);
                        break;
                    default:
                        break;
                }

                // bind it
                _FilterComboBox.DisplayMember = "Value";
                _FilterComboBox.ValueMember = "Key";
                // The binding happens while hushed, so the first item's selection does not fire a
                // refilter; the new view is already unfiltered.
                _FilterComboBox.DataSource = new BindingSource(items, null);
            }
        }

        /// <summary>
        /// Lists every enum member, including Unknown, which the Apply handler rejects.
        /// </summary>
        private void UpdateNewDataCombo()
        {
            var legacyVal = _LegacyFieldComboBox.SelectedItem.ToString();
            switch (legacyVal)
            {
                case LEGACY_TYPE:
                    _NewFieldLabel.Text = string.Format("Set Material Type to:");
                    _NewDataComboBox.DataSource = Enum.GetValues(typeof(MaterialType));
                    break;
                case LEGACY_SHAPE:
                    _NewFieldLabel.Text = string.Format("Set Shape Type to:");
                    _NewDataComboBox.DataSource = Enum.GetValues(typeof(ShapeType));
                    break;
                default:
                    break;
            }
        }
        #endregion
        #region Fields
        /// <summary>
        /// These strings are both the legacy combo's items and the switch keys compared against
        /// SelectedItem.ToString().
        /// </summary>
        private const string LEGACY_TYPE = "Type";
        private const string LEGACY_SHAPE = "Shape";
        /// <summary>
        /// Shared across all handlers and replaced on each load; it is null before the first load
        /// and after a failed one.
        /// </summary>
        private DataView _DataView;
        /// <summary>
        /// Distinct legacy codes from the last load, read by UpdateFilterCombo.
        /// </summary>
        private List<int> _TypeCodes;
        private List<int> _ShapeCodes;
        private RSMapLayer _CulvertMapLayer;
        #endregion
    }
}
