namespace VELVATEC.Roadsoft.Guardrail
{
    partial class PostForm
    {
        private System.ComponentModel.IContainer components = null;

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PostForm));
            this._AddPostButton = new System.Windows.Forms.Button();
            this._SmartPropertyGrid = new VisualHint.SmartPropertyGrid.PropertyGrid();
            this._TableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this._ToolTips = new System.Windows.Forms.ToolTip(this.components);
            this._MtrlContextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this._BeamToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._PostToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._BlockToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._LookupsButton = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this._SmartPropertyGrid)).BeginInit();
            this._TableLayoutPanel.SuspendLayout();
            this._MtrlContextMenuStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // _AddPostButton
            // 
            this._AddPostButton.AutoSize = true;
            this._AddPostButton.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._AddPostButton.Location = new System.Drawing.Point(3, 3);
            this._AddPostButton.Name = "_AddPostButton";
            this._AddPostButton.Padding = new System.Windows.Forms.Padding(3);
            this._AddPostButton.Size = new System.Drawing.Size(88, 30);
            this._AddPostButton.TabIndex = 7;
            this._AddPostButton.Text = "Add Post";
            this._AddPostButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this._AddPostButton.UseVisualStyleBackColor = true;
            this._AddPostButton.Click += new System.EventHandler(this._AddPostButton_Click);
            // 
            // _SmartPropertyGrid
            // 
            this._SmartPropertyGrid.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this._SmartPropertyGrid.CommentsHeight = 70;
            this._SmartPropertyGrid.CommentsVisibility = true;
            this._SmartPropertyGrid.DisabledForeColor = System.Drawing.Color.RoyalBlue;
            this._SmartPropertyGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this._SmartPropertyGrid.GridColor = System.Drawing.Color.LightSteelBlue;
            this._SmartPropertyGrid.Location = new System.Drawing.Point(3, 39);
            this._SmartPropertyGrid.Name = "_SmartPropertyGrid";
            this._SmartPropertyGrid.NavigationKeyMode = (VisualHint.SmartPropertyGrid.PropertyGrid.NavigationKeyModes)1;
            this._SmartPropertyGrid.PropertyLabelBackColor = System.Drawing.SystemColors.Window;
            this._SmartPropertyGrid.PropertyValueBackColor = System.Drawing.SystemColors.Window;
            this._SmartPropertyGrid.SelectedNotFocusedBackColor = System.Drawing.Color.LightSteelBlue;
            this._SmartPropertyGrid.Size = new System.Drawing.Size(331, 401);
            this._SmartPropertyGrid.TabIndex = 6;
            this._SmartPropertyGrid.TabKeyNavigationMode = (VisualHint.SmartPropertyGrid.PropertyGrid.TabKeyNavigationModes)2;
            this._SmartPropertyGrid.Text = "propertyGrid1";
            this._SmartPropertyGrid.ToolTipMode = (VisualHint.SmartPropertyGrid.PropertyGrid.ToolTipModes)3;
            this._SmartPropertyGrid.HyperLinkPropertyClicked += new VisualHint.SmartPropertyGrid.PropertyGrid.HyperLinkPropertyClickedEventHandler(this._SmartPropertyGrid_HyperLinkPropertyClicked);
            this._SmartPropertyGrid.MouseEnter += new System.EventHandler(this._SmartPropertyGrid_MouseEnter);
            // 
            // _TableLayoutPanel
            // 
            this._TableLayoutPanel.ColumnCount = 1;
            this._TableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this._TableLayoutPanel.Controls.Add(this._AddPostButton, 0, 0);
            this._TableLayoutPanel.Controls.Add(this._SmartPropertyGrid, 0, 1);
            this._TableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this._TableLayoutPanel.Location = new System.Drawing.Point(0, 0);
            this._TableLayoutPanel.Name = "_TableLayoutPanel";
            this._TableLayoutPanel.RowCount = 2;
            this._TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this._TableLayoutPanel.Size = new System.Drawing.Size(337, 443);
            this._TableLayoutPanel.TabIndex = 9;
            // 
            // _MtrlContextMenuStrip
            // 
            this._MtrlContextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this._BeamToolStripMenuItem,
            this._PostToolStripMenuItem,
            this._BlockToolStripMenuItem});
            this._MtrlContextMenuStrip.Name = "_MtrlContextMenuStrip";
            this._MtrlContextMenuStrip.Size = new System.Drawing.Size(178, 70);
            this._MtrlContextMenuStrip.Click += new System.EventHandler(this._MtrlContextMenuStrip_Click);
            // 
            // _BeamToolStripMenuItem
            // 
            this._BeamToolStripMenuItem.Name = "_BeamToolStripMenuItem";
            this._BeamToolStripMenuItem.Size = new System.Drawing.Size(177, 22);
            this._BeamToolStripMenuItem.Text = "Beam Material Type";
            this._BeamToolStripMenuItem.Click += new System.EventHandler(this._BeamToolStripMenuItem_Click);
            // 
            // _PostToolStripMenuItem
            // 
            this._PostToolStripMenuItem.Name = "_PostToolStripMenuItem";
            this._PostToolStripMenuItem.Size = new System.Drawing.Size(177, 22);
            this._PostToolStripMenuItem.Text = "Post Material Type";
            this._PostToolStripMenuItem.Click += new System.EventHandler(this._PostToolStripMenuItem_Click);
            // 
            // _BlockToolStripMenuItem
            // 
            this._BlockToolStripMenuItem.Name = "_BlockToolStripMenuItem";
            this._BlockToolStripMenuItem.Size = new System.Drawing.Size(177, 22);
            this._BlockToolStripMenuItem.Text = "Block Material Type";
            this._BlockToolStripMenuItem.Click += new System.EventHandler(this._BlockToolStripMenuItem_Click);
            // 
            // _LookupsButton
            // 
            this._LookupsButton.AutoSize = true;
            this._LookupsButton.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._LookupsButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this._LookupsButton.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this._LookupsButton.Location = new System.Drawing.Point(256, 3);
            this._LookupsButton.Name = "_LookupsButton";
            this._LookupsButton.Size = new System.Drawing.Size(70, 30);
            this._LookupsButton.TabIndex = 11;
            this._LookupsButton.Text = "Lookups";
            this._LookupsButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this._LookupsButton.UseVisualStyleBackColor = true;
            this._LookupsButton.Click += new System.EventHandler(this._LookupsButton_Click);
            // 
            // PostForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(337, 443);
            this.CloseButton = false;
            this.CloseButtonVisible = false;
            this.Controls.Add(this._LookupsButton);
            this.Controls.Add(this._TableLayoutPanel);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "PostForm";
            this.TabText = "Posts";
            this.Text = "Post";
            this.Load += new System.EventHandler(this.PostForm_Load);
            ((System.ComponentModel.ISupportInitialize)(this._SmartPropertyGrid)).EndInit();
            this._TableLayoutPanel.ResumeLayout(false);
            this._MtrlContextMenuStrip.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Button _AddPostButton;
        private VisualHint.SmartPropertyGrid.PropertyGrid _SmartPropertyGrid;
        private System.Windows.Forms.TableLayoutPanel _TableLayoutPanel;
        private System.Windows.Forms.ToolTip _ToolTips;
        private System.Windows.Forms.ContextMenuStrip _MtrlContextMenuStrip;
        private System.Windows.Forms.ToolStripMenuItem _BeamToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem _PostToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem _BlockToolStripMenuItem;
        private System.Windows.Forms.Button _LookupsButton;
    }
}
