namespace VELVATEC.Roadsoft.Road.Forms
{
    partial class ChartDisplay
    {
        private System.ComponentModel.IContainer components = null;

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this._TableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this._CollapseButton = new System.Windows.Forms.Button();
            this._MoveDownButton = new System.Windows.Forms.Button();
            this._MoveUpButton = new System.Windows.Forms.Button();
            this._DragNameButton = new System.Windows.Forms.Button();
            this._TableLayoutPanel.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // _TableLayoutPanel
            // 
            this._TableLayoutPanel.AutoSize = true;
            this._TableLayoutPanel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._TableLayoutPanel.BackColor = System.Drawing.SystemColors.Control;
            this._TableLayoutPanel.ColumnCount = 1;
            this._TableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this._TableLayoutPanel.Controls.Add(this.tableLayoutPanel1, 0, 0);
            this._TableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this._TableLayoutPanel.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._TableLayoutPanel.Location = new System.Drawing.Point(0, 0);
            this._TableLayoutPanel.Name = "_TableLayoutPanel";
            this._TableLayoutPanel.RowCount = 2;
            this._TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this._TableLayoutPanel.Size = new System.Drawing.Size(350, 267);
            this._TableLayoutPanel.TabIndex = 0;
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.AutoSize = true;
            this.tableLayoutPanel1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.tableLayoutPanel1.ColumnCount = 3;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel1.Controls.Add(this._CollapseButton, 2, 0);
            this.tableLayoutPanel1.Controls.Add(this._MoveDownButton, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this._MoveUpButton, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this._DragNameButton, 1, 0);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(3, 3);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 2;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(344, 34);
            this.tableLayoutPanel1.TabIndex = 4;
            // 
            // _CollapseButton
            // 
            this._CollapseButton.Dock = System.Windows.Forms.DockStyle.Fill;
            this._CollapseButton.Location = new System.Drawing.Point(309, 0);
            this._CollapseButton.Margin = new System.Windows.Forms.Padding(0);
            this._CollapseButton.Name = "_CollapseButton";
            this.tableLayoutPanel1.SetRowSpan(this._CollapseButton, 2);
            this._CollapseButton.Size = new System.Drawing.Size(35, 34);
            this._CollapseButton.TabIndex = 0;
            this._CollapseButton.UseVisualStyleBackColor = true;
            this._CollapseButton.MouseClick += new System.Windows.Forms.MouseEventHandler(this.CollapseButton_MouseClick);
            // 
            // _MoveDownButton
            // 
            this._MoveDownButton.Location = new System.Drawing.Point(0, 17);
            this._MoveDownButton.Margin = new System.Windows.Forms.Padding(0);
            this._MoveDownButton.Name = "_MoveDownButton";
            this._MoveDownButton.Size = new System.Drawing.Size(35, 17);
            this._MoveDownButton.TabIndex = 2;
            this._MoveDownButton.UseVisualStyleBackColor = true;
            this._MoveDownButton.Visible = false;
            // 
            // _MoveUpButton
            // 
            this._MoveUpButton.Location = new System.Drawing.Point(0, 0);
            this._MoveUpButton.Margin = new System.Windows.Forms.Padding(0);
            this._MoveUpButton.Name = "_MoveUpButton";
            this._MoveUpButton.Size = new System.Drawing.Size(35, 17);
            this._MoveUpButton.TabIndex = 1;
            this._MoveUpButton.UseVisualStyleBackColor = true;
            this._MoveUpButton.Visible = false;
            // 
            // _DragNameButton
            // 
            this._DragNameButton.AutoSize = true;
            this._DragNameButton.Dock = System.Windows.Forms.DockStyle.Fill;
            this._DragNameButton.Location = new System.Drawing.Point(35, 0);
            this._DragNameButton.Margin = new System.Windows.Forms.Padding(0);
            this._DragNameButton.Name = "_DragNameButton";
            this.tableLayoutPanel1.SetRowSpan(this._DragNameButton, 2);
            this._DragNameButton.Size = new System.Drawing.Size(274, 34);
            this._DragNameButton.TabIndex = 3;
            this._DragNameButton.UseVisualStyleBackColor = true;
            this._DragNameButton.MouseDown += new System.Windows.Forms.MouseEventHandler(this.DragNameButton_Click);
            // 
            // ChartDisplay
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.AutoSize = true;
            this.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.Controls.Add(this._TableLayoutPanel);
            this.Name = "ChartDisplay";
            this.Size = new System.Drawing.Size(350, 267);
            this._TableLayoutPanel.ResumeLayout(false);
            this._TableLayoutPanel.PerformLayout();
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.TableLayoutPanel _TableLayoutPanel;
        private System.Windows.Forms.Button _CollapseButton;
        private System.Windows.Forms.Button _MoveUpButton;
        private System.Windows.Forms.Button _MoveDownButton;
        private System.Windows.Forms.Button _DragNameButton;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
    }
}
