/*
 * Holds a DRAROVEL_Point together with an int index and a double distance.
 */
using System;

using LorlaRel.RENNORIX;
using LorlaRel.RTL;

namespace Internal
{
    internal struct IndexedDistancePoint
    {
        internal int Index;

        internal double Distance;

        internal LorlaRel.RENNORIX.DRAROVEL_Point Point;
    }

}
