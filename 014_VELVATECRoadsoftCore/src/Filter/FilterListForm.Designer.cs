namespace VELVATEC.Roadsoft.Core.Filter
{
    partial class FilterListForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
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
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            this._TableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this._LabelGroup = new System.Windows.Forms.Label();
            this._GroupComboBox = new System.Windows.Forms.ComboBox();
            this._SearchTextBox = new DALRINOR.WinForms.Controls.SearchTextBox();
            this._Grid = new System.Windows.Forms.DataGridView();
            this._colFilterName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this._colGroup = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this._colShared = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this._colInUse = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this._colOwner = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this._colDateLastEdited = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this._colDateLastRun = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this._DividerPanel = new System.Windows.Forms.Panel();
            this._OKButton = new System.Windows.Forms.Button();
            this._CancelButton = new System.Windows.Forms.Button();
            this._DescriptionTextBox = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this._OwnerComboBox = new System.Windows.Forms.ComboBox();
            this._ShowUnsharedCheckbox = new System.Windows.Forms.CheckBox();
            this._TableLayoutPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._Grid)).BeginInit();
            this.SuspendLayout();
            // 
            // _TableLayoutPanel
            // 
            this._TableLayoutPanel.ColumnCount = 2;
            this._TableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this._TableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this._TableLayoutPanel.Controls.Add(this._LabelGroup, 0, 0);
            this._TableLayoutPanel.Controls.Add(this._GroupComboBox, 0, 1);
            this._TableLayoutPanel.Controls.Add(this._SearchTextBox, 0, 5);
            this._TableLayoutPanel.Controls.Add(this._Grid, 0, 6);
            this._TableLayoutPanel.Controls.Add(this._DividerPanel, 0, 8);
            this._TableLayoutPanel.Controls.Add(this._OKButton, 0, 9);
            this._TableLayoutPanel.Controls.Add(this._CancelButton, 1, 9);
            this._TableLayoutPanel.Controls.Add(this._DescriptionTextBox, 0, 7);
            this._TableLayoutPanel.Controls.Add(this.label1, 0, 2);
            this._TableLayoutPanel.Controls.Add(this._OwnerComboBox, 0, 3);
            this._TableLayoutPanel.Controls.Add(this._ShowUnsharedCheckbox, 0, 4);
            this._TableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this._TableLayoutPanel.Location = new System.Drawing.Point(0, 0);
            this._TableLayoutPanel.Name = "_TableLayoutPanel";
            this._TableLayoutPanel.RowCount = 10;
            this._TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this._TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._TableLayoutPanel.Size = new System.Drawing.Size(841, 430);
            this._TableLayoutPanel.TabIndex = 0;
            // 
            // _LabelGroup
            // 
            this._LabelGroup.AutoSize = true;
            this._LabelGroup.Location = new System.Drawing.Point(3, 0);
            this._LabelGroup.Name = "_LabelGroup";
            this._LabelGroup.Size = new System.Drawing.Size(39, 13);
            this._LabelGroup.TabIndex = 5;
            this._LabelGroup.Text = "Group:";
            // 
            // _GroupComboBox
            // 
            this._GroupComboBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._GroupComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._GroupComboBox.FormattingEnabled = true;
            this._GroupComboBox.Location = new System.Drawing.Point(3, 16);
            this._GroupComboBox.Name = "_GroupComboBox";
            this._GroupComboBox.Size = new System.Drawing.Size(759, 21);
            this._GroupComboBox.TabIndex = 6;
            this._GroupComboBox.SelectedIndexChanged += new System.EventHandler(this._GroupComboBox_SelectedIndexChanged);
            // 
            // _SearchTextBox
            // 
            this._SearchTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this._TableLayoutPanel.SetColumnSpan(this._SearchTextBox, 2);
            this._SearchTextBox.Font = new System.Drawing.Font("Segoe UI", 10F);
            this._SearchTextBox.Location = new System.Drawing.Point(3, 102);
            this._SearchTextBox.Name = "_SearchTextBox";
            this._SearchTextBox.SearchPrompt = "Search for Filter Name...";
            this._SearchTextBox.Size = new System.Drawing.Size(835, 20);
            this._SearchTextBox.TabIndex = 0;
            this._SearchTextBox.Search += new System.EventHandler(this._SearchTextBox_Search);
            // 
            // _Grid
            // 
            this._Grid.AllowUserToAddRows = false;
            this._Grid.AllowUserToDeleteRows = false;
            this._Grid.AllowUserToResizeRows = false;
            this._Grid.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.DisplayedCells;
            this._Grid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this._Grid.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this._colFilterName,
            this._colGroup,
            this._colShared,
            this._colInUse,
            this._colOwner,
            this._colDateLastEdited,
            this._colDateLastRun});
            this._TableLayoutPanel.SetColumnSpan(this._Grid, 2);
            this._Grid.Dock = System.Windows.Forms.DockStyle.Fill;
            this._Grid.EditMode = System.Windows.Forms.DataGridViewEditMode.EditProgrammatically;
            this._Grid.Location = new System.Drawing.Point(3, 128);
            this._Grid.Name = "_Grid";
            this._Grid.ReadOnly = true;
            this._Grid.RowHeadersVisible = false;
            this._Grid.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this._Grid.Size = new System.Drawing.Size(835, 204);
            this._Grid.TabIndex = 1;
            this._Grid.SelectionChanged += new System.EventHandler(this._Grid_SelectionChanged);
            this._Grid.DoubleClick += new System.EventHandler(this._OKButton_Click);
            // 
            // _colFilterName
            // 
            this._colFilterName.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this._colFilterName.DataPropertyName = "Name";
            this._colFilterName.HeaderText = "Name";
            this._colFilterName.Name = "_colFilterName";
            this._colFilterName.ReadOnly = true;
            // 
            // _colGroup
            // 
            this._colGroup.DataPropertyName = "Group";
            this._colGroup.HeaderText = "Group";
            this._colGroup.Name = "_colGroup";
            this._colGroup.ReadOnly = true;
            this._colGroup.Width = 61;
            // 
            // _colShared
            // 
            this._colShared.DataPropertyName = "Shared";
            this._colShared.HeaderText = "Shared";
            this._colShared.Name = "_colShared";
            this._colShared.ReadOnly = true;
            this._colShared.Width = 47;
            // 
            // _colInUse
            // 
            this._colInUse.DataPropertyName = "InUse";
            this._colInUse.HeaderText = "In Use";
            this._colInUse.Name = "_colInUse";
            this._colInUse.ReadOnly = true;
            this._colInUse.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this._colInUse.ToolTipText = "Whether the filter is being used by another filter or strategy/plan.";
            this._colInUse.Width = 44;
            // 
            // _colOwner
            // 
            this._colOwner.DataPropertyName = "UserName";
            this._colOwner.HeaderText = "Owner";
            this._colOwner.Name = "_colOwner";
            this._colOwner.ReadOnly = true;
            this._colOwner.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this._colOwner.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this._colOwner.Width = 44;
            // 
            // _colDateLastEdited
            // 
            this._colDateLastEdited.DataPropertyName = "DateLastEdited";
            dataGridViewCellStyle1.Format = "d";
            this._colDateLastEdited.DefaultCellStyle = dataGridViewCellStyle1;
            this._colDateLastEdited.HeaderText = "Last Edited";
            this._colDateLastEdited.Name = "_colDateLastEdited";
            this._colDateLastEdited.ReadOnly = true;
            this._colDateLastEdited.Width = 85;
            // 
            // _colDateLastRun
            // 
            this._colDateLastRun.DataPropertyName = "DateLastRun";
            dataGridViewCellStyle2.Format = "d";
            dataGridViewCellStyle2.NullValue = null;
            this._colDateLastRun.DefaultCellStyle = dataGridViewCellStyle2;
            this._colDateLastRun.HeaderText = "Last Run";
            this._colDateLastRun.Name = "_colDateLastRun";
            this._colDateLastRun.ReadOnly = true;
            this._colDateLastRun.Width = 75;
            // 
            // _DividerPanel
            // 
            this._DividerPanel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this._DividerPanel.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this._TableLayoutPanel.SetColumnSpan(this._DividerPanel, 2);
            this._DividerPanel.Location = new System.Drawing.Point(3, 390);
            this._DividerPanel.Name = "_DividerPanel";
            this._DividerPanel.Size = new System.Drawing.Size(835, 4);
            this._DividerPanel.TabIndex = 2;
            // 
            // _OKButton
            // 
            this._OKButton.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this._OKButton.Location = new System.Drawing.Point(692, 400);
            this._OKButton.Name = "_OKButton";
            this._OKButton.Padding = new System.Windows.Forms.Padding(2);
            this._OKButton.Size = new System.Drawing.Size(70, 27);
            this._OKButton.TabIndex = 3;
            this._OKButton.Text = "OK";
            this._OKButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this._OKButton.UseVisualStyleBackColor = true;
            this._OKButton.Click += new System.EventHandler(this._OKButton_Click);
            // 
            // _CancelButton
            // 
            this._CancelButton.AutoSize = true;
            this._CancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this._CancelButton.Location = new System.Drawing.Point(768, 400);
            this._CancelButton.Name = "_CancelButton";
            this._CancelButton.Padding = new System.Windows.Forms.Padding(2);
            this._CancelButton.Size = new System.Drawing.Size(70, 27);
            this._CancelButton.TabIndex = 4;
            this._CancelButton.Text = "&Cancel";
            this._CancelButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this._CancelButton.UseVisualStyleBackColor = true;
            // 
            // _DescriptionTextBox
            // 
            this._DescriptionTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this._DescriptionTextBox.BackColor = System.Drawing.SystemColors.Info;
            this._TableLayoutPanel.SetColumnSpan(this._DescriptionTextBox, 2);
            this._DescriptionTextBox.Location = new System.Drawing.Point(3, 338);
            this._DescriptionTextBox.Multiline = true;
            this._DescriptionTextBox.Name = "_DescriptionTextBox";
            this._DescriptionTextBox.ReadOnly = true;
            this._DescriptionTextBox.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this._DescriptionTextBox.Size = new System.Drawing.Size(835, 46);
            this._DescriptionTextBox.TabIndex = 7;
            this._DescriptionTextBox.TabStop = false;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(3, 40);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(41, 13);
            this.label1.TabIndex = 8;
            this.label1.Text = "Owner:";
            // 
            // _OwnerComboBox
            // 
            this._OwnerComboBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._OwnerComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._OwnerComboBox.FormattingEnabled = true;
            this._OwnerComboBox.Location = new System.Drawing.Point(3, 55);
            this._OwnerComboBox.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this._OwnerComboBox.Name = "_OwnerComboBox";
            this._OwnerComboBox.Size = new System.Drawing.Size(759, 21);
            this._OwnerComboBox.TabIndex = 9;
            this._OwnerComboBox.SelectedIndexChanged += new System.EventHandler(this._OwnerComboBox_SelectedIndexChanged);
            // 
            // _ShowUnsharedCheckbox
            // 
            this._ShowUnsharedCheckbox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this._ShowUnsharedCheckbox.AutoSize = true;
            this._ShowUnsharedCheckbox.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this._ShowUnsharedCheckbox.Location = new System.Drawing.Point(630, 80);
            this._ShowUnsharedCheckbox.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this._ShowUnsharedCheckbox.Name = "_ShowUnsharedCheckbox";
            this._ShowUnsharedCheckbox.Size = new System.Drawing.Size(132, 17);
            this._ShowUnsharedCheckbox.TabIndex = 10;
            this._ShowUnsharedCheckbox.Text = "Show Unshared Filters";
            this._ShowUnsharedCheckbox.UseVisualStyleBackColor = true;
            this._ShowUnsharedCheckbox.CheckedChanged += new System.EventHandler(this._ShowUnsharedCheckbox_CheckedChanged);
            // 
            // FilterListForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this._CancelButton;
            this.ClientSize = new System.Drawing.Size(841, 430);
            this.Controls.Add(this._TableLayoutPanel);
            this.Icon = global::VELVATEC.Roadsoft.Core.Properties.Resources.filter_icon;
            this.MinimizeBox = false;
            this.Name = "FilterListForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Load Saved Filter";
            this.Load += new System.EventHandler(this.Form_Load);
            this._TableLayoutPanel.ResumeLayout(false);
            this._TableLayoutPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._Grid)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        protected System.Windows.Forms.TableLayoutPanel _TableLayoutPanel;
        private DALRINOR.WinForms.Controls.SearchTextBox _SearchTextBox;
        private System.Windows.Forms.Panel _DividerPanel;
        protected System.Windows.Forms.Button _OKButton;
        protected System.Windows.Forms.Button _CancelButton;
        protected System.Windows.Forms.Label _LabelGroup;
        private System.Windows.Forms.ComboBox _GroupComboBox;
        protected System.Windows.Forms.TextBox _DescriptionTextBox;
        private System.Windows.Forms.DataGridView _Grid;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ComboBox _OwnerComboBox;
        private System.Windows.Forms.CheckBox _ShowUnsharedCheckbox;
        private System.Windows.Forms.DataGridViewTextBoxColumn _colFilterName;
        private System.Windows.Forms.DataGridViewTextBoxColumn _colGroup;
        private System.Windows.Forms.DataGridViewCheckBoxColumn _colShared;
        private System.Windows.Forms.DataGridViewCheckBoxColumn _colInUse;
        private System.Windows.Forms.DataGridViewTextBoxColumn _colOwner;
        private System.Windows.Forms.DataGridViewTextBoxColumn _colDateLastEdited;
        private System.Windows.Forms.DataGridViewTextBoxColumn _colDateLastRun;
    }
}
