using System;

namespace Internal
{
    /// <summary>
    /// Raw image pixels.
    /// </summary>
    [System.CLSCompliant(false)]
    internal struct RawImagePixels
    {
        /// <summary>
        /// Data pointer.
        /// </summary>
        internal nint Data;

        /// <summary>
        /// Format.
        /// </summary>
        internal uint Format;

        /// <summary>
        /// Pitch for software surface.
        /// </summary>
        internal uint Pitch;
    }

}
