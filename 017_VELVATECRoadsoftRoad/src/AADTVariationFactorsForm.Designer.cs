namespace VELVATEC.Roadsoft.Road
{
    partial class AADTVariationFactorsForm
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            this._TableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this._LabelMF = new System.Windows.Forms.Label();
            this._LabelDF = new System.Windows.Forms.Label();
            this._MonthGrid = new System.Windows.Forms.DataGridView();
            this._DayGrid = new System.Windows.Forms.DataGridView();
            this._TableLayoutPanelButtons = new System.Windows.Forms.TableLayoutPanel();
            this._SaveButton = new System.Windows.Forms.Button();
            this._CancelButton = new System.Windows.Forms.Button();
            this.Month = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.MonthFactor = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ADT_Month = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Day = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.DayFactor = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ADT_Day = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this._TableLayoutPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._MonthGrid)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._DayGrid)).BeginInit();
            this._TableLayoutPanelButtons.SuspendLayout();
            this.SuspendLayout();
            // 
            // _TableLayoutPanel
            // 
            this._TableLayoutPanel.ColumnCount = 2;
            this._TableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this._TableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this._TableLayoutPanel.Controls.Add(this._LabelMF, 0, 0);
            this._TableLayoutPanel.Controls.Add(this._LabelDF, 1, 0);
            this._TableLayoutPanel.Controls.Add(this._MonthGrid, 0, 1);
            this._TableLayoutPanel.Controls.Add(this._DayGrid, 1, 1);
            this._TableLayoutPanel.Controls.Add(this._TableLayoutPanelButtons, 0, 2);
            this._TableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this._TableLayoutPanel.Location = new System.Drawing.Point(0, 0);
            this._TableLayoutPanel.Name = "_TableLayoutPanel";
            this._TableLayoutPanel.RowCount = 3;
            this._TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this._TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._TableLayoutPanel.Size = new System.Drawing.Size(438, 359);
            this._TableLayoutPanel.TabIndex = 0;
            // 
            // _LabelMF
            // 
            this._LabelMF.AutoSize = true;
            this._LabelMF.Location = new System.Drawing.Point(3, 0);
            this._LabelMF.Name = "_LabelMF";
            this._LabelMF.Size = new System.Drawing.Size(129, 13);
            this._LabelMF.TabIndex = 0;
            this._LabelMF.Text = "Monthly Variation Factors:";
            // 
            // _LabelDF
            // 
            this._LabelDF.AutoSize = true;
            this._LabelDF.Location = new System.Drawing.Point(222, 0);
            this._LabelDF.Name = "_LabelDF";
            this._LabelDF.Size = new System.Drawing.Size(115, 13);
            this._LabelDF.TabIndex = 1;
            this._LabelDF.Text = "Daily Variation Factors:";
            // 
            // _MonthGrid
            // 
            this._MonthGrid.AllowUserToAddRows = false;
            this._MonthGrid.AllowUserToDeleteRows = false;
            this._MonthGrid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this._MonthGrid.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Month,
            this.MonthFactor,
            this.ADT_Month});
            this._MonthGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this._MonthGrid.EditMode = System.Windows.Forms.DataGridViewEditMode.EditProgrammatically;
            this._MonthGrid.Location = new System.Drawing.Point(3, 16);
            this._MonthGrid.Name = "_MonthGrid";
            this._MonthGrid.RowHeadersVisible = false;
            this._MonthGrid.Size = new System.Drawing.Size(213, 303);
            this._MonthGrid.TabIndex = 2;
            this._MonthGrid.CellBeginEdit += new System.Windows.Forms.DataGridViewCellCancelEventHandler(this._Grid_CellBeginEdit);
            this._MonthGrid.CellEnter += new System.Windows.Forms.DataGridViewCellEventHandler(this._Grid_CellEnter);
            this._MonthGrid.DataError += new System.Windows.Forms.DataGridViewDataErrorEventHandler(this._Grid_DataError);
            this._MonthGrid.EditingControlShowing += new System.Windows.Forms.DataGridViewEditingControlShowingEventHandler(this._Grid_EditingControlShowing);
            // 
            // _DayGrid
            // 
            this._DayGrid.AllowUserToAddRows = false;
            this._DayGrid.AllowUserToDeleteRows = false;
            this._DayGrid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this._DayGrid.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Day,
            this.DayFactor,
            this.ADT_Day});
            this._DayGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this._DayGrid.EditMode = System.Windows.Forms.DataGridViewEditMode.EditOnEnter;
            this._DayGrid.Location = new System.Drawing.Point(222, 16);
            this._DayGrid.Name = "_DayGrid";
            this._DayGrid.RowHeadersVisible = false;
            this._DayGrid.Size = new System.Drawing.Size(213, 303);
            this._DayGrid.TabIndex = 3;
            this._DayGrid.CellBeginEdit += new System.Windows.Forms.DataGridViewCellCancelEventHandler(this._Grid_CellBeginEdit);
            this._DayGrid.CellEnter += new System.Windows.Forms.DataGridViewCellEventHandler(this._Grid_CellEnter);
            this._DayGrid.DataError += new System.Windows.Forms.DataGridViewDataErrorEventHandler(this._Grid_DataError);
            this._DayGrid.EditingControlShowing += new System.Windows.Forms.DataGridViewEditingControlShowingEventHandler(this._Grid_EditingControlShowing);
            // 
            // _TableLayoutPanelButtons
            // 
            this._TableLayoutPanelButtons.AutoSize = true;
            this._TableLayoutPanelButtons.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._TableLayoutPanelButtons.ColumnCount = 2;
            this._TableLayoutPanel.SetColumnSpan(this._TableLayoutPanelButtons, 2);
            this._TableLayoutPanelButtons.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this._TableLayoutPanelButtons.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this._TableLayoutPanelButtons.Controls.Add(this._SaveButton, 0, 0);
            this._TableLayoutPanelButtons.Controls.Add(this._CancelButton, 1, 0);
            this._TableLayoutPanelButtons.Dock = System.Windows.Forms.DockStyle.Fill;
            this._TableLayoutPanelButtons.Location = new System.Drawing.Point(3, 325);
            this._TableLayoutPanelButtons.Name = "_TableLayoutPanelButtons";
            this._TableLayoutPanelButtons.RowCount = 1;
            this._TableLayoutPanelButtons.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this._TableLayoutPanelButtons.Size = new System.Drawing.Size(432, 31);
            this._TableLayoutPanelButtons.TabIndex = 4;
            // 
            // _SaveButton
            // 
            this._SaveButton.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this._SaveButton.AutoSize = true;
            this._SaveButton.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._SaveButton.Location = new System.Drawing.Point(295, 3);
            this._SaveButton.Name = "_SaveButton";
            this._SaveButton.Padding = new System.Windows.Forms.Padding(1);
            this._SaveButton.Size = new System.Drawing.Size(60, 25);
            this._SaveButton.TabIndex = 0;
            this._SaveButton.Text = "Save";
            this._SaveButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this._SaveButton.UseVisualStyleBackColor = true;
            this._SaveButton.Click += new System.EventHandler(this._SaveButton_Click);
            // 
            // _CancelButton
            // 
            this._CancelButton.AutoSize = true;
            this._CancelButton.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._CancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this._CancelButton.Location = new System.Drawing.Point(361, 3);
            this._CancelButton.Name = "_CancelButton";
            this._CancelButton.Padding = new System.Windows.Forms.Padding(1);
            this._CancelButton.Size = new System.Drawing.Size(68, 25);
            this._CancelButton.TabIndex = 1;
            this._CancelButton.Text = "Cancel";
            this._CancelButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this._CancelButton.UseVisualStyleBackColor = true;
            // 
            // Month
            // 
            this.Month.DataPropertyName = "Month";
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.ControlText;
            this.Month.DefaultCellStyle = dataGridViewCellStyle1;
            this.Month.HeaderText = "";
            this.Month.Name = "Month";
            this.Month.ReadOnly = true;
            this.Month.Width = 19;
            // 
            // MonthFactor
            // 
            this.MonthFactor.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.MonthFactor.DataPropertyName = "ADT_Factor";
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.Format = "0.000";
            this.MonthFactor.DefaultCellStyle = dataGridViewCellStyle2;
            this.MonthFactor.HeaderText = "Factor";
            this.MonthFactor.Name = "MonthFactor";
            // 
            // ADT_Month
            // 
            this.ADT_Month.DataPropertyName = "ADT_Month";
            this.ADT_Month.HeaderText = "ADT_Month";
            this.ADT_Month.Name = "ADT_Month";
            this.ADT_Month.ReadOnly = true;
            this.ADT_Month.Visible = false;
            // 
            // Day
            // 
            this.Day.DataPropertyName = "Day";
            dataGridViewCellStyle3.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle3.ForeColor = System.Drawing.SystemColors.ControlText;
            this.Day.DefaultCellStyle = dataGridViewCellStyle3;
            this.Day.HeaderText = "";
            this.Day.Name = "Day";
            this.Day.ReadOnly = true;
            this.Day.Width = 19;
            // 
            // DayFactor
            // 
            this.DayFactor.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.DayFactor.DataPropertyName = "ADT_Factor";
            dataGridViewCellStyle4.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle4.Format = "0.000";
            this.DayFactor.DefaultCellStyle = dataGridViewCellStyle4;
            this.DayFactor.HeaderText = "Factor";
            this.DayFactor.Name = "DayFactor";
            // 
            // ADT_Day
            // 
            this.ADT_Day.DataPropertyName = "ADT_Day";
            this.ADT_Day.HeaderText = "ADT_Day";
            this.ADT_Day.Name = "ADT_Day";
            this.ADT_Day.ReadOnly = true;
            this.ADT_Day.Visible = false;
            // 
            // AADTVariationFactorsForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this._CancelButton;
            this.ClientSize = new System.Drawing.Size(438, 359);
            this.Controls.Add(this._TableLayoutPanel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Icon = global::VELVATEC.Roadsoft.Road.Properties.Resources.adt_icon;
            this.Name = "AADTVariationFactorsForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "AADT Variation Factors";
            this.Shown += new System.EventHandler(this.Form_Shown);
            this._TableLayoutPanel.ResumeLayout(false);
            this._TableLayoutPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._MonthGrid)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._DayGrid)).EndInit();
            this._TableLayoutPanelButtons.ResumeLayout(false);
            this._TableLayoutPanelButtons.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.TableLayoutPanel _TableLayoutPanel;
        private System.Windows.Forms.Label _LabelMF;
        private System.Windows.Forms.Label _LabelDF;
        private System.Windows.Forms.DataGridView _MonthGrid;
        private System.Windows.Forms.DataGridView _DayGrid;
        private System.Windows.Forms.TableLayoutPanel _TableLayoutPanelButtons;
        private System.Windows.Forms.Button _SaveButton;
        private System.Windows.Forms.Button _CancelButton;
        private System.Windows.Forms.DataGridViewTextBoxColumn Month;
        private System.Windows.Forms.DataGridViewTextBoxColumn MonthFactor;
        private System.Windows.Forms.DataGridViewTextBoxColumn ADT_Month;
        private System.Windows.Forms.DataGridViewTextBoxColumn Day;
        private System.Windows.Forms.DataGridViewTextBoxColumn DayFactor;
        private System.Windows.Forms.DataGridViewTextBoxColumn ADT_Day;
    }
}
