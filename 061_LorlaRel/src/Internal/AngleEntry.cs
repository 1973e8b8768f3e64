/*
 * Holds one float angle together with an int index, with no behavior.
 */
using System;

using LorlaRel.RENNORIX;
using LorlaRel.RTL;

namespace Internal
{
    internal struct AngleEntry
    {
        /// <summary>
        /// Angle.
        /// </summary>
        internal float Angle;

        internal int Index;
    }

}
