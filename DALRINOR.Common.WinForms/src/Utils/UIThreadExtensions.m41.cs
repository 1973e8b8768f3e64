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
