/*
 * Memberless record type that lmsw in the reader declares as its return type.
 */
using LorlaRel.RENNORIX;
using LorlaRel.RTL;

#pragma warning disable 1591

namespace Internal
{
    internal class RasterMetaRecord
    {
    } // eof Class RasterMetaRecord
}
