using System;
using System.Runtime.InteropServices;
using System.Linq;

using LorlaRel.RENNORIX;
using LorlaRel.RTL;

namespace Internal
{
    /// <summary>
    /// Handler method for progress notification.
    /// </summary>
    /// <param name="dfComplete">
    /// completness from 0.0 to 1.0
    /// </param>
    /// <param name="pszMessage">
    /// comments
    /// </param>
    /// <param name="pProgressArg">
    /// GCHandle as IntPtr sent as progress
    /// </param>
    /// <returns>
    /// 1) continue; 2) abort
    /// </returns>
    internal delegate int ProgressHandler(  double dfComplete,
                                String pszMessage,
                                nint pProgressArg
                              );
}
