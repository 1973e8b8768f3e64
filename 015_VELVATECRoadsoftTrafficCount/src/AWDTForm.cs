/*
 * Shows the AWDT records of the station currently selected in the shared StationDataManager and
 * lets the user tick rows, then add, edit or delete records through AWDTAddEditForm or each
 * record's own Delete. The grid is refilled when the form loads and whenever the manager raises
 * CurrentStationChanged, a subscription the StationDataManager property attaches and detaches.
 * After every successful change the steps run in the same order: rebuild the grid, reload the
 * station's LatestAWDT from the data layer, then call UpdateStation on the manager. Users without
 * ReadWrite permission on the TrafficCount module get disabled buttons and a disabled grid.
 */
using System;
using System.Windows.Forms;
using DALRINOR.Common.Utils;
using VELVATEC.Roadsoft.TrafficCount.OM;
using static VELVATEC.Roadsoft.TrafficCount.OM.DAL;
using VELVATEC.Roadsoft.Core;
using DALRINOR.Roadsoft.Shared.PCL;
using DALRINOR.WinForms.Controls;
using DALRINOR.Common.Extensions.PCL;
using System.Diagnostics;

using VELVATEC.Roadsoft.Shared;

namespace VELVATEC.Roadsoft.TrafficCount
{
    public partial class AWDTForm : RSLDCBaseDockableForm
    {
        #region Fields

        private StationAADT _AADT;
        private StationAWDT _AWDT;
        private StationDataManager _StationDataManager;
        private ViewManager _ViewManager;

        #endregion Fields

        #region Constructor

        internal AWDTForm(ViewManager viewManager, StationDataManager stationDataManager)
        {
            InitializeComponent();

            _Add.Image = VELVATEC.Roadsoft.Shared.Properties.Resources.add;
            _Edit.Image = VELVATEC.Roadsoft.TrafficCount.Properties.Resources.database_edit;
            _Delete.Image = VELVATEC.Roadsoft.Shared.Properties.Resources.delete;
            _AWDTGridView.SetDataGridViewDefaults();
            // Assigned through the property rather than the field so that the
            // CurrentStationChanged handler gets attached.
            StationDataManager = stationDataManager;
            _ViewManager = viewManager;

            // Passing false keeps the permission check silent while the form is being built; it
            // only disables the controls.
            if (!GetWritePermissions(false))
            {
                _Delete.Enabled = false;
                _Edit.Enabled = false;
                _Add.Enabled = false;
                _AWDTGridView.Enabled = false;
            }
        }

        #endregion Constructor

        #region Event Handlers

        /// <summary>
        /// The grid is set to EditProgrammatically, so the user cannot tick the check box directly;
        /// this handler flips the first cell between the strings "TRUE" and "FALSE" instead,
        /// matching the column's TrueValue. Any value other than "TRUE" becomes "TRUE".
        /// </summary>
        private void _AWDTGridView_CellClick(object sender, DataGridViewCellEventArgs e)
        {

            // Header clicks arrive with a row index of -1 and have no cell to toggle.
            if (e.RowIndex <= -1)
            {
                return;
            }

            if (StationDataManager.CurrentStation == null)
            {
                return;
            }

            // Only want to do this if they are clicking the check box
            if (e.ColumnIndex != 0)
            {
                return;
            }

            try
            {
                DataGridViewCell cell = _AWDTGridView.Rows[e.RowIndex].Cells[0];

                // Toggle Value of the check box
                cell.Value = cell.Value.ToSafeString() == "TRUE"
                    ? "FALSE"
                    : "TRUE";
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
        }

        private void AveragesForm_Load(object sender, EventArgs e)
        {
            PopulateGrid();
        }

        private void _StationDataManager_StationSelectionChanged(object sender, EventArgs e)
        {
            try
            {
                PopulateGrid();
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
        }

        private void _Add_Click(object sender, EventArgs e)
        {
            if (StationDataManager.CurrentStation == null) return;

            // A new record starts with the current calendar year and a value of 0 before the
            // dialog lets the user change them.
            var awdt = new StationAWDT(StationDataManager.CurrentStation.ID, DateTime.Now.Year, 0);

            // The refresh steps run only when the dialog reports that the record was added.
            if (AWDTAddEditForm.AddAWDT(StationDataManager, awdt))
            {
                PopulateGrid();
                Load_LatestAWDT();
                StationDataManager.UpdateStation();
            }
        }

        private void _Delete_Click(object sender, EventArgs e)
        {
            // Deletion needs at least one ticked row; otherwise only an information box is shown.
            if (ItemsChecked())
            {
                if (MessageBox.Show(this, "Are you sure you wish to delete selected AWDT(s)?", "Delete AWDT", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    foreach (DataGridViewRow row in _AWDTGridView.Rows)
                    {
                        // Rows are chosen by the check box value "TRUE", not by row selection, so
                        // several records can be deleted at once.
                        if (row.Cells[0].Value == "TRUE")
                        {
                            var awdt = (StationAWDT)row.DataBoundItem;

                            awdt.Delete();
                        }
                    }

                    PopulateGrid();
                    Load_LatestAWDT();
                    StationDataManager.UpdateStation();
                }
            }
            else
            {
                MessageBox.Show(this, "Please select at least one AWDT to delete.", "Delete AWDT", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }

        private void _Edit_Click(object sender, EventArgs e)
        {
            bool wasChanged = false;
            // Every selected row opens its own edit dialog in turn; the grid and latest AWDT are
            // refreshed once at the end if any dialog reported a change.
            foreach (DataGridViewRow row in _AWDTGridView.Rows)
            {
                if (row.Selected)
                {
                    var awdt = (StationAWDT)row.DataBoundItem;

                    if (AWDTAddEditForm.EditAWDT(StationDataManager, awdt))
                    {
                        wasChanged = true;
                    }
                }
            }

            if (wasChanged)
            {
                PopulateGrid();
                Load_LatestAWDT();
                StationDataManager.UpdateStation();
            }
        }

        #endregion Event Handlers

        #region Properties

        private StationAADT AADT
        {
            get { return _AADT; }
            set
            {
                if (_AADT != value)
                {
                    _AADT = value;
                }
            }
        }

        /// <summary>
		/// Gets or sets the associated data manager for the specified station's data.
		/// </summary>
		/// <value>The associated data manager for the specified station's data.</value>
		private StationDataManager StationDataManager
        {
            get { return _StationDataManager; }
            // Detaches from the old manager before swapping and attaches to the new one, so
            // exactly one handler stays subscribed; assigning null, as Dispose does, just
            // detaches.
            set
            {
                if (_StationDataManager != value)
                {
                    if (StationDataManager != null)
                    {
                        _StationDataManager.CurrentStationChanged -= _StationDataManager_StationSelectionChanged;
                    }

                    _StationDataManager = value;

                    if (StationDataManager != null)
                    {
                        _StationDataManager.CurrentStationChanged += _StationDataManager_StationSelectionChanged;
                    }
                }
            }
        }

        #endregion Properties

        #region Private Methods

        /// <summary>
        /// Stops at the first row whose check cell holds "TRUE"; an empty grid gives false.
        /// </summary>
        private bool ItemsChecked()
        {
            bool atLeastOneIsChecked = false;
            foreach (DataGridViewRow row in _AWDTGridView.Rows)
            {
                if (row.Cells[0].Value == "TRUE")
                {
                    atLeastOneIsChecked = true;
                    break;
                }
            }

            return atLeastOneIsChecked;
        }

        private void PopulateGrid()
        {
            if (StationDataManager.CurrentStation != null)
            {
                // Clearing the source first forces the grid to rebuild its rows and columns even
                // if the same kind of list is bound again.
                _AWDTGridView.DataSource = null;
                _AWDTGridView.DataSource = StationAWDT.GetStationAWDTs(StationDataManager.CurrentStation.ID);
                // These names are the columns generated from the bound record's properties; the
                // raw ID, value and year are hidden and the string forms are shown with readable
                // headers.
                _AWDTGridView.Columns["StationID"].Visible = false;
                _AWDTGridView.Columns["AWDT"].Visible = false;
                _AWDTGridView.Columns["AWDTYear"].Visible = false;
                _AWDTGridView.Columns["AWDTString"].HeaderText = "AWDT";
                _AWDTGridView.Columns["AWDTYearString"].HeaderText = "AWDT Year";
                _AWDTGridView.Refresh();
            }
            else
            {
                // With no station selected the grid is simply emptied.
                _AWDTGridView.DataSource = null;
            }
        }

        private void Load_LatestAWDT()
        {
            // LatestAWDT is replaced by a fresh record with year 0 and value 0, then filled from
            // the data layer's latest-year lookup for this station.
            StationDataManager.CurrentStation.LatestAWDT = new StationAWDT(StationDataManager.CurrentStation.ID, 0, 0);
            StationAWDT.AWDTData awdt = OMDAL.StationAWDTDAL.GetLatestYear(StationDataManager.CurrentStation.ID);

            StationDataManager.CurrentStation.LatestAWDT.AWDT = awdt.AWDT;
            StationDataManager.CurrentStation.LatestAWDT.AWDTYear = awdt.AWDTYear;
        }

        #endregion Private Methods

        #region Subclass Base Overrides

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Cleanup

                if (components != null)
                {
                    components.Dispose();
                }

                try
                {
                    // Setting the property to null detaches the CurrentStationChanged handler so
                    // the manager stops calling into a disposed form; any failure is only traced
                    // so base.Dispose still runs.
                    StationDataManager = null;
                }
                catch (Exception exception)
                {
                    Trace.WriteLine("Swallowed exception (" + exception.GetType().Name + ") trying to set StationDataManager = null: " + Environment.NewLine + exception, typeof(AWDTForm).Name);
                }
            }
            base.Dispose(disposing);
        }

        #endregion
        #region assorted code.

        private bool GetWritePermissions(bool showMessage)
        {
            // Write access is granted only when the user's TrafficCount permission is exactly
            // ReadWrite; every other level returns false, with a warning box only if showMessage
            // is true.
            if (CoreUtils.GlobalUserInfo[RoadsoftModuleType.TrafficCount] != ModulePermissions.ReadWrite)
            {
                if (showMessage)
                {
                    MessageBox.Show("You do not have write permissions for the Traffic Count Layer", "Permission Denied.", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }

                return false;
            }

            return true;
        }

        #endregion

}
}
