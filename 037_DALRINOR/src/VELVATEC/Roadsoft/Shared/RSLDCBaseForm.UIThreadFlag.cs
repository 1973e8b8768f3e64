using System.Windows.Forms;

namespace VELVATEC.Roadsoft.Shared
{
    public partial class RSLDCBaseForm
    {
        /// <summary>
        /// DoOnUIThread(action, flag), as the MIRE forms call it. What the flag changed is not known: it changes
        /// nothing, the action runs as DoOnUIThread(action) runs it.
        /// </summary>
        protected void DoOnUIThread(MethodInvoker action, bool flag)
        {
            DoOnUIThread(action);
        }
    }
}
