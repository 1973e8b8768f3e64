// Stand-in for the vendor's design-time helpers (C1.Win.Design.DesignUtil): the members that the parts call.
using System.ComponentModel.Design;

namespace C1.Win.Design
{
    public static class DesignUtil
    {
        /// <summary>
        /// Whether the designer runs under a debugger (a design-time edit is then refused). The IDE's own debug
        /// state is not to be had here; a debugger attached to the designer's process stands for it.
        /// </summary>
        public static bool InDebugMode(IDesignerHost host)
        {
            return host != null && System.Diagnostics.Debugger.IsAttached;
        }
    }
}
