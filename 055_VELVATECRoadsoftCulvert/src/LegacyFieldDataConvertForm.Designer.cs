namespace VELVATEC.Roadsoft.Culvert
{
    partial class LegacyFieldDataConvertForm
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
            this._TableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.label1 = new System.Windows.Forms.Label();
            this._LegacyFieldComboBox = new System.Windows.Forms.ComboBox();
            this._Grid = new System.Windows.Forms.DataGridView();
            this._TableLayoutPanel3 = new System.Windows.Forms.TableLayoutPanel();
            this._CheckAllButton = new DALRINOR.WinForms.Controls.ResponsiveControl.Button();
            this._UncheckAllButton = new DALRINOR.WinForms.Controls.ResponsiveControl.Button();
            this._ZoomToButton = new DALRINOR.WinForms.Controls.ResponsiveControl.Button();
            this._SelectButton = new DALRINOR.WinForms.Controls.ResponsiveControl.Button();
            this._TableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
            this._NewDataComboBox = new System.Windows.Forms.ComboBox();
            this._NewFieldLabel = new System.Windows.Forms.Label();
            this._ApplyButton = new System.Windows.Forms.Button();
            this._NumberOfCulvertsLabel = new System.Windows.Forms.Label();
            this._TableLayoutPanel4 = new System.Windows.Forms.TableLayoutPanel();
            this.label2 = new System.Windows.Forms.Label();
            this._FilterComboBox = new System.Windows.Forms.ComboBox();
            this._TableLayoutPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._Grid)).BeginInit();
            this._TableLayoutPanel3.SuspendLayout();
            this._TableLayoutPanel2.SuspendLayout();
            this._TableLayoutPanel4.SuspendLayout();
            this.SuspendLayout();
            // 
            // _TableLayoutPanel
            // 
            this._TableLayoutPanel.ColumnCount = 3;
            this._TableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this._TableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this._TableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this._TableLayoutPanel.Controls.Add(this._Grid, 0, 1);
            this._TableLayoutPanel.Controls.Add(this._TableLayoutPanel3, 2, 1);
            this._TableLayoutPanel.Controls.Add(this._TableLayoutPanel2, 0, 2);
            this._TableLayoutPanel.Controls.Add(this._TableLayoutPanel4, 0, 0);
            this._TableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this._TableLayoutPanel.Location = new System.Drawing.Point(0, 0);
            this._TableLayoutPanel.Name = "_TableLayoutPanel";
            this._TableLayoutPanel.RowCount = 3;
            this._TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this._TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._TableLayoutPanel.Size = new System.Drawing.Size(1007, 608);
            this._TableLayoutPanel.TabIndex = 0;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(3, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(70, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Legacy Field:";
            // 
            // _LegacyFieldComboBox
            // 
            this._LegacyFieldComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._LegacyFieldComboBox.FormattingEnabled = true;
            this._LegacyFieldComboBox.Location = new System.Drawing.Point(3, 16);
            this._LegacyFieldComboBox.Name = "_LegacyFieldComboBox";
            this._LegacyFieldComboBox.Size = new System.Drawing.Size(86, 21);
            this._LegacyFieldComboBox.TabIndex = 1;
            this._LegacyFieldComboBox.SelectedIndexChanged += new System.EventHandler(this._LegacyFieldComboBox_SelectedIndexChanged);
            // 
            // _Grid
            // 
            this._Grid.AllowUserToAddRows = false;
            this._Grid.AllowUserToDeleteRows = false;
            this._Grid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this._TableLayoutPanel.SetColumnSpan(this._Grid, 2);
            this._Grid.Dock = System.Windows.Forms.DockStyle.Fill;
            this._Grid.Location = new System.Drawing.Point(3, 49);
            this._Grid.Name = "_Grid";
            this._Grid.Size = new System.Drawing.Size(853, 517);
            this._Grid.TabIndex = 2;
            // 
            // _TableLayoutPanel3
            // 
            this._TableLayoutPanel3.AutoSize = true;
            this._TableLayoutPanel3.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._TableLayoutPanel3.ColumnCount = 1;
            this._TableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this._TableLayoutPanel3.Controls.Add(this._CheckAllButton, 0, 0);
            this._TableLayoutPanel3.Controls.Add(this._UncheckAllButton, 0, 1);
            this._TableLayoutPanel3.Controls.Add(this._ZoomToButton, 0, 3);
            this._TableLayoutPanel3.Controls.Add(this._SelectButton, 0, 4);
            this._TableLayoutPanel3.Dock = System.Windows.Forms.DockStyle.Fill;
            this._TableLayoutPanel3.Location = new System.Drawing.Point(862, 49);
            this._TableLayoutPanel3.Name = "_TableLayoutPanel3";
            this._TableLayoutPanel3.RowCount = 6;
            this._TableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._TableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._TableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this._TableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._TableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._TableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 20F));
            this._TableLayoutPanel3.Size = new System.Drawing.Size(142, 517);
            this._TableLayoutPanel3.TabIndex = 3;
            // 
            // _CheckAllButton
            // 
            this._CheckAllButton.AutoSize = true;
            this._CheckAllButton.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._CheckAllButton.Dock = System.Windows.Forms.DockStyle.Fill;
            this._CheckAllButton.Location = new System.Drawing.Point(3, 3);
            this._CheckAllButton.Name = "_CheckAllButton";
            this._CheckAllButton.Padding = new System.Windows.Forms.Padding(2);
            this._CheckAllButton.Size = new System.Drawing.Size(136, 27);
            this._CheckAllButton.TabIndex = 0;
            this._CheckAllButton.Text = "Check All";
            this._CheckAllButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this._CheckAllButton.UseVisualStyleBackColor = true;
            this._CheckAllButton.Click += new System.EventHandler(this.CheckUncheck_Click);
            // 
            // _UncheckAllButton
            // 
            this._UncheckAllButton.AutoSize = true;
            this._UncheckAllButton.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._UncheckAllButton.Dock = System.Windows.Forms.DockStyle.Fill;
            this._UncheckAllButton.Location = new System.Drawing.Point(3, 36);
            this._UncheckAllButton.Name = "_UncheckAllButton";
            this._UncheckAllButton.Padding = new System.Windows.Forms.Padding(2);
            this._UncheckAllButton.Size = new System.Drawing.Size(136, 27);
            this._UncheckAllButton.TabIndex = 1;
            this._UncheckAllButton.Text = "Uncheck All";
            this._UncheckAllButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this._UncheckAllButton.UseVisualStyleBackColor = true;
            this._UncheckAllButton.Click += new System.EventHandler(this.CheckUncheck_Click);
            // 
            // _ZoomToButton
            // 
            this._ZoomToButton.AutoSize = true;
            this._ZoomToButton.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._ZoomToButton.Dock = System.Windows.Forms.DockStyle.Fill;
            this._ZoomToButton.Location = new System.Drawing.Point(3, 89);
            this._ZoomToButton.Name = "_ZoomToButton";
            this._ZoomToButton.Padding = new System.Windows.Forms.Padding(2);
            this._ZoomToButton.Size = new System.Drawing.Size(136, 27);
            this._ZoomToButton.TabIndex = 2;
            this._ZoomToButton.Text = "Zoom To Highlighted";
            this._ZoomToButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this._ZoomToButton.UseVisualStyleBackColor = true;
            this._ZoomToButton.Click += new System.EventHandler(this._ZoomToButton_Click);
            // 
            // _SelectButton
            // 
            this._SelectButton.AutoSize = true;
            this._SelectButton.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._SelectButton.Dock = System.Windows.Forms.DockStyle.Fill;
            this._SelectButton.Location = new System.Drawing.Point(3, 122);
            this._SelectButton.Name = "_SelectButton";
            this._SelectButton.Padding = new System.Windows.Forms.Padding(2);
            this._SelectButton.Size = new System.Drawing.Size(136, 27);
            this._SelectButton.TabIndex = 3;
            this._SelectButton.Text = "Select Highlighted";
            this._SelectButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this._SelectButton.UseVisualStyleBackColor = true;
            this._SelectButton.Click += new System.EventHandler(this._SelectButton_Click);
            // 
            // _TableLayoutPanel2
            // 
            this._TableLayoutPanel2.AutoSize = true;
            this._TableLayoutPanel2.ColumnCount = 4;
            this._TableLayoutPanel.SetColumnSpan(this._TableLayoutPanel2, 2);
            this._TableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this._TableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this._TableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this._TableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this._TableLayoutPanel2.Controls.Add(this._NewDataComboBox, 2, 0);
            this._TableLayoutPanel2.Controls.Add(this._NewFieldLabel, 1, 0);
            this._TableLayoutPanel2.Controls.Add(this._ApplyButton, 3, 0);
            this._TableLayoutPanel2.Controls.Add(this._NumberOfCulvertsLabel, 0, 0);
            this._TableLayoutPanel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this._TableLayoutPanel2.Location = new System.Drawing.Point(3, 572);
            this._TableLayoutPanel2.Name = "_TableLayoutPanel2";
            this._TableLayoutPanel2.RowCount = 1;
            this._TableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this._TableLayoutPanel2.Size = new System.Drawing.Size(853, 33);
            this._TableLayoutPanel2.TabIndex = 4;
            // 
            // _NewDataComboBox
            // 
            this._NewDataComboBox.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this._NewDataComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._NewDataComboBox.FormattingEnabled = true;
            this._NewDataComboBox.Location = new System.Drawing.Point(547, 6);
            this._NewDataComboBox.Name = "_NewDataComboBox";
            this._NewDataComboBox.Size = new System.Drawing.Size(222, 21);
            this._NewDataComboBox.TabIndex = 1;
            // 
            // _NewFieldLabel
            // 
            this._NewFieldLabel.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this._NewFieldLabel.AutoSize = true;
            this._NewFieldLabel.Location = new System.Drawing.Point(423, 10);
            this._NewFieldLabel.Name = "_NewFieldLabel";
            this._NewFieldLabel.Size = new System.Drawing.Size(118, 13);
            this._NewFieldLabel.TabIndex = 0;
            this._NewFieldLabel.Text = "Set New Field Data To:";
            // 
            // _ApplyButton
            // 
            this._ApplyButton.AutoSize = true;
            this._ApplyButton.Location = new System.Drawing.Point(775, 3);
            this._ApplyButton.Name = "_ApplyButton";
            this._ApplyButton.Padding = new System.Windows.Forms.Padding(2);
            this._ApplyButton.Size = new System.Drawing.Size(75, 27);
            this._ApplyButton.TabIndex = 2;
            this._ApplyButton.Text = "Apply";
            this._ApplyButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this._ApplyButton.UseVisualStyleBackColor = true;
            this._ApplyButton.Click += new System.EventHandler(this._ApplyButton_Click);
            // 
            // _NumberOfCulvertsLabel
            // 
            this._NumberOfCulvertsLabel.AutoSize = true;
            this._NumberOfCulvertsLabel.Location = new System.Drawing.Point(3, 0);
            this._NumberOfCulvertsLabel.Name = "_NumberOfCulvertsLabel";
            this._NumberOfCulvertsLabel.Size = new System.Drawing.Size(55, 13);
            this._NumberOfCulvertsLabel.TabIndex = 3;
            this._NumberOfCulvertsLabel.Text = "# Culverts";
            // 
            // _TableLayoutPanel4
            // 
            this._TableLayoutPanel4.AutoSize = true;
            this._TableLayoutPanel4.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._TableLayoutPanel4.ColumnCount = 2;
            this._TableLayoutPanel.SetColumnSpan(this._TableLayoutPanel4, 2);
            this._TableLayoutPanel4.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this._TableLayoutPanel4.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this._TableLayoutPanel4.Controls.Add(this.label1, 0, 0);
            this._TableLayoutPanel4.Controls.Add(this._LegacyFieldComboBox, 0, 1);
            this._TableLayoutPanel4.Controls.Add(this.label2, 1, 0);
            this._TableLayoutPanel4.Controls.Add(this._FilterComboBox, 1, 1);
            this._TableLayoutPanel4.Dock = System.Windows.Forms.DockStyle.Fill;
            this._TableLayoutPanel4.Location = new System.Drawing.Point(3, 3);
            this._TableLayoutPanel4.Name = "_TableLayoutPanel4";
            this._TableLayoutPanel4.RowCount = 2;
            this._TableLayoutPanel4.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._TableLayoutPanel4.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this._TableLayoutPanel4.Size = new System.Drawing.Size(853, 40);
            this._TableLayoutPanel4.TabIndex = 5;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(616, 0);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(32, 13);
            this.label2.TabIndex = 2;
            this.label2.Text = "Filter:";
            // 
            // _FilterComboBox
            // 
            this._FilterComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._FilterComboBox.FormattingEnabled = true;
            this._FilterComboBox.Location = new System.Drawing.Point(616, 16);
            this._FilterComboBox.Name = "_FilterComboBox";
            this._FilterComboBox.Size = new System.Drawing.Size(234, 21);
            this._FilterComboBox.TabIndex = 3;
            this._FilterComboBox.SelectedIndexChanged += new System.EventHandler(this._FilterComboBox_SelectedIndexChanged);
            // 
            // LegacyFieldDataConvertForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1007, 608);
            this.Controls.Add(this._TableLayoutPanel);
            this.Icon = global::VELVATEC.Roadsoft.Culvert.Properties.Resources.action_refresh_icon;
            this.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.MinimizeBox = false;
            this.Name = "LegacyFieldDataConvertForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Culvert Legacy Field Data Conversion";
            this.Shown += new System.EventHandler(this.Form_Shown);
            this._TableLayoutPanel.ResumeLayout(false);
            this._TableLayoutPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._Grid)).EndInit();
            this._TableLayoutPanel3.ResumeLayout(false);
            this._TableLayoutPanel3.PerformLayout();
            this._TableLayoutPanel2.ResumeLayout(false);
            this._TableLayoutPanel2.PerformLayout();
            this._TableLayoutPanel4.ResumeLayout(false);
            this._TableLayoutPanel4.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.TableLayoutPanel _TableLayoutPanel;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ComboBox _LegacyFieldComboBox;
        private System.Windows.Forms.DataGridView _Grid;
        private System.Windows.Forms.TableLayoutPanel _TableLayoutPanel3;
        private DALRINOR.WinForms.Controls.ResponsiveControl.Button _CheckAllButton;
        private DALRINOR.WinForms.Controls.ResponsiveControl.Button _UncheckAllButton;
        private DALRINOR.WinForms.Controls.ResponsiveControl.Button _ZoomToButton;
        private DALRINOR.WinForms.Controls.ResponsiveControl.Button _SelectButton;
        private System.Windows.Forms.TableLayoutPanel _TableLayoutPanel2;
        private System.Windows.Forms.ComboBox _NewDataComboBox;
        private System.Windows.Forms.Label _NewFieldLabel;
        private System.Windows.Forms.Button _ApplyButton;
        private System.Windows.Forms.Label _NumberOfCulvertsLabel;
        private System.Windows.Forms.TableLayoutPanel _TableLayoutPanel4;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.ComboBox _FilterComboBox;
    }
}
