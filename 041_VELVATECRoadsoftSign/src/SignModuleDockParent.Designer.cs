namespace VELVATEC.Roadsoft.Sign
{
	partial class SignModuleDockParent
	{
		private System.ComponentModel.IContainer components;
		private WeifenLuo.WinFormsUI.Docking.DockPanel _DockPanel;
		private System.Windows.Forms.DataGridView _SelectedSupportDataGridView;
		private System.Windows.Forms.TableLayoutPanel _SignTableLayoutPanel;
		private System.Windows.Forms.Label _SelectedSupportsLabel;
		private System.Windows.Forms.Label _SelectedPRsLabel;
		private System.Windows.Forms.DataGridView _SelectedPRDataGridView;
		private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn1;
		private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn2;
		private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn3;
		private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn4;
		private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn5;
		private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn6;
		private System.Windows.Forms.DataGridViewImageColumn Deselect;
		private System.Windows.Forms.DataGridViewTextBoxColumn Milepoint;
		private System.Windows.Forms.DataGridViewTextBoxColumn _gcolBetween;
		private System.Windows.Forms.DataGridViewTextBoxColumn Signs;
		private System.Windows.Forms.DataGridViewTextBoxColumn SignsMUTCDdescription;
		private System.Windows.Forms.DataGridViewTextBoxColumn PRNo;
		private System.Windows.Forms.DataGridViewTextBoxColumn RoadName;

		#region Windows Form Designer generated code

		private void InitializeComponent()
		{
			WeifenLuo.WinFormsUI.Docking.DockPanelSkin dockPanelSkin1 = new WeifenLuo.WinFormsUI.Docking.DockPanelSkin();
			WeifenLuo.WinFormsUI.Docking.AutoHideStripSkin autoHideStripSkin1 = new WeifenLuo.WinFormsUI.Docking.AutoHideStripSkin();
			WeifenLuo.WinFormsUI.Docking.DockPanelGradient dockPanelGradient1 = new WeifenLuo.WinFormsUI.Docking.DockPanelGradient();
			WeifenLuo.WinFormsUI.Docking.TabGradient tabGradient1 = new WeifenLuo.WinFormsUI.Docking.TabGradient();
			WeifenLuo.WinFormsUI.Docking.DockPaneStripSkin dockPaneStripSkin1 = new WeifenLuo.WinFormsUI.Docking.DockPaneStripSkin();
			WeifenLuo.WinFormsUI.Docking.DockPaneStripGradient dockPaneStripGradient1 = new WeifenLuo.WinFormsUI.Docking.DockPaneStripGradient();
			WeifenLuo.WinFormsUI.Docking.TabGradient tabGradient2 = new WeifenLuo.WinFormsUI.Docking.TabGradient();
			WeifenLuo.WinFormsUI.Docking.DockPanelGradient dockPanelGradient2 = new WeifenLuo.WinFormsUI.Docking.DockPanelGradient();
			WeifenLuo.WinFormsUI.Docking.TabGradient tabGradient3 = new WeifenLuo.WinFormsUI.Docking.TabGradient();
			WeifenLuo.WinFormsUI.Docking.DockPaneStripToolWindowGradient dockPaneStripToolWindowGradient1 = new WeifenLuo.WinFormsUI.Docking.DockPaneStripToolWindowGradient();
			WeifenLuo.WinFormsUI.Docking.TabGradient tabGradient4 = new WeifenLuo.WinFormsUI.Docking.TabGradient();
			WeifenLuo.WinFormsUI.Docking.TabGradient tabGradient5 = new WeifenLuo.WinFormsUI.Docking.TabGradient();
			WeifenLuo.WinFormsUI.Docking.DockPanelGradient dockPanelGradient3 = new WeifenLuo.WinFormsUI.Docking.DockPanelGradient();
			WeifenLuo.WinFormsUI.Docking.TabGradient tabGradient6 = new WeifenLuo.WinFormsUI.Docking.TabGradient();
			WeifenLuo.WinFormsUI.Docking.TabGradient tabGradient7 = new WeifenLuo.WinFormsUI.Docking.TabGradient();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SignModuleDockParent));
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
			this._DockPanel = new WeifenLuo.WinFormsUI.Docking.DockPanel();
			this._SelectedSupportDataGridView = new System.Windows.Forms.DataGridView();
			this.Deselect = new System.Windows.Forms.DataGridViewImageColumn();
			this._SelectedPRDataGridView = new System.Windows.Forms.DataGridView();
			this._SelectedPRsLabel = new System.Windows.Forms.Label();
			this._SelectedSupportsLabel = new System.Windows.Forms.Label();
			this._SignTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
			this.dataGridViewTextBoxColumn1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.dataGridViewTextBoxColumn2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.dataGridViewTextBoxColumn3 = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.dataGridViewTextBoxColumn4 = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.dataGridViewTextBoxColumn5 = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.dataGridViewTextBoxColumn6 = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.Milepoint = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this._gcolBetween = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.Signs = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.SignsMUTCDdescription = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.PRNo = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.RoadName = new System.Windows.Forms.DataGridViewTextBoxColumn();
			((System.ComponentModel.ISupportInitialize)(this._SelectedSupportDataGridView)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._SelectedPRDataGridView)).BeginInit();
			this._SignTableLayoutPanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// _DockPanel
			// 
			this._DockPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this._DockPanel.DockBackColor = System.Drawing.SystemColors.Control;
			this._DockPanel.DocumentStyle = WeifenLuo.WinFormsUI.Docking.DocumentStyle.DockingSdi;
			this._DockPanel.Location = new System.Drawing.Point(0, 177);
			this._DockPanel.Name = "_DockPanel";
			this._DockPanel.Size = new System.Drawing.Size(759, 410);
			dockPanelGradient1.EndColor = System.Drawing.SystemColors.ControlLight;
			dockPanelGradient1.StartColor = System.Drawing.SystemColors.ControlLight;
			autoHideStripSkin1.DockStripGradient = dockPanelGradient1;
			tabGradient1.EndColor = System.Drawing.SystemColors.Control;
			tabGradient1.StartColor = System.Drawing.SystemColors.Control;
			tabGradient1.TextColor = System.Drawing.SystemColors.ControlDarkDark;
			autoHideStripSkin1.TabGradient = tabGradient1;
			autoHideStripSkin1.TextFont = new System.Drawing.Font("Segoe UI", 9F);
			dockPanelSkin1.AutoHideStripSkin = autoHideStripSkin1;
			tabGradient2.EndColor = System.Drawing.SystemColors.ControlLightLight;
			tabGradient2.StartColor = System.Drawing.SystemColors.ControlLightLight;
			tabGradient2.TextColor = System.Drawing.SystemColors.ControlText;
			dockPaneStripGradient1.ActiveTabGradient = tabGradient2;
			dockPanelGradient2.EndColor = System.Drawing.SystemColors.Control;
			dockPanelGradient2.StartColor = System.Drawing.SystemColors.Control;
			dockPaneStripGradient1.DockStripGradient = dockPanelGradient2;
			tabGradient3.EndColor = System.Drawing.SystemColors.ControlLight;
			tabGradient3.StartColor = System.Drawing.SystemColors.ControlLight;
			tabGradient3.TextColor = System.Drawing.SystemColors.ControlText;
			dockPaneStripGradient1.InactiveTabGradient = tabGradient3;
			dockPaneStripSkin1.DocumentGradient = dockPaneStripGradient1;
			dockPaneStripSkin1.TextFont = new System.Drawing.Font("Segoe UI", 9F);
			tabGradient4.EndColor = System.Drawing.SystemColors.ActiveCaption;
			tabGradient4.LinearGradientMode = System.Drawing.Drawing2D.LinearGradientMode.Vertical;
			tabGradient4.StartColor = System.Drawing.SystemColors.GradientActiveCaption;
			tabGradient4.TextColor = System.Drawing.SystemColors.ActiveCaptionText;
			dockPaneStripToolWindowGradient1.ActiveCaptionGradient = tabGradient4;
			tabGradient5.EndColor = System.Drawing.SystemColors.Control;
			tabGradient5.StartColor = System.Drawing.SystemColors.Control;
			tabGradient5.TextColor = System.Drawing.SystemColors.ControlText;
			dockPaneStripToolWindowGradient1.ActiveTabGradient = tabGradient5;
			dockPanelGradient3.EndColor = System.Drawing.SystemColors.ControlLight;
			dockPanelGradient3.StartColor = System.Drawing.SystemColors.ControlLight;
			dockPaneStripToolWindowGradient1.DockStripGradient = dockPanelGradient3;
			tabGradient6.EndColor = System.Drawing.SystemColors.GradientInactiveCaption;
			tabGradient6.LinearGradientMode = System.Drawing.Drawing2D.LinearGradientMode.Vertical;
			tabGradient6.StartColor = System.Drawing.SystemColors.GradientInactiveCaption;
			tabGradient6.TextColor = System.Drawing.SystemColors.ControlText;
			dockPaneStripToolWindowGradient1.InactiveCaptionGradient = tabGradient6;
			tabGradient7.EndColor = System.Drawing.Color.Transparent;
			tabGradient7.StartColor = System.Drawing.Color.Transparent;
			tabGradient7.TextColor = System.Drawing.SystemColors.ControlDarkDark;
			dockPaneStripToolWindowGradient1.InactiveTabGradient = tabGradient7;
			dockPaneStripSkin1.ToolWindowGradient = dockPaneStripToolWindowGradient1;
			dockPanelSkin1.DockPaneStripSkin = dockPaneStripSkin1;
			this._DockPanel.TabIndex = 0;
			// 
			// _SelectedSupportDataGridView
			// 
			this._SelectedSupportDataGridView.AllowUserToAddRows = false;
			this._SelectedSupportDataGridView.AllowUserToDeleteRows = false;
			this._SelectedSupportDataGridView.AllowUserToResizeColumns = false;
			this._SelectedSupportDataGridView.AllowUserToResizeRows = false;
			this._SelectedSupportDataGridView.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.AllCells;
			this._SelectedSupportDataGridView.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.DisplayedCells;
			dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
			dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
			dataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
			dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
			dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
			dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
			this._SelectedSupportDataGridView.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
			this._SelectedSupportDataGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this._SelectedSupportDataGridView.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
			this.Deselect,
			this.Milepoint,
			this._gcolBetween,
			this.Signs,
			this.SignsMUTCDdescription});
			this._SignTableLayoutPanel.SetColumnSpan(this._SelectedSupportDataGridView, 3);
			this._SelectedSupportDataGridView.Dock = System.Windows.Forms.DockStyle.Fill;
			this._SelectedSupportDataGridView.Location = new System.Drawing.Point(224, 16);
			this._SelectedSupportDataGridView.MultiSelect = false;
			this._SelectedSupportDataGridView.Name = "_SelectedSupportDataGridView";
			this._SelectedSupportDataGridView.ReadOnly = true;
			this._SelectedSupportDataGridView.RowHeadersWidth = 21;
			this._SelectedSupportDataGridView.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
			this._SelectedSupportDataGridView.RowTemplate.Height = 21;
			this._SelectedSupportDataGridView.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
			this._SelectedSupportDataGridView.Size = new System.Drawing.Size(532, 160);
			this._SelectedSupportDataGridView.TabIndex = 26;
			this._SelectedSupportDataGridView.MouseDown += new System.Windows.Forms.MouseEventHandler(this._SelectedSupportDataGridView_MouseDown);
			// 
			// Deselect
			// 
			this.Deselect.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
			this.Deselect.HeaderText = "";
			this.Deselect.Image = ((System.Drawing.Image)(resources.GetObject("Deselect.Image")));
			this.Deselect.Name = "Deselect";
			this.Deselect.ReadOnly = true;
			this.Deselect.Resizable = System.Windows.Forms.DataGridViewTriState.False;
			this.Deselect.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
			this.Deselect.Width = 21;
			// 
			// _SelectedPRDataGridView
			// 
			this._SelectedPRDataGridView.AllowUserToAddRows = false;
			this._SelectedPRDataGridView.AllowUserToDeleteRows = false;
			this._SelectedPRDataGridView.AllowUserToResizeColumns = false;
			this._SelectedPRDataGridView.AllowUserToResizeRows = false;
			this._SelectedPRDataGridView.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.DisplayedCells;
			this._SelectedPRDataGridView.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.DisplayedCells;
			dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
			dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Control;
			dataGridViewCellStyle2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.WindowText;
			dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
			dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
			dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
			this._SelectedPRDataGridView.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle2;
			this._SelectedPRDataGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this._SelectedPRDataGridView.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
			this.PRNo,
			this.RoadName});
			this._SelectedPRDataGridView.Dock = System.Windows.Forms.DockStyle.Fill;
			this._SelectedPRDataGridView.Location = new System.Drawing.Point(3, 16);
			this._SelectedPRDataGridView.MultiSelect = false;
			this._SelectedPRDataGridView.Name = "_SelectedPRDataGridView";
			this._SelectedPRDataGridView.ReadOnly = true;
			this._SelectedPRDataGridView.RowHeadersVisible = false;
			this._SelectedPRDataGridView.RowHeadersWidth = 35;
			this._SelectedPRDataGridView.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this._SelectedPRDataGridView.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
			this._SelectedPRDataGridView.ShowEditingIcon = false;
			this._SelectedPRDataGridView.Size = new System.Drawing.Size(215, 160);
			this._SelectedPRDataGridView.TabIndex = 30;
			this._SelectedPRDataGridView.MouseDown += new System.Windows.Forms.MouseEventHandler(this._SelectedPRDataGridView_MouseDown);
			// 
			// _SelectedPRsLabel
			// 
			this._SelectedPRsLabel.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this._SelectedPRsLabel.AutoSize = true;
			this._SelectedPRsLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this._SelectedPRsLabel.Location = new System.Drawing.Point(0, 0);
			this._SelectedPRsLabel.Margin = new System.Windows.Forms.Padding(0);
			this._SelectedPRsLabel.Name = "_SelectedPRsLabel";
			this._SelectedPRsLabel.Size = new System.Drawing.Size(178, 13);
			this._SelectedPRsLabel.TabIndex = 32;
			this._SelectedPRsLabel.Text = "Roads with Selected Supports";
			this._SelectedPRsLabel.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
			// 
			// _SelectedSupportsLabel
			// 
			this._SelectedSupportsLabel.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this._SelectedSupportsLabel.AutoSize = true;
			this._SignTableLayoutPanel.SetColumnSpan(this._SelectedSupportsLabel, 2);
			this._SelectedSupportsLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this._SelectedSupportsLabel.Location = new System.Drawing.Point(221, 0);
			this._SelectedSupportsLabel.Margin = new System.Windows.Forms.Padding(0);
			this._SelectedSupportsLabel.Name = "_SelectedSupportsLabel";
			this._SelectedSupportsLabel.Size = new System.Drawing.Size(150, 13);
			this._SelectedSupportsLabel.TabIndex = 33;
			this._SelectedSupportsLabel.Text = "Selected Supports on PR";
			this._SelectedSupportsLabel.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
			// 
			// _SignTableLayoutPanel
			// 
			this._SignTableLayoutPanel.ColumnCount = 4;
			this._SignTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 32.40418F));
			this._SignTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this._SignTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 51.10337F));
			this._SignTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 16.60859F));
			this._SignTableLayoutPanel.Controls.Add(this._SelectedSupportsLabel, 1, 0);
			this._SignTableLayoutPanel.Controls.Add(this._SelectedPRsLabel, 0, 0);
			this._SignTableLayoutPanel.Controls.Add(this._SelectedPRDataGridView, 0, 1);
			this._SignTableLayoutPanel.Controls.Add(this._SelectedSupportDataGridView, 1, 1);
			this._SignTableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Top;
			this._SignTableLayoutPanel.Location = new System.Drawing.Point(0, 0);
			this._SignTableLayoutPanel.Name = "_SignTableLayoutPanel";
			this._SignTableLayoutPanel.RowCount = 2;
			this._SignTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this._SignTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this._SignTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
			this._SignTableLayoutPanel.Size = new System.Drawing.Size(759, 177);
			this._SignTableLayoutPanel.TabIndex = 27;
			// 
			// dataGridViewTextBoxColumn1
			// 
			this.dataGridViewTextBoxColumn1.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
			this.dataGridViewTextBoxColumn1.DataPropertyName = "PRNo";
			this.dataGridViewTextBoxColumn1.HeaderText = "PRNo";
			this.dataGridViewTextBoxColumn1.Name = "dataGridViewTextBoxColumn1";
			this.dataGridViewTextBoxColumn1.Width = 65;
			// 
			// dataGridViewTextBoxColumn2
			// 
			this.dataGridViewTextBoxColumn2.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
			this.dataGridViewTextBoxColumn2.DataPropertyName = "Name";
			this.dataGridViewTextBoxColumn2.HeaderText = "Road Name";
			this.dataGridViewTextBoxColumn2.Name = "dataGridViewTextBoxColumn2";
			// 
			// dataGridViewTextBoxColumn3
			// 
			this.dataGridViewTextBoxColumn3.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
			this.dataGridViewTextBoxColumn3.DataPropertyName = "Milepoint";
			this.dataGridViewTextBoxColumn3.FillWeight = 95F;
			this.dataGridViewTextBoxColumn3.HeaderText = "Milepoint";
			this.dataGridViewTextBoxColumn3.Name = "dataGridViewTextBoxColumn3";
			this.dataGridViewTextBoxColumn3.Width = 55;
			// 
			// dataGridViewTextBoxColumn4
			// 
			this.dataGridViewTextBoxColumn4.DataPropertyName = "Between";
			dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
			this.dataGridViewTextBoxColumn4.DefaultCellStyle = dataGridViewCellStyle3;
			this.dataGridViewTextBoxColumn4.HeaderText = "Between Roads";
			this.dataGridViewTextBoxColumn4.Name = "dataGridViewTextBoxColumn4";
			this.dataGridViewTextBoxColumn4.Width = 108;
			// 
			// dataGridViewTextBoxColumn5
			// 
			this.dataGridViewTextBoxColumn5.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
			this.dataGridViewTextBoxColumn5.DataPropertyName = "SignsMUTCDcode";
			this.dataGridViewTextBoxColumn5.FillWeight = 161.3635F;
			this.dataGridViewTextBoxColumn5.HeaderText = "MUTCD code(s)";
			this.dataGridViewTextBoxColumn5.Name = "dataGridViewTextBoxColumn5";
			this.dataGridViewTextBoxColumn5.Width = 110;
			// 
			// dataGridViewTextBoxColumn6
			// 
			this.dataGridViewTextBoxColumn6.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
			this.dataGridViewTextBoxColumn6.DataPropertyName = "SignsMUTCDdescription";
			this.dataGridViewTextBoxColumn6.FillWeight = 37.11362F;
			this.dataGridViewTextBoxColumn6.HeaderText = "MUTCD Descriptions on Support";
			this.dataGridViewTextBoxColumn6.Name = "dataGridViewTextBoxColumn6";
			// 
			// Milepoint
			// 
			this.Milepoint.DataPropertyName = "Milepoint";
			this.Milepoint.FillWeight = 95F;
			this.Milepoint.HeaderText = "MP";
			this.Milepoint.Name = "Milepoint";
			this.Milepoint.ReadOnly = true;
			this.Milepoint.Width = 48;
			// 
			// _gcolBetween
			// 
			this._gcolBetween.DataPropertyName = "BetweenRoads";
			dataGridViewCellStyle4.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
			this._gcolBetween.DefaultCellStyle = dataGridViewCellStyle4;
			this._gcolBetween.HeaderText = "Between Roads";
			this._gcolBetween.Name = "_gcolBetween";
			this._gcolBetween.ReadOnly = true;
			this._gcolBetween.Width = 108;
			// 
			// Signs
			// 
			this.Signs.DataPropertyName = "SignsMUTCDcode";
			this.Signs.FillWeight = 161.3635F;
			this.Signs.HeaderText = "MUTCD code(s)";
			this.Signs.Name = "Signs";
			this.Signs.ReadOnly = true;
			this.Signs.Width = 109;
			// 
			// SignsMUTCDdescription
			// 
			this.SignsMUTCDdescription.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
			this.SignsMUTCDdescription.DataPropertyName = "SignsMUTCDdescription";
			this.SignsMUTCDdescription.FillWeight = 37.11362F;
			this.SignsMUTCDdescription.HeaderText = "MUTCD Descriptions on Support";
			this.SignsMUTCDdescription.Name = "SignsMUTCDdescription";
			this.SignsMUTCDdescription.ReadOnly = true;
			// 
			// PRNo
			// 
			this.PRNo.DataPropertyName = "PRNo";
			this.PRNo.HeaderText = "PRNo";
			this.PRNo.Name = "PRNo";
			this.PRNo.ReadOnly = true;
			this.PRNo.Width = 61;
			// 
			// RoadName
			// 
			this.RoadName.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
			this.RoadName.DataPropertyName = "Name";
			this.RoadName.HeaderText = "Road Name";
			this.RoadName.Name = "RoadName";
			this.RoadName.ReadOnly = true;
			// 
			// SignModuleDockParent
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(759, 587);
			this.Controls.Add(this._DockPanel);
			this.Controls.Add(this._SignTableLayoutPanel);
			this.DockAreas = ((WeifenLuo.WinFormsUI.Docking.DockAreas)((WeifenLuo.WinFormsUI.Docking.DockAreas.Float | WeifenLuo.WinFormsUI.Docking.DockAreas.Document)));
			this.Icon = global::VELVATEC.Roadsoft.Sign.Properties.Resources.sign_module_icon;
			this.Name = "SignModuleDockParent";
			this.ShowHint = WeifenLuo.WinFormsUI.Docking.DockState.Document;
			this.Text = "Sign Module";
			this.ToolTipText = "You can click-drag this tab to \'tear\' it out and position it wherever you would like on your screen.\"";
			this.DockStateChanged += new System.EventHandler(this.Form_DockStateChanged);
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.SignModuleDockParent_FormClosing);
			this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.SignModuleDockParent_FormClosed);
			this.Load += new System.EventHandler(this.Form_Load);
			this.Shown += new System.EventHandler(this.Form_Shown);
			((System.ComponentModel.ISupportInitialize)(this._SelectedSupportDataGridView)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._SelectedPRDataGridView)).EndInit();
			this._SignTableLayoutPanel.ResumeLayout(false);
			this._SignTableLayoutPanel.PerformLayout();
			this.ResumeLayout(false);

		}

		#endregion
	}
}
