using System.Windows.Forms;

namespace DALRINOR.Common.WinForms
{
    /// <summary>
    /// Helpers on data grid views.
    /// </summary>
    public static class DataGridViewExtensions
    {
        /// <summary>The index of the first row whose cell in the column shows the value as text; -1 when no row does.</summary>
        public static int FindRowIndex(this DataGridView grid, int columnIndex, string value)
        {
            foreach (DataGridViewRow row in grid.Rows)
            {
                if (row.IsNewRow)
                    continue;
                if (string.Equals(row.Cells[columnIndex].Value?.ToString(), value))
                    return row.Index;
            }

            return -1;
        }
    }
}
