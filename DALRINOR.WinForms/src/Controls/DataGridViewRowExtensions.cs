using System.Linq;
using System.Windows.Forms;

namespace DALRINOR.WinForms.Controls
{
    /// <summary>
    /// Helpers on the rows of a grid.
    /// </summary>
    public static class DataGridViewRowExtensions
    {
        /// <summary>
        /// Whether any cell of the row is selected.
        /// </summary>
        public static bool HasSelectedCells(this DataGridViewRow row)
        {
            return row.Cells.Cast<DataGridViewCell>().Any(cell => cell.Selected);
        }
    }
}
