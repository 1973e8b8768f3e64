/*
 * Associates a pixel layer and an index with a pixel layer lock.
 */
namespace Internal {
using System;

    internal struct PixelLockEntry {
        public LorlaRel.RENNORIX.DRAROVEL_LayerPixel Layer ;
        public int Index ;
        public LorlaRel.RENNORIX.DRAROVEL_LayerPixelLock Lock ;
    }
}
