/*
 * Holds a point as single-precision X and Y values, marked as not CLS-compliant.
 */
using System;

using LorlaRel.RENNORIX;
using LorlaRel.RTL;

namespace Internal
{
    /// <summary>
    /// Point.
    /// </summary>
    [System.CLSCompliant(false)]
    internal struct PointSingle
    {
        internal float X;

        internal float Y;
    }

}
