using System;
using System.Windows.Forms;

namespace DALRINOR.WinForms.Controls.ResponsiveControl
{
    /// <summary>
    /// A button that answers a click once: while its Click handlers run it shows the wait cursor, and clicks
    /// that arrive meanwhile (a double click, or a click let through by DoEvents) are ignored.
    /// </summary>
    public class Button : System.Windows.Forms.Button
    {
        private bool _Handling;

        protected override void OnClick(EventArgs e)
        {
            if (_Handling)
            {
                return;
            }

            _Handling = true;
            var form = FindForm();
            var cursor = form?.Cursor;
            try
            {
                if (form != null) form.Cursor = Cursors.WaitCursor;
                base.OnClick(e);
            }
            finally
            {
                if (form != null && !form.IsDisposed) form.Cursor = cursor;
                _Handling = false;
            }
        }
    }
}
