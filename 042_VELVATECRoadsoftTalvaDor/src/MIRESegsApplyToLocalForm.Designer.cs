#pragma warning disable IDE1006 // Naming Styles
namespace VELVATEC.Roadsoft.TalvaDor
{
    partial class MIRESegsApplyToLocalForm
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
            components = new System.ComponentModel.Container();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            _TableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            _LabelMIREData = new System.Windows.Forms.Label();
            _DataGrid = new System.Windows.Forms.DataGridView();
            _ContextMenuStrip = new System.Windows.Forms.ContextMenuStrip(components);
            _ZoomToHighlightedMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            _SelectHighlightedMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            _CheckAllMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            _UncheckAllMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            _LabelRecordCount = new System.Windows.Forms.Label();
            _ApplyButton = new DALRINOR.WinForms.Controls.ResponsiveControl.Button();
            _UndefinedRadioButton = new System.Windows.Forms.RadioButton();
            _LabelLocalData = new System.Windows.Forms.Label();
            _MIREFieldsGrid = new System.Windows.Forms.DataGridView();
            _LegalSystemGrid = new System.Windows.Forms.DataGridView();
            _DifferentRadioButton = new System.Windows.Forms.RadioButton();
            _AllLegalSystemsCheckBox = new System.Windows.Forms.CheckBox();
            _TableLayoutPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)_DataGrid).BeginInit();
            _ContextMenuStrip.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)_MIREFieldsGrid).BeginInit();
            ((System.ComponentModel.ISupportInitialize)_LegalSystemGrid).BeginInit();
            SuspendLayout();
            // 
            // _TableLayoutPanel
            // 
            _TableLayoutPanel.ColumnCount = 3;
            _TableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            _TableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            _TableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            _TableLayoutPanel.Controls.Add(_LabelMIREData, 0, 0);
            _TableLayoutPanel.Controls.Add(_DataGrid, 0, 4);
            _TableLayoutPanel.Controls.Add(_LabelRecordCount, 0, 5);
            _TableLayoutPanel.Controls.Add(_ApplyButton, 2, 5);
            _TableLayoutPanel.Controls.Add(_UndefinedRadioButton, 2, 1);
            _TableLayoutPanel.Controls.Add(_LabelLocalData, 2, 0);
            _TableLayoutPanel.Controls.Add(_MIREFieldsGrid, 0, 1);
            _TableLayoutPanel.Controls.Add(_LegalSystemGrid, 1, 1);
            _TableLayoutPanel.Controls.Add(_DifferentRadioButton, 2, 2);
            _TableLayoutPanel.Controls.Add(_AllLegalSystemsCheckBox, 1, 0);
            _TableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            _TableLayoutPanel.Location = new System.Drawing.Point(0, 0);
            _TableLayoutPanel.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            _TableLayoutPanel.Name = "_TableLayoutPanel";
            _TableLayoutPanel.RowCount = 6;
            _TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            _TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            _TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            _TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            _TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            _TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            _TableLayoutPanel.Size = new System.Drawing.Size(909, 548);
            _TableLayoutPanel.TabIndex = 0;
            // 
            // _LabelMIREData
            // 
            _LabelMIREData.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            _LabelMIREData.AutoSize = true;
            _LabelMIREData.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            _LabelMIREData.Location = new System.Drawing.Point(3, 4);
            _LabelMIREData.Name = "_LabelMIREData";
            _LabelMIREData.Size = new System.Drawing.Size(104, 13);
            _LabelMIREData.TabIndex = 0;
            _LabelMIREData.Text = "MIRE Data Field:";
            // 
            // _DataGrid
            // 
            _DataGrid.AllowUserToAddRows = false;
            _DataGrid.AllowUserToDeleteRows = false;
            _DataGrid.AllowUserToResizeRows = false;
            _DataGrid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            _TableLayoutPanel.SetColumnSpan(_DataGrid, 3);
            _DataGrid.ContextMenuStrip = _ContextMenuStrip;
            _DataGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            _DataGrid.EditMode = System.Windows.Forms.DataGridViewEditMode.EditProgrammatically;
            _DataGrid.Location = new System.Drawing.Point(3, 199);
            _DataGrid.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            _DataGrid.MultiSelect = false;
            _DataGrid.Name = "_DataGrid";
            _DataGrid.ReadOnly = true;
            _DataGrid.RowHeadersVisible = false;
            _DataGrid.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            _DataGrid.Size = new System.Drawing.Size(903, 314);
            _DataGrid.TabIndex = 7;
            _DataGrid.MouseDown += _DataGrid_MouseDown;
            // 
            // _ContextMenuStrip
            // 
            _ContextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] { _ZoomToHighlightedMenuItem, _SelectHighlightedMenuItem, toolStripSeparator1, _CheckAllMenuItem, _UncheckAllMenuItem });
            _ContextMenuStrip.Name = "_ContextMenuStrip";
            _ContextMenuStrip.Size = new System.Drawing.Size(237, 98);
            // 
            // _ZoomToHighlightedMenuItem
            // 
            _ZoomToHighlightedMenuItem.Image = VELVATEC.Roadsoft.Shared.Properties.Resources.Zoom_to_Selection;
            _ZoomToHighlightedMenuItem.Name = "_ZoomToHighlightedMenuItem";
            _ZoomToHighlightedMenuItem.Size = new System.Drawing.Size(236, 22);
            _ZoomToHighlightedMenuItem.Text = "Zoom to Highlighted Segment";
            _ZoomToHighlightedMenuItem.Click += _ZoomToHighlightedMenuItem_Click;
            // 
            // _SelectHighlightedMenuItem
            // 
            _SelectHighlightedMenuItem.Image = Properties.Resources.tool_select_line;
            _SelectHighlightedMenuItem.Name = "_SelectHighlightedMenuItem";
            _SelectHighlightedMenuItem.Size = new System.Drawing.Size(236, 22);
            _SelectHighlightedMenuItem.Text = "Select Highlighted Segment";
            _SelectHighlightedMenuItem.Click += _SelectHighlightedMenuItem_Click;
            // 
            // toolStripSeparator1
            // 
            toolStripSeparator1.Name = "toolStripSeparator1";
            toolStripSeparator1.Size = new System.Drawing.Size(233, 6);
            // 
            // _CheckAllMenuItem
            // 
            _CheckAllMenuItem.Image = Properties.Resources.check;
            _CheckAllMenuItem.Name = "_CheckAllMenuItem";
            _CheckAllMenuItem.Size = new System.Drawing.Size(236, 22);
            _CheckAllMenuItem.Tag = "True";
            _CheckAllMenuItem.Text = "Check All";
            _CheckAllMenuItem.Click += _CheckUncheckMenuItem_Click;
            // 
            // _UncheckAllMenuItem
            // 
            _UncheckAllMenuItem.Image = Properties.Resources.uncheck;
            _UncheckAllMenuItem.Name = "_UncheckAllMenuItem";
            _UncheckAllMenuItem.Size = new System.Drawing.Size(236, 22);
            _UncheckAllMenuItem.Tag = "False";
            _UncheckAllMenuItem.Text = "Uncheck All";
            _UncheckAllMenuItem.Click += _CheckUncheckMenuItem_Click;
            // 
            // _LabelRecordCount
            // 
            _LabelRecordCount.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            _LabelRecordCount.AutoSize = true;
            _LabelRecordCount.Location = new System.Drawing.Point(3, 535);
            _LabelRecordCount.Name = "_LabelRecordCount";
            _LabelRecordCount.Size = new System.Drawing.Size(35, 13);
            _LabelRecordCount.TabIndex = 10;
            _LabelRecordCount.Text = "label1";
            // 
            // _ApplyButton
            // 
            _ApplyButton.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            _ApplyButton.AutoSize = true;
            _ApplyButton.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            _ApplyButton.Location = new System.Drawing.Point(685, 518);
            _ApplyButton.Name = "_ApplyButton";
            _ApplyButton.Padding = new System.Windows.Forms.Padding(2);
            _ApplyButton.Size = new System.Drawing.Size(221, 27);
            _ApplyButton.TabIndex = 11;
            _ApplyButton.Text = "Apply JALLETEC MIRE Data to Local Data";
            _ApplyButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            _ApplyButton.UseVisualStyleBackColor = true;
            _ApplyButton.Click += _ApplyButton_Click;
            // 
            // _UndefinedRadioButton
            // 
            _UndefinedRadioButton.AutoSize = true;
            _UndefinedRadioButton.Checked = true;
            _UndefinedRadioButton.Location = new System.Drawing.Point(361, 19);
            _UndefinedRadioButton.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            _UndefinedRadioButton.Name = "_UndefinedRadioButton";
            _UndefinedRadioButton.Size = new System.Drawing.Size(103, 17);
            _UndefinedRadioButton.TabIndex = 4;
            _UndefinedRadioButton.TabStop = true;
            _UndefinedRadioButton.Text = "Local Undefined";
            _UndefinedRadioButton.UseVisualStyleBackColor = true;
            _UndefinedRadioButton.CheckedChanged += _LocalDataFilter_CheckChanged;
            // 
            // _LabelLocalData
            // 
            _LabelLocalData.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            _LabelLocalData.AutoSize = true;
            _LabelLocalData.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            _LabelLocalData.Location = new System.Drawing.Point(361, 4);
            _LabelLocalData.Name = "_LabelLocalData";
            _LabelLocalData.Size = new System.Drawing.Size(105, 13);
            _LabelLocalData.TabIndex = 1;
            _LabelLocalData.Text = "Local Data Filter:";
            // 
            // _MIREFieldsGrid
            // 
            _MIREFieldsGrid.AllowUserToAddRows = false;
            _MIREFieldsGrid.AllowUserToDeleteRows = false;
            _MIREFieldsGrid.AllowUserToResizeColumns = false;
            _MIREFieldsGrid.AllowUserToResizeRows = false;
            _MIREFieldsGrid.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            _MIREFieldsGrid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            _MIREFieldsGrid.ColumnHeadersVisible = false;
            _MIREFieldsGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            _MIREFieldsGrid.EditMode = System.Windows.Forms.DataGridViewEditMode.EditProgrammatically;
            _MIREFieldsGrid.Location = new System.Drawing.Point(3, 19);
            _MIREFieldsGrid.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            _MIREFieldsGrid.Name = "_MIREFieldsGrid";
            _MIREFieldsGrid.ReadOnly = true;
            _MIREFieldsGrid.RowHeadersVisible = false;
            _TableLayoutPanel.SetRowSpan(_MIREFieldsGrid, 3);
            _MIREFieldsGrid.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.CellSelect;
            _MIREFieldsGrid.Size = new System.Drawing.Size(172, 176);
            _MIREFieldsGrid.TabIndex = 12;
            _MIREFieldsGrid.SelectionChanged += _MIREFieldsGrid_SelectionChanged;
            // 
            // _LegalSystemGrid
            // 
            _LegalSystemGrid.AllowUserToAddRows = false;
            _LegalSystemGrid.AllowUserToDeleteRows = false;
            _LegalSystemGrid.AllowUserToResizeColumns = false;
            _LegalSystemGrid.AllowUserToResizeRows = false;
            _LegalSystemGrid.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            _LegalSystemGrid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            _LegalSystemGrid.ColumnHeadersVisible = false;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            _LegalSystemGrid.DefaultCellStyle = dataGridViewCellStyle1;
            _LegalSystemGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            _LegalSystemGrid.EditMode = System.Windows.Forms.DataGridViewEditMode.EditProgrammatically;
            _LegalSystemGrid.Location = new System.Drawing.Point(181, 20);
            _LegalSystemGrid.Name = "_LegalSystemGrid";
            _LegalSystemGrid.ReadOnly = true;
            _LegalSystemGrid.RowHeadersVisible = false;
            _TableLayoutPanel.SetRowSpan(_LegalSystemGrid, 3);
            _LegalSystemGrid.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            _LegalSystemGrid.Size = new System.Drawing.Size(174, 174);
            _LegalSystemGrid.TabIndex = 13;
            _LegalSystemGrid.Visible = false;
            _LegalSystemGrid.CellClick += _LegalSystemGrid_CellClick;
            // 
            // _DifferentRadioButton
            // 
            _DifferentRadioButton.AutoSize = true;
            _DifferentRadioButton.Location = new System.Drawing.Point(361, 40);
            _DifferentRadioButton.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            _DifferentRadioButton.Name = "_DifferentRadioButton";
            _DifferentRadioButton.Size = new System.Drawing.Size(152, 17);
            _DifferentRadioButton.TabIndex = 5;
            _DifferentRadioButton.Text = "Local Different from JALLETEC";
            _DifferentRadioButton.UseVisualStyleBackColor = true;
            _DifferentRadioButton.CheckedChanged += _LocalDataFilter_CheckChanged;
            // 
            // _AllLegalSystemsCheckBox
            // 
            _AllLegalSystemsCheckBox.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            _AllLegalSystemsCheckBox.AutoSize = true;
            _AllLegalSystemsCheckBox.Checked = true;
            _AllLegalSystemsCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
            _AllLegalSystemsCheckBox.Location = new System.Drawing.Point(181, 0);
            _AllLegalSystemsCheckBox.Margin = new System.Windows.Forms.Padding(3, 0, 3, 0);
            _AllLegalSystemsCheckBox.Name = "_AllLegalSystemsCheckBox";
            _AllLegalSystemsCheckBox.Padding = new System.Windows.Forms.Padding(0, 0, 5, 0);
            _AllLegalSystemsCheckBox.Size = new System.Drawing.Size(113, 17);
            _AllLegalSystemsCheckBox.TabIndex = 9;
            _AllLegalSystemsCheckBox.Text = "All Legal Systems";
            _AllLegalSystemsCheckBox.UseVisualStyleBackColor = true;
            _AllLegalSystemsCheckBox.CheckedChanged += _AllLegalSystemsCheckBox_CheckedChanged;
            // 
            // MIRESegsApplyToLocalForm
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            ClientSize = new System.Drawing.Size(909, 548);
            Controls.Add(_TableLayoutPanel);
            Icon = Properties.Resources.road_8477;
            Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            MinimizeBox = false;
            Name = "MIRESegsApplyToLocalForm";
            Text = "Apply JALLETEC MIRE Data to Local Data";
            Load += Form_Load;
            _TableLayoutPanel.ResumeLayout(false);
            _TableLayoutPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)_DataGrid).EndInit();
            _ContextMenuStrip.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)_MIREFieldsGrid).EndInit();
            ((System.ComponentModel.ISupportInitialize)_LegalSystemGrid).EndInit();
            ResumeLayout(false);
        }
        #endregion

        private System.Windows.Forms.TableLayoutPanel _TableLayoutPanel;
        private System.Windows.Forms.Label _LabelMIREData;
        private System.Windows.Forms.Label _LabelLocalData;
        private System.Windows.Forms.RadioButton _UndefinedRadioButton;
        private System.Windows.Forms.RadioButton _DifferentRadioButton;
        private System.Windows.Forms.DataGridView _DataGrid;
        private System.Windows.Forms.CheckBox _AllLegalSystemsCheckBox;
        private System.Windows.Forms.Label _LabelRecordCount;
        private DALRINOR.WinForms.Controls.ResponsiveControl.Button _ApplyButton;
        private System.Windows.Forms.ContextMenuStrip _ContextMenuStrip;
        private System.Windows.Forms.ToolStripMenuItem _ZoomToHighlightedMenuItem;
        private System.Windows.Forms.ToolStripMenuItem _SelectHighlightedMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem _CheckAllMenuItem;
        private System.Windows.Forms.ToolStripMenuItem _UncheckAllMenuItem;
        private System.Windows.Forms.DataGridView _MIREFieldsGrid;
        private System.Windows.Forms.DataGridView _LegalSystemGrid;
    }
}
#pragma warning restore IDE1006 // Naming Styles
