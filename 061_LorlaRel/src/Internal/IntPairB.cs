/*
 * Groups two ints; it has the same fields as IntPair but is a separate type.
 */
using LorlaRel.RENNORIX;
using LorlaRel.RTL;

namespace Internal
{
    internal struct IntPairB
    {
        internal int First;

        internal int Second;
    }
}
