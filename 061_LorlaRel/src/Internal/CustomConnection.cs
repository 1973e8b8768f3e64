using System;

using LorlaRel.RENNORIX;
using LorlaRel.RTL;

namespace Internal
{
    /// <summary>
    /// Custom connection.
    /// </summary>
    internal struct CustomConnection
    {
        /// <summary>
        /// WMS entry.
        /// </summary>
        internal veh Entry;

        /// <summary>
        /// Version.
        /// </summary>
        internal int Version;
    }
}
