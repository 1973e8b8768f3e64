namespace VELVATEC.Roadsoft.Road
{
    partial class ESLSettingsForm
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ESLSettingsForm));
            this._TableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this._SmartPropertyGrid = new VisualHint.SmartPropertyGrid.PropertyGrid();
            this._DataGrid = new System.Windows.Forms.DataGridView();
            this._FlowLayoutPanel = new System.Windows.Forms.FlowLayoutPanel();
            this._CancelButton = new System.Windows.Forms.Button();
            this._RunButton = new System.Windows.Forms.Button();
            this._PopulateButton = new System.Windows.Forms.Button();
            this.lblFr = new System.Windows.Forms.Label();
            this._TableLayoutPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._SmartPropertyGrid)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._DataGrid)).BeginInit();
            this._FlowLayoutPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // _TableLayoutPanel
            // 
            this._TableLayoutPanel.BackColor = System.Drawing.SystemColors.Control;
            this._TableLayoutPanel.ColumnCount = 3;
            this._TableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this._TableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this._TableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this._TableLayoutPanel.Controls.Add(this.lblFr, 0, 1);
            this._TableLayoutPanel.Controls.Add(this._SmartPropertyGrid, 0, 0);
            this._TableLayoutPanel.Controls.Add(this._DataGrid, 0, 2);
            this._TableLayoutPanel.Controls.Add(this._FlowLayoutPanel, 0, 4);
            this._TableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this._TableLayoutPanel.Location = new System.Drawing.Point(0, 0);
            this._TableLayoutPanel.Margin = new System.Windows.Forms.Padding(3, 5, 3, 5);
            this._TableLayoutPanel.Name = "_TableLayoutPanel";
            this._TableLayoutPanel.RowCount = 5;
            this._TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 300F));
            this._TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 17F));
            this._TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this._TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._TableLayoutPanel.Size = new System.Drawing.Size(732, 719);
            this._TableLayoutPanel.TabIndex = 29;
            // 
            // _SmartPropertyGrid
            // 
            this._SmartPropertyGrid.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this._TableLayoutPanel.SetColumnSpan(this._SmartPropertyGrid, 3);
            this._SmartPropertyGrid.CommentsHeight = 60;
            this._SmartPropertyGrid.DisabledForeColor = System.Drawing.Color.RoyalBlue;
            this._SmartPropertyGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this._SmartPropertyGrid.GridColor = System.Drawing.Color.LightSteelBlue;
            this._SmartPropertyGrid.Location = new System.Drawing.Point(3, 4);
            this._SmartPropertyGrid.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this._SmartPropertyGrid.Name = "_SmartPropertyGrid";
            this._SmartPropertyGrid.NavigationKeyMode = VisualHint.SmartPropertyGrid.PropertyGrid.NavigationKeyModes.ArrowKeys;
            this._SmartPropertyGrid.PropertyLabelBackColor = System.Drawing.Color.WhiteSmoke;
            this._SmartPropertyGrid.PropertyValueBackColor = System.Drawing.SystemColors.Window;
            this._SmartPropertyGrid.ReadOnlyForeColor = System.Drawing.SystemColors.GradientActiveCaption;
            this._SmartPropertyGrid.SelectedNotFocusedBackColor = System.Drawing.Color.LightSteelBlue;
            this._SmartPropertyGrid.Size = new System.Drawing.Size(726, 292);
            this._SmartPropertyGrid.TabIndex = 51;
            this._SmartPropertyGrid.TabKeyNavigationMode = VisualHint.SmartPropertyGrid.PropertyGrid.TabKeyNavigationModes.Cycle;
            this._SmartPropertyGrid.Text = "propertyGrid1";
            this._SmartPropertyGrid.ToolTipMode = VisualHint.SmartPropertyGrid.PropertyGrid.ToolTipModes.ToolTipsOnValuesAndLabels;
            // 
            // _DataGrid
            // 
            this._DataGrid.AllowUserToAddRows = false;
            this._DataGrid.AllowUserToDeleteRows = false;
            this._DataGrid.AllowUserToResizeColumns = false;
            this._DataGrid.AllowUserToResizeRows = false;
            this._DataGrid.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.AllCells;
            this._DataGrid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this._TableLayoutPanel.SetColumnSpan(this._DataGrid, 3);
            this._DataGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this._DataGrid.Location = new System.Drawing.Point(3, 321);
            this._DataGrid.Margin = new System.Windows.Forms.Padding(3, 4, 3, 0);
            this._DataGrid.MultiSelect = false;
            this._DataGrid.Name = "_DataGrid";
            this._DataGrid.ReadOnly = true;
            this._DataGrid.RowHeadersVisible = false;
            this._DataGrid.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this._DataGrid.Size = new System.Drawing.Size(726, 349);
            this._DataGrid.TabIndex = 30;
            this._DataGrid.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this._DataGrid_CellContentClick);
            // 
            // _FlowLayoutPanel
            // 
            this._FlowLayoutPanel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this._FlowLayoutPanel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._TableLayoutPanel.SetColumnSpan(this._FlowLayoutPanel, 3);
            this._FlowLayoutPanel.Controls.Add(this._CancelButton);
            this._FlowLayoutPanel.Controls.Add(this._RunButton);
            this._FlowLayoutPanel.Controls.Add(this._PopulateButton);
            this._FlowLayoutPanel.FlowDirection = System.Windows.Forms.FlowDirection.RightToLeft;
            this._FlowLayoutPanel.Location = new System.Drawing.Point(259, 671);
            this._FlowLayoutPanel.Margin = new System.Windows.Forms.Padding(1);
            this._FlowLayoutPanel.Name = "_FlowLayoutPanel";
            this._FlowLayoutPanel.Size = new System.Drawing.Size(472, 47);
            this._FlowLayoutPanel.TabIndex = 29;
            this._FlowLayoutPanel.WrapContents = false;
            // 
            // _CancelButton
            // 
            this._CancelButton.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this._CancelButton.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._CancelButton.Image = global::VELVATEC.Roadsoft.Road.Properties.Resources.delete;
            this._CancelButton.Location = new System.Drawing.Point(403, 1);
            this._CancelButton.Margin = new System.Windows.Forms.Padding(1);
            this._CancelButton.Name = "_CancelButton";
            this._CancelButton.Size = new System.Drawing.Size(68, 45);
            this._CancelButton.TabIndex = 32;
            this._CancelButton.Text = "&Close";
            this._CancelButton.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this._CancelButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this._CancelButton.UseVisualStyleBackColor = true;
            this._CancelButton.Click += new System.EventHandler(this._CancelButton_Click);
            // 
            // _RunButton
            // 
            this._RunButton.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this._RunButton.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._RunButton.Image = ((System.Drawing.Image)(resources.GetObject("_RunButton.Image")));
            this._RunButton.Location = new System.Drawing.Point(289, 1);
            this._RunButton.Margin = new System.Windows.Forms.Padding(1);
            this._RunButton.Name = "_RunButton";
            this._RunButton.Size = new System.Drawing.Size(112, 45);
            this._RunButton.TabIndex = 37;
            this._RunButton.Text = "&Run Analysis";
            this._RunButton.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this._RunButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this._RunButton.UseVisualStyleBackColor = true;
            this._RunButton.Click += new System.EventHandler(this._RunButton_Click);
            // 
            // _PopulateButton
            // 
            this._PopulateButton.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this._PopulateButton.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._PopulateButton.Image = global::VELVATEC.Roadsoft.Road.Properties.Resources.PrintPreviewHS;
            this._PopulateButton.Location = new System.Drawing.Point(108, 1);
            this._PopulateButton.Margin = new System.Windows.Forms.Padding(1);
            this._PopulateButton.Name = "_PopulateButton";
            this._PopulateButton.Size = new System.Drawing.Size(179, 45);
            this._PopulateButton.TabIndex = 37;
            this._PopulateButton.Text = "&Populate Candidates";
            this._PopulateButton.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this._PopulateButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this._PopulateButton.UseVisualStyleBackColor = true;
            this._PopulateButton.Click += new System.EventHandler(this._PopulateButton_Click);
            // 
            // lblFr
            // 
            this.lblFr.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lblFr.AutoSize = true;
            this.lblFr.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblFr.Location = new System.Drawing.Point(0, 304);
            this.lblFr.Margin = new System.Windows.Forms.Padding(0);
            this.lblFr.Name = "lblFr";
            this.lblFr.Size = new System.Drawing.Size(142, 13);
            this.lblFr.TabIndex = 52;
            this.lblFr.Text = "Treatments For Analysis";
            this.lblFr.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            // 
            // ESLSettingsForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 17F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(732, 719);
            this.Controls.Add(this._TableLayoutPanel);
            this.Font = new System.Drawing.Font("Segoe UI", 10F);
            this.Icon = global::VELVATEC.Roadsoft.Road.Properties.Resources.curveI;
            this.Margin = new System.Windows.Forms.Padding(3, 5, 3, 5);
            this.Name = "ESLSettingsForm";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Extended Service Life (ESL) Settings";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this._ESLDisplayFormClosing_Event);
            this.Shown += new System.EventHandler(this.Form_Shown);
            this._TableLayoutPanel.ResumeLayout(false);
            this._TableLayoutPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._SmartPropertyGrid)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._DataGrid)).EndInit();
            this._FlowLayoutPanel.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.TableLayoutPanel _TableLayoutPanel;
        private System.Windows.Forms.FlowLayoutPanel _FlowLayoutPanel;
        private System.Windows.Forms.Button _CancelButton;
        private System.Windows.Forms.Button _RunButton;
        private System.Windows.Forms.Button _PopulateButton;
        private System.Windows.Forms.DataGridView _DataGrid;
        private VisualHint.SmartPropertyGrid.PropertyGrid _SmartPropertyGrid;
        private System.Windows.Forms.Label lblFr;
    }
}
