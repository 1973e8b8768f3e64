/*
 * Groups two ints, First and Second; same shape as IntPairB.
 */
using LorlaRel.RENNORIX;
using LorlaRel.RTL;

namespace Internal
{
    internal struct IntPair
    {

        internal int First;

        internal int Second;
    }

}
