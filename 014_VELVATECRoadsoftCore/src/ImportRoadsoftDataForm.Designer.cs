namespace VELVATEC.Roadsoft.Core
{
    partial class ImportRoadsoftDataForm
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
            this._DataTypeTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.label4 = new System.Windows.Forms.Label();
            this._DataTypeDataGridView = new System.Windows.Forms.DataGridView();
            this.selectedColumn = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this._ContextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.selectAllToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.clearAllToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._LegalSystemTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.label3 = new System.Windows.Forms.Label();
            this._LegalSystemDataGridView = new System.Windows.Forms.DataGridView();
            this.dataGridViewCheckBoxColumn1 = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this._JurisdictionTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.label2 = new System.Windows.Forms.Label();
            this._JurisdictionDataGridView = new System.Windows.Forms.DataGridView();
            this.dataGridViewCheckBoxColumn3 = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this._FunctionClassTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this._FunctionClassDataGridView = new System.Windows.Forms.DataGridView();
            this.dataGridViewCheckBoxColumn2 = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.label1 = new System.Windows.Forms.Label();
            this._FlowLayoutPanelButtons = new System.Windows.Forms.FlowLayoutPanel();
            this._CancelButton = new System.Windows.Forms.Button();
            this._ImportButton = new System.Windows.Forms.Button();
            this._ToolTip = new System.Windows.Forms.ToolTip(this.components);
            this._TableLayoutPanelMain.SuspendLayout();
            this._DataTypeTableLayoutPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._DataTypeDataGridView)).BeginInit();
            this._ContextMenuStrip.SuspendLayout();
            this._LegalSystemTableLayoutPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._LegalSystemDataGridView)).BeginInit();
            this._JurisdictionTableLayoutPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._JurisdictionDataGridView)).BeginInit();
            this._FunctionClassTableLayoutPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._FunctionClassDataGridView)).BeginInit();
            this._FlowLayoutPanelButtons.SuspendLayout();
            this.SuspendLayout();
            // 
            // _TableLayoutPanelMain
            // 
            this._TableLayoutPanelMain.AutoSize = true;
            this._TableLayoutPanelMain.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._TableLayoutPanelMain.BackColor = System.Drawing.SystemColors.Control;
            this._TableLayoutPanelMain.ColumnCount = 2;
            this._TableLayoutPanelMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this._TableLayoutPanelMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this._TableLayoutPanelMain.Controls.Add(this._DataTypeTableLayoutPanel, 0, 0);
            this._TableLayoutPanelMain.Controls.Add(this._LegalSystemTableLayoutPanel, 1, 0);
            this._TableLayoutPanelMain.Controls.Add(this._JurisdictionTableLayoutPanel, 0, 1);
            this._TableLayoutPanelMain.Controls.Add(this._FunctionClassTableLayoutPanel, 1, 1);
            this._TableLayoutPanelMain.Controls.Add(this._FlowLayoutPanelButtons, 1, 2);
            this._TableLayoutPanelMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this._TableLayoutPanelMain.Location = new System.Drawing.Point(0, 0);
            this._TableLayoutPanelMain.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this._TableLayoutPanelMain.Name = "_TableLayoutPanelMain";
            this._TableLayoutPanelMain.RowCount = 3;
            this._TableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this._TableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this._TableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._TableLayoutPanelMain.Size = new System.Drawing.Size(919, 775);
            this._TableLayoutPanelMain.TabIndex = 0;
            // 
            // _DataTypeTableLayoutPanel
            // 
            this._DataTypeTableLayoutPanel.AutoSize = true;
            this._DataTypeTableLayoutPanel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._DataTypeTableLayoutPanel.ColumnCount = 2;
            this._DataTypeTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this._DataTypeTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this._DataTypeTableLayoutPanel.Controls.Add(this.label4, 0, 0);
            this._DataTypeTableLayoutPanel.Controls.Add(this._DataTypeDataGridView, 0, 1);
            this._DataTypeTableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this._DataTypeTableLayoutPanel.Location = new System.Drawing.Point(3, 4);
            this._DataTypeTableLayoutPanel.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this._DataTypeTableLayoutPanel.Name = "_DataTypeTableLayoutPanel";
            this._DataTypeTableLayoutPanel.RowCount = 2;
            this._DataTypeTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._DataTypeTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this._DataTypeTableLayoutPanel.Size = new System.Drawing.Size(453, 352);
            this._DataTypeTableLayoutPanel.TabIndex = 17;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label4.Location = new System.Drawing.Point(0, 0);
            this.label4.Margin = new System.Windows.Forms.Padding(0);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(453, 19);
            this.label4.TabIndex = 30;
            this.label4.Text = "Data Type:";
            this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // _DataTypeDataGridView
            // 
            this._DataTypeDataGridView.AllowUserToAddRows = false;
            this._DataTypeDataGridView.AllowUserToDeleteRows = false;
            this._DataTypeDataGridView.AllowUserToResizeColumns = false;
            this._DataTypeDataGridView.AllowUserToResizeRows = false;
            this._DataTypeDataGridView.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.AllCells;
            this._DataTypeDataGridView.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.DisplayedCells;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Segoe UI", 10F);
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this._DataTypeDataGridView.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this._DataTypeDataGridView.ColumnHeadersHeight = 21;
            this._DataTypeDataGridView.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.selectedColumn});
            this._DataTypeDataGridView.ContextMenuStrip = this._ContextMenuStrip;
            this._DataTypeDataGridView.Dock = System.Windows.Forms.DockStyle.Fill;
            this._DataTypeDataGridView.Location = new System.Drawing.Point(3, 23);
            this._DataTypeDataGridView.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this._DataTypeDataGridView.MultiSelect = false;
            this._DataTypeDataGridView.Name = "_DataTypeDataGridView";
            this._DataTypeDataGridView.RowHeadersVisible = false;
            this._DataTypeDataGridView.RowHeadersWidth = 21;
            this._DataTypeDataGridView.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            this._DataTypeDataGridView.RowTemplate.Height = 21;
            this._DataTypeDataGridView.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this._DataTypeDataGridView.Size = new System.Drawing.Size(447, 325);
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
            // _ContextMenuStrip
            // 
            this._ContextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.selectAllToolStripMenuItem,
            this.clearAllToolStripMenuItem});
            this._ContextMenuStrip.Name = "_ContextMenuStrip";
            this._ContextMenuStrip.Size = new System.Drawing.Size(123, 48);
            // 
            // selectAllToolStripMenuItem
            // 
            this.selectAllToolStripMenuItem.Name = "selectAllToolStripMenuItem";
            this.selectAllToolStripMenuItem.Size = new System.Drawing.Size(122, 22);
            this.selectAllToolStripMenuItem.Text = "Select All";
            this.selectAllToolStripMenuItem.Click += new System.EventHandler(this.selectAllToolStripMenuItem_Click);
            // 
            // clearAllToolStripMenuItem
            // 
            this.clearAllToolStripMenuItem.Name = "clearAllToolStripMenuItem";
            this.clearAllToolStripMenuItem.Size = new System.Drawing.Size(122, 22);
            this.clearAllToolStripMenuItem.Text = "Clear All";
            this.clearAllToolStripMenuItem.Click += new System.EventHandler(this.clearAllToolStripMenuItem_Click);
            // 
            // _LegalSystemTableLayoutPanel
            // 
            this._LegalSystemTableLayoutPanel.AutoSize = true;
            this._LegalSystemTableLayoutPanel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._LegalSystemTableLayoutPanel.ColumnCount = 2;
            this._LegalSystemTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this._LegalSystemTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this._LegalSystemTableLayoutPanel.Controls.Add(this.label3, 0, 0);
            this._LegalSystemTableLayoutPanel.Controls.Add(this._LegalSystemDataGridView, 0, 1);
            this._LegalSystemTableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this._LegalSystemTableLayoutPanel.Location = new System.Drawing.Point(462, 4);
            this._LegalSystemTableLayoutPanel.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this._LegalSystemTableLayoutPanel.Name = "_LegalSystemTableLayoutPanel";
            this._LegalSystemTableLayoutPanel.RowCount = 2;
            this._LegalSystemTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._LegalSystemTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this._LegalSystemTableLayoutPanel.Size = new System.Drawing.Size(454, 352);
            this._LegalSystemTableLayoutPanel.TabIndex = 20;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label3.Location = new System.Drawing.Point(0, 0);
            this.label3.Margin = new System.Windows.Forms.Padding(0);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(454, 19);
            this.label3.TabIndex = 33;
            this.label3.Text = "Legal System:";
            this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // _LegalSystemDataGridView
            // 
            this._LegalSystemDataGridView.AllowUserToAddRows = false;
            this._LegalSystemDataGridView.AllowUserToDeleteRows = false;
            this._LegalSystemDataGridView.AllowUserToResizeColumns = false;
            this._LegalSystemDataGridView.AllowUserToResizeRows = false;
            this._LegalSystemDataGridView.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.AllCells;
            this._LegalSystemDataGridView.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.DisplayedCells;
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Segoe UI", 10F);
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this._LegalSystemDataGridView.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle2;
            this._LegalSystemDataGridView.ColumnHeadersHeight = 21;
            this._LegalSystemDataGridView.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.dataGridViewCheckBoxColumn1});
            this._LegalSystemDataGridView.ContextMenuStrip = this._ContextMenuStrip;
            this._LegalSystemDataGridView.Dock = System.Windows.Forms.DockStyle.Fill;
            this._LegalSystemDataGridView.Location = new System.Drawing.Point(3, 23);
            this._LegalSystemDataGridView.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this._LegalSystemDataGridView.MultiSelect = false;
            this._LegalSystemDataGridView.Name = "_LegalSystemDataGridView";
            this._LegalSystemDataGridView.RowHeadersVisible = false;
            this._LegalSystemDataGridView.RowHeadersWidth = 21;
            this._LegalSystemDataGridView.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            this._LegalSystemDataGridView.RowTemplate.Height = 21;
            this._LegalSystemDataGridView.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this._LegalSystemDataGridView.Size = new System.Drawing.Size(448, 325);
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
            // _JurisdictionTableLayoutPanel
            // 
            this._JurisdictionTableLayoutPanel.AutoSize = true;
            this._JurisdictionTableLayoutPanel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._JurisdictionTableLayoutPanel.ColumnCount = 1;
            this._JurisdictionTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this._JurisdictionTableLayoutPanel.Controls.Add(this.label2, 0, 0);
            this._JurisdictionTableLayoutPanel.Controls.Add(this._JurisdictionDataGridView, 0, 1);
            this._JurisdictionTableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this._JurisdictionTableLayoutPanel.Location = new System.Drawing.Point(3, 364);
            this._JurisdictionTableLayoutPanel.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this._JurisdictionTableLayoutPanel.Name = "_JurisdictionTableLayoutPanel";
            this._JurisdictionTableLayoutPanel.RowCount = 2;
            this._JurisdictionTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._JurisdictionTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this._JurisdictionTableLayoutPanel.Size = new System.Drawing.Size(453, 352);
            this._JurisdictionTableLayoutPanel.TabIndex = 22;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label2.Location = new System.Drawing.Point(0, 0);
            this.label2.Margin = new System.Windows.Forms.Padding(0);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(453, 19);
            this.label2.TabIndex = 32;
            this.label2.Text = "Jurisdiction:";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // _JurisdictionDataGridView
            // 
            this._JurisdictionDataGridView.AllowUserToAddRows = false;
            this._JurisdictionDataGridView.AllowUserToDeleteRows = false;
            this._JurisdictionDataGridView.AllowUserToResizeColumns = false;
            this._JurisdictionDataGridView.AllowUserToResizeRows = false;
            this._JurisdictionDataGridView.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.AllCells;
            this._JurisdictionDataGridView.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.DisplayedCells;
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle3.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle3.Font = new System.Drawing.Font("Segoe UI", 10F);
            dataGridViewCellStyle3.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this._JurisdictionDataGridView.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle3;
            this._JurisdictionDataGridView.ColumnHeadersHeight = 21;
            this._JurisdictionDataGridView.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.dataGridViewCheckBoxColumn3});
            this._JurisdictionDataGridView.ContextMenuStrip = this._ContextMenuStrip;
            this._JurisdictionDataGridView.Dock = System.Windows.Forms.DockStyle.Fill;
            this._JurisdictionDataGridView.Location = new System.Drawing.Point(3, 23);
            this._JurisdictionDataGridView.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this._JurisdictionDataGridView.MultiSelect = false;
            this._JurisdictionDataGridView.Name = "_JurisdictionDataGridView";
            this._JurisdictionDataGridView.RowHeadersVisible = false;
            this._JurisdictionDataGridView.RowHeadersWidth = 21;
            this._JurisdictionDataGridView.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            this._JurisdictionDataGridView.RowTemplate.Height = 21;
            this._JurisdictionDataGridView.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this._JurisdictionDataGridView.Size = new System.Drawing.Size(447, 325);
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
            // _FunctionClassTableLayoutPanel
            // 
            this._FunctionClassTableLayoutPanel.AutoSize = true;
            this._FunctionClassTableLayoutPanel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._FunctionClassTableLayoutPanel.ColumnCount = 1;
            this._FunctionClassTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this._FunctionClassTableLayoutPanel.Controls.Add(this._FunctionClassDataGridView, 0, 1);
            this._FunctionClassTableLayoutPanel.Controls.Add(this.label1, 0, 0);
            this._FunctionClassTableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this._FunctionClassTableLayoutPanel.Location = new System.Drawing.Point(462, 364);
            this._FunctionClassTableLayoutPanel.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this._FunctionClassTableLayoutPanel.Name = "_FunctionClassTableLayoutPanel";
            this._FunctionClassTableLayoutPanel.RowCount = 2;
            this._FunctionClassTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._FunctionClassTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this._FunctionClassTableLayoutPanel.Size = new System.Drawing.Size(454, 352);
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
            dataGridViewCellStyle4.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle4.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle4.Font = new System.Drawing.Font("Segoe UI", 10F);
            dataGridViewCellStyle4.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle4.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle4.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle4.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this._FunctionClassDataGridView.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle4;
            this._FunctionClassDataGridView.ColumnHeadersHeight = 21;
            this._FunctionClassDataGridView.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.dataGridViewCheckBoxColumn2});
            this._FunctionClassDataGridView.ContextMenuStrip = this._ContextMenuStrip;
            this._FunctionClassDataGridView.Dock = System.Windows.Forms.DockStyle.Fill;
            this._FunctionClassDataGridView.Location = new System.Drawing.Point(3, 23);
            this._FunctionClassDataGridView.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this._FunctionClassDataGridView.MultiSelect = false;
            this._FunctionClassDataGridView.Name = "_FunctionClassDataGridView";
            this._FunctionClassDataGridView.RowHeadersVisible = false;
            this._FunctionClassDataGridView.RowHeadersWidth = 21;
            this._FunctionClassDataGridView.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            this._FunctionClassDataGridView.RowTemplate.Height = 21;
            this._FunctionClassDataGridView.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this._FunctionClassDataGridView.Size = new System.Drawing.Size(448, 325);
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
            this.label1.Size = new System.Drawing.Size(454, 19);
            this.label1.TabIndex = 29;
            this.label1.Text = "Function Class:";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // _FlowLayoutPanelButtons
            // 
            this._FlowLayoutPanelButtons.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this._FlowLayoutPanelButtons.AutoSize = true;
            this._FlowLayoutPanelButtons.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._FlowLayoutPanelButtons.Controls.Add(this._CancelButton);
            this._FlowLayoutPanelButtons.Controls.Add(this._ImportButton);
            this._FlowLayoutPanelButtons.FlowDirection = System.Windows.Forms.FlowDirection.RightToLeft;
            this._FlowLayoutPanelButtons.Location = new System.Drawing.Point(748, 724);
            this._FlowLayoutPanelButtons.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this._FlowLayoutPanelButtons.Name = "_FlowLayoutPanelButtons";
            this._FlowLayoutPanelButtons.Size = new System.Drawing.Size(168, 46);
            this._FlowLayoutPanelButtons.TabIndex = 18;
            // 
            // _CancelButton
            // 
            this._CancelButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this._CancelButton.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._CancelButton.Location = new System.Drawing.Point(88, 4);
            this._CancelButton.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this._CancelButton.Name = "_CancelButton";
            this._CancelButton.Size = new System.Drawing.Size(77, 38);
            this._CancelButton.TabIndex = 13;
            this._CancelButton.Text = "&Cancel";
            this._CancelButton.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this._CancelButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this._CancelButton.UseVisualStyleBackColor = true;
            this._CancelButton.Click += new System.EventHandler(this._CancelButton_Click);
            // 
            // _ImportButton
            // 
            this._ImportButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this._ImportButton.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._ImportButton.Location = new System.Drawing.Point(3, 4);
            this._ImportButton.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this._ImportButton.Name = "_ImportButton";
            this._ImportButton.Size = new System.Drawing.Size(79, 38);
            this._ImportButton.TabIndex = 12;
            this._ImportButton.Text = "&Import";
            this._ImportButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this._ImportButton.UseVisualStyleBackColor = true;
            this._ImportButton.Click += new System.EventHandler(this._ImportButton_Click);
            // 
            // ImportRoadsoftDataForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 17F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.ClientSize = new System.Drawing.Size(919, 775);
            this.Controls.Add(this._TableLayoutPanelMain);
            this.Font = new System.Drawing.Font("Segoe UI", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Icon = global::VELVATEC.Roadsoft.Core.Properties.Resources.ImportToDatabase_32x32_icon;
            this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.MinimizeBox = false;
            this.Name = "ImportRoadsoftDataForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Import Roadsoft Data";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.ExportRoadsoftDataForm_FormClosing);
            this.Load += new System.EventHandler(this.ExportRoadsoftDataForm_Load);
            this._TableLayoutPanelMain.ResumeLayout(false);
            this._TableLayoutPanelMain.PerformLayout();
            this._DataTypeTableLayoutPanel.ResumeLayout(false);
            this._DataTypeTableLayoutPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._DataTypeDataGridView)).EndInit();
            this._ContextMenuStrip.ResumeLayout(false);
            this._LegalSystemTableLayoutPanel.ResumeLayout(false);
            this._LegalSystemTableLayoutPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._LegalSystemDataGridView)).EndInit();
            this._JurisdictionTableLayoutPanel.ResumeLayout(false);
            this._JurisdictionTableLayoutPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._JurisdictionDataGridView)).EndInit();
            this._FunctionClassTableLayoutPanel.ResumeLayout(false);
            this._FunctionClassTableLayoutPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._FunctionClassDataGridView)).EndInit();
            this._FlowLayoutPanelButtons.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.TableLayoutPanel _TableLayoutPanelMain;
        private System.Windows.Forms.ToolTip _ToolTip;
        private System.Windows.Forms.TableLayoutPanel _DataTypeTableLayoutPanel;
        private System.Windows.Forms.DataGridView _DataTypeDataGridView;
        private System.Windows.Forms.DataGridViewCheckBoxColumn selectedColumn;
        private System.Windows.Forms.TableLayoutPanel _JurisdictionTableLayoutPanel;
        private System.Windows.Forms.TableLayoutPanel _FunctionClassTableLayoutPanel;
        private System.Windows.Forms.DataGridView _FunctionClassDataGridView;
        private System.Windows.Forms.DataGridViewCheckBoxColumn dataGridViewCheckBoxColumn2;
        private System.Windows.Forms.TableLayoutPanel _LegalSystemTableLayoutPanel;
        private System.Windows.Forms.DataGridView _LegalSystemDataGridView;
        private System.Windows.Forms.DataGridViewCheckBoxColumn dataGridViewCheckBoxColumn1;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.DataGridView _JurisdictionDataGridView;
        private System.Windows.Forms.DataGridViewCheckBoxColumn dataGridViewCheckBoxColumn3;
        private System.Windows.Forms.ContextMenuStrip _ContextMenuStrip;
        private System.Windows.Forms.ToolStripMenuItem selectAllToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem clearAllToolStripMenuItem;
        private System.Windows.Forms.FlowLayoutPanel _FlowLayoutPanelButtons;
        private System.Windows.Forms.Button _CancelButton;
        private System.Windows.Forms.Button _ImportButton;
    }
}
