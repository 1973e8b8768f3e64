namespace VELVATEC.Roadsoft.Road
{
    partial class ProjectAddEditForm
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
            this._DockPanel = new WeifenLuo.WinFormsUI.Docking.DockPanel();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ProjectAddEditForm));
            this._BaseTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this._FieldsTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this._SmartPropertyGrid = new VisualHint.SmartPropertyGrid.PropertyGrid();
            this._CancelButton = new System.Windows.Forms.Button();
            this._SaveButton = new System.Windows.Forms.Button();
            this._DocumentsButton = new System.Windows.Forms.Button();
            this._EstimatedCostsContextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this._FromLaneAndDefaultsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.dToolStripMenuItem = new System.Windows.Forms.ToolStripSeparator();
            this._FromActualWidthNoShoulderToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._FromActualWidthAndDefaultShoulderToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._SegsFilteredLabel = new System.Windows.Forms.Label();
            this._BaseTableLayoutPanel.SuspendLayout();
            this._FieldsTableLayoutPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._SmartPropertyGrid)).BeginInit();
            this._EstimatedCostsContextMenuStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // _DockPanel
            // 
            this._DockPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this._DockPanel.DockBackColor = System.Drawing.SystemColors.Control;
            this._DockPanel.DockBottomPortion = 0.2D;
            this._DockPanel.DockLeftPortion = 0.45D;
            this._DockPanel.DockRightPortion = 0.45D;
            this._DockPanel.DocumentStyle = WeifenLuo.WinFormsUI.Docking.DocumentStyle.DockingSdi;
            this._DockPanel.Location = new System.Drawing.Point(3, 292);
            this._DockPanel.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this._DockPanel.Name = "_DockPanel";
            this._DockPanel.Size = new System.Drawing.Size(456, 451);
            this._DockPanel.TabIndex = 1;
            // 
            // _BaseTableLayoutPanel
            // 
            this._BaseTableLayoutPanel.ColumnCount = 2;
            this._BaseTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this._BaseTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this._BaseTableLayoutPanel.Controls.Add(this._DockPanel, 0, 0);
            this._BaseTableLayoutPanel.Controls.Add(this._FieldsTableLayoutPanel, 1, 0);
            this._BaseTableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this._BaseTableLayoutPanel.Location = new System.Drawing.Point(0, 0);
            this._BaseTableLayoutPanel.Name = "_BaseTableLayoutPanel";
            this._BaseTableLayoutPanel.RowCount = 1;
            this._BaseTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._BaseTableLayoutPanel.Size = new System.Drawing.Size(912, 491);
            this._BaseTableLayoutPanel.TabIndex = 99;
            // 
            // _FieldsTableLayoutPanel
            // 
            this._FieldsTableLayoutPanel.ColumnCount = 3;
            this._FieldsTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this._FieldsTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this._FieldsTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this._FieldsTableLayoutPanel.Controls.Add(this._SmartPropertyGrid, 0, 0);
            this._FieldsTableLayoutPanel.Controls.Add(this._CancelButton, 2, 1);
            this._FieldsTableLayoutPanel.Controls.Add(this._SaveButton, 1, 1);
            this._FieldsTableLayoutPanel.Controls.Add(this._DocumentsButton, 0, 1);
            this._FieldsTableLayoutPanel.Controls.Add(this._SegsFilteredLabel, 0, 2);
            this._FieldsTableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this._FieldsTableLayoutPanel.Location = new System.Drawing.Point(0, 0);
            this._FieldsTableLayoutPanel.Name = "_FieldsTableLayoutPanel";
            this._FieldsTableLayoutPanel.RowCount = 3;
            this._FieldsTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this._FieldsTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._FieldsTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._FieldsTableLayoutPanel.Size = new System.Drawing.Size(456, 491);
            this._FieldsTableLayoutPanel.TabIndex = 9;
            // 
            // _SmartPropertyGrid
            // 
            this._SmartPropertyGrid.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this._FieldsTableLayoutPanel.SetColumnSpan(this._SmartPropertyGrid, 3);
            this._SmartPropertyGrid.CommentsHeight = 70;
            this._SmartPropertyGrid.CommentsVisibility = true;
            this._SmartPropertyGrid.DisabledForeColor = System.Drawing.Color.RoyalBlue;
            this._SmartPropertyGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this._SmartPropertyGrid.GridColor = System.Drawing.Color.LightSteelBlue;
            this._SmartPropertyGrid.Location = new System.Drawing.Point(3, 3);
            this._SmartPropertyGrid.Name = "_SmartPropertyGrid";
            this._SmartPropertyGrid.NavigationKeyMode = VisualHint.SmartPropertyGrid.PropertyGrid.NavigationKeyModes.TabKey;
            this._SmartPropertyGrid.PropertyLabelBackColor = System.Drawing.Color.WhiteSmoke;
            this._SmartPropertyGrid.PropertyValueBackColor = System.Drawing.SystemColors.Window;
            this._SmartPropertyGrid.SelectedNotFocusedBackColor = System.Drawing.Color.LightSteelBlue;
            this._SmartPropertyGrid.Size = new System.Drawing.Size(450, 439);
            this._SmartPropertyGrid.TabIndex = 4;
            this._SmartPropertyGrid.TabKeyNavigationMode = VisualHint.SmartPropertyGrid.PropertyGrid.TabKeyNavigationModes.TabKeyInSubProperties;
            this._SmartPropertyGrid.Text = "propertyGrid1";
            this._SmartPropertyGrid.ToolTipMode = VisualHint.SmartPropertyGrid.PropertyGrid.ToolTipModes.ToolTipsOnLabels | VisualHint.SmartPropertyGrid.PropertyGrid.ToolTipModes.ToolTipsOnValues;
            this._SmartPropertyGrid.PropertySelected += new VisualHint.SmartPropertyGrid.PropertyGrid.PropertySelectedEventHandler(this._SmartPropertyGrid_PropertySelected);
            this._SmartPropertyGrid.PropertyChanged += new VisualHint.SmartPropertyGrid.PropertyGrid.PropertyChangedEventHandler(this._SmartPropertyGrid_PropertyChanged);
            this._SmartPropertyGrid.HyperLinkPropertyClicked += new VisualHint.SmartPropertyGrid.PropertyGrid.HyperLinkPropertyClickedEventHandler(this._SmartPropertyGrid_HyperLinkPropertyClicked);
            // 
            // _CancelButton
            // 
            this._CancelButton.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this._CancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this._CancelButton.Location = new System.Drawing.Point(378, 448);
            this._CancelButton.Name = "_CancelButton";
            this._CancelButton.Size = new System.Drawing.Size(75, 27);
            this._CancelButton.TabIndex = 7;
            this._CancelButton.Text = "Cancel";
            this._CancelButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this._CancelButton.UseVisualStyleBackColor = true;
            this._CancelButton.Click += new System.EventHandler(this._CancelButton_Click);
            // 
            // _SaveButton
            // 
            this._SaveButton.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this._SaveButton.Enabled = false;
            this._SaveButton.Location = new System.Drawing.Point(297, 448);
            this._SaveButton.Name = "_SaveButton";
            this._SaveButton.Size = new System.Drawing.Size(75, 27);
            this._SaveButton.TabIndex = 8;
            this._SaveButton.Text = "Save";
            this._SaveButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this._SaveButton.UseVisualStyleBackColor = true;
            this._SaveButton.Click += new System.EventHandler(this._SaveButton_Click);
            // 
            // _DocumentsButton
            // 
            this._DocumentsButton.AccessibleDescription = "View/Edit Documents";
            this._DocumentsButton.AccessibleName = "ViewEditDocuments";
            this._DocumentsButton.Location = new System.Drawing.Point(3, 448);
            this._DocumentsButton.Name = "_DocumentsButton";
            this._DocumentsButton.Size = new System.Drawing.Size(150, 27);
            this._DocumentsButton.TabIndex = 9;
            this._DocumentsButton.Text = "View/Edit Documents";
            this._DocumentsButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this._DocumentsButton.UseVisualStyleBackColor = true;
            this._DocumentsButton.Click += new System.EventHandler(this.DocumentsButton_Click);
            // 
            // _EstimatedCostsContextMenuStrip
            // 
            this._EstimatedCostsContextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this._FromLaneAndDefaultsToolStripMenuItem,
            this.dToolStripMenuItem,
            this._FromActualWidthNoShoulderToolStripMenuItem,
            this._FromActualWidthAndDefaultShoulderToolStripMenuItem});
            this._EstimatedCostsContextMenuStrip.Name = "_CheckContextMenuStrip";
            this._EstimatedCostsContextMenuStrip.Size = new System.Drawing.Size(376, 76);
            // 
            // _FromLaneAndDefaultsToolStripMenuItem
            // 
            this._FromLaneAndDefaultsToolStripMenuItem.Name = "_FromLaneAndDefaultsToolStripMenuItem";
            this._FromLaneAndDefaultsToolStripMenuItem.Size = new System.Drawing.Size(375, 22);
            this._FromLaneAndDefaultsToolStripMenuItem.Text = "Estimated Costs From Lanes";
            this._FromLaneAndDefaultsToolStripMenuItem.Click += new System.EventHandler(this.UpdateEstimatedCost_MenuItem_Click);
            // 
            // dToolStripMenuItem
            // 
            this.dToolStripMenuItem.Name = "dToolStripMenuItem";
            this.dToolStripMenuItem.Size = new System.Drawing.Size(372, 6);
            // 
            // _FromActualWidthNoShoulderToolStripMenuItem
            // 
            this._FromActualWidthNoShoulderToolStripMenuItem.Name = "_FromActualWidthNoShoulderToolStripMenuItem";
            this._FromActualWidthNoShoulderToolStripMenuItem.Size = new System.Drawing.Size(375, 22);
            this._FromActualWidthNoShoulderToolStripMenuItem.Text = "Estimated Costs From Actual No Shoulder";
            this._FromActualWidthNoShoulderToolStripMenuItem.Click += new System.EventHandler(this.UpdateEstimatedCost_MenuItem_Click);
            // 
            // _FromActualWidthAndDefaultShoulderToolStripMenuItem
            // 
            this._FromActualWidthAndDefaultShoulderToolStripMenuItem.Name = "_FromActualWidthAndDefaultShoulderToolStripMenuItem";
            this._FromActualWidthAndDefaultShoulderToolStripMenuItem.Size = new System.Drawing.Size(375, 22);
            this._FromActualWidthAndDefaultShoulderToolStripMenuItem.Text = "Estimated Costs From Actual Width and Default Shoulder";
            this._FromActualWidthAndDefaultShoulderToolStripMenuItem.Click += new System.EventHandler(this.UpdateEstimatedCost_MenuItem_Click);
            // 
            // _SegsFilteredLabel
            // 
            this._SegsFilteredLabel.AutoSize = true;
            this._FieldsTableLayoutPanel.SetColumnSpan(this._SegsFilteredLabel, 3);
            this._SegsFilteredLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._SegsFilteredLabel.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this._SegsFilteredLabel.Location = new System.Drawing.Point(3, 478);
            this._SegsFilteredLabel.Name = "_SegsFilteredLabel";
            this._SegsFilteredLabel.Size = new System.Drawing.Size(356, 13);
            this._SegsFilteredLabel.TabIndex = 10;
            this._SegsFilteredLabel.Text = "* Project cannot be edited. 1 or more segments is filtered out.";
            // 
            // ProjectAddEditForm
            // 
            this.AcceptButton = this._SaveButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.CancelButton = this._CancelButton;
            this.ClientSize = new System.Drawing.Size(912, 591);
            this.Controls.Add(this._BaseTableLayoutPanel);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ProjectAddEditForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Project Form";
            this.Shown += new System.EventHandler(this.Form_Shown);
            this._FieldsTableLayoutPanel.ResumeLayout(false);
            this._FieldsTableLayoutPanel.PerformLayout();
            this._BaseTableLayoutPanel.ResumeLayout(false);
            this._BaseTableLayoutPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._SmartPropertyGrid)).EndInit();
            this._EstimatedCostsContextMenuStrip.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private WeifenLuo.WinFormsUI.Docking.DockPanel _DockPanel;
        private System.Windows.Forms.TableLayoutPanel _FieldsTableLayoutPanel;
        private System.Windows.Forms.TableLayoutPanel _BaseTableLayoutPanel;
        private System.Windows.Forms.Button _CancelButton;
        private System.Windows.Forms.Button _SaveButton;
        private System.Windows.Forms.ContextMenuStrip _EstimatedCostsContextMenuStrip;
        private System.Windows.Forms.ToolStripMenuItem _FromLaneAndDefaultsToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator dToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem _FromActualWidthNoShoulderToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem _FromActualWidthAndDefaultShoulderToolStripMenuItem;
        private VisualHint.SmartPropertyGrid.PropertyGrid _SmartPropertyGrid;
        private System.Windows.Forms.Button _DocumentsButton;
        private System.Windows.Forms.Label _SegsFilteredLabel;
    }
}
