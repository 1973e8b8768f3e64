/*
 * Holds the export form's shared state and its designer-built controls. The report DataTable,
 * report ID, form-state file paths, current layout name, report engine and saved-layout binding
 * list are set by the constructors and read by the event handlers. InitializeComponent lays out
 * the data grid beside a checked list of column names, the layout picker with save and delete
 * buttons, the delimiter choice and the export button, and wires each control's events to those
 * handlers. Dispose releases the designer components and the report DataTable.
 */
namespace VELVATEC.Roadsoft.Core.Reports
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Data;
    using System.Diagnostics;
    using System.Drawing;
    using System.Windows.Forms;
    using DALRINOR.Common.Extensions.PCL;
    using VELVATEC.Roadsoft.Shared;

    public partial class ReportEngineExportCSVForm : RSLDCBaseForm
    {
        /// <summary>
        /// Report Data, passed in ctor.
        /// </summary>
        private DataTable _Data;

        /// <summary>
        /// Report ID
        /// </summary>
        private string _ReportID;

        /// <summary>
        /// Dock/Size layout stuff...
        /// </summary>
        private DALRINOR.DockPanelSuite.FormState _FormState;

        /// <summary>
        /// Saved settings file path
        /// </summary>
        private string _FormStateSettingsFile;
        /// <summary>
        /// If this file exists on load, its state is written to the XML settings file and the file
        /// is deleted.
        /// </summary>
        private string _FormStateSettingsFileLegacy;

        /// <summary>
        /// The layout loaded from the database.
        /// </summary>
        private string _CurrentLayoutName;

        /// <summary>
        /// To handle saving/loading of included column lists to the database
        /// </summary>
        private ReportEngine _ReportEngine;

        /// <summary>
        /// the Saved Layouts binding list
        /// </summary>
        private BindingList<string> _SavedLayouts;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private IContainer components;

        /// <summary>
        /// The grid and the checked field list stay in step: checking an item toggles the
        /// same-named grid column, and dragging a grid column moves its list item to the new
        /// display index.
        /// </summary>
        private TableLayoutPanel _TableLayoutPanelMain;
        private DataGridView _DataGrid;
        private Button _SaveButton;
        private CheckedListBox _FieldsCheckedListBox;
        /// <summary>
        /// Index 0 means comma-delimited and 1 means tab-delimited; the items are added in
        /// Form_Load.
        /// </summary>
        private ComboBox _DelimiterComboBox;
        private Label _LabelSavedLayouts;
        private Label _LabelColumns;
        /// <summary>
        /// Index 0 is the "Default - ALL fields" entry, which is never deleted; the bound list is
        /// only set up by the report-engine constructor.
        /// </summary>
        private ComboBox _LayoutsComboBox;
        private TableLayoutPanel _TableLayoutPanelButtons;
        private Button _SaveLayoutButton;
        private Button _DeleteLayoutButton;
        private ToolTip _ToolTip;
        private Panel _DividerPanel;
        private ContextMenuStrip _ContextMenuStrip;
        /// <summary>
        /// Both menu items share one click handler, which checks every field when the sender is
        /// this item and unchecks them otherwise.
        /// </summary>
        private ToolStripMenuItem _SelectAllMenuItem;
        private ToolStripMenuItem _SelectNoneMenuItem;
        private Label _ExportLabel;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if(components != null)
            {
                components.Dispose();
            }

            // The DataTable given to the constructor is disposed along with the form.
            try
            {
                if(_Data != null)
                {
                    _Data.Dispose();
                }
            }
            catch(Exception ex)
            {
                // A failure here is only traced, so base.Dispose still runs.
                Trace.WriteLine("Swallowed exception (" + ex.GetType().Name + ") disposing of _Data: " + ex.ToHumanReadableString(),
                    typeof(ReportEngineExportCSVForm).Name);
            }

            base.Dispose(disposing);
        }//Dispose

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            this._TableLayoutPanelMain = new System.Windows.Forms.TableLayoutPanel();
            this._DataGrid = new System.Windows.Forms.DataGridView();
            this._SaveButton = new System.Windows.Forms.Button();
            this._FieldsCheckedListBox = new System.Windows.Forms.CheckedListBox();
            this._ContextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this._SelectAllMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._SelectNoneMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._DelimiterComboBox = new System.Windows.Forms.ComboBox();
            this._LabelColumns = new System.Windows.Forms.Label();
            this._TableLayoutPanelButtons = new System.Windows.Forms.TableLayoutPanel();
            this._SaveLayoutButton = new System.Windows.Forms.Button();
            this._DeleteLayoutButton = new System.Windows.Forms.Button();
            this._LabelSavedLayouts = new System.Windows.Forms.Label();
            this._LayoutsComboBox = new System.Windows.Forms.ComboBox();
            this._DividerPanel = new System.Windows.Forms.Panel();
            this._ToolTip = new System.Windows.Forms.ToolTip(this.components);
            this._ExportLabel = new System.Windows.Forms.Label();
            this._TableLayoutPanelMain.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._DataGrid)).BeginInit();
            this._ContextMenuStrip.SuspendLayout();
            this._TableLayoutPanelButtons.SuspendLayout();
            this.SuspendLayout();
            // 
            // _TableLayoutPanelMain
            // 
            this._TableLayoutPanelMain.ColumnCount = 3;
            this._TableLayoutPanelMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 33.33333F));
            this._TableLayoutPanelMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this._TableLayoutPanelMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this._TableLayoutPanelMain.Controls.Add(this._DataGrid, 0, 0);
            this._TableLayoutPanelMain.Controls.Add(this._SaveButton, 2, 4);
            this._TableLayoutPanelMain.Controls.Add(this._FieldsCheckedListBox, 2, 1);
            this._TableLayoutPanelMain.Controls.Add(this._LabelColumns, 2, 0);
            this._TableLayoutPanelMain.Controls.Add(this._TableLayoutPanelButtons, 2, 2);
            this._TableLayoutPanelMain.Controls.Add(this._DividerPanel, 0, 3);
            this._TableLayoutPanelMain.Controls.Add(this._DelimiterComboBox, 1, 4);
            this._TableLayoutPanelMain.Controls.Add(this._ExportLabel, 0, 4);
            this._TableLayoutPanelMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this._TableLayoutPanelMain.Location = new System.Drawing.Point(0, 0);
            this._TableLayoutPanelMain.Name = "_TableLayoutPanelMain";
            this._TableLayoutPanelMain.RowCount = 5;
            this._TableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._TableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this._TableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._TableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._TableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._TableLayoutPanelMain.Size = new System.Drawing.Size(1073, 724);
            this._TableLayoutPanelMain.TabIndex = 2;
            // 
            // _DataGrid
            // 
            this._DataGrid.AllowUserToAddRows = false;
            this._DataGrid.AllowUserToDeleteRows = false;
            this._DataGrid.AllowUserToOrderColumns = true;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this._DataGrid.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle1;
            this._DataGrid.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.DisplayedCells;
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this._DataGrid.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle2;
            this._DataGrid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this._TableLayoutPanelMain.SetColumnSpan(this._DataGrid, 2);
            this._DataGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this._DataGrid.EditMode = System.Windows.Forms.DataGridViewEditMode.EditProgrammatically;
            this._DataGrid.Location = new System.Drawing.Point(3, 3);
            this._DataGrid.Name = "_DataGrid";
            this._DataGrid.ReadOnly = true;
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle3.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle3.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle3.Format = "N0";
            dataGridViewCellStyle3.NullValue = null;
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this._DataGrid.RowHeadersDefaultCellStyle = dataGridViewCellStyle3;
            this._DataGrid.RowHeadersVisible = false;
            this._TableLayoutPanelMain.SetRowSpan(this._DataGrid, 3);
            this._DataGrid.RowTemplate.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this._DataGrid.Size = new System.Drawing.Size(855, 677);
            this._DataGrid.TabIndex = 4;
            this._DataGrid.ColumnDisplayIndexChanged += new System.Windows.Forms.DataGridViewColumnEventHandler(this._DataGrid_ColumnDisplayIndexChanged);
            // 
            // _SaveButton
            // 
            this._SaveButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this._SaveButton.AutoSize = true;
            this._SaveButton.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._SaveButton.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this._SaveButton.Location = new System.Drawing.Point(1005, 696);
            this._SaveButton.Name = "_SaveButton";
            this._SaveButton.Padding = new System.Windows.Forms.Padding(1);
            this._SaveButton.Size = new System.Drawing.Size(65, 25);
            this._SaveButton.TabIndex = 0;
            this._SaveButton.Text = "&Export";
            this._SaveButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this._ToolTip.SetToolTip(this._SaveButton, "Export the data to a file with the included columns.");
            this._SaveButton.UseVisualStyleBackColor = true;
            this._SaveButton.Click += new System.EventHandler(this._SaveButton_Click);
            // 
            // _FieldsCheckedListBox
            // 
            this._FieldsCheckedListBox.CheckOnClick = true;
            this._FieldsCheckedListBox.ContextMenuStrip = this._ContextMenuStrip;
            this._FieldsCheckedListBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this._FieldsCheckedListBox.FormattingEnabled = true;
            this._FieldsCheckedListBox.Location = new System.Drawing.Point(864, 16);
            this._FieldsCheckedListBox.Name = "_FieldsCheckedListBox";
            this._FieldsCheckedListBox.Size = new System.Drawing.Size(206, 587);
            this._FieldsCheckedListBox.TabIndex = 5;
            this._FieldsCheckedListBox.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this._FieldsCheckedListBox_ItemCheck);
            // 
            // _ContextMenuStrip
            // 
            this._ContextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this._SelectAllMenuItem,
            this._SelectNoneMenuItem});
            this._ContextMenuStrip.Name = "_ContextMenuStrip";
            this._ContextMenuStrip.Size = new System.Drawing.Size(138, 48);
            // 
            // _SelectAllMenuItem
            // 
            this._SelectAllMenuItem.Image = Core.Properties.Resources.check;
            this._SelectAllMenuItem.Name = "_SelectAllMenuItem";
            this._SelectAllMenuItem.Size = new System.Drawing.Size(137, 22);
            this._SelectAllMenuItem.Text = "Select All";
            this._SelectAllMenuItem.Click += new System.EventHandler(this._FieldCheckListBox_ContextMenu_Click);
            // 
            // _SelectNoneMenuItem
            // 
            this._SelectNoneMenuItem.Image = Core.Properties.Resources.uncheck;
            this._SelectNoneMenuItem.Name = "_SelectNoneMenuItem";
            this._SelectNoneMenuItem.Size = new System.Drawing.Size(137, 22);
            this._SelectNoneMenuItem.Text = "Select None";
            this._SelectNoneMenuItem.Click += new System.EventHandler(this._FieldCheckListBox_ContextMenu_Click);
            // 
            // _DelimiterComboBox
            // 
            this._DelimiterComboBox.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this._DelimiterComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._DelimiterComboBox.FormattingEnabled = true;
            this._DelimiterComboBox.Location = new System.Drawing.Point(743, 698);
            this._DelimiterComboBox.Name = "_DelimiterComboBox";
            this._DelimiterComboBox.Size = new System.Drawing.Size(115, 21);
            this._DelimiterComboBox.TabIndex = 6;
            // 
            // _LabelColumns
            // 
            this._LabelColumns.AutoSize = true;
            this._LabelColumns.Location = new System.Drawing.Point(864, 0);
            this._LabelColumns.Name = "_LabelColumns";
            this._LabelColumns.Size = new System.Drawing.Size(100, 13);
            this._LabelColumns.TabIndex = 8;
            this._LabelColumns.Text = "Columns to Include:";
            // 
            // _TableLayoutPanelButtons
            // 
            this._TableLayoutPanelButtons.AutoSize = true;
            this._TableLayoutPanelButtons.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._TableLayoutPanelButtons.ColumnCount = 3;
            this._TableLayoutPanelButtons.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this._TableLayoutPanelButtons.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this._TableLayoutPanelButtons.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this._TableLayoutPanelButtons.Controls.Add(this._SaveLayoutButton, 1, 2);
            this._TableLayoutPanelButtons.Controls.Add(this._DeleteLayoutButton, 2, 2);
            this._TableLayoutPanelButtons.Controls.Add(this._LabelSavedLayouts, 0, 0);
            this._TableLayoutPanelButtons.Controls.Add(this._LayoutsComboBox, 0, 1);
            this._TableLayoutPanelButtons.Dock = System.Windows.Forms.DockStyle.Fill;
            this._TableLayoutPanelButtons.Location = new System.Drawing.Point(864, 609);
            this._TableLayoutPanelButtons.Name = "_TableLayoutPanelButtons";
            this._TableLayoutPanelButtons.RowCount = 3;
            this._TableLayoutPanelButtons.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._TableLayoutPanelButtons.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._TableLayoutPanelButtons.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 66.66666F));
            this._TableLayoutPanelButtons.Size = new System.Drawing.Size(206, 71);
            this._TableLayoutPanelButtons.TabIndex = 10;
            // 
            // _SaveLayoutButton
            // 
            this._SaveLayoutButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this._SaveLayoutButton.AutoSize = true;
            this._SaveLayoutButton.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._SaveLayoutButton.Location = new System.Drawing.Point(78, 43);
            this._SaveLayoutButton.Name = "_SaveLayoutButton";
            this._SaveLayoutButton.Padding = new System.Windows.Forms.Padding(1);
            this._SaveLayoutButton.Size = new System.Drawing.Size(95, 25);
            this._SaveLayoutButton.TabIndex = 0;
            this._SaveLayoutButton.Text = "Save Layout";
            this._SaveLayoutButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this._ToolTip.SetToolTip(this._SaveLayoutButton, "Name and Save this layout (the columns included in the export).");
            this._SaveLayoutButton.UseVisualStyleBackColor = true;
            this._SaveLayoutButton.Click += new System.EventHandler(this._SaveLayoutButton_Click);
            // 
            // _DeleteLayoutButton
            // 
            this._DeleteLayoutButton.AutoSize = true;
            this._DeleteLayoutButton.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._DeleteLayoutButton.Enabled = false;
            this._DeleteLayoutButton.Location = new System.Drawing.Point(179, 43);
            this._DeleteLayoutButton.Name = "_DeleteLayoutButton";
            this._DeleteLayoutButton.Padding = new System.Windows.Forms.Padding(1);
            this._DeleteLayoutButton.Size = new System.Drawing.Size(24, 24);
            this._DeleteLayoutButton.TabIndex = 1;
            this._ToolTip.SetToolTip(this._DeleteLayoutButton, "Delete this saved layout (included columns) from the database.");
            this._DeleteLayoutButton.UseVisualStyleBackColor = true;
            this._DeleteLayoutButton.Visible = false;
            this._DeleteLayoutButton.Click += new System.EventHandler(this._DeleteLayoutButton_Click);
            // 
            // _LabelSavedLayouts
            // 
            this._LabelSavedLayouts.AutoSize = true;
            this._TableLayoutPanelButtons.SetColumnSpan(this._LabelSavedLayouts, 3);
            this._LabelSavedLayouts.Location = new System.Drawing.Point(3, 0);
            this._LabelSavedLayouts.Name = "_LabelSavedLayouts";
            this._LabelSavedLayouts.Size = new System.Drawing.Size(81, 13);
            this._LabelSavedLayouts.TabIndex = 7;
            this._LabelSavedLayouts.Text = "Saved Layouts:";
            this._LabelSavedLayouts.Visible = false;
            // 
            // _LayoutsComboBox
            // 
            this._LayoutsComboBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._TableLayoutPanelButtons.SetColumnSpan(this._LayoutsComboBox, 3);
            this._LayoutsComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._LayoutsComboBox.FormattingEnabled = true;
            this._LayoutsComboBox.Location = new System.Drawing.Point(3, 16);
            this._LayoutsComboBox.Name = "_LayoutsComboBox";
            this._LayoutsComboBox.Size = new System.Drawing.Size(200, 21);
            this._LayoutsComboBox.TabIndex = 9;
            this._LayoutsComboBox.Visible = false;
            this._LayoutsComboBox.SelectedIndexChanged += new System.EventHandler(this._LayoutsComboBox_SelectedIndexChanged);
            // 
            // _DividerPanel
            // 
            this._DividerPanel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this._DividerPanel.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this._TableLayoutPanelMain.SetColumnSpan(this._DividerPanel, 3);
            this._DividerPanel.Location = new System.Drawing.Point(3, 686);
            this._DividerPanel.Name = "_DividerPanel";
            this._DividerPanel.Size = new System.Drawing.Size(1067, 4);
            this._DividerPanel.TabIndex = 11;
            // 
            // _ExportLabel
            // 
            this._ExportLabel.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this._ExportLabel.AutoSize = true;
            this._ExportLabel.Location = new System.Drawing.Point(3, 702);
            this._ExportLabel.Name = "_ExportLabel";
            this._ExportLabel.Size = new System.Drawing.Size(86, 13);
            this._ExportLabel.TabIndex = 12;
            this._ExportLabel.Text = "x Rows to export";
            // 
            // ReportEngineExportCSVForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1073, 724);
            this.Controls.Add(this._TableLayoutPanelMain);
            this.Icon = Core.Properties.Resources.export_icon;
            this.Name = "ReportEngineExportCSVForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Export Report Data to File";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Form_FormClosing);
            this.Load += new System.EventHandler(this.Form_Load);
            this.Shown += new System.EventHandler(this.Form_Shown);
            this._TableLayoutPanelMain.ResumeLayout(false);
            this._TableLayoutPanelMain.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._DataGrid)).EndInit();
            this._ContextMenuStrip.ResumeLayout(false);
            this._TableLayoutPanelButtons.ResumeLayout(false);
            this._TableLayoutPanelButtons.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion
    }//end class ReportEngineExportCSVForm
}//end namespace VELVATEC.Roadsoft.Core.Reports
