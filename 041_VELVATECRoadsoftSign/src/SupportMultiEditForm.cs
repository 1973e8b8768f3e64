/*
 * Lets a user apply one set of support field values to many supports at once. On Load it fetches
 * the session's multi-edit selection into a DataTable, adds an IsSelected column ticked for every
 * row, and builds a property grid bound to a new SupportDefault whose fields all start disabled.
 * The user ticks or unticks rows in the data grid and chooses which fields to send. Save writes
 * the ticked IDs into a temp table on one open connection, adds a stored-procedure parameter for
 * every field but fills only the chosen ones, asks for confirmation and runs
 * SIGN_MultiEditSupports. It then merges a fresh copy of the selection back into the table. The
 * DataTable, the SupportDefault instance and MemoAction are the state shared between loading,
 * editing and saving.
 */
#pragma warning disable CA1304, CA1305, CA1307, CA1310, CA1507, CA1805, CA2208, IDE1006
using System;
using System.Data;
using System.ComponentModel;
using System.Data.SqlClient;
using System.Windows.Forms;

using DALRINOR.Common.PCL;
using VELVATEC.Roadsoft.Core;
using VELVATEC.Roadsoft.Sign.PCL.OM;
using VELVATEC.Roadsoft.Shared;
using VELVATEC.Common.DB;
using VisualHint.SmartPropertyGrid;
using DALRINOR.SmartPropertyGrid;
using PropertyGrid = VisualHint.SmartPropertyGrid.PropertyGrid;
using DALRINOR.Common.DB.PCL;
using DALRINOR.Common.Utils;
using DALRINOR.Entity.Storage.TSQL;
using DALRINOR.WinForms.Controls;

namespace VELVATEC.Roadsoft.Sign
{
    /// <summary>
    /// State flows from the Load handler through the grids to Save. _SelectionSupportDataTable
    /// holds the rows and their ticks, _SupportDefault holds the field values, and MemoAction holds
    /// the memo mode.
    /// </summary>
    public class SupportMultiEditForm : RSLDCBaseForm
    {
        public enum MemoActionType { Append, Insert, Replace };

        #region Private variables

        /// <summary>
        /// The property grid edits this object in place, and Save reads the chosen values back from
        /// it. It is created in the Load handler before the grid is built, because every grid
        /// property binds to it by property name.
        /// </summary>
        internal PCL.OM.SupportDefault _SupportDefault;

        /// <summary>
        /// This table is the data source of the supports grid. Its IsSelected column exists only on
        /// the client and is added after the fetch. SupportID is its primary key so that
        /// UpdateDataTable can merge on it.
        /// </summary>
        private DataTable _SelectionSupportDataTable;
        /// <summary>
        /// The property is public so that the memo's child row in the grid can bind to it by the
        /// name "MemoAction". Save sends it only when the Memo field is chosen.
        /// </summary>
        public SupportMultiEditForm.MemoActionType MemoAction { get; set; }

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.TableLayoutPanel _SupportTableLayoutPanel;
        private System.Windows.Forms.Label _SelectedSupportsLabel;
        private System.Windows.Forms.Label _SupportFieldsLabel;
        private System.Windows.Forms.DataGridView _SelectedSupportsDataGridView;
        private VisualHint.SmartPropertyGrid.PropertyGrid _SupportFieldsSmartPropertyGrid;
        private System.Windows.Forms.DataGridViewCheckBoxColumn selectedColumn;
        private System.Windows.Forms.Button _UpdateButton;
        private System.Windows.Forms.Button _CancelButton;
        private System.Windows.Forms.ContextMenuStrip _CheckContextMenuStrip;
        private System.Windows.Forms.ToolStripMenuItem _CheckAllToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem _UnCheckAllToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem _CheckHighlightedToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem _UnCheckHighlightedSupportsToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;

        #endregion

        #region Enums
        /// <summary>
        /// Each value is a distinct negative grid ID. Save uses these IDs with FindProperty to read
        /// every field's flag back. The category rows and the memo action child are appended with
        /// ID 0, so they never clash with these.
        /// </summary>
        private enum PropertyIDs
        {
            SideOfStreet = -1,
            LatOffset = -2,
            Description = -3,
            PayCode = -4,
            Type = -5,
            Size = -6,
            Length = -7,
            NumberOfLegs = -8,
            Material = -9,
            BaseType = -10,
            LocaleType = -11,
            LogJobNumber = -12,
            Status = -13,
            Memo = -14
        }
        #endregion

        /// <summary>
        /// The designer builds the controls first. Icons, grid style and the default memo mode are
        /// set before Load fires, so they are already in place when the Load handler builds the
        /// grids.
        /// </summary>
        public SupportMultiEditForm()
        {
            InitializeComponent();

            //--- IconButtons ---//
            _UpdateButton.Image = VELVATEC.Roadsoft.Shared.Properties.Resources.accept;
            _CancelButton.Image = VELVATEC.Roadsoft.Shared.Properties.Resources.cancel;
            //===================//

            _SupportFieldsSmartPropertyGrid.SetStyle(DALRINOR.SmartPropertyGrid.SmartPropertyGridExtensions.DALRINORPropertyGridStyle.EditableWithComments);
            _SupportFieldsSmartPropertyGrid.SetTabStopOnUnits();

            Utilities.SetDataGridViewDefaults(_SelectedSupportsDataGridView);

            // New memos are appended unless the user picks another mode in the grid.
            MemoAction = SupportMultiEditForm.MemoActionType.Append;

            // The order matters here. The selection table must exist before it is bound.
            // _SupportDefault must exist before PopulateSupportGrid binds properties to it.
            // Setting DataSource last raises DataSourceChanged, which hides the key columns and
            // locks every column except the checkbox. Any failure is shown to the user, and the
            // form stays open.
            Load += (sender, e) =>
            {
                try
                {
                    PopulateSelectionDataTable();

                    this._SupportDefault = new PCL.OM.SupportDefault();

                    PopulateSupportGrid();

                    _SelectedSupportsDataGridView.DataSource = _SelectionSupportDataTable;

                }
                catch (Exception ex)
                {
                    CommonUtils.DisplayException(ex, this);
                }
            };

        }

        #region Private Methods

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

        private void _CancelButton_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// The grid has no columns until a data source or the designer adds them, so there is
        /// nothing to style when it is empty.
        /// </summary>
        private void _SelectedSupportsDataGridView_DataSourceChanged(object sender, EventArgs e)
        {
            if (_SelectedSupportsDataGridView.Columns.Count == 0)
                return;

            try
            {
                foreach (DataGridViewColumn column in _SelectedSupportsDataGridView.Columns)
                {
                    // The key columns are compared without regard to case and hidden, so the user
                    // sees only descriptive columns. They stay in the table, and Save and Merge
                    // use them.
                    if (column.HeaderText.Equals("ID", StringComparison.OrdinalIgnoreCase) ||
                        column.HeaderText.Equals("UID", StringComparison.OrdinalIgnoreCase) ||
                        column.HeaderText.Equals("SupportID", StringComparison.OrdinalIgnoreCase))
                    {
                        column.DefaultCellStyle.ForeColor = System.Drawing.Color.Red;
                        column.Visible = false;
                    }

                    if (column.Name.Equals("selectedColumn", StringComparison.OrdinalIgnoreCase))
                    {
                        column.ReadOnly = false;
                    }
                    else
                        column.ReadOnly = true;
                }

                // The grid as a whole must be editable for the checkbox cells to accept input. The
                // per-column flags set above keep the other columns locked.
                _SelectedSupportsDataGridView.EditMode = DataGridViewEditMode.EditOnKeystrokeOrF2;
                _SelectedSupportsDataGridView.ReadOnly = false;
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
        }

        /// <summary>
        /// This writes to the DataTable rather than to the grid cells. The binding shows the change
        /// in the checkbox column for every row, including rows that are not displayed.
        /// </summary>
        private void _CheckAllToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                foreach (DataRow row in _SelectionSupportDataTable.Rows)
                {
                    row["IsSelected"] = true;
                }
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
        }

        /// <summary>
        /// SelectedRows holds the highlighted rows, since the grid uses FullRowSelect. Setting the
        /// cell value pushes the tick through the binding into IsSelected on the matching DataRow.
        /// </summary>
        private void _CheckHighlightedToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                foreach (DataGridViewRow row in _SelectedSupportsDataGridView.SelectedRows)
                {
                    row.Cells["selectedColumn"].Value = true;
                }
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
        }

        /// <summary>
        /// This mirrors Check All and clears IsSelected on every table row. With every row cleared,
        /// Save stops at its "select Support(s)" message.
        /// </summary>
        private void _UnCheckAllToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                foreach (DataRow row in _SelectionSupportDataTable.Rows)
                {
                    row["IsSelected"] = false;
                }
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
        }

        private void _UnCheckHighlightedSupportsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                foreach (DataGridViewRow row in _SelectedSupportsDataGridView.SelectedRows)
                {
                    row.Cells["selectedColumn"].Value = false;
                }
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
        }

        /// <summary>
        /// Only a right-click opens the check menu. Left clicks keep their normal selection and
        /// editing behaviour.
        /// </summary>
        private void _SelectedSupportsDataGridView_MouseClick(object sender, MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Right)
                return;

            try
            {
                // Cursor.Position is in screen coordinates, which is what
                // ContextMenuStrip.Show(Point) expects, so the menu opens at the mouse.
                _CheckContextMenuStrip.Show(System.Windows.Forms.Cursor.Position);
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
        }
        #endregion

        #region Private functions

        /// <summary>
        /// Disables every property under a category. The walk starts at the category's first child,
        /// and the enumerator is limited to that subtree, so MoveNext stops at RightBound rather
        /// than continuing into the next category.
        /// </summary>
        private void DisableSmartPropertyGridChildren(PropertyEnumerator catEnum, PropertyGrid grid)
        {
            PropertyEnumerator enumerator = catEnum.Children;
            enumerator.RestrictedToThisLevelAndUnder = true;
            while (enumerator != enumerator.RightBound)
            {
                grid.EnableProperty(enumerator, false);
                enumerator.MoveNext();
            }
        }

        /// <summary>
        /// Runs Support_GetCurrentNewSupportDefault on its own connection and returns the MUTCD
        /// column of the first row as text. It returns "Undefined" when the procedure yields no
        /// rows. The cast requires the global connection info to be a SqlServerConnectionInfo;
        /// otherwise it throws InvalidCastException.
        /// </summary>
        private string GetNewSupportDefaultMUTCDcode()
        {
            var val = "Undefined";
            using (var conn = new SqlConnection(((SqlServerConnectionInfo)CoreUtils.GlobalUserInfo.ConnectionInfo).ADONETConnectionString))
            {
                conn.Open();
                using (var comm = conn.CreateCommand())
                {
                    comm.CommandType = CommandType.StoredProcedure;
                    comm.CommandText = "Support_GetCurrentNewSupportDefault";
                    // SingleRow tells the provider that at most one row will be read. HasRows
                    // guards the single Read, so an empty result leaves the fallback value in
                    // place.
                    using (var reader = comm.ExecuteReader(CommandBehavior.SingleRow))
                    {
                        if (reader.HasRows)
                        {
                            reader.Read();
                            val = reader["MUTCD"].ToString();
                        }
                        reader.Close();
                    }
                }
                conn.Close();
            }
            return val;
        }

        /// <summary>
        /// Loads the current session's selection and adds IsSelected with every row ticked. Opening
        /// the form therefore targets all selected supports until the user unticks some of them.
        /// </summary>
        private void PopulateSelectionDataTable()
        {
            _SelectionSupportDataTable = DALUtils.Procs.GetDataTable(CoreUtils.GlobalUserInfo.ConnectionInfo, "dbo.SelectionMultiEdit_Support", "@sessionID", CoreUtils.GlobalUserInfo.SessionID);
            _SelectionSupportDataTable.Columns.Add("IsSelected", typeof(Boolean));
            foreach (DataRow row in _SelectionSupportDataTable.Rows)
            {
                row["IsSelected"] = true;
            }
            // The primary key on SupportID is what lets UpdateDataTable match refreshed rows to
            // existing ones. Without it, Merge would append duplicates instead of updating.
            _SelectionSupportDataTable.PrimaryKey = new DataColumn[1] { _SelectionSupportDataTable.Columns["SupportID"] };
        }

        /// <summary>
        /// Rebuilds the field grid from empty. It adds two categories, binds each property to a
        /// _SupportDefault member by name, and marks each one manually disabled and greyed, so a
        /// freshly opened form sends no field until the user enables it.
        /// </summary>
        private void PopulateSupportGrid()
        {
            _SupportFieldsSmartPropertyGrid.Clear();

            #region Location Parameters

            PropertyEnumerator catEnum = _SupportFieldsSmartPropertyGrid.AppendRootCategory(0, "Support Location");
            PropertyEnumerator childEnum;

            // The enum ID is what Save passes to FindProperty. The property name string must match
            // a SupportDefault member, or the binding fails.
            childEnum = _SupportFieldsSmartPropertyGrid.AppendProperty(catEnum, (int)PropertyIDs.SideOfStreet,
                "Side Of Street", this._SupportDefault, "SideOfStreet", "");

            // Each field gets the same pair of calls. The manual-disabled flag is the one Save
            // reads back through GetManuallyDisabledVariable to decide whether the field is sent.
            _SupportFieldsSmartPropertyGrid.SetManuallyDisabled(childEnum, true);
            _SupportFieldsSmartPropertyGrid.EnableProperty(childEnum, false);

            childEnum = _SupportFieldsSmartPropertyGrid.AppendProperty(catEnum, (int)PropertyIDs.LatOffset,
                "Lateral Offset", this._SupportDefault, "LatOffset", "");

            _SupportFieldsSmartPropertyGrid.SetManuallyDisabled(childEnum, true);
            _SupportFieldsSmartPropertyGrid.EnableProperty(childEnum, false);
            #endregion

            #region 2. Support Characteristics

            // catEnum now points to this category. It is not reassigned afterwards, so Pay Item
            // Code, Log Job Number, Status and Memo below also land under "Support Information".
            catEnum = _SupportFieldsSmartPropertyGrid.AppendRootCategory(0, "Support Information");


            childEnum = _SupportFieldsSmartPropertyGrid.AppendProperty(catEnum, (int)PropertyIDs.Description,
                "Description", this._SupportDefault, "Description", "");

            _SupportFieldsSmartPropertyGrid.SetManuallyDisabled(childEnum, true);
            _SupportFieldsSmartPropertyGrid.EnableProperty(childEnum, false);


            // The lookup array supplies the drop-down entries. The bound value is a lookup object,
            // which is why Save shows its Description and sends its ID.
            childEnum = _SupportFieldsSmartPropertyGrid.AppendProperty(catEnum, (int)PropertyIDs.Type,
                "Support Type", this._SupportDefault, "Type", "", new PropertyValueDisplayedAsAttribute(
                false, PCL.OM.Lookups.SupportTypeLookup.ToArray()));

            _SupportFieldsSmartPropertyGrid.SetManuallyDisabled(childEnum, true);
            _SupportFieldsSmartPropertyGrid.EnableProperty(childEnum, false);

            childEnum = _SupportFieldsSmartPropertyGrid.AppendProperty(catEnum, (int)PropertyIDs.Size,
                "Size", this._SupportDefault, "Size", "");

            _SupportFieldsSmartPropertyGrid.SetManuallyDisabled(childEnum, true);
            _SupportFieldsSmartPropertyGrid.EnableProperty(childEnum, false);

            childEnum = _SupportFieldsSmartPropertyGrid.AppendProperty(catEnum, (int)PropertyIDs.Length,
                "Length", this._SupportDefault, "Length", "");
            // A second bound value puts LengthUnit on the same row as Length. One flag therefore
            // governs both, and Save sends @iLength and @LengthUnit together.
            childEnum.Property.AddValue("unit", this._SupportDefault, "LengthUnit", null);

            _SupportFieldsSmartPropertyGrid.SetManuallyDisabled(childEnum, true);
            _SupportFieldsSmartPropertyGrid.EnableProperty(childEnum, false);

            childEnum = _SupportFieldsSmartPropertyGrid.AppendProperty(catEnum, (int)PropertyIDs.NumberOfLegs,
                "Number of Legs", this._SupportDefault, "NumberOfLegs", "");

            _SupportFieldsSmartPropertyGrid.SetManuallyDisabled(childEnum, true);
            _SupportFieldsSmartPropertyGrid.EnableProperty(childEnum, false);

            childEnum = _SupportFieldsSmartPropertyGrid.AppendProperty(catEnum, (int)PropertyIDs.Material,
                "Material", this._SupportDefault, "Material", "", new PropertyValueDisplayedAsAttribute(
                false, PCL.OM.Lookups.SupportMaterialLookup.ToArray()));

            _SupportFieldsSmartPropertyGrid.SetManuallyDisabled(childEnum, true);
            _SupportFieldsSmartPropertyGrid.EnableProperty(childEnum, false);

            childEnum = _SupportFieldsSmartPropertyGrid.AppendProperty(catEnum, (int)PropertyIDs.BaseType,
                "Base Type", this._SupportDefault, "BaseType", "", new PropertyValueDisplayedAsAttribute(
                false, PCL.OM.Lookups.BaseTypeLookup.ToArray()));

            _SupportFieldsSmartPropertyGrid.SetManuallyDisabled(childEnum, true);
            _SupportFieldsSmartPropertyGrid.EnableProperty(childEnum, false);

            childEnum = _SupportFieldsSmartPropertyGrid.AppendProperty(catEnum, (int)PropertyIDs.LocaleType,
                "Locale Type", this._SupportDefault, "LocaleType", "", new PropertyValueDisplayedAsAttribute(
                false, PCL.OM.Lookups.LocaleTypeLookup.ToArray()));

            _SupportFieldsSmartPropertyGrid.SetManuallyDisabled(childEnum, true);
            _SupportFieldsSmartPropertyGrid.EnableProperty(childEnum, false);

            #endregion

            childEnum = _SupportFieldsSmartPropertyGrid.AppendProperty(catEnum, (int)PropertyIDs.PayCode,
                "Pay Item Code", this._SupportDefault, "PayCode", "");

            _SupportFieldsSmartPropertyGrid.SetManuallyDisabled(childEnum, true);
            _SupportFieldsSmartPropertyGrid.EnableProperty(childEnum, false);

            childEnum = _SupportFieldsSmartPropertyGrid.AppendProperty(catEnum, (int)PropertyIDs.LogJobNumber,
                "Log Job Number", this._SupportDefault, "LogJobNumber", "");

            _SupportFieldsSmartPropertyGrid.SetManuallyDisabled(childEnum, true);
            _SupportFieldsSmartPropertyGrid.EnableProperty(childEnum, false);

            childEnum = _SupportFieldsSmartPropertyGrid.AppendProperty(catEnum, (int)PropertyIDs.Status,
                "Status", this._SupportDefault, "Status", "");

            _SupportFieldsSmartPropertyGrid.SetManuallyDisabled(childEnum, true);
            _SupportFieldsSmartPropertyGrid.EnableProperty(childEnum, false);


            childEnum = _SupportFieldsSmartPropertyGrid.AppendProperty(catEnum, (int)PropertyIDs.Memo,
                "Memo", this._SupportDefault, "Memo", "");

            // The multiline feel and look, three rows tall, make room for longer memo text in the
            // grid.
            childEnum.Property.Feel = _SupportFieldsSmartPropertyGrid.GetRegisteredFeel("multilineedit");
            childEnum.Property.Look = new PropertyMultilineEditLook();
            childEnum.Property.HeightMultiplier = 3;
            _SupportFieldsSmartPropertyGrid.SetManuallyDisabled(childEnum, true);
            _SupportFieldsSmartPropertyGrid.EnableProperty(childEnum, false);

            // This child row binds to the form's own MemoAction property rather than to
            // _SupportDefault. Its ID is 0 because Save reads MemoAction directly instead of
            // finding this row. The comment string becomes the row's tooltip.
            _SupportFieldsSmartPropertyGrid.AppendProperty(childEnum, 0,
                "Memo Update Action", this, "MemoAction",
                "Append: Memo will be added to the end of the existing memo.\r\n" +
                "Insert: Memo will be added to the beginning of the existing memo.\r\n" +
                "Replace: Memo will replace the existing memo.");

            // The Memo row is expanded so that its Memo Update Action child is visible without a
            // click.
            _SupportFieldsSmartPropertyGrid.ExpandProperty(childEnum, true);

            _SupportFieldsSmartPropertyGrid.AdjustLabelColumn();

            _SupportFieldsSmartPropertyGrid.Refresh();
        }

        /// <summary>
        /// Builds and runs one multi-edit call. The temp table, the inserts and the procedure call
        /// all share one open connection, because a #temp table exists only in the session that
        /// created it, and the procedure reads it from there. val collects one summary line per
        /// chosen field. An empty val means no field was chosen, and the method stops. Any
        /// exception is shown to the user, and the using blocks release the connection on every
        /// return.
        /// </summary>
        private void Save()
        {
            try
            {
                var val = "";

                using (SqlConnection conn = new SqlConnection(((SqlServerConnectionInfo)CoreUtils.GlobalUserInfo.ConnectionInfo).ADONETConnectionString))
                {
                    conn.Open();

                    // The table holds only IDs. It is dropped when the connection closes, so an
                    // early return leaves nothing behind on the server.
                    string TempTableSql = "Create Table #SelectedSupports (ID [int]) ";

                    Boolean SelectionMade = false;

                    using (SqlCommand comm = conn.CreateCommand())
                    {

                        //Create a Temp Table for the Selection Filter
                        comm.CommandText = TempTableSql;
                        comm.CommandType = CommandType.Text;
                        comm.ExecuteNonQuery();

                        // Each ticked row produces one INSERT of its ID column; for example, three
                        // ticked rows produce three round trips before the procedure runs.
                        foreach (DataRow row in _SelectionSupportDataTable.Rows)
                        {
                            if ((Boolean)row["IsSelected"])
                            {
                                SelectionMade = true;
                                comm.CommandText = "INSERT INTO #SelectedSupports (ID) VALUES (" + ((Int32)row["ID"]).ToString() + ") ";
                                comm.CommandType = CommandType.Text;
                                comm.ExecuteNonQuery();
                            }
                        }

                        // When nothing is ticked, the method stops before any field is read, and
                        // the user is told to tick rows.
                        if (!SelectionMade)
                        {
                            conn.Close();
                            MessageBox.Show(this, "Please select Support(s) to Update.", "Select Support",
                            MessageBoxButtons.OK, MessageBoxIcon.Information);

                            return;
                        }

                        // The same command object is reused. Switching it to StoredProcedure means
                        // that the Parameters added below belong only to this final call.
                        comm.CommandType = CommandType.StoredProcedure;

                        comm.CommandText = "SIGN_MultiEditSupports";
                        SqlParameter sideParam;
                        // The flag decides whether the field goes out. Every parameter is added
                        // either way. An unchosen field leaves Value null, so no value from
                        // _SupportDefault is passed for it, and nothing is added to the summary.
                        Boolean isSideUpdated = _SupportFieldsSmartPropertyGrid.FindProperty((int)PropertyIDs.SideOfStreet).Property.GetManuallyDisabledVariable();

                        sideParam = new SqlParameter("@SideOfSt", SqlDbType.SmallInt);
                        if (isSideUpdated)
                        {
                            val += System.Environment.NewLine + "Side of Street = " + this._SupportDefault.SideOfStreet.ToString();
                            sideParam.Value = this._SupportDefault.SideOfStreet;
                        }
                        comm.Parameters.Add(sideParam);

                        SqlParameter latOffsetParam;
                        Boolean isLatOffsetUpdated = _SupportFieldsSmartPropertyGrid.FindProperty((int)PropertyIDs.LatOffset).Property.GetManuallyDisabledVariable();

                        latOffsetParam = new SqlParameter("@LatOffset", SqlDbType.Int);
                        if (isLatOffsetUpdated)
                        {
                            val += System.Environment.NewLine + "Lateral Offset = " + this._SupportDefault.LatOffset.ToString();
                            latOffsetParam.Value = this._SupportDefault.LatOffset;
                        }
                        comm.Parameters.Add(latOffsetParam);

                        SqlParameter descriptionParam;
                        Boolean isDescriptionUpdated = _SupportFieldsSmartPropertyGrid.FindProperty((int)PropertyIDs.Description).Property.GetManuallyDisabledVariable();

                        descriptionParam = new SqlParameter("@sDesc", SqlDbType.VarChar, 50);
                        if (isDescriptionUpdated)
                        {
                            // For example, choosing only Description with "Steel post" makes val
                            // equal to a newline followed by "Description = Steel post". The
                            // confirmation then reads "Updates:", that line, a blank line and the
                            // question.
                            val += System.Environment.NewLine + "Description = " + this._SupportDefault.Description.ToString();
                            descriptionParam.Value = this._SupportDefault.Description;
                        }
                        comm.Parameters.Add(descriptionParam);

                        SqlParameter typeParam;
                        Boolean isTypeUpdated = _SupportFieldsSmartPropertyGrid.FindProperty((int)PropertyIDs.Type).Property.GetManuallyDisabledVariable();

                        typeParam = new SqlParameter("@Type", SqlDbType.SmallInt);
                        if (isTypeUpdated)
                        {
                            val += System.Environment.NewLine + "Support Type = " + this._SupportDefault.Type.Description.ToString();
                            // Lookup-backed fields show the readable Description in the summary
                            // but send the numeric ID. The same applies to Material, Base Type and
                            // Locale Type.
                            typeParam.Value = this._SupportDefault.Type.ID;
                        }
                        comm.Parameters.Add(typeParam);

                        SqlParameter sizeParam;
                        Boolean isSizeUpdated = _SupportFieldsSmartPropertyGrid.FindProperty((int)PropertyIDs.Size).Property.GetManuallyDisabledVariable();

                        sizeParam = new SqlParameter("@sSize", SqlDbType.VarChar, 20);
                        if (isSizeUpdated)
                        {
                            val += System.Environment.NewLine + "Size = " + this._SupportDefault.Size.ToString();
                            sizeParam.Value = this._SupportDefault.Size;
                        }
                        comm.Parameters.Add(sizeParam);

                        SqlParameter lengthUnitParam;
                        SqlParameter lengthParam;
                        // The Length row's flag also covers the unit value attached to it in
                        // PopulateSupportGrid, so both parameters are filled or both are left
                        // empty.
                        Boolean isLengthUnitUpdated = _SupportFieldsSmartPropertyGrid.FindProperty((int)PropertyIDs.Length).Property.GetManuallyDisabledVariable();

                        lengthUnitParam = new SqlParameter("@LengthUnit", SqlDbType.SmallInt);
                        lengthParam = new SqlParameter("@iLength", SqlDbType.SmallInt);
                        if (isLengthUnitUpdated)
                        {
                            val += System.Environment.NewLine + "Length = " + this._SupportDefault.Length.ToString();
                            val += System.Environment.NewLine + "Length Unit = " + this._SupportDefault.LengthUnit.ToString();
                            lengthParam.Value = this._SupportDefault.Length;
                            lengthUnitParam.Value = this._SupportDefault.LengthUnit;
                        }
                        comm.Parameters.Add(lengthParam);
                        comm.Parameters.Add(lengthUnitParam);

                        SqlParameter legsParam;
                        Boolean isLegsUpdated = _SupportFieldsSmartPropertyGrid.FindProperty((int)PropertyIDs.NumberOfLegs).Property.GetManuallyDisabledVariable();

                        legsParam = new SqlParameter("@NumLegs", SqlDbType.SmallInt);
                        if (isLegsUpdated)
                        {
                            val += System.Environment.NewLine + "Number Of Legs = " + this._SupportDefault.NumberOfLegs.ToString();
                            legsParam.Value = this._SupportDefault.NumberOfLegs;
                        }
                        comm.Parameters.Add(legsParam);

                        SqlParameter materialParam;
                        Boolean isMaterialUpdated = _SupportFieldsSmartPropertyGrid.FindProperty((int)PropertyIDs.Material).Property.GetManuallyDisabledVariable();

                        materialParam = new SqlParameter("@Material", SqlDbType.SmallInt);
                        if (isMaterialUpdated)
                        {
                            val += System.Environment.NewLine + "Material = " + this._SupportDefault.Material.Description.ToString();
                            materialParam.Value = this._SupportDefault.Material.ID;
                        }
                        comm.Parameters.Add(materialParam);

                        SqlParameter baseTypeParam;
                        Boolean isBaseTypeUpdated = _SupportFieldsSmartPropertyGrid.FindProperty((int)PropertyIDs.BaseType).Property.GetManuallyDisabledVariable();

                        baseTypeParam = new SqlParameter("@BaseType", SqlDbType.SmallInt);
                        if (isBaseTypeUpdated)
                        {
                            val += System.Environment.NewLine + "Base Type = " + this._SupportDefault.BaseType.Description.ToString();
                            baseTypeParam.Value = this._SupportDefault.BaseType.ID;
                        }
                        comm.Parameters.Add(baseTypeParam);

                        SqlParameter localeTypeParam;
                        Boolean isLocaleTypeUpdated = _SupportFieldsSmartPropertyGrid.FindProperty((int)PropertyIDs.LocaleType).Property.GetManuallyDisabledVariable();

                        localeTypeParam = new SqlParameter("@LocaleType", SqlDbType.SmallInt);
                        if (isLocaleTypeUpdated)
                        {
                            val += System.Environment.NewLine + "Locale Type = " + this._SupportDefault.LocaleType.Description.ToString();
                            localeTypeParam.Value = this._SupportDefault.LocaleType.ID;
                        }
                        comm.Parameters.Add(localeTypeParam);

                        SqlParameter payParam;
                        Boolean isPayUpdated = _SupportFieldsSmartPropertyGrid.FindProperty((int)PropertyIDs.PayCode).Property.GetManuallyDisabledVariable();

                        payParam = new SqlParameter("@PayCode", SqlDbType.Int);
                        if (isPayUpdated)
                        {
                            val += System.Environment.NewLine + "Pay Code = " + this._SupportDefault.PayCode.ToString();
                            payParam.Value = this._SupportDefault.PayCode;
                        }
                        comm.Parameters.Add(payParam);

                        SqlParameter jobParam;
                        Boolean isJobUpdated = _SupportFieldsSmartPropertyGrid.FindProperty((int)PropertyIDs.LogJobNumber).Property.GetManuallyDisabledVariable();

                        jobParam = new SqlParameter("@LogJobNum", SqlDbType.Int);
                        if (isJobUpdated)
                        {
                            val += System.Environment.NewLine + "Log Job Number = " + this._SupportDefault.LogJobNumber.ToString();
                            jobParam.Value = this._SupportDefault.LogJobNumber;
                        }
                        comm.Parameters.Add(jobParam);

                        SqlParameter statusParam;
                        Boolean isStatusUpdated = _SupportFieldsSmartPropertyGrid.FindProperty((int)PropertyIDs.Status).Property.GetManuallyDisabledVariable();

                        statusParam = new SqlParameter("@Status", SqlDbType.TinyInt);
                        if (isStatusUpdated)
                        {
                            val += System.Environment.NewLine + "Status = " + this._SupportDefault.Status.ToString();
                            statusParam.Value = this._SupportDefault.Status;
                        }
                        comm.Parameters.Add(statusParam);

                        SqlParameter memoParam;
                        // The summary shows only the word "Memo", not the text, which may run to
                        // several lines.
                        Boolean isMemoUpdated = _SupportFieldsSmartPropertyGrid.FindProperty((int)PropertyIDs.Memo).Property.GetManuallyDisabledVariable();

                        memoParam = new SqlParameter("@Memo", SqlDbType.Text);
                        if (isMemoUpdated)
                        {
                            val += System.Environment.NewLine + "Memo";
                            memoParam.Value = this._SupportDefault.Memo;
                        }
                        comm.Parameters.Add(memoParam);
                        // @MemoAction is added only when the memo is chosen, carrying the enum
                        // name such as "Append" or "Replace". Reusing the variable does not
                        // matter, because @Memo has already been added to the collection.
                        if (isMemoUpdated)
                        {
                            memoParam = new SqlParameter("@MemoAction", SqlDbType.Text);
                            memoParam.Value = this.MemoAction.ToString();
                            comm.Parameters.Add(memoParam);
                        }



                        // A non-empty val means at least one field was chosen. Answering No closes
                        // the connection, which also discards the temp table, and nothing is
                        // changed.
                        if (val.Length > 0)
                        {
                            if (MessageBox.Show("Updates:" + val + System.Environment.NewLine + System.Environment.NewLine + "Apply changes to all selected items?", "Apply Updates",
                                MessageBoxButtons.YesNo, MessageBoxIcon.Information) == DialogResult.No)
                            {
                                conn.Close();
                                return;
                            }
                        }
                        else
                        {
                            conn.Close();
                            MessageBox.Show(this, "Please choose at least one Support Field to Update.", "Choose Support Field",
                            MessageBoxButtons.OK, MessageBoxIcon.Information);
                            return;
                        }

                        // The procedure runs while #SelectedSupports still exists on this
                        // connection. Closing first would drop the table it reads.
                        comm.ExecuteNonQuery();
                    };
                    conn.Close();
                    // The refresh runs only after a successful update. Both early returns skip it.
                    UpdateDataTable();
                };
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
        }

        /// <summary>
        /// Reloads the session selection and merges it into the bound table, matching rows on the
        /// SupportID key. Values in the fetched columns are replaced. IsSelected, which the fetched
        /// table lacks, keeps the user's ticks. Rows missing from the fresh fetch are not removed.
        /// </summary>
        private void UpdateDataTable()
        {
            DataTable tmpTable = DALUtils.Procs.GetDataTable(CoreUtils.GlobalUserInfo.ConnectionInfo, "dbo.SelectionMultiEdit_Support", "@sessionID", CoreUtils.GlobalUserInfo.SessionID);

            tmpTable.PrimaryKey = new DataColumn[1] { tmpTable.Columns["SupportID"] };

            _SelectionSupportDataTable.Merge(tmpTable);
        }
        #endregion

        #region Windows Form Designer generated code

        /// <summary>
        /// The components container owns the context menu strip, so disposing it releases the menu
        /// as well.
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
        /// The designer layout is a three-by-three table. The field grid sits at the left. The
        /// supports grid spans the two right columns. Update and Close share the bottom row.
        /// selectedColumn is the only column defined here, and it binds to IsSelected through
        /// DataPropertyName.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.DataGridViewCellStyle headerCellStyle = new System.Windows.Forms.DataGridViewCellStyle();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SupportMultiEditForm));
            this._SupportTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this._UpdateButton = new System.Windows.Forms.Button();
            this._CancelButton = new System.Windows.Forms.Button();
            this._SupportFieldsLabel = new System.Windows.Forms.Label();
            this._SelectedSupportsDataGridView = new System.Windows.Forms.DataGridView();
            this.selectedColumn = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this._SupportFieldsSmartPropertyGrid = new VisualHint.SmartPropertyGrid.PropertyGrid();
            this._SelectedSupportsLabel = new System.Windows.Forms.Label();
            this._CheckContextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this._CheckAllToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._UnCheckAllToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this._CheckHighlightedToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._UnCheckHighlightedSupportsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._SupportTableLayoutPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._SelectedSupportsDataGridView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._SupportFieldsSmartPropertyGrid)).BeginInit();
            this._CheckContextMenuStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // _SupportTableLayoutPanel
            // 
            this._SupportTableLayoutPanel.ColumnCount = 3;
            this._SupportTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this._SupportTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this._SupportTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this._SupportTableLayoutPanel.Controls.Add(this._UpdateButton, 1, 2);
            this._SupportTableLayoutPanel.Controls.Add(this._CancelButton, 2, 2);
            this._SupportTableLayoutPanel.Controls.Add(this._SupportFieldsLabel, 0, 0);
            this._SupportTableLayoutPanel.Controls.Add(this._SelectedSupportsDataGridView, 1, 1);
            this._SupportTableLayoutPanel.Controls.Add(this._SupportFieldsSmartPropertyGrid, 0, 1);
            this._SupportTableLayoutPanel.Controls.Add(this._SelectedSupportsLabel, 1, 0);
            this._SupportTableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this._SupportTableLayoutPanel.Location = new System.Drawing.Point(0, 0);
            this._SupportTableLayoutPanel.Name = "_SupportTableLayoutPanel";
            this._SupportTableLayoutPanel.RowCount = 3;
            this._SupportTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._SupportTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this._SupportTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._SupportTableLayoutPanel.Size = new System.Drawing.Size(1008, 553);
            this._SupportTableLayoutPanel.TabIndex = 28;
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
            // _SupportFieldsLabel
            // 
            this._SupportFieldsLabel.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this._SupportFieldsLabel.AutoSize = true;
            this._SupportFieldsLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._SupportFieldsLabel.Location = new System.Drawing.Point(0, 0);
            this._SupportFieldsLabel.Margin = new System.Windows.Forms.Padding(0);
            this._SupportFieldsLabel.Name = "_SupportFieldsLabel";
            this._SupportFieldsLabel.Size = new System.Drawing.Size(88, 13);
            this._SupportFieldsLabel.TabIndex = 32;
            this._SupportFieldsLabel.Text = "Support Fields";
            this._SupportFieldsLabel.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            // 
            // _SelectedSupportsDataGridView
            // 
            this._SelectedSupportsDataGridView.AllowUserToAddRows = false;
            this._SelectedSupportsDataGridView.AllowUserToDeleteRows = false;
            this._SelectedSupportsDataGridView.AllowUserToResizeColumns = false;
            this._SelectedSupportsDataGridView.AllowUserToResizeRows = false;
            this._SelectedSupportsDataGridView.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.DisplayedCells;
            this._SelectedSupportsDataGridView.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.DisplayedCells;
            headerCellStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            headerCellStyle.BackColor = System.Drawing.SystemColors.Control;
            headerCellStyle.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            headerCellStyle.ForeColor = System.Drawing.SystemColors.WindowText;
            headerCellStyle.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            headerCellStyle.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            headerCellStyle.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this._SelectedSupportsDataGridView.ColumnHeadersDefaultCellStyle = headerCellStyle;
            this._SelectedSupportsDataGridView.ColumnHeadersHeight = 21;
            this._SelectedSupportsDataGridView.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.selectedColumn});
            this._SupportTableLayoutPanel.SetColumnSpan(this._SelectedSupportsDataGridView, 2);
            this._SelectedSupportsDataGridView.Dock = System.Windows.Forms.DockStyle.Fill;
            this._SelectedSupportsDataGridView.Location = new System.Drawing.Point(353, 16);
            this._SelectedSupportsDataGridView.Name = "_SelectedSupportsDataGridView";
            this._SelectedSupportsDataGridView.RowHeadersVisible = false;
            this._SelectedSupportsDataGridView.RowHeadersWidth = 21;
            this._SelectedSupportsDataGridView.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            this._SelectedSupportsDataGridView.RowTemplate.Height = 21;
            this._SelectedSupportsDataGridView.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this._SelectedSupportsDataGridView.Size = new System.Drawing.Size(652, 502);
            this._SelectedSupportsDataGridView.TabIndex = 26;
            this._SelectedSupportsDataGridView.DataSourceChanged += new System.EventHandler(this._SelectedSupportsDataGridView_DataSourceChanged);
            this._SelectedSupportsDataGridView.MouseClick += new System.Windows.Forms.MouseEventHandler(this._SelectedSupportsDataGridView_MouseClick);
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
            // _SupportFieldsSmartPropertyGrid
            // 
            this._SupportFieldsSmartPropertyGrid.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this._SupportFieldsSmartPropertyGrid.DisabledForeColor = System.Drawing.Color.RoyalBlue;
            this._SupportFieldsSmartPropertyGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this._SupportFieldsSmartPropertyGrid.GridColor = System.Drawing.Color.LightSteelBlue;
            this._SupportFieldsSmartPropertyGrid.LabelColumnWidthRatio = 0.33D;
            this._SupportFieldsSmartPropertyGrid.Location = new System.Drawing.Point(3, 16);
            this._SupportFieldsSmartPropertyGrid.Name = "_SupportFieldsSmartPropertyGrid";
            this._SupportFieldsSmartPropertyGrid.NavigationKeyMode = VisualHint.SmartPropertyGrid.PropertyGrid.NavigationKeyModes.ArrowKeys;
            this._SupportFieldsSmartPropertyGrid.PropertyLabelBackColor = System.Drawing.Color.WhiteSmoke;
            this._SupportFieldsSmartPropertyGrid.PropertyValueBackColor = System.Drawing.SystemColors.Window;
            this._SupportFieldsSmartPropertyGrid.ReadOnlyForeColor = System.Drawing.SystemColors.GradientActiveCaption;
            this._SupportFieldsSmartPropertyGrid.SelectedNotFocusedBackColor = System.Drawing.Color.LightSteelBlue;
            this._SupportFieldsSmartPropertyGrid.Size = new System.Drawing.Size(344, 502);
            this._SupportFieldsSmartPropertyGrid.TabIndex = 34;
            this._SupportFieldsSmartPropertyGrid.Text = "propertyGrid1";
            this._SupportFieldsSmartPropertyGrid.ToolTipMode = VisualHint.SmartPropertyGrid.PropertyGrid.ToolTipModes.ToolTipsOnLabelsAndValues;
            // 
            // _SelectedSupportsLabel
            // 
            this._SelectedSupportsLabel.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this._SelectedSupportsLabel.AutoSize = true;
            this._SelectedSupportsLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._SelectedSupportsLabel.Location = new System.Drawing.Point(350, 0);
            this._SelectedSupportsLabel.Margin = new System.Windows.Forms.Padding(0);
            this._SelectedSupportsLabel.Name = "_SelectedSupportsLabel";
            this._SelectedSupportsLabel.Size = new System.Drawing.Size(111, 13);
            this._SelectedSupportsLabel.TabIndex = 33;
            this._SelectedSupportsLabel.Text = "Selected Supports";
            this._SelectedSupportsLabel.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            // 
            // _CheckContextMenuStrip
            // 
            this._CheckContextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this._CheckAllToolStripMenuItem,
            this._UnCheckAllToolStripMenuItem,
            this.toolStripSeparator1,
            this._CheckHighlightedToolStripMenuItem,
            this._UnCheckHighlightedSupportsToolStripMenuItem});
            this._CheckContextMenuStrip.Name = "_CheckContextMenuStrip";
            this._CheckContextMenuStrip.Size = new System.Drawing.Size(239, 98);
            // 
            // _CheckAllToolStripMenuItem
            // 
            this._CheckAllToolStripMenuItem.Name = "_CheckAllToolStripMenuItem";
            this._CheckAllToolStripMenuItem.Size = new System.Drawing.Size(238, 22);
            this._CheckAllToolStripMenuItem.Text = "Check All";
            this._CheckAllToolStripMenuItem.Click += new System.EventHandler(this._CheckAllToolStripMenuItem_Click);
            // 
            // _UnCheckAllToolStripMenuItem
            // 
            this._UnCheckAllToolStripMenuItem.Name = "_UnCheckAllToolStripMenuItem";
            this._UnCheckAllToolStripMenuItem.Size = new System.Drawing.Size(238, 22);
            this._UnCheckAllToolStripMenuItem.Text = "UnCheck All";
            this._UnCheckAllToolStripMenuItem.Click += new System.EventHandler(this._UnCheckAllToolStripMenuItem_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(235, 6);
            // 
            // _CheckHighlightedToolStripMenuItem
            // 
            this._CheckHighlightedToolStripMenuItem.Name = "_CheckHighlightedToolStripMenuItem";
            this._CheckHighlightedToolStripMenuItem.Size = new System.Drawing.Size(238, 22);
            this._CheckHighlightedToolStripMenuItem.Text = "Check Highlighted Supports";
            this._CheckHighlightedToolStripMenuItem.Click += new System.EventHandler(this._CheckHighlightedToolStripMenuItem_Click);
            // 
            // _UnCheckHighlightedSupportsToolStripMenuItem
            // 
            this._UnCheckHighlightedSupportsToolStripMenuItem.Name = "_UnCheckHighlightedSupportsToolStripMenuItem";
            this._UnCheckHighlightedSupportsToolStripMenuItem.Size = new System.Drawing.Size(238, 22);
            this._UnCheckHighlightedSupportsToolStripMenuItem.Text = "UnCheck Highlighted Supports";
            this._UnCheckHighlightedSupportsToolStripMenuItem.Click += new System.EventHandler(this._UnCheckHighlightedSupportsToolStripMenuItem_Click);
            // 
            // SupportMultiEditForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1008, 553);
            this.Controls.Add(this._SupportTableLayoutPanel);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SupportMultiEditForm";
            this.Text = "Support Multi-edit";
            this._SupportTableLayoutPanel.ResumeLayout(false);
            this._SupportTableLayoutPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._SelectedSupportsDataGridView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._SupportFieldsSmartPropertyGrid)).EndInit();
            this._CheckContextMenuStrip.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
