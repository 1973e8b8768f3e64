using System.ComponentModel;
namespace VELVATEC.Roadsoft.Road.Curve
{
    partial class SavedCurveForm
    {
        private IContainer components = null;
        private System.Windows.Forms.TableLayoutPanel _TableLayoutPanel;
        private System.Windows.Forms.Label _LabelCurveName;
        private System.Windows.Forms.ComboBox _CurveNameComboBox;
        private System.Windows.Forms.Button _OKButton;
        private System.Windows.Forms.Panel _DividerPanel;
        private System.Windows.Forms.Button _CancelButton;
        private System.Windows.Forms.ToolTip _ToolTips;
        private System.Windows.Forms.ListBox _CurveNameListBox;
        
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SavedCurveForm));
            this._TableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this._LabelCurveName = new System.Windows.Forms.Label();
            this._CurveNameComboBox = new System.Windows.Forms.ComboBox();
            this._OKButton = new System.Windows.Forms.Button();
            this._DividerPanel = new System.Windows.Forms.Panel();
            this._CancelButton = new System.Windows.Forms.Button();
            this._CurveNameListBox = new System.Windows.Forms.ListBox();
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
            this._TableLayoutPanel.Controls.Add(this._LabelCurveName, 0, 0);
            this._TableLayoutPanel.Controls.Add(this._CurveNameComboBox, 0, 1);
            this._TableLayoutPanel.Controls.Add(this._DividerPanel, 0, 3);
            this._TableLayoutPanel.Controls.Add(this._CurveNameListBox, 0, 2);
            this._TableLayoutPanel.Controls.Add(this._CancelButton, 1, 4);
            this._TableLayoutPanel.Controls.Add(this._OKButton, 0, 4);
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
            // _LabelCurveName
            // 
            this._LabelCurveName.AutoSize = true;
            this._LabelCurveName.Location = new System.Drawing.Point(3, 0);
            this._LabelCurveName.Name = "_LabelCurveName";
            this._LabelCurveName.Size = new System.Drawing.Size(69, 13);
            this._LabelCurveName.TabIndex = 0;
            this._LabelCurveName.Text = "Curve Name:";
            // 
            // _CurveNameComboBox
            // 
            this._TableLayoutPanel.SetColumnSpan(this._CurveNameComboBox, 2);
            this._CurveNameComboBox.FormattingEnabled = true;
            this._CurveNameComboBox.Location = new System.Drawing.Point(3, 16);
            this._CurveNameComboBox.Name = "_CurveNameComboBox";
            this._CurveNameComboBox.Size = new System.Drawing.Size(340, 21);
            this._CurveNameComboBox.TabIndex = 1;
            this._CurveNameComboBox.KeyUp += new System.Windows.Forms.KeyEventHandler(this._CurveNameComboBox_KeyUp);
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
            this._TableLayoutPanel.SetColumnSpan(this._DividerPanel, 2);
            this._DividerPanel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this._DividerPanel.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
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
            // _CurveNameListBox
            // 
            this._TableLayoutPanel.SetColumnSpan(this._CurveNameListBox, 2);
            this._CurveNameListBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this._CurveNameListBox.FormattingEnabled = true;
            this._CurveNameListBox.Location = new System.Drawing.Point(3, 43);
            this._CurveNameListBox.Name = "_CurveNameListBox";
            this._CurveNameListBox.Size = new System.Drawing.Size(340, 147);
            this._CurveNameListBox.TabIndex = 5;
            this._CurveNameListBox.DoubleClick += new System.EventHandler(this._OKButton_Click);
            // 
            // SavedCurveForm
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
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SavedCurveForm";
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Save Curve to database";
            this.Load += new System.EventHandler(this.SaveCurveForm_Load);
            this._TableLayoutPanel.ResumeLayout(false);
            this._TableLayoutPanel.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
