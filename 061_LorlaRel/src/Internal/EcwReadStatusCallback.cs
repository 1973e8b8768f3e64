/*
 * Callback that takes a native file-view pointer and returns an ECW read status.
 */
namespace Internal {
using System;

    internal delegate LorlaRel.RENNORIX.DRAROVEL_LayerECW_NCSEcwReadStatus EcwReadStatusCallback(IntPtr _fileView);
} // namespace
