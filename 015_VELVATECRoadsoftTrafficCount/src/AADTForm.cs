/*
 * Shows the AADT records of the station the StationDataManager currently holds, with buttons to
 * add, edit, delete and calculate them. The grid is rebound from StationAADT.GetStationAADTs when
 * the form loads and whenever the manager raises CurrentStationChanged. The StationDataManager
 * property setter moves that subscription, and Dispose clears it by setting the property to null.
 * Add, edit and delete all finish the same way: rebind the grid, rebuild the station's LatestAADT,
 * then call UpdateStation. Deletion works on rows checked through a string-valued check column,
 * while editing works on the selected rows instead.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DALRINOR.Common.Extensions.PCL;
using DALRINOR.Common.Utils;
using DALRINOR.Roadsoft.Shared.PCL;
using DALRINOR.WinForms.Controls;
using VELVATEC.Roadsoft.Core;
using VELVATEC.Roadsoft.Shared;
using VELVATEC.Roadsoft.TrafficCount.OM;
using VELVATEC.Roadsoft.TrafficCount.Properties;

namespace VELVATEC.Roadsoft.TrafficCount
{
    public class AADTForm : RSLDCBaseDockableForm
    {
        private StationAADT _AADT;
        private StationDataManager _StationDataManager;
        private ViewManager _ViewManager;

        private IContainer components;
        private TableLayoutPanel _AveragesLayoutPanel;
        private FlowLayoutPanel _ButtonLayoutPanel;
        private Button _Add;
        private Button _Edit;
        private Button _Delete;
        private DataGridView _AADTGridView;
        private ToolTip toolTip1;
        private Button _Calc;
        /// <summary>
        /// Holds the strings "TRUE" and "FALSE" rather than booleans, and its TrueValue is "TRUE"
        /// so those strings render as checked. The grid's EditMode is EditProgrammatically, so only
        /// _AADTGridView_CellClick changes these values.
        /// </summary>
        private DataGridViewCheckBoxColumn checkColumn;

        internal AADTForm(ViewManager viewManager, StationDataManager stationDataManager)
        {
            InitializeComponent();
            _Add.Image = VELVATEC.Roadsoft.Shared.Properties.Resources.add;
            _Edit.Image = Resources.database_edit;
            _Delete.Image = VELVATEC.Roadsoft.Shared.Properties.Resources.delete;
            _Calc.Image = Resources.Calculate;

            Utilities.SetDataGridViewDefaults(_AADTGridView);

            // Assigned through the property rather than the field so the setter subscribes to
            // CurrentStationChanged.
            StationDataManager = stationDataManager;
            _ViewManager = viewManager;

            //check permissions
            if (GetWritePermissions(false) == false)
            {
                // GetWritePermissions(false) shows no message. Disabling the grid as well blocks
                // the check-box toggling, since that depends on cell clicks.
                _Calc.Enabled = false;
                _Delete.Enabled = false;
                _Edit.Enabled = false;
                _Add.Enabled = false;
                _AADTGridView.Enabled = false;
            }
        }

        #region Events

        private void _AADTGridView_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            // Header clicks arrive with RowIndex -1.
            if (e.RowIndex <= -1)
                return;
            if (StationDataManager.CurrentStation == null)
                return;

            if (e.ColumnIndex != 0)
                return; //we only want to check box column here

            try
            {
                DataGridViewCell currentCell = _AADTGridView.Rows[e.RowIndex].Cells[0];
                // Flips between the two strings. Any cell whose ToSafeString form is not "TRUE"
                // becomes "TRUE", so the first click on an untouched row checks it.
                currentCell.Value = (currentCell.Value.ToSafeString() == "TRUE" ? "FALSE" : "TRUE");
            }
            catch (Exception exc)
            {
                CommonUtils.DisplayException(exc, this);
            }
        }

        private void AveragesForm_Load(object sender, EventArgs e)
        {
            PopulateGrid();
        }

        private void _Add_Click(object sender, EventArgs e)
        {
            if (StationDataManager.CurrentStation == null)
                return;
            //using the current year, add a new AADT for this station.
            var newAADT = new StationAADT(StationDataManager.CurrentStation.ID, DateTime.Now.Year, 0, 0, DateTime.Parse("1/1/1900 12:00:00 AM"), "");
            // The new record has the current year, 0 for both numeric arguments, 1/1/1900 as its
            // date and an empty source. The grid, LatestAADT and station are refreshed only when
            // AddAADT returns true.
            if (AADTAddEditForm.AddAADT(StationDataManager, newAADT))
            {
                PopulateGrid();
                // Runs after PopulateGrid and before UpdateStation, so the station's LatestAADT
                // reflects the changed set of records before the station is updated.
                Load_LatestAADT();
                StationDataManager.UpdateStation();
            }
        }

        private void _Delete_Click(object sender, EventArgs e)
        {

            // Nothing is deleted, and no confirmation is asked, unless at least one row is
            // checked.
            if (ItemsChecked())
            {
                if (
                    MessageBox.Show(this, @"Are you sure you wish to delete selected AADT(s)?", @"Delete AADT",
                        MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
                {
                    return;
                }
                // Each checked row's bound StationAADT deletes itself. The grid is rebound only
                // after the loop, so its rows don't change while they are being iterated.
                foreach (DataGridViewRow row in _AADTGridView.Rows)
                {
                    if (row.Cells[0].Value.ToSafeString() == "TRUE")
                    {
                        var toDelete = (StationAADT)row.DataBoundItem;
                        toDelete.Delete();
                    }
                }
                PopulateGrid();
                Load_LatestAADT();
                StationDataManager.UpdateStation();

            }
            else
            {
                MessageBox.Show(this, @"Please select at least one AADT to delete.", @"Delete AADT",
                    MessageBoxButtons.OK, MessageBoxIcon.Information);

            }
        }

        private void _Edit_Click(object sender, EventArgs e)
        {
            // Opens one edit dialog per selected row, in order. If any dialog returns true, a
            // single refresh runs at the end.
            var dirty = false;
            foreach (DataGridViewRow row in _AADTGridView.Rows)
            {
                if (row.Selected == false)
                    continue;
                var toEdit = (StationAADT)row.DataBoundItem;
                if (AADTAddEditForm.EditAADT(StationDataManager, toEdit))
                {
                    dirty = true;
                }
            }

            if (dirty)
            {
                PopulateGrid();
                Load_LatestAADT();
                StationDataManager.UpdateStation();
            }
        }

        private void _Calc_Click(object sender, EventArgs e)
        {
            try
            {
                if (StationDataManager.CurrentStation == null)
                    return;

                // The dialog gets the same manager this form uses and is disposed when it closes.
                // Nothing in this form is refreshed afterwards.
                using (AADTCalcForm calcForm = new AADTCalcForm(_StationDataManager))
                {
                    calcForm.ShowDialog(this);
                }
            }
            catch (Exception exception)
            {
                CommonUtils.DisplayException(exception, this);
            }
        }

        private void _StationDataManager_StationSelectionChanged(object sender, EventArgs e)
        {
            try
            {
                PopulateGrid();
            }
            catch (Exception exc)
            {
                CommonUtils.DisplayException(exc, this);
            }
        }

        #endregion Events

        #region Properties

        private StationAADT AADT
        {
            get
            {
                return _AADT;
            }
            set
            {
                if (_AADT != value)
                {
                    _AADT = value;
                }
            }
        }

        private StationDataManager StationDataManager
        {
            get
            {
                return _StationDataManager;
            }
            set
            {
                // Unsubscribes from the old manager before replacing it, then subscribes to the
                // new one. A null value leaves no subscription, which is what Dispose relies on.
                if (_StationDataManager != value)
                {
                    if (StationDataManager != null)
                        StationDataManager.CurrentStationChanged -= _StationDataManager_StationSelectionChanged;
                    _StationDataManager = value;
                    if (StationDataManager != null)
                        StationDataManager.CurrentStationChanged += _StationDataManager_StationSelectionChanged;
                }
            }
        }

        #endregion Properties

        /// <summary>
        /// Stops at the first row whose check cell holds "TRUE".
        /// </summary>
        private bool ItemsChecked()
        {
            var foundCheckedElement = false;
            foreach (var row in _AADTGridView.Rows)
            {
                if (((DataGridViewRow)row).Cells[0].Value == (object)"TRUE")
                {
                    foundCheckedElement = true;
                    break;
                }
            }
            return foundCheckedElement;
        }

        //Fills the DGV with yearData's.
        private void PopulateGrid()
        {
            if (StationDataManager.CurrentStation != null)
            {
                // Clearing DataSource first forces the grid to rebind and regenerate its columns
                // from the StationAADT properties. The configuration below then hides the raw
                // numeric columns and relabels their string forms.
                _AADTGridView.DataSource = null;
                _AADTGridView.DataSource = StationAADT.GetStationAADTs(StationDataManager.CurrentStation.ID);
                _AADTGridView.Columns["StationID"].Visible = false;
                _AADTGridView.Columns["AADT"].Visible = false;
                _AADTGridView.Columns["AADTYear"].Visible = false;
                _AADTGridView.Columns["Source"].Visible = true;
                _AADTGridView.Columns["AADTString"].HeaderText = @"AADT";
                _AADTGridView.Columns["AADTYearString"].HeaderText = @"AADT Year";
                _AADTGridView.Columns["Source"].HeaderText = @"Source";
                _AADTGridView.Columns["ADTDate"].HeaderText = @"ADT Date";
                _AADTGridView.Refresh();
            }
            else
                _AADTGridView.DataSource = null;
        }

        /// <summary>
        /// Replaces LatestAADT with a placeholder (year 0, values 0, date 1/1/1900) and passes it
        /// to GetLatestYear. It then copies AADT and AADTYear from the returned record onto it.
        /// CurrentStation must be set.
        /// </summary>
        private void Load_LatestAADT()
        {
            StationDataManager.CurrentStation.LatestAADT = new StationAADT(StationDataManager.CurrentStation.ID, 0, 0, 0,
                    DateTime.Parse("1/1/1900 12:00:00 AM"), "");
            var temp = OM.DAL.OMDAL.StationAADTDAL.GetLatestYear(StationDataManager.CurrentStation.ID, StationDataManager.CurrentStation.LatestAADT);
            StationDataManager.CurrentStation.LatestAADT.AADT = temp.AADT;
            StationDataManager.CurrentStation.LatestAADT.AADTYear = temp.AADTYear;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
                try
                {
                    // Going through the property unsubscribes from CurrentStationChanged. Any
                    // exception is traced rather than rethrown, so base.Dispose still runs.
                    StationDataManager = null; //unsubscribe to events
                }
                catch (Exception e)
                {
                    System.Diagnostics.Trace.WriteLine(
                        "Swallowed exception (" + e.GetType().Name + ") trying to set StationDataManager = null: " + e,
                        typeof(AADTForm).Name);
                }
            }
            base.Dispose(disposing);
        }

        private bool GetWritePermissions(bool showMessage)
        {

            // Only ModulePermissions.Edit on the TrafficCount module counts as write access; every
            // other level returns false.
            if (CoreUtils.GlobalUserInfo[RoadsoftModuleType.TrafficCount] != ModulePermissions.Edit)
            {
                if (showMessage)
                    MessageBox.Show(@"You do not have write permissions for the Traffic Count Layer", @"Permission Denied.",
                                MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }
            return true;


        }

        /// <summary>
        /// Places the grid in row 0, which takes all spare height, and the buttons in a fixed
        /// 40-pixel row 1. The buttons flow right to left, so Add sits rightmost, followed by Edit,
        /// Delete and Calc.
        /// </summary>
        private void InitializeComponent()
        {
            components = new Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(AADTForm));
            _AveragesLayoutPanel = new TableLayoutPanel();
            _ButtonLayoutPanel = new FlowLayoutPanel();
            _Add = new Button();
            _Edit = new Button();
            _Delete = new Button();
            _Calc = new Button();
            _AADTGridView = new DataGridView();
            toolTip1 = new ToolTip(components);
            checkColumn = new DataGridViewCheckBoxColumn();
            _AveragesLayoutPanel.SuspendLayout();
            _ButtonLayoutPanel.SuspendLayout();
            ((ISupportInitialize)_AADTGridView).BeginInit();
            SuspendLayout();
            //
            // _AveragesLayoutPanel
            //
            _AveragesLayoutPanel.ColumnCount = 1;
            _AveragesLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            _AveragesLayoutPanel.Controls.Add(_ButtonLayoutPanel, 0, 1);
            _AveragesLayoutPanel.Controls.Add(_AADTGridView, 0, 0);
            _AveragesLayoutPanel.Dock = DockStyle.Fill;
            _AveragesLayoutPanel.Location = new Point(0, 0);
            _AveragesLayoutPanel.Name = "_AveragesLayoutPanel";
            _AveragesLayoutPanel.RowCount = 2;
            _AveragesLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            _AveragesLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, 40F));
            _AveragesLayoutPanel.Size = new Size(338, 373);
            _AveragesLayoutPanel.TabIndex = 0;
            //
            // _ButtonLayoutPanel
            //
            _ButtonLayoutPanel.Controls.Add(_Add);
            _ButtonLayoutPanel.Controls.Add(_Edit);
            _ButtonLayoutPanel.Controls.Add(_Delete);
            _ButtonLayoutPanel.Controls.Add(_Calc);
            _ButtonLayoutPanel.Dock = DockStyle.Fill;
            _ButtonLayoutPanel.FlowDirection = FlowDirection.RightToLeft;
            _ButtonLayoutPanel.Location = new Point(3, 336);
            _ButtonLayoutPanel.Name = "_ButtonLayoutPanel";
            _ButtonLayoutPanel.Size = new Size(332, 34);
            _ButtonLayoutPanel.TabIndex = 0;
            //
            // _Add
            //
            _Add.AutoSize = true;
            _Add.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            _Add.Location = new Point(273, 3);
            _Add.Name = "_Add";
            _Add.Padding = new Padding(2);
            _Add.Size = new Size(56, 27);
            _Add.TabIndex = 0;
            _Add.Text = "Add";
            _Add.TextImageRelation = TextImageRelation.ImageBeforeText;
            toolTip1.SetToolTip(_Add, "Add an AADT for a new year.");
            _Add.UseVisualStyleBackColor = true;
            _Add.Click += _Add_Click;
            //
            // _Edit
            //
            _Edit.AutoSize = true;
            _Edit.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            _Edit.Location = new Point(212, 3);
            _Edit.Name = "_Edit";
            _Edit.Padding = new Padding(2);
            _Edit.Size = new Size(55, 27);
            _Edit.TabIndex = 1;
            _Edit.Text = "Edit";
            _Edit.TextImageRelation = TextImageRelation.ImageBeforeText;
            toolTip1.SetToolTip(_Edit, "Edit Currently Selected AADT");
            _Edit.UseVisualStyleBackColor = true;
            _Edit.Click += _Edit_Click;
            //
            // _Delete
            //
            _Delete.AutoSize = true;
            _Delete.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            _Delete.Location = new Point(138, 3);
            _Delete.Name = "_Delete";
            _Delete.Padding = new Padding(2);
            _Delete.Size = new Size(68, 27);
            _Delete.TabIndex = 2;
            _Delete.Text = "Delete";
            _Delete.TextImageRelation = TextImageRelation.ImageBeforeText;
            toolTip1.SetToolTip(_Delete, "Delete all of the checked AADTs.");
            _Delete.UseVisualStyleBackColor = true;
            _Delete.Click += _Delete_Click;
            //
            // _Calc
            //
            _Calc.AutoSize = true;
            _Calc.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            _Calc.Location = new Point(74, 3);
            _Calc.Name = "_Calc";
            _Calc.Padding = new Padding(2);
            _Calc.Size = new Size(58, 27);
            _Calc.TabIndex = 3;
            _Calc.Text = "Calc";
            _Calc.TextImageRelation = TextImageRelation.ImageBeforeText;
            toolTip1.SetToolTip(_Calc, "Calculate an AADT for a new year.");
            _Calc.UseVisualStyleBackColor = true;
            _Calc.Click += _Calc_Click;
            //
            // _AADTGridView
            //
            _AADTGridView.AllowUserToAddRows = false;
            _AADTGridView.AllowUserToDeleteRows = false;
            _AADTGridView.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            _AADTGridView.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            _AADTGridView.Columns.AddRange(new DataGridViewColumn[] { checkColumn });
            _AADTGridView.Dock = DockStyle.Fill;
            _AADTGridView.EditMode = DataGridViewEditMode.EditProgrammatically;
            _AADTGridView.Location = new Point(3, 3);
            _AADTGridView.Name = "_AADTGridView";
            _AADTGridView.RowHeadersVisible = false;
            _AADTGridView.RowHeadersWidth = 10;
            _AADTGridView.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            _AADTGridView.Size = new Size(332, 327);
            _AADTGridView.TabIndex = 1;
            _AADTGridView.CellClick += _AADTGridView_CellClick;
            //
            // checkColumn
            //
            checkColumn.HeaderText = "";
            checkColumn.Name = "checkColumn";
            checkColumn.TrueValue = "TRUE";
            //
            // AADTForm
            //
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(338, 373);
            Controls.Add(_AveragesLayoutPanel);
            Icon = (Icon)resources.GetObject("$this.Icon");
            Name = "AADTForm";
            Text = "AADT";
            Load += AveragesForm_Load;
            _AveragesLayoutPanel.ResumeLayout(false);
            _ButtonLayoutPanel.ResumeLayout(false);
            _ButtonLayoutPanel.PerformLayout();
            ((ISupportInitialize)_AADTGridView).EndInit();
            ResumeLayout(false);
        }
    }
}
