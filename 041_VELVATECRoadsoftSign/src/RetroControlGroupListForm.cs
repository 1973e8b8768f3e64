/*
 * A modal dialog lists retro control groups in a read-only grid and lets the user pick, add, edit
 * or delete one. The field _RetroControlGroup holds the current choice. A mouse click on a row
 * sets it, the add and edit dialogs replace it with their result, and a delete clears it. After
 * each change, PopulateGrid reloads the whole list from RetroControlGroup.GetRetroControlGroups
 * and reselects the kept group if it is still in the list. OK and Cancel only set DialogResult and
 * close, and the caller reads the choice through ControlGroup.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DALRINOR.WinForms.Controls;
using DALRINOR.Common.Utils;
using VELVATEC.Roadsoft.Sign.PCL.OM;
using VELVATEC.Roadsoft.Shared;
namespace VELVATEC.Roadsoft.Sign
{
    internal class RetroControlGroupListForm : RSLDCBaseForm
    {
        /// <summary>
        /// The list bound to the grid is replaced, not updated, on each reload, so grid row indexes
        /// match its indexes.
        /// </summary>
        private BindingList<RetroControlGroup> _RetroControlGroups;
        /// <summary>
        /// Current choice, which may be null; the caller reads it back through ControlGroup after
        /// the dialog closes.
        /// </summary>
        private RetroControlGroup _RetroControlGroup;

        private IContainer components;
        private DataGridView _GroupDataGridView;
        private FlowLayoutPanel _FlowLayoutPanel;
        private Button _OKButton;
        private Button _CancelButton;
        private Button _EditButton;
        private Button _NewButton;
        private Button _DeleteButton;
        private DataGridViewTextBoxColumn Description;
        private DataGridViewTextBoxColumn Condition;

        public RetroControlGroupListForm()
        {
            InitializeComponent();

            _CancelButton.Image = VELVATEC.Roadsoft.Shared.Properties.Resources.cancel;
            _OKButton.Image = VELVATEC.Roadsoft.Shared.Properties.Resources.accept;
            _EditButton.Image = VELVATEC.Roadsoft.Shared.Properties.Resources.edit;
            _NewButton.Image = VELVATEC.Roadsoft.Shared.Properties.Resources.add;
            _DeleteButton.Image = VELVATEC.Roadsoft.Shared.Properties.Resources.delete;
            // With auto generation off, only the designer's Description and Condition columns
            // appear, filled through their DataPropertyName.
            _GroupDataGridView.AutoGenerateColumns = false;

            Utilities.SetDataGridViewDefaults(_GroupDataGridView);
        }

        /// <summary>
        /// The group passed here is the one highlighted when the grid is first filled at Load.
        /// </summary>
        public RetroControlGroupListForm(RetroControlGroup RetroControlGroup)
            : this()
        {
            _RetroControlGroup = RetroControlGroup;
        }

        public RetroControlGroup ControlGroup
        {
            get { return _RetroControlGroup; }
            set
            {
                // The setter only stores the value; the grid shows the change only at the next
                // PopulateGrid.
                if (_RetroControlGroup != value)
                {
                    _RetroControlGroup = value;
                }
            }
        }

        /// <summary>
        /// The grid is filled at Load rather than in the constructor, so a group set before
        /// ShowDialog is selected on first display.
        /// </summary>
        private void RetroControlGroupListForm_Load(object sender, EventArgs e)
        {
            PopulateGrid();
        }

        private void _GroupDataGridView_MouseDown(object sender, MouseEventArgs e)
        {
            try
            {
                // A click does nothing unless some row is already selected.
                if (_GroupDataGridView.SelectedRows.Count < 1)
                {
                    return;
                }

                DataGridView.HitTestInfo hitInfo = _GroupDataGridView.HitTest(e.X, e.Y);

                // RowIndex is -1 for a header or the empty area below the rows; such clicks keep
                // the old choice.
                if (hitInfo.RowIndex == -1)
                {
                    return;
                }

                _GroupDataGridView.ClearSelection();
                _GroupDataGridView.Rows[hitInfo.RowIndex].Selected = true;

                DataGridViewRow row = _GroupDataGridView.SelectedRows[0];
                // DataBoundItem is the RetroControlGroup at this row of _RetroControlGroups.
                _RetroControlGroup = (RetroControlGroup)row.DataBoundItem;
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
        }

        private void _OKButton_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.OK;
            Close();
        }

        private void _CancelButton_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }

        private void _EditButton_Click(object sender, EventArgs e)
        {
            // An ID of zero or less is treated the same as no selection.
            if (_RetroControlGroup != null && _RetroControlGroup.ID > 0)
            {
                // BeginEdit is called on the same object that is handed to the edit dialog.
                ControlGroup.BeginEdit();

                using (RetroGroupForm retroGroupForm = new RetroGroupForm(RetroGroupFormLoad.ControlEdit, ControlGroup))
                {
                    if (retroGroupForm.ShowDialog(this) == DialogResult.OK && retroGroupForm.ControlGroup != null)
                    {
                        // On OK the returned group becomes the choice and the reload highlights
                        // it; on any other result the grid is not reloaded.
                        _RetroControlGroup = retroGroupForm.ControlGroup;
                        PopulateGrid();
                    }
                }
            }
            else
            {
                MessageBox.Show(this, "Select a Control group to edit.", "Select Control Group",
                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        private void _NewButton_Click(object sender, EventArgs e)
        {
            using (RetroGroupForm retroGroupForm = new RetroGroupForm(RetroGroupFormLoad.ControlAdd))
            {
                if (retroGroupForm.ShowDialog(this) == DialogResult.OK && retroGroupForm.ControlGroup != null)
                {
                    _RetroControlGroup = retroGroupForm.ControlGroup;
                    PopulateGrid();
                }
            }
        }

        private void _DeleteButton_Click(object sender, EventArgs e)
        {
            if (_RetroControlGroup != null && _RetroControlGroup.ID > 0)
            {
                // The in-use check runs before the user is asked to confirm, so a group in use is
                // never offered for deletion.
                if (_RetroControlGroup.IsGroupUsed())
                {
                    MessageBox.Show("This Retro Control Group is currently in use and unable to be deleted.",
                                    "Delete Failed", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                else
                {
                    if (MessageBox.Show(this, "Delete the selected Retro Control Group:" + "\n" + "\n" +
                        _RetroControlGroup.Description, "Delete Control Group?", 
                        MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes)
                    {
                        // When Delete returns false, the choice and the grid stay as they were.
                        if (!_RetroControlGroup.Delete())
                        {
                            return;
                        }

                        // The choice is cleared before the reload, so PopulateGrid selects no row.
                        _RetroControlGroup = null;

                        PopulateGrid();
                    }
                }
            }
            else
            {
                MessageBox.Show(this, "Select a Control group to delete.", "Delete Control Group",
                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        private void PopulateGrid()
        {
            _RetroControlGroups = new BindingList<RetroControlGroup>(
                RetroControlGroup.GetRetroControlGroups());

            _GroupDataGridView.DataSource = _RetroControlGroups;

            if (_RetroControlGroup != null)
            {
                _GroupDataGridView.ClearSelection();

                int index = _RetroControlGroups.IndexOf(_RetroControlGroup);

                // The kept group is found in the freshly loaded list through the type's own
                // equality; a group missing from it gives -1 and nothing is selected.
                if (index < 0)
                    return;
                _GroupDataGridView.Rows[index].Selected = true;

                // The grid scrolls only when the selected row is off screen, which makes it the
                // first visible row.
                if (!_GroupDataGridView.Rows[index].Displayed)
                {
                    _GroupDataGridView.FirstDisplayedScrollingRowIndex =
                        _GroupDataGridView.Rows[index].Index;
                }
            }
        }

        protected override void Dispose(bool disposing)
        {
            // The designer container is disposed only when disposing and only if it was created.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(RetroControlGroupListForm));
            _GroupDataGridView = new DataGridView();
            _FlowLayoutPanel = new FlowLayoutPanel();
            _CancelButton = new Button();
            _OKButton = new Button();
            _EditButton = new Button();
            _NewButton = new Button();
            _DeleteButton = new Button();
            Description = new DataGridViewTextBoxColumn();
            Condition = new DataGridViewTextBoxColumn();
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
            _GroupDataGridView.Columns.AddRange(new DataGridViewColumn[] { Description, Condition });
            _GroupDataGridView.Location = new Point(3, 3);
            _GroupDataGridView.MultiSelect = false;
            _GroupDataGridView.Name = "_GroupDataGridView";
            _GroupDataGridView.ReadOnly = true;
            _GroupDataGridView.RowHeadersWidth = 21;
            _GroupDataGridView.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            _GroupDataGridView.Size = new Size(401, 402);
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
            _FlowLayoutPanel.Location = new Point(0, 408);
            _FlowLayoutPanel.Name = "_FlowLayoutPanel";
            _FlowLayoutPanel.Size = new Size(405, 32);
            _FlowLayoutPanel.TabIndex = 1;
            _FlowLayoutPanel.WrapContents = false;
            // 
            // _CancelButton
            // 
            _CancelButton.Anchor = AnchorStyles.Right;
            _CancelButton.Location = new Point(333, 3);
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
            _OKButton.Location = new Point(260, 3);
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
            _EditButton.Location = new Point(187, 3);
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
            _NewButton.Location = new Point(114, 3);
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
            _DeleteButton.Location = new Point(41, 3);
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
            // Condition
            // 
            Condition.DataPropertyName = "Condition";
            Condition.HeaderText = "Condition";
            Condition.Name = "Condition";
            Condition.ReadOnly = true;
            Condition.Width = 76;
            // 
            // RetroControlGroupListForm
            // 
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(405, 440);
            Controls.Add(_FlowLayoutPanel);
            Controls.Add(_GroupDataGridView);
            Icon = (Icon)resources.GetObject("$this.Icon");
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "RetroControlGroupListForm";
            StartPosition = FormStartPosition.CenterParent;
            Text = "RetroReflectivity Control Groups";
            Load += new EventHandler(RetroControlGroupListForm_Load);
            ((ISupportInitialize)_GroupDataGridView).EndInit();
            _FlowLayoutPanel.ResumeLayout(false);
            ResumeLayout(false);
        }
    }
}
