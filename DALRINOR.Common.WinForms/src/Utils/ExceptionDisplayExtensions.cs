using System;
using System.Windows.Forms;

namespace DALRINOR.Common.Utils
{
    /// <summary>
    /// ex.DisplayException(owner, flag), as the map calls it before it gives up starting.
    /// </summary>
    public static class ExceptionDisplayExtensions
    {
        /// <summary>
        /// Shows the exception as DisplayException(owner) does. What the flag changed is not known: it changes nothing.
        /// </summary>
        public static void DisplayException(this Exception ex, IWin32Window owner, bool flag)
        {
            CommonUtils.DisplayException(ex, owner);
        }
    }
}
