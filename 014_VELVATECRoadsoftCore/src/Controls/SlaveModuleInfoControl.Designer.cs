namespace VELVATEC.Roadsoft.Core.Controls {
    partial class SlaveModuleInfoControl {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support.
        /// </summary>
        private void InitializeComponent() {
            this._RootTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this._DetailsPropertyGrid = new VisualHint.SmartPropertyGrid.PropertyGrid();
            this._SlaveModulesListBox = new System.Windows.Forms.CheckedListBox();
            this._CRUDToolstrip = new System.Windows.Forms.ToolStrip();
            this._AddToolStripButton = new System.Windows.Forms.ToolStripButton();
            this._DeleteToolStripButton = new System.Windows.Forms.ToolStripButton();
            this._RenameToolStripButton = new System.Windows.Forms.ToolStripButton();
            this._RootTableLayoutPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._DetailsPropertyGrid)).BeginInit();
            this._CRUDToolstrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // _RootTableLayoutPanel
            // 
            this._RootTableLayoutPanel.AutoSize = true;
            this._RootTableLayoutPanel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._RootTableLayoutPanel.ColumnCount = 2;
            this._RootTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this._RootTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this._RootTableLayoutPanel.Controls.Add(this._DetailsPropertyGrid, 1, 1);
            this._RootTableLayoutPanel.Controls.Add(this._SlaveModulesListBox, 0, 1);
            this._RootTableLayoutPanel.Controls.Add(this._CRUDToolstrip, 0, 0);
            this._RootTableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this._RootTableLayoutPanel.Location = new System.Drawing.Point(0, 0);
            this._RootTableLayoutPanel.Name = "_RootTableLayoutPanel";
            this._RootTableLayoutPanel.RowCount = 2;
            this._RootTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._RootTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this._RootTableLayoutPanel.Size = new System.Drawing.Size(344, 309);
            this._RootTableLayoutPanel.TabIndex = 0;
            // 
            // _DetailsPropertyGrid
            // 
            this._DetailsPropertyGrid.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this._DetailsPropertyGrid.CommentsHeight = 35;
            this._DetailsPropertyGrid.CommentsVisibility = true;
            this._DetailsPropertyGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this._DetailsPropertyGrid.Location = new System.Drawing.Point(178, 28);
            this._DetailsPropertyGrid.MinimumSize = new System.Drawing.Size(150, 150);
            this._DetailsPropertyGrid.Name = "_DetailsPropertyGrid";
            this._DetailsPropertyGrid.NeedsControlKeyForHyperlinks = true;
            this._DetailsPropertyGrid.Size = new System.Drawing.Size(163, 278);
            this._DetailsPropertyGrid.TabIndex = 1;
            this._DetailsPropertyGrid.ToolbarVisibility = true;
            // 
            // _SlaveModulesListBox
            // 
            this._SlaveModulesListBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this._SlaveModulesListBox.FormattingEnabled = true;
            this._SlaveModulesListBox.Location = new System.Drawing.Point(3, 28);
            this._SlaveModulesListBox.Name = "_SlaveModulesListBox";
            this._SlaveModulesListBox.Size = new System.Drawing.Size(169, 278);
            this._SlaveModulesListBox.TabIndex = 0;
            this._SlaveModulesListBox.SelectedIndexChanged += new System.EventHandler(this._SlaveModulesListBox_SelectedIndexChanged);
            this._SlaveModulesListBox.CheckOnClick = true;
            // 
            // _CRUDToolstrip
            // 
            this._CRUDToolstrip.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this._RootTableLayoutPanel.SetColumnSpan(this._CRUDToolstrip, 2);
            this._CRUDToolstrip.Dock = System.Windows.Forms.DockStyle.None;
            this._CRUDToolstrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this._AddToolStripButton,
            this._DeleteToolStripButton,
            this._RenameToolStripButton});
            this._CRUDToolstrip.Location = new System.Drawing.Point(0, 0);
            this._CRUDToolstrip.Name = "_CRUDToolstrip";
            this._CRUDToolstrip.Size = new System.Drawing.Size(344, 25);
            this._CRUDToolstrip.TabIndex = 0;
            this._CRUDToolstrip.Text = "toolStrip1";
            // 
            // _AddToolStripButton
            // 
            this._AddToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this._AddToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this._AddToolStripButton.Name = "_AddToolStripButton";
            this._AddToolStripButton.Size = new System.Drawing.Size(23, 22);
            this._AddToolStripButton.Text = "toolStripButton1";
            this._AddToolStripButton.ToolTipText = "Add New Module...";
            this._AddToolStripButton.Click += new System.EventHandler(this._AddToolStripButton_Click);
            // 
            // _DeleteToolStripButton
            // 
            this._DeleteToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this._DeleteToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this._DeleteToolStripButton.Name = "_DeleteToolStripButton";
            this._DeleteToolStripButton.Size = new System.Drawing.Size(23, 22);
            this._DeleteToolStripButton.Text = "toolStripButton2";
            this._DeleteToolStripButton.ToolTipText = "Delete Selected Module...";
            this._DeleteToolStripButton.Click += new System.EventHandler(this._DeleteToolStripButton_Click);
            // 
            // _RenameToolStripButton
            // 
            this._RenameToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this._RenameToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this._RenameToolStripButton.Name = "_RenameToolStripButton";
            this._RenameToolStripButton.Size = new System.Drawing.Size(23, 22);
            this._RenameToolStripButton.Text = "toolStripButton3";
            this._RenameToolStripButton.ToolTipText = "Rename Selected Module...";
            this._RenameToolStripButton.Click += new System.EventHandler(this._RenameToolStripButton_Click);
            // 
            // SlaveModuleInfoControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.Controls.Add(this._RootTableLayoutPanel);
            this.Name = "SlaveModuleInfoControl";
            this.Size = new System.Drawing.Size(344, 309);
            this._RootTableLayoutPanel.ResumeLayout(false);
            this._RootTableLayoutPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._DetailsPropertyGrid)).EndInit();
            this._CRUDToolstrip.ResumeLayout(false);
            this._CRUDToolstrip.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.TableLayoutPanel _RootTableLayoutPanel;
        private VisualHint.SmartPropertyGrid.PropertyGrid _DetailsPropertyGrid;
        private System.Windows.Forms.CheckedListBox _SlaveModulesListBox;
        private System.Windows.Forms.ToolStrip _CRUDToolstrip;
        private System.Windows.Forms.ToolStripButton _AddToolStripButton;
        private System.Windows.Forms.ToolStripButton _DeleteToolStripButton;
        private System.Windows.Forms.ToolStripButton _RenameToolStripButton;
    }
}
