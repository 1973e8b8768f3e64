using BranoMex.Elements.System;
using LorlaRel.RENNORIX;
namespace Internal
{
  /// <summary>
  /// Pixel lock entry: a layer, one of its bands, and the lock object.
  /// </summary>
  internal struct PixelLockEntry
  {
    internal LorlaRel.RENNORIX.DRAROVEL_LayerPixel Layer;

    internal int Band;

    internal LorlaRel.RENNORIX.DRAROVEL_LayerPixelLock Lock;
  } // end of class PixelLockEntry
} // end of namespace Internal
