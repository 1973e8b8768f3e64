namespace VELVATEC.Roadsoft.Core
{
	using System.Windows.Forms;

	partial class SelectPrMpRangeForm
	{
		System.ComponentModel.IContainer components;
		TableLayoutPanel _TableLayoutPanel;
		Label _LabelIntersections;
		Label _LabelSelectedPR;
		Button _FindPRButton;
		TextBox _PRTextBox;
		DataGridView _IntersectionsGrid;
		Label _LabelBMP;
		Label _LabelEMP;
		TextBox _BMPTextBox;
		TextBox _EMPTextBox;
		Panel _DividerPanel;
		Button _OKButton;
		Button _CancelButton;
		DataGridViewTextBoxColumn Milepoint;
		DataGridViewTextBoxColumn IntersectionName;
		DataGridViewTextBoxColumn dataGridViewTextBoxColumn1;
		DataGridViewTextBoxColumn dataGridViewTextBoxColumn2;
		ContextMenuStrip _ContextMenuStrip;
		ToolStripMenuItem _SetAsBmpMenuItem;
		ToolStripMenuItem _SetAsEmpMenuItem;
		Label _LabelHint;

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}

			base.Dispose(disposing);
		}

		void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			DataGridViewCellStyle dataGridViewCellStyle1 = new DataGridViewCellStyle();
			DataGridViewCellStyle dataGridViewCellStyle2 = new DataGridViewCellStyle();
			this._TableLayoutPanel = new TableLayoutPanel();
			this._LabelIntersections = new Label();
			this._LabelSelectedPR = new Label();
			this._FindPRButton = new Button();
			this._PRTextBox = new TextBox();
			this._IntersectionsGrid = new DataGridView();
			this.Milepoint = new DataGridViewTextBoxColumn();
			this.IntersectionName = new DataGridViewTextBoxColumn();
			this._ContextMenuStrip = new ContextMenuStrip(this.components);
			this._SetAsBmpMenuItem = new ToolStripMenuItem();
			this._SetAsEmpMenuItem = new ToolStripMenuItem();
			this._LabelBMP = new Label();
			this._LabelEMP = new Label();
			this._BMPTextBox = new TextBox();
			this._EMPTextBox = new TextBox();
			this._DividerPanel = new Panel();
			this._OKButton = new Button();
			this._CancelButton = new Button();
			this._LabelHint = new Label();
			this.dataGridViewTextBoxColumn1 = new DataGridViewTextBoxColumn();
			this.dataGridViewTextBoxColumn2 = new DataGridViewTextBoxColumn();
			this._TableLayoutPanel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this._IntersectionsGrid)).BeginInit();
			this._ContextMenuStrip.SuspendLayout();
			this.SuspendLayout();
			// 
			// _TableLayoutPanel
			// 
			this._TableLayoutPanel.ColumnCount = 4;
			this._TableLayoutPanel.ColumnStyles.Add(new ColumnStyle());
			this._TableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 25F));
			this._TableLayoutPanel.ColumnStyles.Add(new ColumnStyle());
			this._TableLayoutPanel.ColumnStyles.Add(new ColumnStyle());
			this._TableLayoutPanel.Controls.Add(this._LabelIntersections, 0, 2);
			this._TableLayoutPanel.Controls.Add(this._LabelSelectedPR, 0, 0);
			this._TableLayoutPanel.Controls.Add(this._FindPRButton, 0, 1);
			this._TableLayoutPanel.Controls.Add(this._PRTextBox, 1, 1);
			this._TableLayoutPanel.Controls.Add(this._IntersectionsGrid, 0, 3);
			this._TableLayoutPanel.Controls.Add(this._LabelBMP, 2, 4);
			this._TableLayoutPanel.Controls.Add(this._LabelEMP, 3, 4);
			this._TableLayoutPanel.Controls.Add(this._BMPTextBox, 2, 5);
			this._TableLayoutPanel.Controls.Add(this._EMPTextBox, 3, 5);
			this._TableLayoutPanel.Controls.Add(this._DividerPanel, 0, 6);
			this._TableLayoutPanel.Controls.Add(this._OKButton, 2, 7);
			this._TableLayoutPanel.Controls.Add(this._CancelButton, 3, 7);
			this._TableLayoutPanel.Controls.Add(this._LabelHint, 0, 7);
			this._TableLayoutPanel.Dock = DockStyle.Fill;
			this._TableLayoutPanel.Location = new System.Drawing.Point(0, 0);
			this._TableLayoutPanel.Name = "_TableLayoutPanel";
			this._TableLayoutPanel.RowCount = 8;
			this._TableLayoutPanel.RowStyles.Add(new RowStyle());
			this._TableLayoutPanel.RowStyles.Add(new RowStyle());
			this._TableLayoutPanel.RowStyles.Add(new RowStyle());
			this._TableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Percent, 12.5F));
			this._TableLayoutPanel.RowStyles.Add(new RowStyle());
			this._TableLayoutPanel.RowStyles.Add(new RowStyle());
			this._TableLayoutPanel.RowStyles.Add(new RowStyle());
			this._TableLayoutPanel.RowStyles.Add(new RowStyle());
			this._TableLayoutPanel.Size = new System.Drawing.Size(555, 445);
			this._TableLayoutPanel.TabIndex = 0;
			// 
			// _LabelIntersections
			// 
			this._LabelIntersections.AutoSize = true;
			this._TableLayoutPanel.SetColumnSpan(this._LabelIntersections, 4);
			this._LabelIntersections.Location = new System.Drawing.Point(3, 41);
			this._LabelIntersections.Name = "_LabelIntersections";
			this._LabelIntersections.Size = new System.Drawing.Size(70, 13);
			this._LabelIntersections.TabIndex = 3;
			this._LabelIntersections.Text = "Intersections:";
			// 
			// _LabelSelectedPR
			// 
			this._LabelSelectedPR.AutoSize = true;
			this._TableLayoutPanel.SetColumnSpan(this._LabelSelectedPR, 4);
			this._LabelSelectedPR.Location = new System.Drawing.Point(3, 0);
			this._LabelSelectedPR.Name = "_LabelSelectedPR";
			this._LabelSelectedPR.Size = new System.Drawing.Size(70, 13);
			this._LabelSelectedPR.TabIndex = 0;
			this._LabelSelectedPR.Text = "Selected PR:";
			// 
			// _FindPRButton
			// 
			this._FindPRButton.Anchor = AnchorStyles.Left;
			this._FindPRButton.AutoSizeMode = AutoSizeMode.GrowAndShrink;
			this._FindPRButton.Location = new System.Drawing.Point(3, 16);
			this._FindPRButton.Name = "_FindPRButton";
			this._FindPRButton.Size = new System.Drawing.Size(24, 22);
			this._FindPRButton.TabIndex = 1;
			this._FindPRButton.UseVisualStyleBackColor = true;
			this._FindPRButton.Click += new System.EventHandler(this._FindPRButton_Click);
			// 
			// _PRTextBox
			// 
			this._PRTextBox.Anchor = (AnchorStyles.Left | AnchorStyles.Right);
			this._TableLayoutPanel.SetColumnSpan(this._PRTextBox, 3);
			this._PRTextBox.Location = new System.Drawing.Point(33, 17);
			this._PRTextBox.Name = "_PRTextBox";
			this._PRTextBox.ReadOnly = true;
			this._PRTextBox.Size = new System.Drawing.Size(519, 20);
			this._PRTextBox.TabIndex = 2;
			// 
			// _IntersectionsGrid
			// 
			this._IntersectionsGrid.AllowUserToAddRows = false;
			this._IntersectionsGrid.AllowUserToDeleteRows = false;
			this._IntersectionsGrid.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.DisplayedCells;
			this._IntersectionsGrid.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this._IntersectionsGrid.Columns.AddRange(new DataGridViewColumn[] {
				this.Milepoint,
				this.IntersectionName});
			this._TableLayoutPanel.SetColumnSpan(this._IntersectionsGrid, 4);
			this._IntersectionsGrid.ContextMenuStrip = this._ContextMenuStrip;
			this._IntersectionsGrid.Dock = DockStyle.Fill;
			this._IntersectionsGrid.EditMode = DataGridViewEditMode.EditProgrammatically;
			this._IntersectionsGrid.Location = new System.Drawing.Point(3, 57);
			this._IntersectionsGrid.MultiSelect = false;
			this._IntersectionsGrid.Name = "_IntersectionsGrid";
			this._IntersectionsGrid.ReadOnly = true;
			this._IntersectionsGrid.RowHeadersVisible = false;
			this._IntersectionsGrid.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
			this._IntersectionsGrid.Size = new System.Drawing.Size(549, 303);
			this._IntersectionsGrid.TabIndex = 4;
			this._IntersectionsGrid.CellContextMenuStripNeeded += new DataGridViewCellContextMenuStripNeededEventHandler(this._IntersectionsGrid_CellContextMenuStripNeeded);
			// 
			// Milepoint
			// 
			this.Milepoint.DataPropertyName = "MP";
			dataGridViewCellStyle1.Format = "N3";
			dataGridViewCellStyle1.NullValue = null;
			this.Milepoint.DefaultCellStyle = dataGridViewCellStyle1;
			this.Milepoint.HeaderText = "Milepoint";
			this.Milepoint.Name = "Milepoint";
			this.Milepoint.ReadOnly = true;
			this.Milepoint.Width = 74;
			// 
			// IntersectionName
			// 
			this.IntersectionName.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
			this.IntersectionName.DataPropertyName = "IntName";
			this.IntersectionName.HeaderText = "Intersection Name";
			this.IntersectionName.Name = "IntersectionName";
			this.IntersectionName.ReadOnly = true;
			// 
			// _ContextMenuStrip
			// 
			this._ContextMenuStrip.Items.AddRange(new ToolStripItem[] {
				this._SetAsBmpMenuItem,
				this._SetAsEmpMenuItem});
			this._ContextMenuStrip.Name = "_ContextMenuStrip";
			this._ContextMenuStrip.Size = new System.Drawing.Size(187, 48);
			this._ContextMenuStrip.Opening += new System.ComponentModel.CancelEventHandler(this._ContextMenuStrip_Opening);
			// 
			// _SetAsBmpMenuItem
			// 
			this._SetAsBmpMenuItem.Name = "_SetAsBmpMenuItem";
			this._SetAsBmpMenuItem.Size = new System.Drawing.Size(186, 22);
			this._SetAsBmpMenuItem.Text = "Set Milepoint as BMP";
			this._SetAsBmpMenuItem.Click += new System.EventHandler(this._SetAsBmpMenuItem_Click);
			// 
			// _SetAsEmpMenuItem
			// 
			this._SetAsEmpMenuItem.Name = "_SetAsEmpMenuItem";
			this._SetAsEmpMenuItem.Size = new System.Drawing.Size(186, 22);
			this._SetAsEmpMenuItem.Text = "Set Milepoint as EMP";
			this._SetAsEmpMenuItem.Click += new System.EventHandler(this._SetAsEmpMenuItem_Click);
			// 
			// _LabelBMP
			// 
			this._LabelBMP.AutoSize = true;
			this._LabelBMP.Location = new System.Drawing.Point(406, 363);
			this._LabelBMP.Name = "_LabelBMP";
			this._LabelBMP.Size = new System.Drawing.Size(33, 13);
			this._LabelBMP.TabIndex = 5;
			this._LabelBMP.Text = "BMP:";
			// 
			// _LabelEMP
			// 
			this._LabelEMP.AutoSize = true;
			this._LabelEMP.Location = new System.Drawing.Point(482, 363);
			this._LabelEMP.Name = "_LabelEMP";
			this._LabelEMP.Size = new System.Drawing.Size(33, 13);
			this._LabelEMP.TabIndex = 6;
			this._LabelEMP.Text = "EMP:";
			// 
			// _BMPTextBox
			// 
			this._BMPTextBox.Enabled = false;
			this._BMPTextBox.Location = new System.Drawing.Point(406, 379);
			this._BMPTextBox.Name = "_BMPTextBox";
			this._BMPTextBox.Size = new System.Drawing.Size(70, 20);
			this._BMPTextBox.TabIndex = 7;
			this._BMPTextBox.KeyPress += new KeyPressEventHandler(this._MPTextBox_KeyPress);
			// 
			// _EMPTextBox
			// 
			this._EMPTextBox.Enabled = false;
			this._EMPTextBox.Location = new System.Drawing.Point(482, 379);
			this._EMPTextBox.Name = "_EMPTextBox";
			this._EMPTextBox.Size = new System.Drawing.Size(70, 20);
			this._EMPTextBox.TabIndex = 8;
			this._EMPTextBox.KeyPress += new KeyPressEventHandler(this._MPTextBox_KeyPress);
			// 
			// _DividerPanel
			// 
			this._DividerPanel.Anchor = (AnchorStyles.Left | AnchorStyles.Right);
			this._DividerPanel.BorderStyle = BorderStyle.Fixed3D;
			this._TableLayoutPanel.SetColumnSpan(this._DividerPanel, 4);
			this._DividerPanel.Location = new System.Drawing.Point(3, 405);
			this._DividerPanel.Name = "_DividerPanel";
			this._DividerPanel.Size = new System.Drawing.Size(549, 4);
			this._DividerPanel.TabIndex = 9;
			// 
			// _OKButton
			// 
			this._OKButton.AutoSize = true;
			this._OKButton.AutoSizeMode = AutoSizeMode.GrowAndShrink;
			this._OKButton.Location = new System.Drawing.Point(406, 415);
			this._OKButton.MinimumSize = new System.Drawing.Size(70, 27);
			this._OKButton.Name = "_OKButton";
			this._OKButton.Padding = new Padding(2);
			this._OKButton.Size = new System.Drawing.Size(70, 27);
			this._OKButton.TabIndex = 10;
			this._OKButton.Text = "OK";
			this._OKButton.TextImageRelation = TextImageRelation.ImageBeforeText;
			this._OKButton.UseVisualStyleBackColor = true;
			this._OKButton.Click += new System.EventHandler(this._OKButton_Click);
			// 
			// _CancelButton
			// 
			this._CancelButton.AutoSize = true;
			this._CancelButton.AutoSizeMode = AutoSizeMode.GrowAndShrink;
			this._CancelButton.DialogResult = DialogResult.Cancel;
			this._CancelButton.Location = new System.Drawing.Point(482, 415);
			this._CancelButton.Name = "_CancelButton";
			this._CancelButton.Padding = new Padding(2);
			this._CancelButton.Size = new System.Drawing.Size(70, 27);
			this._CancelButton.TabIndex = 11;
			this._CancelButton.Text = "Cancel";
			this._CancelButton.TextImageRelation = TextImageRelation.ImageBeforeText;
			this._CancelButton.UseVisualStyleBackColor = true;
			// 
			// _LabelHint
			// 
			this._LabelHint.Anchor = AnchorStyles.Left;
			this._LabelHint.AutoSize = true;
			this._TableLayoutPanel.SetColumnSpan(this._LabelHint, 2);
			this._LabelHint.Location = new System.Drawing.Point(3, 422);
			this._LabelHint.Name = "_LabelHint";
			this._LabelHint.Size = new System.Drawing.Size(183, 13);
			this._LabelHint.TabIndex = 12;
			this._LabelHint.Text = "* Right-click grid for milepoint options.";
			// 
			// dataGridViewTextBoxColumn1
			// 
			this.dataGridViewTextBoxColumn1.DataPropertyName = "MP";
			dataGridViewCellStyle2.Format = "N3";
			dataGridViewCellStyle2.NullValue = null;
			this.dataGridViewTextBoxColumn1.DefaultCellStyle = dataGridViewCellStyle2;
			this.dataGridViewTextBoxColumn1.HeaderText = "Milepoint";
			this.dataGridViewTextBoxColumn1.Name = "dataGridViewTextBoxColumn1";
			this.dataGridViewTextBoxColumn1.Width = 74;
			// 
			// dataGridViewTextBoxColumn2
			// 
			this.dataGridViewTextBoxColumn2.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
			this.dataGridViewTextBoxColumn2.DataPropertyName = "IntName";
			this.dataGridViewTextBoxColumn2.HeaderText = "Intersection Name";
			this.dataGridViewTextBoxColumn2.Name = "dataGridViewTextBoxColumn2";
			// 
			// SelectPrMpRangeForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.CancelButton = this._CancelButton;
			this.ClientSize = new System.Drawing.Size(555, 445);
			this.Controls.Add(this._TableLayoutPanel);
			this.Icon = Properties.Resources.line_icon;
			this.MinimizeBox = false;
			this.Name = "SelectPrMpRangeForm";
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = "Select PR/Milepoint Range";
			this.Load += new System.EventHandler(this.Form_Load);
			this._TableLayoutPanel.ResumeLayout(false);
			this._TableLayoutPanel.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this._IntersectionsGrid)).EndInit();
			this._ContextMenuStrip.ResumeLayout(false);
			this.ResumeLayout(false);
		}
	}
}
