namespace VELVATEC.Roadsoft.Core
{
    partial class DataInterfaceForm
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this._SupportTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this._RecordCountInQueueLabel = new System.Windows.Forms.Label();
            this._RecordCountLabel = new System.Windows.Forms.Label();
            this._FlowLayoutPanel = new System.Windows.Forms.FlowLayoutPanel();
            this._CancelButton = new System.Windows.Forms.Button();
            this._ApplySelectionButton = new System.Windows.Forms.Button();
            this._ReportButton = new System.Windows.Forms.Button();
            this._ExportFileButton = new System.Windows.Forms.Button();
            this._GenerateWorkOrdersButton = new System.Windows.Forms.Button();
            this._OpenWorkOrderLabel = new System.Windows.Forms.Label();
            this._FilterTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this._FieldsDataGridView = new System.Windows.Forms.DataGridView();
            this._SearchTextBox = new DALRINOR.WinForms.Controls.SearchTextBox();
            this._CriteriaTextBox = new System.Windows.Forms.TextBox();
            this._AdvancedFilterButton = new System.Windows.Forms.Button();
            this._ApplyButton = new System.Windows.Forms.Button();
            this._LimitedCheckbox = new System.Windows.Forms.CheckBox();
            this._SelectedAssetsDataGridView = new System.Windows.Forms.DataGridView();
            this._CheckContextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this._CheckAllToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._UnCheckAllToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this._CheckHighlightedToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._UnCheckHighlightedSupportsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._QueueContextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this._ClearQueueToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this._AddQueueToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._RemoveQueueToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._ApplySelectionContextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this._FromQueueToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._FromHighlightedToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._UseQueueOrGridContextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this._UseQueueToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._UseEntireGridToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._ExportFileContextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this._TextFileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._CSVFileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._DBFFileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._XMLFileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._KMLFileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._ShapefileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._SelectReportContextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this._ResponsiveUITimer = new System.Windows.Forms.Timer(this.components);
            this._GenerateWorkOrdersContextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem2 = new System.Windows.Forms.ToolStripMenuItem();
            this._SupportTableLayoutPanel.SuspendLayout();
            this._FlowLayoutPanel.SuspendLayout();
            this._FilterTableLayoutPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._FieldsDataGridView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._SelectedAssetsDataGridView)).BeginInit();
            this._CheckContextMenuStrip.SuspendLayout();
            this._QueueContextMenuStrip.SuspendLayout();
            this._ApplySelectionContextMenuStrip.SuspendLayout();
            this._UseQueueOrGridContextMenuStrip.SuspendLayout();
            this._ExportFileContextMenuStrip.SuspendLayout();
            this._GenerateWorkOrdersContextMenuStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // _SupportTableLayoutPanel
            // 
            this._SupportTableLayoutPanel.AutoSize = true;
            this._SupportTableLayoutPanel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._SupportTableLayoutPanel.ColumnCount = 4;
            this._SupportTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 300F));
            this._SupportTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 170F));
            this._SupportTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this._SupportTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this._SupportTableLayoutPanel.Controls.Add(this._RecordCountInQueueLabel, 0, 1);
            this._SupportTableLayoutPanel.Controls.Add(this._RecordCountLabel, 1, 1);
            this._SupportTableLayoutPanel.Controls.Add(this._FlowLayoutPanel, 2, 1);
            this._SupportTableLayoutPanel.Controls.Add(this._FilterTableLayoutPanel, 0, 0);
            this._SupportTableLayoutPanel.Controls.Add(this._SelectedAssetsDataGridView, 1, 0);
            this._SupportTableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this._SupportTableLayoutPanel.Location = new System.Drawing.Point(0, 0);
            this._SupportTableLayoutPanel.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this._SupportTableLayoutPanel.Name = "_SupportTableLayoutPanel";
            this._SupportTableLayoutPanel.RowCount = 2;
            this._SupportTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this._SupportTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 43F));
            this._SupportTableLayoutPanel.Size = new System.Drawing.Size(1304, 853);
            this._SupportTableLayoutPanel.TabIndex = 28;
            // 
            // _RecordCountInQueueLabel
            // 
            this._RecordCountInQueueLabel.AutoSize = true;
            this._RecordCountInQueueLabel.Location = new System.Drawing.Point(3, 810);
            this._RecordCountInQueueLabel.Name = "_RecordCountInQueueLabel";
            this._RecordCountInQueueLabel.Size = new System.Drawing.Size(120, 19);
            this._RecordCountInQueueLabel.TabIndex = 47;
            this._RecordCountInQueueLabel.Text = "0 Assets in Queue";
            // 
            // _RecordCountLabel
            // 
            this._RecordCountLabel.AutoSize = true;
            this._RecordCountLabel.Location = new System.Drawing.Point(303, 810);
            this._RecordCountLabel.Name = "_RecordCountLabel";
            this._RecordCountLabel.Size = new System.Drawing.Size(60, 19);
            this._RecordCountLabel.TabIndex = 46;
            this._RecordCountLabel.Text = "0 Assets";
            // 
            // _FlowLayoutPanel
            // 
            this._FlowLayoutPanel.AutoSize = true;
            this._FlowLayoutPanel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._SupportTableLayoutPanel.SetColumnSpan(this._FlowLayoutPanel, 2);
            this._FlowLayoutPanel.Controls.Add(this._CancelButton);
            this._FlowLayoutPanel.Controls.Add(this._ApplySelectionButton);
            this._FlowLayoutPanel.Controls.Add(this._ReportButton);
            this._FlowLayoutPanel.Controls.Add(this._ExportFileButton);
            this._FlowLayoutPanel.Controls.Add(this._GenerateWorkOrdersButton);
            this._FlowLayoutPanel.Controls.Add(this._OpenWorkOrderLabel);
            this._FlowLayoutPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
            this._FlowLayoutPanel.FlowDirection = System.Windows.Forms.FlowDirection.RightToLeft;
            this._FlowLayoutPanel.Location = new System.Drawing.Point(471, 811);
            this._FlowLayoutPanel.Margin = new System.Windows.Forms.Padding(1);
            this._FlowLayoutPanel.Name = "_FlowLayoutPanel";
            this._FlowLayoutPanel.Padding = new System.Windows.Forms.Padding(3);
            this._FlowLayoutPanel.Size = new System.Drawing.Size(832, 41);
            this._FlowLayoutPanel.TabIndex = 43;
            this._FlowLayoutPanel.WrapContents = false;
            // 
            // _CancelButton
            // 
            this._CancelButton.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this._CancelButton.AutoSize = true;
            this._CancelButton.Location = new System.Drawing.Point(742, 4);
            this._CancelButton.Margin = new System.Windows.Forms.Padding(1);
            this._CancelButton.Name = "_CancelButton";
            this._CancelButton.Size = new System.Drawing.Size(83, 34);
            this._CancelButton.TabIndex = 32;
            this._CancelButton.Text = "&Close";
            this._CancelButton.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this._CancelButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this._CancelButton.UseVisualStyleBackColor = true;
            this._CancelButton.Click += new System.EventHandler(this._CancelButton_Click);
            // 
            // _ApplySelectionButton
            // 
            this._ApplySelectionButton.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this._ApplySelectionButton.AutoSize = true;
            this._ApplySelectionButton.Location = new System.Drawing.Point(595, 4);
            this._ApplySelectionButton.Margin = new System.Windows.Forms.Padding(1);
            this._ApplySelectionButton.Name = "_ApplySelectionButton";
            this._ApplySelectionButton.Size = new System.Drawing.Size(145, 34);
            this._ApplySelectionButton.TabIndex = 33;
            this._ApplySelectionButton.Text = "Apply as &Selection";
            this._ApplySelectionButton.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this._ApplySelectionButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this._ApplySelectionButton.UseVisualStyleBackColor = true;
            this._ApplySelectionButton.Click += new System.EventHandler(this._ApplySelectionButton_Click);
            // 
            // _ReportButton
            // 
            this._ReportButton.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this._ReportButton.AutoSize = true;
            this._ReportButton.Location = new System.Drawing.Point(451, 4);
            this._ReportButton.Margin = new System.Windows.Forms.Padding(1);
            this._ReportButton.Name = "_ReportButton";
            this._ReportButton.Size = new System.Drawing.Size(142, 34);
            this._ReportButton.TabIndex = 36;
            this._ReportButton.Text = "&Generate Reports";
            this._ReportButton.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this._ReportButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this._ReportButton.UseVisualStyleBackColor = true;
            this._ReportButton.Click += new System.EventHandler(this._ReportButton_Click);
            // 
            // _ExportFileButton
            // 
            this._ExportFileButton.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this._ExportFileButton.AutoSize = true;
            this._ExportFileButton.Location = new System.Drawing.Point(322, 4);
            this._ExportFileButton.Margin = new System.Windows.Forms.Padding(1);
            this._ExportFileButton.Name = "_ExportFileButton";
            this._ExportFileButton.Size = new System.Drawing.Size(127, 34);
            this._ExportFileButton.TabIndex = 37;
            this._ExportFileButton.Text = "&Export as File";
            this._ExportFileButton.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this._ExportFileButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this._ExportFileButton.UseVisualStyleBackColor = true;
            this._ExportFileButton.Click += new System.EventHandler(this._ExportFileButton_Click);
            // 
            // _GenerateWorkOrdersButton
            // 
            this._GenerateWorkOrdersButton.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this._GenerateWorkOrdersButton.AutoSize = true;
            this._GenerateWorkOrdersButton.Location = new System.Drawing.Point(147, 4);
            this._GenerateWorkOrdersButton.Margin = new System.Windows.Forms.Padding(1);
            this._GenerateWorkOrdersButton.Name = "_GenerateWorkOrdersButton";
            this._GenerateWorkOrdersButton.Size = new System.Drawing.Size(173, 34);
            this._GenerateWorkOrdersButton.TabIndex = 38;
            this._GenerateWorkOrdersButton.Text = "&Generate Work Orders";
            this._GenerateWorkOrdersButton.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this._GenerateWorkOrdersButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this._GenerateWorkOrdersButton.UseVisualStyleBackColor = true;
            this._GenerateWorkOrdersButton.Visible = false;
            this._GenerateWorkOrdersButton.Click += new System.EventHandler(this._GenerateWorkOrdersButton_Click);
            // 
            // _OpenWorkOrderLabel
            // 
            this._OpenWorkOrderLabel.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this._OpenWorkOrderLabel.AutoSize = true;
            this._OpenWorkOrderLabel.BackColor = System.Drawing.Color.DarkKhaki;
            this._OpenWorkOrderLabel.Location = new System.Drawing.Point(5, 11);
            this._OpenWorkOrderLabel.Name = "_OpenWorkOrderLabel";
            this._OpenWorkOrderLabel.Size = new System.Drawing.Size(138, 19);
            this._OpenWorkOrderLabel.TabIndex = 47;
            this._OpenWorkOrderLabel.Text = "Has open work order";
            // 
            // _FilterTableLayoutPanel
            // 
            this._FilterTableLayoutPanel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._FilterTableLayoutPanel.ColumnCount = 2;
            this._FilterTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this._FilterTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this._FilterTableLayoutPanel.Controls.Add(this._FieldsDataGridView, 0, 4);
            this._FilterTableLayoutPanel.Controls.Add(this._SearchTextBox, 0, 3);
            this._FilterTableLayoutPanel.Controls.Add(this._CriteriaTextBox, 0, 2);
            this._FilterTableLayoutPanel.Controls.Add(this._AdvancedFilterButton, 0, 1);
            this._FilterTableLayoutPanel.Controls.Add(this._ApplyButton, 1, 1);
            this._FilterTableLayoutPanel.Controls.Add(this._LimitedCheckbox, 0, 0);
            this._FilterTableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this._FilterTableLayoutPanel.Location = new System.Drawing.Point(1, 1);
            this._FilterTableLayoutPanel.Margin = new System.Windows.Forms.Padding(1);
            this._FilterTableLayoutPanel.Name = "_FilterTableLayoutPanel";
            this._FilterTableLayoutPanel.RowCount = 5;
            this._FilterTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._FilterTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._FilterTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 29.97199F));
            this._FilterTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this._FilterTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 70.02801F));
            this._FilterTableLayoutPanel.Size = new System.Drawing.Size(298, 808);
            this._FilterTableLayoutPanel.TabIndex = 42;
            // 
            // _FieldsDataGridView
            // 
            this._FieldsDataGridView.AllowDrop = true;
            this._FieldsDataGridView.AllowUserToAddRows = false;
            this._FieldsDataGridView.AllowUserToDeleteRows = false;
            this._FieldsDataGridView.AllowUserToResizeRows = false;
            this._FieldsDataGridView.BackgroundColor = System.Drawing.SystemColors.ControlLight;
            this._FieldsDataGridView.ColumnHeadersHeight = 21;
            this._FieldsDataGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this._FilterTableLayoutPanel.SetColumnSpan(this._FieldsDataGridView, 2);
            this._FieldsDataGridView.Dock = System.Windows.Forms.DockStyle.Fill;
            this._FieldsDataGridView.EnableHeadersVisualStyles = false;
            this._FieldsDataGridView.Location = new System.Drawing.Point(3, 312);
            this._FieldsDataGridView.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this._FieldsDataGridView.Name = "_FieldsDataGridView";
            this._FieldsDataGridView.RowHeadersVisible = false;
            this._FieldsDataGridView.RowHeadersWidth = 21;
            this._FieldsDataGridView.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            this._FieldsDataGridView.RowTemplate.Height = 21;
            this._FieldsDataGridView.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this._FieldsDataGridView.Size = new System.Drawing.Size(292, 492);
            this._FieldsDataGridView.TabIndex = 43;
            this._FieldsDataGridView.DragDrop += new System.Windows.Forms.DragEventHandler(this._FieldsDataGridView_DragDrop);
            this._FieldsDataGridView.DragOver += new System.Windows.Forms.DragEventHandler(this._FieldsDataGridView_DragOver);
            this._FieldsDataGridView.MouseClick += new System.Windows.Forms.MouseEventHandler(this._FieldsDataGridView_MouseClick);
            this._FieldsDataGridView.MouseDown += new System.Windows.Forms.MouseEventHandler(this._FieldsDataGridView_MouseDown);
            this._FieldsDataGridView.MouseMove += new System.Windows.Forms.MouseEventHandler(this._FieldsDataGridView_MouseMove);
            // 
            // _SearchTextBox
            // 
            this._SearchTextBox.AutoSize = true;
            this._FilterTableLayoutPanel.SetColumnSpan(this._SearchTextBox, 2);
            this._SearchTextBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this._SearchTextBox.Font = new System.Drawing.Font("Segoe UI", 10F);
            this._SearchTextBox.Location = new System.Drawing.Point(3, 282);
            this._SearchTextBox.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this._SearchTextBox.Name = "_SearchTextBox";
            this._SearchTextBox.SearchPrompt = "Search column list";
            this._SearchTextBox.Size = new System.Drawing.Size(292, 22);
            this._SearchTextBox.TabIndex = 42;
            this._SearchTextBox.Search += new System.EventHandler(this._SearchTextBox_Search);
            // 
            // _CriteriaTextBox
            // 
            this._FilterTableLayoutPanel.SetColumnSpan(this._CriteriaTextBox, 2);
            this._CriteriaTextBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this._CriteriaTextBox.Location = new System.Drawing.Point(3, 68);
            this._CriteriaTextBox.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this._CriteriaTextBox.Multiline = true;
            this._CriteriaTextBox.Name = "_CriteriaTextBox";
            this._CriteriaTextBox.ReadOnly = true;
            this._CriteriaTextBox.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this._CriteriaTextBox.Size = new System.Drawing.Size(292, 206);
            this._CriteriaTextBox.TabIndex = 38;
            // 
            // _AdvancedFilterButton
            // 
            this._AdvancedFilterButton.AutoSize = true;
            this._AdvancedFilterButton.Location = new System.Drawing.Point(0, 31);
            this._AdvancedFilterButton.Margin = new System.Windows.Forms.Padding(0);
            this._AdvancedFilterButton.Name = "_AdvancedFilterButton";
            this._AdvancedFilterButton.Padding = new System.Windows.Forms.Padding(1);
            this._AdvancedFilterButton.Size = new System.Drawing.Size(151, 33);
            this._AdvancedFilterButton.TabIndex = 39;
            this._AdvancedFilterButton.Text = "&Open Filter Builder";
            this._AdvancedFilterButton.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this._AdvancedFilterButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this._AdvancedFilterButton.UseVisualStyleBackColor = true;
            this._AdvancedFilterButton.Click += new System.EventHandler(this._AdvancedFilterButton_Click);
            // 
            // _ApplyButton
            // 
            this._ApplyButton.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this._ApplyButton.AutoSize = true;
            this._ApplyButton.Location = new System.Drawing.Point(215, 31);
            this._ApplyButton.Margin = new System.Windows.Forms.Padding(0);
            this._ApplyButton.Name = "_ApplyButton";
            this._ApplyButton.Padding = new System.Windows.Forms.Padding(1);
            this._ApplyButton.Size = new System.Drawing.Size(83, 33);
            this._ApplyButton.TabIndex = 39;
            this._ApplyButton.Text = "&Apply";
            this._ApplyButton.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this._ApplyButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this._ApplyButton.UseVisualStyleBackColor = true;
            this._ApplyButton.Click += new System.EventHandler(this._UpdateButton_Click);
            // 
            // _LimitedCheckbox
            // 
            this._LimitedCheckbox.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this._LimitedCheckbox.AutoSize = true;
            this._LimitedCheckbox.Location = new System.Drawing.Point(3, 4);
            this._LimitedCheckbox.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this._LimitedCheckbox.Name = "_LimitedCheckbox";
            this._LimitedCheckbox.Size = new System.Drawing.Size(178, 23);
            this._LimitedCheckbox.TabIndex = 40;
            this._LimitedCheckbox.Text = "Limit to Original Dataset";
            this._LimitedCheckbox.UseVisualStyleBackColor = true;
            this._LimitedCheckbox.CheckedChanged += new System.EventHandler(this._LimitedCheckbox_CheckedChanged);
            // 
            // _SelectedAssetsDataGridView
            // 
            this._SelectedAssetsDataGridView.AllowUserToAddRows = false;
            this._SelectedAssetsDataGridView.AllowUserToDeleteRows = false;
            this._SelectedAssetsDataGridView.AllowUserToResizeRows = false;
            this._SelectedAssetsDataGridView.BackgroundColor = System.Drawing.SystemColors.ControlLight;
            this._SelectedAssetsDataGridView.ColumnHeadersHeight = 21;
            this._SupportTableLayoutPanel.SetColumnSpan(this._SelectedAssetsDataGridView, 3);
            this._SelectedAssetsDataGridView.Dock = System.Windows.Forms.DockStyle.Fill;
            this._SelectedAssetsDataGridView.Location = new System.Drawing.Point(303, 4);
            this._SelectedAssetsDataGridView.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this._SelectedAssetsDataGridView.Name = "_SelectedAssetsDataGridView";
            this._SelectedAssetsDataGridView.ReadOnly = true;
            this._SelectedAssetsDataGridView.RowHeadersVisible = false;
            this._SelectedAssetsDataGridView.RowHeadersWidth = 21;
            this._SelectedAssetsDataGridView.RowTemplate.Height = 21;
            this._SelectedAssetsDataGridView.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this._SelectedAssetsDataGridView.Size = new System.Drawing.Size(998, 802);
            this._SelectedAssetsDataGridView.TabIndex = 26;
            this._SelectedAssetsDataGridView.DataSourceChanged += new System.EventHandler(this._SelectedAssetsDataGridView_DataSourceChanged);
            this._SelectedAssetsDataGridView.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this._SelectedAssetsDataGridView_CellDoubleClick);
            this._SelectedAssetsDataGridView.CellMouseClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this._SelectedAssetsDataGridView_CellMouseClick);
            this._SelectedAssetsDataGridView.RowPrePaint += new System.Windows.Forms.DataGridViewRowPrePaintEventHandler(this._SelectedAssetsDataGridView_RowPrePaint);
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
            this._CheckContextMenuStrip.Size = new System.Drawing.Size(222, 98);
            // 
            // _CheckAllToolStripMenuItem
            // 
            this._CheckAllToolStripMenuItem.Name = "_CheckAllToolStripMenuItem";
            this._CheckAllToolStripMenuItem.Size = new System.Drawing.Size(221, 22);
            this._CheckAllToolStripMenuItem.Text = "Check All";
            this._CheckAllToolStripMenuItem.Click += new System.EventHandler(this._CheckAllToolStripMenuItem_Click);
            // 
            // _UnCheckAllToolStripMenuItem
            // 
            this._UnCheckAllToolStripMenuItem.Name = "_UnCheckAllToolStripMenuItem";
            this._UnCheckAllToolStripMenuItem.Size = new System.Drawing.Size(221, 22);
            this._UnCheckAllToolStripMenuItem.Text = "UnCheck All";
            this._UnCheckAllToolStripMenuItem.Click += new System.EventHandler(this._UnCheckAllToolStripMenuItem_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(218, 6);
            // 
            // _CheckHighlightedToolStripMenuItem
            // 
            this._CheckHighlightedToolStripMenuItem.Name = "_CheckHighlightedToolStripMenuItem";
            this._CheckHighlightedToolStripMenuItem.Size = new System.Drawing.Size(221, 22);
            this._CheckHighlightedToolStripMenuItem.Text = "Check Highlighted Fields";
            this._CheckHighlightedToolStripMenuItem.Click += new System.EventHandler(this._CheckHighlightedToolStripMenuItem_Click);
            // 
            // _UnCheckHighlightedSupportsToolStripMenuItem
            // 
            this._UnCheckHighlightedSupportsToolStripMenuItem.Name = "_UnCheckHighlightedSupportsToolStripMenuItem";
            this._UnCheckHighlightedSupportsToolStripMenuItem.Size = new System.Drawing.Size(221, 22);
            this._UnCheckHighlightedSupportsToolStripMenuItem.Text = "UnCheck Highlighted Fields";
            this._UnCheckHighlightedSupportsToolStripMenuItem.Click += new System.EventHandler(this._UnCheckHighlightedSupportsToolStripMenuItem_Click);
            // 
            // _QueueContextMenuStrip
            // 
            this._QueueContextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this._ClearQueueToolStripMenuItem,
            this.toolStripSeparator2,
            this._AddQueueToolStripMenuItem,
            this._RemoveQueueToolStripMenuItem});
            this._QueueContextMenuStrip.Name = "_CheckContextMenuStrip";
            this._QueueContextMenuStrip.Size = new System.Drawing.Size(187, 76);
            // 
            // _ClearQueueToolStripMenuItem
            // 
            this._ClearQueueToolStripMenuItem.Name = "_ClearQueueToolStripMenuItem";
            this._ClearQueueToolStripMenuItem.Size = new System.Drawing.Size(186, 22);
            this._ClearQueueToolStripMenuItem.Text = "Clear Queue";
            this._ClearQueueToolStripMenuItem.Click += new System.EventHandler(this._ClearQueueToolStripMenuItem_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(183, 6);
            // 
            // _AddQueueToolStripMenuItem
            // 
            this._AddQueueToolStripMenuItem.Name = "_AddQueueToolStripMenuItem";
            this._AddQueueToolStripMenuItem.Size = new System.Drawing.Size(186, 22);
            this._AddQueueToolStripMenuItem.Text = "Add to Queue";
            this._AddQueueToolStripMenuItem.Click += new System.EventHandler(this._AddQueueToolStripMenuItem_Click);
            // 
            // _RemoveQueueToolStripMenuItem
            // 
            this._RemoveQueueToolStripMenuItem.Name = "_RemoveQueueToolStripMenuItem";
            this._RemoveQueueToolStripMenuItem.Size = new System.Drawing.Size(186, 22);
            this._RemoveQueueToolStripMenuItem.Text = "Remove From Queue";
            this._RemoveQueueToolStripMenuItem.Click += new System.EventHandler(this._RemoveQueueToolStripMenuItem_Click);
            // 
            // _ApplySelectionContextMenuStrip
            // 
            this._ApplySelectionContextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this._FromQueueToolStripMenuItem,
            this._FromHighlightedToolStripMenuItem});
            this._ApplySelectionContextMenuStrip.Name = "_CheckContextMenuStrip";
            this._ApplySelectionContextMenuStrip.Size = new System.Drawing.Size(169, 48);
            // 
            // _FromQueueToolStripMenuItem
            // 
            this._FromQueueToolStripMenuItem.Name = "_FromQueueToolStripMenuItem";
            this._FromQueueToolStripMenuItem.Size = new System.Drawing.Size(168, 22);
            this._FromQueueToolStripMenuItem.Text = "From Queue";
            this._FromQueueToolStripMenuItem.Click += new System.EventHandler(this._FromQueueToolStripMenuItem_Click);
            // 
            // _FromHighlightedToolStripMenuItem
            // 
            this._FromHighlightedToolStripMenuItem.Name = "_FromHighlightedToolStripMenuItem";
            this._FromHighlightedToolStripMenuItem.Size = new System.Drawing.Size(168, 22);
            this._FromHighlightedToolStripMenuItem.Text = "From Highlighted";
            this._FromHighlightedToolStripMenuItem.Click += new System.EventHandler(this._FromHighlightedToolStripMenuItem_Click);
            // 
            // _UseQueueOrGridContextMenuStrip
            // 
            this._UseQueueOrGridContextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this._UseQueueToolStripMenuItem,
            this._UseEntireGridToolStripMenuItem});
            this._UseQueueOrGridContextMenuStrip.Name = "_CheckContextMenuStrip";
            this._UseQueueOrGridContextMenuStrip.Size = new System.Drawing.Size(152, 48);
            // 
            // _UseQueueToolStripMenuItem
            // 
            this._UseQueueToolStripMenuItem.Name = "_UseQueueToolStripMenuItem";
            this._UseQueueToolStripMenuItem.Size = new System.Drawing.Size(151, 22);
            this._UseQueueToolStripMenuItem.Text = "Use Queue";
            this._UseQueueToolStripMenuItem.Click += new System.EventHandler(this._UseQueueToolStripMenuItem_Click);
            // 
            // _UseEntireGridToolStripMenuItem
            // 
            this._UseEntireGridToolStripMenuItem.Name = "_UseEntireGridToolStripMenuItem";
            this._UseEntireGridToolStripMenuItem.Size = new System.Drawing.Size(151, 22);
            this._UseEntireGridToolStripMenuItem.Text = "Use Entire Grid";
            this._UseEntireGridToolStripMenuItem.Click += new System.EventHandler(this._UseEntireGridToolStripMenuItem_Click);
            // 
            // _ExportFileContextMenuStrip
            // 
            this._ExportFileContextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this._TextFileToolStripMenuItem,
            this._CSVFileToolStripMenuItem,
            this._DBFFileToolStripMenuItem,
            this._XMLFileToolStripMenuItem,
            this._KMLFileToolStripMenuItem,
            this._ShapefileToolStripMenuItem});
            this._ExportFileContextMenuStrip.Name = "_CheckContextMenuStrip";
            this._ExportFileContextMenuStrip.Size = new System.Drawing.Size(341, 136);
            // 
            // _TextFileToolStripMenuItem
            // 
            this._TextFileToolStripMenuItem.Name = "_TextFileToolStripMenuItem";
            this._TextFileToolStripMenuItem.Size = new System.Drawing.Size(340, 22);
            this._TextFileToolStripMenuItem.Text = "TXT - Tab-Delimited text file";
            this._TextFileToolStripMenuItem.Click += new System.EventHandler(this._TextFileToolStripMenuItem_Click);
            // 
            // _CSVFileToolStripMenuItem
            // 
            this._CSVFileToolStripMenuItem.Name = "_CSVFileToolStripMenuItem";
            this._CSVFileToolStripMenuItem.Size = new System.Drawing.Size(340, 22);
            this._CSVFileToolStripMenuItem.Text = "CSV - Comma-Separated Values file";
            this._CSVFileToolStripMenuItem.Click += new System.EventHandler(this._CSVFileToolStripMenuItem_Click);
            // 
            // _DBFFileToolStripMenuItem
            // 
            this._DBFFileToolStripMenuItem.Name = "_DBFFileToolStripMenuItem";
            this._DBFFileToolStripMenuItem.Size = new System.Drawing.Size(340, 22);
            this._DBFFileToolStripMenuItem.Text = "DBF - Database file";
            this._DBFFileToolStripMenuItem.Click += new System.EventHandler(this._DBFFileToolStripMenuItem_Click);
            // 
            // _XMLFileToolStripMenuItem
            // 
            this._XMLFileToolStripMenuItem.Name = "_XMLFileToolStripMenuItem";
            this._XMLFileToolStripMenuItem.Size = new System.Drawing.Size(340, 22);
            this._XMLFileToolStripMenuItem.Text = "XML - Extensible Markup Language file";
            this._XMLFileToolStripMenuItem.Click += new System.EventHandler(this._XMLFileToolStripMenuItem_Click);
            // 
            // _KMLFileToolStripMenuItem
            // 
            this._KMLFileToolStripMenuItem.Name = "_KMLFileToolStripMenuItem";
            this._KMLFileToolStripMenuItem.Size = new System.Drawing.Size(340, 22);
            this._KMLFileToolStripMenuItem.Text = "KML - Google Earth Keyhole Markup Language file";
            this._KMLFileToolStripMenuItem.Click += new System.EventHandler(this._KMLFileToolStripMenuItem_Click);
            // 
            // _ShapefileToolStripMenuItem
            // 
            this._ShapefileToolStripMenuItem.Name = "_ShapefileToolStripMenuItem";
            this._ShapefileToolStripMenuItem.Size = new System.Drawing.Size(340, 22);
            this._ShapefileToolStripMenuItem.Text = "Shapefile - ESRI Shapefile";
            this._ShapefileToolStripMenuItem.Click += new System.EventHandler(this._ShapefileToolStripMenuItem_Click);
            // 
            // _SelectReportContextMenuStrip
            // 
            this._SelectReportContextMenuStrip.Name = "_SelectReportContextMenuStrip";
            this._SelectReportContextMenuStrip.Size = new System.Drawing.Size(61, 4);
            // 
            // _ResponsiveUITimer
            // 
            this._ResponsiveUITimer.Interval = 500;
            // 
            // _GenerateWorkOrdersContextMenuStrip
            // 
            this._GenerateWorkOrdersContextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItem1,
            this.toolStripMenuItem2});
            this._GenerateWorkOrdersContextMenuStrip.Name = "_CheckContextMenuStrip";
            this._GenerateWorkOrdersContextMenuStrip.Size = new System.Drawing.Size(169, 48);
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            this.toolStripMenuItem1.Size = new System.Drawing.Size(168, 22);
            this.toolStripMenuItem1.Text = "From Queue";
            // 
            // toolStripMenuItem2
            // 
            this.toolStripMenuItem2.Name = "toolStripMenuItem2";
            this.toolStripMenuItem2.Size = new System.Drawing.Size(168, 22);
            this.toolStripMenuItem2.Text = "From Highlighted";
            // 
            // DataInterfaceForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 17F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoValidate = System.Windows.Forms.AutoValidate.EnableAllowFocusChange;
            this.BackColor = System.Drawing.SystemColors.Menu;
            this.ClientSize = new System.Drawing.Size(1304, 853);
            this.Controls.Add(this._SupportTableLayoutPanel);
            this.DoubleBuffered = true;
            this.ForeColor = System.Drawing.SystemColors.ControlText;
            this.Icon = global::VELVATEC.Roadsoft.Core.Properties.Resources.controlgroup;
            this.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.Name = "DataInterfaceForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Data Interface";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.DataInterfaceForm_FormClosing);
            this._SupportTableLayoutPanel.ResumeLayout(false);
            this._SupportTableLayoutPanel.PerformLayout();
            this._FlowLayoutPanel.ResumeLayout(false);
            this._FlowLayoutPanel.PerformLayout();
            this._FilterTableLayoutPanel.ResumeLayout(false);
            this._FilterTableLayoutPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._FieldsDataGridView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._SelectedAssetsDataGridView)).EndInit();
            this._CheckContextMenuStrip.ResumeLayout(false);
            this._QueueContextMenuStrip.ResumeLayout(false);
            this._ApplySelectionContextMenuStrip.ResumeLayout(false);
            this._UseQueueOrGridContextMenuStrip.ResumeLayout(false);
            this._ExportFileContextMenuStrip.ResumeLayout(false);
            this._GenerateWorkOrdersContextMenuStrip.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.TableLayoutPanel _SupportTableLayoutPanel;
        private System.Windows.Forms.DataGridView _SelectedAssetsDataGridView;
        private System.Windows.Forms.ContextMenuStrip _CheckContextMenuStrip;
        private System.Windows.Forms.ToolStripMenuItem _CheckAllToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem _CheckHighlightedToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem _UnCheckHighlightedSupportsToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem _UnCheckAllToolStripMenuItem;
        private System.Windows.Forms.ContextMenuStrip _QueueContextMenuStrip;
        private System.Windows.Forms.ToolStripMenuItem _ClearQueueToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripMenuItem _AddQueueToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem _RemoveQueueToolStripMenuItem;
        private System.Windows.Forms.ContextMenuStrip _ApplySelectionContextMenuStrip;
        private System.Windows.Forms.ToolStripMenuItem _FromQueueToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem _FromHighlightedToolStripMenuItem;
        private System.Windows.Forms.ContextMenuStrip _UseQueueOrGridContextMenuStrip;
        private System.Windows.Forms.ToolStripMenuItem _UseQueueToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem _UseEntireGridToolStripMenuItem;
        private System.Windows.Forms.ContextMenuStrip _ExportFileContextMenuStrip;
        private System.Windows.Forms.ToolStripMenuItem _TextFileToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem _CSVFileToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem _DBFFileToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem _XMLFileToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem _KMLFileToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem _ShapefileToolStripMenuItem;
        private System.Windows.Forms.ContextMenuStrip _SelectReportContextMenuStrip;
        private System.Windows.Forms.Timer _ResponsiveUITimer;
        private System.Windows.Forms.ContextMenuStrip _GenerateWorkOrdersContextMenuStrip;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem2;
        private System.Windows.Forms.Label _RecordCountInQueueLabel;
        private System.Windows.Forms.Label _RecordCountLabel;
        private System.Windows.Forms.FlowLayoutPanel _FlowLayoutPanel;
        private System.Windows.Forms.Button _CancelButton;
        private System.Windows.Forms.Button _ApplySelectionButton;
        private System.Windows.Forms.Button _ReportButton;
        private System.Windows.Forms.Button _ExportFileButton;
        private System.Windows.Forms.Button _GenerateWorkOrdersButton;
        private System.Windows.Forms.TableLayoutPanel _FilterTableLayoutPanel;
        private System.Windows.Forms.DataGridView _FieldsDataGridView;
        private DALRINOR.WinForms.Controls.SearchTextBox _SearchTextBox;
        private System.Windows.Forms.TextBox _CriteriaTextBox;
        private System.Windows.Forms.Button _AdvancedFilterButton;
        private System.Windows.Forms.Button _ApplyButton;
        private System.Windows.Forms.CheckBox _LimitedCheckbox;
        private System.Windows.Forms.Label _OpenWorkOrderLabel;
    }
}
