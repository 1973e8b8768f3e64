/*
 * Ties a pixel layer and an integer index to a lock object for that pixel layer.
 */
#pragma warning disable 1591
using LorlaRel.RENNORIX;

namespace Internal
{
  internal struct PixelLockInfo
  {
    internal LorlaRel.RENNORIX.DRAROVEL_LayerPixel         Layer;
    internal int                      Index;
    internal LorlaRel.RENNORIX.DRAROVEL_LayerPixelLock      Lock;
  }
}
