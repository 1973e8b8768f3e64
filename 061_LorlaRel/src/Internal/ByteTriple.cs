/*
 * Groups three bytes into one value type, with no behavior.
 */
using LorlaRel.RENNORIX;
using LorlaRel.RTL;

namespace Internal
{
    internal struct ByteTriple
    {
        internal byte First;

        internal byte Second;

        internal byte Third;
    }
}
