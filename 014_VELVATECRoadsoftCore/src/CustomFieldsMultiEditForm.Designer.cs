namespace VELVATEC.Roadsoft.Core
{
	partial class CustomFieldsMultiEditForm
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
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CustomFieldsMultiEditForm));
			this._SupportTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
			this._RecordCountInQueueLabel = new System.Windows.Forms.Label();
			this._RecordCountLabel = new System.Windows.Forms.Label();
			this._FlowLayoutPanel = new System.Windows.Forms.FlowLayoutPanel();
			this._CancelButton = new System.Windows.Forms.Button();
			this._UpdateButton = new System.Windows.Forms.Button();
			this._FilterTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
			this._SmartPropertyGrid = new VisualHint.SmartPropertyGrid.PropertyGrid();
			this._SelectedAssetsDataGridView = new System.Windows.Forms.DataGridView();
			this._QueueContextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
			this._ClearQueueToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this._SelectAllToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
			this._AddQueueToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this._RemoveQueueToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this._SupportTableLayoutPanel.SuspendLayout();
			this._FlowLayoutPanel.SuspendLayout();
			this._FilterTableLayoutPanel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this._SmartPropertyGrid)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._SelectedAssetsDataGridView)).BeginInit();
			this._QueueContextMenuStrip.SuspendLayout();
			this.SuspendLayout();
			// 
			// _SupportTableLayoutPanel
			// 
			this._SupportTableLayoutPanel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this._SupportTableLayoutPanel.ColumnCount = 4;
			this._SupportTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 33.33333F));
			this._SupportTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this._SupportTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this._SupportTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 66.66666F));
			this._SupportTableLayoutPanel.Controls.Add(this._RecordCountInQueueLabel, 2, 1);
			this._SupportTableLayoutPanel.Controls.Add(this._RecordCountLabel, 1, 1);
			this._SupportTableLayoutPanel.Controls.Add(this._FlowLayoutPanel, 3, 1);
			this._SupportTableLayoutPanel.Controls.Add(this._FilterTableLayoutPanel, 0, 0);
			this._SupportTableLayoutPanel.Controls.Add(this._SelectedAssetsDataGridView, 1, 0);
			this._SupportTableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this._SupportTableLayoutPanel.Location = new System.Drawing.Point(0, 0);
			this._SupportTableLayoutPanel.Name = "_SupportTableLayoutPanel";
			this._SupportTableLayoutPanel.RowCount = 2;
			this._SupportTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this._SupportTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 33F));
			this._SupportTableLayoutPanel.Size = new System.Drawing.Size(1146, 539);
			this._SupportTableLayoutPanel.TabIndex = 28;
			// 
			// _RecordCountInQueueLabel
			// 
			this._RecordCountInQueueLabel.AutoSize = true;
			this._RecordCountInQueueLabel.Location = new System.Drawing.Point(387, 506);
			this._RecordCountInQueueLabel.Name = "_RecordCountInQueueLabel";
			this._RecordCountInQueueLabel.Size = new System.Drawing.Size(92, 13);
			this._RecordCountInQueueLabel.TabIndex = 47;
			this._RecordCountInQueueLabel.Text = "0 Selected Assets";
			// 
			// _RecordCountLabel
			// 
			this._RecordCountLabel.AutoSize = true;
			this._RecordCountLabel.Location = new System.Drawing.Point(334, 506);
			this._RecordCountLabel.Name = "_RecordCountLabel";
			this._RecordCountLabel.Size = new System.Drawing.Size(47, 13);
			this._RecordCountLabel.TabIndex = 46;
			this._RecordCountLabel.Text = "0 Assets";
			// 
			// _FlowLayoutPanel
			// 
			this._FlowLayoutPanel.AutoSize = true;
			this._FlowLayoutPanel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this._FlowLayoutPanel.Controls.Add(this._CancelButton);
			this._FlowLayoutPanel.Controls.Add(this._UpdateButton);
			this._FlowLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this._FlowLayoutPanel.FlowDirection = System.Windows.Forms.FlowDirection.RightToLeft;
			this._FlowLayoutPanel.Location = new System.Drawing.Point(483, 507);
			this._FlowLayoutPanel.Margin = new System.Windows.Forms.Padding(1);
			this._FlowLayoutPanel.Name = "_FlowLayoutPanel";
			this._FlowLayoutPanel.Padding = new System.Windows.Forms.Padding(3, 2, 3, 2);
			this._FlowLayoutPanel.Size = new System.Drawing.Size(662, 31);
			this._FlowLayoutPanel.TabIndex = 43;
			this._FlowLayoutPanel.WrapContents = false;
			// 
			// _CancelButton
			// 
			this._CancelButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this._CancelButton.AutoSize = true;
			this._CancelButton.Location = new System.Drawing.Point(584, 3);
			this._CancelButton.Margin = new System.Windows.Forms.Padding(1);
			this._CancelButton.Name = "_CancelButton";
			this._CancelButton.Size = new System.Drawing.Size(71, 27);
			this._CancelButton.TabIndex = 32;
			this._CancelButton.Text = "&Close";
			this._CancelButton.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this._CancelButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
			this._CancelButton.UseVisualStyleBackColor = true;
			this._CancelButton.Click += new System.EventHandler(this._CancelButton_Click);
			// 
			// _UpdateButton
			// 
			this._UpdateButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this._UpdateButton.AutoSize = true;
			this._UpdateButton.Location = new System.Drawing.Point(511, 3);
			this._UpdateButton.Margin = new System.Windows.Forms.Padding(1);
			this._UpdateButton.Name = "_UpdateButton";
			this._UpdateButton.Size = new System.Drawing.Size(71, 27);
			this._UpdateButton.TabIndex = 33;
			this._UpdateButton.Text = "&Update";
			this._UpdateButton.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this._UpdateButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
			this._UpdateButton.UseVisualStyleBackColor = true;
			this._UpdateButton.Click += new System.EventHandler(this._UpdateButton_Click);
			// 
			// _FilterTableLayoutPanel
			// 
			this._FilterTableLayoutPanel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this._FilterTableLayoutPanel.ColumnCount = 2;
			this._FilterTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this._FilterTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this._FilterTableLayoutPanel.Controls.Add(this._SmartPropertyGrid, 0, 0);
			this._FilterTableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this._FilterTableLayoutPanel.Location = new System.Drawing.Point(1, 1);
			this._FilterTableLayoutPanel.Margin = new System.Windows.Forms.Padding(1);
			this._FilterTableLayoutPanel.Name = "_FilterTableLayoutPanel";
			this._FilterTableLayoutPanel.RowCount = 2;
			this._FilterTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 29.97199F));
			this._FilterTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 70.02801F));
			this._FilterTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 15F));
			this._FilterTableLayoutPanel.Size = new System.Drawing.Size(329, 504);
			this._FilterTableLayoutPanel.TabIndex = 42;
			// 
			// _SmartPropertyGrid
			// 
			this._SmartPropertyGrid.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this._SmartPropertyGrid.DisabledForeColor = System.Drawing.Color.RoyalBlue;
			this._SmartPropertyGrid.Dock = System.Windows.Forms.DockStyle.Fill;
			this._SmartPropertyGrid.DoubleClickCycleMode = VisualHint.SmartPropertyGrid.PropertyGrid.DoubleClickCycleModes.None;
			this._SmartPropertyGrid.GridColor = System.Drawing.Color.LightSteelBlue;
			this._SmartPropertyGrid.LabelColumnWidthRatio = 0.33D;
			this._SmartPropertyGrid.Location = new System.Drawing.Point(3, 3);
			this._SmartPropertyGrid.Name = "_SmartPropertyGrid";
			this._SmartPropertyGrid.NavigationKeyMode = VisualHint.SmartPropertyGrid.PropertyGrid.NavigationKeyModes.TabKey;
			this._SmartPropertyGrid.PropertyLabelBackColor = System.Drawing.Color.WhiteSmoke;
			this._SmartPropertyGrid.PropertyValueBackColor = System.Drawing.SystemColors.Window;
			this._SmartPropertyGrid.ReadOnlyForeColor = System.Drawing.SystemColors.GradientActiveCaption;
			this._FilterTableLayoutPanel.SetRowSpan(this._SmartPropertyGrid, 2);
			this._SmartPropertyGrid.SelectedNotFocusedBackColor = System.Drawing.Color.LightSteelBlue;
			this._SmartPropertyGrid.Size = new System.Drawing.Size(323, 498);
			this._SmartPropertyGrid.TabIndex = 39;
			this._SmartPropertyGrid.Text = "propertyGrid1";
			this._SmartPropertyGrid.ToolTipMode = VisualHint.SmartPropertyGrid.PropertyGrid.ToolTipModes.ToolTipsOnLabelsAndValues;
			// 
			// _SelectedAssetsDataGridView
			// 
			this._SelectedAssetsDataGridView.AllowUserToAddRows = false;
			this._SelectedAssetsDataGridView.AllowUserToDeleteRows = false;
			this._SelectedAssetsDataGridView.AllowUserToResizeRows = false;
			this._SelectedAssetsDataGridView.BackgroundColor = System.Drawing.SystemColors.ControlLight;
			this._SelectedAssetsDataGridView.ColumnHeadersHeight = 21;
			this._SupportTableLayoutPanel.SetColumnSpan(this._SelectedAssetsDataGridView, 3);
			this._SelectedAssetsDataGridView.Dock = System.Windows.Forms.DockStyle.Fill;
			this._SelectedAssetsDataGridView.Location = new System.Drawing.Point(334, 3);
			this._SelectedAssetsDataGridView.Name = "_SelectedAssetsDataGridView";
			this._SelectedAssetsDataGridView.ReadOnly = true;
			this._SelectedAssetsDataGridView.RowHeadersVisible = false;
			this._SelectedAssetsDataGridView.RowHeadersWidth = 21;
			this._SelectedAssetsDataGridView.RowTemplate.Height = 21;
			this._SelectedAssetsDataGridView.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
			this._SelectedAssetsDataGridView.Size = new System.Drawing.Size(809, 500);
			this._SelectedAssetsDataGridView.TabIndex = 26;
			this._SelectedAssetsDataGridView.DataSourceChanged += new System.EventHandler(this._SelectedAssetsDataGridView_DataSourceChanged);
			this._SelectedAssetsDataGridView.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this._SelectedAssetsDataGridView_CellDoubleClick);
			this._SelectedAssetsDataGridView.CellMouseClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this._SelectedAssetsDataGridView_CellMouseClick);
			this._SelectedAssetsDataGridView.RowPrePaint += new System.Windows.Forms.DataGridViewRowPrePaintEventHandler(this._SelectedAssetsDataGridView_RowPrePaint);
			// 
			// _QueueContextMenuStrip
			// 
			this._QueueContextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this._ClearQueueToolStripMenuItem,
			this._SelectAllToolStripMenuItem,
			this.toolStripSeparator2,
			this._AddQueueToolStripMenuItem,
			this._RemoveQueueToolStripMenuItem});
			this._QueueContextMenuStrip.Name = "_CheckContextMenuStrip";
			this._QueueContextMenuStrip.Size = new System.Drawing.Size(200, 98);
			// 
			// _ClearQueueToolStripMenuItem
			// 
			this._ClearQueueToolStripMenuItem.Name = "_ClearQueueToolStripMenuItem";
			this._ClearQueueToolStripMenuItem.Size = new System.Drawing.Size(199, 22);
			this._ClearQueueToolStripMenuItem.Text = "Clear All Selections";
			this._ClearQueueToolStripMenuItem.Click += new System.EventHandler(this._ClearQueueToolStripMenuItem_Click);
			// 
			// _SelectAllToolStripMenuItem
			// 
			this._SelectAllToolStripMenuItem.Name = "_SelectAllToolStripMenuItem";
			this._SelectAllToolStripMenuItem.Size = new System.Drawing.Size(199, 22);
			this._SelectAllToolStripMenuItem.Text = "Select All";
			this._SelectAllToolStripMenuItem.Click += new System.EventHandler(this._SelectAllToolStripMenuItem_Click);
			// 
			// toolStripSeparator2
			// 
			this.toolStripSeparator2.Name = "toolStripSeparator2";
			this.toolStripSeparator2.Size = new System.Drawing.Size(196, 6);
			// 
			// _AddQueueToolStripMenuItem
			// 
			this._AddQueueToolStripMenuItem.Name = "_AddQueueToolStripMenuItem";
			this._AddQueueToolStripMenuItem.Size = new System.Drawing.Size(199, 22);
			this._AddQueueToolStripMenuItem.Text = "Add to Selection";
			this._AddQueueToolStripMenuItem.Click += new System.EventHandler(this._AddQueueToolStripMenuItem_Click);
			// 
			// _RemoveQueueToolStripMenuItem
			// 
			this._RemoveQueueToolStripMenuItem.Name = "_RemoveQueueToolStripMenuItem";
			this._RemoveQueueToolStripMenuItem.Size = new System.Drawing.Size(199, 22);
			this._RemoveQueueToolStripMenuItem.Text = "Remove From Selection";
			this._RemoveQueueToolStripMenuItem.Click += new System.EventHandler(this._RemoveQueueToolStripMenuItem_Click);
			// 
			// CustomFieldsMultiEditForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.AutoValidate = System.Windows.Forms.AutoValidate.EnableAllowFocusChange;
			this.BackColor = System.Drawing.SystemColors.Menu;
			this.ClientSize = new System.Drawing.Size(1146, 539);
			this.Controls.Add(this._SupportTableLayoutPanel);
			this.DoubleBuffered = true;
			this.ForeColor = System.Drawing.SystemColors.ControlText;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.ImeMode = System.Windows.Forms.ImeMode.Disable;
			this.Name = "CustomFieldsMultiEditForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Custom Fields Multi-edit";
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.CustomFieldsMultiEditForm_FormClosing);
			this._SupportTableLayoutPanel.ResumeLayout(false);
			this._SupportTableLayoutPanel.PerformLayout();
			this._FlowLayoutPanel.ResumeLayout(false);
			this._FlowLayoutPanel.PerformLayout();
			this._FilterTableLayoutPanel.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this._SmartPropertyGrid)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._SelectedAssetsDataGridView)).EndInit();
			this._QueueContextMenuStrip.ResumeLayout(false);
			this.ResumeLayout(false);

		}

		#endregion

		private System.Windows.Forms.TableLayoutPanel _SupportTableLayoutPanel;
		private System.Windows.Forms.DataGridView _SelectedAssetsDataGridView;
		private System.Windows.Forms.ContextMenuStrip _QueueContextMenuStrip;
		private System.Windows.Forms.ToolStripMenuItem _ClearQueueToolStripMenuItem;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
		private System.Windows.Forms.ToolStripMenuItem _AddQueueToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem _RemoveQueueToolStripMenuItem;
		private System.Windows.Forms.Label _RecordCountInQueueLabel;
		private System.Windows.Forms.Label _RecordCountLabel;
		private System.Windows.Forms.FlowLayoutPanel _FlowLayoutPanel;
		private System.Windows.Forms.Button _CancelButton;
		private System.Windows.Forms.TableLayoutPanel _FilterTableLayoutPanel;
		private VisualHint.SmartPropertyGrid.PropertyGrid _SmartPropertyGrid;
		private System.Windows.Forms.Button _UpdateButton;
		private System.Windows.Forms.ToolStripMenuItem _SelectAllToolStripMenuItem;
	}
}
