namespace VELVATEC.Roadsoft.Road {
    partial class PlannerCreateForm {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PlannerCreateForm));
            this._tableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this._DataGridView = new System.Windows.Forms.DataGridView();
            this._SearchTextBox = new DALRINOR.WinForms.Controls.SearchTextBox();
            this.label_search = new System.Windows.Forms.Label();
            this._SearchCombo = new System.Windows.Forms.ComboBox();
            this._OkCancelFlowLayoutPanel = new System.Windows.Forms.FlowLayoutPanel();
            this._CancelButton = new System.Windows.Forms.Button();
            this._OkButton = new System.Windows.Forms.Button();
            this._StrategyFlowLayoutPanel = new System.Windows.Forms.FlowLayoutPanel();
            this._ViewStrategyButton = new System.Windows.Forms.Button();
            this.StrategyName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Optimized = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.FilterName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.BaseYear = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.DateRun = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this._tableLayoutPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._DataGridView)).BeginInit();
            this._OkCancelFlowLayoutPanel.SuspendLayout();
            this._StrategyFlowLayoutPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // _tableLayoutPanel
            // 
            this._tableLayoutPanel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._tableLayoutPanel.ColumnCount = 4;
            this._tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 78F));
            this._tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 150F));
            this._tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 12F));
            this._tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 88F));
            this._tableLayoutPanel.Controls.Add(this._DataGridView, 0, 3);
            this._tableLayoutPanel.Controls.Add(this._SearchTextBox, 2, 2);
            this._tableLayoutPanel.Controls.Add(this.label_search, 0, 2);
            this._tableLayoutPanel.Controls.Add(this._SearchCombo, 1, 2);
            this._tableLayoutPanel.Controls.Add(this._OkCancelFlowLayoutPanel, 3, 5);
            this._tableLayoutPanel.Controls.Add(this._StrategyFlowLayoutPanel, 0, 5);
            this._tableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this._tableLayoutPanel.Location = new System.Drawing.Point(0, 0);
            this._tableLayoutPanel.Name = "_tableLayoutPanel";
            this._tableLayoutPanel.RowCount = 6;
            this._tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this._tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 39F));
            this._tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this._tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this._tableLayoutPanel.Size = new System.Drawing.Size(1013, 622);
            this._tableLayoutPanel.TabIndex = 3;
            // 
            // _DataGridView
            // 
            this._DataGridView.AllowUserToAddRows = false;
            this._DataGridView.AllowUserToDeleteRows = false;
            this._DataGridView.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.AllCells;
            this._DataGridView.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.AllCells;
            this._DataGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this._DataGridView.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.StrategyName,
            this.Optimized,
            this.FilterName,
            this.BaseYear,
            this.DateRun});
            this._tableLayoutPanel.SetColumnSpan(this._DataGridView, 5);
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this._DataGridView.DefaultCellStyle = dataGridViewCellStyle1;
            this._DataGridView.Dock = System.Windows.Forms.DockStyle.Fill;
            this._DataGridView.EditMode = System.Windows.Forms.DataGridViewEditMode.EditProgrammatically;
            this._DataGridView.Location = new System.Drawing.Point(3, 30);
            this._DataGridView.MultiSelect = false;
            this._DataGridView.Name = "_DataGridView";
            this._DataGridView.ReadOnly = true;
            this._DataGridView.RowHeadersVisible = false;
            this._tableLayoutPanel.SetRowSpan(this._DataGridView, 2);
            this._DataGridView.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this._DataGridView.Size = new System.Drawing.Size(1007, 550);
            this._DataGridView.TabIndex = 54;
            this._DataGridView.DoubleClick += new System.EventHandler(this._OkButton_Click);
            // 
            // _SearchTextBox
            // 
            this._SearchTextBox.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._tableLayoutPanel.SetColumnSpan(this._SearchTextBox, 2);
            this._SearchTextBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this._SearchTextBox.Location = new System.Drawing.Point(231, 3);
            this._SearchTextBox.MinimumSize = new System.Drawing.Size(100, 21);
            this._SearchTextBox.Name = "_SearchTextBox";
            this._SearchTextBox.SearchPrompt = "Enter text to search for in the \"Search By:\" column...";
            this._SearchTextBox.Size = new System.Drawing.Size(779, 21);
            this._SearchTextBox.TabIndex = 7;
            this._SearchTextBox.Search += new System.EventHandler(this._SearchTextBox_Search);
            // 
            // label_search
            // 
            this.label_search.AutoSize = true;
            this.label_search.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label_search.Location = new System.Drawing.Point(3, 0);
            this.label_search.Name = "label_search";
            this.label_search.Size = new System.Drawing.Size(72, 27);
            this.label_search.TabIndex = 14;
            this.label_search.Text = "Search By:";
            this.label_search.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // _SearchCombo
            // 
            this._SearchCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._SearchCombo.FormattingEnabled = true;
            this._SearchCombo.Location = new System.Drawing.Point(81, 3);
            this._SearchCombo.Name = "_SearchCombo";
            this._SearchCombo.Size = new System.Drawing.Size(142, 21);
            this._SearchCombo.TabIndex = 5;
            // 
            // _OkCancelFlowLayoutPanel
            // 
            this._OkCancelFlowLayoutPanel.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this._OkCancelFlowLayoutPanel.AutoSize = true;
            this._OkCancelFlowLayoutPanel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._OkCancelFlowLayoutPanel.Controls.Add(this._CancelButton);
            this._OkCancelFlowLayoutPanel.Controls.Add(this._OkButton);
            this._OkCancelFlowLayoutPanel.FlowDirection = System.Windows.Forms.FlowDirection.RightToLeft;
            this._OkCancelFlowLayoutPanel.Location = new System.Drawing.Point(868, 587);
            this._OkCancelFlowLayoutPanel.Margin = new System.Windows.Forms.Padding(0);
            this._OkCancelFlowLayoutPanel.MinimumSize = new System.Drawing.Size(145, 0);
            this._OkCancelFlowLayoutPanel.Name = "_OkCancelFlowLayoutPanel";
            this._OkCancelFlowLayoutPanel.Size = new System.Drawing.Size(145, 31);
            this._OkCancelFlowLayoutPanel.TabIndex = 48;
            // 
            // _CancelButton
            // 
            this._CancelButton.AutoSize = true;
            this._CancelButton.Location = new System.Drawing.Point(76, 3);
            this._CancelButton.MinimumSize = new System.Drawing.Size(25, 25);
            this._CancelButton.Name = "_CancelButton";
            this._CancelButton.Size = new System.Drawing.Size(66, 25);
            this._CancelButton.TabIndex = 16;
            this._CancelButton.Text = "Cancel";
            this._CancelButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this._CancelButton.UseVisualStyleBackColor = true;
            this._CancelButton.Click += new System.EventHandler(this._CancelButton_Click);
            // 
            // _OkButton
            // 
            this._OkButton.AutoSize = true;
            this._OkButton.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._OkButton.Dock = System.Windows.Forms.DockStyle.Bottom;
            this._OkButton.Location = new System.Drawing.Point(4, 3);
            this._OkButton.MaximumSize = new System.Drawing.Size(66, 25);
            this._OkButton.MinimumSize = new System.Drawing.Size(66, 25);
            this._OkButton.Name = "_OkButton";
            this._OkButton.Size = new System.Drawing.Size(66, 25);
            this._OkButton.TabIndex = 15;
            this._OkButton.Text = "OK";
            this._OkButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this._OkButton.UseVisualStyleBackColor = true;
            this._OkButton.Click += new System.EventHandler(this._OkButton_Click);
            // 
            // _StrategyFlowLayoutPanel
            // 
            this._tableLayoutPanel.SetColumnSpan(this._StrategyFlowLayoutPanel, 2);
            this._StrategyFlowLayoutPanel.Controls.Add(this._ViewStrategyButton);
            this._StrategyFlowLayoutPanel.Location = new System.Drawing.Point(3, 586);
            this._StrategyFlowLayoutPanel.Name = "_StrategyFlowLayoutPanel";
            this._StrategyFlowLayoutPanel.Size = new System.Drawing.Size(217, 31);
            this._StrategyFlowLayoutPanel.TabIndex = 53;
            // 
            // _ViewStrategyButton
            // 
            this._ViewStrategyButton.Dock = System.Windows.Forms.DockStyle.Bottom;
            this._ViewStrategyButton.Location = new System.Drawing.Point(3, 3);
            this._ViewStrategyButton.Name = "_ViewStrategyButton";
            this._ViewStrategyButton.Size = new System.Drawing.Size(100, 25);
            this._ViewStrategyButton.TabIndex = 17;
            this._ViewStrategyButton.Text = "View Strategy";
            this._ViewStrategyButton.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this._ViewStrategyButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this._ViewStrategyButton.UseVisualStyleBackColor = true;
            this._ViewStrategyButton.Click += new System.EventHandler(this._ViewStrategyButton_Click);
            // 
            // StrategyName
            // 
            this.StrategyName.DataPropertyName = "StrategyName";
            this.StrategyName.HeaderText = "Strategy Name";
            this.StrategyName.Name = "StrategyName";
            this.StrategyName.ReadOnly = true;
            this.StrategyName.ToolTipText = "The name of the saved strategy.";
            this.StrategyName.Width = 102;
            // 
            // Optimized
            // 
            this.Optimized.DataPropertyName = "Optimized";
            this.Optimized.HeaderText = "Opt";
            this.Optimized.Name = "Optimized";
            this.Optimized.ReadOnly = true;
            this.Optimized.ToolTipText = "Indicates an optimized strategy.";
            this.Optimized.Width = 30;
            // 
            // FilterName
            // 
            this.FilterName.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.FilterName.DataPropertyName = "FilterName";
            this.FilterName.HeaderText = "Filter Name";
            this.FilterName.Name = "FilterName";
            this.FilterName.ReadOnly = true;
            this.FilterName.ToolTipText = "The filter the strategy applies to.";
            // 
            // BaseYear
            // 
            this.BaseYear.DataPropertyName = "BaseYear";
            this.BaseYear.HeaderText = "Base Year";
            this.BaseYear.Name = "BaseYear";
            this.BaseYear.ReadOnly = true;
            this.BaseYear.ToolTipText = "Starting year of the strategy.";
            this.BaseYear.Width = 81;
            // 
            // DateRun
            // 
            this.DateRun.DataPropertyName = "DateRun";
            this.DateRun.HeaderText = "Date Run";
            this.DateRun.Name = "DateRun";
            this.DateRun.ReadOnly = true;
            this.DateRun.ToolTipText = "The date the strategy was last updated.";
            this.DateRun.Width = 78;
            // 
            // PlannerCreateForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1013, 622);
            this.Controls.Add(this._tableLayoutPanel);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "PlannerCreateForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "PlannerCreateForm";
            this.Load += new System.EventHandler(this.PlannerCreateForm_Load);
            this._tableLayoutPanel.ResumeLayout(false);
            this._tableLayoutPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._DataGridView)).EndInit();
            this._OkCancelFlowLayoutPanel.ResumeLayout(false);
            this._OkCancelFlowLayoutPanel.PerformLayout();
            this._StrategyFlowLayoutPanel.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.TableLayoutPanel _tableLayoutPanel;
        private System.Windows.Forms.Label label_search;
        private System.Windows.Forms.ComboBox _SearchCombo;
        private System.Windows.Forms.FlowLayoutPanel _OkCancelFlowLayoutPanel;
        private System.Windows.Forms.Button _CancelButton;
        private System.Windows.Forms.Button _OkButton;
        private DALRINOR.WinForms.Controls.SearchTextBox _SearchTextBox;
        private System.Windows.Forms.FlowLayoutPanel _StrategyFlowLayoutPanel;
        private System.Windows.Forms.Button _ViewStrategyButton;
        private System.Windows.Forms.DataGridView _DataGridView;
        private System.Windows.Forms.DataGridViewTextBoxColumn StrategyName;
        private System.Windows.Forms.DataGridViewCheckBoxColumn Optimized;
        private System.Windows.Forms.DataGridViewTextBoxColumn FilterName;
        private System.Windows.Forms.DataGridViewTextBoxColumn BaseYear;
        private System.Windows.Forms.DataGridViewTextBoxColumn DateRun;
    }
}
