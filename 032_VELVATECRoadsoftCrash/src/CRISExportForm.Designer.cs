namespace VELVATEC.Roadsoft.Crash
{
    partial class CRISExportForm
    {
        /// <summary>
        ///  Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        ///  Clean up any resources being used.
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
        ///  Required method for Designer support - do not modify
        ///  the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            _TableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            _TableLayoutPanelOptions = new System.Windows.Forms.TableLayoutPanel();
            _AllDataRadioButton = new System.Windows.Forms.RadioButton();
            _FilteredRadioButton = new System.Windows.Forms.RadioButton();
            _ExportFormatComboBox = new System.Windows.Forms.ComboBox();
            _ExportButton = new System.Windows.Forms.Button();
            _FilterBuilderControl = new VELVATEC.Roadsoft.Core.Filter.FilterBuilderControl();
            _TableLayoutPanel.SuspendLayout();
            _TableLayoutPanelOptions.SuspendLayout();
            SuspendLayout();
            // 
            // _TableLayoutPanel
            // 
            _TableLayoutPanel.ColumnCount = 2;
            _TableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            _TableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            _TableLayoutPanel.Controls.Add(_TableLayoutPanelOptions, 0, 0);
            _TableLayoutPanel.Controls.Add(_ExportButton, 1, 0);
            _TableLayoutPanel.Controls.Add(_FilterBuilderControl, 0, 1);
            _TableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            _TableLayoutPanel.Location = new System.Drawing.Point(0, 0);
            _TableLayoutPanel.Name = "_TableLayoutPanel";
            _TableLayoutPanel.RowCount = 2;
            _TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            _TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            _TableLayoutPanel.Size = new System.Drawing.Size(826, 667);
            _TableLayoutPanel.TabIndex = 0;
            // 
            // _TableLayoutPanelOptions
            // 
            _TableLayoutPanelOptions.AutoSize = true;
            _TableLayoutPanelOptions.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            _TableLayoutPanelOptions.ColumnCount = 3;
            _TableLayoutPanelOptions.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            _TableLayoutPanelOptions.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            _TableLayoutPanelOptions.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            _TableLayoutPanelOptions.Controls.Add(_AllDataRadioButton, 1, 0);
            _TableLayoutPanelOptions.Controls.Add(_FilteredRadioButton, 2, 0);
            _TableLayoutPanelOptions.Controls.Add(_ExportFormatComboBox, 0, 0);
            _TableLayoutPanelOptions.Dock = System.Windows.Forms.DockStyle.Fill;
            _TableLayoutPanelOptions.Location = new System.Drawing.Point(3, 3);
            _TableLayoutPanelOptions.Name = "_TableLayoutPanelOptions";
            _TableLayoutPanelOptions.RowCount = 1;
            _TableLayoutPanelOptions.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            _TableLayoutPanelOptions.Size = new System.Drawing.Size(469, 27);
            _TableLayoutPanelOptions.TabIndex = 0;
            // 
            // _AllDataRadioButton
            // 
            _AllDataRadioButton.AutoSize = true;
            _AllDataRadioButton.Location = new System.Drawing.Point(280, 3);
            _AllDataRadioButton.Name = "_AllDataRadioButton";
            _AllDataRadioButton.Size = new System.Drawing.Size(97, 17);
            _AllDataRadioButton.TabIndex = 0;
            _AllDataRadioButton.Text = "All data by year";
            _AllDataRadioButton.UseVisualStyleBackColor = true;
            _AllDataRadioButton.CheckedChanged += _DataRadioButton_CheckedChanged;
            // 
            // _FilteredRadioButton
            // 
            _FilteredRadioButton.AutoSize = true;
            _FilteredRadioButton.Checked = true;
            _FilteredRadioButton.Location = new System.Drawing.Point(383, 3);
            _FilteredRadioButton.Name = "_FilteredRadioButton";
            _FilteredRadioButton.Size = new System.Drawing.Size(83, 17);
            _FilteredRadioButton.TabIndex = 1;
            _FilteredRadioButton.TabStop = true;
            _FilteredRadioButton.Text = "Filtered data";
            _FilteredRadioButton.UseVisualStyleBackColor = true;
            // 
            // _ExportFormatComboBox
            // 
            _ExportFormatComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            _ExportFormatComboBox.FormattingEnabled = true;
            _ExportFormatComboBox.Location = new System.Drawing.Point(3, 3);
            _ExportFormatComboBox.Name = "_ExportFormatComboBox";
            _ExportFormatComboBox.Size = new System.Drawing.Size(271, 21);
            _ExportFormatComboBox.TabIndex = 2;
            _ExportFormatComboBox.SelectedIndexChanged += _ExportFormatComboBox_SelectedIndexChanged;
            // 
            // _ExportButton
            // 
            _ExportButton.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            _ExportButton.Location = new System.Drawing.Point(748, 7);
            _ExportButton.Name = "_ExportButton";
            _ExportButton.Size = new System.Drawing.Size(75, 23);
            _ExportButton.TabIndex = 1;
            _ExportButton.Text = "Export";
            _ExportButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            _ExportButton.UseVisualStyleBackColor = true;
            _ExportButton.Click += _ExportButton_Click;
            // 
            // _FilterBuilderControl
            // 
            _FilterBuilderControl.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            _TableLayoutPanel.SetColumnSpan(_FilterBuilderControl, 2);
            _FilterBuilderControl.Dock = System.Windows.Forms.DockStyle.Fill;
            _FilterBuilderControl.Location = new System.Drawing.Point(3, 36);
            _FilterBuilderControl.Name = "_FilterBuilderControl";
            _FilterBuilderControl.Size = new System.Drawing.Size(820, 628);
            _FilterBuilderControl.TabIndex = 2;
            // 
            // CRISExportForm
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            ClientSize = new System.Drawing.Size(826, 667);
            Controls.Add(_TableLayoutPanel);
            Icon = Properties.Resources.ExportFromDatabase_32x32;
            MinimizeBox = false;
            Name = "CRISExportForm";
            StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            Text = "Export Crash Data to Customer file";
            FormClosing += Form_FormClosing;
            Load += Form_Load;
            _TableLayoutPanel.ResumeLayout(false);
            _TableLayoutPanel.PerformLayout();
            _TableLayoutPanelOptions.ResumeLayout(false);
            _TableLayoutPanelOptions.PerformLayout();
            ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.TableLayoutPanel _TableLayoutPanel;
        private VELVATEC.Roadsoft.Core.Filter.FilterBuilderControl _FilterBuilderControl;
        private System.Windows.Forms.Button _ExportButton;
        private System.Windows.Forms.ComboBox _ExportFormatComboBox;
        private System.Windows.Forms.TableLayoutPanel _TableLayoutPanelOptions;
        private System.Windows.Forms.RadioButton _AllDataRadioButton;
        private System.Windows.Forms.RadioButton _FilteredRadioButton;
    }
}
