using System.Windows.Forms;

namespace VELVATEC.Roadsoft.Shared
{
    public partial class RSLDCBaseForm
    {
        /// <summary>
        /// Runs the action on the dialog's own thread: at once when already there, else through
        /// Invoke, waiting for it to end.
        /// </summary>
        protected void DoOnUIThread(MethodInvoker action)
        {
            if (InvokeRequired)
                Invoke(action);
            else
                action();
        }
    }
}
