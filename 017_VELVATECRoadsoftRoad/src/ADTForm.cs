/*
 * A dockable panel that lists the ADT counts of the current road segment in a read-only grid and
 * shows its AADT in a property grid. The counts are bound directly to the segment's ADTList. Add,
 * edit and delete go through dialog forms and then change that list in place. The panel reloads
 * whenever the data manager reports a segment change. It blocks every edit when the segment's AADT
 * comes from the traffic count module. Users without read-write permission on the Road module get
 * disabled controls.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using VELVATEC.Roadsoft.Road.OM;
using VELVATEC.Roadsoft.Road.Properties;
using VELVATEC.Roadsoft.Shared;
using VELVATEC.Roadsoft.Shared.Properties;
using VELVATEC.Roadsoft.Core;
using DALRINOR.WinForms.Controls;
using DALRINOR.Common.Utils;
using DALRINOR.Common.Extensions.PCL;
using VisualHint.SmartPropertyGrid;
using System.Diagnostics;
using DALRINOR.SmartPropertyGrid;
using DALRINOR.Roadsoft.Shared.PCL;

namespace VELVATEC.Roadsoft.Road
{
    public class ADTForm : RSLDCBaseDockableForm
    {
        private RoadDataManager _RoadDataManager;
        private ViewManager _ViewManager;

        /// <summary>
        /// Shown by add, edit and delete of ADT rows when the segment's AADT comes from the traffic
        /// count module.
        /// </summary>
        internal const string TRAFFIC_COUNT_ADT =
            "Traffic counts entered in the Traffic Count Module. You will need to open the Traffic Count Module to edit ADT.";

        internal const string TRAFFIC_COUNT_AADT =
            "Traffic counts entered in the Traffic Count Module. You will need to open the Traffic Count Module to edit AADT.";

        #region Constructor

        public ADTForm(RoadDataManager roadDataManager, ViewManager viewManager)
        {
            InitializeComponent();

            // Initialize resources
            _MenuAddADT.Image = Shared.Properties.Resources.add;
            _MenuEditADT.Image = Road.Properties.Resources.table_edit;
            _MenuDeleteADT.Image = Road.Properties.Resources.table_delete;
            _AddButton.Image = Shared.Properties.Resources.add;
            _EditButton.Image = Road.Properties.Resources.table_edit;

            // The context menu's Opening event first selects the row under the cursor, so Edit and
            // Delete act on the row that was right-clicked.
            _ContextMenu.Opening +=CellRightClickSelect;
            _ADTGrid.AutoGenerateColumns = false;
            _AADTPropertyGrid.SetStyle(SmartPropertyGridExtensions.DALRINORPropertyGridStyle.EditableWithoutComments);

            _RoadDataManager = roadDataManager;
            // Subscribed here and removed in Dispose, so the manager doesn't call into a disposed
            // form.
            _RoadDataManager.CurrentSegmentChanged += _RoadDataManager_SegmentSelectionChanged;
            _ViewManager = viewManager;

            // showMessage is false, so read-only users get no prompt; the controls are just
            // disabled.
            if (!GetWritePermissions(false))
            {
                _AADTPropertyGrid.Enabled = false;
                _ADTGrid.Enabled = false;
                _AddButton.Enabled = false;
                _EditButton.Enabled = false;
                _ContextMenu.Enabled = false;
            }
            // Outside the Renteno framework the submittal note is blanked rather than hidden, so
            // its layout row keeps its fixed height.
            if (!viewManager.CurrentFrameworkIsRenteno)
            {
                lblDataSubmittal.Text = "";
            }
        }

        #endregion

        #region control handlers

        /// <summary>
        /// Like the other handlers here, this catches any exception and shows it to the user
        /// instead of letting it escape the event.
        /// </summary>
        private void _AddButton_Click(object sender, EventArgs e)
        {
            try
            {
                AddADT();
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
        }

        private void _AADTPropertyGrid_InPlaceCtrlVisible(object sender, InPlaceCtrlVisibleEventArgs e)
        {
            if (e.InPlaceCtrl is PropInPlaceButton)
            {
                (e.InPlaceCtrl as PropInPlaceButton).ButtonText = "Edit";
            }
        }

        private void _AADTPropertyGrid_PropertyButtonClicked(object sender, PropertyButtonClickedEventArgs e)
        {
            try
            {
                EditAADT();
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
        }

        private void CellRightClickSelect(object sender, EventArgs e)
        {
            // Cursor.Position is in screen coordinates, so each row rectangle is moved to screen
            // space before the test.
            Point point = Cursor.Position;
            foreach (DataGridViewRow row in _ADTGrid.Rows)
            {
                Rectangle RowDisplayRectangle = _ADTGrid.GetRowDisplayRectangle(row.Index, true);
                // GetRowDisplayRectangle is relative to the grid, and RectangleToScreen is called
                // on the form. Adding the grid's Location first puts the rectangle in the form's
                // client coordinates. This assumes the grid's parent sits at the form's origin.
                RowDisplayRectangle.X += _ADTGrid.Location.X;
                RowDisplayRectangle.Y += _ADTGrid.Location.Y;
                RowDisplayRectangle = RectangleToScreen(RowDisplayRectangle);
                // The comparisons are strict, so a cursor exactly on a row's edge matches no row
                // and the selection stays as it was.
                if (point.X > RowDisplayRectangle.X && point.X < RowDisplayRectangle.X + RowDisplayRectangle.Width &&
                    point.Y > RowDisplayRectangle.Y && point.Y < RowDisplayRectangle.Y + RowDisplayRectangle.Height)
                {
                    //If spotted
                    if (!row.HasSelectedCells())
                    {
                        //If hasnt a selected cell
                        _ADTGrid.ClearSelection(); //Clear selection
                        row.Selected = true; //Select row of the rigth click
                        _ADTGrid.CurrentCell =
                            row.Cells[0]; //Work around to leave only one cell selected when row is selected
                        break; //Break loop
                    }
                    // If the row under the cursor already has a selected cell, the existing
                    // selection is kept, so a multi-row selection survives the right-click.
                    break;
                }
            }
        }

        private void _EditButton_Click(object sender, EventArgs e)
        {
            try
            {
                EditADT();
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
        }

        /// <summary>
        /// Data first loads when the form is shown, not in the constructor.
        /// </summary>
        private void Form_Shown(object sender, EventArgs e)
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

        private void _MenuDeleteADT_Click(object sender, EventArgs e)
        {
            try
            {
                DeleteADT();
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
        }

        /// <summary>
        /// The previous segment is ignored; the view is rebuilt from whatever segment is now
        /// current.
        /// </summary>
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

        #region private methods

        private void AddADT()
        {
            try
            {
                if (_RoadDataManager.CurrentSegment.AADT.AADTFromTCountModule)
                {
                    MessageBox.Show(this, TRAFFIC_COUNT_ADT, "Add ADT", System.Windows.Forms.MessageBoxButtons.OK,
                        System.Windows.Forms.MessageBoxIcon.Hand);
                    return;
                }

                ADT newADT = new ADT(_RoadDataManager.CurrentSegment.ID);
                using (ADTEditForm editForm = new ADTEditForm(newADT))
                {
                    if (editForm.ShowDialog(this) != DialogResult.OK)
                    {
                        return;
                    }

                    // The list is copied, extended and sorted using ADT's own ordering. It is then
                    // refilled by inserting each item at index 0, which reverses that order:
                    // sorted [A, B, C] ends up as [C, B, A]. Refilling the same list keeps the
                    // grid's binding to it.
                    List<ADT> adtList = _RoadDataManager.CurrentSegment.ADTList.ToList();
                    adtList.Add(newADT);
                    adtList.Sort();

                    _RoadDataManager.CurrentSegment.ADTList.Clear();
                    foreach (ADT adt in adtList)
                    {
                        _RoadDataManager.CurrentSegment.ADTList.Insert(0, adt);
                    }
                    _ADTGrid.AutoResizeColumns(DataGridViewAutoSizeColumnsMode.DisplayedCells);
                    _ADTGrid.Refresh();
                }
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
        }

        private void DeleteADT()
        {
            if (_ADTGrid.Rows.Count == 0)
            {
                return;
            }

            // The same traffic-count check as Add and Edit; the ADT message text is reused.
            if (_RoadDataManager.CurrentSegment.AADT.AADTFromTCountModule)
            {
                MessageBox.Show(this, TRAFFIC_COUNT_ADT, "Edit ADT", System.Windows.Forms.MessageBoxButtons.OK,
                    System.Windows.Forms.MessageBoxIcon.Hand);
                return;
            }

            // DataBoundItem is the bound ADT object itself, so deleting it and removing it from
            // ADTList affect the same instance the grid shows.
            ADT currentADT = _ADTGrid.CurrentRow.DataBoundItem as ADT;
            if (currentADT == null)
            {
                //No ADT selected
                return;
            }
            if (MessageBox.Show(this, "Delete the selected ADT?" + Environment.NewLine + currentADT.ToString(), "Delete ADT",
                    System.Windows.Forms.MessageBoxButtons.YesNo,
                    System.Windows.Forms.MessageBoxIcon.Question) == DialogResult.No)
            {
                return;
            }

            // The stored row is deleted before the list entry is removed, so if Delete throws, the
            // row stays visible.
            currentADT.Delete();
            _RoadDataManager.CurrentSegment.ADTList.Remove(currentADT);
            _ADTGrid.Refresh();
        }

        private void EditAADT()
        {
            if (_RoadDataManager.CurrentSegment.AADT.AADTFromTCountModule)
            {
                MessageBox.Show(this, TRAFFIC_COUNT_AADT, "Edit AADT", System.Windows.Forms.MessageBoxButtons.OK,
                    System.Windows.Forms.MessageBoxIcon.Hand);
                return;
            }

            try
            {
                // The dialog gets the segment's AADT object and a snapshot copy of the ADT list.
                // Only the AADT section is rebuilt after OK.
                using (
                    AADTEditForm editForm = new AADTEditForm(_RoadDataManager.CurrentSegment.AADT,
                        _RoadDataManager.CurrentSegment.ADTList.ToList(), _RoadDataManager.CurrentSegment.ID))
                {
                    if (editForm.ShowDialog(this) == DialogResult.OK)
                    {
                        PopulateData_AADT();
                    }
                }
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
        }

        private void EditADT()
        {
            if (_ADTGrid.Rows.Count == 0)
            {
                return;
            }

            if (_RoadDataManager.CurrentSegment.AADT.AADTFromTCountModule)
            {
                MessageBox.Show(this, TRAFFIC_COUNT_ADT, "Edit ADT", System.Windows.Forms.MessageBoxButtons.OK,
                    System.Windows.Forms.MessageBoxIcon.Hand);
                return;
            }

            ADT currentADT = _ADTGrid.CurrentRow.DataBoundItem as ADT;
            if (currentADT == null)
            {
                //No ADT selected
                return;
            }

            // The dialog edits a clone, so Cancel leaves the bound object unchanged.
            ADT ADTClone = currentADT.Clone();
            using (ADTEditForm editForm = new ADTEditForm(ADTClone))
            {
                if (editForm.ShowDialog(this) != DialogResult.OK)
                {
                    return;
                }

                // The dialog marks a deletion by setting the clone's ID to ADT.DELETED_ADT; the
                // original is then only removed from the list here.
                if (ADTClone.ID == ADT.DELETED_ADT)
                {
                    _RoadDataManager.CurrentSegment.ADTList.Remove(currentADT);
                }
                else
                {
                    // Only Date, Actual and Count are copied back; ID and SegmentID of the bound
                    // object stay as they were.
                    currentADT.Date = ADTClone.Date;
                    currentADT.Actual = ADTClone.Actual;
                    currentADT.Count = ADTClone.Count;
                }
            }
            _ADTGrid.AutoResizeColumns(DataGridViewAutoSizeColumnsMode.DisplayedCells);
            _ADTGrid.Refresh();
        }

        private void PopulateData()
        {
            // Detaching first means a null segment leaves an empty grid instead of the previous
            // segment's rows.
            _ADTGrid.DataSource = null;

            if (_RoadDataManager.CurrentSegment == null)
            {
                _AADTPropertyGrid.Clear();
                return;
            }

            _ADTGrid.DataSource = _RoadDataManager.CurrentSegment.ADTList;

            PopulateData_AADT();
        }


        /// <summary>
        /// Callers must make sure CurrentSegment is not null, because it is dereferenced without a
        /// check.
        /// </summary>
        private void PopulateData_AADT()
        {
            _AADTPropertyGrid.Clear();

            PropertyEnumerator rootCat = _AADTPropertyGrid.AppendRootCategory(0, "AADT");

            String value = String.Empty;
            String source = String.Empty;

            // A count of zero or less leaves the value blank. Otherwise it shows as count with
            // year: Count 1500 and Year 2019 give "1500 (2019)".
            if (_RoadDataManager.CurrentSegment.AADT.Count > 0)
            {
                value = String.Format("{0} ({1})", _RoadDataManager.CurrentSegment.AADT.Count,
                    _RoadDataManager.CurrentSegment.AADT.Year);
            }
            source = _RoadDataManager.CurrentSegment.AADT.Source.ToString();

            // Both rows use the "button" feel. The in-place button is relabelled "Edit" when it
            // appears, and clicking either one opens EditAADT.
            _AADTPropertyGrid.AppendManagedProperty(rootCat, 0, "AADT Value", typeof(string), value, "")
                .Property.Feel = _AADTPropertyGrid.GetRegisteredFeel("button");

            _AADTPropertyGrid.AppendManagedProperty(rootCat, 0, "AADT Source", typeof(string), source, "")
                .Property.Feel = _AADTPropertyGrid.GetRegisteredFeel("button");
        }

        private bool GetWritePermissions(bool showMessage)
        {
            // Any permission other than ReadWrite counts as no write access.
            if (CoreUtils.GlobalUserInfo[RoadsoftModuleType.Road] != ModulePermissions.ReadWrite)
            {
                if (showMessage)
                {
                    MessageBox.Show("You do not have write permissions for the Road Layer", "Permission Denied.",
                        MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                return false;
            }
            return true;
        }

        #endregion

        #region Protected methods

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }

                // Exceptions while unhooking are only traced, so base.Dispose always runs.
                if (_RoadDataManager != null)
                {
                    try
                    {
                        _RoadDataManager.CurrentSegmentChanged -= _RoadDataManager_SegmentSelectionChanged;
                    }
                    catch (Exception ex)
                    {
                        Trace.WriteLine(
                            "Swallowed exception (" + ex.GetType().Name +
                            ") unhooking _RoadDataManager_SegmentSelectionChanged: " +
                            ex.ToHumanReadableString(), typeof(RoadModuleDockParentForm).Name);
                    }
                }
            }
            base.Dispose(disposing);
        }

        #endregion

        #region autogen

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.TableLayoutPanel _TableLayoutPanel;
        private System.Windows.Forms.DataGridView _ADTGrid;
        private System.Windows.Forms.Button _AddButton;
        private System.Windows.Forms.Button _EditButton;
        private System.Windows.Forms.ContextMenuStrip _ContextMenu;
        private System.Windows.Forms.ToolStripMenuItem _MenuAddADT;
        private System.Windows.Forms.ToolStripMenuItem _MenuEditADT;
        private System.Windows.Forms.ToolStripMenuItem _MenuDeleteADT;
        private VisualHint.SmartPropertyGrid.PropertyGrid _AADTPropertyGrid;
        private System.Windows.Forms.DataGridViewCheckBoxColumn Actual;
        private System.Windows.Forms.DataGridViewTextBoxColumn Date;
        private System.Windows.Forms.DataGridViewTextBoxColumn Count;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
        private System.Windows.Forms.Label lblDataSubmittal;

        /// <summary>
        /// Layout: the ADT grid spans rows 0 to 2 of column 0, Add and Edit sit in column 1, the
        /// AADT property grid is in row 3, and the note fills row 4 across both columns. The grid
        /// is read-only with full-row selection. Double-click and the Edit menu item share the Edit
        /// button handler, and Add shares its handler the same way. The columns bind to ADT's
        /// Actual, Date and Count by DataPropertyName.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this._TableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this._AADTPropertyGrid = new VisualHint.SmartPropertyGrid.PropertyGrid();
            this._ADTGrid = new System.Windows.Forms.DataGridView();
            this._ContextMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this._MenuAddADT = new System.Windows.Forms.ToolStripMenuItem();
            this._MenuEditADT = new System.Windows.Forms.ToolStripMenuItem();
            this._MenuDeleteADT = new System.Windows.Forms.ToolStripMenuItem();
            this._AddButton = new System.Windows.Forms.Button();
            this._EditButton = new System.Windows.Forms.Button();
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            this.lblDataSubmittal = new System.Windows.Forms.Label();
            this.Actual = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.Date = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Count = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this._TableLayoutPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._AADTPropertyGrid)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._ADTGrid)).BeginInit();
            this._ContextMenu.SuspendLayout();
            this.flowLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // _TableLayoutPanel
            // 
            this._TableLayoutPanel.ColumnCount = 2;
            this._TableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this._TableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this._TableLayoutPanel.Controls.Add(this._AADTPropertyGrid, 0, 3);
            this._TableLayoutPanel.Controls.Add(this._ADTGrid, 0, 0);
            this._TableLayoutPanel.Controls.Add(this._AddButton, 1, 0);
            this._TableLayoutPanel.Controls.Add(this._EditButton, 1, 1);
            this._TableLayoutPanel.Controls.Add(this.flowLayoutPanel1, 0, 4);
            this._TableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this._TableLayoutPanel.Location = new System.Drawing.Point(0, 0);
            this._TableLayoutPanel.Name = "_TableLayoutPanel";
            this._TableLayoutPanel.RowCount = 5;
            this._TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 66.66666F));
            this._TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this._TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 33F));
            this._TableLayoutPanel.Size = new System.Drawing.Size(634, 451);
            this._TableLayoutPanel.TabIndex = 1;
            // 
            // _AADTPropertyGrid
            // 
            this._AADTPropertyGrid.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this._AADTPropertyGrid.CommentsHeight = 60;
            this._AADTPropertyGrid.DisabledForeColor = System.Drawing.Color.RoyalBlue;
            this._AADTPropertyGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this._AADTPropertyGrid.GridColor = System.Drawing.Color.LightSteelBlue;
            this._AADTPropertyGrid.Location = new System.Drawing.Point(3, 276);
            this._AADTPropertyGrid.Name = "_AADTPropertyGrid";
            this._AADTPropertyGrid.ReadOnlyForeColor = System.Drawing.SystemColors.GradientActiveCaption;
            this._AADTPropertyGrid.SelectedNotFocusedBackColor = System.Drawing.Color.LightSteelBlue;
            this._AADTPropertyGrid.Size = new System.Drawing.Size(590, 138);
            this._AADTPropertyGrid.TabIndex = 3;
            this._AADTPropertyGrid.Text = "propertyGrid1";
            this._AADTPropertyGrid.ToolTipMode = VisualHint.SmartPropertyGrid.PropertyGrid.ToolTipModes.ToolTipsOnLabels | VisualHint.SmartPropertyGrid.PropertyGrid.ToolTipModes.ToolTipsOnValues;
            this._AADTPropertyGrid.InPlaceCtrlVisible += new VisualHint.SmartPropertyGrid.PropertyGrid.InPlaceCtrlVisibleEventHandler(this._AADTPropertyGrid_InPlaceCtrlVisible);
            this._AADTPropertyGrid.PropertyButtonClicked += new VisualHint.SmartPropertyGrid.PropertyGrid.PropertyButtonClickedEventHandler(this._AADTPropertyGrid_PropertyButtonClicked);
            // 
            // _ADTGrid
            // 
            this._ADTGrid.AllowUserToAddRows = false;
            this._ADTGrid.AllowUserToDeleteRows = false;
            this._ADTGrid.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.AllCells;
            this._ADTGrid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this._ADTGrid.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Actual,
            this.Date,
            this.Count});
            this._ADTGrid.ContextMenuStrip = this._ContextMenu;
            this._ADTGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this._ADTGrid.EditMode = System.Windows.Forms.DataGridViewEditMode.EditProgrammatically;
            this._ADTGrid.Location = new System.Drawing.Point(3, 3);
            this._ADTGrid.Name = "_ADTGrid";
            this._ADTGrid.ReadOnly = true;
            this._ADTGrid.RowHeadersVisible = false;
            this._TableLayoutPanel.SetRowSpan(this._ADTGrid, 3);
            this._ADTGrid.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this._ADTGrid.Size = new System.Drawing.Size(590, 267);
            this._ADTGrid.TabIndex = 0;
            this._ADTGrid.DoubleClick += new System.EventHandler(this._EditButton_Click);
            // 
            // _ContextMenu
            // 
            this._ContextMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this._MenuAddADT,
            this._MenuEditADT,
            this._MenuDeleteADT});
            this._ContextMenu.Name = "_ContextMenu";
            this._ContextMenu.Size = new System.Drawing.Size(188, 70);
            // 
            // _MenuAddADT
            // 
            this._MenuAddADT.Name = "_MenuAddADT";
            this._MenuAddADT.Size = new System.Drawing.Size(187, 22);
            this._MenuAddADT.Text = "Add New ADT...";
            this._MenuAddADT.Click += new System.EventHandler(this._AddButton_Click);
            // 
            // _MenuEditADT
            // 
            this._MenuEditADT.Name = "_MenuEditADT";
            this._MenuEditADT.Size = new System.Drawing.Size(187, 22);
            this._MenuEditADT.Text = "Edit Selected ADT...";
            this._MenuEditADT.Click += new System.EventHandler(this._EditButton_Click);
            // 
            // _MenuDeleteADT
            // 
            this._MenuDeleteADT.Name = "_MenuDeleteADT";
            this._MenuDeleteADT.Size = new System.Drawing.Size(187, 22);
            this._MenuDeleteADT.Text = "Delete Selected ADT...";
            this._MenuDeleteADT.Click += new System.EventHandler(this._MenuDeleteADT_Click);
            // 
            // _AddButton
            // 
            this._AddButton.AutoSize = true;
            this._AddButton.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._AddButton.Location = new System.Drawing.Point(597, 1);
            this._AddButton.Margin = new System.Windows.Forms.Padding(1);
            this._AddButton.Name = "_AddButton";
            this._AddButton.Size = new System.Drawing.Size(36, 39);
            this._AddButton.TabIndex = 1;
            this._AddButton.Text = "Add";
            this._AddButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this._AddButton.UseVisualStyleBackColor = true;
            this._AddButton.Click += new System.EventHandler(this._AddButton_Click);
            // 
            // _EditButton
            // 
            this._EditButton.AutoSize = true;
            this._EditButton.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._EditButton.Dock = System.Windows.Forms.DockStyle.Fill;
            this._EditButton.Location = new System.Drawing.Point(597, 42);
            this._EditButton.Margin = new System.Windows.Forms.Padding(1);
            this._EditButton.Name = "_EditButton";
            this._EditButton.Size = new System.Drawing.Size(36, 39);
            this._EditButton.TabIndex = 2;
            this._EditButton.Text = "Edit";
            this._EditButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this._EditButton.UseVisualStyleBackColor = true;
            this._EditButton.Click += new System.EventHandler(this._EditButton_Click);
            // 
            // flowLayoutPanel1
            // 
            this._TableLayoutPanel.SetColumnSpan(this.flowLayoutPanel1, 2);
            this.flowLayoutPanel1.Controls.Add(this.lblDataSubmittal);
            this.flowLayoutPanel1.Location = new System.Drawing.Point(3, 420);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            this.flowLayoutPanel1.Size = new System.Drawing.Size(628, 28);
            this.flowLayoutPanel1.TabIndex = 4;
            // 
            // lblDataSubmittal
            // 
            this.lblDataSubmittal.AutoSize = true;
            this.lblDataSubmittal.Dock = System.Windows.Forms.DockStyle.Top;
            this.lblDataSubmittal.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.lblDataSubmittal.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.lblDataSubmittal.Location = new System.Drawing.Point(3, 0);
            this.lblDataSubmittal.Name = "lblDataSubmittal";
            this.lblDataSubmittal.Size = new System.Drawing.Size(400, 13);
            this.lblDataSubmittal.TabIndex = 0;
            this.lblDataSubmittal.Text = "Note:  JALLETEC submittal draws from the Traffic Count Module, not data entered here.";
            // 
            // Actual
            // 
            this.Actual.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.ColumnHeader;
            this.Actual.DataPropertyName = "Actual";
            this.Actual.HeaderText = "Actual";
            this.Actual.Name = "Actual";
            this.Actual.ReadOnly = true;
            this.Actual.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.Actual.Width = 43;
            // 
            // Date
            // 
            this.Date.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.DisplayedCells;
            this.Date.DataPropertyName = "Date";
            this.Date.HeaderText = "Date";
            this.Date.MinimumWidth = 45;
            this.Date.Name = "Date";
            this.Date.ReadOnly = true;
            this.Date.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.Date.Width = 45;
            // 
            // Count
            // 
            this.Count.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.DisplayedCells;
            this.Count.DataPropertyName = "Count";
            this.Count.HeaderText = "Count";
            this.Count.Name = "Count";
            this.Count.ReadOnly = true;
            this.Count.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.Count.Width = 41;
            // 
            // ADTForm
            // 
            this.AutoHidePortion = 0.5;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CloseButton = false;
            this.CloseButtonVisible = false;
            this.ClientSize = new System.Drawing.Size(634, 451);
            this.Controls.Add(this._TableLayoutPanel);
            this.Icon = global::VELVATEC.Roadsoft.Road.Properties.Resources.adt_icon;
            this.Name = "ADTForm";
            this.Text = "ADT";
            this.Shown += new System.EventHandler(this.Form_Shown);
            this._TableLayoutPanel.ResumeLayout(false);
            this._TableLayoutPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._AADTPropertyGrid)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._ADTGrid)).EndInit();
            this._ContextMenu.ResumeLayout(false);
            this.flowLayoutPanel1.ResumeLayout(false);
            this.flowLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
