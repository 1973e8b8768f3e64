namespace VELVATEC.Roadsoft.TrafficCount
{
    partial class AWDTForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AWDTForm));
            this._AveragesLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this._ButtonLayoutPanel = new System.Windows.Forms.FlowLayoutPanel();
            this._Add = new System.Windows.Forms.Button();
            this._Edit = new System.Windows.Forms.Button();
            this._Delete = new System.Windows.Forms.Button();
            this._AWDTGridView = new System.Windows.Forms.DataGridView();
            this.checkColumn = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this._AveragesLayoutPanel.SuspendLayout();
            this._ButtonLayoutPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._AWDTGridView)).BeginInit();
            this.SuspendLayout();
            // 
            // _AveragesLayoutPanel
            // 
            this._AveragesLayoutPanel.AutoSize = true;
            this._AveragesLayoutPanel.ColumnCount = 1;
            this._AveragesLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this._AveragesLayoutPanel.Controls.Add(this._ButtonLayoutPanel, 0, 1);
            this._AveragesLayoutPanel.Controls.Add(this._AWDTGridView, 0, 0);
            this._AveragesLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this._AveragesLayoutPanel.Location = new System.Drawing.Point(0, 0);
            this._AveragesLayoutPanel.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this._AveragesLayoutPanel.Name = "_AveragesLayoutPanel";
            this._AveragesLayoutPanel.RowCount = 2;
            this._AveragesLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this._AveragesLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 52F));
            this._AveragesLayoutPanel.Size = new System.Drawing.Size(394, 488);
            this._AveragesLayoutPanel.TabIndex = 0;
            // 
            // _ButtonLayoutPanel
            // 
            this._ButtonLayoutPanel.Controls.Add(this._Add);
            this._ButtonLayoutPanel.Controls.Add(this._Edit);
            this._ButtonLayoutPanel.Controls.Add(this._Delete);
            this._ButtonLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this._ButtonLayoutPanel.FlowDirection = System.Windows.Forms.FlowDirection.RightToLeft;
            this._ButtonLayoutPanel.Location = new System.Drawing.Point(3, 440);
            this._ButtonLayoutPanel.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this._ButtonLayoutPanel.Name = "_ButtonLayoutPanel";
            this._ButtonLayoutPanel.Size = new System.Drawing.Size(388, 44);
            this._ButtonLayoutPanel.TabIndex = 0;
            // 
            // _Add
            // 
            this._Add.AutoSize = true;
            this._Add.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._Add.Location = new System.Drawing.Point(321, 4);
            this._Add.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this._Add.Name = "_Add";
            this._Add.Padding = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this._Add.Size = new System.Drawing.Size(64, 35);
            this._Add.TabIndex = 0;
            this._Add.Text = "Add";
            this._Add.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.toolTip1.SetToolTip(this._Add, "Add an AWDT for a new year.");
            this._Add.UseVisualStyleBackColor = true;
            this._Add.Click += new System.EventHandler(this._Add_Click);
            // 
            // _Edit
            // 
            this._Edit.AutoSize = true;
            this._Edit.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._Edit.Location = new System.Drawing.Point(253, 4);
            this._Edit.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this._Edit.Name = "_Edit";
            this._Edit.Padding = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this._Edit.Size = new System.Drawing.Size(62, 35);
            this._Edit.TabIndex = 1;
            this._Edit.Text = "Edit";
            this._Edit.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.toolTip1.SetToolTip(this._Edit, "Edit Currently Selected AWDT");
            this._Edit.UseVisualStyleBackColor = true;
            this._Edit.Click += new System.EventHandler(this._Edit_Click);
            // 
            // _Delete
            // 
            this._Delete.AutoSize = true;
            this._Delete.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._Delete.Location = new System.Drawing.Point(169, 4);
            this._Delete.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this._Delete.Name = "_Delete";
            this._Delete.Padding = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this._Delete.Size = new System.Drawing.Size(78, 35);
            this._Delete.TabIndex = 2;
            this._Delete.Text = "Delete";
            this._Delete.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.toolTip1.SetToolTip(this._Delete, "Delete all of the checked AWDTs.");
            this._Delete.UseVisualStyleBackColor = true;
            this._Delete.Click += new System.EventHandler(this._Delete_Click);
            // 
            // _AWDTGridView
            // 
            this._AWDTGridView.AllowUserToAddRows = false;
            this._AWDTGridView.AllowUserToDeleteRows = false;
            this._AWDTGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this._AWDTGridView.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.checkColumn});
            this._AWDTGridView.Dock = System.Windows.Forms.DockStyle.Fill;
            this._AWDTGridView.EditMode = System.Windows.Forms.DataGridViewEditMode.EditProgrammatically;
            this._AWDTGridView.Location = new System.Drawing.Point(3, 4);
            this._AWDTGridView.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this._AWDTGridView.Name = "_AWDTGridView";
            this._AWDTGridView.RowHeadersVisible = false;
            this._AWDTGridView.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this._AWDTGridView.Size = new System.Drawing.Size(388, 428);
            this._AWDTGridView.TabIndex = 1;
            this._AWDTGridView.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this._AWDTGridView_CellClick);
            // 
            // checkColumn
            // 
            this.checkColumn.HeaderText = "";
            this.checkColumn.Name = "checkColumn";
            this.checkColumn.TrueValue = "TRUE";
            this.checkColumn.Width = 20;
            // 
            // AWDTForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 17F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(394, 488);
            this.CloseButton = false;
            this.CloseButtonVisible = false;
            this.Controls.Add(this._AveragesLayoutPanel);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AWDTForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "AWDT";
            this.Load += new System.EventHandler(this.AveragesForm_Load);
            this._AveragesLayoutPanel.ResumeLayout(false);
            this._ButtonLayoutPanel.ResumeLayout(false);
            this._ButtonLayoutPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._AWDTGridView)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.TableLayoutPanel _AveragesLayoutPanel;
        private System.Windows.Forms.FlowLayoutPanel _ButtonLayoutPanel;
        private System.Windows.Forms.Button _Add;
        private System.Windows.Forms.Button _Edit;
        private System.Windows.Forms.Button _Delete;
        private System.Windows.Forms.DataGridView _AWDTGridView;
        private System.Windows.Forms.DataGridViewCheckBoxColumn checkColumn;
        private System.Windows.Forms.ToolTip toolTip1;
    }
}
