/*
 * Holds one shared SeekOrigin, starting at its zero member, SeekOrigin.Begin.
 */
using System.IO;

namespace LorlaRel.RTL
{
    internal static class TSeekOrigin
    {
        public static SeekOrigin Value;
    }
}
