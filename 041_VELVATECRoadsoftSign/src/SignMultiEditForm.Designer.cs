namespace VELVATEC.Roadsoft.Sign
{
    partial class SignMultiEditForm
    {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.TableLayoutPanel _SignTableLayoutPanel;
        private System.Windows.Forms.Label _SelectedSignsLabel;
        private System.Windows.Forms.Label _SignFieldsLabel;
        private System.Windows.Forms.DataGridView _SelectedSignsDataGridView;
        private VisualHint.SmartPropertyGrid.PropertyGrid _SignFieldsSmartPropertyGrid;
        private System.Windows.Forms.DataGridViewCheckBoxColumn selectedColumn;
        private System.Windows.Forms.Button _UpdateButton;
        private System.Windows.Forms.Button _CancelButton;
        private System.Windows.Forms.ContextMenuStrip _CheckContextMenuStrip;
        private System.Windows.Forms.ToolStripMenuItem _CheckAllToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem _UnCheckAllToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem _CheckHighlightedToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem _UnCheckHighlightedSignsToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolTip _Tooltip;
        private System.Windows.Forms.Label label1;

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SignMultiEditForm));
            this._SignTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this._SelectedSignsLabel = new System.Windows.Forms.Label();
            this._SignFieldsLabel = new System.Windows.Forms.Label();
            this._SelectedSignsDataGridView = new System.Windows.Forms.DataGridView();
            this.selectedColumn = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this._SignFieldsSmartPropertyGrid = new VisualHint.SmartPropertyGrid.PropertyGrid();
            this._CancelButton = new System.Windows.Forms.Button();
            this._UpdateButton = new System.Windows.Forms.Button();
            this._CheckContextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this._CheckAllToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._UnCheckAllToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this._CheckHighlightedToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._UnCheckHighlightedSignsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._Tooltip = new System.Windows.Forms.ToolTip(this.components);
            this.label1 = new System.Windows.Forms.Label();
            this._SignTableLayoutPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._SelectedSignsDataGridView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._SignFieldsSmartPropertyGrid)).BeginInit();
            this._CheckContextMenuStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // _SignTableLayoutPanel
            // 
            this._SignTableLayoutPanel.ColumnCount = 4;
            this._SignTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this._SignTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this._SignTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this._SignTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this._SignTableLayoutPanel.Controls.Add(this._UpdateButton, 2, 2);
            this._SignTableLayoutPanel.Controls.Add(this.label1, 0, 2);
            this._SignTableLayoutPanel.Controls.Add(this._CancelButton, 3, 2);
            this._SignTableLayoutPanel.Controls.Add(this._SelectedSignsLabel, 1, 0);
            this._SignTableLayoutPanel.Controls.Add(this._SignFieldsLabel, 0, 0);
            this._SignTableLayoutPanel.Controls.Add(this._SelectedSignsDataGridView, 1, 1);
            this._SignTableLayoutPanel.Controls.Add(this._SignFieldsSmartPropertyGrid, 0, 1);
            this._SignTableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this._SignTableLayoutPanel.Location = new System.Drawing.Point(0, 0);
            this._SignTableLayoutPanel.Name = "_SignTableLayoutPanel";
            this._SignTableLayoutPanel.RowCount = 3;
            this._SignTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._SignTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 33.33333F));
            this._SignTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._SignTableLayoutPanel.Size = new System.Drawing.Size(1008, 553);
            this._SignTableLayoutPanel.TabIndex = 28;
            // 
            // _SelectedSignsLabel
            // 
            this._SelectedSignsLabel.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this._SelectedSignsLabel.AutoSize = true;
            this._SignTableLayoutPanel.SetColumnSpan(this._SelectedSignsLabel, 2);
            this._SelectedSignsLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._SelectedSignsLabel.Location = new System.Drawing.Point(350, 0);
            this._SelectedSignsLabel.Margin = new System.Windows.Forms.Padding(0);
            this._SelectedSignsLabel.Name = "_SelectedSignsLabel";
            this._SelectedSignsLabel.Size = new System.Drawing.Size(92, 13);
            this._SelectedSignsLabel.TabIndex = 33;
            this._SelectedSignsLabel.Text = "Selected Signs";
            this._SelectedSignsLabel.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            // 
            // _SignFieldsLabel
            // 
            this._SignFieldsLabel.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this._SignFieldsLabel.AutoSize = true;
            this._SignFieldsLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._SignFieldsLabel.Location = new System.Drawing.Point(0, 0);
            this._SignFieldsLabel.Margin = new System.Windows.Forms.Padding(0);
            this._SignFieldsLabel.Name = "_SignFieldsLabel";
            this._SignFieldsLabel.Size = new System.Drawing.Size(69, 13);
            this._SignFieldsLabel.TabIndex = 32;
            this._SignFieldsLabel.Text = "Sign Fields";
            this._SignFieldsLabel.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            // 
            // _SelectedSignsDataGridView
            // 
            this._SelectedSignsDataGridView.AllowUserToAddRows = false;
            this._SelectedSignsDataGridView.AllowUserToDeleteRows = false;
            this._SelectedSignsDataGridView.AllowUserToResizeColumns = false;
            this._SelectedSignsDataGridView.AllowUserToResizeRows = false;
            this._SelectedSignsDataGridView.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.DisplayedCells;
            this._SelectedSignsDataGridView.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.DisplayedCells;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this._SelectedSignsDataGridView.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this._SelectedSignsDataGridView.ColumnHeadersHeight = 21;
            this._SelectedSignsDataGridView.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.selectedColumn});
            this._SignTableLayoutPanel.SetColumnSpan(this._SelectedSignsDataGridView, 3);
            this._SelectedSignsDataGridView.Dock = System.Windows.Forms.DockStyle.Fill;
            this._SelectedSignsDataGridView.Location = new System.Drawing.Point(353, 16);
            this._SelectedSignsDataGridView.Name = "_SelectedSignsDataGridView";
            this._SelectedSignsDataGridView.RowHeadersVisible = false;
            this._SelectedSignsDataGridView.RowHeadersWidth = 21;
            this._SelectedSignsDataGridView.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            this._SelectedSignsDataGridView.RowTemplate.Height = 21;
            this._SelectedSignsDataGridView.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this._SelectedSignsDataGridView.Size = new System.Drawing.Size(652, 502);
            this._SelectedSignsDataGridView.TabIndex = 26;
            this._SelectedSignsDataGridView.DataSourceChanged += new System.EventHandler(this._SelectedSignsDataGridView_DataSourceChanged);
            this._SelectedSignsDataGridView.MouseClick += new System.Windows.Forms.MouseEventHandler(this._SelectedSignsDataGridView_MouseClick);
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
            // _SignFieldsSmartPropertyGrid
            // 
            this._SignFieldsSmartPropertyGrid.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this._SignFieldsSmartPropertyGrid.DisabledForeColor = System.Drawing.Color.RoyalBlue;
            this._SignFieldsSmartPropertyGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this._SignFieldsSmartPropertyGrid.GridColor = System.Drawing.Color.LightSteelBlue;
            this._SignFieldsSmartPropertyGrid.LabelColumnWidthRatio = 0.33D;
            this._SignFieldsSmartPropertyGrid.Location = new System.Drawing.Point(3, 16);
            this._SignFieldsSmartPropertyGrid.Name = "_SignFieldsSmartPropertyGrid";
            this._SignFieldsSmartPropertyGrid.NavigationKeyMode = VisualHint.SmartPropertyGrid.PropertyGrid.NavigationKeyModes.TabKey;
            this._SignFieldsSmartPropertyGrid.PropertyLabelBackColor = System.Drawing.Color.WhiteSmoke;
            this._SignFieldsSmartPropertyGrid.PropertyValueBackColor = System.Drawing.SystemColors.Window;
            this._SignFieldsSmartPropertyGrid.ReadOnlyForeColor = System.Drawing.SystemColors.GradientActiveCaption;
            this._SignFieldsSmartPropertyGrid.SelectedNotFocusedBackColor = System.Drawing.Color.LightSteelBlue;
            this._SignFieldsSmartPropertyGrid.Size = new System.Drawing.Size(344, 502);
            this._SignFieldsSmartPropertyGrid.TabIndex = 34;
            this._SignFieldsSmartPropertyGrid.Text = "propertyGrid1";
            this._SignFieldsSmartPropertyGrid.ToolTipMode = VisualHint.SmartPropertyGrid.PropertyGrid.ToolTipModes.ToolTipsOnLabels | VisualHint.SmartPropertyGrid.PropertyGrid.ToolTipModes.ToolTipsOnValues;
            this._SignFieldsSmartPropertyGrid.PropertyChanged += new VisualHint.SmartPropertyGrid.PropertyGrid.PropertyChangedEventHandler(this._SignFieldsSmartPropertyGrid_PropertyChanged);
            this._SignFieldsSmartPropertyGrid.PropertyEnabled += new VisualHint.SmartPropertyGrid.PropertyGrid.PropertyEnabledEventHandler(this._SignFieldsSmartPropertyGrid_PropertyEnabled);
            // 
            // _CancelButton
            // 
            this._CancelButton.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this._CancelButton.Location = new System.Drawing.Point(936, 524);
            this._CancelButton.Margin = new System.Windows.Forms.Padding(1, 3, 1, 3);
            this._CancelButton.Name = "_CancelButton";
            this._CancelButton.Size = new System.Drawing.Size(71, 26);
            this._CancelButton.TabIndex = 32;
            this._CancelButton.Text = "&Close";
            this._CancelButton.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this._CancelButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this._CancelButton.UseVisualStyleBackColor = true;
            this._CancelButton.Click += new System.EventHandler(this._CancelButton_Click);
            // 
            // _UpdateButton
            // 
            this._UpdateButton.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this._UpdateButton.Location = new System.Drawing.Point(863, 524);
            this._UpdateButton.Margin = new System.Windows.Forms.Padding(1, 3, 1, 3);
            this._UpdateButton.Name = "_UpdateButton";
            this._UpdateButton.Size = new System.Drawing.Size(71, 26);
            this._UpdateButton.TabIndex = 31;
            this._UpdateButton.Text = "&Update";
            this._UpdateButton.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this._UpdateButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this._UpdateButton.UseVisualStyleBackColor = true;
            this._UpdateButton.Click += new System.EventHandler(this._UpdateButton_Click);
            // 
            // _CheckContextMenuStrip
            // 
            this._CheckContextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this._CheckAllToolStripMenuItem,
            this._UnCheckAllToolStripMenuItem,
            this.toolStripSeparator1,
            this._CheckHighlightedToolStripMenuItem,
            this._UnCheckHighlightedSignsToolStripMenuItem});
            this._CheckContextMenuStrip.Name = "_CheckContextMenuStrip";
            this._CheckContextMenuStrip.Size = new System.Drawing.Size(220, 98);
            // 
            // _CheckAllToolStripMenuItem
            // 
            this._CheckAllToolStripMenuItem.Name = "_CheckAllToolStripMenuItem";
            this._CheckAllToolStripMenuItem.Size = new System.Drawing.Size(219, 22);
            this._CheckAllToolStripMenuItem.Text = "Check All";
            this._CheckAllToolStripMenuItem.Click += new System.EventHandler(this._CheckAllToolStripMenuItem_Click);
            // 
            // _UnCheckAllToolStripMenuItem
            // 
            this._UnCheckAllToolStripMenuItem.Name = "_UnCheckAllToolStripMenuItem";
            this._UnCheckAllToolStripMenuItem.Size = new System.Drawing.Size(219, 22);
            this._UnCheckAllToolStripMenuItem.Text = "UnCheck All";
            this._UnCheckAllToolStripMenuItem.Click += new System.EventHandler(this._UnCheckAllToolStripMenuItem_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(216, 6);
            // 
            // _CheckHighlightedToolStripMenuItem
            // 
            this._CheckHighlightedToolStripMenuItem.Name = "_CheckHighlightedToolStripMenuItem";
            this._CheckHighlightedToolStripMenuItem.Size = new System.Drawing.Size(219, 22);
            this._CheckHighlightedToolStripMenuItem.Text = "Check Highlighted Signs";
            this._CheckHighlightedToolStripMenuItem.Click += new System.EventHandler(this._CheckHighlightedToolStripMenuItem_Click);
            // 
            // _UnCheckHighlightedSignsToolStripMenuItem
            // 
            this._UnCheckHighlightedSignsToolStripMenuItem.Name = "_UnCheckHighlightedSignsToolStripMenuItem";
            this._UnCheckHighlightedSignsToolStripMenuItem.Size = new System.Drawing.Size(219, 22);
            this._UnCheckHighlightedSignsToolStripMenuItem.Text = "UnCheck Highlighted Signs";
            this._UnCheckHighlightedSignsToolStripMenuItem.Click += new System.EventHandler(this._UnCheckHighlightedSignsToolStripMenuItem_Click);
            // 
            // label1
            // 
            this.label1.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.label1.AutoSize = true;
            this._SignTableLayoutPanel.SetColumnSpan(this.label1, 2);
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(3, 530);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(423, 13);
            this.label1.TabIndex = 30;
            this.label1.Text = "Note:  ALL signs on a support are included.  Sort and deselect if needed.";
            // 
            // SignMultiEditForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1008, 553);
            this.Controls.Add(this._SignTableLayoutPanel);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SignMultiEditForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Sign Multi-edit";
            this._SignTableLayoutPanel.ResumeLayout(false);
            this._SignTableLayoutPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._SelectedSignsDataGridView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._SignFieldsSmartPropertyGrid)).EndInit();
            this._CheckContextMenuStrip.ResumeLayout(false);
            this.ResumeLayout(false);

        }
    }
}
