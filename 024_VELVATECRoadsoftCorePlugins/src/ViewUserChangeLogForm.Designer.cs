namespace VELVATEC.Roadsoft.Core.Plugins
{
    partial class ViewUserChangeLogForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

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
            this._ChangeLogDataGridView = new System.Windows.Forms.DataGridView();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this._FilterFieldLabal = new System.Windows.Forms.Label();
            this._FieldComboBox = new System.Windows.Forms.ComboBox();
            this._ValueComboBox = new System.Windows.Forms.ComboBox();
            this._ExportButton = new System.Windows.Forms.Button();
            this._ProgressSpinner = new DALRINOR.WinForms.Controls.ProgressSpinnerControl(this.components);
            this._FilterValueLabel = new System.Windows.Forms.Label();
            this._PreviewButton = new System.Windows.Forms.Button();
            this._ClearFilterButton = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this._ChangeLogDataGridView)).BeginInit();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // _ChangeLogDataGridView
            // 
            this._ChangeLogDataGridView.AllowUserToAddRows = false;
            this._ChangeLogDataGridView.AllowUserToDeleteRows = false;
            this._ChangeLogDataGridView.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.DisplayedCells;
            this._ChangeLogDataGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.tableLayoutPanel1.SetColumnSpan(this._ChangeLogDataGridView, 5);
            this._ChangeLogDataGridView.Dock = System.Windows.Forms.DockStyle.Fill;
            this._ChangeLogDataGridView.EditMode = System.Windows.Forms.DataGridViewEditMode.EditOnEnter;
            this._ChangeLogDataGridView.Location = new System.Drawing.Point(3, 45);
            this._ChangeLogDataGridView.Name = "_ChangeLogDataGridView";
            this._ChangeLogDataGridView.ReadOnly = true;
            this._ChangeLogDataGridView.RowHeadersVisible = false;
            this._ChangeLogDataGridView.Size = new System.Drawing.Size(805, 332);
            this._ChangeLogDataGridView.TabIndex = 0;
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 5;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel1.Controls.Add(this._FilterFieldLabal, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this._ChangeLogDataGridView, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this._FieldComboBox, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this._ValueComboBox, 1, 1);
            this.tableLayoutPanel1.Controls.Add(this._ExportButton, 4, 3);
            this.tableLayoutPanel1.Controls.Add(this._ProgressSpinner, 0, 3);
            this.tableLayoutPanel1.Controls.Add(this._FilterValueLabel, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this._PreviewButton, 3, 3);
            this.tableLayoutPanel1.Controls.Add(this._ClearFilterButton, 2, 1);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 4;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.Size = new System.Drawing.Size(811, 409);
            this.tableLayoutPanel1.TabIndex = 1;
            // 
            // _FilterFieldLabal
            // 
            this._FilterFieldLabal.AutoSize = true;
            this._FilterFieldLabal.Location = new System.Drawing.Point(3, 0);
            this._FilterFieldLabal.Name = "_FilterFieldLabal";
            this._FilterFieldLabal.Size = new System.Drawing.Size(29, 13);
            this._FilterFieldLabal.TabIndex = 15;
            this._FilterFieldLabal.Text = "Field";
            // 
            // _FieldComboBox
            // 
            this._FieldComboBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this._FieldComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._FieldComboBox.FormattingEnabled = true;
            this._FieldComboBox.Location = new System.Drawing.Point(3, 16);
            this._FieldComboBox.Name = "_FieldComboBox";
            this._FieldComboBox.Size = new System.Drawing.Size(245, 21);
            this._FieldComboBox.TabIndex = 2;
            this._FieldComboBox.SelectedIndexChanged += new System.EventHandler(this._FieldComboBox_SelectedIndexChanged);
            // 
            // _ValueComboBox
            // 
            this._ValueComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._ValueComboBox.FormattingEnabled = true;
            this._ValueComboBox.Location = new System.Drawing.Point(254, 16);
            this._ValueComboBox.Name = "_ValueComboBox";
            this._ValueComboBox.Size = new System.Drawing.Size(255, 21);
            this._ValueComboBox.TabIndex = 3;
            this._ValueComboBox.SelectedIndexChanged += new System.EventHandler(this._ValueComboBox_SelectedIndexChanged);
            // 
            // _ExportButton
            // 
            this._ExportButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this._ExportButton.Location = new System.Drawing.Point(739, 383);
            this._ExportButton.Name = "_ExportButton";
            this._ExportButton.Size = new System.Drawing.Size(69, 23);
            this._ExportButton.TabIndex = 1;
            this._ExportButton.Text = "Export Log to CSV";
            this._ExportButton.UseVisualStyleBackColor = true;
            this._ExportButton.Click += new System.EventHandler(this._ExportButton_Click);
            // 
            // _ProgressSpinner
            // 
            this._ProgressSpinner.AnimationSpeed = ((short)(25));
            this._ProgressSpinner.BackColor = System.Drawing.SystemColors.Control;
            this._ProgressSpinner.CirclesColor = System.Drawing.Color.FromArgb(((int)(((byte)(100)))), ((int)(((byte)(149)))), ((int)(((byte)(237)))));
            this._ProgressSpinner.IsTransperant = false;
            this._ProgressSpinner.Location = new System.Drawing.Point(3, 383);
            this._ProgressSpinner.Name = "_ProgressSpinner";
            this._ProgressSpinner.Size = new System.Drawing.Size(189, 23);
            this._ProgressSpinner.TabIndex = 14;
            this._ProgressSpinner.Text = "Loading Data...";
            this._ProgressSpinner.Visible = false;
            // 
            // _FilterValueLabel
            // 
            this._FilterValueLabel.AutoSize = true;
            this._FilterValueLabel.Location = new System.Drawing.Point(254, 0);
            this._FilterValueLabel.Name = "_FilterValueLabel";
            this._FilterValueLabel.Size = new System.Drawing.Size(34, 13);
            this._FilterValueLabel.TabIndex = 16;
            this._FilterValueLabel.Text = "Value";
            // 
            // _PreviewButton
            // 
            this._PreviewButton.Location = new System.Drawing.Point(663, 383);
            this._PreviewButton.Name = "_PreviewButton";
            this._PreviewButton.Size = new System.Drawing.Size(70, 23);
            this._PreviewButton.TabIndex = 4;
            this._PreviewButton.Text = "Preview Report";
            this._PreviewButton.UseVisualStyleBackColor = true;
            this._PreviewButton.Click += new System.EventHandler(this._PreviewButton_Click);
            // 
            // _ClearFilterButton
            // 
            this._ClearFilterButton.Location = new System.Drawing.Point(515, 16);
            this._ClearFilterButton.Name = "_ClearFilterButton";
            this._ClearFilterButton.Size = new System.Drawing.Size(70, 23);
            this._ClearFilterButton.TabIndex = 17;
            this._ClearFilterButton.Text = "Clear";
            this._ClearFilterButton.UseVisualStyleBackColor = true;
            this._ClearFilterButton.Click += new System.EventHandler(this._ClearFilterButton_Click);
            // 
            // ViewUserChangeLogForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(811, 409);
            this.Controls.Add(this.tableLayoutPanel1);
            this.Icon = global::VELVATEC.Roadsoft.Core.Plugins.Properties.Resources.user_edit_icon;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ViewUserChangeLogForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Roadsoft User Change Log";
            ((System.ComponentModel.ISupportInitialize)(this._ChangeLogDataGridView)).EndInit();
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion
        private System.Windows.Forms.DataGridView _ChangeLogDataGridView;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.Button _ExportButton;
        private System.Windows.Forms.ComboBox _FieldComboBox;
        private System.Windows.Forms.ComboBox _ValueComboBox;
        private System.Windows.Forms.Button _PreviewButton;
        private DALRINOR.WinForms.Controls.ProgressSpinnerControl _ProgressSpinner;
        private System.Windows.Forms.Label _FilterFieldLabal;
        private System.Windows.Forms.Label _FilterValueLabel;
        private System.Windows.Forms.Button _ClearFilterButton;
    }
}
