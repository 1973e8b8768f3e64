/*
 * Holds two ints, First and Second, together with a text string.
 */
using LorlaRel.RENNORIX;
using LorlaRel.RTL;

namespace Internal
{
    internal struct RangeText
    {
        internal int First;

        internal int Second;

        internal string Text;
    }

}
