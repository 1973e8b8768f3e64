namespace VELVATEC.Roadsoft.TrafficSignal
{
    internal partial class InspectionForm
    {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.TableLayoutPanel _TableLayoutPanel;
        private System.Windows.Forms.Button _AddInspectionButton;
        private VisualHint.SmartPropertyGrid.PropertyGrid _SmartPropertyGrid;
        private System.Windows.Forms.Button _EditLookupsButton;
        private System.Windows.Forms.ContextMenuStrip _LookupsContextMenuStrip;
        private System.Windows.Forms.ToolStripMenuItem _TestTypeToolStripMenuItem;

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(InspectionForm));
            this._TableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this._EditLookupsButton = new System.Windows.Forms.Button();
            this._SmartPropertyGrid = new VisualHint.SmartPropertyGrid.PropertyGrid();
            this._AddInspectionButton = new System.Windows.Forms.Button();
            this._LookupsContextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this._TestTypeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._TableLayoutPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._SmartPropertyGrid)).BeginInit();
            this._LookupsContextMenuStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // _TableLayoutPanel
            // 
            this._TableLayoutPanel.AutoSize = true;
            this._TableLayoutPanel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._TableLayoutPanel.ColumnCount = 2;
            this._TableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this._TableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this._TableLayoutPanel.Controls.Add(this._EditLookupsButton, 1, 0);
            this._TableLayoutPanel.Controls.Add(this._SmartPropertyGrid, 0, 1);
            this._TableLayoutPanel.Controls.Add(this._AddInspectionButton, 0, 0);
            this._TableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this._TableLayoutPanel.Location = new System.Drawing.Point(0, 0);
            this._TableLayoutPanel.Margin = new System.Windows.Forms.Padding(0);
            this._TableLayoutPanel.Name = "_TableLayoutPanel";
            this._TableLayoutPanel.RowCount = 2;
            this._TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this._TableLayoutPanel.Size = new System.Drawing.Size(337, 444);
            this._TableLayoutPanel.TabIndex = 2;
            // 
            // _EditLookupsButton
            // 
            this._EditLookupsButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this._EditLookupsButton.AutoSize = true;
            this._EditLookupsButton.Location = new System.Drawing.Point(262, 0);
            this._EditLookupsButton.Margin = new System.Windows.Forms.Padding(0);
            this._EditLookupsButton.Name = "_EditLookupsButton";
            this._EditLookupsButton.Padding = new System.Windows.Forms.Padding(1);
            this._EditLookupsButton.Size = new System.Drawing.Size(75, 26);
            this._EditLookupsButton.TabIndex = 6;
            this._EditLookupsButton.Text = "Lookups";
            this._EditLookupsButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this._EditLookupsButton.UseVisualStyleBackColor = true;
            this._EditLookupsButton.Click += new System.EventHandler(this._EditLookupsButton_Click);
            // 
            // _SmartPropertyGrid
            // 
            this._SmartPropertyGrid.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this._TableLayoutPanel.SetColumnSpan(this._SmartPropertyGrid, 2);
            this._SmartPropertyGrid.CommentsHeight = 75;
            this._SmartPropertyGrid.CommentsVisibility = true;
            this._SmartPropertyGrid.DisabledForeColor = System.Drawing.Color.RoyalBlue;
            this._SmartPropertyGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this._SmartPropertyGrid.GridColor = System.Drawing.Color.LightSteelBlue;
            this._SmartPropertyGrid.Location = new System.Drawing.Point(3, 29);
            this._SmartPropertyGrid.Name = "_SmartPropertyGrid";
            this._SmartPropertyGrid.PropertyLabelBackColor = System.Drawing.Color.WhiteSmoke;
            this._SmartPropertyGrid.PropertyValueBackColor = System.Drawing.SystemColors.Window;
            this._SmartPropertyGrid.ReadOnlyForeColor = System.Drawing.SystemColors.GradientActiveCaption;
            this._SmartPropertyGrid.SelectedNotFocusedBackColor = System.Drawing.Color.LightSteelBlue;
            this._SmartPropertyGrid.Size = new System.Drawing.Size(331, 412);
            this._SmartPropertyGrid.TabIndex = 1;
            this._SmartPropertyGrid.Text = "propertyGrid";
            this._SmartPropertyGrid.ToolTipMode = VisualHint.SmartPropertyGrid.PropertyGrid.ToolTipModes.ToolTipsOnLabels | VisualHint.SmartPropertyGrid.PropertyGrid.ToolTipModes.ToolTipsOnValues;
            this._SmartPropertyGrid.HyperLinkPropertyClicked += new VisualHint.SmartPropertyGrid.PropertyGrid.HyperLinkPropertyClickedEventHandler(this._SmartPropertyGrid_HyperLinkPropertyClicked);
            this._SmartPropertyGrid.MouseEnter += new System.EventHandler(this._SmartPropertyGrid_MouseEnter);
            // 
            // _AddInspectionButton
            // 
            this._AddInspectionButton.AutoSize = true;
            this._AddInspectionButton.Location = new System.Drawing.Point(0, 0);
            this._AddInspectionButton.Margin = new System.Windows.Forms.Padding(0);
            this._AddInspectionButton.Name = "_AddInspectionButton";
            this._AddInspectionButton.Size = new System.Drawing.Size(115, 26);
            this._AddInspectionButton.TabIndex = 0;
            this._AddInspectionButton.Text = "Add Inspection";
            this._AddInspectionButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this._AddInspectionButton.UseVisualStyleBackColor = true;
            this._AddInspectionButton.Click += new System.EventHandler(this._AddInspectionButton_Click);
            // 
            // _LookupsContextMenuStrip
            // 
            this._LookupsContextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this._TestTypeToolStripMenuItem});
            this._LookupsContextMenuStrip.Name = "_LookupsContextMenuStrip";
            this._LookupsContextMenuStrip.Size = new System.Drawing.Size(181, 26);
            // 
            // _TestTypeToolStripMenuItem
            // 
            this._TestTypeToolStripMenuItem.Name = "_TestTypeToolStripMenuItem";
            this._TestTypeToolStripMenuItem.Size = new System.Drawing.Size(180, 22);
            this._TestTypeToolStripMenuItem.Text = "Add/Edit Test Type...";
            this._TestTypeToolStripMenuItem.Click += new System.EventHandler(this._TestTypeToolStripMenuItem_Click);
            // 
            // InspectionForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(337, 444);
            this.CloseButton = false;
            this.CloseButtonVisible = false;
            this.Controls.Add(this._TableLayoutPanel);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "InspectionForm";
            this.Text = "Inspections";
            this.Load += new System.EventHandler(this.InspectionForm_Load);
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
