using System;

using LorlaRel.RENNORIX;
using LorlaRel.RTL;

namespace Internal
{
    /// <summary>
    /// Pixel color.
    /// </summary>
    [System.CLSCompliant(false)]
    internal struct PixelColor
    {
        /// <summary>
        /// R.
        /// </summary>
        internal byte R;

        /// <summary>
        /// G.
        /// </summary>
        internal byte G;

        /// <summary>
        /// B.
        /// </summary>
        internal byte B;

        /// <summary>
        /// A.
        /// </summary>
        internal byte A;
    }

}
