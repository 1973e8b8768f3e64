/*
 * Delegate that takes one native-sized handle and returns an ECW read status.
 */
using System;
using BranoMex.Elements.System;
using LorlaRel.RENNORIX;
namespace Internal
{
  internal delegate LorlaRel.RENNORIX.DRAROVEL_LayerECW_NCSEcwReadStatus EcwCloseFunction(nint _fileView);
} // end of namespace Internal
