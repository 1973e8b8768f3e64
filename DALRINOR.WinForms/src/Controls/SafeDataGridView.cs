using System.Diagnostics;
using System.Windows.Forms;

namespace DALRINOR.WinForms.Controls
{
    /// <summary>
    /// A DataGridView whose data errors (a value the cell cannot show or take) are traced instead of raising
    /// the grid's default error dialog; a handler of DataError still sees them first.
    /// </summary>
    public class SafeDataGridView : DataGridView
    {
        protected override void OnDataError(bool displayErrorDialogIfNoHandler, DataGridViewDataErrorEventArgs e)
        {
            base.OnDataError(false, e);
            if (e.ThrowException)
            {
                Trace.WriteLine(e.Exception?.ToString(), nameof(SafeDataGridView));
                e.ThrowException = false;
            }
        }
    }
}
