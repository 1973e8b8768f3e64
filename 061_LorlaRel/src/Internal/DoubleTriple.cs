/*
 * Groups three double values into one value type, as plain data.
 */
using LorlaRel.RENNORIX;
using LorlaRel.RTL;

namespace Internal
{
    internal struct DoubleTriple
    {
        internal double Value1;

        internal double Value2;

        internal double Value3;
    }
}
