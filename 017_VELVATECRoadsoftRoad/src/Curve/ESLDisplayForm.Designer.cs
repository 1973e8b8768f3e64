namespace VELVATEC.Roadsoft.Road.Curve
{
    partial class ESLDisplayForm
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ESLDisplayForm));
            this._TableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this._CurveFitTextbox = new System.Windows.Forms.TextBox();
            this._BRATETORTextbox = new System.Windows.Forms.TextBox();
            this._CurrentRatingTextbox = new System.Windows.Forms.TextBox();
            this._CDPDateDifferenceTextbox = new System.Windows.Forms.TextBox();
            this._ESLTextbox = new System.Windows.Forms.TextBox();
            this._labelConfidence = new System.Windows.Forms.Label();
            this._labelBRATETOR = new System.Windows.Forms.Label();
            this._labelcDPYear = new System.Windows.Forms.Label();
            this._CurrentESL = new System.Windows.Forms.Label();
            this._labelCurrRating = new System.Windows.Forms.Label();
            this._QuickFilterTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.label2 = new System.Windows.Forms.Label();
            this._ESLNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this._OperatorComboBox = new System.Windows.Forms.ComboBox();
            this._QuickFilterLabel = new System.Windows.Forms.Label();
            this._CheckButton = new System.Windows.Forms.Button();
            this._UnCheckButton = new System.Windows.Forms.Button();
            this._SegmentInfoGrid = new System.Windows.Forms.DataGridView();
            this._SegmentHistoryGrid = new System.Windows.Forms.DataGridView();
            this._FlowLayoutPanel = new System.Windows.Forms.FlowLayoutPanel();
            this._CancelButton = new System.Windows.Forms.Button();
            this._PrintChart_Button = new System.Windows.Forms.Button();
            this._Report_Preview_Button = new System.Windows.Forms.Button();
            this._Report_Preview_Button2 = new System.Windows.Forms.Button();
            this._SaveAnalysisButton = new System.Windows.Forms.Button();
            this._SegmentsWithTreatmentLabel = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this._TextAvgESL = new System.Windows.Forms.TextBox();
            this._LabelAvgESL = new System.Windows.Forms.Label();
            this._CheckContextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this._CheckAllToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._UnCheckAllToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._ToolTip = new System.Windows.Forms.ToolTip(this.components);
            this._TableLayoutPanel.SuspendLayout();
            this._QuickFilterTableLayoutPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._ESLNumericUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._SegmentInfoGrid)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._SegmentHistoryGrid)).BeginInit();
            this._FlowLayoutPanel.SuspendLayout();
            this._CheckContextMenuStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // _TableLayoutPanel
            // 
            this._TableLayoutPanel.AutoSize = true;
            this._TableLayoutPanel.ColumnCount = 7;
            this._TableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 100F));
            this._TableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 300F));
            this._TableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this._TableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 90F));
            this._TableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 29.62962F));
            this._TableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 33.33333F));
            this._TableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 37.03705F));
            this._TableLayoutPanel.Controls.Add(this._CurveFitTextbox, 3, 10);
            this._TableLayoutPanel.Controls.Add(this._BRATETORTextbox, 3, 9);
            this._TableLayoutPanel.Controls.Add(this._CurrentRatingTextbox, 3, 8);
            this._TableLayoutPanel.Controls.Add(this._CDPDateDifferenceTextbox, 3, 7);
            this._TableLayoutPanel.Controls.Add(this._ESLTextbox, 3, 6);
            this._TableLayoutPanel.Controls.Add(this._labelConfidence, 2, 10);
            this._TableLayoutPanel.Controls.Add(this._labelBRATETOR, 2, 9);
            this._TableLayoutPanel.Controls.Add(this._labelcDPYear, 2, 7);
            this._TableLayoutPanel.Controls.Add(this._CurrentESL, 2, 6);
            this._TableLayoutPanel.Controls.Add(this._labelCurrRating, 2, 8);
            this._TableLayoutPanel.Controls.Add(this._QuickFilterTableLayoutPanel, 0, 0);
            this._TableLayoutPanel.Controls.Add(this._SegmentInfoGrid, 0, 2);
            this._TableLayoutPanel.Controls.Add(this._SegmentHistoryGrid, 0, 6);
            this._TableLayoutPanel.Controls.Add(this._FlowLayoutPanel, 4, 12);
            this._TableLayoutPanel.Controls.Add(this._SegmentsWithTreatmentLabel, 0, 1);
            this._TableLayoutPanel.Controls.Add(this.label1, 0, 5);
            this._TableLayoutPanel.Controls.Add(this._TextAvgESL, 2, 4);
            this._TableLayoutPanel.Controls.Add(this._LabelAvgESL, 1, 4);
            this._TableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this._TableLayoutPanel.Location = new System.Drawing.Point(0, 0);
            this._TableLayoutPanel.Margin = new System.Windows.Forms.Padding(3, 5, 3, 5);
            this._TableLayoutPanel.Name = "_TableLayoutPanel";
            this._TableLayoutPanel.RowCount = 13;
            this._TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 17F));
            this._TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 45F));
            this._TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 17F));
            this._TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 35F));
            this._TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 35F));
            this._TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 35F));
            this._TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 35F));
            this._TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 35F));
            this._TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 55F));
            this._TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._TableLayoutPanel.Size = new System.Drawing.Size(1717, 885);
            this._TableLayoutPanel.TabIndex = 44;
            // 
            // _CurveFitTextbox
            // 
            this._CurveFitTextbox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this._CurveFitTextbox.Location = new System.Drawing.Point(548, 587);
            this._CurveFitTextbox.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this._CurveFitTextbox.Name = "_CurveFitTextbox";
            this._CurveFitTextbox.ReadOnly = true;
            this._CurveFitTextbox.Size = new System.Drawing.Size(84, 25);
            this._CurveFitTextbox.TabIndex = 61;
            // 
            // _BRATETORTextbox
            // 
            this._BRATETORTextbox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this._BRATETORTextbox.Location = new System.Drawing.Point(548, 552);
            this._BRATETORTextbox.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this._BRATETORTextbox.Name = "_BRATETORTextbox";
            this._BRATETORTextbox.ReadOnly = true;
            this._BRATETORTextbox.Size = new System.Drawing.Size(84, 25);
            this._BRATETORTextbox.TabIndex = 60;
            // 
            // _CurrentRatingTextbox
            // 
            this._CurrentRatingTextbox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this._CurrentRatingTextbox.Location = new System.Drawing.Point(548, 517);
            this._CurrentRatingTextbox.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this._CurrentRatingTextbox.Name = "_CurrentRatingTextbox";
            this._CurrentRatingTextbox.ReadOnly = true;
            this._CurrentRatingTextbox.Size = new System.Drawing.Size(84, 25);
            this._CurrentRatingTextbox.TabIndex = 59;
            // 
            // _CDPDateDifferenceTextbox
            // 
            this._CDPDateDifferenceTextbox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this._CDPDateDifferenceTextbox.Location = new System.Drawing.Point(548, 482);
            this._CDPDateDifferenceTextbox.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this._CDPDateDifferenceTextbox.Name = "_CDPDateDifferenceTextbox";
            this._CDPDateDifferenceTextbox.ReadOnly = true;
            this._CDPDateDifferenceTextbox.Size = new System.Drawing.Size(84, 25);
            this._CDPDateDifferenceTextbox.TabIndex = 58;
            // 
            // _ESLTextbox
            // 
            this._ESLTextbox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this._ESLTextbox.Location = new System.Drawing.Point(548, 447);
            this._ESLTextbox.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this._ESLTextbox.Name = "_ESLTextbox";
            this._ESLTextbox.ReadOnly = true;
            this._ESLTextbox.Size = new System.Drawing.Size(84, 25);
            this._ESLTextbox.TabIndex = 57;
            // 
            // _labelConfidence
            // 
            this._labelConfidence.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this._labelConfidence.AutoSize = true;
            this._labelConfidence.Location = new System.Drawing.Point(403, 591);
            this._labelConfidence.Name = "_labelConfidence";
            this._labelConfidence.Size = new System.Drawing.Size(64, 19);
            this._labelConfidence.TabIndex = 56;
            this._labelConfidence.Text = "Curve Fit";
            this._ToolTip.SetToolTip(this._labelConfidence, resources.GetString("_labelConfidence.ToolTip"));
            // 
            // _labelBRATETOR
            // 
            this._labelBRATETOR.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this._labelBRATETOR.AutoSize = true;
            this._labelBRATETOR.Location = new System.Drawing.Point(403, 556);
            this._labelBRATETOR.Name = "_labelBRATETOR";
            this._labelBRATETOR.Size = new System.Drawing.Size(31, 19);
            this._labelBRATETOR.TabIndex = 54;
            this._labelBRATETOR.Text = "BRATETOR";
            this._ToolTip.SetToolTip(this._labelBRATETOR, "Estimated Remaining Service Life.");
            // 
            // _labelcDPYear
            // 
            this._labelcDPYear.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this._labelcDPYear.AutoSize = true;
            this._labelcDPYear.Location = new System.Drawing.Point(403, 486);
            this._labelcDPYear.Name = "_labelcDPYear";
            this._labelcDPYear.Size = new System.Drawing.Size(130, 19);
            this._labelcDPYear.TabIndex = 53;
            this._labelcDPYear.Text = "Treatment Date BRATETOR";
            this._ToolTip.SetToolTip(this._labelcDPYear, "The year in which BRATETOR is 0.");
            // 
            // _CurrentESL
            // 
            this._CurrentESL.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this._CurrentESL.AutoSize = true;
            this._CurrentESL.Location = new System.Drawing.Point(403, 451);
            this._CurrentESL.Name = "_CurrentESL";
            this._CurrentESL.Size = new System.Drawing.Size(30, 19);
            this._CurrentESL.TabIndex = 52;
            this._CurrentESL.Text = "ESL";
            this._ToolTip.SetToolTip(this._CurrentESL, "The year the Rating and BRATETOR were calculated.");
            // 
            // _labelCurrRating
            // 
            this._labelCurrRating.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this._labelCurrRating.AutoSize = true;
            this._labelCurrRating.Location = new System.Drawing.Point(403, 521);
            this._labelCurrRating.Name = "_labelCurrRating";
            this._labelCurrRating.Size = new System.Drawing.Size(99, 19);
            this._labelCurrRating.TabIndex = 55;
            this._labelCurrRating.Text = "Current Rating";
            this._ToolTip.SetToolTip(this._labelCurrRating, "Estimated current PASER rating.");
            // 
            // _QuickFilterTableLayoutPanel
            // 
            this._QuickFilterTableLayoutPanel.AutoSize = true;
            this._QuickFilterTableLayoutPanel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._QuickFilterTableLayoutPanel.ColumnCount = 6;
            this._TableLayoutPanel.SetColumnSpan(this._QuickFilterTableLayoutPanel, 4);
            this._QuickFilterTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this._QuickFilterTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this._QuickFilterTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this._QuickFilterTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this._QuickFilterTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this._QuickFilterTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this._QuickFilterTableLayoutPanel.Controls.Add(this.label2, 1, 0);
            this._QuickFilterTableLayoutPanel.Controls.Add(this._ESLNumericUpDown, 3, 0);
            this._QuickFilterTableLayoutPanel.Controls.Add(this._OperatorComboBox, 2, 0);
            this._QuickFilterTableLayoutPanel.Controls.Add(this._QuickFilterLabel, 0, 0);
            this._QuickFilterTableLayoutPanel.Controls.Add(this._CheckButton, 4, 0);
            this._QuickFilterTableLayoutPanel.Controls.Add(this._UnCheckButton, 5, 0);
            this._QuickFilterTableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this._QuickFilterTableLayoutPanel.Location = new System.Drawing.Point(3, 4);
            this._QuickFilterTableLayoutPanel.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this._QuickFilterTableLayoutPanel.Name = "_QuickFilterTableLayoutPanel";
            this._QuickFilterTableLayoutPanel.RowCount = 1;
            this._QuickFilterTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._QuickFilterTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 28F));
            this._QuickFilterTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 28F));
            this._QuickFilterTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 28F));
            this._QuickFilterTableLayoutPanel.Size = new System.Drawing.Size(629, 33);
            this._QuickFilterTableLayoutPanel.TabIndex = 51;
            // 
            // label2
            // 
            this.label2.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(286, 7);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(30, 19);
            this.label2.TabIndex = 62;
            this.label2.Text = "ESL";
            // 
            // _ESLNumericUpDown
            // 
            this._ESLNumericUpDown.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this._ESLNumericUpDown.DecimalPlaces = 1;
            this._ESLNumericUpDown.Location = new System.Drawing.Point(423, 4);
            this._ESLNumericUpDown.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this._ESLNumericUpDown.Maximum = new decimal(new int[] { 20, 0, 0, 0 });
            this._ESLNumericUpDown.Minimum = new decimal(new int[] { 20, 0, 0, -2147483648 });
            this._ESLNumericUpDown.Name = "_ESLNumericUpDown";
            this._ESLNumericUpDown.Size = new System.Drawing.Size(44, 25);
            this._ESLNumericUpDown.TabIndex = 61;
            // 
            // _OperatorComboBox
            // 
            this._OperatorComboBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this._OperatorComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._OperatorComboBox.FormattingEnabled = true;
            this._OperatorComboBox.Items.AddRange(new object[] {
            "less than",
            "greater than"});
            this._OperatorComboBox.Location = new System.Drawing.Point(322, 6);
            this._OperatorComboBox.Name = "_OperatorComboBox";
            this._OperatorComboBox.Size = new System.Drawing.Size(95, 25);
            this._OperatorComboBox.TabIndex = 53;
            // 
            // _QuickFilterLabel
            // 
            this._QuickFilterLabel.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this._QuickFilterLabel.AutoSize = true;
            this._QuickFilterLabel.Location = new System.Drawing.Point(199, 7);
            this._QuickFilterLabel.Name = "_QuickFilterLabel";
            this._QuickFilterLabel.Size = new System.Drawing.Size(81, 19);
            this._QuickFilterLabel.TabIndex = 51;
            this._QuickFilterLabel.Text = "Quick Filter:";
            // 
            // _CheckButton
            // 
            this._CheckButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this._CheckButton.AutoSize = true;
            this._CheckButton.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._CheckButton.Image = global::VELVATEC.Roadsoft.Road.Properties.Resources.check;
            this._CheckButton.Location = new System.Drawing.Point(470, 2);
            this._CheckButton.Margin = new System.Windows.Forms.Padding(0);
            this._CheckButton.Name = "_CheckButton";
            this._CheckButton.Size = new System.Drawing.Size(72, 29);
            this._CheckButton.TabIndex = 5;
            this._CheckButton.Text = "Check";
            this._CheckButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this._CheckButton.UseVisualStyleBackColor = true;
            this._CheckButton.Click += new System.EventHandler(this._CheckButton_Click);
            // 
            // _UnCheckButton
            // 
            this._UnCheckButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this._UnCheckButton.AutoSize = true;
            this._UnCheckButton.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._UnCheckButton.Image = global::VELVATEC.Roadsoft.Road.Properties.Resources.uncheck;
            this._UnCheckButton.Location = new System.Drawing.Point(542, 2);
            this._UnCheckButton.Margin = new System.Windows.Forms.Padding(0);
            this._UnCheckButton.Name = "_UnCheckButton";
            this._UnCheckButton.Size = new System.Drawing.Size(87, 29);
            this._UnCheckButton.TabIndex = 6;
            this._UnCheckButton.Text = "Uncheck";
            this._UnCheckButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this._UnCheckButton.UseVisualStyleBackColor = true;
            this._UnCheckButton.Click += new System.EventHandler(this._UnCheckButton_Click);
            // 
            // _SegmentInfoGrid
            // 
            this._SegmentInfoGrid.AllowUserToAddRows = false;
            this._SegmentInfoGrid.AllowUserToDeleteRows = false;
            this._SegmentInfoGrid.BackgroundColor = System.Drawing.SystemColors.Window;
            this._SegmentInfoGrid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this._TableLayoutPanel.SetColumnSpan(this._SegmentInfoGrid, 4);
            this._SegmentInfoGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this._SegmentInfoGrid.Location = new System.Drawing.Point(3, 59);
            this._SegmentInfoGrid.Margin = new System.Windows.Forms.Padding(3, 1, 3, 1);
            this._SegmentInfoGrid.MultiSelect = false;
            this._SegmentInfoGrid.Name = "_SegmentInfoGrid";
            this._SegmentInfoGrid.RowHeadersVisible = false;
            this._TableLayoutPanel.SetRowSpan(this._SegmentInfoGrid, 2);
            this._SegmentInfoGrid.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this._SegmentInfoGrid.ShowCellToolTips = false;
            this._SegmentInfoGrid.Size = new System.Drawing.Size(629, 331);
            this._SegmentInfoGrid.TabIndex = 46;
            this._SegmentInfoGrid.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this._SegmentInfoGrid_CellContentClick);
            this._SegmentInfoGrid.CellEndEdit += new System.Windows.Forms.DataGridViewCellEventHandler(this._SegmentInfoGrid_CellEndEdit);
            this._SegmentInfoGrid.SelectionChanged += new System.EventHandler(this._SegmentInfoGrid_SelectionChanged);
            this._SegmentInfoGrid.MouseClick += new System.Windows.Forms.MouseEventHandler(this._SegmentInfoGrid_MouseClick);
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
            this._SegmentHistoryGrid.Location = new System.Drawing.Point(3, 444);
            this._SegmentHistoryGrid.Margin = new System.Windows.Forms.Padding(3, 1, 3, 1);
            this._SegmentHistoryGrid.Name = "_SegmentHistoryGrid";
            this._SegmentHistoryGrid.RowHeadersVisible = false;
            this._TableLayoutPanel.SetRowSpan(this._SegmentHistoryGrid, 6);
            this._SegmentHistoryGrid.ShowCellToolTips = false;
            this._SegmentHistoryGrid.Size = new System.Drawing.Size(394, 377);
            this._SegmentHistoryGrid.TabIndex = 43;
            this._SegmentHistoryGrid.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this._SegmentHistoryGrid_CellContentClick);
            // 
            // _FlowLayoutPanel
            // 
            this._FlowLayoutPanel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this._FlowLayoutPanel.AutoSize = true;
            this._FlowLayoutPanel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._TableLayoutPanel.SetColumnSpan(this._FlowLayoutPanel, 3);
            this._FlowLayoutPanel.Controls.Add(this._CancelButton);
            this._FlowLayoutPanel.Controls.Add(this._PrintChart_Button);
            this._FlowLayoutPanel.Controls.Add(this._Report_Preview_Button);
            this._FlowLayoutPanel.Controls.Add(this._Report_Preview_Button2);
            this._FlowLayoutPanel.Controls.Add(this._SaveAnalysisButton);
            this._FlowLayoutPanel.FlowDirection = System.Windows.Forms.FlowDirection.RightToLeft;
            this._FlowLayoutPanel.Location = new System.Drawing.Point(1075, 828);
            this._FlowLayoutPanel.Margin = new System.Windows.Forms.Padding(3, 5, 3, 5);
            this._FlowLayoutPanel.Name = "_FlowLayoutPanel";
            this._FlowLayoutPanel.Size = new System.Drawing.Size(639, 52);
            this._FlowLayoutPanel.TabIndex = 29;
            this._FlowLayoutPanel.WrapContents = false;
            // 
            // _CancelButton
            // 
            this._CancelButton.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this._CancelButton.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._CancelButton.Image = global::VELVATEC.Roadsoft.Road.Properties.Resources.delete;
            this._CancelButton.Location = new System.Drawing.Point(513, 3);
            this._CancelButton.Margin = new System.Windows.Forms.Padding(1);
            this._CancelButton.Name = "_CancelButton";
            this._CancelButton.Size = new System.Drawing.Size(125, 46);
            this._CancelButton.TabIndex = 32;
            this._CancelButton.Text = "&Close";
            this._CancelButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this._CancelButton.UseVisualStyleBackColor = true;
            this._CancelButton.Click += new System.EventHandler(this._CancelButton_Click);
            // 
            // _PrintChart_Button
            // 
            this._PrintChart_Button.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this._PrintChart_Button.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._PrintChart_Button.Location = new System.Drawing.Point(396, 3);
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
            // _Report_Preview_Button
            // 
            this._Report_Preview_Button.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this._Report_Preview_Button.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._Report_Preview_Button.Location = new System.Drawing.Point(265, 3);
            this._Report_Preview_Button.Name = "_Report_Preview_Button";
            this._Report_Preview_Button.Size = new System.Drawing.Size(125, 46);
            this._Report_Preview_Button.TabIndex = 48;
            this._Report_Preview_Button.Text = "Detail Report";
            this._Report_Preview_Button.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this._Report_Preview_Button.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this._ToolTip.SetToolTip(this._Report_Preview_Button, "Preview the ESL Detail Report");
            this._Report_Preview_Button.UseVisualStyleBackColor = true;
            this._Report_Preview_Button.Click += new System.EventHandler(this._Report_Preview_Button_Click);
            // 
            // _Report_Preview_Button2
            // 
            this._Report_Preview_Button2.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this._Report_Preview_Button2.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._Report_Preview_Button2.Location = new System.Drawing.Point(134, 3);
            this._Report_Preview_Button2.Name = "_Report_Preview_Button2";
            this._Report_Preview_Button2.Size = new System.Drawing.Size(125, 46);
            this._Report_Preview_Button2.TabIndex = 51;
            this._Report_Preview_Button2.Text = "Summary Report";
            this._Report_Preview_Button2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this._Report_Preview_Button2.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this._ToolTip.SetToolTip(this._Report_Preview_Button2, "Preview the ESL Summary Report");
            this._Report_Preview_Button2.UseVisualStyleBackColor = true;
            this._Report_Preview_Button2.Click += new System.EventHandler(this._Report_Preview_Button_Click);
            // 
            // _SaveAnalysisButton
            // 
            this._SaveAnalysisButton.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this._SaveAnalysisButton.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._SaveAnalysisButton.Image = global::VELVATEC.Roadsoft.Road.Properties.Resources.database_save;
            this._SaveAnalysisButton.Location = new System.Drawing.Point(3, 3);
            this._SaveAnalysisButton.Name = "_SaveAnalysisButton";
            this._SaveAnalysisButton.Size = new System.Drawing.Size(125, 46);
            this._SaveAnalysisButton.TabIndex = 52;
            this._SaveAnalysisButton.Text = "Save Analysis";
            this._SaveAnalysisButton.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this._SaveAnalysisButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this._SaveAnalysisButton.UseVisualStyleBackColor = true;
            this._SaveAnalysisButton.Click += new System.EventHandler(this._SaveAnalysisButton_Click);
            // 
            // _SegmentsWithTreatmentLabel
            // 
            this._SegmentsWithTreatmentLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this._SegmentsWithTreatmentLabel.AutoSize = true;
            this._TableLayoutPanel.SetColumnSpan(this._SegmentsWithTreatmentLabel, 4);
            this._SegmentsWithTreatmentLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            this._SegmentsWithTreatmentLabel.Location = new System.Drawing.Point(0, 45);
            this._SegmentsWithTreatmentLabel.Margin = new System.Windows.Forms.Padding(0);
            this._SegmentsWithTreatmentLabel.Name = "_SegmentsWithTreatmentLabel";
            this._SegmentsWithTreatmentLabel.Size = new System.Drawing.Size(153, 13);
            this._SegmentsWithTreatmentLabel.TabIndex = 62;
            this._SegmentsWithTreatmentLabel.Text = "Segments With Treatment";
            this._SegmentsWithTreatmentLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label1
            // 
            this.label1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.label1.AutoSize = true;
            this._TableLayoutPanel.SetColumnSpan(this.label1, 2);
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            this.label1.Location = new System.Drawing.Point(0, 430);
            this.label1.Margin = new System.Windows.Forms.Padding(0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(153, 13);
            this.label1.TabIndex = 63;
            this.label1.Text = "Selected Segment History";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // _TextAvgESL
            // 
            this._TextAvgESL.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this._TableLayoutPanel.SetColumnSpan(this._TextAvgESL, 2);
            this._TextAvgESL.Location = new System.Drawing.Point(403, 396);
            this._TextAvgESL.Margin = new System.Windows.Forms.Padding(3, 5, 3, 5);
            this._TextAvgESL.Name = "_TextAvgESL";
            this._TextAvgESL.Size = new System.Drawing.Size(229, 25);
            this._TextAvgESL.TabIndex = 49;
            // 
            // _LabelAvgESL
            // 
            this._LabelAvgESL.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this._LabelAvgESL.AutoSize = true;
            this._LabelAvgESL.Location = new System.Drawing.Point(310, 399);
            this._LabelAvgESL.Name = "_LabelAvgESL";
            this._LabelAvgESL.Size = new System.Drawing.Size(87, 19);
            this._LabelAvgESL.TabIndex = 50;
            this._LabelAvgESL.Text = "Average ESL:";
            // 
            // _CheckContextMenuStrip
            // 
            this._CheckContextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this._CheckAllToolStripMenuItem,
            this._UnCheckAllToolStripMenuItem});
            this._CheckContextMenuStrip.Name = "_CheckContextMenuStrip";
            this._CheckContextMenuStrip.Size = new System.Drawing.Size(140, 48);
            // 
            // _CheckAllToolStripMenuItem
            // 
            this._CheckAllToolStripMenuItem.Name = "_CheckAllToolStripMenuItem";
            this._CheckAllToolStripMenuItem.Size = new System.Drawing.Size(139, 22);
            this._CheckAllToolStripMenuItem.Text = "Check All";
            this._CheckAllToolStripMenuItem.Click += new System.EventHandler(this._CheckAllToolStripMenuItem_Click);
            // 
            // _UnCheckAllToolStripMenuItem
            // 
            this._UnCheckAllToolStripMenuItem.Name = "_UnCheckAllToolStripMenuItem";
            this._UnCheckAllToolStripMenuItem.Size = new System.Drawing.Size(139, 22);
            this._UnCheckAllToolStripMenuItem.Text = "UnCheck All";
            this._UnCheckAllToolStripMenuItem.Click += new System.EventHandler(this._UnCheckAllToolStripMenuItem_Click);
            // 
            // ESLDisplayForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 17F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1717, 885);
            this.Controls.Add(this._TableLayoutPanel);
            this.Font = new System.Drawing.Font("Segoe UI", 10F);
            this.Icon = global::VELVATEC.Roadsoft.Road.Properties.Resources.curveI;
            this.Margin = new System.Windows.Forms.Padding(3, 5, 3, 5);
            this.Name = "ESLDisplayForm";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "ESLDisplayForm";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this._CurveDisplayFormClosing_Event);
            this.Shown += new System.EventHandler(this.Form_Shown);
            this._TableLayoutPanel.ResumeLayout(false);
            this._TableLayoutPanel.PerformLayout();
            this._QuickFilterTableLayoutPanel.ResumeLayout(false);
            this._QuickFilterTableLayoutPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._ESLNumericUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._SegmentInfoGrid)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._SegmentHistoryGrid)).EndInit();
            this._FlowLayoutPanel.ResumeLayout(false);
            this._CheckContextMenuStrip.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private C1.Win.C1Chart.C1Chart _DetCurveChart;
        private System.Windows.Forms.TableLayoutPanel _TableLayoutPanel;
        private System.Windows.Forms.FlowLayoutPanel _FlowLayoutPanel;
        private System.Windows.Forms.ContextMenuStrip _CheckContextMenuStrip;
        private System.Windows.Forms.ToolStripMenuItem _CheckAllToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem _UnCheckAllToolStripMenuItem;
        private System.Windows.Forms.Button _PrintChart_Button;
        private System.Windows.Forms.ToolTip _ToolTip;
        private System.Windows.Forms.DataGridView _SegmentInfoGrid;
        private System.Windows.Forms.Button _Report_Preview_Button;
        private System.Windows.Forms.TextBox _TextAvgESL;
        private System.Windows.Forms.Label _LabelAvgESL;
        private System.Windows.Forms.Button _Report_Preview_Button2;
        private System.Windows.Forms.Button _CancelButton;
        private System.Windows.Forms.TableLayoutPanel _QuickFilterTableLayoutPanel;
        private System.Windows.Forms.Button _CheckButton;
        private System.Windows.Forms.Button _UnCheckButton;
        private System.Windows.Forms.Label _QuickFilterLabel;
        private System.Windows.Forms.ComboBox _OperatorComboBox;
        private System.Windows.Forms.Button _SaveAnalysisButton;
        private System.Windows.Forms.Label _labelConfidence;
        private System.Windows.Forms.Label _labelBRATETOR;
        private System.Windows.Forms.Label _labelcDPYear;
        private System.Windows.Forms.Label _CurrentESL;
        private System.Windows.Forms.Label _labelCurrRating;
        private System.Windows.Forms.TextBox _ESLTextbox;
        private System.Windows.Forms.TextBox _CurveFitTextbox;
        private System.Windows.Forms.TextBox _BRATETORTextbox;
        private System.Windows.Forms.TextBox _CurrentRatingTextbox;
        private System.Windows.Forms.TextBox _CDPDateDifferenceTextbox;
        private System.Windows.Forms.DataGridView _SegmentHistoryGrid;
        private System.Windows.Forms.Label _SegmentsWithTreatmentLabel;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.NumericUpDown _ESLNumericUpDown;
        private System.Windows.Forms.Label label2;
    }
}
