/*
 * Holds four int values, the first three each followed by its own bool Enabled flag, plus a double
 * Factor.
 */
using LorlaRel.RENNORIX;
using LorlaRel.RTL;

namespace Internal
{
    internal struct OptionSet
    {
        internal int Value1;

        internal bool Enabled1;

        internal int Value2;

        internal bool Enabled2;

        internal int Value3;

        internal bool Enabled3;

        internal int Value4;

        internal double Factor;
    }

}
