/*
 * Groups three ints, First, Second and Third, with no behavior.
 */
using LorlaRel.RENNORIX;
using LorlaRel.RTL;

namespace Internal
{
    internal struct IntTriple
    {

        internal int First;

        internal int Second;

        internal int Third;
    }

}
