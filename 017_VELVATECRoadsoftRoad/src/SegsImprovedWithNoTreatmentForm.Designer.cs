namespace VELVATEC.Roadsoft.Road
{
    partial class SegsImprovedWithNoTreatmentForm
    {
        private System.ComponentModel.IContainer components = null;

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SegsImprovedWithNoTreatmentForm));
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            this._TableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.textBox1 = new System.Windows.Forms.TextBox();
            this._Grid = new System.Windows.Forms.DataGridView();
            this._gcolPRNo = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this._gcolBmp = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this._gcolEmp = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this._gcolFullName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this._gcolFromDesc = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this._gcolToDesc = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this._gcolSurfaceSubtype = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this._gcolRating = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this._gcolRatingDate = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this._gcolPrevRating = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this._gcolPrevRatingDate = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this._gcolCityTwp = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this._gcolUID = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this._StatusStrip = new System.Windows.Forms.StatusStrip();
            this._StatusLabel = new System.Windows.Forms.ToolStripStatusLabel();
            this._ExportButton = new System.Windows.Forms.Button();
            this._PrintButton = new System.Windows.Forms.Button();
            this._SelectionTypeComboBox = new System.Windows.Forms.ComboBox();
            this._ApplySelectionButton = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this._OwnerTypeComboBox = new System.Windows.Forms.ComboBox();
            this._JurisdictionComboBox = new System.Windows.Forms.ComboBox();
            this._RatingIncreaseComboBox = new System.Windows.Forms.ComboBox();
            this._TableLayoutPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._Grid)).BeginInit();
            this._StatusStrip.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // _TableLayoutPanel
            // 
            this._TableLayoutPanel.ColumnCount = 5;
            this._TableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this._TableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this._TableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this._TableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this._TableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this._TableLayoutPanel.Controls.Add(this.textBox1, 0, 0);
            this._TableLayoutPanel.Controls.Add(this._Grid, 0, 3);
            this._TableLayoutPanel.Controls.Add(this._StatusStrip, 0, 5);
            this._TableLayoutPanel.Controls.Add(this._ExportButton, 4, 4);
            this._TableLayoutPanel.Controls.Add(this._PrintButton, 3, 4);
            this._TableLayoutPanel.Controls.Add(this._SelectionTypeComboBox, 1, 4);
            this._TableLayoutPanel.Controls.Add(this._ApplySelectionButton, 2, 4);
            this._TableLayoutPanel.Controls.Add(this.label1, 0, 1);
            this._TableLayoutPanel.Controls.Add(this.tableLayoutPanel1, 0, 2);
            this._TableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this._TableLayoutPanel.Location = new System.Drawing.Point(0, 0);
            this._TableLayoutPanel.Margin = new System.Windows.Forms.Padding(3, 5, 3, 5);
            this._TableLayoutPanel.Name = "_TableLayoutPanel";
            this._TableLayoutPanel.RowCount = 6;
            this._TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 33.33333F));
            this._TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._TableLayoutPanel.Size = new System.Drawing.Size(1085, 588);
            this._TableLayoutPanel.TabIndex = 1;
            // 
            // textBox1
            // 
            this._TableLayoutPanel.SetColumnSpan(this.textBox1, 5);
            this.textBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.textBox1.Location = new System.Drawing.Point(3, 5);
            this.textBox1.Margin = new System.Windows.Forms.Padding(3, 5, 3, 5);
            this.textBox1.Multiline = true;
            this.textBox1.Name = "textBox1";
            this.textBox1.ReadOnly = true;
            this.textBox1.Size = new System.Drawing.Size(1079, 75);
            this.textBox1.TabIndex = 0;
            this.textBox1.TabStop = false;
            this.textBox1.Text = resources.GetString("textBox1.Text");
            // 
            // _Grid
            // 
            this._Grid.AllowUserToAddRows = false;
            this._Grid.AllowUserToDeleteRows = false;
            this._Grid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this._Grid.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this._gcolPRNo,
            this._gcolBmp,
            this._gcolEmp,
            this._gcolFullName,
            this._gcolFromDesc,
            this._gcolToDesc,
            this._gcolSurfaceSubtype,
            this._gcolRating,
            this._gcolRatingDate,
            this._gcolPrevRating,
            this._gcolPrevRatingDate,
            this._gcolCityTwp,
            this._gcolUID});
            this._TableLayoutPanel.SetColumnSpan(this._Grid, 5);
            this._Grid.Dock = System.Windows.Forms.DockStyle.Fill;
            this._Grid.EditMode = System.Windows.Forms.DataGridViewEditMode.EditProgrammatically;
            this._Grid.Location = new System.Drawing.Point(3, 166);
            this._Grid.Margin = new System.Windows.Forms.Padding(3, 5, 3, 5);
            this._Grid.Name = "_Grid";
            this._Grid.ReadOnly = true;
            this._Grid.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this._Grid.Size = new System.Drawing.Size(1079, 356);
            this._Grid.TabIndex = 1;
            // 
            // _gcolPRNo
            // 
            this._gcolPRNo.DataPropertyName = "PRNo";
            this._gcolPRNo.HeaderText = "PRNo";
            this._gcolPRNo.Name = "_gcolPRNo";
            this._gcolPRNo.ReadOnly = true;
            // 
            // _gcolBmp
            // 
            this._gcolBmp.DataPropertyName = "Bmp";
            this._gcolBmp.HeaderText = "Bmp";
            this._gcolBmp.Name = "_gcolBmp";
            this._gcolBmp.ReadOnly = true;
            // 
            // _gcolEmp
            // 
            this._gcolEmp.DataPropertyName = "Emp";
            this._gcolEmp.HeaderText = "Emp";
            this._gcolEmp.Name = "_gcolEmp";
            this._gcolEmp.ReadOnly = true;
            // 
            // _gcolFullName
            // 
            this._gcolFullName.DataPropertyName = "RoadName";
            this._gcolFullName.HeaderText = "Road Name";
            this._gcolFullName.Name = "_gcolFullName";
            this._gcolFullName.ReadOnly = true;
            // 
            // _gcolFromDesc
            // 
            this._gcolFromDesc.DataPropertyName = "FromDesc";
            this._gcolFromDesc.HeaderText = "From";
            this._gcolFromDesc.Name = "_gcolFromDesc";
            this._gcolFromDesc.ReadOnly = true;
            // 
            // _gcolToDesc
            // 
            this._gcolToDesc.DataPropertyName = "ToDesc";
            this._gcolToDesc.HeaderText = "To";
            this._gcolToDesc.Name = "_gcolToDesc";
            this._gcolToDesc.ReadOnly = true;
            // 
            // _gcolSurfaceSubtype
            // 
            this._gcolSurfaceSubtype.DataPropertyName = "SurfaceType";
            this._gcolSurfaceSubtype.HeaderText = "Surface Type";
            this._gcolSurfaceSubtype.Name = "_gcolSurfaceSubtype";
            this._gcolSurfaceSubtype.ReadOnly = true;
            this._gcolSurfaceSubtype.Width = 5;
            // 
            // _gcolRating
            // 
            this._gcolRating.DataPropertyName = "Rating";
            this._gcolRating.HeaderText = "Rating";
            this._gcolRating.Name = "_gcolRating";
            this._gcolRating.ReadOnly = true;
            // 
            // _gcolRatingDate
            // 
            this._gcolRatingDate.DataPropertyName = "RatingDate";
            dataGridViewCellStyle1.Format = "d";
            dataGridViewCellStyle1.NullValue = null;
            this._gcolRatingDate.DefaultCellStyle = dataGridViewCellStyle1;
            this._gcolRatingDate.HeaderText = "Rating Date";
            this._gcolRatingDate.Name = "_gcolRatingDate";
            this._gcolRatingDate.ReadOnly = true;
            // 
            // _gcolPrevRating
            // 
            this._gcolPrevRating.DataPropertyName = "PrevRating";
            this._gcolPrevRating.HeaderText = "Prev Rating";
            this._gcolPrevRating.Name = "_gcolPrevRating";
            this._gcolPrevRating.ReadOnly = true;
            // 
            // _gcolPrevRatingDate
            // 
            this._gcolPrevRatingDate.DataPropertyName = "PrevRatingDate";
            dataGridViewCellStyle2.Format = "d";
            this._gcolPrevRatingDate.DefaultCellStyle = dataGridViewCellStyle2;
            this._gcolPrevRatingDate.HeaderText = "Prev Rating Date";
            this._gcolPrevRatingDate.Name = "_gcolPrevRatingDate";
            this._gcolPrevRatingDate.ReadOnly = true;
            // 
            // _gcolCityTwp
            // 
            this._gcolCityTwp.DataPropertyName = "CityTwp";
            this._gcolCityTwp.HeaderText = "City/Twp";
            this._gcolCityTwp.Name = "_gcolCityTwp";
            this._gcolCityTwp.ReadOnly = true;
            // 
            // _gcolUID
            // 
            this._gcolUID.DataPropertyName = "UID";
            this._gcolUID.HeaderText = "UID";
            this._gcolUID.Name = "_gcolUID";
            this._gcolUID.ReadOnly = true;
            this._gcolUID.Visible = false;
            // 
            // _StatusStrip
            // 
            this._TableLayoutPanel.SetColumnSpan(this._StatusStrip, 5);
            this._StatusStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this._StatusLabel});
            this._StatusStrip.Location = new System.Drawing.Point(0, 566);
            this._StatusStrip.Name = "_StatusStrip";
            this._StatusStrip.Padding = new System.Windows.Forms.Padding(1, 0, 19, 0);
            this._StatusStrip.Size = new System.Drawing.Size(1085, 22);
            this._StatusStrip.TabIndex = 2;
            this._StatusStrip.Text = "statusStrip1";
            // 
            // _StatusLabel
            // 
            this._StatusLabel.Name = "_StatusLabel";
            this._StatusLabel.Size = new System.Drawing.Size(0, 17);
            // 
            // _ExportButton
            // 
            this._ExportButton.AutoSize = true;
            this._ExportButton.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._ExportButton.Image = global::VELVATEC.Roadsoft.Road.Properties.Resources.database_save;
            this._ExportButton.Location = new System.Drawing.Point(958, 528);
            this._ExportButton.Margin = new System.Windows.Forms.Padding(1);
            this._ExportButton.Name = "_ExportButton";
            this._ExportButton.Padding = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this._ExportButton.Size = new System.Drawing.Size(126, 37);
            this._ExportButton.TabIndex = 3;
            this._ExportButton.Text = "Export to CSV";
            this._ExportButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this._ExportButton.UseVisualStyleBackColor = true;
            // 
            // _PrintButton
            // 
            this._PrintButton.AutoSize = true;
            this._PrintButton.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._PrintButton.Image = global::VELVATEC.Roadsoft.Road.Properties.Resources.PrintPreviewHS;
            this._PrintButton.Location = new System.Drawing.Point(886, 528);
            this._PrintButton.Margin = new System.Windows.Forms.Padding(1);
            this._PrintButton.Name = "_PrintButton";
            this._PrintButton.Padding = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this._PrintButton.Size = new System.Drawing.Size(70, 37);
            this._PrintButton.TabIndex = 4;
            this._PrintButton.Text = "Print";
            this._PrintButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this._PrintButton.UseVisualStyleBackColor = true;
            this._PrintButton.Click += new System.EventHandler(this._PrintButton_Click);
            // 
            // _SelectionTypeComboBox
            // 
            this._SelectionTypeComboBox.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this._SelectionTypeComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._SelectionTypeComboBox.FormattingEnabled = true;
            this._SelectionTypeComboBox.Location = new System.Drawing.Point(494, 534);
            this._SelectionTypeComboBox.Name = "_SelectionTypeComboBox";
            this._SelectionTypeComboBox.Size = new System.Drawing.Size(252, 25);
            this._SelectionTypeComboBox.TabIndex = 5;
            // 
            // _ApplySelectionButton
            // 
            this._ApplySelectionButton.AutoSize = true;
            this._ApplySelectionButton.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._ApplySelectionButton.Image = global::VELVATEC.Roadsoft.Road.Properties.Resources.map_go;
            this._ApplySelectionButton.Location = new System.Drawing.Point(750, 528);
            this._ApplySelectionButton.Margin = new System.Windows.Forms.Padding(1);
            this._ApplySelectionButton.Name = "_ApplySelectionButton";
            this._ApplySelectionButton.Padding = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this._ApplySelectionButton.Size = new System.Drawing.Size(134, 37);
            this._ApplySelectionButton.TabIndex = 6;
            this._ApplySelectionButton.Text = "Apply Selection";
            this._ApplySelectionButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this._ApplySelectionButton.UseVisualStyleBackColor = true;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(3, 85);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(84, 17);
            this.label1.TabIndex = 7;
            this.label1.Text = "Quick Filter:";
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.AutoSize = true;
            this.tableLayoutPanel1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.tableLayoutPanel1.CellBorderStyle = System.Windows.Forms.TableLayoutPanelCellBorderStyle.Single;
            this.tableLayoutPanel1.ColumnCount = 4;
            this._TableLayoutPanel.SetColumnSpan(this.tableLayoutPanel1, 5);
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tableLayoutPanel1.Controls.Add(this.label2, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.label3, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.label4, 2, 0);
            this.tableLayoutPanel1.Controls.Add(this._OwnerTypeComboBox, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this._JurisdictionComboBox, 1, 1);
            this.tableLayoutPanel1.Controls.Add(this._RatingIncreaseComboBox, 2, 1);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(3, 105);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 2;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(1079, 53);
            this.tableLayoutPanel1.TabIndex = 8;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(4, 1);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(85, 19);
            this.label2.TabIndex = 0;
            this.label2.Text = "Owner Type:";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(210, 1);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(80, 19);
            this.label3.TabIndex = 1;
            this.label3.Text = "Jurisdiction:";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(502, 1);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(105, 19);
            this.label4.TabIndex = 2;
            this.label4.Text = "Rating Increase:";
            // 
            // _OwnerTypeComboBox
            // 
            this._OwnerTypeComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._OwnerTypeComboBox.FormattingEnabled = true;
            this._OwnerTypeComboBox.Location = new System.Drawing.Point(4, 24);
            this._OwnerTypeComboBox.Name = "_OwnerTypeComboBox";
            this._OwnerTypeComboBox.Size = new System.Drawing.Size(199, 25);
            this._OwnerTypeComboBox.TabIndex = 3;
            // 
            // _JurisdictionComboBox
            // 
            this._JurisdictionComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._JurisdictionComboBox.FormattingEnabled = true;
            this._JurisdictionComboBox.Location = new System.Drawing.Point(210, 24);
            this._JurisdictionComboBox.Name = "_JurisdictionComboBox";
            this._JurisdictionComboBox.Size = new System.Drawing.Size(285, 25);
            this._JurisdictionComboBox.TabIndex = 4;
            // 
            // _RatingIncreaseComboBox
            // 
            this._RatingIncreaseComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._RatingIncreaseComboBox.FormattingEnabled = true;
            this._RatingIncreaseComboBox.Location = new System.Drawing.Point(502, 24);
            this._RatingIncreaseComboBox.Name = "_RatingIncreaseComboBox";
            this._RatingIncreaseComboBox.Size = new System.Drawing.Size(105, 25);
            this._RatingIncreaseComboBox.TabIndex = 5;
            // 
            // SegsImprovedWithNoTreatmentForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 17F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1085, 588);
            this.Controls.Add(this._TableLayoutPanel);
            this.Font = new System.Drawing.Font("Segoe UI", 10F);
            this.Icon = global::VELVATEC.Roadsoft.Road.Properties.Resources.line;
            this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.MinimizeBox = false;
            this.Name = "SegsImprovedWithNoTreatmentForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Segs Improved With No Treatment";
            this._TableLayoutPanel.ResumeLayout(false);
            this._TableLayoutPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._Grid)).EndInit();
            this._StatusStrip.ResumeLayout(false);
            this._StatusStrip.PerformLayout();
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.TableLayoutPanel _TableLayoutPanel;
        private System.Windows.Forms.TextBox textBox1;
        private System.Windows.Forms.DataGridView _Grid;
        private System.Windows.Forms.StatusStrip _StatusStrip;
        private System.Windows.Forms.ToolStripStatusLabel _StatusLabel;
        private System.Windows.Forms.Button _ExportButton;
        private System.Windows.Forms.Button _PrintButton;
        private System.Windows.Forms.ComboBox _SelectionTypeComboBox;
        private System.Windows.Forms.Button _ApplySelectionButton;
        private System.Windows.Forms.DataGridViewTextBoxColumn _gcolPRNo;
        private System.Windows.Forms.DataGridViewTextBoxColumn _gcolBmp;
        private System.Windows.Forms.DataGridViewTextBoxColumn _gcolEmp;
        private System.Windows.Forms.DataGridViewTextBoxColumn _gcolFullName;
        private System.Windows.Forms.DataGridViewTextBoxColumn _gcolFromDesc;
        private System.Windows.Forms.DataGridViewTextBoxColumn _gcolToDesc;
        private System.Windows.Forms.DataGridViewTextBoxColumn _gcolSurfaceSubtype;
        private System.Windows.Forms.DataGridViewTextBoxColumn _gcolRating;
        private System.Windows.Forms.DataGridViewTextBoxColumn _gcolRatingDate;
        private System.Windows.Forms.DataGridViewTextBoxColumn _gcolPrevRating;
        private System.Windows.Forms.DataGridViewTextBoxColumn _gcolPrevRatingDate;
        private System.Windows.Forms.DataGridViewTextBoxColumn _gcolCityTwp;
        private System.Windows.Forms.DataGridViewTextBoxColumn _gcolUID;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.ComboBox _OwnerTypeComboBox;
        private System.Windows.Forms.ComboBox _JurisdictionComboBox;
        private System.Windows.Forms.ComboBox _RatingIncreaseComboBox;
    }
}
