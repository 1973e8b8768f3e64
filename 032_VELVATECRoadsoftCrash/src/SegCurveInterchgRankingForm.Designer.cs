namespace VELVATEC.Roadsoft.Crash
{
	partial class SegCurveInterchgRankingForm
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
			this._SelectedCrashesDataGridView = new DALRINOR.WinForms.Controls.SafeDataGridView();
			this.c1DockingTab1 = new C1.Win.C1Command.C1DockingTab();
			this._FilterTabPage = new C1.Win.C1Command.C1DockingTabPage();
			this._FilterTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
			this._CriteriaTextBox = new System.Windows.Forms.TextBox();
			this._AdvancedFilterButton = new System.Windows.Forms.Button();
			this._RunRankingButton = new System.Windows.Forms.Button();
			this._FilterSmartPropertyGrid = new VisualHint.SmartPropertyGrid.PropertyGrid();
			this._LabelAdvancedFilter = new System.Windows.Forms.Label();
			this._ColumnsTabPage = new C1.Win.C1Command.C1DockingTabPage();
			this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
			this._ColumnsSmartPropertyGrid = new VisualHint.SmartPropertyGrid.PropertyGrid();
			this._FieldsDataGridView = new System.Windows.Forms.DataGridView();
			this._RunRankingButton_2 = new System.Windows.Forms.Button();
			this._FlowLayoutPanel = new System.Windows.Forms.FlowLayoutPanel();
			this._CancelButton = new System.Windows.Forms.Button();
			this._ViewCrashesButton = new System.Windows.Forms.Button();
			this._TrendAnalysisButton = new System.Windows.Forms.Button();
			this._ApplyButton = new System.Windows.Forms.Button();
			this._ExportFileButton = new System.Windows.Forms.Button();
			this._ReportButton = new System.Windows.Forms.Button();
			this._RecordCountLabel = new System.Windows.Forms.Label();
			this._TrunklineLegLabel = new System.Windows.Forms.Label();
			this._CheckContextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
			this._CheckAllToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this._UnCheckAllToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
			this._CheckHighlightedToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this._UnCheckHighlightedSupportsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this._ClearQueueToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
			this._AddQueueToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this._RemoveQueueToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this._ExportFileContextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
			this._TextFileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this._CSVFileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this._DBFFileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this._XMLFileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this._KMLFileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this._ShapefileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this._SupportTableLayoutPanel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this._SelectedCrashesDataGridView)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.c1DockingTab1)).BeginInit();
			this.c1DockingTab1.SuspendLayout();
			this._FilterTabPage.SuspendLayout();
			this._FilterTableLayoutPanel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this._FilterSmartPropertyGrid)).BeginInit();
			this._ColumnsTabPage.SuspendLayout();
			this.tableLayoutPanel1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this._ColumnsSmartPropertyGrid)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._FieldsDataGridView)).BeginInit();
			this._FlowLayoutPanel.SuspendLayout();
			this._CheckContextMenuStrip.SuspendLayout();
			this._ExportFileContextMenuStrip.SuspendLayout();
			this.SuspendLayout();
			// 
			// _SupportTableLayoutPanel
			// 
			this._SupportTableLayoutPanel.ColumnCount = 3;
			this._SupportTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this._SupportTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 25F));
			this._SupportTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this._SupportTableLayoutPanel.Controls.Add(this._SelectedCrashesDataGridView, 1, 1);
			this._SupportTableLayoutPanel.Controls.Add(this.c1DockingTab1, 0, 0);
			this._SupportTableLayoutPanel.Controls.Add(this._FlowLayoutPanel, 0, 2);
			this._SupportTableLayoutPanel.Controls.Add(this._TrunklineLegLabel, 1, 0);
			this._SupportTableLayoutPanel.Controls.Add(this._RecordCountLabel, 2, 0);
			this._SupportTableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this._SupportTableLayoutPanel.Location = new System.Drawing.Point(0, 0);
			this._SupportTableLayoutPanel.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
			this._SupportTableLayoutPanel.Name = "_SupportTableLayoutPanel";
			this._SupportTableLayoutPanel.RowCount = 3;
			this._SupportTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this._SupportTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 25F));
			this._SupportTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this._SupportTableLayoutPanel.Size = new System.Drawing.Size(1176, 811);
			this._SupportTableLayoutPanel.TabIndex = 29;
			// 
			// _SelectedCrashesDataGridView
			// 
			this._SelectedCrashesDataGridView.AllowUserToAddRows = false;
			this._SelectedCrashesDataGridView.AllowUserToDeleteRows = false;
			this._SelectedCrashesDataGridView.AllowUserToResizeRows = false;
			this._SelectedCrashesDataGridView.ColumnHeadersHeight = 21;
			this._SupportTableLayoutPanel.SetColumnSpan(this._SelectedCrashesDataGridView, 2);
			this._SelectedCrashesDataGridView.Dock = System.Windows.Forms.DockStyle.Fill;
			this._SelectedCrashesDataGridView.Location = new System.Drawing.Point(360, 17);
			this._SelectedCrashesDataGridView.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
			this._SelectedCrashesDataGridView.MultiSelect = false;
			this._SelectedCrashesDataGridView.Name = "_SelectedCrashesDataGridView";
			this._SelectedCrashesDataGridView.ReadOnly = true;
			this._SelectedCrashesDataGridView.RowHeadersVisible = false;
			this._SelectedCrashesDataGridView.RowHeadersWidth = 21;
			this._SelectedCrashesDataGridView.RowTemplate.Height = 21;
			this._SelectedCrashesDataGridView.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
			this._SelectedCrashesDataGridView.ShowEditingIcon = false;
			this._SelectedCrashesDataGridView.Size = new System.Drawing.Size(813, 761);
			this._SelectedCrashesDataGridView.TabIndex = 26;
			this._SelectedCrashesDataGridView.DataSourceChanged += new System.EventHandler(this._SelectedCrashesDataGridView_DataSourceChanged);
			this._SelectedCrashesDataGridView.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this._SelectedCrashesDataGridView_CellDoubleClick);
			this._SelectedCrashesDataGridView.RowPrePaint += new System.Windows.Forms.DataGridViewRowPrePaintEventHandler(this._SelectedCrashesDataGridView_RowPrePaint);
			// 
			// c1DockingTab1
			// 
			this.c1DockingTab1.Controls.Add(this._FilterTabPage);
			this.c1DockingTab1.Controls.Add(this._ColumnsTabPage);
			this.c1DockingTab1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.c1DockingTab1.Location = new System.Drawing.Point(3, 4);
			this.c1DockingTab1.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
			this.c1DockingTab1.Name = "c1DockingTab1";
			this._SupportTableLayoutPanel.SetRowSpan(this.c1DockingTab1, 2);
			this.c1DockingTab1.SelectedTabBold = true;
			this.c1DockingTab1.Size = new System.Drawing.Size(351, 774);
			this.c1DockingTab1.TabAreaBorder = true;
			this.c1DockingTab1.TabIndex = 36;
			this.c1DockingTab1.TabsSpacing = 5;
			this.c1DockingTab1.TabTextAlignment = System.Drawing.StringAlignment.Near;
			this.c1DockingTab1.VisualStyle = C1.Win.C1Command.VisualStyle.Office2010Blue;
			this.c1DockingTab1.VisualStyleBase = C1.Win.C1Command.VisualStyle.Office2010Blue;
			// 
			// _FilterTabPage
			// 
			this._FilterTabPage.Controls.Add(this._FilterTableLayoutPanel);
			this._FilterTabPage.Location = new System.Drawing.Point(1, 24);
			this._FilterTabPage.Name = "_FilterTabPage";
			this._FilterTabPage.Size = new System.Drawing.Size(349, 749);
			this._FilterTabPage.TabIndex = 0;
			this._FilterTabPage.Text = "Filter";
			// 
			// _FilterTableLayoutPanel
			// 
			this._FilterTableLayoutPanel.BackColor = System.Drawing.SystemColors.Control;
			this._FilterTableLayoutPanel.ColumnCount = 2;
			this._FilterTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this._FilterTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this._FilterTableLayoutPanel.Controls.Add(this._CriteriaTextBox, 0, 4);
			this._FilterTableLayoutPanel.Controls.Add(this._AdvancedFilterButton, 0, 3);
			this._FilterTableLayoutPanel.Controls.Add(this._RunRankingButton, 1, 0);
			this._FilterTableLayoutPanel.Controls.Add(this._FilterSmartPropertyGrid, 0, 1);
			this._FilterTableLayoutPanel.Controls.Add(this._LabelAdvancedFilter, 0, 2);
			this._FilterTableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this._FilterTableLayoutPanel.Location = new System.Drawing.Point(0, 0);
			this._FilterTableLayoutPanel.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
			this._FilterTableLayoutPanel.Name = "_FilterTableLayoutPanel";
			this._FilterTableLayoutPanel.RowCount = 5;
			this._FilterTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this._FilterTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 65F));
			this._FilterTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this._FilterTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this._FilterTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 35F));
			this._FilterTableLayoutPanel.Size = new System.Drawing.Size(349, 749);
			this._FilterTableLayoutPanel.TabIndex = 0;
			// 
			// _CriteriaTextBox
			// 
			this._FilterTableLayoutPanel.SetColumnSpan(this._CriteriaTextBox, 2);
			this._CriteriaTextBox.Dock = System.Windows.Forms.DockStyle.Fill;
			this._CriteriaTextBox.Location = new System.Drawing.Point(3, 514);
			this._CriteriaTextBox.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
			this._CriteriaTextBox.Multiline = true;
			this._CriteriaTextBox.Name = "_CriteriaTextBox";
			this._CriteriaTextBox.ReadOnly = true;
			this._CriteriaTextBox.ScrollBars = System.Windows.Forms.ScrollBars.Both;
			this._CriteriaTextBox.Size = new System.Drawing.Size(343, 231);
			this._CriteriaTextBox.TabIndex = 38;
			// 
			// _AdvancedFilterButton
			// 
			this._AdvancedFilterButton.AutoSize = true;
			this._AdvancedFilterButton.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this._AdvancedFilterButton.Location = new System.Drawing.Point(0, 485);
			this._AdvancedFilterButton.Margin = new System.Windows.Forms.Padding(0);
			this._AdvancedFilterButton.Name = "_AdvancedFilterButton";
			this._AdvancedFilterButton.Padding = new System.Windows.Forms.Padding(1);
			this._AdvancedFilterButton.Size = new System.Drawing.Size(121, 25);
			this._AdvancedFilterButton.TabIndex = 39;
			this._AdvancedFilterButton.Text = "&Open Filter Builder";
			this._AdvancedFilterButton.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this._AdvancedFilterButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
			this._AdvancedFilterButton.UseVisualStyleBackColor = true;
			this._AdvancedFilterButton.Click += new System.EventHandler(this._AdvancedFilterButton_Click);
			// 
			// _RunRankingButton
			// 
			this._RunRankingButton.Anchor = System.Windows.Forms.AnchorStyles.Right;
			this._RunRankingButton.AutoSize = true;
			this._RunRankingButton.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this._RunRankingButton.Location = new System.Drawing.Point(251, 0);
			this._RunRankingButton.Margin = new System.Windows.Forms.Padding(0);
			this._RunRankingButton.Name = "_RunRankingButton";
			this._RunRankingButton.Padding = new System.Windows.Forms.Padding(1);
			this._RunRankingButton.Size = new System.Drawing.Size(98, 25);
			this._RunRankingButton.TabIndex = 39;
			this._RunRankingButton.Text = "&Run Ranking";
			this._RunRankingButton.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this._RunRankingButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
			this._RunRankingButton.UseVisualStyleBackColor = true;
			this._RunRankingButton.Click += new System.EventHandler(this._RunRankingButton_Click);
			// 
			// _FilterSmartPropertyGrid
			// 
			this._FilterSmartPropertyGrid.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this._FilterTableLayoutPanel.SetColumnSpan(this._FilterSmartPropertyGrid, 2);
			this._FilterSmartPropertyGrid.DisabledForeColor = System.Drawing.Color.RoyalBlue;
			this._FilterSmartPropertyGrid.Dock = System.Windows.Forms.DockStyle.Fill;
			this._FilterSmartPropertyGrid.GridColor = System.Drawing.Color.LightSteelBlue;
			this._FilterSmartPropertyGrid.LabelColumnWidthRatio = 0.33D;
			this._FilterSmartPropertyGrid.Location = new System.Drawing.Point(3, 29);
			this._FilterSmartPropertyGrid.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
			this._FilterSmartPropertyGrid.Name = "_FilterSmartPropertyGrid";
			this._FilterSmartPropertyGrid.NavigationKeyMode = VisualHint.SmartPropertyGrid.PropertyGrid.NavigationKeyModes.ArrowKeys;
			this._FilterSmartPropertyGrid.PropertyLabelBackColor = System.Drawing.Color.WhiteSmoke;
			this._FilterSmartPropertyGrid.PropertyValueBackColor = System.Drawing.SystemColors.Window;
			this._FilterSmartPropertyGrid.ReadOnlyForeColor = System.Drawing.SystemColors.GradientActiveCaption;
			this._FilterSmartPropertyGrid.SelectedNotFocusedBackColor = System.Drawing.Color.LightSteelBlue;
			this._FilterSmartPropertyGrid.Size = new System.Drawing.Size(343, 435);
			this._FilterSmartPropertyGrid.TabIndex = 36;
			this._FilterSmartPropertyGrid.Text = "propertyGrid1";
			this._FilterSmartPropertyGrid.ToolTipMode = VisualHint.SmartPropertyGrid.PropertyGrid.ToolTipModes.ToolTipsOnValuesAndLabels;
			this._FilterSmartPropertyGrid.PropertyChanged += new VisualHint.SmartPropertyGrid.PropertyGrid.PropertyChangedEventHandler(this._FilterSmartPropertyGrid_PropertyChanged);
			this._FilterSmartPropertyGrid.PropertyEnabled += new VisualHint.SmartPropertyGrid.PropertyGrid.PropertyEnabledEventHandler(this._FilterSmartPropertyGrid_PropertyEnabled);
			this._FilterSmartPropertyGrid.MouseClick += new System.Windows.Forms.MouseEventHandler(this._FilterSmartPropertyGrid_MouseClick);
			// 
			// _LabelAdvancedFilter
			// 
			this._LabelAdvancedFilter.AutoSize = true;
			this._LabelAdvancedFilter.Location = new System.Drawing.Point(3, 472);
			this._LabelAdvancedFilter.Margin = new System.Windows.Forms.Padding(3, 4, 3, 0);
			this._LabelAdvancedFilter.Name = "_LabelAdvancedFilter";
			this._LabelAdvancedFilter.Size = new System.Drawing.Size(84, 13);
			this._LabelAdvancedFilter.TabIndex = 40;
			this._LabelAdvancedFilter.Text = "Advanced Filter:";
			// 
			// _ColumnsTabPage
			// 
			this._ColumnsTabPage.Controls.Add(this.tableLayoutPanel1);
			this._ColumnsTabPage.Location = new System.Drawing.Point(1, 24);
			this._ColumnsTabPage.Name = "_ColumnsTabPage";
			this._ColumnsTabPage.Size = new System.Drawing.Size(349, 749);
			this._ColumnsTabPage.TabIndex = 1;
			this._ColumnsTabPage.Text = "Columns";
			// 
			// tableLayoutPanel1
			// 
			this.tableLayoutPanel1.BackColor = System.Drawing.SystemColors.Control;
			this.tableLayoutPanel1.ColumnCount = 2;
			this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this.tableLayoutPanel1.Controls.Add(this._ColumnsSmartPropertyGrid, 0, 1);
			this.tableLayoutPanel1.Controls.Add(this._FieldsDataGridView, 0, 2);
			this.tableLayoutPanel1.Controls.Add(this._RunRankingButton_2, 1, 0);
			this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
			this.tableLayoutPanel1.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
			this.tableLayoutPanel1.Name = "tableLayoutPanel1";
			this.tableLayoutPanel1.RowCount = 3;
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 30F));
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 70F));
			this.tableLayoutPanel1.Size = new System.Drawing.Size(349, 749);
			this.tableLayoutPanel1.TabIndex = 2;
			// 
			// _ColumnsSmartPropertyGrid
			// 
			this._ColumnsSmartPropertyGrid.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.tableLayoutPanel1.SetColumnSpan(this._ColumnsSmartPropertyGrid, 2);
			this._ColumnsSmartPropertyGrid.DisabledForeColor = System.Drawing.Color.RoyalBlue;
			this._ColumnsSmartPropertyGrid.Dock = System.Windows.Forms.DockStyle.Fill;
			this._ColumnsSmartPropertyGrid.GridColor = System.Drawing.Color.LightSteelBlue;
			this._ColumnsSmartPropertyGrid.LabelColumnWidthRatio = 0.33D;
			this._ColumnsSmartPropertyGrid.Location = new System.Drawing.Point(3, 29);
			this._ColumnsSmartPropertyGrid.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
			this._ColumnsSmartPropertyGrid.Name = "_ColumnsSmartPropertyGrid";
			this._ColumnsSmartPropertyGrid.NavigationKeyMode = VisualHint.SmartPropertyGrid.PropertyGrid.NavigationKeyModes.ArrowKeys;
			this._ColumnsSmartPropertyGrid.PropertyLabelBackColor = System.Drawing.Color.WhiteSmoke;
			this._ColumnsSmartPropertyGrid.PropertyValueBackColor = System.Drawing.SystemColors.Window;
			this._ColumnsSmartPropertyGrid.ReadOnlyForeColor = System.Drawing.SystemColors.GradientActiveCaption;
			this._ColumnsSmartPropertyGrid.SelectedNotFocusedBackColor = System.Drawing.Color.LightSteelBlue;
			this._ColumnsSmartPropertyGrid.Size = new System.Drawing.Size(343, 209);
			this._ColumnsSmartPropertyGrid.TabIndex = 37;
			this._ColumnsSmartPropertyGrid.Text = "propertyGrid1";
			this._ColumnsSmartPropertyGrid.ToolTipMode = VisualHint.SmartPropertyGrid.PropertyGrid.ToolTipModes.ToolTipsOnValuesAndLabels;
			this._ColumnsSmartPropertyGrid.PropertyChanged += new VisualHint.SmartPropertyGrid.PropertyGrid.PropertyChangedEventHandler(this._ColumnsSmartPropertyGrid_PropertyChanged);
			this._ColumnsSmartPropertyGrid.PropertyEnabled += new VisualHint.SmartPropertyGrid.PropertyGrid.PropertyEnabledEventHandler(this._ColumnsSmartPropertyGrid_PropertyEnabled);
			// 
			// _FieldsDataGridView
			// 
			this._FieldsDataGridView.AllowDrop = true;
			this._FieldsDataGridView.AllowUserToAddRows = false;
			this._FieldsDataGridView.AllowUserToDeleteRows = false;
			this._FieldsDataGridView.AllowUserToResizeRows = false;
			this._FieldsDataGridView.ColumnHeadersHeight = 21;
			this._FieldsDataGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
			this.tableLayoutPanel1.SetColumnSpan(this._FieldsDataGridView, 2);
			this._FieldsDataGridView.Dock = System.Windows.Forms.DockStyle.Fill;
			this._FieldsDataGridView.EnableHeadersVisualStyles = false;
			this._FieldsDataGridView.Location = new System.Drawing.Point(3, 246);
			this._FieldsDataGridView.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
			this._FieldsDataGridView.Name = "_FieldsDataGridView";
			this._FieldsDataGridView.RowHeadersVisible = false;
			this._FieldsDataGridView.RowHeadersWidth = 21;
			this._FieldsDataGridView.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
			this._FieldsDataGridView.RowTemplate.Height = 21;
			this._FieldsDataGridView.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
			this._FieldsDataGridView.Size = new System.Drawing.Size(343, 499);
			this._FieldsDataGridView.TabIndex = 28;
			this._FieldsDataGridView.CellValidated += new System.Windows.Forms.DataGridViewCellEventHandler(this._FieldsDataGridView_CellValidated);
			this._FieldsDataGridView.CellValidating += new System.Windows.Forms.DataGridViewCellValidatingEventHandler(this._FieldsDataGridView_CellValidating);
			this._FieldsDataGridView.DragDrop += new System.Windows.Forms.DragEventHandler(this._FieldsDataGridView_DragDrop);
			this._FieldsDataGridView.DragOver += new System.Windows.Forms.DragEventHandler(this._FieldsDataGridView_DragOver);
			this._FieldsDataGridView.MouseClick += new System.Windows.Forms.MouseEventHandler(this._FieldsDataGridView_MouseClick);
			this._FieldsDataGridView.MouseDown += new System.Windows.Forms.MouseEventHandler(this._FieldsDataGridView_MouseDown);
			this._FieldsDataGridView.MouseMove += new System.Windows.Forms.MouseEventHandler(this._FieldsDataGridView_MouseMove);
			// 
			// _RunRankingButton_2
			// 
			this._RunRankingButton_2.Anchor = System.Windows.Forms.AnchorStyles.Right;
			this._RunRankingButton_2.AutoSize = true;
			this._RunRankingButton_2.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this._RunRankingButton_2.Location = new System.Drawing.Point(251, 0);
			this._RunRankingButton_2.Margin = new System.Windows.Forms.Padding(0);
			this._RunRankingButton_2.Name = "_RunRankingButton_2";
			this._RunRankingButton_2.Padding = new System.Windows.Forms.Padding(1);
			this._RunRankingButton_2.Size = new System.Drawing.Size(98, 25);
			this._RunRankingButton_2.TabIndex = 40;
			this._RunRankingButton_2.Text = "&Run Ranking";
			this._RunRankingButton_2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this._RunRankingButton_2.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
			this._RunRankingButton_2.UseVisualStyleBackColor = true;
			this._RunRankingButton_2.Click += new System.EventHandler(this._RunRankingButton_Click);
			// 
			// _FlowLayoutPanel
			// 
			this._FlowLayoutPanel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this._FlowLayoutPanel.AutoSize = true;
			this._FlowLayoutPanel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this._SupportTableLayoutPanel.SetColumnSpan(this._FlowLayoutPanel, 3);
			this._FlowLayoutPanel.Controls.Add(this._CancelButton);
			this._FlowLayoutPanel.Controls.Add(this._ViewCrashesButton);
			this._FlowLayoutPanel.Controls.Add(this._TrendAnalysisButton);
			this._FlowLayoutPanel.Controls.Add(this._ApplyButton);
			this._FlowLayoutPanel.Controls.Add(this._ExportFileButton);
			this._FlowLayoutPanel.Controls.Add(this._ReportButton);
			this._FlowLayoutPanel.FlowDirection = System.Windows.Forms.FlowDirection.RightToLeft;
			this._FlowLayoutPanel.Location = new System.Drawing.Point(588, 783);
			this._FlowLayoutPanel.Margin = new System.Windows.Forms.Padding(1);
			this._FlowLayoutPanel.Name = "_FlowLayoutPanel";
			this._FlowLayoutPanel.Size = new System.Drawing.Size(587, 27);
			this._FlowLayoutPanel.TabIndex = 30;
			this._FlowLayoutPanel.WrapContents = false;
			// 
			// _CancelButton
			// 
			this._CancelButton.Anchor = System.Windows.Forms.AnchorStyles.Right;
			this._CancelButton.AutoSize = true;
			this._CancelButton.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this._CancelButton.Location = new System.Drawing.Point(525, 1);
			this._CancelButton.Margin = new System.Windows.Forms.Padding(1);
			this._CancelButton.Name = "_CancelButton";
			this._CancelButton.Padding = new System.Windows.Forms.Padding(1);
			this._CancelButton.Size = new System.Drawing.Size(61, 25);
			this._CancelButton.TabIndex = 32;
			this._CancelButton.Text = "&Close";
			this._CancelButton.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this._CancelButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
			this._CancelButton.UseVisualStyleBackColor = true;
			this._CancelButton.Click += new System.EventHandler(this._CancelButton_Click);
			// 
			// _ViewCrashesButton
			// 
			this._ViewCrashesButton.Anchor = System.Windows.Forms.AnchorStyles.Right;
			this._ViewCrashesButton.AutoSize = true;
			this._ViewCrashesButton.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this._ViewCrashesButton.Location = new System.Drawing.Point(424, 1);
			this._ViewCrashesButton.Margin = new System.Windows.Forms.Padding(1);
			this._ViewCrashesButton.Name = "_ViewCrashesButton";
			this._ViewCrashesButton.Padding = new System.Windows.Forms.Padding(1);
			this._ViewCrashesButton.Size = new System.Drawing.Size(99, 25);
			this._ViewCrashesButton.TabIndex = 33;
			this._ViewCrashesButton.Text = "View Crashes";
			this._ViewCrashesButton.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this._ViewCrashesButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
			this._ViewCrashesButton.UseVisualStyleBackColor = true;
			this._ViewCrashesButton.Click += new System.EventHandler(this._ViewCrashesButton_Click);
			// 
			// _TrendAnalysisButton
			// 
			this._TrendAnalysisButton.Anchor = System.Windows.Forms.AnchorStyles.Right;
			this._TrendAnalysisButton.AutoSize = true;
			this._TrendAnalysisButton.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this._TrendAnalysisButton.Location = new System.Drawing.Point(318, 1);
			this._TrendAnalysisButton.Margin = new System.Windows.Forms.Padding(1);
			this._TrendAnalysisButton.Name = "_TrendAnalysisButton";
			this._TrendAnalysisButton.Padding = new System.Windows.Forms.Padding(1);
			this._TrendAnalysisButton.Size = new System.Drawing.Size(104, 25);
			this._TrendAnalysisButton.TabIndex = 36;
			this._TrendAnalysisButton.Text = "&Trend Analysis";
			this._TrendAnalysisButton.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this._TrendAnalysisButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
			this._TrendAnalysisButton.UseVisualStyleBackColor = true;
			this._TrendAnalysisButton.Click += new System.EventHandler(this._TrendAnalysisButton_Click);
			// 
			// _ApplyButton
			// 
			this._ApplyButton.Anchor = System.Windows.Forms.AnchorStyles.Right;
			this._ApplyButton.AutoSize = true;
			this._ApplyButton.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this._ApplyButton.Location = new System.Drawing.Point(194, 1);
			this._ApplyButton.Margin = new System.Windows.Forms.Padding(1);
			this._ApplyButton.Name = "_ApplyButton";
			this._ApplyButton.Padding = new System.Windows.Forms.Padding(1);
			this._ApplyButton.Size = new System.Drawing.Size(122, 25);
			this._ApplyButton.TabIndex = 37;
			this._ApplyButton.Text = "&Apply as Selection";
			this._ApplyButton.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this._ApplyButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
			this._ApplyButton.UseVisualStyleBackColor = true;
			this._ApplyButton.Click += new System.EventHandler(this._ApplyButton_Click);
			// 
			// _ExportFileButton
			// 
			this._ExportFileButton.Anchor = System.Windows.Forms.AnchorStyles.Right;
			this._ExportFileButton.AutoSize = true;
			this._ExportFileButton.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this._ExportFileButton.Location = new System.Drawing.Point(94, 1);
			this._ExportFileButton.Margin = new System.Windows.Forms.Padding(1);
			this._ExportFileButton.Name = "_ExportFileButton";
			this._ExportFileButton.Padding = new System.Windows.Forms.Padding(1);
			this._ExportFileButton.Size = new System.Drawing.Size(98, 25);
			this._ExportFileButton.TabIndex = 40;
			this._ExportFileButton.Text = "&Export as File";
			this._ExportFileButton.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this._ExportFileButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
			this._ExportFileButton.UseVisualStyleBackColor = true;
			this._ExportFileButton.Click += new System.EventHandler(this._ExportFileButton_Click);
			// 
			// _ReportButton
			// 
			this._ReportButton.Anchor = System.Windows.Forms.AnchorStyles.Right;
			this._ReportButton.AutoSize = true;
			this._ReportButton.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this._ReportButton.Location = new System.Drawing.Point(1, 1);
			this._ReportButton.Margin = new System.Windows.Forms.Padding(1);
			this._ReportButton.Name = "_ReportButton";
			this._ReportButton.Padding = new System.Windows.Forms.Padding(1);
			this._ReportButton.Size = new System.Drawing.Size(91, 25);
			this._ReportButton.TabIndex = 41;
			this._ReportButton.Text = "&Print Report";
			this._ReportButton.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this._ReportButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
			this._ReportButton.UseVisualStyleBackColor = true;
			this._ReportButton.Click += new System.EventHandler(this._ReportButton_Click);
			// 
			// _RecordCountLabel
			// 
			this._RecordCountLabel.Anchor = System.Windows.Forms.AnchorStyles.Right;
			this._RecordCountLabel.AutoSize = true;
			this._RecordCountLabel.Location = new System.Drawing.Point(1069, 0);
			this._RecordCountLabel.Name = "_RecordCountLabel";
			this._RecordCountLabel.Size = new System.Drawing.Size(104, 13);
			this._RecordCountLabel.TabIndex = 33;
			this._RecordCountLabel.Text = "0 Segments Ranked";
			// 
			// _TrunklineLegLabel
			// 
			this._TrunklineLegLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this._TrunklineLegLabel.AutoSize = true;
			this._TrunklineLegLabel.BackColor = System.Drawing.Color.LightGoldenrodYellow;
			this._TrunklineLegLabel.Location = new System.Drawing.Point(360, 0);
			this._TrunklineLegLabel.Name = "_TrunklineLegLabel";
			this._TrunklineLegLabel.Size = new System.Drawing.Size(80, 13);
			this._TrunklineLegLabel.TabIndex = 32;
			this._TrunklineLegLabel.Text = "Trunkline Road";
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
			// _ClearQueueToolStripMenuItem
			// 
			this._ClearQueueToolStripMenuItem.Name = "_ClearQueueToolStripMenuItem";
			this._ClearQueueToolStripMenuItem.Size = new System.Drawing.Size(32, 19);
			// 
			// toolStripSeparator2
			// 
			this.toolStripSeparator2.Name = "toolStripSeparator2";
			this.toolStripSeparator2.Size = new System.Drawing.Size(183, 6);
			// 
			// _AddQueueToolStripMenuItem
			// 
			this._AddQueueToolStripMenuItem.Name = "_AddQueueToolStripMenuItem";
			this._AddQueueToolStripMenuItem.Size = new System.Drawing.Size(32, 19);
			// 
			// _RemoveQueueToolStripMenuItem
			// 
			this._RemoveQueueToolStripMenuItem.Name = "_RemoveQueueToolStripMenuItem";
			this._RemoveQueueToolStripMenuItem.Size = new System.Drawing.Size(32, 19);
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
			// SegCurveInterchgRankingForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(1176, 811);
			this.Controls.Add(this._SupportTableLayoutPanel);
			this.Icon = VELVATEC.Roadsoft.Crash.Properties.Resources.Crash_32x32_icon;
			this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
			this.MinimizeBox = false;
			this.Name = "SegCurveInterchgRankingForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Crash Segment Ranking";
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Form_FormClosing);
			this._SupportTableLayoutPanel.ResumeLayout(false);
			this._SupportTableLayoutPanel.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this._SelectedCrashesDataGridView)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.c1DockingTab1)).EndInit();
			this.c1DockingTab1.ResumeLayout(false);
			this._FilterTabPage.ResumeLayout(false);
			this._FilterTableLayoutPanel.ResumeLayout(false);
			this._FilterTableLayoutPanel.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this._FilterSmartPropertyGrid)).EndInit();
			this._ColumnsTabPage.ResumeLayout(false);
			this.tableLayoutPanel1.ResumeLayout(false);
			this.tableLayoutPanel1.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this._ColumnsSmartPropertyGrid)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._FieldsDataGridView)).EndInit();
			this._FlowLayoutPanel.ResumeLayout(false);
			this._FlowLayoutPanel.PerformLayout();
			this._CheckContextMenuStrip.ResumeLayout(false);
			this._ExportFileContextMenuStrip.ResumeLayout(false);
			this.ResumeLayout(false);

		}

		#endregion

		private System.Windows.Forms.TableLayoutPanel _SupportTableLayoutPanel;
		private DALRINOR.WinForms.Controls.SafeDataGridView _SelectedCrashesDataGridView;
		private C1.Win.C1Command.C1DockingTab c1DockingTab1;
		private C1.Win.C1Command.C1DockingTabPage _FilterTabPage;
		private System.Windows.Forms.TableLayoutPanel _FilterTableLayoutPanel;
		private System.Windows.Forms.Button _RunRankingButton;
		private VisualHint.SmartPropertyGrid.PropertyGrid _FilterSmartPropertyGrid;
		private System.Windows.Forms.Button _AdvancedFilterButton;
		private System.Windows.Forms.TextBox _CriteriaTextBox;
		private C1.Win.C1Command.C1DockingTabPage _ColumnsTabPage;
		private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
		private VisualHint.SmartPropertyGrid.PropertyGrid _ColumnsSmartPropertyGrid;
		private System.Windows.Forms.DataGridView _FieldsDataGridView;
		private System.Windows.Forms.Button _RunRankingButton_2;
		private System.Windows.Forms.FlowLayoutPanel _FlowLayoutPanel;
		private System.Windows.Forms.Button _CancelButton;
		private System.Windows.Forms.Button _ViewCrashesButton;
		private System.Windows.Forms.Button _TrendAnalysisButton;
		private System.Windows.Forms.Label _TrunklineLegLabel;
		private System.Windows.Forms.Label _RecordCountLabel;
		private System.Windows.Forms.ContextMenuStrip _CheckContextMenuStrip;
		private System.Windows.Forms.ToolStripMenuItem _CheckAllToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem _UnCheckAllToolStripMenuItem;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
		private System.Windows.Forms.ToolStripMenuItem _CheckHighlightedToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem _UnCheckHighlightedSupportsToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem _ClearQueueToolStripMenuItem;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
		private System.Windows.Forms.ToolStripMenuItem _AddQueueToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem _RemoveQueueToolStripMenuItem;
		private System.Windows.Forms.Button _ApplyButton;
		private System.Windows.Forms.Button _ExportFileButton;
		private System.Windows.Forms.ContextMenuStrip _ExportFileContextMenuStrip;
		private System.Windows.Forms.ToolStripMenuItem _TextFileToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem _CSVFileToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem _DBFFileToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem _XMLFileToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem _KMLFileToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem _ShapefileToolStripMenuItem;
		private System.Windows.Forms.Button _ReportButton;
		private System.Windows.Forms.Label _LabelAdvancedFilter;
	}
}
