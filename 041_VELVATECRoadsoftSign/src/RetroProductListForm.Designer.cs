using System.Windows.Forms;

namespace VELVATEC.Roadsoft.Sign {
	partial class RetroProductListForm {
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		private DataGridView _ProductDataGridView;
		private FlowLayoutPanel _FlowLayoutPanel;
		private Button _OKButton;
		private Button _CancelButton;
		private Button _EditButton;
		private Button _NewButton;
		private Button _DeleteButton;
		private DataGridViewTextBoxColumn Manufacturer;
		private DataGridViewTextBoxColumn BrandName;
		private DataGridViewTextBoxColumn SeriesNumber;
		private DataGridViewTextBoxColumn Warranty;
		private DataGridViewTextBoxColumn RetroType;
		private DataGridViewTextBoxColumn CurrentLotNumber;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing) {
			if (disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RetroProductListForm));
			this._ProductDataGridView = new System.Windows.Forms.DataGridView();
			this._FlowLayoutPanel = new System.Windows.Forms.FlowLayoutPanel();
			this._CancelButton = new System.Windows.Forms.Button();
			this._OKButton = new System.Windows.Forms.Button();
			this._EditButton = new System.Windows.Forms.Button();
			this._NewButton = new System.Windows.Forms.Button();
			this._DeleteButton = new System.Windows.Forms.Button();
			this.Manufacturer = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.BrandName = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.SeriesNumber = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.Warranty = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.RetroType = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.CurrentLotNumber = new System.Windows.Forms.DataGridViewTextBoxColumn();
			((System.ComponentModel.ISupportInitialize)(this._ProductDataGridView)).BeginInit();
			this._FlowLayoutPanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// _ProductDataGridView
			// 
			this._ProductDataGridView.AllowUserToAddRows = false;
			this._ProductDataGridView.AllowUserToDeleteRows = false;
			this._ProductDataGridView.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this._ProductDataGridView.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.AllCells;
			this._ProductDataGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this._ProductDataGridView.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Manufacturer,
            this.BrandName,
            this.SeriesNumber,
            this.Warranty,
            this.RetroType,
            this.CurrentLotNumber});
			this._ProductDataGridView.Location = new System.Drawing.Point(3, 3);
			this._ProductDataGridView.MultiSelect = false;
			this._ProductDataGridView.Name = "_ProductDataGridView";
			this._ProductDataGridView.ReadOnly = true;
			this._ProductDataGridView.RowHeadersWidth = 21;
			this._ProductDataGridView.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
			this._ProductDataGridView.Size = new System.Drawing.Size(644, 481);
			this._ProductDataGridView.TabIndex = 0;
			this._ProductDataGridView.MouseDown += new System.Windows.Forms.MouseEventHandler(this._ProductDataGridView_MouseDown);
			// 
			// _FlowLayoutPanel
			// 
			this._FlowLayoutPanel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this._FlowLayoutPanel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this._FlowLayoutPanel.Controls.Add(this._CancelButton);
			this._FlowLayoutPanel.Controls.Add(this._OKButton);
			this._FlowLayoutPanel.Controls.Add(this._EditButton);
			this._FlowLayoutPanel.Controls.Add(this._NewButton);
			this._FlowLayoutPanel.Controls.Add(this._DeleteButton);
			this._FlowLayoutPanel.FlowDirection = System.Windows.Forms.FlowDirection.RightToLeft;
			this._FlowLayoutPanel.Location = new System.Drawing.Point(0, 484);
			this._FlowLayoutPanel.Name = "_FlowLayoutPanel";
			this._FlowLayoutPanel.Size = new System.Drawing.Size(650, 32);
			this._FlowLayoutPanel.TabIndex = 1;
			this._FlowLayoutPanel.WrapContents = false;
			// 
			// _CancelButton
			// 
			this._CancelButton.Anchor = System.Windows.Forms.AnchorStyles.Right;
			this._CancelButton.Location = new System.Drawing.Point(578, 3);
			this._CancelButton.Margin = new System.Windows.Forms.Padding(1, 3, 1, 3);
			this._CancelButton.Name = "_CancelButton";
			this._CancelButton.Size = new System.Drawing.Size(71, 26);
			this._CancelButton.TabIndex = 32;
			this._CancelButton.Text = "&Cancel";
			this._CancelButton.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this._CancelButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
			this._CancelButton.UseVisualStyleBackColor = true;
			this._CancelButton.Click += new System.EventHandler(this._CancelButton_Click);
			// 
			// _OKButton
			// 
			this._OKButton.Anchor = System.Windows.Forms.AnchorStyles.Right;
			this._OKButton.Location = new System.Drawing.Point(505, 3);
			this._OKButton.Margin = new System.Windows.Forms.Padding(1, 3, 1, 3);
			this._OKButton.Name = "_OKButton";
			this._OKButton.Size = new System.Drawing.Size(71, 26);
			this._OKButton.TabIndex = 31;
			this._OKButton.Text = "&OK";
			this._OKButton.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this._OKButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
			this._OKButton.UseVisualStyleBackColor = true;
			this._OKButton.Click += new System.EventHandler(this._OKButton_Click);
			// 
			// _EditButton
			// 
			this._EditButton.Anchor = System.Windows.Forms.AnchorStyles.Right;
			this._EditButton.Location = new System.Drawing.Point(432, 3);
			this._EditButton.Margin = new System.Windows.Forms.Padding(1, 3, 1, 3);
			this._EditButton.Name = "_EditButton";
			this._EditButton.Size = new System.Drawing.Size(71, 26);
			this._EditButton.TabIndex = 33;
			this._EditButton.Text = "&Edit";
			this._EditButton.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this._EditButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
			this._EditButton.UseVisualStyleBackColor = true;
			this._EditButton.Click += new System.EventHandler(this._EditButton_Click);
			// 
			// _NewButton
			// 
			this._NewButton.Anchor = System.Windows.Forms.AnchorStyles.Right;
			this._NewButton.Location = new System.Drawing.Point(359, 3);
			this._NewButton.Margin = new System.Windows.Forms.Padding(1, 3, 1, 3);
			this._NewButton.Name = "_NewButton";
			this._NewButton.Size = new System.Drawing.Size(71, 26);
			this._NewButton.TabIndex = 34;
			this._NewButton.Text = "&New";
			this._NewButton.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this._NewButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
			this._NewButton.UseVisualStyleBackColor = true;
			this._NewButton.Click += new System.EventHandler(this._NewButton_Click);
			// 
			// _DeleteButton
			// 
			this._DeleteButton.Anchor = System.Windows.Forms.AnchorStyles.Right;
			this._DeleteButton.Location = new System.Drawing.Point(286, 3);
			this._DeleteButton.Margin = new System.Windows.Forms.Padding(1, 3, 1, 3);
			this._DeleteButton.Name = "_DeleteButton";
			this._DeleteButton.Size = new System.Drawing.Size(71, 26);
			this._DeleteButton.TabIndex = 35;
			this._DeleteButton.Text = "&Delete";
			this._DeleteButton.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this._DeleteButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
			this._DeleteButton.UseVisualStyleBackColor = true;
			this._DeleteButton.Click += new System.EventHandler(this._DeleteButton_Click);
			// 
			// Manufacturer
			// 
			this.Manufacturer.DataPropertyName = "Manufacturer";
			this.Manufacturer.HeaderText = "Manufacturer";
			this.Manufacturer.Name = "Manufacturer";
			this.Manufacturer.ReadOnly = true;
			this.Manufacturer.Width = 95;
			// 
			// BrandName
			// 
			this.BrandName.DataPropertyName = "BrandName";
			this.BrandName.HeaderText = "Brand Name";
			this.BrandName.Name = "BrandName";
			this.BrandName.ReadOnly = true;
			this.BrandName.Width = 91;
			// 
			// SeriesNumber
			// 
			this.SeriesNumber.DataPropertyName = "SeriesNumber";
			this.SeriesNumber.HeaderText = "Series Number";
			this.SeriesNumber.Name = "SeriesNumber";
			this.SeriesNumber.ReadOnly = true;
			this.SeriesNumber.Width = 101;
			// 
			// Warranty
			// 
			this.Warranty.DataPropertyName = "Warranty";
			this.Warranty.HeaderText = "Warranty";
			this.Warranty.Name = "Warranty";
			this.Warranty.ReadOnly = true;
			this.Warranty.Width = 75;
			// 
			// RetroType
			// 
			this.RetroType.DataPropertyName = "RetroType";
			this.RetroType.HeaderText = "ASTM Type";
			this.RetroType.Name = "RetroType";
			this.RetroType.ReadOnly = true;
			this.RetroType.Width = 89;
			// 
			// CurrentLotNumber
			// 
			this.CurrentLotNumber.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
			this.CurrentLotNumber.DataPropertyName = "CurrentLotNumber";
			this.CurrentLotNumber.HeaderText = "Lot #";
			this.CurrentLotNumber.Name = "CurrentLotNumber";
			this.CurrentLotNumber.ReadOnly = true;
			// 
			// RetroProductListForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(650, 516);
			this.Controls.Add(this._FlowLayoutPanel);
			this.Controls.Add(this._ProductDataGridView);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "RetroProductListForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "RetroReflectivity Products";
			this.Load += new System.EventHandler(this.RetroProductListForm_Load);
			((System.ComponentModel.ISupportInitialize)(this._ProductDataGridView)).EndInit();
			this._FlowLayoutPanel.ResumeLayout(false);
			this.ResumeLayout(false);

		}

		#endregion
	}
}
