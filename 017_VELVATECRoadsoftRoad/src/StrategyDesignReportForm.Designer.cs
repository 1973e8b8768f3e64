namespace VELVATEC.Roadsoft.Road
{
    partial class StrategyDesignReportForm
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
        /// Required method for Designer support.
        /// </summary>
        private void InitializeComponent()
        {
            this._TableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this._OptionsPropertyGrid = new VisualHint.SmartPropertyGrid.PropertyGrid();
            this._ReportDescriptionTextBox = new System.Windows.Forms.TextBox();
            this._ReportComboBox = new System.Windows.Forms.ComboBox();
            this._LabelReportName = new System.Windows.Forms.Label();
            this._ToolStrip = new System.Windows.Forms.ToolStrip();
            this._PreviewButton = new System.Windows.Forms.ToolStripButton();
            this._ExportButton = new System.Windows.Forms.ToolStripButton();
            this._DividerPanel2 = new System.Windows.Forms.Panel();
            this._DisplayGroupComboBox = new System.Windows.Forms.ComboBox();
            this._LabelReportType = new System.Windows.Forms.Label();
            this._CompareStrategySelectionControl = new global::VELVATEC.Roadsoft.Road.Forms.CompareStrategySelectionControl();
            this._TableLayoutPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._OptionsPropertyGrid)).BeginInit();
            this._ToolStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // _TableLayoutPanel
            // 
            this._TableLayoutPanel.AutoSize = true;
            this._TableLayoutPanel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._TableLayoutPanel.ColumnCount = 2;
            this._TableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this._TableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this._TableLayoutPanel.Controls.Add(this._OptionsPropertyGrid, 1, 3);
            this._TableLayoutPanel.Controls.Add(this._ReportDescriptionTextBox, 0, 5);
            this._TableLayoutPanel.Controls.Add(this._ReportComboBox, 0, 4);
            this._TableLayoutPanel.Controls.Add(this._LabelReportName, 0, 3);
            this._TableLayoutPanel.Controls.Add(this._ToolStrip, 0, 0);
            this._TableLayoutPanel.Controls.Add(this._DividerPanel2, 0, 6);
            this._TableLayoutPanel.Controls.Add(this._DisplayGroupComboBox, 0, 2);
            this._TableLayoutPanel.Controls.Add(this._LabelReportType, 0, 1);
            this._TableLayoutPanel.Controls.Add(this._CompareStrategySelectionControl, 0, 7);
            this._TableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this._TableLayoutPanel.Location = new System.Drawing.Point(0, 0);
            this._TableLayoutPanel.Name = "_TableLayoutPanel";
            this._TableLayoutPanel.RowCount = 8;
            this._TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 5F));
            this._TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._TableLayoutPanel.Size = new System.Drawing.Size(703, 734);
            this._TableLayoutPanel.TabIndex = 2;
            // 
            // _OptionsPropertyGrid
            // 
            this._OptionsPropertyGrid.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this._OptionsPropertyGrid.CommentsHeight = 60;
            this._OptionsPropertyGrid.DisabledForeColor = System.Drawing.Color.RoyalBlue;
            this._OptionsPropertyGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this._OptionsPropertyGrid.GridColor = System.Drawing.Color.LightSteelBlue;
            this._OptionsPropertyGrid.Location = new System.Drawing.Point(343, 72);
            this._OptionsPropertyGrid.Name = "_OptionsPropertyGrid";
            this._OptionsPropertyGrid.NavigationKeyMode = (VisualHint.SmartPropertyGrid.PropertyGrid.NavigationKeyModes)1;
            this._OptionsPropertyGrid.PropertyLabelBackColor = System.Drawing.Color.WhiteSmoke;
            this._OptionsPropertyGrid.PropertyValueBackColor = System.Drawing.SystemColors.Window;
            this._OptionsPropertyGrid.ReadOnlyForeColor = System.Drawing.SystemColors.GradientActiveCaption;
            this._TableLayoutPanel.SetRowSpan(this._OptionsPropertyGrid, 3);
            this._OptionsPropertyGrid.SelectedNotFocusedBackColor = System.Drawing.Color.LightSteelBlue;
            this._OptionsPropertyGrid.Size = new System.Drawing.Size(357, 219);
            this._OptionsPropertyGrid.TabIndex = 4;
            this._OptionsPropertyGrid.TabKeyNavigationMode = (VisualHint.SmartPropertyGrid.PropertyGrid.TabKeyNavigationModes)2;
            this._OptionsPropertyGrid.Text = "propertyGrid1";
            this._OptionsPropertyGrid.HyperLinkPropertyClicked += new VisualHint.SmartPropertyGrid.PropertyGrid.HyperLinkPropertyClickedEventHandler(this._OptionsPropertyGrid_HyperLinkPropertyClicked);
            // 
            // _ReportDescriptionTextBox
            // 
            this._ReportDescriptionTextBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this._ReportDescriptionTextBox.Location = new System.Drawing.Point(3, 112);
            this._ReportDescriptionTextBox.Multiline = true;
            this._ReportDescriptionTextBox.Name = "_ReportDescriptionTextBox";
            this._ReportDescriptionTextBox.ReadOnly = true;
            this._ReportDescriptionTextBox.Size = new System.Drawing.Size(334, 179);
            this._ReportDescriptionTextBox.TabIndex = 3;
            // 
            // _ReportComboBox
            // 
            this._ReportComboBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this._ReportComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._ReportComboBox.FormattingEnabled = true;
            this._ReportComboBox.Location = new System.Drawing.Point(3, 85);
            this._ReportComboBox.Name = "_ReportComboBox";
            this._ReportComboBox.Size = new System.Drawing.Size(334, 21);
            this._ReportComboBox.TabIndex = 3;
            this._ReportComboBox.SelectedIndexChanged += new System.EventHandler(this._ReportComboBox_SelectedIndexChanged);
            // 
            // _LabelReportName
            // 
            this._LabelReportName.AutoSize = true;
            this._LabelReportName.Location = new System.Drawing.Point(3, 69);
            this._LabelReportName.Name = "_LabelReportName";
            this._LabelReportName.Size = new System.Drawing.Size(73, 13);
            this._LabelReportName.TabIndex = 0;
            this._LabelReportName.Text = "Report Name:";
            // 
            // _ToolStrip
            // 
            this._TableLayoutPanel.SetColumnSpan(this._ToolStrip, 2);
            this._ToolStrip.Dock = System.Windows.Forms.DockStyle.Fill;
            this._ToolStrip.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this._ToolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this._PreviewButton,
            this._ExportButton});
            this._ToolStrip.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.HorizontalStackWithOverflow;
            this._ToolStrip.Location = new System.Drawing.Point(0, 0);
            this._ToolStrip.Name = "_ToolStrip";
            this._ToolStrip.Size = new System.Drawing.Size(703, 29);
            this._ToolStrip.TabIndex = 1;
            this._ToolStrip.Text = "toolStrip1";
            // 
            // _PreviewButton
            // 
            this._PreviewButton.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this._PreviewButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this._PreviewButton.Name = "_PreviewButton";
            this._PreviewButton.Padding = new System.Windows.Forms.Padding(3);
            this._PreviewButton.Size = new System.Drawing.Size(74, 26);
            this._PreviewButton.Text = "Preview";
            this._PreviewButton.ToolTipText = "Preview the report";
            this._PreviewButton.Click += new System.EventHandler(this._PreviewButton_Click);
            // 
            // _ExportButton
            // 
            this._ExportButton.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this._ExportButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this._ExportButton.Name = "_ExportButton";
            this._ExportButton.Padding = new System.Windows.Forms.Padding(3);
            this._ExportButton.Size = new System.Drawing.Size(66, 26);
            this._ExportButton.Text = "Export";
            this._ExportButton.ToolTipText = "Export the data for the report to a delimited text file.";
            this._ExportButton.Click += new System.EventHandler(this._ExportButton_Click);
            // 
            // _DividerPanel2
            // 
            this._DividerPanel2.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this._TableLayoutPanel.SetColumnSpan(this._DividerPanel2, 2);
            this._DividerPanel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this._DividerPanel2.Location = new System.Drawing.Point(3, 297);
            this._DividerPanel2.Name = "_DividerPanel2";
            this._DividerPanel2.Size = new System.Drawing.Size(697, 1);
            this._DividerPanel2.TabIndex = 9;
            // 
            // _DisplayGroupComboBox
            // 
            this._DisplayGroupComboBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this._DisplayGroupComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._DisplayGroupComboBox.FormattingEnabled = true;
            this._DisplayGroupComboBox.Location = new System.Drawing.Point(3, 45);
            this._DisplayGroupComboBox.Name = "_DisplayGroupComboBox";
            this._DisplayGroupComboBox.Size = new System.Drawing.Size(334, 21);
            this._DisplayGroupComboBox.TabIndex = 2;
            this._DisplayGroupComboBox.SelectedIndexChanged += new System.EventHandler(this._DisplayGroupComboBox_SelectedIndexChanged);
            // 
            // _LabelReportType
            // 
            this._LabelReportType.AutoSize = true;
            this._LabelReportType.Location = new System.Drawing.Point(3, 29);
            this._LabelReportType.Name = "_LabelReportType";
            this._LabelReportType.Size = new System.Drawing.Size(69, 13);
            this._LabelReportType.TabIndex = 11;
            this._LabelReportType.Text = "Report Type:";
            // 
            // _CompareStrategySelectionControl
            // 
            this._TableLayoutPanel.SetColumnSpan(this._CompareStrategySelectionControl, 2);
            this._CompareStrategySelectionControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this._CompareStrategySelectionControl.Location = new System.Drawing.Point(3, 302);
            this._CompareStrategySelectionControl.MaximumSize = new System.Drawing.Size(695, 5000);
            this._CompareStrategySelectionControl.MinimumSize = new System.Drawing.Size(695, 400);
            this._CompareStrategySelectionControl.Name = "_CompareStrategySelectionControl";
            this._CompareStrategySelectionControl.Size = new System.Drawing.Size(695, 469);
            this._CompareStrategySelectionControl.TabIndex = 5;
            this._CompareStrategySelectionControl.HasSelection += new System.EventHandler(this._CompareStrategySelectionControl_HasSelection);
            this._CompareStrategySelectionControl.SelectionCleared += new System.EventHandler(this._CompareStrategySelectionControl_SelectionCleared);
            // 
            // StrategyDesignReportForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.ClientSize = new System.Drawing.Size(703, 734);
            this.Controls.Add(this._TableLayoutPanel);
            this.Icon = global::VELVATEC.Roadsoft.Core.Properties.Resources.report_icon;
            this.MinimizeBox = false;
            this.Name = "StrategyDesignReportForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Strategy Reports";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.StrategyDesignReportForm_FormClosing);
            this.Load += new System.EventHandler(this.StrategyDesignReportForm_Load);
            this._TableLayoutPanel.ResumeLayout(false);
            this._TableLayoutPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._OptionsPropertyGrid)).EndInit();
            this._ToolStrip.ResumeLayout(false);
            this._ToolStrip.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.TableLayoutPanel _TableLayoutPanel;
        private VisualHint.SmartPropertyGrid.PropertyGrid _OptionsPropertyGrid;
        private System.Windows.Forms.TextBox _ReportDescriptionTextBox;
        private System.Windows.Forms.ComboBox _ReportComboBox;
        private System.Windows.Forms.Label _LabelReportName;
        private System.Windows.Forms.ToolStrip _ToolStrip;
        private System.Windows.Forms.ToolStripButton _PreviewButton;
        private System.Windows.Forms.ToolStripButton _ExportButton;
        private System.Windows.Forms.ComboBox _DisplayGroupComboBox;
        private System.Windows.Forms.Label _LabelReportType;
        private global::VELVATEC.Roadsoft.Road.Forms.CompareStrategySelectionControl _CompareStrategySelectionControl;
        private System.Windows.Forms.Panel _DividerPanel2;
    }
}
