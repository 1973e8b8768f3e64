/*
 * Shows the scheduled maintenance records of the road data manager's current segment in a
 * read-only grid, and lets the user add, edit and delete them from buttons, a right-click menu or
 * a double-click. The grid is bound directly to the segment's ScheduledMaintenanceList. It is
 * bound first when the form is shown and again whenever the manager reports a new current segment.
 * Edits go through ScheduledMaintenanceEditForm on a clone, and records with a ProjectID above
 * zero are refused. Without Road write permission every control is disabled, and Dispose unhooks
 * the segment-change handler.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using VELVATEC.Roadsoft.Core;
using VELVATEC.Roadsoft.Road.OM;
using VELVATEC.Roadsoft.Shared;

using DALRINOR.Common.Utils;
using DALRINOR.Roadsoft.Shared.PCL;
using DALRINOR.WinForms.Controls;

namespace VELVATEC.Roadsoft.Road
{
    public class ScheduledMaintenanceForm : RSLDCBaseDockableForm
    {
        private RoadDataManager _RoadDataManager;
        private ViewManager _ViewManager;
        private IContainer components;
        private TableLayoutPanel _TableLayoutPanel;
        private DataGridView _MaintGrid;
        private Button _AddButton;
        private Button _EditButton;
        private ToolTip _ToolTip;
        private ContextMenuStrip _ContextMenu;
        private ToolStripMenuItem _MenuAdd;
        private ToolStripMenuItem _MenuEdit;
        private ToolStripMenuItem _MenuDelete;
        private Button _DeleteButton;
        private System.Windows.Forms.DataGridViewTextBoxColumn Date;
        private System.Windows.Forms.DataGridViewTextBoxColumn SurfaceSubType;
        private System.Windows.Forms.DataGridViewTextBoxColumn Treatment;

        #region Form Methods and Events

        public ScheduledMaintenanceForm(RoadDataManager roadDataManager, ViewManager viewManager)
        {
            InitializeComponent();
            // Images are assigned here, after InitializeComponent, because the buttons and menu
            // items exist only once it has run.
            _EditButton.Image = Properties.Resources.date_edit;
            _MenuAdd.Image = Properties.Resources.date_add;
            _MenuEdit.Image = Properties.Resources.date_edit;
            _MenuDelete.Image = Properties.Resources.delete;
            _AddButton.Image = Properties.Resources.date_add;
            _DeleteButton.Image = Properties.Resources.delete;
            // Selecting the row under the cursor before the menu opens makes Add, Edit and Delete
            // act on the clicked row rather than on a stale selection.
            _ContextMenu.Opening += CellRightClickSelect;
            Utilities.SetDataGridViewDefaults(_MaintGrid);
            // With auto-generation off, only the three designer columns appear, bound by
            // DataPropertyName to ScheduledDate, SurfaceSubType and Treatment.
            _MaintGrid.AutoGenerateColumns = false;
            _RoadDataManager = roadDataManager;
            // This subscription is removed in Dispose; while it exists, the manager holds a
            // reference to this form and calls PopulateData on it.
            _RoadDataManager.CurrentSegmentChanged += _RoadDataManager_SegmentSelectionChanged;
            _ViewManager = viewManager;
            // Passing false suppresses the warning box during construction. Disabling the grid as
            // well blocks double-click editing and the context menu.
            if (!GetWritePermissions(false))
            {
                _AddButton.Enabled = false;
                _EditButton.Enabled = false;
                _DeleteButton.Enabled = false;
                _ContextMenu.Enabled = false;
                _MaintGrid.Enabled = false;
            }
        }

        private void _AddButton_Click(object sender, EventArgs e)
        {
            try
            { AddMaintenance(); }
            catch (Exception ex)
            { CommonUtils.DisplayException(ex, this); }
        }
        /// <summary>
        /// Each row's display rectangle is moved from grid coordinates to form coordinates by
        /// adding the grid's Location, then converted to screen coordinates and compared with the
        /// cursor. For example, a row at (0,22) in a grid located at (3,3) becomes (3,25) before
        /// RectangleToScreen. The comparisons are strict, so a cursor exactly on a row's edge
        /// matches no row.
        /// </summary>
        private void CellRightClickSelect(Object sender, EventArgs e)
        {
            Point point = Cursor.Position;
            foreach (DataGridViewRow row in _MaintGrid.Rows)
            {
                Rectangle rect = _MaintGrid.GetRowDisplayRectangle(row.Index, true);
                rect.X = rect.X + _MaintGrid.Location.X;
                rect.Y = rect.Y + _MaintGrid.Location.Y;
                rect = this.RectangleToScreen(rect);
                if (point.X > rect.X && point.X < rect.X + rect.Width && point.Y > rect.Y && point.Y < rect.Y + rect.Height)
                {
                    // If the clicked row is already selected, the existing multi-row selection is
                    // kept so that Delete still covers every selected row. Otherwise the selection
                    // is replaced by this row alone.
                    if (row.HasSelectedCells() == false)
                    {
                        _MaintGrid.ClearSelection();
                        row.Selected = true;
                        _MaintGrid.CurrentCell = row.Cells[0];
                        break;
                    }
                }
            }
        }

        private void _EditButton_Click(object sender, EventArgs e)
        {
            try
            { EditMaintenance(); }
            catch (Exception ex)
            { CommonUtils.DisplayException(ex, this); }
        }

        private void _DeleteButton_Click(object sender, EventArgs e)
        {
            // No try block is needed here because DeleteMaintenance catches and shows its own
            // exceptions.
            DeleteMaintenance();
        }

        /// <summary>
        /// This is the first binding of the grid; after it, only segment changes rebind.
        /// </summary>
        private void Form_Shown(object sender, EventArgs e)
        {
            try
            { PopulateData(); }
            catch (Exception ex)
            { CommonUtils.DisplayException(ex, this); }
        }

        private void _MenuDelete_Click(object sender, EventArgs e)
        {
            try
            { DeleteMaintenance(); }
            catch (Exception ex)
            { CommonUtils.DisplayException(ex, this); }
        }

        /// <summary>
        /// Repopulate data when current segment changes
        /// </summary>
        /// <param name="previousSegment"></param>
        private void _RoadDataManager_SegmentSelectionChanged(Segment previousSegment)
        {
            try
            {
                PopulateData();
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
        }

        #endregion

        #region Functionality

        private void AddMaintenance()
        {
            try
            {
                // The new record takes the segment's ID and, as a default, its current surface
                // subtype. Nothing is stored if the dialog returns false.
                ScheduledMaintenance maintenance = new ScheduledMaintenance(_RoadDataManager.CurrentSegment.ID);
                maintenance.SurfaceSubType = _RoadDataManager.CurrentSegment.SurfaceSubtype;
                if (!ScheduledMaintenanceEditForm.AddNew(maintenance))
                    return;

                // The list is copied, extended and sorted by ScheduledMaintenance's own
                // comparison. It is then refilled in place by inserting each item at index 0, so
                // it ends up in reverse sorted order: sorted [A,B,C] becomes [C,B,A]. Refilling
                // the same list keeps the grid's DataSource unchanged.
                List<ScheduledMaintenance> items = _RoadDataManager.CurrentSegment.ScheduledMaintenanceList.ToList();
                items.Add(maintenance);
                items.Sort();

                _RoadDataManager.CurrentSegment.ScheduledMaintenanceList.Clear();
                foreach (ScheduledMaintenance sMaint in items)
                {
                    _RoadDataManager.CurrentSegment.ScheduledMaintenanceList.Insert(0, sMaint);
                }

                _MaintGrid.Refresh();

            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
        }

        private void DeleteMaintenance()
        {
            if (_MaintGrid.Rows.Count == 0)
                return;
            if (_MaintGrid.SelectedRows.Count == 0)
                return;
            if (MessageBox.Show(this, "Delete selected Scheduled Maintenance(s)? ", "Delete Scheduled Maintenance(s)",
                 MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                return;
            List<ScheduledMaintenance> rowlist = new List<ScheduledMaintenance>();

            try
            {

                // Setting CurrentCell makes CurrentRow this row, so its bound record can be read.
                // Each project-linked record gets its own error box and is skipped.
                foreach (DataGridViewRow selectedRow in _MaintGrid.SelectedRows)
                {
                    _MaintGrid.CurrentCell = selectedRow.Cells[0];
                    ScheduledMaintenance sMaint = _MaintGrid.CurrentRow.DataBoundItem as ScheduledMaintenance;
                    if (sMaint.ProjectID > 0)
                    {
                        MessageBox.Show(this, "This Scheduled Maintenance record:" + Environment.NewLine + sMaint.ToString() + Environment.NewLine +
                                      " cannot be deleted here as there is a Project related to it. You must use the Project Builder to delete this record.", "Delete Scheduled Maintenance",
                                                MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                    else
                    {
                        rowlist.Add(sMaint);
                    }
                }

                // Records are deleted in a second pass because removing them from the bound list
                // changes the grid's rows while SelectedRows is being enumerated.
                foreach (ScheduledMaintenance sMaint in rowlist)
                {
                    sMaint.Delete();
                    _RoadDataManager.CurrentSegment.ScheduledMaintenanceList.Remove(sMaint);
                }
            }
            catch (Exception e)
            {
                CommonUtils.DisplayException(e, this);
            }
        }

        /// <summary>
        /// Edit the selected item in the table.
        /// </summary>
        private void EditMaintenance()
        {
            try
            {
                //nothing to edit here
                if (_MaintGrid.Rows.Count == 0)
                {
                    return;
                }
                ScheduledMaintenance maintenance = _MaintGrid.CurrentRow.DataBoundItem as ScheduledMaintenance;
                if (maintenance == null)
                {
                    return;
                }
                if (maintenance.ProjectID > 0)
                {
                    MessageBox.Show(this, "This Scheduled Maintenance record cannot be edited here as there is a Project related to it. You must use the Project Builder to edit this record.", "Edit Scheduled Maintenance",
                                                MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
                // The dialog works on a clone, so cancelling leaves the bound record untouched.
                // Only when Edit returns true are the three displayed fields copied back.
                ScheduledMaintenance cloneMaintenance = maintenance.Clone();
                if (!ScheduledMaintenanceEditForm.Edit(cloneMaintenance))
                    return;

                // An ID equal to DELETED_MAINT on the clone means the record was deleted in the
                // dialog. The original is then only removed from the list, without Delete being
                // called here.
                if (cloneMaintenance.ID == ScheduledMaintenance.DELETED_MAINT)
                {
                    _RoadDataManager.CurrentSegment.ScheduledMaintenanceList.Remove(maintenance);
                }
                else
                {
                    maintenance.ScheduledDate = cloneMaintenance.ScheduledDate;
                    maintenance.SurfaceSubType = cloneMaintenance.SurfaceSubType;
                    maintenance.Treatment = cloneMaintenance.Treatment;
                }
            }
            catch (Exception e)
            {
                CommonUtils.DisplayException(e, this);
            }
        }

        /// <summary>
        /// Populate the table with data entries from the list. 
        /// </summary>
        private void PopulateData()
        {
            // The grid is unbound first so that it shows nothing when there is no current segment.
            _MaintGrid.DataSource = null;
            if (_RoadDataManager.CurrentSegment == null)
                return;
            _MaintGrid.DataSource = _RoadDataManager.CurrentSegment.ScheduledMaintenanceList;

        }

        /// <summary>
        /// Access is granted only when the Road module permission is exactly Write; any other value
        /// returns false, and a warning is shown only if showMessage is true.
        /// </summary>
        private bool GetWritePermissions(bool showMessage)
        {
            if (CoreUtils.GlobalUserInfo[RoadsoftModuleType.Road] != ModulePermissions.Write)
            {
                if (showMessage)
                    MessageBox.Show("You do not have write permissions for the Road Layer", "Permission Denied.",
                            MessageBoxButtons.OK, MessageBoxIcon.Warning);

                return false;
            }
            else
                return true;
        }

        /// <summary>
        /// The handler is unhooked inside its own try block, and any exception is traced rather
        /// than thrown, so base.Dispose always runs.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                    components.Dispose();

                if (_RoadDataManager != null)
                {
                    try
                    {
                        _RoadDataManager.CurrentSegmentChanged -= _RoadDataManager_SegmentSelectionChanged;
                    }
                    catch (Exception ex)
                    {
                        Trace.WriteLine("Swallowed exception (" + ex.GetType().Name
                                        + ") unhooking _RoadDataManager.SelectionChanged: " + ex.ToString(),
                                        typeof(ScheduledMaintenanceForm).Name);
                    }
                }
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout: a 2×4 table with the grid spanning all four rows of column 0, and Add,
        /// Edit and Delete in rows 0 to 2 of column 1. Double-clicking the grid and the Edit menu
        /// item both reuse _EditButton_Click, the Add menu item reuses _AddButton_Click, and the
        /// Shown event triggers the first PopulateData. All three columns are read-only and not
        /// sortable, so the row order is whatever order the bound list holds.
        /// </summary>
        private void InitializeComponent()
        {
            components = new Container();
            _TableLayoutPanel = new TableLayoutPanel();
            _EditButton = new Button();
            _MaintGrid = new DataGridView();
            _ContextMenu = new ContextMenuStrip(components);
            _MenuAdd = new ToolStripMenuItem();
            _MenuEdit = new ToolStripMenuItem();
            _MenuDelete = new ToolStripMenuItem();
            _AddButton = new Button();
            _DeleteButton = new Button();
            _ToolTip = new ToolTip(components);
            Date = new System.Windows.Forms.DataGridViewTextBoxColumn();
            SurfaceSubType = new System.Windows.Forms.DataGridViewTextBoxColumn();
            Treatment = new System.Windows.Forms.DataGridViewTextBoxColumn();
            _TableLayoutPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(_MaintGrid)).BeginInit();
            _ContextMenu.SuspendLayout();
            SuspendLayout();
            // 
            // _TableLayoutPanel
            // 
            _TableLayoutPanel.ColumnCount = 2;
            _TableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            _TableLayoutPanel.ColumnStyles.Add(new ColumnStyle());
            _TableLayoutPanel.Controls.Add(_EditButton, 1, 1);
            _TableLayoutPanel.Controls.Add(_MaintGrid, 0, 0);
            _TableLayoutPanel.Controls.Add(_AddButton, 1, 0);
            _TableLayoutPanel.Controls.Add(_DeleteButton, 1, 2);
            _TableLayoutPanel.Dock = DockStyle.Fill;
            _TableLayoutPanel.Location = new Point(0, 0);
            _TableLayoutPanel.Name = "_TableLayoutPanel";
            _TableLayoutPanel.RowCount = 4;
            _TableLayoutPanel.RowStyles.Add(new RowStyle());
            _TableLayoutPanel.RowStyles.Add(new RowStyle());
            _TableLayoutPanel.RowStyles.Add(new RowStyle());
            _TableLayoutPanel.RowStyles.Add(new RowStyle());
            _TableLayoutPanel.Size = new Size(525, 357);
            _TableLayoutPanel.TabIndex = 1;
            // 
            // _EditButton
            // 
            _EditButton.AutoSize = true;
            _EditButton.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            _EditButton.Dock = DockStyle.Fill;
            _EditButton.Location = new Point(472, 42);
            _EditButton.Margin = new Padding(1);
            _EditButton.Name = "_EditButton";
            _EditButton.Size = new Size(52, 39);
            _EditButton.TabIndex = 2;
            _EditButton.Text = "Edit";
            _EditButton.TextImageRelation = TextImageRelation.ImageAboveText;
            _ToolTip.SetToolTip(_EditButton, "Edit selected Scheduled Maintenance");
            _EditButton.UseVisualStyleBackColor = true;
            _EditButton.Click += _EditButton_Click;
            // 
            // _MaintGrid
            // 
            _MaintGrid.AllowUserToAddRows = false;
            _MaintGrid.AllowUserToDeleteRows = false;
            _MaintGrid.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.AllCells;
            _MaintGrid.ColumnHeadersBorderStyle = DataGridViewHeaderBorderStyle.Sunken;
            _MaintGrid.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            _MaintGrid.Columns.AddRange(new DataGridViewColumn[] {
            Date,
            SurfaceSubType,
            Treatment});
            _MaintGrid.ContextMenuStrip = _ContextMenu;
            _MaintGrid.Dock = DockStyle.Fill;
            _MaintGrid.EditMode = DataGridViewEditMode.EditOnKeystroke;
            _MaintGrid.Location = new Point(3, 3);
            _MaintGrid.Name = "_MaintGrid";
            _MaintGrid.ReadOnly = true;
            _MaintGrid.RowHeadersVisible = false;
            _TableLayoutPanel.SetRowSpan(_MaintGrid, 4);
            _MaintGrid.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            _MaintGrid.Size = new Size(465, 351);
            _MaintGrid.TabIndex = 0;
            _MaintGrid.DoubleClick += _EditButton_Click;
            // 
            // _ContextMenu
            // 
            _ContextMenu.Items.AddRange(new ToolStripItem[] {
            _MenuAdd,
            _MenuEdit,
            _MenuDelete});
            _ContextMenu.Name = "_ContextMenu";
            _ContextMenu.Size = new Size(238, 70);
            // 
            // _MenuAdd
            // 
            _MenuAdd.Name = "_MenuAdd";
            _MenuAdd.Size = new Size(237, 22);
            _MenuAdd.Text = "Add Scheduled Maintenance...";
            _MenuAdd.Click += _AddButton_Click;
            // 
            // _MenuEdit
            // 
            _MenuEdit.Name = "_MenuEdit";
            _MenuEdit.Size = new Size(237, 22);
            _MenuEdit.Text = "Edit Scheduled Maintenance...";
            _MenuEdit.Click += _EditButton_Click;
            // 
            // _MenuDelete
            // 
            _MenuDelete.Name = "_MenuDelete";
            _MenuDelete.Size = new Size(237, 22);
            _MenuDelete.Text = "Delete Scheduled Maintenance";
            _MenuDelete.Click += _MenuDelete_Click;
            // 
            // _AddButton
            // 
            _AddButton.AutoSize = true;
            _AddButton.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            _AddButton.Dock = DockStyle.Fill;
            _AddButton.Location = new Point(472, 1);
            _AddButton.Margin = new Padding(1);
            _AddButton.Name = "_AddButton";
            _AddButton.Size = new Size(52, 39);
            _AddButton.TabIndex = 1;
            _AddButton.Text = "Add";
            _AddButton.TextImageRelation = TextImageRelation.ImageAboveText;
            _ToolTip.SetToolTip(_AddButton, "Add Scheduled Maintenance");
            _AddButton.UseVisualStyleBackColor = true;
            _AddButton.Click += _AddButton_Click;
            // 
            // _DeleteButton
            // 
            _DeleteButton.AutoSize = true;
            _DeleteButton.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            _DeleteButton.Dock = DockStyle.Fill;
            _DeleteButton.Location = new Point(474, 85);
            _DeleteButton.Name = "_DeleteButton";
            _DeleteButton.Size = new Size(48, 39);
            _DeleteButton.TabIndex = 3;
            _DeleteButton.Text = "Delete";
            _DeleteButton.TextImageRelation = TextImageRelation.ImageAboveText;
            _DeleteButton.UseVisualStyleBackColor = true;
            _DeleteButton.Click += _DeleteButton_Click;
            // 
            // Date
            // 
            this.Date.DataPropertyName = "ScheduledDate";
            this.Date.HeaderText = "Date";
            this.Date.MinimumWidth = 45;
            this.Date.Name = "Date";
            this.Date.ReadOnly = true;
            this.Date.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.Date.Width = 45;
            // 
            // SurfaceSubType
            // 
            this.SurfaceSubType.DataPropertyName = "SurfaceSubType";
            this.SurfaceSubType.HeaderText = "Surface Type";
            this.SurfaceSubType.Name = "SurfaceSubType";
            this.SurfaceSubType.ReadOnly = true;
            this.SurfaceSubType.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.SurfaceSubType.Width = 77;
            // 
            // Treatment
            // 
            this.Treatment.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.Treatment.DataPropertyName = "Treatment";
            this.Treatment.FillWeight = 114.2857F;
            this.Treatment.HeaderText = "Treatment";
            this.Treatment.Name = "Treatment";
            this.Treatment.ReadOnly = true;
            this.Treatment.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // ScheduledMaintenanceForm
            // 
            this.AutoHidePortion = 0.5D;
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(525, 357);
            this.CloseButton = false;
            this.CloseButtonVisible = false;
            Controls.Add(_TableLayoutPanel);
            Icon = global::VELVATEC.Roadsoft.Road.Properties.Resources.scheduled_maint_icon;
            Name = "ScheduledMaintenanceForm";
            Text = "Scheduled Maint.";
            Shown += Form_Shown;
            _TableLayoutPanel.ResumeLayout(false);
            _TableLayoutPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(_MaintGrid)).EndInit();
            _ContextMenu.ResumeLayout(false);
            ResumeLayout(false);

        }
    }
    #endregion
}
