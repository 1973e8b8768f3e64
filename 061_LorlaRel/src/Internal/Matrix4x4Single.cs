/*
 * Holds a 4 by 4 single-precision matrix as sixteen float fields declared in order M11, M12
 * through M44, so with default sequential layout each field directly follows the one before it in
 * memory.
 */
using System;

using LorlaRel.RENNORIX;
using LorlaRel.RTL;

namespace Internal
{
    /// <summary>
    /// Direct2D1 matrix.
    /// </summary>
    [System.CLSCompliant(false)]
    internal struct Matrix4x4Single
    {
        internal float M11;

        internal float M12;

        internal float M13;

        internal float M14;

        internal float M21;

        internal float M22;

        internal float M23;

        internal float M24;

        internal float M31;

        internal float M32;

        internal float M33;

        internal float M34;

        internal float M41;

        internal float M42;

        internal float M43;

        internal float M44;
    }

}
