/*
 * Lets a user apply one set of field values to many traffic signal locations at once. On load, a
 * stored procedure returns the signals selected for the current session into a DataTable, which
 * backs a checkbox grid. A property grid is then built and bound to a template SignalLocation and
 * to this form's memo action. On Update, Save writes the checked IDs into a temp table and runs a
 * multi-edit stored procedure on that same connection, filling only the fields whose
 * manually-disabled flag is set. It then reloads the selection and merges it back by ID. The
 * checkbox column, the context-menu handlers and Save all share _SelectionSignalDataTable through
 * its IsSelected column.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using System.Linq;
using System.Windows.Forms;
using DALRINOR.Common.DB.PCL;
using DALRINOR.Common.Extensions.PCL;
using DALRINOR.Common.PCL;
using DALRINOR.Common.Utils;
using DALRINOR.Entity.Storage.TSQL;
using DALRINOR.SmartPropertyGrid;
using DALRINOR.WinForms.Controls;
using VELVATEC.Common.DB.DALUtils;
using VELVATEC.Roadsoft.Core;
using VELVATEC.Roadsoft.Shared;
using VELVATEC.Roadsoft.Shared.OM;
using VELVATEC.Roadsoft.Shared.Properties;
using VELVATEC.Roadsoft.TrafficSignal.OM;
using VisualHint.SmartPropertyGrid;

namespace VELVATEC.Roadsoft.TrafficSignal
{
    /// <summary>
    /// The constructor only styles controls, the Load handler fetches data and builds both grids,
    /// and Dispose removes the grid handlers that Load attached.
    /// </summary>
    public class TrafficSignalIntersectionMultiEditForm : RSLDCBaseForm
   {
        /// <summary>
        /// The property-changed handler reads this list: a value for the ID property that matches
        /// an entry exactly is trimmed and upper-cased.
        /// </summary>
        private List<string> _SignalList;
        /// <summary>
        /// Load fills this with one SignalLocation per row of the selection table. Only its first
        /// entry is used, to seed _signal, and an empty list makes Load close the form.
        /// </summary>
        private List<SignalLocation> _Signals;
        /// <summary>
        /// This is the template record the property grid edits. Save reads the new field values
        /// from this object, not from the signals being updated.
        /// </summary>
        internal SignalLocation _signal;
        private DALRINOR.Roadsoft.Shared.PCL.PR _SelectedPR;
        /// <summary>
        /// Holds the session's multi-edit selection, keyed on ID, plus a local IsSelected bool
        /// column. It is the grid's data source, Save reads it, and UpdateDataTable merges fresh
        /// rows into it.
        /// </summary>
        private DataTable _SelectionSignalDataTable;
        public enum MemoActionType : int
        {
            Append,
            Insert,
            Replace
        }

        /// <summary>
        /// Bound to the "Memo Update Action" row of the property grid. It starts as Append, the
        /// member with value 0, until the user picks another.
        /// </summary>
        public MemoActionType IntMemoAction { get; set; }

        public TrafficSignalIntersectionMultiEditForm()
        {
            InitializeComponent();

            _CancelButton.Image = Resources.cancel;
            _UpdateButton.Image = Resources.accept;
            _SignalFieldsSmartPropertyGrid.SetStyle(SmartPropertyGridExtensions.DALRINORPropertyGridStyle.EditableWithComments);
            _SignalFieldsSmartPropertyGrid.SetTabStopOnUnits();
            _SelectedSignalsDataGridView.SetDataGridViewDefaults();

            // The order matters: the selection table must exist before PopulateSignalList reads
            // it, _signal must exist before PopulateSignGrid binds rows to it, and assigning
            // DataSource last raises DataSourceChanged, which sets up the columns.
            this.Load += (sender, e) =>
            {
                try
                {
                    // Populate the table that is used to bind to the Signal Selection datagrid.
                    PopulateSelectionDataTable();

                    // Populate the _Signals List.
                    _Signals = PopulateSignalList();

                    // No rows came back for this session, so there is nothing to edit. The form
                    // closes before any grid handlers are attached.
                    if (_Signals.IsEmpty())
                    {
                        MessageBox.Show(this, "Please add a traffic signal device. No traffic signal locations found.", "Select Signal", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        this.Close();
                        return;
                    }

                    // These two handlers are removed again in Dispose. The other grid and button
                    // events are wired in InitializeComponent.
                    _SignalFieldsSmartPropertyGrid.InPlaceCtrlVisible += _SignalFieldsSmartPropertyGrid_InPlaceCtrlVisible;
                    _SignalFieldsSmartPropertyGrid.PropertyButtonClicked += _SignalFieldsSmartPropertyGrid_PropertyButtonClicked;

                    // Create a new Signal.
                    _signal = new SignalLocation(_Signals[0].LocationID); // pass first location in list
                    // Every property row reads and writes _signal, so this must follow its
                    // creation. Calling it again rebuilds the grid from scratch.
                    PopulateSignGrid();

                    // Populate the grids.
                    _SelectedSignalsDataGridView.DataSource = _SelectionSignalDataTable;
                }
                catch (Exception ex)
                {
                    CommonUtils.DisplayException(ex, this);
                }
            };
        }
        private void _CancelButton_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Writes to the table rather than the grid. The checkbox column is bound to IsSelected, so
        /// it redraws from the table, and Save reads these same values.
        /// </summary>
        private void _CheckAllToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                foreach (DataRow obj in this._SelectionSignalDataTable.Rows)
                {
                    obj["IsSelected"] = true;
                }
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
        }

        /// <summary>
        /// Works on grid cells of the highlighted rows; FullRowSelect makes a highlight cover the
        /// whole row. The values reach the table's IsSelected column through the binding of
        /// selectedColumn.
        /// </summary>
        private void _CheckHighlightedToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                foreach (DataGridViewRow obj in this._SelectedSignalsDataGridView.SelectedRows)
                {
                    obj.Cells["selectedColumn"].Value = true;
                }
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
        }

        /// <summary>
        /// Relabels the grid's in-place button as "Edit" each time the button is shown.
        /// </summary>
        private void _SignalFieldsSmartPropertyGrid_InPlaceCtrlVisible(object sender, InPlaceCtrlVisibleEventArgs e)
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
                CommonUtils.DisplayException(ex, this);
            }
        }

        private void _SignalFieldsSmartPropertyGrid_PropertyButtonClicked(object sender, PropertyButtonClickedEventArgs e)
        {
        }

        /// <summary>
        /// Acts only on the property whose Id is PropertyIDs.ID. If _SignalList holds "a1" and the
        /// user enters "a1", the value is rewritten as "A1". A value not in the list is left as
        /// typed.
        /// </summary>
        private void _SignalFieldsSmartPropertyGrid_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            try
            {
                // Capitalize the Signal Name.
                if (e.PropertyEnum.Property.Id == (int)PropertyIDs.ID)
                {
                    String signalName = (String)e.PropertyEnum.Property.Value.GetValue();
                    if (_SignalList.Contains(signalName))
                    {
                        signalName = signalName.Trim().ToUpper();
                        e.PropertyEnum.Property.Value.SetValue(signalName);
                    }
                }
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
        }

        /// <summary>
        /// When the property with Id PropertyIDs.ID raises this event, each property under it is
        /// made read-only.
        /// </summary>
        private void _SignalFieldsSmartPropertyGrid_PropertyEnabled(object sender, PropertyEnabledEventArgs e)
        {
            try
            {
                if (e.PropertyEnum.Property.Id == (int)PropertyIDs.ID)
                {
                    DisableSmartPropertyGridChildren(e.PropertyEnum, _SignalFieldsSmartPropertyGrid);
                }
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
        }
        /// <summary>
        /// This runs when Load assigns the DataSource. The guard skips the call made before any
        /// columns exist.
        /// </summary>
        private void _SelectedSignalsDataGridView_DataSourceChanged(object sender, EventArgs e)
        {
            if (_SelectedSignalsDataGridView.Columns.Count <= 0)
            {
                return;
            }

            try
            {
                foreach (DataGridViewColumn col in _SelectedSignalsDataGridView.Columns)
                {
                    // Hides the key columns by matching header text without regard to case. The
                    // IDs stay in the table for Save and for the Merge in UpdateDataTable.
                    if (col.HeaderText.Equals("ID", StringComparison.OrdinalIgnoreCase) ||
                        col.HeaderText.Equals("UID", StringComparison.OrdinalIgnoreCase))
                    {
                        col.DefaultCellStyle.ForeColor = System.Drawing.Color.Red;
                        col.Visible = false;
                    }

                    // Only the checkbox column stays editable, so the user can tick rows but
                    // cannot change signal data in this grid.
                    if (col.Name.Equals("selectedColumn", StringComparison.OrdinalIgnoreCase))
                    {
                        col.ReadOnly = false;
                    }
                    else
                    {
                        col.ReadOnly = true;
                    }
                }

                // The whole grid must be editable, with edits started by a keystroke or F2, so
                // that the one writable column can actually be toggled.
                _SelectedSignalsDataGridView.EditMode = DataGridViewEditMode.EditOnKeystrokeOrF2;
                _SelectedSignalsDataGridView.ReadOnly = false;
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
        }
        /// <summary>
        /// Only a right click opens the check/uncheck menu, placed at the mouse pointer.
        /// </summary>
        private void _SelectedSignalsDataGridView_MouseClick(object sender, MouseEventArgs e)
        {
            try
            {
                if (e.Button != System.Windows.Forms.MouseButtons.Right)
                {
                    return;
                }

                _CheckContextMenuStrip.Show(System.Windows.Forms.Cursor.Position);
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
        }

        /// <summary>
        /// Mirrors Check All: clears IsSelected on every table row.
        /// </summary>
        private void _UnCheckAllToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                foreach (DataRow obj in this._SelectionSignalDataTable.Rows)
                {
                    obj["IsSelected"] = false;
                }
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
        }

        /// <summary>
        /// Mirrors Check Highlighted: unticks the highlighted rows through their cells.
        /// </summary>
        private void _UnCheckHighlightedSignalsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                foreach (DataGridViewRow obj in this._SelectedSignalsDataGridView.SelectedRows)
                {
                    obj.Cells["selectedColumn"].Value = false;
                }
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
        }

        /// <summary>
        /// Any exception from Save is shown to the user and the form stays open.
        /// </summary>
        private void _UpdateButton_Click(object sender, EventArgs e)
        {
            try
            {
                Save();
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
        }

        /// <summary>
        /// Reads the ID column as int from each table row, so it must run after
        /// PopulateSelectionDataTable. An empty table gives an empty list.
        /// </summary>
        private List<SignalLocation> PopulateSignalList()
        {
            List<SignalLocation> signalList = new List<SignalLocation>();

            foreach (DataRow row in this._SelectionSignalDataTable.Rows)
            {
                signalList.Add(new SignalLocation((int)row["ID"]));
            }

            return signalList;
        }

        /// <summary>
        /// Starts from the category's first child, with the enumerator kept to that subtree. It
        /// marks each row read-only until the enumerator reaches the subtree's RightBound. The
        /// category row itself is left as it was.
        /// </summary>
        private void DisableSmartPropertyGridChildren(PropertyEnumerator catEnum, VisualHint.SmartPropertyGrid.PropertyGrid grid)
        {
            PropertyEnumerator pEnum = catEnum.Children;
            pEnum.RestrictedToThisLevelAndUnder = true;

            while (pEnum != pEnum.RightBound)
            {
                pEnum.SetPropertyReadOnly();
                pEnum.MoveNext();
            }
        }

        /// <summary>
        /// Loads the selection through dbo.SelectionMultiEdit_Signal for the current session ID. It
        /// then adds the local IsSelected column and keys the table on ID.
        /// </summary>
        private void PopulateSelectionDataTable()
        {
            // Retrieve all signalss that have IsSelected = True for this user.
            _SelectionSignalDataTable = Procs.GetDataTable((IDBConnectionProvider)CoreUtils.GlobalUserInfo.ConnectionInfo,
                "dbo.SelectionMultiEdit_Signal",
                new object[]
                {
                    "@sessionID", CoreUtils.GlobalUserInfo.SessionID,
                });

            // IsSelected exists only in memory. The designer column selectedColumn binds to it by
            // name, and Save casts its values to bool.
            this._SelectionSignalDataTable.Columns.Add("IsSelected", typeof(bool));

            // Every returned signal starts checked, so by default an update reaches all of them.
            foreach (DataRow row in this._SelectionSignalDataTable.Rows)
            {
                row["IsSelected"] = true;
            }

            // The key lets UpdateDataTable's Merge match fresh rows to these rows by ID.
            _SelectionSignalDataTable.PrimaryKey = new DataColumn[] { this._SelectionSignalDataTable.Columns["ID"] };
        }

        /// <summary>
        /// Builds the editable field list. Each row is bound, by property name, either to _signal
        /// or, for the memo action, to this form.
        /// </summary>
        private void PopulateSignGrid()
        {
            // Clearing first keeps a rebuild from adding a second copy of every row.
            this._SignalFieldsSmartPropertyGrid.Clear();

            // ========== Root Signal Detail Category ==============
            PropertyEnumerator signalRootCat = this._SignalFieldsSmartPropertyGrid.AppendRootCategory(0, "Signal Specifications");
            PropertyEnumerator subCat;
            PropertyEnumerator i;

            // ========== Utility Stuff =================
            subCat = _SignalFieldsSmartPropertyGrid.AppendSubCategory(signalRootCat, 0, "");
            // This is the pattern for each field: append a row bound to _signal, set its
            // manually-disabled flag, and disable it. Save includes a field in the update only
            // when this flag reads true.
            i = _SignalFieldsSmartPropertyGrid.AppendProperty(signalRootCat, (int)PropertyIDs.BatteryBackup, "Battery Backup", _signal, "BatteryBackup", "Indicates if intersection has a battery backup");
            _SignalFieldsSmartPropertyGrid.SetManuallyDisabled(i, true);
            _SignalFieldsSmartPropertyGrid.EnableProperty(i, false);

            i = _SignalFieldsSmartPropertyGrid.AppendProperty(signalRootCat, (int)PropertyIDs.BillableKWH, "Billable KWH", _signal, "BillableKWH", "Billable kilowatt hours at this intersection, if applicable");
            _SignalFieldsSmartPropertyGrid.SetManuallyDisabled(i, true);
            _SignalFieldsSmartPropertyGrid.EnableProperty(i, false);

            i = _SignalFieldsSmartPropertyGrid.AppendProperty(signalRootCat, (int)PropertyIDs.BillableRate, "Billable Rate", _signal, "BillableRate", "Billable flat rate at intersection, if applicable");
            _SignalFieldsSmartPropertyGrid.SetManuallyDisabled(i, true);
            _SignalFieldsSmartPropertyGrid.EnableProperty(i, false);

            i = _SignalFieldsSmartPropertyGrid.AppendProperty(signalRootCat, (int)PropertyIDs.MaintainedBy, "Maintained By", _signal, "MaintainedBy", "Indicates if the current jurisdiction is responsible for maintaining the asset");
            _SignalFieldsSmartPropertyGrid.SetManuallyDisabled(i, true);
            _SignalFieldsSmartPropertyGrid.EnableProperty(i, false);

            i = _SignalFieldsSmartPropertyGrid.AppendProperty(signalRootCat, (int)PropertyIDs.UtilCo, "Utility Co", _signal, "UtilCo", "Name of the utility company that powers the asset");
            _SignalFieldsSmartPropertyGrid.SetManuallyDisabled(i, true);
            _SignalFieldsSmartPropertyGrid.EnableProperty(i, false);

            // ========== Miscellaneous Stuff =================
            subCat = _SignalFieldsSmartPropertyGrid.AppendSubCategory(signalRootCat, 0, "Misc");
            // The memo uses a multiline editor shown at three times the normal row height, and it
            // gets the same disabled setup as the other fields.
            i = _SignalFieldsSmartPropertyGrid.AppendProperty(subCat, (int)PropertyIDs.IntMemo, "Signal Memo", _signal, "IntMemo", "Additional information for the asset");
            i.Property.Feel = _SignalFieldsSmartPropertyGrid.GetRegisteredFeel("multilineedit");
            i.Property.Look = new PropertyMultilineEditLook();
            i.Property.HeightMultiplier = 3;
            _SignalFieldsSmartPropertyGrid.SetManuallyDisabled(i, true);
            _SignalFieldsSmartPropertyGrid.EnableProperty(i, false);
            // This child row of the memo is bound to this form's IntMemoAction, not to _signal.
            // Its tooltip text describes the three MemoActionType members.
            subCat = _SignalFieldsSmartPropertyGrid.AppendProperty(i, 0,
                "Memo Update Action", this, "IntMemoAction", "Append: Memo will be added to the end of the existing memo.\r\n" +
                "                Insert: Memo will be added to the beginning of the existing memo.\r\n" +
                "                Replace: Memo will replace the existing memo.");
            // Expanding the memo row keeps the action choice visible beneath it.
            _SignalFieldsSmartPropertyGrid.ExpandProperty(i, true);

            _SignalFieldsSmartPropertyGrid.AdjustLabelColumn();
            _SignalFieldsSmartPropertyGrid.Refresh();
        }

        /// <summary>
        /// Fills a temp table with the checked IDs, then sends one stored-procedure call carrying a
        /// value for each flagged field. It asks for confirmation before the call and refreshes the
        /// table afterward. It returns early when nothing is checked, when no field is flagged, or
        /// when the user declines.
        /// </summary>
        private void Save()
        {
            String fieldText = String.Empty;

            // A single connection serves every step. #SelectedSignals is a local temp table, which
            // SQL Server exposes only to the session that created it, so the procedure must run on
            // this same connection to see the IDs.
            using (SqlConnection connection = new SqlConnection(((SqlServerConnectionInfo)CoreUtils.GlobalUserInfo.ConnectionInfo).ADONETConnectionString))
            {
                connection.Open();
                String query;
                // Create a temp table to hold the IDs of the signals to be updated.
                query = "Create Table #SelectedSignals (ID [int]) ";
                // Check to see if at least one item in the selected Tables Data was selected
                bool oneSelected = false; // nothing has been selected yet.

                using (SqlCommand command = connection.CreateCommand())
                {
                    command.CommandText = query;
                    command.CommandType = CommandType.Text;
                    command.ExecuteNonQuery();

                    // Insert a row for each signal that is chosen in the initial selection form.
                    foreach (DataRow row in _SelectionSignalDataTable.Rows)
                    {
                        // The cast needs every row's IsSelected to hold a bool.
                        // PopulateSelectionDataTable sets true on each row it loads.
                        if ((bool)row["IsSelected"] == true)
                        {
                            oneSelected = true;
                            int id = (int)row["ID"];
                            // One command is reused for every insert. Clearing its parameters each
                            // time leaves exactly one @ID per statement.
                            command.CommandText = "INSERT INTO #SelectedSignals (ID) VALUES (@ID) ";
                            command.CommandType = CommandType.Text;
                            command.Parameters.Clear();
                            command.Parameters.AddWithValue("@ID", id);
                            command.ExecuteNonQuery();
                        }
                    }
                    // Removes the last @ID so that it is not passed along with the stored
                    // procedure's own parameters.
                    command.Parameters.Clear();

                    // With no row checked, the method leaves after the temp table and before the
                    // procedure runs, so no signal data is changed.
                    if (!oneSelected)
                    {
                        connection.Close();
                        MessageBox.Show(this, "Please select Signal(s) to Update.", "Select Signal", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        return;
                    }

                    // Have one selected, so now update the selected signals, looping
                    // through the selected property grid fields and checking to see which ones the user has edited.
                    // Use the @parameters from the stored procedure to only set what the user has edited.
                    command.CommandType = CommandType.StoredProcedure;
                    command.CommandText = "dbo.SIGNAL_MultiEditSignals";

                    // ============
                    // BatteryBackup
                    // ============
                    bool manuallyDisabled = this._SignalFieldsSmartPropertyGrid.FindProperty((int)PropertyIDs.BatteryBackup).Property.GetManuallyDisabledVariable();
                    // Every field parameter is added, but its Value is set only when the row's
                    // flag is true. For example, if only Billable Rate is flagged with 2.5,
                    // fieldText becomes a newline plus "Billable Rate = 2.5" and @BillableRate is
                    // 2.5. The other five parameters keep a null Value, and @IntMemoAction is not
                    // added.
                    SqlParameter param = new SqlParameter("@BatteryBackup", SqlDbType.Bit);

                    if (manuallyDisabled)
                    {
                        fieldText = fieldText + Environment.NewLine + "Battery Backup = " + _signal.BatteryBackup.ToString();
                        param.Value = _signal.BatteryBackup;
                    }
                    command.Parameters.Add(param);

                    // ============
                    // BillableKWH
                    // ============
                    manuallyDisabled = this._SignalFieldsSmartPropertyGrid.FindProperty((int)PropertyIDs.BillableKWH).Property.GetManuallyDisabledVariable();
                    param = new SqlParameter("@BillableKWH", SqlDbType.Decimal);

                    if (manuallyDisabled)
                    {
                        fieldText = fieldText + Environment.NewLine + "Billable KWH = " + _signal.BillableKWH.ToString();
                        param.Value = _signal.BillableKWH;
                    }
                    command.Parameters.Add(param);

                    // ============
                    // BillableRate
                    // ============
                    manuallyDisabled = this._SignalFieldsSmartPropertyGrid.FindProperty((int)PropertyIDs.BillableRate).Property.GetManuallyDisabledVariable();
                    param = new SqlParameter("@BillableRate", SqlDbType.Decimal);

                    if (manuallyDisabled)
                    {
                        fieldText = fieldText + Environment.NewLine + "Billable Rate = " + _signal.BillableRate.ToString();
                        param.Value = _signal.BillableRate;
                    }
                    command.Parameters.Add(param);

                    // ============
                    // MaintainedBy
                    // ============
                    manuallyDisabled = this._SignalFieldsSmartPropertyGrid.FindProperty((int)PropertyIDs.MaintainedBy).Property.GetManuallyDisabledVariable();
                    param = new SqlParameter("@MaintainedBy", SqlDbType.Bit);

                    if (manuallyDisabled)
                    {
                        fieldText = fieldText + Environment.NewLine + "Maintained By = " + _signal.MaintainedBy.ToString();
                        param.Value = _signal.MaintainedBy;
                    }
                    command.Parameters.Add(param);

                    // ============
                    // UtilCo
                    // ============
                    manuallyDisabled = this._SignalFieldsSmartPropertyGrid.FindProperty((int)PropertyIDs.UtilCo).Property.GetManuallyDisabledVariable();
                    param = new SqlParameter("@UtilCo", SqlDbType.TinyInt);

                    if (manuallyDisabled)
                    {
                        fieldText = fieldText + Environment.NewLine + "Utility Co = " + _signal.UtilCo.ToString();
                        // The summary shows the utility company's ToString, but the parameter
                        // sends its ID as a TinyInt.
                        param.Value = _signal.UtilCo.ID;
                    }
                    command.Parameters.Add(param);

                    // ============
                    // Memo
                    // ============
                    manuallyDisabled = this._SignalFieldsSmartPropertyGrid.FindProperty((int)PropertyIDs.IntMemo).Property.GetManuallyDisabledVariable();
                    // The memo parameter is declared as VarChar; its size follows the value.
                    param = new SqlParameter("@IntMemo", SqlDbType.VarChar);

                    if (manuallyDisabled)
                    {
                        fieldText = fieldText + Environment.NewLine + "Memo = " + _signal.IntMemo.ToString();
                        param.Value = _signal.IntMemo;
                    }
                    command.Parameters.Add(param);

                    // The action goes along only when the memo itself is sent, as the enum name,
                    // for example "Insert".
                    if (manuallyDisabled)
                    {
                        param = new SqlParameter("@IntMemoAction", SqlDbType.Text);
                        param.Value = this.IntMemoAction.ToString();
                        command.Parameters.Add(param);
                    }

                    // Update selected items, if the user wants.
                    if (fieldText.Length > 0)
                    {
                        // Answering No leaves before the procedure runs, so only the temp table
                        // was written.
                        if (MessageBox.Show("Updates:" + fieldText + Environment.NewLine + Environment.NewLine + "Apply changes to all selected items?", "Apply Updates", MessageBoxButtons.YesNo, MessageBoxIcon.Information) == DialogResult.No)
                        {
                            connection.Close();
                            return;
                        }
                    }
                    else
                    {
                        connection.Close();
                        MessageBox.Show(this, "Please choose at least one Signal Field to Update.", "Choose Signal Field", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        return;
                    }
                    // Finally, execute the update of all the edited fields onto all the selected
                    // traffic signal sites.
                    command.ExecuteNonQuery();
                }
                // Reached only after the procedure has run; each early exit returns above.
                connection.Close();

                // Re-reading after the procedure has run lets the grid show the values as they are
                // now stored.
                UpdateDataTable();
                // A two-second tooltip on the Update button confirms the update, and the form
                // stays open for further edits.
                this._Tooltip.Show("Selected signals successfully edited.", this._UpdateButton, 2000);
            }
        }

        /// <summary>
        /// Runs the same selection procedure as PopulateSelectionDataTable, but through
        /// DALBase.ExecuteDbTransaction, into a fresh table. Keying that table on ID makes Merge
        /// update rows with a matching ID in place instead of appending copies. The fresh table has
        /// no IsSelected column; that column exists only in the local table.
        /// </summary>
        private void UpdateDataTable()
        {
            DataTable table = null;

            DALBase.ExecuteDbTransaction(transaction =>
            {
                using (DbCommand command = transaction.CreateCommand())
                {
                    command.CommandText = "dbo.SelectionMultiEdit_Signal";
                    command.CommandType = CommandType.StoredProcedure;
                    command.AddParameterWithValue("@sessionID", CoreUtils.GlobalUserInfo.SessionID);

                    table = new DataTable();
                    table.Load(command.ExecuteReader());
                }

                table.PrimaryKey = new DataColumn[] { table.Columns["ID"] };
                this._SelectionSignalDataTable.Merge(table);
            }, CoreUtils.GlobalUserInfo.ConnectionInfo);
        }

        #region PropertyEnum类型的变量 -1 ~ -11
        /// <summary>
        /// These negative Ids are assigned to property-grid rows. Save finds each field's row with
        /// FindProperty by these values, and the category rows and the memo-action row use Id 0
        /// instead.
        /// </summary>
        private enum PropertyIDs
        {
            UID = -1,
            ID = -2,
            SignalID = -3,
            RoadName = -4,
            MP = -5,
            BatteryBackup = -6,
            BillableKWH = -7,
            BillableRate = -8,
            MaintainedBy = -9,
            UtilCo = -10,
            IntMemo = -11                        
        }
        #endregion
        /// <summary>
        /// Unhooks the two grid handlers attached in Load before the base disposal runs. Handlers
        /// wired in InitializeComponent are not removed here.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (_SignalFieldsSmartPropertyGrid != null)
            {
                _SignalFieldsSmartPropertyGrid.InPlaceCtrlVisible -= _SignalFieldsSmartPropertyGrid_InPlaceCtrlVisible;
                _SignalFieldsSmartPropertyGrid.PropertyButtonClicked -= _SignalFieldsSmartPropertyGrid_PropertyButtonClicked;
            }

            if (disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TrafficSignalIntersectionMultiEditForm));
            this._SignalTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this._SelectedSignalsLabel = new System.Windows.Forms.Label();
            this._SignalFieldsLabel = new System.Windows.Forms.Label();
            this._SelectedSignalsDataGridView = new System.Windows.Forms.DataGridView();
            this.selectedColumn = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this._SignalFieldsSmartPropertyGrid = new VisualHint.SmartPropertyGrid.PropertyGrid();
            this._CancelButton = new System.Windows.Forms.Button();
            this._UpdateButton = new System.Windows.Forms.Button();
            this._CheckContextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this._CheckAllToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._UnCheckAllToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this._CheckHighlightedToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._UnCheckHighlightedSignalsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._Tooltip = new System.Windows.Forms.ToolTip(this.components);
            this.label1 = new System.Windows.Forms.Label();
            this._SignalTableLayoutPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._SelectedSignalsDataGridView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._SignalFieldsSmartPropertyGrid)).BeginInit();
            this._CheckContextMenuStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // _SignalTableLayoutPanel
            // 
            this._SignalTableLayoutPanel.ColumnCount = 4;
            this._SignalTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this._SignalTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this._SignalTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this._SignalTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this._SignalTableLayoutPanel.Controls.Add(this._UpdateButton, 2, 2);
            this._SignalTableLayoutPanel.Controls.Add(this.label1, 0, 2);
            this._SignalTableLayoutPanel.Controls.Add(this._CancelButton, 3, 2);
            this._SignalTableLayoutPanel.Controls.Add(this._SelectedSignalsLabel, 1, 0);
            this._SignalTableLayoutPanel.Controls.Add(this._SignalFieldsLabel, 0, 0);
            this._SignalTableLayoutPanel.Controls.Add(this._SelectedSignalsDataGridView, 1, 1);
            this._SignalTableLayoutPanel.Controls.Add(this._SignalFieldsSmartPropertyGrid, 0, 1);
            this._SignalTableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this._SignalTableLayoutPanel.Location = new System.Drawing.Point(0, 0);
            this._SignalTableLayoutPanel.Name = "_SignalTableLayoutPanel";
            this._SignalTableLayoutPanel.RowCount = 3;
            this._SignalTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._SignalTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 33.33333F));
            this._SignalTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._SignalTableLayoutPanel.Size = new System.Drawing.Size(1008, 553);
            this._SignalTableLayoutPanel.TabIndex = 28;
            // 
            // _SelectedSignalsLabel
            // 
            this._SelectedSignalsLabel.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this._SelectedSignalsLabel.AutoSize = true;
            this._SignalTableLayoutPanel.SetColumnSpan(this._SelectedSignalsLabel, 2);
            this._SelectedSignalsLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._SelectedSignalsLabel.Location = new System.Drawing.Point(350, 0);
            this._SelectedSignalsLabel.Margin = new System.Windows.Forms.Padding(0);
            this._SelectedSignalsLabel.Name = "_SelectedSignalsLabel";
            this._SelectedSignalsLabel.Size = new System.Drawing.Size(92, 13);
            this._SelectedSignalsLabel.TabIndex = 33;
            this._SelectedSignalsLabel.Text = "Selected Traffic Signals";
            this._SelectedSignalsLabel.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            // 
            // _SignalFieldsLabel
            // 
            this._SignalFieldsLabel.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this._SignalFieldsLabel.AutoSize = true;
            this._SignalFieldsLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._SignalFieldsLabel.Location = new System.Drawing.Point(0, 0);
            this._SignalFieldsLabel.Margin = new System.Windows.Forms.Padding(0);
            this._SignalFieldsLabel.Name = "_SignalFieldsLabel";
            this._SignalFieldsLabel.Size = new System.Drawing.Size(69, 13);
            this._SignalFieldsLabel.TabIndex = 32;
            this._SignalFieldsLabel.Text = "Traffic Signal Intersection Fields";
            this._SignalFieldsLabel.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            // 
            // _SelectedSignalsDataGridView
            // 
            this._SelectedSignalsDataGridView.AllowUserToAddRows = false;
            this._SelectedSignalsDataGridView.AllowUserToDeleteRows = false;
            this._SelectedSignalsDataGridView.AllowUserToResizeColumns = false;
            this._SelectedSignalsDataGridView.AllowUserToResizeRows = false;
            this._SelectedSignalsDataGridView.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.DisplayedCells;
            this._SelectedSignalsDataGridView.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.DisplayedCells;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this._SelectedSignalsDataGridView.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this._SelectedSignalsDataGridView.ColumnHeadersHeight = 21;
            this._SelectedSignalsDataGridView.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.selectedColumn});
            this._SignalTableLayoutPanel.SetColumnSpan(this._SelectedSignalsDataGridView, 3);
            this._SelectedSignalsDataGridView.Dock = System.Windows.Forms.DockStyle.Fill;
            this._SelectedSignalsDataGridView.Location = new System.Drawing.Point(353, 16);
            this._SelectedSignalsDataGridView.Name = "_SelectedSignalsDataGridView";
            this._SelectedSignalsDataGridView.RowHeadersVisible = false;
            this._SelectedSignalsDataGridView.RowHeadersWidth = 21;
            this._SelectedSignalsDataGridView.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            this._SelectedSignalsDataGridView.RowTemplate.Height = 21;
            this._SelectedSignalsDataGridView.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this._SelectedSignalsDataGridView.Size = new System.Drawing.Size(652, 502);
            this._SelectedSignalsDataGridView.TabIndex = 26;
            this._SelectedSignalsDataGridView.DataSourceChanged += new System.EventHandler(this._SelectedSignalsDataGridView_DataSourceChanged);
            this._SelectedSignalsDataGridView.MouseClick += new System.Windows.Forms.MouseEventHandler(this._SelectedSignalsDataGridView_MouseClick);
            // 
            // selectedColumn
            // 
            this.selectedColumn.DataPropertyName = "IsSelected";
            this.selectedColumn.FalseValue = "false";
            this.selectedColumn.Frozen = true;
            this.selectedColumn.HeaderText = "";
            this.selectedColumn.Name = "selectedColumn";
            this.selectedColumn.TrueValue = "true";
            this.selectedColumn.Width = 5;
            // 
            // _SignalFieldsSmartPropertyGrid
            // 
            this._SignalFieldsSmartPropertyGrid.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this._SignalFieldsSmartPropertyGrid.DisabledForeColor = System.Drawing.Color.RoyalBlue;
            this._SignalFieldsSmartPropertyGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this._SignalFieldsSmartPropertyGrid.GridColor = System.Drawing.Color.LightSteelBlue;
            this._SignalFieldsSmartPropertyGrid.LabelColumnWidthRatio = 0.33D;
            this._SignalFieldsSmartPropertyGrid.Location = new System.Drawing.Point(3, 16);
            this._SignalFieldsSmartPropertyGrid.Name = "_SignalFieldsSmartPropertyGrid";
            this._SignalFieldsSmartPropertyGrid.NavigationKeyMode = VisualHint.SmartPropertyGrid.PropertyGrid.NavigationKeyModes.Vista;
            this._SignalFieldsSmartPropertyGrid.PropertyLabelBackColor = System.Drawing.Color.WhiteSmoke;
            this._SignalFieldsSmartPropertyGrid.PropertyValueBackColor = System.Drawing.SystemColors.Window;
            this._SignalFieldsSmartPropertyGrid.ReadOnlyForeColor = System.Drawing.SystemColors.GradientActiveCaption;
            this._SignalFieldsSmartPropertyGrid.SelectedNotFocusedBackColor = System.Drawing.Color.LightSteelBlue;
            this._SignalFieldsSmartPropertyGrid.Size = new System.Drawing.Size(344, 502);
            this._SignalFieldsSmartPropertyGrid.TabIndex = 34;
            this._SignalFieldsSmartPropertyGrid.Text = "propertyGrid1";
            this._SignalFieldsSmartPropertyGrid.ToolTipMode = VisualHint.SmartPropertyGrid.PropertyGrid.ToolTipModes.Always;
            this._SignalFieldsSmartPropertyGrid.PropertyChanged += new VisualHint.SmartPropertyGrid.PropertyGrid.PropertyChangedEventHandler(this._SignalFieldsSmartPropertyGrid_PropertyChanged);
            this._SignalFieldsSmartPropertyGrid.PropertyEnabled += new VisualHint.SmartPropertyGrid.PropertyGrid.PropertyEnabledEventHandler(this._SignalFieldsSmartPropertyGrid_PropertyEnabled);
            // 
            // _CancelButton
            // 
            this._CancelButton.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this._CancelButton.Location = new System.Drawing.Point(936, 524);
            this._CancelButton.Margin = new System.Windows.Forms.Padding(1, 3, 1, 3);
            this._CancelButton.Name = "_CancelButton";
            this._CancelButton.Size = new System.Drawing.Size(71, 26);
            this._CancelButton.TabIndex = 32;
            this._CancelButton.Text = "&Close";
            this._CancelButton.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this._CancelButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this._CancelButton.UseVisualStyleBackColor = true;
            this._CancelButton.Click += new System.EventHandler(this._CancelButton_Click);
            // 
            // _UpdateButton
            // 
            this._UpdateButton.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this._UpdateButton.Location = new System.Drawing.Point(863, 524);
            this._UpdateButton.Margin = new System.Windows.Forms.Padding(1, 3, 1, 3);
            this._UpdateButton.Name = "_UpdateButton";
            this._UpdateButton.Size = new System.Drawing.Size(71, 26);
            this._UpdateButton.TabIndex = 31;
            this._UpdateButton.Text = "&Update";
            this._UpdateButton.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this._UpdateButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this._UpdateButton.UseVisualStyleBackColor = true;
            this._UpdateButton.Click += new System.EventHandler(this._UpdateButton_Click);
            // 
            // _CheckContextMenuStrip
            // 
            this._CheckContextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this._CheckAllToolStripMenuItem,
            this._UnCheckAllToolStripMenuItem,
            this.toolStripSeparator1,
            this._CheckHighlightedToolStripMenuItem,
            this._UnCheckHighlightedSignalsToolStripMenuItem});
            this._CheckContextMenuStrip.Name = "_CheckContextMenuStrip";
            this._CheckContextMenuStrip.Size = new System.Drawing.Size(220, 98);
            // 
            // _CheckAllToolStripMenuItem
            // 
            this._CheckAllToolStripMenuItem.Name = "_CheckAllToolStripMenuItem";
            this._CheckAllToolStripMenuItem.Size = new System.Drawing.Size(219, 22);
            this._CheckAllToolStripMenuItem.Text = "Check All";
            this._CheckAllToolStripMenuItem.Click += new System.EventHandler(this._CheckAllToolStripMenuItem_Click);
            // 
            // _UnCheckAllToolStripMenuItem
            // 
            this._UnCheckAllToolStripMenuItem.Name = "_UnCheckAllToolStripMenuItem";
            this._UnCheckAllToolStripMenuItem.Size = new System.Drawing.Size(219, 22);
            this._UnCheckAllToolStripMenuItem.Text = "UnCheck All";
            this._UnCheckAllToolStripMenuItem.Click += new System.EventHandler(this._UnCheckAllToolStripMenuItem_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(216, 6);
            // 
            // _CheckHighlightedToolStripMenuItem
            // 
            this._CheckHighlightedToolStripMenuItem.Name = "_CheckHighlightedToolStripMenuItem";
            this._CheckHighlightedToolStripMenuItem.Size = new System.Drawing.Size(219, 22);
            this._CheckHighlightedToolStripMenuItem.Text = "Check Highlighted Traffic Signals";
            this._CheckHighlightedToolStripMenuItem.Click += new System.EventHandler(this._CheckHighlightedToolStripMenuItem_Click);
            // 
            // _UnCheckHighlightedSignalsToolStripMenuItem
            // 
            this._UnCheckHighlightedSignalsToolStripMenuItem.Name = "_UnCheckHighlightedSignalsToolStripMenuItem";
            this._UnCheckHighlightedSignalsToolStripMenuItem.Size = new System.Drawing.Size(219, 22);
            this._UnCheckHighlightedSignalsToolStripMenuItem.Text = "UnCheck Highlighted Traffic Signals";
            this._UnCheckHighlightedSignalsToolStripMenuItem.Click += new System.EventHandler(this._UnCheckHighlightedSignalsToolStripMenuItem_Click);
            // 
            // label1
            // 
            this.label1.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.label1.AutoSize = true;
            this._SignalTableLayoutPanel.SetColumnSpan(this.label1, 2);
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(3, 530);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(423, 13);
            this.label1.TabIndex = 30;
            this.label1.Text = "Note:  ALL Traffic Signals on an intersection are included.  Sort and deselect if" +
    " needed.";
            // 
            // SignMultiEditForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1008, 553);
            this.Controls.Add(this._SignalTableLayoutPanel);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SignMultiEditForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Traffic Signals Multi-edit";
            this._SignalTableLayoutPanel.ResumeLayout(false);
            this._SignalTableLayoutPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._SelectedSignalsDataGridView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._SignalFieldsSmartPropertyGrid)).EndInit();
            this._CheckContextMenuStrip.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Lays out the form in three rows: labels across the top, the property grid and the signal
        /// grid in the middle, and the note plus buttons at the bottom.
        /// </summary>
        private System.Windows.Forms.TableLayoutPanel _SignalTableLayoutPanel;
        private System.Windows.Forms.Label _SelectedSignalsLabel;
        private System.Windows.Forms.Label _SignalFieldsLabel;
        /// <summary>
        /// Shows the selection table. Its only writable column is selectedColumn.
        /// </summary>
        private System.Windows.Forms.DataGridView _SelectedSignalsDataGridView;
        /// <summary>
        /// Holds one row per editable field. Save reads each row's manually-disabled flag through
        /// FindProperty.
        /// </summary>
        private VisualHint.SmartPropertyGrid.PropertyGrid _SignalFieldsSmartPropertyGrid;
        /// <summary>
        /// Bound to the table's IsSelected column through DataPropertyName. The highlighted-row
        /// menu handlers find it by the name "selectedColumn".
        /// </summary>
        private System.Windows.Forms.DataGridViewCheckBoxColumn selectedColumn;
        private System.Windows.Forms.Button _UpdateButton;
        private System.Windows.Forms.Button _CancelButton;
        /// <summary>
        /// Opened by a right click on the signal grid. It offers check or uncheck for all rows or
        /// for the highlighted rows.
        /// </summary>
        private System.Windows.Forms.ContextMenuStrip _CheckContextMenuStrip;
        private System.Windows.Forms.ToolStripMenuItem _CheckAllToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem _UnCheckAllToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem _CheckHighlightedToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem _UnCheckHighlightedSignalsToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        /// <summary>
        /// Shows Save's confirmation message next to the Update button.
        /// </summary>
        private System.Windows.Forms.ToolTip _Tooltip;
        /// <summary>
        /// Tells the user that every signal at an intersection is listed and can be unticked before
        /// updating.
        /// </summary>
        private System.Windows.Forms.Label label1;
   }
}
