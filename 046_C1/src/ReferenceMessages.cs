/*
 * A control whose native window, outside design mode, is created as a bordered popup instead of a
 * child window.
 */
using System.Windows.Forms;

internal class ReferenceMessages : Control
{
    internal ReferenceMessages()
    {
    }

    protected override CreateParams CreateParams
    {
        get
        {
            CreateParams cp = base.CreateParams;
            // Both style values are replaced rather than combined, which drops the base flags.
            if (!DesignMode)
            {
                cp.Style = unchecked((int)0x80800000);  // WS_POPUP | WS_BORDER
                cp.ExStyle = 0x08000088;                // WS_EX_NOACTIVATE | WS_EX_TOOLWINDOW | WS_EX_TOPMOST
            }
            return cp;
        }
    }
}
