/*
 * Holds an int index with double X and Y coordinates.
 */
using System;

using LorlaRel.RENNORIX;
using LorlaRel.RTL;

namespace Internal
{
    internal struct IndexedPoint
    {
        internal int Index;

        internal double X;

        internal double Y;
    } 
}
