namespace VELVATEC.Roadsoft.TrafficSignal
{
    partial class TrafficSignalDeviceMultiEditForm
    {
        private System.ComponentModel.IContainer components = null;

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TrafficSignalDeviceMultiEditForm));
            this._SignalTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this._SelectedSignalsLabel = new System.Windows.Forms.Label();
            this._SignalFieldsLabel = new System.Windows.Forms.Label();
            this._SelectedSignalsDataGridView = new System.Windows.Forms.DataGridView();
            this.selectedColumn = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this._SignalFieldsSmartPropertyGrid = new VisualHint.SmartPropertyGrid.PropertyGrid();
            this._CancelButton = new System.Windows.Forms.Button();
            this._UpdateButton = new System.Windows.Forms.Button();
            this._CheckContextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this._CheckAllToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._UnCheckAllToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this._CheckHighlightedToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._UnCheckHighlightedSignalsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._Tooltip = new System.Windows.Forms.ToolTip(this.components);
            this.label1 = new System.Windows.Forms.Label();
            this._SignalTableLayoutPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._SelectedSignalsDataGridView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._SignalFieldsSmartPropertyGrid)).BeginInit();
            this._CheckContextMenuStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // _SignalTableLayoutPanel
            // 
            this._SignalTableLayoutPanel.ColumnCount = 4;
            this._SignalTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this._SignalTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this._SignalTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this._SignalTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this._SignalTableLayoutPanel.Controls.Add(this._UpdateButton, 2, 2);
            this._SignalTableLayoutPanel.Controls.Add(this.label1, 0, 2);
            this._SignalTableLayoutPanel.Controls.Add(this._CancelButton, 3, 2);
            this._SignalTableLayoutPanel.Controls.Add(this._SelectedSignalsLabel, 1, 0);
            this._SignalTableLayoutPanel.Controls.Add(this._SignalFieldsLabel, 0, 0);
            this._SignalTableLayoutPanel.Controls.Add(this._SelectedSignalsDataGridView, 1, 1);
            this._SignalTableLayoutPanel.Controls.Add(this._SignalFieldsSmartPropertyGrid, 0, 1);
            this._SignalTableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this._SignalTableLayoutPanel.Location = new System.Drawing.Point(0, 0);
            this._SignalTableLayoutPanel.Name = "_SignalTableLayoutPanel";
            this._SignalTableLayoutPanel.RowCount = 3;
            this._SignalTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._SignalTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 33.33333F));
            this._SignalTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._SignalTableLayoutPanel.Size = new System.Drawing.Size(1008, 553);
            this._SignalTableLayoutPanel.TabIndex = 28;
            // 
            // _SelectedSignalsLabel
            // 
            this._SelectedSignalsLabel.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this._SelectedSignalsLabel.AutoSize = true;
            this._SignalTableLayoutPanel.SetColumnSpan(this._SelectedSignalsLabel, 2);
            this._SelectedSignalsLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._SelectedSignalsLabel.Location = new System.Drawing.Point(350, 0);
            this._SelectedSignalsLabel.Margin = new System.Windows.Forms.Padding(0);
            this._SelectedSignalsLabel.Name = "_SelectedSignalsLabel";
            this._SelectedSignalsLabel.Size = new System.Drawing.Size(92, 13);
            this._SelectedSignalsLabel.TabIndex = 33;
            this._SelectedSignalsLabel.Text = "Selected Traffic Signal Devices";
            this._SelectedSignalsLabel.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            // 
            // _SignalFieldsLabel
            // 
            this._SignalFieldsLabel.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this._SignalFieldsLabel.AutoSize = true;
            this._SignalFieldsLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._SignalFieldsLabel.Location = new System.Drawing.Point(0, 0);
            this._SignalFieldsLabel.Margin = new System.Windows.Forms.Padding(0);
            this._SignalFieldsLabel.Name = "_SignalFieldsLabel";
            this._SignalFieldsLabel.Size = new System.Drawing.Size(69, 13);
            this._SignalFieldsLabel.TabIndex = 32;
            this._SignalFieldsLabel.Text = "Traffic Signal Device Fields";
            this._SignalFieldsLabel.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            // 
            // _SelectedSignalsDataGridView
            // 
            this._SelectedSignalsDataGridView.AllowUserToAddRows = false;
            this._SelectedSignalsDataGridView.AllowUserToDeleteRows = false;
            this._SelectedSignalsDataGridView.AllowUserToResizeColumns = false;
            this._SelectedSignalsDataGridView.AllowUserToResizeRows = false;
            this._SelectedSignalsDataGridView.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.DisplayedCells;
            this._SelectedSignalsDataGridView.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.DisplayedCells;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this._SelectedSignalsDataGridView.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this._SelectedSignalsDataGridView.ColumnHeadersHeight = 21;
            this._SelectedSignalsDataGridView.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.selectedColumn});
            this._SignalTableLayoutPanel.SetColumnSpan(this._SelectedSignalsDataGridView, 3);
            this._SelectedSignalsDataGridView.Dock = System.Windows.Forms.DockStyle.Fill;
            this._SelectedSignalsDataGridView.Location = new System.Drawing.Point(353, 16);
            this._SelectedSignalsDataGridView.Name = "_SelectedSignalsDataGridView";
            this._SelectedSignalsDataGridView.RowHeadersVisible = false;
            this._SelectedSignalsDataGridView.RowHeadersWidth = 21;
            this._SelectedSignalsDataGridView.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            this._SelectedSignalsDataGridView.RowTemplate.Height = 21;
            this._SelectedSignalsDataGridView.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this._SelectedSignalsDataGridView.Size = new System.Drawing.Size(652, 502);
            this._SelectedSignalsDataGridView.TabIndex = 26;
            this._SelectedSignalsDataGridView.DataSourceChanged += new System.EventHandler(this._SelectedSignalsDataGridView_DataSourceChanged);
            this._SelectedSignalsDataGridView.MouseClick += new System.Windows.Forms.MouseEventHandler(this._SelectedSignalsDataGridView_MouseClick);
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
            // _SignalFieldsSmartPropertyGrid
            // 
            this._SignalFieldsSmartPropertyGrid.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this._SignalFieldsSmartPropertyGrid.DisabledForeColor = System.Drawing.Color.RoyalBlue;
            this._SignalFieldsSmartPropertyGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this._SignalFieldsSmartPropertyGrid.GridColor = System.Drawing.Color.LightSteelBlue;
            this._SignalFieldsSmartPropertyGrid.LabelColumnWidthRatio = 0.33D;
            this._SignalFieldsSmartPropertyGrid.Location = new System.Drawing.Point(3, 16);
            this._SignalFieldsSmartPropertyGrid.Name = "_SignalFieldsSmartPropertyGrid";
            this._SignalFieldsSmartPropertyGrid.NavigationKeyMode = VisualHint.SmartPropertyGrid.PropertyGrid.NavigationKeyModes.ArrowKeys;
            this._SignalFieldsSmartPropertyGrid.PropertyLabelBackColor = System.Drawing.Color.WhiteSmoke;
            this._SignalFieldsSmartPropertyGrid.PropertyValueBackColor = System.Drawing.SystemColors.Window;
            this._SignalFieldsSmartPropertyGrid.ReadOnlyForeColor = System.Drawing.SystemColors.GradientActiveCaption;
            this._SignalFieldsSmartPropertyGrid.SelectedNotFocusedBackColor = System.Drawing.Color.LightSteelBlue;
            this._SignalFieldsSmartPropertyGrid.Size = new System.Drawing.Size(344, 502);
            this._SignalFieldsSmartPropertyGrid.TabIndex = 34;
            this._SignalFieldsSmartPropertyGrid.Text = "propertyGrid1";
            this._SignalFieldsSmartPropertyGrid.ToolTipMode = VisualHint.SmartPropertyGrid.PropertyGrid.ToolTipModes.ToolTipsOnLabels | VisualHint.SmartPropertyGrid.PropertyGrid.ToolTipModes.ToolTipsOnValues;
            this._SignalFieldsSmartPropertyGrid.PropertyChanged += new VisualHint.SmartPropertyGrid.PropertyGrid.PropertyChangedEventHandler(this._SignalFieldsSmartPropertyGrid_PropertyChanged);
            this._SignalFieldsSmartPropertyGrid.PropertyEnabled += new VisualHint.SmartPropertyGrid.PropertyGrid.PropertyEnabledEventHandler(this._SignalFieldsSmartPropertyGrid_PropertyEnabled);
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
            this._UnCheckHighlightedSignalsToolStripMenuItem});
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
            this._CheckHighlightedToolStripMenuItem.Text = "Check Highlighted Traffic Signals";
            this._CheckHighlightedToolStripMenuItem.Click += new System.EventHandler(this._CheckHighlightedToolStripMenuItem_Click);
            // 
            // _UnCheckHighlightedSignalsToolStripMenuItem
            // 
            this._UnCheckHighlightedSignalsToolStripMenuItem.Name = "_UnCheckHighlightedSignalsToolStripMenuItem";
            this._UnCheckHighlightedSignalsToolStripMenuItem.Size = new System.Drawing.Size(219, 22);
            this._UnCheckHighlightedSignalsToolStripMenuItem.Text = "UnCheck Highlighted Traffic Signals";
            this._UnCheckHighlightedSignalsToolStripMenuItem.Click += new System.EventHandler(this._UnCheckHighlightedSignalsToolStripMenuItem_Click);
            // 
            // label1
            // 
            this.label1.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.label1.AutoSize = true;
            this._SignalTableLayoutPanel.SetColumnSpan(this.label1, 2);
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(3, 530);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(423, 13);
            this.label1.TabIndex = 30;
            this.label1.Text = "Note:  ALL Traffic Signal Devices are included.  Sort and deselect if needed.";
            // 
            // TrafficSignalDeviceMultiEditForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1008, 553);
            this.Controls.Add(this._SignalTableLayoutPanel);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SignMultiEditForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Traffic Signal Devices Multi-edit";
            this._SignalTableLayoutPanel.ResumeLayout(false);
            this._SignalTableLayoutPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._SelectedSignalsDataGridView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._SignalFieldsSmartPropertyGrid)).EndInit();
            this._CheckContextMenuStrip.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.TableLayoutPanel _SignalTableLayoutPanel;
        private System.Windows.Forms.Label _SelectedSignalsLabel;
        private System.Windows.Forms.Label _SignalFieldsLabel;
        private System.Windows.Forms.DataGridView _SelectedSignalsDataGridView;
        private VisualHint.SmartPropertyGrid.PropertyGrid _SignalFieldsSmartPropertyGrid;
        private System.Windows.Forms.DataGridViewCheckBoxColumn selectedColumn;
        private System.Windows.Forms.Button _UpdateButton;
        private System.Windows.Forms.Button _CancelButton;
        private System.Windows.Forms.ContextMenuStrip _CheckContextMenuStrip;
        private System.Windows.Forms.ToolStripMenuItem _CheckAllToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem _UnCheckAllToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem _CheckHighlightedToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem _UnCheckHighlightedSignalsToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolTip _Tooltip;
        private System.Windows.Forms.Label label1;
    }
}
