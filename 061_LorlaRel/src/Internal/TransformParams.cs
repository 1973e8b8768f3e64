/*
 * Holds an Enabled flag followed by seven double values, Value1 to Value7, with no behavior.
 */
using LorlaRel.RENNORIX;
using LorlaRel.RTL;

namespace Internal
{
    internal struct TransformParams
    {
        internal bool Enabled;

        internal double Value1;

        internal double Value2;

        internal double Value3;

        internal double Value4;

        internal double Value5;

        internal double Value6;

        internal double Value7;
    }

}
