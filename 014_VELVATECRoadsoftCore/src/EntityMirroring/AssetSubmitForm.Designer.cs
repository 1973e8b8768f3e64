namespace VELVATEC.Roadsoft.Core.EntityMirroring
{
    public sealed partial class AssetSubmitForm<TAssetModel, TServiceModel>
    {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.DataGridView _AssetDataGrid;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel2;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
        private System.Windows.Forms.Label _SelectedCountLabel;
        private System.Windows.Forms.Button _SelectAllButton;
        private System.Windows.Forms.Button _SubmitButton;
        private System.Windows.Forms.LinkLabel _FilterBuilderHyperLink;
        private System.Windows.Forms.ComboBox _SavedFiltersComboBox;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this._AssetDataGrid = new System.Windows.Forms.DataGridView();
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            this._SavedFiltersComboBox = new System.Windows.Forms.ComboBox();
            this._FilterBuilderHyperLink = new System.Windows.Forms.LinkLabel();
            this.flowLayoutPanel2 = new System.Windows.Forms.FlowLayoutPanel();
            this._SubmitButton = new System.Windows.Forms.Button();
            this._SelectAllButton = new System.Windows.Forms.Button();
            this._SelectedCountLabel = new System.Windows.Forms.Label();
            this.tableLayoutPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._AssetDataGrid)).BeginInit();
            this.flowLayoutPanel1.SuspendLayout();
            this.flowLayoutPanel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.AutoSize = true;
            this.tableLayoutPanel1.ColumnCount = 2;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel1.Controls.Add(this._AssetDataGrid, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.flowLayoutPanel1, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.flowLayoutPanel2, 1, 1);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Margin = new System.Windows.Forms.Padding(0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 2;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.Size = new System.Drawing.Size(800, 538);
            this.tableLayoutPanel1.TabIndex = 0;
            // 
            // _AssetDataGrid
            // 
            this._AssetDataGrid.AllowUserToAddRows = false;
            this._AssetDataGrid.AllowUserToDeleteRows = false;
            this._AssetDataGrid.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this._AssetDataGrid.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.AllCells;
            this._AssetDataGrid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.tableLayoutPanel1.SetColumnSpan(this._AssetDataGrid, 2);
            this._AssetDataGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this._AssetDataGrid.Location = new System.Drawing.Point(3, 3);
            this._AssetDataGrid.Name = "_AssetDataGrid";
            this._AssetDataGrid.ReadOnly = true;
            this._AssetDataGrid.RowHeadersVisible = false;
            this._AssetDataGrid.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this._AssetDataGrid.Size = new System.Drawing.Size(794, 492);
            this._AssetDataGrid.TabIndex = 0;
            // 
            // flowLayoutPanel1
            // 
            this.flowLayoutPanel1.AutoSize = true;
            this.flowLayoutPanel1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.flowLayoutPanel1.Controls.Add(this._SavedFiltersComboBox);
            this.flowLayoutPanel1.Controls.Add(this._FilterBuilderHyperLink);
            this.flowLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.flowLayoutPanel1.Location = new System.Drawing.Point(3, 501);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            this.flowLayoutPanel1.Size = new System.Drawing.Size(394, 34);
            this.flowLayoutPanel1.TabIndex = 1;
            // 
            // _SavedFiltersComboBox
            // 
            this._SavedFiltersComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._SavedFiltersComboBox.FormattingEnabled = true;
            this._SavedFiltersComboBox.Items.AddRange(new object[] {
            "No Filter"});
            this._SavedFiltersComboBox.Location = new System.Drawing.Point(3, 3);
            this._SavedFiltersComboBox.Name = "_SavedFiltersComboBox";
            this._SavedFiltersComboBox.Size = new System.Drawing.Size(128, 23);
            this._SavedFiltersComboBox.TabIndex = 0;
            this._SavedFiltersComboBox.SelectedIndexChanged += new System.EventHandler(this._SavedFilterCombobox_SelectedIndexChanged);
            // 
            // _FilterBuilderHyperLink
            // 
            this._FilterBuilderHyperLink.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this._FilterBuilderHyperLink.AutoSize = true;
            this._FilterBuilderHyperLink.Location = new System.Drawing.Point(137, 0);
            this._FilterBuilderHyperLink.Name = "_FilterBuilderHyperLink";
            this._FilterBuilderHyperLink.Size = new System.Drawing.Size(114, 29);
            this._FilterBuilderHyperLink.TabIndex = 1;
            this._FilterBuilderHyperLink.TabStop = true;
            this._FilterBuilderHyperLink.Text = "Open Filter Builder...";
            this._FilterBuilderHyperLink.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this._FilterBuilderHyperLink.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this._FilterBuilderHyperLink_LinkClicked);
            // 
            // flowLayoutPanel2
            // 
            this.flowLayoutPanel2.AutoSize = true;
            this.flowLayoutPanel2.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.flowLayoutPanel2.Controls.Add(this._SubmitButton);
            this.flowLayoutPanel2.Controls.Add(this._SelectAllButton);
            this.flowLayoutPanel2.Controls.Add(this._SelectedCountLabel);
            this.flowLayoutPanel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.flowLayoutPanel2.FlowDirection = System.Windows.Forms.FlowDirection.RightToLeft;
            this.flowLayoutPanel2.Location = new System.Drawing.Point(403, 501);
            this.flowLayoutPanel2.Name = "flowLayoutPanel2";
            this.flowLayoutPanel2.Size = new System.Drawing.Size(394, 34);
            this.flowLayoutPanel2.TabIndex = 2;
            // 
            // _SubmitButton
            // 
            this._SubmitButton.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._SubmitButton.Location = new System.Drawing.Point(316, 3);
            this._SubmitButton.Name = "_SubmitButton";
            this._SubmitButton.Size = new System.Drawing.Size(75, 28);
            this._SubmitButton.TabIndex = 0;
            this._SubmitButton.Text = "Submit";
            this._SubmitButton.UseVisualStyleBackColor = true;
            this._SubmitButton.Click += new System.EventHandler(this._SubmitButton_Click);
            // 
            // _SelectAllButton
            // 
            this._SelectAllButton.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._SelectAllButton.AutoSize = true;
            this._SelectAllButton.Location = new System.Drawing.Point(238, 3);
            this._SelectAllButton.Name = "_SelectAllButton";
            this._SelectAllButton.Size = new System.Drawing.Size(72, 28);
            this._SelectAllButton.TabIndex = 1;
            this._SelectAllButton.Text = "Select All";
            this._SelectAllButton.UseVisualStyleBackColor = true;
            this._SelectAllButton.Click += new System.EventHandler(this._SelectAllButton_Click);
            // 
            // _SelectedCountLabel
            // 
            this._SelectedCountLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._SelectedCountLabel.AutoSize = true;
            this._SelectedCountLabel.Location = new System.Drawing.Point(194, 0);
            this._SelectedCountLabel.Name = "_SelectedCountLabel";
            this._SelectedCountLabel.Size = new System.Drawing.Size(38, 34);
            this._SelectedCountLabel.TabIndex = 2;
            this._SelectedCountLabel.Text = "label1";
            this._SelectedCountLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // AssetSubmitForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.ClientSize = new System.Drawing.Size(800, 538);
            this.Controls.Add(this.tableLayoutPanel1);
            this.Location = new System.Drawing.Point(15, 15);
            this.Name = "AssetSubmitForm";
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._AssetDataGrid)).EndInit();
            this.flowLayoutPanel1.ResumeLayout(false);
            this.flowLayoutPanel1.PerformLayout();
            this.flowLayoutPanel2.ResumeLayout(false);
            this.flowLayoutPanel2.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
