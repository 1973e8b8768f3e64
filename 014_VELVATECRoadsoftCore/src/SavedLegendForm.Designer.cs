namespace VELVATEC.Roadsoft.Core
{
    partial class SavedLegendForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.TableLayoutPanel _TableLayoutPanel;
        private System.Windows.Forms.Label _LabelLegendName;
        private System.Windows.Forms.ComboBox _LegendNameComboBox;
        private System.Windows.Forms.Button _OKButton;
        private System.Windows.Forms.Panel _DividerPanel;
        private System.Windows.Forms.Button _CancelButton;
        private System.Windows.Forms.ToolTip _ToolTips;
        private System.Windows.Forms.ListBox _LegendNameListBox;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">True if managed resources should be disposed; otherwise, false.</param>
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
            this._TableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this._LabelLegendName = new System.Windows.Forms.Label();
            this._LegendNameComboBox = new System.Windows.Forms.ComboBox();
            this._OKButton = new System.Windows.Forms.Button();
            this._DividerPanel = new System.Windows.Forms.Panel();
            this._CancelButton = new System.Windows.Forms.Button();
            this._LegendNameListBox = new System.Windows.Forms.ListBox();
            this._ToolTips = new System.Windows.Forms.ToolTip(this.components);
            this._TableLayoutPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // _TableLayoutPanel
            // 
            this._TableLayoutPanel.AutoSize = true;
            this._TableLayoutPanel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._TableLayoutPanel.ColumnCount = 2;
            this._TableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this._TableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this._TableLayoutPanel.Controls.Add(this._LabelLegendName, 0, 0);
            this._TableLayoutPanel.Controls.Add(this._LegendNameComboBox, 0, 1);
            this._TableLayoutPanel.Controls.Add(this._OKButton, 0, 4);
            this._TableLayoutPanel.Controls.Add(this._DividerPanel, 0, 3);
            this._TableLayoutPanel.Controls.Add(this._CancelButton, 1, 4);
            this._TableLayoutPanel.Controls.Add(this._LegendNameListBox, 0, 2);
            this._TableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this._TableLayoutPanel.Location = new System.Drawing.Point(0, 0);
            this._TableLayoutPanel.Name = "_TableLayoutPanel";
            this._TableLayoutPanel.RowCount = 5;
            this._TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 40.21352F));
            this._TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._TableLayoutPanel.Size = new System.Drawing.Size(346, 355);
            this._TableLayoutPanel.TabIndex = 0;
            // 
            // _LabelLegendName
            // 
            this._LabelLegendName.AutoSize = true;
            this._LabelLegendName.Location = new System.Drawing.Point(3, 0);
            this._LabelLegendName.Name = "_LabelLegendName";
            this._LabelLegendName.Size = new System.Drawing.Size(77, 13);
            this._LabelLegendName.TabIndex = 0;
            this._LabelLegendName.Text = "Legend Name:";
            // 
            // _LegendNameComboBox
            // 
            this._TableLayoutPanel.SetColumnSpan(this._LegendNameComboBox, 2);
            this._LegendNameComboBox.FormattingEnabled = true;
            this._LegendNameComboBox.Location = new System.Drawing.Point(3, 16);
            this._LegendNameComboBox.Name = "_LegendNameComboBox";
            this._LegendNameComboBox.Size = new System.Drawing.Size(340, 21);
            this._LegendNameComboBox.TabIndex = 1;
            // 
            // _OKButton
            // 
            this._OKButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this._OKButton.AutoSize = true;
            this._OKButton.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._OKButton.Location = new System.Drawing.Point(193, 325);
            this._OKButton.Name = "_OKButton";
            this._OKButton.Padding = new System.Windows.Forms.Padding(5, 2, 5, 2);
            this._OKButton.Size = new System.Drawing.Size(68, 27);
            this._OKButton.TabIndex = 4;
            this._OKButton.Text = "&Save";
            this._OKButton.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this._OKButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this._OKButton.UseVisualStyleBackColor = true;
            this._OKButton.Click += new System.EventHandler(this._OKButton_Click);
            // 
            // _DividerPanel
            // 
            this._DividerPanel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this._DividerPanel.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this._TableLayoutPanel.SetColumnSpan(this._DividerPanel, 2);
            this._DividerPanel.Location = new System.Drawing.Point(3, 255);
            this._DividerPanel.Name = "_DividerPanel";
            this._DividerPanel.Size = new System.Drawing.Size(340, 4);
            this._DividerPanel.TabIndex = 2;
            // 
            // _CancelButton
            // 
            this._CancelButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this._CancelButton.AutoSize = true;
            this._CancelButton.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._CancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this._CancelButton.Location = new System.Drawing.Point(267, 325);
            this._CancelButton.Name = "_CancelButton";
            this._CancelButton.Padding = new System.Windows.Forms.Padding(5, 2, 5, 2);
            this._CancelButton.Size = new System.Drawing.Size(76, 27);
            this._CancelButton.TabIndex = 3;
            this._CancelButton.Text = "&Cancel";
            this._CancelButton.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this._CancelButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this._CancelButton.UseVisualStyleBackColor = true;
            this._CancelButton.Click += new System.EventHandler(this._CancelButton_Click);
            // 
            // _LegendNameListBox
            // 
            this._LegendNameListBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this._TableLayoutPanel.SetColumnSpan(this._LegendNameListBox, 2);
            this._LegendNameListBox.FormattingEnabled = true;
            this._LegendNameListBox.Location = new System.Drawing.Point(3, 43);
            this._LegendNameListBox.Name = "_LegendNameListBox";
            this._LegendNameListBox.Size = new System.Drawing.Size(340, 147);
            this._LegendNameListBox.TabIndex = 5;
            this._LegendNameListBox.DoubleClick += new System.EventHandler(this._OKButton_Click);
            // 
            // SavedLegendForm
            // 
            this.AcceptButton = this._OKButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.CancelButton = this._CancelButton;
            this.ClientSize = new System.Drawing.Size(346, 355);
            this.Controls.Add(this._TableLayoutPanel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = global::VELVATEC.Roadsoft.Core.Properties.Resources.database_save_icon;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SavedLegendForm";
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Save Legend to database";
            this.Load += new System.EventHandler(this.SaveLegendForm_Load);
            this._TableLayoutPanel.ResumeLayout(false);
            this._TableLayoutPanel.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
