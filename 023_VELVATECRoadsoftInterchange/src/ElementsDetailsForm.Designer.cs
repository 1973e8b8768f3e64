namespace VELVATEC.Roadsoft.Interchange
{
	partial class ElementsDetailsForm
	{
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		#region Component Designer generated code

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
			this._ElementsDataGridView = new System.Windows.Forms.DataGridView();
			this._RootSplitContainer = new System.Windows.Forms.SplitContainer();
			this._DetailsTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
			this._ElementsPropertyGrid = new VisualHint.SmartPropertyGrid.PropertyGrid();
			this._ElementDetailsLabel = new System.Windows.Forms.Label();
			this._SaveTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
			this._RevertButton = new System.Windows.Forms.Button();
			this._SaveButton = new System.Windows.Forms.Button();
			this._ToolTips = new System.Windows.Forms.ToolTip(this.components);
			this._PRNoColumn = new System.Windows.Forms.DataGridViewLinkColumn();
			this._BMPColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this._EMPColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this._ElementTypeColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.ControlSection = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.CSBMP = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.CSEMP = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this._ElementDescriptionColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
			((System.ComponentModel.ISupportInitialize)(this._ElementsDataGridView)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._RootSplitContainer)).BeginInit();
			this._RootSplitContainer.Panel1.SuspendLayout();
			this._RootSplitContainer.Panel2.SuspendLayout();
			this._RootSplitContainer.SuspendLayout();
			this._DetailsTableLayoutPanel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this._ElementsPropertyGrid)).BeginInit();
			this._SaveTableLayoutPanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// _ElementsDataGridView
			// 
			this._ElementsDataGridView.AllowUserToAddRows = false;
			this._ElementsDataGridView.AllowUserToDeleteRows = false;
			this._ElementsDataGridView.AllowUserToOrderColumns = true;
			this._ElementsDataGridView.AllowUserToResizeRows = false;
			dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
			dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
			dataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
			dataGridViewCellStyle1.SelectionBackColor = System.Drawing.Color.Khaki;
			dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.Desktop;
			dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
			this._ElementsDataGridView.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
			this._ElementsDataGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this._ElementsDataGridView.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this._PRNoColumn,
            this._BMPColumn,
            this._EMPColumn,
            this._ElementTypeColumn,
            this.ControlSection,
            this.CSBMP,
            this.CSEMP,
            this._ElementDescriptionColumn});
			dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
			dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Window;
			dataGridViewCellStyle2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.ControlText;
			dataGridViewCellStyle2.SelectionBackColor = System.Drawing.Color.Khaki;
			dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.ControlText;
			dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
			this._ElementsDataGridView.DefaultCellStyle = dataGridViewCellStyle2;
			this._ElementsDataGridView.Dock = System.Windows.Forms.DockStyle.Fill;
			this._ElementsDataGridView.EditMode = System.Windows.Forms.DataGridViewEditMode.EditProgrammatically;
			this._ElementsDataGridView.Location = new System.Drawing.Point(0, 0);
			this._ElementsDataGridView.MultiSelect = false;
			this._ElementsDataGridView.Name = "_ElementsDataGridView";
			this._ElementsDataGridView.ReadOnly = true;
			this._ElementsDataGridView.RowHeadersVisible = false;
			this._ElementsDataGridView.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
			this._ElementsDataGridView.ShowCellErrors = false;
			this._ElementsDataGridView.ShowEditingIcon = false;
			this._ElementsDataGridView.ShowRowErrors = false;
			this._ElementsDataGridView.Size = new System.Drawing.Size(527, 117);
			this._ElementsDataGridView.TabIndex = 0;
			this._ElementsDataGridView.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this._ElementsDataGridView_CellContentClick);
			this._ElementsDataGridView.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this._ElementsDataGridView_CellDoubleClick);
			this._ElementsDataGridView.RowValidating += new System.Windows.Forms.DataGridViewCellCancelEventHandler(this._ElementsDataGridView_RowValidating);
			this._ElementsDataGridView.SelectionChanged += new System.EventHandler(this._ElementsDataGridView_SelectionChanged);
			
			this._RootSplitContainer.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this._RootSplitContainer.Dock = System.Windows.Forms.DockStyle.Fill;
			this._RootSplitContainer.Location = new System.Drawing.Point(0, 0);
			this._RootSplitContainer.Name = "_RootSplitContainer";
			this._RootSplitContainer.Orientation = System.Windows.Forms.Orientation.Horizontal;
			
			// 
			// _RootSplitContainer.Panel1
			// 
			this._RootSplitContainer.Panel1.Controls.Add(this._ElementsDataGridView);
			// 
			// _RootSplitContainer.Panel2
			// 
			this._RootSplitContainer.Panel2.Controls.Add(this._DetailsTableLayoutPanel);
			this._RootSplitContainer.Size = new System.Drawing.Size(529, 474);
			this._RootSplitContainer.SplitterDistance = 119;
			this._RootSplitContainer.TabIndex = 28;
			// 
			// _DetailsTableLayoutPanel
			// 
			this._DetailsTableLayoutPanel.ColumnCount = 2;
			this._DetailsTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 33.33333F));
			this._DetailsTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this._DetailsTableLayoutPanel.Controls.Add(this._ElementsPropertyGrid, 0, 1);
			this._DetailsTableLayoutPanel.Controls.Add(this._ElementDetailsLabel, 0, 0);
			this._DetailsTableLayoutPanel.Controls.Add(this._SaveTableLayoutPanel, 1, 0);
			this._DetailsTableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this._DetailsTableLayoutPanel.Location = new System.Drawing.Point(0, 0);
			this._DetailsTableLayoutPanel.Name = "_DetailsTableLayoutPanel";
			this._DetailsTableLayoutPanel.RowCount = 2;
			this._DetailsTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this._DetailsTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this._DetailsTableLayoutPanel.Size = new System.Drawing.Size(527, 349);
			this._DetailsTableLayoutPanel.TabIndex = 1;
			// 
			// _ElementsPropertyGrid
			// 
			this._ElementsPropertyGrid.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this._DetailsTableLayoutPanel.SetColumnSpan(this._ElementsPropertyGrid, 2);
			this._ElementsPropertyGrid.Dock = System.Windows.Forms.DockStyle.Fill;
			this._ElementsPropertyGrid.GridColor = System.Drawing.SystemColors.GradientActiveCaption;
			this._ElementsPropertyGrid.HighlightedTextColor = System.Drawing.SystemColors.ControlText;
			this._ElementsPropertyGrid.Location = new System.Drawing.Point(3, 32);
			this._ElementsPropertyGrid.Name = "_ElementsPropertyGrid";
			this._ElementsPropertyGrid.NavigationKeyMode = VisualHint.SmartPropertyGrid.PropertyGrid.NavigationKeyModes.Default;
			this._ElementsPropertyGrid.PropertyLabelBackColor = System.Drawing.SystemColors.Window;
			this._ElementsPropertyGrid.PropertyValueBackColor = System.Drawing.SystemColors.Window;
			this._ElementsPropertyGrid.ReadOnlyForeColor = System.Drawing.SystemColors.InactiveCaption;
			this._ElementsPropertyGrid.SelectedBackColor = System.Drawing.Color.Khaki;
			this._ElementsPropertyGrid.SelectedNotFocusedBackColor = System.Drawing.Color.LemonChiffon;
			this._ElementsPropertyGrid.Size = new System.Drawing.Size(521, 314);
			this._ElementsPropertyGrid.TabIndex = 0;
			this._ElementsPropertyGrid.TabKeyNavigationMode = VisualHint.SmartPropertyGrid.PropertyGrid.TabKeyNavigationModes.Default;
			this._ElementsPropertyGrid.ToolTipMode = VisualHint.SmartPropertyGrid.PropertyGrid.ToolTipModes.EditableProps;
			// 
			// _ElementDetailsLabel
			// 
			this._ElementDetailsLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this._ElementDetailsLabel.AutoSize = true;
			this._ElementDetailsLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this._ElementDetailsLabel.Location = new System.Drawing.Point(3, 16);
			this._ElementDetailsLabel.Margin = new System.Windows.Forms.Padding(3, 3, 3, 0);
			this._ElementDetailsLabel.Name = "_ElementDetailsLabel";
			this._ElementDetailsLabel.Size = new System.Drawing.Size(153, 13);
			this._ElementDetailsLabel.TabIndex = 0;
			this._ElementDetailsLabel.Text = "Selected Element Details:";
			// 
			// _SaveTableLayoutPanel
			// 
			this._SaveTableLayoutPanel.Anchor = System.Windows.Forms.AnchorStyles.None;
			this._SaveTableLayoutPanel.AutoSize = true;
			this._SaveTableLayoutPanel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this._SaveTableLayoutPanel.ColumnCount = 2;
			this._SaveTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this._SaveTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this._SaveTableLayoutPanel.Controls.Add(this._RevertButton, 0, 0);
			this._SaveTableLayoutPanel.Controls.Add(this._SaveButton, 1, 0);
			this._SaveTableLayoutPanel.Enabled = false;
			this._SaveTableLayoutPanel.Location = new System.Drawing.Point(392, 0);
			this._SaveTableLayoutPanel.Margin = new System.Windows.Forms.Padding(0);
			this._SaveTableLayoutPanel.Name = "_SaveTableLayoutPanel";
			this._SaveTableLayoutPanel.RowCount = 1;
			this._SaveTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this._SaveTableLayoutPanel.Size = new System.Drawing.Size(135, 29);
			this._SaveTableLayoutPanel.TabIndex = 34;
			// 
			// _RevertButton
			// 
			this._RevertButton.AutoSize = true;
			this._RevertButton.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this._RevertButton.Location = new System.Drawing.Point(3, 3);
			this._RevertButton.Name = "_RevertButton";
			this._RevertButton.Size = new System.Drawing.Size(65, 23);
			this._RevertButton.TabIndex = 1;
			this._RevertButton.Text = "Revert";
			this._RevertButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
			this._ToolTips.SetToolTip(this._RevertButton, "Revert/Undo All Changes");
			this._RevertButton.UseVisualStyleBackColor = true;
			this._RevertButton.Click += new System.EventHandler(this._RevertButton_Click);
			// 
			// _SaveButton
			// 
			this._SaveButton.AutoSize = true;
			this._SaveButton.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this._SaveButton.Location = new System.Drawing.Point(74, 3);
			this._SaveButton.Name = "_SaveButton";
			this._SaveButton.Size = new System.Drawing.Size(58, 23);
			this._SaveButton.TabIndex = 0;
			this._SaveButton.Text = "Save";
			this._SaveButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
			this._ToolTips.SetToolTip(this._SaveButton, "Save Changes to Database");
			this._SaveButton.UseVisualStyleBackColor = true;
			this._SaveButton.Click += new System.EventHandler(this._SaveButton_Click);
			// 
			// _PRNoColumn
			// 
			this._PRNoColumn.DataPropertyName = "PR";
			this._PRNoColumn.HeaderText = "PR";
			this._PRNoColumn.Name = "_PRNoColumn";
			this._PRNoColumn.ReadOnly = true;
			this._PRNoColumn.Resizable = System.Windows.Forms.DataGridViewTriState.True;
			this._PRNoColumn.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
			this._PRNoColumn.ToolTipText = "Click to flash the interchange on the map.";
			this._PRNoColumn.VisitedLinkColor = System.Drawing.Color.Blue;
			this._PRNoColumn.Width = 47;
			// 
			// _BMPColumn
			// 
			this._BMPColumn.DataPropertyName = "BMP";
			this._BMPColumn.HeaderText = "BMP";
			this._BMPColumn.Name = "_BMPColumn";
			this._BMPColumn.ReadOnly = true;
			this._BMPColumn.Width = 55;
			// 
			// _EMPColumn
			// 
			this._EMPColumn.DataPropertyName = "EMP";
			this._EMPColumn.HeaderText = "EMP";
			this._EMPColumn.Name = "_EMPColumn";
			this._EMPColumn.ReadOnly = true;
			this._EMPColumn.Width = 55;
			// 
			// _ElementTypeColumn
			// 
			this._ElementTypeColumn.DataPropertyName = "Type";
			this._ElementTypeColumn.HeaderText = "Type";
			this._ElementTypeColumn.Name = "_ElementTypeColumn";
			this._ElementTypeColumn.ReadOnly = true;
			this._ElementTypeColumn.Width = 56;
			// 
			// ControlSection
			// 
			this.ControlSection.DataPropertyName = "ControlSection";
			this.ControlSection.HeaderText = "CS";
			this.ControlSection.Name = "ControlSection";
			this.ControlSection.ReadOnly = true;
			this.ControlSection.Width = 46;
			// 
			// CSBMP
			// 
			this.CSBMP.DataPropertyName = "CSBMP";
			this.CSBMP.HeaderText = "CS Bmp";
			this.CSBMP.Name = "CSBMP";
			this.CSBMP.ReadOnly = true;
			this.CSBMP.Width = 45;
			// 
			// CSEMP
			// 
			this.CSEMP.DataPropertyName = "CSEMP";
			this.CSEMP.HeaderText = "CS Emp";
			this.CSEMP.Name = "CSEMP";
			this.CSEMP.ReadOnly = true;
			this.CSEMP.Width = 45;
			// 
			// _ElementDescriptionColumn
			// 
			this._ElementDescriptionColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
			this._ElementDescriptionColumn.DataPropertyName = "Description";
			this._ElementDescriptionColumn.HeaderText = "Description";
			this._ElementDescriptionColumn.Name = "_ElementDescriptionColumn";
			this._ElementDescriptionColumn.ReadOnly = true;
			// 
			// ElementsDetailsForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(529, 474);
			this.CloseButton = false;
			this.CloseButtonVisible = false;
			this.Controls.Add(this._RootSplitContainer);
			this.HideOnClose = true;
			this.Icon = Properties.Resources.arrow_switch_icon;
			this.Name = "ElementsDetailsForm";
			this.ShowHint = WeifenLuo.WinFormsUI.Docking.DockState.Document;
			this.TabText = "Elements";
			this.Text = "Element Details";
			((System.ComponentModel.ISupportInitialize)(this._ElementsDataGridView)).EndInit();
			this._RootSplitContainer.Panel1.ResumeLayout(false);
			this._RootSplitContainer.Panel2.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this._RootSplitContainer)).EndInit();
			this._RootSplitContainer.ResumeLayout(false);
			this._DetailsTableLayoutPanel.ResumeLayout(false);
			this._DetailsTableLayoutPanel.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this._ElementsPropertyGrid)).EndInit();
			this._SaveTableLayoutPanel.ResumeLayout(false);
			this._SaveTableLayoutPanel.PerformLayout();
			this.ResumeLayout(false);

		}

		#endregion

		private System.Windows.Forms.DataGridView _ElementsDataGridView;
		private System.Windows.Forms.SplitContainer _RootSplitContainer;
		private System.Windows.Forms.TableLayoutPanel _DetailsTableLayoutPanel;
		private VisualHint.SmartPropertyGrid.PropertyGrid _ElementsPropertyGrid;
		private System.Windows.Forms.Label _ElementDetailsLabel;
		private System.Windows.Forms.TableLayoutPanel _SaveTableLayoutPanel;
		private System.Windows.Forms.Button _SaveButton;
		private System.Windows.Forms.ToolTip _ToolTips;
		private System.Windows.Forms.Button _RevertButton;
		private System.Windows.Forms.DataGridViewLinkColumn _PRNoColumn;
		private System.Windows.Forms.DataGridViewTextBoxColumn _BMPColumn;
		private System.Windows.Forms.DataGridViewTextBoxColumn _EMPColumn;
		private System.Windows.Forms.DataGridViewTextBoxColumn _ElementTypeColumn;
		private System.Windows.Forms.DataGridViewTextBoxColumn ControlSection;
		private System.Windows.Forms.DataGridViewTextBoxColumn CSBMP;
		private System.Windows.Forms.DataGridViewTextBoxColumn CSEMP;
		private System.Windows.Forms.DataGridViewTextBoxColumn _ElementDescriptionColumn;
	}
}
