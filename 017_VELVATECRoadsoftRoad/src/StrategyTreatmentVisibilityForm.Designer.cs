namespace VELVATEC.Roadsoft.Road
{
    partial class StrategyTreatmentVisibilityForm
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(StrategyTreatmentVisibilityForm));
            this._TableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this._SmartPropertyGrid = new VisualHint.SmartPropertyGrid.PropertyGrid();
            this._SmartPropertyGrid_ContextMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this._SelectAllToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._DeselectAllToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._Cancel = new System.Windows.Forms.Button();
            this._Save = new System.Windows.Forms.Button();
            this._TableLayoutPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._SmartPropertyGrid)).BeginInit();
            this._SmartPropertyGrid_ContextMenu.SuspendLayout();
            this.SuspendLayout();
            // 
            // _TableLayoutPanel
            // 
            this._TableLayoutPanel.ColumnCount = 2;
            this._TableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this._TableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this._TableLayoutPanel.Controls.Add(this._SmartPropertyGrid, 0, 0);
            this._TableLayoutPanel.Controls.Add(this._Cancel, 1, 1);
            this._TableLayoutPanel.Controls.Add(this._Save, 0, 1);
            this._TableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this._TableLayoutPanel.Location = new System.Drawing.Point(0, 0);
            this._TableLayoutPanel.Margin = new System.Windows.Forms.Padding(8, 7, 8, 7);
            this._TableLayoutPanel.Name = "_TableLayoutPanel";
            this._TableLayoutPanel.RowCount = 2;
            this._TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this._TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._TableLayoutPanel.Size = new System.Drawing.Size(1389, 1452);
            this._TableLayoutPanel.TabIndex = 11;
            // 
            // _SmartPropertyGrid
            // 
            this._SmartPropertyGrid.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this._TableLayoutPanel.SetColumnSpan(this._SmartPropertyGrid, 2);
            this._SmartPropertyGrid.CommentsHeight = 70;
            this._SmartPropertyGrid.ContextMenuStrip = this._SmartPropertyGrid_ContextMenu;
            this._SmartPropertyGrid.DisabledForeColor = System.Drawing.Color.RoyalBlue;
            this._SmartPropertyGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this._SmartPropertyGrid.GridColor = System.Drawing.Color.LightSteelBlue;
            this._SmartPropertyGrid.Location = new System.Drawing.Point(8, 7);
            this._SmartPropertyGrid.Margin = new System.Windows.Forms.Padding(8, 7, 8, 7);
            this._SmartPropertyGrid.Name = "_SmartPropertyGrid";
            this._SmartPropertyGrid.NavigationKeyMode = VisualHint.SmartPropertyGrid.PropertyGrid.NavigationKeyModes.Tab;
            this._SmartPropertyGrid.PropertyLabelBackColor = System.Drawing.Color.WhiteSmoke;
            this._SmartPropertyGrid.PropertyValueBackColor = System.Drawing.SystemColors.Window;
            this._SmartPropertyGrid.SelectedNotFocusedBackColor = System.Drawing.Color.LightSteelBlue;
            this._SmartPropertyGrid.Size = new System.Drawing.Size(1373, 1360);
            this._SmartPropertyGrid.TabIndex = 4;
            this._SmartPropertyGrid.TabKeyNavigationMode = VisualHint.SmartPropertyGrid.PropertyGrid.TabKeyNavigationModes.NextProperty;
            this._SmartPropertyGrid.Text = "propertyGrid1";
            // 
            // _SmartPropertyGrid_ContextMenu
            // 
            this._SmartPropertyGrid_ContextMenu.ImageScalingSize = new System.Drawing.Size(40, 40);
            this._SmartPropertyGrid_ContextMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this._SelectAllToolStripMenuItem,
            this._DeselectAllToolStripMenuItem});
            this._SmartPropertyGrid_ContextMenu.Name = "_SmartPropertyGrid_ContextMenu";
            this._SmartPropertyGrid_ContextMenu.Size = new System.Drawing.Size(211, 100);
            // 
            // _SelectAllToolStripMenuItem
            // 
            this._SelectAllToolStripMenuItem.Name = "_SelectAllToolStripMenuItem";
            this._SelectAllToolStripMenuItem.Size = new System.Drawing.Size(210, 48);
            this._SelectAllToolStripMenuItem.Text = "Show All";
            this._SelectAllToolStripMenuItem.Click += new System.EventHandler(this.SelectAllToolStripMenuItem_Click);
            // 
            // _DeselectAllToolStripMenuItem
            // 
            this._DeselectAllToolStripMenuItem.Name = "_DeselectAllToolStripMenuItem";
            this._DeselectAllToolStripMenuItem.Size = new System.Drawing.Size(210, 48);
            this._DeselectAllToolStripMenuItem.Text = "Hide All";
            this._DeselectAllToolStripMenuItem.Click += new System.EventHandler(this.DeselectAllToolStripMenuItem_Click);
            // 
            // _Cancel
            // 
            this._Cancel.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this._Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this._Cancel.Location = new System.Drawing.Point(1181, 1381);
            this._Cancel.Margin = new System.Windows.Forms.Padding(8, 7, 8, 7);
            this._Cancel.Name = "_Cancel";
            this._Cancel.Size = new System.Drawing.Size(200, 64);
            this._Cancel.TabIndex = 7;
            this._Cancel.Text = "Cancel";
            this._Cancel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this._Cancel.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this._Cancel.UseVisualStyleBackColor = true;
            this._Cancel.Click += new System.EventHandler(this._Cancel_Click);
            // 
            // _Save
            // 
            this._Save.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this._Save.Location = new System.Drawing.Point(965, 1381);
            this._Save.Margin = new System.Windows.Forms.Padding(8, 7, 8, 7);
            this._Save.Name = "_Save";
            this._Save.Size = new System.Drawing.Size(200, 64);
            this._Save.TabIndex = 8;
            this._Save.Text = "Save";
            this._Save.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this._Save.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this._Save.UseVisualStyleBackColor = true;
            this._Save.Click += new System.EventHandler(this._Save_Click);
            // 
            // StrategyTreatmentVisibilityForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(16F, 31F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1389, 1452);
            this.Controls.Add(this._TableLayoutPanel);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Margin = new System.Windows.Forms.Padding(8, 7, 8, 7);
            this.MinimizeBox = false;
            this.Name = "StrategyTreatmentVisibilityForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Treatment Visibility";
            this.ResizeEnd += new System.EventHandler(this.StrategyTreatmentVisibilityForm_ResizeEnd);
            this._TableLayoutPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this._SmartPropertyGrid)).EndInit();
            this._SmartPropertyGrid_ContextMenu.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.TableLayoutPanel _TableLayoutPanel;
        private VisualHint.SmartPropertyGrid.PropertyGrid _SmartPropertyGrid;
        private System.Windows.Forms.Button _Cancel;
        private System.Windows.Forms.Button _Save;
        private System.Windows.Forms.ContextMenuStrip _SmartPropertyGrid_ContextMenu;
        private System.Windows.Forms.ToolStripMenuItem _SelectAllToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem _DeselectAllToolStripMenuItem;
    }
}
