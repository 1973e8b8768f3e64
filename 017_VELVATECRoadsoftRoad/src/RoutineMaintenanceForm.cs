/*
 * Shows the routine maintenance records for the road segment currently selected in the road data
 * manager, in a read-only grid, and lets users with read-write permission add, edit and delete
 * records and edit the list of activity types. Each time the manager raises CurrentSegmentChanged,
 * the grid is rebuilt from the database for the new segment. Add, edit and delete go through modal
 * editor dialogs, then call static RoutineMaintenance save or delete methods and reload the grid.
 * The list of available types held by the kind column also decides whether adding is possible:
 * with no types, Add opens the type editor instead, and a hover tip explains the disabled Add
 * button. A write-permission flag, read once at construction, gates the editing controls.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

using VELVATEC.Roadsoft.Road.OM;
using DALRINOR.WinForms.Controls;

namespace VELVATEC.Roadsoft.Road
{
    public partial class RoutineMaintenanceForm : Shared.RSLDCBaseDockableForm
    {
        #region Public Methods

        public RoutineMaintenanceForm(RoadDataManager roadDataManager, VELVATEC.Roadsoft.Core.ViewManager viewManager)
        {
            // The view manager is stored but not read anywhere else in this form.
            this._ViewManager = viewManager;

            // The designer must run first, because InitializeControls and the icon assignments
            // below reach into the controls it creates.
            InitializeComponent();

            //Use Icons
            this._AddButton.Image = Shared.Properties.Resources.add;
            this.AddToolStripMenuItem.Image = Shared.Properties.Resources.add;
            this.EditToolStripMenuItem.Image = Properties.Resources.table_edit;
            this.DeleteToolStripMenuItem.Image = Properties.Resources.delete;
            this._EditButton.Image = Properties.Resources.table_edit;
            this._EditKindsButton.Image = Properties.Resources.table_edit;

            // Opening the context menu first selects the row under the mouse, so Edit and Delete
            // act on the row that was right-clicked.
            this._ContextMenu.Opening += new System.ComponentModel.CancelEventHandler(this.CellRightClickSelect);

            // UpdateControls runs inside this call before _RW_Enabled is assigned further down, so
            // at this point it leaves the buttons as the designer set them.
            this.InitializeControls();

            this._RoadDataManager = roadDataManager;

            // The form reloads its grid on every segment change; Dispose detaches this handler so
            // the manager stops calling into the form.
            this._RoadDataManager.CurrentSegmentChanged += new RoadDataManager.CurrentSegmentChangedEventHandler(_RoadDataManager_SegmentSelectionChanged);

            this._RoutineMaintenanceGrid.AutoGenerateColumns = false;
            DALRINOR.WinForms.Controls.Utilities.SetDataGridViewDefaults(this._RoutineMaintenanceGrid);

            this._AddButtonVisualTipProvider.Renderer = new Skybound.VisualTips.Rendering.VisualTipOfficeRenderer();
            this._AddButtonVisualTipProvider.DisplayMode = Skybound.VisualTips.VisualTipDisplayMode.NormalVisual;

            Skybound.VisualTips.VisualTip _AddButtonVisualTip = new Skybound.VisualTips.VisualTip();

            _AddButtonVisualTip.Title = "Add Routine Maintenance";
            // The tip text quotes the kinds button's current caption, so renaming that button
            // keeps the message accurate.
            _AddButtonVisualTip.Text = "No Types of Routine Maintenance are created. Create Types of Routine Maintenance by clicking '" + this._EditKindsButton.Text + "' button.";
            _AddButtonVisualTip.Font = new System.Drawing.Font(_AddButtonVisualTip.Font, System.Drawing.FontStyle.Regular);
            _AddButtonVisualTip.TitleImage = System.Drawing.SystemIcons.Warning.ToBitmap();
            _AddButtonVisualTipProvider.SetVisualTip(_AddButton, _AddButtonVisualTip);

            // Passing false reads the permission without showing a message box during
            // construction.
            this._RW_Enabled = this.GetWritePermissions(false);
            if(!this._RW_Enabled)
            {
                this.AddToolStripMenuItem.Enabled = false;
                this.EditToolStripMenuItem.Enabled = false;
                this.DeleteToolStripMenuItem.Enabled = false;

                this._AddButton.Enabled = false;
                this._EditButton.Enabled = false;
                this._ContextMenu.Enabled = false;
                this._EditKindsButton.Enabled = false;
            }
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Rebuilds the grid from the database for the manager's current segment, copying that
        /// segment's fields into a maintenance segment (PR and Lanes are cast to int).
        /// </summary>
        private void PopulateData()
        {
            try
            {
                // The source is cleared before the query, so if the query throws, the grid is left
                // empty rather than showing the previous segment's rows.
                this._RoutineMaintenanceGrid.DataSource = null;
                VELVATEC.Roadsoft.Road.OM.RoutineMaintenance.Segment maintenanceSegment = new VELVATEC.Roadsoft.Road.OM.RoutineMaintenance.Segment
                (
                    (int)this._RoadDataManager.CurrentSegment.PR,
                    this._RoadDataManager.CurrentSegment.BMP,
                    this._RoadDataManager.CurrentSegment.EMP,
                    this._RoadDataManager.CurrentSegment.UID,
                    this._RoadDataManager.CurrentSegment.FromDescription,
                    this._RoadDataManager.CurrentSegment.ToDescription,
                    (int)this._RoadDataManager.CurrentSegment.Lanes,
                    this._RoadDataManager.CurrentSegment.Width
                );
                this._RoutineMaintenanceGrid.DataSource = VELVATEC.Roadsoft.Road.OM.RoutineMaintenance.GetAllRoutineMaintenance(maintenanceSegment);
            }
            catch (Exception ex)
            {
                // Any failure while building the segment or loading the records ends here as an
                // error box, and the form stays open.
                MessageBox.Show("Error loading data from database:\n" + ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Configures the combo columns, which are located by COLUMN_ID and so depend on the
        /// designer adding them in the order FinishDate, Type, Status.
        /// </summary>
        private void InitializeControls()
        {
            this._RoutineMaintenanceGrid.AutoGenerateColumns = false;

            // kind column
            DataGridViewComboBoxColumn maintenanceKindColumn = this._RoutineMaintenanceGrid.Columns[(int)COLUMN_ID.KIND] as DataGridViewComboBoxColumn;
            // Hiding the drop-down arrow makes the combo columns look like plain text cells in the
            // read-only grid.
            maintenanceKindColumn.DisplayStyle = DataGridViewComboBoxDisplayStyle.Nothing;
            maintenanceKindColumn.ValueType = typeof(RoutineMaintenance.KindInformation);
            maintenanceKindColumn.DataPropertyName = "Kind";
            // With "Self" as the value member, each cell's value is the KindInformation object
            // itself, and its Name property is what is shown.
            maintenanceKindColumn.ValueMember = "Self";
            maintenanceKindColumn.DisplayMember = "Name";
            this.PopulateAvailableKinds();

            // status column
            DataGridViewComboBoxColumn statusTypeColumn = this._RoutineMaintenanceGrid.Columns[(int)COLUMN_ID.STATUS] as DataGridViewComboBoxColumn;
            statusTypeColumn.DisplayStyle = DataGridViewComboBoxDisplayStyle.Nothing;
            // The status combo lists every StatusId value, so a new enum member appears in the
            // column without further changes here.
            statusTypeColumn.DataSource = Enum.GetValues(typeof(RoutineMaintenance.StatusId));
            statusTypeColumn.ValueType = typeof(RoutineMaintenance.StatusId);

            this.UpdateControls();
        }

        /// <summary>
        /// Returns false when the kind column has no list source, when its source is not a List of
        /// KindInformation, or when that list is empty.
        /// </summary>
        private bool HasAvailableKinds()
        {
            return (this._RoutineMaintenanceGrid.Columns[(int)COLUMN_ID.KIND] as DataGridViewComboBoxColumn).DataSource is List<RoutineMaintenance.KindInformation> kindInformation && kindInformation.Count > 0;
        }

        /// <summary>
        /// The query result is materialized with ToList, which is the type HasAvailableKinds tests
        /// for.
        /// </summary>
        private void PopulateAvailableKinds()
        {
            (this._RoutineMaintenanceGrid.Columns[(int)COLUMN_ID.KIND] as DataGridViewComboBoxColumn).DataSource = RoutineMaintenance.GetAvailableTypes().ToList();
        }

        private void _AddButton_Click(object sender, EventArgs e)
        {
            AddKind();
        }

        private void AddToolStripMenuItem_Click(object sender, EventArgs e)
        {
            AddKind();
        }

        /// <summary>
        /// Shared by the Add button and the Add menu item.
        /// </summary>
        private void AddKind()
        {
            // check if there are any kinds to add before adding one
            // if none then edit the kinds
            if (this.HasAvailableKinds())
            {
                RoutineMaintenance routineMaintenance = new RoutineMaintenance();
                // A new record starts at Pending, with a location built from the segment's two
                // descriptions, for example "Main St to 5th Ave".
                routineMaintenance.Location = this._RoadDataManager.CurrentSegment.FromDescription + " to " + this._RoadDataManager.CurrentSegment.ToDescription;
                routineMaintenance.Status = RoutineMaintenance.StatusId.Pending;

                RoutineMaintenanceEditForm routineMaintenanceEditForm = new RoutineMaintenanceEditForm(routineMaintenance);
                if (routineMaintenanceEditForm.ShowDialog() == DialogResult.OK)
                {
                    // The record is saved against the current segment only when the dialog returns
                    // OK; on cancel nothing is written and the grid is not reloaded.
                    RoutineMaintenance.Save(routineMaintenance, this._RoadDataManager.CurrentSegment);
                    this.PopulateData();
                }
            }
            else
            {
                this.EditKinds();
            }
        }

        /// <summary>
        /// Converts each row's display rectangle from grid coordinates to form coordinates by
        /// adding the grid's location, then to screen coordinates. For example, a row at (0,22)
        /// that is 431 by 22 pixels, in a grid at (3,3), on a form whose client origin is at screen
        /// point (100,200), spans (103,225) to (534,247). A cursor at (150,230) falls inside that
        /// span.
        /// </summary>
        private void CellRightClickSelect(object sender, EventArgs e)
        {
            Point curMousePosition = Cursor.Position;
            foreach (DataGridViewRow item in this._RoutineMaintenanceGrid.Rows)
            {
                Rectangle r = this._RoutineMaintenanceGrid.GetRowDisplayRectangle(item.Index, true);
                r.X += this._RoutineMaintenanceGrid.Location.X;
                r.Y += this._RoutineMaintenanceGrid.Location.Y;
                r = this.RectangleToScreen(r);
                // The comparisons are strict, so a cursor exactly on a row's border matches no
                // row. A row that already has selected cells is left as it is.
                if (curMousePosition.X > r.X && curMousePosition.X < r.X + r.Width && curMousePosition.Y > r.Y && curMousePosition.Y < r.Y + r.Height && !item.HasSelectedCells())
                {
                    this._RoutineMaintenanceGrid.ClearSelection();
                    item.Selected = true;
                    // Setting CurrentCell as well keeps GetSelected, which reads the current cell,
                    // in step with the visible selection.
                    this._RoutineMaintenanceGrid.CurrentCell = item.Cells[0];
                    break;
                }
            }
        }

        private void _EditButton_Click(object sender, EventArgs e)
        {
            // The grid has MultiSelect off, so this loop handles at most one row.
            foreach (DataGridViewRow item in this._RoutineMaintenanceGrid.SelectedRows)
            {
                RoutineMaintenance routineMaintenanceItem = item.DataBoundItem as RoutineMaintenance;

                if (routineMaintenanceItem != null)
                {
                    if (this._RW_Enabled) // only if the user has edit ability
                    {
                        RoutineMaintenanceEditForm routineMaintenanceEditform = new RoutineMaintenanceEditForm(routineMaintenanceItem);
                        if (routineMaintenanceEditform.ShowDialog() == DialogResult.OK)
                        {

                            if (routineMaintenanceEditform.DataStatus == RoutineMaintenanceEditForm.DATA_STATUS.DATA_EDITED)
                            {
                                // This save is called without a segment, unlike the save in
                                // AddKind, because the record already exists.
                                RoutineMaintenance.Save(routineMaintenanceItem);
                            }
                            else if (routineMaintenanceEditform.DataStatus == RoutineMaintenanceEditForm.DATA_STATUS.REMOVE_REQUEST)
                            {
                                // RemoveFromDAL picks the record through the grid's current cell,
                                // not through the loop variable.
                                this.RemoveFromDAL();
                            }
                        }

                    }
                    else
                    {

                        // Without write permission the editor still opens, for viewing; its result
                        // is not saved either way.
                        RoutineMaintenanceEditForm routineMaintenanceEditform = new RoutineMaintenanceEditForm(routineMaintenanceItem);
                        if (routineMaintenanceEditform.ShowDialog() == DialogResult.OK)
                            return;


                    }
                }
            }
        }

        private void _EditKindsButton_Click(object sender, EventArgs e)
        {
            EditKinds();
        }

        private void EditToolStripMenuItem_Click(object sender, EventArgs e)
        {
            EditKinds();
        }

        /// <summary>
        /// The kinds editor is modal, so the refresh below runs only after it closes. Reloading the
        /// kinds list lets HasAvailableKinds see newly created types and re-enable Add.
        /// </summary>
        private void EditKinds()
        {
            VELVATEC.Roadsoft.Road.Forms.RoutineMaintenanceKindForm routineMaintenanceKindEditor = new VELVATEC.Roadsoft.Road.Forms.RoutineMaintenanceKindForm();
            routineMaintenanceKindEditor.ShowDialog();
            // refresh the available kinds
            this.PopulateAvailableKinds();
            // update controls
            this.UpdateControls();
        }

        private void _RoutineMaintenanceGrid_SelectionChanged(object sender, EventArgs e)
        {
            this.UpdateControls();
        }

        private void RoutineMaintenanceForm_Shown(object sender, EventArgs e)
        {
        }

        private void _RoadDataManager_SegmentSelectionChanged(Segment previousSegment)
        {
            this.PopulateData();
        }

        /// <summary>
        /// Changes nothing without write permission, so controls the constructor disabled stay
        /// disabled. Add follows whether any types exist; Edit and Delete follow whether a row is
        /// selected.
        /// </summary>
        private void UpdateControls()
        {
            if (this._RW_Enabled)
            {
                this._AddButton.Enabled = this.HasAvailableKinds();
                this.AddToolStripMenuItem.Enabled  = this.HasAvailableKinds();
                this._EditButton.Enabled = this._RoutineMaintenanceGrid.SelectedRows.Count > 0;
                this.EditToolStripMenuItem.Enabled = this._RoutineMaintenanceGrid.SelectedRows.Count > 0;
                this.DeleteToolStripMenuItem.Enabled = this._RoutineMaintenanceGrid.SelectedRows.Count > 0;

            }
        }

        /// <summary>
        /// The warning tip is shown only while Add is disabled, which happens when no activity
        /// types exist.
        /// </summary>
        private void _AddButtonPanel_MouseHover(object sender, EventArgs e)
        {
            if (!this._AddButtonVisualTipProvider.IsTipDisplayed && !this._AddButton.Enabled)
                this._AddButtonVisualTipProvider.ShowTip(this._AddButton, Skybound.VisualTips.VisualTipDisplayOptions.AllowInteraction | Skybound.VisualTips.VisualTipDisplayOptions.HideOnClick | Skybound.VisualTips.VisualTipDisplayOptions.HideWhenInactive | Skybound.VisualTips.VisualTipDisplayOptions.Fade);
        }

        private void DeleteToolStripMenuItem_Click(object sender, EventArgs e)
        {
            
            // Without a current cell there is no record to count segments for or to delete.
            if (this._RoutineMaintenanceGrid.CurrentCell == null)
                return;
            if (MessageBox.Show("There are "+ this.GetSelected().Segments.Count + " segment(s) associated with this RoutineMaintenance.\nDelete Routine Maintenance Activity From Database?", "Delete Routine Maintenance", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes) 
               this.RemoveFromDAL();
            
        }

        /// <summary>
        /// Removes the record from the bound list, deletes it from the database, then reloads the
        /// grid and re-evaluates the buttons for the new selection.
        /// </summary>
        private void RemoveFromDAL()
        {

            // A null result (no current cell) ends here before anything is deleted.
            RoutineMaintenance rm = this.GetSelected();
            if (rm == null)
                return;
            else 
                ((List<RoutineMaintenance>)this._RoutineMaintenanceGrid.DataSource).Remove(rm);
            RoutineMaintenance.DeleteFromDatabase(rm);
            this.PopulateData();
            this.UpdateControls();
        }

        /// <summary>
        /// Maps the current cell's row index into the List the grid is bound to; returns null when
        /// no cell is current.
        /// </summary>
        private RoutineMaintenance GetSelected()
        {
            RoutineMaintenance rMaint = null;
          
            if (this._RoutineMaintenanceGrid.CurrentCell != null)
                rMaint = ((List<RoutineMaintenance>)this._RoutineMaintenanceGrid.DataSource)[this._RoutineMaintenanceGrid.CurrentCell.RowIndex] as RoutineMaintenance;
            return rMaint;
        }

        private bool GetWritePermissions(bool showMessage)
        {
            // Any permission for the road module other than ReadWrite, such as read-only, counts
            // as no write access.
            if (Core.CoreUtils.GlobalUserInfo[DALRINOR.Roadsoft.Shared.PCL.RoadsoftModuleType.Road] != DALRINOR.Roadsoft.Shared.PCL.ModulePermissions.ReadWrite)
            {
                if (showMessage)
                {
                    MessageBox.Show("You do not have write permissions for the Road Layer", "Permission Denied.", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                }
                return false;
            }
            else
            {
                return true;
            }
        }

        #endregion

        #region Member Variables/Properties

        /// <summary>
        /// Indexes into the grid's Columns collection; these values must match the order in which
        /// InitializeComponent adds the columns.
        /// </summary>
        private enum COLUMN_ID
        {
            ENDDATE = 0,
            KIND = 1,
            STATUS = 2,
        }

        private RoadDataManager _RoadDataManager;
        private VELVATEC.Roadsoft.Core.ViewManager _ViewManager;
        /// <summary>
        /// Created when the field is initialized, so it already exists when the constructor
        /// configures it.
        /// </summary>
        private Skybound.VisualTips.VisualTipProvider _AddButtonVisualTipProvider = new Skybound.VisualTips.VisualTipProvider();
        /// <summary>
        /// Set once in the constructor; it gates UpdateControls and decides whether the edit
        /// dialog's result is saved.
        /// </summary>
        private bool _RW_Enabled;
        #endregion

        #region Disposable Members

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // The segment handler is detached only on explicit disposal. Without that step the
            // data manager, which holds a reference through the event, would keep calling
            // PopulateData on this form.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
                if (this._RoadDataManager != null)
                    this._RoadDataManager.CurrentSegmentChanged -= _RoadDataManager_SegmentSelectionChanged;
            }
            base.Dispose(disposing);
        }

        #endregion

        #region Auto Generated Code

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RoutineMaintenanceForm));
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this._RoutineMaintenanceGrid = new System.Windows.Forms.DataGridView();
            this.FinishDate = new DALRINOR.WinForms.Controls.DataGridCalendarColumn();
            this.Type = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.Status = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this._ContextMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.AddToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.EditToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.DeleteToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            this._AddButton = new System.Windows.Forms.Button();
            this._EditButton = new System.Windows.Forms.Button();
            this.splitter1 = new System.Windows.Forms.Splitter();
            this._EditKindsButton = new System.Windows.Forms.Button();
            this._SuperTooltip = new C1.Win.C1SuperTooltip.C1SuperTooltip(this.components);
            this.tableLayoutPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._RoutineMaintenanceGrid)).BeginInit();
            this._ContextMenu.SuspendLayout();
            this.flowLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.AutoSize = true;
            this.tableLayoutPanel1.ColumnCount = 2;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel1.Controls.Add(this._RoutineMaintenanceGrid, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.flowLayoutPanel1, 1, 0);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 1;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(523, 298);
            this.tableLayoutPanel1.TabIndex = 1;
            // 
            // _RoutineMaintenanceGrid
            // 
            this._RoutineMaintenanceGrid.AllowUserToAddRows = false;
            this._RoutineMaintenanceGrid.AllowUserToDeleteRows = false;
            this._RoutineMaintenanceGrid.AllowUserToResizeRows = false;
            this._RoutineMaintenanceGrid.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.AllCells;
            this._RoutineMaintenanceGrid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this._RoutineMaintenanceGrid.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.FinishDate,
            this.Type,
            this.Status});
            this._RoutineMaintenanceGrid.ContextMenuStrip = this._ContextMenu;
            this._RoutineMaintenanceGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this._RoutineMaintenanceGrid.Location = new System.Drawing.Point(3, 3);
            this._RoutineMaintenanceGrid.MultiSelect = false;
            this._RoutineMaintenanceGrid.Name = "_RoutineMaintenanceGrid";
            this._RoutineMaintenanceGrid.ReadOnly = true;
            this._RoutineMaintenanceGrid.RowHeadersVisible = false;
            this._RoutineMaintenanceGrid.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this._RoutineMaintenanceGrid.Size = new System.Drawing.Size(431, 292);
            this._RoutineMaintenanceGrid.TabIndex = 2;
            this._RoutineMaintenanceGrid.SelectionChanged += new System.EventHandler(this._RoutineMaintenanceGrid_SelectionChanged);
            // 
            // FinishDate
            // 
            this.FinishDate.DataPropertyName = "FinishDate";
            this.FinishDate.HeaderText = "Finish Date";
            this.FinishDate.Name = "FinishDate";
            this.FinishDate.ReadOnly = true;
            this.FinishDate.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            this.FinishDate.Width = 85;
            // 
            // Type
            // 
            this.Type.DataPropertyName = "Kind";
            this.Type.HeaderText = "Activity";
            this.Type.Name = "Type";
            this.Type.ReadOnly = true;
            this.Type.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            this.Type.Width = 66;
            // 
            // Status
            // 
            this.Status.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.Status.DataPropertyName = "Status";
            this.Status.HeaderText = "Status";
            this.Status.Name = "Status";
            this.Status.ReadOnly = true;
            this.Status.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.Status.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            // 
            // _ContextMenu
            // 
            this._ContextMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.AddToolStripMenuItem,
            this.EditToolStripMenuItem,
            this.DeleteToolStripMenuItem});
            this._ContextMenu.Name = "contextMenuStrip5";
            this._ContextMenu.Size = new System.Drawing.Size(108, 70);
            // 
            // AddToolStripMenuItem
            // 
            this.AddToolStripMenuItem.Name = "AddToolStripMenuItem";
            this.AddToolStripMenuItem.Size = new System.Drawing.Size(107, 22);
            this.AddToolStripMenuItem.Text = "Add";
            this.AddToolStripMenuItem.Click += new System.EventHandler(this.AddToolStripMenuItem_Click);
            // 
            // EditToolStripMenuItem
            // 
            this.EditToolStripMenuItem.Name = "EditToolStripMenuItem";
            this.EditToolStripMenuItem.Size = new System.Drawing.Size(107, 22);
            this.EditToolStripMenuItem.Text = "Edit";
            this.EditToolStripMenuItem.Click += new System.EventHandler(this._EditButton_Click);
            // 
            // DeleteToolStripMenuItem
            // 
            this.DeleteToolStripMenuItem.Name = "DeleteToolStripMenuItem";
            this.DeleteToolStripMenuItem.Size = new System.Drawing.Size(107, 22);
            this.DeleteToolStripMenuItem.Text = "Delete";
            this.DeleteToolStripMenuItem.Click += new System.EventHandler(this.DeleteToolStripMenuItem_Click);
            // 
            // flowLayoutPanel1
            // 
            this.flowLayoutPanel1.Controls.Add(this._AddButton);
            this.flowLayoutPanel1.Controls.Add(this._EditButton);
            this.flowLayoutPanel1.Controls.Add(this.splitter1);
            this.flowLayoutPanel1.Controls.Add(this._EditKindsButton);
            this.flowLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.flowLayoutPanel1.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
            this.flowLayoutPanel1.Location = new System.Drawing.Point(440, 3);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            this.flowLayoutPanel1.Size = new System.Drawing.Size(80, 292);
            this.flowLayoutPanel1.TabIndex = 1;
            // 
            // _AddButton
            // 
            this._AddButton.AutoSize = true;
            this._AddButton.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._AddButton.Dock = System.Windows.Forms.DockStyle.Fill;
            this._AddButton.Location = new System.Drawing.Point(3, 3);
            this._AddButton.Name = "_AddButton";
            this._AddButton.Size = new System.Drawing.Size(77, 39);
            this._AddButton.TabIndex = 0;
            this._AddButton.Text = "Add";
            this._AddButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this._SuperTooltip.SetToolTip(this._AddButton, "Add a new Routine Maintenance Activity<br>\r\nto the current road segment.");
            this._AddButton.UseVisualStyleBackColor = true;
            this._AddButton.Click += new System.EventHandler(this._AddButton_Click);
            // 
            // _EditButton
            // 
            this._EditButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this._EditButton.AutoSize = true;
            this._EditButton.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._EditButton.Location = new System.Drawing.Point(3, 48);
            this._EditButton.Name = "_EditButton";
            this._EditButton.Size = new System.Drawing.Size(77, 39);
            this._EditButton.TabIndex = 1;
            this._EditButton.Text = "Edit";
            this._EditButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this._SuperTooltip.SetToolTip(this._EditButton, "Edit the selected Routine Maintenance Activity");
            this._EditButton.UseVisualStyleBackColor = true;
            this._EditButton.Click += new System.EventHandler(this._EditButton_Click);
            // 
            // splitter1
            // 
            this.splitter1.BackColor = System.Drawing.SystemColors.ControlDarkDark;
            this.splitter1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.splitter1.Location = new System.Drawing.Point(3, 93);
            this.splitter1.Name = "splitter1";
            this.splitter1.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.splitter1.Size = new System.Drawing.Size(77, 3);
            this.splitter1.TabIndex = 5;
            this.splitter1.TabStop = false;
            // 
            // _EditKindsButton
            // 
            this._EditKindsButton.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this._EditKindsButton.Location = new System.Drawing.Point(3, 102);
            this._EditKindsButton.Name = "_EditKindsButton";
            this._EditKindsButton.Size = new System.Drawing.Size(77, 55);
            this._EditKindsButton.TabIndex = 2;
            this._EditKindsButton.Text = "Edit Activity Types";
            this._EditKindsButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this._SuperTooltip.SetToolTip(this._EditKindsButton, "Add/Edit Routine Maintenance Activity Types");
            this._EditKindsButton.UseVisualStyleBackColor = true;
            this._EditKindsButton.Click += new System.EventHandler(this._EditKindsButton_Click);
            // 
            // _SuperTooltip
            // 
            this._SuperTooltip.Font = new System.Drawing.Font("Tahoma", 8F);
            // 
            // RoutineMaintenanceForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(523, 298);
            this.CloseButton = false;
            this.CloseButtonVisible = false;
            this.Controls.Add(this.tableLayoutPanel1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "RoutineMaintenanceForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Routine Maint.";
            this.Shown += new System.EventHandler(this.RoutineMaintenanceForm_Shown);
            this.tableLayoutPanel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this._RoutineMaintenanceGrid)).EndInit();
            this._ContextMenu.ResumeLayout(false);
            this.flowLayoutPanel1.ResumeLayout(false);
            this.flowLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

		}
		private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
        private System.Windows.Forms.DataGridView _RoutineMaintenanceGrid;
        private System.Windows.Forms.Button _EditButton;
        private System.Windows.Forms.Button _EditKindsButton;
        private System.Windows.Forms.Splitter splitter1;
        private System.Windows.Forms.Button _AddButton;
        private System.Windows.Forms.ContextMenuStrip _ContextMenu;
        private System.Windows.Forms.ToolStripMenuItem AddToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem EditToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem DeleteToolStripMenuItem;
        /// <summary>
        /// Index 0 in COLUMN_ID, bound to the record's FinishDate property.
        /// </summary>
        private DALRINOR.WinForms.Controls.DataGridCalendarColumn FinishDate;
        private System.Windows.Forms.DataGridViewComboBoxColumn Type;
        private System.Windows.Forms.DataGridViewComboBoxColumn Status;
        private C1.Win.C1SuperTooltip.C1SuperTooltip _SuperTooltip;
        #endregion
    }
}
