namespace VELVATEC.Roadsoft.TalvaDor
{
    partial class MigrationSummaryForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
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
            this._TableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this._ViewMigrationDetailsButton = new System.Windows.Forms.Button();
            this._Label = new System.Windows.Forms.Label();
            this._ListBox = new System.Windows.Forms.ListBox();
            this._DividerPanel = new System.Windows.Forms.Panel();
            this._CloseButton = new System.Windows.Forms.Button();
            this._ReportButton = new System.Windows.Forms.Button();
            this._ExportButton = new System.Windows.Forms.Button();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this._TableLayoutPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // _TableLayoutPanel
            // 
            this._TableLayoutPanel.ColumnCount = 4;
            this._TableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 66.66666F));
            this._TableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this._TableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this._TableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this._TableLayoutPanel.Controls.Add(this._ViewMigrationDetailsButton, 0, 3);
            this._TableLayoutPanel.Controls.Add(this._Label, 0, 0);
            this._TableLayoutPanel.Controls.Add(this._ListBox, 0, 1);
            this._TableLayoutPanel.Controls.Add(this._DividerPanel, 0, 2);
            this._TableLayoutPanel.Controls.Add(this._CloseButton, 3, 3);
            this._TableLayoutPanel.Controls.Add(this._ReportButton, 2, 3);
            this._TableLayoutPanel.Controls.Add(this._ExportButton, 1, 3);
            this._TableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this._TableLayoutPanel.Location = new System.Drawing.Point(0, 0);
            this._TableLayoutPanel.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this._TableLayoutPanel.Name = "_TableLayoutPanel";
            this._TableLayoutPanel.RowCount = 4;
            this._TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this._TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._TableLayoutPanel.Size = new System.Drawing.Size(586, 462);
            this._TableLayoutPanel.TabIndex = 0;
            // 
            // _ViewMigrationDetailsButton
            // 
            this._ViewMigrationDetailsButton.AutoSize = true;
            this._ViewMigrationDetailsButton.Location = new System.Drawing.Point(3, 425);
            this._ViewMigrationDetailsButton.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this._ViewMigrationDetailsButton.Name = "_ViewMigrationDetailsButton";
            this._ViewMigrationDetailsButton.Padding = new System.Windows.Forms.Padding(1);
            this._ViewMigrationDetailsButton.Size = new System.Drawing.Size(197, 33);
            this._ViewMigrationDetailsButton.TabIndex = 5;
            this._ViewMigrationDetailsButton.Text = "View Migration Details";
            this._ViewMigrationDetailsButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.toolTip1.SetToolTip(this._ViewMigrationDetailsButton, "View unmigrated road segments and PR changes.");
            this._ViewMigrationDetailsButton.UseVisualStyleBackColor = true;
            this._ViewMigrationDetailsButton.Click += new System.EventHandler(this._ViewMigrationDetailsButton_Click);
            // 
            // _Label
            // 
            this._Label.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this._Label.AutoSize = true;
            this._TableLayoutPanel.SetColumnSpan(this._Label, 4);
            this._Label.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._Label.Location = new System.Drawing.Point(3, 0);
            this._Label.Name = "_Label";
            this._Label.Size = new System.Drawing.Size(580, 64);
            this._Label.TabIndex = 0;
            this._Label.Text = "One or more data types did not migrate completely or was changed. \r\n\r\nAny unmigrated/changed data types will be listed below. Select an item in the list and click the 'Report' button to view the data.";
            // 
            // _ListBox
            // 
            this._TableLayoutPanel.SetColumnSpan(this._ListBox, 4);
            this._ListBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this._ListBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._ListBox.FormattingEnabled = true;
            this._ListBox.ItemHeight = 16;
            this._ListBox.Location = new System.Drawing.Point(3, 68);
            this._ListBox.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this._ListBox.Name = "_ListBox";
            this._ListBox.Size = new System.Drawing.Size(580, 337);
            this._ListBox.TabIndex = 1;
            this._ListBox.SelectedIndexChanged += new System.EventHandler(this._ListBox_SelectedIndexChanged);
            this._ListBox.DoubleClick += new System.EventHandler(this._ReportButton_Click);
            // 
            // _DividerPanel
            // 
            this._DividerPanel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this._DividerPanel.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this._TableLayoutPanel.SetColumnSpan(this._DividerPanel, 4);
            this._DividerPanel.Location = new System.Drawing.Point(3, 413);
            this._DividerPanel.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this._DividerPanel.Name = "_DividerPanel";
            this._DividerPanel.Size = new System.Drawing.Size(580, 4);
            this._DividerPanel.TabIndex = 2;
            // 
            // _CloseButton
            // 
            this._CloseButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this._CloseButton.AutoSize = true;
            this._CloseButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this._CloseButton.Location = new System.Drawing.Point(512, 425);
            this._CloseButton.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this._CloseButton.Name = "_CloseButton";
            this._CloseButton.Padding = new System.Windows.Forms.Padding(1);
            this._CloseButton.Size = new System.Drawing.Size(71, 33);
            this._CloseButton.TabIndex = 4;
            this._CloseButton.Text = "Close";
            this._CloseButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this._CloseButton.UseVisualStyleBackColor = true;
            // 
            // _ReportButton
            // 
            this._ReportButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this._ReportButton.AutoSize = true;
            this._ReportButton.Location = new System.Drawing.Point(428, 425);
            this._ReportButton.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this._ReportButton.Name = "_ReportButton";
            this._ReportButton.Padding = new System.Windows.Forms.Padding(1);
            this._ReportButton.Size = new System.Drawing.Size(78, 33);
            this._ReportButton.TabIndex = 3;
            this._ReportButton.Text = "Report";
            this._ReportButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this._ReportButton.UseVisualStyleBackColor = true;
            this._ReportButton.Click += new System.EventHandler(this._ReportButton_Click);
            // 
            // _ExportButton
            // 
            this._ExportButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this._ExportButton.AutoSize = true;
            this._ExportButton.Location = new System.Drawing.Point(344, 425);
            this._ExportButton.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this._ExportButton.Name = "_ExportButton";
            this._ExportButton.Padding = new System.Windows.Forms.Padding(1);
            this._ExportButton.Size = new System.Drawing.Size(78, 33);
            this._ExportButton.TabIndex = 3;
            this._ExportButton.Text = "Export";
            this._ExportButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this._ExportButton.UseVisualStyleBackColor = true;
            this._ExportButton.Click += new System.EventHandler(this._ExportButton_Click);
            // 
            // MigrationSummaryForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 17F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this._CloseButton;
            this.ClientSize = new System.Drawing.Size(586, 462);
            this.Controls.Add(this._TableLayoutPanel);
            this.Font = new System.Drawing.Font("Segoe UI", 10F);
            this.Icon = global::VELVATEC.Roadsoft.TalvaDor.Properties.Resources.report_icon;
            this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "MigrationSummaryForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Migration Summary";
            this._TableLayoutPanel.ResumeLayout(false);
            this._TableLayoutPanel.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.TableLayoutPanel _TableLayoutPanel;
        private System.Windows.Forms.Label _Label;
        private System.Windows.Forms.ListBox _ListBox;
        private System.Windows.Forms.Panel _DividerPanel;
        private System.Windows.Forms.Button _ReportButton;
        private System.Windows.Forms.Button _CloseButton;
        private System.Windows.Forms.Button _ExportButton;
        private System.Windows.Forms.Button _ViewMigrationDetailsButton;
        private System.Windows.Forms.ToolTip toolTip1;
    }
}
