/*
 * Shows a caller-supplied DataTable in a read-only grid: the constructor binds it and sizes the
 * first two columns, then the Shown handler greys every row's first cell.
 */
using System;
using System.Data;

using DALRINOR.WinForms.Controls;

using VELVATEC.Roadsoft.Shared;

namespace VELVATEC.Roadsoft.Crash
{
    public partial class CollisionDiagramSymbolKeyForm : RSLDCBaseForm
    {
        public CollisionDiagramSymbolKeyForm(DataTable dataTable)
        {
            InitializeComponent();

            Utilities.SetDataGridViewDefaults(_SymbolDataGridView);
            _SymbolDataGridView.DataSource = dataTable;
            // The table must have at least two columns, or these column indexers throw.
            _SymbolDataGridView.Columns[0].Width = 50;
            _SymbolDataGridView.Columns[0].AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            _SymbolDataGridView.Columns[1].AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
        }

        private void CollisionDiagramSymbolKeyForm_Shown(object sender, EventArgs e)
        {
            // Done on Shown, once the bound rows exist, so each row's style is set.
            foreach (System.Windows.Forms.DataGridViewRow row in _SymbolDataGridView.Rows)
            {
                row.Cells[0].Style.BackColor = System.Drawing.Color.Gray;
            }
        }
    }
}
