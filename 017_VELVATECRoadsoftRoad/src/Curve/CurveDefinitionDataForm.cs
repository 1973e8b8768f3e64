/*
 * Builds the dialog's controls: a tab control whose seven pages hold the options property grid,
 * five data grids and an export checklist with its button. Each grid starts hidden until data is
 * bound to it, and the grid, menu and export events are wired to the handlers in the other partial
 * file.
 */
using System.Windows.Forms;
using System;
using System.Drawing;
using System.Collections.Generic;
using DALRINOR.Common.WinForms;
using System.Timers;
using VisualHint.SmartPropertyGrid;
using DALRINOR.Common.DB.PCL;
using DALRINOR.Common.Utils;
using DALRINOR.Common.Extensions.PCL;
using VELVATEC.Roadsoft.Road.Properties;

namespace VELVATEC.Roadsoft.Road.Curve
{
    public partial class CurveDefinitionDataForm
    {
        protected override void Dispose(bool disposing)
        {
            // Only managed teardown releases the container, which owns the tooltip and the copy
            // context menu.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Tab pages are added in a fixed order because the other partial file finds them by index
        /// 0 to 6; reordering them here changes which page gets which title.
        /// </summary>
        private void InitializeComponent() {
            components = new System.ComponentModel.Container();
            _toolTip = new System.Windows.Forms.ToolTip(components);
            _CopyYearsAtColumn = new System.Windows.Forms.ContextMenuStrip(components);
            copyColumnReturnToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            _SegmentInfoGrid = new System.Windows.Forms.DataGridView();
            _SegmentHistoryGrid = new System.Windows.Forms.DataGridView();
            _DetRateGrid = new System.Windows.Forms.DataGridView();
            _AveragesGrid = new System.Windows.Forms.DataGridView();
            _YearsAtRatingGrid = new System.Windows.Forms.DataGridView();
            _GridTabs = new System.Windows.Forms.TabControl();
            tabPage1 = new System.Windows.Forms.TabPage();
            _OptionsGrid = new VisualHint.SmartPropertyGrid.PropertyGrid();
            tabPage2 = new System.Windows.Forms.TabPage();
            tabPage3 = new System.Windows.Forms.TabPage();
            tabPage4 = new System.Windows.Forms.TabPage();
            tabPage5 = new System.Windows.Forms.TabPage();
            tabPage6 = new System.Windows.Forms.TabPage();
            tabPage7 = new System.Windows.Forms.TabPage();
            _Export_Button = new System.Windows.Forms.Button();
            _ExportCheckList = new System.Windows.Forms.CheckedListBox();
            _CopyYearsAtColumn.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(_SegmentInfoGrid)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(_SegmentHistoryGrid)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(_DetRateGrid)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(_AveragesGrid)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(_YearsAtRatingGrid)).BeginInit();
            _GridTabs.SuspendLayout();
            tabPage1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(_OptionsGrid)).BeginInit();
            tabPage2.SuspendLayout();
            tabPage3.SuspendLayout();
            tabPage4.SuspendLayout();
            tabPage5.SuspendLayout();
            tabPage6.SuspendLayout();
            tabPage7.SuspendLayout();
            this.SuspendLayout();
            // 
            // _CopyYearsAtColumn
            // 
            this._CopyYearsAtColumn.Enabled = false;
            this._CopyYearsAtColumn.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.copyColumnReturnToolStripMenuItem});
            this._CopyYearsAtColumn.Name = "_CopyYearsAtColumn";
            this._CopyYearsAtColumn.Size = new System.Drawing.Size(210, 26);
            this._toolTip.SetToolTip(this._CopyYearsAtColumn, "Selects a coulm to return data to the years at table of the design form.\r\n\r\n");
            this._CopyYearsAtColumn.Click += new System.EventHandler(this._Copy_YearsAtRating_Click);
            // 
            // copyColumnReturnToolStripMenuItem
            // 
            this.copyColumnReturnToolStripMenuItem.Enabled = false;
            this.copyColumnReturnToolStripMenuItem.Name = "copyColumnReturnToolStripMenuItem";
            this.copyColumnReturnToolStripMenuItem.Size = new System.Drawing.Size(209, 22);
            this.copyColumnReturnToolStripMenuItem.Text = "Copy Column and Return";
            this.copyColumnReturnToolStripMenuItem.Click += new System.EventHandler(this._Copy_YearsAtRating_Click);
            // 
            // _SegmentInfoGrid
            // 
            this._SegmentInfoGrid.AllowUserToAddRows = false;
            this._SegmentInfoGrid.AllowUserToDeleteRows = false;
            this._SegmentInfoGrid.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.DisplayedCells;
            this._SegmentInfoGrid.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.DisplayedCells;
            this._SegmentInfoGrid.BackgroundColor = System.Drawing.SystemColors.Window;
            this._SegmentInfoGrid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this._SegmentInfoGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this._SegmentInfoGrid.Location = new System.Drawing.Point(3, 3);
            this._SegmentInfoGrid.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this._SegmentInfoGrid.Name = "_SegmentInfoGrid";
            this._SegmentInfoGrid.RowHeadersVisible = false;
            this._SegmentInfoGrid.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this._SegmentInfoGrid.ShowCellToolTips = false;
            this._SegmentInfoGrid.Size = new System.Drawing.Size(1192, 1145);
            this._SegmentInfoGrid.TabIndex = 47;
            this._toolTip.SetToolTip(this._SegmentInfoGrid, "Double-click on a segment to see rating history and deterioration");
            this._SegmentInfoGrid.Visible = false;
            // 
            // _SegmentHistoryGrid
            // 
            this._SegmentHistoryGrid.AllowUserToAddRows = false;
            this._SegmentHistoryGrid.AllowUserToDeleteRows = false;
            this._SegmentHistoryGrid.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.DisplayedCells;
            this._SegmentHistoryGrid.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.DisplayedCells;
            this._SegmentHistoryGrid.BackgroundColor = System.Drawing.SystemColors.Window;
            this._SegmentHistoryGrid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this._SegmentHistoryGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this._SegmentHistoryGrid.Location = new System.Drawing.Point(3, 3);
            this._SegmentHistoryGrid.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this._SegmentHistoryGrid.Name = "_SegmentHistoryGrid";
            this._SegmentHistoryGrid.RowHeadersVisible = false;
            this._SegmentHistoryGrid.ShowCellToolTips = false;
            this._SegmentHistoryGrid.Size = new System.Drawing.Size(1192, 1145);
            this._SegmentHistoryGrid.TabIndex = 45;
            this._toolTip.SetToolTip(this._SegmentHistoryGrid, "Choose whether to include a rating in the estimation of Current Rating and Remaini" +
        "ng Service Life.");
            this._SegmentHistoryGrid.Visible = false;
            // 
            // _DetRateGrid
            // 
            this._DetRateGrid.AllowUserToAddRows = false;
            this._DetRateGrid.AllowUserToDeleteRows = false;
            this._DetRateGrid.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.DisplayedCells;
            this._DetRateGrid.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.DisplayedCells;
            this._DetRateGrid.BackgroundColor = System.Drawing.SystemColors.Window;
            this._DetRateGrid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this._DetRateGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this._DetRateGrid.Location = new System.Drawing.Point(3, 3);
            this._DetRateGrid.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this._DetRateGrid.Name = "_DetRateGrid";
            this._DetRateGrid.RowHeadersVisible = false;
            this._DetRateGrid.ShowCellToolTips = false;
            this._DetRateGrid.Size = new System.Drawing.Size(1192, 1145);
            this._DetRateGrid.TabIndex = 55;
            this._toolTip.SetToolTip(this._DetRateGrid, "Choose whether to include a rating in the estimation of Current Rating and Remaini" +
        "ng Service Life.");
            this._DetRateGrid.Visible = false;
            // 
            // _AveragesGrid
            // 
            this._AveragesGrid.AllowUserToAddRows = false;
            this._AveragesGrid.AllowUserToDeleteRows = false;
            this._AveragesGrid.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.DisplayedCells;
            this._AveragesGrid.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.DisplayedCells;
            this._AveragesGrid.BackgroundColor = System.Drawing.SystemColors.Window;
            this._AveragesGrid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this._AveragesGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this._AveragesGrid.Location = new System.Drawing.Point(3, 3);
            this._AveragesGrid.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this._AveragesGrid.Name = "_AveragesGrid";
            this._AveragesGrid.RowHeadersVisible = false;
            this._AveragesGrid.ShowCellToolTips = false;
            this._AveragesGrid.Size = new System.Drawing.Size(1192, 1145);
            this._AveragesGrid.TabIndex = 51;
            this._toolTip.SetToolTip(this._AveragesGrid, "Choose whether to include a rating in the estimation of Current Rating and Remaini" +
        "ng Service Life.");
            this._AveragesGrid.Visible = false;
            // 
            // _YearsAtRatingGrid
            // 
            this._YearsAtRatingGrid.AllowUserToAddRows = false;
            this._YearsAtRatingGrid.AllowUserToDeleteRows = false;
            this._YearsAtRatingGrid.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.DisplayedCells;
            this._YearsAtRatingGrid.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.DisplayedCells;
            this._YearsAtRatingGrid.BackgroundColor = System.Drawing.SystemColors.Window;
            this._YearsAtRatingGrid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this._YearsAtRatingGrid.ContextMenuStrip = this._CopyYearsAtColumn;
            this._YearsAtRatingGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this._YearsAtRatingGrid.Location = new System.Drawing.Point(3, 3);
            this._YearsAtRatingGrid.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this._YearsAtRatingGrid.Name = "_YearsAtRatingGrid";
            this._YearsAtRatingGrid.RowHeadersVisible = false;
            this._YearsAtRatingGrid.ShowCellToolTips = false;
            this._YearsAtRatingGrid.Size = new System.Drawing.Size(1192, 1145);
            this._YearsAtRatingGrid.TabIndex = 52;
            this._toolTip.SetToolTip(this._YearsAtRatingGrid, "Choose whether to include a rating in the estimation of Current Rating and Remaini" +
        "ng Service Life.");
            this._YearsAtRatingGrid.Visible = false;
            this._YearsAtRatingGrid.CellMouseDown += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this._YearsAtRatingGrid_CellMouseDown);
            // 
            // _GridTabs
            // 
            this._GridTabs.Controls.Add(this.tabPage1);
            this._GridTabs.Controls.Add(this.tabPage2);
            this._GridTabs.Controls.Add(this.tabPage3);
            this._GridTabs.Controls.Add(this.tabPage4);
            this._GridTabs.Controls.Add(this.tabPage5);
            this._GridTabs.Controls.Add(this.tabPage6);
            this._GridTabs.Controls.Add(this.tabPage7);
            this._GridTabs.Dock = System.Windows.Forms.DockStyle.Fill;
            this._GridTabs.Location = new System.Drawing.Point(0, 0);
            this._GridTabs.Name = "_GridTabs";
            this._GridTabs.SelectedIndex = 0;
            this._GridTabs.Size = new System.Drawing.Size(1206, 1181);
            this._GridTabs.TabIndex = 45;
            // 
            // tabPage1
            // 
            this.tabPage1.Controls.Add(this._OptionsGrid);
            this.tabPage1.Location = new System.Drawing.Point(4, 26);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage1.Size = new System.Drawing.Size(1198, 1151);
            this.tabPage1.TabIndex = 0;
            this.tabPage1.Text = "tabPage1";
            this.tabPage1.UseVisualStyleBackColor = true;
            // 
            // _OptionsGrid
            // 
            this._OptionsGrid.AutoScroll = true;
            this._OptionsGrid.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this._OptionsGrid.CommentsHeight = 35;
            this._OptionsGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this._OptionsGrid.Location = new System.Drawing.Point(3, 3);
            this._OptionsGrid.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this._OptionsGrid.Name = "_OptionsGrid";
            this._OptionsGrid.Size = new System.Drawing.Size(1192, 1145);
            this._OptionsGrid.TabIndex = 48;
            this._OptionsGrid.Text = "Options";
            this._OptionsGrid.Visible = false;
            // 
            // tabPage2
            // 
            this.tabPage2.Controls.Add(this._SegmentInfoGrid);
            this.tabPage2.Location = new System.Drawing.Point(4, 26);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage2.Size = new System.Drawing.Size(1198, 1151);
            this.tabPage2.TabIndex = 1;
            this.tabPage2.Text = "tabPage2";
            this.tabPage2.UseVisualStyleBackColor = true;
            // 
            // tabPage3
            // 
            this.tabPage3.Controls.Add(this._SegmentHistoryGrid);
            this.tabPage3.Location = new System.Drawing.Point(4, 26);
            this.tabPage3.Name = "tabPage3";
            this.tabPage3.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage3.Size = new System.Drawing.Size(1198, 1151);
            this.tabPage3.TabIndex = 2;
            this.tabPage3.Text = "tabPage3";
            this.tabPage3.UseVisualStyleBackColor = true;
            // 
            // tabPage4
            // 
            this.tabPage4.Controls.Add(this._DetRateGrid);
            this.tabPage4.Location = new System.Drawing.Point(4, 26);
            this.tabPage4.Name = "tabPage4";
            this.tabPage4.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage4.Size = new System.Drawing.Size(1198, 1151);
            this.tabPage4.TabIndex = 3;
            this.tabPage4.Text = "tabPage4";
            this.tabPage4.UseVisualStyleBackColor = true;
            // 
            // tabPage5
            // 
            this.tabPage5.Controls.Add(this._AveragesGrid);
            this.tabPage5.Location = new System.Drawing.Point(4, 26);
            this.tabPage5.Name = "tabPage5";
            this.tabPage5.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage5.Size = new System.Drawing.Size(1198, 1151);
            this.tabPage5.TabIndex = 4;
            this.tabPage5.Text = "tabPage5";
            this.tabPage5.UseVisualStyleBackColor = true;
            // 
            // tabPage6
            // 
            this.tabPage6.Controls.Add(this._YearsAtRatingGrid);
            this.tabPage6.Location = new System.Drawing.Point(4, 26);
            this.tabPage6.Name = "tabPage6";
            this.tabPage6.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage6.Size = new System.Drawing.Size(1198, 1151);
            this.tabPage6.TabIndex = 5;
            this.tabPage6.Text = "tabPage6";
            this.tabPage6.UseVisualStyleBackColor = true;
            // 
            // tabPage7
            // 
            this.tabPage7.Controls.Add(this._Export_Button);
            this.tabPage7.Controls.Add(this._ExportCheckList);
            this.tabPage7.Location = new System.Drawing.Point(4, 26);
            this.tabPage7.Name = "tabPage7";
            this.tabPage7.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage7.Size = new System.Drawing.Size(1198, 1151);
            this.tabPage7.TabIndex = 6;
            this.tabPage7.Text = "tabPage7";
            this.tabPage7.UseVisualStyleBackColor = true;
            // 
            // _Export_Button
            // 
            this._Export_Button.Location = new System.Drawing.Point(70, 231);
            this._Export_Button.Name = "_Export_Button";
            this._Export_Button.Size = new System.Drawing.Size(75, 23);
            this._Export_Button.TabIndex = 1;
            this._Export_Button.Text = "Export";
            this._Export_Button.UseVisualStyleBackColor = true;
            this._Export_Button.Click += new System.EventHandler(this._ExportBotton_Click);
            // 
            // _ExportCheckList
            // 
            this._ExportCheckList.CheckOnClick = true;
            this._ExportCheckList.FormattingEnabled = true;
            this._ExportCheckList.Location = new System.Drawing.Point(8, 6);
            this._ExportCheckList.Name = "_ExportCheckList";
            this._ExportCheckList.Size = new System.Drawing.Size(233, 264);
            this._ExportCheckList.TabIndex = 0;
            this._ExportCheckList.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this._ExportCheckList_ItemCheck);
            // 
            // CurveDefinitionDataForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1206, 1181);
            this.Controls.Add(this._GridTabs);
            this.Icon = VELVATEC.Roadsoft.Road.Properties.Resources.detCurve;
            this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.Name = "CurveDefinitionDataForm";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "CurveDefinitionDataForm";
            this._CopyYearsAtColumn.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this._SegmentInfoGrid)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._SegmentHistoryGrid)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._DetRateGrid)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._AveragesGrid)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._YearsAtRatingGrid)).EndInit();
            this._GridTabs.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this._OptionsGrid)).EndInit();
            this.tabPage2.ResumeLayout(false);
            this.tabPage3.ResumeLayout(false);
            this.tabPage4.ResumeLayout(false);
            this.tabPage5.ResumeLayout(false);
            this.tabPage6.ResumeLayout(false);
            this.tabPage7.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        private System.ComponentModel.IContainer components;
        private ToolTip _toolTip;
        /// <summary>
        /// Both this strip and its menu item call the same copy handler; they start disabled until
        /// a right-click selects a column past index 0.
        /// </summary>
        private ContextMenuStrip _CopyYearsAtColumn;
        private ToolStripMenuItem copyColumnReturnToolStripMenuItem;
        private TabControl _GridTabs;
        private TabPage tabPage1;
        private VisualHint.SmartPropertyGrid.PropertyGrid _OptionsGrid;
        private TabPage tabPage2;
        private DataGridView _SegmentInfoGrid;
        private TabPage tabPage3;
        private TabPage tabPage4;
        private TabPage tabPage5;
        private DataGridView _AveragesGrid;
        private TabPage tabPage6;
        private DataGridView _YearsAtRatingGrid;
        private DataGridView _SegmentHistoryGrid;
        private DataGridView _DetRateGrid;
        private TabPage tabPage7;
        private CheckedListBox _ExportCheckList;
        private Button _Export_Button;
   }
}
