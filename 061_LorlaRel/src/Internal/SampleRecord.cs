/*
 * Holds an int index and count, five double values and an int Flags field, with no behavior.
 */
using System;

using LorlaRel.RENNORIX;
using LorlaRel.RTL;

namespace Internal
{
    internal struct SampleRecord
    {
        internal int Index;

        internal int Count;

        internal double Value1;

        internal double Value2;

        internal double Value3;

        internal double Value4;

        internal double Value5;

        internal int Flags;
    }

}
