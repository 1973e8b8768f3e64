using DALRINOR.WinForms.Controls;

namespace VELVATEC.Roadsoft.Road {
    partial class PRAliasForm {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing) {
            if (disposing && (this.components != null)) {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PRAliasForm));
            this._TableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this._LabelSelectedAlias = new System.Windows.Forms.Label();
            this._SelectedAliasTextBox = new System.Windows.Forms.TextBox();
            this._AliasGrid = new System.Windows.Forms.DataGridView();
            this.AliasColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this._TableLayoutPanelOutline = new System.Windows.Forms.TableLayoutPanel();
            this._LabelAddEditAlias = new System.Windows.Forms.Label();
            this._TableLayoutPanelEdit = new System.Windows.Forms.TableLayoutPanel();
            this._SaveEditsButton = new System.Windows.Forms.Button();
            this._LabelPrefix = new System.Windows.Forms.Label();
            this._CancelEditsButton = new System.Windows.Forms.Button();
            this._LabelName = new System.Windows.Forms.Label();
            this._LabelType = new System.Windows.Forms.Label();
            this._LabelSuffix = new System.Windows.Forms.Label();
            this._EditPrefixComboBox = new System.Windows.Forms.ComboBox();
            this._EditNameTextBox = new System.Windows.Forms.TextBox();
            this._EditTypeTextBox = new System.Windows.Forms.TextBox();
            this._EditSuffixComboBox = new System.Windows.Forms.ComboBox();
            this._CancelButton = new System.Windows.Forms.Button();
            this._SaveButton = new System.Windows.Forms.Button();
            this._SignEditButtonsTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this._AddButton = new System.Windows.Forms.Button();
            this._ToolTip = new System.Windows.Forms.ToolTip(this.components);
            this._TableLayoutPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._AliasGrid)).BeginInit();
            this._TableLayoutPanelOutline.SuspendLayout();
            this._TableLayoutPanelEdit.SuspendLayout();
            this._SignEditButtonsTableLayoutPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // _TableLayoutPanel
            // 
            this._TableLayoutPanel.AutoSize = true;
            this._TableLayoutPanel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._TableLayoutPanel.ColumnCount = 4;
            this._TableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this._TableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this._TableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this._TableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this._TableLayoutPanel.Controls.Add(this._LabelSelectedAlias, 0, 0);
            this._TableLayoutPanel.Controls.Add(this._SelectedAliasTextBox, 0, 1);
            this._TableLayoutPanel.Controls.Add(this._AliasGrid, 0, 2);
            this._TableLayoutPanel.Controls.Add(this._TableLayoutPanelOutline, 0, 5);
            this._TableLayoutPanel.Controls.Add(this._CancelButton, 2, 6);
            this._TableLayoutPanel.Controls.Add(this._SaveButton, 1, 6);
            this._TableLayoutPanel.Controls.Add(this._SignEditButtonsTableLayoutPanel, 3, 2);
            this._TableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this._TableLayoutPanel.Location = new System.Drawing.Point(0, 0);
            this._TableLayoutPanel.Name = "_TableLayoutPanel";
            this._TableLayoutPanel.RowCount = 7;
            this._TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this._TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._TableLayoutPanel.Size = new System.Drawing.Size(455, 396);
            this._TableLayoutPanel.TabIndex = 0;
            // 
            // _LabelSelectedAlias
            // 
            this._LabelSelectedAlias.AutoSize = true;
            this._LabelSelectedAlias.Location = new System.Drawing.Point(3, 0);
            this._LabelSelectedAlias.Name = "_LabelSelectedAlias";
            this._LabelSelectedAlias.Size = new System.Drawing.Size(171, 13);
            this._LabelSelectedAlias.TabIndex = 0;
            this._LabelSelectedAlias.Text = "Default Alias (click row to change):";
            // 
            // _SelectedAliasTextBox
            // 
            this._SelectedAliasTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this._TableLayoutPanel.SetColumnSpan(this._SelectedAliasTextBox, 3);
            this._SelectedAliasTextBox.Location = new System.Drawing.Point(3, 16);
            this._SelectedAliasTextBox.Name = "_SelectedAliasTextBox";
            this._SelectedAliasTextBox.ReadOnly = true;
            this._SelectedAliasTextBox.Size = new System.Drawing.Size(409, 20);
            this._SelectedAliasTextBox.TabIndex = 1;
            this._SelectedAliasTextBox.TabStop = false;
            // 
            // _AliasGrid
            // 
            this._AliasGrid.AllowUserToAddRows = false;
            this._AliasGrid.AllowUserToDeleteRows = false;
            this._AliasGrid.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.AllCells;
            this._AliasGrid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this._AliasGrid.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.AliasColumn});
            this._TableLayoutPanel.SetColumnSpan(this._AliasGrid, 3);
            this._AliasGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this._AliasGrid.EditMode = System.Windows.Forms.DataGridViewEditMode.EditProgrammatically;
            this._AliasGrid.Location = new System.Drawing.Point(3, 42);
            this._AliasGrid.MultiSelect = false;
            this._AliasGrid.Name = "_AliasGrid";
            this._AliasGrid.ReadOnly = true;
            this._AliasGrid.RowHeadersVisible = false;
            this._TableLayoutPanel.SetRowSpan(this._AliasGrid, 3);
            this._AliasGrid.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this._AliasGrid.Size = new System.Drawing.Size(409, 150);
            this._AliasGrid.TabIndex = 2;
            this._ToolTip.SetToolTip(this._AliasGrid, "The highlighted row will be the default alias for the PR.");
            this._AliasGrid.Click += new System.EventHandler(this._AliasGrid_Click);
            // 
            // AliasColumn
            // 
            this.AliasColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.AliasColumn.DataPropertyName = "FullName";
            this.AliasColumn.HeaderText = "Alias";
            this.AliasColumn.Name = "AliasColumn";
            this.AliasColumn.ReadOnly = true;
            // 
            // _TableLayoutPanelOutline
            // 
            this._TableLayoutPanelOutline.AutoSize = true;
            this._TableLayoutPanelOutline.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._TableLayoutPanelOutline.BackColor = System.Drawing.SystemColors.ActiveCaption;
            this._TableLayoutPanelOutline.ColumnCount = 1;
            this._TableLayoutPanel.SetColumnSpan(this._TableLayoutPanelOutline, 3);
            this._TableLayoutPanelOutline.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this._TableLayoutPanelOutline.Controls.Add(this._LabelAddEditAlias, 0, 0);
            this._TableLayoutPanelOutline.Controls.Add(this._TableLayoutPanelEdit, 0, 1);
            this._TableLayoutPanelOutline.Dock = System.Windows.Forms.DockStyle.Fill;
            this._TableLayoutPanelOutline.Location = new System.Drawing.Point(3, 198);
            this._TableLayoutPanelOutline.Name = "_TableLayoutPanelOutline";
            this._TableLayoutPanelOutline.RowCount = 2;
            this._TableLayoutPanelOutline.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._TableLayoutPanelOutline.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 90.43062F));
            this._TableLayoutPanelOutline.Size = new System.Drawing.Size(409, 160);
            this._TableLayoutPanelOutline.TabIndex = 8;
            this._TableLayoutPanelOutline.Visible = false;
            // 
            // _LabelAddEditAlias
            // 
            this._LabelAddEditAlias.AutoSize = true;
            this._LabelAddEditAlias.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._LabelAddEditAlias.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this._LabelAddEditAlias.Location = new System.Drawing.Point(3, 0);
            this._LabelAddEditAlias.Name = "_LabelAddEditAlias";
            this._LabelAddEditAlias.Size = new System.Drawing.Size(92, 13);
            this._LabelAddEditAlias.TabIndex = 0;
            this._LabelAddEditAlias.Text = "Add/Edit Alias:";
            // 
            // _TableLayoutPanelEdit
            // 
            this._TableLayoutPanelEdit.AutoSize = true;
            this._TableLayoutPanelEdit.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._TableLayoutPanelEdit.BackColor = System.Drawing.SystemColors.Control;
            this._TableLayoutPanelEdit.ColumnCount = 4;
            this._TableLayoutPanelEdit.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this._TableLayoutPanelEdit.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this._TableLayoutPanelEdit.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this._TableLayoutPanelEdit.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this._TableLayoutPanelEdit.Controls.Add(this._SaveEditsButton, 1, 4);
            this._TableLayoutPanelEdit.Controls.Add(this._LabelPrefix, 0, 0);
            this._TableLayoutPanelEdit.Controls.Add(this._CancelEditsButton, 2, 4);
            this._TableLayoutPanelEdit.Controls.Add(this._LabelName, 0, 1);
            this._TableLayoutPanelEdit.Controls.Add(this._LabelType, 0, 2);
            this._TableLayoutPanelEdit.Controls.Add(this._LabelSuffix, 0, 3);
            this._TableLayoutPanelEdit.Controls.Add(this._EditPrefixComboBox, 1, 0);
            this._TableLayoutPanelEdit.Controls.Add(this._EditNameTextBox, 1, 1);
            this._TableLayoutPanelEdit.Controls.Add(this._EditTypeTextBox, 1, 2);
            this._TableLayoutPanelEdit.Controls.Add(this._EditSuffixComboBox, 1, 3);
            this._TableLayoutPanelEdit.Dock = System.Windows.Forms.DockStyle.Fill;
            this._TableLayoutPanelEdit.Location = new System.Drawing.Point(3, 16);
            this._TableLayoutPanelEdit.Name = "_TableLayoutPanelEdit";
            this._TableLayoutPanelEdit.RowCount = 5;
            this._TableLayoutPanelEdit.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._TableLayoutPanelEdit.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._TableLayoutPanelEdit.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._TableLayoutPanelEdit.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._TableLayoutPanelEdit.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this._TableLayoutPanelEdit.Size = new System.Drawing.Size(403, 141);
            this._TableLayoutPanelEdit.TabIndex = 1;
            // 
            // _SaveEditsButton
            // 
            this._SaveEditsButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this._SaveEditsButton.Location = new System.Drawing.Point(249, 109);
            this._SaveEditsButton.Name = "_SaveEditsButton";
            this._SaveEditsButton.Padding = new System.Windows.Forms.Padding(3);
            this._SaveEditsButton.Size = new System.Drawing.Size(72, 28);
            this._SaveEditsButton.TabIndex = 4;
            this._SaveEditsButton.Text = "Save";
            this._SaveEditsButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this._SaveEditsButton.UseVisualStyleBackColor = true;
            this._SaveEditsButton.Click += new System.EventHandler(this._SaveEditsButton_Click);
            // 
            // _LabelPrefix
            // 
            this._LabelPrefix.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this._LabelPrefix.AutoSize = true;
            this._LabelPrefix.Location = new System.Drawing.Point(5, 7);
            this._LabelPrefix.Name = "_LabelPrefix";
            this._LabelPrefix.Size = new System.Drawing.Size(36, 13);
            this._LabelPrefix.TabIndex = 0;
            this._LabelPrefix.Text = "Prefix:";
            // 
            // _CancelEditsButton
            // 
            this._CancelEditsButton.Location = new System.Drawing.Point(327, 109);
            this._CancelEditsButton.Name = "_CancelEditsButton";
            this._CancelEditsButton.Padding = new System.Windows.Forms.Padding(3);
            this._CancelEditsButton.Size = new System.Drawing.Size(72, 29);
            this._CancelEditsButton.TabIndex = 5;
            this._CancelEditsButton.Text = "Cancel";
            this._CancelEditsButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this._CancelEditsButton.UseVisualStyleBackColor = true;
            this._CancelEditsButton.Click += new System.EventHandler(this._CancelEditsButton_Click);
            // 
            // _LabelName
            // 
            this._LabelName.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this._LabelName.AutoSize = true;
            this._LabelName.Location = new System.Drawing.Point(3, 33);
            this._LabelName.Name = "_LabelName";
            this._LabelName.Size = new System.Drawing.Size(38, 13);
            this._LabelName.TabIndex = 1;
            this._LabelName.Text = "Name:";
            // 
            // _LabelType
            // 
            this._LabelType.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this._LabelType.AutoSize = true;
            this._LabelType.Location = new System.Drawing.Point(7, 59);
            this._LabelType.Name = "_LabelType";
            this._LabelType.Size = new System.Drawing.Size(34, 13);
            this._LabelType.TabIndex = 2;
            this._LabelType.Text = "Type:";
            // 
            // _LabelSuffix
            // 
            this._LabelSuffix.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this._LabelSuffix.AutoSize = true;
            this._LabelSuffix.Location = new System.Drawing.Point(5, 86);
            this._LabelSuffix.Name = "_LabelSuffix";
            this._LabelSuffix.Size = new System.Drawing.Size(36, 13);
            this._LabelSuffix.TabIndex = 3;
            this._LabelSuffix.Text = "Suffix:";
            // 
            // _EditPrefixComboBox
            // 
            this._EditPrefixComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._EditPrefixComboBox.FormattingEnabled = true;
            this._EditPrefixComboBox.Location = new System.Drawing.Point(47, 3);
            this._EditPrefixComboBox.Name = "_EditPrefixComboBox";
            this._EditPrefixComboBox.Size = new System.Drawing.Size(45, 21);
            this._EditPrefixComboBox.TabIndex = 0;
            // 
            // _EditNameTextBox
            // 
            this._EditNameTextBox.Location = new System.Drawing.Point(47, 30);
            this._EditNameTextBox.MaxLength = 30;
            this._EditNameTextBox.Name = "_EditNameTextBox";
            this._EditNameTextBox.Size = new System.Drawing.Size(274, 20);
            this._EditNameTextBox.TabIndex = 1;
            // 
            // _EditTypeTextBox
            // 
            this._EditTypeTextBox.Location = new System.Drawing.Point(47, 56);
            this._EditTypeTextBox.MaxLength = 4;
            this._EditTypeTextBox.Name = "_EditTypeTextBox";
            this._EditTypeTextBox.Size = new System.Drawing.Size(71, 20);
            this._EditTypeTextBox.TabIndex = 2;
            this._ToolTip.SetToolTip(this._EditTypeTextBox, "i.e. St, Ln, Ave, etc.");
            // 
            // _EditSuffixComboBox
            // 
            this._EditSuffixComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._EditSuffixComboBox.FormattingEnabled = true;
            this._EditSuffixComboBox.Location = new System.Drawing.Point(47, 82);
            this._EditSuffixComboBox.Name = "_EditSuffixComboBox";
            this._EditSuffixComboBox.Size = new System.Drawing.Size(45, 21);
            this._EditSuffixComboBox.TabIndex = 3;
            // 
            // _CancelButton
            // 
            this._CancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this._CancelButton.Location = new System.Drawing.Point(340, 364);
            this._CancelButton.Name = "_CancelButton";
            this._CancelButton.Padding = new System.Windows.Forms.Padding(3);
            this._CancelButton.Size = new System.Drawing.Size(72, 29);
            this._CancelButton.TabIndex = 7;
            this._CancelButton.Text = "Cancel";
            this._CancelButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this._CancelButton.UseVisualStyleBackColor = true;
            // 
            // _SaveButton
            // 
            this._SaveButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this._SaveButton.Location = new System.Drawing.Point(262, 364);
            this._SaveButton.Name = "_SaveButton";
            this._SaveButton.Padding = new System.Windows.Forms.Padding(3);
            this._SaveButton.Size = new System.Drawing.Size(72, 29);
            this._SaveButton.TabIndex = 6;
            this._SaveButton.Text = "Save";
            this._SaveButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this._SaveButton.UseVisualStyleBackColor = true;
            this._SaveButton.Click += new System.EventHandler(this._SaveButton_Click);
            // 
            // _SignEditButtonsTableLayoutPanel
            // 
            this._SignEditButtonsTableLayoutPanel.AutoSize = true;
            this._SignEditButtonsTableLayoutPanel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._SignEditButtonsTableLayoutPanel.ColumnCount = 1;
            this._SignEditButtonsTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this._SignEditButtonsTableLayoutPanel.Controls.Add(this._AddButton, 0, 0);
            this._SignEditButtonsTableLayoutPanel.Location = new System.Drawing.Point(418, 42);
            this._SignEditButtonsTableLayoutPanel.Name = "_SignEditButtonsTableLayoutPanel";
            this._SignEditButtonsTableLayoutPanel.RowCount = 3;
            this._SignEditButtonsTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._SignEditButtonsTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._SignEditButtonsTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._SignEditButtonsTableLayoutPanel.Size = new System.Drawing.Size(34, 34);
            this._SignEditButtonsTableLayoutPanel.TabIndex = 42;
            // 
            // _AddButton
            // 
            this._AddButton.Anchor = System.Windows.Forms.AnchorStyles.None;
            this._AddButton.AutoSize = true;
            this._AddButton.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._AddButton.Location = new System.Drawing.Point(3, 3);
            this._AddButton.Name = "_AddButton";
            this._AddButton.Padding = new System.Windows.Forms.Padding(3);
            this._AddButton.Size = new System.Drawing.Size(28, 28);
            this._AddButton.TabIndex = 31;
            this._AddButton.UseVisualStyleBackColor = true;
            this._AddButton.Click += new System.EventHandler(this._AddButton_Click);
            // 
            // PRAliasForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.CancelButton = this._CancelButton;
            this.ClientSize = new System.Drawing.Size(455, 396);
            this.Controls.Add(this._TableLayoutPanel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = global::VELVATEC.Roadsoft.Road.Properties.Resources.segmentName_icon;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "PRAliasForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Change PR Alias";
            this.Load += new System.EventHandler(this.Form_Load);
            this._TableLayoutPanel.ResumeLayout(false);
            this._TableLayoutPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._AliasGrid)).EndInit();
            this._TableLayoutPanelOutline.ResumeLayout(false);
            this._TableLayoutPanelOutline.PerformLayout();
            this._TableLayoutPanelEdit.ResumeLayout(false);
            this._TableLayoutPanelEdit.PerformLayout();
            this._SignEditButtonsTableLayoutPanel.ResumeLayout(false);
            this._SignEditButtonsTableLayoutPanel.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.TableLayoutPanel _TableLayoutPanel;
        private System.Windows.Forms.Label _LabelSelectedAlias;
        private System.Windows.Forms.TextBox _SelectedAliasTextBox;
        private System.Windows.Forms.DataGridView _AliasGrid;
        private System.Windows.Forms.Button _SaveButton;
        private System.Windows.Forms.Button _CancelButton;
        private System.Windows.Forms.TableLayoutPanel _TableLayoutPanelOutline;
        private System.Windows.Forms.Label _LabelAddEditAlias;
        private System.Windows.Forms.TableLayoutPanel _TableLayoutPanelEdit;
        private System.Windows.Forms.Label _LabelPrefix;
        private System.Windows.Forms.Label _LabelName;
        private System.Windows.Forms.Label _LabelType;
        private System.Windows.Forms.Label _LabelSuffix;
        private System.Windows.Forms.ComboBox _EditPrefixComboBox;
        private System.Windows.Forms.TextBox _EditNameTextBox;
        private System.Windows.Forms.TextBox _EditTypeTextBox;
        private System.Windows.Forms.ComboBox _EditSuffixComboBox;
        private System.Windows.Forms.Button _SaveEditsButton;
        private System.Windows.Forms.Button _CancelEditsButton;
        private System.Windows.Forms.ToolTip _ToolTip;
        private System.Windows.Forms.DataGridViewTextBoxColumn AliasColumn;
        private System.Windows.Forms.TableLayoutPanel _SignEditButtonsTableLayoutPanel;
        private System.Windows.Forms.Button _AddButton;
    }
}
