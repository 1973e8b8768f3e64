namespace VELVATEC.Roadsoft.Core.Filter
{
    partial class FilterFieldExclusionForm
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
            this.components = new System.ComponentModel.Container();
            this._TableLayoutPanelMain = new System.Windows.Forms.TableLayoutPanel();
            this._TabControl = new System.Windows.Forms.TabControl();
            this._TabPageFields = new System.Windows.Forms.TabPage();
            this._TableLayoutPanelFields = new System.Windows.Forms.TableLayoutPanel();
            this._GridExcluded = new System.Windows.Forms.DataGridView();
            this.dataGridViewTextBoxColumn1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this._GridIncluded = new System.Windows.Forms.DataGridView();
            this._ColField = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this._ColGroup = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this._LabelIncludedFields = new System.Windows.Forms.Label();
            this._LabelExcludedFields = new System.Windows.Forms.Label();
            this._AddFieldButton = new System.Windows.Forms.Button();
            this._RemoveFieldButton = new System.Windows.Forms.Button();
            this._TabPageGroups = new System.Windows.Forms.TabPage();
            this._TableLayoutPanelGroups = new System.Windows.Forms.TableLayoutPanel();
            this._LabelIncludedGroups = new System.Windows.Forms.Label();
            this._LabelExcludedGroups = new System.Windows.Forms.Label();
            this._ListBoxIncluded = new System.Windows.Forms.ListBox();
            this._ListBoxExcluded = new System.Windows.Forms.ListBox();
            this._AddGroupButton = new System.Windows.Forms.Button();
            this._RemoveGroupButton = new System.Windows.Forms.Button();
            this._ApplyButton = new System.Windows.Forms.Button();
            this._CancelButton = new System.Windows.Forms.Button();
            this._c1SuperTooltip = new C1.Win.C1SuperTooltip.C1SuperTooltip(this.components);
            this._TableLayoutPanelMain.SuspendLayout();
            this._TabControl.SuspendLayout();
            this._TabPageFields.SuspendLayout();
            this._TableLayoutPanelFields.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._GridExcluded)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._GridIncluded)).BeginInit();
            this._TabPageGroups.SuspendLayout();
            this._TableLayoutPanelGroups.SuspendLayout();
            this.SuspendLayout();
            // 
            // _TableLayoutPanelMain
            // 
            this._TableLayoutPanelMain.ColumnCount = 2;
            this._TableLayoutPanelMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this._TableLayoutPanelMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this._TableLayoutPanelMain.Controls.Add(this._TabControl, 0, 0);
            this._TableLayoutPanelMain.Controls.Add(this._ApplyButton, 0, 1);
            this._TableLayoutPanelMain.Controls.Add(this._CancelButton, 1, 1);
            this._TableLayoutPanelMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this._TableLayoutPanelMain.Location = new System.Drawing.Point(0, 0);
            this._TableLayoutPanelMain.Name = "_TableLayoutPanelMain";
            this._TableLayoutPanelMain.RowCount = 2;
            this._TableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this._TableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._TableLayoutPanelMain.Size = new System.Drawing.Size(753, 381);
            this._TableLayoutPanelMain.TabIndex = 0;
            // 
            // _TabControl
            // 
            this._TableLayoutPanelMain.SetColumnSpan(this._TabControl, 2);
            this._TabControl.Controls.Add(this._TabPageFields);
            this._TabControl.Controls.Add(this._TabPageGroups);
            this._TabControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this._TabControl.Location = new System.Drawing.Point(3, 3);
            this._TabControl.Name = "_TabControl";
            this._TabControl.SelectedIndex = 0;
            this._TabControl.Size = new System.Drawing.Size(747, 342);
            this._TabControl.TabIndex = 0;
            // 
            // _TabPageFields
            // 
            this._TabPageFields.BackColor = System.Drawing.SystemColors.Control;
            this._TabPageFields.Controls.Add(this._TableLayoutPanelFields);
            this._TabPageFields.Location = new System.Drawing.Point(4, 22);
            this._TabPageFields.Name = "_TabPageFields";
            this._TabPageFields.Padding = new System.Windows.Forms.Padding(3);
            this._TabPageFields.Size = new System.Drawing.Size(739, 316);
            this._TabPageFields.TabIndex = 0;
            this._TabPageFields.Text = "Limit Fields";
            this._c1SuperTooltip.SetToolTip(this._TabPageFields, "Exclude filter fields from the list.");
            // 
            // _TableLayoutPanelFields
            // 
            this._TableLayoutPanelFields.ColumnCount = 3;
            this._TableLayoutPanelFields.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this._TableLayoutPanelFields.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this._TableLayoutPanelFields.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this._TableLayoutPanelFields.Controls.Add(this._GridExcluded, 2, 1);
            this._TableLayoutPanelFields.Controls.Add(this._GridIncluded, 0, 1);
            this._TableLayoutPanelFields.Controls.Add(this._LabelIncludedFields, 0, 0);
            this._TableLayoutPanelFields.Controls.Add(this._LabelExcludedFields, 2, 0);
            this._TableLayoutPanelFields.Controls.Add(this._AddFieldButton, 1, 1);
            this._TableLayoutPanelFields.Controls.Add(this._RemoveFieldButton, 1, 2);
            this._TableLayoutPanelFields.Dock = System.Windows.Forms.DockStyle.Fill;
            this._TableLayoutPanelFields.Location = new System.Drawing.Point(3, 3);
            this._TableLayoutPanelFields.Name = "_TableLayoutPanelFields";
            this._TableLayoutPanelFields.RowCount = 4;
            this._TableLayoutPanelFields.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._TableLayoutPanelFields.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._TableLayoutPanelFields.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._TableLayoutPanelFields.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this._TableLayoutPanelFields.Size = new System.Drawing.Size(733, 310);
            this._TableLayoutPanelFields.TabIndex = 0;
            // 
            // _GridExcluded
            // 
            this._GridExcluded.AllowUserToAddRows = false;
            this._GridExcluded.AllowUserToDeleteRows = false;
            this._GridExcluded.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.DisplayedCells;
            this._GridExcluded.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this._GridExcluded.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.dataGridViewTextBoxColumn1,
            this.dataGridViewTextBoxColumn2});
            this._GridExcluded.Dock = System.Windows.Forms.DockStyle.Fill;
            this._GridExcluded.GridColor = System.Drawing.SystemColors.ControlLight;
            this._GridExcluded.Location = new System.Drawing.Point(384, 16);
            this._GridExcluded.Name = "_GridExcluded";
            this._GridExcluded.ReadOnly = true;
            this._GridExcluded.RowHeadersVisible = false;
            this._GridExcluded.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.AutoSizeToFirstHeader;
            this._TableLayoutPanelFields.SetRowSpan(this._GridExcluded, 3);
            this._GridExcluded.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this._GridExcluded.Size = new System.Drawing.Size(346, 291);
            this._GridExcluded.TabIndex = 12;
            this._GridExcluded.DoubleClick += new System.EventHandler(this._RemoveFieldButton_Click);
            // 
            // dataGridViewTextBoxColumn1
            // 
            this.dataGridViewTextBoxColumn1.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.dataGridViewTextBoxColumn1.DataPropertyName = "Description";
            this.dataGridViewTextBoxColumn1.HeaderText = "Field";
            this.dataGridViewTextBoxColumn1.Name = "dataGridViewTextBoxColumn1";
            this.dataGridViewTextBoxColumn1.ReadOnly = true;
            // 
            // dataGridViewTextBoxColumn2
            // 
            this.dataGridViewTextBoxColumn2.DataPropertyName = "DisplayGroup";
            this.dataGridViewTextBoxColumn2.HeaderText = "Group";
            this.dataGridViewTextBoxColumn2.Name = "dataGridViewTextBoxColumn2";
            this.dataGridViewTextBoxColumn2.ReadOnly = true;
            this.dataGridViewTextBoxColumn2.Width = 61;
            // 
            // _GridIncluded
            // 
            this._GridIncluded.AllowUserToAddRows = false;
            this._GridIncluded.AllowUserToDeleteRows = false;
            this._GridIncluded.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.DisplayedCells;
            this._GridIncluded.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this._GridIncluded.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this._ColField,
            this._ColGroup});
            this._GridIncluded.Dock = System.Windows.Forms.DockStyle.Fill;
            this._GridIncluded.GridColor = System.Drawing.SystemColors.ControlLight;
            this._GridIncluded.Location = new System.Drawing.Point(3, 16);
            this._GridIncluded.Name = "_GridIncluded";
            this._GridIncluded.ReadOnly = true;
            this._GridIncluded.RowHeadersVisible = false;
            this._GridIncluded.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.AutoSizeToFirstHeader;
            this._TableLayoutPanelFields.SetRowSpan(this._GridIncluded, 3);
            this._GridIncluded.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this._GridIncluded.Size = new System.Drawing.Size(345, 291);
            this._GridIncluded.TabIndex = 11;
            this._GridIncluded.DoubleClick += new System.EventHandler(this._AddFieldButton_Click);
            // 
            // _ColField
            // 
            this._ColField.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this._ColField.DataPropertyName = "Description";
            this._ColField.HeaderText = "Field";
            this._ColField.Name = "_ColField";
            this._ColField.ReadOnly = true;
            // 
            // _ColGroup
            // 
            this._ColGroup.DataPropertyName = "DisplayGroup";
            this._ColGroup.HeaderText = "Group";
            this._ColGroup.Name = "_ColGroup";
            this._ColGroup.ReadOnly = true;
            this._ColGroup.Width = 61;
            // 
            // _LabelIncludedFields
            // 
            this._LabelIncludedFields.AutoSize = true;
            this._LabelIncludedFields.Location = new System.Drawing.Point(3, 0);
            this._LabelIncludedFields.Name = "_LabelIncludedFields";
            this._LabelIncludedFields.Size = new System.Drawing.Size(81, 13);
            this._LabelIncludedFields.TabIndex = 0;
            this._LabelIncludedFields.Text = "Included Fields:";
            // 
            // _LabelExcludedFields
            // 
            this._LabelExcludedFields.AutoSize = true;
            this._LabelExcludedFields.Location = new System.Drawing.Point(384, 0);
            this._LabelExcludedFields.Name = "_LabelExcludedFields";
            this._LabelExcludedFields.Size = new System.Drawing.Size(84, 13);
            this._LabelExcludedFields.TabIndex = 1;
            this._LabelExcludedFields.Text = "Excluded Fields:";
            // 
            // _AddFieldButton
            // 
            this._AddFieldButton.AutoSize = true;
            this._AddFieldButton.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._AddFieldButton.Location = new System.Drawing.Point(354, 16);
            this._AddFieldButton.Name = "_AddFieldButton";
            this._AddFieldButton.Padding = new System.Windows.Forms.Padding(1);
            this._AddFieldButton.Size = new System.Drawing.Size(24, 24);
            this._AddFieldButton.TabIndex = 4;
            this._c1SuperTooltip.SetToolTip(this._AddFieldButton, "Add selected filter field(s) to the list of excluded fields.");
            this._AddFieldButton.UseVisualStyleBackColor = true;
            this._AddFieldButton.Click += new System.EventHandler(this._AddFieldButton_Click);
            // 
            // _RemoveFieldButton
            // 
            this._RemoveFieldButton.AutoSize = true;
            this._RemoveFieldButton.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._RemoveFieldButton.Location = new System.Drawing.Point(354, 46);
            this._RemoveFieldButton.Name = "_RemoveFieldButton";
            this._RemoveFieldButton.Padding = new System.Windows.Forms.Padding(1);
            this._RemoveFieldButton.Size = new System.Drawing.Size(24, 24);
            this._RemoveFieldButton.TabIndex = 5;
            this._c1SuperTooltip.SetToolTip(this._RemoveFieldButton, "Remove the selected excluded filter field(s) from the list.");
            this._RemoveFieldButton.UseVisualStyleBackColor = true;
            this._RemoveFieldButton.Click += new System.EventHandler(this._RemoveFieldButton_Click);
            // 
            // _TabPageGroups
            // 
            this._TabPageGroups.BackColor = System.Drawing.SystemColors.Control;
            this._TabPageGroups.Controls.Add(this._TableLayoutPanelGroups);
            this._TabPageGroups.Location = new System.Drawing.Point(4, 22);
            this._TabPageGroups.Name = "_TabPageGroups";
            this._TabPageGroups.Padding = new System.Windows.Forms.Padding(3);
            this._TabPageGroups.Size = new System.Drawing.Size(739, 316);
            this._TabPageGroups.TabIndex = 1;
            this._TabPageGroups.Text = "Limit Groups";
            this._c1SuperTooltip.SetToolTip(this._TabPageGroups, "Exclude whole field groups from the list.");
            // 
            // _TableLayoutPanelGroups
            // 
            this._TableLayoutPanelGroups.ColumnCount = 3;
            this._TableLayoutPanelGroups.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 33.33333F));
            this._TableLayoutPanelGroups.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this._TableLayoutPanelGroups.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 33.33333F));
            this._TableLayoutPanelGroups.Controls.Add(this._LabelIncludedGroups, 0, 0);
            this._TableLayoutPanelGroups.Controls.Add(this._LabelExcludedGroups, 2, 0);
            this._TableLayoutPanelGroups.Controls.Add(this._ListBoxIncluded, 0, 1);
            this._TableLayoutPanelGroups.Controls.Add(this._ListBoxExcluded, 2, 1);
            this._TableLayoutPanelGroups.Controls.Add(this._AddGroupButton, 1, 1);
            this._TableLayoutPanelGroups.Controls.Add(this._RemoveGroupButton, 1, 2);
            this._TableLayoutPanelGroups.Dock = System.Windows.Forms.DockStyle.Fill;
            this._TableLayoutPanelGroups.Location = new System.Drawing.Point(3, 3);
            this._TableLayoutPanelGroups.Name = "_TableLayoutPanelGroups";
            this._TableLayoutPanelGroups.RowCount = 4;
            this._TableLayoutPanelGroups.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._TableLayoutPanelGroups.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._TableLayoutPanelGroups.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._TableLayoutPanelGroups.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this._TableLayoutPanelGroups.Size = new System.Drawing.Size(733, 310);
            this._TableLayoutPanelGroups.TabIndex = 1;
            // 
            // _LabelIncludedGroups
            // 
            this._LabelIncludedGroups.AutoSize = true;
            this._LabelIncludedGroups.Location = new System.Drawing.Point(3, 0);
            this._LabelIncludedGroups.Name = "_LabelIncludedGroups";
            this._LabelIncludedGroups.Size = new System.Drawing.Size(88, 13);
            this._LabelIncludedGroups.TabIndex = 0;
            this._LabelIncludedGroups.Text = "Included Groups:";
            // 
            // _LabelExcludedGroups
            // 
            this._LabelExcludedGroups.AutoSize = true;
            this._LabelExcludedGroups.Location = new System.Drawing.Point(384, 0);
            this._LabelExcludedGroups.Name = "_LabelExcludedGroups";
            this._LabelExcludedGroups.Size = new System.Drawing.Size(91, 13);
            this._LabelExcludedGroups.TabIndex = 1;
            this._LabelExcludedGroups.Text = "Excluded Groups:";
            // 
            // _ListBoxIncluded
            // 
            this._ListBoxIncluded.Dock = System.Windows.Forms.DockStyle.Fill;
            this._ListBoxIncluded.FormattingEnabled = true;
            this._ListBoxIncluded.Location = new System.Drawing.Point(3, 16);
            this._ListBoxIncluded.Name = "_ListBoxIncluded";
            this._TableLayoutPanelGroups.SetRowSpan(this._ListBoxIncluded, 3);
            this._ListBoxIncluded.Size = new System.Drawing.Size(345, 291);
            this._ListBoxIncluded.TabIndex = 2;
            this._ListBoxIncluded.DoubleClick += new System.EventHandler(this._AddGroupButton_Click);
            // 
            // _ListBoxExcluded
            // 
            this._ListBoxExcluded.Dock = System.Windows.Forms.DockStyle.Fill;
            this._ListBoxExcluded.FormattingEnabled = true;
            this._ListBoxExcluded.Location = new System.Drawing.Point(384, 16);
            this._ListBoxExcluded.Name = "_ListBoxExcluded";
            this._TableLayoutPanelGroups.SetRowSpan(this._ListBoxExcluded, 3);
            this._ListBoxExcluded.Size = new System.Drawing.Size(346, 291);
            this._ListBoxExcluded.TabIndex = 3;
            this._ListBoxExcluded.DoubleClick += new System.EventHandler(this._RemoveGroupButton_Click);
            // 
            // _AddGroupButton
            // 
            this._AddGroupButton.AutoSize = true;
            this._AddGroupButton.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._AddGroupButton.Location = new System.Drawing.Point(354, 16);
            this._AddGroupButton.Name = "_AddGroupButton";
            this._AddGroupButton.Padding = new System.Windows.Forms.Padding(1);
            this._AddGroupButton.Size = new System.Drawing.Size(24, 24);
            this._AddGroupButton.TabIndex = 4;
            this._c1SuperTooltip.SetToolTip(this._AddGroupButton, "Add the selected field group(s) to the list of excluded groups.");
            this._AddGroupButton.UseVisualStyleBackColor = true;
            this._AddGroupButton.Click += new System.EventHandler(this._AddGroupButton_Click);
            // 
            // _RemoveGroupButton
            // 
            this._RemoveGroupButton.AutoSize = true;
            this._RemoveGroupButton.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._RemoveGroupButton.Location = new System.Drawing.Point(354, 46);
            this._RemoveGroupButton.Name = "_RemoveGroupButton";
            this._RemoveGroupButton.Padding = new System.Windows.Forms.Padding(1);
            this._RemoveGroupButton.Size = new System.Drawing.Size(24, 24);
            this._RemoveGroupButton.TabIndex = 5;
            this._c1SuperTooltip.SetToolTip(this._RemoveGroupButton, "Remove the selected excluded group(s) from the list.");
            this._RemoveGroupButton.UseVisualStyleBackColor = true;
            this._RemoveGroupButton.Click += new System.EventHandler(this._RemoveGroupButton_Click);
            // 
            // _ApplyButton
            // 
            this._ApplyButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this._ApplyButton.AutoSize = true;
            this._ApplyButton.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._ApplyButton.Location = new System.Drawing.Point(611, 351);
            this._ApplyButton.Name = "_ApplyButton";
            this._ApplyButton.Padding = new System.Windows.Forms.Padding(2);
            this._ApplyButton.Size = new System.Drawing.Size(63, 27);
            this._ApplyButton.TabIndex = 1;
            this._ApplyButton.Text = "Apply";
            this._ApplyButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this._ApplyButton.UseVisualStyleBackColor = true;
            this._ApplyButton.Click += new System.EventHandler(this._ApplyButton_Click);
            // 
            // _CancelButton
            // 
            this._CancelButton.AutoSize = true;
            this._CancelButton.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._CancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this._CancelButton.Location = new System.Drawing.Point(680, 351);
            this._CancelButton.Name = "_CancelButton";
            this._CancelButton.Padding = new System.Windows.Forms.Padding(2);
            this._CancelButton.Size = new System.Drawing.Size(70, 27);
            this._CancelButton.TabIndex = 2;
            this._CancelButton.Text = "Cancel";
            this._CancelButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this._CancelButton.UseVisualStyleBackColor = true;
            // 
            // _c1SuperTooltip
            // 
            this._c1SuperTooltip.Font = new System.Drawing.Font("Tahoma", 8F);
            // 
            // FilterFieldExclusionForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this._CancelButton;
            this.ClientSize = new System.Drawing.Size(753, 381);
            this.Controls.Add(this._TableLayoutPanelMain);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = global::VELVATEC.Roadsoft.Core.Properties.Resources.filter_icon;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FilterFieldExclusionForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Limit available filter fields";
            this.Load += new System.EventHandler(this.Form_Load);
            this._TableLayoutPanelMain.ResumeLayout(false);
            this._TableLayoutPanelMain.PerformLayout();
            this._TabControl.ResumeLayout(false);
            this._TabPageFields.ResumeLayout(false);
            this._TableLayoutPanelFields.ResumeLayout(false);
            this._TableLayoutPanelFields.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._GridExcluded)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._GridIncluded)).EndInit();
            this._TabPageGroups.ResumeLayout(false);
            this._TableLayoutPanelGroups.ResumeLayout(false);
            this._TableLayoutPanelGroups.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion

        private System.Windows.Forms.TableLayoutPanel _TableLayoutPanelMain;
        private System.Windows.Forms.TabControl _TabControl;
        private System.Windows.Forms.TabPage _TabPageFields;
        private System.Windows.Forms.TabPage _TabPageGroups;
        private System.Windows.Forms.Button _ApplyButton;
        private System.Windows.Forms.Button _CancelButton;
        private System.Windows.Forms.TableLayoutPanel _TableLayoutPanelFields;
        private System.Windows.Forms.Label _LabelIncludedFields;
        private System.Windows.Forms.Label _LabelExcludedFields;
        private System.Windows.Forms.Button _AddFieldButton;
        private System.Windows.Forms.Button _RemoveFieldButton;
        private System.Windows.Forms.TableLayoutPanel _TableLayoutPanelGroups;
        private System.Windows.Forms.Label _LabelIncludedGroups;
        private System.Windows.Forms.Label _LabelExcludedGroups;
        private System.Windows.Forms.ListBox _ListBoxIncluded;
        private System.Windows.Forms.ListBox _ListBoxExcluded;
        private System.Windows.Forms.Button _AddGroupButton;
        private System.Windows.Forms.Button _RemoveGroupButton;
        private System.Windows.Forms.DataGridView _GridExcluded;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn1;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn2;
        private System.Windows.Forms.DataGridView _GridIncluded;
        private System.Windows.Forms.DataGridViewTextBoxColumn _ColField;
        private System.Windows.Forms.DataGridViewTextBoxColumn _ColGroup;
        private C1.Win.C1SuperTooltip.C1SuperTooltip _c1SuperTooltip;
    }
}
