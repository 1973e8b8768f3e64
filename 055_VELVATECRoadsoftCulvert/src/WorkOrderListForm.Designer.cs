namespace VELVATEC.Roadsoft.Culvert
{
    partial class WorkOrderListForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(WorkOrderListForm));
            this._AddWorkOrderButton = new System.Windows.Forms.Button();
            this._SmartPropertyGrid = new VisualHint.SmartPropertyGrid.PropertyGrid();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this._EditLookupsButton = new System.Windows.Forms.Button();
            this._LookupsContextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this._ActivityToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            ((System.ComponentModel.ISupportInitialize)(this._SmartPropertyGrid)).BeginInit();
            this.tableLayoutPanel1.SuspendLayout();
            this._LookupsContextMenuStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // _AddWorkOrderButton
            // 
            this._AddWorkOrderButton.AutoSize = true;
            this._AddWorkOrderButton.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._AddWorkOrderButton.Location = new System.Drawing.Point(0, 0);
            this._AddWorkOrderButton.Margin = new System.Windows.Forms.Padding(0);
            this._AddWorkOrderButton.Name = "_AddWorkOrderButton";
            this._AddWorkOrderButton.Size = new System.Drawing.Size(110, 23);
            this._AddWorkOrderButton.TabIndex = 4;
            this._AddWorkOrderButton.Text = "Add Work Order";
            this._AddWorkOrderButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this._AddWorkOrderButton.UseVisualStyleBackColor = true;
            this._AddWorkOrderButton.Click += new System.EventHandler(this._AddWorkOrderButton_Click);
            // 
            // _SmartPropertyGrid
            // 
            this._SmartPropertyGrid.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.tableLayoutPanel1.SetColumnSpan(this._SmartPropertyGrid, 3);
            this._SmartPropertyGrid.CommentsHeight = 35;
            this._SmartPropertyGrid.DisabledForeColor = System.Drawing.Color.RoyalBlue;
            this._SmartPropertyGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this._SmartPropertyGrid.GridColor = System.Drawing.Color.LightSteelBlue;
            this._SmartPropertyGrid.LabelColumnWidthRatio = 0.33;
            this._SmartPropertyGrid.Location = new System.Drawing.Point(3, 26);
            this._SmartPropertyGrid.Name = "_SmartPropertyGrid";
            this._SmartPropertyGrid.PropertyLabelBackColor = System.Drawing.Color.WhiteSmoke;
            this._SmartPropertyGrid.PropertyValueBackColor = System.Drawing.SystemColors.Window;
            this._SmartPropertyGrid.SelectedNotFocusedBackColor = System.Drawing.Color.LightSteelBlue;
            this._SmartPropertyGrid.Size = new System.Drawing.Size(303, 497);
            this._SmartPropertyGrid.TabIndex = 3;
            this._SmartPropertyGrid.Text = "smartPropertyGrid1";
            this._SmartPropertyGrid.ToolTipMode = ((VisualHint.SmartPropertyGrid.PropertyGrid.ToolTipModes)((VisualHint.SmartPropertyGrid.PropertyGrid.ToolTipModes.ToolTipsOnLabels | VisualHint.SmartPropertyGrid.PropertyGrid.ToolTipModes.ToolTipsOnValues)));
            this._SmartPropertyGrid.HyperLinkPropertyClicked += new VisualHint.SmartPropertyGrid.PropertyGrid.HyperLinkPropertyClickedEventHandler(this._SmartPropertyGrid_HyperLinkPropertyClicked);
            this._SmartPropertyGrid.MouseEnter += new System.EventHandler(this._SmartPropertyGrid_MouseEnter);
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.AutoSize = true;
            this.tableLayoutPanel1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.tableLayoutPanel1.ColumnCount = 3;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel1.Controls.Add(this._EditLookupsButton, 2, 0);
            this.tableLayoutPanel1.Controls.Add(this._AddWorkOrderButton, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this._SmartPropertyGrid, 0, 1);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Margin = new System.Windows.Forms.Padding(0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 2;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.Size = new System.Drawing.Size(309, 526);
            this.tableLayoutPanel1.TabIndex = 5;
            // 
            // _EditLookupsButton
            // 
            this._EditLookupsButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this._EditLookupsButton.AutoSize = true;
            this._EditLookupsButton.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._EditLookupsButton.Location = new System.Drawing.Point(244, 0);
            this._EditLookupsButton.Margin = new System.Windows.Forms.Padding(0);
            this._EditLookupsButton.Name = "_EditLookupsButton";
            this._EditLookupsButton.Size = new System.Drawing.Size(65, 23);
            this._EditLookupsButton.TabIndex = 5;
            this._EditLookupsButton.Text = "Lookups";
            this._EditLookupsButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this._EditLookupsButton.UseVisualStyleBackColor = true;
            this._EditLookupsButton.Click += new System.EventHandler(this._EditLookupsButton_Click);
            // 
            // _LookupsContextMenuStrip
            // 
            this._LookupsContextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this._ActivityToolStripMenuItem});
            this._LookupsContextMenuStrip.Name = "_LookupContextMenuStrip";
            this._LookupsContextMenuStrip.Size = new System.Drawing.Size(174, 26);
            // 
            // _ActivityToolStripMenuItem
            // 
            this._ActivityToolStripMenuItem.Name = "_ActivityToolStripMenuItem";
            this._ActivityToolStripMenuItem.Size = new System.Drawing.Size(173, 22);
            this._ActivityToolStripMenuItem.Text = "Add/Edit Activity...";
            this._ActivityToolStripMenuItem.Click += new System.EventHandler(this._ActivityToolStripMenuItem_Click);
            // 
            // WorkOrderListForm
            // 
            this.AutoHidePortion = 0.999999999D;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(309, 526);
            this.CloseButton = false;
            this.CloseButtonVisible = false;
            this.Controls.Add(this.tableLayoutPanel1);
            this.DoubleBuffered = true;
            this.Icon = global::VELVATEC.Roadsoft.Culvert.Properties.Resources.workorder_icon;
            this.Name = "WorkOrderListForm";
            this.TabText = "Work Orders";
            this.Text = "Work Orders";
            this.MouseEnter += new System.EventHandler(this.WorkOrderListForm_MouseEnter);
            ((System.ComponentModel.ISupportInitialize)(this._SmartPropertyGrid)).EndInit();
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this._LookupsContextMenuStrip.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Button _AddWorkOrderButton;
        private VisualHint.SmartPropertyGrid.PropertyGrid _SmartPropertyGrid;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.Button _EditLookupsButton;
        private System.Windows.Forms.ContextMenuStrip _LookupsContextMenuStrip;
        private System.Windows.Forms.ToolStripMenuItem _ActivityToolStripMenuItem;
    }
}
