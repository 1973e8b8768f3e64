namespace VELVATEC.Roadsoft.Road
{
    partial class StrategyChartForm
    {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.TableLayoutPanel _ChartFormTableLayoutPanel;
        private System.Windows.Forms.ContextMenuStrip _ChartContextMenu;
        private System.Windows.Forms.ToolStripMenuItem _CollapseAllToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem _ExpandAllToolStripMenuItem;
        private System.Windows.Forms.ComboBox _SubtypeComboBox;
        private System.Windows.Forms.Label _SubtypeLabel;
        private System.Windows.Forms.TableLayoutPanel _LableAlignmentTableLayoutPanel;
        private System.Windows.Forms.Panel _ScrollablePanel;
        private System.Windows.Forms.TableLayoutPanel _ChartTableLayoutPanel;

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(StrategyChartForm));
            this._ChartFormTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this._ChartContextMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this._CollapseAllToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._ExpandAllToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._SubtypeComboBox = new System.Windows.Forms.ComboBox();
            this._LableAlignmentTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this._SubtypeLabel = new System.Windows.Forms.Label();
            this._ScrollablePanel = new System.Windows.Forms.Panel();
            this._ChartTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this._ChartFormTableLayoutPanel.SuspendLayout();
            this._ChartContextMenu.SuspendLayout();
            this._LableAlignmentTableLayoutPanel.SuspendLayout();
            this._ScrollablePanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // _ChartFormTableLayoutPanel
            // 
            this._ChartFormTableLayoutPanel.AutoScroll = true;
            this._ChartFormTableLayoutPanel.AutoSize = true;
            this._ChartFormTableLayoutPanel.ColumnCount = 1;
            this._ChartFormTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this._ChartFormTableLayoutPanel.Controls.Add(this._SubtypeComboBox, 0, 0);
            this._ChartFormTableLayoutPanel.Controls.Add(this._LableAlignmentTableLayoutPanel, 0, 1);
            this._ChartFormTableLayoutPanel.Controls.Add(this._ScrollablePanel, 0, 2);
            this._ChartFormTableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this._ChartFormTableLayoutPanel.Location = new System.Drawing.Point(0, 0);
            this._ChartFormTableLayoutPanel.Name = "_ChartFormTableLayoutPanel";
            this._ChartFormTableLayoutPanel.RowCount = 3;
            this._ChartFormTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._ChartFormTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._ChartFormTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this._ChartFormTableLayoutPanel.Size = new System.Drawing.Size(402, 658);
            this._ChartFormTableLayoutPanel.TabIndex = 44;
            // 
            // _ChartContextMenu
            // 
            this._ChartContextMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this._CollapseAllToolStripMenuItem,
            this._ExpandAllToolStripMenuItem});
            this._ChartContextMenu.Name = "_ChartContextMenu";
            this._ChartContextMenu.Size = new System.Drawing.Size(137, 48);
            // 
            // _CollapseAllToolStripMenuItem
            // 
            this._CollapseAllToolStripMenuItem.Name = "_CollapseAllToolStripMenuItem";
            this._CollapseAllToolStripMenuItem.Size = new System.Drawing.Size(136, 22);
            this._CollapseAllToolStripMenuItem.Text = "Collapse All";
            // 
            // _ExpandAllToolStripMenuItem
            // 
            this._ExpandAllToolStripMenuItem.Name = "_ExpandAllToolStripMenuItem";
            this._ExpandAllToolStripMenuItem.Size = new System.Drawing.Size(136, 22);
            this._ExpandAllToolStripMenuItem.Text = "Expand All";
            // 
            // _SubtypeComboBox
            // 
            this._SubtypeComboBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._SubtypeComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._SubtypeComboBox.FormattingEnabled = true;
            this._SubtypeComboBox.Location = new System.Drawing.Point(3, 3);
            this._SubtypeComboBox.Name = "_SubtypeComboBox";
            this._SubtypeComboBox.Size = new System.Drawing.Size(396, 21);
            this._SubtypeComboBox.TabIndex = 2;
            this._SubtypeComboBox.SelectedIndexChanged += new System.EventHandler(this.SubtypeComboBox_SelectedIndexChanged);
            // 
            // _LableAlignmentTableLayoutPanel
            // 
            this._LableAlignmentTableLayoutPanel.ColumnCount = 3;
            this._LableAlignmentTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this._LableAlignmentTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this._LableAlignmentTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this._LableAlignmentTableLayoutPanel.Controls.Add(this._SubtypeLabel, 1, 0);
            this._LableAlignmentTableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this._LableAlignmentTableLayoutPanel.Location = new System.Drawing.Point(0, 27);
            this._LableAlignmentTableLayoutPanel.Margin = new System.Windows.Forms.Padding(0);
            this._LableAlignmentTableLayoutPanel.Name = "_LableAlignmentTableLayoutPanel";
            this._LableAlignmentTableLayoutPanel.RowCount = 1;
            this._LableAlignmentTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._LableAlignmentTableLayoutPanel.Size = new System.Drawing.Size(402, 21);
            this._LableAlignmentTableLayoutPanel.TabIndex = 3;
            // 
            // _SubtypeLabel
            // 
            this._SubtypeLabel.Anchor = System.Windows.Forms.AnchorStyles.None;
            this._SubtypeLabel.AutoSize = true;
            this._SubtypeLabel.Location = new System.Drawing.Point(180, 4);
            this._SubtypeLabel.Name = "_SubtypeLabel";
            this._SubtypeLabel.Size = new System.Drawing.Size(42, 13);
            this._SubtypeLabel.TabIndex = 3;
            this._SubtypeLabel.Text = "Testing";
            // 
            // _ScrollablePanel
            // 
            this._ScrollablePanel.AutoScroll = true;
            this._ScrollablePanel.Controls.Add(this._ChartTableLayoutPanel);
            this._ScrollablePanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this._ScrollablePanel.Location = new System.Drawing.Point(3, 51);
            this._ScrollablePanel.Name = "_ScrollablePanel";
            this._ScrollablePanel.Size = new System.Drawing.Size(396, 604);
            this._ScrollablePanel.TabIndex = 4;
            // 
            // _ChartTableLayoutPanel
            // 
            this._ChartTableLayoutPanel.AutoSize = true;
            this._ChartTableLayoutPanel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._ChartTableLayoutPanel.ColumnCount = 1;
            this._ChartTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this._ChartTableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Top;
            this._ChartTableLayoutPanel.Location = new System.Drawing.Point(0, 0);
            this._ChartTableLayoutPanel.Name = "_ChartTableLayoutPanel";
            this._ChartTableLayoutPanel.RowCount = 1;
            this._ChartTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this._ChartTableLayoutPanel.Size = new System.Drawing.Size(396, 0);
            this._ChartTableLayoutPanel.TabIndex = 0;
            // 
            // StrategyChartForm
            // 
            this.AutoHidePortion = 0.5D;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(402, 658);
            this.CloseButton = false;
            this.CloseButtonVisible = false;
            this.ControlBox = false;
            this.Controls.Add(this._ChartFormTableLayoutPanel);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "StrategyChartForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Strategy Chart(s)";
            this.ToolTipText = "Choose which subtypes to display with these tabs. Use position controls to reorder the charts.";
            this._ChartFormTableLayoutPanel.ResumeLayout(false);
            this._ChartContextMenu.ResumeLayout(false);
            this._LableAlignmentTableLayoutPanel.ResumeLayout(false);
            this._LableAlignmentTableLayoutPanel.PerformLayout();
            this._ScrollablePanel.ResumeLayout(false);
            this._ScrollablePanel.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
