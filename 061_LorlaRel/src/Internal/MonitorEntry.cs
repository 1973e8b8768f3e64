/*
 * Pairs a native monitor handle with a name held as an MSe value.
 */
using System;

using LorlaRel.RENNORIX;
using LorlaRel.RTL;

namespace Internal
{
    [System.CLSCompliant(false)]
    internal struct MonitorEntry
    {
        public MSe Name;

        /// <summary>
        /// HMONITOR.
        /// </summary>
        public nint Monitor;
    }
}
