namespace VELVATEC.Roadsoft.Core.Reports
{
    partial class ReportOptionsSaveForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

        #region Windows Form Designer generated code

        private System.Windows.Forms.TableLayoutPanel _TableLayoutPanel;
        private System.Windows.Forms.Label _LabelName;
        private System.Windows.Forms.Label _LabelDescription;
        private System.Windows.Forms.TextBox _NameTextBox;
        private System.Windows.Forms.TextBox _DescriptionTextBox;
        private System.Windows.Forms.Panel _DividerPanel;
        private System.Windows.Forms.Button _SaveButton;
        private System.Windows.Forms.Button _CancelButton;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this._TableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this._LabelName = new System.Windows.Forms.Label();
            this._LabelDescription = new System.Windows.Forms.Label();
            this._NameTextBox = new System.Windows.Forms.TextBox();
            this._DescriptionTextBox = new System.Windows.Forms.TextBox();
            this._DividerPanel = new System.Windows.Forms.Panel();
            this._SaveButton = new System.Windows.Forms.Button();
            this._CancelButton = new System.Windows.Forms.Button();
            this._TableLayoutPanel.SuspendLayout();
            this.SuspendLayout();

            this._TableLayoutPanel.AutoSize = true;
            this._TableLayoutPanel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._TableLayoutPanel.ColumnCount = 2;
            this._TableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this._TableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());

            this._TableLayoutPanel.Controls.Add(this._LabelName, 0, 0);
            this._TableLayoutPanel.Controls.Add(this._LabelDescription, 0, 2);
            this._TableLayoutPanel.Controls.Add(this._NameTextBox, 0, 1);
            this._TableLayoutPanel.Controls.Add(this._DescriptionTextBox, 0, 3);
            this._TableLayoutPanel.Controls.Add(this._DividerPanel, 0, 4);
            this._TableLayoutPanel.Controls.Add(this._SaveButton, 0, 5);
            this._TableLayoutPanel.Controls.Add(this._CancelButton, 1, 5);

            this._TableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this._TableLayoutPanel.Location = new System.Drawing.Point(0, 0);
            this._TableLayoutPanel.Name = "_TableLayoutPanel";
            this._TableLayoutPanel.RowCount = 6;
            this._TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this._TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._TableLayoutPanel.Size = new System.Drawing.Size(387, 274);
            this._TableLayoutPanel.TabIndex = 0;

            this._LabelName.AutoSize = true;
            this._TableLayoutPanel.SetColumnSpan(this._LabelName, 2);
            this._LabelName.Location = new System.Drawing.Point(3, 0);
            this._LabelName.Name = "_LabelName";
            this._LabelName.Size = new System.Drawing.Size(138, 13);
            this._LabelName.TabIndex = 0;
            this._LabelName.Text = "User-Defined Report Name:";

            this._LabelDescription.AutoSize = true;
            this._LabelDescription.Location = new System.Drawing.Point(3, 39);
            this._LabelDescription.Name = "_LabelDescription";
            this._LabelDescription.Size = new System.Drawing.Size(63, 13);
            this._LabelDescription.TabIndex = 1;
            this._LabelDescription.Text = "Description:";

            this._TableLayoutPanel.SetColumnSpan(this._NameTextBox, 2);
            this._NameTextBox.Location = new System.Drawing.Point(3, 16);
            this._NameTextBox.MaxLength = 150;
            this._NameTextBox.Name = "_NameTextBox";
            this._NameTextBox.Size = new System.Drawing.Size(307, 20);
            this._NameTextBox.TabIndex = 2;

            this._TableLayoutPanel.SetColumnSpan(this._DescriptionTextBox, 2);
            this._DescriptionTextBox.Location = new System.Drawing.Point(3, 55);
            this._DescriptionTextBox.MaxLength = 255;
            this._DescriptionTextBox.Multiline = true;
            this._DescriptionTextBox.Name = "_DescriptionTextBox";
            this._DescriptionTextBox.Size = new System.Drawing.Size(307, 61);
            this._DescriptionTextBox.TabIndex = 3;

            this._DividerPanel.Anchor = (System.Windows.Forms.AnchorStyles.Left);
            this._DividerPanel.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this._TableLayoutPanel.SetColumnSpan(this._DividerPanel, 2);
            this._DividerPanel.Location = new System.Drawing.Point(3, 179);
            this._DividerPanel.Name = "_DividerPanel";
            this._DividerPanel.Size = new System.Drawing.Size(309, 4);
            this._DividerPanel.TabIndex = 4;

            this._SaveButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this._SaveButton.AutoSize = true;
            this._SaveButton.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._SaveButton.Location = new System.Drawing.Point(242, 246);
            this._SaveButton.MinimumSize = new System.Drawing.Size(68, 25);
            this._SaveButton.Name = "_SaveButton";
            this._SaveButton.Padding = new System.Windows.Forms.Padding(1);
            this._SaveButton.Size = new System.Drawing.Size(68, 25);
            this._SaveButton.TabIndex = 5;
            this._SaveButton.Text = "Save";
            this._SaveButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this._SaveButton.UseVisualStyleBackColor = true;
            this._SaveButton.Click += new System.EventHandler(_SaveButton_Click);

            this._CancelButton.AutoSize = true;
            this._CancelButton.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._CancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this._CancelButton.Location = new System.Drawing.Point(316, 246);
            this._CancelButton.Name = "_CancelButton";
            this._CancelButton.Padding = new System.Windows.Forms.Padding(1);
            this._CancelButton.Size = new System.Drawing.Size(68, 25);
            this._CancelButton.TabIndex = 6;
            this._CancelButton.Text = "Cancel";
            this._CancelButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this._CancelButton.UseVisualStyleBackColor = true;

            this.CancelButton = this._CancelButton;

            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.ClientSize = new System.Drawing.Size(387, 274);
            this.Controls.Add(this._TableLayoutPanel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = Properties.Resources.header_icon;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ReportOptionsSaveForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Save Report Options Info";
            this.Load += new System.EventHandler(this.Form_Load);
            this._TableLayoutPanel.ResumeLayout(false);
            this._TableLayoutPanel.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
