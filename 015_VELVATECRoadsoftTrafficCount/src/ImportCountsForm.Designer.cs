namespace VELVATEC.Roadsoft.TrafficCount
{
  partial class ImportCountsForm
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
      this.components = new System.ComponentModel.Container();
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ImportCountsForm));
      this._TableLayoutPanelMain = new System.Windows.Forms.TableLayoutPanel();
      this._CheckBoxADT = new System.Windows.Forms.CheckBox();
      this._LabelImportFile = new System.Windows.Forms.Label();
      this._PathComboBox = new System.Windows.Forms.ComboBox();
      this._BrowseFolderButton = new System.Windows.Forms.Button();
      this._CheckBoxHeader = new System.Windows.Forms.CheckBox();
      this._ImportButton = new System.Windows.Forms.Button();
      this._CancelButton = new System.Windows.Forms.Button();
      this._ToolTip = new System.Windows.Forms.ToolTip(this.components);
      this._TableLayoutPanelMain.SuspendLayout();
      this.SuspendLayout();
      // 
      // _TableLayoutPanelMain
      // 
      this._TableLayoutPanelMain.AutoSize = true;
      this._TableLayoutPanelMain.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
      this._TableLayoutPanelMain.ColumnCount = 4;
      this._TableLayoutPanelMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 73.50272F));
      this._TableLayoutPanelMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 13.24864F));
      this._TableLayoutPanelMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 13.24864F));
      this._TableLayoutPanelMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
      this._TableLayoutPanelMain.Controls.Add(this._CheckBoxADT, 0, 3);
      this._TableLayoutPanelMain.Controls.Add(this._LabelImportFile, 0, 0);
      this._TableLayoutPanelMain.Controls.Add(this._PathComboBox, 0, 1);
      this._TableLayoutPanelMain.Controls.Add(this._BrowseFolderButton, 2, 1);
      this._TableLayoutPanelMain.Controls.Add(this._CheckBoxHeader, 0, 2);
      this._TableLayoutPanelMain.Controls.Add(this._ImportButton, 1, 3);
      this._TableLayoutPanelMain.Controls.Add(this._CancelButton, 2, 3);
      this._TableLayoutPanelMain.Dock = System.Windows.Forms.DockStyle.Fill;
      this._TableLayoutPanelMain.Location = new System.Drawing.Point(0, 0);
      this._TableLayoutPanelMain.Name = "_TableLayoutPanelMain";
      this._TableLayoutPanelMain.RowCount = 4;
      this._TableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
      this._TableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
      this._TableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
      this._TableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 33F));
      this._TableLayoutPanelMain.Size = new System.Drawing.Size(552, 99);
      this._TableLayoutPanelMain.TabIndex = 2;
      // 
      // _CheckBoxADT
      // 
      this._CheckBoxADT.AutoSize = true;
      this._CheckBoxADT.Location = new System.Drawing.Point(3, 69);
      this._CheckBoxADT.Name = "_CheckBoxADT";
      this._CheckBoxADT.Size = new System.Drawing.Size(75, 17);
      this._CheckBoxADT.TabIndex = 9;
      this._CheckBoxADT.Text = "Add ADTs";
      this._CheckBoxADT.UseVisualStyleBackColor = true;
      // 
      // _LabelImportFile
      // 
      this._LabelImportFile.AutoSize = true;
      this._TableLayoutPanelMain.SetColumnSpan(this._LabelImportFile, 3);
      this._LabelImportFile.Location = new System.Drawing.Point(3, 3);
      this._LabelImportFile.Margin = new System.Windows.Forms.Padding(3, 3, 3, 1);
      this._LabelImportFile.Name = "_LabelImportFile";
      this._LabelImportFile.Size = new System.Drawing.Size(74, 13);
      this._LabelImportFile.TabIndex = 0;
      this._LabelImportFile.Text = "File To Import:";
      // 
      // _PathComboBox
      // 
      this._PathComboBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
      this._TableLayoutPanelMain.SetColumnSpan(this._PathComboBox, 2);
      this._PathComboBox.FormattingEnabled = true;
      this._PathComboBox.Location = new System.Drawing.Point(3, 20);
      this._PathComboBox.Name = "_PathComboBox";
      this._PathComboBox.Size = new System.Drawing.Size(472, 21);
      this._PathComboBox.TabIndex = 1;
      this._ToolTip.SetToolTip(this._PathComboBox, "List of recent traffic count import files");
      // 
      // _BrowseFolderButton
      // 
      this._BrowseFolderButton.AutoSize = true;
      this._BrowseFolderButton.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
      this._BrowseFolderButton.Location = new System.Drawing.Point(481, 20);
      this._BrowseFolderButton.Name = "_BrowseFolderButton";
      this._BrowseFolderButton.Size = new System.Drawing.Size(22, 22);
      this._BrowseFolderButton.TabIndex = 8;
      this._ToolTip.SetToolTip(this._BrowseFolderButton, "Browse for import file");
      this._BrowseFolderButton.UseVisualStyleBackColor = true;
      this._BrowseFolderButton.Click += new System.EventHandler(this._BrowseFolderButton_Click);
      // 
      // _CheckBoxHeader
      // 
      this._CheckBoxHeader.AutoSize = true;
      this._CheckBoxHeader.Location = new System.Drawing.Point(3, 48);
      this._CheckBoxHeader.Name = "_CheckBoxHeader";
      this._CheckBoxHeader.Size = new System.Drawing.Size(158, 15);
      this._CheckBoxHeader.TabIndex = 2;
      this._CheckBoxHeader.Text = "First row of file has a header";
      this._CheckBoxHeader.UseVisualStyleBackColor = true;
      // 
      // _ImportButton
      // 
      this._ImportButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
      this._ImportButton.AutoSize = true;
      this._ImportButton.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
      this._ImportButton.Location = new System.Drawing.Point(411, 71);
      this._ImportButton.Name = "_ImportButton";
      this._ImportButton.Padding = new System.Windows.Forms.Padding(1);
      this._ImportButton.Size = new System.Drawing.Size(64, 25);
      this._ImportButton.TabIndex = 3;
      this._ImportButton.Text = "Import";
      this._ImportButton.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
      this._ImportButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
      this._ToolTip.SetToolTip(this._ImportButton, "Import selected file");
      this._ImportButton.UseVisualStyleBackColor = true;
      this._ImportButton.Click += new System.EventHandler(this._ImportButton_Click);
      // 
      // _CancelButton
      // 
      this._CancelButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
      this._CancelButton.AutoSize = true;
      this._CancelButton.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
      this._CancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      this._CancelButton.Location = new System.Drawing.Point(481, 71);
      this._CancelButton.Name = "_CancelButton";
      this._CancelButton.Padding = new System.Windows.Forms.Padding(1);
      this._CancelButton.Size = new System.Drawing.Size(67, 25);
      this._CancelButton.TabIndex = 4;
      this._CancelButton.Text = "&Cancel";
      this._CancelButton.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
      this._CancelButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
      this._CancelButton.UseVisualStyleBackColor = true;
      this._CancelButton.Click += new System.EventHandler(this._CancelButton_Click);
      // 
      // ImportCountsForm
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.ClientSize = new System.Drawing.Size(552, 99);
      this.Controls.Add(this._TableLayoutPanelMain);
      this.Icon = Properties.Resources.ImportToDatabase_32x32_icon;
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.Name = "ImportCountsForm";
      this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
      this.Text = "Import Traffic Counts";
      this.Load += new System.EventHandler(this.ImportCountsForm_Load);
      this._TableLayoutPanelMain.ResumeLayout(false);
      this._TableLayoutPanelMain.PerformLayout();
      this.ResumeLayout(false);
      this.PerformLayout();

    }
    #endregion

    private System.Windows.Forms.TableLayoutPanel _TableLayoutPanelMain;
    private System.Windows.Forms.Label _LabelImportFile;
    private System.Windows.Forms.ComboBox _PathComboBox;
    private System.Windows.Forms.Button _CancelButton;
    private System.Windows.Forms.Button _ImportButton;
    private System.Windows.Forms.Button _BrowseFolderButton;
    private System.Windows.Forms.ToolTip _ToolTip;
    private System.Windows.Forms.CheckBox _CheckBoxHeader;
    private System.Windows.Forms.CheckBox _CheckBoxADT;

  }
}
