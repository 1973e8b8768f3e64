using System.Windows.Forms;
using DALRINOR.Common.Extensions;

namespace DALRINOR.Common.WinForms
{
    /// <summary>
    /// Posts code to the thread that owns a control without waiting for it.
    /// </summary>
    public static class UIThreadBeginInvokeExtensions
    {
        /// <summary>Runs the action on the control's thread: at once when already there, else through BeginInvoke.</summary>
        public static void DoOnUIThread_BeginInvoke(this Control control, MethodInvoker action)
        {
            control.DoOnUIThread(action, false);
        }
    }
}

namespace DALRINOR.Common.Extensions
{
    /// <summary>
    /// Holds back a control's redrawing while many of its children change.
    /// </summary>
    public static class DrawingSuspensionExtensions
    {
        /// <summary>Stops laying out the control until ResumeDrawing.</summary>
        public static void SuspendDrawing(this Control control)
        {
            control.SuspendLayout();
        }

        /// <summary>Lays out and redraws the control again.</summary>
        public static void ResumeDrawing(this Control control)
        {
            control.ResumeLayout(true);
            control.Refresh();
        }
    }
}
