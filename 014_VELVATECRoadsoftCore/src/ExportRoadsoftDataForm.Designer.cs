namespace VELVATEC.Roadsoft.Core
{
    partial class ExportRoadsoftDataForm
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
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            this._TableLayoutPanelMain = new System.Windows.Forms.TableLayoutPanel();
            this._LegalSystemTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this._LegalSystemDataGridView = new System.Windows.Forms.DataGridView();
            this.dataGridViewCheckBoxColumn1 = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this._AllLegalSystemsCheckBox = new System.Windows.Forms.CheckBox();
            this._FunctionClassTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this._FunctionClassDataGridView = new System.Windows.Forms.DataGridView();
            this.dataGridViewCheckBoxColumn2 = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.label1 = new System.Windows.Forms.Label();
            this._FunctionClassComboBox = new System.Windows.Forms.ComboBox();
            this._TableLayoutPanelExportPath = new System.Windows.Forms.TableLayoutPanel();
            this._IncludeFilesCheckBox = new System.Windows.Forms.CheckBox();
            this._LabelPath = new System.Windows.Forms.Label();
            this._BrowseFolderButton = new System.Windows.Forms.Button();
            this._CancelButton = new System.Windows.Forms.Button();
            this._PathComboBox = new System.Windows.Forms.ComboBox();
            this._ExportButton = new System.Windows.Forms.Button();
            this._DataTypeTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this._DataTypeDataGridView = new System.Windows.Forms.DataGridView();
            this.selectedColumn = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this._AllDataTypesCheckBox = new System.Windows.Forms.CheckBox();
            this._JurisdictionTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.label2 = new System.Windows.Forms.Label();
            this._JurisdictionComboBox = new System.Windows.Forms.ComboBox();
            this._JurisdictionDataGridView = new System.Windows.Forms.DataGridView();
            this.dataGridViewCheckBoxColumn3 = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this._ToolTip = new System.Windows.Forms.ToolTip(this.components);
            this._TableLayoutPanelMain.SuspendLayout();
            this._LegalSystemTableLayoutPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._LegalSystemDataGridView)).BeginInit();
            this._FunctionClassTableLayoutPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._FunctionClassDataGridView)).BeginInit();
            this._TableLayoutPanelExportPath.SuspendLayout();
            this._DataTypeTableLayoutPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._DataTypeDataGridView)).BeginInit();
            this._JurisdictionTableLayoutPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._JurisdictionDataGridView)).BeginInit();
            this.SuspendLayout();
            // 
            // _TableLayoutPanelMain
            // 
            this._TableLayoutPanelMain.AutoSize = true;
            this._TableLayoutPanelMain.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._TableLayoutPanelMain.ColumnCount = 2;
            this._TableLayoutPanelMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this._TableLayoutPanelMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this._TableLayoutPanelMain.Controls.Add(this._LegalSystemTableLayoutPanel, 1, 0);
            this._TableLayoutPanelMain.Controls.Add(this._FunctionClassTableLayoutPanel, 1, 1);
            this._TableLayoutPanelMain.Controls.Add(this._TableLayoutPanelExportPath, 0, 2);
            this._TableLayoutPanelMain.Controls.Add(this._DataTypeTableLayoutPanel, 0, 0);
            this._TableLayoutPanelMain.Controls.Add(this._JurisdictionTableLayoutPanel, 0, 1);
            this._TableLayoutPanelMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this._TableLayoutPanelMain.Location = new System.Drawing.Point(0, 0);
            this._TableLayoutPanelMain.Name = "_TableLayoutPanelMain";
            this._TableLayoutPanelMain.RowCount = 3;
            this._TableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this._TableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this._TableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._TableLayoutPanelMain.Size = new System.Drawing.Size(749, 604);
            this._TableLayoutPanelMain.TabIndex = 0;
            // 
            // _LegalSystemTableLayoutPanel
            // 
            this._LegalSystemTableLayoutPanel.AutoSize = true;
            this._LegalSystemTableLayoutPanel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._LegalSystemTableLayoutPanel.ColumnCount = 2;
            this._LegalSystemTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this._LegalSystemTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this._LegalSystemTableLayoutPanel.Controls.Add(this._LegalSystemDataGridView, 0, 1);
            this._LegalSystemTableLayoutPanel.Controls.Add(this._AllLegalSystemsCheckBox, 0, 0);
            this._LegalSystemTableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this._LegalSystemTableLayoutPanel.Location = new System.Drawing.Point(377, 3);
            this._LegalSystemTableLayoutPanel.Name = "_LegalSystemTableLayoutPanel";
            this._LegalSystemTableLayoutPanel.RowCount = 2;
            this._LegalSystemTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._LegalSystemTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this._LegalSystemTableLayoutPanel.Size = new System.Drawing.Size(369, 254);
            this._LegalSystemTableLayoutPanel.TabIndex = 20;
            // 
            // _LegalSystemDataGridView
            // 
            this._LegalSystemDataGridView.AllowUserToAddRows = false;
            this._LegalSystemDataGridView.AllowUserToDeleteRows = false;
            this._LegalSystemDataGridView.AllowUserToResizeColumns = false;
            this._LegalSystemDataGridView.AllowUserToResizeRows = false;
            this._LegalSystemDataGridView.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.AllCells;
            this._LegalSystemDataGridView.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.DisplayedCells;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this._LegalSystemDataGridView.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this._LegalSystemDataGridView.ColumnHeadersHeight = 21;
            this._LegalSystemDataGridView.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.dataGridViewCheckBoxColumn1});
            this._LegalSystemDataGridView.Dock = System.Windows.Forms.DockStyle.Fill;
            this._LegalSystemDataGridView.Location = new System.Drawing.Point(3, 26);
            this._LegalSystemDataGridView.MultiSelect = false;
            this._LegalSystemDataGridView.Name = "_LegalSystemDataGridView";
            this._LegalSystemDataGridView.RowHeadersVisible = false;
            this._LegalSystemDataGridView.RowHeadersWidth = 21;
            this._LegalSystemDataGridView.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            this._LegalSystemDataGridView.RowTemplate.Height = 21;
            this._LegalSystemDataGridView.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this._LegalSystemDataGridView.Size = new System.Drawing.Size(363, 225);
            this._LegalSystemDataGridView.TabIndex = 27;
            // 
            // dataGridViewCheckBoxColumn1
            // 
            this.dataGridViewCheckBoxColumn1.DataPropertyName = "IsSelected";
            this.dataGridViewCheckBoxColumn1.FalseValue = "false";
            this.dataGridViewCheckBoxColumn1.Frozen = true;
            this.dataGridViewCheckBoxColumn1.HeaderText = "";
            this.dataGridViewCheckBoxColumn1.Name = "dataGridViewCheckBoxColumn1";
            this.dataGridViewCheckBoxColumn1.TrueValue = "true";
            this.dataGridViewCheckBoxColumn1.Width = 5;
            // 
            // _AllLegalSystemsCheckBox
            // 
            this._AllLegalSystemsCheckBox.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this._AllLegalSystemsCheckBox.AutoSize = true;
            this._AllLegalSystemsCheckBox.Location = new System.Drawing.Point(3, 3);
            this._AllLegalSystemsCheckBox.Name = "_AllLegalSystemsCheckBox";
            this._AllLegalSystemsCheckBox.Size = new System.Drawing.Size(108, 17);
            this._AllLegalSystemsCheckBox.TabIndex = 19;
            this._AllLegalSystemsCheckBox.Text = "All Legal Systems";
            this._AllLegalSystemsCheckBox.UseVisualStyleBackColor = true;
            this._AllLegalSystemsCheckBox.CheckedChanged += new System.EventHandler(this._AllLegalSystemsCheckBox_CheckedChanged);
            // 
            // _FunctionClassTableLayoutPanel
            // 
            this._FunctionClassTableLayoutPanel.AutoSize = true;
            this._FunctionClassTableLayoutPanel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._FunctionClassTableLayoutPanel.ColumnCount = 2;
            this._FunctionClassTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this._FunctionClassTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this._FunctionClassTableLayoutPanel.Controls.Add(this._FunctionClassDataGridView, 0, 1);
            this._FunctionClassTableLayoutPanel.Controls.Add(this.label1, 0, 0);
            this._FunctionClassTableLayoutPanel.Controls.Add(this._FunctionClassComboBox, 1, 0);
            this._FunctionClassTableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this._FunctionClassTableLayoutPanel.Location = new System.Drawing.Point(377, 263);
            this._FunctionClassTableLayoutPanel.Name = "_FunctionClassTableLayoutPanel";
            this._FunctionClassTableLayoutPanel.RowCount = 2;
            this._FunctionClassTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._FunctionClassTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this._FunctionClassTableLayoutPanel.Size = new System.Drawing.Size(369, 254);
            this._FunctionClassTableLayoutPanel.TabIndex = 21;
            // 
            // _FunctionClassDataGridView
            // 
            this._FunctionClassDataGridView.AllowUserToAddRows = false;
            this._FunctionClassDataGridView.AllowUserToDeleteRows = false;
            this._FunctionClassDataGridView.AllowUserToResizeColumns = false;
            this._FunctionClassDataGridView.AllowUserToResizeRows = false;
            this._FunctionClassDataGridView.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.AllCells;
            this._FunctionClassDataGridView.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.DisplayedCells;
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this._FunctionClassDataGridView.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle2;
            this._FunctionClassDataGridView.ColumnHeadersHeight = 21;
            this._FunctionClassDataGridView.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.dataGridViewCheckBoxColumn2});
            this._FunctionClassTableLayoutPanel.SetColumnSpan(this._FunctionClassDataGridView, 2);
            this._FunctionClassDataGridView.Dock = System.Windows.Forms.DockStyle.Fill;
            this._FunctionClassDataGridView.Location = new System.Drawing.Point(3, 30);
            this._FunctionClassDataGridView.MultiSelect = false;
            this._FunctionClassDataGridView.Name = "_FunctionClassDataGridView";
            this._FunctionClassDataGridView.RowHeadersVisible = false;
            this._FunctionClassDataGridView.RowHeadersWidth = 21;
            this._FunctionClassDataGridView.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            this._FunctionClassDataGridView.RowTemplate.Height = 21;
            this._FunctionClassDataGridView.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this._FunctionClassDataGridView.Size = new System.Drawing.Size(363, 221);
            this._FunctionClassDataGridView.TabIndex = 27;
            // 
            // dataGridViewCheckBoxColumn2
            // 
            this.dataGridViewCheckBoxColumn2.DataPropertyName = "IsSelected";
            this.dataGridViewCheckBoxColumn2.FalseValue = "false";
            this.dataGridViewCheckBoxColumn2.Frozen = true;
            this.dataGridViewCheckBoxColumn2.HeaderText = "";
            this.dataGridViewCheckBoxColumn2.Name = "dataGridViewCheckBoxColumn2";
            this.dataGridViewCheckBoxColumn2.TrueValue = "true";
            this.dataGridViewCheckBoxColumn2.Width = 5;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label1.Location = new System.Drawing.Point(0, 0);
            this.label1.Margin = new System.Windows.Forms.Padding(0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(79, 27);
            this.label1.TabIndex = 29;
            this.label1.Text = "Function Class:";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // _FunctionClassComboBox
            // 
            this._FunctionClassComboBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this._FunctionClassComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._FunctionClassComboBox.FormattingEnabled = true;
            this._FunctionClassComboBox.Location = new System.Drawing.Point(82, 3);
            this._FunctionClassComboBox.Name = "_FunctionClassComboBox";
            this._FunctionClassComboBox.Size = new System.Drawing.Size(284, 21);
            this._FunctionClassComboBox.TabIndex = 30;
            this._FunctionClassComboBox.SelectedIndexChanged += new System.EventHandler(this._FunctionClassComboBox_SelectedIndexChanged);
            // 
            // _TableLayoutPanelExportPath
            // 
            this._TableLayoutPanelExportPath.AutoSize = true;
            this._TableLayoutPanelExportPath.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._TableLayoutPanelExportPath.ColumnCount = 3;
            this._TableLayoutPanelMain.SetColumnSpan(this._TableLayoutPanelExportPath, 2);
            this._TableLayoutPanelExportPath.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this._TableLayoutPanelExportPath.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this._TableLayoutPanelExportPath.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this._TableLayoutPanelExportPath.Controls.Add(this._IncludeFilesCheckBox, 0, 2);
            this._TableLayoutPanelExportPath.Controls.Add(this._LabelPath, 0, 0);
            this._TableLayoutPanelExportPath.Controls.Add(this._BrowseFolderButton, 2, 1);
            this._TableLayoutPanelExportPath.Controls.Add(this._CancelButton, 2, 2);
            this._TableLayoutPanelExportPath.Controls.Add(this._PathComboBox, 0, 1);
            this._TableLayoutPanelExportPath.Controls.Add(this._ExportButton, 1, 2);
            this._TableLayoutPanelExportPath.Dock = System.Windows.Forms.DockStyle.Fill;
            this._TableLayoutPanelExportPath.Location = new System.Drawing.Point(3, 523);
            this._TableLayoutPanelExportPath.Name = "_TableLayoutPanelExportPath";
            this._TableLayoutPanelExportPath.RowCount = 3;
            this._TableLayoutPanelExportPath.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._TableLayoutPanelExportPath.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._TableLayoutPanelExportPath.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this._TableLayoutPanelExportPath.Size = new System.Drawing.Size(743, 78);
            this._TableLayoutPanelExportPath.TabIndex = 7;
            // 
            // _IncludeFilesCheckBox
            // 
            this._IncludeFilesCheckBox.AutoSize = true;
            this._IncludeFilesCheckBox.Checked = true;
            this._IncludeFilesCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
            this._IncludeFilesCheckBox.Location = new System.Drawing.Point(3, 45);
            this._IncludeFilesCheckBox.Name = "_IncludeFilesCheckBox";
            this._IncludeFilesCheckBox.Size = new System.Drawing.Size(164, 17);
            this._IncludeFilesCheckBox.TabIndex = 19;
            this._IncludeFilesCheckBox.Text = "Include Attached Documents";
            this._IncludeFilesCheckBox.UseVisualStyleBackColor = true;
            // 
            // _LabelPath
            // 
            this._LabelPath.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this._LabelPath.AutoSize = true;
            this._TableLayoutPanelExportPath.SetColumnSpan(this._LabelPath, 2);
            this._LabelPath.Location = new System.Drawing.Point(3, 0);
            this._LabelPath.Name = "_LabelPath";
            this._LabelPath.Size = new System.Drawing.Size(65, 13);
            this._LabelPath.TabIndex = 5;
            this._LabelPath.Text = "Export Path:";
            this._LabelPath.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            // 
            // _BrowseFolderButton
            // 
            this._BrowseFolderButton.AutoSize = true;
            this._BrowseFolderButton.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._BrowseFolderButton.Dock = System.Windows.Forms.DockStyle.Fill;
            this._BrowseFolderButton.Location = new System.Drawing.Point(672, 16);
            this._BrowseFolderButton.Name = "_BrowseFolderButton";
            this._BrowseFolderButton.Size = new System.Drawing.Size(68, 23);
            this._BrowseFolderButton.TabIndex = 7;
            this._BrowseFolderButton.Text = "&Browse";
            this._BrowseFolderButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this._ToolTip.SetToolTip(this._BrowseFolderButton, "Browse for a folder to export to.");
            this._BrowseFolderButton.UseVisualStyleBackColor = true;
            this._BrowseFolderButton.Click += new System.EventHandler(this._BrowseFolderButton_Click);
            // 
            // _CancelButton
            // 
            this._CancelButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this._CancelButton.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._CancelButton.Location = new System.Drawing.Point(674, 46);
            this._CancelButton.Name = "_CancelButton";
            this._CancelButton.Size = new System.Drawing.Size(66, 29);
            this._CancelButton.TabIndex = 13;
            this._CancelButton.Text = "&Cancel";
            this._CancelButton.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this._CancelButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this._CancelButton.UseVisualStyleBackColor = true;
            this._CancelButton.Click += new System.EventHandler(this._CancelButton_Click);
            // 
            // _PathComboBox
            // 
            this._PathComboBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right))));
            this._TableLayoutPanelExportPath.SetColumnSpan(this._PathComboBox, 2);
            this._PathComboBox.FormattingEnabled = true;
            this._PathComboBox.Location = new System.Drawing.Point(3, 17);
            this._PathComboBox.Name = "_PathComboBox";
            this._PathComboBox.Size = new System.Drawing.Size(663, 21);
            this._PathComboBox.TabIndex = 6;
            // 
            // _ExportButton
            // 
            this._ExportButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this._ExportButton.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._ExportButton.Location = new System.Drawing.Point(598, 46);
            this._ExportButton.Name = "_ExportButton";
            this._ExportButton.Size = new System.Drawing.Size(68, 29);
            this._ExportButton.TabIndex = 12;
            this._ExportButton.Text = "&Export";
            this._ExportButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this._ExportButton.UseVisualStyleBackColor = true;
            this._ExportButton.Click += new System.EventHandler(this._ExportButton_Click);
            // 
            // _DataTypeTableLayoutPanel
            // 
            this._DataTypeTableLayoutPanel.AutoSize = true;
            this._DataTypeTableLayoutPanel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._DataTypeTableLayoutPanel.ColumnCount = 2;
            this._DataTypeTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this._DataTypeTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this._DataTypeTableLayoutPanel.Controls.Add(this._DataTypeDataGridView, 0, 1);
            this._DataTypeTableLayoutPanel.Controls.Add(this._AllDataTypesCheckBox, 0, 0);
            this._DataTypeTableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this._DataTypeTableLayoutPanel.Location = new System.Drawing.Point(3, 3);
            this._DataTypeTableLayoutPanel.Name = "_DataTypeTableLayoutPanel";
            this._DataTypeTableLayoutPanel.RowCount = 2;
            this._DataTypeTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._DataTypeTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this._DataTypeTableLayoutPanel.Size = new System.Drawing.Size(368, 254);
            this._DataTypeTableLayoutPanel.TabIndex = 17;
            // 
            // _DataTypeDataGridView
            // 
            this._DataTypeDataGridView.AllowUserToAddRows = false;
            this._DataTypeDataGridView.AllowUserToDeleteRows = false;
            this._DataTypeDataGridView.AllowUserToResizeColumns = false;
            this._DataTypeDataGridView.AllowUserToResizeRows = false;
            this._DataTypeDataGridView.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.AllCells;
            this._DataTypeDataGridView.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.DisplayedCells;
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle3.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle3.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this._DataTypeDataGridView.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle3;
            this._DataTypeDataGridView.ColumnHeadersHeight = 21;
            this._DataTypeDataGridView.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.selectedColumn});
            this._DataTypeDataGridView.Dock = System.Windows.Forms.DockStyle.Fill;
            this._DataTypeDataGridView.Location = new System.Drawing.Point(3, 26);
            this._DataTypeDataGridView.MultiSelect = false;
            this._DataTypeDataGridView.Name = "_DataTypeDataGridView";
            this._DataTypeDataGridView.RowHeadersVisible = false;
            this._DataTypeDataGridView.RowHeadersWidth = 21;
            this._DataTypeDataGridView.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            this._DataTypeDataGridView.RowTemplate.Height = 21;
            this._DataTypeDataGridView.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this._DataTypeDataGridView.Size = new System.Drawing.Size(362, 225);
            this._DataTypeDataGridView.TabIndex = 27;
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
            // _AllDataTypesCheckBox
            // 
            this._AllDataTypesCheckBox.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this._AllDataTypesCheckBox.AutoSize = true;
            this._AllDataTypesCheckBox.Location = new System.Drawing.Point(3, 3);
            this._AllDataTypesCheckBox.Name = "_AllDataTypesCheckBox";
            this._AllDataTypesCheckBox.Size = new System.Drawing.Size(95, 17);
            this._AllDataTypesCheckBox.TabIndex = 19;
            this._AllDataTypesCheckBox.Text = "All Data Types";
            this._AllDataTypesCheckBox.UseVisualStyleBackColor = true;
            this._AllDataTypesCheckBox.CheckedChanged += new System.EventHandler(this._AllDataTypesCheckBox_CheckedChanged);
            // 
            // _JurisdictionTableLayoutPanel
            // 
            this._JurisdictionTableLayoutPanel.AutoSize = true;
            this._JurisdictionTableLayoutPanel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._JurisdictionTableLayoutPanel.ColumnCount = 2;
            this._JurisdictionTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this._JurisdictionTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this._JurisdictionTableLayoutPanel.Controls.Add(this.label2, 0, 0);
            this._JurisdictionTableLayoutPanel.Controls.Add(this._JurisdictionComboBox, 1, 0);
            this._JurisdictionTableLayoutPanel.Controls.Add(this._JurisdictionDataGridView, 0, 1);
            this._JurisdictionTableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this._JurisdictionTableLayoutPanel.Location = new System.Drawing.Point(3, 263);
            this._JurisdictionTableLayoutPanel.Name = "_JurisdictionTableLayoutPanel";
            this._JurisdictionTableLayoutPanel.RowCount = 2;
            this._JurisdictionTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._JurisdictionTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this._JurisdictionTableLayoutPanel.Size = new System.Drawing.Size(368, 254);
            this._JurisdictionTableLayoutPanel.TabIndex = 22;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label2.Location = new System.Drawing.Point(0, 0);
            this.label2.Margin = new System.Windows.Forms.Padding(0);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(62, 27);
            this.label2.TabIndex = 32;
            this.label2.Text = "Jurisdiction:";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // _JurisdictionComboBox
            // 
            this._JurisdictionComboBox.BackColor = System.Drawing.SystemColors.Window;
            this._JurisdictionComboBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this._JurisdictionComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._JurisdictionComboBox.FormattingEnabled = true;
            this._JurisdictionComboBox.Location = new System.Drawing.Point(65, 3);
            this._JurisdictionComboBox.Name = "_JurisdictionComboBox";
            this._JurisdictionComboBox.Size = new System.Drawing.Size(300, 21);
            this._JurisdictionComboBox.TabIndex = 31;
            this._JurisdictionComboBox.SelectedIndexChanged += new System.EventHandler(this._JurisdictionComboBox_SelectedIndexChanged);
            // 
            // _JurisdictionDataGridView
            // 
            this._JurisdictionDataGridView.AllowUserToAddRows = false;
            this._JurisdictionDataGridView.AllowUserToDeleteRows = false;
            this._JurisdictionDataGridView.AllowUserToResizeColumns = false;
            this._JurisdictionDataGridView.AllowUserToResizeRows = false;
            this._JurisdictionDataGridView.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.AllCells;
            this._JurisdictionDataGridView.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.DisplayedCells;
            dataGridViewCellStyle4.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle4.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle4.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle4.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle4.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle4.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle4.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this._JurisdictionDataGridView.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle4;
            this._JurisdictionDataGridView.ColumnHeadersHeight = 21;
            this._JurisdictionDataGridView.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.dataGridViewCheckBoxColumn3});
            this._JurisdictionTableLayoutPanel.SetColumnSpan(this._JurisdictionDataGridView, 2);
            this._JurisdictionDataGridView.Dock = System.Windows.Forms.DockStyle.Fill;
            this._JurisdictionDataGridView.Location = new System.Drawing.Point(3, 30);
            this._JurisdictionDataGridView.MultiSelect = false;
            this._JurisdictionDataGridView.Name = "_JurisdictionDataGridView";
            this._JurisdictionDataGridView.RowHeadersVisible = false;
            this._JurisdictionDataGridView.RowHeadersWidth = 21;
            this._JurisdictionDataGridView.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            this._JurisdictionDataGridView.RowTemplate.Height = 21;
            this._JurisdictionDataGridView.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this._JurisdictionDataGridView.Size = new System.Drawing.Size(362, 221);
            this._JurisdictionDataGridView.TabIndex = 27;
            // 
            // dataGridViewCheckBoxColumn3
            // 
            this.dataGridViewCheckBoxColumn3.DataPropertyName = "IsSelected";
            this.dataGridViewCheckBoxColumn3.FalseValue = "false";
            this.dataGridViewCheckBoxColumn3.Frozen = true;
            this.dataGridViewCheckBoxColumn3.HeaderText = "";
            this.dataGridViewCheckBoxColumn3.Name = "dataGridViewCheckBoxColumn3";
            this.dataGridViewCheckBoxColumn3.TrueValue = "true";
            this.dataGridViewCheckBoxColumn3.Width = 5;
            // 
            // ExportRoadsoftDataForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(749, 604);
            this.Controls.Add(this._TableLayoutPanelMain);
            this.Icon = global::VELVATEC.Roadsoft.Core.Properties.Resources.ExportFromDatabase_32x32;
            this.MinimizeBox = false;
            this.Name = "ExportRoadsoftDataForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Export Roadsoft Data";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.ExportRoadsoftDataForm_FormClosing);
            this.Load += new System.EventHandler(this.ExportRoadsoftDataForm_Load);
            this.Shown += new System.EventHandler(this.ExportRoadsoftDataForm_Shown);
            this._TableLayoutPanelMain.ResumeLayout(false);
            this._TableLayoutPanelMain.PerformLayout();
            this._LegalSystemTableLayoutPanel.ResumeLayout(false);
            this._LegalSystemTableLayoutPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._LegalSystemDataGridView)).EndInit();
            this._FunctionClassTableLayoutPanel.ResumeLayout(false);
            this._FunctionClassTableLayoutPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._FunctionClassDataGridView)).EndInit();
            this._TableLayoutPanelExportPath.ResumeLayout(false);
            this._TableLayoutPanelExportPath.PerformLayout();
            this._DataTypeTableLayoutPanel.ResumeLayout(false);
            this._DataTypeTableLayoutPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._DataTypeDataGridView)).EndInit();
            this._JurisdictionTableLayoutPanel.ResumeLayout(false);
            this._JurisdictionTableLayoutPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._JurisdictionDataGridView)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.TableLayoutPanel _TableLayoutPanelMain;
        private System.Windows.Forms.ToolTip _ToolTip;
        private System.Windows.Forms.TableLayoutPanel _TableLayoutPanelExportPath;
        private System.Windows.Forms.ComboBox _PathComboBox;
        private System.Windows.Forms.Label _LabelPath;
        private System.Windows.Forms.Button _BrowseFolderButton;
        private System.Windows.Forms.TableLayoutPanel _DataTypeTableLayoutPanel;
        private System.Windows.Forms.CheckBox _AllDataTypesCheckBox;
        private System.Windows.Forms.DataGridView _DataTypeDataGridView;
        private System.Windows.Forms.DataGridViewCheckBoxColumn selectedColumn;
        private System.Windows.Forms.TableLayoutPanel _JurisdictionTableLayoutPanel;
        private System.Windows.Forms.DataGridView _JurisdictionDataGridView;
        private System.Windows.Forms.DataGridViewCheckBoxColumn dataGridViewCheckBoxColumn3;
        private System.Windows.Forms.TableLayoutPanel _FunctionClassTableLayoutPanel;
        private System.Windows.Forms.DataGridView _FunctionClassDataGridView;
        private System.Windows.Forms.DataGridViewCheckBoxColumn dataGridViewCheckBoxColumn2;
        private System.Windows.Forms.TableLayoutPanel _LegalSystemTableLayoutPanel;
        private System.Windows.Forms.DataGridView _LegalSystemDataGridView;
        private System.Windows.Forms.DataGridViewCheckBoxColumn dataGridViewCheckBoxColumn1;
        private System.Windows.Forms.CheckBox _AllLegalSystemsCheckBox;
        private System.Windows.Forms.Button _ExportButton;
        private System.Windows.Forms.Button _CancelButton;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.ComboBox _JurisdictionComboBox;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ComboBox _FunctionClassComboBox;
        private System.Windows.Forms.CheckBox _IncludeFilesCheckBox;
    }
}
