/*
 * A dialog that lists intersection rows comparing a JALLETEC MIRE code with a local code, and
 * copies the JALLETEC code into local data for the rows the user checks. On load it runs a
 * procedure to populate the intersection MIRE table. It then builds the field and legal-system
 * pick lists while _MIREFieldsGrid is hushed, and loads the Traffic Control view. Each field's
 * DataView is fetched once by PopulateDataView and cached in _DataViews. UpdateDataGridFilter
 * narrows the view from the radio buttons and legal-system checks. Applying bulk-copies the
 * checked rows into a temp table, runs the field's procedure, drops the cached view and reloads
 * it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;
using System.Linq;
using DALRINOR.Common.WinForms;
using DALRINOR.Common.Utils;
using DALRINOR.Common.DB.PCL;
using DALRINOR.Common.Extensions.PCL;
using DALRINOR.Common.PCL;
using DALRINOR.Entity.Storage.TSQL;
using VELVATEC.Tatuk;
using VELVATEC.Roadsoft.Core;
using VELVATEC.Roadsoft.Road.OM;
using DALRINOR.WinForms.Controls;
using VELVATEC.Roadsoft.Shared;

namespace VELVATEC.Roadsoft.TalvaDor
{
    public class MIREIntsApplyToLocalForm : RSLDCBaseForm
    {
        #region Enums
        /// <summary>
        /// The fields that can be applied to local data.
        /// </summary>
        enum MIREFields
        {
            /// <summary>
            /// The values double as row indexes of _MIREFieldsGrid: InitializeFilterItems adds
            /// "Traffic Control" and then "Geometry", and the selection handler casts the current
            /// row index to this enum, so both orders must match.
            /// </summary>
            TrafficControl = 0,
            Geometry
        }
        #endregion

        #region Private Fields
        BuiltinMapLayer _IntersectionMapLayer;
        SubmissionFormSettings _Settings;
        /// <summary>
        /// One view per field, loaded on first use. Checked marks set in a view survive switching
        /// fields, because the cached view is reused until an apply removes it.
        /// </summary>
        Dictionary<MIREFields, DataView> _DataViews = new Dictionary<MIREFields, DataView>();
        /// <summary>
        /// Picks the view, the apply procedure and the filter columns in every switch below.
        /// </summary>
        MIREFields _CurrentMIREField;
        /// <summary>
        /// Null while UpdateDataGrid loads. The filter, check-all and apply code read it directly.
        /// </summary>
        DataView _CurrentDataView;
        /// <summary>
        /// Backs _LegalSystemGrid. Its Checked column is flipped by cell clicks and read when the
        /// legal-system clause of the filter is built.
        /// </summary>
        DataTable _LegalSystemTable;
        #endregion

        #region Designer Fields
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.TableLayoutPanel _TableLayoutPanel;
        private System.Windows.Forms.Label _LabelMIREData;
        private System.Windows.Forms.Label _LabelLocalData;
        private System.Windows.Forms.RadioButton _UndefinedRadioButton;
        private System.Windows.Forms.RadioButton _DifferentRadioButton;
        private System.Windows.Forms.DataGridView _DataGrid;
        private System.Windows.Forms.CheckBox _AllLegalSystemsCheckBox;
        private System.Windows.Forms.Label _LabelRecordCount;
        private DALRINOR.WinForms.Controls.ResponsiveControl.Button _ApplyButton;
        private System.Windows.Forms.ContextMenuStrip _ContextMenuStrip;
        private System.Windows.Forms.ToolStripMenuItem _ZoomToHighlightedMenuItem;
        private System.Windows.Forms.ToolStripMenuItem _SelectHighlightedMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem _CheckAllMenuItem;
        private System.Windows.Forms.ToolStripMenuItem _UncheckAllMenuItem;
        private System.Windows.Forms.DataGridView _MIREFieldsGrid;
        private System.Windows.Forms.DataGridView _LegalSystemGrid;
        #endregion

        #region Private Properties
        /// <summary>
        /// Gets the shape UIDs of the highlighted intersection.
        /// </summary>
        List<int> SelectedShapeUIDList
        {
            get
            {
                List<int> selectedShapeUIDList = new List<int>();

                // Only the first selected row is used, and MultiSelect is off, so there is at most
                // one. With nothing selected the list stays empty and both menu handlers return
                // early.
                if (_DataGrid.SelectedRows.Count > 0 && _DataGrid.SelectedRows[0]?.DataBoundItem is DataRowView drView)
                {
                    int id = drView["ID"].ToValueOrDefault<int>();

                    // One intersection ID may match several shape rows, so every returned UID is
                    // collected.
                    string sql = "SELECT UID FROM RSUser.TTK_Intersection_FEA shp WHERE ID=@ID";

                    DataTable tbl = DALUtils.Inline.GetDataTable(CoreUtils.GlobalUserInfo.ConnectionInfo, sql, "@ID", id);

                    foreach (DataRow row in tbl.Rows)
                        selectedShapeUIDList.Add(row["UID"].ToValueOrDefault<int>());
                }

                return selectedShapeUIDList;
            }
        }
        #endregion

        #region Constructors
        /// <summary>
        /// The map layer is kept only for the zoom and select menu items. The settings supply the
        /// saved window state.
        /// </summary>
        internal MIREIntsApplyToLocalForm(TalvaDorModuleSettings settings, BuiltinMapLayer intersectionMapLayer)
        {
            InitializeComponent();

            _ApplyButton.Image = global::VELVATEC.Roadsoft.Shared.Properties.Resources.accept;
            _Settings = settings.MIRELocalFormSettings;
            _IntersectionMapLayer = intersectionMapLayer;
            _DataGrid.SetDataGridViewDefaults();
            // The label stays blank until the first UpdateDataGridFilter writes the visible record
            // count.
            _LabelRecordCount.Text = string.Empty;
        }
        #endregion

        #region Event Handlers
        private void _AllLegalSystemsCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                // The legal-system grid is shown only when the filter is limited to chosen
                // systems.
                _LegalSystemGrid.Visible = !_AllLegalSystemsCheckBox.Checked;

                // Skips the rebuild while InitializeFilterItems holds the hush, because
                // _CurrentDataView may not exist yet.
                if (_MIREFieldsGrid.IsKeyHushed())
                    return;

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
                // Count reflects the current RowFilter, so an empty filtered view makes Apply do
                // nothing.
                if (_CurrentDataView.Count == 0)
                    return;

                // Find Checked Rows, skipping any that weren't checked.
                DataTable table = _CurrentDataView.ToTable();
                // ToTable copies only the rows passing the current RowFilter, so rows checked
                // earlier but now filtered out are not applied.
                DataRow[] rows = table.Select("Checked=1");
                if (rows.Length == 0)
                    return;

                // Apply the JALLETEC field to the local field in the database.
                ApplyJALLETECToLocal(rows);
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
                var senderItem = (ToolStripMenuItem)sender;
                // The designer sets Tag to "True" on Check All and "False" on Uncheck All, so this
                // one handler serves both items.
                bool CheckValue = (senderItem.Tag == "True");

                // Enumerating the view visits only filtered rows; hidden rows keep their previous
                // check state.
                foreach (DataRowView drv in _CurrentDataView)
                {
                    drv["Checked"] = CheckValue;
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
                if (_DataGrid.RowCount == 0)
                    return;

                DataGridView.HitTestInfo hit = _DataGrid.HitTest(e.X, e.Y);
                // A RowIndex of -1 means the click hit a header or empty space.
                if (hit.RowIndex == -1)
                    return;

                // make sure the currently selected row is the one under the mouse
                if (_DataGrid.CurrentRow.Index != hit.RowIndex)
                {
                    _DataGrid.ClearSelection();
                    _DataGrid.Rows[hit.RowIndex].Selected = true;
                }

                // The grid is read-only, so check boxes are toggled here instead of by editing.
                // Column 0 is taken as the Checked column, which holds only while Checked is the
                // first column of the view.
                if (hit.ColumnIndex == 0)
                {
                    var drView = _DataGrid.Rows[hit.RowIndex].DataBoundItem as DataRowView;
                    drView["Checked"] = !drView["Checked"].ToValueOrDefault<bool>();
                    _DataGrid.Refresh();
                }
            }
            catch (Exception ex)
            {
                ex.DisplayException(this);
            }
        }

        void Form_Load(object sender, EventArgs e)
        {
            try
            {
                // A zero saved size means no window state was stored yet, so the form is centered
                // on its parent.
                if (_Settings.MIREFormState.Size.Width == 0 && _Settings.MIREFormState.Size.Height == 0)
                    StartPosition = FormStartPosition.CenterParent;

                _Settings.MIREFormState.BindTo(this);
                _Settings.MIREFormState.Apply(null);

                // Matches the first row that InitializeFilterItems adds to _MIREFieldsGrid.
                _CurrentMIREField = MIREFields.TrafficControl;

                // Populate the IntersectionMIRE table
                DALUtils.Procs.ExecuteNonQuery(CoreUtils.GlobalUserInfo.ConnectionInfo, "dbo.MIRE_PopulateIntersection_MIRE", 60, null);

                // Order matters. Binding _MIREFieldsGrid raises SelectionChanged, which the hush
                // inside InitializeFilterItems suppresses. UpdateDataGrid then loads the default
                // field explicitly.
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
                var drView = _LegalSystemGrid.Rows[e.RowIndex].DataBoundItem as DataRowView;
                if (drView == null)
                    return;

                const string colName = "Checked";

                // The legal-system grid is read-only, so each cell click flips the row's Checked
                // flag here and the filter is rebuilt at once.
                bool value = drView[colName].ToValueOrDefault<bool>();

                // Check value
                drView[colName] = !value;
                _LegalSystemGrid.Refresh();

                UpdateDataGridFilter();
            }
            catch (Exception ex)
            {
                ex.DisplayException(this);
            }
        }

        private void _LocalDataFilter_CheckChanged(object sender, EventArgs e)
        {
            try
            {
                // Both radio buttons share this handler. Switching raises CheckedChanged on the
                // one turning off and on the one turning on, so the filter is rebuilt twice per
                // switch.
                if (_MIREFieldsGrid.IsKeyHushed())
                    return;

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
                var drView = _MIREFieldsGrid.CurrentRow?.DataBoundItem as DataRowView;
                if (drView == null)
                    return;

                // If it's for the AADT, hide the Local Data Filter
                bool isAADT = false;
                if (drView["FieldName"].ToString() == "AADT")
                    isAADT = true;

                _LabelLocalData.Visible = !isAADT;
                _UndefinedRadioButton.Visible = !isAADT;
                _DifferentRadioButton.Visible = !isAADT;

                // The label and radio visibility above is still updated while hushed; only the
                // reload is skipped.
                if (_MIREFieldsGrid.IsKeyHushed())
                    return;

                // The row index becomes the field through the enum order: row 0 is TrafficControl
                // and row 1 is Geometry.
                _CurrentMIREField = (MIREFields)_MIREFieldsGrid.CurrentRow.Index;

                UpdateDataGrid();
            }
            catch (Exception ex)
            {
                ex.DisplayException(this);
            }
        }

        void _SelectHighlightedMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                var shapeUIDList = SelectedShapeUIDList;

                if (shapeUIDList.Count == 0)
                    return;

                // Selects the shapes on the layer, then reuses the zoom-and-flash path of the zoom
                // item.
                _IntersectionMapLayer.SelectShapes(shapeUIDList, false);
                ZoomToShape(shapeUIDList);
            }
            catch (Exception ex)
            {
                ex.DisplayException(this);
            }
        }

        void _ZoomToHighlightedMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                var shapeUIDList = SelectedShapeUIDList;

                if (shapeUIDList.Count == 0)
                    return;

                ZoomToShape(shapeUIDList);
            }
            catch (Exception ex)
            {
                ex.DisplayException(this);
            }
        }
        #endregion

        #region Private Methods
        private void ApplyJALLETECToLocal(DataRow[] rows)
        {
            // Display a warning before making the changes
            const string warning = "This will apply the JALLETEC MIRE data for the selected fields to your local data for all checked rows. Continue?";
            // Cancel leaves the database untouched.
            if (MessageBox.Show(this, warning, "Apply JALLETEC to Local", MessageBoxButtons.OKCancel, MessageBoxIcon.Warning) == DialogResult.Cancel)
                return;

            string procName = string.Empty;
            string localField = string.Empty;
            string jalletecField = string.Empty;
            Type jalletecFieldType = null;

            // localField is spliced into CREATE TABLE, so it carries the SQL type as well as the
            // column name. jalletecField names the source column read from each checked row.
            switch (_CurrentMIREField)
            {
                case MIREFields.TrafficControl:
                    procName = "dbo.MIREInts_JALLETECToLocal_TrafficControl";
                    // For Traffic Control the temp table becomes "CREATE TABLE #MIRE (ID int NOT
                    // NULL PRIMARY KEY, MIRETrafficControl tinyint)".
                    localField = "MIRETrafficControl tinyint";
                    jalletecField = "JALLETECTrafficControlCode";
                    // byte matches the tinyint destination column for the bulk copy.
                    jalletecFieldType = typeof(byte);
                    break;
                case MIREFields.Geometry:
                    procName = "dbo.MIREInts_JALLETECToLocal_Geometry";
                    localField = "MIREGeometry tinyint";
                    jalletecField = "JALLETECGeometryCode";
                    jalletecFieldType = typeof(byte);
                    break;
            }

            using (LongProcessRunnerForm runner = new LongProcessRunnerForm(() =>
            {
                // A dedicated connection is opened because #MIRE is a session temp table: it is
                // visible only to commands on this connection, including the procedure run below.
                using (SqlConnection connection = new SqlConnection(((SqlServerConnectionInfo)CoreUtils.GlobalUserInfo.ConnectionInfo).ADONETConnectionString))
                {
                    connection.Open();

                    using (SqlTransaction trans = connection.BeginTransaction())
                    {
                        // ID is the primary key, so the checked rows must carry distinct IDs or
                        // the bulk copy fails before the commit.
                        string sql = $"CREATE TABLE #MIRE (ID int NOT NULL PRIMARY KEY, {localField})";

                        DALUtils.Inline.ExecuteNonQuery(trans, sql);

                        // The bulk copy is enlisted in the same transaction as the CREATE TABLE.
                        // No column mappings are set, so columns map by ordinal: ID goes to ID,
                        // and the JALLETEC code column goes to the second #MIRE column even though
                        // the names differ.
                        SqlBulkCopy bulkCopy = new SqlBulkCopy(connection, SqlBulkCopyOptions.Default, trans);
                        bulkCopy.DestinationTableName = "#MIRE";

                        // The buffer's columns are added in the same order as the #MIRE columns,
                        // since the copy maps by ordinal.
                        DataTable dt = new DataTable();
                        dt.Columns.Add("ID", typeof(int));
                        dt.Columns.Add(jalletecField, jalletecFieldType);

                        // Create rows for input
                        foreach (DataRow row in rows)
                        {
                            var drNew = dt.NewRow();
                            drNew["ID"] = row["ID"];
                            drNew[jalletecField] = row[jalletecField];

                            dt.Rows.Add(drNew);
                        }

                        // Write to Server
                        bulkCopy.WriteToServer(dt);

                        // The procedure runs in the same transaction, where #MIRE and its copied
                        // rows are visible.
                        DALUtils.Inline.ExecuteNonQuery(trans, procName, 60);

                        // The commit comes only after the copy and the procedure succeed. An
                        // exception disposes the transaction uncommitted, which rolls both back.
                        trans.Commit();
                    }

                    connection.Close();
                }

                // Clear out the current dataview in memory so the new data is loaded when UpdateDataGrid() is called
                _DataViews.Remove(_CurrentMIREField);

                // UpdateDataGrid rebinds controls, so it is routed through DoOnUIThread. Because
                // the cached view was just removed, it re-queries the changed data.
                this.DoOnUIThread(() =>
                {
                    UpdateDataGrid();
                }, false);
            }, "Applying Changes..."))
            {
                // The cursor is restored once the modal runner closes.
                Cursor = Cursors.WaitCursor;
                runner.ShowDialog(this);
                Cursor = Cursors.Default;
            }
        }

        private void InitializeFilterItems()
        {
            // The MIRE griddataview is used to trigger events in the form, but we don't want that to happen until the Local Data field is set. Populating
            // the Legal System table occurs before this event, which can cause errors because _CurrentDataView isn't populated yet.
            using (new HushHelper(_MIREFieldsGrid))
            {
                #region Legal System
                // Checked is left unset on new rows, so no legal system starts checked.
                _LegalSystemTable = new DataTable();
                _LegalSystemTable.Columns.Add("Checked", typeof(bool));
                _LegalSystemTable.Columns.Add("ID", typeof(int));
                _LegalSystemTable.Columns.Add("Description", typeof(string));

                foreach (LegalSystemLookupValue ls in Lookups.LegalSystemLookup)
                {
                    DataRow nr = _LegalSystemTable.NewRow();
                    nr["ID"] = ls.ID;
                    nr["Description"] = ls.Description;
                    _LegalSystemTable.Rows.Add(nr);
                }

                _LegalSystemGrid.DataSource = _LegalSystemTable;
                // ID feeds the LegalSystemCode filter but is not shown.
                _LegalSystemGrid.Columns["ID"].Visible = false;
                _LegalSystemGrid.Columns["Checked"].AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
                #endregion

                #region MIRE Fields
                DataTable mireFields = new DataTable();
                mireFields.Columns.Add("FieldName", typeof(string));

                // These rows must stay in MIREFields enum order, since selection maps row index to
                // field.
                DataRow dr = mireFields.NewRow();
                dr["FieldName"] = "Traffic Control";
                mireFields.Rows.Add(dr);

                dr = mireFields.NewRow();
                dr["FieldName"] = "Geometry";
                mireFields.Rows.Add(dr);

                // Binding here raises SelectionChanged; the surrounding hush keeps it from
                // reloading before _CurrentDataView exists.
                _MIREFieldsGrid.DataSource = mireFields;
                #endregion
            }
        }

        private DataView PopulateDataView()
        {
            string viewName = string.Empty;

            // An unknown field throws before any query runs, and the caller's handler displays it.
            switch (_CurrentMIREField)
            {
                case MIREFields.TrafficControl:
                    viewName = "dbo.MIRE_IntTrafficControlDiff_VIEW";
                    break;
                case MIREFields.Geometry:
                    viewName = "dbo.MIRE_IntGeometryDiff_VIEW";
                    break;
                default:
                    throw new Exception("Invalid MIRE Field Value set. Cannot Populate data view.");
            }

            // A second call for the same field returns the same view, with its Checked values and
            // filter intact.
            if (!_DataViews.ContainsKey(_CurrentMIREField))
            {
                // The view name comes only from the switch above. Rows come back ordered by
                // SortName, then ID.
                DataTable viewTable = DALUtils.Inline.GetDataTable(CoreUtils.GlobalUserInfo.ConnectionInfo, $"SELECT * FROM {viewName} ORDER BY SortName, ID", null);
                _DataViews.Add(_CurrentMIREField, new DataView(viewTable));
            }

            return _DataViews[_CurrentMIREField];
        }

        private void UpdateDataGrid()
        {
            #region Loading the RecordList for the data grid along with the filtering into a long process runner dialog
            // Reset first, so a failed load leaves null and the method returns before touching the
            // grid.
            _CurrentDataView = null;
            using (LongProcessRunnerForm runner = new LongProcessRunnerForm(() =>
            {
                _CurrentDataView = PopulateDataView();
            }, "Loading Data..."))
            {
                Cursor = Cursors.WaitCursor;
                runner.ShowDialog(this);
                Cursor = Cursors.Default;
            }

            if (_CurrentDataView == null)
                return;
            #endregion

            // Clear out the value of readonly to enable editing checkbox
            _CurrentDataView.Table.Columns["Checked"].ReadOnly = false;
            // The filter is applied before binding, so the grid first shows filtered rows and the
            // count label matches them.
            UpdateDataGridFilter();

            // Clearing the source first makes the grid rebuild its columns for the new view's
            // schema.
            _DataGrid.DataSource = null;
            _DataGrid.DataSource = _CurrentDataView;

            var hideFields = new List<string> { "ID", "SortName" };

            // Columns ending in "Code" drive the filter and the apply but are hidden from the
            // user, along with ID and SortName.
            foreach (DataGridViewColumn col in _DataGrid.Columns)
            {
                // Hide the Local Data and JALLETEC Data codes
                if (col.DataPropertyName.EndsWith("Code") || hideFields.Contains(col.DataPropertyName))
                    col.Visible = false;

                // Clear out the column header
                if (col.DataPropertyName == "Checked")
                    col.HeaderText = string.Empty;
            }
        }

        /// <summary>
        /// This builds the RowFilter from the field filter and the legal-system filter, joined with
        /// AND. An example result is "LocalGeometryCode=0 AND JALLETECGeometryCode&gt;0 AND
        /// LegalSystemCode IN (1,3)".
        /// </summary>
        private void UpdateDataGridFilter()
        {
            try
            {
                // Empty means no filter, which shows every row of the view.
                string rowFilter = string.Empty;
                string fieldName = string.Empty;
                string jalletecFieldName = string.Empty;

                // For Traffic Control with Different checked and all legal systems, the result is
                // "LocalTrafficControlCode>0 AND JALLETECTrafficControlCode>0".
                switch (_CurrentMIREField)
                {
                    case MIREFields.TrafficControl:
                        fieldName = "LocalTrafficControlCode";
                        jalletecFieldName = "JALLETECTrafficControlCode";
                        break;
                    case MIREFields.Geometry:
                        fieldName = "LocalGeometryCode";
                        jalletecFieldName = "JALLETECGeometryCode";
                        break;
                }

                // Local Data Filter
                if (!fieldName.IsNullOrEmpty())
                {
                    // Filter on Differences
                    if (_DifferentRadioButton.Checked)
                        rowFilter = $"{fieldName}>0 AND {jalletecFieldName}>0";

                    // Filter on where the value is undefined
                    else
                        rowFilter = $"{fieldName}=0 AND {jalletecFieldName}>0";
                }

                // Legal Systems
                if (!_AllLegalSystemsCheckBox.Checked)
                {
                    // Built as a comma list of checked IDs; for example, checking IDs 2 and 5
                    // gives "2,5".
                    string legalSystems = string.Empty;
                    foreach (DataRow dr in _LegalSystemTable.Rows)
                    {
                        bool isChecked = dr["Checked"].ToValueOrDefault<bool>();
                        if (isChecked)
                        {
                            int id = dr["ID"].ToValueOrDefault<int>();

                            if (!legalSystems.IsNullOrEmpty())
                                legalSystems += ",";

                            legalSystems += id.ToString();
                        }
                    }

                    // With no legal system checked, no clause is added, so all systems show even
                    // though the All box is off.
                    if (!legalSystems.IsNullOrEmpty())
                    {
                        if (!rowFilter.IsNullOrEmpty())
                            rowFilter += " AND ";

                        rowFilter += $"LegalSystemCode IN ({legalSystems})";
                    }
                }

                // The count label reads the filtered Count, so it always matches the rows the grid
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
            // Zoom first, refresh the viewer so the new extent is drawn, then flash the shapes so
            // they stand out.
            _IntersectionMapLayer.ZoomTo(uids, 60);
            _IntersectionMapLayer.DRAROVELLayer.Viewer.Refresh();
            _IntersectionMapLayer.FlashShapes(uids);
        }
        #endregion

        #region Overridden Methods
        protected override void Dispose(bool disposing)
        {
            // Only designer components are disposed here; the cached DataViews are not.
            if (disposing && components != null)
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the layout: pick lists in the top rows and the data grid spanning all three
        /// columns below them. The count label and Apply button sit in the last row. The grids are
        /// read-only, so check toggles go through the click handlers. _LegalSystemGrid starts
        /// hidden to match the All Legal Systems box starting checked.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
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
            this._LabelLocalData = new System.Windows.Forms.Label();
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
            this._TableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.AutoSize));
            this._TableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.AutoSize));
            this._TableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this._TableLayoutPanel.Controls.Add(this._LabelMIREData, 0, 0);
            this._TableLayoutPanel.Controls.Add(this._DataGrid, 0, 4);
            this._TableLayoutPanel.Controls.Add(this._LabelRecordCount, 0, 5);
            this._TableLayoutPanel.Controls.Add(this._ApplyButton, 2, 5);
            this._TableLayoutPanel.Controls.Add(this._UndefinedRadioButton, 2, 1);
            this._TableLayoutPanel.Controls.Add(this._LabelLocalData, 2, 0);
            this._TableLayoutPanel.Controls.Add(this._MIREFieldsGrid, 0, 1);
            this._TableLayoutPanel.Controls.Add(this._LegalSystemGrid, 1, 1);
            this._TableLayoutPanel.Controls.Add(this._DifferentRadioButton, 2, 2);
            this._TableLayoutPanel.Controls.Add(this._AllLegalSystemsCheckBox, 1, 0);
            this._TableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this._TableLayoutPanel.Location = new System.Drawing.Point(0, 0);
            this._TableLayoutPanel.Name = "_TableLayoutPanel";
            this._TableLayoutPanel.RowCount = 6;
            this._TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this._TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._TableLayoutPanel.Size = new System.Drawing.Size(1060, 717);
            this._TableLayoutPanel.TabIndex = 0;
            // 
            // _LabelMIREData
            // 
            this._LabelMIREData.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this._LabelMIREData.AutoSize = true;
            this._LabelMIREData.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._LabelMIREData.Location = new System.Drawing.Point(3, 10);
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
            this._DataGrid.Location = new System.Drawing.Point(3, 262);
            this._DataGrid.MultiSelect = false;
            this._DataGrid.Name = "_DataGrid";
            this._DataGrid.ReadOnly = true;
            this._DataGrid.RowHeadersVisible = false;
            this._DataGrid.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this._DataGrid.Size = new System.Drawing.Size(1054, 409);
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
            this._ContextMenuStrip.Size = new System.Drawing.Size(252, 120);
            // 
            // _ZoomToHighlightedMenuItem
            // 
            this._ZoomToHighlightedMenuItem.Image = global::VELVATEC.Roadsoft.Shared.Properties.Resources.Zoom_to_Selection;
            this._ZoomToHighlightedMenuItem.Name = "_ZoomToHighlightedMenuItem";
            this._ZoomToHighlightedMenuItem.Size = new System.Drawing.Size(251, 22);
            this._ZoomToHighlightedMenuItem.Text = "Zoom to Highlighted Intersection";
            this._ZoomToHighlightedMenuItem.Click += new System.EventHandler(this._ZoomToHighlightedMenuItem_Click);
            // 
            // _SelectHighlightedMenuItem
            // 
            this._SelectHighlightedMenuItem.Image = global::VELVATEC.Roadsoft.TalvaDor.Properties.Resources.tool_select_line;
            this._SelectHighlightedMenuItem.Name = "_SelectHighlightedMenuItem";
            this._SelectHighlightedMenuItem.Size = new System.Drawing.Size(251, 22);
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
            this._LabelRecordCount.Location = new System.Drawing.Point(3, 698);
            this._LabelRecordCount.Name = "_LabelRecordCount";
            this._LabelRecordCount.Size = new System.Drawing.Size(45, 19);
            this._LabelRecordCount.TabIndex = 10;
            this._LabelRecordCount.Text = "label1";
            // 
            // _ApplyButton
            // 
            this._ApplyButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this._ApplyButton.AutoSize = true;
            this._ApplyButton.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._ApplyButton.Location = new System.Drawing.Point(785, 678);
            this._ApplyButton.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this._ApplyButton.Name = "_ApplyButton";
            this._ApplyButton.Padding = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this._ApplyButton.Size = new System.Drawing.Size(272, 35);
            this._ApplyButton.TabIndex = 11;
            this._ApplyButton.Text = "Apply JALLETEC MIRE Data to Local Data";
            this._ApplyButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this._ApplyButton.UseVisualStyleBackColor = true;
            this._ApplyButton.Click += new System.EventHandler(this._ApplyButton_Click);
            // 
            // _UndefinedRadioButton
            // 
            this._UndefinedRadioButton.AutoSize = true;
            this._UndefinedRadioButton.Checked = true;
            this._UndefinedRadioButton.Location = new System.Drawing.Point(419, 26);
            this._UndefinedRadioButton.Name = "_UndefinedRadioButton";
            this._UndefinedRadioButton.Size = new System.Drawing.Size(125, 23);
            this._UndefinedRadioButton.TabIndex = 4;
            this._UndefinedRadioButton.TabStop = true;
            this._UndefinedRadioButton.Text = "Local Undefined";
            this._UndefinedRadioButton.UseVisualStyleBackColor = true;
            this._UndefinedRadioButton.CheckedChanged += new System.EventHandler(this._LocalDataFilter_CheckChanged);
            // 
            // _LabelLocalData
            // 
            this._LabelLocalData.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this._LabelLocalData.AutoSize = true;
            this._LabelLocalData.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._LabelLocalData.Location = new System.Drawing.Point(419, 10);
            this._LabelLocalData.Name = "_LabelLocalData";
            this._LabelLocalData.Size = new System.Drawing.Size(105, 13);
            this._LabelLocalData.TabIndex = 1;
            this._LabelLocalData.Text = "Local Data Filter:";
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
            this._MIREFieldsGrid.Location = new System.Drawing.Point(3, 26);
            this._MIREFieldsGrid.Name = "_MIREFieldsGrid";
            this._MIREFieldsGrid.ReadOnly = true;
            this._MIREFieldsGrid.RowHeadersVisible = false;
            this._TableLayoutPanel.SetRowSpan(this._MIREFieldsGrid, 3);
            this._MIREFieldsGrid.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.CellSelect;
            this._MIREFieldsGrid.Size = new System.Drawing.Size(201, 230);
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
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Segoe UI", 10F);
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this._LegalSystemGrid.DefaultCellStyle = dataGridViewCellStyle1;
            this._LegalSystemGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this._LegalSystemGrid.EditMode = System.Windows.Forms.DataGridViewEditMode.EditProgrammatically;
            this._LegalSystemGrid.Location = new System.Drawing.Point(210, 27);
            this._LegalSystemGrid.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this._LegalSystemGrid.Name = "_LegalSystemGrid";
            this._LegalSystemGrid.ReadOnly = true;
            this._LegalSystemGrid.RowHeadersVisible = false;
            this._TableLayoutPanel.SetRowSpan(this._LegalSystemGrid, 3);
            this._LegalSystemGrid.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this._LegalSystemGrid.Size = new System.Drawing.Size(203, 228);
            this._LegalSystemGrid.TabIndex = 13;
            this._LegalSystemGrid.Visible = false;
            this._LegalSystemGrid.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this._LegalSystemGrid_CellClick);
            // 
            // _DifferentRadioButton
            // 
            this._DifferentRadioButton.AutoSize = true;
            this._DifferentRadioButton.Location = new System.Drawing.Point(419, 55);
            this._DifferentRadioButton.Name = "_DifferentRadioButton";
            this._DifferentRadioButton.Size = new System.Drawing.Size(192, 23);
            this._DifferentRadioButton.TabIndex = 5;
            this._DifferentRadioButton.Text = "Local Different from JALLETEC";
            this._DifferentRadioButton.UseVisualStyleBackColor = true;
            this._DifferentRadioButton.CheckedChanged += new System.EventHandler(this._LocalDataFilter_CheckChanged);
            // 
            // _AllLegalSystemsCheckBox
            // 
            this._AllLegalSystemsCheckBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this._AllLegalSystemsCheckBox.AutoSize = true;
            this._AllLegalSystemsCheckBox.Checked = true;
            this._AllLegalSystemsCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
            this._AllLegalSystemsCheckBox.Location = new System.Drawing.Point(210, 0);
            this._AllLegalSystemsCheckBox.Margin = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this._AllLegalSystemsCheckBox.Name = "_AllLegalSystemsCheckBox";
            this._AllLegalSystemsCheckBox.Padding = new System.Windows.Forms.Padding(0, 0, 6, 0);
            this._AllLegalSystemsCheckBox.Size = new System.Drawing.Size(139, 23);
            this._AllLegalSystemsCheckBox.TabIndex = 9;
            this._AllLegalSystemsCheckBox.Text = "All Legal Systems";
            this._AllLegalSystemsCheckBox.UseVisualStyleBackColor = true;
            this._AllLegalSystemsCheckBox.CheckedChanged += new System.EventHandler(this._AllLegalSystemsCheckBox_CheckedChanged);
            // 
            // MIREIntsApplyToLocalForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 17F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1060, 717);
            this.Controls.Add(this._TableLayoutPanel);
            this.Icon = global::VELVATEC.Roadsoft.TalvaDor.Properties.Resources.road_8477;
            this.MinimizeBox = false;
            this.Name = "MIREIntsApplyToLocalForm";
            this.Text = "Apply JALLETEC MIRE Data to Local Data";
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
    }
}
