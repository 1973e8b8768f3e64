namespace VELVATEC.Roadsoft.PointPMark
{
    partial class PointMarkMultiEditForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            if (_PMarkSmartPropGrid != null)
            {
                _PMarkSmartPropGrid.HyperLinkPropertyClicked -= _SmartPropertyGrid_HyperLinkPropertyClicked;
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
            this._PointMarkTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this._UpdateButton = new System.Windows.Forms.Button();
            this._CancelButton = new System.Windows.Forms.Button();
            this._PMarkFieldsLabel = new System.Windows.Forms.Label();
            this._SelectedPMarksDataGridView = new System.Windows.Forms.DataGridView();
            this.selectedColumn = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this._PMarkSmartPropGrid = new VisualHint.SmartPropertyGrid.PropertyGrid();
            this._SelectedPMarksLabel = new System.Windows.Forms.Label();
            this._CheckContextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this._CheckAllToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._UnCheckAllToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this._CheckHighlightedToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._UnCheckHighlightedPMarksToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._PointMarkTableLayoutPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._SelectedPMarksDataGridView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._PMarkSmartPropGrid)).BeginInit();
            this._CheckContextMenuStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // _PointMarkTableLayoutPanel
            // 
            this._PointMarkTableLayoutPanel.ColumnCount = 3;
            this._PointMarkTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this._PointMarkTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this._PointMarkTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this._PointMarkTableLayoutPanel.Controls.Add(this._UpdateButton, 1, 2);
            this._PointMarkTableLayoutPanel.Controls.Add(this._CancelButton, 2, 2);
            this._PointMarkTableLayoutPanel.Controls.Add(this._PMarkFieldsLabel, 0, 0);
            this._PointMarkTableLayoutPanel.Controls.Add(this._SelectedPMarksDataGridView, 1, 1);
            this._PointMarkTableLayoutPanel.Controls.Add(this._PMarkSmartPropGrid, 0, 1);
            this._PointMarkTableLayoutPanel.Controls.Add(this._SelectedPMarksLabel, 1, 0);
            this._PointMarkTableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this._PointMarkTableLayoutPanel.Location = new System.Drawing.Point(0, 0);
            this._PointMarkTableLayoutPanel.Name = "_PointMarkTableLayoutPanel";
            this._PointMarkTableLayoutPanel.RowCount = 3;
            this._PointMarkTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._PointMarkTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this._PointMarkTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._PointMarkTableLayoutPanel.Size = new System.Drawing.Size(1008, 553);
            this._PointMarkTableLayoutPanel.TabIndex = 28;
            // 
            // _UpdateButton
            // 
            this._UpdateButton.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this._UpdateButton.AutoSize = true;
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
            // _CancelButton
            // 
            this._CancelButton.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this._CancelButton.AutoSize = true;
            this._CancelButton.Location = new System.Drawing.Point(936, 524);
            this._CancelButton.Margin = new System.Windows.Forms.Padding(1, 3, 1, 3);
            this._CancelButton.Name = "_CancelButton";
            this._CancelButton.Size = new System.Drawing.Size(71, 26);
            this._CancelButton.TabIndex = 32;
            this._CancelButton.Text = "&Cancel";
            this._CancelButton.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this._CancelButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this._CancelButton.UseVisualStyleBackColor = true;
            this._CancelButton.Click += new System.EventHandler(this._CancelButton_Click);
            // 
            // _PMarkFieldsLabel
            // 
            this._PMarkFieldsLabel.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this._PMarkFieldsLabel.AutoSize = true;
            this._PMarkFieldsLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._PMarkFieldsLabel.Location = new System.Drawing.Point(0, 0);
            this._PMarkFieldsLabel.Margin = new System.Windows.Forms.Padding(0);
            this._PMarkFieldsLabel.Name = "_PMarkFieldsLabel";
            this._PMarkFieldsLabel.Size = new System.Drawing.Size(84, 13);
            this._PMarkFieldsLabel.TabIndex = 32;
            this._PMarkFieldsLabel.Text = "PointMark Fields";
            this._PMarkFieldsLabel.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            // 
            // _SelectedPMarksDataGridView
            // 
            this._SelectedPMarksDataGridView.AllowUserToAddRows = false;
            this._SelectedPMarksDataGridView.AllowUserToDeleteRows = false;
            this._SelectedPMarksDataGridView.AllowUserToResizeColumns = false;
            this._SelectedPMarksDataGridView.AllowUserToResizeRows = false;
            this._SelectedPMarksDataGridView.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.DisplayedCells;
            this._SelectedPMarksDataGridView.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.DisplayedCells;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this._SelectedPMarksDataGridView.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this._SelectedPMarksDataGridView.ColumnHeadersHeight = 21;
            this._SelectedPMarksDataGridView.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.selectedColumn});
            this._PointMarkTableLayoutPanel.SetColumnSpan(this._SelectedPMarksDataGridView, 2);
            this._SelectedPMarksDataGridView.Dock = System.Windows.Forms.DockStyle.Fill;
            this._SelectedPMarksDataGridView.Location = new System.Drawing.Point(353, 16);
            this._SelectedPMarksDataGridView.Name = "_SelectedPMarksDataGridView";
            this._SelectedPMarksDataGridView.RowHeadersVisible = false;
            this._SelectedPMarksDataGridView.RowHeadersWidth = 21;
            this._SelectedPMarksDataGridView.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            this._SelectedPMarksDataGridView.RowTemplate.Height = 21;
            this._SelectedPMarksDataGridView.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this._SelectedPMarksDataGridView.Size = new System.Drawing.Size(652, 502);
            this._SelectedPMarksDataGridView.TabIndex = 26;
            this._SelectedPMarksDataGridView.DataSourceChanged += new System.EventHandler(this._SelectedPMarkDataGridView_DataSourceChanged);
            this._SelectedPMarksDataGridView.MouseClick += new System.Windows.Forms.MouseEventHandler(this._SelectedPMarksDataGridView_MouseClick);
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
            // _PMarkSmartPropGrid
            // 
            this._PMarkSmartPropGrid.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this._PMarkSmartPropGrid.DisabledForeColor = System.Drawing.Color.RoyalBlue;
            this._PMarkSmartPropGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this._PMarkSmartPropGrid.GridColor = System.Drawing.Color.LightSteelBlue;
            this._PMarkSmartPropGrid.LabelColumnWidthRatio = 0.33D;
            this._PMarkSmartPropGrid.Location = new System.Drawing.Point(3, 16);
            this._PMarkSmartPropGrid.Name = "_PMarkSmartPropGrid";
            this._PMarkSmartPropGrid.NavigationKeyMode = VisualHint.SmartPropertyGrid.PropertyGrid.NavigationKeyModes.TabKey;
            this._PMarkSmartPropGrid.PropertyLabelBackColor = System.Drawing.Color.WhiteSmoke;
            this._PMarkSmartPropGrid.PropertyValueBackColor = System.Drawing.SystemColors.Window;
            this._PMarkSmartPropGrid.ReadOnlyForeColor = System.Drawing.SystemColors.GradientActiveCaption;
            this._PMarkSmartPropGrid.SelectedNotFocusedBackColor = System.Drawing.Color.LightSteelBlue;
            this._PMarkSmartPropGrid.Size = new System.Drawing.Size(344, 502);
            this._PMarkSmartPropGrid.TabIndex = 34;
            this._PMarkSmartPropGrid.Text = "propertyGrid1";
            this._PMarkSmartPropGrid.ToolTipMode = VisualHint.SmartPropertyGrid.PropertyGrid.ToolTipModes.ToolTipsOnValuesAndLabels;
            // 
            // _SelectedPMarksLabel
            // 
            this._SelectedPMarksLabel.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this._SelectedPMarksLabel.AutoSize = true;
            this._SelectedPMarksLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._SelectedPMarksLabel.Location = new System.Drawing.Point(350, 0);
            this._SelectedPMarksLabel.Margin = new System.Windows.Forms.Padding(0);
            this._SelectedPMarksLabel.Name = "_SelectedPMarksLabel";
            this._SelectedPMarksLabel.Size = new System.Drawing.Size(107, 13);
            this._SelectedPMarksLabel.TabIndex = 33;
            this._SelectedPMarksLabel.Text = "Selected Point Marks";
            this._SelectedPMarksLabel.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            // 
            // _CheckContextMenuStrip
            // 
            this._CheckContextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this._CheckAllToolStripMenuItem,
            this._UnCheckAllToolStripMenuItem,
            this.toolStripSeparator1,
            this._CheckHighlightedToolStripMenuItem,
            this._UnCheckHighlightedPMarksToolStripMenuItem});
            this._CheckContextMenuStrip.Name = "_CheckContextMenuStrip";
            this._CheckContextMenuStrip.Size = new System.Drawing.Size(235, 98);
            // 
            // _CheckAllToolStripMenuItem
            // 
            this._CheckAllToolStripMenuItem.Name = "_CheckAllToolStripMenuItem";
            this._CheckAllToolStripMenuItem.Size = new System.Drawing.Size(234, 22);
            this._CheckAllToolStripMenuItem.Text = "Check All";
            this._CheckAllToolStripMenuItem.Click += new System.EventHandler(this._CheckAllToolStripMenuItem_Click);
            // 
            // _UnCheckAllToolStripMenuItem
            // 
            this._UnCheckAllToolStripMenuItem.Name = "_UnCheckAllToolStripMenuItem";
            this._UnCheckAllToolStripMenuItem.Size = new System.Drawing.Size(234, 22);
            this._UnCheckAllToolStripMenuItem.Text = "UnCheck All";
            this._UnCheckAllToolStripMenuItem.Click += new System.EventHandler(this._UnCheckAllToolStripMenuItem_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(231, 6);
            // 
            // _CheckHighlightedToolStripMenuItem
            // 
            this._CheckHighlightedToolStripMenuItem.Name = "_CheckHighlightedToolStripMenuItem";
            this._CheckHighlightedToolStripMenuItem.Size = new System.Drawing.Size(234, 22);
            this._CheckHighlightedToolStripMenuItem.Text = "Check Highlighted Point Marks";
            this._CheckHighlightedToolStripMenuItem.Click += new System.EventHandler(this._CheckHighlightedToolStripMenuItem_Click);
            // 
            // _UnCheckHighlightedPMarksToolStripMenuItem
            // 
            this._UnCheckHighlightedPMarksToolStripMenuItem.Name = "_UnCheckHighlightedPMarksToolStripMenuItem";
            this._UnCheckHighlightedPMarksToolStripMenuItem.Size = new System.Drawing.Size(234, 22);
            this._UnCheckHighlightedPMarksToolStripMenuItem.Text = "UnCheck Highlighted Point Marks";
            this._UnCheckHighlightedPMarksToolStripMenuItem.Click += new System.EventHandler(this._UnCheckHighlightedPMarksToolStripMenuItem_Click);
            // 
            // PointMarkMultiEditForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1008, 553);
            this.Controls.Add(this._PointMarkTableLayoutPanel);
            this.Icon = VELVATEC.Roadsoft.Shared.Properties.Resources.multi_edit_icon;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "PMarkMultiEditForm";
            this.Text = "Point Mark Multi-edit";
            this._PointMarkTableLayoutPanel.ResumeLayout(false);
            this._PointMarkTableLayoutPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._SelectedPMarksDataGridView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._PMarkSmartPropGrid)).EndInit();
            this._CheckContextMenuStrip.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.TableLayoutPanel _PointMarkTableLayoutPanel;
        private System.Windows.Forms.Label _SelectedPMarksLabel;
        private System.Windows.Forms.Label _PMarkFieldsLabel;
        private System.Windows.Forms.DataGridView _SelectedPMarksDataGridView;
        private VisualHint.SmartPropertyGrid.PropertyGrid _PMarkSmartPropGrid;
        private System.Windows.Forms.DataGridViewCheckBoxColumn selectedColumn;
        private System.Windows.Forms.Button _UpdateButton;
        private System.Windows.Forms.Button _CancelButton;
        private System.Windows.Forms.ContextMenuStrip _CheckContextMenuStrip;
        private System.Windows.Forms.ToolStripMenuItem _CheckAllToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem _UnCheckAllToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem _CheckHighlightedToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem _UnCheckHighlightedPMarksToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
    }
}
