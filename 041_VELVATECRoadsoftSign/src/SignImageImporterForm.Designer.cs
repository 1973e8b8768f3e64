namespace VELVATEC.Roadsoft.Sign
{
    partial class SignImageImporterForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

        private System.Windows.Forms.TableLayoutPanel _ParentTableLayoutPanel;
        private DALRINOR.WinForms.Controls.FileDirectoryChooser __FDChooser;
        private System.Windows.Forms.TableLayoutPanel _ImportTableLayoutPanel;
        private System.Windows.Forms.CheckBox _PreserveExistingCheckBox;
        private System.Windows.Forms.ToolTip _ToolTips;
        private DALRINOR.WinForms.Controls.GradientMagicPanel _GradientPanel;
        private System.Windows.Forms.Label _InfoLabel;
        private System.Windows.Forms.SplitContainer _SplitContainer1;
        private System.Windows.Forms.TableLayoutPanel _ToImportTableLayoutPanel;
        private System.Windows.Forms.Label _ImportingLabel;
        private System.Windows.Forms.DataGridView _ToImportDataGridView;
        private System.Windows.Forms.Button _DoImportButton;
        private System.Windows.Forms.TableLayoutPanel _NotImportingTableLayoutPanel;
        private System.Windows.Forms.PictureBox _PreviewPictureBox;
        private System.Windows.Forms.Label _NotImportingLabel;
        private System.Windows.Forms.DataGridView _NotImportableDataGridView;
        private System.Windows.Forms.TextBox _PreviewTextBox;
        private System.Windows.Forms.Button _DownloadFromDB;

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SignImageImporterForm));
            this._ParentTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.__FDChooser = new DALRINOR.WinForms.Controls.FileDirectoryChooser();
            this._ImportTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this._PreserveExistingCheckBox = new System.Windows.Forms.CheckBox();
            this._SplitContainer1 = new System.Windows.Forms.SplitContainer();
            this._ToImportTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this._ImportingLabel = new System.Windows.Forms.Label();
            this._ToImportDataGridView = new System.Windows.Forms.DataGridView();
            this._DoImportButton = new System.Windows.Forms.Button();
            this._NotImportingTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this._PreviewPictureBox = new System.Windows.Forms.PictureBox();
            this._NotImportingLabel = new System.Windows.Forms.Label();
            this._NotImportableDataGridView = new System.Windows.Forms.DataGridView();
            this._PreviewTextBox = new System.Windows.Forms.TextBox();
            this._GradientPanel = new DALRINOR.WinForms.Controls.GradientMagicPanel();
            this._InfoLabel = new System.Windows.Forms.Label();
            this._DownloadFromDB = new System.Windows.Forms.Button();
            this._ToolTips = new System.Windows.Forms.ToolTip(this.components);
            this._ParentTableLayoutPanel.SuspendLayout();
            this._ImportTableLayoutPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._SplitContainer1)).BeginInit();
            this._SplitContainer1.Panel1.SuspendLayout();
            this._SplitContainer1.Panel2.SuspendLayout();
            this._SplitContainer1.SuspendLayout();
            this._ToImportTableLayoutPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._ToImportDataGridView)).BeginInit();
            this._NotImportingTableLayoutPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._PreviewPictureBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._NotImportableDataGridView)).BeginInit();
            this._GradientPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // _ParentTableLayoutPanel
            // 
            this._ParentTableLayoutPanel.AutoSize = true;
            this._ParentTableLayoutPanel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._ParentTableLayoutPanel.ColumnCount = 1;
            this._ParentTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this._ParentTableLayoutPanel.Controls.Add(this.__FDChooser, 0, 0);
            this._ParentTableLayoutPanel.Controls.Add(this._ImportTableLayoutPanel, 0, 3);
            this._ParentTableLayoutPanel.Controls.Add(this._GradientPanel, 0, 2);
            this._ParentTableLayoutPanel.Controls.Add(this._DownloadFromDB, 0, 1);
            this._ParentTableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this._ParentTableLayoutPanel.Location = new System.Drawing.Point(0, 0);
            this._ParentTableLayoutPanel.Name = "_ParentTableLayoutPanel";
            this._ParentTableLayoutPanel.RowCount = 4;
            this._ParentTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._ParentTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._ParentTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._ParentTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._ParentTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this._ParentTableLayoutPanel.Size = new System.Drawing.Size(932, 596);
            this._ParentTableLayoutPanel.TabIndex = 0;
            // 
            // __FDChooser
            // 
            this.__FDChooser.BrowseCaption = "Please locate your sign imagery folder:";
            this.__FDChooser.BrowseType = DALRINOR.WinForms.Controls.FileDirectoryChooser.BrowsingType.Directory;
            this.__FDChooser.Dock = System.Windows.Forms.DockStyle.Fill;
            this.__FDChooser.Font = new System.Drawing.Font("Segoe UI", 10F);
            this.__FDChooser.Label = "Sign Imagery Location:";
            this.__FDChooser.Location = new System.Drawing.Point(3, 3);
            this.__FDChooser.MinimumSize = new System.Drawing.Size(128, 30);
            this.__FDChooser.Name = "__FDChooser";
            this.__FDChooser.Size = new System.Drawing.Size(926, 30);
            this.__FDChooser.TabIndex = 0;
            this.__FDChooser.Visible = false;
            this.__FDChooser.PathChanged += new System.EventHandler(this.__FDChooser_PathChanged);
            // 
            // _ImportTableLayoutPanel
            // 
            this._ImportTableLayoutPanel.AutoSize = true;
            this._ImportTableLayoutPanel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._ImportTableLayoutPanel.ColumnCount = 1;
            this._ImportTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this._ImportTableLayoutPanel.Controls.Add(this._PreserveExistingCheckBox, 0, 0);
            this._ImportTableLayoutPanel.Controls.Add(this._SplitContainer1, 0, 1);
            this._ImportTableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this._ImportTableLayoutPanel.Location = new System.Drawing.Point(3, 170);
            this._ImportTableLayoutPanel.Name = "_ImportTableLayoutPanel";
            this._ImportTableLayoutPanel.RowCount = 2;
            this._ImportTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._ImportTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this._ImportTableLayoutPanel.Size = new System.Drawing.Size(926, 440);
            this._ImportTableLayoutPanel.TabIndex = 1;
            this._ImportTableLayoutPanel.Visible = false;
            // 
            // _PreserveExistingCheckBox
            // 
            this._PreserveExistingCheckBox.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this._PreserveExistingCheckBox.AutoSize = true;
            this._PreserveExistingCheckBox.Location = new System.Drawing.Point(3, 3);
            this._PreserveExistingCheckBox.Name = "_PreserveExistingCheckBox";
            this._PreserveExistingCheckBox.Size = new System.Drawing.Size(204, 17);
            this._PreserveExistingCheckBox.TabIndex = 0;
            this._PreserveExistingCheckBox.Text = "Preserve Existing Images in Database";
            this._ToolTips.SetToolTip(this._PreserveExistingCheckBox, "Checked: Any existing images in the datbase will not be deleted by the import. \r\nUnchecked: Existing images in the database will be overwritten by the images on disk.");
            this._PreserveExistingCheckBox.UseVisualStyleBackColor = true;
            this._PreserveExistingCheckBox.CheckedChanged += new System.EventHandler(this._PreserveExistingCheckBox_CheckedChanged);
            // 
            // _SplitContainer1
            // 
            this._SplitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this._SplitContainer1.Location = new System.Drawing.Point(3, 26);
            this._SplitContainer1.Name = "_SplitContainer1";
            // 
            // _SplitContainer1.Panel1
            // 
            this._SplitContainer1.Panel1.Controls.Add(this._ToImportTableLayoutPanel);
            // 
            // _SplitContainer1.Panel2
            // 
            this._SplitContainer1.Panel2.Controls.Add(this._NotImportingTableLayoutPanel);
            this._SplitContainer1.Size = new System.Drawing.Size(920, 411);
            this._SplitContainer1.SplitterDistance = 299;
            this._SplitContainer1.TabIndex = 9;
            // 
            // _ToImportTableLayoutPanel
            // 
            this._ToImportTableLayoutPanel.ColumnCount = 1;
            this._ToImportTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this._ToImportTableLayoutPanel.Controls.Add(this._ImportingLabel, 0, 0);
            this._ToImportTableLayoutPanel.Controls.Add(this._ToImportDataGridView, 0, 1);
            this._ToImportTableLayoutPanel.Controls.Add(this._DoImportButton, 0, 2);
            this._ToImportTableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this._ToImportTableLayoutPanel.Location = new System.Drawing.Point(0, 0);
            this._ToImportTableLayoutPanel.Name = "_ToImportTableLayoutPanel";
            this._ToImportTableLayoutPanel.RowCount = 3;
            this._ToImportTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._ToImportTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this._ToImportTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._ToImportTableLayoutPanel.Size = new System.Drawing.Size(299, 411);
            this._ToImportTableLayoutPanel.TabIndex = 0;
            // 
            // _ImportingLabel
            // 
            this._ImportingLabel.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this._ImportingLabel.AutoSize = true;
            this._ImportingLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._ImportingLabel.Location = new System.Drawing.Point(3, 2);
            this._ImportingLabel.Margin = new System.Windows.Forms.Padding(3, 2, 3, 1);
            this._ImportingLabel.Name = "_ImportingLabel";
            this._ImportingLabel.Size = new System.Drawing.Size(63, 13);
            this._ImportingLabel.TabIndex = 4;
            this._ImportingLabel.Text = "Importing:";
            // 
            // _ToImportDataGridView
            // 
            this._ToImportDataGridView.AllowUserToAddRows = false;
            this._ToImportDataGridView.AllowUserToDeleteRows = false;
            this._ToImportDataGridView.AllowUserToResizeRows = false;
            this._ToImportDataGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this._ToImportDataGridView.Dock = System.Windows.Forms.DockStyle.Fill;
            this._ToImportDataGridView.EditMode = System.Windows.Forms.DataGridViewEditMode.EditProgrammatically;
            this._ToImportDataGridView.Location = new System.Drawing.Point(3, 19);
            this._ToImportDataGridView.MultiSelect = false;
            this._ToImportDataGridView.Name = "_ToImportDataGridView";
            this._ToImportDataGridView.ReadOnly = true;
            this._ToImportDataGridView.RowHeadersVisible = false;
            this._ToImportDataGridView.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this._ToImportDataGridView.Size = new System.Drawing.Size(293, 356);
            this._ToImportDataGridView.TabIndex = 2;
            this._ToImportDataGridView.CellFormatting += new System.Windows.Forms.DataGridViewCellFormattingEventHandler(this._DataGridView_CellFormatting);
            this._ToImportDataGridView.SelectionChanged += new System.EventHandler(this._DataGridView_SelectionChanged);
            // 
            // _DoImportButton
            // 
            this._DoImportButton.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this._DoImportButton.AutoSize = true;
            this._DoImportButton.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._DoImportButton.Location = new System.Drawing.Point(215, 381);
            this._DoImportButton.Name = "_DoImportButton";
            this._DoImportButton.Padding = new System.Windows.Forms.Padding(5, 2, 5, 2);
            this._DoImportButton.Size = new System.Drawing.Size(81, 27);
            this._DoImportButton.TabIndex = 1;
            this._DoImportButton.Text = "Import Now";
            this._DoImportButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this._ToolTips.SetToolTip(this._DoImportButton, "Perform imagery import now.\r\n\r\nMake sure you're OK with the Imported/Not-Imported details before clicking!");
            this._DoImportButton.UseVisualStyleBackColor = true;
            this._DoImportButton.Click += new System.EventHandler(this._DoImportButton_Click);
            // 
            // _NotImportingTableLayoutPanel
            // 
            this._NotImportingTableLayoutPanel.ColumnCount = 2;
            this._NotImportingTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this._NotImportingTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this._NotImportingTableLayoutPanel.Controls.Add(this._PreviewPictureBox, 1, 0);
            this._NotImportingTableLayoutPanel.Controls.Add(this._NotImportingLabel, 0, 0);
            this._NotImportingTableLayoutPanel.Controls.Add(this._NotImportableDataGridView, 0, 1);
            this._NotImportingTableLayoutPanel.Controls.Add(this._PreviewTextBox, 1, 2);
            this._NotImportingTableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this._NotImportingTableLayoutPanel.Location = new System.Drawing.Point(0, 0);
            this._NotImportingTableLayoutPanel.Name = "_NotImportingTableLayoutPanel";
            this._NotImportingTableLayoutPanel.RowCount = 3;
            this._NotImportingTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._NotImportingTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._NotImportingTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._NotImportingTableLayoutPanel.Size = new System.Drawing.Size(617, 411);
            this._NotImportingTableLayoutPanel.TabIndex = 2;
            this._NotImportingTableLayoutPanel.Paint += new System.Windows.Forms.PaintEventHandler(this._NotImportingTableLayoutPanel_Paint);
            // 
            // _PreviewPictureBox
            // 
            this._PreviewPictureBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this._PreviewPictureBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this._PreviewPictureBox.Location = new System.Drawing.Point(358, 3);
            this._PreviewPictureBox.MinimumSize = new System.Drawing.Size(256, 256);
            this._PreviewPictureBox.Name = "_PreviewPictureBox";
            this._NotImportingTableLayoutPanel.SetRowSpan(this._PreviewPictureBox, 2);
            this._PreviewPictureBox.Size = new System.Drawing.Size(256, 256);
            this._PreviewPictureBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this._PreviewPictureBox.TabIndex = 8;
            this._PreviewPictureBox.TabStop = false;
            // 
            // _NotImportingLabel
            // 
            this._NotImportingLabel.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this._NotImportingLabel.AutoSize = true;
            this._NotImportingLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._NotImportingLabel.Location = new System.Drawing.Point(3, 2);
            this._NotImportingLabel.Margin = new System.Windows.Forms.Padding(3, 2, 3, 1);
            this._NotImportingLabel.Name = "_NotImportingLabel";
            this._NotImportingLabel.Size = new System.Drawing.Size(87, 13);
            this._NotImportingLabel.TabIndex = 5;
            this._NotImportingLabel.Text = "Not Importing:";
            // 
            // _NotImportableDataGridView
            // 
            this._NotImportableDataGridView.AllowUserToAddRows = false;
            this._NotImportableDataGridView.AllowUserToDeleteRows = false;
            this._NotImportableDataGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this._NotImportableDataGridView.Dock = System.Windows.Forms.DockStyle.Fill;
            this._NotImportableDataGridView.Location = new System.Drawing.Point(3, 19);
            this._NotImportableDataGridView.MultiSelect = false;
            this._NotImportableDataGridView.Name = "_NotImportableDataGridView";
            this._NotImportableDataGridView.ReadOnly = true;
            this._NotImportableDataGridView.RowHeadersVisible = false;
            this._NotImportingTableLayoutPanel.SetRowSpan(this._NotImportableDataGridView, 2);
            this._NotImportableDataGridView.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this._NotImportableDataGridView.Size = new System.Drawing.Size(349, 415);
            this._NotImportableDataGridView.TabIndex = 3;
            this._NotImportableDataGridView.CellFormatting += new System.Windows.Forms.DataGridViewCellFormattingEventHandler(this._DataGridView_CellFormatting);
            this._NotImportableDataGridView.SelectionChanged += new System.EventHandler(this._DataGridView_SelectionChanged);
            // 
            // _PreviewTextBox
            // 
            this._PreviewTextBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this._PreviewTextBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this._PreviewTextBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._PreviewTextBox.Location = new System.Drawing.Point(358, 266);
            this._PreviewTextBox.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this._PreviewTextBox.Multiline = true;
            this._PreviewTextBox.Name = "_PreviewTextBox";
            this._PreviewTextBox.ReadOnly = true;
            this._PreviewTextBox.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this._PreviewTextBox.Size = new System.Drawing.Size(256, 167);
            this._PreviewTextBox.TabIndex = 9;
            this._PreviewTextBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // _GradientPanel
            // 
            this._GradientPanel.AutoSize = true;
            this._GradientPanel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._GradientPanel.BorderColor = System.Drawing.Color.Gray;
            this._GradientPanel.Controls.Add(this._InfoLabel);
            this._GradientPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this._GradientPanel.GradientEndColor = System.Drawing.Color.Silver;
            this._GradientPanel.GradientStartColor = System.Drawing.Color.White;
            this._GradientPanel.Image = null;
            this._GradientPanel.ImageLocation = new System.Drawing.Point(4, 4);
            this._GradientPanel.Location = new System.Drawing.Point(3, 71);
            this._GradientPanel.Name = "_GradientPanel";
            this._GradientPanel.RoundCornerRadius = 8;
            this._GradientPanel.Size = new System.Drawing.Size(926, 93);
            this._GradientPanel.TabIndex = 2;
            // 
            // _InfoLabel
            // 
            this._InfoLabel.AutoSize = true;
            this._InfoLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this._InfoLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._InfoLabel.Location = new System.Drawing.Point(0, 0);
            this._InfoLabel.Name = "_InfoLabel";
            this._InfoLabel.Padding = new System.Windows.Forms.Padding(45, 5, 5, 10);
            this._InfoLabel.Size = new System.Drawing.Size(779, 93);
            this._InfoLabel.TabIndex = 0;
            this._InfoLabel.Text = resources.GetString("_InfoLabel.Text");
            this._InfoLabel.Visible = false;
            // 
            // _DownloadFromDB
            // 
            this._DownloadFromDB.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this._DownloadFromDB.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this._DownloadFromDB.Location = new System.Drawing.Point(846, 39);
            this._DownloadFromDB.Name = "_DownloadFromDB";
            this._DownloadFromDB.Size = new System.Drawing.Size(83, 26);
            this._DownloadFromDB.TabIndex = 3;
            this._DownloadFromDB.Text = "Download";
            this._DownloadFromDB.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this._DownloadFromDB.UseVisualStyleBackColor = true;
            this._DownloadFromDB.Click += new System.EventHandler(this._DownloadFromDB_Click);
            // 
            // _ToolTips
            // 
            this._ToolTips.ToolTipIcon = System.Windows.Forms.ToolTipIcon.Info;
            // 
            // SignImageImporterForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(932, 596);
            this.Controls.Add(this._ParentTableLayoutPanel);
            this.Icon = global::VELVATEC.Roadsoft.Sign.Properties.Resources.database_save_icon;
            this.MinimizeBox = false;
            this.Name = "SignImageImporterForm";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Sign Imagery Importer";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.SignImageImporterForm_FormClosing);
            this.Load += new System.EventHandler(this.SignImageImporterForm_Load);
            this.Shown += new System.EventHandler(this.SignImageImporterForm_Shown);
            this._ParentTableLayoutPanel.ResumeLayout(false);
            this._ParentTableLayoutPanel.PerformLayout();
            this._ImportTableLayoutPanel.ResumeLayout(false);
            this._ImportTableLayoutPanel.PerformLayout();
            this._SplitContainer1.Panel1.ResumeLayout(false);
            this._SplitContainer1.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this._SplitContainer1)).EndInit();
            this._SplitContainer1.ResumeLayout(false);
            this._ToImportTableLayoutPanel.ResumeLayout(false);
            this._ToImportTableLayoutPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._ToImportDataGridView)).EndInit();
            this._NotImportingTableLayoutPanel.ResumeLayout(false);
            this._NotImportingTableLayoutPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._PreviewPictureBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._NotImportableDataGridView)).EndInit();
            this._GradientPanel.ResumeLayout(false);
            this._GradientPanel.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
