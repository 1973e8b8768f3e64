namespace VELVATEC.Roadsoft.Road
{
    partial class CleanupRatingsForm
    {
        private System.ComponentModel.IContainer components;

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CleanupRatingsForm));
            this._TableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this._RowCountLabel = new System.Windows.Forms.Label();
            this._SegmentInfoGrid = new System.Windows.Forms.DataGridView();
            this._SegmentHistoryGrid = new System.Windows.Forms.DataGridView();
            this._SegmentUnDo_Button = new System.Windows.Forms.Button();
            this._SegmentSave_Button = new System.Windows.Forms.Button();
            this._labelBRATETOR = new System.Windows.Forms.Label();
            this._textBRATETOR = new System.Windows.Forms.TextBox();
            this._textCurrRating = new System.Windows.Forms.TextBox();
            this._labelCurrRating = new System.Windows.Forms.Label();
            this._labelYearNow = new System.Windows.Forms.Label();
            this._textYearNow = new System.Windows.Forms.TextBox();
            this._labelcDPYear = new System.Windows.Forms.Label();
            this._textcDPYear = new System.Windows.Forms.TextBox();
            this._labelConfidence = new System.Windows.Forms.Label();
            this._textConfidence = new System.Windows.Forms.TextBox();
            this._FlowLayoutPanel = new System.Windows.Forms.FlowLayoutPanel();
            this._CancelButton = new System.Windows.Forms.Button();
            this._PrintChart_Button = new System.Windows.Forms.Button();
            this._RefreshButton = new System.Windows.Forms.Button();
            this._ToolTip = new System.Windows.Forms.ToolTip(this.components);
            this._TableLayoutPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._SegmentInfoGrid)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._SegmentHistoryGrid)).BeginInit();
            this._FlowLayoutPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // _TableLayoutPanel
            // 
            this._TableLayoutPanel.AutoSize = true;
            this._TableLayoutPanel.ColumnCount = 7;
            this._TableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 100F));
            this._TableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 19.35484F));
            this._TableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this._TableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 70F));
            this._TableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 23.89486F));
            this._TableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 26.88171F));
            this._TableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 29.86859F));
            this._TableLayoutPanel.Controls.Add(this._RowCountLabel, 0, 0);
            this._TableLayoutPanel.Controls.Add(this._SegmentInfoGrid, 0, 1);
            this._TableLayoutPanel.Controls.Add(this._SegmentHistoryGrid, 0, 2);
            this._TableLayoutPanel.Controls.Add(this._SegmentUnDo_Button, 2, 3);
            this._TableLayoutPanel.Controls.Add(this._SegmentSave_Button, 2, 2);
            this._TableLayoutPanel.Controls.Add(this._labelBRATETOR, 2, 5);
            this._TableLayoutPanel.Controls.Add(this._textBRATETOR, 3, 5);
            this._TableLayoutPanel.Controls.Add(this._textCurrRating, 3, 4);
            this._TableLayoutPanel.Controls.Add(this._labelCurrRating, 2, 4);
            this._TableLayoutPanel.Controls.Add(this._labelYearNow, 2, 6);
            this._TableLayoutPanel.Controls.Add(this._textYearNow, 3, 6);
            this._TableLayoutPanel.Controls.Add(this._labelcDPYear, 2, 7);
            this._TableLayoutPanel.Controls.Add(this._textcDPYear, 3, 7);
            this._TableLayoutPanel.Controls.Add(this._labelConfidence, 2, 8);
            this._TableLayoutPanel.Controls.Add(this._textConfidence, 3, 8);
            this._TableLayoutPanel.Controls.Add(this._FlowLayoutPanel, 4, 11);
            this._TableLayoutPanel.Controls.Add(this._RefreshButton, 2, 0);
            this._TableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this._TableLayoutPanel.Location = new System.Drawing.Point(0, 0);
            this._TableLayoutPanel.Margin = new System.Windows.Forms.Padding(3, 5, 3, 5);
            this._TableLayoutPanel.Name = "_TableLayoutPanel";
            this._TableLayoutPanel.RowCount = 12;
            this._TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 60F));
            this._TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 35F));
            this._TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 35F));
            this._TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 35F));
            this._TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 35F));
            this._TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 35F));
            this._TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 40F));
            this._TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._TableLayoutPanel.Size = new System.Drawing.Size(1439, 764);
            this._TableLayoutPanel.TabIndex = 44;
            // 
            // _RowCountLabel
            // 
            this._RowCountLabel.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this._RowCountLabel.AutoSize = true;
            this._TableLayoutPanel.SetColumnSpan(this._RowCountLabel, 2);
            this._RowCountLabel.Location = new System.Drawing.Point(3, 6);
            this._RowCountLabel.Name = "_RowCountLabel";
            this._RowCountLabel.Size = new System.Drawing.Size(124, 19);
            this._RowCountLabel.TabIndex = 63;
            this._RowCountLabel.Text = "0 Segments Found";
            // 
            // _SegmentInfoGrid
            // 
            this._SegmentInfoGrid.AllowUserToAddRows = false;
            this._SegmentInfoGrid.AllowUserToDeleteRows = false;
            this._SegmentInfoGrid.BackgroundColor = System.Drawing.SystemColors.Window;
            this._SegmentInfoGrid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this._TableLayoutPanel.SetColumnSpan(this._SegmentInfoGrid, 4);
            this._SegmentInfoGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this._SegmentInfoGrid.Location = new System.Drawing.Point(1, 32);
            this._SegmentInfoGrid.Margin = new System.Windows.Forms.Padding(1);
            this._SegmentInfoGrid.MultiSelect = false;
            this._SegmentInfoGrid.Name = "_SegmentInfoGrid";
            this._SegmentInfoGrid.ReadOnly = true;
            this._SegmentInfoGrid.RowHeadersVisible = false;
            this._SegmentInfoGrid.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this._SegmentInfoGrid.ShowCellToolTips = false;
            this._SegmentInfoGrid.Size = new System.Drawing.Size(528, 245);
            this._SegmentInfoGrid.TabIndex = 46;
            this._SegmentInfoGrid.SelectionChanged += new System.EventHandler(this._SegmentInfoGrid_SelectionChanged);
            // 
            // _SegmentHistoryGrid
            // 
            this._SegmentHistoryGrid.AllowUserToAddRows = false;
            this._SegmentHistoryGrid.AllowUserToDeleteRows = false;
            this._SegmentHistoryGrid.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this._SegmentHistoryGrid.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.DisplayedCells;
            this._SegmentHistoryGrid.BackgroundColor = System.Drawing.SystemColors.Window;
            this._SegmentHistoryGrid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this._TableLayoutPanel.SetColumnSpan(this._SegmentHistoryGrid, 2);
            this._SegmentHistoryGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this._SegmentHistoryGrid.Location = new System.Drawing.Point(1, 283);
            this._SegmentHistoryGrid.Margin = new System.Windows.Forms.Padding(1, 5, 1, 1);
            this._SegmentHistoryGrid.Name = "_SegmentHistoryGrid";
            this._SegmentHistoryGrid.RowHeadersVisible = false;
            this._TableLayoutPanel.SetRowSpan(this._SegmentHistoryGrid, 8);
            this._SegmentHistoryGrid.ShowCellToolTips = false;
            this._SegmentHistoryGrid.Size = new System.Drawing.Size(315, 427);
            this._SegmentHistoryGrid.TabIndex = 43;
            this._SegmentHistoryGrid.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this._SegmentHistoryGrid_CellContentClick);
            // 
            // _SegmentUnDo_Button
            // 
            this._SegmentUnDo_Button.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this._SegmentUnDo_Button.AutoSize = true;
            this._SegmentUnDo_Button.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._SegmentUnDo_Button.Location = new System.Drawing.Point(320, 330);
            this._SegmentUnDo_Button.Margin = new System.Windows.Forms.Padding(3, 5, 3, 5);
            this._SegmentUnDo_Button.Name = "_SegmentUnDo_Button";
            this._SegmentUnDo_Button.Padding = new System.Windows.Forms.Padding(7, 4, 7, 4);
            this._SegmentUnDo_Button.Size = new System.Drawing.Size(67, 37);
            this._SegmentUnDo_Button.TabIndex = 40;
            this._SegmentUnDo_Button.Text = "&Undo";
            this._SegmentUnDo_Button.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this._SegmentUnDo_Button.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this._ToolTip.SetToolTip(this._SegmentUnDo_Button, "Discards unsaved changes to \"Use Rating ?\" and reloads the rating history and rating information.");
            this._SegmentUnDo_Button.UseVisualStyleBackColor = true;
            this._SegmentUnDo_Button.Click += new System.EventHandler(this._SegmentUnDo_Button_Click);
            // 
            // _SegmentSave_Button
            // 
            this._SegmentSave_Button.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this._SegmentSave_Button.AutoSize = true;
            this._SegmentSave_Button.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._SegmentSave_Button.Location = new System.Drawing.Point(320, 283);
            this._SegmentSave_Button.Margin = new System.Windows.Forms.Padding(3, 5, 3, 5);
            this._SegmentSave_Button.Name = "_SegmentSave_Button";
            this._SegmentSave_Button.Padding = new System.Windows.Forms.Padding(7, 4, 7, 4);
            this._SegmentSave_Button.Size = new System.Drawing.Size(61, 37);
            this._SegmentSave_Button.TabIndex = 41;
            this._SegmentSave_Button.Text = "&Save";
            this._SegmentSave_Button.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this._SegmentSave_Button.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this._ToolTip.SetToolTip(this._SegmentSave_Button, "Saves changes made to \"Use Rating ?\" and current Rating, BrateTor, and Confidence to the Roadsoft database.");
            this._SegmentSave_Button.UseVisualStyleBackColor = true;
            this._SegmentSave_Button.Click += new System.EventHandler(this._SegmentSave_Button_Click);
            // 
            // _labelBRATETOR
            // 
            this._labelBRATETOR.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this._labelBRATETOR.AutoSize = true;
            this._labelBRATETOR.Location = new System.Drawing.Point(320, 415);
            this._labelBRATETOR.Name = "_labelBRATETOR";
            this._labelBRATETOR.Size = new System.Drawing.Size(31, 19);
            this._labelBRATETOR.TabIndex = 54;
            this._labelBRATETOR.Text = "BRATETOR";
            this._ToolTip.SetToolTip(this._labelBRATETOR, "Estimated Remaining Service Life.");
            // 
            // _textBRATETOR
            // 
            this._textBRATETOR.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._textBRATETOR.Location = new System.Drawing.Point(463, 411);
            this._textBRATETOR.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this._textBRATETOR.Name = "_textBRATETOR";
            this._textBRATETOR.ReadOnly = true;
            this._textBRATETOR.Size = new System.Drawing.Size(64, 25);
            this._textBRATETOR.TabIndex = 60;
            // 
            // _textCurrRating
            // 
            this._textCurrRating.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._textCurrRating.Location = new System.Drawing.Point(463, 376);
            this._textCurrRating.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this._textCurrRating.Name = "_textCurrRating";
            this._textCurrRating.ReadOnly = true;
            this._textCurrRating.Size = new System.Drawing.Size(64, 25);
            this._textCurrRating.TabIndex = 59;
            // 
            // _labelCurrRating
            // 
            this._labelCurrRating.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this._labelCurrRating.AutoSize = true;
            this._labelCurrRating.Location = new System.Drawing.Point(320, 380);
            this._labelCurrRating.Name = "_labelCurrRating";
            this._labelCurrRating.Size = new System.Drawing.Size(99, 19);
            this._labelCurrRating.TabIndex = 55;
            this._labelCurrRating.Text = "Current Rating";
            this._ToolTip.SetToolTip(this._labelCurrRating, "Estimated current PASER rating.");
            // 
            // _labelYearNow
            // 
            this._labelYearNow.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this._labelYearNow.AutoSize = true;
            this._labelYearNow.Location = new System.Drawing.Point(320, 450);
            this._labelYearNow.Name = "_labelYearNow";
            this._labelYearNow.Size = new System.Drawing.Size(61, 19);
            this._labelYearNow.TabIndex = 26;
            this._labelYearNow.Text = "BRATETOR Year";
            this._ToolTip.SetToolTip(this._labelYearNow, "The year the Rating and BRATETOR were calculated.");
            // 
            // _textYearNow
            // 
            this._textYearNow.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this._textYearNow.Location = new System.Drawing.Point(463, 447);
            this._textYearNow.Margin = new System.Windows.Forms.Padding(3, 5, 3, 5);
            this._textYearNow.Name = "_textYearNow";
            this._textYearNow.ReadOnly = true;
            this._textYearNow.Size = new System.Drawing.Size(64, 25);
            this._textYearNow.TabIndex = 21;
            // 
            // _labelcDPYear
            // 
            this._labelcDPYear.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this._labelcDPYear.AutoSize = true;
            this._labelcDPYear.Location = new System.Drawing.Point(320, 485);
            this._labelcDPYear.Name = "_labelcDPYear";
            this._labelcDPYear.Size = new System.Drawing.Size(63, 19);
            this._labelcDPYear.TabIndex = 27;
            this._labelcDPYear.Text = "cDP Year";
            this._ToolTip.SetToolTip(this._labelcDPYear, "The year in which BRATETOR is 0.");
            // 
            // _textcDPYear
            // 
            this._textcDPYear.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this._textcDPYear.Location = new System.Drawing.Point(463, 482);
            this._textcDPYear.Margin = new System.Windows.Forms.Padding(3, 5, 3, 5);
            this._textcDPYear.Name = "_textcDPYear";
            this._textcDPYear.ReadOnly = true;
            this._textcDPYear.Size = new System.Drawing.Size(64, 25);
            this._textcDPYear.TabIndex = 22;
            // 
            // _labelConfidence
            // 
            this._labelConfidence.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this._labelConfidence.AutoSize = true;
            this._labelConfidence.Location = new System.Drawing.Point(320, 520);
            this._labelConfidence.Name = "_labelConfidence";
            this._labelConfidence.Size = new System.Drawing.Size(137, 19);
            this._labelConfidence.TabIndex = 56;
            this._labelConfidence.Text = "Confidence/ CurveFit";
            this._ToolTip.SetToolTip(this._labelConfidence, resources.GetString("_labelConfidence.ToolTip"));
            // 
            // _textConfidence
            // 
            this._textConfidence.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._textConfidence.Location = new System.Drawing.Point(463, 516);
            this._textConfidence.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this._textConfidence.Name = "_textConfidence";
            this._textConfidence.ReadOnly = true;
            this._textConfidence.Size = new System.Drawing.Size(64, 25);
            this._textConfidence.TabIndex = 61;
            // 
            // _FlowLayoutPanel
            // 
            this._FlowLayoutPanel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this._FlowLayoutPanel.AutoSize = true;
            this._FlowLayoutPanel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._TableLayoutPanel.SetColumnSpan(this._FlowLayoutPanel, 3);
            this._FlowLayoutPanel.Controls.Add(this._CancelButton);
            this._FlowLayoutPanel.Controls.Add(this._PrintChart_Button);
            this._FlowLayoutPanel.FlowDirection = System.Windows.Forms.FlowDirection.RightToLeft;
            this._FlowLayoutPanel.Location = new System.Drawing.Point(1193, 712);
            this._FlowLayoutPanel.Margin = new System.Windows.Forms.Padding(0);
            this._FlowLayoutPanel.Name = "_FlowLayoutPanel";
            this._FlowLayoutPanel.Size = new System.Drawing.Size(246, 52);
            this._FlowLayoutPanel.TabIndex = 29;
            this._FlowLayoutPanel.WrapContents = false;
            // 
            // _CancelButton
            // 
            this._CancelButton.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this._CancelButton.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._CancelButton.Image = global::VELVATEC.Roadsoft.Road.Properties.Resources.delete;
            this._CancelButton.Location = new System.Drawing.Point(120, 3);
            this._CancelButton.Margin = new System.Windows.Forms.Padding(1);
            this._CancelButton.Name = "_CancelButton";
            this._CancelButton.Size = new System.Drawing.Size(125, 46);
            this._CancelButton.TabIndex = 32;
            this._CancelButton.Text = "&Close";
            this._CancelButton.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this._CancelButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this._CancelButton.UseVisualStyleBackColor = true;
            this._CancelButton.Click += new System.EventHandler(this._CancelButton_Click);
            // 
            // _PrintChart_Button
            // 
            this._PrintChart_Button.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this._PrintChart_Button.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._PrintChart_Button.Location = new System.Drawing.Point(3, 3);
            this._PrintChart_Button.Name = "_PrintChart_Button";
            this._PrintChart_Button.Size = new System.Drawing.Size(113, 46);
            this._PrintChart_Button.TabIndex = 42;
            this._PrintChart_Button.Text = "&Print Chart";
            this._PrintChart_Button.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this._PrintChart_Button.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this._ToolTip.SetToolTip(this._PrintChart_Button, "Print the Deterioration Curve.");
            this._PrintChart_Button.UseVisualStyleBackColor = true;
            this._PrintChart_Button.Click += new System.EventHandler(this._PrintChart_Button_Click);
            // 
            // _RefreshButton
            // 
            this._RefreshButton.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this._RefreshButton.AutoSize = true;
            this._RefreshButton.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._TableLayoutPanel.SetColumnSpan(this._RefreshButton, 2);
            this._RefreshButton.Image = ((System.Drawing.Image)(resources.GetObject("_RefreshButton.Image")));
            this._RefreshButton.Location = new System.Drawing.Point(449, 1);
            this._RefreshButton.Margin = new System.Windows.Forms.Padding(1);
            this._RefreshButton.Name = "_RefreshButton";
            this._RefreshButton.Size = new System.Drawing.Size(80, 29);
            this._RefreshButton.TabIndex = 62;
            this._RefreshButton.Text = "Refresh";
            this._RefreshButton.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this._RefreshButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this._RefreshButton.UseVisualStyleBackColor = true;
            this._RefreshButton.Click += new System.EventHandler(this._RefreshButton_Click);
            // 
            // CleanupRatingsForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 17F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1439, 764);
            this.Controls.Add(this._TableLayoutPanel);
            this.Font = new System.Drawing.Font("Segoe UI", 10F);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Margin = new System.Windows.Forms.Padding(3, 5, 3, 5);
            this.Name = "CleanupRatingsForm";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "CleanupRatingsForm";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this._CurveDisplayFormClosing_Event);
            this.Shown += new System.EventHandler(this.Form_Shown);
            this._TableLayoutPanel.ResumeLayout(false);
            this._TableLayoutPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._SegmentInfoGrid)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._SegmentHistoryGrid)).EndInit();
            this._FlowLayoutPanel.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private C1.Win.C1Chart.C1Chart _DetCurveChart;
        private System.Windows.Forms.TableLayoutPanel _TableLayoutPanel;
        private System.Windows.Forms.FlowLayoutPanel _FlowLayoutPanel;
        private System.Windows.Forms.Button _PrintChart_Button;
        private System.Windows.Forms.ToolTip _ToolTip;
        private System.Windows.Forms.DataGridView _SegmentInfoGrid;
        private System.Windows.Forms.DataGridView _SegmentHistoryGrid;
        private System.Windows.Forms.Button _SegmentUnDo_Button;
        private System.Windows.Forms.Button _SegmentSave_Button;
        private System.Windows.Forms.Button _CancelButton;
        private System.Windows.Forms.Label _labelYearNow;
        private System.Windows.Forms.Label _labelcDPYear;
        private System.Windows.Forms.Label _labelConfidence;
        private System.Windows.Forms.Label _labelBRATETOR;
        private System.Windows.Forms.Label _labelCurrRating;
        private System.Windows.Forms.TextBox _textYearNow;
        private System.Windows.Forms.TextBox _textcDPYear;
        private System.Windows.Forms.TextBox _textConfidence;
        private System.Windows.Forms.TextBox _textBRATETOR;
        private System.Windows.Forms.TextBox _textCurrRating;
        private System.Windows.Forms.Button _RefreshButton;
        private System.Windows.Forms.Label _RowCountLabel;
    }
}
