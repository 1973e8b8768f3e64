namespace VELVATEC.Roadsoft.Road
    {
    partial class StrategyCreateForm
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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(StrategyCreateForm));
            this._PrimaryTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this._ToolStrip = new System.Windows.Forms.ToolStrip();
            this._NewFilterButton = new System.Windows.Forms.ToolStripButton();
            this._OpenFilterButton = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this._TreatmentVisibilityButton = new System.Windows.Forms.ToolStripButton();
            this._SmartPropertyGrid = new VisualHint.SmartPropertyGrid.PropertyGrid();
            this._SelectFilterLabel = new System.Windows.Forms.Label();
            this._EvalDatePicker = new System.Windows.Forms.DateTimePicker();
            this.Hint_Label = new System.Windows.Forms.Label();
            this._NumYearsLabel = new System.Windows.Forms.Label();
            this._OkCancelFlowLayoutPanel = new System.Windows.Forms.FlowLayoutPanel();
            this._CancelButton = new System.Windows.Forms.Button();
            this._OkButton = new System.Windows.Forms.Button();
            this._SelectedFilterNameLabel = new System.Windows.Forms.Label();
            this._InflationLabel = new System.Windows.Forms.Label();
            this._EvalDateLabel = new System.Windows.Forms.Label();
            this.panel1 = new System.Windows.Forms.Panel();
            this.panel2 = new System.Windows.Forms.Panel();
            this._InflationTextBox = new System.Windows.Forms.TextBox();
            this._YearsTextBox = new System.Windows.Forms.TextBox();
            this._UseModelTreatmentsCheckBox = new System.Windows.Forms.CheckBox();
            this._C1SuperTooltip = new C1.Win.C1SuperTooltip.C1SuperTooltip(this.components);
            this._ErrorProvider = new System.Windows.Forms.ErrorProvider(this.components);
            this._PrimaryTableLayoutPanel.SuspendLayout();
            this._ToolStrip.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._SmartPropertyGrid)).BeginInit();
            this._OkCancelFlowLayoutPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._ErrorProvider)).BeginInit();
            this.SuspendLayout();
            // 
            // _PrimaryTableLayoutPanel
            // 
            this._PrimaryTableLayoutPanel.BackColor = System.Drawing.SystemColors.Control;
            this._PrimaryTableLayoutPanel.ColumnCount = 5;
            this._PrimaryTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this._PrimaryTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this._PrimaryTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this._PrimaryTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this._PrimaryTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 71.42857F));
            this._PrimaryTableLayoutPanel.Controls.Add(this._ToolStrip, 0, 0);
            this._PrimaryTableLayoutPanel.Controls.Add(this._SmartPropertyGrid, 0, 6);
            this._PrimaryTableLayoutPanel.Controls.Add(this._SelectFilterLabel, 0, 2);
            this._PrimaryTableLayoutPanel.Controls.Add(this._EvalDatePicker, 0, 5);
            this._PrimaryTableLayoutPanel.Controls.Add(this.Hint_Label, 4, 0);
            this._PrimaryTableLayoutPanel.Controls.Add(this._NumYearsLabel, 2, 4);
            this._PrimaryTableLayoutPanel.Controls.Add(this._OkCancelFlowLayoutPanel, 1, 7);
            this._PrimaryTableLayoutPanel.Controls.Add(this._SelectedFilterNameLabel, 1, 2);
            this._PrimaryTableLayoutPanel.Controls.Add(this._InflationLabel, 1, 4);
            this._PrimaryTableLayoutPanel.Controls.Add(this._EvalDateLabel, 0, 4);
            this._PrimaryTableLayoutPanel.Controls.Add(this.panel1, 0, 1);
            this._PrimaryTableLayoutPanel.Controls.Add(this.panel2, 0, 3);
            this._PrimaryTableLayoutPanel.Controls.Add(this._InflationTextBox, 1, 5);
            this._PrimaryTableLayoutPanel.Controls.Add(this._YearsTextBox, 2, 5);
            this._PrimaryTableLayoutPanel.Controls.Add(this._UseModelTreatmentsCheckBox, 3, 5);
            this._PrimaryTableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this._PrimaryTableLayoutPanel.Location = new System.Drawing.Point(0, 0);
            this._PrimaryTableLayoutPanel.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this._PrimaryTableLayoutPanel.Name = "_PrimaryTableLayoutPanel";
            this._PrimaryTableLayoutPanel.RowCount = 8;
            this._PrimaryTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._PrimaryTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._PrimaryTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._PrimaryTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._PrimaryTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._PrimaryTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._PrimaryTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this._PrimaryTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._PrimaryTableLayoutPanel.Size = new System.Drawing.Size(770, 451);
            this._PrimaryTableLayoutPanel.TabIndex = 44;
            // 
            // _ToolStrip
            // 
            this._PrimaryTableLayoutPanel.SetColumnSpan(this._ToolStrip, 4);
            this._ToolStrip.Dock = System.Windows.Forms.DockStyle.None;
            this._ToolStrip.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this._ToolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this._NewFilterButton,
            this._OpenFilterButton,
            this.toolStripSeparator1,
            this._TreatmentVisibilityButton});
            this._ToolStrip.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.HorizontalStackWithOverflow;
            this._ToolStrip.Location = new System.Drawing.Point(0, 0);
            this._ToolStrip.Name = "_ToolStrip";
            this._ToolStrip.Padding = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this._ToolStrip.Size = new System.Drawing.Size(268, 32);
            this._ToolStrip.TabIndex = 0;
            // 
            // _NewFilterButton
            // 
            this._NewFilterButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this._NewFilterButton.Margin = new System.Windows.Forms.Padding(2);
            this._NewFilterButton.Name = "_NewFilterButton";
            this._NewFilterButton.Size = new System.Drawing.Size(64, 22);
            this._NewFilterButton.Text = "New Filter";
            this._NewFilterButton.ToolTipText = "Create a new filter";
            this._NewFilterButton.Click += new System.EventHandler(this.NewFilterButton_Click);
            // 
            // _OpenFilterButton
            // 
            this._OpenFilterButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this._OpenFilterButton.Margin = new System.Windows.Forms.Padding(2);
            this._OpenFilterButton.Name = "_OpenFilterButton";
            this._OpenFilterButton.Size = new System.Drawing.Size(69, 22);
            this._OpenFilterButton.Text = "Open Filter";
            this._OpenFilterButton.ToolTipText = "Open an existing filter";
            this._OpenFilterButton.Click += new System.EventHandler(this.OpenFilterButton_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 26);
            // 
            // _TreatmentVisibilityButton
            // 
            this._TreatmentVisibilityButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this._TreatmentVisibilityButton.Name = "_TreatmentVisibilityButton";
            this._TreatmentVisibilityButton.Padding = new System.Windows.Forms.Padding(2);
            this._TreatmentVisibilityButton.Size = new System.Drawing.Size(115, 23);
            this._TreatmentVisibilityButton.Text = "Treatment Visibility";
            this._TreatmentVisibilityButton.ToolTipText = "Hide/Show the treatments in strategy design";
            this._TreatmentVisibilityButton.Click += new System.EventHandler(this._TreatmentButton_Click);
            // 
            // _SmartPropertyGrid
            // 
            this._SmartPropertyGrid.BackColor = System.Drawing.SystemColors.Control;
            this._SmartPropertyGrid.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this._PrimaryTableLayoutPanel.SetColumnSpan(this._SmartPropertyGrid, 5);
            this._SmartPropertyGrid.CommentsHeight = 50;
            this._SmartPropertyGrid.DisabledForeColor = System.Drawing.Color.Black;
            this._SmartPropertyGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this._SmartPropertyGrid.GridBackColor = System.Drawing.SystemColors.Control;
            this._SmartPropertyGrid.GridColor = System.Drawing.Color.LightSteelBlue;
            this._SmartPropertyGrid.Location = new System.Drawing.Point(3, 115);
            this._SmartPropertyGrid.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this._SmartPropertyGrid.Name = "_SmartPropertyGrid";
            this._SmartPropertyGrid.PropertyLabelBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(248)))), ((int)(((byte)(247)))), ((int)(((byte)(246)))));
            this._SmartPropertyGrid.PropertyValueBackColor = System.Drawing.SystemColors.Window;
            this._SmartPropertyGrid.ReadOnlyForeColor = System.Drawing.Color.Black;
            this._SmartPropertyGrid.SelectedNotFocusedBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            this._SmartPropertyGrid.Size = new System.Drawing.Size(764, 291);
            this._SmartPropertyGrid.TabIndex = 0;
            this._SmartPropertyGrid.TabStop = false;
            this._SmartPropertyGrid.Text = "Design Panel";
            this._SmartPropertyGrid.ToolTipMode = VisualHint.SmartPropertyGrid.PropertyGrid.ToolTipModes.AllText;
            // 
            // _SelectFilterLabel
            // 
            this._SelectFilterLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this._SelectFilterLabel.AutoSize = true;
            this._SelectFilterLabel.Location = new System.Drawing.Point(48, 42);
            this._SelectFilterLabel.Margin = new System.Windows.Forms.Padding(0);
            this._SelectFilterLabel.Name = "_SelectFilterLabel";
            this._SelectFilterLabel.Padding = new System.Windows.Forms.Padding(0, 0, 0, 3);
            this._SelectFilterLabel.Size = new System.Drawing.Size(77, 16);
            this._SelectFilterLabel.TabIndex = 3;
            this._SelectFilterLabel.Text = "Selected Filter:";
            this._C1SuperTooltip.SetToolTip(this._SelectFilterLabel, "Name of the selected filter.");
            // 
            // _EvalDatePicker
            // 
            this._EvalDatePicker.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this._EvalDatePicker.Location = new System.Drawing.Point(3, 87);
            this._EvalDatePicker.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this._EvalDatePicker.Name = "_EvalDatePicker";
            this._EvalDatePicker.Size = new System.Drawing.Size(119, 20);
            this._EvalDatePicker.TabIndex = 11;
            this._C1SuperTooltip.SetToolTip(this._EvalDatePicker, "Select the date on which the analysis should be performed. Ratings and treatments" + 
        " after this date will be ignored.");
            this._EvalDatePicker.CloseUp += new System.EventHandler(this._EvalDatePicker_CloseUp);
            this._EvalDatePicker.ValueChanged += new System.EventHandler(this.EvalDate_ValueChanged);
            this._EvalDatePicker.DropDown += new System.EventHandler(this._EvalDatePicker_DropDown);
            // 
            // Hint_Label
            // 
            this.Hint_Label.AutoSize = true;
            this.Hint_Label.Dock = System.Windows.Forms.DockStyle.Fill;
            this.Hint_Label.Location = new System.Drawing.Point(397, 0);
            this.Hint_Label.Name = "Hint_Label";
            this.Hint_Label.Size = new System.Drawing.Size(370, 32);
            this.Hint_Label.TabIndex = 1;
            this.Hint_Label.Text = "A strategy requires a filter. Click Open Filter to select \r\nan existing filter or " +
    "New Filter to define a new filter.";
            this.Hint_Label.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // _NumYearsLabel
            // 
            this._NumYearsLabel.AutoSize = true;
            this._NumYearsLabel.Location = new System.Drawing.Point(192, 68);
            this._NumYearsLabel.Name = "_NumYearsLabel";
            this._NumYearsLabel.Padding = new System.Windows.Forms.Padding(0, 2, 0, 0);
            this._NumYearsLabel.Size = new System.Drawing.Size(57, 15);
            this._NumYearsLabel.TabIndex = 10;
            this._NumYearsLabel.Text = "# of years:";
            this._C1SuperTooltip.SetToolTip(this._NumYearsLabel, "Choose the number of years the stratey will cover.");
            // 
            // _OkCancelFlowLayoutPanel
            // 
            this._OkCancelFlowLayoutPanel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this._OkCancelFlowLayoutPanel.AutoSize = true;
            this._OkCancelFlowLayoutPanel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._PrimaryTableLayoutPanel.SetColumnSpan(this._OkCancelFlowLayoutPanel, 4);
            this._OkCancelFlowLayoutPanel.Controls.Add(this._CancelButton);
            this._OkCancelFlowLayoutPanel.Controls.Add(this._OkButton);
            this._OkCancelFlowLayoutPanel.FlowDirection = System.Windows.Forms.FlowDirection.RightToLeft;
            this._OkCancelFlowLayoutPanel.Location = new System.Drawing.Point(601, 410);
            this._OkCancelFlowLayoutPanel.Margin = new System.Windows.Forms.Padding(0);
            this._OkCancelFlowLayoutPanel.MinimumSize = new System.Drawing.Size(169, 0);
            this._OkCancelFlowLayoutPanel.Name = "_OkCancelFlowLayoutPanel";
            this._OkCancelFlowLayoutPanel.Size = new System.Drawing.Size(169, 41);
            this._OkCancelFlowLayoutPanel.TabIndex = 1;
            // 
            // _CancelButton
            // 
            this._CancelButton.AutoSize = true;
            this._CancelButton.Location = new System.Drawing.Point(89, 4);
            this._CancelButton.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this._CancelButton.MinimumSize = new System.Drawing.Size(29, 33);
            this._CancelButton.Name = "_CancelButton";
            this._CancelButton.Size = new System.Drawing.Size(77, 33);
            this._CancelButton.TabIndex = 1;
            this._CancelButton.Text = "Cancel";
            this._CancelButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this._CancelButton.UseVisualStyleBackColor = true;
            this._CancelButton.Click += new System.EventHandler(this.CancelButton_Click);
            // 
            // _OkButton
            // 
            this._OkButton.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this._OkButton.AutoSize = true;
            this._OkButton.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._OkButton.Location = new System.Drawing.Point(6, 4);
            this._OkButton.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this._OkButton.MaximumSize = new System.Drawing.Size(77, 33);
            this._OkButton.MinimumSize = new System.Drawing.Size(77, 33);
            this._OkButton.Name = "_OkButton";
            this._OkButton.Size = new System.Drawing.Size(77, 33);
            this._OkButton.TabIndex = 0;
            this._OkButton.Text = "OK";
            this._OkButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this._OkButton.UseVisualStyleBackColor = true;
            this._OkButton.Click += new System.EventHandler(this.OkButton_Click);
            // 
            // _SelectedFilterNameLabel
            // 
            this._SelectedFilterNameLabel.AutoSize = true;
            this._SelectedFilterNameLabel.ForeColor = System.Drawing.Color.RoyalBlue;
            this._SelectedFilterNameLabel.Location = new System.Drawing.Point(125, 42);
            this._SelectedFilterNameLabel.Margin = new System.Windows.Forms.Padding(0);
            this._SelectedFilterNameLabel.Name = "_SelectedFilterNameLabel";
            this._SelectedFilterNameLabel.Padding = new System.Windows.Forms.Padding(0, 0, 0, 3);
            this._SelectedFilterNameLabel.Size = new System.Drawing.Size(52, 16);
            this._SelectedFilterNameLabel.TabIndex = 4;
            this._SelectedFilterNameLabel.Text = "[No Filter]";
            this._SelectedFilterNameLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // _InflationLabel
            // 
            this._InflationLabel.AutoSize = true;
            this._InflationLabel.Location = new System.Drawing.Point(128, 68);
            this._InflationLabel.Name = "_InflationLabel";
            this._InflationLabel.Padding = new System.Windows.Forms.Padding(0, 2, 0, 0);
            this._InflationLabel.Size = new System.Drawing.Size(58, 15);
            this._InflationLabel.TabIndex = 9;
            this._InflationLabel.Text = "% Inflation:";
            this._C1SuperTooltip.SetToolTip(this._InflationLabel, "Choose a rate of inflation.");
            // 
            // _EvalDateLabel
            // 
            this._EvalDateLabel.AutoSize = true;
            this._EvalDateLabel.Location = new System.Drawing.Point(3, 68);
            this._EvalDateLabel.Name = "_EvalDateLabel";
            this._EvalDateLabel.Padding = new System.Windows.Forms.Padding(0, 2, 0, 0);
            this._EvalDateLabel.Size = new System.Drawing.Size(86, 15);
            this._EvalDateLabel.TabIndex = 8;
            this._EvalDateLabel.Text = "Evaluation Date:";
            this._C1SuperTooltip.SetToolTip(this._EvalDateLabel, "Select the date on which the analysis should be performed. Ratings and treatments" + 
        " after this date will be ignored.");
            // 
            // panel1
            // 
            this.panel1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this._PrimaryTableLayoutPanel.SetColumnSpan(this.panel1, 5);
            this.panel1.Location = new System.Drawing.Point(3, 35);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(764, 4);
            this.panel1.TabIndex = 2;
            // 
            // panel2
            // 
            this.panel2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.panel2.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this._PrimaryTableLayoutPanel.SetColumnSpan(this.panel2, 5);
            this.panel2.Location = new System.Drawing.Point(3, 61);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(764, 4);
            this.panel2.TabIndex = 5;
            // 
            // _InflationTextBox
            // 
            this._InflationTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left)));
            this._InflationTextBox.Location = new System.Drawing.Point(128, 87);
            this._InflationTextBox.Name = "_InflationTextBox";
            this._InflationTextBox.Size = new System.Drawing.Size(58, 20);
            this._InflationTextBox.TabIndex = 12;
            this._InflationTextBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this._InflationTextBox_KeyPress);
            this._InflationTextBox.Validating += new System.ComponentModel.CancelEventHandler(this._InflationTextBox_Validating);
            // 
            // _YearsTextBox
            // 
            this._YearsTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left)));
            this._YearsTextBox.Location = new System.Drawing.Point(192, 87);
            this._YearsTextBox.Name = "_YearsTextBox";
            this._YearsTextBox.Size = new System.Drawing.Size(57, 20);
            this._YearsTextBox.TabIndex = 13;
            this._YearsTextBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this._YearsTextBox_KeyPress);
            this._YearsTextBox.Validating += new System.ComponentModel.CancelEventHandler(this._YearsTextBox_Validating);
            // 
            // _UseModelTreatmentsCheckBox
            // 
            this._UseModelTreatmentsCheckBox.AutoSize = true;
            this._UseModelTreatmentsCheckBox.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this._UseModelTreatmentsCheckBox.Location = new System.Drawing.Point(255, 87);
            this._UseModelTreatmentsCheckBox.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this._UseModelTreatmentsCheckBox.Name = "_UseModelTreatmentsCheckBox";
            this._UseModelTreatmentsCheckBox.Size = new System.Drawing.Size(136, 17);
            this._UseModelTreatmentsCheckBox.TabIndex = 14;
            this._UseModelTreatmentsCheckBox.Text = "Use Model Treatments:";
            this._UseModelTreatmentsCheckBox.UseVisualStyleBackColor = true;
            this._UseModelTreatmentsCheckBox.Visible = false;
            // 
            // _C1SuperTooltip
            // 
            this._C1SuperTooltip.Font = new System.Drawing.Font("Tahoma", 8F);
            this._C1SuperTooltip.RightToLeft = System.Windows.Forms.RightToLeft.Inherit;
            // 
            // _ErrorProvider
            // 
            this._ErrorProvider.ContainerControl = this;
            // 
            // StrategyCreateForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(770, 451);
            this.Controls.Add(this._PrimaryTableLayoutPanel);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "StrategyCreateForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Strategy Settings";
            this.Load += new System.EventHandler(this.StrategyCreateForm_Load);
            this._PrimaryTableLayoutPanel.ResumeLayout(false);
            this._PrimaryTableLayoutPanel.PerformLayout();
            this._ToolStrip.ResumeLayout(false);
            this._ToolStrip.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._SmartPropertyGrid)).EndInit();
            this._OkCancelFlowLayoutPanel.ResumeLayout(false);
            this._OkCancelFlowLayoutPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._ErrorProvider)).EndInit();
            this.ResumeLayout(false);

            }

        #endregion
        private System.Windows.Forms.TableLayoutPanel _PrimaryTableLayoutPanel;
        private System.Windows.Forms.Button _OkButton;
        private System.Windows.Forms.Button _CancelButton;
        private System.Windows.Forms.FlowLayoutPanel _OkCancelFlowLayoutPanel;
        private VisualHint.SmartPropertyGrid.PropertyGrid _SmartPropertyGrid;
        private C1.Win.C1SuperTooltip.C1SuperTooltip _C1SuperTooltip;
        private System.Windows.Forms.ToolStrip _ToolStrip;
        private System.Windows.Forms.ToolStripButton _NewFilterButton;
        private System.Windows.Forms.ToolStripButton _OpenFilterButton;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripButton _TreatmentVisibilityButton;
        private System.Windows.Forms.Label _SelectFilterLabel;
        private System.Windows.Forms.Label _NumYearsLabel;
        private System.Windows.Forms.Label _InflationLabel;
        private System.Windows.Forms.Label _EvalDateLabel;
        private System.Windows.Forms.Label Hint_Label;
        private System.Windows.Forms.Label _SelectedFilterNameLabel;
        private System.Windows.Forms.DateTimePicker _EvalDatePicker;
        private System.Windows.Forms.CheckBox _UseModelTreatmentsCheckBox;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.TextBox _InflationTextBox;
        private System.Windows.Forms.TextBox _YearsTextBox;
        private System.Windows.Forms.ErrorProvider _ErrorProvider;
    }
}
