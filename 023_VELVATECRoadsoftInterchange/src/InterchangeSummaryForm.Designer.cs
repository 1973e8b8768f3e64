namespace VELVATEC.Roadsoft.Interchange
{
  partial class InterchangeSummaryForm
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

    private void InitializeComponent()
    {
      this._SummaryFlowLayoutPanel = new System.Windows.Forms.FlowLayoutPanel();
      this._IntchgSummerTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
      this.label5 = new System.Windows.Forms.Label();
      this._InterchangeSummaryLabel = new System.Windows.Forms.Label();
      this._ElmntSummaryTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
      this._ElementSummaryLabel = new System.Windows.Forms.Label();
      this.label4 = new System.Windows.Forms.Label();
      this._SummaryFlowLayoutPanel.SuspendLayout();
      this._IntchgSummerTableLayoutPanel.SuspendLayout();
      this._ElmntSummaryTableLayoutPanel.SuspendLayout();
      this.SuspendLayout();
      // 
      // _SummaryFlowLayoutPanel
      // 
      this._SummaryFlowLayoutPanel.AutoScroll = true;
      this._SummaryFlowLayoutPanel.AutoSize = true;
      this._SummaryFlowLayoutPanel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
      this._SummaryFlowLayoutPanel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
      this._SummaryFlowLayoutPanel.Controls.Add(this._IntchgSummerTableLayoutPanel);
      this._SummaryFlowLayoutPanel.Controls.Add(this._ElmntSummaryTableLayoutPanel);
      this._SummaryFlowLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
      this._SummaryFlowLayoutPanel.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
      this._SummaryFlowLayoutPanel.Location = new System.Drawing.Point(0, 0);
      this._SummaryFlowLayoutPanel.Margin = new System.Windows.Forms.Padding(0);
      this._SummaryFlowLayoutPanel.Name = "_SummaryFlowLayoutPanel";
      this._SummaryFlowLayoutPanel.Size = new System.Drawing.Size(386, 358);
      this._SummaryFlowLayoutPanel.TabIndex = 7;
      // 
      // _IntchgSummerTableLayoutPanel
      // 
      this._IntchgSummerTableLayoutPanel.AutoSize = true;
      this._IntchgSummerTableLayoutPanel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
      this._IntchgSummerTableLayoutPanel.BackColor = System.Drawing.SystemColors.Info;
      this._IntchgSummerTableLayoutPanel.CellBorderStyle = System.Windows.Forms.TableLayoutPanelCellBorderStyle.Single;
      this._IntchgSummerTableLayoutPanel.ColumnCount = 1;
      this._IntchgSummerTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
      this._IntchgSummerTableLayoutPanel.Controls.Add(this.label5, 0, 0);
      this._IntchgSummerTableLayoutPanel.Controls.Add(this._InterchangeSummaryLabel, 0, 1);
      this._IntchgSummerTableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
      this._IntchgSummerTableLayoutPanel.Location = new System.Drawing.Point(3, 3);
      this._IntchgSummerTableLayoutPanel.Name = "_IntchgSummerTableLayoutPanel";
      this._IntchgSummerTableLayoutPanel.RowCount = 2;
      this._IntchgSummerTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
      this._IntchgSummerTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
      this._IntchgSummerTableLayoutPanel.Size = new System.Drawing.Size(141, 82);
      this._IntchgSummerTableLayoutPanel.TabIndex = 2;
      // 
      // label5
      // 
      this.label5.Anchor = System.Windows.Forms.AnchorStyles.Left;
      this.label5.AutoSize = true;
      this.label5.BackColor = System.Drawing.Color.LemonChiffon;
      this.label5.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.label5.Location = new System.Drawing.Point(4, 4);
      this.label5.Margin = new System.Windows.Forms.Padding(3);
      this.label5.Name = "label5";
      this.label5.Size = new System.Drawing.Size(133, 13);
      this.label5.TabIndex = 0;
      this.label5.Text = "Interchange Summary:";
      // 
      // _InterchangeSummaryLabel
      // 
      this._InterchangeSummaryLabel.AutoSize = true;
      this._InterchangeSummaryLabel.BackColor = System.Drawing.SystemColors.Control;
      this._InterchangeSummaryLabel.Dock = System.Windows.Forms.DockStyle.Fill;
      this._InterchangeSummaryLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this._InterchangeSummaryLabel.Location = new System.Drawing.Point(4, 24);
      this._InterchangeSummaryLabel.Margin = new System.Windows.Forms.Padding(3);
      this._InterchangeSummaryLabel.Name = "_InterchangeSummaryLabel";
      this._InterchangeSummaryLabel.Size = new System.Drawing.Size(133, 54);
      this._InterchangeSummaryLabel.TabIndex = 0;
      this._InterchangeSummaryLabel.Text = "Sample Text 1\r\nSample Text 2 \r\nSample Text 3";
      // 
      // _ElmntSummaryTableLayoutPanel
      // 
      this._ElmntSummaryTableLayoutPanel.AutoSize = true;
      this._ElmntSummaryTableLayoutPanel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
      this._ElmntSummaryTableLayoutPanel.BackColor = System.Drawing.SystemColors.Info;
      this._ElmntSummaryTableLayoutPanel.CellBorderStyle = System.Windows.Forms.TableLayoutPanelCellBorderStyle.Single;
      this._ElmntSummaryTableLayoutPanel.ColumnCount = 1;
      this._ElmntSummaryTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
      this._ElmntSummaryTableLayoutPanel.Controls.Add(this._ElementSummaryLabel, 0, 1);
      this._ElmntSummaryTableLayoutPanel.Controls.Add(this.label4, 0, 0);
      this._ElmntSummaryTableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
      this._ElmntSummaryTableLayoutPanel.Location = new System.Drawing.Point(3, 91);
      this._ElmntSummaryTableLayoutPanel.Name = "_ElmntSummaryTableLayoutPanel";
      this._ElmntSummaryTableLayoutPanel.RowCount = 2;
      this._ElmntSummaryTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
      this._ElmntSummaryTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
      this._ElmntSummaryTableLayoutPanel.Size = new System.Drawing.Size(141, 154);
      this._ElmntSummaryTableLayoutPanel.TabIndex = 3;
      // 
      // _ElementSummaryLabel
      // 
      this._ElementSummaryLabel.AutoSize = true;
      this._ElementSummaryLabel.BackColor = System.Drawing.SystemColors.Control;
      this._ElementSummaryLabel.Dock = System.Windows.Forms.DockStyle.Fill;
      this._ElementSummaryLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this._ElementSummaryLabel.Location = new System.Drawing.Point(4, 24);
      this._ElementSummaryLabel.Margin = new System.Windows.Forms.Padding(3);
      this._ElementSummaryLabel.Name = "_ElementSummaryLabel";
      this._ElementSummaryLabel.Size = new System.Drawing.Size(133, 126);
      this._ElementSummaryLabel.TabIndex = 0;
      this._ElementSummaryLabel.Text = "Sample Text 1\r\nSample Text 2\r\nSample Text 1\r\nSample Text 2\r\n\r\nSample Text 1\r\nSample Text 2\r\n";
      // 
      // label4
      // 
      this.label4.Anchor = System.Windows.Forms.AnchorStyles.Left;
      this.label4.AutoSize = true;
      this.label4.BackColor = System.Drawing.Color.LemonChiffon;
      this.label4.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.label4.Location = new System.Drawing.Point(4, 4);
      this.label4.Margin = new System.Windows.Forms.Padding(3);
      this.label4.Name = "label4";
      this.label4.Size = new System.Drawing.Size(110, 13);
      this.label4.TabIndex = 0;
      this.label4.Text = "Element Summary:";
      // 
      // InterchangeSummaryForm
      // 
      this.AutoHidePortion = 0.35D;
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
      this.ClientSize = new System.Drawing.Size(386, 358);
      this.Controls.Add(this._SummaryFlowLayoutPanel);
      this.DockAreas = ((WeifenLuo.WinFormsUI.Docking.DockAreas)(((((WeifenLuo.WinFormsUI.Docking.DockAreas.Float | WeifenLuo.WinFormsUI.Docking.DockAreas.DockLeft)
            | WeifenLuo.WinFormsUI.Docking.DockAreas.DockRight)
            | WeifenLuo.WinFormsUI.Docking.DockAreas.DockTop)
            | WeifenLuo.WinFormsUI.Docking.DockAreas.DockBottom)));
      this.Icon = global::VELVATEC.Roadsoft.Interchange.Properties.Resources.text_list_bullets_icon;
      this.Name = "InterchangeSummaryForm";
      this.ShowHint = WeifenLuo.WinFormsUI.Docking.DockState.DockTop;
      this.Text = "Summaries";
      this.Load += new System.EventHandler(this.InterchangeSummaryForm_Load);
      this._SummaryFlowLayoutPanel.ResumeLayout(false);
      this._SummaryFlowLayoutPanel.PerformLayout();
      this._IntchgSummerTableLayoutPanel.ResumeLayout(false);
      this._IntchgSummerTableLayoutPanel.PerformLayout();
      this._ElmntSummaryTableLayoutPanel.ResumeLayout(false);
      this._ElmntSummaryTableLayoutPanel.PerformLayout();
      this.ResumeLayout(false);
      this.PerformLayout();

    }

    private System.Windows.Forms.FlowLayoutPanel _SummaryFlowLayoutPanel;
    private System.Windows.Forms.TableLayoutPanel _IntchgSummerTableLayoutPanel;
    private System.Windows.Forms.Label label5;
    private System.Windows.Forms.Label _InterchangeSummaryLabel;
    private System.Windows.Forms.TableLayoutPanel _ElmntSummaryTableLayoutPanel;
    private System.Windows.Forms.Label _ElementSummaryLabel;
    private System.Windows.Forms.Label label4;
  }
}
