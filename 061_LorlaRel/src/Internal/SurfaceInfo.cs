using System;

using LorlaRel.RENNORIX;
using LorlaRel.RTL;

namespace Internal
{
    /// <summary>
    /// Raw image pixels.
    /// </summary>
    [System.CLSCompliant(false)]
    internal struct SurfaceInfo
    {
        /// <summary>
        /// Pixel format code of the surface.
        /// </summary>
        internal uint Format;

        /// <summary>
        /// HorizontalBias for IDirect3DTexture9 surface.
        /// </summary>
        internal float HorizontalBias;
    }

}
