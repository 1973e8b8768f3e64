namespace VELVATEC.Roadsoft.Core.Plugins
{
	partial class UserAddEditForm
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		#region Windows Form Designer generated code

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (this.components != null))
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this._TableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
			this._LabelLoginID = new System.Windows.Forms.Label();
			this._LabelFirstName = new System.Windows.Forms.Label();
			this._LabelLastName = new System.Windows.Forms.Label();
			this._LoginIDTextBox = new System.Windows.Forms.TextBox();
			this._FirstNameTextBox = new System.Windows.Forms.TextBox();
			this._LastNameTextBox = new System.Windows.Forms.TextBox();
			this._PowerUserCheckBox = new System.Windows.Forms.CheckBox();
			this._PermsGrid = new VisualHint.SmartPropertyGrid.PropertyGrid();
			this._DividerPanel = new System.Windows.Forms.Panel();
			this._CancelButton = new System.Windows.Forms.Button();
			this._SaveButton = new System.Windows.Forms.Button();
			this._SuperTooltip = new C1.Win.C1SuperTooltip.C1SuperTooltip(this.components);
			this._LabelRequired = new System.Windows.Forms.Label();
			this._LabelRightClick = new System.Windows.Forms.Label();
			this._ContextMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
			this._MenuReadOnly = new System.Windows.Forms.ToolStripMenuItem();
			this._MenuReadWrite = new System.Windows.Forms.ToolStripMenuItem();
			this._MenuNoAccess = new System.Windows.Forms.ToolStripMenuItem();
			this._TableLayoutPanel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this._PermsGrid)).BeginInit();
			this._ContextMenu.SuspendLayout();
			this.SuspendLayout();
			// 
			// _TableLayoutPanel
			// 
			this._TableLayoutPanel.ColumnCount = 3;
			this._TableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this._TableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this._TableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this._TableLayoutPanel.Controls.Add(this._LabelLoginID, 0, 0);
			this._TableLayoutPanel.Controls.Add(this._LabelFirstName, 0, 2);
			this._TableLayoutPanel.Controls.Add(this._LabelLastName, 0, 4);
			this._TableLayoutPanel.Controls.Add(this._LoginIDTextBox, 0, 1);
			this._TableLayoutPanel.Controls.Add(this._FirstNameTextBox, 0, 3);
			this._TableLayoutPanel.Controls.Add(this._LastNameTextBox, 0, 5);
			this._TableLayoutPanel.Controls.Add(this._PowerUserCheckBox, 0, 6);
			this._TableLayoutPanel.Controls.Add(this._PermsGrid, 1, 0);
			this._TableLayoutPanel.Controls.Add(this._DividerPanel, 0, 9);
			this._TableLayoutPanel.Controls.Add(this._CancelButton, 2, 10);
			this._TableLayoutPanel.Controls.Add(this._SaveButton, 1, 10);
			this._TableLayoutPanel.Controls.Add(this._LabelRequired, 0, 10);
			this._TableLayoutPanel.Controls.Add(this._LabelRightClick, 1, 8);
			this._TableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this._TableLayoutPanel.Location = new System.Drawing.Point(0, 0);
			this._TableLayoutPanel.Name = "_TableLayoutPanel";
			this._TableLayoutPanel.RowCount = 11;
			this._TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this._TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this._TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this._TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this._TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this._TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this._TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this._TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 66.66666F));
			this._TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this._TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this._TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this._TableLayoutPanel.Size = new System.Drawing.Size(606, 333);
			this._TableLayoutPanel.TabIndex = 0;
			// 
			// _LabelLoginID
			// 
			this._LabelLoginID.AutoSize = true;
			this._LabelLoginID.ForeColor = System.Drawing.Color.FromArgb(192, 0, 0);
			this._LabelLoginID.Location = new System.Drawing.Point(3, 1);
			this._LabelLoginID.Margin = new System.Windows.Forms.Padding(3, 1, 3, 0);
			this._LabelLoginID.Name = "_LabelLoginID";
			this._LabelLoginID.Size = new System.Drawing.Size(57, 13);
			this._LabelLoginID.TabIndex = 0;
			this._LabelLoginID.Text = "* Login ID:";
			// 
			// _LabelFirstName
			// 
			this._LabelFirstName.AutoSize = true;
			this._LabelFirstName.ForeColor = System.Drawing.SystemColors.ControlText;
			this._LabelFirstName.Location = new System.Drawing.Point(3, 41);
			this._LabelFirstName.Margin = new System.Windows.Forms.Padding(3, 1, 3, 0);
			this._LabelFirstName.Name = "_LabelFirstName";
			this._LabelFirstName.Size = new System.Drawing.Size(60, 13);
			this._LabelFirstName.TabIndex = 1;
			this._LabelFirstName.Text = "First Name:";
			// 
			// _LabelLastName
			// 
			this._LabelLastName.AutoSize = true;
			this._LabelLastName.ForeColor = System.Drawing.SystemColors.ControlText;
			this._LabelLastName.Location = new System.Drawing.Point(3, 81);
			this._LabelLastName.Margin = new System.Windows.Forms.Padding(3, 1, 3, 0);
			this._LabelLastName.Name = "_LabelLastName";
			this._LabelLastName.Size = new System.Drawing.Size(61, 13);
			this._LabelLastName.TabIndex = 2;
			this._LabelLastName.Text = "Last Name:";
			// 
			// _LoginIDTextBox
			// 
			this._LoginIDTextBox.Location = new System.Drawing.Point(3, 17);
			this._LoginIDTextBox.MaxLength = 25;
			this._LoginIDTextBox.Name = "_LoginIDTextBox";
			this._LoginIDTextBox.Size = new System.Drawing.Size(150, 20);
			this._LoginIDTextBox.TabIndex = 4;
			// 
			// _FirstNameTextBox
			// 
			this._FirstNameTextBox.Location = new System.Drawing.Point(3, 57);
			this._FirstNameTextBox.MaxLength = 50;
			this._FirstNameTextBox.Name = "_FirstNameTextBox";
			this._FirstNameTextBox.Size = new System.Drawing.Size(245, 20);
			this._FirstNameTextBox.TabIndex = 5;
			// 
			// _LastNameTextBox
			// 
			this._LastNameTextBox.Location = new System.Drawing.Point(3, 97);
			this._LastNameTextBox.MaxLength = 255;
			this._LastNameTextBox.Name = "_LastNameTextBox";
			this._LastNameTextBox.Size = new System.Drawing.Size(245, 20);
			this._LastNameTextBox.TabIndex = 6;
			// 
			// _PowerUserCheckBox
			// 
			this._PowerUserCheckBox.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
			this._PowerUserCheckBox.AutoSize = true;
			this._PowerUserCheckBox.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
			this._PowerUserCheckBox.Location = new System.Drawing.Point(167, 123);
			this._PowerUserCheckBox.Name = "_PowerUserCheckBox";
			this._PowerUserCheckBox.Size = new System.Drawing.Size(81, 17);
			this._PowerUserCheckBox.TabIndex = 7;
			this._PowerUserCheckBox.Text = "Power User";
			this._PowerUserCheckBox.TextAlign = System.Drawing.ContentAlignment.TopLeft;
			this._PowerUserCheckBox.UseVisualStyleBackColor = true;
			this._PowerUserCheckBox.CheckedChanged += new System.EventHandler(this._PowerUserCheckBox_CheckedChanged);
			// 
			// _PermsGrid
			// 
			this._PermsGrid.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this._TableLayoutPanel.SetColumnSpan(this._PermsGrid, 2);
			this._PermsGrid.CommentsHeight = 35;
			this._PermsGrid.ContextMenuStrip = this._ContextMenu;
			this._PermsGrid.DisabledForeColor = System.Drawing.Color.RoyalBlue;
			this._PermsGrid.Dock = System.Windows.Forms.DockStyle.Fill;
			this._PermsGrid.GridColor = System.Drawing.Color.LightSteelBlue;
			this._PermsGrid.Location = new System.Drawing.Point(254, 3);
			this._PermsGrid.Name = "_PermsGrid";
			this._PermsGrid.NavigationKeyMode = VisualHint.SmartPropertyGrid.PropertyGrid.NavigationKeyModes.WindowsExplorerStyle;
			this._PermsGrid.PropertyLabelBackColor = System.Drawing.Color.WhiteSmoke;
			this._PermsGrid.PropertyValueBackColor = System.Drawing.SystemColors.Window;
			this._PermsGrid.ReadOnlyForeColor = System.Drawing.SystemColors.GradientActiveCaption;
			this._TableLayoutPanel.SetRowSpan(this._PermsGrid, 8);
			this._PermsGrid.SelectedNotFocusedBackColor = System.Drawing.Color.LightSteelBlue;
			this._PermsGrid.Size = new System.Drawing.Size(349, 270);
			this._PermsGrid.TabIndex = 8;
			this._PermsGrid.Text = "propertyGrid1";
			this._PermsGrid.PropertyChanged += new VisualHint.SmartPropertyGrid.PropertyGrid.PropertyChangedEventHandler(this._PermsGrid_PropertyChanged);
			// 
			// _DividerPanel
			// 
			this._DividerPanel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
			this._DividerPanel.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this._TableLayoutPanel.SetColumnSpan(this._DividerPanel, 3);
			this._DividerPanel.Location = new System.Drawing.Point(3, 293);
			this._DividerPanel.Name = "_DividerPanel";
			this._DividerPanel.Size = new System.Drawing.Size(600, 4);
			this._DividerPanel.TabIndex = 9;
			// 
			// _CancelButton
			// 
			this._CancelButton.AutoSize = true;
			this._CancelButton.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this._CancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this._CancelButton.Location = new System.Drawing.Point(533, 303);
			this._CancelButton.Name = "_CancelButton";
			this._CancelButton.Padding = new System.Windows.Forms.Padding(2);
			this._CancelButton.Size = new System.Drawing.Size(70, 27);
			this._CancelButton.TabIndex = 11;
			this._CancelButton.Text = "Cancel";
			this._CancelButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
			this._CancelButton.UseVisualStyleBackColor = true;
			// 
			// _SaveButton
			// 
			this._SaveButton.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
			this._SaveButton.AutoSize = true;
			this._SaveButton.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this._SaveButton.Location = new System.Drawing.Point(457, 303);
			this._SaveButton.MinimumSize = new System.Drawing.Size(70, 27);
			this._SaveButton.Name = "_SaveButton";
			this._SaveButton.Padding = new System.Windows.Forms.Padding(2);
			this._SaveButton.Size = new System.Drawing.Size(70, 27);
			this._SaveButton.TabIndex = 10;
			this._SaveButton.Text = "Save";
			this._SaveButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
			this._SaveButton.UseVisualStyleBackColor = true;
			this._SaveButton.Click += new System.EventHandler(this._SaveButton_Click);
			// 
			// _SuperTooltip
			// 
			this._SuperTooltip.Font = new System.Drawing.Font("Tahoma", 8F);
			this._SuperTooltip.SetToolTip(this._PowerUserCheckBox, "A Roadsoft Power User has more rights than a standard user: \r\n <ul><li>Run DB Scr" +
        "ipts</li>\r\n <li>Import Roadsoft Data</li>\r\n <li>Perform Data Migration</li>\r\n <l" +
        "i>Add/Edit other users</li></li>");
			// 
			// _LabelRequired
			// 
			this._LabelRequired.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this._LabelRequired.AutoSize = true;
			this._LabelRequired.ForeColor = System.Drawing.Color.FromArgb(192, 0, 0);
			this._LabelRequired.Location = new System.Drawing.Point(3, 310);
			this._LabelRequired.Name = "_LabelRequired";
			this._LabelRequired.Size = new System.Drawing.Size(74, 13);
			this._LabelRequired.TabIndex = 12;
			this._LabelRequired.Text = "* required field";
			// 
			// _LabelRightClick
			// 
			this._LabelRightClick.AutoSize = true;
			this._LabelRightClick.Location = new System.Drawing.Point(254, 277);
			this._LabelRightClick.Margin = new System.Windows.Forms.Padding(3, 1, 3, 0);
			this._LabelRightClick.Name = "_LabelRightClick";
			this._LabelRightClick.Size = new System.Drawing.Size(189, 13);
			this._LabelRightClick.TabIndex = 13;
			this._LabelRightClick.Text = "Right-click permissions grid for options.";
			// 
			// _ContextMenu
			// 
			this._ContextMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this._MenuNoAccess,
            this._MenuReadOnly,
            this._MenuReadWrite});
			this._ContextMenu.Name = "_ContextMenu";
			this._ContextMenu.Size = new System.Drawing.Size(274, 92);
			// 
			// _MenuReadOnly
			// 
			this._MenuReadOnly.Name = "_MenuReadOnly";
			this._MenuReadOnly.Size = new System.Drawing.Size(273, 22);
			this._MenuReadOnly.Text = "Set all modules to \'Read-only access\'";
			this._MenuReadOnly.Click += new System.EventHandler(this._MenuReadOnly_Click);
			// 
			// _MenuReadWrite
			// 
			this._MenuReadWrite.Name = "_MenuReadWrite";
			this._MenuReadWrite.Size = new System.Drawing.Size(273, 22);
			this._MenuReadWrite.Text = "Set all modules to \'Read/Write access\'";
			this._MenuReadWrite.Click += new System.EventHandler(this._MenuReadWrite_Click);
			// 
			// _MenuNoAccess
			// 
			this._MenuNoAccess.Name = "_MenuNoAccess";
			this._MenuNoAccess.Size = new System.Drawing.Size(273, 22);
			this._MenuNoAccess.Text = "Set all modules to \'No access\'";
			this._MenuNoAccess.Click += new System.EventHandler(this._MenuNoAccess_Click);
			// 
			// UserAddEditForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this._CancelButton;
			this.ClientSize = new System.Drawing.Size(606, 333);
			this.Controls.Add(this._TableLayoutPanel);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "UserAddEditForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Add/Edit Roadsoft User";
			this.Shown += new System.EventHandler(this.Form_Shown);
			this._TableLayoutPanel.ResumeLayout(false);
			this._TableLayoutPanel.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this._PermsGrid)).EndInit();
			this._ContextMenu.ResumeLayout(false);
			this.ResumeLayout(false);

		}

		#endregion

		private System.Windows.Forms.TableLayoutPanel _TableLayoutPanel;
		private System.Windows.Forms.Label _LabelLoginID;
		private System.Windows.Forms.Label _LabelFirstName;
		private System.Windows.Forms.Label _LabelLastName;
		private System.Windows.Forms.TextBox _LoginIDTextBox;
		private System.Windows.Forms.TextBox _FirstNameTextBox;
		private System.Windows.Forms.TextBox _LastNameTextBox;
		private System.Windows.Forms.CheckBox _PowerUserCheckBox;
		private VisualHint.SmartPropertyGrid.PropertyGrid _PermsGrid;
		private System.Windows.Forms.Panel _DividerPanel;
		private System.Windows.Forms.Button _SaveButton;
		private System.Windows.Forms.Button _CancelButton;
		private C1.Win.C1SuperTooltip.C1SuperTooltip _SuperTooltip;
		private System.Windows.Forms.Label _LabelRequired;
		private System.Windows.Forms.ContextMenuStrip _ContextMenu;
		private System.Windows.Forms.ToolStripMenuItem _MenuNoAccess;
		private System.Windows.Forms.ToolStripMenuItem _MenuReadOnly;
		private System.Windows.Forms.ToolStripMenuItem _MenuReadWrite;
		private System.Windows.Forms.Label _LabelRightClick;
	}
}
