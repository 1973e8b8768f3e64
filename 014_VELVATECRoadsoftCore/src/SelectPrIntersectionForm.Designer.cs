namespace VELVATEC.Roadsoft.Core
{
    partial class SelectPrIntersectionForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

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
        /// Required method for Designer support.
        /// </summary>
        private void InitializeComponent()
        {
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            this._TableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this._LabelIntersections = new System.Windows.Forms.Label();
            this._LabelSelectedPath = new System.Windows.Forms.Label();
            this._FindPathButton = new System.Windows.Forms.Button();
            this._PathTextBox = new System.Windows.Forms.TextBox();
            this._IntersectionsGrid = new System.Windows.Forms.DataGridView();
            this.Milepoint = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.IntersectionName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this._DividerPanel = new System.Windows.Forms.Panel();
            this._OKButton = new System.Windows.Forms.Button();
            this._CancelButton = new System.Windows.Forms.Button();
            this.dataGridViewTextBoxColumn1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this._TableLayoutPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._IntersectionsGrid)).BeginInit();
            this.SuspendLayout();
            // 
            // _TableLayoutPanel
            // 
            this._TableLayoutPanel.ColumnCount = 4;
            this._TableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this._TableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this._TableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this._TableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this._TableLayoutPanel.Controls.Add(this._LabelIntersections, 0, 2);
            this._TableLayoutPanel.Controls.Add(this._LabelSelectedPath, 0, 0);
            this._TableLayoutPanel.Controls.Add(this._FindPathButton, 0, 1);
            this._TableLayoutPanel.Controls.Add(this._PathTextBox, 1, 1);
            this._TableLayoutPanel.Controls.Add(this._IntersectionsGrid, 0, 3);
            this._TableLayoutPanel.Controls.Add(this._DividerPanel, 0, 4);
            this._TableLayoutPanel.Controls.Add(this._OKButton, 2, 5);
            this._TableLayoutPanel.Controls.Add(this._CancelButton, 3, 5);
            this._TableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this._TableLayoutPanel.Location = new System.Drawing.Point(0, 0);
            this._TableLayoutPanel.Name = "_TableLayoutPanel";
            this._TableLayoutPanel.RowCount = 6;
            this._TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 12.5F));
            this._TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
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
            // _LabelSelectedPath
            // 
            this._LabelSelectedPath.AutoSize = true;
            this._TableLayoutPanel.SetColumnSpan(this._LabelSelectedPath, 4);
            this._LabelSelectedPath.Location = new System.Drawing.Point(3, 0);
            this._LabelSelectedPath.Name = "_LabelSelectedPR";
            this._LabelSelectedPath.Size = new System.Drawing.Size(70, 13);
            this._LabelSelectedPath.TabIndex = 0;
            this._LabelSelectedPath.Text = "Selected PR:";
            // 
            // _FindPathButton
            // 
            this._FindPathButton.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this._FindPathButton.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._FindPathButton.Location = new System.Drawing.Point(3, 16);
            this._FindPathButton.Name = "_FindPRButton";
            this._FindPathButton.Size = new System.Drawing.Size(24, 22);
            this._FindPathButton.TabIndex = 1;
            this._FindPathButton.UseVisualStyleBackColor = true;
            this._FindPathButton.Click += new System.EventHandler(this._FindPathButton_Click);
            // 
            // _PathTextBox
            // 
            this._PathTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this._TableLayoutPanel.SetColumnSpan(this._PathTextBox, 3);
            this._PathTextBox.Location = new System.Drawing.Point(33, 17);
            this._PathTextBox.Name = "_PRTextBox";
            this._PathTextBox.ReadOnly = true;
            this._PathTextBox.Size = new System.Drawing.Size(519, 20);
            this._PathTextBox.TabIndex = 2;
            // 
            // _IntersectionsGrid
            // 
            this._IntersectionsGrid.AllowUserToAddRows = false;
            this._IntersectionsGrid.AllowUserToDeleteRows = false;
            this._IntersectionsGrid.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.DisplayedCells;
            this._IntersectionsGrid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this._IntersectionsGrid.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Milepoint,
            this.IntersectionName});
            this._TableLayoutPanel.SetColumnSpan(this._IntersectionsGrid, 4);
            this._IntersectionsGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this._IntersectionsGrid.EditMode = System.Windows.Forms.DataGridViewEditMode.EditProgrammatically;
            this._IntersectionsGrid.Location = new System.Drawing.Point(3, 57);
            this._IntersectionsGrid.MultiSelect = false;
            this._IntersectionsGrid.Name = "_IntersectionsGrid";
            this._IntersectionsGrid.ReadOnly = true;
            this._IntersectionsGrid.RowHeadersVisible = false;
            this._IntersectionsGrid.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this._IntersectionsGrid.Size = new System.Drawing.Size(549, 342);
            this._IntersectionsGrid.TabIndex = 4;
            this._IntersectionsGrid.DoubleClick += new System.EventHandler(this._OKButton_Click);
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
            this.IntersectionName.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.IntersectionName.DataPropertyName = "IntName";
            this.IntersectionName.HeaderText = "Intersection Name";
            this.IntersectionName.Name = "IntersectionName";
            this.IntersectionName.ReadOnly = true;
            // 
            // _DividerPanel
            // 
            this._DividerPanel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this._DividerPanel.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this._TableLayoutPanel.SetColumnSpan(this._DividerPanel, 4);
            this._DividerPanel.Location = new System.Drawing.Point(3, 405);
            this._DividerPanel.Name = "_DividerPanel";
            this._DividerPanel.Size = new System.Drawing.Size(549, 4);
            this._DividerPanel.TabIndex = 9;
            // 
            // _OKButton
            // 
            this._OKButton.AutoSize = true;
            this._OKButton.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._OKButton.Location = new System.Drawing.Point(406, 415);
            this._OKButton.MinimumSize = new System.Drawing.Size(70, 27);
            this._OKButton.Name = "_OKButton";
            this._OKButton.Padding = new System.Windows.Forms.Padding(2);
            this._OKButton.Size = new System.Drawing.Size(70, 27);
            this._OKButton.TabIndex = 10;
            this._OKButton.Text = "OK";
            this._OKButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this._OKButton.UseVisualStyleBackColor = true;
            this._OKButton.Click += new System.EventHandler(this._OKButton_Click);
            // 
            // _CancelButton
            // 
            this._CancelButton.AutoSize = true;
            this._CancelButton.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._CancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this._CancelButton.Location = new System.Drawing.Point(482, 415);
            this._CancelButton.Name = "_CancelButton";
            this._CancelButton.Padding = new System.Windows.Forms.Padding(2);
            this._CancelButton.Size = new System.Drawing.Size(70, 27);
            this._CancelButton.TabIndex = 11;
            this._CancelButton.Text = "Cancel";
            this._CancelButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this._CancelButton.UseVisualStyleBackColor = true;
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
            this.dataGridViewTextBoxColumn2.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.dataGridViewTextBoxColumn2.DataPropertyName = "IntName";
            this.dataGridViewTextBoxColumn2.HeaderText = "Intersection Name";
            this.dataGridViewTextBoxColumn2.Name = "dataGridViewTextBoxColumn2";
            // 
            // SelectPrIntersectionForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this._CancelButton;
            this.ClientSize = new System.Drawing.Size(555, 445);
            this.Controls.Add(this._TableLayoutPanel);
            this.Icon = Properties.Resources.intersection_icon;
            this.MinimizeBox = false;
            this.Name = "SelectPrIntersectionForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Select PR/Intersection";
            this.Load += new System.EventHandler(this.Form_Load);
            this._TableLayoutPanel.ResumeLayout(false);
            this._TableLayoutPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._IntersectionsGrid)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.TableLayoutPanel _TableLayoutPanel;
        private System.Windows.Forms.Label _LabelIntersections;
        private System.Windows.Forms.Label _LabelSelectedPath;
        private System.Windows.Forms.Button _FindPathButton;
        private System.Windows.Forms.TextBox _PathTextBox;
        private System.Windows.Forms.DataGridView _IntersectionsGrid;
        private System.Windows.Forms.Panel _DividerPanel;
        private System.Windows.Forms.Button _OKButton;
        private System.Windows.Forms.Button _CancelButton;
        private System.Windows.Forms.DataGridViewTextBoxColumn Milepoint;
        private System.Windows.Forms.DataGridViewTextBoxColumn IntersectionName;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn1;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn2;
    }
}
