using System.Linq;
using System.Windows.Forms;

namespace DALRINOR.WinForms.Controls
{
    /// <summary>
    /// Helpers that run a grid's own cell and row validation on demand and read its outcome.
    /// </summary>
    public static class DataGridViewValidationExtensions
    {
        /// <summary>
        /// Makes the grid validate the row now: the row is made current and then left, so the grid raises
        /// its CellValidating and RowValidating events for it as when the user moves away.
        /// </summary>
        public static void ForceRowValidation(this DataGridView grid, int rowIndex)
        {
            if (rowIndex < 0 || rowIndex >= grid.Rows.Count) return;
            DataGridViewCell cell = grid.Rows[rowIndex].Cells.Cast<DataGridViewCell>().FirstOrDefault(c => c.Visible);
            if (cell == null) return;
            if (grid.CurrentCell == null || grid.CurrentCell.RowIndex != rowIndex)
                grid.CurrentCell = cell;
            grid.CurrentCell = null;
        }

        /// <summary>
        /// Whether the row or any of its cells shows error text.
        /// </summary>
        public static bool HasCellErrorText(this DataGridViewRow row)
        {
            return !string.IsNullOrEmpty(row.ErrorText)
                || row.Cells.Cast<DataGridViewCell>().Any(cell => !string.IsNullOrEmpty(cell.ErrorText));
        }
    }
}
