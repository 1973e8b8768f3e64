namespace VELVATEC.Roadsoft.TalvaDor
{
    partial class ReportForm
    {
        private System.ComponentModel.IContainer components = null;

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
            this._OptionsGrid = new VisualHint.SmartPropertyGrid.PropertyGrid();
            this._LabelReport = new System.Windows.Forms.Label();
            this._ReportListBox = new System.Windows.Forms.ListBox();
            this._ReportTextBox = new System.Windows.Forms.TextBox();
            this._PreviewButton = new System.Windows.Forms.Button();
            this._ProgressSpinner = new DALRINOR.WinForms.Controls.ProgressSpinnerControl(this.components);
            this._TableLayoutPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._OptionsGrid)).BeginInit();
            this.SuspendLayout();
            // 
            // _TableLayoutPanel
            // 
            this._TableLayoutPanel.AutoSize = true;
            this._TableLayoutPanel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._TableLayoutPanel.ColumnCount = 3;
            this._TableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this._TableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this._TableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this._TableLayoutPanel.Controls.Add(this._OptionsGrid, 1, 8);
            this._TableLayoutPanel.Controls.Add(this._LabelReport, 0, 6);
            this._TableLayoutPanel.Controls.Add(this._ReportListBox, 0, 7);
            this._TableLayoutPanel.Controls.Add(this._ReportTextBox, 0, 8);
            this._TableLayoutPanel.Controls.Add(this._PreviewButton, 1, 10);
            this._TableLayoutPanel.Controls.Add(this._ProgressSpinner, 0, 10);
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
            this._TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 9.090909F));
            this._TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this._TableLayoutPanel.Size = new System.Drawing.Size(408, 491);
            this._TableLayoutPanel.TabIndex = 0;
            // 
            // _OptionsGrid
            // 
            this._OptionsGrid.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this._TableLayoutPanel.SetColumnSpan(this._OptionsGrid, 3);
            this._OptionsGrid.CommentsHeight = 60;
            this._OptionsGrid.CommentsVisibility = true;
            this._OptionsGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this._OptionsGrid.Location = new System.Drawing.Point(3, 146);
            this._OptionsGrid.Name = "_OptionsGrid";
            this._OptionsGrid.Size = new System.Drawing.Size(402, 307);
            this._OptionsGrid.TabIndex = 12;
            this._OptionsGrid.Text = "propertyGrid1";
            this._OptionsGrid.ToolTipMode = VisualHint.SmartPropertyGrid.PropertyGrid.ToolTipModes.ToolTipsOnValuesAndLabels;
            this._OptionsGrid.HyperLinkPropertyClicked += new VisualHint.SmartPropertyGrid.PropertyGrid.HyperLinkPropertyClickedEventHandler(this._OptionsGrid_HyperLinkPropertyClicked);
            // 
            // _LabelReport
            // 
            this._LabelReport.AutoSize = true;
            this._TableLayoutPanel.SetColumnSpan(this._LabelReport, 2);
            this._LabelReport.Location = new System.Drawing.Point(3, 0);
            this._LabelReport.Name = "_LabelReport";
            this._LabelReport.Size = new System.Drawing.Size(42, 13);
            this._LabelReport.TabIndex = 7;
            this._LabelReport.Text = "Report:";
            // 
            // _ReportListBox
            // 
            this._TableLayoutPanel.SetColumnSpan(this._ReportListBox, 3);
            this._ReportListBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this._ReportListBox.FormattingEnabled = true;
            this._ReportListBox.Location = new System.Drawing.Point(3, 16);
            this._ReportListBox.Name = "_ReportListBox";
            this._ReportListBox.Size = new System.Drawing.Size(402, 85);
            this._ReportListBox.TabIndex = 8;
            this._ReportListBox.SelectedIndexChanged += new System.EventHandler(this._ReportListBox_SelectedIndexChanged);
            // 
            // _ReportTextBox
            // 
            this._ReportTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._ReportTextBox.BackColor = System.Drawing.SystemColors.Info;
            this._TableLayoutPanel.SetColumnSpan(this._ReportTextBox, 3);
            this._ReportTextBox.ForeColor = System.Drawing.SystemColors.InfoText;
            this._ReportTextBox.Location = new System.Drawing.Point(3, 107);
            this._ReportTextBox.Multiline = true;
            this._ReportTextBox.Name = "_ReportTextBox";
            this._ReportTextBox.ReadOnly = true;
            this._ReportTextBox.Size = new System.Drawing.Size(402, 33);
            this._ReportTextBox.TabIndex = 9;
            // 
            // _PreviewButton
            // 
            this._PreviewButton.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this._PreviewButton.AutoSize = true;
            this._PreviewButton.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._TableLayoutPanel.SetColumnSpan(this._PreviewButton, 2);
            this._PreviewButton.Location = new System.Drawing.Point(293, 459);
            this._PreviewButton.Name = "_PreviewButton";
            this._PreviewButton.Padding = new System.Windows.Forms.Padding(3);
            this._PreviewButton.Size = new System.Drawing.Size(112, 29);
            this._PreviewButton.TabIndex = 11;
            this._PreviewButton.Text = "&Preview Report";
            this._PreviewButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this._PreviewButton.UseVisualStyleBackColor = true;
            this._PreviewButton.Click += new System.EventHandler(this._PreviewButton_Click);
            // 
            // _ProgressSpinner
            // 
            this._ProgressSpinner.AnimationSpeed = ((short)(25));
            this._ProgressSpinner.BackColor = System.Drawing.SystemColors.Control;
            this._ProgressSpinner.CirclesColor = System.Drawing.Color.FromArgb(100, 149, 237);
            this._ProgressSpinner.IsTransperant = false;
            this._ProgressSpinner.Location = new System.Drawing.Point(3, 459);
            this._ProgressSpinner.Name = "_ProgressSpinner";
            this._ProgressSpinner.Size = new System.Drawing.Size(284, 29);
            this._ProgressSpinner.TabIndex = 13;
            this._ProgressSpinner.Text = "Loading Report Data...";
            this._ProgressSpinner.Visible = false;
            // 
            // ReportForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.ClientSize = new System.Drawing.Size(408, 491);
            this.Controls.Add(this._TableLayoutPanel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ReportForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Asset Management Planning  Reports";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Form_FormClosing);
            this.Load += new System.EventHandler(this.Form_Load);
            this._TableLayoutPanel.ResumeLayout(false);
            this._TableLayoutPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._OptionsGrid)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.TableLayoutPanel _TableLayoutPanel;
        private System.Windows.Forms.Label _LabelReport;
        private System.Windows.Forms.ListBox _ReportListBox;
        private System.Windows.Forms.TextBox _ReportTextBox;
        private System.Windows.Forms.Button _PreviewButton;
        private VisualHint.SmartPropertyGrid.PropertyGrid _OptionsGrid;
        private DALRINOR.WinForms.Controls.ProgressSpinnerControl _ProgressSpinner;
    }
}
