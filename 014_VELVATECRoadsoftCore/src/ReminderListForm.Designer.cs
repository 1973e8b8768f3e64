namespace VELVATEC.Roadsoft.Core
{
    partial class ReminderListForm
    {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private VisualHint.SmartPropertyGrid.PropertyGrid _SmartPropertyGrid;
        private System.Windows.Forms.DataGridView _RemindersDataGridView;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
        private System.Windows.Forms.Button _CloseButton;
        private System.Windows.Forms.Button _SaveButton;
        private System.Windows.Forms.Button _AddButton;
        private System.Windows.Forms.DataGridViewTextBoxColumn _gcolCreatedBy;
        private System.Windows.Forms.DataGridViewTextBoxColumn _gcolScheduledDate;
        private System.Windows.Forms.DataGridViewTextBoxColumn _gcolCreatedDate;
        private System.Windows.Forms.DataGridViewTextBoxColumn _gcolDescription;
        private System.Windows.Forms.Label _ActiveLayerStatusLabel;

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ReminderListForm));
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this._RemindersDataGridView = new System.Windows.Forms.DataGridView();
            this._gcolCreatedBy = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this._gcolScheduledDate = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this._gcolCreatedDate = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this._gcolDescription = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this._SmartPropertyGrid = new VisualHint.SmartPropertyGrid.PropertyGrid();
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            this._CloseButton = new System.Windows.Forms.Button();
            this._SaveButton = new System.Windows.Forms.Button();
            this._AddButton = new System.Windows.Forms.Button();
            this._ActiveLayerStatusLabel = new System.Windows.Forms.Label();
            this.tableLayoutPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._RemindersDataGridView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._SmartPropertyGrid)).BeginInit();
            this.flowLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 3;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 370F));
            this.tableLayoutPanel1.Controls.Add(this._RemindersDataGridView, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this._SmartPropertyGrid, 2, 0);
            this.tableLayoutPanel1.Controls.Add(this._ActiveLayerStatusLabel, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.flowLayoutPanel1, 1, 1);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 2;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 52F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(1143, 607);
            this.tableLayoutPanel1.TabIndex = 0;
            // 
            // _RemindersDataGridView
            // 
            this._RemindersDataGridView.AllowUserToAddRows = false;
            this._RemindersDataGridView.AllowUserToDeleteRows = false;
            this._RemindersDataGridView.AllowUserToResizeColumns = false;
            this._RemindersDataGridView.AllowUserToResizeRows = false;
            this._RemindersDataGridView.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.DisplayedCells;
            this._RemindersDataGridView.ColumnHeadersHeight = 21;
            this._RemindersDataGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this._RemindersDataGridView.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this._gcolCreatedBy,
            this._gcolCreatedDate,
            this._gcolScheduledDate,
            this._gcolDescription});
            this.tableLayoutPanel1.SetColumnSpan(this._RemindersDataGridView, 2);
            this._RemindersDataGridView.Dock = System.Windows.Forms.DockStyle.Fill;
            this._RemindersDataGridView.EditMode = System.Windows.Forms.DataGridViewEditMode.EditProgrammatically;
            this._RemindersDataGridView.Location = new System.Drawing.Point(3, 4);
            this._RemindersDataGridView.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this._RemindersDataGridView.MultiSelect = false;
            this._RemindersDataGridView.Name = "_ChangeRequestsDataGridView";
            this._RemindersDataGridView.ReadOnly = true;
            this._RemindersDataGridView.RowHeadersVisible = false;
            this._RemindersDataGridView.RowHeadersWidth = 21;
            this._RemindersDataGridView.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            this._RemindersDataGridView.RowTemplate.Height = 21;
            this._RemindersDataGridView.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this._RemindersDataGridView.Size = new System.Drawing.Size(767, 547);
            this._RemindersDataGridView.TabIndex = 27;
            this._RemindersDataGridView.SelectionChanged += new System.EventHandler(this._ChangeRequestsDataGridView_SelectionChanged);
            // 
            // _gcolScheduledDate
            // 
            this._gcolScheduledDate.DataPropertyName = "ScheduledDate";
            this._gcolScheduledDate.HeaderText = "Raise Date";
            this._gcolScheduledDate.Name = "_gcolScheduledDate";
            this._gcolScheduledDate.ReadOnly = true;
            this._gcolScheduledDate.Width = 90;
            // 
            // _gcolCreatedDate
            // 
            this._gcolCreatedDate.DataPropertyName = "CreatedDate";
            this._gcolCreatedDate.HeaderText = "Created Date";
            this._gcolCreatedDate.Name = "_gcolCreatedDate";
            this._gcolCreatedDate.ReadOnly = true;
            this._gcolCreatedDate.Width = 90;
            // 
            // _gcolCreatedBy
            // 
            this._gcolCreatedBy.DataPropertyName = "CreatedBy";
            this._gcolCreatedBy.HeaderText = "Created By";
            this._gcolCreatedBy.Name = "_gcolCreatedBy";
            this._gcolCreatedBy.ReadOnly = true;
            this._gcolCreatedBy.Width = 90;
            // 
            // _gcolDescription
            // 
            this._gcolDescription.DataPropertyName = "Description";
            this._gcolDescription.HeaderText = "Description";
            this._gcolDescription.Name = "_gcolDescription";
            this._gcolDescription.ReadOnly = true;
            this._gcolDescription.Width = 120;
            // 
            // _SmartPropertyGrid
            // 
            this._SmartPropertyGrid.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this._SmartPropertyGrid.CommentsHeight = 90;
            this._SmartPropertyGrid.CommentsVisibility = true;
            this._SmartPropertyGrid.DisabledForeColor = System.Drawing.Color.RoyalBlue;
            this._SmartPropertyGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this._SmartPropertyGrid.GridColor = System.Drawing.Color.LightSteelBlue;
            this._SmartPropertyGrid.LabelColumnWidthRatio = 0.35D;
            this._SmartPropertyGrid.Location = new System.Drawing.Point(776, 4);
            this._SmartPropertyGrid.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this._SmartPropertyGrid.Name = "_SmartPropertyGrid";
            this._SmartPropertyGrid.NavigationKeyMode = VisualHint.SmartPropertyGrid.PropertyGrid.NavigationKeyModes.ArrowKeys;
            this._SmartPropertyGrid.PropertyLabelBackColor = System.Drawing.Color.WhiteSmoke;
            this._SmartPropertyGrid.PropertyValueBackColor = System.Drawing.SystemColors.Window;
            this._SmartPropertyGrid.SelectedNotFocusedBackColor = System.Drawing.Color.LightSteelBlue;
            this._SmartPropertyGrid.ShowAdditionalIndentation = true;
            this._SmartPropertyGrid.Size = new System.Drawing.Size(364, 547);
            this._SmartPropertyGrid.TabIndex = 5;
            this._SmartPropertyGrid.TabKeyNavigationMode = VisualHint.SmartPropertyGrid.PropertyGrid.TabKeyNavigationModes.TabKeyWithAutoFocus;
            this._SmartPropertyGrid.Text = "propertyGrid1";
            this._SmartPropertyGrid.ToolTipMode = VisualHint.SmartPropertyGrid.PropertyGrid.ToolTipModes.ToolTipsOnLabels | VisualHint.SmartPropertyGrid.PropertyGrid.ToolTipModes.ToolTipsOnValues;
            this._SmartPropertyGrid.PropertySelected += new VisualHint.SmartPropertyGrid.PropertyGrid.PropertySelectedEventHandler(this._SmartPropertyGrid_PropertySelected);
            this._SmartPropertyGrid.PropertyChanged += new VisualHint.SmartPropertyGrid.PropertyGrid.PropertyChangedEventHandler(this._SmartPropertyGrid_PropertyChanged);
            this._SmartPropertyGrid.HyperLinkPropertyClicked += new VisualHint.SmartPropertyGrid.PropertyGrid.HyperLinkPropertyClickedEventHandler(this._SmartPropertyGrid_HyperLinkPropertyClicked);
            // 
            // flowLayoutPanel1
            // 
            this.tableLayoutPanel1.SetColumnSpan(this.flowLayoutPanel1, 2);
            this.flowLayoutPanel1.Controls.Add(this._CloseButton);
            this.flowLayoutPanel1.Controls.Add(this._SaveButton);
            this.flowLayoutPanel1.Controls.Add(this._AddButton);
            this.flowLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.flowLayoutPanel1.Location = new System.Drawing.Point(229, 559);
            this.flowLayoutPanel1.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            this.flowLayoutPanel1.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.flowLayoutPanel1.Size = new System.Drawing.Size(911, 44);
            this.flowLayoutPanel1.TabIndex = 0;
            // 
            // _CloseButton
            // 
            this._CloseButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this._CloseButton.AutoSize = true;
            this._CloseButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this._CloseButton.Location = new System.Drawing.Point(824, 4);
            this._CloseButton.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this._CloseButton.Name = "_CloseButton";
            this._CloseButton.Padding = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this._CloseButton.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this._CloseButton.Size = new System.Drawing.Size(84, 38);
            this._CloseButton.TabIndex = 9;
            this._CloseButton.Text = "&Close";
            this._CloseButton.TextImageRelation = System.Windows.Forms.TextImageRelation.TextBeforeImage;
            this._CloseButton.UseVisualStyleBackColor = true;
            this._CloseButton.Click += new System.EventHandler(this._CloseButton_Click);
            // 
            // _SaveButton
            // 
            this._SaveButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this._SaveButton.AutoSize = true;
            this._SaveButton.Location = new System.Drawing.Point(738, 4);
            this._SaveButton.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this._SaveButton.Name = "_SaveButton";
            this._SaveButton.Padding = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this._SaveButton.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._SaveButton.Size = new System.Drawing.Size(80, 38);
            this._SaveButton.TabIndex = 8;
            this._SaveButton.Text = "&Save";
            this._SaveButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this._SaveButton.UseVisualStyleBackColor = true;
            this._SaveButton.Click += new System.EventHandler(this._SaveButton_Click);
            // 
            // _AddButton
            // 
            this._AddButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this._AddButton.AutoSize = true;
            this._AddButton.Location = new System.Drawing.Point(603, 4);
            this._AddButton.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this._AddButton.Name = "_AddButton";
            this._AddButton.Padding = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this._AddButton.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._AddButton.Size = new System.Drawing.Size(129, 38);
            this._AddButton.TabIndex = 10;
            this._AddButton.Text = "&Add New";
            this._AddButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this._AddButton.UseVisualStyleBackColor = true;
            this._AddButton.Click += new System.EventHandler(this._AddButton_Click);
            // 
            // _ActiveLayerStatusLabel
            // 
            this._ActiveLayerStatusLabel.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this._ActiveLayerStatusLabel.AutoSize = true;
            this._ActiveLayerStatusLabel.BackColor = System.Drawing.Color.DarkKhaki;
            this._ActiveLayerStatusLabel.Location = new System.Drawing.Point(5, 11);
            this._ActiveLayerStatusLabel.Name = "_ActiveLayerStatusLabel";
            this._ActiveLayerStatusLabel.Size = new System.Drawing.Size(138, 19);
            this._ActiveLayerStatusLabel.TabIndex = 20;
            this._ActiveLayerStatusLabel.Text = "Active Layer:";
            // 
            // ReminderListForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 17F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1143, 607);
            this.Controls.Add(this.tableLayoutPanel1);
            this.Font = new System.Drawing.Font("Segoe UI", 10F);
            this.Icon = VELVATEC.Roadsoft.Core.Properties.Resources.reminder_ico;
            this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.MinimizeBox = false;
            this.Name = "ReminderListForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Reminders";
            this.Load += new System.EventHandler(this.Form_Load);
            this.Shown += new System.EventHandler(this.Form_Shown);
            this.tableLayoutPanel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this._RemindersDataGridView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._SmartPropertyGrid)).EndInit();
            this.flowLayoutPanel1.ResumeLayout(false);
            this.flowLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
