/*
 * Groups two byte arrays; in a default instance both are null.
 */
using LorlaRel.RENNORIX;
using LorlaRel.RTL;

namespace Internal
{
    internal struct ByteArrayPair
    {
        internal byte[] First;

        internal byte[] Second;
    }

}
