namespace VELVATEC.Roadsoft.Core
{
    partial class WorkOrderControlForm
    {
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(WorkOrderControlForm));
            _AssetTypeLabel = new System.Windows.Forms.Label();
            _AssetTypeCombobox = new System.Windows.Forms.ComboBox();
            _StatusLabel = new System.Windows.Forms.Label();
            _StatusCombobox = new System.Windows.Forms.ComboBox();
            _WorkOrderNumberLabel = new System.Windows.Forms.Label();
            _UserWorkOrderIDCombobox = new System.Windows.Forms.ComboBox();
            _PriorityLabel = new System.Windows.Forms.Label();
            _PriorityCombobox = new System.Windows.Forms.ComboBox();
            _TableLayoutPanelDateFilter = new System.Windows.Forms.TableLayoutPanel();
            _DateEnteredStopDropdown = new System.Windows.Forms.ComboBox();
            _DateEnteredAllCheckbox = new System.Windows.Forms.CheckBox();
            _DateEnteredStartDropdown = new System.Windows.Forms.ComboBox();
            _DateEnteredLabel = new System.Windows.Forms.Label();
            _AssignedToLabel = new System.Windows.Forms.Label();
            _AssignedToCombobox = new System.Windows.Forms.ComboBox();
            _AuthorizedByLabel = new System.Windows.Forms.Label();
            _AuthorizedByCombobox = new System.Windows.Forms.ComboBox();
            _ApplyFilterButton = new System.Windows.Forms.Button();
            _WorkOrderDataGridView = new System.Windows.Forms.DataGridView();
            _CheckContextMenuStrip = new System.Windows.Forms.ContextMenuStrip(components);
            _CheckAllToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            _UnCheckAllToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            _CheckHighlightedToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            _UnCheckHighlightedToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            _FlowLayoutPanelWorkOrders = new System.Windows.Forms.FlowLayoutPanel();
            _SetButton = new System.Windows.Forms.Button();
            _SetContextMenuStrip = new System.Windows.Forms.ContextMenuStrip(components);
            _AssignedToToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            _AuthorizedByToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            _DescriptionToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            _PriorityToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            _StatusToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            _PrintButton = new System.Windows.Forms.Button();
            _PrintContextMenuStrip = new System.Windows.Forms.ContextMenuStrip(components);
            fullWorkOrdersToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            compactWorkOrdersToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            _ApplyToButton = new System.Windows.Forms.Button();
            _ApplyWorkOrderToContextMenuStrip = new System.Windows.Forms.ContextMenuStrip(components);
            _FromCriteriaToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            _FromSelectionToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            _GenerateWorkOrderButton = new System.Windows.Forms.Button();
            _NewWorkOrderContextMenuStrip = new System.Windows.Forms.ContextMenuStrip(components);
            _SingleWorkOrderToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            _UsingFiltersToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            culvertToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            guardrailToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            signToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            trafficSignalToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            _CloseWorkOrdersButton = new System.Windows.Forms.Button();
            _DeleteWorkOrderButton = new System.Windows.Forms.Button();
            pictureBox1 = new System.Windows.Forms.PictureBox();
            _VisibleWorkOrdersLabel = new System.Windows.Forms.Label();
            pictureBox2 = new System.Windows.Forms.PictureBox();
            _CheckedWorkOrdersLabel = new System.Windows.Forms.Label();
            _FlowLayoutPanelAssets = new System.Windows.Forms.FlowLayoutPanel();
            _SetActivityButton = new System.Windows.Forms.Button();
            _ApplyAsMapSelectionButton = new System.Windows.Forms.Button();
            _RemoveAssetFromWorkOrderButton = new System.Windows.Forms.Button();
            pictureBox4 = new System.Windows.Forms.PictureBox();
            _VisibleWorkOrderDetailsLabel = new System.Windows.Forms.Label();
            pictureBox3 = new System.Windows.Forms.PictureBox();
            _CheckedWorkOrderDetailsLabel = new System.Windows.Forms.Label();
            _DetailDataGridView = new System.Windows.Forms.DataGridView();
            _Details = new System.Windows.Forms.Label();
            ToolTip = new System.Windows.Forms.ToolTip(components);
            flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            _ApplySortButton = new System.Windows.Forms.Button();
            _MoveListItemUpButton = new System.Windows.Forms.Button();
            _MoveListItemDownButton = new System.Windows.Forms.Button();
            _SortOrderList = new System.Windows.Forms.ListBox();
            ResponsiveUITimer = new System.Windows.Forms.Timer(components);
            _TableLayoutPanelMain = new System.Windows.Forms.TableLayoutPanel();
            _TableLayoutPanelFilterSort = new System.Windows.Forms.TableLayoutPanel();
            label2 = new System.Windows.Forms.Label();
            label3 = new System.Windows.Forms.Label();
            _TableLayoutPanelWorkOrders = new System.Windows.Forms.TableLayoutPanel();
            _WorkOrdersLabel = new System.Windows.Forms.Label();
            _TableLayoutPanelAssets = new System.Windows.Forms.TableLayoutPanel();
            _TableLayoutPanelDateFilter.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)_WorkOrderDataGridView).BeginInit();
            _CheckContextMenuStrip.SuspendLayout();
            _FlowLayoutPanelWorkOrders.SuspendLayout();
            _SetContextMenuStrip.SuspendLayout();
            _PrintContextMenuStrip.SuspendLayout();
            _ApplyWorkOrderToContextMenuStrip.SuspendLayout();
            _NewWorkOrderContextMenuStrip.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(pictureBox1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(pictureBox2)).BeginInit();
            _FlowLayoutPanelAssets.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(pictureBox4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(pictureBox3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(_DetailDataGridView)).BeginInit();
            flowLayoutPanel1.SuspendLayout();
            _TableLayoutPanelMain.SuspendLayout();
            _TableLayoutPanelFilterSort.SuspendLayout();
            _TableLayoutPanelWorkOrders.SuspendLayout();
            _TableLayoutPanelAssets.SuspendLayout();
            SuspendLayout();
            // 
            // _AssetTypeLabel
            // 
            _AssetTypeLabel.AutoSize = true;
            _AssetTypeLabel.ForeColor = System.Drawing.Color.ForestGreen;
            _AssetTypeLabel.Location = new System.Drawing.Point(0, 19);
            _AssetTypeLabel.Margin = new System.Windows.Forms.Padding(0, 3, 0, 0);
            _AssetTypeLabel.Name = "_AssetTypeLabel";
            _AssetTypeLabel.Padding = new System.Windows.Forms.Padding(0, 3, 0, 0);
            _AssetTypeLabel.Size = new System.Drawing.Size(74, 22);
            _AssetTypeLabel.TabIndex = 0;
            _AssetTypeLabel.Text = "Asset Type";
            // 
            // _AssetTypeCombobox
            // 
            _AssetTypeCombobox.Anchor = System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            _TableLayoutPanelFilterSort.SetColumnSpan(_AssetTypeCombobox, 2);
            _AssetTypeCombobox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            _AssetTypeCombobox.FormattingEnabled = true;
            _AssetTypeCombobox.Location = new System.Drawing.Point(0, 41);
            _AssetTypeCombobox.Margin = new System.Windows.Forms.Padding(0);
            _AssetTypeCombobox.Name = "_AssetTypeCombobox";
            _AssetTypeCombobox.Size = new System.Drawing.Size(201, 25);
            _AssetTypeCombobox.TabIndex = 1;
            _AssetTypeCombobox.SelectedIndexChanged += _WorkOrderFilterControlDirty_ChangeMade;
            // 
            // _StatusLabel
            // 
            _StatusLabel.AutoSize = true;
            _StatusLabel.ForeColor = System.Drawing.Color.ForestGreen;
            _StatusLabel.Location = new System.Drawing.Point(0, 69);
            _StatusLabel.Margin = new System.Windows.Forms.Padding(0, 3, 0, 0);
            _StatusLabel.Name = "_StatusLabel";
            _StatusLabel.Padding = new System.Windows.Forms.Padding(0, 3, 0, 0);
            _StatusLabel.Size = new System.Drawing.Size(47, 22);
            _StatusLabel.TabIndex = 0;
            _StatusLabel.Text = "Status";
            // 
            // _StatusCombobox
            // 
            _StatusCombobox.Anchor = System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            _TableLayoutPanelFilterSort.SetColumnSpan(_StatusCombobox, 2);
            _StatusCombobox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            _StatusCombobox.FormattingEnabled = true;
            _StatusCombobox.Items.AddRange(new object[] { "ONe", "Two", "Three", "Four", "Five" });
            _StatusCombobox.Location = new System.Drawing.Point(0, 91);
            _StatusCombobox.Margin = new System.Windows.Forms.Padding(0);
            _StatusCombobox.Name = "_StatusCombobox";
            _StatusCombobox.Size = new System.Drawing.Size(201, 25);
            _StatusCombobox.TabIndex = 6;
            _StatusCombobox.SelectedIndexChanged += _WorkOrderFilterControlDirty_ChangeMade;
            // 
            // _WorkOrderNumberLabel
            // 
            _WorkOrderNumberLabel.AutoSize = true;
            _WorkOrderNumberLabel.ForeColor = System.Drawing.Color.ForestGreen;
            _WorkOrderNumberLabel.Location = new System.Drawing.Point(0, 119);
            _WorkOrderNumberLabel.Margin = new System.Windows.Forms.Padding(0, 3, 0, 0);
            _WorkOrderNumberLabel.Name = "_WorkOrderNumberLabel";
            _WorkOrderNumberLabel.Padding = new System.Windows.Forms.Padding(0, 3, 0, 0);
            _WorkOrderNumberLabel.Size = new System.Drawing.Size(89, 22);
            _WorkOrderNumberLabel.TabIndex = 0;
            _WorkOrderNumberLabel.Text = "Work Order#";
            // 
            // _UserWorkOrderIDCombobox
            // 
            _UserWorkOrderIDCombobox.Anchor = System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            _TableLayoutPanelFilterSort.SetColumnSpan(_UserWorkOrderIDCombobox, 2);
            _UserWorkOrderIDCombobox.FormattingEnabled = true;
            _UserWorkOrderIDCombobox.Items.AddRange(new object[] { "ONe", "Two", "Three", "Four", "Five" });
            _UserWorkOrderIDCombobox.Location = new System.Drawing.Point(0, 141);
            _UserWorkOrderIDCombobox.Margin = new System.Windows.Forms.Padding(0);
            _UserWorkOrderIDCombobox.Name = "_UserWorkOrderIDCombobox";
            _UserWorkOrderIDCombobox.Size = new System.Drawing.Size(201, 25);
            _UserWorkOrderIDCombobox.TabIndex = 6;
            _UserWorkOrderIDCombobox.SelectedIndexChanged += _WorkOrderFilterControlDirty_ChangeMade;
            _UserWorkOrderIDCombobox.TextUpdate += _WorkOrderFilterControlDirty_ChangeMade;
            // 
            // _PriorityLabel
            // 
            _PriorityLabel.AutoSize = true;
            _PriorityLabel.ForeColor = System.Drawing.Color.ForestGreen;
            _PriorityLabel.Location = new System.Drawing.Point(0, 169);
            _PriorityLabel.Margin = new System.Windows.Forms.Padding(0, 3, 0, 0);
            _PriorityLabel.Name = "_PriorityLabel";
            _PriorityLabel.Padding = new System.Windows.Forms.Padding(0, 3, 0, 0);
            _PriorityLabel.Size = new System.Drawing.Size(53, 22);
            _PriorityLabel.TabIndex = 0;
            _PriorityLabel.Text = "Priority";
            // 
            // _PriorityCombobox
            // 
            _PriorityCombobox.Anchor = System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            _TableLayoutPanelFilterSort.SetColumnSpan(_PriorityCombobox, 2);
            _PriorityCombobox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            _PriorityCombobox.FormattingEnabled = true;
            _PriorityCombobox.Items.AddRange(new object[] { "ONe", "Two", "Three", "Four", "Five" });
            _PriorityCombobox.Location = new System.Drawing.Point(0, 191);
            _PriorityCombobox.Margin = new System.Windows.Forms.Padding(0);
            _PriorityCombobox.Name = "_PriorityCombobox";
            _PriorityCombobox.Size = new System.Drawing.Size(201, 25);
            _PriorityCombobox.TabIndex = 6;
            _PriorityCombobox.SelectedIndexChanged += _WorkOrderFilterControlDirty_ChangeMade;
            // 
            // _TableLayoutPanelDateFilter
            // 
            _TableLayoutPanelDateFilter.AutoSize = true;
            _TableLayoutPanelDateFilter.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            _TableLayoutPanelDateFilter.ColumnCount = 2;
            _TableLayoutPanelFilterSort.SetColumnSpan(_TableLayoutPanelDateFilter, 2);
            _TableLayoutPanelDateFilter.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            _TableLayoutPanelDateFilter.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            _TableLayoutPanelDateFilter.Controls.Add(_DateEnteredStopDropdown, 1, 1);
            _TableLayoutPanelDateFilter.Controls.Add(_DateEnteredAllCheckbox, 0, 0);
            _TableLayoutPanelDateFilter.Controls.Add(_DateEnteredStartDropdown, 1, 0);
            _TableLayoutPanelDateFilter.Dock = System.Windows.Forms.DockStyle.Fill;
            _TableLayoutPanelDateFilter.Location = new System.Drawing.Point(3, 242);
            _TableLayoutPanelDateFilter.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            _TableLayoutPanelDateFilter.Name = "_TableLayoutPanelDateFilter";
            _TableLayoutPanelDateFilter.RowCount = 2;
            _TableLayoutPanelDateFilter.RowStyles.Add(new System.Windows.Forms.RowStyle());
            _TableLayoutPanelDateFilter.RowStyles.Add(new System.Windows.Forms.RowStyle());
            _TableLayoutPanelDateFilter.Size = new System.Drawing.Size(195, 56);
            _TableLayoutPanelDateFilter.TabIndex = 8;
            // 
            // _DateEnteredStopDropdown
            // 
            _DateEnteredStopDropdown.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            _DateEnteredStopDropdown.Enabled = false;
            _DateEnteredStopDropdown.FormattingEnabled = true;
            _DateEnteredStopDropdown.Location = new System.Drawing.Point(55, 31);
            _DateEnteredStopDropdown.Margin = new System.Windows.Forms.Padding(0);
            _DateEnteredStopDropdown.Name = "_DateEnteredStopDropdown";
            _DateEnteredStopDropdown.Size = new System.Drawing.Size(97, 25);
            _DateEnteredStopDropdown.TabIndex = 2;
            _DateEnteredStopDropdown.SelectedIndexChanged += _WorkOrderFilterControlDirty_ChangeMade;
            // 
            // _DateEnteredAllCheckbox
            // 
            _DateEnteredAllCheckbox.AutoSize = true;
            _DateEnteredAllCheckbox.Checked = true;
            _DateEnteredAllCheckbox.CheckState = System.Windows.Forms.CheckState.Checked;
            _DateEnteredAllCheckbox.ForeColor = System.Drawing.SystemColors.ControlText;
            _DateEnteredAllCheckbox.Location = new System.Drawing.Point(3, 4);
            _DateEnteredAllCheckbox.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            _DateEnteredAllCheckbox.Name = "_DateEnteredAllCheckbox";
            _DateEnteredAllCheckbox.Padding = new System.Windows.Forms.Padding(0, 0, 6, 0);
            _DateEnteredAllCheckbox.Size = new System.Drawing.Size(49, 23);
            _DateEnteredAllCheckbox.TabIndex = 3;
            _DateEnteredAllCheckbox.Text = "All";
            _DateEnteredAllCheckbox.UseVisualStyleBackColor = true;
            _DateEnteredAllCheckbox.CheckedChanged += _DateEnteredAllCheckbox_CheckedChanged;
            // 
            // _DateEnteredStartDropdown
            // 
            _DateEnteredStartDropdown.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            _DateEnteredStartDropdown.Enabled = false;
            _DateEnteredStartDropdown.FormattingEnabled = true;
            _DateEnteredStartDropdown.Location = new System.Drawing.Point(55, 0);
            _DateEnteredStartDropdown.Margin = new System.Windows.Forms.Padding(0);
            _DateEnteredStartDropdown.Name = "_DateEnteredStartDropdown";
            _DateEnteredStartDropdown.Size = new System.Drawing.Size(97, 25);
            _DateEnteredStartDropdown.TabIndex = 1;
            _DateEnteredStartDropdown.SelectedIndexChanged += _WorkOrderFilterControlDirty_ChangeMade;
            // 
            // _DateEnteredLabel
            // 
            _DateEnteredLabel.AutoSize = true;
            _DateEnteredLabel.ForeColor = System.Drawing.Color.ForestGreen;
            _DateEnteredLabel.Location = new System.Drawing.Point(0, 216);
            _DateEnteredLabel.Margin = new System.Windows.Forms.Padding(0);
            _DateEnteredLabel.Name = "_DateEnteredLabel";
            _DateEnteredLabel.Padding = new System.Windows.Forms.Padding(0, 3, 0, 0);
            _DateEnteredLabel.Size = new System.Drawing.Size(89, 22);
            _DateEnteredLabel.TabIndex = 0;
            _DateEnteredLabel.Text = "Date Entered";
            // 
            // _AssignedToLabel
            // 
            _AssignedToLabel.AutoSize = true;
            _AssignedToLabel.ForeColor = System.Drawing.Color.ForestGreen;
            _AssignedToLabel.Location = new System.Drawing.Point(0, 305);
            _AssignedToLabel.Margin = new System.Windows.Forms.Padding(0, 3, 0, 0);
            _AssignedToLabel.Name = "_AssignedToLabel";
            _AssignedToLabel.Padding = new System.Windows.Forms.Padding(0, 3, 0, 0);
            _AssignedToLabel.Size = new System.Drawing.Size(82, 22);
            _AssignedToLabel.TabIndex = 0;
            _AssignedToLabel.Text = "Assigned To";
            // 
            // _AssignedToCombobox
            // 
            _AssignedToCombobox.Anchor = System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            _TableLayoutPanelFilterSort.SetColumnSpan(_AssignedToCombobox, 2);
            _AssignedToCombobox.FormattingEnabled = true;
            _AssignedToCombobox.Items.AddRange(new object[] { "ONe", "Two", "Three", "Four", "Five" });
            _AssignedToCombobox.Location = new System.Drawing.Point(0, 327);
            _AssignedToCombobox.Margin = new System.Windows.Forms.Padding(0);
            _AssignedToCombobox.Name = "_AssignedToCombobox";
            _AssignedToCombobox.Size = new System.Drawing.Size(201, 25);
            _AssignedToCombobox.TabIndex = 6;
            _AssignedToCombobox.SelectedIndexChanged += _WorkOrderFilterControlDirty_ChangeMade;
            _AssignedToCombobox.TextUpdate += _WorkOrderFilterControlDirty_ChangeMade;
            // 
            // _AuthorizedByLabel
            // 
            _AuthorizedByLabel.AutoSize = true;
            _AuthorizedByLabel.ForeColor = System.Drawing.Color.ForestGreen;
            _AuthorizedByLabel.Location = new System.Drawing.Point(0, 355);
            _AuthorizedByLabel.Margin = new System.Windows.Forms.Padding(0, 3, 0, 0);
            _AuthorizedByLabel.Name = "_AuthorizedByLabel";
            _AuthorizedByLabel.Padding = new System.Windows.Forms.Padding(0, 3, 0, 0);
            _AuthorizedByLabel.Size = new System.Drawing.Size(95, 22);
            _AuthorizedByLabel.TabIndex = 0;
            _AuthorizedByLabel.Text = "Authorized By";
            // 
            // _AuthorizedByCombobox
            // 
            _AuthorizedByCombobox.Anchor = System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            _TableLayoutPanelFilterSort.SetColumnSpan(_AuthorizedByCombobox, 2);
            _AuthorizedByCombobox.FormattingEnabled = true;
            _AuthorizedByCombobox.Items.AddRange(new object[] { "ONe", "Two", "Three", "Four", "Five" });
            _AuthorizedByCombobox.Location = new System.Drawing.Point(0, 377);
            _AuthorizedByCombobox.Margin = new System.Windows.Forms.Padding(0);
            _AuthorizedByCombobox.Name = "_AuthorizedByCombobox";
            _AuthorizedByCombobox.Size = new System.Drawing.Size(201, 25);
            _AuthorizedByCombobox.TabIndex = 6;
            _AuthorizedByCombobox.SelectedIndexChanged += _WorkOrderFilterControlDirty_ChangeMade;
            _AuthorizedByCombobox.TextUpdate += _WorkOrderFilterControlDirty_ChangeMade;
            // 
            // _ApplyFilterButton
            // 
            _ApplyFilterButton.AutoSize = true;
            _TableLayoutPanelFilterSort.SetColumnSpan(_ApplyFilterButton, 2);
            _ApplyFilterButton.ForeColor = System.Drawing.SystemColors.ControlText;
            _ApplyFilterButton.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            _ApplyFilterButton.Location = new System.Drawing.Point(0, 406);
            _ApplyFilterButton.Margin = new System.Windows.Forms.Padding(0, 4, 0, 0);
            _ApplyFilterButton.Name = "_ApplyFilterButton";
            _ApplyFilterButton.Size = new System.Drawing.Size(180, 52);
            _ApplyFilterButton.TabIndex = 0;
            _ApplyFilterButton.Text = "Apply Work Order Filter";
            _ApplyFilterButton.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            _ApplyFilterButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            _ApplyFilterButton.UseVisualStyleBackColor = true;
            _ApplyFilterButton.Click += _ApplyFilterButton_Click;
            // 
            // _WorkOrderDataGridView
            // 
            _WorkOrderDataGridView.AllowUserToAddRows = false;
            _WorkOrderDataGridView.AllowUserToDeleteRows = false;
            _WorkOrderDataGridView.AllowUserToOrderColumns = true;
            _WorkOrderDataGridView.AllowUserToResizeRows = false;
            _WorkOrderDataGridView.BackgroundColor = System.Drawing.SystemColors.ControlLight;
            _WorkOrderDataGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            _WorkOrderDataGridView.ContextMenuStrip = _CheckContextMenuStrip;
            _WorkOrderDataGridView.Dock = System.Windows.Forms.DockStyle.Fill;
            _WorkOrderDataGridView.Location = new System.Drawing.Point(3, 63);
            _WorkOrderDataGridView.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            _WorkOrderDataGridView.Name = "_WorkOrderDataGridView";
            _WorkOrderDataGridView.RowHeadersVisible = false;
            _WorkOrderDataGridView.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            _WorkOrderDataGridView.Size = new System.Drawing.Size(1121, 368);
            _WorkOrderDataGridView.TabIndex = 0;
            _WorkOrderDataGridView.VirtualMode = true;
            _WorkOrderDataGridView.DataSourceChanged += _WorkOrderDataGridView_DataSourceChanged;
            _WorkOrderDataGridView.CellContentClick += _WorkOrderDataGridView_CellContentClick;
            _WorkOrderDataGridView.CellValueChanged += _WorkOrderDataGridView_CellValueChanged;
            _WorkOrderDataGridView.CurrentCellDirtyStateChanged += _WorkOrderDataGridView_CurrentCellDirtyStateChanged;
            // 
            // _CheckContextMenuStrip
            // 
            _CheckContextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] { _CheckAllToolStripMenuItem, _UnCheckAllToolStripMenuItem, toolStripSeparator1, _CheckHighlightedToolStripMenuItem, _UnCheckHighlightedToolStripMenuItem, toolStripSeparator2 });
            _CheckContextMenuStrip.Name = "_RightCLick_MenuStrip";
            _CheckContextMenuStrip.Size = new System.Drawing.Size(187, 104);
            _CheckContextMenuStrip.Opening += _CheckContextMenuStrip_Opening;
            // 
            // _CheckAllToolStripMenuItem
            // 
            _CheckAllToolStripMenuItem.Name = "_CheckAllToolStripMenuItem";
            _CheckAllToolStripMenuItem.Size = new System.Drawing.Size(186, 22);
            _CheckAllToolStripMenuItem.Text = "Check All";
            _CheckAllToolStripMenuItem.Click += _CheckAllToolStripMenuItem_Click;
            // 
            // _UnCheckAllToolStripMenuItem
            // 
            _UnCheckAllToolStripMenuItem.Name = "_UnCheckAllToolStripMenuItem";
            _UnCheckAllToolStripMenuItem.Size = new System.Drawing.Size(186, 22);
            _UnCheckAllToolStripMenuItem.Text = "Uncheck All";
            _UnCheckAllToolStripMenuItem.Click += _UnCheckAllToolStripMenuItem_Click;
            // 
            // toolStripSeparator1
            // 
            toolStripSeparator1.Name = "toolStripSeparator1";
            toolStripSeparator1.Size = new System.Drawing.Size(183, 6);
            // 
            // _CheckHighlightedToolStripMenuItem
            // 
            _CheckHighlightedToolStripMenuItem.Name = "_CheckHighlightedToolStripMenuItem";
            _CheckHighlightedToolStripMenuItem.Size = new System.Drawing.Size(186, 22);
            _CheckHighlightedToolStripMenuItem.Text = "Check Highlighted";
            _CheckHighlightedToolStripMenuItem.Click += _CheckHighlightedToolStripMenuItem_Click;
            // 
            // _UnCheckHighlightedToolStripMenuItem
            // 
            _UnCheckHighlightedToolStripMenuItem.Name = "_UnCheckHighlightedToolStripMenuItem";
            _UnCheckHighlightedToolStripMenuItem.Size = new System.Drawing.Size(186, 22);
            _UnCheckHighlightedToolStripMenuItem.Text = "Uncheck Highlighted";
            _UnCheckHighlightedToolStripMenuItem.Click += _UnCheckHighlightedRowsToolStripMenuItem_Click;
            // 
            // toolStripSeparator2
            // 
            toolStripSeparator2.Name = "toolStripSeparator2";
            toolStripSeparator2.Size = new System.Drawing.Size(183, 6);
            // 
            // _FlowLayoutPanelWorkOrders
            // 
            _FlowLayoutPanelWorkOrders.AutoSize = true;
            _FlowLayoutPanelWorkOrders.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            _FlowLayoutPanelWorkOrders.Controls.Add(_SetButton);
            _FlowLayoutPanelWorkOrders.Controls.Add(_PrintButton);
            _FlowLayoutPanelWorkOrders.Controls.Add(_ApplyToButton);
            _FlowLayoutPanelWorkOrders.Controls.Add(_GenerateWorkOrderButton);
            _FlowLayoutPanelWorkOrders.Controls.Add(_CloseWorkOrdersButton);
            _FlowLayoutPanelWorkOrders.Controls.Add(_DeleteWorkOrderButton);
            _FlowLayoutPanelWorkOrders.Controls.Add(pictureBox1);
            _FlowLayoutPanelWorkOrders.Controls.Add(_VisibleWorkOrdersLabel);
            _FlowLayoutPanelWorkOrders.Controls.Add(pictureBox2);
            _FlowLayoutPanelWorkOrders.Controls.Add(_CheckedWorkOrdersLabel);
            _FlowLayoutPanelWorkOrders.Dock = System.Windows.Forms.DockStyle.Fill;
            _FlowLayoutPanelWorkOrders.Location = new System.Drawing.Point(0, 16);
            _FlowLayoutPanelWorkOrders.Margin = new System.Windows.Forms.Padding(0);
            _FlowLayoutPanelWorkOrders.Name = "_FlowLayoutPanelWorkOrders";
            _FlowLayoutPanelWorkOrders.Size = new System.Drawing.Size(1127, 43);
            _FlowLayoutPanelWorkOrders.TabIndex = 15;
            _FlowLayoutPanelWorkOrders.MouseMove += ShowDisabledControlToolTipFlowLayout_MouseMove;
            // 
            // _SetButton
            // 
            _SetButton.AutoSize = true;
            _SetButton.ContextMenuStrip = _SetContextMenuStrip;
            _SetButton.ForeColor = System.Drawing.SystemColors.ControlText;
            _SetButton.Location = new System.Drawing.Point(3, 4);
            _SetButton.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            _SetButton.Name = "_SetButton";
            _SetButton.Size = new System.Drawing.Size(87, 35);
            _SetButton.TabIndex = 20;
            _SetButton.Text = "Set";
            _SetButton.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            _SetButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            ToolTip.SetToolTip(_SetButton, "Set work order value for selected work orders");
            _SetButton.UseVisualStyleBackColor = true;
            _SetButton.Click += _SetButton_Click;
            // 
            // _SetContextMenuStrip
            // 
            _SetContextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] { _AssignedToToolStripMenuItem, _AuthorizedByToolStripMenuItem, _DescriptionToolStripMenuItem, _PriorityToolStripMenuItem1, _StatusToolStripMenuItem1 });
            _SetContextMenuStrip.Name = "_SetContextMenuStrip";
            _SetContextMenuStrip.Size = new System.Drawing.Size(149, 114);
            // 
            // _AssignedToToolStripMenuItem
            // 
            _AssignedToToolStripMenuItem.Name = "_AssignedToToolStripMenuItem";
            _AssignedToToolStripMenuItem.Size = new System.Drawing.Size(148, 22);
            _AssignedToToolStripMenuItem.Text = "Assigned To";
            _AssignedToToolStripMenuItem.Click += _AssignedToToolStripMenuItem_Click;
            // 
            // _AuthorizedByToolStripMenuItem
            // 
            _AuthorizedByToolStripMenuItem.Name = "_AuthorizedByToolStripMenuItem";
            _AuthorizedByToolStripMenuItem.Size = new System.Drawing.Size(148, 22);
            _AuthorizedByToolStripMenuItem.Text = "Authorized By";
            _AuthorizedByToolStripMenuItem.Click += _AuthorizedByToolStripMenuItem_Click;
            // 
            // _DescriptionToolStripMenuItem
            // 
            _DescriptionToolStripMenuItem.Name = "_DescriptionToolStripMenuItem";
            _DescriptionToolStripMenuItem.Size = new System.Drawing.Size(148, 22);
            _DescriptionToolStripMenuItem.Text = "Description";
            _DescriptionToolStripMenuItem.Click += _DescriptionToolStripMenuItem_Click;
            // 
            // _PriorityToolStripMenuItem1
            // 
            _PriorityToolStripMenuItem1.Name = "_PriorityToolStripMenuItem1";
            _PriorityToolStripMenuItem1.Size = new System.Drawing.Size(148, 22);
            _PriorityToolStripMenuItem1.Text = "Priority";
            _PriorityToolStripMenuItem1.Click += _PriorityToolStripMenuItem_Click;
            // 
            // _StatusToolStripMenuItem1
            // 
            _StatusToolStripMenuItem1.Name = "_StatusToolStripMenuItem1";
            _StatusToolStripMenuItem1.Size = new System.Drawing.Size(148, 22);
            _StatusToolStripMenuItem1.Text = "Status";
            _StatusToolStripMenuItem1.Click += _StatusToolStripMenuItem_Click;
            // 
            // _PrintButton
            // 
            _PrintButton.Anchor = System.Windows.Forms.AnchorStyles.None;
            _PrintButton.AutoSize = true;
            _PrintButton.ContextMenuStrip = _PrintContextMenuStrip;
            _PrintButton.ForeColor = System.Drawing.SystemColors.ControlText;
            _PrintButton.Location = new System.Drawing.Point(96, 4);
            _PrintButton.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            _PrintButton.Name = "_PrintButton";
            _PrintButton.Size = new System.Drawing.Size(87, 35);
            _PrintButton.TabIndex = 11;
            _PrintButton.Text = "Print";
            _PrintButton.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            _PrintButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            _PrintButton.UseVisualStyleBackColor = true;
            _PrintButton.Click += _PrintButton_Click;
            // 
            // _PrintContextMenuStrip
            // 
            _PrintContextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] { fullWorkOrdersToolStripMenuItem, compactWorkOrdersToolStripMenuItem });
            _PrintContextMenuStrip.Name = "_PrintContextMenuStrip";
            _PrintContextMenuStrip.Size = new System.Drawing.Size(193, 48);
            // 
            // fullWorkOrdersToolStripMenuItem
            // 
            fullWorkOrdersToolStripMenuItem.Name = "fullWorkOrdersToolStripMenuItem";
            fullWorkOrdersToolStripMenuItem.Size = new System.Drawing.Size(192, 22);
            fullWorkOrdersToolStripMenuItem.Text = "Full Work Orders";
            fullWorkOrdersToolStripMenuItem.Click += _PrintFullWorkOrdersToolStripMenuItem_Click;
            // 
            // compactWorkOrdersToolStripMenuItem
            // 
            compactWorkOrdersToolStripMenuItem.Name = "compactWorkOrdersToolStripMenuItem";
            compactWorkOrdersToolStripMenuItem.Size = new System.Drawing.Size(192, 22);
            compactWorkOrdersToolStripMenuItem.Text = "Compact Work Orders";
            compactWorkOrdersToolStripMenuItem.Click += _PrintCompactWorkOrdersToolStripMenuItem_Click;
            // 
            // _ApplyToButton
            // 
            _ApplyToButton.Anchor = System.Windows.Forms.AnchorStyles.None;
            _ApplyToButton.AutoSize = true;
            _ApplyToButton.ContextMenuStrip = _ApplyWorkOrderToContextMenuStrip;
            _ApplyToButton.ForeColor = System.Drawing.SystemColors.ControlText;
            _ApplyToButton.Location = new System.Drawing.Point(189, 4);
            _ApplyToButton.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            _ApplyToButton.Name = "_ApplyToButton";
            _ApplyToButton.Size = new System.Drawing.Size(88, 35);
            _ApplyToButton.TabIndex = 12;
            _ApplyToButton.Text = "Apply To";
            _ApplyToButton.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            _ApplyToButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            ToolTip.SetToolTip(_ApplyToButton, "Select a single work order and apply it to any number of assets");
            _ApplyToButton.UseVisualStyleBackColor = true;
            _ApplyToButton.Click += _ApplyTo_Click;
            // 
            // _ApplyWorkOrderToContextMenuStrip
            // 
            _ApplyWorkOrderToContextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] { _FromCriteriaToolStripMenuItem, _FromSelectionToolStripMenuItem });
            _ApplyWorkOrderToContextMenuStrip.Name = "_ApplyWorkOrderToContextMenuStrip";
            _ApplyWorkOrderToContextMenuStrip.Size = new System.Drawing.Size(154, 48);
            _ApplyWorkOrderToContextMenuStrip.Text = "Apply To";
            ToolTip.SetToolTip(_ApplyWorkOrderToContextMenuStrip, "Apply To");
            // 
            // _FromCriteriaToolStripMenuItem
            // 
            _FromCriteriaToolStripMenuItem.Name = "_FromCriteriaToolStripMenuItem";
            _FromCriteriaToolStripMenuItem.Size = new System.Drawing.Size(153, 22);
            _FromCriteriaToolStripMenuItem.Text = "From Filter";
            _FromCriteriaToolStripMenuItem.ToolTipText = "Apply To";
            _FromCriteriaToolStripMenuItem.Click += _FromCriteriaToolStripMenuItem_Click;
            // 
            // _FromSelectionToolStripMenuItem
            // 
            _FromSelectionToolStripMenuItem.Name = "_FromSelectionToolStripMenuItem";
            _FromSelectionToolStripMenuItem.Size = new System.Drawing.Size(153, 22);
            _FromSelectionToolStripMenuItem.Text = "From Selection";
            _FromSelectionToolStripMenuItem.ToolTipText = "Apply To";
            _FromSelectionToolStripMenuItem.Click += _FromSelectionToolStripMenuItem_Click;
            // 
            // _GenerateWorkOrderButton
            // 
            _GenerateWorkOrderButton.AutoSize = true;
            _GenerateWorkOrderButton.ContextMenuStrip = _NewWorkOrderContextMenuStrip;
            _GenerateWorkOrderButton.ForeColor = System.Drawing.SystemColors.ControlText;
            _GenerateWorkOrderButton.Location = new System.Drawing.Point(283, 4);
            _GenerateWorkOrderButton.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            _GenerateWorkOrderButton.Name = "_GenerateWorkOrderButton";
            _GenerateWorkOrderButton.Size = new System.Drawing.Size(87, 35);
            _GenerateWorkOrderButton.TabIndex = 19;
            _GenerateWorkOrderButton.Text = "Add";
            _GenerateWorkOrderButton.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            _GenerateWorkOrderButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            ToolTip.SetToolTip(_GenerateWorkOrderButton, "Create new work order(s)");
            _GenerateWorkOrderButton.UseVisualStyleBackColor = true;
            _GenerateWorkOrderButton.Click += _NewWorkOrderButton_Click;
            // 
            // _NewWorkOrderContextMenuStrip
            // 
            _NewWorkOrderContextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] { _SingleWorkOrderToolStripMenuItem, _UsingFiltersToolStripMenuItem });
            _NewWorkOrderContextMenuStrip.Name = "_NewWorkOrderContextMenuStrip";
            _NewWorkOrderContextMenuStrip.Size = new System.Drawing.Size(181, 70);
            // 
            // _SingleWorkOrderToolStripMenuItem
            // 
            _SingleWorkOrderToolStripMenuItem.Name = "_SingleWorkOrderToolStripMenuItem";
            _SingleWorkOrderToolStripMenuItem.Size = new System.Drawing.Size(180, 22);
            _SingleWorkOrderToolStripMenuItem.Text = "Single Work Order";
            _SingleWorkOrderToolStripMenuItem.ToolTipText = "One work order that can be applied to many assets";
            _SingleWorkOrderToolStripMenuItem.Click += _SingleWorkOrderToolStripMenuItem_Click;
            // 
            // _UsingFiltersToolStripMenuItem
            // 
            _UsingFiltersToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] { culvertToolStripMenuItem, guardrailToolStripMenuItem, signToolStripMenuItem, trafficSignalToolStripMenuItem });
            _UsingFiltersToolStripMenuItem.Name = "_UsingFiltersToolStripMenuItem";
            _UsingFiltersToolStripMenuItem.Size = new System.Drawing.Size(180, 22);
            _UsingFiltersToolStripMenuItem.Text = "Using Filters";
            _UsingFiltersToolStripMenuItem.ToolTipText = "Many work orders, one for each item in a filter";
            // 
            // culvertToolStripMenuItem
            // 
            culvertToolStripMenuItem.Name = "culvertToolStripMenuItem";
            culvertToolStripMenuItem.Size = new System.Drawing.Size(180, 22);
            culvertToolStripMenuItem.Text = "Culvert";
            culvertToolStripMenuItem.Click += _CulvertWorkOrderFromFilterToolStripMenuItem_Click;
            // 
            // guardrailToolStripMenuItem
            // 
            guardrailToolStripMenuItem.Name = "guardrailToolStripMenuItem";
            guardrailToolStripMenuItem.Size = new System.Drawing.Size(180, 22);
            guardrailToolStripMenuItem.Text = "Guardrail";
            guardrailToolStripMenuItem.Click += guardrailWorkOrderFromFilterToolStripMenuItem_Click;
            // 
            // signToolStripMenuItem
            // 
            signToolStripMenuItem.Name = "signToolStripMenuItem";
            signToolStripMenuItem.Size = new System.Drawing.Size(180, 22);
            signToolStripMenuItem.Text = "Sign";
            signToolStripMenuItem.Click += signWorkOrderFromFilterToolStripMenuItem_Click;
            // 
            // trafficSignalToolStripMenuItem
            // 
            trafficSignalToolStripMenuItem.Name = "trafficSignalToolStripMenuItem";
            trafficSignalToolStripMenuItem.Size = new System.Drawing.Size(180, 22);
            trafficSignalToolStripMenuItem.Text = "Traffic Signal";
            trafficSignalToolStripMenuItem.Click += trafficSignalWorkOrderFromFilterToolStripMenuItem_Click;
            // 
            // _CloseWorkOrdersButton
            // 
            _CloseWorkOrdersButton.AutoSize = true;
            _CloseWorkOrdersButton.ForeColor = System.Drawing.SystemColors.ControlText;
            _CloseWorkOrdersButton.Location = new System.Drawing.Point(376, 4);
            _CloseWorkOrdersButton.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            _CloseWorkOrdersButton.Name = "_CloseWorkOrdersButton";
            _CloseWorkOrdersButton.Size = new System.Drawing.Size(87, 35);
            _CloseWorkOrdersButton.TabIndex = 18;
            _CloseWorkOrdersButton.Text = "Close";
            _CloseWorkOrdersButton.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            _CloseWorkOrdersButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            ToolTip.SetToolTip(_CloseWorkOrdersButton, "Close selected work order");
            _CloseWorkOrdersButton.UseVisualStyleBackColor = true;
            _CloseWorkOrdersButton.Click += _CloseWorkOrdersButton_Click;
            // 
            // _DeleteWorkOrderButton
            // 
            _DeleteWorkOrderButton.AutoSize = true;
            _DeleteWorkOrderButton.ForeColor = System.Drawing.SystemColors.ControlText;
            _DeleteWorkOrderButton.Location = new System.Drawing.Point(469, 4);
            _DeleteWorkOrderButton.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            _DeleteWorkOrderButton.Name = "_DeleteWorkOrderButton";
            _DeleteWorkOrderButton.Size = new System.Drawing.Size(87, 35);
            _DeleteWorkOrderButton.TabIndex = 21;
            _DeleteWorkOrderButton.Text = "Delete";
            _DeleteWorkOrderButton.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            _DeleteWorkOrderButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            _DeleteWorkOrderButton.UseVisualStyleBackColor = true;
            _DeleteWorkOrderButton.Click += _DeleteWorkOrderButton_Click;
            // 
            // pictureBox1
            // 
            pictureBox1.Anchor = System.Windows.Forms.AnchorStyles.None;
            pictureBox1.BackgroundImage = Shared.Properties.Resources.find;
            pictureBox1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            pictureBox1.Location = new System.Drawing.Point(562, 8);
            pictureBox1.Margin = new System.Windows.Forms.Padding(3, 4, 0, 4);
            pictureBox1.Name = "pictureBox1";
            pictureBox1.Size = new System.Drawing.Size(22, 27);
            pictureBox1.TabIndex = 23;
            pictureBox1.TabStop = false;
            // 
            // _VisibleWorkOrdersLabel
            // 
            _VisibleWorkOrdersLabel.Anchor = System.Windows.Forms.AnchorStyles.None;
            _VisibleWorkOrdersLabel.AutoSize = true;
            _VisibleWorkOrdersLabel.ForeColor = System.Drawing.SystemColors.ControlText;
            _VisibleWorkOrdersLabel.Location = new System.Drawing.Point(584, 12);
            _VisibleWorkOrdersLabel.Margin = new System.Windows.Forms.Padding(0, 0, 3, 0);
            _VisibleWorkOrdersLabel.Name = "_VisibleWorkOrdersLabel";
            _VisibleWorkOrdersLabel.Size = new System.Drawing.Size(45, 19);
            _VisibleWorkOrdersLabel.TabIndex = 28;
            _VisibleWorkOrdersLabel.Text = "label3";
            // 
            // pictureBox2
            // 
            pictureBox2.Anchor = System.Windows.Forms.AnchorStyles.None;
            pictureBox2.BackgroundImage = Shared.Properties.Resources.accept;
            pictureBox2.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            pictureBox2.Location = new System.Drawing.Point(635, 8);
            pictureBox2.Margin = new System.Windows.Forms.Padding(3, 4, 0, 4);
            pictureBox2.Name = "pictureBox2";
            pictureBox2.Size = new System.Drawing.Size(23, 26);
            pictureBox2.TabIndex = 25;
            pictureBox2.TabStop = false;
            // 
            // _CheckedWorkOrdersLabel
            // 
            _CheckedWorkOrdersLabel.Anchor = System.Windows.Forms.AnchorStyles.None;
            _CheckedWorkOrdersLabel.AutoSize = true;
            _CheckedWorkOrdersLabel.ForeColor = System.Drawing.SystemColors.ControlText;
            _CheckedWorkOrdersLabel.Location = new System.Drawing.Point(658, 12);
            _CheckedWorkOrdersLabel.Margin = new System.Windows.Forms.Padding(0, 0, 3, 0);
            _CheckedWorkOrdersLabel.Name = "_CheckedWorkOrdersLabel";
            _CheckedWorkOrdersLabel.Size = new System.Drawing.Size(45, 19);
            _CheckedWorkOrdersLabel.TabIndex = 26;
            _CheckedWorkOrdersLabel.Text = "label4";
            _CheckedWorkOrdersLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // _FlowLayoutPanelAssets
            // 
            _FlowLayoutPanelAssets.AutoSize = true;
            _FlowLayoutPanelAssets.Controls.Add(_SetActivityButton);
            _FlowLayoutPanelAssets.Controls.Add(_ApplyAsMapSelectionButton);
            _FlowLayoutPanelAssets.Controls.Add(_RemoveAssetFromWorkOrderButton);
            _FlowLayoutPanelAssets.Controls.Add(pictureBox4);
            _FlowLayoutPanelAssets.Controls.Add(_VisibleWorkOrderDetailsLabel);
            _FlowLayoutPanelAssets.Controls.Add(pictureBox3);
            _FlowLayoutPanelAssets.Controls.Add(_CheckedWorkOrderDetailsLabel);
            _FlowLayoutPanelAssets.Dock = System.Windows.Forms.DockStyle.Fill;
            _FlowLayoutPanelAssets.Location = new System.Drawing.Point(0, 16);
            _FlowLayoutPanelAssets.Margin = new System.Windows.Forms.Padding(0);
            _FlowLayoutPanelAssets.Name = "_FlowLayoutPanelAssets";
            _FlowLayoutPanelAssets.RightToLeft = System.Windows.Forms.RightToLeft.No;
            _FlowLayoutPanelAssets.Size = new System.Drawing.Size(1127, 43);
            _FlowLayoutPanelAssets.TabIndex = 16;
            _FlowLayoutPanelAssets.MouseMove += ShowDisabledControlToolTipFlowLayout_MouseMove;
            // 
            // _SetActivityButton
            // 
            _SetActivityButton.AutoSize = true;
            _SetActivityButton.ForeColor = System.Drawing.SystemColors.ControlText;
            _SetActivityButton.Location = new System.Drawing.Point(3, 4);
            _SetActivityButton.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            _SetActivityButton.Name = "_SetActivityButton";
            _SetActivityButton.Size = new System.Drawing.Size(106, 35);
            _SetActivityButton.TabIndex = 0;
            _SetActivityButton.Text = "Set Activity";
            _SetActivityButton.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            _SetActivityButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            ToolTip.SetToolTip(_SetActivityButton, "Select a single kind of asset to set activities for work order item");
            _SetActivityButton.UseVisualStyleBackColor = true;
            _SetActivityButton.Click += _SetActivityButton_Click;
            // 
            // _ApplyAsMapSelectionButton
            // 
            _ApplyAsMapSelectionButton.AutoSize = true;
            _ApplyAsMapSelectionButton.ForeColor = System.Drawing.SystemColors.ControlText;
            _ApplyAsMapSelectionButton.Location = new System.Drawing.Point(115, 4);
            _ApplyAsMapSelectionButton.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            _ApplyAsMapSelectionButton.Name = "_ApplyAsMapSelectionButton";
            _ApplyAsMapSelectionButton.Size = new System.Drawing.Size(179, 35);
            _ApplyAsMapSelectionButton.TabIndex = 2;
            _ApplyAsMapSelectionButton.Text = "Apply As Map Selection";
            _ApplyAsMapSelectionButton.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            _ApplyAsMapSelectionButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            ToolTip.SetToolTip(_ApplyAsMapSelectionButton, "Set the checked assets in the details grid as the map selection. (does not remove active filters)");
            _ApplyAsMapSelectionButton.UseVisualStyleBackColor = true;
            _ApplyAsMapSelectionButton.Click += _ApplyAsMapSelectionButton_Click;
            // 
            // _RemoveAssetFromWorkOrderButton
            // 
            _RemoveAssetFromWorkOrderButton.AutoSize = true;
            _RemoveAssetFromWorkOrderButton.ForeColor = System.Drawing.SystemColors.ControlText;
            _RemoveAssetFromWorkOrderButton.Location = new System.Drawing.Point(300, 4);
            _RemoveAssetFromWorkOrderButton.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            _RemoveAssetFromWorkOrderButton.Name = "_RemoveAssetFromWorkOrderButton";
            _RemoveAssetFromWorkOrderButton.Size = new System.Drawing.Size(87, 35);
            _RemoveAssetFromWorkOrderButton.TabIndex = 1;
            _RemoveAssetFromWorkOrderButton.Text = "Remove";
            _RemoveAssetFromWorkOrderButton.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            _RemoveAssetFromWorkOrderButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            ToolTip.SetToolTip(_RemoveAssetFromWorkOrderButton, "Select a single work order to remove an asset from it");
            _RemoveAssetFromWorkOrderButton.UseVisualStyleBackColor = true;
            _RemoveAssetFromWorkOrderButton.Click += _RemoveAssetFromWorkOrderButton_Click;
            // 
            // pictureBox4
            // 
            pictureBox4.Anchor = System.Windows.Forms.AnchorStyles.None;
            pictureBox4.BackgroundImage = Shared.Properties.Resources.find;
            pictureBox4.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            pictureBox4.Location = new System.Drawing.Point(393, 8);
            pictureBox4.Margin = new System.Windows.Forms.Padding(3, 4, 0, 4);
            pictureBox4.Name = "pictureBox4";
            pictureBox4.Size = new System.Drawing.Size(22, 27);
            pictureBox4.TabIndex = 29;
            pictureBox4.TabStop = false;
            // 
            // _VisibleWorkOrderDetailsLabel
            // 
            _VisibleWorkOrderDetailsLabel.Anchor = System.Windows.Forms.AnchorStyles.None;
            _VisibleWorkOrderDetailsLabel.AutoSize = true;
            _VisibleWorkOrderDetailsLabel.ForeColor = System.Drawing.SystemColors.ControlText;
            _VisibleWorkOrderDetailsLabel.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            _VisibleWorkOrderDetailsLabel.Location = new System.Drawing.Point(415, 12);
            _VisibleWorkOrderDetailsLabel.Margin = new System.Windows.Forms.Padding(0, 0, 3, 0);
            _VisibleWorkOrderDetailsLabel.Name = "_VisibleWorkOrderDetailsLabel";
            _VisibleWorkOrderDetailsLabel.Size = new System.Drawing.Size(45, 19);
            _VisibleWorkOrderDetailsLabel.TabIndex = 28;
            _VisibleWorkOrderDetailsLabel.Text = "label3";
            _VisibleWorkOrderDetailsLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // pictureBox3
            // 
            pictureBox3.Anchor = System.Windows.Forms.AnchorStyles.None;
            pictureBox3.BackgroundImage = Shared.Properties.Resources.accept;
            pictureBox3.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            pictureBox3.Location = new System.Drawing.Point(466, 8);
            pictureBox3.Margin = new System.Windows.Forms.Padding(3, 4, 0, 4);
            pictureBox3.Name = "pictureBox3";
            pictureBox3.Size = new System.Drawing.Size(23, 26);
            pictureBox3.TabIndex = 25;
            pictureBox3.TabStop = false;
            // 
            // _CheckedWorkOrderDetailsLabel
            // 
            _CheckedWorkOrderDetailsLabel.Anchor = System.Windows.Forms.AnchorStyles.None;
            _CheckedWorkOrderDetailsLabel.AutoSize = true;
            _CheckedWorkOrderDetailsLabel.ForeColor = System.Drawing.SystemColors.ControlText;
            _CheckedWorkOrderDetailsLabel.Location = new System.Drawing.Point(489, 12);
            _CheckedWorkOrderDetailsLabel.Margin = new System.Windows.Forms.Padding(0, 0, 3, 0);
            _CheckedWorkOrderDetailsLabel.Name = "_CheckedWorkOrderDetailsLabel";
            _CheckedWorkOrderDetailsLabel.Size = new System.Drawing.Size(45, 19);
            _CheckedWorkOrderDetailsLabel.TabIndex = 26;
            _CheckedWorkOrderDetailsLabel.Text = "label4";
            _CheckedWorkOrderDetailsLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // _DetailDataGridView
            // 
            _DetailDataGridView.AllowUserToAddRows = false;
            _DetailDataGridView.AllowUserToDeleteRows = false;
            _DetailDataGridView.AllowUserToResizeRows = false;
            _DetailDataGridView.BackgroundColor = System.Drawing.SystemColors.ControlLight;
            _DetailDataGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            _DetailDataGridView.ContextMenuStrip = _CheckContextMenuStrip;
            _DetailDataGridView.Dock = System.Windows.Forms.DockStyle.Fill;
            _DetailDataGridView.Location = new System.Drawing.Point(3, 63);
            _DetailDataGridView.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            _DetailDataGridView.Name = "_DetailDataGridView";
            _DetailDataGridView.RowHeadersVisible = false;
            _DetailDataGridView.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            _DetailDataGridView.Size = new System.Drawing.Size(1121, 369);
            _DetailDataGridView.TabIndex = 1;
            _DetailDataGridView.DataSourceChanged += _DetailDataGridView_DataSourceChanged;
            _DetailDataGridView.CellContentClick += _DetailDataGridView_CellContentClick;
            _DetailDataGridView.CellValueChanged += _DetailDataGridView_CellValueChanged;
            _DetailDataGridView.CurrentCellDirtyStateChanged += _DetailDataGridView_CurrentCellDirtyStateChanged;
            _DetailDataGridView.DataBindingComplete += _DetailDataGridView_DataBindingComplete;
            // 
            // _Details
            // 
            _Details.AutoSize = true;
            _Details.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            _Details.Location = new System.Drawing.Point(5, 0);
            _Details.Margin = new System.Windows.Forms.Padding(5, 0, 3, 3);
            _Details.Name = "_Details";
            _Details.Size = new System.Drawing.Size(109, 13);
            _Details.TabIndex = 17;
            _Details.Text = "Assets Applied To";
            // 
            // flowLayoutPanel1
            // 
            flowLayoutPanel1.AutoSize = true;
            flowLayoutPanel1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            flowLayoutPanel1.Controls.Add(_ApplySortButton);
            flowLayoutPanel1.Controls.Add(_MoveListItemUpButton);
            flowLayoutPanel1.Controls.Add(_MoveListItemDownButton);
            flowLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            flowLayoutPanel1.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
            flowLayoutPanel1.Location = new System.Drawing.Point(132, 484);
            flowLayoutPanel1.Margin = new System.Windows.Forms.Padding(0);
            flowLayoutPanel1.Name = "flowLayoutPanel1";
            flowLayoutPanel1.Size = new System.Drawing.Size(69, 277);
            flowLayoutPanel1.TabIndex = 30;
            // 
            // _ApplySortButton
            // 
            _ApplySortButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            _ApplySortButton.ForeColor = System.Drawing.SystemColors.ControlText;
            _ApplySortButton.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            _ApplySortButton.Location = new System.Drawing.Point(3, 4);
            _ApplySortButton.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            _ApplySortButton.Name = "_ApplySortButton";
            _ApplySortButton.Size = new System.Drawing.Size(63, 73);
            _ApplySortButton.TabIndex = 10;
            _ApplySortButton.Text = "Apply Sort";
            _ApplySortButton.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            _ApplySortButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            _ApplySortButton.UseVisualStyleBackColor = true;
            _ApplySortButton.Click += _ApplySortButton_Click;
            // 
            // _MoveListItemUpButton
            // 
            _MoveListItemUpButton.Location = new System.Drawing.Point(3, 81);
            _MoveListItemUpButton.Margin = new System.Windows.Forms.Padding(3, 0, 3, 4);
            _MoveListItemUpButton.Name = "_MoveListItemUpButton";
            _MoveListItemUpButton.Size = new System.Drawing.Size(63, 34);
            _MoveListItemUpButton.TabIndex = 0;
            _MoveListItemUpButton.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            _MoveListItemUpButton.UseVisualStyleBackColor = true;
            _MoveListItemUpButton.Click += _MoveListItemUpButton_Click;
            // 
            // _MoveListItemDownButton
            // 
            _MoveListItemDownButton.Location = new System.Drawing.Point(3, 123);
            _MoveListItemDownButton.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            _MoveListItemDownButton.Name = "_MoveListItemDownButton";
            _MoveListItemDownButton.Size = new System.Drawing.Size(63, 34);
            _MoveListItemDownButton.TabIndex = 1;
            _MoveListItemDownButton.UseVisualStyleBackColor = true;
            _MoveListItemDownButton.Click += _MoveListItemDownButton_Click;
            // 
            // _SortOrderList
            // 
            _SortOrderList.Dock = System.Windows.Forms.DockStyle.Fill;
            _SortOrderList.FormattingEnabled = true;
            _SortOrderList.IntegralHeight = false;
            _SortOrderList.ItemHeight = 17;
            _SortOrderList.Location = new System.Drawing.Point(3, 484);
            _SortOrderList.Margin = new System.Windows.Forms.Padding(3, 0, 3, 4);
            _SortOrderList.Name = "_SortOrderList";
            _SortOrderList.Size = new System.Drawing.Size(126, 273);
            _SortOrderList.TabIndex = 0;
            // 
            // ResponsiveUITimer
            // 
            ResponsiveUITimer.Interval = 500;
            ResponsiveUITimer.Tick += DirtyEditorBlink_Tick;
            // 
            // _TableLayoutPanelMain
            // 
            _TableLayoutPanelMain.ColumnCount = 2;
            _TableLayoutPanelMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            _TableLayoutPanelMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            _TableLayoutPanelMain.Controls.Add(_TableLayoutPanelFilterSort, 0, 0);
            _TableLayoutPanelMain.Controls.Add(_TableLayoutPanelWorkOrders, 1, 0);
            _TableLayoutPanelMain.Controls.Add(_TableLayoutPanelAssets, 1, 1);
            _TableLayoutPanelMain.Dock = System.Windows.Forms.DockStyle.Fill;
            _TableLayoutPanelMain.Location = new System.Drawing.Point(0, 0);
            _TableLayoutPanelMain.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            _TableLayoutPanelMain.Name = "_TableLayoutPanelMain";
            _TableLayoutPanelMain.RowCount = 2;
            _TableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            _TableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            _TableLayoutPanelMain.Size = new System.Drawing.Size(1340, 887);
            _TableLayoutPanelMain.TabIndex = 19;
            // 
            // _TableLayoutPanelFilterSort
            // 
            _TableLayoutPanelFilterSort.AutoSize = true;
            _TableLayoutPanelFilterSort.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            _TableLayoutPanelFilterSort.ColumnCount = 2;
            _TableLayoutPanelFilterSort.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            _TableLayoutPanelFilterSort.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            _TableLayoutPanelFilterSort.Controls.Add(flowLayoutPanel1, 1, 17);
            _TableLayoutPanelFilterSort.Controls.Add(_DateEnteredLabel, 0, 9);
            _TableLayoutPanelFilterSort.Controls.Add(_SortOrderList, 0, 17);
            _TableLayoutPanelFilterSort.Controls.Add(_AuthorizedByCombobox, 0, 14);
            _TableLayoutPanelFilterSort.Controls.Add(_AuthorizedByLabel, 0, 13);
            _TableLayoutPanelFilterSort.Controls.Add(_AssignedToCombobox, 0, 12);
            _TableLayoutPanelFilterSort.Controls.Add(_AssignedToLabel, 0, 11);
            _TableLayoutPanelFilterSort.Controls.Add(_TableLayoutPanelDateFilter, 0, 10);
            _TableLayoutPanelFilterSort.Controls.Add(label2, 0, 0);
            _TableLayoutPanelFilterSort.Controls.Add(_PriorityCombobox, 0, 8);
            _TableLayoutPanelFilterSort.Controls.Add(_PriorityLabel, 0, 7);
            _TableLayoutPanelFilterSort.Controls.Add(_UserWorkOrderIDCombobox, 0, 6);
            _TableLayoutPanelFilterSort.Controls.Add(_WorkOrderNumberLabel, 0, 5);
            _TableLayoutPanelFilterSort.Controls.Add(_StatusCombobox, 0, 4);
            _TableLayoutPanelFilterSort.Controls.Add(_StatusLabel, 0, 3);
            _TableLayoutPanelFilterSort.Controls.Add(_AssetTypeCombobox, 0, 2);
            _TableLayoutPanelFilterSort.Controls.Add(_AssetTypeLabel, 0, 1);
            _TableLayoutPanelFilterSort.Controls.Add(_ApplyFilterButton, 0, 15);
            _TableLayoutPanelFilterSort.Controls.Add(label3, 0, 16);
            _TableLayoutPanelFilterSort.Dock = System.Windows.Forms.DockStyle.Fill;
            _TableLayoutPanelFilterSort.Location = new System.Drawing.Point(3, 4);
            _TableLayoutPanelFilterSort.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            _TableLayoutPanelFilterSort.Name = "_TableLayoutPanelFilterSort";
            _TableLayoutPanelFilterSort.RowCount = 19;
            _TableLayoutPanelMain.SetRowSpan(_TableLayoutPanelFilterSort, 2);
            _TableLayoutPanelFilterSort.RowStyles.Add(new System.Windows.Forms.RowStyle());
            _TableLayoutPanelFilterSort.RowStyles.Add(new System.Windows.Forms.RowStyle());
            _TableLayoutPanelFilterSort.RowStyles.Add(new System.Windows.Forms.RowStyle());
            _TableLayoutPanelFilterSort.RowStyles.Add(new System.Windows.Forms.RowStyle());
            _TableLayoutPanelFilterSort.RowStyles.Add(new System.Windows.Forms.RowStyle());
            _TableLayoutPanelFilterSort.RowStyles.Add(new System.Windows.Forms.RowStyle());
            _TableLayoutPanelFilterSort.RowStyles.Add(new System.Windows.Forms.RowStyle());
            _TableLayoutPanelFilterSort.RowStyles.Add(new System.Windows.Forms.RowStyle());
            _TableLayoutPanelFilterSort.RowStyles.Add(new System.Windows.Forms.RowStyle());
            _TableLayoutPanelFilterSort.RowStyles.Add(new System.Windows.Forms.RowStyle());
            _TableLayoutPanelFilterSort.RowStyles.Add(new System.Windows.Forms.RowStyle());
            _TableLayoutPanelFilterSort.RowStyles.Add(new System.Windows.Forms.RowStyle());
            _TableLayoutPanelFilterSort.RowStyles.Add(new System.Windows.Forms.RowStyle());
            _TableLayoutPanelFilterSort.RowStyles.Add(new System.Windows.Forms.RowStyle());
            _TableLayoutPanelFilterSort.RowStyles.Add(new System.Windows.Forms.RowStyle());
            _TableLayoutPanelFilterSort.RowStyles.Add(new System.Windows.Forms.RowStyle());
            _TableLayoutPanelFilterSort.RowStyles.Add(new System.Windows.Forms.RowStyle());
            _TableLayoutPanelFilterSort.RowStyles.Add(new System.Windows.Forms.RowStyle());
            _TableLayoutPanelFilterSort.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            _TableLayoutPanelFilterSort.Size = new System.Drawing.Size(201, 879);
            _TableLayoutPanelFilterSort.TabIndex = 0;
            // 
            // label2
            // 
            label2.AutoSize = true;
            label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            label2.Location = new System.Drawing.Point(5, 0);
            label2.Margin = new System.Windows.Forms.Padding(5, 0, 3, 3);
            label2.Name = "label2";
            label2.Size = new System.Drawing.Size(41, 13);
            label2.TabIndex = 0;
            label2.Text = "Filters";
            // 
            // label3
            // 
            label3.AutoSize = true;
            label3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            label3.Location = new System.Drawing.Point(5, 468);
            label3.Margin = new System.Windows.Forms.Padding(5, 10, 3, 3);
            label3.Name = "label3";
            label3.Size = new System.Drawing.Size(65, 13);
            label3.TabIndex = 9;
            label3.Text = "Sort Order";
            // 
            // _TableLayoutPanelWorkOrders
            // 
            _TableLayoutPanelWorkOrders.ColumnCount = 1;
            _TableLayoutPanelWorkOrders.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            _TableLayoutPanelWorkOrders.Controls.Add(_WorkOrderDataGridView, 0, 2);
            _TableLayoutPanelWorkOrders.Controls.Add(_WorkOrdersLabel, 0, 0);
            _TableLayoutPanelWorkOrders.Controls.Add(_FlowLayoutPanelWorkOrders, 0, 1);
            _TableLayoutPanelWorkOrders.Dock = System.Windows.Forms.DockStyle.Fill;
            _TableLayoutPanelWorkOrders.Location = new System.Drawing.Point(210, 4);
            _TableLayoutPanelWorkOrders.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            _TableLayoutPanelWorkOrders.Name = "_TableLayoutPanelWorkOrders";
            _TableLayoutPanelWorkOrders.RowCount = 3;
            _TableLayoutPanelWorkOrders.RowStyles.Add(new System.Windows.Forms.RowStyle());
            _TableLayoutPanelWorkOrders.RowStyles.Add(new System.Windows.Forms.RowStyle());
            _TableLayoutPanelWorkOrders.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            _TableLayoutPanelWorkOrders.Size = new System.Drawing.Size(1127, 435);
            _TableLayoutPanelWorkOrders.TabIndex = 1;
            // 
            // _WorkOrdersLabel
            // 
            _WorkOrdersLabel.AutoSize = true;
            _WorkOrdersLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            _WorkOrdersLabel.Location = new System.Drawing.Point(5, 0);
            _WorkOrdersLabel.Margin = new System.Windows.Forms.Padding(5, 0, 3, 3);
            _WorkOrdersLabel.Name = "_WorkOrdersLabel";
            _WorkOrdersLabel.Size = new System.Drawing.Size(78, 13);
            _WorkOrdersLabel.TabIndex = 1;
            _WorkOrdersLabel.Text = "Work Orders";
            // 
            // _TableLayoutPanelAssets
            // 
            _TableLayoutPanelAssets.ColumnCount = 1;
            _TableLayoutPanelAssets.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            _TableLayoutPanelAssets.Controls.Add(_DetailDataGridView, 0, 2);
            _TableLayoutPanelAssets.Controls.Add(_FlowLayoutPanelAssets, 0, 1);
            _TableLayoutPanelAssets.Controls.Add(_Details, 0, 0);
            _TableLayoutPanelAssets.Dock = System.Windows.Forms.DockStyle.Fill;
            _TableLayoutPanelAssets.Location = new System.Drawing.Point(210, 447);
            _TableLayoutPanelAssets.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            _TableLayoutPanelAssets.Name = "_TableLayoutPanelAssets";
            _TableLayoutPanelAssets.RowCount = 3;
            _TableLayoutPanelAssets.RowStyles.Add(new System.Windows.Forms.RowStyle());
            _TableLayoutPanelAssets.RowStyles.Add(new System.Windows.Forms.RowStyle());
            _TableLayoutPanelAssets.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            _TableLayoutPanelAssets.Size = new System.Drawing.Size(1127, 436);
            _TableLayoutPanelAssets.TabIndex = 2;
            // 
            // WorkOrderControlForm
            // 
            AllowDrop = true;
            AutoScaleDimensions = new System.Drawing.SizeF(7F, 17F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            AutoValidate = System.Windows.Forms.AutoValidate.EnableAllowFocusChange;
            BackColor = System.Drawing.SystemColors.Menu;
            ClientSize = new System.Drawing.Size(1340, 887);
            Controls.Add(_TableLayoutPanelMain);
            DoubleBuffered = true;
            ForeColor = System.Drawing.SystemColors.ControlDarkDark;
            Icon = (System.Drawing.Icon)resources.GetObject("$this.Icon");
            ImeMode = System.Windows.Forms.ImeMode.Disable;
            KeyPreview = true;
            Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            Name = "WorkOrderControlForm";
            Text = "Work Order Control";
            FormClosing += WorkOrderControlForm_FormClosing;
            Shown += _WorkOrderControlForm_Shown;
            KeyUp += WorkOrderControlForm_KeyUp;
            MouseMove += WorkOrderControlForm_MouseMove;
            _TableLayoutPanelDateFilter.ResumeLayout(false);
            _TableLayoutPanelDateFilter.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)_WorkOrderDataGridView).EndInit();
            _CheckContextMenuStrip.ResumeLayout(false);
            _FlowLayoutPanelWorkOrders.ResumeLayout(false);
            _FlowLayoutPanelWorkOrders.PerformLayout();
            _SetContextMenuStrip.ResumeLayout(false);
            _PrintContextMenuStrip.ResumeLayout(false);
            _ApplyWorkOrderToContextMenuStrip.ResumeLayout(false);
            _NewWorkOrderContextMenuStrip.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(pictureBox1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(pictureBox2)).EndInit();
            _FlowLayoutPanelAssets.ResumeLayout(false);
            _FlowLayoutPanelAssets.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(pictureBox4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(pictureBox3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(_DetailDataGridView)).EndInit();
            flowLayoutPanel1.ResumeLayout(false);
            _TableLayoutPanelMain.ResumeLayout(false);
            _TableLayoutPanelMain.PerformLayout();
            _TableLayoutPanelFilterSort.ResumeLayout(false);
            _TableLayoutPanelFilterSort.PerformLayout();
            _TableLayoutPanelWorkOrders.ResumeLayout(false);
            _TableLayoutPanelWorkOrders.PerformLayout();
            _TableLayoutPanelAssets.ResumeLayout(false);
            _TableLayoutPanelAssets.PerformLayout();
            ResumeLayout(false);
        }
    }
}
