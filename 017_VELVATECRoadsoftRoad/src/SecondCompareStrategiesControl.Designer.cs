namespace VELVATEC.Roadsoft.Road
{
    partial class SecondCompareStrategiesControl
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
            this._ButtonFlowLayoutPanel = new System.Windows.Forms.FlowLayoutPanel();
            this._NameButton = new System.Windows.Forms.Button();
            this._IconButton = new System.Windows.Forms.Button();
            this._TableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this._ButtonFlowLayoutPanel.SuspendLayout();
            this._TableLayoutPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // _ButtonFlowLayoutPanel
            // 
            this._ButtonFlowLayoutPanel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._ButtonFlowLayoutPanel.Controls.Add(this._NameButton);
            this._ButtonFlowLayoutPanel.Controls.Add(this._IconButton);
            this._ButtonFlowLayoutPanel.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
            this._ButtonFlowLayoutPanel.Location = new System.Drawing.Point(0, 0);
            this._ButtonFlowLayoutPanel.Margin = new System.Windows.Forms.Padding(0);
            this._ButtonFlowLayoutPanel.Name = "_ButtonFlowLayoutPanel";
            this._ButtonFlowLayoutPanel.Size = new System.Drawing.Size(315, 34);
            this._ButtonFlowLayoutPanel.TabIndex = 0;
            // 
            // _NameButton
            // 
            this._NameButton.Location = new System.Drawing.Point(0, 0);
            this._NameButton.Margin = new System.Windows.Forms.Padding(0);
            this._NameButton.Name = "_NameButton";
            this._NameButton.Size = new System.Drawing.Size(281, 34);
            this._NameButton.TabIndex = 0;
            this._NameButton.Text = "_NameButton";
            this._NameButton.UseVisualStyleBackColor = true;
            // 
            // _IconButton
            // 
            this._IconButton.Location = new System.Drawing.Point(281, 0);
            this._IconButton.Margin = new System.Windows.Forms.Padding(0);
            this._IconButton.Name = "_IconButton";
            this._IconButton.Size = new System.Drawing.Size(34, 34);
            this._IconButton.TabIndex = 1;
            this._IconButton.UseVisualStyleBackColor = true;
            // 
            // _TableLayoutPanel
            // 
            this._TableLayoutPanel.AutoSize = true;
            this._TableLayoutPanel.BackColor = System.Drawing.SystemColors.Control;
            this._TableLayoutPanel.ColumnCount = 1;
            this._TableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this._TableLayoutPanel.Controls.Add(this._ButtonFlowLayoutPanel, 0, 0);
            this._TableLayoutPanel.Location = new System.Drawing.Point(0, 0);
            this._TableLayoutPanel.Name = "_TableLayoutPanel";
            this._TableLayoutPanel.RowCount = 2;
            this._TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._TableLayoutPanel.Size = new System.Drawing.Size(315, 34);
            this._TableLayoutPanel.TabIndex = 2;
            // 
            // SecondCompareStrategiesControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.Controls.Add(this._TableLayoutPanel);
            this.Name = "FirstStrategyDisplay";
            this.Size = new System.Drawing.Size(315, 34);
            this._ButtonFlowLayoutPanel.ResumeLayout(false);
            this._TableLayoutPanel.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.FlowLayoutPanel _ButtonFlowLayoutPanel;
        private System.Windows.Forms.Button _NameButton;
        private System.Windows.Forms.Button _IconButton;
        private System.Windows.Forms.TableLayoutPanel _TableLayoutPanel;
    }
}
