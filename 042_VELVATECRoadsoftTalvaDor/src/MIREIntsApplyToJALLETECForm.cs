/*
 * Shows a filtered grid of intersections whose local MIRE code differs from the JALLETEC code, and
 * copies the checked rows' local codes into JALLETEC. On load, a stored procedure runs, the field
 * and legal-system choices are built, and the grid is loaded for the current field through
 * PopulateDataView, which caches one DataView per field. Every change to a filter control rebuilds
 * the view's RowFilter, and the Checked column drives what Apply sends. Apply bulk-copies ID and
 * local code into a temp table, runs the field's procedure in one transaction, then drops that
 * field's cached view so the reload shows the new values.
 */
using DALRINOR.Common.DB.PCL;
using DALRINOR.Common.Extensions.PCL;
using DALRINOR.Common.PCL;
using DALRINOR.Common.WinForms;
using DALRINOR.Common.Utils;
using DALRINOR.Common.DB.PCL.DAL;
using DALRINOR.WinForms.Controls;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using System.Windows.Forms;
using VELVATEC.Roadsoft.Core;
using VELVATEC.Roadsoft.TalvaDor.Properties;
using VELVATEC.Roadsoft.Road.OM;
using VELVATEC.Roadsoft.Shared;
using VELVATEC.Tatuk;

namespace VELVATEC.Roadsoft.TalvaDor
{
    public class MIREIntsApplyToJALLETECForm : RSLDCBaseForm
    {
        /// <summary>
        /// The member order must match the row order of the field grid built in
        /// InitializeFilterItems, because _MIREFieldsGrid_SelectionChanged casts the row index
        /// straight to this enum (row 0 gives TrafficControl, row 1 gives Geometry).
        /// </summary>
        private enum MIREFields
        {
            TrafficControl,
            Geometry
        }

        private BuiltinMapLayer _IntersectionLayer;
        private SubmissionFormSettings _Settings;

        /// <summary>
        /// Caches one DataView per field, so switching fields back and forth does not query again.
        /// ApplyLocalToJALLETEC removes the entry for a field to force a fresh query.
        /// </summary>
        private Dictionary<MIREFields, DataView> _DataViews = new Dictionary<MIREFields, DataView>();

        private MIREFields _CurrentMIREField;
        /// <summary>
        /// The view bound to _DataGrid. Its RowFilter decides which rows are counted, checked by
        /// the menu items, and sent by Apply.
        /// </summary>
        private DataView _CurrentDataView;

        /// <summary>
        /// Holds Checked, ID and Description for each legal system except ID 1, mirroring
        /// PopulateDataView's LegalSystemCode!=1 clause. UpdateDataGridFilter reads its Checked
        /// flags.
        /// </summary>
        private DataTable _LegalSystemTable;

        /// <summary>
        /// Takes the form state from settings.MIREMDOTFormSettings and uses the passed map layer
        /// for all select, zoom and flash calls on intersections.
        /// </summary>
        internal MIREIntsApplyToJALLETECForm(TalvaDorModuleSettings settings, BuiltinMapLayer roadMapLayer)
        {
            InitializeComponent();

            _ApplyButton.Image = Shared.Properties.Resources.accept;

            _Settings = settings.MIREMDOTFormSettings;
            _IntersectionLayer = roadMapLayer;

            _DataGrid.SetDataGridViewDefaults();
            _LabelRecordCount.Text = string.Empty;
        }

        /// <summary>
        /// Reads ID from the first selected grid row and looks up matching UID values in
        /// TTK_Intersection_FEA. More than one UID comes back if several shape rows share that ID,
        /// and the list is empty when none match.
        /// </summary>
        private List<int> SelectedShapeUIDList
        {
            get
            {
                var ints = new List<int>();
                if (_DataGrid.SelectedRows[0]?.DataBoundItem is DataRowView sel)
                {
                    var id = sel["ID"].ToValueOrDefault<int>();
                    //get uid from id.
                    var sql = "SELECT UID FROM RSUser.TTK_Intersection_FEA shp WHERE ID=@ID";
                    foreach (DataRow row in Inline.GetDataTable(CoreUtils.GlobalUserInfo.ConnectionInfo, sql, "@ID", id).Rows)
                        ints.Add(row["UID"].ToValueOrDefault<int>());
                }
                return ints;
            }
        }

        #region Event Handlers

        private void _AllLegalSystemsCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                // Visibility is toggled before the hushed check, so the legal-system grid shows or
                // hides even when the filter is not rebuilt.
                _LegalSystemGrid.Visible = !_AllLegalSystemsCheckBox.Checked;
                if (_MIREFieldsGrid.IsKeyHushed()) return;

                UpdateDataGridFilter();
            }
            catch (Exception ex)
            {
                ex.DisplayException(this);
            }
        }

        private void _ApplyButton_Click(object sender, EventArgs e)
        {
            try
            {
                // Count and ToTable both respect the current RowFilter, so a row that is checked
                // but filtered out is not applied.
                if (_CurrentDataView.Count == 0) return;
                var rows = _CurrentDataView.ToTable().Select("Checked=1");
                if (rows.Length == 0) return;

                ApplyLocalToJALLETEC(rows);
            }
            catch (Exception ex)
            {
                ex.DisplayException(this);
            }
        }

        private void _CheckUncheckMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                // The designer sets Tag to "True" on Check All and "False" on Uncheck All.
                // Comparing with true.ToString() turns that into a bool, and only rows that pass
                // the current filter are changed.
                var check = ((ToolStripMenuItem)sender).Tag.ToString() == true.ToString();
                foreach (DataRowView view in _CurrentDataView)
                {
                    view["Checked"] = check;
                }
                _DataGrid.Refresh();
            }
            catch (Exception ex)
            {
                ex.DisplayException(this);
            }
        }

        private void _DataGrid_MouseDown(object sender, MouseEventArgs e)
        {
            try
            {
                // Any mouse button moves the selection to the row under the pointer, so a
                // right-click makes that row the one the context menu's zoom and select items
                // read.
                if (_DataGrid.RowCount == 0) return;//nothing to do.
                var hti = _DataGrid.HitTest(e.X, e.Y);
                if (hti.RowIndex == -1) return;

                if (_DataGrid.CurrentRow.Index != hti.RowIndex)
                {
                    _DataGrid.ClearSelection();
                    _DataGrid.Rows[hti.RowIndex].Selected = true;
                };
                // Column 0 is taken to be the Checked column. The grid is read-only with
                // programmatic edit mode, so the check is flipped on the bound row rather than
                // through cell editing.
                if (hti.ColumnIndex == 0)
                {
                    var view = (DataRowView)_DataGrid.Rows[hti.RowIndex].DataBoundItem;
                    view["Checked"] = !view["Checked"].ToValueOrDefault<bool>();
                    _DataGrid.Refresh();
                }
            }
            catch (Exception ex)
            {
                ex.DisplayException(this);
            }
        }


        private void Form_Load(object sender, EventArgs e)
        {
            try
            {
                // A zero saved size means no window state has been stored yet, so the form centers
                // on its parent instead.
                if (_Settings.MIREFormState.Size.Width == 0 && _Settings.MIREFormState.Size.Height == 0)
                    StartPosition = FormStartPosition.CenterParent;

                _Settings.MIREFormState.BindTo(this);
                _Settings.MIREFormState.Apply();
                _CurrentMIREField = MIREFields.TrafficControl;

                // Runs before any diff view is queried, so the first load reads what this
                // procedure leaves behind.
                Procs.ExecuteNonQuery(CoreUtils.GlobalUserInfo.ConnectionInfo, "dbo.MIRE_PopulateIntersection_MIRE", 60);

                // Order matters here: _LegalSystemTable must exist before UpdateDataGrid reaches
                // UpdateDataGridFilter, which reads its rows.
                InitializeFilterItems();
                UpdateDataGrid();
            }
            catch (Exception ex)
            {
                ex.DisplayException(this);
            }
        }

        private void _LegalSystemGrid_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            try
            {
                // A click on any cell of a row toggles that legal system, and the filter is
                // rebuilt at once.
                var view = _LegalSystemGrid.Rows[e.RowIndex].DataBoundItem as DataRowView;
                if (view == null) return;

                var check = view["Checked"].ToValueOrDefault<bool>();
                view["Checked"] = !check;
                _LegalSystemGrid.Refresh();

                UpdateDataGridFilter();
            }
            catch (Exception ex)
            {
                ex.DisplayException(this);
            }
        }

        /// <summary>
        /// Both radio buttons share this handler, so switching between them raises it twice, once
        /// for each button. Both calls build the same filter.
        /// </summary>
        private void _LocalDataFilter_CheckChanged(object sender, EventArgs e)
        {
            try
            {
                if (_MIREFieldsGrid.IsKeyHushed()) return;
                UpdateDataGridFilter();
            }
            catch (Exception ex)
            {
                ex.DisplayException(this);
            }
        }


        private void _MIREFieldsGrid_SelectionChanged(object sender, EventArgs e)
        {
            try
            {
                if (!(_MIREFieldsGrid.CurrentRow?.DataBoundItem is DataRowView)) return;

                var fieldName = ((DataRowView)_MIREFieldsGrid.CurrentRow.DataBoundItem)["FieldName"].ToString();

                // The hushed check keeps selection changes made while the field grid is set up
                // from reloading the data grid.
                if (_MIREFieldsGrid.IsKeyHushed()) return;

                // Relies on the field grid's row order matching the MIREFields enum.
                _CurrentMIREField = (MIREFields)_MIREFieldsGrid.CurrentRow.Index;
                UpdateDataGrid();
            }
            catch (Exception ex)
            {
                ex.DisplayException(this);
            }
        }

        private void _SelectHighlightedMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                var uids = SelectedShapeUIDList;
                if (uids.Count == 0) return;
                // Selects the shapes on the map, then zooms to and flashes them through
                // ZoomToShape.
                _IntersectionLayer.SelectShapes(uids, false);
                ZoomToShape(uids);
            }
            catch (Exception ex)
            {
                ex.DisplayException(this);
            }
        }

        private void _ZoomToHighlightedMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                var uids = SelectedShapeUIDList;
                if (uids.Count == 0) return;
                ZoomToShape(uids);
            }
            catch (Exception ex)
            {
                ex.DisplayException(this);
            }
        }

        #endregion

        #region Worker Methods

        /// <summary>
        /// Asks for confirmation, picks the procedure and columns for the current field, then does
        /// the database work inside a LongProcessRunnerForm. Afterwards it drops the cached view
        /// and reloads the grid.
        /// </summary>
        private void ApplyLocalToJALLETEC(DataRow[] rows)
        {
            var msg = "This will apply the Local MIRE data for the selected fields to JALLETEC data for all checked rows. Continue?";
            if (MessageBox.Show(this, msg, @"Apply Local to JALLETEC", MessageBoxButtons.OKCancel, MessageBoxIcon.Exclamation) == DialogResult.Cancel)
                return;
            string procName = string.Empty;
            string JALLETECField = string.Empty;
            string localField = string.Empty;
            Type localFieldType = null;
            switch (_CurrentMIREField)
            {
                case MIREFields.TrafficControl:
                    {
                        procName = "dbo.MIREInts_LocalToJALLETEC_TrafficControl";
                        // Each column type here matches the .NET type of the DataTable column sent
                        // by the bulk copy: tinyint goes with byte and smallint with short.
                        JALLETECField = "MIRETrafficControl tinyint";
                        localField = "LocalTrafficControlCode";
                        localFieldType = typeof(byte);
                        break;
                    }
                case MIREFields.Geometry:
                    {
                        procName = "dbo.MIREInts_LocalToJALLETEC_Geometry";
                        JALLETECField = "MIREGeometry smallint";
                        localField = "LocalGeometryCode";
                        localFieldType = typeof(short);
                        break;
                    }
            }

            using (var form = new LongProcessRunnerForm(() =>
            {
                // SqlBulkCopy needs a SqlConnection, so the ADO.NET connection string is taken
                // from the shared connection info by casting it to the SQL Server type.
                using (var cn = new SqlConnection(((DALRINOR.Entity.Storage.TSQL.SqlServerConnectionInfo)CoreUtils.GlobalUserInfo.ConnectionInfo).ADONETConnectionString))
                {
                    cn.Open();
                    using (var trans = cn.BeginTransaction())
                    {
                        // The temp table lives only on this connection, so the bulk copy and the
                        // procedure must use the same connection and transaction. Its second
                        // column is named from JALLETECField (for example "MIRETrafficControl
                        // tinyint"), while the bulk copy runs without column mappings and matches
                        // source and destination columns by position. The ID must stay first and
                        // the local code second.
                        var sql = "CREATE TABLE #MIRE (ID int NOT NULL PRIMARY KEY, " + JALLETECField + ")";
                        Inline.ExecuteNonQuery(trans, sql);

                        // Passing trans enlists the bulk copy in the same transaction as the
                        // CREATE TABLE and the procedure call.
                        var bc = new SqlBulkCopy(cn, SqlBulkCopyOptions.Default, trans);
                        bc.DestinationTableName = "#MIRE";

                        // Columns are added ID first and local code second, matching the temp
                        // table's order, because the copy maps by position.
                        var dt = new DataTable();
                        dt.Columns.Add("ID", typeof(int));
                        dt.Columns.Add(localField, localFieldType);
                        foreach (var row in rows)
                        {
                            var dtrow = dt.NewRow();
                            // rows come from the DataView's ToTable copy, so the values are those
                            // shown when Apply was clicked.
                            dtrow["ID"] = row["ID"];
                            dtrow[localField] = row[localField];
                            dt.Rows.Add(dtrow);
                        }
                        bc.WriteToServer(dt);
                        Inline.ExecuteNonQuery(trans, procName, 60);

                        // If the bulk copy or the procedure throws, the commit is skipped and
                        // disposing the uncommitted SqlTransaction rolls it back.
                        trans.Commit();
                    }
                    cn.Close();
                }


                // Dropping the cached view makes PopulateDataView query again, so rows that were
                // just applied come back with their new JALLETEC values instead of stale ones.
                _DataViews.Remove(_CurrentMIREField);

                //update form.
                this.DoOnUIThread(() =>
                {
                    UpdateDataGrid();
                });

            }, "Applying Changes..."))
            {
                // The wait cursor covers the time the modal runner form is open.
                Cursor = Cursors.WaitCursor;
                form.ShowDialog(this);
                Cursor = Cursors.Default;
            }
        }

        private void InitializeFilterItems()
        {
            // The setup of both grids runs inside a HushHelper on _MIREFieldsGrid, which guards
            // the handlers that test IsKeyHushed.
            using (new HushHelper(_MIREFieldsGrid))
            {
                #region legal system grid
                _LegalSystemTable = new DataTable();
                _LegalSystemTable.Columns.Add("Checked", typeof(bool));
                _LegalSystemTable.Columns.Add("ID", typeof(int));
                _LegalSystemTable.Columns.Add("Description", typeof(string));
                foreach (var item in (Lookups.LegalSystemLookup))
                {
                    // Legal system 1 is skipped because PopulateDataView never loads rows with
                    // LegalSystemCode 1.
                    if (item.ID == 1) continue;
                    var row = _LegalSystemTable.NewRow();
                    row["ID"] = item.ID;
                    row["Description"] = item.Description;
                    _LegalSystemTable.Rows.Add(row);
                }
                _LegalSystemGrid.DataSource = _LegalSystemTable;
                _LegalSystemGrid.Columns["ID"].Visible = false;
                _LegalSystemGrid.Columns["Checked"].AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
                #endregion

                #region MIRE fields grid
                // The row order of this table must match the MIREFields enum, because the selected
                // row index is cast to that enum.
                var table = new DataTable();
                table.Columns.Add("FieldName", typeof(string));

                DataRow newrow = null;

                newrow = table.NewRow();
                newrow["FieldName"] = "Traffic Control";
                table.Rows.Add(newrow);

                newrow = table.NewRow();
                newrow["FieldName"] = "Geometry";
                table.Rows.Add(newrow);
                _MIREFieldsGrid.DataSource = table;
                #endregion
            }
        }

        /// <summary>
        /// Chooses the diff view for the current field and, on the first call for that field, loads
        /// it without legal system 1, ordered by SortName then ID. Later calls return the cached
        /// DataView until ApplyLocalToJALLETEC removes it.
        /// </summary>
        private DataView PopulateDataView()
        {
            string tableOrViewName = string.Empty;
            switch (_CurrentMIREField)
            {
                case MIREFields.TrafficControl:
                    tableOrViewName = "dbo.MIRE_IntTrafficControlDiff_VIEW";
                    break;
                case MIREFields.Geometry:
                    tableOrViewName = "dbo.MIRE_IntGeometryDiff_VIEW";
                    break;
                default:
                    throw new Exception("Invalid MIRE Field Value set. Cannot Populate data view.");
            }

            if (!_DataViews.ContainsKey(_CurrentMIREField))
            {
                var dt = Inline.GetDataTable(CoreUtils.GlobalUserInfo.ConnectionInfo, $"SELECT * FROM {tableOrViewName} WHERE LegalSystemCode!=1 ORDER BY SortName, ID");
                _DataViews.Add(_CurrentMIREField, new DataView(dt));
            }
            return _DataViews[_CurrentMIREField];
        }

        private void UpdateDataGrid()
        {
            // Cleared first so that, if loading fails inside the runner form, the null check below
            // stops before anything is bound.
            _CurrentDataView = null;

            using (var form = new LongProcessRunnerForm(() =>
            {
                _CurrentDataView = PopulateDataView();
            }, "Loading Data..."))
            {
                Cursor = Cursors.WaitCursor;
                form.ShowDialog(this);
                Cursor = Cursors.Default;
            }

            if (_CurrentDataView == null) return;

            // The Checked column is made writable because the menu items and the mouse handler
            // write to it through DataRowView.
            _CurrentDataView.Table.Columns["Checked"].ReadOnly = false;

            // The filter is set before binding, so the grid and the record-count label show the
            // filtered rows from the start.
            UpdateDataGridFilter();

            // Setting DataSource to null and back makes the grid rebuild its columns for the new
            // view's schema.
            _DataGrid.DataSource = null;
            _DataGrid.DataSource = _CurrentDataView;

            var excludedColsList = new List<string> { "ID", "SortName" };
            foreach (DataGridViewColumn col in _DataGrid.Columns)
            {
                // Columns ending in "Code", along with ID and SortName, stay in the view for
                // filtering and Apply but are hidden. Checked gets an empty header.
                if (col.DataPropertyName.EndsWith("Code") || excludedColsList.Contains(col.DataPropertyName))
                    col.Visible = false;
                if (col.DataPropertyName == "Checked")
                    col.HeaderText = string.Empty;
            }
        }

        /// <summary>
        /// Builds one RowFilter from the radio buttons, the field's code columns and the checked
        /// legal systems. Example: Undefined selected for Traffic Control with systems 2 and 5
        /// checked gives "JALLETECTrafficControlCode=0 AND LocalTrafficControlCode&gt;0 AND
        /// LegalSystemCode IN (2,5)".
        /// </summary>
        private void UpdateDataGridFilter()
        {
            try
            {
                var rowFilter = string.Empty;

                string localCode = string.Empty;
                string jalletecCode = string.Empty;

                switch (_CurrentMIREField)
                {
                    case MIREFields.TrafficControl:
                        localCode = "LocalTrafficControlCode";
                        jalletecCode = "JALLETECTrafficControlCode";
                        break;
                    case MIREFields.Geometry:
                        localCode = "LocalGeometryCode";
                        jalletecCode = "JALLETECGeometryCode";
                        break;
                }

                // Zero in an JALLETEC code means undefined. For example, with JALLETEC 0 and Local 3 the
                // row appears under "JALLETEC Undefined", and with JALLETEC 2 and Local 3 it appears under
                // "JALLETEC Different". Rows whose local code is 0 never appear.
                if (!localCode.IsNullOrEmpty())
                {
                    if (_DifferentRadioButton.Checked)
                    {
                        rowFilter = $"{jalletecCode}>0 AND {localCode}>0";
                    }
                    else
                    {
                        //if jalletec undefined.
                        rowFilter = $"{jalletecCode}=0 AND {localCode}>0";
                    }
                }

                // When All Legal Systems is unchecked but no system is checked, the list stays
                // empty, no legal-system clause is added, and every legal system is shown.
                if (!_AllLegalSystemsCheckBox.Checked)
                {
                    var legalSystemsList = string.Empty;
                    foreach (DataRow row in _LegalSystemTable.Rows)
                    {
                        if (row["Checked"].ToValueOrDefault<bool>())
                        {
                            var id = row["ID"].ToValueOrDefault<int>();
                            if (!legalSystemsList.IsNullOrEmpty()) legalSystemsList += ",";
                            legalSystemsList += id.ToString();
                        }
                    }

                    if (!legalSystemsList.IsNullOrEmpty())
                    {
                        if (!rowFilter.IsNullOrEmpty()) rowFilter += " AND ";
                        rowFilter += $"LegalSystemCode IN ({legalSystemsList})";
                    }
                }

                // Setting RowFilter updates Count at once, so the label matches what the grid
                // shows.
                _CurrentDataView.RowFilter = rowFilter;

                _LabelRecordCount.Text = $"{_CurrentDataView.Count} records";
            }
            catch (Exception ex)
            {
                ex.DisplayException(this);
            }
        }

        private void ZoomToShape(List<int> uids)
        {
            // The viewer is refreshed after zooming and before flashing, so the flash is drawn on
            // the new extent.
            _IntersectionLayer.ZoomTo(uids, 60);
            _IntersectionLayer.DRAROVELLayer.Viewer.Refresh();
            _IntersectionLayer.FlashShapes(uids);
        }
        #endregion

        #region Component Designer generated code

        /// <summary>
        /// Disposes the designer container, which owns the context menu strip, then lets the base
        /// form dispose its own resources.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout: a 3-column, 6-row table holds the field grid, the legal-system
        /// controls, the JALLETEC filter radios, the data grid and the Apply row. All event
        /// handlers are wired here, including Load to Form_Load and the Tag values read by
        /// _CheckUncheckMenuItem_Click.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            this._TableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this._LabelMIREData = new System.Windows.Forms.Label();
            this._DataGrid = new System.Windows.Forms.DataGridView();
            this._ContextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this._ZoomToHighlightedMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._SelectHighlightedMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this._CheckAllMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._UncheckAllMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._LabelRecordCount = new System.Windows.Forms.Label();
            this._ApplyButton = new DALRINOR.WinForms.Controls.ResponsiveControl.Button();
            this._UndefinedRadioButton = new System.Windows.Forms.RadioButton();
            this._LabelJALLETECData = new System.Windows.Forms.Label();
            this._MIREFieldsGrid = new System.Windows.Forms.DataGridView();
            this._LegalSystemGrid = new System.Windows.Forms.DataGridView();
            this._DifferentRadioButton = new System.Windows.Forms.RadioButton();
            this._AllLegalSystemsCheckBox = new System.Windows.Forms.CheckBox();
            this._TableLayoutPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._DataGrid)).BeginInit();
            this._ContextMenuStrip.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._MIREFieldsGrid)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._LegalSystemGrid)).BeginInit();
            this.SuspendLayout();
            // 
            // _TableLayoutPanel
            // 
            this._TableLayoutPanel.ColumnCount = 3;
            this._TableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this._TableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this._TableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this._TableLayoutPanel.Controls.Add(this._LabelMIREData, 0, 0);
            this._TableLayoutPanel.Controls.Add(this._DataGrid, 0, 4);
            this._TableLayoutPanel.Controls.Add(this._LabelRecordCount, 0, 5);
            this._TableLayoutPanel.Controls.Add(this._ApplyButton, 2, 5);
            this._TableLayoutPanel.Controls.Add(this._UndefinedRadioButton, 2, 1);
            this._TableLayoutPanel.Controls.Add(this._LabelJALLETECData, 2, 0);
            this._TableLayoutPanel.Controls.Add(this._MIREFieldsGrid, 0, 1);
            this._TableLayoutPanel.Controls.Add(this._LegalSystemGrid, 1, 1);
            this._TableLayoutPanel.Controls.Add(this._DifferentRadioButton, 2, 2);
            this._TableLayoutPanel.Controls.Add(this._AllLegalSystemsCheckBox, 1, 0);
            this._TableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this._TableLayoutPanel.Location = new System.Drawing.Point(0, 0);
            this._TableLayoutPanel.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this._TableLayoutPanel.Name = "_TableLayoutPanel";
            this._TableLayoutPanel.RowCount = 6;
            this._TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this._TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._TableLayoutPanel.Size = new System.Drawing.Size(909, 548);
            this._TableLayoutPanel.TabIndex = 0;
            // 
            // _LabelMIREData
            // 
            this._LabelMIREData.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this._LabelMIREData.AutoSize = true;
            this._LabelMIREData.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._LabelMIREData.Location = new System.Drawing.Point(3, 4);
            this._LabelMIREData.Name = "_LabelMIREData";
            this._LabelMIREData.Size = new System.Drawing.Size(104, 13);
            this._LabelMIREData.TabIndex = 0;
            this._LabelMIREData.Text = "MIRE Data Field:";
            // 
            // _DataGrid
            // 
            this._DataGrid.AllowUserToAddRows = false;
            this._DataGrid.AllowUserToDeleteRows = false;
            this._DataGrid.AllowUserToResizeRows = false;
            this._DataGrid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this._TableLayoutPanel.SetColumnSpan(this._DataGrid, 3);
            this._DataGrid.ContextMenuStrip = this._ContextMenuStrip;
            this._DataGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this._DataGrid.EditMode = System.Windows.Forms.DataGridViewEditMode.EditProgrammatically;
            this._DataGrid.Location = new System.Drawing.Point(3, 198);
            this._DataGrid.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this._DataGrid.MultiSelect = false;
            this._DataGrid.Name = "_DataGrid";
            this._DataGrid.ReadOnly = true;
            this._DataGrid.RowHeadersVisible = false;
            this._DataGrid.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this._DataGrid.Size = new System.Drawing.Size(903, 315);
            this._DataGrid.TabIndex = 7;
            this._DataGrid.MouseDown += new System.Windows.Forms.MouseEventHandler(this._DataGrid_MouseDown);
            // 
            // _ContextMenuStrip
            // 
            this._ContextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this._ZoomToHighlightedMenuItem,
            this._SelectHighlightedMenuItem,
            this.toolStripSeparator1,
            this._CheckAllMenuItem,
            this._UncheckAllMenuItem});
            this._ContextMenuStrip.Name = "_ContextMenuStrip";
            this._ContextMenuStrip.Size = new System.Drawing.Size(237, 98);
            // 
            // _ZoomToHighlightedMenuItem
            // 
            this._ZoomToHighlightedMenuItem.Image = global::VELVATEC.Roadsoft.Shared.Properties.Resources.Zoom_to_Selection;
            this._ZoomToHighlightedMenuItem.Name = "_ZoomToHighlightedMenuItem";
            this._ZoomToHighlightedMenuItem.Size = new System.Drawing.Size(236, 22);
            this._ZoomToHighlightedMenuItem.Text = "Zoom to Highlighted Intersection";
            this._ZoomToHighlightedMenuItem.Click += new System.EventHandler(this._ZoomToHighlightedMenuItem_Click);
            // 
            // _SelectHighlightedMenuItem
            // 
            this._SelectHighlightedMenuItem.Image = global::VELVATEC.Roadsoft.TalvaDor.Properties.Resources.tool_select_line;
            this._SelectHighlightedMenuItem.Name = "_SelectHighlightedMenuItem";
            this._SelectHighlightedMenuItem.Size = new System.Drawing.Size(236, 22);
            this._SelectHighlightedMenuItem.Text = "Select Highlighted Intersection";
            this._SelectHighlightedMenuItem.Click += new System.EventHandler(this._SelectHighlightedMenuItem_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(233, 6);
            // 
            // _CheckAllMenuItem
            // 
            this._CheckAllMenuItem.Image = global::VELVATEC.Roadsoft.TalvaDor.Properties.Resources.check;
            this._CheckAllMenuItem.Name = "_CheckAllMenuItem";
            this._CheckAllMenuItem.Size = new System.Drawing.Size(236, 22);
            this._CheckAllMenuItem.Tag = "True";
            this._CheckAllMenuItem.Text = "Check All";
            this._CheckAllMenuItem.Click += new System.EventHandler(this._CheckUncheckMenuItem_Click);
            // 
            // _UncheckAllMenuItem
            // 
            this._UncheckAllMenuItem.Image = global::VELVATEC.Roadsoft.TalvaDor.Properties.Resources.uncheck;
            this._UncheckAllMenuItem.Name = "_UncheckAllMenuItem";
            this._UncheckAllMenuItem.Size = new System.Drawing.Size(236, 22);
            this._UncheckAllMenuItem.Tag = "False";
            this._UncheckAllMenuItem.Text = "Uncheck All";
            this._UncheckAllMenuItem.Click += new System.EventHandler(this._CheckUncheckMenuItem_Click);
            // 
            // _LabelRecordCount
            // 
            this._LabelRecordCount.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this._LabelRecordCount.AutoSize = true;
            this._LabelRecordCount.Location = new System.Drawing.Point(3, 535);
            this._LabelRecordCount.Name = "_LabelRecordCount";
            this._LabelRecordCount.Size = new System.Drawing.Size(35, 13);
            this._LabelRecordCount.TabIndex = 10;
            this._LabelRecordCount.Text = "label1";
            // 
            // _ApplyButton
            // 
            this._ApplyButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this._ApplyButton.AutoSize = true;
            this._ApplyButton.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._ApplyButton.Location = new System.Drawing.Point(685, 518);
            this._ApplyButton.Name = "_ApplyButton";
            this._ApplyButton.Padding = new System.Windows.Forms.Padding(2);
            this._ApplyButton.Size = new System.Drawing.Size(221, 27);
            this._ApplyButton.TabIndex = 11;
            this._ApplyButton.Text = "Apply Local MIRE Data to JALLETEC Data";
            this._ApplyButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this._ApplyButton.UseVisualStyleBackColor = true;
            this._ApplyButton.Click += new System.EventHandler(this._ApplyButton_Click);
            // 
            // _UndefinedRadioButton
            // 
            this._UndefinedRadioButton.AutoSize = true;
            this._UndefinedRadioButton.Checked = true;
            this._UndefinedRadioButton.Location = new System.Drawing.Point(362, 19);
            this._UndefinedRadioButton.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this._UndefinedRadioButton.Name = "_UndefinedRadioButton";
            this._UndefinedRadioButton.Size = new System.Drawing.Size(109, 17);
            this._UndefinedRadioButton.TabIndex = 4;
            this._UndefinedRadioButton.TabStop = true;
            this._UndefinedRadioButton.Text = "JALLETEC Undefined";
            this._UndefinedRadioButton.UseVisualStyleBackColor = true;
            this._UndefinedRadioButton.CheckedChanged += new System.EventHandler(this._LocalDataFilter_CheckChanged);
            // 
            // _LabelJALLETECData
            // 
            this._LabelJALLETECData.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this._LabelJALLETECData.AutoSize = true;
            this._LabelJALLETECData.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._LabelJALLETECData.Location = new System.Drawing.Point(362, 4);
            this._LabelJALLETECData.Name = "_LabelJALLETECData";
            this._LabelJALLETECData.Size = new System.Drawing.Size(110, 13);
            this._LabelJALLETECData.TabIndex = 1;
            this._LabelJALLETECData.Text = "JALLETEC Data Filter:";
            // 
            // _MIREFieldsGrid
            // 
            this._MIREFieldsGrid.AllowUserToAddRows = false;
            this._MIREFieldsGrid.AllowUserToDeleteRows = false;
            this._MIREFieldsGrid.AllowUserToResizeColumns = false;
            this._MIREFieldsGrid.AllowUserToResizeRows = false;
            this._MIREFieldsGrid.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this._MIREFieldsGrid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this._MIREFieldsGrid.ColumnHeadersVisible = false;
            this._MIREFieldsGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this._MIREFieldsGrid.EditMode = System.Windows.Forms.DataGridViewEditMode.EditProgrammatically;
            this._MIREFieldsGrid.Location = new System.Drawing.Point(3, 19);
            this._MIREFieldsGrid.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this._MIREFieldsGrid.Name = "_MIREFieldsGrid";
            this._MIREFieldsGrid.ReadOnly = true;
            this._MIREFieldsGrid.RowHeadersVisible = false;
            this._TableLayoutPanel.SetRowSpan(this._MIREFieldsGrid, 3);
            this._MIREFieldsGrid.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.CellSelect;
            this._MIREFieldsGrid.Size = new System.Drawing.Size(174, 175);
            this._MIREFieldsGrid.TabIndex = 12;
            this._MIREFieldsGrid.SelectionChanged += new System.EventHandler(this._MIREFieldsGrid_SelectionChanged);
            // 
            // _LegalSystemGrid
            // 
            this._LegalSystemGrid.AllowUserToAddRows = false;
            this._LegalSystemGrid.AllowUserToDeleteRows = false;
            this._LegalSystemGrid.AllowUserToResizeColumns = false;
            this._LegalSystemGrid.AllowUserToResizeRows = false;
            this._LegalSystemGrid.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this._LegalSystemGrid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this._LegalSystemGrid.ColumnHeadersVisible = false;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this._LegalSystemGrid.DefaultCellStyle = dataGridViewCellStyle1;
            this._LegalSystemGrid.EditMode = System.Windows.Forms.DataGridViewEditMode.EditProgrammatically;
            this._LegalSystemGrid.Enabled = true;
            this._LegalSystemGrid.Location = new System.Drawing.Point(183, 20);
            this._LegalSystemGrid.Name = "_LegalSystemGrid";
            this._LegalSystemGrid.ReadOnly = true;
            this._LegalSystemGrid.RowHeadersVisible = false;
            this._TableLayoutPanel.SetRowSpan(this._LegalSystemGrid, 3);
            this._LegalSystemGrid.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this._LegalSystemGrid.Size = new System.Drawing.Size(173, 173);
            this._LegalSystemGrid.TabIndex = 13;
            this._LegalSystemGrid.Visible = false;
            this._LegalSystemGrid.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this._LegalSystemGrid_CellClick);
            // 
            // _DifferentRadioButton
            // 
            this._DifferentRadioButton.AutoSize = true;
            this._DifferentRadioButton.Location = new System.Drawing.Point(362, 40);
            this._DifferentRadioButton.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this._DifferentRadioButton.Name = "_DifferentRadioButton";
            this._DifferentRadioButton.Size = new System.Drawing.Size(152, 17);
            this._DifferentRadioButton.TabIndex = 5;
            this._DifferentRadioButton.Text = "JALLETEC Different from Local";
            this._DifferentRadioButton.UseVisualStyleBackColor = true;
            this._DifferentRadioButton.CheckedChanged += new System.EventHandler(this._LocalDataFilter_CheckChanged);
            // 
            // _AllLegalSystemsCheckBox
            // 
            this._AllLegalSystemsCheckBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this._AllLegalSystemsCheckBox.AutoSize = true;
            this._AllLegalSystemsCheckBox.Checked = true;
            this._AllLegalSystemsCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
            this._AllLegalSystemsCheckBox.Location = new System.Drawing.Point(183, 0);
            this._AllLegalSystemsCheckBox.Margin = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this._AllLegalSystemsCheckBox.Name = "_AllLegalSystemsCheckBox";
            this._AllLegalSystemsCheckBox.Padding = new System.Windows.Forms.Padding(0, 0, 5, 0);
            this._AllLegalSystemsCheckBox.Size = new System.Drawing.Size(113, 17);
            this._AllLegalSystemsCheckBox.TabIndex = 9;
            this._AllLegalSystemsCheckBox.Text = "All Legal Systems";
            this._AllLegalSystemsCheckBox.UseVisualStyleBackColor = true;
            this._AllLegalSystemsCheckBox.CheckedChanged += new System.EventHandler(this._AllLegalSystemsCheckBox_CheckedChanged);
            // 
            // MIREApplyToJALLETECForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(909, 548);
            this.Controls.Add(this._TableLayoutPanel);
            this.Icon = global::VELVATEC.Roadsoft.TalvaDor.Properties.Resources.road_8477;
            this.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.MinimizeBox = false;
            this.Name = "MIREApplyToJALLETECForm";
            this.Text = "Apply Local MIRE Data to JALLETEC Data";
            this.Load += new System.EventHandler(this.Form_Load);
            this._TableLayoutPanel.ResumeLayout(false);
            this._TableLayoutPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._DataGrid)).EndInit();
            this._ContextMenuStrip.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this._MIREFieldsGrid)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._LegalSystemGrid)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
        /// <summary>
        /// Created in InitializeComponent and passed to the context menu strip. Dispose releases
        /// it.
        /// </summary>
        private IContainer components;
        private TableLayoutPanel _TableLayoutPanel;
        private Label _LabelMIREData;
        private Label _LabelJALLETECData;
        /// <summary>
        /// The two radio buttons share _LocalDataFilter_CheckChanged. UpdateDataGridFilter reads
        /// only _DifferentRadioButton, and Undefined is the default.
        /// </summary>
        private RadioButton _UndefinedRadioButton;
        private RadioButton _DifferentRadioButton;
        private DataGridView _DataGrid;
        private CheckBox _AllLegalSystemsCheckBox;
        private Label _LabelRecordCount;
        private DALRINOR.WinForms.Controls.ResponsiveControl.Button _ApplyButton;
        private ContextMenuStrip _ContextMenuStrip;
        private ToolStripMenuItem _ZoomToHighlightedMenuItem;
        private ToolStripMenuItem _SelectHighlightedMenuItem;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripMenuItem _CheckAllMenuItem;
        private ToolStripMenuItem _UncheckAllMenuItem;
        /// <summary>
        /// Its two rows, in order, select MIREFields values by index.
        /// </summary>
        private DataGridView _MIREFieldsGrid;
        /// <summary>
        /// Hidden until All Legal Systems is unchecked. Cell clicks toggle the Checked flags in
        /// _LegalSystemTable.
        /// </summary>
        private DataGridView _LegalSystemGrid;
    }
}
