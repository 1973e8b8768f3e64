namespace VELVATEC.Roadsoft.Core.Filter
{
  partial class FilterBuilderControl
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

    #region Component Designer generated code

    private void InitializeComponent()
    {
      this.components = new System.ComponentModel.Container();
      System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
      System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
      System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
      this._TableLayoutPanelMain = new System.Windows.Forms.TableLayoutPanel();
      this._TableLayoutPanelCriteria = new System.Windows.Forms.TableLayoutPanel();
      this._ToolStrip = new System.Windows.Forms.ToolStrip();
      this._OpenButton = new System.Windows.Forms.ToolStripButton();
      this._SaveButton = new System.Windows.Forms.ToolStripButton();
      this._SaveAsButton = new System.Windows.Forms.ToolStripButton();
      this._DeleteButton = new System.Windows.Forms.ToolStripButton();
      this._ToolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
      this._ClearButton = new System.Windows.Forms.ToolStripButton();
      this._GroupComboBox = new System.Windows.Forms.ComboBox();
      this._SearchTextBox = new DALRINOR.WinForms.Controls.SearchTextBox();
      this._LabelOperator = new System.Windows.Forms.Label();
      this._LabelValue = new System.Windows.Forms.Label();
      this._FieldGrid = new System.Windows.Forms.DataGridView();
      this._FilterFieldContextMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
      this._CustomizeFieldListMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this._OperatorListBox = new System.Windows.Forms.ListBox();
      this._TableLayoutPanelValues = new System.Windows.Forms.TableLayoutPanel();
      this._ValueComboBox = new System.Windows.Forms.ComboBox();
      this._ValueTextBox = new System.Windows.Forms.TextBox();
      this._ValueListBox = new System.Windows.Forms.ListBox();
      this._TableLayoutPanelButtons = new System.Windows.Forms.TableLayoutPanel();
      this._AddCriteriaButton = new System.Windows.Forms.Button();
      this._LabelGroup = new System.Windows.Forms.Label();
      this._GroupUpDown = new System.Windows.Forms.NumericUpDown();
      this._CriteriaGrid = new System.Windows.Forms.DataGridView();
      this._CriteriaContextMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
      this._EditCriteriaMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this._DeleteCriteriaMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
      this._ClearAllCriteriaMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this._TableLayoutPanelCriteriaDescription = new System.Windows.Forms.TableLayoutPanel();
      this._TabControl = new System.Windows.Forms.TabControl();
      this._TabPageCriteria = new System.Windows.Forms.TabPage();
      this._CriteriaTextBox = new System.Windows.Forms.TextBox();
      this._TabPageSQL = new System.Windows.Forms.TabPage();
      this._SQLTextBox = new System.Windows.Forms.TextBox();
      this._SavedNetworkLabel = new System.Windows.Forms.Label();
      this._ResultsLabel = new System.Windows.Forms.Label();
      this._DividerPanel1 = new System.Windows.Forms.Panel();
      this._DividerPanel2 = new System.Windows.Forms.Panel();
      this._SaveContextMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
      this._SaveMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this._SaveAsMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.dataGridViewTextBoxColumn1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
      this.dataGridViewTextBoxColumn2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
      this.dataGridViewTextBoxColumn3 = new System.Windows.Forms.DataGridViewTextBoxColumn();
      this.dataGridViewTextBoxColumn4 = new System.Windows.Forms.DataGridViewTextBoxColumn();
      this.dataGridViewTextBoxColumn5 = new System.Windows.Forms.DataGridViewTextBoxColumn();
      this.dataGridViewTextBoxColumn6 = new System.Windows.Forms.DataGridViewTextBoxColumn();
      this._ColField = new System.Windows.Forms.DataGridViewTextBoxColumn();
      this._ColGroup = new System.Windows.Forms.DataGridViewTextBoxColumn();
      this.Group = new System.Windows.Forms.DataGridViewTextBoxColumn();
      this.Field = new System.Windows.Forms.DataGridViewTextBoxColumn();
      this.Operator = new System.Windows.Forms.DataGridViewTextBoxColumn();
      this.Values = new System.Windows.Forms.DataGridViewTextBoxColumn();
      this._TableLayoutPanelMain.SuspendLayout();
      this._TableLayoutPanelCriteria.SuspendLayout();
      this._ToolStrip.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this._FieldGrid)).BeginInit();
      this._FilterFieldContextMenu.SuspendLayout();
      this._TableLayoutPanelValues.SuspendLayout();
      this._TableLayoutPanelButtons.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this._GroupUpDown)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this._CriteriaGrid)).BeginInit();
      this._CriteriaContextMenu.SuspendLayout();
      this._TableLayoutPanelCriteriaDescription.SuspendLayout();
      this._TabControl.SuspendLayout();
      this._TabPageCriteria.SuspendLayout();
      this._TabPageSQL.SuspendLayout();
      this._SaveContextMenu.SuspendLayout();
      this.SuspendLayout();
      // 
      // _TableLayoutPanelMain
      // 
      this._TableLayoutPanelMain.ColumnCount = 2;
      this._TableLayoutPanelMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
      this._TableLayoutPanelMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
      this._TableLayoutPanelMain.Controls.Add(this._TableLayoutPanelCriteria, 0, 0);
      this._TableLayoutPanelMain.Controls.Add(this._CriteriaGrid, 0, 2);
      this._TableLayoutPanelMain.Controls.Add(this._TableLayoutPanelCriteriaDescription, 0, 3);
      this._TableLayoutPanelMain.Controls.Add(this._SavedNetworkLabel, 1, 5);
      this._TableLayoutPanelMain.Controls.Add(this._ResultsLabel, 0, 5);
      this._TableLayoutPanelMain.Controls.Add(this._DividerPanel1, 0, 1);
      this._TableLayoutPanelMain.Controls.Add(this._DividerPanel2, 0, 4);
      this._TableLayoutPanelMain.Dock = System.Windows.Forms.DockStyle.Fill;
      this._TableLayoutPanelMain.Location = new System.Drawing.Point(0, 0);
      this._TableLayoutPanelMain.Name = "_TableLayoutPanelMain";
      this._TableLayoutPanelMain.RowCount = 6;
      this._TableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 45F));
      this._TableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
      this._TableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 35F));
      this._TableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 20F));
      this._TableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
      this._TableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
      this._TableLayoutPanelMain.Size = new System.Drawing.Size(813, 621);
      this._TableLayoutPanelMain.TabIndex = 0;
      // 
      // _TableLayoutPanelCriteria
      // 
      this._TableLayoutPanelCriteria.AutoSize = true;
      this._TableLayoutPanelCriteria.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
      this._TableLayoutPanelCriteria.ColumnCount = 4;
      this._TableLayoutPanelMain.SetColumnSpan(this._TableLayoutPanelCriteria, 2);
      this._TableLayoutPanelCriteria.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
      this._TableLayoutPanelCriteria.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
      this._TableLayoutPanelCriteria.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 41.05839F));
      this._TableLayoutPanelCriteria.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
      this._TableLayoutPanelCriteria.Controls.Add(this._ToolStrip, 0, 0);
      this._TableLayoutPanelCriteria.Controls.Add(this._GroupComboBox, 0, 1);
      this._TableLayoutPanelCriteria.Controls.Add(this._SearchTextBox, 0, 2);
      this._TableLayoutPanelCriteria.Controls.Add(this._LabelOperator, 1, 2);
      this._TableLayoutPanelCriteria.Controls.Add(this._LabelValue, 2, 2);
      this._TableLayoutPanelCriteria.Controls.Add(this._FieldGrid, 0, 3);
      this._TableLayoutPanelCriteria.Controls.Add(this._OperatorListBox, 1, 3);
      this._TableLayoutPanelCriteria.Controls.Add(this._TableLayoutPanelValues, 2, 3);
      this._TableLayoutPanelCriteria.Controls.Add(this._TableLayoutPanelButtons, 3, 3);
      this._TableLayoutPanelCriteria.Dock = System.Windows.Forms.DockStyle.Fill;
      this._TableLayoutPanelCriteria.Location = new System.Drawing.Point(3, 3);
      this._TableLayoutPanelCriteria.Name = "_TableLayoutPanelCriteria";
      this._TableLayoutPanelCriteria.RowCount = 4;
      this._TableLayoutPanelCriteria.RowStyles.Add(new System.Windows.Forms.RowStyle());
      this._TableLayoutPanelCriteria.RowStyles.Add(new System.Windows.Forms.RowStyle());
      this._TableLayoutPanelCriteria.RowStyles.Add(new System.Windows.Forms.RowStyle());
      this._TableLayoutPanelCriteria.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
      this._TableLayoutPanelCriteria.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
      this._TableLayoutPanelCriteria.Size = new System.Drawing.Size(807, 255);
      this._TableLayoutPanelCriteria.TabIndex = 2;
      // 
      // _ToolStrip
      // 
      this._TableLayoutPanelCriteria.SetColumnSpan(this._ToolStrip, 4);
      this._ToolStrip.Dock = System.Windows.Forms.DockStyle.Left;
      this._ToolStrip.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this._ToolStrip.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
      this._ToolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this._OpenButton,
            this._SaveAsButton,
            this._DeleteButton,
            this._ToolStripSeparator1,
            this._ClearButton});
      this._ToolStrip.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.HorizontalStackWithOverflow;
      this._ToolStrip.Location = new System.Drawing.Point(0, 0);
      this._ToolStrip.Name = "_ToolStrip";
      this._ToolStrip.Size = new System.Drawing.Size(247, 25);
      this._ToolStrip.TabIndex = 0;
      // 
      // _OpenButton
      // 
      this._OpenButton.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
      this._OpenButton.ImageTransparentColor = System.Drawing.Color.Magenta;
      this._OpenButton.Name = "_OpenButton";
      this._OpenButton.Size = new System.Drawing.Size(60, 22);
      this._OpenButton.Text = "Open";
      this._OpenButton.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      this._OpenButton.ToolTipText = "Open a saved filter";
      this._OpenButton.Click += new System.EventHandler(this._OpenButton_Click);
      // 
      // _SaveButton
      // 
      this._SaveButton.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
      this._SaveButton.ImageTransparentColor = System.Drawing.Color.Magenta;
      this._SaveButton.Name = "_SaveButton";
      this._SaveButton.Size = new System.Drawing.Size(55, 22);
      this._SaveButton.Text = "Save";
      this._SaveButton.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      this._SaveButton.ToolTipText = "Save the current critera as a filter";
      this._SaveButton.Click += new System.EventHandler(this._SaveButton_Click);
      // 
      // _SaveAsButton
      // 
      this._SaveAsButton.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
      this._SaveAsButton.ImageTransparentColor = System.Drawing.Color.Magenta;
      this._SaveAsButton.Name = "_SaveAsButton";
      this._SaveAsButton.Size = new System.Drawing.Size(55, 22);
      this._SaveAsButton.Text = "Save As";
      this._SaveAsButton.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      this._SaveAsButton.ToolTipText = "Save the current criteria as a new filter";
      this._SaveAsButton.Click += new System.EventHandler(this._SaveAsButton_Click);
      // 
      // _DeleteButton
      // 
      this._DeleteButton.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
      this._DeleteButton.ImageTransparentColor = System.Drawing.Color.Magenta;
      this._DeleteButton.Name = "_DeleteButton";
      this._DeleteButton.Size = new System.Drawing.Size(65, 22);
      this._DeleteButton.Text = "Delete";
      this._DeleteButton.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      this._DeleteButton.ToolTipText = "Delete a saved filter";
      this._DeleteButton.Click += new System.EventHandler(this._DeleteButton_Click);
      // 
      // _ToolStripSeparator1
      // 
      this._ToolStripSeparator1.Name = "_ToolStripSeparator1";
      this._ToolStripSeparator1.Size = new System.Drawing.Size(6, 25);
      // 
      // _ClearButton
      // 
      this._ClearButton.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
      this._ClearButton.ImageTransparentColor = System.Drawing.Color.Magenta;
      this._ClearButton.Name = "_ClearButton";
      this._ClearButton.Size = new System.Drawing.Size(58, 22);
      this._ClearButton.Text = "Clear";
      this._ClearButton.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      this._ClearButton.ToolTipText = "Clear all current filter criteria";
      this._ClearButton.Click += new System.EventHandler(this._ClearButton_Click);
      // 
      // _GroupComboBox
      // 
      this._GroupComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this._GroupComboBox.FormattingEnabled = true;
      this._GroupComboBox.Location = new System.Drawing.Point(3, 28);
      this._GroupComboBox.Name = "_GroupComboBox";
      this._GroupComboBox.Size = new System.Drawing.Size(328, 21);
      this._GroupComboBox.TabIndex = 9;
      this._GroupComboBox.SelectedIndexChanged += new System.EventHandler(this._GroupComboBox_SelectedIndexChanged);
      // 
      // _SearchTextBox
      // 
      this._SearchTextBox.Font = new System.Drawing.Font("Segoe UI", 10F);
      this._SearchTextBox.Location = new System.Drawing.Point(3, 55);
      this._SearchTextBox.Name = "_SearchTextBox";
      this._SearchTextBox.SearchPrompt = "Find field...";
      this._SearchTextBox.Size = new System.Drawing.Size(370, 23);
      this._SearchTextBox.TabIndex = 7;
      this._SearchTextBox.Search += new System.EventHandler(this._SearchTextBox_Search);
      // 
      // _LabelOperator
      // 
      this._LabelOperator.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
      this._LabelOperator.AutoSize = true;
      this._LabelOperator.Location = new System.Drawing.Point(379, 68);
      this._LabelOperator.Name = "_LabelOperator";
      this._LabelOperator.Size = new System.Drawing.Size(51, 13);
      this._LabelOperator.TabIndex = 1;
      this._LabelOperator.Text = "Operator:";
      // 
      // _LabelValue
      // 
      this._LabelValue.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
      this._LabelValue.AutoSize = true;
      this._LabelValue.Location = new System.Drawing.Point(440, 68);
      this._LabelValue.Name = "_LabelValue";
      this._LabelValue.Size = new System.Drawing.Size(37, 13);
      this._LabelValue.TabIndex = 2;
      this._LabelValue.Text = "Value:";
      // 
      // _FieldGrid
      // 
      this._FieldGrid.AllowUserToAddRows = false;
      this._FieldGrid.AllowUserToDeleteRows = false;
      this._FieldGrid.AllowUserToResizeRows = false;
      this._FieldGrid.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.AllCells;
      this._FieldGrid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
      this._FieldGrid.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this._ColField,
            this._ColGroup});
      this._FieldGrid.ContextMenuStrip = this._FilterFieldContextMenu;
      this._FieldGrid.Dock = System.Windows.Forms.DockStyle.Fill;
      this._FieldGrid.GridColor = System.Drawing.SystemColors.ControlLight;
      this._FieldGrid.Location = new System.Drawing.Point(3, 84);
      this._FieldGrid.MultiSelect = false;
      this._FieldGrid.Name = "_FieldGrid";
      this._FieldGrid.ReadOnly = true;
      this._FieldGrid.RowHeadersVisible = false;
      this._FieldGrid.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.AutoSizeToFirstHeader;
      this._FieldGrid.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
      this._FieldGrid.Size = new System.Drawing.Size(370, 168);
      this._FieldGrid.TabIndex = 10;
      this._FieldGrid.SelectionChanged += new System.EventHandler(this._FieldGrid_SelectionChanged);
      // 
      // _FilterFieldContextMenu
      // 
      this._FilterFieldContextMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this._CustomizeFieldListMenuItem});
      this._FilterFieldContextMenu.Name = "_FilterFieldContextMenu";
      this._FilterFieldContextMenu.Size = new System.Drawing.Size(218, 26);
      // 
      // _CustomizeFieldListMenuItem
      // 
      this._CustomizeFieldListMenuItem.Image = global::VELVATEC.Roadsoft.Core.Properties.Resources.Filter2HS;
      this._CustomizeFieldListMenuItem.Name = "_CustomizeFieldListMenuItem";
      this._CustomizeFieldListMenuItem.Size = new System.Drawing.Size(217, 22);
      this._CustomizeFieldListMenuItem.Text = "Customize Filter Field List...";
      this._CustomizeFieldListMenuItem.Click += new System.EventHandler(this._CustomizeFieldListMenuItem_Click);
      // 
      // _OperatorListBox
      // 
      this._OperatorListBox.Dock = System.Windows.Forms.DockStyle.Fill;
      this._OperatorListBox.FormattingEnabled = true;
      this._OperatorListBox.Location = new System.Drawing.Point(379, 84);
      this._OperatorListBox.Name = "_OperatorListBox";
      this._OperatorListBox.Size = new System.Drawing.Size(55, 168);
      this._OperatorListBox.TabIndex = 4;
      // 
      // _TableLayoutPanelValues
      // 
      this._TableLayoutPanelValues.ColumnCount = 1;
      this._TableLayoutPanelValues.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
      this._TableLayoutPanelValues.Controls.Add(this._ValueComboBox, 0, 0);
      this._TableLayoutPanelValues.Controls.Add(this._ValueTextBox, 0, 1);
      this._TableLayoutPanelValues.Controls.Add(this._ValueListBox, 0, 2);
      this._TableLayoutPanelValues.Dock = System.Windows.Forms.DockStyle.Fill;
      this._TableLayoutPanelValues.Location = new System.Drawing.Point(437, 81);
      this._TableLayoutPanelValues.Margin = new System.Windows.Forms.Padding(0, 0, 3, 3);
      this._TableLayoutPanelValues.Name = "_TableLayoutPanelValues";
      this._TableLayoutPanelValues.RowCount = 3;
      this._TableLayoutPanelValues.RowStyles.Add(new System.Windows.Forms.RowStyle());
      this._TableLayoutPanelValues.RowStyles.Add(new System.Windows.Forms.RowStyle());
      this._TableLayoutPanelValues.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
      this._TableLayoutPanelValues.Size = new System.Drawing.Size(301, 171);
      this._TableLayoutPanelValues.TabIndex = 5;
      // 
      // _ValueComboBox
      // 
      this._ValueComboBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
      this._ValueComboBox.FormattingEnabled = true;
      this._ValueComboBox.Location = new System.Drawing.Point(3, 3);
      this._ValueComboBox.Name = "_ValueComboBox";
      this._ValueComboBox.Size = new System.Drawing.Size(295, 21);
      this._ValueComboBox.TabIndex = 1;
      // 
      // _ValueTextBox
      // 
      this._ValueTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
      this._ValueTextBox.Location = new System.Drawing.Point(3, 30);
      this._ValueTextBox.Name = "_ValueTextBox";
      this._ValueTextBox.Size = new System.Drawing.Size(295, 20);
      this._ValueTextBox.TabIndex = 2;
      // 
      // _ValueListBox
      // 
      this._ValueListBox.Dock = System.Windows.Forms.DockStyle.Fill;
      this._ValueListBox.FormattingEnabled = true;
      this._ValueListBox.Location = new System.Drawing.Point(3, 56);
      this._ValueListBox.Name = "_ValueListBox";
      this._ValueListBox.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
      this._ValueListBox.Size = new System.Drawing.Size(295, 112);
      this._ValueListBox.TabIndex = 0;
      this._ValueListBox.DoubleClick += new System.EventHandler(this._AddCriteriaButton_Click);
      // 
      // _TableLayoutPanelButtons
      // 
      this._TableLayoutPanelButtons.AutoSize = true;
      this._TableLayoutPanelButtons.BackColor = System.Drawing.SystemColors.Control;
      this._TableLayoutPanelButtons.ColumnCount = 1;
      this._TableLayoutPanelButtons.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
      this._TableLayoutPanelButtons.Controls.Add(this._AddCriteriaButton, 0, 0);
      this._TableLayoutPanelButtons.Controls.Add(this._LabelGroup, 0, 1);
      this._TableLayoutPanelButtons.Controls.Add(this._GroupUpDown, 0, 2);
      this._TableLayoutPanelButtons.Dock = System.Windows.Forms.DockStyle.Fill;
      this._TableLayoutPanelButtons.Location = new System.Drawing.Point(744, 81);
      this._TableLayoutPanelButtons.Margin = new System.Windows.Forms.Padding(3, 0, 3, 3);
      this._TableLayoutPanelButtons.Name = "_TableLayoutPanelButtons";
      this._TableLayoutPanelButtons.RowCount = 4;
      this._TableLayoutPanelButtons.RowStyles.Add(new System.Windows.Forms.RowStyle());
      this._TableLayoutPanelButtons.RowStyles.Add(new System.Windows.Forms.RowStyle());
      this._TableLayoutPanelButtons.RowStyles.Add(new System.Windows.Forms.RowStyle());
      this._TableLayoutPanelButtons.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
      this._TableLayoutPanelButtons.Size = new System.Drawing.Size(60, 171);
      this._TableLayoutPanelButtons.TabIndex = 6;
      // 
      // _AddCriteriaButton
      // 
      this._AddCriteriaButton.AutoSize = true;
      this._AddCriteriaButton.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
      this._AddCriteriaButton.Location = new System.Drawing.Point(3, 3);
      this._AddCriteriaButton.Name = "_AddCriteriaButton";
      this._AddCriteriaButton.Padding = new System.Windows.Forms.Padding(1);
      this._AddCriteriaButton.Size = new System.Drawing.Size(54, 25);
      this._AddCriteriaButton.TabIndex = 0;
      this._AddCriteriaButton.Text = "Add";
      this._AddCriteriaButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
      this._AddCriteriaButton.UseVisualStyleBackColor = true;
      this._AddCriteriaButton.Click += new System.EventHandler(this._AddCriteriaButton_Click);
      // 
      // _LabelGroup
      // 
      this._LabelGroup.AutoSize = true;
      this._LabelGroup.Location = new System.Drawing.Point(3, 31);
      this._LabelGroup.Name = "_LabelGroup";
      this._LabelGroup.Size = new System.Drawing.Size(39, 13);
      this._LabelGroup.TabIndex = 1;
      this._LabelGroup.Text = "Group:";
      // 
      // _GroupUpDown
      // 
      this._GroupUpDown.Location = new System.Drawing.Point(3, 47);
      this._GroupUpDown.Maximum = new decimal(new int[] {
            4,
            0,
            0,
            0});
      this._GroupUpDown.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
      this._GroupUpDown.Name = "_GroupUpDown";
      this._GroupUpDown.Size = new System.Drawing.Size(53, 20);
      this._GroupUpDown.TabIndex = 2;
      this._GroupUpDown.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
      // 
      // _CriteriaGrid
      // 
      this._CriteriaGrid.AllowUserToAddRows = false;
      this._CriteriaGrid.AllowUserToDeleteRows = false;
      this._CriteriaGrid.AllowUserToResizeRows = false;
      this._CriteriaGrid.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.DisplayedCells;
      this._CriteriaGrid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
      this._CriteriaGrid.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Group,
            this.Field,
            this.Operator,
            this.Values});
      this._TableLayoutPanelMain.SetColumnSpan(this._CriteriaGrid, 2);
      this._CriteriaGrid.ContextMenuStrip = this._CriteriaContextMenu;
      this._CriteriaGrid.Dock = System.Windows.Forms.DockStyle.Fill;
      this._CriteriaGrid.EditMode = System.Windows.Forms.DataGridViewEditMode.EditProgrammatically;
      this._CriteriaGrid.Location = new System.Drawing.Point(3, 274);
      this._CriteriaGrid.Name = "_CriteriaGrid";
      this._CriteriaGrid.ReadOnly = true;
      this._CriteriaGrid.RowHeadersVisible = false;
      this._CriteriaGrid.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
      this._CriteriaGrid.Size = new System.Drawing.Size(807, 197);
      this._CriteriaGrid.TabIndex = 3;
      this._CriteriaGrid.RowPostPaint += new System.Windows.Forms.DataGridViewRowPostPaintEventHandler(this._CriteriaGrid_RowPostPaint);
      this._CriteriaGrid.KeyDown += new System.Windows.Forms.KeyEventHandler(this._CriteriaGrid_KeyDown);
      this._CriteriaGrid.KeyUp += new System.Windows.Forms.KeyEventHandler(this._CriteriaGrid_KeyUp);
      this._CriteriaGrid.MouseDown += new System.Windows.Forms.MouseEventHandler(this._CriteriaGrid_MouseDown);
      // 
      // _CriteriaContextMenu
      // 
      this._CriteriaContextMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this._EditCriteriaMenuItem,
            this._DeleteCriteriaMenuItem,
            this.toolStripSeparator1,
            this._ClearAllCriteriaMenuItem});
      this._CriteriaContextMenu.Name = "_CriteriaContextMenu";
      this._CriteriaContextMenu.Size = new System.Drawing.Size(190, 76);
      this._CriteriaContextMenu.Opening += new System.ComponentModel.CancelEventHandler(this._CriteriaContextMenu_Opening);
      // 
      // _EditCriteriaMenuItem
      // 
      this._EditCriteriaMenuItem.Image = global::VELVATEC.Roadsoft.Shared.Properties.Resources.edit;
      this._EditCriteriaMenuItem.Name = "_EditCriteriaMenuItem";
      this._EditCriteriaMenuItem.Size = new System.Drawing.Size(189, 22);
      this._EditCriteriaMenuItem.Text = "Remove Values";
      this._EditCriteriaMenuItem.Click += new System.EventHandler(this._EditCriteriaMenuItem_Click);
      // 
      // _DeleteCriteriaMenuItem
      // 
      this._DeleteCriteriaMenuItem.Image = global::VELVATEC.Roadsoft.Shared.Properties.Resources.delete;
      this._DeleteCriteriaMenuItem.Name = "_DeleteCriteriaMenuItem";
      this._DeleteCriteriaMenuItem.Size = new System.Drawing.Size(189, 22);
      this._DeleteCriteriaMenuItem.Text = "Remove Selected Criteria";
      this._DeleteCriteriaMenuItem.Click += new System.EventHandler(this._DeleteCriteriaMenuItem_Click);
      // 
      // toolStripSeparator1
      // 
      this.toolStripSeparator1.Name = "toolStripSeparator1";
      this.toolStripSeparator1.Size = new System.Drawing.Size(186, 6);
      // 
      // _ClearAllCriteriaMenuItem
      // 
      this._ClearAllCriteriaMenuItem.Image = global::VELVATEC.Roadsoft.Core.Properties.Resources.clear;
      this._ClearAllCriteriaMenuItem.Name = "_ClearAllCriteriaMenuItem";
      this._ClearAllCriteriaMenuItem.Size = new System.Drawing.Size(189, 22);
      this._ClearAllCriteriaMenuItem.Text = "Clear All Criteria";
      this._ClearAllCriteriaMenuItem.Click += new System.EventHandler(this._ClearButton_Click);
      // 
      // _TableLayoutPanelCriteriaDescription
      // 
      this._TableLayoutPanelCriteriaDescription.BackColor = System.Drawing.SystemColors.ActiveCaption;
      this._TableLayoutPanelCriteriaDescription.ColumnCount = 1;
      this._TableLayoutPanelMain.SetColumnSpan(this._TableLayoutPanelCriteriaDescription, 2);
      this._TableLayoutPanelCriteriaDescription.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
      this._TableLayoutPanelCriteriaDescription.Controls.Add(this._TabControl, 0, 0);
      this._TableLayoutPanelCriteriaDescription.Dock = System.Windows.Forms.DockStyle.Fill;
      this._TableLayoutPanelCriteriaDescription.Location = new System.Drawing.Point(3, 477);
      this._TableLayoutPanelCriteriaDescription.Name = "_TableLayoutPanelCriteriaDescription";
      this._TableLayoutPanelCriteriaDescription.RowCount = 1;
      this._TableLayoutPanelCriteriaDescription.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
      this._TableLayoutPanelCriteriaDescription.Size = new System.Drawing.Size(807, 110);
      this._TableLayoutPanelCriteriaDescription.TabIndex = 4;
      // 
      // _TabControl
      // 
      this._TabControl.Controls.Add(this._TabPageCriteria);
      this._TabControl.Controls.Add(this._TabPageSQL);
      this._TabControl.Dock = System.Windows.Forms.DockStyle.Fill;
      this._TabControl.Location = new System.Drawing.Point(3, 3);
      this._TabControl.Name = "_TabControl";
      this._TabControl.SelectedIndex = 0;
      this._TabControl.Size = new System.Drawing.Size(801, 104);
      this._TabControl.TabIndex = 1;
      // 
      // _TabPageCriteria
      // 
      this._TabPageCriteria.Controls.Add(this._CriteriaTextBox);
      this._TabPageCriteria.Location = new System.Drawing.Point(4, 22);
      this._TabPageCriteria.Name = "_TabPageCriteria";
      this._TabPageCriteria.Padding = new System.Windows.Forms.Padding(3);
      this._TabPageCriteria.Size = new System.Drawing.Size(793, 78);
      this._TabPageCriteria.TabIndex = 0;
      this._TabPageCriteria.Text = "Criteria";
      this._TabPageCriteria.UseVisualStyleBackColor = true;
      // 
      // _CriteriaTextBox
      // 
      this._CriteriaTextBox.Dock = System.Windows.Forms.DockStyle.Fill;
      this._CriteriaTextBox.Location = new System.Drawing.Point(3, 3);
      this._CriteriaTextBox.Multiline = true;
      this._CriteriaTextBox.Name = "_CriteriaTextBox";
      this._CriteriaTextBox.ReadOnly = true;
      this._CriteriaTextBox.ScrollBars = System.Windows.Forms.ScrollBars.Both;
      this._CriteriaTextBox.Size = new System.Drawing.Size(787, 72);
      this._CriteriaTextBox.TabIndex = 2;
      // 
      // _TabPageSQL
      // 
      this._TabPageSQL.Controls.Add(this._SQLTextBox);
      this._TabPageSQL.Location = new System.Drawing.Point(4, 22);
      this._TabPageSQL.Name = "_TabPageSQL";
      this._TabPageSQL.Padding = new System.Windows.Forms.Padding(3);
      this._TabPageSQL.Size = new System.Drawing.Size(793, 78);
      this._TabPageSQL.TabIndex = 1;
      this._TabPageSQL.Text = "SQL";
      this._TabPageSQL.UseVisualStyleBackColor = true;
      // 
      // _SQLTextBox
      // 
      this._SQLTextBox.Dock = System.Windows.Forms.DockStyle.Fill;
      this._SQLTextBox.Location = new System.Drawing.Point(3, 3);
      this._SQLTextBox.Multiline = true;
      this._SQLTextBox.Name = "_SQLTextBox";
      this._SQLTextBox.ReadOnly = true;
      this._SQLTextBox.ScrollBars = System.Windows.Forms.ScrollBars.Both;
      this._SQLTextBox.Size = new System.Drawing.Size(787, 72);
      this._SQLTextBox.TabIndex = 3;
      this._SQLTextBox.Click += new System.EventHandler(this._SQLTextBox_Click);
      // 
      // _SavedNetworkLabel
      // 
      this._SavedNetworkLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
      this._SavedNetworkLabel.AutoSize = true;
      this._SavedNetworkLabel.Location = new System.Drawing.Point(644, 603);
      this._SavedNetworkLabel.Margin = new System.Windows.Forms.Padding(3, 3, 3, 0);
      this._SavedNetworkLabel.Name = "_SavedNetworkLabel";
      this._SavedNetworkLabel.Padding = new System.Windows.Forms.Padding(2);
      this._SavedNetworkLabel.Size = new System.Drawing.Size(166, 17);
      this._SavedNetworkLabel.TabIndex = 5;
      this._SavedNetworkLabel.Text = "Saved Network: {network name}";
      // 
      // _ResultsLabel
      // 
      this._ResultsLabel.AutoSize = true;
      this._ResultsLabel.Location = new System.Drawing.Point(3, 603);
      this._ResultsLabel.Margin = new System.Windows.Forms.Padding(3, 3, 3, 0);
      this._ResultsLabel.Name = "_ResultsLabel";
      this._ResultsLabel.Padding = new System.Windows.Forms.Padding(2);
      this._ResultsLabel.Size = new System.Drawing.Size(80, 17);
      this._ResultsLabel.TabIndex = 6;
      this._ResultsLabel.Text = "results go here";
      // 
      // _DividerPanel1
      // 
      this._DividerPanel1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
      this._DividerPanel1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
      this._TableLayoutPanelMain.SetColumnSpan(this._DividerPanel1, 2);
      this._DividerPanel1.Location = new System.Drawing.Point(3, 264);
      this._DividerPanel1.Name = "_DividerPanel1";
      this._DividerPanel1.Size = new System.Drawing.Size(807, 4);
      this._DividerPanel1.TabIndex = 7;
      // 
      // _DividerPanel2
      // 
      this._DividerPanel2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
      this._DividerPanel2.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
      this._TableLayoutPanelMain.SetColumnSpan(this._DividerPanel2, 2);
      this._DividerPanel2.Location = new System.Drawing.Point(3, 593);
      this._DividerPanel2.Name = "_DividerPanel2";
      this._DividerPanel2.Size = new System.Drawing.Size(807, 4);
      this._DividerPanel2.TabIndex = 8;
      // 
      // _SaveContextMenu
      // 
      this._SaveContextMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this._SaveMenuItem,
            this._SaveAsMenuItem});
      this._SaveContextMenu.Name = "_SaveContextMenu";
      this._SaveContextMenu.Size = new System.Drawing.Size(178, 48);
      // 
      // _SaveMenuItem
      // 
      this._SaveMenuItem.Image = global::VELVATEC.Roadsoft.Shared.Properties.Resources.disk;
      this._SaveMenuItem.Name = "_SaveMenuItem";
      this._SaveMenuItem.Size = new System.Drawing.Size(177, 22);
      this._SaveMenuItem.Text = "Save...";
      this._SaveMenuItem.ToolTipText = "Save, overwriting the current saved filter.";
      this._SaveMenuItem.Click += new System.EventHandler(this._SaveMenuItem_Click);
      // 
      // _SaveAsMenuItem
      // 
      this._SaveAsMenuItem.Image = global::VELVATEC.Roadsoft.Core.Properties.Resources.disk_multiple;
      this._SaveAsMenuItem.Name = "_SaveAsMenuItem";
      this._SaveAsMenuItem.Size = new System.Drawing.Size(177, 22);
      this._SaveAsMenuItem.Text = "Save as New Filter...";
      this._SaveAsMenuItem.ToolTipText = "Save the current filter criteria as a new filter.";
      this._SaveAsMenuItem.Click += new System.EventHandler(this._SaveAsMenuItem_Click);
      // 
      // dataGridViewTextBoxColumn1
      // 
      this.dataGridViewTextBoxColumn1.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
      this.dataGridViewTextBoxColumn1.DataPropertyName = "CriteriaGroup";
      this.dataGridViewTextBoxColumn1.HeaderText = "Group";
      this.dataGridViewTextBoxColumn1.Name = "dataGridViewTextBoxColumn1";
      this.dataGridViewTextBoxColumn1.ReadOnly = true;
      // 
      // dataGridViewTextBoxColumn2
      // 
      this.dataGridViewTextBoxColumn2.DataPropertyName = "FieldName";
      this.dataGridViewTextBoxColumn2.HeaderText = "Field";
      this.dataGridViewTextBoxColumn2.Name = "dataGridViewTextBoxColumn2";
      this.dataGridViewTextBoxColumn2.ReadOnly = true;
      this.dataGridViewTextBoxColumn2.Width = 54;
      // 
      // dataGridViewTextBoxColumn3
      // 
      this.dataGridViewTextBoxColumn3.DataPropertyName = "Operator";
      dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
      this.dataGridViewTextBoxColumn3.DefaultCellStyle = dataGridViewCellStyle1;
      this.dataGridViewTextBoxColumn3.HeaderText = "Operator";
      this.dataGridViewTextBoxColumn3.Name = "dataGridViewTextBoxColumn3";
      this.dataGridViewTextBoxColumn3.ReadOnly = true;
      this.dataGridViewTextBoxColumn3.Width = 73;
      // 
      // dataGridViewTextBoxColumn4
      // 
      this.dataGridViewTextBoxColumn4.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
      this.dataGridViewTextBoxColumn4.DataPropertyName = "DisplayValuesAsString";
      this.dataGridViewTextBoxColumn4.HeaderText = "Value(s)";
      this.dataGridViewTextBoxColumn4.Name = "dataGridViewTextBoxColumn4";
      this.dataGridViewTextBoxColumn4.ReadOnly = true;
      // 
      // dataGridViewTextBoxColumn5
      // 
      this.dataGridViewTextBoxColumn5.DataPropertyName = "Operator";
      dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
      this.dataGridViewTextBoxColumn5.DefaultCellStyle = dataGridViewCellStyle2;
      this.dataGridViewTextBoxColumn5.HeaderText = "Operator";
      this.dataGridViewTextBoxColumn5.Name = "dataGridViewTextBoxColumn5";
      this.dataGridViewTextBoxColumn5.ReadOnly = true;
      this.dataGridViewTextBoxColumn5.Width = 73;
      // 
      // dataGridViewTextBoxColumn6
      // 
      this.dataGridViewTextBoxColumn6.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
      this.dataGridViewTextBoxColumn6.DataPropertyName = "DisplayValuesAsString";
      this.dataGridViewTextBoxColumn6.HeaderText = "Value(s)";
      this.dataGridViewTextBoxColumn6.Name = "dataGridViewTextBoxColumn6";
      this.dataGridViewTextBoxColumn6.ReadOnly = true;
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
      // Group
      // 
      this.Group.DataPropertyName = "CriteriaGroup";
      this.Group.HeaderText = "Group";
      this.Group.Name = "Group";
      this.Group.ReadOnly = true;
      this.Group.Width = 61;
      // 
      // Field
      // 
      this.Field.DataPropertyName = "FieldName";
      this.Field.HeaderText = "Field";
      this.Field.Name = "Field";
      this.Field.ReadOnly = true;
      this.Field.Width = 54;
      // 
      // Operator
      // 
      this.Operator.DataPropertyName = "Operator";
      dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
      this.Operator.DefaultCellStyle = dataGridViewCellStyle3;
      this.Operator.HeaderText = "Operator";
      this.Operator.Name = "Operator";
      this.Operator.ReadOnly = true;
      this.Operator.Width = 73;
      // 
      // Values
      // 
      this.Values.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
      this.Values.DataPropertyName = "DisplayValuesAsString";
      this.Values.HeaderText = "Value(s)";
      this.Values.Name = "Values";
      this.Values.ReadOnly = true;
      // 
      // FilterBuilderControl
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.Controls.Add(this._TableLayoutPanelMain);
      this.Name = "FilterBuilderControl";
      this.Size = new System.Drawing.Size(813, 621);
      this._TableLayoutPanelMain.ResumeLayout(false);
      this._TableLayoutPanelMain.PerformLayout();
      this._TableLayoutPanelCriteria.ResumeLayout(false);
      this._TableLayoutPanelCriteria.PerformLayout();
      this._ToolStrip.ResumeLayout(false);
      this._ToolStrip.PerformLayout();
      ((System.ComponentModel.ISupportInitialize)(this._FieldGrid)).EndInit();
      this._FilterFieldContextMenu.ResumeLayout(false);
      this._TableLayoutPanelValues.ResumeLayout(false);
      this._TableLayoutPanelValues.PerformLayout();
      this._TableLayoutPanelButtons.ResumeLayout(false);
      this._TableLayoutPanelButtons.PerformLayout();
      ((System.ComponentModel.ISupportInitialize)(this._GroupUpDown)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this._CriteriaGrid)).EndInit();
      this._CriteriaContextMenu.ResumeLayout(false);
      this._TableLayoutPanelCriteriaDescription.ResumeLayout(false);
      this._TabControl.ResumeLayout(false);
      this._TabPageCriteria.ResumeLayout(false);
      this._TabPageCriteria.PerformLayout();
      this._TabPageSQL.ResumeLayout(false);
      this._TabPageSQL.PerformLayout();
      this._SaveContextMenu.ResumeLayout(false);
      this.ResumeLayout(false);
    }

    #endregion

    private System.Windows.Forms.TableLayoutPanel _TableLayoutPanelMain;
    private System.Windows.Forms.ToolStrip _ToolStrip;
    private System.Windows.Forms.ToolStripButton _OpenButton;
    private System.Windows.Forms.ToolStripButton _SaveButton;
    private System.Windows.Forms.ToolStripButton _NullSaveButton;
    private System.Windows.Forms.ToolStripButton _SaveAsButton;
    private System.Windows.Forms.ToolStripButton _DeleteButton;
    private System.Windows.Forms.ToolStripSeparator _ToolStripSeparator1;
    private System.Windows.Forms.ToolStripButton _ClearButton;
    private System.Windows.Forms.TableLayoutPanel _TableLayoutPanelCriteria;
    private System.Windows.Forms.DataGridView _CriteriaGrid;
    private System.Windows.Forms.TableLayoutPanel _TableLayoutPanelCriteriaDescription;
    private System.Windows.Forms.Label _LabelOperator;
    private System.Windows.Forms.Label _LabelValue;
    private System.Windows.Forms.ListBox _OperatorListBox;
    private System.Windows.Forms.TableLayoutPanel _TableLayoutPanelValues;
    private System.Windows.Forms.TableLayoutPanel _TableLayoutPanelButtons;
    private System.Windows.Forms.Button _AddCriteriaButton;
    private System.Windows.Forms.Label _LabelGroup;
    private System.Windows.Forms.NumericUpDown _GroupUpDown;
    private System.Windows.Forms.ListBox _ValueListBox;
    private System.Windows.Forms.ComboBox _ValueComboBox;
    private System.Windows.Forms.TextBox _ValueTextBox;
    private System.Windows.Forms.Label _SavedNetworkLabel;
    private System.Windows.Forms.Label _ResultsLabel;
    private System.Windows.Forms.Panel _DividerPanel1;
    private System.Windows.Forms.Panel _DividerPanel2;
    private DALRINOR.WinForms.Controls.SearchTextBox _SearchTextBox;
    private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn1;
    private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn2;
    private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn3;
    private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn4;
    private System.Windows.Forms.DataGridViewTextBoxColumn Group;
    private System.Windows.Forms.DataGridViewTextBoxColumn Field;
    private System.Windows.Forms.DataGridViewTextBoxColumn Operator;
    private System.Windows.Forms.DataGridViewTextBoxColumn Values;
    private System.Windows.Forms.ContextMenuStrip _CriteriaContextMenu;
    private System.Windows.Forms.ToolStripMenuItem _EditCriteriaMenuItem;
    private System.Windows.Forms.ToolStripMenuItem _DeleteCriteriaMenuItem;
    private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
    private System.Windows.Forms.ToolStripMenuItem _ClearAllCriteriaMenuItem;
    private System.Windows.Forms.TabControl _TabControl;
    private System.Windows.Forms.TabPage _TabPageCriteria;
    private System.Windows.Forms.TextBox _CriteriaTextBox;
    private System.Windows.Forms.TabPage _TabPageSQL;
    private System.Windows.Forms.TextBox _SQLTextBox;
    private System.Windows.Forms.ComboBox _GroupComboBox;
    private System.Windows.Forms.DataGridView _FieldGrid;
    private System.Windows.Forms.DataGridViewTextBoxColumn _ColField;
    private System.Windows.Forms.DataGridViewTextBoxColumn _ColGroup;
    private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn5;
    private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn6;
    private System.Windows.Forms.ContextMenuStrip _FilterFieldContextMenu;
    private System.Windows.Forms.ToolStripMenuItem _CustomizeFieldListMenuItem;
    private System.Windows.Forms.ContextMenuStrip _SaveContextMenu;
    private System.Windows.Forms.ToolStripMenuItem _SaveMenuItem;
    private System.Windows.Forms.ToolStripMenuItem _SaveAsMenuItem;
  }
}
