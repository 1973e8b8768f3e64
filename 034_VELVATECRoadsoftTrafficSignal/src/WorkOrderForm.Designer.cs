namespace VELVATEC.Roadsoft.TrafficSignal
{
    partial class WorkOrderForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();

                if (_TrafficSignalDataManager != null)
                {
                    _TrafficSignalDataManager.TrafficSignalSelectionChanged -= new TrafficSignalDataManager.CurrentTrafficSignalChangedEventHandler(_TrafficSignalDataManager_TrafficSignalSelectionChanged);
                }

                base.Dispose(disposing);
            }
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(WorkOrderForm));
            this._TableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this._SmartPropertyGrid = new VisualHint.SmartPropertyGrid.PropertyGrid();
            this._AddWorkOrderButton = new System.Windows.Forms.Button();
            this._EditLookupsButton = new System.Windows.Forms.Button();
            this._LookupsContextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this._ActivityToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._TableLayoutPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._SmartPropertyGrid)).BeginInit();
            this._LookupsContextMenuStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // _TableLayoutPanel
            // 
            this._TableLayoutPanel.AutoSize = true;
            this._TableLayoutPanel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._TableLayoutPanel.ColumnCount = 3;
            this._TableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this._TableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this._TableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this._TableLayoutPanel.Controls.Add(this._SmartPropertyGrid, 0, 1);
            this._TableLayoutPanel.Controls.Add(this._AddWorkOrderButton, 0, 0);
            this._TableLayoutPanel.Controls.Add(this._EditLookupsButton, 2, 0);
            this._TableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this._TableLayoutPanel.Location = new System.Drawing.Point(0, 0);
            this._TableLayoutPanel.Margin = new System.Windows.Forms.Padding(0);
            this._TableLayoutPanel.Name = "_TableLayoutPanel";
            this._TableLayoutPanel.RowCount = 2;
            this._TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this._TableLayoutPanel.Size = new System.Drawing.Size(268, 490);
            this._TableLayoutPanel.TabIndex = 7;
            // 
            // _SmartPropertyGrid
            // 
            this._SmartPropertyGrid.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this._TableLayoutPanel.SetColumnSpan(this._SmartPropertyGrid, 3);
            this._SmartPropertyGrid.CommentsHeight = 35;
            this._SmartPropertyGrid.DisabledForeColor = System.Drawing.Color.RoyalBlue;
            this._SmartPropertyGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this._SmartPropertyGrid.GridColor = System.Drawing.Color.LightSteelBlue;
            this._SmartPropertyGrid.LabelColumnWidthRatio = 0.33D;
            this._SmartPropertyGrid.Location = new System.Drawing.Point(3, 30);
            this._SmartPropertyGrid.Name = "_SmartPropertyGrid";
            this._SmartPropertyGrid.PropertyLabelBackColor = System.Drawing.Color.WhiteSmoke;
            this._SmartPropertyGrid.PropertyValueBackColor = System.Drawing.SystemColors.Window;
            this._SmartPropertyGrid.SelectedNotFocusedBackColor = System.Drawing.Color.LightSteelBlue;
            this._SmartPropertyGrid.Size = new System.Drawing.Size(262, 457);
            this._SmartPropertyGrid.TabIndex = 3;
            this._SmartPropertyGrid.ToolTipMode = (VisualHint.SmartPropertyGrid.PropertyGrid.ToolTipModes)3;
            this._SmartPropertyGrid.HyperLinkPropertyClicked += new VisualHint.SmartPropertyGrid.PropertyGrid.HyperLinkPropertyClickedEventHandler(this._SmartPropertyGrid_HyperLinkPropertyClicked);
            this._SmartPropertyGrid.MouseEnter += new System.EventHandler(this._SmartPropertyGrid_MouseEnter);
            // 
            // _AddWorkOrderButton
            // 
            this._AddWorkOrderButton.AutoSize = true;
            this._AddWorkOrderButton.Location = new System.Drawing.Point(0, 0);
            this._AddWorkOrderButton.Margin = new System.Windows.Forms.Padding(0);
            this._AddWorkOrderButton.Name = "_AddWorkOrderButton";
            this._AddWorkOrderButton.Padding = new System.Windows.Forms.Padding(1);
            this._AddWorkOrderButton.Size = new System.Drawing.Size(112, 27);
            this._AddWorkOrderButton.TabIndex = 4;
            this._AddWorkOrderButton.Text = "Add Work Order";
            this._AddWorkOrderButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this._AddWorkOrderButton.UseVisualStyleBackColor = true;
            this._AddWorkOrderButton.Click += new System.EventHandler(this._AddWorkOrderButton_Click);
            // 
            // _EditLookupsButton
            // 
            this._EditLookupsButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this._EditLookupsButton.AutoSize = true;
            this._EditLookupsButton.Location = new System.Drawing.Point(201, 0);
            this._EditLookupsButton.Margin = new System.Windows.Forms.Padding(0);
            this._EditLookupsButton.Name = "_EditLookupsButton";
            this._EditLookupsButton.Padding = new System.Windows.Forms.Padding(1);
            this._EditLookupsButton.Size = new System.Drawing.Size(67, 27);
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
            this._LookupsContextMenuStrip.Name = "_LookupsContextMenuStrip";
            this._LookupsContextMenuStrip.Size = new System.Drawing.Size(174, 26);
            // 
            // _ActivityToolStripMenuItem
            // 
            this._ActivityToolStripMenuItem.Name = "_ActivityToolStripMenuItem";
            this._ActivityToolStripMenuItem.Size = new System.Drawing.Size(173, 22);
            this._ActivityToolStripMenuItem.Text = "Add/Edit Activity...";
            this._ActivityToolStripMenuItem.Click += new System.EventHandler(this._ActivityToolStripMenuItem_Click);
            // 
            // WorkOrderForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(268, 490);
            this.CloseButton = false;
            this.CloseButtonVisible = false;
            this.Controls.Add(this._TableLayoutPanel);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "WorkOrderForm";
            this.Text = "Work Orders";
            this.MouseEnter += new System.EventHandler(this.WorkOrderForm_MouseEnter);
            this._TableLayoutPanel.ResumeLayout(false);
            this._TableLayoutPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._SmartPropertyGrid)).EndInit();
            this._LookupsContextMenuStrip.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.TableLayoutPanel _TableLayoutPanel;
        private VisualHint.SmartPropertyGrid.PropertyGrid _SmartPropertyGrid;
        private System.Windows.Forms.Button _AddWorkOrderButton;
        private System.Windows.Forms.Button _EditLookupsButton;
        private System.Windows.Forms.ContextMenuStrip _LookupsContextMenuStrip;
        private System.Windows.Forms.ToolStripMenuItem _ActivityToolStripMenuItem;
    }
}
