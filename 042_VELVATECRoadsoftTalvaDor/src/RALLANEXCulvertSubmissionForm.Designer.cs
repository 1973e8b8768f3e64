using System.Windows.Forms;
using VELVATEC.Roadsoft;
using VELVATEC.Roadsoft.TalvaDor;

namespace VELVATEC.Roadsoft.TalvaDor
{
	partial class RALLANEXCulvertSubmissionForm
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

		#region Windows Form Designer generated code

		private void InitializeComponent()
		{
            this._TabControl = new System.Windows.Forms.TabControl();
            this._TabPageUpload = new System.Windows.Forms.TabPage();
            this._TableLayoutPanelUpload = new System.Windows.Forms.TableLayoutPanel();
            this._ExportGoodToCSVButton = new System.Windows.Forms.Button();
            this._GridUpload = new System.Windows.Forms.DataGridView();
            this._UploadButton = new System.Windows.Forms.Button();
            this._NumToSubmitTextBox = new System.Windows.Forms.TextBox();
            this._TabPageExcluded = new System.Windows.Forms.TabPage();
            this._TableLayoutPanelExcluded = new System.Windows.Forms.TableLayoutPanel();
            this._ExportBadToCSVButton = new System.Windows.Forms.Button();
            this._GridMissing = new System.Windows.Forms.DataGridView();
            this._ApplySelectionButton = new System.Windows.Forms.Button();
            this._SelectionTypeComboBox = new System.Windows.Forms.ComboBox();
            this._ZoomCheckBox = new System.Windows.Forms.CheckBox();
            this._TabPageDupes = new System.Windows.Forms.TabPage();
            this._TableLayoutPanelDupes = new System.Windows.Forms.TableLayoutPanel();
            this._GridDupes = new System.Windows.Forms.DataGridView();
            this._TableLayoutPanelMain = new System.Windows.Forms.TableLayoutPanel();
            this._TableLayoutPanelUploadToolbar = new System.Windows.Forms.TableLayoutPanel();
            this._TableLayoutPanelSelectionToolbar = new System.Windows.Forms.TableLayoutPanel();
            this._StatusStrip = new System.Windows.Forms.StatusStrip();
            this._StatusLabel = new System.Windows.Forms.ToolStripStatusLabel();
            this._TabControl.SuspendLayout();
            this._TabPageUpload.SuspendLayout();
            this._TableLayoutPanelUpload.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._GridUpload)).BeginInit();
            this._TabPageExcluded.SuspendLayout();
            this._TableLayoutPanelExcluded.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._GridMissing)).BeginInit();
            this._TabPageDupes.SuspendLayout();
            this._TableLayoutPanelDupes.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._GridDupes)).BeginInit();
            this._TableLayoutPanelMain.SuspendLayout();
            this._StatusStrip.SuspendLayout();
            this._TableLayoutPanelUploadToolbar.SuspendLayout();
            this._TableLayoutPanelSelectionToolbar.SuspendLayout();
            this.SuspendLayout();
            // 
            // _TabControl
            // 
            this._TabControl.Controls.Add(this._TabPageUpload);
            this._TabControl.Controls.Add(this._TabPageExcluded);
            this._TabControl.Controls.Add(this._TabPageDupes);
            this._TabControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this._TabControl.Location = new System.Drawing.Point(3, 3);
            this._TabControl.Name = "_TabControl";
            this._TabControl.SelectedIndex = 0;
            this._TabControl.Size = new System.Drawing.Size(1053, 509);
            this._TabControl.TabIndex = 0;
            // 
            // _TabPageUpload
            // 
            this._TabPageUpload.BackColor = System.Drawing.SystemColors.Control;
            this._TabPageUpload.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this._TabPageUpload.Controls.Add(this._TableLayoutPanelUpload);
            this._TabPageUpload.Location = new System.Drawing.Point(4, 22);
            this._TabPageUpload.Name = "_TabPageUpload";
            this._TabPageUpload.Padding = new System.Windows.Forms.Padding(3);
            this._TabPageUpload.Size = new System.Drawing.Size(1045, 483);
            this._TabPageUpload.TabIndex = 0;
            this._TabPageUpload.Text = "Culverts to Upload";
            // 
            // _TableLayoutPanelUpload
            // 
            this._TableLayoutPanelUpload.ColumnCount = 1;
            this._TableLayoutPanelUpload.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 33.33333F));
            this._TableLayoutPanelUpload.Controls.Add(this._GridUpload, 0, 0);
            this._TableLayoutPanelUpload.Dock = System.Windows.Forms.DockStyle.Fill;
            this._TableLayoutPanelUpload.Location = new System.Drawing.Point(3, 3);
            this._TableLayoutPanelUpload.Name = "_TableLayoutPanelUpload";
            this._TableLayoutPanelUpload.RowCount = 1;
            this._TableLayoutPanelUpload.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this._TableLayoutPanelUpload.Size = new System.Drawing.Size(1035, 473);
            this._TableLayoutPanelUpload.TabIndex = 0;
            // 
            // _ExportGoodToCSVButton
            // 
            this._ExportGoodToCSVButton.AutoSize = true;
            this._ExportGoodToCSVButton.Location = new System.Drawing.Point(3, 3);
            this._ExportGoodToCSVButton.Name = "_ExportGoodToCSVButton";
            this._ExportGoodToCSVButton.Size = new System.Drawing.Size(129, 23);
            this._ExportGoodToCSVButton.TabIndex = 2;
            this._ExportGoodToCSVButton.Text = "Export to CSV";
            this._ExportGoodToCSVButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this._ExportGoodToCSVButton.UseVisualStyleBackColor = true;
            this._ExportGoodToCSVButton.Visible = false;
            this._ExportGoodToCSVButton.Click += new System.EventHandler(this._ExportGoodToCSVButton_Click);
            // 
            // _GridUpload
            // 
            this._GridUpload.AllowUserToAddRows = false;
            this._GridUpload.AllowUserToDeleteRows = false;
            this._GridUpload.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this._GridUpload.Dock = System.Windows.Forms.DockStyle.Fill;
            this._GridUpload.EditMode = System.Windows.Forms.DataGridViewEditMode.EditProgrammatically;
            this._GridUpload.Location = new System.Drawing.Point(3, 3);
            this._GridUpload.Name = "_GridUpload";
            this._GridUpload.ReadOnly = true;
            this._GridUpload.RowHeadersVisible = false;
            this._GridUpload.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this._GridUpload.Size = new System.Drawing.Size(1029, 467);
            this._GridUpload.TabIndex = 0;
            // 
            // _UploadButton
            // 
            this._UploadButton.AutoSize = true;
            this._UploadButton.Location = new System.Drawing.Point(921, 3);
            this._UploadButton.Name = "_UploadButton";
            this._UploadButton.Size = new System.Drawing.Size(129, 23);
            this._UploadButton.TabIndex = 1;
            this._UploadButton.Text = "Upload Culvert Data";
            this._UploadButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this._UploadButton.UseVisualStyleBackColor = true;
            this._UploadButton.Click += new System.EventHandler(this._UploadButton_Click);
            // 
            // _NumToSubmitTextBox
            // 
            this._NumToSubmitTextBox.Location = new System.Drawing.Point(138, 3);
            this._NumToSubmitTextBox.MaxLength = 4;
            this._NumToSubmitTextBox.Name = "_NumToSubmitTextBox";
            this._NumToSubmitTextBox.Size = new System.Drawing.Size(41, 20);
            this._NumToSubmitTextBox.TabIndex = 3;
            this._NumToSubmitTextBox.Text = "0";
            // 
            // _TabPageExcluded
            // 
            this._TabPageExcluded.BackColor = System.Drawing.SystemColors.Control;
            this._TabPageExcluded.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this._TabPageExcluded.Controls.Add(this._TableLayoutPanelExcluded);
            this._TabPageExcluded.Location = new System.Drawing.Point(4, 22);
            this._TabPageExcluded.Name = "_TabPageExcluded";
            this._TabPageExcluded.Padding = new System.Windows.Forms.Padding(3);
            this._TabPageExcluded.Size = new System.Drawing.Size(1045, 483);
            this._TabPageExcluded.TabIndex = 1;
            this._TabPageExcluded.Text = "Culverts Missing Data";
            // 
            // _TableLayoutPanelExcluded
            // 
            this._TableLayoutPanelExcluded.ColumnCount = 1;
            this._TableLayoutPanelExcluded.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this._TableLayoutPanelExcluded.Controls.Add(this._GridMissing, 0, 0);
            this._TableLayoutPanelExcluded.Dock = System.Windows.Forms.DockStyle.Fill;
            this._TableLayoutPanelExcluded.Location = new System.Drawing.Point(3, 3);
            this._TableLayoutPanelExcluded.Name = "_TableLayoutPanelExcluded";
            this._TableLayoutPanelExcluded.RowCount = 1;
            this._TableLayoutPanelExcluded.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this._TableLayoutPanelExcluded.Size = new System.Drawing.Size(1035, 473);
            this._TableLayoutPanelExcluded.TabIndex = 0;
            // 
            // _ExportBadToCSVButton
            // 
            this._ExportBadToCSVButton.AutoSize = true;
            this._ExportBadToCSVButton.Location = new System.Drawing.Point(3, 3);
            this._ExportBadToCSVButton.Name = "_ExportBadToCSVButton";
            this._ExportBadToCSVButton.Size = new System.Drawing.Size(129, 23);
            this._ExportBadToCSVButton.TabIndex = 5;
            this._ExportBadToCSVButton.Text = "Export to CSV";
            this._ExportBadToCSVButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this._ExportBadToCSVButton.UseVisualStyleBackColor = true;
            this._ExportBadToCSVButton.Visible = false;
            this._ExportBadToCSVButton.Click += new System.EventHandler(this._ExportBadToCSVButton_Click);
            // 
            // _GridMissing
            // 
            this._GridMissing.AllowUserToAddRows = false;
            this._GridMissing.AllowUserToDeleteRows = false;
            this._GridMissing.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this._GridMissing.Dock = System.Windows.Forms.DockStyle.Fill;
            this._GridMissing.EditMode = System.Windows.Forms.DataGridViewEditMode.EditProgrammatically;
            this._GridMissing.Location = new System.Drawing.Point(3, 3);
            this._GridMissing.Name = "_GridMissing";
            this._GridMissing.ReadOnly = true;
            this._GridMissing.Size = new System.Drawing.Size(1029, 467);
            this._GridMissing.TabIndex = 1;
            // 
            // _ApplySelectionButton
            // 
            this._ApplySelectionButton.AutoSize = true;
            this._ApplySelectionButton.Location = new System.Drawing.Point(930, 3);
            this._ApplySelectionButton.Name = "_ApplySelectionButton";
            this._ApplySelectionButton.Size = new System.Drawing.Size(120, 23);
            this._ApplySelectionButton.TabIndex = 2;
            this._ApplySelectionButton.Text = "Apply as Selection";
            this._ApplySelectionButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this._ApplySelectionButton.UseVisualStyleBackColor = true;
            this._ApplySelectionButton.Click += new System.EventHandler(this._ApplySelectionButton_Click);
            // 
            // _SelectionTypeComboBox
            // 
            this._SelectionTypeComboBox.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this._SelectionTypeComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._SelectionTypeComboBox.FormattingEnabled = true;
            this._SelectionTypeComboBox.Location = new System.Drawing.Point(772, 4);
            this._SelectionTypeComboBox.Name = "_SelectionTypeComboBox";
            this._SelectionTypeComboBox.Size = new System.Drawing.Size(152, 21);
            this._SelectionTypeComboBox.TabIndex = 3;
            // 
            // _ZoomCheckBox
            // 
            this._ZoomCheckBox.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this._ZoomCheckBox.AutoSize = true;
            this._ZoomCheckBox.Location = new System.Drawing.Point(654, 6);
            this._ZoomCheckBox.Name = "_ZoomCheckBox";
            this._ZoomCheckBox.Size = new System.Drawing.Size(112, 17);
            this._ZoomCheckBox.TabIndex = 4;
            this._ZoomCheckBox.Text = "Zoom to Selection";
            this._ZoomCheckBox.UseVisualStyleBackColor = true;
            // 
            // _TabPageDupes
            // 
            this._TabPageDupes.Controls.Add(this._TableLayoutPanelDupes);
            this._TabPageDupes.Location = new System.Drawing.Point(4, 22);
            this._TabPageDupes.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this._TabPageDupes.Name = "_TabPageDupes";
            this._TabPageDupes.Padding = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this._TabPageDupes.Size = new System.Drawing.Size(1045, 483);
            this._TabPageDupes.TabIndex = 2;
            this._TabPageDupes.Text = "Possible Duplicates";
            this._TabPageDupes.UseVisualStyleBackColor = true;
            // 
            // _TableLayoutPanelDupes
            // 
            this._TableLayoutPanelDupes.ColumnCount = 1;
            this._TableLayoutPanelDupes.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this._TableLayoutPanelDupes.Controls.Add(this._GridDupes, 0, 0);
            this._TableLayoutPanelDupes.Dock = System.Windows.Forms.DockStyle.Fill;
            this._TableLayoutPanelDupes.Location = new System.Drawing.Point(3, 2);
            this._TableLayoutPanelDupes.Name = "_TableLayoutPanelDupes";
            this._TableLayoutPanelDupes.RowCount = 1;
            this._TableLayoutPanelDupes.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this._TableLayoutPanelDupes.Size = new System.Drawing.Size(1039, 479);
            this._TableLayoutPanelDupes.TabIndex = 1;
            // 
            // _GridDupes
            // 
            this._GridDupes.AllowUserToAddRows = false;
            this._GridDupes.AllowUserToDeleteRows = false;
            this._GridDupes.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this._GridDupes.Dock = System.Windows.Forms.DockStyle.Fill;
            this._GridDupes.EditMode = System.Windows.Forms.DataGridViewEditMode.EditProgrammatically;
            this._GridDupes.Location = new System.Drawing.Point(3, 3);
            this._GridDupes.Name = "_GridDupes";
            this._GridDupes.ReadOnly = true;
            this._GridDupes.Size = new System.Drawing.Size(1036, 473);
            this._GridDupes.TabIndex = 1;
            // 
            // _TableLayoutPanelMain
            // 
            this._TableLayoutPanelMain.ColumnCount = 1;
            this._TableLayoutPanelMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this._TableLayoutPanelMain.Controls.Add(this._TabControl, 0, 0);
            this._TableLayoutPanelMain.Controls.Add(this._StatusStrip, 0, 3);
            this._TableLayoutPanelMain.Controls.Add(this._TableLayoutPanelUploadToolbar, 0, 1);
            this._TableLayoutPanelMain.Controls.Add(this._TableLayoutPanelSelectionToolbar, 0, 2);
            this._TableLayoutPanelMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this._TableLayoutPanelMain.Location = new System.Drawing.Point(0, 0);
            this._TableLayoutPanelMain.Name = "_TableLayoutPanelMain";
            this._TableLayoutPanelMain.RowCount = 4;
            this._TableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 33.33333F));
            this._TableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._TableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._TableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._TableLayoutPanelMain.Size = new System.Drawing.Size(1059, 607);
            this._TableLayoutPanelMain.TabIndex = 1;
            // 
            // _TableLayoutPanelUploadToolbar
            // 
            this._TableLayoutPanelUploadToolbar.AutoSize = true;
            this._TableLayoutPanelUploadToolbar.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._TableLayoutPanelUploadToolbar.ColumnCount = 3;
            this._TableLayoutPanelUploadToolbar.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this._TableLayoutPanelUploadToolbar.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this._TableLayoutPanelUploadToolbar.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this._TableLayoutPanelUploadToolbar.Controls.Add(this._ExportGoodToCSVButton, 0, 0);
            this._TableLayoutPanelUploadToolbar.Controls.Add(this._UploadButton, 2, 0);
            this._TableLayoutPanelUploadToolbar.Controls.Add(this._NumToSubmitTextBox, 1, 0);
            this._TableLayoutPanelUploadToolbar.Dock = System.Windows.Forms.DockStyle.Fill;
            this._TableLayoutPanelUploadToolbar.Location = new System.Drawing.Point(3, 518);
            this._TableLayoutPanelUploadToolbar.Name = "_TableLayoutPanelUploadToolbar";
            this._TableLayoutPanelUploadToolbar.RowCount = 1;
            this._TableLayoutPanelUploadToolbar.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this._TableLayoutPanelUploadToolbar.Size = new System.Drawing.Size(1053, 29);
            this._TableLayoutPanelUploadToolbar.TabIndex = 2;
            // 
            // _TableLayoutPanelSelectionToolbar
            // 
            this._TableLayoutPanelSelectionToolbar.AutoSize = true;
            this._TableLayoutPanelSelectionToolbar.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._TableLayoutPanelSelectionToolbar.ColumnCount = 4;
            this._TableLayoutPanelSelectionToolbar.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this._TableLayoutPanelSelectionToolbar.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this._TableLayoutPanelSelectionToolbar.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this._TableLayoutPanelSelectionToolbar.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this._TableLayoutPanelSelectionToolbar.Controls.Add(this._ExportBadToCSVButton, 0, 0);
            this._TableLayoutPanelSelectionToolbar.Controls.Add(this._ApplySelectionButton, 3, 0);
            this._TableLayoutPanelSelectionToolbar.Controls.Add(this._SelectionTypeComboBox, 2, 0);
            this._TableLayoutPanelSelectionToolbar.Controls.Add(this._ZoomCheckBox, 1, 0);
            this._TableLayoutPanelSelectionToolbar.Dock = System.Windows.Forms.DockStyle.Fill;
            this._TableLayoutPanelSelectionToolbar.Location = new System.Drawing.Point(3, 553);
            this._TableLayoutPanelSelectionToolbar.Name = "_TableLayoutPanelSelectionToolbar";
            this._TableLayoutPanelSelectionToolbar.RowCount = 1;
            this._TableLayoutPanelSelectionToolbar.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this._TableLayoutPanelSelectionToolbar.Size = new System.Drawing.Size(1053, 29);
            this._TableLayoutPanelSelectionToolbar.TabIndex = 3;
            this._TableLayoutPanelSelectionToolbar.Visible = false;
            // 
            // _StatusStrip
            // 
            this._StatusStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this._StatusLabel});
            this._StatusStrip.Location = new System.Drawing.Point(0, 585);
            this._StatusStrip.Name = "_StatusStrip";
            this._StatusStrip.Size = new System.Drawing.Size(1059, 22);
            this._StatusStrip.TabIndex = 1;
            // 
            // _StatusLabel
            // 
            this._StatusLabel.Name = "_StatusLabel";
            this._StatusLabel.Size = new System.Drawing.Size(0, 17);
            // 
            // RALLANEXCulvertSubmissionForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1059, 607);
            this.Controls.Add(this._TableLayoutPanelMain);
            this.Icon = global::VELVATEC.Roadsoft.TalvaDor.Properties.Resources.page_up_icon;
            this.Name = "RALLANEXCulvertSubmissionForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "RALLANEX Culvert Submission";
            this._TabControl.ResumeLayout(false);
            this._TabPageUpload.ResumeLayout(false);
            this._TableLayoutPanelUpload.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this._GridUpload)).EndInit();
            this._TabPageExcluded.ResumeLayout(false);
            this._TableLayoutPanelExcluded.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this._GridMissing)).EndInit();
            this._TabPageDupes.ResumeLayout(false);
            this._TableLayoutPanelDupes.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this._GridDupes)).EndInit();
            this._TableLayoutPanelMain.ResumeLayout(false);
            this._TableLayoutPanelMain.PerformLayout();
            this._StatusStrip.ResumeLayout(false);
            this._StatusStrip.PerformLayout();
            this._TableLayoutPanelUploadToolbar.ResumeLayout(false);
            this._TableLayoutPanelUploadToolbar.PerformLayout();
            this._TableLayoutPanelSelectionToolbar.ResumeLayout(false);
            this._TableLayoutPanelSelectionToolbar.PerformLayout();
            this.ResumeLayout(false);

		}

		#endregion

		TabControl _TabControl;
		TabPage _TabPageUpload;
		TableLayoutPanel _TableLayoutPanelUpload;
		DataGridView _GridUpload;
		Button _UploadButton;
		TabPage _TabPageExcluded;
		TableLayoutPanel _TableLayoutPanelExcluded;
		DataGridView _GridMissing;
		Button _ApplySelectionButton;
		TableLayoutPanel _TableLayoutPanelMain;
		ToolStripStatusLabel _StatusLabel;
		ComboBox _SelectionTypeComboBox;
		CheckBox _ZoomCheckBox;
		Button _ExportGoodToCSVButton;
		Button _ExportBadToCSVButton;
		TextBox _NumToSubmitTextBox;
		StatusStrip _StatusStrip;
		TabPage _TabPageDupes;
		TableLayoutPanel _TableLayoutPanelDupes;
		DataGridView _GridDupes;
		TableLayoutPanel _TableLayoutPanelUploadToolbar;
		TableLayoutPanel _TableLayoutPanelSelectionToolbar;
    }
}
