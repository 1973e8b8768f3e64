/*
 * Holds a DRAROVEL_LayerPixel, an int band and a DRAROVEL_LayerPixelLock together.
 */
using LorlaRel.RENNORIX;
using LorlaRel.RTL;

namespace Internal
{
    internal struct PixelLayerLock
    {
        internal LorlaRel.RENNORIX.DRAROVEL_LayerPixel Layer;

        internal int Band;

        internal LorlaRel.RENNORIX.DRAROVEL_LayerPixelLock Lock;
    }

}
