namespace VELVATEC.Roadsoft.Sign
{
    partial class WorkOrderListForm
    {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Button _AddWorkOrderButton;
        private System.Windows.Forms.TableLayoutPanel _TableLayoutPanel;
        private VisualHint.SmartPropertyGrid.PropertyGrid _SmartPropertyGrid;
        private System.Windows.Forms.Button _EditLookupsButton;
        private System.Windows.Forms.ContextMenuStrip _LookupsContextMenuStrip;
        private System.Windows.Forms.ToolStripMenuItem _WorkTypesToolStripMenuItem;

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(WorkOrderListForm));
            this._AddWorkOrderButton = new System.Windows.Forms.Button();
            this._TableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this._SmartPropertyGrid = new VisualHint.SmartPropertyGrid.PropertyGrid();
            this._EditLookupsButton = new System.Windows.Forms.Button();
            this._LookupsContextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this._WorkTypesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._TableLayoutPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._SmartPropertyGrid)).BeginInit();
            this._LookupsContextMenuStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // _AddWorkOrderButton
            // 
            this._AddWorkOrderButton.AutoSize = true;
            this._AddWorkOrderButton.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._AddWorkOrderButton.Location = new System.Drawing.Point(3, 3);
            this._AddWorkOrderButton.Name = "_AddWorkOrderButton";
            this._AddWorkOrderButton.Size = new System.Drawing.Size(94, 23);
            this._AddWorkOrderButton.TabIndex = 1;
            this._AddWorkOrderButton.Text = "Add Work Order";
            this._AddWorkOrderButton.UseVisualStyleBackColor = true;
            this._AddWorkOrderButton.Click += new System.EventHandler(this._AddWorkOrderButton_Click);
            // 
            // _TableLayoutPanel
            // 
            this._TableLayoutPanel.AutoSize = true;
            this._TableLayoutPanel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._TableLayoutPanel.ColumnCount = 3;
            this._TableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this._TableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this._TableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this._TableLayoutPanel.Controls.Add(this._AddWorkOrderButton, 0, 0);
            this._TableLayoutPanel.Controls.Add(this._SmartPropertyGrid, 0, 1);
            this._TableLayoutPanel.Controls.Add(this._EditLookupsButton, 2, 0);
            this._TableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this._TableLayoutPanel.Location = new System.Drawing.Point(0, 0);
            this._TableLayoutPanel.Name = "_TableLayoutPanel";
            this._TableLayoutPanel.RowCount = 2;
            this._TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this._TableLayoutPanel.Size = new System.Drawing.Size(288, 562);
            this._TableLayoutPanel.TabIndex = 4;
            // 
            // _SmartPropertyGrid
            // 
            this._SmartPropertyGrid.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this._SmartPropertyGrid.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this._TableLayoutPanel.SetColumnSpan(this._SmartPropertyGrid, 3);
            this._SmartPropertyGrid.CommentsHeight = 35;
            this._SmartPropertyGrid.DisabledForeColor = System.Drawing.Color.RoyalBlue;
            this._SmartPropertyGrid.GridColor = System.Drawing.Color.LightSteelBlue;
            this._SmartPropertyGrid.LabelColumnWidthRatio = 0.33;
            this._SmartPropertyGrid.Location = new System.Drawing.Point(3, 32);
            this._SmartPropertyGrid.Name = "_SmartPropertyGrid";
            this._SmartPropertyGrid.PropertyLabelBackColor = System.Drawing.Color.WhiteSmoke;
            this._SmartPropertyGrid.PropertyValueBackColor = System.Drawing.SystemColors.Window;
            this._SmartPropertyGrid.SelectedNotFocusedBackColor = System.Drawing.Color.LightSteelBlue;
            this._SmartPropertyGrid.Size = new System.Drawing.Size(282, 527);
            this._SmartPropertyGrid.TabIndex = 3;
            this._SmartPropertyGrid.Text = "smartPropertyGrid1";
            this._SmartPropertyGrid.ToolTipMode = VisualHint.SmartPropertyGrid.PropertyGrid.ToolTipModes.ToolTipsOnLabelsAndValues;
            this._SmartPropertyGrid.HyperLinkPropertyClicked += new VisualHint.SmartPropertyGrid.PropertyGrid.HyperLinkPropertyClickedEventHandler(this._SmartPropertyGrid_HyperLinkPropertyClicked);
            this._SmartPropertyGrid.MouseEnter += new System.EventHandler(this._SmartPropertyGrid_MouseEnter);
            // 
            // _EditLookupsButton
            // 
            this._EditLookupsButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this._EditLookupsButton.AutoSize = true;
            this._EditLookupsButton.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._EditLookupsButton.Location = new System.Drawing.Point(211, 3);
            this._EditLookupsButton.Name = "_EditLookupsButton";
            this._EditLookupsButton.Size = new System.Drawing.Size(74, 23);
            this._EditLookupsButton.TabIndex = 2;
            this._EditLookupsButton.Text = "Lookups";
            this._EditLookupsButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this._EditLookupsButton.UseVisualStyleBackColor = true;
            this._EditLookupsButton.Click += new System.EventHandler(this._EditLookupsButton_Click);
            // 
            // _LookupsContextMenuStrip
            // 
            this._LookupsContextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this._WorkTypesToolStripMenuItem});
            this._LookupsContextMenuStrip.Name = "_LookupContextMenuStrip";
            this._LookupsContextMenuStrip.Size = new System.Drawing.Size(194, 26);
            // 
            // _WorkTypesToolStripMenuItem
            // 
            this._WorkTypesToolStripMenuItem.Name = "_WorkTypesToolStripMenuItem";
            this._WorkTypesToolStripMenuItem.Size = new System.Drawing.Size(193, 22);
            this._WorkTypesToolStripMenuItem.Text = "Add/Edit Work Types...";
            this._WorkTypesToolStripMenuItem.Click += new System.EventHandler(this._WorkTypesToolStripMenuItem_Click);
            // 
            // WorkOrderListForm
            // 
            this.AutoHidePortion = 0.45;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(288, 562);
            this.CloseButton = false;
            this.CloseButtonVisible = false;
            this.Controls.Add(this._TableLayoutPanel);
            this.DockAreas = ((WeifenLuo.WinFormsUI.Docking.DockAreas)((((WeifenLuo.WinFormsUI.Docking.DockAreas.Float | WeifenLuo.WinFormsUI.Docking.DockAreas.DockLeft)
                        | WeifenLuo.WinFormsUI.Docking.DockAreas.DockRight)
                        | WeifenLuo.WinFormsUI.Docking.DockAreas.DockBottom)));
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "WorkOrderListForm";
            this.TabText = "Work Orders";
            this.Text = "Work Orders";
            this.MouseEnter += new System.EventHandler(this.WorkOrderListForm_MouseEnter);
            this._TableLayoutPanel.ResumeLayout(false);
            this._TableLayoutPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._SmartPropertyGrid)).EndInit();
            this._LookupsContextMenuStrip.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
