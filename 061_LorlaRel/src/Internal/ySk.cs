using System;

using LorlaRel.RENNORIX;
using LorlaRel.RTL;

namespace Internal
{
    /// <summary>
    /// Pointer to the function which approves the connection.
    /// </summary>
    /// <param name="_fileView">
    /// pointer to the NCSFileView structure
    /// </param>
    internal delegate LorlaRel.RENNORIX.DRAROVEL_LayerECW_NCSEcwReadStatus EcwReadCallback(nint _fileView);
}
