namespace VELVATEC.Roadsoft.Core.Filter {
  partial class CriteriaEditForm {

    /// <summary>
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.IContainer components = null;

    #region Windows Form Designer generated code

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
    protected override void Dispose(bool disposing) {
      if (disposing && (components != null)) {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

	/// <summary>
	/// Required method for Designer support - do not modify
	/// the contents of this method with the code editor.
	/// </summary>
	private void InitializeComponent() {
this._TableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
this._ValuesGrid = new System.Windows.Forms.DataGridView();
this._DividerPanel = new System.Windows.Forms.Panel();
this._OKButton = new System.Windows.Forms.Button();
this._CancelButton = new System.Windows.Forms.Button();
this._LabelCaption = new System.Windows.Forms.Label();
this.dataGridViewTextBoxColumn1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
this._Include = new System.Windows.Forms.DataGridViewCheckBoxColumn();
this._Value = new System.Windows.Forms.DataGridViewTextBoxColumn();
this._TableLayoutPanel.SuspendLayout();
((System.ComponentModel.ISupportInitialize)(this._ValuesGrid)).BeginInit();
this.SuspendLayout();
// 
// _TableLayoutPanel
// 
this._TableLayoutPanel.ColumnCount = 2;
this._TableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
this._TableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
this._TableLayoutPanel.Controls.Add(this._ValuesGrid, 0, 1);
this._TableLayoutPanel.Controls.Add(this._DividerPanel, 0, 2);
this._TableLayoutPanel.Controls.Add(this._OKButton, 0, 3);
this._TableLayoutPanel.Controls.Add(this._CancelButton, 1, 3);
this._TableLayoutPanel.Controls.Add(this._LabelCaption, 0, 0);
this._TableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
this._TableLayoutPanel.Location = new System.Drawing.Point(0, 0);
this._TableLayoutPanel.Name = "_TableLayoutPanel";
this._TableLayoutPanel.RowCount = 4;
this._TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
this._TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 25F));
this._TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
this._TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
this._TableLayoutPanel.Size = new System.Drawing.Size(384, 272);
this._TableLayoutPanel.TabIndex = 0;
// 
// _ValuesGrid
// 
this._ValuesGrid.AllowUserToAddRows = false;
this._ValuesGrid.AllowUserToDeleteRows = false;
this._ValuesGrid.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.DisplayedCells;
this._ValuesGrid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
this._ValuesGrid.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
this._Include,
this._Value});
this._TableLayoutPanel.SetColumnSpan(this._ValuesGrid, 2);
this._ValuesGrid.Dock = System.Windows.Forms.DockStyle.Fill;
this._ValuesGrid.EditMode = System.Windows.Forms.DataGridViewEditMode.EditProgrammatically;
this._ValuesGrid.Location = new System.Drawing.Point(3, 19);
this._ValuesGrid.Name = "_ValuesGrid";
this._ValuesGrid.RowHeadersVisible = false;
this._ValuesGrid.Size = new System.Drawing.Size(378, 207);
this._ValuesGrid.TabIndex = 1;
this._ValuesGrid.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this._ValuesGrid_CellClick);
// 
// _DividerPanel
// 
this._DividerPanel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
this._DividerPanel.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
this._TableLayoutPanel.SetColumnSpan(this._DividerPanel, 2);
this._DividerPanel.Location = new System.Drawing.Point(3, 232);
this._DividerPanel.Name = "_DividerPanel";
this._DividerPanel.Size = new System.Drawing.Size(378, 4);
this._DividerPanel.TabIndex = 2;
// 
// _OKButton
// 
this._OKButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
this._OKButton.AutoSize = true;
this._OKButton.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
this._OKButton.Location = new System.Drawing.Point(235, 242);
this._OKButton.MinimumSize = new System.Drawing.Size(70, 27);
this._OKButton.Name = "_OKButton";
this._OKButton.Padding = new System.Windows.Forms.Padding(2);
this._OKButton.Size = new System.Drawing.Size(70, 27);
this._OKButton.TabIndex = 3;
this._OKButton.Text = "OK";
this._OKButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
this._OKButton.UseVisualStyleBackColor = true;
this._OKButton.Click += new System.EventHandler(this._OKButton_Click);
// 
// _CancelButton
// 
this._CancelButton.AutoSize = true;
this._CancelButton.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
this._CancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
this._CancelButton.Location = new System.Drawing.Point(311, 242);
this._CancelButton.Name = "_CancelButton";
this._CancelButton.Padding = new System.Windows.Forms.Padding(2);
this._CancelButton.Size = new System.Drawing.Size(70, 27);
this._CancelButton.TabIndex = 4;
this._CancelButton.Text = "Cancel";
this._CancelButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
this._CancelButton.UseVisualStyleBackColor = true;
// 
// _LabelCaption
// 
this._LabelCaption.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
this._LabelCaption.AutoSize = true;
this._TableLayoutPanel.SetColumnSpan(this._LabelCaption, 2);
this._LabelCaption.Location = new System.Drawing.Point(3, 3);
this._LabelCaption.Margin = new System.Windows.Forms.Padding(3, 3, 3, 0);
this._LabelCaption.Name = "_LabelCaption";
this._LabelCaption.Size = new System.Drawing.Size(378, 13);
this._LabelCaption.TabIndex = 5;
this._LabelCaption.Text = "Uncheck value(s) to remove from criteria:";
// 
// dataGridViewTextBoxColumn1
// 
this.dataGridViewTextBoxColumn1.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
this.dataGridViewTextBoxColumn1.HeaderText = "Value";
this.dataGridViewTextBoxColumn1.Name = "dataGridViewTextBoxColumn1";
this.dataGridViewTextBoxColumn1.ReadOnly = true;
// 
// _Include
// 
this._Include.DataPropertyName = "Include";
this._Include.HeaderText = "Include";
this._Include.Name = "_Include";
this._Include.Width = 48;
// 
// _Value
// 
this._Value.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
this._Value.DataPropertyName = "Value";
this._Value.HeaderText = "Value";
this._Value.Name = "_Value";
this._Value.ReadOnly = true;
// 
// CriteriaEditForm
// 
this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
this.CancelButton = this._CancelButton;
this.ClientSize = new System.Drawing.Size(384, 272);
this.Controls.Add(this._TableLayoutPanel);
this.Icon = global::VELVATEC.Roadsoft.Core.Properties.Resources.dataedit_icon;
this.MaximizeBox = false;
this.MinimizeBox = false;
this.Name = "CriteriaEditForm";
this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
this.Text = "Edit Filter Criteria Values";
this.Load += new System.EventHandler(this.Form_Load);
this._TableLayoutPanel.ResumeLayout(false);
this._TableLayoutPanel.PerformLayout();
((System.ComponentModel.ISupportInitialize)(this._ValuesGrid)).EndInit();
this.ResumeLayout(false);

}
#endregion

	  private System.Windows.Forms.TableLayoutPanel _TableLayoutPanel;
      private System.Windows.Forms.DataGridView _ValuesGrid;
      private System.Windows.Forms.Panel _DividerPanel;
      private System.Windows.Forms.Button _OKButton;
      private System.Windows.Forms.Button _CancelButton;
      private System.Windows.Forms.Label _LabelCaption;
      private System.Windows.Forms.DataGridViewCheckBoxColumn _Include;
      private System.Windows.Forms.DataGridViewTextBoxColumn _Value;
      private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn1;

  }
}
