namespace VELVATEC.Roadsoft.Core.LDC
{
    partial class ExportToLDCPaserQRForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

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
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this._TableLayoutPanelMain = new System.Windows.Forms.TableLayoutPanel();
            this._CancelButton = new System.Windows.Forms.Button();
            this._TableLayoutPanelExportPath = new System.Windows.Forms.TableLayoutPanel();
            this._PathComboBox = new System.Windows.Forms.ComboBox();
            this._LabelPath = new System.Windows.Forms.Label();
            this._BrowseFolderButton = new System.Windows.Forms.Button();
            this._ExportButton = new System.Windows.Forms.Button();
            this._TableLayoutPanelMain.SuspendLayout();
            this._TableLayoutPanelExportPath.SuspendLayout();
            this.SuspendLayout();
            // 
            // _TableLayoutPanelMain
            // 
            this._TableLayoutPanelMain.AutoSize = true;
            this._TableLayoutPanelMain.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._TableLayoutPanelMain.ColumnCount = 3;
            this._TableLayoutPanelMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this._TableLayoutPanelMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this._TableLayoutPanelMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this._TableLayoutPanelMain.Controls.Add(this._CancelButton, 2, 2);
            this._TableLayoutPanelMain.Controls.Add(this._TableLayoutPanelExportPath, 0, 0);
            this._TableLayoutPanelMain.Controls.Add(this._ExportButton, 1, 2);
            this._TableLayoutPanelMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this._TableLayoutPanelMain.Location = new System.Drawing.Point(0, 0);
            this._TableLayoutPanelMain.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this._TableLayoutPanelMain.Name = "_TableLayoutPanelMain";
            this._TableLayoutPanelMain.RowCount = 2;
            this._TableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._TableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this._TableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 46F));
            this._TableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 26F));
            this._TableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 26F));
            this._TableLayoutPanelMain.Size = new System.Drawing.Size(517, 107);
            this._TableLayoutPanelMain.TabIndex = 1;
            // 
            // _CancelButton
            // 
            this._CancelButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this._CancelButton.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._CancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this._CancelButton.Location = new System.Drawing.Point(437, 65);
            this._CancelButton.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this._CancelButton.Name = "_CancelButton";
            this._CancelButton.Size = new System.Drawing.Size(77, 38);
            this._CancelButton.TabIndex = 11;
            this._CancelButton.Text = "&Cancel";
            this._CancelButton.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this._CancelButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this._CancelButton.UseVisualStyleBackColor = true;
            this._CancelButton.Click += new System.EventHandler(this._CancelButton_Click);
            // 
            // _TableLayoutPanelExportPath
            // 
            this._TableLayoutPanelExportPath.AutoSize = true;
            this._TableLayoutPanelExportPath.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._TableLayoutPanelExportPath.ColumnCount = 2;
            this._TableLayoutPanelMain.SetColumnSpan(this._TableLayoutPanelExportPath, 3);
            this._TableLayoutPanelExportPath.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this._TableLayoutPanelExportPath.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this._TableLayoutPanelExportPath.Controls.Add(this._PathComboBox, 0, 1);
            this._TableLayoutPanelExportPath.Controls.Add(this._LabelPath, 0, 0);
            this._TableLayoutPanelExportPath.Controls.Add(this._BrowseFolderButton, 1, 1);
            this._TableLayoutPanelExportPath.Dock = System.Windows.Forms.DockStyle.Fill;
            this._TableLayoutPanelExportPath.Location = new System.Drawing.Point(3, 4);
            this._TableLayoutPanelExportPath.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this._TableLayoutPanelExportPath.Name = "_TableLayoutPanelExportPath";
            this._TableLayoutPanelExportPath.RowCount = 2;
            this._TableLayoutPanelExportPath.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._TableLayoutPanelExportPath.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._TableLayoutPanelExportPath.Size = new System.Drawing.Size(511, 46);
            this._TableLayoutPanelExportPath.TabIndex = 7;
            // 
            // _PathComboBox
            // 
            this._PathComboBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this._PathComboBox.FormattingEnabled = true;
            this._PathComboBox.Location = new System.Drawing.Point(3, 17);
            this._PathComboBox.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this._PathComboBox.Name = "_PathComboBox";
            this._PathComboBox.Size = new System.Drawing.Size(493, 25);
            this._PathComboBox.TabIndex = 6;
            // 
            // _LabelPath
            // 
            this._LabelPath.AutoSize = true;
            this._LabelPath.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._LabelPath.Location = new System.Drawing.Point(3, 0);
            this._LabelPath.Name = "_LabelPath";
            this._LabelPath.Size = new System.Drawing.Size(77, 13);
            this._LabelPath.TabIndex = 5;
            this._LabelPath.Text = "Export Path:";
            // 
            // _BrowseFolderButton
            // 
            this._BrowseFolderButton.AutoSize = true;
            this._BrowseFolderButton.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._BrowseFolderButton.Location = new System.Drawing.Point(502, 17);
            this._BrowseFolderButton.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this._BrowseFolderButton.Name = "_BrowseFolderButton";
            this._BrowseFolderButton.Size = new System.Drawing.Size(6, 6);
            this._BrowseFolderButton.TabIndex = 7;
            this._BrowseFolderButton.UseVisualStyleBackColor = true;
            this._BrowseFolderButton.Click += new System.EventHandler(this._BrowseFolderButton_Click);
            // 
            // _ExportButton
            // 
            this._ExportButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this._ExportButton.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._ExportButton.Location = new System.Drawing.Point(358, 65);
            this._ExportButton.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this._ExportButton.Name = "_ExportButton";
            this._ExportButton.Size = new System.Drawing.Size(73, 38);
            this._ExportButton.TabIndex = 1;
            this._ExportButton.Text = "&Export";
            this._ExportButton.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this._ExportButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this._ExportButton.UseVisualStyleBackColor = true;
            this._ExportButton.Click += new System.EventHandler(this._ExportButton_Click);
            // 
            // ExportToLDCPaserQRForm
            // 
            this.AcceptButton = this._ExportButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 17F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this._CancelButton;
            this.ClientSize = new System.Drawing.Size(517, 107);
            this.Controls.Add(this._TableLayoutPanelMain);
            this.Font = new System.Drawing.Font("Segoe UI", 10F);
            this.Icon = global::VELVATEC.Roadsoft.Core.LDC.Properties.Resources.ExportFromDatabase_32x32;
            this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ExportToLDCPaserQRForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Export Paser QR to LDC";
            this._TableLayoutPanelMain.ResumeLayout(false);
            this._TableLayoutPanelMain.PerformLayout();
            this._TableLayoutPanelExportPath.ResumeLayout(false);
            this._TableLayoutPanelExportPath.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.TableLayoutPanel _TableLayoutPanelMain;
        private System.Windows.Forms.Button _ExportButton;
        private System.Windows.Forms.Button _CancelButton;
        private System.Windows.Forms.TableLayoutPanel _TableLayoutPanelExportPath;
        private System.Windows.Forms.ComboBox _PathComboBox;
        private System.Windows.Forms.Label _LabelPath;
        private System.Windows.Forms.Button _BrowseFolderButton;
    }
}
