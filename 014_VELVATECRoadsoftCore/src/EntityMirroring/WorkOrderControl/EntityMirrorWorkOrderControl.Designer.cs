namespace VELVATEC.Roadsoft.Core.EntityMirroring.WorkOrderControl
{
  partial class EntityMirrorWorkOrderControl<TShape, TWorkOrder>
  {
    private System.ComponentModel.IContainer components = null;
    private System.Windows.Forms.TableLayoutPanel _MainPanel;
    private System.Windows.Forms.Button _FilterButton;
    private System.Windows.Forms.FlowLayoutPanel _FlexGridPanel;
    private C1.Win.C1FlexGrid.C1FlexGrid _C1FlexGrid1;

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
      this._MainPanel = new System.Windows.Forms.TableLayoutPanel();
      this._FilterButton = new System.Windows.Forms.Button();
      this._FlexGridPanel = new System.Windows.Forms.FlowLayoutPanel();
      this._C1FlexGrid1 = new C1.Win.C1FlexGrid.C1FlexGrid();
      this._MainPanel.SuspendLayout();
      this._FlexGridPanel.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this._C1FlexGrid1)).BeginInit();
      this.SuspendLayout();
      // 
      // _MainPanel
      // 
      this._MainPanel.ColumnCount = 2;
      this._MainPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 27.03818F));
      this._MainPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 72.96181F));
      this._MainPanel.Controls.Add(this._FilterButton, 0, 0);
      this._MainPanel.Controls.Add(this._FlexGridPanel, 1, 0);
      this._MainPanel.Dock = System.Windows.Forms.DockStyle.Fill;
      this._MainPanel.Location = new System.Drawing.Point(0, 0);
      this._MainPanel.Name = "_MainPanel";
      this._MainPanel.RowCount = 2;
      this._MainPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 10.64892F));
      this._MainPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 89.35108F));
      this._MainPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
      this._MainPanel.Size = new System.Drawing.Size(969, 601);
      this._MainPanel.TabIndex = 0;
      // 
      // _FilterButton
      // 
      this._FilterButton.AutoSize = true;
      this._FilterButton.Location = new System.Drawing.Point(3, 3);
      this._FilterButton.Name = "_FilterButton";
      this._FilterButton.Size = new System.Drawing.Size(88, 23);
      this._FilterButton.TabIndex = 0;
      this._FilterButton.Text = "Filter List By Shape";
      this._FilterButton.UseVisualStyleBackColor = true;
      // 
      // _FlexGridPanel
      // 
      this._FlexGridPanel.Controls.Add(this._C1FlexGrid1);
      this._FlexGridPanel.Dock = System.Windows.Forms.DockStyle.Fill;
      this._FlexGridPanel.Location = new System.Drawing.Point(264, 3);
      this._FlexGridPanel.Name = "_FlexGridPanel";
      this._MainPanel.SetRowSpan(this._FlexGridPanel, 2);
      this._FlexGridPanel.Size = new System.Drawing.Size(702, 595);
      this._FlexGridPanel.TabIndex = 2;
      // 
      // _C1FlexGrid1
      // 
      this._C1FlexGrid1.ColumnInfo = "10,1,0,0,0,95,Columns:";
      this._C1FlexGrid1.Location = new System.Drawing.Point(3, 3);
      this._C1FlexGrid1.Name = "_C1FlexGrid1";
      this._C1FlexGrid1.Rows.DefaultSize = 19;
      this._C1FlexGrid1.Size = new System.Drawing.Size(690, 568);
      this._C1FlexGrid1.TabIndex = 0;
      // 
      // EntityMirrorWorkOrderControl
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.ClientSize = new System.Drawing.Size(969, 601);
      this.Controls.Add(this._MainPanel);
      this.Name = "EntityMirrorWorkOrderControl";
      this.Text = "EntityMirrorWorkOrderControl";
      this._MainPanel.ResumeLayout(false);
      this._MainPanel.PerformLayout();
      this._FlexGridPanel.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this._C1FlexGrid1)).EndInit();
      this.ResumeLayout(false);
    }
  }
}
