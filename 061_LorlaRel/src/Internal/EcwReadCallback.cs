/*
 * Delegate that receives a native file-view pointer and returns an ECW read status.
 */
#pragma warning disable 1591
using System;

namespace Internal
{
  internal delegate LorlaRel.RENNORIX.DRAROVEL_LayerECW_NCSEcwReadStatus EcwReadCallback(
    IntPtr _fileView
  );
}
