#pragma warning disable 1591, 1573, 0105

namespace VELVATEC.Roadsoft.TalvaDor
{
    using System;
    using System.ComponentModel;
    using System.Windows.Forms;
    
    public partial class CRAInvestmentReportingDataForm
    {
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        ///   Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">
        ///   true if managed resources should be disposed; otherwise, false.
        /// </param>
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
        ///   Required method for Designer support - do not modify
        ///   the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CRAInvestmentReportingDataForm));
            this._TableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this._Label = new System.Windows.Forms.Label();
            this._ExportButton = new System.Windows.Forms.Button();
            this._CancelButton = new System.Windows.Forms.Button();
            this._TextBox1 = new System.Windows.Forms.TextBox();
            this._TableLayoutPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // _TableLayoutPanel
            // 
            this._TableLayoutPanel.ColumnCount = 3;
            this._TableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 18.18182F));
            this._TableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 81.81818F));
            this._TableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this._TableLayoutPanel.Controls.Add(this._Label, 0, 0);
            this._TableLayoutPanel.Controls.Add(this._ExportButton, 1, 2);
            this._TableLayoutPanel.Controls.Add(this._CancelButton, 2, 2);
            this._TableLayoutPanel.Controls.Add(this._TextBox1, 0, 1);
            this._TableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this._TableLayoutPanel.Location = new System.Drawing.Point(0, 0);
            this._TableLayoutPanel.Name = "_TableLayoutPanel";
            this._TableLayoutPanel.RowCount = 3;
            this._TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this._TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._TableLayoutPanel.Size = new System.Drawing.Size(813, 221);
            this._TableLayoutPanel.TabIndex = 0;
            // 
            // _Label
            // 
            this._Label.AutoSize = true;
            this._TableLayoutPanel.SetColumnSpan(this._Label, 3);
            this._Label.Location = new System.Drawing.Point(3, 0);
            this._Label.Name = "_Label";
            this._Label.Size = new System.Drawing.Size(670, 13);
            this._Label.TabIndex = 0;
            this._Label.Text = "This process will create a single zipped file containing 6 Comma-Separated-Values" +
    " (csv) files to be shared with CRA for Investment Reporting:\r\n";
            // 
            // _ExportButton
            // 
            this._ExportButton.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this._ExportButton.Location = new System.Drawing.Point(653, 195);
            this._ExportButton.Name = "_ExportButton";
            this._ExportButton.Size = new System.Drawing.Size(75, 23);
            this._ExportButton.TabIndex = 5;
            this._ExportButton.Text = "Export";
            this._ExportButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this._ExportButton.UseVisualStyleBackColor = true;
            this._ExportButton.Click += new System.EventHandler(this._ExportButton_Click);
            // 
            // _CancelButton
            // 
            this._CancelButton.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this._CancelButton.Location = new System.Drawing.Point(734, 195);
            this._CancelButton.Name = "_CancelButton";
            this._CancelButton.Size = new System.Drawing.Size(75, 23);
            this._CancelButton.TabIndex = 6;
            this._CancelButton.Text = "Cancel";
            this._CancelButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this._CancelButton.UseVisualStyleBackColor = true;
            this._CancelButton.Click += new System.EventHandler(this._CancelButton_Click);
            // 
            // _TextBox1
            // 
            this._TableLayoutPanel.SetColumnSpan(this._TextBox1, 3);
            this._TextBox1.BackColor = System.Drawing.SystemColors.Info;
            this._TextBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this._TextBox1.Location = new System.Drawing.Point(3, 16);
            this._TextBox1.Multiline = true;
            this._TextBox1.Name = "_TextBox1";
            this._TextBox1.ReadOnly = true;
            this._TextBox1.Size = new System.Drawing.Size(807, 173);
            this._TextBox1.TabIndex = 1;
            this._TextBox1.TabStop = false;
            this._TextBox1.Text = resources.GetString("_TextBox1.Text");
            // 
            // CRAInvestmentReportingDataForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(813, 221);
            this.Controls.Add(this._TableLayoutPanel);
            this.Icon = global::VELVATEC.Roadsoft.TalvaDor.Properties.Resources.report_icon;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "CRAInvestmentReportingDataForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "CRA Investment Reporting Data Export";
            this._TableLayoutPanel.ResumeLayout(false);
            this._TableLayoutPanel.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private TableLayoutPanel _TableLayoutPanel;
        private enum CRATables
        {
            SurfTypeFedAid,
            SurfTypeNonFedAid,
            PASERRatingBySurfFedAid,
            PASERRatingBySurfNonFedAid,
            IBRRatingBySurfFedAid,
            IBRRatingBySurfNonFedAid
        }

        private Label _Label;
        private TextBox _TextBox1;
        private Button _ExportButton;
        private Button _CancelButton;
    }
}
