namespace VELVATEC.Roadsoft.Core
{
  partial class FactorForm
  {
    /// <summary>
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.IContainer components = null;

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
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
      System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FactorForm));
      this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
      this._FactorDataGridView = new System.Windows.Forms.DataGridView();
      this._FactorNameLabel = new System.Windows.Forms.Label();
      this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
      this._Edit = new System.Windows.Forms.Button();
      this._Delete = new System.Windows.Forms.Button();
      this._Copy = new System.Windows.Forms.Button();
      this._Select = new System.Windows.Forms.Button();
      this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
      this._FactorNameComboBox = new System.Windows.Forms.ComboBox();
      this._FactorEditName = new System.Windows.Forms.TextBox();
      this.tableLayoutPanel1.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this._FactorDataGridView)).BeginInit();
      this.tableLayoutPanel2.SuspendLayout();
      this.flowLayoutPanel1.SuspendLayout();
      this.SuspendLayout();
      // 
      // tableLayoutPanel1
      // 
      this.tableLayoutPanel1.ColumnCount = 2;
      this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
      this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
      this.tableLayoutPanel1.Controls.Add(this._FactorDataGridView, 0, 1);
      this.tableLayoutPanel1.Controls.Add(this._FactorNameLabel, 0, 0);
      this.tableLayoutPanel1.Controls.Add(this.tableLayoutPanel2, 1, 2);
      this.tableLayoutPanel1.Controls.Add(this.flowLayoutPanel1, 1, 0);
      this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
      this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
      this.tableLayoutPanel1.Name = "tableLayoutPanel1";
      this.tableLayoutPanel1.RowCount = 3;
      this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
      this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
      this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
      this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
      this.tableLayoutPanel1.Size = new System.Drawing.Size(425, 383);
      this.tableLayoutPanel1.TabIndex = 11;
      // 
      // _FactorDataGridView
      // 
      this._FactorDataGridView.AllowUserToAddRows = false;
      this._FactorDataGridView.AllowUserToDeleteRows = false;
      this._FactorDataGridView.AllowUserToResizeColumns = false;
      this._FactorDataGridView.AllowUserToResizeRows = false;
      this._FactorDataGridView.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.AllCells;
      this._FactorDataGridView.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.DisplayedCells;
      dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
      dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
      dataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
      dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
      dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
      dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
      this._FactorDataGridView.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
      this._FactorDataGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
      this.tableLayoutPanel1.SetColumnSpan(this._FactorDataGridView, 2);
      this._FactorDataGridView.Dock = System.Windows.Forms.DockStyle.Fill;
      this._FactorDataGridView.EditMode = System.Windows.Forms.DataGridViewEditMode.EditOnEnter;
      this._FactorDataGridView.Location = new System.Drawing.Point(3, 34);
      this._FactorDataGridView.MultiSelect = false;
      this._FactorDataGridView.Name = "_FactorDataGridView";
      this._FactorDataGridView.ReadOnly = true;
      this._FactorDataGridView.RowHeadersVisible = false;
      this._FactorDataGridView.RowHeadersWidth = 35;
      this._FactorDataGridView.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.CellSelect;
      this._FactorDataGridView.Size = new System.Drawing.Size(419, 309);
      this._FactorDataGridView.TabIndex = 1;
      // 
      // _FactorNameLabel
      // 
      this._FactorNameLabel.Anchor = System.Windows.Forms.AnchorStyles.None;
      this._FactorNameLabel.Location = new System.Drawing.Point(3, 9);
      this._FactorNameLabel.Name = "_FactorNameLabel";
      this._FactorNameLabel.Size = new System.Drawing.Size(71, 13);
      this._FactorNameLabel.TabIndex = 9;
      this._FactorNameLabel.Text = "Factor Name:";
      // 
      // tableLayoutPanel2
      // 
      this.tableLayoutPanel2.Anchor = System.Windows.Forms.AnchorStyles.Right;
      this.tableLayoutPanel2.AutoSize = true;
      this.tableLayoutPanel2.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
      this.tableLayoutPanel2.ColumnCount = 4;
      this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
      this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
      this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
      this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 55F));
      this.tableLayoutPanel2.Controls.Add(this._Edit, 3, 0);
      this.tableLayoutPanel2.Controls.Add(this._Delete, 1, 0);
      this.tableLayoutPanel2.Controls.Add(this._Copy, 2, 0);
      this.tableLayoutPanel2.Controls.Add(this._Select, 0, 0);
      this.tableLayoutPanel2.Location = new System.Drawing.Point(89, 349);
      this.tableLayoutPanel2.Name = "tableLayoutPanel2";
      this.tableLayoutPanel2.RowCount = 1;
      this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle());
      this.tableLayoutPanel2.Size = new System.Drawing.Size(333, 31);
      this.tableLayoutPanel2.TabIndex = 10;
      // 
      // _Edit
      // 
      this._Edit.Location = new System.Drawing.Point(281, 3);
      this._Edit.Name = "_Edit";
      this._Edit.Size = new System.Drawing.Size(48, 25);
      this._Edit.TabIndex = 7;
      this._Edit.Text = "Edit";
      this._Edit.UseVisualStyleBackColor = true;
      this._Edit.Click += new System.EventHandler(this._Edit_Click);
      // 
      // _Delete
      // 
      this._Delete.Location = new System.Drawing.Point(84, 3);
      this._Delete.Name = "_Delete";
      this._Delete.Size = new System.Drawing.Size(75, 25);
      this._Delete.TabIndex = 5;
      this._Delete.Text = "Delete";
      this._Delete.UseVisualStyleBackColor = true;
      this._Delete.Click += new System.EventHandler(this._Delete_Click);
      // 
      // _Copy
      // 
      this._Copy.Location = new System.Drawing.Point(165, 3);
      this._Copy.Name = "_Copy";
      this._Copy.Size = new System.Drawing.Size(110, 25);
      this._Copy.TabIndex = 6;
      this._Copy.Text = "Copy Displayed Set";
      this._Copy.UseVisualStyleBackColor = true;
      this._Copy.Click += new System.EventHandler(this._Copy_Click);
      // 
      // _Select
      // 
      this._Select.Location = new System.Drawing.Point(3, 3);
      this._Select.Name = "_Select";
      this._Select.Size = new System.Drawing.Size(75, 25);
      this._Select.TabIndex = 4;
      this._Select.Text = "Select";
      this._Select.UseVisualStyleBackColor = true;
      this._Select.Click += new System.EventHandler(this._Select_Click);
      // 
      // flowLayoutPanel1
      // 
      this.flowLayoutPanel1.Controls.Add(this._FactorNameComboBox);
      this.flowLayoutPanel1.Controls.Add(this._FactorEditName);
      this.flowLayoutPanel1.Location = new System.Drawing.Point(80, 3);
      this.flowLayoutPanel1.Name = "flowLayoutPanel1";
      this.flowLayoutPanel1.Size = new System.Drawing.Size(339, 25);
      this.flowLayoutPanel1.TabIndex = 11;
      // 
      // _FactorNameComboBox
      // 
      this._FactorNameComboBox.Anchor = System.Windows.Forms.AnchorStyles.None;
      this._FactorNameComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this._FactorNameComboBox.FormattingEnabled = true;
      this._FactorNameComboBox.Location = new System.Drawing.Point(0, 0);
      this._FactorNameComboBox.Margin = new System.Windows.Forms.Padding(0);
      this._FactorNameComboBox.MaxDropDownItems = 10;
      this._FactorNameComboBox.Name = "_FactorNameComboBox";
      this._FactorNameComboBox.Size = new System.Drawing.Size(300, 21);
      this._FactorNameComboBox.TabIndex = 1;
      this._FactorNameComboBox.SelectedIndexChanged += new System.EventHandler(this._FactorNameComboBox_SelectedIndexChanged);
      // 
      // _FactorEditName
      // 
      this._FactorEditName.Anchor = System.Windows.Forms.AnchorStyles.Right;
      this._FactorEditName.Location = new System.Drawing.Point(0, 21);
      this._FactorEditName.Margin = new System.Windows.Forms.Padding(0);
      this._FactorEditName.Name = "_FactorEditName";
      this._FactorEditName.Size = new System.Drawing.Size(300, 20);
      this._FactorEditName.TabIndex = 3;
      this._FactorEditName.Visible = false;
      // 
      // FactorForm
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.ClientSize = new System.Drawing.Size(425, 383);
      this.Controls.Add(this.tableLayoutPanel1);
      this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
      this.Name = "FactorForm";
      this.Text = "Factor Setup for AADT Calculation";
      this.tableLayoutPanel1.ResumeLayout(false);
      this.tableLayoutPanel1.PerformLayout();
      ((System.ComponentModel.ISupportInitialize)(this._FactorDataGridView)).EndInit();
      this.tableLayoutPanel2.ResumeLayout(false);
      this.flowLayoutPanel1.ResumeLayout(false);
      this.flowLayoutPanel1.PerformLayout();
      this.ResumeLayout(false);

    }

    #endregion

    private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
    private System.Windows.Forms.DataGridView _FactorDataGridView;
    private System.Windows.Forms.Label _FactorNameLabel;
    private System.Windows.Forms.TableLayoutPanel tableLayoutPanel2;
    private System.Windows.Forms.Button _Edit;
    private System.Windows.Forms.Button _Delete;
    private System.Windows.Forms.Button _Copy;
    private System.Windows.Forms.Button _Select;
    private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
    private System.Windows.Forms.ComboBox _FactorNameComboBox;
    private System.Windows.Forms.TextBox _FactorEditName;

  }
}
