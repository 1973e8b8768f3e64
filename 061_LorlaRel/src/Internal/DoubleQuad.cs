/*
 * Groups four double values into one value type, with no behavior.
 */
using LorlaRel.RENNORIX;
using LorlaRel.RTL;

namespace Internal
{
    internal struct DoubleQuad
    {
        internal double Value1;

        internal double Value2;

        internal double Value3;

        internal double Value4;
    }
}
