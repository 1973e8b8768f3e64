/*
 * Holds three float angles, one for each of the X, Y and Z axes, as plain data.
 */
using System;

using LorlaRel.RENNORIX;
using LorlaRel.RTL;
namespace Internal
{
    /// <summary>
    /// Angles.
    /// </summary>
    [System.CLSCompliant(false)]
    internal struct AngleTriple
    {
        internal float AngleX;

        internal float AngleY;

        internal float AngleZ;
    }

}
