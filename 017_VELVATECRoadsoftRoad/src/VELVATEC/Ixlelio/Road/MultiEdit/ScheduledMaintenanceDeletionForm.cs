/*
 * Shows the distinct scheduled-maintenance combinations in a table and lets the user pick one to
 * delete. The choice is handed back through _ToDelete and an OK dialog result. Cancel closes the
 * form and leaves _ToDelete untouched.
 */
using System;
using System.Data.SqlClient;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using VELVATEC.Roadsoft.Shared;
using DALRINOR.WinForms.Controls;
using VELVATEC.Roadsoft.Core;
using VELVATEC.Roadsoft.Road.OM;

namespace VELVATEC.Roadsoft.Road.MultiEdit
{
    public partial class ScheduledMaintenanceDeletionForm : RSLDCBaseForm
    {
        public DataRow _ToDelete;

        public ScheduledMaintenanceDeletionForm(DataTable records)
        {
            InitializeComponent();
            _DeleteButton.Image = Properties.Resources.delete;
            _CancelButton.Image = VELVATEC.Roadsoft.Shared.Properties.Resources.cancel;

            Utilities.SetDataGridViewDefaults(this._SMDataViewGrid);
            DataView inView = new DataView(records);
            // ToTable(true, ...) keeps one row per distinct date, sub-type and treatment, so
            // several source records can share one grid row.
            DataTable distinctUnassignedView = inView.ToTable(true, new string[] { "ScheduledDate", "SurfaceSubType", "Treatment" });
            this._SMDataViewGrid.DataSource = distinctUnassignedView;
        }

        private void _SaveButton_Click(object sender, EventArgs e)
        {
            if (MessageBox.Show("Delete the selected Scheduled Maintenance record?", "Confrim Delete", MessageBoxButtons.OKCancel) == DialogResult.OK) {
                foreach (DataGridViewRow row in this._SMDataViewGrid.SelectedRows)
                {
                    // The row taken belongs to the distinct table, not to the records passed in.
                    // With no selection, _ToDelete keeps its earlier value.
                    this._ToDelete = ((DataRowView)row.DataBoundItem).Row;
                    break;
                }

                DialogResult = System.Windows.Forms.DialogResult.OK;
                Close();
            }
        }

        private void _CancelButton_Click(object sender, EventArgs e)
        {
            DialogResult = System.Windows.Forms.DialogResult.Cancel;
            Close();
        }
    }
}
