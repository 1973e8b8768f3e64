using System;
using System.Windows.Forms;
using DALRINOR.Common.Utils;
using VELVATEC.Roadsoft.Core;
using VELVATEC.Roadsoft.Shared;
using VELVATEC.Roadsoft.TrafficSignal.OM;

namespace VELVATEC.Roadsoft.TrafficSignal
{
    /// <summary>
    /// The dockable list of the agencies that take part in the current signal location
    /// (SIGNAL_Participation): shows them in a grid, adds one through the activity dialog and opens a
    /// row for editing on a double click. Written from its callers in the module window (the class is lost).
    /// </summary>
    internal class ParticipationAgencyForm : RSLDCBaseDockableForm
    {
        private readonly TrafficSignalModuleDockParent _DockParent;
        private readonly TrafficSignalDataManager _TrafficSignalDataManager;
        private readonly ViewManager _ViewManager;
        private readonly DataGridView _Grid;
        private readonly Button _AddButton;

        public ParticipationAgencyForm(TrafficSignalModuleDockParent dockParent, TrafficSignalDataManager trafficSignalDataManager, ViewManager viewManager)
        {
            _DockParent = dockParent;
            _TrafficSignalDataManager = trafficSignalDataManager;
            _ViewManager = viewManager;

            Text = "Participation Agency";

            // The grid is read-only. Rows are added through the Add button and edited by a double
            // click, both through ActivityForm.
            _Grid = new DataGridView
            {
                Dock = DockStyle.Fill,
                ReadOnly = true,
                AllowUserToAddRows = false,
                AllowUserToDeleteRows = false,
                SelectionMode = DataGridViewSelectionMode.FullRowSelect,
                AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.AllCells
            };
            _Grid.CellDoubleClick += _Grid_CellDoubleClick;

            _AddButton = new Button { Text = "Add", Dock = DockStyle.Top, Image = Shared.Properties.Resources.add, ImageAlign = System.Drawing.ContentAlignment.MiddleLeft };
            _AddButton.Click += _AddButton_Click;

            // The Fill grid is added before the Top button because docking lays out the last-added
            // control first: the button takes the top strip and the grid fills the rest.
            Controls.Add(_Grid);
            Controls.Add(_AddButton);

            // Removed again in Dispose, so the data manager does not call into a disposed form.
            _TrafficSignalDataManager.TrafficSignalSelectionChanged += _TrafficSignalDataManager_TrafficSignalSelectionChanged;
            PopulateData();
        }

        private int LocationID
        {
            // 0 stands for "no location".
            get { return _TrafficSignalDataManager.CurrentLocation == null ? 0 : _TrafficSignalDataManager.CurrentLocation.LocationID; }
        }

        private void PopulateData()
        {
            // With no location the grid is emptied and Add is disabled, since there is nothing to
            // add to.
            _Grid.DataSource = LocationID == 0 ? null : Participation.GetParticipationList(LocationID);
            _AddButton.Enabled = LocationID != 0;
        }

        private void _TrafficSignalDataManager_TrafficSignalSelectionChanged(Signal previousSignal)
        {
            try
            {
                // A failed reload is shown on this form instead of being thrown back into the
                // raiser of the event.
                PopulateData();
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
        }

        private void _AddButton_Click(object sender, EventArgs e)
        {
            try
            {
                using (var form = new ActivityForm(ActivityFormLoad.ParticipationAdd, LocationID))
                {
                    form.ShowDialog(this);
                }
                // Reloaded whatever the dialog returned, since it may have saved.
                PopulateData();
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
        }

        private void _Grid_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            try
            {
                // RowIndex -1 is the header row. Rows not bound to a Participation are ignored.
                if (e.RowIndex < 0 || !(_Grid.Rows[e.RowIndex].DataBoundItem is Participation participation))
                {
                    return;
                }
                using (var form = new ActivityForm(ActivityFormLoad.ParticipationEdit, participation.ID))
                {
                    form.ShowDialog(this);
                }
                PopulateData();
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                _TrafficSignalDataManager.TrafficSignalSelectionChanged -= _TrafficSignalDataManager_TrafficSignalSelectionChanged;
            }
            base.Dispose(disposing);
        }
    }
}
