/*
 * A dialog that assigns the signs in one selection session to a single retro blanket group or
 * control group. The constructor loads the session's rows from a stored procedure into a DataTable
 * and binds it to a grid. Every row starts checked, and the user can change rows with the checkbox
 * column or with a right-click menu. On Assign, Save copies the checked sign/support pairs into a
 * temp table on one SQL connection. It then adds any missing SIGN_Retro rows and stamps the chosen
 * group onto all the checked pairs. The dialog reports success through DialogResult.OK.
 */
#region using

using System;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using System.Windows.Forms;
using VELVATEC.Roadsoft.Core;
using DALRINOR.Common.DB.PCL;
using DALRINOR.Common.Extensions.PCL;
using DALRINOR.Common.Utils;
using DALRINOR.Entity.Storage.TSQL;
using DALRINOR.WinForms.Controls;
using VELVATEC.Roadsoft.Sign.PCL.OM;
using VELVATEC.Roadsoft.Shared;

#endregion using

namespace VELVATEC.Roadsoft.Sign
{
    /// <summary>
    /// Form for Selecting Signs to assign to a Retro Group.
    /// </summary>
    public class RetroGroupSelectForm : RSLDCBaseForm
    {
        private System.ComponentModel.IContainer components;
        private TableLayoutPanel _SupportTableLayoutPanel;
        private Label _SelectedSignsLabel;
        private DataGridView _SelectedSignsDataGridView;
        /// <summary>
        /// Filled once by PopulateSelectionDataTable with the stored procedure's columns plus a
        /// bool IsSelected column, keyed on SignID. The menu handlers and the grid checkbox edit
        /// it, and Save reads it.
        /// </summary>
        private DataTable _SelectionSignDataTable;
        private Guid _SessionID;
        /// <summary>
        /// Chooses which of _BlanketGroup or _ControlGroup the constructor fills. The other stays
        /// null, and Save reads only the one that matches.
        /// </summary>
        private RetroGroupType _GroupType;
        private RetroBlanketGroup _BlanketGroup;
        private RetroControlGroup _ControlGroup;
        private FlowLayoutPanel _FlowLayoutPanel;
        /// <summary>
        /// Bound to the IsSelected column through its DataPropertyName, so ticking a box changes
        /// the DataTable row that Save reads.
        /// </summary>
        private DataGridViewCheckBoxColumn selectedColumn;
        private Button _AssignButton;
        private Button _CancelButton;
        private ContextMenuStrip _CheckContextMenuStrip;
        private ToolStripMenuItem _CheckAllToolStripMenuItem;
        private ToolStripMenuItem _UnCheckAllToolStripMenuItem;
        private ToolStripMenuItem _CheckHighlightedToolStripMenuItem;
        private ToolStripMenuItem _UnCheckHighlightedSupportsToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator1;
       
        /// <summary>
        /// Constructor for Object
        /// </summary>
        /// <param name="group">Group object to assign the Sign(s) to.</param>
        /// <param name="sessionID">Sesison ID of Selected Sign Guids.</param>
        /// <param name="groupType">Group That the Sign(s) are being assigned to.</param>
        public RetroGroupSelectForm(object group, Guid sessionID, RetroGroupType groupType)
        {
            // Must run first, because it creates the buttons and the grid that the next lines use.
            InitializeComponent();
            _AssignButton.Image = VELVATEC.Roadsoft.Shared.Properties.Resources.accept;
            _CancelButton.Image = VELVATEC.Roadsoft.Shared.Properties.Resources.cancel;
            Utilities.SetDataGridViewDefaults(_SelectedSignsDataGridView);
            //Set Group Type
            _GroupType = groupType;
            //Populate Correct Group values
            switch (_GroupType)
            {
                // The group argument must have the runtime type that matches groupType, or the
                // cast throws InvalidCastException before the form is shown.
                case RetroGroupType.BlanketGroup:
                    _BlanketGroup = (RetroBlanketGroup)group;
                    this.Text = "Assign Signs to Retro Blanket Group: " + _BlanketGroup.Description;
                    break;
                case RetroGroupType.ControlGroup:
                    _ControlGroup = (RetroControlGroup)group;
                    this.Text = "Assign Signs to Retro Control Group: " + _ControlGroup.Description;
                    break;
            }

            // Must be assigned before PopulateSelectionDataTable, which passes it as @sessionID.
            _SessionID = sessionID;
            
            // The table is built before it is bound, so when DataSourceChanged fires the grid
            // already has the stored procedure's columns to format.
            PopulateSelectionDataTable();

            //Set Selected Grid DataSource
            _SelectedSignsDataGridView.DataSource = _SelectionSignDataTable;
        }

        #region Event Handlers

        /// <summary>
        /// Event Handler for Assing Button that Saves assigns Signs to Group.
        /// </summary>
        private void _AssignButton_Click(object sender, EventArgs e)
        {
            // Save does its own confirmation, its empty-selection check and the closing, so the
            // handler only forwards the click.
            Save();
        }

        /// <summary>
        /// Event Handler for Cancel Button that Closes the Dialog.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void _CancelButton_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Event Handler for when the SelectedGridView Source Changes.
        /// </summary>
        private void _SelectedSupportsDataGridView_DataSourceChanged(object sender, EventArgs e)
        {
            // Setting DataSource raises this event, and the guard skips the formatting when
            // binding has produced no columns.
            if (_SelectedSignsDataGridView.Columns.Count > 0)
            {
                try
                {
                    //Format Columns and Hide ID Columns
                    foreach (DataGridViewColumn col in _SelectedSignsDataGridView.Columns)
                    {
                        // Headers are matched case-insensitively, so "id" and "ID" are both
                        // hidden. The hidden columns stay in the DataTable, because Save reads
                        // SignID and ID from the rows, not from the grid.
                        if (col.HeaderText.Equals("ID", StringComparison.OrdinalIgnoreCase) || col.HeaderText.Equals("UID", StringComparison.OrdinalIgnoreCase) || col.HeaderText.Equals("SignID", StringComparison.OrdinalIgnoreCase))
                        {
                            col.DefaultCellStyle.ForeColor = System.Drawing.Color.Red;
                            col.Visible = false;
                        }

                        // Only the checkbox column can be edited. The grid-level ReadOnly is
                        // cleared below, so these per-column settings decide what the user can
                        // change.
                        if (col.Name.Equals("selectedColumn", StringComparison.OrdinalIgnoreCase))
                        {
                            col.ReadOnly = false;
                        }
                        else
                        {
                            col.ReadOnly = true;
                        }
                    }

                    _SelectedSignsDataGridView.EditMode = DataGridViewEditMode.EditOnKeystrokeOrF2;
                    _SelectedSignsDataGridView.ReadOnly = false;
                }
                catch (Exception ex)
                {
                    CommonUtils.DisplayException(ex, this);
                }
            }
        }

        /// <summary>
        /// Event Handler that Checks All Signs in Selected Data Source.
        /// </summary>
        private void _CheckAllToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Writes to the DataTable, and the bound grid shows the new checkbox values through
            // data binding.
            foreach (DataRow row in _SelectionSignDataTable.Rows)
            {
                row["IsSelected"] = true;
            }
        }

        /// <summary>
        /// Event Handler that Checks All Highlighted Signs in Selected Data Source.
        /// </summary>
        private void _CheckHighlightedToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Highlighted means rows selected with FullRowSelect, which is separate from being
            // checked. The value goes through the cell bound to IsSelected.
            foreach (DataGridViewRow row in _SelectedSignsDataGridView.SelectedRows)
            {
                row.Cells["selectedColumn"].Value = true;
            }
        }

        /// <summary>
        /// Event Handler that UnChecks All Signs in Selected Data Source.
        /// </summary>
        private void _UnCheckAllToolStripMenuItem_Click(object sender, EventArgs e)
        {
            foreach (DataRow row in _SelectionSignDataTable.Rows)
            {
                row["IsSelected"] = false;
            }
        }

        /// <summary>
        /// Event Handler that UnChecks All Highlighted Signs in Selected Data Source.
        /// </summary>
        private void _UnCheckHighlightedSignsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            foreach (DataGridViewRow row in _SelectedSignsDataGridView.SelectedRows)
            {
                row.Cells["selectedColumn"].Value = false;
            }
        }

        /// <summary>
        /// Event Handler for MouseClick over the Selected Sign(s) Grid.
        /// </summary>
        /// <param name="sender">Sender.</param>
        /// <param name="e"><see cref="MouseEventArgs"/> Arguments.</param>
        private void _SelectedSignsDataGridView_MouseClick(object sender, MouseEventArgs e)
        {
            // Only a right-click opens the menu, so left-clicks keep their normal row-selection
            // and checkbox behaviour.
            if (e.Button != System.Windows.Forms.MouseButtons.Right)
            { //Leave if it wasn't a right-click
                return;
            }

            // Cursor.Position is in screen coordinates, so the menu opens under the mouse pointer.
            _CheckContextMenuStrip.Show(Cursor.Position);
        }

        #endregion Event Handlers

        /// <summary>
        /// Populates Internal Selection DataTable.
        /// </summary>
        private void PopulateSelectionDataTable()
        {
            // The whole load runs through ExecuteDbTransaction with the global connection info,
            // and the delegate works with the transaction it is given.
            DALBase.ExecuteDbTransaction(delegate(DbTransaction transaction)
            {
                using (DbCommand comm = transaction.CreateCommand())
                {
                    comm.CommandText = "SelectionMultiEdit_Sign";
                    comm.CommandType = CommandType.StoredProcedure;
                    comm.AddParameterWithValue("@sessionID", _SessionID);
                    _SelectionSignDataTable = new DataTable();
                    // The columns come from the stored procedure's result set. Save later unboxes
                    // SignID and ID as int, so those columns must be int.
                    _SelectionSignDataTable.Load(comm.ExecuteReader());
                }

                //Add Selected Column and Set Default to True
                _SelectionSignDataTable.Columns.Add("IsSelected", typeof(bool));
                // Every row starts checked, so pressing Assign without changes assigns every sign
                // the session returned.
                foreach (DataRow row in _SelectionSignDataTable.Rows)
                {
                    row["IsSelected"] = true;
                }

                //Set Primary Key
                _SelectionSignDataTable.PrimaryKey = new DataColumn[] { _SelectionSignDataTable.Columns["SignID"] };
            }, CoreUtils.GlobalUserInfo.ConnectionInfo, null);
        }

        /// <summary>
        /// Method that Creates the Relationship Between the Selected Sign(s) and the Group Object.
        /// </summary>
        private void Save()
        {
            //Verify Decision
            if (MessageBox.Show("Add the checked signs to Group?", "Add Signs?", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
            {
                return;
            }

            // All the later statements use this one connection, because the #SelectedSigns temp
            // table exists only on the connection that created it. The cast throws if the global
            // connection info is not a SqlServerConnectionInfo.
            using (SqlConnection conn = new SqlConnection(((SqlServerConnectionInfo)CoreUtils.GlobalUserInfo.ConnectionInfo).ADONETConnectionString))
            {
                conn.Open();

                //Create Temp Table
                string sqlCommand = "Create Table #SelectedSigns (SignID [int], SupportID [int]) ";

                //Populate Temp Table with Selected Sign(s)
                Boolean atLeastOneSelected = false;
                // One command object is reused for every statement. Parameters are cleared before
                // each new statement so that earlier parameter names are not carried over.
                using (SqlCommand comm = conn.CreateCommand())
                {
                    comm.CommandText = sqlCommand;
                    comm.CommandType = CommandType.Text;
                    comm.ExecuteNonQuery();

                    //Popualte Temp Table
                    foreach (DataRow row in _SelectionSignDataTable.Rows)
                    {
                        // Reads the flag from the DataTable, which the checkbox column and the
                        // menu items both write to.
                        if ((Boolean)row["IsSelected"] == true)
                        {
                            atLeastOneSelected = true;
                            // A direct unbox, which requires the value to be a non-null int.
                            int signID = (int)row["SignID"];
                            int supportID = (int)row["ID"];
                            // Makes one round trip per checked row, so three checked signs mean
                            // three INSERT statements into #SelectedSigns.
                            comm.CommandText = "INSERT INTO #SelectedSigns (SignID, SupportID) VALUES (@signID, @supportID) ";
                            comm.CommandType = CommandType.Text;
                            comm.Parameters.Clear();
                            comm.Parameters.AddWithValue("@signID", signID);
                            comm.Parameters.AddWithValue("@supportID", supportID);
                            comm.ExecuteNonQuery();
                        }
                    }

                    // When nothing is checked, the user sees a message and the dialog stays open
                    // with DialogResult still unset, so no SIGN_Retro rows change.
                    if (!atLeastOneSelected)
                    {
                        //No Selected Sign(s)
                        conn.Close();
                        MessageBox.Show(this, "Please select Sign(s) to Add to Group.", "Select Sign", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        return;
                    }

                    //Insert INTO SIGN_Retro Items that do Not already Exist for the Selected Signs
                    DateTime currentDate = DateTime.Today;
                    // The LEFT JOIN with "SIGN_Retro.ID IS NULL" inserts only pairs that have no
                    // retro row yet, and the INNER JOIN on SIGN drops pairs that don't match a
                    // SIGN row. For example, if the checked pairs are (sign 10, support 5) and
                    // (sign 11, support 5) and (10, 5) already exists, only (11, 5) is inserted,
                    // dated DateTime.Today (local midnight).
                    comm.CommandText = "INSERT INTO SIGN_Retro (SupportID, SignID, DateInstalled) SELECT #SelectedSigns.SupportID, #SelectedSigns.SignID, @dateInstalled FROM #SelectedSigns LEFT OUTER JOIN SIGN_Retro ON #SelectedSigns.SignID=SIGN_Retro.SignID AND #SelectedSigns.SupportID=SIGN_Retro.SupportID INNER JOIN SIGN ON #SelectedSigns.SignID=SIGN.ID AND #SelectedSigns.SupportID=SIGN.SupportID WHERE SIGN_Retro.ID IS NULL";
                    comm.CommandType = CommandType.Text;
                    comm.Parameters.Clear();
                    comm.Parameters.AddWithValue("@dateInstalled", currentDate);
                    comm.ExecuteNonQuery();

                    //Add Selected Sign(s) to Group
                    comm.CommandType = CommandType.Text;
                    comm.Parameters.Clear();
                    switch (_GroupType)
                    {
                        // Updates every checked pair that now has a retro row, including rows that
                        // existed before, so any earlier BlanketGroupID on them is overwritten.
                        case RetroGroupType.BlanketGroup:
                            //Create blanket Group Type Sql Statement
                            comm.CommandText = "UPDATE SIGN_Retro SET BlanketGroupID=@groupID, UserReplaceYear=@replaceYear, UseBlanket=1 FROM SIGN_Retro INNER JOIN #SelectedSigns ON #SelectedSigns.SignID=SIGN_Retro.SignID AND #SelectedSigns.SupportID=SIGN_Retro.SupportID ";
                            comm.Parameters.AddWithValue("@groupID", _BlanketGroup.ID);
                            // A null ReplacementYear is sent as DBNull.Value, so UserReplaceYear
                            // becomes SQL NULL instead of the parameter being left unset.
                            comm.Parameters.AddWithValue("@replaceYear", (object)_BlanketGroup.ReplacementYear ?? DBNull.Value);
                            break;
                        case RetroGroupType.ControlGroup:
                            //Create Control Group Type SQL Statment
                            comm.CommandText = "UPDATE SIGN_Retro SET ControlGroupID=@groupID, UseControl=1 FROM SIGN_Retro INNER JOIN #SelectedSigns ON #SelectedSigns.SignID=SIGN_Retro.SignID AND #SelectedSigns.SupportID=SIGN_Retro.SupportID ";
                            comm.Parameters.AddWithValue("@groupID", _ControlGroup.ID);
                            break;
                    }

                    comm.ExecuteNonQuery();
                }

                conn.Close();
            }

            // Reached only after every statement has run. Cancel and the empty-selection return
            // never set OK, so callers can use this value to know that rows were written.
            DialogResult = DialogResult.OK;
            Close();
        }
        #region Windows Generated Code

        /// <summary>
        /// Clean up any resources being used.
        ///   </summary>
        protected override void Dispose(bool disposing)
        {
            // The designer container owns the context menu strip, which was created with
            // this.components, so disposing the container also disposes the menu.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }

            base.Dispose(disposing);
        }

        #endregion Windows Generated Code

        #region Initalize Component

        /// <summary>
        /// Initializes the components.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RetroGroupSelectForm));
            this._SupportTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this._SelectedSignsLabel = new System.Windows.Forms.Label();
            this._SelectedSignsDataGridView = new System.Windows.Forms.DataGridView();
            this.selectedColumn = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this._FlowLayoutPanel = new System.Windows.Forms.FlowLayoutPanel();
            this._AssignButton = new System.Windows.Forms.Button();
            this._CancelButton = new System.Windows.Forms.Button();
            this._CheckContextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this._CheckAllToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._UnCheckAllToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this._CheckHighlightedToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._UnCheckHighlightedSupportsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._SupportTableLayoutPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._SelectedSignsDataGridView)).BeginInit();
            this._FlowLayoutPanel.SuspendLayout();
            this._CheckContextMenuStrip.SuspendLayout();
            this.SuspendLayout();
            //
            //_SupportTableLayoutPanel
            //
            this._SupportTableLayoutPanel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right | System.Windows.Forms.AnchorStyles.Top)));
            this._SupportTableLayoutPanel.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this._SupportTableLayoutPanel.ColumnCount = 4;
            this._SupportTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 350F));
            this._SupportTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this._SupportTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 75.4717F));
            this._SupportTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 24.5283F));
            this._SupportTableLayoutPanel.Controls.Add(this._SelectedSignsLabel, 0, 0);
            this._SupportTableLayoutPanel.Controls.Add(this._SelectedSignsDataGridView, 0, 1);
            this._SupportTableLayoutPanel.Location = new System.Drawing.Point(0, 0);
            this._SupportTableLayoutPanel.Name = "_SupportTableLayoutPanel";
            this._SupportTableLayoutPanel.RowCount = 2;
            this._SupportTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._SupportTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._SupportTableLayoutPanel.Size = new System.Drawing.Size(1008, 518);
            this._SupportTableLayoutPanel.TabIndex = 28;
            //
            //_SelectedSignsLabel
            //
            this._SelectedSignsLabel.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this._SelectedSignsLabel.AutoSize = true;
            this._SupportTableLayoutPanel.SetColumnSpan(this._SelectedSignsLabel, 2);
            this._SelectedSignsLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._SelectedSignsLabel.Location = new System.Drawing.Point(0, 0);
            this._SelectedSignsLabel.Margin = new System.Windows.Forms.Padding(0);
            this._SelectedSignsLabel.Name = "_SelectedSignsLabel";
            this._SelectedSignsLabel.Size = new System.Drawing.Size(92, 13);
            this._SelectedSignsLabel.TabIndex = 33;
            this._SelectedSignsLabel.Text = "Selected Signs";
            this._SelectedSignsLabel.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            //
            //_SelectedSignsDataGridView
            //
            this._SelectedSignsDataGridView.AllowUserToAddRows = false;
            this._SelectedSignsDataGridView.AllowUserToDeleteRows = false;
            this._SelectedSignsDataGridView.AllowUserToResizeRows = false;
            this._SelectedSignsDataGridView.ColumnHeadersHeight = 21;
            this._SelectedSignsDataGridView.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.selectedColumn});
            this._SupportTableLayoutPanel.SetColumnSpan(this._SelectedSignsDataGridView, 4);
            this._SelectedSignsDataGridView.Dock = System.Windows.Forms.DockStyle.Fill;
            this._SelectedSignsDataGridView.Location = new System.Drawing.Point(3, 16);
            this._SelectedSignsDataGridView.Name = "_SelectedSignsDataGridView";
            this._SelectedSignsDataGridView.RowHeadersVisible = false;
            this._SelectedSignsDataGridView.RowHeadersWidth = 21;
            this._SelectedSignsDataGridView.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            this._SelectedSignsDataGridView.RowTemplate.Height = 21;
            this._SelectedSignsDataGridView.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this._SelectedSignsDataGridView.Size = new System.Drawing.Size(1002, 499);
            this._SelectedSignsDataGridView.TabIndex = 26;
            this._SelectedSignsDataGridView.DataSourceChanged += new System.EventHandler(this._SelectedSupportsDataGridView_DataSourceChanged);
            this._SelectedSignsDataGridView.MouseClick += new System.Windows.Forms.MouseEventHandler(this._SelectedSignsDataGridView_MouseClick);
            //
            //selectedColumn
            //
            this.selectedColumn.DataPropertyName = "IsSelected";
            this.selectedColumn.FalseValue = "false";
            this.selectedColumn.Frozen = true;
            this.selectedColumn.HeaderText = "";
            this.selectedColumn.Name = "selectedColumn";
            this.selectedColumn.TrueValue = "true";
            this.selectedColumn.Width = 20;
            //
            //_FlowLayoutPanel
            //
            this._FlowLayoutPanel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this._FlowLayoutPanel.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this._FlowLayoutPanel.Controls.Add(this._CancelButton);
            this._FlowLayoutPanel.Controls.Add(this._AssignButton);
            this._FlowLayoutPanel.FlowDirection = System.Windows.Forms.FlowDirection.RightToLeft;
            this._FlowLayoutPanel.Location = new System.Drawing.Point(852, 518);
            this._FlowLayoutPanel.Name = "_FlowLayoutPanel";
            this._FlowLayoutPanel.Size = new System.Drawing.Size(153, 34);
            this._FlowLayoutPanel.TabIndex = 29;
            this._FlowLayoutPanel.WrapContents = false;
            //
            //_AssignButton
            //
            this._AssignButton.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this._AssignButton.Location = new System.Drawing.Point(8, 3);
            this._AssignButton.Margin = new System.Windows.Forms.Padding(1, 3, 1, 3);
            this._AssignButton.Name = "_AssignButton";
            this._AssignButton.Size = new System.Drawing.Size(71, 26);
            this._AssignButton.TabIndex = 31;
            this._AssignButton.Text = "&Assign";
            this._AssignButton.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this._AssignButton.TextImageRelation = TextImageRelation.ImageBeforeText;
            this._AssignButton.UseVisualStyleBackColor = true;
            this._AssignButton.Click += new EventHandler(_AssignButton_Click);
            //
            //_CancelButton
            //
            this._CancelButton.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this._CancelButton.Location = new System.Drawing.Point(81, 3);
            this._CancelButton.Margin = new System.Windows.Forms.Padding(1, 3, 1, 3);
            this._CancelButton.Name = "_CancelButton";
            this._CancelButton.Size = new System.Drawing.Size(71, 26);
            this._CancelButton.TabIndex = 32;
            this._CancelButton.Text = "&Cancel";
            this._CancelButton.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this._CancelButton.TextImageRelation = TextImageRelation.ImageBeforeText;
            this._CancelButton.UseVisualStyleBackColor = true;
            this._CancelButton.Click += new EventHandler(_CancelButton_Click);
            //
            //_CheckContextMenuStrip
            //
            this._CheckContextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this._CheckAllToolStripMenuItem,
            this._UnCheckAllToolStripMenuItem,
            this.toolStripSeparator1,
            this._CheckHighlightedToolStripMenuItem,
            this._UnCheckHighlightedSupportsToolStripMenuItem});
            this._CheckContextMenuStrip.Name = "_CheckContextMenuStrip";
            this._CheckContextMenuStrip.Size = new System.Drawing.Size(220, 98);
            //
            //_CheckAllToolStripMenuItem
            //
            this._CheckAllToolStripMenuItem.Name = "_CheckAllToolStripMenuItem";
            this._CheckAllToolStripMenuItem.Size = new System.Drawing.Size(219, 22);
            this._CheckAllToolStripMenuItem.Text = "Check All";
            this._CheckAllToolStripMenuItem.Click += new EventHandler(this._CheckAllToolStripMenuItem_Click);
            //
            //_UnCheckAllToolStripMenuItem
            //
            this._UnCheckAllToolStripMenuItem.Name = "_UnCheckAllToolStripMenuItem";
            this._UnCheckAllToolStripMenuItem.Size = new System.Drawing.Size(219, 22);
            this._UnCheckAllToolStripMenuItem.Text = "UnCheck All";
            this._UnCheckAllToolStripMenuItem.Click += new EventHandler(this._UnCheckAllToolStripMenuItem_Click);
            //
            //toolStripSeparator1
            //
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(216, 6);
            //
            //_CheckHighlightedToolStripMenuItem
            //
            this._CheckHighlightedToolStripMenuItem.Name = "_CheckHighlightedToolStripMenuItem";
            this._CheckHighlightedToolStripMenuItem.Size = new System.Drawing.Size(219, 22);
            this._CheckHighlightedToolStripMenuItem.Text = "Check Highlighted Signs";
            this._CheckHighlightedToolStripMenuItem.Click += new EventHandler(this._CheckHighlightedToolStripMenuItem_Click);
            //
            //_UnCheckHighlightedSupportsToolStripMenuItem
            //
            this._UnCheckHighlightedSupportsToolStripMenuItem.Name = "_UnCheckHighlightedSupportsToolStripMenuItem";
            this._UnCheckHighlightedSupportsToolStripMenuItem.Size = new System.Drawing.Size(219, 22);
            this._UnCheckHighlightedSupportsToolStripMenuItem.Text = "UnCheck Highlighted Signs";
            this._UnCheckHighlightedSupportsToolStripMenuItem.Click += new EventHandler(this._UnCheckHighlightedSignsToolStripMenuItem_Click);
            //
            //RetroGroupSelectForm
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1008, 553);
            this.Controls.Add(this._FlowLayoutPanel);
            this.Controls.Add(this._SupportTableLayoutPanel);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "RetroGroupSelectForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Assign Signs to Group";
            this._SupportTableLayoutPanel.ResumeLayout(false);
            this._SupportTableLayoutPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._SelectedSignsDataGridView)).EndInit();
            this._FlowLayoutPanel.ResumeLayout(false);
            this._CheckContextMenuStrip.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion Initalize Component
    }
}
