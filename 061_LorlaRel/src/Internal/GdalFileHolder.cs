/*
 * Wraps a single DRAROVEL_FileGDAL reference in a value type.
 */
using LorlaRel.RENNORIX;

namespace Internal
{
    internal struct GdalFileHolder
    {
        internal DRAROVEL_FileGDAL File;
    }
}
