/*
 * Lists the retro blanket groups returned by the data layer in a read-only, single-row grid, and
 * lets the user pick, add, edit or delete one, with the pick returned through BlanketGroup and the
 * dialog result. All actions turn on one current-group field: a row click sets it, the add and
 * edit dialogs replace it with their result, and delete clears it. After each change PopulateGrid
 * reloads the whole list, rebinds the grid and reselects the current group if it is still there.
 * Deletion first asks the database whether the group is in use and only then runs the delete
 * procedure.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using System.Windows.Forms;
using VELVATEC.Roadsoft.Sign.PCL.OM;
using VELVATEC.Roadsoft.Core;
using DALRINOR.Common.Utils;
using DALRINOR.Entity.Storage.TSQL;
using DALRINOR.WinForms.Controls;
using VELVATEC.Roadsoft.Shared;
using VELVATEC.Roadsoft.Sign;

namespace VELVATEC.Roadsoft.Sign {

    /// <summary>
    /// List of Retro Blanket Groups by year.
    /// </summary>
    internal class RetroBlanketGroupListForm : RSLDCBaseForm {
        #region Member Variables
        /// <summary>
        /// Rebuilt on every PopulateGrid call and bound as the grid's data source, so its order is
        /// the grid's row order.
        /// </summary>
        private BindingList<RetroBlanketGroup> _RetroBlanketGroups;
        /// <summary>
        /// The current group. It is set by a row click, by the add or edit dialogs or by the
        /// constructor, and cleared by delete. Edit and Delete act on it, and PopulateGrid
        /// reselects it.
        /// </summary>
        private RetroBlanketGroup _RetroBlanketGroup;

        private IContainer components;
        private DataGridView _GroupDataGridView;
        private FlowLayoutPanel _FlowLayoutPanel;
        private Button _OKButton;
        private Button _CancelButton;
        private Button _EditButton;
        private Button _NewButton;
        private Button _DeleteButton;
        private DataGridViewTextBoxColumn Description;
        private DataGridViewTextBoxColumn ReplacementYear;

        #endregion Member Variables

        #region Constructors

        /// <summary>
        /// Class constructor.
        /// </summary>
        public RetroBlanketGroupListForm() {
            InitializeComponent();

            _CancelButton.Image = global::VELVATEC.Roadsoft.Shared.Properties.Resources.cancel;
            _OKButton.Image = global::VELVATEC.Roadsoft.Shared.Properties.Resources.accept;
            _EditButton.Image = global::VELVATEC.Roadsoft.Shared.Properties.Resources.edit;
            _NewButton.Image = global::VELVATEC.Roadsoft.Shared.Properties.Resources.add;
            _DeleteButton.Image = global::VELVATEC.Roadsoft.Shared.Properties.Resources.delete;

            // Turning off column generation keeps the grid to the two designer columns, bound by
            // property name. It must be set before Load assigns the data source.
            _GroupDataGridView.AutoGenerateColumns = false;
            Utilities.SetDataGridViewDefaults(_GroupDataGridView);
        }

        /// <summary> 
        /// Class constructor.
        /// </summary>
        /// <param name="RetroBlanketGroup">RetroBlanketGroup to edit</param>
        public RetroBlanketGroupListForm(RetroBlanketGroup RetroBlanketGroup)
            : this() {
            // A group given here is only highlighted once Load calls PopulateGrid and finds it in
            // the reloaded list.
            _RetroBlanketGroup = RetroBlanketGroup;            
        }

        #endregion Constructors

        #region Properties

        /// <summary>
        /// RetroBlanketGroup to either select or edit
        /// </summary>
        public RetroBlanketGroup BlanketGroup {
            get {
                // After OK this holds the row last clicked or the group last added or edited;
                // after a delete it is null until another row is clicked.
                return _RetroBlanketGroup;
            }
            set {
                if (_RetroBlanketGroup != value) {
                    _RetroBlanketGroup = value;
                }
            }
        }
        #endregion Properties

        #region Events
        /// <summary>
        /// form loaded
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void RetroBlanketGroupListForm_Load(object sender, EventArgs e) {
            // The grid is filled at Load so that a group preset through the constructor or
            // property can be selected in it.
            PopulateGrid();
        }
        /// <summary>
        /// Select a row in the grid
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void _GroupDataGridView_MouseDown(object sender, MouseEventArgs e) {
            try {
                // While no row is selected the click is left to the grid and the current group
                // field keeps its value.
                if (_GroupDataGridView.SelectedRows.Count < 1) {
                    return;
                }

                DataGridView.HitTestInfo info = _GroupDataGridView.HitTest(e.X, e.Y);

                // HitTest gives row index -1 for a column header or the empty area below the last
                // row, so such clicks leave the current group unchanged.
                if (info.RowIndex == -1) {
                    return;
                }

                // Selection is forced onto the clicked row, then read back through SelectedRows,
                // so the field takes the bound RetroBlanketGroup behind that row.
                _GroupDataGridView.ClearSelection();
                _GroupDataGridView.Rows[info.RowIndex].Selected = true;
                DataGridViewRow row = _GroupDataGridView.SelectedRows[0];
                _RetroBlanketGroup = (RetroBlanketGroup)row.DataBoundItem;

            }
            catch (Exception exc) {
                // Any exception is shown to the user instead of escaping the mouse handler.
                CommonUtils.DisplayException(exc, this);
            }
        }

        /// <summary>
        /// User has clicked the OK button
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void _OKButton_Click(object sender, EventArgs e) {
            // ShowDialog returns the DialogResult value to the caller, and Close ends the modal
            // loop.
            DialogResult = DialogResult.OK;
            Close();
        }

        /// <summary>
        /// User has clicked the cancel button
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void _CancelButton_Click(object sender, EventArgs e) {
            DialogResult = DialogResult.Cancel;
            Close();
        }
        /// <summary>
        /// User has clicked edit
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void _EditButton_Click(object sender, EventArgs e) {
            // An ID above zero is required, which excludes a null group and any group without a
            // positive ID.
            if(_RetroBlanketGroup != null && _RetroBlanketGroup.ID > 0) {
                
                // BeginEdit runs before the edit dialog gets the group; the dialog receives this
                // same object reference, passed as object.
                BlanketGroup.BeginEdit();
                using(RetroGroupForm t = new RetroGroupForm(RetroGroupFormLoad.BlanketEdit, (object)BlanketGroup)) {
                    // Only an OK with a non-null result replaces the current group and reloads, so
                    // the grid then highlights the edited group. Cancelling leaves both the grid
                    // and the field as they were.
                    if(t.ShowDialog(this) == DialogResult.OK && t.BlanketGroup != null) {
                        _RetroBlanketGroup = t.BlanketGroup;
                        PopulateGrid();
                    }
                }
                
            } else {
                MessageBox.Show(this, "Select a blanket group to edit.", "Select Blanket Group", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }
        /// <summary>
        /// New button clicked
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void _NewButton_Click(object sender, EventArgs e) {
            // Same pattern as Edit, but in add mode with no starting group. The new group becomes
            // current so PopulateGrid selects it after the reload.
            using(RetroGroupForm t = new RetroGroupForm(RetroGroupFormLoad.BlanketAdd)) {
                if (t.ShowDialog(this) == DialogResult.OK && t.BlanketGroup != null) {
                    _RetroBlanketGroup = t.BlanketGroup;
                    PopulateGrid();
                }
            }
        }
        /// <summary>
        /// Delete button clicked
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void _DeleteButton_Click(object sender, EventArgs e) {
            if(_RetroBlanketGroup != null && _RetroBlanketGroup.ID > 0) {
                if(MessageBox.Show(this, "Delete the selected Retro Blanket Group:\n\n" + _RetroBlanketGroup.Description, "Delete Blanket Group?", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes) {
                    // The in-use check runs after the user confirms and before the delete, so a
                    // group in use ends with a warning and nothing is deleted.
                    if (RetroBlanketGroupUsed(_RetroBlanketGroup.ID)) {
                        MessageBox.Show(this, "This Retro Blanket Group is currently in use and unable to be deleted.", "Delete Failed", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }

                    // A new connection built from the global user's SQL Server settings is opened
                    // just for this delete and disposed by the using block.
                    using (SqlConnection connAE = new SqlConnection(((SqlServerConnectionInfo)CoreUtils.GlobalUserInfo.ConnectionInfo).ADONETConnectionString)) {
                        connAE.Open();
                        using (SqlCommand CommandAE = connAE.CreateCommand()) {
                            CommandAE.CommandType = CommandType.StoredProcedure;
                            CommandAE.CommandText = "SIGN_DeleteRetroBlanketGroup";
                            // The group's ID is the procedure's only parameter, sent as Int16.
                            CommandAE.Parameters.Add("@ID", DbType.Int16).Value = _RetroBlanketGroup.ID;
                            CommandAE.ExecuteNonQuery();
                        }
                        connAE.Close();
                    }
                    // Clearing the current group before the reload stops PopulateGrid from looking
                    // for the deleted row. BlanketGroup then stays null until another row is
                    // clicked.
                    _RetroBlanketGroup = null;
                    PopulateGrid();
                }
            } else {
                MessageBox.Show(this, "Select a blanket group to delete.", "Delete Blanket Group", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }
        #endregion Events

        #region Methods
        /// <summary>
        /// Loads the grid with the data
        /// </summary>
        private void PopulateGrid() {
            // Each call fetches a fresh list and replaces the data source, which discards the old
            // rows and any selection.
            _RetroBlanketGroups = new BindingList<RetroBlanketGroup>(VELVATEC.Roadsoft.Sign.PCL.OM.RetroBlanketGroup.GetRetroBlanketGroups());
            _GroupDataGridView.DataSource = _RetroBlanketGroups;

            if(_RetroBlanketGroup != null) {
                _GroupDataGridView.ClearSelection();
                // IndexOf relies on RetroBlanketGroup equality, since the list is freshly loaded
                // and holds new instances; a group missing from the reload gives -1 and nothing
                // is selected.
                int index = _RetroBlanketGroups.IndexOf(_RetroBlanketGroup);
                // A list index can be used as a row index because BindingList does not sort, so
                // rows follow list order. Example: the group at list position 5 is row 5, and if
                // that row is off screen it becomes the first visible row.
                if(index >= 0) {
                    _GroupDataGridView.Rows[index].Selected = true;
                    if(!_GroupDataGridView.Rows[index].Displayed) {
                        _GroupDataGridView.FirstDisplayedScrollingRowIndex = _GroupDataGridView.Rows[index].Index;
                    }
                }
            }
        }

        /// <summary>
        /// Checks if this group is used in any retro readings
        /// </summary>
        /// <returns></returns>
        private bool RetroBlanketGroupUsed(int RetroBlanketGroupID) {
            using (SqlConnection connAE = new SqlConnection(((SqlServerConnectionInfo)CoreUtils.GlobalUserInfo.ConnectionInfo).ADONETConnectionString)) {
                connAE.Open();
                using (SqlCommand CommandAE = connAE.CreateCommand()) {
                    CommandAE.CommandText = "SIGN_RetroBlanketGroupUsed";
                    CommandAE.CommandType = System.Data.CommandType.StoredProcedure;
                    CommandAE.Parameters.Add("@ID", DbType.Int16).Value = RetroBlanketGroupID;
                    // ExecuteScalar returns the first column of the first row; a null result
                    // leaves ret without a value, and the method returns false. Example: 0 gives
                    // false, 3 gives true.
                    int? ret = (int?)CommandAE.ExecuteScalar();

                    if(ret.HasValue && ret.Value >= 1) {
                        // Returning here skips the Close call, but the using blocks still dispose
                        // the command and the connection.
                        return true;
                    }
                }
                connAE.Close();
            }
            return false;
        }
        #endregion Methods

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing) {
            // The designer components are released only on an explicit dispose; the base form then
            // disposes its controls.
            if (disposing && components != null) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support.
        /// </summary>
        private void InitializeComponent() {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(RetroBlanketGroupListForm));
            _GroupDataGridView = new DataGridView();
            _FlowLayoutPanel = new FlowLayoutPanel();
            _CancelButton = new Button();
            _OKButton = new Button();
            _EditButton = new Button();
            _NewButton = new Button();
            _DeleteButton = new Button();
            Description = new DataGridViewTextBoxColumn();
            ReplacementYear = new DataGridViewTextBoxColumn();
            ((ISupportInitialize)_GroupDataGridView).BeginInit();
            _FlowLayoutPanel.SuspendLayout();
            SuspendLayout();
            // 
            // _GroupDataGridView
            // 
            _GroupDataGridView.AllowUserToAddRows = false;
            _GroupDataGridView.AllowUserToDeleteRows = false;
            _GroupDataGridView.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            _GroupDataGridView.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.AllCells;
            _GroupDataGridView.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            _GroupDataGridView.Columns.AddRange(new DataGridViewColumn[] { Description, ReplacementYear });
            _GroupDataGridView.Location = new Point(3, 3);
            _GroupDataGridView.MultiSelect = false;
            _GroupDataGridView.Name = "_GroupDataGridView";
            _GroupDataGridView.ReadOnly = true;
            _GroupDataGridView.RowHeadersWidth = 21;
            _GroupDataGridView.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            _GroupDataGridView.Size = new Size(434, 404);
            _GroupDataGridView.TabIndex = 0;
            _GroupDataGridView.MouseDown += new MouseEventHandler(_GroupDataGridView_MouseDown);
            // 
            // _FlowLayoutPanel
            // 
            _FlowLayoutPanel.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            _FlowLayoutPanel.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            _FlowLayoutPanel.Controls.Add(_CancelButton);
            _FlowLayoutPanel.Controls.Add(_OKButton);
            _FlowLayoutPanel.Controls.Add(_EditButton);
            _FlowLayoutPanel.Controls.Add(_NewButton);
            _FlowLayoutPanel.Controls.Add(_DeleteButton);
            _FlowLayoutPanel.FlowDirection = FlowDirection.RightToLeft;
            _FlowLayoutPanel.Location = new Point(0, 410);
            _FlowLayoutPanel.Name = "_FlowLayoutPanel";
            _FlowLayoutPanel.Size = new Size(438, 32);
            _FlowLayoutPanel.TabIndex = 1;
            _FlowLayoutPanel.WrapContents = false;
            // 
            // _CancelButton
            // 
            _CancelButton.Anchor = AnchorStyles.Right;
            _CancelButton.Location = new Point(366, 3);
            _CancelButton.Margin = new Padding(1, 3, 1, 3);
            _CancelButton.Name = "_CancelButton";
            _CancelButton.Size = new Size(71, 26);
            _CancelButton.TabIndex = 32;
            _CancelButton.Text = "&Cancel";
            _CancelButton.TextAlign = ContentAlignment.MiddleRight;
            _CancelButton.TextImageRelation = TextImageRelation.ImageBeforeText;
            _CancelButton.UseVisualStyleBackColor = true;
            _CancelButton.Click += new EventHandler(_CancelButton_Click);
            // 
            // _OKButton
            // 
            _OKButton.Anchor = AnchorStyles.Right;
            _OKButton.Location = new Point(293, 3);
            _OKButton.Margin = new Padding(1, 3, 1, 3);
            _OKButton.Name = "_OKButton";
            _OKButton.Size = new Size(71, 26);
            _OKButton.TabIndex = 31;
            _OKButton.Text = "&OK";
            _OKButton.TextAlign = ContentAlignment.MiddleRight;
            _OKButton.TextImageRelation = TextImageRelation.ImageBeforeText;
            _OKButton.UseVisualStyleBackColor = true;
            _OKButton.Click += new EventHandler(_OKButton_Click);
            // 
            // _EditButton
            // 
            _EditButton.Anchor = AnchorStyles.Right;
            _EditButton.Location = new Point(220, 3);
            _EditButton.Margin = new Padding(1, 3, 1, 3);
            _EditButton.Name = "_EditButton";
            _EditButton.Size = new Size(71, 26);
            _EditButton.TabIndex = 33;
            _EditButton.Text = "&Edit";
            _EditButton.TextAlign = ContentAlignment.MiddleRight;
            _EditButton.TextImageRelation = TextImageRelation.ImageBeforeText;
            _EditButton.UseVisualStyleBackColor = true;
            _EditButton.Click += new EventHandler(_EditButton_Click);
            // 
            // _NewButton
            // 
            _NewButton.Anchor = AnchorStyles.Right;
            _NewButton.Location = new Point(147, 3);
            _NewButton.Margin = new Padding(1, 3, 1, 3);
            _NewButton.Name = "_NewButton";
            _NewButton.Size = new Size(71, 26);
            _NewButton.TabIndex = 34;
            _NewButton.Text = "&New";
            _NewButton.TextAlign = ContentAlignment.MiddleRight;
            _NewButton.TextImageRelation = TextImageRelation.ImageBeforeText;
            _NewButton.UseVisualStyleBackColor = true;
            _NewButton.Click += new EventHandler(_NewButton_Click);
            // 
            // _DeleteButton
            // 
            _DeleteButton.Anchor = AnchorStyles.Right;
            _DeleteButton.Location = new Point(74, 3);
            _DeleteButton.Margin = new Padding(1, 3, 1, 3);
            _DeleteButton.Name = "_DeleteButton";
            _DeleteButton.Size = new Size(71, 26);
            _DeleteButton.TabIndex = 35;
            _DeleteButton.Text = "&Delete";
            _DeleteButton.TextAlign = ContentAlignment.MiddleRight;
            _DeleteButton.TextImageRelation = TextImageRelation.ImageBeforeText;
            _DeleteButton.UseVisualStyleBackColor = true;
            _DeleteButton.Click += new EventHandler(_DeleteButton_Click);
            // 
            // Description
            // 
            Description.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            Description.DataPropertyName = "Description";
            Description.HeaderText = "Description";
            Description.Name = "Description";
            Description.ReadOnly = true;
            // 
            // ReplacementYear
            // 
            ReplacementYear.DataPropertyName = "ReplacementYear";
            ReplacementYear.HeaderText = "Replacement Year";
            ReplacementYear.Name = "ReplacementYear";
            ReplacementYear.ReadOnly = true;
            ReplacementYear.Width = 110;
            // 
            // RetroBlanketGroupListForm
            // 
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(438, 442);
            Controls.Add(_FlowLayoutPanel);
            Controls.Add(_GroupDataGridView);
            Icon = (Icon)resources.GetObject("$this.Icon");
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "RetroBlanketGroupListForm";
            StartPosition = FormStartPosition.CenterParent;
            Text = "RetroReflectivity Blanket Groups";
            Load += new EventHandler(RetroBlanketGroupListForm_Load);
            ((ISupportInitialize)_GroupDataGridView).EndInit();
            _FlowLayoutPanel.ResumeLayout(false);
            ResumeLayout(false);
        }

        #endregion
    }
}
