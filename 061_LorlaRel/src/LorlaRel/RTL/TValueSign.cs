/*
 * Holds one shared 32-bit integer, starting at zero until code assigns.
 */
using System;

namespace LorlaRel.RTL
{
    internal static class TValueSign
    {
        public static Int32 Value;
    }
}
